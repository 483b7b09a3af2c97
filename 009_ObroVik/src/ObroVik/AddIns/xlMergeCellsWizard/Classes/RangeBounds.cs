/*
 * A rectangle of sheet cells held as a 1-based top-left Row and Column plus RowCount and
 * ColumnCount, with methods that cut it into smaller rectangles. GetRight and GetBottom are
 * exclusive edges, one past the last column and row, and the split loops clamp their pieces to
 * these edges. Each split returns new non-overlapping instances in the order its loop produces
 * them.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.xlMergeCellsWizard.Classes
{
    #region Class RangeBounds
    internal class RangeBounds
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

        public int GetRight()
        {
            return Column + ColumnCount;
        }

        public int GetBottom()
        {
            return Row + RowCount;
        }

        /// <summary>
        /// Picks the block shape from maxCapacity: rowSize is the capacity divided by the column
        /// width, then the width is recomputed from rowSize, and both are clamped to the rectangle;
        /// Math.Round sends halves to even. Blocks run down the rows of one column band and then
        /// move to the next band on the right, with the last pieces trimmed at the edges. Example:
        /// 10 rows by 4 columns, capacity 12, width 4 gives rowSize 3 and blocks of 3, 3, 3 and 1
        /// rows, all 4 wide.
        /// </summary>
        public List<RangeBounds> SplitByParts(int maxCapacity, int columnSize)
        {
            List<RangeBounds> result = new List<RangeBounds>();
            if (columnSize < 1) columnSize = 1;
            if (columnSize > ColumnCount) columnSize = ColumnCount;

            int rowSize = (int)Math.Round((double)maxCapacity / columnSize);
            if (rowSize < 1) rowSize = 1;
            if (rowSize > RowCount) rowSize = RowCount;

            columnSize = (int)Math.Round((double)maxCapacity / rowSize);
            if (columnSize < 1) columnSize = 1;
            if (columnSize > ColumnCount) columnSize = ColumnCount;

            int startRow = Row;
            int startColumn = Column;
            int endColumn = 0;
            int endRow = 0;

            do
            {
                endRow = startRow + rowSize;
                if (endRow > GetBottom()) endRow = GetBottom();
                endColumn = startColumn + columnSize;
                if (endColumn > GetRight()) endColumn = GetRight();

                if (endRow - startRow >= 1)
                {
                    result.Add(new RangeBounds(startRow, startColumn, endRow - startRow, endColumn - startColumn));
                }

                startRow += rowSize;

                if (startRow >= GetBottom())
                {
                    startColumn += columnSize;
                    startRow = Row;
                    if (startColumn >= GetRight())
                    {
                        break;
                    }
                }

            } while (true);

            return result;
        }

        /// <summary>
        /// Makes full-width bands of rowsInPart rows, clamped to 1..RowCount, where the last band
        /// may be shorter. Example: Row 5, 7 rows and 3 per part give rows 5-7, 8-10 and 11.
        /// </summary>
        public List<RangeBounds> SplitByRows(int rowsInPart)
        {
            int rowSize = rowsInPart;
            if (rowSize < 1) rowSize = 1;
            if (rowSize > RowCount) rowSize = RowCount;
            int startRow = Row;
            int endRow = 0;
            List<RangeBounds> result = new List<RangeBounds>();
            do
            {
                endRow = startRow + rowSize;
                if (endRow > GetBottom()) endRow = GetBottom();

                if (endRow - startRow >= 1)
                {
                    result.Add(new RangeBounds(startRow, Column, endRow - startRow, ColumnCount));
                }

                startRow += rowSize;
            } while (startRow < GetBottom());
            return result;
        }


        /// <summary>
        /// Makes full-height bands of columnsInPart columns, built the same way as SplitByRows.
        /// </summary>
        public List<RangeBounds> SplitByColumns(int columnsInPart)
        {
            int columnSize = columnsInPart;
            if (columnSize < 1) columnSize = 1;
            if (columnSize > ColumnCount) columnSize = ColumnCount;
            int startColumn = Column;
            int endColumn = 0;
            List<RangeBounds> result = new List<RangeBounds>();
            do
            {
                endColumn = startColumn + columnSize;
                if (endColumn > GetRight()) endColumn = GetRight();
                if (endColumn - startColumn >= 1)
                {
                    result.Add(new RangeBounds(Row, startColumn, RowCount, endColumn - startColumn));
                }

                startColumn += columnSize;
            } while (startColumn < GetRight());
            return result;
        }
    }
    #endregion Class RangeBounds
}
