namespace ObroVik.AddIns.xlDataManager.Localization
{
	/// <summary>The Data Manager's messages (Localization/messages.resx).</summary>
	internal class messages
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Cell_Cleaner.Localization.messages", typeof(messages).Assembly)); }
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string CellProcessing { get { return ResourceManager.GetString("CellProcessing", resourceCulture); } }
		internal static string CellsWereProcessedFormat { get { return ResourceManager.GetString("CellsWereProcessedFormat", resourceCulture); } }
		internal static string IsRunAutomation { get { return ResourceManager.GetString("IsRunAutomation", resourceCulture); } }
		internal static string MakeSureThatFirstSelectedColumnContainsData { get { return ResourceManager.GetString("MakeSureThatFirstSelectedColumnContainsData", resourceCulture); } }
		internal static string NotSupportVersionFormat { get { return ResourceManager.GetString("NotSupportVersionFormat", resourceCulture); } }
		internal static string ProcessS { get { return ResourceManager.GetString("ProcessS", resourceCulture); } }
		internal static string ProcessedHas { get { return ResourceManager.GetString("ProcessedHas", resourceCulture); } }
		internal static string ProcessedHave { get { return ResourceManager.GetString("ProcessedHave", resourceCulture); } }
		internal static string WarningRangeIsMergedCells { get { return ResourceManager.GetString("WarningRangeIsMergedCells", resourceCulture); } }
		internal static string WarningSelectValidRange { get { return ResourceManager.GetString("WarningSelectValidRange", resourceCulture); } }
		internal static string msgCancelByUser { get { return ResourceManager.GetString("msgCancelByUser", resourceCulture); } }
		internal static string msgNoCellsProcessed { get { return ResourceManager.GetString("msgNoCellsProcessed", resourceCulture); } }
		internal static string msgResultIsCustomUDF1 { get { return ResourceManager.GetString("msgResultIsCustomUDF1", resourceCulture); } }
		internal static string msgWarningCannotAddNewColumns { get { return ResourceManager.GetString("msgWarningCannotAddNewColumns", resourceCulture); } }
		internal static string msgWarningCannotAddNewRows { get { return ResourceManager.GetString("msgWarningCannotAddNewRows", resourceCulture); } }
	}
}
