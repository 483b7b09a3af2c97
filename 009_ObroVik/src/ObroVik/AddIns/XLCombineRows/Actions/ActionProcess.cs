/*
 * Merges the rows of the user's source range that share key values into one row each. Run reads
 * the whole range into an array in one call and groups row indexes by a joined key string. It
 * builds one output row per group, writes the block back over the top of the range and deletes the
 * rows left below it. Result keeps the counts for GetFinalMessage. SaveWizardScenarioSettings
 * stores the chosen key and combined columns and the options as a scenario, for later reuse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
	/// <summary>A column whose values are combined, and the delimiter (or aggregate function) that combines them.</summary>
	[ComVisible(false)]
	internal class CombinedColumnsItem
	{
		/// <summary>
		/// Pairs one chosen column with the ValueDelimiter whose ApplyDelimiter turns that column's
		/// values in a group into one cell value.
		/// </summary>
		public CombinedColumnsItem(ColumnData column, ValueDelimiter delimiter) { Column = column; Delimiter = delimiter; }
		public ColumnData Column { get; }
		public ValueDelimiter Delimiter { get; }
	}

	/// <summary>
	/// The Combine Rows operation: rows of the source range with the same key column values become one row;
	/// the combined columns join the group's values with their delimiter, the other columns keep the first or last row's data.
	/// </summary>
	[ComVisible(false)]
	internal class ActionProcess : IDisposable
	{
		/// <summary>
		/// Set by every constructor to the newest instance. Dispose clears it only while it still
		/// points at the disposing instance, so an older object cannot clear a newer one.
		/// </summary>
		internal static ActionProcess instance;

		public ActionProcess(AppOptions options)
		{
			Options = options;
			instance = this;
		}

		internal AppOptions Options { get; }
		public SelectRangeControllerItem SourceItem { get; set; }
		public List<ColumnData> RangeColumns { get; set; } = new List<ColumnData>();
		public List<ColumnData> KeyColumns { get; } = new List<ColumnData>();
		public List<CombinedColumnsItem> CombinedColumns { get; } = new List<CombinedColumnsItem>();
		public MergeDuplicateScenario WizardScenario { get; set; }
		public ActionResult Result { get; private set; }
		public bool DataChanged { get; set; }
		public bool AutoFitColumns { get; set; }
		/// <summary>
		/// Set by InterruptSearch and checked before each group in Run. A stop there returns Abort
		/// before anything is written, so the sheet stays unchanged.
		/// </summary>
		public bool searchStopped { get; private set; }

		public Icon GetIcon() { return Icon.FromHandle(AddinImages.combine_rows_all_16_64.GetHicon()); }
		public string GetCaption() { return Localization.strings.ProductNameShort; }
		public MergeDuplicateScenario GetEmptyScenario() { return new MergeDuplicateScenario(); }
		public void InterruptSearch() { searchStopped = true; }

		/// <summary>Combines the rows of the source's data range; the range shrinks to one row per key.</summary>
		public DialogResult Run()
		{
			searchStopped = false;
			if (KeyColumns.Count == 0)
				throw new EAdxExcelAddinWarning(Localization.messages.msgWarningNoKeyColumnsSelect);
			Excel.Range range = SourceItem == null ? null : SourceItem.GetDataRange();
			if (range == null)
				throw new EAdxExcelAddinWarning(Localization.messages.msgWarningRangeContainsNOData);
			// A one-cell range gives a scalar Value2, not an array, so it is wrapped. That array
			// is 0-based while Excel's are 1-based, which is why every index below adds r0 and c0.
			object[,] values = range.Rows.Count == 1 && range.Columns.Count == 1 ? new object[,] { { range.Value2 } } : (object[,])range.Value2;
			int r0 = values.GetLowerBound(0), c0 = values.GetLowerBound(1), rows = values.GetLength(0), cols = values.GetLength(1);
			var comparer = Options.CaseSensitiveKey ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase;
			var groups = new List<List<int>>();
			var byKey = new Dictionary<string, List<int>>(comparer);
			for (int r = 0; r < rows; r++)
			{
				// Column indexes are 1-based within the range, hence Index - 1.
				string[] keys = KeyColumns.Select(k => Convert.ToString(values[r0 + r, c0 + k.Index - 1])).ToArray();
				List<int> group;
				// With "ignore blanks" a row whose key cells are all blank stays as it is.
				if (Options.IgnoreEmptyValues && keys.All(string.IsNullOrEmpty) || !byKey.TryGetValue(string.Join("\u0001", keys), out group))
				{
					// The keys are joined with a control character as separator, so the keys ("a",
					// "bc") and ("ab", "c") stay apart. Groups keeps first-seen order, and byKey
					// only finds an existing group.
					group = new List<int>();
					groups.Add(group);
					if (!(Options.IgnoreEmptyValues && keys.All(string.IsNullOrEmpty)))
						byKey.Add(string.Join("\u0001", keys), group);
				}
				group.Add(r);
			}
			// Example with keys A, B, A, A: groups are [0,2,3] and [1], so result has 2 rows.
			var result = new object[groups.Count, cols];
			for (int g = 0; g < groups.Count; g++)
			{
				if (searchStopped)
					return DialogResult.Abort;
				var group = groups[g];
				// The non-combined columns are copied from the group's first row, or from its last
				// row under KeepLastRowsData.
				int kept = Options.KeepRows == KeepRowsMode.KeepLastRowsData ? group[group.Count - 1] : group[0];
				for (int c = 0; c < cols; c++)
					result[g, c] = values[r0 + kept, c0 + c];
				// A one-row group keeps its row exactly as it was.
				if (group.Count < 2)
					continue;
				foreach (var item in CombinedColumns)
				{
					var list = group.Select(r => values[r0 + r, c0 + item.Column.Index - 1]).ToList();
					// Two numbers compare by value, and any other pair compares as text in the
					// current culture, so 2 sorts before 10 only when both are doubles.
					if (Options.SortMerged)
						list = list.OrderBy(v => v is double ? (object)(double)v : Convert.ToString(v), Comparer<object>.Create((a, b) => a is double && b is double ? ((double)a).CompareTo((double)b) : string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture))).ToList();
					result[g, item.Column.Index - 1] = item.Delimiter.ApplyDelimiter(list, Options.MergeUniqueValues, Options.MergeNonEmptyValues);
				}
			}
			// The output goes over the first groups.Count rows. The rows below, within the range's
			// columns only, are deleted with an upward shift, which moves cells under the range
			// up.
			Excel.Range resultRange = range.get_Resize(groups.Count, cols);
			resultRange.Value2 = result;
			if (groups.Count < rows)
				range.get_Offset(groups.Count, 0).get_Resize(rows - groups.Count, cols).Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
			if (AutoFitColumns)
				resultRange.Columns.AutoFit();
			// For the example: OriginalRowsCount 4, CombinedDuplicateGroupsCount 1,
			// DuplicateRowsCount 3, UniqueRowsCount 2 - 1 = 1.
			var combined = groups.Where(g => g.Count > 1).ToList();
			Result = new ActionResult
			{
				OriginalRowsCount = rows,
				UniqueRowsCount = groups.Count - combined.Count,
				DuplicateRowsCount = combined.Sum(g => g.Count),
				CombinedDuplicateGroupsCount = combined.Count,
				ResultRange = resultRange
			};
			DataChanged = combined.Count > 0;
			Result.SelectRanges();
			return DialogResult.OK;
		}

		/// <summary>
		/// Empty text until Run has produced a Result, and again after Dispose.
		/// </summary>
		public string GetFinalMessage()
		{
			if (Result == null)
				return string.Empty;
			string text = string.Format(Localization.messages.msgFinalRowsProcessed, Result.OriginalRowsCount) + Environment.NewLine;
			text += Result.CombinedDuplicateGroupsCount == 0 ? Localization.messages.msgFinalDuplicateRowsNotFound
				: string.Format(Localization.messages.msgFinalDuplicateRowsCombined, Result.DuplicateRowsCount, string.Empty, Result.CombinedDuplicateGroupsCount);
			return text + Environment.NewLine + string.Format(Localization.messages.msgFinalUniqueRowsUnchanged, Result.UniqueRowsCount);
		}

		/// <summary>Keeps the wizard's choices as a named scenario file (the table, its key and combined columns, the options).</summary>
		public bool SaveWizardScenarioSettings(string name)
		{
			// Uses the full range, not the data range Run works on. The header row count is stored
			// as 1 or 0 from HasHeader.
			Excel.Range range = SourceItem.GetRange();
			Excel.Worksheet sheet = (Excel.Worksheet)range.Worksheet;
			// An earlier scenario is overwritten with the new name and choices, and kept for the
			// next save.
			var scenario = WizardScenario ?? GetEmptyScenario();
			scenario.Name = name;
			scenario.Table = new SettingsBook((Excel.Workbook)sheet.Parent);
			scenario.Table.Sheets = new List<SettingsSheet> { new SettingsSheet(scenario.Table, sheet, range) { HeaderRowsCount = SourceItem.HasHeader ? 1 : 0 } };
			scenario.KeyColumns = KeyColumns.Select(k => new SettingsColumn { Name = k.Name, NumberInOrder = k.Index }).ToList();
			scenario.CombinedColumns = CombinedColumns.Select(c => new СombineColumn { TableColumn = new SettingsColumn { Name = c.Column.Name, NumberInOrder = c.Column.Index }, Delimiter = c.Delimiter }).ToList();
			scenario.Options.IgnoreEmptyValues = Options.IgnoreEmptyValues;
			scenario.Options.MergeNonEmptyValues = Options.MergeNonEmptyValues;
			scenario.Options.SortMergedValues = Options.SortMerged;
			scenario.Options.DeleteDuplicateValues = Options.MergeUniqueValues;
			scenario.Options.ForUnprocessedColumns = Options.KeepRows;
			scenario.Options.CaseSensitiveMatch = Options.CaseSensitiveKey;
			scenario.Options.BackupSheet = Options.BackupChecked;
			scenario.SaveToJson();
			WizardScenario = scenario;
			return true;
		}

		/// <summary>
		/// Releases the result, including its range, and drops the static instance.
		/// </summary>
		public void Dispose()
		{
			if (Result != null)
				Result.Dispose();
			Result = null;
			if (instance == this)
				instance = null;
		}
	}
}
