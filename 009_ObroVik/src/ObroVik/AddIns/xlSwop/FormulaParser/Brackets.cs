/*
 * Recognises a parenthesised group at the start of the input, such as "(a+(b))*2", and turns it
 * into an element whose children are the parsed inner text. Check finds the matching close
 * bracket, skipping any brackets inside double-quoted text, and splits the input into the inner
 * text and the unparsed remainder. The constructor hands the inner text back to Parser.Do, so
 * nested groups become a tree, and Parser.Do then continues from Rest.
 */
using ObroVik.AddIns.Common;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSwop.FormulaParser
{
    [ComVisible(false)]
    class Brackets : IFormulaElement, IBrackets
    {
        /// <summary>
        /// Always empty for a group made by Check, so ToStr yields just "(" plus the children's
        /// text plus ")".
        /// </summary>
        public string Name;
        public string Rest;
        private readonly List<IFormulaElement> _variables;

        public Brackets(string name, string allVariablesString, string rest)
        {
            _variables = new List<IFormulaElement>();
            Name = name;
            Rest = rest;
            
            adxUtils.WriteLine("@@@ " + string.Format("Brackets({0})", name));
            if (allVariablesString.Length > 0)
            {
                // This is the recursion point: Parser.Do appends the inner elements to this
                // group's own list, and empty inner text such as "()" leaves the list empty.
                Parser.Do(_variables, allVariablesString);
            }
        }

        public static Brackets Check(string s)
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

                // The name loop breaks at index 0 unless the first character is a letter, so an
                // empty name followed by '(' means the input begins with '('. A leading letter
                // makes this return null.
                if (name.Length == 0 && s.Length > i && s[i] == '(')
                {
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
                        // A closer at depth above zero only lowers the depth, and the first ')' at
                        // depth zero ends the group. Tracing "(a+(b))*2", depth goes to 1 at index
                        // 4, back to 0 at index 6, and the loop breaks at index 7.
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

                    // For that trace this gives "a+(b)" and a rest of "*2". If no closing bracket
                    // is found, the loop ends at s.Length, so the inner text runs to the end and
                    // the rest is empty.
                    string allVariablesString = s.Substring(f + 1, (i - 1) - f);
                    string rest = string.Empty;
                    if (i + 1 <= s.Length)
                    {
                        rest = s.Substring(i + 1);
                    }

                    return new Brackets(string.Empty, allVariablesString, rest);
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

            return Name + "(" + var + ")";
        }

        string IFormulaElement.Rest()
        {
            return Rest;
        }
    }
}
