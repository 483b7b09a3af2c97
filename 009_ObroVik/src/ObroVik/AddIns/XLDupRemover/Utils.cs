/*
 * Inserts line breaks into long text at spaces, so each line runs up to the first space found at
 * or after lineCount characters.
 */
using System;
using System.Security.Cryptography;

namespace ObroVik.AddIns.XLDupRemover
{
    internal class Utils
    {
        /// <summary>
        /// Each pass cuts input at the first space at or beyond index lineLength, so lines are at
        /// least lineLength characters long. With lineCount 10 and "aaaa bbbb cccc dddd eeee", the
        /// space at index 14 gives "aaaa bbbb cccc" and leaves "dddd eeee". That remainder is too
        /// short to split and is appended as the last line.
        /// </summary>
        public static string TextWrap(string message, int lineCount = 100)
        {
            string input = message;
            string lineText = String.Empty;
            string result = String.Empty;
            int lineLength = lineCount;

            if (input.Length > lineLength)
            {
                while (lineLength < input.Length)
                {
                    // IndexOf returns -1 when no space remains past lineLength, which ends the
                    // loop so the rest is added whole below.
                    if (input.IndexOf(" ", lineLength) <= 0) { break; }
                    int i = input.IndexOf(" ", lineLength);
                    lineText = input.Substring(0, i);
                    input = input.Remove(0, i).Trim();
                    if (String.IsNullOrEmpty(result))
                    {
                        result = lineText;
                    }
                    else
                    {
                        result = String.Format("{0}{1}{2}", result, Environment.NewLine, lineText);
                    }
                }
                if (input.Length > 0)
                {
                    if (String.IsNullOrEmpty(result))
                    {
                        result = input;
                    }
                    else
                    {
                        result = String.Format("{0}{1}{2}", result, Environment.NewLine, input);
                    }
                }
            }
            else
            {
                result = message;
            }
            return result;
        }
    }
}
