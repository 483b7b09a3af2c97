using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public static partial class adxRangeExtensions
	{
		public static long CellsCount(this Excel.Range range) { return adxRangeUtils.CellsCount(range); }

		/// <summary>The address in Excel's language, in A1 style, with the given absolute parts.</summary>
		public static string GetLocalAddress(this Excel.Range range, bool rowAbsolute, bool columnAbsolute) { return range.GetLocalAddress(rowAbsolute, columnAbsolute, (int)Excel.XlReferenceStyle.xlA1); }
	}
}
