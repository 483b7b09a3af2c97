/*
 * Two internal enums: the orders a search index can be sorted in, and the uniqueness state of a
 * search item, whose default value is Unknown.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Vbe.Interop;
using System.Windows.Forms;
using toolbox = ObroVik.AddIns.Common;
using Ixnenex.Common.Components;
using System.Data.SqlClient;
using Ixnenex.Common;

namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
    #region Nested type: SearchIndexSort

    internal enum SearchIndexSort
    {
        InitialRow, Content, SortedIndex, TopUnique
    }

    #endregion

    #region Nested type: SearchItemState

    internal enum SearchItemState
    {
        Unknown, Unique, Duplicate,
    }

    #endregion
}
