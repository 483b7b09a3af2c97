using System.Collections.Generic;
using System.Runtime.InteropServices;
using MakeDiffs;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
	/// <summary>
	/// One compared range in review: the statuses MakeDiffs gave its rows and cells, the selected
	/// areas (0-based inside the range) and the status of that selection.
	/// </summary>
	internal class AppRange
	{
		/// <summary>Row statuses as bytes, for the tests that read CellsStatus rows.</summary>
		internal enum CellStatus : byte { Normal = 0, DeletedRows = 1, InsertedRows = 2, ModifiedRows = 4 }

		readonly string _address;

		internal AppRange(CompareDirection direction, bool addStatusLine, CellsStatus cellsStatus, Excel._Workbook workbook, Excel._Worksheet worksheet, string address, Options options)
		{
			Direction = direction;
			AddStatusLine = addStatusLine;
			CellsStatus = cellsStatus;
			Workbook = workbook;
			Worksheet = worksheet;
			_address = address;
			Options = options;
			ResetAreas();
		}

		internal CompareDirection Direction { get; }
		internal bool AddStatusLine { get; }
		internal CellsStatus CellsStatus { get; set; }
		internal Excel._Workbook Workbook { get; }
		internal Excel._Worksheet Worksheet { get; set; }
		internal Options Options { get; }
		internal CellDiffStatus Status { get; set; }
		internal List<AreaPos> Areas { get; } = new List<AreaPos>();

		internal long Count => (long)CellsStatus.Rows * CellsStatus.Columns;

		internal bool FullySelected => Areas.Count == 1 && Areas[0].top <= 0 && Areas[0].left <= 0
			&& Areas[0].bottom >= CellsStatus.Rows - 1 && Areas[0].right >= CellsStatus.Columns - 1;

		/// <summary>One area before the first cell: a search for the next difference starts at the first row.</summary>
		internal void ResetAreas()
		{
			Areas.Clear();
			Areas.Add(new AreaPos { top = -1, bottom = -1, left = -1, right = -1 });
		}

		internal static bool IsDiff(CellDiffStatus s) => (s & CellDiffStatus.DiffMask) != CellDiffStatus.Unchanged;

		/// <summary>The whole compared range as it stands now (rows added or removed by the review count).</summary>
		internal Excel.Range GetCurrentRange() => Cells(0, 0, CellsStatus.Rows, CellsStatus.Columns);

		/// <summary>The selected areas (the first one), or the whole range when nothing is selected.</summary>
		internal Excel.Range GetExcelRange()
		{
			if (Areas.Count == 0 || Areas[0].top < 0)
				return GetCurrentRange();
			AreaPos a = Areas[0];
			return Cells(a.top, a.left, a.bottom - a.top + 1, a.right - a.left + 1);
		}

		internal Excel.Range GetExcelRange(int row) => row < 0 || row >= CellsStatus.Rows ? null : Cells(row, 0, 1, CellsStatus.Columns);

		internal Excel.Range GetExcelRange(int row, int column) => row < 0 || column < 0 || row >= CellsStatus.Rows || column >= CellsStatus.Columns ? null : Cells(row, column, 1, 1);

		/// <summary>The rows of this range that the selection of the other range stands for.</summary>
		internal Excel.Range GetExcelRange(AppRange other)
		{
			if (other.Areas.Count == 0)
				return null;
			AreaPos a = other.Areas[0];
			int top = -1, bottom = -1;
			for (int r = a.top; r <= a.bottom; r++)
			{
				int cross = other.CellsStatus.GetRowCrossReference(r);
				if (cross < 0)
					continue;
				if (top < 0 || cross < top) top = cross;
				if (cross > bottom) bottom = cross;
			}
			if (top < 0)
				return null;
			return Cells(top, a.left, bottom - top + 1, a.right - a.left + 1);
		}

		Excel.Range Cells(int row, int column, int rows, int columns)
		{
			if (Worksheet == null || rows < 1 || columns < 1)
				return null;
			Excel.Range range = Worksheet.Range[_address];
			try
			{
				Excel.Range first = (Excel.Range)range.Cells[row + 1, column + 1];
				try { return first.Resize[rows, columns]; }
				finally { Marshal.ReleaseComObject(first); }
			}
			finally { Marshal.ReleaseComObject(range); }
		}

		/// <summary>The colour a row (or cell) is marked with: only in this sheet, only in the other, or changed.</summary>
		internal StatusColor GetColorForCellsStatus(int row) => ColorFor(CellsStatus[row]);

		internal StatusColor GetColorForCellsStatus(int row, int column) => ColorFor(CellsStatus[row, column]);

		StatusColor ColorFor(CellDiffStatus status)
		{
			switch (status & CellDiffStatus.DiffMask)
			{
				case CellDiffStatus.Deleted: return Options.Color1;
				case CellDiffStatus.Inserted: return Options.Color2;
				case CellDiffStatus.Unchanged: return null;
				default: return Options.Color3;
			}
		}

		/// <summary>The statuses of the selected rows, or-ed together.</summary>
		internal CellDiffStatus CalcActualStatus()
		{
			CellDiffStatus status = CellDiffStatus.Unchanged;
			foreach (AreaPos a in Areas)
				for (int r = System.Math.Max(a.top, 0); r <= a.bottom && r < CellsStatus.Rows; r++)
					status |= CellsStatus[r];
			return status;
		}

		internal int CalcAffectedRows(CellDiffStatus status)
		{
			int count = 0;
			foreach (AreaPos a in Areas)
				for (int r = System.Math.Max(a.top, 0); r <= a.bottom && r < CellsStatus.Rows; r++)
					if ((CellsStatus[r] & CellDiffStatus.DiffMask) == (status & CellDiffStatus.DiffMask))
						count++;
			return count;
		}

		internal bool HasDiff()
		{
			for (int r = 0; r < CellsStatus.Rows; r++)
				if (IsDiff(CellsStatus[r]))
					return true;
			return false;
		}

		internal bool HasNextDiff() => cwMath.FindNext(CellsStatus, Position(true), out _, out _);

		/// <summary>With fromEnd the search starts after the last row (the search wraps round).</summary>
		internal bool HasPrevDiff(bool fromEnd = false) => cwMath.FindPrev(CellsStatus, fromEnd ? new AreaPos { top = CellsStatus.Rows, bottom = CellsStatus.Rows } : Position(false), out _, out _);

		internal AreaPos Position(bool last) => Areas.Count == 0 ? new AreaPos { top = -1, bottom = -1, left = -1, right = -1 } : Areas[last ? Areas.Count - 1 : 0];

		/// <summary>The status column of a row goes back to plain once no cell of the row differs.</summary>
		internal void CleanStatusColumn(int row)
		{
			if (row < 0 || row >= CellsStatus.Rows || !Options.AddStatusColumn)
				return;
			for (int c = 0; c < CellsStatus.Columns; c++)
				if (IsDiff(CellsStatus[row, c]))
					return;
			Excel.Range range = GetExcelRange(row);
			if (range == null)
				return;
			try { RangeUtils.CheckAndRemoveMarkInStatusColumn(range, Options.Color3, Options.MarkMode); }
			finally { Marshal.ReleaseComObject(range); }
		}

		/// <summary>
		/// The column of row crossRow here that matches the cell (row, column) of the other range:
		/// its cross reference, else the cell with the same sequence number among the cells of that status.
		/// </summary>
		internal int FindIndexBySequenceNumber(AppRange other, int row, int column, CellDiffStatus status, int crossRow)
		{
			if (crossRow < 0 || crossRow >= CellsStatus.Rows)
				return -1;
			int cross = other.CellsStatus.GetCellCrossReference(row, column);
			if (cross >= 0 && cross < CellsStatus.Columns)
				return cross;
			CellDiffStatus mask = status & CellDiffStatus.DiffMask;
			int seq = 0;
			for (int c = 0; c <= column; c++)
				if ((other.CellsStatus[row, c] & CellDiffStatus.DiffMask) == mask)
					seq++;
			for (int c = 0; c < CellsStatus.Columns; c++)
				if (IsDiff(CellsStatus[crossRow, c]) && --seq == 0)
					return c;
			return -1;
		}

		/// <summary>Scrolls the window so that the range is in view, when it is not.</summary>
		internal void EnsureRangeVisible(Excel.Window window, Excel.Range range)
		{
			if (window == null || range == null)
				return;
			Excel.Range visible = window.VisibleRange;
			try
			{
				if (visible != null && range.Row >= visible.Row && range.Row < visible.Row + visible.Rows.Count
					&& range.Column >= visible.Column && range.Column < visible.Column + visible.Columns.Count)
					return;
				window.ScrollRow = range.Row;
				window.ScrollColumn = range.Column;
			}
			finally { if (visible != null) Marshal.ReleaseComObject(visible); }
		}
	}
}
