namespace ObroVik.AddIns.RegexTools.Localization {
	/// <summary>Strongly typed access to the strings resources (_TalraRen.RegexTools.Localization.strings.resources).</summary>
	internal class strings {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.RegexTools.Localization.strings", typeof(strings).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
		internal static string ProductHelpLink { get { return ResourceManager.GetString("ProductHelpLink", resourceCulture); } }
	}
}
