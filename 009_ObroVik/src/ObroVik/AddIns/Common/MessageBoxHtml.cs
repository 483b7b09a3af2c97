using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>A message box whose text may hold HTML: shown as its text (tags dropped, line breaks kept).</summary>
	[ComVisible(false)]
	public static class MessageBoxHtml
	{
		public static DialogResult Show(string html, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			string text = Regex.Replace(html ?? string.Empty, @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
			return MessageBox.Show(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty)).Trim(), caption, buttons, icon);
		}
	}
}
