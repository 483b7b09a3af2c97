namespace ObroVik.AddIns.RegexTools {
	/// <summary>Strongly typed access to the AddinImages resources (_TalraRen.RegexTools.AddinImages.resources).</summary>
	internal class AddinImages {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.RegexTools.AddinImages", typeof(AddinImages).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
		internal static global::System.Drawing.Icon regex_tools { get { return (global::System.Drawing.Icon)ResourceManager.GetObject("regex_tools", resourceCulture); } }
	}
}
