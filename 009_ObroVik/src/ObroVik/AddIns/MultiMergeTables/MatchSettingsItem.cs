/*
 * A merge setting that pairs a master column with a lookup column used as a match key. The
 * internal constructor tags it with the Match action, and the parameterless constructor serves
 * serializers and leaves the action at its default.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObroVik.AddIns.MultiMergeTables {
    [Serializable]
    [ComVisible(false)]
    public class MatchSettingsItem : MergeSettingsItem {
        #region Public properties
        public string Name { get; set; }
        #endregion
        #region Constructors
        public MatchSettingsItem() { }

        internal MatchSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField) : base(mOwner, masterField, lookupField) {
            action = MergeSettingsItemAction.Match;
        }

        #endregion
    }
}
