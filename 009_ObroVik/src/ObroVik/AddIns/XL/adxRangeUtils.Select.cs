using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxRangeUtils
	{
		/// <summary>Selects the range; with activateSheet its sheet is made active first.</summary>
		public static void SelectRange(Excel.Range range, bool activateSheet)
		{
			if (activateSheet) ((Excel._Worksheet)range.Worksheet).Activate();
			range.Select();
		}
	}
}
