/*
 * Builds the preview text for moving the start value held in CalcData by a span of years, months,
 * weeks, days, hours, minutes and seconds. Each input is first turned into a formula fragment by
 * CalcData.FinalValue in preview mode. Each calendar or clock component of the start value is then
 * extracted and shifted through Tools.Evaluate calls, so the returned string holds numbers rather
 * than nested expressions. xutMainForm.CurrentFormat picks the date, time or combined shape, and
 * CalcData.Sign decides whether amounts are added or subtracted, so CalcData must be filled before
 * either method runs.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
namespace ObroVik.AddIns.xlDateTimeCalculator
{
	/// <summary>
	/// Класс работы с вычислениями формул
	/// </summary>
	public static class CalcDataItems
	{
		/// <summary>
		/// Host application seen through the Excel interop interface; the as cast yields null when
		/// the host object is not an Excel _Application.
		/// </summary>
		private static Microsoft.Office.Interop.Excel._Application xlApp
		{
			get { return AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application; }
		}

		/// <summary>
		/// Format templates for the evaluation steps: the single-argument ones extract a component
		/// from a start value, and the final ones combine that component with an amount.
		/// </summary>
		private static string year { get { return "YEAR({0})"; } }
		private static string month { get { return "MONTH({0})"; } }
		/// <summary>
		/// CalcData.Sign is read on every access, so these templates reflect the sign in effect
		/// when DoEvaluate runs; with sign + and arguments 2020 and 2 this gives 2020+2.
		/// </summary>
		private static string finalYearMonth { get { return "{0}" + CalcData.Sign + "{1}"; } }
		private static string week { get { return "{0}*7"; } }
		private static string day { get { return "DAY({0})"; } }
		private static string finalDayWithoutWeek { get { return "{0}" + CalcData.Sign + "{1}"; } }
		/// <summary>
		/// The sign applies to both the day amount and the days derived from weeks, so with sign -
		/// the result is DAY minus days minus weeks*7.
		/// </summary>
		private static string finalDayWithWeek { get { return "{0}" + CalcData.Sign + "{1}" + CalcData.Sign + "{2}"; } }
		private static string hour { get { return "HOUR({0})"; } }
		/// <summary>
		/// Dividing by 24, 1440 and 86400 turns hours, minutes and seconds into fractions of a day,
		/// the unit Excel uses for time; hour 10 plus 5 gives (10+5)/24, which evaluates to 0.625.
		/// </summary>
		private static string finalHour { get { return "({0}" + CalcData.Sign + "{1})/24"; } }
		private static string minute { get { return "MINUTE({0})"; } }
		private static string finalMinute { get { return "({0}" + CalcData.Sign + "{1})/1440"; } }
		private static string second { get { return "SECOND({0})"; } }
		private static string finalSecond { get { return "({0}" + CalcData.Sign + "{1})/86400"; } }

		/// <summary>
		/// Выполнить расчёт формулы
		/// </summary>
		/// <returns>Строка для ячейки-предпросмотра</returns>
		public static string DoEvaluate()
		{
			var res = string.Empty;
			_ = xlApp.DecimalSeparator;
			// The start value is rendered twice, once as a date fragment and once as a time
			// fragment; every other value is an amount and skips start-date conversion.
			var sdate = CalcData.FinalValue(true, AgeDataItems.EnumFormats.YMD, CalcData.StartDate, true);
			var stime = CalcData.FinalValue(true, AgeDataItems.EnumFormats.HMS, CalcData.StartDate, true);
			var yvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.Y, CalcData.Years, false);
			var mvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.M, CalcData.Months, false);
			var wvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.W, CalcData.Weeks, false);
			var dvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.D, CalcData.Days, false);
			var hvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.Hour, CalcData.Hours, false);
			var minvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.Min, CalcData.Minutes, false);
			var secvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.Sec, CalcData.Seconds, false);
			switch (xutMainForm.CurrentFormat)
			{
				case xutMainForm.DateTimeFormat.Date:
					// The DATE path runs when years, weeks or days are non-zero; a change of
					// months alone, or no change at all, goes to EDATE, which shifts by whole
					// months.
					if ((yvalue != "0") || (wvalue != "0") || (dvalue != "0"))
					{
						// Each component is evaluated twice, first extracted from the start date
						// and then shifted by its amount; if YEAR gives 2020, the sign is + and
						// years is 2, yres becomes the evaluated text of 2020+2.
						var yres = Tools.Evaluate(string.Format(year, sdate));
						yres = Tools.Evaluate(string.Format(finalYearMonth, yres, yvalue));
						var mres = Tools.Evaluate(string.Format(month, sdate));
						mres = Tools.Evaluate(string.Format(finalYearMonth, mres, mvalue));
						var dres = Tools.Evaluate(string.Format(day, sdate));
						if (wvalue != "0")
						{
							// Weeks become days before joining the day sum: 2 weeks evaluate 2*7
							// to 14.
							var wres = Tools.Evaluate(string.Format(week, wvalue));
							dres = Tools.Evaluate(string.Format(finalDayWithWeek, dres, dvalue, wres));
						}
						else
						{
							dres = Tools.Evaluate(string.Format(finalDayWithoutWeek, dres, dvalue));
						}
						// DATE rolls month or day totals past their range into the next period, so
						// a month sum of 14 lands in February of the following year without any
						// clamping here.
						res = string.Format("=DATE({0},{1},{2})", yres, mres, dres);
					}
					else
					{
						// The sign sits directly before the month amount, giving for example
						// EDATE(start,-3).
						res = string.Format("=EDATE({0},{1}{2})", sdate, CalcData.Sign, mvalue);
					}
					break;
				case xutMainForm.DateTimeFormat.Time:
					var hres = Tools.Evaluate(string.Format(hour, stime));
					// Commas are swapped for points so that a fraction evaluated under a
					// decimal-comma locale, such as 0,625, can be embedded in formula text as
					// 0.625.
					var hrest = Tools.Evaluate(string.Format(finalHour, hres, hvalue)).Replace(",", ".");
					// The time result is a sum of three day fractions, each already reduced to a
					// number and joined with +.
					res = string.Format("={0}", hrest);
					var minres = Tools.Evaluate(string.Format(minute, stime));
					var minrest = Tools.Evaluate(string.Format(finalMinute, minres, minvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", minrest));
					var secres = Tools.Evaluate(string.Format(second, stime));
					var secrest = Tools.Evaluate(string.Format(finalSecond, secres, secvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", secrest));
					break;
				case xutMainForm.DateTimeFormat.DateTime:
					if ((yvalue != "0") || (wvalue != "0") || (dvalue != "0"))
					{
						var yres = Tools.Evaluate(string.Format(year, sdate));
						yres = Tools.Evaluate(string.Format(finalYearMonth, yres, yvalue));
						var mres = Tools.Evaluate(string.Format(month, sdate));
						mres = Tools.Evaluate(string.Format(finalYearMonth, mres, mvalue));
						var dres = Tools.Evaluate(string.Format(day, sdate));
						if (wvalue != "0")
						{
							var wres = Tools.Evaluate(string.Format(week, wvalue));
							dres = Tools.Evaluate(string.Format(finalDayWithWeek, dres, dvalue, wres));
						}
						else
						{
							dres = Tools.Evaluate(string.Format(finalDayWithoutWeek, dres, dvalue));
						}
						res = string.Format("=DATE({0},{1},{2})", yres, mres, dres);
					}
					else
					{
						res = string.Format("=EDATE({0},{1}{2})", sdate, CalcData.Sign, mvalue);
					}
					// After the date part, the three time fractions are appended exactly as in the
					// Time case, so the final text is a date serial plus a time of day.
					hres = Tools.Evaluate(string.Format(hour, stime));
					hrest = Tools.Evaluate(string.Format(finalHour, hres, hvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", hrest));
					minres = Tools.Evaluate(string.Format(minute, stime));
					minrest = Tools.Evaluate(string.Format(finalMinute, minres, minvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", minrest));
					secres = Tools.Evaluate(string.Format(second, stime));
					secrest = Tools.Evaluate(string.Format(finalSecond, secres, secvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", secrest));
					break;
			}
			// Empty text is returned when CurrentFormat matches none of the three cases.
			return res;

		}


		/// <summary>
		/// Produces the same preview text as DoEvaluate, by the same steps in the same order.
		/// </summary>
		public static string DoEvaluate_new()
		{
			var res = string.Empty;
			_ = xlApp.DecimalSeparator;
			var sdate = CalcData.FinalValue(true, AgeDataItems.EnumFormats.YMD, CalcData.StartDate, true);
			var stime = CalcData.FinalValue(true, AgeDataItems.EnumFormats.HMS, CalcData.StartDate, true);
			var yvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.Y, CalcData.Years, false);
			var mvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.M, CalcData.Months, false);
			var wvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.W, CalcData.Weeks, false);
			var dvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.D, CalcData.Days, false);
			var hvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.Hour, CalcData.Hours, false);
			var minvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.Min, CalcData.Minutes, false);
			var secvalue = CalcData.FinalValue(true, AgeDataItems.EnumFormats.Sec, CalcData.Seconds, false);
			switch (xutMainForm.CurrentFormat)
			{
				case xutMainForm.DateTimeFormat.Date:
					// Same branch rule as DoEvaluate: EDATE is used only when years, weeks and
					// days are all zero.
					if ((yvalue != "0") || (wvalue != "0") || (dvalue != "0"))
					{
						var yres = Tools.Evaluate(string.Format(year, sdate));
						yres = Tools.Evaluate(string.Format(finalYearMonth, yres, yvalue));
						var mres = Tools.Evaluate(string.Format(month, sdate));
						mres = Tools.Evaluate(string.Format(finalYearMonth, mres, mvalue));
						var dres = Tools.Evaluate(string.Format(day, sdate));
						if (wvalue != "0")
						{
							var wres = Tools.Evaluate(string.Format(week, wvalue));
							dres = Tools.Evaluate(string.Format(finalDayWithWeek, dres, dvalue, wres));
						}
						else
						{
							dres = Tools.Evaluate(string.Format(finalDayWithoutWeek, dres, dvalue));
						}
						res = string.Format("=DATE({0},{1},{2})", yres, mres, dres);
					}
					else
					{
						res = string.Format("=EDATE({0},{1}{2})", sdate, CalcData.Sign, mvalue);
					}
					break;
				case xutMainForm.DateTimeFormat.Time:
					var hres = Tools.Evaluate(string.Format(hour, stime));
					// The comma-to-point replacement again keeps evaluated fractions valid inside
					// formula text.
					var hrest = Tools.Evaluate(string.Format(finalHour, hres, hvalue)).Replace(",", ".");
					res = string.Format("={0}", hrest);
					var minres = Tools.Evaluate(string.Format(minute, stime));
					var minrest = Tools.Evaluate(string.Format(finalMinute, minres, minvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", minrest));
					var secres = Tools.Evaluate(string.Format(second, stime));
					var secrest = Tools.Evaluate(string.Format(finalSecond, secres, secvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", secrest));
					break;
				case xutMainForm.DateTimeFormat.DateTime:
					if ((yvalue != "0") || (wvalue != "0") || (dvalue != "0"))
					{
						var yres = Tools.Evaluate(string.Format(year, sdate));
						yres = Tools.Evaluate(string.Format(finalYearMonth, yres, yvalue));
						var mres = Tools.Evaluate(string.Format(month, sdate));
						mres = Tools.Evaluate(string.Format(finalYearMonth, mres, mvalue));
						var dres = Tools.Evaluate(string.Format(day, sdate));
						if (wvalue != "0")
						{
							var wres = Tools.Evaluate(string.Format(week, wvalue));
							dres = Tools.Evaluate(string.Format(finalDayWithWeek, dres, dvalue, wres));
						}
						else
						{
							dres = Tools.Evaluate(string.Format(finalDayWithoutWeek, dres, dvalue));
						}
						res = string.Format("=DATE({0},{1},{2})", yres, mres, dres);
					}
					else
					{
						res = string.Format("=EDATE({0},{1}{2})", sdate, CalcData.Sign, mvalue);
					}
					hres = Tools.Evaluate(string.Format(hour, stime));
					hrest = Tools.Evaluate(string.Format(finalHour, hres, hvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", hrest));
					minres = Tools.Evaluate(string.Format(minute, stime));
					minrest = Tools.Evaluate(string.Format(finalMinute, minres, minvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", minrest));
					secres = Tools.Evaluate(string.Format(second, stime));
					secrest = Tools.Evaluate(string.Format(finalSecond, secres, secvalue)).Replace(",", ".");
					res = string.Format("{0}{1}", res, string.Format("+{0}", secrest));
					break;
			}
			return res;

		}

	}
}
