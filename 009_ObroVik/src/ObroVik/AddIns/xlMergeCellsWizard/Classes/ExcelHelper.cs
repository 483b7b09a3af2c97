/*
 * Static helpers that wrap Excel interop calls for the merge-cells wizard: measuring ranges,
 * reading values and visibility, enumerating areas and columns, cutting a range into smaller
 * blocks and merging cells. Intermediate COM objects such as the worksheet, Rows, Columns, Areas
 * and single cells are mostly released with Marshal.ReleaseComObject before a helper returns. The
 * enumerating and splitting methods pass a range to a callback and release it as soon as the
 * callback returns, so a callback must finish its work inside the call and not keep the reference.
 * Splitting first computes the pieces as RangeBounds, then rebuilds each piece from the
 * worksheet's absolute cell coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Application = Microsoft.Office.Interop.Excel.Application;
using XlCellType = Microsoft.Office.Interop.Excel.XlCellType;

namespace ObroVik.AddIns.xlMergeCellsWizard.Classes
{

    #region class ExcelHelper
    internal class ExcelHelper
    {
        #region Public methods
        /// <summary>
        ///     Return sheet uesd range
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static Range GetSheetUsedRange(Range range)
        {
            Range result = null;
            // Only the worksheet taken from the range is released here. The returned UsedRange is
            // a separate COM object that the caller owns, and the result is null when the range
            // yields no worksheet.
            Worksheet wsh = range.Worksheet;
            if (wsh != null)
            {
                result = GetSheetUsedRange(wsh);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(wsh);
            }
            return result;
        }

        /// <summary>
        ///     Return sheet uesd range
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static Range GetSheetUsedRange(Worksheet sheet)
        {
            if (sheet == null) return null;
            return sheet.UsedRange;
        }


        /// <summary>
        /// Builds a rowCount x columnCount block whose top-left is the absolute sheet cell (row,
        /// col). baseRange only supplies the worksheet, so the coordinates are not relative to it;
        /// for example, row 3, col 2 and a 4 x 2 size give B3:C6. The block is handed to getRange
        /// and released right after, and true is returned only when a block was built and passed
        /// on.
        /// </summary>
        public static bool GetRange(Range baseRange, int row, int col, int rowCount, int columnCount, Action<Range> getRange)
        {
            bool result = false;
            if (baseRange == null || getRange == null) return result;
            Range range;
            Worksheet wsh = baseRange.Worksheet;
            Range start = wsh.Cells[row, col] as Range;
            if (start != null)
            {
                range = start.Resize[rowCount, columnCount];
                if (range != null)
                {
                    if (getRange != null)
                    {
                        getRange.Invoke(range);
                    }
                    result = true;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(start);
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(wsh);

            return result;
        }

        /// <summary>
        ///     Check if this range affect columns limit
        /// </summary>
        /// <param name="range">the range</param>
        /// <returns></returns>
        public static bool CheckColumnsLimit(Range range)
        {
            bool result = false;
            Worksheet sheet = range?.Worksheet;
            if (sheet != null)
            {
                Range columns = sheet.Columns;
                Range rangeColumns = range.Columns;
                // range.Column + count - 1 is the index of the range's last column, and the result
                // is true when that reaches the sheet's final column. Example: with N sheet
                // columns, a 3-column range starting at column N-2 ends at N, so true; starting at
                // N-3 it ends at N-1, so false.
                result = range.Column + rangeColumns.Count - 1 >= columns.Count;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeColumns);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
            }
            return result;
        }

        /// <summary>
        /// Check if the blank cells cover the whole range
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool CheckIsEmpty(Range range)
        {
            // The range is treated as empty when the blanks cover every cell. When SpecialCells
            // finds no blank cells Excel throws, and the catch below returns false.
            bool result = false;
            try
            {
                Range cells = range.SpecialCells(XlCellType.xlCellTypeBlanks);
                if (cells != null)
                {
                    // CountLarge comes back as object and can exceed int on large ranges, so both
                    // counts are compared as doubles.
                    result = Convert.ToDouble(cells.CountLarge) == Convert.ToDouble(range.CountLarge);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cells);
                }
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        ///     Enum area from a range
        /// </summary>
        /// <param name="range">the range</param>
        /// <param name="getArea">calback for each area</param>
        public static void EnumAreas(Range range, Action<Range> getArea)
        {
            // Areas is a 1-based collection with one contiguous block per area; a plain
            // rectangular range has a single area. Each area is released after its callback, and
            // when Areas cannot be obtained the callback receives the original range instead.
            if (range != null && getArea != null)
            {
                Areas areasParent = range.Areas;
                if (areasParent != null)
                {
                    if (areasParent.Count >= 0)
                    {
                        for (int i = 1; i <= areasParent.Count; i++)
                        {
                            Range area = areasParent[i];
                            if (area != null)
                            {
                                getArea.Invoke(area);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(area);
                            }

                        }
                    }
                    else
                        getArea.Invoke(range);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(areasParent);
                }
                else
                    getArea.Invoke(range);
            }
        }

        /// <summary>
        ///     Enum columns from range
        /// </summary>
        /// <param name="range">the range</param>
        /// <param name="getColumn">calback for each column, returns false to stop</param>
        public static void EnumColumns(Range range, Func<Range, int, bool> getColumn)
        {
            // Columns are visited left to right with a 1-based index relative to the range. The
            // loop stops as soon as the callback returns false, and each column object is released
            // after its callback.
            if (range != null && getColumn != null)
            {
                Range columnsParent = range.Columns;
                if (columnsParent != null)
                {
                    bool continueLoop = false;
                    for (int i = 1; i <= columnsParent.Count; i++)
                    {
                        Range column = columnsParent[i] as Range;
                        if (column != null)
                        {
                            continueLoop = getColumn.Invoke(column, i);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(column);
                        }
                        if (!continueLoop)
                            break;

                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(columnsParent);
                }
            }
        }

        /// <summary>
        ///     Return union area of a range
        ///     Or return NULL if no union area and callback getArea for each area.
        /// </summary>
        /// <param name="range">the base range</param>
        /// <param name="getArea">callback for each area that contain union</param>
        /// <returns></returns>
        public static Range GetUnionRange(Range range, Action<Range, int, int> getArea = null)
        {
            if (range != null)
            {
                int lastRow = 0;
                int lastColumn = 0;
                int countCells = 0;
                // Each area reports its own top-left and size. lastRow and lastColumn keep the
                // largest exclusive bottom and right edges seen, and countCells totals the cells;
                // for example, areas A1:B2 and D5:D6 end with lastRow 7, lastColumn 5 and
                // countCells 6.
                EnumAreas(range, delegate (Range area)
                {
                    GetMetric(area, delegate (int row, int column, int rowCount, int columnCount)
                    {
                        if (row + rowCount > lastRow)
                            lastRow = row + rowCount;
                        if (column + columnCount > lastColumn)
                            lastColumn = column + columnCount;
                        countCells += rowCount * columnCount;
                        // getArea sees each area with that area's own row and column counts;
                        // EnumAreas releases the area once this returns.
                        if (getArea != null)
                        {
                            getArea.Invoke(area, rowCount, columnCount);
                        }
                    });
                });
                if (countCells > 0)
                {
                    Range result = null;
                    Range beginR = range.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                    if (beginR != null)
                    {
                        // The result starts at the range's first cell, the top-left of its first
                        // area, and is sized out to the edges found. The example above yields 7 -
                        // 1 = 6 rows and 5 - 1 = 4 columns, which is A1:D6, a new COM object owned
                        // by the caller.
                        result = beginR.Resize[lastRow - range.Row, lastColumn - range.Column];
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(beginR);
                    }
                    return result;
                }
                else
                {
                    // When no cells were counted, the range is reported to getArea as one block
                    // and its Cells object is returned.
                    GetMetric(range, delegate (int row, int column, int rowCount, int columnCount)
                    {
                        if (getArea != null)
                        {
                            getArea.Invoke(range, rowCount, columnCount);
                        }
                    });
                    return range.Cells;
                }
            }
            return null;
        }

        /// <summary>
        ///     Check if range data
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool HasData(Range range)
        {
            if (range == null) return false;
            // Searching values for "*" with partial matching finds the first cell whose value is
            // not empty. Find returns null when nothing matches, so a non-null result is enough,
            // and the found cell is released at once.
            Range rng = range.Find("*", Type.Missing, XlFindLookIn.xlValues, XlLookAt.xlPart, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, Type.Missing, Type.Missing, Type.Missing);
            if (rng != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rng);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Describes the whole worksheet grid: it starts at row 1, column 1 and spans every row and
        /// column of the sheet, which makes it the largest bounds any range on that sheet can have.
        /// Null when the sheet, its Rows or its Columns is null.
        /// </summary>
        public static RangeBounds GetSheetMetric(_Worksheet sheet)
        {
            if (sheet == null) return null;
            RangeBounds result = null;
            Range columns = sheet.Columns;
            if (columns != null)
            {
                Range rows = sheet.Rows;
                if (rows != null)
                {
                    result = new RangeBounds(1, 1, rows.Count, columns.Count);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
            }
            return result;
        }

        /// <summary>
        /// Passes the top-left row and column, then the row and column counts, to callback in that
        /// order. For a multi-area range Excel reports all of these from the first area only, so
        /// GetUnionRange measures each area separately.
        /// </summary>
        public static void GetMetric(Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {
                Range columns = range.Columns;
                Range rows = range.Rows;
                callback.Invoke(range.Row, range.Column, rows.Count, columns.Count);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
            }
        }


        /// <summary>
        /// Same measurement as the callback overload, returned as RangeBounds, or null for a null
        /// range.
        /// </summary>
        public static RangeBounds GetMetric(Range range)
        {
            RangeBounds result = null;
            if (range != null)
            {
                Range columns = range.Columns;
                Range rows = range.Rows;
                result = new RangeBounds(range.Row, range.Column, rows.Count, columns.Count);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
            }
            return result;
        }

        /// <summary>
        /// Creates an object array whose first index starts at row and second at col, so entries
        /// can be addressed with sheet coordinates. Example: CreateArray(5, 2, 3, 4) accepts
        /// indices [5..7, 2..5].
        /// </summary>
        public static object[,] CreateArray(int row, int col, int rowCount, int columnCount)
        {
            var sizes = new[] { rowCount, columnCount };
            var lowerBounds = new[] { row, col };
            object oArray = Array.CreateInstance(typeof(Object), sizes, lowerBounds);
            return oArray as Object[,];
        }

        /// <summary>
        ///     Get values from range
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static object[,] GetValues(Range range)
        {
            // Range.Value gives a 1-based two-dimensional array for several cells but a bare value
            // for one cell. The bare value is wrapped in a 1x1 array with lower bounds 1, so
            // callers index both cases from [1, 1].
            object[,] result = null;
            if (range != null)
            {
                int count = 1;
                Range cells = range.Cells;
                if (cells != null)
                {
                    count = cells.Count;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cells);
                }
                object arrVals = range.Value;
                if (count > 1)
                {
                    result = (Object[,])arrVals;
                }
                else
                {
                    result =
                        (Object[,])Array.CreateInstance(typeof(Object), new[] { 1, 1 }, new[] { 1, 1 });
                    result.SetValue(arrVals, 1, 1);
                }

            }
            return result;
        }

        /// <summary>
        /// Returns one flag per column of the range, true when that column is visible, judged from
        /// the range's first row. The visible cells come back as areas, and each area sets the
        /// flags from its offset to the row's first column. Example: a row spanning C:G with D and
        /// F hidden yields areas C, E and G, so flags 0, 2 and 4 are true.
        /// </summary>
        public static bool[] GetColumnVisibleMask(Range range)
        {
            bool[] result = null;
            if (range != null)
            {
                Range row = range.Rows[1] as Range;
                if (row != null)
                {
                    int totalColumns = GetColumnsCount(row);
                    result = new bool[totalColumns];
                    // SpecialCells on a single cell searches the sheet's used range instead of
                    // that cell, so a one-column range is marked visible without calling it.
                    if (totalColumns > 1)
                    {
                        Range visibleCells = row.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeVisible);
                        if (visibleCells != null)
                        {
                            EnumAreas(visibleCells, delegate (Range area)
                            {
                                int start = area.Column - row.Column;
                                int count = GetColumnsCount(area);
                                for (int i = start; i < start + count; ++i)
                                {
                                    if (i < totalColumns) result[i] = true;
                                }
                            });
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(visibleCells);
                        }
                    }
                    else
                    {
                        result[0] = true;
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors GetColumnVisibleMask for rows, read from the range's first column. Flag i is
        /// true when sheet row Row + i is visible, and a one-row range is marked visible without
        /// calling SpecialCells.
        /// </summary>
        public static bool[] GetRowVisibleMask(Range range)
        {
            bool[] result = null;
            if (range != null)
            {
                Range column = range.Columns[1] as Range;
                if (column != null)
                {
                    int totalRows = GetRowsCount(column);
                    result = new bool[totalRows];

                    if (totalRows > 1)
                    {
                        Range visibleCells = column.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeVisible);
                        if (visibleCells != null)
                        {
                            EnumAreas(visibleCells, delegate (Range area)
                            {
                                int start = area.Row - column.Row;
                                int count = GetRowsCount(area);
                                for (int i = start; i < start + count; ++i)
                                {
                                    if (i < totalRows) result[i] = true;
                                }
                            });
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(visibleCells);
                        }
                    }
                    else
                    {
                        result[0] = true;
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(column);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts the rows of the range, or of its first area when it has several. The Rows object
        /// is released before returning, and the count falls back to 1 when Rows is null.
        /// </summary>
        public static int GetRowsCount(Range range)
        {
            Range rows = range.Rows;
            if (rows != null)
            {
                int result = rows.Count;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
                return result;
            }
            return 1;
        }

        /// <summary>
        /// Column counterpart of GetRowsCount, with the same fallback to 1.
        /// </summary>
        public static int GetColumnsCount(Range range)
        {
            Range columns = range.Columns;
            if (columns != null)
            {
                int result = columns.Count;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
                return result;
            }
            return 1;
        }

        /// <summary>
        /// Cuts the range into blocks of about maxCellsinPart cells and columnSize columns wide,
        /// where a columnSize below 1 means the full width; RangeBounds.SplitByParts computes the
        /// blocks. When that yields a single block, the callback gets the original range itself and
        /// its return value is ignored.
        /// </summary>
        public static void SplitByParts(Range range, int maxCellsinPart, int columnSize, Func<Range, RangeBounds, bool> getPart)
        {
            if (range == null || getPart == null) return;
            RangeBounds bounds = GetMetric(range);
            List<RangeBounds> list = bounds.SplitByParts(maxCellsinPart, columnSize < 1 ? bounds.ColumnCount : columnSize);
            if (list.Count <= 1)
            {
                getPart.Invoke(range, bounds);
                return;
            }
            SplitByParts(range, list, getPart);
        }


        /// <summary>
        /// Turns each bounds into a range built from absolute sheet coordinates, skipping any with
        /// zero rows or columns. getPart is called on each in list order until it returns false,
        /// and each part and its start cell are released after the call. With a null or one-item
        /// list, the whole range is passed instead.
        /// </summary>
        public static void SplitByParts(Range range, List<RangeBounds> parts, Func<Range, RangeBounds, bool> getPart)
        {
            if (range == null || getPart == null) return;
            if (parts == null || parts.Count <= 1)
            {
                RangeBounds bound = GetMetric(range);
                getPart.Invoke(range, bound);
                return;
            }
            bool breakLoop = false;
            Worksheet sheet = range.Worksheet;
            if (sheet != null)
            {
                foreach (RangeBounds bounds in parts)
                {
                    if (bounds.RowCount > 0 && bounds.ColumnCount > 0)
                    {
                        Range start = sheet.Cells[bounds.Row, bounds.Column] as Range;
                        if (start != null)
                        {
                            Range part = start.Resize[bounds.RowCount, bounds.ColumnCount];
                            if (part != null)
                            {
                                breakLoop = !getPart.Invoke(part, bounds);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(part);
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(start);
                        }
                        if (breakLoop)
                            break;
                    }
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
            }
        }


        /// <summary>
        /// Splits into full-width bands of at most maxRows rows; when only one band results, the
        /// original range goes straight to getPart.
        /// </summary>
        public static void SplitByRows(Range range, int maxRows, Func<Range, RangeBounds, bool> getPart)
        {
            if (range == null || getPart == null) return;
            RangeBounds bounds = GetMetric(range);
            List<RangeBounds> list = bounds.SplitByRows(maxRows);
            if (list.Count <= 1)
            {
                getPart.Invoke(range, bounds);
                return;
            }
            SplitByParts(range, list, getPart);
        }
        /// <summary>
        /// Same as SplitByRows, but cuts into full-height bands of at most maxColumns columns.
        /// </summary>
        public static void SplitByColumns(Range range, int maxColumns, Func<Range, RangeBounds, bool> getPart)
        {
            if (range == null || getPart == null) return;
            RangeBounds bounds = GetMetric(range);
            List<RangeBounds> list = bounds.SplitByColumns(maxColumns);
            if (list.Count <= 1)
            {
                getPart.Invoke(range, bounds);
                return;
            }
            SplitByParts(range, list, getPart);
        }

        /// <summary>
        /// Excel asks for confirmation when merging cells that hold more than one value. Turning
        /// DisplayAlerts off lets Merge proceed without that prompt, and the earlier setting is
        /// restored in finally even if Merge throws. With across true, each row of the range is
        /// merged separately.
        /// </summary>
        public static void MergeCells(Range range, bool across)
        {
            if (range == null) return;
            Application application = range.Application;
            bool displayAlerts = application.DisplayAlerts;
            application.DisplayAlerts = false;
            try
            {
                range.Merge(across);
            }
            finally
            {
                application.DisplayAlerts = displayAlerts;
            }
        }

        #endregion
    }
    #endregion
}
