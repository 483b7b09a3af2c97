using System;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>
	/// A date of the picker. Sheets hold dates from 1 January 1900 to 31 December 9999; arithmetic that
	/// leaves DateTime's range (SafeAction, IsOverflow) or a date before the first (Negative) is out of range.
	/// </summary>
	public class DatePack
	{
		static readonly DateTime first = new DateTime(1900, 1, 1), last = new DateTime(9999, 12, 31);
		public static readonly DatePack Min = new DatePack(first), Max = new DatePack(last), Negative = new DatePack(DateTime.MinValue);

		public DatePack() : this(first) { }
		public DatePack(DateTime date) { Date = date; }

		public DateTime Date { get; private set; }
		/// <summary>The date arithmetic that made it left DateTime's range.</summary>
		public bool IsOverflow { get; private set; }
		public int Year { get { return Date.Year; } }
		public int Month { get { return Date.Month; } }
		public int Day { get { return Date.Day; } }
		/// <summary>Called with the new date when Update changes it.</summary>
		public Action<DateTime> Changed { get; set; }

		public DateTime AddYears(int years) { return Date.AddYears(years); }

		public void Update(DateTime date)
		{
			IsOverflow = false;
			if (date == Date) return;
			Date = date;
			if (Changed != null) Changed(date);
		}

		public void Update(DatePack date)
		{
			Update(date.Date);
			IsOverflow = date.IsOverflow;
		}

		public bool IsOutOfRange() { return IsOverflow || Date < first || Date > last; }

		public string ToCompactFormat() { return Date.ToString("d"); }

		public static int Compare(DatePack a, DatePack b) { return a.Date.CompareTo(b.Date); }

		/// <summary>The action's date; when it leaves DateTime's range, an out-of-range pack holding valueOnError.</summary>
		public static DatePack SafeAction(DateTime date, Func<DateTime, DateTime> action, DateTime valueOnError)
		{
			try { return new DatePack(action(date)); }
			catch (ArgumentOutOfRangeException) { return new DatePack(valueOnError) { IsOverflow = true }; }
		}

		public static DatePack SafeAction(DateTime date, Func<DateTime, DateTime> action) { return SafeAction(date, action, date); }
	}
}
