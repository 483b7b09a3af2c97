using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSplitTableWizard.Classes;
using ObroVik.AddIns.xlSplitTableWizard.Localization;
using CombinedColumnsItem = ObroVik.AddIns.XLCombineRows.Actions.CombinedColumnsItem;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSplitTableWizard.Actions
{
	/// <summary>Where the parts of the table go.</summary>
	public enum ResultMode { CurrentWorkbook, NewWorkbook, MultipleWorkbooks }

	/// <summary>What names the new worksheets (or workbooks).</summary>
	public enum NameNewWorksheetWith { KeyValues, Numbers, NameWorkbooksWithKeyValues }

	public delegate void ActionProcessEventHandler(ActionProcess sender);
	public delegate void ActionProcessFinishEventHandler(ActionProcess sender, bool success);

	/// <summary>The wizard's choices about the source table and the result.</summary>
	[ComVisible(false)]
	public class SourceSettings
	{
		public SelectRangeControllerItem Item { get; set; }
		public SelectRangeControllerItem HeaderRangeItem { get; set; }
		public List<ColumnData> RangeColumns { get; set; } = new List<ColumnData>();
		public List<ColumnData> KeyColumns { get; } = new List<ColumnData>();
		/// <summary>Per key column: how many first characters of its values count (0: all).</summary>
		public List<int> CountIndexCharacters { get; } = new List<int>();
		internal List<CombinedColumnsItem> CombinedColumns { get; } = new List<CombinedColumnsItem>();
		public ResultMode SplitTo { get; set; }
		/// <summary>The new workbook's file name, or the folder of the new workbooks.</summary>
		public string FolderToSave { get; set; }
		public bool HeaderCopy { get; set; }
		public NameNewWorksheetWith NameNewWorksheet { get; set; }
		public bool AddBeginName { get; set; }
		public string StringBeginName { get; set; }
		public bool AddEndName { get; set; }
		public string StringEndName { get; set; }
	}

	[ComVisible(false)]
	public class ActionResult
	{
		public int RowsCount { get; set; }
		public int SheetsCount { get; set; }
		public int WorkBookCount { get; set; }
		public string NewWorkbookName { get; set; }
		/// <summary>The rows the run moved into parts (the trial reminder follows a run that did work).</summary>
		public int DuplicateRowsCount { get; set; }
	}

	/// <summary>
	/// The Split Table operation: the data rows of the source table go into parts, one per key value of the key columns
	/// (or every N rows), each part with the table's header into a new worksheet of this or a new workbook, or into a workbook of its own.
	/// </summary>
	[ComVisible(false)]
	public class ActionProcess : IDisposable
	{
		private const string sheetNameForbidden = "\\/?*[]:";
		private bool stopped;
		private ProgressValueArgs progress;
		private bool savedHere;

		public static ActionProcess Instance { get; set; }

		public ActionProcess(AppOptions options)
		{
			Options = options;
			Instance = this;
		}

		public AppOptions Options { get; }
		public SourceSettings SourceSSR { get; } = new SourceSettings();
		public SplitTableScenario WizardScenario { get; set; } = new SplitTableScenario();
		public ActionResult ActionResult { get; private set; } = new ActionResult();
		public ProgressBarInetrfaceAdapter ProgressIndicator { get; set; }
		public int ProcessedRowsCount { get; private set; }

		public event ActionProcessEventHandler BeforeStart;
		public event ActionProcessFinishEventHandler AfterFinish;
		public event ActionProcessEventHandler ProcessRows;

		public SplitTableScenario GetEmptyScenario() { return new SplitTableScenario(); }
		public void InterruptSearch() { stopped = true; }
		/// <summary>True when the run was stopped (Stop, or the progress window's Cancel).</summary>
		public bool CancelProcessing() { return stopped || progress != null && progress.Cancel; }

		public void ValidateSourceRange(Excel.Range range)
		{
			if (range == null)
				throw new EAdxExcelAddinWarning(Templates.Localization.messages.WarningSelectValidRange);
			if (((Excel._Worksheet)range.Worksheet).ProtectContents)
				throw new EAdxExcelAddinWarning(Templates.Localization.messages.ProtectedSheet);
		}

		public void ValidateSourceRange(SelectRangeControllerItem item)
		{
			if (item == null || item.IsEmptyRange())
				throw new EAdxExcelAddinWarning(Templates.Localization.messages.WarningSelectValidRange);
			Excel.Range range = item.GetRange();
			try { ValidateSourceRange(range); }
			finally { if (range != null) Marshal.ReleaseComObject(range); }
		}

		/// <summary>The value the row is grouped by: its key cells' texts (cut to their characters count, trimmed when asked), joined by a space.</summary>
		internal string GetKey(object[,] values, int row, bool trim)
		{
			int r0 = values.GetLowerBound(0), c0 = values.GetLowerBound(1);
			return string.Join(" ", SourceSSR.KeyColumns.Select((column, i) =>
			{
				string text = Convert.ToString(values[r0 + row, c0 + column.Index - 1]);
				int count = i < SourceSSR.CountIndexCharacters.Count ? SourceSSR.CountIndexCharacters[i] : 0;
				if (count > 0 && text.Length > count)
					text = text.Substring(0, count);
				return trim ? text.Trim() : text;
			}));
		}

		/// <summary>The parts: each a name (key value or null) and its rows, in the order of the table.</summary>
		internal List<KeyValuePair<string, List<int>>> GetParts(object[,] values, int firstRow)
		{
			int rows = values.GetLength(0);
			var parts = new List<KeyValuePair<string, List<int>>>();
			if (!Options.ByKeyColumns)
			{
				int size = Math.Max(1, Options.RowsPerSegment);
				for (int r = firstRow; r < rows; r += size)
					parts.Add(new KeyValuePair<string, List<int>>(null, Enumerable.Range(r, Math.Min(size, rows - r)).ToList()));
				return parts;
			}
			if (SourceSSR.KeyColumns.Count == 0)
				throw new EAdxExcelAddinWarning(messages.msgWarningNoKeyColumnsSelect);
			bool trim = Options.TrimSpaces && SourceSSR.NameNewWorksheet == NameNewWorksheetWith.KeyValues;
			var groups = new List<KeyValuePair<string, List<int>>>();
			var byKey = new Dictionary<string, List<int>>();
			for (int r = firstRow; r < rows; r++)
			{
				string key = GetKey(values, r, trim);
				List<int> group;
				if (!byKey.TryGetValue(key, out group))
				{
					byKey.Add(key, group = new List<int>());
					groups.Add(new KeyValuePair<string, List<int>>(key, group));
				}
				group.Add(r);
			}
			int perPart = Options.KeyRowsPerSegment;
			if (perPart <= 0)
				return groups;
			// Every N rows of the rows grouped by key; with "don't break key values" a key's rows stay in one part.
			List<int> part = null;
			foreach (var group in groups)
				foreach (int r in group.Value)
				{
					if (part == null || part.Count >= perPart && (!Options.DoNotBreakKeyValues || r == group.Value[0]))
						parts.Add(new KeyValuePair<string, List<int>>(null, part = new List<int>()));
					part.Add(r);
				}
			return parts;
		}

		/// <summary>The sheet name of a part: key value or number, with the texts to add, without the characters a sheet name can't hold, at most 31 characters.</summary>
		internal string GetPartName(string key, int number)
		{
			string name = SourceSSR.NameNewWorksheet != NameNewWorksheetWith.Numbers && !string.IsNullOrEmpty(key) ? key : number.ToString();
			name = (SourceSSR.AddBeginName ? SourceSSR.StringBeginName : string.Empty) + name + (SourceSSR.AddEndName ? SourceSSR.StringEndName : string.Empty);
			name = new string(name.Where(c => sheetNameForbidden.IndexOf(c) < 0).ToArray()).Trim('\'');
			return name.Length > 31 ? name.Substring(0, 31) : name;
		}

		/// <summary>Splits the table (the method the progress window runs).</summary>
		public void Run(ProgressValueArgs e)
		{
			progress = e;
			stopped = false;
			ProcessedRowsCount = 0;
			ActionResult = new ActionResult();
			raise(() => BeforeStart?.Invoke(this));
			bool success = false;
			try
			{
				split();
				success = !CancelProcessing();
			}
			finally
			{
				raise(() => AfterFinish?.Invoke(this, success));
			}
		}

		private void split()
		{
			// A saved scenario started from the scenario page brings the table and the choices the pages would give.
			bool fromScenario = WizardScenario.IsReadyForRunning && WizardScenario.OpenedFilePath != null && !savedHere;
			Excel.Range range = fromScenario ? applyScenario() : SourceSSR.Item == null ? null : SourceSSR.Item.GetRange();
			ValidateSourceRange(range);
			int header = fromScenario ? WizardScenario.Table.Sheet.HeaderRowsCount : SourceSSR.Item.SelectedRange.HeaderRowsCount;
			object[,] values = range.Value2 as object[,];
			if (fromScenario && values != null && header > 0)
				foreach (SettingsColumn column in WizardScenario.KeyColumns)
					for (int c = 0; c < values.GetLength(1); c++)
						if (Convert.ToString(values[values.GetLowerBound(0), values.GetLowerBound(1) + c]) == column.Name)
						{
							SourceSSR.KeyColumns.Add(new ColumnData { Index = c + 1, Name = column.Name });
							SourceSSR.CountIndexCharacters.Add(column.NumberOfCharacters);
							break;
						}
			if (values == null || values.GetLength(0) <= header)
				throw new EAdxExcelAddinWarning(messages.msgWarningRangeHasNoDataRows);
			int cols = values.GetLength(1), r0 = values.GetLowerBound(0), c0 = values.GetLowerBound(1);
			object[,] headerValues = null;
			if (SourceSSR.HeaderCopy)
			{
				Excel.Range headerRange = !fromScenario && SourceSSR.HeaderRangeItem != null && !SourceSSR.HeaderRangeItem.IsEmptyRange() ? SourceSSR.HeaderRangeItem.GetRange() : null;
				headerValues = headerRange == null ? new object[header, cols] : headerRange.Value2 as object[,] ?? new object[,] { { headerRange.Value2 } };
				if (headerRange == null)
					for (int r = 0; r < header; r++)
						for (int c = 0; c < cols; c++)
							headerValues[r, c] = values[r0 + r, c0 + c];
			}
			var parts = GetParts(values, header);
			if (progress != null)
				progress.MaxValue = values.GetLength(0) - header;
			Excel.Worksheet source = (Excel.Worksheet)range.Worksheet;
			Excel.Workbook book = SourceSSR.SplitTo == ResultMode.CurrentWorkbook ? (Excel.Workbook)source.Parent : null;
			for (int p = 0; p < parts.Count && !CancelProcessing(); p++)
			{
				string name = GetPartName(parts[p].Key, p + 1);
				Excel.Worksheet sheet;
				if (book == null)
				{
					book = adxExcelUtils.Application.Workbooks.Add(Type.Missing);
					sheet = (Excel.Worksheet)book.Worksheets[1];
					if (SourceSSR.SplitTo == ResultMode.NewWorkbook)
						ActionResult.NewWorkbookName = book.Name;
					ActionResult.WorkBookCount++;
				}
				else
					sheet = (Excel.Worksheet)book.Worksheets.Add(Type.Missing, book.Worksheets[book.Worksheets.Count], Type.Missing, Type.Missing);
				var existing = new HashSet<string>(book.Worksheets.Cast<Excel.Worksheet>().Where(other => other != sheet).Select(other => other.Name), StringComparer.OrdinalIgnoreCase);
				if (name.Length == 0)
					name = (p + 1).ToString();
				string unique = name;
				for (int n = 2; existing.Contains(unique); n++)
					unique = name + " (" + n + ")";
				sheet.Name = unique;
				writePart(sheet, headerValues, values, parts[p].Value, r0, c0, cols, range, header);
				if (SourceSSR.SplitTo == ResultMode.MultipleWorkbooks)
				{
					book.SaveAs(Path.Combine(SourceSSR.FolderToSave, string.Join("_", unique.Split(Path.GetInvalidFileNameChars())) + ".xlsx"));
					book.Close(false);
					book = null;
				}
			}
			if (SourceSSR.SplitTo == ResultMode.NewWorkbook && book != null && !string.IsNullOrEmpty(SourceSSR.FolderToSave))
			{
				book.SaveAs(SourceSSR.FolderToSave);
				ActionResult.NewWorkbookName = book.Name;
			}
			ActionResult.RowsCount = ProcessedRowsCount;
			ActionResult.DuplicateRowsCount = ProcessedRowsCount;
			ActionResult.SheetsCount = parts.Count;
		}

		/// <summary>The scenario's table (the active sheet's, or its sheet in its workbook) and its options.</summary>
		private Excel.Range applyScenario()
		{
			SplitTableScenarioParams o = WizardScenario.Options;
			Excel.Workbook book = WizardScenario.UseCurrentWorkbook ? adxExcelUtils.Application.ActiveWorkbook : adxExcelUtils.Application.Workbooks.Open(WizardScenario.Table.FilePath);
			Excel._Worksheet sheet = (Excel._Worksheet)(WizardScenario.UseCurrentWorkbook ? book.ActiveSheet : book.Worksheets[WizardScenario.Table.Sheet.Name]);
			Options.ByKeyColumns = o.SplitByKeyColumns;
			Options.RowsPerSegment = o.SplitEveryRows;
			Options.KeyRowsPerSegment = o.SplitEveryKeyRows;
			Options.TrimSpaces = o.TrimSpaces;
			Options.DoNotBreakKeyValues = o.DoNotBreakKeyValues;
			Options.CopyFormats = o.UseTheFirstRowToPreserveFormatting;
			SourceSSR.SplitTo = o.DestinationResult;
			SourceSSR.FolderToSave = o.DestinationFolder;
			SourceSSR.HeaderCopy = o.CopyHeader;
			SourceSSR.NameNewWorksheet = o.NewNameWithKeyValues ? NameNewWorksheetWith.KeyValues : NameNewWorksheetWith.Numbers;
			SourceSSR.AddBeginName = !string.IsNullOrEmpty(o.BeforeName);
			SourceSSR.StringBeginName = o.BeforeName;
			SourceSSR.AddEndName = !string.IsNullOrEmpty(o.AfterName);
			SourceSSR.StringEndName = o.AfterName;
			SourceSSR.KeyColumns.Clear();
			SourceSSR.CountIndexCharacters.Clear();
			return sheet.UsedRange;
		}

		private void writePart(Excel.Worksheet sheet, object[,] headerValues, object[,] values, List<int> rows, int r0, int c0, int cols, Excel.Range source, int header)
		{
			int top = headerValues == null ? 0 : headerValues.GetLength(0);
			var data = new object[top + rows.Count, cols];
			for (int r = 0; r < top; r++)
				for (int c = 0; c < Math.Min(cols, headerValues.GetLength(1)); c++)
					data[r, c] = headerValues[headerValues.GetLowerBound(0) + r, headerValues.GetLowerBound(1) + c];
			for (int r = 0; r < rows.Count; r++)
				for (int c = 0; c < cols; c++)
					data[top + r, c] = values[r0 + rows[r], c0 + c];
			Excel.Range target = ((Excel.Range)sheet.Cells[1, 1]).get_Resize(data.GetLength(0), cols);
			target.Value2 = data;
			if (Options.CopyFormats)
				for (int c = 1; c <= cols; c++)
					((Excel.Range)target.Columns[c]).get_Offset(top, 0).get_Resize(rows.Count, 1).NumberFormat = ((Excel.Range)source.Cells[header + 1, c]).NumberFormat;
			ProcessedRowsCount += rows.Count;
			if (progress != null)
				progress.UpdatePosition(ProcessedRowsCount);
			ProgressIndicator?.SetProgress(ProcessedRowsCount, values.GetLength(0) - header);
			raise(() => ProcessRows?.Invoke(this));
		}

		/// <summary>The events reach the wizard on its own thread.</summary>
		private void raise(Action action)
		{
			if (ProgressIndicator != null) ProgressIndicator.Post(action); else action();
		}

		public string GetFinalMessage()
		{
			string text = string.Format(messages.msgFinalRowsSplitFormat, ActionResult.RowsCount, ActionResult.SheetsCount);
			return ActionResult.WorkBookCount > 0 ? text + Environment.NewLine + string.Format(messages.msgFinalWorkbooksFormat, ActionResult.WorkBookCount) : text;
		}

		/// <summary>Keeps the wizard's choices (FillWizardScenario put them into the scenario) under the name.</summary>
		public bool SaveWizardScenarioSettings(string name)
		{
			WizardScenario.Name = name;
			WizardScenario.SaveToJson();
			savedHere = true;
			return true;
		}

		public void Dispose()
		{
			if (Instance == this)
				Instance = null;
		}
	}
}
