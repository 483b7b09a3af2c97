/*
 * A three-step wizard dialog inside the Excel add-in. Step ID 1 is a limitations notice, ID 2 is
 * workbook and range selection, and ID 3 is options. Steps are built lazily and cached, then
 * swapped into panelSteps by the ActiveStep setter, which also refreshes the buttons and caption.
 * Options are a clone of the add-in's shared settings that is edited during the wizard and copied
 * back and saved only when step 3 finishes. Range picks from SelectionManager reach the workbook
 * step only while ID 2 is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;

namespace CompareWorksheets
{

    [ComVisible(false)]
    public class CompareTwoWorkbooks : AdxHelper.FloatingForm
    {
        #region Internal properties
        /// <summary>
        /// Created before InitializeComponent because initialize() posts through it. Dispose and
        /// DestroyHandle both dispose it and set it to null, so whichever runs second skips it.
        /// </summary>
        internal AdxHelper.AsyncDispatcher AsyncDispatcher;

        /// <summary>
        /// Built once on first read. It limits picks to a single area on the current sheet of the
        /// current workbook and auto-expands the range and detects headers. The ShowSelection
        /// handler passes it to the workbook step's wrapper.
        /// </summary>
        internal ObroVik.AddIns.Controllers.SelectRangeOptions SelectRangeOptions
        {
            get
            {
                if (this._selectRangeOptions == null)
                {
                    this._selectRangeOptions = new ObroVik.AddIns.Controllers.SelectRangeOptions
                    {
                        AutoExpand = true,
                        AutoDetectHeader = true,
                        AllowMultiareas = false,
                        OnlyCurrentSheet = true,
                        OnlyCurrentWorkbook = true,
                        SelectionChangeEventEnabled = false,
                        RangeDialogText = Localization.ui.stepSheetsSelectRangePrompt,
                        RangeDialogTitle = Localization.strings.ProductNameShortWorkbooks
                    };
                }

                return this._selectRangeOptions;
            }
        }
        /// <summary>
        /// The first read clones the add-in manager's OptionsSameName, so edits stay local until
        /// step 3 calls Assign and Save. Cancelling or closing leaves the shared copy untouched.
        /// </summary>
        internal OptionsSameName Options
        {
            get
            {
                if (this._localOptions == null)
                    this._localOptions = AddinManager.GetInstance().OptionsSameName.Clone();

                return this._localOptions;
            }
        }
        internal StepBase ActiveStep
        {
            get
            {
                return this.stepActive;
            }

            // Setting the same step again does nothing. Otherwise the old step leaves panelSteps,
            // the new one is added and its InitializeControls runs on every switch, and
            // UpdateButtons then reflects the new ID.
            set
            {
                if (this.stepActive != value)
                {
                    if (this.stepActive != null)
                        this.panelSteps.Controls.Remove(stepActive);

                    this.stepActive = value;

                    // Range selection is switched off on every step except the workbook step. This
                    // setter never switches it back on.
                    if (stepActive.ID != 2)
                    {
                        SelectionManager.Enabled = false;
                    }

                    if (stepActive != null)
                    {
                        this.panelSteps.Controls.Add(this.stepActive);

                        this.stepActive.InitializeControls();
                    }

                    this.UpdateButtons();
                }
            }
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Main and lookup workbook state is kept on the form, and each step receives the form in
        /// its constructor.
        /// </summary>
        internal WorkbookInfo WorkbookInfoMain = new WorkbookInfo();
        internal WorkbookInfo WorkbookInfoLookup = new WorkbookInfo();

        internal EnumWorkbookInfo EnumWorkbookInfoMain = new EnumWorkbookInfo();
        internal EnumWorkbookInfo EnumWorkbookInfoLookup = new EnumWorkbookInfo();

        private ObroVik.AddIns.Controllers.SelectRangeOptions _selectRangeOptions;

        private OptionsSameName _localOptions;


        /// <summary>
        /// Only this step sits in panelSteps. The other cached steps live outside the control tree,
        /// which is why Dispose disposes each one explicitly.
        /// </summary>
        private StepBase stepActive;

        private StepLimitation stepLimitation;

        private StepWorkbooks stepWorkbooks;

        private StepMode stepMode;

        private StepColumns stepColumns;

        private StepOptionsWorkbooks stepOptions;
        private IContainer components;
        private ObroVik.AddIns.AdxControls.Panel panelSteps;
        private ObroVik.AddIns.AdxControls.Button buttonBack;
        private ObroVik.AddIns.AdxControls.Button buttonNext;
        private ObroVik.AddIns.AdxControls.Button buttonCancel;
        protected ObroVik.AddIns.AdxControls.BottomPanel panelBottom;
        #endregion

        #region Event handlers

        /// <summary>
        /// Order matters here. The dispatcher must exist before initialize(). ThreadInfoProperties
        /// is set to null in InitializeComponent, so it must be replaced afterwards, before its
        /// help and name fields are filled.
        /// </summary>
        public CompareTwoWorkbooks()
        {
            this.AsyncDispatcher = new AdxHelper.AsyncDispatcher();

            this.InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            this.panelBottom.ThreadInfoProperties = Consts.GetThreadInfoPropertiesTwoWorkbooks();
            this.panelBottom.ThreadInfoProperties.HelpFilename = Localization.strings.ProductHelpLinkTwoWorkbooks;
            this.panelBottom.ThreadInfoProperties.HelpFilenameAddin = Localization.strings.ProductHelpLinkTwoWorkbooks;
            this.panelBottom.ThreadInfoProperties.ProductNameShort = Localization.strings.ProductNameShortWorkbooks;

            this.SelectionManager.Enabled = false;
            this.EnableDock = false;
            this.Flat = false;
            this.initialize();
            this.applyLanguage();

            // With the notice suppressed, the wizard opens on the workbook step and focuses it.
            // Otherwise it opens on the notice and focuses Next, which reads Agree there.
            if (this.Options.DontShowLimitations)
            {
                this.ActiveStep = this.GetWorkbooksStep();
                this.ActiveControl = this.ActiveStep;
            }
            else
            {
                this.ActiveStep = this.GetLimitationStep();
                this.ActiveControl = this.buttonNext;
            }

            // This acts only on the workbook step. Excel's InputBox result is not used here beyond
            // releasing its COM reference when it is a COM object.
            SelectionManager.ShowRangeDialog += () =>
            {
                if (ActiveStep != null && ActiveStep.ID == 2)
                {
                    var selectionResult = AddinManager.GetInstance().ExcelApp.InputBox("Select range");
                    if (selectionResult != null && selectionResult.GetType().IsCOMObject)
                    {
                        Marshal.ReleaseComObject(selectionResult);
                    }
                }
            };

            // The reported address resets the workbook step's current wrapper with the shared
            // range options. A null wrapper skips the call.
            SelectionManager.ShowSelection += (address, cancel) =>
            {
                if (ActiveStep != null && ActiveStep.ID == 2)
                {
                    stepWorkbooks.CurrentWrapper?.Reset(this.SelectRangeOptions, address);
                }
            };
        }

        /// <summary>
        /// The active step is hidden while the form rescales, and OnDPIChanged shows it again.
        /// </summary>
        protected override void OnBeforeDPIChanged()
        {
            base.OnBeforeDPIChanged();
            if (ActiveStep != null)
                ActiveStep.Visible = false;
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            // Layout is suspended around the rescale. The finally block resumes layout and
            // re-shows the step even if ResetDPI throws.
            try
            {
                this.SuspendLayout();

                this.ResetDPI(dpi, dpiFactor, true, false);
            }
            finally
            {
                this.ResumeLayout();

                if (ActiveStep != null)
                    ActiveStep.Visible = true;
            }
        }


        /// <summary>
        /// F1 is handled before child controls see it and goes to the bottom panel's help action.
        /// Returning true marks the key as consumed.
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

        private void initialize()
        {
            // This runs later through the dispatcher with delay argument 100, after the
            // constructor has set ActiveStep. It initializes the step's controls again and moves
            // focus to its proper control.
            this.AsyncDispatcher.PostCallback("FormWizard.Initialize", delegate (object param)
            {
                ActiveStep.InitializeControls();
                ActiveStep.ActivateProperControl();
            }, null, 100);
        }

        private void applyLanguage()
        {
            this.Text = Localization.strings.ProductNameShortWorkbooks;
            this.Icon = AddinImages.compare_workbooks_all_16_64;
            this.buttonCancel.Text = Localization.ui.btnCancel;
            this.buttonNext.Text = Localization.ui.btnNext;
            this.buttonBack.Text = Localization.ui.btnBack;
        }

        /// <summary>
        /// Each cached step is disposed whatever the value of disposing, then nulled so a repeated
        /// call skips it. Components are released only on the disposing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.stepLimitation != null)
                this.stepLimitation.Dispose();
            this.stepLimitation = null;

            if (this.stepWorkbooks != null)
                this.stepWorkbooks.Dispose();
            this.stepWorkbooks = null;

            if (this.stepMode != null)
                this.stepMode.Dispose();
            this.stepMode = null;

            if (this.stepColumns != null)
                this.stepColumns.Dispose();
            this.stepColumns = null;

            if (this.stepOptions != null)
                this.stepOptions.Dispose();
            this.stepOptions = null;

            this.stepActive = null;

            if (this.AsyncDispatcher != null) this.AsyncDispatcher.Dispose();
            this.AsyncDispatcher = null;

            if (disposing && (components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The dispatcher is released as soon as the handle goes. The null check in Dispose then
        /// skips it.
        /// </summary>
        protected override void DestroyHandle()
        {
            if (this.AsyncDispatcher != null) this.AsyncDispatcher.Dispose();
            this.AsyncDispatcher = null;

            base.DestroyHandle();
        }

        #endregion

        #region Steps

        /// <summary>
        /// Back goes from ID 2 to 1 and from 3 to 2. ID 1 has no Back button. Leaving step 3
        /// restores the general help link that step 2's Next replaced.
        /// </summary>
        private void onButtonBack_Click(object sender, EventArgs e)
        {
            switch (this.ActiveStep.ID)
            {
                case 2:
                    this.ActiveStep = this.GetLimitationStep();
                    this.buttonNext.Focus();
                    break;
                case 3:
                    this.panelBottom.ThreadInfoProperties.HelpFilenameAddin = Localization.strings.ProductHelpLinkTwoWorkbooks;
                    this.ActiveStep = this.GetWorkbooksStep();
                    this.ActiveStep.Focus();
                    this.buttonNext.Focus();
                    break;
                default:
                    break;
            }

            // Every navigation re-applies the form's current DPI to the step now shown.
            if (ActiveStep != null)
                ActiveStep.ResetDPI(DPI, DPIFactor, true, false);
        }

        /// <summary>
        /// Each step's Validate gates the move. On ID 3, a successful Validate finishes the wizard:
        /// the don't-show checkbox is copied into the local Options only if the notice step was
        /// ever built, and the shared options are then overwritten, saved, and the dialog closes
        /// with OK.
        /// </summary>
        private void onButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                switch (this.ActiveStep.ID)
                {
                    case 1:
                        if (this.ActiveStep.Validate())
                        {
                            this.ActiveStep = this.GetWorkbooksStep();
                            this.ActiveStep.Focus();
                            this.ActiveStep.ActivateProperControl();
                        }
                        break;
                    case 2:
                        if (this.ActiveStep.Validate())
                        {
                            this.panelBottom.ThreadInfoProperties.HelpFilenameAddin = Localization.strings.ProductHelpLinkTwoWorkbooksStep2;
                            this.ActiveStep = this.GetOptionsStep();
                            this.ActiveStep.Focus();
                            this.buttonNext.Focus();
                        }
                        break;
                    case 3:
                        if (this.ActiveStep.Validate())
                        {
                            if (this.stepLimitation != null)
                                this.Options.DontShowLimitations = this.stepLimitation.checkBoxDontShowNextTime.Checked;
                            AddinManager.GetInstance().OptionsSameName.Assign(this.Options);
                            AddinManager.GetInstance().OptionsSameName.Save();
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (EAdxExcelAddinException e2)
            {
                AddinManager.Logger.AddException("onButtonNext_Click()", e2);
                if (e2 is EAdxExcelAddinAbortException)
                {
                    // do nothing
                }
                else if (e2 is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.compare_workbooks_all_16_64, e2.Message, Localization.strings.ProductNameShortWorkbooks);
                }
                else if (e2 is EAdxExcelUtilsException && ((EAdxExcelUtilsException)e2).ErrorCode == 3)
                {
                    Messages.ShowWarning(AddinImages.compare_workbooks_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShortWorkbooks);
                }
                else
                {
                    throw;
                }
            }
            catch (Exception e3)
            {
                AddinManager.Logger.AddException("onButtonNext_Click() finally", e3);
                throw;
            }

            if (ActiveStep != null)
                ActiveStep.ResetDPI(DPI, DPIFactor, true, false);
        }

        /// <summary>
        /// Cancel never calls Assign, so the cloned Options are simply dropped.
        /// </summary>
        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        /// <summary>
        /// When the notice step was built and is no longer shown, its checkbox is written to the
        /// manager's general Options rather than OptionsSameName. This happens on any close, Cancel
        /// included, and nothing is saved here.
        /// </summary>
        private void FormWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.stepLimitation != null && this.stepActive != null && this.stepActive != this.stepLimitation)
                AddinManager.GetInstance().Options.DontShowLimitations = this.stepLimitation.checkBoxDontShowNextTime.Checked;
        }

        /// <summary>
        /// Each time the form is shown, the thread-info check runs in inactive-dialog mode with the
        /// two-workbooks properties.
        /// </summary>
        private void FormWizard_Shown(object sender, EventArgs e)
        {
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoPropertiesTwoWorkbooks(), AdxThreadInfoCheck.DialogueMode.ShowInactive, ObroVik.AddIns.Common.DisplayModeParameters.Instance, true);
        }

        private void panelBottom_AdxOptionsClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The notice step is created on first use, docked to fill, and scaled to the current DPI.
        /// Later calls return the same instance, so its checkbox state survives Back.
        /// </summary>
        private StepLimitation GetLimitationStep()
        {
            if (this.stepLimitation == null)
            {
                this.stepLimitation = new StepLimitation(this);
                this.stepLimitation.Dock = DockStyle.Fill;
                this.stepLimitation.ResetDPI(DPI, DPIFactor, true, false);
            }

            return this.stepLimitation;
        }

        private StepWorkbooks GetWorkbooksStep()
        {
            if (this.stepWorkbooks == null)
            {
                // The workbook step receives the don't-show flag as it stands at creation. Because
                // the step is cached, later changes to the flag do not reach it.
                this.stepWorkbooks = new StepWorkbooks(this, Options.DontShowLimitations);
                this.stepWorkbooks.Dock = DockStyle.Fill;
                this.stepWorkbooks.ResetDPI(DPI, DPIFactor, true, false);
            }

            return this.stepWorkbooks;
        }

        private StepOptionsWorkbooks GetOptionsStep()
        {
            if (this.stepOptions == null)
            {
                // The options step is likewise built once with the flag at creation time and
                // reused on later visits.
                this.stepOptions = new StepOptionsWorkbooks(this, Options.DontShowLimitations);
                this.stepOptions.Dock = DockStyle.Fill;
                this.stepOptions.ResetDPI(DPI, DPIFactor, true, false);
            }

            return this.stepOptions;
        }

        /// <summary>
        /// Only case 1 touches Enabled on Next. In case 2, Back shows only when the notice step is
        /// reachable. The caption counts only IDs 2 and 3, so ID 2 reads step 1 of 2 and ID 3 reads
        /// step 2 of 2.
        /// </summary>
        private void UpdateButtons()
        {
            switch (this.ActiveStep.ID)
            {
                case 1:
                    this.buttonBack.Visible = false;
                    this.buttonNext.Enabled = true;
                    this.buttonNext.Visible = true;
                    this.buttonNext.Text = Localization.ui.btnAgree;
                    this.buttonCancel.Text = Localization.ui.btnCancel;
                    this.panelBottom.ShowBarMenu = true;
                    this.Text = Localization.strings.ProductNameShortWorkbooks;
                    break;
                case 2:
                    this.buttonBack.Visible = !this.Options.DontShowLimitations;
                    this.buttonNext.Text = Localization.ui.btnNext;
                    this.panelBottom.ShowBarMenu = true;
                    this.Text = Localization.strings.ProductNameShortWorkbooks + " - " + string.Format(Localization.ui.wizardCaptionStep, 1, 2);
                    break;
                case 3:
                    this.buttonBack.Visible = true;
                    this.buttonNext.Text = Localization.ui.btnNextToFinish;
                    this.panelBottom.ShowBarMenu = true;
                    this.Text = Localization.strings.ProductNameShortWorkbooks + " - " + string.Format(Localization.ui.wizardCaptionStep, 2, 2);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The designer layout sets AcceptButton to Next and CancelButton to Cancel. Enter
        /// therefore runs the Next logic and Escape runs onButtonCancel_Click. The placeholder
        /// button texts are overwritten by applyLanguage and UpdateButtons.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSteps = new ObroVik.AddIns.AdxControls.Panel();
            this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
            this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
            this.SuspendLayout();
            // 
            // panelSteps
            // 
            this.panelSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSteps.Location = new System.Drawing.Point(0, 1);
            this.panelSteps.Name = "panelSteps";
            this.panelSteps.PanelType = ObroVik.AddIns.AdxControls.PanelType.Plain;
            this.panelSteps.Size = new System.Drawing.Size(588, 446);
            this.panelSteps.TabIndex = 4;
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 4;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 447);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.NeverShowActivateButton = false;
            this.panelBottom.ShowAboutButton = true;
            this.panelBottom.ShowActivateButton = false;
            this.panelBottom.ShowBarMenu = true;
            this.panelBottom.ShowCollectionHelp = false;
            this.panelBottom.ShowF1Button = true;
            this.panelBottom.ShowHelpButton = true;
            this.panelBottom.ShowHomeButton = true;
            this.panelBottom.ShowLogoButton = true;
            this.panelBottom.ShowNoticeButton = false;
            this.panelBottom.ShowOptionsButton = false;
            this.panelBottom.ShowSupportButton = true;
            this.panelBottom.Size = new System.Drawing.Size(588, 54);
            this.panelBottom.TabIndex = 0;
            this.panelBottom.ThreadInfoProperties = null;
            this.panelBottom.AdxOptionsClick += new ObroVik.AddIns.AdxControls.BottomPanel.ClickEventHandler(this.panelBottom_AdxOptionsClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Plain;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(486, 461);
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
            this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(396, 461);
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
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Plain;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(306, 461);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(84, 24);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
            // 
            // CompareTwoWorkbooks
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(588, 501);
            this.Controls.Add(this.panelSteps);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.panelBottom);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "CompareTwoWorkbooks";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "CompareTwoWorkbooks";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWizard_FormClosing);
            this.Shown += new System.EventHandler(this.FormWizard_Shown);
            this.ResumeLayout(false);

        }
    }
}
