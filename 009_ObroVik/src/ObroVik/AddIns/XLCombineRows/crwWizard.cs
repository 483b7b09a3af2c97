/*
 * Runs a multi-step Excel wizard that collects a source range, key columns and columns to combine,
 * then hands them to an ActionProcess that processes the sheet. Step tabs are built on first use,
 * kept in fields and swapped one at a time into panelTabs through the ActiveTab setter, which also
 * switches SelectionManager and the bottom buttons. Execute checks the active sheet and workbook,
 * shows the form modally and records statistics and the final message. Next moves between steps
 * after validation or calls processdata, which may back up the sheet and runs the process with
 * screen updating off. A saved scenario first goes through
 * CheckScenarioAndUpdateActionProcessSource, which maps its column names to current sheet indexes
 * and copies its options into ActionProcess.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObroVik.XL;
using ObroVik.NativeMethods;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;
using ThreadingTask = System.Threading.Tasks.Task;
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using AdxButton = ObroVik.AddIns.AdxControls.Button;
using AdxPanel = ObroVik.AddIns.AdxControls.Panel;
using AdxBottomPanel = ObroVik.AddIns.AdxControls.BottomPanel;
using AdxThreadInfo = ObroVik.AddIns.Common.AdxThreadInfo;
using AdxThreadInfoCheck = ObroVik.AddIns.Common.AdxThreadInfoCheck;
using AdxThreadInfoProperties = ObroVik.AddIns.Common.AdxThreadInfoProperties;
using AdxControlDPIExtensions = ObroVik.AddIns.AdxControls.ControlDPIExtensions;
using AdxHelper;

namespace ObroVik.AddIns.XLCombineRows
{
    /// <summary>
    /// ComVisible(false) keeps this form out of the COM type exposure of the add-in assembly. The
    /// class is the wizard window itself and owns the step tabs, the range controller and the
    /// process object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class crwWizard : AdxHelper.FloatingForm
    {
        #region AsyncDispatcher

        /// <summary>
        /// Created first in the constructor and disposed in DestroyHandle. Work such as tab
        /// initialization is posted through it rather than run inline.
        /// </summary>
        internal AsyncDispatcher AsyncDispatcher
        {
            get;
            private set;
        }

        #endregion

        #region ActiveTab

        /// <summary>
        /// Backing field for ActiveTab. Only the setter below assigns it, so panelTabs,
        /// SelectionManager and the buttons stay in step with it.
        /// </summary>
        private CustomTab activeTab;
        internal CustomTab ActiveTab 
        {
            get 
            {
                return this.activeTab;
            }
            set
            {
                // Assigning the tab that is already active does nothing, so UpdateButtons and
                // ResetDPI are not re-run for it.
                if (this.activeTab != value)
                {
                    // Layout is suspended so that removing the old tab and adding the new one
                    // results in a single layout pass when ResumeLayout runs.
                    this.SuspendLayout();
                    try
                    {
                        // Only one tab is ever a child of panelTabs. The old tab is removed but
                        // not disposed, because the Get*Tab methods cache and reuse it when the
                        // user goes Back or Next.
                        if (this.activeTab != null)
                            this.panelTabs.Controls.Remove(this.activeTab);

                        this.activeTab = value;

                        if (this.activeTab != null)
                            this.panelTabs.Controls.Add(value);

                        // Excel selection tracking is enabled only while the select-table step is
                        // showing. Every other step turns it off, so clicking in the sheet there
                        // does not change the range.
                        if (ActiveTab == selectTableTab)
                        {
                            SelectionManager.Enabled = true;
                        }
                        else
                        {
                            SelectionManager.Enabled = false;
                        }

                        // UpdateButtons reads activeTab.TabKindID, so it must run after the field
                        // has been assigned above.
                        this.UpdateButtons();
                    }
                    finally
                    {
                        this.ResumeLayout();
                    }

                    // After layout resumes, the incoming tab is rescaled to the form's current
                    // DPI. A cached tab created before a DPI change is brought up to date here.
                    this.activeTab.ResetDPI(this.DPI, this.DPIFactor, true, false);   
                }
            }
        }

        #endregion

        #region .Construction

        /// <summary>
        /// Order matters here. The dispatcher must exist before initialize() posts to it. Controls
        /// must exist before they are configured. Options and ActionProcess are created before the
        /// first tab is chosen. The posted Initialize reads ActiveTab when it runs, so it acts on
        /// whichever tab is active at that moment.
        /// </summary>
        internal crwWizard(AddinManager manager)
        {
            this.AsyncDispatcher = new AsyncDispatcher();

            this.InitializeComponent();

            // The designer default is overridden so the user can resize the wizard; MinimumSize
            // from InitializeComponent still bounds it.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

            // InitializeComponent leaves ThreadInfoProperties null, so the bottom panel gets its
            // properties only at this point.
            this.panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            this.Flat = false;

            this.EnableDock = false;
            // Enter triggers Next and Escape triggers Cancel; on_KeyDown adds its own Escape
            // handling that respects open popups.
            this.AcceptButton = this.buttonNext;
            this.CancelButton = this.buttonCancel;

            this.initialize();
            this.applyLanguage();
            
            this.Options = new Classes.AppOptions();
            this.ActionProcess = new Actions.ActionProcess(this.Options);
            // Saved scenario files decide the opening step: the saved-settings tab when any exist,
            // otherwise the select-table tab.
            this.ActiveTab = this.GetFirstTab();

            // A fresh thread-info object is used just to set the initial button state and is
            // disposed straight after.
            using (var threadInfo= new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
              this.UpdateState(threadInfo);      
            }

            // The icon and title are used by the range controller for the messages it shows.
            this.selectRangeController.MessagesIcon = AddinImages.combine_rows_all_16_64;
            this.selectRangeController.MessagesTitle = Localization.strings.ProductNameShort;

            // Caption and prompt text for the range picking dialog that the controller item opens.
            this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = Localization.strings.ProductNameShort;
            this.selectRangeControllerItem.SelectOptions.RangeDialogText = Localization.ui.PromptDialogSelectSearchRange;

            // Binding the editors calls GetSelectTableTab and GetKeyColumnsTab, so both tabs are
            // created here even when the wizard opens on the saved-settings tab.
            this.selectRangeControllerItem.RangeEditor = this.GetSelectTableTab().textBoxRange;
            this.selectRangeControllerItem.HeaderEditor = this.GetKeyColumnsTab().checkBoxHeader;

            // Supplies a help link that depends on the current step whenever the bottom panel asks
            // for one.
            this.panelBottom.AdxHelpLinkNeeded += onPanelBottom_HelpLinkNeeded;
        }

        /// <summary>
        /// The About button always gets the product link. For other sources the link follows the
        /// active step: steps 1 to 3 each have their own link. The saved-settings and finish tabs,
        /// or no tab at all, leave e.Link as it came in.
        /// </summary>
        private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            if (e.Source == HelpActionSource.AboutButton)
            {
                e.Link = Localization.strings.ProductHelpLink;
                return;
            }

            if (this.ActiveTab == null)
                return;

            if (this.ActiveTab == selectTableTab)
            {
                e.Link = Localization.strings.ProductHelpLinkStep1;
            }
            else if (this.ActiveTab == this.keyColumnsTab)
            {
                e.Link = Localization.strings.ProductHelpLinkStep2;
            }
            else if (this.ActiveTab == this.actionColumnsTab)
            {
                e.Link = Localization.strings.ProductHelpLinkStep3;
            }
        }

        /// <summary>
        /// The active tab is hidden before rescaling so it is not painted half-scaled. OnDPIChanged
        /// shows it again.
        /// </summary>
        protected override void OnBeforeDPIChanged()
        {
            base.OnBeforeDPIChanged();

            if (this.ActiveTab != null)
                this.ActiveTab.Visible = false;
        }

        /// <summary>
        /// The form is rescaled with layout suspended. The finally block both resumes layout and
        /// shows the tab again, so the tab reappears even if ResetDPI throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, false);
            }
            finally
            {
                this.ResumeLayout();

                if (this.ActiveTab != null)
                    this.ActiveTab.Visible = true;
            }
        }

        /// <summary>
        /// Tab initialization is queued on the dispatcher under the key "crwWizard.Initialize" with
        /// the argument 100, rather than being run during construction.
        /// </summary>
        private void initialize()
        {
            this.AsyncDispatcher.PostCallback("crwWizard.Initialize", delegate (object param)
            {
                this.ActiveTab.Initialize();
            }, null, 100);
        }

        /// <summary>
        /// Sets localized captions. UpdateButtons later overwrites the form text and the Next text
        /// depending on the step.
        /// </summary>
        private void applyLanguage()
        {
            this.Text = Localization.ui.CaptionWizard; 
            this.buttonCancel.Text = Localization.ui.btnCancel;
            this.buttonNext.Text = Localization.ui.btnNext;
            this.buttonBack.Text = Localization.ui.btnBack;
        }

        #endregion

        /// <summary>
        /// Cached saved-settings tab. It is created by GetSavedSettingsTab and reused for every
        /// later visit.
        /// </summary>
        private SavedSettingsTab savedSettingsTab;
        /// <summary>
        /// Each Get*Tab method follows the same pattern: create the tab once, dock it to fill,
        /// scale it to the current DPI, then return the same instance on every call. This keeps
        /// user input on a step when moving Back and Next.
        /// </summary>
        internal SavedSettingsTab GetSavedSettingsTab()
        {
            if (this.savedSettingsTab == null)
            {
                this.savedSettingsTab = new SavedSettingsTab(this);
                this.savedSettingsTab.Dock = DockStyle.Fill;
                this.savedSettingsTab.ResetDPI(this.DPI, this.DPIFactor, true, false);

            }
            return this.savedSettingsTab;
        }
        
        /// <summary>
        /// Back is shown on the select-table step only when this value is above zero. With the
        /// default 0, Back stays hidden there.
        /// </summary>
        internal int SavedScenariousCount = 0;

        /// <summary>
        ///  обчислить количество файлов со сценариями
        /// </summary>
        /// <returns></returns>
        internal int GetSavedScenariousCount()
        {
            // With no WizardScenario the count is 0 without touching disk. Otherwise it is the
            // number of entries returned by LoadAllJsonFiles.
            if (Actions.ActionProcess.instance.WizardScenario != null)
            {
                return Classes.mergeDuplicatesScenarioSettings.LoadAllJsonFiles().Count;
            }
            return 0;
        }

        /// <summary>
        ///  определить первую форму, выбор или Сценарии
        /// </summary>
        /// <returns></returns>
        internal CustomTab GetFirstTab()
        {
            // For example, 2 saved files open the saved-settings tab first, and 0 files open the
            // select-table tab.
            if (GetSavedScenariousCount() > 0)
                return GetSavedSettingsTab();
            else
                return this.GetSelectTableTab();
        }
        

        private SelectTableTab selectTableTab;
        internal SelectTableTab GetSelectTableTab()
        {
            if (this.selectTableTab == null)
            {
                this.selectTableTab = new SelectTableTab(this);
                this.selectTableTab.Dock = DockStyle.Fill;
                this.selectTableTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
            }

            return this.selectTableTab;
        }

        private KeyColumnsTab keyColumnsTab;
        /// <summary>
        /// Key-column step, built on first request like the other tabs. The constructor requests it
        /// early for the header checkbox binding.
        /// </summary>
        internal KeyColumnsTab GetKeyColumnsTab()
        {
            if (this.keyColumnsTab == null)
            {
                this.keyColumnsTab = new KeyColumnsTab(this);
                this.keyColumnsTab.Dock = DockStyle.Fill;
                this.keyColumnsTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
                
            }

            return this.keyColumnsTab;
        }

        private ActionColumnsTab actionColumnsTab;
        /// <summary>
        /// Action-column step. fillColumns also requests it, so a range change creates it if it
        /// doesn't exist yet.
        /// </summary>
        internal ActionColumnsTab GetActionColumnsTab()
        {
            if (this.actionColumnsTab == null)
            {
                this.actionColumnsTab = new ActionColumnsTab(this);
                this.actionColumnsTab.Dock = DockStyle.Fill;
                this.actionColumnsTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
            }

            return this.actionColumnsTab;
        }

        FinishTab finishTab;
        /// <summary>
        /// Finish step. onButtonCancel_Click compares against GetFinishTab(), so pressing Cancel
        /// creates this tab if it did not exist yet.
        /// </summary>
        internal FinishTab GetFinishTab()
        {
            if (this.finishTab == null)
            {
                this.finishTab = new FinishTab(this);
                this.finishTab.Dock = DockStyle.Fill;
                this.finishTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
            }

            return this.finishTab;
        }

        /// <summary>
        /// The step buttons are locked only when the product is unregistered or not activated and
        /// fewer than 1 trial day remains. In that case Next is disabled and Back is hidden.
        /// Otherwise the buttons are left untouched.
        /// </summary>
        internal void UpdateState(AdxThreadInfo info)
        {
            if (!info.RegisteredVersion || !info.ActivatedVersion)
            {
                if (info.TrialDays < 1)
                {
                    this.buttonNext.Enabled = false;
                    this.buttonBack.Visible = false;
                }
            }
        }

        /// <summary>
        /// Sets the buttons and caption for the active tab kind. Step captions format CaptionStep
        /// with the tab's ID and a fixed total of 3; for a tab with ID 2 the arguments are 2 and 3.
        /// The key-column and actions cases do not touch Next's Enabled or Visible, so they keep
        /// the values left by the previous step. The finish case hides both navigation buttons and
        /// turns Cancel into an accent stop button.
        /// </summary>
        internal void UpdateButtons()
        {
            switch (this.activeTab.TabKindID)
            {
                case TabKind.SavedSettingsTab:
                    this.buttonBack.Visible = false;
                    this.buttonNext.Enabled = true;
                    this.buttonNext.Visible = true;
                    this.buttonSaveScenario.Visible = false;
                    this.UpdateNextText();
                    this.Text = Localization.ui.CaptionWizard;
                    break;
                case TabKind.SelectTableTab:
                    this.buttonBack.Visible = SavedScenariousCount>0;
                    this.buttonNext.Enabled = true;
                    this.buttonNext.Visible = true;
                    this.buttonNext.Text = Localization.ui.btnNext;
                    this.buttonCancel.Text = Localization.ui.btnCancel;
                    this.panelBottom.ShowBarMenu = true;
                    this.buttonSaveScenario.Visible = false;
                    this.Text = Localization.ui.CaptionWizard + " - " + string.Format(Localization.ui.CaptionStep, this.activeTab.ID, 3); 
                    break;
                case TabKind.KeyColumnsTab:
                    this.buttonBack.Visible = true;
                    this.buttonNext.Text = Localization.ui.btnNext;
                    this.panelBottom.ShowBarMenu = true;
                    this.buttonSaveScenario.Visible = false;
                    this.Text = Localization.ui.CaptionWizard + " - " + string.Format(Localization.ui.CaptionStep, this.activeTab.ID, 3);
                    break;
                case TabKind.ActionsTab:
                    this.buttonBack.Visible = true;
                    this.buttonNext.Text = Localization.ui.btnNextToFinish;
                    this.panelBottom.ShowBarMenu = true;
                    this.buttonSaveScenario.Visible = true;
                    this.Text = Localization.ui.CaptionWizard + " - " + string.Format(Localization.ui.CaptionStep, this.activeTab.ID, 3);
                    break;
                case TabKind.FinishTab:
                    this.buttonBack.Visible = false;
                    this.buttonNext.Visible = false;
                    this.buttonCancel.Text = Localization.ui.btnCancelToStop;
                    this.buttonCancel.ButtonType = AdxControls.ButtonType.Accent;
                    this.panelBottom.ShowBarMenu = false;
                    this.Text = Localization.ui.CaptionWizard + " - " + string.Format(Localization.ui.CaptionStep, this.activeTab.ID, 3);
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// The Next text comes from the tab itself when one is active, falling back to the generic
        /// localized text when it is null.
        /// </summary>
        internal void UpdateNextText()
        {
            if (this.activeTab != null)
            {
                this.buttonNext.Text = this.activeTab.ButttonNextText();
            }
            else
            {
                this.buttonNext.Text = Localization.ui.btnNextText;
            }
        }

        /// <summary>
        /// The dispatcher's lifetime ends with the window handle. It is disposed before the base
        /// class destroys the handle.
        /// </summary>
        protected override void DestroyHandle()
        {
            this.AsyncDispatcher.Dispose();
            base.DestroyHandle();
        }

        #region .Event Handlers

        /// <summary>
        /// Back walks one step toward the start without validating: select-table goes to saved
        /// settings, key columns to select-table, and actions to key columns. Other tab kinds
        /// ignore the click.
        /// </summary>
        private void onButtonBack_Click(object sender, EventArgs e)
        {
            
            switch (this.activeTab.TabKindID)
            {
                case TabKind.SelectTableTab:
                    {

                        this.ActiveTab = this.GetSavedSettingsTab();
                        break;
                    }
                case TabKind.KeyColumnsTab:
                    {
                        this.ActiveTab = this.GetSelectTableTab();

                        break;
                    }
                case TabKind.ActionsTab:
                    {
                        this.ActiveTab = this.GetKeyColumnsTab();
                        this.ActiveTab.Focus();
                        // The tab is focused and then Next, so pressing Enter continues forward
                        // from the restored step.
                        this.buttonNext.Focus();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Next either advances one step after the current tab validates, or starts processing.
        /// Processing starts on the actions step or when a ready scenario is picked on the
        /// saved-settings step. Failures of the add-in's own exception types are turned into
        /// messages here.
        /// </summary>
        private void onButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                switch (this.activeTab.TabKindID)
                {
                    case TabKind.SavedSettingsTab:
                        // A scenario that is not ready to run sends the user into the normal steps
                        // starting at select-table, and that tab's Initialize is queued again. A
                        // ready scenario skips all steps and is processed directly.
                        if (Actions.ActionProcess.instance.WizardScenario.IsReadyForRunning == false)
                        {
                            if (this.ActiveTab.Validate())
                            {
                                this.ActiveTab = this.GetSelectTableTab();
                                this.AsyncDispatcher.PostCallback("crwWizard.Initialize", delegate (object param)
                                {
                                    this.ActiveTab.Initialize();
                                }, null, 100);
                                this.ActiveTab.Focus();
                                this.buttonNext.Focus();
                            }
                        }
                        else
                        {

                            // The add-in marker is set before processing starts; Execute clears it
                            // after the dialog closes.
                            CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.CRW2007);

                            processdata(Actions.ActionProcess.instance.WizardScenario.IsReadyForRunning ? Actions.ActionProcess.instance.WizardScenario : null);
                        }
                        break;

                    case TabKind.SelectTableTab:
                        // Each middle step must validate before the next tab is shown. On failure
                        // the user stays on the current step.
                        if (this.ActiveTab.Validate())
                        {
                            this.ActiveTab = this.GetKeyColumnsTab();

                            this.ActiveTab.Focus();
                            this.buttonNext.Focus();
                        }
                        break;

                    case TabKind.KeyColumnsTab:
                        if (this.ActiveTab.Validate())
                        {
                            this.ActiveTab = this.GetActionColumnsTab();

                            this.ActiveTab.Focus();
                            this.buttonNext.Focus();
                        }
                        break;

                    case TabKind.ActionsTab:

                        // The select-table step is validated again alongside the actions step, and
                        // both must pass. Options are then saved and processdata runs with null,
                        // so it uses the wizard's own settings rather than a scenario.
                        if (this.GetSelectTableTab().Validate() && this.ActiveTab.Validate())
                        {
                            this.Options.Save();
                            CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.CRW2007);

                            processdata(null);
                        }
                        break;

                    case TabKind.FinishTab:
                        break;
                        
                }

                // The tab that is active after the switch is rescaled to the current DPI.
                if (this.ActiveTab != null)
                    this.ActiveTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
            }
            catch (EAdxExcelAddinException ea)
            {
                // Every add-in exception is logged first. Abort exceptions end the click silently.
                // Warnings are shown, with a dedicated caption for the too-many-key-columns
                // warning. A utils exception with ErrorCode 3 becomes the select-a-valid-range
                // warning. Anything else is rethrown.
                AddinManager.Logger.AddException("onButtonNext_Click()", ea);

                if (!(ea is EAdxExcelAddinAbortException))
                {

                    if (ea is EAdxExcelAddinWarning)
                    {
                        if (ea is Classes.EDRETooManyKeyColumnsWarning)
                        {
                            Messages.ShowWarning(
                                AddinImages.combine_rows_all_16_64,
                                ea.Message,
                                Localization.messages.msgTooManykeyColumnsCaption);

                        }
                        else
                        {
                            Messages.ShowWarning(
                                AddinImages.combine_rows_all_16_64,
                                ea.Message,
                                Localization.strings.ProductNameShort);
                        }
                    }
                    else if (ea is EAdxExcelUtilsException
                            && (ea as EAdxExcelUtilsException).ErrorCode == 3)
                    {
                        Messages.ShowWarning(
                            AddinImages.combine_rows_all_16_64,
                            ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange,
                            Localization.strings.ProductNameShort);
                    }
                    else
                        throw;
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the add-in hierarchy are logged and passed on unchanged.
                AddinManager.Logger.AddException("onButtonNext_Click() finally", ex);
                throw;
            }
        }

        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            // On the finish step the running search is interrupted first. Closing with Cancel is
            // then the same for every step, although on_FormClosing may turn it into Abort.
            if (this.ActiveTab == this.GetFinishTab())
            {
                ActionProcess.InterruptSearch();
            }

            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void on_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the wizard only when the active tab has no popup open, so the first
            // Escape closes the popup instead. KeyPreview, set in InitializeComponent, lets the
            // form see the key before child controls.
            bool isPopupActive = this.ActiveTab != null ?
                this.ActiveTab.IsPopupActive() :
                false;

            if (e.KeyCode == Keys.Escape && !isPopupActive)
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void on_Shown(object sender, System.EventArgs e)
        {
            // Focus starts on Next, and a thread-info check runs in NotLoaded mode once the window
            // is visible.
            this.ActiveControl = this.buttonNext;

            new AdxThreadInfoCheck(true).Execute(
                Consts.GetThreadInfoProperties(),
                AdxThreadInfoCheck.DialogueMode.NotLoaded,
                DisplayModeParameters.Instance,
                true);
        }

        #endregion

        #region .Execution

        /// <summary>
        /// Entry point for showing the wizard. result starts as Cancel. An unsupported Office
        /// version or a non-worksheet active sheet returns quietly without showing anything. Sheet
        /// and workbook problems throw warnings that the outer catch shows.
        /// </summary>
        internal void Execute(ADXAddinModule module, System.IntPtr activeWindow)
        {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;

            try
            {
                if (!adxOfficeUtils.CheckSupportedOfficeVersion(module, Localization.strings.ProductNameShort, Consts.msgNotSupportedVersion, AddinImages.combine_rows_all_16_64))
                    return;

                // These COM references are taken only for the checks and are released in the
                // finally block below, on success, early return or thrown warning alike.
                object actSheet = null;
                Excel.Window actWindow = null;
                Excel.Workbook actWb = null;
                Excel.Sheets selectedSheets = null;

                try
                {
                    actSheet = adxExcelUtils.Application.ActiveSheet;
                    
                    // A chart sheet or any other non-worksheet ends Execute silently; the finally
                    // block still releases what was taken.
                    if (!adxWorksheetUtils.IsWorksheet(actSheet))
                        return;

                    if (adxWorksheetUtils.IsFinal(actSheet as Excel.Worksheet))
                        throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.MarkedAsFinal);
                
                    actWindow = adxExcelUtils.Application.ActiveWindow;
                    actWb = adxExcelUtils.Application.ActiveWorkbook;
                    selectedSheets = actWindow.SelectedSheets;

                    // Processing works on one sheet. Grouped sheets (more than 1 selected) raise a
                    // warning naming the workbook.
                    if (actWindow != null && selectedSheets.Count > 1)
                        throw new EAdxExcelAddinWarning(string.Format(Localization.messages.msgWarningMultipleSheetsSelected, actWb.Name, Localization.strings.ProductNameShort));

                    // Shared workbooks are rejected with a warning before the dialog opens.
                    if (adxWorkbookUtils.IsShared(actWb))
                        throw new EAdxExcelAddinWarning(string.Format(Localization.messages.msgWarningCantProcessSharedWorkbook, Localization.strings.ProductNameShort, actWb.Name));
                    
                }
                finally
                {
                    if (actSheet != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(actSheet);
                    actSheet = null;

                    if (actWindow != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(actWindow);
                    actWindow = null;

                    if (actWb != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(actWb);
                    actWb = null;

                    if (selectedSheets != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedSheets);
                    selectedSheets = null;
                }



                // Protection and selection are checked after the COM references are released and
                // before the dialog is shown. Any warning from there skips the dialog.
                checkInputData();
                try
                {
                    // The wizard runs modally with activeWindow as owner. result is whatever
                    // DialogResult the form ended with: OK or Cancel from processdata, Cancel from
                    // the Cancel button, Abort from on_FormClosing.
                    result = this.ShowDialogEx(activeWindow, true);

                    // Clears the marker set by Next before processing.
                    CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.CRW2007);

                    // Start is counted on every run that reaches the dialog, Finish only when it
                    // ended with OK. Statistic errors are logged and swallowed so they cannot
                    // block the result messages.
                    try
                    {
                        global::AddIns.Templates.Statistic.Addin currAddin = global::AddIns.Templates.Statistic.Addin.CRW2007;
                        global::AddIns.Templates.Statistic.Statistic stats = global::AddIns.Templates.Statistic.Statistic.GetInstance();
                        if (stats != null)
                        {
                            stats[currAddin].Start++;
                            if (result == DialogResult.OK)
                                stats[currAddin].Finish++;
                            stats.Save();
                        }
                    }
                    catch (Exception exStat)
                    {
                        AddinManager.Logger.AddException(
                            "Execute() Statistic",
                            exStat);
                    }


                    // OK shows ActionProcess's final message over Excel's main window and then a
                    // thread-info check in Loaded mode. Abort shows the stopped message. Cancel
                    // shows nothing.
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        Messages.ShowInformation(
                            adxExcelUtils.Application.MainWindowWrapper,
                            AddinImages.combine_rows_all_16_64,
                            this.ActionProcess.GetFinalMessage(),
                            Localization.strings.ProductNameShort);

                        new AdxThreadInfoCheck(AddinManager.IsCollection).Execute(
                            Consts.GetThreadInfoProperties(),
                            AdxThreadInfoCheck.DialogueMode.Loaded,
                            DisplayModeParameters.Instance,
                            true);
                    }
                    else if (result == DialogResult.Abort)
                    {
                        Messages.ShowInformation(
                            adxExcelUtils.Application.MainWindowWrapper,
                            AddinImages.combine_rows_all_16_64,
                            ObroVik.AddIns.Templates.Localization.messages.WarningAddInStopped,
                            Localization.strings.ProductNameShort);

                    }
                }
                finally
                {
                    // Excel state is restored whatever happened in the dialog: find options are
                    // reset, screen updating is turned on, and interaction is re-enabled if it was
                    // off.
                    adxWorksheetUtils.ResetFindOptions(adxExcelUtils.Application.ActiveSheet as Excel.Worksheet);

                    adxExcelUtils.Application.ScreenUpdating = true;

                    if (!adxExcelUtils.Application.Interactive)
                        adxExcelUtils.Application.Interactive = true;
                }
            }
            catch (EAdxExcelAddinAbortException ea)
            {
                // An abort is only logged. Warnings, including those thrown by the checks above,
                // are logged and shown. Other exception types propagate to the caller.
                AddinManager.Logger.AddException(
                    "Execute() EAdxExcelAddinAbortException",
                    ea);
            }
            catch (EAdxExcelAddinWarning ea)
            {
                AddinManager.Logger.AddException(
                    "Execute() EAdxExcelAddinWarning",
                    ea);

                Messages.ShowWarning(
                    AddinImages.combine_rows_all_16_64,
                    ea.Message,
                    Localization.strings.ProductNameShort);
            }
        }

        // выполнение из формы мастера
        private void processdata(Classes.MergeDuplicateScenario scenario)
        {
            // Runs the combine from the wizard form, either with the wizard's settings or, when
            // scenario is not null, after applying that scenario. When not registered or not
            // activated with fewer than 1 trial day left, it returns without running. The scenario
            // check right after also returns silently on false, because that method has already
            // shown its own warning.
            using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                if (!threadInfo.RegisteredVersion || !threadInfo.ActivatedVersion)
                    if (threadInfo.TrialDays < 1)
                        return;
            }

            // проверки сценария и задание дополнительных параметров для второго этапа вычислений
            if (scenario != null && CheckScenarioAndUpdateActionProcessSource(
                scenario,
                Actions.ActionProcess.instance.GetIcon(),
                AddinManager.CaptionProductNameShort) == false) return;


            // Defaults to true so that, if reading ScreenUpdating fails, the finally block still
            // turns updating back on.
            bool currentScreenUpdating = true;

            try
            {
                currentScreenUpdating = adxExcelUtils.Application.ScreenUpdating;
                adxExcelUtils.Application.ScreenUpdating = false;

                // Stays empty unless the worksheet-copy backup path below fills it. It is used
                // after the run to remove an unneeded backup.
                string backupWorksheetName = string.Empty;

                try
                {
                    // A backup is made only when BackupChecked is set. CreateBackup goes through
                    // AutoBackup; any other action copies the worksheet and reports the new sheet
                    // name. If either returns false, the run is skipped, the dialog stays open and
                    // the finally block restores screen updating.
                    if (this.Options.BackupChecked)
                    {
                        Excel.Worksheet worksheet = null;
                        try
                        {
                            if (this.Options.BackupAction == AutoBackupActions.CreateBackup)
                            {
                                worksheet = this.ActionProcess.SourceItem.SelectedRange.GetWorksheet();
                                if (!AutoBackup.CreateBackup(
                                        null,
                                        Localization.ui.ribbonButtonCaption,
                                        worksheet,
                                        AddinImages.combine_rows_all_16_64,
                                        Localization.strings.ProductNameShort))
                                    return;
                            }
                            else
                            {
                                worksheet = this.ActionProcess.SourceItem.SelectedRange.GetWorksheet();
                                if (!adxExcelUtils.BackupWorksheet(
                                        worksheet,
                                        Localization.strings.ProductNameShort,
                                        AddinImages.combine_rows_all_16_64,
                                        out backupWorksheetName))
                                    return;
                            }
                        }
                        finally
                        {
                            // The worksheet taken from the source range is released whether the
                            // backup succeeded, failed or threw.
                            if (worksheet != null)
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                            worksheet = null;
                        }
                    }

                    // DataChanged is cleared so that it reflects only this run. Run's result
                    // becomes the form's DialogResult, and any value other than None closes the
                    // modal dialog.
                    this.ActionProcess.DataChanged = false;
                    this.DialogResult = this.ActionProcess.Run();
                }
                catch (EAdxExcelAddinAbortException ea)
                {
                    // An abort is logged and leaves DialogResult as it was. The backup cleanup
                    // below still runs.
                    AddinManager.Logger.AddException(
                        "Execute() EAdxExcelAddinAbortException",
                        ea);
                }
                catch (EAdxExcelAddinWarning ea)
                {
                    AddinManager.Logger.AddException(
                        "Execute() EAdxExcelAddinWarning",
                        ea);

                    Messages.ShowWarning(
                        AddinImages.combine_rows_all_16_64,
                        ea.Message,
                        Localization.strings.ProductNameShort);

                    // A warning is shown, the dialog closes with Cancel, and control still reaches
                    // the backup cleanup.
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
                catch (Exception e)
                {
                    // Unexpected errors close the dialog with Cancel and are rethrown, which skips
                    // the backup cleanup.
                    AddinManager.Logger.AddException("Execute()", e);

                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                    throw;
                }

                // A backup copy is deleted only when this run left the data unchanged. For
                // example, BackupWorksheet creates a copy, Run leaves DataChanged false, and the
                // copy is removed; if DataChanged is true, the copy is kept.
                if (!string.IsNullOrEmpty(backupWorksheetName) && !this.ActionProcess.DataChanged)
                    adxWorksheetUtils.Delete(backupWorksheetName);
                
            }
            finally
            {
                // The screen-updating value read before the run is restored on every path,
                // including early returns and rethrown errors.
                adxExcelUtils.Application.ScreenUpdating = currentScreenUpdating;
            }
        }

        /// <summary>
        /// Checks a saved scenario against the workbook it names and, if the checks pass, loads it
        /// into ActionProcess. Null passes. Each failed check shows its own warning and returns
        /// false. Only the first sheet entry of the scenario table is used. From the line that
        /// assigns SourceItem.SelectedRange onward, ActionProcess already points at the scenario
        /// range when a later check returns false.
        /// </summary>
        bool CheckScenarioAndUpdateActionProcessSource(Classes.MergeDuplicateScenario scenario, Icon icon, string caption)
        {
            if (scenario == null) return true;

            if (scenario.Table == null)
            {
                Messages.ShowWarning(
                    this.ActionProcess.GetIcon(),
                    Localization.messages.scenarioScenarioWorkbookNotFoundOrNotBeOpened,
                    AddinManager.CaptionProductNameShort);

                return false;
            }

            Classes.WorkbookInfo workbook = null;
            // The scenario either targets the active workbook or reopens the file at its saved
            // path. Open() is called in both cases and IsOpened is checked right after.
            if (scenario.UseCurrentWorkbook)
            {
                workbook = new Classes.WorkbookInfo(adxExcelUtils.Application.ActiveWorkbook);
            }
            else 
            {
                workbook = new Classes.WorkbookInfo(scenario.Table.FilePath);
            }
            workbook.Open();


            if (!workbook.IsOpened)
            {
                Messages.ShowWarning(
                    this.ActionProcess.GetIcon(),
                    string.Format(Localization.messages.scenarioWorkbookNotFoundOrNotBeOpened, scenario.Table.FilePath),
                    AddinManager.CaptionProductNameShort);

                return false;
            }

            Classes.SheetInfo sheet = null;
            // With UseCurrentWorksheet the active sheet is wrapped directly. Otherwise the sheet
            // is looked up by its saved name in the workbook, and IsOpened tells whether that
            // succeeded.
            if (scenario.UseCurrentWorksheet)
            {
                var worksheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                sheet = new Classes.SheetInfo(
                    workbook,
                    worksheet,
                    scenario.Table.Sheets[0].RangeAddress,
                    scenario.Table.Sheets[0].HeaderRowsCount
                    );
            }
            else
            {
                sheet = new Classes.SheetInfo(
                    workbook,
                    scenario.Table.Sheets[0].Name,
                    scenario.Table.Sheets[0].RangeAddress,
                    scenario.Table.Sheets[0].HeaderRowsCount);
                sheet.OpenWorksheet();
            }

            if (!sheet.IsOpened)
            {
                Messages.ShowWarning(
                    this.ActionProcess.GetIcon(),
                    string.Format(Localization.messages.scenarioWorksheetNotFound, scenario.Table.Sheets[0].Name, scenario.Table.FilePath),
                    AddinManager.CaptionProductNameShort);

                return false;
            }

            // A scenario needs at least one key column and at least one header row. Columns are
            // matched by header name, so a headerless table is refused.
            if (scenario.KeyColumns == null || scenario.KeyColumns.Count == 0)
            {

                Messages.ShowWarning(
                    this.ActionProcess.GetIcon(),
                    string.Format(Localization.messages.scenarioNoColumns, scenario.Table.FilePath),
                    AddinManager.CaptionProductNameShort);

                return false;
            }

            if (scenario.Table.Sheets[0].HeaderRowsCount == 0)
            {
                Messages.ShowWarning(
                    this.ActionProcess.GetIcon(),
                    string.Format(Localization.messages.msgScenarioCannotBeSavedWithoutHeader, scenario.Table.FilePath),
                    AddinManager.CaptionProductNameShort);

                return false;
            }

            // The saved address is grown with the same select options as the wizard's range
            // control, for example AutoExpand, and then given the scenario's header row count.
            // This lets rows added since saving fall inside the range.
            var selectedRange = sheet.SelectedRange;
            selectedRange.Expand(selectRangeControllerItem.SelectOptions);
            selectedRange.HeaderRowsCount = scenario.Table.Sheets[0].HeaderRowsCount;
            ActionProcess.SourceItem.SelectedRange = selectedRange;

            List<ObroVik.AddIns.Controllers.ColumnData> data = null;
            try
            {
                // Reading column data from the expanded range throws when the sheet has no usable
                // table. That case becomes a no-table warning.
                data = selectedRange.GetColumnsData(true);
            }
            catch (Exception)
            {
                Messages.ShowWarning(
                    ActionProcess.GetIcon(),
                    ObroVik.AddIns.Templates.Localization.messages.msgScenarioNoTableInTheWorksheet,
                    AddinManager.CaptionProductNameShort);

                return false;
            }

            List<string> columnNotFound = new List<string>();

            // перебрать в столбцы и сопоставить столбцы и их порядок
            foreach (var scenarioColumn in scenario.KeyColumns)
            {
                //назначить из scenario
                var column = data.Find((c) => c.Name == scenarioColumn.Name);
                // Key columns are matched by exact, case-sensitive name equality, and Find takes
                // the first header with that name. The first missing name stops the load. A match
                // stores the sheet's current index, so a key column saved at index 1 but now at
                // index 3 gets NumberInOrder 3.
                if (column == null)
                {
                    columnNotFound.Add(scenarioColumn.Name);

                    Messages.ShowWarning(
                        ActionProcess.GetIcon(),
                        string.Format(Localization.messages.scenarioNotFoundColumnWithTheName, scenarioColumn.Name, sheet.SheetName),
                        AddinManager.CaptionProductNameShort);
                    return false;
                }

                scenarioColumn.NumberInOrder = column.Index;
            }

            // Columns to combine are matched the same way through their TableColumn name, and
            // their NumberInOrder is updated to the current index.
            foreach (var combinedColumn in scenario.CombinedColumns)
            {
                var column = data.Find((c) => c.Name == combinedColumn.TableColumn.Name);
                if (column == null)
                {
                    columnNotFound.Add(combinedColumn.TableColumn.Name);

                    Messages.ShowWarning(
                        ActionProcess.GetIcon(),
                        string.Format(Localization.messages.scenarioNotFoundColumnWithTheName, combinedColumn.TableColumn.Name, sheet.SheetName),
                        AddinManager.CaptionProductNameShort);
                    return false;
                }

                combinedColumn.TableColumn.NumberInOrder = column.Index;
            }

            // настройки Backup
            if (scenario.Options.BackupSheet)
            {
                // The scenario's single backup flag becomes either a worksheet copy (ExportCopy)
                // or no backup at all (Dont). The ExportCopy value leads processdata into its
                // BackupWorksheet branch.
                this.ActionProcess.Options.BackupChecked = true;
                this.ActionProcess.Options.BackupAction = AutoBackupActions.ExportCopy;
            }
            else
            {
                this.ActionProcess.Options.BackupChecked = false;
                this.ActionProcess.Options.BackupAction = AutoBackupActions.Dont;
            }

            // настройки Options
            ActionProcess.Options.IgnoreEmptyValues = scenario.Options.IgnoreEmptyValues;
            // Scenario option names map to differently named process options: SortMergedValues to
            // SortMerged, DeleteDuplicateValues to MergeUniqueValues, ForUnprocessedColumns to
            // KeepRows, CaseSensitiveMatch to CaseSensitiveKey.
            ActionProcess.Options.MergeNonEmptyValues = scenario.Options.MergeNonEmptyValues;
            ActionProcess.Options.SortMerged = scenario.Options.SortMergedValues;
            ActionProcess.Options.MergeUniqueValues = scenario.Options.DeleteDuplicateValues;
            ActionProcess.Options.KeepRows = scenario.Options.ForUnprocessedColumns;
            ActionProcess.Options.CaseSensitiveKey = scenario.Options.CaseSensitiveMatch;

            //настройки колонок
            ActionProcess.KeyColumns.Clear();
            // Key columns are rebuilt from scratch using the indexes found above, so any columns
            // chosen earlier in the wizard are replaced.
            foreach (var scenarioColumn in scenario.KeyColumns)
            {
                ActionProcess.KeyColumns.Add(new ColumnData() { Name = scenarioColumn.Name, Index = scenarioColumn.NumberInOrder });
            }
            // Columns to combine are rebuilt as well, each paired with the delimiter saved in the
            // scenario.
            ActionProcess.CombinedColumns.Clear();
            foreach (var combinedColumn in scenario.CombinedColumns)
            {
                ActionProcess.CombinedColumns.Add(new Actions.CombinedColumnsItem(
                    new ColumnData() { Name = combinedColumn.TableColumn.Name, Index = combinedColumn.TableColumn.NumberInOrder },
                    combinedColumn.Delimiter));
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Before the dialog opens, a protected sheet raises a warning whose text depends on
        /// whether appVersion is at least 12. The selection must be a Range with a CurrentRegion. A
        /// non-Range selection makes the cast throw, and that failure, or any other, becomes the
        /// wrong-selection warning. All three COM references are released in the finally block.
        /// </summary>
        private static void checkInputData()
        {
            Excel.Range exelRange = null;
            Excel.Range exelRangeBase = null;
            Excel.Worksheet actSheet = null;
            try
            {
                actSheet = (Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;

                if (actSheet.ProtectContents)
                    throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12 ?
                        ObroVik.AddIns.Templates.Localization.messages.ProtectedSheet :
                        ObroVik.AddIns.Templates.Localization.messages.ProtectedSheetExcel2000);

                try
                {
                    exelRange = (Excel.Range)adxExcelUtils.Application.Selection;

                    exelRangeBase = exelRange.CurrentRegion;
                }
                catch
                {
                    throw new EAdxExcelAddinWarning(
                        string.Format(Localization.messages.msgErrorWrongSelection, Localization.strings.ProductNameShort));
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(actSheet);
                adxUtils.ReleaseComObject(exelRange);
                adxUtils.ReleaseComObject(exelRangeBase);
            }
        }

        #region .Form Components

        /// <summary>
        /// Owns the designer components, including the range controller and its item. Dispose
        /// disposes it when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AdxButton buttonCancel;

        internal const int MAX_SHOWED_KEY_COLUMNS_COUNT = 7;
        const int WM_ACTIVATEAPP = 0x001c;
        const int WM_USERCOMMAND = 0x4f2;

        private AdxPanel panelTabs;
        private AdxBottomPanel panelBottom;
        private AdxButton buttonBack;
        internal AdxButton buttonNext;
        internal ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
        internal ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItem;

        /// <summary>
        /// Designer layout: the tab host fills the form, and the bottom panel holds Back, Next,
        /// Cancel and Save scenario, anchored bottom-right. It also sets up the range controller
        /// and its single item and wires the button, key and form events. KeyPreview makes
        /// on_KeyDown and on_KeyUp see keys before child controls. The range events are wired here,
        /// before ActionProcess exists, which is why their handlers check it for null.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(crwWizard));
            this.buttonCancel = new AdxButton();
            this.panelTabs = new AdxPanel();
            this.buttonNext = new AdxButton();
            this.panelBottom = new AdxBottomPanel();
            this.buttonBack = new AdxButton();
            this.buttonSaveScenario = new AdxButton();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
            this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Default;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(508, 14);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(78, 24);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
            // 
            // panelTabs
            // 
            this.panelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTabs.Location = new System.Drawing.Point(0, 0);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.TransparentBackground;
            this.panelTabs.Size = new System.Drawing.Size(604, 438);
            this.panelTabs.TabIndex = 2;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Accent;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(424, 14);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(78, 24);
            this.buttonNext.TabIndex = 11;
            this.buttonNext.Text = "Next >";
            this.buttonNext.WithArrow = false;
            this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 0;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonNext);
            this.panelBottom.Controls.Add(this.buttonBack);
            this.panelBottom.Controls.Add(this.buttonSaveScenario);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 438);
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
            this.panelBottom.Size = new System.Drawing.Size(604, 49);
            this.panelBottom.TabIndex = 1;
            this.panelBottom.ThreadInfoProperties = null;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Default;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(340, 14);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(78, 24);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.Text = "< Back";
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
            // 
            // buttonSaveScenario
            // 
            this.buttonSaveScenario.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSaveScenario.Badge = -1;
            this.buttonSaveScenario.BadgeImage = null;
            this.buttonSaveScenario.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSaveScenario.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Default;
            this.buttonSaveScenario.DisabledBadgeImage = null;
            this.buttonSaveScenario.DisabledImage = null;
            this.buttonSaveScenario.DisabledImageSprite = null;
            this.buttonSaveScenario.DisableTableStyle = false;
            this.buttonSaveScenario.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonSaveScenario.Image = null;
            this.buttonSaveScenario.ImageSprite = null;
            this.buttonSaveScenario.Location = new System.Drawing.Point(224, 14);
            this.buttonSaveScenario.Name = "buttonSaveScenario";
            this.buttonSaveScenario.Size = new System.Drawing.Size(110, 24);
            this.buttonSaveScenario.TabIndex = 11;
            this.buttonSaveScenario.Text = "Save scenario ...";
            this.buttonSaveScenario.WithArrow = false;
            this.buttonSaveScenario.Click += new System.EventHandler(this.buttonSaveScenario_Click);
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItem);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.onSelectRangeController_ItemAddressChanged);
            this.selectRangeController.ItemHeaderRowsCountChanged += new ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventHandler(this.onSelectRangeController_ItemHeaderRowsCountChanged);
            // 
            // selectRangeControllerItem
            // 
            this.selectRangeControllerItem.AddressOptions.Absolute = false;
            this.selectRangeControllerItem.AddressOptions.External = false;
            this.selectRangeControllerItem.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItem.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItem.ExternalAddressOptions.External = true;
            this.selectRangeControllerItem.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItem.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItem.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItem.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItem.IsInitial = true;
            this.selectRangeControllerItem.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = true;
            this.selectRangeControllerItem.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItem.SelectOptions.CropAfterSelect = true;
            this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.OneCell = false;
            this.selectRangeControllerItem.SelectOptions.OneColumn = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItem.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItem.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItem.SelectRangeOnFocus = true;
            this.selectRangeControllerItem.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItem.ShowExpandRangeButton = true;
            this.selectRangeControllerItem.ShowSelectRangeButton = true;
            this.selectRangeControllerItem.ValidateOnTextChanged = true;
            this.selectRangeControllerItem.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItem.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItem.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItem.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItem.ValidateOptions.Enabled = true;
            this.selectRangeControllerItem.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItem.ValidateOptions.MaxIntegerValue = 2147483647;
            this.selectRangeControllerItem.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // crwWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(604, 487);
            this.Controls.Add(this.panelTabs);
            this.Controls.Add(this.panelBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(620, 526);
            this.Name = "crwWizard";
            this.ShowInTaskbar = true;
            this.Text = "Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.on_KeyUp);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #region Dispose

        /// <summary>
        /// Tabs that have been removed from panelTabs are no longer children of the form, so base
        /// disposal would not reach them. The cached tab fields are disposed here explicitly,
        /// together with ActionProcess, whatever the value of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.ActionProcess != null)
                this.ActionProcess.Dispose();
            this.ActionProcess = null;

            if (this.Options != null)
                this.Options = null;

            if (this.selectTableTab != null)
                this.selectTableTab.Dispose();
            this.selectTableTab = null;

            if (this.keyColumnsTab != null)
                this.keyColumnsTab.Dispose();
            this.keyColumnsTab = null;

            if (this.actionColumnsTab != null)
                this.actionColumnsTab.Dispose();
            this.actionColumnsTab = null;

            if (this.finishTab != null)
                this.finishTab.Dispose();
            this.finishTab = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #endregion

        #region .Options

        /// <summary>
        /// The wizard's settings object. It is passed to ActionProcess when that is created, saved
        /// before a wizard-driven run, and read by processdata for the backup choice.
        /// </summary>
        internal Classes.AppOptions Options;

        #endregion

        #region .ActionProcess
        /// <summary>
        /// The processing engine. It receives the source range, column lists and options from the
        /// tabs, the range events and the scenario loader, and runs when processdata calls Run.
        /// </summary>
        internal Actions.ActionProcess ActionProcess;

        #endregion

        #region .Search Modules

        #region SelectedSource

        /// <summary>
        /// Holds one Excel Range plus a snapshot of it, so callers can tell whether the range
        /// changed since the last ResetChanged. The object owns both COM references and releases
        /// them itself.
        /// </summary>
        internal class SelectedSource
        {
            Excel.Range range;
            public Excel.Range Range
            {
                get { return this.range; }
                // Assigning takes ownership of the incoming reference. If it covers the same range
                // as the current one, the incoming object is released and the old one kept.
                // Otherwise the old one is released and replaced.
                set
                {
                    if (adxRangeUtils.IsSameRange(range, value))
                    {
                        if (value != null)
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(value);
                        value = null;
                        return;
                    }

                    if (this.range != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.range);
                    this.range = null;

                    this.range = value;
                }
            }

            Excel.Range rangeOld;

            /// <summary>
            /// False when both are null or both cover the same range. True when exactly one is null
            /// or they differ.
            /// </summary>
            public bool Changed
            {
                get
                {
                    return (this.Range != null || rangeOld != null) && !adxRangeUtils.IsSameRange(this.Range, rangeOld);
                }
            }

            /// <summary>
            /// Offset by 0 rows returns a separate Range object at the same place. The snapshot is
            /// therefore its own COM reference, and releasing it does not touch Range.
            /// </summary>
            public void ResetChanged()
            {
                if (this.rangeOld != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeOld);
                rangeOld = null;

                rangeOld = Range.get_Offset(0, Type.Missing);
            }

            /// <summary>
            /// Releases the current range and the snapshot and clears both fields.
            /// </summary>
            public void Dispose()
            {
                if (this.Range != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.Range);
                this.Range = null;

                if (this.rangeOld != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.rangeOld);
                this.rangeOld = null;
            }
        }

        #endregion

        #endregion

        private void on_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A stopped search turns any close into Abort, so Execute shows the stopped message
            // instead of treating the close as a plain cancel.
            if (ActionProcess.searchStopped == true)
            {
                this.DialogResult = DialogResult.Abort;
            }
        }
        private void on_FormClosed(object sender, FormClosedEventArgs e)
        {

            // Only a Cancel result puts back the range that was selected when the wizard opened.
            // OK and Abort leave the selection as it is.
            if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                selectRangeController.RestoreStartRange();
            }
        }

        private void on_KeyUp(object sender, KeyEventArgs e)
        {
            // F1 is taken on key up and forwarded to the bottom panel's F1 action.
            if (e.KeyCode == Keys.F1)
                this.panelBottom.RaiseF1Click();
        }


        /// <summary>
        /// Reads the column list from the current range into ActionProcess, then refills the
        /// key-column and action tabs, creating them if needed. When onlyRefreshText is true the
        /// tabs are asked only to refresh their text.
        /// </summary>
        void fillColumns(bool onlyRefreshText)
        {
            ActionProcess.RangeColumns = this.selectRangeControllerItem.GetColumnsData();
            GetKeyColumnsTab().FillColumns(onlyRefreshText);
            GetActionColumnsTab().FillColumns(onlyRefreshText);
        }

        private void onSelectRangeController_ItemAddressChanged(object sender, ObroVik.AddIns.Controllers.AddressChangedEventArgs e)
        {
            // Address changes that arrive before the constructor creates ActionProcess are
            // ignored.
            if (this.ActionProcess == null)
                return;

            // The controller item becomes the process's source, and the tip on the select-table
            // tab is refreshed only while that tab is showing. The column lists are then rebuilt
            // fully.
            this.ActionProcess.SourceItem = this.selectRangeControllerItem;

            if (this.ActiveTab == this.selectTableTab && this.selectTableTab != null)
                this.selectTableTab.UpdateTipState();

            fillColumns(false);
        }

        private void onSelectRangeController_ItemHeaderRowsCountChanged(object sender, ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventArgs e)
        {
            // A header row count change keeps the same columns but renames them, so only the text
            // is refreshed.
            if (this.ActionProcess == null)
                return;

            fillColumns(true);
        }

        /// <summary>
        /// Shown only on the actions step by UpdateButtons; hidden on every other step.
        /// </summary>
        internal AdxButton buttonSaveScenario;

        private void buttonSaveScenario_Click(object sender, EventArgs e)
        {
                // проверка наличия заголовков и названий колонок
                if (Actions.ActionProcess.instance.WizardScenario != null
                    && Actions.ActionProcess.instance.SourceItem.HasHeader == false)
                {
                    // The checks below run only while WizardScenario is set. A scenario is matched
                    // by header names, so a source without a header cannot be saved.
                    Messages.ShowInformation(
                        Actions.ActionProcess.instance.GetIcon(),
                        Localization.messages.msgScenarioCannotBeSavedWithoutHeader,
                        Actions.ActionProcess.instance.GetCaption());

                    return;
                }
            // проверка наличия заголовков и названий колонок
                if (Actions.ActionProcess.instance.WizardScenario != null
                    &&  Actions.ActionProcess.instance.KeyColumns
                        .Where((clm) => clm.isEmptyColumnName)
                        .ToArray()
                        .Length>0)
                {
                    // Any key column without a name blocks saving, and so does any range column
                    // without a name (checked next).
                    Messages.ShowInformation(
                        Actions.ActionProcess.instance.GetIcon(),
                        Localization.messages.msgScenarioCannotBeSavedWithoutColumnsNames,
                        Actions.ActionProcess.instance.GetCaption());

                    return;
                }
            // проверка наличия заголовков и названий колонок
                if (Actions.ActionProcess.instance.WizardScenario != null
                    && Actions.ActionProcess.instance.RangeColumns
                        .Where((clm) => clm.isEmptyColumnName)
                        .ToArray()
                        .Length>0)
                {
                    Messages.ShowInformation(
                        Actions.ActionProcess.instance.GetIcon(),
                        Localization.messages.msgScenarioCannotBeSavedWithoutColumnsNames,
                        Actions.ActionProcess.instance.GetCaption());

                    return;
                }

            // проверка наличия в листе
            if (Actions.ActionProcess.instance.WizardScenario != null)
            {
                var range = ActionProcess.SourceItem.GetDataRange();
                // A workbook that has never been saved cannot be the target of a scenario. The
                // message is shown and nothing else happens.
                if (range.IsNewNotSavedWorkbook())
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    Messages.ShowInformation(
                        Actions.ActionProcess.instance.GetIcon(),
                        ObroVik.AddIns.Templates.Localization.messages.msgScenarioCannotBeSavedForNewWorkbook, 
                        Actions.ActionProcess.instance.GetCaption());

                    return;
                }
            }

            try
            {
                // The current step must validate before the save dialog opens. The dialog is owned
                // by Excel's active window, or by the thread's active window when Excel returns a
                // zero handle.
                if (this.ActiveTab.Validate())
                 {
                        SaveScenarioDialog scenarioDialog = new SaveScenarioDialog(this);
                        var hWnd = adxExcelUtils.GetActiveWindowHandle(adxExcelUtils.Application.excelApp);
                        if (hWnd == IntPtr.Zero)
                            hWnd = WinAPI.GetActiveWindow();
                		scenarioDialog.ShowDialogEx(hWnd, false);
                    
                }
            }
            catch (EAdxExcelAddinException ea)
            {
                // Same handling as in Next: abort exceptions are ignored, warnings are shown, a
                // utils exception with ErrorCode 3 becomes the select-a-valid-range warning, and
                // anything else is rethrown.
                AddinManager.Logger.AddException("onButtonNext_Click() EAdxExcelAddinException", ea);

                if (ea is EAdxExcelAddinAbortException)
                {
                }
                else if (ea is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(
                        Actions.ActionProcess.instance.GetIcon(),
                        ea.Message,
                        AddinManager.CaptionProductNameShort);
                }
                else if (ea is EAdxExcelUtilsException
                        && (ea as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(
                        Actions.ActionProcess.instance.GetIcon(),
                        ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange,
                        AddinManager.CaptionProductNameShort);
                }
                else
                    throw;
                
            }
            catch
            {
                // Any non-add-in exception is passed on without logging.
                throw;
            }
        }
    }
}
