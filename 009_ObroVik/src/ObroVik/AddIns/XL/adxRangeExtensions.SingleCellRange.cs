using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public static partial class adxRangeExtensions
	{
		public static bool IsSingleCellRange(this Excel.Range range) { return adxRangeUtils.IsSingleCellRange(range); }
	}
}
