/*
 * Static helpers for sentence casing: split text into sentences, test whether all letters are
 * uppercase or each word is capitalized, and uppercase the first letter of each sentence.
 */
using System;

using System.Text.RegularExpressions;

namespace ObroVik.AddIns.xlDataManager
{
    class SentenceCaseOperation
    {
        /// <summary>
        /// The lookbehind keeps '.', '!' or '?' with its sentence and drops the following
        /// whitespace, e.g. "Hi. Yes!  Ok" gives "Hi.", "Yes!" and "Ok".
        /// </summary>
        public static string[] splitToSentences(string input)
        {
            string[] sentences = Regex.Split(input, @"(?<=[\.\!\?])\s+");
            return sentences;
        }

        /// <summary>
        /// Non-letters are ignored, so an empty or letterless string counts as all upper.
        /// </summary>
        public static bool isAllUpper(string input){
            for (int i = 0; i < input.Length; i++) {
                if(Char.IsLetter(input[i]) && !Char.IsUpper(input[i])) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Splits after each comma or space, keeping the separator; blank chunks are ignored, the
        /// first non-blank one is skipped when skipFirst is set, and only chunks starting with a
        /// letter are checked.
        /// </summary>
        public static bool isEachWordCapitalized(string sentence, bool skipFirst = false)
        {
            string[] punctuation = Regex.Split(sentence, @"(?<=[, ])");

            bool _skipFlag = true;

            foreach (string word in punctuation) {
                if (!String.IsNullOrWhiteSpace(word)){
                    if(skipFirst && _skipFlag) {
                        _skipFlag = false;
                        continue;
                    }
                    if (Char.IsLetter(word[0]) && !Char.IsUpper(word[0])) {
                        return false;
                    }
                } 
            }
            return true;
        }

        public static string capitalizeFirst(string s)
        {
            // Uppercases the first letter, then the first letter after '.', '!' or '?' directly
            // followed by a space, e.g. "hi. there" gives "Hi. There" while "a.b" keeps "b".
            bool flag = true;      
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);

            for (int i = 0; i < s.Length; i++)
            {
                if (flag && Char.IsLetter(s[i]))
                {
                    sb.Append(Char.ToUpper(s[i]));
                    flag = false;
                }
                else {
                    sb.Append(s[i]);
                }

                if (i < s.Length-1)
                {
                    if (s[i] == '!' || s[i] == '?' || s[i] == '.')
                    {
                        if (s[i + 1] == ' ')
                        {
                            flag = true;
                        }

                    }
                }
            }

            return sb.ToString();
        }
    }
}
