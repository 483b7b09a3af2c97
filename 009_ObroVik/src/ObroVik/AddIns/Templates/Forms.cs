using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using Panel = ObroVik.AddIns.AdxControls.Panel;

namespace ObroVik.AddIns.Templates
{
	/// <summary>The suite's dialogs with Excel's fonts and the screen's DPI.</summary>
	public class CommonFormExcel : CommonForm
	{
		public CommonFormExcel()
		{
			Font = SystemFonts.MessageBoxFont;
			// WinForms autoscaling is off; OnDPIChanged does the scaling instead.
			AutoScaleMode = AutoScaleMode.None;
		}

		[Browsable(false)] public int DPI { get; private set; } = 96;
		[Browsable(false)] public float DPIFactor { get { return DPI / 96f; } }

		protected override void OnLoad(EventArgs e)
		{
			// The DPI comes from the form's own graphics at load. For example, 120 DPI gives
			// DPIFactor 1.25.
			using (Graphics g = CreateGraphics()) DPI = (int)g.DpiX;
			if (DPI != 96) OnDPIChanged(DPI, DPIFactor);
			// Runs before base.OnLoad, so Load handlers already see the rescaled controls.
			base.OnLoad(e);
		}

		/// <summary>The form's screen has another DPI: controls resize themselves.</summary>
		protected virtual void OnDPIChanged(int dpi, float dpiFactor) { }
	}

	/// <summary>The frame of the suite's option dialogs: an inner panel for the tool's controls and the bottom panel with OK and Cancel.</summary>
	public class OptionsTemplate : UserControl
	{
		public delegate void ClickEventHandler(object sender, EventArgs e);

		public readonly Panel innerPanel = new Panel { Dock = DockStyle.Fill };
		public readonly BottomPanel buttomPanel = new BottomPanel { Dock = DockStyle.Bottom, Height = 44 };
		public readonly AdxControls.Button btnOk = new AdxControls.Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Top };
		public readonly AdxControls.Button btnCancel = new AdxControls.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top };

		public event ClickEventHandler AdxOkClick;
		public event ClickEventHandler AdxCancelClick;

		public OptionsTemplate()
		{
			// Buttons are 26 high in a 44-high panel, so a top of 9 centres them: (44 - 26) / 2 =
			// 9.
			btnOk.Size = btnCancel.Size = new Size(80, 26);
			buttomPanel.Controls.Add(btnOk);
			buttomPanel.Controls.Add(btnCancel);
			// Cancel sits 92 from the right edge (80 wide plus 12 margin). OK sits 88 left of
			// Cancel (80 plus an 8 gap). Both are placed only when the panel resizes.
			buttomPanel.Resize += (s, e) => { btnCancel.Location = new Point(buttomPanel.Width - 92, 9); btnOk.Location = new Point(btnCancel.Left - 88, 9); };
			// The template, not the button, is passed as sender.
			btnOk.Click += (s, e) => { if (AdxOkClick != null) AdxOkClick(this, e); };
			btnCancel.Click += (s, e) => { if (AdxCancelClick != null) AdxCancelClick(this, e); };
			// The fill panel is added before the bottom one. WinForms docks the later-added
			// control first, so the bottom panel takes its 44 pixels and the inner panel fills the
			// rest.
			Controls.Add(innerPanel);
			Controls.Add(buttomPanel);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			// Applied once, when the handle is created; changes to Appearance after that do not
			// reach the inner panel.
			if (Appearance.Options.UseBackColor) innerPanel.BackColor = Appearance.BackColor;
			base.OnHandleCreated(e);
		}

		public Panel InnerPanel { get { return innerPanel; } }
		public BottomPanel BottomPanel { get { return buttomPanel; } }
		/// <summary>
		/// Same panel as BottomPanel.
		/// </summary>
		public BottomPanel ButtomPanel { get { return buttomPanel; } }
		public AdxControls.Button ButtonOK { get { return btnOk; } }
		public AdxControls.Button ButtonCancel { get { return btnCancel; } }
		/// <summary>The look of the frame; its back colour goes to the inner panel when the frame is shown.</summary>
		public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
		public bool EnableOkButton { get { return btnOk.Enabled; } set { btnOk.Enabled = value; } }
		public string TextOkButton { get { return btnOk.Text; } set { btnOk.Text = value; } }
		public bool ShowCancelButton { get { return btnCancel.Visible; } set { btnCancel.Visible = value; } }
		public AdxThreadInfoProperties ThreadInfoProperties { get { return buttomPanel.ThreadInfoProperties; } set { buttomPanel.ThreadInfoProperties = value; } }
		public bool ShowAboutButton { get { return buttomPanel.ShowAboutButton; } set { buttomPanel.ShowAboutButton = value; } }
		public bool ShowActivateButton { get { return buttomPanel.ShowActivateButton; } set { buttomPanel.ShowActivateButton = value; } }
		public bool ShowBarMenu { get { return buttomPanel.ShowBarMenu; } set { buttomPanel.ShowBarMenu = value; } }
		public bool ShowHelpButton { get { return buttomPanel.ShowHelpButton; } set { buttomPanel.ShowHelpButton = value; } }
		public bool ShowLogoButton { get { return buttomPanel.ShowLogoButton; } set { buttomPanel.ShowLogoButton = value; } }
		public bool ShowNoticeButton { get { return buttomPanel.ShowNoticeButton; } set { buttomPanel.ShowNoticeButton = value; } }
		public bool ShowOptionsButton { get { return buttomPanel.ShowOptionsButton; } set { buttomPanel.ShowOptionsButton = value; } }
		public bool ShowSupportButton { get { return buttomPanel.ShowSupportButton; } set { buttomPanel.ShowSupportButton = value; } }
	}

	/// <summary>The frame of the suite's task panes: header, tool bar, a scrolling inner panel, the action button and the bottom panel.</summary>
	public class TaskPaneTemplate : UserControl, IDpiControl
	{
		public readonly Panel mainPanel = new Panel { Dock = DockStyle.Fill };
		public readonly Panel innerPanel = new Panel { Dock = DockStyle.Fill };
		public readonly Panel headerPanel = new Panel { Dock = DockStyle.Top, Height = 71 };
		public readonly Panel toolBarPanel = new Panel { Dock = DockStyle.Top, Height = 40, Visible = false };
		private readonly BottomPanel bottomPanel = new BottomPanel { Dock = DockStyle.Bottom, Height = 44 };
		private Control actionButton, actionButtonParent;

		public event EventHandler AutoScrollUpdated;

		public TaskPaneTemplate()
		{
			// Added in reverse of the docking order: the header docks first at the top, the
			// toolbar below it, and the inner panel fills what is left.
			mainPanel.Controls.Add(innerPanel);
			mainPanel.Controls.Add(toolBarPanel);
			mainPanel.Controls.Add(headerPanel);
			Controls.Add(mainPanel);
			Controls.Add(bottomPanel);
		}

		/// <summary>
		/// DPI and the factor are stored separately. Setting DPI does not update the factor or call
		/// OnDPIChanged; only the DPIFactor setter does, so set DPI first.
		/// </summary>
		float dpiFactor = DPIUtils.DPI / 96f;
		/// <summary>The DPI the pane is drawn at; ResetDPI gives DPI, then DPIFactor, and the pane rescales (OnDPIChanged).</summary>
		[Browsable(false)] public int DPI { get; set; } = DPIUtils.DPI;
		/// <summary>
		/// OnDPIChanged runs on every set, even with the same value.
		/// </summary>
		[Browsable(false)] public float DPIFactor { get { return dpiFactor; } set { dpiFactor = value; OnDPIChanged(); } }

		public Panel InnerPanel { get { return innerPanel; } }
		public Panel HeaderPanel { get { return headerPanel; } }
		public Panel ToolBarPanel { get { return toolBarPanel; } }
		public BottomPanel BottomPanel { get { return bottomPanel; } }
		public int HeaderPanelHeight { get { return headerPanel.Height; } set { headerPanel.Height = value; } }
		public int ToolBarPanelHeight { get { return toolBarPanel.Height; } set { toolBarPanel.Height = value; } }
		public bool ShowHeaderPanel { get { return headerPanel.Visible; } set { headerPanel.Visible = value; } }
		public bool ShowToolBarPanel { get { return toolBarPanel.Visible; } set { toolBarPanel.Visible = value; } }
		public bool UseAutoScroll { get { return innerPanel.AutoScroll; } set { innerPanel.AutoScroll = value; } }
		public int ContentWidth { get { return innerPanel.ClientSize.Width; } }
		public Control ControlBeforeActionButton { get; set; }
		/// <summary>The action button stands right of ControlBeforeActionButton, on its line, rather than below it.</summary>
		public bool ControlBeforeActionButtonOnLeft { get; set; }
		public AdxThreadInfoProperties ThreadInfoProperties { get { return bottomPanel.ThreadInfoProperties; } set { bottomPanel.ThreadInfoProperties = value; } }
		public bool ShowAboutButton { get { return bottomPanel.ShowAboutButton; } set { bottomPanel.ShowAboutButton = value; } }
		public bool ShowActivateButton { get { return bottomPanel.ShowActivateButton; } set { bottomPanel.ShowActivateButton = value; } }
		public bool ShowBarMenu { get { return bottomPanel.ShowBarMenu; } set { bottomPanel.ShowBarMenu = value; } }
		public bool ShowHelpButton { get { return bottomPanel.ShowHelpButton; } set { bottomPanel.ShowHelpButton = value; } }
		public bool ShowLogoButton { get { return bottomPanel.ShowLogoButton; } set { bottomPanel.ShowLogoButton = value; } }
		public bool ShowNoticeButton { get { return bottomPanel.ShowNoticeButton; } set { bottomPanel.ShowNoticeButton = value; } }
		public bool ShowOptionsButton { get { return bottomPanel.ShowOptionsButton; } set { bottomPanel.ShowOptionsButton = value; } }
		public bool ShowSupportButton { get { return bottomPanel.ShowSupportButton; } set { bottomPanel.ShowSupportButton = value; } }

		/// <summary>The button that runs the pane's action; it sits in its parent below ControlBeforeActionButton.</summary>
		public Control ActionButton { get { return actionButton; } set { actionButton = value; PlaceActionButton(); } }
		public Control ActionButtonParent { get { return actionButtonParent; } set { actionButtonParent = value; PlaceActionButton(); } }

		void PlaceActionButton()
		{
			// Nothing happens until both the button and its parent are set, so they can be
			// assigned in either order.
			if (actionButton == null || actionButtonParent == null) return;
			if (actionButton.Parent != actionButtonParent) actionButtonParent.Controls.Add(actionButton);
			// Setting ControlBeforeActionButton later does not move the button until
			// UpdateAutoScrollSize or another set.
			if (ControlBeforeActionButton == null) return;
			// The gap is 8 pixels. For example, a control whose right edge is at 200 puts the
			// button at x 208, at the same top.
			if (ControlBeforeActionButtonOnLeft) actionButton.Location = new Point(ControlBeforeActionButton.Right + 8, ControlBeforeActionButton.Top);
			else actionButton.Top = ControlBeforeActionButton.Bottom + 8;
		}

		public void UpdateAutoScrollSize()
		{
			// The button is re-placed before the event, so handlers see its final position.
			PlaceActionButton();
			if (AutoScrollUpdated != null) AutoScrollUpdated(this, EventArgs.Empty);
		}

		public virtual void OnDPIChanged() { }
	}

	/// <summary>What a long operation run by ProgressForm reports and is told: position, maximum, text, cancel.</summary>
	public class ProgressValueArgs : EventArgs
	{
		internal ProgressForm form;
		public int position;
		public int maxValue;
		public object DataObj { get; set; }
		public bool Cancel { get; internal set; }
		public string Text { get; set; }
		/// <summary>
		/// Setting the field maxValue directly does not report; only this setter and UpdatePosition
		/// do.
		/// </summary>
		public int MaxValue { get { return maxValue; } set { maxValue = value; form?.Report(this); } }
		public IWin32Window ProgressFormWindow { get { return form; } }

		public void UpdatePosition() { UpdatePosition(position + 1); }
		public void UpdatePosition(int value)
		{
			position = value;
			// form is null when the args were not made by ProgressForm; the position is then only
			// stored.
			if (form != null) form.Report(this);
		}

		/// <summary>Stops the operation as if the user cancelled it.</summary>
		public void Break() { Cancel = true; }
	}

	public delegate void ProgressMethod(ProgressValueArgs e);

	/// <summary>Runs a long operation on a worker thread while a modal window shows its progress and lets the user cancel it.</summary>
	public class ProgressForm : Form
	{
		/// <summary>Set when the progress window is up.</summary>
		public static readonly ManualResetEvent ee = new ManualResetEvent(false);
		/// <summary>
		/// Used for every window that gets no caption of its own.
		/// </summary>
		public static string Caption;

		private readonly System.Windows.Forms.ProgressBar bar = new System.Windows.Forms.ProgressBar { Dock = DockStyle.Top, Height = 22 };
		private readonly System.Windows.Forms.Label label = new System.Windows.Forms.Label { Dock = DockStyle.Top, Height = 22 };
		private readonly System.Windows.Forms.Button cancel = new System.Windows.Forms.Button { Text = "Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
		private readonly ProgressValueArgs args;
		private readonly ProgressMethod method;
		private Exception error;
		private bool running;

		ProgressForm(ProgressMethod method, bool cancelable, object dataObj, string caption)
		{
			this.method = method;
			args = new ProgressValueArgs { form = this, DataObj = dataObj };
			Text = caption ?? Caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 90);
			cancel.Location = new Point(270, 56);
			cancel.Visible = cancelable;
			// This only sets the flag; the method stops only if it polls Cancel.
			cancel.Click += (s, e) => args.Cancel = true;
			Controls.AddRange(new Control[] { bar, label, cancel });
		}

		internal void Report(ProgressValueArgs e)
		{
			// Reports before the handle exists are dropped.
			if (!IsHandleCreated) return;
			// The update runs later on the UI thread and reads e then, so it shows the latest
			// values, not the ones at report time.
			BeginInvoke(new Action(() =>
			{
				label.Text = e.Text;
				// A maxValue of 0 or less still gives a maximum of 1, and a negative one switches
				// to a marquee. The position is clamped, so 150 of 100 shows a full bar.
				bar.Maximum = Math.Max(1, e.maxValue);
				bar.Style = e.maxValue < 0 ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
				bar.Value = Math.Max(0, Math.Min(bar.Maximum, e.position));
			}));
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Set before the worker starts, so WaitOne callers are released once the window is up.
			ee.Set();
			running = true;
			// Started only after the window is shown, so the handle exists for Report and the
			// BeginInvoke below.
			var worker = new Thread(() =>
			{
				try { method(args); }
				catch (Exception ex) { error = ex; }
				// running is cleared before DialogResult is set, so OnFormClosing lets this close
				// through. Cancel wins over an error, and an error gives Abort.
				BeginInvoke(new Action(() => { running = false; DialogResult = args.Cancel ? DialogResult.Cancel : error != null ? DialogResult.Abort : DialogResult.OK; }));
			});
			// The worker thread is single-threaded apartment.
			worker.SetApartmentState(ApartmentState.STA);
			worker.Start();
		}

		/// <summary>Closing the window while the operation runs asks it to stop; the window goes when it has.</summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// While the method runs, a close request becomes a cancel request and is refused; the
			// window closes when the worker ends.
			if (running) { args.Cancel = true; e.Cancel = true; }
			base.OnFormClosing(e);
		}

		/// <summary>Runs the method with the progress window up; OK when it finished, Cancel when the user stopped it.</summary>
		public static DialogResult DialogExecuteThread(ProgressMethod method, bool cancelable, object dataObj, string caption = null)
		{
			// Reset first so WaitOne waits for this window, not an earlier one.
			ee.Reset();
			using (var form = new ProgressForm(method, cancelable, dataObj, caption))
			{
				DialogResult result = form.ShowDialog();
				// Reset again so later waiters block until the next window.
				ee.Reset();
				// An error from the method is rethrown, wrapped, even when the user also
				// cancelled.
				if (form.error != null) throw new System.Reflection.TargetInvocationException(form.error);
				return result;
			}
		}

		/// <summary>Waits until the progress window is up.</summary>
		public static void WaitOne() { ee.WaitOne(); }
	}
}
