/*
 * Fills a settings sheet with the comparison options, one option per row, with a label in column A
 * and its value in column B. Rows 1 to 9 pair a label with a TRUE or FALSE text, and rows 11, 13
 * and 15 show the three mark colours as cell fills. The even rows 10 to 16 are short blank
 * spacers. Each cell is fetched, changed and released before the next one is touched, so no Range
 * reference outlives its own step.
 */
using System;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using ObroVik.XL;
using ObroVik.MSO;

using CompareWorksheets.Localization;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;

namespace CompareWorksheets
{
    internal partial class Engine : EngineBase
    {
        #region private methods

        /// <summary>
        /// Writes the program settings to the report sheet.
        /// </summary>
        private void CopySettingsToSheet(Options options, _Worksheet sheet)
        {
            // One variable is reused for every cell, and each assignment is followed by
            // ReleaseComObject, so the previous wrapper is freed before its reference is
            // overwritten and lost.
            Range range;

            range = (Range)sheet.Cells[1, 1];
            // Widths are set on the entire column, so 55 for column A and 10 for column B carry
            // over to every later row; the rows below set only their own heights.
            range.EntireColumn.ColumnWidth = 55;
            range.EntireRow.RowHeight = 30;
            // The label says "Ignore", so the value written beside it is the inverse of
            // ShowDiffInFormulas.
            range.Value2 = "Ignore differences in formulas";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[1, 2];
            range.EntireColumn.ColumnWidth = 10;
            // With ShowDiffInFormulas = true this cell reads FALSE beside the Ignore label.
            range.Value2 = options.ShowDiffInFormulas ? "FALSE" : "TRUE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[2, 1];
            range.EntireColumn.ColumnWidth = 55;
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Ignore differences in formatting";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[2, 2];
            range.EntireColumn.ColumnWidth = 10;
            // Formatting is inverted the same way: ShowDiffInFormatting = false yields TRUE.
            range.Value2 = options.ShowDiffInFormatting ? "FALSE" : "TRUE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[3, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Ignore hidden rows/columns";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[3, 2];
            // From here on each value is written as the option stands, without inversion, matching
            // the wording of its label.
            range.Value2 = options.IgnoreHidden ? "TRUE" : "FALSE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[4, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Ignore empty rows/columns";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[4, 2];
            range.Value2 = options.IgnoreEmpty ? "TRUE" : "FALSE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[5, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Add a status column";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[5, 2];
            range.Value2 = options.AddStatusColumn ? "TRUE" : "FALSE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[6, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Mark rows with a status column only";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[6, 2];
            range.Value2 = options.MarkRowsWithStatusColumnOnly ? "TRUE" : "FALSE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[7, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Mark using bottom border";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[7, 2];
            // MarkMode is compared with three distinct values across rows 7 to 9, so at most one
            // of the three cells reads TRUE; for MarkMode = FontColor the cells read FALSE, FALSE,
            // TRUE.
            range.Value2 = options.MarkMode == MarkModes.BottomBorder ? "TRUE" : "FALSE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[8, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Mark using background color";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[8, 2];
            range.Value2 = options.MarkMode == MarkModes.BackgroundColor ? "TRUE" : "FALSE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[9, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Mark using font color";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[9, 2];
            range.Value2 = options.MarkMode == MarkModes.FontColor ? "TRUE" : "FALSE";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[10, 1];
            // Spacer row with a height of 12 points and no value, which sets the colour swatches
            // below apart from the options above.
            range.EntireRow.RowHeight = 12;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[11, 1];
            range.EntireRow.RowHeight = 30;
            // The colour rows use odd numbers 11, 13 and 15, and each is followed by a spacer row.
            range.Value2 = "Mark color for rows in Sheet 1 only";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[11, 2];
            // ColorTranslator.ToOle turns the System.Drawing colour into the OLE colour integer
            // that Interior.Color takes; this cell carries only the fill and no text.
            range.Interior.Color = ColorTranslator.ToOle(options.Color1.Color);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[12, 1];
            range.EntireRow.RowHeight = 12;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[13, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Mark color for rows in Sheet 2 only";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[13, 2];
            range.Interior.Color = ColorTranslator.ToOle(options.Color2.Color);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[14, 1];
            range.EntireRow.RowHeight = 12;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[15, 1];
            range.EntireRow.RowHeight = 30;
            range.Value2 = "Mark color for rows different in Sheet 1 and Sheet 2";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[15, 2];
            range.Interior.Color = ColorTranslator.ToOle(options.Color3.Color);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);

            range = (Range)sheet.Cells[16, 1];
            // Trailing spacer below the third swatch; it closes the block.
            range.EntireRow.RowHeight = 12;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
        }

        #endregion
    }
}
