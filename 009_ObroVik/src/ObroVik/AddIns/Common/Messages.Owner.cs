using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	// The message box over a given window with a help topic (Find and Replace names it so).
	public static partial class Messages
	{
		public static DialogResult ShowMessage(IWin32Window owner, object icon, string text, string caption, string help) { return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None); }
	}
}
