/*
 * Defines the event data and dispatch for host window notifications: a ScrollInfo carries a
 * workbook window's scroll orientation and position, and a WindowInfo carries a window handle with
 * its bounds. Each Raise method checks the handle against IgnoreWindow before invoking the
 * matching event.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AdxHelper
{
	[ComVisible(false)]
	public class ScrollInfo : EventArgs
	{
		/// <summary>
		/// Values are set only here, and the setters are private, so no handler can change what the
		/// next handler sees.
		/// </summary>
		public ScrollInfo(IntPtr mainWindow, ScrollOrientation orientation, int position) { MainWindow = mainWindow; Orientation = orientation; Position = position; }
		public IntPtr MainWindow { get; private set; }
		public ScrollOrientation Orientation { get; private set; }
		public int Position { get; private set; }
	}

	[ComVisible(false)]
	public class WindowInfo : EventArgs
	{
		public WindowInfo(IntPtr handle, Rectangle position) { Handle = handle; Position = position; }
		public IntPtr Handle { get; private set; }
		public Rectangle Position { get; private set; }
	}

	/// <summary>
	/// Passes on the scrolling, activation and moves of the host's workbook windows. The host's window
	/// hook calls the Raise methods; notifications for IgnoreWindow are dropped (the add-in moves that one itself).
	/// </summary>
	[ComVisible(false)]
	public class xlScrollManager : IDisposable
	{
		public event EventHandler<ScrollInfo> ScrollPositionChanged;
		public event EventHandler<WindowInfo> WindowActivate, WindowDeactivate, WindowPosChanged;
		public IntPtr IgnoreWindow { get; set; }

		/// <summary>
		/// IgnoreWindow defaults to zero, so until it is set, only notifications with a zero handle
		/// are dropped.
		/// </summary>
		public void RaiseScroll(ScrollInfo e) { if (e.MainWindow != IgnoreWindow && ScrollPositionChanged != null) ScrollPositionChanged(this, e); }
		/// <summary>
		/// Activation and deactivation use the same filter; the flag only chooses which event
		/// receives the notification.
		/// </summary>
		public void RaiseActivate(WindowInfo e, bool active) { Raise(active ? WindowActivate : WindowDeactivate, e); }
		public void RaisePosChanged(WindowInfo e) { Raise(WindowPosChanged, e); }
		void Raise(EventHandler<WindowInfo> h, WindowInfo e) { if (e.Handle != IgnoreWindow && h != null) h(this, e); }

		/// <summary>
		/// Clearing the events detaches every subscriber, so later Raise calls do nothing;
		/// IgnoreWindow keeps its value.
		/// </summary>
		public void Dispose() { ScrollPositionChanged = null; WindowActivate = WindowDeactivate = WindowPosChanged = null; }
	}
}
