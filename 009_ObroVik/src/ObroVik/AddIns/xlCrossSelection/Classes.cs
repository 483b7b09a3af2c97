/*
 * Identifies one of four panes and one of four scroll ids; each enum defaults to Unknown (0).
 */
using toolbox = ObroVik.AddIns.Common;
using Ixnenex.Common;

namespace ObroVik.AddIns.xlCrossSelection
{
    #region Nested type: PaneID

    enum PaneID
    {
        Unknown,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }

    #endregion

    #region Nested type: ScrollID

    enum ScrollID
    {
        Unknown,
        VertTop,
        VertBottom,
        HorzLeft,
        HorzRight,
    }

    #endregion
}
