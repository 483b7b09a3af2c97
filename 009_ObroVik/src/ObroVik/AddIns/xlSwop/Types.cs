using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSwop
{
    // Merge Same's form and command bar build only ICommonForm of this file; the rest are older copies of
    // Sum by Color's types (built in xlSumByColor) and a NativeMethods that would hide ObroVik.NativeMethods.
#if SUMBYCOLOR_OLD_TYPES
    /// <summary>
    /// Tells a recalculation what started it, so selection changes can be told apart from explicit
    /// user actions.
    /// </summary>
    [ComVisible(false)]
    public enum CallSource : int
    {
        Ribbon = 0,
        TaskPaneButton = 1,
        TaskPaneCheckBox = 2,
        SelectionChange = 3,
    }

    [ComVisible(false)]
    public enum ColorType : int
    {
        Font = 0,
        Background = 1,
    }
#endif

    internal interface ICommonForm
    {
        void ShowHelp();
        void UpdateThreadInfo(ObroVik.AddIns.Common.AdxThreadInfo thr);
        void ActivateProduct();
        void GenerateSupportMail();
        void ShowAboutForm();
    }
#if SUMBYCOLOR_OLD_TYPES

    internal interface IProgressControl
    {
        int Minimum { get; set; }
        int Maximum { get; set; }
        int Position { get; set; }
        int Step { get; set; }
        void PerformStep();
    }

    /// <summary>
    /// The fixed GUID and dual interface let the COM side bind either by vtable or through
    /// IDispatch, so method order and signature must not change.
    /// </summary>
    [Guid("01AE4FE2-968E-47F7-AC10-850F85DC70E7")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ISumByColor
    {
        /// <summary>
        /// Every array is passed by ref as a SAFEARRAY and filled by the callee; fc arrays hold
        /// font colour results and bg arrays background results, matched by index.
        /// </summary>
        void CalculateRangeByColors(
            [MarshalAs(UnmanagedType.IDispatch)] object Range,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] ref string[] fcStrColorArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] ref int[] fcColorArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] ref int[] fcColorIndexArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] fcSumArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] fcCountArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] fcAvgArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] fcMaxArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] fcMinArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] ref string[] bgStrColorArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] ref int[] bgColorArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] ref int[] bgColorIndexArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] bgSumArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] bgCountArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] bgAvgArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] bgMaxArr,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] bgMinArr);
    }

    /// <summary>
    /// Loads a native library and resolves an exported function by name; each successful
    /// LoadLibrary needs a matching FreeLibrary.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }

    internal enum PasteResultsDirection : int
    {
        /// <summary>
        /// Skip is zero, so a default direction pastes nothing.
        /// </summary>
        Skip = 0,
        Horizontal = 1,
        Vertical = 2,
    }

    [ComVisible(false)]
    public enum ResultLabels : int
    {
        Sum = 0,
        Count = 1,
        Average = 2,
        Max = 3,
        Min = 4,
    }

    [ComVisible(false)]
    public enum TotalType : int
    {
        Sum = 0,
        Count = 1,
        Avg = 2,
        Max = 3,
        Min = 4,
    }
#endif
}
