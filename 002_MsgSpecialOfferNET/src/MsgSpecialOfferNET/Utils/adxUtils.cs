using System;
using System.Diagnostics;

namespace MsgSpecialOfferNET.Utils
{
    /// <summary>
    /// A collection of general utility functions.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class adxUtils
    {
        /// <summary>
        /// Write a String to the trace output
        /// of the current debugger. 
        /// </summary>
        public static void WriteLine(String s, String category = null)
        {
            //
            // Trace output can persist after the recent debugging session,
            // so only trace when on debug mode.
            //
            if (isDebug)
            {
                // Only null selects the uncategorized overload; an empty category string still
                // takes the category overload below.
                if (category == null)
                {
                    Trace.WriteLine(s);
                }
                else
                {
                    Trace.WriteLine(s, category);
                }
            }
        }

        /// <summary>
        /// The debug/trace write-able state.
        /// True if debug/trace write-able.
        /// </summary>
        private static bool isDebug = true;
        /// <summary>
        /// Get or set the debug/trace write-able state.
        /// </summary>
        public static bool IsDebug
        {
            get { return isDebug; }
            // The flag is static, so switching it affects every caller in the process. It starts
            // true, so tracing is on until someone sets it false.
            set { isDebug = value; }
        }
    }
}
