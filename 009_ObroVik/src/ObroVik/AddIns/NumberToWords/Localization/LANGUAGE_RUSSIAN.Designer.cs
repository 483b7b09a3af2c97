namespace ObroVik.AddIns.NumberToWords.Localization {
	/// <summary>Strongly typed access to the LANGUAGE_RUSSIAN resources (_TalraRen.NumberToWords.Localization.LANGUAGE_RUSSIAN.resources).</summary>
	internal class LANGUAGE_RUSSIAN {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.NumberToWords.Localization.LANGUAGE_RUSSIAN", typeof(LANGUAGE_RUSSIAN).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
	}
}
