/*
 * Builds a bit mask over a range that marks the cells Excel's SpecialCells returns for a given
 * cell type. Create sizes the mask to the range, then sets bits for each area of the result, so
 * Check tells whether a cell belongs to it.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;


namespace ObroVik.AddIns.Common
{
    public class SpecialCellsMask : BitMask
    {
        public RangeBounds Bounds { get; private set; }

        public SpecialCellsMask(RangeBounds bounds) :
        base(bounds.Row, bounds.Column, bounds.RowCount, bounds.ColumnCount)
        {
            Bounds = bounds;
        }

        public static SpecialCellsMask Create(Range range, XlCellType cellType)
        {
            RangeBounds b = ExcelHelper.GetMetric(range);
            var mask = new SpecialCellsMask(b);

            Range specialRange = null;
            // Any exception is swallowed, so bits set before it stay set. When SpecialCells finds
            // no matching cells and throws, the mask comes back with no bits set.
            try
            {
                specialRange = range.SpecialCells(cellType, Type.Missing);
                if (specialRange != null)
                {
                    ExcelHelper.EnumAreas(specialRange, area =>
                    {
                        var bounds = ExcelHelper.GetMetric(area);
                        mask.SetMask(bounds.Row, bounds.Column, bounds.RowCount, bounds.ColumnCount);
                    });
                    Marshal.ReleaseComObject(specialRange);
                }
            }
            catch (Exception)
            {

            }
            return mask;
        }
    }
}
