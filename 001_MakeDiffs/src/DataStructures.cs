/*
 * Defines shared value sets for change kinds, edit steps, diff-marking styles, match-mode flags,
 * compare direction and source-file loading state; no logic lives here.
 */
namespace MakeDiffs
{
    using System;

    internal enum ChangeType
    {
        Unchanged,
        Deleted,
        Inserted,
        Imaginary,
        Modified
    }

    public enum Edit
    {
        None,
        DeleteRight,
        DeleteLeft,
        InsertDown,
        InsertUp
    }

    internal enum MarkDiffType
    {
        BottomBorder,
        FontColor,
        CellBackColor,
        /// <summary>
        /// These aliases reuse the first three values, so each pair compares equal.
        /// </summary>
        mdtMarkBorders = BottomBorder,
        mdtMarkCellTextColor = FontColor,
        mdtMarkCell = CellBackColor
    }

    /// <summary>
    /// Values are distinct powers of two, so modes combine with bitwise OR.
    /// </summary>
    [Flags]
    internal enum MatchModes
    {
        FirstMatch = 1
        ,BestMatch = 2
        ,FullMatchOnly = 4
        ,KeyColumns = 8
        ,OneToOne = 16
    }

    internal enum CompareDirection
    {
        None,
        ByRows,
        ByColumns
    }

    internal enum SourceFileStates
    {
        Undefined,
        Openning,
        Ready
    }
}
