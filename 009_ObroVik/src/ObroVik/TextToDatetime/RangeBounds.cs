/*
 * Describes a rectangle of cells by its top-left row and column plus its row and column counts,
 * and cuts it into smaller rectangles for block-wise processing. GetRight and GetBottom return
 * exclusive edges, which every splitting loop uses as its stop condition.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.TextToDatetime {
	class RangeBounds
	{
		public int Row;
		public int Column;
		public int RowCount;
		public int ColumnCount;

		public RangeBounds(int row, int column, int rowCount, int columnCount)
		{
			Row = row;
			Column = column;
			RowCount = rowCount;
			ColumnCount = columnCount;
		}

		public int GetRight() { return Column + ColumnCount; }
		public int GetBottom() { return Row + RowCount; }

		/// <summary>
		/// Tiles the rectangle into blocks of about maxCapacity cells, working down each column
		/// strip before moving right. Example: maxCapacity 1000, columnSize 3 and 500x10 bounds
		/// give rowsInPart round(333.3) = 333; columnSize is then recomputed as round(1000 / 333) =
		/// 3. Each strip yields rows 333 and 167, and the strips are 3, 3, 3 and 1 columns wide.
		/// </summary>
		public List<RangeBounds> SplitByParts(int maxCapacity, int columnSize)
		{
			List<RangeBounds> result = new List<RangeBounds>();

			if (columnSize < 1) columnSize = 1;
			if (columnSize > ColumnCount) columnSize = ColumnCount;

			// calc rows
			int rowsInPart = (int)Math.Round((double)maxCapacity / (double)columnSize);
			if (rowsInPart < 1) rowsInPart = 1;
			if (rowsInPart > RowCount) rowsInPart = RowCount;

			// recalc columns
			columnSize = (int)Math.Round((double)maxCapacity / (double)rowsInPart);
			if (columnSize < 1) columnSize = 1;
			if (columnSize > ColumnCount) columnSize = ColumnCount;

			int row = Row;
			int column = Column;
			int rowend = 0;
			int columnEnd = 0;
			do
			{
				rowend = row + rowsInPart;
				if (rowend > GetBottom()) rowend = GetBottom();
				columnEnd = column + columnSize;
				if (columnEnd > GetRight()) columnEnd = GetRight();
				if ((rowend - row) >= 1)
				{
					result.Add(new RangeBounds(row, column, rowend - row, columnEnd - column));
				}
				row += rowsInPart;
				if (row >= GetBottom())
				{
					column += columnSize;
					if (column >= GetRight()) break;
					row = Row;
				}
			} while (true);

			return result;
		}

		/// <summary>
		/// The lower clamp runs before the upper one, so RowCount 0 makes the step 0; start then
		/// already equals the bottom and the result is empty. Example: Row 1, RowCount 2500, step
		/// 1000 give blocks starting at 1, 1001 and 2001 with 1000, 1000 and 500 rows.
		/// </summary>
		public List<RangeBounds> processByRows(int rowsInPart)
		{
			int rowsTaken = rowsInPart;
			if (rowsTaken < 1) rowsTaken = 1;
			if (rowsTaken > RowCount) rowsTaken = RowCount;

			int start = Row;
			int candidateStop = 0;
			int l = 0;
			List<RangeBounds> result = new List<RangeBounds>();
			do
			{
				candidateStop = start + rowsTaken;
				if (candidateStop > this.GetBottom()) candidateStop = this.GetBottom();
				l = (candidateStop - start);
				if (l >= 1)
				{
					result.Add(new RangeBounds(start, this.Column, l, this.ColumnCount));
				}
				start += rowsTaken;
			} while (start < this.GetBottom());

			return result;
		}
		/// <summary>
		/// Same scheme across columns; each block keeps the full row span.
		/// </summary>
		public List<RangeBounds> processByColumns(int columnsInPart)
		{
			int columnsTaken = columnsInPart;
			if (columnsTaken < 1) columnsTaken = 1;
			if (columnsTaken > ColumnCount) columnsTaken = ColumnCount;

			int start = Column;
			int candidateStop = 0;
			List<RangeBounds> result = new List<RangeBounds>();
			do
			{
				candidateStop = start + columnsTaken;
				if (candidateStop > GetRight()) candidateStop = GetRight();
				int l = (candidateStop - start);
				if (l >= 1)
				{
					result.Add(new RangeBounds(Row, start, RowCount, l));
				}
				start += columnsTaken;
			} while (start < GetRight());
			return result;
		}
	}
}
