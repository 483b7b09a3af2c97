// Stand-in for the framework's registry helpers: ADXRegistry (a key opened from a root) and
// ADXRegistryKey (a key of the 32- or 64-bit registry view), and RegistrationUtilities (the COM
// registration of a type), over Microsoft.Win32.RegistryKey.
using System;
using System.IO;
using Microsoft.Win32;

namespace ObroVik.MSO
{
	public class ADXRegistry : IDisposable
	{
		public RegistryKey CurrentKey { get; private set; }
		private ADXRegistry(RegistryKey key) { CurrentKey = key; }

		public static ADXRegistry CurrentUser { get { return new ADXRegistry(Registry.CurrentUser); } }
		public static ADXRegistry ClassesRoot { get { return new ADXRegistry(Registry.ClassesRoot); } }
		public static ADXRegistryKey CurrentUser32 { get { return new ADXRegistryKey(RegistryHive.CurrentUser, RegistryView.Registry32); } }
		public static ADXRegistryKey CurrentUser64 { get { return new ADXRegistryKey(RegistryHive.CurrentUser, RegistryView.Registry64); } }
		public static ADXRegistryKey ClassesRoot32 { get { return new ADXRegistryKey(RegistryHive.ClassesRoot, RegistryView.Registry32); } }
		public static ADXRegistryKey ClassesRoot64 { get { return new ADXRegistryKey(RegistryHive.ClassesRoot, RegistryView.Registry64); } }
		public static ADXRegistryKey LocalMachine32 { get { return new ADXRegistryKey(RegistryHive.LocalMachine, RegistryView.Registry32); } }
		public static ADXRegistryKey LocalMachine64 { get { return new ADXRegistryKey(RegistryHive.LocalMachine, RegistryView.Registry64); } }

		/// <summary>A subkey; its CurrentKey is null when it does not exist.</summary>
		public ADXRegistry OpenKey(string name, bool writable) { return new ADXRegistry(CurrentKey == null ? null : CurrentKey.OpenSubKey(name, writable)); }
		public static ADXRegistry OpenSubKey(ADXRegistry parent, string name, bool writable) { return parent.OpenKey(name, writable); }

		public void Dispose() { if (CurrentKey != null) CurrentKey.Close(); CurrentKey = null; }
	}

	public class ADXRegistryKey : IDisposable
	{
		private readonly RegistryHive hive;
		private readonly string path;
		private RegistryKey key;
		public ADXTargetRegistryHive TargetRegistryHive { get; private set; }

		internal ADXRegistryKey(RegistryHive hive, RegistryView view) : this(hive, string.Empty, view, RegistryKey.OpenBaseKey(hive, view)) { }
		private ADXRegistryKey(RegistryHive hive, string path, RegistryView view, RegistryKey key)
		{
			this.hive = hive; this.path = path; this.key = key;
			TargetRegistryHive = view == RegistryView.Registry64 ? ADXTargetRegistryHive.trh64Bits : ADXTargetRegistryHive.trh32Bits;
		}

		private RegistryView View { get { return TargetRegistryHive == ADXTargetRegistryHive.trh64Bits ? RegistryView.Registry64 : RegistryView.Registry32; } }
		private ADXRegistryKey Sub(string name, RegistryKey sub) { return sub == null ? null : new ADXRegistryKey(hive, Path.Combine(path, name), View, sub); }

		public string Name { get { return key.Name; } }
		public ADXRegistryKey OpenSubKey(string name, bool writable) { return Sub(name, key.OpenSubKey(name, writable)); }
		public ADXRegistryKey CreateSubKey(string name) { return Sub(name, key.CreateSubKey(name)); }
		public void SetValue(string name, object value) { key.SetValue(name, value); }
		public void GetValue(string name, ref object value) { value = key.GetValue(name, value); }
		public string[] GetValueNames() { return key.GetValueNames(); }
		public void DeleteValue(string name) { key.DeleteValue(name, false); }
		/// <summary>Deletes the subkey with all its subkeys.</summary>
		public void DeleteSubKey(string name, bool throwOnMissingSubKey) { key.DeleteSubKeyTree(name, throwOnMissingSubKey); }

		/// <summary>The same key in the other registry view.</summary>
		public void SwapPlatform()
		{
			TargetRegistryHive = TargetRegistryHive == ADXTargetRegistryHive.trh64Bits ? ADXTargetRegistryHive.trh32Bits : ADXTargetRegistryHive.trh64Bits;
			RegistryKey root = RegistryKey.OpenBaseKey(hive, View);
			key.Close();
			key = path.Length == 0 ? root : root.CreateSubKey(path);
		}

		public void Dispose() { if (key != null) key.Close(); key = null; }
	}

	public static class RegistrationUtilities
	{
		private static RegistryKey Classes(bool admin, ADXTargetRegistryHive hive)
		{
			RegistryView view = hive == ADXTargetRegistryHive.trh64Bits ? RegistryView.Registry64 : RegistryView.Registry32;
			return RegistryKey.OpenBaseKey(admin ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, view).CreateSubKey(@"Software\Classes");
		}

		/// <summary>Writes the type's CLSID key (and its ProgID when it has one) as the runtime's COM registration does.</summary>
		public static void RegisterType(Type t, bool register, bool admin, ADXTargetRegistryHive hive, bool codeBase)
		{
			if (!register) { UnregisterType(t, admin, hive, codeBase, true); return; }
			string clsid = t.GUID.ToString("B").ToUpper();
			using (RegistryKey classes = Classes(admin, hive))
			using (RegistryKey key = classes.CreateSubKey(@"CLSID\" + clsid))
			using (RegistryKey server = key.CreateSubKey("InprocServer32"))
			{
				key.SetValue(string.Empty, t.FullName);
				// No RuntimeVersion value and no implemented category are written, though the
				// runtime's own COM registration adds them.
				server.SetValue(string.Empty, "mscoree.dll");
				server.SetValue("ThreadingModel", "Both");
				server.SetValue("Class", t.FullName);
				server.SetValue("Assembly", t.Assembly.FullName);
				// CodeBase is written whatever codeBase says, while the runtime's registration
				// writes it only when asked to set the code base.
				server.SetValue("CodeBase", t.Assembly.CodeBase);
				string progId = System.Runtime.InteropServices.Marshal.GenerateProgIdForType(t);
				key.CreateSubKey("ProgId").SetValue(string.Empty, progId);
				classes.CreateSubKey(progId + @"\CLSID").SetValue(string.Empty, clsid);
			}
		}

		public static void UnregisterType(Type t, bool admin, ADXTargetRegistryHive hive, bool codeBase, bool removeProgId)
		{
			using (RegistryKey classes = Classes(admin, hive))
			{
				classes.DeleteSubKeyTree(@"CLSID\" + t.GUID.ToString("B").ToUpper(), false);
				if (removeProgId)
					classes.DeleteSubKeyTree(System.Runtime.InteropServices.Marshal.GenerateProgIdForType(t), false);
			}
		}
	}
}
