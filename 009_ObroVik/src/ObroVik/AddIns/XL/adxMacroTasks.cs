using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Helpers for the tools' work on host objects.
	/// </summary>
	[ComVisible(false)]
	public static class adxMacroTasks
	{
		/// <summary>
		/// Holds a host object for a using block and releases it at its end; the out parameter hands the object on, typed.
		/// </summary>
		public sealed class ComObjectDisposer : IDisposable
		{
			object obj;
			public ComObjectDisposer(Excel.Workbooks o, out Excel.Workbooks typed) { obj = typed = o; }
			public ComObjectDisposer(Excel._Workbook o, out Excel._Workbook typed) { obj = typed = o; }
			public ComObjectDisposer(Excel._Worksheet o, out Excel._Worksheet typed) { obj = typed = o; }
			public ComObjectDisposer(Excel.Range o, out Excel.Range typed) { obj = typed = o; }
			public ComObjectDisposer(Excel.Window o, out Excel.Window typed) { obj = typed = o; }
			public ComObjectDisposer(Excel.Windows o, out Excel.Windows typed) { obj = typed = o; }
			public void Dispose()
			{
				if (obj != null) Marshal.ReleaseComObject(obj);
				obj = null;
			}
		}
	}

	/// <summary>
	/// Constants of the suite's Excel work (named by the tools in using static directives).
	/// </summary>
	[ComVisible(false)]
	public static class adxExcelConsts { }

	/// <summary>
	/// A range cut into blocks of whole rows (the last one shorter), so that each read, write or SpecialCells call stays bounded.
	/// </summary>
	[ComVisible(false)]
	public partial class adxExcelRowBlocks
	{
		readonly int blockRows;
		public Excel.Range Range { get; private set; }

		public adxExcelRowBlocks(Excel.Range range, int blockRows)
		{
			Range = range;
			this.blockRows = blockRows;
		}

		public int LowerBound { get { return 0; } }
		public int UpperBound { get { return (Range.Rows.Count - 1) / blockRows; } }

		/// <summary>The rows index * blockRows + 1 .. (index + 1) * blockRows of the range, all its columns.</summary>
		public Excel.Range this[int index]
		{
			get
			{
				int first = index * blockRows;
				return adxRangeUtils.GetRows(Range, first + 1).get_Resize(Math.Min(blockRows, Range.Rows.Count - first), Range.Columns.Count);
			}
		}
	}

	/// <summary>
	/// The table the user points at: the data around the active cell (the current region), or the used range when that is a single cell.
	/// </summary>
	[ComVisible(false)]
	public static class ExcelAutoSelect
	{
		public static Excel.Range GetTableRange()
		{
			Excel.Range cell = adxExcelUtils.Application.excelApp.ActiveCell;
			if (cell == null) return null;
			Excel.Range region = cell.CurrentRegion;
			if (adxRangeUtils.IsSingleCellRange(region)) region = ((Excel._Worksheet)cell.Worksheet).UsedRange;
			return adxRangeUtils.GetTableRange(region);
		}
	}
}
