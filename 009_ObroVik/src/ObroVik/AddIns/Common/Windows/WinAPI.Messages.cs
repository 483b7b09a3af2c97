namespace ObroVik.AddIns.Common.Windows
{
	public partial class WinAPI
	{
		/// <summary>The screen's DPI (LOGPIXELSX), as the tools read it here: a property.</summary>
		public static new int GetSystemDpi { get { return ObroVik.NativeMethods.WinAPI.GetSystemDpi(); } }
	}
}
