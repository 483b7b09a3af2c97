using System;
using System.IO;
using System.Linq;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The suite's start through the example host.
public class SuiteStartTests : IDisposable
{
	readonly _TalraRen.AddinModule module;

	public SuiteStartTests()
	{
		// The test runner loads the suite from a shadow copy: its user32 stand-in goes beside it there.
		string shadow = Path.Combine(Path.GetDirectoryName(typeof(_TalraRen.AddinModule).Assembly.Location), "libuser32stub.so");
		if (!File.Exists(shadow)) File.Copy(Path.Combine(adxUtils.GetAssemblyDirectory(typeof(_TalraRen.AddinModule).Assembly), "libuser32stub.so"), shadow);
		module = new _TalraRen.AddinModule();
		module.ConnectToHost(ObroVikHost.Program.CreateExcel(",b;1,2"));
	}

	public void Dispose()
	{
		module.Disconnect();
	}

	/// <summary>Clicks the ribbon control; the dialogs it opens are printed and closed (no answer given).</summary>
	string Click(string name)
	{
		var dialogs = new StringWriter();
		var answer = new System.Windows.Forms.Timer { Interval = 300 };
		answer.Tick += (s, e) => ObroVikHost.Program.CloseDialogs(dialogs);
		answer.Start();
		ObroVikHost.Program.Find(module, name).DoAction();
		answer.Stop();
		return dialogs.ToString();
	}

	[Fact]
	public void ModuleStartsOnTheStandInsWithItsRibbonBehindTheLicenceCheck()
	{
		var ribbon = new StringWriter();
		ObroVikHost.Program.PrintRibbon(module, ribbon);

		Assert.Equal(new[] { "Ixnenex Data", "Ixnenex Tools" }, module.RibbonTabs.Select(t => t.Caption));
		Assert.Contains("Group: Ultimate Suite", ribbon.ToString());
		Assert.Contains("Group: Utilities", ribbon.ToString());
		Assert.Contains("Button: About", ribbon.ToString());
		Assert.Contains("Button: Number to Words", ribbon.ToString());
		// The licensing stand-in refuses: the options that need activation stay hidden.
		Assert.False(module.checkboxLoadOnDemand.Visible);
		Assert.False(module.checkboxLoadXlam.Visible);
		// Activating goes to the licence component, which refuses: the wizard shows the trial is over.
		Assert.Contains(ObroVik.AddIns.Templates.Localization.messages.TrialExpired, Click("Activate License"));
	}

	// The worksheet-function add-in the build puts beside the suite is there: the tools that need it go on to the licence check.
	[Theory]
	[InlineData("Number to Words")]
	[InlineData("TabIxnenexData_GroupMerge_MenuMergeCells_Merge1")]
	public void ToolButtonMeetsTheLicenceRefusal(string button)
	{
		string dialogs = Click(button);
		Assert.Contains(ObroVik.AddIns.Templates.Localization.messages.TrialExpired, dialogs);
		Assert.Equal(1, dialogs.Split('\n').Count(l => l.StartsWith("Dialog:")));
	}

	[Fact]
	public void AboutShowsTheVersionAndTheRefusedLicence()
	{
		string dialogs = Click("About");
		Assert.Contains(typeof(_TalraRen.AddinModule).Assembly.GetName().Version.ToString(), dialogs);
		Assert.Contains("Not registered", dialogs);
	}

	[Fact]
	public void AutoBackupOptionTurnsOnAtOnceAndOffAfterItsNotice()
	{
		AutoBackup.Settings.Enabled = false;
		Assert.Equal("", Click(module.checkBoxAutoBackup.Id));
		Assert.True(AutoBackup.Settings.Enabled);
		Assert.True(module.checkBoxAutoBackup.Pressed);
		// Turning off shows the notice; closing it without Yes turns backups off.
		Assert.Contains("Dialog:", Click(module.checkBoxAutoBackup.Id));
		Assert.False(AutoBackup.Settings.Enabled);
		Assert.False(module.checkBoxAutoBackup.Pressed);
	}

	/// <summary>Runs the action; each dialog it opens gets the button with the text (Yes, OK), or the form's own step.</summary>
	static void Answer(Action act, Action<System.Windows.Forms.Form> step)
	{
		using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
		{
			timer.Tick += (s, e) => { foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToArray()) step(f); };
			timer.Start();
			act();
		}
	}

	static void Press(System.Windows.Forms.Control parent, string text)
	{
		foreach (System.Windows.Forms.Control c in parent.Controls)
			if (c is System.Windows.Forms.Button && c.Text.Replace("&", "") == text) ((System.Windows.Forms.Button)c).PerformClick();
	}

	[Fact]
	public void RestoreFromBackupOpensItsPaneAndRestoresTheSelectedCopy()
	{
		string dir = Path.Combine(Path.GetTempPath(), "restore" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		AutoBackup.Settings.Folder = Path.Combine(dir, "backups");
		AutoBackup.Settings.Enabled = true;
		var excel = (Microsoft.Office.Interop.Excel.Application)module.HostApplication;
		var book = excel.ActiveWorkbook;
		book.SaveAs(Path.Combine(dir, "book.xlsx"));
		AutoBackup.ClearBackupOwnerOperation();
		Assert.True(AutoBackup.CreateBackup(null, "Swap", book, null, "Tests", false, true));
		((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)book.ActiveSheet).Cells[2, 1]).Value2 = "changed";
		// The Backups menu, opened, offers the last copy.
		module.ribbonMenuBackupList.DoAction();
		Assert.Equal(new[] { "Restore From Backup ...", "Restore last backup", "Open backup folder" }, module.ribbonMenuBackupList.Controls.Select(c => c.Caption));

		Assert.Equal("", Click("Restore From Backup ..."));
		var pane = (_TalraRen.AutoBackupTool.AutoBackupRestore)_TalraRen.AutoBackupTool.AddinManager.instance.AutoBackupRestoreTaskPaneItem.TaskPaneInstance;
		Assert.True(pane.Visible);
		Assert.Equal("Swap", pane.controlsPanel.table.Nodes.Single().GetValue("OperationName"));
		pane.controlsPanel.table.Nodes[0].Selected = true;
		Answer(pane.controlsPanel.buttonRestore.PerformClick, f => { Press(f, "Yes"); Press(f, "OK"); });

		Assert.Equal(1.0, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)excel.ActiveSheet).Cells[2, 1]).Value2);
		Assert.Equal(2, AutoBackup.GetBackupCopies(AutoBackup.GetBackupIdIfBookIsNotBackup(), true).Count);
		Directory.Delete(dir, true);
	}

	[Fact]
	public void NumberOfBackupCopiesSetInTheSettingsIsKeptForTheNextStart()
	{
		Answer(() => module.buttonAutoBackupSettings.DoAction(), f =>
		{
			foreach (var copies in f.Controls.OfType<System.Windows.Forms.NumericUpDown>()) copies.Value = 7;
			Press(f, "OK");
		});
		Assert.Equal(7, AutoBackup.Settings.MaxCopies);
		// A new start begins from the defaults and reads the kept settings.
		AutoBackup.Settings.MaxCopies = 20;
		var again = new _TalraRen.AddinModule();
		again.ConnectToHost(ObroVikHost.Program.CreateExcel(""));
		again.Disconnect();
		Assert.Equal(7, AutoBackup.Settings.MaxCopies);
		AutoBackup.Settings.MaxCopies = 20;
		AutoBackup.SaveSettings();
	}

	[Fact]
	public void HelpHandsThePageToTheShellWithoutADialog()
	{
		// The help page, the forum and the support mail reach the browser (xdg-open starts $BROWSER), no dialog shows.
		var pages = Tests.Run.Browser();
		Assert.Equal("", Click("Go to Online Help") + Click("Ask Us on Forums") + Click("Get Help via E-mail"));
		var got = pages(3);
		Assert.Equal(3, got.Length);
		Assert.Contains(_TalraRen.Localization.strings.ProductForumsLink, got);
		Assert.Contains(got, p => p.StartsWith("mailto:" + ObroVik.AddIns.Templates.Localization.strings.SupportMailAddress + "?subject="));
	}

	[Fact]
	public void SelectionChangeReachesQuickTools_UseTheSameSelectionSelectsItOnTheNextSheet()
	{
		// The toggle's notice and the licence refusal are closed; the toggle stays pressed.
		Click("TabIxnenexTools_GroupSearch_ButtonSyncSelection");
		var excel = (Excel.Application)module.HostApplication;
		var first = (Excel._Worksheet)excel.ActiveSheet;
		var second = (Excel._Worksheet)excel.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
		first.Activate();
		first.get_Range("B2:C3", Type.Missing).Select();
		second.Activate();
		Assert.Equal("$B$2:$C$3", ((Excel.Range)excel.Selection).get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
	}
}
