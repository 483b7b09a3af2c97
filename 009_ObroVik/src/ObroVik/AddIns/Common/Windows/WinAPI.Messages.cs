namespace ObroVik.AddIns.Common.Windows
{
	public partial class WinAPI
	{
		/// <summary>Window messages the tools send or post with the Send/Post extensions.</summary>
		public enum Messages { WM_SETREDRAW = 0x000B, WM_USER = 0x0400 }

		/// <summary>The screen's DPI (LOGPIXELSX), as the tools read it here: a property.</summary>
		public static new int GetSystemDpi { get { return ObroVik.NativeMethods.WinAPI.GetSystemDpi(); } }
	}
}
