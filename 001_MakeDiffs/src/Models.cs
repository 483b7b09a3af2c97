namespace MakeDiffs
{
    using System;
    using System.Drawing;

    internal enum CellColorStyle
    {
        Themed = 0, // Style uses only theme color
        DirectColor = 1, // Style uses explicit solid color
        DefaultStyle = 2, // Style carries no manual color style
        Gradient = 3, // Style uses gradient type
        ThemedColor = Themed
    }

    /// <summary>
    /// Full background snapshot of a cell, holding two colors with their types and tints so both
    /// solid and gradient fills can be restored.
    /// </summary>
    internal struct CellBackgroundData
    {
        public Color Color1;
        public Color Color2;
        public CellColorType ColorType1;
        public double Tint1;
        public CellColorType ColorType2;
        public double Tint2;
        public CellBackground Pattern;
        public CellGradientStyleType GradientStyle;
        public int Variant; // required for CF
        public CellColorStyle ColorStyle1;
        public CellColorStyle ColorStyle2;
    }

    internal struct CellFontData
    {
        public Color Color;
        public CellColorType ColorType;
        public double Tint;
        public CellColorStyle ColorStyle; // control Aspose setting manual color/theme color/none

    }

    internal struct CellBorderData
    {
        public Color Color;
        public CellColorType ColorType;
        public CellBorder BorderType;
        public double Tint;
        public CellColorStyle ColorStyle; // control Aspose setting manual color/theme color/none
    }

    /// <summary>
    /// Style a cell had before diff marking, kept per mark type so that only the changed attribute
    /// has to be written back.
    /// </summary>
    internal struct OldStyleData
    {
        public CellBorderData Borders;
        public CellBackgroundData Background;
        public CellFontData Font;
        public MarkDiffType MarkType;
    }

    /// <summary>
    /// The low bits hold a single value from 1 to 4, not separate flags; the bits for 32, 64 and
    /// 128 are added on top. For example, Modified plus Format is 4 + 128 = 132, which still fits
    /// in one byte.
    /// </summary>
    [Flags]
    internal enum CellDiffStatus : byte
    {
        Unchanged = 0,
        Deleted = 1,
        Inserted = 2,
        Imaginary = 3,
        Modified = 4,
        Formula = 64, // bit for formula change, may be added to 1..4
        Format = 128, // bit for format change, may be added to 1..4
        ConditionalFormating = 32, // bit for CF change, may be added to 1..4
        // The names the compare tool of the suite reads.
        Same = Unchanged,
        None = Unchanged,
        DeletedLow = Deleted,
        Left = Deleted,
        Added = Inserted,
        AddedLow = Inserted,
        Insert = Inserted,
        Right = Inserted,
        Update = Modified,
        updated = Modified,
        Replace = Modified,
        Changed = Modified,
        Newdata = Inserted, // the row or cell holds data the other sheet lacks
        exists1 = Deleted, // only the first sheet holds it
        exists2 = Inserted, // only the second sheet holds it
        ChangeCount = 5, // the status line row that holds the counts
        exists = 6,
        DiffMask = 7, // the low bits that hold the 1..4 value
        Mask = DiffMask,
        PartiallyDifference = 8,
        Non_Null = PartiallyDifference,
        SheetUniqueRow = 16,
        SheetUniqueColumn = SheetUniqueRow,
        Undefined = 255 // ends the row and cell lists of the status stream
    }

    internal enum CellGradientStyleType
    {
        DiagonalDown = 0,
        DiagonalUp = 1,
        FromCenter = 2,
        FromCorner = 3,
        Horizontal = 4,
        Vertical = 5,
        Unknown = 6
    }

    /// <summary>
    /// Status is stored as a raw byte built from CellDiffStatus values, e.g. Inserted | Formula =
    /// 66.
    /// </summary>
    internal struct CellStatus
    {
        public byte Status;
        public short Reference;
        public int PreviousColor1;
        public int PreviousColor2;
        public byte PreviousPattern;
        public byte PreviousBorderType;
        public double PreviousTint1;
        public double PreviousTint2;
    }

    /// <summary>
    /// Reference is the index of the first occurrence, while Position is where the row actually
    /// sits, so the two can differ after inserts.
    /// </summary>
    internal struct RowStatus
    {
        public byte Status;
        public int Reference; // first occurrence index (target)
        public int Position;  // actual row position
    }
}
