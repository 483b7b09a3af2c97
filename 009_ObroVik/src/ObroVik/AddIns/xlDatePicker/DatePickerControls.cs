/*
 * Defines the grid cells for the day, month and year previews of a calendar view, plus a
 * horizontal separator line. Each cell type answers IsToday, IsSelected and IsFocused by comparing
 * its Date with the view's Today, SelectedDate and FocusedDate at its own granularity: whole day,
 * month plus year, or year alone. Each check returns false when the cell has no View. Text colour
 * follows the same pattern: today's cell is white, and while the view is Available, cells outside
 * the active month, year or decade take InactiveDateColor.
 */
namespace ObroVik.AddIns.xlDatePicker
{
	using System.Drawing;
	using System.Windows.Forms;

	internal class CalendarViewCellDay : CalendarViewCell
	{
		public override CalendarPreviewMode ItemType
		{
			get { return CalendarPreviewMode.Days; }
		}

		public CalendarViewCellDay()
		{
			// A double click is forwarded to the view's OnDateCellClick with true as its second
			// argument.
			this.MouseDoubleClick += (sender, e) => 
				{
					if (this.View != null)
						this.View.OnDateCellClick(this, true);
				};
		}

		protected override Color GetTextColor(ControlState state)
		{
			var color = this.ForeColor;
			if (this.View != null)
			{
				if (this.IsToday())
					color = Color.White;
				else if (this.View.RenderingState == CalendarRenderingState.Available && this.Date.Month != this.View.ActiveDate.Month)
					color = CalendarView.InactiveDateColor;
			}
			return color;
		}

		protected override bool IsToday()
		{
			if (this.View == null)
				return false;

			return this.Date.Date == this.View.Today.Date;
		}

		protected override bool IsSelected()
		{
			if (this.View == null)
				return false;

			// Matches only when SelectedDate equals this cell's date at midnight.
			return this.View.SelectedDate == this.Date.Date;
		}

		protected override bool IsFocused()
		{
			if (this.View != null)
			{
				var date = this.View.FocusedDate;
				// Year, month and day are compared separately, so any time part on FocusedDate is
				// ignored.
				return date.Year == this.Date.Year
					&& date.Month == this.Date.Month
					&& date.Day == this.Date.Day;
			}
			return false;
		}

		protected override string GetAutomationId()
		{
			// Builds the id from "Day_" and the date in ddMMyyyy form, which gives one id per
			// calendar day.
			return string.Format("Day_{0:ddMMyyyy}", this.Date.Date);
		}

		public override string ToString()
		{
			return this.Date.Day.ToString();
		}
	}

	internal class CalendarViewCellMonth : CalendarViewCell
	{
		public override CalendarPreviewMode ItemType
		{
			get { return CalendarPreviewMode.Months; }
		}

		protected override Color GetTextColor(ControlState state)
		{
			var color = this.ForeColor;
			if (this.View != null)
			{
				if (this.IsToday())
					color = Color.White;
				else if (this.View.RenderingState == CalendarRenderingState.Available && this.Date.Year != this.View.ActiveDate.Year)
					color = CalendarView.InactiveDateColor;
			}
			return color;
		}

		protected override bool IsToday()
		{
			if (this.View == null)
				return false;

			return this.Date.Month == this.View.Today.Month && this.Date.Year == this.View.Today.Year;
		}

		protected override bool IsSelected()
		{
			if (this.View == null)
				return false;

			return this.View.SelectedDate.Month == this.Date.Month && this.View.SelectedDate.Year == this.Date.Year;
		}

		protected override bool IsFocused()
		{
			if (this.View == null)
				return false;

			return this.View.FocusedDate.Month == this.Date.Month && this.View.FocusedDate.Year == this.Date.Year;
		}

		protected override string GetAutomationId()
		{
			return string.Format("Month_{0:MMyyyy}", this.Date.Date);
		}

		public override string ToString()
		{
			var month = this.Date.Month;
			if (this.View == null || (month <= 0 || month > 12))
				return null;

			// Indexes AbreviatedMonthNames by month - 1, so month 1 reads element 0. A missing
			// view or a month outside 1–12 yields null.
			return this.View.AbreviatedMonthNames[month - 1];
		}
	}

	internal class CalendarViewCellYear : CalendarViewCell
	{
		public override CalendarPreviewMode ItemType
		{
			get { return CalendarPreviewMode.Years; }
		}

		protected override Color GetTextColor(ControlState state)
		{
			var color = this.ForeColor;
			if (this.View != null)
			{
				if (this.IsToday())
					color = Color.White;
				else if (this.View.RenderingState == CalendarRenderingState.Available)
				{
					// Integer division rounds down to the decade. An active year of 1234 gives
					// startYear 1230, so years 1230 to 1239 keep the normal colour and the other
					// years shown are dimmed.
					var startYear = this.View.ActiveDate.Year / 10 * 10;
					if (this.Date.Year < startYear || this.Date.Year > startYear + 9)
						color = CalendarView.InactiveDateColor;
				}
			}
			return color;
		}

		protected override bool IsToday()
		{
			if (this.View == null)
				return false;

			return this.Date.Year == this.View.Today.Year;
		}

		protected override bool IsSelected()
		{
			if (this.View == null)
				return false;

			return this.View.SelectedDate.Year == this.Date.Year;
		}

		protected override bool IsFocused()
		{
			if (this.View == null)
				return false;

			return this.View.FocusedDate.Year == this.Date.Year;
		}

		protected override string GetAutomationId()
		{
			return string.Format("Year_{0:yyyy}", this.Date.Date);
		}

		public override string ToString()
		{
			return this.Date.Year.ToString();
		}
	}

	internal class CalendarSeparator : GraphicControl
	{
		public Color LineColor { get; set; }

		public CalendarSeparator() : base() {}

		internal override void Paint(PaintArgs e)
		{
			if (this.LineColor != Color.Empty)
			{
				var rect = this.Bounds;
				// Shifts the bounds by the clip origin so drawing uses the coordinates of
				// e.Graphics. It then draws one line across the vertical middle, with pen width
				// scaled from one pixel by GetDPISize. An empty LineColor skips the line, but
				// base.Paint still runs.
				rect.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);

				var pen = new Pen(this.LineColor) { Width = this.GetDPISize(1) };
				var y = rect.Top + rect.Height / 2;
				e.Graphics.DrawLine(pen, rect.Left, y, rect.Right, y);

				pen.Dispose();
			}
			base.Paint(e);
		}
	}
}
