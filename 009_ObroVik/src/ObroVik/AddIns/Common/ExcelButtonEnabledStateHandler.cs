/*
 * Enables or disables a fixed set of command bar and ribbon controls in response to Excel sheet
 * and window events. The constructor stores both control collections and subscribes at once to
 * five application events. Each handler works out a state and calls EnableButtons, which sets
 * every control and then raises EnabledChanged with that state. With the one-argument constructor
 * no controls are touched, and EnabledChanged is the only output.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
    using Excel = Microsoft.Office.Interop.Excel;

    [ComVisible(false)]
    public sealed class ExcelButtonEnabledStateHandler
    {
        /// <summary>
        /// Either collection may be null, and null entries inside it are skipped.
        /// </summary>
        private IEnumerable<ObroVik.MSO.ADXCommandBarControl> commandbarControls = null;
        private IEnumerable<ObroVik.MSO.IADXRibbonComponent> ribbonControls = null;

        public ExcelButtonEnabledStateHandler(ObroVik.MSO.ADXExcelAppEvents excelAppEvents, IEnumerable<ObroVik.MSO.ADXCommandBarControl> commandbarControls, IEnumerable<ObroVik.MSO.IADXRibbonComponent> ribbonControls)
        {
            this.commandbarControls = commandbarControls;
            this.ribbonControls = ribbonControls;

            this.ConnectEvents(excelAppEvents);
        }
        public ExcelButtonEnabledStateHandler(ObroVik.MSO.ADXExcelAppEvents excelAppEvents) : this(excelAppEvents, null, null)
        {
        }

        /// <summary>
        /// Called once from the constructor; a second call would attach every handler twice, and
        /// each event would then update the controls twice.
        /// </summary>
        private void ConnectEvents(ObroVik.MSO.ADXExcelAppEvents excelAppEvents)
        {
            excelAppEvents.SheetActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
            excelAppEvents.SheetDeactivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetDeactivate);
            excelAppEvents.WindowActivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowActivate);
            excelAppEvents.WindowDeactivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowDeactivate);
            excelAppEvents.WindowResize += new ObroVik.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowResize);
        }

        [ComVisible(false)]
        public delegate void EnabledChangedEventHandler(object sender, bool enabled);

        public event EnabledChangedEventHandler EnabledChanged = null;

        /// <summary>
        /// Command bar controls are set before ribbon controls, and EnabledChanged fires after
        /// both, so subscribers see controls already updated. The event is raised on every call,
        /// even when the state has not changed.
        /// </summary>
        public void EnableButtons(bool enabled)
        {
            this.EnableCommandbarControls(enabled);
            this.EnableRibbonControls(enabled);
            if (this.EnabledChanged == null) return;
            this.EnabledChanged(this, enabled);
        }
        private void EnableRibbonControls(bool enabled)
        {
            if (this.ribbonControls == null) return;
            foreach (ObroVik.MSO.IADXRibbonComponent button in this.ribbonControls)
                if (button != null) button.Enabled = enabled;
        }
        private void EnableCommandbarControls(bool enabled)
        {
            if (this.commandbarControls == null) return;
            foreach (ObroVik.MSO.ADXCommandBarControl button in this.commandbarControls)
                if (button != null) button.Enabled = enabled;
        }

        /// <summary>
        /// hostObj is the sheet just activated, so it is tested directly.
        /// </summary>
        private void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            EnableButtons(ObroVik.AddIns.XL.adxWorksheetUtils.IsWorksheet(hostObj));
        }

        /// <summary>
        /// Follows the application's current ActiveSheet rather than the sheet being left. With no
        /// active sheet, the state is left unchanged.
        /// </summary>
        private void adxExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            object ActiveSheet = null;
            try
            {
                ActiveSheet = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveSheet;
                if (ActiveSheet != null)
                {
                    EnableButtons(ObroVik.AddIns.XL.adxWorksheetUtils.IsWorksheet(ActiveSheet));
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(ActiveSheet);
            }
        }
        /// <summary>
        /// WindowState is read late-bound using Excel's culture. The buttons are enabled only when
        /// the window is not minimized and shows a worksheet, so a minimized window disables them
        /// even over a worksheet.
        /// </summary>
        private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            object ActiveSheet = null;
            try
            {
                Excel.XlWindowState windowState = (Excel.XlWindowState)window.GetType().InvokeMember("WindowState", System.Reflection.BindingFlags.GetProperty, null, window, null, ObroVik.AddIns.XL.adxExcelUtils.Application.excelCulture);
                ActiveSheet = ((Excel.Window)window).ActiveSheet;
                EnableButtons(windowState != Excel.XlWindowState.xlMinimized && ObroVik.AddIns.XL.adxWorksheetUtils.IsWorksheet(ActiveSheet));
            }
            finally
            {
                adxUtils.ReleaseComObject(ActiveSheet);
            }
        }

        /// <summary>
        /// This handler only ever disables: it does so when no workbook is active or at most one is
        /// open. With Count 1 it disables; with two open and one active, the state is left as it
        /// was.
        /// </summary>
        private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            Excel.Workbooks Workbooks = null;
            Excel.Workbook workbook = null;
            try
            {
                workbook = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveWorkbook;
                Workbooks = ObroVik.AddIns.XL.adxExcelUtils.Application.Workbooks;
                if (workbook == null || Workbooks.Count <= 1)
                {
                    EnableButtons(false);
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(workbook);
                adxUtils.ReleaseComObject(Workbooks);
            }
        }

        /// <summary>
        /// Uses the same rule as WindowActivate, so minimizing disables the buttons and restoring
        /// over a worksheet enables them again.
        /// </summary>
        private void adxExcelEvents_WindowResize(object sender, object hostObj, object window)
        {
            object ActiveSheet = null;
            try
            {
                Excel.XlWindowState windowState = (Excel.XlWindowState)window.GetType().InvokeMember("WindowState", System.Reflection.BindingFlags.GetProperty, null, window, null, ObroVik.AddIns.XL.adxExcelUtils.Application.excelCulture);
                ActiveSheet = ((Excel.Window)window).ActiveSheet;
                EnableButtons(windowState != Excel.XlWindowState.xlMinimized && ObroVik.AddIns.XL.adxWorksheetUtils.IsWorksheet(ActiveSheet));
            }
            finally
            {
                adxUtils.ReleaseComObject(ActiveSheet);
            }
        }
    }
}
