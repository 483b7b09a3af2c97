/*
 * Exposes Excel worksheet functions through COM on an add-in module and sets a per-cell character
 * limit from the host's version. The constructor hooks add-in initialization, which reads the
 * Excel version and lowers the limit for older hosts. abGetText then reads the text of up to ten
 * ranges through addText, joins it with a separator and cuts the result to fit under that limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace _TalraRen
{
    [ProgId("IxnenexUDF")]
    [Guid("3D617CE6-C7CF-4B1D-86B4-00000000000F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class IxnenexFunctions : ObroVik.MSO.ADXExcelAddinModule
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Maximum characters the joined result may reach, less one; it keeps this default unless
        /// initialization finds an older host.
        /// </summary>
        internal int xlCellCharLimit = 32767;
        
        #region ExcelVersionCheck
        public IxnenexFunctions()
        {
            InitializeComponent();
            AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.OnAddinInitialize);
        }

        /// <summary>
        /// Reads Version late-bound through reflection; a major version of 12 or lower gives 8192.
        /// If the string cannot be parsed, the exception is swallowed and the limit stays at 32767.
        /// </summary>
        private void OnAddinInitialize(object sender, EventArgs e)
        {
            try
            {
                // get Excel version
                object res = HostApplication.GetType().InvokeMember(
                    "Version",
                    BindingFlags.Instance | BindingFlags.GetProperty,
                    null,
                    HostApplication,
                    null);
                if (res is string)
                {
                    Version ver = new Version((string)res);
                    if (ver.Major <= 12)
                        xlCellCharLimit = 8192;
                }
            }
            catch (Exception) {} // ignore (protects from incorrect Excel version format)
        }
        #endregion // ExcelVersionCheck

        #region Add-in Express automatic code

        /// <summary>
        /// COM registration hooks that pass the type to the base module's register and unregister
        /// routines.
        /// </summary>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ObroVik.MSO.ADXExcelAddinModule.ADXExcelAddinRegister(t);
        }
        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ObroVik.MSO.ADXExcelAddinModule.ADXExcelAddinUnregister(t);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null when the host object does not implement this interface, because of the as cast.
        /// </summary>
        public Excel._Application ExcelApp { get { return HostApplication as Excel._Application; } }
        #endregion

        #region UDF function implementations

        /// <summary>
        /// Returns a fixed success value, which lets a caller check that the functions are
        /// reachable.
        /// </summary>
        public string abTestConnection()
        {
            return ObroVik.AddIns.UDFAddinUtils.SuccessResult;
        }

        /// <summary>
        /// Ranges r2 to r10 are optional; addText ignores the null ones.
        /// </summary>
        public object abGetText(string separator, bool skipEmpty,
            Excel.Range r1, Excel.Range r2 = null, Excel.Range r3 = null, Excel.Range r4 = null, Excel.Range r5 = null,
            Excel.Range r6 = null, Excel.Range r7 = null, Excel.Range r8 = null, Excel.Range r9 = null, Excel.Range r10 = null)
        {
            List<string> strings = new List<string>();
            
            addText(r1, skipEmpty, strings);
            addText(r2, skipEmpty, strings);
            addText(r3, skipEmpty, strings);
            addText(r4, skipEmpty, strings);
            addText(r5, skipEmpty, strings);
            addText(r6, skipEmpty, strings);
            addText(r7, skipEmpty, strings);
            addText(r8, skipEmpty, strings);
            addText(r9, skipEmpty, strings);
            addText(r10, skipEmpty, strings);

            // totalLength counts each taken string plus one separator, so it equals the joined
            // length plus one separator. The first string that would reach the limit stops the
            // count.
            int totalLength = 0, wholesCount = 0;
            foreach (var item in strings)
            {
                // Counts how many whole strings fit. Separator lengths are included in this
                // running total.
                if (totalLength + item.Length >= xlCellCharLimit) 
                    break;
                totalLength += item.Length + separator.Length;
                wholesCount++;
            }
            string nextString = wholesCount < strings.Count ? strings[wholesCount] : null;
            string text = string.Join(separator, strings.ToArray(), 0, wholesCount);
            // With limit 10, separator "," and strings "abcdef" and "ghijkl", text is "abcdef".
            // Because 7 < 9, the code takes 10-6-1-1 = 2 characters, giving "abcdef,gh", which is
            // limit-1 long.
            if (text.Length + separator.Length < xlCellCharLimit - 1 && nextString != null)
                return string.Join(separator, text, nextString.Substring(0, xlCellCharLimit - text.Length - separator.Length - 1));
            return text; 
        }

        /// <summary>
        /// Adds one range's displayed text to the list. With skipEmpty, null or empty text is
        /// dropped.
        /// </summary>
        void addText(Excel.Range range, bool skipEmpty, List<string> list)
        {
            if (range == null)
                return;
            
            object value = range.Text; // range.Text converts date according to number format
            string text = value != null ? value.ToString() : null;
            // Displayed text over 1000 characters is replaced by the string form of the cell's
            // underlying value.
            if (text != null && text.Length > 1000)
            {
                value = range.get_Value(Type.Missing);
                text = value != null ? value.ToString() : null;
            }
            if (!skipEmpty || !string.IsNullOrEmpty(text))
                list.Add(text);
        }

        #endregion // UDF function implementations

        #region Component Designer methods
        /// <summary>
        /// Disposes the designer container only on explicit disposal, then defers to the base
        /// module.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
