namespace ObroVik.AddIns.xlSumByColor.Localization {
	/// <summary>Strongly typed access to strings.resx: the tool's names and help link.</summary>
	internal class strings {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Sum_By_Color.Localization.strings", typeof(strings).Assembly));
		internal static string ProductHelpLinkOneColor { get { return ResourceManager.GetString("ProductHelpLinkOneColor", resourceCulture); } }
		internal static string ProductName { get { return ResourceManager.GetString("ProductName", resourceCulture); } }
		internal static string ProductNameShort { get { return ResourceManager.GetString("ProductNameShort", resourceCulture); } }
	}
}
