/*
 * Enums for the duplicate remover: where results are copied, which tool runs, what the compare and
 * search modes look for, the action applied to found rows, and the wizard tab kinds.
 */
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLDupRemover
{
    #region Nested type: CopyOption

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CopyOption
    {
        /// <summary>
        /// Counting starts at 1, so 0 is not a copy option.
        /// </summary>
        coNewWorksheet = 1,
        coNewWorkbook = 2,
        coExistingWorksheet = 3
    }

    #endregion

    #region Nested type: DuplicateRemoverAddin

    enum DuplicateRemoverAddin
    {
        DuplicateRemover, DedupeTable, CompCompareTwoTableare
    }

    #endregion

    #region Nested type: FindDataTypeCTR

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum FindDataTypeCTR
    {
        fdCTRDuplicates,
        fdCTRUniques
    }

    #endregion

    #region Nested type: FindDataTypeSSR

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum FindDataTypeSSR
    {
        fdsDuplicates,
        fdsUniquesAnd1stOne,
        fdsDuplicatesAnd1stOne,
        fdsUniques,
        fds1stOneOfDuplicates
    }

    #endregion

    #region Nested type: ProcessAction

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ProcessAction
    {
        /// <summary>
        /// daSelect is 1 and the following members count on: daColor 2 up to daAddStatusColumn 6.
        /// </summary>
        daSelect = 1,
        daColor,
        daCopy,
        daDelete,
        daMove,
        daAddStatusColumn,
    };

    #endregion

    #region Nested type: TabKind

    public enum TabKind
    {
        QuickDuplicatesFormTab = 0,
        SearchModeTab,
        SelectRangesCTTTab,
        SelectDuplicateModeDRTab,
        /// <summary>
        /// Implicit and explicit values mix: QuickDuplicatesFormTab 0, SearchModeTab 1,
        /// SelectRangesCTTTab 2, SelectDuplicateModeDRTab 3, then 13, 4, 14, 5 and 99. Each new
        /// member needs a value that none of these uses.
        /// </summary>
        SelectDuplicateModeCTTTab = 13,
        KeyColumnsDRTab = 4,
        KeyColumnsCTTTab = 14,
        ActionsTab = 5,
        SavedSettingsTab = 99
    };

    #endregion
}
