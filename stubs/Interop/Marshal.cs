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
		// A host object that is not a COM object gets an ID for its IUnknown (no COM wrapper, which Mono can't unload):
		// AddRef and Release count nothing on it, GetObjectForIUnknown gives the object back.
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object> ids = new System.Runtime.CompilerServices.ConditionalWeakTable<object, object>();
		static readonly System.Collections.Generic.Dictionary<IntPtr, WeakReference> objects = new System.Collections.Generic.Dictionary<IntPtr, WeakReference>();
		static bool IsHostId(IntPtr p) { lock (objects) return objects.ContainsKey(p); }
		public static IntPtr GetIUnknownForObject(object o)
		{
			if (M.IsComObject(o)) return M.GetIUnknownForObject(o);
			lock (objects) return (IntPtr)ids.GetValue(o, x => { IntPtr id = new IntPtr(0x10000 + 16 * objects.Count); objects[id] = new WeakReference(x); return id; });
		}
		public static int AddRef(IntPtr pUnk) => IsHostId(pUnk) ? 1 : M.AddRef(pUnk);
		public static int Release(IntPtr pUnk) => IsHostId(pUnk) ? 0 : M.Release(pUnk);
		public static object GetObjectForIUnknown(IntPtr pUnk) { lock (objects) if (objects.TryGetValue(pUnk, out WeakReference r)) return r.Target; return M.GetObjectForIUnknown(pUnk); }
		public static IntPtr AllocHGlobal(int cb) => M.AllocHGlobal(cb);
		public static void FreeHGlobal(IntPtr hglobal) => M.FreeHGlobal(hglobal);
		public static void StructureToPtr(object structure, IntPtr ptr, bool fDeleteOld) => M.StructureToPtr(structure, ptr, fDeleteOld);
		public static int GetHRForException(Exception e) => M.GetHRForException(e);
	}
}
