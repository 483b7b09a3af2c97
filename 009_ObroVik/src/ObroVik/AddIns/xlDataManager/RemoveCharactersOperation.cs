/*
 * Applies one configured character-removal rule to each cell of the Excel selection and writes
 * changed areas back. The properties choose a RemoveMethod and its parameters. processValue turns
 * one cell value into its reduced form and converts it back to the cell's original type where it
 * can. processDataThread reads the workbook's date system and walks the selection area by area,
 * using only visible cells when more than one cell is selected. It runs processValue on each
 * non-formula cell, writes an area back only when some cell in it changed, and restores kept
 * formulas afterwards; ChangedCellsCount is reset at the start and incremented per changed cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using ObroVik.AddIns.Templates;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlDataManager
{
    [ComVisibleAttribute(false)]
    class RemoveCharactersOperation
    {
        /// <summary>
        /// Chooses the branch processValue takes; Count, Position, Text, the delimiters and Set are
        /// read only by the branches that use them.
        /// </summary>
        internal enum RemoveMethod
        {
            Custom,
            Sets,
            Substring,
            First,
            Last,
            BeforeText,
            AfterText,
            Delete,
            BetweenDelimiters
        };
        /// <summary>
        /// Character classes for RemoveMethod.Sets; the chosen class is removed and every other
        /// character is kept, with Special covering both punctuation and symbols.
        /// </summary>
        internal enum Sets
        {
            NonPrinting,
            Letters,
            Digits,
            Special,
            Symbols,
            Punctuation
        };

        /// <summary>
        /// Number of cells changed in the last processDataThread run; reset to zero at its start
        /// and also compared per area to decide whether that area is written back.
        /// </summary>
        public int ChangedCellsCount = 0;
        /// <summary>
        /// Selects the lower bound returned by ExcelMinDate; overwritten from the workbook's
        /// Date1904 setting before any cell is processed.
        /// </summary>
        public bool Is1904DateSystem = false;
        /// <summary>
        /// Supplies the selected range that processDataThread works on.
        /// </summary>
        public DataManagerControl owner = null;

        /// <summary>
        /// Returns the value with the configured characters removed. Each branch first turns the
        /// value into a string through the shared Excel helper, so numbers and dates are handled as
        /// text, and the end of the method tries to turn the result back into the input's type. A
        /// null value is returned unchanged.
        /// </summary>
        public object processValue(object value)
        {
            if (value == null)
            {
                return value;
            }

            // Remembered so a text result can be converted back, e.g. a double stays a double when
            // only digits remain.
            Type ValueType = value.GetType();

            switch (Method)
            {
                case RemoveMethod.Custom:
                    // With no characters listed the value is only converted to text.
                    if (string.IsNullOrEmpty(CustomCharacters))
                    {
                        value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
                    }
                    else
                    {
                        // Removes each listed character in turn from the whole string; with
                        // CaseSensitive off the character is regex-escaped and matched ignoring
                        // case, so "a" also removes "A".
                        for (int i = 0; i < CustomCharacters.Length; i++)
                        {
                            if (CaseSensitive)
                            {
                                value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value).Replace(CustomCharacters[i].ToString(), "");
                            }
                            else
                            {
                                value = Regex.Replace(ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value), Regex.Escape(CustomCharacters[i].ToString()), "", RegexOptions.IgnoreCase);
                            }
                        }
                    }
                    break;
                case RemoveMethod.Sets:
                    String sChar = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
                    StringBuilder Chars = new StringBuilder();

                    // Builds the result from the characters that are not in the chosen set,
                    // appending each kept character in its original order.
                    for (int i = 0; i < sChar.Length; i++)
                    {
                        char charItem = sChar[i];
                        switch (Set)
                        {
                            case Sets.NonPrinting:
                                int num = (int)charItem;
                                // Keeps only code points above 31 that are not DEL, not zero width
                                // space and not one of the other listed values; every lower
                                // control character, including tab and line feed, is dropped.
                                if (num > 31 && //not control
                                num != 127 && //not delete
                                num != 1027 &&
                                num != 1036 &&
                                num != 1039 &&
                                num != 1106 &&
                                num != 1116 &&
                                num != 8203 && // not Zero Width Space
                                true)
                                    Chars.Append(charItem);
                                break;
                            case Sets.Letters:
                                if (!Char.IsLetter(charItem))
                                    Chars.Append(charItem);
                                break;
                            case Sets.Digits:
                                if (!Char.IsDigit(charItem))
                                    Chars.Append(charItem);
                                break;
                            case Sets.Special:
                                if (!(Char.IsPunctuation(charItem) || Char.IsSymbol(charItem)))
                                    Chars.Append(charItem);
                                break;
                            case Sets.Symbols:
                                if (!Char.IsSymbol(charItem))
                                    Chars.Append(charItem);
                                break;
                            case Sets.Punctuation:
                                if (!(Char.IsPunctuation(charItem)))
                                    Chars.Append(charItem);
                                break;
                        }
                    }
                    value = Chars.ToString();
                    break;
                case RemoveMethod.Substring:
                    if (string.IsNullOrEmpty(Text))
                    {
                        value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
                    }
                    else
                    {
                        // Removes every occurrence of Text; the ignore-case path escapes Text so
                        // regex metacharacters in it match literally.
                        if (CaseSensitive)
                        {
                            value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value).Replace(Text, "");
                        }
                        else
                        {
                            value = Regex.Replace(ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value), Regex.Escape(Text), "", RegexOptions.IgnoreCase);
                        }
                    }
                    break;
                case RemoveMethod.First:
                    String sFirst = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
                    // A Count at or past the length clears the string: "abcdef" with Count 2 gives
                    // "cdef", and with Count 6 an empty string.
                    if (sFirst.Length <= Count)
                        value = string.Empty;
                    else
                        value = sFirst.Substring(Count);
                    break;
                case RemoveMethod.Last:
                    String sLast = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
                    // Same rule from the end: "abcdef" with Count 2 gives "abcd".
                    if (sLast.Length <= Count)
                        value = string.Empty;
                    else
                        value = sLast.Substring(0, sLast.Length - Count);
                    break;
                // Removes everything before the first occurrence of Text and keeps Text itself,
                // e.g. "abc-def" with "-" gives "-def".
                case RemoveMethod.BeforeText:
                    if (string.IsNullOrEmpty(Text))
                    {
                        value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
                    }
                    else
                    {
                        int nPos;
                        if (CaseSensitive)
                        {
                            nPos = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value).IndexOf(Text);
                        }
                        else
                        {
                            nPos = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value).ToLower().IndexOf(Text.ToLower());
                        }
                        // Position 0 means nothing precedes Text and -1 means Text was not found;
                        // in both cases value stays as it came in.
                        if (nPos > 0)
                        {
                            value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value).Substring(nPos);
                        }
                    }
                    break;
                // Keeps everything up to and including the first occurrence of Text, e.g.
                // "abc-def" with "-" gives "abc-"; when Text is absent value stays as it came in.
                case RemoveMethod.AfterText:
                    if (string.IsNullOrEmpty(Text))
                    {
                        value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
                    }
                    else
                    {
                        int nPos;
                        if (CaseSensitive)
                        {
                            nPos = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value).IndexOf(Text);
                        }
                        else
                        {
                            nPos = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value).ToLower().IndexOf(Text.ToLower());
                        }
                        if (nPos >= 0)
                        {
                            value = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value).Substring(0, nPos + Text.Length);
                        }
                    }
                    break;
                // Removes Count characters starting at the zero-based Position; a Position past
                // the end leaves the value as it came in. E.g. "abcdef" with Position 2 and Count
                // 3 gives "abf", and with Position 4 and Count 5 the tail is cut to "abcd".
                case RemoveMethod.Delete:
                    String sDel = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);
                    if (Position <= sDel.Length)
                    {
                        if (Position + Count > sDel.Length)
                            value = sDel.Substring(0, Position);
                        else
                            value = sDel.Substring(0, Position) + sDel.Substring(Position + Count);
                    }
                    break;
                // Removes text enclosed by FirstDelimiter and LastDelimiter; with RemoveDelimiters
                // set the delimiters are removed too, otherwise they stay.
                case RemoveMethod.BetweenDelimiters:
                    String sChange = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertToString(value);

                    // Both delimiters are required; otherwise the text is returned as is.
                    if (string.IsNullOrEmpty(FirstDelimiter) || string.IsNullOrEmpty(LastDelimiter))
                    {
                        value = sChange;
                        break;
                    }

                    int nStart, nEnd;
                    string sNew = string.Empty;

                    // Identical delimiters are treated as one span from their first occurrence to
                    // their last, and the searches in this branch use an ignore-case comparison.
                    if ((CaseSensitive) ? string.Equals(FirstDelimiter, LastDelimiter) : string.Equals(FirstDelimiter, LastDelimiter, StringComparison.CurrentCultureIgnoreCase))
                    {
                        nStart = sChange.IndexOf(FirstDelimiter, 0, StringComparison.CurrentCultureIgnoreCase);
                        if (nStart < 0)
                        {
                            value = sChange;
                            break;
                        }

                        nEnd = sChange.LastIndexOf(LastDelimiter, sChange.Length, StringComparison.CurrentCultureIgnoreCase);
                        if (nEnd < 0)
                        {
                            value = sChange;
                            break;
                        }

                        // At least two occurrences are needed. E.g. "a|b|c|d" with "|" gives "ad"
                        // when RemoveDelimiters is set; otherwise the loop below keeps every
                        // delimiter and drops the text between them, giving "a|||d".
                        if (nStart < nEnd)
                        {
                            sNew = sChange.Substring(0, nStart);

                            if (RemoveDelimiters)
                            {
                                sNew += sChange.Substring(nEnd + LastDelimiter.Length);
                            }
                            else
                            {
                                // Each pass appends one delimiter and cuts sChange through it, so
                                // only the text after the last delimiter remains for the final
                                // append.
                                while (sChange.IndexOf(FirstDelimiter, StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    sNew += sChange.Substring(sChange.IndexOf(FirstDelimiter, StringComparison.CurrentCultureIgnoreCase), FirstDelimiter.Length);
                                    sChange = sChange.Remove(0, sChange.IndexOf(FirstDelimiter, StringComparison.CurrentCultureIgnoreCase) + FirstDelimiter.Length);
                                }
                                sNew += sChange.Substring(0);
                            }
                            value = sNew;
                        }
                        else
                        {
                            value = sChange;
                        }
                    }
                    else
                    {
                        // Handles one enclosed span per pass: find an opening delimiter, then the
                        // first closing delimiter after it, then the nearest opening delimiter
                        // before that closing one, so the innermost span is taken. E.g.
                        // "a[b]c[d]e" with "[" and "]" gives "ace" with RemoveDelimiters and
                        // "a[]c[]e" without.
                        do
                        {
                            nStart = (CaseSensitive) ? sChange.IndexOf(FirstDelimiter, 0) : sChange.IndexOf(FirstDelimiter, 0, StringComparison.CurrentCultureIgnoreCase);
                            // With no further opening or closing delimiter, the rest of the text
                            // is kept as is and the loop ends.
                            if (nStart < 0)
                            {
                                sNew += sChange.Substring(0);
                                break;
                            }

                            nEnd = (CaseSensitive) ? sChange.IndexOf(LastDelimiter, nStart + FirstDelimiter.Length) : sChange.IndexOf(LastDelimiter, nStart + FirstDelimiter.Length, StringComparison.CurrentCultureIgnoreCase);
                            if (nEnd < 0)
                            {
                                sNew += sChange.Substring(0);
                                break;
                            }

                            // Searches back from just before the closing delimiter, so repeated or
                            // nested openings resolve to the one nearest it.
                            nStart = (CaseSensitive) ? sChange.LastIndexOf(FirstDelimiter, nEnd - 1) : sChange.LastIndexOf(FirstDelimiter, nEnd - 1, StringComparison.CurrentCultureIgnoreCase);
                            if (nStart < 0)
                            {
                                sNew += sChange.Substring(0);
                                break;
                            }

                            if (RemoveDelimiters)
                            {
                                sNew += sChange.Substring(0, nStart);
                            }
                            else
                            {
                                sNew += sChange.Substring(0, nStart + FirstDelimiter.Length) + sChange.Substring(nEnd, LastDelimiter.Length);
                            }
                            // Drops the handled prefix through the closing delimiter; the loop
                            // repeats until sChange is empty.
                            sChange = sChange.Remove(0, nEnd + LastDelimiter.Length);
                        } while (!string.IsNullOrEmpty(sChange));

                        value = sNew;
                    }
                    break;
            }

            // When a branch turned a non-text value into a string, tries to convert it back to the
            // original type, e.g. the number 12345 with Last and Count 2 becomes 123. If the
            // conversion throws, the string is kept.
            if (value.GetType() != ValueType)
            {
                try {
                    value = Convert.ChangeType(value, ValueType);
                    // Dates outside the range the workbook can store are written as text instead.
                    if (value is DateTime)
                    {
                        DateTime dt = Convert.ToDateTime(value);
                        if (dt < ExcelMinDate || dt > ExcelMaxDate)
                            value = value.ToString();
                    }
                } catch (Exception) {}
            }
            return value;
        }

        /// <summary>
        /// Earliest date accepted when a result is converted back to DateTime; it depends on the
        /// workbook's date system.
        /// </summary>
        public DateTime ExcelMinDate
        {
            get
            {
                DateTime dtMin = DateTime.MinValue;
                if (!Is1904DateSystem)
                {
                    dtMin = new DateTime(1899,12,31,0,0,0);
                }
                else {
                    dtMin = new DateTime(1903, 12, 31, 0, 0, 0);
                }
                return dtMin;
            }
        }
        /// <summary>
        /// Latest date accepted when a result is converted back to DateTime.
        /// </summary>
        public DateTime ExcelMaxDate
        {
            get
            {
                return new DateTime(9999, 12, 31, 23, 59, 59);
            }
        }
      
        public RemoveMethod Method { get; set; }
        public string CustomCharacters { get; set; }
        public Sets Set { get; set; }
        /// <summary>
        /// Number of characters removed by First, Last and Delete.
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// Zero-based start index used by Delete.
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// Search text for Substring, BeforeText and AfterText.
        /// </summary>
        public string Text { get; set; }
        public string FirstDelimiter { get; set; }
        public string LastDelimiter { get; set; }
        public bool FirstOccurrence { get; set; }
        public bool RemoveDelimiters { get; set; }
        public bool CaseSensitive { get; set; }
        /// <summary>
        /// When set, processDataThread reads the cells' displayed text instead of their formulas
        /// and stores the results as text.
        /// </summary>
        public bool isHandleDisplayedText { get; set; }

        /// <summary>
        /// Is1904DateSystem set here is replaced from the workbook when processing starts.
        /// </summary>
        public RemoveCharactersOperation(bool Is1904DateSystem, DataManagerControl owner)
        {
            this.Is1904DateSystem = Is1904DateSystem;
            this.owner = owner;
        }
        

        /// <summary>
        /// Runs the removal over the current selection. The operation to apply comes from
        /// e.DataObj, and progress text and cancellation go through e. Each COM object obtained
        /// here is released in a finally block so Excel references are not held after the run.
        /// </summary>
        public void processDataThread(ProgressValueArgs e)
        {
            RemoveCharactersOperation opRC = e.DataObj as RemoveCharactersOperation;
            Range oSelectedRange = null;
            Range oRange = null;
            Areas oAreas = null;

            opRC.ChangedCellsCount = 0;
            try
            {
                Workbook wb = null;
                // The workbook is needed only to read Date1904, so it is released right away.
                try
                {
                    wb = opRC.owner.selectRangeControllerItem.SelectedRange.GetWorkbook();
                    opRC.Is1904DateSystem = wb.Date1904;
                }
                finally
                {
                    if (wb != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
                    wb = null;
                }

                e.Text = Localization.messages.CellProcessing;

                oSelectedRange = opRC.owner.selectRangeControllerItem.SelectedRange.GetRange();
                if (oSelectedRange == null) return;

                // A single cell is used as is; a larger selection is reduced to its visible cells,
                // so hidden or filtered-out rows and columns are left untouched.
                if (adxRangeUtils.CellsCount(oSelectedRange) == 1)
                {
                    oAreas = oSelectedRange.Areas;
                }
                else
                {
                    oRange = oSelectedRange.SpecialCells(XlCellType.xlCellTypeVisible, System.Type.Missing);
                    if (oRange == null) return;
                    oAreas = oRange.Areas;
                }

                int nArrCount = oAreas.Count;

                e.Text = Localization.messages.CellProcessing;
                // Areas is a 1-based COM collection, hence the loop from 1 to Count.
                for (int nArrOffset = 1; nArrOffset <= nArrCount; nArrOffset++)
                {
                    Range oAreaRange = null;
                    try
                    {
                        oAreaRange = oAreas[nArrOffset];

                        object oValue = null;
                        object oFormulas = null;
                        List<object[]> oFormulaCells = new List<object[]>();
                        // Changed-cell count before this area; comparing against it afterwards
                        // tells whether anything in the area changed.
                        int nAreaStartCount = opRC.ChangedCellsCount;
                        try
                        {
                            // Reads through ExcelHelper.GetFormulas, and strings starting with "="
                            // are skipped below as formulas; in displayed-text mode the shown text
                            // is processed and the formulas are read alongside to find cells that
                            // must be kept.
                            if (!this.isHandleDisplayedText) {
                                oValue = ExcelHelper.GetFormulas(oAreaRange);
                            }
                            else {
                                oValue = CellValue.GetDisplayedText(oAreaRange, false);
                                oFormulas = ExcelHelper.GetFormulas(oAreaRange);
                            }
                         
                        }
                        catch (Exception) //if we can't get value of the range, format is not supported.
                        {
                            // If reading fails, the plain values are used instead.
                            oValue = ExcelHelper.GetValues(oAreaRange);
                        }

                        if (oValue != null)
                        {
                            // A multi-cell area comes back as a 1-based two-dimensional array; a
                            // single cell comes back as a scalar handled in the else branch.
                            if (oValue is object[,])
                            {
                                object[,] oArr = (object[,])oValue;
                                int nRowCount = oArr.GetLength(0);
                                int nColCount = oArr.GetLength(1);
                                object[,] oFormulaArr = oFormulas as object[,];
                                for (int nRow = 1; nRow <= nRowCount; nRow++)
                                {
                                    for (int nCol = 1; nCol <= nColCount; nCol++)
                                    {
                                        object oItem = oArr[nRow, nCol];
                                        // In displayed-text mode a cell whose formula starts with
                                        // "=" is recorded with its row, column, formula and number
                                        // format, then skipped. Writing the whole array back
                                        // overwrites it, so it is restored afterwards.
                                        if (oFormulaArr != null && Convert.ToString(oFormulaArr[nRow, nCol]).StartsWith("="))
                                        {
                                            Range oCell = (Range)oAreaRange.Cells[nRow, nCol];
                                            oFormulaCells.Add(new object[] { nRow, nCol, oFormulaArr[nRow, nCol], oCell.NumberFormat });
                                            Marshal.ReleaseComObject(oCell);
                                            continue;
                                        }
                                        if (oItem != null)
                                        {
                                            if ((oItem is string) ? Convert.ToString(oItem).StartsWith("=") : false) continue; //doesn't process formuls

                                            object oResult = opRC.processValue(oItem);
                                            // A null result counts as a change and clears the
                                            // cell.
                                            if (oResult == null)
                                            {
                                                oArr[nRow, nCol] = oResult;
                                                opRC.ChangedCellsCount++;
                                            }
                                            else if (!oResult.Equals(oItem))
                                            {
                                                // Results starting with "=" get an apostrophe prefix
                                                // so Excel stores them as text instead of evaluating
                                                // them.
                                                opRC.ChangedCellsCount++;
                                                //each func return string without "=" sign
                                                if (oResult.ToString().StartsWith("="))
                                                    oResult = "'" + oResult;
                                                oArr[nRow, nCol] = oResult;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The single-cell path checks the cell's own Formula; a formula
                                // cell moves the loop on to the next area, and a null result is
                                // not counted as a change.
                                object oTempRange = oAreaRange.Formula;
                                if (oTempRange != null && oTempRange.ToString().StartsWith("="))//don't process formulas
                                    continue;

                                object oResult = opRC.processValue(oValue);
                                if (oResult != null && !oResult.Equals(oValue))
                                {
                                    opRC.ChangedCellsCount++;
                                    oValue = oResult;
                                }
                            }
                        }

                        // Only areas in which at least one cell changed are written back.
                        if (opRC.ChangedCellsCount > nAreaStartCount)
                        {
                            // Text format keeps the displayed-text strings from being parsed back
                            // into numbers or dates when they are written.
                            if (this.isHandleDisplayedText) {
                                oAreaRange.NumberFormat = "@";
                            }
                            oAreaRange.Value = oValue;
                            // Restores recorded formula cells after the bulk write, setting the
                            // number format first and then the formula.
                            foreach (object[] oFormulaCell in oFormulaCells)
                            {
                                Range oCell = (Range)oAreaRange.Cells[(int)oFormulaCell[0], (int)oFormulaCell[1]];
                                oCell.NumberFormat = oFormulaCell[3];
                                oCell.Formula = oFormulaCell[2];
                                Marshal.ReleaseComObject(oCell);
                            }
                        }
                    }
                    finally
                    {
                        if (oAreaRange != null)
                            Marshal.ReleaseComObject(oAreaRange);
                        oAreaRange = null;
                    }

                    // Cancellation is checked once per area, after that area has been written and
                    // released.
                    if (e.Cancel)
                        return;
                }
            }
            finally
            {
                if (oSelectedRange != null) 
                    Marshal.ReleaseComObject(oSelectedRange);
                oSelectedRange = null;

                if (oRange != null) 
                    Marshal.ReleaseComObject(oRange);
                oRange = null;

                if (oAreas != null)
                    Marshal.ReleaseComObject(oAreas);
                oAreas = null;
            }
        }
    }
}
