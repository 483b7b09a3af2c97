using MakeDiffs;

namespace CompareWorksheets
{
	/// <summary>
	/// Moves the review from one difference to the next or previous one. A row that is only in one
	/// sheet is one difference; in a changed row each changed cell is one.
	/// </summary>
	internal static class cwMath
	{
		/// <summary>Selects the next difference after the selection; None when there is none.</summary>
		internal static CellDiffStatus GetNextDiff(CellsStatus cells, ref AppRange range)
		{
			if (!FindNext(cells, range.Position(true), out int row, out int column))
				return CellDiffStatus.None;
			return Select(cells, range, row, column);
		}

		/// <summary>Selects the difference before the selection, else the last one (the search wraps round); Unchanged when there is none.</summary>
		internal static CellDiffStatus GetPrevDiff(CellsStatus cells, ref AppRange range)
		{
			if (!FindPrev(cells, range.Position(false), out int row, out int column)
				&& !FindPrev(cells, new AreaPos { top = cells.Rows, bottom = cells.Rows }, out row, out column))
				return CellDiffStatus.Unchanged;
			return Select(cells, range, row, column);
		}

		static CellDiffStatus Select(CellsStatus cells, AppRange range, int row, int column)
		{
			range.Areas.Clear();
			range.Areas.Add(new AreaPos { top = row, bottom = row, left = column < 0 ? 0 : column, right = column < 0 ? cells.Columns - 1 : column });
			range.Status = column < 0 ? cells[row] : cells[row, column];
			return range.Status;
		}

		static bool Modified(CellsStatus cells, int row) => (cells[row] & CellDiffStatus.DiffMask) == CellDiffStatus.Modified;

		/// <summary>Column -1: the whole row.</summary>
		internal static bool FindNext(CellsStatus cells, AreaPos from, out int row, out int column)
		{
			row = from.top;
			if (row >= 0 && row < cells.Rows && from.left == from.right && Modified(cells, row))
				for (column = from.left + 1; column < cells.Columns; column++)
					if (AppRange.IsDiff(cells[row, column]))
						return true;
			for (row = System.Math.Max(from.bottom + 1, 0); row < cells.Rows; row++)
				if (AppRange.IsDiff(cells[row]))
				{
					column = -1;
					if (Modified(cells, row))
						for (int c = 0; c < cells.Columns && column < 0; c++)
							if (AppRange.IsDiff(cells[row, c])) column = c;
					return true;
				}
			column = -1;
			return false;
		}

		internal static bool FindPrev(CellsStatus cells, AreaPos from, out int row, out int column)
		{
			row = from.top;
			if (row >= 0 && row < cells.Rows && from.left == from.right && Modified(cells, row))
				for (column = from.left - 1; column >= 0; column--)
					if (AppRange.IsDiff(cells[row, column]))
						return true;
			for (row = System.Math.Min(from.top, cells.Rows) - 1; row >= 0; row--)
				if (AppRange.IsDiff(cells[row]))
				{
					column = -1;
					if (Modified(cells, row))
						for (int c = cells.Columns - 1; c >= 0 && column < 0; c--)
							if (AppRange.IsDiff(cells[row, c])) column = c;
					return true;
				}
			column = -1;
			return false;
		}
	}
}
