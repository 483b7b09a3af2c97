using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common.Windows
{
	public partial class WinAPI
	{
		[DllImport("user32.dll")] static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

		/// <summary>
		/// Puts this process's visible top-level windows of the class (e.g. "#32770", a dialog box) above all others,
		/// without moving, sizing or activating them.
		/// </summary>
		public static void ChildWindowTopMost(string className)
		{
			uint process, current = (uint)System.Diagnostics.Process.GetCurrentProcess().Id;
			for (IntPtr hWnd = FindWindowEx(IntPtr.Zero, IntPtr.Zero, className, IntPtr.Zero); hWnd != IntPtr.Zero; hWnd = FindWindowEx(IntPtr.Zero, hWnd, className, IntPtr.Zero))
			{
				GetWindowThreadProcessId(hWnd, out process);
				if (process == current && IsWindowVisible(hWnd))
					SetWindowPos(hWnd, new IntPtr(-1), 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE); // HWND_TOPMOST
			}
		}
	}
}
