using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XL
{
	/// <summary>The warnings the user may turn off: "do not show again" comes back in dontShow.</summary>
	public static partial class adxExcelWarnings
	{
		public static DialogResult ShowWarning(IWin32Window owner, object icon, string caption, MessageBoxButtons buttons, string text, ref bool dontShow)
		{
			return Messages.ShowWarning(icon, text, caption, buttons, "Do not show this message again", ref dontShow);
		}
	}
}
