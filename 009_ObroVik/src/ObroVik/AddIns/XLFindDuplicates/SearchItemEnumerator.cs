/*
 * Turns a worksheet range into SearchItems that go one at a time to a callback. The order is
 * column by column, top to bottom, and it stops as soon as the callback returns false.
 * RangeArrayEnumerator reads values and formulas as 1-based arrays. XmlSpreadSheetEnumerator
 * parses the range's XML spreadsheet value, which also gives each cell's fill and font color, and
 * can read formulas too. Init must run before Enumerate, and Dispose drops the loaded data.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.OpenXml;
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Text.RegularExpressions;


namespace ObroVik.AddIns.XLFindDuplicates
{
    using XL = Microsoft.Office.Interop.Excel;
    internal class RangeArrayEnumerator : ISearchItemEnumerator, IDisposable
    {
        /// <summary>
        /// Trimming, then replacing each run of two or more whitespace characters with one space,
        /// turns "  a   b " into "a b".
        /// </summary>
        private readonly Regex removeExtraSpaces = new Regex(@"\s{2,}");

        private bool trimSpaces;
        private int startRow;
        private int startColumn;
        private Object[,] values;
        private Object[,] formulas;

        private bool getFormulas = true;
        private bool getValues = true;

        public RangeArrayEnumerator(bool getValues, bool getFormulas, bool trimSpaces)
        {
            this.trimSpaces = trimSpaces;
            this.getValues = getValues;
            this.getFormulas = getFormulas;
        }

        public void Init(XL.Range range)
        {
            // The top-left cell is recorded so array indices can be mapped back to sheet
            // coordinates.
            startRow = range.Row;
            startColumn = range.Column;
            if(getValues)
                values = ExcelHelper.GetValues(range);

            if (getFormulas)
                formulas = ExcelHelper.GetFormulas(range);
        }

        public void Enumerate(Func<SearchItem, bool> getItem)
        {
            // Yields nothing when neither values nor formulas were loaded.
            if (values != null || formulas != null)
            {
                bool breakme = false;
                int rowscount = 0, colscount = 0;
                // The dimensions come from the values array when present, otherwise from the
                // formulas array.
                if (values != null)
                {
                    rowscount = values.GetLength(0);
                    colscount = values.GetLength(1);
                }
                else if (formulas != null)
                {
                    rowscount = formulas.GetLength(0);
                    colscount = formulas.GetLength(1);
                }
                Object @value = null, formula = null;
                // Column-major order: every row of column 1 is yielded before column 2.
                for (int c = 1; c <= colscount; c++)
                {
                    for (int r = 1; r <= rowscount; r++)
                    {
                        @value = values != null ? values[r, c] : null;
                        formula = formulas != null ? formulas[r, c] : null;
                        // Arrays are 1-based. For a range starting at C5 (row 5, column 3), r=2
                        // and c=3 give row 6, column 5.
                        SearchItem item = new SearchItem()
                        {
                            Content = getValue(ref @value),
                            Row = startRow + r - 1,
                            Column = startColumn + c - 1
                        };
                        // A formula is kept only for text starting with '=' that is longer than
                        // one character, without the '=': "=A1+1" gives "A1+1", and a constant
                        // such as 42 gives none.
                        if (formula != null)
                        {
                            string text = formula.ToString();
                            if (!string.IsNullOrEmpty(text) && text[0] == '=' && text.Length > 1)
                                item.Formula = text.Substring(1);
                        }
                        // A false return from the callback breaks the inner loop, then the outer
                        // one.
                        breakme = !getItem(item);
                        if (breakme)
                            break;
                    }
                    if (breakme)
                        break;
                }
            }
        }

        private string getValue(ref object value)
        {
            // Null stays null; any other value becomes its ToString text, trimmed and collapsed
            // when trimSpaces is set.
            if (value != null)
                if (trimSpaces)
                    return removeExtraSpaces.Replace(value.ToString().Trim(), " "); // max 1 space
                else
                    return value.ToString();
            return null;
        }

        public void Dispose()
        {
            values = null;
            formulas = null;
        }
    }
    internal class XmlSpreadSheetEnumerator : ISearchItemEnumerator, IDisposable
    {
        private readonly Regex removeExtraSpaces = new Regex(@"\s{2,}");

        private int startRow;
        private int startColumn;
        private XmlSpreadSheet spreadSheet;
        private bool trimSpaces;
        private Object[,] formulas;
        private bool getFormulas;

        /// <summary>
        /// updateFormulas decides whether the formula array is read in Init.
        /// </summary>
        public XmlSpreadSheetEnumerator(bool trimSpaces, bool updateFormulas)
        {
            this.trimSpaces = trimSpaces;
            this.getFormulas = updateFormulas;
        }

        public void Init(XL.Range range)
        {
            startRow = range.Row;
            startColumn = range.Column;

            if (getFormulas)
                formulas = formulas = ExcelHelper.GetFormulas(range);

            // A non-string result leaves spreadSheet null, and Enumerate then yields nothing.
            Object xlData = range.get_Value(XlRangeValueDataType.xlRangeValueXMLSpreadsheet);
            if (xlData is String)
                spreadSheet = XmlSpreadSheet.Parse((String)xlData);
        }

        public void Enumerate(Func<SearchItem, bool> getItem)
        {
            SheetTable table = spreadSheet != null ? spreadSheet.Table : null;
            if (table != null)
            {
                SheetRow sRow = null;
                CellData cell = null;
                SheetStyle cellStyle = null;
                bool breakme = false;
                // Loops are 0-based here, unlike the array enumerator. The column count comes from
                // the table's column list.
                int colscount = table.Columns.Count;
                int rowscount = table.Rows.Count;
                string f;

                for (int c = 0; c < colscount; c++)
                {
                    for (int r = 0; r < rowscount; r++)
                    {
                        sRow = table.Rows[r];
                        // Rows with fewer cells than the current column index are skipped for that
                        // column.
                        if (sRow != null && c < sRow.Cells.Count)
                        {
                            cell = sRow.Cells[c];
                            cellStyle = cell.Style;
                            SearchItem item = new SearchItem()
                            {
                                Content = getValue(ref cell.Content),
                                Row = startRow + r,
                                Column = startColumn + c,
                            };

                            if (formulas != null)
                            {
                                // The formula array is 1-based, hence +1. Convert.ToString turns
                                // null into an empty string, which the check below rejects.
                                f = Convert.ToString(formulas[r + 1, c + 1]);
                                if (!string.IsNullOrEmpty(f) && f[0] == '=' && f.Length > 1)
                                    item.Formula = f.Substring(1);
                            }

                            if (cellStyle != null)
                            {
                                // A missing interior counts as white and a missing font as color
                                // 0. Appearance is attached only when either differs, so plain
                                // cells keep a null appearance, and SearchItem comparisons sort
                                // those first.
                                int cellColor = cellStyle.Interior != null ? cellStyle.Interior.Color : 0xFFFFFF;
                                int fontColor = cellStyle.Font != null ? cellStyle.Font.Color : 0;
                                if (cellColor != 0xFFFFFF || fontColor != 0)
                                    item.Appearance = new ItemAppearance() { CellColor = cellColor, FontColor = fontColor };
                            }
                            // A false return stops the search, and both loops break.
                            breakme = !getItem(item);
                        }
                        if (breakme)
                            break;
                    }

                    if (breakme)
                        break;
                }
            }
        }

        private string getValue(ref String value)
        {
            if (value != null)
                if (trimSpaces)
                    return removeExtraSpaces.Replace(value.Trim(), " "); // max 1 space
                else
                    return value; 
            return null;
        }

        public void Dispose()
        {
            spreadSheet = null;
        }
    }
}
