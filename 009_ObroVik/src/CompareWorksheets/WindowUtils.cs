/*
 * Finds the Excel windows that show a workbook or worksheet and works on them through Win32 calls.
 * GetWindowHandle reads the native handle through the late-bound Hwnd property. A zero handle
 * makes LayoutWindow, GetWindowRect, FlashWindow and the Window overloads of the state checks do
 * nothing or return a default. LayoutWindow first takes a window out of the maximized or minimized
 * state, then places it on a given rectangle or on one half of the primary screen's working area.
 * COM objects fetched here are released in finally blocks, except a Window that is returned, which
 * the caller owns.
 */
using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rectangle = System.Drawing.Rectangle;
using NativeWinAPI = ObroVik.NativeMethods.WinAPI;

namespace CompareWorksheets
{
    [ComVisible(false)]
    internal class WindowUtils
    {
        /// <summary>
        /// Index passed to GetWindowLong and SetWindowLong to read or write the window style, with
        /// the Win32 WS_MAXIMIZE and WS_MINIMIZE style bits below it.
        /// </summary>
        private const int WS_GWLSTYLE = -16;
        private const uint WS_MAXIMIZE = 0x01000000;
        private const uint WS_MINIMIZE = 0x20000000;
        /// <summary>
        /// SWP_NOZORDER keeps the window's place in the Z order and SWP_NOACTIVATE stops
        /// SetWindowPos from activating it, so layout changes do not move focus.
        /// </summary>
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOACTIVATE = 0x0010;
        /// <summary>
        /// Combined in FlashWindow: flash the taskbar button, and keep flashing until the window
        /// comes to the foreground.
        /// </summary>
        private const uint FLASHW_TRAY = 0x00000002;
        private const uint FLASHW_TIMERNOFG = 0x0000000C;

        /// <summary>
        /// Reads the Hwnd property by a late-bound reflection call and widens the 32-bit value to
        /// an IntPtr. A null window, or any exception from the call, yields IntPtr.Zero, which
        /// every caller in this class treats as no window.
        /// </summary>
        static internal IntPtr GetWindowHandle(Window wnd)
        {
            IntPtr hwnd = IntPtr.Zero;
            if (wnd != null)
            {
                try
                {
                    int h = (Int32)wnd.GetType().InvokeMember("Hwnd", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, wnd, new Object[] { });
                    hwnd = new IntPtr(h);
                }
                catch { }
            }
            return hwnd;
        }

        /// <summary>
        /// Returns the workbook's first window, since Excel collections are 1-based, or null when
        /// it has none. The Windows collection is released, but the returned Window belongs to the
        /// caller.
        /// </summary>
        static internal Window GetWindow(Microsoft.Office.Interop.Excel._Workbook workbook)
        {
            Microsoft.Office.Interop.Excel.Window result = null;
            if (workbook != null)
            {
                Windows windows = workbook.Windows;
                if (windows != null)
                {
                    try
                    {
                        if (windows.Count > 0)
                        {
                            result = windows[1];
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(windows);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Closes every window of the workbook except window 1, so one view stays open.
        /// </summary>
        static internal void CloseOtherWindows(Microsoft.Office.Interop.Excel._Workbook workbook)
        {
            if (workbook != null)
            {
                Windows windows = workbook.Windows;
                if (windows != null)
                {
                    try
                    {
                        if (windows.Count > 1)
                        {
                            // Counts down from the last index to 2, so closing a window never
                            // shifts the index of a window still to be visited. With 3 windows,
                            // index 3 is closed and then index 2.
                            for (int i = windows.Count; i > 1; i--)
                            {
                                Window wnd = windows[i];
                                if (wnd != null)
                                {
                                    try
                                    {
                                        wnd.Close();
                                    }
                                    finally
                                    {
                                        Marshal.ReleaseComObject(wnd);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(windows);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first window of the worksheet's parent workbook whose active sheet has the
        /// same name as worksheet, or null if none shows it. worksheet must not be null, because
        /// its Parent is read before any check. The matched window is returned unreleased for the
        /// caller to own. Every other window, each active-sheet object, the Windows collection and
        /// the parent workbook are released, and the finally blocks also run on the early return.
        /// </summary>
        static internal Window GetWindow(Microsoft.Office.Interop.Excel._Worksheet worksheet)
        {
            Microsoft.Office.Interop.Excel.Window wnd = null;
            _Workbook workbook = worksheet.Parent as _Workbook;
            if (workbook != null)
            {
                try
                {
                    Windows windows = workbook.Windows;
                    if (windows != null)
                    {
                        try
                        {
                            for (int i = 1; i <= windows.Count; ++i)
                            {
                                Microsoft.Office.Interop.Excel.Window w = windows[i];
                                if (w != null)
                                {
                                    object sheetObj = w.ActiveSheet;
                                    if (sheetObj != null)
                                    {
                                        try
                                        {
                                            Microsoft.Office.Interop.Excel._Worksheet sheetActive = sheetObj as Microsoft.Office.Interop.Excel._Worksheet;
                                            // The names are compared with ==, so the match is
                                            // exact and case-sensitive; an active chart or other
                                            // non-worksheet sheet fails the cast and is skipped.
                                            if (sheetActive != null && sheetActive.Name == worksheet.Name)
                                            {
                                                return w;
                                            }
                                        }
                                        finally
                                        {
                                            Marshal.ReleaseComObject(sheetObj);
                                        }
                                    }
                                    Marshal.ReleaseComObject(w);
                                }
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(windows);
                        }
                    }

                }
                finally
                {
                    Marshal.ReleaseComObject(workbook);
                }
            }

            return wnd;
        }

        /// <summary>
        /// Positions an Excel window in screen pixels. A non-empty rect is used as given, with its
        /// height clipped to the primary screen's working area. Rectangle.Empty instead means a
        /// side-by-side split: the first window goes on the left half, and the window passed with
        /// secondWindow goes on the right half. Nothing happens when the window has no handle.
        /// </summary>
        static internal void LayoutWindow(Microsoft.Office.Interop.Excel.Window wnd, Rectangle rect, bool secondWindow = false)
        {
            IntPtr hwnd = GetWindowHandle(wnd);
            if (hwnd != IntPtr.Zero)
            {
                // A window Excel reports as not xlNormal is first set back to xlNormal through
                // Excel. Only when Excel already reports xlNormal are the native style bits
                // checked, and a leftover WS_MAXIMIZE or WS_MINIMIZE bit is then cleared directly
                // in the style.
                if (wnd.WindowState != XlWindowState.xlNormal)
                {
                    adxUtils.WriteLine("!!! LayoutWindow. not XlWindowState.xlNormal");
                    wnd.WindowState = XlWindowState.xlNormal;
                }
                else
                {
                    adxUtils.WriteLine("!!! LayoutWindow. XlWindowState.xlNormal");
                    if (IsWindowMaximizedAPI(hwnd))
                    {
                        adxUtils.WriteLine("!!! LayoutWindow. IsWindowMaximizedAPI");
                        // Reads the style, clears only the WS_MAXIMIZE bit with a mask and writes
                        // the other bits back unchanged. For example, a style of 0x01CF0000
                        // becomes 0x00CF0000.
                        uint gwlStyle = (UInt32)NativeWinAPI.GetWindowLongCheckUnicode(hwnd, WS_GWLSTYLE).ToInt64();
                        gwlStyle &= ~(WS_MAXIMIZE);
                        NativeWinAPI.SetWindowLongCheckUnicode(hwnd, WS_GWLSTYLE, new IntPtr((Int64)gwlStyle));
                    }
                    if(IsWindowMinimizedAPI(hwnd))
                    {
                        adxUtils.WriteLine("!!! LayoutWindow. IsWindowMinimizedAPI");
                        uint gwlStyle = (UInt32)NativeWinAPI.GetWindowLongCheckUnicode(hwnd, WS_GWLSTYLE).ToInt64();
                        gwlStyle &= ~(WS_MINIMIZE);
                        NativeWinAPI.SetWindowLongCheckUnicode(hwnd, WS_GWLSTYLE, new IntPtr((Int64)gwlStyle));
                    }
                }

                // rect is a copy of the caller's struct, so clipping its height here leaves the
                // caller's value unchanged; the width is not clipped.
                if (rect != Rectangle.Empty)
                {
                    adxUtils.WriteLine("!!! LayoutWindow. not Rectangle.Empty");
                    Rectangle wndRect = Screen.PrimaryScreen.WorkingArea;
                    if (rect.Height > wndRect.Height)
                        rect.Height = wndRect.Height;
                    // Every layout makes two SetWindowPos calls: the first sets a 100-pixel-wide
                    // strip 10 pixels right of the target's left edge, then the second sets the
                    // final bounds, which always differ from the ones just set.
                    NativeWinAPI.SetWindowPos(hwnd, IntPtr.Zero, rect.Left + 10, rect.Top, 100, rect.Height, SWP_NOZORDER | SWP_NOACTIVATE);
                    NativeWinAPI.SetWindowPos(hwnd, IntPtr.Zero, rect.Left, rect.Top, rect.Width, rect.Height, SWP_NOZORDER | SWP_NOACTIVATE);
                }
                else
                {
                    // With a working area at 0,0 of size 1920x1040, the first window lands at 0,0
                    // with size 960x1040 and the second at 960,0 with the same size. An odd width
                    // loses one pixel to integer division.
                    Rectangle wndRect = Screen.PrimaryScreen.WorkingArea;
                    adxUtils.WriteLine("!!! LayoutWindow. Rectangle.Empty. secondWindow=" + secondWindow.ToString() + " " + wndRect.ToString());
                    if (!secondWindow)
                    {
                        NativeWinAPI.SetWindowPos(hwnd, IntPtr.Zero, wndRect.Left + 10, wndRect.Top, 100, wndRect.Height, SWP_NOZORDER | SWP_NOACTIVATE);
                        NativeWinAPI.SetWindowPos(hwnd, IntPtr.Zero, wndRect.Left, wndRect.Top, wndRect.Width / 2, wndRect.Height, SWP_NOZORDER | SWP_NOACTIVATE);
                    }
                    else
                    {
                        NativeWinAPI.SetWindowPos(hwnd, IntPtr.Zero, wndRect.Left + 10, wndRect.Top, 100, wndRect.Height, SWP_NOZORDER | SWP_NOACTIVATE);
                        NativeWinAPI.SetWindowPos(hwnd, IntPtr.Zero, wndRect.Left + wndRect.Width / 2, wndRect.Top, wndRect.Width / 2, wndRect.Height, SWP_NOZORDER | SWP_NOACTIVATE);
                    }
                }
            }
        }

        /// <summary>
        /// Tests the WS_MAXIMIZE bit of the native window style; the value is read as 64 bits and
        /// cut to the low 32 bits, which hold the style.
        /// </summary>
        static internal bool IsWindowMaximizedAPI(IntPtr hwnd)
        {
            uint gwlStyle = (UInt32)NativeWinAPI.GetWindowLongCheckUnicode(hwnd, WS_GWLSTYLE).ToInt64();
            return (gwlStyle & WS_MAXIMIZE) != 0;
         }
        
        /// <summary>
        /// Returns false when the Excel window has no native handle, so a missing window counts as
        /// not maximized.
        /// </summary>
        static internal bool IsWindowMaximizedAPI(Microsoft.Office.Interop.Excel.Window wnd)
        {
            IntPtr hwnd = GetWindowHandle(wnd);
            if (hwnd != IntPtr.Zero)
                return IsWindowMaximizedAPI(hwnd);
            return false;
        }
        static internal bool IsWindowMinimizedAPI(IntPtr hwnd)
        {
            uint gwlStyle = (UInt32)NativeWinAPI.GetWindowLongCheckUnicode(hwnd, WS_GWLSTYLE).ToInt64();
            return (gwlStyle & WS_MINIMIZE) != 0;
        }
        
        /// <summary>
        /// Returns false when the Excel window has no native handle, so a missing window counts as
        /// not minimized.
        /// </summary>
        static internal bool IsWindowMinimizedAPI(Microsoft.Office.Interop.Excel.Window wnd)
        {
            IntPtr hwnd = GetWindowHandle(wnd);
            if (hwnd != IntPtr.Zero)
                return IsWindowMinimizedAPI(hwnd);
            return false;
        }

        /// <summary>
        /// Returns the window's outer bounds in screen coordinates, or Rectangle.Empty when there
        /// is no handle. If that Empty result is passed to LayoutWindow, it selects the half-screen
        /// split instead of a fixed rectangle.
        /// </summary>
        static internal Rectangle GetWindowRect(Window wnd)
        {
            Rectangle result = Rectangle.Empty;
            IntPtr hwnd = GetWindowHandle(wnd);
            if (hwnd != IntPtr.Zero)
            {
                NativeWinAPI.RECT r = NativeWinAPI.GetWindowRect(hwnd);
                result = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom);
            }
            return result;
        }

        /// <summary>
        /// Flashes the taskbar button with no practical count limit, because uCount is the largest
        /// value, until the user brings the window to the foreground. dwTimeout 0 uses the system's
        /// default flash rate, and cbSize carries the structure's size as FlashWindowEx requires.
        /// </summary>
        static internal void FlashWindow(Window wnd)
        {
            IntPtr hwnd = GetWindowHandle(wnd);
            if (hwnd != IntPtr.Zero)
            {
                WinAPI.FLASHWINFO fInfo = new WinAPI.FLASHWINFO();
                fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(fInfo));
                fInfo.hwnd = hwnd;
                fInfo.dwFlags = FLASHW_TRAY | FLASHW_TIMERNOFG;
                fInfo.uCount = UInt32.MaxValue;
                fInfo.dwTimeout = 0;
                WinAPI.FlashWindowEx(ref fInfo);
            }
        }
    }
}
