/*
 * Runs a three-step Excel wizard: the user picks a split scenario, configures it on a scenario
 * tab, chooses a destination, and the split then runs. The constructor binds the shared
 * ActionProcess singleton to the workbook, creates the tab controls and queues the start tab. Next
 * and Back route through ShowNextTab and ShowPreviousTab, choosing tabs from
 * Options.CurrentSplitScenario, and ShowTab swaps the hosted tab inside a posted callback. Execute
 * shows the dialog modally and records usage statistics. On OK it calls processData, which checks
 * license state and runs the split under a progress form, and Execute then returns a message or
 * warning string.
 */
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.AddIns.XL;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;

using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

using STAT = AddIns.Templates.Statistic;

namespace ObroVik.AddIns.SplitWorkbook
{
    [ComVisible(false)]
    public class SwwWizard : AdxHelper.FloatingForm
    {
        /// <summary>
        /// The tab currently hosted in panelTabs. It is changed only through the ActiveTab setter,
        /// which keeps the panel's control collection in step with this field.
        /// </summary>
        CustomTab activeTab = null;

        /// <summary>
        /// Each tab is created once by its Get...Tab method and reused afterwards, so values the
        /// user entered stay on the instance when moving Back and Next.
        /// </summary>
        SelectSheetsTab selectSheetsTab;
        SplitByNumberTab splitByNumberTab;
        SplitByFilterTab splitByFilterTab;
        DestinationTab destinationTab;
        #region additional code
        StartTab startTab;
        #endregion
        /// <summary>
        /// Builds the start tab on the first call, docks it to fill and scales it to the form's
        /// current DPI. Later calls return the same instance.
        /// </summary>
        internal StartTab GetStartTab()
        {
            if (startTab == null)
            {
                startTab = new StartTab(this);
                startTab.Dock = System.Windows.Forms.DockStyle.Fill;

                startTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
            }

            return startTab;
        }

        internal SelectSheetsTab GetSelectSheetsTab()
        {
            if (selectSheetsTab == null)
            {
                selectSheetsTab = new SelectSheetsTab(this);
                selectSheetsTab.Dock = System.Windows.Forms.DockStyle.Fill;
                #region additional code
                selectSheetsTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
                #endregion

            }

            return selectSheetsTab;
        }

        internal SplitByNumberTab GetSplitByNumberTab()
        {
            if (splitByNumberTab == null)
            {
                splitByNumberTab = new SplitByNumberTab(this);
                splitByNumberTab.Dock = System.Windows.Forms.DockStyle.Fill;
                #region additional code
                splitByNumberTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
                #endregion

            }

            return splitByNumberTab;
        }

        internal SplitByFilterTab GetSplitByFilterTab()
        {
            if (splitByFilterTab == null)
            {
                splitByFilterTab = new SplitByFilterTab(this);
                splitByFilterTab.Dock = System.Windows.Forms.DockStyle.Fill;
                #region additional code
                // Unlike the other getters, the filter tab passes true as the last ResetDPI
                // argument. The ActiveTab setter passes that same value for every tab it hosts.
                splitByFilterTab.ResetDPI(this.DPI, this.DPIFactor, true, true);
                #endregion

            }

            return splitByFilterTab;
        }

        internal DestinationTab GetDestinationTab()
        {
            if (destinationTab == null)
            {
                destinationTab = new DestinationTab(this);
                destinationTab.Dock = System.Windows.Forms.DockStyle.Fill;
                #region additional code
                destinationTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
                #endregion

            }

            return destinationTab;
        }

        /// <summary>
        /// Blocks OnPaint until the constructor has created and hidden the tabs. It is set just
        /// before the first ShowTab call.
        /// </summary>
        private bool readyToPaint = false;

        /// <summary>
        /// Shared options instance. CurrentSplitScenario drives navigation, the statistics key and
        /// the final message, and Save runs after a successful split.
        /// </summary>
        internal AppOptions Options;

        /// <summary>
        /// Created in the constructor and disposed in DestroyHandle, so it lives as long as the
        /// window handle.
        /// </summary>
        internal AdxHelper.AsyncDispatcher AsyncDispatcher { get; private set; }

        internal SwwWizard(AddinManager manager, Microsoft.Office.Interop.Excel._Workbook workbook)
        {
            // Steps is the denominator of the "step i of n" caption. Step maps every known tab to
            // a value from 1 to Steps.
            Steps = 3;

            this.InitializeComponent();

            this.AsyncDispatcher = new AdxHelper.AsyncDispatcher();

            #region additional code
            this.panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();

            panelBottom.AdxHelpLinkNeeded += onPanelBottom_HelpLinkNeeded;

            this.HasShadow = false;

            this.Flat = false;
            this.EnableDock = false;
            this.ShowInTaskbar = true;
            this.Options = AppOptions.Instance;
            #endregion

            applyLanguage();

            // ActionProcess is a single shared instance bound to this workbook here. Execute
            // disposes it in its finally block, so each new wizard must initialize it again.
            ActionProcess.Instance.Initialize(workbook);

            this.panelTabs.Visible = false;
            this.panelBottom.Visible = true;

            // Each Get call creates its scenario or destination tab and docks it. These tabs stay
            // hidden until ShowTab makes one of them active.
            this.GetSelectSheetsTab().Visible = false;
            this.GetSplitByFilterTab().Visible = false;
            this.GetSplitByNumberTab().Visible = false;
            this.GetDestinationTab().Visible = false;

            this.readyToPaint = true;
            // The start tab is requested only after readyToPaint is set, so painting is already
            // enabled when it is shown.
            ShowTab(WizardTabId.StartTab, null);

            Icon = AddinImages.split_workbook;

            // Queues a thread-info query. updateState receives the result through the callback
            // rather than inside the constructor.
            PostCallback((param) =>
            {
                Consts.GetThreadInfo(info =>
                {
                    updateState(info);
                });
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The dispatcher is released when the window handle is destroyed, not in Dispose.
        /// </summary>
        protected override void DestroyHandle()
        {
            this.AsyncDispatcher.Dispose();
            base.DestroyHandle();
        }

        #region properties
        public int Steps { get; private set; }
        #endregion
        #region EVENTS
        internal CustomTab ActiveTab
        {
            get { return activeTab; }
            // Assigning the tab that is already active does nothing. Otherwise the old tab is
            // removed before the new one is added, so the panel hosts at most one tab. Layout is
            // suspended so the swap is laid out once.
            private set
            {
                if (activeTab != value)
                {
                    this.SuspendLayout();
                    try
                    {
                        this.panelTabs.Controls.Remove(this.activeTab);
                        
                        activeTab = value;

                        if (activeTab != null)
                        {
                            this.panelTabs.Controls.Add(activeTab);
                            activeTab.Dock = DockStyle.Fill;
                            #region additional code
                            this.activeTab.ResetDPI(this.DPI, this.DPIFactor, true, true);
                            #endregion
                        }
                    }
                    finally
                    {
                        this.ResumeLayout();
                    }
                }
            }
        }

        public System.Drawing.Icon getIcon()
        {
            return AddinImages.split_workbook;
        }

        /// <summary>
        /// All three known scenarios map to the same statistic key. Any other scenario value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal STAT.Addin GetAddinForStatistic()
        {
            STAT.Addin addin = STAT.Addin.SplitWorkbook;

            switch(Options.CurrentSplitScenario)
            {
                case SplitScenario.selectSheets:
                case SplitScenario.splitByFilter:
                case SplitScenario.splitByNumber:
                    
                    addin = STAT.Addin.SplitWorkbook;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
            return addin;
        }

        /// <summary>
        /// Returns the localized caption for a tab. Unknown or unlisted ids give an empty string.
        /// </summary>
        public string WizardHeader(WizardTabId wizardTabId)
        {
            switch (wizardTabId)
            {
                case WizardTabId.StartTab:
                    return Localization.ui.TabStartCaption;
                case WizardTabId.SelectSheetsTab:
                    return Localization.ui.TabSelectSheetsCaption;
                case WizardTabId.SplitByFilterTab:
                    return Localization.ui.TabSplitByFilterCaption;
                case WizardTabId.SplitByNumberTab:
                    return Localization.ui.TabSplitByNumberCaption;
                case WizardTabId.DestinationTab:
                    return Localization.ui.TabDestinationCaption;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Joins the wizard name, a space and the step fragment. For example, the destination tab
        /// with Steps = 3 passes 3 and 3 to the format string.
        /// </summary>
        public string WizardFormCaption(WizardTabId wizardTabId)
        {
            int stepCurrent = Step(wizardTabId);
            int stepMax = this.Steps;

            return string.Concat(Localization.ui.WizardName," ", string.Format(Localization.ui.Wizard_Step_I_Of_N_TextFragment, stepCurrent, stepMax));
        }

        /// <summary>
        /// The three scenario tabs share step 2 because a run visits only one of them. Any other id
        /// counts as the last step.
        /// </summary>
        public int Step(WizardTabId wizardTabId)
        {
            switch (wizardTabId)
            {
                case WizardTabId.StartTab:
                    return 1;
                case WizardTabId.SelectSheetsTab:
                case WizardTabId.SplitByNumberTab:
                case WizardTabId.SplitByFilterTab:
                    return 2;
                case WizardTabId.DestinationTab:
                    return 3;
                default:                    
                    return this.Steps;
            }
        }

        private void onButtonBack_Click(object sender, EventArgs e)
        {
            if (ActiveTab == null)
                return;

            ShowPreviousTab(ActiveTab.Id); 
        }

        private void onButtonNext_Click(object sender, EventArgs e)
        {
            if (ActiveTab == null)
                return;
            // All five tab ids take the same path. The tab must pass ValidateTab before anything
            // else runs, so invalid input leaves the wizard on the current tab.
            switch (ActiveTab.Id)
            {
                case WizardTabId.StartTab:
                case WizardTabId.SelectSheetsTab:
                case WizardTabId.SplitByNumberTab:
                case WizardTabId.SplitByFilterTab:
                case WizardTabId.DestinationTab:
                    
                    if (ActiveTab.ValidateTab()) 
                    {
                        AddinManager.Logger.AddMessage(ActiveTab.Id.ToString() + ". Validate (PrepareActionData)");
                        // Order: the tab prepares its action data, saves user data and runs its
                        // own pre-switch step before ShowNextTab reads NewBooks from the same tab.
                        ActiveTab.PrepareActionData();
                        ActiveTab.SaveUserData();

                        ActiveTab.BeforeSwitchToNext();
                        ShowNextTab(ActiveTab.Id);
                        
                        // DPI
                        if (ActiveTab != null)
                            ActiveTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
                    }

                    break;
            }
        }

        /// <summary>
        /// The Back button is hidden on the start tab, so no case covers it here. From the
        /// destination tab the scenario tab is chosen again from CurrentSplitScenario, which throws
        /// for an unknown scenario.
        /// </summary>
        private void ShowPreviousTab(WizardTabId id)
        {
            switch(ActiveTab.Id)
            {
                case WizardTabId.SelectSheetsTab:
                case WizardTabId.SplitByNumberTab:
                case WizardTabId.SplitByFilterTab:
                    ShowTab(WizardTabId.StartTab, null);

                    break;

                case WizardTabId.DestinationTab:

                    switch (Options.CurrentSplitScenario)
                    {
                        case SplitScenario.selectSheets:
                            ShowTab(WizardTabId.SelectSheetsTab, null);
                            break;
                        case SplitScenario.splitByFilter:
                            ShowTab(WizardTabId.SplitByFilterTab, null);
                            break;
                        case SplitScenario.splitByNumber:
                            ShowTab(WizardTabId.SplitByNumberTab, null);
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;

            }
        }

        /// <summary>
        /// From the start tab the next tab follows the chosen scenario. A scenario tab hands its
        /// NewBooks list to the destination tab.
        /// </summary>
        private void ShowNextTab(WizardTabId currentTabId)
        {
            List<NewBookInfo> newBooks = null;
            WizardTabId tabIdForShowing = WizardTabId.Unknown;

            switch (currentTabId)
            {
                case WizardTabId.StartTab:
                    switch (Options.CurrentSplitScenario)
                    {
                        case SplitScenario.selectSheets:
                            tabIdForShowing = WizardTabId.SelectSheetsTab;
                            break;
                        case SplitScenario.splitByFilter:
                            tabIdForShowing = WizardTabId.SplitByFilterTab;
                            break;
                        case SplitScenario.splitByNumber:
                            tabIdForShowing = WizardTabId.SplitByNumberTab;
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;

                case WizardTabId.SelectSheetsTab:
                case WizardTabId.SplitByNumberTab:
                case WizardTabId.SplitByFilterTab:

                    newBooks = ActiveTab.NewBooks;
                    tabIdForShowing = WizardTabId.DestinationTab;

                    break;

                case WizardTabId.DestinationTab:
                    // Unknown makes ShowTab return immediately, so Next on the destination tab,
                    // shown as Finish, does not switch tabs here.
                    tabIdForShowing = WizardTabId.Unknown;

                    break;
            }

            ShowTab(tabIdForShowing, newBooks);
        }

        /// <summary>
        /// Both panels are hidden before Close. The designer sets this button's DialogResult to
        /// Cancel, which is the result Execute sees.
        /// </summary>
        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            this.panelTabs.Visible = false;
            this.panelBottom.Visible = false;
            Close();
        }

        #endregion

        #region custom methods
        /// <summary>
        /// Each call first resets all three buttons to enabled, visible and default captions. It
        /// then applies per-tab exceptions: no Back on the start tab, and Next reads as Finish on
        /// the destination tab.
        /// </summary>
        internal void UpdateButtons(WizardTabId tabId)
        {
            this.buttonNext.Enabled = true;
            this.buttonBack.Enabled = true;
            this.buttonCancel.Enabled = true;

            this.buttonBack.Visible = true;
            this.buttonNext.Visible = true;
            this.buttonCancel.Visible = true;

            this.buttonBack.Text = Localization.ui.WizardButtonBackCaption;
            this.buttonNext.Text = Localization.ui.WizardButtonNextCaption;
            this.buttonCancel.Text = Localization.ui.WizardButtonCancelCaption;

            this.Text = this.WizardFormCaption(tabId);

            switch (tabId)
            {
                case WizardTabId.StartTab:
                    this.buttonBack.Visible = false;

                    break;
                case WizardTabId.DestinationTab:
                    this.buttonNext.Text = Localization.ui.TabDestinationButtonFinishCaption;

                    break;
            }
        }
        #endregion

        internal void ShowTab(WizardTabId tabId, List<NewBookInfo> newBooks)
        {
            if (tabId == WizardTabId.Unknown)
                return;

            // Work is posted as a callback. The old tab's events are disconnected and the tab is
            // hidden before ActiveTab is cleared, which removes it from panelTabs.
            PostCallback((param) =>
            {

                if (this.ActiveTab != null)
                {
                    this.ActiveTab.DisconnectEvents();
                    this.ActiveTab.Visible = false;
                    this.ActiveTab = null;

                }

                // Sets the thread DPI context from the owner window before GetTab, which may
                // construct a tab for the first time.
                DPIAwareAPI.SetThreadDPIContext(OwnerHandle);
                this.ActiveTab = GetTab(tabId);

                // NewBooks is replaced only when the list is non-empty. Back passes null, so the
                // destination tab keeps the list it already holds.
                if (newBooks != null && newBooks.Count > 0)
                    this.ActiveTab.NewBooks = newBooks;

                UpdateButtons(tabId);

                ActiveTab.Visible = true;
                // The tab becomes visible before StartWorking runs, and the buttons and caption
                // are already updated for it.
                ActiveTab.StartWorking();
            });
        }

        /// <summary>
        /// Maps an id to its lazily created tab. Unknown and any unlisted id give null.
        /// </summary>
        private CustomTab GetTab(WizardTabId tabId)
        {
            CustomTab tab = null;

            switch (tabId)
            {
                case WizardTabId.Unknown:
                    tab = null;
                    break;

                case WizardTabId.SelectSheetsTab:
                    tab = this.GetSelectSheetsTab();
                    break;

                case WizardTabId.SplitByNumberTab:
                    tab = this.GetSplitByNumberTab();
                    break;

                case WizardTabId.SplitByFilterTab:
                    tab = this.GetSplitByFilterTab();
                    break;

                case WizardTabId.DestinationTab:

                    tab = this.GetDestinationTab();
                    break;

                case WizardTabId.StartTab:
                    tab = this.GetStartTab();
                    break;

            }

            return tab;
        }

        /// <summary>
        /// Hides the active tab while the DPI change is in progress. OnDPIChanged shows it again.
        /// </summary>
        protected override void OnBeforeDPIChanged()
        {
            base.OnBeforeDPIChanged();

            if (this.ActiveTab != null)
                this.ActiveTab.Visible = false;
        }

        /// <summary>
        /// Rescales the whole form with layout suspended. The finally block resumes layout and
        /// shows the active tab again even if ResetDPI throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, true);
            }
            finally
            {
                this.ResumeLayout();

                if (ActiveTab != null)
                    ActiveTab.Visible = true;
            }
        }

        #region Custom code
        private void applyLanguage()
        {
            this.buttonCancel.Text = Localization.ui.WizardButtonCancelCaption;
            this.buttonNext.Text = Localization.ui.WizardButtonNextCaption;
            this.buttonBack.Text = Localization.ui.WizardButtonBackCaption;
        }

        private void updateState(AdxThreadInfo info)
        {
            if (!info.RegisteredVersion || !info.ActivatedVersion)
            {
                Int32 trialDays = info.TrialDays;
            }
        }

        /// <summary>
        /// Result texts that Execute returns. Both are cleared before each processing run, and
        /// processData sets resultWarning when the split raises an exception.
        /// </summary>
        string resultWarning = null;
        string resultMessage = null;

        /// <summary>
        /// Returns null and does nothing more when Excel has no active sheet. After the dialog
        /// closes, a statistics failure is swallowed so it cannot stop the split.
        /// </summary>
        internal string Execute(ADXAddinModule module, IntPtr activeWindowHandle)
        {
            DialogResult dialogResult = System.Windows.Forms.DialogResult.OK;
            try
            {
                object sheet = null;
                try
                {
                    sheet = XL.adxExcelUtils.Application.ActiveSheet;
                    if (sheet == null)
                        return null;
                }
                finally
                {
                    // The sheet is needed only for the null check, so its COM reference is
                    // released at once.
                    if (sheet != null)
                        Marshal.ReleaseComObject(sheet);
                    sheet = null;
                }

                try
                {
                    dialogResult = base.ShowDialogEx(activeWindowHandle, true);

                    try
                    {
                        STAT.Addin addin = GetAddinForStatistic();
                        STAT.Statistic stat = STAT.Statistic.GetInstance();

                        if (stat != null)
                        {
                            // Start is counted on every show and Finish only on OK. For example,
                            // opening and then cancelling adds 1 to Start and 0 to Finish.
                            stat[addin].Start++;

                            if (dialogResult == DialogResult.OK)
                            {
                                stat[addin].Finish++;
                            }

                            stat.Save();
                        }
                    }
                    catch
                    {
                    }

                    if (dialogResult == DialogResult.OK)
                    {
                        resultWarning = null;
                        resultMessage = null;

                        dialogResult = processData();

                        if (dialogResult == DialogResult.OK)
                        {
                            var newBooksInfo = ActionProcess.Instance.ActionResult.DestinationRange;
                            resultMessage = ActionProcess.Instance.GetFinalMessage(Options.CurrentSplitScenario).ToString();

                            AdxThreadInfoProperties infoProperties = Consts.GetThreadInfoProperties();

                            AdxThreadInfoCheck infoCheck = new AdxThreadInfoCheck(infoProperties.IsCollection);
                            // Runs the thread-info check once more after a successful split, in
                            // the message-box display mode.
                            infoCheck.Execute(info: infoProperties,
                                              mode: AdxThreadInfoCheck.DialogueMode.ShowMsgBoxAtFilteringMode,
                                              ds: DisplayModeParameters.Instance,
                                              bOnly: true);
                        }

                    }

                    // Abort comes from processData, either from the license gate or from a
                    // cancelled progress run, and maps to the add-in-stopped warning.
                    if (dialogResult == DialogResult.Abort)
                    {
                        return ObroVik.AddIns.Templates.Localization.messages.WarningAddInStopped;
                    }
                    // A Cancel result returns the error warning if processData set one. Otherwise
                    // it falls through to resultMessage, which is null after a cancelled dialog.
                    if (dialogResult == DialogResult.Cancel)
                    {
                        if (!String.IsNullOrEmpty(resultWarning))
                            return resultWarning;
                    }

                    if (!String.IsNullOrEmpty(resultMessage))
                        return resultMessage;
                }
                finally
                {
                    // Runs after the dialog whatever the outcome: it resets Find options on the
                    // active sheet and disposes the shared ActionProcess.
                    ExcelHelper.GetActiveSheet(module.HostApplication as Excel._Application, (activeSheet) =>
                    {
                        XL.adxWorksheetUtils.ResetFindOptions(activeSheet as Excel.Worksheet);
                    });

                    ActionProcess.Instance.Dispose();
                }

            }
            catch (EAdxExcelAddinAbortException)
            { ; }
            catch (EAdxExcelAddinWarning ex)
            {
                // An abort exception ends Execute silently, while a warning exception is shown in
                // a message box. Both cases return null.
                ObroVik.AddIns.Common.Messages.ShowWarning(getIcon(), ex.Message, Localization.strings.ProductNameShort);
            }

            return null;

        }

        /// <summary>
        /// Runs the split, mapping the outcome to OK, Cancel or Abort.
        /// </summary>
        private DialogResult processData()
        {
            #region additional code

            using (AdxThreadInfo info = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null))
            {
                // Registration and activation must both hold, or trial days must remain. For
                // example, not activated with TrialDays 0 gives Abort, while not activated with
                // TrialDays 5 continues.
                if (!(info.RegisteredVersion && info.ActivatedVersion) && (info.TrialDays < 1))
                    return DialogResult.Abort;
            }

            Wrapper<Exception> ex = new Wrapper<Exception>();

            ProgressForm.Caption = Localization.strings.ProductNameShort;
            // ActionProcess.Instance.Run runs under the progress form, and any exception it raises
            // is captured in ex rather than thrown here. A non-OK progress result, such as a user
            // cancel, gives Abort.
            if (ProgressForm.DialogExecuteThread(ActionProcess.Instance.Run, true, ex, Localization.strings.ProductNameShort) != DialogResult.OK)
            {
                AddinManager.Logger.AddMessage("ActionProcess.processData Cancel");
                CrashControl.ClearAddinMarker(GetAddinForStatistic());
                return DialogResult.Abort;
            }

            AddinManager.Logger.AddMessage("ActionProcess.processData OK");
            CrashControl.ClearAddinMarker(GetAddinForStatistic());

            if (ex.Value != null)
            {
                // Trim removes leading and trailing periods before formatting. For example, the
                // message "Disk full." becomes "Disk full".
                this.resultWarning = String.Format(Localization.messages.ResultError, ((Exception)ex.Value).Message.Trim(new char[] { '.' }));
                return DialogResult.Cancel;
            }
            else
            {
                // Options are saved only when the run finished without a captured exception.
                Options.Save();
                return DialogResult.OK;
            }
            #endregion
        }
        #endregion

        #region event
        /// <summary>
        /// KeyPreview lets the form see keys before child controls. Escape cancels the dialog
        /// unless the active tab reports an open popup, and with no active tab it always cancels.
        /// </summary>
        private void on_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bool popupActive = ActiveTab != null ? ActiveTab.IsPopupActive() : false;

            if (e.KeyCode == Keys.Escape && !popupActive)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
    
        private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
           
            // The help link comes from the active tab, keyed by the source the bottom panel
            // reports.
            e.Link = this.ActiveTab.getHelpLink(e.Source);
        }

        /// <summary>
        /// On first show, this reveals the active tab if it is still hidden and shows both panels,
        /// which start hidden. It then gives Next the focus and runs the silent thread-info check.
        /// </summary>
        private void on_Shown(object sender, EventArgs e)
        {
            if (ActiveTab != null && !ActiveTab.Visible)
                ActiveTab.Visible = true;

            ActiveControl = this.buttonNext;

            this.panelBottom.Visible = true;
            this.panelTabs.Visible = true;
            buttonNext.Focus();

            AdxThreadInfoCheck infoCheck = new AdxThreadInfoCheck(true);
            infoCheck.Execute(info: Consts.GetThreadInfoProperties(),
                                  mode: AdxThreadInfoCheck.DialogueMode.ShowDialogSilentAtFilteringMode,
                                  ds: DisplayModeParameters.Instance,
                                  bOnly: true);
        }

        private void onPanelBottom_AddinNameNeeded(object sender, AdxAddinNameNeededEventArgs e)
        {
            e.AddinName = Localization.strings.ProductNameShort;
        }

        private void SwwWizard_KeyUp(object sender, KeyEventArgs e)
        {
            // Routes F1 through the bottom panel, as if its F1 button were clicked.
            if (e.KeyCode == Keys.F1)
            {
                panelBottom.RaiseF1Click();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting is skipped until readyToPaint is set in the constructor.
            if (readyToPaint) 
                base.OnPaint(e);
        }

        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {
            // Draws the DPI-specific size grip 1 pixel inside the panel's bottom-right corner. For
            // example, a 607 by 49 panel with a 16-pixel grip draws at (590, 32).
            System.Drawing.Image grip = ObroVik.AddIns.Common.DPISprites.Grip.GetImage(this.DPI);

            System.Drawing.Point point = new System.Drawing.Point(this.panelBottom.Width - grip.Width - 1, this.panelBottom.Height - grip.Height - 1);     // DPI             
            e.Graphics.DrawImage(grip, point);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Initial designer state: both panels and the Back button are hidden, Next is disabled,
        /// and Cancel carries DialogResult.Cancel. The constructor, UpdateButtons and on_Shown
        /// later change these.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwwWizard));
            this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
            this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
            this.panelTabs = new ObroVik.AddIns.AdxControls.Panel();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 0;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonNext);
            this.panelBottom.Controls.Add(this.buttonBack);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 391);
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
            this.panelBottom.Size = new System.Drawing.Size(607, 49);
            this.panelBottom.TabIndex = 1;
            this.panelBottom.ThreadInfoProperties = null;
            this.panelBottom.Visible = false;
            this.panelBottom.AdxAddinNameNeeded += new ObroVik.AddIns.AdxControls.AdxAddinNameNeededEventArgsEventHandler(this.onPanelBottom_AddinNameNeeded);
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.adxSecondaryButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(511, 14);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(78, 24);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.adxDefault;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Enabled = false;
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(427, 14);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(78, 24);
            this.buttonNext.TabIndex = 11;
            this.buttonNext.Text = "Next >";
            this.buttonNext.WithArrow = false;
            this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.adxSecondaryButton;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(343, 14);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(78, 24);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.Text = "< Back";
            this.buttonBack.Visible = false;
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
            // 
            // panelTabs
            // 
            this.panelTabs.BackColor = System.Drawing.Color.Transparent;
            this.panelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTabs.Location = new System.Drawing.Point(0, 0);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.adxOwnerDrawPanel;
            this.panelTabs.Size = new System.Drawing.Size(607, 391);
            this.panelTabs.TabIndex = 2;
            this.panelTabs.Visible = false;
            // 
            // SwwWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(607, 440);
            this.Controls.Add(this.panelTabs);
            this.Controls.Add(this.panelBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(623, 479);
            this.Name = "SwwWizard";
            this.ShowInTaskbar = true;
            this.Text = "Wizard";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SwwWizard_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }
        internal ObroVik.AddIns.AdxControls.BottomPanel panelBottom;
        internal ObroVik.AddIns.AdxControls.Button buttonCancel;
        internal ObroVik.AddIns.AdxControls.Button buttonBack;
        internal ObroVik.AddIns.AdxControls.Panel panelTabs;
        private IContainer components;
        internal ObroVik.AddIns.AdxControls.Button buttonNext;
        #endregion
    }
}
