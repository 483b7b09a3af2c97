/*
 * Runs a multi-step wizard for comparing two worksheets, showing one step control at a time inside
 * panelSteps and swapping it through the ActiveStep property as Back and Next are pressed. Each
 * step is created on first use and then cached, so going back shows the same instance with what
 * the user already entered. All steps share one cloned Options object, and only validating the
 * final step copies that clone into the add-in's global options and saves it. The Next handler
 * turns some add-in exceptions into warning boxes so the wizard stays on the current step. Range
 * selection events from SelectionManager reach the sheets step only while that step is shown.
 */
namespace CompareWorksheets
{
    using ObroVik.AddIns.Controllers;
    using ObroVik.AddIns.AdxControls;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Templates.Localization;
    using ObroVik.AddIns.XL;
    using ObroVik.XL;
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public partial class CompareTwoSheets : AdxHelper.FloatingForm
    {
        // window panels
        private StepBase stepActive = null;
        /// <summary>
        /// Each step field stays null until its Get...Step method creates it, and the same instance
        /// is reused afterwards. Dispose releases every step that was created.
        /// </summary>
        private StepLimitation stepLimitation = null;
        private StepSheets stepSheets = null;
        private StepMode stepMode = null;
        private StepColumns stepColumns = null;
        private StepOptions stepOptions = null;

        /// <summary>
        /// Kept on the form so step controls, which are built with a reference to this form, can
        /// reach both workbooks. This file only creates them.
        /// </summary>
        internal WorkbookInfo Workbook1Info = new WorkbookInfo();
        internal WorkbookInfo Workbook2Info = new WorkbookInfo();

        // tools
        private SelectRangeOptions _selectRangeOptions = null;
        /// <summary>
        /// Filled lazily with a clone of the add-in's global options (see Options), so changes made
        /// during the wizard stay local until the final step copies them back.
        /// </summary>
        private Options _localOptions = null;

        /// <summary>
        /// Disposed in both Dispose and DestroyHandle, whichever runs first, and then set to null
        /// so the second call skips it.
        /// </summary>
        internal AdxHelper.AsyncDispatcher AsyncDispatcher;

        #region construction

        public CompareTwoSheets()
        {
            // Created before initialize() runs, because initialize() posts a callback to it.
            AsyncDispatcher = new AdxHelper.AsyncDispatcher();

            InitializeComponent();

            FormBorderStyle = FormBorderStyle.FixedDialog;

            // ThreadInfoProperties has to be assigned before HelpFilename is set on it, because
            // the designer leaves it null.
            this.panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            this.panelBottom.ThreadInfoProperties.HelpFilename = Localization.strings.ProductHelpLink;
            panelBottom.CustomControls.Add(linkHelp);
            // Lets the bottom panel's help actions get a link whose anchor depends on the current
            // step (see onPanelBottom_HelpLinkNeeded).
            panelBottom.AdxHelpLinkNeeded += onPanelBottom_HelpLinkNeeded;

            // semi-modal settings
            SelectionManager.Enabled = false;
            EnableDock = false;
            Flat = false;
            this.panelBottom.ShowOptionsButton = true;

            // initialize() only posts a callback, so the callback reads ActiveStep after the first
            // step below has been chosen.
            initialize();
            // Sets the default texts. The ActiveStep setter below then calls UpdateButtons, which
            // overrides the Next text and the caption for each step.
            applyLanguage();

            // Reads the cloned options. If the limitation notice is suppressed, the wizard opens
            // directly on the sheets step with focus in it; otherwise it opens on the limitation
            // step with focus on the Next button, which acts as the agree button.
            if (Options.DontShowLimitations)
            {
                ActiveStep = GetSheetsStep();
                ActiveControl = ActiveStep;
            }
            else
            {
                ActiveStep = GetLimitationStep();
                ActiveControl = buttonNext;
            }

            // Shows Excel's InputBox only while the step with ID 2 (the sheets step) is active.
            // The returned object is not used here; if it is a COM object it is released so the
            // runtime wrapper does not hold on to it.
            SelectionManager.ShowRangeDialog += () =>
            {
                if (ActiveStep != null && ActiveStep.ID == 2)
                {
                    var obj = AddinManager.GetInstance().ExcelApp.InputBox("Select range", Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    if (obj != null && obj.GetType().IsCOMObject)
                    {
                        Marshal.ReleaseComObject(obj);
                    }
                }
            };

            // Passes the selected address to the sheets step's current wrapper, which resets it
            // with the shared SelectRangeOptions. If CurrentWrapper is null, nothing happens.
            SelectionManager.ShowSelection += (address, cancel) =>
            {
                if (ActiveStep != null && ActiveStep.ID == 2)
                {
                    stepSheets.CurrentWrapper?.Reset(SelectRangeOptions, address);
                }
            };
        }

        /// <summary>
        /// Hides the active step before the rescale. OnDPIChanged makes it visible again.
        /// </summary>
        protected override void OnBeforeDPIChanged()
        {
            base.OnBeforeDPIChanged();

            if (ActiveStep != null)
            {
                ActiveStep.Visible = false;
            }
        }

        /// <summary>
        /// ResumeLayout and the re-show are in finally, so the step reappears even if ResetDPI
        /// throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                SuspendLayout();
                this.ResetDPI(dpi, dpiFactor);
            }
            finally
            {
                ResumeLayout();

                if (ActiveStep != null)
                {
                    ActiveStep.Visible = true;
                }
            }
        }

        /// <summary>
        /// Catches F1 before any child control sees it and routes it to the bottom panel's F1
        /// action. Returning true marks the key as handled.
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
        /// Sets up the active step's controls through AsyncDispatcher rather than directly inside
        /// the constructor.
        /// </summary>
        private void initialize()
        {
            AsyncDispatcher.PostCallback("FormWizard.Initialize", param =>
            {
                ActiveStep.InitializeControls();
                ActiveStep.ActivateProperControl();
            }, null, 100);
        }

        private void applyLanguage()
        {
            this.Text = Localization.strings.ProductNameShort;
            this.Icon = AddinImages.compare_worksheets_all_16_64;

            linkHelp.Text = Localization.ui.formWizardGetHelpText;
            buttonCancel.Text = Localization.ui.btnCancel;
            buttonNext.Text = Localization.ui.btnNext;
            buttonBack.Text = Localization.ui.btnBack;
        }

        /// <summary>
        /// Steps that are not currently shown have been removed from panelSteps, so base.Dispose
        /// does not reach them through the Controls collection; each cached step is therefore
        /// disposed here. stepActive is just cleared, because it always points to one of these
        /// five.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (stepLimitation != null)
                stepLimitation.Dispose();
            stepLimitation = null;
            if (stepSheets != null)
                stepSheets.Dispose();
            stepSheets = null;
            if (stepMode != null)
                stepMode.Dispose();
            stepMode = null;
            if (stepColumns != null)
                stepColumns.Dispose();
            stepColumns = null;
            if (stepOptions != null)
                stepOptions.Dispose();
            stepOptions = null;
            stepActive = null;

            if (AsyncDispatcher != null)
                AsyncDispatcher.Dispose();
            AsyncDispatcher = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The handle can be destroyed before Dispose runs, so the dispatcher is also released
        /// here.
        /// </summary>
        protected override void DestroyHandle()
        {
            if (AsyncDispatcher != null)
                AsyncDispatcher.Dispose();
            AsyncDispatcher = null;

            base.DestroyHandle();
        }
        #endregion

        #region tools

        /// <summary>
        /// Built on first access and reused after that. It allows a single area in the current
        /// sheet and workbook only, with auto-expansion and header detection turned on.
        /// </summary>
        internal SelectRangeOptions SelectRangeOptions
        {
            get
            {
                if (_selectRangeOptions == null)
                {
                    _selectRangeOptions = new SelectRangeOptions
                    {
                        AutoExpand = true,
                        AutoDetectHeader = true,
                        AllowMultiareas = false,
                        OnlyCurrentSheet = true,
                        OnlyCurrentWorkbook = true,
                        SelectionChangeEventEnabled = false,
                        RangeDialogText = Localization.ui.stepSheetsSelectRangePrompt,
                        RangeDialogTitle = Localization.strings.ProductNameShort
                    };
                }
                return _selectRangeOptions;
            }
        }

        /// <summary>
        /// Cloned on first access, and every later read returns that same copy. Steps and this form
        /// therefore see each other's changes without touching the global options.
        /// </summary>
        internal Options Options
        {
            get
            {
                if (_localOptions == null)
                {
                    _localOptions = AddinManager.GetInstance().Options.Clone();
                }
                return _localOptions;
            }
        }

        /// <summary>
        /// Assigning the step that is already active does nothing. Otherwise the old step is taken
        /// out of the panel, the new one is added, its controls are initialized again every time it
        /// becomes active, and the buttons and caption are refreshed.
        /// </summary>
        internal StepBase ActiveStep
        {
            get
            {
                return stepActive;
            }
            set
            {
                if (stepActive != value)
                {
                    if (stepActive != null)
                    {
                        panelSteps.Controls.Remove(stepActive);
                    }

                    stepActive = value;

                    // Any step other than the sheets step turns SelectionManager off. Moving to
                    // the sheets step leaves its Enabled state as it is here.
                    if (stepActive.ID != (int)FormStepCodes.Sheets)
                    {
                        SelectionManager.Enabled = false;
                    }

                    if (stepActive != null)
                    {
                        panelSteps.Controls.Add(stepActive);
                        stepActive.InitializeControls();
                    }

                    UpdateButtons();
                }
            }
        }

        #endregion

        #region handlers
        /// <summary>
        /// Mirrors the Next routing. From Options, Back goes to Columns only when DiffMode has the
        /// Columns flag, which is the same test Next uses to decide whether to visit Columns. There
        /// is no case for the limitation step, where Back is hidden.
        /// </summary>
        private void onButtonBack_Click(object sender, EventArgs e)
        {
            switch (ActiveStep.ID)
            {
                case (int)FormStepCodes.Sheets:
                    ActiveStep = GetLimitationStep();
                    buttonNext.Focus();
                    break;
                case (int)FormStepCodes.Mode:
                    ActiveStep = GetSheetsStep();
                    ActiveStep.Focus();
                    buttonNext.Focus();
                    break;
                case (int)FormStepCodes.Columns:
                    ActiveStep = GetModeStep();
                    ActiveStep.Focus();
                    buttonNext.Focus();
                    break;
                case (int)FormStepCodes.Options:
                    if ((Options.DiffMode & EDiffMode.Columns) > 0)
                    {
                        ActiveStep = GetColumnsStep();
                    }
                    else
                    {
                        ActiveStep = GetModeStep();
                    }
                    ActiveStep.Focus();
                    buttonNext.Focus();
                    break;
            }

            // Applies the form's current DPI to whichever step is now shown, including a cached
            // step reused from earlier.
            if (ActiveStep != null)
            {
                ActiveStep.ResetDPI(DPI, DPIFactor);
            }
        }

        /// <summary>
        /// Each case moves on only when the step's Validate returns true; otherwise the current
        /// step stays and nothing changes.
        /// </summary>
        private void onButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                switch (ActiveStep.ID)
                {
                    case (int)FormStepCodes.Limitation:
                        if (ActiveStep.Validate())
                        {
                            ActiveStep = GetSheetsStep();
                            ActiveStep.Focus();
                            ActiveStep.ActivateProperControl();
                        }
                        break;
                    case (int)FormStepCodes.Sheets:
                        if (ActiveStep.Validate())
                        {
                            ActiveStep = GetModeStep();
                            ActiveStep.Focus();
                            buttonNext.Focus();
                        }
                        break;
                    case (int)FormStepCodes.Mode:
                        if (ActiveStep.Validate())
                        {
                            // The Columns step is visited only when DiffMode has the Columns bit.
                            // For example, a mode without that bit goes straight from Mode to
                            // Options.
                            if ((Options.DiffMode & EDiffMode.Columns) > 0)
                            {
                                ActiveStep = GetColumnsStep();
                            }
                            else
                            {
                                ActiveStep = GetOptionsStep();
                                ActiveStep.Focus();
                                buttonNext.Focus();
                            }
                        }
                        break;
                    case (int)FormStepCodes.Columns:
                        if (ActiveStep.Validate())
                        {
                            ActiveStep = GetOptionsStep();
                            ActiveStep.Focus();
                            buttonNext.Focus();
                        }
                        break;
                    // Finish step. The checkbox state is copied into the local options only if the
                    // limitation step was ever created. The whole local copy is then assigned into
                    // the global options, saved, and the dialog closes with OK.
                    case (int)FormStepCodes.Options:
                        if (ActiveStep.Validate())
                        {
                            if (stepLimitation != null)
                            {
                                Options.DontShowLimitations = stepLimitation.checkBoxDontShowNextTime.Checked;
                            }
                            AddinManager.GetInstance().Options.Assign(Options);
                            AddinManager.GetInstance().Options.Save();
                            ObroVik.AddIns.Common.CrashControl.MarkAddin(AddIns.Templates.Statistic.Addin.CompareWorkbooks);

                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        break;
                }
            }
            catch (EAdxExcelAddinException ex)
            {
                // Every add-in exception is logged first. Abort exceptions end silently. Warnings
                // and empty-selection errors show a warning box and keep the wizard on its step.
                // Any other add-in exception is rethrown.
                AddinManager.Logger.AddException("onButtonNext_Click()", ex);

                if (ex is EAdxExcelAddinAbortException)
                {
                    // do nothing - proceeded from the inner code
                }
                else if (ex is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, ex.Message, Localization.strings.ProductNameShort);
                }
                else if (ex is EAdxExcelUtilsException && ((ex as EAdxExcelUtilsException).ErrorCode == (int)EErrorCode.EmptySelection))
                {
                    Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, messages.WarningSelectValidRange, Localization.strings.ProductNameShort);
                }
                else
                {
                    // A rethrow from this catch clause is not caught by the sibling catch below,
                    // so it is logged only once.
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Catches only exceptions that are not add-in exceptions. They are logged and
                // rethrown unchanged.
                AddinManager.Logger.AddException("onButtonNext_Click() finally", ex);
                throw;
            }

            // Runs only when no exception escaped, which includes the cases shown as warnings.
            if (ActiveStep != null)
            {
                ActiveStep.ResetDPI(DPI, DPIFactor);
            }
        }

        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// When the user has moved past a created limitation step, its checkbox is written straight
        /// into the global options on any close, Cancel included. This handler does not save it.
        /// </summary>
        private void FormWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (stepLimitation != null && stepActive != null && stepActive != stepLimitation)
            {
                AddinManager.GetInstance().Options.DontShowLimitations = stepLimitation.checkBoxDontShowNextTime.Checked;
            }
        }

        /// <summary>
        /// Runs AdxThreadInfoCheck in popup mode, using freshly obtained properties each time the
        /// form is shown.
        /// </summary>
        private void FormWizard_Shown(object sender, EventArgs e)
        {
            var threatCheck = new AdxThreadInfoCheck(true);
            threatCheck.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Popup,
                DisplayModeParameters.Instance, true);
        }

        /// <summary>
        /// The options dialog works on the local copy. Only the backup folder and day limit are
        /// copied to both the local and global options and saved at once, whether or not the wizard
        /// later finishes.
        /// </summary>
        private void panelBottom_AdxOptionsClick(object sender, EventArgs e)
        {
            FormOptions F = new FormOptions(Options);
            using (F)
            {
                if (F.ShowDialogEx(this) == DialogResult.OK)
                {
                    Options.BackupDirectory = F.BackupFolder;
                    Options.BackupLimitDays = F.BackupDays;
                    AddinManager.GetInstance().Options.BackupDirectory = F.BackupFolder;
                    AddinManager.GetInstance().Options.BackupLimitDays = F.BackupDays;
                    AddinManager.GetInstance().Options.Save();
                }
            }
        }

        /// <summary>
        /// Help requested from the dialog itself gets the bare product link. Otherwise a step
        /// anchor is appended; the limitation step and any unlisted ID get an empty anchor, which
        /// yields the bare link.
        /// </summary>
        private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            if (e.Source == HelpActionSource.Dialog)
            {
                e.Link = Localization.strings.ProductHelpLink;
                return;
            }

            string anchor = string.Empty;
            switch (ActiveStep.ID)
            {
                case (int)FormStepCodes.Sheets: anchor = Consts.HelpAnchorPage2; break;
                case (int)FormStepCodes.Mode: anchor = Consts.HelpAnchorPage3; break;
                case (int)FormStepCodes.Columns: anchor = Consts.HelpAnchorPage4; break;
                case (int)FormStepCodes.Options: anchor = Consts.HelpAnchorPage5; break;
            }
            e.Link = Localization.strings.ProductHelpLink + anchor;
        }

        /// <summary>
        /// Uses the same step-to-anchor mapping as onPanelBottom_HelpLinkNeeded and opens the
        /// resulting link through Process.Start.
        /// </summary>
        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string anchor = string.Empty;
            switch (ActiveStep.ID)
            {
                case (int)FormStepCodes.Sheets: anchor = Consts.HelpAnchorPage2; break;
                case (int)FormStepCodes.Mode: anchor = Consts.HelpAnchorPage3; break;
                case (int)FormStepCodes.Columns: anchor = Consts.HelpAnchorPage4; break;
                case (int)FormStepCodes.Options: anchor = Consts.HelpAnchorPage5; break;
            }
            System.Diagnostics.Process.Start(Localization.strings.ProductHelpLink + anchor);
        }

        #endregion

        #region controls access

        /// <summary>
        /// Each Get...Step method creates its step on the first call, docks it to fill panelSteps
        /// and scales it to the form's current DPI. Later calls return the cached instance
        /// unchanged.
        /// </summary>
        private StepLimitation GetLimitationStep()
        {
            if (stepLimitation == null)
            {
                stepLimitation = new StepLimitation(this);
                stepLimitation.Dock = DockStyle.Fill;
                stepLimitation.ResetDPI(DPI, DPIFactor);
            }
            return stepLimitation;
        }

        private StepSheets GetSheetsStep()
        {
            if (stepSheets == null)
            {
                // The step receives DontShowLimitations as it stands when the step is created.
                // Later changes to that option do not reach a step that already exists.
                stepSheets = new StepSheets(this, Options.DontShowLimitations);
                stepSheets.Dock = DockStyle.Fill;
                stepSheets.ResetDPI(DPI, DPIFactor);
            }
            return stepSheets;
        }

        private StepMode GetModeStep()
        {
            if (stepMode == null)
            {
                stepMode = new StepMode(this, Options.DontShowLimitations);
                stepMode.Dock = DockStyle.Fill;
                stepMode.ResetDPI(DPI, DPIFactor);
            }
            return stepMode;
        }

        private StepColumns GetColumnsStep()
        {
            if (stepColumns == null)
            {
                stepColumns = new StepColumns(this, Options.DontShowLimitations);
                stepColumns.Dock = DockStyle.Fill;
                stepColumns.ResetDPI(DPI, DPIFactor);
            }
            return stepColumns;
        }

        private StepOptions GetOptionsStep()
        {
            if (stepOptions == null)
            {
                stepOptions = new StepOptions(this, Options.DontShowLimitations);
                stepOptions.Dock = DockStyle.Fill;
                stepOptions.ResetDPI(DPI, DPIFactor);
            }
            return stepOptions;
        }

        /// <summary>
        /// Hides the help link, then sets the buttons and caption for the current step ID. IDs 2 to
        /// 5 are captioned as steps 1 to 4 of 4, so the first step (ID 1) is outside the count. For
        /// example, ID 4 gives the product name plus wizardCaptionStep formatted with 3 and 4.
        /// </summary>
        private void UpdateButtons()
        {
            linkHelp.Visible = false;

            switch (ActiveStep.ID)
            {
                // The first step hides Back and relabels Next as the agree button.
                case 1: // first
                    buttonBack.Visible = false;
                    buttonNext.Enabled = true;
                    buttonNext.Visible = true;
                    buttonNext.Text = Localization.ui.btnAgree;
                    buttonCancel.Text = Localization.ui.btnCancel;
                    panelBottom.ShowBarMenu = true;
                    this.Text = Localization.strings.ProductNameShort;
                    break;
                case 2:
                    // Back is shown on the sheets step only when the limitation step can be
                    // reached, that is, when it is not suppressed.
                    buttonBack.Visible = Options.DontShowLimitations == false;
                    buttonNext.Text = Localization.ui.btnNext;
                    panelBottom.ShowBarMenu = true;
                    this.Text = Localization.strings.ProductNameShort + " - " + String.Format(Localization.ui.wizardCaptionStep, 1, 4);
                    break;
                case 3:
                    buttonBack.Visible = true;
                    buttonNext.Text = Localization.ui.btnNext;
                    panelBottom.ShowBarMenu = true;
                    this.Text = Localization.strings.ProductNameShort + " - " + String.Format(Localization.ui.wizardCaptionStep, 2, 4);
                    break;
                case 4:
                    buttonBack.Visible = true;
                    buttonNext.Text = Localization.ui.btnNext;
                    panelBottom.ShowBarMenu = true;
                    this.Text = Localization.strings.ProductNameShort + " - " + String.Format(Localization.ui.wizardCaptionStep, 3, 4);
                    break;
                case 5:
                    buttonBack.Visible = true;
                    // The last step switches Next to the finish label. Its Validate path closes
                    // the dialog.
                    buttonNext.Text = Localization.ui.btnNextToFinish;
                    panelBottom.ShowBarMenu = true;
                    this.Text = Localization.strings.ProductNameShort + " - " + String.Format(Localization.ui.wizardCaptionStep, 4, 4);
                    break;
            }
        }
        #endregion
    }
}
