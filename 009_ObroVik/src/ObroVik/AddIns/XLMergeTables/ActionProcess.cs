/*
 * Coordinates one merge of two Excel tables: a single shared ActionProcess holds the master and
 * lookup tables, the merge settings, the statistics and a lazily built list of open workbooks and
 * their sheets. Callers set ExcelApp, build the master table from a selected range, choose a
 * lookup sheet, call Initialize and then Run. Run creates the optional backup, decides whether a
 * progress window is needed and hands the worker overload to ProgressForm.DialogExecuteThread. The
 * worker reads both tables, joins them and updates the master, recording any error or cancellation
 * that RunCompleted reports afterwards. Dispose restores the master sheet's selection and releases
 * the workbook, sheet and table wrappers.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using ObroVik.AddIns.Helpers;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CommonDialogs;
using System.Windows.Forms;
using ObroVik.AddIns.XL;
using grds = ObroVik.AddIns.Common;
using System.Linq;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Common.Controls.Dialogs;

namespace ObroVik.AddIns.XLMergeTables {

    [System.Runtime.InteropServices.ComVisible(false)]
    internal partial class ActionProcess {
        /// <summary>
        /// Read and written through ExcelApp; it must be set before Workbooks, restoreSelection or
        /// Run use it.
        /// </summary>
        private Excel._Application xlApp;
        /// <summary>
        /// Filled on the first read of Workbooks; replacing it through the setter disposes the old
        /// entries first.
        /// </summary>
        private List<WorkbookInfo> workBooks;

        private MergeTable masterTable;
        private MergeTable lookupTable;
        private MergeSettings mergeSettings;
        private MergeStatistic statistic;
        /// <summary>
        /// Copied from the progress event's Cancel flag at the end of the worker; RunCompleted
        /// shows no statistics when it is set.
        /// </summary>
        private bool cancelByUser;

        private static ActionProcess instance;
        /// <summary>
        /// Created on first access and shared by every caller; Dispose clears its state but keeps
        /// the instance.
        /// </summary>
        internal static ActionProcess Instance {
            get {
                if (instance == null) {
                    instance = new ActionProcess();
                }
                return instance;
            }
        }

        /// <summary>
        /// Non-empty means the last run failed or SetError stored a message; IsError and
        /// RunCompleted test it.
        /// </summary>
        private string errorMsg = string.Empty;

        private ActionProcess() {
        }

        #region Interface Methods

        /// <summary>
        /// The selection is restored first, while masterTable still holds its SheetInfo; setting
        /// Workbooks to null then disposes every WorkbookInfo, which releases the workbook COM
        /// objects and their sheet wrappers.
        /// </summary>
        internal void Dispose() {
            restoreSelection();
            this.Workbooks = null;
            if (masterTable != null) {
                masterTable.Dispose();
                masterTable = null;
            }
            if (lookupTable != null) {
                lookupTable.Dispose();
                lookupTable = null;
            }
            mergeSettings = null;
        }

        /// <summary>
        /// Must run before the worker, which writes to statistic.EnableReport and would fail on a
        /// null statistic.
        /// </summary>
        internal void Initialize() {
            cancelByUser = false;
            errorMsg = string.Empty;
            statistic = new MergeStatistic();
        }

        /// <summary>
        /// Looks up the range's workbook in the Workbooks list, building that list if needed, then
        /// its sheet, adding a SheetInfo when the sheet was not listed. The sheet's current
        /// selection is stored so Dispose can put it back.
        /// </summary>
        internal void InitializeMasterTable(SelectRangeControllerItem controllerItem) {
            Excel.Workbook wbook = controllerItem.SelectedRange.GetWorkbook();
            var workBook = ActionProcess.Instance.Workbooks.FirstOrDefault(item => item.Workbook == wbook);
            List<SheetInfo> workSheets = workBook.WorkSheets;
            Excel.Worksheet wsheet = controllerItem.SelectedRange.GetWorksheet(); ;
            SheetInfo sheetInfo = workSheets.FirstOrDefault(item => item.WorkSheet == wsheet);
            if (sheetInfo == null) {
                // The assignment inside Add guarantees sheetInfo is non-null from here on.
                workBook.WorkSheets.Add(sheetInfo = new SheetInfo(workBook, wsheet));
            }

            if (sheetInfo != null) {
                sheetInfo.StoreSelection(xlApp);
            }
            masterTable = new MasterMergeTable(sheetInfo);
        }

        /// <summary>
        /// An existing lookup table is kept when the same sheet is chosen again; otherwise it is
        /// disposed and rebuilt. The workbook and then the sheet are activated so
        /// Application.Selection refers to that sheet.
        /// </summary>
        internal void SetLookupTable(SheetInfo si, SelectRangeControllerItem controllerItem) {
            if (lookupTable != null && si != lookupTable.SheetInfo) {
                lookupTable.Dispose();
                lookupTable = null;
            }
            if (lookupTable == null) {
                if (si.BookInfo != null) {
                    si.BookInfo.Activate();
                }
                si.Activate();

                string selectedRangeAddress = null;
                object selection = null;
                object selCell = null;
                object wsObj = null;
                Excel.Range usedRange = null;
                try {
                    // A range selected on the lookup sheet supplies the address, for example
                    // B3:D10. A selection on another sheet, or none, falls back to the top-left
                    // cell of the sheet's used range.
                    selection = adxExcelUtils.Application.Selection;
                    if (selection != null && selection is Excel.Range) {
                        wsObj = (selection as Excel.Range).Worksheet;
                        if (adxWorksheetUtils.SameWorksheet(wsObj as Excel.Worksheet, si.WorkSheet as Excel.Worksheet)) {
                            selectedRangeAddress = RangeWrapper.GetRangeAddress((selection as Excel.Range));
                        }
                    }

                    if (string.IsNullOrEmpty(selectedRangeAddress)) {
                        usedRange = si.WorkSheet.UsedRange;
                        selection = adxRangeUtils.GetCells(usedRange, 1, 1);
                        selectedRangeAddress = RangeWrapper.GetRangeAddress((selection as Excel.Range));
                    }
                } catch (Exception) {
                } finally {
                    if (usedRange != null) {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
                    }
                    usedRange = null;
                    if (selection != null) {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(selection);
                    }
                    selection = null;
                    if (selCell != null) {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(selCell);
                    }
                    selCell = null;
                    if (wsObj != null) {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wsObj);
                    }
                    wsObj= null;
                }

                // Any exception above is ignored, so the address may stay null and the controller
                // is then reset without one.
                lookupTable = new LookupMergeTable(si);

                if (!string.IsNullOrEmpty(selectedRangeAddress)) {
                    controllerItem.Reset(selectedRangeAddress);
                } else {
                    controllerItem.Reset();
                }
                // Settings depend on the lookup table's columns, so they are dropped; the next
                // MergeSettings read creates fresh ones.
                mergeSettings = null;
            }
        }

        /// <summary>
        /// Raised by DoSelectionChanged with the table whose range changed.
        /// </summary>
        internal event Action<MergeTable> SelectionChanged;

        internal void SelectRange(MergeTable table, string message, IntPtr ownerHandle) {
            // The dialog opens on the table's current selection, accepts only visible cells and
            // allows an empty selection.
            Excel.Range rngTable = SelectRangeDialog.Show(table != null ? table.Selection : null, message, Localization.strings.ProductNameShort, ownerHandle,
                SelectRangeDialog.Options.OnlyVisibleCells | SelectRangeDialog.Options.AllowEmptySelection);

            // A null result leaves the table's selection unchanged; the returned range is released
            // after its address is taken. Without a table the address goes to the lookup range.
            if (rngTable != null) {
                TryUpdateSelection(ExcelHelper.GetAddressLocal(ExcelApp, rngTable, true), table != null && table.IsMaster, null, false);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rngTable);
            }
        }

        internal void Run() {
            // A failed or refused backup stops the run before any data is touched.
            if (!createBackup()) {
                return;
            }
            // The progress window appears only for large tables; any dialog result other than OK
            // shows the cancel message.
            bool showProgress = isProgressVisible();
            if (ProgressForm.DialogExecuteThread(new ProgressMethod(Run), showProgress, null, Localization.strings.ProductNameShort) != DialogResult.OK) {
                Messages.ShowInformation(AddinImages.merge_tables_all_16_64, Localization.messages.msgCancelByUser, Localization.strings.ProductNameShort);
            }
        }

        /// <summary>
        /// Runs as the ProgressForm worker. Screen updating and automatic calculation are switched
        /// off for the run and restored in the outer finally, even on cancel or error.
        /// </summary>
        internal void Run(ProgressValueArgs e) {
            ProgressEvent evt = new ProgressEvent(e);
            // Four child steps are created below when every stage runs: two reads, the join and
            // the update.
            evt.UpdateCount = 4;

            ExcelApp.ScreenUpdating = false;
            Excel.XlCalculation calculation = ExcelApp.Calculation;
            ExcelApp.Calculation = Excel.XlCalculation.xlCalculationManual;
            try {
                try {
                    Clipboard.Clear();
                    // Reporting stays off unless Update completes, so early returns, errors or a
                    // false PrepareData leave it disabled.
                    this.statistic.EnableReport = false;
                    evt.UpdateText(string.Format(Localization.ui.prGetDataFromExcel, MasterTable.ToString()));
                    // filter outside data for master table only
                    MasterTable.ToggleFilter(true);
                    MasterTable.GetData(evt.GetChild());

                    // Each cancel check returns early, but both finally blocks still run, turning
                    // the filter off and restoring Excel state.
                    if (evt.Cancel) { return; }

                    evt.UpdateText(string.Format(Localization.ui.prGetDataFromExcel, LookupTable.ToString()));
                    LookupTable.ToggleFilter(false);
                    LookupTable.GetData(evt.GetChild());

                    if (evt.Cancel) { return; }

                    // When PrepareData returns false the join and update are skipped without
                    // setting an error.
                    if (MasterTable.PrepareData(null)) {
                        evt.UpdateText(Localization.ui.prJoin);
                        MasterTable.Join(LookupTable, evt.GetChild());

                        if (evt.Cancel) { return; }

                        // Search structures are released after the join and before the update to
                        // reduce memory use.
                        MasterTable.ReleaseSearchResources();
                        LookupTable.ReleaseSearchResources();
                        Utils.ReleaseMemory();

                        evt.UpdateText(Localization.ui.prUpdateTables);
                        MasterTable.Update(LookupTable, evt.GetChild(), null);
                        this.statistic.EnableReport = true;
                    }

                } catch (Exception err) {
                    // Errors are logged and kept as a message passed through Utils.LineToText with
                    // 64; out-of-memory errors get a localized message instead.
                    AddinManager.Logger.AddException("Run()", err);
                    this.statistic.EnableReport = false;
                    this.errorMsg = Utils.LineToText(err.Message, 64);
                    if (err is OutOfMemoryException) {
                        this.errorMsg = Localization.messages.msgOutOfmemory;
                    }
                } finally {
                    // Runs on every path: master columns are released and its filter is turned
                    // off.
                    MasterTable.ReleaseColumns();
                    MasterTable.ToggleFilter(false);
                    evt.UpdateText(Localization.ui.prFinish);
                }
            } finally {
                // The cancel flag is saved for RunCompleted before the master sheet is reactivated
                // and calculation returns to the saved mode.
                cancelByUser = evt.Cancel;
                beforeComplete();
                Utils.ReleaseMemory();
                xlApp.Calculation = calculation;
                ExcelApp.ScreenUpdating = true;
                adxUtils.WriteLine("!!! Merge is completed.");
            }
        }

        internal bool CheckOutsideData() {
            // Requires InitializeMasterTable to have run; masterTable is read directly.
            return masterTable.CheckOutsideData();
        }

        /// <summary>
        /// Reads the mergeSettings field, so settings must exist through MergeSettings first. With
        /// unmatching columns, action(false) runs at once. Otherwise, when there is more than one
        /// lookup field and the warning option is on, an OK/Cancel warning with a do-not-show
        /// option appears; ticking it turns the option off. action(true) runs only on OK, and a
        /// null action runs nothing.
        /// </summary>
        internal void CheckNeedUpdateAction(Action<bool> action) {
            bool skipUnmatching = mergeSettings.UnmatchingExists();
            if (action != null) {
                if (skipUnmatching) {
                    action(false);
                } else {
                    DialogResult dr = DialogResult.OK;
                    if (mergeSettings.LookupFields.Count > 1) {
                        if (Options.Instance.AllUpdatingColumnsWarning) {
                            bool dummy = false;
                            dr = Messages.ShowWarning(AddinImages.merge_tables_all_16_64, Localization.messages.msgAllUpdatingColumnsAreSelected, Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel, Templates.Localization.ui.DoNotShowThisMessageAgain, ref dummy);
                            Options.Instance.AllUpdatingColumnsWarning = !dummy;
                        }
                    }
                    if (dr == DialogResult.OK) {
                        action(true);
                    }
                }
            }
        }

        internal DialogResult CheckBackupCopy() {
            // Always answers No.
            return DialogResult.No;
        }

        /// <summary>
        /// Linear search by reference over the cached sheets; returns null when none match. It uses
        /// the field, not Workbooks, so the list must already be built.
        /// </summary>
        internal SheetInfo GetSheetInfo(Excel.Worksheet wsheet) {
            SheetInfo result = null;
            foreach (WorkbookInfo bookInfo in this.workBooks) {
                foreach (SheetInfo sheetInfo in bookInfo.WorkSheets) {
                    if (sheetInfo.WorkSheet == wsheet) {
                        result = sheetInfo;
                        break;
                    }
                }
                if (result != null) {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// An error message takes precedence over everything else; with no error and no cancel,
        /// statistics and the support-information check are shown. A cancel shows nothing here,
        /// since Run has already shown its message.
        /// </summary>
        internal void RunCompleted() {
            if (!string.IsNullOrEmpty(this.errorMsg)) {
                Messages.ShowInformation(AddinImages.merge_tables_all_16_64, errorMsg, Localization.strings.ProductNameShort);
            } else if (!this.cancelByUser) {
                this.Statistic.Show();
                new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(),
                    AdxThreadInfoCheck.DialogueMode.SupportAvailable,
                    DisplayModeParameters.Instance,
                    true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true to continue when backups are off. Prefix mode uses AutoBackup on the master
        /// worksheet, and other modes create a backup worksheet through SheetInfo. The status bar
        /// text and screen updating are restored whatever the outcome.
        /// </summary>
        private bool createBackup() {
            adxExcelStatusBar statusBar = new adxExcelStatusBar();
            adxExcelUtils.Application.ScreenUpdating = false;
            adxExcelUtils.Application.StatusBar = Localization.ui.prCreateBackup;
            try {
                if (!Options.Instance.BackupChecked) {
                    return true;
                } else if (Options.Instance.BackupAction == AdxControls.AutoBackupActions.Prefix) {
                    return AutoBackup.CreateBackup(null, Localization.ui.ribbonButtonCaption, MasterTable.SheetInfo.WorkSheet as Excel.Worksheet, AddinImages.merge_tables_all_16_64, Localization.strings.ProductNameShort);
                } else {
                    return Options.Instance.BackupChecked ? MasterTable.SheetInfo.CreateBackupWorksheet(ExcelApp) : true;
                }
            } finally {
                adxExcelUtils.Application.ScreenUpdating = true;
                statusBar.Restore();
            }
        }

        /// <summary>
        /// Failures are logged rather than rethrown, so Dispose can go on releasing objects.
        /// </summary>
        private void restoreSelection() {
            ExcelApp.ScreenUpdating = false;
            try {
                if (masterTable != null && masterTable.SheetInfo != null) {
                    masterTable.SheetInfo.RestoreSelection(ExcelApp);
                }
            } catch (Exception err) {
                AddinManager.Logger.AddException("restoreSelection()", err);
                adxUtils.WriteLine("!!! RestoreSelection error: " + err.Message);
            } finally {
                ExcelApp.ScreenUpdating = true;
            }
        }

        private void removeBackup() {
            MasterTable.SheetInfo.RemoveBackup();
        }

        private void beforeComplete() {
            // CutCopyMode = 0 clears any pending copy left in Excel; a failure there is only
            // logged.
            MasterTable.SheetInfo.Activate();
            try {
                ExcelApp.CutCopyMode = 0;
            } catch (Exception err) {
                AddinManager.Logger.AddException("beforeComplete()", err);
            }
        }

        /// <summary>
        /// Only the row counts are used: master 1200 rows with lookup 50 gives true, while both at
        /// exactly 1000 give false.
        /// </summary>
        private bool isProgressVisible() {
            int masterRowsCount = 0;
            int lookupRowsCount = 0;
            ExcelHelper.GetMetric(MasterTable.Selection, (row, col, rowCount, colCount) => {
                masterRowsCount = rowCount;
            });
            ExcelHelper.GetMetric(LookupTable.Selection, (row, col, rowCount, colCount) => {
                lookupRowsCount = rowCount;
            });

            return (masterRowsCount > 1000 || lookupRowsCount > 1000);
        }

        internal bool IsError() {
            return !string.IsNullOrEmpty(errorMsg);
        }

        internal void SetError(string err) {
            this.errorMsg = err;
        }

        /// <summary>
        /// Handlers run first, then the matching, updating and add column sets are cleared because
        /// they depend on the ranges. The MergeSettings property creates settings if none exist.
        /// </summary>
        internal void DoSelectionChanged(MergeTable table) {
            if (this.SelectionChanged != null) {
                this.SelectionChanged(table);
            }
            this.MergeSettings.MatchingItems = null;
            this.MergeSettings.UpdatingItems = null;
            this.MergeSettings.AddItems = null;
        }

        #endregion

        #region Properties

        internal Excel._Application ExcelApp {
            get { return xlApp; }
            set { xlApp = value; }
        }

        /// <summary>
        /// Built on first read by enumerating the workbooks open in xlApp. Setting a value disposes
        /// the current entries, and setting null makes the next read enumerate again.
        /// </summary>
        internal List<WorkbookInfo> Workbooks {
            get {
                if (workBooks == null) {
                    workBooks = new List<WorkbookInfo>();
                    ExcelHelper.EnumWorkbooks(xlApp, (wb) => {
                        workBooks.Add(new WorkbookInfo(wb));
                    });
                }
                return workBooks;
            }
            set {
                if (workBooks != null) {
                    workBooks.ForEach(wb => wb.Dispose());
                }
                workBooks = value;
            }
        }

        internal MergeTable MasterTable {
            get { return masterTable; }
        }

        internal MergeTable LookupTable {
            get { return lookupTable; }
        }

        /// <summary>
        /// Created on demand with a back-reference to this process; SetLookupTable and Dispose null
        /// it so the next read starts fresh.
        /// </summary>
        internal MergeSettings MergeSettings {
            get {
                if (this.mergeSettings == null) {
                    this.mergeSettings = new MergeSettings(this);
                }
                return this.mergeSettings;
            }
        }

        internal MergeExpression MatchColumnExpression {
            get {
                // Reads the field, not the property, so no settings are created here; null
                // settings or null items give a null expression.
                MergeSettingsItems items = mergeSettings == null ? null : mergeSettings.MatchingItems;
                return items == null ? null : items.Expression;
            }
        }

        /// <summary>
        /// Same null handling as MatchColumnExpression, applied to the updating items.
        /// </summary>
        internal MergeExpression UpdateColumnExpression {
            get {
                MergeSettingsItems items = mergeSettings == null ? null : mergeSettings.UpdatingItems;
                return items == null ? null : items.Expression;
            }
        }

        internal MergeExpression AddColumnExpression {
            get {
                MergeSettingsItems items = mergeSettings == null ? null : mergeSettings.AddItems;
                return items == null ? null : items.Expression;
            }
        }

        internal MergeStatistic Statistic {
            get { return this.statistic; }
        }

        #endregion
    }

    /// <summary>
    /// Wraps one workbook COM object and a sheet list built on first use.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class WorkbookInfo {
        private Excel._Workbook workBook;
        private List<SheetInfo> workSheets;

        internal Excel._Workbook Workbook {
            get { return this.workBook; }
        }

        internal WorkbookInfo(Excel._Workbook book) {
            workBook = book;
        }

        /// <summary>
        /// Releases the workbook reference and disposes each sheet wrapper if the list was built.
        /// </summary>
        internal void Dispose() {
            if (workBook != null) {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workBook);
            }
            if (workSheets != null) {
                workSheets.ForEach(shInfo => shInfo.Dispose());
                workSheets = null;
            }
        }

        /// <summary>
        /// Finds the cached wrapper for the workbook's active sheet, or null when it is not listed.
        /// It reads the field, so the list should be built through WorkSheets first.
        /// </summary>
        internal SheetInfo GetSelectedSheet() {
            SheetInfo result = null;
            ExcelHelper.GetActiveSheet(workBook, (ws) => {
                result = workSheets.FirstOrDefault(si => si.WorkSheet == ws);
            });
            return result;
        }

        /// <summary>
        /// The workbook window is opened through OpenMinimizedWindow, then the wrapper of its
        /// active sheet is activated.
        /// </summary>
        internal void Activate() {
            if (workBook != null){
                adxWorkbookUtils.OpenMinimizedWindow(workBook);
            }
            SheetInfo sheetInfo = GetSelectedSheet();
            if (sheetInfo != null) {
                sheetInfo.Activate();
            }
        }

        /// <summary>
        /// Each enumerated sheet is wrapped with a back-reference to this WorkbookInfo, which
        /// SheetInfo.BookInfo exposes.
        /// </summary>
        internal List<SheetInfo> WorkSheets {
            get {
                if (workSheets == null) {
                    workSheets = new List<SheetInfo>();
                    ExcelHelper.EnumWorksheets(workBook, (sheet) => {
                        workSheets.Add(new SheetInfo(this, sheet));
                    });
                }
                return workSheets;
            }
        }
    }
}
