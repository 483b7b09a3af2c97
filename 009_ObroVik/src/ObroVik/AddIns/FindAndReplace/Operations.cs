using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.FindAndReplace
{
	/// <summary>
	/// Collects the book (level 0) and sheet (level 1) entries of the search-in tree whose check
	/// state is the one asked for: a book by its name, a sheet by its book's name and its own.
	/// </summary>
	public class ScanCheckOperation : TableOperation
	{
		public ArrayList chList = new ArrayList();
		private readonly bool state;

		public ScanCheckOperation(bool state) { this.state = state; }

		public override void Execute(TableNode node)
		{
			if (node.Checked != state || node.Level > 1)
				return;
			chList.Add(node.Level == 0 ? node.GetValue(0).ToString() : node.ParentNode.GetValue(0).ToString() + node.GetValue(0));
		}
	}

	/// <summary>The names of the books in the results tree.</summary>
	public class GetAllWorkbooksOperation : TableOperation
	{
		public List<string> WorkbooksList = new List<string>();

		public override void Execute(TableNode node)
		{
			if (node.Level == 0 && !WorkbooksList.Contains(node.GetValue(0).ToString()))
				WorkbooksList.Add(node.GetValue(0).ToString());
		}
	}

	/// <summary>Base of the operations on the results tree: stops when the user cancels.</summary>
	public abstract class LogicOperation : TableOperation
	{
		protected readonly Logic logic;

		protected LogicOperation(Logic logic) { this.logic = logic; }

		public override bool CanContinueIteration(TableNode node)
		{
			return logic.progressArgs == null || !logic.progressArgs.Cancel;
		}

		/// <summary>The found cells (level 2) under a node that is picked, or all of them.</summary>
		protected static List<TableNode> picked(TableNode sheetNode, bool all)
		{
			List<TableNode> list = new List<TableNode>();
			foreach (TableNode node in sheetNode.Nodes)
				if (node.Tag is SearchResult && (all || node.Selected || sheetNode.Selected || sheetNode.ParentNode.Selected))
					list.Add(node);
			return list;
		}

		protected static Excel._Worksheet getSheet(string book, string sheet)
		{
			Excel._Workbook wb = adxExcelUtils.GetWorkbook(book);
			try { return wb == null ? null : wb.Worksheets[sheet] as Excel._Worksheet; }
			catch (Exception) { return null; }
		}
	}

	/// <summary>
	/// Searches every checked sheet of the search-in tree (its range when the search is limited to
	/// the selection, else its used range) and adds a result for each part of a cell that matches.
	/// </summary>
	public class ScanTreeOperation : LogicOperation
	{
		public ScanTreeOperation(Logic logic) : base(logic) { }

		public override void Execute(TableNode node)
		{
			if (node.Level != 1 || !node.Checked)
				return;
			string book = node.ParentNode.GetValue(0).ToString(), sheet = node.GetValue(0).ToString();
			Excel._Worksheet ws = getSheet(book, sheet);
			if (ws == null)
				return;
			Excel.Range range = null;
			if (logic.SearchInSelection)
			{
				try { range = ws.get_Range(Convert.ToString(node.GetValue(1)), Type.Missing); }
				catch (Exception) { }
				if (range == null && ws == adxExcelUtils.Application.excelApp.ActiveSheet)
					range = adxRangeUtils.GetSelectionRange();
			}
			foreach (Excel.Range cell in range ?? ws.UsedRange)
			{
				if (!CanContinueIteration(node))
					break;
				scanCell(book, sheet, cell);
			}
		}

		private void scanCell(string book, string sheet, Excel.Range cell)
		{
			object value = cell.Value2;
			bool hasFormula = true.Equals(cell.HasFormula);
			string formula = hasFormula ? Convert.ToString(cell.Formula) : null;
			FindLocation loc = logic.FindLoc;
			if (loc.HasFlag(FindLocation.Error) && value is int && (logic.WhatToFind.Length == 0 || logic.IsMatch(Convert.ToString(cell.Text))))
				add(book, sheet, cell, FindLocation.Error, cell.Text, formula);
			if (loc.HasFlag(FindLocation.Value) && !hasFormula && value != null && !(value is int) && logic.IsMatch(Convert.ToString(value)))
				add(book, sheet, cell, FindLocation.Value, value, formula);
			if (loc.HasFlag(FindLocation.Formula) && hasFormula && logic.IsMatch(formula))
				add(book, sheet, cell, FindLocation.Formula, value, formula);
			if (loc.HasFlag(FindLocation.Comment) && cell.Comment != null && logic.IsMatch(cell.Comment.Text(Type.Missing, Type.Missing, Type.Missing)))
				add(book, sheet, cell, FindLocation.Comment, cell.Comment.Text(Type.Missing, Type.Missing, Type.Missing), formula);
			if (loc.HasFlag(FindLocation.Hyperlink) && cell.Hyperlinks.Count > 0)
			{
				Excel.Hyperlink link = cell.Hyperlinks[1];
				string address = link.Address ?? link.SubAddress;
				if (logic.IsMatch(address))
					add(book, sheet, cell, FindLocation.Hyperlink, address, formula);
			}
		}

		private void add(string book, string sheet, Excel.Range cell, FindLocation located, object value, string formula)
		{
			logic.Results.Add(new SearchResult { BookName = book, SheetName = sheet, Address = adxRangeUtils.GetLocalAddress(cell), Located = located, Value = value, Formula = formula });
		}
	}

	/// <summary>Picks the found cells that no longer match the search text, for the panel to remove.</summary>
	public class FindInResultsOperation : LogicOperation
	{
		public ArrayList NodesToDelete = new ArrayList();

		public FindInResultsOperation(Logic logic) : base(logic) { }

		public override void Execute(TableNode node)
		{
			SearchResult result = node.Tag as SearchResult;
			if (result != null && !logic.IsMatch(result.Located == FindLocation.Formula ? result.Formula : Convert.ToString(result.Value)))
				NodesToDelete.Add(node);
		}
	}

	/// <summary>
	/// Replaces the search text in the picked results (all of them, or the highlighted ones and
	/// those under a highlighted book or sheet): entire cell, then wildcards, then match case,
	/// then any case. The result and its row show the new text.
	/// </summary>
	public class ReplaceResultsOperation : LogicOperation
	{
		private readonly string whatToFind, replaceWith;
		private readonly bool matchCase, entireCell, replaceAll;

		public ReplaceResultsOperation(Logic logic, string whatToFind, string replaceWith, bool matchCase, bool entireCell, bool replaceAll) : base(logic)
		{
			this.whatToFind = whatToFind;
			this.replaceWith = replaceWith;
			this.matchCase = matchCase;
			this.entireCell = entireCell;
			this.replaceAll = replaceAll;
		}

		private string replace(string text)
		{
			if (entireCell)
				return replaceWith;
			if (logic.isWildCardSearch())
				return logic.RegexReplace(text, replaceWith);
			if (matchCase)
				return text.Replace(whatToFind, replaceWith);
			return Regex.Replace(text, Regex.Escape(whatToFind), replaceWith.Replace("$", "$$"), RegexOptions.IgnoreCase);
		}

		public override void Execute(TableNode node)
		{
			if (node.Level != 1)
				return;
			foreach (TableNode found in picked(node, replaceAll))
			{
				SearchResult result = (SearchResult)found.Tag;
				Excel.Range range = adxRangeUtils.GetRangeByAddressLocal(result.BookName, result.SheetName, result.Address);
				switch (result.Located)
				{
					case FindLocation.Value:
						result.Value = replace(Convert.ToString(result.Value));
						range.Value2 = result.Value;
						break;
					case FindLocation.Formula:
						result.Formula = replace(result.Formula);
						range.Formula = result.Formula;
						break;
					case FindLocation.Comment:
						result.Value = replace(Convert.ToString(result.Value));
						range.Comment.Text(result.Value, Type.Missing, Type.Missing);
						break;
					case FindLocation.Hyperlink:
						result.Value = replace(Convert.ToString(result.Value));
						range.Hyperlinks[1].Address = (string)result.Value;
						break;
				}
				found.SetValue(2, result.Located == FindLocation.Formula ? result.Formula : result.Value);
				if (logic.progressArgs != null)
					logic.progressArgs.UpdatePosition();
			}
		}
	}

	/// <summary>
	/// Selects the picked found cells (or their rows or columns), or exports them to a new
	/// workbook: one row per found cell (book, sheet, address, text), or the rows or columns that
	/// hold them.
	/// </summary>
	public class ResultsListOperation : LogicOperation
	{
		private readonly ResultsListAction action;
		private readonly bool toAll;
		private Excel._Worksheet target;
		private int next = 1;

		public ResultsListOperation(Logic logic, ResultsListAction action, bool toAll) : base(logic)
		{
			this.action = action;
			this.toAll = toAll;
		}

		public override void Execute(TableNode node)
		{
			if (node.Level != 1)
				return;
			List<TableNode> nodes = picked(node, toAll);
			Excel._Worksheet ws = getSheet(node.ParentNode.GetValue(0).ToString(), node.GetValue(0).ToString());
			if (nodes.Count == 0 || ws == null)
				return;
			List<string> addresses = nodes.ConvertAll(n => ((SearchResult)n.Tag).Address);
			Excel.Range found = ws.get_Range(string.Join(",", addresses.ToArray()), Type.Missing);
			switch (action)
			{
				case ResultsListAction.Select:
				case ResultsListAction.SelectRows:
				case ResultsListAction.SelectColumns:
					logic.SelectRange(null, node.ParentNode.GetValue(0).ToString(), node.GetValue(0).ToString(), string.Empty);
					(action == ResultsListAction.Select ? found : action == ResultsListAction.SelectRows ? found.EntireRow : found.EntireColumn).Select();
					return;
			}
			if (target == null)
				target = (Excel._Worksheet)ExcelHelper.GetNewWorkBook(adxExcelUtils.Application.excelApp).ActiveSheet;
			Excel.Range used = ws.UsedRange;
			List<int> done = new List<int>();
			foreach (TableNode n in nodes)
			{
				SearchResult r = (SearchResult)n.Tag;
				Excel.Range cell = ws.get_Range(r.Address, Type.Missing);
				if (action == ResultsListAction.Export)
				{
					target.get_Range("A" + next + ":D" + next, Type.Missing).Value2 = new object[,] { { r.BookName, r.SheetName, r.Address, r.Located == FindLocation.Formula ? r.Formula : r.Value } };
					next++;
				}
				else if (!done.Contains(action == ResultsListAction.ExportRows ? cell.Row : cell.Column))
				{
					bool rows = action == ResultsListAction.ExportRows;
					done.Add(rows ? cell.Row : cell.Column);
					int count = rows ? adxRangeUtils.ColumnsCount(used) : adxRangeUtils.RowsCount(used);
					string from = rows ? adxRangeUtils.GetRangeAddress(false, cell.Row, used.Column, 1, count) : adxRangeUtils.GetRangeAddress(false, used.Row, cell.Column, count, 1);
					string to = rows ? adxRangeUtils.GetRangeAddress(false, next, 1, 1, count) : adxRangeUtils.GetRangeAddress(false, 1, next, count, 1);
					target.get_Range(to, Type.Missing).Value2 = ws.get_Range(from, Type.Missing).Value2;
					next++;
				}
			}
		}
	}
}
