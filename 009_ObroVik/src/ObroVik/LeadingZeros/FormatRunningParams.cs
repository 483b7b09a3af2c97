/*
 * Holds the settings for one leading-zeros run: the visible used areas of the selection, whether
 * they are treated as numbers, the pad length and the number formats found. Init fills them by
 * measuring the selection through FormatOperationsModule's helpers, and the dialog and
 * addLeadingZerrosByMaxLength read them through the properties. IsSupportedFormat classifies the
 * two stored formats.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.LeadingZeros
{
    public class FormatRunningParams
    {

        /// <summary>
        /// This object keeps the Areas collection after Init; Init releases an earlier collection
        /// before storing a new one.
        /// </summary>
        Areas areas;

        string requiredRangeNumberFormat = string.Empty;

        string originalRangeNumberFormat = string.Empty;

        string originalFirstCellNumberFormat = string.Empty;

        bool rangeIsNumber;

        int formatLength;

        int rangeMaxLength;


        #region
        /// <summary>
        /// The areas argument may be null, as doLeadingZerro passes; Init then sets Areas.
        /// </summary>
        public FormatRunningParams(Microsoft.Office.Interop.Excel.Areas areas)
        {
            this.areas = areas;
        }

        /// <summary>
        /// Narrows the selection to its visible cells inside the used range. For example, a
        /// selection of A1:A10 with used range A1:A5 and row 3 hidden yields the areas A1:A2 and
        /// A4:A5. The first visible cell alone decides the value type, but the length is measured
        /// over every visible cell. If the selection has no visible cells in the used range, the
        /// properties keep their earlier values.
        /// </summary>
        public void Init(Microsoft.Office.Interop.Excel.Range range)
        {
            Worksheet sheet = (Worksheet)range.Worksheet;
            Range usedRange = null;
            Range intersectRng = null;
            Range entireAreasCells = null;
            Areas areas = null;
            try{
                usedRange = ObroVik.AddIns.XL.adxWorksheetUtils.UsedRange(sheet);
                // Intersect gives null when the selection lies wholly outside the used range, and
                // then nothing is set.
                intersectRng = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Intersect(range, usedRange);
                if (intersectRng != null)
                {
                    entireAreasCells = ObroVik.AddIns.XL.adxRangeUtils.SpecialCells(intersectRng, Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeVisible);
                    // Released right after SpecialCells and cleared, so the finally block does not
                    // release it again and the rest of this path must not use it.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(intersectRng);
                    intersectRng = null;
                    if(entireAreasCells !=null){
                        areas = entireAreasCells.Areas;

                        // Releasing the earlier collection stops repeated Init calls on the same
                        // object from holding on to older COM collections.
                        if (Areas != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(Areas);
                            Areas = null;
                        }
                        Areas = areas;
                        int areasCount = areas.Count;
                        // The first visible cell provides the format that is logged, checked and
                        // stored as both the required format and the original first-cell format.
                        Microsoft.Office.Interop.Excel.Range firstCell =ObroVik.AddIns.XL.adxRangeUtils.GetCells(entireAreasCells, 1, 1);
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Ixnenex: NumberFormat: " + (firstCell.NumberFormat)?.ToString(), null);
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Ixnenex: NumberFormatLocal: " + (firstCell.NumberFormatLocal)?.ToString(), null);
                        string firstCellNumberFormat = firstCell.NumberFormat.ToString();
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Ixnenex: firstCellNumberFormat: " + firstCellNumberFormat, null);
                        RangeIsNumber = FormatOperationsModule.GetIsNumber(firstCell);
                        RequiredRangeNumberFormat = firstCellNumberFormat;
                        if (RangeIsNumber)
                        {
                            // For numbers, the pad length is the digit count of the largest
                            // integer part; a maximum of 4521.9 gives 4.
                            FormatLength = FormatOperationsModule.GetMaxNumLength(entireAreasCells);
                            RangeMaxLength = FormatLength;
                        }
                        else
                        {
                            // For text, the pad length is the longest LEN over the visible cells.
                            FormatLength = FormatOperationsModule.GetMaxTextLength(entireAreasCells);
                            RangeMaxLength = FormatLength;
                        }

                        object objectRangeFmt = entireAreasCells.NumberFormat;
                        OriginalRangeNumberFormat = objectRangeFmt.ToString();
                        OriginalFirstCellNumberFormat = firstCellNumberFormat;
                    }
                }
            }finally{
                // The areas collection is not released here, because the run reads it later
                // through Areas.
                if(sheet!=null)System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
                if (usedRange!=null)System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
                if (intersectRng!=null)System.Runtime.InteropServices.Marshal.ReleaseComObject(intersectRng);
                if (entireAreasCells!=null)System.Runtime.InteropServices.Marshal.ReleaseComObject(entireAreasCells);
            }
        }


        public Microsoft.Office.Interop.Excel.Areas Areas
        {
            get{return areas;}
            set{ areas = value; }
        }

        public string OriginalRangeNumberFormat
        {
            get { return originalRangeNumberFormat; }
            set { originalRangeNumberFormat = value; }
        }

        public string OriginalFirstCellNumberFormat
        {
            get { return originalFirstCellNumberFormat; }
            set { originalFirstCellNumberFormat = value; }
        }

        public string RequiredRangeNumberFormat
        {
            get { return requiredRangeNumberFormat; }
            set { requiredRangeNumberFormat = value; }
        }

        public bool RangeIsNumber
        {
            get { return rangeIsNumber; }
            set { rangeIsNumber = value; }
        }

        public int FormatLength
        {
            get { return formatLength; }
            set { formatLength = value; }
        }

        public int RangeMaxLength
        {
            get { return rangeMaxLength; }
            set { rangeMaxLength = value; }
        }
        
        /// <summary>
        /// Returns true if either stored format is "@" or "General". Otherwise it returns false
        /// when a non-empty format contains any character other than '#', '.', ',' and '0'. So
        /// "0.00" and "#,##0" pass, "0%" fails, and empty formats pass.
        /// </summary>
        public bool IsSupportedFormat()
        {
            if (OriginalRangeNumberFormat == "@") return true;
            if (OriginalRangeNumberFormat == "General") return true;
            if (OriginalFirstCellNumberFormat == "@") return true;
            if (OriginalFirstCellNumberFormat == "General") return true;

            const string availableFormatSymbols = "#.,0";

            if (OriginalRangeNumberFormat.Length > 0)
                if (!OriginalRangeNumberFormat.All(c => availableFormatSymbols.Contains(c)))
                    return false;

            if (OriginalFirstCellNumberFormat.Length > 0)
                if (!OriginalFirstCellNumberFormat.All(c => availableFormatSymbols.Contains(c)))
                    return false;

            return true;
        }
        #endregion
    }
}
