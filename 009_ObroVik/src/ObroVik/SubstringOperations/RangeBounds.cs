/*
 * Describes a block of cells by its first row and column and its size; GetRight and GetBottom give
 * exclusive end indexes. Each method cuts such a block into smaller blocks that together cover it
 * exactly. SplitByParts tiles along both axes to stay near a cell budget, while processByRows and
 * processByColumns cut along a single axis.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.SubstringOperations
{
	class RangeBounds
	{
		public int Row;
		public int Column;
		public int RowCount;
		public int ColumnCount;

		public RangeBounds(int row, int column, int rowCount, int columnCount)
		{
			this.Row = row;
			this.Column = column;
			this.RowCount = rowCount;
			this.ColumnCount = columnCount;
		}

		public int GetRight()
		{
			return this.Column + this.ColumnCount;
		}

		public int GetBottom()
		{
			return this.Row + this.RowCount;
		}

		/// <summary>
		/// Example: Row 1, Column 1, RowCount 10, ColumnCount 4, maxCapacity 8 and columnSize 2
		/// give rowCapacity round(8/2)=4 and columnSize round(8/4)=2, so parts start at rows 1, 5
		/// and 9 with heights 4, 4 and 2 in columns 1 and 2, then repeat for columns 3 and 4;
		/// columns form the outer loop.
		/// </summary>
		public List<RangeBounds> SplitByParts(int maxCapacity, int columnSize)
		{
			List<RangeBounds> result = new List<RangeBounds>();
			if (columnSize < 1)
			{
				columnSize = 1;
			}
			if (columnSize > this.ColumnCount)
			{
				columnSize = this.ColumnCount;
			}

			// Math.Round rounds halves to even, so 5 cells over 2 columns gives 2 rows, not 3.
			int rowCapacity = (int)Math.Round((double)maxCapacity / columnSize);
			if (rowCapacity < 1)
			{
				rowCapacity = 1;
			}
			if (rowCapacity > this.RowCount)
			{
				rowCapacity = this.RowCount;
			}
			// The width is recomputed from the clamped row count so each tile stays near
			// maxCapacity cells.
			columnSize = (int)Math.Round((double)maxCapacity / rowCapacity);
			if (columnSize < 1)
			{
				columnSize = 1;
			}
			if (columnSize > this.ColumnCount)
			{
				columnSize = this.ColumnCount;
			}

			int rowIndex = this.Row;
			int columnIndex = this.Column;
			int columnIndexTo = 0;
			int rowIndexTo = 0;
			while (true)
			{
				rowIndexTo = rowIndex + rowCapacity;
				if (rowIndexTo > this.GetBottom())
				{
					rowIndexTo = this.GetBottom();
				}
				columnIndexTo = columnIndex + columnSize;
				if (columnIndexTo > this.GetRight())
				{
					columnIndexTo = this.GetRight();
				}
				if (rowIndexTo - rowIndex >= 1)
				{
					result.Add(new RangeBounds(rowIndex, columnIndex, rowIndexTo - rowIndex, columnIndexTo - columnIndex));
				}

				rowIndex += rowCapacity;
				if (rowIndex >= this.GetBottom())
				{
					columnIndex += columnSize;
					if (columnIndex >= GetRight())
					{
						break;
					}
					rowIndex = this.Row;
				}
			}

			return result;
		}


		/// <summary>
		/// Example: Row 3, RowCount 5 and rowsInPart 2 give parts starting at rows 3, 5 and 7 with
		/// 2, 2 and 1 rows, each spanning the full width; partRowsCount holds the exclusive end row
		/// of the current part.
		/// </summary>
		public List<RangeBounds> processByRows(int rowsInPart)
		{
			int maxRows = rowsInPart;
			if (maxRows < 1)
			{
				maxRows = 1;
			}
			if (maxRows > RowCount)
			{
				maxRows = RowCount;
			}

			int partRowIndex = Row;
			int partRowsCount = 0;

			List<RangeBounds> partsList = new List<RangeBounds>();

			do
			{
				partRowsCount = partRowIndex + maxRows;
				if (partRowsCount > GetBottom())
				{
					partRowsCount = GetBottom();

				}
				if (partRowsCount - partRowIndex >= 1)
				{
					partsList.Add(new RangeBounds(partRowIndex, Column, partRowsCount - partRowIndex, ColumnCount));
				}

				partRowIndex += maxRows;
			} while (partRowIndex < GetBottom());
			return partsList;
		}


		/// <summary>
		/// Same cutting as processByRows applied to columns, each part keeping the full row range.
		/// </summary>
		public List<RangeBounds> processByColumns(int columnsInPart)
		{
			int maxColumns = columnsInPart;
			if (maxColumns < 1)
			{
				maxColumns = 1;
			}
			if (maxColumns > ColumnCount)
			{
				maxColumns = ColumnCount;
			}

			int partColumnIndex = Column;
			int partColumnsCount = 0;

			List<RangeBounds> partsList = new List<RangeBounds>();

			do
			{
				partColumnsCount = partColumnIndex + maxColumns;
				if (partColumnsCount > GetRight())
				{
					partColumnsCount = GetRight();

				}
				if (partColumnsCount - partColumnIndex >= 1)
				{
					partsList.Add(new RangeBounds(Row, partColumnIndex, RowCount, partColumnsCount - partColumnIndex));
				}

				partColumnIndex += maxColumns;
			} while (partColumnIndex < GetRight());
			return partsList;
		}


	}
}
