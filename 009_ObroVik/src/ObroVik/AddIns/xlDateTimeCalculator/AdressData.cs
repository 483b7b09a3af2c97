/*
 * Stores a workbook name, sheet name and cell address as plain strings and, when FullAdress is
 * read, resolves them through the XL range helpers into a qualified local address. If that
 * resolution fails, it returns the bare address instead.
 */
using System;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AdressData
    {
        private string workbookName = string.Empty;
        private string sheetName = string.Empty;
        private string adress = string.Empty;

        public string WorkbookName
        {
            get { return workbookName; }
            set { workbookName = value; }
        }

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        public string Adress
        {
            get { return adress; }
            set { adress = value; }
        }

        /// <summary>
        /// Reads and writes the same sheetName field as SheetName, so setting either property
        /// changes both.
        /// </summary>
        public string originalSheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        public string FullAdress
        {
            get 
            {
               String fAdress = String.Empty;
               Microsoft.Office.Interop.Excel.Range rng = null;
                try
                {
                    // The range is looked up from all three stored parts; the result is formatted
                    // by GetLocalAddress rather than built here from the strings.
                    rng = XL.adxRangeUtils.GetRangeByAddressLocal(WorkbookName, sheetName, Adress);
                    fAdress = XL.adxRangeUtils.GetLocalAddress(rng, true);
                    return fAdress;
                }
                catch
                {
                    // Any exception from the lookup or the formatting returns the stored address
                    // as it is, without workbook or sheet qualification.
                    return Adress;
                }
                finally
                {
                   // The release sits in finally so the COM reference is dropped on both success
                   // and failure; rng is still null here if the lookup threw.
                   if (rng != null)
                      System.Runtime.InteropServices.Marshal.ReleaseComObject(rng);
                   rng = null;
                }
            }
        }

        public AdressData()
        {
            workbookName = String.Empty;
            sheetName = String.Empty;
            adress = String.Empty;
        }

        /// <summary>
        /// The values are stored as given, with no null or empty check; FullAdress passes them
        /// straight to the range lookup.
        /// </summary>
        public AdressData(string wName, string sName, string adr)
        {
            workbookName = wName;
            sheetName = sName;
            adress = adr;
        }
    }
}
