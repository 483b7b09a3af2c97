using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public static partial class adxRangeExtensions
	{
		public static int RowsCount(this Excel.Range range) { return adxRangeUtils.RowsCount(range); }
		public static int ColumnsCount(this Excel.Range range) { return adxRangeUtils.ColumnsCount(range); }
		public static Excel.Range GetFirstCell(this Excel.Range range) { return adxRangeUtils.GetFirstCell(range); }
		public static string GetLocalAddress(this Excel.Range range, bool external = false, bool withBook = false) { return adxRangeUtils.GetLocalAddress(range, external, withBook); }
		/// <summary>The address on its sheet, absolute as asked, in the given reference style (1: A1).</summary>
		public static string GetLocalAddress(this Excel.Range range, bool rowAbsolute, bool columnAbsolute, int referenceStyle) { return range.get_Address(rowAbsolute, columnAbsolute, (Excel.XlReferenceStyle)referenceStyle, false, System.Type.Missing); }
	}
}
