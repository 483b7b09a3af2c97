namespace ObroVik.AddIns.NumberToWords.Localization {
	/// <summary>Strongly typed access to the messages resources (_TalraRen.NumberToWords.Localization.messages.resources).</summary>
	internal class messages {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.NumberToWords.Localization.messages", typeof(messages).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
		internal static string ErrorContainsData { get { return ResourceManager.GetString("ErrorContainsData", resourceCulture); } }
		internal static string msgNotEmptyCellWillBeOverwriten { get { return ResourceManager.GetString("msgNotEmptyCellWillBeOverwriten", resourceCulture); } }
		internal static string msgResultIsCustomUDF1 { get { return ResourceManager.GetString("msgResultIsCustomUDF1", resourceCulture); } }
	}
}
