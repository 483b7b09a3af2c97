/*
 * Tests the Split Table and Extract Data actions by running them on real Excel sheets and checking
 * the sheets, files and counts they produce. Most tests build the action the way its wizard's
 * Finish would, through the shared helpers, and write a small orders table into a new workbook
 * first. The wizard test instead drives the wizard's private controls and handlers by reflection,
 * page by page. Scenario tests save a scenario as JSON, load it back by its unique name and delete
 * the file after use.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using DoList2Cards = ObroVik.AddIns.XLExtractRows.DoList2Cards;
using ObroVik.AddIns.xlSplitTableWizard;
using ObroVik.AddIns.xlSplitTableWizard.Actions;
using ObroVik.AddIns.xlSplitTableWizard.Classes;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Split Table: the wizard's Finish hands on, behind the licence check, to its ActionProcess.Run (in the progress window),
// on the range its range item holds (with a header row) and the key columns of its second page.
public class ManageToolsTests
{
	/// <summary>
	/// Builds the ActionProcess as the wizard hands it on: a range item with a header row, split by
	/// key columns, and the key columns chosen by their zero-based position in the range's columns,
	/// so 0 is the first column.
	/// </summary>
	private static ActionProcess SplitProcess(Excel._Worksheet ws, string address, params int[] keyColumns)
	{
		// Points the add-in's Excel helpers at the application that owns this sheet, before the
		// range item reads the range.
		adxExcelUtils.Initialize((Excel.Application)ws.Application, null, null);
		// The ticked header box tells the range item that the range's first row is the header.
		var item = new SelectRangeControllerItem { HeaderEditor = new CheckBox { Checked = true } };
		item.SetRange(ws.Range[address], false);
		// KeyRowsPerSegment 0 puts every key value into its own part, as the parts theory below
		// shows for its second case.
		var process = new ActionProcess(new AppOptions { ByKeyColumns = true, KeyRowsPerSegment = 0, TrimSpaces = false, CopyFormats = false });
		process.SourceSSR.Item = item;
		process.SourceSSR.RangeColumns = item.GetColumnsData();
		foreach (int column in keyColumns)
		{
			process.SourceSSR.KeyColumns.Add(process.SourceSSR.RangeColumns[column]);
			// CountIndexCharacters runs in step with KeyColumns, one entry per key column; 0
			// compares the whole key value rather than its first characters.
			process.SourceSSR.CountIndexCharacters.Add(0);
		}
		process.SourceSSR.HeaderCopy = true;
		return process;
	}

	/// <summary>
	/// Starts a new Excel instance and workbook for each call, so tests share no sheets.
	/// </summary>
	private static Excel._Worksheet NewSheet(object[,] values)
	{
		Excel._Application app = new Excel.Application();
		Excel._Worksheet ws = (Excel._Worksheet)app.Workbooks.Add(Type.Missing).ActiveSheet;
		// Resizes A1 to the array's row and column counts so the Value2 assignment fills exactly
		// that block.
		ws.Range["A1"].get_Resize(values.GetLength(0), values.GetLength(1)).Value2 = values;
		return ws;
	}

	/// <summary>
	/// A header and four rows: North appears twice (rows 2 and 4), South and West once each.
	/// </summary>
	private static readonly object[,] Orders = { { "Region", "Item", "Qty" }, { "North", "pen", 2.0 }, { "South", "ink", 1.0 }, { "North", "cap", 3.0 }, { "West", "pad", 4.0 } };

	[Fact]
	public void SplitTablePutsEachKeyValueIntoAWorksheetWithTheHeader()
	{
		Excel._Worksheet ws = NewSheet(Orders);
		ActionProcess process = SplitProcess(ws, "A1:C5", 0);
		process.SourceSSR.SplitTo = ResultMode.CurrentWorkbook;
		process.SourceSSR.NameNewWorksheet = NameNewWorksheetWith.KeyValues;
		process.Run(null);
		var book = (Excel.Workbook)ws.Parent;
		// The new key sheets come after the original Sheet1, which stays.
		Assert.Equal(new[] { "Sheet1", "North", "South", "West" }, book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
		var north = (Excel._Worksheet)book.Worksheets["North"];
		// Value2 of a block is a two-dimensional array; Cast reads it row by row, so this is the
		// header, then North's two rows.
		Assert.Equal(new object[] { "Region", "Item", "Qty", "North", "pen", 2.0, "North", "cap", 3.0 }, ((object[,])north.Range["A1:C3"].Value2).Cast<object>());
		// A4 is empty, so North holds only its two rows.
		Assert.Null(north.Range["A4"].Value2);
		Assert.Equal("ink", ((Excel._Worksheet)book.Worksheets["South"]).Range["B2"].Value2);
		Assert.Equal(3, process.ActionResult.SheetsCount);
		// RowsCount counts the four data rows; the header is not counted.
		Assert.Equal(4, process.ActionResult.RowsCount);
		// No workbook is made when splitting into the current workbook.
		Assert.Equal(0, process.ActionResult.WorkBookCount);
		// The source table is left in place.
		Assert.Equal("North", ws.Range["A2"].Value2);
	}

	[Fact]
	public void SplitTableEveryRowsMakesNumberedWorkbooksInTheFolder()
	{
		Excel._Worksheet ws = NewSheet(Orders);
		// No key columns are given; the next line turns off splitting by key, so the empty list is
		// not refused as it is in the last Split Table test.
		ActionProcess process = SplitProcess(ws, "A1:C5");
		process.Options.ByKeyColumns = false;
		process.Options.RowsPerSegment = 3;
		process.SourceSSR.SplitTo = ResultMode.MultipleWorkbooks;
		process.SourceSSR.NameNewWorksheet = NameNewWorksheetWith.Numbers;
		process.SourceSSR.AddBeginName = true;
		process.SourceSSR.StringBeginName = "Part ";
		// A new folder with a unique name, so only this run's files are counted.
		string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "splittable-" + Guid.NewGuid().ToString("N"))).FullName;
		process.SourceSSR.FolderToSave = folder;
		process.Run(null);
		// Four data rows at three per part give two parts (3 rows and 1), named by number after
		// the "Part " prefix; sorted because GetFiles returns no set order.
		Assert.Equal(new[] { "Part 1.xlsx", "Part 2.xlsx" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
		Assert.Equal(2, process.ActionResult.WorkBookCount);
		// Only checks that the final message contains the workbook count.
		Assert.Contains("2", process.GetFinalMessage());
		Directory.Delete(folder, true);
	}

	// The parts the rows go into: every N rows; by key (cut to the first characters, trimmed when names are key values);
	// every N rows of the rows grouped by key, a key's rows kept together when asked.
	[Theory]
	[InlineData(false, 2, 0, false, 0, "1,2|3,4|5")]
	[InlineData(true, 0, 0, false, 0, "1,3|2|4|5")]
	[InlineData(true, 0, 0, false, 1, "1,3,5|2|4")]
	[InlineData(true, 0, 2, false, 0, "1,3|2,4|5")]
	[InlineData(true, 0, 1, false, 1, "1|3|5|2|4")]
	[InlineData(true, 0, 1, true, 1, "1,3,5|2|4")]
	public void SplitTablePartsFollowTheOptions(bool byKey, int rowsPerPart, int keyRowsPerPart, bool dontBreak, int characters, string expected)
	{
		// Under the header, rows 1 to 5 hold "ab", "c", "ab ", "d", "ax". With trimming, "ab" and
		// "ab " are one key (rows 1,3); cut to one character, "ab", "ab " and "ax" become "a"
		// (rows 1,3,5). Grouped, then two rows per part: 1,3|2,4|5. Grouped by "a", one row per
		// part: 1|3|5|2|4, unless a key's rows are kept together: 1,3,5|2|4.
		object[,] values = { { "Key" }, { "ab" }, { "c" }, { "ab " }, { "d" }, { "ax" } };
		// TrimSpaces is on, which makes "ab " equal "ab".
		var process = new ActionProcess(new AppOptions { ByKeyColumns = byKey, RowsPerSegment = rowsPerPart, KeyRowsPerSegment = keyRowsPerPart, DoNotBreakKeyValues = dontBreak, TrimSpaces = true });
		process.SourceSSR.KeyColumns.Add(new ColumnData { Index = 1 });
		process.SourceSSR.CountIndexCharacters.Add(characters);
		// The parts number the rows under the header from 1 and keep them in the groups shown in
		// the cases above.
		var parts = process.GetParts(values, 1);
		Assert.Equal(expected, string.Join("|", parts.Select(p => string.Join(",", p.Value))));
	}

	/// <summary>
	/// "/" and ":" are not allowed in Excel sheet names and are dropped; an empty key falls back to
	/// the part's number.
	/// </summary>
	[Theory]
	[InlineData(NameNewWorksheetWith.KeyValues, "a/b:c", 2, "abc")]
	[InlineData(NameNewWorksheetWith.Numbers, "North", 2, "2")]
	[InlineData(NameNewWorksheetWith.KeyValues, "", 3, "3")]
	public void SplitTableNamesThePartsWithoutForbiddenCharacters(NameNewWorksheetWith naming, string key, int number, string expected)
	{
		var process = new ActionProcess(new AppOptions());
		process.SourceSSR.NameNewWorksheet = naming;
		Assert.Equal(expected, process.GetPartName(key, number));
		process.SourceSSR.AddEndName = true;
		process.SourceSSR.StringEndName = new string('x', 40);
		// A 40-character suffix makes the name too long, and it is cut to 31 characters, Excel's
		// limit for sheet names.
		Assert.Equal(31, process.GetPartName(key, number).Length);
	}

	[Fact]
	public void SplitTableRunsASavedScenarioOnTheCurrentSheet()
	{
		Excel._Worksheet ws = NewSheet(Orders);
		// A unique name so that selecting by name below finds only this scenario among all saved
		// ones.
		var saved = new SplitTableScenario { Name = "Regions " + Guid.NewGuid().ToString("N") };
		saved.Table.Sheet.HeaderRowsCount = 1;
		saved.KeyColumns.Add(new SettingsColumn { Name = "Region" });
		saved.Options.SplitByKeyColumns = true;
		saved.Options.NewNameWithKeyValues = true;
		saved.Options.CopyHeader = true;
		saved.SaveToJson();
		// The range given is one cell, yet the whole table is split below, so the scenario's
		// header row and Region key drive the run.
		ActionProcess process = SplitProcess(ws, "A1:A1");
		process.WizardScenario = (SplitTableScenario)new SplitTableScenario().LoadAllJsonFiles().Single(s => s.Name == saved.Name);
		process.WizardScenario.UseCurrentWorkbook = true;
		// The scenario is deleted before the run, which still succeeds from the copy already
		// loaded.
		saved.Delete();
		process.Run(null);
		var book = (Excel.Workbook)ws.Parent;
		Assert.Equal(new[] { "Sheet1", "North", "South", "West" }, book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
		Assert.Equal("cap", ((Excel._Worksheet)book.Worksheets["North"]).Range["B3"].Value2);
	}

	// The wizard page by page behind the licence check, as Execute shows it: the table typed in, "My table has headers" ticked,
	// unticked and ticked again, Next without a key column (a warning, the page stays), the Region column, the current workbook,
	// Back from the next page and Next again, "Copy header" ticked with the header row; Finish, then its ActionProcess.Run in the
	// progress window: one sheet per region, each with the header.
	[Fact]
	public void SplitTableWizardSplitsATableWithHeadersByItsKeyColumn()
	{
		Excel._Worksheet ws = NewSheet(Orders);
		adxExcelUtils.Initialize((Excel.Application)ws.Application, null, null);
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		// Declared before the steps because their lambdas read walk.Shown; it is set before the
		// dialog shows them.
		Tests.WizardWalk walk = null;
		using (var info = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
		using (var wizard = new swwWizard(info))
		{
			// Reads a private field as dynamic, so its properties can be set without casts.
			Func<string, dynamic> field = name => typeof(swwWizard).GetField(name, flags).GetValue(wizard);
			// Next behind the licence check (which leaves the button disabled at the start); true when the page changed.
			Func<bool> next = () => { var page = wizard.tabControl.ActiveTab; typeof(swwWizard).GetMethod("onButtonNext_Click", flags).Invoke(wizard, new object[] { null, EventArgs.Empty }); return wizard.tabControl.ActiveTab != page; };
			var steps = new Func<bool>[] {
				() => { field("textBoxRange").Text = "A1:C5"; field("radioByKeyColumns").Checked = true; return next(); },
				() => { field("checkBoxHasHeader").Checked = true; field("checkBoxHasHeader").Checked = false; field("checkBoxHasHeader").Checked = true; return !next() && walk.Shown.Contains(ObroVik.AddIns.xlSplitTableWizard.Localization.messages.msgWarningNoKeyColumnsSelect); },
				() =>
				{
					foreach (ObroVik.AddIns.AdxControls.TableNode node in field("table").Nodes)
						node.Checked = ((ColumnData)node.Tag).Name == "Region";
					return next();
				},
				() => { field("radioCurrentWB").Checked = true; return next(); },
				// Back to the action page, whose step the step marks show, and on again.
				() => { typeof(swwWizard).GetMethod("onButtonBack_Click", flags).Invoke(wizard, new object[] { null, EventArgs.Empty }); Assert.Equal(wizard.tabControl.ActiveTabIndex, (int)field("stepsPainter").LineStep); return next(); },
				() =>
				{
					// Copy header is found ticked, with the header as the first row of A1:C5.
					Assert.True(field("chechBoxActionCopyHeader").Checked);
					Assert.Equal("A1:C1", field("textBoxActionHeader").Text);
					// Finish closes the dialog with OK, which the assert below checks.
					field("buttonFinish").PerformClick();
					return true;
				},
			};
			using (walk = new Tests.WizardWalk(wizard, steps))
			{
				// On failure, the messages the walk saw are shown.
				Assert.True(wizard.ShowDialogEx(IntPtr.Zero, true) == DialogResult.OK, walk.Shown);
				// Runs the wizard's process in the progress window, as the action does after
				// Finish.
				ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(wizard.ActionProcess.Run, true, null, ObroVik.AddIns.xlSplitTableWizard.Localization.strings.ProductNameShort);
			}
		}
		var book = (Excel.Workbook)ws.Parent;
		Assert.Equal(new[] { "Sheet1", "North", "South", "West" }, book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
		Assert.Equal(new object[] { "Region", "Item", "Qty", "North", "pen", 2.0, "North", "cap", 3.0 }, ((object[,])((Excel._Worksheet)book.Worksheets["North"]).Range["A1:C3"].Value2).Cast<object>());
		Assert.Equal(new object[] { "Region", "Item", "Qty", "West", "pad", 4.0 }, ((object[,])((Excel._Worksheet)book.Worksheets["West"]).Range["A1:C2"].Value2).Cast<object>());
		// The walk saw exactly one message, the missing-key warning, each message ending with "|".
		Assert.Equal(ObroVik.AddIns.xlSplitTableWizard.Localization.messages.msgWarningNoKeyColumnsSelect + "|", walk.Shown);
	}

	// A scenario that split by key columns, changed to every N rows and saved again: the saved scenario splits every N rows
	// (the table's five rows, no header row being kept, into three sheets).
	[Fact]
	public void SplitTableScenarioSavedAfterSwitchingToEveryNRowsSplitsEveryNRows()
	{
		Excel._Worksheet ws = NewSheet(Orders);
		adxExcelUtils.Initialize((Excel.Application)ws.Application, null, null);
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		string name = "Every two " + Guid.NewGuid().ToString("N");
		using (var info = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
		using (var wizard = new swwWizard(info))
		{
			((Control)typeof(swwWizard).GetField("textBoxRange", flags).GetValue(wizard)).Text = "A1:C5";
			// The scenario starts out split by key columns; the wizard's options then switch to
			// every two rows.
			wizard.ActionProcess.WizardScenario.Options.SplitByKeyColumns = true;
			wizard.Options.ByKeyColumns = false;
			wizard.Options.RowsPerSegment = 2;
			// Copies the wizard's state into its scenario (a private method, called by reflection)
			// before saving.
			typeof(swwWizard).GetMethod("FillWizardScenario", flags).Invoke(wizard, null);
			wizard.ActionProcess.SaveWizardScenarioSettings(name);
		}
		var saved = (SplitTableScenario)new SplitTableScenario().LoadAllJsonFiles().Single(s => s.Name == name);
		ActionProcess process = SplitProcess(ws, "A1:A1");
		process.WizardScenario = saved;
		process.WizardScenario.UseCurrentWorkbook = true;
		// The finally deletes the saved scenario even if the run throws.
		try { process.Run(null); }
		finally { saved.Delete(); }
		var book = (Excel.Workbook)ws.Parent;
		Assert.Equal(new[] { "Sheet1", "1", "2", "3" }, book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
		// With no header row kept, the five rows go two by two: Region and North, South and North,
		// then West alone on sheet "3".
		Assert.Equal("West", ((Excel._Worksheet)book.Worksheets["3"]).Range["A1"].Value2);
	}

	[Fact]
	public void SplitTableWithoutKeyColumnsIsRefusedAndAddsNoSheet()
	{
		Excel._Worksheet ws = NewSheet(Orders);
		ActionProcess process = SplitProcess(ws, "A1:C5");
		// Splitting by key with no key column is refused with a warning.
		var warning = Assert.Throws<EAdxExcelAddinWarning>(() => process.Run(null));
		Assert.Equal(ObroVik.AddIns.xlSplitTableWizard.Localization.messages.msgWarningNoKeyColumnsSelect, warning.Message);
		// The refusal comes before any sheet is added.
		Assert.Equal(1, ((Excel.Workbook)ws.Parent).Worksheets.Count);
	}
}

// Extract Data: nothing in the suite starts it (no manager, no button); its wizard's Finish hands on to DoList2Cards.Execute
// on the selection's visible cells, with the header rows and the columns its pages chose.
public class ExtractDataTests
{
	/// <summary>
	/// Builds the Extract Data action as its wizard hands it on, with one header row and a progress
	/// step that does nothing.
	/// </summary>
	private static DoList2Cards Cards(Excel._Worksheet ws, string address)
	{
		adxExcelUtils.Initialize((Excel.Application)ws.Application, null, null);
		var cards = new DoList2Cards { ProgressBarStepProc = () => { } };
		// Only the visible cells are the source, which is how a hidden column stays out of the
		// cards.
		cards.rangeSource = ws.Range[address].SpecialCells(Excel.XlCellType.xlCellTypeVisible);
		cards.inHeaderRows = 1;
		cards.InitColumnsList();
		return cards;
	}

	/// <summary>
	/// Reads a block into a flat array, row by row.
	/// </summary>
	private static object[] Values(Excel._Worksheet ws, string address) { return ((object[,])ws.Range[address].Value2).Cast<object>().ToArray(); }

	[Fact]
	public void ExtractDataGroupsTheRowsOfEachKeyIntoCardsOnASheetWithoutHiddenColumns()
	{
		Excel._Application app = new Excel.Application();
		Excel._Worksheet ws = (Excel._Worksheet)app.Workbooks.Add(Type.Missing).ActiveSheet;
		ws.Range["A1:D4"].Value2 = new object[,] { { "Region", "Note", "Item", "Qty" }, { "North", "x", "pen", 2.0 }, { "South", "y", "ink", 1.0 }, { "North", "z", "cap", 3.0 } };
		// Column B (Note) is hidden and must not appear on any card.
		ws.Range["B1"].EntireColumn.Hidden = true;
		DoList2Cards cards = Cards(ws, "A1:D4");
		cards.boToSameWorkbook = true;
		bool largeSheetCount;
		cards.Execute(out largeSheetCount);
		var book = (Excel.Workbook)ws.Parent;
		Assert.Equal(new[] { "Sheet1", "North", "South" }, book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
		// Each card is transposed: field names down column A, each North row's values in a further
		// column, so row 1 reads Region, North, North.
		Assert.Equal(new object[] { "Region", "North", "North", "Item", "pen", "cap", "Qty", 2.0, 3.0 }, Values((Excel._Worksheet)book.Worksheets["North"], "A1:C3"));
		Assert.Equal(new object[] { "Region", "South", "Item", "ink", "Qty", 1.0 }, Values((Excel._Worksheet)book.Worksheets["South"], "A1:B3"));
		Assert.False(largeSheetCount);
	}

	[Fact]
	public void ExtractDataPutsUngroupedCardsBelowEachOtherInANewWorkbookAndABlankKeyOnSheetEmpty()
	{
		var excel = ObroVikHost.Program.CreateExcel("");
		var module = new _TalraRen.AddinModule();
		module.ConnectToHost(excel);
		var ws = (Excel._Worksheet)excel.ActiveSheet;
		ws.Range["A1:B3"].Value2 = new object[,] { { "Key", "Val" }, { "a", 1.0 }, { null, 2.0 } };
		DoList2Cards cards = Cards(ws, "A1:B3");
		cards.boGroup = false;
		cards.boToMultipleSheets = false;
		bool largeSheetCount;
		cards.Execute(out largeSheetCount);
		var sheet = (Excel._Worksheet)excel.ActiveWorkbook.Worksheets[1];
		Assert.NotSame(ws.Parent, excel.ActiveWorkbook);
		Assert.Equal("Extracted Rows", sheet.Name);
		// Ungrouped cards are stacked with one blank row between them: Key/a, Val/1, blank, then
		// Key with a blank value, Val/2.
		Assert.Equal(new object[] { "Key", "a", "Val", 1.0, null, null, "Key", null, "Val", 2.0 }, Values(sheet, "A1:B5"));
		// A fresh action with its default grouping puts each key on its own sheet; the blank key
		// goes to the sheet "Empty".
		cards = Cards(ws, "A1:B3");
		cards.Execute(out largeSheetCount);
		Assert.Equal(new[] { "Empty", "a" }, excel.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
	}
}
