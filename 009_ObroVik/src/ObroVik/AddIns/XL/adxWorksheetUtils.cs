using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Worksheet helpers: what a sheet is, whether the tools may change it, and the sheet-wide steps they take.
	/// </summary>
	[ComVisible(false)]
	public partial class adxWorksheetUtils
	{
		protected adxWorksheetUtils() { }

		static Excel._Application App { get { return adxExcelUtils.Application.excelApp; } }

		public static bool IsWorksheet(object sheet) { return sheet is Excel._Worksheet; }
		public static bool IsProtected(Excel._Worksheet sheet) { return sheet != null && sheet.ProtectContents; }
		public static bool IsFinal(Excel._Worksheet sheet) { return sheet != null && adxWorkbookUtils.IsFinal((Excel._Workbook)sheet.Parent); }

		public static bool SameWorksheet(Excel._Worksheet a, Excel._Worksheet b)
		{
			return a != null && b != null && a.Name == b.Name && adxWorkbookUtils.SameWorkbook((Excel._Workbook)a.Parent, (Excel._Workbook)b.Parent);
		}

		/// <summary>
		/// Activates the sheet unless it is the active one already.
		/// </summary>
		public static void Activate(Excel._Worksheet sheet)
		{
			if (!SameWorksheet(App.ActiveSheet as Excel._Worksheet, sheet)) sheet.Activate();
		}

		public static void ActivateWorkbookAndWorkSheet(Excel._Worksheet sheet)
		{
			adxWorkbookUtils.ActivateIfNotActive((Excel._Workbook)sheet.Parent);
			Activate(sheet);
		}

		public static Excel.Range GetCells(Excel._Worksheet sheet, int row, int column) { return (Excel.Range)sheet.Cells[row, column]; }
		public static int RowsCount(Excel._Worksheet sheet) { return sheet.Rows.Count; }
		public static int ColumnsCount(Excel._Worksheet sheet) { return sheet.Columns.Count; }
		public static Excel.Range UsedRange(Excel._Worksheet sheet) { return sheet.UsedRange; }

		/// <summary>
		/// The used range; with reset, Excel first drops the rows and columns that no longer hold anything.
		/// </summary>
		public static Excel.Range GetUsedRange(Excel._Worksheet sheet, bool reset)
		{
			if (reset) ResetUsedRange(sheet);
			return sheet.UsedRange;
		}

		/// <summary>
		/// Reading the used range's size makes Excel recount it.
		/// </summary>
		public static void ResetUsedRange(Excel._Worksheet sheet)
		{
			int rows = sheet.UsedRange.Rows.Count;
		}

		public static Excel.Worksheet GetWorksheet(Excel._Workbook book, string name)
		{
			foreach (object s in book.Worksheets)
				if (string.Equals(((Excel._Worksheet)s).Name, name, StringComparison.OrdinalIgnoreCase)) return (Excel.Worksheet)s;
			return null;
		}

		/// <summary>
		/// Deletes the sheet of the active workbook with that name, without Excel's question.
		/// </summary>
		public static bool Delete(string name)
		{
			Excel._Worksheet sheet = App.ActiveWorkbook == null ? null : GetWorksheet(App.ActiveWorkbook, name);
			if (sheet == null) return false;
			bool alerts = App.DisplayAlerts;
			App.DisplayAlerts = false;
			try { sheet.Delete(); }
			finally { App.DisplayAlerts = alerts; }
			return true;
		}

		/// <summary>
		/// Inserts count whole columns before the range's first column and returns them.
		/// </summary>
		public static Excel.Range InsertEntireColumns(Excel.Range range, int count)
		{
			Excel.Range first = range.EntireColumn.get_Resize(Type.Missing, 1);
			int column = first.Column;
			Excel.Range columns = first.get_Resize(Type.Missing, count);
			columns.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, Type.Missing);
			// first has moved on with the shifted cells: the new columns stand where it stood.
			return ((Excel.Range)((Excel._Worksheet)range.Worksheet).Columns[column]).get_Resize(Type.Missing, count);
		}

		public static void SortFieldsClear(Excel._Worksheet sheet) { sheet.Sort.SortFields.Clear(); }

		/// <summary>
		/// A search with Excel's default options, so a tool's later Find does not inherit the user's last settings.
		/// </summary>
		public static void ResetFindOptions(Excel._Worksheet sheet)
		{
			if (sheet == null) return;
			sheet.Cells.Find(string.Empty, Type.Missing, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart,
				Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
		}
	}
}
