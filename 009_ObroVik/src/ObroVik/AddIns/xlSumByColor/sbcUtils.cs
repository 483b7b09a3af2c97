/*
 * Window and color helpers. GetMainHandle climbs to a window's top-level ancestor, CalcPosition
 * turns a control's screen position into point offsets from Excel's XLDESK window, and the color
 * pair picks contrasting colors by brightness.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.NativeMethods;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSumByColor
{
    [ComVisible(false)]
    class sbcUtils
    {
        public static IntPtr GetMainHandle(IntPtr child)
        {
            IntPtr parent = child;
            IntPtr nextParent;

            // Stops when GetParent returns zero, which means the current window has no parent.
            while ((nextParent = WinAPI.GetParent(parent)).ToInt32() > 0)
            {
                parent = nextParent;
            }

            return parent;
        }

        internal static void CalcPosition(System.Windows.Forms.Control Ctrl, ref WinAPI.RECT R)
        {
            R.Left = 0;
            R.Right = 0;
            PointF pf = new PointF(1, 1);
            IntPtr Desk = IntPtr.Zero;

            Desk = WinAPI.FindWindowEx(adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (Desk != IntPtr.Zero)
            {
                // If XLDESK is not found, R keeps Left and Right at 0 and whatever Top the caller
                // passed in.
                WinAPI.GetWindowRect(Desk, out R);
            }
            Graphics g = Ctrl.CreateGraphics();
            try
            {
                // Pixels per point: at 96 DPI this is 96/72 ≈ 1.33, so a control 400 px right of
                // XLDESK gets Left 300.
                pf.X = g.DpiX / 72;
                pf.Y = g.DpiY / 72;
            }
            finally
            {
                g.Dispose();
            }

            WinAPI.RECT RCtrl = new WinAPI.RECT();

            WinAPI.GetWindowRect(Ctrl.Handle, out RCtrl);
            R.Left = (int)(Math.Truncate((RCtrl.Left - R.Left) / pf.X));
            R.Top = (int)(Math.Truncate((RCtrl.Bottom - R.Top + 5) / pf.Y));
        }

        public static Color GetFontColor(Color value, Color defaultColor)
        {
            // This is the integer average of R, G and B, and 128 or below counts as dark. For
            // example, (100+100+190)/3 = 130 is light.
            if (((int)value.R + (int)value.B + (int)value.G) / 3 <= 128)
            {
                return Color.White;
            }

            return defaultColor;
        }

        public static Color GetBackgroundColor(Color value, Color defaultColor)
        {
            if (((int)value.R + (int)value.B + (int)value.G) / 3 <= 128)
            {
                return defaultColor;
            }

            return Color.FromArgb(147, 147, 147);
        }
    }
}
