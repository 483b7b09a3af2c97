using System;
using System.IO;
using System.Reflection;

namespace ObroVik.AddIns.xlUnPivotTable
{
	/// <summary>The licensing wrapper's constants (the suite's help file, uninstall code, licence-state suffixes).</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal static class Consts
	{
		internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n" +
			"   Please close Excel and try to reinstall the add-in. \n\n" +
			"   If this does not help, please contact us at: support@ixnenex.com";
		/// <summary>
		/// Resolved on every read, next to the executing assembly.
		/// </summary>
		public static string HelpFilename { get { return Path.Combine(ObroVik.AddIns.Common.adxUtils.GetAssemblyDirectory(Assembly.GetExecutingAssembly()), "help_cl.chm"); } }
		public static string ProductUninstallCode = ObroVik.AddIns.Common.XL.CollectionInfoPro.ProductUninstallCode;
		/// <summary>Non-empty: the suite package edition.</summary>
		public const string PRODUCT_NAME_FOR_SUPPORT = "Unpivot Table";
		/// <summary>
		/// The version of the executing assembly, read on each call.
		/// </summary>
		public static Version ProductVersion { get { return Assembly.GetExecutingAssembly().GetName().Version; } }
		/// <summary>
		/// Indexed by position: 0 gives "T" and 1 gives "R". This is the same pair the transpose
		/// table keeps in a dictionary keyed by bool.
		/// </summary>
		public static readonly string[] RegSuffixes = { "T", "R" };
	}
}
