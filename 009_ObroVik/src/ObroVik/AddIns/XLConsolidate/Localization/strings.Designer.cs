namespace ObroVik.AddIns.XLConsolidate.Localization {
	/// <summary>Strongly typed access to strings.resx: the texts that the tool reads by name.</summary>
	internal class strings {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ObroVik.AddIns.XLConsolidate.Localization.strings", typeof(strings).Assembly));
		internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }
		internal static string ButtonSelectRangeTooltip => ResourceManager.GetString("ButtonSelectRangeTooltip", resourceCulture);
		internal static string ProductName => ResourceManager.GetString("ProductName", resourceCulture);
		internal static string ProductNameShort => ResourceManager.GetString("ProductNameShort", resourceCulture);
		internal static string UserSettingsRegistryName => ResourceManager.GetString("UserSettingsRegistryName", resourceCulture);
	}
}
