/*
 * Handles window messages, keyboard navigation and panel events for the random-fill task pane.
 * WndProc reacts to some messages before passing them on and to others after the base handler
 * runs. Pressing Enter in a field moves focus to the next input. The expandable panels act as an
 * accordion, and the Generate button is enabled only while one of them is open. Before each show,
 * the pane decides whether it is visible and remembers the host window it was shown for.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.Extensions;
using ObroVik.Extensions.Text;
using ObroVik.Extensions.Math;
using ObroVik.XL;
using ObroVik.NativeMethods;
using Regex = System.Text.RegularExpressions.Regex;
using RegexOptions = System.Text.RegularExpressions.RegexOptions;

namespace ObroVik.AddIns.xlRandomFill {
    public partial class TaskPaneRandomFill : ADXExcelTaskPane, ICommonTaskPane
    {
        private const int WM_MOUSEWHEEL = 0x020A;

        protected override void WndProc(ref Message m)
        {
            // Message 1160 hides the pane and then still goes to the base handler.
            if(m.Msg == 1160)
            {
                this.Hide();
            }
            else if(m.Msg == WM_MOUSEWHEEL)
            {
                // Returning here, before base.WndProc, means the base control never receives wheel
                // messages.
                m.Result = IntPtr.Zero;
                return;
            } 
            else if(m.Msg == XlTaskPanesManager.NotifyMessage)
            {
                    // A notification with WParam 2 reloads the custom list content before base
                    // handling. WParam 4 is handled after base handling.
                    if (m.WParam.ToInt32() == 2)
                    {
                        this.getCustomListContent(0, true);
                    }
            }
            else if(m.Msg == msgId)
            {
               // Pending messages are pumped before inProgress is cleared, so they are processed
               // while the pane still counts as busy.
               Application.DoEvents();
               this.inProgress = false;
            }
            base.WndProc(ref m);

            if(m.Msg == XlTaskPanesManager.NotifyMessage)
            {
                switch (m.WParam.ToInt32())
                {
                    case 4:
                        // EnableWindow needs a real handle. A non-zero LParam enables the pane and
                        // zero disables it.
                        if (this.IsHandleCreated)
                            WinAPI.EnableWindow(this.Handle, m.LParam != IntPtr.Zero);
                        break;
                }
            }
        }

        #region Controls

        private void onComboBoxCustomCharSet_TextChanged(object sender, EventArgs e)
        {
            this.generateStringEnabled();
        }
        private void on_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {
            XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
        }
        private void onSpinnerFromInt_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyValue 13 is Enter, which moves focus from the lower bound to the upper bound.
            if (e.KeyValue == 13)
            {
                this.spinnerToInt.Focus();
            }
        }
        private void onSpinnerToInt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                this.checkBoxUniqueValuesInt.Focus();
            }
        }
        private void onDateFrom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                this.dateTo.Focus();
            }
        }
        private void onDateTo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                this.checkBoxWeekend.Focus();
           }
        }
        private void onTreeCustomList_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift+Delete deletes the selected list only while deletion is allowed.
            if (e.Shift && e.KeyCode == Keys.Delete && this.enabledBtnDelete)
            {
                this.doDeleteCustomList();
            }
        }
        private void onContextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.treeCustomList.Focus();
        }
        private void on_Shown(object sender, EventArgs e)
        {
            this.ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
            // The handler is subscribed between the two posts and removes itself on its first
            // call, so it runs once.
            this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.onPostMessageReceivedSetCursor);
            this.ADXPostMessage(strIntPtr, IntPtr.Zero);
            changeSizes();
        }
        private void onPostMessageReceivedSetCursor(object sender, ADXPostMessageReceivedEventArgs e)
        {
            this.ADXPostMessageReceived -= new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.onPostMessageReceivedSetCursor);
        }
        #endregion
        private void onComboBoxMask_TextChanged(object sender, EventArgs e)
        {
            this.generateStringEnabled();
        }
        private void on_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            this.mainTemplate.InnerPanel.Visible = true;
            this.ADXPostMessage(this.msg_set_menu_visible, IntPtr.Zero);
            try
            {
                // This tag drops any remembered host, so visibility then depends only on the other
                // two conditions.
                if (this.Item.Tag == XlTaskPanesManager.RemoveShownForHostTag)
                    this.shownForHost = IntPtr.Zero;
                // The pane is visible if it was opened from the ribbon, if the add-in flag is set,
                // or if it was already shown for a host.
                this.Visible = (this.Item.Tag == XlTaskPanesManager.ShownFromRibbonTag) || (AddinManager.Getinstance().enableTaskPane) || (this.shownForHost != IntPtr.Zero);
            }
            finally{
                // The flag and the tag are reset in finally, so each applies to one show only,
                // even if the check throws.
                AddinManager.Getinstance().enableTaskPane = false;
                this.Item.Tag = null;
                // The host handle is recorded only on the first visible show, and a later show
                // keeps it until the remove tag clears it.
                if ((this.shownForHost == IntPtr.Zero) && (this.Visible))
                {
                    this.shownForHost = this.HostHandle;
                }
            }
            if (this.Visible)
            {
                XlTaskPanesManager.CheckTaskPaneUserSize(this, 0);
                this.mainTemplate?.BottomPanel?.UpdateState();
            }
        }

        private void on_ADXKeyFilter(object sender, ADXKeyFilterEventArgs e)
        {
            // Only Ctrl+F, with or without Alt, is passed on. Every other key continues normally.
            e.Action = ADXKeyFilterAction.Continue;
            if ((e.Control && e.KeyCode == Keys.F) || (e.Control && e.Alt && e.KeyCode == Keys.F))
            {
                e.Action = ADXKeyFilterAction.Pass;
            }
        }
        private void updateButtonState()
        {
            // Generate stays disabled until at least one panel is expanded.
            if (!anyPanelExpanded())
            {
                buttonGenerate.Enabled = false;
                return;
            }
            buttonGenerate.Enabled = true;
        }

        private void onExpandablePanel_ExpandedChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            try
            {
                updateButtonState();
                // Collapsing a panel only refreshes the scroll size. The early return still
                // reaches ResumeLayout through finally.
                if (!(sender as ExpandablePanel).Expanded)
                {
                    mainTemplate.UpdateAutoScrollSize();
                    return;
                }
                ExpandablePanel[] panels = new ExpandablePanel[]
                {
                    expandablePanelnteger,
                    expandablePanelReal,
                    expandablePanelDate,
                    expandablePanelBoolean,
                    expandablePanelCustom,
                    expandablePanelString
                };
                // Expanding one listed panel collapses the others. For example, opening Date
                // closes Integer, Real, Boolean, Custom and String.
                if (Array.IndexOf(panels, sender) >= 0)
                {
                    foreach (ExpandablePanel panel in panels)
                    {
                        if (panel != sender)
                            panel.Expanded = false;
                    }
                    // The string panel re-checks whether string generation can be enabled, because
                    // its inputs become visible again.
                    if (sender == expandablePanelString)
                        generateStringEnabled();
                }
                mainTemplate.UpdateAutoScrollSize();
                changeSizes();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        protected override Type GetContainerControlType()
        {
            return typeof(ExcelPaneContainer);
        }
        private void onComboBoxCustomCharSet_TextChanging(object sender, TextChangingEventArgs e)
        {
            this.generateStringEnabled();
        }
        private void onTreeCustomList_NodeRightClick(object sender, TableNodeClickEventArgs e)
        {
            // DPI values are copied before Show so the menu scales like the pane.
            this.contextMenu.DPI = this.DPI;
            this.contextMenu.DPIFactor = this.DPIFactor;
            this.contextMenu.Show(e.Location);
            this.contextMenu.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here. The base class handles the
            // rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
