using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	public static partial class Messages
	{
		/// <summary>A question that the user may ask not to be shown again (the check box's text follows the question).</summary>
		public static DialogResult ShowQuestion(object icon, string text, string caption, MessageBoxButtons buttons, string checkBoxText, ref bool checkBoxChecked)
		{
			return ShowQuestion(null, icon, text, caption, buttons, checkBoxText, ref checkBoxChecked, null);
		}

		public static DialogResult ShowQuestion(IWin32Window owner, object icon, string text, string caption, MessageBoxButtons buttons, string checkBoxText, ref bool checkBoxChecked, string help)
		{
			return Show(owner, text + "\n\n" + checkBoxText, caption, buttons, MessageBoxIcon.Question);
		}

		public static DialogResult ShowWarningHTML(object icon, string html, string caption, MessageBoxButtons buttons, bool topMost)
		{
			return ShowWarningHTML(icon, html, caption);
		}
	}
}
