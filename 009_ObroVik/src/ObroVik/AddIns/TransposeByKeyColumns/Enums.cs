/*
 * Internal enums for an aggregate-function choice, the role a column plays, and the area of a
 * table. Each defaults to its first member: NONE, Unknown and All.
 */
namespace ObroVik.AddIns.TransposeByKeyColumns
{
    #region Nested type: AggregateFunction

    internal enum AggregateFunction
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
        AVERAGEA,
    }

    #endregion

    #region Nested type: ColumnSet

    internal enum ColumnSet
    {
        Unknown,
        Key,
        Transpose,
        Merge,
    }

    #endregion

    #region Nested type: TableArea

    internal enum TableArea
    {
        All,
        Header,
        Data,
        Footer,
    }

    #endregion
}
