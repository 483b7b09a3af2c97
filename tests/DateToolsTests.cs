using System;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlDateTimeCalculator;
using ObroVik.MSO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using DP = ObroVik.AddIns.xlDatePicker;

public class DateToolsTests
{
	class Host : ADXAddinModule, IMainModule
	{
		public ADXExcelAppEvents GetEvents() { return new ADXExcelAppEvents(); }
		public ADXAddinModule Instance { get { return this; } }
		public bool GetUserControl() { return false; }
	}

	// A workbook with dates in A1:A2; the calculator's manager joined to it as the module does.
	static Excel._Worksheet NewBook()
	{
		var app = new Excel.ApplicationClass();
		adxExcelUtils.Initialize(app, null, null);
		app.Workbooks.Add(Type.Missing);
		var host = new Host();
		host.ConnectToHost(app);
		new AddinManager(host);
		var sheet = (Excel._Worksheet)app.ActiveSheet;
		sheet.get_Range("A1", Type.Missing).Value2 = "1/15/2020";
		sheet.get_Range("A2", Type.Missing).Value2 = "3/1/2024";
		return sheet;
	}

	static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	// The wizard on C1 as the button opens it (past the licence check): the tab and the editors' texts as typed, then Insert.
	// Returns the caption of a message box the wizard showed instead (closed at once), or null.
	static string Insert(Excel._Worksheet sheet, int tab, params string[] editorTexts)
	{
		Excel.Range target = sheet.get_Range("C1", Type.Missing);
		string message = null;
		using (var form = new xutMainForm(adxRangeUtils.GetLocalAddress(target, true), null, null, false) { CurrentSheetName = sheet.Name, CurrentBookName = "Book1" })
		using (var timer = new Timer { Interval = 200 })
		{
			form.Show();
			Field<ObroVik.AddIns.AdxControls.TabControl>(form, "mainTabControl").ActiveTabIndex = tab;
			for (int i = 0; i < editorTexts.Length; i += 2)
				Field<Control>(form, editorTexts[i]).Text = editorTexts[i + 1];
			timer.Tick += (s, e) =>
			{
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f != form) { message = f.Text; f.Close(); }
			};
			timer.Start();
			form.onButtonInsert_Click(null, EventArgs.Empty);
		}
		return message;
	}

	static string FormulaC1(Excel._Worksheet sheet)
	{
		return Convert.ToString(sheet.get_Range("C1", Type.Missing).Formula);
	}

	[Fact]
	public void Calculator_AddAndSubtractInsertTheFormulaAndDateFormat()
	{
		var sheet = NewBook();
		Assert.Null(Insert(sheet, 0, "textBoxSelectRange", "A1", "textBoxMonths", "2"));
		Assert.Equal("=EDATE($A$1,+2)", FormulaC1(sheet));
		Assert.Equal(Consts.ShortDateFormat, sheet.get_Range("C1", Type.Missing).NumberFormat);
		Assert.Null(Insert(sheet, 1, "textBoxSelectRange", "A1", "textBoxYears", "1", "textBoxDays", "10"));
		Assert.Equal("=DATE(YEAR($A$1)-1,MONTH($A$1)-0,DAY($A$1)-10)", FormulaC1(sheet));
	}

	[Fact]
	public void Calculator_DifferenceAndAgeInsertDatedif()
	{
		var sheet = NewBook();
		Assert.Null(Insert(sheet, 2, "textBoxDate1", "A1", "textBoxDate2", "A2"));
		Assert.Equal("=DATEDIF(IF($A$1<$A$2,$A$1,$A$2),IF($A$1>$A$2,$A$1,$A$2),\"d\")&\" days \"", FormulaC1(sheet));
		Assert.Null(Insert(sheet, 3, "textBoxDateOfBirth", "A1"));
		Assert.StartsWith("=IF(AND($A$1>TODAY(),DATEDIF(", FormulaC1(sheet));
		Assert.EndsWith(",\"y\")&\" years \"", FormulaC1(sheet));
	}

	[Fact]
	public void Calculator_EmptyStartDateWarnsAndWritesNothing()
	{
		var sheet = NewBook();
		Assert.Equal(ObroVik.AddIns.xlDateTimeCalculator.Localization.strings.ProductNameShort, Insert(sheet, 0, "textBoxSelectRange", "", "textBoxDays", "3"));
		Assert.Equal("", FormulaC1(sheet));
	}

	// A cell whose formula the calculator built opens again on its tab.
	[Fact]
	public void Calculator_ParsesItsOwnFormulaBack()
	{
		NewBook();
		Parse.InputFormula = "=EDATE(A1,+2)";
		Assert.True(Parse.Check());
		Assert.Equal(Parse.Operations.Add, Parse.StartOperation);
		Parse.InputFormula = "=SUM(A1:A2)";
		Assert.False(Parse.Check());
	}

	// A lambda call opens again with each argument in its own slot, also where a typed date holds a comma;
	// a subtraction keeps its sign after another formula was opened; a call short of arguments is not taken.
	[Fact]
	public void Calculator_ParsesLambdaCallsBack()
	{
		NewBook();
		Parse.InputFormula = "=EDATE(A1,+2)";
		Assert.True(Parse.Check());
		Parse.InputFormula = "=abDateSub(DATEVALUE(\"Jan 15, 2020\"),4,5,0,6,0,0,0)";
		Assert.True(Parse.Check());
		Assert.Equal(Parse.Operations.Subtract, Parse.StartOperation);
		Assert.Equal("-", CalcData.Sign);
		Assert.Equal(new[] { "Jan 15, 2020", "4", "5", "6" }, new[] { CalcData.StartDate.Value, CalcData.Years.Value, CalcData.Months.Value, CalcData.Days.Value });
		Parse.InputFormula = "=abDateAge(\"Y + M + D\",DATEVALUE(\"May 17, 1990\"),TODAY(),TRUE,FALSE,FALSE)";
		Assert.True(Parse.Check());
		Assert.Equal(Parse.Operations.Age, Parse.StartOperation);
		Assert.Equal("May 17, 1990", AgeData.Date1.Value);
		Assert.True(AgeParser.AddTextLabelCheck);
		Parse.InputFormula = "=abDateDiff(\"Y + M + D\",DATEVALUE(\"May 17, 1990\"),DATEVALUE(\"Jan 15, 2020\"),TRUE,FALSE,FALSE,FALSE,FALSE,FALSE)";
		Assert.True(Parse.Check());
		Assert.Equal(new[] { "May 17, 1990", "Jan 15, 2020" }, new[] { DiffData.Date1.Value, DiffData.Date2.Value });
		Assert.True(DiffTimeParse.AddTextLabelCheck);
		Parse.InputFormula = "=abDateDiff(\"Y + M + D\",A1,A2,TRUE)";
		Assert.False(Parse.Check());
	}

	// Date Picker: a workbook whose active cell is B2 holding "abc", the picker's manager joined to it as the module does
	// and switched on as its ribbon button does once the licence check passes (EnablePicker).
	static DP.AddinManager NewPicker(out Excel._Worksheet sheet)
	{
		var app = new Excel.ApplicationClass();
		adxExcelUtils.Initialize(app, null, null);
		app.Workbooks.Add(Type.Missing);
		var host = new Host();
		host.ConnectToHost(app);
		var manager = new DP.AddinManager(host);
		sheet = (Excel._Worksheet)app.ActiveSheet;
		sheet.get_Range("B2", Type.Missing).Value2 = "abc";
		sheet.get_Range("B2", Type.Missing).Select();
		Call(manager, "EnablePicker", true, false, false);
		return manager;
	}

	static object Call(object o, string name, params object[] args)
	{
		return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(o, args);
	}

	// Opens the calendar popup for the active cell as the smart tag's click does, runs the steps on it one at a time
	// (each when the previous one's posted work has run), and answers a confirmation box with the given button
	// (a step that opens a box posts its work: the timer waits while its own tick runs).
	static void InPicker(DP.AddinManager manager, string answer, params Action<DP.DatePickerWizard>[] steps)
	{
		int step = 0;
		using (var timer = new Timer { Interval = 300 })
		{
			timer.Tick += (s, e) =>
			{
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f is DP.DatePickerWizard && step < steps.Length) steps[step++]((DP.DatePickerWizard)f);
					else if (!(f is DP.DatePickerWizard)) Press(f, answer);
			};
			timer.Start();
			Call(manager, "DoShowPicker", new DP.SmartTagContext(IntPtr.Zero, "$B$2", new System.Drawing.Rectangle(100, 100, 64, 20)));
		}
		Call(manager, "EnablePicker", false, false, false);
	}

	static void Press(Control parent, string text)
	{
		foreach (Control c in parent.Controls)
			if (c is Button && c.Text.Replace("&", "") == text) ((Button)c).PerformClick();
			else Press(c, text);
	}

	// A day cell of the popup's calendar clicked (twice, which also closes the popup, as a double click does).
	static Action<DP.DatePickerWizard> Click(DateTime date, bool close)
	{
		return wizard =>
		{
			var view = Field<DP.DatePickerControl>(wizard, "datePickerControl").MainView;
			view.OnDateCellClick(Field<DP.CalendarGridView>(view, "gridView").FindCell(new DP.DatePack(date)), close);
		};
	}

	static object B2(Excel._Worksheet sheet) { return sheet.get_Range("B2", Type.Missing).get_Value(Type.Missing); }

	[Fact]
	public void Picker_DateClickedInTheCalendarIsWrittenToTheActiveCell()
	{
		Excel._Worksheet sheet;
		var manager = NewPicker(out sheet);
		var date = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15);
		InPicker(manager, null, Click(date, true));
		Assert.Equal(date, B2(sheet));
		Assert.Equal(date, manager.LastUsedDate);
	}

	// A cell holding a date opens the calendar on that date's month, not on today's.
	[Fact]
	public void Picker_OpensOnTheMonthOfTheCellsDate()
	{
		Excel._Worksheet sheet;
		var manager = NewPicker(out sheet);
		sheet.get_Range("B2", Type.Missing).set_Value(Type.Missing, new DateTime(2023, 3, 10));
		DateTime shown = DateTime.MinValue;
		InPicker(manager, null, w => shown = Field<DP.DatePickerControl>(w, "datePickerControl").MainView.CurrentDate, w => w.BeginInvoke((Action)(() => w.DialogResult = DialogResult.Cancel)));
		Assert.Equal(new DateTime(2023, 3, 10), shown);
		Assert.Equal(new DateTime(2023, 3, 10), B2(sheet));
	}

	// Switching the calendar to years while it shows 29 February shows the decade.
	[Fact]
	public void Picker_YearsViewOnALeapDay()
	{
		Excel._Worksheet sheet;
		var manager = NewPicker(out sheet);
		sheet.get_Range("B2", Type.Missing).set_Value(Type.Missing, new DateTime(2024, 2, 29));
		Exception error = null;
		DateTime start = DateTime.MinValue;
		InPicker(manager, null, w =>
		{
			var view = Field<DP.DatePickerControl>(w, "datePickerControl").MainView;
			try { view.PreviewMode = DP.CalendarPreviewMode.Years; start = view.StartDate; }
			catch (Exception e) { error = e; }
		}, w => w.BeginInvoke((Action)(() => w.DialogResult = DialogResult.Cancel)));
		Assert.Null(error);
		Assert.Equal(2017, start.Year);
	}

	// The context menu's Today item writes today's date to the active cell.
	[Fact]
	public void Picker_TodayItemWritesToday()
	{
		Excel._Worksheet sheet;
		var manager = NewPicker(out sheet);
		typeof(DP.AddinManager).GetMethod("ButtonToday_OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { null, null, false });
		Call(manager, "EnablePicker", false, false, false);
		Assert.Equal(DateTime.Today, B2(sheet));
	}

	// Closing the popup with Escape after picking asks first; "No" puts the cell's own value back.
	[Fact]
	public void Picker_EscapeAfterPickingRestoresTheCell()
	{
		Excel._Worksheet sheet;
		var manager = NewPicker(out sheet);
		var date = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15);
		object picked = null;
		InPicker(manager, "No", Click(date, false), w => picked = B2(sheet), w => w.BeginInvoke((Action)(() => w.DialogResult = DialogResult.Cancel)));
		Assert.Equal(date, picked);
		Assert.Equal("abc", B2(sheet));
	}

	// A locked cell on a protected sheet: the popup says it is read-only, and a date picked in it does not go in (Excel refuses the write).
	[Fact]
	public void Picker_ALockedCellOfAProtectedSheetIsReadOnly()
	{
		Excel._Worksheet sheet;
		var manager = NewPicker(out sheet);
		sheet.Protect(Type.Missing);
		string caption = null;
		InPicker(manager, null, w => caption = w.Text, Click(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15), true));
		Assert.EndsWith("(Read-only)", caption);
		Assert.Equal("abc", B2(sheet));
	}

	// Excel's 1900 date system counts 29-Feb-1900, which never was: days before March shift by one each way.
	[Theory]
	[InlineData(false, "1900-01-15", "1900-01-16", "1900-01-14")]
	[InlineData(false, "2024-03-05", "2024-03-05", "2024-03-05")]
	[InlineData(true, "1903-05-01", "1904-01-01", "1903-05-01")]
	public void Picker_DatesFollowTheWorkbookDateSystem(bool date1904, string date, string fromCell, string toCell)
	{
		Assert.Equal(DateTime.Parse(fromCell), DP.ExcelHelper.GetDateFrom(DateTime.Parse(date), date1904));
		Assert.Equal(DateTime.Parse(toCell), DP.ExcelHelper.GetDateTo(DateTime.Parse(date), date1904));
	}
}
