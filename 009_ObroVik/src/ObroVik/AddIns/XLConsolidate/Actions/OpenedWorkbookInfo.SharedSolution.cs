/*
 * Wraps an Excel workbook that is already open as a WorkbookInfo, keeping the workbook object and
 * its full path.
 */
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using SharedSolution4NetFrw;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLConsolidate.Actions
{
    [ComVisible(false)]
    class OpenedWorkbookInfo : WorkbookInfo {

        #region Constructor
        public OpenedWorkbookInfo(Microsoft.Office.Interop.Excel.Workbook book) : base(false) {
            Book = book;
            // Book must be set first because FullName is read from it; a null book fails here.
            FullName = Book.FullName;
        }
        #endregion Constructor 

    }
}
