namespace ObroVik.AddIns.xlMergeCellsWizard.Localization {
	/// <summary>Strongly typed access to messages.resx: the texts that the tool reads by name.</summary>
	internal class messages {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ObroVik.AddIns.xlMergeCellsWizard.Localization.messages", typeof(messages).Assembly));
		internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }
		internal static string ErrorContainsData => ResourceManager.GetString("ErrorContainsData", resourceCulture);
		internal static string WarningSelectionIsEmpty => ResourceManager.GetString("WarningSelectionIsEmpty", resourceCulture);
	}
}
