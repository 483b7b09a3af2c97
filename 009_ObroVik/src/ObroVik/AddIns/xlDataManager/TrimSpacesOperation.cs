using System;
using System.Text.RegularExpressions;

namespace ObroVik.AddIns.xlDataManager
{
    [System.Runtime.InteropServices.ComVisible(true)]
    internal class TrimSpacesOperation : DataManagerOperation
    {
        public TrimSpacesOperation(DataManager dataManager) : base(dataManager) { }
        /// <summary>
        /// LB removes every CR/LF before anything else; LeadSpaces governs whitespace runs at the
        /// start and end; ExtraSpaces and ExtraLB govern runs inside the text.
        /// </summary>
        public bool ExtraSpaces;
        public bool LeadSpaces = true;
        public bool LB = true;
        public bool ExtraLB = true;

        private Regex rxEnd = new Regex(@"\s+$");
        private Regex rxAll = new Regex(@"\s+");
        private Regex rxSpaces = new Regex(@"[ \xA0]+");
        private Regex rxLineBreaks = new Regex(@"[\r\n]+");

        internal override bool Process(Microsoft.Office.Interop.Excel.Range cell, ref SetValueResult result)
        {
            return false;
        }

        internal override void Process(ref object value)
        {
            if (value is string)
            {
                // Formula strings are left unchanged.
                if (CellHelper.IsFormula(value as string))
                    return;
                var text = LB ? rxLineBreaks.Replace((string)value, String.Empty) : (string)value;
                var mEnd = rxEnd.Match(text);
                // This is where the trailing whitespace run starts; with none, it points at a
                // non-space character, or is -1 for empty text, so no run counts as trailing.
                var lastIndex = mEnd != null && mEnd.Success ? mEnd.Index : text.Length - 1;
                value = rxAll.Replace(text, (m) =>
                {
                    // Example with all flags on: "  a   b " gives lastIndex 7, the runs at 0 and 7
                    // become empty and the inner "   " becomes " ", giving "a b".
                    if (m.Index == 0 || m.Index == lastIndex)
                    {
                        if (LeadSpaces)
                        {
                            if (LB || ExtraLB)
                                return String.Empty;
                            else
                                return rxSpaces.Replace(m.Value, String.Empty);
                        }

                        // With LeadSpaces off, edge runs keep their spaces and lose only line
                        // breaks.
                        return rxLineBreaks.Replace(m.Value, String.Empty);
                    }
                    else
                    {
                        // A whole run becomes one "\n" if it holds a line feed, otherwise one
                        // space.
                        if (ExtraSpaces && ExtraLB)
                        {
                            if (m.Value.Contains("\n"))
                                return "\n";
                            else
                                return " ";
                        }
                        if (ExtraSpaces)
                        {
                            // Longer runs keep tabs and line breaks but merge each stretch of
                            // spaces into one.
                            if (m.Value != null && (m.Value).Length > 1)
                            {
                                return rxSpaces.Replace(m.Value, " ");
                            }
                            else
                            {
                                return m.Value;
                            }
                        }
                        else
                        {
                            // Only line-break stretches are merged into one "\n"; spaces stay.
                            if (ExtraLB && m.Value != null && (m.Value).Length > 1)
                                return rxLineBreaks.Replace(m.Value, "\n");
                            else
                            {
                                return m.Value;
                            }
                        }
                    }
                });
            }
        }
    }
}
