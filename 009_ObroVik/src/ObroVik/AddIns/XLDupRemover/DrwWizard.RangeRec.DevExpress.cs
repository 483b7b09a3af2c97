/*
 * Declares RangeRec, a struct nested in the DrwWizard floating form that holds one Excel range.
 */
using System;
using System.Windows.Forms;
using AdxHelper;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using SharedFrw4NetFrw;
using DevExpress.XtraGrid.Columns;
namespace ObroVik.AddIns.XLDupRemover {
	/// <summary>
	/// Hides the form from COM clients even if the assembly is COM-visible.
	/// </summary>
	[ComVisible(false)]
	public class DrwWizard : FloatingForm {
		/// <summary>
		/// Copying a RangeRec copies only the reference, so every copy points at the same Range
		/// object.
		/// </summary>
		internal struct RangeRec {
			public Excel.Range Range { get; set; }
		}
	}
}
