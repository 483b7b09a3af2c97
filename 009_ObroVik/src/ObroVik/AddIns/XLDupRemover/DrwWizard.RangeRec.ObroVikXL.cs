/*
 * Declares a record type inside the DrwWizard form that carries one Excel Range.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using ObroVik.XL;


namespace ObroVik.AddIns.XLDupRemover {
    [ComVisible(false)]
    public partial class DrwWizard : AdxHelper.FloatingForm {
        /// <summary>
        /// Because this is a struct, every copy refers to the same Range object.
        /// </summary>
        internal struct RangeRec {
            public Range Range { get; set; }
        }
    }
}
