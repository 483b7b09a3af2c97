using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ObroVik.AddIns.xlDataManager;
using Excel = Microsoft.Office.Interop.Excel;

// Data Manager (joins with the module): its buttons, behind the licence check, open DataManagerPane on the tool's page
// (startForm: SetActiveTab); the page's run button hands its options to DataManager, which runs the operations on the range.
[Collection("Serial")]
public class DataManagerTests
{
	/// <summary>
	/// Created lazily by the first Open and never disconnected; every later test reuses it and the
	/// host it connected, so workbooks pile up in that host.
	/// </summary>
	static _TalraRen.AddinModule module;

	/// <summary>
	/// Reads the application's active sheet, not a stored one, so it addresses whichever workbook
	/// the latest Open added.
	/// </summary>
	static Excel.Range Cell(string a) => ((Excel._Worksheet)ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveSheet).get_Range(a, Type.Missing);

	/// <summary>A sheet of the column's values, and the pane on the action's page as the button opens it once the licence check lets it (the stand-in refuses).</summary>
	static T Open<T>(ProcessAction action, string address, params object[] column) where T : TabPanel
	{
		// Only the first call connects; later calls skip straight to adding a workbook.
		if (module == null)
		{
			module = new _TalraRen.AddinModule();
			module.ConnectToHost(ObroVikHost.Program.CreateExcel(""));
		}
		// Cell and the pane read the application's active sheet, so the tests rely on the added
		// workbook's sheet being the active one.
		var sheet = (Excel._Worksheet)ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Workbooks.Add(Type.Missing).ActiveSheet;
		// Writing through Formula lets a string starting with "=" become a formula and 42 a
		// number. For example, the column {"a", "=A1"} fills A1 and A2.
		for (int i = 0; i < column.Length; i++)
			((Excel.Range)sheet.Cells[i + 1, 1]).Formula = column[i];
		var manager = AddinManager.Getinstance();
		manager.enableTaskPane = true;
		ObroVik.AddIns.Common.XlTaskPanesManager.ShowTaskPane(manager.TaskPaneItem, true);
		var pane = (DataManagerPane)manager.TaskPaneItem.TaskPaneInstance;
		// The page is chosen first and the range address is given to it afterwards.
		pane.SetActiveTab(action);
		pane.MainControl.selectRangeControllerItem.SetAddress(address, false, false);
		// The message names both the requested action and the page actually shown. CountCharacters
		// and CountWords, for instance, open the ExtractText page.
		Assert.True(pane.MainControl.ActiveTab is T, action + " " + pane.MainControl.ActiveTab);
		return (T)pane.MainControl.ActiveTab;
	}

	/// <summary>
	/// Pages deriving from OperationPanel expose buttonRun. The other pages' buttons are private
	/// and reached through F.
	/// </summary>
	static string Run(OperationPanel page) => Click(page.buttonRun);

	/// <summary>Clicks the page's run button; closes the messages it shows (returning their texts) and the licence's trial window.</summary>
	static string Click(ButtonBase button) => Answer(() => ((IButtonControl)button).PerformClick());

	/// <summary>
	/// The Windows Forms timer ticks on this thread, so its handler runs only while act pumps
	/// messages, as the modal loop of a message box does. It closes each box it finds and records
	/// that box's control texts followed by "|". An empty result therefore means no box appeared.
	/// The DoEvents gives the timer one more pass, and disposing the timer stops it.
	/// </summary>
	static string Answer(Action act)
	{
		string texts = "";
		using (var timer = new Timer { Interval = 200 })
		{
			timer.Tick += (s, e) =>
			{
				// OpenForms is copied to an array first because closing a form changes the
				// collection being enumerated.
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
					if (f.GetType().Name == "MessageBoxForm") { texts += string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + "|"; f.Close(); }
					else if (f is ObroVik.AddIns.Templates.trialForm) f.Close();
			};
			timer.Start();
			act();
			Application.DoEvents();
		}
		return texts;
	}

	/// <summary>A page's designer field (they are private).</summary>
	static T F<T>(object page, string name) => (T)page.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(page);

	/// <summary>
	/// Formula on a multi-cell range is a two-dimensional array. Cast flattens it row by row, so
	/// A1:C2 yields A1, B1, C1, A2, B2, C2.
	/// </summary>
	static object[] Values(string range) => ((object[,])Cell(range).Formula).Cast<object>().ToArray();

	[Fact]
	public void TrimSpaces_LeadingTrailingExtraAndNonBreakingSpaces()
	{
		// The formula cell and "ok" stay as they are. Only the first two cells change, which the
		// ChangedCellsCount of 2 checks.
		var page = Open<TrimSpaces>(ProcessAction.TrimSpaces, "A1:A4", "  a   b  ", "x\u00A0 y", "=\" a \"", "ok");
		page.checkLeading.Checked = page.checkBetween.Checked = page.checkNbsp.Checked = true;
		Run(page);
		Assert.Equal(new object[] { "a b", "x y", "=\" a \"", "ok" }, Values("A1:A4"));
		Assert.Equal(2, page.dataManager.ChangedCellsCount);
	}

	[Theory]
	[InlineData(0, "HELLO WORLD. AND MORE")]
	[InlineData(1, "hello world. and more")]
	[InlineData(2, "Hello World. And More")]
	[InlineData(3, "Hello world. And more")]
	public void ChangeCase_EachCase(int kind, string expected)
	{
		var page = Open<ChangeCasePanel>(ProcessAction.ChangeCase, "A1:A2", "hello WORLD. and more", "=A1");
		// kind picks the radio button: 0 upper, 1 lower, 2 proper, 3 sentence. The "=A1" formula
		// cell is left unchanged in every case.
		new[] { page.radioUpper, page.radioLower, page.radioProper, page.radioSentence }[kind].Checked = true;
		Run(page);
		Assert.Equal(new object[] { expected, "=A1" }, Values("A1:A2"));
	}

	[Theory]
	[InlineData("THIS IS IT. and more", "This is it. And more")]
	[InlineData("One Two Three. Keep NASA here", "One two three. Keep NASA here")]
	public void SentenceCase_LowersAllCapsAndTitleCasedSentencesOnly(string text, string expected)
	{
		object value = text;
		// Calls the case operation directly on one value, with no range or sheet. In "THIS IS IT.
		// and more", the all-caps sentence is lowered and the next sentence is capitalised. In the
		// second case "NASA" survives.
		new ChangeCase(null, ChangeCase.CaseType.CellCapital).Process(ref value);
		Assert.Equal(expected, value);
	}

	[Fact]
	public void ConvertText_NumbersStoredAsTextLineBreaksAndDiacritics()
	{
		var page = Open<ConvertTextPanel>(ProcessAction.ConvertText, "A1:A3", " 12.5 ", "a\nb", "café");
		// All five options are unticked first so that only the three ticked below run.
		foreach (var box in new[] { page.checkTextToNumber, page.checkLineBreak, page.checkNbsp, page.checkCharSet, page.checkDiacritics })
			box.Checked = false;
		page.checkTextToNumber.Checked = page.checkLineBreak.Checked = page.checkDiacritics.Checked = true;
		page.textLineBreak.Text = "; ";
		Run(page);
		// Value2 is read here rather than Formula so the converted " 12.5 " comes back as the
		// double 12.5.
		Assert.Equal(new object[] { 12.5, "a; b", "cafe" }, ((object[,])Cell("A1:A3").Value2).Cast<object>());
	}

	[Fact]
	public void ClearFormatting_OnlyTheKindsChecked()
	{
		var page = Open<ClearFormatting>(ProcessAction.ClearFormatting, "A1:A2", "x", "y");
		// Both cells get bold text and a fill of 255. Only the font kind is ticked, so the bold is
		// cleared while the fill of 255 stays.
		Cell("A1:A2").Font.Bold = true;
		Cell("A1:A2").Interior.Color = 255;
		foreach (var box in new[] { page.checkNumberFormat, page.checkAlignment, page.checkFont, page.checkTextColor, page.checkBackground, page.checkBorders, page.checkConditional })
			box.Checked = false;
		page.checkFont.Checked = true;
		Run(page);
		Assert.False((bool)Cell("A2").Font.Bold);
		Assert.Equal(255d, Convert.ToDouble(Cell("A2").Interior.Color));
	}

	[Fact]
	public void EmptySelection_WarnsAndChangesNothing()
	{
		// The range C1:C3 holds nothing, so the run must show some message and leave A1 as " a ".
		var page = Open<TrimSpaces>(ProcessAction.TrimSpaces, "C1:C3", " a ");
		page.checkLeading.Checked = true;
		Assert.NotEmpty(Run(page));
		Assert.Equal(" a ", Cell("A1").Formula);
	}

	[Fact]
	public void AddText_AtTheEnd()
	{
		var page = Open<AddText>(ProcessAction.AddText, "A1:A2", "ab", "cd");
		F<Control>(page, "comboBoxText").Text = "-x";
		F<RadioButton>(page, "radioEnd").Checked = true;
		Click(F<ButtonBase>(page, "buttonAddText"));
		Assert.Equal(new object[] { "ab-x", "cd-x" }, Values("A1:A2"));
	}

	[Fact]
	public void SplitByCharacters_CommaIntoColumns()
	{
		// With only the comma ticked and output to columns, "a,b" stays in A1 and its parts go to
		// B1 and C1.
		var page = Open<SplitByCharacter>(ProcessAction.SplitByCharacters, "A1:A2", "a,b", "c,d");
		foreach (var n in new[] { "checkBoxSpace", "checkBoxSemicolon", "checkBoxLineBreak", "checkBoxCustom" })
			F<CheckBox>(page, n).Checked = false;
		F<CheckBox>(page, "checkBoxComma").Checked = true;
		F<RadioButton>(page, "radioColumns").Checked = true;
		Click(F<ButtonBase>(page, "buttonSplit"));
		Assert.Equal(new object[] { "a,b", "a", "b", "c,d", "c", "d" }, Values("A1:C2"));
	}

	[Fact]
	public void RemoveCharactersAndSubstrings_Custom()
	{
		var page = Open<RemoveCharactersAndSubstrings>(ProcessAction.RemoveCharactersAndSubstrings, "A1:A2", "abcb", "xyz");
		F<RadioButton>(page, "radioCustomCharacters").Checked = true;
		F<Control>(page, "comboBoxCustomCharacters").Text = "b";
		Click(F<ButtonBase>(page, "buttonRemove"));
		Assert.Equal(new object[] { "ac", "xyz" }, Values("A1:A2"));
	}

	// Displayed text: a formula cell keeps its formula, and an area in which nothing changes (a hidden row splits the range) is not
	// rewritten as text.
	[Fact]
	public void RemoveCharactersAndSubstrings_DisplayedTextKeepsFormulasAndUnchangedAreas()
	{
		// A3 is hidden next, which splits A1:A4 into the visible areas A1:A2 and A4. The 42 in A4
		// holds no "b", so its area keeps the number and does not get the text format "@".
		var page = Open<RemoveCharactersAndSubstrings>(ProcessAction.RemoveCharactersAndSubstrings, "A1:A4", "abcb", "=\"b\"&\"x\"", "hidden", 42);
		Cell("A3").EntireRow.Hidden = true;
		F<CheckBox>(page, "checkBoxDisplayedText").Checked = true;
		F<RadioButton>(page, "radioCustomCharacters").Checked = true;
		F<Control>(page, "comboBoxCustomCharacters").Text = "b";
		Click(F<ButtonBase>(page, "buttonRemove"));
		Assert.Equal(new object[] { "ac", "=\"b\"&\"x\"" }, Values("A1:A2"));
		Assert.Equal<object>(42d, Cell("A4").Value2);
		Assert.NotEqual<object>("@", Cell("A4").NumberFormat);
	}

	[Fact]
	public void SplitByMask_TextBetweenTheMaskParts()
	{
		var page = Open<SplitByMask>(ProcessAction.SplitByMask, "A1:A2", "x-y:z", "a-b:c");
		// Each "*" in the mask is one part. "x-y:z" becomes x, y and z in columns B to D.
		F<Control>(page, "comboBoxMask").Text = "*-*:*";
		F<RadioButton>(page, "radioColumns").Checked = true;
		Click(F<ButtonBase>(page, "buttonSplit"));
		Assert.Equal(new object[] { "x-y:z", "x", "y", "z", "a-b:c", "a", "b", "c" }, Values("A1:D2"));
	}

	[Fact]
	public void SplitByStrings_EachLineIsADelimiter()
	{
		var page = Open<SplitByStrings>(ProcessAction.SplitByStrings, "A1:A2", "a and b or c", "d or e");
		F<Control>(page, "textBoxStrings").Text = " and " + Environment.NewLine + " or ";
		F<CheckBox>(page, "checkBoxKeepDelimiters").Checked = false;
		F<RadioButton>(page, "radioColumns").Checked = true;
		Click(F<ButtonBase>(page, "buttonSplit"));
		// "d or e" splits into only two parts, so D2 stays empty and its Formula reads back as "".
		Assert.Equal(new object[] { "a and b or c", "a", "b", "c", "d or e", "d", "e", "" }, Values("A1:D2"));
	}

	[Fact]
	public void RemoveByPosition_CharactersAtAPosition()
	{
		var page = Open<RemoveCharactersByPosition>(ProcessAction.RemoveCharactersByPositions, "A1:A2", "abcdef", "xyz");
		F<RadioButton>(page, "radioDelete").Checked = true;
		// The settings remove two characters after the first one: "abcdef" becomes "adef" and
		// "xyz" becomes "x".
		page.spinnerDelete.Value = 2;
		page.spinnerDeletePosition.Value = 1;
		Click(F<ButtonBase>(page, "buttonRemove"));
		Assert.Equal(new object[] { "adef", "x" }, Values("A1:A2"));
	}

	[Fact]
	public void ExtractText_FirstCharactersIntoANewColumn()
	{
		var page = Open<ExtractText>(ProcessAction.ExtractTextUs, "A1:A2", "abcdef", "xyz");
		F<RadioButton>(page, "radioFirstCharactersStart").Checked = true;
		F<NumericUpDown>(page, "spinnerFirstCharactersCount").Value = 2;
		Click(F<ButtonBase>(page, "buttonExtract"));
		Assert.Equal(new object[] { "abcdef", "ab", "xyz", "xy" }, Values("A1:B2"));
	}

	// Text before a substring, as a formula: the case-sensitive option holds there as it does for values.
	[Fact]
	public void ExtractText_BeforeTextAsFormulaIsCaseSensitive()
	{
		// Case-sensitive matching skips the capital X. "aXbxc" gives the text before the lowercase
		// x, "aXb". "x1X2" starts with x, so it gives "".
		var page = Open<ExtractText>(ProcessAction.ExtractTextUs, "A1:A2", "aXbxc", "x1X2");
		F<RadioButton>(page, "radioBeforeText").Checked = true;
		F<Control>(page, "comboBoxBeforeText").Text = "x";
		F<CheckBox>(page, "checkBoxCaseSensitive").Checked = true;
		F<CheckBox>(page, "checkBoxInsertAsFormula").Checked = true;
		Click(F<ButtonBase>(page, "buttonExtract"));
		// The tool writes R1C1 formulas through Formula, which Excel takes as such; the stand-in reads them only through FormulaR1C1.
		Cell("B1:B2").FormulaR1C1 = Cell("B1:B2").Formula;
		Assert.Equal(new object[] { "aXbxc", "aXb", "x1X2", "" }, ((object[,])Cell("A1:B2").Value2).Cast<object>());
	}

	[Theory]
	[InlineData(ProcessAction.CountCharacters, 9d, 1d)]
	[InlineData(ProcessAction.CountWords, 3d, 1d)]
	public void CountCharactersAndWords_IntoANewColumn(ProcessAction action, double first, double second)
	{
		// "one two x" has 9 characters and 3 words, and "y" has 1 of each. Both counts come back
		// as doubles through Value2.
		var page = Open<ExtractText>(action, "A1:A2", "one two x", "y");
		F<CheckBox>(page, "checkBoxInsertAsFormula").Checked = false;
		Click(F<ButtonBase>(page, "buttonExtract"));
		Assert.Equal(new object[] { "one two x", first, "y", second }, ((object[,])Cell("A1:B2").Value2).Cast<object>());
		// The plain Extract Text button then opens the shared page in its extract mode.
		page = Open<ExtractText>(ProcessAction.ExtractText, "A1:A2", "abcdef", "xyz");
		F<RadioButton>(page, "radioFirstCharactersStart").Checked = true;
		F<NumericUpDown>(page, "spinnerFirstCharactersCount").Value = 2;
		Click(F<ButtonBase>(page, "buttonExtract"));
		Assert.Equal(new object[] { "abcdef", "ab", "xyz", "xy" }, Values("A1:B2"));
	}

	/// <summary>The ribbon's Change Case and Trim Spaces runs ask about formula cells (after the licence check, which the stand-in refuses); true stops the run.</summary>
	[Theory]
	[InlineData("CheckRangeHasFormulaCells")]
	[InlineData("CheckRangeHasFormulaCells_TrimSpace")]
	public void RibbonCaseAndTrim_FormulaQuestion_StopsOnlyWhenRefused(string check)
	{
		Open<ChangeCasePanel>(ProcessAction.ChangeCase, "A1:A2", "a", "=A1");
		var manager = AddinManager.Getinstance();
		manager.Reg.AlwaysAskAboutFormulasChangeCase = manager.Reg.AlwaysAskAboutFormulasTrimSpaces = true;
		var method = typeof(AddinManager).GetMethod(check, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// Points the manager's range at the address and calls the private check with (null, "t",
		// null). Its bool result is whether the run stops.
		Func<string, bool> stops = a => { manager.DataManager.dataRange = Cell(a); return (bool)method.Invoke(manager, new object[] { null, "t", null }); };
		bool stop = false;
		// A1:A2 includes the formula in A2, so a question appears and the timer closes it. Closing
		// the box counts as a refusal here, and the run stops. A1 alone has no formula, so nothing
		// is asked and the run goes on.
		Assert.NotEmpty(Answer(() => stop = stops("A1:A2")));
		Assert.True(stop);
		Assert.Empty(Answer(() => stop = stops("A1")));
		Assert.False(stop);
	}
}
