using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	public partial class adxRangeUtils
	{
		public struct TExcelCellPos { public int Row; public int Column; }
		public partial struct TExcelRangePos { public TExcelCellPos TopLeft; public TExcelCellPos BottomRight; }
		public enum ConstConversionType { Value, NumbersToText, xlRangeValueXMLSpreadsheet }

		static Excel._Application App { get { return adxExcelUtils.Application.excelApp; } }

		public static string GetRangeAddress(Excel.XlReferenceStyle style, int row, int column, int rows, int columns)
		{
			return GetRangeAddress(style == Excel.XlReferenceStyle.xlR1C1, row, column, rows, columns);
		}

		public static TExcelRangePos GetRangePos(Excel.Range range)
		{
			TExcelRangePos pos = new TExcelRangePos();
			pos.TopLeft.Row = range.Row;
			pos.TopLeft.Column = range.Column;
			pos.BottomRight.Row = range.Row + RowsCount(range) - 1;
			pos.BottomRight.Column = range.Column + ColumnsCount(range) - 1;
			return pos;
		}

		public static Excel.Range RangeByPos(Excel._Worksheet sheet, TExcelRangePos pos)
		{
			return sheet.get_Range(sheet.Cells[pos.TopLeft.Row, pos.TopLeft.Column], sheet.Cells[pos.BottomRight.Row, pos.BottomRight.Column]);
		}

		public static int RowsCount(Excel.Range range) { return range.Rows.Count; }
		public static int ColumnsCount(Excel.Range range) { return range.Columns.Count; }
		public static long CellsCount(Excel.Range range) { return (long)RowsCount(range) * ColumnsCount(range); }
		public static int RangeAreasCount(Excel.Range range) { return range.Areas.Count; }
		public static bool IsSingleCellRange(Excel.Range range) { return range.Areas.Count == 1 && CellsCount(range) == 1; }

		public static long AllAreasCellCount(Excel.Range range)
		{
			long n = 0;
			foreach (Excel.Range area in range.Areas) n += CellsCount(area);
			return n;
		}

		public static Excel.Range GetCells(Excel.Range range, int row, int column) { return (Excel.Range)range.Cells[row, column]; }
		public static Excel.Range GetRows(Excel.Range range, int row) { return (Excel.Range)range.Rows[row]; }
		public static Excel.Range GetFirstCell(Excel.Range range) { return GetCells(GetFirstArea(range), 1, 1); }
		public static Excel.Range GetFirstArea(Excel.Range range) { return range.Areas[1]; }
		public static object GetCellValue(Excel.Range range, int row, int column) { return GetCells(range, row, column).Value2; }
		public static object GetCellText(Excel.Range range, int row, int column) { return GetCells(range, row, column).Text; }
		public static void SetCellValue(Excel.Range range, int row, int column, object value) { GetCells(range, row, column).Value2 = value; }

		public static void GetLastCell(Excel.Range range, Action<Excel.Range> action)
		{
			Excel.Range area = range.Areas[range.Areas.Count];
			action(GetCells(area, RowsCount(area), ColumnsCount(area)));
		}

		public static void GetAreas(Excel.Range range, Action<Excel.Range, int> action)
		{
			for (int i = 1; i <= range.Areas.Count; i++) action(range.Areas[i], i);
		}

		public static Excel.Range RangeOffset(Excel.Range range, int rows, int columns, bool resize)
		{
			Excel.Range r = range.get_Offset(rows, columns);
			return resize ? r.get_Resize(RowsCount(range) - rows, ColumnsCount(range) - columns) : r;
		}

		/// <summary>
		/// The address as the user reads it: areas in the application's reference style joined
		/// with the list separator; external adds the sheet name, withBook the workbook name too.
		/// </summary>
		public static string GetLocalAddress(Excel.Range range, bool external = false, bool withBook = false)
		{
			return GetLocalAddress(range, adxExcelUtils.Application.ReferenceStyle, external, withBook);
		}

		public static string GetLocalAddress(Excel.Range range, Excel.XlReferenceStyle style, bool external = false, bool withBook = false)
		{
			List<string> parts = new List<string>();
			foreach (Excel.Range area in range.Areas)
				parts.Add(GetRangeAddress(style, area.Row, area.Column, RowsCount(area), ColumnsCount(area)));
			string prefix = string.Empty;
			if (external || withBook)
			{
				Excel._Worksheet sheet = (Excel._Worksheet)range.Worksheet;
				string name = withBook ? "[" + ((Excel._Workbook)sheet.Parent).Name + "]" + sheet.Name : sheet.Name;
				prefix = QuoteSheetName(name) + "!";
			}
			return prefix + string.Join(adxExcelUtils.ExcelCultureListSeparartor + prefix, parts.ToArray());
		}

		public static string AddressLocal(Excel.Range range, bool rowAbsolute, bool columnAbsolute, Excel.XlReferenceStyle style, bool external, object relativeTo)
		{
			return range.get_AddressLocal(rowAbsolute, columnAbsolute, style, external, relativeTo ?? Type.Missing);
		}

		public static string AddressA1(Excel.Range range, bool rowAbsolute, bool columnAbsolute, bool external, object relativeTo)
		{
			return range.get_Address(rowAbsolute, columnAbsolute, Excel.XlReferenceStyle.xlA1, external, relativeTo ?? Type.Missing);
		}

		public static string AddressR1C1(Excel.Range range, bool rowAbsolute, bool columnAbsolute, bool external, object relativeTo)
		{
			return range.get_Address(rowAbsolute, columnAbsolute, Excel.XlReferenceStyle.xlR1C1, external, relativeTo ?? Type.Missing);
		}

		/// <summary>
		/// The range an address names on the active sheet (or the sheet it names); null when the address is not valid.
		/// The areas of a local address are separated with Excel's list separator.
		/// </summary>
		public static Excel.Range RangeByAddressLocal(string address)
		{
			if (string.IsNullOrEmpty(address)) return null;
			string sep = adxExcelUtils.ExcelCultureListSeparartor;
			if (sep != ",") address = address.Replace(sep, ",");
			return RangeByAddressA1(address);
		}

		public static Excel.Range RangeByAddressA1(string address)
		{
			try
			{
				if (App.ReferenceStyle == Excel.XlReferenceStyle.xlR1C1)
					address = (string)App.ConvertFormula(address, Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
				int bang = address.LastIndexOf('!');
				if (bang < 0) return ((Excel._Worksheet)App.ActiveSheet).get_Range(address, Type.Missing);
				string sheet = address.Substring(0, bang).Trim('\'').Replace("''", "'");
				Excel._Workbook book = App.ActiveWorkbook;
				int close = sheet.IndexOf(']');
				if (close > 0)
				{
					book = adxExcelUtils.GetWorkbook(sheet.Substring(1, close - 1));
					sheet = sheet.Substring(close + 1);
				}
				return ((Excel._Worksheet)book.Worksheets[sheet]).get_Range(address.Replace(address.Substring(0, bang + 1), ""), Type.Missing);
			}
			catch (Exception) { return null; }
		}

		public static Excel.Range GetRangeByAddressLocal(string address) { return RangeByAddressLocal(address); }

		public static Excel.Range GetRangeByAddressLocal(string book, string sheet, string address)
		{
			Excel._Workbook wb = adxExcelUtils.GetWorkbook(book);
			if (wb == null) return null;
			try { return ((Excel._Worksheet)wb.Worksheets[sheet]).get_Range(address, Type.Missing); }
			catch (Exception) { return null; }
		}

		public static Excel.Range GetSelectionRange() { return App.Selection as Excel.Range; }

		public static void SelectRange(Excel.Range range)
		{
			((Excel._Worksheet)range.Worksheet).Activate();
			range.Select();
		}

		public static void ActivateWorkbook(Excel.Range range) { ((Excel._Workbook)((Excel._Worksheet)range.Worksheet).Parent).Activate(); }

		public static bool IsInSameWorksheet(Excel.Range a, Excel.Range b)
		{
			Excel._Worksheet sa = (Excel._Worksheet)a.Worksheet, sb = (Excel._Worksheet)b.Worksheet;
			return sa.Name == sb.Name && ((Excel._Workbook)sa.Parent).FullName == ((Excel._Workbook)sb.Parent).FullName;
		}

		public static bool IsIntersected(Excel.Range a, Excel.Range b) { return IsInSameWorksheet(a, b) && App.Intersect(a, b) != null; }

		public static bool IsSameRange(Excel.Range a, Excel.Range b)
		{
			return a != null && b != null && IsInSameWorksheet(a, b)
				&& a.get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing) == b.get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing);
		}

		/// <summary>
		/// True when no cell of the range (within the used range of its sheet) holds a value.
		/// </summary>
		public static bool IsEmptyValuesRange(Excel.Range range)
		{
			Excel.Range used = App.Intersect(range, ((Excel._Worksheet)range.Worksheet).UsedRange);
			if (used == null) return true;
			foreach (Excel.Range area in used.Areas)
			{
				object v = area.Value2;
				object[,] values = v as object[,];
				if (values == null) { if (v != null && !(v is string && (string)v == string.Empty)) return false; continue; }
				foreach (object o in values)
					if (o != null && !(o is string && (string)o == string.Empty)) return false;
			}
			return true;
		}

		public static bool RangeHasData(Excel.Range range) { return !IsEmptyValuesRange(range); }

		/// <summary>
		/// The part of the range within the used range of its sheet; a single cell grows to its current region first.
		/// </summary>
		public static Excel.Range GetUsedDataRange(Excel.Range range, bool expandSingleCell = true)
		{
			if (expandSingleCell && IsSingleCellRange(range)) range = range.CurrentRegion;
			return App.Intersect(range, ((Excel._Worksheet)range.Worksheet).UsedRange);
		}

		public static Excel.Range ExpandRange(Excel.Range range, bool toCurrentRegion)
		{
			return toCurrentRegion || IsSingleCellRange(range) ? range.CurrentRegion : range;
		}

		public static Excel.Range GotoUsedRange(Excel.Range range) { return GetUsedDataRange(range, false); }
		public static Excel.Range AutoExpandRange_DataManager(Excel.Range range) { return IsSingleCellRange(range) ? range.CurrentRegion : GetUsedDataRange(range, false); }
		public static Excel.Range AutoExpandRange_DR(Excel.Range range) { return AutoExpandRange_DataManager(range); }


		public static bool HasQueryTable(Excel.Range range)
		{
			try { return range.QueryTable != null; }
			catch (COMException) { return false; }
		}

		public static bool ContainsMergedCells(Excel.Range range)
		{
			object m = range.MergeCells;
			return !(m is bool) || (bool)m;
		}

		public static bool HasFormulaCells(Excel.Range range)
		{
			object f = range.HasFormula;
			return !(f is bool) || (bool)f;
		}

		public static bool IsRowsOutlined(Excel.Range range)
		{
			foreach (Excel.Range row in range.Rows)
				if (Convert.ToInt32(row.OutlineLevel) > 1) return true;
			return false;
		}

		public static void UnhideRows(Excel.Range range) { range.EntireRow.Hidden = false; }

		public static Excel.Range SpecialCells(Excel.Range range, Excel.XlCellType type, object value = null)
		{
			try { return range.SpecialCells(type, value ?? Type.Missing); }
			catch (COMException) { return null; }
		}

		/// <summary>Inserts count columns right of the range: its callers write their results at offset 1 and delete that column again.</summary>
		public static void InsertColumns(Excel.Range range, int count)
		{
			GetCells(range, 1, 1).get_Offset(0, range.Columns.Count).EntireColumn.get_Resize(Type.Missing, count).Insert(Excel.XlInsertShiftDirection.xlShiftToRight, Type.Missing);
		}

		/// <summary>Deletes count columns right of the range (the result column InsertColumns added).</summary>
		public static void DeleteColumns(Excel.Range range, int count)
		{
			GetCells(range, 1, 1).get_Offset(0, range.Columns.Count).EntireColumn.get_Resize(Type.Missing, count).Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
		}

		public static Excel.XlFileFormat GetWorkbookFileFormat(Excel.Range range)
		{
			return ((Excel._Workbook)((Excel._Worksheet)range.Worksheet).Parent).FileFormat;
		}

		/// <summary>
		/// True when the range's sheet is protected; with warn, tells the user so.
		/// </summary>
		public static bool IsProtected(Excel.Range range, bool warn = false, string productName = null, object icon = null)
		{
			bool result = ((Excel._Worksheet)range.Worksheet).ProtectContents;
			if (result && warn) ObroVik.AddIns.Common.Messages.ShowWarning(icon, "The worksheet is protected.", productName);
			return result;
		}

		/// <summary>
		/// True when the range's workbook is marked as final; with areaIsFinal, tells the user so.
		/// </summary>
		public static bool IsFinal(Excel.Range range, bool areaIsFinal = false, string caption = null, object local = null)
		{
			bool result = ((Excel._Workbook)((Excel._Worksheet)range.Worksheet).Parent).Final;
			if (result && areaIsFinal) ObroVik.AddIns.Common.Messages.ShowWarning(local, "The workbook is marked as final.", caption);
			return result;
		}

		public static bool IsEditingCell { get { return !App.Interactive || !App.Ready; } }
		public static bool IsEditingCell2 { get { return IsEditingCell; } }
		public static void set_FormulaR1C1(Excel.Range range, string formula) { range.FormulaR1C1 = formula; }
		public static bool IsEditingSheetName { get { return false; } }
	}
}
