using System;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Cell values as the tools read and write them: single values or arrays, and Excel's error values
	/// (an error reads as the COM error code 0x800A0000 plus the error number).
	/// </summary>
	[ComVisible(false)]
	public static partial class CellValue
	{
		const int ErrorBase = unchecked((int)0x800A0000);

		public static object CVErr(ADXxlCVError error) { return ErrorBase + (int)error; }

		/// <summary>
		/// The error a cell value stands for, or the value itself when it is not an error.
		/// </summary>
		public static object GetError(object value)
		{
			if (!(value is int)) return value;
			int code = (int)value - ErrorBase;
			return Enum.IsDefined(typeof(ADXxlCVError), code) ? (object)(ADXxlCVError)code : value;
		}

		/// <summary>The text Excel shows for an error value (#DIV/0! for xlErrDiv0); empty for a number that is no error.</summary>
		public static string GetErrorText(CVErrorNum error)
		{
			switch (error)
			{
				case CVErrorNum.xlErrNull: return "#NULL!";
				case CVErrorNum.xlErrDiv0: return "#DIV/0!";
				case CVErrorNum.xlErrValue: return "#VALUE!";
				case CVErrorNum.xlErrRef: return "#REF!";
				case CVErrorNum.xlErrName: return "#NAME?";
				case CVErrorNum.xlErrNum: return "#NUM!";
				case CVErrorNum.xlErrNA: return "#N/A";
				default: return string.Empty;
			}
		}

		public static object GetValue(Excel.Range range) { return range.get_Value(Type.Missing); }
		public static object GetCellValue(Excel.Range range, int row, int column) { return adxRangeUtils.GetCellValue(range, row, column); }

		/// <summary>
		/// The range's values as a 1-based two-dimensional array, also for one cell.
		/// </summary>
		public static object[,] GetValueAsArray(Excel.Range range)
		{
			object v = range.Value2;
			object[,] a = v as object[,];
			if (a != null) return a;
			a = (object[,])Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
			a[1, 1] = v;
			return a;
		}

		/// <summary>
		/// The text the cells show: one cell's text, or for more cells a 1-based array of them (as GetValue gives values).
		/// </summary>
		public static object GetDisplayedText(Excel.Range range, bool trim = false)
		{
			if (Convert.ToInt64(range.CountLarge) == 1)
				return Text(range, trim);
			object[,] a = GetValueAsArray(range);
			for (int r = 1; r <= a.GetLength(0); r++)
				for (int c = 1; c <= a.GetLength(1); c++)
					a[r, c] = Text((Excel.Range)range.Cells[r, c], trim);
			return a;
		}

		static string Text(Excel.Range cell, bool trim)
		{
			string text = Convert.ToString(cell.Text);
			return trim ? text.Trim() : text;
		}

		/// <summary>
		/// Writes the same value into every cell of the range.
		/// </summary>
		public static void SetAllValues(Excel.Range range, object value)
		{
			foreach (Excel.Range area in range.Areas) area.Value2 = value;
		}
	}
}
