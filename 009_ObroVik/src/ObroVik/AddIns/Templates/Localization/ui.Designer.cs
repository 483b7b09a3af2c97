namespace ObroVik.AddIns.Templates.Localization
{
	using System.Globalization;
	using System.Resources;

	/// <summary>Texts of ui.resx.</summary>
	internal class ui
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("ObroVik.AddIns.Templates.Localization.ui", typeof(ui).Assembly)); }
		}

		internal static CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

		internal static string CaptionWizardCombine { get { return ResourceManager.GetString("CaptionWizardCombine", resourceCulture); } }

		internal static string CaptionWizardCombineWithStep { get { return ResourceManager.GetString("CaptionWizardCombineWithStep", resourceCulture); } }

		internal static string CaptionWizardConsolidate { get { return ResourceManager.GetString("CaptionWizardConsolidate", resourceCulture); } }

		internal static string CaptionWizardConsolidateWithStep { get { return ResourceManager.GetString("CaptionWizardConsolidateWithStep", resourceCulture); } }

		internal static string CaptionWizardCopySeveral { get { return ResourceManager.GetString("CaptionWizardCopySeveral", resourceCulture); } }

		internal static string CaptionWizardCopySeveralWithStep { get { return ResourceManager.GetString("CaptionWizardCopySeveralWithStep", resourceCulture); } }

		internal static string CheckBoxBackup { get { return ResourceManager.GetString("CheckBoxBackup", resourceCulture); } }

		internal static string DoNotShowThisMessageAgain { get { return ResourceManager.GetString("DoNotShowThisMessageAgain", resourceCulture); } }

		internal static string RibbonTabSingleName { get { return ResourceManager.GetString("RibbonTabSingleName", resourceCulture); } }

		internal static string RibbonTabSingleNameShort { get { return ResourceManager.GetString("RibbonTabSingleNameShort", resourceCulture); } }

		internal static string SelectRangePlaceholder { get { return ResourceManager.GetString("SelectRangePlaceholder", resourceCulture); } }

		internal static string SelectedColumnsFormat { get { return ResourceManager.GetString("SelectedColumnsFormat", resourceCulture); } }

		internal static string SymbolNewLine { get { return ResourceManager.GetString("SymbolNewLine", resourceCulture); } }

		internal static string SymbolSpace { get { return ResourceManager.GetString("SymbolSpace", resourceCulture); } }

		internal static string barBtnRegHint { get { return ResourceManager.GetString("barBtnRegHint", resourceCulture); } }

		internal static string barBtnRegTitle1DayLeft { get { return ResourceManager.GetString("barBtnRegTitle1DayLeft", resourceCulture); } }

		internal static string barBtnRegTitleFormat { get { return ResourceManager.GetString("barBtnRegTitleFormat", resourceCulture); } }

		internal static string barBtnRegTitleTrialOver { get { return ResourceManager.GetString("barBtnRegTitleTrialOver", resourceCulture); } }

		internal static string btnScenarioNextText { get { return ResourceManager.GetString("btnScenarioNextText", resourceCulture); } }

		internal static string btnScenarioStartText { get { return ResourceManager.GetString("btnScenarioStartText", resourceCulture); } }

		internal static string buttonOK { get { return ResourceManager.GetString("buttonOK", resourceCulture); } }

		internal static string buttonScenarioDeleteToolTip { get { return ResourceManager.GetString("buttonScenarioDeleteToolTip", resourceCulture); } }

		internal static string buttonSelectRangeTooltip { get { return ResourceManager.GetString("buttonSelectRangeTooltip", resourceCulture); } }

		internal static string labelScenarioSelect { get { return ResourceManager.GetString("labelScenarioSelect", resourceCulture); } }

		internal static string labelScenariosTab { get { return ResourceManager.GetString("labelScenariosTab", resourceCulture); } }

		internal static string noneScenario { get { return ResourceManager.GetString("noneScenario", resourceCulture); } }

		internal static string txtAddOptionsCombine { get { return ResourceManager.GetString("txtAddOptionsCombine", resourceCulture); } }

		internal static string txtAddOptionsCopySeveral { get { return ResourceManager.GetString("txtAddOptionsCopySeveral", resourceCulture); } }

		internal static string txtConsolidateOptions { get { return ResourceManager.GetString("txtConsolidateOptions", resourceCulture); } }

		internal static string txtDestination { get { return ResourceManager.GetString("txtDestination", resourceCulture); } }

		internal static string txtProcessing { get { return ResourceManager.GetString("txtProcessing", resourceCulture); } }

		internal static string txtSelectColumnsToCombine { get { return ResourceManager.GetString("txtSelectColumnsToCombine", resourceCulture); } }

		internal static string txtSelectSheetsCombine { get { return ResourceManager.GetString("txtSelectSheetsCombine", resourceCulture); } }

		internal static string txtSelectSheetsConsolidation { get { return ResourceManager.GetString("txtSelectSheetsConsolidation", resourceCulture); } }

		internal static string txtSelectSheetsCopySeveral { get { return ResourceManager.GetString("txtSelectSheetsCopySeveral", resourceCulture); } }

		internal static string txtTypeCopySeveral { get { return ResourceManager.GetString("txtTypeCopySeveral", resourceCulture); } }
	}
}
