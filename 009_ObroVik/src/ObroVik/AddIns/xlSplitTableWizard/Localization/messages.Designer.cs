namespace ObroVik.AddIns.xlSplitTableWizard.Localization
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
			get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.ToolBox.Split_Table.Localization.messages", typeof(messages).Assembly)); }
		}

		internal static CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

		internal static string ErrorCopyWorksheetFormat1 { get { return ResourceManager.GetString("ErrorCopyWorksheetFormat1", resourceCulture); } }

		internal static string FolderPathError { get { return ResourceManager.GetString("FolderPathError", resourceCulture); } }

		internal static string msgErrorWrongSelection { get { return ResourceManager.GetString("msgErrorWrongSelection", resourceCulture); } }

		internal static string msgFinalRowsSplitFormat { get { return ResourceManager.GetString("msgFinalRowsSplitFormat", resourceCulture); } }

		internal static string msgFinalWorkbooksFormat { get { return ResourceManager.GetString("msgFinalWorkbooksFormat", resourceCulture); } }

		internal static string msgNoCorrectCharacterWB { get { return ResourceManager.GetString("msgNoCorrectCharacterWB", resourceCulture); } }

		internal static string msgNoCorrectCharacterWS { get { return ResourceManager.GetString("msgNoCorrectCharacterWS", resourceCulture); } }

		internal static string msgNotSaveChanges { get { return ResourceManager.GetString("msgNotSaveChanges", resourceCulture); } }

		internal static string msgPromptDialogSelectSearchRange { get { return ResourceManager.GetString("msgPromptDialogSelectSearchRange", resourceCulture); } }

		internal static string msgReplaceFileExistsFormat { get { return ResourceManager.GetString("msgReplaceFileExistsFormat", resourceCulture); } }

		internal static string msgTooManykeyColumnsCaption { get { return ResourceManager.GetString("msgTooManykeyColumnsCaption", resourceCulture); } }

		internal static string msgTooManykeyColumnsWarningFormat { get { return ResourceManager.GetString("msgTooManykeyColumnsWarningFormat", resourceCulture); } }

		internal static string msgWarningMultipleSheetsSelected1 { get { return ResourceManager.GetString("msgWarningMultipleSheetsSelected1", resourceCulture); } }

		internal static string msgWarningNoKeyColumnsSelect { get { return ResourceManager.GetString("msgWarningNoKeyColumnsSelect", resourceCulture); } }

		internal static string msgWarningQueryTableInRange { get { return ResourceManager.GetString("msgWarningQueryTableInRange", resourceCulture); } }

		internal static string msgWarningRangeHasNoDataRows { get { return ResourceManager.GetString("msgWarningRangeHasNoDataRows", resourceCulture); } }
	}
}
