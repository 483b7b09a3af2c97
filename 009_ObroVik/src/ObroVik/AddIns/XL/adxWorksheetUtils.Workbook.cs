using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxWorksheetUtils
	{
		/// <summary>Makes the workbook the active one.</summary>
		public static void Activate(Excel._Workbook book) { book.Activate(); }
	}
}
