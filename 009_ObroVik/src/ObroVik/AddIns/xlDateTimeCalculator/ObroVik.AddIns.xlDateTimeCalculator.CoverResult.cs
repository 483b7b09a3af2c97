/*
 * Builds and evaluates check formulas over the two dates exposed by NegativeResult, choosing a
 * template by index from one of two lists according to NegativeResult.Mode.
 */
using System.Collections.Generic;
using System;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class CoverResult
	{
		public static string D1
		{
			get
			{
				return NegativeResult.D1;
			}
		}
		public static string D2
		{
			get
			{
				return NegativeResult.D2;
			}
		}
		public static string DateTime1
		{
			get
			{
				return NegativeResult.DateTime1;
			}
		}
		public static string DateTime2
		{
			get
			{
				return NegativeResult.DateTime2;
			}
		}
		public static int Mode
		{
			get
			{
				return NegativeResult.Mode;
			}
		}

		/// <summary>
		/// Only index 4 carries a template; indexes 0 to 3 are empty and make Formula return empty
		/// text, and any higher index throws.
		/// </summary>
		private static List<string> AgeList(bool isResult = false)
		{
			return new List<string> {
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				NegativeResult.YEAR_MONTH_DAY_AGE(isResult).Substring(2) };
		}

		/// <summary>
		/// Substring(2) drops the first two characters of each template and throws if a template is
		/// shorter than two characters; Substring(0) keeps the whole text. Empty entries make
		/// Formula return empty text.
		/// </summary>
		private static List<string> DiffList(bool isResult = false)
		{
			return new List<string> {
				string.Empty,
				NegativeResult.SECS(isResult).Substring(0),
				NegativeResult.SECS(isResult).Substring(0),
				NegativeResult.SECS(isResult).Substring(0),
				NegativeResult.SECS(isResult).Substring(0),
				NegativeResult.SECS(isResult).Substring(0),
				NegativeResult.SECS(isResult).Substring(0),
				NegativeResult.WEEK_DAY(isResult).Substring(2) ,
				string.Empty,
				NegativeResult.MONTH_WEEK_DAY(isResult).Substring(2),
				NegativeResult.MONTH_DAY(isResult).Substring(2),
				NegativeResult.MONTH_WEEK(isResult).Substring(2),
				string.Empty,
				NegativeResult.YEAR_MONTH_WEEK_DAY(isResult).Substring(2),
				NegativeResult.YEAR_WEEK_DAY(isResult).Substring(2),
				NegativeResult.YEAR_MONTH_DAY(isResult).Substring(2),
				NegativeResult.YEAR_MONTH_WEEK(isResult).Substring(2),
				NegativeResult.YEAR_DAY(isResult).Substring(2),
				NegativeResult.YEAR_WEEK(isResult).Substring(2),
				NegativeResult.YEAR_MONTH(isResult).Substring(2),
				string.Empty
			};
		}

		public static string Formula(int index, bool isResult = false)
		{
			var arg1 = (D1 == "DATEVALUE(\"" + Tools.excelMinLocalDate + "\")") ? "0" : D1;
			var arg2 = (D2 == "DATEVALUE(\"" + Tools.excelMinLocalDate + "\")") ? "0" : D2;
			// A quoted zero literal is replaced with a bare 0 so the check compares numbers.
			arg1 = (D1 == "\"0\"") ? "0" : D1;
			arg2 = (D2 == "\"0\"") ? "0" : D2;
			var step = String.Empty;
			if (Mode == 2)
				step = DiffList(isResult)[index];
			else
				step = AgeList(isResult)[index];
			// The chosen template is prefixed with OR and filled with the two arguments as {0} and
			// {1}.
			if (step.Length > 0) return String.Format("OR" + step, arg1, arg2);
			return String.Empty;
		}

		public static string Result(int index)
		{
			var formula = Formula(index, true);
			String CurrentResult = string.Empty;
			// Evaluation errors are swallowed and a #VALUE! result is also reported as empty text,
			// so callers see empty text whenever the check cannot be computed.
			try
			{ CurrentResult = Tools.Evaluate(formula); }
			catch (Exception) { }
			if (CurrentResult == "#VALUE!")
				return string.Empty;
			else 
				return CurrentResult;
		}
	}
}
