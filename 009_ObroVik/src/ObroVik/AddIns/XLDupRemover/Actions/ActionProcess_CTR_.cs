/*
 * Carries out the result of a duplicate or unique search on a table range by reading the markers
 * in resultMarkerColumn: a logical TRUE marks rows in find-duplicates mode, and a numeric constant
 * marks rows otherwise. processResultRangeByBlocks first counts the marked rows and stores the
 * table and lookup ranges in ActionResult. It then walks the marker column block by block with
 * SpecialCells to find the marked rows. Depending on the options it selects those table rows,
 * writes a status text next to them, colors them, copies them to a new sheet, a new workbook or a
 * chosen range, and clears them from the source after sorting. DataChanged is set whenever the
 * sheet is edited, and e.Cancel is checked between Excel calls so a cancel returns early while the
 * finally blocks still run.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XL.Data;
using ObroVik.AddIns.XLDupRemover.Localization;

using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    /// <summary>
    /// This class provides processing duplicate values of the one range called source-range
    /// (source duplicate-values) and moving it (without duplicates) to another range called MoveDestRange.
    /// This MoveDestRange can be on a current worksheet, a new worksheet or a new workbook depending on options
    /// </summary>
    internal sealed partial class ActionProcess
    {
        private partial class ActionProcessCTR
        {
            #region process status values
            /// <summary>
            /// Marker searched for in find-duplicates mode: SpecialCells with constants and
            /// xlLogical matches cells holding a logical constant, and CountIf counts cells equal
            /// to TRUE.
            /// </summary>
            public static readonly ValueMarker DuplicateRowsMarker = new ValueMarker(
                Excel.XlCellType.xlCellTypeConstants,
                Excel.XlSpecialCellsValue.xlLogical, true);

            /// <summary>
            /// Marker searched for outside find-duplicates mode: SpecialCells with constants and
            /// xlNumbers matches any numeric constant, not only the value 1.
            /// </summary>
            public static readonly ValueMarker UniqueRowsMarker = new ValueMarker(
                Excel.XlCellType.xlCellTypeConstants,
                Excel.XlSpecialCellsValue.xlNumbers, 1);

            /// <summary>
            /// Marker described as a text constant holding a single space, matched through
            /// xlTextValues.
            /// </summary>
            public static readonly ValueMarker EmptyCellsMarker = new ValueMarker(
                Excel.XlCellType.xlCellTypeConstants,
                Excel.XlSpecialCellsValue.xlTextValues, " ");
            #endregion

            #region processResultRangeByBlocks()
            /// <summary>
            /// sourceTable supplies the data and header ranges, lookupDataRange becomes DataRange2
            /// of the result, and resultMarkerColumn is the column whose markers decide which table
            /// rows are acted on; e is polled for cancellation throughout.
            /// </summary>
            private void processResultRangeByBlocks(
                ProgressValueArgs e, xlRange sourceTable, Excel.Range lookupDataRange, Excel.Range resultMarkerColumn)
            {
                // Declared outside the try so the finally block can release the table and header
                // ranges on every exit path, including the early returns on cancel.
                Excel.Range tableRange = null;
                Excel.Range tableHeaderRange = null;
                try
                {
                    tableRange = sourceTable.Item.GetDataRange();

                    // Splits the marker column into row blocks, each searched on its own by
                    // SpecialCells in the loops below.
                    adxExcelRowBlocks resultMarkerBlockedRange = null;

                    Excel.Range copyDestNewRange = null;
                    Excel.Range resultMarkerColumnRange = null;
                    object listobject = null;
                    Excel.Range listrange = null;

                    // Number of columns from the last table column to the marker column, used
                    // later to widen the sort range and the list object so the markers move with
                    // their rows. Example: a table starting in column 2 with 4 columns ends in
                    // column 5, so a marker column at 7 gives 7 - 5 = 2.
                    int statusColumnOffset = resultMarkerColumn.Column -
                        (tableRange.Column + adxRangeUtils.ColumnsCount(tableRange) - 1);

                    _actionProcess.ActionResult.Clear();
                    // For a table that is a list object, DataRange1 is the whole list range rather
                    // than just the data range.
                    if (adxRangeUtils.HasListObject(tableRange))
                    {
                        _actionProcess.ActionResult.DataRange1 = adxListObjectUtils.Get_Range(adxRangeUtils.GetListObject(tableRange));
                    }
                    else
                    {
                        // An Offset of zero rows gives a new Range over the same cells, kept apart
                        // from tableRange, which the finally block releases.
                        _actionProcess.ActionResult.DataRange1 = tableRange.get_Offset(0, Type.Missing);
                    }
                    _actionProcess.ActionResult.DataRange2 = lookupDataRange.get_Offset(0, Type.Missing);
                    // OriginalRowsCount is taken before any rows are cleared, so the remaining
                    // size can be computed at the end.
                    _actionProcess.ActionResult.OriginalRowsCount = adxRangeUtils.RowsCount(tableRange);
                    _actionProcess.ActionResult.CopyDestRange = null;

                    Excel.WorksheetFunction worksheetFunction = adxExcelUtils.Application.WorksheetFunction;

                    // ResultRowsCount is the number of marked rows. In duplicates mode CountIf
                    // counts the TRUE cells. Otherwise the worksheet function Count is called
                    // through reflection and counts the numeric cells, and its double result is
                    // truncated to int.
                    if (_actionProcess.Options.FindDuplicatesMode)
                        _actionProcess.ActionResult.ResultRowsCount = _actionProcess.ActionResult.ResultRowsCount =
                            (int)worksheetFunction.CountIf(resultMarkerColumn, DuplicateRowsMarker.Value);
                    else
                        _actionProcess.ActionResult.ResultRowsCount = _actionProcess.ActionResult.ResultRowsCount =
                            (int)Convert.ToDouble(worksheetFunction.GetType().InvokeMember(
                            "Count", System.Reflection.BindingFlags.InvokeMethod,
                            null, worksheetFunction, new object[] { resultMarkerColumn }));

                    if (e.Cancel) return;

                    // Built after the count, so a cancel before this point skips the block split.
                    resultMarkerBlockedRange = new adxExcelRowBlocks(resultMarkerColumn, 16384);

                    // With nothing marked, only the first table cell is selected. The branch below
                    // still runs when a status column is requested, so the header title and
                    // AutoFit are applied even with zero results.
                    if (_actionProcess.ActionResult.ResultRowsCount == 0)
                        adxRangeUtils.SelectRange(adxRangeUtils.GetCells(tableRange, 1, 1));

                    //------------
                    //start
                    //------------
                    if (_actionProcess.ActionResult.ResultRowsCount > 0 ||
                        _actionProcess.Options.IsAddStatusColumn && _actionProcess.ActionResult.ResultRowsCount == 0)
                    {
                        //select result range
                        if (_actionProcess.Options.ProcessAction == ProcessAction.daSelect)
                        {
                            // Selection mode gathers the table part of every marked row into one
                            // multi-area range that becomes DataRange1, and leaves selecting it to
                            // the caller.
                            try
                            {
                                Excel.Range resultRowsRange = null;
                                Excel.Range emptyCellsCurrentRange = null;
                                Excel.Range unitedCells = null;

                                // Each block is searched separately, and each block's hits are
                                // unioned into unitedCells. A null result means the block has no
                                // marked cells.
                                for (int i = resultMarkerBlockedRange.LowerBound; i <= resultMarkerBlockedRange.UpperBound; ++i)
                                {
                                    if (_actionProcess.Options.FindDuplicatesMode)
                                        resultRowsRange = adxRangeUtils.SpecialCells(resultMarkerBlockedRange[i],
                                            DuplicateRowsMarker.SpecialCellsType, DuplicateRowsMarker.SpecialCellsValue);
                                    else
                                        resultRowsRange = adxRangeUtils.SpecialCells(resultMarkerBlockedRange[i],
                                            UniqueRowsMarker.SpecialCellsType, UniqueRowsMarker.SpecialCellsValue);

                                    if (e.Cancel) return;

                                    if (resultRowsRange != null)
                                    {
                                        // Intersecting whole rows with tableRange keeps only the
                                        // table's columns, dropping the marker column and anything
                                        // outside the table.
                                        emptyCellsCurrentRange =
                                            adxExcelUtils.Application.Intersect(resultRowsRange.EntireRow, tableRange);
                                        if (unitedCells != null)
                                            unitedCells = adxExcelUtils.Application.Union(unitedCells,
                                                emptyCellsCurrentRange);
                                        else
                                            unitedCells = emptyCellsCurrentRange;

                                        if (e.Cancel) return;
                                    }

                                    // Cleaning
                                    adxUtils.ReleaseComObject(resultRowsRange);
                                    // The range from this block is released and the variable set
                                    // to null so the next block starts from a clean state.
                                    resultRowsRange = null;

                                    if (e.Cancel) return;
                                }
                                // If no block had marked cells, DataRange1 keeps the full table
                                // range assigned earlier.
                                if (unitedCells != null)
                                {
                                    _actionProcess.ActionResult.DataRange1 = unitedCells;
                                }
                            }
                            catch (EAdxExcelUtilsException excepUtil)
                            {
                                AddinManager.Logger.AddException("processResultRangeByBlocks()", excepUtil);
                                // Error code 7 from the range utilities is turned into a user
                                // warning that states the result count and the searched data type.
                                // Every other error is rethrown unchanged after being logged.
                                if (excepUtil.ErrorCode == 7)
                                {
                                    throw new EAdxExcelAddinWarning(
                                        string.Format(messages.msgWarningResultRangeTooComplexToSelect,
                                            AddinManager.CaptionProductNameShort,
                                            _actionProcess.ActionResult.ResultRowsCount,
                                            _actionProcess.Options.FindDataTypeName));
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }

                        //color result range
                        if (_actionProcess.Options.IsAddStatusColumn)
                        {
                            // The status text comes from one of two lookup tables, chosen by the
                            // search mode and indexed by the data type being searched for.
                            string strStatus = _actionProcess.Options.SearchSingleRange ?
                                Consts.StatusColumnMarkersSSR[_actionProcess.Options.FindDataTypeSSR] :
                                Consts.StatusColumnMarkersCTR[_actionProcess.Options.FindDataTypeCTR];
                            // With a header row, the cell one row above the first status cell is
                            // in the header row and gets the status column title.
                            if (sourceTable.Item.HasHeader)
                            {
                                if (this.srcStatusColumn != null)
                                {
                                    Excel.Range headerCell = adxRangeUtils.GetCells(this.srcStatusColumn, 1, 1);
                                    // Offset -1 moves from the first status cell to the header row
                                    // directly above it.
                                    Excel.Range targetHeaderCell = headerCell.get_Offset(-1, 0);
                                    targetHeaderCell.set_Value(Type.Missing, messages.StatusColumnHeaderTitle);
                                    // Both cells are released right away because they are used
                                    // only once.
                                    Marshal.ReleaseComObject(headerCell);
                                    Marshal.ReleaseComObject(targetHeaderCell);
                                }
                                _actionProcess.DataChanged = true;
                            }

                            // Same block walk as in selection mode, but each hit writes strStatus
                            // into the status column cells of the marked rows.
                            Excel.Range lookUpResultRange2 = null;
                            for (int i = resultMarkerBlockedRange.LowerBound; i <= resultMarkerBlockedRange.UpperBound; ++i)
                            {
                                if (_actionProcess.Options.FindDuplicatesMode)
                                    lookUpResultRange2 = adxRangeUtils.SpecialCells(
                                        resultMarkerBlockedRange[i],
                                        DuplicateRowsMarker.SpecialCellsType,
                                        DuplicateRowsMarker.SpecialCellsValue);
                                else
                                    lookUpResultRange2 = adxRangeUtils.SpecialCells(
                                       resultMarkerBlockedRange[i],
                                       UniqueRowsMarker.SpecialCellsType,
                                       UniqueRowsMarker.SpecialCellsValue);

                                if (e.Cancel) return;
                                if (lookUpResultRange2 != null)
                                {
                                    // The intersection of the marked rows with srcStatusColumn
                                    // gives exactly the status cells of those rows, and setting
                                    // Value on the range fills all of them at once.
                                    Excel.Range cells = adxExcelUtils.Application.Intersect(lookUpResultRange2.EntireRow, this.srcStatusColumn).Cells;
                                    cells.set_Value(Type.Missing, strStatus);
                                    Marshal.ReleaseComObject(cells);
                                    _actionProcess.DataChanged = true;

                                    if (e.Cancel) return;
                                }
                                // Cleaning
                                adxUtils.ReleaseComObject(lookUpResultRange2);
                                lookUpResultRange2 = null;
                                if (e.Cancel) return;
                            }
                            // AutoFit runs once after all blocks are written, so the column width
                            // fits the longest status text or header title.
                            Excel.Range columnRange = this.srcStatusColumn.EntireColumn;
                            columnRange.AutoFit();
                            Marshal.ReleaseComObject(columnRange);
                        }

                        // color source-duplicate values
                        if (_actionProcess.Options.ProcessAction == ProcessAction.daColor)
                        {
                            _actionProcess.DataChanged = true;
                            // Excel expects an OLE color, so the .NET Color is converted; for
                            // example, pure red (255, 0, 0) becomes 255.
                            int color = ColorTranslator.ToOle(_actionProcess.Options.Color);
                            Excel.Range lookUpResultRange1 = null;
                            for (int i = resultMarkerBlockedRange.LowerBound; i <= resultMarkerBlockedRange.UpperBound; ++i)
                            {
                                if (_actionProcess.Options.FindDuplicatesMode)
                                    lookUpResultRange1 = adxRangeUtils.SpecialCells(
                                        resultMarkerBlockedRange[i],
                                        DuplicateRowsMarker.SpecialCellsType,
                                        DuplicateRowsMarker.SpecialCellsValue);
                                else
                                    lookUpResultRange1 = adxRangeUtils.SpecialCells(
                                       resultMarkerBlockedRange[i],
                                       UniqueRowsMarker.SpecialCellsType,
                                       UniqueRowsMarker.SpecialCellsValue);

                                if (e.Cancel) return;
                                if (lookUpResultRange1 != null)
                                {
                                    // Only the table columns of each marked row are colored, not
                                    // whole worksheet rows.
                                    adxExcelUtils.Application.Intersect(lookUpResultRange1.EntireRow, tableRange).Interior.Color = color;
                                    _actionProcess.DataChanged = true;

                                    if (e.Cancel) return;
                                }

                                // Cleaning
                                adxUtils.ReleaseComObject(lookUpResultRange1);
                                lookUpResultRange1 = null;

                                if (e.Cancel) return;
                            }
                        }


                        //move source-range (with duplicates be removed) to another range
                        if (_actionProcess.Options.ProcessAction == ProcessAction.daCopy || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
                        {

                            // The finally block clears copy mode even when the copy ends early
                            // through a cancel or an exception.
                            try
                            {
                                #region get DestRange

                                // Picks the top-left cell where copied rows start. For
                                // coExistingWorksheet, a user-chosen range is used first and a
                                // wizard scenario's custom location second.
                                switch (_actionProcess.Options.CopyOption)
                                {
                                    case CopyOption.coNewWorksheet:
                                        {
                                            Excel.Workbook sourceWorkbook = null;
                                            Excel.Sheets worksheets = null;
                                            Excel.Worksheet worksheet = null;
                                            try
                                            {
                                                sourceWorkbook = sourceTable.Item.GetWorkbook();
                                                worksheets = sourceWorkbook.Worksheets;
                                                // Adds one new worksheet to the source workbook and
                                                // starts the copy at its cell A1.
                                                worksheet = worksheets.Add(
                                                    Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;

                                                copyDestNewRange = adxWorksheetUtils.GetCells(worksheet, 1, 1);
                                            }
                                            finally
                                            {
                                                // Only the local COM references are released;
                                                // copyDestNewRange still refers to a cell on the new
                                                // sheet.
                                                if (worksheet != null) adxUtils.ReleaseComObject(worksheet); worksheet = null;
                                                if (sourceWorkbook != null) adxUtils.ReleaseComObject(sourceWorkbook); sourceWorkbook = null;
                                                if (worksheets != null) adxUtils.ReleaseComObject(worksheets); worksheets = null;
                                            }
                                        }
                                        break;
                                    case CopyOption.coNewWorkbook:
                                        {
                                            Excel.Workbooks workbooks = null;
                                            Excel.Workbook workbook = null;
                                            Excel.Sheets worksheets = null;
                                            Excel.Worksheet worksheet = null;
                                            try
                                            {
                                                workbooks = adxExcelUtils.Application.Workbooks;
                                                // Creates a new workbook and uses cell A1 of its
                                                // first worksheet as the destination.
                                                workbook = workbooks.Add(Type.Missing);
                                                worksheets = workbook.Worksheets;
                                                worksheet = worksheets[1] as Excel.Worksheet;
                                                copyDestNewRange = adxWorksheetUtils.GetCells(worksheet, 1, 1);
                                            }
                                            finally
                                            {
                                                if (worksheet != null) adxUtils.ReleaseComObject(worksheet); worksheet = null;
                                                if (workbook != null) adxUtils.ReleaseComObject(workbook); workbook = null;
                                                if (workbooks != null) adxUtils.ReleaseComObject(workbooks); workbooks = null;
                                                if (worksheets != null) adxUtils.ReleaseComObject(worksheets); worksheets = null;
                                            }
                                        }
                                        break;
                                    // If CopyDestRangeItem is null and both wizard scenarios are
                                    // set, the compare-tables location wins because it is assigned
                                    // last.
                                    case CopyOption.coExistingWorksheet:
                                        if (_actionProcess.CopyDestRangeItem != null)
                                        {
                                            copyDestNewRange = _actionProcess.CopyDestRangeItem.GetRange();
                                        }
                                        else
                                        {
                                            if (_actionProcess.DublicateRemoverWizardScenario != null)
                                            {
                                                RangeWrapper rangeWrapper = new RangeWrapper(_actionProcess.DublicateRemoverWizardScenario.Options.CustomLocation);
                                                copyDestNewRange = rangeWrapper.GetRange();
                                            }
                                            if (_actionProcess.CompareTablesWizardScenario != null)
                                            {
                                                RangeWrapper rangeWrapper = new RangeWrapper(_actionProcess.CompareTablesWizardScenario.Options.CustomLocation);
                                                copyDestNewRange = rangeWrapper.GetRange();
                                            }
                                        }
                                        break;
                                }
                                #endregion get DestRange

                                // Stored in tableHeaderRange so the outer finally releases it.
                                tableHeaderRange = sourceTable.Item.GetHeaderRange();
                                // When the header is copied, the destination moves down by the
                                // header's row count, so data rows start right below it.
                                if (_actionProcess.Options.CopyHeader && tableHeaderRange != null)
                                {
                                    tableHeaderRange.Copy(copyDestNewRange);
                                    copyDestNewRange = adxRangeUtils.RangeOffset(copyDestNewRange, adxRangeUtils.RowsCount(tableHeaderRange), 0, false);
                                    if (e.Cancel) return;
                                }
                                // currentRange advances after each paste, while copyDestNewRange
                                // stays at the first data row for the final CopyDestRange.
                                Excel.Range currentRange = copyDestNewRange;
                                Excel.Range lookUpResultRange = null;
                                for (int i = resultMarkerBlockedRange.LowerBound; i <= resultMarkerBlockedRange.UpperBound; ++i)
                                {
                                    //find copied range
                                    if (_actionProcess.Options.FindDuplicatesMode)
                                        lookUpResultRange = adxRangeUtils.SpecialCells(
                                            resultMarkerBlockedRange[i],
                                            DuplicateRowsMarker.SpecialCellsType,
                                            DuplicateRowsMarker.SpecialCellsValue);
                                    else
                                        lookUpResultRange = adxRangeUtils.SpecialCells(
                                           resultMarkerBlockedRange[i],
                                           UniqueRowsMarker.SpecialCellsType,
                                           UniqueRowsMarker.SpecialCellsValue);

                                    if (e.Cancel) return;
                                    // Each block's marked rows are copied as one multi-row range,
                                    // limited to the table columns, and pasted at currentRange.
                                    if (lookUpResultRange != null)
                                    {
                                        //copy rows to new cell
                                        adxExcelUtils.Application.Intersect(
                                            lookUpResultRange.EntireRow, tableRange
                                            ).Copy();

                                        if (e.Cancel) return;
                                        // Special paste to specified destination with formatting
                                        if ((int)adxExcelUtils.Application.appVersion >= 10)
                                        {
                                            // For appVersion 10 and above, everything is pasted
                                            // first to bring formatting. A second paste of values
                                            // and number formats then replaces formulas with their
                                            // values. Older versions paste values only.
                                            currentRange.PasteSpecial(
                                                Excel.XlPasteType.xlPasteAll,
                                                Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                                false, false);

                                            currentRange.PasteSpecial(
                                                Excel.XlPasteType.xlPasteValuesAndNumberFormats,
                                                Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                                false, false);
                                        }
                                        else
                                        {
                                            currentRange.PasteSpecial(
                                                Excel.XlPasteType.xlPasteValues,
                                                Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                                false, false);
                                        }
                                        if (e.Cancel) return;
                                        // The marker column has one cell per marked row, so the
                                        // cell count of the hits is the number of rows just
                                        // pasted. Example: 5 hits move the next paste 5 rows down.
                                        currentRange = currentRange.get_Offset(adxRangeUtils.CellsCount(lookUpResultRange), 0);
                                    }

                                    // Cleaning
                                    adxUtils.ReleaseComObject(lookUpResultRange);
                                    lookUpResultRange = null;
                                    if (e.Cancel) return;
                                }

                                // CopyDestRange spans ResultRowsCount rows by the table's column
                                // count, starting below the copied header. For example, 12 marked
                                // rows in a 5-column table give a 12 × 5 range.
                                if (_actionProcess.ActionResult.ResultRowsCount > 0)
                                _actionProcess.ActionResult.CopyDestRange = copyDestNewRange.get_Resize(
                                    _actionProcess.ActionResult.ResultRowsCount,
                                    adxRangeUtils.ColumnsCount(tableRange));
                            }
                            finally
                            {
                                copyDestNewRange = null;
                                // Turning off CutCopyMode ends Excel's copy state left by the Copy
                                // calls.
                                adxExcelUtils.Application.CutCopyMode = false;
                            }
                        }

                        //remove source-duplicate values
                        if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
                        {
                            // Removal happens only in find-duplicates mode. In unique mode this
                            // branch just recomputes DataRange1 below.
                            if (_actionProcess.Options.FindDuplicatesMode)
                            {
                                if (_actionProcess.ActionResult.ResultRowsCount > 0)
                                {
                                    // Calculation is switched to manual while rows are sorted and
                                    // cleared, and restored in the finally block even on cancel or
                                    // error.
                                    oldCalculation = adxExcelUtils.Application.Calculation;
                                    adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;
                                    try
                                    {
                                        // Widens the table to the right by statusColumnOffset so
                                        // the sort range reaches the marker column and each marker
                                        // moves with its row.
                                        resultMarkerColumnRange = tableRange.get_Resize(Type.Missing, adxRangeUtils.ColumnsCount(tableRange) + statusColumnOffset);

                                        if (adxRangeUtils.HasListObject(tableRange))
                                        {
                                            Excel.Range sortrange = null;

                                            listobject = adxRangeUtils.GetListObject(tableRange);

                                            // The list object is widened the same way, so its Sort
                                            // includes the marker column. It is shrunk back by the
                                            // same offset after clearing.
                                            adxListObjectUtils.Resize(listobject,
                                                adxListObjectUtils.GetListRowsCount(listobject),
                                                adxListObjectUtils.GetListColumnsCount(listobject) + statusColumnOffset);
                                            listrange = adxListObjectUtils.Get_Range(listobject);

                                            if (e.Cancel) return;

                                            // The sort key is the first cell of the marker column.
                                            // An ascending sort groups all TRUE markers together,
                                            // so the marked rows become one contiguous block.
                                            sortrange = adxRangeUtils.GetCells(resultMarkerBlockedRange.Range, 1, 1);
                                            // The header argument follows the list object's own
                                            // header row flag, so a header row is not sorted into
                                            // the data.
                                            listrange.Sort(sortrange,
                                                Excel.XlSortOrder.xlAscending, Type.Missing,
                                                Type.Missing, Excel.XlSortOrder.xlAscending,
                                                Type.Missing, Excel.XlSortOrder.xlAscending,
                                                adxListObjectUtils.HasHeaderRow(listobject) ? Excel.XlYesNoGuess.xlYes : Excel.XlYesNoGuess.xlNo,
                                                1, true, Excel.XlSortOrientation.xlSortColumns,
                                                Excel.XlSortMethod.xlPinYin, Excel.XlSortDataOption.xlSortNormal,
                                                Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);
                                            Marshal.ReleaseComObject(sortrange);


                                            if (e.Cancel) return;

                                            // Clears the sheet's saved sort fields left by the
                                            // sort.
                                            adxWorksheetUtils.SortFieldsClear(listrange.Worksheet);
                                        }
                                        else
                                        {
                                            // A single cell or a single row has nothing to
                                            // reorder, so the sort is skipped for it; the plain
                                            // range is sorted with no header row.
                                            if (!(adxRangeUtils.IsSingleCellRange(resultMarkerColumnRange) || adxRangeUtils.RowsCount(resultMarkerColumnRange) == 1))
                                            {
                                                Excel.Range sortrange = null;
                                                sortrange = adxRangeUtils.GetCells(resultMarkerBlockedRange.Range, 1, 1);
                                                resultMarkerColumnRange.Sort(sortrange,
                                                    Excel.XlSortOrder.xlAscending, Type.Missing,
                                                    Type.Missing, Excel.XlSortOrder.xlAscending,
                                                    Type.Missing, Excel.XlSortOrder.xlAscending,
                                                    Excel.XlYesNoGuess.xlNo,
                                                    1, true, Excel.XlSortOrientation.xlSortColumns,
                                                    Excel.XlSortMethod.xlPinYin, Excel.XlSortDataOption.xlSortNormal,
                                                    Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);
                                                Marshal.ReleaseComObject(sortrange);
                                            }

                                            if (e.Cancel) return;

                                            adxWorksheetUtils.SortFieldsClear(resultMarkerColumnRange.Worksheet);
                                        }

                                        // delete and shift up
                                        Excel.Range lookUpResult = adxRangeUtils.SpecialCells(
                                            resultMarkerBlockedRange.Range,
                                            DuplicateRowsMarker.SpecialCellsType,
                                            DuplicateRowsMarker.SpecialCellsValue);

                                        // The table part of every marked row is cleared of values
                                        // and formats. Here the whole marker column is searched at
                                        // once, not block by block.
                                        Excel.Range celll = adxExcelUtils.Application.Intersect(
                                            lookUpResult.EntireRow,
                                            tableRange
                                            );
                                        celll.Clear();

                                        _actionProcess.DataChanged = true;
                                        if (e.Cancel) return;

                                        // The list object is shrunk by ResultRowsCount rows and
                                        // back by statusColumnOffset columns. The rows removed are
                                        // the last ones, which relies on the sort having put the
                                        // marked rows at the bottom.
                                        if (adxRangeUtils.HasListObject(tableRange))
                                        {
                                            adxListObjectUtils.Resize(listobject,
                                                adxListObjectUtils.GetListRowsCount(listobject) - _actionProcess.ActionResult.ResultRowsCount,
                                                adxListObjectUtils.GetListColumnsCount(listobject) - statusColumnOffset);
                                        }
                                    }
                                    finally
                                    {
                                        // Restores the calculation mode saved before the sort.
                                        adxExcelUtils.Application.Calculation = oldCalculation;
                                    }
                                }

                                //calculate result
                                if (adxRangeUtils.HasListObject(tableRange))
                                {
                                    // For a list object, its current range after resizing is the
                                    // result.
                                    object lo = adxRangeUtils.GetListObject(tableRange);
                                    _actionProcess.ActionResult.DataRange1 = adxListObjectUtils.Get_Range(lo);
                                }
                                else if (_actionProcess.ActionResult.OriginalRowsCount > _actionProcess.ActionResult.ResultRowsCount)
                                {
                                    // A plain range result keeps the first Original minus Result
                                    // rows. Example: 100 rows with 30 marked gives 70 rows. When
                                    // every row was marked, only the first cell is returned.
                                    _actionProcess.ActionResult.DataRange1 =
                                        tableRange.get_Resize(
                                        _actionProcess.ActionResult.OriginalRowsCount > _actionProcess.ActionResult.ResultRowsCount
                                        ? _actionProcess.ActionResult.OriginalRowsCount - _actionProcess.ActionResult.ResultRowsCount : 1, Type.Missing);
                                }
                                else
                                {
                                    // after deleting
                                    _actionProcess.ActionResult.DataRange1 =
                                        adxRangeUtils.GetCells(tableRange, 1, 1);
                                }

                            }
                        }
                    }
                }
                finally
                {
                    // Releases the table and header ranges obtained in this method on every exit,
                    // including the early returns on cancel.
                    if (tableRange != null) Marshal.ReleaseComObject(tableRange);
                    tableRange = null;
                    if (tableHeaderRange != null) Marshal.ReleaseComObject(tableHeaderRange);
                    tableHeaderRange = null;
                }
            }
            #endregion processResultRangeByBlocks()
        }
    }
}
