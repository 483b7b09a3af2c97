using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
	/// <summary>
	/// Undo entry for a row whose difference the user ignored: its marks were removed and its
	/// status set to Unchanged. Undo gives the row its status and marks back; Redo ignores it again.
	/// </summary>
	internal class UndoRedoIgnoreRow : UndoRedoBase
	{
		readonly MakeDiffs.CellDiffStatus _status;
		readonly MakeDiffs.CellDiffStatus[] _cells;

		public UndoRedoIgnoreRow(ITaskPaneBase pane, AppRange appRange, int row)
			: base(pane, appRange, row, null, null, -1)
		{
			// The row status and every cell status are copied before the ignore clears them, so
			// Undo can put back exactly what was there.
			_status = appRange.CellsStatus[row];
			_cells = new MakeDiffs.CellDiffStatus[appRange.CellsStatus.Columns];
			for (int c = 0; c < _cells.Length; c++)
				_cells[c] = appRange.CellsStatus[row, c];
		}

		internal override UndoRedoType Type => UndoRedoType.IgnoreRow;

		internal override void Undo()
		{
			// The statuses are restored before Mark runs, because Mark takes the colour from the
			// restored row status.
			AppRange1.CellsStatus[Row1] = _status;
			for (int c = 0; c < _cells.Length; c++)
				AppRange1.CellsStatus[Row1, c] = _cells[c];
			AppRange1.Status = _status;
			// Column -1 re-marks the whole row, not a single cell.
			Mark(AppRange1, Row1, -1);
		}

		internal override void Redo()
		{
			// The marks are removed while the row still has its old status, because the colour and
			// old style passed in are read from it. The status becomes Unchanged only afterwards.
			Excel.Range range = AppRange1.GetExcelRange(Row1);
			if (range != null)
				try
				{
					// With MarkRowsWithStatusColumnOnly only the status column carries a mark, so
					// the cells are left as they are.
					if (!AppRange1.Options.MarkRowsWithStatusColumnOnly)
						RangeUtils.CheckAndRemoveMarks(range, AppRange1.GetColorForCellsStatus(Row1), AppRange1.Options.MarkMode, AppRange1.CellsStatus.GetOldStyle(Row1, 0));
					if (AppRange1.Options.AddStatusColumn)
						RangeUtils.CheckAndRemoveMarkInStatusColumn(range, AppRange1.GetColorForCellsStatus(Row1), AppRange1.Options.MarkMode);
				}
				finally { Marshal.ReleaseComObject(range); }
			AppRange1.CellsStatus[Row1] = MakeDiffs.CellDiffStatus.Unchanged;
			AppRange1.Status = MakeDiffs.CellDiffStatus.Unchanged;
		}

		/// <summary>Marks a row (column -1) or a cell again with the colour of its status.</summary>
		internal static void Mark(AppRange appRange, int row, int column)
		{
			// A negative column selects the whole row of the range.
			Excel.Range range = column < 0 ? appRange.GetExcelRange(row) : appRange.GetExcelRange(row, column);
			if (range == null)
				return;
			try
			{
				StatusColor color = column < 0 ? appRange.GetColorForCellsStatus(row) : appRange.GetColorForCellsStatus(row, column);
				if (!appRange.Options.MarkRowsWithStatusColumnOnly)
					RangeUtils.AddMarks(range, color, appRange.Options.MarkMode);
				if (appRange.Options.AddStatusColumn)
					RangeUtils.AddMarkToStatusColumn(range, color, appRange.Options.MarkMode, appRange.Options.AddStatusLabel);
			}
			finally { Marshal.ReleaseComObject(range); }
		}

		internal override void SetExcelRegion(ITaskPaneBase activePane, bool collapseToFirstCell = false)
		{
			AppRange1.ResetAreas();
			// Selects one area that spans the row, from column 0 to CellsStatus.Columns - 1.
			AppRange1.Areas[0].top = AppRange1.Areas[0].bottom = Row1;
			AppRange1.Areas[0].left = 0;
			AppRange1.Areas[0].right = AppRange1.CellsStatus.Columns - 1;
			Excel.Range range = AppRange1.GetExcelRange(Row1);
			if (range != null)
				try { range.Select(); }
				finally { Marshal.ReleaseComObject(range); }
		}
	}

	/// <summary>Undo entry for one changed cell the user ignored, with its counterpart in the other sheet (column -1: none).</summary>
	internal class UndoRedoIgnoreDiff : UndoRedoBase
	{
		readonly int _column1, _column2;
		readonly MakeDiffs.CellDiffStatus _status1, _status2;

		public UndoRedoIgnoreDiff(ITaskPaneBase pane1, AppRange appRange1, int row1, int column1, ITaskPaneBase pane2, AppRange appRange2, int row2, int column2)
			: base(pane1, appRange1, row1, pane2, appRange2, row2)
		{
			_column1 = column1;
			_column2 = column2;
			// _status2 is read only when there is a counterpart. Otherwise it keeps its default,
			// and Undo and Redo skip the second sheet.
			_status1 = appRange1.CellsStatus[row1, column1];
			if (column2 >= 0)
				_status2 = appRange2.CellsStatus[row2, column2];
		}

		internal override UndoRedoType Type => UndoRedoType.IgnoreDiff;

		internal override void Undo()
		{
			AppRange1.CellsStatus[Row1, _column1] = _status1;
			// Only the first range's overall Status follows the cell. AppRange2.Status is not
			// touched.
			AppRange1.Status = _status1;
			UndoRedoIgnoreRow.Mark(AppRange1, Row1, _column1);
			if (_column2 >= 0)
			{
				AppRange2.CellsStatus[Row2, _column2] = _status2;
				UndoRedoIgnoreRow.Mark(AppRange2, Row2, _column2);
			}
		}

		internal override void Redo()
		{
			// Marks come off the cells before their status is set to Unchanged.
			Unmark(AppRange1, Row1, _column1);
			AppRange1.CellsStatus[Row1, _column1] = MakeDiffs.CellDiffStatus.Unchanged;
			AppRange1.Status = MakeDiffs.CellDiffStatus.Unchanged;
			if (_column2 >= 0)
			{
				Unmark(AppRange2, Row2, _column2);
				AppRange2.CellsStatus[Row2, _column2] = MakeDiffs.CellDiffStatus.Unchanged;
			}
			AppRange1.CleanStatusColumn(Row1);
			// AppRange2 may be null. In that case only the first sheet's status column is cleaned.
			AppRange2?.CleanStatusColumn(Row2);
		}

		static void Unmark(AppRange appRange, int row, int column)
		{
			// When marks are kept in the status column only, the cell has no mark to remove.
			if (appRange.Options.MarkRowsWithStatusColumnOnly)
				return;
			Excel.Range range = appRange.GetExcelRange(row, column);
			if (range != null)
				try { RangeUtils.CheckAndRemoveMarks(range, appRange.Options.Color3, appRange.Options.MarkMode, appRange.CellsStatus.GetOldStyle(row, column)); }
				finally { Marshal.ReleaseComObject(range); }
		}

		internal override void SetExcelRegion(ITaskPaneBase activePane, bool collapseToFirstCell = false)
		{
			AppRange1.ResetAreas();
			AppRange1.Areas[0].top = AppRange1.Areas[0].bottom = Row1;
			AppRange1.Areas[0].left = AppRange1.Areas[0].right = _column1;
			Excel.Range range = AppRange1.GetExcelRange(Row1, _column1);
			if (range != null)
				try { range.Select(); }
				finally { Marshal.ReleaseComObject(range); }
		}
	}
}
