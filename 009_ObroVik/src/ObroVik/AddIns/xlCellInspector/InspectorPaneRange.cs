/*
 * Hosts a ContentView in an Excel task pane and decides, before every show, whether the pane may
 * appear. on_BeforeShow combines the item's Tag, the AddinManager enableTaskPane flag and
 * shownForHost, then runs a launch-condition check. It always clears the flag and Tag afterwards.
 * After the pane is shown, the ContentView is created on first use, and a message is posted back
 * to the pane; InspectorPane_ADXPostMessageReceived then asks the ExcelPaneContainer to update its
 * forms. While a cell is being edited, the toolbar and tree are disabled, and DPI changes are
 * painted only once window updates are unlocked.
 */
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlCellInspector;
using LaunchConditions = ObroVik.AddIns.XL.LaunchConditions;
using ObroVik.Extensions;
using ObroVik.NativeMethods;
using ObroVik.XL;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlCellInspector
{
    public class InspectorPaneRange : ADXExcelTaskPane
    {
        /// <summary>
        /// Stays null until the first after-show event, so enableButtons and the BottomPanel update
        /// must tolerate null.
        /// </summary>
        private ContentView contentView;
        private IContainer components;

        /// <summary>
        /// The wait cursor is restored in the finally block even if component setup or icon loading
        /// throws.
        /// </summary>
        public InspectorPaneRange()
        {
            shownForHost = IntPtr.Zero;
            msg_set_menu_visible = new IntPtr(0x49);
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                InitializeComponent();
                resetDPI();
                Text = Utilites.GetProductNameShort(false);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Handle of the host the pane was last shown for; zero means none. It is set in
        /// on_BeforeShow's finally block and cleared by the close button or by
        /// RemoveShownForHostTag.
        /// </summary>
        private IntPtr shownForHost;
        /// <summary>
        /// Posted to this pane through ADXPostMessage and matched by WParam in
        /// InspectorPane_ADXPostMessageReceived.
        /// </summary>
        private IntPtr msg_set_menu_visible;

        private void resetDPI()
        {
            // Rebuilt from the constructor and after every DPI change, so the 16-pixel icon
            // follows the current DPI.
            Icon = new Icon(Utilites.GetIcon(true), DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
        }

        protected override void OnADXBeforeDPIChanged()
        {
            base.OnADXBeforeDPIChanged();
            // Locks repainting until OnADXDPIChanged unlocks it in its finally block; the two
            // overrides must stay paired.
            WinAPI.LockWindowUpdate(Handle);
        }

        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);
            SuspendLayout();
            try
            {
                resetDPI();
                this.ResetDPI(dpi, dpiFactor, true, false);
                Invalidate();
            }
            finally
            {
                ResumeLayout();
                WinAPI.LockWindowUpdate(IntPtr.Zero);
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The pane hides itself, but the message still reaches base.WndProc below.
            if (m.Msg == 0x488) //WM_TASKPANE_GOINGAWAY
            {
                this.Hide();
            }

            // Mouse-wheel messages are answered with zero and never reach the base handler.
            if (0x020A == m.Msg) //WM_MOUSEWHEEL
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        private void onADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            // Posting defers the container update until this message is received, after the show
            // completes.
            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
            if (contentView == null)
            {
                contentView = new ContentView(false);
                contentView.Parent = this;
                contentView.Dock = DockStyle.Fill;
                contentView.Size = ClientSize;
                contentView.UpdateCellAddress();
            }
            // Runs on every show, not only on creation, so a toolbar left disabled is switched
            // back on.
            contentView.EnableToolbarPanel(true);
            this.Activate();
            if (contentView != null)
                contentView.Focus();
        }

        private void on_Shown(object sender, EventArgs e)
        {
            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
        }
        private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            // After closing, a later before-show keeps the pane hidden unless the ribbon tag or
            // the flag is set again.
            AddinManager.Getinstance().enableTaskPane = false;
            shownForHost = IntPtr.Zero;
        }
        private void enableButtons(bool enabled)
        {
            if (contentView == null)
                return;
            contentView.EnableToolbarPanel(enabled);
            // Besides the toolbar, the tree's window is enabled or disabled directly through
            // Win32.
            WinAPI.EnableWindow(contentView.treeContent.Handle, enabled);
        }
        private void on_BeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {
            enableButtons(false);
        }

        private void on_AfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {
            enableButtons(true);
        }
        private void on_SplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {
            // Cancels a move that would narrow the region below the default panel width, but only
            // while the pane is wider than the requested width.
            if (e.NewRegionSize.Width < DPIUtils.GetDefaultPanelWidth(DPI))
            {
                if (this.Width - e.NewRegionSize.Width > 0)
                {
                    e.Cancel = true;
                }
            }
        }

        private void on_BeforeShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            try
            {
                // Clearing first means the remove tag forgets the previous host before
                // shownForHost is tested below.
                if (Item.Tag == XlTaskPanesManager.RemoveShownForHostTag)
                    shownForHost = IntPtr.Zero;

                // Visible if opened from the ribbon, or if the one-shot flag is set, or if the
                // pane was already shown for a host.
                bool show = (Item.Tag == XlTaskPanesManager.ShownFromRibbonTag);
                if (!show)
                    show = (AddinManager.Getinstance().enableTaskPane || shownForHost != IntPtr.Zero);

                this.Visible = show;
                if (show)
                {
                    try
                    {
                        Icon icon = Utilites.GetIcon(true);
                        string m = string.Empty;
                        LaunchConditions.lcKind[] cs = new LaunchConditions.lcKind[1];
                        cs[0] = LaunchConditions.lcKind.lcEventsAllowed;
                        // A failed lcEventsAllowed check hides the pane again; an exception from
                        // the check leaves it visible.
                        LaunchConditions.CheckResult r = LaunchConditions.Check(icon, m, cs);
                        if (r == LaunchConditions.CheckResult.frFailed)
                        {
                            this.Visible = false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            finally
            {
                // Flag and Tag are consumed on every call, so each later show needs them set anew.
                AddinManager.Getinstance().enableTaskPane = false;
                Item.Tag = null;

                // Records the host only on the first visible show; a remembered handle is kept.
                if ((shownForHost == IntPtr.Zero) && this.Visible)
                    shownForHost = HostHandle;
            }
            if (this.Visible)
            {
                XlTaskPanesManager.CheckTaskPaneUserSize(this, 0);

                contentView
                    ?.mainTemplate
                    ?.BottomPanel
                    ?.UpdateState();
            }
        }

        private void InspectorPane_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            if (e.WParam == this.msg_set_menu_visible)
            {
                // Only containers of type ExcelPaneContainer are updated; other containers ignore
                // the message.
                if (ContainerControl != null && ContainerControl is ExcelPaneContainer)
                {
                    (ContainerControl as ExcelPaneContainer).UpdateForms(this.Handle);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(96, 96);
            BackColor = Color.White;
            ClientSize = new Size(300, 300);
            Location = new Point(0, 0);
            Name = "InspectorPane";
            Padding = new Padding(5, 0, 6, 0);
            Text = "InspectorPane";
            ADXBeforeTaskPaneShow += new ADXBeforeTaskPaneShowEventHandler(on_BeforeShow);
            ADXAfterTaskPaneShow += new ADXAfterTaskPaneShowEventHandler(onADXAfterTaskPaneShow);
            ADXBeforeCellEdit += new ADXBeforeCellEditEventHandler(on_BeforeCellEdit);
            ADXAfterCellEdit += new ADXAfterCellEditEventHandler(on_AfterCellEdit);
            ADXPostMessageReceived += new ADXPostMessageReceivedEventHandler(InspectorPane_ADXPostMessageReceived);
            ADXCloseButtonClick += new ADXCloseButtonClickEventHandler(on_ADXCloseButtonClick);
            ADXSplitterMove += new ADXExcelTaskPane.ADXSplitterMoveEventHandler(on_SplitterMove);
            Shown += new EventHandler(on_Shown);
            ResumeLayout(false);
        }
    }
}
