/*
 * Pairs a real separator string with the text shown for it, and offers shared instances for common
 * separators. ReplaceTextWithDelimiter turns display text typed into a value back into the real
 * separator.
 */
using System;

namespace ObroVik.TextToDatetime
{
    internal class ValueDelimiter
    {
        public static readonly ValueDelimiter DelimiterSemicolon = new ValueDelimiter(";", ";");
        public static readonly ValueDelimiter DelimiterComma = new ValueDelimiter(",", ",");
        public static readonly ValueDelimiter DelimiterDot = new ValueDelimiter(".", ".");
        /// <summary>
        /// The space and line break instances use localized display text, so their Text differs
        /// from Delimiter and ReplaceTextWithDelimiter acts on them.
        /// </summary>
        public static readonly ValueDelimiter DelimiterSpace = new ValueDelimiter(" ",
            ObroVik.AddIns.Templates.Localization.ui.SymbolSpace);
        public static readonly ValueDelimiter DelimiterLineBreak = new ValueDelimiter("\n",
            ObroVik.AddIns.Templates.Localization.ui.SymbolNewLine);

        public ValueDelimiter(string delimiter, string text)
        {
            Delimiter = delimiter;
            Text = text;
        }

        public string Text { get; set; }
        public string Delimiter { get; private set; }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Replaces all occurrences of the text in the given string with the delimiter.
        /// </summary>
        public string ReplaceTextWithDelimiter(string value)
        {
            // When Text equals Delimiter there is nothing to translate, so the input comes back
            // unchanged.
            if (Text == Delimiter)
                return value;

            string updatedValue = value;
            int idx = -1;
            string oldValue = ToString();
            do
            {
                // Each pass searches again from the start, ignoring case: with Text "x" and
                // Delimiter ";", "1X2x3" becomes "1;2;3" after two passes.
                idx = updatedValue.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);
                if (idx >= 0)
                {
                    updatedValue = updatedValue.Remove(idx,oldValue.Length);
                    updatedValue = updatedValue.Insert(idx, Delimiter);
                }
            } while (idx >= 0);

            return updatedValue;
        }
    }
}
