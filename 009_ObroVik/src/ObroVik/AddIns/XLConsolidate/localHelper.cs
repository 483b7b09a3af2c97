/*
 * Changes Excel's saved flag on a lone workbook. When exactly one workbook is open, it is marked
 * saved and it has no file path, it is flagged unsaved; otherwise nothing changes. COM references
 * taken along the way are released in the finally block, even when a COM call throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ObroVik.XL;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLConsolidate
{
    class localHelper
    {
        public static void FixGhostWorkbookIssue()
        {
            Excel.Workbooks wbooks = null;
            Excel.Workbook addinWbook = null;
            try
            {
                wbooks = ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Workbooks;
                if (ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Workbooks.Count == 1)
                {
                    addinWbook = wbooks[1];
                    // An empty Path means the workbook has never been written to disk.
                    bool isGhostedWBook = (addinWbook.Saved && String.IsNullOrEmpty(addinWbook.Path));
                    if (isGhostedWBook)
                    {
                        addinWbook.Saved = false;
                    }
                }

            }
            finally
            {
                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(addinWbook); addinWbook = null;
                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(wbooks); wbooks = null;
            }
        }
    }
}
