/*

    Module implements main "Convert Text to Date" process

*/

using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ObroVik.AddIns;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.Controls;
using ObroVik.AddIns.XL.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.NativeMethods;
 
using global::AddIns.Templates.Statistic;
using Ixnenex.SelectRangeController;



namespace ObroVik.TextToDatetime
{
    /// <summary>
    /// Converts text cells in the Excel selection into date serial numbers and writes them back as
    /// formatted dates. It also contains text-writing helpers that walk ranges cell by cell. The
    /// class is static apart from the chunking overload of processRange, and it keeps its counters
    /// and the backup sheet name in static fields shared by all calls.
    /// </summary>
    public class TextToDateTimeOperationsModule
    {
        /// <summary>
        /// Filled by createBackup through its ref parameter with the name of the backup sheet that
        /// adxExcelUtils.BackupWorksheet created; it keeps its earlier value when backups are off.
        /// </summary>
        static string backupSheetName;        
        /// <summary>
        /// Chunk height for the instance processRange overload, which hands an area to
        /// processTextAreaRange at most this many rows at a time.
        /// </summary>
        const int maxProcessingRowsCount = 10000;
        /// <summary>
        /// Static tally raised by processRange for each changed value; it is separate from
        /// context.ChangedCellsCount, which processValue raises.
        /// </summary>
        static int changedCellsCount;
        /// <summary>
        /// Counts column parts within the current area during processAreas; it is reset to 0 for
        /// each area.
        /// </summary>
        static int columnPrefix;
        /// <summary>
        /// Counts row parts within the current column part; it is reset to 0 for each column part.
        /// </summary>
        static int rowPrefix;

        /// <summary>
        /// Returns false only when backups are enabled in the settings and BackupWorksheet fails;
        /// doConvert then stops before converting anything. When backups are off it returns true at
        /// once.
        /// </summary>
        static bool createBackup(Excel.Range range, ref string backupSheetName)
        {
            if (AddinManager.Getinstance().addinSettings.chBackup)
            {
                // Screen updating is turned off while the sheet is copied and is restored in the
                // finally block, even if the backup throws.
                bool saveScreenUpdating = adxExcelUtils.Application.excelApp.ScreenUpdating;
                adxExcelUtils.Application.excelApp.ScreenUpdating = false;
                Excel.Worksheet sheet = null;
                try
                {
                    sheet = range.Worksheet;
                    if (sheet != null)
                    {
                        if (!adxExcelUtils.BackupWorksheet(sheet, ObroVik.TextToDatetime.Localization.strings.ProductNameShort, AddinImages.text_to_datetime_16_64, out backupSheetName))
                            return false;
                    }
                }
                finally
                {
                    adxExcelUtils.Application.excelApp.ScreenUpdating = saveScreenUpdating;
                    // The worksheet COM reference obtained from range.Worksheet is released here
                    // so Excel does not keep it alive.
                    if (sheet != null)
                      Marshal.ReleaseComObject(sheet);
                    sheet = null;
                }
            }

            return true;
        }
        /// <summary>
        /// Entry point run by ProgressForm.DialogExecuteThread, with the ExecutionContext passed in
        /// e.DataObj. A single range is converted in one pass. A multi-area selection first gets
        /// its result column and is then walked part by part in processAreas. Exceptions are logged
        /// and rethrown so the progress dialog sees them.
        /// </summary>
        static void processCells(ProgressValueArgs e)
        {
            ExecutionContext context = e.DataObj as ExecutionContext;

            try
            {

                if (context != null)
                {                    
                    context.IsError = false;
                    // The progress maximum is the total cell count; processRange and processAreas
                    // advance e.position towards it.
                    e.MaxValue = context.CellsCount;
                    Excel.Range range = context.RangeForTreatment;
                    RangeBounds bounds = ExcelHelper.GetMetric(range);

                    // With several areas the result column is added before any area is written. In
                    // the single-range case processRange adds it after converting, once the
                    // conversion was not cancelled.
                    if (!context.ProcessOneRange)
                        context.AddResultColumn();

                    if (context.ProcessOneRange)
                    {
                        context.VisibleMask = new RangeMask(range);
                        processRange(e, range, bounds, context);
                    }
                    else
                        processAreas(e, context);
                }
            }
            catch (Exception exc)
            {
                context.IsError = true;
                Logger.Instance.AddException("xlMergeCellsWizard.mainForm.mergeCells", exc);
                throw exc;
            }
        }
        /// <summary>
        /// Walks every area of the selection, then each area column by column (width 1), then each
        /// column in row parts of context.RowsInPart rows, and converts each part with
        /// processRange. Each callback returns !e.Cancel to report whether the walk should go on.
        /// </summary>
        static void processAreas(ProgressValueArgs e, ExecutionContext context)
        {
            {
                if (context != null)
                {
                    Excel.Range range = context.RangeForTreatment;
                    changedCellsCount = 0;

                    ExcelHelper.EnumAreas(range, delegate(Excel.Range area)
                    {
                        ExcelHelper.GetMetric(area);
                        // The visibility mask is rebuilt per area, because processRange checks
                        // hidden rows and columns against the mask using sheet coordinates.
                        context.VisibleMask = new RangeMask(area);
                        if (!e.Cancel)
                        {
                            columnPrefix = 0;

                            ExcelHelper.processByColumns(area, 1, delegate(Excel.Range columnPart, RangeBounds cpBounds)
                            {

                                columnPrefix++;
                                rowPrefix = 0;

                                ExcelHelper.processByRows(columnPart, context.RowsInPart, 
                                    delegate(Excel.Range rowPart, RangeBounds rpBounds)
                                {
                                    if (!context.ProcessOneRange)
                                        e.UpdatePosition(e.position + rpBounds.RowCount * rpBounds.ColumnCount);

                                    rowPrefix++;
                                    processRange(e, rowPart, rpBounds, context);


                                    context.RemoveBackup = false;
                                    return !e.Cancel;
                                });

                                return !e.Cancel;
                            });
                        }
                    });

                    // When no cell was converted anywhere, one column is deleted relative to the
                    // treated range via adxRangeUtils.DeleteColumns, so no empty result column is
                    // left behind.
                    if (context.ChangedCellsCount == 0)
                    {                        
                        adxRangeUtils.DeleteColumns(range, 1);
                    }

                }
            }

        }
        /// <summary>
        /// Value2 returns null for an empty single cell, a scalar for one cell, and a 1-based
        /// object[,] for several cells. Dates come back as doubles, not DateTime, which is why
        /// ValueIsAlreadyDate tests for double.
        /// </summary>
        public static object GetValue2(Excel.Range cell)
        {
            return cell.Value2;
        }
        

        
        /// <summary>
        /// Converts one block. It reads all values in one Value2 call, converts them in memory,
        /// then writes the whole array back in one call. The target is the block itself or the
        /// column to its right. arrFontTemplate marks the cells that stay unconverted.
        /// </summary>
        static void processRange(ProgressValueArgs e, Excel.Range range, RangeBounds bounds, ExecutionContext context)
        {
            

                // Saved so that a cancel can roll context.ChangedCellsCount back to its value
                // before this block.
                int saveChangedCellsCount = context.ChangedCellsCount;
                try
                {
                    object oValues = GetValue2(range);
                    object[,] arrFontTemplate = null;



                    if (oValues == null)
                    {
                        object oNewValue = processValue(oValues, context);
                        if (oNewValue != oValues)
                        {
                            changedCellsCount++;
                            oValues = oNewValue;
                        }
                    }
                    else if (oValues is object[,])
                    {
                        object[,] values = (object[,])oValues;
                        // The template has the same shape as the values. Entries are set to null
                        // for converted, empty, already-date and hidden cells, so only the cells
                        // still unconverted keep the template's filler.
                        arrFontTemplate = ObroVik.AddIns.Common.ExcelHelper.CreateEmptyExcelValues(values.GetLength(0), values.GetLength(1), 1);



                        int n = values.GetLength(0);
                        int m = values.GetLength(1);
                        for (int x = 1; x <= n; x++)
                        {
                            if (e.Cancel)
                                break;

                            for (int y = 1; y <= m; y++)
                            {
                                // Only the single-range path reports progress from inside the
                                // loop. It adds ProgressStep whenever x*y is a multiple of it;
                                // with a step of 100, that happens at (10,10) or (1,100).
                                if (context.ProcessOneRange && ((x * y) % context.ProgressStep) == 0)
                                    e.UpdatePosition(e.position + context.ProgressStep);

                                if (e.Cancel)
                                    break;

                                object currentValue = values[x, y];

                                // Mask lookups use sheet coordinates. Array index 1 maps to
                                // bounds.Row and bounds.Column, so x=3 in a block starting at row
                                // 5 is sheet row 7.
                                if (context.VisibleMask.IsColumnVisible(y + bounds.Column - 1) && context.VisibleMask.IsRowVisible(x + bounds.Row - 1))
                                {
                                    object newValue = processValue(currentValue, context);

                                    // This is a reference comparison. processValue returns the
                                    // same object for values it keeps, and any new object counts
                                    // as a change, even if it holds an equal number.
                                    if (newValue != currentValue)
                                    {
                                        changedCellsCount++;
                                        values[x, y] = newValue;
                                        arrFontTemplate[x, y] = null;
                                    }
                                    else
                                    {
                                        if (newValue == null)
                                        {
                                            arrFontTemplate[x, y] = null;
                                        }

                                        // Doubles of 1.0 or more count as existing dates. They are
                                        // left as they are and are not marked.
                                        if (ValueIsAlreadyDate(newValue))
                                        {
                                            context.CellsAlreadyDatesCount++;
                                            arrFontTemplate[x, y] = null;
                                        }
                                    }
                                     
                                }
                                else
                                {
                                    // Hidden cells are cleared when results go to a new column, so
                                    // nothing is written beside them. When writing in place, the
                                    // original value is written back.
                                    if (!context.ResultToSelectedRange)
                                        values[x, y] = null;
                                    arrFontTemplate[x, y] = null;
                                }
                            }
                        }
                    }
                    else
                    {

                        object oNewValue = processValue(oValues, context);
                        if (oNewValue != oValues)
                        {
                            changedCellsCount++;
                            oValues = oNewValue;
                        }
                    }

                    if (e.Cancel)
                    {
                        // On cancel nothing from this block is written, and the context counter is
                        // restored.
                        context.ChangedCellsCount = saveChangedCellsCount;
                        return;
                    }


                    if (context.ProcessOneRange)
                        context.AddResultColumn();

                    Excel.Range rng = null;


                    if (context.ResultToSelectedRange)
                    {
                        // An offset of (0,0) gives a new Range object over the same cells, so the
                        // rng released below is never the caller's range.
                        rng = range.get_Offset(0, 0);
                    }
                    else
                    {
                        rng = range.get_Offset(0, 1);
                    }

                    if (context.MarkUnparsedCells)
                    {
                        // The template is written first, and its numeric constants, the
                        // unconverted cells, get Interior.Color 255. The real values then
                        // overwrite the cell contents, but the fill stays.
                        rng.set_Value((object)System.Reflection.Missing.Value, (object)arrFontTemplate);

                        Excel.Range arrFontTemplateCells = adxRangeUtils.SpecialCells(rng, Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlNumbers);
                        if (arrFontTemplateCells != null)
                        {
                            Excel.Interior interior = arrFontTemplateCells.Interior;
                            interior.Color = (object)255;
                            Marshal.ReleaseComObject(interior);
                            Marshal.ReleaseComObject(arrFontTemplateCells);
                        }             

                    }
                    // The format is reset to General before the numbers are written, and the date
                    // format is applied after, so the serial numbers end up displayed as dates.
                    rng.NumberFormat = "General";

                    rng.set_Value((object)System.Reflection.Missing.Value, (object)oValues);

                    if (context.ExcludeTime)
                    {
                        rng.NumberFormat = context.ExcelDateTimeFormatOnlyDate;
                    }
                    else
                    {
                        rng.NumberFormat = context.ExcelDateTimeFormat;
                    }

                    Marshal.ReleaseComObject(rng);


                }
                catch (Exception exc)
                {
                    // Errors are logged and flagged on the context but not rethrown, so other
                    // parts in processAreas still run.
                    context.IsError = true;
                    Logger.Instance.AddException("TextToDateTimeOperationsModule.processRange", exc);
                }
            



        }

        /// <summary>
        /// True only for a boxed double of at least 1.0. Strings, other numeric types, null and
        /// fractions such as 0.5 give false.
        /// </summary>
        private static bool ValueIsAlreadyDate(object value) 
        {
            if (value != null)

                        if (value.GetType() == typeof(double))
                            
                                if (Convert.ToDouble(value) >= 1.0d)
                                    return true;
            
            return false;
        }

        /// <summary>
        /// Returns null for null, and the same object when nothing changes. Otherwise it returns a
        /// new boxed double holding an OLE Automation date, and it raises context.ChangedCellsCount
        /// for each conversion.
        /// </summary>
        private static object processValue(object value, ExecutionContext context)
        {
            if (value == null) 
                return null;



            object newValue = 0;
            object intValue = 0;


            if (ValueIsAlreadyDate(value))
            {
                //If value is already a date then just process it's the date portion
                if (context.ExcludeTime)
                {
                    intValue = Math.Truncate(Convert.ToDouble(value));

                    // Equals compares the boxed doubles by value. 43832.5 truncates to 43832 and
                    // counts as changed, while 43832.0 stays equal and the original object is
                    // returned.
                    if (!intValue.Equals(value))
                    {
                        context.ChangedCellsCount++;
                        newValue = intValue;
                    }
                    else
                        newValue = value;
                }
                else
                    newValue = value;  
            }
            else
            {
                try
                {
                    // The parser keeps its results on itself. Only the first entry of
                    // sucessfullyParsedDateResults is used, and only if it is flagged Parsed.
                    context.parser.parseWithAllFormats(Convert.ToString(value));

                    if (context.parser.sucessfullyParsedDateResults.Count > 0 && context.parser.sucessfullyParsedDateResults[0].Parsed)
                    {
                        context.ChangedCellsCount++;

                        // ToOADate counts days from 30 Dec 1899 with the time of day as a
                        // fraction. 2 Jan 2020 at 12:00 gives 43832.5.
                        var dParsedDate = context.parser.sucessfullyParsedDateResults[0].parsedData;
                        //Convert date to double like Excel serial
                        double? dTemp = (dParsedDate.Value.Ticks < 599317056000000000) 
                            //For dates earlier than 01.03.1900 
                            ? (double?)dParsedDate?.ToOADate() - 1
                            : (double?)dParsedDate?.ToOADate();
                        

                        if (context.ExcludeTime)
                        {
                            // With ExcludeTime the fraction is dropped, so 43832.5 becomes 43832.
                            newValue = (dTemp != null) ? (double?)Math.Truncate(Convert.ToDouble(dTemp)) : dTemp;
                        }
                        else
                        {
                            newValue = dTemp;
                        }
                    }
                    else
                    {
                        newValue = value;
                    }
                    

                }
                catch (Exception)
                {
                    //It is possible that none of date and date+time formats are applied
                    newValue = value;

                }
            }


            return newValue;
        }

        /// <summary>
        /// The active window is captured before the licence check and the dialog, so the form can
        /// be shown modally over it. The form is always disposed. Cancel is returned when the check
        /// fails or the dialog is not confirmed with OK.
        /// </summary>
        internal static DialogResult showLeadingZerosForm(ExecutionContext context)
        {
            IntPtr hWindow = WinAPI.GetActiveWindow();
            if (checkActivate())
            {
                TextToDatetimeForm form = null;

                try
                {
                    form = new TextToDatetimeForm(context);                    
                    // The usage statistic is counted each time the dialog opens, and again as a
                    // successful run only on OK.
                    Statistic.Increase(Addin.TextToDateTime, IncreaseType.RunFromMenu);
                    DialogResult result = form.ShowDialogEx(hWindow, true);

                    if (result == DialogResult.OK)
                    {
                        
                        Statistic.Increase(Addin.TextToDateTime, IncreaseType.SuccessRun);
                        
                        return result;
                    }
                }
                finally
                {
                    if (form != null)
                    {
                        form.Dispose();
                        form = null;
                    }
                    
                }
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// The button's operation: the dialog (behind the licence check) takes the selection and
        /// the options, the sheet is backed up when asked and the texts are converted.
        /// </summary>
        public static void doConvert()
        {
            // The as cast yields null when the selection is not a cell range, such as a shape, and
            // a warning is shown instead.
            Excel.Range selection = adxExcelUtils.Application.excelApp.Selection as Excel.Range;
            if (selection == null)
            {
                Messages.ShowWarning(AddinImages.text_to_datetime_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectionIsNotRange, Localization.strings.ProductNameShort);
                return;
            }
            try
            {
                ExecutionContext context = new ExecutionContext();
                context.SetCurrentSelection(selection);
                // The backup runs only after the dialog is confirmed. A failed backup stops the
                // operation before any cell changes.
                if (showLeadingZerosForm(context) != DialogResult.OK || !createBackup(context.RangeForTreatment, ref backupSheetName))
                    return;
                // The last flag depends on whether more than 1000 cells are to be treated.
                ProgressForm.DialogExecuteThread(processCells, context.CellsCount > 1000, context, Localization.strings.ProductNameShort);
            }
            finally
            {
                // The selection COM object is released however the operation ends.
                Marshal.ReleaseComObject(selection);
            }
        }

        /// <summary>
        /// True only when AdxThreadInfoCheck.Execute succeeds with the product's thread-info
        /// properties and statistics instance.
        /// </summary>
        public static bool checkActivate()
        {
            bool result = false;

            if (new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance()))
                return true;

            return result;
        }






        /// <summary>
        /// Returns the evaluated formula result as a string, or string.Empty when Evaluate returns
        /// null.
        /// </summary>
        public static string EvaluateText(string formula)
        {
            object result = adxExcelUtils.Evaluate(formula);
            if (result != null)
            {
               
                return result.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Read-only walk: processValue is called for every value of the range and its results are
        /// ignored. A single cell holding a formula is skipped. Any exception ends the walk
        /// silently.
        /// </summary>
        public static void scanAreaRange(Excel.Range range, Func<object, object> processValue)
        {
            try
            {
                object oValues = CellValue.GetValue(range);

                if (oValues == null)
                {
                    processValue(oValues);
                }
                else if (oValues is object[,])
                {
                    object[,] values = (object[,])oValues;
                    int n = values.GetLength(0);
                    int m = values.GetLength(1);



                    for (int x = 1; x <= n; x++)
                        for (int y = 1; y <= m; y++)
                        {
                            object currentValue = values[x, y];
                            processValue(currentValue);
                        }
                }
                else
                {
                    try
                    {
                        object formula = range.Formula;
                        if ((formula != null) && (formula.ToString().StartsWith("=")))
                        {
                            return;
                        }
                    }
                    catch (Exception e) { }
                    processValue(oValues);


                }
            }
            catch (Exception e) { }
        }



        /// <summary>
        /// Applies processValue to every value and writes the result back as text. It sets the "@"
        /// format and then assigns Value2 in one call. In the array case the array is changed in
        /// place, so oValues already holds the results when it is written.
        /// </summary>
        public static void processTextAreaRange(Excel.Range range, Func<object, object> processValue)
        {
            {
                try
                {
                    object oValues = CellValue.GetValue(range);

                    if (oValues == null)
                    {
                        object newValue = processValue(oValues);
                        if (newValue != oValues)
                            oValues = newValue;
                    }
                    else if (oValues is object[,])
                    {


                        object[,] values = (object[,])oValues;
                        int n = values.GetLength(0);
                        int m = values.GetLength(1);

                        for (int x = 1; x <= n; x++)
                            for (int y = 1; y <= m; y++)
                            {
                                object currentValue = values[x, y];
                                object newValue = processValue(currentValue);

                                if (newValue != currentValue)
                                {
                                    // Values starting with "=" get a leading apostrophe, so Excel
                                    // keeps them as text instead of entering them as formulas.
                                    // This applies to both changed and unchanged values.
                                    if (newValue.ToString().StartsWith("="))
                                        newValue = "'" + newValue;
                                    values[x, y] = newValue;
                                }
                                else
                                    if (currentValue != null && currentValue.ToString().StartsWith("="))
                                    values[x, y] = "'" + currentValue;
                            }
                    }
                    else
                    {
                        try
                        {
                            // A single cell whose formula starts with "=" is left untouched, so
                            // its formula is not replaced by its value.
                            object formula = range.Formula;
                            if ((formula != null) && (formula.ToString().StartsWith("=")))
                            {
                                return;
                            }
                        }
                        catch (Exception e) { }
                        object newValue = processValue(oValues);
                        if (newValue != oValues)
                            oValues = newValue;
                    }

                    range.NumberFormat = "@";
                    range.Value2 = oValues;
                    
                    

                }
                catch (Exception e) { }


            }
        }



        /// <summary>
        /// Splits each area into row chunks of maxProcessingRowsCount so each Value2 read and write
        /// stays bounded. With 25000 rows there are 2 full chunks plus 5000 remaining, giving 3
        /// chunks at offsets 0, 10000 and 20000. With 20000 rows it gives 2 full chunks. With 5000
        /// rows it gives one, and the area is handled directly.
        /// </summary>
        void processRange(ProgressValueArgs e, Excel.Areas rangeAreas, int areasCount, Func<object, object> processValue)
        {
            for (int max = 1; max <= areasCount; max++)
            {
                Excel.Range range = null;
                try
                {
                    // Areas are indexed from 1.
                    range = rangeAreas[max];
                    int rowsCount = adxRangeUtils.RowsCount(range);
                    int colsCount = adxRangeUtils.ColumnsCount(range);
                    int resizeCount = rowsCount / maxProcessingRowsCount;

                    int lastPartRowsCount = rowsCount % maxProcessingRowsCount;      // the number of rows in range after each "resize" has got down
                    if (lastPartRowsCount == 0)
                        lastPartRowsCount = maxProcessingRowsCount;
                    else
                        resizeCount++;

                    if (resizeCount == 1)
                    {
                        processTextAreaRange(range, processValue);
                        continue;
                    }

                    for (int i = 0; i < resizeCount; ++i)
                    {
                        Excel.Range cell = null;
                        Excel.Range tmpRange = null;
                        try
                        {
                            int nCount = maxProcessingRowsCount;
                            if (i == resizeCount - 1)
                                nCount = lastPartRowsCount;
                            // The area is first cut to nCount rows from its top-left cell and then
                            // shifted down by i chunks. The last chunk uses the shorter remainder,
                            // so it does not run past the area.
                            tmpRange = range.Resize[nCount, colsCount];
                            int offset = i * maxProcessingRowsCount;
                            cell = tmpRange.Offset[offset];

                            processTextAreaRange(cell, processValue);
                        }
                        finally
                        {
                            if (cell != null)
                                Marshal.ReleaseComObject(cell);
                            cell = null;
                            if (tmpRange != null)
                                Marshal.ReleaseComObject(tmpRange);
                            tmpRange = null;
                        }
                        // Cancellation is checked between chunks and between areas; a chunk in
                        // progress always finishes.
                        if (e.Cancel)
                            break;
                    }
                }
                finally
                {
                    if (range != null)
                        Marshal.ReleaseComObject(range);
                    range = null;
                }
                if (e.Cancel)
                    break;
            }
        }
    }    
}
