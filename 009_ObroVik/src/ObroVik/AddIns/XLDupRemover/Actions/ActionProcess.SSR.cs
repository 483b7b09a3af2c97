/*
 * Finds duplicate or unique rows in one worksheet range by adding temporary helper columns beside
 * the data and filling them with key values, row ordinals and lookup formulas. search inserts an
 * optional status column and eight helper columns, then writes each row's concatenated key as a
 * constant and numbers the rows. It sorts the helper block by key and fills one formula column per
 * search type in that sorted order. The column for the chosen search type then drives Mark and
 * processResultRangeByBlocks. The outer finally deletes the helper columns whenever they were
 * created, including after cancel or error, and then selects the results. The fields
 * srcStatusColumn, errorMsg and cancelByUser carry state out of the method.
 */
namespace ObroVik.AddIns.XLDupRemover.Actions
{
	using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    using Microsoft.Office.Interop.Excel;

    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Templates;
	using ObroVik.AddIns.XL;
	using ObroVik.AddIns.XLDupRemover.Localization;

	/// <summary>
	/// Search in Single Range
	/// </summary>
	internal sealed partial class ActionProcess
	{
		private partial class ActionProcessSSR
		{
			#region methods

			/// <summary>
			/// search - Search in one range
			/// </summary>
			/// <param name="e"></param>
			private void search(ProgressValueArgs e)
			{
				// Stays 0 until the workbook format is read just before the first search formula
				// is written; the catch block treats 0 as no known format and adds no old-format
				// hint.
				XlFileFormat fileFormat = 0;

				Range sourceColKeys = null;
				Range sourceHelpCol1 = null;
				Range helpFormulaCol1 = null;
				Range helpFormulaCol2 = null;
				Range helpFormulaCol3 = null;
				Range helpFormulaCol4 = null;
				Range helpFormulaCol5 = null;
				Range helpCol1 = null;
				Range helpCol2 = null;
				Range helpCol3 = null;
				Range helpCol4 = null;
				Range helpCol5 = null;
				Range helpCol6 = null;
				Range helpCell1 = null;
				Range helpCell2 = null;
				Range helpCell3 = null;
				Range helpCell4 = null;
				Range helpCell5 = null;
				Range helpCell6 = null;

				// One-based row inside the helper columns where formula rows start:
				// EmptyValueRowsCount + 1 for the single-formula columns, and EmptyValueRowsCount
				// + 2 for the columns whose first cell gets its own formula.
				int firstDataCellRow = 0;
				string strFormula = "", strSearchFormula = "", strFormulaSearchOnce = "", strFormulaSearchFirstOnce = "";

				// Offsets passed to SetStrSearchFormula for the DuplicatesAnd1stOne and Uniques
				// formulas written from the second non-empty row on; every other call passes 0.
				int offsetFormula_2 = 2, offsetFormula_3 = 3;
				string strFormulaResult;

				Range searchRange = null;
                Range tempColumn = null;
                Range newSourceColumns2 = null;
                Range rngRange = null;
                Range workingDataRange = null;
                Range entireRow = null;
                Range sourceColumns = null;
                Range insertedColumns2 = null;
                Range range2temp = null;
                Range statusColumn = null;
                Range rngtemp = null;
                Range insertedColumn = null;
                Range messageRange = null;
                Range headerRange = null;
                try
                {
                    // Data rows, the whole item range (its first cell is copied at the end) and
                    // the header row; all three are released in the outer finally.
                    workingDataRange = _actionProcess.SourceSSR.Item.GetDataRange();
                    messageRange = _actionProcess.SourceSSR.Item.GetRange();
                    headerRange = _actionProcess.SourceSSR.Item.GetHeaderRange();

                    // This container is used here only to size the progress bar; the key-filling
                    // loop builds its own container over the key column.
                    var blocksContainer = new adxExcelRowBlocks(workingDataRange, MAX_BLOCK_ROWS_COUNT);
					
                    // Example: 3 blocks give 2 * 3 + 7 + 1 = 14 steps. The key-filling loop
                    // reports one step per block and this method reports five more with its own
                    // UpdatePosition calls; the rest are left to the helpers that receive e.
                    e.MaxValue = (2 * blocksContainer.Count) + 7 + 1;
					
					//set table settings
					entireRow = workingDataRange.EntireRow;
					// Every data row is made visible before any helper column is built or sorted.
					entireRow.Hidden = false;

                    try
					{
						// The data sheet is activated first, and the column just right of the data
						// becomes the insertion point for the status and helper columns.
						adxWorksheetUtils.Activate(workingDataRange.Worksheet);
						sourceColumns = workingDataRange.Columns;
						insertedColumn = sourceColumns[sourceColumns.Count + 1] as Range;
						tempColumn = insertedColumn.EntireColumn;

						// The status column is inserted first and cut to the data rows by
						// Intersect with entireRow. The result is kept in the srcStatusColumn
						// field so processResultRangeByBlocks can write into it and finally can
						// delete it when nothing was found.
						if (_actionProcess.Options.IsAddStatusColumn)
						{
							statusColumn = adxWorksheetUtils.InsertEntireColumns(tempColumn, 1);
							rngtemp = statusColumn.EntireColumn;
							srcStatusColumn = adxExcelUtils.Application.Intersect(entireRow, rngtemp);
							if (srcStatusColumn != null)
							{
								srcStatusColumn.Clear();
								srcStatusColumn.NumberFormat = string.Empty;
							}
							
							object thisListObject = null;
                            Range thisListObject_DataBodyRange = null;

                            try
                            {

                                // When the data sits in a table, the table is resized to its
                                // current data-body row count and one more column, so the new
                                // status column becomes part of it. The column count is read from
                                // the data body before the resize.
                                thisListObject = adxRangeUtils.GetListObject(workingDataRange);
                                if (thisListObject != null)
                                {
                                    thisListObject_DataBodyRange = adxListObjectUtils.Get_DataBodyRange(thisListObject);
                                    Range rngtemp1 = thisListObject_DataBodyRange.Columns;
                                    int _thisColCount = rngtemp1.Count;
                                    adxUtils.ReleaseComObject(rngtemp1);
                                    adxListObjectUtils.Resize(thisListObject, adxRangeUtils.RowsCount(thisListObject_DataBodyRange), _thisColCount + (_actionProcess.Options.IsAddStatusColumn ? 1 : 0));
                                }
                            }
                            finally
                            {
                                adxUtils.ReleaseComObject(thisListObject_DataBodyRange);
                                adxUtils.ReleaseComObject(thisListObject);
                            }
						}
						// Eight helper columns are inserted and cut to the data rows. Their order
						// is fixed: 1 row ordinal, 2 concatenated key, 3 result for the chosen
						// search type, and 4 to 8 results for Duplicates, DuplicatesAnd1stOne,
						// Uniques, UniquesAnd1stOne and 1stOneOfDuplicates.
						insertedColumns2 = adxWorksheetUtils.InsertEntireColumns(tempColumn, 8);
						range2temp = insertedColumns2.EntireColumn;
						newSourceColumns2 = adxExcelUtils.Application.Intersect(entireRow, range2temp);
                        // rngRange refers to the same eight-column block as newSourceColumns2 and
                        // is the block sorted by key below.
                        rngRange = newSourceColumns2;
                        var rngColumns = rngRange.Columns;
						searchRange = rngColumns[1] as Range;
						sourceColKeys = rngColumns[2] as Range;
						sourceHelpCol1 = rngColumns[3] as Range;
						helpFormulaCol1 = rngColumns[4] as Range;
						helpFormulaCol2 = rngColumns[5] as Range;
						helpFormulaCol3 = rngColumns[6] as Range;
						helpFormulaCol4 = rngColumns[7] as Range;
						helpFormulaCol5 = rngColumns[8] as Range;
						adxUtils.ReleaseComObject(rngColumns);

					}
					catch
					{
                        // Any failure while inserting or slicing columns becomes a warning that
                        // names the sheet; the inner finally still releases the temporary ranges
                        // and prepares the helper block.
                        Worksheet _ws = workingDataRange.Worksheet;
                        string _wsName = ((_Worksheet)_ws).Name;
                        Marshal.ReleaseComObject(_ws);
                        throw new EAdxExcelAddinWarning(String.Format(messages.msgErrorCannotInsertColumns, AddinManager.CaptionProductNameShort, _wsName));
					}
					finally
					{
                        adxUtils.ReleaseComObject(tempColumn);
                        tempColumn = null;

                        adxUtils.ReleaseComObject(entireRow);
                        entireRow = null;

                        adxUtils.ReleaseComObject(sourceColumns);
                        sourceColumns = null;

                        adxUtils.ReleaseComObject(insertedColumns2);
                        insertedColumns2 = null;

                        adxUtils.ReleaseComObject(range2temp);
                        range2temp = null;

                        adxUtils.ReleaseComObject(statusColumn);
                        statusColumn = null;

                        adxUtils.ReleaseComObject(rngtemp);
                        rngtemp = null;

                        adxUtils.ReleaseComObject(insertedColumn);
                        insertedColumn = null;

						//Note: must be clear after intersect ranges.
						if (newSourceColumns2 != null)
						{
							// The helper block is shrunk to a near-zero width and emptied of
							// values and number formats before any key or formula is written into
							// it.
							newSourceColumns2.ColumnWidth = 0.1f;
							Range newSourceColumns2Columns = newSourceColumns2.Columns;
							adxRangeUtils.SetCellValue(newSourceColumns2, 1, newSourceColumns2Columns.Count, string.Empty);
							adxUtils.ReleaseComObject(newSourceColumns2Columns);
							newSourceColumns2Columns = null;
							newSourceColumns2.Clear();
							newSourceColumns2.NumberFormat = string.Empty;
						}
					}
					
					e.UpdatePosition();
					if (e.Cancel)
					{
						return;
					}

					// Builds one R1C1 formula that concatenates the configured key columns of a
					// row; the same text is written into every key cell.
					strFormula = _actionProcess.CompoundKey_CreateConcatenationFormulaR1C1(workingDataRange, sourceColKeys, _actionProcess.SourceSSR.KeyColumns);
					
					// If the key column does not start on row 1, the cell just above it gets a new
					// GUID string, a value no real key should match. That cell lies inside an
					// inserted helper column, so it is deleted with it.
					Range blank1stCell = adxRangeUtils.GetCells(sourceColKeys, 1, 1);

					if (blank1stCell != null)
					{
						if (blank1stCell.Row > 1)
						{
							Range blank1stCellOffset = blank1stCell.get_Offset(-1, Type.Missing);
							if (blank1stCellOffset != null)
							{
								blank1stCellOffset.Value2 = System.Guid.NewGuid().ToString();
								Marshal.ReleaseComObject(blank1stCellOffset);
								blank1stCellOffset = null;
							}
						}
						Marshal.ReleaseComObject(blank1stCell);
						blank1stCell = null;
					}

					#region fill column for key columns using "=CONCATENATE"-formula
					// Excel alerts are turned off while key formulas are written and converted,
					// and the finally restores the saved setting even when a cancel returns early.
					bool displayAlerts = adxExcelUtils.Application.DisplayAlerts;
					adxExcelUtils.Application.DisplayAlerts = false;

                    var rowBlocks = new adxExcelRowBlocks(sourceColKeys, MAX_BLOCK_ROWS_COUNT);
                    Range myBlock = null;
					try
					{
					// For each block: write the key formula, check for cancel, replace the
					// formulas with their values, check again, then report one progress step.
					// QuickForm runs poll CancelProcessing instead of e.Cancel.
					for (int idx = rowBlocks.LowerBound; idx <= rowBlocks.UpperBound; idx++)
					{
						myBlock = rowBlocks[idx];
						adxRangeUtils.set_FormulaR1C1(myBlock, strFormula);

						if (_actionProcess.Options.QuickForm)
						{
							if (_actionProcess.CancelProcessing())
							{
								return;
							}
						}
						else
						{
							if (e.Cancel)
							{
								return;
							}
						}

                        // Freezing the keys as constants lets the sort below move fixed key values
                        // together with their row ordinals, rather than formulas that refer to the
                        // data rows.
                        ActionProcess.RangeValueToConst(myBlock, adxRangeUtils.ConstConversionType.Value);

						if (_actionProcess.Options.QuickForm)
						{
							if (_actionProcess.CancelProcessing())
							{
								return;
							}
						}
						else
						{
							if (e.Cancel)
							{
								return;
							}
						}

                        adxUtils.ReleaseComObject(myBlock);
                        myBlock = null;

						e.UpdatePosition();
						if (e.Cancel)
						{
							return;
						}
					}
					
					}
					finally
					{
						adxExcelUtils.Application.DisplayAlerts = displayAlerts;
					}
					#endregion

					#region fill column for search range
					//
					// How to fill the search range:
					// 1. First row: use value of "1" for value in range
					adxRangeUtils.SetCellValue(searchRange, 1, 1, 1);
					// 2. following rows: calculate formula - automatically via drag fill
					if (adxRangeUtils.RowsCount(searchRange) > 1 || adxRangeUtils.ColumnsCount(searchRange) > 1)
					{
						// AutoFill as a series turns the 1 written above into 1, 2, 3 and so on
						// down the column, giving each data row its original position.
						Range destinationSearchRange = searchRange.Cells;
                        Range source = destinationSearchRange[1, 1] as Range;
                        source.AutoFill(searchRange, XlAutoFillType.xlFillSeries);
                        Marshal.ReleaseComObject(destinationSearchRange);
                        Marshal.ReleaseComObject(source);
					}
					e.UpdatePosition();
					if (e.Cancel)
					{
						return;
					}
					#endregion

					#region check random sorted lists

					// Sorts only the eight helper columns, case-sensitively, by key, with ties
					// broken by row ordinal; the data itself does not move. Example: keys B, A, B
					// with ordinals 1, 2, 3 become A/2, B/1, B/3. Equal keys end up adjacent and
					// stay in their original order, and the ordinal column keeps the link to each
					// data row.
					if (!adxRangeUtils.IsSingleCellRange(rngRange) && adxRangeUtils.RowsCount(rngRange) > 1)
					{
                        Range _blank_1_1_ = adxRangeUtils.GetCells(sourceColKeys, 1, 1);
                        Range destinationSearchRange = searchRange.Cells;

                        rngRange.Sort(_blank_1_1_,
                                XlSortOrder.xlAscending, destinationSearchRange[1, 1],
                                  Type.Missing, XlSortOrder.xlAscending,
                                  Type.Missing, XlSortOrder.xlAscending,
                                  XlYesNoGuess.xlNo, 1, true, XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);

                        Marshal.ReleaseComObject(destinationSearchRange);
                        destinationSearchRange = null;

                        Marshal.ReleaseComObject(_blank_1_1_);
                        _blank_1_1_ = null;
					}

					#endregion

					e.UpdatePosition();
					if (e.Cancel)
					{
						return;
					}

					#region Compute count of empty values

					// Counts the empty key cells. The code treats that many rows at the top of the
					// sorted block as the empty-key rows, so every search formula starts below
					// them.
					_actionProcess.ActionResult.EmptyValueRowsCount = getIgnoreEmptyValuesCount(sourceColKeys);

					helpCol1 = null;
					if (_actionProcess.ActionResult.EmptyValueRowsCount > 0)
					{
						// Each of the six result columns is cut to the empty-key rows. In
						// find-duplicates mode those cells are cleared, so empty keys are not
						// reported; otherwise they receive the row ordinals copied from the top of
						// the search column.
						helpCol1 = sourceHelpCol1.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing);
						helpCol2 = helpFormulaCol1.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing);
						helpCol3 = helpFormulaCol2.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing);
						helpCol4 = helpFormulaCol3.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing);
						helpCol5 = helpFormulaCol4.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing);
						helpCol6 = helpFormulaCol5.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing);

						if (_actionProcess.Options.FindDuplicatesMode)
						{
							ClearEmptyValues(helpCol1);
							ClearEmptyValues(helpCol2);
							ClearEmptyValues(helpCol3);
							ClearEmptyValues(helpCol4);
							ClearEmptyValues(helpCol5);
							ClearEmptyValues(helpCol6);
						}
						else
						{
							SetEmptyValues(searchRange, helpCol1);
							SetEmptyValues(searchRange, helpCol2);
							SetEmptyValues(searchRange, helpCol3);
							SetEmptyValues(searchRange, helpCol4);
							SetEmptyValues(searchRange, helpCol5);
							SetEmptyValues(searchRange, helpCol6);
						}
					}
					#endregion

					// ---------------------------------------------------------------------
					// set search formulas
					// ---------------------------------------------------------------------

					firstDataCellRow = _actionProcess.ActionResult.EmptyValueRowsCount + 1;

					// The Duplicates, UniquesAnd1stOne and 1stOneOfDuplicates columns each get a
					// single formula fill starting at firstDataCellRow, built against that
					// column's first formula cell. Example: 2 empty keys put the first formula row
					// at 3.
					SetTempRange(ref helpCol1, sourceHelpCol1, 0);
					SetTempRange(ref helpCol2, helpFormulaCol1, 0);
					SetTempRange(ref helpCol5, helpFormulaCol4, 0);
					SetTempRange(ref helpCol6, helpFormulaCol5, 0);

					helpCell1 = adxRangeUtils.GetCells(sourceHelpCol1, firstDataCellRow, 1);
					helpCell2 = adxRangeUtils.GetCells(helpFormulaCol1, firstDataCellRow, 1);
					helpCell5 = adxRangeUtils.GetCells(helpFormulaCol4, firstDataCellRow, 1);
					helpCell6 = adxRangeUtils.GetCells(helpFormulaCol5, firstDataCellRow, 1);

                    SetStrSearchFormula(FindDataTypeSSR.fdsDuplicates, out strFormulaSearchOnce, sourceColKeys, searchRange, helpCell2, firstDataCellRow, 0);
					SetStrSearchFormula(FindDataTypeSSR.fdsUniquesAnd1stOne, out strFormulaSearchFirstOnce, sourceColKeys, searchRange, helpCell5, firstDataCellRow, 0);
					SetStrSearchFormula(FindDataTypeSSR.fds1stOneOfDuplicates, out strFormulaResult, sourceColKeys, searchRange, helpCell6, firstDataCellRow, 0);

					// The file format is read before each formula fill, so an error raised during
					// a fill can add the old-format hint in the catch block.
					fileFormat = adxRangeUtils.GetWorkbookFileFormat(helpCol2);

					SetSearchFormula(e, helpCol2, strFormulaSearchOnce, false);

					fileFormat = adxRangeUtils.GetWorkbookFileFormat(helpCol5);

					SetSearchFormula(e, helpCol5, strFormulaSearchFirstOnce, false);

					fileFormat = adxRangeUtils.GetWorkbookFileFormat(helpCol6);

					SetSearchFormula(e, helpCol6, strFormulaResult, false);

					if (_actionProcess.ActionResult.EmptyValueRowsCount > 0)
					{
						if (_actionProcess.Options.QuickForm)
						{
							if (_actionProcess.CancelProcessing())
							{
								return;
							}
						}
						else
						{
							if (e.Cancel)
							{
								return;
							}
						}
					}

					// The chosen-type, DuplicatesAnd1stOne and Uniques columns get a separate
					// first-cell formula once at least two non-empty rows exist, and a second
					// formula from the next row on only when there are more than two. Example: 5
					// rows with 2 empty keys leave 3 non-empty rows, so both steps run and the
					// second formula starts at row 4. With 1 non-empty row, these three columns
					// get no formula.
					if (adxRangeUtils.RowsCount(sourceHelpCol1) - _actionProcess.ActionResult.EmptyValueRowsCount >= 2)
					{
						SetFirsttCellFormula(e, _actionProcess.Options.FindDataTypeSSR, sourceColKeys, searchRange, sourceHelpCol1);
						SetFirsttCellFormula(e, FindDataTypeSSR.fdsDuplicatesAnd1stOne, sourceColKeys, searchRange, helpFormulaCol2);
						SetFirsttCellFormula(e, FindDataTypeSSR.fdsUniques, sourceColKeys, searchRange, helpFormulaCol3);
					}

					if (adxRangeUtils.RowsCount(sourceHelpCol1) - _actionProcess.ActionResult.EmptyValueRowsCount > 2)
					{
						SetTempRange(ref helpCol1, sourceHelpCol1, 1);
						SetTempRange(ref helpCol3, helpFormulaCol2, 1);
						SetTempRange(ref helpCol4, helpFormulaCol3, 1);

						firstDataCellRow = _actionProcess.ActionResult.EmptyValueRowsCount + 2;
						helpCell1 = adxRangeUtils.GetCells(sourceHelpCol1, firstDataCellRow, 1);
						helpCell3 = adxRangeUtils.GetCells(helpFormulaCol2, firstDataCellRow, 1);
						helpCell4 = adxRangeUtils.GetCells(helpFormulaCol3, firstDataCellRow, 1);

                        SetStrSearchFormula(_actionProcess.Options.FindDataTypeSSR, out strSearchFormula, sourceColKeys, searchRange, helpCell1, firstDataCellRow, 0);
						SetStrSearchFormula(FindDataTypeSSR.fdsDuplicatesAnd1stOne, out strFormulaSearchOnce, sourceColKeys, searchRange, helpCell3, firstDataCellRow, offsetFormula_2);
						SetStrSearchFormula(FindDataTypeSSR.fdsUniques, out strFormulaSearchFirstOnce, sourceColKeys, searchRange, helpCell4, firstDataCellRow, offsetFormula_3);
						
						if (_actionProcess.Options.QuickForm)
						{
							if (_actionProcess.CancelProcessing())
							{
								return;
							}
						}
						else
						{
							if (e.Cancel)
							{
								return;
							}
						}

						SetSearchFormula(e, helpCol1, strSearchFormula, true);
						SetSearchFormula(e, helpCol3, strFormulaSearchOnce, true);
						SetSearchFormula(e, helpCol4, strFormulaSearchFirstOnce, true);
					}
					#region check random sorted lists

					// Once all formulas are in place, each result column goes through
					// SortFormulaRange, but only when the block has more than one row.
					if (!adxRangeUtils.IsSingleCellRange(sourceHelpCol1) && adxRangeUtils.RowsCount(sourceHelpCol1) > 1)
					{
						SortFormulaRange(sourceHelpCol1);
						SortFormulaRange(helpFormulaCol1);
						SortFormulaRange(helpFormulaCol2);
						SortFormulaRange(helpFormulaCol3);
						SortFormulaRange(helpFormulaCol4);
						SortFormulaRange(helpFormulaCol5);
					}
					#endregion

					e.UpdatePosition();
					if (e.Cancel)
					{
						return;
					}

					// ---------------------------------------------------------------------
					// get results
					// ---------------------------------------------------------------------

					Range resultRange = null;
						
					// Picks the helper column that holds the results for the chosen search type;
					// the status-column passes below also read a second column.
					switch (_actionProcess.Options.FindDataTypeSSR)
					{
						case FindDataTypeSSR.fdsDuplicates:
							resultRange = helpFormulaCol1;
							break;
						case FindDataTypeSSR.fdsDuplicatesAnd1stOne:
							resultRange = helpFormulaCol2;
							break;
						case FindDataTypeSSR.fdsUniques:
							resultRange = helpFormulaCol3;
							break;
						case FindDataTypeSSR.fdsUniquesAnd1stOne:
							resultRange = helpFormulaCol4;
							break;
						case FindDataTypeSSR.fds1stOneOfDuplicates:
							resultRange = helpFormulaCol5;
							break;
					}
					
					// The group marker follows the mode: duplicate marker when finding duplicates,
					// unique marker otherwise.
					ValueMarker findGroupMarker = null;
					if (_actionProcess.Options.FindDuplicatesMode)
					{
						findGroupMarker = DuplicateRowsMarker;
					}
					else
					{
						findGroupMarker = UniqueRowsMarker;
					}
					
					string messageStatusColumn = string.Empty;

                    // When the first cell of the result column is null or empty, every search cell
                    // is set to UniqueRowsMarker's value. The rows are then processed once,
                    // without calling Mark.
                    if (adxRangeUtils.GetCellValue(resultRange, 1, 1) == null || string.IsNullOrEmpty(adxRangeUtils.GetCellValue(resultRange, 1, 1).ToString()))
                    {
                        //always show first marker even if first element is not found
                        Range searchRangeCells = searchRange.Cells;
                        searchRangeCells.set_Value(Type.Missing, UniqueRowsMarker.Value);
                        Marshal.ReleaseComObject(searchRangeCells);
                        searchRangeCells = null;

                        if (_actionProcess.Options.QuickForm)
                        {
                            if (_actionProcess.CancelProcessing())
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (e.Cancel)
                            {
                                return;
                            }
                        }

						// For UniquesAnd1stOne with a status column the uniques text is used.
						// Otherwise the text comes from the SSR table keyed by FindDataTypeSSR, or
						// from the CTR table keyed by FindDataTypeCTR when SearchSingleRange is
						// off.
						if (_actionProcess.Options.IsAddStatusColumn && _actionProcess.Options.FindDataTypeSSR == FindDataTypeSSR.fdsUniquesAnd1stOne)
						{
							messageStatusColumn = messages.StatusColumnMarkersSSR_Uniques;
						}
						else
						{
							if (_actionProcess.Options.SearchSingleRange)
								messageStatusColumn = Consts.StatusColumnMarkersSSR[_actionProcess.Options.FindDataTypeSSR];
							else
								messageStatusColumn = Consts.StatusColumnMarkersCTR[_actionProcess.Options.FindDataTypeCTR];
						}
						processResultRangeByBlocks(e, _actionProcess.SourceSSR, searchRange, findGroupMarker, _actionProcess.Options.FindDuplicatesMode, messageStatusColumn, true);
					}
					else
					{
						// ResultRowsCount is reset before the passes below; if it is 0 when
						// finally runs, the status column is deleted.
						_actionProcess.ActionResult.ResultRowsCount = 0;
						// With a status column, DuplicatesAnd1stOne is handled in two passes.
						// First, first-occurrence rows are marked from the chosen column with
						// their own text. Then duplicates are marked from the Duplicates column
						// with DuplicateRowsMarker and the duplicates text. Only the first pass
						// passes true as the last argument.
						if (_actionProcess.Options.IsAddStatusColumn && _actionProcess.Options.FindDataTypeSSR == FindDataTypeSSR.fdsDuplicatesAnd1stOne)
						{
							messageStatusColumn = messages.StatusColumnMarkersSSR_1stOccurrenceOfDuplicate;
							Mark(e, _actionProcess.Options.FindDataTypeSSR, resultRange, searchRange);
							processResultRangeByBlocks(e, _actionProcess.SourceSSR, searchRange, findGroupMarker, _actionProcess.Options.FindDuplicatesMode, messageStatusColumn, true);

							//use default status messages
							messageStatusColumn = messages.StatusColumnMarkersSSR_Duplicates;
							Mark(e, FindDataTypeSSR.fdsDuplicates, helpFormulaCol1, searchRange);
							processResultRangeByBlocks(e, _actionProcess.SourceSSR, searchRange, DuplicateRowsMarker, _actionProcess.Options.FindDuplicatesMode, messageStatusColumn, false);
						}
						else
							if (_actionProcess.Options.IsAddStatusColumn && _actionProcess.Options.FindDataTypeSSR == FindDataTypeSSR.fdsUniquesAnd1stOne)
							{
								// UniquesAnd1stOne with a status column uses the same two passes:
								// first-occurrence text from the chosen column, then the Uniques
								// column with UniqueRowsMarker, the uniques text and false for
								// find-duplicates mode.
								messageStatusColumn = messages.StatusColumnMarkersSSR_1stOccurrenceOfDuplicate;
								Mark(e, _actionProcess.Options.FindDataTypeSSR, resultRange, searchRange);
								processResultRangeByBlocks(e, _actionProcess.SourceSSR, searchRange, findGroupMarker, _actionProcess.Options.FindDuplicatesMode, messageStatusColumn, true);

								//use default status messages
								messageStatusColumn = messages.StatusColumnMarkersSSR_Uniques;
								Mark(e, FindDataTypeSSR.fdsUniques, helpFormulaCol3, searchRange);
								processResultRangeByBlocks(e, _actionProcess.SourceSSR, searchRange, UniqueRowsMarker, false, messageStatusColumn, false);

							}
							else
							{
								// Every other combination makes a single Mark and process pass
								// over the chosen column, with the status text taken from the SSR
								// or CTR table.
								if (_actionProcess.Options.SearchSingleRange)
									messageStatusColumn = Consts.StatusColumnMarkersSSR[_actionProcess.Options.FindDataTypeSSR];
								else
									messageStatusColumn = Consts.StatusColumnMarkersCTR[_actionProcess.Options.FindDataTypeCTR];
								Mark(e, _actionProcess.Options.FindDataTypeSSR, resultRange, searchRange);
								processResultRangeByBlocks(e, _actionProcess.SourceSSR, searchRange, findGroupMarker, _actionProcess.Options.FindDuplicatesMode, messageStatusColumn, true);
							}
					}

					if (_actionProcess.Options.QuickForm)
					{
						if (_actionProcess.CancelProcessing())
						{
							return;
						}
					}
					else
					{
						if (e.Cancel)
						{
							return;
						}
					}
					// Copying the first cell and then setting CutCopyMode to false leaves Excel
					// out of copy mode when the search ends.
					Range cutsrc = adxRangeUtils.GetCells(messageRange, 1, 1);
					cutsrc.Copy(Type.Missing);
					Marshal.ReleaseComObject(cutsrc);
					adxExcelUtils.Application.CutCopyMode = false;

				}
				catch(Exception ex)
				{
                    // Errors are logged and turned into text in the errorMsg field instead of
                    // being rethrown; the finally block still cleans up.
                    AddinManager.Logger.AddException("Search", ex);

					// FB: 635
					string err = ex.Message;
					string tmp = "";
					errorMsg = "";
					// The message is wrapped for display: while more than 100 characters remain,
					// it is cut at the first space at or after index 100. Example: 250 characters
					// with spaces at 105 and 210 give a 105-character line, a 104-character line
					// and a 39-character rest. A message of 100 characters or fewer is used
					// unchanged, and text with no space past index 100 is appended whole.
					int len = 100;
					if(err.Length > len)
					{
						while(len < err.Length) 
						{
							if(err.IndexOf(" ", len) <= 0) 
                                break;
							int first = err.IndexOf(" ", len);
							tmp = err.Substring(0, first);
							err = err.Remove(0, first).Trim();
							if(string.IsNullOrEmpty(errorMsg)) errorMsg = tmp;
							else errorMsg = String.Format("{0}{1}{2}", errorMsg, Environment.NewLine, tmp);
						}
						if(err.Length > 0)
						{
							if(string.IsNullOrEmpty(errorMsg)) errorMsg = err;
							else errorMsg = String.Format("{0}{1}{2}", errorMsg, Environment.NewLine, err);
						}
					}
					else
					{
						errorMsg = ex.Message;
					}

					// fileFormat is still 0 when the error came before the first formula fill. The
					// value 0 and the two listed Open XML formats get no hint; any other format
					// adds the old-format message with the format number.
					switch (fileFormat)
					{
						case 0:
						case XlFileFormat.xlOpenXMLWorkbook:
						case XlFileFormat.xlOpenXMLTemplateMacroEnabled:
							break;
						default:
							errorMsg = String.Format("{0}\n\n{1}",
							                                      string.IsNullOrEmpty(errorMsg) ? String.Empty : errorMsg,
							                                      String.Format(messages.msgPerhapsTheProblemIsInTheOldFormatOfTheWorkbook2, fileFormat));
							break;
					}
				}
				finally
				{
                    // Runs after success, cancel and error alike: the helper columns are deleted
                    // whole, shifting cells left, so every temporary helper cell, including the
                    // GUID cell, is removed.
                    if (newSourceColumns2 != null)
                    {
                        Range _newSourceColumns2Columns = newSourceColumns2.EntireColumn;
                        _newSourceColumns2Columns.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                        Marshal.ReleaseComObject(_newSourceColumns2Columns);

                    }

					// The status column is kept only when at least one result row was recorded.
					if (srcStatusColumn != null && _actionProcess.ActionResult.ResultRowsCount == 0)
					{
                        Range _srcStatusColumn = srcStatusColumn.EntireColumn;
                        _srcStatusColumn.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                        Marshal.ReleaseComObject(_srcStatusColumn);
					}

                    // For every action except select, the header row is joined to the first result
                    // range before the ranges are selected.
                    if (headerRange != null && _actionProcess.ActionResult.DataRange1 != null && _actionProcess.Options.ProcessAction != ProcessAction.daSelect)
                        _actionProcess.ActionResult.DataRange1 = adxExcelUtils.Application.Union(headerRange, _actionProcess.ActionResult.DataRange1);

					_actionProcess.ActionResult.SelectRanges();
					_actionProcess.ActionResult.SelectDestinationRange();

					e.UpdatePosition();
					// The final cancel state is stored in the field so callers can tell a user
					// cancel from a finished run.
					cancelByUser = e.Cancel;

                    if (workingDataRange != null)
                        Marshal.ReleaseComObject(workingDataRange);
                    workingDataRange = null;

                    if (messageRange != null)
                        Marshal.ReleaseComObject(messageRange);
					messageRange = null;

                    if (headerRange != null)
                        Marshal.ReleaseComObject(headerRange);
                    headerRange = null;

                    adxUtils.ReleaseComObject(srcStatusColumn);
                    srcStatusColumn = null;

                    adxUtils.ReleaseComObject(newSourceColumns2);
					newSourceColumns2 = null;

                    adxUtils.ReleaseComObject(rngRange);
					rngRange = null;

                    adxUtils.ReleaseComObject(sourceHelpCol1);
					sourceHelpCol1 = null;

                    adxUtils.ReleaseComObject(sourceColKeys);
					sourceColKeys = null;

					adxUtils.ReleaseComObject(searchRange);
					searchRange = null;
				}
			}

			/// <summary>
			/// Removes values and formats from every cell of the range; search uses this to blank
			/// the empty-key rows of each result column in find-duplicates mode.
			/// </summary>
			public void ClearEmptyValues(Range tempRange)
            {
                Range tempRangeCells = tempRange.Cells;
                tempRangeCells.Clear();
                if (tempRangeCells != null)
                    Marshal.ReleaseComObject(tempRangeCells);
            }

            /// <summary>
            /// Copies the top EmptyValueRowsCount values of srcRownumColumn into tempRange, which
            /// search has already cut to that many rows, so each empty-key row gets its own
            /// ordinal. Example: with 2 empty keys, the ordinals of the first two sorted rows are
            /// copied.
            /// </summary>
            public void SetEmptyValues(Range srcRownumColumn, Range tempRange)
            {
                Range srcRownumColumnCells = srcRownumColumn.get_Resize(_actionProcess.ActionResult.EmptyValueRowsCount, Type.Missing).Cells;
                Range tempRangeCells = tempRange.Cells;
                tempRangeCells.set_Value(Type.Missing, CellValue.GetValue(srcRownumColumnCells));
                Marshal.ReleaseComObject(tempRangeCells);
                if (srcRownumColumnCells != null)
                    Marshal.ReleaseComObject(srcRownumColumnCells);
            }

			#endregion
		}
	}
}
