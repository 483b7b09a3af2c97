/*
 * Holds the shared static state of a date and time calculation: the workbook and sheet it ran in,
 * the start and end values, the amounts to shift by, the sign and the result. It turns this state
 * into worksheet formula text. Init must run first, since every CellData property starts as null;
 * Set then replaces single inputs by kind. FinalValue and the lower-case helpers turn one CellData
 * into a fragment, either a cell address, a literal or a wrapped date or time value. Formula
 * assembles those fragments, and IsInCorrect tells whether the inputs can be used.
 */
using System;
namespace ObroVik.AddIns.xlDateTimeCalculator
{
	/// <summary>
	/// Параметры расчётов дат и времени
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class CalcData
	{
		/// <summary>
		/// Имя книги, в которой производили расчёты дат и времени
		/// </summary>
		public static string BookName { get; set; }
		/// <summary>
		/// Имя листа, в котором производили расчёты дат и времени
		/// </summary>
		public static string SheetName { get; set; }
		/// <summary>
		/// Начальная дата и время
		/// </summary>
		public static CellData StartDate { get; set; }
		/// <summary>
		/// Конечная дата и время
		/// </summary>
		public static CellData EndDate { get; set; }
		/// <summary>
		/// Количество лет для расчёта
		/// </summary>
		public static CellData Years { get; set; }
		/// <summary>
		/// Количество месяцев для расчёта
		/// </summary>
		public static CellData Months { get; set; }
		/// <summary>
		/// Количество недель для расчёта
		/// </summary>
		public static CellData Weeks { get; set; }
		/// <summary>
		/// Количество дней для расчёта
		/// </summary>
		public static CellData Days { get; set; }
		/// <summary>
		/// Количество часов для расчёта
		/// </summary>
		public static CellData Hours { get; set; }
		/// <summary>
		/// Количество минут для расчёта
		/// </summary>
		public static CellData Minutes { get; set; }
		/// <summary>
		/// Количество секунд для расчёта
		/// </summary>
		public static CellData Seconds { get; set; }

		public static bool UseLambdas { get; set; }

		/// <summary>
		/// When true, start values are used as entered rather than converted from the local date
		/// form.
		/// </summary>
		public static bool Final { get; set; }

		/// <summary>
		/// True when the start value or any amount fails Tools.IsIncorrect, or when no start value
		/// was given (Value is -1); EndDate is not checked, and assignments are ignored.
		/// </summary>
		public static bool IsInCorrect
		{
			get
			{
				if (Tools.IsIncorrect(StartDate))
					return true;
				if (StartDate.Value == "-1")
					return true;
				if (Tools.IsIncorrect(Years))
					return true;
				if (Tools.IsIncorrect(Months))
					return true;
				if (Tools.IsIncorrect(Weeks))
					return true;
				if (Tools.IsIncorrect(Days))
					return true;
				if (Tools.IsIncorrect(Hours))
					return true;
				if (Tools.IsIncorrect(Minutes))
					return true;
				if (Tools.IsIncorrect(Seconds))
					return true;
				return false;
			}
			set
			{ }
		}
		/// <summary>
		/// Формат даты
		/// </summary>
		public static string DateFormat { get; set; }
		/// <summary>
		/// Формат начальной даты
		/// </summary>
		public static string StartDateFormat { get; set; }
		/// <summary>
		/// Знак операции для расчётов
		/// </summary>
		public static string Sign { get; set; }
		/// <summary>
		/// Результат расчётов
		/// </summary>
		public static string Result { get; set; }

		/// <summary>
		/// A range input becomes a bare address when it sits in the same workbook and sheet as the
		/// calculation, and the full address otherwise. An empty value gives 0, a value
		/// Tools.IsFunction accepts drops its first character, the minimum local date gives 0, and
		/// anything else is wrapped in double quotes.
		/// </summary>
		internal static string finalDate(CellData data)
		{
			if (data.IsRange)
			{
				var arr = string.Empty;
				if ((data.Data.WorkbookName == BookName) && (data.Data.SheetName == SheetName))
					arr = data.Data.Adress;
				else
					arr = data.Data.FullAdress;
				return arr;
			}
			if (data.Value == "-1")
				return "0";
			if (Tools.IsFunction(data.Value))
				return data.Value.Substring(1);
			var str = string.Empty;
			if (data.Value == Tools.excelMinLocalDate)
				str = "0";
			else
				str = string.Format("\"{0}\"", data.Value);

			return str;
		}

		/// <summary>
		/// Same rules as finalDate, except that a literal is wrapped as TIMEVALUE("...") instead of
		/// being quoted.
		/// </summary>
		internal static string finalTime(CellData data)
		{
			if (data.IsRange)
			{
				var arr = string.Empty;
				if ((data.Data.WorkbookName == BookName) && (data.Data.SheetName == SheetName))
					arr = data.Data.Adress;
				else
					arr = data.Data.FullAdress;
				return arr;
			}
			if (data.Value == "-1")
				return "0";
			if (Tools.IsFunction(data.Value))
				return data.Value.Substring(1);
			var str = string.Empty;
			if (data.Value == Tools.excelMinLocalDate)
				str = "0";
			else
				str = string.Format("TIMEVALUE(\"{0}\")", data.Value);

			return str;
		}

		/// <summary>
		/// Same range, empty and function rules as finalDate, but a literal is returned unchanged,
		/// without the minimum-date check.
		/// </summary>
		internal static string finalValue(CellData data)
		{
			if (data.IsRange)
			{
				var arr = string.Empty;
				if ((data.Data.WorkbookName == BookName) && (data.Data.SheetName == SheetName))
					arr = data.Data.Adress;
				else
					arr = data.Data.FullAdress;
				return arr;
			}
			if (data.Value == "-1")
				return "0";
			if (Tools.IsFunction(data.Value))
				return data.Value.Substring(1);
			return data.Value;
		}
		/// <summary>
		/// Replaces every input with an empty CellData, whose Value is -1, so all amounts read as 0
		/// until Set fills them; StartDateFormat, BookName and SheetName keep their previous
		/// values.
		/// </summary>
		public static void Init()
		{
			StartDate = new CellData();
			EndDate = new CellData();
			Years = new CellData();
			Months = new CellData();
			Weeks = new CellData();
			Days = new CellData();
			Hours = new CellData();
			Minutes = new CellData();
			Seconds = new CellData();
			DateFormat = string.Empty;
			Sign = string.Empty;
			Result = string.Empty;
		}

		public static void Set(ValueDataType dataType, CellData data)
		{
			// Date1, Range and DateOfBirth all feed the start value; kinds not listed leave the
			// state unchanged.
			switch (dataType)
			{
				case ValueDataType.Date1:
				case ValueDataType.Range:
					StartDate = data;
					break;
				case ValueDataType.Date2:
					EndDate = data;
					break;
				case ValueDataType.Years:
					Years = data;
					break;
				case ValueDataType.Months:
					Months = data;
					break;
				case ValueDataType.Weeks:
					Weeks = data;
					break;
				case ValueDataType.Days:
					Days = data;
					break;
				case ValueDataType.Hours:
					Hours = data;
					break;
				case ValueDataType.Minutes:
					Minutes = data;
					break;
				case ValueDataType.Seconds:
					Seconds = data;
					break;
				case ValueDataType.DateOfBirth:
					StartDate = data;
					break;
			}
		}

		/// <summary>
		/// Свойство, возвращающее формулу
		/// </summary>
		/// <returns>Формула для расчётов</returns>
		public static string Formula()
		{
			var result = string.Empty;
			// Amounts go through FinalValue without start-date handling, where the format argument
			// has no effect; only sdate and stime depend on their format.
			var yvalue = FinalValue(false, AgeDataItems.EnumFormats.Y, Years, false);
			var mvalue = FinalValue(false, AgeDataItems.EnumFormats.M, Months, false);
			var wvalue = FinalValue(false, AgeDataItems.EnumFormats.W, Weeks, false);
			var dvalue = FinalValue(false, AgeDataItems.EnumFormats.D, Days, false);
			var hvalue = FinalValue(false, AgeDataItems.EnumFormats.Hour, Hours, false);
			var minvalue = FinalValue(false, AgeDataItems.EnumFormats.M, Minutes, false);
			var secvalue = FinalValue(false, AgeDataItems.EnumFormats.Sec, Seconds, false);
			var sdate = FinalValue(false, AgeDataItems.EnumFormats.YMD, StartDate, true);
			var stime = FinalValue(false, AgeDataItems.EnumFormats.HMS, StartDate, true);
			switch (xutMainForm.CurrentFormat)
			{
				case xutMainForm.DateTimeFormat.Date:
					// EDATE is used only when months is the sole non-zero amount; otherwise DATE
					// adds each amount to its component. With sign +, years 1, months 0, days 3
					// and weeks 2, the text is =DATE(YEAR(s)+1,MONTH(s)+0,DAY(s)+3+2*7), where s
					// is the start fragment.
					if ((yvalue == "0") && (mvalue != "0") && (wvalue == "0") && (dvalue == "0"))
					{
						result = string.Format("=EDATE({0},{1}{2})", sdate, Sign, mvalue);
					}
					else
					{
						if (wvalue != "0")
							result = string.Format("=DATE(YEAR({0}){1}{2},MONTH({0}){1}{3},DAY({0}){1}{4}{1}{5}*7)", sdate, Sign, yvalue, mvalue, dvalue, wvalue);
						else
							result = string.Format("=DATE(YEAR({0}){1}{2},MONTH({0}){1}{3},DAY({0}){1}{4})", sdate, Sign, yvalue, mvalue, dvalue);
					}
					break;
				case xutMainForm.DateTimeFormat.Time:
					// Each part adds its amount to the matching component of the start time and
					// scales it to a day fraction, giving
					// =(HOUR(t)+h)/24+(MINUTE(t)+m)/1440+(SECOND(t)+s)/86400 for sign +.
					result += string.Format("=(HOUR({0}){1}{2})/24", stime, Sign, hvalue);
					result += string.Format("+(MINUTE({0}){1}{2})/1440", stime, Sign, minvalue);
					result += string.Format("+(SECOND({0}){1}{2})/86400", stime, Sign, secvalue);
					break;
				case xutMainForm.DateTimeFormat.DateTime:
					if ((yvalue == "0") && (mvalue != "0") && (wvalue == "0") && (dvalue == "0"))
					{
						result = string.Format("=EDATE({0},{1}{2})", sdate, Sign, mvalue);
					}
					else
					{
						if (wvalue != "0")
							result = string.Format("=DATE(YEAR({0}){1}{2},MONTH({0}){1}{3},DAY({0}){1}{4}{1}{5}*7)", sdate, Sign, yvalue, mvalue, dvalue, wvalue);
						else
							result = string.Format("=DATE(YEAR({0}){1}{2},MONTH({0}){1}{3},DAY({0}){1}{4})", sdate, Sign, yvalue, mvalue, dvalue);
					}
					// The time fractions are appended to the date expression, so the cell receives
					// a date serial plus a time of day.
					result += string.Format("+(HOUR({0}){1}{2})/24", stime, Sign, hvalue);
					result += string.Format("+(MINUTE({0}){1}{2})/1440", stime, Sign, minvalue);
					result += string.Format("+(SECOND({0}){1}{2})/86400", stime, Sign, secvalue);
					break;
			}
			return result;
		}

		/// <summary>
		/// Свойство возвращает формулу для расчёта
		/// </summary>
		/// <param name="format">Формат даты</param>
		/// <param name="data">Ячейка с параметрами</param>
		/// <param name="preview">Признак для предпросмотра или результата</param>
		/// <returns>Строка</returns>
		public static string FinalValue(bool preview, AgeDataItems.EnumFormats format, CellData data, bool isstartdate)
		{
			var value = string.Empty;
			// A range is returned as its address before any other rule, so the sign and amount
			// apply to whatever the referenced cell holds.
			if (data.IsRange)
			{
				if ((data.Data.WorkbookName == BookName) && (data.Data.SheetName == SheetName))
				{
					value = data.Data.Adress;
				}
				else
				{
					value = data.Data.FullAdress;
				}
				return value;
			}
			value = data.Value;
			// An unset value, marked by -1, contributes 0.
			if (value == "-1")
			{
				value = "0";
				return value;
			}
			if (isstartdate)
			{
				if (Tools.IsFunction(value))
				{
					return value.Substring(1);
				}
				var ndate = string.Empty;
				// A value without a colon is taken as date-only for conversion.
				bool dateOnly = !data.Value.Contains(":");
				// In Final mode the entered value is used directly; otherwise it is converted by
				// Tools.LocalDateToExcelDate.
				ndate = Final ? data.Value : Tools.LocalDateToExcelDate(data.Value, dateOnly);
				// Both the short and the long form of the minimum local date stand for 0.
				if ((ndate == Tools.excelMinLocalDate) || (ndate == Tools.excelMinLocalDateLong))
					return "0";
				// Clock formats wrap the start value in TIMEVALUE and all others in DATEVALUE; in
				// preview mode CellData supplies the wrapped text, built from
				// Tools.LocalDateToSystem instead.
				switch (format)
				{
					case AgeDataItems.EnumFormats.Sec:
					case AgeDataItems.EnumFormats.Min:
					case AgeDataItems.EnumFormats.Hour:
					case AgeDataItems.EnumFormats.HM:
					case AgeDataItems.EnumFormats.HMS:
						if (preview)
						{
							value = data.ValueTime;
						}
						else
						{
							value = string.Format("TIMEVALUE(\"{0}\")", ndate);
						}
						break;
					default:
						if (preview)
						{
							value = data.ValueDate;
						}
						else
						{
							value = string.Format("DATEVALUE(\"{0}\")", ndate);
						}
						break;
				}
				return value;
			}
			// Amounts that Tools.IsParamFunction accepts lose their first character; other amounts
			// pass through as written.
			if (Tools.IsParamFunction(value))
			{
				return value.Substring(1);
			}
			return value;
		}

		/// <summary>
		/// Свойство возвращает формулу для расчёта
		/// </summary>
		/// <param name="data">Ячейка с параметрами</param>
		/// <returns>Строка</returns>
		public static string FinalTimeValue(CellData data, bool isstartdate = false)
		{
			// Follows the rules of FinalValue, but a start value is always wrapped in TIMEVALUE
			// and converted with Tools.LocalDateToSystem, and only the short minimum date maps to
			// 0.
			if (data.IsRange)
			{
				if ((data.Data.WorkbookName == BookName) && (data.Data.SheetName == SheetName))
				{
					return data.Data.Adress;
				}
				return data.Data.FullAdress;
			}
			var value = data.Value;
			if (value == "-1")
			{
				return "0";
			}
			if (isstartdate)
			{
				if (Tools.IsFunction(value))
					return value.Substring(1);
				var ndate = string.Empty;
				bool dateOnly = !data.Value.Contains(":");
				ndate = Final ? data.Value : Tools.LocalDateToSystem(data.Value, dateOnly);
				if (ndate == Tools.excelMinLocalDate)
					return "0";
				return string.Format("TIMEVALUE(\"{0}\")", ndate);
			}
			if (Tools.IsParamFunction(value))
				return value.Substring(1);
			return value;
		}
	}
}
