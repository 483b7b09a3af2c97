/*
 * Extracts the text between a first and a last delimiter from a cell value, either as a plain
 * string or as an R1C1 formula that reads the cell one column to the left. ProcessToValue searches
 * the converted string itself. ProcessToFormula uses the TEXTAFTER/TEXTBEFORE form only when
 * NewFormulaSuport is set and delimiters are excluded, and otherwise builds a MID formula from
 * FIND or SEARCH. Every path returns null for a hidden row when ProcessOnlyVisibleRows is set.
 */
using System;
using ObroVik.AddIns.Runtime;
using ObroVik.AddIns.XL;


namespace ObroVik.AddIns.xlDataManager
{
	[System.Runtime.InteropServices.ComVisible(false)]
	class ExtractTextBetweenDelimitersAlgoritm: AlgoritmBase
	{
		private string _firstDelimiter = string.Empty;
		private string _lastDelimiterd = string.Empty;
		private bool _includingDelimiters = true;
		private bool _caseSensitive = true;

		public ExtractTextBetweenDelimitersAlgoritm(string firstDelimiter, string lastDelimiterd, bool includingDelimiters, bool caseSensitive)
		{
			_firstDelimiter = firstDelimiter;
			_lastDelimiterd = lastDelimiterd;
			_includingDelimiters = includingDelimiters;
			_caseSensitive = caseSensitive;
		}

		/// <summary>
		/// Doubles each quote so a delimiter can sit inside an Excel string literal; for example
		/// a"b becomes a""b.
		/// </summary>
		private static string EscapeFormulaText(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			return text.Replace("\"", "\"\"");
		}

		public override object ProcessToValue(object value, bool visible)
		{
			if (value == null)
				return string.Empty;

			// These checks run before the visibility check, so a null value or an empty delimiter
			// gives "" even for a hidden row.
			if (string.IsNullOrEmpty(_firstDelimiter) || string.IsNullOrEmpty(_lastDelimiterd))
				return string.Empty;

			if (ProcessOnlyVisibleRows && !visible)
				return null;

			var str_value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
			if (string.IsNullOrEmpty(str_value))
				return string.Empty;

			var firstIndex = _caseSensitive ? str_value.IndexOf(_firstDelimiter, 0) : str_value.IndexOf(_firstDelimiter, 0, StringComparison.CurrentCultureIgnoreCase);
			if (firstIndex < 0)
				return string.Empty;

			// The search for the last delimiter starts after the end of the first one; for "[a]b]"
			// with "[" and "]" it finds index 2, giving "[a]" with delimiters or "a" without.
			var lastIndex = _caseSensitive ? str_value.IndexOf(_lastDelimiterd, firstIndex + _firstDelimiter.Length) : str_value.IndexOf(_lastDelimiterd, firstIndex + _firstDelimiter.Length, StringComparison.CurrentCultureIgnoreCase);
  
			if (lastIndex < 0)
				return string.Empty;

			// Can be 0
			if (firstIndex >= lastIndex)
				return string.Empty;

			// The length runs from the start of the first delimiter to the end of the last one.
			if (_includingDelimiters)
				return str_value.Substring(firstIndex, lastIndex - firstIndex + _lastDelimiterd.Length);

			return str_value.Substring(firstIndex + _firstDelimiter.Length, lastIndex - (firstIndex + _firstDelimiter.Length));
		}

		public override object ProcessToFormula(object value, bool visible)
		{
			// TEXTAFTER and TEXTBEFORE drop the delimiters they match, so the new form is used
			// only when delimiters are excluded.
			if (NewFormulaSuport && !_includingDelimiters)
				return ProcessToFormulaNew(value, visible);
			
			return ProcessToFormulaOld(value, visible);
		}

		public object ProcessToFormulaOld(object value, bool visible)
		{
		   if (ProcessOnlyVisibleRows && !visible)
					return null;

			var firstDelimiter = EscapeFormulaText(_firstDelimiter);
			var lastDelimiter = EscapeFormulaText(_lastDelimiterd);

			if (_includingDelimiters)
			{
				// FIND is case-sensitive and SEARCH is not; IFERROR turns a missing delimiter into
				// "".
				if (_caseSensitive)
					return String.Format("=IFERROR(MID(RC[-1], FIND(\"{0}\", RC[-1]), FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")) + LEN(\"{1}\") - FIND(\"{0}\", RC[-1])), \"\")", firstDelimiter, lastDelimiter);
				else
					return String.Format("=IFERROR(MID(RC[-1], SEARCH(\"{0}\", RC[-1]), SEARCH(\"{1}\", RC[-1], SEARCH(\"{0}\", RC[-1]) + LEN(\"{0}\")) + LEN(\"{1}\") - SEARCH(\"{0}\", RC[-1])), \"\")", firstDelimiter, lastDelimiter);
			}
			else
			{
				// The start skips past the first delimiter, and the length ends at the position of
				// the last one.
				if (_caseSensitive)
					return String.Format("=IFERROR(MID(RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\"), FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")) - (FIND(\"{0}\", RC[-1]) + LEN(\"{0}\"))), \"\")", firstDelimiter, lastDelimiter);
				else
					return String.Format("=IFERROR(MID(RC[-1], SEARCH(\"{0}\", RC[-1]) + LEN(\"{0}\"), SEARCH(\"{1}\", RC[-1], SEARCH(\"{0}\", RC[-1]) + LEN(\"{0}\")) - (SEARCH(\"{0}\", RC[-1]) + LEN(\"{0}\"))), \"\")", firstDelimiter, lastDelimiter);
			};
		}


		public object ProcessToFormulaNew(object value, bool visible)
		{
			if (ProcessOnlyVisibleRows && !visible)
				return null;

			// ProcessToFormula never sends this case here, so it is reached only by a direct call.
			if (_includingDelimiters)
				throw new System.Exception("Can not create formula with the TEXTAFTER, TEXTBEFORE functions when Delimeters should be in result.");     
			else
				return String.Format("=TEXTBEFORE(TEXTAFTER({0},\"{1}\",,{3},0,\"\"),\"{2}\",,{3},0,\"\")", 
							               "RC[-1]",
																 EscapeFormulaText(_firstDelimiter),
																 EscapeFormulaText(_lastDelimiterd), 
																 !_caseSensitive ? "1" : "0");
		}

		public override string GetDestinationNumberFormat(bool isFormula)
		{
			if (isFormula)
				return GeneralNumberFormat;

			return TextNumberFormat;
		}
	}
}
