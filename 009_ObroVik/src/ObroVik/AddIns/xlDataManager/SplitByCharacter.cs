/*
 * Shows a tab panel where the user picks delimiters and split options, then turns those choices
 * into a SplitTextOperation and passes it to SplitTextOperation.processData. Settings go both ways
 * through owner.RegOptions: LoadSettings fills the controls, and the change handlers call
 * SaveSettings and then UpdateControls. UpdateControls decides which controls are enabled from the
 * checkbox states. The Case-sensitive choice is held in oldCheckBoxCaseSensitiveChecked while that
 * box is disabled, so it can be restored and saved.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using ObroVik.AddIns;
using ObroVik.AddIns.xlDataManager.Localization;

namespace ObroVik.AddIns.xlDataManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class SplitByCharacter : TabPanel
    {
        internal override string HelpTopic
        {
            get { return strings.SplitByCharactersHelpTopic; }
        }

        internal override Icon TabIcon
        {
            get
            {
                // Builds a new 16-pixel icon, scaled to the panel's DPI, on each read.
                return new Icon(AddinImages.split_by_characters_all_16_112,
                    ObroVik.AddIns.Common.DPIUtils.GetDPISize(16, DPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(16, DPI));
            }
        }

        /// <summary>
        /// Remembers the user's Case-sensitive choice while SetCheckboxCaseSensitive has forced the
        /// box off and disabled it, so the choice can be restored and saved.
        /// </summary>
        bool oldCheckBoxCaseSensitiveChecked = false;
        /// <summary>
        /// Set while LoadSettings assigns controls. Each assignment can raise CheckedChanged, and
        /// the handler would then call SaveSettings and write default values over registry fields
        /// that are not loaded yet.
        /// </summary>
        bool loadSettingsInProgress = false;

        public SplitByCharacter(DataManagerControl template)
            : base(template, ProcessAction.SplitByCharacters)
        {
            // Controls must exist before the language, DPI and settings steps below touch them.
            InitializeComponent();

            // Worksheet auto-backup is offered only when the add-in flag and the auto-backup
            // setting are both on.
            checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;

            infoTip.SuperTipImageSprite = AddinDPISprites.Choose_how_to_split_cells;

            applyLanguage();
            ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this, true);

            LoadSettings(owner.RegOptions);
            ObroVik.AddIns.Common.AutoBackup.OnAutoBackupSettingsChanged += OnAutoBackupSettingsChanged;
        }

        /// <summary>
        /// Runs on a static auto-backup event and reapplies the saved backup action along with the
        /// enabled flag.
        /// </summary>
        private void OnAutoBackupSettingsChanged()
        {
            checkBoxBackup.EnableWorkbookAutoBackup = ObroVik.AddIns.Common.AutoBackup.Enabled ;
            checkBoxBackup.Action = owner.RegOptions.SplitTextBackupAction;
        }

        internal override System.Drawing.Size DpiDefaultSize
        {
            get { return new Size(ObroVik.AddIns.Common.DPIUtils.GetDPISize(DPI, 338), ObroVik.AddIns.Common.DPIUtils.GetDPISize(DPI, 349)); }
        }

        private void applyLanguage()
        {
            checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
            buttonSplit.Text = ui.bSplitText;
            labelHowToSplit.Text = ui.lHowToSplit;
            radioColumns.Text = ui.rColumns;
            radioRows.Text = ui.rRows;
            checkBoxTreat.Text = ui.cbTreat;
            checkBoxCustom.Text = ui.cbCustom;
            checkBoxLineBreak.Text = ui.cbLineBreak;
            checkBoxSemicolon.Text = ui.cbSemicolon;
            checkBoxSpace.Text = ui.cbSpace;
            checkBoxComma.Text = ui.cbComma;
            checkBoxDisplayedText.Text = ui.chbDisplayText;
            checkBoxCaseSensitive.Text = ui.chbCaseSensitive;
        }

        /// <summary>
        /// Stretches the custom-text combo to the right edge of the owner's content. For example, a
        /// content width of 338, an X of 176 and an indent of 15 give a width of 147.
        /// </summary>
        internal override void ChangeSizes()
        {
            try
            {
                SuspendLayout();
                int rightIndent = ObroVik.AddIns.Common.DPIUtils.GetDefaultPanelRightIndent(this.DPI);
                comboBoxCustomText.Size = new Size(owner.ContentWidth - comboBoxCustomText.Location.X - rightIndent, comboBoxCustomText.Height);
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
        /// Focuses Split when it can run; otherwise focuses the first delimiter box.
        /// </summary>
        internal override void ShownFocus()
        {
            if (buttonSplit.Enabled)
            {
                buttonSplit.Focus();
            }
            else
            {
                checkBoxComma.Focus();
            }
        }

        internal override void ValidatePane(ObroVik.AddIns.Common.AdxThreadInfo thr)
        {
            // An unactivated copy with no trial days left disables Split. Otherwise the normal
            // enable rules are recomputed.
            if (!thr.ActivatedVersion && thr.TrialDays <= 0)
            {
                buttonSplit.Enabled = false;
            }
            else
            {
                UpdateControls(1);
            }
        }

        /// <summary>
        /// Split is enabled only when at least one delimiter box is checked. If Custom is checked,
        /// its text must also be non-empty; empty text focuses the combo and marks it red.
        /// </summary>
        internal override void UpdateControls(int value)
        {
            comboBoxCustomText.Enabled = checkBoxCustom.Checked;
            bool check = true;
            if (!checkBoxComma.Checked && !checkBoxSpace.Checked && !checkBoxSemicolon.Checked && !checkBoxLineBreak.Checked && !checkBoxCustom.Checked)
            {
                check = false;
            }

            if (checkBoxCustom.Checked && String.IsNullOrEmpty(comboBoxCustomText.Text))
            {
                comboBoxCustomText.Focus();
                comboBoxCustomText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.RedBorderAndBackground;
                check = false;
            }

            buttonSplit.Enabled = check;
            // The position radios only have meaning while Keep delimiters is checked.
            radioAtTheBeginning.Enabled = checkBoxKeepDelimiters.Checked;
            radioAtTheEnd.Enabled = checkBoxKeepDelimiters.Checked;
            SetCheckboxCaseSensitive();
        }

        /// <summary>
        /// With Custom off, the first call saves the current choice, then disables and unchecks the
        /// box. The Enabled guard stops later calls from overwriting the saved value with the
        /// forced false. With Custom on, the box is re-enabled and restored. For example, if the
        /// box is checked and Custom is cleared, the stored value becomes true and the box becomes
        /// false; checking Custom again sets the box back to true.
        /// </summary>
        private void SetCheckboxCaseSensitive()
        {
            if (!checkBoxCustom.Checked)
            {
                if (checkBoxCaseSensitive.Enabled)
                {
                    checkBoxCaseSensitive.Enabled = false;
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
        /// Makes the owner treat Split as this panel's action button, with the backup checkbox
        /// placed to its left. The panel is resized first.
        /// </summary>
        internal override void SetActionButton()
        {
            if (owner == null)
            {
                return;
            }

            on_SizeChanged(this, EventArgs.Empty);
            owner.ActionButton = buttonSplit;
            owner.ActionButtonParent = this;

            owner.ControlBeforeActionButtonOnLeft = true;
            owner.ControlBeforeActionButton = this.checkBoxBackup;
            buttonSplit.Focus();
        }


        /// <summary>
        /// Keep delimiters unchecked gives Lost. When checked, the beginning radio gives
        /// BeforeText, the end radio gives AfterText, and neither gives Lost.
        /// </summary>
        private SplitTextOperation.DelimitersBehaviour KeepDelimeters
        {
            get
            {
                if (this.checkBoxKeepDelimiters.Checked)
                {
                    if (this.radioAtTheBeginning.Checked)
                    {
                        return SplitTextOperation.DelimitersBehaviour.BeforeText;
                    }
                    else if (this.radioAtTheEnd.Checked)
                    {
                        return SplitTextOperation.DelimitersBehaviour.AfterText;
                    }
                    else
                    {
                        return SplitTextOperation.DelimitersBehaviour.Lost;
                    }
                }

                return SplitTextOperation.DelimitersBehaviour.Lost;
            }
        }

        /// <summary>
        /// Builds the operation from the control state at the moment of the call. Delimiters are
        /// added in a fixed order, so comma plus line break gives ",", Environment.NewLine and a
        /// bare LF.
        /// </summary>
        private SplitTextOperation getOperation()
        {
            var operation = new SplitTextOperation(owner.selectRangeControllerItem, this)
            {
                Method = SplitTextOperation.SplitMethod.ByCharacter
            };

            List<string> delimiters = new List<string>();
            if (checkBoxComma.Checked)
            {
                delimiters.Add(",");
            }

            if (checkBoxSpace.Checked)
            {
                delimiters.Add(" ");
            }

            // Nonbreaking space
            if (checkBoxSpace.Checked)
            {
                delimiters.Add(Convert.ToChar(160).ToString());
            }

            if (checkBoxSemicolon.Checked)
            {
                delimiters.Add(";");
            }

            if (checkBoxLineBreak.Checked)
            {
                // Both the platform newline and a lone LF are added, so cells broken by either
                // form are split.
                delimiters.Add(Environment.NewLine);
                delimiters.Add(Convert.ToChar(10).ToString());
            }

            if (checkBoxCustom.Checked)
            {
                // The combo's Symbols list is used only when its text is non-empty.
                List<string> customSymbols = string.IsNullOrEmpty(comboBoxCustomText.Text) ? null : comboBoxCustomText.Symbols;
                if (customSymbols != null)
                {
                    delimiters.AddRange(customSymbols);
                }
            }

            operation.Delimiters = delimiters.ToArray();
            operation.TreatSeveralDelimitersAsOne = checkBoxTreat.Checked;
            operation.Direction = radioColumns.Checked ? SplitTextOperation.SplitDirection.Columns : SplitTextOperation.SplitDirection.Rows;
            operation.KeepDelimiters = this.KeepDelimeters;
            operation.isHandleDisplayedText = checkBoxDisplayedText.Checked;
            operation.CaseSensitive = checkBoxCaseSensitive.Checked;

            return operation;
        }

        /// <summary>
        /// Returns early during LoadSettings so that half-loaded control values are not written
        /// back.
        /// </summary>
        internal override void SaveSettings(adxRegistry regOptions)
        {
            if (this.loadSettingsInProgress)
            {
                return;
            }

            // Direction is stored as 0 for columns and 1 for rows.
            regOptions.splitDirectionMethodByCharacters = radioColumns.Checked ? 0 : 1;
            regOptions.cbComma = checkBoxComma.Checked;
            regOptions.cbSpace = checkBoxSpace.Checked;
            regOptions.cbSemicolon = checkBoxSemicolon.Checked;
            regOptions.cbLineBreak = checkBoxLineBreak.Checked;
            regOptions.cbCustom = checkBoxCustom.Checked;
            regOptions.cbTreat = checkBoxTreat.Checked;
            regOptions.cbCustomText = comboBoxCustomText.Text;
            regOptions.cbCustomTextItems = Common.ComboboxItemsToArray(comboBoxCustomText);
            regOptions.SplitTextBackupChecked = checkBoxBackup.Checked;
            regOptions.SplitTextBackupAction = checkBoxBackup.Action;
            regOptions.KeepDelimitersChars = this.checkBoxKeepDelimiters.Checked;
            regOptions.KeepDelimitersAtTheBeginningChars = this.radioAtTheBeginning.Checked;
            regOptions.KeepDelimitersAtTheEndChars = this.radioAtTheEnd.Checked;
            regOptions.SplitTexDisplayedTextChecked = this.checkBoxDisplayedText.Checked;
            // When the box is disabled, the remembered choice is stored instead of the forced
            // false.
            regOptions.SplitTextCaseSensitiveChecked = checkBoxCaseSensitive.Enabled ? checkBoxCaseSensitive.Checked : oldCheckBoxCaseSensitiveChecked;
        }

        internal override void LoadSettings(adxRegistry regOptions)
        {
            this.loadSettingsInProgress = true;

            // A value other than 0 or 1 assigns false to both radios.
            radioColumns.Checked = regOptions.splitDirectionMethodByCharacters == 0;
            radioRows.Checked = regOptions.splitDirectionMethodByCharacters == 1;
            checkBoxComma.Checked = regOptions.cbComma ;
            checkBoxSpace.Checked = regOptions.cbSpace;
            checkBoxSemicolon.Checked = regOptions.cbSemicolon;
            checkBoxLineBreak.Checked = regOptions.cbLineBreak;
            checkBoxCustom.Checked = regOptions.cbCustom;
            checkBoxTreat.Checked = regOptions.cbTreat ;
            comboBoxCustomText.Text = regOptions.cbCustomText;
            // A null item list keeps the combo's designer items instead of clearing them.
            if (regOptions.cbCustomTextItems != null)
            {
                comboBoxCustomText.Items.Clear();
                comboBoxCustomText.Items.AddRange(regOptions.cbCustomTextItems);
            }

            checkBoxBackup.Checked = regOptions.SplitTextBackupChecked;
            checkBoxBackup.Action = regOptions.SplitTextBackupAction;
            this.checkBoxKeepDelimiters.Checked = regOptions.KeepDelimitersChars;
            this.radioAtTheBeginning.Checked = regOptions.KeepDelimitersAtTheBeginningChars;
            this.radioAtTheEnd.Checked = regOptions.KeepDelimitersAtTheEndChars;
            // Falls back to At the end when neither position was stored, so a checked Keep
            // delimiters has a position.
            if (!this.radioAtTheBeginning.Checked && !this.radioAtTheEnd.Checked)
            {
                this.radioAtTheEnd.Checked = true;
            }
            this.checkBoxDisplayedText.Checked = regOptions.SplitTexDisplayedTextChecked;
            // Only the remembered value is set here. When Custom is checked, UpdateControls copies
            // it onto the box through SetCheckboxCaseSensitive.
            oldCheckBoxCaseSensitiveChecked = regOptions.SplitTextCaseSensitiveChecked;
            UpdateControls(0);
            // Cleared only after UpdateControls, so any handlers that fire during it also skip
            // saving.
            this.loadSettingsInProgress = false;
        }

        private void on_SizeChanged(object sender, EventArgs e)
        {
            ChangeSizes();
        }

        /// <summary>
        /// Shared by the delimiter boxes, Treat, both direction radios and the backup settings. It
        /// saves before updating so the registry follows every click.
        /// </summary>
        private void onCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings(owner.RegOptions);
            UpdateControls(0);
            // Keeps columns and rows exclusive. Setting the other radio re-enters this handler,
            // which then assigns a value the sender already has, so the chain ends. For example,
            // checking Rows sets Columns to false, and the re-entry sets Rows to true, which it
            // already is.
            if (sender == this.radioColumns)
            {
                this.radioRows.Checked = !this.radioColumns.Checked;
            }

            if (sender == this.radioRows)
            {
                this.radioColumns.Checked = !this.radioRows.Checked;
            }
        }

        private bool forceChangeText = false;
        /// <summary>
        /// Re-evaluates Split as the custom text changes, unless forceChangeText is set.
        /// </summary>
        private void onComboBox_TextChanged(object sender, EventArgs e)
        {
            if (forceChangeText)
            {
                return;
            }

            UpdateControls(0);
        }

        private void onButtonSplit_Click(object sender, EventArgs e)
        {
            // new custom symbol, need to record it
            if (checkBoxCustom.Checked && !String.IsNullOrEmpty(comboBoxCustomText.Text))
            {
                Common.AddValueToComboboxItems(comboBoxCustomText, comboBoxCustomText.Text);
            }

            // processData receives the backup checkbox along with the operation, owner and data
            // manager.
            SplitTextOperation.processData(getOperation(), this, owner, dataManager, checkBoxBackup);
        }

        /// <summary>
        /// Flags an empty custom text red before the text is applied, and clears the mark once text
        /// is present. UpdateControls sets the red mark but does not clear it.
        /// </summary>
        private void onComboBox_TextChanging(object sender, ObroVik.AddIns.AdxControls.TextChangingEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewText))
            {
                comboBoxCustomText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.RedBorderAndBackground;
            }
            else
            {
                comboBoxCustomText.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            }
        }

        private void radioAtTheBeginning_CheckedChanged(object sender, EventArgs e)
        {
            this.radioAtTheEnd.Checked = !this.radioAtTheBeginning.Checked;
        }

        private void radioAtTheEnd_CheckedChanged(object sender, EventArgs e)
        {
            this.radioAtTheBeginning.Checked = !this.radioAtTheEnd.Checked;
        }

        /// <summary>
        /// Saves, then updates, so the position radios follow the checkbox.
        /// </summary>
        private void checkBoxKeepDelimiters_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings(owner.RegOptions);
            UpdateControls(0);
        }

        private void checkBoxCaseSensitive_CheckedChanged(object sender, EventArgs e)
        {
            // Records only while the box is enabled, so the forced uncheck in
            // SetCheckboxCaseSensitive does not overwrite the remembered choice.
            if (checkBoxCaseSensitive.Enabled)
            {
                oldCheckBoxCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
            }
        }
    }
}
