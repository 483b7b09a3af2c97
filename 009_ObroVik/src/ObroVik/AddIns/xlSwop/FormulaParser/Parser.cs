/*
 * Splits formula text into a sequence of elements by trying a fixed list of recognisers on the
 * front of the string. Groups and calls recurse into it for their inner text, which produces a
 * tree. Each Check returns null when the text does not start with its kind, or otherwise an
 * element carrying the unconsumed Rest. The caller owns the list passed in and receives the
 * elements appended in order.
 */
using ObroVik.AddIns.xlSwop.FormulaParser;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSwop.FormulaParser
{
    [ComVisible(false)]
    static class Parser
    {
        public static bool StartChecked;

        /// <summary>
        /// Each pass tries every recogniser once, in order, and each match moves _s forward, so
        /// later recognisers in the same pass see the shorter text. The loop repeats while a pass
        /// matched something and text remains. A pass that matches nothing ends parsing, and any
        /// text still left is not added to the list.
        /// </summary>
        internal static void Do(List<IFormulaElement> variables, string s)
        {
            string _s = s;

            bool findStart = false;
            do
            {
                // This is reset on each pass so that a pass with no match stops the loop instead
                // of repeating on the same text.
                findStart = false;

                FirstApostrophe first = ObroVik.AddIns.xlSwop.FormulaParser.FirstApostrophe.Check(_s);
                if (first != null)
                {
                    variables.Add(first);
                    _s = first.Rest;
                    findStart = true;
                }

                BrokenLink broken = ObroVik.AddIns.xlSwop.FormulaParser.BrokenLink.Check(_s);
                if (broken != null)
                {
                    variables.Add(broken);
                    _s = broken.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }

                Start start = ObroVik.AddIns.xlSwop.FormulaParser.Start.Check(_s);
                if (start != null)
                {
                    variables.Add(start);
                    _s = start.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }

                Sign sign = ObroVik.AddIns.xlSwop.FormulaParser.Sign.Check(_s);
                if (sign != null)
                {
                    variables.Add(sign);
                    _s = sign.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }

                // Function runs before Variable, and Variable.Check also refuses a name followed
                // by '(', so a call name is never taken as a plain reference.
                Function function = ObroVik.AddIns.xlSwop.FormulaParser.Function.Check(_s);
                if (function != null)
                {
                    variables.Add(function);
                    _s = function.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }

                Brackets brackets = ObroVik.AddIns.xlSwop.FormulaParser.Brackets.Check(_s);
                if (brackets != null)
                {
                    variables.Add(brackets);
                    _s = brackets.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }

                Quotes quotes = ObroVik.AddIns.xlSwop.FormulaParser.Quotes.Check(_s);
                if (quotes != null)
                {
                    variables.Add(quotes);
                    _s = quotes.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }

                // Variable runs before DigitalConst, but a variable cannot start with a digit, so
                // text such as "12" is left for DigitalConst.
                Variable variable = ObroVik.AddIns.xlSwop.FormulaParser.Variable.Check(_s);
                if (variable != null)
                {
                    variables.Add(variable);
                    _s = variable.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }

                DigitalConst digitalConst = ObroVik.AddIns.xlSwop.FormulaParser.DigitalConst.Check(_s);
                if (digitalConst != null)
                {
                    variables.Add(digitalConst);
                    _s = digitalConst.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }

                Delimiter delimiter = ObroVik.AddIns.xlSwop.FormulaParser.Delimiter.Check(_s);
                if (delimiter != null)
                {
                    variables.Add(delimiter);
                    _s = delimiter.Rest;
                    if (!findStart)
                    {
                        findStart = true;
                    }
                }
            }
            while (findStart && _s.Length > 0);
        }
    }
}
