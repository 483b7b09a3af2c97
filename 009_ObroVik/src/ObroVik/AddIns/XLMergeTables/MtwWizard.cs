/*
 * Runs a six-step modal wizard that merges a master table with a lookup table in Excel. Each step
 * is a tab that is created on first use and swapped into a single content panel through ActiveTab.
 * Each newly shown tab is linked back to the tab it came from, so Back can retrace the exact route
 * taken. Range choices from the two SelectRangeControllerItem objects feed the master and lookup
 * tables held by ActionProcess.Instance, and their header data then refreshes the key-columns
 * step. Execute posts deferred initialization, shows the dialog and records usage statistics; on
 * OK it runs the merge and posts a completion callback.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using AdxHelper;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.AdxControls;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Licensing;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLMergeTables.Localization;

using Ixnenex.Helper;
using Image = System.Drawing.Image;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using strings = ObroVik.AddIns.XLMergeTables.Localization.strings;

namespace ObroVik.AddIns.XLMergeTables
{
    /// <summary>
    /// Floating form that hosts the wizard steps and the bottom button panel. While a handle exists
    /// it is reachable through the static Instance.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MtwWizard : AdxHelper.FloatingForm
    {
        /// <summary>
        /// The tab currently shown in tabPanel. Its ID (1 to 6) drives button text, the caption and
        /// the Next routing.
        /// </summary>
        private CustomTab activeTab;
        /// <summary>
        /// The tab that was active when Next was pressed. After navigation it becomes the new tab's
        /// PrevTab.
        /// </summary>
        private CustomTab prevTab;
        /// <summary>
        /// Each tab field stays null until its Get method first creates it. The help-link lookup
        /// compares ActiveTab against these fields, so a tab that was never created never matches.
        /// </summary>
        private SelectFirstRangeTab selectFirstRangeTab;
        private SelectSecondRangeTab selectSecondRangeTab;
        private KeyColumnsTab keyColumnsTab;
        private UpdateColumnsTab updateColumnsTab;
        private AddColumnsTab addColumnsTab;
        private OptionsTab optionsTab;
        /// <summary>
        /// Set at the end of the constructor and cleared in DestroyHandle.
        /// </summary>
        private static MtwWizard instance;

        private System.ComponentModel.IContainer components;
        private AdxControls.Button buttonCancel;
        private AdxControls.Button buttonBack;
        internal AdxControls.Panel tabPanel;
        internal BottomPanel panelBottom;
        internal AdxControls.Button buttonNext;
        /// <summary>
        /// Owns the master and lookup items; their address and header-row changes reach this form
        /// through the two handlers wired in InitializeComponent.
        /// </summary>
        internal SelectRangeController selectRangeController;
        internal SelectRangeControllerItem selectRangeControllerItemMaster;
        internal SelectRangeControllerItem selectRangeControllerItemLookup;

        /// <summary>
        /// Created before InitializeComponent and disposed only inside the completion callback that
        /// Execute posts on OK.
        /// </summary>
        internal AsyncDispatcher AsyncDispatcher
        {
            get; private set;
        }

        #region Tabs

        internal CustomTab ActiveTab
        {
            get
            {
                return activeTab;
            }
            set
            {
                // Assigning the tab that is already active does nothing, so UpdateWizard is not
                // rerun.
                if (activeTab != value)
                {
                    // Layout is suspended so that removing the old tab and adding the new one
                    // cause a single relayout.
                    this.SuspendLayout();
                    try
                    {
                        if (activeTab != null)
                        {
                            activeTab.Visible = false;
                            // The old tab leaves the panel but stays in its field, so returning to
                            // it reuses the same instance with its entered state.
                            tabPanel.Controls.Remove(activeTab);
                        }

                        activeTab = value;
                        if (activeTab != null)
                        {
                            tabPanel.Controls.Add(activeTab);
                            activeTab.Visible = true;

                            // Reapplies the form's current DPI each time the tab is shown, not
                            // only when it is created.
                            activeTab.ResetDPI(DPI, DPIFactor, true);
                        }

                        // Workbook selection tracking is on only for steps 1 and 2, where ranges
                        // are picked in Excel.
                        if (activeTab == selectFirstRangeTab || activeTab == selectSecondRangeTab)
                        {
                            SelectionManager.Enabled = true;
                        }
                        else
                        {
                            SelectionManager.Enabled = false;
                        }

                        // UpdateWizard reads activeTab.ID, so a null tab must not be assigned
                        // here.
                        UpdateWizard();

                    }
                    finally
                    {
                        this.ResumeLayout();
                    }
                }
            }
        }
        #endregion

        internal static MtwWizard Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Order matters: AsyncDispatcher exists before anything can post to it, and the first tab
        /// is activated only after InitializeComponent, because UpdateWizard sets the button texts.
        /// </summary>
        internal MtwWizard(AddinManager manager)
        {
            AsyncDispatcher = new AsyncDispatcher();

            InitializeComponent();

            // Overrides the FormBorderStyle.None that InitializeComponent sets.
            FormBorderStyle = FormBorderStyle.Sizable;

            panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            panelBottom.AdxHelpLinkNeeded += this.onPanelBottom_HelpLinkNeeded;

            Flat = false;
            this.EnableDock = false;

            selectRangeController.MessagesIcon = AddinImages.merge_tables_all_16_64;
            selectRangeController.MessagesTitle = strings.ProductNameShort;

            ActiveTab = GetSelectFirstRangeTab();

            buttonBack.Text = ui.btnBackText;
            buttonCancel.Text = ui.btnCancelText;

            instance = this;

            AcceptButton = buttonNext;
            CancelButton = buttonCancel;

            // The master item is bound to the step 1 text box and the master header check box on
            // step 3, which creates that tab early. The lookup item is bound later, in
            // GetSelectSecondRangeTab.
            selectRangeControllerItemMaster.RangeEditor = GetSelectFirstRangeTab().textBoxRange;
            selectRangeControllerItemMaster.HeaderEditor = GetKeyColumnsTab().checkBoxMasterHeader;
        }

        /// <summary>
        /// Rescales the whole form, including the current tab, with layout suspended.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                SuspendLayout();

                this.ResetDPI(dpi, dpiFactor, true);
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Clears the static instance once the window is gone, so Instance returns null between
        /// runs.
        /// </summary>
        protected override void DestroyHandle()
        {
            base.DestroyHandle();
            instance = null;
        }

        /// <summary>
        /// Posted with a delay rather than run inline, so ActionProcess and the first tab
        /// initialize through the dispatcher after Execute has called this and moved on to
        /// ShowDialogEx.
        /// </summary>
        private void initialize() 
        {
            AsyncDispatcher.PostCallback("MtwWizard.Initialize", param => {
                ActionProcess.Instance.Initialize();
                ActiveTab.Initialize();
            }, null, 100);
        }

        /// <summary>
        /// Back is hidden on step 1 and shown on steps 2 to 6; only step 6 gets the finish text on
        /// Next. For tab ID 3, the caption is txtWizardCaption + " - " + CaptionStep formatted with
        /// 3 and 6. An ID outside 1 to 6 leaves Back as it was.
        /// </summary>
        internal void UpdateWizard()
        {
            buttonNext.Text = ui.btnNextText;

            switch (activeTab.ID)
            {
                case 1:
                    buttonBack.Visible = false;
                    break;
                case 2:
                    buttonBack.Visible = true;
                    break;
                case 3:
                    buttonBack.Visible = true;
                    break;
                case 4:
                    buttonBack.Visible = true;
                    break;
                case 5:
                    buttonBack.Visible = true;
                    break;
                case 6:
                    buttonBack.Visible = true;
                    buttonNext.Text = ui.btnNextToFinishText;
                    break;
            }

            this.Text = ui.txtWizardCaption + " - " + string.Format(ui.CaptionStep, activeTab.ID, 6);
        }

        /// <summary>
        /// Acts only on Excel 2013 or later when more than one workbook is open. It then sets
        /// TopMost and, when activating, re-owns the form to the current Excel window.
        /// </summary>
        private void setTopMost(bool active)
        {
            if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2013)//is Excel 2013 and greater
            {
                if (ActionProcess.Instance.Workbooks.Count > 1)
                {
                    this.TopMost = active;

                    if (active)
                    {
                        adxExcelUtils.ChangeFormOwner(this);
                    }
                }
            }
        }

        /// <summary>
        /// Called from the workbook and window activation handlers. On Excel 2013 or later, it
        /// moves the form's owner to the newly active Excel window.
        /// </summary>
        private void setOwner()
        {
            if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2013)//is Excel 2013 and greater
            {
                adxExcelUtils.ChangeFormOwner(this);
            }
        }

        /// <summary>
        /// Statistics errors are logged and never change the result. Start counts every run, and
        /// Finish counts only OK runs.
        /// </summary>
        internal DialogResult Execute(IntPtr activeWindow)
        {
            initialize();

            DialogResult result = ShowDialogEx(activeWindow, true);

            try
            {
                global::AddIns.Templates.Statistic.Addin addinId = global::AddIns.Templates.Statistic.Addin.XLMergeTables;
                global::AddIns.Templates.Statistic.Statistic statistic = global::AddIns.Templates.Statistic.Statistic.GetInstance();
                if (statistic != null)
                {
                    statistic[addinId].Start++;
                    if (result == DialogResult.OK)
                        statistic[addinId].Finish++;
                    statistic.Save();
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("Statistic", ex);
            }

            if (result == DialogResult.OK)
            {
                ActionProcess.Instance.Run();
                // The crash marker set on step 6 is cleared only after Run returns, so it stays
                // set if Run does not complete.
                ObroVik.AddIns.Common.CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.XLMergeTables);
                // After a delay, this restores focus to the caller's window, notifies completion
                // and disposes the dispatcher. On Cancel none of this runs.
                AsyncDispatcher.PostCallback("Execute Complete", param => {
                    WinAPI.SetForegroundWindow((IntPtr)param);
                    ActionProcess.Instance.RunCompleted();
                    AsyncDispatcher.Dispose();
                }, activeWindow, 100);
            }
            
            return result;
        }

        #region GetTab

        /// <summary>
        /// Creates the tab once, docked to fill the panel and scaled to the current DPI; later
        /// calls return the same instance.
        /// </summary>
        internal SelectFirstRangeTab GetSelectFirstRangeTab()
        {
            if (selectFirstRangeTab == null)
            {
                selectFirstRangeTab = new SelectFirstRangeTab(this);
                selectFirstRangeTab.Dock = DockStyle.Fill;
                selectFirstRangeTab.ResetDPI(DPI, DPIFactor, true);
            }
            return selectFirstRangeTab;
        }

        /// <summary>
        /// Besides creating the tab, binds the lookup item to this tab's text box and to the lookup
        /// header check box, once, at creation.
        /// </summary>
        internal SelectSecondRangeTab GetSelectSecondRangeTab()
        {
            if (selectSecondRangeTab == null)
            {
                selectSecondRangeTab = new SelectSecondRangeTab(this);
                selectSecondRangeTab.Dock = DockStyle.Fill;
                selectSecondRangeTab.ResetDPI(DPI, DPIFactor, true);

                selectRangeControllerItemLookup.SelectOptions.AutoDetectHeader = true;
                selectRangeControllerItemLookup.RangeEditor = selectSecondRangeTab.textBoxRange;
                // Calling GetKeyColumnsTab here guarantees step 3 exists before its check box is
                // bound.
                selectRangeControllerItemLookup.HeaderEditor = GetKeyColumnsTab().checkBoxLookupHeader;

            }
            return selectSecondRangeTab;
        }

        internal KeyColumnsTab GetKeyColumnsTab()
        {
            if (keyColumnsTab == null)
            {
                keyColumnsTab = new KeyColumnsTab(this);
                keyColumnsTab.Dock = DockStyle.Fill;
                keyColumnsTab.ResetDPI(DPI, DPIFactor, true);
            }
            return keyColumnsTab;
        }

        internal UpdateColumnsTab GetUpdateColumnsTab()
        {
            if (updateColumnsTab == null)
            {
                updateColumnsTab = new UpdateColumnsTab(this);
                updateColumnsTab.Dock = DockStyle.Fill;
                updateColumnsTab.ResetDPI(DPI, DPIFactor, true);
            }
            return updateColumnsTab;
        }

        internal AddColumnsTab GetAddColumnsTab()
        {
            if (addColumnsTab == null)
            {
                addColumnsTab = new AddColumnsTab(this);
                addColumnsTab.Dock = DockStyle.Fill;
                addColumnsTab.ResetDPI(DPI, DPIFactor, true);
            }
            return addColumnsTab;
        }

        internal OptionsTab GetOptionsTab()
        {
            if (optionsTab == null)
            {
                optionsTab = new OptionsTab(this);
                optionsTab.Dock = DockStyle.Fill;
                optionsTab.ResetDPI(DPI, DPIFactor, true);
            }
            return optionsTab;
        }
        #endregion

        #region Excel Events

        private void onExcel_WorkbookActivate(Workbook Wb)
        {
            setOwner();
        }

        private void onExcel_WindowActivate(Workbook Wb, Window Wn)
        {
            setOwner();
        }
        #endregion

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        #region Buttons functions

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so Ctrl+Right and Ctrl+Left reach the form as
        /// Next and Back from any focused control.
        /// </summary>
        private void on_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.Right)
                {
                    onButtonNext_Click(this, null);
                }
                else if (e.KeyCode == Keys.Left)
                {
                    onButtonBack_Click(this, null);
                }
            }
        }

        /// <summary>
        /// Follows the PrevTab link recorded by Next. After the path 1→2→3→6, Back on step 6
        /// returns to step 3, not step 5.
        /// </summary>
        private void onButtonBack_Click(object sender, EventArgs e)
        {
            if (ActiveTab.PrevTab != null)
            {
                ActiveTab = ActiveTab.PrevTab;
            }
        }

        /// <summary>
        /// Nothing moves until a master table exists, which first happens when a range address
        /// changes. Every case moves on only if the current tab validates.
        /// </summary>
        private void onButtonNext_Click(object sender, EventArgs e)
        {
            if (ActionProcess.Instance.MasterTable == null)
            {
                //master can not be null
                return;
            }

            prevTab = ActiveTab;

            switch (activeTab.ID)
            {
                case 1:
                    if (ActiveTab.Validate())
                    {
                        ActiveTab = GetSelectSecondRangeTab();
                    }
                    break;
                case 2:
                    {
                        if (ActiveTab.Validate())
                        {
                            ActiveTab = GetKeyColumnsTab();
                        }
                    }
                    break;
                case 3:
                    {
                        if (ActiveTab.Validate())
                        {
                            // After step 3 validates, a skip result jumps straight to the options
                            // step (6). Otherwise the update step (4) is shown, unless it reports
                            // Skip, in which case the add step (5) is shown without consulting its
                            // own Skip.
                            ActionProcess.Instance.CheckNeedUpdateAction(skip =>
                            {
                                if (skip)
                                {
                                    ActiveTab = GetOptionsTab();
                                    return;
                                }

                                CustomTab updateTab = GetUpdateColumnsTab();
                                if (updateTab.Skip())
                                {
                                    ActiveTab = GetAddColumnsTab();
                                }
                                else
                                {
                                    ActiveTab = updateTab;
                                }
                            });
                        }
                        break;
                    }
                case 4:
                    {
                        if (ActiveTab.Validate())
                        {
                            // Step 4 goes to the add step, or straight to options when the add
                            // step reports Skip.
                            CustomTab addTab = GetAddColumnsTab();
                            if (addTab.Skip())
                            {
                                ActiveTab = GetOptionsTab();
                            }
                            else
                            {
                                ActiveTab = addTab;
                            }
                        }
                        break;
                    }
                case 5:
                    {
                        if (ActiveTab.Validate())
                        {
                            ActiveTab = GetOptionsTab();
                        }
                    }
                    break;
                case 6:
                    {
                        if (ActiveTab.Validate())
                        {
                            // Marks the add-in before closing with OK; Execute clears the mark
                            // after the merge runs.
                            ObroVik.AddIns.Common.CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.XLMergeTables);
                            this.DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                    break;
            }

            // A link is set only when the tab changed, so a failed validation keeps the existing
            // back link. For example, moving 3→6 sets the options tab's PrevTab to the key-columns
            // tab.
            if (ActiveTab != prevTab)
            {
                ActiveTab.PrevTab = prevTab;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Gives Next the initial focus so Enter advances, then runs the thread-info check in
        /// open-form mode.
        /// </summary>
        private void on_Shown(object sender, EventArgs e)
        {
            this.ActiveControl = buttonNext;

            var thrInfoCheck = new AdxThreadInfoCheck(true);
            thrInfoCheck.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.OpenForm, DisplayModeParameters.Instance, true);
        }

        /// <summary>
        /// Draws the DPI-specific resize grip 1 pixel inside the bottom-right corner. A 12×12 image
        /// on a 620×49 panel lands at (607, 36).
        /// </summary>
        private void onPanelBottom_Paint(object sender, PaintEventArgs e)
        {
            Image resizeGrip = DPISprites.Grip.GetImage(DPI);
            Point grip_point = new Point(this.panelBottom.Width - resizeGrip.Width - 1,
                this.panelBottom.Height - resizeGrip.Height - 1);
            e.Graphics.DrawImage(resizeGrip, grip_point);
        }

        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// F1 is handled here so the bottom panel's help runs regardless of which control has
        /// focus; the key is then consumed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                panelBottom.RaiseF1Click();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Picks the table that belongs to the item and returns early if that table does not exist
        /// yet or the item is unknown. Otherwise the table reads the item's header settings, the
        /// has-header choice is stored in Options, header data is copied, and columns are rebuilt,
        /// or only relabelled when onlyRefreshText is true.
        /// </summary>
        private void updateHeaderParams(SelectRangeControllerItem controllerItem, bool onlyRefreshText, bool fill)
        {
            if (controllerItem == selectRangeControllerItemMaster)
            {
                if (ActionProcess.Instance.MasterTable == null)
                {//master does not exist
                    return;
                }

                ActionProcess.Instance.MasterTable.UpdateHeaderParams(controllerItem);

                Options.Instance.MasterTableHasHeader = controllerItem.HasHeader;

                ActionProcess.Instance.MasterTable.HeaderData = controllerItem.GetColumnsData();
                ActionProcess.Instance.MasterTable.FillColumns(onlyRefreshText);
            }
            else if (controllerItem == selectRangeControllerItemLookup)
            {
                if (ActionProcess.Instance.LookupTable == null)
                {//lookup does not exist
                    return;
                }

                ActionProcess.Instance.LookupTable.UpdateHeaderParams(controllerItem);

                Options.Instance.LookupTableHasHeader = controllerItem.HasHeader;

                ActionProcess.Instance.LookupTable.HeaderData = controllerItem.GetColumnsData();
                ActionProcess.Instance.LookupTable.FillColumns(onlyRefreshText);
            }
            else
            {
                //I don't know this ControllerItem
                return;
            }

            // Reached only after one of the two tables was updated. Match items and the
            // key-columns list are rebuilt from the new columns.
            ActionProcess.Instance.MergeSettings.UpdateMatchItems();

            KeyColumnsTab keyColumns = GetKeyColumnsTab();

            keyColumns.RefreshColumns();
        }

        /// <summary>
        /// The first address change from either item creates the master table from that item. The
        /// rest is posted so it runs after this event returns; an empty range clears the table's
        /// selection, and a non-empty one stores the range and rebuilds headers.
        /// </summary>
        private void onSelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            if (ActionProcess.Instance.MasterTable == null)
            {
                ActionProcess.Instance.InitializeMasterTable(e.Item);
            }

            this.PostCallback((param) => {
                var item = param as SelectRangeControllerItem;


                if (item == selectRangeControllerItemMaster)
                {//master range changed

                    if (item.IsEmptyRange())
                    {
                        if (ActionProcess.Instance.MasterTable != null)
                        {
                            ActionProcess.Instance.MasterTable.Selection = null;
                        }
                    }
                    else
                    {
                        ActionProcess.Instance.MasterTable.Selection = item.GetRange();

                        updateHeaderParams(item, false, false);
                    }
                }
                else if (item == selectRangeControllerItemLookup)
                {//lookup range changed
                    
                    if (item.IsEmptyRange())
                    {
                        ActionProcess.Instance.LookupTable.Selection = null;
                    }
                    else
                    {
                        ActionProcess.Instance.LookupTable.Selection = item.GetRange();

                        updateHeaderParams(item, false, false);
                    }
                }

            }, e.Item ,0);
        }

        /// <summary>
        /// On the key-columns step, only column texts are refreshed; on other steps, columns are
        /// fully rebuilt. The null check stops a match while the key-columns tab does not exist
        /// yet.
        /// </summary>
        private void onSelectRangeController_ItemHeaderRowsCountChanged(object sender, HeaderRowsCountChangedEventArgs e)
        {
            if (ActiveTab == keyColumnsTab && keyColumnsTab != null)
            {
                updateHeaderParams(e.Item, true, true);
            }
            else
            {
                updateHeaderParams(e.Item, false, false);
            }
        }

        /// <summary>
        /// Short-info requests and an unknown or missing tab leave e.Link unchanged. Otherwise each
        /// step gets its own help link, numbered 1 to 6 in tab order.
        /// </summary>
        private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            if (e.Source == HelpActionSource.ShortInfo)
                return;
            
            if (ActiveTab == null)
                return;
            
            if (ActiveTab == selectFirstRangeTab)
                e.Link = strings.ProductHelpLinkStep1;
            else if (ActiveTab == selectSecondRangeTab)
                e.Link = strings.ProductHelpLinkStep2;
            else if (ActiveTab == keyColumnsTab)
                e.Link = strings.ProductHelpLinkStep3;
            else if (ActiveTab == updateColumnsTab)
                e.Link = strings.ProductHelpLinkStep4;
            else if (ActiveTab == addColumnsTab)
                e.Link = strings.ProductHelpLinkStep5;
            else if (ActiveTab == optionsTab)
                e.Link = strings.ProductHelpLinkStep6;
            else
                return;
        }
        #endregion

        /// <summary>
        /// Disposes the designer container, which owns the range controller and both items, before
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor later overrides the border style and the Back and
        /// Cancel texts, and sets CancelButton again.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MtwWizard));
            this.panelBottom = new BottomPanel();
            this.buttonCancel = new AdxControls.Button();
            this.buttonNext = new AdxControls.Button();
            this.buttonBack = new AdxControls.Button();
            this.tabPanel = new AdxControls.Panel();
            this.selectRangeController = new SelectRangeController(this.components);
            this.selectRangeControllerItemMaster = new SelectRangeControllerItem(this.components);
            this.selectRangeControllerItemLookup = new SelectRangeControllerItem(this.components);
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 0;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = Color.FromArgb(250, 250, 250);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonNext);
            this.panelBottom.Controls.Add(this.buttonBack);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 465);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.NeverShowActivateButton = false;
            this.panelBottom.ShowAboutButton = true;
            this.panelBottom.ShowActivateButton = false;
            this.panelBottom.ShowBarMenu = true;
            this.panelBottom.ShowCollectionHelp = false;
            this.panelBottom.ShowF1Button = true;
            this.panelBottom.ShowHelpButton = true;
            this.panelBottom.ShowHomeButton = false;
            this.panelBottom.ShowLogoButton = false;
            this.panelBottom.ShowNoticeButton = false;
            this.panelBottom.ShowOptionsButton = false;
            this.panelBottom.ShowSupportButton = true;
            this.panelBottom.Size = new Size(620, 49);
            this.panelBottom.TabIndex = 1;
            this.panelBottom.ThreadInfoProperties = null;
            this.panelBottom.Paint += new PaintEventHandler(this.onPanelBottom_Paint);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new Padding(0);
            this.buttonCancel.ButtonType = ButtonType.Normal;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new Point(524, 14);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(78, 24);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new EventHandler(this.onButtonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new Padding(0);
            this.buttonNext.ButtonType = ButtonType.Accent;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new Point(440, 14);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(78, 24);
            this.buttonNext.TabIndex = 11;
            this.buttonNext.Text = "Next >";
            this.buttonNext.WithArrow = false;
            this.buttonNext.Click += new EventHandler(this.onButtonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new Padding(0);
            this.buttonBack.ButtonType = ButtonType.Normal;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new Point(356, 14);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(78, 24);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.Text = "< Back";
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new EventHandler(this.onButtonBack_Click);
            // 
            // tabPanel
            // 
            this.tabPanel.Dock = DockStyle.Fill;
            this.tabPanel.Location = new Point(0, 0);
            this.tabPanel.Name = "tabPanel";
            this.tabPanel.PanelType = PanelType.Content;
            this.tabPanel.Size = new Size(620, 465);
            this.tabPanel.TabIndex = 2;
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItemMaster);
            this.selectRangeController.Items.Add(this.selectRangeControllerItemLookup);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += new AddressChangedEventHandler(this.onSelectRangeController_ItemAddressChanged);
            this.selectRangeController.ItemHeaderRowsCountChanged += new HeaderRowsCountChangedEventHandler(this.onSelectRangeController_ItemHeaderRowsCountChanged);
            // 
            // selectRangeControllerItemMaster
            // 
            this.selectRangeControllerItemMaster.AddressOptions.Absolute = false;
            this.selectRangeControllerItemMaster.AddressOptions.External = false;
            this.selectRangeControllerItemMaster.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemMaster.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemMaster.ExternalAddressOptions.External = false;
            this.selectRangeControllerItemMaster.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.External = false;
            this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemMaster.IsInitial = true;
            this.selectRangeControllerItemMaster.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemMaster.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItemMaster.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItemMaster.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemMaster.SelectOptions.CropAfterSelect = true;
            this.selectRangeControllerItemMaster.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemMaster.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItemMaster.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemMaster.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemMaster.SelectOptions.OneCell = false;
            this.selectRangeControllerItemMaster.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemMaster.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemMaster.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemMaster.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemMaster.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemMaster.SelectOptions.SelectionChangeEventEnabled = true;
            this.selectRangeControllerItemMaster.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemMaster.SelectRangeOnFocus = true;
            this.selectRangeControllerItemMaster.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemMaster.ShowExpandRangeButton = true;
            this.selectRangeControllerItemMaster.ShowSelectRangeButton = true;
            this.selectRangeControllerItemMaster.ValidateOnTextChanged = true;
            this.selectRangeControllerItemMaster.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemMaster.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemMaster.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemMaster.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemMaster.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemMaster.ValidateOptions.MaxDate = new DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemMaster.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItemMaster.ValidateOptions.MinDate = new DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // selectRangeControllerItemLookup
            // 
            this.selectRangeControllerItemLookup.AddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.AddressOptions.External = false;
            this.selectRangeControllerItemLookup.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.External = false;
            this.selectRangeControllerItemLookup.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.External = false;
            this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemLookup.IsInitial = false;
            this.selectRangeControllerItemLookup.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemLookup.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItemLookup.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItemLookup.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemLookup.SelectOptions.CropAfterSelect = true;
            this.selectRangeControllerItemLookup.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemLookup.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItemLookup.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemLookup.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemLookup.SelectOptions.OneCell = false;
            this.selectRangeControllerItemLookup.SelectOptions.OneColumn = false;
            this.selectRangeControllerItemLookup.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemLookup.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemLookup.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemLookup.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemLookup.SelectOptions.SelectionChangeEventEnabled = true;
            this.selectRangeControllerItemLookup.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemLookup.SelectRangeOnFocus = true;
            this.selectRangeControllerItemLookup.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemLookup.ShowExpandRangeButton = true;
            this.selectRangeControllerItemLookup.ShowSelectRangeButton = true;
            this.selectRangeControllerItemLookup.ValidateOnTextChanged = true;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemLookup.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemLookup.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemLookup.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemLookup.ValidateOptions.MaxDate = new DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemLookup.ValidateOptions.MaxIntegerValue = int.MaxValue;
            this.selectRangeControllerItemLookup.ValidateOptions.MinDate = new DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // MtwWizard
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(620, 514);
            this.Controls.Add(this.tabPanel);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.MinimumSize = new Size(620, 514);
            this.Name = "MtwWizard";
            this.ShowInTaskbar = true;
            this.Text = "Wizard";
            this.Shown += new EventHandler(this.on_Shown);
            this.KeyDown += new KeyEventHandler(this.on_KeyDown);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
