using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSumByColor
{
    /// <summary>Which colour source the ribbon asked for (None: the one-colour pane).</summary>
    [ComVisible(false)]
    public enum SelectColorOptions : int
    {
        None = 0,
        All = 1,
        Font = 2,
        Background = 3,
    }

    /// <summary>The rows of the one-colour pane (each row's Tag); ALL pastes every row.</summary>
    [ComVisible(false)]
    public enum SumOneColorItem : int
    {
        SUM = 0,
        COUNT = 1,
        COUNTA = 2,
        COUNTCOLOR = 3,
        AVERAGE = 4,
        AVERAGEA = 5,
        AVERAGECOLOR = 6,
        MAX = 7,
        MIN = 8,
        ALL = 9,
    }
}
