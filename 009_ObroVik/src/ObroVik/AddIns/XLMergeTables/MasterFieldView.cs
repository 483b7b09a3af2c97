/*
 * Supplies the display text for a settings item's master column, or null when the item has none.
 * Append items prefer the column's EditName and fall back to its ToString, which returns the
 * column Name; other actions always use ToString.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MasterFieldView
    {
        private MergeSettingsItem owner;

        internal MasterFieldView(MergeSettingsItem item)
        {
            owner = item;
        }

        public override string ToString()
        {
            if (owner.Master != null)
            {
                string resname = owner.Master.EditName;
                if (owner.Action == MergeSettingsItemAction.Append)
                {
                    return resname != null ? resname : owner.Master.ToString();
                }
                return owner.Master.ToString();
            }
            return null;
        }
    }
}
