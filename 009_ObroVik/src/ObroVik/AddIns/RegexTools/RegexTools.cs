/*
 * Runs a list of regex operations over the selected Excel range and writes the results into a new
 * column to its right. ProcessData splits each area of the range into blocks and reads each block
 * into an array. Every operation transforms that array in turn, and the array is then written one
 * column to the right, after one column has been inserted at the first block. DoRun wraps this
 * with screen updating, events and automatic calculation switched off. BackupWorksheetCall, run
 * beforehand, can back up the workbook or the active sheet and records the sheet's name so
 * TryDeleteBackup can remove it. The class owns the COM reference held in dataRange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.RegexTools.Localization;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.RegexTools
{
    [ComVisible(false)]
    internal partial class RegexTools: IDisposable
    {
        /// <summary>
        /// The cell limit per block, and also the threshold above which ProgressVisible reports
        /// that a progress display is needed.
        /// </summary>
        public readonly int MaxCellsInPart = 10000;

        private Excel.Range _dataRange;

        internal Excel.Range dataRange
        {
            get
            {
                return _dataRange;
            }
            // Releases the previous COM range before taking the new one. It resets the cached
            // count so that SourceCellsCount recounts for the new range. Release assigns null
            // through this setter.
            set
            {
                if (_dataRange != null) {
                    Marshal.ReleaseComObject(_dataRange);
                }
                _dataRange = value;
                cellsCount = 0L;
            }
        }

        private long cellsCount;
        public long SourceCellsCount
        {
            get
            {
                // Zero marks the count as not yet computed, so a range with no cells is recounted
                // on every read.
                if (cellsCount <= 0  &&  dataRange != null) {
                    cellsCount = adxRangeUtils.CellsCount(dataRange);
                }
                return cellsCount;
            }
        }

        internal string BackupSheetName { get; set; }

        private Excel._Application excel;

        /// <summary>
        /// Makes sure only one result column is inserted per run. ProcessData resets it, and it is
        /// set after the first successful insertion.
        /// </summary>
        private bool resultColumnInserted;

        #region IDisposable Members

        public void Dispose()
        {
            Release();
            excel = null;
        }

        #endregion

        public void Release()
        {
            dataRange = null;
        }

        public bool ProgressVisible()
        {
            // For example, 25,000 selected cells exceed the 10,000-cell block limit, so the method
            // returns true.
            return SourceCellsCount > MaxCellsInPart;
        }

        public RegexTools(Excel._Application excel)
        {
            this.excel = excel;
        }

        public Excel._Application ExcelApp
        {
            get { return excel; }
        }

        /// <summary>
        /// When set, blocks are read as displayed text and written back through Value instead of
        /// Formula.
        /// </summary>
        public bool isHandleDisplayedText { get; set; }

        public long ChangedCellsCount { get; private set; }
        public long ProcessedCellsCount { get; private set; }
        /// <summary>
        /// Chooses the result column's number format: General when set, Text ("@") otherwise.
        /// </summary>
        public bool isFormula { get; set; }
        public string Warning { get; private set; }
        public string Error { get; private set; }

        /// <summary>
        /// Exceptions are logged and swallowed, so callers learn the outcome only from Error,
        /// Warning and the counts. The finally block restores the saved Excel settings in every
        /// case.
        /// </summary>
        internal void DoRun(IEnumerable<RegexToolsOperation> Operations, ProgressValueArgs e)
        {
            bool oldScreenUpdating = excel.ScreenUpdating;
            bool oldEnableEvents = excel.EnableEvents;
            Excel.XlCalculation oldCalculation = excel.Calculation;

            excel.ScreenUpdating = false;
            excel.EnableEvents = false;
            excel.Calculation = Excel.XlCalculation.xlCalculationManual;
            try
            {
                ProcessData(e, Operations);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("Ixnenex: RegexTools.DoRun", ex);
            }
            finally
            {
                excel.Calculation = oldCalculation;
                excel.ScreenUpdating = oldScreenUpdating;
                excel.EnableEvents = oldEnableEvents;
            }
        }

        public bool CheckConditionBeforeRun(SelectRangeControllerItem item, string messageTitle,
            System.Drawing.Icon messageIcon)
        {
            // Passes false for checkProtected.
            return CheckConditionBeforeRun(item, messageTitle, messageIcon, false);
        }

        public bool CheckConditionBeforeRun(SelectRangeControllerItem item,
            string messageTitle, System.Drawing.Icon messageIcon, bool checkProtected)
        {
            // Passes false, true and true for the remaining flags of the full overload.
            return CheckConditionBeforeRun(item, messageTitle, messageIcon, checkProtected, false, true, true);
        }

        public void ProcessData(ProgressValueArgs e, IEnumerable<RegexToolsOperation> operations)
        {
            ProgressEvent pe = new ProgressEvent(e);

            pe.UpdateText(messages.CellProcessing);

            // Cleared on each run so that messages from a previous run do not carry over.
            Warning = string.Empty;
            Error = string.Empty;

            var parts = new List<RangeBounds>();
            // Each area of a multi-area selection is split separately, with the block limit and 20
            // passed to SplitByParts. Areas that produce no parts are skipped.
            ExcelHelper.EnumAreas(dataRange, delegate (Excel.Range area) {
                List<RangeBounds> res = ExcelHelper.GetMetric(area).SplitByParts(MaxCellsInPart, 20);
                if ((res != null)  &&  (res.Count > 0)) {
                    parts.AddRange(res);
                }
            });

            // One progress step is taken per operation per block. For example, 2 operations over 3
            // blocks gives 6 steps, matching the UpdateValue call in the inner loop.
            pe.UpdateCount = operations.Count() * parts.Count;

            long countChanged = 0;
            long countProcessed = 0;

            resultColumnInserted = false;
            ExcelHelper.GetWorksheet(dataRange, delegate(Excel.Worksheet sheet)
            {
                foreach (RangeBounds part in parts)
                {
                    // Returning here leaves the worksheet delegate, so a cancel stops all
                    // remaining blocks and none of them are written.
                    if (pe.Cancel) {
                        return;
                    }
                    ExcelHelper.GetRange(sheet, part.Row, part.Column, part.RowCount, part.ColumnCount,
                        delegate(Excel.Range range)
                        {
                            object[,] values = null;
                            if (!isHandleDisplayedText) {
                                values = ExcelHelper.GetValues(range);
                            }
                            else {
                                values = (object[,]) CellValue.GetDisplayedText(range);
                            }

                            // Operations run in sequence over the same array, so each one sees the
                            // output of the one before it.
                            foreach (RegexToolsOperation operation in operations)
                            {
                                pe.UpdateValue();
                                if (pe.Cancel) break;
                                operation.Process(values, ref countChanged, ref countProcessed,
                                    delegate { return pe.Cancel; });
                            }

                            Excel.Range destinationRange = null;
                            try
                            {
                                // Column insertion happens at the first block only. If it throws,
                                // Error is set and that block is skipped unwritten. The flag stays
                                // false, so the next block tries the insertion again.
                                if (!resultColumnInserted) {
                                    try {
                                        adxRangeUtils.InsertColumns(range, 1);
                                        resultColumnInserted = true;
                                    }
                                    catch (COMException) {
                                        // cannot add new columns 
                                        Error = messages.msgWarningCannotAddNewColumns;
                                        return;
                                    }
                                }

                                // Offset gives a range of the same size, shifted one column to the
                                // right. That is where the results land.
                                destinationRange = range.Offset[0, 1];
                                RegexToolsUtils.SetNumberFormat(destinationRange,
                                    GetDestinationNumberFormat(isFormula));

                                if (isHandleDisplayedText) {
                                    destinationRange.Value = values;
                                }
                                else {
                                    // Writing through Formula lets result strings that start with
                                    // "=" (formula mode) become live formulas. Other values are
                                    // entered as typed values.
                                    destinationRange.Formula = values;
                                }
                            }
                            finally
                            {
                                // The offset range is a new COM object and is released here even
                                // when the write fails.
                                if (destinationRange != null) {
                                    Marshal.ReleaseComObject(destinationRange);
                                }
                                destinationRange = null;
                            }
                        });
                }
            });

            // The counts are published even after a cancel, so they reflect only the blocks that
            // were actually processed.
            ChangedCellsCount = countChanged;
            ProcessedCellsCount = countProcessed;

            if (pe.Cancel) {
                Warning = ObroVik.AddIns.RegexTools.Localization.messages.msgCancelByUser;
            }
        }

        /// <summary>
        /// Builds a DPI-sized icon and a title for the active window, then delegates to the full
        /// overload. It disposes the icon afterwards because getIcon returns a new copy.
        /// </summary>
        internal bool BackupWorksheetCall(ProcessAction processAction, AutoBackupActions autoBackupAction, 
            ref bool optionChecked)
        {
            IntPtr hWnd = WinAPI.GetActiveWindow();
            int dpi = ObroVik.NativeMethods.DPIAwareAPI.GetDpiForWindow(hWnd);
            System.Drawing.Icon icon = getIcon(processAction, dpi);
            string title = Common.GetMessageTitle(processAction);

            bool res = BackupWorksheetCall(processAction, autoBackupAction,
                ref optionChecked, title, icon);

            if (icon != null) icon.Dispose();
            return res;
        }

        internal bool BackupWorksheetCall(ProcessAction processAction, AutoBackupActions autoBackupAction, 
            ref bool optionChecked, string title, Icon icon)
        {
            // No backup is needed when the action is DoNotBackup or the user left the backup
            // option unchecked. The run then proceeds.
            if (autoBackupAction == AutoBackupActions.DoNotBackup) {
                return true;
            }
            if (!optionChecked) {
                return true;
            }

            if (autoBackupAction == AutoBackupActions.BackupEntireWorkbook) {
                // A workbook backup skips the sheet checks below and its result is returned
                // directly.
                return AutoBackup.CreateBackup(null, getOperation(processAction), icon, Common.GetMessageTitle(processAction));
            }

            if (autoBackupAction == AutoBackupActions.BackupSheet) {
                Excel.Workbook workbook = null;
                try
                {
                    workbook = adxExcelUtils.Application.excelApp.ActiveWorkbook;
                    if (workbook != null) {
                        // A protected or read-only workbook cannot take a backup sheet. The user
                        // can choose OK to run without a backup, while Cancel returns false so the
                        // caller aborts.
                        if (workbook.ProtectStructure || workbook.ReadOnly) {
                            if (workbook.ProtectStructure) {
                                if (Messages.ShowQuestion(icon,
                                        ObroVik.AddIns.Templates.Localization.messages.WarningWorkbookProtectedNoBackup,
                                        title, MessageBoxButtons.OKCancel) != DialogResult.OK) {
                                    return false;
                                }
                            }
                            else if (workbook.ReadOnly)
                            {
                                if (Messages.ShowQuestion(icon,
                                        ObroVik.AddIns.Templates.Localization.messages.WarningWorkbookReadOnlyNoBackup,
                                        title, MessageBoxButtons.OKCancel) != DialogResult.OK) {
                                    return false;
                                }
                            }
                            // With no backup sheet recorded, TryDeleteBackup does nothing later.
                            BackupSheetName = string.Empty;
                            return true;
                        }
                    }
                }
                finally {
                    if (workbook != null)
                        Marshal.ReleaseComObject(workbook);
                    workbook = null;
                }

                if (optionChecked) {
                    // BackupWorksheet
                    Excel._Worksheet worksheet = ExcelApp.ActiveSheet as Excel._Worksheet;
                    bool result = true;
                    try {
                        string sheetName = string.Empty;
                        // A failed or declined backup returns false. On success the new sheet's
                        // name is kept so TryDeleteBackup can remove it.
                        if (!adxExcelUtils.BackupWorksheet(worksheet, 
                                Common.GetMessageTitle(processAction), icon, out sheetName)) {
                            result = false;
                        }
                        else {
                           BackupSheetName = sheetName;
                        }
                    }
                    finally {
                        if (worksheet != null) {
                            Marshal.ReleaseComObject(worksheet);
                        }
                    }
                    return result;
                }
                BackupSheetName = string.Empty;
            }

            return true;
        }

        internal void TryDeleteBackup()
        {
            // Nothing is deleted unless a sheet backup recorded a name.
            if (string.IsNullOrEmpty(BackupSheetName))
                return;

            adxWorksheetUtils.Delete(BackupSheetName);
        }

        /// <summary>
        /// Both branches pick the same image. The result is a new 16-pixel icon scaled for the
        /// given DPI, and the caller must dispose it.
        /// </summary>
        internal Icon getIcon(ProcessAction processAction, int dpi)
        {
            Icon icon = null;

            if (processAction == ProcessAction.RegexTools) {
                icon = ObroVik.AddIns.RegexTools.AddinImages.regex_tools;
            } else {
                icon = ObroVik.AddIns.RegexTools.AddinImages.regex_tools;
            }

            return new Icon(icon,
                DPIUtils.GetDPISize(16, dpi),
                DPIUtils.GetDPISize(16, dpi));
        }

        internal string getOperation(ProcessAction processAction)
        {
            // Returns an empty name for any other action.
            if (processAction == ProcessAction.RegexTools) {
                return ObroVik.AddIns.RegexTools.Localization.ui.rbRegexTools;
            }
            return string.Empty;
        }

        private static string TextNumberFormat = "@";
        private static string GeneralNumberFormat = "General";

        /// <summary>
        /// General lets inserted formulas calculate. Text ("@") keeps results as literal strings,
        /// so, for example, "0012" keeps its zeros.
        /// </summary>
        private string GetDestinationNumberFormat(bool isFormula)
        {
            if (isFormula) {
                return GeneralNumberFormat;
            }
            return TextNumberFormat;
        }
    }
}
