namespace ObroVik.AddIns.XLConsolidate.Localization {
	/// <summary>Strongly typed access to messages.resx: the texts that the tool reads by name.</summary>
	internal class messages {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ObroVik.AddIns.XLConsolidate.Localization.messages", typeof(messages).Assembly));
		internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }
		internal static string WarningSelectValidRange => ResourceManager.GetString("WarningSelectValidRange", resourceCulture);
		internal static string msgExceptionExceedsTheLimit => ResourceManager.GetString("msgExceptionExceedsTheLimit", resourceCulture);
		internal static string msgWarningNoSheetSelected => ResourceManager.GetString("msgWarningNoSheetSelected", resourceCulture);
		internal static string msgWarningNoSheetsSelected => ResourceManager.GetString("msgWarningNoSheetsSelected", resourceCulture);
		internal static string msgWarningNoWrokbooksInList => ResourceManager.GetString("msgWarningNoWrokbooksInList", resourceCulture);
		internal static string msgWarningRangesError => ResourceManager.GetString("msgWarningRangesError", resourceCulture);
		internal static string msgWarningSelectDestinationTopLeftCell => ResourceManager.GetString("msgWarningSelectDestinationTopLeftCell", resourceCulture);
		internal static string msgUnableToAddSheetIntoProtectedWorkbook => ResourceManager.GetString("msgUnableToAddSheetIntoProtectedWorkbook", resourceCulture);
	}
}
