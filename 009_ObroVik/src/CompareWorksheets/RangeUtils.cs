/*
 * Applies and removes diff markers on Excel cells through the COM interop object model, and builds
 * the ranges those markers go onto. Marking paints a thick bottom border, a font color or a solid
 * fill in a StatusColor. Removal compares each cell's current color with that marker. Only on a
 * match does it restore the border, font or fill recorded in MakeDiffs.OldStyleData. The range
 * builders turn a CellsStatus grid into absolute A1 addresses, resolve them in groups through
 * Worksheet.Range and merge the groups with Application.Union, optionally also producing per-row
 * status text that AddStatusColumn writes beside the data. COM objects fetched along the way are
 * released in finally blocks by the method that fetched them, while GetStyle, GetBorder and the
 * range builders hand their results to the caller to release.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
    /// <summary>
    /// ComVisible(false) keeps this type out of what COM clients can see, even though its methods
    /// work on COM objects throughout.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class RangeUtils
    {
        /// <summary>
        /// Restores the format that oldFormat recorded for each column, walking column by column
        /// along the first row of range, but only where the cell still carries colorToCheck. The
        /// color comparison happens inside the Set* helpers. oldFormat[i - 1] belongs to column i,
        /// so the list needs at least one entry per column or its indexer throws
        /// ArgumentOutOfRangeException. Rows below the first are not touched, and a null range is
        /// ignored.
        /// </summary>
        internal static void CheckAndRemoveMarks(Range range, StatusColor colorToCheck, MarkModes mode, List<MakeDiffs.OldStyleData> oldFormat)
        {
            if (range == null)
                return;

            // mode picks which of the three marker kinds is undone; a value outside the three
            // cases does nothing.
            switch (mode)
            {
                case MarkModes.BottomBorder:
                    // Excel indexes cells from 1 while the saved formats are 0-based, hence the i
                    // - 1 below; ColumnsCount is called again on each pass of the loop.
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        // range[1, i] is the cell in the first row and i-th column counted from
                        // the range's top-left corner; the indexer returns object, so the as-cast
                        // yields null instead of throwing when the result is not a Range.
                        Range cell = range[1, i] as Range;
                        if (cell != null)
                        {
                            try
                            {
                                // The recorded border ColorStyle decides how the bottom edge is
                                // put back. DefaultStyle removes the line. DirectColor restores
                                // line type and RGB color. ThemedColor restores line type, theme
                                // color and tint. Any other style leaves the marker in place.
                                if (oldFormat[i - 1].Borders.ColorStyle == MakeDiffs.CellColorStyle.DefaultStyle)
                                {
                                    SetBorderDefault(cell, colorToCheck);
                                }
                                else if (oldFormat[i - 1].Borders.ColorStyle == MakeDiffs.CellColorStyle.DirectColor)
                                {
                                    SetBorderDirectColor(cell, colorToCheck,
                                        oldFormat[i - 1].Borders.BorderType, oldFormat[i - 1].Borders.Color);
                                }
                                else if (oldFormat[i - 1].Borders.ColorStyle == MakeDiffs.CellColorStyle.ThemedColor)
                                {
                                    SetBorderThemedColor(cell, colorToCheck,
                                        oldFormat[i - 1].Borders.BorderType, oldFormat[i - 1].Borders.ColorType, oldFormat[i - 1].Borders.Tint);
                                }
                            }
                            finally
                            {
                                // Releasing each cell in finally keeps one Excel-side reference
                                // from piling up per column even when a helper throws; the local
                                // is then cleared so it cannot be used after release.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                cell = null;
                            }
                        }
                    }
                    break;

                case MarkModes.FontColor:
                    // The workbook's Normal style is fetched once for the whole row and shared by
                    // every DefaultStyle cell; when the lookup fails it is null and SetFontDefault
                    // then leaves such cells unchanged.
                    Style normalStyle = GetStyle(range, "Normal");
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        Range cell = range[1, i] as Range;
                        if (cell != null)
                        {
                            try
                            {
                                // Font restoration branches on the same three recorded styles as
                                // borders: DefaultStyle copies the Normal style's font color,
                                // DirectColor writes the saved RGB value and ThemedColor writes
                                // theme color plus tint.
                                if (oldFormat[i - 1].Font.ColorStyle == MakeDiffs.CellColorStyle.DefaultStyle)
                                {
                                    SetFontDefault(cell, colorToCheck, normalStyle);
                                }
                                else if (oldFormat[i - 1].Font.ColorStyle == MakeDiffs.CellColorStyle.DirectColor)
                                {
                                    SetFontDirectColor(cell, colorToCheck, oldFormat[i - 1].Font.Color);
                                }
                                else if (oldFormat[i - 1].Font.ColorStyle == MakeDiffs.CellColorStyle.ThemedColor)
                                {
                                    SetFontThemedColor(cell, colorToCheck, oldFormat[i - 1].Font.ColorType, oldFormat[i - 1].Font.Tint);
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                cell = null;
                            }
                        }
                    }
                    // The Style from GetStyle is owned here and released after the loop rather
                    // than inside it, because every column reuses the same object.
                    if (normalStyle != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(normalStyle);
                    break;

                case MarkModes.BackgroundColor:
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        Range cell = range[1, i] as Range;
                        if (cell != null)
                        {
                            try
                            {
                                // A recorded gradient, meaning any GradientStyle other than
                                // Unknown, is rebuilt with gradient stops; otherwise the plain or
                                // patterned fill is restored.
                                if (oldFormat[i - 1].Background.GradientStyle != MakeDiffs.CellGradientStyleType.Unknown)
                                {
                                    SetInteriorGradient(cell, colorToCheck, oldFormat[i - 1]);
                                }
                                else
                                {
                                    SetInterior(cell, colorToCheck, oldFormat[i - 1]);
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                cell = null;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Single-format variant: the whole range is treated as one unit and restored from one
        /// OldStyleData, so each Excel property is set on every cell of range in a single call
        /// instead of walking columns. The marker-color check inside each helper reads the value
        /// Excel reports for the range as a whole. A null range is ignored.
        /// </summary>
        internal static void CheckAndRemoveMarks(Range range, StatusColor colorToCheck, MarkModes mode, MakeDiffs.OldStyleData oldFormat)
        {
            if (range == null)
                return;

            switch (mode)
            {
                case MarkModes.BottomBorder:
                    if (oldFormat.Borders.ColorStyle == MakeDiffs.CellColorStyle.DefaultStyle)
                    {
                        SetBorderDefault(range, colorToCheck);
                    }
                    else if (oldFormat.Borders.ColorStyle == MakeDiffs.CellColorStyle.DirectColor)
                    {
                        SetBorderDirectColor(range, colorToCheck, oldFormat.Borders.BorderType, oldFormat.Borders.Color);
                    }
                    else if (oldFormat.Borders.ColorStyle == MakeDiffs.CellColorStyle.ThemedColor)
                    {
                        SetBorderThemedColor(range, colorToCheck, oldFormat.Borders.BorderType, oldFormat.Borders.ColorType, oldFormat.Borders.Tint);
                    }
                    break;

                case MarkModes.FontColor:
                    // Normal style is looked up only for the font case and released before leaving
                    // it, whether or not the DefaultStyle branch used it.
                    Style normalStyle = GetStyle(range, "Normal");
                    if (oldFormat.Font.ColorStyle == MakeDiffs.CellColorStyle.DefaultStyle)
                    {
                        SetFontDefault(range, colorToCheck, normalStyle);
                    }
                    else if (oldFormat.Font.ColorStyle == MakeDiffs.CellColorStyle.DirectColor)
                    {
                        SetFontDirectColor(range, colorToCheck, oldFormat.Font.Color);
                    }
                    else if (oldFormat.Font.ColorStyle == MakeDiffs.CellColorStyle.ThemedColor)
                    {
                        SetFontThemedColor(range, colorToCheck, oldFormat.Font.ColorType, oldFormat.Font.Tint);
                    }

                    if (normalStyle != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(normalStyle);
                    break;

                case MarkModes.BackgroundColor:
                    // Same gradient-versus-pattern split as the per-column overload, applied to
                    // the whole range at once.
                    if (oldFormat.Background.GradientStyle != MakeDiffs.CellGradientStyleType.Unknown)
                    {
                        SetInteriorGradient(range, colorToCheck, oldFormat);
                    }
                    else
                    {
                        SetInterior(range, colorToCheck, oldFormat);
                    }
                    break;
            }
        }
        /// <summary>
        /// Finds a named style in the workbook that owns range by going from range.Worksheet to its
        /// Parent cast as _Workbook and then to Styles[styleName]. A missing style or failing
        /// lookup is swallowed and yields null, as does a Parent that is not a _Workbook. The
        /// intermediate worksheet and workbook are released here, while the returned Style belongs
        /// to the caller, who must release it.
        /// </summary>
        private static Style GetStyle(Range range, string styleName)
        {
            Style normalStyle = null;

            _Worksheet worksheet = range.Worksheet;
            if (worksheet != null)
            {
                try
                {
                    _Workbook workbook = worksheet.Parent as _Workbook;
                    if (workbook != null)
                    {
                        try
                        {
                            // Styles[...] throws when no style of that name exists; the empty
                            // catch turns that into a null result.
                            normalStyle = workbook.Styles[styleName];
                        }
                        catch { }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                }
            }

            return normalStyle;
        }

        /// <summary>
        /// Paints the marker in the chosen mode on each cell of the first row of range, one cell at
        /// a time: a thick bottom border, a font color or a solid fill. No status is consulted and
        /// no old format is saved, so recording what was there before is left to the caller.
        /// </summary>
        internal static void AddMarks(Range range, StatusColor color, MarkModes mode)
        {
            if (range == null)
                return;

            switch (mode)
            {
                case MarkModes.BottomBorder:
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        Range cell = range[1, i] as Range;
                        if (cell != null)
                        {
                            try
                            {
                                SetBorder(cell, color);
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                cell = null;
                            }
                        }
                    }
                    break;

                case MarkModes.FontColor:
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        Range cell = range[1, i] as Range;
                        if (cell != null)
                        {
                            try
                            {
                                SetFont(cell, color);
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                cell = null;
                            }
                        }
                    }
                    break;

                case MarkModes.BackgroundColor:
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        Range cell = range[1, i] as Range;
                        if (cell != null)
                        {
                            try
                            {
                                SetInterior(cell, color);
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                cell = null;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Writes a status column three columns to the right of range's last column, over the same
        /// rows. With statusInfo, a rows-by-1 array like the one BuildRangeWithStatusInfo fills,
        /// each row gets its own text. With a null or empty array, every cell of the column gets
        /// the localized identical text. The column is then auto-fitted to its contents.
        /// </summary>
        internal static void AddStatusColumn(Range range, string[,] statusInfo)
        {
            if (range == null)
                return;

            // The column count doubles as the 1-based index of range's last column.
            var lastColumn = range.ColumnsCount();
            Range columns = range.Columns;
            if (columns != null)
            {
                try
                {
                    Range newColumn = null;
                    // columns[lastColumn] is the last column of range spanning all its rows; for
                    // B2:D10, lastColumn is 3 and this is D2:D10.
                    Range endColumn = columns[lastColumn, Type.Missing] as Range;
                    if (endColumn != null)
                    {
                        try
                        {
                            // Offset keeps the row span and shifts three columns right, so D2:D10
                            // becomes G2:G10, leaving two empty columns between the data and the
                            // status text.
                            newColumn = endColumn.Offset[0, 3];
                        }
                        finally
                        {
                            // The end column is released as soon as the offset range exists, since
                            // only newColumn is needed afterwards.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(endColumn);
                        }
                    }
                    if (newColumn != null)
                    {
                        try
                        {
                            if (statusInfo != null && statusInfo.Length > 0)
                            {
                                // Assigning a 2-D array to Value2 writes element [r, 0] into row r
                                // + 1 of the target column in one call, instead of one COM call
                                // per cell.
                                newColumn.Value2 = statusInfo;
                            }
                            else
                            {
                                // A single string assigned to a multi-cell range is written into
                                // each of its cells.
                                newColumn.Value2 = Localization.ui.textStatusColumnIdentical;
                            }
                            newColumn.AutoFit();
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(newColumn);
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
                }
            }
        }

        /// <summary>
        /// Marks range with as few COM calls as possible. Font color and fill are set on the whole,
        /// possibly multi-area, range in one assignment each. Borders go through Areas, so each
        /// rectangular block of cells gets its own edge lines. A null range is ignored.
        /// </summary>
        internal static void AddMarksBatch(Range range, StatusColor color, MarkModes mode)
        {
            if (range == null)
            {
                return;
            }

            switch (mode)
            {
                case MarkModes.BottomBorder:
                    // Areas lists the rectangular blocks that make up range; a range built by
                    // Union over scattered cells typically consists of many of them.
                    Areas ranges = range.Areas;
                    if (ranges != null)
                    {
                        try
                        {

                            // With several areas, each gets its bottom edge, plus a top edge when
                            // it spans more than one row; a one-row area keeps its top as it is.
                            // With a single area both edges are drawn whatever its height.
                            // Example: areas A1:C1 and A3:C5 give A1:C1 only a line under row 1,
                            // and A3:C5 lines above row 3 and under row 5.
                            if (ranges.Count > 1)
                            {
                                // Areas is indexed from 1; each area is a separate COM object
                                // released after its borders are set.
                                for (int i = 1; i <= ranges.Count; i++)
                                {
                                    Range area = ranges[i];
                                    if (area != null)
                                    {
                                        try
                                        {
                                            SetBorder(area, color);
                                            if (area.RowsCount() > 1)
                                            {
                                                SetBorder(area, color, XlBordersIndex.xlEdgeTop);
                                            }
                                        }
                                        finally
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(area);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                SetBorder(range, color);
                                SetBorder(range, color, XlBordersIndex.xlEdgeTop);
                            }
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(ranges);
                        }
                    }
                    break;

                case MarkModes.FontColor:
                    // Font color applies to each cell of every area in one assignment, so no
                    // per-area loop is needed here or for the fill below.
                    SetFont(range, color);
                    break;

                case MarkModes.BackgroundColor:
                    SetInterior(range, color);
                    break;
            }
        }

        /// <summary>
        /// Like the plain AddMarks, but a cell of the first row is marked only when its entry in
        /// appRange.CellsStatus for rowIndex is nonzero. Status columns are 0-based and Excel
        /// columns 1-based, so Excel column i reads status column i - 1. Columns of range beyond
        /// CellsStatus.Columns are skipped. Example: with 5 range columns and 3 status columns,
        /// only columns 1 to 3 can be marked.
        /// </summary>
        internal static void AddMarks(Range range, StatusColor color, MarkModes mode, AppRange appRange, int rowIndex)
        {
            if (range == null)
                return;

            switch (mode)
            {
                case MarkModes.BottomBorder:
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        if (i <= appRange.CellsStatus.Columns)
                        {
                            // Any nonzero status value, whatever flag it holds, marks the cell;
                            // zero means no difference was recorded for it.
                            if ((byte)appRange.CellsStatus[rowIndex, i - 1] != 0)
                            {
                                Range cell = range[1, i] as Range;
                                if (cell != null)
                                {
                                    try
                                    {
                                        SetBorder(cell, color);
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                        cell = null;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case MarkModes.FontColor:
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        if (i <= appRange.CellsStatus.Columns)
                        {
                            if ((byte)appRange.CellsStatus[rowIndex, i - 1] != 0)
                            {
                                Range cell = range[1, i] as Range;
                                if (cell != null)
                                {
                                    try
                                    {
                                        SetFont(cell, color);
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                        cell = null;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case MarkModes.BackgroundColor:
                    for (int i = 1; i <= range.ColumnsCount(); i++)
                    {
                        if (i <= appRange.CellsStatus.Columns)
                        {
                            if ((byte)appRange.CellsStatus[rowIndex, i - 1] != 0)
                            {
                                Range cell = range[1, i] as Range;
                                if (cell != null)
                                {
                                    try
                                    {
                                        SetInterior(cell, color);
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                                        cell = null;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Single-cell form: range is one cell whose status sits at [rowIndex, columnIndex], both
        /// 0-based indexes into CellsStatus, and it is marked only when that status is nonzero.
        /// Both indexes must lie inside CellsStatus, because they are used as given.
        /// </summary>
        internal static void AddMarks(Range range, StatusColor color, MarkModes mode, AppRange appRange, int rowIndex, int columnIndex)
        {
            if (range == null)
                return;

            switch (mode)
            {
                case MarkModes.BottomBorder:
                    if ((byte)appRange.CellsStatus[rowIndex, columnIndex] != 0)
                    {
                        SetBorder(range, color);
                    }
                    break;

                case MarkModes.FontColor:
                    if ((byte)appRange.CellsStatus[rowIndex, columnIndex] != 0)
                    {
                        SetFont(range, color);
                    }
                    break;

                case MarkModes.BackgroundColor:
                    if ((byte)appRange.CellsStatus[rowIndex, columnIndex] != 0)
                    {
                        SetInterior(range, color);
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes the borderType line from each cell in the first row of range and records what
        /// was removed, for ReturnBordersFromInfo to put back. One entry is appended per column: an
        /// ExcelBorderInfo where a line existed, and null where none did or the cell or border
        /// could not be read. The list's positions therefore match the columns as long as it starts
        /// empty. Returns true when at least one border was stored; false means no line was
        /// changed.
        /// </summary>
        internal static bool ClearBordersStoreInfo(Range range, XlBordersIndex borderType, ref List<ExcelBorderInfo> borderInfo)
        {
            // The column count is read once, before any border is touched.
            var columns = range.ColumnsCount();
            for (int i = 1; i <= columns; i++)
            {
                ExcelBorderInfo ebi = null;
                Range cell = range[1, i] as Range;
                if (cell != null)
                {
                    try
                    {
                        Border b = GetBorder(cell, borderType);
                        if (b != null)
                        {
                            try
                            {
                                // LineStyle comes back as object; casting through dynamic converts
                                // it to int for the comparison. Only cells that actually have a
                                // line are captured and cleared.
                                if ((int)(dynamic)b.LineStyle != (int)XlLineStyle.xlLineStyleNone)
                                {
                                    // Captured before LineStyle is set to none, so the info holds
                                    // the border as it was.
                                    ebi = new ExcelBorderInfo(b);
                                    b.LineStyle = XlLineStyle.xlLineStyleNone;
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(b);
                            }
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                    }
                }
                // null is appended as well, keeping entry i - 1 aligned with column i.
                borderInfo.Add(ebi);
            }

            // Find returns the first non-null entry or null, so this is true when any entry in the
            // whole list is non-null, including entries left from earlier calls if the list was
            // not empty.
            return (borderInfo.Find(x => x != null) != null);
        }

        /// <summary>
        /// Reverses ClearBordersStoreInfo: entry i is applied to the borderType border of column i
        /// + 1 in the first row of range, and null entries are skipped, leaving those cells without
        /// the line. range must have the same column layout as when the info was stored.
        /// </summary>
        internal static void ReturnBordersFromInfo(Range range, XlBordersIndex borderType, List<ExcelBorderInfo> borderInfo)
        {
            for (int i = 0; i < borderInfo.Count; i++)
            {
                if (borderInfo[i] != null)
                {
                    Range cell = range[1, i + 1] as Range;
                    if (cell != null)
                    {
                        try
                        {
                            Border b = GetBorder(cell, borderType);
                            if (b != null)
                            {
                                try
                                {
                                    borderInfo[i].ApplyTo(b);
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(b);
                                }
                            }
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the bottom edge line of range taken as a whole; on a multi-row range that is the
        /// edge under its last row only.
        /// </summary>
        internal static void ClearBottomBorder(Range range)
        {
            Border b = GetBorder(range, XlBordersIndex.xlEdgeBottom);
            if (b != null)
            {
                try
                {
                    b.LineStyle = XlLineStyle.xlLineStyleNone;
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(b);
                }
            }
        }

        /// <summary>
        /// Returns the requested edge from range's Borders collection, or null when Borders is null
        /// or the indexer throws. The Borders collection itself is released here. The returned
        /// Border belongs to the caller, and each caller in this class releases it in a finally
        /// block.
        /// </summary>
        private static Border GetBorder(Range range, XlBordersIndex borderType)
        {
            Border border = null;

            Borders borders = range.Borders;
            if (borders != null)
            {
                try
                {
                    // An indexer failure becomes a null result, so callers only need a null check,
                    // not exception handling.
                    border = borders[borderType];
                }
                catch
                {
                    border = null;
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(borders);
                }
            }

            return border;
        }
        /// <summary>
        /// Translates a recorded border type into Excel's line style and weight. Example:
        /// MediumDashed becomes xlDash with xlMedium. Double and SlantedDashDot set only the line
        /// style and leave the weight as Excel has it, and None removes the line. A value not
        /// listed changes nothing.
        /// </summary>
        private static void SetBorderType(Border border, MakeDiffs.CellBorder borderTypeToApply)
        {
            switch (borderTypeToApply)
            {
                case MakeDiffs.CellBorder.None:
                    border.LineStyle = XlLineStyle.xlLineStyleNone;
                    break;

                case MakeDiffs.CellBorder.Thin:
                    border.LineStyle = XlLineStyle.xlContinuous;
                    border.Weight = XlBorderWeight.xlThin;
                    break;

                case MakeDiffs.CellBorder.Medium:
                    border.LineStyle = XlLineStyle.xlContinuous;
                    border.Weight = XlBorderWeight.xlMedium;
                    break;

                case MakeDiffs.CellBorder.Dashed:
                    border.LineStyle = XlLineStyle.xlDash;
                    border.Weight = XlBorderWeight.xlThin;
                    break;

                case MakeDiffs.CellBorder.Dotted:
                    border.LineStyle = XlLineStyle.xlDot;
                    border.Weight = XlBorderWeight.xlThin;
                    break;

                case MakeDiffs.CellBorder.Thick:
                    border.LineStyle = XlLineStyle.xlContinuous;
                    border.Weight = XlBorderWeight.xlThick;
                    break;

                case MakeDiffs.CellBorder.Double:
                    border.LineStyle = XlLineStyle.xlDouble;
                    break;

                case MakeDiffs.CellBorder.Hair:
                    border.LineStyle = XlLineStyle.xlContinuous;
                    border.Weight = XlBorderWeight.xlHairline;
                    break;

                case MakeDiffs.CellBorder.MediumDashed:
                    border.LineStyle = XlLineStyle.xlDash;
                    border.Weight = XlBorderWeight.xlMedium;
                    break;

                case MakeDiffs.CellBorder.DashDot:
                    border.LineStyle = XlLineStyle.xlDashDot;
                    border.Weight = XlBorderWeight.xlThin;
                    break;

                case MakeDiffs.CellBorder.MediumDashDot:
                    border.LineStyle = XlLineStyle.xlDashDot;
                    border.Weight = XlBorderWeight.xlMedium;
                    break;

                case MakeDiffs.CellBorder.DashDotDot:
                    border.LineStyle = XlLineStyle.xlDashDotDot;
                    border.Weight = XlBorderWeight.xlThin;
                    break;

                case MakeDiffs.CellBorder.MediumDashDotDot:
                    border.LineStyle = XlLineStyle.xlDashDotDot;
                    border.Weight = XlBorderWeight.xlMedium;
                    break;

                case MakeDiffs.CellBorder.SlantedDashDot:
                    border.LineStyle = XlLineStyle.xlSlantDashDot;
                    break;
            }
        }
        /// <summary>
        /// Draws the marker line on one edge of range, the bottom unless another index is passed,
        /// in the marker color, continuous and thick. ColorTranslator.ToOle turns the .NET color
        /// into the BGR integer Excel stores, so pure blue becomes 16711680.
        /// </summary>
        private static void SetBorder(Range range, StatusColor colorToApply, XlBordersIndex borderIndex = XlBordersIndex.xlEdgeBottom)
        {
            Border border = GetBorder(range, borderIndex);
            if (border != null)
            {
                try
                {
                    border.Color = System.Drawing.ColorTranslator.ToOle(colorToApply.Color);
                    border.LineStyle = XlLineStyle.xlContinuous;
                    border.Weight = XlBorderWeight.xlThick;
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(border);
                }
            }
        }
        /// <summary>
        /// Undoes a bottom marker for a cell whose original border came from the default style: if
        /// the edge still shows the marker color, its line is removed entirely. A border recolored
        /// after marking does not match and is left as it is.
        /// </summary>
        private static void SetBorderDefault(Range range, StatusColor colorToCheck)
        {
            Border border = GetBorder(range, XlBordersIndex.xlEdgeBottom);
            if (border != null)
            {
                try
                {
                    if (border.Color != null)
                    {
                        // border.Color comes back as object, hence Convert.ToInt32 before
                        // comparing. Example: a pure red marker (R=255, G=0, B=0) converts to 255,
                        // so the line is removed only if the edge reads 255.
                        if (Convert.ToInt32(border.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                        {
                            border.LineStyle = XlLineStyle.xlLineStyleNone;
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(border);
                }
            }
        }
        /// <summary>
        /// Puts back a directly colored bottom border. Only while the marker color is still
        /// present, the recorded line type is applied first and the recorded RGB color after it, so
        /// the saved color is what the edge ends up with.
        /// </summary>
        private static void SetBorderDirectColor(Range range, StatusColor colorToCheck, MakeDiffs.CellBorder borderTypeToApply, System.Drawing.Color colorToApply)
        {
            Border border = GetBorder(range, XlBordersIndex.xlEdgeBottom);
            if (border != null)
            {
                try
                {
                    if (border.Color != null)
                    {
                        if (Convert.ToInt32(border.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                        {
                            SetBorderType(border, borderTypeToApply);
                            border.Color = System.Drawing.ColorTranslator.ToOle(colorToApply);
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(border);
                }
            }
        }
        /// <summary>
        /// Themed variant: the recorded line type is applied first, then theme color and tint. The
        /// stored color type is shifted by one to form the XlThemeColor value, so a stored 0
        /// becomes xlThemeColorDark1 (1). If the theme assignment throws, the exception is
        /// swallowed, the line type stays restored and the color remains the marker.
        /// </summary>
        private static void SetBorderThemedColor(Range range, StatusColor colorToCheck, MakeDiffs.CellBorder borderTypeToApply, MakeDiffs.CellColorType colorTypeToApply, double tintToApply)
        {
            Border border = GetBorder(range, XlBordersIndex.xlEdgeBottom);
            if (border != null)
            {
                try
                {
                    if (border.Color != null)
                    {
                        if (Convert.ToInt32(border.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                        {
                            SetBorderType(border, borderTypeToApply);
                            try
                            {
                                border.ThemeColor = (XlThemeColor)colorTypeToApply + 1;
                                border.TintAndShade = tintToApply;
                            }
                            catch { }
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(border);
                }
            }
        }

        /// <summary>
        /// Restores a default-styled font by copying the Normal style's font color onto range, but
        /// only when the font still has the marker color; with no Normal style nothing happens.
        /// Color, ColorIndex and ThemeColor are copied in that order inside one try, so a failure
        /// on a later property keeps those already set and silently skips the rest.
        /// </summary>
        private static void SetFontDefault(Range range, StatusColor colorToCheck, Style normalStyle)
        {
            if (normalStyle == null)
                return;

            Font font = range.Font;
            if (font != null)
            {
                try
                {
                    if (font.Color != null)
                    {
                        if (Convert.ToInt32(font.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                        {
                            // normalStyle.Font is a COM object separate from the style and is
                            // released here, while normalStyle itself stays with the caller.
                            Font fontStyle = normalStyle.Font;
                            if (fontStyle != null)
                            {
                                try
                                {
                                    font.Color = fontStyle.Color;
                                    font.ColorIndex = fontStyle.ColorIndex;
                                    font.ThemeColor = fontStyle.ThemeColor;
                                }
                                catch { }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fontStyle);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(font);
                }
            }
        }
        /// <summary>
        /// Writes the recorded RGB font color back when the current font color equals the marker;
        /// any other color is left untouched.
        /// </summary>
        private static void SetFontDirectColor(Range range, StatusColor colorToCheck, System.Drawing.Color colorToApply)
        {
            Font font = range.Font;
            if (font != null)
            {
                try
                {
                    if (font.Color != null)
                    {
                        if (Convert.ToInt32(font.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                        {
                            font.Color = System.Drawing.ColorTranslator.ToOle(colorToApply);
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(font);
                }
            }
        }
        /// <summary>
        /// Restores a theme font color and tint when the marker color is still present, using the
        /// same plus-one shift from stored color type to XlThemeColor as for borders. Unlike the
        /// border variant, a failing assignment here is not caught and reaches the caller.
        /// </summary>
        private static void SetFontThemedColor(Range range, StatusColor colorToCheck, MakeDiffs.CellColorType colorType, double tint)
        {
            Font font = range.Font;
            if (font != null)
            {
                try
                {
                    if (font.Color != null)
                    {
                        if (Convert.ToInt32(font.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                        {
                            font.ThemeColor = ((XlThemeColor)colorType + 1);
                            font.TintAndShade = tint;
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(font);
                }
            }
        }
        /// <summary>
        /// Sets the marker font color on range; the previous color is not kept anywhere by this
        /// method.
        /// </summary>
        private static void SetFont(Range range, StatusColor colorToApply)
        {
            Font font = range.Font;
            if (font != null)
            {
                try
                {
                    font.Color = System.Drawing.ColorTranslator.ToOle(colorToApply.Color);
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(font);
                }
            }
        }

        /// <summary>
        /// Restores a non-gradient fill when the interior still shows the marker color. The
        /// recorded Pattern picks the XlPattern, and Solid also restores the fill color from
        /// Color1, either as RGB or as theme plus tint. For patterns ordered after Solid, Color1
        /// becomes the pattern (foreground) color and Color2 the cell's background color. None only
        /// clears the pattern.
        /// </summary>
        private static void SetInterior(Range range, StatusColor colorToCheck, MakeDiffs.OldStyleData oldData)
        {
            Interior interior = range.Interior;
            if (interior != null)
            {
                try
                {
                    if (interior.Color != null)
                    {
                        if (Convert.ToInt32(interior.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                        {
                            // The pattern is set before any colors, so the color assignments below
                            // apply to the restored pattern type. The mapping is not by name:
                            // Gray12 maps to xlPatternGray16, Gray6 to xlPatternGray8 and
                            // DiagonalCrosshatch to xlPatternChecker.
                            switch (oldData.Background.Pattern)
                            {
                                case MakeDiffs.CellBackground.None:
                                    interior.Pattern = XlPattern.xlPatternNone;
                                    break;

                                case MakeDiffs.CellBackground.Solid:
                                    interior.Pattern = XlPattern.xlPatternSolid;
                                    // Solid restores the fill color from Color1 only; Color2 plays
                                    // no part for a solid fill.
                                    if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.DirectColor)
                                    {
                                        interior.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color1);
                                    }
                                    else if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.ThemedColor)
                                    {
                                        interior.ThemeColor = (XlThemeColor)oldData.Background.ColorType1 + 1;
                                        interior.TintAndShade = oldData.Background.Tint1;
                                    }
                                    break;

                                case MakeDiffs.CellBackground.Gray75:
                                    interior.Pattern = XlPattern.xlPatternGray75;
                                    break;

                                case MakeDiffs.CellBackground.Gray50:
                                    interior.Pattern = XlPattern.xlPatternGray50;
                                    break;

                                case MakeDiffs.CellBackground.Gray25:
                                    interior.Pattern = XlPattern.xlPatternGray25;
                                    break;

                                case MakeDiffs.CellBackground.Gray12:
                                    interior.Pattern = XlPattern.xlPatternGray16;
                                    break;

                                case MakeDiffs.CellBackground.Gray6:
                                    interior.Pattern = XlPattern.xlPatternGray8;
                                    break;

                                case MakeDiffs.CellBackground.HorizontalStripe:
                                    interior.Pattern = XlPattern.xlPatternHorizontal;
                                    break;

                                case MakeDiffs.CellBackground.VerticalStripe:
                                    interior.Pattern = XlPattern.xlPatternVertical;
                                    break;

                                case MakeDiffs.CellBackground.ReverseDiagonalStripe:
                                    interior.Pattern = XlPattern.xlPatternDown;
                                    break;

                                case MakeDiffs.CellBackground.DiagonalStripe:
                                    interior.Pattern = XlPattern.xlPatternUp;
                                    break;

                                case MakeDiffs.CellBackground.DiagonalCrosshatch:
                                    interior.Pattern = XlPattern.xlPatternChecker;
                                    break;

                                case MakeDiffs.CellBackground.ThickDiagonalCrosshatch:
                                    interior.Pattern = XlPattern.xlPatternSemiGray75;
                                    break;

                                case MakeDiffs.CellBackground.ThinHorizontalStripe:
                                    interior.Pattern = XlPattern.xlPatternLightHorizontal;
                                    break;

                                case MakeDiffs.CellBackground.ThinVerticalStripe:
                                    interior.Pattern = XlPattern.xlPatternLightVertical;
                                    break;

                                case MakeDiffs.CellBackground.ThinReverseDiagonalStripe:
                                    interior.Pattern = XlPattern.xlPatternLightDown;
                                    break;

                                case MakeDiffs.CellBackground.ThinDiagonalStripe:
                                    interior.Pattern = XlPattern.xlPatternLightUp;
                                    break;

                                case MakeDiffs.CellBackground.ThinHorizontalCrosshatch:
                                    interior.Pattern = XlPattern.xlPatternGrid;
                                    break;

                                case MakeDiffs.CellBackground.ThinDiagonalCrosshatch:
                                    interior.Pattern = XlPattern.xlPatternCrissCross;
                                    break;
                            }

                            // This relies on CellBackground's numeric order: every value above
                            // Solid is treated as a two-color pattern, while None and Solid skip
                            // this block. Reordering that enum would change which fills get
                            // pattern colors.
                            if (oldData.Background.Pattern > MakeDiffs.CellBackground.Solid)
                            {
                                if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.DefaultStyle)
                                {
                                    // Automatic pattern color corresponds to a DefaultStyle
                                    // foreground.
                                    interior.PatternColorIndex = XlColorIndex.xlColorIndexAutomatic;
                                }
                                else if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.DirectColor)
                                {
                                    interior.PatternColor = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color1);
                                }
                                else if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.ThemedColor)
                                {
                                    interior.PatternThemeColor = ((XlThemeColor)oldData.Background.ColorType1 + 1);
                                    interior.PatternTintAndShade = oldData.Background.Tint1;
                                }

                                if (oldData.Background.ColorStyle2 == MakeDiffs.CellColorStyle.DefaultStyle)
                                {
                                    // Color2 goes to the interior's own color, which lies behind
                                    // the pattern lines.
                                    interior.ColorIndex = XlColorIndex.xlColorIndexAutomatic;
                                }
                                else if (oldData.Background.ColorStyle2 == MakeDiffs.CellColorStyle.DirectColor)
                                {
                                    interior.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color2);
                                }
                                else if (oldData.Background.ColorStyle2 == MakeDiffs.CellColorStyle.ThemedColor)
                                {
                                    interior.ThemeColor = ((XlThemeColor)oldData.Background.ColorType2 + 1);
                                    interior.TintAndShade = oldData.Background.Tint2;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
                }
            }
        }
        /// <summary>
        /// Rebuilds a gradient fill when the interior still has the marker color. FromCorner and
        /// FromCenter become a rectangular gradient, and any other recorded style a linear one. In
        /// both cases the color stops are cleared and refilled from Color1 and Color2. Any color
        /// style other than DirectColor is written as a theme color plus tint.
        /// </summary>
        private static void SetInteriorGradient(Range range, StatusColor colorToCheck, MakeDiffs.OldStyleData oldData)
        {
            Interior interior = range.Interior;
            if (interior != null)
            {
                try
                {
                    if (interior.Color != null)
                    {
                        if (Convert.ToInt32(interior.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                        {
                            if (oldData.Background.GradientStyle == MakeDiffs.CellGradientStyleType.FromCorner ||
                                oldData.Background.GradientStyle == MakeDiffs.CellGradientStyleType.FromCenter)
                            {
                                // Pattern is switched to a rectangular gradient first so
                                // interior.Gradient describes one; the as-cast gives null for any
                                // other object and the shape and stops are then skipped.
                                interior.Pattern = XlPattern.xlPatternRectangularGradient;
                                RectangularGradient rectGradient = interior.Gradient as RectangularGradient;
                                if (rectGradient != null)
                                {
                                    try
                                    {
                                        if (oldData.Background.GradientStyle == MakeDiffs.CellGradientStyleType.FromCenter)
                                        {
                                            // Rectangle bounds are fractions of the cell from 0 to
                                            // 1; setting all four to 0.5 collapses the inner
                                            // rectangle to the center point, so the colors spread
                                            // outward from the middle.
                                            rectGradient.RectangleTop = rectGradient.RectangleBottom = 0.5;
                                            rectGradient.RectangleRight = rectGradient.RectangleLeft = 0.5;
                                        }
                                        else
                                        {
                                            // Variant picks the corner the gradient starts from. 1
                                            // gives top-left (all 0), 2 gives top-right
                                            // (left/right 1, top/bottom 0), 3 gives bottom-left
                                            // (left/right 0, top/bottom 1) and 4 gives
                                            // bottom-right (all 1). Any other Variant leaves the
                                            // rectangle as Excel set it.
                                            if (oldData.Background.Variant == 1)
                                            {
                                                rectGradient.RectangleTop = rectGradient.RectangleBottom = 0;
                                                rectGradient.RectangleRight = rectGradient.RectangleLeft = 0;
                                            }
                                            else if (oldData.Background.Variant == 2)
                                            {
                                                rectGradient.RectangleRight = rectGradient.RectangleLeft = 1;
                                                rectGradient.RectangleBottom = rectGradient.RectangleTop = 0;
                                            }
                                            else if (oldData.Background.Variant == 3)
                                            {
                                                rectGradient.RectangleRight = rectGradient.RectangleLeft = 0;
                                                rectGradient.RectangleBottom = rectGradient.RectangleTop = 1;
                                            }
                                            else if (oldData.Background.Variant == 4)
                                            {
                                                rectGradient.RectangleTop = rectGradient.RectangleBottom = 1;
                                                rectGradient.RectangleRight = rectGradient.RectangleLeft = 1;
                                            }
                                        }

                                        // The stop list is its own COM object, released after both
                                        // stops are written.
                                        ColorStops colorStops = rectGradient.ColorStops;
                                        if (colorStops != null)
                                        {
                                            try
                                            {
                                                // Clearing first makes the two stops added next the
                                                // only ones: position 0.0 gets Color1 and position
                                                // 1.0 gets Color2.
                                                colorStops.Clear();
                                                ColorStop colorStop = colorStops.Add(0.0);
                                                if (colorStop != null)
                                                {
                                                    try
                                                    {
                                                        if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.DirectColor)
                                                        {
                                                            colorStop.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color1);
                                                        }
                                                        else
                                                        {
                                                            // ColorStop.ThemeColor takes an int, so the stored
                                                            // type is cast to int and shifted by one, the same
                                                            // offset used for XlThemeColor elsewhere.
                                                            colorStop.ThemeColor = (int)oldData.Background.ColorType1 + 1;
                                                            colorStop.TintAndShade = oldData.Background.Tint1;
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStop);
                                                    }
                                                }
                                                ColorStop colorStop1 = colorStops.Add(1.0);
                                                if (colorStop1 != null)
                                                {
                                                    try
                                                    {
                                                        if (oldData.Background.ColorStyle2 == MakeDiffs.CellColorStyle.DirectColor)
                                                        {
                                                            colorStop1.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color2);
                                                        }
                                                        else
                                                        {
                                                            colorStop1.ThemeColor = (int)oldData.Background.ColorType2 + 1;
                                                            colorStop1.TintAndShade = oldData.Background.Tint2;
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStop1);
                                                    }
                                                }
                                            }
                                            finally
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStops);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rectGradient);
                                    }
                                }
                            }
                            else
                            {
                                // Every other gradient style becomes a linear gradient whose
                                // Degree sets the direction.
                                interior.Pattern = XlPattern.xlPatternLinearGradient;
                                LinearGradient linearGradient = interior.Gradient as LinearGradient;
                                if (linearGradient != null)
                                {
                                    try
                                    {
                                        // Variant 2 turns each direction around by 180 degrees:
                                        // Horizontal is 90 or 270, Vertical 0 or 180, DiagonalUp
                                        // 45 or 225, DiagonalDown 135 or 315. A style not listed
                                        // here leaves Degree unchanged.
                                        if (oldData.Background.GradientStyle == MakeDiffs.CellGradientStyleType.Horizontal)
                                        {
                                            linearGradient.Degree = oldData.Background.Variant == 2 ? 270 : 90;
                                        }
                                        else if (oldData.Background.GradientStyle == MakeDiffs.CellGradientStyleType.Vertical)
                                        {
                                            linearGradient.Degree = oldData.Background.Variant == 2 ? 180 : 0;
                                        }
                                        else if (oldData.Background.GradientStyle == MakeDiffs.CellGradientStyleType.DiagonalUp)
                                        {
                                            linearGradient.Degree = oldData.Background.Variant == 2 ? 225 : 45;
                                        }
                                        else if (oldData.Background.GradientStyle == MakeDiffs.CellGradientStyleType.DiagonalDown)
                                        {
                                            linearGradient.Degree = oldData.Background.Variant == 2 ? 315 : 135;
                                        }

                                        ColorStops colorStops = linearGradient.ColorStops;
                                        if (colorStops != null)
                                        {
                                            try
                                            {
                                                colorStops.Clear();
                                                // Variant 3 is the mirrored form: Color1 at 0.0,
                                                // Color2 at 0.5 and Color1 again at 1.0, so the
                                                // second color sits in a middle band. Other variants
                                                // get two stops running from Color1 to Color2.
                                                if (oldData.Background.Variant == 3)
                                                {
                                                    ColorStop colorStop = colorStops.Add(0.0);
                                                    if (colorStop != null)
                                                    {
                                                        try
                                                        {
                                                            if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.DirectColor)
                                                            {
                                                                colorStop.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color1);
                                                            }
                                                            else
                                                            {
                                                                colorStop.ThemeColor = (int)oldData.Background.ColorType1 + 1;
                                                                colorStop.TintAndShade = oldData.Background.Tint1;
                                                            }
                                                        }
                                                        finally
                                                        {
                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStop);
                                                        }
                                                    }
                                                    ColorStop colorStopMiddle = colorStops.Add(0.5);
                                                    if (colorStopMiddle != null)
                                                    {
                                                        try
                                                        {
                                                            if (oldData.Background.ColorStyle2 == MakeDiffs.CellColorStyle.DirectColor)
                                                            {
                                                                colorStopMiddle.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color2);
                                                            }
                                                            else
                                                            {
                                                                colorStopMiddle.ThemeColor = (int)oldData.Background.ColorType2 + 1;
                                                                colorStopMiddle.TintAndShade = oldData.Background.Tint2;
                                                            }
                                                        }
                                                        finally
                                                        {
                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStopMiddle);
                                                        }
                                                    }
                                                    ColorStop colorStop1 = colorStops.Add(1.0);
                                                    if (colorStop1 != null)
                                                    {
                                                        try
                                                        {
                                                            if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.DirectColor)
                                                            {
                                                                colorStop1.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color1);
                                                            }
                                                            else
                                                            {
                                                                colorStop1.ThemeColor = (int)oldData.Background.ColorType1 + 1;
                                                                colorStop1.TintAndShade = oldData.Background.Tint1;
                                                            }
                                                        }
                                                        finally
                                                        {
                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStop1);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ColorStop colorStop = colorStops.Add(0.0);
                                                    if (colorStop != null)
                                                    {
                                                        try
                                                        {
                                                            if (oldData.Background.ColorStyle1 == MakeDiffs.CellColorStyle.DirectColor)
                                                            {
                                                                colorStop.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color1);
                                                            }
                                                            else
                                                            {
                                                                colorStop.ThemeColor = (int)oldData.Background.ColorType1 + 1;
                                                                colorStop.TintAndShade = oldData.Background.Tint1;
                                                            }
                                                        }
                                                        finally
                                                        {
                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStop);
                                                        }
                                                    }
                                                    ColorStop colorStop1 = colorStops.Add(1.0);
                                                    if (colorStop1 != null)
                                                    {
                                                        try
                                                        {
                                                            if (oldData.Background.ColorStyle2 == MakeDiffs.CellColorStyle.DirectColor)
                                                            {
                                                                colorStop1.Color = System.Drawing.ColorTranslator.ToOle(oldData.Background.Color2);
                                                            }
                                                            else
                                                            {
                                                                colorStop1.ThemeColor = (int)oldData.Background.ColorType2 + 1;
                                                                colorStop1.TintAndShade = oldData.Background.Tint2;
                                                            }
                                                        }
                                                        finally
                                                        {
                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStop1);
                                                        }
                                                    }
                                                }
                                            }
                                            finally
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(colorStops);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(linearGradient);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
                }
            }
        }
        /// <summary>
        /// Paints the marker fill: the color first, then a solid pattern so it shows as a plain
        /// fill. The previous fill is not saved here.
        /// </summary>
        private static void SetInterior(Range range, StatusColor color)
        {
            Interior interior = range.Interior;
            if (interior != null)
            {
                try
                {
                    interior.Color = System.Drawing.ColorTranslator.ToOle(color.Color);
                    interior.Pattern = XlPattern.xlPatternSolid;
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
                }
            }
        }

        /// <summary>
        /// Undoes the marker on the status cell of range's first row, the cell in column A of that
        /// row. BottomBorder and FontColor both look for a marker bottom border there, matching
        /// what AddMarkToStatusColumn draws for either mode. BackgroundColor removes a fill of the
        /// marker color. Once the cell is found, its value is emptied whether or not the color
        /// matched.
        /// </summary>
        internal static void CheckAndRemoveMarkInStatusColumn(Range range, StatusColor colorToCheck, MarkModes mode)
        {
            if (range == null)
            {
                return;
            }

            Range lastCell = null;
            // Offsetting by 1 - range.Column columns lands on column A whatever column range
            // starts in: for a range starting in E (Column 5) the shift is -4. [1, 1] then takes
            // the top-left cell of the shifted range.
            Range startColumn = range.Offset[0, 0 - range.Column + 1];
            if (startColumn != null)
            {
                try
                {
                    lastCell = startColumn[1, 1] as Range;
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(startColumn);
                }
            }

            if (lastCell != null)
            {
                try
                {
                    switch (mode)
                    {
                        case MarkModes.BottomBorder:
                        case MarkModes.FontColor:
                            // For both border and font modes the status cell carries a border
                            // marker, never a font color.
                            SetBorderDefault(lastCell, colorToCheck);
                            break;

                        case MarkModes.BackgroundColor:
                            Interior interior = lastCell.Interior;
                            if (interior != null)
                            {
                                try
                                {
                                    if (interior.Color != null)
                                    {
                                        if (Convert.ToInt32(interior.Color) == System.Drawing.ColorTranslator.ToOle(colorToCheck.Color))
                                        {
                                            // Setting the pattern to none removes the fill without
                                            // bringing back any earlier one.
                                            interior.Pattern = XlPattern.xlPatternNone;
                                        }
                                    }
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
                                }
                            }
                            break;
                    }

                    // Cleared after the color handling, independent of whether the marker matched.
                    lastCell.Value = String.Empty;
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(lastCell);
                }
            }
        }
        /// <summary>
        /// Marks the column-A cell of range's first row, found the same way as in
        /// CheckAndRemoveMarkInStatusColumn. BottomBorder and FontColor both draw a thick bottom
        /// border in the marker color, and BackgroundColor a solid fill. When AddStatusLabel is
        /// set, the StatusColor's label text is written into the cell.
        /// </summary>
        internal static void AddMarkToStatusColumn(Range range, StatusColor color, MarkModes mode, bool AddStatusLabel)
        {
            if (range == null)
            {
                return;
            }

            Range lastCell = null;
            Range startColumn = range.Offset[0, 0 - range.Column + 1];
            if (startColumn != null)
            {
                try
                {
                    lastCell = startColumn[1, 1] as Range;
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(startColumn);
                }
            }
            if (lastCell != null)
            {
                try
                {
                    switch (mode)
                    {
                        case MarkModes.BottomBorder:
                        case MarkModes.FontColor:
                            SetBorder(lastCell, color);
                            break;

                        case MarkModes.BackgroundColor:
                            Interior interior = lastCell.Interior;
                            if (interior != null)
                            {
                                try
                                {
                                    interior.Color = System.Drawing.ColorTranslator.ToOle(color.Color);
                                    interior.Pattern = XlPattern.xlPatternSolid;
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
                                }
                            }
                            break;
                    }
                    
                    // The label is written after the formatting; with AddStatusLabel false the
                    // cell keeps whatever value it had.
                    if (AddStatusLabel)
                    {
                        lastCell.Value = color.Label;
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(lastCell);
                }
            }
        }

        /// <summary>
        /// Range.Clear removes values and formatting, then the cells are unlocked so sheet
        /// protection does not lock them.
        /// </summary>
        internal static void ClearRange(Range range)
        {
            range.Clear();
            range.Locked = false;
        }

        /// <summary>
        /// Calls action for each column of range with the column and its 1-based index; returning
        /// true stops the walk early. Each column object is released right after action returns, so
        /// action must not keep a reference to it.
        /// </summary>
        internal static void EnumColumns(Range range, Func<Range, int, bool> action)
        {
            Range columns = range.Columns;
            if (columns != null)
            {
                try
                {
                    // columns.Count is read again on each pass.
                    for (int col = 1; col <= columns.Count; ++col)
                    {
                        Range column = columns[col, Type.Missing] as Range;
                        if (column != null)
                        {
                            try
                            {
                                // A true result ends the loop, and the finally still releases the
                                // current column.
                                if (action(column, col))
                                {
                                    break;
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(column);
                            }
                        }
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
                }
            }
        }

        /// <summary>
        /// Builds a "first:last" address from range's top-left cell and the cell at [RowsCount,
        /// ColumnsCount] counted from it. Example: for B2:D5, RowsCount is 4 and ColumnsCount 3, so
        /// last is range[4, 3] = D5 and the two cell addresses are joined with a colon. When either
        /// corner cell cannot be obtained, the range's own address is returned instead.
        /// </summary>
        internal static string ConvertToAsposeStyle(Range range)
        {
            Range first = range.GetFirstCell();
            if (first != null)
            {
                try
                {
                    var lastRow = range.RowsCount();
                    var lastColumn = range.ColumnsCount();

                    Range last = range[lastRow, lastColumn] as Range;
                    if (last != null)
                    {
                        try
                        {
                            return $"{first.GetLocalAddress(true, false, 1)}:{last.GetLocalAddress(true, false, 1)}";
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(last);
                        }
                    }
                    else
                    {
                        return range.GetLocalAddress(true, false, 1);
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(first);
                }
            }

            return range.GetLocalAddress(true, false, 1);
        }
        /// <summary>
        /// Turns a CellsStatus grid into one Range holding every partially different cell and fills
        /// statusInfo with one status text per grid row. Rows flagged PartiallyDifference get that
        /// text and contribute each flagged cell. Rows flagged as unique row or unique column get
        /// the unique text and no cells, and all other rows the identical text. Returns null when
        /// cellsCount is zero or below, or when no address was collected on the small path. The
        /// returned Range belongs to the caller.
        /// </summary>
        internal static Range BuildRangeWithStatusInfo(_Application app, _Worksheet sheet, CellsStatus st, WorkbookInfo workbookInfo, int cellsCount, ref string[,] statusInfo)
        {
            Range newRange = null;
            List<String> arrRanges = new List<string>();

            // Gather all ranges that should be compared.
            statusInfo = new string[st.Rows, 1];
            // statusInfo has one row per status row and a single column, the shape AddStatusColumn
            // writes into one worksheet column.
            for (int i = 0; i < st.Rows; i++)
            {
                // st[i] is the row-level status and its flags are tested as bits, so a row can
                // carry several; cell statuses are read only for rows that have the flag.
                if (((byte)st[i] & (int)MakeDiffs.CellDiffStatus.PartiallyDifference) > 0)
                {
                    statusInfo[i, 0] = Localization.ui.textStatusColumnPartiallyDifferent;
                    for (int j = 0; j < st.Columns; j++)
                    {
                        if (((byte)st[i, j] & (int)MakeDiffs.CellDiffStatus.PartiallyDifference) > 0)
                        {
                            // Absolute A1 address of the cell, since grid indexes are 0-based
                            // offsets from the compared block's top-left cell. Example: top-left
                            // at column 2, row 3 with i = 4 and j = 1 gives column 3, which is C,
                            // and row 7, so "$C$7".
                            arrRanges.Add("$" + GetA1ColumnName(workbookInfo.RangePos.TopLeft.Column + j) + '$' + (workbookInfo.RangePos.TopLeft.Row + i));
                        }
                    }
                }
                else if (((byte)st[i] & (int)MakeDiffs.CellDiffStatus.SheetUniqueRow) > 0 ||
                    ((byte)st[i] & (int)MakeDiffs.CellDiffStatus.SheetUniqueColumn) > 0)
                {
                    // Unique rows add no cells to the range; only the status text records them.
                    statusInfo[i, 0] = Localization.ui.textStatusColumnUnique;
                }
                else
                {
                    statusInfo[i, 0] = Localization.ui.textStatusColumnIdentical;
                }
            }

            // create Range from gathered group of ranges for exporting
            string sSeparator = adxExcelUtils.WindowsRegionListSeparatorUsedForLocalizedFormulas;
            // cellsCount comes from the caller and only chooses the strategy; the number of
            // addresses actually collected can differ from it.
            if (cellsCount > 0)
            {
                // Large jobs spread the addresses over 29 slots, each with its own chain of
                // unions; smaller ones fold everything into one running range.
                if (cellsCount > 4500) // For huge ranges with 4500+ cells that can about 2 million of symbols in the concatinated string
                {
                    // 29 slots, one per Union operand used below; a slot still holding
                    // Type.Missing never received a range.
                    object[] ranges = { Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing };
                    // Chunk size is the ceiling of addresses / 29, so at most 29 big chunks come
                    // out. Example: 5,800 addresses give (5800 + 28) / 29 = 200 per chunk and 29
                    // chunks. 4,600 give 159 per chunk, again 29 chunks, the last holding 4600 -
                    // 28 * 159 = 148.
                    var bigChunks = SplitList(arrRanges, (arrRanges.Count + ranges.Length - 1) / ranges.Length);
                    int idx = 0;
                    foreach(var bigChunk in bigChunks)
                    {
                        // Each big chunk is cut into groups of 19 addresses, and each group is
                        // resolved with one sheet.Range call; a 200-address chunk gives 10 groups
                        // of 19 and one of 10.
                        foreach (var list in SplitList(bigChunk, 19)) //limitation of 29 operands for the Application.Union() method
                        {
                            // Joined with the list separator from the Windows regional settings,
                            // the character Excel expects between references in a localized
                            // multi-area address.
                            string stringList = string.Join(sSeparator, list);
                            // The first group in a slot becomes the slot's range, and later groups
                            // are unioned into it.
                            if (ranges[idx] == Type.Missing)
                            {
                                ranges[idx] = sheet.Range[stringList];
                            }
                            else
                            {
                                Range newR = sheet.Range[stringList];
                                Range oldR = ranges[idx] as Range;
                                // Union takes up to 30 arguments; only the first two are filled
                                // here and the rest are passed as Type.Missing.
                                ranges[idx] = app.Union(oldR, newR, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                                // Both inputs are released once their union exists, so each slot
                                // holds only its running union.
                                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(oldR);
                                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(newR);
                            }
                        }
                        // The next big chunk goes to the next slot; because of the chunk size
                        // chosen above, idx stays within the 29 slots.
                        ++idx;
                    }
                    // All slots are merged in one Union call, with slots still holding
                    // Type.Missing passed as omitted arguments.
                    newRange = app.Union(ranges[0] as Range, ranges[1] as Range, ranges[2], ranges[3], ranges[4], ranges[5], ranges[6], ranges[7], ranges[8],
                        ranges[9], ranges[10], ranges[11], ranges[12], ranges[13], ranges[14], ranges[15], ranges[16], ranges[17], ranges[18], ranges[18],
                        ranges[19], ranges[20], ranges[21], ranges[22], ranges[23], ranges[24], ranges[25], ranges[26], ranges[27], ranges[28]);

                    // Slot ranges are released after the final union; Type.Missing entries are
                    // skipped because they are not COM objects.
                    foreach (var item in ranges)
                    {
                        if (item != Type.Missing)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(item);
                        }
                    }
                }
                else
                {
                    // Small path: each group of 19 addresses is resolved and folded into newRange
                    // one Union at a time, releasing the previous union and the new group after
                    // each step.
                    foreach (List<string> list in SplitList(arrRanges, 19)) //limitation of 29 operands for the Application.Union() method
                    {
                        string stringList = string.Join(sSeparator, list);
                        if (newRange == null)
                        {
                            // The first group starts the running range.
                            newRange = sheet.Range[stringList];
                        }
                        else
                        {
                            Range newR = sheet.Range[stringList];
                            Range oldR = newRange;
                            newRange = app.Union(oldR, newR, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(oldR);
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(newR);
                        }
                    }
                }
            }

            return newRange;
        }
        /// <summary>
        /// Same construction as BuildRangeWithStatusInfo, without status text, for cells whose
        /// status shares any bit with status. The row-level status is tested first and, only on a
        /// match, each cell of that row. When no address is collected and cellsCount is 4500 or
        /// less, no group is produced and the result is null. The returned Range belongs to the
        /// caller.
        /// </summary>
        internal static Range BuildRange(_Application app, _Worksheet sheet, CellsStatus st, MakeDiffs.CellDiffStatus status, WorkbookInfo workbookInfo, int cellsCount)
        {
            Range newRange = null;
            List<String> arrRanges = new List<string>();

            // Gather all ranges that should be compared.
            for (int i = 0; i < st.Rows; i++)
            {
                // status may combine several CellDiffStatus flags, and a row qualifies when it
                // shares any of them.
                if (((byte)st[i] & (int)status) > 0)
                {
                    for (int j = 0; j < st.Columns; j++)
                    {
                        if (((byte)st[i, j] & (int)status) > 0)
                        {
                            arrRanges.Add("$" + GetA1ColumnName(workbookInfo.RangePos.TopLeft.Column + j) + '$' + (workbookInfo.RangePos.TopLeft.Row + i));
                        }
                    }
                }
            }

            // create Range from gathered group of ranges for exporting
            string sSeparator = adxExcelUtils.WindowsRegionListSeparatorUsedForLocalizedFormulas;
            // Past 4500 the same 29-slot split is used as in BuildRangeWithStatusInfo.
            if (cellsCount > 4500) // For huge ranges with 4500+ cells that can about 2 million of symbols in the concatinated string
            {
                object[] ranges = { Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing };
                var bigChunks = SplitList(arrRanges, (arrRanges.Count + ranges.Length - 1) / ranges.Length);
                int idx = 0;
                foreach (var bigChunk in bigChunks)
                {
                    foreach(var list in SplitList(bigChunk, 19))  //limitation of 29 operands for the Application.Union() method
                    {
                        string stringList = string.Join(sSeparator, list);
                        if (ranges[idx] == Type.Missing)
                        {
                            ranges[idx] = sheet.Range[stringList];
                        }
                        else
                        {
                            Range newR = sheet.Range[stringList];
                            Range oldR = ranges[idx] as Range;
                            ranges[idx] = app.Union(oldR, newR, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(oldR);
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(newR);
                        }
                    }

                    ++idx;
                }

                // Final merge of the slot ranges in one call; each slot is then released and only
                // the merged range is returned.
                newRange = app.Union(ranges[0] as Range, ranges[1] as Range, ranges[2], ranges[3], ranges[4], ranges[5], ranges[6], ranges[7], ranges[8],
                    ranges[9], ranges[10], ranges[11], ranges[12], ranges[13], ranges[14], ranges[15], ranges[16], ranges[17], ranges[18], ranges[18],
                    ranges[19], ranges[20], ranges[21], ranges[22], ranges[23], ranges[24], ranges[25], ranges[26], ranges[27], ranges[28]);

                foreach(var item in ranges)
                {
                    if (item != Type.Missing)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(item);
                    }
                }
            }
            else
            {
                foreach (List<string> list in SplitList(arrRanges, 19)) //limitation of 29 operands for the Application.Union() method
                {
                    string stringList = string.Join(sSeparator, list);
                    if (newRange == null)
                    {
                        newRange = sheet.Range[stringList];
                    }
                    else
                    {
                        Range newR = sheet.Range[stringList];
                        Range oldR = newRange;
                        newRange = app.Union(oldR, newR, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(oldR);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(newR);
                    }
                }
            }

            return newRange;
        }

        /// <summary>
        /// Converts a 1-based column number to its letter name in base 26 with no zero digit, so A
        /// is 1, Z is 26 and AA is 27. Each step takes (n - 1) % 26 as the last letter and
        /// continues with (n - modulo) / 26. Example: 28 gives modulo 1 = B and 27 / 26 = 1, then
        /// modulo 0 = A, so AB. Zero or a negative number gives an empty string.
        /// </summary>
        private static string GetA1ColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = String.Empty;

            while (dividend > 0)
            {
                var modulo = (dividend - 1) % 26;
                // 65 is the character code of 'A', so modulo 0 to 25 maps to A to Z, prepended
                // because digits are produced from the right.
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }
        /// <summary>
        /// Lazily yields consecutive slices of list with size elements each, the last possibly
        /// shorter; each slice is a new list made by GetRange. size must be positive when list is
        /// non-empty, since the index advances by size. Example: 45 items with size 19 give slices
        /// of 19, 19 and 7.
        /// </summary>
        private static IEnumerable<List<T>> SplitList<T>(List<T> list, int size)
        {
            for (var i = 0; i < list.Count; i += size)
                yield return list.GetRange(i, Math.Min(size, list.Count - i));
        }

        /// <summary>
        /// Reports whether range contains merged cells. Range.MergeCells gives true or false when
        /// all cells agree, and a non-bool value when merged and unmerged cells are mixed. That
        /// mixed case also counts as merged here. A null range gives false.
        /// </summary>
        internal static bool IsMergedCellsRange(Range range)
        {
            if (range != null)
            {
                dynamic mc = null;
                try
                {
                    mc = range.MergeCells;
                    // True for a bool true and for any non-bool result, including null; false only
                    // for a bool false.
                    if(!(mc is bool) || ((mc is bool) && (bool)mc))
                    {
                        return true;
                    }
                }
                finally
                {
                    // MergeCells normally comes back as a plain value; only a COM object result
                    // needs releasing.
                    if (mc != null && mc.GetType().IsCOMObject)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(mc);
                    }
                    mc = null;
                }
            }

            return false;
        }
    }
}
