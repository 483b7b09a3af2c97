/*
 * Carries out the swap, copy and flip actions on Excel ranges through COM interop. Each entry
 * point reads its settings from the DataObj of the ProgressValueArgs it receives and reports
 * progress back through that same object. SwopExecute and CopyExecute can back up the affected
 * sheets first, then move contents through the clipboard: a Copy, then one or more PasteSpecial
 * calls in paste, with a temporary buffer worksheet that is deleted in the finally block.
 * FlipExecute copies the range into such a buffer, then writes it back in reverse order via
 * revertRows or revertColumns, which paste with flipPaste. Each PasteSpecial reads whatever the
 * most recent Copy put on the clipboard, so the order of Copy, sheet activation and paste calls
 * matters, and every COM object obtained along the way is released explicitly.
 */
using System;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSwop.Localization;
using ObroVik.AddIns.xlSwop.Swop;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using FlipParams = ObroVik.AddIns.xlSwop.Flip.FlipParams;

namespace ObroVik.AddIns.xlSwop
{
    [ComVisible(false)]
    partial class ActionProcess
    {
        public ActionProcess()
        {
        }
        /// <summary>
        /// Writes the rows of sourceRange into destinationRange in reverse order: source row
        /// countSource goes to destination row 1, countSource-1 to row 2, and so on. For a
        /// three-row source, rows 3, 2, 1 land in destination rows 1, 2, 3. Each row is copied to
        /// the clipboard from the activated source sheet and pasted by flipPaste into the activated
        /// destination sheet. A cancel request ends the loop early, and the destination rows not
        /// yet reached keep their current contents.
        /// </summary>
        private void revertRows(ProgressValueArgs e, Excel._Worksheet destinationSheet, Excel.Range destinationRange,
            Excel._Worksheet sourceSheet, Excel.Range sourceRange, bool preserveFormatting, FormulaBehaviour formulaBehaviour)
        {
            // The destination index counts up from 1 while the source index counts down from the
            // last row; both are 1-based, as Excel's Rows collection is.
            int iDestinationRow = 1;
            // The Rows collections are held in variables so the finally block can release them.
            Excel.Range allSourceRows = sourceRange.Rows;
            Excel.Range allDestinationRows = destinationRange.Rows;
            Excel.FormatConditions fc = null;
            int countSource = allSourceRows.Count;
            try
            {
                fc = sourceRange.FormatConditions;
                // When the source range carries any conditional format, formatting is not
                // preserved for any row: flipPaste gets false whatever preserveFormatting says.
                bool formatConditionExists = fc.Count > 0;
                for (int iSource = countSource; iSource > 0; iSource--)
                {
                    // Checked before each row; returning here still runs the finally block, which
                    // releases fc and both row collections.
                    if (e.Cancel)
                    {
                        return;
                    }
                    Excel.Range sourceRow = allSourceRows[iSource] as Excel.Range;
                    Excel.Range destinationRow = allDestinationRows[iDestinationRow] as Excel.Range;

                    // The source sheet is activated before the Copy and the destination sheet
                    // before the paste, so each clipboard step runs with its own sheet active.
                    sourceSheet.Activate();
                    sourceRow.Copy(Type.Missing);
                    destinationSheet.Activate();
                    flipPaste(destinationRow, sourceRow, (formatConditionExists ? false : preserveFormatting), formulaBehaviour);

                    iDestinationRow++;
                    // Each row moved adds one to the progress position.
                    e.UpdatePosition(e.position + 1);

                    // The per-row Range objects are released on every pass, so a large range does
                    // not build up live COM references until the method ends.
                    if (sourceRow != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(sourceRow);
                        sourceRow = null;
                    }

                    if (destinationRow != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(destinationRow);
                        destinationRow = null;
                    }
                }
            }
            finally
            {
                // Null checks guard against an exception thrown before fc was assigned.
                if (fc != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fc);
                fc = null;

                if (allSourceRows != null)
                {
                    Marshal.ReleaseComObject(allSourceRows);
                    allSourceRows = null;
                }

                if (allDestinationRows != null)
                {
                    Marshal.ReleaseComObject(allDestinationRows);
                    allDestinationRows = null;
                }
            }
        }

        /// <summary>
        /// Column counterpart of revertRows, with the same reverse mapping: for a four-column
        /// source, columns 4, 3, 2, 1 fill destination columns 1 to 4. A cancel request breaks out
        /// of the loop instead of returning, so the DoEvents call after the loop still runs before
        /// the finally block releases the collections.
        /// </summary>
        private void revertColumns(ProgressValueArgs e, Excel._Worksheet destinationSheet, Excel.Range destinationRange,
            Excel._Worksheet sourceSheet, Excel.Range sourceRange, bool preserveFormatting, FormulaBehaviour formulaBehaviour)
        {

            int iDestinationCol = 1;
            Excel.Range allSourceColumns = sourceRange.Columns;
            Excel.Range allDestinationCols = destinationRange.Columns;
            Excel.FormatConditions fc = null;
            int countSource = allSourceColumns.Count;
            try
            {
                fc = sourceRange.FormatConditions;
                // Same rule as in revertRows: any conditional format on the source turns off
                // formatting preservation for every column.
                bool formatConditionExists = fc.Count > 0;

                for (int iSource = countSource; iSource > 0; iSource--)
                {
                    if (e.Cancel)
                    {
                        break;
                    }
                    Excel.Range sourceColumn = allSourceColumns[iSource] as Excel.Range;
                    Excel.Range destinationColumn = allDestinationCols[iDestinationCol] as Excel.Range;

                    sourceSheet.Activate();
                    sourceColumn.Copy(Type.Missing);
                    destinationSheet.Activate();
                    flipPaste(destinationColumn, sourceColumn, (formatConditionExists ? false : preserveFormatting), formulaBehaviour);

                    iDestinationCol++;
                    e.UpdatePosition(e.position + 1);

                    // Per-column Range objects are released on each pass, as in revertRows.
                    if (sourceColumn != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(sourceColumn);
                        sourceColumn = null;
                    }

                    if (destinationColumn != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(destinationColumn);
                        destinationColumn = null;
                    }

                    // iSource counts down, so with 250 columns DoEvents runs after columns 200 and
                    // 100 are written. Pending Windows messages are then processed during long
                    // flips instead of only at the end.
                    if (iSource % 100 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                // One more message pump after the loop, whether it finished or was cancelled.
                System.Windows.Forms.Application.DoEvents();
            }
            finally
            {
                if (fc != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fc);
                fc = null;

                if (allSourceColumns != null)
                {
                    Marshal.ReleaseComObject(allSourceColumns);
                    allSourceColumns = null;
                }

                if (allDestinationCols != null)
                {
                    Marshal.ReleaseComObject(allDestinationCols);
                    allDestinationCols = null;
                }
            }
        }


        /// <summary>
        /// Pastes the clipboard into destinationRange with a set of PasteSpecial calls chosen by
        /// preserveFormatting and formulaBehaviour, so the caller must have copied the source
        /// beforehand. sourceRange is read directly only in the SaveFormulaRefrences branches,
        /// which end by assigning its Formula to the destination, and in the ExcelVersion.Excel2007
        /// case, where it is copied again. A formulaBehaviour outside the three handled values
        /// pastes nothing.
        /// </summary>
        private void paste(Excel.Range destinationRange, Excel.Range sourceRange, bool preserveFormatting, FormulaBehaviour formulaBehaviour)
        {
            if (preserveFormatting)
            {
                // When appVersion is ExcelVersion.Excel2007, destination formats are cleared first
                // and the source is copied again straight afterwards, so the pastes below use a
                // copy made after the clearing.
                if (adxExcelUtils.Application.appVersion == ExcelVersion.Excel2007)
                {
                    destinationRange.ClearFormats();
                    sourceRange.Copy(Type.Missing);
                }

                switch (formulaBehaviour)
                {
                    // Pastes formulas with number formats, then formats, then comments, then
                    // everything using the source theme. The final Formula assignment writes the
                    // source's formula text unchanged, so references stay as written in the source
                    // instead of being shifted to the new location as a formula paste would shift
                    // them.
                    case FormulaBehaviour.SaveFormulaRefrences:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormulasAndNumberFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteAllUsingSourceTheme,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.Formula = sourceRange.Formula;
                        }
                        break;

                    // Same pastes without the Formula assignment, so the pasted formulas keep
                    // whatever reference adjustment Excel's paste applied.
                    case FormulaBehaviour.MoveFormulaRefrences:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormulasAndNumberFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteAllUsingSourceTheme,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);
                        }
                        break;

                    // Values with number formats replace formulas with their results, and formats
                    // and comments follow. Unlike the other two branches, nothing is pasted with
                    // the source theme.
                    case FormulaBehaviour.OnlyValues:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);
                        }
                        break;
                }
            }
            else
            {
                // Without formatting preservation, only formulas (or values with number formats)
                // and comments are pasted. Destination cell formats stay as they were, except for
                // the number formats that the OnlyValues paste carries.
                switch (formulaBehaviour)
                {
                    case FormulaBehaviour.SaveFormulaRefrences:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormulas,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            // As in the formatting branch, this overwrites the pasted formulas
                            // with the source formula text, so references are not shifted.
                            destinationRange.Formula = sourceRange.Formula;
                        }
                        break;

                    case FormulaBehaviour.MoveFormulaRefrences:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormulas,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);
                        }
                        break;

                    case FormulaBehaviour.OnlyValues:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats,
                                       XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                       Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                       XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                       Type.Missing, Type.Missing);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Paste variant used by revertRows and revertColumns. With preserveFormatting it starts
        /// with an all-except-borders paste, so the destination keeps its own borders while rows or
        /// columns are reversed; later pastes then refine formulas, values and comments. Compared
        /// with paste, its non-preserving SaveFormulaRefrences and MoveFormulaRefrences branches
        /// also paste number formats, and OnlyValues picks its paste type from the numeric
        /// appVersion compared with 10.
        /// </summary>
        private void flipPaste(Excel.Range destinationRange, Excel.Range sourceRange, bool preserveFormatting, FormulaBehaviour formulaBehaviour)
        {
            if (preserveFormatting)
            {
                switch (formulaBehaviour)
                {
                    case FormulaBehaviour.SaveFormulaRefrences:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteAllExceptBorders,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormulasAndNumberFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                 XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                 Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteAllUsingSourceTheme,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            // Overwrites the pasted formulas with the source row's or column's
                            // formula text, so references are not adjusted for their new position.
                            destinationRange.Formula = sourceRange.Formula;
                        }
                        break;

                    case FormulaBehaviour.MoveFormulaRefrences:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteAllExceptBorders,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormulasAndNumberFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                 XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                 Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteAllUsingSourceTheme,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);
                        }
                        break;

                    // The all-except-borders paste brings formulas as well; the values paste that
                    // follows overwrites them with their results.
                    case FormulaBehaviour.OnlyValues:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteAllExceptBorders,
                                   XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                   Type.Missing, Type.Missing);

                            // At or above 10, values are pasted together with number formats;
                            // below it, only values are pasted.
                            if ((int)adxExcelUtils.Application.appVersion >= 10)
                            {
                                destinationRange.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats,
                                       XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                       Type.Missing, Type.Missing);
                            }
                            else
                            {
                                destinationRange.PasteSpecial(XlPasteType.xlPasteValues,
                                       XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                       Type.Missing, Type.Missing);
                            }

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                   XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                   Type.Missing, Type.Missing);
                        }
                        break;
                }
            }
            else
            {
                // Without formatting preservation, the only formatting pasted is number formats.
                switch (formulaBehaviour)
                {
                    case FormulaBehaviour.SaveFormulaRefrences:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormulasAndNumberFormats,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);

                            destinationRange.Formula = sourceRange.Formula;
                        }
                        break;

                    case FormulaBehaviour.MoveFormulaRefrences:
                        {
                            destinationRange.PasteSpecial(XlPasteType.xlPasteFormulasAndNumberFormats,
                                  XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                  Type.Missing, Type.Missing);

                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);
                        }
                        break;

                    case FormulaBehaviour.OnlyValues:
                        {
                            // Same version split as in the formatting branch above.
                            if ((int)adxExcelUtils.Application.appVersion >= 10)
                            {
                                destinationRange.PasteSpecial(XlPasteType.xlPasteValuesAndNumberFormats,
                                      XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                      Type.Missing, Type.Missing);
                            }
                            else
                            {
                                destinationRange.PasteSpecial(XlPasteType.xlPasteValues,
                                      XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                      Type.Missing, Type.Missing);
                            }
                            destinationRange.PasteSpecial(XlPasteType.xlPasteComments,
                                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                Type.Missing, Type.Missing);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Exchanges the contents of firstRange and secondRange through a buffer worksheet: first
        /// goes to the buffer, second goes to first, then the buffer goes to second. The buffer
        /// must be filled before firstRange is overwritten, or first's original contents would be
        /// lost. Returns without doing anything when DataObj does not hold SwopParams.
        /// </summary>
        internal void SwopExecute(ProgressValueArgs e)
        {
            SwopParams swopParams = e.DataObj as SwopParams;
            if (swopParams == null)
            {
                return;
            }
            int progressMaxValue = 0;
            // When formulas keep their references across two workbooks, the cell count is doubled,
            // and this changes CellsCount on the shared params object itself.
            if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSame_BOOK)
            {
                swopParams.CellsCount = swopParams.CellsCount * 2;
            }
            // The progress maximum adds one percent on top: 250 cells across workbooks become 500,
            // and 500 + 500/100 gives 505. The integer division runs before Convert.ToInt32, so
            // 150 cells add 1, not 1.5.
            if (swopParams.CellsCount > 0)
                progressMaxValue = swopParams.CellsCount + Convert.ToInt32(swopParams.CellsCount / 100);
            // With a CellsCount of zero or less, the progress values are left untouched and
            // progressMaxValue stays 0.
            if (swopParams.CellsCount > 0)
            {
                e.maxValue = progressMaxValue;
                e.position = 1;
            }
            Excel.Range wasSelected = null;
            Excel._Worksheet that = null;
            Excel._Worksheet buffer = null;
            Excel.Range bufTR = null;
            Excel.Workbook thatWb = null;
            Excel.Workbook newWb = null;
            Excel.Workbooks books = null;
            Excel.Sheets sheets = null;
            try
            {
                // Backups happen before anything is changed. In file backup mode a failed backup
                // of the first sheet aborts the swap. Because && binds tighter than ||, the second
                // sheet is backed up only when the first backup succeeded and the ranges are in
                // different workbooks, and its failure also aborts. Returning here still runs the
                // finally block.
                if (swopParams.BackupChecked)
                {
                    if (swopParams.BackupAction == AdxControls.AutoBackupActions.AutoBackupFile)
                    {
                        if (!AutoBackup.CreateBackup(e.ProgressFormWindow, ui.RibbonButtonCaption,
                                                     swopParams.sheetOfFirstRange, AddinImages.swap_all_16_64, stringsSwap.ProductNameShort) ||
                            !swopParams.rangesOnTheSame_BOOK &&
                            !AutoBackup.CreateBackup(e.ProgressFormWindow, ui.RibbonButtonCaption,
                                                     swopParams.sheetOfSecondRange, AddinImages.swap_all_16_64, stringsSwap.ProductNameShort))
                        {
                            return;
                        }
                    }
                    else if ((adxExcelUtils.BackupWorksheet(swopParams.sheetOfFirstRange, stringsSwap.ProductNameShort,
                                                           AddinImages.swap_all_16_64, AddinManager.Getinstance().bk)) &&
                            !swopParams.rangesOnTheSameSheet)
                    {
                        // In the other backup mode the second sheet is backed up only when the
                        // first sheet's backup reported success and the ranges sit on different
                        // sheets. Neither result stops the swap.
                        swpExcelUtils.BackupWorksheet(swopParams.sheetOfSecondRange, stringsSwap.ProductNameShort, AddinManager.Getinstance().bk);
                    }
                }
                // The current selection and its sheet are captured so they can be activated and
                // selected again after the swap has moved activation between sheets.
                wasSelected = adxExcelUtils.Application.Selection as Excel.Range;
                that = wasSelected.Parent as Excel._Worksheet;
                // Screen updating stays off for the whole swap and is turned back on in finally,
                // even after an exception.
                adxExcelUtils.Application.ScreenUpdating = false;
                thatWb = that.Parent as Excel.Workbook;
                // A workbook with a protected structure or opened read-only gets the buffer sheet
                // in a newly added workbook instead, because a sheet cannot be added to a workbook
                // whose structure is protected. That extra workbook is closed without saving in
                // finally.
                if (((Excel._Workbook)thatWb).ProtectStructure || ((Excel._Workbook)thatWb).ReadOnly)
                {
                    books = adxExcelUtils.Application.Workbooks;
                    newWb = books.Add(Type.Missing);
                    sheets = ((Excel._Workbook)newWb).Worksheets;
                    buffer = sheets.Add(Type.Missing, Type.Missing, Type.Missing, XlSheetType.xlWorksheet) as Excel.Worksheet;
                }
                else
                {
                    buffer = swpExcelUtils.NewSheet(false);
                }
                swopParams.firstRange.Copy(Type.Missing);
                // The buffer range takes the same local A1 address as firstRange, so a first range
                // at $B$2:$D$5 fills $B$2:$D$5 on the buffer and the two shapes match for the
                // pastes.
                bufTR = buffer.get_Range(swopParams.firstRange.get_AddressLocal(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1),
                                         Type.Missing);
                // With SaveFormulaRefrences and ranges on different sheets, AddSheetToRange runs
                // on firstRange before the paste. paste's final Formula assignment therefore reads
                // firstRange after that call has run.
                if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSameSheet)
                {
                    swpExcelUtils.AddSheetToRange(e, swopParams.firstRange, swopParams.sheetOfFirstRange.Name, String.Empty);
                }
                // Always pastes into the buffer with formatting, so the first range's formats are
                // there for the later paste from the buffer into secondRange when
                // PreserveFormatting is set.
                paste(bufTR,
                      swopParams.firstRange,
                      true, swopParams.Behaviour);
                // The second range goes onto the clipboard, and the first range's sheet is
                // activated before pasting into it.
                swopParams.secondRange.Copy(Type.Missing);
                swopParams.sheetOfFirstRange.Activate();
                if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSameSheet)
                {
                    swpExcelUtils.AddSheetToRange(e, swopParams.secondRange, swopParams.sheetOfSecondRange.Name, String.Empty);
                }
                paste(swopParams.firstRange,
                      swopParams.secondRange,
                      swopParams.PreserveFormatting, swopParams.Behaviour);
                // Across workbooks, firstRange goes through AddSheetToRange again, this time with
                // the second range's sheet and workbook names, after it has received the second
                // range's contents.
                if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSame_BOOK)
                {
                    swpExcelUtils.AddSheetToRange(e, swopParams.firstRange, swopParams.sheetOfSecondRange.Name, swopParams.bookOfSecondRange.Name);
                }
                // The buffer is copied only after firstRange has been overwritten, and is pasted
                // into secondRange on its activated sheet.
                bufTR.Copy(Type.Missing);
                swopParams.sheetOfSecondRange.Activate();
                paste(swopParams.secondRange, bufTR, swopParams.PreserveFormatting, swopParams.Behaviour);
                // Mirror of the call above: secondRange gets the first range's sheet and workbook
                // names.
                if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSame_BOOK)
                {
                    swpExcelUtils.AddSheetToRange(e, swopParams.secondRange, swopParams.sheetOfFirstRange.Name, swopParams.bookOfFirstRange.Name);
                }
                // Moves the progress bar to its maximum, since the pastes themselves report no
                // progress.
                e.UpdatePosition(progressMaxValue);
                // Returns the user to the sheet and selection captured before the swap.
                if (that != null)
                {
                    that.Activate();
                    if (wasSelected != null)
                    {
                        wasSelected.Select();
                    }
                }
            }
            finally
            {
                // Cleanup runs on every exit, including the early return after a failed backup,
                // when most of these variables are still null.
                if (bufTR != null)
                {
                    Marshal.ReleaseComObject(bufTR);
                }
                if (buffer != null)
                {
                    // DisplayAlerts is off while the buffer sheet is deleted, so Excel does not
                    // ask for confirmation, and it is turned back on right afterwards.
                    ObroVik.AddIns.XL.adxExcelUtils.Application.DisplayAlerts = false;
                    buffer.Delete();
                    Marshal.ReleaseComObject(buffer);
                    ObroVik.AddIns.XL.adxExcelUtils.Application.DisplayAlerts = true;
                }
                if (books != null)
                {
                    Marshal.ReleaseComObject(books);
                }
                books = null;
                if (sheets != null)
                {
                    Marshal.ReleaseComObject(sheets);
                }
                sheets = null;
                if (thatWb != null)
                {
                    Marshal.ReleaseComObject(thatWb);
                }
                thatWb = null;
                // The extra workbook exists only in the protected or read-only case; closing it
                // with SaveChanges false keeps nothing from the buffer.
                if (newWb != null)
                {
                    newWb.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(newWb);
                    newWb = null;
                }
                if (wasSelected != null)
                {
                    Marshal.ReleaseComObject(wasSelected);
                }
                ObroVik.AddIns.XL.adxExcelUtils.Application.ScreenUpdating = true;
                // When a backup was requested, an undo entry labelled for the swap is registered
                // with the Excel application.
                if (swopParams.BackupChecked)
                {
                    XlamAddinUtils.RegisterUndoOperation(ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp,
                                                        "Undo Swap", "Swap");
                }
            }
        }

        /// <summary>
        /// One-way counterpart of SwopExecute: after the same progress set-up, backups and buffer
        /// sheet creation, it pastes secondRange into firstRange, and nothing is pasted into
        /// secondRange. It shares SwopExecute's early return for data that is not SwopParams and
        /// its finally-block cleanup, including the undo entry labelled as a swap.
        /// </summary>
        internal void CopyExecute(ProgressValueArgs e)
        {
            SwopParams swopParams = e.DataObj as SwopParams;
            if (swopParams == null)
            {
                return;
            }
            int progressMaxValue = 0;
            // Same doubling and one-percent rule as SwopExecute: 400 cells across workbooks give a
            // maximum of 800 + 8 = 808.
            if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSame_BOOK)
            {
                swopParams.CellsCount = swopParams.CellsCount * 2;
            }
            if (swopParams.CellsCount > 0)
                progressMaxValue = swopParams.CellsCount + Convert.ToInt32(swopParams.CellsCount / 100);
            if (swopParams.CellsCount > 0)
            {
                e.maxValue = progressMaxValue;
                e.position = 1;
            }
            Excel.Range wasSelected = null;
            Excel._Worksheet that = null;
            Excel._Worksheet buffer = null;
            Excel.Workbook thatWb = null;
            Excel.Workbook newWb = null;
            Excel.Workbooks books = null;
            Excel.Sheets sheets = null;
            try
            {
                // Backups follow the same rules as in SwopExecute; a failed file backup returns
                // before any cell changes.
                if (swopParams.BackupChecked)
                {
                    if (swopParams.BackupAction == AdxControls.AutoBackupActions.AutoBackupFile)
                    {
                        if (!AutoBackup.CreateBackup(e.ProgressFormWindow, ui.RibbonButtonCaption,
                                                     swopParams.sheetOfFirstRange, AddinImages.swap_all_16_64, stringsSwap.ProductNameShort) ||
                            !swopParams.rangesOnTheSame_BOOK &&
                            !AutoBackup.CreateBackup(e.ProgressFormWindow, ui.RibbonButtonCaption,
                                                     swopParams.sheetOfSecondRange, AddinImages.swap_all_16_64, stringsSwap.ProductNameShort))
                        {
                            return;
                        }
                    }
                    else if ((adxExcelUtils.BackupWorksheet(swopParams.sheetOfFirstRange, stringsSwap.ProductNameShort,
                                                           AddinImages.swap_all_16_64, AddinManager.Getinstance().bk)) &&
                            !swopParams.rangesOnTheSameSheet)
                    {
                        swpExcelUtils.BackupWorksheet(swopParams.sheetOfSecondRange, stringsSwap.ProductNameShort, AddinManager.Getinstance().bk);
                    }
                }
                // The selection and its sheet are captured so they can be restored at the end, as
                // in SwopExecute.
                wasSelected = ObroVik.AddIns.XL.adxExcelUtils.Application.Selection as Excel.Range;
                that = wasSelected.Parent as Excel._Worksheet;
                ObroVik.AddIns.XL.adxExcelUtils.Application.ScreenUpdating = false;
                thatWb = that.Parent as Excel.Workbook;
                // Buffer placement follows SwopExecute: a protected or read-only workbook gets the
                // buffer in a new workbook.
                if (((Excel._Workbook)thatWb).ProtectStructure || ((Excel._Workbook)thatWb).ReadOnly)
                {
                    books = ObroVik.AddIns.XL.adxExcelUtils.Application.Workbooks;
                    newWb = books.Add(Type.Missing);
                    sheets = ((Excel._Workbook)newWb).Worksheets;
                    buffer = sheets.Add(Type.Missing, Type.Missing, Type.Missing, XlSheetType.xlWorksheet) as Excel.Worksheet;
                }
                else
                {
                    buffer = swpExcelUtils.NewSheet(false);
                }
                // The clipboard holds firstRange only until the Copy of secondRange below replaces
                // it.
                swopParams.firstRange.Copy(Type.Missing);
                if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSameSheet)
                {
                    swpExcelUtils.AddSheetToRange(e, swopParams.firstRange, swopParams.sheetOfFirstRange.Name, String.Empty);
                }
                // This later copy is what paste puts into firstRange.
                swopParams.secondRange.Copy(Type.Missing);
                swopParams.sheetOfFirstRange.Activate();
                if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSameSheet)
                {
                    swpExcelUtils.AddSheetToRange(e, swopParams.secondRange, swopParams.sheetOfSecondRange.Name, String.Empty);
                }
                // In the SaveFormulaRefrences branch, paste reads secondRange.Formula directly, so
                // it sees any change made by the AddSheetToRange call just before.
                paste(swopParams.firstRange,
                      swopParams.secondRange,
                      swopParams.PreserveFormatting, swopParams.Behaviour);
                if (swopParams.Behaviour == FormulaBehaviour.SaveFormulaRefrences && !swopParams.rangesOnTheSame_BOOK)
                {
                    swpExcelUtils.AddSheetToRange(e, swopParams.firstRange, swopParams.sheetOfSecondRange.Name, swopParams.bookOfSecondRange.Name);
                }
                // Sets progress to its maximum once the single paste is done.
                e.UpdatePosition(progressMaxValue);
                if (that != null)
                {
                    that.Activate();
                    if (wasSelected != null)
                    {
                        wasSelected.Select();
                    }
                }
            }
            finally
            {
                // Same cleanup as SwopExecute, without bufTR, since no buffer range is taken here.
                if (buffer != null)
                {
                    ObroVik.AddIns.XL.adxExcelUtils.Application.DisplayAlerts = false;
                    buffer.Delete();
                    Marshal.ReleaseComObject(buffer);
                    ObroVik.AddIns.XL.adxExcelUtils.Application.DisplayAlerts = true;
                }
                if (books != null)
                {
                    Marshal.ReleaseComObject(books);
                }
                books = null;
                if (sheets != null)
                {
                    Marshal.ReleaseComObject(sheets);
                }
                sheets = null;
                if (thatWb != null)
                {
                    Marshal.ReleaseComObject(thatWb);
                }
                thatWb = null;
                if (newWb != null)
                {
                    newWb.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(newWb);
                    newWb = null;
                }
                if (wasSelected != null)
                {
                    Marshal.ReleaseComObject(wasSelected);
                }
                // Screen updating is restored on every exit path.
                ObroVik.AddIns.XL.adxExcelUtils.Application.ScreenUpdating = true;
                if (swopParams.BackupChecked)
                {
                    XlamAddinUtils.RegisterUndoOperation(ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp,
                                                        "Undo Swap", "Swap");
                }
            }
        }

        /// <summary>
        /// Reverses the order of rows (Vertical) or columns (Horizontal) in flipParams.range in
        /// place. The range is copied into a buffer sheet at the same address, then revertRows or
        /// revertColumns copies the buffer rows or columns back into the range from last to first.
        /// For a vertical flip of A1:A3 holding x, y, z, the buffer receives x, y, z and the range
        /// ends as z, y, x.
        /// </summary>
        internal void FlipExecute(ProgressValueArgs e)
        {
            FlipParams flipParams = e.DataObj as FlipParams;
            // The progress maximum comes from ProgressCount on the params; revertRows and
            // revertColumns then add one per row or column, starting from position 1.
            int progressMaxValue = flipParams.ProgressCount;
            e.maxValue = progressMaxValue;
            e.position = 1;
            Excel.Range wasSelected = null;
            Excel._Worksheet that = null;
            Excel._Worksheet buffer = null;
            Excel._Worksheet bufferRangeSheet = null;
            Excel.Range bufTR = null;
            Excel.Workbook thatWb = null;
            Excel.Workbook newWb = null;
            Excel.Workbooks books = null;
            Excel.Sheets sheets = null;

            try
            {
                // For a file backup the caption depends on the flip direction. A failed backup in
                // either mode returns before the range is touched, and the finally block still
                // runs.
                if (flipParams.BackupChecked)
                {
                    if (flipParams.BackupAction == AdxControls.AutoBackupActions.AutoBackupFile)
                    {
                        string backupMessage = string.Empty;

                        if (flipParams.flipFormType == FlipFormType.Vertical)
                        {
                            backupMessage = ui.VerticalFormCaption;
                        }
                        else
                        {
                            backupMessage = ui.HorizontalFormCaption;
                        }
                        if (!AutoBackup.CreateBackup(e.ProgressFormWindow, backupMessage,
                                                     flipParams.sheetOfRange, AddinImages.flip_all_16_64,
                                                     stringsFlip.ProductNameShort))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!swpExcelUtils.BackupWorksheet(flipParams.sheetOfRange, stringsFlip.ProductNameShort, null))
                        {
                            return;
                        }
                    }
                }
                // The selection and its sheet are captured so they can be restored after the flip.
                wasSelected = adxExcelUtils.Application.Selection as Excel.Range;
                that = wasSelected.Parent as Excel._Worksheet;
                thatWb = that.Parent as Excel.Workbook;
                // Same buffer placement as the swap: a protected or read-only workbook gets the
                // buffer in a new workbook that is closed without saving in finally.
                if (((Excel._Workbook)thatWb).ProtectStructure || ((Excel._Workbook)thatWb).ReadOnly)
                {
                    books = adxExcelUtils.Application.Workbooks;
                    newWb = books.Add(Type.Missing);
                    sheets = ((Excel._Workbook)newWb).Worksheets;
                    buffer = sheets.Add(Type.Missing, Type.Missing, Type.Missing, XlSheetType.xlWorksheet) as Excel.Worksheet;
                }
                else
                {
                    buffer = swpExcelUtils.NewSheet(false);
                }
                // All merged cells in the range are unmerged before copying, and the code does not
                // merge them again afterwards.
                flipParams.range.MergeCells = false;
                // The range's own sheet is the destination of the write-back, and the buffer sheet
                // is its source.
                bufferRangeSheet = flipParams.range.Parent as Excel._Worksheet;
                flipParams.range.Copy(Type.Missing);
                bufTR = buffer.get_Range(flipParams.range.get_AddressLocal(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1),
                                         Type.Missing);
                // Unlike SwopExecute, the buffer is filled using the user's PreserveFormatting
                // choice, so it holds formats only when they will be written back.
                paste(bufTR,
                      flipParams.range,
                      flipParams.PreserveFormatting, flipParams.Behaviour);
                // Only one of the two branches can match a given flipFormType. For any other value
                // the range ends unmerged and otherwise unchanged, and the buffer is discarded in
                // finally.
                if (flipParams.flipFormType == FlipFormType.Vertical)
                {
                    revertRows(e, bufferRangeSheet, flipParams.range, buffer, bufTR, flipParams.PreserveFormatting, flipParams.Behaviour);
                }
                if (flipParams.flipFormType == FlipFormType.Horizontal)
                {
                    revertColumns(e, bufferRangeSheet, flipParams.range, buffer, bufTR, flipParams.PreserveFormatting, flipParams.Behaviour);
                }

                // Moves progress to its maximum in case the reverse loop was cancelled or counted
                // fewer steps.
                e.UpdatePosition(progressMaxValue);
                if (that != null)
                {
                    that.Activate();
                    if (wasSelected != null)
                    {
                        wasSelected.Select();
                    }
                }
            }
            finally
            {
                // Beyond what SwopExecute releases, this cleanup also releases the captured active
                // sheet and the range's sheet.
                if (bufTR != null)
                {
                    Marshal.ReleaseComObject(bufTR);
                }
                if (buffer != null)
                {
                    ObroVik.AddIns.XL.adxExcelUtils.Application.DisplayAlerts = false;
                    buffer.Delete();
                    Marshal.ReleaseComObject(buffer);
                    ObroVik.AddIns.XL.adxExcelUtils.Application.DisplayAlerts = true;

                }
                if (books != null)
                {
                    Marshal.ReleaseComObject(books);
                }
                books = null;
                if (sheets != null)
                {
                    Marshal.ReleaseComObject(sheets);
                }
                sheets = null;
                if (thatWb != null)
                {
                    Marshal.ReleaseComObject(thatWb);
                }
                thatWb = null;
                if (that != null)
                {
                    Marshal.ReleaseComObject(that);
                }
                that = null;
                if (newWb != null)
                {
                    // Closing with SaveChanges false drops the extra workbook that held the buffer
                    // in the protected or read-only case.
                    newWb.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(newWb);
                    newWb = null;
                }
                if (wasSelected != null)
                {
                    Marshal.ReleaseComObject(wasSelected);
                }
                if (bufferRangeSheet != null)
                {
                    Marshal.ReleaseComObject(bufferRangeSheet);
                }
            }
        }
    }
}
