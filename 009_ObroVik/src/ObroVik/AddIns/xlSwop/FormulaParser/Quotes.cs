/*
 * Recognises a double-quoted text literal at the start of the input, such as "a""b" in "a""b"&x,
 * and keeps its inside as raw text without parsing it. Check scans for the closing quote, treating
 * a doubled quote as an escaped quote inside the literal, and returns the inner text with the
 * remainder as Rest. ToStr wraps the stored text in quotes again, so doubled quotes come back
 * unchanged.
 */
using ObroVik.AddIns.Common;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSwop.FormulaParser
{
    [ComVisible(false)]
    class Quotes : IFormulaElement
    {
        public string Name;
        public string AllVariablesString;
        public string Rest;
        private readonly List<IFormulaElement> _variables;

        public Quotes(string name, string allVariablesString, string rest)
        {
            _variables = new List<IFormulaElement>();
            Name = name;
            AllVariablesString = allVariablesString;
            Rest = rest;

            adxUtils.WriteLine("@@@ " + string.Format("Quotes({0})", allVariablesString));
        }

        public static Quotes Check(string s)
        {
            if (s.Length == 0)
            {
                return null;
            }
            else
            {
                string name = "";
                int i;
                for (i = 0; i < s.Length; i++)
                {
                    if (char.IsLetter(s[i]) || (char.IsDigit(s[i]) && i != 0))
                    {
                        name += s[i];
                    }
                    else
                    {
                        break;
                    }
                }

                // The input must begin with '"'; a leading letter makes the name non-empty and
                // this returns null.
                if (name.Length == 0 && s.Length > i && s[i] == '"')
                {
                    int f = s.IndexOf('"');
                    bool checkQuot = false;

                    for (i = f + 1; i < s.Length; i++)
                    {
                        if (s[i] == '"')
                        {
                            if (checkQuot)
                            {
                                checkQuot = false;
                                continue;
                            }

                            // A quote followed by another quote is an escape, and checkQuot makes
                            // the loop skip the second one. Tracing "a""b"&x, the quote at index 2
                            // sees one at index 3, which is skipped. The quote at index 5 is
                            // followed by '&', so the loop breaks at 5.
                            checkQuot = i + 1 < s.Length && s[i + 1] == '"';
                            if (!checkQuot)
                            {
                                break;
                            }
                        }
                    }

                    // For that trace the text is a""b and the rest is &x. An unclosed literal
                    // takes everything after the opening quote and leaves the rest empty.
                    string allVariablesString = s.Substring(f + 1, (i - 1) - f);
                    string rest = string.Empty;
                    if (i + 1 <= s.Length)
                    {
                        rest = s.Substring(i + 1);
                    }

                    return new Quotes(string.Empty, allVariablesString, rest);
                }
            }

            return null;
        }

        string IFormulaElement.GetName()
        {
            return Name;
        }

        List<IFormulaElement> IFormulaElement.Variables()
        {
            return _variables;
        }

        string IFormulaElement.ToStr()
        {
            string var = string.Empty;
            for (int i = 0; i < ((IFormulaElement)this).Variables().Count; i++)
            {
                var += ((IFormulaElement)this).Variables()[i].ToStr();
            }

            return Name + "\"" + AllVariablesString + "\"";
        }

        string IFormulaElement.Rest()
        {
            return Rest;
        }
    }
}
