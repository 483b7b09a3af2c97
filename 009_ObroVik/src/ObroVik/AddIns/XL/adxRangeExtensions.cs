using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// The range helpers of adxRangeUtils as members of the range or sheet.
	/// </summary>
	[ComVisible(false)]
	public static partial class adxRangeExtensions
	{
		public static Excel.Range GetCells(this Excel.Range range, int row, int column) { return (Excel.Range)range.Cells[row, column]; }
		public static Excel.Range GetCells(this Excel.Range range, int index) { return (Excel.Range)range.Cells[index, Type.Missing]; }
		public static Excel.Range GetCells(this Excel._Worksheet sheet, int row, int column) { return (Excel.Range)sheet.Cells[row, column]; }
		public static Excel.Range GetCells(this Excel._Worksheet sheet, int index) { return (Excel.Range)sheet.Cells[index, Type.Missing]; }
		public static Excel.Range GetRows(this Excel.Range range, int row) { return (Excel.Range)range.Rows[row, Type.Missing]; }

		public static int RowsCount(this Excel.Range range) { return adxRangeUtils.RowsCount(range); }
		public static int ColumnsCount(this Excel.Range range) { return adxRangeUtils.ColumnsCount(range); }
		public static Excel.Range GetFirstCell(this Excel.Range range) { return adxRangeUtils.GetFirstCell(range); }
		public static string GetLocalAddress(this Excel.Range range) { return adxRangeUtils.GetLocalAddress(range); }

		/// <summary>The address in Excel's language with the given absolute parts and reference style (1: A1, -4150: R1C1).</summary>
		public static string GetLocalAddress(this Excel.Range range, bool rowAbsolute, bool columnAbsolute, int referenceStyle)
		{
			return range.get_AddressLocal(rowAbsolute, columnAbsolute, (Excel.XlReferenceStyle)referenceStyle, Type.Missing, Type.Missing);
		}

		public static string AddressR1C1(this Excel.Range range, bool rowAbsolute, bool columnAbsolute, bool external, object relativeTo = null)
		{
			return adxRangeUtils.AddressR1C1(range, rowAbsolute, columnAbsolute, external, relativeTo);
		}
	}
}
