/*
 * Turns numbers and money amounts into words for a chosen language, drawing every word from a
 * per-language resource set. Static entry points such as spellCurrency fetch a cached Speller per
 * language through get, which also puts the letter case and any custom currency names onto that
 * shared instance. An amount is formatted with two decimals and split into a whole part and a
 * cents part. parseInt breaks the whole part into groups of three digits and hands each group to
 * the subclass's spellHundred and spellExponent. Currency names come from major and minor tables
 * keyed by code, with the singular or plural form chosen in getCurrencyName, and the final text is
 * recased as requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ObroVik.AddIns;
using System.Resources;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using System.Threading;
using System.Globalization;

namespace ObroVik.AddIns.NumberToWords
{
    /// <summary>
    /// Base for the language spellers. The constructor needs a subclass to set rm in
    /// InitResourceManager before InitResources reads from it. Subclasses supply the wording of
    /// each three-digit group and each scale word.
    /// </summary>
    internal abstract class Speller
    {
        #region Overridables

        /// <summary>
        /// get sets this to true when it treats the currency as custom; get only ever sets it to
        /// true.
        /// </summary>
        protected bool isCustomCurrency;
        // initializes resource manager
        protected abstract void InitResourceManager();

        public const string DefaultCurrency = "USD";
        public const LetterCaseOption DefaultLetterCaseOption = LetterCaseOption.titlecase;
        public const DecimalOption DefaultDecimalOption = DecimalOption.AND_NUM_CENTS;
        public const bool DefaultIncludeZerroCents = false;

        /// <summary>
        /// Resource set for the language. It must be non-null before InitResources runs, or
        /// GetResource throws ArgumentException.
        /// </summary>
        protected ResourceManager rm;
        /// <summary>
        /// Keyed by the tens digit 1–9, so resource tens_10 sits under key 1. teens uses the full
        /// values 11–19, and hundreds uses the hundreds digit 1–9.
        /// </summary>
        protected Dictionary<long, string> tens;
        protected Dictionary<long, string> teens;
        protected Dictionary<long, string> hundreds;
        /// <summary>
        /// Words for the digits 0–9 in two sets; which set a group uses is left to the subclass's
        /// spellHundred.
        /// </summary>
        protected Dictionary<long, string> singles_masculine;
        protected Dictionary<long, string> singles_feminine;
        protected string str_minus;
        /// <summary>
        /// Split from comma-separated resources. spellCurrency reads entries 0, 1 and 2 by position
        /// for the AND, POINT and EQUAL options, so the resource needs at least as many entries as
        /// the options in use.
        /// </summary>
        protected string[] arr_decimalSeparator;
        /// <summary>
        /// Scale words split from comma-separated resources; how many forms each holds, and which
        /// one is picked, is up to spellExponent.
        /// </summary>
        protected string[] arr_hundred;
        protected string[] arr_thousand;
        protected string[] arr_million;
        protected string[] arr_billion;
        protected string[] arr_trillion;
        protected string[] arr_quadrillion;
        /// <summary>
        /// Each major or minor name array holds at index 0 the form for an amount of exactly 1, and
        /// at index 1 the form for every other amount, as read by getCurrencyName.
        /// </summary>
        private string[] arr_CURRENCY_NAME_MAJOR_NONE;
        private string[] arr_CURRENCY_NAME_MAJOR_EURO;
        private string[] arr_CURRENCY_NAME_MAJOR_BRITISH_POUND;
        private string[] arr_CURRENCY_NAME_MAJOR_LATVIAN_LAT;
        private string[] arr_CURRENCY_NAME_MAJOR_LITHUANIAN_LIT;
        private string[] arr_CURRENCY_NAME_MAJOR_RUSSIAN_ROUBLE;
        private string[] arr_CURRENCY_NAME_MAJOR_US_DOLLAR;
        private string[] arr_CURRENCY_NAME_MAJOR_PL_ZLOTY;
        private string[] arr_CURRENCY_NAME_MAJOR_BTC;
        /// <summary>
        /// Belongs to the instance, so the CUSTOM entry that get rewrites stays on the cached
        /// speller for that language until the next get call.
        /// </summary>
        private Dictionary<string, string[]> CURRENCY_NAMES_MAJOR;
        private string[] arr_CURRENCY_NAME_MINOR_NONE;
        private string[] arr_CURRENCY_NAME_MINOR_EURO;
        private string[] arr_CURRENCY_NAME_MINOR_BRITISH_POUND;
        private string[] arr_CURRENCY_NAME_MINOR_LATVIAN_LAT;
        private string[] arr_CURRENCY_NAME_MINOR_LITHUANIAN_LIT;
        private string[] arr_CURRENCY_NAME_MINOR_RUSSIAN_ROUBLE;
        private string[] arr_CURRENCY_NAME_MINOR_US_DOLLAR;
        private string[] arr_CURRENCY_NAME_MINOR_PL_ZLOTY;
        private string[] arr_CURRENCY_NAME_MINOR_BTC;
        private Dictionary<string, string[]> CURRENCY_NAMES_MINOR;
        
        /// <summary>
        /// get sets this on the shared cached instance, while spellCurrency recases from its own
        /// argument, not from this property.
        /// </summary>
        private LetterCaseOption letterCase = LetterCaseOption.titlecase;
        protected LetterCaseOption LetterCase { get => letterCase; set => letterCase = value; }

        public const string LANGUAGE_ENGLISH = "en";
        public const string LANGUAGE_ESTONIAN = "et";
        public const string LANGUAGE_LATVIAN = "lv";
        public const string LANGUAGE_LITHUANIAN = "lt";
        public const string LANGUAGE_RUSSIAN = "ru";
        public const string LANGUAGE_SPANISH = "es";
        public const string LANGUAGE_POLISH = "pl";

        public const string CURRENCY_AUTO = "AUTO";
        public const string CURRENCY_CUSTOM = "CUSTOM";
        public const string CURRENCY_NONE = "NONE";
        public const string CURRENCY_EURO = "EUR";
        public const string CURRENCY_BRITISH_POUND = "GBP";
        public const string CURRENCY_LATVIAN_LAT = "LVL";
        public const string CURRENCY_LITHUANIAN_LIT = "LTL";
        public const string CURRENCY_RUSSIAN_ROUBLE = "RUR";
        public const string CURRENCY_US_DOLLAR = "USD";
        public const string CURRENCY_PL_ZLOTY = "PLN";
        public const string CURRENCY_BTC = "BTC";
        public const string CURRENCY_AUSTRALIAN_DOLLAR = "AUD";

        public const string DECIMAL_OPTION_AND_NUM_CENTS = "and 10 cents";
        public const string DECIMAL_OPTION_POINT_NUM_CENTS = "point 10 cents";
        public const string DECIMAL_OPTION_EQUAL_NUM_CENTS = "= 10 cents";
        public const string DECIMAL_OPTION_AND_WORD_CENTS = "and ten cents";
        public const string DECIMAL_OPTION_POINT_WORD_CENTS = "point ten cents";
        public const string DECIMAL_OPTION_NONE = "point ten cents";

        /// <summary>
        /// Maps a language code to the speller type that get creates with Activator.CreateInstance,
        /// so each type needs a public parameterless constructor.
        /// </summary>
        public static Dictionary<string, Type> languages = new Dictionary<string, Type>
        {
                {LANGUAGE_ENGLISH, typeof(English)},
                {LANGUAGE_ESTONIAN, typeof(Estonian)},
                {LANGUAGE_LATVIAN, typeof(Latvian)},
                {LANGUAGE_LITHUANIAN, typeof(Lithuanian)},
                {LANGUAGE_RUSSIAN, typeof(Russian)},
                {LANGUAGE_SPANISH, typeof(Spanish)},
                {LANGUAGE_POLISH, typeof(Polish) },
        };

        /// <summary>
        /// Filled lazily with one speller per language. get only adds an entry when the language is
        /// missing, so every later call for that language reuses the same instance.
        /// </summary>
        public static Dictionary<string, Speller> spellers = new Dictionary<string, Speller>();

        /// <summary>
        /// The list that getAcceptedCurrencies returns and validateCurrency searches. It holds nine
        /// codes, including CUSTOM and NONE but not AUTO, LVL or LTL, even though LVL and LTL have
        /// name tables.
        /// </summary>
        private static string[] currencies = 
        {
                CURRENCY_CUSTOM, CURRENCY_NONE, CURRENCY_US_DOLLAR,
                CURRENCY_EURO, CURRENCY_BRITISH_POUND,CURRENCY_BTC,
                CURRENCY_AUSTRALIAN_DOLLAR, CURRENCY_PL_ZLOTY, CURRENCY_RUSSIAN_ROUBLE
        };
        #endregion
        public string GetResource(string name)
        {
            return GetResource(name, rm, true);
        }

        public static string GetResource(string name, ResourceManager rm)
        {
            return GetResource(name, rm, true);
        }

        /// <summary>
        /// Looks up one string in rm. A null rm throws ArgumentException. A missing key shows a
        /// MessageBox naming the resource base name and the key, then returns null; InitResources
        /// calls ToString on most results, so a missing key there ends in NullReferenceException
        /// after the message.
        /// </summary>
        public static string GetResource(string name, ResourceManager rm, bool showMessage)
        {
            if (rm == null)
            {
                throw new ArgumentException("GetResource rm is null");
            }
            string RESOURCE_STRING = rm.GetString(name);
            if (RESOURCE_STRING == null)
            {
                MessageBox.Show(string.Format("{0} has not {1}", rm.BaseName, name));
            }
            return RESOURCE_STRING;
        }

        /// <summary>
        /// The order matters because rm must exist before any resource is read. Both calls are
        /// virtual and run before the derived class's constructor body, so overrides cannot rely on
        /// state that body sets.
        /// </summary>
        public Speller()
        {
            InitResourceManager();  // initialize resource manager
            InitResources();        // set resource settings
        }

        /// <summary>
        /// Reads every shared word and currency name from rm. A comma-separated value becomes an
        /// array, so a value "x,y" turns into { "x", "y" }.
        /// </summary>
        protected virtual void InitResources()
        {
            #region
            //----CURRENCY_NAME_MAJOR
            arr_CURRENCY_NAME_MAJOR_NONE = GetResource("CURRENCY_NAME_MAJOR_NONE").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MAJOR_EURO = GetResource("CURRENCY_NAME_MAJOR_EURO").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MAJOR_BRITISH_POUND = GetResource("CURRENCY_NAME_MAJOR_BRITISH_POUND").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MAJOR_LATVIAN_LAT = GetResource("CURRENCY_NAME_MAJOR_LATVIAN_LAT").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MAJOR_LITHUANIAN_LIT = GetResource("CURRENCY_NAME_MAJOR_LITHUANIAN_LIT").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MAJOR_RUSSIAN_ROUBLE = GetResource("CURRENCY_NAME_MAJOR_RUSSIAN_ROUBLE").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MAJOR_US_DOLLAR = GetResource("CURRENCY_NAME_MAJOR_US_DOLLAR").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MAJOR_PL_ZLOTY = GetResource("CURRENCY_NAME_MAJOR_PL_ZLOTY").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MAJOR_BTC = GetResource("CURRENCY_NAME_MAJOR_BTC").ToString().Split(',').ToArray();

            // CUSTOM starts with the NONE names until get overwrites it. AUD points at the US
            // dollar arrays, so both codes use the same words.
            CURRENCY_NAMES_MAJOR = new Dictionary<string, string[]>
                {
                    {CURRENCY_CUSTOM, arr_CURRENCY_NAME_MAJOR_NONE},
                    {CURRENCY_NONE, arr_CURRENCY_NAME_MAJOR_NONE},
                    {CURRENCY_EURO, arr_CURRENCY_NAME_MAJOR_EURO},
                    {CURRENCY_BRITISH_POUND, arr_CURRENCY_NAME_MAJOR_BRITISH_POUND},
                    {CURRENCY_LATVIAN_LAT, arr_CURRENCY_NAME_MAJOR_LATVIAN_LAT},
                    {CURRENCY_LITHUANIAN_LIT, arr_CURRENCY_NAME_MAJOR_LITHUANIAN_LIT},
                    {CURRENCY_RUSSIAN_ROUBLE, arr_CURRENCY_NAME_MAJOR_RUSSIAN_ROUBLE},
                    {CURRENCY_US_DOLLAR, arr_CURRENCY_NAME_MAJOR_US_DOLLAR},
                    {CURRENCY_PL_ZLOTY, arr_CURRENCY_NAME_MAJOR_PL_ZLOTY},
                    {CURRENCY_BTC, arr_CURRENCY_NAME_MAJOR_BTC},
                    {CURRENCY_AUSTRALIAN_DOLLAR, arr_CURRENCY_NAME_MAJOR_US_DOLLAR},
                };

            //----CURRENCY_NAME_MINOR
            arr_CURRENCY_NAME_MINOR_NONE = GetResource("CURRENCY_NAME_MINOR_NONE").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MINOR_EURO = GetResource("CURRENCY_NAME_MINOR_EURO").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MINOR_BRITISH_POUND = GetResource("CURRENCY_NAME_MINOR_BRITISH_POUND").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MINOR_LATVIAN_LAT = GetResource("CURRENCY_NAME_MINOR_LATVIAN_LAT").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MINOR_LITHUANIAN_LIT = GetResource("CURRENCY_NAME_MINOR_LITHUANIAN_LIT").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MINOR_RUSSIAN_ROUBLE = GetResource("CURRENCY_NAME_MINOR_RUSSIAN_ROUBLE").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MINOR_US_DOLLAR = GetResource("CURRENCY_NAME_MINOR_US_DOLLAR").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MINOR_PL_ZLOTY = GetResource("CURRENCY_NAME_MINOR_PL_ZLOTY").ToString().Split(',').ToArray();
            arr_CURRENCY_NAME_MINOR_BTC = GetResource("CURRENCY_NAME_MINOR_BTC").ToString().Split(',').ToArray();
            CURRENCY_NAMES_MINOR = new Dictionary<string, string[]>
                {
                    {CURRENCY_CUSTOM, arr_CURRENCY_NAME_MINOR_NONE},
                    {CURRENCY_NONE, arr_CURRENCY_NAME_MINOR_NONE},
                    {CURRENCY_EURO, arr_CURRENCY_NAME_MINOR_EURO},
                    {CURRENCY_BRITISH_POUND, arr_CURRENCY_NAME_MINOR_BRITISH_POUND},
                    {CURRENCY_LATVIAN_LAT, arr_CURRENCY_NAME_MINOR_LATVIAN_LAT},
                    {CURRENCY_LITHUANIAN_LIT, arr_CURRENCY_NAME_MINOR_LITHUANIAN_LIT},
                    {CURRENCY_RUSSIAN_ROUBLE, arr_CURRENCY_NAME_MINOR_RUSSIAN_ROUBLE},
                    {CURRENCY_US_DOLLAR, arr_CURRENCY_NAME_MINOR_US_DOLLAR},
                    {CURRENCY_PL_ZLOTY, arr_CURRENCY_NAME_MINOR_PL_ZLOTY},
                    {CURRENCY_BTC, arr_CURRENCY_NAME_MINOR_BTC},
                    {CURRENCY_AUSTRALIAN_DOLLAR, arr_CURRENCY_NAME_MINOR_US_DOLLAR},
                };
            str_minus = GetResource("minus");
            arr_decimalSeparator = GetResource("decimalSeparator").ToString().Split(',').ToArray();
            arr_hundred = GetResource("hundred").ToString().Split(',').ToArray();
            arr_thousand = GetResource("thousand").ToString().Split(',').ToArray();
            arr_million = GetResource("million").ToString().Split(',').ToArray();
            arr_billion = GetResource("billion").ToString().Split(',').ToArray();
            arr_trillion = GetResource("trillion").ToString().Split(',').ToArray();
            arr_quadrillion = GetResource("quadrillion").ToString().Split(',').ToArray();

            // Each GetResource in these initializers runs even if an earlier one returned null, so
            // a missing word is stored as a null value under its key rather than stopping
            // construction.
            tens = new Dictionary<long, string>
                {
                    { 1, GetResource("tens_10")},
                    { 2, GetResource("tens_20")},
                    { 3, GetResource("tens_30")},
                    { 4, GetResource("tens_40")},
                    { 5, GetResource("tens_50")},
                    { 6, GetResource("tens_60")},
                    { 7, GetResource("tens_70")},
                    { 8, GetResource("tens_80")},
                    { 9, GetResource("tens_90")},
                };

            teens = new Dictionary<long, string>
                {
                    { 11, GetResource("teens_11")},
                    { 12, GetResource("teens_12")},
                    { 13, GetResource("teens_13")},
                    { 14, GetResource("teens_14")},
                    { 15, GetResource("teens_15")},
                    { 16, GetResource("teens_16")},
                    { 17, GetResource("teens_17")},
                    { 18, GetResource("teens_18")},
                    { 19, GetResource("teens_19")},
                };

            hundreds = new Dictionary<long, string>
                {
                    { 1, GetResource("hundreds_1")},
                    { 2, GetResource("hundreds_2")},
                    { 3, GetResource("hundreds_3")},
                    { 4, GetResource("hundreds_4")},
                    { 5, GetResource("hundreds_5")},
                    { 6, GetResource("hundreds_6")},
                    { 7, GetResource("hundreds_7")},
                    { 8, GetResource("hundreds_8")},
                    { 9, GetResource("hundreds_9")},
                };

            singles_masculine = new Dictionary<long, string>
                {
                    { 0, GetResource("singles_masculine_0")},
                    { 1, GetResource("singles_masculine_1")},
                    { 2, GetResource("singles_masculine_2")},
                    { 3, GetResource("singles_masculine_3")},
                    { 4, GetResource("singles_masculine_4")},
                    { 5, GetResource("singles_masculine_5")},
                    { 6, GetResource("singles_masculine_6")},
                    { 7, GetResource("singles_masculine_7")},
                    { 8, GetResource("singles_masculine_8")},
                    { 9, GetResource("singles_masculine_9")},
                };

            singles_feminine = new Dictionary<long, string>
                {
                    { 0, GetResource("singles_feminine_0")},
                    { 1, GetResource("singles_feminine_1")},
                    { 2, GetResource("singles_feminine_2")},
                    { 3, GetResource("singles_feminine_3")},
                    { 4, GetResource("singles_feminine_4")},
                    { 5, GetResource("singles_feminine_5")},
                    { 6, GetResource("singles_feminine_6")},
                    { 7, GetResource("singles_feminine_7")},
                    { 8, GetResource("singles_feminine_8")},
                    { 9, GetResource("singles_feminine_9")},
                };
            #endregion
        }

        /// <summary>
        /// Returns the cached speller for a language, creating it on first use, and sets it up for
        /// this call. An unknown language throws ArgumentException. currency is passed by ref
        /// because a custom currency string is replaced with CUSTOM for the caller.
        /// </summary>
        public static Speller get(string language, LetterCaseOption letterCaseOption, ref string currency)
        {
            if (!languages.ContainsKey(language))
            {
                throw new ArgumentException("That language is not implemented yet.");
            }
            if (!spellers.ContainsKey(language))
            {
                 spellers.Add(language, (Speller)Activator.CreateInstance(languages[language]));
            }
            Speller spellerInst = spellers[language];
            // LetterCase lives on the shared instance, so the last caller's choice stays on it for
            // whoever fetches it next.
            spellerInst.LetterCase = letterCaseOption;

            // Matches a custom currency of the form
            // major-singular,major-plural;minor-singular,minor-plural, where each part is made of
            // word characters, spaces, '+' and '.', such as "euro,euros;cent,cents".
            Regex rgxCurrency = new Regex(@"^([\w+\s\w.]*)[,]([\w+\s\w.]*)[;]([\w+\s\w.]*)[,]([\w+\s\w.]*)$");
            if (rgxCurrency.IsMatch(currency))
            {
                // For "euro,euros;cent,cents", arrValue is { "euro,euros", "cent,cents" }, which
                // gives major { "euro", "euros" } and minor { "cent", "cents" }.
                string[] arrValue = currency.Split(';');
                spellerInst.CURRENCY_NAMES_MAJOR[CURRENCY_CUSTOM] = arrValue[0].Split(',');
                spellerInst.CURRENCY_NAMES_MINOR[CURRENCY_CUSTOM] = arrValue[1].Split(',');
                spellerInst.isCustomCurrency = true;
                currency = CURRENCY_CUSTOM;
            } else
            {
                // A non-custom currency still resets CUSTOM to empty names, so names from an
                // earlier custom call do not carry into this one.
                spellerInst.CURRENCY_NAMES_MAJOR[CURRENCY_CUSTOM] = new string[] { "", "" };
                spellerInst.CURRENCY_NAMES_MINOR[CURRENCY_CUSTOM] = new string[] { "", "" };
                adxUtils.WriteLine("@@@Ixnenex: Currency is not match: " + currency);
            }
            // A comma or semicolon after the first character also switches to CUSTOM, even when
            // the regex failed. Since the CUSTOM names were just set to empty strings, such a
            // currency is spelled with no currency words.
            if (currency.IndexOf(',') > 0 || currency.IndexOf(';') > 0)
            {
                spellerInst.isCustomCurrency = true;
                currency = CURRENCY_CUSTOM;
            }

            return spellerInst;
        }

        public static string[] getAcceptedLanguages()
        {
            return languages.Keys.ToArray();
        }

        /// <summary>
        /// Returns the static array itself, so a caller writing into it changes the list that
        /// validateCurrency searches.
        /// </summary>
        public static string[] getAcceptedCurrencies()
        {
            return currencies;
        }


        #region REGION FOR UDF

        /// <summary>
        /// Spells a plain integer with no currency. The speller is fetched with NONE, but parseInt
        /// receives an empty currency string, and no letter-case conversion is applied to the
        /// result.
        /// </summary>
        public static string spellNumber(long number, string language)
        {
            String currency = CURRENCY_NONE;
            return get(language, LetterCaseOption.titlecase, ref currency).parseInt(number, false, "");
        }

        public static string spellCurrencyShort(double amount, string language, string currency)
        {
            assertNumber(amount);
            validateCurrency(currency);

            // The "0.00" format rounds to exactly two fraction digits, so 12.5 becomes "12.50" and
            // splits into "12" and "50". The split uses the current culture's currency decimal
            // separator.
            string[] amountArray = amount.ToString("0.00").Split(new String[] { Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator }, StringSplitOptions.RemoveEmptyEntries);
            // Kept so the code can tell afterwards whether get replaced the currency with CUSTOM.
            string requestedCurrency = currency;
            Speller instSpeller = get(language, LetterCaseOption.titlecase, ref currency);
            Int64 major = Convert.ToInt64(amountArray[0]);
            // minor is printed as a number with no leading zero, so 12.05 gives minor 5 and text
            // ending in "5/100".
            Int64 minor = Convert.ToInt64(amountArray[1]);
            // Short form keeps the currency code and numeric cents, e.g. "Twelve USD 35/100".
            // A custom currency string shows its major currency name instead of a code.
            string currencyText = currency == requestedCurrency ? currency : instSpeller.getCurrencyNameMajor(major, currency);
            String text = instSpeller.parseInt(major, false, currency).Trim() + " " + currencyText + " " + minor + "/100";
            return text;
        }


        /// <summary>
        /// Support numer format in english-usa only
        /// 
        /// If basic currency is more important for user
        /// that the currency symbol delong the excelcel cell format
        /// , make selected value - AUTO
        /// </summary>
        /// <param name="numberFormat"></param>
        /// <param name="currency"></param>
        /// <returns></returns>
        public static string getCurrencyByNumberFormat(string numberFormat, string currency)
        {
            // Checks run in a fixed order and the first hit wins: BTC, EUR, GBP, AUD, then USD,
            // each found by a character code or by the code text. Contains is case-sensitive, so
            // "eur" in a format does not match.
            if (numberFormat.Contains(Convert.ToChar(8383)))  
            {
                return CURRENCY_BTC;
            } else if (numberFormat.Contains(CURRENCY_BTC))
            {
                return CURRENCY_BTC;
            }

            if (numberFormat.Contains(Convert.ToChar(8364)))  // EURO
            {
                return CURRENCY_EURO;
            } else if (numberFormat.Contains(CURRENCY_EURO))
            {
                return CURRENCY_EURO;
            }
            if (numberFormat.Contains(Convert.ToChar(163)))  // POUND
            {
                return CURRENCY_BRITISH_POUND;
            } else if (numberFormat.Contains(CURRENCY_BRITISH_POUND))
            {
                return CURRENCY_BRITISH_POUND;
            }
            // This is tested before the '$' check, so a format containing both "AUD" and a dollar
            // character resolves to AUD.
            if (numberFormat.Contains(CURRENCY_AUSTRALIAN_DOLLAR)) //Australian dollar (US based)
            {
                return CURRENCY_AUSTRALIAN_DOLLAR;
            }

            if (numberFormat.Contains(Convert.ToChar(36)))  // Dollar - and other currency , default USD
            {
                return CURRENCY_US_DOLLAR;
            } else if (numberFormat.Contains(CURRENCY_US_DOLLAR))
            {
                return CURRENCY_US_DOLLAR;
            }
            // When the format names no currency, AUTO falls back to USD and any other requested
            // code comes back unchanged; for example ("0.00", "PLN") gives PLN.
            if (currency == CURRENCY_AUTO)
            {
               return CURRENCY_US_DOLLAR;
            }
            return currency;
        }

        // set default letter case option (otherwise scolumn not visible)
        // For version 2019 set defo LetterCaseOption.titlecase
        public static int getDefaultLetterCaseOption(int letterCaseOption)
        {
            // The value 99 is swapped for titlecase's integer value. Every other value passes
            // through unchanged, even one that is not a defined option.
            if (letterCaseOption == 99)
            {
                return (int)LetterCaseOption.titlecase;
            }
            return letterCaseOption;
        }

        // set default decimal option (otherwise scolumn not visible)
        // For version 2019 set defo DecimalOption.AND_NUM_CENTS;
        public static int getDefaultDecimalOption(int decimalOption)
        {
            // As above, 99 becomes AND_NUM_CENTS's integer value and any other value is returned
            // as given.
            if (decimalOption == 99)
            {
                return (int)DecimalOption.AND_NUM_CENTS;
            }
            return decimalOption;
        }

        /// <summary>
        /// Spells a money amount with the major currency name, an optional cents part and letter
        /// casing. The logging runs first, so a null currency or language throws
        /// NullReferenceException before any other check.
        /// </summary>
        public static string spellCurrency(double amount, string currency = CURRENCY_US_DOLLAR,
            LetterCaseOption letterCaseOption = LetterCaseOption.titlecase,
            DecimalOption decimalOptions = DecimalOption.AND_NUM_CENTS, bool includeZeroCents = false,
            string language = LANGUAGE_ENGLISH)
        {
            adxUtils.WriteLine("@@@IxnenexUDF.spellCurrency currency: " + currency.ToString());
            adxUtils.WriteLine("@@@IxnenexUDF.spellCurrency letterCaseOption: " + letterCaseOption.ToString());
            adxUtils.WriteLine("@@@IxnenexUDF.spellCurrency decimalOptions: " + decimalOptions.ToString());
            adxUtils.WriteLine("@@@IxnenexUDF.spellCurrency includeZerroCents: " + includeZeroCents.ToString());
            adxUtils.WriteLine("@@@IxnenexUDF.spellCurrency language: " + language.ToString());

            // if currency none  - show "thirty two cents"
            if (currency.Trim().Length == 0)
            {
                currency = Speller.CURRENCY_NONE;
            }
            // Any-case "none" with spaces around it is normalized the same way, so " None "
            // becomes NONE.
            if (currency.Trim().ToUpper() == Speller.CURRENCY_NONE)
            {
                currency = Speller.CURRENCY_NONE;
            }
            assertNumber(amount);
            validateCurrency(currency);
  
            // Same two-decimal split as in spellCurrencyShort. A negative amount keeps its sign on
            // the whole part only: -3.25 gives major -3 and minor 25, and parseInt adds the minus
            // word.
            string[] amountArray = amount.ToString("0.00").Split(new String[] { Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator }, StringSplitOptions.RemoveEmptyEntries);

            Speller instSpeller = get(language, letterCaseOption, ref currency);
            Int64 major = Convert.ToInt64(amountArray[0]);
            Int64 minor = Convert.ToInt64(amountArray[1]);
            // The singular or plural currency name follows major, so 1.50 uses index 0 and 2.00
            // uses index 1.
            String text = instSpeller.parseInt(major, false, currency).Trim() + " " + instSpeller.getCurrencyNameMajor(major, currency);

            // && binds tighter than ||, so cents are written when the option isn't NONE and either
            // minor is above zero, or minor is zero with includeZeroCents set. 5.00 with the
            // default false gets no cents part.
            if (decimalOptions != DecimalOption.NONE && (includeZeroCents && minor == 0 || minor > 0))
            {
                // The joining space is skipped when the major name is empty, as it is for custom
                // names reset to empty, so no double space appears.
                text += instSpeller.getCurrencyNameMajor(major, currency).Length > 0 ? " " : "";
                switch (decimalOptions)
                {
                    // Each option picks separator 0, 1 or 2. The NUM options print minor as
                    // digits; the WORD options spell it through parseInt in decimal-part mode. For
                    // 12.35 with AND_NUM_CENTS the text is built as "<words for 12> <major plural>
                    // <separator 0> 35 <minor plural>".
                    case DecimalOption.AND_NUM_CENTS:
                        text += instSpeller.arr_decimalSeparator[0] + " " + Convert.ToString(minor) + " " + instSpeller.getCurrencyNameMinor(minor, currency);
                        break;
                    case DecimalOption.POINT_NUM_CENTS:
                        text += instSpeller.arr_decimalSeparator[1] + " " + Convert.ToString(minor) + " " + instSpeller.getCurrencyNameMinor(minor, currency);
                        break;
                    case DecimalOption.EQUAL_NUM_CENTS:
                        text += instSpeller.arr_decimalSeparator[2] + " " + Convert.ToString(minor) + " " + instSpeller.getCurrencyNameMinor(minor, currency);
                        break;
                    case DecimalOption.AND_WORD_CENTS:
                        text += instSpeller.arr_decimalSeparator[0] + " " + instSpeller.parseInt(minor, true, currency).Trim() + " " + instSpeller.getCurrencyNameMinor(minor, currency);
                        break;
                    case DecimalOption.POINT_WORD_CENTS:
                        text += instSpeller.arr_decimalSeparator[1] + " " + instSpeller.parseInt(minor, true, currency).Trim() + " " + instSpeller.getCurrencyNameMinor(minor, currency);
                        break;
                }
            }

            // Recasing uses the letterCaseOption argument. sentencecase uppercases only the first
            // character and leaves the rest exactly as spelled.
            switch (letterCaseOption)
            {
                case LetterCaseOption.lowercase:
                    text = text.ToLower();
                    break;
                case LetterCaseOption.sentencecase:
                    text = text[0].ToString().ToUpper() + text.Substring(1);
                    break;
                case LetterCaseOption.uppercase:
                    text = text.ToUpper();
                    break;
                case LetterCaseOption.titlecase:
                    // ToTitleCase capitalizes the first letter of each word but leaves words
                    // written wholly in capitals as they are. The loop then restores each decimal
                    // separator to its resource casing, so a lowercase separator stays lowercase
                    // inside title-cased text.
                    TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
                    text = textInfo.ToTitleCase(text);
                    foreach (var item in instSpeller.arr_decimalSeparator)
                    {
                        string value = textInfo.ToTitleCase(item);
                        text = text.Replace(value, item);
                    }
                    
                    break;
            }
            return text;

        }

        /**
         * Parse integer and return it's text representation or partial text
         * representation if able to parse partially
         */
        private string parseInt(long number, bool isDecimalPart, string currency = "")
        {
            // Spells a whole number group by group, from the largest scale down. Each branch takes
            // the digits above its scale as a group, spells it with spellHundred plus a scale word
            // from spellExponent, then keeps only the remaining digits. A zero remainder returns
            // at once, so no trailing space is left.
            string text = "";
            // The minus word is prefixed and the rest works on the absolute value; Math.Abs throws
            // OverflowException for long.MinValue.
            if (number < 0)
            {
                text = str_minus + ' ';
                number = Math.Abs(number);
            }

            // Parse quadrillions
            if (number >= 1000000000000000 && number < 1000000000000000000)
            {
                // Covers 10^15 up to but not including 10^18; dropping the last 15 characters of
                // the decimal string leaves the quadrillions group. Values of 10^18 and above
                // match no branch and come back as only the sign prefix, or empty.
                long quadrillions = Convert.ToInt64(number.ToString().Substring(0, number.ToString().Length - 15));
                text += spellHundred(quadrillions, 3, isDecimalPart, currency) + ' ' + spellExponent("quadrillion", quadrillions, currency);
                number = Convert.ToInt64(number.ToString().Substring(number.ToString().Length - 15));
                if (number == 0)
                {
                    return text;
                }
                else
                {
                    text += ' ';
                }
            }

            // Parse trillions
            if (number >= 1000000000000 && number < 1000000000000000)
            {
                // Same pattern with 12 trailing digits, for values from 10^12 below 10^15.
                long trillions = Convert.ToInt64(number.ToString().Substring(0, number.ToString().Length - 12));
                text += spellHundred(trillions, 3, isDecimalPart, currency) + ' ' + spellExponent("trillion", trillions, currency);
                number = Convert.ToInt64(number.ToString().Substring(number.ToString().Length - 12));
                if (number == 0)
                {
                    return text;
                }
                else
                {
                    text += ' ';
                }
            }

            // Parse billions
            if (number >= 1000000000 && number < 1000000000000)
            {
                // Same pattern with 9 trailing digits, for values from 10^9 below 10^12.
                long billions = Convert.ToInt64(number.ToString().Substring(0, number.ToString().Length - 9));
                text += spellHundred(billions, 3, isDecimalPart, currency) + ' ' + spellExponent("billion", billions, currency);
                number = Convert.ToInt64(number.ToString().Substring(number.ToString().Length - 9));
                if (number == 0)
                {
                    return text;
                }
                else
                {
                    text += ' ';
                }
            }

            // Parse millions
            if (number >= 1000000 && number < 1000000000)
            {
                // For 1,234,567, dropping six digits from "1234567" gives 1 million, and the
                // remainder "234567" is 234567. The thousands branch then gives 234 and leaves
                // 567.
                long millions = Convert.ToInt64(number.ToString().Substring(0, number.ToString().Length - 6));
                text += spellHundred(millions, 3, isDecimalPart, currency) + ' ' + spellExponent("million", millions, currency);
                // Parsing the trailing digits drops leading zeros, so 1,000,005 leaves 5 and the
                // thousands branch is skipped.
                number = Convert.ToInt64(number.ToString().Substring(number.ToString().Length - 6));
                if (number == 0)
                {
                    return text;
                }
                else
                {
                    text += ' ';
                }
            }

            // Parse thousands
            if (number >= 1000 && number < 1000000)
            {
                long thousands = Convert.ToInt64(number.ToString().Substring(0, number.ToString().Length - 3));
                // groupOfThrees tells spellHundred which group it is spelling: 3 for millions and
                // above, 2 for thousands, 1 for the last group.
                text += spellHundred(thousands, 2, isDecimalPart, currency) + ' ' + spellExponent("thousand", thousands, currency);
                number = Convert.ToInt64(number.ToString().Substring(number.ToString().Length - 3));
                if (number == 0)
                {
                    return text;
                }
                else
                {
                    text += ' ';
                }
            }

            // Parse hundreds
            if (number < 1000)
            {
                // Zero reaches only this branch, so whether 0 produces a word depends on
                // spellHundred.
                text += spellHundred(number, 1, isDecimalPart, currency);
            }

            return text;
        }

        /// <summary>
        /// Subclass hook that spells one group of 0–999; isDecimalPart and currency arrive
        /// unchanged from parseInt.
        /// </summary>
        protected abstract string spellHundred(long number, int groupOfThrees, bool isDecimalPart, string currency);

        /// <summary>
        /// Subclass hook for the scale word. type is one of "thousand", "million", "billion",
        /// "trillion" or "quadrillion", and number is that group's value.
        /// </summary>
        protected abstract string spellExponent(string type, long number, string currency);

        protected virtual string getCurrencyNameMajor(long amount, string currency)
        {
            return getCurrencyName(CURRENCY_NAMES_MAJOR, amount, currency);
        }

        protected virtual string getCurrencyNameMinor(long amount, string currency)
        {
            return getCurrencyName(CURRENCY_NAMES_MINOR, amount, currency);
        }

        protected virtual string getCurrencyName(Dictionary<string, string[]> names, long amount, string currency)
        {
            // Index 0 is used only when amount is exactly 1, and index 1 for everything else,
            // including 0, 21 and negative values. A code missing from the table, such as AUTO,
            // throws KeyNotFoundException.
            int key = amount == 1 ? 0 : 1;
            return names[currency][key];
        }

        protected static void throwError(Exception exception)
        {
            throw exception;
        }

        private static void assertNumber(object number)
        {
            if (!Speller.IsNumber(number))
            {
                throw new Exception("Invalid number specified.");
            }
        }

        public static bool IsNumber(object value)
        {
            // True only when the boxed value is one of the eleven built-in numeric types; a
            // numeric string such as "12" returns false.
            return value is sbyte
                    || value is byte
                    || value is short
                    || value is ushort
                    || value is int
                    || value is uint
                    || value is long
                    || value is ulong
                    || value is float
                    || value is double
                    || value is decimal;
        }

        private static void validateCurrency(string currency)
        {
            // Array.Find returns the first accepted code that starts with the given text, ignoring
            // case, so a prefix such as "us" finds USD.
            if (Array.Find(Speller.currencies, delegate (string ele) { return ele.StartsWith(currency, StringComparison.InvariantCultureIgnoreCase); })
                == string.Empty && currency.IndexOf(',') == -1)   // Don't throw error if detect ',' char - user customized currency option.
            {
                throw new Exception("That currency is not implemented yet.");
            }
        }

        #endregion
    }
}
