using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlCellInspector
{
    public partial class ContentView
    {
        Excel.AppEvents_Event excelEvents;

        /// <summary>Follows Excel: workbooks, windows, sheets, the selection and cell changes.</summary>
        void connectExcelEvents()
        {
            // With no application, or one without these events, nothing is subscribed and
            // disconnect does nothing.
            excelEvents = ObroVik.AddIns.XL.adxExcelUtils.Application?.excelApp as Excel.AppEvents_Event;
            if (excelEvents == null)
                return;
            // Connect only after a disconnect, or each handler runs twice.
            excelEvents.WorkbookNewSheet += onExcel_WorkbookNewSheet;
            excelEvents.WorkbookOpen += onExcel_WorkbookOpen;
            excelEvents.WorkbookActivate += onExcel_WorkbookActivate;
            excelEvents.WindowDeactivate += onExcel_WindowDeactivate;
            excelEvents.WindowActivate += onExcel_WindowActivate;
            excelEvents.SheetSelectionChange += onExcel_SheetSelectionChange;
            excelEvents.SheetActivate += onExcel_SheetActivate;
            excelEvents.SheetChange += onExcel_SheetChange;
        }

        void disconnectExcelEvents()
        {
            if (excelEvents == null)
                return;
            excelEvents.WorkbookNewSheet -= onExcel_WorkbookNewSheet;
            excelEvents.WorkbookOpen -= onExcel_WorkbookOpen;
            excelEvents.WorkbookActivate -= onExcel_WorkbookActivate;
            excelEvents.WindowDeactivate -= onExcel_WindowDeactivate;
            excelEvents.WindowActivate -= onExcel_WindowActivate;
            excelEvents.SheetSelectionChange -= onExcel_SheetSelectionChange;
            excelEvents.SheetActivate -= onExcel_SheetActivate;
            excelEvents.SheetChange -= onExcel_SheetChange;
            // Cleared so a second disconnect does nothing and connect can run again.
            excelEvents = null;
        }
    }
}
