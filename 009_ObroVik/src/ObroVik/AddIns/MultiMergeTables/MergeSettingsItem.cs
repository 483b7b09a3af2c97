/*
 * Base for match, update and append settings, pairing a master column with a lookup column.
 * PreLookup is only a suggestion and is not serialized. Changes made through SetLookup are
 * reported to the owning MergeSettings so it can rebalance its lists. The XmlInclude attributes
 * let the XML serializer read and write the three subclasses through this base type.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace ObroVik.AddIns.MultiMergeTables {

    [Serializable]    
    [XmlInclude(typeof(MatchSettingsItem))]
    [XmlInclude(typeof(UpdateSettingsItem))]
    [XmlInclude(typeof(AppendSettingsItem))]
    [ComVisible(false)]
    public class MergeSettingsItem {
        #region Protected vars
        protected MergeSettings owner;
        /// <summary>
        /// Set only by subclass constructors; the base and parameterless constructors leave the
        /// default value.
        /// </summary>
        protected MergeSettingsItemAction action;
        #endregion

        #region Public properties
        public MergeDataColumn Master { get; set; }
        public MergeDataColumn Lookup { get; set; }
        [JsonIgnore]
        [XmlIgnore]
        public MergeDataColumn PreLookup { get; set; }
        #endregion

        #region Internal properties
        internal MergeSettingsItemAction Action {
            get {
                return action;
            }
        }
        /// <summary>
        /// An item counts as selected once it has a lookup column.
        /// </summary>
        internal virtual bool Checked {
            get { return Lookup != null; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// For serializers; owner stays null, so SetLookup cannot be used on such an instance until
        /// it is rebuilt through MergeSettings.
        /// </summary>
        public MergeSettingsItem() { }
        internal MergeSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField) {
            owner = mOwner;
            Master = masterField;
            Lookup = lookupField;
        }
        #endregion
        /// <summary>
        /// An empty name clears the lookup; otherwise the visible lookup column is found by name,
        /// ignoring case, which may also give null. The owner is then told the previous lookup so
        /// it can rebalance its lists.
        /// </summary>
        internal void SetLookup(string fieldName) {
            MergeDataColumn exLookup = this.Lookup;
            if (string.IsNullOrEmpty(fieldName)) {
                this.Lookup = null;
            } else {
                this.Lookup = owner.GetLookupfield(fieldName);
            }
            owner.ItemLookupChanged(this, exLookup);
        }
        internal void SetMaster(MergeDataColumn dataColumn) {
            Master = dataColumn;
        }

        #region Are known match now
        /// <summary>
        /// True when the suggested lookup has the same name as the master column, ignoring case.
        /// </summary>
        internal bool Matching() {
            return Master != null && PreLookup != null && Master.Name.ToLower() == PreLookup.Name.ToLower();
        }
        #endregion
        /// <summary>
        /// Shows the master name and lookup name joined by a dash, with the localized none label
        /// when no lookup is chosen.
        /// </summary>
        public override string ToString() {
            string lName = Master != null ? Master.ToString() : string.Empty;
            string rName = Lookup != null ? Lookup.ToString() : Localization.ui.NoneColumnValue;
            return (lName + " - " + rName);
        }
    }
}
