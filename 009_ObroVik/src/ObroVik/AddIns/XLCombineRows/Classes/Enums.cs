/*
 * A public aggregate-function enum with the same members and order as the TransposeByKeyColumns
 * one, and a mode choosing whether the first or the last rows' data is kept.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    #region Nested type: AggregateFunction

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum AggregateFunction
    {
        NONE,
        AVERAGE,
        COUNT,
        COUNTA,
        MAX,
        MIN,
        PRODUCT,
        STDV_P,
        STDV_S,
        SUM,
        AVERAGEA
    }

    #endregion

    #region Nested type: KeepRowsMode

    public enum KeepRowsMode
    {
        KeepFirstRowsData,
        KeepLastRowsData
    }

    #endregion
}
