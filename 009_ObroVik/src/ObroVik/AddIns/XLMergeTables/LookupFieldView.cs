/*
 * Supplies a settings item's lookup-column text for display: the lookup column's own text when one
 * is set, otherwise the localized select-column prompt. When Lookup is null, both header-option
 * branches return that same prompt.
 */
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class LookupFieldView
    {
        private MergeSettingsItem owner;

        internal LookupFieldView(MergeSettingsItem item)
        {
            owner = item;
        }

        public override string ToString()
        {
            if ((!Options.Instance.MasterTableHasHeader || !Options.Instance.LookupTableHasHeader) && owner.Lookup == null)
            {
                return Localization.ui.SelectColumn;
            }
            else if (owner.Lookup != null)
            {
                return owner.Lookup.ToString();
            }
            return Localization.ui.SelectColumn;
        }
    }
}
