/*
 * Marks rows of the first source range by whether their compound key also occurs in the second
 * source range, using temporary helper columns inserted next to each data range. Search builds a
 * sorted, text-only key column beside the second range. It then fills key text and a lookup result
 * beside the first range block by block and hands the result column to processResultRangeByBlocks.
 * Blocks for which calculateMaxValueLength exceeds 255 go through processBigData, which uses
 * Range.Find instead of VLOOKUP and writes marker values as one array. Each column insert or
 * delete is reported to both source controllers through UpdateInfoIfRangeIsMoved, and
 * search_Result finally adds header rows to the result ranges and selects them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Forms;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XLDupRemover.Localization;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    internal sealed partial class ActionProcess
    {
        private partial class ActionProcessCTR
        {
            /// <summary>
            /// The outer finally runs on success, on every early return after a cancel or an empty
            /// second range, and on exceptions. So helper column deletion, COM release,
            /// search_Result and the cancelByUser update happen on all these paths. Exceptions are
            /// not rethrown: they are logged and turned into errorMsg.
            /// </summary>
            private void Search(ProgressValueArgs e)
            {
                // xlNewColB and xlNewCol2 refer to the one-column helper beside the second range.
                // xlNewColE spans the two helper columns beside the first range: xlFormulaCol
                // receives first-source key text, and xlFormulaCol2 receives the lookup result for
                // the same row.
                Excel.Range xlNewCol1 = null;
                Excel.Range xlNewCol2 = null;
                Excel.Range xlFormulaCol2 = null;
                String sFormula1 = string.Empty;
                String sFormula2 = string.Empty;
                String sFormula3 = string.Empty;
                Excel.Range xlNewColB = null;
                Excel.Range xlNewColE = null;
                Excel.Range xlMatchCol = null;
                Excel.Range xlFormulaCol = null;
                Excel.Range xlBlock = null;

                // Captured before each bulk write phase and restored in that phase's finally, so
                // Excel's alert setting survives cancellation and exceptions.
                bool prevDisplayAlerts = true;
                

                Excel.Range xlCol = null;
                Excel.Range xlDstCol = null;
                Excel.Range xlRdg1 = null;
                Excel.Range xlRdg2 = null;
                
                Excel.Worksheet ws1 = null;
                Excel.Worksheet ws2 = null;

                try
                {
                    // These address ranges are passed, together with the number of shifted
                    // columns, to UpdateInfoIfRangeIsMoved after each insert and delete below.
                    xlCol = RangeWrapper.GetRangeByAddress(_actionProcess.FirstSourceCTR.Item.FullAddress);
                    xlDstCol = RangeWrapper.GetRangeByAddress(_actionProcess.SecondSourceCTR.Item.FullAddress);

                    xlRdg1 = _actionProcess.FirstSourceCTR.Item.GetDataRange();
                    xlRdg2 = _actionProcess.SecondSourceCTR.Item.GetDataRange();

                    ws1 = xlRdg1.Worksheet;
                    ws2 = xlRdg2.Worksheet;

                    adxExcelRowBlocks xlRgsConc1 = new adxExcelRowBlocks(xlRdg1, MAX_BLOCK_ROWS_COUNT);
                    adxExcelRowBlocks xlRgsConc2 = new adxExcelRowBlocks(xlRdg2, MAX_BLOCK_ROWS_COUNT);
                    // One progress step per row block of each source plus four more; for example,
                    // 2 blocks in the first source and 3 in the second give 2 + 3 + 3 + 1 = 9.
                    e.MaxValue = xlRgsConc1.Count + xlRgsConc2.Count + 3 + 1;

                    // Every row of both data ranges is unhidden before helper columns are inserted
                    // and filled.
                    Excel.Range xlRow = xlRdg1.EntireRow;
                    xlRow.Hidden = false;
                    Marshal.ReleaseComObject(xlRow);
                    xlRow = xlRdg2.EntireRow;
                    xlRow.Hidden = false;
                    Marshal.ReleaseComObject(xlRow);

                    try
                    {
                        Excel.Range xlColumns = null;
                        Excel.Range xlEntireCol = null;
                        Excel.Range xlTmpCol = null;
                        Excel.Range xlNewColumn = null;
                        Excel.Range xlIRange1 = null;
                        Excel.Range xlIRange2 = null;

                        try
                        {
                            // The second worksheet is activated before inserting. The helper goes
                            // at relative column ColumnsCount + 1, so a 4-column range gets its
                            // helper as its fifth column.
                            adxWorksheetUtils.Activate(ws2);
                            xlColumns = xlRdg2.Columns;
                            xlTmpCol = xlColumns[adxRangeUtils.ColumnsCount(xlRdg2) + 1,
                                                                  System.Type.Missing] as Excel.Range;
                            adxUtils.ReleaseComObject(xlColumns);
                            xlEntireCol = xlTmpCol.EntireColumn;
                            xlNewColumn = adxWorksheetUtils.InsertEntireColumns(xlEntireCol, 1);
                            // The insert shifts cells to the right of the new column, so both
                            // sources are told about a one-column shift.
                            _actionProcess.FirstSourceCTR.UpdateInfoIfRangeIsMoved(xlCol, 1);
                            _actionProcess.SecondSourceCTR.UpdateInfoIfRangeIsMoved(xlDstCol, 1);
                            xlIRange1 = xlRdg2.EntireRow;
                            xlIRange2 = xlNewColumn.EntireColumn;
                            // Intersecting the data rows with the new column limits the helper to
                            // exactly the rows of the second range.
                            xlNewColB = adxExcelUtils.Application.Intersect(xlIRange1, xlIRange2);
                            // A 1 is written into the helper here; the finally block below writes
                            // an empty string to the same cell and clears the column.
                            adxRangeUtils.SetCellValue(xlNewColB, 1, adxRangeUtils.ColumnsCount(xlNewColB), 1);
                            xlNewCol1 = xlNewColB;
                            Excel.Range xlEnt1 = xlNewCol1.Columns;
                            xlNewCol2 = xlEnt1[1, System.Type.Missing] as Excel.Range;
                            adxUtils.ReleaseComObject(xlEnt1);

                        }
                        catch (Exception ex)
                        {
                            AddinManager.Logger.AddException("Search() 1", ex);
                            // Any failure while inserting becomes a warning naming the second
                            // worksheet; the exception details go only to the log.
                            throw new EAdxExcelAddinWarning(string.Format(messages.msgErrorCannotInsertColumns, AddinManager.CaptionProductNameShort, ws2.Name));
                        }
                        finally
                        {
                            adxUtils.ReleaseComObject(xlTmpCol);
                            adxUtils.ReleaseComObject(xlNewColumn);
                            adxUtils.ReleaseComObject(xlIRange1);
                            adxUtils.ReleaseComObject(xlIRange2);
                            adxUtils.ReleaseComObject(xlEntireCol);
                        }

                        Excel.Range xlColumns2 = null;
                        Excel.Range xlEntireCol2 = null;
                        Excel.Range xlTmpCol2 = null;
                        Excel.Range xlNewColumn2 = null;
                        Excel.Range xlIRange13 = null;
                        Excel.Range xlIRange23 = null;
                        try
                        {
                            // The same steps follow on the first worksheet: an optional status
                            // column is inserted first, then two helper columns at the same spot.
                            adxWorksheetUtils.Activate(ws1);
                            xlColumns2 = xlRdg1.Columns;
                            xlTmpCol2 = xlColumns2[adxRangeUtils.ColumnsCount(xlRdg1) + 1,
                                                                  System.Type.Missing] as Excel.Range;
                            xlEntireCol2 = xlTmpCol2.EntireColumn;

                            if (_actionProcess.Options.IsAddStatusColumn)
                            {
                                // With IsAddStatusColumn set, the new column's cells on the data
                                // rows are kept in srcStatusColumn. That reference is not local to
                                // this method and is released in the outer finally. The cells are
                                // cleared of values and number format.
                                xlNewColumn2 = adxWorksheetUtils.InsertEntireColumns(xlEntireCol2, 1);
                                _actionProcess.FirstSourceCTR.UpdateInfoIfRangeIsMoved(xlCol, 1);
                                _actionProcess.SecondSourceCTR.UpdateInfoIfRangeIsMoved(xlDstCol, 1);
                                xlIRange13 = xlRdg1.EntireRow;
                                xlIRange23 = xlNewColumn2.EntireColumn;
                                srcStatusColumn = adxExcelUtils.Application.Intersect(xlIRange13, xlIRange23);
                                if (srcStatusColumn != null)
                                {
                                    srcStatusColumn.Clear();
                                    srcStatusColumn.NumberFormat = string.Empty;
                                }

                                // When the first range lies in an Excel table, the table is
                                // widened so the status column becomes part of it. The conditional
                                // adds 1 in every case reached here, because this branch only runs
                                // when IsAddStatusColumn is set.
                                if (adxRangeUtils.HasListObject(xlRdg1))
                                {
                                    object listObject = null;
                                    listObject = adxRangeUtils.GetListObject(xlRdg1);
                                    adxListObjectUtils.Resize(listObject,
                                                              adxListObjectUtils.GetListRowsCount(
                                                                  listObject),
                                                              adxListObjectUtils.GetListColumnsCount(
                                                                  listObject) + (_actionProcess.Options.IsAddStatusColumn ? 1 : 0));
                                    adxUtils.ReleaseComObject(listObject);
                                }
                            }

                            adxUtils.ReleaseComObject(xlNewColumn2);
                            // Two columns are inserted for the first source, and a shift of 2 is
                            // reported to both sources.
                            xlNewColumn2 = adxWorksheetUtils.InsertEntireColumns(xlEntireCol2, 2);
                            _actionProcess.FirstSourceCTR.UpdateInfoIfRangeIsMoved(xlCol, 2);
                            _actionProcess.SecondSourceCTR.UpdateInfoIfRangeIsMoved(xlDstCol, 2);
                            adxUtils.ReleaseComObject(xlIRange13);
                            adxUtils.ReleaseComObject(xlIRange23);
                            xlIRange13 = xlRdg1.EntireRow;
                            xlIRange23 = xlNewColumn2.EntireColumn;
                            xlNewColE = adxExcelUtils.Application.Intersect(xlIRange13, xlIRange23);
                            xlMatchCol = xlNewColE;
                            Excel.Range xlEnt2 = xlMatchCol.Columns;
                            // Column 1 of the pair receives key text, and column 2 receives the
                            // result for the same row.
                            xlFormulaCol = xlEnt2[1, System.Type.Missing] as Excel.Range;
                            xlFormulaCol2 = xlEnt2[2, System.Type.Missing] as Excel.Range;
                            adxUtils.ReleaseComObject(xlEnt2);
                        }
                        catch (Exception ex)
                        {
                            AddinManager.Logger.AddException("Search() 2", ex);
                            throw new EAdxExcelAddinWarning(string.Format(messages.msgErrorCannotInsertColumns, AddinManager.CaptionProductNameShort, ws1.Name));
                        }
                        finally
                        {
                            adxUtils.ReleaseComObject(xlColumns2);
                            adxUtils.ReleaseComObject(xlTmpCol2);
                            adxUtils.ReleaseComObject(xlEntireCol2);
                            adxUtils.ReleaseComObject(xlNewColumn2);
                            adxUtils.ReleaseComObject(xlIRange13);
                            adxUtils.ReleaseComObject(xlIRange23);
                        }
                    }
                    finally
                    {
                        // This finally runs right after insertion, before any data is written.
                        // Helper columns are narrowed to 0.1 width and stripped of content and
                        // formats, so later writes land in near-invisible, unformatted cells. It
                        // also runs when insertion failed, and the null checks skip helpers that
                        // were never created.
                        if (xlNewColB != null)
                        {
                            xlNewColB.ColumnWidth = 0.1f;
                            adxRangeUtils.SetCellValue(xlNewColB, 1, adxRangeUtils.ColumnsCount(xlNewColB),
                                                       string.Empty);
                            xlNewColB.Clear();
                            xlNewColB.NumberFormat = string.Empty;
                        }
                        if (xlNewColE != null)
                        {
                            xlNewColE.ColumnWidth = 0.1f;
                            adxRangeUtils.SetCellValue(xlNewColE, 1, adxRangeUtils.ColumnsCount(xlNewColE),
                                                       string.Empty);
                            xlNewColE.Clear();
                            xlNewColE.NumberFormat = string.Empty;
                        }
                    }
                    e.UpdatePosition();
                    if (e.Cancel) return;

                    // Builds an R1C1 formula that concatenates the second source's key columns
                    // into xlNewCol2, row by row.
                    sFormula1 = _actionProcess.CompoundKey_CreateConcatenationFormulaR1C1(xlRdg2, xlNewCol2, _actionProcess.SecondSourceCTR.KeyColumns);
                    prevDisplayAlerts = adxExcelUtils.Application.DisplayAlerts;
                    try
                    {
                        // Alerts stay off during bulk writes so Excel prompts cannot interrupt the
                        // loop.
                        adxExcelUtils.Application.DisplayAlerts = false;
                        adxExcelRowBlocks blocks = new adxExcelRowBlocks(xlNewCol2, MAX_BLOCK_ROWS_COUNT);
                        Excel.Range xlBlk = null;
                        // Each block of at most MAX_BLOCK_ROWS_COUNT rows gets the key formula, a
                        // text number format and a conversion of formula results to constant
                        // values, then ReplaceHyphenAndApostrophe. A cancel returns straight out
                        // and leaves cleanup to the outer finally.
                        for(int i = blocks.LowerBound; i <= blocks.UpperBound; ++i)
                        {
                            xlBlk = blocks[i];
                            adxRangeUtils.set_FormulaR1C1(xlBlk, sFormula1);
                            if (e.Cancel) return;
                            xlBlk.NumberFormat = "@";
                            RangeValueToConst(xlBlk, adxRangeUtils.ConstConversionType.xlRangeValueXMLSpreadsheet);
                            if (e.Cancel) return;
                            adxRangeUtils.ReplaceHyphenAndApostrophe(xlBlk);
                            if (e.Cancel) return;
                            adxUtils.ReleaseComObject(xlBlk);
                            
                            e.UpdatePosition();
                            if (e.Cancel) return;
                        }

                        
                    }
                    finally
                    {
                        adxExcelUtils.Application.DisplayAlerts = prevDisplayAlerts;
                    }

                    // An empty second range ends the search here; the outer finally still removes
                    // helper columns and runs search_Result.
                    if (adxRangeUtils.RowsCount(xlNewCol2) <= 0)
                    {
                        return;
                    }

                    // Only the helper column is sorted, ascending, without a header row and
                    // case-sensitively. This detaches it from the second range's row order, which
                    // is acceptable because it only serves as the VLOOKUP table. VLOOKUP with TRUE
                    // (approximate match) needs ascending order to give meaningful results.
                    if (adxRangeUtils.RowsCount(xlNewCol2) > 1)
                    {
                        Excel.Range xlCel = adxRangeUtils.GetCells(xlNewCol2, 1, 1);
                        xlNewCol2.Sort(xlCel,
                                                Excel.XlSortOrder.xlAscending, Type.Missing, System.Type.Missing,
                                                Excel.XlSortOrder.xlAscending, System.Type.Missing,
                                                Excel.XlSortOrder.xlAscending, Excel.XlYesNoGuess.xlNo, 1, true,
                                                Excel.XlSortOrientation.xlSortColumns,
                                                Excel.XlSortMethod.xlPinYin,
                                                Excel.XlSortDataOption.xlSortNormal,
                                                Excel.XlSortDataOption.xlSortNormal,
                                                Excel.XlSortDataOption.xlSortNormal);

                        Marshal.ReleaseComObject(xlCel);
                        xlCel = null;
                    }
                    e.UpdatePosition();
                    if (e.Cancel) return;

                    // The same concatenation, this time for the first source's key columns,
                    // targeting xlFormulaCol.
                    sFormula2 = _actionProcess.CompoundKey_CreateConcatenationFormulaR1C1(xlRdg1, xlFormulaCol, _actionProcess.FirstSourceCTR.KeyColumns);
                    // xlBlock is the first result cell. The key address is written relative to it,
                    // so the formula filled down xlFormulaCol2 reads the key on its own row, while
                    // the lookup column address is absolute.
                    xlBlock = adxRangeUtils.GetCells(xlFormulaCol2, 1, 1);

                    if(_actionProcess.Options.SkipEmptyCells)
                    {
                        Excel.Range xlTmp = adxRangeUtils.GetCells(xlFormulaCol, 1, 1);
                        // Approximate VLOOKUP returns the largest sorted key not above the lookup
                        // value, and the equality test turns that into an exact match. A match
                        // yields TRUE; otherwise ERROR.TYPE on a non-error gives #N/A, and ISERROR
                        // selects ROW(). Example: key "ab" in row 7 against sorted "aa","ac"
                        // returns "aa", which differs, so the cell gets 7. With SkipEmptyCells, a
                        // key whose length equals compoundKey_GetEmptyCellLength gets a single
                        // space instead.
                        sFormula3 = string.Format("=IF(LEN({0})={1}, \" \", IF(ISERROR(IF(VLOOKUP({0},{2},1,TRUE)={0},TRUE,ERROR.TYPE(7))),ROW(),TRUE))",
                            adxRangeUtils.AddressR1C1(xlTmp, false, false, false, xlBlock),
                            _actionProcess.compoundKey_GetEmptyCellLength(_actionProcess.FirstSourceCTR.KeyColumns),
                            adxRangeUtils.AddressR1C1(xlNewCol2, true, true, true, System.Type.Missing));
                        Marshal.ReleaseComObject(xlTmp);
                    }
                    else
                    {
                        Excel.Range xlTmp = adxRangeUtils.GetCells(xlFormulaCol, 1, 1);
                        // Same lookup without the length test, so a key of empty-key length is
                        // looked up like any other.
                        sFormula3 = string.Format("=IF(ISERROR(IF(VLOOKUP({0},{1},1,TRUE)={0},TRUE,ERROR.TYPE(7))),ROW(),TRUE)",
                            adxRangeUtils.AddressR1C1(xlTmp, false, false, false, xlBlock),
                            adxRangeUtils.AddressR1C1(xlNewCol2, true, true, true, System.Type.Missing));
                        Marshal.ReleaseComObject(xlTmp);
                    }
                    adxUtils.ReleaseComObject(xlBlock);
                    xlBlock = null;
                    
                    // Restored in the finally below, also when processResultRangeByBlocks throws.
                    prevDisplayAlerts = adxExcelUtils.Application.DisplayAlerts;
                    try
                    {
                        adxExcelUtils.Application.DisplayAlerts = false;

                        Excel.Range xlBlk = null;
                        Excel.Range xlDuplicatesRowNumbersBlock = null;

                        // For each first-source block, the key text is written first, then the
                        // result cells on the same rows are filled. Excel lookup functions fail on
                        // lookup values longer than 255 characters, so such blocks go to
                        // processBigData, which writes markers instead of formula results.
                        adxExcelRowBlocks blocks = new adxExcelRowBlocks(xlFormulaCol, MAX_BLOCK_ROWS_COUNT);
                        for(int i = blocks.LowerBound; i <= blocks.UpperBound; ++i)
                        {
                            xlBlk = blocks[i];
                            adxRangeUtils.set_FormulaR1C1(xlBlk, sFormula2);
                            if (e.Cancel) return;
                            xlBlk.NumberFormat = "@";
                            RangeValueToConst(xlBlk, adxRangeUtils.ConstConversionType.xlRangeValueXMLSpreadsheet);
                            if (e.Cancel) return;
                            adxRangeUtils.ReplaceHyphenAndApostrophe(xlBlk);
                            if (e.Cancel) return;
                            // The result cells in xlFormulaCol2 that share rows with the current
                            // key block.
                            xlDuplicatesRowNumbersBlock = adxExcelUtils.Application.Intersect(xlFormulaCol2, xlBlk.EntireRow);

                            if (_actionProcess.calculateMaxValueLength(xlBlk) <= 255)
                            {
                                adxRangeUtils.set_FormulaR1C1(xlDuplicatesRowNumbersBlock, sFormula3);
                                if (e.Cancel) return;
                                RangeValueToConst(xlDuplicatesRowNumbersBlock, adxRangeUtils.ConstConversionType.xlRangeValueXMLSpreadsheet);
                                if (e.Cancel) return;
                                // On the formula path the whole block is counted at once;
                                // processBigData counts row by row instead.
                                _actionProcess.ProcessedRowsCount += adxRangeUtils.RowsCount(xlBlk);
                            }
                            else
                            {
                                processBigData(e, xlBlk, xlDuplicatesRowNumbersBlock, xlNewCol2);
                                if (e.Cancel) return;
                            }
                            adxUtils.ReleaseComObject(xlBlk);
                            xlBlk = null;
                            
                            adxUtils.ReleaseComObject(xlDuplicatesRowNumbersBlock);
                            xlDuplicatesRowNumbersBlock = null;

                            // DoProcessRows and the progress step run after every block, whichever
                            // path it took.
                            _actionProcess.DoProcessRows();
                            e.UpdatePosition();
                            if (e.Cancel) return;
                        }

                        // The result count is reset before processResultRangeByBlocks receives the
                        // first source, the second data range and the result column.
                        _actionProcess.ActionResult.ResultRowsCount = 0;
                        processResultRangeByBlocks(e, _actionProcess.FirstSourceCTR, xlRdg2, xlFormulaCol2);
                    }
                    finally
                    {
                        adxExcelUtils.Application.DisplayAlerts = prevDisplayAlerts;
                    }
                    if (e.Cancel) return;

                    ExcelHelperLocal.GetCell(xlRdg1, 1, 1, (cell) => cell.Copy());
                    adxExcelUtils.Application.CutCopyMode = false;
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("Search()", ex);
                    // The message is wrapped at 100 characters and stored in errorMsg rather than
                    // rethrown.
                    errorMsg = Utils.TextWrap(ex.Message, 100);
                    try
                    {
                        // A hint about old file formats is appended unless both workbooks are in
                        // xlOpenXMLWorkbook or xlOpenXMLTemplateMacroEnabled format. The hint
                        // names the first book if it is in xlExcel8 format, otherwise the second.
                        // Failures while reading formats are swallowed, so the original message
                        // still stands.
                        Excel.XlFileFormat firstRangeFileFormat = adxRangeUtils.GetWorkbookFileFormat(xlRdg1);
                        Excel.XlFileFormat secondRangeFileFormat = adxRangeUtils.GetWorkbookFileFormat(xlRdg2);

                        bool bothInNewFormat = false;
                        if (firstRangeFileFormat == Excel.XlFileFormat.xlOpenXMLWorkbook || firstRangeFileFormat == Excel.XlFileFormat.xlOpenXMLTemplateMacroEnabled)
                        {
                            switch (secondRangeFileFormat)
                            {
                                case Excel.XlFileFormat.xlOpenXMLWorkbook:
                                case Excel.XlFileFormat.xlOpenXMLTemplateMacroEnabled:
                                    bothInNewFormat = true;
                                    break;
                            }
                        }
                        if (!bothInNewFormat)
                        {
                            errorMsg += (Environment.NewLine + Environment.NewLine +
                                string.Format(messages.msgPerhapsTheProblemIsInTheOldFormatOfTheWorkbook,
                                firstRangeFileFormat == Excel.XlFileFormat.xlExcel8 ? _actionProcess.FirstSourceCTR.Item.BookName : _actionProcess.SecondSourceCTR.Item.BookName,
                                firstRangeFileFormat, secondRangeFileFormat));
                        }
                    }
                    catch { }
                }
                finally
                {
                    // Helper columns are deleted with a left shift, and each deleted column count
                    // (1 beside the second range, 2 beside the first) is reported to both sources,
                    // mirroring the shifts reported on insertion.
                    int iColumnCount = adxRangeUtils.ColumnsCount(xlNewColB);
                    ExcelHelperLocal.DeleteColumns(xlNewColB, Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    _actionProcess.FirstSourceCTR.UpdateInfoIfRangeIsMoved(xlCol, iColumnCount);
                    _actionProcess.SecondSourceCTR.UpdateInfoIfRangeIsMoved(xlDstCol, iColumnCount);

                    iColumnCount = adxRangeUtils.ColumnsCount(xlNewColE);
                    ExcelHelperLocal.DeleteColumns(xlNewColE, Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    _actionProcess.FirstSourceCTR.UpdateInfoIfRangeIsMoved(xlCol, iColumnCount);
                    _actionProcess.SecondSourceCTR.UpdateInfoIfRangeIsMoved(xlDstCol, iColumnCount);
                    if (xlCol != null)
                    {
                        Marshal.ReleaseComObject(xlCol);
                    }
                    xlCol = null;
                    if (xlDstCol != null)
                    {
                        Marshal.ReleaseComObject(xlDstCol);
                    }
                    xlDstCol = null;
                    if (xlRdg1 != null)
                    {
                        Marshal.ReleaseComObject(xlRdg1);
                    }
                    xlRdg1 = null;
                    if (xlRdg2 != null)
                    {
                        Marshal.ReleaseComObject(xlRdg2);
                    }
                    xlRdg2 = null;
                    if (ws1 != null)
                    {
                        Marshal.ReleaseComObject(ws1);
                    }
                    ws1 = null;
                    if (ws2 != null)
                    {
                        Marshal.ReleaseComObject(ws2);
                    }
                    ws2 = null;
                    
                    // Only the COM reference is dropped here; the status column itself remains on
                    // the sheet.
                    adxUtils.ReleaseComObject(srcStatusColumn);
                    srcStatusColumn = null;

                    adxUtils.ReleaseComObject(xlNewColB);
                    xlNewColB = null;
                    adxUtils.ReleaseComObject(xlNewCol2);
                    xlNewCol2 = null;
                    adxUtils.ReleaseComObject(xlNewColE);
                    xlNewColE = null;
                    adxUtils.ReleaseComObject(xlNewCol1);
                    xlNewCol1 = null;
                    adxUtils.ReleaseComObject(xlFormulaCol);
                    xlFormulaCol = null;
                    adxUtils.ReleaseComObject(xlMatchCol);
                    xlMatchCol = null;
                    adxUtils.ReleaseComObject(xlFormulaCol2);
                    xlFormulaCol2 = null;

                    // search_Result runs on every exit path, including cancellation and errors,
                    // and cancelByUser records the final cancel state.
                    search_Result();
                    e.UpdatePosition();
                    cancelByUser = e.Cancel;
                }
                
            }

            /// <summary>
            /// Extends the result ranges with header rows and selects them. For every action except
            /// daSelect, the first source's header is joined to DataRange1, and the second source's
            /// header is joined to DataRange2 in every case. A union is made only when both header
            /// and data range are non-null, so a missing header or an empty result leaves that
            /// range unchanged.
            /// </summary>
            private void search_Result()
            {
                Excel.Range r1 = null; Excel.Range r2 = null;
                try
                {
                    ActionResult aResult = _actionProcess.ActionResult;
                    if (_actionProcess.Options.ProcessAction != ProcessAction.daSelect)
                    {
                        r1 = _actionProcess.FirstSourceCTR.Item.GetHeaderRange();
                        if (r1 != null && aResult.DataRange1 != null)
                        {
                            aResult.DataRange1 = adxExcelUtils.Application.Union(r1, aResult.DataRange1);
                        }
                    }

                    r2 = _actionProcess.SecondSourceCTR.Item.GetHeaderRange();
                    if (r2 != null && aResult.DataRange2 != null)
                    {
                        aResult.DataRange2 = adxExcelUtils.Application.Union(r2, aResult.DataRange2);
                    }
                    aResult.SelectRanges();
                    aResult.SelectDestinationRange();

                }
                finally
                {
                    if (r1 != null)
                        Marshal.ReleaseComObject(r1);
                    r1 = null;
                    if (r2 != null)
                        Marshal.ReleaseComObject(r2);
                    r2 = null;
                }
            }

            /// <summary>
            /// Normalizes a cell value for key comparison: null and any Int32 value become an empty
            /// string, and other values use ToString. In processBigData such keys therefore count
            /// as empty and keep the unique marker.
            /// </summary>
            private string cellValueToString(object cellValue)
            {
                if (cellValue == null || cellValue is int)
                    return string.Empty;
                return cellValue.ToString();
            }

            /// <summary>
            /// Marks one block of first-source keys without worksheet formulas. keyColumnBlock
            /// holds the concatenated keys, formulaRangeBlock the result cells on the same rows,
            /// and lookupColumn the sorted second-source keys. Each row gets UniqueRowsMarker,
            /// EmptyCellsMarker or DuplicateRowsMarker in an array that is written in one call at
            /// the end.
            /// </summary>
            private void processBigData(ProgressValueArgs e, Excel.Range keyColumnBlock, Excel.Range formulaRangeBlock, Excel.Range lookupColumn)
            {
                Excel.Range found = null;
                Excel.Range firstRow = null;
                bool needProcess = false;
                String s;
                int compoundKeyEmptyValue = 0;

                object[,] keyValueList = null;
                object[,] formulaRangeBlock_values = null;

                // Reading a single cell gives a scalar rather than an array, so a 1x1 array with
                // lower bounds 1 is built to match the 1-based arrays Excel returns for multi-cell
                // ranges.
                if (adxRangeUtils.CellsCount(keyColumnBlock) == 1)
                {
                    keyValueList = (object[,])Array.CreateInstance(typeof(Object), new int[] { 1, 1 }, new int[] { 1, 1 });
                    keyValueList[1, 1] = CellValue.GetCellValue(keyColumnBlock, 1, 1);
                }
                else
                {
                    keyValueList = (object[,])CellValue.GetValue(keyColumnBlock);//each row contains values of keycolumns
                }

                // The marker array copies the key array's dimensions and lower bounds so the same
                // indices address both.
                formulaRangeBlock_values = (object[,])Array.CreateInstance(typeof(Object), new int[] { keyValueList.GetLength(0), keyValueList.GetLength(1) }, 
                                                                                           new int[] { keyValueList.GetLowerBound(0), keyValueList.GetLowerBound(1) });

                // With SkipEmptyCells set, keys of exactly this length are treated as empty.
                compoundKeyEmptyValue = _actionProcess.compoundKey_GetEmptyCellLength(_actionProcess.FirstSourceCTR.KeyColumns);

                int iKeyL = keyValueList.GetLowerBound(0), jKeyL = keyValueList.GetLowerBound(1);
                for (int i = iKeyL; i <= keyValueList.GetUpperBound(0); ++i)
                {
                    needProcess = false;
                    try
                    {
                        // Each row starts as unique; if an exception occurs later in the row,
                        // whichever marker was already written stays.
                        formulaRangeBlock_values[i, jKeyL] = UniqueRowsMarker.Value;
                        s = cellValueToString(keyValueList[i, jKeyL]);
                        if (s == string.Empty)
                        {
                            formulaRangeBlock_values[i, jKeyL] = UniqueRowsMarker.Value;
                        }
                        else if(_actionProcess.Options.SkipEmptyCells && s.Length == compoundKeyEmptyValue)
                        {
                            formulaRangeBlock_values[i, jKeyL] = EmptyCellsMarker.Value;
                        }
                        else
                        {
                            // Range.Find rejects search strings over 255 characters, so longer
                            // keys search for their first 254 characters followed by a * wildcard.
                            // For example, a 300-character key searches for 254 characters plus *.
                            // The full-string check below rejects hits that share only the prefix.
                            if(s.Length > 255)
                            {
                                found = lookupColumn.Find(s.Substring(0, 254) + "*", System.Type.Missing,
                                Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlWhole, Excel.XlSearchOrder.xlByRows,
                                Excel.XlSearchDirection.xlNext, true, false);
                            }
                            else
                            {
                                // Find looks in formulas, matches whole cells and is
                                // case-sensitive, matching the case-sensitive sort of the lookup
                                // column.
                                found = lookupColumn.Find(keyValueList[i, jKeyL], System.Type.Missing,
                                Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlWhole, Excel.XlSearchOrder.xlByRows,
                                Excel.XlSearchDirection.xlNext, true, false);
                            }
                            
                            // Cancelling returns before the array is written, so this block's
                            // result cells keep their current content.
                            if (e.Cancel)
                                return;
                            if (found != null)
                            {
                                // A hit counts only if the found cell's string equals the full
                                // key. Otherwise FindNext walks further matches until one is
                                // equal, no match is returned, or the search wraps back to the
                                // first hit's row.
                                needProcess = (cellValueToString(CellValue.GetValue(found)) == s);
                                if (!needProcess)
                                {
                                    firstRow = found;
                                    do
                                    {
                                        Excel.Range cel = lookupColumn.FindNext(firstRow);
                                        // Intermediate hits are released, but the first hit is
                                        // kept because the loop condition compares against its
                                        // row.
                                        if (firstRow != found)
                                            adxUtils.ReleaseComObject(firstRow);
                                        firstRow = cel;
                                        if (e.Cancel)
                                            return;
                                        if (firstRow == null)
                                            break;
                                        needProcess = (cellValueToString(CellValue.GetValue(firstRow)) == s);
                                    }
                                    while (!needProcess && found.Row != firstRow.Row);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("ProcessBigData()", ex);
                        needProcess = false;
                    }
                    // Only a confirmed full match turns the row into a duplicate; otherwise the
                    // unique or empty marker stays.
                    if (needProcess)
                    {
                        formulaRangeBlock_values[i, jKeyL] = DuplicateRowsMarker.Value;
                    }
                    // Counting and DoProcessRows happen per row here, since a single block may
                    // need many Find calls.
                    _actionProcess.ProcessedRowsCount++;
                    _actionProcess.DoProcessRows();
                    if (e.Cancel) return;
                }

                // All markers go to the result cells in a single assignment, column by column
                // matching the key array.
                Excel.Range tgtRange = formulaRangeBlock.Cells;
                tgtRange.set_Value(System.Type.Missing, formulaRangeBlock_values);
                Marshal.ReleaseComObject(tgtRange);
            }
        }
    }
}
