using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates.ActivationWizard
{
	/// <summary>
	/// The activation wizard: shows the licence state and hands registration to the licence component;
	/// OK only when the component then answers activated and registered.
	/// </summary>
	public class ActivWizard : RegistratorForm
	{
		private readonly AdxThreadInfo threadInfo;

		public ActivWizard(AdxThreadInfo threadInfo) : this(threadInfo, false) { }

		/// <summary>resetKey: the wizard is opened to enter another key.</summary>
		public ActivWizard(AdxThreadInfo threadInfo, bool resetKey) : base(threadInfo.GetRegistratorInfo())
		{
			this.threadInfo = threadInfo;
			ShowState();
			AcceptButton = AddButton("Activate", DialogResult.None, Activate);
			CancelButton = AddButton("Close", DialogResult.Cancel, null);
			AddButton("Buy now", DialogResult.None, () => Open(Info.BuyNowUrl));
		}

		private void ShowState()
		{
			LabelText.Text = threadInfo.ActivatedVersion && threadInfo.RegisteredVersion ? "Activated version"
				: threadInfo.TrialDays > 0 ? string.Format(Localization.ui.barBtnRegTitleFormat, threadInfo.TrialDays)
				: Localization.messages.TrialExpired + System.Environment.NewLine + Localization.ui.barBtnRegHint;
		}

		private void Activate()
		{
			if (threadInfo.AppObject != null)
				threadInfo.AppObject.Method2(Info.ProductName, Info.HelpFile, "Excel");
			ShowState();
			if (threadInfo.ActivatedVersion && threadInfo.RegisteredVersion)
				DialogResult = DialogResult.OK;
		}

		/// <summary>Shows the wizard modal to the owner window (null: the active window).</summary>
		public DialogResult ShowDialogEx(IWin32Window owner, Control centerIn)
		{
			return ShowDialog(owner);
		}
	}
}
