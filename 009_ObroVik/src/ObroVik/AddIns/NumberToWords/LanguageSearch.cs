/*
 * Wraps a search prefix so that a predicate can match (language name, type) pairs by a
 * culture-invariant, case-insensitive prefix of the name.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.NumberToWords
{
    public class LanguageSearch
    {
        private string _s;

        public LanguageSearch(string s)
        {
            _s = s;
        }

        /// <summary>
        /// Only the key is tested and the Type value is ignored; an empty prefix matches every key.
        /// </summary>
        public bool StartsWith(KeyValuePair<string, Type> e)
        {
            return e.Key.StartsWith(_s, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
