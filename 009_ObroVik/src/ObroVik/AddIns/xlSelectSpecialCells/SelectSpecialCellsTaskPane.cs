/*
 * An Excel task pane that builds one docked MainControls child and decides on each show whether it
 * stays visible. The decision uses the item tag, the add-in's enableTaskPane flag and the host
 * window recorded at the first visible show. Work that must run after the current event is posted
 * to the pane as a WParam code and dispatched in on_ADXPostMessageReceived: menu update, settings
 * restore or focus to the sheet grid. While visible, the pane listens for workbook saves to reset
 * its selection, and it stops listening when hidden. DPI changes hide the child controls, rescale
 * them and the icon, then show them again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;

using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.xlSelectSpecialCells
{
    [ComVisible(false)]
    internal class SelectSpecialCellsTaskPane : ADXExcelTaskPane
    {
        /// <summary>
        /// Created in the constructor and hidden until shown. It is null only after Dispose, which
        /// is why handlers check it.
        /// </summary>
        internal MainControls mainControls = null;
        /// <summary>
        /// Chooses the icon in resetDPI and is set by InitControls. Values 0–3 set an icon; any
        /// other value keeps the current one.
        /// </summary>
        private int panelType = 0;
        internal bool ExcelEventsDisabled;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Host window recorded at the first visible show. While it is non-zero, later shows stay
        /// visible; the close button or the removal tag clears it.
        /// </summary>
        private IntPtr shownForHost = IntPtr.Zero;
        /// <summary>
        /// WParam codes sent through ADXPostMessage back to this pane and told apart in
        /// on_ADXPostMessageReceived.
        /// </summary>
        private readonly IntPtr msg_set_menu_visible = new IntPtr(0x0047),
            msg_set_expand_range = new IntPtr(0x0048),
            msg_set_focus_to_sheet = new IntPtr(0x0049);

        public SelectSpecialCellsTaskPane() : base()
        {
            // The wait cursor is reset in finally, even if building the controls throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                adxUtils.Fix9728ToShowToolTip(this);
                // A per-monitor-aware process whose thread context equals -3 gets its thread
                // switched to -4 before the designer code and child controls are created.
                if (DPIAwareAPI.GetProcessDpiAwareness() == DPIAwareAPI.PROCESS_PER_MONITOR_DPI_AWARE
                        && DPIAwareAPI.AreDpiAwarenessContextsEqual(DPIAwareAPI.GetThreadDpiAwarenessContext(), -3))
                {
                    DPIAwareAPI.SetThreadDpiAwarenessContext(-4);
                }

                this.InitializeComponent();
                // Replaces the designer's 350-pixel width with a DPI-dependent default and keeps
                // the height at 300.
                this.ClientSize = new System.Drawing.Size(DPIUtils.GetDefaultPanelWidth(this.DPI), 300);

                createMainControls();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Only posts a request; the focus change happens later, in ReturnFocusToHost, when the
        /// message is received.
        /// </summary>
        public void ReturnFocusToHostAsync()
        {
            this.ADXPostMessage(this.msg_set_focus_to_sheet, IntPtr.Zero);
        }

        public void ReturnFocusToHost()
        {
            // Climbs to the top-level window, then searches its descendants for a window of class
            // EXCEL7. If none is found, focus is left unchanged.
            var mainHandle = GetMainHandle(this.Handle);
            IntPtr grid = WinAPI.FindChildWindow(mainHandle, String.Empty, "EXCEL7", true);
            if (grid != IntPtr.Zero)
                WinAPI.SetFocus(grid);
        }

        public static IntPtr GetMainHandle(IntPtr child)
        {
            IntPtr current = child;
            IntPtr parent;
            // Stops once GetParent yields a value not above zero. A window without a parent is
            // returned as is.
            while ((parent = WinAPI.GetParent(current)).ToInt32() > 0)
                current = parent;
            return current;
        }

        /// <summary>
        /// The child controls stay hidden while rescaling; OnADXDPIChanged shows them again in
        /// finally, even if rescaling throws.
        /// </summary>
        protected override void OnADXBeforeDPIChanged()
        {
            base.OnADXBeforeDPIChanged();
            if (this.mainControls != null)
                this.mainControls.Visible = false;
        }

        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);
            try
            {
                resetDPI();
                ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, false);
            }
            finally
            {
                if (this.mainControls != null)
                    this.mainControls.Visible = true;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.mainControls != null)
                this.mainControls.Visible = true;
        }

        internal AddinManager module
        {
            get
            {
                return AddinManager.Getinstance();
            }
        }

        internal void InitControls(int inRibbon)
        {
            // Stored before resetDPI because the icon choice depends on it.
            this.panelType = inRibbon;
            resetDPI();
            this.mainControls.RestoreFormSettingsAsync();
        }

        private void createMainControls()
        {
            this.SuspendLayout();
            try
            {
                // The guard makes repeat calls do nothing.
                if (this.mainControls == null)
                {
                    this.mainControls = new MainControls(this);
                    this.mainControls.Visible = false;
                    this.mainControls.Parent = this;
                    this.mainControls.Dock = DockStyle.Fill;
                }
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            // Codes are matched by IntPtr equality; an unknown WParam is ignored.
            if (e.WParam == this.msg_set_menu_visible)
            {
                if (this.ContainerControl != null && this.ContainerControl is ExcelPaneContainer)
                    ((ExcelPaneContainer)this.ContainerControl).UpdateForms(this.Handle);
            }
            else if (e.WParam == this.msg_set_expand_range)
            {
                this.mainControls.RestoreFormSettingsAsync();
            }
            else if (e.WParam == this.msg_set_focus_to_sheet)
            {
                this.ReturnFocusToHost();
            }
        }

        private void resetDPI()
        {
            var iconSize = DPIUtils.GetDPISize(16, this.DPI);
            // Cases 0, 1 and 3 use the same special-cells image and case 2 the select-by-value
            // image.
            switch (this.panelType)
            {
                case 0:
                    this.Icon = new Icon(AddinImages.select_special_cells_all_16_64, iconSize, iconSize);
                    return;
                case 1:
                    this.Icon = new Icon(AddinImages.select_special_cells_all_16_64, iconSize, iconSize);
                    return;
                case 2:
                    this.Icon = new Icon(AddinImages.select_by_value_all_16_64, iconSize, iconSize);
                    return;
                case 3:
                    this.Icon = new Icon(AddinImages.select_special_cells_all_16_64, iconSize, iconSize);
                    return;
                default:
                    return;
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x488)
                this.Hide();

            base.WndProc(ref m);

            // After base handling, a NotifyMessage with WParam 4 enables the window when LParam is
            // non-zero and disables it when LParam is zero, but only once a handle exists.
            if (m.Msg == XlTaskPanesManager.NotifyMessage )
            {
                if (m.WParam.ToInt32() == 4
                    && this.IsHandleCreated)
                    WinAPI.EnableWindow(this.Handle, m.LParam != IntPtr.Zero);
            }
        }

        protected override void CreateHandle()
        {
            // The thread DPI context is taken from the host before the pane's handle exists, and
            // the child controls then create their own handles.
            DPIAwareAPI.SetThreadDPIContext(this.HostHandle);
            base.CreateHandle();
            this.mainControls.NeedCreateHandle();
        }

        protected override Type GetContainerControlType()
        {
            return typeof(ExcelPaneContainer);
        }

        private void on_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            // reset select range to expand range
            if (this.mainControls != null)
                this.setSelectExpandRangeAsync();
        }

        private void setSelectExpandRangeAsync()
        {
            // A separate STA thread sleeps 100 ms and then posts msg_set_expand_range, so the show
            // event returns at once and the restore runs later through on_ADXPostMessageReceived.
            var forceThread = new Thread(() =>
            {
                Thread.Sleep(100);
                this.ADXPostMessage(this.msg_set_expand_range, IntPtr.Zero);
            });
            forceThread.SetApartmentState(ApartmentState.STA);
            forceThread.Start();
        }

        private void on_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {
            XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
        }

        private void on_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {
            // The pane is disabled while a cell is edited; on_ADXAfterCellEdit enables it again.
            adxUtils.EnableControl(this, false);
        }

        private void on_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {
            adxUtils.EnableControl(this, true);
        }

        private void on_VisibleChanged(object sender, EventArgs e)
        {
            // Only a floating pane hands focus back when its visibility changes.
            if (this.RegionState == ADXRegionState.Floating)
                this.returnFocusToHost();
        }

        private void returnFocusToHost()
        {
            // Focuses the host window itself, unlike ReturnFocusToHost, which targets the grid. It
            // does nothing when there is no host.
            if (this.HostHandle != IntPtr.Zero)
                WinAPI.SetFocus(this.HostHandle);
        }

        private void on_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
        {
            // Pairs with the subscription made in on_ADXBeforeTaskPaneShow.
            AddinManager.Getinstance().events.WorkbookAfterSave -= this.on_WorkbookAfterSave;
            this.returnFocusToHost();
        }

        private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            ((AddinManager)module).enableTaskPane = false;
            // After a close, the next show is decided only by the item tag, because both the flag
            // and the recorded host are cleared.
            this.shownForHost = IntPtr.Zero;
        }

        private void on_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            this.ADXPostMessage(this.msg_set_menu_visible, IntPtr.Zero);

            try
            {
                // The removal tag forgets the recorded host before visibility is computed.
                if (this.Item.Tag != null && (string)this.Item.Tag == XlTaskPanesManager.RemoveShownForHostTag)
                    this.shownForHost = IntPtr.Zero;

                // && binds tighter than ||, so the pane is visible if the tag is
                // ShownFromRibbonTag, the add-in flag is set, or a host is recorded.
                this.Visible = this.Item.Tag != null && (string)this.Item.Tag == XlTaskPanesManager.ShownFromRibbonTag ||
                    module.enableTaskPane == true || this.shownForHost != IntPtr.Zero;
            }
            finally
            {
                // The flag and tag are one-shot and are cleared on every show attempt, even on
                // exception. The first visible show records the current host.
                module.enableTaskPane = false;
                this.Item.Tag = null;
                if (this.shownForHost == IntPtr.Zero && this.Visible)
                    this.shownForHost = this.HostHandle;
            }
            if (this.Visible == true)
            {
                XlTaskPanesManager.CheckTaskPaneUserSize(this, 0);

                this.mainControls?.mainTemplate?.BottomPanel?.UpdateState();

                AddinManager.Getinstance().events.WorkbookAfterSave += this.on_WorkbookAfterSave;
            }
        }

        private void on_Shown(object sender, EventArgs e)
        {
            this.ADXPostMessage(this.msg_set_menu_visible, IntPtr.Zero);
        }

        private void on_ADXKeyFilter(object sender, ADXKeyFilterEventArgs e)
        {
            // disable translate accelerator to global ribbon handle ctrl + F key
            // to prevent calling the ribbon Find command under Ctrl+F hotkey in Search textbox
            e.Action = ADXKeyFilterAction.PassToHost;

            if (e.Control && e.KeyCode == Keys.F ||
                e.Control && e.Alt && e.KeyCode == Keys.F)
            {
                e.Action = ADXKeyFilterAction.TranslateAccelerator;
            }
        }

        private void on_WorkbookAfterSave(object sender, object workbook, bool success)
        {
            // The selection is reset only when this pane's host is Excel's active window, so panes
            // on other windows keep theirs.
            var activeWin = adxExcelUtils.GetActiveWindowHandle(adxExcelUtils.Application.excelApp);
            if (this.HostHandle == activeWin && this.mainControls != null)
                this.mainControls.ResetSelection(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();

                if (this.mainControls != null)
                {
                    // Setting the field to null makes the later null checks in the handlers skip
                    // the disposed controls.
                    this.mainControls.Dispose();
                    this.mainControls = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer sets a 350×300 size and wires every event handler; the constructor then
        /// overrides the width.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectSpecialCellsTaskPane));
            this.SuspendLayout();
            // 
            // SelectSpecialCellsTaskPane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = false;
            this.BackColor = Color.White;
            this.ClientSize = new System.Drawing.Size(350, 300);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SelectSpecialCellsTaskPane";
            this.Text = "Select Special Cells";
            this.ADXBeforeTaskPaneShow += new ObroVik.XL.ADXBeforeTaskPaneShowEventHandler(this.on_ADXBeforeTaskPaneShow);
            this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.on_ADXAfterTaskPaneShow);
            this.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(this.on_ADXAfterTaskPaneHide);
            this.ADXBeforeCellEdit += new ADXBeforeCellEditEventHandler(this.on_ADXBeforeCellEdit);
            this.ADXAfterCellEdit += new ADXAfterCellEditEventHandler(this.on_ADXAfterCellEdit);
            this.ADXKeyFilter += new ADXKeyFilterEventHandler(this.on_ADXKeyFilter);
            this.ADXSplitterMove += new ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.on_ADXSplitterMove);
            this.VisibleChanged += this.on_VisibleChanged;
            this.Shown += this.on_Shown;
            this.ADXPostMessageReceived += on_ADXPostMessageReceived;
            this.ADXCloseButtonClick += new ObroVik.XL.ADXCloseButtonClickEventHandler(this.on_ADXCloseButtonClick);
            this.ResumeLayout(false);
        }
    }
}
