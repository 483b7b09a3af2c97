using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>Sizes of the suite's windows at the screen's DPI (sizes are given for 96 DPI).</summary>
	public static class DPIUtils
	{
		static int dpi;
		/// <summary>The screen's DPI.</summary>
		public static int DPI
		{
			get
			{
				if (dpi == 0)
					try { using (var g = Graphics.FromHwnd(IntPtr.Zero)) dpi = (int)Math.Round(g.DpiX); }
					catch (Exception) { dpi = 96; }
				return dpi;
			}
		}

		public static int GetDPISize(int size, float dpi) { return (int)Math.Round(size * dpi / 96f); }
		public static int GetSizeFromDpiInt(int size) { return GetDPISize(size, DPI); }

		public static int GetDefaultPanelWidth(float dpi) { return GetDPISize(330, dpi); }
		public static int GetDefaultPanelLeftIndent(float dpi) { return GetDPISize(12, dpi); }
		public static int GetDefaultPanelRightIndent(float dpi) { return GetDPISize(12, dpi); }
		public static int GetPanelTextToBoxIndent(float dpi) { return GetDPISize(4, dpi); }
		public static int GetPanelControlsIndent(float dpi) { return GetDPISize(8, dpi); }

		/// <summary>Ribbon tabs get short names when the host's screen is narrower than 1280 pixels at 96 DPI.</summary>
		public static bool IsShortRibbonTabNames(IntPtr hostWindow)
		{
			return Screen.FromHandle(hostWindow).Bounds.Width < GetDPISize(1280, DPI);
		}

		/// <summary>Scales the positions and sizes of the control's children from 96 DPI to the screen's (and theirs, when recursive).</summary>
		public static void RelocateDPIManually(Control control, bool recursive)
		{
			if (DPI == 96) return;
			foreach (Control c in control.Controls)
			{
				c.Bounds = new Rectangle(GetDPISize(c.Left, DPI), GetDPISize(c.Top, DPI), GetDPISize(c.Width, DPI), GetDPISize(c.Height, DPI));
				if (recursive) RelocateDPIManually(c, true);
			}
		}

		/// <summary>Windows XP draws the suite's fonts larger: there the control's font is one point smaller.</summary>
		public static void DecreaseFontSize4XP(Control control)
		{
			var v = Environment.OSVersion;
			if (v.Platform == PlatformID.Win32NT && v.Version.Major == 5)
				control.Font = new Font(control.Font.FontFamily, control.Font.Size - 1, control.Font.Style);
		}
	}
}
