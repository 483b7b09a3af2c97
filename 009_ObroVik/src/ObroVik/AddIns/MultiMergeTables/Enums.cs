using System;

namespace ObroVik.AddIns.MultiMergeTables
{
    /// <summary>
    /// Scenario type
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ScenarioType
    {
        /// <summary>
        /// Merges two tables by joining columns by key columns.
        /// Tables can be from the same and from one worksheet .
        /// </summary>
        MergeTables,
        /// <summary>
        /// Merges master table from multiple lookup tables by keys.
        /// </summary>
        MergeMasterFromMultipleLookupTables,
        /// <summary>
        /// Extracts several tables from a worksheet by keys 
        /// </summary>
        MergeSeveralTablesFromSingleLookupTable,
        /// <summary>No scenario chosen yet.</summary>
        None,
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum WizardTabId
    {
        /// <summary>
        /// Tab IDs are powers of two, so several tabs can be combined in one value.
        /// </summary>
        Unknown = 0,
        SavedSettingsTab = 1,
        SelectFirstRangeTab = 2,
        SelectSecondRangeTab = 4,
        KeyColumnsTab = 8,
        UpdateColumnsTab = 16,
        AddColumnsTab = 32,
        OptionsTab = 64,
        SelectOtherSheetsTab = 128,
    };

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum SheetStatus
    {
        Unchecked = 0,
        Master = 1,
        Lookup = 2
    }

    [System.Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum MergeSettingsItemAction
    {
        /// <summary>
        /// Decides per column whether it is matched as a key, updated or appended.
        /// </summary>
        Match = 0,
        Update = 1,
        Append = 2
    };

    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum DataRowState
    {
        None = 0,
        Joined = 1,
        Updated = 2,
        Duplicated = 3,
        Filtered = 4,
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    internal delegate void AsyncHandler(object param);
}
