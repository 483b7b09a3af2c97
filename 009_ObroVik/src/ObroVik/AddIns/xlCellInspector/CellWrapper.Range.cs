using System;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlCellInspector
{
    partial class CellWrapper
    {
        /// <summary>
        /// Wraps the range's first cell (firstCellOnly) or its areas, and reads the first cell's value, formula and text,
        /// whether the sheet is protected, the size of the range and of its part inside the used range.
        /// </summary>
        public CellWrapper(Excel.Range range, bool firstCellOnly)
        {
            Excel._Application xlApp = range.Application;
            Excel.Range target = firstCellOnly ? (Excel.Range)range.Cells[1, 1] : MultiToCompactRange(xlApp, range);
            this.Wrapper = new RangeWrapper(target);
            this.addressLocal = target.get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            this.rangeSize = GetRangeSize(target);
            Excel.Range used = GetUsedRange(xlApp, target);
            if (used != null)
                this.usedSize = GetRangeSize(used);
            Excel.Range first = (Excel.Range)target.Cells[1, 1];
            this.valueFirstCell = Convert.ToString(first.Value2);
            this.formulaFirstCell = Convert.ToString(first.Formula);
            this.textFirstCell = Convert.ToString(first.Text);
            this.isProtected = adxRangeUtils.IsProtected(first);
        }
    }
}
