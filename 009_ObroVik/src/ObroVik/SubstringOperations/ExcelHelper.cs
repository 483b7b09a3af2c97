/*
 * Wraps Excel interop ranges with helpers that measure bounds, read values, build visibility masks
 * and walk areas, columns or sub-blocks through callbacks. The helpers release the intermediate
 * COM objects they obtain before returning. Ranges passed to callbacks are often released right
 * after the callback returns, so callbacks should not keep them. Sizes travel as RangeBounds (row,
 * column, row count, column count). processByRows and processByColumns split a range's bounds into
 * parts and hand them to processByParts, which rebuilds each part as a range from the sheet's
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using Marshal = System.Runtime.InteropServices.Marshal;
using ObroVik.AddIns.Common;

namespace ObroVik.SubstringOperations {
	internal class ExcelHelper {
		/// <summary>
		/// Gets the range's worksheet, delegates to the sheet overload, then releases the sheet
		/// reference; returns null when the range has no worksheet.
		/// </summary>
		public static Excel.Range GetSheetUsedRange(Excel.Range range) {
			Excel.Range result = null;
			Excel.Worksheet sheet = range.Worksheet;
			if (sheet != null) {
				result = GetSheetUsedRange(sheet);
				Marshal.ReleaseComObject(sheet);
			}
			return result;
		}

		public static Excel.Range GetSheetUsedRange(Excel.Worksheet sheet) {
			if (sheet == null)
				return null;
			return sheet.UsedRange;
		}

		/// <summary>
		/// Rebuilds the block described by bounds on the base range's sheet, starting at cell
		/// (bounds.Row, bounds.Column) and resized to bounds.RowCount by bounds.ColumnCount. That
		/// block goes to getRange and is then released; returns true only when the resized range
		/// could be created.
		/// </summary>
		public static bool GetRange(Excel.Range baseRange, RangeBounds bounds, Action<Excel.Range, RangeBounds> getRange) {
			bool result = false;
			if (baseRange == null || getRange == null)
				return result;
			Excel.Worksheet sheet = baseRange.Worksheet;
			Excel.Range baseTo = adxWorksheetUtils.GetCells(sheet, bounds.Row, bounds.Column) as Excel.Range;
			if (baseTo != null) {
				Excel.Range currentTo = baseTo.get_Resize(bounds.RowCount, bounds.ColumnCount) as Excel.Range;
				if (currentTo != null) {
					if (getRange != null) {
						getRange(currentTo, bounds);
					}
					result = true;
					Marshal.ReleaseComObject(currentTo);
				}
				Marshal.ReleaseComObject(baseTo);
			}
			Marshal.ReleaseComObject(sheet);
			return result;
		}

		/// <summary>
		/// True when the range reaches the sheet's last column: a range starting at column 16380
		/// with 5 columns gives 16380 + 5 - 1 = 16384, which equals the count of a 16384-column
		/// sheet.
		/// </summary>
		public static bool CheckColumnsLimit(Excel.Range range) {
			bool result = false;
			Excel.Worksheet sheet = range != null ? range.Worksheet : null;
			if (sheet != null) {
				Excel.Range sheetColumns = sheet.Columns;
				Excel.Range rangeColumns = range.Columns;
				result = (range.Column + rangeColumns.Count - 1) >= sheetColumns.Count;
				Marshal.ReleaseComObject(sheetColumns);
				Marshal.ReleaseComObject(rangeColumns);
				Marshal.ReleaseComObject(sheet);
			}
			return result;
		}

		/// <summary>
		/// True only when the blank cells cover the whole range. SpecialCells throws when it finds
		/// no blank cells, and that case counts as false.
		/// </summary>
		public static bool CheckIsEmpty(Excel.Range range) {
			bool result = false;
			try {
				Excel.Range cells = range.SpecialCells(Excel.XlCellType.xlCellTypeBlanks, Type.Missing);
				if (cells != null) {
					// CountLarge may exceed int, so both counts are converted to double before
					// comparing.
					result = Convert.ToDouble(cells.CountLarge) == Convert.ToDouble(range.CountLarge);
					Marshal.ReleaseComObject(cells);
				}
			}
			catch (Exception) {
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Calls getArea once per area, using Excel's 1-based Areas index and releasing each area
		/// after its callback; when Areas is null the whole range is passed instead.
		/// </summary>
		public static void EnumAreas(Excel.Range range, Action<Excel.Range> getArea) {
			if (range != null && getArea != null) {
				Excel.Areas areas = range.Areas;
				if (areas != null) {
					if (areas.Count >= 0) {
						for (int areaIndex = 1; areaIndex <= areas.Count; areaIndex++) {
							Excel.Range area = areas[areaIndex];
							if (area != null) {
								getArea(area);
								Marshal.ReleaseComObject(area);
							}
						}
					}
					else {
						getArea(range);
					}
					Marshal.ReleaseComObject(areas);
				}
				else {
					getArea(range);
				}
			}
		}

		/// <summary>
		/// Walks columns 1 to Count, passing each column with its 1-based index; the callback
		/// returns true to stop early, and each column is released after its call.
		/// </summary>
		public static void EnumColumns(Excel.Range range, Func<Excel.Range, int, bool> getColumn) {
			if (range != null && getColumn != null) {
				Excel.Range columns = range.Columns;
				if (columns != null) {
					bool stop = false;
					for (int columnIndex = 1; columnIndex <= columns.Count; columnIndex++) {
						Excel.Range column = columns[columnIndex] as Excel.Range;
						if (column != null) {
							stop = getColumn(column, columnIndex);
							Marshal.ReleaseComObject(column);
						}
						if (stop)
							break;
					}
					Marshal.ReleaseComObject(columns);
				}
			}
		}

		/// <summary>
		/// Tracks the farthest row + rowCount and column + columnCount over all areas (one past the
		/// last cell), then resizes from the range's first cell. Areas A1:B2 and D5:D6 give lastRow
		/// 7 and lastColumn 5, so the result is 7 - 1 = 6 rows by 5 - 1 = 4 columns, A1:D6.
		/// </summary>
		public static Excel.Range GetUnionRange(Excel.Range range, Action<Excel.Range, int, int> getArea = null) {
			if (range != null) {
				int lastRow = 0;
				int lastColumn = 0;
				int countCells = 0;
				EnumAreas(range, delegate(Excel.Range area) {
					GetMetric(area, delegate(int row, int column, int rowCount, int columnCount) {
						if (row + rowCount > lastRow) {
							lastRow = row + rowCount;
						}
						if (column + columnCount > lastColumn) {
							lastColumn = column + columnCount;
						}
						countCells += rowCount * columnCount;
						if (getArea != null) {
							getArea(area, rowCount, columnCount);
						}
					});
				});
				// When no cells were counted, the range itself is measured once for getArea and
				// its Cells collection is returned.
				if (countCells > 0) {
					Excel.Range unionArea = null;
					Excel.Range firstCell = adxRangeUtils.GetCells(range, 1, 1) as Excel.Range;
					if (firstCell != null) {
						unionArea = firstCell.get_Resize(lastRow - range.Row, lastColumn - range.Column) as Excel.Range;
						Marshal.ReleaseComObject(firstCell);
					}
					return unionArea;
				}
				else {
					GetMetric(range, delegate(int row, int column, int rowCount, int columnCount) {
						if (getArea != null) {
							getArea(range, rowCount, columnCount);
						}
					});
					return range.Cells;
				}
			}
			return null;
		}

		/// <summary>
		/// Searches formulas with the * wildcard and partial match, so any non-empty cell is found;
		/// Find returns null when there is none.
		/// </summary>
		public static bool HasData(Excel.Range range) {
			if (range == null)
				return false;
			Excel.Range cell = range.Find("*", Type.Missing, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext);
			if (cell != null) {
				Marshal.ReleaseComObject(cell);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Describes the whole sheet as bounds from (1, 1) with the sheet's full row and column
		/// counts; null when the sheet or either collection is null.
		/// </summary>
		public static RangeBounds GetSheetMetric(Excel._Worksheet sheet) {
			if (sheet == null)
				return null;
			RangeBounds result = null;
			Excel.Range columns = sheet.Columns;
			if (columns != null) {
				Excel.Range rows = sheet.Rows;
				if (rows != null) {
					result = new RangeBounds(1, 1, rows.Count, columns.Count);
					Marshal.ReleaseComObject(rows);
				}
				Marshal.ReleaseComObject(columns);
			}
			return result;
		}

		/// <summary>
		/// callback is invoked without a null check, so it must be non-null.
		/// </summary>
		public static void GetMetric(Excel.Range range, Action<int, int, int, int> callback) {
			if (range != null) {
				Excel.Range columns = range.Columns;
				Excel.Range rows = range.Rows;
				callback(range.Row, range.Column, rows.Count, columns.Count);
				Marshal.ReleaseComObject(rows);
				Marshal.ReleaseComObject(columns);
			}
		}

		public static RangeBounds GetMetric(Excel.Range range) {
			RangeBounds result = null;
			if (range != null) {
				Excel.Range columns = range.Columns;
				Excel.Range rows = range.Rows;
				result = new RangeBounds(range.Row, range.Column, rows.Count, columns.Count);
				Marshal.ReleaseComObject(rows);
				Marshal.ReleaseComObject(columns);
			}
			return result;
		}

		/// <summary>
		/// Lower bounds are row and col instead of 0, so indices can match sheet coordinates: (5,
		/// 3, 2, 4) allows [5..6, 3..6].
		/// </summary>
		public static object[,] CreateArray(int row, int col, int rowCount, int columnCount) {
			return (object[,])Array.CreateInstance(typeof(object), new int[] {rowCount, columnCount}, new int[] {row, col});
		}
		
		public static object[,] GetValues(Excel.Range range) {
			object[,] values = null;
			if (range != null) {
				// Defaults to 1 when Cells is null, which sends the value down the single-cell
				// path.
				int cellsCount = 1;
				Excel.Range cells = range.Cells;
				if (cells != null) {
					cellsCount = cells.Count;
					Marshal.ReleaseComObject(cells);
				}
				object rangeValue = range.Value2;
				// A multi-cell Value2 is already a 1-based object[,], but a single cell yields a
				// scalar, so it is wrapped in a 1x1 array with lower bounds 1 to give callers one
				// shape.
				if (cellsCount > 1) {
					values = (object[,])rangeValue;
				}
				else {
					values = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
					values.SetValue(rangeValue, 1, 1);
				}
			}
			return values;
		}

		/// <summary>
		/// Builds one flag per column of the range's first row; columns missing from Excel's
		/// visible-cells result stay false, and a single column is marked visible without querying
		/// Excel.
		/// </summary>
		public static bool[] GetColumnVisibleMask(Excel.Range range) {
			bool[] result = null;
			if (range != null) {
				Excel.Range row = adxRangeUtils.GetRows(range, 1);
				if (row != null) {
					int totalColumns = GetColumnsCount(row);
					result = new bool[totalColumns];
					if (totalColumns > 1) {
						// Null when there are no visible cells: the mask stays all false.
						Excel.Range visible = adxRangeUtils.SpecialCells(row, Excel.XlCellType.xlCellTypeVisible);
						if (visible != null) {
							EnumAreas(visible, delegate(Excel.Range area) {
								// Converts the area's sheet column to an offset in the mask: for a
								// row starting at column 3 and an area at column 5 spanning 2
								// columns, indices 2 and 3 are set.
								int areaStart = area.Column - row.Column;
								int areaCount = GetColumnsCount(area);
								for (int index = areaStart; index < areaStart + areaCount; index++) {
									// Ignores any part of an area that lies beyond the mask.
									if (index < totalColumns) {
										result[index] = true;
									}
								}
							});
							Marshal.ReleaseComObject(visible);
						}
					}
					else {
						result[0] = true;
					}
					Marshal.ReleaseComObject(row);
				}
			}
			return result;
		}

		/// <summary>
		/// Mirrors GetColumnVisibleMask for rows, measured on the range's first column.
		/// </summary>
		public static bool[] GetRowVisibleMask(Excel.Range range) {
			bool[] result = null;
			if (range != null) {
				Excel.Range columns = range.Columns;
				var column = columns[1, Type.Missing] as Excel.Range;
				adxUtils.ReleaseComObject(columns);
				if (column != null) {
					int totalRows = GetRowsCount(column);
					result = new bool[totalRows];
					if (totalRows > 1) {
						// Null when there are no visible cells: the mask stays all false.
						Excel.Range visible = adxRangeUtils.SpecialCells(column, Excel.XlCellType.xlCellTypeVisible);
						if (visible != null) {
							EnumAreas(visible, delegate(Excel.Range area) {
								int areaStart = area.Row - column.Row;
								int areaCount = GetRowsCount(area);
								for (int index = areaStart; index < areaStart + areaCount; index++) {
									if (index < totalRows) {
										result[index] = true;
									}
								}
							});
							Marshal.ReleaseComObject(visible);
						}
					}
					else {
						result[0] = true;
					}
					Marshal.ReleaseComObject(column);
				}
			}
			return result;
		}

		/// <summary>
		/// Returns 1 when Rows is null so callers can size arrays without a null check.
		/// </summary>
		public static int GetRowsCount(Excel.Range range) {
			Excel.Range rows = range.Rows;
			if (rows != null) {
				int result = rows.Count;
				Marshal.ReleaseComObject(rows);
				return result;
			}
			return 1;
		}

		public static int GetColumnsCount(Excel.Range range) {
			Excel.Range columns = range.Columns;
			if (columns != null) {
				int result = columns.Count;
				Marshal.ReleaseComObject(columns);
				return result;
			}
			return 1;
		}

		/// <summary>
		/// With no parts or a single part, the whole range goes to getPart with its own bounds and
		/// the return value is ignored. Otherwise each part with positive size is rebuilt from the
		/// sheet's cells. Unlike EnumColumns, getPart returns true to continue and false to stop.
		/// </summary>
		public static void processByParts(Excel.Range range, List<RangeBounds> parts, Func<Excel.Range, RangeBounds, bool> getPart) {
			if (range != null && getPart != null) {
				if (parts == null || parts.Count <= 1) {
					var bounds = GetMetric(range);
					getPart(range, bounds);
				}
				else {
					bool stop = false;
					Excel.Worksheet sheet = range.Worksheet;
					if (sheet != null) {
						foreach (var part in parts) {
							if ((part.RowCount > 0) && (part.ColumnCount > 0)) {
								Excel.Range baseTo = adxWorksheetUtils.GetCells(sheet, part.Row, part.Column) as Excel.Range;
								if (baseTo != null) {
									Excel.Range currentTo = baseTo.get_Resize(part.RowCount, part.ColumnCount) as Excel.Range;
									if (currentTo != null) {
										stop = !getPart(currentTo, part);
										Marshal.ReleaseComObject(currentTo);
									}
									Marshal.ReleaseComObject(baseTo);
								}
								if (stop)
									break;
							}
						}
						Marshal.ReleaseComObject(sheet);
					}
				}
			}
		}
		
		/// <summary>
		/// Splits the full bounds through RangeBounds.processByRows with maxRows; with at most one
		/// part, getPart receives the original range and its full bounds.
		/// </summary>
		public static void processByRows(Excel.Range range, int maxRows, Func<Excel.Range, RangeBounds, bool> getPart) {
			if (range != null && getPart != null) {
				var fullBounds = GetMetric(range);
				var parts = fullBounds.processByRows(maxRows);
				if (parts.Count <= 1) {
					getPart(range, fullBounds);
				}
				else {
					processByParts(range, parts, getPart);
				}
			}
		}
		
		/// <summary>
		/// Column counterpart of processByRows, splitting through RangeBounds.processByColumns with
		/// maxColumns.
		/// </summary>
		public static void processByColumns(Excel.Range range, int maxColumns, Func<Excel.Range, RangeBounds, bool> getPart) {
			if (range != null && getPart != null) {
				var fullBounds = GetMetric(range);
				var parts = fullBounds.processByColumns(maxColumns);
				if (parts.Count <= 1) {
					getPart(range, fullBounds);
				}
				else {
					processByParts(range, parts, getPart);
				}
			}
		}
	}
}
