using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxRangeUtils
	{
		/// <summary>Selects the range on its sheet; with activateWorkbook, its workbook comes to the front first.</summary>
		public static void SelectRange(Excel.Range range, bool activateWorkbook)
		{
			if (activateWorkbook)
				ActivateWorkbook(range);
			SelectRange(range);
		}
	}
}
