using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlDataManager.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// The processing engine of the pane and the ribbon buttons: checks the range, backs the sheet up,
    /// runs the operations over every value of the range in place and counts the changed cells.
    /// </summary>
    [ComVisible(false)]
    internal class DataManager
    {
        /// <summary>
        /// A range with more cells than this shows a progress bar.
        /// </summary>
        public readonly int MaxCellsInPart = 10000;
        private readonly Excel._Application excel;
        private Excel.Range _dataRange;

        public DataManager(Excel._Application excel)
        {
            this.excel = excel;
        }

        internal Excel.Range dataRange
        {
            get { return _dataRange; }
            set
            {
                // The old COM range is released only when a different object replaces it. Setting
                // the same object again keeps it alive. Callers must not use a replaced range
                // afterwards.
                if (_dataRange != null && _dataRange != value)
                    Marshal.ReleaseComObject(_dataRange);
                _dataRange = value;
            }
        }

        public Excel._Application ExcelApp { get { return excel; } }
        internal string BackupSheetName { get; set; }
        public long ChangedCellsCount { get; private set; }
        public string Warning { get; private set; } = string.Empty;

        /// <summary>
        /// Setting the property to null releases the current range.
        /// </summary>
        public void Release()
        {
            dataRange = null;
        }

        public bool ProgressVisible()
        {
            return dataRange != null && adxRangeUtils.CellsCount(dataRange) > MaxCellsInPart;
        }

        public bool CheckConditionBeforeRun(SelectRangeControllerItem item, string messageTitle, Icon messageIcon)
        {
            // The defaults check only for a protected sheet and an empty range. Merged cells and
            // multiple areas are allowed.
            return CheckConditionBeforeRun(item, messageTitle, messageIcon, true, true, false, false);
        }

        public bool CheckConditionBeforeRun(SelectRangeControllerItem item, string messageTitle, Icon messageIcon,
            bool checkProtected, bool checkData, bool checkMerged, bool checkOneArea)
        {
            // Each check replaces, and so releases, the range from the previous run.
            dataRange = item.SelectedRange != null ? item.GetDataRange() : null;
            if (dataRange == null)
            {
                Messages.ShowWarning(messageIcon, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, messageTitle);
                return false;
            }
            var conditions = new List<LaunchConditions.lcKind>();
            if (checkProtected) conditions.Add(LaunchConditions.lcKind.ProtectedSheet);
            if (checkData) conditions.Add(LaunchConditions.lcKind.lcTableIsEmpty);
            if (checkMerged) conditions.Add(LaunchConditions.lcKind.lcNoMergedCells);
            if (checkOneArea) conditions.Add(LaunchConditions.lcKind.lcNonContiguousAreas);
            // The run goes ahead only on Continue. Any other result has already been shown to the
            // user.
            return LaunchConditions.Check(messageIcon, messageTitle, conditions.ToArray(), dataRange) == LaunchConditions.CheckResult.Continue;
        }

        /// <summary>
        /// Runs the operations, in order, over the formulas of every area of dataRange and writes back
        /// only the cells whose content changed.
        /// </summary>
        internal void DoRun(List<DataManagerOperation> operations, ProgressValueArgs e)
        {
            // Reset first, so a previous run's count and warning don't survive an early return.
            Warning = string.Empty;
            ChangedCellsCount = 0;
            if (operations == null || dataRange == null)
                return;
            e.Text = messages.CellProcessing;
            long changed = 0;
            ExcelHelper.EnumAreas(dataRange, delegate (Excel.Range area)
            {
                // Cancel is checked once per area, so an area already started is finished.
                if (e.Cancel)
                    return;
                var values = ExcelHelper.GetFormulas(area);
                if (values == null)
                    return;
                // The loops use the array's own bounds and convert them to the area's 1-based cell
                // offsets: with a lower bound of 1, i = 3 is row 3 of the area.
                for (int i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
                    for (int j = values.GetLowerBound(1); j <= values.GetUpperBound(1); j++)
                    {
                        object value = values[i, j];
                        // The operations are chained, each one working on the previous one's
                        // output.
                        foreach (var operation in operations)
                            operation.Process(ref value);
                        // Equals compares by content (a boxed number by value, a string by text).
                        // Unchanged cells are neither written nor counted.
                        if (!Object.Equals(value, values[i, j]))
                        {
                            Excel.Range cell = area.Cells[i - values.GetLowerBound(0) + 1, j - values.GetLowerBound(1) + 1] as Excel.Range;
                            // Writing Formula sets either a value or a formula. A cell is counted
                            // only once the write succeeds, and the cell's COM object is released
                            // either way.
                            try { cell.Formula = value; changed++; }
                            finally { Marshal.ReleaseComObject(cell); }
                        }
                    }
            });
            // After a cancel this is the partial count of cells written so far.
            ChangedCellsCount = changed;
            if (e.Cancel)
                Warning = messages.msgCancelByUser;
        }

        internal bool BackupWorksheetCall(ProcessAction processAction, AutoBackupActions autoBackupAction, ref bool optionChecked)
        {
            return BackupWorksheetCall(processAction, autoBackupAction, ref optionChecked, Common.GetMessageTitle(processAction), Common.GetCurrentIcon(processAction));
        }

        internal bool BackupWorksheetCall(ProcessAction processAction, AutoBackupActions autoBackupAction, ref bool optionChecked, string title, Icon icon)
        {
            BackupSheetName = string.Empty;
            // With no backup requested the run goes ahead and BackupSheetName stays empty.
            if (autoBackupAction == AutoBackupActions.DoNotBackup || !optionChecked)
                return true;
            if (autoBackupAction == AutoBackupActions.BackupEntireWorkbook)
                return AutoBackup.CreateBackup(null, title, icon, title);
            // The active sheet can be a chart. The cast then gives null, which is passed on
            // unchanged, and the release is skipped.
            var worksheet = ExcelApp.ActiveSheet as Excel._Worksheet;
            try
            {
                string sheetName;
                if (!adxExcelUtils.BackupWorksheet(worksheet, title, icon, out sheetName))
                    return false;
                BackupSheetName = sheetName;
                return true;
            }
            finally
            {
                if (worksheet != null) Marshal.ReleaseComObject(worksheet);
            }
        }

        /// <summary>
        /// Removes only the backup sheet made by the last BackupWorksheetCall, if one was made.
        /// </summary>
        internal void TryDeleteBackup()
        {
            if (!string.IsNullOrEmpty(BackupSheetName))
                adxWorksheetUtils.Delete(BackupSheetName);
        }
    }

    [ComVisible(false)]
    internal static class CellHelper
    {
        /// <summary>A formula as Range.Formula gives it: text that starts with "=".</summary>
        internal static bool IsFormula(string value)
        {
            // A null or empty value is not a formula.
            return value != null && value.StartsWith("=");
        }
    }
}
