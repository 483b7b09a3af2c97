using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	// The message boxes with a check box (such as "do not show this message again"): the box gives the user's choice back.
	public static partial class Messages
	{
		public static DialogResult ShowInformation(object icon, string text, string caption, MessageBoxButtons buttons, string checkText, ref bool check, string help = null) { return ShowChecked(text, caption, buttons, checkText, ref check); }
		public static DialogResult ShowWarning(object icon, string text, string caption, MessageBoxButtons buttons, string checkText, ref bool check, string help = null) { return ShowChecked(text, caption, buttons, checkText, ref check); }

		static DialogResult ShowChecked(string text, string caption, MessageBoxButtons buttons, string checkText, ref bool check)
		{
			using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
			{
				var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
				var box = new CheckBox { Text = checkText, Checked = check, AutoSize = true };
				var row = new FlowLayoutPanel { AutoSize = true };
				DialogResult[] results = buttons == MessageBoxButtons.OKCancel ? new[] { DialogResult.OK, DialogResult.Cancel } : buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.Yes, DialogResult.No }
					: buttons == MessageBoxButtons.YesNoCancel ? new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel } : new[] { DialogResult.OK };
				foreach (DialogResult result in results)
					row.Controls.Add(new Button { Text = result.ToString(), DialogResult = result });
				panel.Controls.AddRange(new Control[] { new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0) }, box, row });
				form.Controls.Add(panel);
				form.AcceptButton = (IButtonControl)row.Controls[0];
				form.CancelButton = (IButtonControl)row.Controls[row.Controls.Count - 1];
				DialogResult answer = form.ShowDialog();
				check = box.Checked;
				return answer;
			}
		}
	}
}
