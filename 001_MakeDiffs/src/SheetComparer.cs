using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Cells;

namespace MakeDiffs
{
    /// <summary>
    /// Compares a range of one sheet with a range of another by rows: DiffPlex lines up the rows, rows only in one
    /// sheet get a blank (imaginary) row in the other, the differences are marked in the sheets, and the statuses are
    /// written in the stream that the compare tool of the suite reads (CellsStatus).
    /// </summary>
    internal class SheetComparer
    {
        private class Side
        {
            public string Path;
            public Workbook Book;
            public Cells Cells;
            public int Row0, Col0, Cols;
            public List<string[]> Values = new List<string[]>();
            public StringList Lines = new StringList();
            public ValueList<RowStatus> RowList;
            public ValueTable<CellStatus> CellList;
            public int Inserted, Deleted, Modified;
        }

        private readonly Options options;
        private readonly Side[] sides = { new Side(), new Side() };
        private readonly IStringSimilarity similarity = new NormalizedLevenshtein();

        /// <summary>Rows whose texts are less similar than this are not paired as modified in BestMatch mode.</summary>
        internal const double MinSimilarity = 0.5;

        public SheetComparer(Options options, string path1, string sheet1, string range1, string path2, string sheet2, string range2)
        {
            this.options = options;
            Load(sides[0], path1, sheet1, range1, options.KeyColumns1);
            Load(sides[1], path2, sheet2, range2, options.KeyColumns2);
        }

        public int GetInsertedCounter(int fileIndex) => sides[fileIndex - 1].Inserted;
        public int GetDeletedCounter(int fileIndex) => sides[fileIndex - 1].Deleted;
        public int GetModifiedCounter(int fileIndex) => sides[fileIndex - 1].Modified;

        private void Load(Side side, string path, string sheet, string range, int[] keys)
        {
            side.Path = path;
            side.Book = new Workbook(path);
            Worksheet ws = String.IsNullOrEmpty(sheet) ? side.Book.Worksheets[0] : side.Book.Worksheets[sheet];
            if (ws == null)
                throw new ArgumentException("The sheet '" + sheet + "' is not in " + path + ".");
            side.Cells = ws.Cells;
            int rows;
            if (String.IsNullOrEmpty(range))
            {
                rows = ws.Cells.MaxDataRow + 1;
                side.Cols = ws.Cells.MaxDataColumn + 1;
            }
            else
            {
                string[] ends = range.Split(':');
                CellsHelper.CellNameToIndex(ends[0], out side.Row0, out side.Col0);
                CellsHelper.CellNameToIndex(ends[ends.Length - 1], out int row1, out int col1);
                rows = row1 - side.Row0 + 1;
                side.Cols = col1 - side.Col0 + 1;
            }
            bool byKeys = (options.MatchMode & MatchModes.KeyColumns) != 0 && keys != null && keys.Length > 0;
            for (int r = 0; r < rows; r++)
            {
                string[] values = new string[side.Cols];
                for (int c = 0; c < side.Cols; c++)
                {
                    Cell cell = side.Cells[side.Row0 + r, side.Col0 + c];
                    string text = options.IgnoreFormulas ? cell.StringValue : (cell.Formula ?? cell.StringValue);
                    values[c] = options.IgnoreLeadTrailSpaces ? text.Trim() : text;
                }
                side.Values.Add(values);
                // The row is matched by its key columns (1-based) when they are given, else by all its cells.
                side.Lines.Add(Line(byKeys ? keys.Where(k => k > 0 && k <= side.Cols).Select(k => values[k - 1]) : values));
            }
        }

        private static string Line(IEnumerable<string> values) =>
            String.Join("\t", values.Select(v => v.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n")));

        /// <summary>
        /// Lines up the rows of both sheets; each item is the change of row 1 and row 2 with their indexes (-1 for an imaginary row).
        /// </summary>
        internal List<(ChangeType, int, ChangeType, int)> AlignRows()
        {
            SideBySideDiffModel model = new SideBySideDiffBuilder().BuildDiffModel(sides[0].Lines, sides[1].Lines);
            var rows = new List<(ChangeType, int, ChangeType, int)>();
            for (int i = 0; i < model.OldText.Lines.Count; i++)
            {
                DiffPiece a = model.OldText.Lines[i], b = model.NewText.Lines[i];
                ChangeType t1 = (ChangeType)(int)a.Type, t2 = (ChangeType)(int)b.Type;
                int p1 = (a.Position ?? 0) - 1, p2 = (b.Position ?? 0) - 1;
                if (t1 == ChangeType.Modified && !PairRows(p1, p2))
                {
                    rows.Add((ChangeType.Deleted, p1, ChangeType.Imaginary, -1));
                    rows.Add((ChangeType.Imaginary, -1, ChangeType.Inserted, p2));
                    continue;
                }
                // Rows matched by their keys are modified when their other cells differ.
                if (t1 == ChangeType.Unchanged && !sides[0].Values[p1].SequenceEqual(sides[1].Values[p2]))
                    t1 = t2 = ChangeType.Modified;
                rows.Add((t1, p1, t2, p2));
            }
            return rows;
        }

        /// <summary>
        /// Whether two rows that DiffPlex set against each other count as one modified row: never with FullMatchOnly or
        /// key columns (the keys differ), with BestMatch only when they are similar enough, else always.
        /// </summary>
        private bool PairRows(int row1, int row2)
        {
            if ((options.MatchMode & (MatchModes.FullMatchOnly | MatchModes.KeyColumns)) != 0)
                return false;
            if ((options.MatchMode & MatchModes.BestMatch) != 0)
                return similarity.Similarity(Line(sides[0].Values[row1]), Line(sides[1].Values[row2])) >= MinSimilarity;
            return true;
        }

        /// <summary>
        /// Builds the statuses of both sides and, for each side whose file is to change, inserts the imaginary rows and
        /// marks the differences in it.
        /// </summary>
        public void Compare(bool changeFile1, bool changeFile2)
        {
            var rows = AlignRows();
            for (int s = 0; s < 2; s++)
            {
                Side side = sides[s], other = sides[1 - s];
                bool change = s == 0 ? changeFile1 : changeFile2;
                CellStatus same = new CellStatus { Status = (byte)CellDiffStatus.Same, Reference = -1 };
                side.RowList = new ValueList<RowStatus>(rows.Count, true);
                side.CellList = new ValueTable<CellStatus>(side.Cols, rows.Count * side.Cols, same);
                for (int i = 0; i < rows.Count; i++)
                {
                    ChangeType type = s == 0 ? rows[i].Item1 : rows[i].Item3;
                    int row = s == 0 ? rows[i].Item2 : rows[i].Item4, otherRow = s == 0 ? rows[i].Item4 : rows[i].Item2;
                    RowStatus rowStatus = new RowStatus { Status = (byte)type, Reference = type == ChangeType.Unchanged ? -1 : i, Position = i };
                    side.RowList.Append(ref rowStatus);
                    side.CellList.AddNewRow();
                    if (type == ChangeType.Imaginary && change)
                        side.Cells.InsertRows(side.Row0 + i, 1);
                    if (type == ChangeType.Deleted || type == ChangeType.Inserted)
                    {
                        if (type == ChangeType.Deleted) side.Deleted++; else side.Inserted++;
                        for (int c = 0; c < side.Cols; c++)
                            side.CellList[i, c] = Mark(side, i, c, type, -1, change, s == 0 ? options.ExistsOnlyIn1Color : options.ExistsOnlyIn2Color);
                    }
                    else if (type == ChangeType.Modified)
                    {
                        for (int c = 0; c < side.Cols; c++)
                        {
                            string otherValue = c < other.Cols ? other.Values[otherRow][c] : String.Empty;
                            if (side.Values[row][c] == otherValue)
                                continue;
                            side.Modified++;
                            side.CellList[i, c] = Mark(side, i, c, type, (short)(c < other.Cols ? c : -1), change, options.ModifiedColor);
                        }
                    }
                }
                if (change)
                    side.Book.Save(side.Path);
            }
        }

        /// <summary>
        /// The status of a differing cell with the style it had before; the mark is set in the sheet when it is to change.
        /// A tint of 2 tells the reader the colour is a direct one, 3 that the cell had none.
        /// </summary>
        private CellStatus Mark(Side side, int row, int column, ChangeType type, short reference, bool change, Color color)
        {
            CellStatus status = new CellStatus { Status = (byte)type, Reference = reference, PreviousTint1 = 3.0, PreviousTint2 = 3.0 };
            Cell cell = side.Cells[side.Row0 + row, side.Col0 + column];
            Style style = cell.GetStyle();
            Color previous;
            switch (options.MarkDiffType)
            {
                case MarkDiffType.BottomBorder:
                    previous = style.BottomBorder.Color;
                    status.PreviousBorderType = (byte)style.BottomBorder.LineStyle;
                    style.BottomBorder.LineStyle = CellBorderType.Medium;
                    style.BottomBorder.Color = color;
                    break;
                case MarkDiffType.FontColor:
                    previous = style.Font.Color;
                    style.Font.Color = color;
                    break;
                default:
                    previous = style.Pattern == BackgroundType.None ? Color.Empty : style.ForegroundColor;
                    status.PreviousPattern = (byte)style.Pattern;
                    style.Pattern = BackgroundType.Solid;
                    style.ForegroundColor = color;
                    break;
            }
            if (!previous.IsEmpty)
            {
                status.PreviousColor1 = previous.ToArgb();
                status.PreviousTint1 = 2.0;
            }
            if (change)
                cell.SetStyle(style);
            return status;
        }

        /// <summary>
        /// Writes the statuses of one side in the layout CellsStatus reads: header, the differing rows, the end mark,
        /// the column count, the differing cells, the end mark.
        /// </summary>
        public void Write(BinaryWriter writer, int fileIndex)
        {
            Side side = sides[fileIndex - 1];
            writer.Write(side.Path);
            writer.Write((int)CompareDirection.ByRows);
            writer.Write(-1); // no status line
            writer.Write((int)options.MarkDiffType);
            writer.Write((int)side.RowList.Length);
            writer.Write(false); // hidden columns
            writer.Write(false); // empty columns
            for (int i = 0; i < side.RowList.Length; i++)
            {
                RowStatus row = side.RowList[i];
                if (row.Status == (byte)CellDiffStatus.Same)
                    continue;
                writer.Write(row.Status);
                writer.Write(row.Position);
                writer.Write(row.Reference);
            }
            writer.Write((byte)CellDiffStatus.Undefined);
            writer.Write(side.CellList.Columns);
            for (int i = 0; i < side.CellList.Rows; i++)
            {
                for (int c = 0; c < side.CellList.Columns; c++)
                {
                    CellStatus cell = side.CellList[i, c];
                    if (cell.Status == (byte)CellDiffStatus.Same)
                        continue;
                    writer.Write(cell.Status);
                    writer.Write(i);
                    writer.Write(c);
                    writer.Write(cell.Reference);
                    writer.Write(cell.PreviousColor1);
                    writer.Write(cell.PreviousColor2);
                    writer.Write(cell.PreviousPattern);
                    writer.Write(cell.PreviousBorderType);
                    writer.Write(cell.PreviousTint1);
                    writer.Write(cell.PreviousTint2);
                }
            }
            writer.Write((byte)CellDiffStatus.Undefined);
        }
    }
}
