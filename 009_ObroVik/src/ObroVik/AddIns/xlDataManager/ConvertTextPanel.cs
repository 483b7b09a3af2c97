using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ObroVik.AddIns.xlDataManager.Localization;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using TextBox = System.Windows.Forms.TextBox;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// The Convert Text page: numbers stored as text to numbers, line breaks / non-breaking spaces / a set of
    /// characters to a symbol, letters without their diacritics.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ConvertTextPanel : OperationPanel
    {
        internal readonly CheckBox checkTextToNumber, checkLineBreak, checkNbsp, checkCharSet, checkDiacritics;
        /// <summary>
        /// Plain WinForms boxes, added without a caption, so each one takes its label from the
        /// check box added just before it.
        /// </summary>
        internal readonly TextBox textLineBreak = new TextBox(), textNbsp = new TextBox(), textCharSet = new TextBox(), textToCharSet = new TextBox();

        public ConvertTextPanel(DataManagerControl template) : base(template, ProcessAction.ConvertText, ui.btnRunConvert)
        {
            checkTextToNumber = Add(new CheckBox(), ui.chTextToNumber);
            checkLineBreak = Add(new CheckBox(), ui.chCarriageReturnToSymbol);
            Add(textLineBreak, string.Empty);
            checkNbsp = Add(new CheckBox(), ui.chNonBreakingSpaceToSymbol);
            Add(textNbsp, string.Empty);
            checkCharSet = Add(new CheckBox(), ui.chCharSetToSymbol);
            Add(textCharSet, string.Empty);
            Add(textToCharSet, string.Empty);
            checkDiacritics = Add(new CheckBox(), ui.radioDiactricts);
        }

        internal override void LoadSettings(adxRegistry regOptions)
        {
            checkTextToNumber.Checked = regOptions.chTextToNumber;
            checkLineBreak.Checked = regOptions.chCarriageReturnToSymbol;
            // A missing stored value becomes an empty box, so replacing a line break with nothing
            // deletes it.
            textLineBreak.Text = regOptions.cbChar2Text ?? string.Empty;
            checkNbsp.Checked = regOptions.chNonBreakingSpaceToSymbol;
            textNbsp.Text = regOptions.cbCharNonbreakingSpaceText ?? string.Empty;
            checkCharSet.Checked = regOptions.chCharSetToSymbol;
            textCharSet.Text = regOptions.cbCharSetText;
            textToCharSet.Text = regOptions.cbToCharSetText;
            checkDiacritics.Checked = regOptions.chDiactrics;
            checkBoxBackup.Checked = regOptions.ConvertTextBackupChecked;
            checkBoxBackup.Action = regOptions.ConvertTextBackupAction;
        }

        internal override void SaveSettings(adxRegistry regOptions)
        {
            regOptions.chTextToNumber = checkTextToNumber.Checked;
            regOptions.chCarriageReturnToSymbol = checkLineBreak.Checked;
            regOptions.cbChar2Text = textLineBreak.Text;
            regOptions.chNonBreakingSpaceToSymbol = checkNbsp.Checked;
            regOptions.cbCharNonbreakingSpaceText = textNbsp.Text;
            regOptions.chCharSetToSymbol = checkCharSet.Checked;
            regOptions.cbCharSetText = textCharSet.Text;
            regOptions.cbToCharSetText = textToCharSet.Text;
            regOptions.chDiactrics = checkDiacritics.Checked;
            regOptions.ConvertTextBackupChecked = checkBoxBackup.Checked;
            regOptions.ConvertTextBackupAction = checkBoxBackup.Action;
        }

        internal override List<DataManagerOperation> GetOperations()
        {
            // The replacements run in list order, each on the result of the ones before it. For
            // example, a line break turned into ";" is later turned into "," if ";" is in the
            // character set.
            var replace = new List<KeyValuePair<string, string>>();
            if (checkLineBreak.Checked)
            {
                // "\r\n" must come first. Otherwise "\n" would be replaced on its own and leave
                // "\r" to become a second symbol: "a\r\nb" with "|" gives "a|b" instead of "a||b".
                replace.Add(new KeyValuePair<string, string>("\r\n", textLineBreak.Text));
                replace.Add(new KeyValuePair<string, string>("\n", textLineBreak.Text));
                replace.Add(new KeyValuePair<string, string>("\r", textLineBreak.Text));
            }
            if (checkNbsp.Checked)
                replace.Add(new KeyValuePair<string, string>("\u00A0", textNbsp.Text));
            if (checkCharSet.Checked)
                foreach (char c in textCharSet.Text.Distinct())
                    replace.Add(new KeyValuePair<string, string>(c.ToString(), textToCharSet.Text));
            // There is always exactly one operation. With nothing checked it returns each text
            // unchanged, so DoRun writes nothing.
            return new List<DataManagerOperation> { new ConvertTextOperation(dataManager, replace, checkDiacritics.Checked, checkTextToNumber.Checked) };
        }
    }

    /// <summary>The Convert Text page's conversions of one text value; formulas stay as they are.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ConvertTextOperation : DataManagerOperation
    {
        private readonly List<KeyValuePair<string, string>> replace;
        private readonly bool removeDiacritics, textToNumber;

        public ConvertTextOperation(DataManager dataManager, List<KeyValuePair<string, string>> replace, bool removeDiacritics, bool textToNumber) : base(dataManager)
        {
            this.replace = replace;
            this.removeDiacritics = removeDiacritics;
            this.textToNumber = textToNumber;
        }

        /// <summary>
        /// This page has no per-cell work. Returning false leaves the work to the value overload.
        /// </summary>
        internal override bool Process(Excel.Range cell, ref SetValueResult result)
        {
            return false;
        }

        internal override void Process(ref object value)
        {
            var text = value as string;
            // Numbers, empty cells (null) and formulas are left untouched. DoRun reads formulas,
            // so a formula cell arrives here as text starting with "=".
            if (text == null || CellHelper.IsFormula(text))
                return;
            foreach (var pair in replace)
                text = text.Replace(pair.Key, pair.Value);
            if (removeDiacritics)
                text = new string(text.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).Normalize(NormalizationForm.FormC);
            double number;
            // A number stored as text (spaces around it allowed) is written back as the number.
            if (textToNumber && text.Trim().Length > 0 && double.TryParse(text.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
                value = number;
            else
                value = text;
        }
    }
}
