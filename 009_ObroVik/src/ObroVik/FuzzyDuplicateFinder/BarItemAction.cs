namespace ObroVik.FuzzyDuplicateFinder
{
    using System.Windows.Forms;

    /// <summary>
    /// The commands of the finder pane's toolbar and menus.
    /// </summary>
    internal enum BarItemKind
    {
        mkSetAsRightValue, mkSetOriginalValue, mkUndoChanges, mkDeleteItem, mkExportTo, mkExportToWorkSheet, mkExportToFile,
        mkApplyChanges, mkApplyChangesAll, mkFindTypos, mkNewSearch, mkCollapseNode, mkExpandNode, mkSelectAll, mkNotRegister
    }

    /// <summary>
    /// One toolbar action: what it does, its key and its caption.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class BarItemAction
    {
        internal readonly BarItemKind Kind;
        internal readonly Shortcut Shortcut;
        internal readonly string Caption;

        internal BarItemAction(BarItemKind kind, Shortcut shortcut, string caption)
        {
            Kind = kind;
            Shortcut = shortcut;
            Caption = caption;
        }
    }
}
