/*
 * The options step of the table-merge wizard: it fills its controls from the shared
 * Options.Instance settings and writes every control change straight back to Options.Instance. The
 * constructor chooses infotip images by scenario type, then calls Initialize to load settings and
 * applyLanguage to replace the designer texts with localized ones. Enabled states chain together:
 * the duplicate-row radios follow the duplicate checkbox, the added-row color controls follow
 * either add checkbox, and the update controls follow whether any merge updating item has a
 * lookup. Validate prepares the scenario and asks the user about a backup and outside data; it
 * returns whether to continue.
 */
using System;
using System.Linq;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.MultiMergeTables
{
    public partial class OptionsTab : CustomTab
    {
        #region New methods and fields

        public OptionsTab(MtwWizard wizard) : base(wizard, WizardTabId.OptionsTab)
        {
            // Must run first, because every later step sets properties on the controls it creates.
            InitializeComponent();
            // InfoTips
            switch (owner.ScenarioType)
            {
                // Only these two scenario types assign sprites; for any other scenario the
                // infotips keep the SuperTipImage loaded from resources.
                case ScenarioType.MergeMasterFromMultipleLookupTables:
                    infoTipDuplicateEnd.SuperTipImageSprite = AddinDPISprites_MLs.Add_dupe_to_the_end;
                    infoTipNonMatching.SuperTipImageSprite = AddinDPISprites_MLs.Add_non_matching_rows;
                    infoTipDuplicateInsert.SuperTipImageSprite = AddinDPISprites_MLs.Insert_dupe;
                    break;
                case ScenarioType.MergeSeveralTablesFromSingleLookupTable:
                    infoTipDuplicateEnd.SuperTipImageSprite = AddinDPISprites_MsL.Add_dupe_to_the_end;
                    infoTipNonMatching.SuperTipImageSprite = AddinDPISprites_MsL.Add_non_matching_rows;
                    infoTipDuplicateInsert.SuperTipImageSprite = AddinDPISprites_MsL.Insert_dupe;
                    break;
            }

            infoBox1.ImageSprite = ObroVik.AddIns.Common.DPISprites.InfoRed;

            // Step is fixed at 7, so the step painter draws this tab as step 7.
            stepsPainter.LineStep = Step;
            // Setting Checked here fires the CheckedChanged handlers, which write the same values
            // back into Options.Instance and adjust dependent Enabled states.
            Initialize();
            applyLanguage();
        }

        private void applyLanguage()
        {
            checkBoxSetBackColor.Text = Localization.ui.chSetBackColorPropertiesCaption;
            checkBoxSetBackColorAdditional.Text = Localization.ui.chSetBackColorForAdditionalRows;
            checkBoxUpdateIfContainsData.Text = Localization.ui.chUpdateIfContainsDataPropertiesCaption;
            checkBoxUpdateOnlyEmpty.Text = Localization.ui.chUpdateOnlyEmptyPropertiesCaption;
            checkBoxAddStatus.Text = Localization.ui.chAddStatusPropertiesCaption;
            radioAddDuplicateRowsToNext.Text = Localization.ui.chAddDuplicateRowsToNextPropertiesCaption;
            radioAddDuplicateRowsToEnd.Text = Localization.ui.chAddDuplicateRowsToEndPropertiesCaption;
            checkBoxAddDuplicateRows.Text = Localization.ui.chAddDuplicateRowsPropertiesCaption;
            checkBoxAddNewRows.Text = Localization.ui.chAddNewRowsPropertiesCaption;

            colorPickerUpdatedValues.Text = Localization.ui.edUpdatedValuesColorAutomaticColorButtonCaption;
            labelHighlight.Text = Localization.ui.labelControl3Text;
            labelUpdate.Text = Localization.ui.labelControl2Text; 
            labelAdd.Text = Localization.ui.labelControl1Text1;

            // The caption comes from StepCaptionText, and the step text is cleared.
            wizardStepControl.CaptionText = StepCaptionText;
            wizardStepControl.StepText = string.Empty;

            infoLabel.Text = Localization.messages.msgLookupTableFormatingNotUsed;
        }

        internal override void Initialize()
        {
            base.Initialize();

            checkBoxAddNewRows.Checked = Options.Instance.AddNewRowsToTheEnd;
            checkBoxAddDuplicateRows.Checked = Options.Instance.AddDuplicateRows;

            // The placement radios can only be used while duplicate rows are being added.
            radioAddDuplicateRowsToEnd.Enabled = radioAddDuplicateRowsToNext.Enabled = Options.Instance.AddDuplicateRows;
            // Chained assignment: if AddDuplicateRowsToTheEnd is true, the End radio is checked
            // and Next is unchecked; if false, the reverse.
            radioAddDuplicateRowsToNext.Checked = !(radioAddDuplicateRowsToEnd.Checked = Options.Instance.AddDuplicateRowsToTheEnd);

            checkBoxAddStatus.Checked = Options.Instance.AddStatusColumn;
            checkBoxUpdateOnlyEmpty.Checked = Options.Instance.UpdateOnlyEmptyCells;
            checkBoxUpdateIfContainsData.Checked = Options.Instance.UpdateIfLookupContainsData;
            checkBoxSetBackColor.Checked = Options.Instance.SetColorOfUpdatedCells;
            colorPickerUpdatedValues.Color = Options.Instance.UpdatedValuesColor;

            checkBoxSetBackColorAdditional.Checked = Options.Instance.SetColorForAdditionalRows;
            // The same rule as in both add-row handlers: enabled when new rows or duplicate rows
            // are added.
            checkBoxSetBackColorAdditional.Enabled = checkBoxAddNewRows.Checked || checkBoxAddDuplicateRows.Checked;
            colorPickerAdditionalRows.Color = Options.Instance.AdditionalRowsColor;
            colorPickerAdditionalRows.Enabled = checkBoxAddNewRows.Checked || checkBoxAddDuplicateRows.Checked;

            // Runs last, so its lookup-based rule sets the final Enabled state of the four update
            // controls, including the color picker that the SetBackColor handler enabled or
            // disabled above.
            updateControls();
        }

        #region Properties

        public override int Step
        {
            get
            {
                return 7;
            }
        }

        public override string StepCaptionText
        {
            get { return Localization.ui.txtOptionsTab; }
        }
        #endregion

        internal override bool Validate()
        {
            ActionProcess.Instance.PrepareWizardScenario(ActionProcess.Instance.WizardScenario);
            var dialogResult = ActionProcess.Instance.CheckBackupCopy();
            // Only a Yes or No answer continues; any other dialog result stops here.
            bool cont = dialogResult == System.Windows.Forms.DialogResult.Yes || dialogResult == System.Windows.Forms.DialogResult.No;
            if (cont)
            {
                // Outside data is checked only when an option adds rows or a status column, since
                // only these grow the table.
                if (Options.Instance.AddNewRowsToTheEnd || Options.Instance.AddDuplicateRows || Options.Instance.AddStatusColumn)
                {
                    if (ActionProcess.Instance.CheckOutsideData())
                    {
                        // Continues only if the user answers OK to the warning; Cancel returns
                        // false.
                        cont = Messages.ShowQuestion(AddinManager.Instance.Icon, string.Format(Localization.messages.msgWarningOutsideData, AddinManager.Instance.WizardCaption), AddinManager.Instance.WizardCaption, System.Windows.Forms.MessageBoxButtons.OKCancel, "") == System.Windows.Forms.DialogResult.OK;
                    }
                }
            }
            
            if (cont)
            {
                // The scenario is named only when the step is allowed to continue.
                ActionProcess.Instance.WizardScenario.Name = ActionProcess.WizardScenarioName;
            }

            return cont;
        }

        private void updateControls()
        {
            bool enabled = false;
            MergeSettingsItems updatingItems = ActionProcess.Instance.MergeSettings.UpdatingItems;
            if (updatingItems != null)
            {
                // True when at least one updating item has a non-null Lookup; a null collection or
                // one with no lookups leaves all four controls disabled.
                enabled = updatingItems.Count(item => item.Lookup != null) > 0;
            }
            checkBoxUpdateOnlyEmpty.Enabled = enabled;
            checkBoxUpdateIfContainsData.Enabled = enabled;
            checkBoxSetBackColor.Enabled = enabled;
            colorPickerUpdatedValues.Enabled = enabled;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Stores the option, then recomputes the shared Enabled rule for the added-row color
        /// controls.
        /// </summary>
        private void onCheckBoxAddNewRows_CheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.AddNewRowsToTheEnd = checkBoxAddNewRows.Checked;
            checkBoxSetBackColorAdditional.Enabled = checkBoxAddNewRows.Checked || checkBoxAddDuplicateRows.Checked;
            colorPickerAdditionalRows.Enabled = checkBoxAddNewRows.Checked || checkBoxAddDuplicateRows.Checked;

        }

        /// <summary>
        /// Besides storing the option, this enables or disables both placement radios and the
        /// added-row color controls.
        /// </summary>
        private void onCheckBoxAddDuplicateRows_CheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.AddDuplicateRows = checkBoxAddDuplicateRows.Checked;
            radioAddDuplicateRowsToEnd.Enabled = radioAddDuplicateRowsToNext.Enabled = checkBoxAddDuplicateRows.Checked;
            checkBoxSetBackColorAdditional.Enabled = checkBoxAddNewRows.Checked || checkBoxAddDuplicateRows.Checked;
            colorPickerAdditionalRows.Enabled = checkBoxAddNewRows.Checked || checkBoxAddDuplicateRows.Checked;
        }

        private void onRadioAddDuplicateRowsToEnd_CheckedChanged(object sender, EventArgs e)
        {
            // Example: when End becomes checked, AddDuplicateRowsToTheEnd becomes true and Next is
            // unchecked, so the option and both radios stay in step.
            radioAddDuplicateRowsToNext.Checked = !(Options.Instance.AddDuplicateRowsToTheEnd = radioAddDuplicateRowsToEnd.Checked);
        }

        private void onRadioAddDuplicateRowsToNext_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the End handler: Next checked stores false and unchecks End.
            radioAddDuplicateRowsToEnd.Checked = Options.Instance.AddDuplicateRowsToTheEnd = !radioAddDuplicateRowsToNext.Checked;
        }

        private void onCheckBoxAddStatus_CheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.AddStatusColumn = checkBoxAddStatus.Checked;
        }

        private void onCheckBoxUpdateOnlyEmpty_CheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.UpdateOnlyEmptyCells = checkBoxUpdateOnlyEmpty.Checked;
        }

        private void onCheckBoxUpdateIfContainsData_CheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.UpdateIfLookupContainsData = checkBoxUpdateIfContainsData.Checked;
        }

        private void onCheckBoxSetBackColor_CheckedChanged(object sender, EventArgs e)
        {
            // The picker is enabled together with the checkbox here, but updateControls can
            // disable it again when no updating item has a lookup.
            Options.Instance.SetColorOfUpdatedCells = checkBoxSetBackColor.Checked;
            colorPickerUpdatedValues.Enabled = checkBoxSetBackColor.Checked;
        }

        /// <summary>
        /// Re-evaluates the update controls whenever the tab is reparented, so their Enabled state
        /// reflects the merge settings at that time.
        /// </summary>
        private void on_ParentChanged(object sender, EventArgs e)
        {
            updateControls();
        }

        private void onColorPickerUpdatedValues_ColorChanged(object sender, EventArgs e)
        {
            // Stores the picked color so the shared options hold the highlight color for updated
            // cells.
            Options.Instance.UpdatedValuesColor = colorPickerUpdatedValues.Color;

            colorPickerUpdatedValues.Color = colorPickerUpdatedValues.Color;
        }
        #endregion

        private void onCheckBoxSetBackColorAdditional_CheckedChanged(object sender, EventArgs e)
        {
            // Stored as given; the checkbox itself is only enabled while new or duplicate rows are
            // added.
            Options.Instance.SetColorForAdditionalRows = checkBoxSetBackColorAdditional.Checked;
        }

        private void onColorPickerAdditionalRows_ColorChanged(object sender, EventArgs e)
        {
            // Stores the picked color for added rows in the shared options.
            Options.Instance.AdditionalRowsColor = colorPickerAdditionalRows.Color;
        }

    }
}
