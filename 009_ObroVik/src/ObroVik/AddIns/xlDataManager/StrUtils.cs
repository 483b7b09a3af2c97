using System;
using System.Collections.Generic;
using System.Text;

namespace ObroVik.AddIns.xlDataManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class StrUtils
    {
        /// <summary>In a replacement text, stands for the text that was found.</summary>
        internal const string IxnenexReplaceOperationValueFoundMacro = "\u0001IxnenexValueFound\u0001";

        /// <summary>
        /// Replaces every occurrence of find (compared with comparison) with replacement, where the macro
        /// stands for the occurrence as it is written in text.
        /// </summary>
        internal static string Replace(string text, string find, string replacement, StringComparison comparison)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(find))
                return text;
            var sb = new StringBuilder();
            int start = 0, index;
            while ((index = text.IndexOf(find, start, comparison)) >= 0)
            {
                sb.Append(text, start, index - start);
                sb.Append(replacement.Replace(IxnenexReplaceOperationValueFoundMacro, text.Substring(index, find.Length)));
                start = index + find.Length;
            }
            return sb.Append(text, start, text.Length - start).ToString();
        }

        /// <summary>
        /// Splits text at each occurrence of any delimiter (the earliest; the longest at one position),
        /// dropping the delimiters.
        /// </summary>
        internal static List<string> Split(string text, string[] delimiters, StringSplitOptions options, bool caseSensitive)
        {
            var comparison = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            var result = new List<string>();
            int start = 0;
            while (true)
            {
                int best = -1, bestLength = 0;
                foreach (var d in delimiters)
                {
                    if (string.IsNullOrEmpty(d)) continue;
                    int i = text.IndexOf(d, start, comparison);
                    if (i >= 0 && (best < 0 || i < best || (i == best && d.Length > bestLength)))
                    {
                        best = i;
                        bestLength = d.Length;
                    }
                }
                var piece = text.Substring(start, (best < 0 ? text.Length : best) - start);
                if (options != StringSplitOptions.RemoveEmptyEntries || piece.Length > 0)
                    result.Add(piece);
                if (best < 0)
                    return result;
                start = best + bestLength;
            }
        }
    }
}
