using System;

namespace ObroVik.AddIns.NumberToWords
{
    internal class English : Speller
    {
        public English() : base() { }

        protected override void InitResourceManager()
        {
            this.rm = Localization.LANGUAGE_ENGLISH.ResourceManager;
        }

        /// <summary>
        /// Expects 0 to 999. A value of 10 falls to the tens branch and yields tens[1]. A value of
        /// 0 yields singles_masculine[0].
        /// </summary>
        protected override string spellHundred(long number, int groupOfThrees, bool isDecimalPart, string currency)
        {
            // eg: 963 is 'nine hundred sixty-three'
            // maximum number that should be passed to spellHundred is '999'
            string parsedValue = "";
            if (number >= 100)
            {
                // The first digit is the hundreds digit only because number is at least 100 here
                // and at most 999.
                parsedValue += singles_masculine[Convert.ToInt64(number.ToString().Substring(0, 1))]
                    + " " + arr_hundred[0];
                number %= 100;     // reduce the 'number' to highest denomination excluding the 'hundredth' value
                if (number == 0)   // e.g.: 100, 200, 300, 400, 500, 600, 700, 800, 900 - i.e.: no 'tens/ teens/ singles' remaining, so return the 'hundreds' value
                    return parsedValue;
                else
                    parsedValue += " ";   // separator for 'tens' and 'hundreds'
            }

            if (number < 10)    // 'number' between 1 and 9
            {
                parsedValue += singles_masculine[number];     // process the 'units' place
            }
            else if (number > 10 && number < 20)     // 'number' between 11 and 19
            {
                parsedValue += teens[number];
            }
            else    // 'number' between 20 and 99
            {
                // For 20 to 99 the first character is the tens digit. For example, 47 gives
                // tens[4] + "-" + singles_masculine[7].
                parsedValue += tens[Convert.ToInt64(number.ToString().Substring(0, 1))];     // check for second digit for 'units' value
                if ((number % 10) > 0)
                    parsedValue += "-" + singles_masculine[number % 10];     // 'units' between 21 and 99 (to ignore 'teens')
            }

            return parsedValue;
        }

        /// <summary>
        /// Returns the singular scale word only, whatever the value of number.
        /// </summary>
        protected override string spellExponent(string type, long number, string currency)
        {
            if (type == "quadrillion")
            {
                return arr_quadrillion[0];
            }
            else if (type == "trillion")
            {
                return arr_trillion[0];
            }
            else if (type == "billion")
            {
                return arr_billion[0];
            }
            else if (type == "million")
            {
                return arr_million[0];
            }
            else if (type == "thousand")
            {
                return arr_thousand[0];
            }
            else
            {
                return "";
            }
        }
    }
}
