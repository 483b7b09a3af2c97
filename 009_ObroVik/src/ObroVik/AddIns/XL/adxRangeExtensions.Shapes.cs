using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// A range's sheet and its shapes, the cells down or along from its first cell, its first cell's row and column, inserting rows and columns after it, row height and
	/// column width in points within Excel's limits, and the release of host objects.
	/// </summary>
	public static class adxRangeShapeExtensions
	{
		const float MaxRowHeight = 409.5f, MaxColumnWidthChars = 255f;

		public static void GetShapes(this Excel.Range range, Action<Excel._Worksheet, Excel.Shapes> action)
		{
			Excel._Worksheet sheet = (Excel._Worksheet)range.Worksheet;
			Excel.Shapes shapes = sheet.Shapes;
			try { action(sheet, shapes); }
			finally { shapes.ReleaseComObject(); sheet.ReleaseComObject(); }
		}

		/// <summary>Hands on the first cell, its whole row and its whole column.</summary>
		public static void GetFirstCellAxes(this Excel.Range range, Action<Excel.Range, Excel.Range, Excel.Range> action)
		{
			Excel.Range first = adxRangeUtils.GetFirstCell(range);
			action(first, first.EntireRow, first.EntireColumn);
		}

		/// <summary>Hands on count cells down the column from the range's first cell, until the action answers true.</summary>
		public static void EnumColumnCells(this Excel.Range range, int count, Func<Excel.Range, bool> action)
		{
			Excel.Range first = adxRangeUtils.GetFirstCell(range);
			for (int i = 0; i < count; i++)
				if (action((Excel.Range)first.Offset[i, 0]))
					break;
		}

		/// <summary>Hands on count cells along the row from the range's first cell, until the action answers true.</summary>
		public static void EnumRowCells(this Excel.Range range, int count, Func<Excel.Range, bool> action)
		{
			Excel.Range first = adxRangeUtils.GetFirstCell(range);
			for (int i = 0; i < count; i++)
				if (action((Excel.Range)first.Offset[0, i]))
					break;
		}

		/// <summary>Inserts count whole rows right below the range.</summary>
		public static void InsertRows(this Excel.Range range, int count)
		{
			((Excel.Range)range.Offset[range.RowsCount(), 0]).GetCells(1, 1).EntireRow.get_Resize(count, Type.Missing).Insert(Excel.XlInsertShiftDirection.xlShiftDown, Type.Missing);
		}

		/// <summary>Inserts count whole columns right of the range.</summary>
		public static void InsertColumns(this Excel.Range range, int count)
		{
			adxRangeUtils.InsertColumns(range, count);
		}

		/// <summary>Sets the row height to height points, at most Excel's limit (with onlyGrow, never lower than it is); height comes back as set.</summary>
		public static void SetRowHeight(this Excel.Range row, ref float height, bool onlyGrow)
		{
			height = Math.Min(height, MaxRowHeight);
			float current = Convert.ToSingle(row.RowHeight);
			if (onlyGrow && current >= height)
				return;
			row.RowHeight = height;
		}

		/// <summary>Sets the column width to width points (through its characters-per-point ratio), at most 255 characters
		/// (with onlyGrow, never narrower than it is); width comes back as set.</summary>
		public static void SetColumnWidth(this Excel.Range column, ref float width, bool onlyGrow)
		{
			float points = Convert.ToSingle(column.Width);
			float ratio = points > 0 ? Convert.ToSingle(column.ColumnWidth) / points : 1f / 5.25f;
			width = Math.Min(width, MaxColumnWidthChars / ratio);
			if (onlyGrow && points >= width)
				return;
			column.ColumnWidth = width * ratio;
		}

		/// <summary>Releases a host object; nothing for null.</summary>
		public static void ReleaseComObject(this object o)
		{
			if (o != null)
				System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
		}
	}
}
