/*
 * Extracts the first fragment between a begin and an end marker from a cell's text, either as a
 * computed string or as an Excel formula that reads the cell one column to the left. Both paths
 * use the three constructor settings. Hidden rows give null when the base class's visible-only
 * switch is on. GetDestinationNumberFormat picks the cell format for whichever output is written.
 */
using System;
namespace ObroVik.AddIns.xlDataManager
{
	[global::System.Runtime.InteropServices.ComVisible(false)]
	internal class ExtractFirstTextBetweenDelimitersAlgoritm : AlgoritmBase
	{
		public ExtractFirstTextBetweenDelimitersAlgoritm(string delimiterBegin, string delimiterEnd, bool deleteDelimiters)
		{
			this._delimiterBegin = delimiterBegin;
			this._delimiterEnd = delimiterEnd;
			this._deleteDelimiters = deleteDelimiters;
		}

		/// <summary>
		/// Null input and empty delimiters are checked before visibility, so they give an empty
		/// string even for a hidden row; hidden rows with data give null.
		/// </summary>
		public override object ProcessToValue(object value, bool visible)
		{
			if (value == null)
			{
				return string.Empty;
			}
			if (string.IsNullOrEmpty(this._delimiterBegin) || string.IsNullOrEmpty(this._delimiterEnd))
			{
				return string.Empty;
			}
			if (base.ProcessOnlyVisibleRows && !visible)
			{
				return null;
			}
			string text = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}
			// Finds the first opening marker, then the first closing marker after it.
			int beginIndex = text.IndexOf(this._delimiterBegin, 0);
			if (beginIndex < 0)
			{
				return string.Empty;
			}
			int endIndex = text.IndexOf(this._delimiterEnd, beginIndex + this._delimiterBegin.Length);
			if (endIndex < 0)
			{
				return string.Empty;
			}
			// Steps back to the begin marker nearest the end marker, so the innermost opening
			// wins: for "a[b[c]d" with "[" and "]", the forward searches find "[" at 1 and "]" at
			// 5, and this moves the start to 3.
			beginIndex = text.LastIndexOf(this._delimiterBegin, endIndex - 1);
			if (beginIndex < 0)
			{
				return string.Empty;
			}
			int contentStart = beginIndex + this._delimiterBegin.Length;
			// Continuing that example, removing delimiters returns "c" and keeping them returns
			// "[c]".
			if (this._deleteDelimiters)
			{
				return text.Substring(contentStart, endIndex - contentStart);
			}
			return text.Substring(beginIndex, endIndex + this._delimiterEnd.Length - beginIndex);
		}

		/// <summary>
		/// Both delimiters go inside quoted literals. LOOKUP over FIND with ROW(INDIRECT) finds the
		/// last begin marker before the end marker, as the value path does, and IFERROR turns a
		/// missing marker into an empty string.
		/// </summary>
		public override object ProcessToFormula(object value, bool visible)
		{
			if (base.ProcessOnlyVisibleRows && !visible)
			{
				return null;
			}
			if (this._deleteDelimiters)
			{
				return string.Format("=IFERROR(IF(FIND(\"{0}\", RC[-1]) < FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")), RIGHT(LEFT(RC[-1], FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")) - 1), LEN(LEFT(RC[-1], FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")) - 1)) - LOOKUP(FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1])), FIND(\"{0}\", LEFT(RC[-1], FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")) - LEN(\"{1}\")), ROW(INDIRECT(\"1:\"&FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1])))))) - 1), \"\"), \"\")", this._delimiterBegin, this._delimiterEnd);
			}
			return string.Format("=IFERROR(IF(FIND(\"{0}\", RC[-1]) < FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")), RIGHT(LEFT(RC[-1], FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")) + LEN(\"{1}\") - 1), LEN(LEFT(RC[-1], FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\")) + LEN(\"{1}\") - 1)) - LOOKUP(FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1])), FIND(\"{0}\", LEFT(RC[-1], FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1]) + LEN(\"{0}\"))), ROW(INDIRECT(\"1:\"&FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1])))))) + (LEN(\"{0}\") - 1)), \"\"), \"\")", this._delimiterBegin, this._delimiterEnd);
		}

		public override string GetDestinationNumberFormat(bool isFormula)
		{
			// Values use the text format so Excel keeps them as text; formulas need the general
			// format to be calculated rather than shown as text.
			if (!isFormula)
			{
				return AlgoritmBase.TextNumberFormat;
			}
			return AlgoritmBase.GeneralNumberFormat;
		}

		private string _delimiterBegin = string.Empty;

		private string _delimiterEnd = string.Empty;

		private bool _deleteDelimiters = true;
	}
}
