/*
 * Applies one regex action to a single cell value. In formula mode it does no matching and writes
 * a formula text instead. That formula reads the cell to its left, using Excel's REGEXEXTRACT,
 * REGEXTEST and REGEXREPLACE when the add-in reports them as supported, and otherwise the add-in's
 * own worksheet functions. In direct mode it runs RegexInstance on the value and writes back the
 * result. The base class's array loop calls Process(ref object) for every cell and compares the
 * result with the old value to count changes.
 */
using System;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using _TalraRen;

namespace ObroVik.AddIns.RegexTools
{
    [ComVisible(true)]
    internal class RegexOperation : RegexToolsOperation
    {
        /// <summary>
        /// Used only to build formula text. Direct mode matches with RegexInstance, so the caller
        /// must keep the two consistent.
        /// </summary>
        public string Pattern = string.Empty;
        /// <summary>
        /// In direct mode Remove and Replace share one path, so Remove deletes matches only when
        /// this is empty.
        /// </summary>
        public string Replacement = string.Empty;
        public bool InsertAsFormula = true;
        public bool IgnoreCase;
        public RegexMethod Method;
        /// <summary>
        /// Acts as the gate for all work: while it is null, Process leaves every value untouched,
        /// even in formula mode, where it is not otherwise used.
        /// </summary>
        public Regex RegexInstance;
        private bool CaseSensitive { get { return !IgnoreCase; } }

        public enum RegexMethod { Match, Extract, Remove, Replace };

        public RegexOperation(RegexTools regexTools) : base(regexTools)
        { }

        /// <summary>
        /// Always returns false without touching the cell. The work runs through the array overload
        /// in the base class, which calls Process(ref object).
        /// </summary>
        internal override bool Process(Excel.Range cell, ref SetValueResult result)
        {
            return false;
        }

        internal override void Process(ref object value)
        {
            if (RegexInstance != null)
            {
                // Convert.ToString turns a null or empty cell into an empty string, so the match
                // calls below never see null.
                string text = Convert.ToString(value);
                // In formula mode the pattern and replacement go into the formula text with each
                // double quote doubled. RC[-1] points at the
                // source cell to the left of the inserted result column.
                if (InsertAsFormula) {
                    // Doubling makes the pattern a valid Excel string literal. For example, a"b
                    // becomes a""b inside the quotes.
                    string pattern = (Pattern ?? string.Empty).Replace("\"", "\"\"");
                    string replacement = (Replacement ?? string.Empty).Replace("\"", "\"\"");
                    AddinModule instance = ADXAddinModule.CurrentInstance as AddinModule;
                    // The flag picks the formula family. The built-in functions take 1 or 0 for
                    // case-insensitive or case-sensitive, while the add-in's own functions take
                    // TRUE or FALSE.
                    if (instance.BuiltinRegexFunctionsSupported) {
                        switch (Method) {
                            case RegexOperation.RegexMethod.Extract:
                                // The empty third argument skips REGEXEXTRACT's return mode, so
                                // the flag lands in the case-sensitivity position.
                                text = string.Format(
                                    "=REGEXEXTRACT(RC[-1], \"{0}\", , {1})", pattern, IgnoreCase ? "1" : "0");
                                break;
                            case RegexOperation.RegexMethod.Match:
                                text = string.Format(
                                    "=REGEXTEST(RC[-1], \"{0}\", {1})", pattern, IgnoreCase ? "1" : "0");
                                break;
                            case RegexOperation.RegexMethod.Remove:
                                // Remove is written as REGEXREPLACE with an empty replacement. The
                                // skipped argument is the occurrence, so every match is replaced.
                                text = string.Format(
                                    "=REGEXREPLACE(RC[-1], \"{0}\", \"\", , {1})", pattern, IgnoreCase ? "1" : "0");
                                break;
                            case RegexOperation.RegexMethod.Replace:
                                text = string.Format(
                                    "=REGEXREPLACE(RC[-1], \"{0}\", \"{1}\", , {2})", pattern, replacement, IgnoreCase ? "1" : "0");
                                break;
                        }
                    }
                    else {
                        // Fallback when the built-in regex functions are not available: the
                        // add-in's own functions, each taking IgnoreCase as a TRUE or FALSE last
                        // argument.
                        switch (Method) {
                            case RegexOperation.RegexMethod.Extract:
                                text = string.Format(
                                    "=IxnenexRegexExtract2(RC[-1], \"{0}\", {1})", pattern, IgnoreCase ? "TRUE" : "FALSE");
                                break;
                            case RegexOperation.RegexMethod.Match:
                                text = string.Format(
                                    "=IxnenexRegexMatch2(RC[-1], \"{0}\", {1})", pattern, IgnoreCase ? "TRUE" : "FALSE");
                                break;
                            case RegexOperation.RegexMethod.Remove:
                                text = string.Format(
                                    "=IxnenexRegexRemove2(RC[-1], \"{0}\", {1})", pattern, IgnoreCase ? "TRUE" : "FALSE");
                                break;
                            case RegexOperation.RegexMethod.Replace:
                                text = string.Format(
                                    "=IxnenexRegexReplace2(RC[-1], \"{0}\", \"{1}\", {2})", pattern, replacement, IgnoreCase ? "TRUE" : "FALSE");
                                break;
                        }
                    }
                } else {
                    switch (Method)
                    {
                        case RegexMethod.Extract:
                            {
                                // Only the first match is taken. For example, pattern \d+ on
                                // "a12b34" gives "12".
                                Match match = RegexInstance.Match(text);
                                if ((match != null) && match.Success)
                                {
                                    text = match.Value;
                                }
                                else
                                {
                                    text = string.Empty;
                                    // A failed match ends as null, so the written cell is left
                                    // empty rather than holding an empty string.
                                    text = null;
                                }
                                break;
                            }
                        case RegexMethod.Match:
                            {
                                // Writes the text "True" or "False", not an Excel boolean.
                                text = RegexInstance.IsMatch(text).ToString();
                                break;
                            }
                        case RegexMethod.Remove:
                        case RegexMethod.Replace:
                            {
                                // Regex.Replace replaces every match. For example, \s+ with an
                                // empty Replacement turns "a b  c" into "abc".
                                text = RegexInstance.Replace(text, Replacement);
                                // A result that is wholly removed becomes null, so the cell is
                                // cleared.
                                if (String.IsNullOrEmpty(text))
                                {
                                    text = null;
                                }
                                break;
                            }
                    }
                }
                // The base class compares this new object with the old one with Object.Equals. An
                // unchanged string counts as processed but not changed.
                value = text;
            }
        }
    }
}
