/*
 * Declares the commands, callbacks and fixed-layout value record used to pass progress state for
 * the fuzzy duplicate finder.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Templates;

namespace ObroVik.FuzzyDuplicateFinder
{
    public enum ProgressCommand : int
    {
        cmdNone = 0,
        cmdParamChanged = 1,
        cmdTerminateThread = 2,
    }

    public delegate void ProgressMethod(ProgressValueArgs e);

    public struct ProgressValueParams
    {
        /// <summary>
        /// Marshalled as an inline character buffer of SizeConst 60 that includes the terminator,
        /// so longer text is truncated in the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string Text;
        public int MaxValue;
        public int Position;
    }

    public delegate void SetProgressValue(int pValue, int maxValue);
}
