/*
 * Validates the ranges chosen in the duplicate-finding wizard and drives a compare-two-tables run
 * in Excel. The validation methods either throw EAdxExcelAddinWarning, or show a warning and
 * return false, when a range is invalid, protected, spread over several sheets or areas,
 * overlapping, or placed on a source data sheet. ActionProcessCTR.Run checks the key columns and
 * tables and applies a saved scenario if it has one. It then records each workbook's saved state,
 * runs Search under a progress dialog, and restores that state for listed combinations of action
 * and copy option. RunCompleted then reports either the stored error or the summary from
 * GetFinalMessage. Ranges fetched from Excel are released with Marshal.ReleaseComObject in finally
 * blocks so that COM references are not held after a call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Diagnostic;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.Comparison;
using ObroVik.AddIns.Templates.SelectRangeController;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Classes;
using ObroVik.AddIns.XLDupRemover.Forms;
using ObroVik.AddIns.XLDupRemover.Localization;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    internal sealed partial class ActionProcess
    {
        /// <summary>
        /// Checks the copy or move destination before processing and returns at once when there is
        /// no destination item. The checks run in this order: the range is valid, it is not on a
        /// source data sheet, its sheet is unprotected, it covers one sheet, and it has one area.
        /// The first check that fails throws EAdxExcelAddinWarning with its own message.
        /// </summary>
        public void ValidateCopyDestRange(xdrWizardType wizardType, Icon icon)
        {
            if ((this.CopyDestRangeItem == null))
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Range range = null;
            try
            {
                range = this.CopyDestRangeItem.GetRange();
                // A null range and a range the item marks as not Valid get the same warning.
                if (range == null || !this.CopyDestRangeItem.Valid)
                {
                    throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange);
                }
                // raiseException is true, so a destination on a source data sheet throws here
                // instead of showing a message box.
                this.CheckIfRangeOnAnotherSheet(range, icon, wizardType, true);
                if(ExcelHelperLocal.IsWorksheetProtected(range))
                {
                    // The worksheet is fetched only to read its name for the message. It is
                    // released before the throw, because the finally block below releases only
                    // range.
                    var workSheet = range.Worksheet;
                    string name = workSheet.Name;
                    Marshal.ReleaseComObject(workSheet);
                    throw new EAdxExcelAddinWarning(string.Format(messages.msgWarningCopyDestProtectedSheet, AddinManager.CaptionProductNameShort, name));
                }
                if(this.multipleSheetsSelected(range))
                {
                    throw new EAdxExcelAddinWarning(string.Format(messages.msgWarningMultipleSheetsSelected, ExcelHelperLocal.GetWorkbookName(range), AddinManager.CaptionProductNameShort));
                }
                // A multi-area selection is rejected. For example, A1:B2,D1:D2 has two areas.
                if (ExcelHelperLocal.GetAreasCount(range) > 1)
                {
                    throw new EAdxExcelAddinWarning(messages.msgWarningCopyDestRangeIsNotValid);
                }
                Exception error = null;
                Microsoft.Office.Interop.Excel.Range baseSSDataRange = null;
                Microsoft.Office.Interop.Excel.Range sourceBaseRange = null;
                Microsoft.Office.Interop.Excel.Range firstSourceBaseRange = null;
                Microsoft.Office.Interop.Excel.Range secondSourceBaseRange = null;
                try
                {
                    // The base range is the single source range when one table is searched,
                    // otherwise the first (master) table.
                    baseSSDataRange = this.Options.SearchSingleRange ? this.SourceSSR.Item.GetRange() : this.FirstSourceCTR.Item.GetRange();
                    if (baseSSDataRange == null)
                    {
                        // Returning here skips the rest, and the outer finally still releases the
                        // destination range.
                        return;
                    }
                    // GetMetric passes the base range's top, left, width and height to the
                    // callback. For the Select action these become top, left, bottom, right. For
                    // example, top 10, left 5, width 20 and height 30 give {10, 5, 40, 25}.
                    ExcelHelperLocal.GetMetric(baseSSDataRange, (int copyDestRangeTop, int copyDestRangeLeft, int copyDestRangeWidth, int copyDestRangeHeight) => {
                        if ((this.Options.ProcessAction == ProcessAction.daSelect))
                        {
                            int[] arrayOrg = new int[] { copyDestRangeTop, copyDestRangeLeft, copyDestRangeTop + copyDestRangeHeight, copyDestRangeLeft + copyDestRangeWidth };
                            return;
                        }
                    });

                }
                finally
                {
                    // Releases whichever local ranges were obtained and skips the null ones.
                    if (baseSSDataRange != null)
                    {
                        Marshal.ReleaseComObject(baseSSDataRange);
                    }
                    baseSSDataRange = null;
                    if (sourceBaseRange != null)
                    {
                        Marshal.ReleaseComObject(sourceBaseRange);
                    }
                    sourceBaseRange = null;
                    if (firstSourceBaseRange != null)
                    {
                        Marshal.ReleaseComObject(firstSourceBaseRange);
                    }
                    firstSourceBaseRange = null;
                    if (secondSourceBaseRange != null)
                    {
                        Marshal.ReleaseComObject(secondSourceBaseRange);
                    }
                    secondSourceBaseRange = null;
                }
                if (error != null)
                {
                    throw error;
                }
            }
            finally
            {
                // Runs on every exit path, including each warning thrown above, so the destination
                // range is always released.
                if (range != null)
                {
                    Marshal.ReleaseComObject(range);
                }
                range = null;
            }
        

        }

        /// <summary>
        /// Returns true when range shares no worksheet with the source data. For the two-table
        /// wizard both tables' data ranges are tested; for other wizard types only the single
        /// source range is tested. On a match it throws when raiseException is set, otherwise it
        /// shows the warning and returns false. The sources are read through Instance rather than
        /// this.
        /// </summary>
        public bool CheckIfRangeOnAnotherSheet(Microsoft.Office.Interop.Excel.Range range, Icon messageIcon, xdrWizardType wizardType, bool raiseException)
        {
            if (wizardType == xdrWizardType.CompareTwoTables)
            {
                Microsoft.Office.Interop.Excel.Range ctrSourceData1 = null;
                Microsoft.Office.Interop.Excel.Range ctrSourceData2 = null;
                try
                {
                    // Both data ranges are fetched before the comparison, and the finally block
                    // releases them even if the second fetch or the comparison throws.
                    ctrSourceData1 = Instance.FirstSourceCTR.Item.GetDataRange();
                    ctrSourceData2 = Instance.SecondSourceCTR.Item.GetDataRange();
                    if (adxRangeUtils.IsInSameWorksheet(range, ctrSourceData1) || adxRangeUtils.IsInSameWorksheet(range, ctrSourceData2))
                    {
                        if (raiseException)
                        {
                            throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.RangeCanNotBeLocatedOnTheSourceDataSheet);
                        }
                        Messages.ShowWarning(
                            messageIcon,
                            ObroVik.AddIns.Templates.Localization.messages.RangeCanNotBeLocatedOnTheSourceDataSheet,
                            AddinManager.CaptionProductNameShort);
                        return false;
                    }
                    // Returning here keeps the two-table wizard from reaching the single-range
                    // check below.
                    return true;
                }
                finally
                {
                    if (ctrSourceData1 != null)
                    {
                        Marshal.ReleaseComObject(ctrSourceData1);
                    }
                    ctrSourceData1 = null;
                    if (ctrSourceData2 != null)
                    {
                        Marshal.ReleaseComObject(ctrSourceData2);
                    }
                    ctrSourceData2 = null;
                }
            }
            Microsoft.Office.Interop.Excel.Range ssrSourceData = null;
            try
            {
                ssrSourceData = Instance.SourceSSR.Item.GetDataRange();
                if (adxRangeUtils.IsInSameWorksheet(range, ssrSourceData))
                {
                    if (raiseException)
                    {
                        throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.RangeCanNotBeLocatedOnTheSourceDataSheet);
                    }
                    Messages.ShowWarning(
                        messageIcon,
                        ObroVik.AddIns.Templates.Localization.messages.RangeCanNotBeLocatedOnTheSourceDataSheet,
                        AddinManager.CaptionProductNameShort);
                    return false;
                }
                return true;
            }
            finally
            {
                if (ssrSourceData != null)
                {
                    Marshal.ReleaseComObject(ssrSourceData);
                }
                ssrSourceData = null;
            }
        }
        /// <summary>
        /// Returns true when range has hidden cells and the user does not agree to go on. For each
        /// area it takes the visible cells; if they split into more than one area, hidden rows or
        /// columns lie between them. For example, A1:A10 with row 5 hidden gives A1:A4,A6:A10,
        /// which is two areas.
        /// </summary>
        internal static bool CheckIsHiddenCells(Microsoft.Office.Interop.Excel.Range range)
        {
            bool hasHidden = false;
            ActionProcess.EnumAreas(range, (Microsoft.Office.Interop.Excel.Range area) => {
                Microsoft.Office.Interop.Excel.Range rangeHidden = area.SpecialCells(XlCellType.xlCellTypeVisible);
                if ((rangeHidden != null))
                {
                    Microsoft.Office.Interop.Excel.Areas hiddenAreas = rangeHidden.Areas;
                    if ((hiddenAreas != null))
                    {
                        hasHidden = (hiddenAreas.Count > 1);
                        Marshal.ReleaseComObject(hiddenAreas);
                    }
                    Marshal.ReleaseComObject(rangeHidden);
                }
                // Returning false stops EnumAreas at the first area found with hidden cells, so
                // later areas cannot reset the flag.
                return !hasHidden;
            });
            if (hasHidden)
            {
                // Answering Yes clears the flag and lets the caller proceed; any other answer
                // keeps it true.
                hasHidden = !(Messages.ShowQuestion(AddinImages.duplicates_and_first_occurences_all_16_64, messages.msgRangeContainsHiddenCells, AddinManager.CaptionProductNameShort, MessageBoxButtons.YesNo, "") == DialogResult.Yes);
            }
            return hasHidden;
        }
        /// <summary>
        /// Calls getArea on each area of range in order, using Areas' 1-based index, and stops as
        /// soon as the callback returns false. A null range does nothing, and when Areas is null
        /// the callback receives the range itself.
        /// </summary>
        internal static void EnumAreas(Microsoft.Office.Interop.Excel.Range range, Func<Microsoft.Office.Interop.Excel.Range, bool> getArea)
        {
            if ((range != null)) {
                Microsoft.Office.Interop.Excel.Areas areas = range.Areas;
                if ((areas != null)) {
                    for (int i = 1; (i <= areas.Count); i++) {
                        bool result = true;
                        Microsoft.Office.Interop.Excel.Range area = areas.get_Item(i);
                        if ((area != null)) {
                            result = getArea(area);
                            // Each area is released right after its callback, so a callback must
                            // not keep a reference to it.
                            Marshal.ReleaseComObject(area);
                        }
                        if (!result) {
                            break;
                        }
                    }
                    // Returning here means the fallback call below runs only when Areas came back
                    // null.
                    Marshal.ReleaseComObject(areas);
                    return;
                }
                getArea(range);
            }
        }
        /// <summary>
        /// Throws EAdxExcelAddinWarning with errorMessage when the two ranges overlap. Intersect is
        /// tried only for ranges on the same worksheet, so ranges on different sheets count as not
        /// overlapping. A null result from Intersect, meaning disjoint ranges, passes.
        /// </summary>
        public void ValidateRangeIntersected(Microsoft.Office.Interop.Excel.Range firstRange, Microsoft.Office.Interop.Excel.Range secondRange, string errorMessage)
        {
            Microsoft.Office.Interop.Excel.Range intersectionRange = null;
            try
            {
                if (adxRangeUtils.IsInSameWorksheet(firstRange, secondRange))
                {
                    try
                    {
                        intersectionRange = adxExcelUtils.Application.Intersect(firstRange, secondRange);
                    }
                    catch (Exception e)
                    {
                        // A failure inside Intersect is logged and treated as no overlap, so it
                        // never blocks the user.
                        AddinManager.Logger.AddException("ValidateRangeIntersected()", e);
                        intersectionRange = null;
                    }
                }
                if (intersectionRange != null)
                {
                    throw new EAdxExcelAddinWarning(errorMessage);
                }
            }
            finally
            {
                // Releases the intersection whether or not the warning was thrown.
                adxUtils.ReleaseComObject<Microsoft.Office.Interop.Excel.Range>(intersectionRange);
                intersectionRange = null;

            }
     
        }

        /// <summary>
        /// Rejects a shared workbook, naming it in the warning.
        /// </summary>
        public static void CheckSharedWorkbook(Workbook workbook)
        {
            if(adxWorkbookUtils.IsShared(workbook))
            {
                throw new EAdxExcelAddinWarning(string.Format(messages.msgWarningCantProcessSharedWorkbook, AddinManager.CaptionProductNameShort, workbook.Name));
            }
        }

        /// <summary>
        /// Builds the summary shown after a run. SearchSingleRange selects the single-range (SSR)
        /// or two-table (CTR) message resources, and the two branches differ only in those
        /// resources. A zero row count gives the "no rows found" text with the data type name.
        /// </summary>
        public string GetFinalMessage()
        {
            string text = string.Empty;
            string result = string.Empty;

            if (Options.SearchSingleRange)
            {
                if (this.ActionResult.ResultRowsCount == 0)
                {
                    text = string.Format(messages.msgNoRowsFoundSSR, (object)Options.FindDataTypeName);
                }
                else
                {
                    // Copy and Move combine the action name with the copy-option name; other
                    // actions use only the action name. For example, a Copy that finds 12 rows
                    // passes 12, the data type name and the combined phrase to msgRowsFoundSSR.
                    if (Options.ProcessAction == ProcessAction.daCopy || Options.ProcessAction == ProcessAction.daMove)
                    {
                        result = string.Format(messages.msgFinalResult_CopyMoveToSelectedLocation,
                            (object)Consts.ACTION_RESULT_NAMES[Options.ProcessAction], (object)Consts.COPYOPTIONS_RESULT_NAMES[Options.CopyOption]);
                    }
                    else
                    {
                        result = Consts.ACTION_RESULT_NAMES[Options.ProcessAction];

                    }
                    text = string.Format(messages.msgRowsFoundSSR, (object)ActionResult.ResultRowsCount, (object)Options.FindDataTypeName, (object)result);
                }
            }
            else
            {
                if (this.ActionResult.ResultRowsCount == 0)
                {
                    text = string.Format(messages.msgNoRowsFoundCTR, (object)Options.FindDataTypeName);
                }
                else
                {
                    // Same choice as in the single-range branch. For example, a Color run that
                    // finds 4 rows passes 4, the data type name and the Color action name to
                    // msgRowsFoundCTR.
                    if (Options.ProcessAction == ProcessAction.daCopy || Options.ProcessAction == ProcessAction.daMove)
                    {
                        result = string.Format(messages.msgFinalResult_CopyMoveToSelectedLocation,
                            (object)Consts.ACTION_RESULT_NAMES[Options.ProcessAction], (object)Consts.COPYOPTIONS_RESULT_NAMES[Options.CopyOption]);
                    }
                    else
                    {
                        result = Consts.ACTION_RESULT_NAMES[Options.ProcessAction];
                    }
                    text = string.Format(messages.msgRowsFoundCTR, (object)ActionResult.ResultRowsCount, (object)Options.FindDataTypeName, (object)result);
                }
            }
            return text;
        }

        /// <summary>
        /// Read publicly but set only inside ActionProcess.
        /// </summary>
        public int ProcessedRowsCount { get; private set; }


        public event ActionProcess.ActionProcessEvent BeforeStart;

        public event ActionProcess.ActionProcessFinishEvent AfterFinish;

        public event ActionProcess.ActionProcessEvent ProcessRows;

        private partial class ActionProcessCTR
        {
            private const int SOURCE_TEMP_COLUMNS_COUNT = 2;

            private const int SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX = 1;

            private const int SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX = 2;

            private const int LOOKUP_TEMP_COLUMNS_COUNT = 1;

            /// <summary>
            /// Run resets this at the start and sets it when a table check fails; RunCompleted uses
            /// it to choose between a warning and the summary.
            /// </summary>
            private string errorMsg = string.Empty;

            /// <summary>
            /// Run resets this to false. RunCompleted shows the summary only while it is false and
            /// errorMsg is empty.
            /// </summary>
            private bool cancelByUser = false;

            int MAX_BLOCK_ROWS_COUNT = 1000;

            private XlCalculation oldCalculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;

            private Microsoft.Office.Interop.Excel.Range srcStatusColumn = null;

            private ActionProcess _actionProcess = null;

            /// <summary>
            /// May be null. When set, Run replaces the options, both tables and the key columns
            /// with the values stored in it.
            /// </summary>
            private CompareTablesScenario scenario;

            public ActionProcessCTR(ActionProcess AActionProcess,CompareTablesScenario scenario)
            {
                this.scenario = scenario;
                this._actionProcess = AActionProcess;
            }
            /// <summary>
            /// Reports the outcome after Run: a warning when errorMsg holds text, otherwise the
            /// GetFinalMessage summary unless the run was cancelled.
            /// </summary>
            internal void RunCompleted()
            {
                if(!string.IsNullOrEmpty(errorMsg))
                {
                    Messages.ShowWarning(adxExcelUtils.Application.MainWindowWrapper,
                        AddinImages.compare_tables_all_16_64,
                        errorMsg,
                        AddinManager.CaptionProductNameShort);
                }
                else if (!cancelByUser)
                {
                    Messages.ShowInformation(adxExcelUtils.Application.MainWindowWrapper,
                        AddinImages.compare_tables_all_16_64,
                        _actionProcess.GetFinalMessage(),
                        AddinManager.CaptionProductNameShort, "");
                    // After the summary, runs a thread-info check with the property list from
                    // Consts.
                    AdxThreadInfoCheck adxThreadInfoCheck = new AdxThreadInfoCheck(true);
                    adxThreadInfoCheck.Execute(Consts.GetThreadInfoProperties(), (AdxThreadInfoCheck.DialogueMode)1, DisplayModeParameters.Instance, true);
                }
            }
            /// <summary>
            /// Compare-two-tables entry point. It validates the key columns, optionally loads the
            /// scenario's tables, checks the data ranges, and runs Search under a progress dialog.
            /// Early returns after a failed check leave errorMsg either empty or set to a message
            /// for RunCompleted.
            /// </summary>
            public void Run()
            {
                Microsoft.Office.Interop.Excel.Range firstSourceDataRange = null;
                Microsoft.Office.Interop.Excel.Range secondDataRange = null;
                Microsoft.Office.Interop.Excel.Range copyDestRange = null;
                try
                {
                    // Clears the previous run's error and cancel state so RunCompleted reflects
                    // only this run.
                    this.errorMsg = string.Empty;
                    this.cancelByUser = false;

                    // In uniques mode, Move and Delete each show a warning. Execution continues
                    // after it.
                    if(!this._actionProcess.Options.FindDuplicatesMode)
                    {
                        if(this._actionProcess.Options.ProcessAction == ProcessAction.daMove)
                        {
                            Messages.ShowWarning(AddinImages.compare_tables_all_16_64, messages.msgErrorMoveUniques, AddinManager.CaptionProductNameShort);
                        }
                        if (this._actionProcess.Options.ProcessAction == ProcessAction.daDelete)
                        {
                            Messages.ShowWarning(AddinImages.compare_tables_all_16_64, messages.msgErrorDeleteUniques, AddinManager.CaptionProductNameShort);
                        }
                    }

                    // Counts error cells in each key column of the first table with an Excel
                    // formula. For example, three #N/A cells give 3, which shows a warning naming
                    // the column and stops before any processing. If the evaluation or conversion
                    // throws, the count is taken as 0 and the column passes. This uses the key
                    // columns as they are before the scenario block below rebuilds them.
                    foreach (ColumnData cd in this._actionProcess.FirstSourceCTR.KeyColumns)
                    {
                        int rErrors = 0;

                        try
                        {
                            rErrors = Convert.ToInt32(adxExcelUtils.Evaluate(string.Format("SUM(ISERROR({0})*1)", cd.FullAddress)));
                        }
                        catch (Exception)
                        {
                            rErrors = 0;
                        }
                        if (rErrors > 0)
                        {
                            Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, string.Format(messages.msgColumnHasError, cd.Name), AddinManager.CaptionProductNameShort);
                            return;
                        }
                    }
                    // Same error-cell check for the key columns of the second table.
                    foreach (ColumnData cd in this._actionProcess.SecondSourceCTR.KeyColumns)
                    {
                        int rErrors = 0;

                        try
                        {
                            rErrors = Convert.ToInt32(adxExcelUtils.Evaluate(string.Format("SUM(ISERROR({0})*1)", cd.FullAddress)));
                        }
                        catch (Exception)
                        {
                            rErrors = 0;
                        }
                        if (rErrors > 0)
                        {
                            Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, string.Format(messages.msgColumnHasError, cd.Name), AddinManager.CaptionProductNameShort);
                            return;
                        }
                    }

                    // Copies the scenario's stored options into the shared Options before the
                    // tables are set.
                    if (this.scenario != null)
                    {
                        this._actionProcess.Options.FindDataTypeCTR = this.scenario.Options.HowToFindDuplicates;
                        this._actionProcess.Options.BackupChecked = this.scenario.Options.BackupSheet;
                        this._actionProcess.Options.CaseSensitiveMatch = this.scenario.Options.CaseSensitiveMatch;
                        this._actionProcess.Options.SkipEmptyCells = this.scenario.Options.SkipEmptyCells;
                        this._actionProcess.Options.IgnoreExtraSpaces = this.scenario.Options.IgnoreExtraSpaces;
                        this._actionProcess.Options.ProcessAction = this.scenario.Options.Action;
                        this._actionProcess.Options.Color = this.scenario.Options.HighlightColor;
                        this._actionProcess.Options.CopyOption = this.scenario.Options.CopyMoveOption;
                        // The stored custom location is used only with the existing-worksheet
                        // option and only when a destination item exists.
                        if (this._actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && this._actionProcess.CopyDestRangeItem != null)
                        {
                            this._actionProcess.CopyDestRangeItem.SelectedRange = new RangeWrapper(this.scenario.Options.CustomLocation);
                        }
                        WorkbookInfo lookupExcelFileInfo = null;
                        // The active workbook is reused for the lookup table only when the
                        // scenario uses the current workbook and both tables have the same file
                        // path, compared case-insensitively. Otherwise the workbook is opened from
                        // Table2's path. Only the first sheet entry of each table is used.
                        if (this.scenario.UseCurrentWorkbook && string.Compare(scenario.Table1.FilePath, scenario.Table2.FilePath, true) == 0)
                        {
                            lookupExcelFileInfo = new WorkbookInfo(adxExcelUtils.Application.excelApp.ActiveWorkbook);
                        }
                        else
                        {
                            lookupExcelFileInfo = new WorkbookInfo(this.scenario.Table2.FilePath);

                        }
                        SheetInfo lookupExcelSheetInfo = new SheetInfo(lookupExcelFileInfo, this.scenario.Table2.Sheets[0].Name,
                            this.scenario.Table2.Sheets[0].RangeAddress, this.scenario.Table2.Sheets[0].HeaderRowsCount);
                        // The worksheet is opened before its SelectedRange is taken, and that
                        // range is then expanded with the wizard's lookup selection options.
                        lookupExcelSheetInfo.OpenWorksheet();
                        this._actionProcess.SecondSourceCTR.Item = lookupExcelSheetInfo.SelectedRange;
                        this._actionProcess.SecondSourceCTR.Item.Expand(this._actionProcess.Wizard.selectRangeControllerItemLookup.SelectOptions);

                        WorkbookInfo masterExcelFileInfo = null;
                        // Unlike the lookup table, the master table uses the active workbook
                        // whenever the scenario says so, without comparing paths.
                        if (this.scenario.UseCurrentWorkbook)
                        {
                            masterExcelFileInfo = new WorkbookInfo(adxExcelUtils.Application.excelApp.ActiveWorkbook);
                        }
                        else
                        {
                            masterExcelFileInfo = new WorkbookInfo(this.scenario.Table1.FilePath);
                        }
                        SheetInfo masterExcelSheetInfo = null;
                        // The current-worksheet option takes the active sheet object directly;
                        // otherwise the sheet is found by name and opened.
                        if (this.scenario.UseCurrentWorksheet)
                        {
                            Microsoft.Office.Interop.Excel.Worksheet ws = adxExcelUtils.Application.excelApp.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                            masterExcelSheetInfo = new SheetInfo(masterExcelFileInfo, ws,
                             this.scenario.Table1.Sheets[0].RangeAddress, this.scenario.Table1.Sheets[0].HeaderRowsCount);
                        }
                        else
                        {
                            masterExcelSheetInfo = new SheetInfo(masterExcelFileInfo, this.scenario.Table1.Sheets[0].Name,
                                this.scenario.Table1.Sheets[0].RangeAddress, this.scenario.Table1.Sheets[0].HeaderRowsCount);
                            masterExcelSheetInfo.OpenWorksheet();
                        }
                        // Activating the master workbook after the lookup one was opened leaves
                        // the master workbook active.
                        masterExcelFileInfo.Activate();

                        this._actionProcess.FirstSourceCTR.Item = masterExcelSheetInfo.SelectedRange;
                        this._actionProcess.FirstSourceCTR.Item.Expand(this._actionProcess.Wizard.selectRangeControllerItemMaster.SelectOptions);
                        ColumnData masterColumnData = null;
                        ColumnData lookupColumnData = null;
                        // Both key-column lists are cleared and rebuilt in pairs, so entry i of
                        // the master list and entry i of the lookup list come from the same
                        // comparison column. Each Index is taken from the column's NumberInOrder.
                        this._actionProcess.FirstSourceCTR.KeyColumns.Clear();
                        this._actionProcess.SecondSourceCTR.KeyColumns.Clear();
                        // Only the second argument is read, and the loop below passes the same
                        // column as both arguments.
                        Func<СomparisonColumn, СomparisonColumn, bool> assignColumn = (caseSensitiveMatch, caseInsensitiveMatch) =>
                        {
                            masterColumnData = new ColumnData { Name = caseInsensitiveMatch.Table1Column.Name, Index = caseInsensitiveMatch.Table1Column.NumberInOrder };
                            this._actionProcess.FirstSourceCTR.KeyColumns.Add(masterColumnData);
                            lookupColumnData = new ColumnData { Name = caseInsensitiveMatch.Table2Column.Name, Index = caseInsensitiveMatch.Table2Column.NumberInOrder };
                            this._actionProcess.SecondSourceCTR.KeyColumns.Add(lookupColumnData);
                            return true;
                        };
                        foreach (СomparisonColumn column in this.scenario.СomparisonColumns)
                        {
                            assignColumn(column, column);
                        }
                    }
                    // Data ranges are fetched after any scenario is applied, and the outer finally
                    // releases them.
                    firstSourceDataRange = this._actionProcess.FirstSourceCTR.Item.GetDataRange();
                    secondDataRange = this._actionProcess.SecondSourceCTR.Item.GetDataRange();
                    // Writes both table addresses to diagnostic output.
                    adxUtils.WriteLine("@@@ FirstSourceCTR: " + this._actionProcess.FirstSourceCTR.Item.FullAddress, null);
                    adxUtils.WriteLine("@@@ SecondSourceCTR: " + this._actionProcess.SecondSourceCTR.Item.FullAddress, null);

                    // Merged cells in the master table only trigger a warning, and processing
                    // continues.
                    if (LaunchConditions.Check(AddinImages.compare_tables_all_16_64, AddinManager.CaptionProductNameShort, new LaunchConditions.lcKind[]
                    {
                        LaunchConditions.lcKind.lcNoMergedCells
                    }, firstSourceDataRange, LaunchConditions.MessageType.mtWarning) == LaunchConditions.CheckResult.crError)
                    {
                        Messages.ShowWarning(AddinImages.compare_tables_all_16_64,
                            string.Format(messages.msgWarningTable1ContainsMergedCells, AddinManager.CaptionProductNameShort),
                            AddinManager.CaptionProductNameShort);
                    }

                    // Row outlines in either table also only warn.
                    if(adxRangeUtils.IsRowsOutlined(firstSourceDataRange))
                    {
                        Messages.ShowWarning(AddinImages.compare_tables_all_16_64,
                            string.Format(messages.msgWarningTable1HasOutline, AddinManager.CaptionProductNameShort),
                            AddinManager.CaptionProductNameShort);
                    }
                    if (adxRangeUtils.IsRowsOutlined(secondDataRange))
                    {
                        Messages.ShowWarning(AddinImages.compare_tables_all_16_64,
                            string.Format(messages.msgWarningTable2HasOutline, AddinManager.CaptionProductNameShort),
                            AddinManager.CaptionProductNameShort);
                    }
                    // A non-empty result is stored in errorMsg for RunCompleted to show, and
                    // returning skips the search. The second table is checked only after the first
                    // passes.
                    this.errorMsg = LaunchConditions.CheckRangeIntersectsTables(AddinImages.compare_tables_all_16_64, AddinManager.CaptionProductNameShort, firstSourceDataRange);
                    if ((this.errorMsg != string.Empty))
                    {
                        return;
                    }
                    this.errorMsg = LaunchConditions.CheckRangeIntersectsTables(AddinImages.compare_tables_all_16_64, AddinManager.CaptionProductNameShort, secondDataRange);
                    if ((this.errorMsg != string.Empty))
                    {
                        return;
                    }

                    // Delete and Move also refuse filtered master data. That return leaves
                    // errorMsg empty.
                    if (this._actionProcess.Options.ProcessAction == ProcessAction.daDelete || this._actionProcess.Options.ProcessAction == ProcessAction.daMove)
                    {
                        if ((LaunchConditions.Check(AddinImages.compare_tables_all_16_64, AddinManager.CaptionProductNameShort, new LaunchConditions.lcKind[]
                        {
                            LaunchConditions.lcKind.lcNoFilteredData
                        }, firstSourceDataRange) == LaunchConditions.CheckResult.crError))
                        {
                            return;
                        }
                    }

                
                    // Reset before the search so the final message counts only this run's rows.
                    this._actionProcess.ActionResult.ResultRowsCount = 0;

                    // Both workbooks' saved states are recorded before Search so the finally block
                    // below can restore them.
                    this._actionProcess.FirstSourceCTR.SaveWorkbookSavedState();
                    this._actionProcess.SecondSourceCTR.SaveWorkbookSavedState();
                    try
                    {
                        // Search runs on the progress dialog's thread. Any result other than OK
                        // shows the cancel message, and both paths then go through the finally
                        // block.
                        if (ProgressForm.DialogExecuteThread(new ProgressMethod(Search), true, null, AddinManager.CaptionProductNameShort) != DialogResult.OK)
                        {
                            Messages.ShowInformation(AddinImages.compare_tables_all_16_64, messages.msgCancelByUser, AddinManager.CaptionProductNameShort, "");
                        }
                        return;
                    }
                    finally
                    {
                        // Nested GetWorkbook callbacks supply the workbook and sheet of the
                        // master, lookup and destination ranges, and restoration happens only when
                        // a destination item exists. copyDestRange is captured so the outer
                        // finally can release it.
                        ExcelHelperLocal.GetWorkbook(firstSourceDataRange, (Microsoft.Office.Interop.Excel.Workbook firstSourceBook, Microsoft.Office.Interop.Excel.Worksheet firstSourceSheet) => {
                            ExcelHelperLocal.GetWorkbook(secondDataRange, (Microsoft.Office.Interop.Excel.Workbook secondSourceBook, Microsoft.Office.Interop.Excel.Worksheet secondSourceSheet) => {
                                if ((this._actionProcess.CopyDestRangeItem != null)) {
                                    copyDestRange = this._actionProcess.CopyDestRangeItem.GetRange();
                                    ExcelHelperLocal.GetWorkbook(copyDestRange, (Microsoft.Office.Interop.Excel.Workbook copyDestRangeBook, Microsoft.Office.Interop.Excel.Worksheet copyDestRangeSheet) => {
                                            // The used range of both source sheets is reset before
                                            // the saved states are considered.
                                            adxWorksheetUtils.ResetUsedRange(firstSourceSheet);
                                            adxWorksheetUtils.ResetUsedRange(secondSourceSheet);
                                            // The master workbook's saved state is restored when
                                            // no rows were found, for Select, for Copy to a new
                                            // workbook, or for Copy to an existing worksheet in
                                            // another workbook. For example, a Copy to a new
                                            // workbook that finds 8 rows is restored, but a Move
                                            // to a new workbook is not.
                                            if (this._actionProcess.ActionResult.ResultRowsCount == 0 || this._actionProcess.Options.ProcessAction == ProcessAction.daSelect || (this._actionProcess.Options.ProcessAction == ProcessAction.daCopy && this._actionProcess.Options.CopyOption == CopyOption.coNewWorkbook || (this._actionProcess.Options.ProcessAction == ProcessAction.daCopy && this._actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && !adxWorkbookUtils.SameWorkbook(firstSourceBook, copyDestRangeBook)))) {
                                                this._actionProcess.FirstSourceCTR.RestoreWorkbookSavedState();
                                            }
                                            // The lookup workbook is considered only when it
                                            // differs from the master; a shared workbook is
                                            // handled by the check above.
                                            if (!adxWorkbookUtils.SameWorkbook(secondSourceBook, firstSourceBook)) {
                                                // The lookup state is restored for Select, Color and
                                                // Delete, for Copy or Move to a new sheet or new
                                                // workbook, and for Copy or Move to an existing
                                                // worksheet outside the lookup workbook.
                                                if ((this._actionProcess.Options.ProcessAction == ProcessAction.daSelect || this._actionProcess.Options.ProcessAction == ProcessAction.daColor || this._actionProcess.Options.ProcessAction == ProcessAction.daDelete || (
                                                    (this._actionProcess.Options.ProcessAction == ProcessAction.daCopy || this._actionProcess.Options.ProcessAction == ProcessAction.daMove) && (
                                                    this._actionProcess.Options.CopyOption == CopyOption.coNewWorksheet || this._actionProcess.Options.CopyOption == CopyOption.coNewWorkbook) || (
                                                    this._actionProcess.Options.ProcessAction == ProcessAction.daCopy || this._actionProcess.Options.ProcessAction == ProcessAction.daMove) && (
                                                    this._actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && !adxWorkbookUtils.SameWorkbook(secondSourceBook, copyDestRangeBook))))) {
                                                    this._actionProcess.SecondSourceCTR.RestoreWorkbookSavedState();
                                                }
                                            }
                                        });
                                }
                            });
                        });
                    }
                }
                finally
                {
                    // Releases the data ranges and the destination range on every exit, including
                    // each early return.
                    if (firstSourceDataRange != null)
                    {
                        Marshal.ReleaseComObject(firstSourceDataRange);
                    }
                    firstSourceDataRange = null;
                    if (secondDataRange != null)
                    {
                        Marshal.ReleaseComObject(secondDataRange);
                    }
                    secondDataRange = null;
                    if (copyDestRange != null)
                    {
                        Marshal.ReleaseComObject(copyDestRange);
                    }
                    copyDestRange = null;
                }
            }
        }
    }
}
