/*
 * Hosts a tree of graphic elements, rooted in one GraphicLayout, inside a single Windows Forms
 * control and paints them through a double buffer. Callers batch repaints with
 * BeginUpdate/EndUpdate: a nesting counter plus a dirty flag post one WM_PAINT when the outermost
 * batch closes. The control also runs animations on a timer, moves keyboard focus between graphic
 * tab stops, and runs deferred callbacks that come back to the UI thread through a private window
 * message. UI Automation queries are answered here for the pane itself and passed to the root
 * layout for the elements inside it. Highlight, active and drop-target state are kept on
 * LayoutManager.Instance, not in this control.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.xlDatePicker
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LayoutControl : UserControl, IGraphicControl, IUIAutomationControl
	{
		/// <summary>
		/// Pairs a callback with its argument and id. PostCallback stores it, and ExecuteCallback
		/// finds it by id when the matching window message arrives.
		/// </summary>
		private class AsyncAction
		{
			internal Action<object> Action { get; private set; }
			internal object Param { get; private set; }
			internal int ID { get; private set; }

			internal AsyncAction(Action<object> action, object param, int id)
			{
				ID = id;
				Action = action;
				Param = param;
			}
		}

		protected ToolTip toolTip;
		/// <summary>
		/// Root layout that everything is drawn from, hit-tested against and collected as tab stops
		/// from.
		/// </summary>
		private GraphicLayout thisControl;
		/// <summary>
		/// Nesting depth of BeginUpdate calls. EndUpdate clamps it at zero, so extra EndUpdate
		/// calls are harmless.
		/// </summary>
		private int updateCount;
		private GraphicControl focusedControl;
		private Bitmap bitmap;
		private Graphics thisGraphics;
		private System.Windows.Forms.Timer animationTimer;
		private List<IAnimation> animations;
		private bool isAnimationActive;
		/// <summary>
		/// Starts true so that the first outermost EndUpdate posts a paint.
		/// </summary>
		private bool canvasChanged = true;
		/// <summary>
		/// Built by ResetTabOrder on focus and sorted by TabIndex. It is null until then, which is
		/// why ProcessCmdKey checks for null.
		/// </summary>
		private List<GraphicControl> tabStops;
		private Size oldSize = Size.Empty;

		/// <summary>
		/// Cached in OnHandleCreated. EndUpdate and Redraw skip posting WM_PAINT while it is still
		/// zero.
		/// </summary>
		private IntPtr thisHandle = IntPtr.Zero;
		private int tabIndex = -1;

		/// <summary>
		/// Set true by key input and false by mouse input. DrawFocus combines it with Focused, so
		/// focus cues show only after keyboard use.
		/// </summary>
		protected bool keyboardActive = true;

		private List<AsyncAction> asyncCallBacks;
		/// <summary>
		/// Private message number, the WParam tag and the next callback id used by PostCallback and
		/// matched in WndProc; procID wraps back to 1.
		/// </summary>
		private uint messageID = 1065;
		private uint callbackCommand = 3072;
		private int procID = 1;
		private object eventMouseDown;
		private UIAutomationProvider automationProvider;
		/// <summary>
		/// dpi holds the current DPI; dpiFactor is the current DPI divided by the system DPI,
		/// recomputed in UpdateDPI.
		/// </summary>
		private int dpi = 96;
		private float dpiFactor = 1.00f;

		private System.ComponentModel.IContainer components;
		private Rectangle boundingRect = Rectangle.Empty;

		/// <summary>
		/// InitializeComponent must run before CreateToolTip because the tooltip is added to its
		/// components container. The root layout is created before InitGraphicControls so that
		/// overrides can fill it.
		/// </summary>
		public LayoutControl()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			dpi = WinAPI.GetSystemDpi();
			InitializeComponent();
			CreateToolTip();
			asyncCallBacks = new List<AsyncAction>();
			thisControl = new GraphicLayout(this);
			thisControl.Direction = ControlDirection.TopToBottom;
			if (animations == null) {
				animations = new List<IAnimation>();
			}

			if (animationTimer == null) {
				animationTimer = new System.Windows.Forms.Timer();
				// Interval is in milliseconds; the Windows Forms timer raises Tick on the UI
				// thread.
				animationTimer.Interval = 5;
				animationTimer.Tick += OnAnimationTimerTick;
			}

			automationProvider = new UIAutomationProvider(this);

			InitGraphicControls();
			// Reads the private key WinForms uses to store MouseDown handlers, so OnMouseDown can
			// raise the event directly instead of calling the base method (Mono's Windows Forms names it MouseDownEvent).
			eventMouseDown = typeof(Control).InvokeMember(
				typeof(Control).GetField("EventMouseDown", BindingFlags.NonPublic | BindingFlags.Static) != null ? "EventMouseDown" : "MouseDownEvent",
				BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField,
				null,
				null,
				null);

		}

		/// <summary>
		/// Unhooks the timer handler before disposing the timer so that no tick runs against
		/// released bitmaps or graphics.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (tabStops != null)
			{
				tabStops.Clear();
			}
			tabStops = null;

			if (bitmap != null)
			{
				bitmap.Dispose();
				bitmap  = null;				
			}

			if (thisGraphics != null)
			{
				thisGraphics.Dispose();
				thisGraphics = null;
			}

			if (thisControl != null)
			{
				thisControl.Dispose();
				thisControl = null;
			}

			if (animationTimer != null)
			{
				animationTimer.Tick -= OnAnimationTimerTick;
				animationTimer.Dispose();
				animationTimer = null;
			}
			animations.Clear();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Override point for building the graphic tree. It is called from the base constructor, so
		/// an override runs before the derived constructor body.
		/// </summary>
		protected virtual void InitGraphicControls()
		{
			
		}

		/// <summary>
		/// Guarded, so a second call keeps the first tooltip. The tooltip shows after a 1000 ms
		/// delay.
		/// </summary>
		protected virtual void CreateToolTip()
		{
			if (toolTip == null) {
				toolTip = new ToolTip(components);
				toolTip.AutomaticDelay = 1000;
			}
		}

		/// <summary>
		/// Uses the default cursor when the element is null or has no cursor of its own.
		/// </summary>
		protected void SetCursor(GraphicControl control)
		{
			Cursor cursor = null;
			if (control != null)
				cursor = control.Cursor;
			this.Cursor = (cursor != null) ? cursor : Cursors.Default;
		}

		#region Properties
		internal IntPtr ThisHandle
		{
			get { return thisHandle; }
		}

		protected GraphicLayout ThisControl
		{
			get { return thisControl; }
		}

		/// <summary>
		/// Created lazily, then reused by Redraw and OnPaint until Dispose releases it.
		/// </summary>
		internal Graphics ThisGraphics
		{
			get 
			{
				if (thisGraphics == null)
				{
					thisGraphics = CreateGraphics();
				}
				return thisGraphics;
			}
		}
		#endregion Properties

		#region IGraphicControl implementation
		public Control GetControl()
		{
			return this;
		}

		public Graphics GetGraphics()
		{
			return ThisGraphics;
		}

		/// <summary>
		/// Samples the cached bitmap. When there is no bitmap, or the point falls outside it, the
		/// result is BackColor.
		/// </summary>
		public Color GetColor(int X, int Y)
		{
			if (bitmap != null)
			{
				Rectangle rect = new Rectangle(new Point(0, 0), bitmap.Size);
				if (rect.Contains(X, Y))
				{
					return bitmap.GetPixel(X, Y);
				}
				return this.BackColor;
			}
			return this.BackColor;
		}

		public Font GetFont()
		{
			return Font;
		}

		public void BeginUpdate()
		{
			updateCount++;
		}

		/// <summary>
		/// Only the outermost call can post a paint, and only if CanvasChanged was called. Example:
		/// Begin, Begin, End leaves the count at 1 and does nothing; the next End brings it to 0,
		/// posts WM_PAINT and clears the flag.
		/// </summary>
		public void EndUpdate()
		{
			updateCount--;
			if (updateCount <= 0)
			{
				updateCount = 0;
				if (canvasChanged)
				{
					if (ThisHandle != IntPtr.Zero)
					{
						WinAPI.PostMessage(ThisHandle, WinConst.WM_PAINT, IntPtr.Zero, IntPtr.Zero);
					}
					canvasChanged = false;
				}
			}
		}

		/// <summary>
		/// Draws one element straight onto the window graphics; with no element, either repaints
		/// everything now (directly) or posts WM_PAINT for later.
		/// </summary>
		public void Redraw(GraphicControl control, bool directly = false)
		{
			if (control != null)
			{
				control.Draw(ThisGraphics);
			}
			else if(directly)
			{
				OnPaint(null);
			}
			else
			{
				if (ThisHandle != IntPtr.Zero)
				{
					WinAPI.PostMessage(ThisHandle, WinConst.WM_PAINT, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}
		public void CanvasChanged()
		{
			canvasChanged = true;
		}

		UIAutomationProvider IGraphicControl.GetUIAutomationProvider()
		{
			return automationProvider;
		}
		
		#endregion IGraphicControl implementation

		#region Control Properties
		/// <summary>
		/// The previously focused element is set back to isUp. Clearing focus also clears the
		/// tooltip and the highlight.
		/// </summary>
		public GraphicControl FocusedControl
		{
			get { return focusedControl; }
			set 
			{
				if (focusedControl != value)
				{
					if (focusedControl != null)
						focusedControl.State = ControlState.isUp;
					focusedControl = value;
					
					if (focusedControl == null)
					{
						SetToolTip(null);
					HighlightControl = null;
				}
			}
		}
		}

		/// <summary>
		/// HighlightControl, DropReceiver and ActiveControl are read from and written to
		/// LayoutManager.Instance rather than fields of this control.
		/// </summary>
		public GraphicControl HighlightControl
		{
			get { return LayoutManager.Instance.HighlightControl; }
			set { LayoutManager.Instance.HighlightControl = value; }
		}

		public bool IsAnimationActive
		{
			get { return isAnimationActive; }
		}

		public bool IsFocused
		{
			get { return Focused; }
		}

		public bool DrawFocus
		{
			get { return keyboardActive && Focused; }
		}

		public int DPI
		{
			get { return dpi; }
		}

		public float DPIFactor
		{
			get { return dpiFactor; }
		}

		public GraphicControl DropReceiver
		{
			get { return LayoutManager.Instance.DropReceiver; }
			set { LayoutManager.Instance.DropReceiver = value; }
		}

		public GraphicControl ActiveControl
		{
			get { return LayoutManager.Instance.ActiveControl; }
			set { LayoutManager.Instance.ActiveControl = value; }
		}
		#endregion Control Properties

		/// <summary>
		/// Text in the form "Title|Body" is split at the first pipe: "Date|Pick a day" sets the
		/// title "Date" and the body "Pick a day". "|Body" sets only the body, and "Title|" sets
		/// only the title. Text without a pipe becomes the body and leaves any earlier title in
		/// place. Null or empty text clears both.
		/// </summary>
		public void SetToolTip(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				int idx = text.IndexOf('|');
				if (idx >= 0)
				{
					if (idx > 0)
					{
						toolTip.ToolTipTitle = text.Substring(0, idx);
					}
					if (idx < text.Length - 1)
					{
						toolTip.SetToolTip(this, text.Substring(idx + 1));
					}
				}
				else
				{
					toolTip.SetToolTip(this, text);
				}
			}
			else
			{
				toolTip.ToolTipTitle = null;
				toolTip.SetToolTip(this, null);
			}
		}

		public Point MousePos
		{
			get { return  PointToClient(Control.MousePosition); }
		}

		/// <summary>
		/// The timer is started whenever the list is non-empty and the timer is stopped, even when
		/// the argument is null.
		/// </summary>
		public void AddAnimation(IAnimation animation)
		{
			if (animation != null)
			{
				animations.Add(animation);
			}
			if ((animations.Count > 0) && !animationTimer.Enabled)
			{
				isAnimationActive = true;
				animationTimer.Start();
			}
		}

		/// <summary>
		/// Complete is called before removal. The timer stops once the list is empty.
		/// </summary>
		public void RemoveAnimation(IAnimation animation)
		{
			if (animation != null)
			{
				animation.Complete();
				animations.Remove(animation);
			}

			if ((animations.Count <= 0) && animationTimer.Enabled)
			{
				animationTimer.Stop();
			}
		}

		/// <summary>
		/// Each tick updates every animation inside one update batch. At most one finished
		/// animation is removed per tick (the last one found), so when two finish together the
		/// other is removed on a later tick if it still reports inactive. The tick repaints at once
		/// and marks the canvas changed, so EndUpdate also posts WM_PAINT.
		/// </summary>
		private void OnAnimationTimerTick(object sender, EventArgs e)
		{
			if (animations.Count > 0)
			{
				BeginUpdate();
				isAnimationActive = true;
				IAnimation notActive = null;
				foreach (IAnimation animation in animations)
				{
					if (!animation.Update() || !animation.IsActive)
					{
						notActive = animation;
					}
				}
				if (notActive != null)
				{
					notActive.Complete();
					animations.Remove(notActive);
				}
				if (animations.Count <= 0)
				{
					isAnimationActive = false;
				}
				Redraw(null, true);
				canvasChanged = true;
				EndUpdate();
			}
			else
			{
				isAnimationActive = false;
				if (animationTimer.Enabled)
				{
					animationTimer.Stop();
				}
			}
		}

		/// <summary>
		/// Rebuilds the tab stops from the root layout and sorts them ascending by TabIndex.
		/// </summary>
		public void ResetTabOrder()
		{
			if (ThisControl != null)
			{
				tabStops = new List<GraphicControl>();
				ThisControl.AddTabStops(tabStops);
				tabStops.Sort(
					delegate(GraphicControl a, GraphicControl b)
					{
						return a.TabIndex - b.TabIndex;
					}
				);
			}
		}

		/// <summary>
		/// Direction true or false starts one step past the active element, or at the first or last
		/// stop when none is active. Null re-checks from the active element forward, and does
		/// nothing when no element is active. Hidden or disabled stops are skipped, and there is no
		/// wrap-around. Example: three stops, active index 1, moving forward; if stop 2 is hidden
		/// the loop reaches 3, exits and returns false.
		/// </summary>
		private bool SelectNext(bool? forward)
		{
			if (!Focused) return false;

			bool result = false;
			tabIndex = ActiveControl != null ? tabStops.IndexOf(ActiveControl) : -1;

			if (forward.HasValue)
			{
				if (forward.Value)
				{
					tabIndex = (tabIndex < 0) ? 0 : tabIndex + 1;
				}
				else
				{
					tabIndex = (tabIndex < 0) ? tabStops.Count - 1 : tabIndex - 1;
				}
			}

			for (forward = forward ?? true;
				tabIndex >= 0 && tabIndex < tabStops.Count;
				tabIndex += forward.Value ? 1 : -1)
			{
				var control = tabStops[tabIndex];
				if (control != null && control.IsTopVisible() && control.EnableState)
				{
					ActiveControl = tabStops[tabIndex];
					result = true;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Scales a size given at 96 DPI, for example 24 becomes 36 at 144 DPI and 30 at 120 DPI.
		/// </summary>
		internal int GetDPISize(int source)
		{
			if (dpi == 96)
			{
				return source;
			}
			return (int)Math.Round(source * (dpi / 96.0f));
		}

		/// <summary>
		/// Runs only when the DPI changes. The field dpiFactor is recomputed against the system
		/// DPI, but the font, the bounds and the root layout are scaled by the dpiFactor argument.
		/// Example: with an argument of 1.5, a width of 200 becomes 300. The root layout is then
		/// refreshed and resized to the new client area.
		/// </summary>
		protected internal virtual void UpdateDPI(int dpi, float dpiFactor)
		{
			if (this.dpi != dpi)
			{
				this.dpi = dpi;
				this.dpiFactor = this.dpi / (float)WinAPI.GetSystemDpi();
				Font = Utils.GetNewFont(Font, dpiFactor);
				SetBounds(
					(int)Math.Round(Left * dpiFactor),
					(int)Math.Round(Top * dpiFactor),
					(int)Math.Round(Width * dpiFactor),
					(int)Math.Round(Height * dpiFactor)
					);
				if (ThisControl != null)
				{
					ThisControl.UpdateDPI(dpi, dpiFactor);
				}
				ThisControl.Refresh(true);
				var size = ClientSize;
				ThisControl.Bounds = new Rectangle(0, 0, size.Width, size.Height);
			}
		}

		/// <summary>
		/// A delay of zero or less posts at once. Otherwise a new thread sleeps and then posts. In
		/// both cases the callback runs later on the UI thread, from WndProc. The id is passed to
		/// the thread as its argument before procID is advanced.
		/// </summary>
		public void PostCallback(Action<object> callback, object param, int delay)
		{
			asyncCallBacks.Add(new AsyncAction(callback, param, procID));
			if (delay <= 0)
			{
				WinAPI.PostMessage(thisHandle, (int)messageID, (IntPtr)callbackCommand, (IntPtr)procID);
			}
			else
			{
				new Thread(delegate(object p)
					{
						Thread.Sleep(delay);
						WinAPI.PostMessage(thisHandle, (int)messageID, (IntPtr)callbackCommand, (IntPtr)(int)p);
					}).Start(procID);
			}
			procID = (++procID < int.MaxValue) ? procID : 1;
		}
		/// <summary>
		/// Ids that are unknown or already run are ignored. The entry is removed after the callback
		/// returns.
		/// </summary>
		private void ExecuteCallback(int id)
		{
			var act = asyncCallBacks.FirstOrDefault(ap => ap.ID == id);
			if (act != null)
			{
				act.Action(act.Param);
			asyncCallBacks.Remove(act);
			}
		}

		/// <summary>
		/// Offsets the point by the origin of the window's client rectangle on the screen; ToClient
		/// subtracts the same offset.
		/// </summary>
		public Point ToScreen(Point pt)
		{
			WinAPI.WINDOWINFO info = new WinAPI.WINDOWINFO();
			WinAPI.GetWindowInfo(thisHandle, out info);
			return new Point(pt.X + info.rcClient.Left, pt.Y + info.rcClient.Top);
		}

		public Point ToClient(Point pt)
		{
			WinAPI.WINDOWINFO info = new WinAPI.WINDOWINFO();
			WinAPI.GetWindowInfo(thisHandle, out info);
			return new Point(pt.X - info.rcClient.Left, pt.Y - info.rcClient.Top);
		}

		/// <summary>
		/// None of this runs in design mode. WM_SETCURSOR is handled only when the focused element
		/// has a cursor, the message is for this window and the hit-test code is 1. The cursor is
		/// then taken from the element under the mouse, and returning 1 stops the default handling.
		/// The private message runs a stored callback. WM_GETOBJECT with an object id of -25 is
		/// answered by the automation provider; every other message goes to the base.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (!DesignMode)
			{
				if (m.Msg == WinConst.WM_SETCURSOR)
				{
					if ((FocusedControl != null) &&
						(FocusedControl.Cursor != null) &&
						(m.WParam == this.Handle) &&
						((int)((long)m.LParam & 0xFFFF) == 1))
					{
						Point pt = PointToClient(Control.MousePosition);
						GraphicControl hot = thisControl.FindHotArea(pt, null);
						Cursor cursor;
						if (hot != null && (cursor = hot.Cursor) != null)
						{
							WinAPI.SetCursor(cursor.Handle);
						}
						else
						{
							WinAPI.SetCursor(this.Cursor.Handle);
						}
						m.Result = new IntPtr(1);
						return;
					}
				}
				else if (m.Msg == messageID)
				{
					if (m.WParam == (IntPtr)callbackCommand)
					{
						ExecuteCallback(m.LParam.ToInt32());
					}
				}
				else if (m.Msg == WinConst.WM_GETOBJECT)
				{
					if (m.LParam.ToInt64() == -25)
					{
						m.Result = automationProvider.ReturnRawElementProvider(m.WParam, m.LParam);
						return;
					}
				}
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// The cached bitmap is dropped when its size no longer matches. The root layout is resized
		/// to the client area and repainted immediately.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Size currentSize = ClientSize;
			boundingRect = new Rectangle(Point.Empty, currentSize);

			if (thisControl != null)
			{
				if (bitmap != null)
				{
					if ((bitmap.Width != currentSize.Width) || (bitmap.Height != currentSize.Height))
					{
						bitmap.Dispose();
						bitmap = null;
					}
				}
				thisControl.Bounds = new Rectangle(0, 0, currentSize.Width, currentSize.Height);
				OnPaint(null);
			}

			oldSize = currentSize;
		}

		/// <summary>
		/// The argument is not used, which is why OnResize and Redraw can pass null. Each paint
		/// allocates a buffer over the cached window graphics, clears it to BackColor, draws the
		/// root layout into it and copies it to the screen.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (Visible && (thisControl != null) && (Painter.Instance != null))
			{
				Rectangle rect = new Rectangle(new Point(0, 0), ClientSize);

				if ((rect.Width > 0) && (rect.Height > 0))
				{
					Graphics gr = ThisGraphics;
					using (BufferedGraphics bg = BufferedGraphicsManager.Current.Allocate(gr, rect))
					{
						bg.Graphics.TextContrast = 2;
						bg.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
						bg.Graphics.Clear(this.BackColor);
						thisControl.Draw(bg.Graphics);
						bg.Render();
					}
				}
			}
			else
			{
				base.OnPaint(e);
			}
		}

		/// <summary>
		/// At run time the background is not painted separately, because OnPaint clears the whole
		/// buffer itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (DesignMode)
			{
				base.OnPaintBackground(e);
			}
		}

		protected override void OnPrint(PaintEventArgs e)
		{
			if (DesignMode)
			{
				base.OnPrint(e);
			}
			else
			{
				if (bitmap != null)
				{
					e.Graphics.DrawImage(bitmap, 0, 0);
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			thisHandle = Handle;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			keyboardActive = true;
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Clearing keyboardActive hides the focus cue after a click.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			keyboardActive = false;
			MouseEventHandler eventHandler = Events[eventMouseDown] as MouseEventHandler;
			if (eventHandler != null) eventHandler(this, e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			keyboardActive = false;
			base.OnMouseWheel(e);
		}

		/// <summary>
		/// If Tab (without Alt) is held as focus arrives, Shift decides the direction. Otherwise
		/// null re-checks the current active element.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			ResetTabOrder();
			if ((tabStops != null) && (tabStops.Count > 0))
			{
				bool? forward = null;
				if (Utils.IsKeyPressed(Keys.Tab) && !Utils.IsKeyPressed(Keys.LMenu))
				{
					forward = !Utils.IsKeyPressed(Keys.ShiftKey);
				}
				SelectNext(forward);
			}
		}

		/// <summary>
		/// The batch makes the refresh and CanvasChanged end in a single posted paint.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			BeginUpdate();
			base.OnLostFocus(e);
			if (ThisControl != null)
			{
				CanvasChanged();
				ThisControl.Refresh(true);
			}
			EndUpdate();
		}

		/// <summary>
		/// Tab and Shift+Tab move between graphic tab stops, with Shift read from the live keyboard
		/// state. Moving past either end (for example Tab on the last stop) clears ActiveControl,
		/// returns the base result and posts a retry. The retry does nothing unless this control
		/// still has focus.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool result = false;
			if ((tabStops != null) && (tabStops.Count > 0))
			{
				if ((keyData == Keys.Tab) || (keyData == (Keys.Tab | Keys.Shift)))
				{
					keyboardActive = true;
					bool shift = Utils.IsKeyPressed(Keys.ShiftKey);
					result = SelectNext(!shift);
					if (!result)
					{
						ActiveControl = null;
						PostCallback(p => SelectNext(!Utils.IsKeyPressed(Keys.ShiftKey)), null, 0);
					}
				}
			}
			return result || base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Arrow keys without Ctrl or Alt, including Shift+arrow, are reported as handled here, so
		/// base dialog-key processing never sees them.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if ((keyData & (Keys.Control | Keys.Alt)) == 0)
			{
				Keys iKeyData = keyData & Keys.KeyCode;
				if ((iKeyData == Keys.Left) || (iKeyData == Keys.Right) || (iKeyData == Keys.Up) || (iKeyData == Keys.Down))
				{
					return true;
				}
			}
			return base.ProcessDialogKey(keyData);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.Name = "LayoutControl";
			this.Size = new System.Drawing.Size(290, 175);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Reports the control as a pane named by its Text, or by its type name when Text is empty.
		/// Unknown property ids return null.
		/// </summary>
		public object GetPropertyValue(int propId)
		{
			switch (propId)
			{
				case TextPatternConsts.UIA_ControlTypePropertyId:
					return UIAControlTypeIds.UIA_PaneControlTypeId;
				case TextPatternConsts.UIA_NamePropertyId:
					string name = Text;
					return !string.IsNullOrEmpty(name) ? name : GetType().Name;
				case TextPatternConsts.UIA_NativeWindowHandlePropertyId:
					return thisHandle;
				case TextPatternConsts.UIA_AutomationIdPropertyId:
					return this.Name;
				case TextPatternConsts.UIA_IsControlElementPropertyId:
				case TextPatternConsts.UIA_IsContentElementPropertyId:
					return true;
			}
			return null;
		}

		UIAutomationProvider IUIAutomationControl.GetPatternProvider(int patternId)
		{
			return null;
		}

		/// <summary>
		/// The root layout is the only child, so both first and last child return it. Siblings and
		/// the parent return null.
		/// </summary>
		public UIAutomationProvider Navigate(UIANavigateDirection direction)
		{
			if (ThisControl != null)
			{
				switch (direction)
				{
					case UIANavigateDirection.UIA_NavigateDirection_FirstChild:
					case UIANavigateDirection.UIA_NavigateDirection_LastChild:
						return ThisControl.UIElement;
					case UIANavigateDirection.UIA_NavigateDirection_NextSibling:
					case UIANavigateDirection.UIA_NavigateDirection_PreviousSibling:
						return null;
					case UIANavigateDirection.UIA_NavigateDirection_Parent:
						return null;
				}
			}
			return null;
		}

		public Rectangle GetScreenRect()
		{
			return new Rectangle(ToScreen(boundingRect.Location), boundingRect.Size);
		}

		UIAutomationProvider IUIAutomationControl.GetFocus()
		{
			if (ThisControl != null)
			{
				return ((IUIAutomationControl)ThisControl).GetFocus();
			}
			return null;
		}

		public void SetFocus()
		{
			if (ThisControl != null)
			{
				((IUIAutomationControl)ThisControl).SetFocus();
			}
		}

		int IUIAutomationControl.GetRuntimeId()
		{
			return 0;
		}

		public UIAutomationProvider GetParent()
		{
			return null;
		}

		public IntPtr GetControlHandle()
		{
			return thisHandle;
		}

		public UIAutomationProvider GetElementFromPoint(int x, int y)
		{
			if (ThisControl != null)
			{
				return ((IUIAutomationControl)ThisControl).GetElementFromPoint(x, y);
			}
			return null;
		}
	}
}
