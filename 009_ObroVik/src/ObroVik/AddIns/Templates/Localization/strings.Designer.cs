namespace ObroVik.AddIns.Templates.Localization
{
	using System.Globalization;
	using System.Resources;

	/// <summary>Texts of strings.resx.</summary>
	internal class strings
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("ObroVik.AddIns.Templates.Localization.strings", typeof(strings).Assembly)); }
		}

		internal static CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

		internal static string CompanyName { get { return ResourceManager.GetString("CompanyName", resourceCulture); } }

		internal static string ProductName { get { return ResourceManager.GetString("ProductName", resourceCulture); } }

		internal static string ProductNameShort { get { return ResourceManager.GetString("ProductNameShort", resourceCulture); } }

		internal static string SupportEmailRequestURIFormat { get { return ResourceManager.GetString("SupportEmailRequestURIFormat", resourceCulture); } }

		internal static string SupportMailAddress { get { return ResourceManager.GetString("SupportMailAddress", resourceCulture); } }

		internal static string SupportPageUrl { get { return ResourceManager.GetString("SupportPageUrl", resourceCulture); } }
	}
}
