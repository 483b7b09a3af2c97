/*
 * Runs a task pane that hosts a ContentView and decides, each time the pane is about to appear,
 * whether it should be shown. on_BeforeShow combines the item tag, AddinManager's enableTaskPane
 * flag and the remembered host handle in shownForHost. It then resets the flag and the tag, so
 * each request counts for one show only. On show, the pane posts msg_set_menu_visible to itself;
 * InspectorPane_ADXPostMessageReceived catches it and asks the container to update its forms.
 * While a cell is being edited, the toolbar and tree are disabled. Redraw is locked between the
 * before- and after-DPI events, and splitter drags that would shrink the pane below the default
 * panel width are cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.XL;
using Microsoft.Office.Core;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;
namespace ObroVik.AddIns.xlCellInspector
{
    public class InspectorPane :ADXExcelTaskPane
    {

        private ContentView contentView;
        private System.ComponentModel.IContainer components;
        public InspectorPane()
        {
            // Zero means the pane has not been shown for any host yet; on_BeforeShow uses it as a
            // third reason to show.
            this.shownForHost = System.IntPtr.Zero;

            #region UM_CONST_DECLARATIONS
            // This value is both posted on show and matched in
            // InspectorPane_ADXPostMessageReceived, so both places must use the same number.
            this.msg_set_menu_visible = (System.IntPtr)73;
            #endregion
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                InitializeComponent();
                this.resetDPI();
                this.Text = Utilites.GetProductNameShort(true);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }

        #region Form region
        #region Private members

        private System.IntPtr shownForHost ;
        private System.IntPtr msg_set_menu_visible;
        #endregion
        #region Resizing
        private void resetDPI()
        {
            // The product icon is rebuilt at a 16-pixel size scaled to the current DPI.
            this.Icon = new System.Drawing.Icon(Utilites.GetIcon(true), ObroVik.AddIns.Common.DPIUtils.GetDPISize(16, DPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(16, DPI));
        }
        protected override void OnADXBeforeDPIChanged()
        {
            base.OnADXBeforeDPIChanged();
            // Redraw is locked here and unlocked only in OnADXDPIChanged's finally block, so these
            // two overrides must stay paired.
            NativeMethods.WinAPI.LockWindowUpdate(this.Handle);
        }
        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);
            this.SuspendLayout();
            try
            {
                // Both the pane's own icon and the base layout are reset for the new DPI before
                // repainting.
                this.resetDPI();
                this.ResetDPI(dpi, dpiFactor);
                this.Invalidate();
            }
            finally
            {
                this.ResumeLayout();
                NativeMethods.WinAPI.LockWindowUpdate(System.IntPtr.Zero);
            }
        }
        #endregion

        #region WndProc
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // This message hides the pane, but it still falls through to the base handler.
            if (m.Msg == 1160)
                ((ObroVik.Extensions.ADXForm)this).Hide();

            //WM_MOUSEWHEEL
            if (m.Msg == 0x020A)
            {
                // Mouse-wheel messages are consumed here with a zero result and never reach the
                // base handler.
                m.Result = IntPtr.Zero;
                return;
            }

            base.WndProc(ref m);
        }
        #endregion
        #region Private method
        private void onADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            // The posted message is handled later in InspectorPane_ADXPostMessageReceived, which
            // updates the container's forms.
            base.ADXPostMessage(this.msg_set_menu_visible, System.IntPtr.Zero);
            
            // The content view is built on the first show only; UpdateCellAddress runs just at
            // that point.
            if (this.contentView == null)
            {
                this.contentView = new ContentView(true);
                this.contentView.Parent = this;
                this.contentView.Dock = System.Windows.Forms.DockStyle.Fill;
                this.contentView.Size = this.ClientSize;

                this.contentView.UpdateCellAddress();

            }

             // The toolbar is re-enabled on every show, which undoes any disable left over from a
             // cell edit.
             this.contentView.EnableToolbarPanel(true);
             ((ObroVik.Extensions.ADXForm)this).Activate();
            if (this.contentView != null)
            {
                this.contentView.Focus();
            }
        }

        private void on_Shown(object sender, System.EventArgs e)
        {
             base.ADXPostMessage(this.msg_set_menu_visible, System.IntPtr.Zero); 
        }

        private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            // Clearing both the flag and the host handle means the next on_BeforeShow shows the
            // pane only if the ribbon tag is set or the flag is raised again.
            AddinManager.Getinstance().enableTaskPane = false;
            this.shownForHost = IntPtr.Zero;
        }
        private void enableButtons(bool enabled)
        {
            if (contentView == null)
                return;
            contentView.EnableToolbarPanel(enabled);
            // The tree's window is disabled as well, so it takes no input while a cell edit is in
            // progress.
            NativeMethods.WinAPI.EnableWindow(contentView.treeContent.Handle, enabled);
        }
        private void on_BeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {
            this.enableButtons(false);
        }
        private void on_AfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {
            this.enableButtons( true);
        }
        private void on_SplitterMove(object sender, ADXSplitterMoveEventArgs e)
        {
            // A drag is cancelled only when it narrows the pane below the default width; for
            // example, with a default of 250, Width 300 and a new width of 200, it is cancelled,
            // while widening is always allowed.
            if (e.NewRegionSize.Width < DPIUtils.GetDefaultPanelWidth(DPI))
            {
                if ((this.Width - e.NewRegionSize.Width) > 0)
                {
                    e.Cancel = true;
                }
            }
        }
        private void on_BeforeShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            try
            {
                // The remove tag makes the pane forget its host, so that host no longer forces a
                // show.
                if (this.Item.Tag == XlTaskPanesManager.RemoveShownForHostTag)
                    this.shownForHost = IntPtr.Zero;

                // Any one of three conditions is enough: a ribbon request, the manager flag, or an
                // earlier show for a host.
                bool show = this.Item.Tag == XlTaskPanesManager.ShownFromRibbonTag
                    || AddinManager.Getinstance().enableTaskPane
                    || this.shownForHost != IntPtr.Zero;
                this.Visible = show;
                if (show)
                {
                    try
                    {

                        System.Drawing.Icon icn = Utilites.GetIcon(true);
                        string controlDetails = string.Empty;
                        ObroVik.AddIns.XL.LaunchConditions.lcKind[] checks = new ObroVik.AddIns.XL.LaunchConditions.lcKind[] { ObroVik.AddIns.XL.LaunchConditions.lcKind.lcKindExcel };
                        // If the launch check returns AbortLoad, the pane is hidden again; any
                        // exception from the check is swallowed and the pane stays visible.
                        if (ObroVik.AddIns.XL.LaunchConditions.Check(icn, controlDetails, checks) == ObroVik.AddIns.XL.LaunchConditions.CheckResult.AbortLoad)
                        {
                            this.Visible = false;
                        }
                    }
                    catch (System.Exception)
                    {

                    }
                }
            }
            finally
            {
                // This runs on every path, so the flag and the tag affect only one show decision.
                AddinManager.Getinstance().enableTaskPane = false;
                //Reset tag
                this.Item.Tag = null;
                // The host handle is recorded the first time the pane ends up visible, and kept
                // after that.
                if (this.shownForHost == IntPtr.Zero && this.Visible == true)
                    this.shownForHost = HostHandle;

            }
            if (this.Visible == true)
            {
                XlTaskPanesManager.CheckTaskPaneUserSize(this, 0);
                ContentView cv = contentView;
                // Each link is checked for null before the bottom panel refreshes its state,
                // because the view may not exist yet.
                if ((object)cv != null)
                {
                    Templates.TaskPaneTemplate mt = cv.mainTemplate;
                    if ((object)mt != null)
                    {
                        AdxControls.BottomPanel bp = mt.BottomPanel;
                        if ((object)bp != null)
                            bp.UpdateState();
                    }
                }
            }
        }
        #endregion
        private void InspectorPane_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            // Every other posted message is ignored here.
            if (e.WParam != this.msg_set_menu_visible)
                return;

            // The forms are updated only when the container is an ExcelPaneContainer.
            if ((base.ContainerControl!=null) && (base.ContainerControl is ExcelPaneContainer))
                (base.ContainerControl as ExcelPaneContainer).UpdateForms(this.Handle);
        }
        #endregion
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Region Component Designer
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // InspectorPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.Color.White;   
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "InspectorPane";
            this.Padding = new System.Windows.Forms.Padding(5, 0, 6, 0);
            this.Text = "InspectorPane";
            this.ADXBeforeTaskPaneShow += new ObroVik.XL.ADXBeforeTaskPaneShowEventHandler(this.on_BeforeShow);
            this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.onADXAfterTaskPaneShow);
            this.ADXBeforeCellEdit += new ObroVik.XL.ADXBeforeCellEditEventHandler(this.on_BeforeCellEdit);
            this.ADXAfterCellEdit += new ObroVik.XL.ADXAfterCellEditEventHandler(this.on_AfterCellEdit);
            this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.InspectorPane_ADXPostMessageReceived);
            this.ADXCloseButtonClick += new ObroVik.XL.ADXCloseButtonClickEventHandler(this.on_ADXCloseButtonClick);
            this.ADXSplitterMove += new ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.on_SplitterMove);
            this.Shown += new System.EventHandler(this.on_Shown);

            this.ResumeLayout(false);
        }
        #endregion

    }
}
