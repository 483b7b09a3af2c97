namespace ObroVik.AddIns.xlMergeCellsWizard.Utils
{
    /// <summary>What the merge form merges: the general button lets the user choose, the menu items fix it.</summary>
    internal enum mcwFormType
    {
        MergeCells,
        ColumnsIntoOne,
        RowsIntoOne,
        CellsIntoOne
    }
}
