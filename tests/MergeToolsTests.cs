using System;
using System.Windows.Forms;
using ObroVik.AddIns.xlMergeCellsWizard;
using ObroVik.AddIns.xlMergeCellsWizard.Managers;
using ObroVik.AddIns.xlMergeCellsWizard.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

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
}
