using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.NumberToWords;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.LeadingZeros;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The text tools that join with the module: each operation, behind the licence check, through the classes its button uses.
public class TextToolsJoinedTests
{
	static Excel._Worksheet NewSheet(params object[] values)
	{
		// Excel with the suite's worksheet-function add-in loaded; the module's handshake hands it the functions (NumberToWords).
		var app = ObroVikHost.Program.CreateExcel("");
		adxExcelUtils.Initialize(app, null, null);
		new _TalraRen.UDFModule(app).SetupFunctions(_TalraRen.UDFModule.Logger);
		var sheet = (Excel._Worksheet)app.ActiveSheet;
		for (int i = 0; i < values.Length; i++)
			((Excel.Range)sheet.Cells[i + 1, 1]).Value2 = values[i];
		return sheet;
	}

	static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

	// Number to Words: the dialog (opened after the licence check) takes the selected cell as the target; its OK fills it from the picked number cell.
	static string Spell(Excel._Worksheet sheet, string number, string target, bool asFormula)
	{
		sheet.get_Range(target, Type.Missing).Select();
		using (var form = new mainForm())
		{
			Field<SelectRangeControllerItem>(form, "selectRangeControllerItem").SetRange(sheet.get_Range(number, Type.Missing), false);
			Field<CheckBox>(form, "checkBoxInsertAsFormula").Checked = asFormula;
			object context = typeof(mainForm).GetMethod("GetCurrentContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
			typeof(mainForm).GetMethod("fillFormula", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new[] { context, false });
			return Field<RichTextBox>(form, "textBoxResult").Text;
		}
	}

	[Fact]
	public void NumberToWords_WritesTheWordsOrTheFormulaIntoTheSelectedCell()
	{
		var sheet = NewSheet(1234.5, 21d, "abc", null);
		Assert.Equal("One Thousand Two Hundred Thirty-Four Dollars and 50 Cents", Spell(sheet, "A1", "B1", false));
		Assert.Equal("One Thousand Two Hundred Thirty-Four Dollars and 50 Cents", Convert.ToString(sheet.get_Range("B1", Type.Missing).Value2));
		Spell(sheet, "A2", "C2", true);
		Assert.Equal("=NumberToWords(RC[-2],\"USD\",3,1,FALSE)", sheet.get_Range("C2", Type.Missing).FormulaR1C1);
		// Harmless mistakes the function checks: text is #VALUE!, an empty cell spells as empty text.
		Assert.Equal("#VALUE!", Spell(sheet, "A3", "B3", false));
		Assert.Equal("", Spell(sheet, "A4", "B4", false));
	}

	// Leading Zeros: the button takes the selection's visible used cells; the dialog (after the licence check) gives the number of digits; then the zeros are added.
	static FormatRunningParams AddZeros(Excel._Worksheet sheet, string address, int digits)
	{
		var prms = new FormatRunningParams(null);
		prms.Init(sheet.get_Range(address, Type.Missing));
		prms.FormatLength = digits;
		FormatOperationsModule.addLeadingZerrosByMaxLength(new ProgressValueArgs { DataObj = prms });
		return prms;
	}

	[Fact]
	public void LeadingZeros_TextToTheLongest_NumbersGetAZeroFormat_NothingOutsideTheUsedRange()
	{
		var sheet = NewSheet("7", "123", "45");
		Assert.False(AddZeros(sheet, "A1:A3", 3).RangeIsNumber);
		Assert.Equal(new[] { "007", "123", "045" }, new[] { "A1", "A2", "A3" }.Select(a => Convert.ToString(sheet.get_Range(a, Type.Missing).Value2)));
		((Excel.Range)sheet.Cells[1, 2]).Value2 = 42d;
		((Excel.Range)sheet.Cells[2, 2]).Value2 = 1234d;
		Assert.True(AddZeros(sheet, "B1:B2", 6).RangeIsNumber);
		Assert.Equal("000000", sheet.get_Range("B1", Type.Missing).NumberFormat);
		Assert.Equal(42d, sheet.get_Range("B1", Type.Missing).Value2);
		Assert.Equal("000042", sheet.get_Range("B1", Type.Missing).Text);
		Assert.Null(AddZeros(sheet, "D5:D9", 4).Areas);
	}

	// The dialog as the button opens it on the measured selection: it offers the longest length (Excel's MAX(LEN(...))), to which the zeros
	// are added after OK; with the range box emptied, OK warns and the dialog stays open.
	[Fact]
	public void LeadingZeros_TheDialogOffersTheLongestLength_AnEmptyRangeIsRefused()
	{
		var excel = ObroVikHost.Program.CreateExcel("");
		new _TalraRen.AddinModule().ConnectToHost(excel);
		var sheet = (Excel._Worksheet)excel.ActiveSheet;
		sheet.get_Range("A1:A3", Type.Missing).Value2 = new object[,] { { "5" }, { "123" }, { "4567" } };
		sheet.get_Range("A1:A3", Type.Missing).Select();
		var prms = new FormatRunningParams(null);
		prms.Init((Excel.Range)excel.Selection);
		string warned = null;
		using (var form = new LeadingZerroForm(prms))
		using (var timer = new Timer { Interval = 200 })
		{
			timer.Tick += (s, e) => { foreach (Form f in new System.Collections.ArrayList(Application.OpenForms)) if (f != form) { warned = f.Text; f.Close(); } };
			timer.Start();
			form.Show();
			for (int i = 0; i < 50 && Field<Control>(form, "edNumberOfDigits").Text != "4"; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
			Assert.Equal("4", Field<Control>(form, "edNumberOfDigits").Text);
			FormatOperationsModule.addLeadingZerrosByMaxLength(new ProgressValueArgs { DataObj = prms });
			Assert.Equal("0005,0123,4567", string.Join(",", new[] { "A1", "A2", "A3" }.Select(a => sheet.get_Range(a, Type.Missing).Value2)));
			warned = null;
			form.selectRangeControllerItem.SetText("", true);
			typeof(LeadingZerroForm).GetMethod("on_ButtonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
			Assert.Equal(DialogResult.None, form.DialogResult);
			Assert.Equal(ObroVik.LeadingZeros.Localization.strings.ProductNameShort, warned);
		}
	}

	// Auto Replace: the new column takes the return column's name, made unique against the source table's headers. A name cut
	// to "... (1)" by an earlier run, whose cut ends in a dot, goes on to "... (2)".
	[Fact]
	public void AutoReplace_NewColumnNameIsNumberedPastTheTakenOnes()
	{
		var headers = new System.Collections.Generic.List<string> { "ID", "Unit price in EUR, excl. VAT", "Unit price in EUR, excl.... (1)" };
		Assert.Equal("Unit price in EUR, excl... (2)", ObroVik.AddIns.xlAutoReplace.Tools.GetNewColName(headers, "Unit price in EUR, excl. VAT", false, 1));
	}
}
