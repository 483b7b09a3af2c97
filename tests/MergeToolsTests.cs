using System;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.xlMergeCellsWizard;
using ObroVik.AddIns.xlMergeCellsWizard.Managers;
using ObroVik.AddIns.xlMergeCellsWizard.Utils;
using Xunit;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using CombineConsts = ObroVik.AddIns.XLCombineRows.Consts;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.XLCombineRows.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using MT = ObroVik.AddIns.XLMergeTables;
using MM = ObroVik.AddIns.MultiMergeTables;

public class MergeToolsTests
{
	private static Excel._Worksheet NewSheet(object[,] values, string address)
	{
		Excel._Application app = new Excel.Application();
		Excel._Worksheet ws = (Excel._Worksheet)app.Workbooks.Add(Type.Missing).ActiveSheet;
		ws.Range[address].Value2 = values;
		return ws;
	}

	[Fact]
	public void MergeCellsJoinsEachRowIntoItsFirstCell()
	{
		Excel._Worksheet ws = NewSheet(new object[,] { { "Anna", "Lee", 7 }, { "Bob", null, "Ray" } }, "A1:C2");
		using (var form = new mainForm(mcwFormType.ColumnsIntoOne))
			Assert.Equal(2, form.Apply(ws.Range["A1:C2"]));
		Assert.Equal("Anna Lee 7", ws.Range["A1"].Value2);
		Assert.Equal("Bob Ray", ws.Range["A2"].Value2);
		Assert.Null(ws.Range["B1"].Value2);
		Assert.Null(ws.Range["C2"].Value2);
	}

	[Fact]
	public void RowsIntoOneLeavesHiddenRowsAndMergesTheColumn()
	{
		Excel._Worksheet ws = NewSheet(new object[,] { { "a", "x" }, { "b", "y" }, { "c", "z" } }, "A1:B3");
		ws.Range["A2"].EntireRow.Hidden = true;
		var options = new MergeOptions { What = mcwFormType.RowsIntoOne, Separator = ",", MergeAreas = true };
		Assert.Equal(2, MergeManager.Merge(ws.Range["A1:B3"], options));
		Assert.Equal("a,c", ws.Range["A1"].Value2);
		Assert.Equal("x,z", ws.Range["B1"].Value2);
		Assert.Equal("b", ws.Range["A2"].Value2);
		Assert.True((bool)ws.Range["A1:A3"].MergeCells);
	}

	[Fact]
	public void CellsIntoOneKeepsEmptyCellsWhenAsked()
	{
		Excel._Worksheet ws = NewSheet(new object[,] { { "1", null }, { "3", "4" } }, "B2:C3");
		var options = new MergeOptions { What = mcwFormType.CellsIntoOne, Separator = ";", SkipEmpty = false, ClearContents = false };
		Assert.Equal(1, MergeManager.Merge(ws.Range["B2:C3"], options));
		Assert.Equal("1;;3;4", ws.Range["B2"].Value2);
		Assert.Equal("4", Convert.ToString(ws.Range["C3"].Value2));
	}

	[Fact]
	public void EmptySelectionIsRefusedWithAWarning()
	{
		Excel._Worksheet ws = NewSheet(new object[,] { { "keep" } }, "A1");
		bool warned = false;
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
				if (!(f is mainForm)) { warned = true; timer.Stop(); f.Close(); }
		};
		timer.Start();
		using (var form = new mainForm(mcwFormType.MergeCells))
			Assert.Equal(-1, form.Apply(ws.Range["C3:D5"]));
		timer.Dispose();
		Assert.True(warned);
		Assert.Equal("keep", ws.Range["A1"].Value2);
	}

	// Combine Rows: the process the wizard's last step runs, on the range its range item holds (with a header row).
	private static ActionProcess CombineProcess(Excel._Worksheet ws, string address)
	{
		adxExcelUtils.Initialize((Excel.Application)ws.Application, null, null);
		var item = new SelectRangeControllerItem { HeaderEditor = new CheckBox { Checked = true } };
		item.SetRange(ws.Range[address], false);
		var process = new ActionProcess(new AppOptions()) { SourceItem = item };
		process.RangeColumns = item.GetColumnsData();
		process.Options.CaseSensitiveKey = false;
		process.Options.KeepRows = KeepRowsMode.KeepFirstRowsData;
		process.KeyColumns.Add(process.RangeColumns[0]);
		return process;
	}

	[Fact]
	public void CombineRowsJoinsTheRowsOfEachKey()
	{
		Excel._Worksheet ws = NewSheet(new object[,] { { "Name", "Item", "Qty" }, { "Ann", "pen", 2 }, { "Bob", "ink", 1 }, { "ann", "cap", 3 }, { "Cid", "pad", 4 } }, "A1:C5");
		ActionProcess process = CombineProcess(ws, "A1:C5");
		process.CombinedColumns.Add(new CombinedColumnsItem(process.RangeColumns[1], CombineConsts.ValueDelimiters[1]));
		process.CombinedColumns.Add(new CombinedColumnsItem(process.RangeColumns[2], CombineConsts.ValueDelimiters.First(d => d.Function == AggregateFunction.SUM)));
		Assert.Equal(DialogResult.OK, process.Run());
		Assert.Equal("Ann", ws.Range["A2"].Value2);
		Assert.Equal("pen,cap", ws.Range["B2"].Value2);
		Assert.Equal(5.0, Convert.ToDouble(ws.Range["C2"].Value2));
		Assert.Equal("Bob", ws.Range["A3"].Value2);
		Assert.Equal("Cid", ws.Range["A4"].Value2);
		Assert.Null(ws.Range["A5"].Value2);
		Assert.Equal(1, process.Result.CombinedDuplicateGroupsCount);
		Assert.Equal(2, process.Result.UniqueRowsCount);
	}

	[Fact]
	public void CombineRowsMatchesCaseWhenAskedAndKeepsTheLastRow()
	{
		Excel._Worksheet ws = NewSheet(new object[,] { { "Key", "Note", "Tag" }, { "a", "x", "t1" }, { "A", "y", "t2" }, { "a", "x", "t3" } }, "A1:C4");
		ActionProcess process = CombineProcess(ws, "A1:C4");
		process.Options.CaseSensitiveKey = true;
		process.Options.KeepRows = KeepRowsMode.KeepLastRowsData;
		process.Options.MergeUniqueValues = true;
		process.CombinedColumns.Add(new CombinedColumnsItem(process.RangeColumns[1], CombineConsts.ValueDelimiters[0]));
		process.Run();
		Assert.Equal("x", ws.Range["B2"].Value2);
		Assert.Equal("t3", ws.Range["C2"].Value2);
		Assert.Equal("A", ws.Range["A3"].Value2);
		Assert.Null(ws.Range["A4"].Value2);
	}

	[Fact]
	public void CombineRowsWithoutKeyColumnsIsRefused()
	{
		Excel._Worksheet ws = NewSheet(new object[,] { { "Key", "Note" }, { "a", "x" }, { "a", "y" } }, "A1:B3");
		ActionProcess process = CombineProcess(ws, "A1:B3");
		process.KeyColumns.Clear();
		Assert.Throws<EAdxExcelAddinWarning>(() => process.Run());
		Assert.Equal("y", ws.Range["B3"].Value2);
	}

	// Combine Rows' settings helper: saving without overwrite onto a file already there fails and leaves that file as it was.
	[Fact]
	public void CombineRowsSaveWithoutOverwriteKeepsAnExistingFile()
	{
		string path = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllText(path, "kept");
		Assert.Throws<System.IO.IOException>(() => ReadWriteSerializeHelper.SaveToFile(path, false, new System.Collections.Generic.List<string> { "new" }));
		Assert.Equal("kept", System.IO.File.ReadAllText(path));
	}
	// Merge Tables: the process the wizard's finish step runs (behind the licence check), with the tables and column
	// choices its range items and steps hand on: key columns matched, update columns ticked, add columns ticked.
	private static MT.ActionProcess MergeTablesProcess(Excel._Worksheet master, string masterAddress, Excel._Worksheet lookup, string lookupAddress)
	{
		adxExcelUtils.Initialize((Excel.Application)master.Application, null, null);
		MT.ActionProcess ap = MT.ActionProcess.Instance;
		ap.ExcelApp = master.Application;
		ap.Dispose();
		ap.Initialize();
		var masterItem = new SelectRangeControllerItem { HeaderEditor = new CheckBox { Checked = true } };
		masterItem.SetRange(master.Range[masterAddress], false);
		ap.InitializeMasterTable(masterItem);
		var lookupItem = new SelectRangeControllerItem { HeaderEditor = new CheckBox { Checked = true } };
		ap.SetLookupTable(ap.GetSheetInfo((Excel.Worksheet)lookup), lookupItem);
		lookupItem.SetRange(lookup.Range[lookupAddress], false);
		foreach (var t in new[] { Tuple.Create(ap.MasterTable, masterItem), Tuple.Create(ap.LookupTable, lookupItem) })
		{
			t.Item1.Selection = t.Item2.GetRange();
			t.Item1.UpdateHeaderParams(t.Item2);
			t.Item1.HeaderData = t.Item2.GetColumnsData();
			t.Item1.FillColumns(false);
		}
		ap.MergeSettings.UpdateMatchItems();
		return ap;
	}

	private static void Tick(MT.MergeSettingsItems items, params string[] names)
	{
		foreach (MT.MergeSettingsItem item in items)
			if (names.Contains((item.Master ?? item.PreLookup).Name))
			{
				if (item is MT.AppendSettingsItem) item.SetMaster(item.PreLookup);
				else item.SetLookup(item.PreLookup.Name);
			}
	}

	private static (Excel._Worksheet, Excel._Worksheet) MergeTablesBook()
	{
		Excel._Worksheet master = NewSheet(new object[,] { { "ID", "Name", "Price" }, { "a1", "pen", null }, { "B2 ", "ink", 5 }, { "c3", "pad", 9 } }, "A1:C4");
		var lookup = (Excel._Worksheet)master.Parent.Worksheets.Add(Type.Missing, master, Type.Missing, Type.Missing);
		lookup.Range["A1:C4"].Value2 = new object[,] { { "ID", "Price", "Stock" }, { "b2", 7, "yes" }, { "A1", 3, "no" }, { "z9", 1, "yes" } };
		return (master, lookup);
	}

	[Fact]
	public void MergeTablesUpdatesAndAddsColumnsByTheKeyColumn()
	{
		var (master, lookup) = MergeTablesBook();
		MT.ActionProcess ap = MergeTablesProcess(master, "A1:C4", lookup, "A1:C4");
		Tick(ap.MergeSettings.MatchingItems, "ID");
		Tick(ap.MergeSettings.UpdatingItems, "Price");
		Tick(ap.MergeSettings.AddItems, "Stock");
		ap.Run(new ObroVik.AddIns.Templates.ProgressValueArgs());
		Assert.False(ap.IsError());
		// Keys match without case and surrounding blanks; a row with no match (c3) keeps its values.
		Assert.Equal(3.0, Convert.ToDouble(master.Range["C2"].Value2));
		Assert.Equal(7.0, Convert.ToDouble(master.Range["C3"].Value2));
		Assert.Equal(9.0, Convert.ToDouble(master.Range["C4"].Value2));
		Assert.Equal("Stock", master.Range["D1"].Value2);
		Assert.Equal("no", master.Range["D2"].Value2);
		Assert.Equal("yes", master.Range["D3"].Value2);
		Assert.Null(master.Range["D4"].Value2);
		Assert.Equal("pen", master.Range["B2"].Value2);
	}

	[Theory]
	[InlineData(false, false, true, 3.0, 7.0, "z9")]	// keys match without case; the lookup row no key matched is added at the end
	[InlineData(true, false, true, null, 5.0, "b2")]	// case-sensitive keys: "a1"/"A1" and "B2 "/"b2" differ, so both lookup rows are new
	[InlineData(false, true, true, 3.0, 5.0, "z9")]	// only empty cells are updated: the 5 stays
	[InlineData(false, false, false, 3.0, 7.0, null)]	// no rows added
	public void MergeTablesOptions(bool caseSensitive, bool onlyEmptyCells, bool addNewRows, double? c2, double? c3, string a5)
	{
		var o = MT.Options.Instance;
		bool[] saved = { o.CaseSensitiveMatch, o.UpdateOnlyEmptyCells, o.AddNewRowsToTheEnd };
		o.CaseSensitiveMatch = caseSensitive; o.UpdateOnlyEmptyCells = onlyEmptyCells; o.AddNewRowsToTheEnd = addNewRows;
		try
		{
			var (master, lookup) = MergeTablesBook();
			MT.ActionProcess ap = MergeTablesProcess(master, "A1:C4", lookup, "A1:C4");
			Tick(ap.MergeSettings.MatchingItems, "ID");
			Tick(ap.MergeSettings.UpdatingItems, "Price");
			ap.Run(new ObroVik.AddIns.Templates.ProgressValueArgs());
			Assert.Equal(c2, (double?)master.Range["C2"].Value2);
			Assert.Equal(c3, (double?)master.Range["C3"].Value2);
			Assert.Equal(a5, master.Range["A5"].Value2);
		}
		finally
		{
			o.CaseSensitiveMatch = saved[0]; o.UpdateOnlyEmptyCells = saved[1]; o.AddNewRowsToTheEnd = saved[2];
		}
	}

	// A lookup cell holding an error (#N/A, #DIV/0!) reaches the main table as that same error: in an updated cell and in an added row.
	[Fact]
	public void MergeTablesKeepsTheKindOfAnErrorItCopies()
	{
		var (master, lookup) = MergeTablesBook();
		lookup.Range["B2"].Value2 = "=NA()";
		lookup.Range["B4"].Value2 = "=1/0";
		MT.ActionProcess ap = MergeTablesProcess(master, "A1:C4", lookup, "A1:C4");
		Tick(ap.MergeSettings.MatchingItems, "ID");
		Tick(ap.MergeSettings.UpdatingItems, "Price");
		ap.Run(new ObroVik.AddIns.Templates.ProgressValueArgs());
		Assert.False(ap.IsError());
		Assert.Equal(-2146826246, Assert.IsType<System.Runtime.InteropServices.ErrorWrapper>(master.Range["C3"].Value2).ErrorCode);
		Assert.Equal("z9", master.Range["A5"].Value2);
		Assert.Equal(-2146826281, Assert.IsType<System.Runtime.InteropServices.ErrorWrapper>(master.Range["C5"].Value2).ErrorCode);
	}

	[Fact]
	public void MergeTablesWizardStaysOnItsFirstStepWithoutAMainTable()
	{
		Excel._Worksheet ws = NewSheet(new object[,] { { "ID" } }, "A1");
		adxExcelUtils.Initialize((Excel.Application)ws.Application, null, null);
		MT.ActionProcess.Instance.ExcelApp = ws.Application;
		MT.ActionProcess.Instance.Dispose();
		using (var wizard = new MT.MtwWizard(null))
		{
			typeof(MT.MtwWizard).GetMethod("onButtonNext_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
			Assert.Equal(1, wizard.ActiveTab.ID);
		}
	}

	// The wizard's steps: with a main table Next moves on to the lookup table's step, Back returns to the first.
	[Fact]
	public void MergeTablesWizardStepsForwardAndBack()
	{
		var (master, lookup) = MergeTablesBook();
		MergeTablesProcess(master, "A1:C4", lookup, "A1:C4");
		using (var wizard = new MT.MtwWizard(null))
		{
			wizard.selectRangeControllerItemMaster.SetRange(master.Range["A1:C4"], false);
			foreach (var (step, id) in new[] { ("onButtonNext_Click", 2), ("onButtonBack_Click", 1) })
			{
				typeof(MT.MtwWizard).GetMethod(step, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
				Assert.Equal(id, wizard.ActiveTab.ID);
			}
			// The range dialog asked for without a table: the range picked in it goes to the lookup range box.
			using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (var box in Application.OpenForms.OfType<Excel.StandIn.InputBoxForm>().ToArray())
					{
						box.Field.Text = "A2:B3";
						box.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				MT.ActionProcess.Instance.SelectRange(null, "", IntPtr.Zero);
			}
			Assert.Equal("A2:B3", wizard.selectRangeControllerItemLookup.Text);
		}
	}

	// The wizard as its button opens it behind the licence check (Execute), walked as a user: the table around the selection, the
	// lookup table it proposes on the other sheet, Next without a key column (a warning, the step stays), key ID (both tables with
	// headers), Price updated, Stock added, no backup; Finish merges (unmatched row z9 added, status column) and reports the counts.
	[Fact]
	public void MergeTablesWizardWalksToTheMergedTableAndItsReport()
	{
		var (master, lookup) = MergeTablesBook();
		adxExcelUtils.Initialize((Excel.Application)master.Application, null, null);
		MT.ActionProcess ap = MT.ActionProcess.Instance;
		ap.ExcelApp = master.Application;
		ap.Dispose();
		master.Range["A1"].Select();
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		Tests.WizardWalk walk = null;
		using (var wizard = new MT.MtwWizard(null))
		{
			// Next on the given step; true when the wizard moved on.
			Func<int, bool> next = id => { wizard.buttonNext.PerformClick(); return wizard.ActiveTab.ID != id; };
			Func<string, CheckedListBox> list = name => (CheckedListBox)wizard.ActiveTab.GetType().GetField(name, flags).GetValue(wizard.ActiveTab);
			Action<CheckedListBox, Predicate<MT.MergeSettingsItem>> tick = (box, which) => box.SetItemChecked(box.Items.Cast<MT.MergeSettingsItem>().ToList().FindIndex(which), true);
			var steps = new Func<bool>[] {
				() => wizard.selectRangeControllerItemMaster.Text == "A1:C4" && ap.MasterTable?.Selection != null && next(1),
				() => wizard.selectRangeControllerItemLookup.Text == "A1:C4" && ap.LookupTable?.Selection != null && next(2),
				() => !next(3) && walk.Shown.Contains(MT.Localization.messages.msgNoMatchFieldsSelected),
				() =>
				{
					Assert.True(wizard.GetKeyColumnsTab().checkBoxMasterHeader.Checked && wizard.GetKeyColumnsTab().checkBoxLookupHeader.Checked);
					tick(list("listColumns"), i => i.Master.Name == "ID");
					return next(3);
				},
				() =>
				{
					// The step fills its table once shown.
					var table = (ObroVik.AddIns.AdxControls.Table)wizard.ActiveTab.GetType().GetField("table", flags).GetValue(wizard.ActiveTab);
					var price = table.Nodes.Cast<ObroVik.AddIns.AdxControls.TableNode>().FirstOrDefault(n => ((MT.MergeSettingsItem)n.Tag).Master.Name == "Price");
					return price != null && (price.Checked = true) && next(4);
				},
				() => { tick(list("listColumns"), i => i.PreLookup.Name == "Stock"); return next(5); },
				() =>
				{
					wizard.ActiveTab.Controls.OfType<CheckBox>().First(c => c.Text == ObroVik.AddIns.Templates.Localization.ui.CheckBoxBackup).Checked = false;
					return next(6);
				},
			};
			using (walk = new Tests.WizardWalk(wizard, steps))
			{
				Assert.True(wizard.Execute(IntPtr.Zero) == DialogResult.OK, walk.Shown);
				for (int i = 0; i < 100 && !walk.Shown.Contains("processed"); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
			}
		}
		MT.Options.Instance.BackupChecked = true;
		Assert.Equal(MT.Localization.messages.msgNoMatchFieldsSelected + "|2 of 3 rows processed.\n1 column is updated.\n2 new columns are added.\n1 new row is added.|", walk.Shown);
		Assert.Equal(new object[] { "ID", "Name", "Price", "Stock", "a1", "pen", 3.0, "no", "B2 ", "ink", 7.0, "yes", "c3", "pad", 9.0, null, "z9", null, 1.0, "yes" },
			((object[,])master.Range["A1:D5"].Value2).Cast<object>());
	}

	// Multiple merge: the scenario the wizard's steps build (main table, lookup tables, key and update columns by name),
	// run by the process its finish step hands on to.
	private static MM.ActionProcess MultiMergeProcess(Excel._Worksheet main, params Excel._Worksheet[] lookups)
	{
		adxExcelUtils.Initialize((Excel.Application)main.Application, null, null);
		MM.ActionProcess ap = MM.ActionProcess.Instance;
		ap.ExcelApp = main.Application;
		ap.Initialize();
		var s = new MM.Scenario { ScenarioType = MM.ScenarioType.MergeMasterFromMultipleLookupTables, UseCurrentWorkbook = true, Name = "try" };
		var item = new SelectRangeControllerItem { HeaderEditor = new CheckBox { Checked = true } };
		item.SetRange(main.UsedRange, false);
		// The main table step: the table and its columns.
		ap.InitializeMasterTable(item);
		ap.MasterTables[0].updateHeaderParams(item.SelectedRange, item.SelectOptions);
		s.AddMaster(item.SelectedRange);
		foreach (Excel._Worksheet sheet in lookups)
		{
			item.SetRange(sheet.UsedRange, false);
			s.AddLookup(item.SelectedRange);
		}
		s.MatchingColumns.Add(new MM.MatchingColumn { MainTableColumn = new MM.Column { Name = "ID" }, LookupTableColumn = new MM.Column { Name = "ID" } });
		s.UpdatedColumns.Add(new MM.UpdateColumn { MainTableColumn = new MM.Column { Name = "Price" }, LookupTableColumn = new MM.Column { Name = "Price" } });
		ap.WizardScenario = s;
		// The wizard works on the active workbook with the main table's sheet active.
		main.Activate();
		ap.InitializeMasterLookupTables(s);
		return ap;
	}

	// The second lookup table has its columns in another order: they are matched by name.
	// A lookup table without the key column is a mistake the merge reports; it stops there for that main table.
	[Theory]
	[InlineData("ID", 3.0, 7.0)]
	[InlineData("Key", null, null)]
	public void MultiMergeUpdatesTheMainTableFromEachLookupTable(string firstLookupKey, double? b2, double? b3)
	{
		Excel._Worksheet main = NewSheet(new object[,] { { "ID", "Price" }, { "a1", null }, { "b2", null }, { "c3", 9 } }, "A1:B4");
		Excel.Sheets sheets = main.Parent.Worksheets;
		var l1 = (Excel._Worksheet)sheets.Add(Type.Missing, main, Type.Missing, Type.Missing);
		l1.Range["A1:B2"].Value2 = new object[,] { { firstLookupKey, "Price" }, { "A1", 3 } };
		var l2 = (Excel._Worksheet)sheets.Add(Type.Missing, l1, Type.Missing, Type.Missing);
		l2.Range["A1:B2"].Value2 = new object[,] { { "Price", "ID" }, { 7, "b2" } };
		MM.ActionProcess ap = MultiMergeProcess(main, l1, l2);
		ap.Run(new ObroVik.AddIns.Templates.ProgressValueArgs());
		Assert.False(ap.IsError());
		Assert.Equal(b2, (double?)main.Range["B2"].Value2);
		Assert.Equal(b3, (double?)main.Range["B3"].Value2);
		Assert.Equal(9.0, Convert.ToDouble(main.Range["B4"].Value2));
		Assert.Equal(b2 == null ? 1 : 0, ap.Statistic.AllIssues.Count(i => i.Contains("ID")));
	}

	// Several main tables from one lookup table (with two header rows): a main table added on the tables step reads its
	// header rows as the main table does, so its first data row is updated too.
	[Fact]
	public void MultiMergeUpdatesEachMainTableFromOneLookupTable()
	{
		Excel._Worksheet main = NewSheet(new object[,] { { "ID", "Price" }, { "a1", null }, { "b2", null } }, "A1:B3");
		Excel.Sheets sheets = main.Parent.Worksheets;
		var main2 = (Excel._Worksheet)sheets.Add(Type.Missing, main, Type.Missing, Type.Missing);
		main2.Range["A1:B3"].Value2 = new object[,] { { "ID", "Price" }, { "b2", null }, { "a1", null } };
		var lookup = (Excel._Worksheet)sheets.Add(Type.Missing, main2, Type.Missing, Type.Missing);
		lookup.Range["A1:B4"].Value2 = new object[,] { { "ID", "Price" }, { "key", "euro" }, { "A1", 3 }, { "b2", 7 } };
		adxExcelUtils.Initialize((Excel.Application)main.Application, null, null);
		MM.ActionProcess ap = MM.ActionProcess.Instance;
		ap.ExcelApp = main.Application;
		ap.Initialize();
		var s = new MM.Scenario { ScenarioType = MM.ScenarioType.MergeSeveralTablesFromSingleLookupTable, UseCurrentWorkbook = true, Name = "try" };
		var item = new SelectRangeControllerItem { HeaderEditor = new CheckBox { Checked = true } };
		item.SetRange(main.UsedRange, false);
		ap.InitializeMasterTable(item);
		ap.MasterTables[0].updateHeaderParams(item.SelectedRange, item.SelectOptions);
		s.AddMaster(item.SelectedRange);
		item.SetRange(lookup.UsedRange, false);
		item.SelectedRange.HeaderRowsCount = 2;
		s.AddLookup(item.SelectedRange);
		s.AddMasterTable(((Excel._Workbook)main.Parent).FullName, main2.Name);
		s.MatchingColumns.Add(new MM.MatchingColumn { MainTableColumn = new MM.Column { Name = "ID" }, LookupTableColumn = new MM.Column { Name = "ID" } });
		s.UpdatedColumns.Add(new MM.UpdateColumn { MainTableColumn = new MM.Column { Name = "Price" }, LookupTableColumn = new MM.Column { Name = "Price" } });
		ap.WizardScenario = s;
		// The wizard works on the active workbook with the lookup table's sheet active.
		lookup.Activate();
		try
		{
			ap.InitializeMasterLookupTables(s);
			ap.Run(new ObroVik.AddIns.Templates.ProgressValueArgs());
			Assert.False(ap.IsError());
			Assert.Equal(new object[] { "ID", "Price", "a1", 3.0, "b2", 7.0 }, ((object[,])main.Range["A1:B3"].Value2).Cast<object>());
			Assert.Equal(new object[] { "ID", "Price", "b2", 7.0, "a1", 3.0 }, ((object[,])main2.Range["A1:B3"].Value2).Cast<object>());
		}
		finally
		{
			ap.Dispose();
		}
	}

	// The multiple merge wizard as its button opens it behind the licence check (showWizard), walked as a user does:
	// no saved settings, the main table from the selection, a lookup table on the main table's sheet (the mistake is
	// reported), the lookup sheet's table, the key column, the column to update, a second lookup table with its
	// columns in another order; then either Finish merges the three tables, or Cancel closes the wizard cleanly.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MultiMergeWizardWalksToTheMergeOfTwoLookupTablesOrCancelsCleanly(bool finish)
	{
		var excel = ObroVikHost.Program.CreateExcel("ID,Price;a1,;b2,;c3,9");
		var module = new _TalraRen.AddinModule();
		module.ConnectToHost(excel);
		var main = (Excel._Worksheet)excel.ActiveSheet;
		var lookup = (Excel._Worksheet)excel.ActiveWorkbook.Worksheets.Add(Type.Missing, main, Type.Missing, Type.Missing);
		lookup.Range["A1:B2"].Value2 = new object[,] { { "ID", "Price" }, { "a1", 3 } };
		var lookup2 = (Excel._Worksheet)excel.ActiveWorkbook.Worksheets.Add(Type.Missing, lookup, Type.Missing, Type.Missing);
		lookup2.Range["A1:B2"].Value2 = new object[,] { { "Price", "ID" }, { 7, "b2" } };
		main.Activate();
		main.Range["A1:B4"].Select();
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		var seen = new System.Collections.Generic.List<string>();
		Exception thrown = null;
		System.Threading.ThreadExceptionEventHandler onError = (s, e) => thrown = e.Exception;
		// Focusing a sheet in the lookup step's tree makes the table around its active cell the lookup table.
		// (Each step runs after the timer's tick, as a message the step's warning can wait in.)
		Action<MM.MtwWizard, int> lookupSheet = (w, sheet) =>
		{
			var tree = (ObroVik.AddIns.AdxControls.Table)typeof(MM.SelectSecondRangeTab).GetField("tree", flags).GetValue(w.ActiveTab);
			tree.FocusedNode = tree.Nodes[0].Nodes[sheet];
			Application.DoEvents();
			System.Threading.Thread.Sleep(100);
			Application.DoEvents();
			seen.Add(((MM.SelectSecondRangeTab)w.ActiveTab).textBoxRange.Text);
			w.buttonNext.PerformClick();
		};
		var steps = new System.Collections.Generic.Queue<Action<MM.MtwWizard>>(new Action<MM.MtwWizard>[] {
			w => w.buttonNext.PerformClick(),
			w => { seen.Add(((MM.SelectFirstRangeTab)w.ActiveTab).textBoxRange.Text); w.buttonNext.PerformClick(); },
			w => lookupSheet(w, 0),
			w => lookupSheet(w, 1),
			w =>
			{
				var keys = ((MM.KeyColumnsTab)w.ActiveTab).listColumns;
				seen.Add(string.Join(",", keys.Items.Cast<MM.MergeSettingsItem>().Select(i => i.Master.Name)));
				keys.SetItemChecked(0, true);
				w.buttonNext.PerformClick();
			},
			w =>
			{
				var table = (ObroVik.AddIns.AdxControls.Table)typeof(MM.UpdateColumnsTab).GetField("table", flags).GetValue(w.ActiveTab);
				seen.Add(string.Join(",", table.Nodes.Select(n => ((MM.MergeSettingsItem)n.Tag).Master.Name)));
				table.Nodes[0].Checked = true;
				w.buttonNext.PerformClick();
			},
			w => ((MM.SelectAnotherTablesTab)w.ActiveTab).tree.Nodes[0].Nodes[2].Checked = true,
			w => { seen.Add(w.ActiveTab.GetType().Name); (finish ? w.buttonNext : (Button)w.CancelButton).PerformClick(); },
			w => { seen.Add(w.ActiveTab.GetType().Name); w.buttonNext.PerformClick(); } });
		var timer = new Timer { Interval = 400 };
		timer.Tick += (s, e) =>
		{
			var message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
			if (message != null)
			{
				seen.Add((string)message.GetType().GetField("msgbox_text", flags).GetValue(message));
				message.Close();
			}
			else if (steps.Count > 0 && MM.MtwWizard.Instance != null && MM.MtwWizard.Instance.Visible)
			{
				var step = steps.Dequeue();
				var wizard = MM.MtwWizard.Instance;
				wizard.BeginInvoke(new Action(() => step(wizard)));
			}
			else
			{
				var log = new System.IO.StringWriter();
				ObroVikHost.Program.CloseDialogs(log);
				if (log.ToString().Length > 0)
					seen.Add(log.ToString());
			}
		};
		Application.ThreadException += onError;
		timer.Start();
		try
		{
			MM.AddinManager.Instance.ScenarioType = MM.ScenarioType.MergeMasterFromMultipleLookupTables;
			typeof(MM.AddinManager).GetMethod("showWizard", flags).Invoke(MM.AddinManager.Instance, new object[] { MM.ScenarioType.MergeMasterFromMultipleLookupTables, IntPtr.Zero });
		}
		finally
		{
			timer.Dispose();
			Application.ThreadException -= onError;
			module.Disconnect();
		}
		Assert.Null(thrown);
		Assert.Null(MM.MtwWizard.Instance);
		Assert.Equal(new[] { "A1:B4", "A1:B4", MM.Localization.messages.msgMasterIntersectsWithLookup, "A1:B2", "ID,Price", "Price", "SelectAnotherTablesTab" }, seen.Take(7));
		// The first lookup table fills a1, the second (Price after ID) b2; c3 has no match and keeps its price.
		Assert.Equal(finish ? 3.0 : (double?)null, (double?)main.Range["B2"].Value2);
		Assert.Equal(finish ? 7.0 : (double?)null, (double?)main.Range["B3"].Value2);
		Assert.Equal(9.0, (double?)main.Range["B4"].Value2);
		Assert.Equal(finish, seen.Any(x => x.Contains(MM.Localization.ui.lablelNoIssuesFinalDialog)));
	}
}
