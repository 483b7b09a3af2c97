/*
 * Runs the substring deduplication for removeDupSubstringForm. DoRemove takes the range chosen in
 * the form, lets createBackup copy its worksheet when the backup option is on, and then runs
 * processDataThread under ProgressForm, passing this object as the shared data. The worker walks
 * visible constant cells area by area, passes each value through processValue and
 * SplitAndLostDelimiters, and writes the area back. changedCellsCount carries the outcome back to
 * DoRemove, which uses it for the summary and to drop a backup that turned out unused. Delimiters,
 * TreatDelimiters and CaseSensitive must be set before DoRemove runs; HasTableStyle and
 * scanAreaRange stand apart from that path.
 */
using ObroVik.AddIns.XL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.RemoveDuplicateSubstrings.Localization;
using strings = ObroVik.AddIns.RemoveDuplicateSubstrings.Localization.strings;
using ObroVik.AddIns.Templates;
using System.Text.RegularExpressions;

namespace ObroVik.AddIns.RemoveDuplicateSubstrings
{
    class OperationsModule
    {
        /// <summary>
        /// Separators used both by String.Split and, once escaped, as regex alternatives; null or
        /// empty leaves every value unchanged.
        /// </summary>
        public string[] Delimiters { get; set; }
        /// <summary>
        /// When true the split drops empty entries, so a run of delimiters after a removed repeat
        /// collapses; when false empty entries keep their places.
        /// </summary>
        public bool TreatDelimiters { get; set; }
        /// <summary>
        /// When false, substrings are compared with CurrentCultureIgnoreCase, and the first
        /// spelling met is the one kept.
        /// </summary>
        public bool CaseSensitive { get; set; }
        public List<string> Mask { get; set; }
        public string[] Strings { get; set; }

        public removeDupSubstringForm mainForm;

        public SelectRangeControllerItem selectRangeControllerItem;
        /// <summary>
        /// Static, so it is shared by all instances; DoRemove clears it before each backup, and
        /// createBackup fills it through its ref parameter.
        /// </summary>
        private static string backupSheetName = null;
        /// <summary>
        /// Reset by processDataThread at its start and increased once per changed cell; DoRemove
        /// reads it after the worker ends.
        /// </summary>
        public int changedCellsCount = 0;
        public string lastError = null;
        public int columnsCount = 0;
        public OperationsModule(SelectRangeControllerItem selectRangeControllerItem, removeDupSubstringForm mainForm)
        {
            this.selectRangeControllerItem = selectRangeControllerItem;
            this.mainForm = mainForm;
        }

        private static bool createBackup(Range range, ref string backupSheetName)
        {
            // With the backup option off nothing is copied and the method returns true, leaving
            // backupSheetName untouched.
            if (AddinManager.Getinstance().addinSettings.chBackup)
            {
                // The previous ScreenUpdating value is kept and restored in finally, even when
                // BackupWorksheet throws.
                bool t = adxExcelUtils.Application.excelApp.ScreenUpdating;
                adxExcelUtils.Application.excelApp.ScreenUpdating = false;
                Worksheet ws = null;
                try
                {
                    ws = range.Worksheet;
                    // False is returned only when BackupWorksheet fails; a null worksheet counts
                    // as success with no backup made.
                    if (ws != null && !adxExcelUtils.BackupWorksheet(ws, strings.ProductNameShort, AddinImages.remove_duplicate_substrings_16_64, out backupSheetName))
                    {
                        return false;
                    }
                }
                finally
                {
                    adxExcelUtils.Application.excelApp.ScreenUpdating = t;
                    if (ws != null)
                    {
                        Marshal.ReleaseComObject(ws);
                    }
                    ws = null;
                }
            }
            return true;
        }
        public static void DoRemove(OperationsModule operation, removeDupSubstringForm mainForm, CheckBoxBackup checkBoxBackup)
        {
            bool closeForm = false;
            Range rng = null;
            try
            {
                // The range picker is disabled for the whole run and re-enabled in the outer
                // finally.
                mainForm.selectRangeController.Enabled = false;
                rng = mainForm.selectRangeControllerItem.SelectedRange?.GetRange();
                if (rng == null)
                {
                    Messages.ShowWarning(AddinImages.remove_duplicate_substrings_16_64, Templates.Localization.messages.WarningSelectValidRange, strings.ProductNameShort);
                    // Setting DialogResult.None keeps the dialog open, so the user can pick a
                    // valid range and try again.
                    mainForm.DialogResult = DialogResult.None;
                    return;
                }
                // Total cell count of the chosen range; above 5000 the flag passed to
                // DialogExecuteThread is true, e.g. 6000 cells gives true and 5000 gives false.
                long cellsCount = adxRangeUtils.CellsCount(rng);

                bool t = true;
                try
                {
                    t = mainForm.ExcelApp.ScreenUpdating;
                    mainForm.ExcelApp.ScreenUpdating = false;
                    operation.lastError = null;
                    // Clears the name left by an earlier run, so the cleanup below only deletes a
                    // sheet made by this run.
                    backupSheetName = null;
                    // When the backup fails the worker is skipped entirely.
                    if (createBackup(rng, ref backupSheetName))
                    {
                        // Runs processDataThread with this operation as its data; any result other
                        // than OK shows the stopped message and sets closeForm, which suppresses
                        // the summary below.
                        if (ProgressForm.DialogExecuteThread(processDataThread, cellsCount > 5000, operation, strings.ProductNameShort) != DialogResult.OK)
                        {
                            Messages.ShowInformation(AddinImages.remove_duplicate_substrings_16_64, Templates.Localization.messages.WarningAddInStopped, strings.ProductNameShort, "");
                            closeForm = true;
                        }
                    }

                    // With no changed cell and no error the backup copy holds nothing new and is
                    // deleted; with no backup sheet the method returns here, so neither the
                    // summary nor the closing check runs.
                    if (operation.changedCellsCount == 0 && String.IsNullOrEmpty(operation.lastError))
                    {
                        if (String.IsNullOrEmpty(backupSheetName))
                        {
                            return;
                        }

                        adxWorksheetUtils.Delete(backupSheetName);
                    }

                    if (!String.IsNullOrEmpty(operation.lastError))
                    {
                        Messages.ShowInformation(AddinImages.remove_duplicate_substrings_16_64, operation.lastError, strings.ProductNameShort, "");
                    }
                }
                finally
                {
                    // Restores the saved ScreenUpdating value, also on the early return above.
                    mainForm.ExcelApp.ScreenUpdating = t;
                }

                string backUpMessage = String.Empty;

                //Check cancel button
                if (closeForm == false)
                {
                    // One changed cell gives an empty plural suffix and ProcessedHas; e.g. 3
                    // changed cells give ProcessS and ProcessedHave.
                    if (operation.changedCellsCount > 0)
                    {
                        Messages.ShowInformation(AddinImages.remove_duplicate_substrings_16_64,
                                String.Format(messages.CellsWereProcessedFormat, operation.changedCellsCount, operation.changedCellsCount == 1 ? "" : messages.ProcessS, operation.changedCellsCount == 1 ? messages.ProcessedHas : messages.ProcessedHave) + backUpMessage
                                , strings.ProductNameShort, "");
                    }
                    else
                    {
                        // Zero changes put the literal No in place of the count with the plural
                        // forms; this branch is reached only when a backup sheet existed or an
                        // error was set.
                        Messages.ShowInformation(AddinImages.remove_duplicate_substrings_16_64,
                            String.Format(messages.CellsWereProcessedFormat, "No", messages.ProcessS, messages.ProcessedHave) + backUpMessage
                             , strings.ProductNameShort, "");
                    }
                }
                AdxThreadInfoCheck th = new AdxThreadInfoCheck(endInProcessingThread: true);
                th.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Closing, DisplayModeParameters.Instance, checkAppClosed: true);
            }
            finally
            {
                // Releases the range, frees memory and re-enables the range picker on every exit,
                // including the invalid-range return.
                adxUtils.ReleaseComObject(rng);
                adxExcelUtils.ReleaseMemory();
                mainForm.selectRangeController.Enabled = true;
            }
        }

        private static void processDataThread(ProgressValueArgs e)
        {
            // DataObj is the OperationsModule passed by DoRemove, and every option and counter is
            // read from or written to it.
            OperationsModule operation = e.DataObj as OperationsModule;
            Range rng = null;
            Range xlRange = null;
            Range oRng = null;
            Areas areas = null;
            operation.changedCellsCount = 0;
            try
            {
                e.Text = messages.CellProcessing;
                // A null data range ends the worker with nothing changed.
                rng = operation.selectRangeControllerItem.SelectedRange.GetDataRange(false);
                if (rng == null)
                {
                    return;
                }
                int areasCount;
                // A single cell is used as it is, because Excel applies SpecialCells on one cell
                // to the whole used range of the sheet.
                if (adxRangeUtils.CellsCount(rng) == 1)
                {
                    areas = rng.Areas;
                }
                else
                {
                    // Hidden rows and columns are left out first.
                    xlRange = rng.SpecialCells(XlCellType.xlCellTypeVisible, Type.Missing);
                    if (xlRange == null)
                    {
                        return;
                    }

                    // Constants of every value type, so blanks and formula cells are excluded and
                    // formulas in multi-cell selections are never rewritten.
                    const XlSpecialCellsValue allValues = XlSpecialCellsValue.xlErrors | XlSpecialCellsValue.xlLogical | XlSpecialCellsValue.xlNumbers | XlSpecialCellsValue.xlTextValues;
                    try
                    {
                        // SpecialCells throws when no cell matches; the exception is logged, oRng
                        // stays null, and the worker ends.
                        oRng = xlRange.SpecialCells(XlCellType.xlCellTypeConstants, allValues);
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("processDataThread()", ex);
                    }
                    if (oRng == null)
                    {
                        return;
                    }
                    areas = oRng.Areas;
                }

                areasCount = areas.Count;
                e.Text = messages.CellProcessing;
                // Areas is 1-based, so index runs from 1 to Count.
                for (int index = 1; index <= areasCount; index++)
                {
                    Range area = null;
                    try
                    {
                        area = areas[index];

                        object value = CellValue.GetValue(area);
                        // A null value goes through processValue, which returns null, so it never
                        // counts as a change.
                        if (value == null)
                        {
                            object newValue = OperationsModule.processValue(value, operation);
                            if (!Equals(newValue, value))
                            {
                                operation.changedCellsCount++;
                                value = newValue;
                            }
                        }
                        else if (value is object[,])
                        {
                            object[,] tempValues = value as object[,];

                            int rowCount = tempValues.GetLength(0);
                            int columnCount = tempValues.GetLength(1);
                            // Arrays read from a multi-cell range are 1-based in both dimensions,
                            // hence the loops from 1.
                            for (int rowNumber = 1; rowNumber <= rowCount; rowNumber++)
                            {
                                for (int columnNumber = 1; columnNumber <= columnCount; columnNumber++)
                                {
                                    object valueItem = tempValues[rowNumber, columnNumber];
                                    object newValue = OperationsModule.processValue(valueItem, operation);
                                    if (!Equals(newValue, valueItem))
                                    {
                                        operation.changedCellsCount++;
                                        // A changed value starting with = gets an apostrophe
                                        // prefix, so Excel stores it as text rather than a formula
                                        // when the array is written back.
                                        if (newValue.ToString().StartsWith("="))
                                        {
                                            newValue = "'" + newValue?.ToString();
                                        }
                                        tempValues[rowNumber, columnNumber] = newValue;
                                    }
                                    else if (valueItem != null && adxExcelUtils.Application.ConvertToString(valueItem).StartsWith("="))
                                    {
                                        // Unchanged text starting with = gets the same prefix,
                                        // because the whole array is written back and would
                                        // otherwise turn it into a formula.
                                        tempValues[rowNumber, columnNumber] = "'" + valueItem?.ToString();
                                    }
                                    // A cancel inside an area returns before the write, so that
                                    // area keeps its old values while areas written earlier stay
                                    // changed.
                                    if (e.Cancel)
                                    {
                                        e.Break();
                                        return;
                                    }
                                }
                                if (e.Cancel)
                                {
                                    e.Break();
                                    return;
                                }
                            }
                        }
                        else
                        {

                            // A single-cell area holding a formula is skipped; continue still runs
                            // the finally that releases the area.
                            object areValue = area.Formula;
                            if (areValue != null && areValue.ToString().StartsWith("="))
                            {
                                continue;
                            }
                            object newValue = OperationsModule.processValue(value, operation);
                            if (!Equals(newValue, value))
                            {
                                operation.changedCellsCount++;
                                value = newValue;
                            }
                        }
                        // changedCellsCount is a running total across areas, so after the first
                        // change every later area is written back too, whether or not its own
                        // values changed.
                        if (operation.changedCellsCount > 0)
                        {
                            area.Value = value;
                        }
                    }
                    finally
                    {
                        if (area != null)
                        {
                            Marshal.ReleaseComObject(area);
                        }
                        area = null;
                    }
                    if (e.Cancel)
                    {
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception ends the whole run; an out-of-memory error gets its own message,
                // and the error is shown and logged.
                String error = messages.msgSomethingWentWrong;
                if (ex is OutOfMemoryException)
                {
                    error = String.Format(messages.msgOutOfMemory, strings.ProductNameShort);
                }

                if (!String.IsNullOrEmpty(error))
                {
                    Messages.ShowInformation(AddinImages.remove_duplicate_substrings_16_64, error, strings.ProductNameShort, "");
                    Logger.Instance.AddException("processDataThread", ex);
                }
            }
            finally
            {
                // Each COM object obtained above is released here on every path, including the
                // early returns.
                if (rng != null)
                {
                    Marshal.ReleaseComObject(rng);
                }
                rng = null;
                if (xlRange != null)
                {
                    Marshal.ReleaseComObject(xlRange);
                }
                xlRange = null;
                if (oRng != null)
                {
                    Marshal.ReleaseComObject(oRng);
                }
                oRng = null;
                if (areas != null)
                {
                    Marshal.ReleaseComObject(areas);
                }
                areas = null;
            }
        }

        public static bool HasTableStyle(Range range)
        {
            bool hasTableStyle = false;
            // A table style is read only when the range lies in a list object and the application
            // version is 12 or above.
            if (adxRangeUtils.HasListObject(range))
            {
                if ((int)adxExcelUtils.Application.appVersion >= 12)
                {
                    ListObject lo = null;
                    object style = null;
                    try
                    {
                        lo = range.ListObject;
                        // TableStyle is read late-bound through InvokeMember; any non-null result
                        // counts as having a table style.
                        style = lo.GetType().InvokeMember("TableStyle", System.Reflection.BindingFlags.GetProperty, null, lo, new object[0]);
                        if (style != null)
                        {
                            hasTableStyle = true;
                        }
                    }
                    finally
                    {
                        if (lo != null)
                        {
                            Marshal.ReleaseComObject(lo);
                        }
                        lo = null;
                        if (style != null)
                        {
                            // Marshal.ReleaseComObject throws for objects that are not COM
                            // objects, so the style is released only when it is one.
                            if (style.GetType().IsCOMObject)
                            {
                                Marshal.ReleaseComObject(style);
                            }
                        }
                        style = null;
                    }
                }
            }
            return hasTableStyle;
        }
        private static object processValue(object value, OperationsModule operation)
        {
            // A null value comes back at once.
            if (value == null)
            {
                return value;
            }

            // With no delimiters there is nothing to split, so the same object is returned.
            if (operation.Delimiters == null || !operation.Delimiters.Any())
            {
                return value;
            }

            // Every value is split as its text; a text that comes back the same returns the
            // original object, so a number, date or boolean cell with no repeats is not changed.
            string text = value.ToString();
            string result = SplitAndLostDelimiters(text, operation.Delimiters, operation.TreatDelimiters ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None, operation.CaseSensitive);
            return result == text ? value : result;
        }

        /// <summary>
        /// Keeps the first occurrence of each substring and drops each later repeat together with
        /// an adjoining delimiter. Example with delimiter "," and empty entries kept: "a,a,b"
        /// splits into a , a , b; the second a is a repeat, the comma after it is dropped, and the
        /// result is "a,b".
        /// </summary>
        private static string SplitAndLostDelimiters(string value, string[] delimeters, StringSplitOptions stringSplitOptions, bool caseSensitive)
        {
            string result = string.Empty;

            // Each delimiter is escaped so characters such as . or | match literally in the
            // alternation.
            string[] regexPatterns = new string[delimeters.Length];
            for (int i = 0; i < delimeters.Length; i++)
            {
                regexPatterns[i] = Regex.Escape(delimeters[i]);
            }

            // ---------- Split the original string using the provided delimeters.
            var tempStringList = value.ToString().Split(delimeters, stringSplitOptions);



            // Distinct keeps the first occurrence of each substring in its original order; this
            // list is the pool of substrings still allowed to appear.
            List<string> allValuesList = caseSensitive ?
                tempStringList.Distinct().ToList() :
                tempStringList.Distinct(StringComparer.CurrentCultureIgnoreCase).ToList();

            Regex regex = new Regex(string.Join("|", regexPatterns));
            // The capture group makes Regex.Split return the delimiters as well, so the source
            // comes back as alternating text and delimiters, with empty strings between adjacent
            // delimiters. Alternatives are tried in delimiter order, so the earlier delimiter wins
            // where two could match at one position.
            string[] sourceStringList = Regex.Split(value, "(" + regex.ToString() + ")");

            // --------------- While splitting the source string extracts separated string and delimeters step by step, put them into the result list.
            // The algorithm works fine if we are eventually moving from left to right through the source strings and this is normal procedure.
            List<string> newValueList = new List<string>();
            // True after a repeated substring was dropped; while it holds, the following
            // delimiters are dropped as well.
            bool lastArrayEntryIsText = false;
            for (int i = 0; i < sourceStringList.Length; i++)
            {
                string splittedValue = sourceStringList[i];
                // Delimiter tokens are matched by exact string equality against the delimiter
                // array.
                if (delimeters.Contains(splittedValue))
                {
                    if (lastArrayEntryIsText)
                    {
                        // With empty entries kept, one delimiter is dropped and the flag is
                        // cleared, except at the second-to-last entry, where the flag stays set;
                        // with RemoveEmptyEntries every delimiter up to the next kept substring is
                        // dropped. So "a,a,,b" becomes "a,b" with RemoveEmptyEntries and "a,,b"
                        // without it.
                        if (stringSplitOptions != StringSplitOptions.RemoveEmptyEntries &&
                            i != sourceStringList.Length - 2)
                        {
                            lastArrayEntryIsText = false;
                        }
                    }
                    else
                    {
                        // A delimiter that does not follow a dropped repeat is kept as it is.
                        newValueList.Add(splittedValue);
                    }
                }
                else if (!String.IsNullOrEmpty(splittedValue))
                {
                    // A substring still in the pool is its first occurrence and is kept; a later
                    // copy is no longer in the pool and sets the flag instead.
                    if (caseSensitive ?
                    allValuesList.Contains(splittedValue) :
                    allValuesList.Contains(splittedValue, StringComparer.CurrentCultureIgnoreCase))
                    {
                        lastArrayEntryIsText = false;
                        newValueList.Add(splittedValue);
                        // ---------- Remove processed text, because unprocessed substrings will stay in the list.
                        allValuesList.Remove(splittedValue);
                    }
                    else
                    {
                        lastArrayEntryIsText = true;
                    }
                }
            }

            // A trailing repeat leaves the delimiter before it at the end. With RemoveEmptyEntries
            // all trailing delimiters are stripped, otherwise only the last entry, so "a,b,a"
            // gives "a,b".
            if (lastArrayEntryIsText)
            {
                if (stringSplitOptions == StringSplitOptions.RemoveEmptyEntries)
                {
                    while (newValueList.Count > 0 && delimeters.Contains(newValueList.Last()))
                    {
                        newValueList.RemoveAt(newValueList.Count - 1);
                    }
                }
                else if (newValueList.Count > 0)
                {
                    newValueList.RemoveAt(newValueList.Count - 1);
                }
            }

            // Joins kept substrings and delimiters in order; a result equal to the input tells
            // processValue that nothing changed.
            for (int i = 0; i < newValueList.Count; i++)
            {
                result += newValueList[i];
            }

            return result;
        }


        public static bool checkActivate()
        {
            bool result = false;
            // True only when the thread-info check's Execute returns true; result is never
            // changed, so every other path returns false.
            if (new AdxThreadInfoCheck(endInProcessingThread: true).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
            {
                return true;
            }
            return result;
        }

        /// <summary>
        /// Feeds the range's values to the callback without writing anything back. An empty range
        /// is passed once as null, an array is passed element by element from 1, and a single value
        /// is passed only when the cell holds no formula. The callback's results are discarded and
        /// any exception is swallowed.
        /// </summary>
        public static void scanAreaRange(Range range, Func<object, object> processValue)
        {
            try
            {
                object value = CellValue.GetValue(range);

                if (value == null)
                {
                    processValue.Invoke(value);
                }
                else if (value is object[,])
                {
                    object[,] tempValues = value as object[,];
                    int rowCount = tempValues.GetLength(0);
                    int columnCount = tempValues.GetLength(1);

                    for (int rowNumber = 1; rowNumber <= rowCount; rowNumber++)
                    {
                        for (int columnNumber = 1; columnNumber <= columnCount; columnNumber++)
                        {
                            object valueItem = tempValues[rowNumber, columnNumber];

                            processValue.Invoke(valueItem);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Reading Formula may throw; that exception is ignored and the value is
                        // still passed on.
                        object areValue = range.Formula;
                        if (areValue != null && areValue.ToString().StartsWith("="))
                        {
                            return;
                        }
                    }
                    catch (Exception) { }

                    processValue.Invoke(value);
                }

            }
            catch (Exception) { }
        }
    }
}
