namespace ObroVik.AddIns.RemoveDuplicateSubstrings.Localization
{
	/// <summary>
	/// Strongly-typed access to the texts in strings.resx (manifest name _TalraRen.RemoveDuplicateSubstrings.Localization.strings).
	/// </summary>
	internal class strings
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.RemoveDuplicateSubstrings.Localization.strings", typeof(strings).Assembly));
		internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }
		internal static string ProductName => ResourceManager.GetString("ProductName", resourceCulture);
		internal static string ProductNameShort => ResourceManager.GetString("ProductNameShort", resourceCulture);
		internal static string ProductHelpLink => ResourceManager.GetString("ProductHelpLink", resourceCulture);
	}
}
