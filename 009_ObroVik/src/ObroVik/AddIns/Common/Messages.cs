using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The suite's message boxes: a tool's icon, the text and the tool's name as the caption.
	/// </summary>
	[ComVisible(false)]
	public static partial class Messages
	{
		static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon kind)
		{
			return MessageBox.Show(owner, text, caption, buttons, kind);
		}

		public static DialogResult ShowWarning(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Warning); }
		public static DialogResult ShowWarning(IWin32Window owner, object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(owner, text, caption, buttons, MessageBoxIcon.Warning); }
		public static DialogResult ShowInformation(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Information); }
		public static DialogResult ShowInformation(object icon, string text, string caption, string help) { return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information); }
		/// <summary>A warning written in HTML, shown as its text (tags dropped, line breaks kept).</summary>
		public static DialogResult ShowWarningHTML(object icon, string html, string caption)
		{
			string text = System.Text.RegularExpressions.Regex.Replace(html ?? string.Empty, @"<br\s*/?>|</p>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			return Show(null, System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", string.Empty)).Trim(), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		public static DialogResult ShowInformation(IWin32Window owner, object icon, string text, string caption, string help = null) { return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information); }
		public static DialogResult ShowError(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Error); }
		public static DialogResult ShowError(IWin32Window owner, object icon, string text, string caption, string help = null) { return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
		public static DialogResult ShowQuestion(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.YesNo, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Question); }
		public static DialogResult ShowMessage(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.None); }
	}
}
