using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns
{
	/// <summary>
	/// The suite's macro workbook (an .xlam shipped beside the assembly) that some tools call: installed per add-in
	/// version into the user's folder and opened by Excel at start through an OPEN entry of Excel's options key.
	/// </summary>
	public static partial class XlamAddinUtils
	{
		public const string XlamFileName = "IxnenexUDF.xlam";
		static string Folder { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnenex", "XLAM"); } }
		static string OptionsKey { get { return @"Software\Microsoft\Office\" + (adxExcelUtils.Application != null ? adxExcelUtils.Application.Version : "16.0") + @"\Excel\Options"; } }
		static string InstalledPath(string progId) { return Path.Combine(Folder, progId, XlamFileName); }

		/// <summary>Excel's OPEN, OPEN1, OPEN2... entries in their order.</summary>
		static List<string> ReadOpenEntries(RegistryKey key)
		{
			var list = new List<string>();
			for (int i = 0; key.GetValue(i == 0 ? "OPEN" : "OPEN" + i) is string s; i++) list.Add(s);
			return list;
		}

		static void WriteOpenEntries(RegistryKey key, List<string> before, List<string> entries)
		{
			for (int i = 0; i < before.Count; i++) key.DeleteValue(i == 0 ? "OPEN" : "OPEN" + i, false);
			for (int i = 0; i < entries.Count; i++) key.SetValue(i == 0 ? "OPEN" : "OPEN" + i, entries[i]);
		}

		static bool IsOurs(string entry) { return entry.IndexOf(Folder, StringComparison.OrdinalIgnoreCase) >= 0; }

		/// <summary>Rewrites the OPEN entries through change; true when it changed them.</summary>
		static bool EditOpenEntries(Func<List<string>, List<string>> change)
		{
			using (var key = Registry.CurrentUser.CreateSubKey(OptionsKey))
			{
				var before = ReadOpenEntries(key);
				var after = change(before);
				if (after.SequenceEqual(before)) return false;
				WriteOpenEntries(key, before, after);
				return true;
			}
		}

		/// <summary>The macro workbook of this add-in version is installed and Excel opens it.</summary>
		public static bool IxneNexMacroAvailable(string progId)
		{
			string path = InstalledPath(progId);
			using (var key = Registry.CurrentUser.OpenSubKey(OptionsKey))
				return File.Exists(path) && key != null && ReadOpenEntries(key).Any(e => e.IndexOf(path, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		/// <summary>Copies the macro workbook beside the assembly into the user's folder and has Excel open it; false when there is none to copy.</summary>
		public static bool InstallXlamAddin(Image icon, string productName, string progId, bool showMessages = true)
		{
			string source = Path.Combine(adxUtils.GetAssemblyDirectory(typeof(XlamAddinUtils).Assembly), XlamFileName), path = InstalledPath(progId);
			try
			{
				if (!File.Exists(source))
				{
					if (showMessages) Messages.ShowWarning(icon, "The macro workbook " + XlamFileName + " was not found beside the add-in.", productName);
					return false;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.Copy(source, path, true);
				EditOpenEntries(l => l.Where(e => !IsOurs(e)).Concat(new[] { "/R \"" + path + "\"" }).ToList());
				return true;
			}
			catch (Exception x) when (x is IOException || x is UnauthorizedAccessException || x is System.Security.SecurityException)
			{
				Logger.Instance?.AddException("InstallXlamAddin", x);
				return false;
			}
		}

		public static void UnregisterXlamAddin() { EditOpenEntries(l => l.Where(e => !IsOurs(e)).ToList()); }

		/// <summary>Excel stops opening the macro workbook; false when it was not among the entries.</summary>
		public static bool XlamAddinTurnItOff() { return EditOpenEntries(l => l.Where(e => !IsOurs(e)).ToList()); }

		public static void XlamAddinDeleteFileAndFolder()
		{
			try { if (Directory.Exists(Folder)) Directory.Delete(Folder, true); }
			catch (IOException x) { Logger.Instance?.AddException("XlamAddinDeleteFileAndFolder", x); }
		}

		/// <summary>The suite's entries go last, so the other add-ins Excel opens keep their order before them.</summary>
		public static void SortIxnenexExcelUDFAddinsInRegistry() { EditOpenEntries(l => l.Where(e => !IsOurs(e)).Concat(l.Where(IsOurs)).ToList()); }

		/// <summary>Excel's Undo gets an entry that runs the macro workbook's undo of the operation.</summary>
		public static void RegisterUndoOperation(Excel._Application app, string text, string operation)
		{
			bool opened;
			using (var key = Registry.CurrentUser.OpenSubKey(OptionsKey))
				opened = key != null && ReadOpenEntries(key).Any(IsOurs);
			if (opened) app.Run(XlamFileName + "!RegisterUndo", text, operation);
		}
	}

	/// <summary>The suite's native worksheet functions (an .xll beside the assembly).</summary>
	public static class UDF_CPP_AddinUtils
	{
		public static bool AddinAvailable { get; private set; }

		public static void CheckAddin(Excel._Application app)
		{
			AddinAvailable = File.Exists(Path.Combine(adxUtils.GetAssemblyDirectory(typeof(UDF_CPP_AddinUtils).Assembly), "IxnenexUDF" + (IntPtr.Size == 8 ? "64" : "32") + ".xll"));
		}
	}
}
