/*
 * Splits the text of cells in an Excel selection into pieces and writes the pieces into newly
 * inserted columns to the right of the source column, or into newly inserted rows below each
 * source cell. processData runs first: it checks preconditions, backs up the worksheet, and turns
 * off screen updating, events and automatic calculation. It then passes the operation object to
 * processDataThread through a progress dialog and reports the outcome. processDataThread reads the
 * first column of each area, splits each value with splitValue into a SplitResult tree, makes room
 * with insertColumns or insertRows, and writes the pieces back. The operation instance carries the
 * settings in and carries changedCellsCount and lastError back out.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using System;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Templates.Localization;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;
using ObroVik.AddIns.xlTemplateUtils;
using ObroVik.AddIns.AdxControls;
using AddIns.Templates.Statistic;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// One instance holds the split settings for a run and is passed to the worker as its data
    /// object. The worker reports back through changedCellsCount and lastError.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class SplitTextOperation
    {
        public TabPanel panel;
        /// <summary>
        /// Source of the range to split. processDataThread reads SelectedRange from it at the start
        /// of the worker.
        /// </summary>
        public SelectRangeControllerItem selectRangeControllerItem;
        /// <summary>
        /// Reset to 0 by processDataThread and raised once per source row written. processData uses
        /// it to pick the summary message and to decide whether to delete the backup.
        /// </summary>
        public int changedCellsCount;
        /// <summary>
        /// Set by insertColumns or insertRows when Excel refuses an insert. A non-empty value stops
        /// all writes and is shown to the user after the worker ends.
        /// </summary>
        public string lastError;

        public SplitMethod Method { get; set; }
        /// <summary>
        /// Used only by the ByCharacter method. When it is null or empty, the whole text becomes a
        /// single piece.
        /// </summary>
        public string[] Delimiters { get; set; }
        /// <summary>
        /// Chooses RemoveEmptyEntries over None when splitting. For ByStrings with KeepDelimiters
        /// set to Lost, the code ignores this setting and always uses RemoveEmptyEntries.
        /// </summary>
        public bool TreatSeveralDelimitersAsOne { get; set; }
        /// <summary>
        /// Ordered markers for ByMask. Every marker must occur in the text in this order, or the
        /// cell yields no pieces. The last marker is never used as a cut point.
        /// </summary>
        public List<string> Mask { get; set; }
        /// <summary>
        /// Separator strings used only by the ByStrings method.
        /// </summary>
        public string[] Strings { get; set; }
        public SplitDirection Direction { get; set; }

        /// <summary>
        /// When false, ByMask matches with CurrentCultureIgnoreCase, and the delimiter splits use
        /// lowercase comparison and RegexOptions.IgnoreCase.
        /// </summary>
        public bool CaseSensitive { get; internal set; }


        internal enum SplitMethod
        {
            ByCharacter = 0,
            ByMask = 1,
            ByStrings = 2,
        }

        internal enum SplitDirection
        {
            Columns = 0,
            Rows = 1,
        }

        /// <summary>
        /// Controls what happens to a matched delimiter. Lost drops it. BeforeText attaches it to
        /// the start of the following piece. AfterText attaches it to the end of the preceding
        /// piece.
        /// </summary>
        internal enum DelimitersBehaviour
        {
            Lost = 0,
            BeforeText = 1,
            AfterText = 2
        }

        public DelimitersBehaviour KeepDelimiters;
        /// <summary>
        /// When true, cells are read through CellValue.GetDisplayedText instead of
        /// CellValue.GetValue. Output cells are then formatted as text ("@") before they are
        /// written.
        /// </summary>
        public bool isHandleDisplayedText;

        public SplitTextOperation(SelectRangeControllerItem selectRangeControllerItem, TabPanel panel)
            : base()
        {
            this.selectRangeControllerItem = selectRangeControllerItem;
            this.panel = panel;
        }

        /// <summary>
        /// Runs one split on the UI side. It restores ScreenUpdating, EnableEvents and Calculation
        /// in an inner finally. Whatever happens, the outer finally releases the dataManager and
        /// re-enables the range selector. An early return from a check, a failed backup or a
        /// cancelled unmerge skips the summary message.
        /// </summary>
        public static void processData(SplitTextOperation operation, TabPanel panel, DataManagerControl owner, DataManager dataManager, CheckBoxBackup checkBoxBackup)
        {
            // Without a DataManager nothing can run, so only a warning is shown. The settings are
            // not saved in this case.
            if (dataManager == null)
            {
                Messages.ShowWarning(panel.TabIcon, messages.IsRunAutomation, panel.TabName);
                return;
            }

            panel.SaveSettings(owner.RegOptions);
            try
            {
                // The range selector stays disabled for the whole run. It is turned back on only
                // in the outer finally.
                owner.selectRangeController.Enabled = false;

                if (!dataManager.CheckConditionBeforeRun(owner.selectRangeControllerItem, panel.TabName, panel.TabIcon, true, true, true, true))
                    return;

                // In displayed-text mode, the run can be refused for the selected range before any
                // Excel state is changed.
                if (operation.isHandleDisplayedText)
                {
                    if (PersistXmlRequirements.IsStartForbidden(owner.selectRangeControllerItem.SelectedRange.GetRange(), panel.TabName, panel.TabIcon))
                    {
                        return;
                    }
                }

                bool screenUpdating = true;
                bool enableEvents = true;
                // The calculation mode is read before the inner try so that the finally block can
                // always put it back.
                XlCalculation calculation = owner.ExcelApp.Calculation;

                try
                {
                    screenUpdating = owner.ExcelApp.ScreenUpdating;
                    enableEvents = owner.ExcelApp.EnableEvents;
                    owner.ExcelApp.ScreenUpdating = false;
                    owner.ExcelApp.EnableEvents = false;
                    owner.ExcelApp.Calculation = XlCalculation.xlCalculationManual;

                    // The worksheet is backed up before any cell changes. If the backup call
                    // returns false, the run aborts, and the finally still restores the
                    // application settings.
                    if (!owner.BackupWorksheetCall(ProcessAction.SplitText, checkBoxBackup))
                    {
                        return;
                    }

                    // Only the Rows direction checks for merged cells. The user can unmerge them
                    // with OK, and Cancel ends the run before any split is done.
                    if (operation.Direction == SplitTextOperation.SplitDirection.Rows)
                    {
                        using (var rangeRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(owner.selectRangeControllerItem.GetRange()))
                        {
                            if (adxRangeUtils.ContainsMergedCells(rangeRetainer.Resource))
                            {
                                if (Messages.ShowQuestion(panel.TabIcon, xlDataManager.Localization.messages.WarningRangeIsMergedCells, panel.TabName, MessageBoxButtons.OKCancel, "") == DialogResult.OK)
                                {
                                    rangeRetainer.Resource.UnMerge();
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // Cleared before the worker starts, so only errors from this run are reported.
                    operation.lastError = null;

                    CrashControl.MarkAddin(Addin.DataManager);
                    // processDataThread receives this operation as e.DataObj. Its results come
                    // back only through the operation's changedCellsCount and lastError fields.
                    ProgressForm.DialogExecuteThread(processDataThread,
                                                     dataManager.ProgressVisible(),
                                                     operation,
                                                     panel.TabName);
                    CrashControl.ClearAddinMarker(Addin.DataManager);

                    // When nothing was written and no error occurred, the backup taken above has
                    // no use and is deleted.
                    if (operation.changedCellsCount == 0 && string.IsNullOrEmpty(operation.lastError))
                    {
                        dataManager.TryDeleteBackup();
                    }

                    if (!string.IsNullOrEmpty(operation.lastError))
                    {
                        Messages.ShowInformation(panel.TabIcon, operation.lastError, panel.TabName, "");
                    }
                    Statistic.Increase(Addin.DataManager, IncreaseType.UsageCount);
                }
                finally
                {
                    owner.ExcelApp.ScreenUpdating = screenUpdating;
                    owner.ExcelApp.EnableEvents = enableEvents;
                    owner.ExcelApp.Calculation = calculation;
                }

                // Any DataManager warning is appended after a blank line to the summary shown
                // below.
                string warning = dataManager.Warning != string.Empty ? "\n\n" + dataManager.Warning : string.Empty;

                // The singular or plural wording follows the count. For example, a count of 1 uses
                // an empty suffix and ProcessedHas, while 3 uses ProcessS and ProcessedHave. When
                // nothing changed, the literal "No" stands in for the number.
                if (operation.changedCellsCount > 0)
                {
                    Messages.ShowInformation(panel.TabIcon,
                        string.Format(xlDataManager.Localization.messages.CellsWereProcessedFormat,
                        operation.changedCellsCount,
                        operation.changedCellsCount == 1 ? "" : xlDataManager.Localization.messages.ProcessS,
                        operation.changedCellsCount == 1 ? xlDataManager.Localization.messages.ProcessedHas : xlDataManager.Localization.messages.ProcessedHave)
                        + warning, panel.TabName, "");
                }
                else
                {
                    Messages.ShowInformation(panel.TabIcon,
                        string.Format(xlDataManager.Localization.messages.CellsWereProcessedFormat,
                        "No",
                        xlDataManager.Localization.messages.ProcessS,
                        xlDataManager.Localization.messages.ProcessedHave)
                        + warning, panel.TabName, "");
                }
                new AdxThreadInfoCheck(true)
                    .Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.ShowIfDataModelDebuggingModeIsEnabled, DisplayModeParameters.Instance, true);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. The user sees no message for them, and the finally
                // block still runs.
                AddinManager.Logger.AddException("processData", ex);
            }
            finally
            {
                dataManager.Release();
                adxExcelUtils.ReleaseMemory();
                // The backup sheet name is cleared so that a later run does not reuse this run's
                // backup reference.
                dataManager.BackupSheetName = string.Empty;
                owner.selectRangeController.Enabled = true;
            }
        }

        /// <summary>
        /// Root of the split results. It holds one SplitAreaResult per area of the processed range,
        /// in area order, so the write passes can find an area's result by index.
        /// </summary>
        internal class SplitResult
        {
            public List<SplitAreaResult> Areas { get; set; }

            public SplitResult()
            {
                Areas = new List<SplitAreaResult>();
            }

            public void Add(SplitAreaResult areaResult)
            {
                Areas.Add(areaResult);
            }
        }

        /// <summary>
        /// Holds one SplitAreaRowResult per row of the area's first column, in row order.
        /// </summary>
        internal class SplitAreaResult
        {
            public List<SplitAreaRowResult> Rows { get; set; }

            public SplitAreaResult()
            {
                Rows = new List<SplitAreaRowResult>();
            }

            public void AddRow(SplitAreaRowResult rowResult)
            {
                Rows.Add(rowResult);
            }

        }

        /// <summary>
        /// The pieces produced from one source cell, in text order.
        /// </summary>
        internal class SplitAreaRowResult
        {
            public List<string> Values { get; set; }

            public SplitAreaRowResult()
            {
                Values = new List<string>();
            }

            public void AddValue(string val)
            {
                Values.Add(val);
            }

            public void AddValues(List<string> values)
            {
                Values.AddRange(values);
            }
        }

        /// <summary>
        /// Insert empty columns
        /// </summary>
        private static void insertColumns(Microsoft.Office.Interop.Excel.Range range, int count, SplitTextOperation operation)
        {
            // Every intermediate COM object used below is wrapped in a retainer scoped to this
            // using block. The retainers start empty and are filled as each object is fetched.
            using (var areasRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Areas>(null))
            using (var areaRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var columnsRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var firstColumnCellRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var nextCellOfFirstCellRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var entireColumnRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var listObjectRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.ListObject>(null))
            using (var dataBodyRangeOfListObjectRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var listColumnCollectionRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.ListColumns>(null))
            {
                try
                {
                    // Inside an Excel table, columns are added through ListColumns, because the
                    // table owns its column structure. Elsewhere, whole sheet columns are
                    // inserted.
                    if (adxRangeUtils.HasListObject(range))
                    {
                        listObjectRetainer.Wrap(adxRangeUtils.GetListObject(range) as Microsoft.Office.Interop.Excel.ListObject);
                        dataBodyRangeOfListObjectRetainer.Wrap(listObjectRetainer.Resource.DataBodyRange);
                        listColumnCollectionRetainer.Wrap(listObjectRetainer.Resource.ListColumns);

                        int index = 1;
                        // Converts the source column into the 1-based ListColumns position just
                        // after it. For example, if the table body starts in column C (3) and the
                        // source is in D (4), then 4 - 3 + 2 = 3.
                        index = range.Column - dataBodyRangeOfListObjectRetainer.Resource.Column + 2;
                        // A position past the last table column cannot be given to Add, so -1
                        // selects Add() without an index, which appends at the end.
                        if (index > listColumnCollectionRetainer.Resource.Count)
                            index = -1;
                        for (int i = 0; i < count; i++)
                        {
                            using (var newListColumnRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.ListColumn>(null))
                            {
                                if (index == -1)
                                    newListColumnRetainer.Wrap(listColumnCollectionRetainer.Resource.Add());
                                else
                                    newListColumnRetainer.Wrap(listColumnCollectionRetainer.Resource.Add(index));
                            }
                        }
                    }
                    else
                    {
                        // Only the first area's first column is used. Inserting entire columns
                        // next to it shifts the whole sheet, so areas in the same column all get
                        // the new columns too.
                        areasRetainer.Wrap(range.Areas);
                        areaRetainer.Wrap(areasRetainer.Resource[1]);
                        columnsRetainer.Wrap(areaRetainer.Resource.Columns);
                        firstColumnCellRetainer.Wrap(columnsRetainer.Resource[1, Type.Missing] as Microsoft.Office.Interop.Excel.Range);
                        nextCellOfFirstCellRetainer.Wrap(firstColumnCellRetainer.Resource.Offset[0, 1]);
                        entireColumnRetainer.Wrap(nextCellOfFirstCellRetainer.Resource.EntireColumn);

                        // Turns off cut/copy mode so that the inserts below add empty columns
                        // rather than pasting a pending clipboard selection.
                        adxExcelUtils.Application.CutCopyMode = false;
                        for (int i = 0; i < count; i++)
                        {
                            // Each insert pushes the previous new columns further right. After
                            // count iterations, count empty columns sit directly to the right of
                            // the source column.
                            using (var newColumns = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(entireColumnRetainer.Resource.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromLeftOrAbove) as Microsoft.Office.Interop.Excel.Range)) ;
                        }
                    }
                }
                catch (COMException)
                {
                    // Any COM failure during an insert is turned into a user message. Callers
                    // check lastError and skip writing when it is set.
                    operation.lastError = xlDataManager.Localization.messages.msgWarningCannotAddNewColumns;
                }
            }
        }

        /// <summary>
        /// Insert empty rows
        /// </summary>
        /// <param name="count">Row count</param>
        private static void insertRows(Microsoft.Office.Interop.Excel.Range range, int count, SplitTextOperation operation)
        {
            // A cell split into n pieces needs n - 1 extra rows, so a count of 0 or 1 inserts
            // nothing.
            if (count <= 1)
                return;

            using (var rangeRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var nextCellRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var entireRowRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var listObjectRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.ListObject>(null))
            using (var dataBodyRangeOfListObjectRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var listRowsCollectionRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.ListRows>(null))
            {
                try
                {
                    // Covers the source cell and the new output cell to its right, so the next row
                    // of this pair can be addressed.
                    rangeRetainer.Wrap(range.Resize[Type.Missing, 2]);

                    if (adxRangeUtils.HasListObject(range))
                    {
                        listObjectRetainer.Wrap(adxRangeUtils.GetListObject(range) as Microsoft.Office.Interop.Excel.ListObject);
                        dataBodyRangeOfListObjectRetainer.Wrap(listObjectRetainer.Resource.DataBodyRange);
                        listRowsCollectionRetainer.Wrap(listObjectRetainer.Resource.ListRows);

                        int index = 1;
                        // Converts the source row into the 1-based ListRows position just after
                        // it. For example, if the body starts at row 5 and the source is row 7,
                        // then 7 - 5 + 2 = 4.
                        index = range.Row - dataBodyRangeOfListObjectRetainer.Resource.Row + 2;
                        if (index > listRowsCollectionRetainer.Resource.Count)
                            index = -1;
                        for (int i = 0; i < count - 1; i++)
                        {
                            using (var newListRowsRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.ListRow>(null))
                            {
                                if (index == -1)
                                    newListRowsRetainer.Wrap(listRowsCollectionRetainer.Resource.Add());
                                else
                                    newListRowsRetainer.Wrap(listRowsCollectionRetainer.Resource.Add(index));

                            }
                        }
                    }
                    else
                    {
                        // Rows are inserted above the row below the source, so the new rows appear
                        // directly under the source cell.
                        nextCellRetainer.Wrap(rangeRetainer.Resource.Offset[1, 0]);
                        entireRowRetainer.Wrap(nextCellRetainer.Resource.EntireRow);

                        adxExcelUtils.Application.CutCopyMode = false;
                        for (int i = 0; i < count - 1; i++)
                        {
                            // Each insert shifts the rows below down and takes its format from
                            // above. The insert runs count - 1 times.
                            using (var newRowsRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(entireRowRetainer.Resource.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove) as Microsoft.Office.Interop.Excel.Range)) ;
                        }
                    }
                }
                catch (COMException)
                {
                    operation.lastError = xlDataManager.Localization.messages.msgWarningCannotAddNewRows;
                }
            }
        }


        /// <summary>
        /// Worker body run by the progress dialog. It makes one read pass that builds the
        /// SplitResult tree and measures the largest piece count. A second pass, chosen by
        /// Direction, inserts space and writes the pieces.
        /// </summary>
        private static void processDataThread(ProgressValueArgs e)
        {
            SplitTextOperation operation = e.DataObj as SplitTextOperation;

            using(var selectionComWrapperRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var specialCellsComWrapperRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
            using (var areasComWrapperRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Areas>(null))
            {
                // Reset here because the same operation object may be reused across runs.
                operation.changedCellsCount = 0;

                // Becomes true when a cell produced exactly one piece that differs from its text.
                // For example, ByMask with markers "#" and "" turns "#ab" into "ab". Such a result
                // must still be written even though no cell was split into more than one piece.
                bool isQuote = false;

                e.Text = xlDataManager.Localization.messages.CellProcessing;

                selectionComWrapperRetainer.Wrap(operation.selectRangeControllerItem.SelectedRange.GetRange());

                if (selectionComWrapperRetainer.Resource == null)
                    return;

                // A single cell is used as it is. SpecialCells on a single cell would search the
                // sheet's used range instead of the selection. For larger selections, only
                // constant cells are taken, which leaves out formulas and blanks.
                if (adxRangeUtils.CellsCount(selectionComWrapperRetainer.Resource) == 1)
                    specialCellsComWrapperRetainer.Wrap(adxUtils.NewComObjReference(selectionComWrapperRetainer.Resource) as Microsoft.Office.Interop.Excel.Range);
                else
                    specialCellsComWrapperRetainer.Wrap(selectionComWrapperRetainer.Resource.SpecialCells(XlCellType.xlCellTypeConstants, Type.Missing));

                if (specialCellsComWrapperRetainer.Resource == null)
                    return;

                areasComWrapperRetainer.Wrap(specialCellsComWrapperRetainer.Resource.Areas);

                int areaCount = areasComWrapperRetainer.Resource.Count;
                SplitResult result = new SplitResult();

                var maxValuesCount = 0;

                // The column of the first area. Later areas that start in a different column are
                // not split or written.
                var startColumn = -1;

                for (int areaIndex = 1; areaIndex <= areaCount; areaIndex++)
                {
                    using (var areaRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                    using (var columnsRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                    using (var firstColumnCellRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                    {
                        SplitAreaResult areaResult = new SplitAreaResult();

                        areaRetainer.Wrap(areasComWrapperRetainer.Resource[areaIndex]);
                        columnsRetainer.Wrap(areaRetainer.Resource.Columns);

                        firstColumnCellRetainer.Wrap(columnsRetainer.Resource[1, Type.Missing] as Microsoft.Office.Interop.Excel.Range);

                        if (startColumn == -1)
                            startColumn = firstColumnCellRetainer.Resource.Column;
                        else if (startColumn != firstColumnCellRetainer.Resource.Column)
                        {
                            // A skipped area still gets an empty entry, so that
                            // result.Areas[areaIndex - 1] stays aligned with the Excel area index
                            // in the write passes.
                            result.Add(areaResult);
                            continue;
                        }


                        object value = null;

                        if (!operation.isHandleDisplayedText)
                        {
                            // Only the area's first column is read. Any other columns in the area
                            // are left untouched.
                            value = CellValue.GetValue(firstColumnCellRetainer.Resource);
                        }
                        else
                        {
                            value = CellValue.GetDisplayedText(firstColumnCellRetainer.Resource, true);
                        }

                        // An empty single cell becomes one row holding one empty piece. The row
                        // still counts as one value for alignment.
                        if (value == null || value.ToString() == "")
                        {
                            SplitAreaRowResult row = new SplitAreaRowResult();
                            row.AddValue(string.Empty);
                            areaResult.AddRow(row);
                            if (maxValuesCount == 0)
                                maxValuesCount = 0;
                        }
                        else if (value is object[,])
                        {
                            // A multi-row read comes back as a 1-based two-dimensional array, so
                            // the rows are read as [rIndex, 1].
                            object[,] values = (object[,])value;
                            int rCount = values.GetLength(0);
                            for (int rIndex = 1; rIndex <= rCount; rIndex++)
                            {
                                SplitAreaRowResult row = new SplitAreaRowResult();
                                object cellValue = values[rIndex, 1];
                                List<string> cellResultValues = splitValue(cellValue, operation);
                                // isQuote is only ever switched on, never back off. Once one cell
                                // qualifies, the write pass runs even if maxValuesCount stays at
                                // 1.
                                if (cellResultValues.Count == 1 && isQuote == false)
                                    isQuote = cellResultValues[0] != cellValue.ToString();
                                row.AddValues(cellResultValues);
                                areaResult.AddRow(row);
                                // maxValuesCount becomes the largest number of pieces over all
                                // rows of all processed areas. It sets how many columns the
                                // Columns direction inserts.
                                int v = cellResultValues.Count;
                                if (v > maxValuesCount)
                                    maxValuesCount = v;
                            }
                        }
                        else
                        {
                            SplitAreaRowResult row = new SplitAreaRowResult();
                            List<string> cellResultValues = splitValue(value, operation);
                            if (cellResultValues.Count == 1 && isQuote == false)
                                isQuote = cellResultValues[0] != value.ToString();
                            row.AddValues(cellResultValues);
                            areaResult.AddRow(row);
                            int v = cellResultValues.Count;
                            if (v > maxValuesCount)
                                maxValuesCount = v;
                        }

                        result.Add(areaResult);

                        value = null;
                    } // ends using
                } //ends for

                // Parsed as Columns && (maxValuesCount > 1 | isQuote). Writing happens only if
                // some cell split into two or more pieces, or some single piece differs from its
                // source text.
                if (operation.Direction == SplitTextOperation.SplitDirection.Columns && maxValuesCount > 1 | isQuote)
                {
                    // Inserts maxValuesCount empty columns right after the source column. The
                    // original text stays in place, and the pieces go into the new columns.
                    insertColumns(specialCellsComWrapperRetainer.Resource, maxValuesCount, operation);

                    if (string.IsNullOrEmpty(operation.lastError))
                    {
                        for (int areaIndex = 1; areaIndex <= areaCount; areaIndex++)
                        {
                            using (var areaRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            using (var columnsRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            using (var p0r = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            using (var offsetResultRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            using (var resultRez = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            {
                                areaRetainer.Wrap(areasComWrapperRetainer.Resource[areaIndex]);
                                columnsRetainer.Wrap(areaRetainer.Resource.Columns);

                                p0r.Wrap(columnsRetainer.Resource[1, Type.Missing] as Microsoft.Office.Interop.Excel.Range);

                                if (startColumn == -1)
                                    startColumn = p0r.Resource.Column;
                                else if (startColumn != p0r.Resource.Column)
                                    continue;

                                // The entry built for the same area index in the read pass. It was
                                // skipped there in the same way when its column differed.
                                SplitAreaResult areaResult = result.Areas[areaIndex - 1];

                                offsetResultRetainer.Wrap(p0r.Resource.Offset[0, 1]);
                                // Target block: the new columns beside the area's first column,
                                // with the same number of rows and maxValuesCount columns wide.
                                resultRez.Wrap(offsetResultRetainer.Resource.Resize[Type.Missing, maxValuesCount]);

                                object value = null;
                                if (!operation.isHandleDisplayedText)
                                {
                                    value = CellValue.GetValue(resultRez.Resource);
                                }
                                else
                                {
                                    value = CellValue.GetDisplayedText(resultRez.Resource, true);
                                }
                                // An empty read means the target was a single empty cell. Only the
                                // first piece of the first row is written there, and it counts as
                                // one changed cell.
                                if (value == null || value.ToString() == "")
                                {
                                    string s = areaResult.Rows[0].Values[0];

                                    // A leading apostrophe makes Excel keep a piece starting with
                                    // "=" as text rather than treating it as a formula.
                                    if (s.StartsWith("="))
                                    {
                                        s = "'" + s;
                                    }

                                    value = s;

                                    operation.changedCellsCount++;
                                }
                                else if (value is object[,])
                                {
                                    object[,] values = (object[,])value;
                                    int rCount = values.GetLength(0);
                                    int cCount = values.GetLength(1);
                                    for (int rIndex = 1; rIndex <= rCount; rIndex++)
                                    {
                                        SplitAreaRowResult row = areaResult.Rows[rIndex - 1];
                                        for (int cIndex = 1; cIndex <= cCount; cIndex++)
                                        {
                                            // Rows with fewer pieces than the block width leave
                                            // their remaining cells with the value that was read.
                                            if (row.Values.Count >= cIndex)
                                            {
                                                string s = row.Values[cIndex - 1];

                                                if (s.StartsWith("="))
                                                {
                                                    s = "'" + s;
                                                }

                                                values[rIndex, cIndex] = s;
                                            }
                                        }
                                    }
                                    // Counts source rows in the area, not the individual cells
                                    // written.
                                    operation.changedCellsCount += rCount;
                                }
                                if (operation.isHandleDisplayedText)
                                    resultRez.Resource.NumberFormat = "@";
                                resultRez.Resource.set_Value(Type.Missing, value);
                                value = null;
                                // A cancel from the progress dialog stops the loop over areas
                                // after the current area has been written.
                                if (e.Cancel)
                                    break;
                            }
                        }
                    }
                }
                else if (operation.Direction == SplitTextOperation.SplitDirection.Rows && maxValuesCount > 1 | isQuote)
                {
                    // Rows direction: one new column to the right of the source column receives
                    // each cell's pieces stacked vertically. Rows are then inserted so that each
                    // cell has room below it.
                    insertColumns(specialCellsComWrapperRetainer.Resource, 1, operation);

                    if (string.IsNullOrEmpty(operation.lastError))
                    {
                        for (int areaIndex = 1; areaIndex <= areaCount; areaIndex++)
                        {
                            using (var areaRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            using (var columnsRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            using (var p0r = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            using (var p0rowsRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                            {
                                areaRetainer.Wrap(areasComWrapperRetainer.Resource[areaIndex]);
                                columnsRetainer.Wrap(areaRetainer.Resource.Columns);

                                p0r.Wrap(columnsRetainer.Resource[1, Type.Missing] as Microsoft.Office.Interop.Excel.Range);

                                if (startColumn == -1)
                                    startColumn = p0r.Resource.Column;
                                else if (startColumn != p0r.Resource.Column)
                                    continue;

                                p0rowsRetainer.Wrap(p0r.Resource.Rows);

                                SplitAreaResult areaResult = result.Areas[areaIndex - 1];
                                int rCount = p0rowsRetainer.Resource.Count;

                                // r walks the source rows in result order. rAppended tracks where
                                // that source row now sits on the sheet, since inserted rows push
                                // later rows down. For example, with "a,b,c" then "d", row 1
                                // inserts 2 rows and rAppended becomes 4, where "d" now is.
                                int r = 1;
                                int rAppended = 1;

                                while (r <= rCount && string.IsNullOrEmpty(operation.lastError))
                                {
                                    using (var r0Retainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                                    using (var cellPlus1Retainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                                    using (var resultRowsRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                                    using (var rezRetainer = new COMWrapperRetainer<Microsoft.Office.Interop.Excel.Range>(null))
                                    {
                                        SplitAreaRowResult row = areaResult.Rows[r - 1];
                                        int valuesCount = row.Values.Count;
                                        // A row with no pieces, such as a ByMask miss, is left as
                                        // it is, and both counters move down by one.
                                        if (valuesCount == 0)
                                        {
                                            r++;
                                            rAppended++;
                                            continue;
                                        }
                                        r0Retainer.Wrap(p0rowsRetainer.Resource[rAppended, Type.Missing] as Microsoft.Office.Interop.Excel.Range);
                                        cellPlus1Retainer.Wrap(r0Retainer.Resource.Offset[0, 1]);
                                        // Sets lastError if Excel refuses the insert. In that case
                                        // nothing is written for this row, and the while condition
                                        // then ends the loop.
                                        insertRows(r0Retainer.Resource, valuesCount, operation);

                                        if (string.IsNullOrEmpty(operation.lastError))
                                        {
                                            rAppended += valuesCount;

                                            r++;

                                            resultRowsRetainer.Wrap(p0rowsRetainer.Resource);
                                            // The row range is re-wrapped to its original row
                                            // count. Later rows are addressed by rAppended
                                            // relative to its top cell.
                                            p0rowsRetainer.Wrap(resultRowsRetainer.Resource.Resize[rCount, Type.Missing]);

                                            // Output block: valuesCount cells down the new column,
                                            // starting beside the source cell.
                                            rezRetainer.Wrap(cellPlus1Retainer.Resource.Resize[valuesCount, Type.Missing]);

                                            object value = null;
                                            if (!operation.isHandleDisplayedText)
                                            {
                                                value = CellValue.GetValue(rezRetainer.Resource);
                                            }
                                            else
                                            {
                                                value = CellValue.GetDisplayedText(rezRetainer.Resource, true);
                                            }
                                            // An empty read means a single empty target cell, so
                                            // it receives the first piece.
                                            if (value == null || value.ToString() == "")
                                            {
                                                string s = string.Empty;

                                                if (row.Values.Count != 0)
                                                {
                                                    s = row.Values[0];
                                                }

                                                if (s.StartsWith("="))
                                                {
                                                    s = "'" + s;
                                                }

                                                value = s;
                                            }
                                            else if (value is object[,])
                                            {
                                                object[,] values = (object[,])value;
                                                int vrCount = values.GetLength(0);
                                                for (int rIndex = 1; rIndex <= vrCount; rIndex++)
                                                {
                                                    string s = string.Empty;
                                                    // Cells beyond the row's piece count are written as
                                                    // empty strings.
                                                    if (rIndex <= row.Values.Count)
                                                    {
                                                        s = row.Values[rIndex - 1];
                                                    }

                                                    if (s.StartsWith("="))
                                                    {
                                                        s = "'" + s;
                                                    }

                                                    values[rIndex, 1] = s;
                                                }
                                            }
                                            if (operation.isHandleDisplayedText)
                                                rezRetainer.Resource.NumberFormat = "@";
                                            rezRetainer.Resource.set_Value(Type.Missing, value);

                                            // Counts one per source row, however many pieces that
                                            // row produced.
                                            operation.changedCellsCount++;

                                            value = null;
                                        }

                                        // Cancel ends only the row loop of the current area.
                                        if (e.Cancel)
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                result = null;
            }
        }

        /// <summary>
        /// Returns the pieces of one cell value according to operation.Method. Null or empty text
        /// gives an empty list. An unknown method also gives an empty list.
        /// </summary>
        private static List<string> splitValue(object value, SplitTextOperation operation)
        {
            List<string> resul = new List<string>();

            if (value == null)
            {
                return resul;
            }

            if (value.ToString() == "")
            {
                return resul;
            }

            switch (operation.Method)
            {
                case SplitTextOperation.SplitMethod.ByCharacter:
                    if (operation.Delimiters == null || operation.Delimiters.Length == 0)
                    {
                        resul.Add(value.ToString());
                    }
                    else if (operation.KeepDelimiters == DelimitersBehaviour.Lost)
                    {
                        // Drops delimiters. Here TreatSeveralDelimitersAsOne maps to
                        // RemoveEmptyEntries, so runs of delimiters do not produce empty pieces.
                        resul = SplitAndLostDelimeters(value.ToString(), operation.Delimiters, operation.TreatSeveralDelimitersAsOne ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None, operation.CaseSensitive);
                    }
                    else
                    {
                        resul = SplitAndKeepDelimeters(value.ToString(), operation.Delimiters, operation.KeepDelimiters, operation.TreatSeveralDelimitersAsOne ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None, operation.CaseSensitive);
                    }
                    break;
                case SplitTextOperation.SplitMethod.ByMask:
                    {
                        string text = value.ToString();
                        // First pass: checks that each marker occurs in order. Each search starts
                        // at the position where the previous marker was found, and any miss
                        // returns an empty list.
                        int masksCount = operation.Mask.Count;

                        int textIndex = -1;
                        int maskIndex = -1;
                        for (int i = 0; i < masksCount; i++)
                        {
                            var mask = operation.Mask[i];

                            if (maskIndex >= 0)
                            {
                                maskIndex = operation.CaseSensitive ? text.IndexOf(mask, maskIndex) : text.IndexOf(mask, maskIndex, StringComparison.CurrentCultureIgnoreCase);
                            }
                            else
                            {
                                maskIndex = operation.CaseSensitive ? text.IndexOf(mask) : text.IndexOf(mask, StringComparison.CurrentCultureIgnoreCase);
                            }

                            if (maskIndex < 0)
                            {
                                return resul;
                            }

                            textIndex = maskIndex;
                        }

                        // Second pass: cuts the text at each marker except the last, keeping the
                        // text before the marker as a piece. For example, with markers "(", ")",
                        // ":" and text "(ab)cd:ef", the leading "(" is stripped, "ab" is cut at
                        // ")", and at the last marker the rest "cd:ef" is added, giving ["ab",
                        // "cd:ef"].
                        for (int i = 0; i < masksCount; i++)
                        {
                            if (string.IsNullOrEmpty(text))
                                break;

                            var mask = operation.Mask[i];
                            if (i + 1 >= masksCount)
                            {
                                resul.Add(text);
                                break;
                            }

                            if (!string.IsNullOrEmpty(mask))
                            {
                                int j = operation.CaseSensitive ? text.IndexOf(mask) : text.IndexOf(mask, StringComparison.CurrentCultureIgnoreCase);
                                // A marker at the very start is stripped when no piece exists yet.
                                // After at least one piece exists, the whole remainder becomes the
                                // final piece.
                                if (j == 0)
                                {
                                    if (resul.Count == 0)
                                    {
                                        text = text.Substring(mask.Length);
                                        continue;
                                    }
                                    else
                                    {
                                        resul.Add(text);
                                        break;
                                    }
                                }
                                else if (j == -1)
                                {
                                    resul.Add(text);
                                    break;
                                }
                                resul.Add(text.Substring(0, j));
                                text = text.Substring(j + mask.Length);
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case SplitTextOperation.SplitMethod.ByStrings:
                    if (operation.KeepDelimiters == DelimitersBehaviour.Lost)
                    {
                        // In Lost mode, ByStrings always removes empty entries, whatever
                        // TreatSeveralDelimitersAsOne says.
                        resul = SplitAndLostDelimeters(value.ToString(), operation.Strings, StringSplitOptions.RemoveEmptyEntries, operation.CaseSensitive);
                    }
                    else
                    {
                        resul = SplitAndKeepDelimeters(value.ToString(), operation.Strings, operation.KeepDelimiters, operation.TreatSeveralDelimitersAsOne ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None, operation.CaseSensitive);
                    }
                    break;
                default:
                    break;
            }

            return resul;
        }

        /// <summary>
        /// Splits on any of the delimiters and discards them, using StrUtils.Split with the given
        /// options and case setting.
        /// </summary>
        private static List<string> SplitAndLostDelimeters(string value, string[] delimeters, StringSplitOptions stringSplitOptions, bool caseSensitive)
        {
            return StrUtils.Split(value.ToString(), delimeters, stringSplitOptions, caseSensitive);
        }

        /// <summary>
        /// Splits on the delimiters and keeps each matched delimiter attached to a piece. For "a,b"
        /// with ",", BeforeText gives ["a", ",b"] and AfterText gives ["a,", "b"].
        /// </summary>
        private static List<string> SplitAndKeepDelimeters(string value, string[] delimeters, DelimitersBehaviour keepDelimiters, StringSplitOptions stringSplitOptions, bool caseSensitive)
        {
            if (keepDelimiters == DelimitersBehaviour.Lost)
                new ArgumentException("KeepDelimiters == Lost");

            // true means BeforeText, and false means AfterText.
            var delimetersPosition = keepDelimiters == DelimitersBehaviour.BeforeText;

            string[] delims = new string[delimeters.Length];
            for (int i = 0; i < delimeters.Length; i++)
            {
                // Escaping makes each delimiter match literally, so characters such as "." or "|"
                // are not read as regex syntax.
                delims[i] = Regex.Escape(delimeters[i]);
            }

            string[] ignoreCaseDelimiters = new string[delimeters.Length];
            for (int i = 0; i < delimeters.Length; i++)
            {
                // The comparison list used to recognise split elements as delimiters. In
                // case-insensitive mode it holds the lowercased delimiters, and the split elements
                // are lowercased before they are compared.
                ignoreCaseDelimiters[i] = caseSensitive ? delimeters[i] : delimeters[i] == null ? null : delimeters[i].ToLower();
            }

            Regex reg = new Regex(String.Join("|", delims), caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);

            // The capture group makes Regex.Split return each matched delimiter as its own element
            // between the text parts. For example, "a,b" gives ["a", ",", "b"].
            string[] results = Regex.Split(value, "(" + reg.ToString() + ")", caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);

            List<string> listResult = new List<string>();

            bool skip = false;

            for (int i = 0; i < results.Length; i++)
            {
                var val = results[i];
                // Empty elements are dropped when removing empty entries. Dropping one also clears
                // skip, so text after an empty gap is not glued to the earlier delimiter.
                if (stringSplitOptions == StringSplitOptions.RemoveEmptyEntries && val == string.Empty)
                {
                    skip = false;
                    continue;
                }

                var lowValue = caseSensitive ? val : val.ToLower();

                // BeforeText: a delimiter starts a new piece, and skip makes the next text element
                // append to it.
                if (delimetersPosition)
                {
                    if (ignoreCaseDelimiters.Contains(lowValue))
                    {
                        skip = true;
                        listResult.Add(val);
                    }
                    else
                    {
                        if (skip)
                        {
                            listResult[listResult.Count - 1] = listResult[listResult.Count - 1] + val;
                        }
                        else
                        {
                            listResult.Add(val);
                        }
                        skip = false;
                    }
                }
                else
                {
                    // AfterText: a delimiter is appended to the previous piece. It becomes a piece
                    // of its own only when it comes first.
                    if (ignoreCaseDelimiters.Contains(lowValue))
                    {
                        if (listResult.Count > 0)
                        {
                            listResult[listResult.Count - 1] = listResult[listResult.Count - 1] + val;
                        }
                        else
                        {
                            listResult.Add(val);
                        }
                    }
                    else
                    {
                        listResult.Add(val);
                    }
                }
            }

            // When removing empty entries, pieces that are only a delimiter are trimmed from both
            // ends. For example, ",,b" with BeforeText gives [",", ",b"], which becomes [",b"].
            if (stringSplitOptions == StringSplitOptions.RemoveEmptyEntries)
            {
                while (listResult.Count > 0 && ignoreCaseDelimiters.Contains(listResult[0]))
                {
                    listResult.RemoveAt(0);
                }
                while (listResult.Count > 0 && ignoreCaseDelimiters.Contains(listResult[listResult.Count - 1]))
                {
                    listResult.RemoveAt(listResult.Count - 1);
                }
            }

            return listResult;
        }
    }
}
