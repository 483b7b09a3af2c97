/*
 * Recognises a run of decimal digits at the start of the input, such as the 12 in "12+x", as a
 * leaf element whose text is kept as it is. The characters after the run become Rest, and
 * Parser.Do continues from there.
 */
using ObroVik.AddIns.Common;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSwop.FormulaParser
{
    [ComVisible(false)]
    class DigitalConst : IFormulaElement
    {
        public string Name;
        public string Rest;
        private readonly List<IFormulaElement> _variables;

        public DigitalConst(string name, string rest)
        {
            _variables = new List<IFormulaElement>();
            Name = name;
            Rest = rest;

            adxUtils.WriteLine("@@@ " + string.Format("DigitalConst({0})", name));
        }

        public static DigitalConst Check(string s)
        {
            if (s.Length == 0)
            {
                return null;
            }

            string name = "";
            // Only digits count, so "12.5" yields "12" with ".5" left over, and a leading
            // non-digit makes Check return null.
            for (int i = 0; i < s.Length; i++)
            {
                if (char.IsDigit(s[i]))
                {
                    name += s[i];
                    continue;
                }
                break;
            }

            if (name.Length > 0)
            {
                // The collected digits are exactly the first name.Length characters, so the
                // constant and the rest split the input with nothing lost.
                string constValue = s.Substring(0, name.Length);
                string rest = s.Substring(name.Length);

                return new DigitalConst(constValue, rest);
            }

            return null;
        }

        string IFormulaElement.GetName()
        {
            return Name;
        }

        /// <summary>
        /// The list stays empty because a constant has no children.
        /// </summary>
        List<IFormulaElement> IFormulaElement.Variables()
        {
            return _variables;
        }

        string IFormulaElement.ToStr()
        {
            return Name;
        }

        string IFormulaElement.Rest()
        {
            return Rest;
        }
    }
}
