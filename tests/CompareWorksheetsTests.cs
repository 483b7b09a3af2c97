using System;
using System.IO;
using System.Threading;
using ClosedXML.Excel;
using CompareWorksheets;
using MakeDiffs;
using Xunit;

public class CompareWorksheetsTests
{
	internal static string Book(params string[][] rows)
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

// The compare button's click hands on, behind the licence check, to showWizardCompare: Engine.Initialize with the two
// sheets the wizard picked, then Engine.Run (save, back up, MakeDiffs, reopen and mark the differences).
public class CompareWorksheetsEngineTests
{
	[Fact]
	public void EngineMarksTheDifferencesOfTwoSheets()
	{
		string a = CompareWorksheetsTests.Book(new[] { "id", "name" }, new[] { "1", "apple" }, new[] { "2", "pear" }, new[] { "3", "plum" });
		string b = CompareWorksheetsTests.Book(new[] { "id", "name" }, new[] { "1", "apples" }, new[] { "9", "kiwi" }, new[] { "2", "pear" });
		var excel = ObroVikHost.Program.CreateExcel("");
		var module = new _TalraRen.AddinModule();
		module.ConnectToHost(excel);
		excel.Workbooks.Open(a);
		excel.Workbooks.Open(b);
		ObroVik.XL.WorkbookInfo Info(string path) => new ObroVik.XL.WorkbookInfo { WorkbookFullName = path, WorkbookName = Path.GetFileName(path), Sheet = "S", Range = "$A$1:$B$4", RangeAspose = "A1:B4", RangeKeyColumnIndexes = "" };
		var engine = CompareWorksheets.AddinManager.GetInstance().Engine;
		engine.Initialize(Info(a), Info(b));
		// Once compared, the tool asks the licence, which refuses: its trial form shows and is closed.
		bool trial = false;
		var timer = new System.Windows.Forms.Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			foreach (System.Windows.Forms.Form f in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
				if (f is ObroVik.AddIns.Templates.trialForm) { trial = true; f.Close(); }
		};
		timer.Start();
		engine.Run();
		// The backup, the compare and the reopening go on through messages posted to the engine's window: this thread pumps them, as Excel's does.
		for (var end = DateTime.Now.AddMinutes(1); FormProgress.CurrentThread != null && DateTime.Now < end; Thread.Sleep(20))
			System.Windows.Forms.Application.DoEvents();
		timer.Dispose();
		Assert.True(trial);
		Assert.Null(engine.DiffApp.LastError);
		Assert.Equal(1, engine.DiffApp.GetModifiedCounter1(0));
		Assert.Equal(1, engine.DiffApp.GetDeletedCounter1(0) + engine.DiffApp.GetInsertedCounter1(0));
		Assert.Equal(1, engine.DiffApp.GetDeletedCounter2(0) + engine.DiffApp.GetInsertedCounter2(0));
		Assert.True(engine.HasDifferences);
		// apple/apples is marked in the colour of a modified cell in the reopened workbook.
		var cell = ((Microsoft.Office.Interop.Excel.Worksheet)excel.Workbooks[Path.GetFileName(b)].Worksheets["S"]).Range["B2"];
		Assert.Equal(System.Drawing.ColorTranslator.ToOle(engine.Options.Color3.Color), Convert.ToInt32(cell.Interior.Color));
		// Excel closes: the module finalizes and ends the compare session, which gives the suite's ribbon back.
		module.Disconnect();
	}
}
