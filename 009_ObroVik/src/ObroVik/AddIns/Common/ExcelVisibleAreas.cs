/*
 * Collects the visible cells of an Excel selection as a list of ExcelVisibleArea objects, one per
 * contiguous area. It flattens them into one object array. The constructor walks Areas in order
 * and releases each COM object once it has been wrapped. GetValues sizes the array through
 * GetMetrics, then lets each area copy its own cells into it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common
{
    class ExcelVisibleAreas : List<ExcelVisibleArea>
    {
        internal ExcelVisibleAreas(Excel.Range selection)
        {
            Excel.Range visibleCells = selection.SpecialCells(Excel.XlCellType.xlCellTypeVisible);

            if (visibleCells != null)
            {
                Excel.Areas areas = visibleCells.Areas;
                if (areas != null)
                {
                    // eva carries the previous area forward, so each new ExcelVisibleArea receives
                    // its predecessor; the first one receives null.
                    ExcelVisibleArea eva = null;
                    // Excel collections are 1-based, so the loop runs from 1 to Count inclusive.
                    for (int i = 1; i <= areas.Count; i++)
                    {
                        Excel.Range area = areas[i];
                        if (area != null)
                        {
                            eva = new ExcelVisibleArea(area, eva);
                            this.Add(eva);
                            Marshal.ReleaseComObject(area);
                        }
                    }
                    Marshal.ReleaseComObject(areas);
                }
                Marshal.ReleaseComObject(visibleCells);
            }
        }

        internal object[,] GetValues()
        {
            int rows = 0;
            int columns = 0;

            GetMetrics(ref rows, ref columns);
            // Both dimensions start at index 1, as Excel value arrays do.
            var arr = (object[,])Array.CreateInstance(typeof(object), new int[2] { rows, columns }, new int[2] { 1, 1 });

            foreach (ExcelVisibleArea eva in this)
            {
                eva.CopyCells(arr);
            }
            return arr;
        }

        internal void GetMetrics(ref int rows, ref int columns)
        {
            rows = 0;
            columns = 0;
            int r;
            int c;
            foreach (ExcelVisibleArea eva in this)
            {
                // The extents are the largest last row and column of any area. An area at Row 3
                // with 4 rows ends at 3 + 4 - 1 = 6. With no areas, both stay 0.
                r = eva.Row + eva.RowsCount - 1;
                if (r > rows)
                    rows = r;
                c = eva.Column + eva.ColumnsCount - 1;
                if (c > columns)
                    columns = c;
            }
        }

    }
}
