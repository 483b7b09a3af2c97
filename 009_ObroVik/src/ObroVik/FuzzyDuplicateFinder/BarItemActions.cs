/*
 * Builds the fixed list of toolbar and menu actions. Each entry pairs a BarItemKind with a
 * keyboard shortcut and a value taken from ui. The list is filled once in the constructor, and
 * Dispose only empties it.
 */
using ObroVik.FuzzyDuplicateFinder.Localization;

namespace ObroVik.FuzzyDuplicateFinder
{
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// The array of actions 
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal class BarItemActions : ArrayList
{
    /// <summary>
    /// The order of the Add calls sets each action's index in the list. Shortcut.None leaves an
    /// action without a key.
    /// </summary>
    internal BarItemActions()
    {
        Add(new BarItemAction(BarItemKind.mkSetAsRightValue, Shortcut.CtrlQ, ui.btnSetAsRightValue));
        
        Add(new BarItemAction(BarItemKind.mkSetOriginalValue, Shortcut.CtrlZ, ui.btnSetOriginalValue));
        
        Add(new BarItemAction(BarItemKind.mkUndoChanges, Shortcut.CtrlZ, ui.btnUndoChanges));
        
        Add(new BarItemAction(BarItemKind.mkDeleteItem, Shortcut.Del, ui.btnDeleteNode));

        Add(new BarItemAction(BarItemKind.mkExportTo, Shortcut.None, ui.btnExportTo));

        Add(new BarItemAction(BarItemKind.mkExportToWorkSheet, Shortcut.None, ui.btnExportToWorkSheet));

        Add(new BarItemAction(BarItemKind.mkExportToFile, Shortcut.None, ui.btnExportToFile));

        Add(new BarItemAction(BarItemKind.mkApplyChanges, Shortcut.F5, ui.btnApplyChanges));

        Add(new BarItemAction(BarItemKind.mkApplyChangesAll, Shortcut.CtrlF5, ui.btnApplyChangesAll));

        Add(new BarItemAction(BarItemKind.mkFindTypos, Shortcut.None, ui.btnFindTypos));

        Add(new BarItemAction(BarItemKind.mkNewSearch, Shortcut.None, ui.btnNewSearch));
        
        Add(new BarItemAction(BarItemKind.mkCollapseNode, Shortcut.None, ui.btnCollapseNode));
        
        Add(new BarItemAction(BarItemKind.mkExpandNode, Shortcut.None, ui.btnExpandNode));

        Add(new BarItemAction(BarItemKind.mkSelectAll, Shortcut.CtrlA, ui.btnSelectAll));

        Add(new BarItemAction(BarItemKind.mkNotRegister, Shortcut.None, ui.btnNotRegister));
    }

    /// <summary>
    /// Only clears the list. The object stays usable and can be refilled through the inherited Add.
    /// </summary>
    internal void Dispose()
    {
        this.Clear();
    }
}
}
