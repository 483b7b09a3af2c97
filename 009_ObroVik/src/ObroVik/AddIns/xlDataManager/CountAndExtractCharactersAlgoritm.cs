using System;
using System.Linq;
using System.Text.RegularExpressions;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlDataManager
{
	/// <summary>The number of characters of the value; formula LEN.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class CountCharactersAlgoritm : AlgoritmBase
	{
		public override object ProcessToValue(object value, bool visible)
		{
			if (ProcessOnlyVisibleRows && !visible)
				return null;
			// An empty cell (null) counts as 0 characters.
			return value == null ? 0 : adxExcelUtils.Application.ConvertToString(value).Length;
		}

		public override object ProcessToFormula(object value, bool visible)
		{
			// RC[-1] is the cell one column to the left, so the result must sit right next to its
			// source.
			return ProcessOnlyVisibleRows && !visible ? null : "=LEN(RC[-1])";
		}

		public override string GetDestinationNumberFormat(bool isFormula) { return GeneralNumberFormat; }
	}

	/// <summary>How many times the given characters occur in the value, each one counted.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class CountFollowingCharacters : AlgoritmBase
	{
		private readonly string _characters;
		private readonly bool _caseSensitive;

		public CountFollowingCharacters(string characters, bool caseSensitive)
		{
			_characters = characters ?? string.Empty;
			_caseSensitive = caseSensitive;
		}

		public override object ProcessToValue(object value, bool visible)
		{
			if (ProcessOnlyVisibleRows && !visible)
				return null;
			if (value == null)
				return 0;
			string text = adxExcelUtils.Application.ConvertToString(value);
			string chars = _characters;
			if (!_caseSensitive)
			{
				// Both sides are uppercased in the current culture, so "a" and "A" match each
				// other.
				text = text.ToUpper();
				chars = chars.ToUpper();
			}
			// Each character of the value counts once, however often it appears in _characters.
			// With the characters "aa", "banana" gives 3.
			return text.Count(c => chars.IndexOf(c) >= 0);
		}

		public override object ProcessToFormula(object value, bool visible)
		{
			if (ProcessOnlyVisibleRows && !visible)
				return null;
			// Distinct is needed here: SUMPRODUCT over the array constant would count a repeated
			// character twice. A quote is doubled to be valid inside an Excel string, so the
			// characters a and " give {"a",""""}.
			string list = string.Join(",", _characters.Distinct().Select(c => "\"" + (c == '"' ? "\"\"" : c.ToString()) + "\""));
			string source = _caseSensitive ? "RC[-1]" : "UPPER(RC[-1])";
			if (!_caseSensitive)
				list = list.ToUpper();
			// The doubled braces produce literal braces. For the characters "ab" the result is
			// =SUMPRODUCT(LEN(RC[-1])-LEN(SUBSTITUTE(RC[-1],{"a","b"},""))).
			return string.Format("=SUMPRODUCT(LEN({0})-LEN(SUBSTITUTE({0},{{{1}}},\"\")))", source, list);
		}

		public override string GetDestinationNumberFormat(bool isFormula) { return GeneralNumberFormat; }
	}

	/// <summary>The number of words (runs of non-space characters) of the value.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class CountWordsAlgoritm : AlgoritmBase
	{
		public override object ProcessToValue(object value, bool visible)
		{
			if (ProcessOnlyVisibleRows && !visible)
				return null;
			// \S+ splits on any whitespace. The formula counts only spaces, after TRIM has reduced
			// each run of spaces to one.
			return value == null ? 0 : Regex.Matches(adxExcelUtils.Application.ConvertToString(value), @"\S+").Count;
		}

		public override object ProcessToFormula(object value, bool visible)
		{
			return ProcessOnlyVisibleRows && !visible ? null : "=IF(LEN(TRIM(RC[-1]))=0,0,LEN(TRIM(RC[-1]))-LEN(SUBSTITUTE(TRIM(RC[-1]),\" \",\"\"))+1)";
		}

		public override string GetDestinationNumberFormat(bool isFormula) { return GeneralNumberFormat; }
	}

	/// <summary>The first (or, with fromEnd, the last) count characters of the value; formula LEFT/RIGHT.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class ExtractFirstCharactersAlgoritm : AlgoritmBase
	{
		private readonly int _count;
		private readonly bool _fromEnd;

		public ExtractFirstCharactersAlgoritm(int count) : this(count, false) { }

		protected ExtractFirstCharactersAlgoritm(int count, bool fromEnd)
		{
			// A negative count is treated as 0, which gives empty results and LEFT(...,0).
			_count = Math.Max(count, 0);
			_fromEnd = fromEnd;
		}

		public override object ProcessToValue(object value, bool visible)
		{
			// This check comes before the visibility check, so a hidden empty cell gives "" rather
			// than null.
			if (value == null)
				return string.Empty;
			if (ProcessOnlyVisibleRows && !visible)
				return null;
			string str = adxExcelUtils.Application.ConvertToString(value);
			// The count is capped at the length of the value: 5 characters from "abc" gives "abc".
			int n = Math.Min(_count, str.Length);
			return _fromEnd ? str.Substring(str.Length - n) : str.Substring(0, n);
		}

		public override object ProcessToFormula(object value, bool visible)
		{
			return ProcessOnlyVisibleRows && !visible ? null : string.Format("={0}(RC[-1],{1})", _fromEnd ? "RIGHT" : "LEFT", _count);
		}

		/// <summary>
		/// Extracted values get the text format so results like "007" keep their leading zeros.
		/// Formulas get General so they are calculated.
		/// </summary>
		public override string GetDestinationNumberFormat(bool isFormula) { return isFormula ? GeneralNumberFormat : TextNumberFormat; }
	}

	/// <summary>
	/// The same extraction, taken from the end of the value (RIGHT).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class ExtractLastCharactersAlgoritm : ExtractFirstCharactersAlgoritm
	{
		public ExtractLastCharactersAlgoritm(int count) : base(count, true) { }
	}
}
