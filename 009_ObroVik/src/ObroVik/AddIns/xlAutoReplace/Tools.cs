/*
 * Helper routines for the auto-replace add-in that work on the host Excel application. They test
 * whether a range is still usable, build unique names capped at 31 characters, pick prompt texts
 * by tag, check whether the ranges of two range-selection controllers overlap, back up a worksheet
 * before changes, and collect column names. The methods that fetch Excel ranges or sheets release
 * those COM objects in finally blocks, so no reference to the host outlives the call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using ObroVik.XL;
using ObroVik.AddIns.Controllers;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.xlAutoReplace.Localization;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlAutoReplace
{
    public static class Tools
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetFocus();

        /// <summary>
        /// Resolved on every access from the add-in module's host; the as-cast yields null if the
        /// host is not an Excel application object.
        /// </summary>
        private static Excel._Application xlApp
        {
            get { return AddinManager.Getinstance().Module.HostApplication as Excel._Application; }
        }
        /// <summary>
        /// True when the range is gone: null, or its sheet or workbook was closed or deleted, so
        /// its address can no longer be read.
        /// </summary>
        public static Boolean RangeIsNotValid(Excel.Range range)
        {
            try
            {
                return range == null || range.Worksheet == null || String.IsNullOrEmpty(adxRangeUtils.GetLocalAddress(range));
            }
            catch (Exception)
            {
                return true;
            }
        }

        public static String GetNewColName(List<String> names, String tempName, Boolean ellipsis, Int32 num)
        {
            // Recursive: each pass strips an existing numeric " (n)" suffix, appends " (num)" and
            // calls itself with num+1 until the name is absent from names. For example, with names
            // {"Data","Data (1)"} and num 1, the first pass gives "Data (1)", which is taken, so
            // the next pass strips it back to "Data" and returns "Data (2)".
            if (names.Contains(tempName))
            {
                Int32 len = tempName.Length;
                if (tempName.EndsWith(")"))
                {
                    Int32 openPar = tempName.LastIndexOf("(");
                    if (openPar != -1)
                    {
                        Boolean hasNum = true;
                        for (int i = openPar + 1; i < len - 1; i++)
                        {
                            if (!Char.IsDigit(tempName[i]))
                            {
                                hasNum = false;
                                break;
                            }
                        }
                        if (hasNum)
                        {
                            tempName = tempName.Substring(0, openPar);
                            // Drops the one character before the old "(", the space that separated
                            // the previous number, so spaces do not pile up in front of the new
                            // suffix.
                            if (tempName.EndsWith(" ") && tempName.Length > 2)
                                tempName = tempName.Substring(0, openPar - 1);
                        }
                    }
                }
                if (ellipsis)
                    tempName = tempName.TrimEnd().TrimEnd('.');
                len = tempName.Length;
                String add = ellipsis ? String.Format("... ({0})", num) : String.Format(" ({0})", num);
                Int32 addLength = add.Length;
                // A name that would exceed 31 characters with its suffix is cut so the result is
                // exactly 31. A plain name gets "..." before the suffix, and ellipsis then stays
                // true, so later passes strip the trailing dots and use the "... (n)" form instead
                // of stacking ellipses.
                if (len + addLength > 31)
                {
                    if (ellipsis)
                        tempName = tempName.Substring(0, 31 - addLength);
                    else
                    {
                        tempName = tempName.Substring(0, 31 - (addLength + 3));
                        tempName += "...";
                    }
                    ellipsis = true;
                }
                tempName += add;
                num++;
                tempName = GetNewColName(names, tempName, ellipsis, num);
            }
            return tempName;
        }

        public static String MessagePromptByTag(String tag)
        {
            String message = String.Empty;
            // Tags other than "1" and "2" give an empty string.
            switch (tag)
            {
                case "1":
                    message = messages.msgSelectSourceMessage;
                    break;
                case "2":
                    message = messages.msgSelectKeywordMessage;
                    break;
            }
            return message;
        }

        public static Boolean IsIntersected(SelectRangeControllerItem controller1, SelectRangeControllerItem controller2)
        {
            Excel.Range rangeSelected = null;
            Excel.Range rangeKeyword = null;
            Excel.Range intersected = null;
            Boolean res = false;
            try
            {
                rangeSelected = controller1.GetDataRange();
                if (rangeSelected == null) return false;
                rangeKeyword = controller2.GetDataRange();
                if (rangeKeyword == null) return false;

                // Intersect returns null when the ranges do not overlap; any exception from
                // reading or intersecting the ranges is swallowed and reported as no overlap.
                intersected = xlApp.Intersect(rangeSelected, rangeKeyword);
                res = intersected != null;
            }
            catch { }
            finally
            {
                if (intersected != null)
                    Marshal.ReleaseComObject(intersected);
                intersected = null;
                if (rangeSelected != null)
                    Marshal.ReleaseComObject(rangeSelected);
                rangeSelected = null;
                if (rangeKeyword != null)
                    Marshal.ReleaseComObject(rangeKeyword);
                rangeKeyword = null;
            }
            return res;
        }

        public static Boolean BackUpWorkSheet(CheckBoxBackup checkBoxBackup, SelectRangeControllerItem item)
        {
            // Returns true when backup is turned off or the backup succeeded, and false when the
            // chosen backup helper returns false. Exceptions are not caught here and pass to the
            // caller after the sheet is released.
            if (!checkBoxBackup.Checked)
                return true;
            Excel.Range range = null;
            Excel._Worksheet sheet = null;
            try
            {
                sheet = item.SelectedRange.GetWorksheet();
                // The AskMeCreateOnce action goes through AutoBackup.CreateBackup, which receives
                // the ribbon caption and an icon; every other action backs the sheet up directly
                // through adxExcelUtils.BackupWorksheet.
                if (checkBoxBackup.Action == AutoBackupActions.AskMeCreateOnce)
                {
                    if (!AutoBackup.CreateBackup(null, ui.adxRibbonButtonCaption, (Excel._Worksheet)(sheet as Excel.Worksheet), AddinImages.vlookup_wizard_all_16_64, Localization.strings.ProductNameShort))
                        return false;
                }
                else
                {
                    if (!adxExcelUtils.BackupWorksheet(sheet, Localization.strings.ProductNameShort, AddinManager.AddinIcon, null))
                        return false;
                }
            }
            finally
            {
                if (range != null)
                    Marshal.ReleaseComObject(range);
                range = null;
                if (sheet != null)
                    Marshal.ReleaseComObject(sheet);
                sheet = null;
            }
            return true;
        }

        public static List<String> GetStringListFromListColumnData(List<ColumnData> data)
        {
            List<String> res = new List<string>();
            // Keeps the order of data, including duplicate names.
            for (int i = 0, n = data.Count; i < n; i++)
            {
                res.Add(data[i].Name);
            }
            return res;
        }
    }
}
