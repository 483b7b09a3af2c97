/*
 * Runs the leading-zeros operation on the Excel selection. doLeadingZerro builds a
 * FormatRunningParams from the selection and shows the dialog through showLeadingZerosForm, which
 * also runs the activation check and counts statistics. It then backs up the sheet through
 * createBackup when the setting asks for it, and runs addLeadingZerrosByMaxLength through
 * ProgressForm with the params as its data. Numeric areas are padded by giving them an all-zero
 * number format, and text areas are padded by rewriting their values as strings through
 * fillTextAreaRange. The scan helpers read a range's values in one call and pass each value to a
 * callback; FormatRunningParams.Init uses them to decide the value type and the pad length. COM
 * objects obtained along the way are released in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using global::AddIns.Templates.Statistic;
using ObroVik.AddIns.Templates;

namespace ObroVik.LeadingZeros
{
    public class FormatOperationsModule
    {
        /// <summary>
        /// Receives the backup sheet name from BackupWorksheet and is overwritten by every backup.
        /// </summary>
        private static string backupSheetName;
        /// <summary>
        /// The row batch size that fillRange uses to split tall areas.
        /// </summary>
        private const int maxProcessingRowsCount = 10000;

        #region
        /// <summary>
        /// Returns true when backups are switched off, when the range has no worksheet, or when the
        /// backup succeeds. It returns false only when BackupWorksheet reports a failure. Screen
        /// updating is turned off during the copy and restored in finally, even if an exception is
        /// thrown.
        /// </summary>
        private static bool createBackup(Microsoft.Office.Interop.Excel.Range range, ref string backupSheetName)
        { 
            if(AddinManager.Getinstance().addinSettings.chBackup)
            {
                bool oldScreenUpdating = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ScreenUpdating;
                ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ScreenUpdating = false;
                Worksheet ws = null;
                try
                {
                    ws = (Worksheet)range.Worksheet;
                    if (ws != null)
                    {
                        if (!ObroVik.AddIns.XL.adxExcelUtils.BackupWorksheet(ws,
                            ObroVik.LeadingZeros.Localization.strings.ProductNameShort, AddinImages.leading_zeroes_all_16_64, out backupSheetName))
                            return false;
                    }
                }finally{
                    ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ScreenUpdating = oldScreenUpdating;
                    if (ws != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(ws);
                    ws = null;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Returns OK only when the activation check passes and the dialog closes with OK; every
        /// other outcome returns Cancel. StartedTasks is counted each time the form is created, and
        /// FinishedTasks only on OK.
        /// </summary>
        public static DialogResult showLeadingZerosForm(FormatRunningParams prms)
        {

            // The window that is active before the check runs becomes the owner of the modal
            // dialog.
            IntPtr hWndOwner = NativeMethods.WinAPI.GetActiveWindow();
            if (checkActivate())
            {
                string valueToAdd = string.Empty;

                LeadingZerroForm frm = null;
                try
                {
                    frm = new LeadingZerroForm(prms);
                    Statistic.Increase(Addin.LeadingZero, IncreaseType.StartedTasks);
                    if (DialogResult.OK == frm.ShowDialogEx(hWndOwner,true))
                    {
                        Statistic.Increase(Addin.LeadingZero, IncreaseType.FinishedTasks);
                        return DialogResult.OK;
                    }
                }
                finally
                {
                    if (frm!=null)
                    {
                        // The form is disposed whether the dialog returned OK, was cancelled or
                        // threw an exception.
                        frm.Dispose();
                        frm = null;
                    }
                }
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// The button's operation: the selection's visible used cells are measured, the dialog
        /// (behind the licence check) confirms the number of digits, the sheet is backed up when
        /// asked and the zeros are added.
        /// </summary>
        public static void doLeadingZerro()
        {
            // The as-cast gives null when the selection is not a cell range, which produces the
            // warning below.
            Range selection = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Selection as Range;
            if (selection == null)
            {
                Messages.ShowWarning(AddinImages.leading_zeroes_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectionIsNotRange, Localization.strings.ProductNameShort);
                return;
            }
            try
            {
                FormatRunningParams prms = new FormatRunningParams(null);
                prms.Init(selection);
                // Because of short-circuit evaluation, the backup is made only after the dialog
                // returns OK, and a failed backup stops the run before any cell is changed.
                if (showLeadingZerosForm(prms) != DialogResult.OK || !createBackup(selection, ref backupSheetName))
                    return;
                // The flag passed to ProgressForm is true only when there are more than 20 areas;
                // when Areas is null the worker returns at once.
                ProgressForm.DialogExecuteThread(addLeadingZerrosByMaxLength, prms.Areas != null && prms.Areas.Count > 20, prms, Localization.strings.ProductNameShort);
            }
            finally
            {
                // The selection is released on every path, including early returns and exceptions.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(selection);
            }
        }

        #region activation and runtime
        /// <summary>
        /// Performs the same thread-info activation check as AddinManager, made public so the
        /// dialog code can call it.
        /// </summary>
        public static bool checkActivate()
        {
            bool useReturn = false;
            AdxThreadInfoCheck tic = new AdxThreadInfoCheck(true);
            if (tic.Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance()))
                return true;
            return useReturn;
        }
        #endregion

        /// <summary>
        /// For numeric runs, each area gets a format of FormatLength zeros, so with a length of 5
        /// the value 42 displays as 00042 and stays a number. For text runs, AddTextZerroes
        /// rewrites the values as padded strings. An error in one area is logged and the loop moves
        /// on to the next area. Cancel is checked only after an area has finished.
        /// </summary>
        public static void addLeadingZerrosByMaxLength(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            AddinManager.Logger.AddMessage(" #### addLeadingZerroToMaxLength");
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Ixnenex: addLeadingZerroToMaxLength", null);
            FormatRunningParams formatRPrms = e.DataObj as FormatRunningParams;
            // Areas is null when the selection had no visible cells inside the used range.
            if (formatRPrms.Areas == null) return;
            try
            {
                int areasCount = formatRPrms.Areas.Count;
                // The Areas collection is 1-based, so the loop runs from 1 to Count.
                for (int areaN = 1; areaN <= areasCount; areaN++)
                {
                    Microsoft.Office.Interop.Excel.Range range = null;
                    try
                    {
                        range = formatRPrms.Areas.get_Item(areaN);
                        if (range != null)
                        {
                            if (formatRPrms.RangeIsNumber)
                            {
                                range.NumberFormat = new string('0', formatRPrms.FormatLength);
                                range.Value2 = range.Value2;
                            }
                            else
                            {
                                AddTextZerroes(range, formatRPrms.FormatLength);
                            }
                        }
                    }
                    catch (System.Exception Ex)
                    {
                        AddinManager.Logger.AddException(" #### FormulaToValueModule.TransformAreas", Ex);
                    }
                    finally
                    {
                        if (range != null)
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                        range = null;
                    }
                    if (e != null)
                        if (e.Cancel)
                            return;
                }
            }
            catch (System.Exception Ex1)
            {
                AddinManager.Logger.AddException(" #### FormulaToValueModule.TransformAreas", Ex1);
            }
        }
        
        /// <summary>
        /// Inspects only the first cell's number format in each area. With General, one leading '0'
        /// is removed from the first cell's value. An all-zero format loses one zero; for example,
        /// "00000" becomes "0000". Another format that starts with '0' loses its first character.
        /// With "@", one leading '0' is removed from the first cell's text and the text-date error
        /// check is ignored for that cell. Formats that contain ';' are left unchanged.
        /// </summary>
        private void removeLeadingZerro(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            AddinManager.Logger.AddMessage(" #### FormulaToValueModule.TransformAreasWithProgress");
            FormatRunningParams formatRPrms = e.DataObj as FormatRunningParams;
            if (formatRPrms.Areas == null) return;
            try
            {
                int areasCount = formatRPrms.Areas.Count;
                for (int areaN = 1; areaN <= areasCount; areaN++)
                {
                    Microsoft.Office.Interop.Excel.Range range = null;
                    try
                    {
                        range = formatRPrms.Areas.get_Item(areaN);
                        if (range != null)
                        {
                            ObroVik.AddIns.XL.adxExcelUtils.Application.CutCopyMode = false;
                            range.Select();

                            Microsoft.Office.Interop.Excel.Range firstCell = ObroVik.AddIns.XL.adxRangeUtils.GetCells(range, 1, 1);
                            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ " + (firstCell.NumberFormat)?.ToString(), null);
                            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ " + (firstCell.NumberFormatLocal)?.ToString(), null);

                            string rangeFormat = firstCell.NumberFormat.ToString();

                            if (rangeFormat == "General")
                            {
                                string value = firstCell.Value2.ToString();
                                if (value.Length > 0)
                                    if (value[0] == '0')
                                    {
                                        value = value.Remove(0, 1);
                                        firstCell.Value2 = value;
                                    }
                            }
                            else if (!rangeFormat.Contains(";"))
                            {
                                // The sum counts the '0' characters, so equality with the length
                                // means the format consists only of zeros.
                                if (rangeFormat.Sum(x => x == '0' ? 1 : 0) == rangeFormat.Length)
                                {
                                    range.NumberFormat = new string('0', rangeFormat.Length - 1);
                                }
                                else
                                {
                                    if (rangeFormat.Length > 0)
                                        if (rangeFormat[0] == '0')
                                        {
                                            range.NumberFormat = rangeFormat.Remove(0, 1);
                                        }
                                        else if (rangeFormat == "@")
                                        {
                                            string value = firstCell.Value2.ToString();
                                            if (value.Length > 0)
                                                if (value[0] == '0')
                                                {
                                                    firstCell.Value2 = value.Remove(0, 1);
                                                    firstCell.Errors[Microsoft.Office.Interop.Excel.XlErrorChecks.xlTextDate].Ignore = true;

                                                }
                                        }
                                }
                            }
                        }
                    }
                    catch (System.Exception Ex)
                    {
                        AddinManager.Logger.AddException(" #### FormulaToValueModule.TransformAreas", Ex);
                    }finally{
                        if (range != null)
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                        range = null;
                    }
                    if (e != null)
                        if (e.Cancel)
                            return;
                }
            }
            catch (System.Exception Ex1)
            {
                AddinManager.Logger.AddException(" #### FormulaToValueModule.TransformAreas", Ex1);
            }
        }
        /// <summary>
        /// Returns false for null and for any string, even "123". Any other value counts as a
        /// number if its text parses as a number under invariant rules; a double 3.5 passes, while
        /// a bool gives "True" and fails.
        /// </summary>
        public static bool CheckIsNumber(object value)
        {
            if (value == null)
                return false;
            if (typeof(string) == value.GetType())
                return false;
            double numericValue;
            return Double.TryParse(Convert.ToString(value), 
                System.Globalization.NumberStyles.Any,
                System.Globalization.NumberFormatInfo.InvariantInfo,
                out numericValue);
        }
        /// <summary>
        /// Returns the longest ToString length over all scanned values; for example, the values
        /// 12345 and "ab" give 5. Empty cells count as length 0. The result stays -1 only when no
        /// value reached the callback. A single formula cell is skipped by scanAreaRange.
        /// </summary>
        public static int GetMaxLengthViaArray(Microsoft.Office.Interop.Excel.Range range)
        {
            int maxLength = -1;
            Areas theAreas = range.Areas;
            int areaCnt = theAreas.Count;
            for (int ir = 1; ir <= areaCnt; ir++)
            {
                Microsoft.Office.Interop.Excel.Range rng = null;
                try
                {
                    rng = theAreas.get_Item(ir);
                    scanAreaRange(rng,
                        v =>
                        {
                            int length = v != null ? v.ToString().Length : 0;
                            if (length > maxLength)
                                maxLength = length;
                            return maxLength;
                        });
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("GetMaxLength", ex);
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ GetMaxLength Error: " + ex.Message, null);
                }
            }
            if (theAreas != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(theAreas);
            theAreas = null;
            return maxLength;
        }

        /// <summary>
        /// When the integer part of the maximum is positive, its character count is used; a maximum
        /// of 1234.7 gives "1234", so the result is 4.
        /// </summary>
        public static int GetMaxLength(Microsoft.Office.Interop.Excel.Range range)
        {
            string lax = ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(range);
            string result1 = EvaluateText(string.Format("INT(MAX({0}))", lax));
            // If the integer part of the maximum is not above zero, for example with text or
            // negative values, the longest LEN result is used instead.
            if(Convert.ToDouble(result1)>0)
                return result1.Length;

            string result = EvaluateText(string.Format("MAX(LEN({0}))", lax));
            return Convert.ToInt32(result);
        }
        /// <summary>
        /// Counts the characters of the integer part of the largest value. A maximum of 98765.4
        /// gives 5, and a maximum of -12 gives "-12", so the minus sign is counted and the result
        /// is 3.
        /// </summary>
        public static int GetMaxNumLength(Microsoft.Office.Interop.Excel.Range range)
        {
            string lax = ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(range);
            string result1 = EvaluateText(string.Format("INT(MAX({0}))", lax));
            return result1.Length;
        }
        /// <summary>
        /// Converts the evaluated MAX(LEN(...)) text to an int; a result of "7" gives 7.
        /// </summary>
        public static int GetMaxTextLength(Microsoft.Office.Interop.Excel.Range range)
        {
            string lax = ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(range);
            string result = EvaluateText(string.Format("MAX(LEN({0}))", lax));
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Turns a null evaluation result into an empty string, so callers always receive a string.
        /// </summary>
        public static string EvaluateText(string formula)
        {
            object result = ObroVik.AddIns.XL.adxExcelUtils.Evaluate(formula);
            if (result != null)
            {
                return result.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// A range formatted as text ("@") counts as non-numeric without its values being read.
        /// Otherwise the result is true until any scanned value fails CheckIsNumber. An empty cell
        /// gives null and also fails. A single formula cell is skipped and leaves the result true.
        /// </summary>
        public static bool GetIsNumber(Microsoft.Office.Interop.Excel.Range range)
        {
            if (range.NumberFormat.ToString() == "@")
                return false;
            bool isNumber = true;

            Areas theAreas = range.Areas;
            int areasCount = theAreas.Count;

            for (int iArea = 1; iArea <= areasCount; iArea++)
            {
                Microsoft.Office.Interop.Excel.Range rangeArea = null;
                try
                {
                    rangeArea = theAreas.get_Item(iArea);

                    scanAreaRange(rangeArea,
                        v =>
                        {
                            // Once a value has failed, the result stays false, though the callback
                            // still runs for the remaining cells.
                            if (isNumber)
                            if (!CheckIsNumber(v))
                                    isNumber = false;
                            return isNumber;
                        });

                    // continue still runs the finally block, so each area is released.
                    continue;
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("GetIsNumber", ex);
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ GetIsNumber Error: " + ex.Message, null);
                }
                finally
                {
                    if (rangeArea != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeArea);
                    rangeArea = null;
                }
            }
            if (theAreas != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(theAreas);
            theAreas = null;

            return isNumber;
        }

        /// <summary>
        /// Values shorter than length are left-padded with zeros: "42" with length 5 becomes
        /// "00042", and an empty cell with length 3 becomes "000". Values longer than length lose
        /// leading zeros until they fit or no leading zero remains: "000123" with length 4 becomes
        /// "0123", while "12345" with length 3 stays as it is. Values of exactly the target length
        /// are returned as the same object.
        /// </summary>
        public static void AddTextZerroes(Microsoft.Office.Interop.Excel.Range range, int length)
        {
            fillTextAreaRange(range,
                        v =>
                        {
                            int valueLength = 0;
                            if (v != null)
                                valueLength = v.ToString().Length;
                            if (valueLength < length)
                                return new string('0', length - valueLength) + (v != null ? v.ToString() : null);

                            while ((valueLength>0) && (valueLength>length)&& (v.ToString()[0] == '0'))
                            {
                                v = v.ToString().Remove(0, 1);
                                valueLength = v.ToString().Length;
                            }
                                

                            return v;
                        });

            try
            {
                // The text-date error flag is cleared only for a single-cell range, and any
                // failure while doing so is ignored.
                if (ObroVik.AddIns.XL.adxRangeUtils.CellsCount(range) == 1)
                    range.Errors[XlErrorChecks.xlTextDate].Ignore = true;
            }
            catch { }
            return;
        }
        /// <summary>
        /// Reads the whole range in one call. A null result is passed to the callback once. A 2-D
        /// array is walked from index 1, the base of the arrays Excel returns for multi-cell
        /// values. A single formula cell is skipped, while multi-cell arrays pass their values even
        /// when the cells hold formulas. The callback's return value is ignored. Every exception is
        /// swallowed, so callers only see the values that were processed before a failure.
        /// </summary>
        public static void scanAreaRange(Microsoft.Office.Interop.Excel.Range range, Func<object, object> processValue)
        {
            try
            {
                object cellsValue = CellValue.GetValue(range);
                if (cellsValue == null)
                    processValue(cellsValue);
                else
                if (cellsValue is object[,])
                {
                    object[,] arr = (object[,])cellsValue;
                    int rows = arr.GetLength(0);
                    int cols = arr.GetLength(1);

                    for (int r = 1; r <= rows; r++)
                    {
                        for (int c = 1; c <= cols; c++)
                        {
                            object curentValue = arr[r, c];
                            processValue(curentValue);
                        }
                    }
                    return;
                }
                else
                {//One cell 
                    try
                    {
                        object formula = range.Formula;
                        if (formula != null)
                            if (formula.ToString().StartsWith("="))
                                return;
                    }
                    catch (System.Exception) { }

                    processValue(cellsValue);
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Reads values the same way as scanAreaRange but writes results back. In the array case a
        /// result counts as changed when it is a different object reference from the value that was
        /// read; new padded strings count as changed, and values returned unchanged do not. Any
        /// result or unchanged value beginning with '=' gets a leading apostrophe, so it is stored
        /// as text instead of being entered as a formula. A single formula cell returns before
        /// anything is written.
        /// </summary>
        public static void fillTextAreaRange(Microsoft.Office.Interop.Excel.Range range, Func<object, object> processValue)
        {
            try
            {
                object cellsValue = CellValue.GetValue(range);
                if (cellsValue == null)
                {
                    object result = processValue(cellsValue);
                    if (result != cellsValue)
                        cellsValue = result;
                }
                else
                if (cellsValue is object[,])
                {
                    object[,] arr = (object[,])cellsValue;
                    int rows = arr.GetLength(0);
                    int cols = arr.GetLength(1);

                    for (int r = 1; r <= rows; r++)
                    {
                        for (int c = 1; c <= cols; c++)
                        {
                            object curentValue = arr[r, c];
                            object result = processValue(curentValue);
                            if (result != curentValue)
                            {
                                if(result.ToString().StartsWith("="))
                                    result="'" + (result != null ? result.ToString() : null);
                                arr[r, c] = result;
                            }
                            else
                                if((curentValue!=null)&&( curentValue.ToString().StartsWith("=")))
                                arr[r, c]="'" + ( curentValue!=null?curentValue.ToString():null);
                        }
                    }
                }
                else
                {//One cell 
                    try
                    {
                        object formula = range.Formula;
                        if (formula != null)
                            if (formula.ToString().StartsWith("="))
                                return;
                    }
                    catch (System.Exception) { }

                    object result = processValue(cellsValue);
                    if (result != cellsValue)
                        cellsValue = result;
                }

                // The text format is applied before the values are written, so padded strings such
                // as "00042" are kept as text instead of being converted to the number 42.
                range.NumberFormat = "@";
                range.Value2 = cellsValue;
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Splits each area into batches of maxProcessingRowsCount rows. For 25000 rows, 25000 /
        /// 10000 gives 2 with a remainder of 5000, which makes 3 batches at offsets 0, 10000 and
        /// 20000, the last holding 5000 rows. For 20000 rows the remainder is 0, so there are 2
        /// full batches. An area of 10000 rows or fewer is processed in one call.
        /// </summary>
        private void fillRange(ObroVik.AddIns.Templates.ProgressValueArgs e,
            Microsoft.Office.Interop.Excel.Areas rangeAreas, int areasCount,
            Func<object,object> processValue)
        {

            for (int areaN = 1; areaN <= areasCount; areaN++)
            {
                Microsoft.Office.Interop.Excel.Range rng = null;
                try
                {
                    rng = rangeAreas[areaN];
                    int totalRows = ObroVik.AddIns.XL.adxRangeUtils.RowsCount(rng);
                    int columns = ObroVik.AddIns.XL.adxRangeUtils.ColumnsCount(rng);

                    int countOfperationBatches = totalRows / maxProcessingRowsCount;
                    int lastBatchRowsCount = totalRows % maxProcessingRowsCount;
                    if (lastBatchRowsCount == 0)
                        lastBatchRowsCount = maxProcessingRowsCount;
                    else
                        countOfperationBatches++;
                    if (countOfperationBatches == 1)
                    {
                        fillTextAreaRange(rng,processValue);
                        continue;
                    }
                    for (int i = 0; i < countOfperationBatches; i++)
                    {
                        Microsoft.Office.Interop.Excel.Range offseted = null;
                        Microsoft.Office.Interop.Excel.Range resized = null;
                        try
                        {
                            int currentRowsCount = maxProcessingRowsCount;
                            if (i == countOfperationBatches - 1)
                                currentRowsCount = lastBatchRowsCount;

                            // Resizing first and then offsetting gives a block of currentRowsCount
                            // rows that starts delta rows below the top of the area, across all
                            // its columns.
                            resized = rng.Resize[currentRowsCount, columns];
                            int delta = i * maxProcessingRowsCount;
                            offseted = resized.Offset[delta];

                            fillTextAreaRange(offseted, processValue);
                        }
                        finally
                        {
                            if (offseted != null)
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(offseted);
                            offseted = null;
                            if (resized != null)
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(resized);
                            resized = null;
                        }
                        // Cancel is checked after each batch and again after each area.
                        if (e.Cancel)
                            break;
                    }
                }
                finally
                {
                    if (rng != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rng);
                    rng = null;
                }

                if (e.Cancel)
                    break;
            }
        }
    }
}
