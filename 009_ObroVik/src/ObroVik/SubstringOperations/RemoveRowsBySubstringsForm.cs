/*
 * Collects two one-column Excel ranges (a source column and a substrings range), a
 * case-sensitivity flag and backup settings, and hands them to the caller through the ICommonForm
 * members. The constructor builds the controls, applies localized text, then loads saved options
 * from the reg object and copies the backup choice into the shared ExecutionContext. When OK is
 * clicked, the data range is selected and its workbook activated, and validateRanges checks both
 * ranges. Only if they pass are the options saved and DialogResult set to OK. If the form closes
 * with Cancel, the selection controller restores the range that was selected at the start.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.SubstringOperations
{
    /// <summary>
    /// Marked ComVisible(false) so that this WinForms class is not exposed to COM clients of the
    /// add-in.
    /// </summary>
    [ComVisible(false)]
    public class RemoveRowsBySubstringsForm : AdxHelper.FloatingForm, ICommonForm
    {
        /// <summary>
        /// Shared with the code that created the form; registryLoad, registrySave and
        /// checkBoxBackup_SettingsChanged write the backup flag and action into it.
        /// </summary>
        private ExecutionContext context;
        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
        private ObroVik.AddIns.AdxControls.Panel panelMain;
        private ObroVik.AddIns.AdxControls.Label labelSourceColumn;
        private ObroVik.AddIns.AdxControls.Label labelSubstringsRange;
        private ObroVik.AddIns.AdxControls.TextBox textBoxSecondRange;
        private ObroVik.AddIns.AdxControls.TextBox textBoxFirstRange;
        private ObroVik.AddIns.XL.SelectRangeDialog selectRangeDialog;
        private ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
        /// <summary>
        /// Bound to textBoxFirstRange in InitializeComponent and returned by
        /// ICommonForm.SelectRangeControllerItemDataRange.
        /// </summary>
        public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemDataRange;
        /// <summary>
        /// Bound to textBoxSecondRange and returned by
        /// ICommonForm.SelectRangeControllerItemParamsRange.
        /// </summary>
        public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemParamsRange;
        public ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
        private ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;

        /// <summary>
        /// Gives the localized tool name, which is used as the form title, the range dialog titles
        /// and the caption of every warning box.
        /// </summary>
        public static string GetToolName()
        {
            return Localization.strings.ProductNameShortRemoveRowsBySubstrings;
        }

        /// <summary>
        /// Holds the persisted options; the form reads them in registryLoad and writes them back in
        /// registrySave, and only on a successful OK.
        /// </summary>
        adxRegistryRemoveRowsBySubstrings reg = new adxRegistryRemoveRowsBySubstrings();
        internal RemoveRowsBySubstringsForm(ExecutionContext context)
        {
            // Must run first, because every control field used below is created inside
            // InitializeComponent.
            this.InitializeComponent();
            mainTemplate.BottomPanel.AdxHelpClick += onButtonHelp_Click;
            // Workbook auto-backup is offered only when both the add-in-wide flag and the
            // AutoBackup setting are true.
            checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled &&
                                                      ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;
            // Must be assigned before registryLoad, which writes the backup values into context.
            this.context = context;
            this.mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            this.mainTemplate.ThreadInfoProperties.HelpFilenameAddin = Localization.strings.ProductHelpLinkRemoveRows;
            this.EnableDock = false;
            this.Flat = false;
            this.applyLanguage();
            this.registryLoad();
            this.AcceptButton = this.mainTemplate.ButtonOK;
            this.CancelButton = this.mainTemplate.ButtonCancel;
            // The "Do it!" button should always take precedence on form activation,
            // so the action controls do not preserve the "Enter" key
            this.mainTemplate.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.None;
            // AcceptButton was just set to ButtonOK, so both lines set the same button to None;
            // Enter therefore runs onButtonOK_Click without closing the form, and that handler
            // sets DialogResult itself.
            if (this.AcceptButton != null)
                this.AcceptButton.DialogResult = System.Windows.Forms.DialogResult.None;

            DPIUtils.DecreaseFontSize4XP(this);
        }

        void onButtonHelp_Click(object sender, EventArgs e)
        {
            adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLinkRemoveRows, adxExcelUtils.Application.HelpUrlOfficeVersion);
        }


        #region ICommonForm Members

        ObroVik.AddIns.Controllers.SelectRangeControllerItem ICommonForm.SelectRangeControllerItemDataRange
        {
            get { return this.selectRangeControllerItemDataRange; }
        }

        ObroVik.AddIns.Controllers.SelectRangeControllerItem ICommonForm.SelectRangeControllerItemParamsRange
        {
            get { return this.selectRangeControllerItemParamsRange; }
        }

        /// <summary>
        /// Read live from the checkbox each time the caller asks.
        /// </summary>
        bool ICommonForm.CaseSensitive { get { return this.checkBoxCaseSensitive.Checked;} }
        /// <summary>
        /// Always false, because this form offers no whole-word option.
        /// </summary>
        bool ICommonForm.ReplaceWholeWordsOnly { get { return false; } }


        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            // Layout stays suspended while ResetDPI rescales the controls, and the finally block
            // resumes it even if rescaling throws.
            try
            {
                this.SuspendLayout();

                this.ResetDPI(dpi, dpiFactor, true);
            }
            finally
            {
                this.ResumeLayout();
            }
        }


        #endregion

        #region AfterInitializeComponent
        private void applyLanguage()
        {
            this.mainTemplate.TextOkButton = global::ObroVik.SubstringOperations.Localization.ui.rbButtonRemoveRowsBySubstringsOkButtonText;
            this.Text = GetToolName();
            this.mainTemplate.TextOkButton = global::ObroVik.SubstringOperations.Localization.ui.rbButtonRemoveSubstringsOkButtonText;
            this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogTitle = GetToolName();
            this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogText = global::ObroVik.SubstringOperations.Localization.ui.laSelectSourceColumnRange;
            this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogTitle = GetToolName();
            this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogText = global::ObroVik.SubstringOperations.Localization.ui.laSelectSubstringsRange;
            this.selectRangeControllerItemParamsRange.ExpandRangeTooltip = global::ObroVik.SubstringOperations.Localization.ui.ClickToExpandCurrentColumn;
            this.labelSourceColumn.Text = global::ObroVik.SubstringOperations.Localization.ui.laSourceColumnRange;
            this.labelSubstringsRange.Text = global::ObroVik.SubstringOperations.Localization.ui.laSubstringsRange;

            checkBoxCaseSensitive.Text = global::ObroVik.SubstringOperations.Localization.ui.checkBoxCaseSensitive;
        }

        /// <summary>
        /// Esc closes the form, but the key is still passed to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Close the form by Esc
            if (keyData == Keys.Escape)
            {
                Close();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Copies the stored options into the controls and the backup choice into context, so the
        /// caller sees the saved backup settings even if OK is never pressed.
        /// </summary>
        private void registryLoad()
        {
            this.checkBoxCaseSensitive.Checked = reg.checkBoxCaseSensitive;
            this.checkBoxBackup.Checked = reg.BackupChecked;
            this.checkBoxBackup.Action = reg.BackupAction;
            this.context.BackupChecked = reg.BackupChecked;
            this.context.BackupAction = reg.BackupAction;
        }

        /// <summary>
        /// Mirror of registryLoad: control states go into reg, then reg's backup values go into
        /// context.
        /// </summary>
        private void registrySave()
        {
            reg.checkBoxCaseSensitive = this.checkBoxCaseSensitive.Checked;
            reg.BackupChecked = this.checkBoxBackup.Checked;
            reg.BackupAction = this.checkBoxBackup.Action;
            this.context.BackupChecked = reg.BackupChecked;
            this.context.BackupAction = reg.BackupAction;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure. Each failure returns false,
        /// and most of them show a warning first. The order is: both selections non-empty, both
        /// addresses resolve to ranges, the module checks on each range, no overlap, and not both
        /// ranges empty of values.
        /// </summary>
        private bool validateRanges()
        {
            if (this.selectRangeControllerItemDataRange.SelectedRange.IsEmpty())
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64, Localization.messages.msgPromptDialogSelectSourceFirstRange, GetToolName());
                return false;
            }
            if (this.selectRangeControllerItemParamsRange.SelectedRange.IsEmpty())
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64, Localization.messages.msgPromptDialogSelectSourceParamsRange, GetToolName());
                return false;
            }
            Range dataRange = null;
            Range paramsRange = null;
            try
            {
                dataRange = this.selectRangeControllerItemDataRange.GetDataRange();
                paramsRange = this.selectRangeControllerItemParamsRange.GetDataRange();

              
                if (SubstringOperationsModule.DataRangeIsNotValid(dataRange, GetToolName()))
                {
                    return false;
                }
                if (SubstringOperationsModule.ParamsRangeIsNotValid(paramsRange, GetToolName()))
                {
                    return false;
                }
                // Overlap is tested only when both ranges are on the same worksheet; ranges on
                // different sheets are accepted.
                if (adxRangeUtils.IsInSameWorksheet(dataRange, paramsRange) && adxRangeUtils.IsIntersected(dataRange, paramsRange))
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, Localization.messages.msgCannotOverlap, GetToolName());
                    return false;
                }
            }
            catch (EAdxExcelAddinException ex)
            {
                AddinManager.Logger.AddException("validateRanges", ex);
                if (ex is EAdxExcelAddinWarning)
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ex.Message, GetToolName());
                else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, GetToolName());
                else
                    throw;
                return false;

            }
            // Fails only when both ranges hold no values; for example, a filled source column with
            // an empty substrings column passes.
            if (adxRangeUtils.IsEmptyValuesRange(dataRange) && adxRangeUtils.IsEmptyValuesRange(paramsRange))
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningRangeContainsNOData, GetToolName());
                return false;
            }

            // Releases the COM references obtained from GetDataRange before reporting success.
            if (dataRange != null)
                Marshal.ReleaseComObject(dataRange);
            if (paramsRange != null)
                Marshal.ReleaseComObject(paramsRange);

            return true;
        }

        private void on_Shown(object sender, EventArgs e)
        {
            // Focusing OK first lets Enter trigger the action as soon as the form appears.
            this.mainTemplate.ButtonOK.Focus();

            new AdxThreadInfoCheck(true).Execute(ObroVik.SubstringOperations.Consts.GetThreadInfoProperties(),
                 AdxThreadInfoCheck.DialogueMode.TryAndCancelIfError, DisplayModeParameters.Instance, true);
        }

        #endregion

        private void onButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The data range is selected and its workbook activated before validation, so the
                // checks run against that workbook.
                this.selectRangeControllerItemDataRange.SelectedRange.Select(false);
                this.selectRangeControllerItemDataRange.SelectedRange.ActivateWorkbook();

                if (!validateRanges())
                {
                    // None keeps the form open so the user can correct the ranges.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }

                // Options are saved only after validation succeeds, so a rejected attempt leaves
                // the stored settings unchanged.
                registrySave();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("onButtonOK_Click", ex);
                if (ex is EAdxExcelAddinWarning)
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ex.Message, GetToolName());
                else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, GetToolName());
                else
                    Messages.ShowError(AddinImages.substring_tools_all_16_64, ex.Message, GetToolName());
                adxUtils.WriteLine("@@@ " + Localization.strings.ProductNameExtractSubstrings + ": " + ex.Message);
            }
        }

        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void checkBoxRemoveWithDelimeters_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Copies the values currently held in reg, not the checkbox state, into context; reg
        /// itself takes the checkbox state only in registrySave.
        /// </summary>
        private void checkBoxBackup_SettingsChanged(object sender, EventArgs e)
        {
            context.BackupChecked = reg.BackupChecked;
            context.BackupAction = reg.BackupAction;
        }

        /// <summary>
        /// Both items pass through Utils.DoColumns with 1, in line with the OneColumn option that
        /// InitializeComponent sets on each item.
        /// </summary>
        private void selectRangeController_ItemAddressChanging(object sender, ObroVik.AddIns.Controllers.AddressChangingEventArgs e)
        {
            if (e.Item == this.selectRangeControllerItemDataRange)
            {
                Utils.DoColumns(e, 1);
            }
            if (e.Item == this.selectRangeControllerItemParamsRange)
            {
                Utils.DoColumns(e, 1);
            }
        }

        /// <summary>
        /// After any address change, auto-expansion is switched off for both items. AutoExpand, set
        /// true in InitializeComponent, therefore applies only until the first change.
        /// </summary>
        private void selectRangeController_ItemAddressChanged(object sender, ObroVik.AddIns.Controllers.AddressChangedEventArgs e)
        {
            this.selectRangeControllerItemDataRange.SelectOptions.AutoExpand = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.AutoExpand = false;
        }

       
        /// <summary>
        /// Only a Cancel result restores the starting range; after OK the selection made by
        /// onButtonOK_Click stays in place.
        /// </summary>
        private void RemoveRowsBySubstringsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                this.selectRangeController.RestoreStartRange();
        }

        protected override void Dispose(bool disposing)
        {
            // The selection controller and both controller items were created with components, so
            // disposing it disposes them too.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree and wires the events: OK and Cancel clicks, backup settings
        /// changes, controller address changes, FormClosed and Shown. It also binds each controller
        /// item to its text box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveRowsBySubstringsForm));
            this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.labelSourceColumn = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxSecondRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxFirstRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelSubstringsRange = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.selectRangeDialog = new ObroVik.AddIns.XL.SelectRangeDialog();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
            this.selectRangeControllerItemDataRange = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.selectRangeControllerItemParamsRange = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.mainTemplate.InnerPanel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTemplate
            // 
            this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // 
            // mainTemplate.BottomPanel
            // 
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 165);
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
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Background;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(380, 165);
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
            this.mainTemplate.Size = new System.Drawing.Size(380, 216);
            this.mainTemplate.TabIndex = 4;
            this.mainTemplate.TextOkButton = "DoIt";
            this.mainTemplate.ThreadInfoProperties = null;
            this.mainTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonOK_Click);
            this.mainTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonCancel_Click);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.Transparent;
            this.panelMain.Controls.Add(this.labelSourceColumn);
            this.panelMain.Controls.Add(this.textBoxSecondRange);
            this.panelMain.Controls.Add(this.textBoxFirstRange);
            this.panelMain.Controls.Add(this.labelSubstringsRange);
            this.panelMain.Controls.Add(this.checkBoxCaseSensitive);
            this.panelMain.Controls.Add(this.checkBoxBackup);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.Regular;
            this.panelMain.Size = new System.Drawing.Size(380, 165);
            this.panelMain.TabIndex = 0;
            // 
            // labelSourceColumn
            // 
            this.labelSourceColumn.AutoSize = true;
            this.labelSourceColumn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSourceColumn.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSourceColumn.Location = new System.Drawing.Point(18, 16);
            this.labelSourceColumn.Name = "labelSourceColumn";
            this.labelSourceColumn.Size = new System.Drawing.Size(90, 15);
            this.labelSourceColumn.TabIndex = 21;
            this.labelSourceColumn.Text = "#Source column:";
            // 
            // textBoxSecondRange
            // 
            this.textBoxSecondRange.AllowOnlyNumbers = false;
            this.textBoxSecondRange.AutoResetErrorMode = true;
            this.textBoxSecondRange.AutoScroll = false;
            this.textBoxSecondRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxSecondRange.Location = new System.Drawing.Point(133, 48);
            this.textBoxSecondRange.MaxLength = 32767;
            this.textBoxSecondRange.Multiline = false;
            this.textBoxSecondRange.Name = "textBoxSecondRange";
            this.textBoxSecondRange.NullValue = null;
            this.textBoxSecondRange.PasswordChar = '\0';
            this.textBoxSecondRange.Placeholder = null;
            this.textBoxSecondRange.ReadOnly = false;
            this.textBoxSecondRange.ShortcutsEnabled = true;
            this.textBoxSecondRange.ShowButtonsOnlyFocused = false;
            this.textBoxSecondRange.Size = new System.Drawing.Size(229, 24);
            this.textBoxSecondRange.TabIndex = 11;
            this.textBoxSecondRange.Tag = "2";
            this.textBoxSecondRange.UseDefaultStyle = true;
            // 
            // textBoxFirstRange
            // 
            this.textBoxFirstRange.AllowOnlyNumbers = false;
            this.textBoxFirstRange.AutoResetErrorMode = true;
            this.textBoxFirstRange.AutoScroll = false;
            this.textBoxFirstRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxFirstRange.Location = new System.Drawing.Point(133, 12);
            this.textBoxFirstRange.MaxLength = 32767;
            this.textBoxFirstRange.Multiline = false;
            this.textBoxFirstRange.Name = "textBoxFirstRange";
            this.textBoxFirstRange.NullValue = null;
            this.textBoxFirstRange.PasswordChar = '\0';
            this.textBoxFirstRange.Placeholder = null;
            this.textBoxFirstRange.ReadOnly = false;
            this.textBoxFirstRange.ShortcutsEnabled = true;
            this.textBoxFirstRange.ShowButtonsOnlyFocused = false;
            this.textBoxFirstRange.Size = new System.Drawing.Size(229, 24);
            this.textBoxFirstRange.TabIndex = 10;
            this.textBoxFirstRange.Tag = "1";
            this.textBoxFirstRange.UseDefaultStyle = true;
            // 
            // labelSubstringsRange
            // 
            this.labelSubstringsRange.AutoSize = true;
            this.labelSubstringsRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSubstringsRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSubstringsRange.Location = new System.Drawing.Point(18, 52);
            this.labelSubstringsRange.Name = "labelSubstringsRange";
            this.labelSubstringsRange.Size = new System.Drawing.Size(98, 15);
            this.labelSubstringsRange.TabIndex = 22;
            this.labelSubstringsRange.Text = "#Substrings range:";
            // 
            // checkBoxCaseSensitive
            // 
            this.checkBoxCaseSensitive.AutoSize = true;
            this.checkBoxCaseSensitive.Location = new System.Drawing.Point(17, 88);
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(103, 19);
            this.checkBoxCaseSensitive.TabIndex = 12;
            this.checkBoxCaseSensitive.Text = "#Case-sensitive";
            this.checkBoxCaseSensitive.UseDefaultStyle = true;
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.Created;
            this.checkBoxBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(17, 141);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
            this.checkBoxBackup.TabIndex = 13;
            this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
            this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.checkBoxBackup_SettingsChanged);
            // 
            // selectRangeDialog
            // 
            this.selectRangeDialog.AutoExpandRange = true;
            this.selectRangeDialog.ExcludeBoundingBlankCells = true;
            this.selectRangeDialog.ExcludeFilteredHeader = false;
            this.selectRangeDialog.ExcludeHeaderRow = true;
            this.selectRangeDialog.HideActiveForm = true;
            this.selectRangeDialog.IncludeListObjectHeaderRow = true;
            this.selectRangeDialog.Prompt = "Select a table with the header row";
            this.selectRangeDialog.Title = "";
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
            this.selectRangeController.Items.Add(this.selectRangeControllerItemDataRange);
            this.selectRangeController.Items.Add(this.selectRangeControllerItemParamsRange);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanging += new ObroVik.AddIns.Controllers.AddressChangingEventHandler(this.selectRangeController_ItemAddressChanging);
            this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.selectRangeController_ItemAddressChanged);
            // 
            // selectRangeControllerItemDataRange
            // 
            this.selectRangeControllerItemDataRange.AddressOptions.Absolute = false;
            this.selectRangeControllerItemDataRange.AddressOptions.External = false;
            this.selectRangeControllerItemDataRange.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemDataRange.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemDataRange.ExternalAddressOptions.External = true;
            this.selectRangeControllerItemDataRange.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemDataRange.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemDataRange.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItemDataRange.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemDataRange.IsInitial = true;
            this.selectRangeControllerItemDataRange.RangeEditor = this.textBoxFirstRange;
            this.selectRangeControllerItemDataRange.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemDataRange.SelectOptions.AutoDetectHeader = false;
            this.selectRangeControllerItemDataRange.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItemDataRange.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemDataRange.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItemDataRange.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemDataRange.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItemDataRange.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemDataRange.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemDataRange.SelectOptions.OneCell = false;
            this.selectRangeControllerItemDataRange.SelectOptions.OneColumn = true;
            this.selectRangeControllerItemDataRange.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemDataRange.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemDataRange.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItemDataRange.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemDataRange.SelectRangeOnFocus = true;
            this.selectRangeControllerItemDataRange.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemDataRange.ShowExpandRangeButton = true;
            this.selectRangeControllerItemDataRange.ShowSelectRangeButton = true;
            this.selectRangeControllerItemDataRange.ValidateOnTextChanged = true;
            this.selectRangeControllerItemDataRange.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemDataRange.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemDataRange.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemDataRange.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemDataRange.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemDataRange.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemDataRange.ValidateOptions.MaxIntegerValue = 2147483647;
            this.selectRangeControllerItemDataRange.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // selectRangeControllerItemParamsRange
            // 
            this.selectRangeControllerItemParamsRange.AddressOptions.Absolute = false;
            this.selectRangeControllerItemParamsRange.AddressOptions.External = false;
            this.selectRangeControllerItemParamsRange.AddressOptions.ShowBookName = true;
            this.selectRangeControllerItemParamsRange.ExternalAddressOptions.Absolute = false;
            this.selectRangeControllerItemParamsRange.ExternalAddressOptions.External = true;
            this.selectRangeControllerItemParamsRange.ExternalAddressOptions.ShowBookName = true;
            this.selectRangeControllerItemParamsRange.ExternalSheetAddressOptions.Absolute = false;
            this.selectRangeControllerItemParamsRange.ExternalSheetAddressOptions.External = true;
            this.selectRangeControllerItemParamsRange.ExternalSheetAddressOptions.ShowBookName = false;
            this.selectRangeControllerItemParamsRange.IsInitial = false;
            this.selectRangeControllerItemParamsRange.RangeEditor = this.textBoxSecondRange;
            this.selectRangeControllerItemParamsRange.SelectOptions.AllowMultiareas = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.AutoDetectHeader = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.AutoExpand = true;
            this.selectRangeControllerItemParamsRange.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItemParamsRange.SelectOptions.CropAfterSelect = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.CropUsedDataRange = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.NullNotIntersectedUsedRange = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.OneCell = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.OneColumn = true;
            this.selectRangeControllerItemParamsRange.SelectOptions.OnlyCurrentSheet = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.OnlyCurrentWorkbook = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogText = null;
            this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogTitle = null;
            this.selectRangeControllerItemParamsRange.SelectOptions.SelectionChangeEventEnabled = false;
            this.selectRangeControllerItemParamsRange.SelectRangeIfDialogCancelled = true;
            this.selectRangeControllerItemParamsRange.SelectRangeOnFocus = true;
            this.selectRangeControllerItemParamsRange.ShowButtonsOnlyFocused = false;
            this.selectRangeControllerItemParamsRange.ShowExpandRangeButton = true;
            this.selectRangeControllerItemParamsRange.ShowSelectRangeButton = true;
            this.selectRangeControllerItemParamsRange.ValidateOnTextChanged = true;
            this.selectRangeControllerItemParamsRange.ValidateOptions.AllowDates = false;
            this.selectRangeControllerItemParamsRange.ValidateOptions.AllowedFunctions = new string[0];
            this.selectRangeControllerItemParamsRange.ValidateOptions.AllowFunctions = false;
            this.selectRangeControllerItemParamsRange.ValidateOptions.AllowIntegers = false;
            this.selectRangeControllerItemParamsRange.ValidateOptions.Enabled = true;
            this.selectRangeControllerItemParamsRange.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.selectRangeControllerItemParamsRange.ValidateOptions.MaxIntegerValue = 2147483647;
            this.selectRangeControllerItemParamsRange.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // RemoveRowsBySubstringsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(380, 216);
            this.Controls.Add(this.mainTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RemoveRowsBySubstringsForm";
            this.ShowInTaskbar = true;
            this.Text = "Substrings Operations";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RemoveRowsBySubstringsForm_FormClosed);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);

        }



        /// <summary>
        /// Explicit interface implementation that lets callers holding only ICommonForm open the
        /// form through the base ShowDialogEx.
        /// </summary>
        System.Windows.Forms.DialogResult ICommonForm.ShowDialogEx(IntPtr activeWindow, bool xlRangeSupport)
        {
            return base.ShowDialogEx(activeWindow, xlRangeSupport);
        }
    }
}
