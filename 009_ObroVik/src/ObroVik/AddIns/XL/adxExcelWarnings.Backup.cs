using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.XL
{
	public static partial class adxExcelWarnings
	{
		/// <summary>
		/// Asks before a tool changes a sheet without a backup: Yes makes one, No goes on without, Cancel stops;
		/// dontAskAgain gives the "don't show this message again" box.
		/// </summary>
		public static DialogResult ShowBackupWarning(IWin32Window owner, string caption, ref bool dontAskAgain)
		{
			return Messages.ShowWarning(owner, null, "No backup copy of the worksheet is chosen. Do you want to create one before the changes?",
				caption, MessageBoxButtons.YesNoCancel, ui.DoNotShowThisMessageAgain, ref dontAskAgain);
		}
	}
}
