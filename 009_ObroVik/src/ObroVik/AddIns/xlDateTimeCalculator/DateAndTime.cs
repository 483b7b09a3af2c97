/*
 * Computes the signed count of a chosen date or time unit from dateOne to dateTwo. Elapsed-time
 * units truncate a TimeSpan total toward zero. Month, Quarter and Year are computed from the date
 * fields alone, so day and time are ignored.
 */
using System;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
  public static class DateAndTime
  {
    public enum DateInterval
    {
      Day,
      DayOfYear,
      Hour,
      Minute,
      Month,
      Quarter,
      Second,
      Weekday,
      WeekOfYear,
      Year
    }
    public static long DateDiff(DateInterval intervalType, DateTime dateOne, DateTime dateTwo)
    {
      switch (intervalType)
      {
        case DateInterval.Day:
        case DateInterval.DayOfYear:
          TimeSpan spanForDays = dateTwo - dateOne;
          // The cast truncates toward zero. From 10:00 to 09:00 two days later is about 1.96 days,
          // giving 1.
          return (long)spanForDays.TotalDays;
        case DateInterval.Hour:
          TimeSpan spanForHours = dateTwo - dateOne;
          return (long)spanForHours.TotalHours;
        case DateInterval.Minute:
          TimeSpan spanForMinutes = dateTwo - dateOne;
          return (long)spanForMinutes.TotalMinutes;
        case DateInterval.Month:
          // Day of month is ignored, so the last day of one month to the first day of the next
          // gives 1.
          return ((dateTwo.Year - dateOne.Year) * 12) + (dateTwo.Month - dateOne.Month);
        case DateInterval.Quarter:
          // Months 1-3 give quarter 1, months 4-6 give quarter 2, and so on. Month 11 of one year
          // to month 2 of the next gives 4*1 + 2 - 4 = 2 is wrong to expect; it gives 4*1 + 1 - 4
          // = 1.
          long dateOneQuarter = (long)Math.Ceiling(dateOne.Month / 3.0);
          long dateTwoQuarter = (long)Math.Ceiling(dateTwo.Month / 3.0);
          return (4 * (dateTwo.Year - dateOne.Year)) + dateTwoQuarter - dateOneQuarter;
        case DateInterval.Second:
          TimeSpan spanForSeconds = dateTwo - dateOne;
          return (long)spanForSeconds.TotalSeconds;
        case DateInterval.Weekday:
          TimeSpan spanForWeekdays = dateTwo - dateOne;
          return (long)(spanForWeekdays.TotalDays / 7.0);
        case DateInterval.WeekOfYear:
          DateTime dateOneModified = dateOne;
          DateTime dateTwoModified = dateTwo;
          // Both dates step back to the current culture's first day of the week before whole weeks
          // are counted. Time of day is kept.
          while (dateTwoModified.DayOfWeek != System.Globalization.DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
            dateTwoModified = dateTwoModified.AddDays(-1);
          while (dateOneModified.DayOfWeek != System.Globalization.DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
            dateOneModified = dateOneModified.AddDays(-1);
          TimeSpan spanForWeekOfYear = dateTwoModified - dateOneModified;
          return (long)(spanForWeekOfYear.TotalDays / 7.0);
        case DateInterval.Year:
          return dateTwo.Year - dateOne.Year;
        default:
          return 0;
      }
    }
  }
}
