/*
 * Converts between spreadsheet column letters and 1-based column numbers in both directions, as
 * bijective base-26 where A is 1 and Z is 26.
 */
using System;

namespace ObroVik.AddIns.XLFindDuplicates
{
    internal class ColumnIndex
    {
        public static int FromLetter(string letter)
        {
            if (String.IsNullOrEmpty(letter))
            {
                return -1;
            }

            // Upper-casing first lets "ab" and "AB" give the same number.
            letter = letter.ToUpperInvariant();
            int result = 0;
            for (int i = 0; i < letter.Length; ++i)
            {
                char letterChar = letter[i];
                if (Char.IsDigit(letterChar))
                {
                    return -1;
                }

                // Each new letter shifts the earlier ones one base-26 place, so "AB" gives
                // 1*26+2=28.
                result *= 26;
                result += (letterChar - 'A' + 1);
            }

            return result;
        }

        public static string ToLetter(int colIndex)
        {
            int index = colIndex;
            string label = String.Empty;
            int modulo = 0;
            // Zero or a negative index skips the loop and returns an empty string.
            while (index > 0)
            {
                // Subtracting 1 first lets 26 map to Z with no zero digit; 28 yields B, then index
                // 1 yields A, giving "AB".
                modulo = (index - 1) % 26;
                label = (((char)(modulo + 65)).ToString()) + label;
                index = (index - modulo) / 26;
            }

            return label;
        }
    }
}
