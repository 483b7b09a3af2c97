using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	public static partial class Messages
	{
		/// <summary>A warning without a caption (Swap's and Flip's Excel version warning).</summary>
		public static DialogResult ShowWarning(object icon, string text) { return Show(null, text, null, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
		/// <summary>A Yes/No question without an icon (Swap's update check).</summary>
		public static DialogResult ShowQuestion(string text, string caption) { return Show(null, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question); }
	}
}
