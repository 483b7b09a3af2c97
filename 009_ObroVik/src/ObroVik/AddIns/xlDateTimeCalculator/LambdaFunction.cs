/*
 * Builds the text of Excel LAMBDA formulas for date and time arithmetic and for formatting date
 * differences, and turns each one into a formula string that the running Excel instance accepts.
 * Each LambdaFunction pairs a defined name with a readable LambdaFormatted body. The Lambda
 * property compacts that body, and LambdaPrepared then swaps in the host's separators and
 * translates English function names through the locale tables. Inside Excel the definitions call
 * each other: abDateDiff routes a format code to one _ab...Diff layout helper, and that helper
 * joins sign, count and label pieces built on DATEDIF. The static fields must keep their textual
 * order, because later initializers read earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    /// <summary>
    /// One named Excel LAMBDA: its defined name, its readable source, flags for how it is exposed,
    /// and the two formula strings derived from the source. Instances are built with object
    /// initializers. Every static definition in this class sets isLibrary, so that flag alone does
    /// not tell helpers from public functions.
    /// </summary>
    public class LambdaFunction
    {

        /// <summary>
        /// Set only through the constructor. When true, the Lambda getter also runs the
        /// replacements list to shorten parameter names. Definitions built with the parameterless
        /// form of the constructor get false.
        /// </summary>
        private bool usereplacements;

        /// <summary>
        /// English name table. It is the search side of every translation in LambdaPrepared and the
        /// fallback when the Excel culture has no entry of its own. It must stay declared above
        /// XLOOKUP_Names, because static field initializers run in textual order and XLOOKUP_Names
        /// reads this field; declared below, it would still hold the default KeyValuePair there.
        /// The English names are plain capital letters, which matters because ReplaceWholeWord puts
        /// them into a regex pattern without escaping.
        /// </summary>
        public static KeyValuePair<string, DateTimeCalculatorFunctions> EN_FuncNames = new KeyValuePair<string, DateTimeCalculatorFunctions>("en", new DateTimeCalculatorFunctions
        {
            XLOOKUP = "XLOOKUP",
            DATEDIF = "DATEDIF",
            IF = "IF",
            AND = "AND",
            INT = "INT",
            MOD = "MOD",
            OR = "OR",
            NOT = "NOT",
            TEXT = "TEXT",
            ABS = "ABS",
            HOUR = "HOUR",
            MINUTE = "MINUTE",
            SECOND = "SECOND",
            YEAR = "YEAR",
            MONTH = "MONTH",
            DAY = "DAY",
            EXACT = "EXACT",
            SUBSTITUTE = "SUBSTITUTE",
            IFERROR = "IFERROR",
            INDIRECT = "INDIRECT",
            TRUE = "TRUE",
            FALSE = "FALSE"
        });

        /// <summary>
        /// Locale tables keyed by two-letter ISO language code. LambdaPrepared compares each key
        /// exactly, and case-sensitively, with the Excel culture's TwoLetterISOLanguageName, so
        /// keys must stay lowercase like "de". If two entries shared a key, First would take the
        /// earlier one. A language with no entry here, such as Spanish "es", falls back to English.
        /// Each entry sets all 22 names that LambdaPrepared translates.
        /// </summary>
        public static List<KeyValuePair<string, DateTimeCalculatorFunctions>> XLOOKUP_Names = new List<KeyValuePair<string, DateTimeCalculatorFunctions>>
        {
            EN_FuncNames, //the firt locale is EN, must be allways on the first place
            new KeyValuePair<string, DateTimeCalculatorFunctions>("ru", new DateTimeCalculatorFunctions{
                XLOOKUP = "ПРОСМОТРX",
                DATEDIF = "РАЗНДАТ",
                IF = "ЕСЛИ",
                AND = "И",
                INT = "ЦЕЛОЕ",
                MOD = "ОСТАТ",
                OR = "ИЛИ",
                NOT = "НЕ",
                TEXT = "ТЕКСТ",
                ABS = "ABS",
                HOUR = "ЧАС",
                MINUTE = "МИНУТЫ",
                SECOND = "СЕКУНДЫ",
                YEAR = "ГОД",
                MONTH = "МЕСЯЦ",
                DAY = "ДЕНЬ",                
                EXACT = "СОВПАД",
                SUBSTITUTE = "ПОДСТАВИТЬ",
                IFERROR = "ЕСЛИОШИБКА",
                INDIRECT = "ДВССЫЛ",
                TRUE = "ИСТИНА",
                FALSE = "ЛОЖЬ"
            }),
            new KeyValuePair<string, DateTimeCalculatorFunctions>("de", new DateTimeCalculatorFunctions{
                XLOOKUP = "XVERWEIS",
                DATEDIF = "DATEDIF",
                IF = "WENN",
                AND = "UND",
                INT = "GANZZAHL",
                MOD = "REST",
                OR = "ODER",
                NOT = "NICHT",
                TEXT = "TEXT",
                ABS = "ABS",
                HOUR = "STUNDE",
                MINUTE = "MINUTE",
                SECOND = "SEKUNDE",
                YEAR = "JAHR",
                MONTH = "MONAT",
                DAY = "TAG",
                EXACT = "IDENTISCH",
                SUBSTITUTE = "WECHSELN",
                IFERROR = "WENNFEHLER",
                INDIRECT = "INDIREKT",
                TRUE = "WAHR",
                FALSE = "FALSCH"
            }),
            new KeyValuePair<string, DateTimeCalculatorFunctions>("fr", new DateTimeCalculatorFunctions{
                XLOOKUP = "RECHERCHEX",
                DATEDIF = "DATEDIF",
                IF = "SI",
                AND = "ET",
                INT = "ENT",
                MOD = "MOD",
                OR = "OU",
                NOT = "NON",
                TEXT = "TEXTE",
                ABS = "ABS",
                HOUR = "HEURE",
                MINUTE = "MINUTE",
                SECOND = "SECONDE",
                YEAR = "ANNEE",
                MONTH = "MOIS",
                DAY = "JOUR",
                EXACT = "EXACT",
                SUBSTITUTE = "SUBSTITUE",
                IFERROR = "SIERREUR",
                INDIRECT = "INDIRECT",
                TRUE = "VRAI",
                FALSE = "FAUX"
            }),
            new KeyValuePair<string, DateTimeCalculatorFunctions>("pl", new DateTimeCalculatorFunctions{
                XLOOKUP = "X.WYSZUKAJ",
                DATEDIF = "DATA.RÓŻNICA",
                IF = "JEŻELI",
                AND = "ORAZ",
                INT = "ZAOKR.DO.CAŁK",
                MOD = "MOD",
                OR = "LUB",
                NOT = "NIE",
                TEXT = "TEKST",
                ABS = "MODUŁ.LICZBY",
                HOUR = "GODZINA",
                MINUTE = "MINUTA",
                SECOND = "SEKUNDA",
                YEAR = "ROK",
                MONTH = "MIESIĄC",
                DAY = "DZIEŃ",
                EXACT = "PORÓWNAJ",
                SUBSTITUTE = "PODSTAW",
                IFERROR = "JEŻELI.BŁĄD",
                INDIRECT = "ADR.POŚR",
                TRUE = "PRAWDA",
                FALSE = "FAŁSZ"
            })
        };

        /// <summary>
        /// Replaces oldword only where it stands as a whole word, with the regex boundary \b on
        /// each side. Letters, digits and underscores all count as word characters, so IF inside
        /// IFERROR and TEXT inside TEXTE are left alone. The match is case-sensitive, so DATEDIF
        /// does not touch the helper name _abDateDifAbs, and TEXT does not touch the parameter
        /// textlabel. oldword goes into the pattern as is and must contain no regex metacharacters.
        /// newword is read as a replacement pattern and must contain no '$' substitutions. All
        /// names in the tables meet both rules.
        /// </summary>
        public static string ReplaceWholeWord(string input, string oldword, string newword)
        {
            // With oldword IF and newword WENN, "IF(IFERROR(x,1),TRUE,FALSE)" becomes
            // "WENN(IFERROR(x,1),TRUE,FALSE)". IFERROR keeps its English form until its own pass.
            return Regex.Replace(input, string.Format("\\b{0}\\b", oldword), newword);
        }

        /// <summary>
        /// _abDateValue turns its argument into a date in three tries. First INDIRECT, so text that
        /// names a cell is read from that cell. If that errors, DATEVALUE on date text. If that
        /// errors too, the argument is returned unchanged, so a date serial number passes straight
        /// through. abDateAdd and abDateSub call it for each of the year, month and day parts.
        /// DATEVALUE is not in the translation tables, so LambdaPrepared leaves it in English.
        /// </summary>
        public static LambdaFunction abDateValue = new LambdaFunction
        {
            isLibrary = true,
            Name = "_abDateValue",
            LambdaFormatted = @"LAMBDA(date,
                    IFERROR(INDIRECT(date),IFERROR(DATEVALUE(date),date))
                )"
        };

        /// <summary>
        /// Same three-step fallback as _abDateValue, with TIMEVALUE in the middle, so time text
        /// such as "14:30" parses to a fraction of a day. abDateAdd and abDateSub pass the result
        /// to HOUR, MINUTE and SECOND. Those read only the fractional part, so a full date-time
        /// serial also yields its time of day.
        /// </summary>
        public static LambdaFunction abTimeValue = new LambdaFunction
        {
            isLibrary = true,
            Name = "_abTimeValue",
            LambdaFormatted = @"LAMBDA(time,
                    IFERROR(INDIRECT(time),IFERROR(TIMEVALUE(time),time))
                )"
        };

        /// <summary>
        /// Adds calendar and clock offsets to a date. The date part is rebuilt with DATE from
        /// YEAR+years, MONTH+months and DAY+weeks*7+days, and Excel's DATE rolls over out-of-range
        /// months and days. For example, adding 1 month to 31 Jan 2024 gives DATE(2024,2,31), which
        /// Excel moves to 2 Mar 2024. The time is added as day fractions: hours/24, minutes/1440,
        /// seconds/86400. So HOUR 23 plus 2 hours adds 25/24 and carries into the next day.
        /// </summary>
        public static LambdaFunction abDateAdd = new LambdaFunction
        {
            VisibleInWorkbook = true,
            isLibrary = true,
            Name = "abDateAdd",
            LambdaFormatted = @"LAMBDA(date, years, months, weeks, days, hours, minutes, seconds,
                    DATE(YEAR(_abDateValue(date))+years,MONTH(_abDateValue(date))+months,DAY(_abDateValue(date))+weeks*7+days)+(HOUR(_abTimeValue(date))+hours)/24+(MINUTE(_abTimeValue(date))+minutes)/1440+(SECOND(_abTimeValue(date))+seconds)/86400
                )"
        };

        /// <summary>
        /// Mirror of abDateAdd with every offset subtracted. DATE absorbs underflow the same way:
        /// taking 3 months from 15 Jan 2024 gives DATE(2024,-2,15), which Excel resolves to 15 Oct
        /// 2023. Clock parts subtract as day fractions, so a negative hour total moves the result
        /// back into the previous day instead of raising an error.
        /// </summary>
        public static LambdaFunction abDateSub = new LambdaFunction
        {
            VisibleInWorkbook = true,
            isLibrary = true,
            Name = "abDateSub",
            LambdaFormatted = @"LAMBDA(date, years, months, weeks, days, hours, minutes, seconds,
                    DATE(YEAR(_abDateValue(date))-years,MONTH(_abDateValue(date))-months,DAY(_abDateValue(date))-weeks*7-days)+(HOUR(_abTimeValue(date))-hours)/24+(MINUTE(_abTimeValue(date))-minutes)/1440+(SECOND(_abTimeValue(date))-seconds)/86400
                )"
        };

        /// <summary>
        /// Age-style wrapper around abDateDiff. It forwards its own six arguments and fixes the
        /// rest: negative TRUE, excludeyears FALSE, excludemonths FALSE. The result therefore
        /// carries a minus sign when date1 is later than date2, and the exclude flags never drop
        /// the leading year or month units of the chosen format.
        /// </summary>
        public static LambdaFunction abDateAge = new LambdaFunction
        {
            VisibleInWorkbook = true,
            isLibrary = true,
            Name = "abDateAge",
            LambdaFormatted = @"
                LAMBDA(format, date1, date2, textlabel, dontshowzerro, compact, abDateDiff(format, date1, date2, textlabel, dontshowzerro, TRUE, compact, FALSE, FALSE)
            )"
        };

        /// <summary>
        /// Format comparison used by every branch of abDateDiff. It is TRUE when the two texts are
        /// EXACT, or EXACT after removing spaces. The Lambda getter turns each '~' here into a
        /// space, so the SUBSTITUTE calls strip spaces. EXACT is case-sensitive, which keeps 'M'
        /// (months) apart from 'm' (minutes). Example: a user format "Y+M+D" and the branch text "Y
        /// + M + D" fail the first EXACT but match once both lose their spaces. The Excel name
        /// _abCmpFrmt differs from the field name, and abDateDiff reads .Name so the two stay in
        /// step.
        /// </summary>
        public static LambdaFunction _abCompareFormat = new LambdaFunction
        {
            isLibrary = true,
            Name = "_abCmpFrmt",
            LambdaFormatted = "LAMBDA(value1, value2, IF(OR(EXACT(value1, value2),EXACT(SUBSTITUTE(value1, '~', ''), SUBSTITUTE(value2, '~', ''))), TRUE, FALSE))"
        };

        /// <summary>
        /// Public entry point. It picks a layout by format code and forwards to one _ab...Diff
        /// helper. The codes are tested in a fixed chain of nested IFs, each through _abCmpFrmt,
        /// and the first match wins. A code that matches none returns the fallback text. Only the
        /// month and year layouts receive excludeyears or excludemonths, and each gets just the
        /// flags it declares; _abYearsWeeksDiff, for example, gets excludeyears but not
        /// excludemonths. The compare name is interpolated from _abCompareFormat.Name, which works
        /// only because that field is initialized above this one.
        /// </summary>
        public static LambdaFunction abDateDiff = new LambdaFunction
        {
            VisibleInWorkbook = true,
            isLibrary = true,
            Name = "abDateDiff",
            LambdaFormatted = $@"
                LAMBDA(format, date1, date2, textlabel, dontshowzerro, negative, compact, excludeyears, excludemonths,
                    IF(
                        {_abCompareFormat.Name}(format, 'D'),
                        _abDaysDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                        IF(
                            {_abCompareFormat.Name}(format, 'D~+~h~+~m'),
                            _abDaysHoursMinutesDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                            IF(
                                {_abCompareFormat.Name}(format, 'D~+~h~+~m~+~s'),
                                _abDaysHoursMinutesSecondsDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                                IF(
                                    {_abCompareFormat.Name}(format, 'h'),
                                    _abHoursDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                                    IF(
                                        {_abCompareFormat.Name}(format, 'm'),
                                        _abMinutesDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                                        IF(
                                            {_abCompareFormat.Name}(format, 'h~+~m'),
                                            _abHoursMinutesDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                                            IF(
                                                {_abCompareFormat.Name}(format, 'h~+~m~+~s'),
                                                _abHoursMinutesSecondsDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                                                IF(
                                                    {_abCompareFormat.Name}(format,'W~+~D'),
                                                    _abWeeksDaysDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                                                    IF(
                                                        {_abCompareFormat.Name}(format,'W'),
                                                        _abOnlyWeeksDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                                                        IF(
                                                            {_abCompareFormat.Name}(format,'M~+~W~+~D'),
                                                            _abMonthsWeeksDaysDiff(date1, date2, textlabel, dontshowzerro, negative, compact, excludemonths),
                                                            IF(
                                                                {_abCompareFormat.Name}(format, 'M~+~D'),
                                                                _abMonthsDaysDiff(date1, date2, textlabel, dontshowzerro, negative, compact, excludemonths),
                                                                IF(
                                                                    {_abCompareFormat.Name}(format, 'M~+~W'),
                                                                    _abMonthsWeeksDiff(date1, date2, textlabel, dontshowzerro, negative, compact, excludemonths),
                                                                    IF(
                                                                        {_abCompareFormat.Name}(format, 'M'),
                                                                        _abMonthsDiff(date1, date2, textlabel, dontshowzerro, negative, compact),
                                                                        IF(
                                                                            {_abCompareFormat.Name}(format, 'Y~+~M~+~W~+~D'),
                                                                            _abYearsMonthsWeeksDaysDiff(
                                                                                date1,
                                                                                date2,
                                                                                textlabel,
                                                                                dontshowzerro,
                                                                                negative,
                                                                                compact,
                                                                                excludeyears,
                                                                                excludemonths
                                                                            ),
                                                                            IF(
                                                                                {_abCompareFormat.Name}(format,'Y~+~W~+~D'),
                                                                                _abYearsWeeksDaysDiff(
                                                                                    date1,
                                                                                    date2,
                                                                                    textlabel,
                                                                                    dontshowzerro,
                                                                                    negative,
                                                                                    compact,
                                                                                    excludeyears
                                                                                ),
                                                                                IF(
                                                                                    {_abCompareFormat.Name}(format, 'Y~+~M~+~D'),
                                                                                    _abYearsMonthsDaysDiff(
                                                                                        date1,
                                                                                        date2,
                                                                                        textlabel,
                                                                                        dontshowzerro,
                                                                                        negative,
                                                                                        compact,
                                                                                        excludeyears,
                                                                                        excludemonths
                                                                                    ),
                                                                                    IF(
                                                                                        {_abCompareFormat.Name}(format, 'Y~+~M~+~W'),
                                                                                        _abYearsMonthsWeeksDiff(
                                                                                            date1,
                                                                                            date2,
                                                                                            textlabel,
                                                                                            dontshowzerro,
                                                                                            negative,
                                                                                            compact,
                                                                                            excludeyears,
                                                                                            excludemonths
                                                                                        ),
                                                                                        IF(
                                                                                            {_abCompareFormat.Name}(format,'Y~+~D'),
                                                                                            _abYearsDaysDiff(
                                                                                                date1,
                                                                                                date2,
                                                                                                textlabel,
                                                                                                dontshowzerro,
                                                                                                negative,
                                                                                                compact,
                                                                                                excludeyears
                                                                                            ),
                                                                                            IF(
                                                                                                {_abCompareFormat.Name}(format,'Y~+~W'),
                                                                                                _abYearsWeeksDiff(
                                                                                                    date1,
                                                                                                    date2,
                                                                                                    textlabel,
                                                                                                    dontshowzerro,
                                                                                                    negative,
                                                                                                    compact,
                                                                                                    excludeyears
                                                                                                ),
                                                                                                IF(
                                                                                                    {_abCompareFormat.Name}(format,'Y~+~M'),
                                                                                                    _abYearsMonthsDiff(
                                                                                                        date1,
                                                                                                        date2,
                                                                                                        textlabel,
                                                                                                        dontshowzerro,
                                                                                                        negative,
                                                                                                        compact,
                                                                                                        excludeyears
                                                                                                    ),
                                                                                                    IF(
                                                                                                        {_abCompareFormat.Name}(format,'Y'),
                                                                                                        _abYearsDiff(
                                                                                                            date1,
                                                                                                            date2,
                                                                                                            textlabel,
                                                                                                            dontshowzerro,
                                                                                                            negative,
                                                                                                            compact
                                                                                                        ),
                                                                                                        'UNKNOWN FORMAT'
                                                                                                    )
                                                                                                )
                                                                                            )
                                                                                        )
                                                                                    )
                                                                                )
                                                                            )
                                                                        )
                                                                    )
                                                                )
                                                            )
                                                        )
                                                    )
                                                )
                                            )
                                        )
                                    )
                                )
                            )
                        )
                    )
                )
                "
        };

        /// <summary>
        /// Backing field for Lambdas; null until the property is first read.
        /// </summary>
        private static List<LambdaFunction> _lambdas = null;
        /// <summary>
        /// Exposes the full set of definitions, in this order: _abCmpFrmt and _abDateDifAbs, then
        /// the unit-label lookups, the sign, count and label helpers, the layout helpers, and the
        /// public functions last. _abDateDifAbs passes the earlier date to DATEDIF first, so every
        /// unit is measured the same way whichever date is larger. Callers get the same list object
        /// as the private functions field, not a copy, so adding or removing items through it
        /// changes the shared static list.
        /// </summary>
        public static List<LambdaFunction> Lambdas
        {
            // Each layout helper in the list joins sign & count & label for each unit. Example for
            // _abYearsMonthsDiff with date1 20 Apr 2022, date2 15 Jan 2020, negative TRUE,
            // textlabel FALSE, dontshowzerro FALSE. DATEDIF gives 2 for 'y' and 3 for 'ym'. The
            // sign is "-" because date1 is later and years are above zero. The years label falls
            // back to its separator argument Consts.Separator, and the months label to ''. The
            // result is "-2", the separator, then "3".
            get
            {
                // functions is a static field, so its initializer has run by the time this getter
                // reads the static field _lambdas. The null check only decides whether to adopt
                // that list.
                if (_lambdas == null)
                {
                    // Stores a reference to the functions list; from here on, _lambdas and
                    // functions name the same object.
                    _lambdas = functions;
                }

                // Time layouts in the returned list count across whole days, as
                // INT(ABS(date1-date2))*24 + HOUR(ABS(date1-date2)). A gap of 1.5 days gives 24 +
                // 12 = 36 hours, shown as "36". A gap of 0.25 days gives 6, which TEXT pads to
                // "06" when neither textlabel nor compact is set.
                return _lambdas;
            }
        }


        /// <summary>
        /// Parameter-name shortenings, applied by the Lambda getter only when usereplacements is
        /// true. Each pair is a plain, case-sensitive substring replacement, run in list order over
        /// the already compacted text. So "format" becomes "fmt" and "compact" becomes "cmpt"
        /// wherever those lowercase letters appear, even inside longer words. Helper names such as
        /// _abLbCompactOne are untouched because their C is uppercase. The date1, date2 and
        /// excludemonths pairs map to themselves and change nothing. Each instance holds its own
        /// list.
        /// </summary>
        public List<KeyValuePair<string, string>> replacements = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("date1", "date1"),
            new KeyValuePair<string, string>("date2", "date2"),
            new KeyValuePair<string, string>("format", "fmt"),
            new KeyValuePair<string, string>("textlabel", "lbl"),
            new KeyValuePair<string, string>("dontshowzerro", "dsz"),
            new KeyValuePair<string, string>("negative", "neg"),
            new KeyValuePair<string, string>("compact", "cmpt"),
            new KeyValuePair<string, string>("excludeyears", "noy"),
            new KeyValuePair<string, string>("excludemonths", "excludemonths"),
        };

        /// <summary>
        /// The only place that sets usereplacements. The static definitions use object initializers
        /// with this constructor's default, so their Lambda text is built without replacements.
        /// </summary>
        public LambdaFunction(bool usereplacements = false)
        {
            this.usereplacements = usereplacements;
        }

        /// <summary>
        /// Marks the definitions meant to be offered to workbook users. Among the static
        /// definitions, only abDateAdd, abDateSub, abDateAge and abDateDiff set it; every helper
        /// keeps false.
        /// </summary>
        public bool VisibleInWorkbook = false;
        /// <summary>
        /// Set on every static definition, helpers and public functions alike, so VisibleInWorkbook
        /// is the flag that separates them.
        /// </summary>
        public bool isLibrary = false;
        /// <summary>
        /// The Excel defined name the LAMBDA is stored under and called by. Bodies call each other
        /// by these exact names, so renaming one means updating every body that calls it. Helper
        /// names start with an underscore; the four public names do not.
        /// </summary>
        public string Name;
        /// <summary>
        /// Readable source of the LAMBDA, with layout whitespace allowed. Use single quotes or, in
        /// verbatim strings, doubled quotes for Excel text; '~' for a space that must survive;
        /// commas between arguments; semicolons between array items; and English function names.
        /// Lambda and LambdaPrepared are both derived from this text.
        /// </summary>
        public string LambdaFormatted;
        public string CallFunction;
        public bool ExistsInWorkbook;
        /// <summary>
        /// Compacted form of LambdaFormatted, rebuilt on every read.
        /// </summary>
        public string Lambda
        {
            get
            {
                // The order of these replacements matters. CR-LF pairs go first, then every single
                // quote becomes a double quote, then every space is deleted, and only then does
                // '~' become a space. Deleting spaces removes indentation and spaces inside quoted
                // text alike, so any space meant for Excel must be written as '~'. Example:
                // "IF(compact, '~'&x&'~', y)" becomes IF(compact," "&x&" ",y). Swapping the last
                // two steps would delete those spaces again. Only the CR-LF pair is removed; a
                // lone LF or a tab stays in the text.
                var formatted = LambdaFormatted.Replace("\r\n", "").Replace("'", "\"").Replace(" ", "")
                    .Replace("~", " ");
                // Runs after compaction, so keys match parameter names with no spaces around them.
                if (usereplacements)
                {
                    foreach (var pair in replacements)
                    {
                        // Each pass works on the output of the one before, so a later key can also
                        // match text that an earlier value produced.
                        formatted = formatted.Replace(pair.Key, pair.Value);
                    }
                }
                return formatted;
            }
        }

        /// <summary>
        /// Checked at the start of LambdaPrepared; starts false, and while it stays false the text
        /// is rebuilt on every read.
        /// </summary>
        private bool isLambdaPrepared = false;
        /// <summary>
        /// Holds the last string built by LambdaPrepared, including its leading '='.
        /// </summary>
        private string preparedLambda;
        /// <summary>
        /// Formula text ready for the running Excel: the compacted Lambda with separators and
        /// function names adapted to the host, prefixed with '='. It reads the application's
        /// international settings and culture through adxExcelUtils.Application, so it can only be
        /// built once that object is available.
        /// </summary>
        public string LambdaPrepared
        {
            get
            {
                // When the flag is set, the stored text is returned as is, and the current Excel
                // settings are not read again.
                if (isLambdaPrepared)
                {
                    return preparedLambda;
                }

                // Starts from the compacted text, where quotes are already double quotes and each
                // '~' is already a space.
                var prepared = Lambda;

                // Semicolons in the bodies separate items of array constants, such as
                // {'Y';'YM';...} in the unit-label lookups, so they become the host's
                // xlColumnSeparator character. This must run before the comma step. If the list
                // separator is ';', converting commas first would create new semicolons, and this
                // step would then turn them into column separators.
                prepared = prepared.Replace(";", adxExcelUtils.Application.excelApp.get_International(XlApplicationInternational.xlColumnSeparator).ToString());
                // Commas separate LAMBDA parameters and function arguments, so they become
                // xlListSeparator; every comma is replaced, including any inside quoted text.
                // Example with list separator ';' and column separator '\':
                // XLOOKUP(unit,{"Y";"YM"},...) becomes XLOOKUP(unit;{"Y"\"YM"};...).
                prepared = prepared.Replace(",", adxExcelUtils.Application.excelApp.get_International(XlApplicationInternational.xlListSeparator).ToString());

                // Starts from English, so a usable table is in place even if the lookup below
                // throws.
                KeyValuePair<string, DateTimeCalculatorFunctions> localfunctions = EN_FuncNames;
                try
                {
                    // First throws when no key equals the culture's two-letter language name, and
                    // the catch below turns that into the English fallback. For a German culture
                    // the key "de" matches, and WENN, UND, ODER and the rest are used.
                    localfunctions = XLOOKUP_Names //we work with only EN functions - so we need translate them
                        .Where(p => p.Key == adxExcelUtils.Application.excelCulture.TwoLetterISOLanguageName)
                        .First();
                }
                catch (Exception)
                {
                    // Catches any exception thrown inside the try, including one from reading
                    // excelCulture, not only a missing entry.
                    localfunctions = EN_FuncNames; //as default EN if our language not exists in list (just in case)
                }

                // Each of the 22 table fields is replaced in turn by its localized form, as a
                // whole word. For English each pair is identical and the text does not change.
                // Names outside the tables, such as LAMBDA, DATE, DATEVALUE, TIMEVALUE and every
                // helper name, pass through as written. Because each step works on the previous
                // result, a translated name that contained a later English name as a whole word
                // would be translated again; none of the tables does.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.XLOOKUP, localfunctions.Value.XLOOKUP);
                // DATEDIF appears only inside _abDateDifAbs. The helper names spell DateDif in
                // mixed case, which the case-sensitive match skips.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.DATEDIF, localfunctions.Value.DATEDIF);
                // The word boundary keeps IF from matching inside IFERROR, so IFERROR is left for
                // its own step further down.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.IF, localfunctions.Value.IF);
                // For Polish, AND becomes ORAZ here, before the OR step runs.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.AND, localfunctions.Value.AND);
                // INT truncates the day counts, for example INT(yd/7) for whole weeks and
                // INT(ABS(date1-date2)) for whole days.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.INT, localfunctions.Value.INT);
                // MOD gives the leftover days after whole weeks, as in MOD(md,7); for example 17
                // days gives 2 weeks and MOD 3.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.MOD, localfunctions.Value.MOD);
                // The boundary matters here: the ORAZ written two steps earlier starts with OR,
                // but \bOR\b does not match because A follows.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.OR, localfunctions.Value.OR);
                // NOT flips dontshowzerro in every count and label helper, so the zero-hiding
                // logic depends on this translation too.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.NOT, localfunctions.Value.NOT);
                // Case sensitivity keeps this step from touching the parameter textlabel; only
                // uppercase TEXT calls change.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.TEXT, localfunctions.Value.TEXT);
                // ABS wraps every date1-date2 in the time helpers, which makes their hour, minute
                // and second counts independent of date order.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.ABS, localfunctions.Value.ABS);
                // HOUR appears both in abDateAdd and abDateSub and in the time-difference helpers.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.HOUR, localfunctions.Value.HOUR);
                // Parameter and helper names spell minutes in mixed case, so only uppercase MINUTE
                // calls change.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.MINUTE, localfunctions.Value.MINUTE);
                // SECOND is used by abDateAdd, abDateSub and the seconds count and label helpers.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.SECOND, localfunctions.Value.SECOND);
                // YEAR is used only in abDateAdd and abDateSub to take apart the input date.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.YEAR, localfunctions.Value.YEAR);
                // MONTH appears only in abDateAdd and abDateSub; month counts in the difference
                // helpers come from DATEDIF units instead.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.MONTH, localfunctions.Value.MONTH);
                // Matched as a whole word, so DATE, DATEVALUE and the lowercase days parameter are
                // not touched.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.DAY, localfunctions.Value.DAY);
                // EXACT and SUBSTITUTE are used by _abCmpFrmt, so the format codes in abDateDiff
                // work only if both translate.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.EXACT, localfunctions.Value.EXACT);
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.SUBSTITUTE, localfunctions.Value.SUBSTITUTE);
                // IFERROR supplies the fallback chain in _abDateValue and _abTimeValue.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.IFERROR, localfunctions.Value.IFERROR);
                // INDIRECT is the first try in _abDateValue and _abTimeValue, which read a date
                // from a cell named by text.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.INDIRECT, localfunctions.Value.INDIRECT);
                // Boolean literals passed as arguments, such as _abYearsCount(date1,date2,FALSE)
                // and negative TRUE in abDateAge, are localized here and in the next step.
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.TRUE, localfunctions.Value.TRUE);
                prepared = ReplaceWholeWord(prepared, EN_FuncNames.Value.FALSE, localfunctions.Value.FALSE);               

                // The leading '=' makes the text a formula; the result is kept in preparedLambda
                // and returned.
                preparedLambda = $"={prepared}";
                return preparedLambda;
            }
        }


        //list of functions and etc
        private static List<LambdaFunction> functions = new List<LambdaFunction>
        {
            _abCompareFormat,
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDateDifAbs",
                LambdaFormatted = "LAMBDA(date1, date2, unit, DATEDIF(IF(date1<date2,date1,date2),IF(date1>date2,date1,date2),unit))"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abLbOne",
                LambdaFormatted = $"LAMBDA(unit, XLOOKUP(unit,{{'Y';'YM';'W';'D';'h';'m';'s'}},{{'{Labels.Year.One()}';'{Labels.Month.One()}';'{Labels.Week.One()}';'{Labels.Day.One()}';'{Labels.Hour.One()}';'{Labels.Minute.One()}';'{Labels.Second.One()}'}}))"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abLbPlural",
                LambdaFormatted = $"LAMBDA(unit, XLOOKUP(unit,{{'Y';'YM';'W';'D';'h';'m';'s'}},{{'{Labels.Year.Plural()}';'{Labels.Month.Plural()}';'{Labels.Week.Plural()}';'{Labels.Day.Plural()}';'{Labels.Hour.Plural()}';'{Labels.Minute.Plural()}';'{Labels.Second.Plural()}'}}))"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abLbOnePlural",
                LambdaFormatted = $"LAMBDA(unit, XLOOKUP(unit,{{'Y';'YM';'W';'D';'h';'m';'s'}},{{'{Labels.Year.OnePlural()}';'{Labels.Month.OnePlural()}';'{Labels.Week.OnePlural()}';'{Labels.Day.OnePlural()}';'{Labels.Hour.OnePlural()}';'{Labels.Minute.OnePlural()}';'{Labels.Second.OnePlural()}'}}))"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abLbCompactOne",
                LambdaFormatted = "LAMBDA(unit, compact, IF(compact, '~'&_abLbOnePlural(unit)&'~', '~'&_abLbOne(unit)&'~'))"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abLbCompactPlural",
                LambdaFormatted = "LAMBDA(unit, compact, IF(compact, '~'&_abLbOnePlural(unit)&'~', '~'&_abLbPlural(unit)&'~'))"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,_abDateDifAbs(date1,date2,'y')>0),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,_abDateDifAbs(date1,date2,'m')>0),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsWeeksNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,OR(_abDateDifAbs(date1,date2,'m')>0,INT(_abDateDifAbs(date1,date2,'md')/7)>0)),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsWeeksDaysNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,OR(_abDateDifAbs(date1,date2,'m')>0,INT(_abDateDifAbs(date1,date2,'md')/7)>0, MOD(_abDateDifAbs(date1,date2,'md'),7)>0)),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsDaysNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,OR(_abDateDifAbs(date1,date2,'m')>0,INT(_abDateDifAbs(date1,date2,'yd')/7)>0,_abDateDifAbs(date1,date2,'d')>0)),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abOnlyWeeksNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,INT(_abDateDifAbs(date1,date2,'d')/7)>0),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,OR(_abDateDifAbs(date1,date2,'y')>0,_abDateDifAbs(date1,date2,'ym')>0)),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsWeeksNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,OR(_abDateDifAbs(date1,date2,'y')>0,INT(_abDateDifAbs(date1,date2,'yd')/7)>0)),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsDaysNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,OR(_abDateDifAbs(date1,date2,'y')>0,_abDateDifAbs(date1,date2,'yd')>0)),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsWeeksNegative",
                LambdaFormatted = @"
                LAMBDA(date1, date2, negative, units, 
                    IF(negative, 
                        IF(
                            AND(date1>date2,
                                OR(
                                    _abDateDifAbs(date1,date2,'y')>0,
                                    _abDateDifAbs(date1,date2,'ym')>0,
                                    INT(_abDateDifAbs(date1,date2,'yd')/7)>0,
                                    AND(_abDateDifAbs(date1,date2,'d')>0, units='days')
                                )
                            ),
                            ""-"",
                            """"
                        ),
                        """"
                    )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsWeeksDaysNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,OR(_abDateDifAbs(date1,date2,'y')>0,INT(_abDateDifAbs(date1,date2,'yd')/7)>0,MOD(_abDateDifAbs(date1,date2,'yd'),7)>0)),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsWeeksDaysNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, IF(negative, IF(AND(date1>date2,OR(_abDateDifAbs(date1,date2,'y')>0,_abDateDifAbs(date1,date2,'ym')>0,INT(_abDateDifAbs(date1,date2,'yd')/7)>0,MOD(_abDateDifAbs(date1,date2,'md'),7)>0)),""-"",""""), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abWeeksDaysNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, 
                    IF(negative, 
                       IF(AND(date1>date2, OR(INT(_abDateDifAbs(date1,date2,'d')/7)>0, MOD(_abDateDifAbs(date1,date2,'md'),7)>0 )), ""-"", """"), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abHoursMinutesSecondsNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, 
                    IF(negative, 
                       IF(date1>date2, ""-"", """"), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abSecondsNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, 
                    IF(negative, 
                       IF(date1>date2, ""-"", """"), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysNegative",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, negative, 
                    IF(negative, 
                       IF(AND(date1>date2, _abDateDifAbs(date1,date2,'d')>0), ""-"", """"), """")
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(_abDateDifAbs(date1,date2,'y')=0,IF(NOT(dontshowzerro),0,''),_abDateDifAbs(date1,date2,'y'))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(_abDateDifAbs(date1,date2,'m')=0,IF(NOT(dontshowzerro),0,''),_abDateDifAbs(date1,date2,'m'))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(_abDateDifAbs(date1,date2,'ym')=0,IF(NOT(dontshowzerro),0,''),_abDateDifAbs(date1,date2,'ym'))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsWeeksCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(INT(_abDateDifAbs(date1,date2,'yd')/7)=0,IF(NOT(dontshowzerro),0,''),INT(_abDateDifAbs(date1,date2,'yd')/7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsWeeksCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(INT(_abDateDifAbs(date1,date2,'md')/7)=0,IF(NOT(dontshowzerro),0,''),INT(_abDateDifAbs(date1,date2,'md')/7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsDaysCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(_abDateDifAbs(date1,date2,'yd')=0,IF(NOT(dontshowzerro),0,''),_abDateDifAbs(date1,date2,'yd'))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsDaysWithoutWeeksCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(MOD(_abDateDifAbs(date1,date2,'yd'),7)=0,IF(NOT(dontshowzerro),0,''),MOD(_abDateDifAbs(date1,date2,'yd'),7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsDaysCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(_abDateDifAbs(date1,date2,'md')=0,IF(NOT(dontshowzerro),0,''),_abDateDifAbs(date1,date2,'md'))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abWeeksDaysCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(MOD(_abDateDifAbs(date1,date2,'yd'),7)=0,IF(NOT(dontshowzerro),0,''),MOD(_abDateDifAbs(date1,date2,'yd'),7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abWeeksCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(INT(_abDateDifAbs(date1,date2,'yd')/7)=0,IF(NOT(dontshowzerro),0,''),INT(_abDateDifAbs(date1,date2,'yd')/7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abOnlyWeeksCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(INT(_abDateDifAbs(date1,date2,'d')/7)=0,IF(NOT(dontshowzerro),0,''),INT(_abDateDifAbs(date1,date2,'d')/7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthWeeksCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(INT(_abDateDifAbs(date1,date2,'md')/7)=0,IF(NOT(dontshowzerro),0,''),INT(_abDateDifAbs(date1,date2,'md')/7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abWeekRestsDaysCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(MOD(_abDateDifAbs(date1,date2,'md'),7)=0,IF(NOT(dontshowzerro),0,''),MOD(_abDateDifAbs(date1,date2,'md'),7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abRestsDaysCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(MOD(_abDateDifAbs(date1,date2,'d'),7)=0,IF(NOT(dontshowzerro),0,''),MOD(_abDateDifAbs(date1,date2,'d'),7))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDayHoursCount",
                LambdaFormatted = @"
                LAMBDA(date1, date2, dontshowzerro, twozeroes, 
                    IF(INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2))=0,
                        IF(NOT(dontshowzerro),
                            IF(twozeroes,'00','0'),
                            ''
                        ),
                        TEXT(INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2)),IF(twozeroes,'00','0'))
                    )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abHoursCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, textlabel, dontshowzerro, IF(HOUR(ABS(date1-date2))=0,IF(NOT(dontshowzerro),IF(textlabel,'0','00'),''), IF(textlabel, HOUR(ABS(date1-date2)), TEXT(HOUR(ABS(date1-date2)),'00')))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMinutesCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, textlabel, dontshowzerro, IF(MINUTE(ABS(date1-date2))=0,IF(NOT(dontshowzerro),IF(textlabel,'0','00'),''),IF(textlabel, MINUTE(ABS(date1-date2)), TEXT(MINUTE(ABS(date1-date2)),'00')))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abSecondsCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, textlabel, dontshowzerro, IF(SECOND(ABS(date1-date2))=0,IF(NOT(dontshowzerro),IF(textlabel,'0','00'),''), IF(textlabel, SECOND(ABS(date1-date2)), TEXT(SECOND(ABS(date1-date2)),'00')))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysMinutesCount",
                LambdaFormatted = @"
                LAMBDA(date1, date2, dontshowzerro, twozeroes, 
                    IF(
                        INT(ABS(date1-date2))*24*60+HOUR(ABS(date1-date2))*60+MINUTE(ABS(date1-date2))=0,
                        IF(
                            NOT(dontshowzerro),
                            IF(twozeroes,'00','0'),
                            ''
                        ),
                        TEXT(INT(ABS(date1-date2))*24*60+HOUR(ABS(date1-date2))*60+MINUTE(ABS(date1-date2)),IF(twozeroes,'00','0'))
                    )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysHoursCount",
                LambdaFormatted = @"
                LAMBDA(date1, date2, dontshowzerro, twozeroes, 
                    IF(INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2))=0,
                        IF(NOT(dontshowzerro),
                            IF(twozeroes,'00','0'),
                            ''
                        ),
                        TEXT(INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2)),IF(twozeroes,'00','0'))
                    )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(_abDateDifAbs(date1,date2,'d')=0,IF(NOT(dontshowzerro),0,''),_abDateDifAbs(date1,date2,'d'))
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysTimeCount",
                LambdaFormatted = @"LAMBDA(
                    date1, date2, dontshowzerro, IF(INT(ABS(date1 - date2))=0,IF(NOT(dontshowzerro),0,''),INT(ABS(date1 - date2)) )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator, 
                    IF(OR(NOT(dontshowzerro), _abDateDifAbs(date1,date2,'Y') > 0),
                    IF(_abDateDifAbs(date1,date2,'Y') = 1,
                        IF(textlabel, _abLbCompactOne('Y', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('Y', compact), nottextseparator)), IF(textlabel, '', nottextseparator) )
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), _abDateDifAbs(date1,date2,'m') > 0),
                    IF(_abDateDifAbs(date1,date2,'m') = 1,
                        IF(textlabel, _abLbCompactOne('YM', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('YM', compact), nottextseparator)), IF(textlabel, '', nottextseparator))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), _abDateDifAbs(date1,date2,'ym') > 0),
                    IF(_abDateDifAbs(date1,date2,'ym') = 1,
                        IF(textlabel, _abLbCompactOne('ym', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('ym', compact), nottextseparator)),IF(textlabel, '', nottextseparator))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsWeeksLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), INT(_abDateDifAbs(date1,date2,'yd')/7) > 0),
                    IF(INT(_abDateDifAbs(date1,date2,'yd')/7) = 1,
                        IF(textlabel, _abLbCompactOne('W', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('W', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsWeeksLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator, 
                    IF(OR(NOT(dontshowzerro), INT(_abDateDifAbs(date1,date2,'md')/7) > 0),
                    IF(INT(_abDateDifAbs(date1,date2,'md')/7) = 1,
                        IF(textlabel, _abLbCompactOne('W', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('W', compact), nottextseparator)),IF(textlabel, '', nottextseparator))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsDaysLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator, 
                    IF(OR(NOT(dontshowzerro), _abDateDifAbs(date1,date2,'yd') > 0),
                    IF(_abDateDifAbs(date1,date2,'yd') = 1,
                        IF(textlabel, _abLbCompactOne('D', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('D', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsDaysLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,  
                    IF(OR(NOT(dontshowzerro), _abDateDifAbs(date1,date2,'md') > 0),
                    IF(_abDateDifAbs(date1,date2,'md') = 1,
                        IF(textlabel, _abLbCompactOne('D', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('D', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abWeeksDaysLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator, 
                    IF(OR(NOT(dontshowzerro), MOD(_abDateDifAbs(date1,date2,'yd'),7) > 0),
                    IF(MOD(_abDateDifAbs(date1,date2,'yd'),7) = 1,
                        IF(textlabel, _abLbCompactOne('D', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('D', compact), nottextseparator)),IF(textlabel, '', nottextseparator))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abWeeksLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), INT(_abDateDifAbs(date1,date2,'yd')/7) > 0),
                    IF(INT(_abDateDifAbs(date1,date2,'yd')/7) = 1,
                        IF(textlabel, _abLbCompactOne('W', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('W', compact), nottextseparator)),IF(textlabel, '', nottextseparator))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abOnlyWeeksLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), INT(_abDateDifAbs(date1,date2,'d')/7) > 0),
                    IF(INT(_abDateDifAbs(date1,date2,'d')/7) = 1,
                        IF(textlabel, _abLbCompactOne('W', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('W', compact), nottextseparator)),IF(textlabel, '', nottextseparator))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthWeeksLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), INT(_abDateDifAbs(date1,date2,'md')/7) > 0),
                    IF(INT(_abDateDifAbs(date1,date2,'md')/7) = 1,
                        IF(textlabel, _abLbCompactOne('W', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('W', compact), nottextseparator)),IF(textlabel, '', nottextseparator))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abWeekRestsDaysLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), MOD(_abDateDifAbs(date1,date2,'md'),7) > 0 ),
                    IF(MOD(_abDateDifAbs(date1,date2,'md'),7) = 1,
                        IF(textlabel, _abLbCompactOne('D', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('D', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abRestsDaysLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), MOD(_abDateDifAbs(date1,date2,'d'),7) > 0 ),
                    IF(MOD(_abDateDifAbs(date1,date2,'d'),7) = 1,
                        IF(textlabel, _abLbCompactOne('D', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('D', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDayHoursLabel",
                LambdaFormatted = $@"
                LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2))>0),
                        IF(INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2))=1,
                            IF(textlabel,_abLbCompactOne('H',compact),nottextseparator),
                            IF(textlabel,_abLbCompactPlural('H',compact),nottextseparator)),
                        IF(textlabel,
                            '',
                            IF(ABS(date1-date2)=0,'',nottextseparator)
                        )
                    )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abHoursLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), HOUR(ABS(date1-date2)) > 0 ),
                    IF(HOUR(ABS(date1-date2)) = 1,
                        IF(textlabel, _abLbCompactOne('H', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('H', compact), nottextseparator)),
                             IF(textlabel, '', IF(INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2))=0,IF(Date1-Date2=0,'',nottextseparator),nottextseparator)))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMinutesLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), MINUTE(ABS(date1-date2)) > 0 ),
                    IF(MINUTE(ABS(date1-date2)) = 1,
                        IF(textlabel, _abLbCompactOne('m', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('m', compact), nottextseparator)),IF(textlabel, '', 
                                IF(MINUTE(ABS(date1-date2))=0,IF(date1-date2=0,'',nottextseparator), nottextseparator)))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abSecondsLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator, 
                    IF(OR(NOT(dontshowzerro), SECOND(ABS(date1-date2)) > 0 ),
                    IF(SECOND(ABS(date1-date2)) = 1,
                        IF(textlabel, _abLbCompactOne('s', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('s', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysMinutesLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator, 
                    IF(OR(NOT(dontshowzerro), INT(ABS(date1-date2))*24*60+HOUR(ABS(date1-date2))*60+MINUTE(ABS(date1-date2)) > 0 ),
                    IF(INT(ABS(date1-date2))*24*60+HOUR(ABS(date1-date2))*60+MINUTE(ABS(date1-date2)) = 1,
                        IF(textlabel, _abLbCompactOne('m', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('m', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysHoursLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator, 
                    IF(OR(NOT(dontshowzerro), INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2)) > 0 ),
                    IF(INT(ABS(date1-date2))*24+HOUR(ABS(date1-date2)) = 1,
                        IF(textlabel, _abLbCompactOne('h', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('h', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), _abDateDifAbs(date1,date2,'d') > 0 ),
                    IF(_abDateDifAbs(date1,date2,'d') = 1,
                        IF(textlabel, _abLbCompactOne('D', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('D', compact), nottextseparator)),IF(textlabel, '', nottextseparator))
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysTimeLabel",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, compact, nottextseparator,
                    IF(OR(NOT(dontshowzerro), INT(ABS(date1 - date2)) > 0 ),
                    IF(INT(ABS(date1 - date2)) < 2,
                        IF(textlabel, _abLbCompactOne('D', compact), nottextseparator),
                        IF(textlabel, _abLbCompactPlural('D', compact), nottextseparator)),'')
                  )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abYearsNegative(date1, date2, negative) & _abYearsCount(date1, date2, dontshowzerro) & _abYearsLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludeyears,
                    IF(AND(dontshowzerro, OR(excludeyears, _abYearsCount(date1, date2, FALSE)=0), _abYearsMonthsCount(date1, date2, FALSE) = 0), '',  
                      _abYearsMonthsNegative(date1, date2, negative) & IF(excludeyears, '', _abYearsCount(date1, date2, dontshowzerro) & _abYearsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abYearsMonthsCount(date1, date2, dontshowzerro) & _abYearsMonthsLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                    )  
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsWeeksDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludeyears,
                    IF(AND(dontshowzerro, OR(excludeyears, _abYearsCount(date1, date2, FALSE)=0), _abYearsWeeksCount(date1, date2, FALSE) = 0), '',
                        _abYearsWeeksNegative(date1, date2, negative) & IF(excludeyears, '', _abYearsCount(date1, date2, dontshowzerro) & _abYearsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abYearsWeeksCount(date1, date2, dontshowzerro) & _abYearsWeeksLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                    )                     
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsDaysDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludeyears,
                  IF(AND(dontshowzerro, OR(excludeyears, _abYearsCount(date1, date2, FALSE)=0), _abYearsDaysCount(date1, date2, FALSE) = 0), '',
                    _abYearsDaysNegative(date1, date2, negative) & IF(excludeyears, '', _abYearsCount(date1, date2, dontshowzerro) & _abYearsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abYearsDaysCount(date1, date2, dontshowzerro) & _abYearsDaysLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                  )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsWeeksDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludeyears, excludemonths,
                    IF(AND(dontshowzerro, OR(excludeyears, _abYearsCount(date1, date2, FALSE)=0), OR(excludemonths, _abYearsMonthsCount(date1, date2, FALSE) = 0), _abMonthsWeeksCount(date1, date2, FALSE) = 0), '',
                    _abYearsMonthsWeeksNegative(date1, date2, negative, 'weeks') & IF(excludeyears, '', _abYearsCount(date1, date2, dontshowzerro) & _abYearsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & IF(excludemonths, '', _abYearsMonthsCount(date1, date2, dontshowzerro) & _abYearsMonthsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abMonthsWeeksCount(date1, date2, dontshowzerro) & _abMonthsWeeksLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                    ) 
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsDaysDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludeyears, excludemonths,
                    IF(AND(dontshowzerro, OR(excludeyears, _abYearsCount(date1, date2, FALSE)=0), OR(excludemonths, _abYearsMonthsCount(date1, date2, FALSE) = 0), _abMonthsDaysCount(date1, date2, FALSE) = 0), '',
                    _abYearsMonthsWeeksNegative(date1, date2, negative, 'days') & IF(excludeyears, '', _abYearsCount(date1, date2, dontshowzerro) & _abYearsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & IF(excludemonths, '', _abYearsMonthsCount(date1, date2, dontshowzerro) & _abYearsMonthsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abMonthsDaysCount(date1, date2, dontshowzerro) & _abMonthsDaysLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                    )   
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsWeeksDaysDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludeyears,
                    IF(AND(dontshowzerro, OR(excludeyears, _abYearsCount(date1, date2, FALSE)=0), _abWeeksCount(date1, date2, FALSE) = 0, _abWeeksDaysCount(date1, date2, FALSE) = 0), '',    
                    _abYearsWeeksDaysNegative(date1, date2, negative) & IF(excludeyears, '', _abYearsCount(date1, date2, dontshowzerro) & _abYearsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abWeeksCount(date1, date2, dontshowzerro) & _abWeeksLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}') & _abWeeksDaysCount(date1, date2, dontshowzerro) & _abWeeksDaysLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                    )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abYearsMonthsWeeksDaysDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludeyears, excludemonths,
                    IF(AND(dontshowzerro, OR(excludeyears, _abYearsCount(date1, date2, FALSE)=0), OR(excludemonths, _abYearsMonthsCount(date1, date2, FALSE) = 0), _abWeeksCount(date1,date2,FALSE)=0, _abWeekRestsDaysCount(date1, date2, FALSE) = 0), '',     
                    _abYearsMonthsWeeksDaysNegative(date1, date2, negative) & IF(excludeyears, '', _abYearsCount(date1, date2, dontshowzerro) & _abYearsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & IF(excludemonths, '', _abYearsMonthsCount(date1, date2, dontshowzerro) & _abYearsMonthsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abMonthsWeeksCount(date1, date2, dontshowzerro) & _abMonthsWeeksLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}') & _abWeekRestsDaysCount(date1, date2, dontshowzerro) & _abWeekRestsDaysLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                    )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abMonthsNegative(date1, date2, negative) & _abMonthsCount(date1, date2, dontshowzerro) & _abMonthsLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsWeeksDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludemonths,
                  IF(AND(dontshowzerro, OR(excludemonths, _abMonthsCount(date1, date2, FALSE)=0), _abMonthWeeksCount(date1, date2, FALSE) = 0), '',     
                    _abMonthsWeeksNegative(date1, date2, negative) & IF(excludemonths, '', _abMonthsCount(date1, date2, dontshowzerro) & _abMonthsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abMonthWeeksCount(date1, date2, dontshowzerro) & _abMonthWeeksLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                  ) 
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsDaysDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludemonths,
                  IF(AND(dontshowzerro, OR(excludemonths, _abMonthsCount(date1, date2, FALSE)=0), _abMonthsDaysCount(date1, date2, FALSE) = 0), '',     
                    _abMonthsDaysNegative(date1, date2, negative) & IF(excludemonths, '', _abMonthsCount(date1, date2, dontshowzerro) & _abMonthsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abMonthsDaysCount(date1, date2, dontshowzerro) & _abMonthsDaysLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                  )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMonthsWeeksDaysDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact, excludemonths,
                  IF(AND(dontshowzerro, OR(excludemonths, _abMonthsCount(date1, date2, FALSE)=0), _abMonthWeeksCount(date1, date2, FALSE) = 0, _abWeekRestsDaysCount(date1, date2, FALSE) = 0), '',     
                    _abMonthsWeeksDaysNegative(date1, date2, negative) & IF(excludemonths, '', _abMonthsCount(date1, date2, dontshowzerro) & _abMonthsLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}')) & _abMonthWeeksCount(date1, date2, dontshowzerro) & _abMonthWeeksLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}') & _abWeekRestsDaysCount(date1, date2, dontshowzerro) & _abWeekRestsDaysLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                  ) 
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abOnlyWeeksDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abOnlyWeeksNegative(date1, date2, negative) & _abOnlyWeeksCount(date1, date2, dontshowzerro) & _abOnlyWeeksLabel(date1, date2, textlabel, dontshowzerro, compact, '') 
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abWeeksDaysDiff",
                LambdaFormatted = $@"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                  IF(AND(dontshowzerro, _abOnlyWeeksCount(date1, date2, FALSE)=0, _abRestsDaysCount(date1, date2, FALSE) = 0), '',     
                    _abWeeksDaysNegative(date1, date2, negative) & _abOnlyWeeksCount(date1, date2, dontshowzerro) & _abOnlyWeeksLabel(date1, date2, textlabel, dontshowzerro, compact, '{Consts.Separator}') & _abRestsDaysCount(date1, date2, dontshowzerro) & _abRestsDaysLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                  )
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abHoursMinutesSecondsDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abHoursMinutesSecondsNegative(date1, date2, negative) & IF(OR(textlabel,compact),_abDayHoursCount(date1,date2,dontshowzerro,FALSE),_abDayHoursCount(date1,date2,dontshowzerro,TRUE)) & _abDayHoursLabel(date1, date2, textlabel, dontshowzerro, compact, ':') & _abMinutesCount(date1, date2, textlabel, dontshowzerro) & _abMinutesLabel(date1, date2, textlabel, dontshowzerro, compact, ':') & _abSecondsCount(date1, date2, textlabel, dontshowzerro) & _abSecondsLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abHoursMinutesDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abHoursMinutesSecondsNegative(date1, date2, negative) & IF(OR(textlabel,compact),_abDayHoursCount(date1,date2,dontshowzerro,FALSE),_abDayHoursCount(date1,date2,dontshowzerro,TRUE)) & _abDayHoursLabel(date1, date2, textlabel, dontshowzerro, compact, ':') & _abMinutesCount(date1, date2, textlabel, dontshowzerro) & _abMinutesLabel(date1, date2, textlabel, dontshowzerro, compact, '') 
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abMinutesDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abHoursMinutesSecondsNegative(date1, date2, negative) & IF(OR(textlabel,compact),_abDaysMinutesCount(date1,date2,dontshowzerro,FALSE),_abDaysMinutesCount(date1,date2,dontshowzerro,TRUE)) & _abDaysMinutesLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abHoursDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abHoursMinutesSecondsNegative(date1, date2, negative) & IF(OR(textlabel,compact),_abDaysHoursCount(date1,date2,dontshowzerro,FALSE),_abDaysHoursCount(date1,date2,dontshowzerro,TRUE)) & _abDaysHoursLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysHoursMinutesSecondsDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abHoursMinutesSecondsNegative(date1, date2, negative) & _abDaysTimeCount(date1, date2, dontshowzerro) & _abDaysTimeLabel(date1, date2, textlabel, dontshowzerro, compact, '~') & _abHoursCount(date1, date2, textlabel, dontshowzerro) & _abHoursLabel(date1, date2, textlabel, dontshowzerro, compact, ':') & _abMinutesCount(date1, date2, textlabel, dontshowzerro) & _abMinutesLabel(date1, date2, textlabel, dontshowzerro, compact, ':') & _abSecondsCount(date1, date2, textlabel, dontshowzerro) & _abSecondsLabel(date1, date2, textlabel, dontshowzerro, compact, '')
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysHoursMinutesDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abHoursMinutesSecondsNegative(date1, date2, negative) & _abDaysTimeCount(date1, date2, dontshowzerro) & _abDaysTimeLabel(date1, date2, textlabel, dontshowzerro, compact, '~') & _abHoursCount(date1, date2,  textlabel, dontshowzerro) & _abHoursLabel(date1, date2, textlabel, dontshowzerro, compact, ':') & _abMinutesCount(date1, date2, textlabel, dontshowzerro) & _abMinutesLabel(date1, date2, textlabel, dontshowzerro, compact, '') 
                )"
            },
            new LambdaFunction
            {
                isLibrary = true,
                Name = "_abDaysDiff",
                LambdaFormatted = @"LAMBDA(date1, date2, textlabel, dontshowzerro, negative, compact,
                    _abDaysNegative(date1, date2, negative) & _abDaysCount(date1, date2, dontshowzerro) & _abDaysLabel(date1, date2, textlabel, dontshowzerro, compact, '')  
                )"
            },
            abDateValue,
            abTimeValue,
            abDateDiff,
            abDateAdd,
            abDateSub,
            abDateAge
        };
    }
}
