/*
 * Adds helpers for progress bars and lists, and window calls built on a shared native-method
 * class. SetValue makes a progress bar take a value by stepping one past it and back. GetWindowEx
 * walks the window chain to find a visible, captioned window and returns that window's owner.
 */
using ObroVik.NativeMethods;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ixnenex.Common;
using System.Runtime.InteropServices;

namespace CompareWorksheets
{
    static class ExtensionMethods
    {
        /// <summary>
        /// Sets value + 1 and then value, so the final assignment always lowers the bar. For value
        /// equal to Maximum, Maximum is raised by one so value + 1 fits. When Maximum is lowered
        /// back, Value is pulled down to it. A value outside Minimum to Maximum throws from the
        /// Value setter.
        /// </summary>
        internal static void SetValue(this ProgressBar progressBar, int value)
        {
            if (value == progressBar.Maximum)
            {
                progressBar.Maximum = value + 1;
                progressBar.Value = value + 1;
                progressBar.Maximum = value;
            }
            else
            {
                progressBar.Value = value + 1;
            }
            progressBar.Value = value;
        }

        internal static List<T> Clone<T>(this List<T> listToClone) where T: ICloneable
        {
            // Each item is cloned into a new list, so changes to clones do not touch the
            // originals; a null item throws.
            return listToClone.Select(item => (T)item.Clone()).ToList();
        }
    }
    class WinAPI : ObroVik.NativeMethods.WinAPI
    {
        private const int GWL_STYLE = -16;
        private const int GW_OWNER = 4;
        private const uint WS_VISIBLE = 0x10000000;
        private const uint WS_CAPTION = 0x00C00000;

        /// <summary>
        /// Field order and types follow the Win32 FLASHWINFO layout; cbSize must hold the struct's
        /// size before FlashWindowEx is called.
        /// </summary>
        internal struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        internal enum FlashWindow : uint
        {
            FLASHW_STOP = 0,
            FLASHW_CAPTION = 1,
            FLASHW_TRAY = 2,
            FLASHW_ALL = 3,
            FLASHW_TIMER = 4,
            FLASHW_TIMERNOFG = 12
        }

        [DllImport("user32.dll")]
        internal static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Starts from the window that uCmd picks relative to hwnd and keeps stepping with uCmd. It
        /// returns zero if no window in the chain is both visible and captioned.
        /// </summary>
        internal static IntPtr GetWindowEx(IntPtr hwnd, int uCmd)
        {
            IntPtr w = ObroVik.NativeMethods.WinAPI.GetWindow(hwnd, uCmd);

            // find a visible window with a caption
            while (w != IntPtr.Zero)
            {
                // GetWindowLong returns an IntPtr; taking it through Int64 to uint keeps the low
                // 32 style bits on both 32 and 64 bit.
                uint gwl_style = (uint)(ObroVik.NativeMethods.WinAPI.GetWindowLongCheckUnicode(w, GWL_STYLE).ToInt64());
                if ((((gwl_style & WS_VISIBLE) > 0) && ((gwl_style & WS_CAPTION) > 0)))
                    return GetOwner(w);

                w = ObroVik.NativeMethods.WinAPI.GetWindow(w, uCmd);
            }

            return IntPtr.Zero;
        }

        private static IntPtr GetOwner(IntPtr hwnd)
        {
            if (hwnd != IntPtr.Zero)
            {
                IntPtr wown = ObroVik.NativeMethods.WinAPI.GetWindow(hwnd, GW_OWNER);
                if (wown != IntPtr.Zero)
                    return wown;
            }
            // A window with no owner, or a zero handle, is returned unchanged.
            return hwnd;
        }
    }
}
