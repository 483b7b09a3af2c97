/*
 * Converts the result of a formula evaluation into display text. The two recognized numeric error
 * codes become sheet error strings, and everything else passes through ToString.
 */
using System;

namespace ObroVik.AddIns.NumberToWords
{
    public static class SpellerConsts
    {
        public const string UI_ERR_VALUE = "#VALUE!";
        public const string UI_ERR_DATA_DIFF = "#NUM!";
        public const string NO_PREVIEW = "too long formula for preview";

        public enum XlErrors
        {
            ErrDiv0 = -2146826281,
            ErrNA = -2146826246,
            ErrName = -2146826259,
            ErrNull = -2146826288,
            ErrNum = -2146826252,
            ErrRef = -2146826265,
            ErrValue = -2146826273
        }

        public static string CheckEvaluateResultError(object tmpResult)
        {
            string resultOutput = "";

            // if error should be written result
            if (tmpResult is Int32)
            {
                // Only a boxed Int32 is compared with the codes. Other XlErrors values show as
                // their raw number, and a null result throws NullReferenceException.
                if (Convert.ToInt32(tmpResult) == (int)XlErrors.ErrNum)
                {
                    resultOutput = UI_ERR_DATA_DIFF;
                }
                else if (Convert.ToInt32(tmpResult) == (int)XlErrors.ErrValue)
                {
                    resultOutput = UI_ERR_VALUE;
                }
                else
                {
                   resultOutput = tmpResult.ToString();
                }

            }
            else
            {
                resultOutput = tmpResult.ToString();
            }
            return resultOutput;
        }

    }
}
