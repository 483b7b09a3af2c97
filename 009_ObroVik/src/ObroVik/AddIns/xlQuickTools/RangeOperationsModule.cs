using System;
using System.Collections.Generic;
using System.Globalization;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlQuickTools
{
    /// <summary>
    ///   Applies the operation picked in the ribbon (+, -, *, /, %, +%, -%) with the typed value to the
    ///   numbers of the selection; the recently used menu keeps the last ten as an operator and an amount.
    /// </summary>
    public class RangeOperationsModule : IxneNexModule
    {
        /// <summary>
        /// Picked by the ribbon's SelectedItemIndex, so the order must match the items of
        /// rdOperation; a -1 index falls back to +.
        /// </summary>
        internal static readonly string[] Operations = { "+", "-", "*", "/", "%", "+%", "-%" };

        private string productNameQuickTools { get { return ModuleInstance.productNameQuickTools; } }

        private ADXRibbonButton[] recents
        {
            get
            {
                AddinManager m = ModuleInstance;
                return new[] { m.rbRecentlyUsed1, m.rbRecentlyUsed2, m.rbRecentlyUsed3, m.rbRecentlyUsed4, m.rbRecentlyUsed5, m.rbRecentlyUsed6, m.rbRecentlyUsed7, m.rbRecentlyUsed8, m.rbRecentlyUsed9, m.rbRecentlyUsed10 };
            }
        }

        public override void OnAddinModuleAddinStartupComplete(object sender, EventArgs e)
        {
            base.OnAddinModuleAddinStartupComplete(sender, e);
            string[] saved = Reg.CalculationRecents;
            if (saved != null) showRecents(saved);
        }

        private void showRecents(IList<string> items)
        {
            ADXRibbonButton[] buttons = recents;
            for (int i = 0; i < buttons.Length; i++)
                if (buttons[i] != null)
                {
                    // Buttons beyond the saved count are hidden.
                    buttons[i].Visible = i < items.Count;
                    if (i < items.Count) buttons[i].Caption = items[i];
                }
        }

        public override void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            AddinManager m = ModuleInstance;
            int recent = Array.IndexOf(recents, sender as ADXRibbonButton);
            if (sender == m.rbApply || recent >= 0)
            {
                if (LaunchConditions.Check(m.getIcon(sender), productNameQuickTools, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.ToolButton }) == LaunchConditions.CheckResult.Failed) return;
                string op = Operations[Math.Max(0, m.rdOperation.SelectedItemIndex)], text = m.reValue.Text;
                // A recent entry overrides both the ribbon operator and the typed value.
                if (recent >= 0) SplitRecent(recents[recent].Caption, ref op, out text);
                double value;
                // Current culture first, then invariant. Under a culture with a decimal comma, 2,5
                // parses on the first try and 2.5 only on the second.
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    Messages.ShowWarning(Properties.Resources.calculate, Localization.messages.TextNoNumeric, productNameQuickTools);
                    return;
                }
                // Saved only when some cell changed, as the operator plus the text as typed, not
                // the parsed number.
                if (Apply(ExcelApp.Selection as Excel.Range, op, value) > 0) addRecent(op + text);
            }
            base.OnRibbonButtonClick(sender, control, pressed);
        }

        /// <summary>
        /// Splits a recently used entry ("/23", "+%5") into its operator and amount; an entry with no
        /// operator keeps the one picked in the ribbon.
        /// </summary>
        internal static void SplitRecent(string caption, ref string op, out string amount)
        {
            amount = caption;
            // Two-character operators are tried first, so +%5 gives +% and 5 rather than + and %5.
            foreach (string o in new[] { "+%", "-%", "+", "-", "*", "/", "%" })
                if (caption.StartsWith(o, StringComparison.Ordinal)) { op = o; amount = caption.Substring(o.Length); return; }
        }

        internal static double Compute(double x, string op, double value)
        {
            switch (op)
            {
                case "+": return x + value;
                case "-": return x - value;
                case "*": return x * value;
                case "/": return x / value;
                // Worked numbers for x = 200 and value = 10: % gives 20, +% gives 220, -% gives
                // 180.
                case "%": return x * value / 100;
                case "+%": return x * (1 + value / 100);
                case "-%": return x * (1 - value / 100);
            }
            // An operator not in the list throws.
            throw new ArgumentException(op);
        }

        /// <summary>
        /// Changes every number of the selection that is no formula; gives the count changed, -1 when
        /// nothing could be done.
        /// </summary>
        internal int Apply(Excel.Range selection, string op, double value)
        {
            System.Drawing.Icon icon = Properties.Resources.calculate;
            if (selection == null)
            {
                Messages.ShowWarning(icon, Localization.messages.msgErrorWrongSelection, productNameQuickTools);
                return -1;
            }
            // Division by zero is refused before any cell is touched.
            if (op == "/" && value == 0)
            {
                Messages.ShowWarning(icon, Localization.messages.WarningDevideByZero, productNameQuickTools);
                return -1;
            }
            int changed = 0;
            foreach (Excel.Range area in selection.Areas)
                foreach (Excel.Range cell in area.Cells)
                {
                    object v = cell.Value2;
                    // Value2 gives dates as serial numbers, so dates are changed too; text, blanks
                    // and errors are left alone. Only a cell whose HasFormula reads as true is
                    // skipped.
                    if (v is double && !(cell.HasFormula is bool && (bool)cell.HasFormula))
                    {
                        cell.Value2 = Compute((double)v, op, value);
                        changed++;
                    }
                }
            if (changed == 0) Messages.ShowInformation(icon, Localization.messages.msgNoNumbers, productNameQuickTools);
            return changed;
        }

        private void addRecent(string entry)
        {
            List<string> items = new List<string>(Reg.CalculationRecents ?? new string[0]);
            // Removing first moves a repeated entry to the top instead of listing it twice.
            items.Remove(entry);
            items.Insert(0, entry);
            // Ten at most, one per recently used button.
            if (items.Count > 10) items.RemoveRange(10, items.Count - 10);
            Reg.CalculationRecents = items.ToArray();
            showRecents(items);
        }
    }
}
