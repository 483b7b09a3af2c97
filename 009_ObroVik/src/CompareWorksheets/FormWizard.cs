/*
 * Runs a floating dialog that walks the user through up to five pages: a limitations notice, sheet
 * selection, comparison mode, column mapping (only when the diff mode includes column mapping),
 * and options. Each Get…Step method builds its page once and caches it in a field. The ActiveStep
 * setter swaps pages into panelSteps and refreshes the buttons and caption. The wizard edits a
 * cloned copy of the add-in options, and only finishing the last page assigns that copy back to
 * the shared options and saves it. Step pages receive the form in their constructors, so they can
 * reach its internal members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using CompareWorksheets.Localization;

namespace CompareWorksheets
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormWizard : AdxHelper.FloatingForm
    {
        /// <summary>
        /// Backing field for SelectRangeOptions; it stays null until the property is first read.
        /// </summary>
        SelectRangeOptions _selectRangeOptions = null;
        /// <summary>
        /// Backing field for the cloned options; edits made through Options stay local until the
        /// options page's Next handler assigns them to the shared options.
        /// </summary>
        Options _localOptions = null;

        //forms steps
        StepBase stepActive = null;
        /// <summary>
        /// Each step field is null until its Get…Step method first builds it. The instance then
        /// stays cached, so Back returns to the same page object.
        /// </summary>
        StepLimitation stepLimitation = null;
        StepSheets stepSheets = null;
        StepMode stepMode = null;
        StepColumns stepColumns = null;
        StepOptions stepOptions = null;

        /// <summary>
        /// Posts delayed callbacks. It is disposed and nulled both in Dispose and in DestroyHandle,
        /// so it may be null once teardown starts.
        /// </summary>
        internal AdxHelper.AsyncDispatcher AsyncDispatcher;

        private System.ComponentModel.IContainer components = null;
        private ObroVik.AddIns.AdxControls.Panel panelSteps;
        private ObroVik.AddIns.AdxControls.Button buttonBack;
        private ObroVik.AddIns.AdxControls.Button buttonNext;
        private ObroVik.AddIns.AdxControls.Button buttonCancel;
        protected ObroVik.AddIns.AdxControls.BottomPanel panelBottom;
        private ObroVik.AddIns.AdxControls.LinkLabel linkHelp;

        internal WorkbookInfo Workbook1Info = new WorkbookInfo();
        internal WorkbookInfo Workbook2Info = new WorkbookInfo();

        internal SelectRangeOptions SelectRangeOptions
        {
            get
            {
                // Built once and reused. It selects a single area confined to the current sheet
                // and workbook, and auto-expands and auto-detects a header.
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
                        RangeDialogText = CompareWorksheets.Localization.ui.stepSheetsSelectRangePrompt,
                        RangeDialogTitle = CompareWorksheets.Localization.strings.ProductNameShort
                    };
                }

                return _selectRangeOptions;
            }
        }
        
        internal Options Options
        {
            get
            {
                // Cloning means Cancel discards wizard edits. The exception is
                // FormWizard_FormClosing, which writes DontShowLimitations straight into the
                // shared options.
                if (_localOptions == null)
                    _localOptions = AddinManager.GetInstance().Options.Clone();

                return _localOptions;
            }
        }

        public FormWizard()
        {
            AsyncDispatcher = new AdxHelper.AsyncDispatcher();

            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            // The bottom panel gets the thread-info properties with the product help link, and
            // linkHelp is registered as one of its custom controls.
            panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            panelBottom.ThreadInfoProperties.HelpFilename = strings.ProductHelpLink;
            panelBottom.CustomControls.Add(linkHelp);

            // Range selection starts off; the ActiveStep setter only turns it off again on pages
            // other than the sheets page.
            this.SelectionManager.Enabled = false;

            this.EnableDock = false;
            this.Flat = false;
            
            // The posted callback reads ActiveStep, which is assigned just below, so it depends on
            // running later rather than inline.
            initialize();
            applyLanguage();
            
            // When the user has opted out of the limitations notice, the wizard opens on the
            // sheets page and focuses it. Otherwise it opens on the notice with Next (labelled
            // Agree by UpdateButtons) focused.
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

            // Range-dialog requests are handled only while the sheets page is active. Excel's
            // InputBox is shown, and any COM object it returns is released without its value being
            // used here.
            SelectionManager.ShowRangeDialog += () =>
            {
                if (ActiveStep != null && ActiveStep.ID == StepSheets.ID)
                {
                    var range = AddinManager.GetInstance().ExcelApp.InputBox("Select range", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    if (range != null && range.GetType().IsCOMObject)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                }
            };

            // A chosen address resets the sheets page's current wrapper with the shared range
            // options; if there is no wrapper, the null-conditional call skips it.
            SelectionManager.ShowSelection += (address, cancel) =>
            {
                if (ActiveStep != null && ActiveStep.ID == StepSheets.ID)
                {
                    stepSheets.CurrentWrapper?.Reset(SelectRangeOptions, address);
                }
            };
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                // Layout is suspended so the rescale relayouts once, and finally resumes it even
                // if ResetDPI throws.
                SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true);
            }
            finally
            {
                ResumeLayout();
            }
        }

        void initialize()
        {
            AsyncDispatcher.PostCallback("FormWizard.Initialize", delegate(object param)
            {
                this.ActiveStep.InitializeControls();
                this.ActiveStep.ActivateProperControl();
            }, null, 100);
        }

        void applyLanguage()
        {
            this.Text = strings.ProductNameShort;

            this.Icon = AddinImages.compare_worksheets_all_16_64;
            this.linkHelp.Text = ui.formWizardGetHelpText;
            this.buttonCancel.Text = ui.btnCancel;
            this.buttonNext.Text = ui.btnNext;
            this.buttonBack.Text = ui.btnBack;
        }

        /// <summary>
        /// Inactive steps are not children of panelSteps, so base disposal would not reach them;
        /// each one is disposed explicitly here and its field cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (stepLimitation != null)
                this.stepLimitation.Dispose();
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

            if (this.stepOptions != null)
                this.stepOptions.Dispose();
            this.stepOptions = null;

            this.stepActive = null;

            if (AsyncDispatcher != null)
                AsyncDispatcher.Dispose();
            AsyncDispatcher = null;

            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The dispatcher is released as soon as the window handle goes away; a later Dispose then
        /// finds it null and skips it.
        /// </summary>
        protected override void DestroyHandle()
        {
            if (AsyncDispatcher != null)
                AsyncDispatcher.Dispose();
            AsyncDispatcher = null;

            base.DestroyHandle();
        }

        internal StepBase ActiveStep
        {
            get
            {
                return stepActive;
            }
            set
            {
                // Assigning the page that is already active does nothing. Otherwise the old page
                // leaves panelSteps, the new one is added and re-initialized, and the buttons are
                // updated.
                if (stepActive != value)
                {
                    if (stepActive != null)
                        this.panelSteps.Controls.Remove(stepActive);

                    stepActive = value;
                    
                    // Leaving the sheets page turns range selection off.
                    if (stepActive.ID != StepSheets.ID)
                        this.SelectionManager.Enabled = false;
                    
                    if (stepActive != null)
                    {
                        this.panelSteps.Controls.Add(stepActive);
                        stepActive.InitializeControls();
                    }

                    UpdateButtons();
                }
            }
        }

        void onButtonBack_Click(object sender, EventArgs e)
        {
            // Each page goes back to its predecessor. The limitations page has no case because
            // Back is hidden there.
            switch (this.ActiveStep.ID)
            {
                case StepSheets.ID:
                    this.ActiveStep = GetLimitationStep();
                    buttonNext.Focus();
                    break;

                case StepMode.ID:
                    this.ActiveStep = GetSheetsStep();
                    this.ActiveStep.Focus();
                    // The page is focused first and then Next, so Enter advances from the page
                    // just shown.
                    buttonNext.Focus();
                    break;

                case StepColumns.ID:
                    this.ActiveStep = GetModeStep();
                    this.ActiveStep.Focus();
                    buttonNext.Focus();
                    break;

                case StepOptions.ID:
                    // Columns is revisited only when DiffMode has the DiffMappingColumns bit set,
                    // so a nonzero AND result means the columns page was part of the path.
                    if ((Options.DiffMode & EnumDiffMapping.DiffMappingColumns) > 0)
                        this.ActiveStep = GetColumnsStep();
                    else
                        this.ActiveStep = GetModeStep();
                    this.ActiveStep.Focus();
                    buttonNext.Focus();
                    break;
            }

            // Rescales the shown page to the form's current DPI, which matters for a cached page
            // created under an earlier scale.
            if (ActiveStep != null)
                this.ActiveStep.ResetDPI(DPI, DPIFactor, true);
        }

        void onButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Every case advances only when the current page's Validate returns true;
                // otherwise the same page stays shown.
                switch (this.ActiveStep.ID)
                {
                    case StepLimitation.ID:
                        if (this.ActiveStep.Validate())
                        {
                            this.ActiveStep = GetSheetsStep();
                            this.ActiveStep.Focus();
                            this.ActiveStep.ActivateProperControl();
                        }
                        break;

                    case StepSheets.ID:
                        if (this.ActiveStep.Validate())
                        {
                            this.ActiveStep = GetModeStep();
                            this.ActiveStep.Focus();
                            buttonNext.Focus();
                        }
                        break;

                    case StepMode.ID:
                        if (this.ActiveStep.Validate())
                        {
                            // Without column mapping, the mode page jumps directly to the options
                            // page, skipping the columns step.
                            if ((Options.DiffMode & EnumDiffMapping.DiffMappingColumns) > 0)
                                this.ActiveStep = GetColumnsStep();
                            else
                            {
                                this.ActiveStep = GetOptionsStep();
                                this.ActiveStep.Focus();
                                buttonNext.Focus();
                            }
                        }
                        break;

                    case StepColumns.ID:
                        if (this.ActiveStep.Validate())
                        {
                            this.ActiveStep = GetOptionsStep();
                            this.ActiveStep.Focus();
                            buttonNext.Focus();
                        }
                        break;

                    case StepOptions.ID:
                        if (this.ActiveStep.Validate())
                        {
                            // stepLimitation is null when the wizard started on the sheets page,
                            // and then the existing DontShowLimitations value is kept.
                            if (stepLimitation != null)
                                this.Options.DontShowLimitations = stepLimitation.checkBoxDontShowNextTime.Checked;

                            // Copies the local options into the shared instance and saves them
                            // before closing with OK.
                            AddinManager.GetInstance().Options.Assign(this.Options);

                            AddinManager.GetInstance().Options.Save();

                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                        break;
                }
            }
            catch (EAdxExcelAddinException ex)
            {
                // Every add-in exception is logged. Abort exceptions then end silently, and
                // warnings show their own message.
                AddinManager.Logger.AddException("onButtonNext_Click()", ex);

                if (!(ex is EAdxExcelAddinAbortException))
                {
                    if (ex is EAdxExcelAddinWarning)
                        ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, ex.Message, strings.ProductNameShort);
                    else if (ex is EAdxExcelUtilsException &&
                             (ex as EAdxExcelUtilsException).ErrorCode == 3)
                    {
                        // A utils exception with ErrorCode 3 shows the select-a-valid-range
                        // warning; any other add-in exception is rethrown.
                        ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, strings.ProductNameShort);
                    }
                    else
                        throw;
                }
            }
            catch (Exception ex)
            {
                // A rethrow from the first catch is not caught here, because sibling catch clauses
                // do not cover each other; only other exception types are logged here before being
                // rethrown.
                AddinManager.Logger.AddException("onButtonNext_Click() finally", ex);
                throw;
            }

            // This also runs after a handled warning, so the page that stayed shown is rescaled
            // too.
            if (ActiveStep != null)
                this.ActiveStep.ResetDPI(DPI, DPIFactor, true);
        }

        void onButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, including Cancel. Once the user is past the notice page,
            // its checkbox is copied into the shared options; while the notice is still shown, the
            // choice is ignored.
            if (stepLimitation != null && stepActive != null && stepActive != stepLimitation)
            {
                AddinManager.GetInstance().Options.DontShowLimitations = stepLimitation.checkBoxDontShowNextTime.Checked;
            }
        }

        private void FormWizard_Shown(object sender, EventArgs e)
        {
            // Runs the thread-info check each time the form is shown.
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Show, DisplayModeParameters.Instance, true);
        }
        private void panelBottom_AdxOptionsClick(object sender, EventArgs e)
        {
            // The dialog is seeded with the local options. On OK, the backup folder and day limit
            // go into both the local and shared options and are saved at once, whether or not the
            // wizard is later finished.
            using (FormOptions optionsDialog = new FormOptions(this.Options))
            {
                if (optionsDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.Options.BackupDirectory = optionsDialog.BackupFolder;
                    this.Options.BackupLimitDays = optionsDialog.BackupDays;

                    AddinManager.GetInstance().Options.BackupDirectory = optionsDialog.BackupFolder;
                    AddinManager.GetInstance().Options.BackupLimitDays = optionsDialog.BackupDays;
                    AddinManager.GetInstance().Options.Save();
                }
            }
        }

        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The anchor stays empty for the limitations page, where UpdateButtons hides the link
            // anyway.
            string anchor = string.Empty;
            switch (this.ActiveStep.ID)
            {
                case StepSheets.ID:
                    anchor = Consts.HelpAnchorPage2;
                    break;
                case StepMode.ID:
                    anchor = Consts.HelpAnchorPage3;
                    break;
                case StepColumns.ID:
                    anchor = Consts.HelpAnchorPage4;
                    break;
                case StepOptions.ID:
                    anchor = Consts.HelpAnchorPage5;
                    break;
            }

            // Opens the help link plus the page anchor through the shell's default handler.
            System.Diagnostics.Process.Start(strings.ProductHelpLink + anchor);
        }
        /// <summary>
        /// Each Get…Step method creates its page on first use, fills the panel with it and scales
        /// it to the current DPI; later calls return the cached instance.
        /// </summary>
        StepLimitation GetLimitationStep()
        {
            if (stepLimitation == null)
            {
                this.stepLimitation = new StepLimitation(this);
                this.stepLimitation.Dock = DockStyle.Fill;
                this.stepLimitation.ResetDPI(this.DPI, this.DPIFactor, true);
            }

            return this.stepLimitation;
        }

        StepSheets GetSheetsStep()
        {
            if (stepSheets == null)
            {
                // DontShowLimitations is passed at construction, so the page keeps the value in
                // effect when it was first built.
                this.stepSheets = new StepSheets(this, Options.DontShowLimitations);
                this.stepSheets.Dock = DockStyle.Fill;
                this.stepSheets.ResetDPI(this.DPI, this.DPIFactor, true);
            }

            return this.stepSheets;
        }

        StepMode GetModeStep()
        {
            if (stepMode == null)
            {
                this.stepMode = new StepMode(this, Options.DontShowLimitations);
                this.stepMode.Dock = DockStyle.Fill;
                this.stepMode.ResetDPI(this.DPI, this.DPIFactor, true);
            }

            return this.stepMode;
        }

        StepColumns GetColumnsStep()
        {
            if (this.stepColumns == null)
            {
                this.stepColumns = new StepColumns(this, Options.DontShowLimitations);
                this.stepColumns.Dock = DockStyle.Fill;
                this.stepColumns.ResetDPI(this.DPI, this.DPIFactor, true);
            }

            return this.stepColumns;
        }

        StepOptions GetOptionsStep()
        {
            if (stepOptions == null)
            {
                this.stepOptions = new StepOptions(this, Options.DontShowLimitations);
                this.stepOptions.Dock = DockStyle.Fill;
                this.stepOptions.ResetDPI(this.DPI, this.DPIFactor, true);
            }

            return this.stepOptions;
        }

        void UpdateButtons()
        {
            // The help link is shown only for pages whose ID is greater than StepLimitation.ID.
            linkHelp.Visible = this.ActiveStep.ID > StepLimitation.ID;
            switch (this.ActiveStep.ID)
            {
                // Only this case sets buttonNext.Enabled to true, and Next reads Agree here.
                case StepLimitation.ID:
                    buttonBack.Visible = false;
                    buttonNext.Enabled = true;
                    buttonNext.Visible = true;
                    buttonNext.Text = ui.btnAgree;
                    buttonCancel.Text = ui.btnCancel;
                    panelBottom.ShowBarMenu = true;
                    this.Text = strings.ProductNameShort;
                    break;

                case StepSheets.ID:
                    // Back is offered here only when the notice page was part of the path.
                    buttonBack.Visible = !Options.DontShowLimitations;
                    buttonNext.Text = ui.btnNext;
                    panelBottom.ShowBarMenu = true;
                    this.Text = strings.ProductNameShort + " - " + string.Format(ui.wizardCaptionStep, 1, 4);
                    break;

                case StepMode.ID:
                    buttonBack.Visible = true;
                    buttonNext.Text = ui.btnNext;
                    panelBottom.ShowBarMenu = true;
                    // The caption numbers pages out of 4. For example, the mode page formats
                    // wizardCaptionStep with 2 and 4, and the options page keeps 4 of 4 even when
                    // the columns page was skipped.
                    this.Text = strings.ProductNameShort + " - " + string.Format(ui.wizardCaptionStep, 2, 4);
                    break;

                case StepColumns.ID:
                    buttonBack.Visible = true;
                    buttonNext.Text = ui.btnNext;
                    panelBottom.ShowBarMenu = true;
                    this.Text = strings.ProductNameShort + " - " + string.Format(ui.wizardCaptionStep, 3, 4);
                    break;

                case StepOptions.ID:
                    buttonBack.Visible = true;
                    // The last page relabels Next as the finishing action.
                    buttonNext.Text = ui.btnNextToFinish;
                    panelBottom.ShowBarMenu = true;
                    this.Text = strings.ProductNameShort + " - " + string.Format(ui.wizardCaptionStep, 4, 4);
                    break;
            }
        }

        /// <summary>
        /// Builds the layout. Next is the AcceptButton, so Enter advances, and Cancel is both the
        /// CancelButton and returns DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSteps = new ObroVik.AddIns.AdxControls.Panel();
            this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
            this.linkHelp = new ObroVik.AddIns.AdxControls.LinkLabel();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
            this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSteps
            // 
            this.panelSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSteps.Location = new System.Drawing.Point(0, 1);
            this.panelSteps.Name = "panelSteps";
            this.panelSteps.PanelType = ObroVik.AddIns.AdxControls.PanelType.Body;
            this.panelSteps.Size = new System.Drawing.Size(568, 446);
            this.panelSteps.TabIndex = 4;
            this.panelSteps.Text = null;
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 4;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.linkHelp);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 447);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.NeverShowActivateButton = false;
            this.panelBottom.ShowAboutButton = true;
            this.panelBottom.ShowActivateButton = false;
            this.panelBottom.ShowBarMenu = true;
            this.panelBottom.ShowCollectionHelp = true;
            this.panelBottom.ShowHelpButton = true;
            this.panelBottom.ShowHomeButton = true;
            this.panelBottom.ShowLogoButton = true;
            this.panelBottom.ShowNoticeButton = false;
            this.panelBottom.ShowOptionsButton = true;
            this.panelBottom.ShowSupportButton = true;
            this.panelBottom.Size = new System.Drawing.Size(568, 54);
            this.panelBottom.TabIndex = 0;
            this.panelBottom.ThreadInfoProperties = null;
            this.panelBottom.AdxOptionsClick += new ObroVik.AddIns.AdxControls.BottomPanel.ClickEventHandler(this.panelBottom_AdxOptionsClick);
            // 
            // linkHelp
            // 
            this.linkHelp.AutoSize = true;
            this.linkHelp.DisabledLinkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.linkHelp.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.linkHelp.ForeColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.linkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkHelp.LinkColor = System.Drawing.Color.FromArgb(51, 102, 153);
            this.linkHelp.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.Normal;
            this.linkHelp.Location = new System.Drawing.Point(116, 20);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new System.Drawing.Size(51, 15);
            this.linkHelp.TabIndex = 5;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "Get help";
            this.linkHelp.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 102, 153);
            this.linkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(466, 461);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Accent;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(376, 461);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(84, 24);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.WithArrow = false;
            this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(286, 461);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(84, 24);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
            // 
            // FormWizard
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(568, 501);
            this.Controls.Add(this.panelSteps);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.panelBottom);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "FormWizard";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormWizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWizard_FormClosing);
            this.Shown += new System.EventHandler(this.FormWizard_Shown);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
