/*
 * Static helpers over Excel COM ranges: measuring ranges and sheets, walking areas and columns,
 * reading values into 1-based arrays, building visibility masks and cutting large ranges into row
 * or column blocks described by RangeBounds. Most methods release the COM objects they fetch
 * (worksheets, Rows, Columns, Areas, sub-ranges) with Marshal.ReleaseComObject before returning,
 * so a range passed to a callback is valid only inside that callback. Callbacks that return bool
 * decide whether the walk goes on: true continues, false stops. Methods that return a range hand
 * that object to the caller.
 */
using ObroVik.AddIns.XL;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.TextToDatetime {
	class ExcelHelper
	{
        /// <summary>
        /// Fetches the worksheet, reads its UsedRange and releases the worksheet; the returned
        /// range is the caller's. Returns null when the worksheet is null.
        /// </summary>
        public static Excel.Range GetSheetUsedRange(Excel.Range range)
        {
            Excel.Range result = null;
            Excel.Worksheet sheet = range.Worksheet;
            if (sheet != null)
            {
                result = GetSheetUsedRange(sheet);
                Marshal.ReleaseComObject(sheet);
            }
            return result;
        }
        public static Excel.Range GetSheetUsedRange(Excel.Worksheet sheet)
        {
            return sheet != null ? sheet.UsedRange : null;
        }
        /// <summary>
        /// Builds a range at bounds on the base range's worksheet, passes it to the callback and
        /// releases it afterwards. Returns true only when the callback was called, and false for a
        /// null base range, a null callback or a failed lookup.
        /// </summary>
        public static bool GetRange(Excel.Range baseRange, RangeBounds bounds, Action<Excel.Range, RangeBounds> getRange)
        {
            bool result = false;
            if (baseRange != null && getRange != null)
            {
                Excel.Worksheet worksheet = baseRange.Worksheet;
                Excel.Range rootRange = worksheet.GetCells(bounds.Row, bounds.Column);
                if (rootRange != null)
                {
                    Excel.Range newRange = rootRange.Resize[bounds.RowCount, bounds.ColumnCount];
                    if (newRange != null)
                    {
                        if (getRange != null) getRange(newRange, bounds);
                        result = true;
                        Marshal.ReleaseComObject(newRange);
                    }
                    Marshal.ReleaseComObject(rootRange);
                }
                Marshal.ReleaseComObject(worksheet);
            }
            return result;
        }
        /// <summary>
        /// True when the range reaches the sheet's last column: a range starting at column 16380
        /// with 5 columns gives 16380 + 5 - 1 = 16384, which is at least 16384 on a sheet with that
        /// many columns.
        /// </summary>
        public static bool CheckColumnsLimit(Excel.Range range)
        {
            bool result = false;
            Excel.Worksheet worksheet = range != null ? range.Worksheet : null;
            if (worksheet != null)
            {
                Excel.Range sheetColumns = worksheet.Columns;
                Excel.Range columns = range.Columns;
                result = (range.Column + columns.Count - 1) >= sheetColumns.Count;
                Marshal.ReleaseComObject(sheetColumns);
                Marshal.ReleaseComObject(columns);
                Marshal.ReleaseComObject(worksheet);
            }
            return result;
        }
        /// <summary>
        /// True when the blank cells cover the whole range. SpecialCells throws when no cell matches
        /// the filter, so the catch turns "no blank cells" into false.
        /// </summary>
        public static bool CheckIsEmpty(Excel.Range range)
        {
            bool result = false;
            try
            {
                Excel.Range cells = range.SpecialCells(Excel.XlCellType.xlCellTypeBlanks, Type.Missing);
                if (cells != null)
                {
                    // CountLarge comes back as an object, so both counts are converted to double
                    // before comparing.
                    result = Convert.ToDouble(cells.CountLarge) == Convert.ToDouble(range.CountLarge);
                    Marshal.ReleaseComObject(cells);
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Areas are 1-based, and each area is released right after its callback, so the callback
        /// must not keep it. When Areas is null, the callback gets the original range instead, and
        /// that range is not released here.
        /// </summary>
        public static void EnumAreas(Excel.Range range, Action<Excel.Range> getArea)
        {
            if (range != null && getArea != null)
            {
                Excel.Areas areas = range.Areas;
                if (areas != null)
                {
                    if (areas.Count >= 0)
                    {
                        // enumerate areas
                        for (int i = 1; i <= areas.Count; i++)
                        {
                            Excel.Range area = areas[i];
                            if (area != null)
                            {
                                getArea(area);
                                Marshal.ReleaseComObject(area);
                            }
                        }
                    }
                    else
                    {
                        getArea(range);
                    }

                    Marshal.ReleaseComObject(areas);
                }
                else
                {
                    getArea(range);
                }
            }
        }

        /// <summary>
        /// Columns are passed with their 1-based index. The loop stops as soon as the callback
        /// returns false; a null column keeps the previous answer, so a null first column also
        /// stops it.
        /// </summary>
        public static void EnumColumns(Excel.Range range, Func<Excel.Range, int, bool> getColumn)
        {
            if (range != null && getColumn != null)
            {
                Excel.Range columns = range.Columns;
                if (columns != null)
                {
                    bool done = false;
                    for (int i = 1; i <= columns.Count; i++)
                    {
                        Excel.Range column = columns[i] as Excel.Range;
                        if (column != null)
                        {
                            done = getColumn(column, i);
                            Marshal.ReleaseComObject(column);
                        }
                        if (!done) break;
                    }
                    Marshal.ReleaseComObject(columns);
                }
            }
        }

        /// <summary>
        /// Tracks the exclusive bottom and right edges over all areas and resizes from the range's
        /// first cell. Example: a range starting at row 2 with areas rows 2-4 (idx 2, rows 3, edge
        /// 5) and rows 6-7 (idx 6, rows 2, edge 8) gives 8 - 2 = 6 rows, covering rows 2 through 7.
        /// Each area is also passed to getArea with its row and column counts.
        /// </summary>
        public static Excel.Range GetUnionRange(Excel.Range range, Action<Excel.Range, int, int> getArea = null)
        {
            if (range != null)
            {
                // union range it is range that contains rect that bounds all areas
                int lastRow = 0;
                int lastColumn = 0;
                int countCells = 0;
                EnumAreas(range, area =>
                {
                    GetMetric(area, (idx, col, rows, cols) =>
                    {
                        // update last
                        if (idx + rows > lastRow) lastRow = idx + rows;
                        if (col + cols > lastColumn) lastColumn = col + cols;

                        // do area
                        countCells += rows * cols;

                        // callback
                        if (getArea != null) getArea(area, rows, cols);
                    });
                });
                if (countCells > 0)
                {
                    Excel.Range unionRange = null;
                    Excel.Range rootRange = range.GetCells(1, 1);
                    if (rootRange != null)
                    {
                        unionRange = rootRange.Resize[lastRow - range.Row, lastColumn - range.Column];
                        Marshal.ReleaseComObject(rootRange);
                    }
                    return unionRange;
                }
                else
                {
                    // With no cells counted, getArea receives the whole range once and the range's
                    // Cells are returned.
                    GetMetric(range, (idx, col, rows, cols) =>
                    {
                        // do area
                        if (getArea != null) getArea(range, rows, cols);
                    });
                    return range.Cells;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds "*" over values with a partial match, which hits any cell showing a non-empty
        /// value; no match returns null, which gives false.
        /// </summary>
        public static bool HasData(Excel.Range range)
        {
            if (range == null) return false;
            Excel.Range newRange = range.Find("*",
                Type.Missing, Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues,
                Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext,
                Type.Missing, Type.Missing, Type.Missing);
            if (newRange != null)
            {
                Marshal.ReleaseComObject(newRange);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Bounds of the whole sheet from row 1, column 1 using the sheet's full row and column
        /// counts; null when the sheet, Rows or Columns is null.
        /// </summary>
        public static RangeBounds GetSheetMetric(Excel._Worksheet sheet)
        {
            if (sheet == null) return null;
            RangeBounds bounds = null;
            Excel.Range columns = sheet.Columns;
            if (columns != null)
            {
                Excel.Range rows = sheet.Rows;
                if (rows != null)
                {
                    bounds = new RangeBounds(1, 1, rows.Count, columns.Count);
                    Marshal.ReleaseComObject(rows);
                }
                Marshal.ReleaseComObject(columns);
            }
            return bounds;
        }

        /// <summary>
        /// Callback order is row, column, row count, column count; the Rows and Columns objects are
        /// released after the callback.
        /// </summary>
        public static void GetMetric(Excel.Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {
                Excel.Range cols = range.Columns;
                Excel.Range rows = range.Rows;
                callback(range.Row, range.Column, rows.Count, cols.Count);
                Marshal.ReleaseComObject(rows);
                Marshal.ReleaseComObject(cols);
            }
        }

        public static RangeBounds GetMetric(Excel.Range range)
        {
            RangeBounds metric = null;
            if (range != null)
            {
                Excel.Range cols = range.Columns;
                Excel.Range rows = range.Rows;
                metric = new RangeBounds(range.Row, range.Column, rows.Count, cols.Count);
                Marshal.ReleaseComObject(rows);
                Marshal.ReleaseComObject(cols);
            }
            return metric;
        }

        /// <summary>
        /// The lower bounds are set to row and col, so CreateArray(1, 1, r, c) has the same 1-based
        /// layout as a multi-cell Value array from Excel.
        /// </summary>
        public static object[,] CreateArray(int row, int col, int rowCount, int columnCount)
        {
            return (object[,])Array.CreateInstance(typeof(object), new int[] { rowCount, columnCount }, new int[] { row, col });
        }
        /// <summary>
        /// A single cell's Value is a scalar, not an array, so it is wrapped into a 1x1 array with
        /// lower bounds 1; callers can then index [1,1] whether the range had one cell or many.
        /// Count falls back to 1 when Cells is null.
        /// </summary>
        public static object[,] GetValues(Excel.Range range)
        {
            object[,] result = null;
            if (range != null)
            {
                int count = 1;
                Excel.Range cells = range.Cells;
                if (cells != null)
                {
                    count = cells.Count;
                    Marshal.ReleaseComObject(cells);
                }

                object values = range.Value;
                // multiple cells
                if (count > 1)
                {
                    result = (object[,])values;
                }
                else
                {
                    result = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
                    result.SetValue(values, 1, 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks only the range's first row. Index 0 is the range's first column, and a column
        /// counts as visible when any visible area covers it. Example: columns C:F with D hidden
        /// give areas C (start 0, 1 column) and E:F (start 2, 2 columns), so the mask is true,
        /// false, true, true. A single column is marked visible without asking Excel.
        /// </summary>
        public static bool[] GetColumnVisibleMask(Excel.Range range)
        {
            bool[] result = null;
            if (range != null)
            {
                // columns and rows full range row/column cell find
                Excel.Range row = range.GetRows(1);
                if (row != null)
                {
                    int totalColumns = GetColumnsCount(row);
                    result = new bool[totalColumns];
                    if (totalColumns > 1)
                    {
                        Excel.Range visibleCells = row.SpecialCells(Excel.XlCellType.xlCellTypeVisible, Type.Missing);
                        if (visibleCells != null)
                        {
                            EnumAreas(visibleCells, area =>
                            {
                                int columnStart = area.Column - row.Column;
                                int countColumns = GetColumnsCount(area);
                                for (int i = columnStart; i < (columnStart + countColumns); i++)
                                {
                                    if (i < totalColumns)
                                    {
                                        result[i] = true;
                                    }
                                }
                            });
                            Marshal.ReleaseComObject(visibleCells);
                        }
                    }
                    else
                    {
                        result[0] = true;
                    }
                    Marshal.ReleaseComObject(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Same method as the column mask, but over the range's first column: index 0 is the
        /// range's first row, and entries are set from the rows of the visible areas.
        /// </summary>
        public static bool[] GetRowVisibleMask(Excel.Range range)
        {
            bool[] result = null;
            if (range != null)
            {
                // columns and rows full range row/column cell find
                Excel.Range columns = range.Columns;
                Excel.Range firstColumn = columns[1] as Excel.Range;
                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(columns);
                if (firstColumn != null)
                {
                    int totalRows = GetRowsCount(firstColumn);
                    result = new bool[totalRows];
                    if (totalRows > 1)
                    {
                        Excel.Range visibleCells = firstColumn.SpecialCells(Excel.XlCellType.xlCellTypeVisible, Type.Missing);
                        if (visibleCells != null)
                        {
                            EnumAreas(visibleCells, area =>
                            {
                                int columnStart = area.Row - firstColumn.Row;
                                int countRows = GetRowsCount(area);
                                for (int i = columnStart; i < (columnStart + countRows); i++)
                                {
                                    if (i < totalRows)
                                    {
                                        result[i] = true;
                                    }
                                }
                            });
                            Marshal.ReleaseComObject(visibleCells);
                        }
                    }
                    else
                    {
                        result[0] = true;
                    }
                    Marshal.ReleaseComObject(firstColumn);
                }
            }
            return result;
        }

        /// <summary>
        /// Falls back to 1 when Rows is null; the column version below does the same with Columns.
        /// </summary>
        public static int GetRowsCount(Excel.Range range)
        {
            Excel.Range rows = range.Rows;
            if (rows != null)
            {
                int result = rows.Count;
                Marshal.ReleaseComObject(rows);
                return result;
            }
            return 1;
        }

        public static int GetColumnsCount(Excel.Range range)
        {
            Excel.Range columns = range.Columns;
            if (columns != null)
            {
                int result = columns.Count;
                Marshal.ReleaseComObject(columns);
                return result;
            }
            return 1;
        }
        /// <summary>
        /// With no part list or only one part, the callback gets the whole range and its bounds.
        /// Otherwise each part with at least one row and one column becomes a range on the
        /// worksheet, is passed in and is released; a false return stops the remaining parts.
        /// </summary>
        public static void processByParts(Excel.Range range, List<RangeBounds> parts, Func<Excel.Range, RangeBounds, bool> getPart)
        {
            if (range != null && getPart != null)
            {
                if (parts == null || parts.Count <= 1)
                {
                    RangeBounds metric = GetMetric(range);
                    getPart(range, metric);
                }
                else
                {
                    bool done = false;
                    Excel.Worksheet worksheet = range.Worksheet;
                    if (worksheet != null)
                    {
                        foreach (RangeBounds bounds in parts)
                        {
                            if (bounds.RowCount > 0 && bounds.ColumnCount > 0)
                            {
                                Excel.Range rootRange = worksheet.GetCells(bounds.Row, bounds.Column);
                                if (rootRange != null)
                                {
                                    Excel.Range newRange = rootRange.Resize[bounds.RowCount, bounds.ColumnCount];
                                    if (newRange != null)
                                    {
                                        done = !getPart(newRange, bounds);
                                        Marshal.ReleaseComObject(newRange);
                                    }
                                    Marshal.ReleaseComObject(rootRange);
                                }
                                if (done) break;
                            }
                        }
                        Marshal.ReleaseComObject(worksheet);
                    }
                }
            }
        }
        /// <summary>
        /// Cuts the range into full-width bands of at most maxRows rows; 2500 rows with maxRows
        /// 1000 give bands of 1000, 1000 and 500. A single band goes straight to the callback.
        /// </summary>
        public static void processByRows(Excel.Range range, int maxRows, Func<Excel.Range, RangeBounds, bool> getPart)
        {
            if (range != null && getPart != null)
            {
                RangeBounds metric = GetMetric(range);
                List<RangeBounds> parts = metric.processByRows(maxRows);
                if (parts.Count <= 1)
                {
                    getPart(range, metric);
                }
                else
                {
                    // else process by parts
                    processByParts(range, parts, getPart);
                }
            }
        }
        /// <summary>
        /// Column counterpart of processByRows: full-height strips of at most maxColumns columns.
        /// </summary>
        public static void processByColumns(Excel.Range range, int maxColumns, Func<Excel.Range, RangeBounds, bool> getPart)
        {
            if (range != null && getPart != null)
            {
                RangeBounds metric = GetMetric(range);
                List<RangeBounds> parts = metric.processByColumns(maxColumns);
                if (parts.Count <= 1)
                {
                    getPart(range, metric);
                }
                else
                {
                    // else process by parts
                    processByParts(range, parts, getPart);
                }
            }
        }
    }
}
