/*
 * Hosts the workbook manager content in a floating window: Load creates the embedded
 * WBManagerMainForm with its template hidden, and OnShown parents it, reveals the template and
 * focuses it. Window bounds and dock state round-trip through an adxRegistry instance via the
 * ParamStore and ParamRestore events, and closing saves them with the content form's own settings.
 * Around a DPI change the template is hidden, the forms are rescaled, then it is shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlWorkbookManager
{
	[ComVisible(false)]
	internal class WBManagerForm : AdxHelper.FloatingForm
	{
		/// <summary>
		/// Holds bounds and dock; on_ParamRestore treats -1 in a value as absent and keeps the
		/// supplied position for it.
		/// </summary>
		private adxRegistry reg;
		/// <summary>
		/// Null until the first Load, so several members check it before use.
		/// </summary>
		internal WBManagerMainForm WBManagerAppForm;
		private IContainer components;

		public WBManagerForm()
		{
			// The finally block restores the default cursor even if setup throws.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				InitializeComponent();
				Font = SystemFonts.CaptionFont;
				Flat = true;
				Icon = AddinImages.workbook_manager_all_16_64;
				ShowInTaskbar = true;
				MoveToDock += on_MoveToDock;
				reg = new adxRegistry();
				loadSetings();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// OnDPIChanged turns the template back on in its finally block once rescaling ends.
		/// </summary>
		protected override void OnBeforeDPIChanged()
		{
			base.OnBeforeDPIChanged();
			if (WBManagerAppForm != null)
				WBManagerAppForm.mainTemplate.Visible = false;
		}

		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
			base.OnDPIChanged(dpi, dpiFactor);
			try
			{
				SuspendLayout();
				// The content form is rescaled on its own only while it has no parent, as between
				// Load and OnShown.
				ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, false);
				if (WBManagerAppForm != null && WBManagerAppForm.Parent == null)
					ControlDPIExtensions.ResetDPI(WBManagerAppForm, dpi, dpiFactor, true, false);
			}
			finally
			{
				ResumeLayout();
				if (WBManagerAppForm != null)
					WBManagerAppForm.mainTemplate.Visible = true;
			}
		}

		protected override void OnManagerNotify(IntPtr wParam, IntPtr lParam)
		{
			switch (wParam.ToInt32())
			{
				// Code 1 reloads the content unless lParam is the content form's own handle; code
				// 3 closes the window; other codes are ignored.
				case 1:
					if (WBManagerAppForm != null && lParam != WBManagerAppForm.Handle)
						WBManagerAppForm.GetAppContentsAsync(null);
					break;
				case 3:
					Close();
					break;
			}
		}

		/// <summary>
		/// Returns null before Load has created the content form.
		/// </summary>
		public int[] GetSearchNodesIndexes()
		{
			if (WBManagerAppForm == null)
				return null;
			return WBManagerAppForm.GetSearchNodesIndexes();
		}

		internal void SaveSetings()
		{
			reg.frmWidth = Width;
			reg.frmHeight = Height;
			reg.frmPointX = Location.X;
			reg.frmPointY = Location.Y;
		}

		private void loadSetings()
		{
		}

		/// <summary>
		/// F1 is consumed here and passed to the bottom panel's F1 click, so base handling never
		/// sees it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				WBManagerAppForm.mainTemplate.BottomPanel.RaiseF1Click();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void on_MoveToDock(AdxHelper.FloatingDock dock, ref bool cancel)
		{
			// Top and bottom docks are refused; any other target goes through unchanged.
			if (dock == AdxHelper.FloatingDock.Top || dock == AdxHelper.FloatingDock.Bottom)
				cancel = true;
		}

		/// <summary>
		/// Hides the content, lets it save its registry values, then stores this window's size and
		/// location.
		/// </summary>
		private void on_FormClosed(object sender, FormClosedEventArgs e)
		{
			WBManagerAppForm.MainFormHide();
			WBManagerAppForm.RegistrySave();
			SaveSetings();
		}

		private void on_Load(object sender, EventArgs e)
		{
			// Created once; later Loads reuse it and only show and refresh it.
			if (WBManagerAppForm == null)
			{
				WBManagerAppForm = new WBManagerMainForm(AddinManager.Getinstance().Module.HostApplication as Excel._Application);
				WBManagerAppForm.mainTemplate.Visible = false;
				WBManagerAppForm.Dock = DockStyle.Fill;
				WBManagerAppForm.Size = ClientSize;
				WBManagerAppForm.PostCallBack = PostCallback;
			}
			if (WBManagerAppForm != null)
			{
				WBManagerAppForm.MainFormShow();
				WBManagerAppForm.GetAppContentsAsync(null);
				Activate();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			WBManagerAppForm.mainTemplate.Visible = true;
			WBManagerAppForm.mainTemplate.AutoScrollPosition = new Point(0, 0);
			WBManagerAppForm.Parent = this;
			WBManagerAppForm.ShownFocus();
		}

		private void on_Shown(object sender, EventArgs e)
		{
		}

		private void on_SizeChanged(object sender, EventArgs e)
		{
			if (WBManagerAppForm != null)
				WBManagerAppForm.mainTemplate.AutoScrollPosition = new Point(0, 0);
		}

		private void on_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary>
		/// A stored -1 falls back to the incoming field, e.g. stored X=-1, Y=200 with incoming X=50
		/// gives (50, 200). Then a top outside the monitor work area's vertical span snaps to its
		/// top, and a left outside its horizontal span snaps to its left edge.
		/// </summary>
		private void on_ParamRestore(ref Rectangle position, ref AdxHelper.FloatingDock dock)
		{
			Rectangle bounds = default(Rectangle);
			Point location = new Point(reg.frmPointX, reg.frmPointY);
			bounds.X = location.X == -1 ? position.X : location.X;
			bounds.Y = location.Y == -1 ? position.Y : location.Y;
			Size size = new Size(reg.frmWidth, reg.frmHeight);
			bounds.Width = size.Width == -1 ? position.Width : size.Width;
			bounds.Height = size.Height == -1 ? position.Height : size.Height;
			AdxHelper.Monitor monitor = AdxHelper.Monitor.GetMonitor(bounds);
			if (monitor != null)
			{
				Rectangle workArea = monitor.WorkArea;
				if (!workArea.Contains(workArea.Left, bounds.Top))
					bounds.Y = workArea.Top;
				if (!workArea.Contains(bounds.Left, workArea.Top))
					bounds.X = workArea.Left;
			}
			position = bounds;
			dock = (AdxHelper.FloatingDock)reg.frmDock;
		}

		private void on_ParamStore(ref Rectangle position, ref AdxHelper.FloatingDock dock)
		{
			// With scale fixed at 1, the stored values equal the incoming position.
			double scale = 1d;
			reg.frmPointX = (int)Math.Round(position.X * scale);
			reg.frmPointY = (int)Math.Round(position.Y * scale);
			reg.frmWidth = (int)Math.Round(position.Width * scale);
			reg.frmHeight = (int)Math.Round(position.Height * scale);
			reg.frmDock = (int)dock;
		}

		/// <summary>
		/// Each activation asks the content form to update its contents.
		/// </summary>
		private void on_Activated(object sender, EventArgs e)
		{
			if (WBManagerAppForm != null)
				WBManagerAppForm.TryUpdateContent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is set at a 96 DPI baseline with Dpi autoscaling, so the 340 x 637 client size
		/// and 340 x 401 minimum grow with screen DPI; also wires the position, lifecycle and key
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WBManagerForm));
			SuspendLayout();
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			BackColor = Color.White;
			ClientSize = new Size(340, 637);
			Icon = (Icon)resources.GetObject("$this.Icon");
			MinimumSize = new Size(340, 401);
			Name = "WBManagerForm";
			Text = "Workbook Manager";
			ParamStore += on_ParamStore;
			ParamRestore += on_ParamRestore;
			Activated += on_Activated;
			FormClosed += on_FormClosed;
			Load += on_Load;
			Shown += on_Shown;
			SizeChanged += on_SizeChanged;
			KeyDown += on_KeyDown;
			ResumeLayout(false);
		}
	}
}
