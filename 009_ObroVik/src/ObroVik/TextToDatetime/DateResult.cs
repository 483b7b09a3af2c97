/*
 * Holds an input string with an optional parsed DateTime and format, an elapsed time and two
 * flags; the constructor starts both nullable values as null.
 */
using System;

namespace ObroVik.TextToDatetime
{
    public class DateResult
    {
        public string inputDate;
        public DateTime? parsedData;

        public DateTimeFormat? format;

        public long ElapsedMilliseconds;
        public bool Parsed;
        public bool isValidSessionFormat;

        public DateResult()
        {
            this.format = null;
            this.parsedData = null;
        }
    }
}
