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

	[Fact]
	public void HelpHandsThePageToTheShellWithoutADialog()
	{
		// Mono cannot shell-execute an address: the help helper takes the failure itself, no error reaches the user.
		Assert.Equal("", Click("Go to Online Help"));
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
