using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using TransposeProcess = ObroVik.AddIns.TransposeByKeyColumns.Actions.ActionProcess;
using TransposeSet = ObroVik.AddIns.TransposeByKeyColumns.ColumnSet;

// The transform and calculate tools, started behind the licence check through the classes their buttons hand on to.
// The tools' managers join with the module.
public class TransformToolsTests
{
	/// <summary>
	/// One Excel instance and one connected module serve every test of the class. They are created
	/// on the first call and kept in static fields because xUnit makes a new instance for each
	/// test.
	/// </summary>
	static _TalraRen.AddinModule module;
	static Excel.Application excel;

	static void Start()
	{
		if (module == null)
		{
			excel = ObroVikHost.Program.CreateExcel("");
			module = new _TalraRen.AddinModule();
			module.ConnectToHost(excel);
		}
	}

	static T Manager<T>()
	{
		Start();
		// Single throws unless exactly one manager of type T is in the module's list.
		var list = (List<IModule>)typeof(_TalraRen.AddinModule).GetField("addinManagers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
		return list.OfType<T>().Single();
	}

	static Excel._Worksheet NewSheet()
	{
		Start();
		// Each test works in a new workbook, so cells set by other tests never show up.
		excel.Workbooks.Add(Type.Missing);
		return (Excel._Worksheet)excel.ActiveSheet;
	}

	static Excel.Range Cell(Excel._Worksheet sheet, string address) { return sheet.get_Range(address, Type.Missing); }

	/// <summary>Runs the action and closes the message boxes it shows (not the progress window); returns their texts.</summary>
	static string Answering(Action action)
	{
		var shown = new StringWriter();
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			// Only modal forms with a msgbox_text field are closed and their text recorded, so the
			// progress window runs to its end.
			foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) != null).ToArray())
			{
				shown.WriteLine(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
				f.Close();
			}
		};
		timer.Start();
		// The timer is stopped even when the action throws, so it cannot close forms of a later
		// test.
		try { action(); } finally { timer.Stop(); }
		return shown.ToString();
	}

	// Select by Color: the menu's buttons hand the active cell's value, fill or font colour to doSelectByColor(SelectMetod).
	[Theory]
	[InlineData("Background", "$A$1,$C$1,$B$2")]
	[InlineData("FontColor", "$A$1,$A$2")]
	[InlineData("Value", "$A$1,$C$1")]
	public void SelectByColor_SelectsTheVisibleCellsLikeTheActiveCell(string by, string selected)
	{
		var manager = Manager<ObroVik.AddIns.xlSelectByColor.AddinManager>();
		// The Select menu's button must be registered on the ribbon.
		Assert.NotNull(module.FindRibbonControl("TabIxnenexTools_GroupSearch_MenuSelect_ButtonSelectSameBackground"));
		var sheet = NewSheet();
		string[] values = { "A1", "red", "A2", "x", "B1", "Red", "B2", "y", "C1", "RED", "C2", "z", "A3", "red", "B3", "red" };
		for (int i = 0; i < values.Length; i += 2) Cell(sheet, values[i]).Value2 = values[i + 1];
		foreach (string a in new[] { "A1", "B2", "C1", "A3" }) Cell(sheet, a).Interior.Color = 255;
		foreach (string a in new[] { "A1", "A2", "B3" }) Cell(sheet, a).Font.Color = 65280;
		// Overwriting B1 with a trailing space keeps it from matching by value. C1's "RED" still
		// matches, so the comparison ignores case.
		Cell(sheet, "B1").Value2 = "Red ";
		// Hiding row 3 leaves A3 and B3 out of every selection, even where they match.
		Cell(sheet, "A3").EntireRow.Hidden = true;
		Cell(sheet, "A1").Select();
		var method = Enum.Parse(typeof(ObroVik.AddIns.xlSelectByColor.AddinManager).Assembly.GetType("ObroVik.AddIns.xlSelectByColor.SelectMetod"), by);
		// The overload with one parameter is the one the menu's buttons call.
		MethodInfo run = manager.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).Single(m => m.Name == "doSelectByColor" && m.GetParameters().Length == 1);
		string shown = Answering(() => run.Invoke(manager, new[] { method }));
		Assert.Equal(selected, ((Excel.Range)excel.Selection).get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
		Assert.Contains(string.Format(ObroVik.AddIns.xlSelectByColor.Localization.messages.msgCellsHaveBeenSelected, selected.Split(',').Length), shown);
	}

	[Fact]
	public void SelectByColor_MoreThanOneActiveCellIsRefused()
	{
		var manager = Manager<ObroVik.AddIns.xlSelectByColor.AddinManager>();
		var sheet = NewSheet();
		Cell(sheet, "A1:A2").Value2 = "a";
		Cell(sheet, "A1:A2").Select();
		var method = Enum.Parse(typeof(ObroVik.AddIns.xlSelectByColor.AddinManager).Assembly.GetType("ObroVik.AddIns.xlSelectByColor.SelectMetod"), "Value");
		MethodInfo run = manager.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).Single(m => m.Name == "doSelectByColor" && m.GetParameters().Length == 1);
		string shown = Answering(() => run.Invoke(manager, new[] { method }));
		Assert.Contains(ObroVik.AddIns.xlSelectByColor.Localization.messages.msgSelectOnlyOneCell, shown);
		// A refused run leaves the selection as it was.
		Assert.Equal("$A$1:$A$2", ((Excel.Range)excel.Selection).get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
	}

	/// <summary>
	/// Rows are joined with ";" and cells with ",", and empty cells give "".
	/// </summary>
	static string Rows(Excel._Worksheet sheet, string address)
	{
		var range = Cell(sheet, address);
		return string.Join(";", Enumerable.Range(1, range.Rows.Count).Select(r => string.Join(",", Enumerable.Range(1, range.Columns.Count).Select(c => Convert.ToString(((Excel.Range)range.Cells[r, c]).Value2)))));
	}

	// Fill Blank Cells: the button's dialog (after the licence check) fills the selection's empty cells on OK.
	[Theory]
	[InlineData(true, 6, "a,,x;a,1,x;b,1,x;b,1,y")]
	[InlineData(false, 4, "a,a,x;,1,1;b,b,b;,,y")]
	public void FillBlankCells_FillsFromAboveOrFromTheLeftInsideTheSelection(bool down, int filled, string after)
	{
		// Down: B1 has nothing above it inside the selection and stays blank, and 6 cells are
		// filled. Right: A2 and A4 have nothing to their left and stay blank, and 4 are filled.
		Manager<ObroVik.AddIns.xlFillBlankCells.AddinManager>();
		var sheet = NewSheet();
		string[] values = { "A1", "a", "C1", "x", "B2", "1", "A3", "b", "C4", "y" };
		for (int i = 0; i < values.Length; i += 2) Cell(sheet, values[i]).Value2 = values[i + 1];
		Cell(sheet, "A1:C4").Select();
		using (var form = new ObroVik.AddIns.xlFillBlankCells.FillBlankCellsForm())
		{
			// The form is shown so its option controls exist, and the direction is set before
			// DoReplicate returns the count of filled cells.
			form.Show();
			(down ? form.FillDown : form.FillRight).Checked = true;
			form.Close();
			Assert.Equal(filled, form.DoReplicate());
		}
		Assert.Equal(after, Rows(sheet, "A1:C4"));
	}

	[Fact]
	public void FillBlankCells_SelectionWithoutBlanksIsToldAndLeftAlone()
	{
		Manager<ObroVik.AddIns.xlFillBlankCells.AddinManager>();
		var sheet = NewSheet();
		Cell(sheet, "A1:B2").Value2 = "v";
		Cell(sheet, "A1:B2").Select();
		using (var form = new ObroVik.AddIns.xlFillBlankCells.FillBlankCellsForm())
		{
			int filled = -1;
			string shown = Answering(() => filled = form.DoReplicate());
			Assert.Equal(0, filled);
			Assert.Contains(ObroVik.AddIns.xlFillBlankCells.Localization.ui.NoBlankCells, shown);
		}
		Assert.Equal("v,v;v,v", Rows(sheet, "A1:B2"));
	}

	// Transpose by Key Columns: the process the wizard's last step runs, on the range its range item holds (a header row), with the columns' roles as the steps tag them.
	static TransposeProcess Transposing(Excel._Worksheet sheet, string address, bool visibleOnly, params TransposeSet?[] roles)
	{
		// The checked header box makes the first row of the range the header.
		var item = new ObroVik.AddIns.Controllers.SelectRangeControllerItem { HeaderEditor = new CheckBox { Checked = true } };
		item.SetRange(Cell(sheet, address), false);
		var options = new ObroVik.AddIns.TransposeByKeyColumns.Classes.AppOptions { MergeUniqueValues = true, VisibleOnly = visibleOnly };
		var process = new TransposeProcess(options) { RangeColumns = item.GetColumnsData() };
		process.GetData = area => area == ObroVik.AddIns.TransposeByKeyColumns.TableArea.Header ? item.GetHeaderRange() : item.GetRange();
		// Roles are tagged by column position, hidden columns included. A null role leaves a
		// column out.
		for (int i = 0; i < roles.Length; i++) process.RangeColumns[i].Tag = roles[i];
		return process;
	}

	static Excel._Worksheet Sheet(params string[] cells)
	{
		var sheet = NewSheet();
		for (int i = 0; i < cells.Length; i += 2) Cell(sheet, cells[i]).Value2 = cells[i + 1];
		return sheet;
	}

	// Visible cells only (the default) work on a copy in a new sheet; otherwise the table itself changes.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TransposeByKeyColumns_SpreadsEachKeysValuesIntoColumns(bool visibleOnly)
	{
		Manager<ObroVik.AddIns.TransposeByKeyColumns.AddinManager>();
		var sheet = Sheet("A1", "Name", "B1", "Phone", "C1", "City", "A2", "Ann", "B2", "11", "C2", "Rome", "A3", "Bob", "B3", "22", "C3", "Oslo", "A4", "Ann", "B4", "33", "C4", "Rome");
		var process = Transposing(sheet, "A1:C4", visibleOnly, TransposeSet.Key, TransposeSet.Transpose, TransposeSet.Merge);
		Assert.Equal(DialogResult.OK, process.Run());
		// A visible-only run activates a new sheet with the result, while an in-place run keeps
		// the original sheet active.
		Assert.Equal(visibleOnly, excel.ActiveSheet != sheet);
		Assert.Equal("Name,Phone,Phone,City;Ann,11,33,Rome;Bob,22,,Oslo;,,,", Rows((Excel._Worksheet)excel.ActiveSheet, "A1:D4"));
		// Ann's two rows become one: her phones 11 and 33 fill two Phone columns, and the equal
		// cities merge. Bob's second Phone stays blank, and the freed last row is empty.
		Assert.Contains(string.Format(ObroVik.AddIns.TransposeByKeyColumns.Localization.messages.msgFinalDuplicateRowsCombined, 1), process.GetFinalMessage());
	}

	// Visible cells only, on a table that does not start in column A and has a hidden column: the roles stay on their columns.
	[Fact]
	public void TransposeByKeyColumns_VisibleOnlySkipsAHiddenColumnOfATableRightOfColumnA()
	{
		Manager<ObroVik.AddIns.TransposeByKeyColumns.AddinManager>();
		var sheet = Sheet("C1", "Name", "D1", "Note", "E1", "Phone", "F1", "City", "C2", "Ann", "D2", "n", "E2", "11", "F2", "Rome", "C3", "Bob", "D3", "n", "E3", "22", "F3", "Oslo", "C4", "Ann", "D4", "n", "E4", "33", "F4", "Rome");
		Cell(sheet, "D1").EntireColumn.Hidden = true;
		var process = Transposing(sheet, "C1:F4", true, TransposeSet.Key, null, TransposeSet.Transpose, TransposeSet.Merge);
		Assert.Equal(DialogResult.OK, process.Run());
		Assert.Equal("Name,Phone,Phone,City;Ann,11,33,Rome;Bob,22,,Oslo;,,,", Rows((Excel._Worksheet)excel.ActiveSheet, "A1:D4"));
	}

	// A run in place after a visible-only run of the same process, with no duplicate rows: the table's own sheet stays.
	[Fact]
	public void TransposeByKeyColumns_InPlaceRunAfterAVisibleOnlyRunKeepsTheTablesSheet()
	{
		Manager<ObroVik.AddIns.TransposeByKeyColumns.AddinManager>();
		var sheet = Sheet("A1", "Name", "B1", "Phone", "A2", "Ann", "B2", "11", "A3", "Ann", "B3", "22");
		var book = (Excel._Workbook)sheet.Parent;
		var process = Transposing(sheet, "A1:B3", true, TransposeSet.Key, TransposeSet.Transpose);
		Assert.Equal(DialogResult.OK, process.Run());
		int sheets = book.Worksheets.Count;
		// The first run left this sheet unchanged. Once A3 is "Bob", no rows are duplicates.
		Cell(sheet, "A3").Value2 = "Bob";
		((ObroVik.AddIns.TransposeByKeyColumns.Classes.AppOptions)typeof(TransposeProcess).GetField("options", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(process)).VisibleOnly = false;
		// The process's private options are changed between runs to switch to in place.
		Assert.Equal(DialogResult.OK, process.Run());
		Assert.Equal(sheets, book.Worksheets.Count);
		Assert.Contains(sheet, book.Worksheets.Cast<Excel._Worksheet>());
		Assert.Equal("Name,Phone;Ann,11;Bob,22", Rows(sheet, "A1:B3"));
	}

	[Fact]
	public void TransposeByKeyColumns_TableWithMergedCellsIsRefused()
	{
		Manager<ObroVik.AddIns.TransposeByKeyColumns.AddinManager>();
		var sheet = Sheet("A1", "Name", "B1", "Phone", "A2", "Ann", "B2", "11", "A3", "Ann", "B3", "22");
		Cell(sheet, "A2:A3").Merge(Type.Missing);
		var process = Transposing(sheet, "A1:B3", true, TransposeSet.Key, TransposeSet.Transpose);
		string before = Rows(sheet, "A1:C3");
		// Merged cells raise the add-in's warning before anything changes, and no other sheet
		// becomes active.
		Assert.Throws<ObroVik.AddIns.XL.EAdxExcelAddinWarning>(() => process.Run());
		Assert.Equal(before, Rows(sheet, "A1:C3"));
		Assert.Same(sheet, excel.ActiveSheet);
	}

	// Random Fill: the pane's Generate button hands the open option group's kind to fillRange under the progress window (behind the licence check).
	static void Set(object pane, string field, Action<dynamic> set) { set(pane.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane)); }

	static string RandomFill(Excel._Worksheet sheet, string address, RandomKind kind, Action<object> options)
	{
		Manager<ObroVik.AddIns.xlRandomFill.AddinManager>();
		// The range goes into the pane's private range item, where fillRange reads it.
		using (var pane = new ObroVik.AddIns.xlRandomFill.TaskPaneRandomFill())
		{
			((ObroVik.AddIns.Controllers.SelectRangeControllerItem)pane.GetType().GetField("selectRangeControllerItem1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane)).SetRange(Cell(sheet, address), false);
			options(pane);
			// fillRange is bound to this pane and run under the progress window, with the kind
			// passed as its argument.
			var fill = (ObroVik.AddIns.Templates.ProgressMethod)Delegate.CreateDelegate(typeof(ObroVik.AddIns.Templates.ProgressMethod), pane, "fillRange");
			return Answering(() => ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(fill, true, kind, "Random Fill"));
		}
	}

	/// <summary>
	/// Strings are five digits because digits are the only set left on. Reals may come in exponent
	/// form. 43831 is 1 January 2020, and the date pattern takes serials up to 43861 with an
	/// optional time fraction.
	/// </summary>
	[Theory]
	[InlineData(RandomKind.RandomInteger, "^(1|2|3|4)$")]
	[InlineData(RandomKind.RandomBoolean, "^(TRUE|FALSE)$")]
	[InlineData(RandomKind.RandomString, "^[0-9]{5}$")]
	[InlineData(RandomKind.RandomReal, @"^-?(0(\.[0-9]+)?|1|[1-9](\.[0-9]+)?E-[0-9]+)$")]
	[InlineData(RandomKind.RandomDate, @"^(4383[1-9]|438[45][0-9]|4386[01])(\.[0-9]+)?$")]
	public void RandomFill_FillsEachCellWithAValueOfTheChosenKind(RandomKind kind, string pattern)
	{
		var sheet = NewSheet();
		RandomFill(sheet, "A1:B3", kind, pane =>
		{
			Set(pane, "spinnerFromInt", c => c.Value = 1m);
			Set(pane, "spinnerToInt", c => c.Value = 4m);
			Set(pane, "comboBoxBoolean", c => c.SelectedIndex = 0);
			Set(pane, "radioLength", c => c.Checked = true);
			Set(pane, "spinnerLength", c => c.Value = 5m);
			foreach (string box in new[] { "checkBoxAZ", "checkBoxAZShift", "checkBoxSymbol", "checkBoxSpace", "checkBoxCustom", "checkBoxHexadecimal" }) Set(pane, box, c => c.Checked = false);
			Set(pane, "checkBoxDigits", c => c.Checked = true);
			Set(pane, "spinnerFromReal", c => c.Value = -1m);
			Set(pane, "spinnerToReal", c => c.Value = 1m);
			Set(pane, "dateFrom", c => c.Value = new DateTime(2020, 1, 1));
			Set(pane, "dateTo", c => c.Value = new DateTime(2020, 1, 30));
		});
		foreach (string value in Rows(sheet, "A1:B3").Split(';', ','))
			Assert.Matches(pattern, value);
	}

	[Fact]
	public void RandomFill_UniqueIntegersTakeEachNumberOfTheSpanOnce()
	{
		var sheet = NewSheet();
		RandomFill(sheet, "A1:A4", RandomKind.RandomInteger, pane =>
		{
			Set(pane, "spinnerFromInt", c => c.Value = 7m);
			Set(pane, "spinnerToInt", c => c.Value = 10m);
			Set(pane, "checkBoxUniqueValuesInt", c => c.Checked = true);
		});
		// Four cells over the span 7 to 10 take each number once. The values sort as text, so "10"
		// comes first.
		Assert.Equal("10,7,8,9", string.Join(",", Rows(sheet, "A1:A4").Split(';').OrderBy(v => v)));
	}

	[Fact]
	public void RandomFill_StringsWithoutCharactersAreRefused()
	{
		var sheet = NewSheet();
		string shown = RandomFill(sheet, "A1:A2", RandomKind.RandomString, pane =>
		{
			foreach (string box in new[] { "checkBoxAZ", "checkBoxAZShift", "checkBoxSymbol", "checkBoxSpace", "checkBoxDigits", "checkBoxCustom", "checkBoxHexadecimal" }) Set(pane, box, c => c.Checked = false);
		});
		Assert.Contains(ObroVik.AddIns.xlRandomFill.Localization.messages.msgEmptyString, shown);
		// With no character set chosen, the message is shown and the cells stay empty.
		Assert.Equal(";", Rows(sheet, "A1:A2"));
	}

	// Deleting an entry (the context menu's or the pane's Delete on the focused entry) takes the list out of Excel and adds it back
	// without the entry; a later delete in another list takes out that list, not the one added back.
	[Fact]
	public void RandomFill_DeletingEntriesOfTwoCustomListsKeepsTheirOtherEntries()
	{
		NewSheet();
		Manager<ObroVik.AddIns.xlRandomFill.AddinManager>();
		var app = (Excel.ApplicationClass)excel;
		// Lists past the built-in count are this test's. The finally block deletes them from the
		// last one down, so Excel is left as it was even when an assert fails.
		int builtIn = app.CustomListCount;
		app.AddCustomList(new object[] { "a1", "a2", "a3" }, Type.Missing);
		app.AddCustomList(new object[] { "b1", "b2", "b3" }, Type.Missing);
		try
		{
			using (var pane = new ObroVik.AddIns.xlRandomFill.TaskPaneRandomFill())
			{
				var tree = (ObroVik.AddIns.AdxControls.Table)pane.GetType().GetField("treeCustomList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
				pane.GetType().GetMethod("getCustomListContent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pane, new object[] { 0, true });
				string shown = Answering(() =>
				{
					foreach (string entry in new[] { "a2", "b2" })
					{
						tree.FocusedNode = tree.Nodes.SelectMany(list => list.Nodes).Single(node => (string)node.GetValue(0) == entry);
						pane.GetType().GetMethod("doDeleteCustomList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pane, null);
					}
				});
				// The deletes show no message box.
				Assert.Equal("", shown);
			}
			var lists = new List<string>();
			for (int i = builtIn + 1; i <= app.CustomListCount; i++)
			{
				var items = (Array)app.GetCustomListContents(i);
				// The list contents come back as a 1-based array.
				lists.Add(string.Join(",", Enumerable.Range(1, items.Length).Select(k => items.GetValue(k))));
			}
			// Each list is added back at the end without its entry, in the order a then b.
			Assert.Equal(new[] { "a1,a3", "b1,b3" }, lists);
		}
		finally
		{
			while (app.CustomListCount > builtIn)
				app.DeleteCustomList(app.CustomListCount);
		}
	}
}
