namespace ObroVik.FuzzyDuplicateFinder
{
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using ObroVik.AddIns.Common;

	[System.Runtime.InteropServices.ComVisible(false)]
	internal static class Consts
	{
		public const string ProductName = "Fuzzy Duplicate Finder";
		public const string SupportMailAddress = "support@ixnenex.com";
		/// <summary>
		/// {0} is the address, {1} the subject and {2} the body.
		/// </summary>
		public const string SupporEmailRequestURI = "mailto:{0}?subject={1}&body={2}";
		internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n" +
			"   Please close Excel and try to reinstall the add-in. \n\n" +
			"   If this does not help, please contact us at: " + SupportMailAddress;
		/// <summary>
		/// Rebuilt on each read from the folder of this assembly, not the working directory.
		/// </summary>
		public static string HelpFilename { get { return Path.Combine(adxUtils.GetAssemblyDirectory(Assembly.GetExecutingAssembly()), "help_cl.chm"); } }
		/// <summary>
		/// Copied once, when the class is first used.
		/// </summary>
		public static string ProductUninstallCode = ObroVik.AddIns.Common.XL.CollectionInfoPro.ProductUninstallCode;
		/// <summary>
		/// Both bool keys are present, so indexing with either flag never throws. False gives "T"
		/// and true gives "R".
		/// </summary>
		public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>() { { false, "T" }, { true, "R" } };

		/// <summary>
		/// The properties of the licence and thread-info checks for this tool; a new instance on every call.
		/// </summary>
		public static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
			properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class),
							Localization.strings.ResourceManager,
							_TalraRen.Localization.strings.ResourceManager,
							Assembly.GetExecutingAssembly(),
							_TalraRen.AddinImages.xl_suite,
							default(IxnenexAddinBuyNowUrlCode));
			return properties;
		}
	}
}
