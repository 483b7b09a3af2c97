using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>The table helpers of adxRangeUtils as members of the range.</summary>
	public static partial class adxRangeExtensions
	{
		public static Excel.Range GetTableRange(this Excel.Range range) { return adxRangeUtils.GetTableRange(range); }
		public static bool IsSingleCell(this Excel.Range range) { return adxRangeUtils.IsSingleCellRange(range); }
		public static bool IsEmptyValuesRange(this Excel.Range range) { return adxRangeUtils.IsEmptyValuesRange(range); }

		/// <summary>Hands the rows below the first count rows to getRange (nothing when the range has no more rows); getRange returns true to release them.</summary>
		public static void ReduceTop(this Excel.Range selection, int count, Func<Excel.Range, bool> getRange)
		{
			int rows = adxRangeUtils.RowsCount(selection);
			if (rows <= count) return;
			Excel.Range rest = selection.get_Offset(count, 0).get_Resize(rows - count, Type.Missing);
			if (getRange(rest)) Marshal.ReleaseComObject(rest);
		}
	}
}
