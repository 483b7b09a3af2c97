/*
 * Turns .NET date/time format strings into length bounds and regular expressions used to find
 * dates inside free text. CultureInfoAdv reads a culture's month names, day names and short date
 * pattern once. DateTimeFormat caches one CultureInfoAdv per culture name in a static dictionary
 * shared by every instance. Each DateTimeFormat constructor computes, in this order, token counts,
 * the day/month/year order, minimum and maximum value lengths, and finally a regex; the regex step
 * depends on the counts. Callers then test input with OutLength, GetRegexFormats or
 * OutLengthWithRegexExtractedDate, and the last two can build a new format that keeps the text
 * around a match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ObroVik.AddIns.Common;

namespace ObroVik.TextToDatetime
{
    /// <summary>
    /// Relative order of the day and month fields; unknown when a pattern lacks either one.
    /// </summary>
    public enum FormatDayMonthOrder
    {
        unknown,
        DM,
        MD
    }
    /// <summary>
    /// Order of the day, month and year fields; unknown when the year is missing or when the day or
    /// month is missing.
    /// </summary>
    public enum FormatDayMonthYearOrder
    {
        unknown,
        DMY,
        MDY,
        YMD, 
        YDM
    }
    /// <summary>
    /// Per-culture month and day names, their length bounds, and the short date order, all gathered
    /// once in the constructor. The preset lengths are overwritten there, except the GMT pair,
    /// which keeps 6.
    /// </summary>
    public class CultureInfoAdv
    {
        public int minLengthFullMonth = 4;
        public int maxLengthFullMonth = 11;
        public int minLengthShortMonth = 4;
        public int maxLengthShortMonth = 11;

        public int minLengthFullDay = 7;
        public int maxLengthFullDay = 11;

        public int minLengthShortDay = 2;
        public int maxLengthShortDay = 5;

        public int minLengthShortestDay = 7;
        public int maxLengthShortestDay = 11;

        public int minLengthGMT = 6;
        public int maxLengthGMT = 6;

        /// <summary>
        /// Filled in month order (index 0 is January) by CalculateDateTimeStringLength; the three
        /// day arrays below are replaced wholesale by the culture's own arrays.
        /// </summary>
        public string[] fullMonthNames = new string[12] { "", "", "", "", "", "", "", "", "", "", "", "" };
        public string[] shortMonthNames = new string[12] { "", "", "", "", "", "", "", "", "", "", "", "" };

        public string[] fullDayNames = new string[7] { "", "", "", "", "", "", "" };
        public string[] shortestDayNames = new string[7] { "", "", "", "", "", "", "" };
        public string[] shortDayNames = new string[7] { "", "", "", "", "", "", "" };

        public string DateSeparator = " ";
        public System.Globalization.CultureInfo culture;
        public DateTimeFormatInfo dateTimeFormatInfo;
        /// <summary>
        /// Copies the patterns before the two helpers run, because SetOrder reads ShortDatePattern.
        /// The combined pattern joins date and time with one space, e.g. "M/d/yyyy h:mm tt" for
        /// en-US.
        /// </summary>
        public CultureInfoAdv(System.Globalization.CultureInfo culture)
        {
            this.culture = culture;
            this.dateTimeFormatInfo = culture.DateTimeFormat;
            DateSeparator = dateTimeFormatInfo.DateSeparator;
            ShortDatePattern = dateTimeFormatInfo.ShortDatePattern;
            ShortTimePattern = dateTimeFormatInfo.ShortTimePattern;
            ShortDateTimePattern = ShortDatePattern + " " + ShortTimePattern;
            CalculateDateTimeStringLength();
            SetOrder();
        }
        /// <summary>
        /// Set by SetOrder from the culture's short date pattern.
        /// </summary>
        public FormatDayMonthYearOrder dayMonthYearOrder;
        public FormatDayMonthOrder dayMonthOrder;
        /// <summary>
        /// Compares the first positions of m, d and y in the short date pattern, ignoring case. For
        /// "M/d/yyyy" the indexes are 0, 2 and 4, giving MD and MDY. For "yyyy-MM-dd" they are 5, 8
        /// and 0, giving MD and YMD, because the year does not follow the day. When m or d is
        /// missing, only the year order is reset, and dayMonthOrder keeps its default of unknown.
        /// </summary>
        void SetOrder()
        {
            int mIdx = this.ShortDatePattern.IndexOf("m", StringComparison.InvariantCultureIgnoreCase);
            int dIdx = this.ShortDatePattern.IndexOf("d", StringComparison.InvariantCultureIgnoreCase);
            int yIdx = this.ShortDatePattern.IndexOf("y", StringComparison.InvariantCultureIgnoreCase);
            if (mIdx >= 0 && dIdx >= 0)
            {
                if (mIdx < dIdx)
                {
                    dayMonthOrder = FormatDayMonthOrder.MD;
                    if (yIdx >= 0)
                    {
                        if (dIdx < yIdx)
                        {
                            dayMonthYearOrder = FormatDayMonthYearOrder.MDY;
                        }
                        else
                        {
                            dayMonthYearOrder = FormatDayMonthYearOrder.YMD;
                        }
                    }
                    else
                    {
                        dayMonthYearOrder = FormatDayMonthYearOrder.unknown;
                    }
                }
                else
                {
                    dayMonthOrder = FormatDayMonthOrder.DM;
                    if (yIdx >= 0)
                    {
                        if (mIdx < yIdx)
                        {
                            dayMonthYearOrder = FormatDayMonthYearOrder.DMY;
                        }
                        else
                        {
                            dayMonthYearOrder = FormatDayMonthYearOrder.YDM;

                        }
                    }
                    else
                    {
                        dayMonthYearOrder = FormatDayMonthYearOrder.unknown;
                    }
                }
            }
            else
            {
                
                dayMonthYearOrder = FormatDayMonthYearOrder.unknown;
            }
            
        }
        public FormatDayMonthYearOrder formatDMYOrder;
        /// <summary>
        /// Fills the name arrays and their min/max lengths. A bound of zero means "not yet set", so
        /// the first name seeds both bounds. With en-US months, "May" (3) and "September" (9) give
        /// full-month bounds of 3 and 9.
        /// </summary>
        void CalculateDateTimeStringLength()
        {
            minLengthFullMonth = 0;
            maxLengthFullMonth = 0;
            minLengthShortMonth = 0;
            maxLengthShortMonth = 0;

            for (int m = 1; m <= 12; m++)
            {
                string fullMonthName = dateTimeFormatInfo.GetMonthName(m);
                // Any valid year would do here; only the month of the date is used.
                fullMonthName = new DateTime(2015, m, 1).ToString("MMMM", culture);
                string shortMonthName = new DateTime(2015, m, 1).ToString("MMM",culture);
                // A dot after the first character marks a dotted abbreviation. While this flag is
                // set, one character is taken off the short lengths, so the bounds count letters
                // only; CreateRegExp adds an optional dot back.
                if (shortMonthName.IndexOf('.') > 0)
                {
                    ShortMonthHasPoint = true;
                }
                fullMonthNames[m - 1] = fullMonthName;
                shortMonthNames[m - 1] = shortMonthName;

                if(minLengthFullMonth == 0 || fullMonthName.Length < minLengthFullMonth)
                {
                    minLengthFullMonth = fullMonthName.Length;
                }
                if (maxLengthFullMonth == 0 || fullMonthName.Length > maxLengthFullMonth)
                {
                    maxLengthFullMonth = fullMonthName.Length;
                }
                if (minLengthShortMonth == 0 || (shortMonthName.Length- (ShortMonthHasPoint ? 1 : 0)) < minLengthShortMonth)
                {
                    minLengthShortMonth = shortMonthName.Length- (ShortMonthHasPoint ? 1 : 0);
                }
                if (maxLengthShortMonth == 0 || (shortMonthName.Length - (ShortMonthHasPoint ? 1 : 0)) > maxLengthShortMonth)
                {
                    maxLengthShortMonth = shortMonthName.Length - (ShortMonthHasPoint ? 1 : 0);
                }
            }

            minLengthFullDay = 0;
            maxLengthFullDay = 0;
            minLengthShortDay = 0;
            maxLengthShortDay = 0;
            minLengthShortestDay = 0;
            maxLengthShortestDay = 0;
            // The culture's arrays are used as they are, starting at Sunday. All three have seven
            // entries, so the loop bound taken from fullDayNames covers the others too.
            fullDayNames = dateTimeFormatInfo.DayNames;
            shortDayNames = dateTimeFormatInfo.AbbreviatedDayNames;
            shortestDayNames = dateTimeFormatInfo.ShortestDayNames;
            for (int d = 0; d < fullDayNames.Length; d++)
            {
                string fullDayName = fullDayNames[d];
                string shortestDayName = shortestDayNames[d];
                string shortDayName = shortDayNames[d];
                if (shortDayName.IndexOf('.') > 0)
                {
                    ShortDayHasPoint = true;
                }
                if (minLengthFullDay == 0 || fullDayName.Length < minLengthFullDay)
                {
                    minLengthFullDay = fullDayName.Length;
                }
                if (maxLengthFullDay == 0 || fullDayName.Length > maxLengthFullDay)
                {
                    maxLengthFullDay = fullDayName.Length;
                }
                if (minLengthShortDay == 0 || (shortDayName.Length - (ShortDayHasPoint ? 1 : 0)) < minLengthShortDay)
                {
                    minLengthShortDay = shortDayName.Length - (ShortDayHasPoint ? 1 : 0);
                }
                if (maxLengthShortDay == 0 || (shortDayName.Length - (ShortDayHasPoint ? 1 : 0)) > maxLengthShortDay)
                {
                    maxLengthShortDay = shortDayName.Length - (ShortDayHasPoint ? 1 : 0);
                }
                if (minLengthShortestDay == 0 || shortestDayName.Length < minLengthShortestDay)
                {
                    minLengthShortestDay = shortestDayName.Length;
                }
                if (maxLengthShortestDay == 0 || shortestDayName.Length > maxLengthShortestDay)
                {
                    maxLengthShortestDay = shortestDayName.Length;
                }
            }

            
        }
        public bool ShortMonthHasPoint;
        public bool ShortDayHasPoint;
        public string ShortDatePattern;
        public string ShortTimePattern;
        public string ShortDateTimePattern;
    }
    /// <summary>
    /// One candidate format string, plus what is needed to pre-filter and match text with it:
    /// culture data, token counts, length bounds and a regex built from the format.
    /// </summary>
    public class DateTimeFormat
    {
        /// <summary>
        /// Keyed by the requested culture name. An unknown name is stored with the en-US data, so
        /// later lookups of that name skip the exception.
        /// </summary>
        public static Dictionary<string,CultureInfoAdv> cultureInfosAdv = new Dictionary<string, CultureInfoAdv>();
        public string formatRegex;

        /// <summary>
        /// Longer formats that contain this one as a substring, collected by AddMoreLongFormat.
        /// </summary>
        public List<DateTimeFormat> moreLongFormats;
        public bool Added;
        /// <summary>
        /// Token counts with nesting removed, so "yyyy" counts once in cYyyy and zero times in cYyy
        /// and cYy. Set by CalculateMaxMinValueLength; CreateRegExp skips each token whose count is
        /// zero.
        /// </summary>
        public int cSpace;
        public int cYyyy;
        public int cYyy;
        public int cYy;
        public int cMMMM;
        public int cMMM;
        public int cMM;
        public int cM;
        public int cDddd;
        public int cDdd;
        public int cDd;
        public int cD;
        public int cZzz;
        public int cZ;
        public int cApstr;

        public bool isCustom;

        public bool isExcelCulture;
        public string Name;
        public string format;
        public string cultureName;

        /// <summary>
        /// Inclusive bounds on the length of text this format can produce, computed by
        /// CalculateMaxMinValueLength.
        /// </summary>
        public int minValueLength;
        public int maxValueLength;
        public FormatDayMonthOrder dayMonthOrder;
        public FormatDayMonthYearOrder dayMonthYearOrder;
        public CultureInfoAdv cultureAdv;
        public bool isRegexSupport;
        /// <summary>
        /// Format derived from the input text around a regex match. Set by GetRegexFormats and
        /// OutLengthWithRegexExtractedDate; null when its own bounds reject the input.
        /// </summary>
        public DateTimeFormat regexFormat;
        public bool noTimeInFormat;
        private bool _isSolidWithoutSeparators;
        private bool _isShortYear;
        private bool _isShortMonth;
        /// <summary>
        /// The culture data must exist before CalculateMaxMinValueLength, which reads name lengths
        /// from it. The token counts must exist before CreateRegExp, which skips tokens whose count
        /// is zero.
        /// </summary>
        public DateTimeFormat(string format, bool createRegexp = true, string cultureName = "en-US", bool isExcelCulture = false)
        {
            this.cultureName = cultureName;
            if (!cultureInfosAdv.TryGetValue(cultureName, out cultureAdv))
            {
                try
                {
                    cultureAdv = new CultureInfoAdv(System.Globalization.CultureInfo.GetCultureInfo(this.cultureName));
                }
                catch (CultureNotFoundException)
                {
                    // Falls back to the en-US names and patterns but keeps the requested name,
                    // both in cultureName and as the cache key.
                    cultureAdv = new CultureInfoAdv(System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                }
                
                cultureInfosAdv.Add(cultureName, cultureAdv);
            }

            this.format = format;
            _isShortYear = GetIsShortYear();
            _isShortMonth = GetIsShortMonth();
            
            _isSolidWithoutSeparators = GetSolidWithoutSeparators();
            this.isExcelCulture = isExcelCulture;
            moreLongFormats = new List<DateTimeFormat>();
            formatRegex = string.Empty;
            SetDayMonthYearOrder();
            CalculateMaxMinValueLength();
            // True when the format has no hour (h or H) and no minute (lowercase m); uppercase M
            // for months is not counted.
            noTimeInFormat = format.IndexOf("h") == -1 && format.IndexOf("H") == -1 && format.IndexOf("m") == -1;
            CreateRegExp();
        }
        /// <summary>
        /// Same scheme as CultureInfoAdv.SetOrder, but the month is found as uppercase M only, so
        /// minutes (m) in a time part are ignored. For "dd.MM.yyyy HH:mm" the indexes are M 3, d 0
        /// and y 6, giving DM and DMY.
        /// </summary>
        private void SetDayMonthYearOrder()
        {
            int mIdx = format.IndexOf("M", StringComparison.Ordinal);
            int dIdx = format.IndexOf("d", StringComparison.InvariantCultureIgnoreCase);
            int yIdx = format.IndexOf("y", StringComparison.InvariantCultureIgnoreCase);
            if (mIdx >=0 && dIdx >= 0)
            {
                if (mIdx < dIdx)
                {
                    dayMonthOrder = FormatDayMonthOrder.MD;
                    if (yIdx >= 0)
                    {
                        if (dIdx < yIdx)
                        {
                            dayMonthYearOrder = FormatDayMonthYearOrder.MDY;
                        }
                        else
                        {
                            dayMonthYearOrder = FormatDayMonthYearOrder.YMD;
                        }
                    }
                    else
                    {
                        dayMonthYearOrder = FormatDayMonthYearOrder.unknown;
                    }
                }
                else
                {
                    dayMonthOrder = FormatDayMonthOrder.DM;
                    if (yIdx >= 0)
                    {
                        if (mIdx < yIdx)
                        {
                            dayMonthYearOrder = FormatDayMonthYearOrder.DMY;
                        }
                        else
                        {
                            dayMonthYearOrder = FormatDayMonthYearOrder.YDM;

                        }
                    }
                    else
                    {
                        dayMonthYearOrder = FormatDayMonthYearOrder.unknown;
                    }
                }
            }
            else
            {

                dayMonthYearOrder = FormatDayMonthYearOrder.unknown;
            }
            
        }
        /// <summary>
        /// Registers a longer format that contains this one as a plain substring, e.g. "dd/MM/yyyy"
        /// inside "dd/MM/yyyy HH:mm". A format with the same string and culture is not added twice.
        /// A format that does not contain this one is only logged, not added.
        /// </summary>
        public void AddMoreLongFormat(DateTimeFormat moreLongFormat)
        {
            bool isAdded = moreLongFormats.Any(item => item.format == moreLongFormat.format && item.cultureName == moreLongFormat.cultureName);
            bool isPartFormat = (moreLongFormat.format.Contains(format));
            if (!isAdded && isPartFormat)
            {
                moreLongFormats.Add(moreLongFormat);
            }
            if(!isPartFormat){
                adxUtils.WriteLine("@@@" + string.Format("Format '{0}' is not part of '{1}'", format, moreLongFormat.format), null);
            }
        }
        /// <summary>
        /// Regex.Matches counts non-overlapping hits, so shorter tokens are overcounted inside
        /// longer ones; the subtractions correct this. For "yyyy", yyy matches once and yy twice,
        /// so cYyy = 1 - 1 = 0 and cYy = 2 - 0 - 2 = 0. M and d follow the same scheme, with single
        /// letters reduced by 4, 3 and 2 for each longer token.
        /// </summary>
        public void CalculateMaxMinValueLength()
        {
            
            cSpace = format.Where(x => x == ' ').Count();
            cYyyy = System.Text.RegularExpressions.Regex.Matches(format, @"yyyy").Count;
            cYyy = System.Text.RegularExpressions.Regex.Matches(format, "yyy").Count;
            cYyy = cYyy- cYyyy;
            cYy = System.Text.RegularExpressions.Regex.Matches(format, "yy").Count;
            cYy = cYy- cYyy- (cYyyy*2);
            cMMMM = System.Text.RegularExpressions.Regex.Matches(format, "MMMM").Count;
            cMMM = System.Text.RegularExpressions.Regex.Matches(format, "MMM").Count;
            cMMM = cMMM- cMMMM;
            cMM = System.Text.RegularExpressions.Regex.Matches(format, "MM").Count;
            cMM = cMM- cMMM- (cMMMM*2);
            cM = System.Text.RegularExpressions.Regex.Matches(format, "M").Count;
            cM = cM- (cMMMM*4) - (cMMM*3) - (cMM*2);
            cDddd = System.Text.RegularExpressions.Regex.Matches(format, "dddd").Count;
            cDdd = System.Text.RegularExpressions.Regex.Matches(format, "ddd").Count;
            cDdd = cDdd- cDddd;
            cDd = System.Text.RegularExpressions.Regex.Matches(format, "dd").Count;
            cDd = cDd- cDdd- (cDddd*2);
            cD = System.Text.RegularExpressions.Regex.Matches(format, "d").Count;
            cD = cD- (cDddd*4)- (cDdd*3) -(cDd*2);
            cZzz = System.Text.RegularExpressions.Regex.Matches(format, @"zzz").Count;
            cZ = System.Text.RegularExpressions.Regex.Matches(format, @"z").Count;
            // Quote characters only delimit literal text and never appear in the value, so they
            // are taken off the length.
            cApstr = System.Text.RegularExpressions.Regex.Matches(format, "'").Count + System.Text.RegularExpressions.Regex.Matches(format, "\"").Count;
            // Starts from the format length and replaces each name token's letters with the
            // culture's shortest name length. yyy counts as four digits, and numeric tokens keep
            // their width in the format. For "M/d/yyyy" this gives 8.
            minValueLength = format.Length - cApstr
                - (cYyy*3) + (cYyy*4) //yyy
                - (cMMM*3) + (cMMM*cultureAdv.minLengthShortMonth) //MMM
                - (cMMMM*4) + (cMMMM*cultureAdv.minLengthFullMonth) //MMMM
                - (cDddd*4) + (cDddd*cultureAdv.minLengthFullDay) //dddd
                - (cDdd*3) + (cDdd*cultureAdv.minLengthShortDay) //ddd
                - (cZzz*3) + (cZzz*cultureAdv.minLengthGMT)//zzz
                + ((cZzz==0) ? cZ : 0);//z
            // Like the minimum, but uses the longest names, adds one for a dotted short day name,
            // and counts M and d as two digits each. For "M/d/yyyy": 8 - 1 + 2 - 1 + 2 = 10.
            maxValueLength = format.Length - cApstr
                - (cYyy*3) + (cYyy * 4) //yyy
                - (cMMMM*4) + (cMMMM*cultureAdv.maxLengthFullMonth) //MMMM
                - (cMMM*3) + (cMMM*cultureAdv.maxLengthShortMonth) //MMM
                - (cMM*1) + (cMM*2) //MM
                - (cM*1) + (cM*2) //M
                - (cDddd*4) + (cDddd*cultureAdv.maxLengthFullDay) //dddd
                - (cDdd*3) + (cDdd*(cultureAdv.maxLengthShortDay + (cultureAdv.ShortDayHasPoint ? 1 : 0))) //ddd
                - (cDd*2) + (cDd*2) //dd
                - (cD*1) + (cD*2) //d
                - (cZzz*3) + (cZzz*cultureAdv.maxLengthGMT)//zzz
                + ((cZzz==0) ? cZ : 0);//z
        }
        public bool IsSolidWithoutSeparators
        {
            get
            {
                return _isSolidWithoutSeparators;
            }
        }
        /// <summary>
        /// True when the format has a six-character day/month/year run with no separators, also
        /// inside longer runs: "yyyyMMdd" contains "yyMMdd".
        /// </summary>
        public bool GetSolidWithoutSeparators()
        {
            Regex sdr = new Regex(@"(ddMMyy|MMddyy|yyddMM|yyMMdd)");
            Match matchsdr = sdr.Match(this.format);
            if(matchsdr.Success)
            {
                return true;
            }
            return false;
        }
        public bool IsShortYear
        {
            get
            {
                return _isShortYear;
            }
        }
        public bool IsShortMonth
        {
            get
            {
                return _isShortMonth;
            }
        }
        /// <summary>
        /// Matches yy with no other y on either side, so "dd.MM.yy" gives true and "yyyy" gives
        /// false.
        /// </summary>
        public bool GetIsShortYear()
        {
            Regex sdr = new Regex(@"(?<!y)yy(?!y)");
            Match matchsdr = sdr.Match(this.format); // run the actual match
            if (matchsdr.Success)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True for a numeric month, M or MM standing alone; the name tokens MMM and MMMM give
        /// false.
        /// </summary>
        public bool GetIsShortMonth()
        {
            Regex twoMSpaceRegex = new Regex(@"(?<!M)MM(?!M)");
            Match twoMSpaceMatch = twoMSpaceRegex.Match(this.format); // run the actual match
            Regex oneMSpaceRegex = new Regex(@"(?<!M)M(?!M)");
            Match oneMSpaceMatch = oneMSpaceRegex.Match(this.format); // run the actual match
            if (twoMSpaceMatch.Success || oneMSpaceMatch.Success)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rewrites the format into a regex through ordered text replacements. Longer tokens go
        /// first, so yyyy is consumed before yy, and MMMM before MMM, MM and M. Later steps must
        /// not rewrite what earlier steps inserted, which is why several patterns carry
        /// lookarounds. For an empty format nothing is built and isRegexSupport stays false.
        /// </summary>
        public void CreateRegExp()
        {

            string wordRegExpression = @"\w";
            string letRegExpression = @"\p{L}";

            if (format.Length > 0)
            {
                formatRegex = this.format;
                formatRegex = Regex.Replace(formatRegex, @"(\' Uhr\'|Uhr)", @"(\s*Uhr)");// 20 Uhr
                // Runs early, so each space accepts one or more whitespace characters; no later
                // step matches the inserted \s+.
                formatRegex = formatRegex.Replace(" ", @"(\s+)");
                
                // A run without separators becomes one digit group with no digit on either side,
                // so "yyyyMMdd" needs exactly eight digits. The eight-digit forms go first because
                // they contain the six-digit ones.
                formatRegex = Regex.Replace(formatRegex, "ddMMyyyy", @"(?<!\d)(\d{8})(?!\d)");
                formatRegex = Regex.Replace(formatRegex, "MMddyyyy", @"(?<!\d)(\d{8})(?!\d)");
                formatRegex = Regex.Replace(formatRegex, "yyyyddMM", @"(?<!\d)(\d{8})(?!\d)");
                formatRegex = Regex.Replace(formatRegex, "yyyyMMdd", @"(?<!\d)(\d{8})(?!\d)");

                formatRegex = Regex.Replace(formatRegex, "ddMMyy", @"(?<!\d)(\d{6})(?!\d)");
                formatRegex = Regex.Replace(formatRegex, "MMddyy", @"(?<!\d)(\d{6})(?!\d)");
                formatRegex = Regex.Replace(formatRegex, "yyddMM", @"(?<!\d)(\d{6})(?!\d)");
                formatRegex = Regex.Replace(formatRegex, "yyMMdd", @"(?<!\d)(\d{6})(?!\d)");
                
                // A year next to a slash, dash or dot forbids a digit on its other side; in
                // "dd/MM/yyyy" the year group cannot be followed by a fifth digit.
                if (cYyyy > 0)
                {
                    formatRegex = Regex.Replace(formatRegex, @"(?<=\/|-|\.)yyyy", @"(\d{4})(?!\d)");
                    formatRegex = Regex.Replace(formatRegex, @"yyyy(?=\/|-|\.)", @"(?<!\d)(\d{4})");
                    formatRegex = Regex.Replace(formatRegex, "yyyy", @"(\d{4})");
                }
                if (cYyy > 0)
                {
                    formatRegex = string.Format("{0}", formatRegex.Replace("yyy", @"(\d{4})"));
                }
                if (cYy > 0)
                {
                    formatRegex = Regex.Replace(formatRegex, @"(?<=\/|-|\.)yy", @"(\d{2})(?!\d)");
                    formatRegex = Regex.Replace(formatRegex, @"yy(?=\/|-|\.)", @"(?<!\d)(\d{2})");
                    formatRegex = Regex.Replace(formatRegex, "yy", @"(\d{2})");
                }
                // Name tokens become \w with the culture's length range, e.g. MMMM for en-US gives
                // \w{3,9}.
                if (cMMMM > 0)
                {
                    formatRegex = 
                       
                       
                       string.Format("{0}", formatRegex.Replace("MMMM", 
                       string.Format(@"({0}{{{1},{2}}})", wordRegExpression, this.cultureAdv.minLengthFullMonth, this.cultureAdv.maxLengthFullMonth)));
                }
                if (cMMM > 0)
                {
                    // For a dotted culture, the inserted "(.?)" is turned by the later dot step
                    // into an optional literal dot after the short name.
                    formatRegex =
                        string.Format("{0}",
                        formatRegex.Replace("MMM", string.Format(@"({0}{{{1},{2}}}{3})", wordRegExpression, this.cultureAdv.minLengthShortMonth, this.cultureAdv.maxLengthShortMonth, this.cultureAdv.ShortMonthHasPoint ? @"(.?)":"")));
                }
                // Same separator handling as for years, with one or two digits.
                if (cMM > 0)
                {
                    formatRegex = Regex.Replace(formatRegex, @"(?<=\/|-|\.)MM", @"(\d?\d)(?!\d)");
                    formatRegex = Regex.Replace(formatRegex, @"MM(?=\/|-|\.)", @"(?<!\d)(\d?\d)");
                    formatRegex = Regex.Replace(formatRegex, "MM", @"(\d?\d)");
                }
                if (cM > 0)
                {
                    // Single M not inside GMT becomes exactly one digit with no digit beside it.
                    formatRegex = Regex.Replace(formatRegex, @"(?<!G)M(?!T)", @"(?<!\d)(\d)(?!\d)");
                }
                if (cDddd > 0)
                {
                    formatRegex = 
                        string.Format("{0}", 
                        formatRegex.Replace("dddd", string.Format(@"({0}{{{1},{2}}})", wordRegExpression, this.cultureAdv.minLengthFullDay, this.cultureAdv.maxLengthFullDay)));
                }
                if (cDdd > 0)
                {
                    formatRegex =
                        string.Format("{0}",
                        formatRegex.Replace("ddd", string.Format(@"({0}{{{1},{2}}}{3})", wordRegExpression, cultureAdv.minLengthShortDay, cultureAdv.maxLengthShortDay, cultureAdv.ShortDayHasPoint ? @"(.?)":"")));
                }
                if (cDd > 0)
                {
                    formatRegex = Regex.Replace(formatRegex, @"(?<=\/|-|\.)dd", @"(\d?\d)(?!\d)");
                    formatRegex = Regex.Replace(formatRegex, @"dd(?=\/|-|\.)", @"(?<!\d)(\d?\d)");
                    formatRegex = Regex.Replace(formatRegex, "dd", @"(\d?\d)");
                }
                if (cD > 0)
                {
                    // The lookbehind skips the d of every \d inserted above.
                    formatRegex = Regex.Replace(formatRegex, @"(?<!\\)d", @"(?<!\d)(\d{1,2})(?!\d)");
                }
                // Hours are rewritten only when a colon follows, so h or H elsewhere is not
                // rewritten here.
                formatRegex = Regex.Replace(formatRegex, @"hh(?=:|\':')", @"(\d\d)");
                formatRegex = Regex.Replace(formatRegex, @"HH(?=:|\':')", @"(\d\d)");
                formatRegex = Regex.Replace(formatRegex, @"h(?=:|\':')", @"(\d?\d)");
                formatRegex = Regex.Replace(formatRegex, @"H(?=:|\':')", @"(\d?\d)");
                // Minutes and seconds must be two digits.
                formatRegex = Regex.Replace(formatRegex, "mm", @"(\d\d)");
                formatRegex = Regex.Replace(formatRegex, "ss", @"(\d\d)");
                formatRegex = Regex.Replace(formatRegex, "tt", @"([AaPp][Mm])");
                formatRegex = Regex.Replace(formatRegex, "ffffff", @"(\d{6})");
                formatRegex = Regex.Replace(formatRegex, "fff", @"(\d{3})");
                // zzz goes before z. The offset groups insert "(:)" and "(\+|-)", which the colon
                // and dash steps below skip through their lookarounds.
                formatRegex = Regex.Replace(formatRegex, "zzz", @"((\+|-)\d{2}(:)\d{2})");
                formatRegex = Regex.Replace(formatRegex, "z", @"((\+|-)\d)");
                formatRegex = Regex.Replace(formatRegex, @"(\'GMT\'|GMT)", @"(GMT)");
                formatRegex = Regex.Replace(formatRegex, @"(?<!\()(:|\':\')(?!\))", @"(\s*)(:)(\s*)");
                // The lookbehind keeps the T of GMT, so only a standalone T, as in
                // "yyyy-MM-dd'T'HH:mm", becomes the literal T group.
                formatRegex = Regex.Replace(formatRegex, @"(?<!GM)(\'T\'|T)", @"(T)");
                formatRegex = Regex.Replace(formatRegex, @"(?<!\+\|)(\'-\'|-)", @"(\s*)(-)(\s*)");
                formatRegex = Regex.Replace(formatRegex, @"(\'Z\'|Z)", @"(Z)");
                formatRegex = Regex.Replace(formatRegex, @"(?<!\\)(\.)", @"(\.)");
                // The guards skip commas inside the {min,max} quantifiers inserted for name
                // tokens.
                formatRegex = Regex.Replace(formatRegex, @"(?<!{\d+)(,)(?!\d+})", @"(,)");// ddd,MMM d, yyyy
                // A slash may have spaces on either side.
                formatRegex = Regex.Replace(formatRegex, @"(?<!\(\\)(/)", @"(\s*)(\/)(\s*)");
                // Swaps the \w of name tokens for \p{L}, so digits and underscores no longer count
                // as name characters.
                formatRegex = Regex.Replace(formatRegex, @"\\w", letRegExpression);

                isRegexSupport = true;
            }
        }
        /// <summary>
        /// True when the text is shorter than minValueLength or longer than maxValueLength; both
        /// bounds are inclusive.
        /// </summary>
        public bool OutLength(string strDate)
        {
            return
                strDate.Length > maxValueLength
                || strDate.Length < minValueLength;
        }
        /// <summary>
        /// Looks for this format inside longer text. The matched part must fit the length bounds.
        /// Every occurrence of it in the input is then replaced by this format string, giving a
        /// format that keeps the surrounding text: "on 12/05/2023" with "dd/MM/yyyy" gives "on
        /// dd/MM/yyyy". That derived format uses the default en-US culture. It is kept in
        /// regexFormat only if the whole input fits its bounds.
        /// </summary>
        public bool GetRegexFormats(string strDate)
        {

                if (isRegexSupport)
                {

                    Regex regex = new Regex(formatRegex);
                    Match match = regex.Match(strDate); // run the actual match
                    if (match.Success)
                    {
                        if (
                                match.Value.Length > maxValueLength
                                || match.Value.Length < minValueLength
                            )
                        {
                            return false;
                        }
                        regexFormat = new DateTimeFormat(strDate.Replace(match.Value, this.format), false);
                        if (regexFormat.OutLength(strDate))
                        {
                            regexFormat = null;
                            return false;
                        }
                        return true;
                    }
                    return false;

                }
            return false;


        }
        /// <summary>
        /// Returns false when the input already fits this format's bounds, with no regex work.
        /// Otherwise, with a regex, a derived format built as in GetRegexFormats is appended to
        /// newFormats when it accepts the input, and false is returned. True means the match or the
        /// derived format was rejected. Without a regex, the length test has already failed, so it
        /// returns true.
        /// </summary>
        public bool OutLengthWithRegexExtractedDate(List<DateTimeFormat> newFormats, string strDate)
        {
            if (OutLength(strDate))
            {
                if (isRegexSupport)
                {

                    Regex regex = new Regex(formatRegex);
                    Match match = regex.Match(strDate); // run the actual match
                    if (match.Success)
                    {
                        if (
                                match.Value.Length > maxValueLength
                                || match.Value.Length < minValueLength
                            )
                        {
                            return true;
                        }
                        regexFormat = new DateTimeFormat(strDate.Replace(match.Value, this.format), false);
                        if (regexFormat.OutLength(strDate))
                        {
                            regexFormat = null;
                            return true;
                        }
                        newFormats.Add(regexFormat);
                        return false;
                    }
                    return false;

                }
                else
                {
                    return strDate.Length > maxValueLength
                                            || strDate.Length < minValueLength;
                }
            }
            return false;
        }
        /// <summary>
        /// Prefixes formats of other cultures with their culture name, e.g. "[de-DE] dd.MM.yyyy".
        /// </summary>
        public override string ToString()
        {
            return (cultureName != "en-US" ? "[" + cultureName + "] " : "") + format;
        }
    }

}
