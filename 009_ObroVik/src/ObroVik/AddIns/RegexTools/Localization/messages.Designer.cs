namespace ObroVik.AddIns.RegexTools.Localization {
	/// <summary>Strongly typed access to the messages resources (_TalraRen.RegexTools.Localization.messages.resources).</summary>
	internal class messages {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager {
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.RegexTools.Localization.messages", typeof(messages).Assembly)); }
		}
		internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }
		internal static string CellProcessing { get { return ResourceManager.GetString("CellProcessing", resourceCulture); } }
		internal static string CellsWereProcessedFormat { get { return ResourceManager.GetString("CellsWereProcessedFormat", resourceCulture); } }
		internal static string ProcessS { get { return ResourceManager.GetString("ProcessS", resourceCulture); } }
		internal static string ProcessedHas { get { return ResourceManager.GetString("ProcessedHas", resourceCulture); } }
		internal static string ProcessedHave { get { return ResourceManager.GetString("ProcessedHave", resourceCulture); } }
		internal static string msgCancelByUser { get { return ResourceManager.GetString("msgCancelByUser", resourceCulture); } }
		internal static string msgWarningCannotAddNewColumns { get { return ResourceManager.GetString("msgWarningCannotAddNewColumns", resourceCulture); } }
	}
}
