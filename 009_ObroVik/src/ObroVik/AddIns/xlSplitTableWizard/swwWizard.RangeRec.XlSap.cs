/*
 * Gives the swwWizard form's private RangeRec struct a property that holds an Excel Range.
 */
using System;
using System.Windows.Forms;

using ObroVik.MSO;
using ObroVik.XL;

using Microsoft.Office.Interop.Excel;

using XlSap.Extensions;
using XlSap.Extensions.Excel;
using XlSap.Versions;

namespace ObroVik.AddIns.xlSplitTableWizard {
    public partial class swwWizard : AdxHelper.FloatingForm {
        private partial struct RangeRec {
            /// <summary>
            /// This stays null until it is assigned, because an auto-property starts at its default
            /// value.
            /// </summary>
            public Range Range { get; set; }
        }
    }
}
