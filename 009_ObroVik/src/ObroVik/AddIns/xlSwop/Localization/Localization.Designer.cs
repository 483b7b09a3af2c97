using System.Globalization;
using System.Resources;

// The Swop folder's strings (Swap, Flip, Merge Same), read from the .resx beside this file.
namespace ObroVik.AddIns.xlSwop.Localization
{
	internal class ui
	{
		private static ResourceManager resourceMan;
		internal static CultureInfo Culture { get; set; }
		internal static ResourceManager ResourceManager { get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.Swop.Localization.ui", typeof(ui).Assembly)); } }
		internal static string CheckBoxBackup { get { return ResourceManager.GetString("CheckBoxBackup", Culture); } }
		internal static string FormName { get { return ResourceManager.GetString("FormName", Culture); } }
		internal static string FormNameSwap { get { return ResourceManager.GetString("FormNameSwap", Culture); } }
		internal static string HorizontalFormCaption { get { return ResourceManager.GetString("HorizontalFormCaption", Culture); } }
		internal static string HorizontalRibbonButtonCaption { get { return ResourceManager.GetString("HorizontalRibbonButtonCaption", Culture); } }
		internal static string RibbonButtonCaption { get { return ResourceManager.GetString("RibbonButtonCaption", Culture); } }
		internal static string VerticalFormCaption { get { return ResourceManager.GetString("VerticalFormCaption", Culture); } }
		internal static string VerticalRibbonButtonCaption { get { return ResourceManager.GetString("VerticalRibbonButtonCaption", Culture); } }
		internal static string chPreserveFormattingCaption { get { return ResourceManager.GetString("chPreserveFormattingCaption", Culture); } }
		internal static string dialogTemplate1TextOkButton { get { return ResourceManager.GetString("dialogTemplate1TextOkButton", Culture); } }
		internal static string dialogTemplate1TextOkButtonSwap { get { return ResourceManager.GetString("dialogTemplate1TextOkButtonSwap", Culture); } }
		internal static string flipHRibbonButtonSuperTip { get { return ResourceManager.GetString("flipHRibbonButtonSuperTip", Culture); } }
		internal static string flipSplitRibbonMenuCaption { get { return ResourceManager.GetString("flipSplitRibbonMenuCaption", Culture); } }
		internal static string flipSplitRibbonMenuScreenTip { get { return ResourceManager.GetString("flipSplitRibbonMenuScreenTip", Culture); } }
		internal static string flipSplitRibbonMenuSuperTip { get { return ResourceManager.GetString("flipSplitRibbonMenuSuperTip", Culture); } }
		internal static string flipVRibbonButtonSuperTip { get { return ResourceManager.GetString("flipVRibbonButtonSuperTip", Culture); } }
		internal static string groupControl1Text { get { return ResourceManager.GetString("groupControl1Text", Culture); } }
		internal static string labelControl1Text { get { return ResourceManager.GetString("labelControl1Text", Culture); } }
		internal static string labelControl1TextSwap { get { return ResourceManager.GetString("labelControl1TextSwap", Culture); } }
		internal static string labelControl2TextSwap { get { return ResourceManager.GetString("labelControl2TextSwap", Culture); } }
		internal static string rbMoveFormulaRefrencesCaption { get { return ResourceManager.GetString("rbMoveFormulaRefrencesCaption", Culture); } }
		internal static string rbOnlyValuesCaption { get { return ResourceManager.GetString("rbOnlyValuesCaption", Culture); } }
		internal static string rbSaveFormulaRefrencesCaption { get { return ResourceManager.GetString("rbSaveFormulaRefrencesCaption", Culture); } }
		internal static string swopRibbonButtonSuperTip { get { return ResourceManager.GetString("swopRibbonButtonSuperTip", Culture); } }
	}

	internal class messages
	{
		private static ResourceManager resourceMan;
		internal static CultureInfo Culture { get; set; }
		internal static ResourceManager ResourceManager { get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.Swop.Localization.messages", typeof(messages).Assembly)); } }
		internal static string msgPleaseSelectFirstRange { get { return ResourceManager.GetString("msgPleaseSelectFirstRange", Culture); } }
		internal static string msgPleaseSelectSecondRange { get { return ResourceManager.GetString("msgPleaseSelectSecondRange", Culture); } }
		internal static string msgPromptDialogSelectSourceFirstRange { get { return ResourceManager.GetString("msgPromptDialogSelectSourceFirstRange", Culture); } }
		internal static string msgPromptDialogSelectSourceSecondRange { get { return ResourceManager.GetString("msgPromptDialogSelectSourceSecondRange", Culture); } }
		internal static string msgWarningCompareRanges { get { return ResourceManager.GetString("msgWarningCompareRanges", Culture); } }
		internal static string msgWarningIntersect { get { return ResourceManager.GetString("msgWarningIntersect", Culture); } }
		internal static string msgUnableChangeConditionalFormatting { get { return ResourceManager.GetString("msgUnableChangeConditionalFormatting", Culture); } }
		internal static string msgUnmergedWarning { get { return ResourceManager.GetString("msgUnmergedWarning", Culture); } }
	}

	internal class stringsSwap
	{
		private static ResourceManager resourceMan;
		internal static CultureInfo Culture { get; set; }
		internal static ResourceManager ResourceManager { get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.Swop.Localization.stringsSwap", typeof(stringsSwap).Assembly)); } }
		internal static string ProductName { get { return ResourceManager.GetString("ProductName", Culture); } }
		internal static string ProductNameShort { get { return ResourceManager.GetString("ProductNameShort", Culture); } }
	}

	internal class stringsFlip
	{
		private static ResourceManager resourceMan;
		internal static CultureInfo Culture { get; set; }
		internal static ResourceManager ResourceManager { get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.Swop.Localization.stringsFlip", typeof(stringsFlip).Assembly)); } }
		internal static string ProductName { get { return ResourceManager.GetString("ProductName", Culture); } }
		internal static string ProductNameShort { get { return ResourceManager.GetString("ProductNameShort", Culture); } }
	}
}
