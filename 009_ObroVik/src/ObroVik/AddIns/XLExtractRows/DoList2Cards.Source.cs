using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.XLExtractRows
{
    public partial class DoList2Cards
    {
        private Range _rangeSource;

        /// <summary>
        /// Takes the selection (its visible cells, in one or more areas) as the source: arraySource (1-based) holds its
        /// rows and columns in sheet order, arraylistRangePos one position per run of adjacent columns.
        /// </summary>
        private void SetRangeSource(Range range)
        {
            _rangeSource = range;
            arraylistRangePos.Clear();
            // The sorted sets gather the distinct row and column numbers of all areas, so
            // overlapping areas count once and rows or columns between areas are left out.
            var rows = new SortedSet<int>();
            var cols = new SortedSet<int>();
            foreach (Range area in range.Areas)
            {
                int top = area.Row, left = area.Column;
                for (int r = 0; r < area.Rows.Count; r++) rows.Add(top + r);
                for (int c = 0; c < area.Columns.Count; c++) cols.Add(left + c);
            }
            _inSourceRows = rows.Count;
            _inSourceCols = cols.Count;
            int firstRow = rows.Min, firstCol = cols.Min;
            Worksheet sheet = (Worksheet)range.Worksheet;
            // One read of the bounding block instead of one per area; cells inside the block but
            // outside every area are read and then dropped.
            Range block = sheet.get_Range((Range)sheet.Cells[firstRow, firstCol], (Range)sheet.Cells[rows.Max, cols.Max]);
            // A single cell's Value2 is a scalar, not an array, so it is wrapped. The wrapped
            // array is 0-based while Excel's is 1-based, hence the lower bounds below.
            object[,] values = block.Value2 as object[,] ?? new object[,] { { block.Value2 } };
            int r0 = values.GetLowerBound(0), c0 = values.GetLowerBound(1);
            arraySource = (object[,])Array.CreateInstance(typeof(object), new[] { _inSourceRows, _inSourceCols }, new[] { 1, 1 });
            int row = 1;
            foreach (int r in rows)
            {
                int col = 1;
                foreach (int c in cols)
                    arraySource[row, col++] = values[r0 + r - firstRow, c0 + c - firstCol];
                row++;
            }
            int[] list = cols.ToArray();
            // Columns {2, 3, 4, 7} give two positions, columns 2–4 and 7–7, each from firstRow to
            // the last row.
            for (int i = 0, start = 0; i < list.Length; i++)
                if (i == list.Length - 1 || list[i + 1] != list[i] + 1)
                {
                    var pos = new adxRangeUtils.TExcelRangePos();
                    pos.TopLeft.Row = firstRow;
                    pos.TopLeft.Column = list[start];
                    pos.BottomRight.Row = rows.Max;
                    pos.BottomRight.Column = list[i];
                    arraylistRangePos.Add(pos);
                    start = i + 1;
                }
            adxUtils.ReleaseComObject(block);
        }

        /// <summary>Writes the card InitTargetArray built for the source row at the position on the sheet.</summary>
        private void DisplayCard(int inSourceRow, Worksheet sheetTarget, adxRangeUtils.TExcelRangePos pos)
        {
            // An empty card writes nothing.
            if (arrayTarget.Length == 0)
                return;
            Range target = sheetTarget.get_Range((Range)sheetTarget.Cells[pos.TopLeft.Row, pos.TopLeft.Column], (Range)sheetTarget.Cells[pos.BottomRight.Row, pos.BottomRight.Column]);
            target.Value2 = arrayTarget;
            adxUtils.ReleaseComObject(target);
        }
    }
}
