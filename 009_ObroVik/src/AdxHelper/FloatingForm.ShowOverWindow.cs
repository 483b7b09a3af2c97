using System;
using System.Windows.Forms;

namespace AdxHelper
{
	public partial class FloatingForm
	{
		/// <summary>Shows the form modally over the host's window, the user can pick ranges in the host meanwhile (Swap's and Flip's forms).</summary>
		public DialogResult ShowDialogEx(IntPtr activeWindow) { return ShowDialogEx(activeWindow, true); }
	}
}
