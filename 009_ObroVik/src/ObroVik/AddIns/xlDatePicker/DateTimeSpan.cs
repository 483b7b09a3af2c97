using System;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>Whole years, months and days from one date to another, and whether the first is before the second.</summary>
	internal struct DateTimeSpan
	{
		public int Years, Months, Days;
		public bool IsBefore;

		public static DateTimeSpan Compare(DateTime date1, DateTime date2, bool datesOnly)
		{
			if (datesOnly)
			{
				date1 = date1.Date;
				date2 = date2.Date;
			}
			var result = new DateTimeSpan { IsBefore = date1 < date2 };
			DateTime from = result.IsBefore ? date1 : date2, to = result.IsBefore ? date2 : date1;
			int months = (to.Year - from.Year) * 12 + to.Month - from.Month;
			if (from.AddMonths(months) > to) months--;
			result.Years = months / 12;
			result.Months = months % 12;
			result.Days = (to - from.AddMonths(months)).Days;
			return result;
		}
	}
}
