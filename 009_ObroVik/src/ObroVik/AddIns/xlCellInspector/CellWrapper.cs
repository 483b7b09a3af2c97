/*
 * Wraps an Excel range held in a RangeWrapper and exposes cached text of its first cell (value,
 * formula, displayed text), its addresses, protection flag and sizes. Multi-area selections are
 * split by re-resolving the absolute address and passing each area to a new wrapper. The value and
 * formula setters write through Excel interop and change the cached string only when the write
 * succeeds. The private helpers merge areas, intersect with the used range and measure ranges,
 * releasing the interop objects they create once used. The address grid is built from the cached
 * RangeSize plus the range's top-left row and column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlCellInspector
{
    partial class CellWrapper
    {
        /// <summary>
        /// Backing range; all address, sheet and book properties read through it, and SheetName and
        /// BookName throw when it is null.
        /// </summary>
        internal RangeWrapper Wrapper;
        private string valueFirstCell;
        private string formulaFirstCell;
        private string textFirstCell;
        private string addressLocal;
        private bool isProtected;
        /// <summary>
        /// Width holds the column count and Height the row count, as set by GetRangeSize.
        /// </summary>
        Size rangeSize;
        Size usedSize;

        /// <summary>
        /// Returns an empty list when the address is null or empty, which also covers a Wrapper
        /// that throws; otherwise yields one RangeWrapper per area, keeping only each temporary
        /// CellWrapper's absolute address.
        /// </summary>
        public List<RangeWrapper> GetRangeWrappers()
        {
            List<RangeWrapper> results = new List<RangeWrapper>();
            string address = FullAddressAbsolute;
            if (string.IsNullOrEmpty(address))
                return results;
            adxRangeUtils.GetAreas(RangeWrapper.GetRangeByAddress(address), (area, i) =>
            {
                var c = new CellWrapper(area, false);
                results.Add(new RangeWrapper(c.FullAddressAbsolute));
            });
            return results;
        }

        /// <summary>
        /// Same area split as GetRangeWrappers, but keeps the per-area CellWrapper objects
        /// themselves.
        /// </summary>
        public List<CellWrapper> GetCellWrappers()
        {
            List<CellWrapper> results = new List<CellWrapper>();
            var address = this.FullAddressAbsolute;
            if (string.IsNullOrEmpty(address))
                return results;
            adxRangeUtils.GetAreas(RangeWrapper.GetRangeByAddress(address), (area, i) =>
            {
                var c = new CellWrapper(area, false);
                results.Add(c);
            });
            return results;
        }

        public bool Protected { get { return this.isProtected; } }
        public Size RangeSize { get { return this.rangeSize; } }
        public Size UsedSize { get { return this.usedSize; } }
        public string ValueFirstCell
        {
            get { return this.valueFirstCell; }
            set
            {
                // An unchanged value skips the interop call entirely.
                if (this.valueFirstCell != value)
                {
                    Excel.Range range = null;
                    try
                    {
                        range = Wrapper.GetRange();
                        try
                        {
                            // The cache is assigned only after set_Value returns, so a rejected
                            // write is logged and the old cached value stays.
                            range.set_Value(Type.Missing, value);
                            this.valueFirstCell = value;
                        }
                        catch (Exception ex)
                        {
                            AddinManager.Logger.AddException("CellInspector.Value", ex);
                        }
                    }
                    finally
                    {
                        // Released in finally so the range is freed even when GetRange or the
                        // write throws.
                        if (range != null)
                            Marshal.ReleaseComObject(range);
                    }
                }
            }
        }
        public string FormulaFirstCell
        {
            get { return this.formulaFirstCell; }
            set
            {
                // Mirrors the ValueFirstCell setter: no call when unchanged, cache updated only on
                // a successful write.
                if (this.formulaFirstCell != value)
                {
                    Excel.Range range = null;
                    try
                    {
                        range = Wrapper.GetRange();
                        try
                        {
                            range.Formula = value;
                            this.formulaFirstCell = value;
                        }
                        catch (Exception ex)
                        {
                            AddinManager.Logger.AddException("CellInspector.Value", ex);
                        }
                    }
                    finally
                    {
                        if (range != null)
                            Marshal.ReleaseComObject(range);
                    }
                }
            }
        }

        public string TextFirstCell { get { return this.textFirstCell; } }
        /// <summary>
        /// Null both when Wrapper is null and when reading the address throws.
        /// </summary>
        public string LocalAddress
        {
            get
            {
                string result = null;
                try
                {
                    result = Wrapper?.LocalAddressAbsolute;
                }
                catch (Exception)
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Reads FullAddressAbsolute2 instead of FullAddressAbsolute; any exception, including a
        /// null Wrapper, yields null.
        /// </summary>
        public string FullAddressAbsolute_forSum
        {
            get
            {
                string result = null;
                try
                {
                    result = Wrapper.FullAddressAbsolute2;
                }
                catch (Exception)
                {
                    result = null;
                }
                return result;
            }
        }
        public string FullAddressAbsolute
        {
            get
            {
                string result = null;
                try
                {
                    result = Wrapper.FullAddressAbsolute;
                }
                catch (Exception)
                {
                    result = null;
                }
                return result;
            }
        }
        public string SheetName { get { return this.Wrapper.SheetName; } }
        public string BookName { get { return this.Wrapper.BookName; } }

        /// <summary>
        /// Replaces the caller's wrapper by ref and updates rangeSize; e.g. rows 3, columns 2 gives
        /// Size(2, 3). If GetRange returns null nothing changes.
        /// </summary>
        public void Resize(ref RangeWrapper wr, int rows, int columns)
        {
            Excel.Range range = wr.GetRange();
            if (range != null)
            {
                Excel.Range newRange = range.Resize[rows, columns];
                if (newRange != null)
                {
                    wr = new RangeWrapper(newRange);
                    rangeSize = GetRangeSize(newRange);
                    Marshal.ReleaseComObject(newRange);
                }
                Marshal.ReleaseComObject(range);
            }
        }

        /// <summary>
        /// With several areas, each area is unioned onto the running result (seeded with
        /// range.Cells) and the previous intermediate is released; with one area the range's cells
        /// are returned as they are.
        /// </summary>
        private Excel.Range MultiToCompactRange(Excel._Application xlApp, Excel.Range range)
        {
            if (range == null)
                return null;

            Excel.Range result = range.Cells;
            var areas = range.Areas;
            if (areas != null)
            {
                if (areas.Count > 1)
                {
                    for (int i = 1; i <= areas.Count; i++)
                    {
                        var area = areas[i];
                        if (area != null)
                        {
                            var old = result;
                            result = xlApp.Union(old, area);
                            if (old != null)
                                Marshal.ReleaseComObject(old);
                            Marshal.ReleaseComObject(area);
                        }
                    }
                }
                else
                    result = range.Cells;
                Marshal.ReleaseComObject(areas);
            }
            return result;
        }

        /// <summary>
        /// Computes the bounding rectangle of all areas; e.g. A1:B2 (row 1, col 1, 2x2) and D5 (row
        /// 5, col 4, 1x1) give r1=1, c1=1, r2=5, c2=4, so A1:D5.
        /// </summary>
        private Excel.Range MultiToOneRange(Excel._Application xlApp, Excel.Range range)
        {
            if (range == null)
                return null;

            var c1 = 1; var r1 = 1; var c2 = 1; var r2 = 1;
            Excel.Range result = range.Cells;
            var areas = range.Areas;
            if (areas != null)
            {
                if (areas.Count > 1)
                {
                    // Zero marks the top-left corner as not yet set, so the first area always sets
                    // it; r2 and c2 stay at 1 and only grow.
                    c1 = 0; r1 = 0;
                    for (int i = 1; i <= areas.Count; i++)
                    {
                        var area = areas[i];
                        if (area != null)
                        {
                            GetMetrics(area, (row, col, rowCount, colCount) =>
                            {
                                if (r1 == 0 || row < r1)
                                    r1 = row;
                                if (c1 == 0 || col < c1)
                                    c1 = col;
                                // Last row of an area is its first row plus its row count minus
                                // one, e.g. row 5 with 1 row ends at 5.
                                if (row + rowCount - 1 > r2)
                                    r2 = row + rowCount - 1;
                                if (col + colCount - 1 > c2)
                                    c2 = col + colCount - 1;
                            });
                            Marshal.ReleaseComObject(area);
                        }
                    }
                    // The corners are turned back into a range on the same worksheet; if the
                    // worksheet is null the result stays range.Cells.
                    Excel.Worksheet wks = range.Worksheet;
                    if (wks != null)
                    {
                        var start = wks.GetCells(r1, c1);
                        var fin = wks.GetCells(r2, c2);
                        result = wks.get_Range(start, fin);
                        if (start != null)
                            Marshal.ReleaseComObject(start);
                        if (fin != null)
                            Marshal.ReleaseComObject(fin);
                        Marshal.ReleaseComObject(wks);
                    }
                }
                else
                    result = range.Cells;
                Marshal.ReleaseComObject(areas);
            }
            return result;
        }
        /// <summary>
        /// Intersects the range with its sheet's UsedRange; null when the worksheet or used range
        /// is null, or when Excel finds no overlap.
        /// </summary>
        private Excel.Range GetUsedRange(Excel._Application xlApp, Excel.Range range)
        {
            Excel.Range result = null;
            var wks = range.Worksheet;
            if (wks != null)
            {
                var ur = wks.UsedRange;
                if (ur != null)
                {
                    result = xlApp.Intersect(range, ur);
                    Marshal.ReleaseComObject(ur);
                }
                Marshal.ReleaseComObject(wks);
            }
            return result;
        }
        private Size GetRangeSize(Excel.Range range)
        {
            return new Size(range.ColumnsCount(), range.RowsCount());
        }

        /// <summary>
        /// Passes the range's first row, first column, row count and column count to the callback;
        /// the callback is skipped if Rows or Columns is null.
        /// </summary>
        private void GetMetrics(Excel.Range range, Action<int, int, int, int> action)
        {
            var rows = range.Rows;
            if (rows != null)
            {
                var columns = range.Columns;
                if (columns != null)
                {
                    action.Invoke(range.Row, range.Column, rows.Count, columns.Count);
                    Marshal.ReleaseComObject(columns);
                }
                Marshal.ReleaseComObject(rows);
            }
        }

        /// <summary>
        /// Any exception from selecting is swallowed, so a failed selection leaves no trace.
        /// </summary>
        public void Select()
        {
            try
            {
                this.Wrapper.Select(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a fresh wrapper from the range re-resolved by address; that temporary range is
        /// released after the constructor returns.
        /// </summary>
        public CellWrapper Copy()
        {
            Excel.Range range = RangeWrapper.GetRangeByAddress(this.FullAddressAbsolute);
            try
            {
                return new CellWrapper(range, true);
            }
            finally
            {
                if (range != null)
                    Marshal.ReleaseComObject(range);
            }
        }
        /// <summary>
        /// Range.Copy with no destination puts the range on the clipboard; nothing happens when the
        /// address is null or empty.
        /// </summary>
        public void CopyToClipboard()
        {
            string address = this.FullAddressAbsolute;
            if (string.IsNullOrEmpty(address))
                return;
            Excel.Range range = RangeWrapper.GetRangeByAddress(address);
            if (range != null)
            {
                range.Copy();
                Marshal.ReleaseComObject(range);
            }
        }
        /// <summary>
        /// Excel returns an object[,] for multi-cell values and a scalar for one cell; a scalar is
        /// wrapped as a 1x1 array indexed from 0.
        /// </summary>
        private object[,] convertToArray(object start)
        {
            if (start is object[,])
                return (object[,])start;
            else
                return new object[,] { { start } };
        }
        /// <summary>
        /// Dimensions come from the cached RangeSize, not the live range, so they reflect the last
        /// measured size.
        /// </summary>
        public object[,] GetArrayOfAddresses(int referenceStyle, bool addBookName)
        {
            object[,] result = new object[RangeSize.Height, RangeSize.Width];
            Excel.Range range = Wrapper.GetRange();
            try
            {
                for (int i = 0; i < RangeSize.Height; i++)
                {
                    for (int j = 0; j < RangeSize.Width; j++)
                    {
                        // Row and column of the top-left cell are read from the range for every
                        // cell.
                        result[i, j] = processCell2(range.Row, range.Column, i, j, referenceStyle, addBookName);
                    }
                }
            }
            finally
            {
                if (range != null) Marshal.ReleaseComObject(range);
            }
            return result;
        }

        /// <summary>
        /// Builds a formula referencing one cell; referenceStyle 1 gives A1 style, any other value
        /// R1C1. E.g. start B3, rowNum 1, columnNum 2 gives "='Sheet1'!$D4", while style R1C1 with
        /// rowNum 0, columnNum 0 gives "='Sheet1'!R3C2".
        /// </summary>
        private string processCell2(int startRow, int startColumn, int rowNum, int columnNum, int referenceStyle, bool addBookName)
        {
            string columnName = null;
            if (referenceStyle == 1)
            {
                columnName = adxRangeUtils.ColumnNumberToName(startColumn + columnNum);
            }
            else
            {
                columnName = (startColumn + columnNum).ToString();
            }
            string bookSheetName = null;
            // With addBookName the quoted part becomes "[Book]Sheet", the book in brackets before
            // the sheet name.
            if (addBookName) bookSheetName = string.Format("[{0}]{1}", this.BookName, this.SheetName);
            else bookSheetName = this.SheetName;
            if (referenceStyle == 1)
            {
                return string.Format("='{0}'!${1}{2}", bookSheetName, columnName, (startRow + rowNum));
            }
            else
            {
                return string.Format("='{0}'!R{1}C{2}", bookSheetName, (startRow + rowNum), columnName);
            }
        }
    }
}
