using System;
using System.IO;
using System.Threading;
using ClosedXML.Excel;
using CompareWorksheets;
using MakeDiffs;
using Xunit;

public class CompareWorksheetsTests
{
	static string Book(params string[][] rows)
	{
		string path = Path.Combine(Path.GetTempPath(), "cw_" + Guid.NewGuid().ToString("N") + ".xlsx");
		using (var wb = new XLWorkbook())
		{
			var ws = wb.AddWorksheet("S");
			for (int r = 0; r < rows.Length; r++)
				for (int c = 0; c < rows[r].Length; c++)
					ws.Cell(r + 1, c + 1).Value = rows[r][c];
			wb.SaveAs(path);
		}
		return path;
	}

	[Fact]
	public void MakeDiffsLaunches() => Assert.True(MakeDiffsApp.CheckLaunch());

	[Fact]
	public void MakeDiffsAppReadsTheDifferencesOfTwoSheets()
	{
		string a = Book(new[] { "id", "name" }, new[] { "1", "apple" }, new[] { "2", "pear" }, new[] { "3", "plum" });
		string b = Book(new[] { "id", "name" }, new[] { "1", "apples" }, new[] { "9", "kiwi" }, new[] { "2", "pear" });
		var app = new MakeDiffsApp("Compare");
		var done = new ManualResetEventSlim();
		app.OnCompareComplete += (s, e) => done.Set();
		app.OnError += (s, e) => done.Set();
		app.CompareWorkbooks(new MakeDiffsApp.CompareOptions { FilePath1 = a, SheetName1 = "S", Range1 = "A1:B4", FilePath2 = b, SheetName2 = "S", Range2 = "A1:B4",
			IgnoreFormulas = true, MatchMode = MatchModes.BestMatch, MarkDiffType = MarkDiffType.CellBackColor, ModifiedColor = new StatusColor { Color = System.Drawing.Color.Yellow } }, null);
		Assert.True(done.Wait(60000));
		Assert.Null(app.LastError);
		// apple/apples changed, plum only in book 1, kiwi only in book 2.
		Assert.Equal(1, app.GetModifiedCounter1(0));
		Assert.Equal(1, app.GetDeletedCounter1(0) + app.GetInsertedCounter1(0));
		Assert.Equal(1, app.GetDeletedCounter2(0) + app.GetInsertedCounter2(0));
		Assert.Equal(a, app.GetCellsStatuses1(0).FilePath);
		using (var wb = new XLWorkbook(b))
			Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), wb.Worksheet("S").Cell(2, 2).Style.Fill.BackgroundColor.Color.ToArgb());
	}
}
