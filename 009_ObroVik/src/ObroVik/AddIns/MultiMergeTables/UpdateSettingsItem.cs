/*
 * A merge setting that marks a master column to be updated from a lookup column, tagged with the
 * Update action by its internal constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObroVik.AddIns.MultiMergeTables {
    [Serializable]
    [ComVisible(false)]
    public class UpdateSettingsItem : MergeSettingsItem {
        #region Constructors
        public UpdateSettingsItem() { }
        internal UpdateSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
            : base(mOwner, masterField, lookupField) {
            action = MergeSettingsItemAction.Update;
        }
        #endregion
    }
}
