using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// One visible area of a selection and its place in the array that joins the areas: an area on the
	/// rows of the one before it goes to its right, any other goes below it. Hidden rows and columns
	/// between areas take no place.
	/// </summary>
	[ComVisible(false)]
	class ExcelVisibleArea
	{
		readonly object values;
		internal readonly int SheetRow, SheetColumn;
		internal int Row { get; private set; }
		internal int Column { get; private set; }
		internal int RowsCount { get; private set; }
		internal int ColumnsCount { get; private set; }

		internal ExcelVisibleArea(Excel.Range area, ExcelVisibleArea previous)
		{
			SheetRow = area.Row;
			SheetColumn = area.Column;
			RowsCount = area.Rows.Count;
			ColumnsCount = area.Columns.Count;
			values = area.Value2;
			if (previous == null) { Row = 1; Column = 1; }
			else if (SheetRow == previous.SheetRow) { Row = previous.Row; Column = previous.Column + previous.ColumnsCount; }
			else { Row = previous.Row + previous.RowsCount; Column = Math.Max(1, previous.Column + SheetColumn - previous.SheetColumn); }
		}

		internal void CopyCells(object[,] target)
		{
			object[,] a = values as object[,];
			for (int r = 0; r < RowsCount; r++)
				for (int c = 0; c < ColumnsCount; c++)
					target[Row + r, Column + c] = a == null ? values : a[a.GetLowerBound(0) + r, a.GetLowerBound(1) + c];
		}
	}
}
