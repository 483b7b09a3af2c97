/*
 * Holds a workbook name, sheet name and address as plain strings, all empty by default. FullAdress
 * resolves them to a live Excel range and returns its local address, falls back to the stored
 * address when resolution fails, and releases the range in every case.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlAutoReplace {
    [ComVisible(false)]
    public class AdressData {
        public string WorkbookName { get { return workbookName; } set { workbookName = value; } }
        public string SheetName { get { return sheetName; } set { sheetName = value; } }
        public string Adress { get { return adress; } set { adress = value; } }
        /// <summary>
        /// Reads and writes the same sheetName field as SheetName, so both properties always return
        /// the same value.
        /// </summary>
        public string originalSheetName { get { return sheetName; } set { sheetName = value; } }
        public string FullAdress {
            get {
                Microsoft.Office.Interop.Excel.Range range = null;
                try {
                    // Needs the named workbook and sheet to be resolvable in the running Excel;
                    // any exception goes to the catch, which returns the stored address
                    // unformatted.
                    range = XL.adxRangeUtils.GetRangeByAddressLocal(WorkbookName, sheetName, Adress);
                    return XL.adxRangeUtils.GetLocalAddress(range, true);
                }
                catch {
                    return Adress;
                }
                finally {
                    if (range != null) Marshal.ReleaseComObject(range);
                    range = null;
                }
            }
        }
        string workbookName = string.Empty;
        string sheetName = string.Empty;
        string adress = string.Empty;

        public AdressData() {
            workbookName = string.Empty;
            sheetName = string.Empty;
            adress = string.Empty;
        }

        public AdressData(string wName, string sName, string adr) {
            workbookName = wName;
            sheetName = sName;
            adress = adr;
        }
    }
}
