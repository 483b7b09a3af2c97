using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxWorksheetUtils
	{
		/// <summary>The cell at a row and column given as host values (numbers, or a column's letters).</summary>
		public static Excel.Range GetCells(Excel._Worksheet sheet, object row, object column) { return (Excel.Range)sheet.Cells[row, column]; }
	}
}
