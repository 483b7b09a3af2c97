/*
 * Tracks a destination block that grows from an anchor cell on the target sheet, and copies source
 * data into it. CopyRows pastes visible cells as whole blocks, stacked below or side by side.
 * CopyByColumns places each visible source column under the checked column whose name matches it.
 * The two counters record how far the block reaches from the anchor: each copy reads them to place
 * its data and then advances them. AddEmptyRow and AddEmptyColumn advance them to leave gaps, and
 * GetRange and SelectRange turn them back into a Range.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using RangeMask = ObroVik.AddIns.XLConsolidate.ExcelHelper.RangeMask;

namespace ObroVik.AddIns.XLConsolidate
{
	#region DestRange class

	[ComVisible(false)]
	internal sealed class DestRange
	{
		/// <summary>
		/// Extent of the filled block measured from the anchor; zero means nothing has been copied
		/// yet.
		/// </summary>
		private int rangeRowsCount = 0;
		private int rangeColumnsCount = 0;

		/// <summary>
		/// The constructor sets both to the same range; CopyRows offsets from baseTopLeftCell,
		/// while CopyByColumns reads topLeftCell's row and column.
		/// </summary>
		private Range baseTopLeftCell, topLeftCell;

		internal DestRange(Range topLeft)
		{
			this.topLeftCell = topLeft;
			this.baseTopLeftCell = topLeft;

			this.rangeRowsCount = 0;
			this.rangeColumnsCount = 0;
		}

		public void Dispose()
		{
			if (this.topLeftCell != null)
				Marshal.ReleaseComObject(this.topLeftCell);
			if (this.baseTopLeftCell != null)
				Marshal.ReleaseComObject(this.baseTopLeftCell);
		}

		internal Range GetRange()
		{
			// Counts of zero are treated as 1, so before any copy this returns just the anchor
			// cell; after 5 rows and 3 columns it returns the anchor resized to 5x3.
			return this.baseTopLeftCell.get_Resize(this.rangeRowsCount > 0 ? (object)this.rangeRowsCount : 1, this.rangeColumnsCount > 0 ? (object)this.rangeColumnsCount : 1);
		}

		internal void SelectRange()
		{
			Range range = this.GetRange();
			// Selection errors are logged and not rethrown; the temporary range is released in
			// finally either way.
			try 
			{
				if (range != null)
					ExcelHelper.RangeSelect(range);
			}
			catch(Exception e)
			{
				AddinManager.Logger.AddException("SelectRange", e);
				adxUtils.WriteLine("@@@ SelectRange err: " + e.Message);
			}
			finally
			{
				if (range != null)
				{
					Marshal.ReleaseComObject(range);
					range = null;
				}
			}
		}

		/// <summary>
		/// Only the visible cells of sourceRange are copied, through the GetVisibleCells callback,
		/// which also supplies the mask and the visible row and column counts.
		/// </summary>
		internal void CopyRows(Range sourceRange, CopyRangeOption copyOption, bool isHeader)
		{
			adxUtils.WriteLine("@@@ Ixnenex CopyRows");
			
			ExcelHelper.GetVisibleCells(sourceRange, delegate(Range visibleSourceRange, RangeMask mask, int visibleRowsCount, int visibleColumnsCount)
			{
				adxUtils.WriteLine("@@@ Ixnenex GetVisibleCells");
				
				if (visibleSourceRange != null)
				{
					bool sideBySideCopy = copyOption.SideBySideCopy;

					// Stacked copies start rangeRowsCount rows below the anchor (e.g. after 10
					// rows, at anchor+10); side-by-side copies start rangeColumnsCount columns to
					// the right on the anchor's row.
					int copyRangeFromRowOffset = sideBySideCopy ? 0 : this.rangeRowsCount;
					int copyRangeFromColumnOffset = sideBySideCopy ? this.rangeColumnsCount : 0;

					Range sourceData = null;
					
					Range copyRangeTo = null;

					try
					{
						try
						{
							// Get range where to copy
							Range copyRangeFrom = this.baseTopLeftCell.get_Resize(visibleRowsCount, visibleColumnsCount);

							// Calculate the destanation of copying
							if (copyOption.AddSourceInfoColumn)
							{
								// One extra column is skipped, and the column left free
								// (sourceData) is later filled with a label naming the source.
								copyRangeTo = copyRangeFrom.RangeOffset(copyRangeFromRowOffset, copyRangeFromColumnOffset + 1, false);

								Range columns = copyRangeTo.Columns;
								Range firstColumn = columns[1, Type.Missing] as Range;
								adxUtils.ReleaseComObject(columns);

								sourceData = firstColumn.get_Offset(0, -1);
								Marshal.ReleaseComObject(firstColumn);
							}
							else
							{
								copyRangeTo = copyRangeFrom.RangeOffset(copyRangeFromRowOffset, copyRangeFromColumnOffset, false);
							}

							Marshal.ReleaseComObject(copyRangeFrom);
						}
						catch(System.Exception e)
						{
							// Any failure while sizing or offsetting the target is reported as
							// exceeding the sheet limit.
							AddinManager.Logger.AddException("ExcelHelper.GetVisibleCells()", e);
							throw new EAdxExcelAddinExceedsTheLimitException(Localization.messages.msgExceptionExceedsTheLimit);
						}

						ActionProcess.CopyRange(visibleSourceRange, mask, copyRangeTo, copyOption);

						// fill source data
						if (copyOption.AddSourceInfoColumn)
						{
							if (sourceData != null)
							{
								RangeWrapper wrapper = new RangeWrapper(sourceRange, false);

								// The label depends on the mode: book and sheet, sheet only or
								// book only; ConsolidateToOneSheet writes none.
								switch (copyOption.DataConsolidationMode)
								{
									case ConsolidationMode.CopyToOneSheet:
										XL.CellValue.SetAllValues(sourceData, wrapper.BookAndSheetName);
										break;

									case ConsolidationMode.CopyToOneSheetPerBook:
										XL.CellValue.SetAllValues(sourceData, wrapper.SheetName);
										break;

									case ConsolidationMode.CopyAndGroupSameNameSheet:
										XL.CellValue.SetAllValues(sourceData, wrapper.BookName);
										break;

									case ConsolidationMode.CopySheetsToOneBook:
										XL.CellValue.SetAllValues(sourceData, wrapper.BookName);
										break;

									case ConsolidationMode.CombineToOneSheet:
										XL.CellValue.SetAllValues(sourceData, wrapper.SheetName);
										break;

									case ConsolidationMode.ConsolidateToOneSheet:
										break;
								}
								Marshal.ReleaseComObject(sourceData);
							}
						}

						bool found = false;
						// When a last cell is found, the counts are taken from its row and column
						// relative to the base cell, so they track the rows and columns used
						// since the base cell.
						ExcelHelper.FindLastCell(copyRangeTo, delegate(Range lastCell)
						{
							found = true;
							this.rangeRowsCount = lastCell.Row - this.baseTopLeftCell.Row + 1;
							this.rangeColumnsCount = lastCell.Column - this.baseTopLeftCell.Column + 1;
						});
						// With no last cell reported, rows grow by the visible row count (10 then
						// 4 gives 14) and columns widen to the widest copy so far.
						if (!found)
						{
							this.rangeRowsCount = this.rangeRowsCount + visibleRowsCount;
							this.rangeColumnsCount = Math.Max(this.rangeColumnsCount, visibleColumnsCount);
						}
					}
					finally
					{
						adxUtils.ReleaseComObject(copyRangeTo);
						copyRangeTo = null;
					}
				}
			});
		}

		/// <summary>
		/// Throws before copying when the source's column count plus the anchor's column offset
		/// passes the sheet column limit.
		/// </summary>
		internal void CopyByColumns(Range sourceRange, CopyRangeOption copyOption, List<ColumnInfo> checkedColumns, ProgressValueArgs e)
		{
			adxUtils.WriteLine("@@@ Ixnenex CopyByColumns");

			if (this.IsExceedsLimitColumns(sourceRange, this.topLeftCell.Column - 1))
				throw new EAdxExcelAddinExceedsTheLimitException(Localization.messages.msgExceptionExceedsTheLimit);

			// ListHeaderRows is treated as at least 1, so the first source row is always read as
			// the header.
			int headerRows = sourceRange.ListHeaderRows;

			if (headerRows <= 0)
				headerRows = 1;

			// On the first call the counter becomes the anchor's absolute sheet row, so later row
			// positions here are absolute rows. For example, anchor row 1 and one header row put
			// the data at row 2.
			if (this.rangeRowsCount < 1)
				this.rangeRowsCount = this.topLeftCell.Row;

			int updatedRows = 0;
			List<string> usedColumnNames = new List<string>();

			// When the first checked entry is the source column, the anchor's column receives the
			// book-and-sheet label for as many rows as the source has visible data rows.
			if (checkedColumns[0].IsSourceColumn)
			{
				Worksheet destSheet = this.topLeftCell.Worksheet;

				Range dataBody = ExcelHelper.GetDataRange(sourceRange, headerRows);

				if (dataBody != null)
				{
					ExcelHelper.GetVisibleCells(dataBody, delegate(Range visibleRange, RangeMask mask, int visibleRows, int visibleCols)
						{
							if (visibleRows > 0)
							{
								int rowIndex = this.topLeftCell.Column;

								int rowIndexCopyRow = this.rangeRowsCount;
								
								Range rangeTo1 = ExcelHelper.GetNestedRange(destSheet.Cells, rowIndexCopyRow == 1 ? rowIndexCopyRow : rowIndexCopyRow + 1, rowIndex, rowIndexCopyRow + visibleRows, rowIndex);
								
								CellValue.GetValueAsArray(rangeTo1);

								RangeWrapper wrapper = new RangeWrapper(sourceRange, false);

								CellValue.SetAllValues(rangeTo1, wrapper.BookAndSheetName);
								Marshal.ReleaseComObject(rangeTo1);
							}
						});
				}

				Marshal.ReleaseComObject(destSheet);
			}

			ExcelHelper.EnumColumns(sourceRange, delegate(Range column, int index, ref bool release)
				{
					// Once the progress args are cancelled the callback returns true for the
					// remaining columns instead of copying them.
					if (e != null && e.Cancel)
						return true;

					// Hidden columns are skipped; a null Hidden value is treated as visible.
					if (column.Hidden == null || (false == (bool)column.Hidden))
					{
						string colName = ExcelHelper.GetColumnName(column, 1);
						
						// A column without a header name gets its sheet address plus "C" and its
						// column number.
						if (String.IsNullOrEmpty(colName))
							colName = ExcelHelper.GetSheetAddress(column) + "C" + column.Column.ToString();
						
						string originalColName = colName;

						// Repeated names get a numbered suffix, so a second "Amount" becomes
						// "Amount (1)" and a third "Amount (2)".
						if (usedColumnNames.Contains(colName))
						{
							int suffix = 1;
							while(usedColumnNames.Contains(colName))
							{
								colName = String.Format("{0} ({1})", originalColName, suffix);
								suffix++;
							}
						}
						
						usedColumnNames.Add(colName);

						// Case-insensitive match; the index found is the destination column offset
						// from the anchor, and unmatched columns are not copied.
						int name_index = checkedColumns.FindIndex(delegate(ColumnInfo c) { return String.Compare(c.ColumnName, colName, true) == 0; });

						if (name_index >= 0)
						{
							Worksheet destSheet = this.topLeftCell.Worksheet;

							Range columnHeader = adxRangeUtils.GetCells(column, headerRows, 1);

							Range rangeTo = adxWorksheetUtils.GetCells(destSheet, this.topLeftCell.Row, this.topLeftCell.Column + name_index);

							string cellValue = ExcelHelper.GetCellValue(CellValue.GetValue(rangeTo));

							// The header is pasted only when the destination cell differs from
							// colName; this comparison is case-sensitive.
							if (cellValue == null || cellValue == String.Empty || cellValue != colName)
								ActionProcess.CopyRange(columnHeader, null, rangeTo, copyOption);

							Marshal.ReleaseComObject(columnHeader);
							Marshal.ReleaseComObject(rangeTo);

							Range data = ExcelHelper.GetDataRange(column, headerRows);
							
							if (data != null)
							{
								ExcelHelper.GetVisibleCells(data, delegate(Range visibleRange, RangeMask mask, int visibleRows, int visibleCols)
									{
										if (visibleRows > 0)
										{
											int rowIndex = this.topLeftCell.Column + name_index;
											// The data goes below the rows already used: with 2
											// header rows and a counter of 5, the first data row
											// is 7.
											int rowIndexCopyRow = headerRows - 1 + this.rangeRowsCount;

											// Rows are checked against the sheet row limit before
											// each paste.
											if (this.IsExceedsLimitRows(visibleRange, rowIndexCopyRow))
												throw new EAdxExcelAddinExceedsTheLimitException(Localization.messages.msgExceptionExceedsTheLimit);

											rangeTo = ExcelHelper.GetNestedRange(destSheet.Cells, rowIndexCopyRow + 1, rowIndex, rowIndexCopyRow + visibleRows, rowIndex);

											ActionProcess.CopyRange(visibleRange, mask, rangeTo, copyOption);
											rangeTo.ColumnWidth = column.ColumnWidth;

											Marshal.ReleaseComObject(rangeTo);

											// The tallest copied column decides how far the
											// counter advances once all columns are done.
											if (updatedRows < visibleRows) updatedRows = visibleRows;

											// Setting CutCopyMode to 0 clears Excel's copy mode
											// after each paste.
											adxExcelUtils.Application.excelApp.CutCopyMode = 0;
										}
									});

								Marshal.ReleaseComObject(data);
							}

							if (destSheet != null)
								Marshal.ReleaseComObject(destSheet);

							adxExcelUtils.Application.excelApp.CutCopyMode = 0;
						}
					}
					return false;
				});

			// Columns never shrink below the number of checked entries, since each entry owns one
			// destination column.
			this.rangeRowsCount += updatedRows;
			if (this.rangeColumnsCount < checkedColumns.Count)
				this.rangeColumnsCount = checkedColumns.Count;
		}

		/// <summary>
		/// True when countRows plus rng's row count exceeds 1,048,576, or 16,384 when the
		/// application version is below 12; 1,048,570 + 10 gives true.
		/// </summary>
		internal bool IsExceedsLimitRows(Range rng, int countRows)
		{
			bool result = false;
			Range rngRows = rng.Rows;
			if (rngRows != null)
			{
				try
				{
					int limitRows = 1048576;
					int resultRows = rngRows.Count;

					if ((int)adxExcelUtils.Application.appVersion < 12)
						limitRows = 16384;

					if (countRows + resultRows > limitRows)
						result = true;

					return result;
				}
				finally
				{
					Marshal.ReleaseComObject(rngRows);
				}
			}
			return result;
		}

		/// <summary>
		/// Same check for columns: the limit is 16,384, or 256 when the application version is
		/// below 12.
		/// </summary>
		internal bool IsExceedsLimitColumns(Range rng, int countColumns)
		{
			bool result = false;
			Range rngRows = rng.Columns;
			if (rngRows != null)
			{
				try
				{
					int limitColumns = 16384;
					int resultColumns = rngRows.Count;

					if ((int)adxExcelUtils.Application.appVersion < 12)
						limitColumns = 256;

					if (resultColumns + countColumns > limitColumns)
						result = true;

					return result;
				}
				finally
				{
					Marshal.ReleaseComObject(rngRows);
				}
			}
			return result;
		}

		/// <summary>
		/// With formats, PasteAll maps to xlPasteAll; without formats it maps to formulas and
		/// number formats. PasteValues and PasteLinks map the same either way, and any other mode
		/// falls back to xlPasteAll.
		/// </summary>
		internal XlPasteType GetPasteType(CopyRangeOption copyOptions)
		{
			if (copyOptions.CopyFormats)
			{
				switch (copyOptions.DataCopyMode)
				{
					case CopyPasteMode.PasteAll:
						return XlPasteType.xlPasteAll;
					case CopyPasteMode.PasteValues:
						return XlPasteType.xlPasteValuesAndNumberFormats;
					case CopyPasteMode.PasteLinks:
						return XlPasteType.xlPasteValues;
				}
			}
			else
			{
				switch (copyOptions.DataCopyMode)
				{
					case CopyPasteMode.PasteAll:
						return XlPasteType.xlPasteFormulasAndNumberFormats;
					case CopyPasteMode.PasteValues:
						return XlPasteType.xlPasteValuesAndNumberFormats;
					case CopyPasteMode.PasteLinks:
						return XlPasteType.xlPasteValues;
				}
			}
			return XlPasteType.xlPasteAll;
		}

		/// <summary>
		/// Advancing the counter with no copy leaves a blank row before the next stacked block.
		/// </summary>
		internal void AddEmptyRow()
		{
			this.rangeRowsCount += 1;
		}
		internal void AddEmptyColumn()
		{
			this.rangeColumnsCount += 1;
		}
	}
	#endregion
}
