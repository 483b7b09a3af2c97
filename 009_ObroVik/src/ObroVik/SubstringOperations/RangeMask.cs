/*
 * Captures a range's bounds and its row and column visibility masks once, at construction, so
 * later index checks need no Excel calls. The masks are snapshots and do not follow later hiding
 * or unhiding.
 */
using ObroVik.AddIns.Common;
using System;
using Excel = Microsoft.Office.Interop.Excel;
using XL = ObroVik.AddIns.XL;

namespace ObroVik.SubstringOperations {
	//////////////////////////////////////////////
	// this class maintains the visibility mask of rows and columns in a range of excel
	//////////////////////////////////////////////
	internal class RangeMask {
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

		public bool IsColumnVisible(int columnIndex) {
			int index = columnIndex - Bounds.Column;
			// A missing mask or an index outside it counts as visible: with Bounds.Column 3,
			// column 10 gives index 7, which a 4-entry mask treats as visible.
			return ColumnMask == null || index < 0 || index >= ColumnMask.Length || ColumnMask[index];
		}

		public bool IsRowVisible(int rowIndex) {
			int index = rowIndex - Bounds.Row;
			return RowMask == null || index < 0 || index >= RowMask.Length || RowMask[index];
		}

		/// <summary>
		/// Moves start forward past hidden rows from a 0-based mask position, adding one to current
		/// per hidden row; start ends one past the first visible row found.
		/// </summary>
		internal void ShiftRowIndex(ref int start, ref int current) {
			if (RowMask == null || RowMask.Length <= 0)
				return;
			while (start < RowMask.Length) {
				if (!RowMask[start++])
					++current;
				else
					break;
			}
		}

		internal void ShiftColumnIndex(ref int start, ref int current) {
			if (ColumnMask == null || ColumnMask.Length <= 0)
				return;
			while (start < ColumnMask.Length) {
				if (!ColumnMask[start++])
					++current;
				else
					break;
			}
		}
	}
}
