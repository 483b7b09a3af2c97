using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlSumByColor;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Sum by Color, started behind the licence check through the controllers its ribbon buttons hand on to
// (the manager's doSum...ViaRibbon pass AdxThreadInfoCheck, which the licensing stand-in refuses).
public class SumByColorTests
{
	const int Red = 255, Green = 65280, Blue = 16711680;
	static _TalraRen.AddinModule module;
	static Excel.Application excel;

	static AddinManager Manager()
	{
		if (module == null)
		{
			excel = ObroVikHost.Program.CreateExcel("");
			module = new _TalraRen.AddinModule();
			module.ConnectToHost(excel);
		}
		var list = (List<IModule>)typeof(_TalraRen.AddinModule).GetField("addinManagers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
		return list.OfType<AddinManager>().Single();
	}

	static void Init(AddinManager manager, string name)
	{
		manager.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
	}

	/// <summary>A1 10, A2 5, A3 "x" on red with blue text; B1 7 on green; B2 empty on green; B3 3 unfilled; row 4 (red, 100) hidden.</summary>
	static Excel._Worksheet Sheet()
	{
		excel.Workbooks.Add(Type.Missing);
		var sheet = (Excel._Worksheet)excel.ActiveSheet;
		Func<string, Excel.Range> cell = a => sheet.get_Range(a, Type.Missing);
		cell("A1").Value2 = 10; cell("A2").Value2 = 5; cell("A3").Value2 = "x"; cell("B1").Value2 = 7; cell("B3").Value2 = 3; cell("A4").Value2 = 100;
		cell("A1:A4").Interior.Color = Red;
		cell("A1:A3").Font.Color = Blue;
		cell("B1:B2").Interior.Color = Green;
		cell("A4").EntireRow.Hidden = true;
		cell("A1:B4").Select();
		return sheet;
	}

	[Fact]
	public void AllColors_TotalsEveryFillColourOfTheSelectionIntoThePaneTable()
	{
		var manager = Manager();
		Sheet();
		Init(manager, "sumAllColorsInitModelAndController");
		var controller = manager.sumAllColorsController;
		controller.DoSumAllColorsViaRibbon(SelectColorOptions.Background);
		var view = controller.View;
		Assert.Equal(ColorType.Background, controller.Model.CurrentColorType);
		Assert.True(controller.Model.PasteEnable);
		var rows = view.TotalsTreeList.Nodes.Select(n => (ColorData)n.GetValue(view.ValueColumn)).ToDictionary(d => d.Color);
		Assert.Equal(new[] { 15.0, 2 }, new[] { rows[Red].Sum, rows[Red].Count });
		Assert.Equal(new[] { 7.0, 1 }, new[] { rows[Green].Sum, rows[Green].Count });
		Assert.Equal(3, rows.Count);
		controller.Model.CurrentTotalType = TotalType.Max;
		excel.get_Range("D1", Type.Missing).Select();
		controller.Paste(null, null);
		Assert.Equal(rows.Values.Select(d => d.Max).ToArray(), Enumerable.Range(1, 3).Select(r => Convert.ToDouble((object)excel.get_Range("D" + r, Type.Missing).Value2)).ToArray());
	}

	// The ribbon's button picks the colour type after the pane set its tab from the last one: the tab follows it,
	// and the Fill tab clicked then lists the fill colours.
	[Fact]
	public void AllColors_PaneTabFollowsTheColourTypeTheButtonPicks()
	{
		var manager = Manager();
		Sheet();
		Init(manager, "sumAllColorsInitModelAndController");
		var controller = manager.sumAllColorsController;
		controller.DoSumAllColorsViaRibbon(SelectColorOptions.Background);
		controller.DoSumAllColorsViaRibbon(SelectColorOptions.Font);
		var view = controller.View;
		Func<int[]> colors = () => view.TotalsTreeList.Nodes.Select(n => ((ColorData)n.GetValue(view.ValueColumn)).Color).ToArray();
		Assert.Same(view.tabFont, view.tabControlColorType.ActiveTab);
		Assert.Contains(Blue, colors());
		view.tabControlColorType.ActiveTab = view.tabBackground;
		Assert.Equal(ColorType.Background, controller.Model.CurrentColorType);
		Assert.Contains(Green, colors());
		Assert.DoesNotContain(Blue, colors());
	}

	[Fact]
	public void OneColor_TotalsThePickedCellsColourAndPastesThem()
	{
		var manager = Manager();
		var sheet = Sheet();
		Init(manager, "sumOnlyOneColorInitModelAndController");
		var controller = manager.sumOnlyOneColorController;
		controller.ShowPane(true);
		// The user looks at the pane a moment: 100 ms after it shows, its worker thread hands it the focus through Invoke,
		// which must find the pane still open and this thread taking messages.
		SplitWorkbookTests.Pump();
		var model = controller.Model;
		model.SetTargetColors(sheet.get_Range("A2", Type.Missing));
		model.CurrentColorType = ColorType.Font;
		controller.DoSumByColorWithProgress(CallSource.TaskPaneButton, sheet.get_Range("A1:B4", Type.Missing));
		Assert.Equal(new[] { 15.0, 3, 5, 10 }, new[] { model.CurrentData.Sum, model.CurrentData.Count, model.CurrentData.Avg, model.CurrentData.Max });
		sheet.get_Range("D1", Type.Missing).Select();
		controller.Paste(null, SumOneColorItem.ALL);
		Assert.Equal(15.0, Convert.ToDouble(sheet.get_Range("D1", Type.Missing).Value2));
		Assert.Equal(3.0, Convert.ToDouble(sheet.get_Range("D2", Type.Missing).Value2));
		Assert.Equal(0.0, Convert.ToDouble(sheet.get_Range("D9", Type.Missing).Value2));
	}

	// The rules of UDFUtil.GetTotals: a font colour counts every visible cell (text and empty as 0); a fill colour
	// leaves out empty, zero and text cells; hidden rows count for neither.
	[Theory]
	[InlineData(ColorType.Font, Blue, 15, 3, 0)]
	[InlineData(ColorType.Background, Red, 15, 2, 5)]
	[InlineData(ColorType.Background, Green, 7, 1, 7)]
	public void Totals_FontCountsEveryCellFillOnlyNumbers(ColorType type, int color, double sum, double count, double min)
	{
		Manager();
		var sheet = Sheet();
		var model = new SbcModel { CalcResult = UDFUtil.GetTotals(sheet.get_Range("A1:B4", Type.Missing)), CurrentColorType = type };
		if (type == ColorType.Font) model.TargetFontExcelColor = color; else model.TargetBackgroundExcelColor = color;
		Assert.Equal(new[] { sum, count, min }, new[] { model.CurrentData.Sum, model.CurrentData.Count, model.CurrentData.Min });
	}

	// A picked colour that no cell of the range has: no totals, and the pane leaves the rows blank instead of showing 0.
	[Fact]
	public void OneColor_PickedColourNotInTheRangeShowsNoTotals()
	{
		var manager = Manager();
		var sheet = Sheet();
		Init(manager, "sumOnlyOneColorInitModelAndController");
		var controller = manager.sumOnlyOneColorController;
		controller.ShowPane(true);
		// The user looks at the pane a moment: 100 ms after it shows, its worker thread hands it the focus through Invoke,
		// which must find the pane still open and this thread taking messages.
		SplitWorkbookTests.Pump();
		sheet.get_Range("C5", Type.Missing).Interior.Color = 12345;
		controller.Model.CurrentColorType = ColorType.Background;
		controller.Model.SetTargetColors(sheet.get_Range("C5", Type.Missing));
		controller.DoSumByColorWithProgress(CallSource.TaskPaneButton, sheet.get_Range("A1:B4", Type.Missing));
		Assert.Equal(0, controller.Model.CurrentData.Count);
		var sumRow = (_TalraRen.Sum_By_Color.CalculateItem)controller.View.GetType().GetField("calculateItemSum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller.View);
		Assert.Equal(string.Empty, sumRow.ItemValue);
	}

	// The worksheet functions by colour (the module's UDFModule, served by the worksheet-function add-in) run the suite's macro
	// workbook: installed as the module installs it, Excel opens it at its next start. Cell formulas give the colour's sum and
	// count as the suite totals them; an error in a cell of the colour is the sum's error.
	[Fact]
	public void WorksheetFunctions_SumAndCountByColourGiveTheTotals()
	{
		Assert.True(ObroVik.AddIns.XlamAddinUtils.InstallXlamAddin(_TalraRen.AddinImages.xl_suite, "Tests", _TalraRen.AddinModule.GetProgIDWithTimeStamp(), false));
		try
		{
			module?.Disconnect();
			module = null;
			Manager();
		}
		finally { ObroVik.AddIns.XlamAddinUtils.UnregisterXlamAddin(); }
		var sheet = Sheet();
		Func<string, Excel.Range> cell = a => sheet.get_Range(a, Type.Missing);
		cell("D1").Formula = "=IxnenexSumByColor(A1:B4,A2)";
		cell("D2").Formula = "=IxnenexCountByColor(A1:B4,B1)";
		Assert.Equal(new object[] { 15.0, 1.0 }, new[] { cell("D1").Value2, cell("D2").Value2 });
		cell("B2").Formula = "=1/0";
		cell("D3").Formula = "=IxnenexSumByColor(A1:B4,B1)";
		Assert.Equal("#DIV/0!", cell("D3").Text);
	}

	// The module's text-joining worksheet function (UDFModule's abGetText, served by the worksheet-function add-in) cuts what it joins
	// to what a cell holds, the separators counted: of two texts just under the limit together, the second comes cut.
	[Fact]
	public void WorksheetFunctions_JoinedTextStaysWithinWhatACellHolds()
	{
		Manager();
		excel.Workbooks.Add(Type.Missing);
		var sheet = (Excel._Worksheet)excel.ActiveSheet;
		Func<string, Excel.Range> cell = a => sheet.get_Range(a, Type.Missing);
		cell("A1").Value2 = new string('a', 20000);
		cell("A2").Value2 = new string('b', 12766);
		cell("A3").Value2 = "; ";
		cell("B1").Formula = "=abGetText(A3,TRUE,A1,A2)";
		Assert.Equal(new string('a', 20000) + "; " + new string('b', 12764), cell("B1").Value2);
	}
}
