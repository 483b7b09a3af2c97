using System.IO;
using System.Linq;
using ObroVik.MSO;
using Xunit;

// The suite's start through the example host: joins with -p:StartJoined=true (see 009_ObroVik/ObroVik.csproj).
public class SuiteStartTests
{
	[Fact]
	public void ModuleStartsOnTheStandInsWithItsRibbonBehindTheLicenceCheck()
	{
		var excel = ObroVikHost.Program.CreateExcel("a,b;1,2");
		var module = new _TalraRen.AddinModule();
		module.ConnectToHost(excel);
		var ribbon = new StringWriter();
		ObroVikHost.Program.PrintRibbon(module, ribbon);

		Assert.Equal(new[] { "Ixnenex Data", "Ixnenex Tools" }, module.RibbonTabs.Select(t => t.Caption));
		Assert.Contains("Group: Merge", ribbon.ToString());
		Assert.Contains("Button: About", ribbon.ToString());
		// The licensing stand-in refuses: the options that need activation stay hidden.
		Assert.False(module.checkboxLoadOnDemand.Visible);
		Assert.False(module.checkboxLoadXlam.Visible);
		// Activating goes to the licence component, which refuses: the wizard shows the trial is over.
		var dialogs = new StringWriter();
		var answer = new System.Windows.Forms.Timer { Interval = 300 };
		answer.Tick += (s, e) => ObroVikHost.Program.CloseDialogs(dialogs);
		answer.Start();
		ObroVikHost.Program.Find(module, "Activate License").DoAction();
		answer.Stop();
		Assert.Contains(ObroVik.AddIns.Templates.Localization.messages.TrialExpired, dialogs.ToString());
		module.Disconnect();
	}
}
