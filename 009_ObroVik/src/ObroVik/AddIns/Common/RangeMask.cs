/*
 * Tracks which rows and columns inside a rectangular Bounds are visible, keeping one byte per row
 * and one per column, where the value 127 means visible. The masks are either read from Excel for
 * a range or for the bounding box of several areas, or built empty and then filled through
 * AddArea. Callers ask whether a row or column is visible, count visible or hidden ones up to a
 * position, and skip hidden columns while walking offsets.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;


namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// Mask determines visibility of every cell in range
    /// Every cell is represented by byte. It is convenient to COM
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RangeMask
    {
        public List<RangeBounds> Areas { get; private set; }

        /// <summary>
        /// Indexed by offset from Bounds.Row. An entry equal to flag marks a visible row, and any
        /// other value marks it hidden.
        /// </summary>
        private byte[] v_rows;
        private byte[] v_columns;

        /// <summary>
        /// Set only by the constructor that takes an Excel range.
        /// </summary>
        public int HiddenRowsCount;
        public int HiddenColumnsCount;

        public RangeBounds Bounds;
        public int StartRow { get { return Bounds.Row; } }
        public int StartColumn { get { return Bounds.Column; } }

        private readonly byte flag = 127;

        public RangeMask(RangeBounds bounds)
        {
            // Both arrays start at zero, so every row and column counts as hidden until AddArea
            // marks it.
            Areas = new List<RangeBounds>();
            Bounds = bounds;
            v_rows = new byte[bounds.RowCount];
            v_columns = new byte[bounds.ColumnCount];
        }

        public RangeMask(Worksheet sheet, List<RangeBounds> areas)
        {
            Areas = areas;

            bool first = true;
            int top = 1, left = 1, bottom = 1, right = 1;

            // With null or empty areas nothing is set, so Bounds and both masks stay null.
            if (Areas != null && Areas.Count > 0)
            {
                foreach (RangeBounds b in areas)
                {
                    if (first)
                    {
                        first = false;
                        top = b.Row;
                        left = b.Column;
                        bottom = b.GetBottom();
                        right = b.GetRight();
                    }
                    else
                    {
                        if (b.Row < top)
                            top = b.Row;
                        if (b.Column < left)
                            left = b.Column;
                        if (b.GetBottom() > bottom)
                            bottom = b.GetBottom();
                        if (b.GetRight() > right)
                            right = b.GetRight();
                    }
                }

                // Bounds is the smallest rectangle covering every area, built from the exclusive
                // bottom and right edges.
                Bounds = new RangeBounds(top, left, bottom - top, right - left);

                //get visible rows mask and columns mask
                ExcelHelper.GetRange(sheet, Bounds.Row, Bounds.Column, Bounds.RowCount, Bounds.ColumnCount, range =>
                {
                    v_rows = ExcelHelper.GetRowVisibleMask(range, flag);
                    v_columns = ExcelHelper.GetColumnVisibleMask(range, flag);
                });
            }
        }

        public RangeMask(Microsoft.Office.Interop.Excel.Range range)
        {
            if (range != null)
            {
                Bounds = ExcelHelper.GetMetric(range);
                //get visible rows mask and columns mask
                v_rows = ExcelHelper.GetRowVisibleMask(range, flag);
                // The hidden counts include only zero entries, while the visibility checks treat
                // any value other than flag as hidden.
                byte[] hr = v_rows.Where(r => r == 0).ToArray();
                HiddenRowsCount = hr.Count();

                v_columns = ExcelHelper.GetColumnVisibleMask(range, flag);
                byte[] hc = v_columns.Where(c => c == 0).ToArray();
                HiddenColumnsCount = hc.Count();
            }
        }

        /// <summary>
        /// count rows before specified row
        /// </summary>
        /// <param name="row"></param>
        /// <param name="visible"></param>
        /// <returns></returns>
        public int GetRowsBefore(int row, bool visible)
        {
            // The count includes the given row itself: with Bounds.Row 5 and row 7, offsets 0, 1
            // and 2 are examined. A row past the bottom is clamped, and the length check skips the
            // extra offset. A row above Bounds.Row gives 0.
            int result = 0;

            //maybe specified 'row' greater than last element in mask
            int maxrowpos = row >= Bounds.GetBottom() ? Bounds.GetBottom() : row;

            for (int r = 0; r <= maxrowpos - Bounds.Row; r++)
            {
                if (visible)
                {
                    if (r < v_rows.Length)
                        if (v_rows[r] == flag)
                            result++;
                }
                else
                {
                    if (r < v_rows.Length)
                        if (v_rows[r] != flag)
                            result++;
                }
            }

            return result;
        }

        /// <summary>
        /// count columns before specified column
        /// </summary>
        /// <param name="col"></param>
        /// <param name="visible"></param>
        /// <returns></returns>
        public int GetColumnsBefore(int col, bool visible)
        {
            // Works like GetRowsBefore but on the column mask, and also includes the given column.
            int result = 0;

            //maybe specified 'col' greater than last element in mask
            int maxcolpos = col >= Bounds.GetRight() ? Bounds.GetRight() : col;

            for (int c = 0; c <= maxcolpos - Bounds.Column; c++)
            {
                if (visible)
                {
                    if (c < v_columns.Length)
                        if (v_columns[c] == flag)
                            result++;
                }
                else
                {
                    if (c < v_columns.Length)
                        if (v_columns[c] != flag)
                            result++;
                }
            }

            return result;
        }

        public void AddArea(RangeBounds area, ref int visibleRows, ref int visibleColumns)
        {
            // Only rows and columns inside Bounds are marked. The counters grow only for entries
            // that were not yet visible, so overlapping or duplicate areas count each row and
            // column once; adding rows 3-4 and then rows 4-6 adds 2 and then 2 to visibleRows.
            Areas.Add(area);

            int len = v_rows.Length;
            for (int r = area.Row; r < area.Row + area.RowCount; r++)
            {
                int rpos = r - Bounds.Row;
                if (rpos >= 0 && rpos < len)
                {
                    if (v_rows[rpos] != flag)
                        visibleRows++;
                    v_rows[rpos] = flag;
                }
            }

            len = v_columns.Length;
            for (int c = area.Column; c < area.Column + area.ColumnCount; c++)
            {
                int cpos = c - Bounds.Column;
                if (cpos >= 0 && cpos < len)
                {
                    if (v_columns[cpos] != flag)
                        visibleColumns++;
                    v_columns[cpos] = flag;
                }
            }

        }

        /// <summary>
        /// Get first visible row 
        /// </summary>
        /// <param name="skipRows"></param>
        /// <returns></returns>
        public int GetFirstVisibleRow(int skipRows)
        {
            // The result is an offset into the mask, not a sheet row. It is 0 when offset 0 is the
            // first visible one, and also when nothing visible is found or skipRows is out of
            // range.
            int row = 0;

            if (v_rows != null && skipRows >= 0 && skipRows < v_rows.Length)
            {
                for (int r = skipRows; r < v_rows.Length; r++)
                {
                    if (v_rows[r] == flag)
                    {
                        row = r;
                        break;
                    }
                }
            }

            return row;
        }

        public bool IsColumnVisible(int col)
        {
            int column = col - Bounds.Column;
            // Columns outside Bounds, or a mask that was never filled, count as visible.
            if (v_columns != null && column >= 0 && column < v_columns.Length)
                return v_columns == null || v_columns[column] == flag;
            return true;
        }

        public bool IsRowVisible(int row)
        {
            int r = row - Bounds.Row;
            // Rows outside Bounds, or with no mask, likewise count as visible.
            if (v_rows != null && r >= 0 && r < v_rows.Length)
                return v_rows == null || v_rows[r] == flag;
            return true;
        }

        /// <summary>
        /// check whether column or row visible in range mask. if not then shift right or shift below column+1 or rown+1 in range mask
        /// </summary>
        /// <param name="start">start position to check visibility</param>
        /// <param name="current">current column or row position</param>
        internal void ShiftColumnIndex(ref int start, ref int current)
        {
            // Both arguments are offsets into the column mask. Start moves one past the first
            // visible entry, and current grows by one for each hidden entry before it. With mask
            // [0, 0, 127], start 0 and current 10 end as start 3 and current 12.
            if (v_columns == null || start >= v_columns.Length || v_columns.Length == 0)
                return;

            while (start < v_columns.Length && v_columns[start++] != flag)
            {
                current = current + 1;
            }
        }
    }
}
