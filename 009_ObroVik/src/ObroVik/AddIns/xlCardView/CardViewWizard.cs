using System.Windows.Forms;
using ObroVik.AddIns.Controllers;

namespace ObroVik.AddIns.xlCardView
{
    /// <summary>The wizard: the table's range (the selection to start with) and the card options.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class CardViewWizard : AdxHelper.FloatingForm
    {
        internal readonly SelectRangeControllerItem SelectRangeControllerItem = new SelectRangeControllerItem();
        internal readonly TextBox textRange = new TextBox { Dock = DockStyle.Top };
        internal readonly CheckBox checkHeader = new CheckBox { Text = "My table has headers", Dock = DockStyle.Top };
        internal readonly CheckBox checkRowSeparator = new CheckBox { Text = "Empty row between cards", Dock = DockStyle.Top };
        internal readonly CheckBox checkColumnSeparator = new CheckBox { Text = "Empty column between cards", Dock = DockStyle.Top };
        internal readonly CheckBox checkFormats = new CheckBox { Text = "Preserve formats", Dock = DockStyle.Top };
        /// <summary>
        /// Setting Value outside 1–100 throws ArgumentOutOfRangeException, so a stored ColumnsCount
        /// must stay in this range.
        /// </summary>
        internal readonly NumericUpDown numericColumns = new NumericUpDown { Minimum = 1, Maximum = 100, Dock = DockStyle.Top };
        internal readonly Button buttonOk = new Button { Text = "OK", Dock = DockStyle.Bottom };

        public CardViewWizard(CardView cardView)
        {
            Text = Localization.strings.ProductNameShort;
            Options o = Options.Instance;
            checkHeader.Checked = o.AddHeader;
            checkRowSeparator.Checked = o.RowSeparator;
            checkColumnSeparator.Checked = o.ColumnSeparator;
            checkFormats.Checked = o.PreserveFormats;
            numericColumns.Value = o.ColumnsCount;
            SelectRangeControllerItem.RangeEditor = textRange;
            // The range starts out as the current selection.
            SelectRangeControllerItem.ResetFromSelection();
            // Docked controls are laid out in reverse of this order: the OK button at the bottom,
            // then the range box at the top, then the check boxes and the number below it.
            Controls.AddRange(new Control[] { numericColumns, checkFormats, checkColumnSeparator, checkRowSeparator, checkHeader, textRange, buttonOk });
            AcceptButton = buttonOk;
            // The OK button has no DialogResult, so the form closes only when Accept sets one.
            buttonOk.Click += (s, e) => Accept();
        }

        /// <summary>Keeps the options; an empty or wrong range keeps the wizard open.</summary>
        internal void Accept()
        {
            // Nothing is stored unless the range is valid.
            if (SelectRangeControllerItem.GetRange() == null)
            {
                ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.create_cards_all_16_64, "Please select a valid range.", Localization.strings.ProductNameShort);
                return;
            }
            Options o = Options.Instance;
            o.AddHeader = checkHeader.Checked;
            o.RowSeparator = checkRowSeparator.Checked;
            o.ColumnSeparator = checkColumnSeparator.Checked;
            o.PreserveFormats = checkFormats.Checked;
            o.ColumnsCount = (int)numericColumns.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
