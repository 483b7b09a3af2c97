using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLConsolidate
{
    #region Nested type: Options

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum WizardTabId
    {
        /// <summary>
        /// The values are not sequential; when adding a tab, reuse no existing number.
        /// </summary>
        Unknown = 0,

        SelectSheetsTab = 1,
        SelectColumnsTab = 12,

        FinishTab = 5,
        DestinationTab = 4,
        ConsolidateTypeTab = 2,

        CopySeveralTypeTab = 21,

        CopyOptionsTab = 31,

        ConsolidateOptionsTab = 32,
        AdvCopyOptionsTab = 33
    } ;

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum WizardType
    {
        /// <summary>
        /// Consolidate and Combine are the first two values; the copy variants follow from 2 up.
        /// </summary>
        Consolidate = 0,
        Combine = 1,

        CopySeveral = 2,
        Copy1Several = 3,
        Copy2Several = 4,
        Copy3Several = 5,
        Copy4Several = 6
    };

    #endregion
}
