using System;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Controllers;

namespace ObroVik.AddIns.xlCardView
{
    /// <summary>
    /// Turns the visible rows of a table into cards on a new sheet: one card a record, one line a
    /// field (its header beside it when the table has one), Options.ColumnsCount cards side by side,
    /// with an empty row/column between cards when the separators are on.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class CardView : IDisposable
    {
        internal _Worksheet Result;

        public void Execute(SelectRangeControllerItem item)
        {
            Range range = item.GetRange();
            if (range == null)
                return;
            Options o = Options.Instance;
            ExcelHelper.ProcessVisibleRange(range, false, (wb, data) =>
            {
                object[,] values = (object[,])data.Value2;
                int rows = values.GetLength(0), fields = values.GetLength(1), first = o.AddHeader ? 2 : 1;
                int width = (o.AddHeader ? 2 : 1) + (o.ColumnSeparator ? 1 : 0), height = fields + (o.RowSeparator ? 1 : 0);
                int perRow = Math.Max(1, o.ColumnsCount);
                Result = ExcelHelper.GetNewSheet(wb, true);
                for (int r = first; r <= rows; r++)
                {
                    int card = r - first, top = card / perRow * height + 1, left = card % perRow * width + 1;
                    for (int f = 1; f <= fields; f++)
                    {
                        if (o.AddHeader)
                            XL.adxWorksheetUtils.GetCells(Result, top + f - 1, left).Value2 = values[1, f];
                        Range cell = XL.adxWorksheetUtils.GetCells(Result, top + f - 1, left + (o.AddHeader ? 1 : 0));
                        cell.Value2 = values[r, f];
                        if (o.PreserveFormats)
                            cell.NumberFormat = ExcelHelper.GetNestedRange(data, r, f, r, f).NumberFormat;
                    }
                }
            });
        }

        public void Dispose()
        {
            Result = null;
        }
    }
}
