/*
 * Turns each data row of a captured Excel range into a vertical card: one row per used column
 * holding its value, optionally with the header name beside it. The cards are written to
 * worksheets. Source cells sit in the 1-based arraySource with header rows on top, and
 * InitColumnsList and InitRowsList build SourceColumn and SourceRow descriptors from them. Execute
 * snapshots the used columns, then for each row fills the shared arrayTarget through
 * InitTargetArray, computes a placement with GetPos, GetPosOnRight or GetPosOnBelow, and calls
 * DisplayCard. In group mode rows are sorted by a key column, so equal keys sit side by side and
 * each new key starts a new sheet or a new band below; otherwise each row gets its own sheet or is
 * stacked on one sheet. After each card the loop pumps window messages so StopExecuting can end it
 * early, and COM references are released as sheets are replaced and when Execute finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLExtractRows;
using AddinModule = _TalraRen.AddinModule;

namespace ObroVik.AddIns.XLExtractRows
{
    public partial class DoList2Cards
    {
        /// <summary>
        /// True gives each group, or each row when not grouping, its own sheet; false puts all
        /// cards on one sheet and stacks them downward.
        /// </summary>
        private bool _boToMultipleSheets = true;
        /// <summary>
        /// True sorts rows by the _inColumnIndex value and lays cards with the same value side by
        /// side.
        /// </summary>
        private bool _boGroup = true;
        /// <summary>
        /// 1-based column of arraySource that supplies the group key and the per-row sheet name.
        /// </summary>
        private int _inColumnIndex = 1;
        /// <summary>
        /// Optional second column whose value is appended to per-row sheet names, and only when not
        /// grouping; 0 means none.
        /// </summary>
        private int _inColumnIndex2;
        /// <summary>
        /// Blank rows left between vertically stacked cards, used by GetPosOnBelow.
        /// </summary>
        private int _inInsertRows = 1;
        /// <summary>
        /// Count of top rows in arraySource treated as headers; with 0, generated names read
        /// "Column X" instead of "(Column X)".
        /// </summary>
        private int _inHeaderRows;
        /// <summary>
        /// False creates a new workbook, and CreateSheet reuses that workbook's first sheet for the
        /// first card.
        /// </summary>
        private bool _boToSameWorkbook = false;
        private bool _boShowNames = true;
        private bool _boSkipEmptyCells = false;
        private bool _boAutoFitColumns = true;

        /// <summary>
        /// Bounds of arraySource; data rows run from _inHeaderRows + 1 to _inSourceRows.
        /// </summary>
        private int _inSourceRows;
        private int _inSourceCols;
        /// <summary>
        /// Blank columns between side-by-side cards; at 0 they touch.
        /// </summary>
        private int _inInsertCols = 0;
        /// <summary>
        /// Offsets of the first card; at 0 it starts in row 1, column 1.
        /// </summary>
        private int _inTopMarginRows = 0;
        private int _inLeftMarginCols = 0;
        /// <summary>
        /// Set by StopExecuting and checked after each card; Execute clears it at start, so a stop
        /// requested before Execute has no effect.
        /// </summary>
        private bool _boStopExecuting = false;
        private string _stNewWorkbookName;

        /// <summary>
        /// Owner window for the warning and error message boxes.
        /// </summary>
        public IWin32Window hwndWizard = null;
        /// <summary>
        /// Called once each time the row counter is a multiple of inSkipProgressBarChange.
        /// </summary>
        public DelegateProgressBarStep ProgressBarStepProc;
        public int inSkipProgressBarChange = 10;
        /// <summary>
        /// Holds adxRangeUtils.TExcelRangePos items; InitColumnsList numbers their columns
        /// consecutively in list order.
        /// </summary>
        private System.Collections.ArrayList arraylistRangePos = new System.Collections.ArrayList();

        private AddinModule AdxAddin = null;

        /// <summary>
        /// Entry k-1 describes arraySource column k, because InitColumnsList assigns inIndex 1, 2,
        /// 3… in order; GetSheetName4GroupsInOneSheet depends on that.
        /// </summary>
        internal List<SourceColumn> SourceColumns = new List<SourceColumn>();
        private List<SourceRow> SourceRows = new List<SourceRow>();

        /// <summary>
        /// Indexed [row, column] from 1, header rows first, as every loop over it starts at 1.
        /// </summary>
        object[,] arraySource;
        /// <summary>
        /// Rebuilt for every card with 0-based indexes: row = used column, column 0 = name (when
        /// shown), last column = value.
        /// </summary>
        object[,] arrayTarget;

        public DoList2Cards()
        {
            // Kept so CreateWorkbook can reach ExcelApp.SheetsInNewWorkbook.
            AdxAddin = AddinModule.CurrentInstance;
        }

        /// <summary>
        /// On finalization releases the COM reference held for the source range and drops the
        /// add-in reference.
        /// </summary>
        ~DoList2Cards()
        {
            if (_rangeSource != null)
            {
                adxUtils.ReleaseComObject(_rangeSource);
                _rangeSource = null;
            }

            AdxAddin = null;
        }

        /// <summary>
        /// Assignments go through SetRangeSource rather than storing the range directly.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range rangeSource // Excel.Range
        {
            get { return _rangeSource; }
            set { SetRangeSource(value); }
        }

        /// <summary>
        /// Copies all of the 1-based arrayFrom into arrayTo, starting at (inCopyToRow, inCopyToCol)
        /// in arrayTo's own indexing; a 2x2 source copied to (0, 3) fills [0,3], [0,4], [1,3],
        /// [1,4]. arrayTo must be large enough or an IndexOutOfRangeException is thrown.
        /// </summary>
        private void CopyArray(object[,] arrayFrom, object[,] arrayTo, int inCopyToRow, int inCopyToCol)
        {
            int inCountToRow = inCopyToRow;
            int inCountToCol;

            for (int inCountFromRow = 1; inCountFromRow <= arrayFrom.GetUpperBound(0); inCountFromRow++)
            {
                inCountToCol = inCopyToCol;
                for (int inCountFromCol = 1; inCountFromCol <= arrayFrom.GetUpperBound(1); inCountFromCol++)
                {
                    arrayTo[inCountToRow, inCountToCol] = arrayFrom[inCountFromRow, inCountFromCol];
                    inCountToCol = inCountToCol + 1;
                }
                inCountToRow = inCountToRow + 1;
            }
        }

        public int inHeaderRows
        {
            get { return _inHeaderRows; }
            // Once the column list exists, a new header count also refreshes names and sample
            // values; before InitColumnsList it only stores the number.
            set { _inHeaderRows = value; if (SourceColumns.Count != 0) ChangeColumnsList(); }
        }

        public int inSourceRows
        {
            get { return _inSourceRows; }
        }

        public int inSourceCols
        {
            get { return _inSourceCols; }
        }

        public bool boToMultipleSheets
        {
            get { return _boToMultipleSheets; }
            set { _boToMultipleSheets = value; }
        }

        public bool boGroup
        {
            get { return _boGroup; }
            set { _boGroup = value; }
        }

        public int inColumnIndex
        {
            get { return _inColumnIndex; }
            set { _inColumnIndex = value; }
        }

        public int inColumnIndex2
        {
            get { return _inColumnIndex2; }
            set { _inColumnIndex2 = value; }
        }

        public bool boToSameWorkbook
        {
            get { return _boToSameWorkbook; }
            set { _boToSameWorkbook = value; }
        }

        public int inInsertRows
        {
            get { return _inInsertRows; }
            set { _inInsertRows = value; }
        }

        public bool boShowColNames
        {
            get { return _boShowNames; }
            set { _boShowNames = value; }
        }

        public bool boSkipEmptyCells
        {
            get { return _boSkipEmptyCells; }
            set { _boSkipEmptyCells = value; }
        }

        public string stNewWorkbookName
        {
            get { return _stNewWorkbookName; }
            set { _stNewWorkbookName = value; }
        }

        public bool boAutoFitColumns
        {
            get { return _boAutoFitColumns; }
            set { _boAutoFitColumns = value; }
        }

        /// <summary>
        /// Joins the non-null header cells of column inIndex with single spaces, so header rows
        /// "Q1" and "Total" give "Q1 Total", a null cell is skipped, and with no header rows the
        /// result is "".
        /// </summary>
        private string GetColumnName(long inIndex)
        {
            string stName = "";
            for (int inCountRows = 1; inCountRows <= _inHeaderRows; inCountRows++)
            {
                if (arraySource[inCountRows, inIndex] != null)
                {
                    if (stName != "") stName = stName + " ";
                    stName = stName + arraySource[inCountRows, inIndex].ToString();
                }
            }
            return stName;
        }

        public void StopExecuting()
        {
            _boStopExecuting = true;
        }

        /// <summary>
        /// Rebuilds SourceColumns from scratch: every column of every area becomes one entry, all
        /// marked used, with inIndex counting across areas and stColumn naming the real sheet
        /// column. Reading row _inHeaderRows + 1 needs at least one data row in arraySource.
        /// </summary>
        public void InitColumnsList()
        {
            SourceColumns.Clear();
            int inCount = 1;
            adxRangeUtils.TExcelRangePos sourcePos;
            int inColPos;
            SourceColumn newSourceColumn;
            foreach (object row in arraylistRangePos)
            {
                sourcePos = (adxRangeUtils.TExcelRangePos)row;
                for (inColPos = sourcePos.TopLeft.Column; inColPos <= sourcePos.BottomRight.Column; inColPos++)
                {
                    newSourceColumn = new SourceColumn();

                    newSourceColumn.inIndex = inCount;
                    newSourceColumn.stColumn = adxRangeUtils.ColumnNumberToName(inColPos);
                    newSourceColumn.stName = GetColumnName(inCount);
                    newSourceColumn.stFirstRowValue = Object2String(arraySource[_inHeaderRows + 1, inCount]);
                    newSourceColumn.boUse = true;
                    SourceColumns.Add(newSourceColumn);

                    inCount = inCount + 1;
                }
            }
        }

        /// <summary>
        /// Recomputes names and first-row values after the header count changes, keeping each
        /// column's boUse choice.
        /// </summary>
        public void ChangeColumnsList()
        {
            foreach (SourceColumn col in SourceColumns)
            {
                col.stName = GetColumnName(col.inIndex);
                col.stFirstRowValue = Object2String(arraySource[_inHeaderRows + 1, col.inIndex]);
            }
        }

        /// <summary>
        /// Creates one SourceRow per data row, storing its arraySource row number and its key text
        /// from _inColumnIndex, with null cells as "".
        /// </summary>
        public void InitRowsList()
        {
            SourceRows.Clear();
            int inPos = 1 + _inHeaderRows;
            SourceRow newSourceRow;
            for (int inCountRows = _inHeaderRows + 1; inCountRows <= _inSourceRows; inCountRows++)
            {
                newSourceRow = new SourceRow();

                newSourceRow.inIndex = inPos;
                newSourceRow.stValue = Object2String(arraySource[inPos, _inColumnIndex]);
                SourceRows.Add(newSourceRow);

                inPos = inPos + 1;
            }
        }

        /// <summary>
        /// Snapshot of the columns with boUse set, taken at the start of Execute and read by
        /// InitTargetArray for every card.
        /// </summary>
        internal List<SourceColumn> UsedSourceColumns;

        /// <summary>
        /// largeSheetCount comes back true only when the user cancels the many-sheets warning; then
        /// nothing is written.
        /// </summary>
        public void Execute(out bool largeSheetCount)
        {
            largeSheetCount = false;
            UsedSourceColumns = SourceColumns.FindAll(IsColumnUsed);
            int inDownRow;

            adxRangeUtils.TExcelRangePos workingPos;
            adxRangeUtils.TExcelCellPos sizeNewRange;
            Microsoft.Office.Interop.Excel.Workbook bookOriginal =
                adxExcelUtils.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Workbook bookTarget = null;
            Microsoft.Office.Interop.Excel.Worksheet sheetOriginal =
                (Microsoft.Office.Interop.Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;
            Microsoft.Office.Interop.Excel.Worksheet sheetTarget = null;

            _boStopExecuting = false;

            // Zero-size placeholder; each branch sets a real position before the first
            // DisplayCard.
            workingPos = GetPos(0, 0, 0, 0);

            if (_boToSameWorkbook)
            {
                bookTarget = bookOriginal;
            }
            else
            {
                // The new workbook is created before the warning, so it exists even if the user
                // cancels.
                bookTarget = CreateWorkbook("");
            }

            try
            {
                if (_boGroup)
                {
                    InitRowsList();
                    // Puts rows with equal keys next to each other, so one pass can detect where
                    // each group ends.
                    SourceRows.Sort(CompareSourceRows);

                    String stOldSheetName = "";
                    bool boWaitingStart = true;
                    // Starts at the first data row number, so progress steps fall on the same rows
                    // as in the non-grouping loop.
                    int inSkipProgressCounter = _inHeaderRows + 1;

                    // Counts source rows, not distinct keys, when deciding whether to warn.
                    if (_boToMultipleSheets && SourceRows.Count > 10)
                    {
                        DialogResult drMessageAnswer = Messages.ShowInformation(hwndWizard,
                            "You have selected to create more than 10 new worksheets.\n" +
                            "Please note that it will take some time for the add-in to transpose data.",
                            "Extract Data");
                        if (drMessageAnswer == DialogResult.Cancel)
                        {
                            largeSheetCount = true;
                            // The return is inside try, so finally still releases the COM
                            // references.
                            return;
                        }
                    }

                    foreach (SourceRow row in SourceRows)
                    {
                        if (boWaitingStart)
                        {
                            // Group cards never skip empty cells; the first card of a group shows
                            // column names when _boShowNames is set.
                            sizeNewRange = InitTargetArray(row.inIndex, true, false);

                            if (_boToMultipleSheets)
                            {
                                // The first sheet goes after the original sheet, or is the new
                                // workbook's existing sheet.
                                sheetTarget = CreateSheet(bookTarget, sheetOriginal,
                                    row.stValue, false, true);

                                workingPos = GetPos(_inTopMarginRows + 1, _inLeftMarginCols + 1,
                                    sizeNewRange.Row, sizeNewRange.Column);
                            }
                            else
                            {
                                // All groups share one sheet, named after the key column's header.
                                sheetTarget = CreateSheet(bookTarget, sheetOriginal,
                                    GetSheetName4GroupsInOneSheet(_inColumnIndex),
                                    false, true);

                                workingPos = GetPos(_inTopMarginRows + 1, _inLeftMarginCols + 1,
                                    sizeNewRange.Row, sizeNewRange.Column);
                            }

                            stOldSheetName = row.stValue;
                            boWaitingStart = false;
                        }
                        else
                        {
                            // Same key: a value-only card placed just right of the previous one.
                            // With 3 used columns and names shown, the first card spans columns
                            // 1–2 and this one lands in column 3.
                            if (stOldSheetName == row.stValue)
                            {
                                sizeNewRange = InitTargetArray(row.inIndex, false, false);

                                workingPos = GetPosOnRight(workingPos, sizeNewRange);
                            }
                            else
                            {
                                // A new key starts a card with names again.
                                sizeNewRange = InitTargetArray(row.inIndex, true, false);

                                if (_boToMultipleSheets)
                                {
                                    // Fits the sheet just finished while it is still active,
                                    // before the next sheet is added.
                                    SetColsAutoFit4ActiveSheet();

                                    // Passing true releases the previous sheet object, since
                                    // sheetTarget is overwritten with the new one.
                                    sheetTarget =
                                        CreateSheet(bookTarget, sheetTarget, row.stValue, true, false);

                                    workingPos = GetPos(_inTopMarginRows + 1,
                                        _inLeftMarginCols + 1,
                                        sizeNewRange.Row, sizeNewRange.Column);
                                }
                                else
                                {
                                    // On a single sheet a new group starts below the previous
                                    // band, back at the left margin.
                                    workingPos = GetPosOnBelow(workingPos, sizeNewRange);
                                }

                                stOldSheetName = row.stValue;
                            }
                        }
                        // arrayTarget was filled by the InitTargetArray call above for this row,
                        // and workingPos matches its size.
                        DisplayCard(row.inIndex, sheetTarget, workingPos);

                        // progress steps
                        if (inSkipProgressCounter % inSkipProgressBarChange == 0)
                        {
                            // With the default interval of 10, this steps after every tenth row.
                            ProgressBarStepProc();
                        }
                        inSkipProgressCounter++;

                        // Lets the UI process clicks during the loop, so StopExecuting can take
                        // effect before the next card.
                        System.Windows.Forms.Application.DoEvents();

                        if (_boStopExecuting)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // Without grouping every data row is a card, so the warning counts all data
                    // rows.
                    if (_boToMultipleSheets && (_inSourceRows - _inHeaderRows) > 10)
                    {
                        DialogResult drMessageAnswer = Messages.ShowInformation(hwndWizard,
                            "You have selected to create more than 10 new worksheets.\n" +
                            "Please note that it will take some time for the add-in to transpose data.",
                            "Extract Data");
                        if (drMessageAnswer == DialogResult.Cancel)
                        {
                            largeSheetCount = true;
                            return;
                        }
                    }

                    bool boFirstTime = true;
                    string stGroupName;

                    for (inDownRow = _inHeaderRows + 1; inDownRow <= _inSourceRows; inDownRow++)
                    {
                        // Here both column names and skipping of empty cells follow the user
                        // settings.
                        sizeNewRange = InitTargetArray(inDownRow, true, true);

                        if (boFirstTime)
                        {
                            if (_boToMultipleSheets)
                            {
                                // Sheet named from the key cell, plus the second column's value
                                // when _inColumnIndex2 is set; for example "North" and "2024" give
                                // "North 2024".
                                stGroupName = Object2String(arraySource[inDownRow, _inColumnIndex]);
                                if (_inColumnIndex2 != 0)
                                    stGroupName = stGroupName + " " + Object2String(arraySource[inDownRow, _inColumnIndex2]);

                                sheetTarget = CreateSheet(bookTarget, sheetOriginal, stGroupName, false, true);

                                workingPos = GetPos(
                                    _inTopMarginRows + 1, _inLeftMarginCols + 1,
                                    sizeNewRange.Row, sizeNewRange.Column);
                            }
                            else
                            {
                                // All rows go to one sheet named "Extracted Rows", or a numbered
                                // variant if that name is taken.
                                sheetTarget = CreateSheet(bookTarget, sheetOriginal,
                                    "Extracted Rows", false, true);

                                workingPos = GetPos(
                                    _inTopMarginRows + 1, _inLeftMarginCols + 1,
                                    sizeNewRange.Row, sizeNewRange.Column);
                            }

                            boFirstTime = false;
                        }
                        else
                        {
                            if (_boToMultipleSheets)
                            {
                                stGroupName = Object2String(arraySource[inDownRow, _inColumnIndex]);
                                if (_inColumnIndex2 != 0)
                                    stGroupName = stGroupName + " " + Object2String(arraySource[inDownRow, _inColumnIndex2]);

                                SetColsAutoFit4ActiveSheet();
                                // Each row after the first gets a new sheet after the previous
                                // one, whose COM reference is released.
                                sheetTarget =
                                    CreateSheet(bookTarget, sheetTarget, stGroupName, true, false);

                                workingPos = GetPos(
                                    _inTopMarginRows + 1, _inLeftMarginCols + 1,
                                    sizeNewRange.Row, sizeNewRange.Column);
                            }
                            else
                            {
                                // Stacks the card below the previous one with _inInsertRows blank
                                // rows between.
                                workingPos = GetPosOnBelow(workingPos, sizeNewRange);
                            }
                        }
                        DisplayCard(inDownRow, sheetTarget, workingPos);

                        // progress steps
                        if (inDownRow % inSkipProgressBarChange == 0)
                        {
                            ProgressBarStepProc();
                        }
                        System.Windows.Forms.Application.DoEvents();
                        if (_boStopExecuting)
                        {
                            break;
                        }
                    }
                }
                // Fits the last sheet, which the loop never reaches.
                SetColsAutoFit4ActiveSheet();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The target objects released here are the last ones assigned in the loop; earlier
                // sheets were released as they were replaced.
                adxUtils.ReleaseComObject(sheetTarget);
                adxUtils.ReleaseComObject(sheetOriginal);
                adxUtils.ReleaseComObject(bookTarget);
                adxUtils.ReleaseComObject(bookOriginal);
            }
        }

        /// <summary>
        /// Builds the shared-sheet name from the key column's header, or "Column X" / "(Column X)"
        /// when it has none, cleaned by PrepareName4Sheet and then given a suffix that fits its
        /// length.
        /// </summary>
        private string GetSheetName4GroupsInOneSheet(int inGroupColumnIndex)
        {
            string stName;
            string stNameWoName;

            if (inHeaderRows == 0)
                stNameWoName = "Column {0}";
            else
                stNameWoName = "(Column {0})";

            stName = Object2String(SourceColumns[inGroupColumnIndex - 1].stName);
            if (stName == "")
                stName = string.Format(stNameWoName, SourceColumns[inGroupColumnIndex - 1].stColumn);

            stName = PrepareName4Sheet(stName);

            // Names under 11 characters get the 17-character suffix and those under 18 get the
            // 10-character one, so both stay within 27: "Region" becomes "Region - Extracted
            // Rows".
            if (stName.Length < 11)
                stName = stName + " - Extracted Rows";
            else if (stName.Length < 18)
                stName = stName + " - ExtRows";

            return stName;
        }

        /// <summary>
        /// Null cells become "" so comparisons, sorting and name building never see null.
        /// </summary>
        private string Object2String(object obj)
        {
            if (obj == null) return "";
            return obj.ToString();
        }

        /// <summary>
        /// Autofits every column of whichever sheet is active; errors are shown to the user rather
        /// than thrown, so one failure does not stop the export.
        /// </summary>
        private void SetColsAutoFit4ActiveSheet()
        {
            if (_boAutoFitColumns)
            {
                Microsoft.Office.Interop.Excel.Worksheet sheetTemp = null;
                try
                {
                    sheetTemp = (Worksheet)adxExcelUtils.Application.ActiveSheet;
                    sheetTemp.Cells.Columns.AutoFit();
                }
                catch (Exception E)
                {
                    Messages.ShowError(hwndWizard, "Exception_3: " + E.Message, "Extract Data");
                }
                finally
                {
                    adxUtils.ReleaseComObject(sheetTemp);
                }
            }
        }

        /// <summary>
        /// Replaces the characters Excel forbids in sheet names with spaces, trims, and cuts long
        /// names to 27 characters plus "..". That caps the result at 29, leaving room for the
        /// two-digit suffix CreateSheet may add within Excel's 31-character limit.
        /// </summary>
        private string PrepareName4Sheet(string stName)
        {
            string stNewName = stName.Trim();

            stNewName = stNewName.Replace(":", " ");
            stNewName = stNewName.Replace("\\", " ");
            stNewName = stNewName.Replace("/", " ");
            stNewName = stNewName.Replace("?", " ");
            stNewName = stNewName.Replace("*", " ");
            stNewName = stNewName.Replace("[", " ");
            stNewName = stNewName.Replace("]", " ");

            stNewName = stNewName.Trim();
            if (stNewName.Length > 27)
            {
                stNewName = stNewName.Substring(0, 27) + "..";
            }

            return stNewName;
        }

        /// <summary>
        /// Returns a sheet named stName, or stName2, stName3… when Excel rejects the name. Only the
        /// first call passes boNotCreateSheetIfNewBook so a fresh workbook's existing sheet is
        /// reused; callers pass boReleaseSheetAfter when they will overwrite their reference to
        /// sheetAfter.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet CreateSheet(Microsoft.Office.Interop.Excel.Workbook book,
            Microsoft.Office.Interop.Excel.Worksheet sheetAfter,
            string stName,
            bool boReleaseSheetAfter,
            bool boNotCreateSheetIfNewBook)
        {
            Microsoft.Office.Interop.Excel.Worksheet worksheetTarget =
                null;
            bool boCanBreak;
            int inCount = 2;

            stName = PrepareName4Sheet(stName);
            // A key that cleans down to nothing still needs a sheet name.
            if (stName == "") stName = "Empty";
            string stTempName = stName;

            // if the new sheet is the first in a new workbook then take that sheet no need to create a new sheet
            if (boNotCreateSheetIfNewBook && !_boToSameWorkbook)
            {
                // Worksheets is 1-based; CreateWorkbook limits a new workbook to one sheet, so
                // this is that sheet.
                worksheetTarget = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[1];
            }
            else
            {
                // The new sheet is inserted directly after sheetAfter.
                worksheetTarget = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets.Add(Type.Missing, sheetAfter, Type.Missing, Type.Missing);
            }

            // Do the loop to add a number to the sheet name if the name is already in use
            do
            {
                try
                {
                    boCanBreak = true;
                    worksheetTarget.Name = stTempName;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // "North" fails, then "North2", "North3" and so on are tried; after "North99"
                    // fails, inCount reaches 101 and the loop stops, leaving Excel's default name.
                    boCanBreak = false;
                    stTempName = stName + inCount;
                    inCount = inCount + 1;
                    if (inCount > 100)
                    {
                        boCanBreak = true;
                    }
                }
                catch (Exception E)
                {
                    // Any other error is reported and the loop ends with the name unchanged.
                    Messages.ShowError(hwndWizard, "Exception_4: " + E.Message.ToString(), "Extract Data");
                    boCanBreak = true;
                }
            } while (boCanBreak == false);

            if (boReleaseSheetAfter)
            {
                adxUtils.ReleaseComObject(sheetAfter);
            }
            return worksheetTarget;
        }

        /// <summary>
        /// With an empty name, makes a blank workbook; otherwise passes stName to Workbooks.Add and
        /// repeats the same call on COMException until the counter passes 100. Execute only passes
        /// "".
        /// </summary>
        private Microsoft.Office.Interop.Excel.Workbook CreateWorkbook(string stName)
        {
            Microsoft.Office.Interop.Excel.Workbook RetWorkbook = null;

            if (stName.Trim() == "")
            {
                int inSheets = AdxAddin.ExcelApp.SheetsInNewWorkbook;
                // Forces a single sheet so CreateSheet can reuse it, then restores the user's
                // setting.
                AdxAddin.ExcelApp.SheetsInNewWorkbook = 1;
                RetWorkbook = (Microsoft.Office.Interop.Excel.Workbook)adxExcelUtils.Application.Workbooks.Add(Type.Missing);
                AdxAddin.ExcelApp.SheetsInNewWorkbook = inSheets;
            }
            else
            {
                int inCount = 2;
                bool boCanBreak;
                do
                {
                    try
                    {
                        boCanBreak = true;
                        RetWorkbook = (Microsoft.Office.Interop.Excel.Workbook)adxExcelUtils.Application.Workbooks.Add(stName);
                        adxWorksheetUtils.Activate(RetWorkbook);
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                        boCanBreak = false;
                        inCount = inCount + 1;
                        if (inCount > 100)
                        {
                            boCanBreak = true;
                        }
                    }
                    catch (Exception E)
                    {
                        Messages.ShowError(hwndWizard, "Exception_5: " + E.Message.ToString(), "Extract Data");
                        boCanBreak = true;
                    }
                } while (boCanBreak == false);
            }
            return RetWorkbook;
        }

        /// <summary>
        /// Converts a start cell and a size into inclusive corners: GetPos(1, 1, 3, 2) spans rows
        /// 1–3 and columns 1–2.
        /// </summary>
        private adxRangeUtils.TExcelRangePos GetPos(int inRow, int inCol, int inRows, int inCols)
        {
            adxRangeUtils.TExcelRangePos posRange = new adxRangeUtils.TExcelRangePos();
            posRange.TopLeft.Row = inRow;
            posRange.TopLeft.Column = inCol;
            posRange.BottomRight.Row = inRow + inRows - 1;
            posRange.BottomRight.Column = inCol + inCols - 1;
            return posRange;
        }

        /// <summary>
        /// Starts _inInsertCols + 1 columns after the old card's right edge and keeps the old
        /// card's rows; old (1,1)-(3,2) with a 3x1 card gives (1,3)-(3,3).
        /// </summary>
        private adxRangeUtils.TExcelRangePos GetPosOnRight(adxRangeUtils.TExcelRangePos posOld,
            adxRangeUtils.TExcelCellPos sizeNew)
        {
            adxRangeUtils.TExcelRangePos posRange = new adxRangeUtils.TExcelRangePos();
            posRange.TopLeft.Row = posOld.TopLeft.Row;
            posRange.TopLeft.Column = posOld.BottomRight.Column
                + _inInsertCols + 1;

            posRange.BottomRight.Row = posOld.BottomRight.Row;
            posRange.BottomRight.Column = posRange.TopLeft.Column + sizeNew.Column - 1;
            return posRange;
        }

        /// <summary>
        /// Starts _inInsertRows + 1 rows below the old card, at the left margin; old bottom row 3,
        /// gap 1 and a 3x2 card give (5,1)-(7,2).
        /// </summary>
        private adxRangeUtils.TExcelRangePos GetPosOnBelow(adxRangeUtils.TExcelRangePos posOld,
            adxRangeUtils.TExcelCellPos sizeNew)
        {
            adxRangeUtils.TExcelRangePos posRange = new adxRangeUtils.TExcelRangePos();
            posRange.TopLeft.Row = posOld.BottomRight.Row
                + _inInsertRows + 1;
            posRange.TopLeft.Column = _inLeftMarginCols + 1;

            posRange.BottomRight.Row = posRange.TopLeft.Row + sizeNew.Row - 1;
            posRange.BottomRight.Column = posRange.TopLeft.Column + sizeNew.Column - 1;
            return posRange;
        }

        /// <summary>
        /// Fills arrayTarget with one row per used column for source row inSourceRowCounter and
        /// returns its size as rows by columns. Each flag only takes effect when the matching user
        /// setting is also on.
        /// </summary>
        private adxRangeUtils.TExcelCellPos InitTargetArray(int inSourceRowCounter, bool boCanShowColNames,
            bool boCanSkipEmptyCells)
        {
            int inRow = 0;
            int inCol;
            int inInsertRows = 0;
            int inSourceColCounter;
            string stNameWoName = "";
            string stName;

            if (!_boShowNames) boCanShowColNames = false;
            // Setting switches override the caller's flags, so the flags can only disable names or
            // skipping.
            if (!_boSkipEmptyCells) boCanSkipEmptyCells = false;

            if (boCanShowColNames)
            {
                inCol = 1;
                if (_inHeaderRows == 0)
                    stNameWoName = "Column {0}";
                else
                    stNameWoName = "(Column {0})";
            }
            else
            {
                inCol = 0;
            }
            adxRangeUtils.TExcelCellPos sizeNew;

            // Counts non-null cells across all _inSourceCols columns of the row to size the card.
            if (boCanSkipEmptyCells)
            {
                for (inSourceColCounter = 1; inSourceColCounter <= _inSourceCols; inSourceColCounter++)
                {
                    if (arraySource[inSourceRowCounter, inSourceColCounter] != null)
                    {
                        inInsertRows = inInsertRows + 1;
                    }
                }
                sizeNew.Row = inInsertRows;
            }
            else
            {
                // Without skipping, every used column gets a row, empty or not.
                sizeNew.Row = UsedSourceColumns.Count;
            }
            // One value column, plus one for names when shown: 2 or 1.
            sizeNew.Column = inCol + 1;

            arrayTarget = new object[sizeNew.Row, sizeNew.Column];
            foreach (SourceColumn sourceColumn in UsedSourceColumns)
            {
                // Null cells are dropped only when skipping is active, so inRow counts just the
                // rows actually written.
                if ((!boCanSkipEmptyCells) || (arraySource[inSourceRowCounter, sourceColumn.inIndex] != null))
                {
                    if (boCanShowColNames)
                    {
                        stName = Object2String(sourceColumn.stName);
                        if (stName == "")
                            stName = string.Format(stNameWoName, sourceColumn.stColumn);

                        arrayTarget[inRow, 0] = stName;
                    }
                    arrayTarget[inRow, inCol] = arraySource[inSourceRowCounter, sourceColumn.inIndex];
                    inRow = inRow + 1;
                }
            }
            return sizeNew;
        }

        /// <summary>
        /// Predicate for FindAll in Execute.
        /// </summary>
        private static bool IsColumnUsed(SourceColumn col)
        {
            return col.boUse;
        }

        /// <summary>
        /// Orders by key text using string.Compare, then by source row number; the tie-break keeps
        /// rows within a group in sheet order, since List.Sort is not stable.
        /// </summary>
        private static int CompareSourceRows(SourceRow row1, SourceRow row2)
        {
            int iResult = string.Compare(row1.stValue, row2.stValue);

            if (iResult == 0)
                return row1.inIndex.CompareTo(row2.inIndex);
            else
                return iResult;
        }
    }

    /// <summary>
    /// Describes one source column: its sheet letter, header name, sample value from the first data
    /// row, 1-based arraySource index and whether it goes on the cards.
    /// </summary>
    class SourceColumn
    {
        public string stColumn { get; set; }
        public string stName { get; set; }
        public string stFirstRowValue { get; set; }
        public int inIndex { get; set; }
        public bool boUse { get; set; }
    }

    /// <summary>
    /// One data row: its arraySource row number and its key-column text used for grouping and
    /// sorting.
    /// </summary>
    class SourceRow
    {
        public int inIndex { get; set; }
        public string stValue { get; set; }
    }
}
