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
		module.Disconnect();
	}
}
