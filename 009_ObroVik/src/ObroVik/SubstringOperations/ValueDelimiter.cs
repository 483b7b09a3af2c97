/*
 * Pairs a delimiter string with the text shown for it in the UI, with fixed instances for none,
 * semicolon, comma, dot, space and line break. ReplaceDisplayNameWithDelimiter turns user text
 * containing display names back into the real delimiter characters.
 */
using System;

namespace ObroVik.SubstringOperations {
    internal class ValueDelimiter {
        public static readonly ValueDelimiter DelimiterNoDelimiter = new ValueDelimiter("", ObroVik.SubstringOperations.Localization.ui.delimiterNoDelimiter);

        public static readonly ValueDelimiter DelimiterSemicolon = new ValueDelimiter(";", ";");

        public static readonly ValueDelimiter DelimiterComma = new ValueDelimiter(",", ",");

        public static readonly ValueDelimiter DelimiterDot = new ValueDelimiter(".", ".");

        public static readonly ValueDelimiter DelimiterSpace = new ValueDelimiter(" ", ObroVik.AddIns.Templates.Localization.ui.SymbolSpace);

        public static readonly ValueDelimiter DelimiterLineBreak = new ValueDelimiter("\n", ObroVik.AddIns.Templates.Localization.ui.SymbolNewLine);

        public string DisplayName { get; set; }

        public string Delimiter { get; private set; }

        public ValueDelimiter(string delimiter, string displayName) {
            Delimiter = delimiter;
            DisplayName = displayName;
        }

        public override string ToString() {
            return DisplayName;
        }

        public string ReplaceDisplayNameWithDelimiter(string value) {
            // Symbols whose display text is the character itself need no replacement.
            if (DisplayName == Delimiter) {
                return value;
            }

            string result = value;
            int index = -1;
            var displayName = ToString();

            // Each pass replaces the first case-insensitive match and searches again from the
            // start: for a delimiter "\n" shown as "NL", "aNLbnl" becomes "a\nb\n".
            do {
                index = result.IndexOf(displayName, StringComparison.OrdinalIgnoreCase);

                if (index >= 0) {
                    result = result.Remove(index, displayName.Length);
                    result = result.Insert(index, Delimiter);
                }
            } while (index >= 0);

            return result;
        }
    }
}
