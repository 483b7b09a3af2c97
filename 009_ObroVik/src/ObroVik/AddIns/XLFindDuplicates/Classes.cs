/*
 * Declares a disposable enumerator contract that takes an Excel range in Init and passes
 * SearchItem values to a callback in Enumerate. It also holds enums for the search mode, the
 * action taken on result cells, and the outcome of a search.
 */
using System;
using Ixnenex.Common.Logging;
using Microsoft.Office.Interop.Excel;
using toolbox = ObroVik.AddIns.Common;
using Ixnenex.Common.Interop;

namespace ObroVik.AddIns.XLFindDuplicates
{
    interface ISearchItemEnumerator : IDisposable
    {
        void Init(Range range);
        void Enumerate(Func<SearchItem, bool> getItem);
    }

    public enum SearchMode
    {
        Duplicates = 0,
        DuplicatesAndOneOccurence = 1,
        Uniques = 2,
        UniquesAndOneOccurence = 3
    };

    /// <summary>
    /// The action with the result cells
    /// </summary>
    public enum ResultAction
    {
        ClearAll = 0,
        ClearContents = 1,
        ClearFormat = 2,
        HiglightCells = 3,
        SelectCells = 4
    };

    /// <summary>
    /// The result of the search process
    /// </summary>
    enum SearchResult
    {
        /// <summary>
        /// Success is 0, so it is also the default value of SearchResult.
        /// </summary>
        Success,
        CancelByUser,
        SomethingWentWrong,
        SelectionLimit,
        OutOfMemory,
        IssueInExcel
    }
}
