/*
 * Header strip of the date picker. It shows a large label with the selected date, a blue label
 * saying how far that date is from today, a calculator button and, on a separator line below, an
 * expand button. Clicks on the date label and the two buttons are raised as SelectedDateClick,
 * CalculatorClick and ExpandClick with null args. DateSelected and UpdateControls from the shared
 * CalendarSyncEvents both store the date and rebuild the texts, while Expanded swaps the expand
 * button's icon and tooltip. The constructor subscribes to these events and Dispose unsubscribes.
 */
namespace ObroVik.AddIns.xlDatePicker
{
	using ObroVik.MSO;
	using ObroVik.AddIns.AdxControls;
	using ObroVik.AddIns.xlDatePicker.Localization;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Globalization;

	public class DatePickerHeader : LayoutControl
	{
		#region Designer code
		private System.ComponentModel.IContainer components;
		#endregion

		internal event EventHandler ExpandClick;
		internal event EventHandler SelectedDateClick;
		internal event EventHandler CalculatorClick;

		public DatePickerHeader()
			: base()
		{
			this.InitializeComponent();

			CalendarSyncEvents.Instance.DateSelected += this.OnDateSelected;
			CalendarSyncEvents.Instance.UpdateControls += this.OnUpdateControls;
			CalendarSyncEvents.Instance.Expanded += this.OnCalendarExpanded;
		}

		private void OnCalendarExpanded(object sender, bool expanded)
		{
			this.BeginUpdate();

			// Expanded shows the collapse icon with the one-month tooltip. Collapsed shows the
			// expand arrows with the two-month tooltip, the same state InitGraphicControls sets at
			// first.
			this.buttonExpand.ToolTip = expanded ? ObroVik.AddIns.xlDatePicker.Localization.strings.OneMonthView : ObroVik.AddIns.xlDatePicker.Localization.strings.TwoMonthView;
			this.buttonExpand.Image = expanded ? DpiImages.CollapseArrows : DpiImages.ExpandArrows;

			this.UpdateControls();
			this.CanvasChanged();
			this.EndUpdate();
		}

		protected override void Dispose(bool disposing)
		{
			// Unsubscribes from the shared events whether or not disposing is true, so the
			// singleton drops its references to this header.
			CalendarSyncEvents.Instance.Expanded -= this.OnCalendarExpanded;
			CalendarSyncEvents.Instance.UpdateControls -= this.OnUpdateControls;
			CalendarSyncEvents.Instance.DateSelected -= this.OnDateSelected;

			this.txtDiff = null;
			this.currDate = null;
			this.buttonExpand = null;

			if (disposing && (components != null))
				this.components.Dispose();

			base.Dispose(disposing);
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

		private void OnUpdateControls(object sender, DateTime date)
		{
			this.selectedDate = date;
			this.UpdateControls();
		}

		internal void OnDateSelected(object sender, DateTime date)
		{
			this.selectedDate = date;
			this.UpdateControls();
		}

		#region Private fields
		private CultureInfo ci;
		/// <summary>
		/// Stays MinValue until the first DateSelected or UpdateControls notification arrives.
		/// </summary>
		private DateTime selectedDate = DateTime.MinValue;

		private GraphicText txtDiff;
		private GraphicText currDate;
		private GraphicImageButton buttonExpand;

		private string txtDiffToolTip;
		#endregion

		/// <summary>
		/// Builds the control tree. The current culture is captured into ci here, and GetDateDiff2
		/// reads its FirstDayOfWeek, so this has to run before any date refresh. Tab indexes 101 to
		/// 103 order the date label, the calculator button and the expand button.
		/// </summary>
		protected override void InitGraphicControls()
		{
			this.ci = Utils.CurrentCulture;
			this.ThisControl.Direction = ControlDirection.TopToBottom;

			var top = this.ThisControl.Add<GraphicControl>();
			{
				top.Direction = ControlDirection.TopToBottom;
				top.Margin = new Padding(this.GetDPISize(16), this.GetDPISize(10), this.GetDPISize(16), this.GetDPISize(6));
				top.Stretching = true;
				top.Interval = new Point(0, this.GetDPISize(4));

				var hlayout = top.Add<GraphicControl>();
				{
					hlayout.DefaultHeight = this.GetDPISize(26);

					this.currDate = hlayout.Add<GraphicLabel>();
					{
						this.currDate.Font = new Font("Segoe UI Semilight", Utils.GetFontSize(14.25f, this.DPIFactor), FontStyle.Regular, GraphicsUnit.Point, (byte)204);
						this.currDate.ForeColor = Color.FromArgb(33, 33, 33);
						this.currDate.EnableState = true;
						// The label uses its own ForeColor only in the isUp state and
						// CalendarView.ActiveTextColor in every other state.
						this.currDate.GetColor = (st) => st == ControlState.isUp ? this.currDate.ForeColor : CalendarView.ActiveTextColor;
						this.currDate.Stretching = true;
						this.currDate.TabStop = true;
						this.currDate.TabIndex = 101;
						this.currDate.Click += (sender, e) => 
						{
							if (this.SelectedDateClick != null)
								this.SelectedDateClick(this, null);
						};
					}

					var calcContainer = hlayout.Add<GraphicControl>();
					{
						calcContainer.DefaultWidth = this.GetDPISize(26);
						calcContainer.Margin = new Padding(0, this.GetDPISize(1), 0, 0);

						var buttonCalc = calcContainer.Add<GraphicImageButton>();
						{
							buttonCalc.BackColorHover = CalendarView.ButtonColorHover;
							buttonCalc.BackColorPressed = CalendarView.ButtonColorHover;
							buttonCalc.Image = DpiImages.Calculator;
							buttonCalc.DefaultWidth = this.GetDPISize(24);
							buttonCalc.DefaultHeight = this.GetDPISize(24);
							buttonCalc.Click += (sender, e) =>
							{
								if (this.CalculatorClick != null)
									this.CalculatorClick(this, null);
							};

							buttonCalc.TabStop = true;
							buttonCalc.ToolTip = string.Format("{0} (F4)|{1}", ObroVik.AddIns.xlDatePicker.Localization.strings.DateCalculator, ObroVik.AddIns.xlDatePicker.Localization.messages.AddDaysWeeksMonthsYears);
							buttonCalc.TabIndex = 102;
						}
					}
				}

				this.txtDiff = top.Add<GraphicLabel>();
				{
					this.txtDiff.ForeColor = Color.FromArgb(0, 120, 215);
					this.txtDiff.Font = new Font("Segoe UI", Utils.GetFontSize(9f, this.DPIFactor), FontStyle.Regular, GraphicsUnit.Point, (byte)204);
					this.txtDiff.ForeColor = Color.FromArgb(0, 120, 215);
					this.txtDiff.DefaultHeight = this.GetDPISize(20);
					this.txtDiff.ToolTip = this.txtDiffToolTip;
				}
			}

			var hline = this.ThisControl.Add<CalendarSeparator>();
			{
				hline.LineColor = Color.FromArgb(217, 217, 217);
				hline.Margin = new Padding(this.GetDPISize(18), 0, this.GetDPISize(18), 0);
				hline.DefaultHeight = this.GetDPISize(24);

				hline.Add<GraphicControl>().Stretching = true;
				{
					this.buttonExpand = hline.Add<GraphicImageButton>();
					{
						this.buttonExpand.BackColorHover = CalendarView.ButtonColorHover;
						this.buttonExpand.BackColorPressed = CalendarView.ButtonColorHover;
						this.buttonExpand.BackColor = Color.White;
						this.buttonExpand.PaintBackground = true;
						this.buttonExpand.Image = DpiImages.ExpandArrows;
						this.buttonExpand.DefaultWidth = this.GetDPISize(24);
						this.buttonExpand.TabStop = true;
						this.buttonExpand.TabIndex = 103;

						this.buttonExpand.ToolTip = ObroVik.AddIns.xlDatePicker.Localization.strings.TwoMonthView;
						this.buttonExpand.Click += this.OnButtonExpandClick;
					}
				}
			}
		}

		private void OnButtonExpandClick(object sender, HandledMouseEventArgs e)
		{
			if (this.ExpandClick != null)
				this.ExpandClick(this, null);
		}

		/// <summary>
		/// Refreshes both labels from selectedDate against DateTime.Today. If the long-date text
		/// measures wider than the label, dddd in the culture's LongDatePattern is replaced by ddd
		/// and the text is rebuilt, turning the full weekday name into its abbreviation. The text
		/// is title-cased either way.
		/// </summary>
		private void UpdateControls()
		{
			this.BeginUpdate();

			var today = DateTime.Today;
			if (this.txtDiff != null)
			{
				this.txtDiff.Text = this.GetDateDiff(today, selectedDate);
				this.txtDiff.ToolTip = this.GetDateDiff2(today, selectedDate);
			}
			if (this.currDate != null)
			{
				Utils.RunCurrentCultureAction((culture) =>
				{
					var dateTxt = Utils.ToTitleCase(this.selectedDate.ToLongDateString());
					var sdPattern = culture.DateTimeFormat.LongDatePattern;
					var size = GraphicControl.MeasureText(dateTxt, this.currDate.Font, 1024, this.currDate.TextFormat);

					if (size.Width > this.currDate.Bounds.Width)
					{
						sdPattern = sdPattern.Replace("dddd", "ddd");
						dateTxt = Utils.ToTitleCase(this.selectedDate.ToString(sdPattern));
					}
					this.currDate.Text = dateTxt;
				});
			}
			this.CanvasChanged();

			this.EndUpdate();
		}

		/// <summary>
		/// Builds the tooltip from the total day count and the number of whole calendar weeks
		/// between the two dates. The dates are swapped so date1 is the earlier one, and inverse
		/// records that the selected date lies before today.
		/// </summary>
		private string GetDateDiff2(DateTime date1, DateTime date2)
		{
			bool inverse = false;
			if (date2 < date1)
			{
				var d = date1; date1 = date2; date2 = d;
				inverse = true;
			}

			var daysDiff = (int)Math.Round((date2 - date1).TotalDays);

			// Moves date1 forward to the first day of the following week and date2 back to the
			// first day of its own week, using the culture's FirstDayOfWeek. With Monday first, a
			// Wednesday date1 has diff 2 and moves +5 to the next Monday. A date2 nineteen days
			// after that Wednesday is itself a Monday, so it stays; 14 days apart gives 2 full
			// weeks.
			var diff = (int)date1.DayOfWeek - (int)ci.DateTimeFormat.FirstDayOfWeek;
			if (diff < 0) diff = 7 + diff;
			date1 = date1.AddDays(-diff + 7);

			diff = (int)date2.DayOfWeek - (int)ci.DateTimeFormat.FirstDayOfWeek;
			if (diff < 0) diff = 7 + diff;
			date2 = date2.AddDays(-diff);

			// Integer division drops partial weeks. When the adjusted dates cross, weeks is 0 and
			// the method returns an empty string, so spans under one full week get no tooltip.
			var weeks = (int)Math.Round(date2 > date1 ? (date2 - date1).TotalDays : 0) / 7;
			if (weeks >= 1)
			{
				var fullPeriods = string.Empty;
				// Each line is lowercased: the day count with ui.Total and ui.Day or ui.Days, then
				// the week count with ui.Full and ui.Week or ui.Weeks. The lines are joined by
				// newlines before the final before/after-today line.
				if (daysDiff > 0)
					fullPeriods += string.Format("{0} {1} {2}", daysDiff, ui.Total.ToLower(), (daysDiff > 1 ? ui.Days : ui.Day).ToLower());
				if (weeks > 0)
					fullPeriods += "\n" + string.Format("{0} {1} {2}", weeks, ui.Full.ToLower(), (weeks > 1 ? ui.Weeks : ui.Week).ToLower());

				return fullPeriods + "\n" + (inverse ? ui.Before.ToLower() : ui.After.ToLower()) + " " + ui.Today.ToLower();
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns ui.Today when the dates are equal or when DateTimeSpan.Compare yields no
		/// positive years, months or days. Otherwise each positive part is written with its
		/// singular or plural unit in years, months, days order. ui.Before or ui.After, chosen by
		/// IsBefore, and a lowercased ui.Today follow.
		/// </summary>
		private string GetDateDiff(DateTime date1, DateTime date2)
		{
			if (date1 == date2)
				return ui.Today;

			var diff = DateTimeSpan.Compare(date1, date2, true);
			if (diff.Years > 0 || diff.Months > 0 || diff.Days > 0)
			{
				var result = string.Empty;
				if (diff.Years > 0)
					result += string.Format("{0} {1} ", diff.Years, (diff.Years > 1 ? ui.Years : ui.Year).ToLower());
				if (diff.Months > 0)
					result += string.Format("{0} {1} ", diff.Months, (diff.Months > 1 ? ui.Months : ui.Month).ToLower());
				if (diff.Days > 0)
					result += string.Format("{0} {1} ", diff.Days, (diff.Days > 1 ? ui.Days : ui.Day).ToLower());

				return result + (diff.IsBefore ? ui.Before.ToLower() : ui.After.ToLower()) + " " + ui.Today.ToLower();
			}

			return ui.Today;
		}

		#region designer
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DatePickerHeader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Name = "DatePickerHeader";
			this.Size = new System.Drawing.Size(311, 86);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
