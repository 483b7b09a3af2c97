using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	internal static class RangeExtensions
	{
		/// <summary>True when the range's workbook was never saved (it has no path), so a scenario cannot name its file.</summary>
		internal static bool IsNewNotSavedWorkbook(this Excel.Range range)
		{
			var book = (Excel.Workbook)((Excel.Worksheet)range.Worksheet).Parent;
			return string.IsNullOrEmpty(book.Path);
		}
	}
}
