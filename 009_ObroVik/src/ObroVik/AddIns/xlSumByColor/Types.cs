using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSumByColor
{
    /// <summary>
    /// Sum by Color's own enums (xlSwop/Types.cs holds an older set with five totals). The task
    /// pane tabs carry "0" for Font and "1" for Background.
    /// </summary>
    [ComVisible(false)]
    public enum ColorType : int
    {
        Font = 0,
        Background = 1,
    }

    /// <summary>The order matches the total-type combo items and table rows (cast by index).</summary>
    [ComVisible(false)]
    public enum TotalType : int
    {
        Sum = 0,
        Count = 1,
        CountA = 2,
        CountColor = 3,
        Avg = 4,
        AvgA = 5,
        AvgColor = 6,
        Max = 7,
        Min = 8,
        None = 9,
    }

    /// <summary>What started a recalculation.</summary>
    [ComVisible(false)]
    public enum CallSource : int
    {
        Ribbon = 0,
        TaskPaneButton = 1,
        TaskPaneCheckBox = 2,
        SelectionChange = 3,
    }
}
