/*
 * Wraps a workbook Excel already has open as a WorkbookInfo, passing false to the base
 * constructor.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using XlSap.Extensions;

namespace ObroVik.AddIns.XLConsolidate.Actions {
    [ComVisible(false)]
    class OpenedWorkbookInfo : WorkbookInfo {
        public OpenedWorkbookInfo(Workbook book) : base(false) {
            Book = book;
            // This reads through Book, so the assignment above must run first.
            FullName = Book.FullName;
        }
    }
}
