/*
 * Builds a WorkbookInfo for an open Excel workbook, storing the workbook object and copying its
 * full name.
 */
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.XLConsolidate.Actions {
  [ComVisible(false)]
  class OpenedWorkbookInfo : WorkbookInfo {
    public OpenedWorkbookInfo(Workbook book) : base(false) {
      this.Book = book;
      // The name is copied once, when the object is built.
      this.FullName = this.Book.FullName;
    }
  }
}
