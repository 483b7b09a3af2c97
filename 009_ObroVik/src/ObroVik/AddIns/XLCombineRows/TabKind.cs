/*
 * Wizard tab kinds numbered 0 to 4, starting with SavedSettingsTab.
 */
namespace ObroVik.AddIns.XLCombineRows
{
    #region Nested type: TabKind

    public enum TabKind
    {
        SavedSettingsTab = 0,
        SelectTableTab,
        KeyColumnsTab,
        ActionsTab,
        FinishTab
    } ;

    #endregion
}
