/*
 * Builds three lists of settings items linking master and lookup table columns and keeps them in
 * step: match items (join keys), update items (master columns refilled from lookup), and add items
 * (lookup columns to append). Each list is built lazily on first read. Match items come from
 * visible master columns, update items from match items without a lookup, and add items from
 * visible lookup columns that no match or update item uses. When an item's lookup changes,
 * ItemLookupChanged returns the released column to the add list and removes the newly taken one
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MergeSettings
    {
        private ActionProcess owner;

        private List<MergeDataColumn> masterFields;
        private List<MergeDataColumn> lookupFields;

        private MergeSettingsItems matchingItems;
        private MergeSettingsItems updatingItems;
        private MergeSettingsItems addItems;

        internal MergeSettingsItems MatchingItems
        {
            get
            {
                if (matchingItems == null)
                {
                    // Resetting both caches makes the getters below re-read the tables' current
                    // column lists before the match list is rebuilt.
                    MasterFields = null;
                    LookupFields = null;
                    matchingItems = new MergeSettingsItems();
                    if (MasterFields != null)
                    {
                        MasterFields.ForEach(delegate(MergeDataColumn @field)
                        {
                            if (!@field.Hidden)
                            {
                                MergeDataColumn mfield = null;
                                MergeDataColumn lfield = GetLookupfield(@field.Name);
                                // Match items start with no Lookup; the same-named lookup column
                                // is kept only as the PreLookup suggestion.
                                matchingItems.Add(new MatchSettingsItem(this, @field, mfield) { PreLookup = lfield });
                            }
                        });
                    }
                }
                return matchingItems;
            }
            set { matchingItems = value; }
        }

        internal MergeSettingsItems UpdatingItems
        {
            get
            {
                if (updatingItems == null)
                {
                    updatingItems = new MergeSettingsItems();
                    // Reading MatchingItems here builds that list first if needed; every match
                    // item without a lookup, which includes all fresh ones, gets an update item
                    // for the same master.
                    MatchingItems.ForEach(delegate(MergeSettingsItem item)
                    {
                        if (item.Lookup == null)
                        {
                            MergeDataColumn lfield = GetLookupfield(item.Master.Name);
                            updatingItems.Add(new UpdateSettingsItem(this, item.Master, null) { PreLookup = lfield });
                        }
                    });
                }
                return updatingItems;
            }
            set { updatingItems = value; }
        }

        internal MergeSettingsItems AddItems
        {
            get
            {
                if (addItems == null)
                {
                    List<MergeDataColumn> fields = new List<MergeDataColumn>();
                    LookupFields.ForEach(delegate(MergeDataColumn f)
                    {
                        if (!f.Hidden) fields.Add(f);
                    });

                    // The field is read rather than the property, so when match items are not
                    // built yet, no lookup column is excluded.
                    if (matchingItems != null)
                    {
                        matchingItems.ForEach(delegate(MergeSettingsItem item)
                        {
                            if (item.Lookup != null) fields.Remove(item.Lookup);
                        });
                    }

                    addItems = new MergeSettingsItems();
                    fields.ForEach(delegate(MergeDataColumn @field)
                    {
                        MergeSettingsItem update = null;
                        if (updatingItems != null)
                        {
                            update = updatingItems.FirstOrDefault(item => item.Lookup == @field);
                        }

                        if (update == null)
                        {
                            // update is always null at this point, so each add item has no master
                            // and the field as its lookup, which leaves it unchecked until a
                            // master is set.
                            addItems.Add(new AppendSettingsItem(this, null, update == null ? @field : null) { PreLookup = @field });
                        }
                    });
                }
                return addItems;
            }
            set { addItems = value; }
        }

        internal List<MergeDataColumn> LookupFields
        {
            get
            {
                // Caches the lookup table's own Columns list; it stays null while there is no
                // lookup table.
                if (lookupFields == null && owner.LookupTable != null)
                {
                    lookupFields = owner.LookupTable.Columns; 
                }
                return lookupFields;
            }
            private set { lookupFields = value; }
        }

        internal List<MergeDataColumn> MasterFields
        {
            get
            {
                if (masterFields == null && owner.MasterTable != null)
                {
                    masterFields = owner.MasterTable.Columns;
                }
                return masterFields;
            }
            private set { masterFields = value; }
        }

        internal MergeSettings(ActionProcess ap)
        {
            owner = ap;
        }

        internal void UpdateMatchItems()
        {
            // Update matched items lookup settings
            foreach (MergeSettingsItem item in MatchingItems)
            {
                if (item.Master != null && item.PreLookup == null)
                {
                    item.PreLookup = GetLookupfield(item.Master.Name);
                }
            }
        }

        /// <summary>
        /// Counts lookup columns that some match item uses as its Lookup (0 before match items are
        /// built) and reports whether any lookup column is left unmatched. For example, 5 lookup
        /// columns with 3 matched return true, and 5 with 5 return false.
        /// </summary>
        internal bool UnmatchingExists()
        {
            int count = 0;
            if (matchingItems != null)
            {
                foreach (MergeDataColumn lookup in LookupFields)
                {
                    if (MatchingItems.FirstOrDefault(item => { return (item.Lookup != null && item.Lookup == lookup); }) != null) count++;
                }
            }

            if (LookupFields.Count == count) return false;
            return ((MasterFields.Count == count) ? (LookupFields.Count > count) : true);
        }

        /// <summary>
        /// Finds the first visible lookup column whose name equals fieldName, ignoring case through
        /// ToLower, so "ID" matches "id". A null fieldName matches a column whose Name is null.
        /// </summary>
        internal MergeDataColumn GetLookupfield(string fieldName)
        {
            string fieldLower = fieldName != null ? fieldName.ToLower() : fieldName;
            if (LookupFields != null)
            {
                return LookupFields.FirstOrDefault(field =>
                {
                    if (field.Hidden) return false;
                    string lower = field.Name != null ? field.Name.ToLower() : fieldName;
                    return lower == fieldLower;
                });
            }
            return null;
        }

        /// <summary>
        /// exLookup is the item's previous lookup. A freed lookup goes back to the add list only
        /// when that list is built and no update or add item already uses it.
        /// </summary>
        internal void ItemLookupChanged(MergeSettingsItem item, MergeDataColumn exLookup)
        {
            switch (item.Action)
            {
                case MergeSettingsItemAction.Match:
                    if (exLookup != null)
                    {
                        if (addItems!= null)
                        {
                            MergeSettingsItem exUpdate = updatingItems != null ? updatingItems.FirstOrDefault(u => u.Lookup == exLookup) : null;
                            if (exUpdate == null && addItems.FirstOrDefault(l => l.Lookup == exLookup) == null)
                            {
                                addItems.Add(new AppendSettingsItem(this, null, exLookup) { PreLookup = exLookup });
                            }
                        }
                    }
                    // A match item without a lookup gets an update item for its master if it has
                    // none, with the same-named lookup column as PreLookup.
                    if (item.Lookup == null)
                    {
                        if (updatingItems != null && updatingItems.FirstOrDefault(u => u.Master == item.Master) == null)
                        {
                            UpdateSettingsItem u = new UpdateSettingsItem(this, item.Master, null);
                            if (u.Master != null) u.PreLookup = GetLookupfield(u.Master.Name);
                            updatingItems.Add(u);
                        }
                    }
                    else
                    {
                        if (updatingItems != null)
                        {
                            deleteItem(ref updatingItems, u => u.Master == item.Master);
                            updatingItems.ForEach(delegate(MergeSettingsItem u)
                            {
                                // SetLookup(null) calls back here with the Update action, which
                                // puts item.Lookup back into the add list; the deletion just below
                                // therefore has to run after this loop to take it out again.
                                if (u.Lookup == item.Lookup) u.SetLookup(null);
                            }); 
                        }

                        if (addItems != null)
                        {
                            deleteItem(ref addItems, l => l.Lookup == item.Lookup);
                        }
                    }
                    break;
                case MergeSettingsItemAction.Update:
                    if (addItems != null)
                    {
                        if (exLookup != null)
                        {
                            MergeSettingsItem exUpdate = updatingItems != null ? updatingItems.FirstOrDefault(u => u.Lookup == exLookup) : null;
                            if (exUpdate == null && addItems.FirstOrDefault(l => l.Lookup == exLookup) == null)
                            {
                                addItems.Add(new AppendSettingsItem(this, null, exLookup) { PreLookup = exLookup });
                            }
                        }

                        if (item.Lookup != null)
                        {
                            deleteItem(ref addItems, l => l.Lookup == item.Lookup);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds a filtered list and replaces the field by ref, so the replacement starts with no
        /// cached Expression.
        /// </summary>
        private void deleteItem(ref MergeSettingsItems items, Func<MergeSettingsItem, bool> match)
        {
            MergeSettingsItems newItems = new MergeSettingsItems();
            items.ForEach(delegate(MergeSettingsItem item)
            {
                if (!match(item)) newItems.Add(item); 
            }); 
            items = newItems;
        }

    }
}
