using System.Collections.Generic;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlDataManager.Localization;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>The Clear Formatting page: removes the chosen kinds of formatting from the selected cells.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ClearFormatting : OperationPanel
    {
        /// <summary>
        /// The seven boxes map one to one onto the kinds of formatting that Execute resets.
        /// </summary>
        internal readonly CheckBox checkNumberFormat, checkAlignment, checkFont, checkTextColor, checkBackground, checkBorders, checkConditional;
        internal string SelectedAddress { get; private set; }

        public ClearFormatting(DataManagerControl template) : base(template, ProcessAction.ClearFormatting, ui.bClear)
        {
            checkNumberFormat = Add(new CheckBox(), ui.cbNumberFormat);
            checkAlignment = Add(new CheckBox(), ui.cbAligment);
            checkFont = Add(new CheckBox(), ui.cbFont);
            checkTextColor = Add(new CheckBox(), ui.cbTextColor);
            checkBackground = Add(new CheckBox(), ui.cbBackgroundColor);
            checkBorders = Add(new CheckBox(), ui.cbBorders);
            checkConditional = Add(new CheckBox(), ui.cbConditional);
        }

        /// <summary>
        /// Only stored here. Execute works on dataManager.dataRange, not on this address.
        /// </summary>
        internal void SelectedRangeChanged(string address)
        {
            SelectedAddress = address;
        }

        internal override void LoadSettings(adxRegistry regOptions)
        {
            checkNumberFormat.Checked = regOptions.cbNumberFormat;
            checkAlignment.Checked = regOptions.cbAligment;
            checkFont.Checked = regOptions.cbFont;
            checkTextColor.Checked = regOptions.cbTextColor;
            checkBackground.Checked = regOptions.cbBackgroundColor;
            checkBorders.Checked = regOptions.cbBorders;
            checkConditional.Checked = regOptions.cbConditional;
            checkBoxBackup.Checked = regOptions.ClearFormattingBackupChecked;
            checkBoxBackup.Action = regOptions.ClearFormattingBackupAction;
        }

        internal override void SaveSettings(adxRegistry regOptions)
        {
            regOptions.cbNumberFormat = checkNumberFormat.Checked;
            regOptions.cbAligment = checkAlignment.Checked;
            regOptions.cbFont = checkFont.Checked;
            regOptions.cbTextColor = checkTextColor.Checked;
            regOptions.cbBackgroundColor = checkBackground.Checked;
            regOptions.cbBorders = checkBorders.Checked;
            regOptions.cbConditional = checkConditional.Checked;
            regOptions.ClearFormattingBackupChecked = checkBoxBackup.Checked;
            regOptions.ClearFormattingBackupAction = checkBoxBackup.Action;
        }

        /// <summary>
        /// The page has no per-value operations because Execute changes formatting on the whole
        /// range directly.
        /// </summary>
        internal override List<DataManagerOperation> GetOperations()
        {
            return new List<DataManagerOperation>();
        }

        /// <summary>Formatting is not a value: each chosen kind is reset on the whole range at once; the count is the range's cells.</summary>
        internal override long Execute(ProgressValueArgs e, List<DataManagerOperation> operations)
        {
            // Every change below applies to the whole range, including all its areas, in one call
            // each.
            Excel.Range range = dataManager.dataRange;
            // "General" is the default number format. Values stay as they are; only how they are
            // shown changes.
            if (checkNumberFormat.Checked) range.NumberFormat = "General";
            if (checkAlignment.Checked) range.HorizontalAlignment = Excel.XlHAlign.xlHAlignGeneral;
            if (checkFont.Checked)
            {
                // Only bold and italic are reset. Font name, size and underline stay as they are.
                range.Font.Bold = false;
                range.Font.Italic = false;
            }
            // Automatic lets Excel choose the text colour, while the interior below gets no colour
            // at all.
            if (checkTextColor.Checked) range.Font.ColorIndex = Excel.XlColorIndex.xlColorIndexAutomatic;
            if (checkBackground.Checked) range.Interior.ColorIndex = Excel.XlColorIndex.xlColorIndexNone;
            if (checkBorders.Checked) range.Borders.LineStyle = Excel.XlLineStyle.xlLineStyleNone;
            // This removes every conditional-format rule on the range, not only the rules the tool
            // added.
            if (checkConditional.Checked) range.FormatConditions.Delete();
            // The count is every cell of the range, whether or not its formatting actually
            // changed. For example, A1:B3 with any box checked gives 6. With no box checked
            // nothing is touched and the result is 0.
            bool any = checkNumberFormat.Checked || checkAlignment.Checked || checkFont.Checked || checkTextColor.Checked || checkBackground.Checked || checkBorders.Checked || checkConditional.Checked;
            return any ? ObroVik.AddIns.XL.adxRangeUtils.CellsCount(range) : 0;
        }
    }
}
