/*
 * Applies the outcome of a duplicate or unique search to an Excel table, working through the
 * marker column in row blocks rather than all at once. The method first fills ActionResult with
 * the original range, the row count and the number of marked rows. It then runs the chosen steps
 * in a fixed order: select, write a status column, colour, copy or move, and delete or move. Each
 * step finds the marked rows in each block through SpecialCells and intersects them with the data
 * range. After each unit of work it checks for cancellation, and every COM range it takes is
 * released in finally blocks.
 */
#region USING_DIRS

using System;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.JobQueue;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Commands;
using ObroVik.AddIns.XLDupRemover.Localization;
using ObroVik.AddIns.XLDupRemover.Actions;
using Excel = Microsoft.Office.Interop.Excel;

#endregion

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    /// <summary>
    /// <para>Implements action processing.</para>
    /// </summary>
    internal sealed partial class ActionProcess
    {
        private partial class ActionProcessSSR
		{
			/// <summary>
			/// Reads marks from resultMarkerColumn, where valueMarker says which SpecialCells type
			/// and value count as marked. It writes results into the shared
			/// _actionProcess.ActionResult and DataChanged and calls nothing else in this class.
			/// Cancellation comes from CancelProcessing() in QuickForm mode and from e.Cancel
			/// otherwise. A cancel just returns, so work already done on earlier blocks or steps
			/// stays in the workbook.
			/// </summary>
			private void processResultRangeByBlocks(ProgressValueArgs e, xlRange sourceTable, Excel.Range resultMarkerColumn, ValueMarker valueMarker, bool FindDuplicatesMode, string statusMarkerText, bool setCount)
			{
				// Declared outside the try so the outer finally can release both ranges on every
				// exit path, including early returns on cancel.
				Excel.Range dataRange = null;
				Excel.Range headerRange = null;
				try
				{
					dataRange = sourceTable.Item.GetDataRange();
					adxExcelRowBlocks rowBlocks = null;
					Excel.Range resultRange = null;
					Excel.Range listObjectResultRange = null;
					object listObject = null;
					Excel.Range lastColumn = null;
					int i = 0;
					// Counts the columns from the last data column to the marker column. For
					// example, with data in B:F (column 2, 5 columns) and the marker in H (column
					// 8), the result is 8 - (2 + 5 - 1) = 2. Later this widens the range so the
					// marker column sorts with the rows.
					int cols = resultMarkerColumn.Column - (dataRange.Column + adxRangeUtils.ColumnsCount(dataRange) - 1);
					// Resets the shared result before it is filled, so nothing from an earlier run
					// leaks into this one.
					this._actionProcess.ActionResult.Clear();
					// For a ListObject, the whole table range is stored instead of the bare data
					// range.
					if (adxRangeUtils.HasListObject(dataRange))
					{
						this._actionProcess.ActionResult.DataRange1 = adxListObjectUtils.Get_Range(adxRangeUtils.GetListObject(dataRange));
					}
					else
					{
						this._actionProcess.ActionResult.DataRange1 = dataRange.get_Offset(0, Type.Missing);
					}
					// Row count before any delete. The delete step subtracts the result count from
					// it to size the remaining range.
					this._actionProcess.ActionResult.OriginalRowsCount = adxRangeUtils.RowsCount(dataRange);
					this._actionProcess.ActionResult.CopyDestRange = null;
					Excel.WorksheetFunction workSheetFunction = adxExcelUtils.Application.WorksheetFunction;
					if (setCount)
					{
						if (FindDuplicatesMode)
						{
							// In duplicate mode, counts the marker cells that equal
							// DuplicateRowsMarker.Value.
							this._actionProcess.ActionResult.ResultRowsCount = (int)(workSheetFunction.CountIf(resultMarkerColumn, DuplicateRowsMarker.Value));
						}
						else
						{
							// Otherwise calls the worksheet function Count by reflection. Excel's
							// COUNT counts numeric cells and returns a double, which is cast to
							// int.
							this._actionProcess.ActionResult.ResultRowsCount = (int)((double)workSheetFunction.GetType().InvokeMember("Count", System.Reflection.BindingFlags.InvokeMethod, null, (object)workSheetFunction, new object[] { resultMarkerColumn }));
						}
					}
					rowBlocks = new adxExcelRowBlocks(resultMarkerColumn, 0x4000);
					// With zero counted rows, only the first data cell is selected and nothing
					// else runs. Zero also applies when setCount is false and the count left by
					// Clear is zero.
					if (this._actionProcess.ActionResult.ResultRowsCount == 0)
					{
						adxRangeUtils.SelectRange(adxRangeUtils.GetCells(dataRange, 1, 1));
						return;
					}
					else
					{
						if (this._actionProcess.Options.ProcessAction == ProcessAction.daSelect)
						{
							try
							{
								resultRange = null;
								Excel.Range blockRange = null;
								Excel.Range intersection = null;
								for (i = rowBlocks.LowerBound; i <= rowBlocks.UpperBound; i++)
								{
									// SpecialCells on one block of the marker column yields the
									// marked cells, or null when the block has none.
									blockRange = adxRangeUtils.SpecialCells(rowBlocks[i], valueMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)(valueMarker.SpecialCellsValue));
									if (this._actionProcess.Options.QuickForm)
									{
										if (this._actionProcess.CancelProcessing())
										{
											return;
										}
									}
									else if (e.Cancel)
									{
										return;
									}
									if (blockRange != null)
									{
										// Entire rows of the marked cells are cut back to the data
										// range, so marker and status columns are not part of the
										// selection.
										intersection = adxExcelUtils.Application.Intersect(blockRange.EntireRow, dataRange);
										if (this._actionProcess.Options.QuickForm)
										{
											if (this._actionProcess.CancelProcessing())
											{
												return;
											}
										}
										else if (e.Cancel)
										{
											return;
										}
										// The first intersection starts the result, and later ones
										// are merged with Union, giving a multi-area range across
										// all blocks.
										if (resultRange != null)
										{
											resultRange = adxExcelUtils.Application.Union(resultRange, intersection);
										}
										else
										{
											resultRange = intersection;
										}
										if (this._actionProcess.Options.QuickForm)
										{
											if (this._actionProcess.CancelProcessing())
											{
												return;
											}
										}
										else if (e.Cancel)
										{
											return;
										}
									}
									adxUtils.ReleaseComObject(blockRange);
									blockRange = null;
									if (this._actionProcess.Options.QuickForm)
									{
										if (this._actionProcess.CancelProcessing())
										{
											return;
										}
									}
									else if (e.Cancel)
									{
										return;
									}
								}
								if (resultRange != null)
								{
									// Offset(0, missing) is stored as DataRange1, not the union
									// object itself.
									this._actionProcess.ActionResult.DataRange1 = resultRange.get_Offset(0, Type.Missing);
								}
							}
							catch (EAdxExcelUtilsException ex)
							{
								AddinManager.Logger.AddException("processResultRangeByBlocks() EAdxExcelUtilsException", ex);
								// Error code 7 from the range utilities becomes a user warning
								// that shows the product name, the row count and the data type
								// name. Any other code is rethrown unchanged.
								if (ex.ErrorCode == 7)
								{
									throw new EAdxExcelAddinWarning(string.Format(messages.msgWarningResultRangeTooComplexToSelect, AddinManager.CaptionProductNameShort, this._actionProcess.ActionResult.ResultRowsCount, (object)this._actionProcess.Options.FindDataTypeName));
								}
								else
								{
									throw;
								}
							}
						}
						if (this._actionProcess.Options.IsAddStatusColumn)
						{
							// The header title goes in the cell just above the first status cell,
							// and only when the table has a header row.
							if (sourceTable.Item.HasHeader)
							{
								if (this.srcStatusColumn != null)
								{
									Excel.Range range1 = adxRangeUtils.GetCells(this.srcStatusColumn, 1, 1);
									range1.get_Offset(-1, 0).set_Value(Type.Missing, messages.StatusColumnHeaderTitle);
									System.Runtime.InteropServices.Marshal.ReleaseComObject(range1);
								}
								this._actionProcess.DataChanged = true;
							}
							Excel.Range blockRange = null;
							for (i = rowBlocks.LowerBound; i <= rowBlocks.UpperBound; i++)
							{
								blockRange = adxRangeUtils.SpecialCells(rowBlocks[i], valueMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)(valueMarker.SpecialCellsValue));
								if (this._actionProcess.Options.QuickForm)
								{
									if (this._actionProcess.CancelProcessing())
									{
										return;
									}
								}
								else if (e.Cancel)
								{
									return;
								}
								if (blockRange != null)
								{
									// Writes statusMarkerText only into the status-column cells of
									// marked rows. Rows left unmarked keep whatever they held.
									Excel.Range r = adxExcelUtils.Application.Intersect(blockRange.EntireRow, this.srcStatusColumn).Cells;
									r.set_Value(Type.Missing, statusMarkerText);
									System.Runtime.InteropServices.Marshal.ReleaseComObject(r);
									this._actionProcess.DataChanged = true;
									if (this._actionProcess.Options.QuickForm)
									{
										if (this._actionProcess.CancelProcessing())
										{
											return;
										}
									}
									else if (e.Cancel)
									{
										return;
									}
								}
								adxUtils.ReleaseComObject(blockRange);
								blockRange = null;
								if (this._actionProcess.Options.QuickForm)
								{
									if (this._actionProcess.CancelProcessing())
									{
										return;
									}
								}
								else if (e.Cancel)
								{
									return;
								}
							}
							// The column is autofitted once after all blocks, not per block.
							Excel.Range sssColumn = this.srcStatusColumn.EntireColumn;
							sssColumn.AutoFit();
							System.Runtime.InteropServices.Marshal.ReleaseComObject(sssColumn);
						}
						if (this._actionProcess.Options.ProcessAction == ProcessAction.daColor)
						{
							if (this._actionProcess.Options.QuickForm)
							{
								if (this._actionProcess.CancelProcessing())
								{
									return;
								}
							}
							else if (e.Cancel)
							{
								return;
							}
							this._actionProcess.DataChanged = true;
							// Converts the chosen colour (QuickColor in QuickForm, Color
							// otherwise) to the OLE integer that Interior.Color takes.
							int clr = System.Drawing.ColorTranslator.ToOle(this._actionProcess.Options.QuickForm ? this._actionProcess.Options.QuickColor : this._actionProcess.Options.Color);
							Excel.Range blockRange = null;
							for (i = rowBlocks.LowerBound; i <= rowBlocks.UpperBound; i++)
							{
								blockRange = adxRangeUtils.SpecialCells(rowBlocks[i], valueMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)(valueMarker.SpecialCellsValue));
								if (this._actionProcess.Options.QuickForm)
								{
									if (this._actionProcess.CancelProcessing())
									{
										return;
									}
								}
								else if (e.Cancel)
								{
									return;
								}
								if (blockRange != null)
								{
									// Only the data-range part of each marked row is coloured,
									// never the marker or status columns.
									adxExcelUtils.Application.Intersect(blockRange.EntireRow, dataRange).Interior.Color = clr;
									this._actionProcess.DataChanged = true;
									if (this._actionProcess.Options.QuickForm)
									{
										if (this._actionProcess.CancelProcessing())
										{
											return;
										}
									}
									else if (e.Cancel)
									{
										return;
									}
								}
								adxUtils.ReleaseComObject(blockRange);
								blockRange = null;
								if (this._actionProcess.Options.QuickForm)
								{
									if (this._actionProcess.CancelProcessing())
									{
										return;
									}
								}
								else if (e.Cancel)
								{
									return;
								}
							}
						}
						if (this._actionProcess.Options.ProcessAction == ProcessAction.daCopy || this._actionProcess.Options.ProcessAction == ProcessAction.daMove)
						{
							Excel.Range destRange = null;
							try
							{
								// Picks destRange, the top-left cell that the copied rows are
								// pasted from.
								switch (this._actionProcess.Options.CopyOption)
								{
									case CopyOption.coNewWorksheet:
										{
											Excel.Worksheet newWorksheet = null;
											Excel.Workbook srcWorkbook = null;
											Excel.Workbooks workbooks = null;
											Excel.Sheets sheets = null;
											try
											{
												srcWorkbook = sourceTable.Item.GetWorkbook();
												sheets = srcWorkbook.Worksheets;
												// Adds one new worksheet to the source workbook, and
												// its A1 becomes the destination. The sheet and
												// workbook wrappers are released in the finally, but
												// destRange stays in use.
												newWorksheet = sheets.Add(Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
												destRange = adxWorksheetUtils.GetCells(newWorksheet, 1, 1);
											}
											finally
											{
												if (newWorksheet != null)
												{
													adxUtils.ReleaseComObject(newWorksheet);
												}
												newWorksheet = null;
												if (srcWorkbook != null)
												{
													adxUtils.ReleaseComObject(srcWorkbook);
												}
												srcWorkbook = null;
												if (workbooks != null)
												{
													adxUtils.ReleaseComObject(workbooks);
												}
												workbooks = null;
												if (sheets != null)
												{
													adxUtils.ReleaseComObject(sheets);
												}
												sheets = null;
											}
										}
										break;
									case CopyOption.coNewWorkbook:
										{
											Excel.Workbook newWorkbook = null;
											Excel.Workbooks workbooks = null;
											Excel.Sheets sheets = null;
											Excel.Worksheet newWorksheet = null;
											try
											{
												workbooks = adxExcelUtils.Application.Workbooks;
												// Creates a new workbook and targets A1 of its first
												// worksheet.
												newWorkbook = workbooks.Add(Type.Missing);
												Excel.Sheets workbookSheets = newWorkbook.Worksheets;
												newWorksheet = workbookSheets[1] as Excel.Worksheet;
												System.Runtime.InteropServices.Marshal.ReleaseComObject(workbookSheets);
												destRange = adxWorksheetUtils.GetCells(newWorksheet, 1, 1);
											}
											finally
											{
												if (newWorksheet != null)
												{
													adxUtils.ReleaseComObject(newWorksheet);
												}
												newWorksheet = null;
												if (newWorkbook != null)
												{
													adxUtils.ReleaseComObject(newWorkbook);
												}
												newWorkbook = null;
												if (workbooks != null)
												{
													adxUtils.ReleaseComObject(workbooks);
												}
												workbooks = null;
												if (sheets != null)
												{
													adxUtils.ReleaseComObject(sheets);
												}
												sheets = null;
											}
										}
										break;
									case CopyOption.coExistingWorksheet:
										// An explicit destination item wins. Without one, the
										// wizard's CustomLocation is used, and when both scenarios
										// exist the compare-tables one is assigned last and wins.
										// If none applies, destRange stays null.
										if (this._actionProcess.CopyDestRangeItem != null)
										{
											destRange = this._actionProcess.CopyDestRangeItem.GetRange();
										}
										else
										{
											if (this._actionProcess.DublicateRemoverWizardScenario != null)
											{
												RangeWrapper srcExistingRange = new RangeWrapper(this._actionProcess.DublicateRemoverWizardScenario.Options.CustomLocation);
												destRange = srcExistingRange.GetRange();
											}
											if (this._actionProcess.CompareTablesWizardScenario != null)
											{
												RangeWrapper srcExistingRange = new RangeWrapper(this._actionProcess.CompareTablesWizardScenario.Options.CustomLocation);
												destRange = srcExistingRange.GetRange();
											}
										}
										break;
								}
								// Read in any case and released in the outer finally, though it is
								// only pasted when CopyHeader is set.
								headerRange = sourceTable.Item.GetHeaderRange();
								if (this._actionProcess.Options.CopyHeader)
								{
									if (headerRange != null)
									{
										headerRange.Copy(destRange);
										// Moves the destination down by the header's row count, so
										// data rows start under the pasted header.
										destRange = adxRangeUtils.RangeOffset(destRange, adxRangeUtils.RowsCount(headerRange), 0, false);
										if (this._actionProcess.Options.QuickForm)
										{
											if (this._actionProcess.CancelProcessing())
											{
												return;
											}
										}
										else if (e.Cancel)
										{
											return;
										}
									}
								}
								// cd walks down as blocks are pasted, while destRange keeps the
								// first data row so the full result range can be built afterwards.
								Excel.Range cd = destRange;
								Excel.Range blockRange = null;
								for (i = rowBlocks.LowerBound; i <= rowBlocks.UpperBound; i++)
								{
									blockRange = adxRangeUtils.SpecialCells(rowBlocks[i], valueMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)(valueMarker.SpecialCellsValue));
									if (this._actionProcess.Options.QuickForm)
									{
										if (this._actionProcess.CancelProcessing())
										{
											return;
										}
									}
									else if (e.Cancel)
									{
										return;
									}
									if (blockRange != null)
									{
										// Copies only the data columns of the marked rows to the
										// clipboard, and the paste below places them at cd.
										adxExcelUtils.Application.Intersect(blockRange.EntireRow, dataRange).Copy(Type.Missing);
										if (this._actionProcess.Options.QuickForm)
										{
											if (this._actionProcess.CancelProcessing())
											{
												return;
											}
										}
										else if (e.Cancel)
										{
											return;
										}
										// When appVersion is 10 or higher, it pastes everything,
										// then pastes values and number formats over it. This
										// keeps the formatting from the first paste but replaces
										// formulas with their values. Older versions paste values
										// only.
										if ((int)adxExcelUtils.Application.appVersion >= 10)
										{
											cd.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone);
											cd.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone);
										}
										else
										{
											cd.PasteSpecial(Excel.XlPasteType.xlPasteValues);
										}
										if (this._actionProcess.Options.QuickForm)
										{
											if (this._actionProcess.CancelProcessing())
											{
												return;
											}
										}
										else if (e.Cancel)
										{
											return;
										}
										// Moves cd down by the number of marked cells in the
										// block. When the marker range is one column wide, this
										// equals the number of rows just pasted.
										cd = cd.get_Offset(adxRangeUtils.CellsCount(blockRange), 0);
									}
									adxUtils.ReleaseComObject(blockRange);
									blockRange = null;
									if (this._actionProcess.Options.QuickForm)
									{
										if (this._actionProcess.CancelProcessing())
										{
											return;
										}
									}
									else if (e.Cancel)
									{
										return;
									}
								}
								// The pasted area is destRange, already past any header, sized
								// ResultRowsCount rows by the data column count. For example, 30
								// marked rows of 5 columns give a 30×5 range.
								this._actionProcess.ActionResult.CopyDestRange = destRange.get_Resize(this._actionProcess.ActionResult.ResultRowsCount, adxRangeUtils.ColumnsCount(dataRange));
							}
							finally
							{
								destRange = null;
								// Clears the clipboard copy state even on cancel or error.
								adxExcelUtils.Application.CutCopyMode = false;
							}
						}
						if (this._actionProcess.Options.ProcessAction == ProcessAction.daDelete || this._actionProcess.Options.ProcessAction == ProcessAction.daMove)
						{
							// The delete part runs only when the options' FindDuplicatesMode is
							// set, which the FindDuplicatesMode parameter does not decide.
							if (this._actionProcess.Options.FindDuplicatesMode)
							{
								if (this._actionProcess.ActionResult.ResultRowsCount > 0)
								{
									// Calculation is set to manual for the sort and clear, and the
									// saved mode is restored in the finally.
									this.oldCalculation = adxExcelUtils.Application.Calculation;
									adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;
									try
									{
										// Widens the data range by cols so it reaches the marker
										// column. Sorting by the marker then moves each whole row
										// with its marker.
										lastColumn = dataRange.get_Resize(Type.Missing, adxRangeUtils.ColumnsCount(dataRange) + cols);
										if (adxRangeUtils.HasListObject(dataRange))
										{
											listObjectResultRange = null;
											listObject = adxRangeUtils.GetListObject(dataRange);
											// The table is widened the same way so its sort covers
											// the marker column. It is narrowed back by cols after
											// the clear.
											adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject), adxListObjectUtils.GetListColumnsCount(listObject) + cols);
											listObjectResultRange = adxListObjectUtils.Get_Range(listObject);
											Excel.Range sortRange = adxRangeUtils.GetCells(rowBlocks.Range, 1, 1);
											// Sorts the table ascending on the first marker cell's
											// column, using the table's own header setting.
											listObjectResultRange.Sort(sortRange, Excel.XlSortOrder.xlAscending, Type.Missing, Type.Missing, Excel.XlSortOrder.xlAscending, Type.Missing, Excel.XlSortOrder.xlAscending, adxListObjectUtils.HasHeaderRow(listObject) ? Excel.XlYesNoGuess.xlYes : Excel.XlYesNoGuess.xlNo, 1, true, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);
											System.Runtime.InteropServices.Marshal.ReleaseComObject(sortRange);
											if (this._actionProcess.Options.QuickForm)
											{
												if (this._actionProcess.CancelProcessing())
												{
													return;
												}
											}
											else if (e.Cancel)
											{
												return;
											}
											// Clears the sort fields left on the sheet by the
											// sort.
											adxWorksheetUtils.SortFieldsClear(listObjectResultRange.Worksheet);
										}
										else
										{
											// Sorting is skipped for a single cell or a single
											// row, since there is nothing to order.
											if (!adxRangeUtils.IsSingleCellRange(lastColumn) && (adxRangeUtils.RowsCount(lastColumn) > 1) )
											{
												Excel.Range sortRange = adxRangeUtils.GetCells(rowBlocks.Range, 1, 1);
												lastColumn.Sort(sortRange, Excel.XlSortOrder.xlAscending, Type.Missing, Type.Missing, Excel.XlSortOrder.xlAscending, Type.Missing, Excel.XlSortOrder.xlAscending, Excel.XlYesNoGuess.xlNo, 1, true, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);
												System.Runtime.InteropServices.Marshal.ReleaseComObject(sortRange);
											}
											if (this._actionProcess.Options.QuickForm)
											{
												if (this._actionProcess.CancelProcessing())
												{
													return;
												}
											}
											else if (e.Cancel)
											{
												return;
											}
											adxWorksheetUtils.SortFieldsClear(lastColumn.Worksheet);
										}
										// Clear removes both contents and formats from the
										// data-range part of every marked row, across the whole
										// marker range at once instead of by block.
										adxExcelUtils.Application.Intersect(adxRangeUtils.SpecialCells(rowBlocks.Range, valueMarker.SpecialCellsType, (Excel.XlSpecialCellsValue)(valueMarker.SpecialCellsValue)).EntireRow, dataRange).Clear();
										this._actionProcess.DataChanged = true;
										if (this._actionProcess.Options.QuickForm)
										{
											if (this._actionProcess.CancelProcessing())
											{
												return;
											}
										}
										else if (e.Cancel)
										{
											return;
										}
										if (adxRangeUtils.HasListObject(dataRange))
										{
											// Shrinks the table by the number of removed rows and
											// the extra cols columns added before the sort.
											adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject) - this._actionProcess.ActionResult.ResultRowsCount, adxListObjectUtils.GetListColumnsCount(listObject) - cols);
											if (this._actionProcess.Options.QuickForm)
											{
												if (this._actionProcess.CancelProcessing())
												{
													return;
												}
											}
											else if (e.Cancel)
											{
												return;
											}
										}
									}
									finally
									{
										adxExcelUtils.Application.Calculation = this.oldCalculation;
									}
								}
								if (adxRangeUtils.HasListObject(dataRange))
								{
									object rowsObject = adxRangeUtils.GetListObject(dataRange);
									// For a table, the remaining range is read back from the
									// resized ListObject.
									this._actionProcess.ActionResult.DataRange1 = adxListObjectUtils.Get_Range(rowsObject);
								}
								else
								{
									if (this._actionProcess.ActionResult.OriginalRowsCount > this._actionProcess.ActionResult.ResultRowsCount)
									{
										// For a plain range, the original rows minus the removed
										// ones remain. For example, 100 - 30 = 70 rows starting at
										// the data's first row.
										this._actionProcess.ActionResult.DataRange1 = dataRange.get_Resize(this._actionProcess.ActionResult.OriginalRowsCount > this._actionProcess.ActionResult.ResultRowsCount ? this._actionProcess.ActionResult.OriginalRowsCount - this._actionProcess.ActionResult.ResultRowsCount : 1);
									}
									else
									{
										// If every row was removed, only the first data cell
										// remains as the result range.
										this._actionProcess.ActionResult.DataRange1 = adxRangeUtils.GetCells(dataRange, 1, 1);
									}
								}
								if (this._actionProcess.Options.QuickForm)
								{
									if (this._actionProcess.CancelProcessing())
									{
										return;
									}
								}
								else if (e.Cancel)
								{
									return;
								}
							}
						}
					}
				}
				finally
				{
					// Releases the ranges held for the whole method. Ranges built inside the steps
					// were released where they were made or are kept in ActionResult.
					if (dataRange != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);
					}
					dataRange = null;
					if (headerRange != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(headerRange);
					}
					headerRange = null;
				}
			}
		}
	}
}
