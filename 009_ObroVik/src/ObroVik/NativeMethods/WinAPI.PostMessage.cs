using System;

namespace ObroVik.NativeMethods
{
	public partial class WinAPI
	{
		/// <summary>PostMessage with the message number as the tools hold it (int).</summary>
		public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			return PostMessage(hWnd, (uint)msg, wParam, lParam);
		}
	}
}
