using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlSwop;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Swap Ranges and Flip Range, started behind the licence check through the forms their buttons open
// (the managers refuse at the check: the licence stand-in always refuses). The managers join with the module.
public class SwopTests
{
	static _TalraRen.AddinModule module;
	static Excel.Application excel;
	const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

	static Excel._Worksheet NewSheet(params string[] rows)
	{
		if (module == null)
		{
			excel = ObroVikHost.Program.CreateExcel("");
			module = new _TalraRen.AddinModule();
			module.ConnectToHost(excel);
		}
		excel.Workbooks.Add(Type.Missing);
		var sheet = (Excel._Worksheet)excel.ActiveSheet;
		for (int r = 0; r < rows.Length; r++)
		{
			string[] cells = rows[r].Split(',');
			for (int c = 0; c < cells.Length; c++)
				((Excel.Range)sheet.Cells[r + 1, c + 1]).Formula = cells[c];
		}
		return sheet;
	}

	static string Text(Excel._Worksheet sheet, string address)
	{
		return string.Join(",", sheet.get_Range(address, Type.Missing).Cells.Cast<Excel.Range>().Select(c => Convert.ToString(c.Formula)));
	}

	/// <summary>Runs the action and closes the message boxes it shows; returns their texts.</summary>
	static string Answering(Action action)
	{
		var shown = new StringWriter();
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().GetField("msgbox_text", Flags) != null).ToArray())
			{
				shown.WriteLine(f.GetType().GetField("msgbox_text", Flags).GetValue(f));
				f.Close();
			}
		};
		timer.Start();
		try { action(); } finally { timer.Stop(); }
		return shown.ToString();
	}

	/// <summary>Swap's form with the two ranges set and the formula option chosen; OK pressed.</summary>
	static string SwapOk(string first, string second, string formulaOption = "radioMoveFormulaRefrences")
	{
		using (var info = new AdxThreadInfo(ObroVik.AddIns.xlSwop.Swop.Consts.GetThreadInfoProperties()))
		using (var form = new SwopForm(first, second, info))
		{
			((ObroVik.AddIns.Controllers.SelectRangeControllerItem)typeof(SwopForm).GetField("selectRangeControllerItemRange1", Flags).GetValue(form)).Reset(first);
			((ObroVik.AddIns.Controllers.SelectRangeControllerItem)typeof(SwopForm).GetField("selectRangeControllerItemRange2", Flags).GetValue(form)).Reset(second);
			((CheckBox)typeof(SwopForm).GetField("checkBoxBackup", Flags).GetValue(form)).Checked = false;
			((RadioButton)typeof(SwopForm).GetField(formulaOption, Flags).GetValue(form)).Checked = true;
			return Answering(() => typeof(SwopForm).GetMethod("onButtonOK_Click", Flags).Invoke(form, new object[] { null, EventArgs.Empty }));
		}
	}

	// Swap: the two ranges change places, values and formulas.
	[Fact]
	public void Swap_ExchangesTheTwoRanges()
	{
		var sheet = NewSheet("1,x", "2,y", "=A1+A2,z");
		sheet.get_Range("A1", Type.Missing).Select();
		Assert.Equal("", SwapOk("A1:A2", "B1:B2"));
		Assert.Equal("x,y", Text(sheet, "A1:A2"));
		Assert.Equal("1,2", Text(sheet, "B1:B2"));
	}

	// Keep cell references: formulas moved to another sheet get the sheet they read from (the formula parser);
	// what already names a sheet, a #REF! and a text in quotes stay as they are.
	[Theory]
	[InlineData("=B1", "=Data!B1")]
	[InlineData("=SUM(B1:B2)*2", "=SUM(Data!B1:B2)*2")]
	[InlineData("=Other!B1+$C$2", "=Other!B1+Data!$C$2")]
	[InlineData("=IF(B1>1,\"B1\",#REF!)", "=IF(Data!B1>1,\"B1\",#REF!)")]
	[InlineData("=IF(B1>1,\"B1)\",C1)", "=IF(Data!B1>1,\"B1)\",Data!C1)")]
	[InlineData("=(\"B1)\"&C1)&B2", "=(\"B1)\"&Data!C1)&Data!B2")]
	public void SwapKeepingReferences_AddsTheSheetToMovedFormulas(string formula, string moved)
	{
		var data = NewSheet();
		data.Name = "Data";
		((Excel.Range)data.Cells[1, 1]).Formula = formula;
		var other = (Excel._Worksheet)((Excel._Workbook)data.Parent).Worksheets.Add(Type.Missing, data, Type.Missing, Type.Missing);
		other.Name = "Other";
		((Excel.Range)other.Cells[1, 1]).Formula = "5";
		data.Activate();
		data.get_Range("A1", Type.Missing).Select();
		SwapOk("Data!A1", "Other!A1", "radioSaveFormulaRefrences");
		Assert.Equal(moved, Text(other, "A1"));
		Assert.Equal("5", Text(data, "A1"));
	}

	// The mistakes the form checks before a swap: ranges of different sizes, ranges that overlap. Nothing changes.
	[Theory]
	[InlineData("A1:A2", "B1:B3", "same number of rows and columns")]
	[InlineData("A1:A2", "A2:A3", "must not overlap")]
	public void Swap_RefusesRangesItCannotSwap(string first, string second, string message)
	{
		var sheet = NewSheet("1,x", "2,y", "3,z");
		sheet.get_Range("A1", Type.Missing).Select();
		Assert.Contains(message, SwapOk(first, second));
		Assert.Equal("1,2,3,x,y,z", Text(sheet, "A1:A3") + "," + Text(sheet, "B1:B3"));
	}

	// Swap with formulas: adjusting moves a formula's relative references with it, keeping leaves them as written,
	// values only puts what the formula gives.
	[Theory]
	[InlineData("radioMoveFormulaRefrences", "1,=E1*2")]
	[InlineData("radioSaveFormulaRefrences", "1,=B1*2")]
	[InlineData("radioOnlyValues", "1,10")]
	public void SwapWithFormulas_AdjustsKeepsOrTakesTheValue(string formulaOption, string second)
	{
		var sheet = NewSheet("1,5,,x", "=B1*2,6,,y");
		sheet.get_Range("A1", Type.Missing).Select();
		Assert.Equal("", SwapOk("A1:A2", "D1:D2", formulaOption));
		Assert.Equal("x,y", Text(sheet, "A1:A2"));
		Assert.Equal(second, Text(sheet, "D1:D2"));
	}

	/// <summary>Flip's form with the range set and the formula option chosen; OK pressed.</summary>
	static void FlipOk(string type, string address, string formulaOption = "radioMoveFormulaRefrences")
	{
		using (var info = new AdxThreadInfo(ObroVik.AddIns.xlSwop.Swop.Consts.GetThreadInfoProperties()))
		using (var form = new FlipForm(address, (FlipFormType)Enum.Parse(typeof(FlipFormType), type), info))
		{
			((ObroVik.AddIns.Controllers.SelectRangeControllerItem)typeof(FlipForm).GetField("selectRangeControllerItem", Flags).GetValue(form)).Reset(address);
			((CheckBox)typeof(FlipForm).GetField("checkBoxBackup", Flags).GetValue(form)).Checked = false;
			((RadioButton)typeof(FlipForm).GetField(formulaOption, Flags).GetValue(form)).Checked = true;
			Assert.Equal("", Answering(() => typeof(FlipForm).GetMethod("onButtonOK_Click", Flags).Invoke(form, new object[] { null, EventArgs.Empty })));
		}
	}

	// Flip: the range is turned upside down (rows) or left to right (columns); the form hands the flip to the manager.
	[Theory]
	[InlineData("Vertical", "A1:B3", "3,c,2,b,1,a")]
	[InlineData("Horizontal", "A1:B3", "a,1,b,2,c,3")]
	public void Flip_ReversesRowsOrColumns(string type, string address, string flipped)
	{
		var sheet = NewSheet("1,a", "2,b", "3,c");
		sheet.get_Range("A1", Type.Missing).Select();
		FlipOk(type, address);
		Assert.Equal(flipped, Text(sheet, address));
	}

	// Flip with formulas, as Swap: a formula moved two rows down reads two rows further down, keeps what it read, or becomes its value.
	[Theory]
	[InlineData("radioMoveFormulaRefrences", "3,2,=B5*2")]
	[InlineData("radioSaveFormulaRefrences", "3,2,=B3*2")]
	[InlineData("radioOnlyValues", "3,2,14")]
	public void FlipWithFormulas_AdjustsKeepsOrTakesTheValue(string formulaOption, string flipped)
	{
		var sheet = NewSheet("=B3*2,5", "2,6", "3,7");
		sheet.get_Range("A1", Type.Missing).Select();
		FlipOk("Vertical", "A1:A3", formulaOption);
		Assert.Equal(flipped, Text(sheet, "A1:A3"));
	}
	static string MergeSame(Excel._Worksheet sheet, string address)
	{
		var e = new ObroVik.AddIns.Templates.ProgressValueArgs { DataObj = new MergeSameParams(sheet.get_Range(address, Type.Missing), false) };
		new ActionProcess(excel).MergeSameExecute(e);
		var used = sheet.UsedRange.Cells.Cast<Excel.Range>().Where(c => (bool)c.MergeCells).Select(c => c.MergeArea.get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
		return string.Join(" ", used.Distinct());
	}

	// Merge Same (as its form's OK hands on): each column's runs of equal adjacent values become one merged block; a run never crosses columns
	[Fact]
	public void MergeSameMergesRunsOfEqualValuesColumnByColumn()
	{
		var sheet = NewSheet("a,x", "a,x", "a,y", "b,y", "1,y");
		Assert.Equal("A1:A3 B1:B2 B3:B5", MergeSame(sheet, "A1:B5"));
	}

	// Its rules: text is compared by ordinal (case counts), text never matches a number, numbers match within 1e-7
	[Theory]
	[InlineData("Abc", "abc", "")]
	[InlineData("1", 1.0, "")]
	[InlineData(2.0, 2.00000001, "A1:A2")]
	[InlineData(2.0, 2.001, "")]
	public void MergeSameRules(object first, object second, string merged)
	{
		var sheet = NewSheet();
		sheet.get_Range("A1:A2", Type.Missing).Value2 = new object[,] { { first }, { second } };
		Assert.Equal(merged, MergeSame(sheet, "A1:A2"));
	}

	// A block merged down the column at the range's top is stepped over as a whole; the runs below it are still merged
	[Fact]
	public void MergeSameMergesTheRunsBelowABlockAtTheTop()
	{
		var sheet = NewSheet("a", "", "b", "b");
		sheet.get_Range("A1:A2", Type.Missing).Merge(Type.Missing);
		Assert.Equal("A1:A2 A3:A4", MergeSame(sheet, "A1:A4"));
	}

	// A harmless mistake it checks: a block merged across two columns is neither joined to the run above nor extended
	[Fact]
	public void MergeSameLeavesBlocksAcrossColumnsAlone()
	{
		var sheet = NewSheet("a,a", "a,a", "a,b");
		sheet.get_Range("A2:B2", Type.Missing).Merge(Type.Missing);
		Assert.Equal("A2:B2", MergeSame(sheet, "A1:B3"));
	}
	// Unmerge (its processor; the Unmerge form is not in the source): each merged block is split and every former cell gets the block's formula
	[Fact]
	public void UnmergeSameFillsEveryCellOfABlock()
	{
		var sheet = NewSheet("a,x", ",y", ",z");
		sheet.get_Range("A1:A3", Type.Missing).Merge(Type.Missing);
		using (var processor = new UnMergeSameProcessor(sheet.get_Range("A1:B3", Type.Missing), new ObroVik.AddIns.Templates.ProgressValueArgs()))
			processor.Process();
		Assert.Equal("", string.Join(" ", sheet.UsedRange.Cells.Cast<Excel.Range>().Where(c => (bool)c.MergeCells)));
		Assert.Equal("a,a,a,x,y,z", Text(sheet, "A1:A3") + "," + Text(sheet, "B1:B3"));
	}
}
