using System;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// Changes the case of text values; formulas stay as they are.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ChangeCase : DataManagerOperation
    {
        internal enum CaseType { Upper, Lower, WordCapital, CellCapital }

        private readonly CaseType algoritm;

        public ChangeCase(DataManager dataManager, CaseType algoritm) : base(dataManager)
        {
            this.algoritm = algoritm;
        }

        internal override bool Process(Excel.Range cell, ref SetValueResult result)
        {
            return false;
        }

        internal override void Process(ref object value)
        {
            var text = value as string;
            if (text == null || CellHelper.IsFormula(text))
                return;
            switch (algoritm)
            {
                case CaseType.Upper: value = text.ToUpper(); break;
                case CaseType.Lower: value = text.ToLower(); break;
                case CaseType.WordCapital: value = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower()); break;
                case CaseType.CellCapital:
                    // Sentence case: a sentence written all in capitals or With Every Word Capitalized is
                    // lowered first; each sentence then starts with a capital letter.
                    var sentences = SentenceCaseOperation.splitToSentences(text);
                    for (int i = 0; i < sentences.Length; i++)
                    {
                        var s = sentences[i];
                        if (SentenceCaseOperation.isAllUpper(s) || SentenceCaseOperation.isEachWordCapitalized(s, true))
                            s = s.ToLower();
                        sentences[i] = SentenceCaseOperation.capitalizeFirst(s);
                    }
                    value = String.Join(" ", sentences);
                    break;
            }
        }
    }

    /// <summary>
    /// Turns non-breaking spaces into ordinary spaces; formulas stay as they are.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class RemoveNbsp : DataManagerOperation
    {
        public RemoveNbsp(DataManager dataManager) : base(dataManager) { }

        internal override bool Process(Excel.Range cell, ref SetValueResult result)
        {
            return false;
        }

        internal override void Process(ref object value)
        {
            var text = value as string;
            if (text != null && !CellHelper.IsFormula(text))
                value = text.Replace('\u00A0', ' ');
        }
    }
}
