/*
 * Helpers for a WinForms UI: a lazily cached system DPI, text measurement through GDI on a
 * Graphics device context, a recursive walk over child controls steered by a callback, and typed
 * registry reads that fall back to a caller default.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

namespace ObroVik.AddIns.xlSelectByColor
{
    internal class Utils
    {
        private static int dpi = 0;

        [DllImport("gdi32.dll")]
        private static extern bool GetTextExtentPoint32(IntPtr hdc, string lpString,
            int cbString, out Size lpSize);

        internal static int DPI
        {
            get
            {
                // Zero marks the DPI as not yet read, so the system value is fetched on first use
                // and reused after that.
                if (dpi == 0)
                    dpi = ObroVik.AddIns.Common.Windows.WinAPI.GetSystemDpi;
                return dpi;
            }
        }

        internal static Size TextExtent(string text, Graphics graphics, out Size textSize)
        {
            Size size = Size.Empty;
            // The device context must be released before the Graphics object is used again, so
            // GetHdc and ReleaseHdc bracket the single GDI call.
            IntPtr hdc = graphics.GetHdc();
            GetTextExtentPoint32(hdc, text, text.Length, out size);
            graphics.ReleaseHdc(hdc);
            textSize = size;
            return size;
        }

        // Enumerate in-depth
        internal static void EnumControls(Control container,
            Func<Control, bool> callback)
        {
            bool goDepth;
            foreach (Control control in container.Controls)
            {
                goDepth = false;
                // A true return asks the walk to descend into that control's children. A null
                // callback visits only the direct children of container.
                if (callback != null)
                    goDepth = callback(control);
                if (goDepth && control.HasChildren)
                    EnumControls(control, callback);
            }
        }

        internal static string RegGetValue(RegistryKey key, string valueName, string defValue)
        {
            string value = defValue;
            object o = key.GetValue(valueName);
            if (o is string)
                value = Convert.ToString(o);
            return value;
        }

        internal static bool RegGetValue(RegistryKey key, string valueName, bool defValue)
        {
            bool value = defValue;
            object o = key.GetValue(valueName);
            // Only an Int32 value counts: a stored 1 gives true, while 0 or a negative number
            // gives false. A missing value, or one of another type, keeps defValue.
            if (o is Int32)
                value = (Int32)o > 0;
            return value;
        }

        internal static int RegGetValue(RegistryKey key, string valueName, int defValue)
        {
            int value = defValue;
            object o = key.GetValue(valueName);
            if (o is Int32)
                value = (Int32)o;
            return value;
        }
    }

}
