namespace ObroVik.AddIns.RegexTools.Localization {
	/// <summary>Strongly typed access to the ui resources (_TalraRen.RegexTools.Localization.ui.resources).</summary>
	internal class ui {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.RegexTools.Localization.ui", typeof(ui).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
		internal static string RegexToolsTabName { get { return ResourceManager.GetString("RegexToolsTabName", resourceCulture); } }
		internal static string bExtract { get { return ResourceManager.GetString("bExtract", resourceCulture); } }
		internal static string bMatch { get { return ResourceManager.GetString("bMatch", resourceCulture); } }
		internal static string bRemove { get { return ResourceManager.GetString("bRemove", resourceCulture); } }
		internal static string bReplace { get { return ResourceManager.GetString("bReplace", resourceCulture); } }
		internal static string cbInsertAsFormula { get { return ResourceManager.GetString("cbInsertAsFormula", resourceCulture); } }
		internal static string infoProcessDisplayText { get { return ResourceManager.GetString("infoProcessDisplayText", resourceCulture); } }
		internal static string lText { get { return ResourceManager.GetString("lText", resourceCulture); } }
		internal static string panelPreviewCaption { get { return ResourceManager.GetString("panelPreviewCaption", resourceCulture); } }
		internal static string rCellValues { get { return ResourceManager.GetString("rCellValues", resourceCulture); } }
		internal static string rCellValuesResultAsFormula { get { return ResourceManager.GetString("rCellValuesResultAsFormula", resourceCulture); } }
		internal static string rDisplayedText { get { return ResourceManager.GetString("rDisplayedText", resourceCulture); } }
		internal static string rExtract { get { return ResourceManager.GetString("rExtract", resourceCulture); } }
		internal static string rMatch { get { return ResourceManager.GetString("rMatch", resourceCulture); } }
		internal static string rRemove { get { return ResourceManager.GetString("rRemove", resourceCulture); } }
		internal static string rReplaceWith { get { return ResourceManager.GetString("rReplaceWith", resourceCulture); } }
		internal static string rbRegexTools { get { return ResourceManager.GetString("rbRegexTools", resourceCulture); } }
	}
}
