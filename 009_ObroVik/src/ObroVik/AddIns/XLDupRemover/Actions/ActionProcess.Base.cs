using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Classes;
using ObroVik.AddIns.XLDupRemover.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
	/// <summary>
	/// Where copied or moved rows go: a new sheet or book, or a range of a sheet (the wizard's destination item).
	/// </summary>
	internal sealed class CopyDestination
	{
		public enum CopyDestinationType { NewWorksheet, NewWorkbook, SheetRange }
		public CopyDestinationType Type { get; set; }
		public SelectRangeControllerItem Item { get; set; }
	}

	/// <summary>
	/// The wizard's run: its options, the tables (one for Duplicate Remover, two for Compare Tables), the scenario, and the
	/// start of the search over one table (ActionProcessSSR) or two (ActionProcessCTR).
	/// </summary>
	internal sealed partial class ActionProcess
	{
		/// <summary>The one run of the open wizard.</summary>
		public static ActionProcess Instance { get; private set; }

		public ActionProcess(DrwWizard wizard, AppOptions options)
		{
			Instance = this;
			Wizard = wizard;
			Options = options;
			ActionResult = new ActionResult();
			SourceSSR = new xlRange();
			FirstSourceCTR = new xlRange();
			SecondSourceCTR = new xlRange();
			WizardScenario = GetEmptyScenario();
		}

		public DrwWizard Wizard { get; private set; }
		public AppOptions Options { get; private set; }
		public ActionResult ActionResult { get; private set; }
		public xlRange SourceSSR { get; private set; }
		public xlRange FirstSourceCTR { get; private set; }
		public xlRange SecondSourceCTR { get; private set; }
		/// <summary>Whether the run changed the source (its backup sheet is kept then).</summary>
		public bool DataChanged { get; set; }
		public bool searchStopped { get; private set; }
		/// <summary>What the run met (the final dialog lists its issues).</summary>
		public ExecutionStatistic ExecutionStatistic { get; } = new ExecutionStatistic();
		/// <summary>Where a saved table without an address starts.</summary>
		internal string cellA1LocalAddress = "$A$1";
		public CommonDuplicateRemoverScenario WizardScenario { get; set; }
		public DuplicateRemoverScenario DublicateRemoverWizardScenario { get { return WizardScenario as DuplicateRemoverScenario; } }
		public CompareTablesScenario CompareTablesWizardScenario { get { return WizardScenario as CompareTablesScenario; } }

		/// <summary>The destination range item, only when rows are copied or moved to an existing sheet.</summary>
		public SelectRangeControllerItem CopyDestRangeItem
		{
			get { return (Options.ProcessAction == ProcessAction.daCopy || Options.ProcessAction == ProcessAction.daMove) && Options.CopyOption == CopyOption.coExistingWorksheet ? Wizard.selectRangeControllerItemAction : null; }
		}

		public CopyDestination CopyDestination
		{
			get
			{
				if (Options.ProcessAction != ProcessAction.daCopy && Options.ProcessAction != ProcessAction.daMove)
					return null;
				return new CopyDestination { Item = CopyDestRangeItem, Type = Options.CopyOption == CopyOption.coExistingWorksheet ? CopyDestination.CopyDestinationType.SheetRange : Options.CopyOption == CopyOption.coNewWorkbook ? CopyDestination.CopyDestinationType.NewWorkbook : CopyDestination.CopyDestinationType.NewWorksheet };
			}
		}

		public Icon GetIcon()
		{
			return Options.QuickForm ? AddinImages.quick_dedupe_all_16_64 : Options.SearchSingleRange ? AddinImages.duplicate_remover_all_16_64 : AddinImages.compare_tables_all_16_64;
		}

		public string GetCaption() { return AddinManager.CaptionProductNameShort; }

		public CommonDuplicateRemoverScenario GetEmptyScenario()
		{
			if (Wizard.WizardType == xdrWizardType.CompareTwoTables)
				return new CompareTablesScenario { ScenarioType = xdrWizardType.CompareTwoTables };
			return new DuplicateRemoverScenario { ScenarioType = xdrWizardType.DuplicateRemover };
		}

		/// <summary>Keeps the wizard's choices as a named scenario file; false when the user keeps an existing one of that name.</summary>
		public bool SaveWizardScenarioSettings(string name)
		{
			WizardScenario.Name = name;
			if (System.IO.File.Exists(WizardScenario.FilePathToSave) && ObroVik.AddIns.Common.Messages.ShowQuestion(GetIcon(), string.Format(messages.msgDoYouWantOverwriteSettings, name), GetCaption()) != System.Windows.Forms.DialogResult.Yes)
				return false;
			string location = CopyDestRangeItem == null || CopyDestRangeItem.SelectedRange == null ? null : CopyDestRangeItem.SelectedRange.FullAddress;
			DuplicateRemoverScenario dr = DublicateRemoverWizardScenario;
			if (dr != null)
			{
				dr.Options.HowToFindDuplicates = Options.FindDataTypeSSR;
				dr.Options.BackupSheet = Options.BackupChecked;
				dr.Options.SkipEmptyCells = Options.SkipEmptyCells;
				dr.Options.IgnoreExtraSpaces = Options.IgnoreExtraSpaces;
				dr.Options.CaseSensitiveMatch = Options.CaseSensitiveMatch;
				dr.Options.Action = Options.ProcessAction;
				dr.Options.HighlightColor = Options.Color;
				dr.Options.CopyMoveOption = Options.CopyOption;
				dr.Options.CustomLocation = location;
			}
			CompareTablesScenario ct = CompareTablesWizardScenario;
			if (ct != null)
			{
				ct.Options.HowToFindDuplicates = Options.FindDataTypeCTR;
				ct.Options.BackupSheet = Options.BackupChecked;
				ct.Options.SkipEmptyCells = Options.SkipEmptyCells;
				ct.Options.IgnoreExtraSpaces = Options.IgnoreExtraSpaces;
				ct.Options.CaseSensitiveMatch = Options.CaseSensitiveMatch;
				ct.Options.Action = Options.ProcessAction;
				ct.Options.HighlightColor = Options.Color;
				ct.Options.CopyMoveOption = Options.CopyOption;
				ct.Options.CustomLocation = location;
			}
			WizardScenario.SaveToJson();
			return true;
		}

		/// <summary>The source range must be a valid range holding data.</summary>
		public void ValidateSourceRange(Excel.Range range)
		{
			if (range == null)
				throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange);
			if (adxRangeUtils.IsEmptyValuesRange(range))
				throw new EAdxExcelAddinWarning(messages.msgWarningRangeContainsNOData);
		}

		public void ValidateSourceRange(SelectRangeControllerItem item)
		{
			ValidateSourceRange(item.GetRange());
		}

		internal bool multipleSheetsSelected(Excel.Range range)
		{
			Excel.Window window = adxExcelUtils.Application.excelApp.ActiveWindow;
			return window != null && window.SelectedSheets.Count > 1;
		}

		/// <summary>Stops a running search (the quick form's Stop button).</summary>
		public void InterruptSearch() { searchStopped = true; }

		/// <summary>The quick form asks between blocks whether its search was stopped.</summary>
		public bool CancelProcessing()
		{
			System.Windows.Forms.Application.DoEvents();
			return searchStopped;
		}

		public void DoProcessRows()
		{
			ProcessRows?.Invoke(this);
		}

		/// <summary>Runs the search of the wizard's kind (or of the scenario given) and reports its result.</summary>
		public void Run(CommonScenario scenario)
		{
			searchStopped = false;
			ProcessedRowsCount = 0;
			BeforeStart?.Invoke(this);
			bool success = false;
			try
			{
				if (Options.SearchSingleRange)
				{
					var process = new ActionProcessSSR(this, scenario as DuplicateRemoverScenario);
					process.Run();
					process.RunCompleted();
				}
				else
				{
					var process = new ActionProcessCTR(this, scenario as CompareTablesScenario);
					process.Run();
					process.RunCompleted();
				}
				success = !searchStopped;
			}
			finally
			{
				AfterFinish?.Invoke(this, success);
			}
		}

		/// <summary>
		/// Empty key cells join into a text of separators only: one separator between each two key columns.
		/// </summary>
		public int compoundKey_GetEmptyCellLength(List<ColumnData> keyColumns)
		{
			return Math.Max(keyColumns.Count - 1, 0);
		}

		/// <summary>
		/// The formula the key column gets: the row's key cells joined by a separator (CHAR(1)); trimmed when extra spaces are ignored,
		/// upper-cased unless the match is case-sensitive (the search compares keys with EXACT).
		/// </summary>
		public string CompoundKey_CreateConcatenationFormulaR1C1(Excel.Range dataRange, Excel.Range keyColumn, List<ColumnData> keyColumns)
		{
			var formula = new StringBuilder("=");
			for (int i = 0; i < keyColumns.Count; i++)
			{
				string cell = string.Format("RC[{0}]", dataRange.Column + keyColumns[i].Index - 1 - keyColumn.Column);
				if (Options.IgnoreExtraSpaces)
					cell = "TRIM(" + cell + ")";
				if (!Options.CaseSensitiveMatch)
					cell = "UPPER(" + cell + ")";
				if (i > 0)
					formula.Append("&CHAR(1)&");
				formula.Append(cell);
			}
			return formula.ToString();
		}

		/// <summary>The longest text among the block's values.</summary>
		public int calculateMaxValueLength(Excel.Range block)
		{
			object values = block.Value2;
			if (values is object[,])
				return ((object[,])values).Cast<object>().Select(v => Convert.ToString(v).Length).DefaultIfEmpty(0).Max();
			return Convert.ToString(values).Length;
		}

		/// <summary>Turns the range's formulas into the values they give.</summary>
		public static void RangeValueToConst(Excel.Range range, adxRangeUtils.ConstConversionType conversion)
		{
			range.Value2 = range.Value2;
		}
	}
}
