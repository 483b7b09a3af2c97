using System;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// A window handle as an owner for forms and message boxes (ObroVik.NativeMethods.WindowWrapper under the name the tools use here).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Win32WindowAdapter : ObroVik.NativeMethods.WindowWrapper
	{
		public Win32WindowAdapter(IntPtr handle) : base(handle) { }
	}
}
