/*
 * Recognises a worksheet formula that computes a date-time difference and recovers the settings
 * needed to rebuild it. LambdaDateDiffCheck reads the positional arguments of an abDateDiff call.
 * DiffCheck instead takes apart the expanded ABS-based formula: it finds the start and end
 * operands of each ABS( group and reads the options from literal fragments and localized unit
 * labels. Both paths share static state: input is rewritten as parsing proceeds, isError collects
 * failures from any step, and the public option properties are overwritten on every call. On
 * success the dates are pushed into DiffData, CalcData and AgeData, and setReturnAsParsed sets the
 * Return As checkbox.
 */
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.xlDateTimeCalculator.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
	[ComVisible(false)]
	public static class DiffTimeParse
	{
		#region Properties
		
		/// <summary>
		/// The formula being analysed. The checks strip wrappers such as INT( or the
		/// DATEVALUE/TIMEVALUE pair, then re-add a leading '=' so later steps see the inner
		/// expression.
		/// </summary>
		static string input { get; set; }
		/// <summary>
		/// Set by any step that fails or throws. It is cleared at the start of each check and
		/// tested before success is reported.
		/// </summary>
		static bool isError { get; set; }
		/// <summary>
		/// Marks the start of each difference group; getAllDDParam walks past it to extract each
		/// group's body.
		/// </summary>
		static string abs
		{
			get
			{
				return "ABS(";
			}
		}
		/// <summary>
		/// Start and end operand pairs, one per ABS( group in order of appearance; getParam reads
		/// only the first.
		/// </summary>
		static List<DifTimeParams> paramList { get; set; }

		static CellData date1 { get; set; }
		static CellData date2 { get; set; }

		public static string DiffIn { get; set; }
		public static bool AddTextLabelCheck { get; set; }
		public static bool CommonPluralLabelsCheck { get; set; }
		public static bool DoNotShowZeroCheck { get; set; }
		public static bool NegativeResultCheck { get; set; }
		public static bool ExcludeYearsCheck { get; set; }
		public static bool ExcludeMonthCheck { get; set; }
		public static bool UseLambdas { get; set; }




		/// <summary>
		/// True when the formula wrapped identical inner text in the DATEVALUE(...)+TIMEVALUE(...)
		/// pair; UseNumberCheck is true for an INT(...) wrapper.
		/// </summary>
		public static bool UseElapsedTimeCheck { get; set; }
		public static bool UseNumberCheck { get; set; }

		public static bool ReturnAsEnabled { get; set; }
		public static bool ReturnAsChecked { get; set; }
		public static string ReturnAsCaption { get; set; }
		#endregion

		#region Lambda

		/// <summary>
		/// Returns false when the call has fewer than nine arguments or when setReturnAsParsed
		/// flags an error. Otherwise the parsed dates are published, and the age end date is fixed
		/// to =TODAY().
		/// </summary>
		public static bool LambdaDateDiffCheck(string formula)
		{
			Parse.StartOperation = Parse.Operations.DifferenceTime;

			input = formula;
			isError = false;
			item.ValidateOptions.AllowDates = true;
			if (getParamLambdaDateDiff() == false)
			{
				return false;
			}

			DiffData.Date1 = date1;
			DiffData.Date2 = date2;
			CalcData.Init();
			CalcData.StartDate = date1;
			CalcData.EndDate = date2;
			AgeData.Date1 = date1;
			AgeData.Date2 = new CellData("=TODAY()");
			return true;
		}

		private static bool getParamLambdaDateDiff()
		{
			UseElapsedTimeCheck = false;
			UseNumberCheck = false;
			// Both halves must wrap the same abDateDiff argument text. If they differ, input stays
			// unchanged and neither wrapper flag is set.
			var match = Regex.Match(input, "^=DATEVALUE\\(abDateDiff\\((.*?)\\+TIMEVALUE\\(abDateDiff\\((.*?)$");
			if (match.Success)
			{
				var text1 = match.Groups[1].Value;
				var text2 = match.Groups[2].Value;
				if (text1 == text2)
				{
					input = "abDateDiff(" + text1;
					UseElapsedTimeCheck = true;
				}
			}
			else
			{
				match = Regex.Match(input, "^=INT\\((.*?)\\)$");
				if (match.Success)
				{
					input = match.Groups[1].Value;
					UseNumberCheck = true;
				}
			}
			if (input.Substring(0, 1) != "=")
			{
				input = "=" + input;
			}
			// Arguments are split only at commas outside nested parentheses and quotes; positions
			// 0 to 8 are read below, so a call with fewer arguments is refused.
			string[] prms = Tools.SplitTopLevelArgs(Regex.Match(input, "\\((.*)\\)").Groups[1].Value);
			for (int i = 0; i < prms.Length; i++)
			{
				prms[i] = prms[i].Trim();
			}
			if (prms.Length < 9)
			{
				return false;
			}
			// Quotes are stripped before comparing against the format labels. A label matches as
			// written or with its spaces removed, so a label such as "D + h + m" also matches
			// D+h+m. If nothing matches, DiffIn keeps its previous value.
			prms[0] = prms[0].Replace("\"", "");
			foreach (DiffDataItems.EnumFormats format in Enum.GetValues(typeof(DiffDataItems.EnumFormats)))
			{
				string formatText = DiffDataItems.StringEnum.GetStringValue(format);
				if (string.Compare(formatText.Trim(), prms[0]) == 0 ||
					string.Compare(formatText.Trim().Replace(" ", ""), prms[0]) == 0)
				{
					DiffIn = formatText;
					break;
				}
			}
			CellData startData;
			isValidParam(prms[1], out startData);
			date1 = startData;
			CellData endData;
			isValidParam(prms[2], out endData);
			date2 = endData;
			// Positions 3 to 8 are flags. Each is true only for the text TRUE in any letter case;
			// anything else, including 1, reads as false.
			AddTextLabelCheck = string.Compare(prms[3].ToUpper(), "TRUE", true) == 0;
			DoNotShowZeroCheck = string.Compare(prms[4].ToUpper(), "TRUE", true) == 0;
			NegativeResultCheck = string.Compare(prms[5].ToUpper(), "TRUE", true) == 0;
			CommonPluralLabelsCheck = string.Compare(prms[6].ToUpper(), "TRUE", true) == 0;
			ExcludeYearsCheck = string.Compare(prms[7].ToUpper(), "TRUE", true) == 0;
			ExcludeMonthCheck = string.Compare(prms[8].ToUpper(), "TRUE", true) == 0;
			setReturnAsParsed(Parse.StartOperation);
			UseLambdas = true;
			return !isError;
		}

		#endregion
		#region No-space

		#region Check
		/// <summary>
		/// Order matters here. checkParam unwraps input and fills paramList, getParam reads the
		/// dates from it, and the option flags are then read from fragments of the unwrapped input.
		/// An unrecognised unit layout in getDiffInState also fails the check.
		/// </summary>
		public static bool DiffCheck(string formula)
		{
			Parse.StartOperation = Parse.Operations.DifferenceTime;
			
			input = formula;
			isError = false;
			item.ValidateOptions.AllowDates = true;
			if(checkParam() == false)
			{
				return false;
			}
			if(getParam() == false)
			{
				return false;
			}
			// Options are detected from fixed fragments in the formula: =0,"", for hiding zero,
			// and ,"-","") for the negative sign.
			DoNotShowZeroCheck = input.Contains("=0,\"\",");
			NegativeResultCheck = input.Contains(",\"-\",\"\")");
			AddTextLabelCheck = getTextLabelState();
			CommonPluralLabelsCheck = getCommonPluralLabelsState();
			getDiffInState();
			if (isError)
			{
				return false;
			}
			DiffData.Date1 = date1;
			DiffData.Date2 = date2;
			CalcData.Init();
			CalcData.StartDate = date1;
			CalcData.EndDate = date2;
			AgeData.Date1 = date1;
			AgeData.Date2 = new CellData("=TODAY()");
			UseLambdas = false;
			//set Return As checkbox
			setReturnAsParsed(Parse.StartOperation);
			return true;
		}
		/// <summary>
		/// Acts only for DifferenceTime. It resets the checkbox to disabled and unchecked with the
		/// number caption, then classifies the effective format after applying the exclude options.
		/// A text format or text labels disable and uncheck it. An elapsed-time format switches the
		/// caption and stays disabled when the negative-sign or hide-zero option is on. Otherwise
		/// the checkbox is enabled, and it is checked when an INT or DATEVALUE/TIMEVALUE wrapper
		/// was found. A wrapper that disagrees with the format, or an unparsable DiffIn, sets
		/// isError.
		/// </summary>
		private static void setReturnAsParsed(Parse.Operations startOperation)
		{
			if(startOperation != Parse.Operations.DifferenceTime) { return; }
			ReturnAsEnabled = false;
			ReturnAsChecked = false;
			ReturnAsCaption = ui.frmcbReturnAsNumberText;

			bool ElapsedTimeFormat = false;
			bool TextFormat = false;
			bool NumberFormat = false;

			bool isParseError = false;
			DiffDataItems.EnumFormats format = DiffDataItems.StringEnum.GetEnumFormatFromString(DiffIn, out isParseError);
			if (isParseError)
			{
				AddinManager.Logger.AddMessage("Incorrect format in DiffTimeParse.setReturnAsParsed. startOperation=" + startOperation.ToString());
				isError = true;
				return;
			}
			DiffDataItems.EnumFormats fAct = DiffDataItems.StringEnum.GetActualFormat(format, ExcludeYearsCheck, ExcludeMonthCheck);

			TextFormat = DiffDataItems.StringEnum.IsTextFormat(fAct);
			NumberFormat = DiffDataItems.StringEnum.IsNumberFormat(fAct);
			ElapsedTimeFormat = DiffDataItems.StringEnum.IsElapsedTimeFormat(fAct);

			if (UseNumberCheck && NumberFormat == false)
			{
				AddinManager.Logger.AddMessage("Programming ERROR #1 in DiffTimeParse.setReturnAsParsed. startOperation=" + startOperation.ToString());
				isError = true;
				return;
			}
			if (UseElapsedTimeCheck && ElapsedTimeFormat == false)
			{
				AddinManager.Logger.AddMessage("Programming ERROR #2 in DiffTimeParse.setReturnAsParsed. startOperation=" + startOperation.ToString());
				isError = true;
				return;
			}

			if (TextFormat || AddTextLabelCheck)
			{
				TextFormat = true;
			}
			else { TextFormat = false; }
			//caption
			if (ElapsedTimeFormat)
			{
				ReturnAsCaption = ui.frmcbReturnAsElapsedTimeText;
			}
			else
			{
				ReturnAsCaption = ui.frmcbReturnAsNumberText;
			}

			//enabled
			if (TextFormat)
			{
				ReturnAsEnabled = false;
			}
			else
			{
				if(ElapsedTimeFormat)
				{
					if (NegativeResultCheck || DoNotShowZeroCheck)
					{
						ReturnAsEnabled = false;
						return;
					}
				}
				ReturnAsEnabled = true;
			}
			//checked
			if(TextFormat)
			{
				ReturnAsChecked = false;
				return;
			}
			if(UseNumberCheck == true)
			{
				ReturnAsChecked = true;
			}
			if (UseElapsedTimeCheck == true)
			{
				ReturnAsChecked = true;
			}
		}
		#endregion
		/// <summary>
		/// Unwraps the TEXT(...) form the same way getParamLambdaDateDiff unwraps abDateDiff. It
		/// then splits input into ABS groups and each group into operands, returning false if
		/// either step fails.
		/// </summary>
		private static bool checkParam()
		{
			UseElapsedTimeCheck = false;
			UseNumberCheck = false;
			//test UseElapsedTimeCheck 
			var match = Regex.Match(input, "^=DATEVALUE\\(TEXT\\((.*?)\\+TIMEVALUE\\(TEXT\\((.*?)$");
			if (match.Success)
			{
				var text1 = match.Groups[1].Value;
				var text2 = match.Groups[2].Value;
				if (text1 == text2)
				{
					input = "TEXT(" + text1;
					UseElapsedTimeCheck = true;
				}
			}
			else
			{
				match = Regex.Match(input, "^=INT\\((.*?)\\)$");
				if (match.Success)
				{
					input = match.Groups[1].Value;
					UseNumberCheck = true;
				}
			}
			if (input.Substring(0, 1) != "=")
			{
				input = "=" + input;
			}
			List<string> prms = new List<string>();
			prms = getAllDDParam();
			if(isError) { return false; }
			paramList = convertDDParam(prms);
			if (isError) { return false; }
			return checkDDParams(paramList);
		}
		#region All prms
		/// <summary>
		/// For each occurrence, scans from just after ABS( until the parentheses balance and
		/// collects the text in between. Parentheses inside single quotes are ignored, as in quoted
		/// sheet names. Example: ABS(B1-A1) adds B1-A1. An index overrun becomes isError, and the
		/// groups found so far are kept.
		/// </summary>
		private static List<string> getAllDDParam()
		{
			List<string> prms = new List<string>();
			try
			{
				var countDD = Regex.Matches(input, abs.Replace("(", ""), RegexOptions.None).Count;
				var lengthOf = abs.Length;
				int start = 0, stop = 0;
				int open = 0, close = 0;
				int quot = 0;
				for (int i = 0; i < countDD; i++)
				{
					open = 1; close = 0;
					start = input.IndexOf(abs, start);
					stop = start = start + lengthOf;
					do
					{
						if (quot == 0 && input[stop] == '\'') { ++quot; }
						else if (quot == 1 && input[stop] == '\'') { --quot; }
						if (quot == 0)
						{
							if (input[stop] == ')') { ++close; }
							if (input[stop] == '(') { ++open; }
						}
						++stop;
					}
					while (open != close);
					prms.Add(input.Substring(start, stop - start - 1));
					start = stop;
				}

			}
			catch (Exception) { isError = true; }
			return prms;
		}
		private static List<DifTimeParams> convertDDParam(List<string> prms)
		{
			List<DifTimeParams> p = new List<DifTimeParams>();
			try
			{
				foreach (var param in prms)
				{
					p.Add(str2DDP(param));

				}

			}
			catch { isError = true; }
			return p;
		}
		/// <summary>
		/// Cuts the group at a minus sign that is outside single quotes with its parentheses
		/// balanced since the last cut; the final character closes the second operand. Example:
		/// (B1)-(A1) gives (B1) and (A1). A third cut overflows the two-slot array and is caught as
		/// isError. With a single cut, the end operand stays null.
		/// </summary>
		private static DifTimeParams str2DDP(string str)
		{
			string[] prms = new string[2];
			int pointer = 0;
			string result = string.Empty;
			try
			{
				int prmCount = 0;
				int all = str.Length;
				int open = 0, close = 0, quot = 0;
				for (int i = 0; i < all; i++)
				{
					if (quot == 0 && str[i] == '\'') { ++quot; }
					else if (quot == 1 && str[i] == '\'') { --quot; }
					if (quot == 0)
					{
						if (str[i] == ')') { ++close; }
						if (str[i] == '(') { ++open; }
					}
					if (quot == 0)
					{
						if ((str[i] == '-')
							|| i == all - 1)
						{
							if (open == close)
							{
								if (i < all - 1)
									prms[prmCount++] = str.Substring(pointer, i - pointer);
								else prms[prmCount++] = str.Substring(pointer, all - pointer);
								pointer = i + 1;
								open = close = 0;
							}
						}
					}
				}
				result = str.Substring(pointer);
			}
			catch { isError = true; }
			return new DifTimeParams(prms[0], prms[1]);
		}
		private static bool checkDDParams(List<DifTimeParams> prms)
		{
			return true;
		}
		#endregion
		#region
		/// <summary>
		/// Only the first group's operands become date1 and date2. Fails when either operand is
		/// ParamType.None, or when paramList is empty (caught as isError).
		/// </summary>
		private static bool getParam()
		{
			try
			{
				var param1 = paramList[0].StartDate;
                CellData cellData;
                ParamType prm1 = isValidParam(param1, out cellData);
                date1 = cellData;
				var param2 = paramList[0].EndDate;
                CellData cellData2;
                ParamType prm2 = isValidParam(param2, out cellData2);
                date2 = cellData2;
				return prm1 != ParamType.None && prm2 != ParamType.None;
			}
			catch { isError = true; return false; }
		}
		#endregion
		/// <summary>
		/// Tries each form in turn: a function (tested with a leading '='), a cell range read
		/// through item, then DATEVALUE( or TIMEVALUE( text. For the last form, an outer (...))
		/// wrapper is removed first, and the first parenthesised content minus its quotes becomes
		/// the value; DATEVALUE("x") yields x. Anything else returns None with a default CellData.
		/// </summary>
		private static ParamType isValidParam(string param, out CellData data)
		{
			string prm;
			CellData A = new CellData();
			if (Tools.IsFunction("=" + param))
            {
                data = new CellData("=" + param);
                return ParamType.Function;
            }
			string rangeData = string.Empty;
			if (Tools.IsRange(param, out rangeData))
            {
                data = new CellData(true, param, Tools.ValueByRange(item, rangeData), Tools.GetAdresDataFromRange(rangeData));
                return ParamType.Range;
            }
			if(param[0] == '(' && param.IndexOf("))") == param.Length - 2)
			{
				prm = param.Substring(1, param.Length - 2);
			}
			else
			{
				prm = param;
			}
			if(prm.Contains("DATEVALUE("))
			{
				Regex regex = new Regex(@"\((?<val>.*?)\)", RegexOptions.Compiled | RegexOptions.Singleline);
				var match = regex.Matches(prm);
				string result = match[0].Groups["val"].Value;
				data = new CellData(result.Substring(1, result.Length-2));
                return ParamType.DateValue;
			}
			if (prm.Contains("TIMEVALUE("))
			{
				Regex regex = new Regex(@"\((?<val>.*?)\)", RegexOptions.Compiled | RegexOptions.Singleline);
				var match = regex.Matches(prm);
				string result = match[0].Groups["val"].Value;
				data = new CellData(result.Substring(1, result.Length - 2));
                return ParamType.DateValue;
			}
			data = A;
			return ParamType.None;
		}

		private static void getDiffInState()
		{
			//d,h,m,s / m,h / d,h,m / h
			try
			{
				getStateWithDaysAndTime();
			}
			catch { isError = true; }
		}
		/// <summary>
		/// Does nothing unless input contains ABS(, in which case DiffIn is left as it was. The
		/// layout is chosen by the number of "00" literals or by localized unit labels, checked
		/// from seconds down to hours. Three literals or a seconds label gives D + h + m + s, or h
		/// + m + s when *24 folds days into hours. In the minute levels, *60 reduces the result to
		/// m. If no level matches, isError is set.
		/// </summary>
		private static void getStateWithDaysAndTime()
		{
			if(input.Contains("ABS("))
			{
				if(Regex.Matches(input, "\"00\"").Count == 3 ||
					input.Contains(ui.dateDiffParamSecondOne) ||
					input.Contains(ui.dateDiffParamSecondMany) ||
					input.Contains(ui.dateDiffParamSecondOnePlural))
				{
					if (input.Contains("*24"))
					{
						DiffIn = "h + m + s";
						return;
					}
					DiffIn = "D + h + m + s";
					return;
				}
				if (Regex.Matches(input, "\"00\"").Count == 2 ||
					input.Contains(ui.dateDiffParamMinuteOne) ||
					input.Contains(ui.dateDiffParamMinuteMany) ||
					input.Contains(ui.dateDiffParamMinuteOnePlural))
				{
					if(input.Contains("*60"))
					{
						DiffIn = "m";
						return;
					}
					if (input.Contains("*24"))
					{
						DiffIn = "h + m";
						return;
					}
					DiffIn = "D + h + m";
					return;
				}
				if(Regex.Matches(input, "\"00\"").Count == 1 ||
					input.Contains(ui.dateDiffParamMinuteOne) ||
					input.Contains(ui.dateDiffParamMinuteMany) ||
					input.Contains(ui.dateDiffParamMinuteOnePlural))
				{
					if (input.Contains("*60"))
					{
						DiffIn = "m";
						return;
					}
					DiffIn = "h";
					return;
				}
				if (input.Contains(ui.dateDiffParamHourOne) ||
					input.Contains(ui.dateDiffParamHourMany) ||
					input.Contains(ui.dateDiffParamHourOnePlural))
				{
					DiffIn = "h";
					return;
				}
				isError = true;
				return;
			}
		}
		/// <summary>
		/// True when any localized day, hour, minute or second label appears, in its One, Many or
		/// OnePlural form.
		/// </summary>
		private static bool getTextLabelState()
		{
			return input.Contains(ui.dateDiffParamDayOne) ||
				input.Contains(ui.dateDiffParamHourOne) ||
				input.Contains(ui.dateDiffParamMinuteOne) ||
				input.Contains(ui.dateDiffParamSecondOne) ||
				input.Contains(ui.dateDiffParamDayMany) ||
				input.Contains(ui.dateDiffParamHourMany) ||
				input.Contains(ui.dateDiffParamMinuteMany) ||
				input.Contains(ui.dateDiffParamSecondMany) ||
				input.Contains(ui.dateDiffParamDayOnePlural) ||
				input.Contains(ui.dateDiffParamHourOnePlural) ||
				input.Contains(ui.dateDiffParamMinuteOnePlural) ||
				input.Contains(ui.dateDiffParamSecondOnePlural);
		}

		private static bool getCommonPluralLabelsState()
		{
			return input.Contains("(s)");
		}

		#endregion
		#region item go

		/// <summary>
		/// A shared controller item: both checks allow dates on it first, and isValidParam reads
		/// range values through it.
		/// </summary>
		private static SelectRangeControllerItem item = new SelectRangeControllerItem();

		#endregion
	}
}
