using System;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// One way to compute the Extract/Count result of a source value: as a value or as a formula on the
    /// cell to its left (RC[-1]).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal abstract class AlgoritmBase
    {
        internal static string GeneralNumberFormat = "General";
        internal static string TextNumberFormat = "@";

        /// <summary>True when the host evaluates TEXTBEFORE/TEXTAFTER; set by CheckNewFormulaSupport.</summary>
        internal static bool NewFormulaSuport;

        internal static void CheckNewFormulaSupport()
        {
            try
            {
                NewFormulaSuport = "a" == Convert.ToString(adxExcelUtils.Application.excelApp.Evaluate("=TEXTBEFORE(\"a-b\",\"-\")"));
            }
            catch (Exception)
            {
                NewFormulaSuport = false;
            }
        }

        /// <summary>With this set, rows hidden by a filter give no result (null).</summary>
        public bool ProcessOnlyVisibleRows { get; set; }

        /// <summary>Whether the formula this gives calls one of the suite's own worksheet functions; none does.</summary>
        public virtual bool IsIxnenexUDF() { return false; }

        public abstract object ProcessToValue(object value, bool visible);
        public abstract object ProcessToFormula(object value, bool visible);
        public abstract string GetDestinationNumberFormat(bool isFormula);
    }
}
