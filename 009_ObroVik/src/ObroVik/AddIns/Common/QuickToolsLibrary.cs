using System.Windows.Forms;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.Common
{
	// The kinds of message the Quick Tools info panel shows.
	public enum MessageType { Informaton, Warning, Question }

	public static class QuickToolsExtensions
	{
		/// <summary>A size in pixels at 96 DPI scaled to the given DPI.</summary>
		public static int GetDPISize(this int size, float dpi) { return DPIUtils.GetDPISize(size, dpi); }
		/// <summary>Shows a file dialog over the active window (the DPI context is Windows-only).</summary>
		public static DialogResult ShowDialogEx(this CommonDialog dialog, DPIAwareAPI.DPIAwarenessContext context) { return dialog.ShowDialog(Form.ActiveForm); }
	}

	/// <summary>AdxThreadInfo reads the licence component afresh each time it is created: there is no cached state to drop.</summary>
	public static class AdxThreadInfoCache
	{
		public static void Clear(AdxThreadInfo info) { }
	}
}
