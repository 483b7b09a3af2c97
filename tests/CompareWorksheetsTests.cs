using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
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

// The compare button's click hands on, behind the licence check, to showWizardCompare: the wizard picks the two sheets, then
// Engine.Run (save, back up, MakeDiffs, reopen and mark the differences) opens the review panes.
public class CompareWorksheetsEngineTests
{
	[Fact]
	public void WizardComparesTwoSheetsAndTheReviewPanesWalkTheDifferences()
	{
		string a = CompareWorksheetsTests.Book(new[] { "id", "name" }, new[] { "1", "apple" }, new[] { "2", "pear" }, new[] { "3", "plum" });
		string b = CompareWorksheetsTests.Book(new[] { "id", "name" }, new[] { "1", "apples" }, new[] { "9", "kiwi" }, new[] { "2", "pear" });
		var excel = ObroVikHost.Program.CreateExcel("");
		var module = new _TalraRen.AddinModule();
		module.ConnectToHost(excel);
		excel.Workbooks.Open(a);
		excel.Workbooks.Open(b);
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		T Field<T>(object o, string name) => (T)o.GetType().GetField(name, flags).GetValue(o);
		Exception thrown = null;
		ThreadExceptionEventHandler onError = (s, e) => thrown = e.Exception;
		// The licence refuses as the wizard shows and once compared: its trial form is closed (a message box too, noted).
		// The wizard opens on the active sheet (book b's) ticked; the user ticks book a's sheet, then Next to the end.
		bool trial = false;
		var messages = new System.Collections.Generic.List<string>();
		var timer = new System.Windows.Forms.Timer { Interval = 300 };
		timer.Tick += (s, e) =>
		{
			var forms = Application.OpenForms.Cast<Form>().ToArray();
			foreach (var f in forms.OfType<ObroVik.AddIns.Templates.trialForm>()) { trial = true; f.Close(); return; }
			foreach (var f in forms.Where(f => f.GetType().Name == "MessageBoxForm")) { messages.Add(Field<string>(f, "msgbox_text")); f.Close(); return; }
			var wizard = forms.OfType<CompareTwoSheets>().FirstOrDefault(f => f.Enabled);
			if (wizard == null)
				return;
			if (wizard.ActiveStep is StepSheets step && string.IsNullOrEmpty(wizard.Workbook2Info.Sheet))
			{
				var sheet = Field<ObroVik.AddIns.AdxControls.Table>(step, "tableWorkbooks").Nodes.Where(n => n.Tag as string == a).SelectMany(n => n.Nodes).FirstOrDefault();
				if (sheet != null)
					sheet.Checked = true;
			}
			else
				wizard.BeginInvoke(new Action(Field<Button>(wizard, "buttonNext").PerformClick));
		};
		Application.ThreadException += onError;
		timer.Start();
		try
		{
			var engine = CompareWorksheets.AddinManager.GetInstance().Engine;
			typeof(CompareWorksheets.AddinManager).GetMethod("showWizardCompare", flags).Invoke(CompareWorksheets.AddinManager.GetInstance(), new object[] { IntPtr.Zero });
			// The backup, the compare and the reopening go on through messages posted to the engine's window: this thread pumps them, as Excel's does.
			for (var end = DateTime.Now.AddMinutes(1); FormProgress.CurrentThread != null && DateTime.Now < end; Thread.Sleep(20))
				Application.DoEvents();
			// The user looks at the panes a moment: the engine attaches its scroll handlers half a second after it opens them.
			for (var end = DateTime.Now.AddSeconds(1); DateTime.Now < end; Thread.Sleep(20))
				Application.DoEvents();
			Assert.True(trial);
			Assert.Null(engine.DiffApp.LastError);
			Assert.Equal(1, engine.DiffApp.GetModifiedCounter1(0));
			Assert.Equal(1, engine.DiffApp.GetDeletedCounter1(0) + engine.DiffApp.GetInsertedCounter1(0));
			Assert.Equal(1, engine.DiffApp.GetDeletedCounter2(0) + engine.DiffApp.GetInsertedCounter2(0));
			Assert.True(engine.HasDifferences);
			// apple/apples is marked in the colour of a modified cell in the reopened workbook.
			var cell = ((Microsoft.Office.Interop.Excel.Worksheet)excel.Workbooks[Path.GetFileName(b)].Worksheets["S"]).Range["B2"];
			Assert.Equal(System.Drawing.ColorTranslator.ToOle(engine.Options.Color3.Color), Convert.ToInt32(cell.Interior.Color));
			// Both review panes are open; "next difference" in each moves to the next marked difference of its sheet.
			ucTaskPane Pane(string id) => ((ITaskPaneBase)engine.FindTaskPaneInstance(id == "1" ? engine.TaskPaneItem1 : engine.TaskPaneItem2, p => p.ID == id && p.Visible)).InnerControl;
			var seen = new System.Collections.Generic.List<string>();
			foreach (string id in new[] { "1", "2", "1" })
			{
				Field<Button>(Pane(id), "buttonNext").PerformClick();
				seen.Add((id == "1" ? engine.AppCurrentRange1 : engine.AppCurrentRange2).GetExcelRange().Address);
			}
			// Pane 1 (book b, on apples first): the kiwi row; pane 2 (book a): apple; pane 1: the row that stands for plum.
			Assert.Equal(new[] { "$A$3:$B$3", "$B$2", "$A$5:$B$5" }, seen);
			// Closing: the exit button's menu, "save and keep the marks", ends the session, which gives the suite's ribbon back.
			var pane1 = Pane("1");
			Field<Button>(pane1, "buttonExit").PerformClick();
			Field<ToolStripItem>(pane1, "contextMenuItemSaveAndKeep").PerformClick();
			Assert.False(engine.IsActive);
			Assert.False(ObroVik.AddIns.Common.EnableButtonsManager.DisableIxnenexRibbon);
		}
		finally
		{
			timer.Dispose();
			Application.ThreadException -= onError;
			module.Disconnect();
		}
		Assert.Null(thrown);
		Assert.Empty(messages);
	}
}
