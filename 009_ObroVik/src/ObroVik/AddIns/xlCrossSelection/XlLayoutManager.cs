/*
 * Places a LayoutView overlay over the workbook area of the active Excel main window and reports
 * changes to that area through the public callbacks. ShowLayout finds the main, desk and grid
 * windows, shows the view on the desk window, and installs a call-window-procedure hook and a
 * get-message hook. The hooks turn paint, move, size, scroll, DPI-change, destroy and backstage
 * show/hide messages into callback calls, filtered by the handles ShowLayout stored. HideLayout
 * disposes the view and, unless asked to stay connected, the hooks.
 */
using ObroVik.NativeMethods;
using AdxHelper;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlCrossSelection
{
    internal class XlLayoutManager
    {
        public Action<Action<RectangleF, List<RectangleF>>> GetDrawingAreas;
        public Action<Point, Point> OnLocationChanged;
        public Action<Size, Size> OnSizeChanged;
        /// <summary>
        /// The first argument is 0 for a horizontal scroll message and 1 for a vertical one. For
        /// scrollbar info being set it is 2 with no mouse button held and 3 with one held.
        /// </summary>
        public Action<int, IntPtr,bool, WinAPI.SCROLLINFO> OnScroll;
        public Action OnPaint;
        public Action<IntPtr, int> OnDpiChanged;
        public Action<IntPtr, bool> OnBackstageShow;

        private const int WM_WINDOWPOSCHANGED = 0x0047;
        private const int SBM_SETSCROLLINFO = 0x00E9;
        private const int SWP_SHOWWINDOW = 0x0040;
        private const int SWP_HIDEWINDOW = 0x0080;
        /// <summary>
        /// Window class of the full-page backstage host, matched only for direct children of the
        /// main window.
        /// </summary>
        private const string backstageHostClassName = "FullpageUIHost";

        private LayoutView layoutView;
        private IntPtr hMain = IntPtr.Zero;
        private IntPtr hDesk = IntPtr.Zero;
        private IntPtr hExcel7 = IntPtr.Zero;
        CustomHook wndProcHook, getMessageHook;

        private string xlMain = "XLMAIN";
        private string xlDesk = "XLDESK";
        private string xlExcel7 = "EXCEL7";


        /// <summary>
        /// Does nothing unless the active window has the main class and a desk child exists. The
        /// view is reused across calls, but GetDrawingAreas is assigned each time, so the current
        /// delegate is the one drawn with.
        /// </summary>
        public void ShowLayout()
        {
            hMain = WinAPI.GetActiveWindow();
            if (WinAPI.GetWindowClassName(hMain) == xlMain)
            {
                hDesk = WinAPI.FindChildWindow(hMain, string.Empty, xlDesk);
                if (hDesk != IntPtr.Zero)
                {
                    //  DPIAware - per monitor has a problem with excel
                    // Five possible states: Per monitor v2, per monitor v1, system aware, unaware, and “unaware transitional”
                    // The unaware and system aware states are sized by Windows at dpi scaling values defined in Windows settings.
                    // Per-monitor aware states have a different size on each monitor. Windows resizes them anytime they are
                    // moved to a new monitor. The per-monitor version of awareness was introduced in Windows 10 Creator’s update.
                    // It is the final form for Windows DPI awareness. Access the library functions via
                    // the Windows 10 Creator’s update SDK or import it directly via GetProcAddress.
                    // The library functions override registry settings but not manifest settings.

                    DPIAwareAPI.SetThreadDPIContext(hMain);

                    hExcel7 = WinAPI.FindChildWindow(hDesk, string.Empty, xlExcel7);

                    if (layoutView == null)
                    {
                        layoutView = new LayoutView();
                    }
                    layoutView.GetDrawingAreas = GetDrawingAreas;

                    // Shown on the desk window, so the overlay takes its bounds and client clip
                    // from it.
                    layoutView.Show(hDesk);

                    connect();
                }
            }
        }

        public void Updatelayout()
        {
            if (layoutView != null)
            {
                layoutView.UpdateLayer();
            }
        }
        /// <summary>
        /// With stayConnected the hooks stay installed and keep raising callbacks; the size and
        /// move handling then skips because the view is null.
        /// </summary>
        public void HideLayout(bool stayConnected = false)
        {
            releaseLayout();

            if (!stayConnected)
            {
                disconnect();
            }
        }

        private void releaseLayout()
        {
            if (layoutView != null)
            {
                layoutView.Hide();
                layoutView.Dispose();
                layoutView = null;
            }
        }

        // the  best way found for tracking event is hook
        private void connect()
        {
            // Each hook is created once; repeated ShowLayout calls keep the existing hooks.
            if (wndProcHook == null)
            {
                wndProcHook = new CustomHook((int)WinAPI.WindowsHooks.WH_CALLWNDPROC);
                wndProcHook.OnCallback += onWndProcHookCallback;
            }

            if (getMessageHook == null)
            {
                getMessageHook = new CustomHook((int)WinAPI.WindowsHooks.WH_GETMESSAGE);
                getMessageHook.OnCallback += onGetMessageHookCallback;
            }
        }
        private void disconnect()
        {
            if (wndProcHook != null)
            {
                wndProcHook.Dispose();
                wndProcHook = null;
            }

            if (getMessageHook != null)
            {
                getMessageHook.Dispose();
                getMessageHook = null;
            }
        }

        /// <summary>
        /// lParam points to the retrieved MSG; only paint messages for the grid window raise
        /// OnPaint, and handled is left unset.
        /// </summary>
        private int onGetMessageHookCallback(IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            var msgInfo = (WinAPI.MSG)Marshal.PtrToStructure(lParam, typeof(WinAPI.MSG));
            if (msgInfo.message == WinAPI.WM_PAINT && msgInfo.hwnd == hExcel7)
            {
                OnPaint?.Invoke();
            }
            
            return 0;
        }

        /// <summary>
        /// lParam points to the CWPSTRUCT of the message being sent; every case returns 0 without
        /// setting handled.
        /// </summary>
        private int onWndProcHookCallback(IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            var showMessageInfo = (WinAPI.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(WinAPI.CWPSTRUCT));
            switch (showMessageInfo.message)
            {
                case WM_WINDOWPOSCHANGED:
                    // a bit sophisticated solution of new compatibility feature CloudFix:
                    // https://superuser.com/questions/1657775/excel-shows-blank-window-while-my-application-sometimes-appearing-offscreen
                    if (WinAPI.GetParent(showMessageInfo.hWnd) == hMain 
                        && WinAPI.GetWindowClassName(showMessageInfo.hWnd) == backstageHostClassName)
                    {
                        var info = (WinAPI.WINDOWPOS)Marshal.PtrToStructure(showMessageInfo.lParam, typeof(WinAPI.WINDOWPOS));
                        // Only show or hide transitions raise OnBackstageShow, with shown true for
                        // show and false for hide; other position changes are ignored.
                        var shown = (info.flags & SWP_SHOWWINDOW) > 0;
                        if (((info.flags & SWP_HIDEWINDOW) > 0) || shown)
                        {
                            OnBackstageShow?.Invoke(showMessageInfo.hWnd, shown);
                        }
                    }
                    break;
                case WinAPI.WM_SIZE:
                    // Handled only for a zero wParam on the desk window while a view exists.
                    if (showMessageInfo.wParam == IntPtr.Zero && showMessageInfo.hWnd == hDesk && layoutView != null)
                    {
                        // do not use workbook.Window.WindowState = WindowState.xlMaximized - excel send the message only once, not per sheet

                        var size = (int)showMessageInfo.lParam;
                        // Width is the low word and height the high word, e.g. 0x02580320 gives
                        // 800 by 600.
                        var width = size & 0xFFFF;
                        var height = (size >> 16);

                        // Resizing only on a real change keeps OnSizeChanged from firing for
                        // repeated identical sizes.
                        if (width != layoutView.Width || height != layoutView.Height)
                        {
                            // set proper dpi thread to move the service window
                            DPIAwareAPI.SetThreadDPIContext(hMain);

                            // current and new sizes
                            var oldSize = layoutView.Size;
                            layoutView.SetBounds(0, 0, size & 0xFFFF, size >> 16, BoundsSpecified.Size);

                            OnSizeChanged?.Invoke(oldSize, layoutView.Size);
                        }

                    }
                    break;
                case WinAPI.WM_MOVE:
                    if ((showMessageInfo.hWnd == hDesk || showMessageInfo.hWnd == hMain) && layoutView != null)
                    {
                        // The new location comes from the desk window's screen rectangle, not
                        // lParam, so a move of the main window also repositions the overlay.
                        var rc = WinAPI.GetWindowRect(hDesk);

                        // current and new location
                        var oldLocation = layoutView.Location;
                        layoutView.SetBounds(rc.Left, rc.Top, 0, 0, BoundsSpecified.Location);

                        OnLocationChanged?.Invoke(oldLocation, layoutView.Location);
                    }
                    break;
                case WinAPI.WM_DESTROY:
                    // Destroying either window removes the view and both hooks.
                    if (showMessageInfo.hWnd == hDesk || showMessageInfo.hWnd == hMain)
                    {
                        // minimize excel window - no way via layoutView.Hide() 
                        HideLayout(false);
                    }
                    break;
                case WinAPI.WM_HSCROLL:
                    if (showMessageInfo.hWnd == hExcel7)
                    {
                        // The SCROLLINFO is rebuilt from wParam, since these messages carry no
                        // structure.
                        OnScroll?.Invoke(0, showMessageInfo.lParam, true, getScrollInfo(showMessageInfo.wParam));
                    }
                    break;
                case WinAPI.WM_VSCROLL:
                    if (showMessageInfo.hWnd == hExcel7)
                    {
                        OnScroll?.Invoke(1, showMessageInfo.lParam, true, getScrollInfo(showMessageInfo.wParam));
                    }
                    break;
                case SBM_SETSCROLLINFO:
                    // Only scrollbars directly under the grid window with nonzero wParam are
                    // reported, so the flag passed on is true in both branches.
                    if (WinAPI.GetParent(showMessageInfo.hWnd) == hExcel7 && showMessageInfo.wParam != IntPtr.Zero)
                    {
                        var info = (WinAPI.SCROLLINFO)Marshal.PtrToStructure(showMessageInfo.lParam, typeof(WinAPI.SCROLLINFO));

                        // Mouse button state decides between code 2 (none held) and 3 (a button
                        // held).
                        if (Control.MouseButtons == MouseButtons.None)
                        {
                            OnScroll?.Invoke(2, showMessageInfo.hWnd, showMessageInfo.wParam != IntPtr.Zero, info);
                        }
                        else
                        {
                            OnScroll?.Invoke(3, showMessageInfo.hWnd, showMessageInfo.wParam != IntPtr.Zero, info);
                        }
                    }
                    break;
                case WinAPI.WM_DPICHANGED:
                    // The new DPI is the low word of wParam, e.g. 144; it is raised for any window
                    // the hook sees.
                    OnDpiChanged?.Invoke(showMessageInfo.hWnd, (int)showMessageInfo.wParam & 0xFFFF);
                    break;
                default:
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Builds a SCROLLINFO from a scroll message wParam. Bit 4 of the low word adds mask bit 4,
        /// bit 1 or 4 adds mask bit 16, and the high word becomes both nPos and nTrackPos. For
        /// 0x00780005 the mask is 20 and both positions are 120.
        /// </summary>
        private WinAPI.SCROLLINFO getScrollInfo(IntPtr wparam)
        {
            WinAPI.SCROLLINFO info = new WinAPI.SCROLLINFO();
            var intValue = (long)wparam;
            var msg = intValue & 0xFFFF;

            if (((intValue & 0xFFFF) & 4) > 0)
            {
                info.fMask |= 4;
            }

            if ((msg & (1 | 4)) > 0)
            {
                info.fMask = info.fMask | 16;
            }

            info.nPos = info.nTrackPos = Convert.ToInt32(intValue >> 16);

            return info;
        }
    }
}
