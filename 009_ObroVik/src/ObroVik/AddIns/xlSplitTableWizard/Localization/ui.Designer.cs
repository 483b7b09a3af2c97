namespace ObroVik.AddIns.xlSplitTableWizard.Localization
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
			get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.ToolBox.Split_Table.Localization.ui", typeof(ui).Assembly)); }
		}

		internal static CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

		internal static string CaptionInterruptSearching { get { return ResourceManager.GetString("CaptionInterruptSearching", resourceCulture); } }

		internal static string DefaultFileName { get { return ResourceManager.GetString("DefaultFileName", resourceCulture); } }

		internal static string DescriptionSelectFolderDialog { get { return ResourceManager.GetString("DescriptionSelectFolderDialog", resourceCulture); } }

		internal static string DontBreakKeyValuesTooltipText { get { return ResourceManager.GetString("DontBreakKeyValuesTooltipText", resourceCulture); } }

		internal static string FirstRangeRowContentSSR { get { return ResourceManager.GetString("FirstRangeRowContentSSR", resourceCulture); } }

		internal static string NamesColumnSSR { get { return ResourceManager.GetString("NamesColumnSSR", resourceCulture); } }

		internal static string TabDestinationOpenFolderText { get { return ResourceManager.GetString("TabDestinationOpenFolderText", resourceCulture); } }

		internal static string WizardTitle { get { return ResourceManager.GetString("WizardTitle", resourceCulture); } }

		internal static string btnBack { get { return ResourceManager.GetString("btnBack", resourceCulture); } }

		internal static string btnCancel { get { return ResourceManager.GetString("btnCancel", resourceCulture); } }

		internal static string btnClose { get { return ResourceManager.GetString("btnClose", resourceCulture); } }

		internal static string btnFinish { get { return ResourceManager.GetString("btnFinish", resourceCulture); } }

		internal static string btnNext { get { return ResourceManager.GetString("btnNext", resourceCulture); } }

		internal static string btnStop { get { return ResourceManager.GetString("btnStop", resourceCulture); } }

		internal static string captionStep { get { return ResourceManager.GetString("captionStep", resourceCulture); } }

		internal static string cbCopyFormats { get { return ResourceManager.GetString("cbCopyFormats", resourceCulture); } }

		internal static string cbDataRangeHasHeader { get { return ResourceManager.GetString("cbDataRangeHasHeader", resourceCulture); } }

		internal static string chedActionBegin { get { return ResourceManager.GetString("chedActionBegin", resourceCulture); } }

		internal static string chedActionCopyHeader { get { return ResourceManager.GetString("chedActionCopyHeader", resourceCulture); } }

		internal static string chedActionEnd { get { return ResourceManager.GetString("chedActionEnd", resourceCulture); } }

		internal static string headerToolTipStep1Caption { get { return ResourceManager.GetString("headerToolTipStep1Caption", resourceCulture); } }

		internal static string headerToolTipStep2Caption { get { return ResourceManager.GetString("headerToolTipStep2Caption", resourceCulture); } }

		internal static string headerToolTipStep3Caption { get { return ResourceManager.GetString("headerToolTipStep3Caption", resourceCulture); } }

		internal static string headerToolTipStep4Caption { get { return ResourceManager.GetString("headerToolTipStep4Caption", resourceCulture); } }

		internal static string headerToolTipStep5Caption { get { return ResourceManager.GetString("headerToolTipStep5Caption", resourceCulture); } }

		internal static string labelActionSaveName1 { get { return ResourceManager.GetString("labelActionSaveName1", resourceCulture); } }

		internal static string labelActionSaveName2 { get { return ResourceManager.GetString("labelActionSaveName2", resourceCulture); } }

		internal static string labelAddText { get { return ResourceManager.GetString("labelAddText", resourceCulture); } }

		internal static string labelControl1 { get { return ResourceManager.GetString("labelControl1", resourceCulture); } }

		internal static string labelControl34 { get { return ResourceManager.GetString("labelControl34", resourceCulture); } }

		internal static string labelHeaderAndFormatting { get { return ResourceManager.GetString("labelHeaderAndFormatting", resourceCulture); } }

		internal static string labelRows { get { return ResourceManager.GetString("labelRows", resourceCulture); } }

		internal static string labelSplit { get { return ResourceManager.GetString("labelSplit", resourceCulture); } }

		internal static string lbActionSaveTo1 { get { return ResourceManager.GetString("lbActionSaveTo1", resourceCulture); } }

		internal static string lbActionSaveTo2 { get { return ResourceManager.GetString("lbActionSaveTo2", resourceCulture); } }

		internal static string lbActionSplitTo { get { return ResourceManager.GetString("lbActionSplitTo", resourceCulture); } }

		internal static string lblFinishMessage { get { return ResourceManager.GetString("lblFinishMessage", resourceCulture); } }

		internal static string lblRowsCountLabel { get { return ResourceManager.GetString("lblRowsCountLabel", resourceCulture); } }

		internal static string lblSelectDataRange { get { return ResourceManager.GetString("lblSelectDataRange", resourceCulture); } }

		internal static string lblSingleRangeAction { get { return ResourceManager.GetString("lblSingleRangeAction", resourceCulture); } }

		internal static string msgTotalKeyColumnsInfoLineFormat { get { return ResourceManager.GetString("msgTotalKeyColumnsInfoLineFormat", resourceCulture); } }

		internal static string radioButtonByKeyColumns { get { return ResourceManager.GetString("radioButtonByKeyColumns", resourceCulture); } }

		internal static string radioButtonEveryRows { get { return ResourceManager.GetString("radioButtonEveryRows", resourceCulture); } }

		internal static string rgSplitTo1 { get { return ResourceManager.GetString("rgSplitTo1", resourceCulture); } }

		internal static string rgSplitTo2 { get { return ResourceManager.GetString("rgSplitTo2", resourceCulture); } }

		internal static string rgSplitTo3 { get { return ResourceManager.GetString("rgSplitTo3", resourceCulture); } }

		internal static string rgWorkSheetName1 { get { return ResourceManager.GetString("rgWorkSheetName1", resourceCulture); } }

		internal static string rgWorkSheetName2 { get { return ResourceManager.GetString("rgWorkSheetName2", resourceCulture); } }

		internal static string swwRibbonGroup { get { return ResourceManager.GetString("swwRibbonGroup", resourceCulture); } }

		internal static string swwRibbonWizardButton { get { return ResourceManager.GetString("swwRibbonWizardButton", resourceCulture); } }

		internal static string swwRibbonWizardButtonScreenTip { get { return ResourceManager.GetString("swwRibbonWizardButtonScreenTip", resourceCulture); } }

		internal static string swwRibbonWizardButtonSuperTip { get { return ResourceManager.GetString("swwRibbonWizardButtonSuperTip", resourceCulture); } }

		internal static string trimSpaces { get { return ResourceManager.GetString("trimSpaces", resourceCulture); } }
	}
}
