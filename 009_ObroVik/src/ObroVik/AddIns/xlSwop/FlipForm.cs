/*
 * Shows a dialog that collects options for flipping one Excel range vertically or horizontally:
 * the range, how formulas are handled, whether formatting is kept, and whether a backup is made.
 * The options are loaded from and saved to an adxRegistry instance. On OK, the dialog checks
 * launch conditions and validates the range. It then packs the options into a FlipParams object,
 * stores it in AddinManager.Instance.Param, and posts WM_USERCOMMAND_DOFLIP so that the message
 * handler performs the flip. The shared programCheck flag marks checkbox changes made by code, so
 * the change handler ignores them and shows no message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.xlSwop.Flip;

namespace ObroVik.AddIns.xlSwop {
    [ComVisible(false)]
    public partial class FlipForm : AdxHelper.FloatingForm {
        /// <summary>
        /// When set, the next FormClosing is cancelled and the flag is cleared, so a failed
        /// validation keeps the dialog open.
        /// </summary>
        private bool skipClosing;

        private adxRegistry reg;
        private Microsoft.Office.Interop.Excel._Application xlApp;
        /// <summary>
        /// True while code, not the user, sets checkBoxPreserveFormatting; each setter wraps the
        /// assignment in try/finally so the flag is reset even if the setter throws.
        /// </summary>
        private bool programCheck;
        private FlipFormType formType;

        internal FlipFormType FormType {
            get { return formType; }
        }

        /// <summary>
        /// The order matters here: registryLoad needs the controls created by InitializeComponent.
        /// </summary>
        internal FlipForm(string firstRangeLocalAddress, FlipFormType flipFormType, AdxThreadInfo info) {
            this.formType = flipFormType;
            InitializeComponent();

            // The backup option is offered only when both the add-in's auto-backup and the
            // AutoBackup settings are enabled.
            checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && AutoBackup.Settings.Enabled;

            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            // The selection manager stays off while controls and stored settings are applied, and
            // is switched back on at the end of the constructor.
            SelectionManager.Enabled = false;
            EnableDock = false;
            Flat = false;
            applyLanguage();
            CancelButton = mainTemplate.ButtonCancel;
            AcceptButton = mainTemplate.ButtonOK;
            registryLoad();
            // The host application is kept so that doFlip can turn ScreenUpdating off and back on.
            xlApp = AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            // With DialogResult None, pressing Enter does not close the form by itself;
            // onButtonOK_Click sets the result and decides whether to close.
            AcceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
            // These icon and caption assignments come after applyLanguage and replace the generic
            // caption it set.
            if (flipFormType == FlipFormType.Vertical) {
                this.Icon = AddinImages.flip_vertical_all_16_64;
                this.Text = Localization.ui.VerticalFormCaption;
            }
            if (flipFormType == FlipFormType.Horizontal) {
                this.Icon = AddinImages.flip_horizontal_all_16_64;
                this.Text = Localization.ui.HorizontalFormCaption;
            }

            this.SelectionManager.Enabled = true;
            DPIUtils.DecreaseFontSize4XP(this);
        }

        /// <summary>
        /// Layout is suspended so the DPI rescale is applied in one pass and laid out once on
        /// resume.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor) {
            base.OnDPIChanged(dpi, dpiFactor);
            try {
                SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, false);
            } finally {
                this.ResumeLayout();
            }
        }

        #region Methods

        /// <summary>
        /// Returns true only when the current data range has at least one conditional format; a
        /// null range gives false. The range and the FormatConditions COM objects are released in
        /// finally, so a throwing Count still frees them.
        /// </summary>
        private bool hasFormatConditions() {
            bool res = false;
            Microsoft.Office.Interop.Excel.Range range = null;
            Microsoft.Office.Interop.Excel.FormatConditions formatConditions = null;

            try {
                range = this.selectRangeControllerItem.GetDataRange();

                if (range != null) {
                    formatConditions = range.FormatConditions;
                    if (formatConditions != null)
                        res = formatConditions.Count > 0;
                }
            } finally {
                if (range != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                range = null;

                if (formatConditions != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(formatConditions);
                formatConditions = null;
            }

            return res;
        }

        /// <summary>
        /// Forces the preserve-formatting box off for ranges with conditional formats; otherwise it
        /// shows the stored preference. It does not write to the registry, so the stored preference
        /// survives a temporary switch to such a range.
        /// </summary>
        private void updatePreserveFormattingCheckBox() {
            if (hasFormatConditions()) {
                try {
                    programCheck = true;
                    this.checkBoxPreserveFormatting.Checked = false;
                } finally {
                    programCheck = false;
                }
            } else {
                try {
                    programCheck = true;

                    this.checkBoxPreserveFormatting.Checked = this.reg.FlipPreserveFormatting;
                } finally {
                    programCheck = false;
                }
            }
        }

        #endregion

        #region Control Events

        private void applyLanguage() {
            mainTemplate.TextOkButton = Localization.ui.dialogTemplate1TextOkButton;
            this.labelSelectRange.Text = Localization.ui.labelControl1Text;
            this.labelOptions.Text = Localization.ui.groupControl1Text;
            this.radioOnlyValues.Text = Localization.ui.rbOnlyValuesCaption;
            this.radioMoveFormulaRefrences.Text = Localization.ui.rbMoveFormulaRefrencesCaption;
            this.radioSaveFormulaRefrences.Text = Localization.ui.rbSaveFormulaRefrencesCaption;
            this.checkBoxPreserveFormatting.Text = Localization.ui.chPreserveFormattingCaption;
            this.checkBoxBackup.Text = ObroVik.AddIns.Templates.Localization.ui.CheckBoxBackup;
            this.Text = Localization.ui.FormName;
        }

        private void onSelectRangeController_ItemAddressChange(object sender, AddressChangedEventArgs e) {
            updatePreserveFormattingCheckBox();
        }

        private void on_Shown(object sender, EventArgs e) {
            mainTemplate.ButtonOK.Focus();
            // Runs the thread-info check modally once the dialog is visible, after focus is placed
            // on OK.
            new AdxThreadInfoCheck(true).Execute(
                Consts.GetThreadInfoProperties(),
                AdxThreadInfoCheck.DialogueMode.Modal,
                ObroVik.AddIns.Common.DisplayModeParameters.Instance, true
            );
        }

        private void onButtonOK_Click(object sender, EventArgs e) {
            var icon = formType == FlipFormType.Horizontal ? AddinImages.flip_horizontal_all_16_64 : AddinImages.flip_vertical_all_16_64;
            var caption = Localization.stringsFlip.ProductNameShort;
            // When launch conditions fail, the method returns and the dialog stays open with
            // nothing changed.
            var launchConditions = XL.LaunchConditions.Check(icon, caption, XL.LaunchConditions.lcKind.lcWorkbookReadWrite, XL.LaunchConditions.lcKind.lcDisplayMessages);

            if (launchConditions == XL.LaunchConditions.CheckResult.Fail)
                return;

            try {
                // On a failed validation, skipClosing makes on_FormClosing cancel this Close, so
                // the user can correct the range.
                if (!this.validateRange()) {
                    this.skipClosing = true;
                    this.DialogResult = DialogResult.Abort;
                    this.Close();
                    return;
                }

                this.doFlip();

                this.DialogResult = DialogResult.OK;
                this.Close();
            } catch (Exception ex) {
                AddinManager.Logger.AddException("onButtonOK_Click()", ex);
                Messages.ShowError(AddinImages.flip_all_16_64, ex.Message, Localization.stringsFlip.ProductName);
                adxUtils.WriteLine("@@@ " + Localization.stringsFlip.ProductName + ": " + ex.Message, null);
            }
        }

        private void onButtonCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void on_FormClosing(object sender, FormClosingEventArgs e) {
            if (this.skipClosing) {
                e.Cancel = true;
                this.skipClosing = false;
            }
        }

        private void onCheckBoxBackup_SettingsChanged(object sender, EventArgs e) {
            this.reg.FlipBackupChecked = this.checkBoxBackup.Checked;
            this.reg.FlipBackupAction = this.checkBoxBackup.Action;
        }

        /// <summary>
        /// FormClosed runs for every close path, and restoreRange acts only on Cancel.
        /// </summary>
        private void on_FormClosed(object sender, FormClosedEventArgs e) {
            restoreRange(DialogResult);
        }

        /// <summary>
        /// A user who ticks the box on a range with conditional formats sees a message, and the box
        /// is reverted to unchecked with false stored. Every other user change is stored as is.
        /// </summary>
        private void onCheckBoxPreserveFormatting_CheckStateChanged(object sender, EventArgs e) {
            if (programCheck) return;

            if (hasFormatConditions()) {
                if (checkBoxPreserveFormatting.Checked) {
                    Messages.ShowInformation(AddinImages.flip_all_16_64, Localization.messages.msgUnableChangeConditionalFormatting, Localization.stringsFlip.ProductName, "");
                    try {
                        programCheck = true;
                        this.checkBoxPreserveFormatting.Checked = false;
                        this.reg.FlipPreserveFormatting = this.checkBoxPreserveFormatting.Checked;
                    } finally {
                        programCheck = false;
                    }
                }
                else {
                    this.reg.FlipPreserveFormatting = this.checkBoxPreserveFormatting.Checked;
                }
            } else {
                this.reg.FlipPreserveFormatting = this.checkBoxPreserveFormatting.Checked;
            }
        }

        /// <summary>
        /// Only a cancelled dialog reselects the range that was active when it opened; OK and Abort
        /// leave the selection alone.
        /// </summary>
        private void restoreRange(DialogResult dialogResult) {
            if (dialogResult == DialogResult.Cancel) {
                this.selectRangeController.RestoreStartRange();
            }
        }

        #endregion

        #region Registry and Settings

        /// <summary>
        /// The preserve-formatting preference is written here only when the range has conditional
        /// formats; otherwise the checkbox handler has already stored each user change.
        /// </summary>
        private void registrySave(Flip.FlipParams param) {
            if (hasFormatConditions()) {
                this.reg.FlipPreserveFormatting = param.PreserveFormatting;
            }
            this.reg.FlipBackupChecked = param.BackupChecked;
            this.reg.FlipBackupAction = param.BackupAction;
            var behaviour = param.Behaviour;
            this.reg.FlipFormulaBehaviour = (int)behaviour;
        }

        /// <summary>
        /// reg must be created before any reads. programCheck keeps the preserve-formatting handler
        /// from running while the stored value is applied.
        /// </summary>
        private void registryLoad() {
            reg = new adxRegistry();
            try {
                programCheck = true;
                this.checkBoxPreserveFormatting.Checked = this.reg.FlipPreserveFormatting;
            } finally {
                programCheck = false;
            }
            this.checkBoxBackup.Checked = this.reg.FlipBackupChecked;
            this.checkBoxBackup.Action = this.reg.FlipBackupAction;
            // The stored integer is tested as flags, one radio button per bit; when none of the
            // three bits is set, all three radios are assigned false.
            FormulaBehaviour formulaBehaviour = (FormulaBehaviour)reg.FlipFormulaBehaviour;
            this.radioSaveFormulaRefrences.Checked = (formulaBehaviour & FormulaBehaviour.SaveFormulaRefrences) == FormulaBehaviour.SaveFormulaRefrences;
            this.radioMoveFormulaRefrences.Checked = (formulaBehaviour & FormulaBehaviour.MoveFormulaRefrences) == FormulaBehaviour.MoveFormulaRefrences;
            this.radioOnlyValues.Checked = (formulaBehaviour & FormulaBehaviour.OnlyValues) == FormulaBehaviour.OnlyValues;
        }

        #endregion

        #region Do Actions

        /// <summary>
        /// The checks run in order, so a later match wins: OnlyValues beats MoveFormulaRefrences,
        /// which beats SaveFormulaRefrences. None remains if no radio is checked.
        /// </summary>
        private FlipParams getParams() {
            FormulaBehaviour behavior = FormulaBehaviour.None;

            if (radioSaveFormulaRefrences.Checked)
                behavior = FormulaBehaviour.SaveFormulaRefrences;
            if (radioMoveFormulaRefrences.Checked)
                behavior = FormulaBehaviour.MoveFormulaRefrences;
            if (radioOnlyValues.Checked)
                behavior = FormulaBehaviour.OnlyValues;

            var param = new Flip.FlipParams(selectRangeControllerItem.GetDataRange(), behavior, checkBoxBackup.Checked, checkBoxBackup.Action, checkBoxPreserveFormatting.Checked, FormType);
            return param;
        }

        /// <summary>
        /// A null workbook ends the method before ScreenUpdating is touched. Every return inside
        /// the try still restores ScreenUpdating and releases the workbook in finally.
        /// </summary>
        private void doFlip() {
            Microsoft.Office.Interop.Excel.Workbook wb = this.selectRangeControllerItem.SelectedRange.GetWorkbook();
            if (wb == null) return;

            try {
                xlApp.ScreenUpdating = false;

                if (checkBoxBackup.Checked && checkBoxBackup.Action == ObroVik.AddIns.AdxControls.AutoBackupActions.Backup) {
                    // no backup for protected or read-only workbooks
                    if (wb.ProtectStructure || wb.ReadOnly) {
                        if (wb.ProtectStructure) {
                            if (Messages.ShowQuestion(AddinImages.flip_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningWorkbookProtectedNoBackup, Localization.stringsFlip.ProductName, MessageBoxButtons.OKCancel, "") != DialogResult.OK) return;
                        } else if (wb.ReadOnly && Messages.ShowQuestion(AddinImages.flip_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningWorkbookReadOnlyNoBackup, Localization.stringsFlip.ProductName, MessageBoxButtons.OKCancel, "") != DialogResult.OK) return;

                        // The user accepted flipping without a backup, so the box is cleared
                        // before getParams reads it.
                        checkBoxBackup.Checked = false;
                    }
                }

                AddinManager.Instance.Param = getParams();
                // Settings are saved before the merged-area prompt, so they persist even if the
                // user cancels there.
                this.registrySave(AddinManager.Instance.Param);

                // The merged-area check runs only while the user has not chosen to stop being
                // asked. Ticking "don't ask again" stores false, which skips this block on later
                // runs.
                if (reg.FlipAlwaysAskAboutUnmerge) {
                    var dataRange = selectRangeControllerItem.GetDataRange();
                    try {
                        if (dataRange != null && XL.LaunchConditions.Check(AddinImages.flip_all_16_64, Localization.stringsFlip.ProductNameShort, LaunchConditions.lcKind.lcHasMergedArea, dataRange, LaunchConditions.MessageType.mkConfirmation) == XL.LaunchConditions.CheckResult.Fail) {
                            var dontAskAgain = false;
                            var button = adxExcelWarnings.ShowWarning(this, AddinImages.flip_all_16_64, Localization.stringsFlip.ProductNameShort, MessageBoxButtons.OKCancel, Localization.messages.msgUnmergedWarning, ref dontAskAgain);
                            reg.FlipAlwaysAskAboutUnmerge = !dontAskAgain;

                            if (button == DialogResult.Cancel)
                                return;
                        }
                    } finally {
                        if (dataRange != null)
                            Marshal.ReleaseComObject(dataRange);
                    }
                }
                
                // The range is selected before the message is posted, so the flip command runs on
                // it.
                this.selectRangeControllerItem.SelectedRange.Select(false);
               
                AddinManager.Instance.Module.SendMessage(AddinManager.WM_USERCOMMAND_DOFLIP);
            } 
            finally {
                xlApp.ScreenUpdating = true;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases the designer component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. radioSaveFormulaRefrences starts checked here, but
        /// registryLoad then replaces all three radio states with the stored values.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlipForm));
            this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.lineSeparator = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.labelSelectRange = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelOptions = new ObroVik.AddIns.AdxControls.Label();
            this.radioOnlyValues = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioMoveFormulaRefrences = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioSaveFormulaRefrences = new ObroVik.AddIns.AdxControls.RadioButton();
            this.checkBoxPreserveFormatting = new ObroVik.AddIns.AdxControls.CheckBox();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController();
            this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
            this.mainTemplate.InnerPanel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTemplate
            // 
            this.mainTemplate.BackColor = Color.FromArgb(250, 250, 250);
            this.mainTemplate.BackgroundImageLayout = ImageLayout.Stretch;
            // 
            // mainTemplate.BottomPanel
            // 
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 232);
            this.mainTemplate.BottomPanel.Name = "panelControl";
            this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
            this.mainTemplate.BottomPanel.ShowAboutButton = true;
            this.mainTemplate.BottomPanel.ShowActivateButton = true;
            this.mainTemplate.BottomPanel.ShowBarMenu = true;
            this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
            this.mainTemplate.BottomPanel.ShowF1Button = true;
            this.mainTemplate.BottomPanel.ShowHelpButton = true;
            this.mainTemplate.BottomPanel.ShowHomeButton = false;
            this.mainTemplate.BottomPanel.ShowLogoButton = false;
            this.mainTemplate.BottomPanel.ShowNoticeButton = false;
            this.mainTemplate.BottomPanel.ShowOptionsButton = false;
            this.mainTemplate.BottomPanel.ShowSupportButton = true;
            this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(380, 51);
            this.mainTemplate.BottomPanel.TabIndex = 5;
            this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.EnableOkButton = true;
            this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            // 
            // mainTemplate.InnerPanel
            // 
            this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
            this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(4);
            this.mainTemplate.InnerPanel.Name = "Panel";
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.PanelInner;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(380, 232);
            this.mainTemplate.InnerPanel.TabIndex = 14;
            this.mainTemplate.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.mainTemplate.Name = "mainTemplate";
            this.mainTemplate.ShowAboutButton = true;
            this.mainTemplate.ShowActivateButton = true;
            this.mainTemplate.ShowBarMenu = true;
            this.mainTemplate.ShowCancelButton = true;
            this.mainTemplate.ShowHelpButton = true;
            this.mainTemplate.ShowLogoButton = false;
            this.mainTemplate.ShowNoticeButton = false;
            this.mainTemplate.ShowOptionsButton = false;
            this.mainTemplate.ShowSupportButton = true;
            this.mainTemplate.Size = new System.Drawing.Size(380, 283);
            this.mainTemplate.TabIndex = 0;
            this.mainTemplate.TextOkButton = "Flip";
            this.mainTemplate.ThreadInfoProperties = null;
            this.mainTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonOK_Click);
            this.mainTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonCancel_Click);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = Color.Transparent;
            this.panelMain.Controls.Add(this.lineSeparator);
            this.panelMain.Controls.Add(this.labelSelectRange);
            this.panelMain.Controls.Add(this.textBoxRange);
            this.panelMain.Controls.Add(this.labelOptions);
            this.panelMain.Controls.Add(this.radioOnlyValues);
            this.panelMain.Controls.Add(this.radioMoveFormulaRefrences);
            this.panelMain.Controls.Add(this.radioSaveFormulaRefrences);
            this.panelMain.Controls.Add(this.checkBoxPreserveFormatting);
            this.panelMain.Controls.Add(this.checkBoxBackup);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.PanelWithoutBorders;
            this.panelMain.Size = new System.Drawing.Size(380, 232);
            this.panelMain.TabIndex = 10;
            // 
            // checkBoxBackup
            //
            this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.Backup;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(17, 190);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(81, 19);
            this.checkBoxBackup.TabIndex = 25;
            this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
            this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBoxBackup_SettingsChanged);
            // 
            // lineSeparator
            // 
            this.lineSeparator.Location = new System.Drawing.Point(6, 59);
            this.lineSeparator.Name = "lineSeparator";
            this.lineSeparator.Size = new System.Drawing.Size(368, 1);
            this.lineSeparator.TabIndex = 34;
            this.lineSeparator.TabStop = false;
            this.lineSeparator.UseDefaultStyle = true;
            // 
            // labelSelectRange
            // 
            this.labelSelectRange.AutoSize = true;
            this.labelSelectRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.LabelNormal;
            this.labelSelectRange.Location = new System.Drawing.Point(18, 24);
            this.labelSelectRange.Name = "labelSelectRange";
            this.labelSelectRange.Size = new System.Drawing.Size(67, 15);
            this.labelSelectRange.TabIndex = 21;
            this.labelSelectRange.Text = "Select range:";
            // 
            // textBoxRange
            // 
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.AutoScroll = false;
            this.textBoxRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.DefaultErrorMode;
            this.textBoxRange.Location = new System.Drawing.Point(145, 20);
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShortcutsEnabled = true;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(217, 24);
            this.textBoxRange.TabIndex = 0;
            this.textBoxRange.Tag = "1";
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // labelOptions
            // 
            this.labelOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelOptions.LabelType = ObroVik.AddIns.AdxControls.LabelType.LabelNormal;
            this.labelOptions.Location = new System.Drawing.Point(18, 78);
            this.labelOptions.Name = "labelOptions";
            this.labelOptions.Size = new System.Drawing.Size(121, 19);
            this.labelOptions.TabIndex = 33;
            this.labelOptions.Text = "labelControl2";
            // 
            // radioOnlyValues
            // 
            this.radioOnlyValues.AutoSize = true;
            this.radioOnlyValues.Location = new System.Drawing.Point(145, 124);
            this.radioOnlyValues.Name = "radioOnlyValues";
            this.radioOnlyValues.Size = new System.Drawing.Size(111, 19);
            this.radioOnlyValues.TabIndex = 23;
            this.radioOnlyValues.Text = "Paste values only";
            this.radioOnlyValues.UseDefaultStyle = true;
            // 
            // radioMoveFormulaRefrences
            // 
            this.radioMoveFormulaRefrences.AutoSize = true;
            this.radioMoveFormulaRefrences.Location = new System.Drawing.Point(145, 76);
            this.radioMoveFormulaRefrences.Name = "radioMoveFormulaRefrences";
            this.radioMoveFormulaRefrences.Size = new System.Drawing.Size(133, 19);
            this.radioMoveFormulaRefrences.TabIndex = 21;
            this.radioMoveFormulaRefrences.Text = "Adjust cell references";
            this.radioMoveFormulaRefrences.UseDefaultStyle = true;
            // 
            // radioSaveFormulaRefrences
            // 
            this.radioSaveFormulaRefrences.AutoSize = true;
            this.radioSaveFormulaRefrences.Checked = true;
            this.radioSaveFormulaRefrences.Location = new System.Drawing.Point(145, 100);
            this.radioSaveFormulaRefrences.Name = "radioSaveFormulaRefrences";
            this.radioSaveFormulaRefrences.Size = new System.Drawing.Size(125, 19);
            this.radioSaveFormulaRefrences.TabIndex = 22;
            this.radioSaveFormulaRefrences.TabStop = true;
            this.radioSaveFormulaRefrences.Text = "Keep cell references";
            this.radioSaveFormulaRefrences.UseDefaultStyle = true;
            // 
            // checkBoxPreserveFormatting
            // 
            this.checkBoxPreserveFormatting.AutoSize = true;
            this.checkBoxPreserveFormatting.Location = new System.Drawing.Point(145, 154);
            this.checkBoxPreserveFormatting.Name = "checkBoxPreserveFormatting";
            this.checkBoxPreserveFormatting.Size = new System.Drawing.Size(125, 19);
            this.checkBoxPreserveFormatting.TabIndex = 24;
            this.checkBoxPreserveFormatting.Text = "Preserve formatting";
            this.checkBoxPreserveFormatting.UseDefaultStyle = true;
            this.checkBoxPreserveFormatting.CheckStateChanged += new System.EventHandler(this.onCheckBoxPreserveFormatting_CheckStateChanged);
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItem);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.onSelectRangeController_ItemAddressChange);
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
            this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
            this.selectRangeControllerItem.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = false;
            this.selectRangeControllerItem.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItem.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = true;
            this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItem.SelectOptions.OneCell = false;
            this.selectRangeControllerItem.SelectOptions.OneColumn = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = true;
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
            // FlipForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(380, 283);
            this.Controls.Add(this.mainTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FlipForm";
            this.ShowInTaskbar = true;
            this.Text = "Flip Vertical";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
            this.Shown += new EventHandler(this.on_Shown);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private Templates.OptionsTemplate mainTemplate;
        private Controllers.SelectRangeController selectRangeController;
        private AdxControls.TextBox textBoxRange;
        private IContainer components;
        /// <summary>
        /// Supplies the selected range for validation, COM range reads, selection and the flip
        /// parameters.
        /// </summary>
        private Controllers.SelectRangeControllerItem selectRangeControllerItem;
        private AdxControls.Panel panelMain;
        private AdxControls.Label labelSelectRange;
        private AdxControls.Label labelOptions;
        private AdxControls.RadioButton radioOnlyValues;
        private AdxControls.RadioButton radioMoveFormulaRefrences;
        private AdxControls.RadioButton radioSaveFormulaRefrences;
        private AdxControls.CheckBox checkBoxPreserveFormatting;
        private AdxControls.CheckBoxBackup checkBoxBackup;
        private AdxControls.LineSeparator lineSeparator;
        #endregion
    }
}
