/*
 * Recognises a function call at the start of the input: a name of letters, then letters or digits,
 * followed directly by '(', as in "SUM(A1,B2)+1". Check locates the matching ')' while ignoring
 * brackets inside double-quoted text. The constructor then parses the argument text through
 * Parser.Do into this element's children, and Rest holds whatever follows the call. ToStr rebuilds
 * the name, the brackets and the children's text.
 */
using ObroVik.AddIns.Common;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSwop.FormulaParser
{
    [ComVisible(false)]
    class Function : IFormulaElement, IFunction, IBrackets
    {
        public string Name;
        public string Rest;
        private readonly List<IFormulaElement> _variables;

        public Function(string name, string allVariablesString, string rest)
        {
            _variables = new List<IFormulaElement>();
            Name = name;
            Rest = rest;

            adxUtils.WriteLine("@@@ " + string.Format("Function({0})", name));
            if (allVariablesString.Length > 0)
            {
                // The argument text is parsed into this call's own list, so nested calls form a
                // tree.
                Parser.Do(_variables, allVariablesString);
            }
        }

        public static Function Check(string s)
        {
            if (s.Length == 0)
            {
                return null;
            }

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

            // A bare name with no '(' right after it returns null here.
            if (name.Length > 0 && s.Length > i && s[i] == '(')
            {
                string _name = name;

                // The name cannot contain '(', so this first '(' is the one at index i, directly
                // after the name.
                int f = s.IndexOf('(');
                int openBackets = 0;
                bool inQuotes = false;
                for (i = f + 1; i < s.Length; i++)
                {
                    // Brackets inside a quoted string are text, not nesting.
                    if (s[i] == '"')
                    {
                        inQuotes = !inQuotes;
                    }
                    if (inQuotes)
                    {
                        continue;
                    }
                    if (s[i] == '(')
                    {
                        openBackets++;
                    }
                    if (openBackets > 0 && s[i] == ')')
                    {
                        openBackets--;
                        continue;
                    }
                    if (s[i] == ')')
                    {
                        break;
                    }
                }

                // In "SUM(A1,B2)+1", f is 3 and the loop breaks at 9, so the arguments are "A1,B2"
                // and the rest is "+1". If no ')' is found, the arguments run to the end and the
                // rest is empty.
                string allVariablesString = s.Substring(f + 1, (i - 1) - f);
                string rest = string.Empty;
                if (i + 1 <= s.Length)
                {
                    rest = s.Substring(i + 1);
                }

                return new Function(_name, allVariablesString, rest);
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
                // Children are joined with nothing between them, so the rebuilt text depends on
                // every part of the arguments having been kept as an element.
                var += ((IFormulaElement)this).Variables()[i].ToStr();
            }

            return Name + "(" + var + ")";
        }

        string IFormulaElement.Rest()
        {
            return Rest;
        }
    }
}
