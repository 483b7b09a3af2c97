/*
 * Two helpers wrap a worksheet operation. BackupContext copies a sheet through
 * adxExcelUtils.BackupWorksheet, keeps the copy and notes whether a new workbook was made for it.
 * RemoveBackup later deletes that copy, or closes the new workbook unsaved when one was created.
 * RestoreContext records the selected range's address and sheet when it is built, and
 * RestoreSelection selects that range again. Both hold COM references that their Dispose methods
 * release.
 */
using ObroVik.AddIns.XL;

using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Runtime.InteropServices;
using General = ObroVik.AddIns.XLFindDuplicates.Localization.strings;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLFindDuplicates
{
    internal class BackupContext
    {
        /// <summary>
        /// True when the backup went into a workbook created for it; that decides whether removal
        /// closes the workbook or deletes the sheet.
        /// </summary>
        private bool newBookCreated;
        private Excel._Worksheet backupSheet;

        public bool CreateBackup(Excel._Worksheet workSheet)
        {
            // The callback records the copy and the new-workbook flag; its false return goes back
            // to BackupWorksheet.
            return adxExcelUtils.BackupWorksheet(workSheet, true, (newSheet, newBookCreated) =>
            {
                this.newBookCreated = newBookCreated;
                backupSheet = newSheet as Excel._Worksheet;
                return false;
            });
        }
        public void RemoveBackup()
        {
            if (backupSheet != null)
            {
                var xlApp = backupSheet.Application;
                // Alerts are turned off so deleting or closing does not prompt, and set back to
                // true in finally even when removal throws.
                xlApp.DisplayAlerts = false;
                try
                {
                    if (backupSheet != null)
                    {
                        if (newBookCreated)
                        {
                            // The sheet reference is released and cleared before the workbook
                            // closes without saving, so the release after this block is skipped.
                            Excel._Workbook bk = backupSheet.Parent as Excel._Workbook;
                            if(bk != null)
                            {
                                Marshal.ReleaseComObject(backupSheet);
                                backupSheet = null;
                                bk.Close(false);
                                Marshal.ReleaseComObject(bk);
                            }
                        }
                        else
                        {
                            // The copy sits in an existing workbook, so only the sheet is deleted.
                            backupSheet.Delete();
                        }
                        if (backupSheet != null)
                            Marshal.ReleaseComObject(backupSheet);
                    }
                }
                finally
                {
                    xlApp.DisplayAlerts = true;
                }
            }
        }
        /// <summary>
        /// Releases the backup sheet reference when one is still held, then clears it.
        /// </summary>
        public void Dispose()
        {
            if (backupSheet != null)
            {
                Marshal.ReleaseComObject(backupSheet);
            }
            backupSheet = null;
        }
    }
    internal class RestoreContext
    {
        private string restoreAddress;
        private Excel._Worksheet dataSheet;

        public RestoreContext(Excel._Application xlApp)
        {
            // When the selection is not a Range, or there is no application, nothing is recorded
            // and RestoreSelection does nothing.
            Excel.Range active = xlApp != null ? xlApp.Selection as Excel.Range : null;
            if (active != null)
            {
                // The address is stored in A1 style whatever style the application uses.
                restoreAddress = active.get_Address(ReferenceStyle: Excel.XlReferenceStyle.xlA1);
                dataSheet = active.Worksheet;
                Marshal.ReleaseComObject(active);
            }
        }
        public void Dispose()
        {
            if (dataSheet != null)
            {
                Marshal.ReleaseComObject(dataSheet);
                dataSheet = null;
            }
        }
        public void RestoreSelection()
        {
            if (!string.IsNullOrEmpty(restoreAddress) && dataSheet != null)
            {
                try
                {
                    Excel.Range sel = null;
                    // get_Range must get the address in the application's reference style. Under
                    // R1C1 the stored A1 address is converted first, so "$B$2" becomes "R2C2".
                    if (dataSheet.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                        sel = dataSheet.get_Range(restoreAddress);
                    else
                        sel =  dataSheet.get_Range(adxExcelUtils.Application.ConvertFormulaLocal(restoreAddress, Excel.XlReferenceStyle.xlA1, Excel.XlReferenceStyle.xlR1C1));
                    if (sel != null)
                    {
                        adxRangeUtils.SelectRange(sel);
                        Marshal.ReleaseComObject(sel);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not rethrown, so a lost selection does not stop the
                    // caller.
                    AddinManager.Logger.AddException("RestoreSelection", ex);
                }
            }
        }
    }
}
