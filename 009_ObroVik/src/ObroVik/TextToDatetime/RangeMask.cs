/*
 * Snapshot of which rows and columns of a range are visible, taken once in the constructor through
 * ExcelHelper. Lookups then use the stored arrays, translating sheet indices through Bounds. A
 * null range leaves all fields null.
 */
using System;

using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.TextToDatetime {
	class RangeMask {
		public readonly bool[] RowMask;
		public readonly bool[] ColumnMask;
		public readonly RangeBounds Bounds;

		public RangeMask(Excel.Range range) {
			if (range != null) {
				Bounds = ExcelHelper.GetMetric(range);
				RowMask = ExcelHelper.GetRowVisibleMask(range);
				ColumnMask = ExcelHelper.GetColumnVisibleMask(range);
			}
		}

		/// <summary>
		/// Takes a sheet column number. It counts as visible when there is no mask or the index
		/// falls outside the mask, so only a stored false hides it.
		/// </summary>
		public bool IsColumnVisible(int columnIndex) {
			int idx = columnIndex - Bounds.Column;
			return (ColumnMask == null || idx < 0 || idx >= ColumnMask.Length || ColumnMask[idx]);
		}
		public bool IsRowVisible(int rowIndex) {
			int idx = rowIndex - Bounds.Row;
			return (RowMask == null || idx < 0 || idx >= RowMask.Length || RowMask[idx]);
		}

		/// <summary>
		/// Both indices are mask positions. The post-increment also consumes the first visible
		/// entry: with the mask false, false, true and start 0, the loop ends with start 3 and
		/// current raised by 2. The column version works the same way.
		/// </summary>
		internal void ShiftRowIndex(ref int start, ref int current)
		{
			if (RowMask == null || RowMask.Length == 0) return;
#pragma warning disable S3923 // All branches in a conditional structure should not have exactly the same implementation
			while (start < RowMask.Length && !RowMask[start++]) { current++; }
#pragma warning restore S3923 // All branches in a conditional structure should not have exactly the same implementation
		}

		internal void ShiftColumnIndex(ref int start, ref int current)
		{
			if (ColumnMask == null || ColumnMask.Length == 0) return;
#pragma warning disable S3923 // All branches in a conditional structure should not have exactly the same implementation
            while (start < ColumnMask.Length && !ColumnMask[start++]) { current++; }
#pragma warning restore S3923 // All branches in a conditional structure should not have exactly the same implementation
        }
	}
}
