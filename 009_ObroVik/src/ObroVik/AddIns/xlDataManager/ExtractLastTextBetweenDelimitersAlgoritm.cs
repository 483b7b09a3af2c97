/*
 * Extracts the last fragment between a begin and an end marker from a cell's text, either as a
 * computed string or as an Excel formula that reads the cell one column to the left. The value
 * path and the formula path share the constructor's marker strings and delete flag. When the base
 * class's visible-only switch is on, hidden rows give null. GetDestinationNumberFormat returns
 * text format for values and general format for formulas.
 */
using System;
namespace ObroVik.AddIns.xlDataManager
{
	[global::System.Runtime.InteropServices.ComVisible(false)]
	internal class ExtractLastTextBetweenDelimitersAlgoritm : AlgoritmBase
	{
		public ExtractLastTextBetweenDelimitersAlgoritm(string delimiterBegin, string delimiterEnd, bool deleteDelimiters)
		{
			this._delimiterBegin = delimiterBegin;
			this._delimiterEnd = delimiterEnd;
			this._deleteDelimiters = deleteDelimiters;
		}

		/// <summary>
		/// Null input and empty delimiters return an empty string before visibility is checked, so
		/// only hidden rows with data give null.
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
			// Works backwards: it finds the last end marker, then the nearest begin marker before
			// it, then the first end marker after that begin. For "[a]b]" with "[" and "]", the
			// last "]" is at 4 and "[" is at 0, and the forward search finds "]" at 2, giving "a"
			// or "[a]".
			int endIndex = text.LastIndexOf(this._delimiterEnd);
			if (endIndex < 0)
			{
				return string.Empty;
			}
			// An end marker at index 0 has nothing before it, and LastIndexOf with a start of -1
			// on a non-empty string throws.
			int beginIndex = endIndex > 0 ? text.LastIndexOf(this._delimiterBegin, endIndex - 1) : -1;
			if (beginIndex < 0)
			{
				return string.Empty;
			}
			// Searching forward again pairs the begin marker with its nearest closing marker,
			// which can come before the last one.
			endIndex = text.IndexOf(this._delimiterEnd, beginIndex + this._delimiterBegin.Length);
			if (endIndex < 0)
			{
				return string.Empty;
			}
			int contentStart = beginIndex + this._delimiterBegin.Length;
			if (this._deleteDelimiters)
			{
				return text.Substring(contentStart, endIndex - contentStart);
			}
			return text.Substring(beginIndex, endIndex + this._delimiterEnd.Length - beginIndex);
		}

		public override object ProcessToFormula(object value, bool visible)
		{
			if (base.ProcessOnlyVisibleRows && !visible)
			{
				return null;
			}
			// Both formulas run FIND from every start position 1..LEN(RC[-1]) as an array and keep
			// the largest begin position that lies before the last end marker. IFERROR gives an
			// empty string when no marker is found.
			if (this._deleteDelimiters)
			{
				return string.Format("=IFERROR(IF(FIND(\"{0}\", RC[-1]) < FIND(\"{1}\", RC[-1], FIND(\"{0}\", RC[-1])), MID(RC[-1], MAX((IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0) < MAX(IFERROR(FIND(\"{1}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0))) * IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0)) + LEN(\"{0}\"), FIND(\"{1}\", RC[-1], MAX((IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0) < MAX(IFERROR(FIND(\"{1}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0))) * IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0)) + LEN(\"{0}\")) - (MAX((IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0) < MAX(IFERROR(FIND(\"{1}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0))) * IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0)) + LEN(\"{0}\"))), \"\"), \"\")", this._delimiterBegin, this._delimiterEnd);
			}
			// With delimiters kept, the result runs from that begin marker through the last end
			// marker in the cell, which LOOKUP of LEN finds over the FIND array.
			return string.Format("=IFERROR(IF(FIND(\"{0}\", RC[-1]) < FIND(\"{1}\", RC[-1]), MID(RC[-1], MAX((IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0) < MAX(IFERROR(FIND(\"{1}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0))) * IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0)), LOOKUP(LEN(RC[-1]), FIND(\"{1}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1]))))) + LEN(\"{1}\") - MAX((IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0) < MAX(IFERROR(FIND(\"{1}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0))) * IFERROR(FIND(\"{0}\", RC[-1], ROW(INDIRECT(\"1:\"&LEN(RC[-1])))), 0))), \"\"), \"\")", this._delimiterBegin, this._delimiterEnd);
		}

		public override string GetDestinationNumberFormat(bool isFormula)
		{
			if (!isFormula)
			{
				return AlgoritmBase.TextNumberFormat;
			}
			return AlgoritmBase.GeneralNumberFormat;
		}

		/// <summary>
		/// These defaults are always replaced by the constructor arguments.
		/// </summary>
		private string _delimiterBegin = string.Empty;

		private string _delimiterEnd = string.Empty;

		private bool _deleteDelimiters = true;
	}
}
