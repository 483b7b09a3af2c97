/*
 * Numbers twenty-eight add-in tools from 0 to 27 in one internal enum.
 */
namespace _TalraRen
{
    internal enum AddinManagersActivity : int
    {
        MergeTablesWizard = 0,
        CombineRowsWizard = 1,
        ConsolidateWorksheetsWizard = 2,
        MergeCells = 3,
        DuplicateRemoverWizard = 4,
        FuzzyDuplicateFinder = 5,
        UnpivotTable = 6,
        CreateCards = 7,
        Swop = 8,
        Flip = 9,
        TransposeRange = 10,
        SplitTableWizard = 11,
        SplitNames = 12,
        CellCleaner = 13,
        ExtractText = 14,
        RandomGenerator = 15,
        RandomSorter = 16,
        SumAndCountByColor = 17,
        FillBlankCells = 18,
        AdvancedFindAndReplace = 19,
        SelectSpecialCells = 20,
        FindBrokenLinks = 21,
        WorkbookManager = 22,
        Watermarks = 23,
        CreateTableOfContents = 24,
        CommentsManager = 25,
        QuickTools = 26,
        /// <summary>
        /// Each entry has an explicit number, so reordering the list leaves every stored value
        /// unchanged.
        /// </summary>
        SelectByValueColor = 27,
    }
}
