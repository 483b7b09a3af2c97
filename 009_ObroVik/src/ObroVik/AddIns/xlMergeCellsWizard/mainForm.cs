using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ExcelHelper = ObroVik.AddIns.xlMergeCellsWizard.Classes.ExcelHelper;
using ObroVik.AddIns.xlMergeCellsWizard.Managers;
using ObroVik.AddIns.xlMergeCellsWizard.Utils;
using ui = ObroVik.AddIns.xlMergeCellsWizard.Localization.ui;

namespace ObroVik.AddIns.xlMergeCellsWizard
{
    /// <summary>
    /// The merge form: what to merge (fixed by the menu items, chosen here for the general button),
    /// the separator and the options; Merge joins the values of the selection with MergeManager.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class mainForm : AdxHelper.FloatingForm
    {
        private readonly mcwFormType formType;
        private readonly AdxControls.RadioButton radioColumns, radioRows, radioCells;
        private readonly AdxControls.ComboBox comboSeparator;
        private readonly AdxControls.CheckBox checkClear, checkMerge, checkSkipEmpty, checkWrap;
        private readonly AdxControls.Button buttonMerge, buttonCancel;
        /// <summary>
        /// Indexed by the combo's SelectedIndex, so the order must match the items added in the
        /// constructor.
        /// </summary>
        private static readonly string[] separators = { " ", ", ", "; ", "\n", string.Empty };

        internal mainForm(mcwFormType formType)
        {
            this.formType = formType;
            Text = Localization.strings.ProductNameShort;
            Icon = Icon.FromHandle(((Bitmap)AddinImages.merge_cells_all_16_64).GetHicon());
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 270);
            Controls.Add(new AdxControls.Label { Text = ui.labelWhatToMerge, Location = new Point(12, 12), AutoSize = true });
            // Any type other than rows or cells, the general MergeCells included, starts on
            // columns into one.
            radioColumns = addRadio(ui.radioColumnsIntoOne, 34, formType != mcwFormType.RowsIntoOne && formType != mcwFormType.CellsIntoOne);
            radioRows = addRadio(ui.radioRowsIntoOne, 56, formType == mcwFormType.RowsIntoOne);
            radioCells = addRadio(ui.radioCellsIntoOne, 78, formType == mcwFormType.CellsIntoOne);
            Controls.Add(new AdxControls.Label { Text = ui.labelSeparator, Location = new Point(12, 108), AutoSize = true });
            comboSeparator = new AdxControls.ComboBox { Location = new Point(150, 104), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
            comboSeparator.Items.AddRange(new object[] { ui.SeparatorSpace, ui.SeparatorComma, ui.SeparatorSemicolon, ui.SeparatorLineBreak, ui.SeparatorNothing });
            comboSeparator.SelectedIndex = 0;
            Controls.Add(comboSeparator);
            checkClear = addCheck(ui.checkClearContents, 138, true);
            checkMerge = addCheck(ui.checkMergeAreas, 160, false);
            checkSkipEmpty = addCheck(ui.checkSkipEmpty, 182, true);
            checkWrap = addCheck(ui.checkWrapText, 204, false);
            buttonMerge = new AdxControls.Button { Text = ui.buttonMerge, Location = new Point(144, 234), Width = 80 };
            buttonCancel = new AdxControls.Button { Text = ui.buttonCancel, Location = new Point(228, 234), Width = 80, DialogResult = DialogResult.Cancel };
            buttonMerge.Click += onButtonMerge_Click;
            Controls.Add(buttonMerge);
            Controls.Add(buttonCancel);
            // Enter runs the merge; Esc closes through the Cancel button's DialogResult.
            AcceptButton = buttonMerge;
            CancelButton = buttonCancel;
        }

        private AdxControls.RadioButton addRadio(string text, int top, bool isChecked)
        {
            // Only the general button lets the user change what to merge. A form opened from a
            // specific menu item disables the other two choices.
            var radio = new AdxControls.RadioButton { Text = text, Location = new Point(24, top), AutoSize = true, Checked = isChecked, Enabled = formType == mcwFormType.MergeCells || isChecked };
            Controls.Add(radio);
            return radio;
        }

        private AdxControls.CheckBox addCheck(string text, int top, bool isChecked)
        {
            var check = new AdxControls.CheckBox { Text = text, Location = new Point(12, top), AutoSize = true, Checked = isChecked };
            Controls.Add(check);
            return check;
        }

        /// <summary>The options as the form's controls set them.</summary>
        internal MergeOptions Options
        {
            get
            {
                // A new object on each read, so it reflects the controls at that moment. A
                // SelectedIndex of -1 falls back to the first separator.
                return new MergeOptions
                {
                    What = radioRows.Checked ? mcwFormType.RowsIntoOne : radioCells.Checked ? mcwFormType.CellsIntoOne : mcwFormType.ColumnsIntoOne,
                    Separator = separators[Math.Max(0, comboSeparator.SelectedIndex)],
                    ClearContents = checkClear.Checked,
                    MergeAreas = checkMerge.Checked,
                    SkipEmpty = checkSkipEmpty.Checked,
                    WrapText = checkWrap.Checked
                };
            }
        }

        /// <summary>Merges the selection; a selection without data is refused with a warning (returns -1).</summary>
        internal int Apply(Range selection)
        {
            // Returning -1 keeps the form open, since the click handler closes it only for a
            // result of 0 or more.
            if (!ExcelHelper.HasData(selection))
            {
                Messages.ShowWarning(this, AddinImages.merge_cells_all_16_64, Localization.messages.WarningSelectionIsEmpty, Localization.strings.ProductNameShort);
                return -1;
            }
            return MergeManager.Merge(selection, Options);
        }

        private void onButtonMerge_Click(object sender, EventArgs e)
        {
            // Selection is null when something other than cells is selected, and the form then
            // stays open without a message.
            Range selection = adxExcelUtils.Application.Selection as Range;
            try
            {
                if (selection != null && Apply(selection) >= 0)
                    DialogResult = DialogResult.OK;
            }
            finally
            {
                // Released in finally, so the selection is let go even when the merge throws.
                adxUtils.ReleaseComObject(selection);
            }
        }

        /// <summary>Shows the form modal to the Excel window that was active when the button was clicked.</summary>
        internal DialogResult ShowDialogEx(IntPtr activeWindow, bool xlRangeSupport)
        {
            // Without a window handle the dialog falls back to the default owner.
            return activeWindow == IntPtr.Zero ? ShowDialog() : ShowDialog(new ObroVik.NativeMethods.WindowWrapper(activeWindow));
        }
    }
}
