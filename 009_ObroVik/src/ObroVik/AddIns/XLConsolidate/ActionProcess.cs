/*
 * Gathers the sheets the wizard chose and writes them into one result in Excel. Run first collects
 * each chosen sheet's range, opening closed books on the way. Then, by the mode, it builds one
 * table of aggregated values, copies columns by header, or copies rows into a new book or one
 * under another through DestRange. The single shared instance holds WorkBooks, which WorkbookInfo
 * searches, and ActionData, which the wizard pages fill before Run. InterruptSearch sets a flag
 * that the copy loops read before each source; the consolidate branch does not read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>What the wizard's pages chose: the books (with their sheets to process) and the columns to combine.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class ActionData
	{
		/// <summary>
		/// Its order, and the order of each book's ProcessSheets, decides the order of the sources
		/// in every mode's output.
		/// </summary>
		internal readonly List<WorkbookInfo> SourceBooks = new List<WorkbookInfo>();
		internal readonly List<ColumnInfo> CombineColumns = new List<ColumnInfo>();
		/// <summary>
		/// Only the books are emptied; chosen columns survive until ResetColumns is called.
		/// </summary>
		internal void Clear() { SourceBooks.Clear(); }
		/// <summary>The sheets or ranges changed: the columns are read again.</summary>
		internal void ResetColumns() { CombineColumns.Clear(); }
	}

	/// <summary>The run: consolidates, combines or copies the chosen sheets' ranges to the destination.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class ActionProcess
	{
		private static ActionProcess instance;
		/// <summary>
		/// Created on first read and then shared, so WorkbookInfo.GetNew, the wizard pages and Run
		/// all work on the same WorkBooks and ActionData.
		/// </summary>
		internal static ActionProcess Instance { get { return instance ?? (instance = new ActionProcess()); } }
		internal readonly List<WorkbookInfo> WorkBooks = new List<WorkbookInfo>();
		internal readonly ActionData ActionData = new ActionData();
		internal SheetInfo ActiveSheet;
		/// <summary>
		/// Cleared at the start of Run and set by InterruptSearch; each TakeWhile below reads it
		/// before taking the next source.
		/// </summary>
		private bool interrupted;

		internal void InterruptSearch() { interrupted = true; }

		internal void UpdateSelection(bool activate, bool select)
		{
			if (ActiveSheet == null) return;
			if (activate) ActiveSheet.ActivateWorksheet();
			if (select && ActiveSheet.SelectedRange != null) ActiveSheet.SelectedRange.Select();
		}

		internal static void CopyRange(Range srcRange, ExcelHelper.RangeMask srcMask, Range dstRange, CopyRangeOption copyOption)
		{
			ExcelHelper.CopyRange(srcRange, srcMask, dstRange, copyOption);
		}

		/// <summary>The chosen sheets with their ranges, in the order of the books and sheets; a sheet without a range gives its default one (its used range), as its page shows.</summary>
		internal List<KeyValuePair<SheetInfo, Range>> GetSourceRanges()
		{
			var result = new List<KeyValuePair<SheetInfo, Range>>();
			foreach (var book in ActionData.SourceBooks)
			{
				// A closed book is opened before its sheets are asked for ranges, so the book's
				// list of sheets can be read.
				if (!book.IsOpened) book.Open();
				foreach (SheetInfo sheet in book.ProcessSheets)
				{
					sheet.CreateWrapper();
					var range = sheet.GetRange();
					// A sheet that gives no range is dropped, so it counts toward neither
					// SourceSheetsCount nor ProcessedSheetsCount.
					if (range != null) result.Add(new KeyValuePair<SheetInfo, Range>(sheet, range));
				}
			}
			return result;
		}

		/// <summary>Runs the wizard's job (Options.DataConsolidationMode) in app; returns where the result went.</summary>
		internal ActionResult Run(_Application app, Options options)
		{
			// Reset here so that a stop during an earlier run does not end this one at once.
			interrupted = false;
			var result = new ActionResult();
			var sources = GetSourceRanges();
			// SourceSheetsCount counts the ranges found, while ProcessedSheetsCount counts those
			// copied; the two differ after a stop.
			result.SourceSheetsCount = sources.Count;
			var copyOption = new CopyRangeOption(options);
			switch (options.DataConsolidationMode)
			{
				case ConsolidationMode.ConsolidateToOneSheet:
					result.DestinationRange = Consolidate(sources.Select(s => s.Value).ToList(), GetDestination(app, options, null), options);
					// Consolidate reads every range in one pass, so all sources count as
					// processed.
					result.ProcessedSheetsCount = sources.Count;
					break;
				case ConsolidationMode.CombineToOneSheet:
				{
					var columns = ActionData.CombineColumns.Where(c => c.Checked).ToList();
					// With no column ticked, every distinct header from row 1 of every source is
					// used, in first-seen order and ignoring case; headers "Name, Qty" and "qty,
					// Price" give Name, Qty, Price.
					if (columns.Count == 0)
						columns = HeaderNames(sources.Select(s => s.Value)).Select(n => new ColumnInfo(n) { Checked = true }).ToList();
					var dest = new DestRange(GetDestination(app, options, null));
					foreach (var s in sources.TakeWhile(s => !interrupted))
					{
						dest.CopyByColumns(s.Value, copyOption, columns, null);
						result.ProcessedSheetsCount++;
					}
					result.DestinationRange = dest.GetRange();
					break;
				}
				case ConsolidationMode.CopySheetsToOneBook:
				{
					Workbook target = app.Workbooks.Add();
					foreach (var s in sources.TakeWhile(s => !interrupted))
					{
						var sheets = target.Worksheets;
						var copy = (Worksheet)sheets.Add(After: sheets[sheets.Count]);
						copy.Name = s.Key.SheetName;
						new DestRange(copy.Range["A1"]).CopyRows(s.Value, copyOption, false);
						result.ProcessedSheetsCount++;
					}
					result.DestinationRange = ((Worksheet)target.Worksheets[1]).Range["A1"];
					break;
				}
				case ConsolidationMode.CopyToOneSheetPerBook:
				case ConsolidationMode.CopyAndGroupSameNameSheet:
				{
					// one sheet for each source book, or for each sheet name
					Workbook target = app.Workbooks.Add();
					// Sources are grouped case-insensitively by book name or by sheet name. "Jan"
					// in one book and "jan" in another share one sheet, named by the first
					// spelling seen. Groups keep the order in which their keys first appear.
					var groups = sources.GroupBy(s => options.DataConsolidationMode == ConsolidationMode.CopyToOneSheetPerBook ? s.Key.BookInfo.Name : s.Key.SheetName, StringComparer.OrdinalIgnoreCase);
					foreach (var group in groups)
					{
						var sheets = target.Worksheets;
						var sheet = (Worksheet)sheets.Add(After: sheets[sheets.Count]);
						sheet.Name = group.Key;
						var dest = new DestRange(sheet.Range["A1"]);
						// The stop check runs per source, so after a stop each later group still
						// gets its sheet, but nothing is copied onto it.
						foreach (var s in group.TakeWhile(s => !interrupted))
						{
							dest.CopyRows(s.Value, copyOption, false);
							result.ProcessedSheetsCount++;
						}
					}
					result.DestinationRange = ((Worksheet)target.Worksheets[1]).Range["A1"];
					break;
				}
				default:
				{
					// the ranges one under another on one sheet
					var dest = new DestRange(GetDestination(app, options, null));
					foreach (var s in sources.TakeWhile(s => !interrupted))
					{
						dest.CopyRows(s.Value, copyOption, false);
						result.ProcessedSheetsCount++;
					}
					result.DestinationRange = dest.GetRange();
					break;
				}
			}
			return result;
		}

		/// <summary>The destination's top-left cell: A1 of a new book, of a new sheet, or the cell the user chose.</summary>
		internal static Range GetDestination(_Application app, Options options, string sheetName)
		{
			switch (options.Destination)
			{
				case CopyDestination.coExistingWorksheet:
					// The full address includes book and sheet, so app.Range can resolve it
					// whatever is active.
					return app.Range[options.CustomDestinationTopLeftCellFullAddress];
				case CopyDestination.coNewWorksheet:
				{
					var sheets = ((_Workbook)app.ActiveWorkbook).Worksheets;
					var sheet = (Worksheet)sheets.Add(After: sheets[sheets.Count]);
					// The new sheet goes into the active book after its last sheet; a null short
					// address falls back to A1.
					return sheet.Range[options.DestinationTopLeftCellShortAddress ?? "A1"];
				}
				default:
					return ((Worksheet)app.Workbooks.Add().Worksheets[1]).Range["A1"];
			}
		}

		internal static List<string> HeaderNames(IEnumerable<Range> ranges)
		{
			var names = new List<string>();
			foreach (var range in ranges)
				for (int c = 1; c <= range.Columns.Count; c++)
				{
					// Only row 1 of each range is read; empty headers are skipped.
					string name = Text(range, 1, c);
					if (name.Length > 0 && !names.Contains(name, StringComparer.OrdinalIgnoreCase)) names.Add(name);
				}
			return names;
		}

		private static string Text(Range range, int row, int column)
		{
			// An empty cell, or one GetCellValue turns into null, reads as "", so callers get no
			// nulls.
			return ExcelHelper.GetCellValue(((Range)range.Cells[row, column]).Value2) ?? string.Empty;
		}

		/// <summary>Consolidates the ranges with the function: cell by cell by position, or by the labels of the top row and/or left column.</summary>
		internal static Range Consolidate(List<Range> ranges, Range topLeft, Options options)
		{
			// Each cell is keyed by a (row, column) index and gathers one list of numbers over all
			// ranges. With labels, the index is the label's position in rowKeys or colKeys, so
			// "Qty" in column B of one sheet and column D of another add up together. Without
			// labels, the index is the offset from the first data cell.
			bool byTop = options.UseTopRowLabels, byLeft = options.UseLeftColumnLabels;
			var rowKeys = new List<string>();
			var colKeys = new List<string>();
			var cells = new Dictionary<Tuple<int, int>, List<double>>();
			int rows = 0, cols = 0;
			foreach (var range in ranges)
			{
				int rCount = range.Rows.Count, cCount = range.Columns.Count;
				// A label row or column is skipped as data; with top labels, data starts at row 2.
				int r0 = byTop ? 2 : 1, c0 = byLeft ? 2 : 1;
				for (int r = r0; r <= rCount; r++)
				{
					int ri = byLeft ? Key(rowKeys, Text(range, r, 1)) : r - r0;
					for (int c = c0; c <= cCount; c++)
					{
						int ci = byTop ? Key(colKeys, Text(range, 1, c)) : c - c0;
						var key = Tuple.Create(ri, ci);
						List<double> values;
						if (!cells.TryGetValue(key, out values)) cells[key] = values = new List<double>();
						object value = ((Range)range.Cells[r, c]).Value2;
						double number;
						// Numbers are kept. Under Count, any other non-null value, such as text or
						// a boolean, adds a 0 so it is counted. Otherwise, only text that parses
						// as a number is used, so "12" gives 12 and "abc" is ignored.
						if (value is double) values.Add((double)value);
						else if (value != null && options.Function == ConsolidateFunction.Count) values.Add(0);
						else if (value is string && double.TryParse((string)value, out number)) values.Add(number);
						// The size grows with every visited cell, even empty ones, so the output
						// spans the largest range read.
						rows = Math.Max(rows, ri + 1);
						cols = Math.Max(cols, ci + 1);
					}
				}
			}
			int top = byTop ? 1 : 0, left = byLeft ? 1 : 0;
			// One extra row or column is reserved for the label keys when labels are used.
			var output = new object[rows + top, cols + left];
			for (int c = 0; c < colKeys.Count && byTop; c++) output[0, c + left] = colKeys[c];
			for (int r = 0; r < rowKeys.Count && byLeft; r++) output[r + top, 0] = rowKeys[r];
			foreach (var cell in cells)
				if (cell.Value.Count > 0)
					output[cell.Key.Item1 + top, cell.Key.Item2 + left] = Apply(options.Function, cell.Value);
			// At least one row and one column, so Resize is never given zero when nothing was
			// read.
			Range result = topLeft.get_Resize(Math.Max(1, rows + top), Math.Max(1, cols + left));
			// The whole block is written with a single Value2 assignment.
			result.Value2 = output;
			return result;
		}

		private static int Key(List<string> keys, string label)
		{
			// Matching ignores case and the first spelling is kept: "North", "south", "SOUTH" give
			// indexes 0, 1, 1.
			int index = keys.FindIndex(k => string.Compare(k, label, true) == 0);
			if (index < 0) { keys.Add(label); index = keys.Count - 1; }
			return index;
		}

		internal static double Apply(ConsolidateFunction function, List<double> values)
		{
			switch (function)
			{
				case ConsolidateFunction.Count: return values.Count;
				case ConsolidateFunction.Average: return values.Average();
				case ConsolidateFunction.Max: return values.Max();
				case ConsolidateFunction.Min: return values.Min();
				case ConsolidateFunction.Product: return values.Aggregate(1.0, (a, b) => a * b);
				default: return values.Sum();
			}
		}
	}
}
