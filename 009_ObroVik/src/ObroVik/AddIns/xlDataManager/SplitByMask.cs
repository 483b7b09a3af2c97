/*
 * Provides the Split by mask pane: a delimiter mask typed into a combo box, a columns-or-rows
 * choice, and displayed-text, case-sensitive and backup options. The constructor builds the
 * controls, applies localized text and DPI layout, then restores these values from
 * owner.RegOptions. Changes to the radios, checkboxes and backup settings write them back through
 * SaveSettings, which is guarded by loadSettingsInProgress while values are loading. On Split, the
 * mask is recorded in the combo history. getOperation then normalizes it into asterisk-bounded
 * form, cuts it into a list of parts, and passes a configured SplitTextOperation to
 * SplitTextOperation.processData.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlDataManager.Localization;
using ObroVik.AddIns.xlDataManager;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DrawingSize = System.Drawing.Size;

namespace ObroVik.AddIns.xlDataManager
{
    [ComVisible(false)]
    public partial class SplitByMask : TabPanel
    {
        /// <summary>
        /// Set while LoadSettings fills the controls. Setting a radio raises CheckedChanged, whose
        /// handler calls SaveSettings; that call returns early while this is true, so half-loaded
        /// values are not written back to the registry options.
        /// </summary>
        bool loadSettingsInProgress = false;
        bool forceChangeText = false;

        internal override string HelpTopic
        {
            get { return strings.SplitByMaskHelpTopic; }
        }

        internal override Icon TabIcon
        {
            get
            {
                // Builds a new icon on each read, scaled from 16 pixels to the current DPI.
                return new Icon(AddinImages.split_by_mask_all_16_112,
                    DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
            }
        }

        public SplitByMask(DataManagerControl template)
            : base(template, ProcessAction.SplitByMask)
        {
            this.InitializeComponent();
            // Workbook auto-backup is offered only when both the add-in flag and the shared backup
            // setting allow it.
            checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;
            infoTip.SuperTipImageSprite = AddinDPISprites.Choose_how_to_split_cells;
            infoTipEnterDelimiters.SuperTipImageSprite = AddinDPISprites.Split_by_mask;
            applyLanguage();
            DPIUtils.RelocateDPIManually(this, true);
            // Must follow InitializeComponent because it assigns stored values to the
            // designer-created controls.
            LoadSettings(owner.RegOptions);
            // Subscribes to a static event, so later backup setting changes re-sync the backup
            // checkbox below.
            AutoBackup.OnAutoBackupSettingsChanged += new AutoBackupSettingsChanged(OnAutoBackupSettingsChanged);
        }

        private void OnAutoBackupSettingsChanged()
        {
            checkBoxBackup.EnableWorkbookAutoBackup = AutoBackup.Enabled;
            // Restores the saved backup action along with the enabled flag.
            checkBoxBackup.Action = owner.RegOptions.SplitTextBackupAction;
        }

        internal override DrawingSize DpiDefaultSize
        {
            get
            {
                return new DrawingSize(DPIUtils.GetDPISize(DPI, 338), DPIUtils.GetDPISize(DPI, 225));
            }
        }

        private void applyLanguage()
        {
            checkBoxBackup.Text = ObroVik.AddIns.Templates.Localization.ui.CheckBoxBackup;
            buttonSplit.Text = ui.bSplitText;
            labelHowToSplit.Text = ui.lHowToSplit;
            radioColumns.Text = ui.rColumns;
            radioRows.Text = ui.rRows;
            labelEnterDelimiters.Text = ui.lEnterDelimiters;
            checkBoxDisplayedText.Text = ui.chbDisplayText;
            checkBoxCaseSensitive.Text = ui.chbCaseSensitive;
        }

        internal override void ChangeSizes()
        {
            try
            {
                this.SuspendLayout();
                int defaultRightIndent = DPIUtils.GetDefaultPanelRightIndent(DPI);

                // Stretches the combo box from its left edge to the panel's right indent, so its
                // width follows owner.ContentWidth while its height is kept.
                comboBoxMask.Size = new Size(owner.ContentWidth - comboBoxMask.Location.X - defaultRightIndent, comboBoxMask.Height);
                comboBoxMask.Size = new Size(owner.ContentWidth - comboBoxMask.Location.X - defaultRightIndent, comboBoxMask.Height);
                
                if (owner != null)
                {
                    // Lets the owner recompute its scroll area after the resize.
                    owner.UpdateAutoScrollSize();
                }
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        internal override void ShownFocus()
        {
            // Focus goes to the mask box when it is empty, otherwise straight to the Split button.
            if (string.IsNullOrEmpty(comboBoxMask.Text))
            {
                comboBoxMask.Focus();
            }
            else
            {
                buttonSplit.Focus();
            }
        }

        internal override void ValidatePane(AdxThreadInfo thr)
        {
            // With neither an activated version nor remaining trial days, the Split button is
            // disabled whatever the mask; otherwise UpdateControls decides.
            if (!thr.ActivatedVersion && thr.TrialDays <= 0)
            {
                buttonSplit.Enabled = false;
            }
            else
            {
                UpdateControls(1);
            }
        }

        internal override void UpdateControls(int value)
        {
            bool isEnabled = true;

            // The argument is ignored; only a non-empty mask text enables the button.
            if (string.IsNullOrEmpty(comboBoxMask.Text))
            {
                isEnabled = false;
            }

            buttonSplit.Enabled = isEnabled;
        }

        internal override void SetActionButton()
        {
            if (owner == null)
                return;

            // Resizes first, then hands the button to the owner as its action button, laid out
            // with the backup checkbox to its left.
            on_SizeChanged(this, EventArgs.Empty);
            owner.ActionButton = buttonSplit;
            owner.ActionButtonParent = this;
            owner.ControlBeforeActionButtonOnLeft = true;
            owner.ControlBeforeActionButton = checkBoxBackup;
            buttonSplit.Focus();
        }

        /// <summary>
        /// Wraps any non-empty mask in asterisks, so "-" becomes "*-" and then "*-*". A result of
        /// two characters or fewer, which comes from "*" or "**", becomes "* *", a single-space
        /// delimiter. Empty text is left unchanged. Each Text assignment raises TextChanged, which
        /// refreshes the button state.
        /// </summary>
        private void validateMask()
        {
            if (comboBoxMask.Text.Length > 0)
            {
                if (!comboBoxMask.Text.StartsWith("*"))
                {
                    comboBoxMask.Text = "*" + comboBoxMask.Text;
                }
                if (!comboBoxMask.Text.EndsWith("*"))
                {
                    comboBoxMask.Text = comboBoxMask.Text + "*";
                }
                if (comboBoxMask.Text.Length <= 2)
                {
                    comboBoxMask.Text = "* *";
                }
            }
        }

        /// <summary>
        /// Turns the normalized mask into a list where each unescaped "*" is an empty entry and
        /// each run of literal characters is one entry, so "*ab*" gives "", "ab", "". For an
        /// escaped asterisk, the "~" is dropped and the "*" starts a new entry, so "*a~*b*" gives
        /// "", "a", "*b", "".
        /// </summary>
        private SplitTextOperation getOperation()
        {
            SplitTextOperation operation = new SplitTextOperation(this.owner.selectRangeControllerItem, this);
            operation.Method = SplitTextOperation.SplitMethod.ByMask;

            List<string> splitStringAsMask = new List<string>();

            validateMask();

            string splitStringByReplace = comboBoxMask.Text;

            int splitStringLength = splitStringByReplace.Length;

            bool noAsterisk = true;

            bool esc = false;
            for (int i = 0; i < splitStringLength; i++)
            {
                char currentSymbol = splitStringByReplace[i];

                // An unescaped asterisk adds an empty marker entry and makes the next literal
                // character start a new entry.
                if (currentSymbol == '*' && esc == false)
                {
                    splitStringAsMask.Add(string.Empty);
                    noAsterisk = false;
                }
                else
                {
                    // A tilde directly before an asterisk is skipped and marks that asterisk as
                    // literal; a tilde anywhere else is kept as an ordinary character.
                    if (currentSymbol == '~' && i + 1 < splitStringLength && splitStringByReplace[i + 1] == '*')
                    {
                        esc = true;
                        noAsterisk = false;
                        continue;
                    }
                    else
                    {
                        esc = false;
                    }

                    // noAsterisk is true when the previous character was a literal, so this one
                    // joins the last entry. A literal first character with an empty list creates
                    // the first entry.
                    if (noAsterisk)
                    {
                        if (splitStringAsMask.Count == 0)
                        {
                            splitStringAsMask.Add(currentSymbol.ToString());
                        }
                        else
                        {
                            splitStringAsMask[splitStringAsMask.Count - 1] = String.Format("{0}{1}", splitStringAsMask[splitStringAsMask.Count - 1], currentSymbol.ToString());
                        }
                    }
                    else
                    {
                        splitStringAsMask.Add(currentSymbol.ToString());
                    }

                    noAsterisk = true;
                }
            }

            operation.Mask = splitStringAsMask;

            // Columns when radioColumns is checked, rows otherwise.
            operation.Direction = (radioColumns.Checked) ? SplitTextOperation.SplitDirection.Columns : SplitTextOperation.SplitDirection.Rows;
            operation.isHandleDisplayedText = checkBoxDisplayedText.Checked;
            operation.CaseSensitive = checkBoxCaseSensitive.Checked;

            return operation;
        }

        internal override void SaveSettings(adxRegistry regOptions)
        {
            if (loadSettingsInProgress)
            {
                return;
            }

            // Direction is stored as 0 for columns and 1 for rows; LoadSettings reads it back with
            // the same mapping.
            regOptions.splitDirectionMethod = (radioColumns.Checked) ? 0 : 1;
            regOptions.cbEnterDelimiters = comboBoxMask.Text;
            regOptions.cbEnterDelimitersItems = Common.ComboboxItemsToArray(comboBoxMask);
            regOptions.SplitTextBackupChecked = checkBoxBackup.Checked;
            regOptions.SplitTextBackupAction = checkBoxBackup.Action;
            regOptions.SplitTexDisplayedTextChecked = checkBoxDisplayedText.Checked;
            regOptions.SplitTextCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
        }

        internal override void LoadSettings(adxRegistry regOptions)
        {
            loadSettingsInProgress = true;


            int currentSplitMethod = regOptions.splitMethod;

            radioColumns.Checked = (regOptions.splitDirectionMethod == 0);
            radioRows.Checked = (regOptions.splitDirectionMethod == 1);
            comboBoxMask.Text = regOptions.cbEnterDelimiters;

            // Items are replaced only when stored items exist, so the designer's resource items
            // remain otherwise.
            if (regOptions.cbEnterDelimitersItems != null)
            {
                comboBoxMask.Items.Clear();
                comboBoxMask.Items.AddRange(regOptions.cbEnterDelimitersItems);
            }

            checkBoxBackup.Checked = regOptions.SplitTextBackupChecked;
            checkBoxBackup.Action = regOptions.SplitTextBackupAction;
            checkBoxDisplayedText.Checked = regOptions.SplitTexDisplayedTextChecked;
            checkBoxCaseSensitive.Checked = regOptions.SplitTextCaseSensitiveChecked;

            // Enables or disables Split according to the restored mask text.
            UpdateControls(0);

            loadSettingsInProgress = false;
        }

        private void on_SizeChanged(object sender, EventArgs e)
        {
            ChangeSizes();
        }

        private void onCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by both radios and the backup checkbox's SettingsChanged, so each change is
            // persisted at once.
            SaveSettings(owner.RegOptions);
            UpdateControls(0);
        }

        private void onComboBox_TextChanged(object sender, EventArgs e)
        {
            if (forceChangeText)
                return;

            UpdateControls(0);
        }

        private void onButtonSplit_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(comboBoxMask.Text))
            {
                // Empty masks are not added to the combo history.
                Common.AddValueToComboboxItems(comboBoxMask, comboBoxMask.Text);
            }

            // getOperation calls validateMask, so after the click the combo box shows the
            // normalized mask that was actually used.
            SplitTextOperation.processData(getOperation(), this, this.owner, this.dataManager, checkBoxBackup);
        }

        private void onComboBoxMask_Leave(object sender, EventArgs e)
        {
            // Normalizes the mask as soon as focus leaves the combo box.
            validateMask();
        }
    }
}
