using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>A month calendar for a drop-down: a pick sets SelectedDate, Escape closes it as cancelled.</summary>
	public partial class CalendarPopupPanel
	{
		/// <summary>
		/// A single-day selection makes SelectionStart the picked date.
		/// </summary>
		private readonly MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1 };

		public event EventHandler OnSelectedDateChanged;
		public event EventHandler OnNeedToClose;
		public bool Cancelled { get; private set; }

		public CalendarPopupPanel()
		{
			calendar.Location = Point.Empty;
			// A click goes through SelectedDate, so it raises OnSelectedDateChanged.
			calendar.DateSelected += (s, e) => SelectedDate = e.Start;
			calendar.KeyDown += (s, e) =>
			{
				// Enter takes the highlighted date. Escape sets Cancelled before asking the owner
				// to close. Nothing here resets Cancelled to false.
				if (e.KeyCode == Keys.Enter) SelectedDate = calendar.SelectionStart;
				else if (e.KeyCode == Keys.Escape) { Cancelled = true; OnNeedToClose?.Invoke(this, EventArgs.Empty); }
			};
			Controls.Add(calendar);
		}

		public DateTime MinDate { get { return calendar.MinDate; } set { calendar.MinDate = value; } }
		public DateTime MaxDate { get { return calendar.MaxDate; } set { calendar.MaxDate = value; } }
		public Size CalenderPreferredSize { get { return calendar.Size; } }

		/// <summary>Setting it (a pick or code) raises OnSelectedDateChanged.</summary>
		public DateTime SelectedDate
		{
			// .Date drops any time of day.
			get { return calendar.SelectionStart.Date; }
			set
			{
				calendar.SetDate(value);
				OnSelectedDateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Focus is passed on so that key presses reach the calendar's KeyDown handler.
			calendar.Focus();
		}
	}
}
