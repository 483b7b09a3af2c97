using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
    /// <summary>
    /// Widens a range's columns to their contents while their displayed text is read, so the text
    /// is not cut to "###"; Restore or Release gives the columns their widths back.
    /// </summary>
    internal class AutoFitter
    {
        Excel.Range columns;
        object widths;

        public AutoFitter(Excel.Range range)
        {
            columns = range.EntireColumn;
        }

        public void AutoFit()
        {
            widths = columns.ColumnWidth;
            columns.AutoFit();
        }

        public void Restore()
        {
            if (columns == null) return;
            if (widths != null) columns.ColumnWidth = widths;
            Marshal.ReleaseComObject(columns);
            columns = null;
        }

        public void Release()
        {
            Restore();
        }
    }
}
