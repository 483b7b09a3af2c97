using System.Collections.Generic;

namespace ObroVik.AddIns.xlCellInspector
{
    /// <summary>
    /// A worksheet function the pane puts over the checked cells (a formula, or its value), offered from the Excel version it needs.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AgregateFunction
    {
        public string Name { get; }
        public string Description { get; }
        public string ToolTipText { get; }
        /// <summary>
        /// Zero for the functions offered everywhere; only the two STDEV ones carry 14.
        /// </summary>
        public int SupportVersion { get; }

        public AgregateFunction(string name, string description, string toolTipText, int supportVersion = 0)
        {
            Name = name;
            Description = description;
            ToolTipText = toolTipText;
            SupportVersion = supportVersion;
        }

        /// <summary>The formula over the addresses, e.g. =SUM(Sheet1!$A$1,Sheet2!$A$1).</summary>
        public string GetFormula(IEnumerable<string> addresses)
        {
            // The addresses are joined as given, with no quoting: MAX over "A1" and "B2" gives
            // =MAX(A1,B2), and no address gives =SUM().
            return "=" + Name + "(" + string.Join(",", addresses) + ")";
        }

        public string GetFormula(string address)
        {
            return GetFormula(new[] { address });
        }
    }

    public static partial class Consts
    {
        /// <summary>
        /// The array order is the order the functions are listed in.
        /// </summary>
        public static readonly AgregateFunction[] AgregateFunctions =
        {
            new AgregateFunction("SUM", Localization.ui.delimiterAgrSum, Localization.ui.delimiterAgrSumHint),
            new AgregateFunction("AVERAGE", Localization.ui.delimiterAgrAverage, Localization.ui.delimiterAgrAverageHint),
            new AgregateFunction("AVERAGEA", Localization.ui.delimiterAgrAverageA, Localization.ui.delimiterAgrAverageAHint),
            new AgregateFunction("COUNT", Localization.ui.delimiterAgrCount, Localization.ui.delimiterAgrCountHint),
            new AgregateFunction("MAX", Localization.ui.delimiterAgrMax, Localization.ui.delimiterAgrMaxHint),
            new AgregateFunction("MIN", Localization.ui.delimiterAgrMin, Localization.ui.delimiterAgrMinHint),
            new AgregateFunction("PRODUCT", Localization.ui.delimiterAgrProduct, Localization.ui.delimiterAgrProductHint),
            new AgregateFunction("STDEV.P", Localization.ui.delimiterAgrStdevP, Localization.ui.delimiterAgrStdevPHint, 14),
            new AgregateFunction("STDEV.S", Localization.ui.delimiterAgrStdevS, Localization.ui.delimiterAgrStdevSHint, 14),
        };
    }
}
