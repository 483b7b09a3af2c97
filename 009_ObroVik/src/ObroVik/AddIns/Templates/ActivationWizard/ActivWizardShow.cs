using System.Windows.Forms;

namespace ObroVik.AddIns.Templates.ActivationWizard
{
	public static class ActivWizardExtensions
	{
		/// <summary>Shows the wizard modal to the owner window (null: the active window).</summary>
		public static DialogResult ShowDialogEx(this ActivWizard wizard, IWin32Window owner) { return wizard.ShowDialogEx(owner, null); }
	}
}
