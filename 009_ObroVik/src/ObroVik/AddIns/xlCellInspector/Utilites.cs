using System.Drawing;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlCellInspector
{
    /// <summary>
    /// Icon and name of the tool as it runs: on the first cell of the selection (Cell) or on the whole range (Range).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class Utilites
    {
        public static Icon GetIcon(bool firstCellOnly)
        {
            return firstCellOnly ? AddinImages.cross_sheet_cell_icon_ribbon : AddinImages.cross_sheet_range_icon_ribbon;
        }

        public static string GetProductNameShort(bool firstCellOnly)
        {
            return firstCellOnly ? Localization.ui.ButtonCellCaption : Localization.ui.ButtonRangeCaption;
        }

        /// <summary>True when nothing can be written to the range: its sheet is protected.</summary>
        public static bool RangeIsNotValid(Excel.Range range, bool firstCellOnly)
        {
            return range == null || adxRangeUtils.IsProtected(range);
        }
    }
}
