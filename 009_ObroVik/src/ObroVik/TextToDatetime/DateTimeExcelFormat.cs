/*
 * Holds a date format rewritten by Correct: tt becomes AM/PM, T becomes a space, and 'GMT',
 * quotes, f, z and Z are dropped.
 */
namespace ObroVik.TextToDatetime
{
    public class DateTimeExcelFormat
    {
        public bool isCustom;
        /// <summary>
        /// 'GMT' is removed before the quotes; otherwise the bare GMT would remain.
        /// </summary>
        public static string Correct(string format)
        {
            return format
                .Replace("tt", "AM/PM")
                .Replace("'GMT'", "")
                .Replace("'", "")
                .Replace("f", "")
                .Replace("z", "")
                .Replace("Z", "")
                .Replace("T", " ");
        }
        
        public string  format;
        public string Name;
        public DateTimeExcelFormat(string format, string name = "")
        {
            this.format = Correct(format);
            this.Name = name;
        }
        public override string ToString()
        {
            return format;
        }
    }
}
