/*
 * Pairs a work range with its header range, held as Excel Range objects in WizardValue and as
 * address strings in WizardValueString.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.xlSplitTableWizard.Classes
{
    public class WizardValue
    {
        public Range WorkRange { get; set; }
        public Range HeaderRange { get; set; }
    }

    public class WizardValueString
    {
        public string WorkRangeAddress { get; set; }
        public string HeaderRangeAddress { get; set; }
    }
}
