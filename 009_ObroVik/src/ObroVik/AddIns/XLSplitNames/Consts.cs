using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLSplitNames
{
	// The licensing wrapper's constants (AdxThreadInfo): message, version, help file, uninstall code, licence-state suffixes.
	[System.Runtime.InteropServices.ComVisible(false)]
	internal static class Consts
	{
		internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in.";
		/// <summary>
		/// Read from the executing assembly on each call.
		/// </summary>
		public static Version ProductVersion { get { return Assembly.GetExecutingAssembly().GetName().Version; } }
		/// <summary>
		/// The help file is looked for in the add-in's own folder, not the working folder.
		/// </summary>
		public static string ProductHelpFilePath { get { return Path.Combine(adxUtils.GetAssemblyDirectory(Assembly.GetExecutingAssembly()), "help_cl.chm"); } }
		public static string ProductUninstallCode = ObroVik.AddIns.Common.XL.CollectionInfoPro.ProductUninstallCode;
		/// <summary>
		/// Keyed by licence state: false gives "T", true gives "R".
		/// </summary>
		public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>() { { false, "T" }, { true, "R" } };
	}
}
