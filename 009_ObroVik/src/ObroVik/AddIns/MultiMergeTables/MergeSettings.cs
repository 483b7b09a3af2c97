/*
 * Builds and keeps in step the three lists behind the merge wizard: match items, update items and
 * append items. Each list is created lazily from the first master and lookup tables.
 * ItemLookupChanged rebalances the lists whenever an item's lookup column changes, so that a
 * lookup column sits in at most one role. UpdateColumnIDs resolves the saved column names to
 * column IDs in the actual tables before a run. PrepareRequiredСolumns gathers every fully paired
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObroVik.AddIns.MultiMergeTables {
    [ComVisible(false)]
    public class MergeSettings {
        private List<MergeDataColumn> masterFields;
        private List<MergeDataColumn> lookupFields;
        private MergeSettingsItems matchingItems;
        private MergeSettingsItems updatingItems;
        private MergeSettingsItems requiredСolumns;
        /// <summary>
        /// Internal rather than private so other merge code can read or replace the append list
        /// directly; the AddItems getter still filters it on every access.
        /// </summary>
        internal MergeSettingsItems addItems;
        private ActionProcess owner;

        #region Internal
        /// <summary>
        /// Re-resolves each item's column IDs by name, using 0 to mean not found. An unresolved
        /// match column logs an issue and returns false at once. Update and append columns only
        /// log, so the run can go on without them.
        /// </summary>
        internal bool UpdateColumnIDs(MergeTable MasterTable, MergeTable LookupTable) {
            foreach(MergeSettingsItem item in this.MatchingItems) {
                item.Master.ID = 0;
                item.Lookup.ID = 0;
                // When several columns share a name, the last one in table order wins.
                foreach(MergeDataColumn mField in MasterTable.Columns) {
                    if (item.Master.Name == mField.Name)
                        item.Master.ID = mField.ID;
                }
                foreach (MergeDataColumn lField in LookupTable.Columns) {
                    if (item.Lookup.Name == lField.Name)
                        item.Lookup.ID = lField.ID;
                }
                if (item.Master.ID == 0) {
                    string msg = string.Format(Localization.messages.statisticNotFoundMatchingColumnWithTheName, item.Master.Name, "Master");
                    ActionProcess.Instance.Statistic.AddIterationIssue(msg);
                    return false;
                }

                if (item.Lookup.ID == 0) {
                    string msg = string.Format(Localization.messages.statisticNotFoundMatchingColumnWithTheName, item.Lookup.Name, "Lookup");
                    ActionProcess.Instance.Statistic.AddIterationIssue(msg);
                    return false;
                }
            }
            foreach (MergeSettingsItem item in this.UpdatingItems) {
                item.Master.ID = 0;
                item.Lookup.ID = 0;
                foreach (MergeDataColumn mField in MasterTable.Columns) {
                    if (item.Master.Name == mField.Name)
                        item.Master.ID = mField.ID;
                }

                // An update item's master name may refer to a renamed column, so the edited name
                // is tried as a fallback, again taking the last hit.
                if (item.Master.ID == 0) {
                    MergeDataColumn mergeColumn = MasterTable.Columns.FindLast(c => c.EditName == item.Master.Name);
                    if (mergeColumn != null) {
                        item.Master.ID = mergeColumn.ID;
                    }
                }

                foreach (MergeDataColumn lField in LookupTable.Columns) {
                    if (item.Lookup.Name == lField.Name)
                        item.Lookup.ID = lField.ID;
                }
                if (item.Master.ID == 0) {
                    ActionProcess.Instance.Statistic.AddIterationIssue(string.Format(Localization.messages.statisticNotFoundUpdatedColumnWithTheName, item.Master.Name, "Master"));
                }
                if (item.Lookup.ID == 0) {
                    ActionProcess.Instance.Statistic.AddIterationIssue(string.Format(Localization.messages.statisticNotFoundUpdatedColumnWithTheName, item.Lookup.Name, "Lookup"));
                }
            }
            foreach(MergeSettingsItem item in this.AddItems) {
                item.Master.ID = 0;
                item.Lookup.ID = 0;
                foreach (MergeDataColumn mField in MasterTable.Columns) {
                    if (item.Master.Name == mField.Name)
                        item.Master.ID = mField.ID;
                }

                foreach (MergeDataColumn lField in LookupTable.Columns) {
                    if (item.Lookup.Name == lField.Name)
                        item.Lookup.ID = lField.ID;
                }
                if (item.Lookup.ID == 0) {
                    ActionProcess.Instance.Statistic.AddIterationIssue(string.Format(Localization.messages.statisticNotFoundAddedColumnWithTheName, item.Lookup.Name, "Lookup"));
                }
            }
            return true;
        }
        #endregion
        #region Internal properties
        /// <summary>
        /// Filled by PrepareRequiredСolumns; the lazy create only ensures callers never get null.
        /// </summary>
        internal MergeSettingsItems RequiredСolumns {
            get {
                if (requiredСolumns == null) {
                    requiredСolumns = new MergeSettingsItems();
                }
                return requiredСolumns;
            }
        }
        /// <summary>
        /// On first access, every visible master column gets a match item with no lookup yet, and
        /// PreLookup holds the lookup column of the same name, ignoring case, as a suggestion. The
        /// field caches are cleared first so the items reflect the current first master and lookup
        /// tables.
        /// </summary>
        internal MergeSettingsItems MatchingItems {
            get {
                if (matchingItems == null) {
                    this.MasterFields = null;
                    this.LookupFields = null;
                    matchingItems = new MergeSettingsItems();
                    if(this.MasterFields != null)
                        this.MasterFields.ForEach(@field => {
                        if (!@field.Hidden) {
                            MergeDataColumn masterField = null;
                            MergeDataColumn lookupField = GetLookupfield(@field.Name);
                            matchingItems.Add(new MatchSettingsItem(this, @field, masterField) { PreLookup = lookupField });
                        }
                    });
                }
                return matchingItems;
            }
            set {
                matchingItems = value;
            }
        }
        /// <summary>
        /// On first access, every match item without a lookup becomes an update candidate for the
        /// same master column, again with a same-name lookup suggestion. Reading this may create
        /// MatchingItems as a side effect.
        /// </summary>
        internal MergeSettingsItems UpdatingItems {
            get {
                if (updatingItems == null) {
                    updatingItems = new MergeSettingsItems();
                    this.MatchingItems.ForEach(item => {
                        if (item.Lookup == null) {
                            MergeDataColumn lookupField = GetLookupfield(item.Master.Name);
                            updatingItems.Add(new UpdateSettingsItem(this, item.Master, null) { PreLookup = lookupField });
                        }
                    });
                }
                return updatingItems;
            }
            set {
                updatingItems = value;
            }
        }
        /// <summary>
        /// Visible lookup columns not already used by a match item or an update item become append
        /// items. The removal step after creation runs on every read: any append item whose lookup
        /// name equals a visible master column name is dropped. For example, lookup columns Id,
        /// Price and Qty with master Id matched and master Price present leave only Qty.
        /// </summary>
        internal MergeSettingsItems AddItems {
            get {
                if (addItems == null) {
                    List<MergeDataColumn> fields = new List<MergeDataColumn>();
                    this.LookupFields.ForEach(f => {
                        if (!f.Hidden) {
                            fields.Add(f);
                        }    
                    });

                    if (matchingItems != null) {
                        matchingItems.ForEach(item => {
                            if (item.Lookup != null) {
                                fields.Remove(item.Lookup);
                            }
                        });
                    }

                    addItems = new MergeSettingsItems();
                    fields.ForEach(@field => {
                        MergeSettingsItem upSettingsItem = null;
                        if (updatingItems != null) {
                            upSettingsItem = updatingItems.FirstOrDefault(item => (object)item.Lookup == (object)@field);
                        }
                        if (upSettingsItem == null) {
                            addItems.Add(new AppendSettingsItem(this, null, upSettingsItem == null ? @field : null) { PreLookup = @field });
                        }
                    });
                }
                if (addItems != null) {
                    MasterFields.ForEach(masterField => {
                        if (!masterField.Hidden) {
                            addItems.RemoveAll(f => f.Lookup.Name == masterField.Name);
                        }
                    });
                }
                return addItems;
            }
            set {
                addItems = value;
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Rebuilds the required list on the shared ActionProcess settings from match and update
        /// items that have both columns set; append items join only in the multiple-lookup-tables
        /// scenario.
        /// </summary>
        public void PrepareRequiredСolumns() {
            ActionProcess.Instance.MergeSettings.RequiredСolumns.Clear();
            List<MergeSettingsItem> matchItems = ActionProcess.Instance.MergeSettings.MatchingItems.FindAll(mi => mi.Master != null && mi.Lookup != null);
            List<MergeSettingsItem> updateItems = ActionProcess.Instance.MergeSettings.UpdatingItems.FindAll(mi => mi.Master != null && mi.Lookup != null);
            ActionProcess.Instance.MergeSettings.RequiredСolumns.AddRange(matchItems);
            ActionProcess.Instance.MergeSettings.RequiredСolumns.AddRange(updateItems);
            if (owner.WizardScenario.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables) {
                List<MergeSettingsItem> appendItems = ActionProcess.Instance.MergeSettings.AddItems.FindAll(mi => mi.Master != null && mi.Lookup != null);
                ActionProcess.Instance.MergeSettings.RequiredСolumns.AddRange(appendItems);
            }
        }
        #endregion
        #region Private methods
        #region Internal properties

        internal List<MergeDataColumn> LookupFields {
            get {
                // Only the first lookup table's columns are used, and the list is the table's own
                // instance, not a copy.
                if (lookupFields == null && owner.LookupTables != null) {
                    if (owner.LookupTables.Count > 0) {
                        lookupFields = owner.LookupTables[0].Columns;
                    }
                }
                return lookupFields;
            }
            private set {
                lookupFields = value;
            }
        }
        internal List<MergeDataColumn> MasterFields {
            get {
                // As with the lookup fields, this is the first master table's own column list,
                // cached until reset.
                if (masterFields == null && owner.MasterTables != null) {
                    if (owner.MasterTables.Count > 0) {
                        masterFields = owner.MasterTables[0].Columns;
                    }
                }
                return masterFields;
            }
            private set {
                masterFields = value;
            }
        }
        #endregion
        #endregion
        internal MergeSettings(ActionProcess ap) {
            owner = ap;
        }

        #region internal methods
        #region private infr     
        /// <summary>
        /// Fills in a same-name lookup suggestion for match items that have a master column but
        /// none yet.
        /// </summary>
        internal void UpdateMatchItems() {
            foreach (MergeSettingsItem item in MatchingItems) {
                if (item.Master != null && item.PreLookup == null) {
                    item.PreLookup = GetLookupfield(item.Master.Name);
                }
            }
        }

        /// <summary>
        /// Counts lookup columns used by match items and reports whether any lookup column is left
        /// unmatched. For example, with 3 lookup columns, 2 master columns and 2 matches, the
        /// master count equals matches, but 3 &gt; 2 makes it return true. When every lookup column
        /// is matched it returns false regardless of the master count.
        /// </summary>
        internal bool UnmatchingExists() {
            int matchingCount = 0;
            if(matchingItems != null) {
                foreach (MergeDataColumn lookup in LookupFields) {
                    MergeSettingsItem matchingItem = matchingItems.FirstOrDefault(item => item.Lookup != null && (object)item.Lookup == (object)lookup);
                    if (matchingItem != null) {
                        matchingCount++;
                    }
                }
            }
            if (this.LookupFields.Count == matchingCount) {
                return false;
            }
            if (this.MasterFields.Count != matchingCount) {
                return true;
            }
            if (this.LookupFields.Count > matchingCount) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the first visible lookup column whose name equals fieldName ignoring case; it
        /// returns null when there are no lookup fields or no match.
        /// </summary>
        internal MergeDataColumn GetLookupfield(string fieldName) {
            string low = fieldName != null ? fieldName.ToLower() : fieldName;
            if (LookupFields != null && LookupFields.Count > 0) {
                return LookupFields.FirstOrDefault(field => {
                    if (field.Hidden) return false;
                    string flow = field.Name != null ? field.Name.ToLower() : fieldName;
                    return flow == low;
                });
            }
            return null;
        }

        /// <summary>
        /// Called by SetLookup after an item's lookup changed from exLookup to its current Lookup.
        /// It moves lookup columns between roles so that a column used for matching or updating is
        /// not also appended.
        /// </summary>
        internal void ItemLookupChanged(MergeSettingsItem item, MergeDataColumn exLookup) {
            switch (item.Action) {
                case MergeSettingsItemAction.Match:
                    #region Match
                    // The freed lookup column goes back to the append list unless an update item
                    // or append item already uses it.
                    if (exLookup != null) {
                        if (this.addItems != null) {
                            MergeSettingsItem uItem = null;
                            if (this.updatingItems != null) {
                                uItem = updatingItems.FirstOrDefault(u => (object)u.Lookup == (object)exLookup);
                            }
                            if (uItem == null && addItems.FirstOrDefault(l => (object)l.Lookup == (object)exLookup) == null) {
                                addItems.Add(new AppendSettingsItem(this, null, exLookup));
                            }
                        }
                    }
                    if (item.Lookup != null) {
                        if (this.updatingItems != null) {
                            // Once a master column is matched, its update item is dropped and any
                            // update item using the same lookup is cleared.
                            RemoveItem(ref updatingItems, u => (object)u.Master == (object)item.Master);
                            this.updatingItems.ForEach(u => {
                                if ((object)u.Lookup == (object)item.Lookup)
                                    u.SetLookup(null);
                            });
                        }
                        if (this.addItems != null) {
                            RemoveItem(ref addItems, l => (object)l.Lookup == (object)item.Lookup);
                        }
                    } else {
                        // Clearing a match turns the master column back into an update candidate
                        // with a same-name suggestion, if the update list exists and has no item
                        // for it yet.
                        if (updatingItems != null && updatingItems.FirstOrDefault(u => (object)u.Master == (object)item.Master) == null) {
                            UpdateSettingsItem upSettingsItem = new UpdateSettingsItem(this, item.Master, null);
                            if (upSettingsItem.Master != null) {
                                upSettingsItem.PreLookup = GetLookupfield(upSettingsItem.Master.Name);
                            }
                            updatingItems.Add(upSettingsItem);
                        }
                    }
                    break;
                #endregion
                // For update items only the append list is adjusted: the old lookup may return to
                // it and the new lookup leaves it.
                case MergeSettingsItemAction.Update:
                    #region Delete / Update
                    if (this.addItems != null) {
                        if (exLookup != null) {
                            MergeSettingsItem uItem = null;
                            if (this.updatingItems != null) {
                                uItem = updatingItems.FirstOrDefault(u => (object)u.Lookup == (object)exLookup);
                            }
                            if (uItem == null && addItems.FirstOrDefault(l => (object)l.Lookup == (object)exLookup) == null) {
                                addItems.Add(new AppendSettingsItem(this, null, exLookup));
                            }
                        }
                        if (item.Lookup != null) {
                            RemoveItem(ref addItems, l => (object)l.Lookup == (object)item.Lookup);
                        }
                    }
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Builds a filtered copy and replaces the field through ref, so code still holding the old
        /// list instance keeps the unfiltered items.
        /// </summary>
        private void RemoveItem(ref MergeSettingsItems items, Func<MergeSettingsItem, bool> match) {
            MergeSettingsItems items2 = new MergeSettingsItems();
            items.ForEach(item => {
                if (!match(item)) {
                    items2.Add(item);
                }
            });
            items = items2;
        }
        #endregion
        #endregion
    }
}
