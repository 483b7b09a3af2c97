/*
 * Converts the cell references in formulas of the current Excel selection to absolute or relative
 * form when one of two ribbon buttons is clicked. OnRibbonButtonClick checks launch conditions and
 * calls DoTransform. DoTransform may make a backup, validates the selection, clips it to the
 * sheet's used range, and hands the resulting areas and chosen method to TransformAreas through
 * the progress dialog. TransformAreas rewrites each formula cell in the application's current
 * reference style and records skipped cells in two counter fields. DoTransform reads those
 * counters afterwards to choose a warning.
 */
using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System.Drawing;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;

using ObroVik.AddIns.Templates;
using global::AddIns.Templates.Statistic;

namespace ObroVik.AddIns.xlQuickTools
{
    public class AbsoluteToRelativeModule : IxneNexModule
    {
        #region private members block

        /// <summary>
        /// Picks the reference type (ToAbsolute maps to xlAbsolute, anything else to xlRelative),
        /// the backup operation name and the message icon.
        /// </summary>
        private enum TransformMethod
        {
            ToAbsolute,
            ToRelative
        }

        /// <summary>
        /// Written by TransformAreas and read by DoTransform after the progress dialog returns.
        /// Both are reset to zero at the start of each pass that receives a non-null Areas object.
        /// </summary>
        private int lockedCellsCount;
        /// <summary>
        /// Counts only cells where ConvertFormula returned one specific integer error code. Other
        /// integer results are skipped without being counted.
        /// </summary>
        private int notProcessedCellsCount;

        #endregion

        #region properties

        /// <summary>
        /// These properties forward to the shared ModuleInstance, and OnRibbonButtonClick compares
        /// the sender against the buttons by reference.
        /// </summary>
        private string productNameQuickTools
        {
            get { return IxneNexModule.ModuleInstance.productNameQuickTools; }
        }

        public ObroVik.MSO.ADXRibbonButton rbAllToAbsolute
        {
            get { return IxneNexModule.ModuleInstance.rbAllToAbsolute; }
        }

        public ObroVik.MSO.ADXRibbonButton rbAllToRelative
        {
            get { return IxneNexModule.ModuleInstance.rbAllToRelative; }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns true without backing up when auto backup is disabled. A false result can
        /// therefore only come from AutoBackup.CreateBackup, and DoTransform then aborts before
        /// touching any cell.
        /// </summary>
        private bool CreateBackup(TransformMethod method)
        {
            if (!AddinManager.IsAutoBackupEnabled)
                return true;

            string operName = string.Empty;
            if (method == TransformMethod.ToAbsolute)
                operName = ObroVik.AddIns.xlQuickTools.Localization.ui.ConvertFormulaToAbsoluteBackupOperation;
            else
                operName = ObroVik.AddIns.xlQuickTools.Localization.ui.ConvertFormulaToRelativeBackupOperation;

            bool result = AutoBackup.CreateBackup(null, operName, AddinImages.to_value_all_16_64, productNameQuickTools);
            // Cleared right after the attempt whether it succeeded or not, so the operation label
            // does not stay attached once this call returns.
            AutoBackup.ClearBackupOwnerOperation();
            return result;
        }
        #endregion

        public override void OnRibbonButtonClick(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
        {
            // The launch check applies only to the two transform buttons. A failed check returns
            // before base.OnRibbonButtonClick is reached.
            if (sender == rbAllToAbsolute || sender == rbAllToRelative)
            {
                if (LaunchConditions.Check(IxneNexModule.ModuleInstance.getIcon(sender), productNameQuickTools, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.ConversionToolOnly }) == LaunchConditions.CheckResult.Fail)
                    return;
            }

            if (sender == rbAllToAbsolute)
            {
                DoTransform(TransformMethod.ToAbsolute);
            }
            else
                if (sender == rbAllToRelative)
                {
                    DoTransform(TransformMethod.ToRelative);
                }
            // Other buttons go straight here. The transform buttons reach it only after
            // DoTransform has finished.
            base.OnRibbonButtonClick(sender, control, pressed);
        }

        public override void OnSelectionHasFormulasChanged(bool value)
        {
        }

        /// <summary>
        /// The requested state is overridden to false when the module is not activated or
        /// EnableButtonsManager.Enable is false, so true takes effect only when both allow it.
        /// </summary>
        public void SetRibbonButtonsEnabled(bool enabled)
        {
            if (!IsActivated)
                enabled = false;

            if (!EnableButtonsManager.Enable)
                enabled = false;

            // Writing only on a change avoids setting the ribbon property again when it already
            // matches.
            if (rbAllToAbsolute.Enabled != enabled)
                rbAllToAbsolute.Enabled = enabled;
            if (rbAllToRelative.Enabled != enabled)
                rbAllToRelative.Enabled = enabled;
        }

        /// <summary>
        /// Returns converted formula. If cannot convert, returns string.Empty or integer error code.
        /// </summary>
        private object getConvertedFormula(object baseFormula, Excel.XlReferenceType referenceType, Excel.Range relativeTo)
        {
            // The current reference style is passed as both source and target, so only the
            // reference type changes, never A1 versus R1C1. relativeTo is the cell itself, so
            // relative references are computed from that cell's position. For example, =$B$2
            // converted to xlRelative becomes =B2, and =B2 converted to xlAbsolute becomes =$B$2.
            object res = null;

            // A1 or R1C1
            res = ExcelApp.ConvertFormula(baseFormula, adxExcelUtils.Application.ReferenceStyle, adxExcelUtils.Application.ReferenceStyle, referenceType, (relativeTo != null) ? (object)relativeTo : Type.Missing);

            // A null result becomes string.Empty. An integer error result passes through unchanged
            // so the caller can test for it.
            if (res != null)
                return res;
            return string.Empty;
        }

        private void TransformAreas(ProgressValueArgs e)
        {
            #region Trace

            AddinManager.Logger.AddMessage(" #### AbsoluteToRelativeModule.TransformAreas");

            #endregion

            // DataObj is the object[] { Areas, TransformMethod } built in DoTransform. The index
            // order here must match that array.
            if (e == null || e.DataObj == null)
                return;

            object[] dataVals = e.DataObj as object[];
            Excel.Areas areas = dataVals[0] as Excel.Areas;
            TransformMethod method = (TransformMethod)dataVals[1];
            Excel.XlReferenceType referenceType = (method == TransformMethod.ToAbsolute) ? Excel.XlReferenceType.xlAbsolute : Excel.XlReferenceType.xlRelative;

            if (areas == null) return;

            lockedCellsCount = 0;
            notProcessedCellsCount = 0;
            Excel.Worksheet theSheet = null;
            try
            {
                // Protection is read once from the active sheet. If the active sheet is not a
                // worksheet, protectedSheet stays false and no cell is skipped as locked.
                bool protectedSheet = false;
                theSheet = ExcelApp.ActiveSheet as Excel.Worksheet;
                if (theSheet != null)
                    protectedSheet = theSheet.ProtectContents;

                // COM collections are 1-based, so the loops run from 1 through Count inclusive.
                int areasCount = areas.Count;
                for (int i = 1; i <= areasCount; i++)
                {
                    Excel.Range area = null;
                    Excel.Range cells = null;
                    try
                    {
                        area = areas[i];
                        // Areas without any formula cells are skipped without visiting their
                        // cells.
                        if (area != null && adxRangeUtils.HasFormulaCells(area))
                        {
                            cells = area.Cells;
                            if (cells != null)
                            {
                                int rowsCount = adxRangeUtils.RowsCount(cells);
                                int colsCount = adxRangeUtils.ColumnsCount(cells);
                                for (int rowItem = 1; rowItem <= rowsCount; rowItem++)
                                {
                                    for (int colItem = 1; colItem <= colsCount; colItem++)
                                    {
                                        Excel.Range cell = null;
                                        try
                                        {
                                            cell = cells[rowItem, colItem] as Excel.Range;
                                            if (cell != null)
                                            {
                                                // A locked cell on a protected sheet cannot be
                                                // written, so it is counted and skipped. Unlocked
                                                // cells on a protected sheet are still converted.
                                                if (protectedSheet && (bool)cell.Locked)
                                                {
                                                    lockedCellsCount += 1;
                                                    continue;
                                                }

                                                //convert formula
                                                object curFormula = string.Empty;

                                                // The formula is read through InvokeMember with the
                                                // en-US culture, so its text uses English function
                                                // names and separators whatever the user's locale.
                                                // The property matches the current reference style,
                                                // which is the style getConvertedFormula passes to
                                                // ConvertFormula.
                                                if (adxExcelUtils.Application.excelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                                                    curFormula = cell.GetType().InvokeMember("Formula", System.Reflection.BindingFlags.GetProperty, null, cell, null, adxExcelUtils.EnUsCulture);
                                                else
                                                    curFormula = cell.GetType().InvokeMember("FormulaR1C1", System.Reflection.BindingFlags.GetProperty, null, cell, null, adxExcelUtils.EnUsCulture);


                                                // Constants and other values not starting with "="
                                                // are left untouched.
                                                if (curFormula != null && (curFormula.ToString()).StartsWith("="))
                                                {
                                                    object newFormula = getConvertedFormula(curFormula, referenceType, cell);
                                                    // An integer means ConvertFormula failed. The cell
                                                    // keeps its formula, and only the one checked code
                                                    // adds to notProcessedCellsCount.
                                                    if (newFormula is int)
                                                    {
                                                        //an error occurred
                                                        if ((int)newFormula == -2146826273)
                                                            notProcessedCellsCount += 1;
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        //ok
                                                        if (adxExcelUtils.Application.excelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                                                            cell.GetType().InvokeMember("Formula", System.Reflection.BindingFlags.SetProperty, null, cell, new object[] { newFormula }, adxExcelUtils.EnUsCulture);
                                                        else
                                                            cell.GetType().InvokeMember("FormulaR1C1", System.Reflection.BindingFlags.SetProperty, null, cell, new object[] { newFormula }, adxExcelUtils.EnUsCulture);
                                                    }
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            // Each cell is released on every iteration so COM
                                            // references do not pile up across large ranges.
                                            if (cell != null)
                                            {
                                                Marshal.ReleaseComObject(cell);
                                            }
                                            cell = null;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        #region Trace

                        // An exception in one area is logged, and the loop continues with the next
                        // area.
                        AddinManager.Logger.AddException(" #### AbsoluteToRelativeModule.TransformAreas", ee);

                        #endregion
                    }
                    finally
                    {
                        if (area != null)
                        {
                            Marshal.ReleaseComObject(area);
                        }
                        area = null;
                    }
                    // Cancellation is checked only between areas, so an area that has started is
                    // always finished.
                    if (e != null && e.Cancel) return;
                }
            }
            catch (Exception ex)
            {
                #region Trace

                AddinManager.Logger.AddException(" #### AbsoluteToRelativeModule.TransformAreas", ex);

                #endregion
            }
            finally
            {
                if (theSheet != null)
                {
                    Marshal.ReleaseComObject(theSheet);
                }
                theSheet = null;
            }
        }

        /// <summary>
        /// The order is: backup, selection checks, screen updating off, clip the selection to the
        /// used range, run TransformAreas, warn, and restore state in finally.
        /// </summary>
        private void DoTransform(TransformMethod method)
        {
            #region Trace

            AddinManager.Logger.AddMessage(" #### AbsoluteToRelativeModule.DoTransform");

            #endregion

            // The backup is taken before any checks or changes, so a failed backup leaves the
            // workbook untouched.
            if (!CreateBackup(method))
                return;

            // CheckSelection is called before SelectionIsNotRange and SelectionHasFormulas are
            // read below.
            ModuleInstance.CheckSelection();

            Icon icon = (method == TransformMethod.ToAbsolute) ? AddinImages.to_absolute_all_16_64 : AddinImages.to_relative_all_16_64;
            if (ModuleInstance.SelectionIsNotRange)
            {
                Messages.ShowWarning(icon, ObroVik.AddIns.Templates.Localization.messages.WarningSelectionIsNotRange, productNameQuickTools);
                return;
            }

            if (!SelectionHasFormulas)
            {
                Messages.ShowInformation(icon, ObroVik.AddIns.xlQuickTools.Localization.messages.msgNoFormulas, productNameQuickTools, "");
                return;
            }

            object selection = null;
            bool screenUpdating = true;

            Excel.Worksheet sheet = null;
            Excel.Range usedRange = null;
            Excel.Range selectedCells = null;
            Excel.Areas cellAreas = null;

            try
            {
                // The previous setting is saved so the finally block can restore it rather than
                // forcing it back to true.
                screenUpdating = ExcelApp.ScreenUpdating;
                ExcelApp.ScreenUpdating = false;
                selection = ExcelApp.Selection;
                if (selection != null && selection is Excel.Range)
                {
                    //limit the range we work with to used range
                    sheet = (selection as Excel.Range).Worksheet;
                    usedRange = adxWorksheetUtils.UsedRange(sheet);
                    // Intersecting with the used range limits the work. For example, selecting all
                    // of column A on a sheet used up to D100 yields A1:A100. With no overlap,
                    // selectedCells is null and nothing is converted.
                    selectedCells = ExcelApp.Intersect(selection as Excel.Range, usedRange);

                    if (selectedCells != null)
                    {
                        cellAreas = selectedCells.Areas;
                        int areasCount = cellAreas.Count;
                        object[] data = new object[] { cellAreas, method };

                        CrashControl.MarkAddin(Addin.AbsoluteReferences);
                        // The second argument is true only when there are more than 20 areas. The
                        // crash marker is set only around this run.
                        ProgressForm.DialogExecuteThread(TransformAreas, areasCount > 20, data, productNameQuickTools);
                        CrashControl.ClearAddinMarker(Addin.AbsoluteReferences);

                        // The locked-cells warning takes precedence, and the not-processed warning
                        // appears only when no locked cells were found. A count of 1 formats as ""
                        // and "was", while 3 formats as "s" and "were".
                        if (lockedCellsCount > 0)
                        {
                            Messages.ShowWarning(icon, string.Format(ObroVik.AddIns.xlQuickTools.Localization.messages.TextLockedCells, lockedCellsCount, lockedCellsCount > 1 ? "s" : "", lockedCellsCount > 1 ? "were" : "was"), ObroVik.AddIns.xlQuickTools.Localization.strings.ProductName);
                        }
                        else if (notProcessedCellsCount > 0)
                        {
                            Messages.ShowWarning(icon, string.Format(ObroVik.AddIns.xlQuickTools.Localization.messages.TextNotProcessed, notProcessedCellsCount, notProcessedCellsCount > 1 ? "s" : "", notProcessedCellsCount > 1 ? "were" : "was"), ObroVik.AddIns.xlQuickTools.Localization.strings.ProductName);
                        }

                        (selection as Excel.Range).Select();
                    }
                }
            }
            catch (Exception ex)
            {
                #region Trace

                AddinManager.Logger.AddException(" #### AbsoluteToRelativeModule.DoTransform", ex);

                #endregion
            }
            finally
            {
                // These references are released in finally so they are freed even when the
                // conversion throws.
                if (sheet != null)
                {
                    Marshal.ReleaseComObject(sheet);
                }
                sheet = null;
                if (usedRange != null)
                {
                    Marshal.ReleaseComObject(usedRange);
                }
                usedRange = null;
                if (selectedCells != null)
                {
                    Marshal.ReleaseComObject(selectedCells);
                }
                selectedCells = null;
                if (cellAreas != null)
                {
                    Marshal.ReleaseComObject(cellAreas);
                }
                cellAreas = null;
                if (selection != null)
                {
                    Marshal.ReleaseComObject(selection);
                }
                selection = null;
                // Screen updating is restored even after an exception.
                ExcelApp.ScreenUpdating = screenUpdating;
            }

            // Reached after the try block, so usage is recorded even when the selection was not a
            // range or had no overlap, but not after the early returns above.
            Statistic.Increase(Addin.AbsoluteReferences, IncreaseType.XlToolUse);
        }
    }
}
