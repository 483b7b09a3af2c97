/*
 * Recognises a cell or range reference, possibly with a sheet and book prefix, at the start of the
 * input. Check collects the characters allowed in such references and leaves anything followed by
 * '(' to Function. The IVariable methods detect an existing prefix by '!' or by a bracketed book
 * segment. They insert given names into Name in place, adding single quotes when a name contains a
 * space.
 */
using ObroVik.AddIns.Common;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace ObroVik.AddIns.xlSwop.FormulaParser
{
    [ComVisible(false)]
    class Variable : IFormulaElement, IVariable
    {
        public string Name;
        public string Rest;
        private readonly List<IFormulaElement> _variables;

        public Variable(string name, string rest)
        {
            _variables = new List<IFormulaElement>();
            Name = name;
            Rest = rest;

            adxUtils.WriteLine("@@@ " + string.Format("Variable({0})", name));
        }

        public static Variable Check(string s)
        {
            if (s.Length == 0)
            {
                return null;
            }

            string name = "";
            int i;

            for (i = 0; i < s.Length; i++)
            {
                // The first character may be a letter, '$', '[' or a single quote; digits, ':',
                // ']', space, '.', '!', '{' and '}' are allowed only after it. "$A$1:B2+1" yields
                // "$A$1:B2" with a rest of "+1", and a space is kept, so "A1 +B" yields "A1 ".
                if (char.IsLetter(s[i]) ||
                    s[i] == '$' || s[i] == '[' || s[i] == '\'' ||
                    (char.IsDigit(s[i]) && i != 0) ||
                    (s[i] == ':' && i != 0) || (s[i] == ']' && i != 0) ||
                    (s[i] == ' ' && i != 0) || (s[i] == '.' && i != 0) ||
                    (s[i] == '!' && i != 0) || (s[i] == '{' && i != 0) ||
                    (s[i] == '}' && i != 0)
                )
                {
                    name += s[i];
                }
                else
                {
                    break;
                }
            }

            if (name.Length > 0)
            {
                // A name directly followed by '(' makes this return null, so nothing is consumed.
                if (!(s.Length > i && s[i] == '('))
                {
                    string var = s.Substring(0, name.Length);
                    string rest = s.Substring(name.Length);

                    return new Variable(var, rest);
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
            return Name;
        }

        string IFormulaElement.Rest()
        {
            return Rest;
        }

        bool IVariable.HasBookOrSheetName()
        {
            return Name.IndexOf('!') > -1;
        }

        bool IVariable.HasSheetName()
        {
            return Name.IndexOf('!') > -1;
        }

        bool IVariable.HasBookName()
        {
            // The pattern needs '[', then a character other than '-', then at least one later
            // non-digit before ']'. So [Book1] matches, while [1] and [12] do not.
            if (Regex.IsMatch(Name, @"(\[[^-][\w|\s]*[\D][\w|\s]*\])"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The sheet is added before the book because AddBookName acts only once the text holds
        /// '!'. With Name "A1", sheet "Data" and book "B.xlsx", the result is "[B.xlsx]Data!A1".
        /// </summary>
        void IVariable.AddBookAndSheetName(string bookName, string sheetName)
        {
            ((IVariable)this).AddSheetName(sheetName);
            ((IVariable)this).AddBookName(bookName);
        }

        void IVariable.AddSheetName(string sheetName)
        {
            // An existing '!' means a prefix is already present, so the name is left alone. A
            // sheet name containing a space is wrapped in single quotes, for example "'My
            // Data'!A1".
            if (!((IVariable)this).HasBookOrSheetName())
            {
                if (sheetName.IndexOf(' ') > -1)
                {
                    Name = "'" + sheetName + "'!" + Name;
                }
                else
                {
                    Name = sheetName + "!" + Name;
                }    
            }
        }

        void IVariable.AddBookName(string bookName)
        {
            if (!((IVariable)this).HasBookName() && ((IVariable)this).HasSheetName())
            {
                if (bookName.IndexOf(' ') > -1)
                {
                    // A leading quote means the sheet is already quoted, so the book goes inside
                    // that quote: "'My Data'!A1" becomes "'[My Book]My Data'!A1".
                    if (Name[0] == '\'')
                    {
                        string variable = Name.Insert(1, "[" + bookName + "]");
                        Name = variable;
                    }
                    else
                    {
                        // For an unquoted sheet with a spaced book, quotes are put before the book
                        // and before '!', so "Data!A1" becomes "'[My Book]Data'!A1".
                        string variable = Name.Insert(0, "'[" + bookName + "]");
                        variable = variable.Insert(variable.IndexOf('!'), "'");
                        Name = variable;
                    }
                }
                else
                {
                    if (Name[0] == '\'')
                    {
                        string variable = Name.Insert(1, "[" + bookName + "]");
                        Name = variable;
                    }
                    else
                    {
                        string variable = Name.Insert(0, "[" + bookName + "]");
                        Name = variable;
                    }
                }
            }
        }
    }
}
