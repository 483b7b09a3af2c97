/*
 * Internal copies of the merge action, data-row state and async handler types, with the same
 * members and values as those in MultiMergeTables.
 */
namespace ObroVik.AddIns.XLMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum MergeSettingsItemAction
    {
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
