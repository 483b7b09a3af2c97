using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxRangeUtils
	{
		/// <summary>
		/// The first Excel table (list object) that the range overlaps, or null.
		/// </summary>
		public static object GetListObject(Excel.Range range)
		{
			foreach (Excel.ListObject lo in ((Excel._Worksheet)range.Worksheet).ListObjects)
				if (App.Intersect(lo.Range, range) != null) return lo;
			return null;
		}

		public static bool HasListObject(Excel.Range range) { return GetListObject(range) != null; }
		public static bool HasTableStyle(Excel.Range range) { return HasListObject(range); }

		/// <summary>
		/// The table within the range: the range without its empty border rows and columns (null when it is all empty).
		/// </summary>
		public static Excel.Range GetTableRange(Excel.Range range)
		{
			int top = 0, left = 0, bottom = -1, right = -1;
			object[,] v = range.Value2 as object[,];
			if (v == null) return IsEmptyValuesRange(range) ? null : range;
			int r0 = v.GetLowerBound(0), c0 = v.GetLowerBound(1);
			for (int r = r0; r <= v.GetUpperBound(0); r++)
				for (int c = c0; c <= v.GetUpperBound(1); c++)
				{
					if (v[r, c] == null || "".Equals(v[r, c])) continue;
					if (bottom < 0) { top = r; left = c; right = c; }
					bottom = r;
					left = Math.Min(left, c);
					right = Math.Max(right, c);
				}
			if (bottom < 0) return null;
			return GetCells(range, top - r0 + 1, left - c0 + 1).get_Resize(bottom - top + 1, right - left + 1);
		}

		/// <summary>
		/// Typographic dashes and quotes in the cells' texts become the plain hyphen and apostrophe, so keys compare alike.
		/// </summary>
		public static void ReplaceHyphenAndApostrophe(Excel.Range range)
		{
			foreach (Excel.Range area in range.Areas)
			{
				object v = area.Value2;
				object[,] values = v as object[,];
				if (values == null) { if (v is string) area.Value2 = PlainText((string)v); continue; }
					for (int i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
						for (int j = values.GetLowerBound(1); j <= values.GetUpperBound(1); j++)
							if (values[i, j] is string) values[i, j] = PlainText((string)values[i, j]);
				area.Value2 = values;
			}
		}

		internal static string PlainText(string s)
		{
			char[] c = s.ToCharArray();
			for (int i = 0; i < c.Length; i++)
			{
				if (c[i] >= '\u2010' && c[i] <= '\u2015' || c[i] == '\u2212') c[i] = '-';
				else if (c[i] == '\u2018' || c[i] == '\u2019' || c[i] == '\u201B' || c[i] == '`' || c[i] == '\u00B4') c[i] = '\'';
			}
			return new string(c);
		}

		/// <summary>
		/// Points the helpers at this application when it is not the one they hold.
		/// </summary>
		public static void UpdateParam(Excel._Application app)
		{
			if (adxExcelUtils.Application == null || adxExcelUtils.Application.excelApp != app)
				adxExcelUtils.Initialize(app, adxExcelUtils.Module, adxExcelUtils.Logger);
		}
	}

	/// <summary>
	/// Excel table (list object) helpers; the tools hold tables as plain objects.
	/// </summary>
	[ComVisible(false)]
	public class adxListObjectUtils
	{
		protected adxListObjectUtils() { }

		public static Excel.Range Get_Range(object lo) { return ((Excel.ListObject)lo).Range; }
		public static Excel.Range Get_DataBodyRange(object lo) { return ((Excel.ListObject)lo).DataBodyRange; }
		public static Excel.Range Get_HeaderRowRange(object lo) { return ((Excel.ListObject)lo).HeaderRowRange; }
		public static bool HasHeaderRow(object lo) { return ((Excel.ListObject)lo).ShowHeaders; }
		public static int GetListRowsCount(object lo) { return ((Excel.ListObject)lo).ListRows.Count; }
		public static int GetListColumnsCount(object lo) { return ((Excel.ListObject)lo).ListColumns.Count; }

		/// <summary>
		/// Gives the table rows data rows (below its header) and columns columns, keeping its top-left cell.
		/// </summary>
		public static void Resize(object lo, int rows, int columns)
		{
			Excel.ListObject t = (Excel.ListObject)lo;
			t.Resize(t.Range.get_Resize(rows + (t.ShowHeaders ? 1 : 0) + (t.ShowTotals ? 1 : 0), columns));
		}
	}
}
