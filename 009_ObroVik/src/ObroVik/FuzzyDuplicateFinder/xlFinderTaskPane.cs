#nullable disable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.FuzzyDuplicateFinder.Localization;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;
using strings = ObroVik.FuzzyDuplicateFinder.Localization.strings;

namespace ObroVik.FuzzyDuplicateFinder
{
    /// <summary>
    /// The Fuzzy Duplicate Finder pane: it finds the values (or the words of the values) of a range
    /// that differ from a more frequent value by at most a given number of characters, shows each
    /// frequent value with its look-alikes, and writes the chosen right value into the cells.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class xlFinderTaskPane : ADXExcelTaskPane
    {
        /// <summary>A value found in the range, with the cells it stands in.</summary>
        internal class Item
        {
            internal string Value;
            internal readonly List<Tuple<int, int>> Cells = new List<Tuple<int, int>>();
        }

        /// <summary>The right value of a group and the values that look like typos of it.</summary>
        internal class Group
        {
            internal Item Right;
            internal readonly List<Item> Typos = new List<Item>();
        }

        internal const string SplitDelimiters = " ,;\n";
        private readonly TextBox textRange = new TextBox { Location = new Point(8, 24), Width = 220 };
        /// <summary>
        /// Assigning MaxNumberDiff or MinLength outside these ranges makes NumericUpDown throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private readonly NumericUpDown spMaxNumberDiff = new NumericUpDown { Location = new Point(8, 70), Minimum = 1, Maximum = 10, Value = 1 };
        private readonly NumericUpDown spMinLength = new NumericUpDown { Location = new Point(120, 70), Minimum = 1, Maximum = 100, Value = 3 };
        private readonly CheckBox checkMatchCase = new CheckBox { Location = new Point(8, 96), AutoSize = true };
        private readonly CheckBox checkSplitCell = new CheckBox { Location = new Point(120, 96), AutoSize = true };
        private readonly Button btnSearch = new Button { Location = new Point(8, 122), Width = 110 };
        private readonly Button btnApply = new Button { Location = new Point(122, 122), Width = 110 };
        private readonly Button btnUndo = new Button { Location = new Point(122, 150), Width = 110 };
        private readonly TreeView tree = new TreeView { Location = new Point(8, 180), Size = new Size(224, 300), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, HideSelection = false };
        private readonly BarItemActions actions = new BarItemActions();
        private Excel.Worksheet sheet;
        private List<Group> groups = new List<Group>();
        private List<Tuple<int, int, object>> undo = new List<Tuple<int, int, object>>();

        public xlFinderTaskPane()
        {
            Text = strings.ProductNameShort;
            ClientSize = new Size(240, 490);
            checkMatchCase.Text = ui.checkMatchCaseCaption;
            checkSplitCell.Text = ui.checkSplitCellCaption;
            btnSearch.Text = ui.btnSearchTyposText;
            btnApply.Text = ui.btnApplyChangesText;
            btnUndo.Text = ui.btnUndoChangesText;
            btnSearch.Click += (s, e) => FindTypos();
            btnApply.Click += (s, e) => ApplyChanges();
            btnUndo.Click += (s, e) => UndoChanges();
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (BarItemAction action in actions)
                if (action.Kind == BarItemKind.mkSetAsRightValue || action.Kind == BarItemKind.mkDeleteItem || action.Kind == BarItemKind.mkApplyChanges || action.Kind == BarItemKind.mkUndoChanges || action.Kind == BarItemKind.mkExpandNode || action.Kind == BarItemKind.mkCollapseNode)
                {
                    // Copied into a local so each handler keeps its own kind.
                    BarItemKind kind = action.Kind;
                    menu.Items.Add(action.Caption, null, (s, e) => runAction(kind));
                }
            tree.ContextMenuStrip = menu;
            Controls.AddRange(new Control[] { new Label { Text = ui.lbUsedRangeText, Location = new Point(8, 6), AutoSize = true }, textRange,
                new Label { Text = ui.lbMaxNumberDiffText, Location = new Point(8, 52), AutoSize = true }, spMaxNumberDiff,
                new Label { Text = ui.lbMinLengthText, Location = new Point(120, 52), AutoSize = true }, spMinLength,
                checkMatchCase, checkSplitCell, btnSearch, btnApply, btnUndo, tree });
        }

        internal int MaxNumberDiff { get { return (int)spMaxNumberDiff.Value; } set { spMaxNumberDiff.Value = value; } }
        internal int MinLength { get { return (int)spMinLength.Value; } set { spMinLength.Value = value; } }
        internal bool MatchCase { get { return checkMatchCase.Checked; } set { checkMatchCase.Checked = value; } }
        internal bool SplitCell { get { return checkSplitCell.Checked; } set { checkSplitCell.Checked = value; } }
        internal string RangeAddress { get { return textRange.Text; } set { textRange.Text = value; } }
        internal List<Group> Groups { get { return groups; } }

        /// <summary>
        /// Takes the selection of the sheet (the used range when one cell is selected) and clears the
        /// last search.
        /// </summary>
        internal void InitControls()
        {
            Excel.Range selection = adxRangeUtils.GetSelectionRange();
            // A single selected cell is widened to the sheet's used range.
            if (selection != null && adxRangeUtils.IsSingleCellRange(selection))
                selection = selection.Worksheet.UsedRange;
            RangeAddress = selection == null ? string.Empty : RangeWrapper.GetRangeAddress(selection);
            // A new list, so a list obtained earlier from Groups is not altered.
            groups = new List<Group>();
            undo.Clear();
            fillTree();
        }

        /// <summary>The number of single-character edits that turn one text into the other.</summary>
        internal static int Levenshtein(string a, string b)
        {
            // Two rolling rows keep memory at b.Length + 1. Example: "kitten" to "sitting" gives
            // 3. An empty a returns b.Length.
            int[] prev = Enumerable.Range(0, b.Length + 1).ToArray(), cur = new int[b.Length + 1];
            for (int i = 1; i <= a.Length; i++)
            {
                cur[0] = i;
                for (int j = 1; j <= b.Length; j++)
                    cur[j] = Math.Min(Math.Min(cur[j - 1], prev[j]) + 1, prev[j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
                // Swapping leaves the last computed row in prev, which is why prev is read at the
                // end.
                int[] t = prev; prev = cur; cur = t;
            }
            return prev[b.Length];
        }

        /// <summary>
        /// Groups the values: the most frequent value of a group is its right value; another value
        /// joins it when both are at least minLength long and are 1 to maxDiff edits apart (case
        /// counts only with matchCase). Each value joins one group only.
        /// </summary>
        internal static List<Group> GroupValues(List<Item> items, int maxDiff, int minLength, bool matchCase)
        {
            List<Group> result = new List<Group>();
            HashSet<Item> used = new HashSet<Item>();
            // Most frequent first, with ties in ordinal order, so the result does not depend on
            // dictionary order. Once a value is taken as a look-alike it can no longer become a
            // right value.
            foreach (Item right in items.OrderByDescending(i => i.Cells.Count).ThenBy(i => i.Value, StringComparer.Ordinal))
            {
                // Values shorter than minLength neither lead nor join a group.
                if (used.Contains(right) || right.Value.Length < minLength)
                    continue;
                Group group = new Group { Right = right };
                foreach (Item other in items)
                {
                    if (other == right || used.Contains(other) || other.Value.Length < minLength)
                        continue;
                    // ToLower follows the current culture.
                    string a = matchCase ? right.Value : right.Value.ToLower(), b = matchCase ? other.Value : other.Value.ToLower();
                    int d = Levenshtein(a, b);
                    // Zero means equal after case folding, and such values are never grouped. With
                    // MatchCase off, "Paris" and "paris" stay apart and unchanged.
                    if (d > 0 && d <= maxDiff)
                        group.Typos.Add(other);
                }
                if (group.Typos.Count == 0)
                    continue;
                used.Add(right);
                group.Typos.ForEach(t => used.Add(t));
                result.Add(group);
            }
            return result;
        }

        private IEnumerable<string> words(object value)
        {
            string text = Convert.ToString(value);
            // Pieces between space, comma, semicolon and newline. Empty pieces are dropped, so
            // ",," adds nothing.
            return SplitCell ? text.Split(SplitDelimiters.ToCharArray(), StringSplitOptions.RemoveEmptyEntries) : new[] { text };
        }

        private static void forEachCell(Excel.Range range, Action<int, int, object> action)
        {
            foreach (Excel.Range area in range.Areas)
            {
                // Value2 of a one-cell area is a scalar. For a larger area it is a 2-D array, and
                // its lower bounds are subtracted to get sheet positions. Example: an area at B3
                // with element [1,1] gives row 3, column 2.
                object value = area.Value2;
                object[,] values = value as object[,];
                if (values == null)
                    action(area.Row, area.Column, value);
                else
                    for (int r = values.GetLowerBound(0); r <= values.GetUpperBound(0); r++)
                        for (int c = values.GetLowerBound(1); c <= values.GetUpperBound(1); c++)
                            action(area.Row + r - values.GetLowerBound(0), area.Column + c - values.GetLowerBound(1), values[r, c]);
            }
        }

        /// <summary>Collects the texts of the range and groups the look-alikes; false when the range is not valid.</summary>
        internal bool FindTypos()
        {
            Excel.Range range = RangeWrapper.GetRangeByAddress(RangeAddress);
            if (range == null)
            {
                Messages.ShowWarning(AddinImages.find_fuzzy_matches_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, strings.ProductNameShort);
                return false;
            }
            sheet = range.Worksheet;
            // Ordinal keys keep case variants as separate items; case is weighed only in
            // GroupValues.
            Dictionary<string, Item> items = new Dictionary<string, Item>(StringComparer.Ordinal);
            forEachCell(range, (row, column, value) =>
            {
                // Only text cells count; numbers, dates, booleans and errors are skipped.
                if (value is string)
                    foreach (string word in words(value))
                    {
                        Item item;
                        if (!items.TryGetValue(word, out item))
                            items.Add(word, item = new Item { Value = word });
                        // A word that appears twice in one cell adds that cell twice, so
                        // Cells.Count counts occurrences. ApplyChanges takes Distinct.
                        item.Cells.Add(Tuple.Create(row, column));
                    }
            });
            groups = GroupValues(items.Values.ToList(), MaxNumberDiff, MinLength, MatchCase);
            fillTree();
            return true;
        }

        /// <summary>Makes a look-alike the right value of its group; the old right value becomes a look-alike.</summary>
        internal void SetAsRightValue(Group group, Item typo)
        {
            // The cell lists move with the items, so the counts in the tree stay right after the
            // swap.
            group.Typos.Remove(typo);
            group.Typos.Add(group.Right);
            group.Right = typo;
            fillTree();
        }

        /// <summary>Writes the right value of every group in place of its look-alikes; returns the number of cells changed.</summary>
        internal int ApplyChanges()
        {
            // Nothing is written before a successful search.
            if (sheet == null)
                return 0;
            undo.Clear();
            // Keyed by cell, so when one cell holds several typos each later replacement starts
            // from the text the earlier one left, not from the sheet. Tuple keys compare by value.
            Dictionary<Tuple<int, int>, string> changes = new Dictionary<Tuple<int, int>, string>();
            foreach (Group group in groups)
                foreach (Item typo in group.Typos)
                    foreach (Tuple<int, int> cell in typo.Cells.Distinct())
                    {
                        string text;
                        if (!changes.TryGetValue(cell, out text))
                            text = Convert.ToString(((Excel.Range)sheet.Cells[cell.Item1, cell.Item2]).Value2);
                        // The capturing group makes Regex.Split keep the delimiters, so joining
                        // rebuilds the cell with its spacing and changes only whole words equal to
                        // the typo. Example: "Pari, Londn" splits to "Pari", ",", "", " ",
                        // "Londn". Without SplitCell the whole cell becomes the right value.
                        changes[cell] = SplitCell ? string.Join("", System.Text.RegularExpressions.Regex.Split(text, "([" + System.Text.RegularExpressions.Regex.Escape(SplitDelimiters) + "])").Select(w => w == typo.Value ? group.Right.Value : w)) : group.Right.Value;
                    }
            foreach (KeyValuePair<Tuple<int, int>, string> change in changes)
            {
                Excel.Range cell = (Excel.Range)sheet.Cells[change.Key.Item1, change.Key.Item2];
                // The old value is saved before the write. Undo holds only the last ApplyChanges,
                // since the list is cleared at its start.
                undo.Add(Tuple.Create(change.Key.Item1, change.Key.Item2, (object)cell.Value2));
                cell.Value2 = change.Value;
            }
            // The groups are dropped after writing, which empties the tree and disables Apply
            // until the next search.
            groups = new List<Group>();
            fillTree();
            return changes.Count;
        }

        /// <summary>Puts back the values the last ApplyChanges replaced.</summary>
        internal void UndoChanges()
        {
            foreach (Tuple<int, int, object> cell in undo)
                ((Excel.Range)sheet.Cells[cell.Item1, cell.Item2]).Value2 = cell.Item3;
            undo.Clear();
        }

        private void runAction(BarItemKind kind)
        {
            TreeNode node = tree.SelectedNode;
            switch (kind)
            {
                case BarItemKind.mkSetAsRightValue:
                    if (node != null && node.Parent != null)
                        SetAsRightValue((Group)node.Parent.Tag, (Item)node.Tag);
                    break;
                // On a child node only that look-alike is removed, and its cells stay as they are.
                // On a root node the whole group goes.
                case BarItemKind.mkDeleteItem:
                    if (node != null && node.Parent != null)
                        ((Group)node.Parent.Tag).Typos.Remove((Item)node.Tag);
                    else if (node != null)
                        groups.Remove((Group)node.Tag);
                    fillTree();
                    break;
                case BarItemKind.mkApplyChanges: ApplyChanges(); break;
                case BarItemKind.mkUndoChanges: UndoChanges(); break;
                case BarItemKind.mkExpandNode: tree.ExpandAll(); break;
                case BarItemKind.mkCollapseNode: tree.CollapseAll(); break;
            }
        }

        private void fillTree()
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            foreach (Group group in groups)
            {
                TreeNode root = tree.Nodes.Add(group.Right.Value + " (" + group.Right.Cells.Count + ")");
                root.Tag = group;
                foreach (Item typo in group.Typos)
                    root.Nodes.Add(new TreeNode(typo.Value + " (" + typo.Cells.Count + ")") { Tag = typo });
            }
            tree.ExpandAll();
            tree.EndUpdate();
            // Only Apply depends on the groups; Undo stays enabled.
            btnApply.Enabled = groups.Count > 0;
        }
    }
}
