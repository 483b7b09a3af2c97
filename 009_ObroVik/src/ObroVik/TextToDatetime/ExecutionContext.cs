using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.TextToDatetime
{
    /// <summary>
    /// One conversion: the options the dialog sets, the used cells of the selection it treats, the
    /// base day-month-year order with its parser and the Excel formats the results get.
    /// </summary>
    [ComVisible(false)]
    internal class ExecutionContext
    {
        public bool ProcessOneRange, ResultToSelectedRange, MarkUnparsedCells, ExcludeTime, IsError, HasData, DestinationColumnWasInserted;
        public bool RemoveBackup = true;
        public int CellsCount, ChangedCellsCount, CellsAlreadyDatesCount;
        public int ProgressStep = 1;
        public int RowsInPart = 1000;
        public Excel.Range RangeForTreatment;
        public RangeMask VisibleMask;
        public string ExcelDateTimeFormat, ExcelDateTimeFormatOnlyDate;
        public FormatDayMonthYearOrder recomendedSequence, UserWantSequence;
        public readonly CultureInfoAdv excelCultureAdv = new CultureInfoAdv(CultureInfo.CurrentCulture);
        public DateTimeParser parser;
        private readonly Dictionary<FormatDayMonthYearOrder, DateTimeParser> parsers = new Dictionary<FormatDayMonthYearOrder, DateTimeParser>();
        private FormatDayMonthYearOrder sequence;

        internal ExecutionContext()
        {
            Sequence = excelCultureAdv.dayMonthYearOrder;
            UpdateExcelDateTimeFormat();
        }

        /// <summary>The base order: texts are read with its parser. Unknown reads as month-day-year.</summary>
        public FormatDayMonthYearOrder Sequence
        {
            get { return sequence; }
            set
            {
                sequence = value == FormatDayMonthYearOrder.unknown ? FormatDayMonthYearOrder.MDY : value;
                parser = GetParser(sequence);
            }
        }

        private DateTimeParser GetParser(FormatDayMonthYearOrder order)
        {
            DateTimeParser result;
            if (!parsers.TryGetValue(order, out result))
                parsers.Add(order, result = new DateTimeParser(order, excelCultureAdv));
            return result;
        }

        /// <summary>The results' formats: Excel's short date (and time) of the culture.</summary>
        public void UpdateExcelDateTimeFormat()
        {
            ExcelDateTimeFormatOnlyDate = new DateTimeExcelFormat(excelCultureAdv.ShortDatePattern).format;
            ExcelDateTimeFormat = new DateTimeExcelFormat(excelCultureAdv.ShortDateTimePattern).format;
        }

        /// <summary>
        /// Takes the used cells of the range, counts them and recommends the order that reads
        /// the most of its texts (none when two orders read as many).
        /// </summary>
        public void SetCurrentSelection(Excel.Range range)
        {
            if (RangeForTreatment != null)
                Marshal.ReleaseComObject(RangeForTreatment);
            RangeForTreatment = range == null ? null : adxRangeUtils.GotoUsedRange(range);
            HasData = false;
            CellsCount = 0;
            recomendedSequence = FormatDayMonthYearOrder.unknown;
            if (RangeForTreatment == null)
                return;
            ProcessOneRange = RangeForTreatment.Areas.Count == 1;
            List<string> texts = new List<string>();
            Marshal.ReleaseComObject(ExcelHelper.GetUnionRange(RangeForTreatment, delegate(Excel.Range area, int rowCount, int columnCount)
            {
                if (!HasData)
                    HasData = ExcelHelper.HasData(area);
                CellsCount += rowCount * columnCount;
                object values = area.Value2;
                foreach (object value in values as object[,] ?? (System.Collections.IEnumerable)new[] { values })
                    if (value is string && texts.Count < 100)
                        texts.Add((string)value);
            }));
            ProgressStep = Math.Max(CellsCount / 1000, 1);
            int best = 0;
            foreach (FormatDayMonthYearOrder order in new[] { FormatDayMonthYearOrder.MDY, FormatDayMonthYearOrder.DMY, FormatDayMonthYearOrder.YMD, FormatDayMonthYearOrder.YDM })
            {
                DateTimeParser orderParser = GetParser(order);
                int count = texts.FindAll(delegate(string text) { orderParser.parseWithAllFormats(text); return orderParser.sucessfullyParsedDateResults.Count > 0; }).Count;
                if (count > best)
                {
                    best = count;
                    recomendedSequence = order;
                }
                else if (count == best && count > 0)
                    recomendedSequence = FormatDayMonthYearOrder.unknown;
            }
        }

        /// <summary>A range with data goes on; else the user is told it holds none.</summary>
        public bool CheckSelection()
        {
            if (RangeForTreatment != null && HasData)
                return true;
            Messages.ShowWarning(AddinImages.text_to_datetime_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningRangeContainsNOData, Localization.strings.ProductNameShort);
            return false;
        }

        /// <summary>
        /// Once a run: unless the results replace the texts, a new column is inserted to the right
        /// of them for the results.
        /// </summary>
        public void AddResultColumn()
        {
            if (DestinationColumnWasInserted)
                return;
            if (!ResultToSelectedRange)
                adxRangeUtils.InsertColumns(RangeForTreatment, 1);
            DestinationColumnWasInserted = true;
        }
    }
}
