namespace ObroVik.AddIns.NumberToWords.Localization {
	/// <summary>Strongly typed access to the LANGUAGE_LATVIAN resources (_TalraRen.NumberToWords.Localization.LANGUAGE_LATVIAN.resources).</summary>
	internal class LANGUAGE_LATVIAN {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.NumberToWords.Localization.LANGUAGE_LATVIAN", typeof(LANGUAGE_LATVIAN).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
	}
}
