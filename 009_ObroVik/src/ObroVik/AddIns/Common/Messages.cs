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
			// A window without a handle (Excel's main window before it has one) owns no box.
			return MessageBox.Show(owner != null && owner.Handle == System.IntPtr.Zero ? null : owner, text, caption, buttons, kind);
		}

		/// <summary>A message box with a check box under the text ("don't show again"); isChecked gives and takes the box's state.</summary>
		static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon kind, string checkText, ref bool isChecked)
		{
			// Other button values fall back to a single OK. The first button becomes Accept
			// (Enter) and the last Cancel (Escape); with OK alone, both are OK.
			DialogResult[] results = buttons == MessageBoxButtons.OKCancel ? new[] { DialogResult.OK, DialogResult.Cancel }
				: buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.Yes, DialogResult.No }
				: buttons == MessageBoxButtons.YesNoCancel ? new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }
				: buttons == MessageBoxButtons.RetryCancel ? new[] { DialogResult.Retry, DialogResult.Cancel }
				: buttons == MessageBoxButtons.AbortRetryIgnore ? new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore } : new[] { DialogResult.OK };
			// The form sizes itself to its content and centres on the owner when one is given.
			using (Form form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false,
				StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
			{
				FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
				// Anchored right, the buttons sit at the right edge of the panel.
				FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
				CheckBox check = new CheckBox { Text = checkText, Checked = isChecked, AutoSize = true };
				// Long text wraps at 420 pixels; a height of 0 leaves it unbounded.
				panel.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0) });
				panel.Controls.Add(check);
				// The button text is the DialogResult name, e.g. "Yes".
				foreach (DialogResult r in results) row.Controls.Add(new Button { Text = r.ToString(), DialogResult = r });
				panel.Controls.Add(row);
				form.Controls.Add(panel);
				form.AcceptButton = (IButtonControl)row.Controls[0];
				form.CancelButton = (IButtonControl)row.Controls[row.Controls.Count - 1];
				DialogResult result = form.ShowDialog(owner);
				// The check box state is returned whichever way the form closed, including Escape.
				isChecked = check.Checked;
				return result;
			}
		}

		/// <summary>
		/// Each overload picks a fixed MessageBoxIcon. Those with checkText use the check box form,
		/// the others the standard box.
		/// </summary>
		public static DialogResult ShowWarning(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Warning); }
		public static DialogResult ShowWarning(IWin32Window owner, object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(owner, text, caption, buttons, MessageBoxIcon.Warning); }
		public static DialogResult ShowInformation(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Information); }
		public static DialogResult ShowInformation(object icon, string text, string caption, string help) { return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information); }
		/// <summary>A warning written in HTML, shown as its text (tags dropped, line breaks kept).</summary>
		public static DialogResult ShowWarningHTML(object icon, string html, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, bool modal = true)
		{
			// Line breaks become newlines before all tags are stripped, and entities are decoded
			// only afterwards, so an encoded "&lt;b&gt;" stays as text. "A<br/>B &amp; C</p>"
			// shows as "A", a newline, then "B & C". Null html gives empty text.
			string text = System.Text.RegularExpressions.Regex.Replace(html ?? string.Empty, @"<br\s*/?>|</p>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			return Show(null, System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", string.Empty)).Trim(), caption, buttons, MessageBoxIcon.Warning);
		}
		public static DialogResult ShowInformation(IWin32Window owner, object icon, string text, string caption, string help = null) { return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information); }
		public static DialogResult ShowError(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Error); }
		public static DialogResult ShowError(IWin32Window owner, object icon, string text, string caption, string help = null) { return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
		public static DialogResult ShowQuestion(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.YesNo, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Question); }
		public static DialogResult ShowQuestion(object icon, string text, string caption, MessageBoxButtons buttons, string checkText, ref bool isChecked, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Question, checkText, ref isChecked); }
		public static DialogResult ShowQuestion(IWin32Window owner, object icon, string text, string caption, MessageBoxButtons buttons, string checkText, ref bool isChecked, string help = null) { return Show(owner, text, caption, buttons, MessageBoxIcon.Question, checkText, ref isChecked); }
		public static DialogResult ShowInformation(object icon, string text, string caption, MessageBoxButtons buttons, string checkText, ref bool isChecked, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Information, checkText, ref isChecked); }
		public static DialogResult ShowWarning(object icon, string text, string caption, MessageBoxButtons buttons, string checkText, ref bool isChecked, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.Warning, checkText, ref isChecked); }
		public static DialogResult ShowWarning(IWin32Window owner, object icon, string text, string caption, MessageBoxButtons buttons, string checkText, ref bool isChecked) { return Show(owner, text, caption, buttons, MessageBoxIcon.Warning, checkText, ref isChecked); }
		/// <summary>
		/// MessageBoxIcon.None shows no icon.
		/// </summary>
		public static DialogResult ShowMessage(object icon, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, string help = null) { return Show(null, text, caption, buttons, MessageBoxIcon.None); }
	}
}
