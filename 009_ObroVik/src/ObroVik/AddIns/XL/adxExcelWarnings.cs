using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// The warnings the tools show before they change a workbook: marked as final, read-only or protected,
	/// and warnings the user may turn off ("don't show this message again").
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static partial class adxExcelWarnings
	{
		public static DialogResult ShowFinalWarning(object icon, string caption) { return Messages.ShowWarning(icon, messages.FinalWorkbookOperation, caption); }
		public static DialogResult ShowReadOnlyOrProtectedWarning(object icon, string caption) { return Messages.ShowWarning(icon, messages.ProtectedWorkbookOperation, caption); }

		public static DialogResult ShowWarning(IWin32Window owner, object icon, string caption, MessageBoxButtons buttons, string text, ref bool dontShowAgain)
		{
			return Messages.ShowWarning(owner, icon, text, caption, buttons, ui.DoNotShowThisMessageAgain, ref dontShowAgain);
		}
	}
}
