using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// The Extract Text page's range walk: areas of the source column, their values as an array with each
    /// row's visibility, and the settings of its combo boxes.
    /// </summary>
    [ComVisible(false)]
    internal static class ExtractTextUtils
    {
        internal delegate void ProcessAreaHandler(int areasCount, int areaNum, int rowsCount, int columnsCount, int row, int column, ref Excel.Range area, ref bool breakProcess);
        internal delegate void PrepareProgressHandler(int prepareAreasCount, int prepareAreasNum, ref bool breakPrepareProcess);
        internal delegate void ProcessValueHandler(int rowsCount, int columnsCount, int row, int column, bool visible, ref object cellValue, ref bool breakProcess);

        /// <summary>The characters to count, each once, as they are stored and shown.</summary>
        internal static string GetFormattedDelimitersStr(string delimiters)
        {
            return new string((delimiters ?? string.Empty).Distinct().ToArray());
        }

        internal static string[] DelimeterComboboxItemsToArray(AdxControls.ComboBox comboBox)
        {
            return comboBox.Items.Cast<object>().Select(o => GetFormattedDelimitersStr(Convert.ToString(o))).ToArray();
        }

        internal static string[] ComboboxItemsToArray(AdxControls.ComboBox comboBox)
        {
            return Common.ComboboxItemsToArray(comboBox);
        }

        /// <summary>The source (a local address) must be a range of a sheet that is not protected and holds data.</summary>
        internal static bool CheckConditionBeforeRun(string address, string title, Icon icon)
        {
            Excel.Range range = string.IsNullOrEmpty(address) ? null : adxRangeUtils.RangeByAddressLocal(address);
            if (range == null)
            {
                Messages.ShowWarning(icon, ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, title);
                return false;
            }
            try
            {
                return LaunchConditions.Check(icon, title, new[] { LaunchConditions.lcKind.ProtectedSheet, LaunchConditions.lcKind.lcTableIsEmpty }, range) == LaunchConditions.CheckResult.Continue;
            }
            finally
            {
                Marshal.ReleaseComObject(range);
            }
        }

        /// <summary>Calls the handler for every area of the range, in order, until it asks to stop.</summary>
        internal static void ProcessRangeAreas(Excel.Range range, ProcessAreaHandler handler)
        {
            int count = range.Areas.Count;
            bool stop = false;
            for (int i = 1; i <= count && !stop; i++)
            {
                Excel.Range area = range.Areas[i];
                try
                {
                    handler(count, i, area.Rows.Count, area.Columns.Count, area.Row, area.Column, ref area, ref stop);
                }
                finally
                {
                    if (area != null) Marshal.ReleaseComObject(area);
                }
            }
        }

        /// <summary>
        /// Reads the area (values or displayed texts), finds which rows are visible (the prepare step), then
        /// hands every value to processValue, which replaces it with its result; returns the results.
        /// </summary>
        internal static object ProcessArrayValues(Excel.Range area, bool displayedText, Action prepareStart, PrepareProgressHandler prepareProgress,
            Action processStart, ProcessValueHandler processValue)
        {
            prepareStart();
            object[,] values = displayedText ? (object[,])CellValue.GetDisplayedText(area) : ExcelHelper.GetValues(area);
            int rows = values.GetLength(0), columns = values.GetLength(1);
            int r0 = values.GetLowerBound(0), c0 = values.GetLowerBound(1);
            var visible = new bool[rows];
            bool stop = false;
            for (int i = 0; i < rows && !stop; i++)
            {
                Excel.Range row = area.Rows[i + 1] as Excel.Range;
                try { visible[i] = !Convert.ToBoolean(row.EntireRow.Hidden); }
                finally { Marshal.ReleaseComObject(row); }
                prepareProgress(rows, i + 1, ref stop);
            }
            processStart();
            stop = false;
            for (int i = 0; i < rows && !stop; i++)
                for (int j = 0; j < columns && !stop; j++)
                {
                    object value = values[r0 + i, c0 + j];
                    processValue(rows, columns, i + 1, j + 1, visible[i], ref value, ref stop);
                    values[r0 + i, c0 + j] = value;
                }
            return values;
        }

        internal static void SetNumberFormat(Excel.Range range, string numberFormat)
        {
            range.NumberFormat = numberFormat;
        }
    }
}
