// Stand-in for the COM runtime's release of host objects (Marshal.ReleaseComObject). The host's objects
// are the Excel stand-in's plain .NET objects here, not COM objects, and Mono throws when asked to release
// one. Compiled into the suite, this class takes the place of mscorlib's Marshal for the suite's code
// (a type declared in the compilation wins over an imported one): a release of an object that is not a
// COM object does nothing; every other call, and the release of a real COM object, goes on to mscorlib.
extern alias corlib;
using System;
using M = corlib::System.Runtime.InteropServices.Marshal;

namespace System.Runtime.InteropServices
{
	internal static class Marshal
	{
		public static int ReleaseComObject(object o) => M.IsComObject(o) ? M.ReleaseComObject(o) : 0;
		public static bool IsComObject(object o) => M.IsComObject(o);
		public static IntPtr GetFunctionPointerForDelegate(Delegate d) => M.GetFunctionPointerForDelegate(d);
		public static object PtrToStructure(IntPtr ptr, Type structureType) => M.PtrToStructure(ptr, structureType);
		public static int SizeOf(object structure) => M.SizeOf(structure);
		public static int SizeOf(Type t) => M.SizeOf(t);
		public static void WriteInt32(IntPtr ptr, int val) => M.WriteInt32(ptr, val);
		public static int ReadInt32(IntPtr ptr) => M.ReadInt32(ptr);
		public static int AddRef(IntPtr pUnk) => M.AddRef(pUnk);
		public static int Release(IntPtr pUnk) => M.Release(pUnk);
		public static object GetObjectForIUnknown(IntPtr pUnk) => M.GetObjectForIUnknown(pUnk);
		public static IntPtr GetIUnknownForObject(object o) => M.GetIUnknownForObject(o);
		public static IntPtr AllocHGlobal(int cb) => M.AllocHGlobal(cb);
		public static void FreeHGlobal(IntPtr hglobal) => M.FreeHGlobal(hglobal);
		public static void StructureToPtr(object structure, IntPtr ptr, bool fDeleteOld) => M.StructureToPtr(structure, ptr, fDeleteOld);
		public static int GetHRForException(Exception e) => M.GetHRForException(e);
	}
}
