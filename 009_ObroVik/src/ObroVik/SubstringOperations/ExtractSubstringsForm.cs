/*
 * Collects the options for extracting substrings from one source column using a second column of
 * substrings, and passes them to the caller's ExecutionContext. The constructor builds the
 * controls, the six predefined separators and the saved settings, in that order. The OK handler
 * then writes the delimiter choices into the context, checks both ranges, saves the settings and
 * closes with OK. Any failed check leaves DialogResult at None so the dialog stays open. The
 * split-with combo keeps the predefined separators first and user-typed ones after them, and
 * several helpers depend on that order.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ObroVik.SubstringOperations
{
    using Localization;
    using System.Collections.Generic;
    using Common;
    using AddIns.Common;
    using System.Collections.ObjectModel;
    using Excel = Microsoft.Office.Interop.Excel;

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ExtractSubstringsForm : AdxHelper.FloatingForm, ICommonForm
    {
        /// <summary>
        /// The six predefined separators. Their order sets their order at the top of the separator
        /// combo and the order in which getSeparator replaces display names.
        /// </summary>
        readonly ReadOnlyCollection<ValueDelimiter> ValueDelimiters;

        /// <summary>
        /// Shared with the caller. SetContextDelimeters writes into it on every OK click, even when
        /// validation then fails.
        /// </summary>
        ExecutionContext context;

        #region Constructor

        /// <summary>
        /// Used for the window caption, the range dialogs' titles and the titles of the warnings
        /// shown during validation.
        /// </summary>
        public static string GetToolName()
        {
            return strings.ProductNameShortExtractSubstrings;
        }

        /// <summary>
        /// Stored settings. They are read once in the constructor and written back only after a
        /// successful OK.
        /// </summary>
        private adxRegistryExtractSubstrings reg = new adxRegistryExtractSubstrings();

        internal ExtractSubstringsForm(ExecutionContext context)
        {
            InitializeComponent();

            // comboBoxSeparator and comboBoxSplitWith are the same control from here on, so a
            // change made through either name affects the other.
            comboBoxSeparator = comboBoxSplitWith;
            mainTemplate.BottomPanel.AdxHelpClick += onButtonHelp_Click;
            this.context = context;
            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            mainTemplate.ThreadInfoProperties.HelpFilenameAddin = Localization.strings.ProductHelpLinkExtract;

            EnableDock = false;
            Flat = false;

            applyLanguage();

            // Must be built before registryLoad runs, because fillSeparatorComboBoxItems and the
            // separator lookup both iterate this list.
            ValueDelimiters = Array.AsReadOnly(new ValueDelimiter[]
            {
                ValueDelimiter.DelimiterNoDelimiter,
                ValueDelimiter.DelimiterSemicolon,
                ValueDelimiter.DelimiterComma,
                ValueDelimiter.DelimiterDot,
                ValueDelimiter.DelimiterSpace,
                ValueDelimiter.DelimiterLineBreak
            });

            registryLoad();

            AcceptButton = mainTemplate.ButtonOK;
            CancelButton = mainTemplate.ButtonCancel;

            // prevent from default pressing ok button using Enter key
            ((Button)mainTemplate.ButtonOK).DialogResult = DialogResult.None;

            // The OK button is the AcceptButton, so its result is already None here. OK closes the
            // dialog only when onButtonOK_Click sets DialogResult itself.
            if (this.AcceptButton != null)
                this.AcceptButton.DialogResult = DialogResult.None;

            DPIUtils.DecreaseFontSize4XP(this);
        }

        void onButtonHelp_Click(object sender, EventArgs e)
        {
            adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLinkExtract, AddIns.XL.adxExcelUtils.Application.HelpUrlOfficeVersion);
        }

        #endregion

        #region ICommonForm

        ObroVik.AddIns.Controllers.SelectRangeControllerItem ICommonForm.SelectRangeControllerItemDataRange
        {
            get { return selectRangeControllerItemDataRange; }
        }

        ObroVik.AddIns.Controllers.SelectRangeControllerItem ICommonForm.SelectRangeControllerItemParamsRange
        {
            get { return selectRangeControllerItemParamsRange; }
        }

        bool ICommonForm.CaseSensitive
        {
            get { return checkBoxCaseSensitive.Checked; }
        }

        bool ICommonForm.ReplaceWholeWordsOnly
        {
            // This tool has no whole-word option, so the shared interface always gets false.
            get { return false; }
        }

        DialogResult ICommonForm.ShowDialogEx(IntPtr activeWindow, bool xlRangeSupport)
        {
            return base.ShowDialogEx(activeWindow, xlRangeSupport);
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            // The try/finally makes sure layout resumes even if the DPI reset throws.
            try
            {
                SuspendLayout();
                AddIns.AdxControls.ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, false);
            }
            finally
            {
                ResumeLayout();
            }
        }
        #endregion

        #region Initialize

        private void applyLanguage()
        {
            mainTemplate.TextOkButton = ui.rbButtonExtractSubstringsOkButtonText;
            Text = GetToolName();

            selectRangeControllerItemDataRange.SelectOptions.RangeDialogTitle = GetToolName();
            selectRangeControllerItemDataRange.SelectOptions.RangeDialogText = ui.laSelectSourceColumnRange;
            selectRangeControllerItemParamsRange.SelectOptions.RangeDialogTitle = GetToolName();
            selectRangeControllerItemParamsRange.SelectOptions.RangeDialogText = ui.laSelectSubstringsRange;
            selectRangeControllerItemParamsRange.ExpandRangeTooltip = ui.ClickToExpandCurrentColumn;

            labelSourceColumn.Text = ui.laSourceColumnRange;
            labelSubstringsRange.Text = ui.laSubstringsRange;
            labelSplitWith.Text = ui.laSplitWith;

            checkBoxCaseSensitive.Text = ui.checkBoxCaseSensitive;
            checkBoxExtractWithDelimeters.Text = ui.checkBoxExtractWithDelimeters;
            checkBoxComma.Text = ui.checkBoxComma;
            checkBoxSpace.Text = ui.checkBoxSpace;
            checkBoxSemicolon.Text = ui.checkBoxSemicolon;
            checkBoxLineBreak.Text = ui.checkBoxLineBreak;
            checkBoxCustom.Text = ui.checkBoxCustom;
        }

        /// <summary>
        /// Escape closes the form and is still passed to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Restores the last session's choices. A saved separator whose text matches a predefined
        /// DisplayName is selected as that ValueDelimiter object. Any other text is set as plain
        /// text. For example, a saved value equal to DelimiterComma's DisplayName selects the comma
        /// item.
        /// </summary>
        private void registryLoad()
        {
            fillSeparatorComboBoxItems(comboBoxSeparator, reg.cbSeparatorList);
            {
                string separatorText = reg.cbSeparatorValue;
                bool isPredefinedSeparator = false;
                foreach (ValueDelimiter delimiter in ValueDelimiters)
                {
                    if (delimiter.DisplayName == separatorText)
                    {
                        isPredefinedSeparator = true;
                        comboBoxSeparator.Value = delimiter;
                        break;
                    }
                }

                if (!isPredefinedSeparator)
                    comboBoxSeparator.Value = separatorText;
            }

            checkBoxExtractWithDelimeters.Checked = reg.checkBoxRemoveWithDelimeters;
            checkBoxCaseSensitive.Checked = reg.checkBoxCaseSensitive;
            checkBoxSpace.Checked = reg.checkBoxSpace;
            checkBoxSemicolon.Checked = reg.checkBoxSemicolon;
            checkBoxLineBreak.Checked = reg.checkBoxLineBreak;
            checkBoxComma.Checked = reg.checkBoxComma;
            checkBoxCustom.Checked = reg.checkBoxCustom;
            comboBoxCustomText.Text = reg.comboBoxCustomText;
            // Null means nothing has been saved yet, so the designer's resource items are kept.
            if (reg.comboBoxCustomTextItems != null)
            {
                comboBoxCustomText.Items.Clear();
                comboBoxCustomText.Items.AddRange(reg.comboBoxCustomTextItems);
            }

            // Brings the enabled state of the delimiter checkboxes in line with the loaded check
            // states.
            UpdateDelimetersEnable();
        }

        private void registrySave()
        {
            // Keeps only the non-predefined items, because the predefined ones are rebuilt from
            // ValueDelimiters on every load.
            reg.cbSeparatorList = getUserSeparatorsFromComboboxItems(comboBoxSeparator);
            reg.cbSeparatorValue = comboBoxSeparator.Text;
            // An empty separator is stored as the no-delimiter display name. On the next load that
            // matches the predefined item, not empty text.
            if (comboBoxSeparator.Text == "")
            {
                reg.cbSeparatorValue = ValueDelimiter.DelimiterNoDelimiter.DisplayName;
            }
            reg.checkBoxRemoveWithDelimeters = checkBoxExtractWithDelimeters.Checked;
            reg.checkBoxCaseSensitive = checkBoxCaseSensitive.Checked;

            reg.checkBoxSpace = checkBoxSpace.Checked;
            reg.checkBoxSemicolon = checkBoxSemicolon.Checked;
            reg.checkBoxLineBreak = checkBoxLineBreak.Checked;
            reg.checkBoxComma = checkBoxComma.Checked;
            reg.checkBoxCustom = checkBoxCustom.Checked;
            reg.comboBoxCustomText = comboBoxCustomText.Text;
            reg.comboBoxCustomTextItems = adxUtils.ComboboxItemsToArray(comboBoxCustomText);

            reg.comboBoxSplitWithText = comboBoxSplitWith.Text;
            // New text goes to the front of the list. When the list grows past 10 items, exactly
            // one item at index 10 is dropped. For example, 11 items become 10, while 12 items
            // become only 11.
            if (!comboBoxSplitWith.Items.Contains(comboBoxSplitWith.Text))
            {
                comboBoxSplitWith.Items.Insert(0, comboBoxSplitWith.Text);
            }
            if (comboBoxSplitWith.Items.Count > 10)
            {
                comboBoxSplitWith.Items.RemoveRange(10, 1);
            }
            reg.comboBoxSplitWithItems = adxUtils.ComboboxItemsToArray(comboBoxSplitWith);
        }

        /// <summary>
        /// Checks run in this order: both ranges chosen, each range valid for the module, no
        /// overlap, and not both ranges empty of values. The first check that fails shows a warning
        /// and returns false.
        /// </summary>
        private bool validateRanges()
        {
            if (selectRangeControllerItemDataRange.SelectedRange.IsEmpty())
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64, messages.msgPromptDialogSelectSourceFirstRange, Localization.strings.ProductNameShortExtractSubstrings);
                return false;
            }

            if (selectRangeControllerItemParamsRange.SelectedRange.IsEmpty())
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64, messages.msgPromptDialogSelectSourceParamsRange, Localization.strings.ProductNameShortExtractSubstrings);
                return false;
            }

            Excel.Range dataRange = null;
            Excel.Range paramsRange = null;
            try
            {
                /* Gets the selected ranges. */
                dataRange = selectRangeControllerItemDataRange.GetDataRange();
                paramsRange = selectRangeControllerItemParamsRange.GetDataRange();

                if (SubstringOperationsModule.DataRangeIsNotValid(dataRange, GetToolName()))
                {
                    return false;
                }

                if (SubstringOperationsModule.ParamsRangeIsNotValid(paramsRange, GetToolName()))
                {
                    return false;
                }

                /* Selected ranges must not overlap. */
                if (AddIns.XL.adxRangeUtils.IsInSameWorksheet(dataRange, paramsRange) &&
                    AddIns.XL.adxRangeUtils.IsIntersected(dataRange, paramsRange))
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, messages.msgCannotOverlap, GetToolName());
                    return false;
                }
            }
            catch (AddIns.XL.EAdxExcelAddinException ex)
            {
                AddinManager.Logger.AddException("validateRanges", ex);
                // Only an add-in warning, or a utils exception with ErrorCode 3, is shown to the
                // user and turned into false. Any other exception is rethrown to onButtonOK_Click.
                if (ex is AddIns.XL.EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ex.Message, Localization.strings.ProductNameShortExtractSubstrings);
                }
                else if (ex is AddIns.XL.EAdxExcelUtilsException && (ex as AddIns.XL.EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, AddIns.Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShortExtractSubstrings);
                }
                else
                    throw;

                return false;
            }

            // The check fails only when neither range holds any values. One empty range on its own
            // passes.
            if (AddIns.XL.adxRangeUtils.IsEmptyValuesRange(dataRange) && AddIns.XL.adxRangeUtils.IsEmptyValuesRange(paramsRange))
            {
                Messages.ShowWarning(AddinImages.substring_tools_all_16_64, AddIns.Templates.Localization.messages.WarningRangeContainsNOData, Localization.strings.ProductNameShortExtractSubstrings);
                return false;
            }

            // Releases the COM references taken above before reporting success.
            if (dataRange != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);
            if (paramsRange != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(paramsRange);

            return true;
        }

        #endregion

        #region Event handlers

        private void on_Shown(object sender, EventArgs e)
        {
            mainTemplate.ButtonOK.Focus();
            // Runs the thread-info check once the window is visible.
            new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.OneTimeAutoShow, DisplayModeParameters.Instance, true);
        }

        private void onButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // This runs before validation, so the context receives the delimiters even when
                // the ranges are then rejected.
                SetContextDelimeters();

                // Selects the source range and activates its workbook before the checks that read
                // both ranges.
                selectRangeControllerItemDataRange.SelectedRange.Select(false);
                selectRangeControllerItemDataRange.SelectedRange.ActivateWorkbook();

                if (!validateRanges())
                {
                    // Keeps the dialog open so the user can correct the ranges.
                    DialogResult = DialogResult.None;
                    return;
                }

                // Settings are saved only after validation succeeds, so a rejected attempt does
                // not change the stored choices.
                registrySave();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("onButtonOK_Click", ex);
                if (ex is AddIns.XL.EAdxExcelAddinWarning)
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ex.Message, Localization.strings.ProductNameExtractSubstrings);
                }
                else if (ex is AddIns.XL.EAdxExcelUtilsException && (ex as AddIns.XL.EAdxExcelUtilsException).ErrorCode == 3)
                {
                    Messages.ShowWarning(AddinImages.substring_tools_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, Localization.strings.ProductNameShortExtractSubstrings);
                }
                else
                {
                    Messages.ShowError(AddinImages.substring_tools_all_16_64, ex.Message, Localization.strings.ProductNameShortExtractSubstrings);
                }
                adxUtils.WriteLine("@@@ " + Localization.strings.ProductNameExtractSubstrings + ": " + ex.Message, null);
            }
        }

        private void onButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void checkBoxRemoveWithDelimeters_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDelimetersEnable();
        }

        /// <summary>
        /// Alt+Enter and Space would otherwise reach the combo as normal keys. Instead, the
        /// ToString text of the line-break or space delimiter is inserted at the caret and the
        /// keystroke is suppressed. For example, with text "ab", the caret at 1 and an inserted
        /// text of length n, the result is "a" + text + "b" with the caret at 1 + n.
        /// </summary>
        private void on_ComboBoxSeparator_KeyDown(object sender, KeyEventArgs e)
        {
            string delimiter = null;

            if (e.Alt && e.KeyCode == Keys.Return)
            {
                delimiter = ValueDelimiter.DelimiterLineBreak.ToString();
            }
            else if (e.KeyCode == Keys.Space)
            {
                delimiter = ValueDelimiter.DelimiterSpace.ToString();
            }

            if (!string.IsNullOrEmpty(delimiter))
            {
                string text = comboBoxSeparator.Text;
                int selectionStart = comboBoxSeparator.InnerTextBox.SelectionStart;
                comboBoxSeparator.Text = text.Insert(selectionStart, delimiter);
                comboBoxSeparator.InnerTextBox.SelectionStart = selectionStart + delimiter.Length;
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// The five delimiter checkboxes follow the extract-with-delimiters checkbox. The custom
        /// text combo follows only the custom checkbox, even when the other checkboxes are
        /// disabled.
        /// </summary>
        private void UpdateDelimetersEnable()
        {
            checkBoxComma.Enabled = checkBoxExtractWithDelimeters.Checked;
            checkBoxSpace.Enabled = checkBoxExtractWithDelimeters.Checked;
            checkBoxSemicolon.Enabled = checkBoxExtractWithDelimeters.Checked;
            checkBoxLineBreak.Enabled = checkBoxExtractWithDelimeters.Checked;
            checkBoxCustom.Enabled = checkBoxExtractWithDelimeters.Checked;
            comboBoxCustomText.Enabled = checkBoxCustom.Checked;
        }

        /// <summary>
        /// Converts the checkbox choices into context.Delimiters. Space adds both " " and the
        /// non-breaking space (char 160). Line break adds Environment.NewLine and a bare "\n" (char
        /// 10). For example, Comma plus Space gives three entries: ",", " " and char 160. When the
        /// master checkbox is off, context.Delimeter is not assigned here.
        /// </summary>
        private void SetContextDelimeters()
        {
            if (checkBoxExtractWithDelimeters.Checked)
            {
                List<string> delimeters = new List<string>();

                if (checkBoxComma.Checked)
                    delimeters.Add(",");
                if (checkBoxSpace.Checked)
                    delimeters.Add(" ");
                if (checkBoxSpace.Checked)
                    delimeters.Add(Convert.ToChar(160).ToString());
                if (checkBoxSemicolon.Checked)
                    delimeters.Add(";");
                if (checkBoxLineBreak.Checked)
                {
                    delimeters.Add(Environment.NewLine);
                    delimeters.Add(Convert.ToChar(10).ToString());
                }
                if (checkBoxCustom.Checked)
                {
                    // An empty custom text adds nothing. Otherwise the combo's Symbols list is
                    // added.
                    List<string> customSymbols = string.IsNullOrEmpty(comboBoxCustomText.Text) ? null : comboBoxCustomText.Symbols;
                    if (customSymbols != null)
                        delimeters.AddRange(customSymbols);
                }

                context.Delimiters = delimeters.ToArray();
                // Stays false when the master is checked but no delimiter was collected, for
                // example when only Custom is ticked and its text is empty.
                context.WithDelimeters = checkBoxExtractWithDelimeters.Checked && context.Delimiters.Length > 0;
                context.Delimeter = getSeparator();
            }
            else
            {
                context.Delimiters = new string[0];
                context.WithDelimeters = false;
            }
        }

        private void checkBoxCustom_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDelimetersEnable();
        }

        private void selectRangeController_ItemAddressChanging(object sender, AddIns.Controllers.AddressChangingEventArgs e)
        {
            if (e.Item == selectRangeControllerItemDataRange)
            {
                // Both range items get the same DoColumns call with 1.
                Utils.DoColumns(e, 1);
            }
            if (e.Item == selectRangeControllerItemParamsRange)
            {
                Utils.DoColumns(e, 1);
            }
        }

        /// <summary>
        /// After any address change, neither range auto-expands any more. This keeps the user's own
        /// selection.
        /// </summary>
        private void selectRangeController_ItemAddressChanged(object sender, AddIns.Controllers.AddressChangedEventArgs e)
        {
            selectRangeControllerItemDataRange.SelectOptions.AutoExpand = false;
            selectRangeControllerItemParamsRange.SelectOptions.AutoExpand = false;
        }

        private void ExtractSubstringsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only a Cancel result restores the range that was selected when the dialog opened. An
            // OK result keeps the user's selection.
            if (DialogResult == DialogResult.Cancel)
            {
                selectRangeController.RestoreStartRange();
            }
        }

        #endregion

        /// <summary>
        /// Starts from the combo text and lets each predefined delimiter swap its display name for
        /// its real delimiter, in ValueDelimiters order. Each step works on the result of the step
        /// before.
        /// </summary>
        private string getSeparator()
        {
            string separator = comboBoxSeparator.Text;
            foreach (ValueDelimiter delim in ValueDelimiters)
            {
                separator = delim.ReplaceDisplayNameWithDelimiter(separator);
            }
            return separator;
        }

        /// <summary>
        /// Predefined separators always come first and user separators after them.
        /// addValueToSeparatorComboboxItems depends on this when it treats index
        /// ValueDelimiters.Count as the oldest user item.
        /// </summary>
        private void fillSeparatorComboBoxItems(AddIns.AdxControls.ComboBox comboBox, IEnumerable<string> userSeparators = null)
        {
            var items = comboBox.Items;

            items.Clear();
            items.AddRange(ValueDelimiters);

            if (userSeparators != null)
            {
                foreach (string separator in userSeparators)
                {
                    items.Add(separator);
                }
            }
        }

        /// <summary>
        /// Drops every ValueDelimiter item and keeps the string text of all other items, in their
        /// current order.
        /// </summary>
        static string[] getUserSeparatorsFromComboboxItems(AddIns.AdxControls.ComboBox combobox)
        {
            var items = combobox.Items;
            List<string> userItems = new List<string>();
            foreach (object item in items)
            {
                if (!(item is ValueDelimiter))
                {
                    userItems.Add(item.ToString());
                }
            }
            return userItems.ToArray();
        }

        /// <summary>
        /// Returns true only when the value was appended. Empty values, values that differ only in
        /// case from an existing item, and the space delimiter itself are rejected.
        /// </summary>
        bool addValueToSeparatorComboboxItems(AddIns.AdxControls.ComboBox comboBox, string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            bool valueAdded = false;

            var userItems = comboBox.Items;

            List<string> currentItemsInLowercase = new List<string>();
            foreach (var userItem in userItems)
            {
                currentItemsInLowercase.Add(userItem.ToString().ToLowerInvariant());
            }

            var valueInLower = value.ToLowerInvariant();

            if (!currentItemsInLowercase.Contains(valueInLower)
                && value != ValueDelimiter.DelimiterSpace.Delimiter) // ignore space as a separator value
            {
                // With more than 10 items and at least one user item, the first user item (index 6
                // with the six predefined ones) is removed before the append. For example, 6
                // predefined plus 5 user items (11) drop one and add one, so the count stays at
                // 11.
                if (userItems.Count > 10 && ValueDelimiters.Count < userItems.Count) // keep the predefined separators, drop the oldest custom one
                {
                    userItems.RemoveAt(ValueDelimiters.Count);
                }

                userItems.Add(value);
                valueAdded = true;
            }

            return valueAdded;
        }
    }
}
