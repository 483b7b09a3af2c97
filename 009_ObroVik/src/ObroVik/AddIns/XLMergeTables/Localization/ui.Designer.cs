namespace ObroVik.AddIns.XLMergeTables.Localization {
	/// <summary>Strongly typed access to ui.resx: the texts that the tool reads by name.</summary>
	internal class ui {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Merge_Tables_Wizard.Localization.ui", typeof(ui).Assembly));
		internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }
		internal static string CaptionStep => ResourceManager.GetString("CaptionStep", resourceCulture);
		internal static string IsDuplicate => ResourceManager.GetString("IsDuplicate", resourceCulture);
		internal static string IsMatching => ResourceManager.GetString("IsMatching", resourceCulture);
		internal static string IsNewRow => ResourceManager.GetString("IsNewRow", resourceCulture);
		internal static string IsNonMathing => ResourceManager.GetString("IsNonMathing", resourceCulture);
		internal static string IsUpdated => ResourceManager.GetString("IsUpdated", resourceCulture);
		internal static string MTWStatusColumn => ResourceManager.GetString("MTWStatusColumn", resourceCulture);
		internal static string NoneColumnValue => ResourceManager.GetString("NoneColumnValue", resourceCulture);
		internal static string SelectColumn => ResourceManager.GetString("SelectColumn", resourceCulture);
		internal static string btnAutoSelect => ResourceManager.GetString("btnAutoSelect", resourceCulture);
		internal static string btnBackText => ResourceManager.GetString("btnBackText", resourceCulture);
		internal static string btnCancelText => ResourceManager.GetString("btnCancelText", resourceCulture);
		internal static string btnNextText => ResourceManager.GetString("btnNextText", resourceCulture);
		internal static string btnNextToFinishText => ResourceManager.GetString("btnNextToFinishText", resourceCulture);
		internal static string btnUnselectAll => ResourceManager.GetString("btnUnselectAll", resourceCulture);
		internal static string groupBoxText2 => ResourceManager.GetString("groupBoxText2", resourceCulture);
		internal static string labelProcessVisibleOnlyText2 => ResourceManager.GetString("labelProcessVisibleOnlyText2", resourceCulture);
		internal static string lblSelectSecondRangeText => ResourceManager.GetString("lblSelectSecondRangeText", resourceCulture);
		internal static string prAddNewRows => ResourceManager.GetString("prAddNewRows", resourceCulture);
		internal static string prAddgDuplicates => ResourceManager.GetString("prAddgDuplicates", resourceCulture);
		internal static string prCopyFormats => ResourceManager.GetString("prCopyFormats", resourceCulture);
		internal static string prCreateBackup => ResourceManager.GetString("prCreateBackup", resourceCulture);
		internal static string prFinish => ResourceManager.GetString("prFinish", resourceCulture);
		internal static string prGetDataFromExcel => ResourceManager.GetString("prGetDataFromExcel", resourceCulture);
		internal static string prJoin => ResourceManager.GetString("prJoin", resourceCulture);
		internal static string prUpdateTables => ResourceManager.GetString("prUpdateTables", resourceCulture);
		internal static string rbButtonMenuScreenTip => ResourceManager.GetString("rbButtonMenuScreenTip", resourceCulture);
		internal static string rbButtonMenuSuperTip => ResourceManager.GetString("rbButtonMenuSuperTip", resourceCulture);
		internal static string rbButtonMenuText => ResourceManager.GetString("rbButtonMenuText", resourceCulture);
		internal static string ribbonButtonCaption => ResourceManager.GetString("ribbonButtonCaption", resourceCulture);
		internal static string ribbonButtonScreenTip => ResourceManager.GetString("ribbonButtonScreenTip", resourceCulture);
		internal static string ribbonButtonSuperTip => ResourceManager.GetString("ribbonButtonSuperTip", resourceCulture);
		internal static string ribbonGroupCaption => ResourceManager.GetString("ribbonGroupCaption", resourceCulture);
		internal static string sheetsTreeColumnCaption => ResourceManager.GetString("sheetsTreeColumnCaption", resourceCulture);
		internal static string trColumnLookupCaption1 => ResourceManager.GetString("trColumnLookupCaption1", resourceCulture);
		internal static string trColumnMasterAction => ResourceManager.GetString("trColumnMasterAction", resourceCulture);
		internal static string trColumnMasterCaption1 => ResourceManager.GetString("trColumnMasterCaption1", resourceCulture);
		internal static string txtSelectColumnsToUpdate => ResourceManager.GetString("txtSelectColumnsToUpdate", resourceCulture);
		internal static string txtSelectSecondRangeTab => ResourceManager.GetString("txtSelectSecondRangeTab", resourceCulture);
		internal static string txtSelectFirstRangeTab => ResourceManager.GetString("txtSelectFirstRangeTab", resourceCulture);
		internal static string txtKeyColumnsTab => ResourceManager.GetString("txtKeyColumnsTab", resourceCulture);
		internal static string txtSelectColumnsToAdd => ResourceManager.GetString("txtSelectColumnsToAdd", resourceCulture);
		internal static string txtOptionsTab => ResourceManager.GetString("txtOptionsTab", resourceCulture);
		internal static string chkTableHasHeaders => ResourceManager.GetString("chkTableHasHeaders", resourceCulture);
		internal static string chkAddNewRows => ResourceManager.GetString("chkAddNewRows", resourceCulture);
		internal static string chkAddDuplicateRows => ResourceManager.GetString("chkAddDuplicateRows", resourceCulture);
		internal static string chkAddStatusColumn => ResourceManager.GetString("chkAddStatusColumn", resourceCulture);
		internal static string chkColorUpdatedCells => ResourceManager.GetString("chkColorUpdatedCells", resourceCulture);
		internal static string txtWizardCaption => ResourceManager.GetString("txtWizardCaption", resourceCulture);
	}
}
