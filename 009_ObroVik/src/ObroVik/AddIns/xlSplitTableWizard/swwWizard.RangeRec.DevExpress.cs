/*
 * Declares RangeRec, a private struct nested in the swwWizard floating form that holds one Excel
 * range.
 */
using System;
using System.Windows.Forms;
using AdxHelper;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing.Drawing2D;
using System.Resources;
using MSForms = Microsoft.Vbe.Interop.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
namespace ObroVik.AddIns.xlSplitTableWizard {
	public class swwWizard : FloatingForm {
		/// <summary>
		/// Being private, only code inside swwWizard can create or read a RangeRec.
		/// </summary>
		private struct RangeRec {
			public Excel.Range Range { get; set; }
		}
	}
}
