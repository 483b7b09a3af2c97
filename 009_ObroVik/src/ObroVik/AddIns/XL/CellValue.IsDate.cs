using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public static partial class CellValue
	{
		/// <summary>Whether the cell holds a date (its Value, unlike Value2, gives a date as DateTime).</summary>
		public static bool IsDate(Excel.Range cell) { return cell != null && cell.get_Value(System.Type.Missing) is System.DateTime; }
	}
}
