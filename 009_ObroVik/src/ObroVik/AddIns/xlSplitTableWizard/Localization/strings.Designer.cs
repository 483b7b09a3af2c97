namespace ObroVik.AddIns.xlSplitTableWizard.Localization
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
			get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.ToolBox.Split_Table.Localization.strings", typeof(strings).Assembly)); }
		}

		internal static CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

		internal static string ProductHelpLink { get { return ResourceManager.GetString("ProductHelpLink", resourceCulture); } }

		internal static string ProductHelpLinkStep1 { get { return ResourceManager.GetString("ProductHelpLinkStep1", resourceCulture); } }

		internal static string ProductHelpLinkStep2 { get { return ResourceManager.GetString("ProductHelpLinkStep2", resourceCulture); } }

		internal static string ProductHelpLinkStep3 { get { return ResourceManager.GetString("ProductHelpLinkStep3", resourceCulture); } }

		internal static string ProductHelpLinkStep4 { get { return ResourceManager.GetString("ProductHelpLinkStep4", resourceCulture); } }

		internal static string ProductName { get { return ResourceManager.GetString("ProductName", resourceCulture); } }

		internal static string ProductNameShort { get { return ResourceManager.GetString("ProductNameShort", resourceCulture); } }
	}
}
