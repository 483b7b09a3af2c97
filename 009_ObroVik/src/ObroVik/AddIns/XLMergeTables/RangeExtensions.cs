using System;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>The range helpers the tables call on their selection.</summary>
	internal static class RangeExtensions
	{
		/// <summary>
		/// Thin forwards that give the tables extension syntax; the behaviour lies in ExcelHelper
		/// and adxRangeUtils.
		/// </summary>
		internal static void ReduceTop(this Range selection, int count, Func<Range, bool> getRange) { ExcelHelper.ReduceTop(selection, count, getRange); }
		internal static void GetMetric(this Range range, Action<int, int, int, int> callback) { ExcelHelper.GetMetric(range, callback); }
		internal static bool IsProtected(this Range range) { return adxRangeUtils.IsProtected(range); }
		internal static Range GetRange(this _Worksheet sheet, int row, int col, int rowCount, int colCount) { return ExcelHelper.GetRange(sheet, row, col, rowCount, colCount); }
		internal static bool IsEmptyRange(this Range range) { return ExcelHelper.IsEmptyRange(range); }
	}
}
