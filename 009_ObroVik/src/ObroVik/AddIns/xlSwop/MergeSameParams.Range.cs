using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop
{
	/// <summary>The range to merge, its sheet and book, its size and the backup choice.</summary>
	partial class MergeSameParams
	{
		/// <summary>
		/// With a null range only the backup choice is set; the sheet, book and counts keep their
		/// defaults.
		/// </summary>
		internal Range range;
		internal _Worksheet sheetOfRange;
		internal _Workbook bookOfRange;

		internal MergeSameParams(Range range, bool createBackup)
		{
			this.range = range;
			CreateBackup = createBackup;
			if (range == null)
				return;
			sheetOfRange = range.Worksheet;
			bookOfRange = (_Workbook)sheetOfRange.Parent;
			RowsCount = GetRowsCount();
			ColumnsCount = GetColumnsCount();
			isEntireColumn = RowsCount == sheetOfRange.Rows.Count;
			isEntireRow = ColumnsCount == sheetOfRange.Columns.Count;
			long cells = GetCellsCount();
			// Capped at int.MaxValue because the cell count of a range can exceed what an int
			// holds.
			ProgressCount = cells > int.MaxValue ? int.MaxValue : (int)cells;
		}
	}
}
