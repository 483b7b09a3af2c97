using System;
using Xunit;
using ObroVik.AddIns.xlSelectSpecialCells;
using Excel = Microsoft.Office.Interop.Excel;

// Select Special Cells (joins with the module): its button, behind the licence check, shows SelectSpecialCellsTaskPane
// (InitControls); the pane's MainControls select the cells of the range by type, by value or by format (DoSelect).
[Collection("Serial")]
public class SelectSpecialCellsTests
{
	/// <summary>
	/// Static and created once, so the add-in connects to the host only once for the whole
	/// collection; "Serial" keeps these tests from running at the same time.
	/// </summary>
	static _TalraRen.AddinModule module;

	static Excel.Range Cell(string a) => ((Excel._Worksheet)ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveSheet).get_Range(a, Type.Missing);

	/// <summary>
	/// Relative A1 address, so several areas read as "C1,A2,B3".
	/// </summary>
	static string Selected() => ((Excel.Range)ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Selection).get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

	/// <summary>A sheet of the rows, the active cell, and the pane as the button opens it once the licence check lets it (the stand-in refuses).</summary>
	static MainControls Open(string rows, string active)
	{
		if (module == null)
		{
			module = new _TalraRen.AddinModule();
			module.ConnectToHost(ObroVikHost.Program.CreateExcel(""));
		}
		var excel = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp;
		var sheet = (Excel._Worksheet)excel.Workbooks.Add(Type.Missing).ActiveSheet;
		// ';' splits rows, ',' splits cells, and an empty cell stays blank; "1,x,;,2,y;3,,z"
		// leaves C1, A2 and B3 empty.
		string[] lines = rows.Split(';');
		for (int r = 0; r < lines.Length; r++)
		{
			string[] cells = lines[r].Split(',');
			for (int c = 0; c < cells.Length; c++)
				if (cells[c].Length > 0)
					((Excel.Range)sheet.Cells[r + 1, c + 1]).Value2 = double.TryParse(cells[c], out double d) ? (object)d : cells[c];
		}
		// The pane's range starts from this cell's region: A1 in "1,x,;,2,y;3,,z" gives $A$1:$C$3.
		Cell(active).Select();
		var manager = AddinManager.Getinstance();
		manager.enableTaskPane = true;
		ObroVik.AddIns.Common.XlTaskPanesManager.ShowTaskPane(manager.TaskPaneItem, true);
		var pane = (SelectSpecialCellsTaskPane)manager.TaskPaneItem.TaskPaneInstance;
		pane.InitControls(0);
		// Lets the messages from showing the pane and from InitControls be handled before the
		// controls are read.
		System.Windows.Forms.Application.DoEvents();
		return pane.mainControls;
	}

	[Fact]
	public void ByType_BlanksOfTheActiveCellsRegion_ConstantsOnlyOfTheKindsChecked()
	{
		var c = Open("1,x,;,2,y;3,,z", "A1");
		Assert.Equal("$A$1:$C$3", c.textRange.Text);
		c.comboTypes.SelectedIndex = 0;
		Assert.Equal(3, c.DoSelect(0));
		Assert.Equal("C1,A2,B3", Selected());
		c.comboTypes.SelectedIndex = 3;
		foreach (var box in c.checkKinds) box.Checked = false;
		c.checkKinds[1].Checked = true;
		Assert.Equal(3, c.DoSelect(0));
		// Only kind 1 is checked, so only the text constants x, y and z are found; 3 cells in two
		// areas.
		Assert.Equal("B1,C2:C3", Selected());
		Assert.Contains("3", c.labelResult.Text);
	}

	[Fact]
	public void ByValue_NumbersGreaterThanTheValueTyped()
	{
		var c = Open("5,a;12,b;7,c;20,d", "A1");
		c.radioValueTypes[0].Checked = true;
		c.comboMethods.SelectedItem = new SelectMethod(ValuesMethods.Greater, "", "", "", true, false);
		c.textValue1.Text = "6";
		Assert.Equal(3, c.DoSelect(1));
		// Numbers greater than 6 are 12, 7 and 20; the text in column B is left out because number
		// values were chosen.
		Assert.Equal("A2,A3,A4", Selected());
	}

	[Fact]
	public void ByFormat_CellsBoldAndFilledLikeTheActiveCell()
	{
		var c = Open("1,2;3,4;5,6", "B2");
		foreach (string a in new[] { "A1", "B2", "A3" }) Cell(a).Font.Bold = true;
		foreach (string a in new[] { "B2", "A3", "B3" }) Cell(a).Interior.Color = 255;
		Cell("B2").Select();
		foreach (var box in c.checkFormats) box.Checked = false;
		c.checkFormats[2].Checked = true;
		Assert.Equal(3, c.DoSelect(2));
		Assert.Equal("A1,B2,A3", Selected());
		c.checkFormats[1].Checked = true;
		// DoSelect left the found cells selected, so B2 is made active again as the reference
		// format.
		Cell("B2").Select();
		Assert.Equal(2, c.DoSelect(2));
		Assert.Equal("B2,A3", Selected());
	}

	[Theory]
	[InlineData(0, ValuesMethods.Equal, "2", "", "A2,A4")]
	[InlineData(0, ValuesMethods.NotEqual, "2", "", "A1,A3,A5")]
	[InlineData(0, ValuesMethods.Less, "2", "", "A1")]
	[InlineData(0, ValuesMethods.IntheRange, "2", "3", "A2,A3,A4")]
	[InlineData(0, ValuesMethods.Outoftherange, "2", "3", "A1,A5")]
	[InlineData(0, ValuesMethods.Maximum, "", "", "A5")]
	[InlineData(0, ValuesMethods.Minimum, "", "", "A1")]
	[InlineData(0, ValuesMethods.Uniques, "", "", "A1,A3,A5")]
	[InlineData(1, ValuesMethods.Equal, "PEAR", "", "B2")]
	[InlineData(1, ValuesMethods.Contain, "ap", "", "B1,B3")]
	[InlineData(1, ValuesMethods.NotContain, "ap", "", "B2,B4,B5")]
	[InlineData(1, ValuesMethods.BeginWith, "gr", "", "B3")]
	[InlineData(1, ValuesMethods.EndWith, "e", "", "B1,B3")]
	[InlineData(1, ValuesMethods.Uniques, "", "", "B1,B2,B3")]
	[InlineData(0, ValuesMethods.Greater, "two", "", null)]
	public void ValueRules_OnlyCellsOfTheKindChosen(int valuesType, ValuesMethods method, string v1, string v2, string expected)
	{
		// Column A holds 2 twice and column B holds kiwi twice, so Uniques leaves out both copies;
		// "PEAR" finding B2 shows text matching ignores case; a non-number in a numeric rule gives
		// null.
		Open("1,apple;2,pear;3,grape;2,kiwi;9,kiwi", "A1");
		var rule = MainControls.GetMethods(valuesType == 1).Find(m => m.Method == method);
		var found = MainControls.FindByValue(Cell("A1:B5"), rule, valuesType, v1, v2);
		Assert.Equal(expected, found?.get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
	}

	[Fact]
	public void TextRulesAreOfferedOnlyForText()
	{
		Assert.DoesNotContain(MainControls.GetMethods(false), m => m.OnlyForText);
		Assert.Equal(13, MainControls.GetMethods(true).Count);
		Assert.False(MainControls.GetMethods(false).Find(m => m.Method == ValuesMethods.Maximum).ToVisible);
	}

	[Fact]
	public void NothingFound_SaysSo_SelectionStays_BadRangeAsksForACorrectOne()
	{
		var c = Open("1,2;3,4", "A1");
		c.comboTypes.SelectedIndex = 1;
		int count = -1;
		// A sheet of numbers only has nothing for type 1; the count is 0, a box says so and the
		// selection stays on A1.
		string shown = MessageBoxes.Answering(() => count = c.DoSelect(0));
		Assert.Equal(0, count);
		Assert.Contains(ObroVik.AddIns.xlSelectSpecialCells.Localization.messages.NoCellsFound, shown);
		Assert.Equal("A1", Selected());
		// "A1:" is not a valid address, so a box asks for a correct range.
		c.textRange.Text = "A1:";
		shown = MessageBoxes.Answering(() => count = c.DoSelect(0));
		Assert.Contains(ObroVik.AddIns.xlSelectSpecialCells.Localization.messages.RangeError, shown);
	}
}
