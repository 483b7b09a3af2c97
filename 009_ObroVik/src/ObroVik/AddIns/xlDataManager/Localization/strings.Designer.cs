namespace ObroVik.AddIns.xlDataManager.Localization
{
	/// <summary>The Data Manager's strings (Localization/strings.resx).</summary>
	internal class strings
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Cell_Cleaner.Localization.strings", typeof(strings).Assembly)); }
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string AddTextHelpTopic { get { return ResourceManager.GetString("AddTextHelpTopic", resourceCulture); } }
		internal static string CountCharactersHelpTopic { get { return ResourceManager.GetString("CountCharactersHelpTopic", resourceCulture); } }
		internal static string ExtractTextHelpTopic { get { return ResourceManager.GetString("ExtractTextHelpTopic", resourceCulture); } }
		internal static string ProductHelpLink { get { return ResourceManager.GetString("ProductHelpLink", resourceCulture); } }
		internal static string ProductName { get { return ResourceManager.GetString("ProductName", resourceCulture); } }
		internal static string RemoveByPositionHelpTopic { get { return ResourceManager.GetString("RemoveByPositionHelpTopic", resourceCulture); } }
		internal static string RemoveCharactersHelpTopic { get { return ResourceManager.GetString("RemoveCharactersHelpTopic", resourceCulture); } }
		internal static string SplitByCharactersHelpTopic { get { return ResourceManager.GetString("SplitByCharactersHelpTopic", resourceCulture); } }
		internal static string SplitByMaskHelpTopic { get { return ResourceManager.GetString("SplitByMaskHelpTopic", resourceCulture); } }
		internal static string SplitByStringsHelpTopic { get { return ResourceManager.GetString("SplitByStringsHelpTopic", resourceCulture); } }
		internal static string UserSettingsRegistryName { get { return ResourceManager.GetString("UserSettingsRegistryName", resourceCulture); } }
	}
}
