/*
 * Lays out one or two calendar views side by side and coordinates them. Views are appended left to
 * right and linked through Prev/Next. Each view reports itself through SetActiveView, and
 * ActiveView falls back to the main view until one has. The constructor subscribes to the shared
 * CalendarSyncEvents.Expanded and disposal unsubscribes; an expand notification resets tab order
 * and reactivates the main view's grid. Most internal entry points queue their work with
 * PostCallback and a delay argument instead of running inline.
 */
namespace ObroVik.AddIns.xlDatePicker
{
	using ObroVik.AddIns.AdxControls;
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class DatePickerControl : LayoutControl
	{
		private CalendarView activeView = null;

		private CalendarView mainView = null;
		private CalendarView secondView = null;

		internal CalendarView ActiveView
		{
			get { return this.activeView == null ? this.mainView : this.activeView; }
		}

		internal CalendarView MainView
		{
			get { return this.mainView; }
		}

		internal CalendarView SecondView
		{
			get { return this.secondView; }
		}

		public DatePickerControl() : base()
		{
			this.InitializeComponent();

			CalendarSyncEvents.Instance.Expanded += this.OnExpanded;
			this.InitControl();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				CalendarSyncEvents.Instance.Expanded -= this.OnExpanded;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Any command key marks the picker as keyboard-driven before normal processing.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			this.keyboardActive = true;
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void OnExpanded(object sender, bool expanded)
		{
			this.ResetTabOrder();
			if (this.mainView != null)
				this.mainView.ActivateGrid();
		}

		private void InitControl()
		{
			this.ThisControl.Direction = ControlDirection.LeftToRight;
			this.mainView = this.AddCalendar();
		}

		/// <summary>
		/// Creates the second view only once. Every call still moves it to the following period and
		/// renumbers its tab indexes from 100.
		/// </summary>
		public void InitSecondCalendar()
		{
			if (this.secondView == null)
				this.secondView = this.AddCalendar();
			
			if (this.secondView != null)
			{
				this.secondView.SetNextPeriod(false, true);
				this.secondView.UpdateTabIndexes(100);
			}
		}

		public void RemoveSecondCalendar()
		{
			if (this.secondView != null)
			{
				this.RemoveCalendar(this.secondView);
				this.secondView = null;
			}
		}

		protected override void CreateToolTip()
		{
			if (this.toolTip == null)
			{
				this.toolTip = new Tooltip { AutomaticDelay = 1000 };
			}
		}

		protected internal override void UpdateDPI(int dpi, float dpiFactor)
		{
			base.UpdateDPI(dpi, dpiFactor);
			var tt = this.toolTip as Tooltip;
			if (tt != null)
			{
				tt.DPI = dpi;
			}
		}

		private CalendarView AddCalendar()
		{
			// GetLast runs before the new view is added, so prevView is the current tail and the
			// Prev/Next chain follows insertion order.
			var prevView = this.GetLast();
			var view = new CalendarView(this);
			// The new view starts at its default width with zero height. Reassigning
			// ThisControl.Bounds after the add makes the layout recompute.
			view.Bounds = new Rectangle(0, 0,  view.DefaultWidth, 0);
			view.SetActiveView = (v) => this.activeView = v;
			if (prevView != null)
			{
				prevView.Next = view;
				view.Prev = prevView;
			}
			this.ThisControl.Add(view);

			this.ThisControl.Bounds = this.ThisControl.Bounds;  // to update boundes
			return view;
		}

		private void RemoveCalendar(CalendarView view)
		{
			// The view is detached from its parent before disposal, then Bounds is reassigned so
			// the remaining views are laid out again.
			view.Parent = null;
			view.Dispose();
			this.ThisControl.Bounds = this.ThisControl.Bounds;  // to update boundes
		}

		internal void ShowSelectedRange()
		{
			this.PostCallback((param) =>
				{
					if (this.MainView != null)
						this.MainView.ShowSelectedRange((view) => view.PreviewMode == CalendarPreviewMode.Days);
				},
				null, 20);
		}

		/// <summary>
		/// Restores the date in the main view, then posts a separate DoDateSelected notification
		/// carrying the same DatePack. Focus goes to the last view reachable from the main view if
		/// it accepts focus; otherwise the main view's grid is activated.
		/// </summary>
		internal void ActivateDate(DatePack date)
		{
			this.PostCallback((param) =>
				{
					this.keyboardActive = true;
					if (this.MainView != null)
					{
						this.MainView.RestoreDate((param as DatePack).Date, true, false, false);
						PostCallback((p) => CalendarSyncEvents.Instance.DoDateSelected(this, (p as DatePack).Date), date, 0);

						var view = this.MainView.GetLast();
						if (view != null && view.SetFocus())
						{
							view.ActivateGrid();
						}
						else
						{
							this.MainView.ActivateGrid();
						}
					}
				},
				date, 10);
		}

		/// <summary>
		/// Returns the last non-null child in layout order, or null when ThisControl has no
		/// children.
		/// </summary>
		private CalendarView GetLast()
		{
			CalendarView view = null;
			foreach (CalendarView item in this.ThisControl.Controls)
			{
				if (item != null)
					view = item;
			}
			return view;
		}

		internal void PreviewSwitch(bool upward)
		{
			this.PostCallback((param) =>
				{
					if (this.ActiveView != null)
						this.ActiveView.DoPreviewSwitch((bool)param);
				},
				upward, 0);
		}

		/// <summary>
		/// Every view gets the same current and selected date. One DoUpdateControls notification is
		/// posted per view, so with two views it is posted twice.
		/// </summary>
		internal void SetInitialDate(DateTime date)
		{
			this.BeginUpdate();

			foreach (CalendarView item in this.ThisControl.Controls)
			{
				if (item != null)
				{
					item.CurrentDate = date;
					item.SelectDate(date, false);

					PostCallback((param) => CalendarSyncEvents.Instance.DoUpdateControls(this, (DateTime)param), date, 0);
				}
			}

			this.EndUpdate();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DatePickerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Name = "DatePickerControl";
			this.Size = new System.Drawing.Size(203, 242);
			this.ResumeLayout(false);
		}
	}
}
