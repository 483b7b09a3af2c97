using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlPictureToCells
{
    /// <summary>COM's late-binding interface, to ask a host object whether it has a method.</summary>
    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDispatch
    {
        int GetTypeInfoCount(out uint count);
        int GetTypeInfo(uint index, int lcid, out IntPtr typeInfo);
        [PreserveSig]
        int GetIDsOfNames(ref Guid riid, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] names, int count, int lcid, [MarshalAs(UnmanagedType.LPArray)] int[] dispIds);
    }
}
