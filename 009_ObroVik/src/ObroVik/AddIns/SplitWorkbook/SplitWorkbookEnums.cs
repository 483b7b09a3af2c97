/*
 * Declares the split scenarios and the wizard tab ids for splitting a workbook.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

using ObroVik.MSO;
using ObroVik.XL;
using Ixnenex.Common;
using toolbox=ObroVik.AddIns.Common;
using msoTools = Microsoft.Office.Tools;
using ObroVik.AddIns.Common;
using Ixnenex.Common.Components;

namespace ObroVik.AddIns.SplitWorkbook
{
    #region Nested type: SplitScenario

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum SplitScenario
    {
        splitByFilter,
        splitByNumber,
        selectSheets
    }

    #endregion

    #region Nested type: WizardTabId

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum WizardTabId
    {
        /// <summary>
        /// Tab ids are consecutive integers 0 to 5, not bits, so they cannot be combined. StartTab
        /// has the highest value even though the start is reached first, and Unknown (0) is the
        /// default.
        /// </summary>
        Unknown = 0,
        SelectSheetsTab = 1,
        SplitByNumberTab = 2,
        SplitByFilterTab = 3,
        DestinationTab = 4,
        StartTab = 5
    } ;

    #endregion
}
