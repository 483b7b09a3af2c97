/*
 * Spells numbers in Russian one three-digit group at a time, using the hundreds, teens and tens
 * tables. Unit digits take the feminine form for group 2 or for a rouble decimal part, and the
 * masculine form otherwise. Scale words and currency names use one of three plural forms, picked
 * by the last two digits of the count. The same rule appears in spellExponent and getCurrencyName,
 * so a change to one should be made to the other.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.NumberToWords
{
    internal class Russian : Speller
    {
        protected override void InitResourceManager()
        {
            this.rm = Localization.LANGUAGE_RUSSIAN.ResourceManager;
        }

        /// <summary>
        /// Takes one group from 0 to 999. For example, 342 gives hundreds[3], then the remainder 42
        /// gives tens[4], a space and spellSingle(2).
        /// </summary>
        protected override string spellHundred(long number, int groupOfThrees, bool isDecimalPart, string currency)
        {
            string parsedValue = "";

            if (number >= 100)
            {
                parsedValue += hundreds[Convert.ToInt64(number.ToString().Substring(0, 1))];     // process the 'hundreds' place
                number %= 100;     // reduce the 'number' to highest denomination excluding the 'hundredth' value
                // An exact multiple of 100 stops here, so no trailing space and no zero-digit word
                // are added.
                if (number == 0)
                    return parsedValue;
                else
                    parsedValue += " ";
            }

            // A remainder of 0 cannot reach this point from the hundreds branch, so a 0 here means
            // the whole group was 0.
            if (number < 10)
            {
                parsedValue += spellSingle(number, groupOfThrees, isDecimalPart, currency);
            }
            else if (number > 10 && number < 20)
            {
                parsedValue += teens[number];
            }
            else
            {
                // Exactly 10 also lands in this branch: it gives tens[1], and its unit digit of 0
                // adds no word.
                parsedValue += tens[Convert.ToInt64(number.ToString().Substring(0, 1))];     // check for second digit for 'units' value
                if ((number % 10) > 0)
                    parsedValue += " " + spellSingle(number % 10, groupOfThrees, isDecimalPart, currency);
            }

            return parsedValue;
        }

        /// <summary>
        /// Picks the feminine single-digit word when groupOfThrees is 2, or when a decimal part is
        /// being spelled in roubles; every other case uses the masculine word.
        /// </summary>
        private string spellSingle(long digit, int groupOfThrees, bool isDecimalPart, string currency)
        {
            if (groupOfThrees == 2 || (isDecimalPart && currency == CURRENCY_RUSSIAN_ROUBLE))
            {
                return singles_feminine[digit];
            }
            else
            {
                return singles_masculine[digit];
            }
        }

        /// <summary>
        /// Returns index 0 for counts ending in 1 but not 11, index 1 for counts ending in 2 to 4
        /// but not 12 to 14, and index 2 for everything else. For example, 21 gives 0, 23 gives 1,
        /// 112 gives 2 (12 - 2 = 10) and 5 gives 2. Any other type gives an empty string.
        /// </summary>
        protected override string spellExponent(string type, long number, string currency)
        {
            long two_lastDigits = number % 100;
            long single_lastDigits = number % 10;
            if (type == "billion")
            {
                if (single_lastDigits == 1 && two_lastDigits != 11)
                {
                    return arr_billion[0];
                }
                else if (single_lastDigits > 1 && single_lastDigits < 5 && two_lastDigits - single_lastDigits != 10)
                {
                    return arr_billion[1];
                }
                else
                {
                    return arr_billion[2];
                }
            }
            else if (type == "million")
            {
                if (single_lastDigits == 1 && two_lastDigits != 11)
                {
                    return arr_million[0];
                }
                else if (single_lastDigits > 1 && single_lastDigits < 5 && two_lastDigits - single_lastDigits != 10)
                {
                    return arr_million[1];
                }
                else
                {
                    return arr_million[2];
                }
            }
            else if (type == "thousand")
            {
                if (single_lastDigits == 1 && two_lastDigits != 11)
                {
                    return arr_thousand[0];
                }
                else if (single_lastDigits > 1 && single_lastDigits < 5 && two_lastDigits - single_lastDigits != 10)
                {
                    return arr_thousand[1];
                }
                else
                {
                    return arr_thousand[2];
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Uses the same three-form rule on the amount, so names[currency] needs at least three
        /// entries. A currency that is not in the dictionary throws KeyNotFoundException.
        /// </summary>
        protected override string getCurrencyName(Dictionary<string, string[]> names, long amount, string currency)
        {
            long two_lastDigits = amount % 100;
            long single_lastDigits = amount % 10;

            int index = 0;
            if (single_lastDigits == 1 && two_lastDigits != 11)
            {
                index = 0;
            }
            else if (single_lastDigits > 1 && single_lastDigits < 5 && two_lastDigits - single_lastDigits != 10)
            {
                index = 1;
            }
            else
            {
                index = 2;
            }

            return names[currency][index];
        }
    }
}
