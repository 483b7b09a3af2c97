/*
 * This class is the dialog for a substring-removal tool: the user picks a one-column source range,
 * a one-column substrings range, case sensitivity and optional delimiters to remove along with
 * each substring. The constructor builds the controls, localizes them and restores the last-used
 * options from the reg settings object. On OK, onButtonOK_Click writes the chosen delimiters into
 * the shared ExecutionContext, checks both ranges in validateRanges, saves the options and sets
 * DialogResult.OK. The caller then reads the ranges and the case flag through ICommonForm. Escape
 * and Cancel close the form, and closing with Cancel puts back the range that was selected at the
 * start.
 */
using AdxHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.AdxControls;
using Ixnenex.US.ThreadUtils;
using System.Runtime.InteropServices;



namespace ObroVik.SubstringOperations
{
    /// <summary>
    /// ComVisible(false) keeps this form from being exposed to COM clients, even though it lives in
    /// an add-in assembly that talks to Excel over COM interop.
    /// </summary>
    [ComVisible(false)]

    public class RemoveSubstringsForm : AdxHelper.FloatingForm, ICommonForm
    {
		/// <summary>
		/// The caller supplies this and keeps it; SetContextDelimeters fills its Delimiters and
		/// WithDelimeters fields on every OK click, so the caller reads them after the dialog
		/// returns.
		/// </summary>
		private ObroVik.SubstringOperations.ExecutionContext context;
		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
        private ObroVik.AddIns.AdxControls.Panel panelMain;
        private ObroVik.AddIns.AdxControls.Label labelSourceColumn;
        private ObroVik.AddIns.AdxControls.Label labelSubstringsRange;
        /// <summary>
        /// Designer wiring makes this the range editor for selectRangeControllerItemParamsRange.
        /// </summary>
        private ObroVik.AddIns.AdxControls.TextBox textBoxSecondRange;
        /// <summary>
        /// Designer wiring makes this the range editor for selectRangeControllerItemDataRange,
        /// which is also the item marked IsInitial.
        /// </summary>
        private ObroVik.AddIns.AdxControls.TextBox textBoxFirstRange;
        private ObroVik.AddIns.XL.SelectRangeDialog selectRangeDialog;
        private ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
        public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemDataRange;
        public ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemParamsRange;
        public ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
        private ObroVik.AddIns.AdxControls.ComboBox comboBoxCustomText;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxCustom;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxLineBreak;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSemicolon;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSpace;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxComma;
        public ObroVik.AddIns.AdxControls.CheckBox checkBoxRemoveWithDelimeters;

        /// <summary>
        /// Supplies the title shared by the form caption, both range-picking dialogs and several
        /// validation warnings.
        /// </summary>
        public static string GetToolName()
        {
            return Localization.strings.ProductNameShortRemoveSubstrings;
        }

        /// <summary>
        /// Holds the persisted option values; registryLoad reads them during construction, and
        /// registrySave writes them back only after validateRanges passes.
        /// </summary>
        adxRegistryRemoveSubstrings reg = new adxRegistryRemoveSubstrings();

        /// <summary>
        /// InitializeComponent must run first, because applyLanguage and registryLoad both touch
        /// the controls it creates.
        /// </summary>
        internal RemoveSubstringsForm(ObroVik.SubstringOperations.ExecutionContext context)
        {
            this.InitializeComponent();
            mainTemplate.BottomPanel.AdxHelpClick += new ObroVik.AddIns.AdxControls.BottomPanel.ClickEventHandler(onButtonHelp_Click);

            this.context = context;
            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            mainTemplate.ThreadInfoProperties.HelpFilenameAddin = Localization.strings.ProductHelpLinkRemove;
            this.EnableDock = false;
            this.Flat = false;

            applyLanguage();
            registryLoad();

            this.AcceptButton = this.mainTemplate.ButtonOK;
            this.CancelButton = this.mainTemplate.ButtonCancel;
            // With DialogResult.None on the OK button, pressing it or Enter does not close the
            // form by itself; onButtonOK_Click closes it only by setting DialogResult.OK after
            // validation.
            this.mainTemplate.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.None;
            if (this.AcceptButton != null)
            {
                this.AcceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
            }

            DPIUtils.DecreaseFontSize4XP(this);
        }
        private void onButtonHelp_Click(object sender, EventArgs e)
        {
            adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLinkRemove, adxExcelUtils.Application.HelpUrlOfficeVersion);
        }

        SelectRangeControllerItem ICommonForm.SelectRangeControllerItemDataRange { get => this.selectRangeControllerItemDataRange; }
        SelectRangeControllerItem ICommonForm.SelectRangeControllerItemParamsRange { get => this.selectRangeControllerItemParamsRange; }
        bool ICommonForm.CaseSensitive { get => this.checkBoxCaseSensitive.Checked; }
        /// <summary>
        /// This tool never offers a whole-word option, so the shared interface always gets false.
        /// </summary>
        bool ICommonForm.ReplaceWholeWordsOnly { get => false; }

        /// <summary>
        /// Layout is suspended while every control is rescaled, and the finally block resumes it
        /// even if ResetDPI throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();

                ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, false);

            }
            finally
            {
                this.ResumeLayout();
            }
        }

		/// <summary>
		/// Called before registryLoad, so the localized texts are in place before any saved values
		/// are applied.
		/// </summary>
		private void applyLanguage()
		{
            mainTemplate.TextOkButton = Localization.ui.rbButtonRemoveSubstringsOkButtonText;

			this.Text = GetToolName();

            this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogTitle = GetToolName();
            this.selectRangeControllerItemDataRange.SelectOptions.RangeDialogText = Localization.ui.laSelectSourceColumnRange;
            this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogTitle = GetToolName();
            this.selectRangeControllerItemParamsRange.SelectOptions.RangeDialogText = Localization.ui.laSelectSubstringsRange;
            this.selectRangeControllerItemParamsRange.ExpandRangeTooltip = Localization.ui.ClickToExpandCurrentColumn;

            this.labelSourceColumn.Text = Localization.ui.laSourceColumnRange;
            this.labelSubstringsRange.Text = Localization.ui.laSubstringsRange;


            this.checkBoxCaseSensitive.Text = Localization.ui.checkBoxCaseSensitive;
            this.checkBoxRemoveWithDelimeters.Text = Localization.ui.checkBoxRemoveWithDelimeters;
            this.checkBoxComma.Text = Localization.ui.checkBoxComma;
            this.checkBoxSpace.Text = Localization.ui.checkBoxSpace;
            this.checkBoxSemicolon.Text = Localization.ui.checkBoxSemicolon;
            this.checkBoxLineBreak.Text = Localization.ui.checkBoxLineBreak;
            this.checkBoxCustom.Text = Localization.ui.checkBoxCustom;

        }

        /// <summary>
        /// Escape closes the form but is still passed on to the base handler. Closing this way ends
        /// in Cancel, so RemoveSubstringsForm_FormClosed restores the start range.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Setting Checked to a value it already has raises no CheckedChanged event, so
        /// UpdateDelimetersEnable is called explicitly at the end to make the enabled states match
        /// the loaded values.
        /// </summary>
        private void registryLoad()
        {
            this.checkBoxRemoveWithDelimeters.Checked = reg.checkBoxRemoveWithDelimeters;
            this.checkBoxCaseSensitive.Checked = reg.checkBoxCaseSensitive;
            this.checkBoxSpace.Checked = reg.checkBoxSpace;
            this.checkBoxSemicolon.Checked = reg.checkBoxSemicolon;
            this.checkBoxLineBreak.Checked = reg.checkBoxLineBreak;
            this.checkBoxComma.Checked = reg.checkBoxComma;
            this.checkBoxCustom.Checked = reg.checkBoxCustom;
            this.comboBoxCustomText.Text = reg.comboBoxCustomText;
            // If no item list has been stored yet, the items loaded from the designer resources
            // are kept.
            if (reg.comboBoxCustomTextItems != null)
            {
                comboBoxCustomText.Items.Clear();
                comboBoxCustomText.Items.AddRange(reg.comboBoxCustomTextItems);
            }
            UpdateDelimetersEnable();
        }

        private void registrySave()
        {
            reg.checkBoxRemoveWithDelimeters = this.checkBoxRemoveWithDelimeters.Checked;
            reg.checkBoxCaseSensitive = this.checkBoxCaseSensitive.Checked;
            reg.checkBoxSpace = this.checkBoxSpace.Checked;
            reg.checkBoxSemicolon = this.checkBoxSemicolon.Checked;
            reg.checkBoxLineBreak = this.checkBoxLineBreak.Checked;
            reg.checkBoxComma = this.checkBoxComma.Checked;
            reg.checkBoxCustom = this.checkBoxCustom.Checked;
            reg.comboBoxCustomText = this.comboBoxCustomText.Text;
            // Saves the combobox history, which includes any custom text that onButtonOK_Click has
            // just added.
            reg.comboBoxCustomTextItems = adxUtils.ComboboxItemsToArray(comboBoxCustomText);
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing a warning and
        /// returning false. The order is: an empty selection in either item, an invalid data range,
        /// an invalid params range, overlapping ranges, and finally both ranges holding no values.
        /// </summary>
        private bool validateRanges()
        {
            if (this.selectRangeControllerItemDataRange.SelectedRange.IsEmpty())
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64,
                                     Localization.messages.msgPromptDialogSelectSourceFirstRange,
                                     Localization.strings.ProductNameShortExtractSubstrings);
                return false;
            }
            if (this.selectRangeControllerItemParamsRange.SelectedRange.IsEmpty())
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64,
                                     Localization.messages.msgPromptDialogSelectSourceParamsRange,
                                     Localization.strings.ProductNameShortExtractSubstrings);
                return false;
            }

            Range rgDataRange = null;
            Range rgParamsRange = null;

            try
            {
                rgDataRange = this.selectRangeControllerItemDataRange.GetDataRange();
                rgParamsRange = this.selectRangeControllerItemParamsRange.GetDataRange();

                if (SubstringOperationsModule.DataRangeIsNotValid(rgDataRange, GetToolName()))
                {
                    return false;
                }

                if (SubstringOperationsModule.ParamsRangeIsNotValid(rgParamsRange, GetToolName()))
                {
                    return false;
                }

                // Overlap is tested only when both ranges are on the same worksheet. For example,
                // A1:A10 and A5:A20 on one sheet are rejected, while the same addresses on two
                // different sheets pass.
                if (adxRangeUtils.IsInSameWorksheet(rgDataRange, rgParamsRange) && adxRangeUtils.IsIntersected(rgDataRange, rgParamsRange))
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, Localization.messages.msgCannotOverlap, GetToolName());
                    return false;
                }
            }
            catch (EAdxExcelAddinException exc)
            {
                AddinManager.Logger.AddException("validateRanges", exc);
                if (exc is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, exc.Message, Localization.strings.ProductNameShortExtractSubstrings);
                }
                else if (exc is EAdxExcelUtilsException && (exc as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShortExtractSubstrings);
                }
                else
                {
                    throw;
                }

                return false;
            }

            // Both ranges must be empty of values for this to fail; a blank source column paired
            // with a filled substrings range still passes.
            if (adxRangeUtils.IsEmptyValuesRange(rgDataRange) &&
                adxRangeUtils.IsEmptyValuesRange(rgParamsRange)
                )
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64,
                                    ObroVik.AddIns.Templates.Localization.messages.WarningRangeContainsNOData,
                                    Localization.strings.ProductNameShortExtractSubstrings);
                return false;

            }

            // The COM references from GetDataRange are released here on the path that reaches this
            // point.
            if (rgDataRange != null)
            {
                Marshal.ReleaseComObject(rgDataRange);
            }
            if (rgParamsRange != null)
            {
                Marshal.ReleaseComObject(rgParamsRange);
            }

            return true;
        }

        /// <summary>
        /// Moves focus to OK so Enter triggers it, then runs the thread-info check with every
        /// dialog suppressed.
        /// </summary>
        private void on_Shown(object sender, EventArgs e)
        {
            this.mainTemplate.ButtonOK.Focus();
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.DontShowAnyDialog, DisplayModeParameters.Instance, true);
        }

        void onButtonOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The custom text is added to the combobox history before registrySave runs, so
                // the new entry is persisted with the other items.
                if (this.checkBoxCustom.Checked && !string.IsNullOrEmpty(this.comboBoxCustomText.Text))
                {
                    adxUtils.AddValueToComboboxItems(this.comboBoxCustomText, this.comboBoxCustomText.Text);
                }
                // The context delimiters are written before validation, so they are already
                // updated by the time validateRanges runs, whatever its result.
                SetContextDelimeters();
                // Selects the source range and activates its workbook before the ranges are
                // validated.
                this.selectRangeControllerItemDataRange.SelectedRange.Select(false);
                this.selectRangeControllerItemDataRange.SelectedRange.ActivateWorkbook();
                if (!validateRanges())
                {
                    // Keeps the form open so the user can correct the ranges.
                    this.DialogResult = DialogResult.None;
                    return;
                }

                registrySave();

                this.DialogResult = DialogResult.OK;

            }
            catch (Exception err)
            {
                AddinManager.Logger.AddException(@"onButtonOK_Click", err);
                if (err is EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, err.Message, Localization.strings.ProductNameExtractSubstrings);
                }
                else if (err is EAdxExcelUtilsException && (err as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShortExtractSubstrings);
                }
                else
                {
                    Messages.ShowError(AddinImages.substring_tools_all_16_64, err.Message, Localization.strings.ProductNameShortExtractSubstrings);
                }
                adxUtils.WriteLine(@"@@@ " + Localization.strings.ProductNameExtractSubstrings + ": " + err.Message, null);
            }
        }

        void onButtonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void checkBoxRemoveWithDelimeters_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDelimetersEnable();
        }

        /// <summary>
        /// The five delimiter checkboxes follow the master checkbox. The combobox follows only
        /// checkBoxCustom, so it stays enabled when Custom is checked even if the master checkbox
        /// is cleared.
        /// </summary>
        private void UpdateDelimetersEnable()
        {
            this.checkBoxComma.Enabled = this.checkBoxRemoveWithDelimeters.Checked;
            this.checkBoxSpace.Enabled = this.checkBoxRemoveWithDelimeters.Checked;
            this.checkBoxSemicolon.Enabled = this.checkBoxRemoveWithDelimeters.Checked;
            this.checkBoxLineBreak.Enabled = this.checkBoxRemoveWithDelimeters.Checked;
            this.checkBoxCustom.Enabled = this.checkBoxRemoveWithDelimeters.Checked;
            this.comboBoxCustomText.Enabled = this.checkBoxCustom.Checked;
        }

        /// <summary>
        /// Builds the delimiter list from the ticked boxes in a fixed order. For example, with
        /// Comma and Space checked the result is ",", " " and char 160, in that order. With only
        /// Line break checked it is Environment.NewLine plus "\n", which on Windows gives "\r\n"
        /// and "\n". If the master box is checked but nothing is ticked, the result is an empty
        /// array and WithDelimeters is false.
        /// </summary>
        private void SetContextDelimeters()
        {
            if (this.checkBoxRemoveWithDelimeters.Checked)
            {
                List<string> delimitersList = new List<string>();
                if (this.checkBoxComma.Checked)
                {
                    delimitersList.Add(",");
                }
                if (this.checkBoxSpace.Checked)
                {
                    delimitersList.Add(" ");
                }
                // Space adds a second entry, so a single checkbox covers two separate characters.
                if (this.checkBoxSpace.Checked)
                {
                    delimitersList.Add(Convert.ToChar(160).ToString()); //non-breaking space
                }
                if (this.checkBoxSemicolon.Checked)
                {
                    delimitersList.Add(";");
                }
                if (this.checkBoxLineBreak.Checked)
                {
                    delimitersList.Add(Environment.NewLine);
                    delimitersList.Add(Convert.ToChar(10).ToString()); //line feed
                }
                
                if (this.checkBoxCustom.Checked)
                {
                    // An empty custom text adds nothing. Otherwise the combobox's Symbols list is
                    // appended after the built-in delimiters.
                    List<string> customDelimeters = string.IsNullOrEmpty(this.comboBoxCustomText.Text) ? null : this.comboBoxCustomText.Symbols;
                    if (customDelimeters != null)
                    {
                        delimitersList.AddRange(customDelimeters);
                    }
                }

                this.context.Delimiters = delimitersList.ToArray();
                this.context.WithDelimeters = this.checkBoxRemoveWithDelimeters.Checked && this.context.Delimiters.Length > 0;
            }
            else
            {
                // An empty array rather than null, so anything reading context.Delimiters can use
                // Length without a null check.
                var delimiters = new string[] { };
                this.context.Delimiters = delimiters;
                this.context.WithDelimeters = false;

            }
        }

        private void checkBoxCustom_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDelimetersEnable();
        }

        /// <summary>
        /// Both items get the same Utils.DoColumns(e, 1) treatment, in line with OneColumn being
        /// set for both items in InitializeComponent.
        /// </summary>
        private void selectRangeController_ItemAddressChanging(object sender, AddressChangingEventArgs e)
        {
            if (e.Item == selectRangeControllerItemDataRange)
                Utils.DoColumns(e, 1);
            if (e.Item == selectRangeControllerItemParamsRange)
                Utils.DoColumns(e, 1);
        }

        /// <summary>
        /// Any address change turns off AutoExpand for both items, so the designer's automatic
        /// expansion applies only until the first address change.
        /// </summary>
        private void selectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            this.selectRangeControllerItemDataRange.SelectOptions.AutoExpand = false;
            this.selectRangeControllerItemParamsRange.SelectOptions.AutoExpand = false;
        }

        /// <summary>
        /// Only a Cancel result restores the start range; an OK result leaves the selection made in
        /// onButtonOK_Click.
        /// </summary>
        private void RemoveSubstringsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult == DialogResult.Cancel)
                selectRangeController.RestoreStartRange();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the range controller and its two items, which were
            // created with this.components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the events: OK and Cancel come from mainTemplate, both
        /// delimiter master checkboxes raise CheckedChanged, the controller raises the address
        /// events, and the form raises Shown and FormClosed. Both range items are set to OneColumn
        /// with AutoExpand on; the data item is the initial one.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveSubstringsForm));
            this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.labelSourceColumn = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxSecondRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxFirstRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelSubstringsRange = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
            this.comboBoxCustomText = new ObroVik.AddIns.AdxControls.ComboBox();
            this.checkBoxComma = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxLineBreak = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxSemicolon = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxSpace = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxCustom = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxRemoveWithDelimeters = new ObroVik.AddIns.AdxControls.CheckBox();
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
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 234);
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
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.WhiteBackground1;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(380, 234);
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
            this.mainTemplate.Size = new System.Drawing.Size(380, 285);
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
            this.panelMain.Controls.Add(this.comboBoxCustomText);
            this.panelMain.Controls.Add(this.checkBoxComma);
            this.panelMain.Controls.Add(this.checkBoxLineBreak);
            this.panelMain.Controls.Add(this.checkBoxSemicolon);
            this.panelMain.Controls.Add(this.checkBoxSpace);
            this.panelMain.Controls.Add(this.checkBoxCustom);
            this.panelMain.Controls.Add(this.checkBoxRemoveWithDelimeters);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.WhiteBackground;
            this.panelMain.Size = new System.Drawing.Size(380, 234);
            this.panelMain.TabIndex = 0;
            // 
            // labelSourceColumn
            // 
            this.labelSourceColumn.AutoSize = true;
            this.labelSourceColumn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSourceColumn.LabelType = ObroVik.AddIns.AdxControls.LabelType.WhiteBackground;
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
            this.textBoxSecondRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.OnSaving;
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
            this.textBoxFirstRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.OnSaving;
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
            this.labelSubstringsRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.WhiteBackground;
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
            // comboBoxCustomText
            // 
            this.comboBoxCustomText.AllowOnlyNumbers = false;
            this.comboBoxCustomText.AllowPopupWhenTextChanged = true;
            this.comboBoxCustomText.AutoResetErrorMode = false;
            this.comboBoxCustomText.DescriptionWidthPercent = 65;
            this.comboBoxCustomText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.OnSaving;
            this.comboBoxCustomText.IsDropDown = false;
            this.comboBoxCustomText.IsSymbolsTyping = true;
            this.comboBoxCustomText.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxCustomText.Items")));
            this.comboBoxCustomText.Location = new System.Drawing.Point(211, 182);
            this.comboBoxCustomText.MaxLength = 255;
            this.comboBoxCustomText.MaxPopupItemsCount = 10;
            this.comboBoxCustomText.Name = "comboBoxCustomText";
            this.comboBoxCustomText.PasswordChar = '\0';
            this.comboBoxCustomText.Placeholder = null;
            this.comboBoxCustomText.SelectedIndex = -1;
            this.comboBoxCustomText.ShowDropButton = true;
            this.comboBoxCustomText.Size = new System.Drawing.Size(151, 24);
            this.comboBoxCustomText.TabIndex = 19;
            this.comboBoxCustomText.UseDefaultStyle = true;
            this.comboBoxCustomText.Value = "";
            // 
            // checkBoxComma
            // 
            this.checkBoxComma.AutoSize = true;
            this.checkBoxComma.Location = new System.Drawing.Point(46, 136);
            this.checkBoxComma.Name = "checkBoxComma";
            this.checkBoxComma.Size = new System.Drawing.Size(71, 19);
            this.checkBoxComma.TabIndex = 14;
            this.checkBoxComma.Text = "#Comma";
            this.checkBoxComma.UseDefaultStyle = true;
            // 
            // checkBoxLineBreak
            // 
            this.checkBoxLineBreak.AutoSize = true;
            this.checkBoxLineBreak.Location = new System.Drawing.Point(211, 136);
            this.checkBoxLineBreak.Name = "checkBoxLineBreak";
            this.checkBoxLineBreak.Size = new System.Drawing.Size(82, 19);
            this.checkBoxLineBreak.TabIndex = 17;
            this.checkBoxLineBreak.Text = "#Line break";
            this.checkBoxLineBreak.UseDefaultStyle = true;
            // 
            // checkBoxSemicolon
            // 
            this.checkBoxSemicolon.AutoSize = true;
            this.checkBoxSemicolon.Location = new System.Drawing.Point(46, 184);
            this.checkBoxSemicolon.Name = "checkBoxSemicolon";
            this.checkBoxSemicolon.Size = new System.Drawing.Size(84, 19);
            this.checkBoxSemicolon.TabIndex = 16;
            this.checkBoxSemicolon.Text = "#Semicolon";
            this.checkBoxSemicolon.UseDefaultStyle = true;
            // 
            // checkBoxSpace
            // 
            this.checkBoxSpace.AutoSize = true;
            this.checkBoxSpace.Location = new System.Drawing.Point(46, 160);
            this.checkBoxSpace.Name = "checkBoxSpace";
            this.checkBoxSpace.Size = new System.Drawing.Size(59, 19);
            this.checkBoxSpace.TabIndex = 15;
            this.checkBoxSpace.Text = "#Space";
            this.checkBoxSpace.UseDefaultStyle = true;
            // 
            // checkBoxCustom
            // 
            this.checkBoxCustom.AutoSize = true;
            this.checkBoxCustom.Location = new System.Drawing.Point(211, 160);
            this.checkBoxCustom.Name = "checkBoxCustom";
            this.checkBoxCustom.Size = new System.Drawing.Size(73, 19);
            this.checkBoxCustom.TabIndex = 18;
            this.checkBoxCustom.Text = "#Custom:";
            this.checkBoxCustom.UseDefaultStyle = true;
            this.checkBoxCustom.CheckedChanged += new System.EventHandler(this.checkBoxCustom_CheckedChanged);
            // 
            // checkBoxRemoveWithDelimeters
            // 
            this.checkBoxRemoveWithDelimeters.AutoSize = true;
            this.checkBoxRemoveWithDelimeters.Location = new System.Drawing.Point(17, 112);
            this.checkBoxRemoveWithDelimeters.Name = "checkBoxRemoveWithDelimeters";
            this.checkBoxRemoveWithDelimeters.Size = new System.Drawing.Size(158, 19);
            this.checkBoxRemoveWithDelimeters.TabIndex = 13;
            this.checkBoxRemoveWithDelimeters.Text = "#Remove with delimeters:";
            this.checkBoxRemoveWithDelimeters.UseDefaultStyle = true;
            this.checkBoxRemoveWithDelimeters.CheckedChanged += new System.EventHandler(this.checkBoxRemoveWithDelimeters_CheckedChanged);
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
            // RemoveSubstringsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(380, 285);
            this.Controls.Add(this.mainTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RemoveSubstringsForm";
            this.ShowInTaskbar = true;
            this.Text = "Substrings Operations";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RemoveSubstringsForm_FormClosed);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Forwards the interface call to the base ShowDialogEx unchanged.
        /// </summary>
        DialogResult ICommonForm.ShowDialogEx(IntPtr activeWindow, bool xlRangeSupport)
        {
            return base.ShowDialogEx(activeWindow, xlRangeSupport);
        }

        #endregion
    }
}
