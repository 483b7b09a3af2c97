using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.NativeMethods
{
	public delegate int CustomHookHandler(IntPtr wParam, IntPtr lParam, ref bool handled);
	public delegate IntPtr MessageHandler(Message msg);

	/// <summary>
	/// A thread hook (SetWindowsHookEx on the calling thread) that hands each call to OnCallback;
	/// a handler that sets handled stops the chain with its own result.
	/// </summary>
	[ComVisible(false)]
	public class CustomHook : IDisposable
	{
		readonly CustomHookEx hook;
		public event CustomHookHandler OnCallback;

		public CustomHook(int hookType)
		{
			hook = new CustomHookEx((CustomHookType)hookType);
			hook.OnCallback += (int code, IntPtr wParam, IntPtr lParam, ref bool handled) => OnCallback != null ? OnCallback(wParam, lParam, ref handled) : 0;
		}

		public void Dispose() { hook.Dispose(); }

		// The thread or low-level hook behind CustomHook (the framework's own CustomHookEx is in ObroVik.MSO.XL).
		enum HookTypes { Keyboard = 2, Mouse = 7 }
		enum CustomHookType { Keyboard = 2, Mouse = 7, KeyboardLL = 13, MouseLL = 14 }
		delegate int CustomHookExHandler(int code, IntPtr wParam, IntPtr lParam, ref bool handled);

		/// <summary>
		/// A hook (thread hook, or a low-level one for the whole desktop) whose handler also gets the hook code;
		/// a handler that sets handled stops the chain with its own result.
		/// </summary>
		class CustomHookEx : IDisposable
		{
			delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);
			[DllImport("user32.dll")] static extern IntPtr SetWindowsHookEx(int idHook, HookProc proc, IntPtr hMod, uint threadId);
			[DllImport("user32.dll")] static extern bool UnhookWindowsHookEx(IntPtr hHook);
			[DllImport("user32.dll")] static extern IntPtr CallNextHookEx(IntPtr hHook, int code, IntPtr wParam, IntPtr lParam);
			[DllImport("kernel32.dll")] static extern uint GetCurrentThreadId();
			[DllImport("kernel32.dll", CharSet = CharSet.Auto)] static extern IntPtr GetModuleHandle(string name);

			IntPtr hook;
			readonly HookProc proc;
			public event CustomHookExHandler OnCallback;

			public CustomHookEx(HookTypes type) : this((CustomHookType)type) { }

			public CustomHookEx(CustomHookType type)
			{
				proc = Callback;
				bool lowLevel = type == CustomHookType.KeyboardLL || type == CustomHookType.MouseLL;
				hook = SetWindowsHookEx((int)type, proc, lowLevel ? GetModuleHandle(null) : IntPtr.Zero, lowLevel ? 0 : GetCurrentThreadId());
			}

			IntPtr Callback(int code, IntPtr wParam, IntPtr lParam)
			{
				if (code >= 0 && OnCallback != null)
				{
					bool handled = false;
					int result = OnCallback(code, wParam, lParam, ref handled);
					if (handled) return new IntPtr(result);
				}
				return CallNextHookEx(hook, code, wParam, lParam);
			}

			public void Dispose()
			{
				if (hook != IntPtr.Zero) UnhookWindowsHookEx(hook);
				hook = IntPtr.Zero;
			}
		}
	}

	/// <summary>
	/// A WH_CALLWNDPROC hook that hands each sent message to OnMessage.
	/// </summary>
	[ComVisible(false)]
	public class CallWndProcHook : IDisposable
	{
		readonly CustomHook hook = new CustomHook((int)WinAPI.WindowsHooks.WH_CALLWNDPROC);
		public event MessageHandler OnMessage;

		public CallWndProcHook() { hook.OnCallback += Callback; }

		int Callback(IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			WinAPI.CWPSTRUCT cwp = (WinAPI.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(WinAPI.CWPSTRUCT));
			if (OnMessage != null)
				OnMessage(Message.Create(cwp.hWnd, cwp.message, cwp.wParam, cwp.lParam));
			return 0;
		}

		public void Dispose() { hook.Dispose(); }
	}

	/// <summary>
	/// A window message registered by name; compares with Message.Msg as its id.
	/// </summary>
	[ComVisible(false)]
	public class CustomAPIMessage
	{
		public readonly int Id;
		public CustomAPIMessage(string name) { Id = (int)WinAPI.RegisterWindowMessage(name); }
		public bool PostMessage(IntPtr hWnd, IntPtr wParam, IntPtr lParam) { return WinAPI.PostMessageCheckUnicode(hWnd, Id, wParam, lParam); }
		public static implicit operator int(CustomAPIMessage m) { return m.Id; }
	}

	[ComVisible(false)]
	public class WindowWrapper : IWin32Window
	{
		public WindowWrapper(IntPtr handle) { Handle = handle; }
		public IntPtr Handle { get; private set; }
	}

	[ComVisible(false)]
	public static class Constants
	{
		public const int GWL_STYLE = -16;
	}

	[ComVisible(false)]
	public static class DPIAwareAPI
	{
		public enum DPIAwarenessContext { UNAWARE = -1, SYSTEM_AWARE = -2, SystemAware = -2, DPI_AWARENESS_CONTEXT_SYSTEM_AWARE = -2, PER_MONITOR_AWARE = -3, PER_MONITOR_AWARE_V2 = -4 }
		public const int PROCESS_PER_MONITOR_DPI_AWARE = 2;

		[DllImport("user32.dll")] public static extern int GetDpiForWindow(IntPtr hWnd);
		[DllImport("user32.dll")] public static extern int GetDpiForSystem();
		[DllImport("user32.dll")] public static extern IntPtr SetThreadDpiAwarenessContext(IntPtr context);
		[DllImport("user32.dll")] public static extern IntPtr GetThreadDpiAwarenessContext();
		[DllImport("user32.dll")] public static extern IntPtr GetWindowDpiAwarenessContext(IntPtr hWnd);
		[DllImport("user32.dll")] public static extern bool AreDpiAwarenessContextsEqual(IntPtr a, IntPtr b);
		[DllImport("shcore.dll")] static extern int GetProcessDpiAwareness(IntPtr process, out int value);

		public static IntPtr SetThreadDpiAwarenessContext(int context) { return SetThreadDpiAwarenessContext(new IntPtr(context)); }
		public static bool AreDpiAwarenessContextsEqual(IntPtr a, int b) { return AreDpiAwarenessContextsEqual(a, new IntPtr(b)); }

		public static int GetProcessDpiAwareness()
		{
			int value;
			GetProcessDpiAwareness(IntPtr.Zero, out value);
			return value;
		}

		/// <summary>
		/// Gives the calling thread the DPI awareness of the window.
		/// </summary>
		public static IntPtr SetThreadDPIContext(IntPtr hWnd) { return SetThreadDpiAwarenessContext(GetWindowDpiAwarenessContext(hWnd)); }
	}
}
