namespace ObroVik.AddIns.Templates.Localization
{
	using System.Globalization;
	using System.Resources;

	/// <summary>Texts of messages.resx.</summary>
	internal class messages
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("ObroVik.AddIns.Templates.Localization.messages", typeof(messages).Assembly)); }
		}

		internal static CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

		internal static string AutoBackupThereIsNoBackupsForThisWorkbook { get { return ResourceManager.GetString("AutoBackupThereIsNoBackupsForThisWorkbook", resourceCulture); } }

		internal static string EditingCell { get { return ResourceManager.GetString("EditingCell", resourceCulture); } }

		internal static string ErrorCopyWorksheetFormat1 { get { return ResourceManager.GetString("ErrorCopyWorksheetFormat1", resourceCulture); } }

		internal static string ErrorSelectedRange { get { return ResourceManager.GetString("ErrorSelectedRange", resourceCulture); } }

		internal static string FinalWorkbookOperation { get { return ResourceManager.GetString("FinalWorkbookOperation", resourceCulture); } }

		internal static string HasNoData { get { return ResourceManager.GetString("HasNoData", resourceCulture); } }

		internal static string IsRunAutomation { get { return ResourceManager.GetString("IsRunAutomation", resourceCulture); } }

		internal static string MarkedAsFinal { get { return ResourceManager.GetString("MarkedAsFinal", resourceCulture); } }

		internal static string MessageDoesNotCalculateConditionallyFormattedCellsInExcel2007 { get { return ResourceManager.GetString("MessageDoesNotCalculateConditionallyFormattedCellsInExcel2007", resourceCulture); } }

		internal static string NotSupportVersionFormat { get { return ResourceManager.GetString("NotSupportVersionFormat", resourceCulture); } }

		internal static string ProtectedSheet { get { return ResourceManager.GetString("ProtectedSheet", resourceCulture); } }

		internal static string ProtectedSheetExcel2000 { get { return ResourceManager.GetString("ProtectedSheetExcel2000", resourceCulture); } }

		internal static string ProtectedSheetToInsert { get { return ResourceManager.GetString("ProtectedSheetToInsert", resourceCulture); } }

		internal static string ProtectedWorkbookOperation { get { return ResourceManager.GetString("ProtectedWorkbookOperation", resourceCulture); } }

		internal static string RangeCanNotBeLocatedOnTheSourceDataSheet { get { return ResourceManager.GetString("RangeCanNotBeLocatedOnTheSourceDataSheet", resourceCulture); } }

		internal static string ThreadError { get { return ResourceManager.GetString("ThreadError", resourceCulture); } }

		internal static string ThreadError3 { get { return ResourceManager.GetString("ThreadError3", resourceCulture); } }

		internal static string ThreadErrorIxnenexloaderMovedHtml { get { return ResourceManager.GetString("ThreadErrorIxnenexloaderMovedHtml", resourceCulture); } }

		internal static string ThreadErrorIxnenexloaderMovedHtmlLink { get { return ResourceManager.GetString("ThreadErrorIxnenexloaderMovedHtmlLink", resourceCulture); } }

		internal static string TrialExpired { get { return ResourceManager.GetString("TrialExpired", resourceCulture); } }

		internal static string WarningAddInStopped { get { return ResourceManager.GetString("WarningAddInStopped", resourceCulture); } }

		internal static string WarningCannotAddNewColumns { get { return ResourceManager.GetString("WarningCannotAddNewColumns", resourceCulture); } }

		internal static string WarningCantProcessSharedWorkbookFormat1 { get { return ResourceManager.GetString("WarningCantProcessSharedWorkbookFormat1", resourceCulture); } }

		internal static string WarningDestinationRangeHasData { get { return ResourceManager.GetString("WarningDestinationRangeHasData", resourceCulture); } }

		internal static string WarningInputBoxFailed { get { return ResourceManager.GetString("WarningInputBoxFailed", resourceCulture); } }

		internal static string WarningIxnenexUDFAddinIsInstalled { get { return ResourceManager.GetString("WarningIxnenexUDFAddinIsInstalled", resourceCulture); } }

		internal static string WarningNonEmptyCells { get { return ResourceManager.GetString("WarningNonEmptyCells", resourceCulture); } }

		internal static string WarningProtectedRange { get { return ResourceManager.GetString("WarningProtectedRange", resourceCulture); } }

		internal static string WarningRangeContainsNOData { get { return ResourceManager.GetString("WarningRangeContainsNOData", resourceCulture); } }

		internal static string WarningRangeIsNotValid { get { return ResourceManager.GetString("WarningRangeIsNotValid", resourceCulture); } }

		internal static string WarningSelectValidRange { get { return ResourceManager.GetString("WarningSelectValidRange", resourceCulture); } }

		internal static string WarningSelectionIsNotRange { get { return ResourceManager.GetString("WarningSelectionIsNotRange", resourceCulture); } }

		internal static string WarningWorkbookProtectedNoBackup { get { return ResourceManager.GetString("WarningWorkbookProtectedNoBackup", resourceCulture); } }

		internal static string WarningWorkbookReadOnlyNoBackup { get { return ResourceManager.GetString("WarningWorkbookReadOnlyNoBackup", resourceCulture); } }

		internal static string msgOutOfmemory { get { return ResourceManager.GetString("msgOutOfmemory", resourceCulture); } }

		internal static string msgScenarioCannotBeSavedForNewWorkbook { get { return ResourceManager.GetString("msgScenarioCannotBeSavedForNewWorkbook", resourceCulture); } }

		internal static string msgScenarioDoYouWantToDelete { get { return ResourceManager.GetString("msgScenarioDoYouWantToDelete", resourceCulture); } }

		internal static string msgScenarioNoTableInTheWorksheet { get { return ResourceManager.GetString("msgScenarioNoTableInTheWorksheet", resourceCulture); } }

		internal static string msgScenarioUseCurrentWorksheet { get { return ResourceManager.GetString("msgScenarioUseCurrentWorksheet", resourceCulture); } }

		internal static string msgScenarioUseSavedWorkbook { get { return ResourceManager.GetString("msgScenarioUseSavedWorkbook", resourceCulture); } }

		internal static string msgScenarioUseWorksheetSavedInScenario { get { return ResourceManager.GetString("msgScenarioUseWorksheetSavedInScenario", resourceCulture); } }

		internal static string msgScenarioWhatTableToUse { get { return ResourceManager.GetString("msgScenarioWhatTableToUse", resourceCulture); } }

		internal static string msgScenarioWhatWorksheetToUseFor { get { return ResourceManager.GetString("msgScenarioWhatWorksheetToUseFor", resourceCulture); } }
	}
}
