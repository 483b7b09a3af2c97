/*
 * Tests for the add-in's text tools (name splitting, number spelling, text-to-date, regex tools
 * and substring operations), run against real Excel worksheets. Sheet, Cell and Column build and
 * read one-column test sheets, and Warns catches the warning a step shows. Convert, RunRegex and
 * Substrings drive each tool the way its dialog or pane would: they fill the same context or
 * operation, then call the tool's private processing method by reflection. Each test then checks
 * the cells written to the result column, the source column and any counts the context keeps.
 */
using Ixnenex.NameParser;
using ObroVik.AddIns.NumberToWords;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.TextToDatetime;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.RegexTools;
using SubstringContext = ObroVik.SubstringOperations.ExecutionContext;
using SubstringOperation = ObroVik.SubstringOperations.OperationType;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class TextToolsTests
{
	// Split Names: the parser the tool's names go through.
	[Fact]
	public void SplitNames_FullNameGivesItsParts()
	{
		// A title, three names and a suffix fill all five parts, so the second given name becomes
		// the middle name.
		var name = new SegmentParser().Parse("Dr. John Quincy Adams Jr.");
		Assert.Equal("Dr.", name.Salutation);
		Assert.Equal("John", name.FirstName);
		Assert.Equal("Quincy", name.MiddleName);
		Assert.Equal("Adams", name.LastName);
		Assert.Equal("Jr.", name.Suffix);
	}

	[Fact]
	public void SplitNames_CommaSegmentsAndParticles()
	{
		// Each segment is parsed alone and same parts are joined: a lone first word is a first name.
		var name = new SegmentParser().Parse("Adams, John Q., Sr");
		Assert.Equal("Adams John", name.FirstName);
		Assert.Equal("Q.", name.Initial);
		Assert.Equal("Sr", name.Suffix);
		// Because the segments are parsed separately and "Adams" stands alone, no part is taken as
		// a last name.
		Assert.Null(name.LastName);
		var beethoven = new SegmentParser().Parse("Ludwig van Beethoven");
		Assert.Equal("van", beethoven.LastNamePrefix);
		Assert.Equal("Beethoven", beethoven.LastName);
		// A string of blanks yields no name object at all rather than an empty one.
		Assert.Null(new SegmentParser().Parse("   "));
	}

	[Fact]
	public void SplitNames_NicknameInBracketsIsItsOwnPart()
	{
		var name = new SegmentParser().Parse("Robert (Bob) Smith");
		Assert.Equal("Bob", name.NickName);
		Assert.Equal("Robert", name.FirstName);
		Assert.Equal("Smith", name.LastName);
		Assert.Null(name.MiddleName);
	}

	// Number to Words: the speller its formula and the NumberToWords function call.
	[Fact]
	public void NumberToWords_SpellsCurrency()
	{
		// With no options given, the words are title-cased and the cents are left as digits.
		Assert.Equal("One Thousand Two Hundred Thirty-Four Dollars and 50 Cents", Speller.spellCurrency(1234.5));
		Assert.Equal("twenty-one euros and twenty-one cents", Speller.spellCurrency(21.21, "EUR", LetterCaseOption.lowercase, DecimalOption.AND_WORD_CENTS));
		Assert.Equal("ONE POUND", Speller.spellCurrency(1, "GBP", LetterCaseOption.uppercase));
		// In the short form the fraction is written as hundredths, so .345 becomes 35/100.
		Assert.Equal("twelve USD 35/100", Speller.spellCurrencyShort(12.345, "en", "USD"));
	}

	[Fact]
	public void NumberToWords_RussianFormsAndCustomCurrency()
	{
		Assert.Equal("двадцать одна тысяча двести два рубля", Speller.spellCurrency(21202, "RUR", LetterCaseOption.lowercase, DecimalOption.NONE, false, "ru"));
		// A custom currency is given as "singular,plural;minor singular,minor plural", so 5.07
		// uses the plural major name and the plural minor name.
		Assert.Equal("Five Crowns = 7 Pennies", Speller.spellCurrency(5.07, "crown,crowns;penny,pennies", LetterCaseOption.titlecase, DecimalOption.EQUAL_NUM_CENTS));
		Assert.Equal("minus seven", Speller.spellNumber(-7, "en").ToLower());
		// An unknown language code makes the speller throw instead of falling back to another
		// language.
		Assert.Throws<System.ArgumentException>(() => Speller.spellNumber(1, "xx"));
	}

	[Fact]
	public void NumberToWords_ShortFormNamesACustomCurrency()
	{
		// The short form shows a custom currency by its major name, as the long form does.
		Assert.Equal("five crowns 7/100", Speller.spellCurrencyShort(5.07, "en", "crown,crowns;penny,pennies"));
	}

	/// <summary>
	/// Each call starts a new Excel instance with a fresh workbook and writes the values down
	/// column A from row 1. Value2 returns numbers as doubles, which is why the tests compare
	/// against double literals.
	/// </summary>
	static Excel._Worksheet Sheet(params object[] column)
	{
		var app = new Excel.ApplicationClass();
		// The add-in's Excel helpers are bound to this instance before any tool touches its cells.
		adxExcelUtils.Initialize(app, null, null);
		app.Workbooks.Add(Type.Missing);
		var sheet = (Excel._Worksheet)app.ActiveSheet;
		for (int i = 0; i < column.Length; i++)
			((Excel.Range)sheet.Cells[i + 1, 1]).Value2 = column[i];
		return sheet;
	}

	/// <summary>
	/// Reads the raw Value2 of one cell; an empty cell gives null.
	/// </summary>
	static object Cell(Excel._Worksheet sheet, string address) => sheet.get_Range(address, Type.Missing).Value2;

	// Closes the warning a step shows (the message box) and tells whether one came.
	static bool Warns(Action step)
	{
		bool warned = false;
		// The forms already open are noted first, so only windows opened by the step count as
		// warnings.
		var before = Application.OpenForms.Cast<Form>().ToList();
		using (var timer = new Timer { Interval = 200 })
		{
			// The tick closes every form opened since the snapshot. It fires only while messages
			// are pumped, that is, while the step's modal window runs its loop.
			timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) { warned = true; f.Close(); } };
			timer.Start();
			step();
		}
		// If the step opened no window, the tick never found one and the result is false.
		return warned;
	}

	// Text to Date: what the dialog's OK hands on (the context with the selection and options), converted as the button's operation does.
	static ExecutionContext Convert(Excel._Worksheet sheet, string address, FormatDayMonthYearOrder order, bool excludeTime)
	{
		// MarkUnparsedCells makes cells that cannot be read get a coloured mark in the result
		// column.
		var context = new ExecutionContext { Sequence = order, ExcludeTime = excludeTime, MarkUnparsedCells = true };
		context.SetCurrentSelection(sheet.get_Range(address, Type.Missing));
		// The selection has to pass the same check OK runs; processing an unchecked context is
		// never tested.
		Assert.True(context.CheckSelection());
		// processCells is private, so it is called by reflection with the context passed as
		// DataObj, the way the tool's operation receives it.
		typeof(TextToDateTimeOperationsModule).GetMethod("processCells", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new ProgressValueArgs { DataObj = context } });
		return context;
	}

	[Fact]
	public void TextToDate_ConvertsIntoANewColumnAndMarksWhatItCannotRead()
	{
		var sheet = Sheet("1/2/2020", "03/15/2021 14:30", "no date", 43831.5d);
		var context = Convert(sheet, "A1:A4", FormatDayMonthYearOrder.MDY, false);
		// The source A1 keeps its text, and B1 gets the date serial: 43832 for 1/2/2020 in
		// month-day-year order. A number that is already a date (43831.5) is copied through, and
		// unreadable text is copied as it stands.
		Assert.Equal(new object[] { "1/2/2020", 43832d, new DateTime(2021, 3, 15, 14, 30, 0).ToOADate(), "no date", 43831.5d },
			new[] { "A1", "B1", "B2", "B3", "B4" }.Select(a => Cell(sheet, a)));
		Assert.Equal(context.ExcelDateTimeFormat, sheet.get_Range("B1", Type.Missing).NumberFormat);
		// 255 is pure red in Excel's colour encoding, which is the mark left on the unread cell.
		Assert.Equal(255d, System.Convert.ToDouble(sheet.get_Range("B3", Type.Missing).Interior.Color));
		// Without time: the dates lose their time of day, the date-only format is applied.
		sheet = Sheet("03/15/2021 14:30", 43831.5d);
		context = Convert(sheet, "A1:A2", FormatDayMonthYearOrder.MDY, true);
		// With ExcludeTime, the fraction of the day is dropped: 43831.5 becomes 43831, and 14:30
		// on 2021-03-15 becomes 44270.
		Assert.Equal(new object[] { 44270d, 43831d }, new[] { "B1", "B2" }.Select(a => Cell(sheet, a)));
		Assert.Equal(context.ExcelDateTimeFormatOnlyDate, sheet.get_Range("B1", Type.Missing).NumberFormat);
	}

	// Results written over the texts themselves leave hidden rows as they were.
	[Fact]
	public void TextToDate_IntoTheSelectedRange_HiddenRowsKeepTheirText()
	{
		var sheet = Sheet("1/2/2020", "3/4/2021", "5/6/2022");
		// Row 2 is hidden before the run, so its text must survive even though results overwrite
		// the selection itself.
		sheet.get_Range("A2", Type.Missing).EntireRow.Hidden = true;
		var context = new ExecutionContext { Sequence = FormatDayMonthYearOrder.MDY, ResultToSelectedRange = true };
		context.SetCurrentSelection(sheet.get_Range("A1:A3", Type.Missing));
		Assert.True(context.CheckSelection());
		typeof(TextToDateTimeOperationsModule).GetMethod("processCells", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new ProgressValueArgs { DataObj = context } });
		Assert.Equal(new object[] { 43832d, "3/4/2021", new DateTime(2022, 5, 6).ToOADate() }, new[] { "A1", "A2", "A3" }.Select(a => Cell(sheet, a)));
	}

	[Theory]
	[InlineData("15/03/2021", FormatDayMonthYearOrder.DMY, "2021-03-15 00:00")]
	[InlineData("15.03.21 9:05", FormatDayMonthYearOrder.DMY, "2021-03-15 09:05")]
	[InlineData("2021-03-15", FormatDayMonthYearOrder.YMD, "2021-03-15 00:00")]
	[InlineData("2021/15/03", FormatDayMonthYearOrder.YDM, "2021-03-15 00:00")]
	[InlineData(" March 15, 2021 2:30 PM", FormatDayMonthYearOrder.MDY, "2021-03-15 14:30")]
	[InlineData("15/03/2021", FormatDayMonthYearOrder.MDY, null)]
	public void TextToDate_TheBaseOrderReadsTheText(string text, FormatDayMonthYearOrder order, string expected)
	{
		// Only the base order set on the context is used to read each text.
		var parser = new ExecutionContext { Sequence = order }.parser;
		parser.parseWithAllFormats(text);
		// If no format reads the text, FirstOrDefault gives null. This is the month-day-year case,
		// where 15 cannot be a month.
		Assert.Equal(expected, parser.sucessfullyParsedDateResults.Select(r => r.parsedData.Value.ToString("yyyy-MM-dd HH:mm")).FirstOrDefault());
	}

	[Fact]
	public void TextToDate_RecommendsTheOrderThatReadsTheTexts_AndRefusesAnEmptyRange()
	{
		var sheet = Sheet("13/02/2020", "25/12/2020", "01/02/2020");
		var context = new ExecutionContext();
		context.SetCurrentSelection(sheet.get_Range("A1:A3", Type.Missing));
		// A first field of 13 can only be a day, so day-month-year is recommended.
		Assert.Equal(FormatDayMonthYearOrder.DMY, context.recomendedSequence);
		context.SetCurrentSelection(sheet.get_Range("A2:A3", Type.Missing));
		Assert.Equal(FormatDayMonthYearOrder.DMY, context.recomendedSequence);
		context.SetCurrentSelection(sheet.get_Range("A3", Type.Missing));
		// "01/02/2020" alone fits more than one order, so no order is recommended.
		Assert.Equal(FormatDayMonthYearOrder.unknown, context.recomendedSequence);
		context.SetCurrentSelection(sheet.get_Range("D5:D9", Type.Missing));
		// The empty range D5:D9 fails the check and shows a warning, which Warns closes.
		Assert.True(Warns(() => Assert.False(context.CheckSelection())));
	}

	// Text to Date's dialog (behind the licence check), once loaded and its start-up selection taken, offers the order the texts read; OK converts them.
	[Fact]
	public void TextToDate_DialogOffersTheOrderOfTheTexts_OkConvertsThem()
	{
		// A full host Excel is used here, with the add-in connected, because the dialog goes
		// through the add-in's start-up and licence code.
		var excel = ObroVikHost.Program.CreateExcel("");
		new _TalraRen.AddinModule().ConnectToHost(excel);
		var sheet = (Excel._Worksheet)excel.ActiveSheet;
		sheet.get_Range("A1:A3", Type.Missing).Value2 = new object[,] { { "25.12.2021" }, { "31/01/2022 08:15" }, { "7-4-2021" } };
		// The range is also selected on the sheet so the dialog's start-up selection matches the
		// context.
		sheet.get_Range("A1:A3", Type.Missing).Select();
		var context = new ExecutionContext();
		context.SetCurrentSelection(sheet.get_Range("A1:A3", Type.Missing));
		bool dmy = false;
		using (var form = new TextToDatetimeForm(context))
		using (var timer = new Timer { Interval = 500 })
		{
			timer.Tick += (s, e) =>
			{
				// The trial notice the dialog shows first is closed, as the user does.
				var notice = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f != form);
				// While any other modal window such as the trial notice is up, it is closed and
				// the tick ends there; OK is pressed only on a later tick.
				if (notice != null) { notice.Close(); return; }
				timer.Stop();
				// OK's handler is called behind the licence check, which disables the button.
				dmy = ((RadioButton)typeof(TextToDatetimeForm).GetField("radio2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Checked;
				// The handler is invoked directly with null sender and arguments, since the
				// licence check has disabled the button.
				typeof(TextToDatetimeForm).GetMethod("on_ButtonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
			};
			timer.Start();
			// ShowDialog returns only after the handler closes the dialog, and the handler is
			// expected to set OK.
			Assert.Equal(DialogResult.OK, form.ShowDialog());
		}
		Assert.True(dmy);
		// The context is filled by the dialog's OK, so this run uses the order chosen there.
		// "7-4-2021" thus reads as 7 April.
		typeof(TextToDateTimeOperationsModule).GetMethod("processCells", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new ProgressValueArgs { DataObj = context } });
		Assert.Equal(new object[] { new DateTime(2021, 12, 25).ToOADate(), new DateTime(2022, 1, 31, 8, 15, 0).ToOADate(), new DateTime(2021, 4, 7).ToOADate() },
			new[] { "B1", "B2", "B3" }.Select(a => Cell(sheet, a)));
	}

	// Regex Tools: the page of the pane builds the operation from its boxes (pattern, case option, method); the run (after the licence
	// check and the range check) writes the results into a new column right of the range, as the page's Run hands on.
	static RegexTools RunRegex(Excel._Worksheet sheet, string address, Action<RegexToolsTab, Func<string, object>> setUp)
	{
		// RegexTools is built on the sheet's own Excel instance, so the run writes into that
		// workbook.
		var tools = new RegexTools((Excel._Application)sheet.Application);
		using (var pane = new RegexToolsPane())
		{
			// The pane's control gets this RegexTools instance in its private field, so the tab
			// builds operations for it.
			typeof(RegexToolsControl).GetField("regexTools", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pane.MainControl, tools);
			RegexToolsTab tab = pane.MainControl.GetRegexToolsTab();
			// setUp receives the tab together with a function that reads any of the tab's private
			// fields by name, so tests can fill the boxes.
			setUp(tab, name => typeof(RegexToolsTab).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab));
			var item = new SelectRangeControllerItem();
			item.SetRange(sheet.get_Range(address, Type.Missing), false);
			// A false check means a warning was shown and nothing ran, and the helper then returns
			// null.
			if (!tools.CheckConditionBeforeRun(item, "Regex Tools", null, true, true, false, false))
				return null;
			var operation = typeof(RegexToolsTab).GetMethod("getOperation", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tab, null);
			// DoRun takes a list typed to the operation's base class, so that generic list is made
			// by reflection.
			var operations = (System.Collections.IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(operation.GetType().BaseType));
			operations.Add(operation);
			tools.GetType().GetMethod("DoRun", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tools, new object[] { operations, new ProgressValueArgs() });
			return tools;
		}
	}

	[Theory]
	[InlineData("radioMatch", "[a-z]\\d", false, null, "True|True|False")]
	[InlineData("radioMatch", "[a-z]\\d", true, null, "True|False|False")]
	[InlineData("radioExtract", "\\d+", false, null, "12|345|")]
	[InlineData("radioRemove", "\\d", false, null, "ab|CD|xyz")]
	[InlineData("radioReplaceWith", "(\\w)\\d+", false, "$1#", "ab#|CD#|xyz")]
	public void RegexTools_MatchExtractRemoveReplace(string method, string pattern, bool caseSensitive, string replacement, string expected)
	{
		// With "[a-z]\d", "CD345" matches only when case is ignored, and "xyz" has no digit, so it
		// never matches.
		var sheet = Sheet("ab12", "CD345", "xyz");
		var tools = RunRegex(sheet, "A1:A3", (tab, field) =>
		{
			((Control)field("comboBoxText")).Text = pattern;
			((RadioButton)field(method)).Checked = true;
			((CheckBox)field("checkBoxCaseSensitive")).Checked = caseSensitive;
			if (replacement != null) ((Control)field("comboBoxReplaceWith")).Text = replacement;
		});
		// An empty result cell reads as "", which is why an extract with nothing found ends in
		// "|".
		Assert.Equal(expected, string.Join("|", new[] { "B1", "B2", "B3" }.Select(a => System.Convert.ToString(Cell(sheet, a)))));
		Assert.Equal("ab12", Cell(sheet, "A1"));
		Assert.Equal(3, tools.ProcessedCellsCount);
		// "@" is Excel's text format, set on the result column so results are stored as text.
		Assert.Equal("@", sheet.get_Range("B1", Type.Missing).NumberFormat);
	}

	[Fact]
	public void RegexTools_AsFormulaDoublesTheQuotesOfThePatternAndReplacement()
	{
		var sheet = Sheet("say \"hi\"");
		new _TalraRen.AddinModule().ConnectToHost(sheet.Application);
		RunRegex(sheet, "A1", (tab, field) =>
		{
			((Control)field("comboBoxText")).Text = "\"(\\w+)\"";
			((RadioButton)field("radioReplaceWith")).Checked = true;
			((Control)field("comboBoxReplaceWith")).Text = "<$1>\"";
			((RadioButton)field("radioCellValuesResultAsFormula")).Checked = true;
		});
		// Inside the formula, every quote of the pattern and of the replacement is doubled, and
		// RC[-1] points at the source cell left of the result.
		Assert.Equal("=IxnenexRegexReplace2(RC[-1], \"\"\"(\\w+)\"\"\", \"<$1>\"\"\", TRUE)", sheet.get_Range("B1", Type.Missing).FormulaR1C1);
	}

	[Fact]
	public void RegexTools_AnEmptyRangeIsRefused()
	{
		var sheet = Sheet("ab12");
		Assert.True(Warns(() => Assert.Null(RunRegex(sheet, "D5:D9", (tab, field) => ((Control)field("comboBoxText")).Text = "a"))));
		// The refused run wrote nothing into E5, the column to the right of the selected range.
		Assert.Null(Cell(sheet, "E5"));
	}

	// Substring tools: what a dialog's OK hands on (the source column, the substrings range and the options) and the run the button starts.
	static SubstringContext Substrings(Excel._Worksheet sheet, SubstringOperation operation, string data, string substrings, Action<SubstringContext> options = null)
	{
		var context = new SubstringContext(operation);
		// Options are set before the selection is taken, in the same order the dialog hands them
		// on.
		options?.Invoke(context);
		context.SetCurrentSelection(sheet.get_Range(data, Type.Missing), sheet.get_Range(substrings, Type.Missing));
		// InitBeforeProcess comes before processing, and RestoreScreenUpdatingAndCalculation after
		// it, since the run changes Excel's screen updating and calculation state.
		context.InitBeforeProcess();
		// The module type is looked up by name in the context's assembly, and its private
		// processCells is invoked with the context as DataObj.
		typeof(SubstringContext).Assembly.GetType("ObroVik.SubstringOperations.SubstringOperationsModule").GetMethod("processCells", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { new ProgressValueArgs { DataObj = context } });
		context.RestoreScreenUpdatingAndCalculation();
		return context;
	}

	static Excel._Worksheet Fruit()
	{
		// Column D holds the substrings to look for, and column E holds the text that replaces or
		// is added to each one.
		var sheet = Sheet("red apple", "green pear", "Red plum");
		sheet.get_Range("D1", Type.Missing).Value2 = "red";
		sheet.get_Range("E1", Type.Missing).Value2 = "RED";
		sheet.get_Range("D2", Type.Missing).Value2 = "pear";
		sheet.get_Range("E2", Type.Missing).Value2 = "fig";
		return sheet;
	}

	/// <summary>
	/// Joins rows 1 to rows of a column with "|", and an empty cell becomes "". For example, a
	/// deleted row leaves a trailing "||".
	/// </summary>
	static string Column(Excel._Worksheet sheet, string column, int rows) =>
		string.Join("|", Enumerable.Range(1, rows).Select(r => System.Convert.ToString(Cell(sheet, column + r))));

	[Theory]
	[InlineData((int)SubstringOperation.RemoveSubstrings, " apple|green | plum")]
	[InlineData((int)SubstringOperation.ExtractSubstrings, "red|pear|Red")]
	[InlineData((int)SubstringOperation.ReplaceSubstrings, "RED apple|green fig|RED plum")]
	[InlineData((int)SubstringOperation.AddSubstrings, "redRED apple|green pearfig|RedRED plum")]
	public void Substrings_RemoveExtractReplaceAddIntoANewColumn(int operation, string expected)
	{
		var sheet = Fruit();
		// Matching ignores case by default, so "Red plum" counts as a change, and all three cells
		// change.
		Assert.Equal(3, Substrings(sheet, (SubstringOperation)operation, "A1:A3", "D1:E2").ChangedCellsCount);
		Assert.Equal(expected, Column(sheet, "B", 3));
		Assert.Equal("red apple|green pear|Red plum", Column(sheet, "A", 3));
	}

	// Every row that holds a substring goes: "red" is found in rows 1 and 3, which the suite deletes as one range of two areas.
	[Theory]
	[InlineData("D2", "red apple|Red plum|")]
	[InlineData("D1", "green pear||")]
	public void Substrings_RemoveRowsThatHoldASubstring(string substrings, string left)
	{
		var sheet = Fruit();
		// Deleting shifts the rows that remain upward. With "pear" only row 2 goes, which leaves
		// "red apple", "Red plum" and an empty third row.
		Substrings(sheet, SubstringOperation.RemoveRowsBySubstrings, "A1:A3", substrings);
		Assert.Equal(left, Column(sheet, "A", 3));
		// Removing rows writes no result column.
		Assert.Null(Cell(sheet, "B1"));
	}

	[Fact]
	public void Substrings_CaseWholeWordsAndPlace_AndNothingFoundLeavesNoColumn()
	{
		var sheet = Fruit();
		Substrings(sheet, SubstringOperation.RemoveSubstrings, "A1:A3", "D1", c => c.CaseSensitive = true);
		// With CaseSensitive, "red" no longer matches "Red plum", which is copied unchanged.
		Assert.Equal(" apple|green pear|Red plum", Column(sheet, "B", 3));
		sheet = Sheet("reddish red", "red");
		sheet.get_Range("D1", Type.Missing).Value2 = "red";
		sheet.get_Range("E1", Type.Missing).Value2 = "*";
		Substrings(sheet, SubstringOperation.ReplaceSubstrings, "A1:A2", "D1:E1", c => c.ReplaceWholeWordsOnly = true);
		// Whole words only: "reddish" keeps its "red", and only the separate word is replaced.
		Assert.Equal("reddish *|*", Column(sheet, "B", 2));
		sheet = Sheet("red", "blue");
		sheet.get_Range("D1", Type.Missing).Value2 = "red";
		sheet.get_Range("E1", Type.Missing).Value2 = "dark ";
		Substrings(sheet, SubstringOperation.AddSubstrings, "A1:A2", "D1:E1", c => c.addPlace = ObroVik.SubstringOperations.AddPlace.AtTheBeginning);
		// "blue" holds no "red", so nothing is added to it.
		Assert.Equal("dark red|blue", Column(sheet, "B", 2));
		// Nothing to change: the result column goes again.
		sheet = Sheet("kiwi", "lime");
		sheet.get_Range("D1", Type.Missing).Value2 = "pear";
		// With nothing extracted the change count is 0, B1 stays empty, and the source and
		// substring cells are untouched.
		Assert.Equal(0, Substrings(sheet, SubstringOperation.ExtractSubstrings, "A1:A2", "D1").ChangedCellsCount);
		Assert.Equal("kiwi|lime||pear", string.Join("|", new[] { "A1", "A2", "B1", "D1" }.Select(a => System.Convert.ToString(Cell(sheet, a)))));
	}

	// Whole words with delimiters: a word goes with the one delimiter after it. Text added at the start of a cell goes there
	// once, however often the substring is found.
	[Fact]
	public void Substrings_WholeWordGoesWithItsDelimiter_AndStartTextIsAddedOnce()
	{
		var sheet = Sheet("red,apple", "a red,b");
		sheet.get_Range("D1", Type.Missing).Value2 = "red";
		Substrings(sheet, SubstringOperation.RemoveSubstrings, "A1:A2", "D1", c => { c.ReplaceWholeWordsOnly = true; c.WithDelimeters = true; c.Delimiters = new[] { "," }; });
		// "a red,b" loses "red" together with its comma, which leaves "a b".
		Assert.Equal("apple|a b", Column(sheet, "B", 2));
		// The delimiter is taken as it is written: a dot is no other character.
		sheet = Sheet("red.apple", "red apple");
		sheet.get_Range("D1", Type.Missing).Value2 = "red";
		Substrings(sheet, SubstringOperation.RemoveSubstrings, "A1:A2", "D1", c => { c.ReplaceWholeWordsOnly = true; c.WithDelimeters = true; c.Delimiters = new[] { "." }; });
		// With only "." as a delimiter, a space does not end a word, so "red apple" keeps its
		// "red".
		Assert.Equal("apple|red apple", Column(sheet, "B", 2));
		sheet = Sheet("red and red", "blue");
		sheet.get_Range("D1", Type.Missing).Value2 = "red";
		sheet.get_Range("E1", Type.Missing).Value2 = "dark ";
		Substrings(sheet, SubstringOperation.AddSubstrings, "A1:A2", "D1:E1", c => c.addPlace = ObroVik.SubstringOperations.AddPlace.AtTheBeginning);
		// "red" is found twice in the first cell, yet "dark " is added at the start only once.
		Assert.Equal("dark red and red|blue", Column(sheet, "B", 2));
	}
}
