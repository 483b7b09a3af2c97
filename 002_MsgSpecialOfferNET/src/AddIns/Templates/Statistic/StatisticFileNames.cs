/*
 * Builds the XML file name used for each add-in tool's statistics as compile-time constants, each
 * made of a tool prefix, the shared version suffix and the extension. Because every part is const
 * and joined with +, the compiler folds each name into one literal, so assemblies that reference
 * these constants embed the value and must be rebuilt to see a new suffix. Many tools map to the
 * same name and so share one statistics file.
 */
namespace AddIns.Templates.Statistic
{
    using System.Runtime.InteropServices;


    /// <summary>
    /// ComVisible(false) keeps this class out of the COM type library even when other types in the
    /// assembly are exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public static class StatisticFileNames
    {
        /// <summary>
        /// Goes before the extension in every name here except AutoBCC2, so changing it renames all
        /// of those files at once, e.g. "Statistic_MergeCells" + "_2023" + ".xml".
        /// </summary>
        public const string version=@"_2023";

        public const string ext=@".xml";

        public const string UlitmateSuite="Statistic_UlitmateSuite"+version+ext;

        public const string MergeTableWizard="Statistic_MergeTableWizard"+version+ext;
        public const string DuplicateRemover="Statistic_DuplicateRemover"+version+ext;
        /// <summary>
        /// DedupeTable and CompareTwoTable reuse the DuplicateRemover prefix, so all three resolve
        /// to "Statistic_DuplicateRemover_2023.xml".
        /// </summary>
        public const string DedupeTable="Statistic_DuplicateRemover"+version+ext;
        public const string CompareTwoTable="Statistic_DuplicateRemover"+version+ext;
        /// <summary>
        /// CombineWorksheets, CopySeveralSheets and ConsolidateWorksheets all resolve to
        /// "Statistic_ConsolidateWorksheets_2023.xml".
        /// </summary>
        public const string CombineWorksheets="Statistic_ConsolidateWorksheets"+version+ext;
        public const string CopySeveralSheets="Statistic_ConsolidateWorksheets"+version+ext;
        public const string ConsolidateWorksheets="Statistic_ConsolidateWorksheets"+version+ext;
        public const string CombineRowsWizard="Statistic_CombineRowsWizard"+version+ext;
        /// <summary>
        /// The eight text tools from TrimSpaces through ExtractText all share the CellCleaner file.
        /// </summary>
        public const string TrimSpaces="Statistic_CellCleaner"+version+ext;
        public const string RemoveCharacters="Statistic_CellCleaner"+version+ext;
        public const string ChangeCase="Statistic_CellCleaner"+version+ext;
        public const string ConvertText="Statistic_CellCleaner"+version+ext;
        public const string ClearFormatting="Statistic_CellCleaner"+version+ext;
        public const string AddText="Statistic_CellCleaner"+version+ext;
        public const string SplitText="Statistic_CellCleaner"+version+ext;
        public const string ExtractText="Statistic_CellCleaner"+version+ext;
        public const string RandomGenerator="Statistic_RandomGenerator"+version+ext;
        /// <summary>
        /// Shuffle, SelectRandomly and RandomSorter share the RandomSorter file.
        /// </summary>
        public const string Shuffle="Statistic_RandomSorter"+version+ext;
        public const string SelectRandomly="Statistic_RandomSorter"+version+ext;
        public const string RandomSorter="Statistic_RandomSorter"+version+ext;
        public const string MergeCells="Statistic_MergeCells"+version+ext;
        /// <summary>
        /// ColumnsManager shares the QuickTools file.
        /// </summary>
        public const string QuickTools="Statistic_QuickTools"+version+ext;
        public const string ColumnsManager="Statistic_QuickTools"+version+ext;
        public const string FindReplace="Statistic_FindReplace"+version+ext;
        public const string FuzzyDuplicateFinder="Statistic_FuzzyDuplicateFinder"+version+ext;
        public const string SplitNames="Statistic_SplitNames"+version+ext;
        public const string SplitTableWizard="Statistic_SplitTableWizard"+version+ext;
        public const string FillBlankCells="Statistic_FillBlankCells"+version+ext;
        public const string FindBrokenLinks="Statistic_FindBrokenLinks"+version+ext;
        public const string SelectSpecialCells="Statistic_SelectSpecialCells"+version+ext;
        /// <summary>
        /// All three SelectSpecialCells names resolve to the same file.
        /// </summary>
        public const string SelectSpecialCellsByValue="Statistic_SelectSpecialCells"+version+ext;
        public const string SelectSpecialCellsByValueColor="Statistic_SelectSpecialCells"+version+ext;
        public const string CommentsManager="Statistic_CommentsManager"+version+ext;
        public const string WorkbookManager="Statistic_WorkbookManager"+version+ext;
        public const string CreateCards="Statistic_CreateCards"+version+ext;
        public const string UnpivotTable="Statistic_UnpivotTable"+version+ext;
        /// <summary>
        /// Both count/sum variants resolve to "Statistic_CountSum_2023.xml".
        /// </summary>
        public const string CountSumOneColor="Statistic_CountSum"+version+ext;
        public const string CountSumAllColor="Statistic_CountSum"+version+ext;
        public const string TransposeRange="Statistic_TransposeRange"+version+ext;
        /// <summary>
        /// FlipRange and SwapRanges share the FlipSwopRange file.
        /// </summary>
        public const string FlipRange="Statistic_FlipSwopRange"+version+ext;
        public const string SwapRanges="Statistic_FlipSwopRange"+version+ext;
        public const string Watermark="Statistic_Watermark"+version+ext;
        public const string TableContent="Statistic_TableContent"+version+ext;
        public const string CompareWorksheets="Statistic_CompareWorksheets"+version+ext;
        /// <summary>
        /// Uses its own fixed "_2024" suffix instead of version, giving
        /// "Statistic_AutoBCC2_2024.xml", which stays the same when version changes.
        /// </summary>
        public const string AutoBCC2="Statistic_AutoBCC2_2024"+ext;
    }
}
