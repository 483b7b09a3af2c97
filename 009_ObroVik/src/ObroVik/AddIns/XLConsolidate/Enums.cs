/*
 * Wizard tab ids with explicit, non-contiguous values that are not bit flags and are declared out
 * of numeric order.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLConsolidate
{
    #region Nested type: Options

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum WizardTabId
    {
        Unknown = 0,

        SelectSheetsTab = 1,
        /// <summary>
        /// The value 12 sits apart from its neighbours; every value must stay unique, or two names
        /// would compare equal.
        /// </summary>
        SelectColumnsTab = 12,

        FinishTab = 5,
        DestinationTab = 4,
        ConsolidateTypeTab = 2,

        CopySeveralTypeTab = 21,

        CopyOptionsTab = 31,

        ConsolidateOptionsTab = 32,
        AdvCopyOptionsTab = 33
    } ;

    // WizardType: AddinManager.cs holds the copy the tool builds (it adds "unknown").

    #endregion
}
