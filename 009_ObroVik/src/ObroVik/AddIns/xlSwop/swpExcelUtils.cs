using System;
using System.Collections.Generic;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSwop.FormulaParser;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop
{
	/// <summary>The range and sheet helpers of Swap, Flip and Merge Same.</summary>
	internal static class swpExcelUtils
	{
		internal static int RowsCount(Excel.Range range) { return range.Rows.Count; }
		internal static int ColumnsCount(Excel.Range range) { return range.Columns.Count; }

		internal static bool CompareRangeDimensions(Excel.Range first, Excel.Range second, out int rows1, out int columns1, out int rows2, out int columns2)
		{
			rows1 = RowsCount(first); columns1 = ColumnsCount(first);
			rows2 = RowsCount(second); columns2 = ColumnsCount(second);
			return rows1 == rows2 && columns1 == columns2;
		}

		/// <summary>True when both ranges stand on one sheet and share a cell.</summary>
		internal static bool IntersectedRanges(Excel.Range first, Excel.Range second)
		{
			return adxRangeUtils.IsIntersected(first, second);
		}

		internal static void SwapCheckWorksheetIsProtected(Excel.Range range) { checkProtected(range); }
		internal static void FlipCheckWorksheetIsProtected(Excel.Range range) { checkProtected(range); }

		private static void checkProtected(Excel.Range range)
		{
			Excel._Worksheet sheet = range.Worksheet;
			if (adxWorksheetUtils.IsProtected(sheet))
				throw new EAdxExcelAddinWarning(string.Format(Templates.Localization.messages.ProtectedSheet, sheet.Name));
		}

		internal static bool IsMergedCells(Excel.Range cell) { return cell.MergeCells is bool && (bool)cell.MergeCells; }

		internal static bool IsText(Excel.Range cell, out string text)
		{
			object value = cell.get_Value(Type.Missing);
			text = value as string;
			return text != null;
		}

		internal static bool IsNumber(Excel.Range cell, out double number)
		{
			object value = cell.get_Value(Type.Missing);
			number = 0;
			if (value is string || value is bool || value == null)
				return false;
			try { number = Convert.ToDouble(value); return true; }
			catch (Exception) { return false; }
		}

		/// <summary>A new sheet in the active workbook (after its last sheet); the active sheet stays active unless activate.</summary>
		internal static Excel._Worksheet NewSheet(bool activate)
		{
			Excel._Workbook book = adxExcelUtils.Application.excelApp.ActiveWorkbook;
			Excel._Worksheet active = book.ActiveSheet as Excel._Worksheet;
			Excel.Sheets sheets = book.Worksheets;
			Excel._Worksheet sheet = (Excel._Worksheet)sheets.Add(Type.Missing, sheets[sheets.Count], Type.Missing, Type.Missing);
			if (!activate && active != null)
				active.Activate();
			return sheet;
		}

		/// <summary>A copy of the sheet in its workbook; bk, when given, keeps it for an undo.</summary>
		internal static bool BackupWorksheet(Excel._Worksheet sheet, string productName, Swop.Backup bk)
		{
			return adxExcelUtils.BackupWorksheet(sheet, productName, null, bk);
		}

		/// <summary>
		/// Gives every reference without a sheet in the formulas of the range the sheet name (and the book
		/// name when one is given), so that the formulas keep pointing at the cells they read after the move.
		/// </summary>
		internal static void AddSheetToRange(ProgressValueArgs e, Excel.Range range, string sheetName, string bookName)
		{
			foreach (Excel.Range cell in range.Cells)
			{
				if (e != null)
					e.UpdatePosition();
				if (!(cell.HasFormula is bool) || !(bool)cell.HasFormula)
					continue;
				cell.Formula = AddSheetToFormula(cell.Formula as string, sheetName, bookName);
			}
		}

		internal static string AddSheetToFormula(string formula, string sheetName, string bookName)
		{
			List<IFormulaElement> elements = new List<IFormulaElement>();
			Parser.StartChecked = false;
			Parser.Do(elements, formula);
			addSheet(elements, sheetName, bookName);
			string result = string.Empty;
			foreach (IFormulaElement element in elements)
				result += element.ToStr();
			return result;
		}

		private static void addSheet(List<IFormulaElement> elements, string sheetName, string bookName)
		{
			foreach (IFormulaElement element in elements)
			{
				IVariable variable = element as IVariable;
				if (variable != null)
				{
					if (string.IsNullOrEmpty(bookName))
						variable.AddSheetName(sheetName);
					else
						variable.AddBookAndSheetName(bookName, sheetName);
				}
				addSheet(element.Variables(), sheetName, bookName);
			}
		}
	}
}
