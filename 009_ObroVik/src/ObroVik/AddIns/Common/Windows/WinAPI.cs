namespace ObroVik.AddIns.Common.Windows
{
	/// <summary>
	/// The suite's Windows API under the name the tools use here: the same entry points, structures and constants as ObroVik.NativeMethods.WinAPI.
	/// </summary>
	public partial class WinAPI : ObroVik.NativeMethods.WinAPI
	{
		protected WinAPI() { }

		/// <summary>The screen's DPI (96 at 100%).</summary>
		public static new int GetSystemDpi { get { return ObroVik.NativeMethods.WinAPI.GetSystemDpi(); } }
		public static string GetClassName(System.IntPtr hWnd) { return GetWindowClassName(hWnd); }
	}
}
