using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	// An information box over a given window with buttons (Merge Tables' steps ask so).
	public static partial class Messages
	{
		public static DialogResult ShowInformation(IWin32Window owner, object icon, string text, string caption, MessageBoxButtons buttons, string help = null) { return Show(owner, text, caption, buttons, MessageBoxIcon.Information); }
	}
}
