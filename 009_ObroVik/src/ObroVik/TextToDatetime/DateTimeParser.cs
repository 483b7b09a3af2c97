using System;
using System.Collections.Generic;
using System.Globalization;

namespace ObroVik.TextToDatetime
{
    /// <summary>
    /// Parses a text with every date and date-time format of one day-month-year order: numeric
    /// dates with slashes, dashes, dots or spaces, named months, two- or four-digit years, with or
    /// without a time. The formats that parse the text are listed in sucessfullyParsedDateResults.
    /// </summary>
    public class DateTimeParser
    {
        public readonly FormatDayMonthYearOrder order;
        public readonly List<DateTimeFormat> formats = new List<DateTimeFormat>();
        public List<DateResult> sucessfullyParsedDateResults = new List<DateResult>();
        private readonly CultureInfoAdv cultureAdv;

        public DateTimeParser(FormatDayMonthYearOrder order, CultureInfoAdv cultureAdv)
        {
            this.order = order;
            this.cultureAdv = cultureAdv;
            foreach (string time in new[] { "", " H:mm", " H:mm:ss", " h:mm tt", " h:mm:ss tt" })
            {
                foreach (string month in new[] { "M", "MMM", "MMMM" })
                    foreach (string year in new[] { "yyyy", "yy" })
                        foreach (string sep in month == "M" ? new[] { "/", "-", "." } : new[] { " ", "-", "/", ". " })
                            Add(DatePattern(month, year, sep) + time);
                Add(DatePattern("MMMM", "yyyy", " ").Replace("d yyyy", "d, yyyy") + time);
                Add(DatePattern("MMM", "yyyy", " ").Replace("d yyyy", "d, yyyy") + time);
            }
        }

        string DatePattern(string month, string year, string sep)
        {
            switch (order)
            {
                case FormatDayMonthYearOrder.DMY: return "d" + sep + month + sep + year;
                case FormatDayMonthYearOrder.YMD: return year + sep + month + sep + "d";
                case FormatDayMonthYearOrder.YDM: return year + sep + "d" + sep + month;
                default: return month + sep + "d" + sep + year;
            }
        }

        void Add(string format)
        {
            if (!formats.Exists(f => f.format == format))
                formats.Add(new DateTimeFormat(format, false, cultureAdv.culture.Name));
        }

        /// <summary>
        /// Tries every format of the order on the trimmed text; the ones that parse it fill
        /// sucessfullyParsedDateResults in the order of the formats.
        /// </summary>
        public void parseWithAllFormats(string text)
        {
            sucessfullyParsedDateResults = new List<DateResult>();
            string value = text.Trim();
            foreach (DateTimeFormat format in formats)
            {
                DateTime date;
                if (DateTime.TryParseExact(value, format.format, cultureAdv.culture, DateTimeStyles.AllowInnerWhite, out date))
                    sucessfullyParsedDateResults.Add(new DateResult { inputDate = text, parsedData = date, format = format, Parsed = true });
            }
        }
    }
}
