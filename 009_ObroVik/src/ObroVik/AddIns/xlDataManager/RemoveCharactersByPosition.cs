/*
 * Shows a task-pane tab for removing characters from the text of the selected cells. The six modes
 * are: first N, last N, everything before a text, everything after a text, N characters from a
 * position, and all substrings between two delimiters. Every option change goes through
 * onCheckBox_CheckedChanged, which saves the settings to the shared registry options and then
 * refreshes which controls are enabled. The Remove button runs processData. It checks the range
 * and backup, builds a RemoveCharactersOperation from the checked mode, runs it on a progress
 * thread with Excel screen updating, events and recalculation suspended, and reports how many
 * cells changed. LoadSettings and SaveSettings share one numeric mode code, 3 to 8, and the two
 * must stay in step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.Office.Interop.Excel;

using ObroVik.MSO;

using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlDataManager
{
	/// <summary>
	/// Remove Characters from selected cells dialog
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class RemoveCharactersByPosition : TabPanel
	{
	    /// <summary>
	    /// True only while the constructor runs. Setting a radio button in LoadSettings fires the
	    /// shared change handler, and without this guard SaveSettings would write half-loaded
	    /// control values back to the registry.
	    /// </summary>
	    private bool loadSettingsInProgress;

        /// <summary>
        /// Passed into every RemoveCharactersOperation that getOperation builds.
        /// </summary>
        static private bool Is1904DateSystem;

        /// <summary>
        /// Holds the user's case-sensitive choice while the checkbox is disabled and forced off for
        /// the positional modes. SetCheckboxCaseSensitive restores it when a text mode is chosen
        /// again, and SaveSettings stores it instead of the forced value.
        /// </summary>
        private bool oldCheckBoxCaseSensitiveChecked;

		System.ComponentModel.IContainer components;
		private ObroVik.AddIns.AdxControls.Label labelCharactersDelete;
		private ObroVik.AddIns.AdxControls.Label labelCharactersLast;
		private ObroVik.AddIns.AdxControls.Label labelCharactersFirst;
		public ObroVik.AddIns.AdxControls.Spinner spinnerDeletePosition;
		public ObroVik.AddIns.AdxControls.Spinner spinnerDelete;
		private ObroVik.AddIns.AdxControls.RadioButton radioDelete;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxAfterText;
		private ObroVik.AddIns.AdxControls.RadioButton radioAfterText;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxBeforeText;
		private ObroVik.AddIns.AdxControls.RadioButton radioBeforeText;
		public ObroVik.AddIns.AdxControls.Spinner spinnerLast;
		private ObroVik.AddIns.AdxControls.RadioButton radioLast;
		public ObroVik.AddIns.AdxControls.Spinner spinnerFirst;
		private ObroVik.AddIns.AdxControls.RadioButton radioFirst;
		private CheckBoxBackup checkBoxBackup;
		private ObroVik.AddIns.AdxControls.Button buttonRemove;
		private ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
		private ObroVik.AddIns.AdxControls.RadioButton radioRemoveAllSubstrings;
		private ObroVik.AddIns.AdxControls.Label labelFirstDelimiter;
		private ObroVik.AddIns.AdxControls.Label labelLastDelimiter;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxFirstDelimiter;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxLastDelimiter;
		private ObroVik.AddIns.AdxControls.CheckBox checkBoxIncludingDelimiters;
		private ObroVik.AddIns.AdxControls.CheckBox checkBoxDisplayedText;

        internal override string HelpTopic => Localization.strings.RemoveByPositionHelpTopic;

        internal override System.Drawing.Icon TabIcon
        {
            get
            {
                // A new Icon is created on every read, sized to 16 logical pixels scaled for the
                // panel's DPI.
                return new System.Drawing.Icon(AddinImages.remove_characters_by_position_all_16_112,
            DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
            }
        }

        /// <summary>
        /// Unscaled layout offsets that ChangeSizes passes through DPIUtils.GetDPISize. For
        /// example, with a content width of 340 and scaled values of 70, 30 and 58, each delimiter
        /// box is 340/2 - 70 = 100 wide, the second label sits at 170 + 30 = 200 and the second box
        /// at 170 + 58 = 228.
        /// </summary>
        private int defaultSecondEditorLocation = 58;
        private int defaultSecondLabelLocation = 30;
        private int defaultEditorWidthDiff = 70;

        public RemoveCharactersByPosition(DataManagerControl template) : base(template, ProcessAction.RemoveCharactersByPositions)
        {
            // Raised before any control is created so that change events fired during
            // initialisation and loading do not save anything.
            loadSettingsInProgress = true;

			try
            {
                InitializeComponent();
                // The backup checkbox offers workbook auto-backup only when the add-in allows it
                // and the auto-backup settings have it switched on.
                checkBoxBackup.EnableWorkbookAutoBackup =
                        AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;
                applyLanguage();
                DPIUtils.RelocateDPIManually(this, true);

                // Loading comes last, after texts and DPI placement, so that UpdateControls at its
                // end overwrites the count labels with the correct singular or plural wording.
                LoadSettings(owner.RegOptions);
			}
			finally
            {
                // Cleared in finally so that a failure during setup cannot leave SaveSettings
                // permanently disabled.
                loadSettingsInProgress = false;
            }

            // The subscription is made after loading, so a settings change cannot reach
            // checkBoxBackup before it exists.
            ObroVik.AddIns.Common.AutoBackup.OnAutoBackupSettingsChanged += OnAutoBackupSettingsChanged;
        }

        private void OnAutoBackupSettingsChanged()
        {
            // Re-reads whether auto-backup is available and puts back the backup action last saved
            // for this tab.
            checkBoxBackup.EnableWorkbookAutoBackup = ObroVik.AddIns.Common.AutoBackup.Enabled;
            checkBoxBackup.Action = owner.RegOptions.RemoveCharactersBackupAction;
        }

        internal override System.Drawing.Size DpiDefaultSize
        {
            // Default panel size, built from the base values 338 and 219 through
            // DPIUtils.GetDPISize with the panel DPI.
            get { return new Size(DPIUtils.GetDPISize(DPI, 338), DPIUtils.GetDPISize(DPI, 219)); }
        }

        private void applyLanguage()
        {
            // Replaces the designer's English captions with localized ones. The two "characters"
            // labels are rewritten again by UpdateControls according to the spinner values.
            checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
            checkBoxCaseSensitive.Text = Localization.ui.chbCaseSensitive;
            buttonRemove.Text = Localization.ui.btnRunRemove;
            radioFirst.Text = Localization.ui.rFirst;
            labelCharactersFirst.Text = Localization.ui.lCharacters;
            labelCharactersLast.Text = Localization.ui.lCharacters;
            radioLast.Text = Localization.ui.rLast;
            radioBeforeText.Text = Localization.ui.rBeforeTextRemove;
            radioAfterText.Text = Localization.ui.rAfterTextRemove;
            labelCharactersDelete.Text = Localization.ui.lCharactersDelete;
            radioDelete.Text = Localization.ui.rDelete;
            radioRemoveAllSubstrings.Text = Localization.ui.rbRemoveAllSubstrings;
            labelFirstDelimiter.Text = Localization.ui.labelFirstDelimiter;
            labelLastDelimiter.Text = Localization.ui.labelLastDelimiter;
            checkBoxIncludingDelimiters.Text = Localization.ui.chIncludingDelimiters;
            checkBoxDisplayedText.Text = Localization.ui.chbDisplayText;
        }

        internal override void ChangeSizes()
        {
            // Layout is suspended in try and resumed in finally, so an exception while resizing
            // does not leave the panel with layout suspended.
            try
            {
                SuspendLayout();

                int buttonIndent = ObroVik.AddIns.Common.DPIUtils.GetDefaultPanelRightIndent(DPI);
                int defaultEditorWidthDifference = DPIUtils.GetDPISize(defaultEditorWidthDiff, DPI);

                int secondEditorLocation = DPIUtils.GetDPISize(defaultSecondEditorLocation, DPI);
                int secondLabelLocation = DPIUtils.GetDPISize(defaultSecondLabelLocation, DPI);

                // The before- and after-text boxes stretch from their left edge to the content
                // width, less the right indent kept for the action button.
                comboBoxBeforeText.Size = new Size(owner.ContentWidth - comboBoxBeforeText.Location.X - buttonIndent, comboBoxBeforeText.Height);
                comboBoxAfterText.Size = new Size(owner.ContentWidth - comboBoxAfterText.Location.X - buttonIndent, comboBoxAfterText.Height);
                // The two delimiter boxes split the width in half, and the second label and box
                // are placed relative to the midpoint.
                comboBoxFirstDelimiter.Size = new Size(owner.ContentWidth / 2 - defaultEditorWidthDifference, comboBoxFirstDelimiter.Height);
                comboBoxLastDelimiter.Size = new Size(owner.ContentWidth / 2 - defaultEditorWidthDifference, comboBoxLastDelimiter.Height);

                labelLastDelimiter.Location = new Point(owner.ContentWidth / 2 + secondLabelLocation, labelLastDelimiter.Location.Y);
                comboBoxLastDelimiter.Location = new Point(owner.ContentWidth / 2 + secondEditorLocation, comboBoxLastDelimiter.Location.Y);

                if (owner != null)
                    owner.UpdateAutoScrollSize();
            }
            finally
            {
                ResumeLayout();
            }
        }

        internal override void ShownFocus()
        {
            // If the Remove button is disabled, for example because a text mode has an empty text,
            // focus goes to the first mode instead.
            if (buttonRemove.Enabled)
            {
                buttonRemove.Focus();
            }
            else
            {
                radioFirst.Focus();
            }
        }

        internal override void ValidatePane(ObroVik.AddIns.Common.AdxThreadInfo thr)
        {
            // An unactivated copy whose trial has run out gets a disabled Remove button. Every
            // other case goes through UpdateControls, which enables the button unless required
            // text is missing.
            if (!thr.ActivatedVersion)
            {
                if (thr.TrialDays <= 0)
                    buttonRemove.Enabled = false;
                else
                    UpdateControls(1);
            }
            else
                UpdateControls(1);
        }

        internal override void UpdateControls(int value)
        {
            // Each editor is enabled only while its own radio button is checked.
            spinnerFirst.Enabled = radioFirst.Checked;
            spinnerLast.Enabled = radioLast.Checked;
            // The label reads singular only for exactly 1. For example, 1 gives "character" and 2
            // gives "characters".
            labelCharactersFirst.Text = spinnerFirst.Value == 1 ? Localization.ui.lCharacter : Localization.ui.lCharacters;
            labelCharactersLast.Text = spinnerLast.Value == 1 ? Localization.ui.lCharacter : Localization.ui.lCharacters;
            comboBoxBeforeText.Enabled = radioBeforeText.Checked;
            comboBoxAfterText.Enabled = radioAfterText.Checked;
            spinnerDelete.Enabled = radioDelete.Checked;
            spinnerDeletePosition.Enabled = radioDelete.Checked;
            comboBoxFirstDelimiter.Enabled = radioRemoveAllSubstrings.Checked;
            comboBoxLastDelimiter.Enabled = radioRemoveAllSubstrings.Checked;
            checkBoxIncludingDelimiters.Enabled = radioRemoveAllSubstrings.Checked;
            // The button starts enabled and is then switched off when the checked mode lacks its
            // text. In "between delimiters" mode both delimiters are required, so a first
            // delimiter of "(" with an empty second one leaves the button disabled.
            buttonRemove.Enabled = true;
            if (radioBeforeText.Checked && String.IsNullOrEmpty(comboBoxBeforeText.Text))
            {
                buttonRemove.Enabled = false;
            }
            else if (radioAfterText.Checked && String.IsNullOrEmpty(comboBoxAfterText.Text))
            {
                buttonRemove.Enabled = false;
            }
            else if (radioRemoveAllSubstrings.Checked && (String.IsNullOrEmpty(comboBoxFirstDelimiter.Text) || String.IsNullOrEmpty(comboBoxLastDelimiter.Text)))
            {
                buttonRemove.Enabled = false;
            }
            // Runs last so that the case-sensitive state follows the mode that was just applied.
            SetCheckboxCaseSensitive();
        }

        internal override void SetActionButton()
        {
            // ChangeSizes is called first so the owner receives a button whose position already
            // matches the current width.
            if (owner == null)
                return;
            ChangeSizes();
            // Hands the Remove button and the backup checkbox to the owner. The owner places them
            // together, with the checkbox to the left of the button.
            owner.ActionButton = buttonRemove;
            owner.ActionButtonParent = this;
            owner.ControlBeforeActionButtonOnLeft = true;
            owner.ControlBeforeActionButton = checkBoxBackup;
            buttonRemove.Focus();
        }

        /// <summary>
        /// Returns true only when the user cancels the question about formula cells. Returning
        /// false means the run goes ahead, and that includes the case where no question is asked at
        /// all.
        /// </summary>
        private bool CheckRangeHasFormulaCells(SelectRangeControllerItem item, string messageTitle, System.Drawing.Icon messageIcon)
        {
            // The question appears only when a data range exists and the registry still asks for
            // this tab.
            if (dataManager.dataRange != null && AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasRemoveByPosition)
            {
                bool showAgain = false;
                XL.LaunchConditions.CheckResult appDecision = XL.LaunchConditions.Check(messageIcon, messageTitle, new XL.LaunchConditions.lcKind[] { XL.LaunchConditions.lcKind.OutputHasFormulas }, dataManager.dataRange, XL.LaunchConditions.MessageType.question, ref showAgain);
                // A tick in "don't show again" is stored as its inverse, so the question stops
                // appearing on later runs.
                AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasRemoveByPosition = !showAgain;
                if (appDecision == XL.LaunchConditions.CheckResult.Cancel)
                    return true;
            }
            return false;
        }

        private void processData()
        {
			RemoveCharactersOperation op = null;
			// Without a data manager the tab only shows a warning, and nothing is saved or run.
			if (dataManager == null)
            {
                Messages.ShowWarning(this.TabIcon,Templates.Localization.messages.IsRunAutomation, TabName);
                return;
            }
            // Adds the text in use for the checked mode to that combo box's history before the
            // settings are saved, so the saved item lists include it.
            if (radioBeforeText.Checked && !String.IsNullOrEmpty(comboBoxBeforeText.Text))
            {
                Common.AddValueToComboboxItems(comboBoxBeforeText, comboBoxBeforeText.Text);
            }
            if (radioAfterText.Checked && !String.IsNullOrEmpty(comboBoxAfterText.Text))
            {
                Common.AddValueToComboboxItems(comboBoxAfterText, comboBoxAfterText.Text);
            }
            if (radioRemoveAllSubstrings.Checked && !String.IsNullOrEmpty(comboBoxFirstDelimiter.Text))
            {
                Common.AddValueToComboboxItems(comboBoxFirstDelimiter, comboBoxFirstDelimiter.Text);
            }
            if (radioRemoveAllSubstrings.Checked && !String.IsNullOrEmpty(comboBoxLastDelimiter.Text))
            {
                Common.AddValueToComboboxItems(comboBoxLastDelimiter, comboBoxLastDelimiter.Text);
            }

			// Saves the settings before the run, so they are kept even if the run fails or is
			// cancelled.
			SaveSettings(owner.RegOptions); 

            try
            {
                // The range selector stays disabled for the whole run and is re-enabled in the
                // outer finally, including after the early returns below.
                owner.selectRangeController.Enabled = false;
                // The four true flags are passed unchanged to the data manager's pre-run checks.
                // If those checks fail, nothing below runs.
                if (dataManager.CheckConditionBeforeRun(
                    owner.selectRangeControllerItem,
                    TabName,
                    TabIcon,
                    true, true, true, true))
                {
                    // Displayed-text mode runs the display-format start check instead of the
                    // question about formula cells. Either check can stop the run.
                    if (checkBoxDisplayedText.Checked)
                    {
                        if (PersistXmlRequirements.IsStartForbidden(owner.selectRangeControllerItem.SelectedRange.GetRange(), TabName, TabIcon))
                        {
                            return;
                        }
                    }
                    else if (CheckRangeHasFormulaCells(owner.selectRangeControllerItem, TabName, TabIcon))
                        return;

                    // The operation is built before Excel state is changed, so it captures the
                    // control values as they are now.
                    op = getOperation();
                    // The current Excel settings are captured so the finally block can restore
                    // exactly what the user had.
                    bool screenUpdating = owner.ExcelApp.ScreenUpdating;
                    bool enableEvents = owner.ExcelApp.EnableEvents;
                    XlCalculation calculation = owner.ExcelApp.Calculation;
                    try
                    {
                        owner.ExcelApp.ScreenUpdating = false;
                        owner.ExcelApp.EnableEvents = false;
                        owner.ExcelApp.Calculation = XlCalculation.xlCalculationManual;
                        // A failed or refused backup returns before any cell changes. The finally
                        // block still restores the Excel settings.
                        if (!owner.BackupWorksheetCall(ProcessAction.RemoveCharactersByPositions, checkBoxBackup))
                            return;

                        ExcelHelper.SetCurrentCultureNumberDecimalSeparator();
                        CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.DataManager);
                        // Runs op.processDataThread through the progress form, with visibility
                        // chosen by the data manager, and then reads op.ChangedCellsCount
                        // afterwards.
                        Templates.ProgressForm.DialogExecuteThread(
                                new Templates.ProgressMethod(op.processDataThread),
                                dataManager.ProgressVisible(),
                                op,
                                TabName
                        );
                        CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.DataManager);
                        // When no cell changed, the data manager tries to delete the backup it
                        // made, since it holds nothing the user needs.
                        if (op.ChangedCellsCount == 0)
                        {
                            dataManager.TryDeleteBackup();
                        }

                        global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.DataManager, global::AddIns.Templates.Statistic.IncreaseType.RemoveByPositions);
                    }
                    finally
                    {
                        owner.ExcelApp.ScreenUpdating = screenUpdating;
                        owner.ExcelApp.EnableEvents = enableEvents;
                        owner.ExcelApp.Calculation = calculation;
                    }

                    // Any data-manager warning is appended after a blank line to whichever result
                    // message is shown.
                    string endLine = (dataManager.Warning != string.Empty) ? "\n\n" + dataManager.Warning : string.Empty;

                    // For a count of 1 the message has no plural suffix and uses the singular
                    // verb; for 5 it uses the plural suffix and verb. A count of 0 prints "No"
                    // with the plural forms.
                    if(op.ChangedCellsCount > 0)
                    Messages.ShowInformation(this.TabIcon, 
                        String.Format(
                            Localization.messages.CellsWereProcessedFormat,
                            op.ChangedCellsCount,
                            (op.ChangedCellsCount == 1) ? "" : Localization.messages.ProcessS,
                            (op.ChangedCellsCount == 1) ? Localization.messages.ProcessedHas : Localization.messages.ProcessedHave)
                            + endLine, TabName, "");
                    else
                        Messages.ShowInformation(this.TabIcon,
                        String.Format(
                            Localization.messages.CellsWereProcessedFormat,
                            "No",
                            Localization.messages.ProcessS,
                            Localization.messages.ProcessedHave)
                            + endLine, TabName, "");
                    
                    new AdxThreadInfoCheck(true)
                        .Execute(Consts.GetThreadInfoProperties(),
                            AdxThreadInfoCheck.DialogueMode.Messages,
                            ObroVik.AddIns.Common.DisplayModeParameters.Instance,
                            true
                        );
                }
            }
            catch (Exception exc)
            {
                // Exceptions from the run are logged and not shown, and the finally block still
                // performs the cleanup.
                AddinManager.Logger.AddException("RemoveCharactersByPosition", exc);
            }
            finally
            {
                // Always releases the data manager and clears the backup sheet name, so the next
                // run starts without a leftover backup reference.
                dataManager.Release();
                dataManager.BackupSheetName = string.Empty;
                owner.selectRangeController.Enabled = true;
            }
        }

		/// <summary>
		/// Builds the operation from the first checked mode in a fixed order. Only that mode's
		/// inputs are copied over, and case sensitivity is passed only for the three text modes.
		/// </summary>
		private RemoveCharactersOperation getOperation()
		{
            RemoveCharactersOperation op = new RemoveCharactersOperation(Is1904DateSystem, owner);

            if (radioFirst.Checked)
            {
                op.Method = RemoveCharactersOperation.RemoveMethod.First;
                // The spinners allow no decimals, so converting their decimal values to int loses
                // nothing.
                op.Count = Convert.ToInt32(spinnerFirst.Value);
            }
            else if (radioLast.Checked)
            {
                op.Method = RemoveCharactersOperation.RemoveMethod.Last;
                op.Count = Convert.ToInt32(spinnerLast.Value);
            }
            else if (radioDelete.Checked)
			{
                op.Method = RemoveCharactersOperation.RemoveMethod.Delete;
                op.Count = Convert.ToInt32(spinnerDelete.Value);
                op.Position = Convert.ToInt32(spinnerDeletePosition.Value);
			}
			else if (radioBeforeText.Checked)
			{
                op.Method = RemoveCharactersOperation.RemoveMethod.BeforeText;
                op.Text = comboBoxBeforeText.Text;
                op.CaseSensitive = checkBoxCaseSensitive.Checked;
			}
			else if (radioAfterText.Checked)
			{
                op.Method = RemoveCharactersOperation.RemoveMethod.AfterText;
                op.Text = comboBoxAfterText.Text;
                op.CaseSensitive = checkBoxCaseSensitive.Checked;
			}
			else if (radioRemoveAllSubstrings.Checked)
			{
                op.Method = RemoveCharactersOperation.RemoveMethod.BetweenDelimiters;
                op.FirstDelimiter = comboBoxFirstDelimiter.Text;
                op.LastDelimiter = comboBoxLastDelimiter.Text;
                op.RemoveDelimiters = checkBoxIncludingDelimiters.Checked;
                op.CaseSensitive = checkBoxCaseSensitive.Checked;
            }

            // The displayed-text flag is set for every mode.
            op.isHandleDisplayedText = checkBoxDisplayedText.Checked;
            return op;
		}

		internal override void SaveSettings(adxRegistry regOptions)
		{
			// Skipped during construction so that loading cannot overwrite the stored values it is
			// reading.
			if (loadSettingsInProgress)
				return;
				
            // Mode codes are 3 for first, 4 for last, 5 for before text, 6 for after text, 7 for
            // delete at a position and 8 for between delimiters. LoadSettings reads the same
            // numbers. If no radio button is checked, the stored mode is left unchanged.
            if (radioFirst.Checked)
			{
                regOptions.removeCharactersByPositionMethod = 3;
			}
            else if (radioLast.Checked)
			{
                regOptions.removeCharactersByPositionMethod = 4;
			}
            else if (radioBeforeText.Checked)
			{
                regOptions.removeCharactersByPositionMethod = 5;
			}
            else if (radioAfterText.Checked)
			{
                regOptions.removeCharactersByPositionMethod = 6;
			}
            else if (radioDelete.Checked)
			{
                regOptions.removeCharactersByPositionMethod = 7;
			}
            else if (radioRemoveAllSubstrings.Checked)
			{
                regOptions.removeCharactersByPositionMethod = 8;
            }

            // Both the current text and the full item list of each combo box are stored, so the
            // history survives between sessions.
            regOptions.cbBeforeTextRemoveText = comboBoxBeforeText.Text;
            regOptions.cbBeforeTextRemoveItems = Common.ComboboxItemsToArray(comboBoxBeforeText);
            regOptions.cbAfterTextRemoveText = comboBoxAfterText.Text;
            regOptions.cbAfterTextRemoveItems = Common.ComboboxItemsToArray(comboBoxAfterText);
            regOptions.cbFirstDelimiterRemoveText = comboBoxFirstDelimiter.Text;
            regOptions.cbFirstDelimiterRemoveItems = Common.ComboboxItemsToArray(comboBoxFirstDelimiter);
            regOptions.cbLastDelimiterRemoveText = comboBoxLastDelimiter.Text;
            regOptions.cbLastDelimiterRemoveItems = Common.ComboboxItemsToArray(comboBoxLastDelimiter);

            regOptions.edFirst = Convert.ToInt32(spinnerFirst.Value);
            regOptions.edLast = Convert.ToInt32(spinnerLast.Value);
            regOptions.edDelete = Convert.ToInt32(spinnerDelete.Value);
            regOptions.edDeletePosition = Convert.ToInt32(spinnerDeletePosition.Value);

            regOptions.RemoveCharactersBackupChecked = checkBoxBackup.Checked;
            regOptions.RemoveCharactersBackupAction = checkBoxBackup.Action;
            
            // In positional modes the checkbox is disabled and forced off, so the remembered
            // choice is stored instead.
            regOptions.removeCharactersByPositionCaseSensitive = checkBoxCaseSensitive.Enabled ? checkBoxCaseSensitive.Checked : oldCheckBoxCaseSensitiveChecked;
            regOptions.RemoveAllSubstrinsIncludingDelimiters = checkBoxIncludingDelimiters.Checked;
            regOptions.RemoveCharactersByPositionDisplayedTextChecked = checkBoxDisplayedText.Checked;
        }

		internal override void LoadSettings(adxRegistry regOptions)
		{
            int method = regOptions.removeCharactersByPositionMethod;
            
            // default 
            radioFirst.Checked = true;
            if (method == 3)
			{
                radioFirst.Checked = true;
			}
            else if (method == 4)
			{
                radioLast.Checked = true;
			}
            else if (method == 5)
			{
                radioBeforeText.Checked = true;
			}
            else if (method == 6)
			{
                radioAfterText.Checked = true;
			}
            else if (method == 7)
			{
                radioDelete.Checked = true;
			}
            else if (method == 8)
			{
                radioRemoveAllSubstrings.Checked = true;
            }

			// The text is always restored, but the item list is replaced only when a stored list
			// exists. Otherwise the designer's items stay.
			comboBoxBeforeText.Text = regOptions.cbBeforeTextRemoveText;
            if (regOptions.cbBeforeTextRemoveItems != null)
            {
                comboBoxBeforeText.Items.Clear();
                comboBoxBeforeText.Items.AddRange(regOptions.cbBeforeTextRemoveItems);
            }
			comboBoxAfterText.Text = regOptions.cbAfterTextRemoveText;
            if (regOptions.cbAfterTextRemoveItems != null)
            {
                comboBoxAfterText.Items.Clear();
                comboBoxAfterText.Items.AddRange(regOptions.cbAfterTextRemoveItems);
            }
            comboBoxFirstDelimiter.Text = regOptions.cbFirstDelimiterRemoveText;
            if (regOptions.cbFirstDelimiterRemoveItems != null)
            {
                comboBoxFirstDelimiter.Items.Clear();
                comboBoxFirstDelimiter.Items.AddRange(regOptions.cbFirstDelimiterRemoveItems);
            }
            comboBoxLastDelimiter.Text = regOptions.cbLastDelimiterRemoveText;
            if (regOptions.cbLastDelimiterRemoveItems != null)
            {
                comboBoxLastDelimiter.Items.Clear();
                comboBoxLastDelimiter.Items.AddRange(regOptions.cbLastDelimiterRemoveItems);
            }
            

            // A stored count outside the spinner's range is replaced with its minimum. For
            // example, a stored 0 becomes 1 for the first, last and delete counts, while the
            // position spinner accepts 0.
            if ((regOptions.edFirst) >= spinnerFirst.Minimum && (regOptions.edFirst) <= spinnerFirst.Maximum)
                spinnerFirst.Value = regOptions.edFirst;
            else
                spinnerFirst.Value = spinnerFirst.Minimum;

            if ((regOptions.edLast) >= spinnerLast.Minimum && (regOptions.edLast) <= spinnerLast.Maximum)
                spinnerLast.Value = regOptions.edLast;
            else
                spinnerLast.Value = spinnerLast.Minimum;

            if ((regOptions.edDelete) >= spinnerDelete.Minimum && (regOptions.edDelete) <= spinnerDelete.Maximum)
                spinnerDelete.Value = regOptions.edDelete;
            else
                spinnerDelete.Value = spinnerDelete.Minimum;

            if ((regOptions.edDeletePosition) >= spinnerDeletePosition.Minimum && (regOptions.edDeletePosition) <= spinnerDeletePosition.Maximum)
                spinnerDeletePosition.Value = regOptions.edDeletePosition;
            else
                spinnerDeletePosition.Value = spinnerDeletePosition.Minimum;

            checkBoxBackup.Checked = regOptions.RemoveCharactersBackupChecked;
            checkBoxBackup.Action = regOptions.RemoveCharactersBackupAction;
            checkBoxIncludingDelimiters.Checked = regOptions.RemoveAllSubstrinsIncludingDelimiters;
            checkBoxDisplayedText.Checked = regOptions.RemoveCharactersByPositionDisplayedTextChecked;
            // The case-sensitive value goes into the remembered field, not directly into the
            // checkbox. UpdateControls then applies it through SetCheckboxCaseSensitive only if a
            // text mode is checked.
            oldCheckBoxCaseSensitiveChecked = regOptions.removeCharactersByPositionCaseSensitive;
            UpdateControls(0);
        }

        private void SetCheckboxCaseSensitive()
        {
            // The text modes enable the checkbox and show the remembered choice.
            if (radioBeforeText.Checked || radioAfterText.Checked || radioRemoveAllSubstrings.Checked)
            {
                checkBoxCaseSensitive.Enabled = true;
                checkBoxCaseSensitive.Checked = oldCheckBoxCaseSensitiveChecked;
            }
            else if (checkBoxCaseSensitive.Enabled)
            {
                // Disabling comes before clearing because checkBoxCaseSensitive_CheckedChanged
                // records only while enabled. This order keeps the forced false out of the
                // remembered value.
                checkBoxCaseSensitive.Enabled = false;
                oldCheckBoxCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
                checkBoxCaseSensitive.Checked = false;
            }
        }

        private void on_SizeChanged(object sender, System.EventArgs e)
        {
            ChangeSizes();
        }

        /// <summary>
        /// Shared handler for the mode radio buttons, the spinners, the text and delimiter boxes,
        /// and the backup checkbox. It saves first and then refreshes the enabled state.
        /// </summary>
        private void onCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveSettings(owner.RegOptions);
            UpdateControls(0);
        }

        private void onButtonRemove_Click(object sender, System.EventArgs e)
        {
            processData();
        }

        private void checkBoxCaseSensitive_CheckedChanged(object sender, System.EventArgs e)
        {
            // Changes made while the checkbox is disabled come only from code, so they are not
            // recorded as the user's choice.
            if (checkBoxCaseSensitive.Enabled)
                oldCheckBoxCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveCharactersByPosition));
			this.labelCharactersDelete = new ObroVik.AddIns.AdxControls.Label();
			this.labelCharactersLast = new ObroVik.AddIns.AdxControls.Label();
			this.labelCharactersFirst = new ObroVik.AddIns.AdxControls.Label();
			this.spinnerDeletePosition = new ObroVik.AddIns.AdxControls.Spinner();
			this.spinnerDelete = new ObroVik.AddIns.AdxControls.Spinner();
			this.radioDelete = new ObroVik.AddIns.AdxControls.RadioButton();
			this.comboBoxAfterText = new ObroVik.AddIns.AdxControls.ComboBox();
			this.radioAfterText = new ObroVik.AddIns.AdxControls.RadioButton();
			this.comboBoxBeforeText = new ObroVik.AddIns.AdxControls.ComboBox();
			this.radioBeforeText = new ObroVik.AddIns.AdxControls.RadioButton();
			this.spinnerLast = new ObroVik.AddIns.AdxControls.Spinner();
			this.radioLast = new ObroVik.AddIns.AdxControls.RadioButton();
			this.spinnerFirst = new ObroVik.AddIns.AdxControls.Spinner();
			this.radioFirst = new ObroVik.AddIns.AdxControls.RadioButton();
			this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
			this.buttonRemove = new ObroVik.AddIns.AdxControls.Button();
			this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
			this.radioRemoveAllSubstrings = new ObroVik.AddIns.AdxControls.RadioButton();
			this.labelFirstDelimiter = new ObroVik.AddIns.AdxControls.Label();
			this.labelLastDelimiter = new ObroVik.AddIns.AdxControls.Label();
			this.comboBoxFirstDelimiter = new ObroVik.AddIns.AdxControls.ComboBox();
			this.comboBoxLastDelimiter = new ObroVik.AddIns.AdxControls.ComboBox();
			this.checkBoxIncludingDelimiters = new ObroVik.AddIns.AdxControls.CheckBox();
			this.checkBoxDisplayedText = new ObroVik.AddIns.AdxControls.CheckBox();
			this.SuspendLayout();
			// 
			// labelCharactersDelete
			// 
			this.labelCharactersDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelCharactersDelete.LabelType = ObroVik.AddIns.AdxControls.LabelType.Element;
			this.labelCharactersDelete.Location = new System.Drawing.Point(129, 321);
			this.labelCharactersDelete.Name = "labelCharactersDelete";
			this.labelCharactersDelete.Size = new System.Drawing.Size(159, 15);
			this.labelCharactersDelete.TabIndex = 172;
			this.labelCharactersDelete.Text = "characters starting at position:";
			this.labelCharactersDelete.Visible = false;
			// 
			// labelCharactersLast
			// 
			this.labelCharactersLast.AutoSize = true;
			this.labelCharactersLast.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelCharactersLast.LabelType = ObroVik.AddIns.AdxControls.LabelType.Element;
			this.labelCharactersLast.Location = new System.Drawing.Point(132, 34);
			this.labelCharactersLast.Name = "labelCharactersLast";
			this.labelCharactersLast.Size = new System.Drawing.Size(54, 15);
			this.labelCharactersLast.TabIndex = 171;
			this.labelCharactersLast.Text = "characters";
			// 
			// labelCharactersFirst
			// 
			this.labelCharactersFirst.AutoSize = true;
			this.labelCharactersFirst.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelCharactersFirst.LabelType = ObroVik.AddIns.AdxControls.LabelType.Element;
			this.labelCharactersFirst.Location = new System.Drawing.Point(132, 4);
			this.labelCharactersFirst.Name = "labelCharactersFirst";
			this.labelCharactersFirst.Size = new System.Drawing.Size(54, 15);
			this.labelCharactersFirst.TabIndex = 170;
			this.labelCharactersFirst.Text = "characters";
			// 
			// spinnerDeletePosition
			// 
			this.spinnerDeletePosition.AllowDecimalValues = false;
			this.spinnerDeletePosition.DecimalPlaces = 0;
			this.spinnerDeletePosition.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerDeletePosition.Location = new System.Drawing.Point(293, 317);
			this.spinnerDeletePosition.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
			this.spinnerDeletePosition.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinnerDeletePosition.Name = "spinnerDeletePosition";
			this.spinnerDeletePosition.SelectAllOnFocus = false;
			this.spinnerDeletePosition.Size = new System.Drawing.Size(42, 24);
			this.spinnerDeletePosition.TabIndex = 169;
			this.spinnerDeletePosition.Text = "1";
			this.spinnerDeletePosition.ThousandsSeparator = false;
			this.spinnerDeletePosition.UseDefaultStyle = true;
			this.spinnerDeletePosition.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerDeletePosition.Visible = false;
			this.spinnerDeletePosition.ValueChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// spinnerDelete
			// 
			this.spinnerDelete.AllowDecimalValues = false;
			this.spinnerDelete.DecimalPlaces = 0;
			this.spinnerDelete.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerDelete.Location = new System.Drawing.Point(78, 317);
			this.spinnerDelete.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
			this.spinnerDelete.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerDelete.Name = "spinnerDelete";
			this.spinnerDelete.SelectAllOnFocus = false;
			this.spinnerDelete.Size = new System.Drawing.Size(45, 24);
			this.spinnerDelete.TabIndex = 168;
			this.spinnerDelete.Text = "1";
			this.spinnerDelete.ThousandsSeparator = false;
			this.spinnerDelete.UseDefaultStyle = true;
			this.spinnerDelete.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerDelete.Visible = false;
			this.spinnerDelete.ValueChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// radioDelete
			// 
			this.radioDelete.AutoSize = true;
			this.radioDelete.Location = new System.Drawing.Point(12, 319);
			this.radioDelete.Name = "radioDelete";
			this.radioDelete.Size = new System.Drawing.Size(54, 19);
			this.radioDelete.TabIndex = 163;
			this.radioDelete.Text = "Delete";
			this.radioDelete.UseDefaultStyle = true;
			this.radioDelete.Visible = false;
			this.radioDelete.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// comboBoxAfterText
			// 
			this.comboBoxAfterText.AllowOnlyNumbers = false;
			this.comboBoxAfterText.AllowPopupWhenTextChanged = true;
			this.comboBoxAfterText.AutoResetErrorMode = true;
			this.comboBoxAfterText.DescriptionWidthPercent = 65;
			this.comboBoxAfterText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.comboBoxAfterText.IsDropDown = false;
			this.comboBoxAfterText.IsSymbolsTyping = false;
			this.comboBoxAfterText.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxAfterText.Items")));
			this.comboBoxAfterText.Location = new System.Drawing.Point(186, 92);
			this.comboBoxAfterText.MaxLength = 32767;
			this.comboBoxAfterText.MaxPopupItemsCount = 10;
			this.comboBoxAfterText.Name = "comboBoxAfterText";
			this.comboBoxAfterText.PasswordChar = '\0';
			this.comboBoxAfterText.Placeholder = null;
			this.comboBoxAfterText.SelectedIndex = -1;
			this.comboBoxAfterText.ShowDropButton = true;
			this.comboBoxAfterText.Size = new System.Drawing.Size(149, 24);
			this.comboBoxAfterText.TabIndex = 167;
			this.comboBoxAfterText.UseDefaultStyle = true;
			this.comboBoxAfterText.Value = "";
			this.comboBoxAfterText.TextChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// radioAfterText
			// 
			this.radioAfterText.AutoSize = true;
			this.radioAfterText.Location = new System.Drawing.Point(12, 94);
			this.radioAfterText.Name = "radioAfterText";
			this.radioAfterText.Size = new System.Drawing.Size(145, 19);
			this.radioAfterText.TabIndex = 162;
			this.radioAfterText.Text = "All characters after text:";
			this.radioAfterText.UseDefaultStyle = true;
			this.radioAfterText.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// comboBoxBeforeText
			// 
			this.comboBoxBeforeText.AllowOnlyNumbers = false;
			this.comboBoxBeforeText.AllowPopupWhenTextChanged = true;
			this.comboBoxBeforeText.AutoResetErrorMode = true;
			this.comboBoxBeforeText.DescriptionWidthPercent = 65;
			this.comboBoxBeforeText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.comboBoxBeforeText.IsDropDown = false;
			this.comboBoxBeforeText.IsSymbolsTyping = false;
			this.comboBoxBeforeText.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxBeforeText.Items")));
			this.comboBoxBeforeText.Location = new System.Drawing.Point(186, 62);
			this.comboBoxBeforeText.MaxLength = 32767;
			this.comboBoxBeforeText.MaxPopupItemsCount = 10;
			this.comboBoxBeforeText.Name = "comboBoxBeforeText";
			this.comboBoxBeforeText.PasswordChar = '\0';
			this.comboBoxBeforeText.Placeholder = null;
			this.comboBoxBeforeText.SelectedIndex = -1;
			this.comboBoxBeforeText.ShowDropButton = true;
			this.comboBoxBeforeText.Size = new System.Drawing.Size(149, 24);
			this.comboBoxBeforeText.TabIndex = 166;
			this.comboBoxBeforeText.UseDefaultStyle = true;
			this.comboBoxBeforeText.Value = "";
			this.comboBoxBeforeText.TextChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// radioBeforeText
			// 
			this.radioBeforeText.AutoSize = true;
			this.radioBeforeText.Location = new System.Drawing.Point(12, 64);
			this.radioBeforeText.Name = "radioBeforeText";
			this.radioBeforeText.Size = new System.Drawing.Size(155, 19);
			this.radioBeforeText.TabIndex = 161;
			this.radioBeforeText.Text = "All characters before text:";
			this.radioBeforeText.UseDefaultStyle = true;
			this.radioBeforeText.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// spinnerLast
			// 
			this.spinnerLast.AllowDecimalValues = false;
			this.spinnerLast.DecimalPlaces = 0;
			this.spinnerLast.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerLast.Location = new System.Drawing.Point(78, 31);
			this.spinnerLast.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
			this.spinnerLast.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerLast.Name = "spinnerLast";
			this.spinnerLast.SelectAllOnFocus = false;
			this.spinnerLast.Size = new System.Drawing.Size(51, 24);
			this.spinnerLast.TabIndex = 165;
			this.spinnerLast.Text = "1";
			this.spinnerLast.ThousandsSeparator = false;
			this.spinnerLast.UseDefaultStyle = true;
			this.spinnerLast.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerLast.ValueChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// radioLast
			// 
			this.radioLast.AutoSize = true;
			this.radioLast.Location = new System.Drawing.Point(12, 33);
			this.radioLast.Name = "radioLast";
			this.radioLast.Size = new System.Drawing.Size(61, 19);
			this.radioLast.TabIndex = 160;
			this.radioLast.Text = "The last";
			this.radioLast.UseDefaultStyle = true;
			this.radioLast.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// spinnerFirst
			// 
			this.spinnerFirst.AllowDecimalValues = false;
			this.spinnerFirst.DecimalPlaces = 0;
			this.spinnerFirst.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerFirst.Location = new System.Drawing.Point(78, 1);
			this.spinnerFirst.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
			this.spinnerFirst.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerFirst.Name = "spinnerFirst";
			this.spinnerFirst.SelectAllOnFocus = false;
			this.spinnerFirst.Size = new System.Drawing.Size(51, 24);
			this.spinnerFirst.TabIndex = 164;
			this.spinnerFirst.Text = "1";
			this.spinnerFirst.ThousandsSeparator = false;
			this.spinnerFirst.UseDefaultStyle = true;
			this.spinnerFirst.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerFirst.ValueChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// radioFirst
			// 
			this.radioFirst.AutoSize = true;
			this.radioFirst.Location = new System.Drawing.Point(12, 3);
			this.radioFirst.Name = "radioFirst";
			this.radioFirst.Size = new System.Drawing.Size(63, 19);
			this.radioFirst.TabIndex = 159;
			this.radioFirst.Text = "The first";
			this.radioFirst.UseDefaultStyle = true;
			this.radioFirst.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// checkBoxBackup
			// 
			this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.BackupAction;
			this.checkBoxBackup.Checked = false;
			this.checkBoxBackup.EnableWorkbookAutoBackup = true;
			this.checkBoxBackup.Location = new System.Drawing.Point(12, 287);
			this.checkBoxBackup.Name = "checkBoxBackup";
			this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
			this.checkBoxBackup.TabIndex = 174;
			this.checkBoxBackup.Text = "Back up worksheet";
			this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Badge = -1;
			this.buttonRemove.BadgeImage = null;
			this.buttonRemove.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonRemove.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
			this.buttonRemove.DisabledBadgeImage = null;
			this.buttonRemove.DisabledImage = null;
			this.buttonRemove.DisabledImageSprite = null;
			this.buttonRemove.DisableTableStyle = false;
			this.buttonRemove.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonRemove.Image = null;
			this.buttonRemove.ImageSprite = null;
			this.buttonRemove.Location = new System.Drawing.Point(257, 285);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(78, 24);
			this.buttonRemove.TabIndex = 175;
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
			this.checkBoxCaseSensitive.Location = new System.Drawing.Point(12, 257);
			this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
			this.checkBoxCaseSensitive.Size = new System.Drawing.Size(96, 19);
			this.checkBoxCaseSensitive.TabIndex = 173;
			this.checkBoxCaseSensitive.Text = "Case-sensitive";
			this.checkBoxCaseSensitive.UseDefaultStyle = true;
			this.checkBoxCaseSensitive.UseVisualStyleBackColor = false;
			this.checkBoxCaseSensitive.CheckedChanged += new System.EventHandler(this.checkBoxCaseSensitive_CheckedChanged);
			// 
			// radioRemoveAllSubstrings
			// 
			this.radioRemoveAllSubstrings.AutoSize = true;
			this.radioRemoveAllSubstrings.Location = new System.Drawing.Point(12, 124);
			this.radioRemoveAllSubstrings.Name = "radioRemoveAllSubstrings";
			this.radioRemoveAllSubstrings.Size = new System.Drawing.Size(136, 19);
			this.radioRemoveAllSubstrings.TabIndex = 163;
			this.radioRemoveAllSubstrings.Text = "Remove all substrings";
			this.radioRemoveAllSubstrings.UseDefaultStyle = true;
			this.radioRemoveAllSubstrings.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// labelFirstDelimiter
			// 
			this.labelFirstDelimiter.AutoSize = true;
			this.labelFirstDelimiter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelFirstDelimiter.LabelType = ObroVik.AddIns.AdxControls.LabelType.Element;
			this.labelFirstDelimiter.Location = new System.Drawing.Point(29, 156);
			this.labelFirstDelimiter.Name = "labelFirstDelimiter";
			this.labelFirstDelimiter.Size = new System.Drawing.Size(45, 15);
			this.labelFirstDelimiter.TabIndex = 177;
			this.labelFirstDelimiter.Text = "between";
			// 
			// labelLastDelimiter
			// 
			this.labelLastDelimiter.AutoSize = true;
			this.labelLastDelimiter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelLastDelimiter.LabelType = ObroVik.AddIns.AdxControls.LabelType.Element;
			this.labelLastDelimiter.Location = new System.Drawing.Point(200, 156);
			this.labelLastDelimiter.Name = "labelLastDelimiter";
			this.labelLastDelimiter.Size = new System.Drawing.Size(20, 15);
			this.labelLastDelimiter.TabIndex = 178;
			this.labelLastDelimiter.Text = "and";
			// 
			// comboBoxFirstDelimiter
			// 
			this.comboBoxFirstDelimiter.AllowOnlyNumbers = false;
			this.comboBoxFirstDelimiter.AllowPopupWhenTextChanged = true;
			this.comboBoxFirstDelimiter.AutoResetErrorMode = true;
			this.comboBoxFirstDelimiter.DescriptionWidthPercent = 65;
			this.comboBoxFirstDelimiter.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.comboBoxFirstDelimiter.IsDropDown = false;
			this.comboBoxFirstDelimiter.IsSymbolsTyping = false;
			this.comboBoxFirstDelimiter.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxFirstDelimiter.Items")));
			this.comboBoxFirstDelimiter.Location = new System.Drawing.Point(82, 152);
			this.comboBoxFirstDelimiter.MaxLength = 32767;
			this.comboBoxFirstDelimiter.MaxPopupItemsCount = 10;
			this.comboBoxFirstDelimiter.Name = "comboBoxFirstDelimiter";
			this.comboBoxFirstDelimiter.PasswordChar = '\0';
			this.comboBoxFirstDelimiter.Placeholder = null;
			this.comboBoxFirstDelimiter.SelectedIndex = -1;
			this.comboBoxFirstDelimiter.ShowDropButton = true;
			this.comboBoxFirstDelimiter.Size = new System.Drawing.Size(104, 24);
			this.comboBoxFirstDelimiter.TabIndex = 165;
			this.comboBoxFirstDelimiter.UseDefaultStyle = true;
			this.comboBoxFirstDelimiter.Value = "";
			this.comboBoxFirstDelimiter.TextChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// comboBoxLastDelimiter
			// 
			this.comboBoxLastDelimiter.AllowOnlyNumbers = false;
			this.comboBoxLastDelimiter.AllowPopupWhenTextChanged = true;
			this.comboBoxLastDelimiter.AutoResetErrorMode = true;
			this.comboBoxLastDelimiter.DescriptionWidthPercent = 65;
			this.comboBoxLastDelimiter.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.comboBoxLastDelimiter.IsDropDown = false;
			this.comboBoxLastDelimiter.IsSymbolsTyping = false;
			this.comboBoxLastDelimiter.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxLastDelimiter.Items")));
			this.comboBoxLastDelimiter.Location = new System.Drawing.Point(229, 152);
			this.comboBoxLastDelimiter.MaxLength = 32767;
			this.comboBoxLastDelimiter.MaxPopupItemsCount = 10;
			this.comboBoxLastDelimiter.Name = "comboBoxLastDelimiter";
			this.comboBoxLastDelimiter.PasswordChar = '\0';
			this.comboBoxLastDelimiter.Placeholder = null;
			this.comboBoxLastDelimiter.SelectedIndex = -1;
			this.comboBoxLastDelimiter.ShowDropButton = true;
			this.comboBoxLastDelimiter.Size = new System.Drawing.Size(104, 24);
			this.comboBoxLastDelimiter.TabIndex = 166;
			this.comboBoxLastDelimiter.UseDefaultStyle = true;
			this.comboBoxLastDelimiter.Value = "";
			this.comboBoxLastDelimiter.TextChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			// 
			// checkBoxIncludingDelimiters
			// 
			this.checkBoxIncludingDelimiters.AutoSize = true;
			this.checkBoxIncludingDelimiters.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxIncludingDelimiters.Checked = true;
			this.checkBoxIncludingDelimiters.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxIncludingDelimiters.Location = new System.Drawing.Point(29, 184);
			this.checkBoxIncludingDelimiters.Name = "checkBoxIncludingDelimiters";
			this.checkBoxIncludingDelimiters.Size = new System.Drawing.Size(126, 19);
			this.checkBoxIncludingDelimiters.TabIndex = 167;
			this.checkBoxIncludingDelimiters.Text = "Including delimiters";
			this.checkBoxIncludingDelimiters.UseDefaultStyle = true;
			this.checkBoxIncludingDelimiters.UseVisualStyleBackColor = false;
			// 
			// checkBoxDisplayedText
			// 
			this.checkBoxDisplayedText.AutoSize = true;
			this.checkBoxDisplayedText.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxDisplayedText.Location = new System.Drawing.Point(12, 227);
			this.checkBoxDisplayedText.Name = "checkBoxDisplayedText";
			this.checkBoxDisplayedText.Size = new System.Drawing.Size(95, 19);
			this.checkBoxDisplayedText.TabIndex = 172;
			this.checkBoxDisplayedText.Text = "Displayed text";
			this.checkBoxDisplayedText.UseDefaultStyle = true;
			this.checkBoxDisplayedText.UseVisualStyleBackColor = false;
			// 
			// RemoveCharactersByPosition
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.checkBoxDisplayedText);
			this.Controls.Add(this.checkBoxIncludingDelimiters);
			this.Controls.Add(this.comboBoxLastDelimiter);
			this.Controls.Add(this.comboBoxFirstDelimiter);
			this.Controls.Add(this.labelLastDelimiter);
			this.Controls.Add(this.labelFirstDelimiter);
			this.Controls.Add(this.radioRemoveAllSubstrings);
			this.Controls.Add(this.checkBoxCaseSensitive);
			this.Controls.Add(this.checkBoxBackup);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.labelCharactersDelete);
			this.Controls.Add(this.labelCharactersLast);
			this.Controls.Add(this.labelCharactersFirst);
			this.Controls.Add(this.spinnerDeletePosition);
			this.Controls.Add(this.spinnerDelete);
			this.Controls.Add(this.radioDelete);
			this.Controls.Add(this.comboBoxAfterText);
			this.Controls.Add(this.radioAfterText);
			this.Controls.Add(this.comboBoxBeforeText);
			this.Controls.Add(this.radioBeforeText);
			this.Controls.Add(this.spinnerLast);
			this.Controls.Add(this.radioLast);
			this.Controls.Add(this.spinnerFirst);
			this.Controls.Add(this.radioFirst);
			this.Name = "RemoveCharactersByPosition";
			this.Size = new System.Drawing.Size(350, 349);
			this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
