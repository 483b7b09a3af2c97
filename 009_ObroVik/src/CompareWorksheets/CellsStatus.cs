/*
 * Holds the comparison status of every row and cell of one of two compared files. It is loaded
 * from a binary stream, and Save writes it back in the same layout. The stream holds a header, a
 * sparse list of row records ended by an Undefined status byte, a column count, and a sparse list
 * of cell records ended the same way. Rows not listed stay Same with reference -1, and the cell
 * table is given a default cell value of Same with reference -1. Callers read and change statuses
 * through the two indexers and follow cross references into the other file's instance. When they
 * insert or remove row ranges, they pass that other instance so its row references stay aligned.
 */
using System;
using System.IO;
using System.Drawing;

namespace CompareWorksheets
{
    /// <summary>
    /// Owns the row list and the cell table and releases both in Dispose; a disposed instance
    /// reports zero rows and columns.
    /// </summary>
    internal class CellsStatus : IDisposable
    {
        private bool disposed;
        private string filePath = String.Empty;
        private int fileIndex;
        private MakeDiffsApp makeDiffsApp;
        private MakeDiffs.CompareDirection direction;
        /// <summary>
        /// Stays -1 except in copies made by ShrinkAndCopyRange, where it is the parent row at
        /// which the copied rows began.
        /// </summary>
        private int parentStartRow = -1;
        private int statusLineIndex;
        private MakeDiffs.MarkDiffType markDiffType;
        /// <summary>
        /// One entry per row with its status, cross reference into the other file's rows, and
        /// stored position; kept the same length as the cell table's row count.
        /// </summary>
        private MakeDiffs.ValueList<MakeDiffs.RowStatus> rowList;
        /// <summary>
        /// Rows by columns of cell statuses, including the cell's cross reference and the style
        /// values saved before marking, which GetOldStyle reads.
        /// </summary>
        private MakeDiffs.ValueTable<MakeDiffs.CellStatus> cellList;
        /// <summary>
        /// Scratch value shared by many methods for read-modify-write of row entries; every such
        /// call overwrites it.
        /// </summary>
        private MakeDiffs.RowStatus rowStatus;
        /// <summary>
        /// Scratch value for cell entries, shared the same way; GetCellCrossReference also
        /// overwrites it.
        /// </summary>
        private MakeDiffs.CellStatus cellStatus;
        private bool hasHiddenColumns;
        private bool hasEmptyColumns;
        /// <summary>
        /// Same with reference -1; handed to the cell table as its default value.
        /// </summary>
        private MakeDiffs.CellStatus defaultCellStatusValue;
        private CellsStatus parentCells;

        // The constructors of class.

        internal CellsStatus(MakeDiffsApp makeDiffsApp, BinaryReader stream, int fileIndex)
        {
            // Arguments are checked before anything is read from the stream; fileIndex accepts
            // only 1 or 2.
            if (makeDiffsApp == null)
                throw new NullReferenceException("The parent class cannot be 'null'.");

            if (stream == null)
                throw new NullReferenceException("The stream of cells' statuses cannot be 'null'.");

            if (fileIndex != 1 && fileIndex != 2)
                throw new NullReferenceException("The file index must be 1 or 2.");

            this.makeDiffsApp = makeDiffsApp;
            this.fileIndex = fileIndex;

            // The header order is path, direction, status line index, mark type, row count, then
            // the hidden-column and empty-column flags. Save writes the same order.
            filePath = stream.ReadString();
            direction = (MakeDiffs.CompareDirection)stream.ReadInt32();
            statusLineIndex = stream.ReadInt32();
            markDiffType = (MakeDiffs.MarkDiffType)stream.ReadInt32();

            int rows = stream.ReadInt32();
            // A negative row count is rejected before any list is sized; zero is allowed and gives
            // an empty instance.
            if (rows < 0)
                throw new InvalidDataException("The number of rows in the stream of cells' statuses is invalid.");

            hasHiddenColumns = stream.ReadBoolean();
            hasEmptyColumns = stream.ReadBoolean();

            byte status;

            int rowPosition, rowReference;
            try
            {
                // The first attempt uses a capacity worked out from a 3 MiB buffer and the first
                // constructor form; if it throws, the exception is swallowed and rowList stays
                // null.
                int capacity = MakeDiffs.ValueList<MakeDiffs.RowStatus>.GetCapacityByBufferSizeInBytes(3145728);
                rowList = new MakeDiffs.ValueList<MakeDiffs.RowStatus>(capacity, true);
            }
            catch (Exception)
            {
            }

            // Only reached when the first attempt failed; retries with a 1 MiB buffer and the
            // other constructor form, and an exception here is not caught.
            if (rowList == null)
            {
                int capacity = MakeDiffs.ValueList<MakeDiffs.RowStatus>.GetCapacityByBufferSizeInBytes(1048576);
                rowList = new MakeDiffs.ValueList<MakeDiffs.RowStatus>(capacity, -1L);
            }

            // Every row starts as Same with reference and position -1; the records read next
            // overwrite only the rows they name.
            rowStatus.Status = (byte)MakeDiffs.CellDiffStatus.Same;
            rowStatus.Reference = -1;
            rowStatus.Position = -1;

            for (int rowIndex = 0; rowIndex < rows; rowIndex++)
            {
                rowList.Append(ref rowStatus);
            }

            // Each row record is a status byte, then position and reference as Int32; a status
            // byte equal to Undefined ends the list. For example, with rows = 4 and one record
            // (status, 2, 7), row 2 gets that status, reference 7 and position 2, while rows 0, 1
            // and 3 stay Same.
            do
            {
                status = stream.ReadByte();
                if (status == (byte)MakeDiffs.CellDiffStatus.Undefined)
                    break;

                rowPosition = stream.ReadInt32();
                rowReference = stream.ReadInt32();

                // The position is the row index, so it must lie inside the row count given in the
                // header.
                if (rowPosition < 0 || rowPosition >= rowList.Length)
                    throw new InvalidDataException("Row index in the stream of cells' statuses is out of range.");

                rowStatus.Status = status;
                rowStatus.Reference = rowReference;
                rowStatus.Position = rowPosition;
                rowList[rowPosition] = rowStatus;
            } while (true);

            int columns = stream.ReadInt32();
            // A negative column count is rejected; the count fixes the table width for the life of
            // the instance.
            if (columns < 0)
                throw new InvalidDataException("The number of columns in the stream of cells' statuses is invalid.");

            defaultCellStatusValue = new MakeDiffs.CellStatus();
            defaultCellStatusValue.Status = (byte)MakeDiffs.CellDiffStatus.Same;
            defaultCellStatusValue.Reference = -1;

            try
            {
                // The same two-step allocation as for rows, here with a 5 MiB buffer first and a 3
                // MiB buffer as the fallback.
                int capacity = MakeDiffs.ValueList<MakeDiffs.CellStatus>.GetCapacityByBufferSizeInBytes(5242880);
                cellList = new MakeDiffs.ValueTable<MakeDiffs.CellStatus>(columns, capacity, defaultCellStatusValue, true);
            }
            catch (Exception)
            {
            }

            if (cellList == null)
            {
                int capacity = MakeDiffs.ValueList<MakeDiffs.CellStatus>.GetCapacityByBufferSizeInBytes(3145728);
                cellList = new MakeDiffs.ValueTable<MakeDiffs.CellStatus>(columns, capacity, defaultCellStatusValue);
            }

            // Adds one table row per list row so that a row index means the same row in both.
            for (int rowIndex = 0; rowIndex < rows; rowIndex++)
            {
                cellList.AddNewRow();
            }

            int rowIndex1, columnIndex;
            int previousColor1, previousColor2;
            double previousTint1, previousTint2;
            byte previousPattern, previousBorderType;
            short cellReference;
            // Each cell record is 37 bytes: status byte, row and column Int32, reference Int16,
            // two Int32 colours, pattern and border bytes, then two double tints. It ends at an
            // Undefined status byte, as the row list does.
            do
            {
                status = stream.ReadByte();
                if (status == (byte)MakeDiffs.CellDiffStatus.Undefined)
                    break;

                rowIndex1 = stream.ReadInt32();
                columnIndex = stream.ReadInt32();

                // Row and column are checked against the table's size before anything else in the
                // record is read.
                if (rowIndex1 < 0 || rowIndex1 >= cellList.Rows)
                    throw new InvalidDataException("Row index in the stream of cells' statuses is out of range.");

                if (columnIndex < 0 || columnIndex >= cellList.Columns)
                    throw new InvalidDataException("Column index in the stream of cells' statuses is out of range.");

                cellReference = stream.ReadInt16();

                previousColor1 = stream.ReadInt32();
                previousColor2 = stream.ReadInt32();

                previousPattern = stream.ReadByte();
                previousBorderType = stream.ReadByte();

                previousTint1 = stream.ReadDouble();
                previousTint2 = stream.ReadDouble();

                cellStatus.Status = status;
                cellStatus.Reference = cellReference;
                cellStatus.PreviousColor1 = previousColor1;
                cellStatus.PreviousColor2 = previousColor2;
                cellStatus.PreviousPattern = previousPattern;
                cellStatus.PreviousBorderType = previousBorderType;
                cellStatus.PreviousTint1 = previousTint1;
                cellStatus.PreviousTint2 = previousTint2;

                // All eight fields of the scratch value are set from this record before it is
                // stored in the table.
                cellList[rowIndex1, columnIndex] = cellStatus;
            } while (true);
        }

        // The private constructor 
        private CellsStatus(CellsStatus cells, int startRow, int rowCount)
        {
            // Builds a detached copy of rows startRow through startRow + rowCount - 1 of the given
            // instance. It records the parent and the start row so ExpandRange(CellsStatus) can
            // put the copy back. The caller must keep the range inside the parent, since only
            // startRow is checked, by ShrinkAndCopyRange.
            parentCells = cells;
            parentStartRow = startRow;
            makeDiffsApp = cells.makeDiffsApp;
            fileIndex = cells.fileIndex;
            filePath = cells.filePath;
            direction = cells.direction;
            statusLineIndex = cells.statusLineIndex;
            markDiffType = cells.markDiffType;
            defaultCellStatusValue = cells.defaultCellStatusValue;

            try
            {
                // Capacity is exactly rowCount, with the same fallback to the second constructor
                // form if the first one throws.
                rowList = new MakeDiffs.ValueList<MakeDiffs.RowStatus>(rowCount, true);
            }
            catch (Exception)
            {
            }

            if (rowList == null)
            {
                rowList = new MakeDiffs.ValueList<MakeDiffs.RowStatus>(rowCount, -1L);
            }

            // Row entries are copied with their status, reference and position unchanged.
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                rowStatus = cells.rowList[startRow + rowIndex];
                rowList.Append(ref rowStatus);
            }

            try
            {
                // Capacity is rowCount times the parent's column count; for example, 3 rows of 10
                // columns gives 30 cells.
                cellList = new MakeDiffs.ValueTable<MakeDiffs.CellStatus>(cells.Columns, rowCount * cells.Columns, defaultCellStatusValue, true);
            }
            catch (Exception)
            {
            }

            if (cellList == null)
            {
                cellList = new MakeDiffs.ValueTable<MakeDiffs.CellStatus>(cells.Columns, rowCount * cells.Columns, defaultCellStatusValue);
            }

            defaultCellStatusValue = new MakeDiffs.CellStatus();
            defaultCellStatusValue.Status = (byte)MakeDiffs.CellDiffStatus.Same;
            defaultCellStatusValue.Reference = -1;

            // Each copied row gets a new table row first, then every cell of the parent's row
            // startRow + rowIndex is copied into it.
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                cellList.AddNewRow();
                for (int columnIndex = 0; columnIndex < cells.cellList.Columns; columnIndex++)
                {
                    cellStatus = cells.cellList[startRow + rowIndex, columnIndex];
                    cellList[rowIndex, columnIndex] = cellStatus;
                }
            }
        }

        #region "IDisposable Support"
        public void Dispose()
        {
            // The flag makes repeated calls harmless. Both lists are set to null, so Rows and
            // Columns then return 0, and the indexers and reference methods throw
            // ApplicationException.
            if (!disposed)
            {
                disposed = true;
                if (rowList != null)
                {
                    rowList.Dispose();
                    rowList = null;
                }
                if (cellList != null)
                {
                    cellList.Dispose();
                    cellList = null;
                }
            }
            GC.SuppressFinalize(this);
        }
        #endregion

        #region "Internal properties"

        public int FileIndex => fileIndex;

        public string FilePath => filePath;

        public int StatusLineIndex => statusLineIndex;

        public object MakeDiffsApp => makeDiffsApp;

        public MakeDiffs.CompareDirection Direction => direction;

        /// <summary>
        /// Derived from the row list length, so it follows every ExpandRange and ShrinkRange.
        /// </summary>
        public int Rows => rowList == null ? 0 : (int)rowList.Length;

        public int Columns => cellList == null ? 0 : (int)cellList.Columns;

        public bool HasHiddenColumns => hasHiddenColumns;

        public bool HasEmptyColumns => hasEmptyColumns;

        /// <summary>
        /// True only for instances built by ShrinkAndCopyRange through the private constructor.
        /// </summary>
        public bool IsCopy => (parentCells != null);

        public CellsStatus ParentCells => parentCells;

        public int ParentStartRow => parentStartRow;

        #endregion

        #region "Cells values"

        /// <summary>
        /// Row-level status. Setting it also writes the same status into every cell of the row
        /// whose cross reference is not -1; cells with reference -1 keep their own status.
        /// </summary>
        public MakeDiffs.CellDiffStatus this[int index]
        {
            get
            {
                if (rowList == null)
                    throw new ApplicationException("Rows list is not initialized.");

                if (index < 0 || index >= rowList.Length)
                    throw new IndexOutOfRangeException("Row index is out of range.");

                return (MakeDiffs.CellDiffStatus)rowList[index].Status;
            }
            set
            {
                if (rowList == null)
                    throw new ApplicationException("Rows list is not initialized.");

                if (index < 0 || index >= rowList.Length)
                    throw new IndexOutOfRangeException("Row index is out of range.");

                // The entry is changed as a local value and then stored back into the list.
                rowStatus = rowList[index];
                rowStatus.Status = (byte)value;
                rowList[index] = rowStatus;

                MakeDiffs.CellStatus columnStatus;
                for (int columnIndex = 0; columnIndex < Columns; columnIndex++)
                {
                    if (GetCellCrossReference(index, columnIndex) != -1)
                    {
                        columnStatus = cellList[index, columnIndex];
                        columnStatus.Status = (byte)value;
                        cellList[index, columnIndex] = columnStatus;
                    }
                }
            }
        }

        /// <summary>
        /// Status of a single cell. Setting it can also change the row status, as described below.
        /// </summary>
        public MakeDiffs.CellDiffStatus this[int row, int column]
        {
            get
            {
                if (cellList == null)
                    throw new ApplicationException("Cells list is not initialized.");

                if (row < 0 || row >= cellList.Rows)
                    throw new IndexOutOfRangeException("Row index is out of range.");

                if (column < 0 || column >= cellList.Columns)
                    throw new IndexOutOfRangeException("Column index is out of range.");

                return (MakeDiffs.CellDiffStatus)cellList[row, column].Status;
            }
            set
            {
                if (cellList == null)
                    throw new ApplicationException("Cells list is not initialized.");

                if (row < 0 || row >= cellList.Rows)
                    throw new IndexOutOfRangeException("Row index is out of range.");

                if (column < 0 || column >= cellList.Columns)
                    throw new IndexOutOfRangeException("Column index is out of range.");

                cellStatus = cellList[row, column];
                cellStatus.Status = (byte)value;
                cellList[row, column] = cellStatus;

                // Setting a cell to Same can clear the row. The row is set back to Same, through
                // the row indexer, only when every cell in it is now Same. Example: in a row whose
                // cells are Same and Modified, setting the second cell to Same sets the row to
                // Same.
                if ((byte)value == (byte)MakeDiffs.CellDiffStatus.Same)
                {
                    if ((byte)this[row] != (byte)MakeDiffs.CellDiffStatus.Same)
                    {
                        bool allSame = true;

                        for (int columnIndex = 0; columnIndex < Columns; columnIndex++)
                        {
                            if (cellList[row, columnIndex].Status != (byte)MakeDiffs.CellDiffStatus.Same)
                            {
                                allSame = false;
                                break;
                            }
                        }
                        if (allSame)
                            this[row] = MakeDiffs.CellDiffStatus.Same;
                    }
                }
                else if ((value & MakeDiffs.CellDiffStatus.DiffMask) == MakeDiffs.CellDiffStatus.Modified)
                {
                    rowStatus = rowList[row];
                    rowStatus.Status = (byte)MakeDiffs.CellDiffStatus.Modified;
                    rowList[row] = rowStatus;
                }
            }
        }

        /// <summary>
        /// Rebuilds the cell's style from before marking, using the values saved in its record,
        /// read according to markDiffType as border, background or font colour. For any other mark
        /// type the result has only MarkType set.
        /// </summary>
        public MakeDiffs.OldStyleData GetOldStyle(int row, int column)
        {
            if (cellList == null)
                throw new ApplicationException("Cells list is not initialized.");

            if (row < 0 || row >= cellList.Rows)
                throw new IndexOutOfRangeException("Row index is out of range.");

            if (column < 0 || column >= cellList.Columns)
                throw new IndexOutOfRangeException("Column index is out of range.");

            cellStatus = cellList[row, column];

            double tint1, tint2;
            int color1, color2;
            int pattern;
            int borderType;
            MakeDiffs.OldStyleData oldStyle = new MakeDiffs.OldStyleData();
            oldStyle.MarkType = markDiffType;

            color1 = cellStatus.PreviousColor1;
            color2 = cellStatus.PreviousColor2;
            pattern = cellStatus.PreviousPattern;
            tint1 = cellStatus.PreviousTint1;
            tint2 = cellStatus.PreviousTint2;
            borderType = cellStatus.PreviousBorderType;

            // In these branches a stored tint of 3.0 gives the default style with an empty colour,
            // and 2.0 gives a direct ARGB colour built from the stored colour. Any other tint
            // gives a themed colour whose type is the stored colour value, and the tint is kept.
            // Both sentinel tints are reset to 0.
            switch (markDiffType)
            {
                case MakeDiffs.MarkDiffType.BottomBorder:

                    // Only the first colour and tint are used for borders; the border style comes
                    // from the saved border-type byte.
                    oldStyle.Borders.BorderType = (MakeDiffs.CellBorder)borderType;
                    oldStyle.Borders.Tint = tint1;

                    if (oldStyle.Borders.Tint == 3.0D)
                    {
                        oldStyle.Borders.Color = Color.Empty;
                        oldStyle.Borders.ColorStyle = MakeDiffs.CellColorStyle.DefaultStyle;
                        oldStyle.Borders.Tint = 0;
                    }
                    else if (oldStyle.Borders.Tint == 2.0D)
                    {
                        oldStyle.Borders.ColorStyle = MakeDiffs.CellColorStyle.DirectColor;
                        oldStyle.Borders.Color = Color.FromArgb(color1);
                        oldStyle.Borders.Tint = 0;
                    }
                    else
                    {
                        oldStyle.Borders.ColorStyle = MakeDiffs.CellColorStyle.Themed;
                        oldStyle.Borders.ColorType = (MakeDiffs.CellColorType)color1;
                    }
                    break;

                case MakeDiffs.MarkDiffType.CellBackColor:
                    oldStyle.Background.Tint1 = tint1;
                    oldStyle.Background.Tint2 = tint2;

                    // The top bit of the pattern byte marks a gradient. Its low seven bits become
                    // the gradient style, and the border-type byte is read as the variant, so 0x83
                    // gives gradient style 3. Gradient colours have no 3.0 default case, only
                    // direct or themed.
                    if ((pattern & 0x80) > 0)
                    {
                        if (oldStyle.Background.Tint1 == 2.0D)
                        {
                            oldStyle.Background.ColorStyle1 = MakeDiffs.CellColorStyle.DirectColor;
                            oldStyle.Background.Color1 = Color.FromArgb(color1);
                            oldStyle.Background.Tint1 = 0;
                        }
                        else
                        {
                            oldStyle.Background.ColorStyle1 = MakeDiffs.CellColorStyle.Themed;
                            oldStyle.Background.ColorType1 = (MakeDiffs.CellColorType)color1;
                        }

                        if (oldStyle.Background.Tint2 == 2.0D)
                        {
                            oldStyle.Background.ColorStyle2 = MakeDiffs.CellColorStyle.DirectColor;
                            oldStyle.Background.Color2 = Color.FromArgb(color2);
                            oldStyle.Background.Tint2 = 0;
                        }
                        else
                        {
                            oldStyle.Background.ColorStyle2 = MakeDiffs.CellColorStyle.Themed;
                            oldStyle.Background.ColorType2 = (MakeDiffs.CellColorType)color2;
                        }

                        oldStyle.Background.GradientStyle = (MakeDiffs.CellGradientStyleType)(pattern & 0x7F);
                        oldStyle.Background.Variant = borderType;
                    }
                    else
                    {
                        // Without the top bit, the low seven bits are the fill pattern (0x05 gives
                        // pattern 5), and the gradient style is set to Unknown.
                        oldStyle.Background.Pattern = (MakeDiffs.CellBackground)(pattern & 0x7F);
                        oldStyle.Background.Color1 = Color.Empty;
                        oldStyle.Background.Color2 = Color.Empty;
                        oldStyle.Background.GradientStyle = MakeDiffs.CellGradientStyleType.Unknown;

                        if (oldStyle.Background.Tint1 == 3.0D)
                        {
                            oldStyle.Background.ColorStyle1 = MakeDiffs.CellColorStyle.DefaultStyle;
                            oldStyle.Background.Color1 = Color.Empty;
                            oldStyle.Background.Tint1 = 0;
                        }
                        else if (oldStyle.Background.Tint1 == 2.0D)
                        {
                            oldStyle.Background.ColorStyle1 = MakeDiffs.CellColorStyle.DirectColor;
                            oldStyle.Background.Color1 = Color.FromArgb(color1);
                            oldStyle.Background.Tint1 = 0;
                        }
                        else
                        {
                            oldStyle.Background.ColorStyle1 = MakeDiffs.CellColorStyle.Themed;
                            oldStyle.Background.ColorType1 = (MakeDiffs.CellColorType)color1;
                        }

                        if (oldStyle.Background.Tint2 == 3.0D)
                        {
                            oldStyle.Background.ColorStyle2 = MakeDiffs.CellColorStyle.DefaultStyle;
                            oldStyle.Background.Color2 = Color.Empty;
                            oldStyle.Background.Tint2 = 0;
                        }
                        else if (oldStyle.Background.Tint2 == 2.0D)
                        {
                            oldStyle.Background.ColorStyle2 = MakeDiffs.CellColorStyle.DirectColor;
                            oldStyle.Background.Color2 = Color.FromArgb(color2);
                            oldStyle.Background.Tint2 = 0;
                        }
                        else
                        {
                            oldStyle.Background.ColorStyle2 = MakeDiffs.CellColorStyle.Themed;
                            oldStyle.Background.ColorType2 = (MakeDiffs.CellColorType)color2;
                        }
                    }
                    break;

                case MakeDiffs.MarkDiffType.FontColor:
                    // Font colour uses only the first colour and tint, with the same three tint
                    // cases.
                    oldStyle.Font.Tint = tint1;
                    oldStyle.Font.Color = Color.Empty;

                    if (oldStyle.Font.Tint == 3.0D)
                    {
                        oldStyle.Font.ColorStyle = MakeDiffs.CellColorStyle.DefaultStyle;
                        oldStyle.Font.Color = Color.Empty;
                        oldStyle.Font.Tint = 0;
                    }
                    else if (oldStyle.Font.Tint == 2.0D)
                    {
                        oldStyle.Font.ColorStyle = MakeDiffs.CellColorStyle.DirectColor;
                        oldStyle.Font.Color = Color.FromArgb(color1);
                        oldStyle.Font.Tint = 0;
                    }
                    else
                    {
                        oldStyle.Font.ColorStyle = MakeDiffs.CellColorStyle.Themed;
                        oldStyle.Font.ColorType = (MakeDiffs.CellColorType)color1;
                    }
                    break;

                default:
                    break;
            }

            return oldStyle;
        }
        #endregion

        #region "Reference handling"

        /// <summary>
        /// Returns the position stored with the row. The stream loader sets it to the row's own
        /// index for listed rows and to -1 for rows it never named.
        /// </summary>
        public int GetRowPosition(int row)
        {
            if (rowList == null)
                throw new ApplicationException("Rows list is not initialized.");

            if (row < 0 || row >= rowList.Length)
                throw new IndexOutOfRangeException("Row index is out of range.");

            rowStatus = rowList[row];
            return rowStatus.Position;
        }

        /// <summary>
        /// The row's index in the other file's rows, or -1 when it has none. ExpandRange and
        /// ShrinkRange call this on the cross instance to shift references.
        /// </summary>
        public int GetRowCrossReference(int row)
        {
            if (rowList == null)
                throw new ApplicationException("Rows list is not initialized.");

            if (row < 0 || row >= rowList.Length)
                throw new IndexOutOfRangeException("Row index is out of range.");

            rowStatus = rowList[row];
            return rowStatus.Reference;
        }

        /// <summary>
        /// The row setter treats a result of -1 as a cell that is not linked to the other file.
        /// </summary>
        public short GetCellCrossReference(int row, int column)
        {
            if (cellList == null)
                throw new ApplicationException("Cells list is not initialized.");

            if (row < 0 || row >= cellList.Rows)
                throw new IndexOutOfRangeException("Row index is out of range.");

            if (column < 0 || column >= cellList.Columns)
                throw new IndexOutOfRangeException("Column index is out of range.");

            cellStatus = cellList[row, column];
            return cellStatus.Reference;
        }

        /// <summary>
        /// Changes only the reference and keeps the row's status and position.
        /// </summary>
        public void SetRowCrossReference(int row, int reference)
        {
            if (rowList == null)
                throw new ApplicationException("Rows list is not initialized.");

            if (row < 0 || row >= rowList.Length)
                throw new IndexOutOfRangeException("Row index is out of range.");

            rowStatus = rowList[row];
            rowStatus.Reference = reference;
            rowList[row] = rowStatus;
        }
        #endregion

        #region "Internal methods"

        /// <summary>
        /// Inserts rowCount rows with status Same and reference -1 at startRow, plus one new table
        /// row for each, so both stay the same length. startRow may equal Rows, which appends at
        /// the end.
        /// </summary>
        public void ExpandRange(int startRow, int rowCount, CellsStatus crossCells = null, int crossPosition = -1)
        {
            int reference;

            if (startRow < 0 || startRow > rowList.Length)
                throw new IndexOutOfRangeException("Row index is out of range.");

            rowStatus.Status = (byte)MakeDiffs.CellDiffStatus.Same;
            rowStatus.Reference = -1;

            rowList.Insert(startRow, ref rowStatus, rowCount);
            for (int I = 0; I < rowCount; I++)
            {
                cellList.InsertNewRowAt(startRow + I);
            }

            // References in the other instance that point at or past startRow are shifted by
            // rowCount so they still name the same rows. With crossPosition >= 0, the scan starts
            // at crossPosition + 1 and earlier rows are left as they are. Example: with startRow 5
            // and rowCount 2, a reference of 7 becomes 9, 4 stays 4, and -1 stays -1.
            if (crossCells != null)
            {
                if (crossPosition >= 0)
                {
                    crossPosition++;
                    for (int rowIndex = crossPosition; rowIndex < crossCells.Rows; rowIndex++)
                    {
                        reference = crossCells.GetRowCrossReference(rowIndex);
                        if (reference != -1)
                        {
                            if (reference >= startRow)
                            {
                                crossCells.SetRowCrossReference(rowIndex, reference + rowCount);
                            }
                        }
                    }
                }
                else
                {
                    for (int rowIndex = 0; rowIndex < crossCells.Rows; rowIndex++)
                    {
                        reference = crossCells.GetRowCrossReference(rowIndex);
                        if (reference != -1)
                        {
                            if (reference >= startRow)
                            {
                                crossCells.SetRowCrossReference(rowIndex, reference + rowCount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes rowCount rows starting at startRow from both the row list and the cell table;
        /// startRow must name an existing row.
        /// </summary>
        public void ShrinkRange(int startRow, int rowCount, CellsStatus crossCells = null, int crossPosition = -1)
        {
            int reference;

            if (startRow < 0 || startRow >= rowList.Length)
                throw new IndexOutOfRangeException("Row index is out of range.");

            rowStatus.Status = (byte)MakeDiffs.CellDiffStatus.Same;
            rowStatus.Reference = -1;

            rowList.Remove(startRow, rowCount);
            for (int I = 0; I < rowCount; I++)
            {
                cellList.RemoveRowAt(startRow);
            }

            // Undoes the ExpandRange shift: references at or past startRow drop by rowCount, so
            // with startRow 5 and rowCount 2 a reference of 9 becomes 7. crossPosition limits the
            // scan the same way.
            if (crossCells != null)
            {
                if (crossPosition >= 0)
                {
                    crossPosition++;
                    for (int rowIndex = crossPosition; rowIndex < crossCells.Rows; rowIndex++)
                    {
                        reference = crossCells.GetRowCrossReference(rowIndex);
                        if (reference != -1)
                        {
                            if (reference >= startRow)
                            {
                                crossCells.SetRowCrossReference(rowIndex, reference - rowCount);
                            }
                        }
                    }
                }
                else
                {
                    for (int rowIndex = 0; rowIndex < crossCells.Rows; rowIndex++)
                    {
                        reference = crossCells.GetRowCrossReference(rowIndex);
                        if (reference != -1)
                        {
                            if (reference >= startRow)
                            {
                                crossCells.SetRowCrossReference(rowIndex, reference - rowCount);
                            }
                        }
                    }
                }
            }
        }

        public CellsStatus ShrinkAndCopyRange(int startRow, int rowCount, CellsStatus crossCells = null, int crossPosition = -1)
        {
            if (startRow < 0 || startRow >= rowList.Length)
                throw new IndexOutOfRangeException("Row index is out of range.");

            // The copy must be taken before ShrinkRange removes the rows. The caller owns the
            // returned copy and its Dispose.
            CellsStatus status = new CellsStatus(this, startRow, rowCount);

            ShrinkRange(startRow, rowCount, crossCells, crossPosition);

            return status;
        }

        /// <summary>
        /// Puts a copy from ShrinkAndCopyRange back at its recorded start row. It first inserts
        /// blank rows, which shifts cross references, then overwrites them with the saved row and
        /// cell statuses, including the saved references. The recorded start row must still lie
        /// within 0 to Rows, or the inner ExpandRange throws.
        /// </summary>
        public void ExpandRange(CellsStatus source, CellsStatus crossCells = null, int crossPosition = -1)
        {
            if (source == null)
                throw new ArgumentException("CellsStatus cannot be <null>.", "source");

            // Only a copy carries a valid parentStartRow; on any other instance it is -1.
            if (!source.IsCopy)
                throw new ArgumentException("CellsStatus is not the shrinked copy.", "source");

            ExpandRange(source.parentStartRow, source.Rows, crossCells, crossPosition);

            for (int rowIndex = 0; rowIndex < source.Rows; rowIndex++)
            {
                rowStatus = source.rowList[rowIndex];
                rowList[source.parentStartRow + rowIndex] = rowStatus;
            }

            for (int rowIndex = 0; rowIndex < source.Rows; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < source.Columns; columnIndex++)
                {
                    cellStatus = source.cellList[rowIndex, columnIndex];
                    cellList[source.parentStartRow + rowIndex, columnIndex] = cellStatus;
                }
            }
        }

        /// <summary>
        /// Writes the statuses in the layout the stream constructor reads, so a saved file can be
        /// loaded back.
        /// </summary>
        public void Save(string outputFilePath)
        {
            // Requires the compared file at filePath to exist and refuses to run in Batch mode;
            // both checks happen before the output is created.
            if (!File.Exists(filePath))
                throw new ApplicationException("Output file doesn't exist.");

            if (this.makeDiffsApp.Mode == MakeDiffs.Utilities.MakeDifsModes.Batch)
                throw new NotSupportedException("The method is not supported in Batch mode.");

            try
            {
                // FileMode.Create replaces any existing output file.
                using (FileStream stream = new FileStream(outputFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    using (BinaryWriter binaryWriter = new BinaryWriter(stream))
                    {
                        binaryWriter.Write(filePath);
                        binaryWriter.Write((int)direction);
                        binaryWriter.Write(statusLineIndex);
                        binaryWriter.Write((int)markDiffType);
                        // Writes the current row count, after any inserts or removals.
                        binaryWriter.Write(Rows);
                        binaryWriter.Write(hasHiddenColumns);
                        binaryWriter.Write(hasEmptyColumns);

                        byte status;

                        // When the options ask both for a status line and for the status line
                        // only, no row or cell records are written. The file then holds just the
                        // header, the column count and the two terminators, and it loads back with
                        // every row Same.
                        if (!(makeDiffsApp.CurrentCompareOptions.AddStatusLine && makeDiffsApp.CurrentCompareOptions.UseStatusLineOnly))
                        {
                            int reference;
                            for (int rowIndex = 0; rowIndex < Rows; rowIndex++)
                            {
                                status = (byte)this[rowIndex];

                                // Same and ChangeCount rows are skipped. On load they come back as
                                // Same with reference -1, so a ChangeCount row reloads as Same.
                                if (status == (byte)MakeDiffs.CellDiffStatus.Same || status == (byte)MakeDiffs.CellDiffStatus.ChangeCount)
                                    continue;

                                reference = GetRowCrossReference(rowIndex);

                                binaryWriter.Write(status);
                                binaryWriter.Write(rowIndex);
                                binaryWriter.Write(reference);
                            }
                        }
                        // The end of delimiter of row statuses.
                        binaryWriter.Write((byte)MakeDiffs.CellDiffStatus.Undefined);

                        binaryWriter.Write(Columns);

                        if (!(makeDiffsApp.CurrentCompareOptions.AddStatusLine && makeDiffsApp.CurrentCompareOptions.UseStatusLineOnly))
                        {
                            for (int rowIndex = 0; rowIndex < Rows; rowIndex++)
                            {
                                status = (byte)this[rowIndex];

                                if (status == (byte)MakeDiffs.CellDiffStatus.Same || status == (byte)MakeDiffs.CellDiffStatus.ChangeCount)
                                    continue;

                                // Cells are written only for rows that pass the same filter and
                                // only when they are not Same, so unchanged cells take the table
                                // default on load.
                                for (int columnIndex = 0; columnIndex < Columns; columnIndex++)
                                {
                                    status = (byte)this[rowIndex, columnIndex];
                                    if (status != (byte)MakeDiffs.CellDiffStatus.Same)
                                    {
                                        binaryWriter.Write(status);
                                        binaryWriter.Write(rowIndex);
                                        binaryWriter.Write(columnIndex);

                                        cellStatus = cellList[rowIndex, columnIndex];

                                        // The reference is written as a two-byte Int16, matching
                                        // what the loader reads.
                                        binaryWriter.Write(cellStatus.Reference);
                                        binaryWriter.Write(cellStatus.PreviousColor1);
                                        binaryWriter.Write(cellStatus.PreviousColor2);
                                        binaryWriter.Write(cellStatus.PreviousPattern);
                                        binaryWriter.Write(cellStatus.PreviousBorderType);
                                        binaryWriter.Write(cellStatus.PreviousTint1);
                                        binaryWriter.Write(cellStatus.PreviousTint2);
                                    }
                                }
                            }
                        }

                        // The end of delimiter of cell statuses.
                        binaryWriter.Write((byte)MakeDiffs.CellDiffStatus.Undefined);
                    }
                }
            }
            catch (Exception)
            {
                // On any failure the partly written output is deleted, errors from that delete are
                // ignored, and the original exception is rethrown.
                if (File.Exists(outputFilePath))
                {
                    try
                    {
                        File.Delete(outputFilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
                throw;
            }
        }

        #endregion
    }
}
