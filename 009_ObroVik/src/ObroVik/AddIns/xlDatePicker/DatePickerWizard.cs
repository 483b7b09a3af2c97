using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.API;
using ObroVik.AddIns.xlDatePicker.Localization;
using ObroVik.AddIns.AdxControls;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Common.Ribbon;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Panel = System.Windows.Forms.Panel;
using System.Threading;
using System.Runtime.InteropServices;
using Ixnenex.NativeAPI;
using ObroVik.AddIns.Styles.Animation;

#if EXCEL
using Excel = Microsoft.Office.Interop.Excel;
using stdole;
#endif

namespace ObroVik.AddIns.xlDatePicker {

	[ComVisible(false)]
	public class DatePickerWizard : CommonFormExcel
	{
		private bool dateUpdating = false;
		private float expandedSize;
		private SmartTagContext context;
		private DateCalculatorControl calculatorControl;
		private bool locationChanged = false;
		private bool updating = false;
		private DateCalculator calculator;

		private bool expanded = false;
		private bool dateChanged = false;
		private IContainer components;
		private DatePickerControl datePickerControl;
		private Panel tableLayout;
		private DatePickerFooter footer;
		public ObroVik.AddIns.AdxControls.Button buttonClose;
		public ObroVik.AddIns.AdxControls.Button buttonRestore;
		private DatePickerHeader header;

		internal DateCalculator Calculator
		{
			get
			{
				if (calculator == null)
				{
					calculator = new DateCalculator(AddinManager.Instance.SelectedDate);
					calculator.MinDate.Update(new DateTime(Options.Instance.Date1904 ? 1904 : 1900, 1, 1));
				}
				return calculator;
			}
		}
		internal bool Expanded
		{
			get
			{
				return expanded;
			}
			set
			{
				if (expanded != value)
				{
					updating = true;
					try
					{
						if (expanded = value)
							DoExpand();
						else
							DoCollapse();
						if (datePickerControl != null)
							datePickerControl.PostCallback((param) =>
							{
								CalendarSyncEvents.Instance.DoExpanded(this, (bool)param);
							}, expanded, 0);
					}
					finally
					{
						updating = false;
					}
				}
			}
		}
		internal bool DateChanged
		{
			get
			{
				return dateChanged;
			}
			set
			{
				if(dateChanged != value)
				{
					dateChanged = value;
					UpdateControl();
				}
			}
		}
		public DateTime DateFromCell
		{
			get
			{
				return dateFromCell;
			}
			set
			{
				if(dateFromCell != value)
				{
					dateFromCell = value;
					selectedDate = dateFromCell;
					dateUpdating = true;
					datePickerControl.SetInitialDate(dateFromCell);
					dateUpdating = false;
				}
			}
		}
		public DateTime SelectedDate
		{
			get
			{
				return selectedDate;
			}
		}

		#region private fields

		bool closeWarning = true;
		SizeF initialSize = SizeF.Empty;
		IntPtr thisHandle = IntPtr.Zero;
		Rectangle closeBtnRect = Rectangle.Empty;
		private DateTime dateFromCell = DateTime.MinValue;
		private DateTime selectedDate = DateTime.MinValue;

		#endregion

		internal DatePickerWizard()
		{
			InitializeComponent();
			footer.ThreadInfoProperties = Consts.GetThreadInfoProperties();
			Icon = Images.date_picker_all_16_64;
			CalendarSyncEvents.Instance.DateSelected += OnDateSelected;
			CalendarSyncEvents.Instance.CloseQuery += OnCloseQuery;
			buttonRestore.Image = DpiImages.Undo.GetImage(DPI);
			header.ExpandClick += OnHeaderExpandClick;
			header.SelectedDateClick += OnHeaderSelectedDateClick;
			header.CalculatorClick += OnHeaderCalculatorClick;
			buttonClose.Cursor = ExcelCursors.Hand;
			buttonRestore.Cursor = ExcelCursors.Hand;
			buttonClose.Text = ui.ButtonClose;
			tableLayout.Text = tableLayout.GetType().Name;
		}
		
		protected override void Dispose(bool disposing)
		{
			header.ExpandClick -= OnHeaderExpandClick;
			CalendarSyncEvents.Instance.DateSelected -= OnDateSelected;
			CalendarSyncEvents.Instance.CloseQuery -= OnCloseQuery;
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		private void Initialize()
		{
			IntPtr hBrush = WinAPI.CreateSolidBrush((uint)ColorTranslator.ToWin32(Color.FromArgb(250, 250, 250)));
			if (IntPtr.Size == 8)
				WinAPI.SetClassLongPtr64(this.Handle, (int)WinAPI.ClassLongFlags.GCL_HBRBACKGROUND, hBrush);
			else
				WinAPI.SetClassLongPtr32(this.Handle, (int)WinAPI.ClassLongFlags.GCL_HBRBACKGROUND, (uint)hBrush.ToInt32());
		}

		public DialogResult ShowDialogEx(SmartTagContext context)
		{
			this.context = context;
			StartPosition = FormStartPosition.Manual;
			Size formSize = base.Size;
			initialSize = new SizeF((float)formSize.Width.PixelsToPoints(DPI), (float)formSize.Height.PixelsToPoints(DPI));
			expandedSize = (formSize.Width * 2 - (formSize.Width - base.ClientSize.Width) / 2).PixelsToPoints(DPI);
			Size newSize = new Size((initialSize.Width).PointsToPixels(context.DPI).Round(), (initialSize.Height).PointsToPixels(context.DPI).Round());
			if (thisHandle == IntPtr.Zero)
				this.CreateHandle();
			expanded = Options.Instance.Expanded;
			if (expanded && datePickerControl != null)
			{
				newSize = new Size(expandedSize.PointsToPixels(context.DPI).Round(), (initialSize.Height).PointsToPixels(context.DPI).Round());
				AdjustLocation(newSize);
				datePickerControl.PostCallback((param) =>
				{
					datePickerControl.InitSecondCalendar();
					CalendarSyncEvents.Instance.DoExpanded(this, (bool)param);
				}, expanded, 0);
			}
			else
				Location = CalculateRect(newSize).Location;
			return this.ShowDialog();
		}
		private void UpdateControl()
		{
			buttonRestore.Enabled = DateChanged;
		}
		private void DoExpand()
		{
			datePickerControl.InitSecondCalendar();
			Size newSize = new Size((expandedSize).PointsToPixels(DPI).Round(), (initialSize.Height).PointsToPixels(DPI).Round());
			AdjustLocation(newSize);
		}
		private void DoCollapse()
		{
			CalendarView secondCalendar = datePickerControl.SecondView;
			bool showSelectedRange = (secondCalendar != null) && (secondCalendar.DateSelected && secondCalendar.CheckIsSelectedView());
			datePickerControl.RemoveSecondCalendar();
			Size newSize = new Size((initialSize.Width).PointsToPixels(DPI).Round(), (initialSize.Height).PointsToPixels(DPI).Round());
			AdjustLocation(newSize);
			if(showSelectedRange)
				datePickerControl.ShowSelectedRange();
		}
		private void AdjustLocation(Size newSize)
		{
			try
			{
				WinAPI.LockWindowUpdate(thisHandle);
				if (Expanded)
				{
					if (!locationChanged)
						Location = CalculateRect(new Size(newSize.Width, newSize.Height)).Location;
					Size = newSize;
				}
				else
				{
					Size = newSize;
					if (!locationChanged)
						Location = CalculateRect(new Size(newSize.Width, newSize.Height)).Location;
				}
			}
			finally
			{
				WinAPI.LockWindowUpdate(IntPtr.Zero);
			}
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}
		private Rectangle CalculateRect(Size pSize)
		{
			const int MARGIN = 10;
			int depth = context.GetDPISize(MARGIN);
			AdxHelper.Monitor monitor = AdxHelper.Monitor.GetMonitor(context.SheetWindow);
			Rectangle rect = context.CellRect;
			int diff = 0;
			int sizeBonus = Expanded ? 0 : (diff + (initialSize.Width).PointsToPixels(context.DPI).Round());
			Rectangle result = new Rectangle(rect.Right + depth, rect.Top - (pSize.Height - rect.Height) / 2, pSize.Width, pSize.Height);
			if (result.Right > monitor.WorkArea.Right - sizeBonus)
				result = new Rectangle(rect.Left - depth - pSize.Width, rect.Top - (pSize.Height - rect.Height) / 2, pSize.Width, pSize.Height);
			if (result.Bottom > monitor.WorkArea.Bottom)
			{
				int offset = (monitor.WorkArea.Bottom - result.Bottom - depth);
				result.Offset(0, offset);
			}
			if (result.Top < monitor.WorkArea.Top)
			{
				int offset = (monitor.WorkArea.Top - result.Top + depth);
				result.Offset(0, offset);
			}
			if (result.Left < monitor.WorkArea.Left)
			{
				int offset = (monitor.WorkArea.Left - result.Left + depth);
				result.Offset(offset, 0);
			}
			return result;
		}
		private void CreateCalculator()
		{
			if (calculatorControl == null)
			{
				calculatorControl = new DateCalculatorControl();
				calculatorControl.Initialize(Calculator);
				calculatorControl.UpdateDPI(DPI, DPIFactor);
				calculatorControl.ComeBack += OnCalculatorComeBack;
				calculatorControl.GotoCalendar += OnCalculatorGotoCalendar;
				calculatorControl.ResultToCell += OnCalculatorResultToCell;
				calculatorControl.Dock = DockStyle.Fill;
			}
		}
		private void DisposeCalculator()
		{
			if (calculatorControl != null)
			{
				calculatorControl.ComeBack -= OnCalculatorComeBack;
				calculatorControl.GotoCalendar -= OnCalculatorGotoCalendar;
				calculatorControl.ResultToCell -= OnCalculatorResultToCell;
				calculatorControl.Hide();
				calculatorControl.Parent = null;
				calculatorControl.Dispose();
				calculatorControl = null;
			}
		}
		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
			base.OnDPIChanged(dpi, dpiFactor);
			if(header != null)
				header.UpdateDPI(DPI, DPIFactor);
			if (datePickerControl != null)
				datePickerControl.UpdateDPI(DPI, DPIFactor);
			if (calculatorControl != null)
				calculatorControl.UpdateDPI(DPI, DPIFactor);
			if (footer != null)
			{
				buttonRestore.Image = DpiImages.Undo.GetImage(DPI);
				footer.ResetDPI(DPI, DPIFactor, true, false);
			}
		}
		private int GetDPISize(int source)
		{
			if (DPI == 96)
				return source;
			return (int)Math.Round(source * (DPI / 96.0F));
		}
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == (int)WinAPI.WindowMessages.WM_MOUSEWHEEL)
			{
				Control c = Utils.ControlFromPoint(this, Control.MousePosition);
				if (c is LayoutControl)
				{
					if (c.Handle != thisHandle && !c.Focused)
					{
						c.Focus();
						WinAPI.PostMessage(c.Handle, (uint)WinAPI.WindowMessages.WM_MOUSEWHEEL, m.WParam, m.LParam);
						return;
					}
				}
			}
			base.WndProc(ref m);
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool res = base.ProcessCmdKey(ref msg, keyData);
			if (keyData == Keys.F1)
			{
				footer.RaiseF1Click();
				return res;
			}
			if (keyData == Keys.Escape)
				DialogResult = DialogResult.Cancel;
			return res;
		}
		protected override bool ProcessKeyPreview(ref Message m)
		{
			if (m.Msg == (int)WinAPI.WindowMessages.WM_KEYDOWN)
				ProcessKeyDown((Keys)(long)m.WParam);
			else if (m.Msg == (int)WinAPI.WindowMessages.WM_KEYUP)
				ProcessKeyUp((Keys)(long)m.WParam);
			return base.ProcessKeyPreview(ref m);
		}
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			closeWarning = true;
			locationChanged = false;
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Initialize();
		}
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (closeWarning && DialogResult != DialogResult.OK && DateChanged)
			{
				DialogResult res = Messages.ShowInformation(this, Images.date_picker_all_16_64, messages.CloseConfirm, strings.ProductNameShort,
					 MessageBoxButtons.YesNoCancel, string.Empty);
				if (res == DialogResult.Cancel)
					e.Cancel = true;
				else if (res == DialogResult.No)
					DialogResult = DialogResult.Cancel;
				else
					DialogResult = DialogResult.OK;
			}
		}
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Options.Instance.Expanded = Expanded;
			base.OnFormClosed(e);
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			thisHandle = this.Handle;
		}
		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			if (!updating)
				locationChanged = true;
		}

		private bool ProcessKeyDown(Keys keyCode)
		{
			bool result = false;
			if (datePickerControl != null && datePickerControl.Visible)
			{
				result = true;
				switch (keyCode)
				{
					case Keys.Up:
					case Keys.Add:
						if (Utils.IsKeyPressed(Keys.ControlKey))
							datePickerControl.PreviewSwitch(true);
						break;
					case Keys.Down:
					case Keys.Subtract:
						if (Utils.IsKeyPressed(Keys.ControlKey))
							datePickerControl.PreviewSwitch(false);
						break;
					case Keys.Right:
						if (Utils.IsKeyPressed(Keys.ControlKey))
						{
							if (Expanded)
							{
								if (datePickerControl.SecondView != null)
									datePickerControl.SecondView.ActivateGrid();
							}
							else
								Expanded = true;
						}
						break;
					case Keys.Left:
						if (Utils.IsKeyPressed(Keys.ControlKey))
						{
							Expanded = false;
							if (datePickerControl.MainView != null)
								datePickerControl.MainView.ActivateGrid();
						}
						break;
					default:
						result = false;
						break;
				}
			}
			else if (calculatorControl != null && calculatorControl.Visible)
			{
				result = true;
				switch (keyCode)
				{
					case Keys.Right:
						if (Utils.IsKeyPressed(Keys.ControlKey))
							Expanded = true;
						break;
					case Keys.Left:
						if (Utils.IsKeyPressed(Keys.ControlKey))
							Expanded = false;
						break;
					default:
						result = false;
						break;
				}
			}
			return result;
		}
		private bool ProcessKeyUp(Keys keyCode)
		{
			bool result = true;
			if (keyCode == Keys.F4)
			{
				if (datePickerControl != null && datePickerControl.Visible)
					ShowCalculator();
				else if (calculatorControl != null && calculatorControl.Visible)
					ShowCalendar();
			}
			else
				result = false;
			return result;
		}
		private void OnCloseQuery(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
		private void OnButtonRestoreClick(object sender, EventArgs e)
		{
			CalendarView calendar = datePickerControl.MainView;
			if (calendar != null)
			{
				calendar.RestoreDate(DateFromCell, true, true, true);
				calendar.ActivateGrid();
				DateChanged = false;
			}
		}
		private void OnDateSelected(object sender, DateTime selectedDate)
		{
			if (!dateUpdating)
				DateChanged = selectedDate != DateFromCell;
			this.selectedDate = selectedDate;
			if (calculator != null)
				calculator.Reset(selectedDate);
		}
		private void OnHeaderExpandClick(object sender, EventArgs e)
		{
			Expanded = !Expanded;
		}
		private void OnHeaderSelectedDateClick(object sender, EventArgs e)
		{
			CalendarView calendar = datePickerControl.MainView;
			if (calendar != null)
				calendar.GotoDate(calendar.SelectedDate, true);
		}
		private void OnHeaderCalculatorClick(object sender, EventArgs e)
		{
			ShowCalculator();
		}
		private void OnCalculatorComeBack(object sender, EventArgs e)
		{
			ShowCalendar();
		}
		private void ShowCalculator()
		{
			if (calculatorControl == null)
				CreateCalculator();
			tableLayout.Hide();
			calculatorControl.BringToFront();
			calculatorControl.Parent = this;
			calculatorControl.Focus();
		}
		private void ShowCalendar()
		{
			DisposeCalculator();
			tableLayout.BringToFront();
			tableLayout.Show();
			tableLayout.Focus();
		}
		private void OnCalculatorResultToCell(object sender, EventArgs e)
		{
			if (calculatorControl != null)
			{
				if (calculator != null)
					calculatorControl.PostCallback((param) =>
					{
						CalendarSyncEvents.Instance.DoDateSelected(this, calculator.InstantResult.Date);
					}, null, 0);
				calculatorControl.PostCallback((param) =>
				{
					CalendarSyncEvents.Instance.DoCloseQuery(this);
				}, null, 20);
			}
		}
		private void OnCalculatorGotoCalendar(object sender, EventArgs e)
		{
			ShowCalendar();
			if (calculator != null)
				datePickerControl.ActivateDate(calculator.InstantResult);
		}
		private void InitializeComponent()
		{
			this.tableLayout = new System.Windows.Forms.Panel();
			this.datePickerControl = new ObroVik.AddIns.xlDatePicker.DatePickerControl();
			this.footer = new ObroVik.AddIns.xlDatePicker.DatePickerFooter();
			this.buttonRestore = new ObroVik.AddIns.AdxControls.Button();
			this.buttonClose = new ObroVik.AddIns.AdxControls.Button();
			this.header = new ObroVik.AddIns.xlDatePicker.DatePickerHeader();
			this.tableLayout.SuspendLayout();
			this.footer.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayout
			// 
			this.tableLayout.BackColor = System.Drawing.Color.White;
			this.tableLayout.Controls.Add(this.datePickerControl);
			this.tableLayout.Controls.Add(this.footer);
			this.tableLayout.Controls.Add(this.header);
			this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayout.Location = new System.Drawing.Point(0, 0);
			this.tableLayout.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayout.Name = "tableLayout";
			this.tableLayout.Size = new System.Drawing.Size(276, 401);
			this.tableLayout.TabIndex = 3;
			// 
			// datePickerControl
			// 
			this.datePickerControl.ActiveControl = null;
			this.datePickerControl.BackColor = System.Drawing.Color.White;
			this.datePickerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.datePickerControl.DropReceiver = null;
			this.datePickerControl.FocusedControl = null;
			this.datePickerControl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.datePickerControl.HighlightControl = null;
			this.datePickerControl.Location = new System.Drawing.Point(0, 82);
			this.datePickerControl.Margin = new System.Windows.Forms.Padding(0);
			this.datePickerControl.Name = "datePickerControl";
			this.datePickerControl.Size = new System.Drawing.Size(276, 263);
			this.datePickerControl.TabIndex = 0;
			// 
			// footer
			// 
			this.footer.AdditionalLeftIndent = 0;
			this.footer.AutoCheckThreatInfo = true;
			this.footer.BackColor = System.Drawing.Color.Transparent;
			this.footer.Controls.Add(this.buttonRestore);
			this.footer.Controls.Add(this.buttonClose);
			this.footer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.footer.Location = new System.Drawing.Point(0, 345);
			this.footer.Margin = new System.Windows.Forms.Padding(0);
			this.footer.Name = "footer";
			this.footer.NeverShowActivateButton = false;
			this.footer.ShowAboutButton = true;
			this.footer.ShowActivateButton = false;
			this.footer.ShowBarMenu = true;
			this.footer.ShowCollectionHelp = false;
			this.footer.ShowHelpButton = true;
			this.footer.ShowHomeButton = false;
			this.footer.ShowLogoButton = false;
			this.footer.ShowNoticeButton = false;
			this.footer.ShowOptionsButton = false;
			this.footer.ShowSupportButton = true;
			this.footer.Size = new System.Drawing.Size(276, 56);
			this.footer.TabIndex = 0;
			this.footer.ThreadInfoProperties = null;
			// 
			// buttonRestore
			// 
			this.buttonRestore.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonRestore.Badge = -1;
			this.buttonRestore.BadgeImage = null;
			this.buttonRestore.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonRestore.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Compact;
			this.buttonRestore.DisabledBadgeImage = null;
			this.buttonRestore.DisabledImage = null;
			this.buttonRestore.DisableTableStyle = false;
			this.buttonRestore.Enabled = false;
			this.buttonRestore.Image = global::ObroVik.AddIns.xlDatePicker.Images.restore_16;
			this.buttonRestore.ImageSprite = null;
			this.buttonRestore.Location = new System.Drawing.Point(162, 16);
			this.buttonRestore.Name = "buttonRestore";
			this.buttonRestore.Size = new System.Drawing.Size(24, 24);
			this.buttonRestore.TabIndex = 101;
			this.buttonRestore.Text = null;
			this.buttonRestore.UseVisualStyleBackColor = false;
			this.buttonRestore.WithArrow = false;
			this.buttonRestore.Click += new System.EventHandler(OnButtonRestoreClick);
			// 
			// buttonClose
			//
			this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonClose.Badge = -1;
			this.buttonClose.BadgeImage = null;
			this.buttonClose.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonClose.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.DisabledBadgeImage = null;
			this.buttonClose.DisabledImage = null;
			this.buttonClose.DisableTableStyle = false;
			this.buttonClose.Image = null;
			this.buttonClose.ImageSprite = null;
			this.buttonClose.Location = new System.Drawing.Point(192, 16);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(66, 24);
			this.buttonClose.TabIndex = 102;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.WithArrow = false;
			// 
			// header
			//
			this.header.ActiveControl = null;
			this.header.Dock = System.Windows.Forms.DockStyle.Top;
			this.header.DropReceiver = null;
			this.header.FocusedControl = null;
			this.header.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.header.HighlightControl = null;
			this.header.Location = new System.Drawing.Point(0, 0);
			this.header.Margin = new System.Windows.Forms.Padding(0);
			this.header.Name = "header";
			this.header.Size = new System.Drawing.Size(276, 82);
			this.header.TabIndex = 2;
			// 
			// DatePickerWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(276, 401);
			this.Controls.Add(this.tableLayout);
			this.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.ForeColor = System.Drawing.Color.White;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DatePickerWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Date Picker";
			this.tableLayout.ResumeLayout(false);
			this.footer.ResumeLayout(false);
			this.footer.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitSecondCalendarCallback(object param)
		{
			datePickerControl.InitSecondCalendar();
			CalendarSyncEvents.Instance.DoExpanded(this, (bool)param);
		}

	}
}
