using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

// Library names only Duplicate Remover (XLDupRemover) calls.
namespace ObroVik.AddIns.XL
{
	public static partial class adxRangeExtensions
	{
		/// <summary>The kind of value the (first) cell holds, as SpecialCells names it: error codes are integers, dates and numbers numbers.</summary>
		public static Excel.XlSpecialCellsValue GetSpecialCellsValueType(this Excel.Range cell)
		{
			object v = ((Excel.Range)cell.Cells[1, 1]).Value2;
			if (v is int) return Excel.XlSpecialCellsValue.xlErrors;
			if (v is bool) return Excel.XlSpecialCellsValue.xlLogical;
			if (v is double || v is DateTime) return Excel.XlSpecialCellsValue.xlNumbers;
			return Excel.XlSpecialCellsValue.xlTextValues;
		}

		public static Excel.Range GetUsedDataRange(this Excel.Range range) { return adxRangeUtils.GetUsedDataRange(range); }
		public static bool IsRowsOutlined(this Excel.Range range) { return adxRangeUtils.IsRowsOutlined(range); }
		public static void ResetUsedRange(this Excel._Worksheet sheet) { adxWorksheetUtils.ResetUsedRange(sheet); }
		public static bool SameWorkbook(this Excel._Workbook book, Excel._Workbook other) { return adxWorkbookUtils.SameWorkbook(book, other); }

		public static Excel.ListObject AddEx(this Excel.ListObjects lists, Excel.XlListObjectSourceType sourceType, object source, object linkSource, Excel.XlYesNoGuess hasHeaders)
		{
			return lists.Add(sourceType, source, linkSource, hasHeaders, Type.Missing, Type.Missing);
		}
	}

	public partial class adxRangeUtils
	{
		/// <summary>The index-th cell of the range (row by row).</summary>
		public static Excel.Range GetCells(Excel.Range range, int index) { return (Excel.Range)range.Cells[index, Type.Missing]; }
	}

	public partial class adxExcelRowBlocks
	{
		public int Count { get { return UpperBound - LowerBound + 1; } }
	}

	public partial class adxExcelUtils
	{
		/// <summary>A copy of the sheet next to it (or in a new book when the structure is protected); its name comes back.</summary>
		public static bool BackupWorksheet(Excel._Worksheet sheet, string productName, object icon, bool selectOriginal, out string backupSheetName)
		{
			string name = null;
			bool done = BackupWorksheet(sheet, selectOriginal, (copy, created) => { name = ((Excel._Worksheet)copy).Name; return true; });
			backupSheetName = name;
			return done;
		}
	}

	/// <summary>An error in the add-in's own logic (a case its code does not know).</summary>
	[ComVisible(false)]
	public class EAdxExcelAddinError : EAdxExcelAddinException
	{
		public EAdxExcelAddinError(string message) : base(message) { }
	}
}
