/*
 * Converts between Excel column letters and 1-based column numbers, using bijective base 26.
 */
namespace ObroVik.AddIns.Common
{
    class ColumnIndex
    {
        /// <summary>
        /// Converts letters to index
        /// </summary>
        /// <param name="letter"></param>
        /// <returns>returns -1 if syntax error</returns>
        public static int FromLetter(string letter)
        {
            if (string.IsNullOrEmpty(letter))
                return -1;

            letter = letter.ToUpperInvariant();

            int columnIndex = 0;
            for (int i = 0; i < letter.Length; i++)
            {
                char symbol = letter[i];

                if (char.IsDigit(symbol))
                {
                    return -1;
                }

                // Each character is read as a base-26 digit, A=1 through Z=26, after upper-casing,
                // so "ab" gives 1 * 26 + 2 = 28.
                columnIndex *= 26;
                columnIndex += (symbol - 65 + 1);
            }

            return columnIndex;
        }

        public static string ToLetter(int colIndex)
        {
            int indexValue = colIndex;
            string column = string.Empty;
            int residue = 0;

            while (indexValue > 0)
            {
                // Subtracting 1 before the modulo makes Z come out as residue 25 rather than 0.
                // For 28, residue 1 gives B, then (28 - 1) / 26 = 1 gives A, so the result is
                // "AB". Zero or negative input returns an empty string.
                residue = (indexValue - 1) % 26;
                column = ((char)(65 + residue)) + column;
                indexValue = (indexValue - residue) / 26;
            }

            return column;
        }
    }
}
