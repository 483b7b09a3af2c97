/*
 * Represents one row of the merge settings: a master column, a chosen lookup column, and a
 * suggested PreLookup, with the subclass setting the action to Match, Update or Append. SetLookup
 * resolves a name through the owner's case-insensitive search and then passes the previous lookup
 * to the owner so it can rebalance its lists. Checked decides whether the item enters the
 * expression chain: by Lookup for match and update items, and by Master for append items.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MergeSettingsItem
    {
        protected MergeSettings owner;
        protected MergeSettingsItemAction action;

        internal MergeDataColumn Master
        {
            get;
            private set;
        }

        internal MergeDataColumn Lookup
        {
            get;
            private set;
        }

        /// <summary>
        /// Only a suggestion; SetLookup does not use it.
        /// </summary>
        internal MergeDataColumn PreLookup
        {
            get;
            set;
        }

        internal MergeSettingsItemAction Action
        {
            get { return action; }
        }

        internal virtual bool Checked
        {
            get { return Lookup != null; }
        }

        internal MergeSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
        {
            owner = mOwner;
            Master = masterField;
            Lookup = lookupField;
        }

        internal void SetLookup(string fieldName)
        {
            MergeDataColumn savedField = Lookup;
            // A null or empty name clears the lookup, and a name matching no visible lookup column
            // also leaves it null.
            if (String.IsNullOrEmpty(fieldName))
                Lookup = null;
            else
                Lookup = owner.GetLookupfield(fieldName);
            // The owner is notified even when the lookup did not change.
            owner.ItemLookupChanged(this, savedField);
        }

        internal void SetMaster(MergeDataColumn dataColumn)
        {
            // Unlike SetLookup, this does not notify the owner.
            Master = dataColumn;
        }

        internal bool Matching()
        {
            // Compares names ignoring case, so "Code" and "CODE" match; both columns' names must
            // be non-null.
            return Master != null && PreLookup != null && Master.Name.ToLower() == PreLookup.Name.ToLower();
        }

        public override string ToString()
        {
            string msterfield = Master != null ? Master.ToString() : string.Empty;
            string lkpfield = Lookup != null ? Lookup.ToString() : ui.NoneColumnValue;
            // For example, master "Code" with no lookup gives "Code - " followed by the localized
            // none text.
            return string.Format("{0} - {1}", msterfield, lkpfield);
        }
    }

    [ComVisible(false)]
    class MatchSettingsItem : MergeSettingsItem
    {
        internal MatchSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
            : base(mOwner, masterField, lookupField)
        {
            action = MergeSettingsItemAction.Match;
        }
    }

    [ComVisible(false)]
    class UpdateSettingsItem : MergeSettingsItem
    {
        internal UpdateSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
            : base(mOwner, masterField, lookupField)
        {
            action = MergeSettingsItemAction.Update;
        }
    }

    [ComVisible(false)]
    class AppendSettingsItem : MergeSettingsItem
    {
        internal AppendSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
            : base(mOwner, masterField, lookupField)
        {
            action = MergeSettingsItemAction.Append;
        }

        /// <summary>
        /// Append items carry their column in Lookup, so choosing a master is what enables them.
        /// </summary>
        internal override bool Checked
        {
            get { return Master != null; }
        }
    }
}
