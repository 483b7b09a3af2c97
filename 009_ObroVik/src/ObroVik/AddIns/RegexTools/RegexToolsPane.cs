/*
 * Excel task pane that wraps a RegexToolsControl and decides when it shows, which tab it shows and
 * when it validates. Showing runs in two stages: the before-show handler decides visibility from
 * AddinManager's enable flag, the remembered host window and the item tag. The after-show handler
 * then requests the tab through a posted message, so the switch runs later on the pane's own
 * message loop. Validation can be deferred by a background thread that sleeps and posts cmdMessage
 * back to the window, which WndProc turns into a synchronous check of registration state. Closing
 * clears the active tab, the remembered host and the enable flag so the next show starts over.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Nonvisual;
using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.XL.XMP;
using ObroVik.AddIns.RegexTools;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XMP;
using static ObroVik.AddIns.Common.XlTaskPanesManager;
using ObroVik.NativeMethods;
using ObroVik.AddIns.XL;
using static ObroVik.AddIns.XL.adxExcelUtils;
using XLTools;
using Localization;
using static ObroVik.AddIns.Consts;
using static ObroVik.AddIns.XL.adxExcelConsts;

using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.ExcelDataExtractor;
using AdxHelper;
using ObroVik.AddIns.XML.EventsCollector;
using ObroVik.AddIns.Controllers;

namespace ObroVik.AddIns.RegexTools
{
    #region RegexToolsPane
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class RegexToolsPane : ObroVik.XL.ADXExcelTaskPane, ICommonTaskPane
    {
        internal RegexToolsControl taskPaneTemplate;
        private AsyncDispatcher asyncDispatcher;

        internal readonly adxRegistry regOptions;

        #region init routines
        public RegexToolsPane()
        {
            // Message ids are set before the handle exists, since WndProc and the post-message
            // handler compare against them.
            cmdMessage = 1036;
            thisHandle = IntPtr.Zero;
            shownForHost = IntPtr.Zero;
            msg_set_menu_visible = (IntPtr)61;
            msg_set_active_tab = (IntPtr)34;

            adxUtils.Fix9728ToShowToolTip(this);

            this.InitializeComponent();
            this.SuspendLayout();
            this.Text = " ";
            
            // The field is always null at this point, so a new control is created each time.
            if (taskPaneTemplate == null)
            {
                taskPaneTemplate = new RegexToolsControl(this);
            }

            this.Controls.Add(taskPaneTemplate);
            this.ClientSize = new System.Drawing.Size(GetDefaultPanelWidth(DPI), 597);
            this.ResumeLayout();

            // Assigned after the control is built; the control reads it only later, through its
            // RegOptions property.
            regOptions = new adxRegistry();
        }
        #endregion
        #region DsValues and merge methods

        internal RegexToolsControl MainControl
        {
            get { return taskPaneTemplate; }
        }
        #endregion
        void ICommonTaskPane.ProcessUserClosesTaskPane()
        {
            DoProcessUserClosesTaskPane();
        }

        protected override void OnADXBeforeDPIChanged()
        {
            base.OnADXBeforeDPIChanged();
            // The control stays hidden while the DPI changes; the finally below makes it visible
            // again even if rescaling throws.
            this.taskPaneTemplate.Visible = false;
        }

        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);
            try
            {
                this.ResetDPI(dpi, dpiFactor, true);
                if (taskPaneTemplate != null)
                    taskPaneTemplate.ResetTitle();
            }
            finally
            {
                this.taskPaneTemplate.Visible = true;
            }
        }

        #region XMP overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #endregion

        #region show routines

        #region   show region

        /// <summary>
        /// The async path hides the control, applies the column option now and posts
        /// msg_set_active_tab with the action in LParam; on_ADXPostMessageReceived later calls back
        /// here with async false. The direct path switches the tab, clears the enable flag, shows
        /// the control and activates the pane.
        /// </summary>
        internal void SetActiveTab(ProcessAction buttonNum, bool async = false)
        {
          if (async)
            {
                if (taskPaneTemplate != null)
                {
                    taskPaneTemplate.Visible = false;
                    taskPaneTemplate.SetSelectOptions(buttonNum);
                    ADXPostMessage(msg_set_active_tab, (IntPtr)(int)buttonNum);
                }
            }
            else if (taskPaneTemplate != null)
            {
                taskPaneTemplate.SetActiveTab(buttonNum);

                AddinManager.Getinstance().enableTaskPane = false;

                taskPaneTemplate.Visible = true;

                if (!this.Active)
                    this.Activate();
            }
        }

        private string getHelpLink()
        {
            string link = ObroVik.AddIns.RegexTools.Localization.strings.ProductHelpLink;
            if (taskPaneTemplate != null)
                link = taskPaneTemplate.GetHelpLink();
            return link;
        }
        #endregion
        #region private
        private void returnFocusToHost()
        {
            if (HostHandle != IntPtr.Zero)
            {
                WinAPI.SetFocus(HostHandle);
            }
        }

        #endregion
        #endregion
        #region Validate

        internal void ValidatePane (bool async)
        {
            if (async)
            {
                // The handle is read here on the calling thread; the background thread uses only
                // this stored value.
                thisHandle = this.Handle;
                // Waits 300 ms, then posts cmdMessage with WParam 0, which WndProc turns into
                // ValidatePane(false); every async call starts its own thread and so its own
                // validation.
                var validateThread = new Thread(() =>
                {
                    Thread.Sleep(300);
                    WinAPI.PostMessage(thisHandle, 
                      this.cmdMessage, new IntPtr(0), IntPtr.Zero);
                });
                validateThread.Start();
            }
            else
            {
              AdxThreadInfo thr = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null);
              // The activate button is hidden only when the version is both registered and
              // activated.
              if (thr.RegisteredVersion && thr.ActivatedVersion)
                taskPaneTemplate.ShowActivateButton = false;
              else
                taskPaneTemplate.ShowActivateButton = true;
              taskPaneTemplate.ValidatePane(thr);
            }
        }
        #endregion		

        #region overriden functions and events handlers
        protected override Type GetContainerControlType()
        {
            return typeof(ExcelPaneContainer);
        }

        #region window proc
        protected override void WndProc(ref System.Windows.Forms.Message m) 
        {
            if (m.Msg == 1160)
                this.Hide();
            // Base processing runs first for every message; cmdMessage and 522 stop after it, 522
            // with a zero result.
            base.WndProc(ref m);

            if (m.Msg == cmdMessage)
            {
                if (m.WParam.ToInt32() == 0) 
                    ValidatePane (false); 
                return;
            }
            else if (m.Msg == 522)
            {
                m.Result = IntPtr.Zero; 
                return;
            }
            else if (m.Msg == XlTaskPanesManager.NotifyMessage)
            {
                int mWParam = m.WParam.ToInt32();
                // Notification code 4 enables the window when LParam is non-zero and disables it
                // when it is zero, once the handle exists.
                if (mWParam == 4)
                {
                    if (this.IsHandleCreated)
                        WinAPI.EnableWindow(this.Handle, m.LParam != IntPtr.Zero);
                }
            }
        }
        #endregion

        

        private int cmdMessage;
        private IntPtr thisHandle;
        private IntPtr shownForHost;
        private IntPtr msg_set_menu_visible;
        private IntPtr msg_set_active_tab;

        #region HostHandle
        protected override void CreateHandle()
        {
            /*
             Every new form running on the UI thread sets a new thread DPI context based on its AutoScaleMode. 
             You must set the DPI awareness context on the thread before making non-DPI API calls when you are 
             interacting with other apps that require your app to be DPI aware.             
             If the owner window is created in another thread, set the DPI context for the current thread. 
             Also in this case we do not even need 
             AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;, just AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
             */
            DPIAwareAPI.SetThreadDPIContext(HostHandle);
            base.CreateHandle();
        }

        #endregion

        #region ADXBeforeTaskPaneShow

        private void on_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            taskPaneTemplate.InnerPanel.Visible = true;
            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);

            AddinManager manager = AddinManager.Getinstance();
            try
            {
                // The tag carries a one-shot instruction from the caller: one value forgets the
                // remembered host, another marks a ribbon show for on_ADXAfterTaskPaneShow.
                if ((string)Item.Tag == RemoveShownForHostTag)
                    shownForHost = IntPtr.Zero;

                shownFromRibbon = ((string)Item.Tag == ShownFromRibbonTag);

                // Shown when the enable flag is set, a host is remembered or the show came from
                // the ribbon.
                this.Visible = manager.enableTaskPane ||
                  (shownForHost != IntPtr.Zero) ||
                  ((string)Item.Tag == ShownFromRibbonTag);
            }
            finally
            {
                // The tag and the enable flag are always cleared, even if the tag cast throws; the
                // first visible show records this host window.
                Item.Tag = null;
                manager.enableTaskPane = false;
                if (shownForHost == IntPtr.Zero && this.Visible)
                    shownForHost = HostHandle;
            }

            if (this.Visible)
            {
                CheckTaskPaneUserSize(this, 0);
                taskPaneTemplate.BottomPanel?.UpdateState();

                // Unsubscribed again in on_ADXAfterTaskPaneHide.
                manager.events.WorkbookAfterSave += on_WorkbookAfterSave;
            }
        }

        //This handler works only while a task pane is displayed
        private void on_WorkbookAfterSave(object sender, object workbook, bool success)
        {
            // Reacts only when Excel's active window is this pane's host, and then resets the
            // selection without auto-expansion.
            IntPtr hWnd = GetActiveWindowHandle(adxExcelUtils.Application.excelApp);
            if (this.HostHandle == hWnd)
            {
                if (this.taskPaneTemplate != null)
                    this.taskPaneTemplate.ResetSelection(true);
            }
        }
        #endregion
        #region ADXAfterTaskPaneShow

        private void setShownFocus()
        {
            if (taskPaneTemplate != null)
                taskPaneTemplate.ShownFocus();
        }

        private void setShownFocusAsync()
        {
            // Created on first use and reused; disposed in Dispose.
            if (asyncDispatcher == null)
                asyncDispatcher = new AsyncDispatcher();
            // ShownFocus runs after a 50 delay instead of inside the show event.
            asyncDispatcher.PostCallback(param =>
                {
                    setShownFocus();
                }, null, 50);
        }


        private bool shownFromRibbon = false;
        private void on_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            if (taskPaneTemplate != null)
            {
                // The tab is requested when none is active yet or the pane was opened from the
                // ribbon, using AddinManager's inRibbon action; clearing the flag lets later shows
                // keep the current tab.
                if (taskPaneTemplate.ActiveTab == null || shownFromRibbon)
                {
                    SetActiveTab(AddinManager.Getinstance().inRibbon, true);
                    shownFromRibbon = false;
                }

                this.taskPaneTemplate.ResetTitle();
                setShownFocusAsync();
            }
        }
        #endregion
        #region ADXPostMessageReceived

        private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            if (e.WParam == msg_set_menu_visible)
            {
                ExcelPaneContainer container = this.ContainerControl as ExcelPaneContainer;
                if (container != null)
                    container.UpdateForms(this.Handle);
            }
            else if (e.WParam == msg_set_active_tab)
                this.SetActiveTab((ProcessAction)(int)e.LParam, false); 
            // Every posted message, including the two handled above, also reaches the control and
            // its active tab.
            taskPaneTemplate.OnPostMessage(e.WParam, e.LParam);
        }
        #endregion
        #region other events
        private void on_VisibleChanged(object sender, EventArgs e)
        {
            // Focus returns to Excel only while the pane is docked in the task-pane region.
            if (this.RegionState == ADXRegionState.rgsInTaskPane)
                returnFocusToHost();
        }

        private void on_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
        {
            returnFocusToHost();

            AddinManager manager = AddinManager.Getinstance();
            manager.events.WorkbookAfterSave -= on_WorkbookAfterSave;
        }

        private void on_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {
            // The pane is disabled while a cell is being edited and re-enabled by
            // on_ADXAfterCellEdit.
            adxUtils.EnableControl(this, false);
        }

        private void on_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {
            adxUtils.EnableControl(this, true);

            if (taskPaneTemplate != null)
            {
                TabPanel activeTab = taskPaneTemplate.ActiveTab;
                if (activeTab != null)
                    activeTab.UpdateControls(1);
            }
        }

        #endregion

        private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            DoProcessUserClosesTaskPane();

        }

        private void DoProcessUserClosesTaskPane()
        {
            // Text goes back to the single space set in the constructor, and clearing ActiveTab
            // detaches the tab from the inner panel.
            this.Text = " ";
            taskPaneTemplate.ActiveTab = null;

            AddinManager.Getinstance().enableTaskPane = false;

            // With no remembered host, the next before-show needs the enable flag or the ribbon
            // tag to become visible.
            shownForHost = IntPtr.Zero;
            taskPaneTemplate.InnerPanel.Visible = false;
            Refresh();
        }

        /// <summary>
        /// This event is raised each time Microsoft Excel moves the splitter. 
        /// It permits you to validate the taskpane sizes if required. 
        /// For example, you can permit or deny sizes changing within specified limits.
        /// </summary>
        private void on_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {
            XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
        }

        // Method-handler for the Shown event
        private void on_Shown(object sender, System.EventArgs e)
        {
            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
            adxUtils.WriteLine("!!! DataManagerPane.Shown", null);
        }

        #region stolen
        private void on_ADXKeyFilter(object sender, ADXKeyFilterEventArgs e)
        {
            // All virtual keys go to the pane except Ctrl+F and Ctrl+Alt+F, which keep their
            // default handling.
            e.Action = ADXKeyFilterAction.AllVirtualKeys;
            if ((e.Control && e.KeyCode == Keys.F) || (e.Control && e.Alt && e.KeyCode == Keys.F))
                e.Action = ADXKeyFilterAction.DefaultAction;
        }
        #endregion

        protected override void Dispose(bool disposing) 
        {
            // Only the managed path releases the dispatcher and components; base disposal always
            // runs.
            if (disposing) 
            {
                if (asyncDispatcher != null)
                    asyncDispatcher.Dispose();
                asyncDispatcher = null;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObroVik.AddIns.RegexTools.RegexToolsPane));
            this.SuspendLayout();
            // 
            // RegexToolsPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(350, 597);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "RegexToolsPane";
            this.Text = "Regex Tools for Microsoft Excel ";
            this.ADXBeforeTaskPaneShow += new ObroVik.XL.ADXBeforeTaskPaneShowEventHandler(this.on_ADXBeforeTaskPaneShow);
            this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.on_ADXAfterTaskPaneShow);
            this.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(this.on_ADXAfterTaskPaneHide);
            this.ADXBeforeCellEdit += new ObroVik.XL.ADXBeforeCellEditEventHandler(this.on_ADXBeforeCellEdit);
            this.ADXAfterCellEdit += new ObroVik.XL.ADXAfterCellEditEventHandler(this.on_ADXAfterCellEdit);
            this.ADXKeyFilter += new ObroVik.XL.ADXKeyFilterEventHandler(this.on_ADXKeyFilter);
            this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.on_ADXPostMessageReceived);
            this.ADXCloseButtonClick += new ObroVik.XL.ADXCloseButtonClickEventHandler(this.on_ADXCloseButtonClick);
            this.ADXSplitterMove += new ObroVik.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.on_ADXSplitterMove);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.VisibleChanged += new System.EventHandler(this.on_VisibleChanged);
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion
}
