// Stand-in for the rest of the add-in framework that the files name: the worksheet-function
// module (ADXExcelAddinModule), the message hook, the Office colour scheme, small event args, and the
// framework's Excel helpers (ObroVik.MSO.XL: hooks, window styles).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObroVik.MSO
{
	public enum OfficeColorScheme { Colorful, DarkGray, White, Black }

	public class ADXCancelEventArgs : EventArgs { public bool Cancel { get; set; } }

	/// <summary>Module of worksheet functions (an Excel automation add-in); the host connects it like the add-in module.</summary>
	public class ADXExcelAddinModule : ADXAddinModule
	{
		public static void ADXExcelAddinRegister(Type t) { }
		public static void ADXExcelAddinUnregister(Type t) { }
	}

	/// <summary>Watches the host's mouse: raises AdxMouseHover, and AdxHintVisibleChanging with a boxed bool as sender.</summary>
	public class ADXMessageHook : Component
	{
		public event EventHandler AdxMouseHover, AdxHintVisibleChanging;
		public void RaiseMouseHover() { AdxMouseHover?.Invoke(this, EventArgs.Empty); }
		public void RaiseHintVisibleChanging(bool visible) { AdxHintVisibleChanging?.Invoke(visible, EventArgs.Empty); }
	}
}

namespace ObroVik.MSO.XL
{
	public enum CustomHookType { KeyboardLL = 13 }
	public enum HookTypes { Keyboard = 2 }

	public delegate int CustomHookExHandler(int code, IntPtr wParam, IntPtr lParam, ref bool handled);

	/// <summary>A system hook of the given type; the host has no hooks, so it calls Raise for an input event.</summary>
	public class CustomHookEx : IDisposable
	{
		public CustomHookEx(CustomHookType type) { Type = type; }
		public CustomHookEx(HookTypes type) { Type = (CustomHookType)type; }
		public CustomHookType Type { get; }
		public event CustomHookExHandler OnCallback;

		/// <summary>Offers an input event to the handlers; true when one of them swallowed it.</summary>
		public bool Raise(int code, IntPtr wParam, IntPtr lParam)
		{
			bool handled = false;
			if (OnCallback != null) OnCallback(code, wParam, lParam, ref handled);
			return handled;
		}

		public void Dispose() { OnCallback = null; }
	}

	/// <summary>Window style bits.</summary>
	public enum WinStyles : uint { WS_MAXIMIZE = 0x01000000, WS_MINIMIZE = 0x20000000 }
}

namespace ObroVik.XL
{
	public class ADXBeforeTaskPaneInstanceCreateEventArgs : EventArgs
	{
		public ADXBeforeTaskPaneInstanceCreateEventArgs(ADXExcelTaskPanesCollectionItem item) { Item = item; }
		public ADXExcelTaskPanesCollectionItem Item { get; }
		public bool Cancel { get; set; }
	}

	public class ADXLeaveEventArgs : EventArgs { }

	/// <summary>The container that holds a task pane inside the host window.</summary>
	public class ADXContainerControlXL : UserControl
	{
		public Form Owner { get; set; }
		Padding padding;
		/// <summary>The container's padding; a pane's container may give its own (laid out as the control's padding).</summary>
		public new virtual Padding Padding { get { return padding; } set { padding = value; PerformLayout(); } }
		protected override void OnLayout(LayoutEventArgs e) { if (Owner != null) base.Padding = Padding; base.OnLayout(e); }
		void BeginUpdate() { SuspendLayout(); }
		void CanvasChanged() { PerformLayout(); }
		void EndUpdate() { ResumeLayout(); }
	}
}
