using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	public static partial class Messages
	{
		public static DialogResult ShowInformation(IWin32Window owner, object icon, string text, string caption, MessageBoxButtons buttons, string help) { return Show(owner, text, caption, buttons, MessageBoxIcon.Information); }
	}
}
