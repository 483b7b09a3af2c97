namespace ObroVik.AddIns.NumberToWords.Localization {
	/// <summary>Strongly typed access to the LANGUAGE_ENGLISH resources (_TalraRen.NumberToWords.Localization.LANGUAGE_ENGLISH.resources).</summary>
	internal class LANGUAGE_ENGLISH {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.NumberToWords.Localization.LANGUAGE_ENGLISH", typeof(LANGUAGE_ENGLISH).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
	}
}
