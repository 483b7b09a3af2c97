/*
 * Provides an Excel task-pane tab that removes custom characters, a chosen character set, or a
 * substring from cells in the selected range. The constructor restores the stored options through
 * LoadSettings, with loadSettingsInProgress blocking the SaveSettings calls that control change
 * events would otherwise make. After that, every change handler saves the options and calls
 * UpdateControls, which enables the combo box of the checked mode and the Remove button. Clicking
 * Remove runs processData, which checks the range and can back up the sheet. It then builds a
 * RemoveCharactersOperation from the controls and runs it under a progress dialog, restores
 * Excel's settings, and reports how many cells changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using static ObroVik.AddIns.Common.AutoBackup;
using ObroVik.AddIns.xlDataManager.Localization;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlDataManager;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;
using Microsoft.Office.Interop.Excel;
using static ObroVik.AddIns.XL.LaunchConditions;
using global::AddIns.Templates.IdleDetection;
using global::AddIns.Templates.Statistic;

namespace ObroVik.AddIns.xlDataManager
{
    [ComVisible(false)]
    public class RemoveCharactersAndSubstrings : TabPanel
    {
        /// <summary>
        /// Holds the user's case-sensitive choice while the check box is disabled and forced
        /// unchecked in character-set mode. It is written back when a custom-characters or
        /// substring mode is chosen again, and SaveSettings stores it in place of the disabled
        /// box's state.
        /// </summary>
        private bool oldCheckBoxCaseSensitiveChecked;
        /// <summary>
        /// True while the constructor fills the controls. Setting Checked or Text fires
        /// onCheckBox_CheckedChanged, which would otherwise call SaveSettings and overwrite the
        /// stored options with half-loaded values.
        /// </summary>
        private bool loadSettingsInProgress;

        /// <summary>
        /// Passed into each RemoveCharactersOperation that getOperation creates.
        /// </summary>
        private static bool Is1904DateSystem;

        private System.ComponentModel.IContainer components = null;
        private AdxControls.ComboBox comboBoxSubstring;
        private AdxControls.RadioButton radioSubstring;
        private AdxControls.RadioButton radioSets;
        private AdxControls.ComboBox comboBoxSets;
        private AdxControls.ComboBox comboBoxCustomCharacters;
        private AdxControls.RadioButton radioCustomCharacters;
        private AdxControls.CheckBoxBackup checkBoxBackup;
        private AdxControls.Button buttonRemove;
        private AdxControls.CheckBox checkBoxCaseSensitive;
        private AdxControls.CheckBox checkBoxDisplayedText;

        internal override string HelpTopic => Localization.strings.RemoveCharactersHelpTopic;
        internal override Icon TabIcon => new Icon(AddinImages.remove_characters_or_substrings_all_16_112, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));

        public RemoveCharactersAndSubstrings(DataManagerControl template)
            : base(template, ProcessAction.RemoveCharactersAndSubstrings)
        {
            // Set before InitializeComponent because wiring up the designer controls and
            // LoadSettings both raise change events.
            loadSettingsInProgress = true;
            try
            {
                this.InitializeComponent();
                // The workbook auto-backup option is offered only when the add-in allows
                // auto-backup and the auto-backup setting is enabled.
                this.checkBoxBackup.EnableWorkbookAutoBackup =
                    AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;
                applyLanguage();
                DPIUtils.RelocateDPIManually(this, true);
                this.LoadSettings(owner.RegOptions);

            }
            finally
            {
                // In a finally block so that saving is switched back on even if loading throws.
                loadSettingsInProgress = false;
            }
            // Keeps the backup check box in step when the auto-backup settings change while this
            // tab exists.
            AutoBackup.OnAutoBackupSettingsChanged += new AutoBackupSettingsChanged(OnAutoBackupSettingsChanged);
        }

        /// <summary>
        /// Refreshes the backup check box from the current auto-backup state and reapplies the
        /// backup action stored in the registry options.
        /// </summary>
        void OnAutoBackupSettingsChanged()
        {
            this.checkBoxBackup.EnableWorkbookAutoBackup = AutoBackup.Enabled;
            this.checkBoxBackup.Action = owner.RegOptions.RemoveCharactersBackupAction;
        }
        internal override Size DpiDefaultSize =>
            new Size(DPIUtils.GetDPISize(DPI, 338), DPIUtils.GetDPISize(DPI, 180));

        /// <summary>
        /// Replaces the designer's English texts with localized strings. getOperation and
        /// SaveSettings compare the sets combo text against these same localized strings, so the
        /// text shown decides which set is used.
        /// </summary>
        void applyLanguage()
        {
            checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;

            checkBoxCaseSensitive.Text = ui.chbCaseSensitive;
            buttonRemove.Text = ui.btnRunRemove;

            radioCustomCharacters.Text = ui.chRemoveCustomCharacters;
            // Defaults the sets selection to all letters; LoadSettings later replaces it with the
            // stored choice.
            comboBoxSets.Value = ui.cbSetsAllLetters;

            comboBoxSets.Items.Clear();
            comboBoxSets.Items.AddRange(new object[]
            {
                ui.cbSetsNonPrinting,
                ui.cbSetsAllLetters,
                ui.cbSetsAllDigits,
                ui.cbSetsSymbols,
                ui.cbSetsPunctuation,
            });

            radioSets.Text = ui.rSets;
            radioSubstring.Text = ui.rSubstring;

            checkBoxDisplayedText.Text = ui.chbDisplayText;
        }

        /// <summary>
        /// Stretches each combo box so its right edge ends controlRightIndent short of the owner's
        /// content width, using width = ContentWidth - X - indent. For example, a box at X 186 with
        /// ContentWidth 338 and an indent of 10 becomes 142 pixels wide.
        /// </summary>
        internal override void ChangeSizes()
        {
            try
            {
                // Layout is suspended while the three sizes change, and the finally block resumes
                // it even if the owner update throws.
                SuspendLayout();

                var controlRightIndent = DPIUtils.GetDefaultPanelRightIndent(DPI);

                comboBoxCustomCharacters.Size =
                    new Size(owner.ContentWidth - comboBoxCustomCharacters.Location.X - controlRightIndent,
                        comboBoxCustomCharacters.Height);

                comboBoxSets.Size =
                    new Size(owner.ContentWidth - comboBoxSets.Location.X - controlRightIndent,
                        comboBoxSets.Height);

                comboBoxSubstring.Size =
                    new Size(owner.ContentWidth - comboBoxSubstring.Location.X - controlRightIndent,
                        comboBoxSubstring.Height);

                if (owner != null)
                {
                    owner.UpdateAutoScrollSize();
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Focuses the Remove button when it is usable. If it is disabled, the usual cause is empty
        /// text in the active free-text mode, so focus goes to that mode's box instead.
        /// </summary>
        internal override void ShownFocus()
        {
            if (buttonRemove.Enabled)
            {
                buttonRemove.Focus();
                return;
            }

            if (radioCustomCharacters.Checked)
            {
                comboBoxCustomCharacters.Focus();
            }

            if (radioSubstring.Checked)
            {
                comboBoxSubstring.Focus();
            }
        }

        /// <summary>
        /// Without an activated version and with no trial days left, the button is disabled and
        /// UpdateControls is skipped, because UpdateControls would enable it again.
        /// </summary>
        internal override void ValidatePane(AdxThreadInfo thr)
        {
            if (!thr.ActivatedVersion && thr.TrialDays <= 0)
            {
                buttonRemove.Enabled = false;
                return;
            }
            UpdateControls(1);

        }

        /// <summary>
        /// Enables only the combo box of the checked radio. The Remove button stays enabled unless
        /// the custom-characters or substring mode is active with empty text, so sets mode always
        /// leaves it enabled. The case-sensitive box is then adjusted for the mode.
        /// </summary>
        internal override void UpdateControls(int value)
        {
            comboBoxCustomCharacters.Enabled = radioCustomCharacters.Checked;
            comboBoxSets.Enabled = radioSets.Checked;
            comboBoxSubstring.Enabled = radioSubstring.Checked;

            buttonRemove.Enabled = true;
            if (radioCustomCharacters.Checked && string.IsNullOrEmpty(this.comboBoxCustomCharacters.Text))
            {
                buttonRemove.Enabled = false;
            }
            else if (radioSubstring.Checked && string.IsNullOrEmpty(this.comboBoxSubstring.Text))
            {
                buttonRemove.Enabled = false;
            }

            SetCheckboxCaseSensitive();
        }

        /// <summary>
        /// In sets mode, disables and clears the case-sensitive box. The prior state is saved only
        /// on the transition from enabled, so repeated calls cannot overwrite the saved choice with
        /// the forced false. In the other modes, the box is re-enabled and the saved choice is
        /// restored.
        /// </summary>
        void SetCheckboxCaseSensitive()
        {
            if (!(radioCustomCharacters.Checked || radioSubstring.Checked))
            {
                if (checkBoxCaseSensitive.Enabled)
                {
                    checkBoxCaseSensitive.Enabled = false;
                    // Enabled is already false at this point, so the CheckedChanged handler
                    // ignores the forced uncheck that follows and the remembered value survives.
                    oldCheckBoxCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
                    checkBoxCaseSensitive.Checked = false;
                }
            }
            else
            {
                checkBoxCaseSensitive.Enabled = true;
                checkBoxCaseSensitive.Checked = oldCheckBoxCaseSensitiveChecked;
            }
        }

        /// <summary>
        /// Registers the Remove button and the backup check box with the owner as the action row,
        /// with the check box placed to the button's left. Sizes are recalculated first so the row
        /// is laid out against current widths.
        /// </summary>
        internal override void SetActionButton()
        {
            if (owner == null)
                return;

            ChangeSizes();

            owner.ActionButton = buttonRemove;
            owner.ActionButtonParent = this;
            owner.ControlBeforeActionButtonOnLeft = true;
            owner.ControlBeforeActionButton = checkBoxBackup;

            buttonRemove.Focus();
        }

        /// <summary>
        /// Returns true when the run should stop. The formula prompt appears only when a data range
        /// exists and the registry flag asks for it; an OkCancel answer of Cancel aborts.
        /// </summary>
        private bool CheckRangeHasFormulaCells(SelectRangeControllerItem item, string messageTitle, Icon messageIcon)
        {
            if ((dataManager.dataRange != null) &&
                AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasRemoveCharacters)
            {
                bool dontDisplayMessage = false;

                var checkResult = LaunchConditions.Check(
                    messageIcon,
                    messageTitle,
                    new[] { lcKind.RemoveFormulaErrors },
                    dataManager.dataRange,
                    LaunchConditions.MessageType.OkCancel,
                    ref dontDisplayMessage);

                // Ticking "don't display" in the prompt turns the flag off, so later runs skip the
                // question.
                AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasRemoveCharacters = !dontDisplayMessage;

                if (checkResult == CheckResult.Cancel)
                    return true;
            }

            return false;
        }

        void processData()
        {
            RemoveCharactersOperation operation = null;

            // Without a data manager the run is refused before any settings are saved or Excel
            // state is touched.
            if (dataManager == null)
            {
                Messages.ShowWarning(TabIcon, Templates.Localization.messages.IsRunAutomation, ui.RemoveCharactersTabName);
                return;
            }

            // Adds the entered text to the combo's history before SaveSettings, so the new entry
            // is stored with the item list.
            if (radioCustomCharacters.Checked && !string.IsNullOrEmpty(comboBoxCustomCharacters.Text))
            {
                Common.AddValueToComboboxItems(comboBoxCustomCharacters, comboBoxCustomCharacters.Text);
            }

            if (radioSubstring.Checked && !string.IsNullOrEmpty(comboBoxSubstring.Text))
            {
                Common.AddValueToComboboxItems(comboBoxSubstring, comboBoxSubstring.Text);
            }
            
            SaveSettings(owner.RegOptions);

            try
            {
                // Range selection is locked for the whole run; the outer finally unlocks it on
                // every exit path, including early returns.
                owner.selectRangeController.Enabled = false;

                // An early return here still reaches the finally block, which releases the data
                // manager.
                if (!dataManager.CheckConditionBeforeRun(owner.selectRangeControllerItem, ui.RemoveCharactersTabName, TabIcon, true, true, true, true))
                { return; }

                // Displayed-text mode uses its own start check. The formula prompt applies only
                // when cell values are processed.
                if (checkBoxDisplayedText.Checked)
                {
                    if (PersistXmlRequirements.IsStartForbidden(owner.selectRangeControllerItem.SelectedRange.GetRange(), ui.RemoveCharactersTabName, TabIcon))
                    {
                        return;
                    }
                }
                else if (CheckRangeHasFormulaCells(owner.selectRangeControllerItem, TabName, TabIcon))
                {
                    return;
                }

                operation = getOperation();

                // Excel's current settings are captured so the inner finally restores exactly what
                // the user had.
                bool ScreenUpdating = owner.ExcelApp.ScreenUpdating;
                bool EnableEvents = owner.ExcelApp.EnableEvents;
                Microsoft.Office.Interop.Excel.XlCalculation calculation = owner.ExcelApp.Calculation;

                try
                {
                    owner.ExcelApp.ScreenUpdating = false;
                    owner.ExcelApp.EnableEvents = false;
                    // Turning off screen updating, events and automatic calculation keeps each
                    // cell write from redrawing, firing workbook handlers or recalculating.
                    owner.ExcelApp.Calculation = XlCalculation.xlCalculationManual;

                    // If the backup fails or is declined, the run stops; the inner finally still
                    // restores Excel's settings.
                    if (!owner.BackupWorksheetCall(ProcessAction.RemoveCharactersAndSubstrings, checkBoxBackup))
                        return;

                    ObroVik.AddIns.Common.ExcelHelper.SetCurrentCultureNumberDecimalSeparator();
                    ObroVik.AddIns.Common.CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.RemoveCharacters);
                    // Runs operation.processDataThread under the progress dialog;
                    // ChangedCellsCount is read only after it returns.
                    ProgressForm.DialogExecuteThread(operation.processDataThread, dataManager.ProgressVisible(), operation, ui.RemoveCharactersTabName);
                    ObroVik.AddIns.Common.CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.RemoveCharacters);
                    // When nothing changed, the backup is removed because it would match the
                    // sheet.
                    if (operation.ChangedCellsCount == 0)
                    {
                        dataManager.TryDeleteBackup();
                    }
                    global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.RemoveCharacters, global::AddIns.Templates.Statistic.IncreaseType.Run);
                }
                finally
                {
                    owner.ExcelApp.ScreenUpdating = ScreenUpdating;
                    owner.ExcelApp.EnableEvents = EnableEvents;
                    owner.ExcelApp.Calculation = calculation;
                }
                // Any data-manager warning is appended after a blank line to the result message.
                var warning = dataManager.Warning != string.Empty ? "\n" + "\n" + dataManager.Warning : string.Empty;
                // The wording follows the count. With 1 there is no plural suffix and the "has"
                // form is used; with 3 the ProcessS suffix and the "have" form are used.
                if (operation.ChangedCellsCount > 0)
                {
                    Messages.ShowInformation(
                        TabIcon,
                        string.Format(ObroVik.AddIns.xlDataManager.Localization.messages.CellsWereProcessedFormat,
                            operation.ChangedCellsCount,
                            operation.ChangedCellsCount == 1 ? String.Empty : ObroVik.AddIns.xlDataManager.Localization.messages.ProcessS,
                            operation.ChangedCellsCount == 1 ? ObroVik.AddIns.xlDataManager.Localization.messages.ProcessedHas : ObroVik.AddIns.xlDataManager.Localization.messages.ProcessedHave) + warning,
                        ui.RemoveCharactersTabName, string.Empty);
                }
                else
                {
                    Messages.ShowInformation(
                        TabIcon,
                        string.Format(ObroVik.AddIns.xlDataManager.Localization.messages.CellsWereProcessedFormat,
                            "No",
                            ObroVik.AddIns.xlDataManager.Localization.messages.ProcessS,
                            ObroVik.AddIns.xlDataManager.Localization.messages.ProcessedHave) + warning,
                        ui.RemoveCharactersTabName, string.Empty);
                }

                AdxThreadInfoCheck thrInfoCheck = new AdxThreadInfoCheck(true);
                thrInfoCheck.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Full,
                    DisplayModeParameters.Instance, true);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed run shows no error dialog
                // from here.
                AddinManager.Logger.AddException("RemoveCharactersAndSubstrings", ex);
            }
            finally
            {
                // Runs on every exit: frees the data manager, clears the backup sheet name and
                // unlocks range selection.
                dataManager.Release();
                dataManager.BackupSheetName = String.Empty;
                owner.selectRangeController.Enabled = true;
            }
        }

        /// <summary>
        /// Maps the checked radio to a removal method. Case sensitivity is copied only for the
        /// custom and substring modes. In sets mode each comparison is checked independently
        /// against the localized item texts; when none matches, Set keeps the operation's default.
        /// </summary>
        RemoveCharactersOperation getOperation()
        {
            var result = new RemoveCharactersOperation(Is1904DateSystem, owner);

            if (radioCustomCharacters.Checked)
            {
                result.Method = RemoveCharactersOperation.RemoveMethod.Custom;
                result.CustomCharacters = comboBoxCustomCharacters.Text;
                result.CaseSensitive = checkBoxCaseSensitive.Checked;
            }
            else if (radioSets.Checked)
            {
                result.Method = RemoveCharactersOperation.RemoveMethod.Sets;

                if (comboBoxSets.Text == ui.cbSetsNonPrinting)
                { result.Set = RemoveCharactersOperation.Sets.NonPrinting; }
                if (comboBoxSets.Text == ui.cbSetsAllLetters)
                { result.Set = RemoveCharactersOperation.Sets.Letters; }
                if (comboBoxSets.Text == ui.cbSetsAllDigits)
                { result.Set = RemoveCharactersOperation.Sets.Digits; }
                if (comboBoxSets.Text == ui.cbSetsSpecial)
                { result.Set = RemoveCharactersOperation.Sets.Special; }
                if (comboBoxSets.Text == ui.cbSetsSymbols)
                { result.Set = RemoveCharactersOperation.Sets.Symbols; }
                if (comboBoxSets.Text == ui.cbSetsPunctuation)
                { result.Set = RemoveCharactersOperation.Sets.Punctuation; }
            }
            else if (radioSubstring.Checked)
            {
                result.Method = RemoveCharactersOperation.RemoveMethod.Substring;
                result.Text = comboBoxSubstring.Text;
                result.CaseSensitive = checkBoxCaseSensitive.Checked;
            }

            result.isHandleDisplayedText = checkBoxDisplayedText.Checked;

            return result;
        }

        /// <summary>
        /// Does nothing while loading. Otherwise it stores the mode as 0 for custom, 1 for sets and
        /// 2 for substring, along with both combos' texts and item histories, the set code and the
        /// backup choices.
        /// </summary>
        internal override void SaveSettings(adxRegistry regOptions)
        {
            if (loadSettingsInProgress)
                return;

            if (radioCustomCharacters.Checked)
            { regOptions.removeCharactersAndSubstringsMethod = 0; }
            else if (radioSets.Checked)
            { regOptions.removeCharactersAndSubstringsMethod = 1; }
            else if (radioSubstring.Checked)
            { regOptions.removeCharactersAndSubstringsMethod = 2; }

            regOptions.cbCustomCharactersText = comboBoxCustomCharacters.Text;
            regOptions.cbCustomCharactersItems =
                Common.ComboboxItemsToArray(comboBoxCustomCharacters);

            regOptions.cbSubstringText = comboBoxSubstring.Text;
            regOptions.cbSubstringTextItems =
                Common.ComboboxItemsToArray(comboBoxSubstring);

            // Set codes written here are 0, 1, 2, 4 and 5. If the text matches no item, the
            // previously stored code is kept.
            if (comboBoxSets.Text == ui.cbSetsNonPrinting)
            { regOptions.cbSets = 0; }
            else if (comboBoxSets.Text == ui.cbSetsAllLetters)
            { regOptions.cbSets = 1; }
            else if (comboBoxSets.Text == ui.cbSetsAllDigits)
            { regOptions.cbSets = 2; }
            else if (comboBoxSets.Text == ui.cbSetsSymbols)
            { regOptions.cbSets = 4; }
            else if (comboBoxSets.Text == ui.cbSetsPunctuation)
            { regOptions.cbSets = 5; }

            regOptions.RemoveCharactersBackupChecked = checkBoxBackup.Checked;
            regOptions.RemoveCharactersBackupAction = checkBoxBackup.Action;

            // While the box is disabled in sets mode, the remembered choice is stored instead of
            // the forced unchecked state.
            regOptions.removeCharactersCaseSensitive = checkBoxCaseSensitive.Enabled ? checkBoxCaseSensitive.Checked : oldCheckBoxCaseSensitiveChecked;

            regOptions.RemoveCharactersDisplayedTextChecked = checkBoxDisplayedText.Checked;
        }

        /// <summary>
        /// The custom-characters radio is checked first, so a stored mode outside 0 to 2 falls back
        /// to it. Each radio change fires onCheckBox_CheckedChanged, which calls SaveSettings and
        /// UpdateControls.
        /// </summary>
        internal override void LoadSettings(adxRegistry regOptions)
        {
            int method = regOptions.removeCharactersAndSubstringsMethod;
            radioCustomCharacters.Checked = true;
            switch (method)
            {
                case 0:
                    radioCustomCharacters.Checked = true;
                    break;
                case 1:
                    radioSets.Checked = true;
                    break;
                case 2:
                    radioSubstring.Checked = true;
                    break;
            }
            comboBoxCustomCharacters.Text = regOptions.cbCustomCharactersText;
            // A null stored item array keeps the combo's current items instead of clearing them.
            if (regOptions.cbCustomCharactersItems != null)
            {
                comboBoxCustomCharacters.Items.Clear();
                comboBoxCustomCharacters.Items.AddRange(regOptions.cbCustomCharactersItems);
            }

            comboBoxSubstring.Text = regOptions.cbSubstringText;
            if (regOptions.cbSubstringTextItems != null)
            {
                comboBoxSubstring.Items.Clear();
                comboBoxSubstring.Items.AddRange(regOptions.cbSubstringTextItems);
            }

            // Stored codes 3 and 4 both select the symbols entry; any other unknown code leaves
            // the default from applyLanguage.
            switch (regOptions.cbSets)
            {
                case 0:
                    comboBoxSets.Text = ui.cbSetsNonPrinting;
                    break;
                case 1:
                    comboBoxSets.Text = ui.cbSetsAllLetters;
                    break;
                case 2:
                    comboBoxSets.Text = ui.cbSetsAllDigits;
                    break;
                case 3:
                case 4:
                    comboBoxSets.Text = ui.cbSetsSymbols;
                    break;
                case 5:
                    comboBoxSets.Text = ui.cbSetsPunctuation;
                    break;
            }

            checkBoxBackup.Checked = regOptions.RemoveCharactersBackupChecked;
            checkBoxBackup.Action = regOptions.RemoveCharactersBackupAction;

            checkBoxDisplayedText.Checked = regOptions.RemoveCharactersDisplayedTextChecked;
            // Only the remembered case-sensitive value is loaded here. UpdateControls then applies
            // it to the check box unless sets mode keeps the box disabled.
            oldCheckBoxCaseSensitiveChecked = regOptions.removeCharactersCaseSensitive;

            UpdateControls(0);
        }

        void on_SizeChanged(object sender, EventArgs e)
        {
            ChangeSizes();
        }

        /// <summary>
        /// Shared by the radios, the three combo boxes' text changes and the backup check box's
        /// settings changes: it saves the options, then refreshes the enabled states.
        /// </summary>
        private void onCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings(owner.RegOptions);
            UpdateControls(0);
        }

        private void onButtonRemove_Click(object sender, EventArgs e)
        {
            processData();
        }

        /// <summary>
        /// Records only changes the user can make; changes made while the box is disabled are the
        /// forced unchecking in sets mode.
        /// </summary>
        private void checkBoxCaseSensitive_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCaseSensitive.Enabled)
            {
                oldCheckBoxCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
            }
        }

        /// <summary>
        /// Disposes designer components before the base panel releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. The displayed-text check box has no change handler, so
        /// its state is saved only when another control triggers SaveSettings or a run starts.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveCharactersAndSubstrings));
            this.comboBoxSubstring = new AdxControls.ComboBox();
            this.radioSubstring = new AdxControls.RadioButton();
            this.radioSets = new AdxControls.RadioButton();
            this.comboBoxSets = new AdxControls.ComboBox();
            this.comboBoxCustomCharacters = new AdxControls.ComboBox();
            this.radioCustomCharacters = new AdxControls.RadioButton();
            this.checkBoxBackup = new AdxControls.CheckBoxBackup();
            this.buttonRemove = new AdxControls.Button();
            this.checkBoxCaseSensitive = new AdxControls.CheckBox();
            this.checkBoxDisplayedText = new AdxControls.CheckBox();
            this.SuspendLayout();
            // 
            // comboBoxSubstring
            // 
            this.comboBoxSubstring.AllowOnlyNumbers = false;
            this.comboBoxSubstring.AllowPopupWhenTextChanged = true;
            this.comboBoxSubstring.AutoResetErrorMode = true;
            this.comboBoxSubstring.DescriptionWidthPercent = 65;
            this.comboBoxSubstring.ErrorMode = AdxControls.TextBoxErrorMode.None;
            this.comboBoxSubstring.IsDropDown = false;
            this.comboBoxSubstring.IsSymbolsTyping = false;
            this.comboBoxSubstring.Items = ((List<object>)(resources.GetObject("comboBoxSubstring.Items")));
            this.comboBoxSubstring.Location = new System.Drawing.Point(186, 61);
            this.comboBoxSubstring.MaxLength = 32767;
            this.comboBoxSubstring.MaxPopupItemsCount = 10;
            this.comboBoxSubstring.Name = "comboBoxSubstring";
            this.comboBoxSubstring.PasswordChar = '\0';
            this.comboBoxSubstring.Placeholder = null;
            this.comboBoxSubstring.SelectedIndex = -1;
            this.comboBoxSubstring.ShowDropButton = true;
            this.comboBoxSubstring.Size = new System.Drawing.Size(149, 24);
            this.comboBoxSubstring.TabIndex = 11;
            this.comboBoxSubstring.UseDefaultStyle = true;
            this.comboBoxSubstring.Value = "";
            this.comboBoxSubstring.TextChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioSubstring
            // 
            this.radioSubstring.AutoSize = true;
            this.radioSubstring.Location = new System.Drawing.Point(12, 63);
            this.radioSubstring.Name = "radioSubstring";
            this.radioSubstring.Size = new System.Drawing.Size(128, 19);
            this.radioSubstring.TabIndex = 8;
            this.radioSubstring.Text = "Remove a substring:";
            this.radioSubstring.UseDefaultStyle = true;
            this.radioSubstring.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioSets
            // 
            this.radioSets.AutoSize = true;
            this.radioSets.Location = new System.Drawing.Point(12, 33);
            this.radioSets.Name = "radioSets";
            this.radioSets.Size = new System.Drawing.Size(142, 19);
            this.radioSets.TabIndex = 7;
            this.radioSets.Text = "Remove character sets:";
            this.radioSets.UseDefaultStyle = true;
            this.radioSets.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // comboBoxSets
            // 
            this.comboBoxSets.AllowOnlyNumbers = false;
            this.comboBoxSets.AllowPopupWhenTextChanged = true;
            this.comboBoxSets.AutoResetErrorMode = true;
            this.comboBoxSets.DescriptionWidthPercent = 65;
            this.comboBoxSets.ErrorMode = AdxControls.TextBoxErrorMode.None;
            this.comboBoxSets.IsDropDown = true;
            this.comboBoxSets.IsSymbolsTyping = false;
            this.comboBoxSets.Items = ((List<object>)(resources.GetObject("comboBoxSets.Items")));
            this.comboBoxSets.Location = new System.Drawing.Point(186, 31);
            this.comboBoxSets.MaxLength = 32767;
            this.comboBoxSets.MaxPopupItemsCount = 10;
            this.comboBoxSets.Name = "comboBoxSets";
            this.comboBoxSets.PasswordChar = '\0';
            this.comboBoxSets.Placeholder = null;
            this.comboBoxSets.SelectedIndex = 1;
            this.comboBoxSets.ShowDropButton = true;
            this.comboBoxSets.Size = new System.Drawing.Size(149, 24);
            this.comboBoxSets.TabIndex = 10;
            this.comboBoxSets.Text = "All letters";
            this.comboBoxSets.UseDefaultStyle = true;
            this.comboBoxSets.Value = "All letters";
            this.comboBoxSets.TextChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // comboBoxCustomCharacters
            // 
            this.comboBoxCustomCharacters.AllowOnlyNumbers = false;
            this.comboBoxCustomCharacters.AllowPopupWhenTextChanged = true;
            this.comboBoxCustomCharacters.AutoResetErrorMode = true;
            this.comboBoxCustomCharacters.DescriptionWidthPercent = 65;
            this.comboBoxCustomCharacters.ErrorMode = AdxControls.TextBoxErrorMode.None;
            this.comboBoxCustomCharacters.IsDropDown = false;
            this.comboBoxCustomCharacters.IsSymbolsTyping = false;
            this.comboBoxCustomCharacters.Items = ((List<object>)(resources.GetObject("comboBoxCustomCharacters.Items")));
            this.comboBoxCustomCharacters.Location = new System.Drawing.Point(186, 1);
            this.comboBoxCustomCharacters.MaxLength = 32767;
            this.comboBoxCustomCharacters.MaxPopupItemsCount = 10;
            this.comboBoxCustomCharacters.Name = "comboBoxCustomCharacters";
            this.comboBoxCustomCharacters.PasswordChar = '\0';
            this.comboBoxCustomCharacters.Placeholder = null;
            this.comboBoxCustomCharacters.SelectedIndex = -1;
            this.comboBoxCustomCharacters.ShowDropButton = true;
            this.comboBoxCustomCharacters.Size = new System.Drawing.Size(149, 24);
            this.comboBoxCustomCharacters.TabIndex = 9;
            this.comboBoxCustomCharacters.UseDefaultStyle = true;
            this.comboBoxCustomCharacters.Value = "";
            this.comboBoxCustomCharacters.TextChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // radioCustomCharacters
            // 
            this.radioCustomCharacters.AutoSize = true;
            this.radioCustomCharacters.Location = new System.Drawing.Point(12, 3);
            this.radioCustomCharacters.Name = "radioCustomCharacters";
            this.radioCustomCharacters.Size = new System.Drawing.Size(167, 19);
            this.radioCustomCharacters.TabIndex = 6;
            this.radioCustomCharacters.Text = "Remove custom characters:";
            this.radioCustomCharacters.UseDefaultStyle = true;
            this.radioCustomCharacters.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = AdxControls.AutoBackupActions.Worksheet;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(12, 166);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
            this.checkBoxBackup.TabIndex = 150;
            this.checkBoxBackup.Text = "Back up worksheet";
            this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Badge = -1;
            this.buttonRemove.BadgeImage = null;
            this.buttonRemove.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonRemove.ButtonType = AdxControls.ButtonType.Action;
            this.buttonRemove.DisabledBadgeImage = null;
            this.buttonRemove.DisabledImage = null;
            this.buttonRemove.DisabledImageSprite = null;
            this.buttonRemove.DisableTableStyle = false;
            this.buttonRemove.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRemove.Image = null;
            this.buttonRemove.ImageSprite = null;
            this.buttonRemove.Location = new System.Drawing.Point(257, 164);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(78, 24);
            this.buttonRemove.TabIndex = 151;
            this.buttonRemove.Tag = "1";
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.WithArrow = false;
            this.buttonRemove.Click += new System.EventHandler(this.onButtonRemove_Click);
            // 
            // checkBoxCaseSensitive
            // 
            this.checkBoxCaseSensitive.AutoSize = true;
            this.checkBoxCaseSensitive.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxCaseSensitive.Checked = true;
            this.checkBoxCaseSensitive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCaseSensitive.Location = new System.Drawing.Point(12, 136);
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(96, 19);
            this.checkBoxCaseSensitive.TabIndex = 149;
            this.checkBoxCaseSensitive.Text = "Case-sensitive";
            this.checkBoxCaseSensitive.UseDefaultStyle = true;
            this.checkBoxCaseSensitive.UseVisualStyleBackColor = false;
            this.checkBoxCaseSensitive.CheckedChanged += new System.EventHandler(this.checkBoxCaseSensitive_CheckedChanged);
            // 
            // checkBoxDisplayedText
            // 
            this.checkBoxDisplayedText.AutoSize = true;
            this.checkBoxDisplayedText.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayedText.Checked = true;
            this.checkBoxDisplayedText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDisplayedText.Location = new System.Drawing.Point(12, 106);
            this.checkBoxDisplayedText.Name = "checkBoxDisplayedText";
            this.checkBoxDisplayedText.Size = new System.Drawing.Size(95, 19);
            this.checkBoxDisplayedText.TabIndex = 148;
            this.checkBoxDisplayedText.Text = "Displayed text";
            this.checkBoxDisplayedText.UseDefaultStyle = true;
            this.checkBoxDisplayedText.UseVisualStyleBackColor = false;
            // 
            // RemoveCharactersAndSubstrings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.checkBoxDisplayedText);
            this.Controls.Add(this.checkBoxCaseSensitive);
            this.Controls.Add(this.checkBoxBackup);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.comboBoxSubstring);
            this.Controls.Add(this.radioSubstring);
            this.Controls.Add(this.radioSets);
            this.Controls.Add(this.comboBoxSets);
            this.Controls.Add(this.comboBoxCustomCharacters);
            this.Controls.Add(this.radioCustomCharacters);
            this.Name = "RemoveCharactersAndSubstrings";
            this.Size = new System.Drawing.Size(349, 221);
            this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
