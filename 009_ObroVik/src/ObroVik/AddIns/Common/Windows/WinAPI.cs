namespace ObroVik.AddIns.Common.Windows
{
	/// <summary>
	/// The suite's Windows API under the name the tools use here: the same entry points, structures and constants as ObroVik.NativeMethods.WinAPI.
	/// </summary>
	public partial class WinAPI : ObroVik.NativeMethods.WinAPI
	{
		protected WinAPI() { }

		public static string GetClassName(System.IntPtr hWnd) { return GetWindowClassName(hWnd); }
	}
}
