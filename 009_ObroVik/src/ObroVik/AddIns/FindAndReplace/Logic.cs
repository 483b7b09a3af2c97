using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.FindAndReplace
{
	/// <summary>The parts of a cell the search looks in.</summary>
	[Flags]
	public enum FindLocation { Value = 1, Formula = 2, Comment = 4, Hyperlink = 8, Error = 16 }

	public enum ResultsListAction { Export, Select, SelectRows, SelectColumns, ExportRows, ExportColumns }

	/// <summary>One match: the cell and the part of it where the text was found.</summary>
	public class SearchResult
	{
		public string BookName;
		public string SheetName;
		public string Address;
		public object Value;
		public string Formula;
		public FindLocation Located;
	}

	public class SearchResults : List<SearchResult> { }

	/// <summary>
	/// The search settings of the panel and the results of the last search: how a text matches
	/// (case, entire cell, wildcards * ? with ~ as escape), and how a match is replaced.
	/// </summary>
	public class Logic
	{
		public bool StopProcess;
		public bool SearchInSelection;
		/// <summary>Off while the panel itself moves Excel's selection, so Excel's events do not rebuild the trees.</summary>
		public bool doFocusedNodeChanged = true;
		public bool doEventFocusedNodeChanged = true;
		public string WhatToFind = string.Empty;
		public FindLocation FindLoc = FindLocation.Value;
		public ArrayList fItems = new ArrayList();
		public SearchResults Results = new SearchResults();
		public int Order = (int)Excel.XlSearchOrder.xlByRows;
		public bool MatchCase;
		public bool UseWildcards;
		public bool EntireCell;
		public int LookAt = (int)Excel.XlLookAt.xlPart;
		public ProgressValueArgs progressArgs;

		public event EventHandler OnInvalidSelect;
		public event EventHandler OnResultsChanged;

		public void ClearResults()
		{
			Results.Clear();
			if (OnResultsChanged != null) OnResultsChanged(Results, EventArgs.Empty);
		}

		public bool isWildCardSearch()
		{
			return UseWildcards && WhatToFind.IndexOfAny(new[] { '*', '?' }) >= 0;
		}

		/// <summary>The search text as a pattern: wildcards become . and .*, "~*" and "~?" stand for the characters themselves.</summary>
		Regex pattern()
		{
			string p = Regex.Escape(WhatToFind);
			if (UseWildcards)
				p = p.Replace("~\\*", "\u0001").Replace("~\\?", "\u0002").Replace("\\*", ".*").Replace("\\?", ".").Replace("\u0001", "\\*").Replace("\u0002", "\\?");
			if (EntireCell) p = "^" + p + "$";
			return new Regex(p, MatchCase ? RegexOptions.Singleline : RegexOptions.Singleline | RegexOptions.IgnoreCase);
		}

		public bool IsMatch(string text)
		{
			return text != null && pattern().IsMatch(text);
		}

		public string RegexReplace(string input, string replacement)
		{
			return pattern().Replace(input, replacement.Replace("$", "$$"));
		}

		/// <summary>
		/// Activates the book and the sheet and selects the address (the sheet only when the address
		/// is empty). A book or sheet that is no longer there raises OnInvalidSelect.
		/// </summary>
		public void SelectRange(Table tree, string book, string sheet, string address)
		{
			doFocusedNodeChanged = false;
			try
			{
				Excel._Workbook wb = adxExcelUtils.GetWorkbook(book);
				Excel._Worksheet ws = null;
				try { ws = wb == null ? null : wb.Worksheets[sheet] as Excel._Worksheet; }
				catch (Exception) { }
				if (ws == null)
				{
					if (OnInvalidSelect != null) OnInvalidSelect(tree, EventArgs.Empty);
					return;
				}
				wb.Activate();
				ws.Activate();
				if (!string.IsNullOrEmpty(address))
					ws.get_Range(address, Type.Missing).Select();
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("SelectRange()", ex);
			}
			finally
			{
				doFocusedNodeChanged = true;
			}
		}
	}
}
