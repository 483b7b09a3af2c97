using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	// Message boxes over a given window with a help topic (Find and Replace names them so).
	public static partial class Messages
	{
		public static DialogResult ShowMessage(IWin32Window owner, object icon, string text, string caption, string help) { return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None); }
		public static DialogResult ShowQuestion(IWin32Window owner, object icon, string text, string caption, MessageBoxButtons buttons, string help) { return Show(owner, text, caption, buttons, MessageBoxIcon.Question); }
	}
}
