/*
 * Hosts the comments panel (mainControls) inside an Excel task pane and relays Excel events to it.
 * The panel is created once, on load or after the pane is shown, and starts hidden. OnShown and
 * the DPI-change handler rescale the pane and make the panel visible. Selection changes and
 * command-bar updates reach the panel only while the pane is visible and the panel exists. When
 * appVersion is above 14, they pass only if the active window's handle equals this pane's host
 * handle. Closing clears shownForHost and turns off AddinManager's enableTaskPane flag.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Office.Interop.Excel;

using ObroVik.XL;
using ObroVik.MSO;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;
using ObroVik.Extensions;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlCommentsManager
{
    #region CommentsManagerTaskPane
    [System.Runtime.InteropServices.ComVisible(false)]
    internal partial class CommentsManagerTaskPane : ADXExcelTaskPane, ICommonTaskPane
    {
        private Microsoft.Office.Core.CommandBars cBars;
        private IContainer components;
        internal MainControls mainControls;

        #region Конструкция
        public CommentsManagerTaskPane()
        {
            InitializeComponent();
            resetDPI();
            ClientSize = new System.Drawing.Size(DPIUtils.GetDefaultPanelWidth(base.DPI), 300);
        }

        protected override void OnADXBeforeDPIChanged()
        {
            // The panel stays hidden from here until OnADXDPIChanged finishes rescaling.
            base.OnADXBeforeDPIChanged();
            if (mainControls != null)
                mainControls.Visible = false;
        }

        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);
            try
            {
                resetDPI();
                this.ResetDPI(dpi, dpiFactor, true, false);
            }
            finally
            {
                // This runs in finally, so the panel is shown again even if rescaling throws.
                if (mainControls != null)
                    mainControls.Visible = true;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (mainControls != null)
            {
                // Rescales the pane and its children to the current DPI before the panel, created
                // hidden in on_Load, becomes visible.
                this.ResetDPI(base.DPI, base.DPIFactor, true, false);
                mainControls.Visible = true;
            }              
        }

        private void resetDPI()
        {
            // The icon is rebuilt at 16 pixels scaled to the current DPI. It is recreated on every
            // DPI change.
            Icon = new System.Drawing.Icon(AddinImages.comments_manager_all_16_64, DPIUtils.GetDPISize(16, base.DPI),
                DPIUtils.GetDPISize(16, base.DPI));
        }
       
        #endregion Конструкция

        #region Перегруженные методы

        protected override void WndProc(ref Message m)
        {
            
            // Hide runs before the base class processes message 0x488, so base handling already
            // sees the pane hidden.
            if (m.Msg == 0x488)
            {
                Hide();
            }
            base.WndProc(ref m);

            if (m.Msg == XlTaskPanesManager.NotifyMessage)
            {
                // For the manager's notify message with WParam 4, a nonzero LParam enables the
                // pane's window and zero disables it. The IsHandleCreated check keeps the Handle
                // read from forcing a handle into existence.
                if (m.WParam.ToInt32() == 4)
                {
                    if (IsHandleCreated)
                        WinAPI.EnableWindow(this.Handle, m.LParam != IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Idempotent: repeated calls from on_Load and on_ADXAfterTaskPaneShow keep the first
        /// instance.
        /// </summary>
        void createMainControls()
        {
            //Создание контролов
            if (mainControls == null)
            {
                mainControls = new MainControls();
                mainControls.Parent = this;
                mainControls.Dock = DockStyle.Fill;
                // Sizes are computed after Parent and Dock are set, so the panel measures itself
                // against the filled pane.
                mainControls.ChangeSizes();
            }            
        }

        #endregion Перегруженные методы
        #region протопии
        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get
            {
                // The as cast yields null when the host application is not an Excel _Application.
                return AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            }
        }
        #endregion протопии

        #region Jбработчики событий
        /// <summary>
        /// Событие срабатывает при перемещении курсора по ячейкам листов
        /// </summary>
        private void onEvents_SheetSelectionChange(object sender, object sheet, object range)
        {
            if ((int)adxExcelUtils.Application.appVersion > 14)
            {
                Window w = ExcelApp.ActiveWindow;
                // Hwnd is read late-bound through reflection, and the non-public HostHandle is
                // read the same way from the pane's runtime type. Equal handles mean the active
                // window is the one this pane belongs to. Only then is the selection change
                // forwarded, as a command-bar update rather than a selection change.
                int hWnd = (int)w.GetType().InvokeMember("Hwnd", System.Reflection.BindingFlags.GetProperty, null, w, null);
                IntPtr excelHWND = (System.IntPtr)hWnd;
                IntPtr thisTaskPaneHWND = (System.IntPtr)this.GetType().InvokeMember("HostHandle", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, this, null);
                if (excelHWND == thisTaskPaneHWND)
                {
                    excelCommandBarsOnUpdate(false);
                }
            }
            else
            {
                // At appVersion 14 or lower, every selection change goes straight to the panel.
                ExcelSelectionChange();
            }
        }

        public void onCommandBars_Update()
        {
            adxUtils.WriteLine("@@@onCommandBars_Update", null);
            // While Excel's EnableEvents is off, the update is only logged and then skipped.
            if (adxExcelUtils.Application.excelApp.EnableEvents)
            {
                if ((int)adxExcelUtils.Application.appVersion > 14)
                {
                    Window w = ExcelApp.ActiveWindow;
                    int hWnd = (int)w.GetType().InvokeMember("Hwnd", System.Reflection.BindingFlags.GetProperty, null, w, null);
                    IntPtr excelHWND = (System.IntPtr)hWnd;
                    IntPtr thisTaskPaneHWND = (System.IntPtr)this.GetType().InvokeMember("HostHandle", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, this, null);
                    if (excelHWND == thisTaskPaneHWND)
                    {
                        excelCommandBarsOnUpdate(false);
                    }
                }
                else
                {
                    // At appVersion 14 or lower, the update is passed on without the window-handle
                    // match.
                    excelCommandBarsOnUpdate(false);
                }
            }
            else
            {
                adxUtils.WriteLine("@@@skip onCommandBars_Update", null);
            }
        }

        private void returnFocusToHost()
        {
            if (HostHandle != System.IntPtr.Zero)
            {
                WinAPI.SetFocus(HostHandle);
            }
        }
        private void on_VisibleChanged(object sender, EventArgs e)
        {
            if (this.RegionState == ADXRegionState.Docked)
                returnFocusToHost();
        }

        private void on_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            // After each show, a pane narrower than the DPI-scaled default width is widened to it.
            if (Width < DPIUtils.GetDefaultPanelWidth(base.DPI))
                Width = DPIUtils.GetDefaultPanelWidth(base.DPI);
            createMainControls();
            if (mainControls != null)
            {
                mainControls.setToolBarButtonsEnabled();
                mainControls.CheckControlsEnabled();
                // startPanel is true only on this path. WParam 1 is posted here and from
                // on_Activated, while on_ADXPostMessageReceived reacts only to
                // msg_set_menu_visible.
                this.ADXPostMessage(new IntPtr(1), IntPtr.Zero);
                excelCommandBarsOnUpdate(true);
                mainControls.ChangeSizesAsync();
            }
        }

        private void on_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {
            XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
        }

        /// <summary>
        /// Первая загрузка панели
        /// </summary>
        private void on_Load(object sender, EventArgs e)
        {
            Text = Localization.strings.ProductNameShort;
            createMainControls();
            // The panel is created hidden. OnShown rescales it and makes it visible.
            mainControls.Visible = false;
        }
        /// <summary>
        /// Смена выделения ячейки
        /// </summary>
        public void ExcelSelectionChange()
        {
            // Skipped while the pane is hidden, so the panel does not refresh on selection changes
            // it cannot show.
            if (!Visible) return;
            if (mainControls != null)
            {
                mainControls.ExcelSelectionChange();
            }
        }
        
        private void excelCommandBarsOnUpdate(bool startPanel)
        {
            if (!Visible) return;
            if (mainControls != null)
            {
                mainControls.ExcelCommandBarsOnUpdate(startPanel);
            }
        }

        private void on_ADXLeave(object sender, ADXLeaveEventArgs e)
        {
            if (mainControls != null)
                mainControls.PaneFocusLeave();
        }

        private void on_Activated(object sender, EventArgs e)
        {
            this.ADXPostMessage(new IntPtr(1), IntPtr.Zero);
        }

        private void on_Shown(object sender, EventArgs e)
        {
            this.ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
        }

        private void on_ADXKeyFilter(object sender, ADXKeyFilterEventArgs e)
        {
            e.Action = ADXKeyFilterAction.Local;
            // Ctrl+F and Ctrl+Alt+F are handed to Excel, and every other key stays in the pane.
            if ((e.Control && e.KeyCode == Keys.F) || (e.Control && e.Alt && e.KeyCode == Keys.F))
                e.Action = ADXKeyFilterAction.Excel;
        }

        private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            CloseTaskPane();
        }

        private void CloseTaskPane()
        {
            // Both the close button and ProcessUserClosesTaskPane end here.
            shownForHost = IntPtr.Zero;
            AddinManager.Getinstance().enableTaskPane = false;
        }
        IntPtr shownForHost = System.IntPtr.Zero;
        /// <summary>
        /// Post-message code: on_Shown posts it, and on_ADXPostMessageReceived answers it by
        /// calling UpdateForms on the container.
        /// </summary>
        IntPtr msg_set_menu_visible = new IntPtr(69);

        private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            if (e.WParam == msg_set_menu_visible)
            {
                // GetContainerControlType returns ExcelPaneContainer, so this type test matches
                // whenever a container exists.
                if (ContainerControl != null && ContainerControl is ExcelPaneContainer)
                    (ContainerControl as ExcelPaneContainer).UpdateForms(this.Handle);
                return;
            }
        }

        protected override Type GetContainerControlType()
        {
            return typeof(ExcelPaneContainer);
        }

        private void onCommentsManagerTaskPane_SizeChanged(object sender, EventArgs e)
        {

        }

        public void ProcessUserClosesTaskPane()
        {
            CloseTaskPane();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Jбработчики событий

    }
    #endregion CommentsManagerTaskPane
}
