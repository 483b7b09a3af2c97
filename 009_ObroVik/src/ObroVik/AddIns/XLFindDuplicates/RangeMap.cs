/*
 * Records found cells as a byte grid over their outer bounds, so they can be chunked, merged into
 * rectangles and projected onto Excel value arrays. The constructor fills Items with one entry per
 * cell, offset from Bounds, and also marks each used row and column. SplitByAreas uses only the
 * row and column marks, and GetMergedAreas rewrites absorbed cells as visited. GetValues and
 * SetValues treat any non-zero entry as found, so they give the same result before and after
 * merging. Dispose drops the arrays, after which no other member can be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLFindDuplicates
{
    internal class RangeMap
    {
        public byte[][] Items { get; private set; }
        /// <summary>
        /// Replaced in the constructor by the outer bounds of the cells.
        /// </summary>
        public readonly Common.RangeBounds Bounds = new Common.RangeBounds(0, 0, 0, 0);

        /// <summary>
        /// Any non-zero value means found; flag marks a cell not yet processed and visited one
        /// already absorbed into a rectangle.
        /// </summary>
        private readonly byte flag = 127, visited = 63;   // content masks
        private byte[] rows, columns;   // flags for rows and columns
        /// <summary>
        /// reset does nothing unless this is true.
        /// </summary>
        private bool isDirty;   // flag indicated that map is reset
        /// <summary>
        /// cells must be non-empty single-cell bounds. For example, with Bounds starting at row 5,
        /// column 3, a cell at row 7, column 4 sets Items[2][1] and marks rows[2] and columns[1].
        /// Null entries are skipped, and duplicates just set the same flag again.
        /// </summary>
        public RangeMap(List<Common.RangeBounds> cells)
        {
            Bounds = Common.RangeBounds.GetOuterBounds(cells);

            Items = new byte[Bounds.RowCount][];
            for (int i = 0; i < Bounds.RowCount; i++)
            {
                Items[i] = new byte[Bounds.ColumnCount];
            }
            
            rows = new byte[Bounds.RowCount];
            columns = new byte[Bounds.ColumnCount];

            for (int i = 0; i < cells.Count; i++)
            {
                Common.RangeBounds cell = cells[i];
                if (cell == null) continue;

                Items[cell.Row - Bounds.Row][cell.Column - Bounds.Column] = flag;

                rows[cell.Row - Bounds.Row] = flag;
                columns[cell.Column - Bounds.Column] = flag;
            }
        }

        public List<Common.RangeBounds> SplitByAreas(int maxCellsCount)
        {
            // Splits the whole bounds into chunks of at most maxCellsCount cells, then shrinks
            // each chunk.
            List<Common.RangeBounds> res = Bounds.SplitByParts(maxCellsCount, 1);
            if (res != null && rows != null && columns != null)
            {
                foreach (Common.RangeBounds area in res)
                {
                    // remove top & bottom empty line for one columns
                    for (int i = area.Row; i < (area.GetBottom() - 1); i++)
                    {
                        if (IsRowMapped(i)) break;
                        area.RowCount--;
                        area.Row++;
                    }
                    for (int i = area.GetBottom() - 1; i > area.Row; i--)
                    {
                        if (IsRowMapped(i)) break;
                        area.RowCount--;
                    }
                    // remove left * rigth emty columns for one rows
                    for (int i = area.Column; i < (area.GetRight() - 1); i++)
                    {
                        if (IsColumnMapped(i)) break;
                        area.ColumnCount--;
                        area.Column++;
                    }
                    for (int i = area.GetRight() - 1; i > area.Column; i--)
                    {
                        if (IsColumnMapped(i)) break;
                        area.ColumnCount--;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Greedy merge in row-major order: from each unprocessed cell it extends down the column
        /// while cells are flagged, then right while the next column has a run of exactly that
        /// height from the same top row. For example, found cells in rows 1-2 of columns 1 and 2
        /// give one 2x2 rectangle; if column 2 had rows 1-3, the merge would stop and column 2
        /// would start its own rectangle later.
        /// </summary>
        public List<Common.RangeBounds> GetMergedAreas()
        {
            // convert found dots (flags) to ranges (merge)
            List<Common.RangeBounds> res = new List<Common.RangeBounds>();
            Common.RangeBounds b;
            reset();
            for (int i = 0; i < Bounds.RowCount; i++)
            {
                for (int j = 0; j < Bounds.ColumnCount; j++)
                {
                    if (Items[i][j] != flag) continue;
                    b = new Common.RangeBounds(i + Bounds.Row, j + Bounds.Column, 1, 1);
                    for(int x = i + 1; x < Bounds.RowCount && Items[x][j] == flag; x++)
                    {
                        // Absorbed cells become visited so that later starts skip them; the start
                        // cell itself keeps flag.
                        Items[x][j] = visited;
                        b.RowCount++;
                    }
                    for (int y = j + 1; y < Bounds.ColumnCount; y++)
                    {
                        int mergeHeight = 0;
                        for (int x = i; x < Bounds.RowCount && Items[x][y] == flag; x++)
                        {
                            mergeHeight++;
                        }
                        // A column whose run is shorter or longer ends the rectangle.
                        if (mergeHeight != b.RowCount) break;
                        for (int z = 0; z < mergeHeight; z++)
                        {
                            Items[z + i][y] = visited;
                        }
                        b.ColumnCount++;
                    }
                    res.Add(b);
                }
            }
            return res;
        }

        /// <summary>
        /// Get values from map region matched for range
        /// </summary>
        /// <param name="range">Getting range</param>
        public object[,] GetValues(Common.RangeBounds range)
        {
            // Creates a 1-based array the size of range, matching Excel's value arrays, with '_'
            // where the map has a found cell and null elsewhere, including outside Bounds. For
            // example, with range starting at row 10 and Bounds at row 12, map row 0 lands at
            // output row 3.
            object[,] output = (object[,])Array.CreateInstance(typeof(object), new int[] {
                range.RowCount, range.ColumnCount }, new int[] { 1, 1 });
            if (range.IntersectsWith(Bounds))
            {
                Common.RangeBounds intersect = Bounds.Intersect(range);
                int dr = intersect.Row - Bounds.Row, dc = intersect.Column - Bounds.Column;
                byte flag = 0;
                for (int i = 0; i < intersect.RowCount; i++)
                {
                    for (int j = 0; j < intersect.ColumnCount; j++)
                    {
                        flag = Items[i + dr][j + dc];
                        output[i + 1 + intersect.Row - range.Row, j + 1 + intersect.Column - range.Column] = flag > 0 ? "_" : null;
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Set values to output array by range
        /// </summary>
        /// <param name="range">Area for fill values</param>
        /// <param name="values">Outputted values</param>
        /// <param name="newValue">What should be added to denied cells?</param>
        public void SetValues(Common.RangeBounds range, object[,] values, object newValue)
        {
            // Writes newValue into values only at found cells; all other entries are left as they
            // are.
            if (range.IntersectsWith(Bounds))
            {
                Common.RangeBounds intersect = Bounds.Intersect(range);
                int dr = intersect.Row - Bounds.Row, dc = intersect.Column - Bounds.Column;
                for (int i = 0; i < intersect.RowCount; i++)
                {
                    for (int j = 0; j < intersect.ColumnCount; j++)
                    {
                        // values must be a 1-based array with at least the range's size, as
                        // returned for the same range.
                        if (Items[i + dr][j + dc] > 0)
                        {
                            values[i + 1 + intersect.Row - range.Row, j + 1 + intersect.Column - range.Column] = newValue;
                        }
                    }
                }
            }
        }

        private bool IsRowMapped(int rowIndex)
        {
            int c = rowIndex - Bounds.Row;
            // Rows outside Bounds count as unmapped.
            if (c < 0 || c >= rows.Length) return false;

            return rows[c] > 0;
        }
        private bool IsColumnMapped(int colIndex)
        {
            int c = colIndex - Bounds.Column;
            // Columns outside Bounds count as unmapped.
            if (c < 0 || c >= columns.Length) return false;

            return (columns[c] > 0);
        }

        public void Dispose()
        {
            for (int i = 0; i < Bounds.RowCount; i++)
            {
                Items[i] = null;
            }
            Items = null;
            columns = null;
            rows = null;
        }

        /// <summary>
        /// return flags by data - replace visited values by cell selection (need recreate required regions)
        /// </summary>
        private void reset()
        {
            // Turns visited entries back into flag, so a later merge starts again from all found
            // cells.
            if (!isDirty) return;
            for (int i = 0; i < Bounds.RowCount; i++)
            {
                for (int j = 0; j < Bounds.ColumnCount; j++)
                {
                    if (Items[i][j] != 0) Items[i][j] = flag;
                }
            }
            isDirty = false;
        }
    }    
}
