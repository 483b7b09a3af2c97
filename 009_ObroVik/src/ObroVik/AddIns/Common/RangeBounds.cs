using System;
using System.Collections.Generic;


namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// Represent Excel range metric
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RangeBounds
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }

        /// <summary>
        /// Exclusive edge: Column 3 with ColumnCount 2 gives 5.
        /// </summary>
        public int GetRight()
        {
            return Column + ColumnCount;
        }

        /// <summary>
        /// Exclusive edge: Row 10 with RowCount 4 gives 14.
        /// </summary>
        public int GetBottom()
        {
            return Row + RowCount;
        }

        public RangeBounds(int row, int column, int rowCount, int columnCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        /// <summary>
        /// Ranges that only touch at an edge do not intersect, because the edges are exclusive.
        /// </summary>
        public bool IntersectsWith(RangeBounds rect)
        {
            return (rect.Column < Column + ColumnCount) && (Column < rect.Column + rect.ColumnCount) && (rect.Row < Row + RowCount) && (Row < rect.Row + rect.RowCount);
        }

        public RangeBounds Intersect(RangeBounds bounds)
        {
            int c1 = Math.Max(Column, bounds.Column);
            int c2 = Math.Min(Column + ColumnCount, bounds.Column + bounds.ColumnCount);
            int r1 = Math.Max(Row, bounds.Row);
            int r2 = Math.Min(Row + RowCount, bounds.Row + bounds.RowCount);
            // Touching ranges yield a zero-size result at the touch point; disjoint ones yield all
            // zeros.
            if (c2 >= c1 && r2 >= r1)
                return new RangeBounds(r1, c1, r2 - r1, c2 - c1);
            return new RangeBounds(0, 0, 0, 0);
        }

        /// <summary>
        /// Splits huge range into blocks.
        /// adjusts size of block to specified range.
        /// if you specify a range 20x17 with maxCapacity 5000 then 17x294 it is inconvenient for processing
        /// The function splits range up to 17x170 range and 20x120 range
        /// Using this function you can execute more than 5000 operations per step.
        /// Specify 'columnSize' as 1 if you want to process all cells even in non-rectangular area selection.
        /// Specify 'columnSize' for the most disproportional ranges.
        /// Function doens't split by rows only or columns only due to 'ClipboardHelper.SetRangeData' adds rows in the end of range.
        /// </summary>
        /// <param name="maxCapacity">Specify maximum capacity</param>
        /// <param name="columnSize">Specify columns size for insert method (specify 1 if you need non-rectangular area).</param>
        /// <returns></returns>
        public List<RangeBounds> SplitByParts(int maxCapacity, int columnSize)
        {
            var list = new List<RangeBounds>();

            if (columnSize < 1)
                columnSize = 1;
            if (columnSize > ColumnCount)
                columnSize = ColumnCount;

            // Rows per block from capacity: 5000 / 17 columns rounds to 294, capped at RowCount.
            int rowSize = (int)Math.Round((double)maxCapacity / columnSize);

            if (rowSize < 1)
                rowSize = 1;
            if (rowSize > RowCount)
                rowSize = RowCount;

            //adjust
            columnSize = (int)Math.Round((double)maxCapacity / rowSize);

            if (columnSize < 1)
                columnSize = 1;
            if (columnSize > ColumnCount)
                columnSize = ColumnCount;

            int rowStart = Row;
            int colStart = Column;
            int colEnd = 0;
            int rowEnd = 0;

            // Blocks go column strip by column strip, top to bottom inside each strip; the last
            // row or column block may be smaller.
            do
            {
                rowStart = Row;
                do
                {
                    rowEnd = rowStart + rowSize;
                    if (rowEnd > GetBottom())
                        rowEnd = GetBottom();

                    colEnd = colStart + columnSize;
                    if (colEnd > GetRight())
                        colEnd = GetRight();

                    // Zero-height blocks are skipped; a range with zero rows or columns still runs
                    // the outer loop once.
                    if (rowEnd - rowStart >= 1)
                        list.Add(new RangeBounds(rowStart, colStart, rowEnd - rowStart, colEnd - colStart));

                    rowStart = rowStart + rowSize;
                }
                while (rowStart < GetBottom());

                colStart = colStart + columnSize;

            } while (colStart < GetRight());

            return list;
        }

        /// <summary>
        /// Splits range by rows with specified number.
        /// For example, you can specify 20 rows per part and to avoid overflow 5000 operations
        /// </summary>
        /// <param name="rowsInPart"></param>
        /// <returns></returns>
        public List<RangeBounds> SplitByRows(int rowsInPart)
        {
            int rowSize = rowsInPart;

            if (rowSize < 1)
                rowSize = 1;
            if (rowSize > RowCount)
                rowSize = RowCount;

            int rowStart = Row;
            int rowEnd = 0;

            var list = new List<RangeBounds>();

            do
            {
                rowEnd = rowStart + rowSize;
                if (rowEnd > GetBottom())
                    rowEnd = GetBottom();

                if (rowEnd - rowStart >= 1)
                    list.Add(new RangeBounds(rowStart, Column, rowEnd - rowStart, ColumnCount));

                rowStart = rowStart + rowSize;
            } while (rowStart < GetBottom());

            return list;
        }

        /// <summary>
        /// Splits range by columns with specified number.
        /// For example, you can specify 20 columns per part and to avoid overflow 5000 operations
        /// </summary>
        /// <param name="columnsInPart"></param>
        /// <returns></returns>
        public List<RangeBounds> SplitByColumns(int columnsInPart)
        {
            int columnSize = columnsInPart;

            if (columnSize < 1)
                columnSize = 1;
            if (columnSize > ColumnCount)
                columnSize = ColumnCount;

            int colStart = Column;
            int colEnd = 0;

            var list = new List<RangeBounds>();
            do
            {
                colEnd = colStart + columnSize;
                if (colEnd > GetRight())
                    colEnd = GetRight();

                if (colEnd - colStart >= 1)
                    list.Add(new RangeBounds(Row, colStart, RowCount, colEnd - colStart));

                colStart = colStart + columnSize;

            } while (colStart < GetRight());

            return list;
        }

        public static RangeBounds GetOuterBounds(List<RangeBounds> ranges)
        {
            // -1 marks top and left as unset until the first range; an empty list gives a range at
            // -1,-1 with size 1x1.
            int left = -1, top = -1;
            int right = 0, bottom = 0;

            for (int i = 0; i < ranges.Count; i++)
            {
                var range = ranges[i];
                if (top < 0 || range.Row < top)
                    top = range.Row;
                if (left < 0 || range.Column < left)
                    left = range.Column;

                if (range.GetBottom() > bottom)
                    bottom = range.GetBottom();

                if (range.GetRight() > right)
                    right = range.GetRight();
            }

            return new RangeBounds(top, left, bottom - top, right - left);
        }

        public bool EqualsTo(RangeBounds b)
        {
            if (b.Row != Row)
                return false;
            if (b.Column != Column)
                return false;
            if (b.RowCount != RowCount)
                return false;
            if (b.ColumnCount != ColumnCount)
                return false;
            return true;
        }

        public bool Contains(int row, int col)
        {
            // Row and col are absolute; the bottom and right edges are excluded.
            return (row >= Row && row < Row + RowCount) && (col >= Column && col < Column + ColumnCount);
        }
    }
}
