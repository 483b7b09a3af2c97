namespace ObroVik.AddIns.RemoveDuplicateSubstrings.Localization
{
	/// <summary>
	/// Strongly-typed access to the texts in messages.resx (manifest name _TalraRen.RemoveDuplicateSubstrings.Localization.messages).
	/// </summary>
	internal class messages
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.RemoveDuplicateSubstrings.Localization.messages", typeof(messages).Assembly));
		internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }
		internal static string CellProcessing => ResourceManager.GetString("CellProcessing", resourceCulture);
		internal static string CellsWereProcessedFormat => ResourceManager.GetString("CellsWereProcessedFormat", resourceCulture);
		internal static string ProcessS => ResourceManager.GetString("ProcessS", resourceCulture);
		internal static string ProcessedHas => ResourceManager.GetString("ProcessedHas", resourceCulture);
		internal static string ProcessedHave => ResourceManager.GetString("ProcessedHave", resourceCulture);
		internal static string msgErrorContainsData => ResourceManager.GetString("msgErrorContainsData", resourceCulture);
		internal static string msgInfoAllCharacters => ResourceManager.GetString("msgInfoAllCharacters", resourceCulture);
		internal static string msgOutOfMemory => ResourceManager.GetString("msgOutOfMemory", resourceCulture);
		internal static string msgSomethingWentWrong => ResourceManager.GetString("msgSomethingWentWrong", resourceCulture);
		internal static string msgWarningSelectAtLeastOneOption => ResourceManager.GetString("msgWarningSelectAtLeastOneOption", resourceCulture);
	}
}
