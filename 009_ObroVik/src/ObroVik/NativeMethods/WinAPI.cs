using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace ObroVik.NativeMethods
{
	/// <summary>
	/// user32, gdi32, kernel32 and ole32 entry points the suite calls, with their structures and constants.
	/// </summary>
	[ComVisible(false)]
	public partial class WinAPI
	{
		/// <summary>
		/// Protected so the class is used through its static members but can still be derived from.
		/// </summary>
		protected WinAPI() { }
		/// <summary>
		/// GWL_HWNDPARENT is the owner-window index for Get/SetWindowLong. MA_NOACTIVATE is a reply
		/// to WM_MOUSEACTIVATE that keeps the window inactive.
		/// </summary>
		public const int WM_DESTROY = 0x0002, WM_MOVE = 0x0003, WM_SIZE = 0x0005, WM_SETFOCUS = 0x0007, WM_KILLFOCUS = 0x0008,
			WM_PAINT = 0x000F, WM_CLOSE = 0x0010, WM_QUERYENDSESSION = 0x0011, WM_MOUSEACTIVATE = 0x0021, WM_HSCROLL = 0x0114,
			WM_VSCROLL = 0x0115, WM_DPICHANGED = 0x02E0, MA_NOACTIVATE = 3, GWL_HWNDPARENT = -8;
		public const uint SWP_NOSIZE = 0x0001, SWP_NOMOVE = 0x0002, SWP_NOACTIVATE = 0x0010, SWP_FRAMECHANGED = 0x0020;

		public enum Messages { WM_SETREDRAW = 0x000B, WM_USER = 0x0400 }
		public enum WindowsMessages { WM_DESTROY = 0x0002 }
		public enum WindowMessages { WM_KEYDOWN = 0x0100, WM_KEYUP = 0x0101, WM_MOUSEWHEEL = 0x020A }
		public enum WindowsHooks { WH_KEYBOARD = 2, WH_GETMESSAGE = 3, WH_CALLWNDPROC = 4, WH_MOUSE = 7, WH_CALLWNDPROCRET = 12 }
		public enum GetAncestorFlags { GetParent = 1, GetRoot = 2, GetRootOwner = 3 }
		public enum DeviceCap { LOGPIXELSX = 88, LOGPIXELSY = 90 }
		public enum ClassLongFlags { GCL_HBRBACKGROUND = -10 }
		public enum SBOrientation { SB_HORZ = 0, SB_VERT = 1, SB_CTL = 2, SB_BOTH = 3 }
		/// <summary>
		/// SIF_ALL is 23, the sum of 1, 2, 4 and 16: range, page, position and track position.
		/// </summary>
		public enum ScrollInfoMask : uint { SIF_RANGE = 1, SIF_PAGE = 2, SIF_POS = 4, SIF_TRACKPOS = 16, SIF_ALL = 23 }
		public enum ShowWindowFlags { Hide = 0, ShowNormal = 1, ShowMinimized = 2, ShowMaximized = 3 }

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int Left, Top, Right, Bottom;
			/// <summary>
			/// Right and Bottom lie just outside the rectangle, so Width is Right - Left: Left 10
			/// and Right 110 give 100.
			/// </summary>
			public int Width() { return Right - Left; }
			public int Height() { return Bottom - Top; }
			public Rectangle ToRectangle() { return Rectangle.FromLTRB(Left, Top, Right, Bottom); }
		}
		[StructLayout(LayoutKind.Sequential)]
		public struct POINT { public int X, Y; }
		[StructLayout(LayoutKind.Sequential)]
		public struct CWPSTRUCT { public IntPtr lParam, wParam; public int message; public IntPtr hWnd; }
		[StructLayout(LayoutKind.Sequential)]
		public struct MSG { public IntPtr hwnd; public int message; public IntPtr wParam, lParam; public int time; public POINT pt; }
		[StructLayout(LayoutKind.Sequential)]
		public struct WINDOWPOS { public IntPtr hwnd, hwndInsertAfter; public int x, y, cx, cy; public uint flags; }
		[StructLayout(LayoutKind.Sequential)]
		public struct WINDOWINFO
		{
			public uint cbSize; public RECT rcWindow, rcClient; public uint dwStyle, dwExStyle, dwWindowStatus, cxWindowBorders, cyWindowBorders;
			public ushort atomWindowType, wCreatorVersion;
		}
		[StructLayout(LayoutKind.Sequential)]
		public struct SCROLLINFO { public uint cbSize, fMask; public int nMin, nMax; public uint nPage; public int nPos, nTrackPos; }
		[StructLayout(LayoutKind.Sequential)]
		public struct FLASHWINFO { public uint cbSize; public IntPtr hwnd; public uint dwFlags, uCount, dwTimeout; }
		[StructLayout(LayoutKind.Sequential)]
		struct WINDOWPLACEMENT { public int length, flags, showCmd; public POINT ptMinPosition, ptMaxPosition; public RECT rcNormalPosition; }

		public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

		[DllImport("user32.dll")] public static extern IntPtr GetActiveWindow();
		[DllImport("user32.dll")] public static extern IntPtr SetActiveWindow(IntPtr hWnd);
		[DllImport("user32.dll")] public static extern IntPtr GetFocus();
		[DllImport("user32.dll")] public static extern IntPtr SetFocus(IntPtr hWnd);
		[DllImport("user32.dll")] public static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll")] public static extern IntPtr GetForegroundWindow();
		[DllImport("user32.dll")] public static extern IntPtr GetDesktopWindow();
		[DllImport("user32.dll")] public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
		[DllImport("user32.dll")] public static extern bool IsWindowVisible(IntPtr hWnd);
		[DllImport("user32.dll")] public static extern IntPtr GetParent(IntPtr hWnd);
		[DllImport("user32.dll")] public static extern IntPtr GetAncestor(IntPtr hWnd, GetAncestorFlags flags);
		[DllImport("user32.dll")] public static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);
		[DllImport("user32.dll")] public static extern bool LockWindowUpdate(IntPtr hWnd);
		/// <summary>
		/// Same native function as LockWindowUpdate. Only one window can be locked at a time, and
		/// IntPtr.Zero unlocks.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "LockWindowUpdate")] public static extern bool APILockWindowUpdate(IntPtr hWnd);
		/// <summary>
		/// windowName is an IntPtr so that IntPtr.Zero can be passed to match any title.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, IntPtr windowName);
		[DllImport("user32.dll", CharSet = CharSet.Auto)] static extern int GetClassName(IntPtr hWnd, StringBuilder name, int count);
		[DllImport("user32.dll", CharSet = CharSet.Auto)] static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);
		[DllImport("user32.dll")] static extern bool EnumChildWindows(IntPtr parent, EnumWindowsProc proc, IntPtr lParam);
		[DllImport("user32.dll")] public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
		[DllImport("user32.dll")] public static extern bool GetWindowInfo(IntPtr hWnd, out WINDOWINFO pwi);
		[DllImport("user32.dll")] static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT wp);
		[DllImport("user32.dll")] public static extern bool SetWindowPos(IntPtr hWnd, IntPtr after, int x, int y, int cx, int cy, uint flags);
		[DllImport("user32.dll")] static extern IntPtr WindowFromPoint(POINT p);
		/// <summary>
		/// SendMessage waits until the window has handled the message; PostMessage only queues it.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
		/// <summary>
		/// Lets callers pass the int message constants above.
		/// </summary>
		public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) { return PostMessage(hWnd, (uint)msg, wParam, lParam); }
		[DllImport("user32.dll", EntryPoint = "PostMessageW")] static extern bool PostMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "PostMessageA")] static extern bool PostMessageA(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll")] static extern bool IsWindowUnicode(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")] static extern IntPtr GetWindowLongPtrW(IntPtr hWnd, int index);
		[DllImport("user32.dll", EntryPoint = "GetWindowLongPtrA")] static extern IntPtr GetWindowLongPtrA(IntPtr hWnd, int index);
		[DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")] static extern IntPtr SetWindowLongPtrW(IntPtr hWnd, int index, IntPtr value);
		[DllImport("user32.dll", EntryPoint = "SetWindowLongPtrA")] static extern IntPtr SetWindowLongPtrA(IntPtr hWnd, int index, IntPtr value);
		/// <summary>
		/// A 32-bit process calls the SetClassLong entry and a 64-bit one the SetClassLongPtr
		/// entry; choose by IntPtr.Size.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetClassLong")] public static extern uint SetClassLongPtr32(IntPtr hWnd, int index, uint value);
		[DllImport("user32.dll", EntryPoint = "SetClassLongPtr")] public static extern IntPtr SetClassLongPtr64(IntPtr hWnd, int index, IntPtr value);
		/// <summary>
		/// The same name gives the same message number to every caller in the session.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern uint RegisterWindowMessage(string name);
		/// <summary>
		/// Every DC taken with GetDC must go back through ReleaseDC.
		/// </summary>
		[DllImport("user32.dll")] public static extern IntPtr GetDC(IntPtr hWnd);
		[DllImport("user32.dll")] public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		[DllImport("user32.dll")] public static extern IntPtr SetCursor(IntPtr hCursor);
		/// <summary>
		/// A negative result means the key is down; the low bit is its toggle state.
		/// </summary>
		[DllImport("user32.dll")] public static extern short GetKeyState(int key);
		[DllImport("user32.dll")] public static extern bool FlashWindowEx(ref FLASHWINFO info);
		[DllImport("user32.dll")] static extern bool GetScrollInfo(IntPtr hWnd, int bar, ref SCROLLINFO info);
		[DllImport("gdi32.dll")] public static extern int GetDeviceCaps(IntPtr hDC, DeviceCap index);
		[DllImport("gdi32.dll")] public static extern IntPtr CreateSolidBrush(uint color);
		/// <summary>
		/// Milliseconds since start-up in a uint, so the count wraps after 2^32 ms, about 49.7
		/// days. Compare ticks by unchecked subtraction.
		/// </summary>
		[DllImport("kernel32.dll")] public static extern uint GetTickCount();
		[DllImport("kernel32.dll")] public static extern int GetUserDefaultLCID();
		[DllImport("ole32.dll")] public static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable rot);
		[DllImport("ole32.dll")] public static extern int CreateBindCtx(int reserved, out IBindCtx ctx);

		public static string GetWindowClassName(IntPtr hWnd)
		{
			// The count includes the terminating null; longer names are cut.
			StringBuilder sb = new StringBuilder(256);
			GetClassName(hWnd, sb, sb.Capacity);
			return sb.ToString();
		}

		public static RECT GetWindowRect(IntPtr hWnd)
		{
			RECT r;
			GetWindowRect(hWnd, out r);
			return r;
		}

		public static IntPtr GetWindowFromPoint(int x, int y) { return WindowFromPoint(new POINT { X = x, Y = y }); }

		public static ShowWindowFlags GetWindowState(IntPtr hWnd)
		{
			// length must hold the structure size before the call.
			WINDOWPLACEMENT wp = new WINDOWPLACEMENT { length = Marshal.SizeOf(typeof(WINDOWPLACEMENT)) };
			GetWindowPlacement(hWnd, ref wp);
			// Values above 3 have no named member in ShowWindowFlags.
			return (ShowWindowFlags)wp.showCmd;
		}

		public static SCROLLINFO GetScrollInfo(IntPtr hWnd, SBOrientation bar, ScrollInfoMask mask)
		{
			// cbSize must be set, and only the fields selected by mask are filled.
			SCROLLINFO info = new SCROLLINFO { cbSize = (uint)Marshal.SizeOf(typeof(SCROLLINFO)), fMask = (uint)mask };
			GetScrollInfo(hWnd, (int)bar, ref info);
			return info;
		}

		public static bool PostMessageCheckUnicode(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			// The W or A entry is chosen to match the window, so text passed through the message
			// is read in the window's character set.
			return IsWindowUnicode(hWnd) ? PostMessageW(hWnd, msg, wParam, lParam) : PostMessageA(hWnd, msg, wParam, lParam);
		}

		public static IntPtr GetWindowLongCheckUnicode(IntPtr hWnd, int index)
		{
			return IsWindowUnicode(hWnd) ? GetWindowLongPtrW(hWnd, index) : GetWindowLongPtrA(hWnd, index);
		}

		public static IntPtr SetWindowLongCheckUnicode(IntPtr hWnd, int index, IntPtr value)
		{
			return IsWindowUnicode(hWnd) ? SetWindowLongPtrW(hWnd, index, value) : SetWindowLongPtrA(hWnd, index, value);
		}

		/// <summary>
		/// Walks the child windows of parent for the first one of the class (and caption, when one is given).
		/// </summary>
		public static IntPtr FindChildWindow(IntPtr parent, string caption, string className, bool recursive = false)
		{
			IntPtr found = IntPtr.Zero;
			// The delegate is held in a local for the whole synchronous EnumChildWindows call.
			// EnumChildWindows visits all descendants, so unless recursive is set only windows
			// whose parent is parent are accepted. Returns the first match, or IntPtr.Zero.
			EnumWindowsProc proc = (h, l) =>
			{
				if ((!recursive && GetParent(h) != parent) || GetWindowClassName(h) != className)
					return true;
				if (!string.IsNullOrEmpty(caption))
				{
					StringBuilder sb = new StringBuilder(256);
					GetWindowText(h, sb, sb.Capacity);
					if (sb.ToString() != caption) return true;
				}
				found = h;
				return false;
			};
			EnumChildWindows(parent, proc, IntPtr.Zero);
			return found;
		}

		/// <summary>
		/// Calls callback for each child window of parent of the class; the callback returns false to stop.
		/// </summary>
		public static void EnumlWindows(IntPtr parent, string className, Func<IntPtr, bool> callback)
		{
			// Windows of other classes return true to keep the walk going, and a false from the
			// callback stops it. All descendants are visited, not only direct children.
			EnumChildWindows(parent, (h, l) => GetWindowClassName(h) != className || callback(h), IntPtr.Zero);
		}

		public static int GetSystemDpi()
		{
			// The screen DC is always released in finally. The result is the horizontal DPI: 96 at
			// 100% scaling, 144 at 150%.
			IntPtr hdc = GetDC(IntPtr.Zero);
			try { return GetDeviceCaps(hdc, DeviceCap.LOGPIXELSX); }
			finally { ReleaseDC(IntPtr.Zero, hdc); }
		}
	}
}
