namespace ObroVik.AddIns.Templates
{
	using System.Windows.Forms;
	public class aboutForm : Form { }
	public class trialForm : Form { }
	public class RegistratorInfo { }
	public class OptionsTemplate : UserControl { public delegate void ClickEventHandler(object sender, System.EventArgs e); }
	public class ProgressValueArgs : System.EventArgs { }
	public delegate void ProgressMethod(ProgressValueArgs e);
	public class ProgressForm : Form { }
	public class CommonFormExcel : Form { }
	public class TaskPaneTemplate : UserControl { }
	public class specialOffer { }
}
namespace ObroVik.AddIns.Templates.Scenario { public class CommonScenario { } }
namespace ObroVik.AddIns.Templates.CustomControls
{
	using System.Windows.Forms;
	public class WizardStepControl : UserControl { }
	public class CustomButton : Button { }
	public class SelectRangeButtonEdit : UserControl { }
}
namespace ObroVik.AddIns.Templates.Localization { public class messages { } public class ui { } public class strings { } }
