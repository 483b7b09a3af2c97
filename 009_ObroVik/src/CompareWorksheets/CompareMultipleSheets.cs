/*
 * A wizard dialog for comparing several worksheets, moving through an optional limitation notice,
 * a sheet and range selection step, and an options step. Each step control is created on first
 * use, cached in its own field, and placed into panelSteps through the ActiveStep setter, which
 * also refreshes the buttons and caption. The Back and Next handlers choose the next step from the
 * current step's ID, and Next only moves on when the step's Validate returns true. The form edits
 * a clone of the add-in's batch options and copies it back and saves it only when the last step is
 * finished. Range picks made through SelectionManager are routed to the sheets step while it is
 * showing.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ObroVik.MSO;
using ObroVik.XL;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Styles;

using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;
using AdxHelper;
using AdxHelper.Excel;
using AdxHelper.Other;

namespace CompareWorksheets
{
    [ComVisible(false)]
    public class CompareMultipleSheets : FloatingForm
    {
        /// <summary>
        /// Cached on first read and passed to the sheets step's wrappers each time the user picks a
        /// range. Edits made to this object persist for the life of the form.
        /// </summary>
        private SelectRangeOptions _selectRangeOptions = null;
        internal SelectRangeOptions SelectRangeOptions
        {
            get
            {
                if (_selectRangeOptions is null)
                {
                    _selectRangeOptions = new SelectRangeOptions
                    {
                        AutoExpand = false,
                        AutoDetectHeader = false,
                        AllowMultiareas = false,
                        OnlyCurrentSheet = true,
                        OnlyCurrentWorkbook = true,
                        SelectionChangeEventEnabled = false,
                        RangeDialogText = Localization.ui.stepSheetsSelectRangePrompt,
                        RangeDialogTitle = Localization.strings.ProductNameShortBatch
                    };
                }
                return _selectRangeOptions;
            }
        }
        /// <summary>
        /// Built lazily with the same settings as SelectRangeOptions but kept as a separate
        /// instance, so changing one does not change the other.
        /// </summary>
        private SelectRangeOptions _selectMasterRangeOptions = null;
        internal SelectRangeOptions SelectMasterRangeOptions
        {
            get
            {
                if (_selectMasterRangeOptions is null)
                {
                    _selectMasterRangeOptions = new SelectRangeOptions
                    {
                        AutoExpand = false,
                        AutoDetectHeader = false,
                        AllowMultiareas = false,
                        OnlyCurrentSheet = true,
                        OnlyCurrentWorkbook = true,
                        SelectionChangeEventEnabled = false,
                        RangeDialogText = Localization.ui.stepSheetsSelectRangePrompt,
                        RangeDialogTitle = Localization.strings.ProductNameShortBatch
                    };
                }
                return _selectMasterRangeOptions;
            }
        }

        private OptionsBatch _localOptions = null;
        /// <summary>
        /// A private clone of the add-in's batch options, so the steps can change settings freely.
        /// A cancelled wizard leaves the shared options untouched, because they are only
        /// overwritten by Assign in the finish branch of onButtonNext_Click.
        /// </summary>
        internal OptionsBatch Options
        {
            get
            {
                if (null == this._localOptions)
                {
                    this._localOptions = AddinManager.GetInstance().OptionsBatch.Clone();
                }
                return this._localOptions;
            }
        }

        /// <summary>
        /// The step now docked in panelSteps. The three fields below cache each step, so moving
        /// back and forth reuses the same control and keeps what the user entered.
        /// </summary>
        StepBase stepActive = null;

        StepLimitation stepLimitation = null;
        StepSheetsBatch stepSheets = null;
        StepOptionsBatch stepOptions = null;

        /// <summary>
        /// Setting a different step removes the old control from panelSteps without disposing it,
        /// docks the new one, and re-runs its InitializeControls. UpdateButtons then matches the
        /// buttons and caption to the new step's ID. Assigning the step already shown does nothing.
        /// </summary>
        internal StepBase ActiveStep
        {
            get { return stepActive; }
            set
            {
                if (stepActive != value)
                {
                    if (stepActive != null)
                        panelSteps.Controls.Remove(stepActive);
                    stepActive = value;
                    if (stepActive.ID != 1)
                        SelectionManager.Enabled = false;
                    if (stepActive != null)
                    {
                        panelSteps.Controls.Add(stepActive);
                        stepActive.InitializeControls();
                    }

                    UpdateButtons();
                }
            }
        }

        internal List<WorkbookInfo> WorkbookInfos = new List<WorkbookInfo>();
        internal WorkbookInfo WorkbookInfoMaster;

        AsyncDispatcher asyncDispatcher = null;
        /// <summary>
        /// Created on first access. Dispose and DestroyHandle both null the field, so a later read
        /// of this property builds a fresh dispatcher.
        /// </summary>
        internal AsyncDispatcher AsyncDispatcher
        {
            get
            {
                if (asyncDispatcher is null)
                {
                    asyncDispatcher = new AsyncDispatcher();
                }
                return asyncDispatcher;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private ObroVik.AddIns.AdxControls.Panel panelSteps;
        private ObroVik.AddIns.AdxControls.Button buttonBack;
        private ObroVik.AddIns.AdxControls.Button buttonNext;
        private ObroVik.AddIns.AdxControls.Button buttonCancel;
        protected ObroVik.AddIns.AdxControls.BottomPanel panelBottom;



        public CompareMultipleSheets()
        {
            InitializeComponent();

            // FixedDialog stops the user from resizing the wizard, whose controls are laid out at
            // fixed positions by InitializeComponent.
            FormBorderStyle = FormBorderStyle.FixedDialog;

            // The bottom panel gets its own thread-info settings object, which is then given the
            // multiple-sheets help link and short product name. The AdxHelpLinkNeeded handler
            // decides which help page each help request opens.
            panelBottom.ThreadInfoProperties = Consts.GetThreadInfoPropertiesBatch();
            panelBottom.ThreadInfoProperties.HelpFilename = Localization.strings.ProductHelpLinkMultiple;
            panelBottom.ThreadInfoProperties.ProductNameShort = Localization.strings.ProductNameShortBatch;
            panelBottom.AdxHelpLinkNeeded += panelBottom_AdxHelpLinkNeeded;

            // SelectionManager settings
            SelectionManager.Enabled = false;
            EnableDock = false;
            Flat = false;


            // initialize only queues work for later, so it is safe to call before ActiveStep is
            // set below.
            initialize();


            applyLanguage();


            // Users who ticked the "don't show" box on an earlier run start on the sheets step
            // with focus inside it. Everyone else starts on the limitation step with Next focused,
            // and Next is labelled as the agree button there.
            if (Options.DontShowLimitations)
            {
                ActiveStep = GetSheetsStep();
                this.ActiveControl = ActiveStep;
            }
            else
            {
                ActiveStep = GetLimitationStep();
                this.ActiveControl = buttonNext;
            }

            // A request for the range dialog is honoured only while the sheets step is showing.
            // Excel's InputBox result is released at once if it is a COM object, so no runtime
            // callable wrapper is left holding the Excel object.
            SelectionManager.ShowRangeDialog += () =>
            {
                if((ActiveStep != null) && (ActiveStep.ID == Consts.STEP_SHEETS))
                {
                    var o = AddinManager.GetInstance().ExcelApp.InputBox("Select range");
                    if(o != null && o.GetType().IsCOMObject)
                    {
                        Marshal.ReleaseComObject(o);
                    }
                }
            };
            // A selected address goes to the master wrapper when the sheets step reports that the
            // master is in use, and otherwise to the current wrapper. Both receive
            // SelectRangeOptions. The null-conditional calls skip the reset when that wrapper does
            // not exist.
            SelectionManager.ShowSelection += (address, cancel) =>
            {
                if ((ActiveStep != null) && (ActiveStep.ID == Consts.STEP_SHEETS))
                {
                    if (stepSheets.IsMasterUsed)
                    {
                        stepSheets.MasterWrapper?.Reset(SelectRangeOptions, address);
                    }
                    else
                    {
                        stepSheets.CurrentWrapper?.Reset(SelectRangeOptions, address);
                    }
                }
            };

        }

        /// <summary>
        /// Disposes every cached step, not only the one on screen, since steps that are not active
        /// are no longer children of panelSteps. This happens whatever the value of disposing. The
        /// dispatcher is disposed too, so no queued callback can reach a step afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            stepLimitation?.Dispose();
            stepLimitation = null;
            stepSheets?.Dispose();
            stepSheets = null;
            stepOptions?.Dispose();
            stepOptions = null;
            stepActive = null;
            asyncDispatcher?.Dispose();
            asyncDispatcher = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The active step is hidden before rescaling, so it does not repaint at mixed sizes while
        /// the form changes DPI.
        /// </summary>
        protected override void OnBeforeDPIChanged()
        {
            base.OnBeforeDPIChanged();
            if (null != ActiveStep)
                ActiveStep.Visible = false;
        }

        /// <summary>
        /// The whole control tree is rescaled while layout is suspended. Showing the step again
        /// inside finally means it reappears even if ResetDPI throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();
                ((Control)this).ResetDPI(dpi, dpiFactor);
            }
            finally
            {
                this.ResumeLayout();
                if (null != ActiveStep)
                    ActiveStep.Visible = true;
            }
        }

        /// <summary>
        /// F1 is handled here so it opens help from any focused child control. Returning true marks
        /// the key as handled, so the base class does not process it again.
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
            // The callback runs after construction has finished. It initialises whichever step is
            // active by then and moves focus to that step's preferred control. The
            // null-conditional calls cover a callback that finds no step.
            AsyncDispatcher.PostCallback("FormWizardBatch.Initialize", (param) =>
            {
                ActiveStep?.InitializeControls();
                ActiveStep?.ActivateProperControl();
            }, null, 100);
        }


        private void applyLanguage()
        {
            Text = Localization.strings.ProductNameShortBatch;
            Icon = AddinImages.compare_worksheets_batch_all_16_64;

            buttonCancel.Text = Localization.ui.btnCancel;
            buttonNext.Text = Localization.ui.btnNext;
            buttonBack.Text = Localization.ui.btnBack;
        }



        /// <summary>
        /// The dispatcher is disposed before the window handle goes away, so posted callbacks
        /// cannot run against a form without a handle.
        /// </summary>
        protected override void DestroyHandle()
        {
            if (asyncDispatcher is not null)
            {
                asyncDispatcher.Dispose();
                asyncDispatcher = null;
            }
            base.DestroyHandle();
        }

        // events

        private void onButtonBack_Click(object sender, EventArgs e)
        {
            // The limitation step has no case here, so Back does nothing on it. UpdateButtons
            // keeps Back hidden on that step anyway. Back from the options step focuses the step
            // first and then moves focus on to the Next button.
            switch (ActiveStep.ID)
            {
                case Consts.STEP_SHEETS:
                    ActiveStep = GetLimitationStep();
                    buttonNext.Focus();
                    break;
                case Consts.STEP_OPTIONS:
                    ActiveStep = GetSheetsStep();
                    ActiveStep.Focus();
                    buttonNext.Focus();
                    break;
            }

            // A step brought back from the cache is rescaled, because the DPI may have changed
            // while it was out of the form.
            ActiveStep?.ResetDPI(DPI, DPIFactor);
        }

        private void onButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                switch (ActiveStep.ID)
                {
                    case Consts.STEP_LIMITATION:
                        // Each step's Validate decides whether the wizard may move on. When it
                        // returns false, the user stays on the same step.
                        if (ActiveStep.Validate())
                        {
                            ActiveStep = GetSheetsStep();
                            ActiveStep.Focus();
                            ActiveStep.ActivateProperControl();
                        }
                        break;
                    case Consts.STEP_SHEETS:
                        if (ActiveStep.Validate())
                        {
                            ActiveStep = GetOptionsStep();
                            ActiveStep.Focus();
                            buttonNext.Focus();
                        }
                        break;
                    case Consts.STEP_OPTIONS:
                        if (ActiveStep.Validate())
                        {
                            // stepLimitation is null when the wizard started on the sheets step.
                            // In that case DontShowLimitations keeps its stored value instead of
                            // being reset from a checkbox that was never shown.
                            if (null != stepLimitation)
                                Options.DontShowLimitations = stepLimitation.checkBoxDontShowNextTime.Checked;
                            // Copies the edited clone back into the shared batch options and
                            // writes them to storage. DialogResult OK then tells the caller the
                            // wizard finished.
                            AddinManager.GetInstance().OptionsBatch.Assign(Options);
                            AddinManager.GetInstance().OptionsBatch.Save();
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        break;
                }

            }


            catch (EAdxExcelAddinException ex)
            {
                AddinManager.Logger.AddException("onButtonNext_Click()", ex);
                // An abort is only logged. Warnings and wrong-selection errors are logged and
                // shown to the user as a warning while the wizard stays open. Any other add-in
                // exception is rethrown to the caller.
                if (ex is EAdxExcelAddinAbortException)
                {
                    // do nothing, user aborted
                }
                else if (ex is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, ex.Message, Localization.strings.ProductNameShort);
                }
                else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == (int)EAdxExcelUtilsErrorMode.WithSelectRange_WrongSelection)
                {
                    Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShort);
                }
                else
                {
                    throw; // raise exception to the upper level
                }
            }
            catch (Exception exMain)
            {
                AddinManager.Logger.AddException("onButtonNext_Click() finally", exMain);
                throw;
            }

            ActiveStep?.ResetDPI(DPI, DPIFactor);
        }

        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FormWizard_Shown(object sender, EventArgs e)
        {
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoPropertiesBatch(), AdxThreadInfoCheck.DialogueMode.Div, DisplayModeParameters.Instance, true);
        }

        private void panelBottom_AdxHelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            // The caption's help request always opens the base help link. The Help button adds a
            // page anchor for the sheets or options step. On the limitation step the anchor stays
            // empty, so the Help button opens the base link too.
            if (e.Source == HelpActionSource.Caption)
            {
                // set help file path for the F1 button
                e.Link = Localization.strings.ProductHelpLinkMultiple;
            }
            else // HelpActionSource.HelpButton
            {
                // set help file path for the Help button
                var anchor = string.Empty;
                switch (ActiveStep.ID)
                {
                    case Consts.STEP_SHEETS:
                        anchor = Consts.HelpAnchorMultiplePage2;
                        break;
                    case Consts.STEP_OPTIONS:
                        anchor = Consts.HelpAnchorMultiplePage3;
                        break;
                }
                e.Link = Localization.strings.ProductHelpLinkMultiple + anchor;
            }
        }

        // private

        private StepLimitation GetLimitationStep()
        {
            // Created once, docked to fill panelSteps, and scaled to the form's current DPI before
            // it is first shown.
            if (this.stepLimitation == null)
            {
                this.stepLimitation = new StepLimitation(this);
                this.stepLimitation.Dock = DockStyle.Fill;
                this.stepLimitation.ResetDPI(DPI, DPIFactor);
            }
            return this.stepLimitation;
        }

        /// <summary>
        /// Same lazy pattern as GetLimitationStep, so the sheets the user selected survive a trip
        /// back to the limitation step.
        /// </summary>
        private StepSheetsBatch GetSheetsStep()
        {
            if (this.stepSheets == null)
            {
                this.stepSheets = new StepSheetsBatch(this);
                this.stepSheets.Dock = DockStyle.Fill;
                this.stepSheets.ResetDPI(DPI, DPIFactor);
            }
            return this.stepSheets;
        }

        private StepOptionsBatch GetOptionsStep()
        {
            if (this.stepOptions == null)
            {
                this.stepOptions = new StepOptionsBatch(this);
                this.stepOptions.Dock = DockStyle.Fill;
                this.stepOptions.ResetDPI(DPI, DPIFactor);
            }
            return this.stepOptions;
        }

        /// <summary>
        /// Only the limitation step sets buttonNext.Enabled, and it sets it to true. On the sheets
        /// step, Back is hidden when the limitation step was skipped, since there is nothing to go
        /// back to. The caption numbers count only the sheets and options steps, as 1 of 2 and 2 of
        /// 2.
        /// </summary>
        private void UpdateButtons()
        {
            switch (ActiveStep.ID)
            {
                case Consts.STEP_LIMITATION:
                    buttonBack.Visible = false;
                    buttonNext.Enabled = true;
                    buttonNext.Visible = true;
                    buttonNext.Text = Localization.ui.btnAgree;
                    buttonCancel.Text = Localization.ui.btnCancel;
                    panelBottom.ShowBarMenu = true;
                    Text = Localization.strings.ProductNameShortBatch;
                    break;
                case Consts.STEP_SHEETS:
                    buttonBack.Visible = !Options.DontShowLimitations;
                    buttonNext.Text = Localization.ui.btnNext;
                    panelBottom.ShowBarMenu = true;
                    Text = Localization.strings.ProductNameShortBatch + " - " + string.Format(Localization.ui.wizardCaptionStep, 1, 2);
                    break;
                case Consts.STEP_OPTIONS:
                    buttonBack.Visible = true;
                    buttonNext.Text = Localization.ui.btnNextToFinish;
                    panelBottom.ShowBarMenu = true;
                    Text = Localization.strings.ProductNameShortBatch + " - " + string.Format(Localization.ui.wizardCaptionStep, 2, 2);
                    break;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout for the step panel, the bottom panel and the Back, Next and Cancel
        /// buttons. AcceptButton maps Enter to Next and CancelButton maps Esc to Cancel. Shown
        /// starts the thread-info check in FormWizard_Shown.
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
            this.panelSteps.PanelType = ObroVik.AddIns.AdxControls.PanelType.Main;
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
            // 
            // buttonCancel
            // 
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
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
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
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
            // CompareMultipleSheets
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
            this.Name = "CompareMultipleSheets";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "CompareMultipleSheets";
            this.Shown += new System.EventHandler(this.FormWizard_Shown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
