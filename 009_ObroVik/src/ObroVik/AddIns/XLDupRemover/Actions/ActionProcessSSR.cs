/*
 * Finds duplicate or unique rows in one source range by writing Excel formulas into helper
 * columns, then freezing their results as constants. SortFormulaRange orders the helper range so
 * equal keys sit next to each other. SetStrSearchFormula and SetFirsttCellFormula compare each key
 * with its neighbours and copy that row's number when it matches. SetTempRange and
 * SetSearchFormula apply those formulas block by block below any leading empty-value rows. Mark
 * writes TRUE or 1 into the rownum column for each row. Run checks the source range, starts the
 * search on a progress form and may restore the workbook's saved state afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.Controllers.Templates;
using Ixnenex.Common.UserResources;

using ObroVik.XL;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XLDupRemover.Classes;
using ObroVik.AddIns.XLDupRemover.Properties;
using ObroVik.AddIns.XLDupRemover.Localization;
using ObroVik.AddIns.Common;
using WorkbookInfo = ObroVik.AddIns.XLDupRemover.Classes.WorkbookInfo;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
	#region ActionProcessSSR

	internal sealed partial class ActionProcess
	{
        private partial class ActionProcessSSR
        {
            /// <summary>
            /// The constant logical TRUE that Mark leaves in rownum cells whose row position is
            /// found in the formula range. The cell type and value pair is what a SpecialCells
            /// lookup needs to select those cells.
            /// </summary>
            public static readonly ValueMarker DuplicateRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlLogical, true);
            /// <summary>
            /// Counterpart of DuplicateRowsMarker for the number 1, which Mark writes where the row
            /// position is not found in the formula range.
            /// </summary>
            public static readonly ValueMarker UniqueRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlNumbers, 1);

            private struct IndexRange
            {
                public int Low;
                public int High;
            }

            /// <summary>
            /// Fills the rownum column with markers. The VLOOKUP uses approximate match, so it
            /// needs the first column of the formula range sorted ascending, which is the order
            /// SortFormulaRange produces. The fdt argument is not read here.
            /// </summary>
            public void Mark(ProgressValueArgs e, FindDataTypeSSR fdt, Excel.Range srcFormulaRange, Excel.Range srcRownumColumn)
            {
                Excel.Range cell = srcRownumColumn.GetCells(1, 1);
                Excel.Range dataRange = srcFormulaRange.GetUsedDataRange();
                Excel.Range rnc = srcRownumColumn.GetCells(1, 1);
                // ROW() minus (first row - 1) gives each cell's 1-based position in the rownum
                // column. For example, if the column starts on row 2, the cell on row 5 looks up
                // 4. If 4 is in the data range, VLOOKUP returns 4 and the result is TRUE. If the
                // range holds only 3 and 6, it returns 3, ERROR.TYPE of a plain number yields
                // #N/A, and ISERROR turns that into 1.
                string sCheckRownumFormula = string.Format("=IF(ISERROR(IF(VLOOKUP(ROW()-{0},{1},1,TRUE)=(ROW()-{2}),TRUE,ERROR.TYPE(7))),1,TRUE)", cell.Row - 1, dataRange.AddressR1C1(true, true, false), rnc.Row - 1);

                // The addresses are already captured in the formula text, so these COM references
                // are no longer needed.
                Marshal.ReleaseComObject(cell);
                Marshal.ReleaseComObject(dataRange);
                Marshal.ReleaseComObject(rnc);

                // Splits the column into blocks of 16384 rows, so each block is written and
                // converted separately and cancellation can be checked between blocks.
                adxExcelRowBlocks rowsBlocks = new adxExcelRowBlocks(srcRownumColumn, 16384);
                Excel.Range item = null;

                for (int i = rowsBlocks.LowerBound; i <= rowsBlocks.UpperBound; i++)
                {
                    item = rowsBlocks[i];

                    // The same R1C1 text goes into every cell; ROW() makes each cell compute its
                    // own position.
                    item.set_FormulaR1C1(sCheckRownumFormula);

                    // Cancellation follows one rule throughout: quick-form runs poll
                    // CancelProcessing, other runs read e.Cancel. Returning here leaves earlier
                    // blocks converted and the current block still holding formulas.
                    if (_actionProcess.Options.QuickForm)
                    {
                        if (_actionProcess.CancelProcessing())
                            return;
                    }
                    else if (e.Cancel)
                        return;

                    // Freezes the results as constants, so later changes to the formula range no
                    // longer change the markers.
                    ActionProcess.RangeValueToConst(item, adxRangeUtils.ConstConversionType.NumbersToText);

                    if (_actionProcess.Options.QuickForm)
                    {
                        if (_actionProcess.CancelProcessing())
                            return;
                    }
                    else if (e.Cancel)
                        return;
					
                    // Each block's COM reference is released before the next block is fetched.
                    adxUtils.ReleaseComObject(item);
                    item = null;

                    if (_actionProcess.Options.QuickForm)
                    {
                        if (_actionProcess.CancelProcessing())
                            return;
                    }
                    else if (e.Cancel)
                        return;
                }
            }

            /// <summary>
            /// Sorts the formula range ascending by its first column so that equal keys become
            /// adjacent, which both the neighbour comparisons and Mark's approximate VLOOKUP depend
            /// on.
            /// </summary>
            public void SortFormulaRange(Excel.Range srcFormulaRange)
            {
                Excel.Range tempKeyColumn = srcFormulaRange.GetCells(1, 1);

                // The range has no header row (xlNo), the sort is case-sensitive (MatchCase true)
                // and runs down columns; the second and third keys are left missing.
                srcFormulaRange.Sort(tempKeyColumn, Excel.XlSortOrder.xlAscending, Type.Missing, Type.Missing,
                                    Excel.XlSortOrder.xlAscending, Type.Missing, Excel.XlSortOrder.xlAscending,
                                    Excel.XlYesNoGuess.xlNo, 1, true, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin,
                                    Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);

                Marshal.ReleaseComObject(tempKeyColumn);
            }

            /// <summary>
            /// Only the modes whose search formula compares a row with both the row above and the
            /// row below need this. It writes boundary formulas into the first and last formula
            /// cells, where one of those neighbours is missing. The other three modes leave the
            /// range unchanged.
            /// </summary>
            public void SetFirsttCellFormula(ProgressValueArgs e, FindDataTypeSSR fdt, Excel.Range srcKeyColumn, Excel.Range srcRownumColumn, Excel.Range srcFormulaRange)
            {
                switch (fdt)
                {
                    case FindDataTypeSSR.fdsDuplicates:
                    case FindDataTypeSSR.fdsUniquesAnd1stOne:
                    case FindDataTypeSSR.fds1stOneOfDuplicates:
                        break;
                    case FindDataTypeSSR.fdsDuplicatesAnd1stOne:
                    case FindDataTypeSSR.fdsUniques:
                        {
                            Excel.Range firstFormulaCell;
                            int iR;
                            // Leading empty-value rows are skipped. With 3 such rows, iR is 4 and
                            // the first compared pair is rows 4 and 5. With none, iR is 1, which
                            // equals 0 + 1.
                            if (_actionProcess.ActionResult.EmptyValueRowsCount == 0)
                                iR = 1;
                            else
                                iR = _actionProcess.ActionResult.EmptyValueRowsCount + 1;
							
							firstFormulaCell = srcFormulaRange.GetCells(iR, 1);
                            Excel.Range firstKeyColumn = srcKeyColumn.GetCells(iR, 1);
                            Excel.Range secondKeyColumn = srcKeyColumn.GetCells(iR + 1, 1);
                            Excel.Range rownumColumn = srcRownumColumn.GetCells(iR, 1);

                            // If the first key exactly equals the next key, the cell gets that
                            // row's rownum; otherwise it gets an empty string.
                            firstFormulaCell.set_FormulaR1C1(string.Format("=IF(EXACT({0},{1}),{2},\"\")", firstKeyColumn.AddressR1C1(false, false, false, firstFormulaCell), secondKeyColumn.AddressR1C1(false, false, false, firstFormulaCell), rownumColumn.AddressR1C1(false, false, false, firstFormulaCell)));

                            Marshal.ReleaseComObject(firstKeyColumn);
                            Marshal.ReleaseComObject(secondKeyColumn);
                            Marshal.ReleaseComObject(rownumColumn);

                            if (_actionProcess.Options.QuickForm)
                            {
                                if (_actionProcess.CancelProcessing())
                                    return;
                            }
                            else if (e.Cancel)
                                return;

                            // Replaces the formula with its own computed value so the cell holds a
                            // constant.
                            firstFormulaCell.set_Value(Type.Missing, ObroVik.AddIns.XL.CellValue.GetValue(firstFormulaCell));

                            // An error result, such as from an invalid neighbour reference, is
                            // cleared and treated as no match.
                            if (firstFormulaCell.GetSpecialCellsValueType() == Excel.XlSpecialCellsValue.xlErrors)
                                firstFormulaCell.ClearContents();

							
                            // The last row is compared only with the row above it, the mirror of
                            // the first-row case.
                            iR = srcFormulaRange.RowsCount();

                            Excel.Range lastFormulaCell = srcFormulaRange.GetCells(iR, 1);
                            Excel.Range lastKeyColumn = srcKeyColumn.GetCells(iR, 1);
                            Excel.Range penultKeyColumn = srcKeyColumn.GetCells(iR - 1, 1);
                            rownumColumn = srcRownumColumn.GetCells(iR, 1);

                            // Same pattern as the first cell, with the penultimate key as the
                            // neighbour.
                            lastFormulaCell.set_FormulaR1C1(string.Format("=IF(EXACT({0},{1}),{2},\"\")", lastKeyColumn.AddressR1C1(false, false, false, lastFormulaCell), penultKeyColumn.AddressR1C1(false, false, false, lastFormulaCell), rownumColumn.AddressR1C1(false, false, false, lastFormulaCell)));

                            Marshal.ReleaseComObject(lastKeyColumn);
                            Marshal.ReleaseComObject(penultKeyColumn);
                            Marshal.ReleaseComObject(rownumColumn);

                            if (_actionProcess.Options.QuickForm)
                            {
                                if (_actionProcess.CancelProcessing())
                                    return;
                            }
                            else if (e.Cancel)
                                return;

                            lastFormulaCell.set_Value(Type.Missing, ObroVik.AddIns.XL.CellValue.GetValue(lastFormulaCell));

                            if (lastFormulaCell.GetSpecialCellsValueType() == Excel.XlSpecialCellsValue.xlErrors)
                                lastFormulaCell.ClearContents();
                        }
                        break;
                }
            }

            /// <summary>
            /// Builds the per-row R1C1 search formula for the chosen mode, relative to formulaCell.
            /// In every mode a matching row shows its rownum value and a non-matching row shows an
            /// empty string. Unknown modes get an empty formula.
            /// </summary>
            public void SetStrSearchFormula(FindDataTypeSSR fdt, out string sSearchFormula, Excel.Range srcKeyColumn, Excel.Range srcRownumColumn, Excel.Range formulaCell, int formulaRowNum, int columnDelta)
            {
                string sThisKeyColumn = srcKeyColumn.GetCells(formulaRowNum, 1).AddressR1C1(false, false, false, formulaCell);
                // These OFFSET expressions point one row down and one row up from the current key.
                // The format string has no placeholder for columnDelta, so it does not appear in
                // the formula text.
                string sDashAboveKeyColumn = string.Format("OFFSET({0},1,0)", sThisKeyColumn, columnDelta);
                string sDashBelowKeyColumn = string.Format("OFFSET({0},-1,0)", sThisKeyColumn, columnDelta);

                switch (fdt)
                {
                    case FindDataTypeSSR.fdsDuplicates:
                        {
                            Excel.Range keyColumn = srcKeyColumn.GetCells(formulaRowNum, 1);
                            Excel.Range rownumColumn = srcRownumColumn.GetCells(formulaRowNum, 1);
                            // EXACT is case-sensitive. With keys in sorted order, each row equal
                            // to the row above is marked, which is every repeat after the first.
                            // An error, such as an OFFSET before the sheet's first row, gives an
                            // empty string.
                            sSearchFormula = string.Format("=IFERROR(IF(EXACT({0},{1}),{2},\"\"),\"\")", keyColumn.AddressR1C1(false, false, false, formulaCell), sDashBelowKeyColumn, rownumColumn.AddressR1C1(false, false, false, formulaCell));
                        }
                        break;
                    case FindDataTypeSSR.fds1stOneOfDuplicates:
                        {
                            Excel.Range keyColumn = srcKeyColumn.GetCells(formulaRowNum, 1);
                            Excel.Range rownumColumn = srcRownumColumn.GetCells(formulaRowNum, 1);
                            // Marks the first row of each run of equal keys: it must equal the row
                            // below and differ from the row above. 1048576 is the worksheet's last
                            // row, where there is no row below. Example with keys a, a, b: row 1
                            // is marked; row 2 is not, because b differs; row 3 is not. Any error
                            // yields the rownum.
                            sSearchFormula = string.Format("=IFERROR(IF(AND(IF(ROW({0})<1048576,EXACT({0},{1}),FALSE),IF(ROW({0})>1,NOT(EXACT({0},{2})),TRUE)),{3},\"\"),{3})", keyColumn.AddressR1C1(false, false, false, formulaCell), sDashAboveKeyColumn, sDashBelowKeyColumn, rownumColumn.AddressR1C1(false, false, false, formulaCell));
                        }
                        break;
                    case FindDataTypeSSR.fdsUniquesAnd1stOne:
                        {
                            Excel.Range keyColumn = srcKeyColumn.GetCells(formulaRowNum, 1);
                            Excel.Range rownumColumn = srcRownumColumn.GetCells(formulaRowNum, 1);
                            // Same formula as fdsDuplicates, so the repeats are marked and the
                            // unmarked rows are the uniques plus the first of each run.
                            sSearchFormula = string.Format("=IFERROR(IF(EXACT({0},{1}),{2},\"\"),\"\")", keyColumn.AddressR1C1(false, false, false, formulaCell), sDashBelowKeyColumn, rownumColumn.AddressR1C1(false, false, false, formulaCell));
                        }
                        break;
                    case FindDataTypeSSR.fdsDuplicatesAnd1stOne:
                        {
                            Excel.Range keyColumn = srcKeyColumn.GetCells(formulaRowNum, 1);
                            Excel.Range keyColumnAbove = srcKeyColumn.GetCells(formulaRowNum - 1, 1);
                            Excel.Range keyColumnBelow = srcKeyColumn.GetCells(formulaRowNum + 1, 1);
                            Excel.Range rownumColumn = srcRownumColumn.GetCells(formulaRowNum, 1);
                            // Marks every row that equals the row above or the row below, which
                            // covers all members of runs longer than one. SetFirsttCellFormula
                            // handles the two edge rows.
                            sSearchFormula = string.Format("=IF(EXACT({0},{1}),{3},IF(EXACT({0},{2}),{3},\"\"))", keyColumn.AddressR1C1(false, false, false, formulaCell), keyColumnAbove.AddressR1C1(false, false, false, formulaCell), keyColumnBelow.AddressR1C1(false, false, false, formulaCell), rownumColumn.AddressR1C1(false, false, false, formulaCell));
                        }
                        break;
                    case FindDataTypeSSR.fdsUniques:
                        {
                            Excel.Range keyColumn = srcKeyColumn.GetCells(formulaRowNum, 1);
                            Excel.Range keyColumnAbove = srcKeyColumn.GetCells(formulaRowNum - 1, 1);
                            Excel.Range keyColumnBelow = srcKeyColumn.GetCells(formulaRowNum + 1, 1);
                            Excel.Range rownumColumn = srcRownumColumn.GetCells(formulaRowNum, 1);
                            // Same formula as fdsDuplicatesAnd1stOne; the unique rows are the ones
                            // left unmarked.
                            sSearchFormula = string.Format("=IF(EXACT({0},{1}),{3},IF(EXACT({0},{2}),{3},\"\"))", keyColumn.AddressR1C1(false, false, false, formulaCell), keyColumnAbove.AddressR1C1(false, false, false, formulaCell), keyColumnBelow.AddressR1C1(false, false, false, formulaCell), rownumColumn.AddressR1C1(false, false, false, formulaCell));
                        }
                        break;
                    default:
                        sSearchFormula = string.Empty;
                        break;
                }
            }

            /// <summary>
            /// Sets tempRange to the formula range minus the leading empty-value rows and
            /// offset_rows more rows. For example, 100 rows with 3 empty and offset 1 give 96 rows
            /// starting at row 5. When the empty rows fill the whole range, tempRange becomes null.
            /// </summary>
            public void SetTempRange(ref Excel.Range tempRange, Excel.Range srcFormulaRange, int offset_rows)
            {
                if (_actionProcess.ActionResult.EmptyValueRowsCount < srcFormulaRange.RowsCount())
                {
                    Excel.Range tempResize = srcFormulaRange.get_Resize(srcFormulaRange.RowsCount() - _actionProcess.ActionResult.EmptyValueRowsCount - offset_rows, Type.Missing);
                    tempRange = tempResize.get_Offset(_actionProcess.ActionResult.EmptyValueRowsCount + offset_rows, 0);
                    Marshal.ReleaseComObject(tempResize);
                }
                else
                    tempRange = null;
            }

            /// <summary>
            /// Writes sSearchFormula into tempRange block by block, optionally clears error
            /// results, converts each block to constants and advances progress once per block.
            /// </summary>
            public void SetSearchFormula(ProgressValueArgs e, Excel.Range tempRange, string sSearchFormula, bool clearErrorsToMarkUniqueCells)
            {
                // MAX_BLOCK_ROWS_COUNT sets the block size for both writing and progress updates.
                adxExcelRowBlocks rowsBlocks = new adxExcelRowBlocks(tempRange, MAX_BLOCK_ROWS_COUNT);
                Excel.Range item = null;
                Excel.Range errorsCells = null;

                for (int i = rowsBlocks.LowerBound; i <= rowsBlocks.UpperBound; i++)
                {
                    item = rowsBlocks[i];

                    item.set_FormulaR1C1(sSearchFormula);

                    if (_actionProcess.Options.QuickForm)
                    {
                        if (_actionProcess.CancelProcessing())
                            return;
                    }
                    else if (e.Cancel)
                        return;

                    if (clearErrorsToMarkUniqueCells)
                    {
                        // Selects formula cells whose value is an error; clearing them leaves
                        // those rows unmarked.
                        errorsCells = adxRangeUtils.SpecialCells(item, Excel.XlCellType.xlCellTypeFormulas, Excel.XlSpecialCellsValue.xlErrors);

                        if (_actionProcess.Options.QuickForm)
                        {
                            if (_actionProcess.CancelProcessing())
                                return;
                        }
                        else if (e.Cancel)
                            return;

                        // The code checks for null, so a block with no error cells skips the
                        // clearing.
                        if (errorsCells != null)
                        {
                            Excel.Range cls = errorsCells.Cells;
                            cls.ClearContents();

                            Marshal.ReleaseComObject(cls);
                        }
                    }

                    if (_actionProcess.Options.QuickForm)
                    {
                        if (_actionProcess.CancelProcessing())
                            return;
                    }
                    else if (e.Cancel)
                        return;

                    // Turns the computed rownum values into constants before the block is
                    // released.
                    ActionProcess.RangeValueToConst(item, adxRangeUtils.ConstConversionType.NumbersToText);

                    if (_actionProcess.Options.QuickForm)
                    {
                        if (_actionProcess.CancelProcessing())
                            return;
                    }
                    else if (e.Cancel)
                        return;

                    if (clearErrorsToMarkUniqueCells)
                    {
                        adxUtils.ReleaseComObject(errorsCells);
                        errorsCells = null;
                    }

                    adxUtils.ReleaseComObject(item);
                    item = null;

                    // Progress moves once per block. e.Cancel is checked afterwards even in
                    // quick-form mode.
                    e.UpdatePosition();

                    if (e.Cancel)
                        return;
                }
            }

            /// <summary>
            /// Checks the source range and its options, runs the search on a progress form, then
            /// decides whether to restore the workbook's saved state. cancelByUser is set on
            /// validation aborts and errorMsg is reset, so both reflect only this run.
            /// </summary>
            public void Run()
            {
                Excel.Range srcRange = null;

                errorMsg = string.Empty;
                cancelByUser = false;

                try
                {
                    // Outside find-duplicates mode, the move and delete actions are refused with a
                    // warning before any work starts.
                    if (!_actionProcess.Options.FindDuplicatesMode)
                    {
                        if (_actionProcess.Options.ProcessAction == ProcessAction.daMove)
                        {
                            Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, messages.msgErrorMoveUniques, AddinManager.CaptionProductNameShort);
                            return;
                        }
                        if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete)
                        {
                            Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, messages.msgErrorDeleteUniques, AddinManager.CaptionProductNameShort);
                            return;
                        }
                    }

                    // A scenario overrides the current options, the source workbook and sheet, and
                    // the key columns.
                    if (scenario != null)
                    {
                        _actionProcess.Options.FindDataTypeSSR = scenario.Options.HowToFindDuplicates;
                        _actionProcess.Options.BackupChecked = scenario.Options.BackupSheet;
                        _actionProcess.Options.CaseSensitiveMatch = scenario.Options.CaseSensitiveMatch;
                        _actionProcess.Options.SkipEmptyCells = scenario.Options.SkipEmptyCells;
                        _actionProcess.Options.IgnoreExtraSpaces = scenario.Options.IgnoreExtraSpaces;
                        _actionProcess.Options.ProcessAction = scenario.Options.Action;
                        _actionProcess.Options.Color = scenario.Options.HighlightColor;
                        _actionProcess.Options.CopyOption = scenario.Options.CopyMoveOption;

                        // A custom destination is applied only for copies to an existing
                        // worksheet, and only when a destination item exists.
                        if (_actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && _actionProcess.CopyDestRangeItem != null)
                            _actionProcess.CopyDestRangeItem.SelectedRange = new RangeWrapper(scenario.Options.CustomLocation);

						WorkbookInfo workbook = null;

                        // Uses the active workbook, or opens a workbook description from the
                        // scenario's file path.
                        if (scenario.UseCurrentWorkbook)
                            workbook = new WorkbookInfo((Excel._Workbook)adxExcelUtils.Application.excelApp.ActiveWorkbook);
                        else
                            workbook = new WorkbookInfo(scenario.Table.FilePath);
						
                        SheetInfo sheet = null;

                        if (scenario.UseCurrentWorksheet)
                        {
                            Excel.Worksheet ws = adxExcelUtils.Application.excelApp.ActiveSheet as Excel.Worksheet;
                            sheet = new SheetInfo(workbook, ws.Name, scenario.Table.Sheets[0].RangeAddress, scenario.Table.Sheets[0].HeaderRowsCount);

                            Marshal.ReleaseComObject(ws);
                        }
                        else
                        {
                            // Uses the first sheet entry of the scenario table, opening that
                            // worksheet by name.
                            sheet = new SheetInfo(workbook, scenario.Table.Sheets[0].Name, scenario.Table.Sheets[0].RangeAddress, scenario.Table.Sheets[0].HeaderRowsCount);
                            sheet.OpenWorksheet();
                        }

						workbook.Activate();

                        _actionProcess.SourceSSR.Item = sheet.SelectedRange;
                        // The stored range is expanded with the master range controller's select
                        // options before the columns are read.
                        _actionProcess.SourceSSR.Item.Expand(_actionProcess.Wizard.selectRangeControllerItemMaster.SelectOptions);
                        _actionProcess.SourceSSR.KeyColumns.Clear();

                        List<ColumnData> columns = _actionProcess.SourceSSR.Item.GetColumnsData(true);

                        // Key columns are matched by name. A name not found in the range still
                        // gets a ColumnData carrying the scenario's name and NumberInOrder index.
                        foreach (SettingsColumn scenarioColumn in scenario.DuplicateColumns)
                        {
                            ColumnData column = columns.Find(delegate(ColumnData c) { return c.Name == scenarioColumn.Name; });

                            if (column == null)
                            {
                                ColumnData colData = null;

                                colData = new ColumnData();
                                colData.Name = scenarioColumn.Name;
                                colData.Index = scenarioColumn.NumberInOrder;

                                _actionProcess.SourceSSR.KeyColumns.Add(colData);
                            }
                            else
                                _actionProcess.SourceSSR.KeyColumns.Add(column);
                        }
                    }

                    foreach (ColumnData colData in _actionProcess.SourceSSR.KeyColumns)
                    {
                        int count = 0;

                        try
                        {
                            // Counts error cells in the key column by evaluating an array
                            // expression. A failed evaluation counts as 0.
                            count = System.Convert.ToInt32(adxExcelUtils.Evaluate(string.Format("SUM(ISERROR({0})*1)", colData.FullAddress)));
                        }
                        catch (System.Exception)
                        {
                            count = 0;
                        }

                        // A key column holding any error value stops the run, with the column's
                        // name shown in the warning.
                        if (count > 0)
                        {
                            Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, string.Format(messages.msgColumnHasError, colData.Name), AddinManager.CaptionProductNameShort);
                            cancelByUser = true;
                            return;
                        }
                    }

                    srcRange = _actionProcess.SourceSSR.Item.GetDataRange();

                    // Hidden cells, merged cells and outlined rows each end the run with
                    // cancelByUser set.
                    if (ActionProcess.CheckIsHiddenCells(srcRange))
                    {
                        cancelByUser = true;
                        return;
                    }
					
                    if (LaunchConditions.Check(AddinImages.duplicate_remover_all_16_64, AddinManager.CaptionProductNameShort, LaunchConditions.lcKind.cotRangeContainsMergedCells, srcRange, LaunchConditions.MessageType.mtError) == LaunchConditions.CheckResult.crCancel)
                    {
                        Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, string.Format(messages.msgWarningRangeContainsMergedCells, AddinManager.CaptionProductNameShort), AddinManager.CaptionProductNameShort);
                        cancelByUser = true;
                        return;
                    }

                    if (srcRange.IsRowsOutlined())
                    {
                        Messages.ShowWarning(AddinImages.duplicate_remover_all_16_64, string.Format(messages.msgWarningRangeHasOutline, AddinManager.CaptionProductNameShort), AddinManager.CaptionProductNameShort);
                        cancelByUser = true;
                        return;
                    }

                    if (_actionProcess.Options.ProcessAction == ProcessAction.daDelete || _actionProcess.Options.ProcessAction == ProcessAction.daMove)
                    {
                        // Array formulas matter only when rows are deleted or moved. A cancel here
                        // returns without setting cancelByUser.
                        if (LaunchConditions.Check(AddinImages.duplicate_remover_all_16_64, AddinManager.CaptionProductNameShort, LaunchConditions.lcKind.cotRangeContainsArrayFormula, srcRange) == LaunchConditions.CheckResult.crCancel)
                            return;
                    }

                    // ResultRowsCount starts at 0; after the search it decides whether the saved
                    // state is restored.
                    _actionProcess.ActionResult.ResultRowsCount = 0;

                    // Stores the workbook's saved state so it can be put back when the source
                    // workbook is left unchanged.
                    _actionProcess.SourceSSR.SaveWorkbookSavedState();

                    Excel.Workbook srcWorkbook = null;
                    Excel.Worksheet srcWorksheet = null;

                    Excel.Workbook destWorkbook = null;
                    Excel.Worksheet destWorksheet = null;

                    try
                    {
                        if (_actionProcess.Options.QuickForm)
                        {
                            // Runs the search delegate on a progress form thread. Any result other
                            // than OK shows a cancel notice, with a different image in quick-form
                            // mode.
                            if (ProgressForm.DialogExecuteThread(search, true, null, AddinManager.CaptionProductNameShort) != DialogResult.OK)
                                Messages.ShowInformation(AddinImages.quick_dedupe_all_16_64, messages.msgCancelByUser, AddinManager.CaptionProductNameShort);
                        }
                        else
                        {
                            if (ProgressForm.DialogExecuteThread(search, true, null, AddinManager.CaptionProductNameShort) != DialogResult.OK)
                                Messages.ShowInformation(AddinImages.duplicate_remover_all_16_64, messages.msgCancelByUser, AddinManager.CaptionProductNameShort);
                        }
                    }
                    finally
                    {
                        try
                        {
                            // Runs in the finally block, so the restore decision is made even when
                            // the search throws or is cancelled.
                            srcWorksheet = srcRange.Worksheet;
                            srcWorkbook = (Excel.Workbook)srcWorksheet.Parent;

                            if (_actionProcess.CopyDestRangeItem != null)
                            {
                                destWorksheet = _actionProcess.CopyDestRangeItem.SelectedRange.GetWorksheet();
                                destWorkbook = (Excel.Workbook)destWorksheet.Parent;
                            }
							
                            // Resets the worksheet's used range after the helper columns were
                            // written and converted.
                            srcWorksheet.ResetUsedRange();

                            // The saved state is restored when nothing was found, when rows were
                            // only selected, or when a copy went to a new workbook or to a
                            // worksheet in another workbook. In each of these cases the source
                            // workbook's data was not changed.
                            if (_actionProcess.ActionResult.ResultRowsCount == 0
                                || _actionProcess.Options.ProcessAction == ProcessAction.daSelect
                                || (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coNewWorkbook)
                                || (_actionProcess.Options.ProcessAction == ProcessAction.daCopy && _actionProcess.Options.CopyOption == CopyOption.coExistingWorksheet && !srcWorkbook.SameWorkbook(destWorkbook))
                                )
                                _actionProcess.SourceSSR.RestoreWorkbookSavedState();
                        }
                        finally
                        {
                            // The nested finally releases these COM references even if the restore
                            // step throws.
                            adxUtils.ReleaseComObject(srcWorkbook);
                            adxUtils.ReleaseComObject(srcWorksheet);

                            adxUtils.ReleaseComObject(destWorkbook);
                            adxUtils.ReleaseComObject(destWorksheet);
                        }
                    }
                }
                finally
                {
                    // srcRange is released on every exit path, including the early returns after
                    // validation.
                    if (srcRange != null)
                        Marshal.ReleaseComObject(srcRange);
					
                    srcRange = null;
                }
            }
        }

        private sealed partial class xs
        {
            public Excel.Range range;
            public ActionProcess dat;
            public System.Exception error;
            public Excel.Range sourceBaseRange;
            public Excel.Range firstSourceBaseRange;
            public Excel.Range secondSourceBaseRange;
        }
	}

	#endregion
}
