using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns
{
    /// <summary>Helpers of the suite's worksheet functions.</summary>
    public static class UDFAddinUtils
    {
        /// <summary>The answer of abTestConnection that UDFModule.SetupFunctions waits for.</summary>
        public const string SuccessResult = "OK";

        /// <summary>Turns the Solver add-in off (its functions clash with the suite's workbook add-in).</summary>
        public static void DisableSolverAddin(Excel._Application excelApp)
        {
            foreach (Excel.AddIn addIn in excelApp.AddIns)
                if (addIn.Installed && addIn.Name.StartsWith("SOLVER", StringComparison.OrdinalIgnoreCase))
                    addIn.Installed = false;
        }
    }
}
