/*
 * Captures a range's bounds and its row and column visibility masks once, so later checks make no
 * Excel calls. Mask entries are offsets from the range's top-left cell. The IsVisible checks take
 * absolute sheet indexes and treat a missing mask, or an index outside it, as visible.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace ObroVik.AddIns.xlMergeCellsWizard.Classes
{
    #region Class RangeMask adjust the index with visible rows and columns

    internal class RangeMask
    {
        public readonly bool[] RowMask;
        public readonly bool[] ColumnMask;

        public readonly RangeBounds Bounds;

        public RangeMask(Range range)
        {
            if (range != null)
            {
                Bounds = ExcelHelper.GetMetric(range);
                RowMask = ExcelHelper.GetRowVisibleMask(range);
                ColumnMask = ExcelHelper.GetColumnVisibleMask(range);
            }

        }

        public bool IsColumnVisible(int columnIndex)
        {
            int i = columnIndex - Bounds.Column;
            return ColumnMask == null || i < 0 || i >= ColumnMask.Length || ColumnMask[i];
        }

        public bool IsRowVisible(int rowIndex)
        {
            int i = rowIndex - Bounds.Row;
            return RowMask == null || i < 0 || i >= RowMask.Length || RowMask[i];
        }

        /// <summary>
        /// start is a zero-based mask offset, and each hidden entry advances current by one.
        /// Because of the post-increment, start ends one past the first visible entry. Example:
        /// mask [true, false, false, true] with start 1 and current 10 ends with start 4 and
        /// current 12.
        /// </summary>
        internal void ShiftRowIndex(ref int start, ref int current)
        {
            if (RowMask == null || RowMask.Length == 0) return;
            while (start < RowMask.Length && !RowMask[start++])
                ++current;
        }

        internal void ShiftColumnIndex(ref int start, ref int current)
        {
            if (ColumnMask == null || ColumnMask.Length == 0) return;
            while (start < ColumnMask.Length && !ColumnMask[start++])
                ++current;
        }
    }

    #endregion Class RangeMask
}
