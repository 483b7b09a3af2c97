using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.RemoveDuplicateSubstrings;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLFindDuplicates;
using ObroVik.FuzzyDuplicateFinder;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The dedupe tools' operations, started behind the licence check through the classes their buttons hand on to.
public class DedupeTests
{
	static Excel._Worksheet NewSheet(params string[] values)
	{
		var app = new Excel.ApplicationClass();
		adxExcelUtils.Initialize(app, null, null);
		app.Workbooks.Add(Type.Missing);
		var sheet = (Excel._Worksheet)app.ActiveSheet;
		for (int i = 0; i < values.Length; i++)
			((Excel.Range)sheet.Cells[i + 1, 1]).Value2 = values[i];
		return sheet;
	}

	static string[] Column(Excel._Worksheet sheet, int rows)
	{
		return Enumerable.Range(1, rows).Select(r => Convert.ToString((object)((Excel.Range)sheet.Cells[r, 1]).Value2)).ToArray();
	}

	// Find Duplicates: the wizard's last step hands the range and the options to ExecuteContext.
	[Theory]
	[InlineData(SearchMode.Duplicates, 3, "a|b||c||")]
	[InlineData(SearchMode.DuplicatesAndOneOccurence, 5, "|||c||")]
	[InlineData(SearchMode.Uniques, 1, "a|b|a||b|a")]
	[InlineData(SearchMode.UniquesAndOneOccurence, 3, "||a||b|a")]
	public void FindDuplicates_ClearsTheCellsOfTheMode(SearchMode mode, int found, string after)
	{
		var sheet = NewSheet("a", "b", "a", "c", "b", "a");
		Options.Instance.SearchMode = mode;
		Options.Instance.SameValues = true;
		Options.Instance.ResultAction = ResultAction.ClearContents;
		var context = new ExecuteContext(sheet.get_Range("A1:A6", Type.Missing));
		context.Init();
		context.Run(new ProgressValueArgs());
		Assert.Equal(found, context.FoundCells);
		Assert.Equal(after, string.Join("|", Column(sheet, 6)));
	}

	static int RemoveSubstrings(Excel._Worksheet sheet, string address, string[] delimiters, bool treat, bool caseSensitive)
	{
		var item = new SelectRangeControllerItem();
		new SelectRangeController().Items.Add(item);
		if (address != null)
			item.SetRange(sheet.get_Range(address, Type.Missing), false);
		var operation = new OperationsModule(item, null) { Delimiters = delimiters, TreatDelimiters = treat, CaseSensitive = caseSensitive };
		typeof(OperationsModule).GetMethod("processDataThread", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new ProgressValueArgs { DataObj = operation } });
		return operation.changedCellsCount;
	}

	// Remove Duplicate Substrings: the dialog's OK hands the range and the delimiters to OperationsModule.
	[Fact]
	public void RemoveDuplicateSubstrings_KeepsFirstOfEachPieceIgnoringCase()
	{
		var sheet = NewSheet("a, b, a", "x;y;X;y", "1", "p,,p,q");
		Assert.Equal(3, RemoveSubstrings(sheet, "A1:A4", new[] { ",", " ", ";" }, true, false));
		Assert.Equal(new[] { "a, b", "x;y", "1", "p,,q" }, Column(sheet, 4));
	}

	[Fact]
	public void RemoveDuplicateSubstrings_CaseSensitiveKeepsOtherCase_EmptySelectionChangesNothing()
	{
		var sheet = NewSheet("x;y;X;y", "a a b");
		Assert.Equal(2, RemoveSubstrings(sheet, "A1:A2", new[] { ";", " " }, false, true));
		Assert.Equal(new[] { "x;y;X", "a b" }, Column(sheet, 2));
		Assert.Equal(0, RemoveSubstrings(sheet, null, new[] { "," }, false, false));
	}

	// Fuzzy Duplicate Finder: the ribbon button opens the finder pane, whose search and apply do the job.
	[Fact]
	public void FuzzyFinder_CorrectsLookAlikesAndUndoes()
	{
		var sheet = NewSheet("Apple", "Aple", "Apple", "Banana", "Bananna", "Banana", "Apples", "Kiwi", "apple");
		string[] before = Column(sheet, 9);
		using (var pane = new xlFinderTaskPane())
		{
			pane.RangeAddress = "A1:A9";
			Assert.True(pane.FindTypos());
			Assert.Equal(new[] { "Apple: Aple Apples", "Banana: Bananna" }, pane.Groups.Select(g => g.Right.Value + ": " + string.Join(" ", g.Typos.Select(t => t.Value))));
			Assert.Equal(3, pane.ApplyChanges());
			Assert.Equal(new[] { "Apple", "Apple", "Apple", "Banana", "Banana", "Banana", "Apple", "Kiwi", "apple" }, Column(sheet, 9));
			pane.UndoChanges();
			Assert.Equal(before, Column(sheet, 9));
		}
	}

	[Fact]
	public void FuzzyFinder_GroupsByEditDistanceAndMinLength()
	{
		Func<string, int, xlFinderTaskPane.Item> item = (v, n) => { var i = new xlFinderTaskPane.Item { Value = v }; for (int k = 0; k < n; k++) i.Cells.Add(Tuple.Create(k, 1)); return i; };
		var items = new[] { item("colour", 3), item("color", 1), item("cat", 2), item("cut", 1), item("Cat", 1) }.ToList();
		Assert.Equal(2, xlFinderTaskPane.Levenshtein("color", "colrs"));
		var groups = xlFinderTaskPane.GroupValues(items, 1, 4, false);
		Assert.Equal("colour", Assert.Single(groups).Right.Value);
		groups = xlFinderTaskPane.GroupValues(items, 1, 3, true);
		Assert.Equal(new[] { "color" }, groups[0].Typos.Select(t => t.Value));
		Assert.Equal(new[] { "cut", "Cat" }, groups[1].Typos.Select(t => t.Value));
	}

	[Fact]
	public void FuzzyFinder_NoRangeWarnsAndFindsNothing()
	{
		NewSheet("a");
		using (var pane = new xlFinderTaskPane())
		{
			string shown = null;
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f != pane) { shown = f.Text; f.Close(); timer.Stop(); }
			};
			timer.Start();
			pane.RangeAddress = string.Empty;
			Assert.False(pane.FindTypos());
			Assert.NotNull(shown);
			Assert.Empty(pane.Groups);
		}
	}
}
