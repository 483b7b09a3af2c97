using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AdxHelper
{
	public enum FloatingDock { None = 0, DockLeft = 1, DockRight = 2, Top = 3, Bottom = 4 }
	public enum OfficeTheme { ByOS = 0, Colorful = 1, White = 2, DarkGray = 3, Black = 4 }
	/// <summary>
	/// The host the forms float over; the tools name it several ways.
	/// </summary>
	public enum OfficeHostVersion { Excel = 0, VersionExcel = 0, Excel_2013 = 0, Excel2016 = 0 }

	public delegate void ParamStoreHandler(ref Rectangle position, ref FloatingDock dock);
	public delegate void MoveToDockHandler(FloatingDock dock, ref bool cancel);

	/// <summary>
	/// A tool window that floats over the host. It asks its owner for its stored bounds when it
	/// first shows (ParamRestore) and hands them back when it closes (ParamStore); the forms
	/// manager passes notifications on to every open floating form.
	/// </summary>
	[ComVisible(false)]
	public partial class FloatingForm : Form
	{
		FloatingDock dock;
		int dpi = 96;
		bool dpiKnown;
		AsyncDispatcher dispatcher;
		public event ParamStoreHandler ParamStore;
		public event ParamStoreHandler ParamRestore;
		public event MoveToDockHandler MoveToDock;
		public SelectionManager SelectionManager { get; private set; }
		/// <summary>The screen's DPI, known once the form loads.</summary>
		public int DPI { get { return dpi; } }
		public float DPIFactor { get { return dpi / 96f; } }
		/// <summary>Off: the form stays floating (SetDock refuses every dock side).</summary>
		public bool EnableDock { get; set; } = true;
		/// <summary>The form is drawn in the flat style of the tool windows.</summary>
		public bool Flat { get; set; } = true;

		public FloatingForm()
		{
			SelectionManager = new SelectionManager();
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			FormsManager.Register(this);
		}

		protected override void OnLoad(EventArgs e)
		{
			Rectangle position = Bounds;
			FloatingDock d = dock;
			if (ParamRestore != null) ParamRestore(ref position, ref d);
			Bounds = position;
			SetDock(d);
			using (Graphics g = CreateGraphics()) SetDPI((int)g.DpiX);
			base.OnLoad(e);
		}

		/// <summary>The form learns its DPI when it loads and again when the screen's DPI changes; the controls rescale in OnDPIChanged.</summary>
		protected void SetDPI(int value)
		{
			if (dpiKnown && value == dpi) return;
			dpiKnown = true;
			OnBeforeDPIChanged();
			dpi = value;
			OnDPIChanged(dpi, DPIFactor);
		}

		protected virtual void OnBeforeDPIChanged() { }
		protected virtual void OnDPIChanged(int dpi, float dpiFactor) { }

		/// <summary>
		/// Shows the form modally over the host's window. With xlRangeSupport the form's selection manager
		/// is on, so that the user can pick ranges in the host while it is open.
		/// </summary>
		public DialogResult ShowDialogEx(IntPtr activeWindow, bool xlRangeSupport)
		{
			SelectionManager.Enabled = xlRangeSupport;
			OwnerHandle = activeWindow;
			Control owner = activeWindow == IntPtr.Zero ? null : Control.FromHandle(activeWindow);
			return owner != null ? ShowDialog(owner) : ShowDialog();
		}

		/// <summary>Runs the callback later on the form's thread.</summary>
		public void PostCallback(AsyncHandler callback, object param = null, int delay = 0)
		{
			(dispatcher ?? (dispatcher = new AsyncDispatcher())).PostCallback(callback, param, delay);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Rectangle position = Bounds;
			FloatingDock d = dock;
			if (ParamStore != null) ParamStore(ref position, ref d);
			FormsManager.Unregister(this);
			if (dispatcher != null) dispatcher.Dispose();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Docks the form unless docking is off or a MoveToDock handler cancels it.
		/// </summary>
		public bool SetDock(FloatingDock value)
		{
			bool cancel = value != FloatingDock.None && !EnableDock;
			if (!cancel && value != FloatingDock.None && MoveToDock != null) MoveToDock(value, ref cancel);
			if (!cancel) dock = value;
			return !cancel;
		}

		protected virtual void OnManagerNotify(IntPtr wParam, IntPtr lParam) { }
		internal void Notify(IntPtr wParam, IntPtr lParam) { OnManagerNotify(wParam, lParam); }
	}

	/// <summary>
	/// Keeps the open floating forms and passes notifications on to them.
	/// </summary>
	[ComVisible(false)]
	public class FormsManager : IDisposable
	{
		static FormsManager instance;
		readonly List<FloatingForm> items = new List<FloatingForm>();
		public OfficeHostVersion Host { get; private set; }
		public OfficeTheme Theme { get; private set; }

		public static FormsManager GetInstance() { return instance ?? (instance = new FormsManager()); }
		public static List<FloatingForm> Items { get { return GetInstance().items; } }

		public static void Initialize(OfficeHostVersion host, OfficeTheme theme)
		{
			FormsManager m = GetInstance();
			m.Host = host;
			m.Theme = theme;
		}

		internal static void Register(FloatingForm form) { GetInstance().items.Add(form); }
		internal static void Unregister(FloatingForm form) { GetInstance().items.Remove(form); }

		public static void Notify(IntPtr wParam, IntPtr lParam)
		{
			foreach (FloatingForm f in GetInstance().items.ToArray())
				f.Notify(wParam, lParam);
		}

		public static void DisposeStatic()
		{
			if (instance != null) instance.Dispose();
		}

		public void Dispose()
		{
			items.Clear();
			if (instance == this) instance = null;
		}
	}

	public delegate void ShowSelectionHandler(string address, bool cancel);

	/// <summary>
	/// The link between a floating form and the host's selection: the form raises ShowSelection
	/// to have an address selected and ShowRangeDialog to ask for a range.
	/// </summary>
	[ComVisible(false)]
	public class SelectionManager
	{
		public bool Enabled { get; set; }
		public event ShowSelectionHandler ShowSelection;
		public event Action ShowRangeDialog;

		public void Select(string address, bool cancel)
		{
			if (Enabled && ShowSelection != null) ShowSelection(address, cancel);
		}

		public void AskRange()
		{
			if (ShowRangeDialog != null) ShowRangeDialog();
		}

		/// <summary>
		/// Enables or disables input to every Excel main window on the desktop.
		/// </summary>
		public static void EnableXlMainWindows(bool enable)
		{
			ObroVik.NativeMethods.WinAPI.EnumlWindows(ObroVik.NativeMethods.WinAPI.GetDesktopWindow(), "XLMAIN", h =>
			{
				ObroVik.NativeMethods.WinAPI.EnableWindow(h, enable);
				return true;
			});
		}
	}

	[ComVisible(false)]
	public class Monitor
	{
		readonly Screen screen;
		Monitor(Screen screen) { this.screen = screen; }
		public Rectangle WorkArea { get { return screen.WorkingArea; } }
		public Rectangle Bounds { get { return screen.Bounds; } }
		public static Monitor GetMonitor(Rectangle rect) { return new Monitor(Screen.FromRectangle(rect)); }
		public static Monitor GetMonitor(IntPtr hWnd) { return new Monitor(Screen.FromHandle(hWnd)); }
	}

	/// <summary>
	/// An invisible borderless tool window shown behind a non-modal top-level window to keep it from flickering.
	/// </summary>
	[ComVisible(false)]
	public class ShadowForm : Form
	{
		public ShadowForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			Opacity = 0;
			Size = new Size(0, 0);
			StartPosition = FormStartPosition.Manual;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x80; // WS_EX_TOOLWINDOW
				return cp;
			}
		}
	}
}
