/*
 * Extracts parts of a cell's text: text before or after a substring, its digits, or a run of
 * characters at a position. Each algorithm turns one cell value either into a computed string
 * (ProcessToValue) or into an R1C1 worksheet formula that reads the cell one column to the left
 * (ProcessToFormula). Each one also names the number format for the destination cell. When
 * ProcessOnlyVisibleRows is set, a hidden row yields null. The before and after extractors switch
 * between TEXTBEFORE/TEXTAFTER formulas and older LEFT/RIGHT formulas with FIND/SEARCH according
 * to AlgoritmBase.NewFormulaSuport.
 */
using System;
using ObroVik.AddIns.XL;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlDataManager
{
	/// <summary>
	/// Summary description for ExtractBeforeTextAlgoritm.
	/// </summary>
	[ComVisible(false)]
	internal class ExtractBeforeTextAlgoritm : AlgoritmBase
	{
		/// <summary>
		/// Delimiter and case flag are set once in the constructor and used by both the value and
		/// formula paths.
		/// </summary>
		private string _substring = string.Empty;
		private bool _caseSensitive = true;

		public ExtractBeforeTextAlgoritm(string substring, bool caseSensitive)
		{
			_substring = substring;
			_caseSensitive = caseSensitive;
		}

		public override object ProcessToValue(object value, bool visible)
		{
			// A null value returns an empty string before the visibility check, so a null in a
			// hidden row gives an empty string rather than null.
			if (value == null)
				return string.Empty;

			if (this.ProcessOnlyVisibleRows && !visible)
				return null;

			string str = adxExcelUtils.Application.ConvertToString(value);

			if (string.IsNullOrEmpty(str))
				return string.Empty;

			// Finds only the first occurrence; the case-insensitive branch compares under the
			// current culture.
			int index = _caseSensitive ? str.IndexOf(_substring, 0) : str.IndexOf(_substring, 0, StringComparison.CurrentCultureIgnoreCase);
			// Not found (-1) and a match at position 0, which includes an empty delimiter, both
			// give an empty string. Example: "key=val" with "=" gives index 3, so the result is
			// "key".
			if (index <= 0)
				return string.Empty;

			return str.Substring(0, Math.Max(index, 0));
		}

		public override object ProcessToFormula(object value, bool visible)
		{
			if (this.ProcessOnlyVisibleRows && !visible)
				return null;

			// The same substring and case flag feed whichever formula form is selected.
			if (AlgoritmBase.NewFormulaSuport)
                return ProcessToFormulaNew(value, visible);
            else
				return ProcessToFormulaOld(value, visible);
				
        }

		public object ProcessToFormulaOld(object value, bool visible)
		{
			if (this.ProcessOnlyVisibleRows && !visible)
				return null;

			// FIND is case-sensitive and SEARCH is not; FIND or SEARCH returns a 1-based position,
			// so the -1 keeps only the characters before the match, and IFERROR blanks the cell
			// when nothing matches.
			return string.Format("=IFERROR(LEFT(RC[-1],{1}(\"{0}\",RC[-1])-1),\"\")", _substring, _caseSensitive ? "FIND" : "SEARCH");
		}

        public object ProcessToFormulaNew(object value, bool visible)
        {
            if (this.ProcessOnlyVisibleRows && !visible)
                return null;

            // Argument 1 means the first occurrence; match mode 0 is case-sensitive and 1 case-insensitive.
            return string.Format("=IFERROR(TEXTBEFORE({0},\"{1}\",1,{2}),\"\")", "RC[-1]", _substring, _caseSensitive ? 0 : 1);
        }

		/// <summary>
		/// Formulas get the general format; literal extracted values get the text format.
		/// </summary>
		public override string GetDestinationNumberFormat(bool isFormula)
		{
			if (isFormula)
				return AlgoritmBase.GeneralNumberFormat;
			else
				return AlgoritmBase.TextNumberFormat;
		}
	}

	/// <summary>
	/// Summary description for ExtractAfterTextAlgoritm.
	/// </summary>
	[ComVisible(false)]
    internal class ExtractAfterTextAlgoritm : AlgoritmBase
    {
        private string _substring = string.Empty;
        private bool _caseSensitive = true;

        public ExtractAfterTextAlgoritm(string substring, bool caseSensitive)
        {
            _substring = substring;
            _caseSensitive = caseSensitive;
        }

        public override object ProcessToValue(object value, bool visible)
        {
            if (value == null)
                return string.Empty;

            // An empty delimiter returns an empty string.
            if (string.IsNullOrEmpty(_substring))
                return string.Empty;

            if (this.ProcessOnlyVisibleRows && !visible)
                return null;

            string str = adxExcelUtils.Application.ConvertToString(value);

            if (string.IsNullOrEmpty(str))
                return string.Empty;

            int index = _caseSensitive ? str.IndexOf(_substring, 0) : str.IndexOf(_substring, 0, StringComparison.CurrentCultureIgnoreCase);
            if (index < 0)
                return string.Empty;

            // Skips past the matched delimiter to the end. Example: "abc:def" with ":" gives index
            // 3, so Substring(4, 3) is "def".
            return str.Substring(index + _substring.Length, str.Length - index - _substring.Length);
        }

        public override object ProcessToFormula(object value, bool visible)
        {
            if (this.ProcessOnlyVisibleRows && !visible)
                return null;

            if (AlgoritmBase.NewFormulaSuport) {
                return ProcessToFormulaNew(value, visible);
                }
            else
                return ProcessToFormulaOld(value, visible);
        }

        public object ProcessToFormulaOld(object value, bool visible)
        {
            if (this.ProcessOnlyVisibleRows && !visible)
                return null;

            // FIND or SEARCH gives a 1-based position p, and RIGHT takes LEN - p - LEN(delimiter)
            // + 1 characters. For "abc:def" that is 7 - 4 - 1 + 1 = 3, giving "def".
            return string.Format("=IFERROR(RIGHT({0}, LEN({1})- {5}(\"{2}\",{3}) - LEN(\"{4}\") + 1),\"\")", "RC[-1]", "RC[-1]", _substring, "RC[-1]", _substring, _caseSensitive ? "FIND" : "SEARCH");
        }
        public object ProcessToFormulaNew(object value, bool visible)
        {
            if (this.ProcessOnlyVisibleRows && !visible)
                return null;

            // The empty third argument leaves the instance at its default, the first match; then
            // come match mode (0 for case-sensitive, 1 for insensitive) and match_end 0.
            return string.Format("=IFERROR(TEXTAFTER({0},\"{1}\",,{2},0),\"\")", "RC[-1]", _substring, _caseSensitive ? 0 : 1);
        }

        public override string GetDestinationNumberFormat(bool isFormula)
        {
            if (isFormula)
                return AlgoritmBase.GeneralNumberFormat;
            else
                return AlgoritmBase.TextNumberFormat;
        }
    }

	/// <summary>
	/// Summary description for ExtractNumbersAlgoritm.
	/// </summary>
	[ComVisible(false)]
	internal class ExtractNumbersAlgoritm : AlgoritmBase
	{
		public override object ProcessToValue(object value, bool visible)
		{
			if (value == null)
				return string.Empty;

			if (this.ProcessOnlyVisibleRows && !visible)
				return null;

			string str = adxExcelUtils.Application.ConvertToString(value);
			if (string.IsNullOrEmpty(str))
				return string.Empty;

			// Collects every run of digits and joins them, dropping anything between them.
			// Example: "a12-b3.4" gives "1234".
			string[] numbers = System.Linq.Enumerable.ToArray(
								   System.Linq.Enumerable.Select(
									   System.Linq.Enumerable.Cast<System.Text.RegularExpressions.Match>(
										   System.Text.RegularExpressions.Regex.Matches(str, @"\d+")),
											   m => m.Value));
			string res = string.Empty;
			foreach (string n in numbers)
				res += n;

			// Only a minus as the very first character is kept. Example: "-5 apples 2" gives
			// "-52".
			if (str[0] == '-')
				res = "-" + res;
			return res.Trim();
		}

		public override object ProcessToFormula(object value, bool visible)
		{
			// Unlike the other formula methods, a null value yields null here.
			if (value == null)
				return null;

			if (this.ProcessOnlyVisibleRows && !visible)
				return null;
			// The MIN(FIND(...)) test returns an empty string when the cell holds no digit.
			// Otherwise the SUMPRODUCT part combines the cell's digits into one number.
			return string.Format("=IF(MIN(FIND({{0,1,2,3,4,5,6,7,8,9}},{0}&\"_0123456789\"))>LEN({0}), \"\",SUMPRODUCT(MID(0&{0},LARGE(INDEX(ISNUMBER(--MID({0},ROW(INDIRECT(\"$1:$\"&LEN({0}))),1))*ROW(INDIRECT(\"$1:$\"&LEN({0}))),0),ROW(INDIRECT(\"$1:$\"&LEN({0}))))+1,1)*10^ROW(INDIRECT(\"$1:$\"&LEN({0})))/10))", "RC[-1]");
		}

		public override string GetDestinationNumberFormat(bool isFormula)
		{
			// General format is used for both values and formulas.
			return AlgoritmBase.GeneralNumberFormat;
		}
	}

	/// <summary>
	/// Summary description for ExtractTextAtPositionAlgoritm.
	/// </summary>
	[ComVisible(false)]
	internal class ExtractTextAtPositionAlgoritm : AlgoritmBase
	{
		/// <summary>
		/// Position is 1-based, as in the MID formula; count is the maximum number of characters
		/// taken.
		/// </summary>
		private int _position;
		private int _count;

		public ExtractTextAtPositionAlgoritm(int position, int count)
		{
			_position = position;
			_count = count;
		}

		public override object ProcessToValue(object value, bool visible)
		{
			if (value == null)
				return string.Empty;

			if (this.ProcessOnlyVisibleRows && !visible)
				return null;

			string str = adxExcelUtils.Application.ConvertToString(value);
			if (string.IsNullOrEmpty(str))
				return string.Empty;

			// A position past the end or below 1 gives an empty string.
			if (_position > str.Length)
				return string.Empty;
			if (_position < 1)
				return string.Empty;

			// Count is clipped to the characters that remain. Example: "hello", position 2, count
			// 10 gives Substring(1, min(4, 10)), which is "ello".
			return str.Substring(_position - 1, System.Math.Min(str.Length - _position + 1, _count));
		}
	
		public override object ProcessToFormula(object value, bool visible)
		{
			if (this.ProcessOnlyVisibleRows && !visible)
				return null;

			// Position and count go into MID unchanged, so both paths use the same 1-based
			// numbering.
			return string.Format("=MID(RC[-1],{0},{1})", _position, _count);
		}

		public override string GetDestinationNumberFormat(bool isFormula)
		{
			if (isFormula)
				return AlgoritmBase.GeneralNumberFormat;
			else
				return AlgoritmBase.TextNumberFormat;
		}
	}

	/// <summary>
	/// Summary description for TestAlgoritm.
	/// </summary>
	[ComVisible(false)]
	internal class TestAlgoritm : AlgoritmBase
	{
		public TestAlgoritm()
		{
		}

		/// <summary>
		/// Returns fixed strings whatever the input or visibility.
		/// </summary>
		public override object ProcessToValue(object value, bool visible)
		{
			return "Test value";
		}
	
		public override object ProcessToFormula(object value, bool visible)
		{
			return "Test formula";
		}

		public override string GetDestinationNumberFormat(bool isFormula)
		{
			if (isFormula)
				return AlgoritmBase.GeneralNumberFormat;
			else
				return AlgoritmBase.TextNumberFormat;
		}
	}
}
