namespace ObroVik.LeadingZeros {
	/// <summary>Strongly typed access to the AddinImages resources (_TalraRen.LeadingZeros.AddinImages.resources).</summary>
	internal class AddinImages {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.LeadingZeros.AddinImages", typeof(AddinImages).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
		internal static global::System.Drawing.Icon leading_zeroes_all_16_64 { get { return (global::System.Drawing.Icon)ResourceManager.GetObject("leading_zeroes_all_16_64", resourceCulture); } }
	}
}
