/*
 * Declares the value converter's extra convert actions, the commands a progress loop can receive,
 * and progress-reporting delegates. ProgressValueParams uses sequential layout for marshaling, and
 * Text is held in a fixed 60-character inline buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.ValuesConverter
{
    internal enum AdditionalConvertAction
    {
        AddShotUnitName,
        AddUnitName,
        AddCommentWithUnitName
    }

    public enum ProgressCommand {
        cmdNone,
        cmdParamChanged,
        cmdTerminateThread
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ProgressValueParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string Text;
        public Int32 MaxValue;
        public Int32 Position;

    }

    public delegate void ProgressMethod(ProgressValueArgs e);
    public delegate void SetProgressValue(int pValue, int maxValue);
}
