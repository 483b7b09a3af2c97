/*
 * Carries a condition range together with the workbook and worksheet paired with it; each of the
 * three is set on its own.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.xlSplitTableWizard.Classes
{
    public class ListRecordValue
    {
        public Range ConditionRange { get; set; }
        public Workbook ConditionWorkBook { get; set; }
        public Worksheet ConditionWorkSheet { get; set; }
    }
}
