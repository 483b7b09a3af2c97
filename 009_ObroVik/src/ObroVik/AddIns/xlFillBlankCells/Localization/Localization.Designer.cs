using System.Resources;

namespace ObroVik.AddIns.xlFillBlankCells.Localization
{
	/// <summary>Fill Blank Cells' names and texts (strings.resx).</summary>
	internal class strings
	{
		static ResourceManager resourceMan;
		internal static ResourceManager ResourceManager { get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.ToolBox.Fill_Blank_Cells.Localization.strings", typeof(strings).Assembly)); } }
		internal static string ProductName { get { return ResourceManager.GetString("ProductName"); } }
		internal static string ProductNameShort { get { return ResourceManager.GetString("ProductNameShort"); } }
	}

	/// <summary>The ribbon's and the dialog's texts (ui.resx).</summary>
	internal class ui
	{
		static ResourceManager resourceMan;
		internal static ResourceManager ResourceManager { get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.ToolBox.Fill_Blank_Cells.Localization.ui", typeof(ui).Assembly)); } }
		internal static string RibbonGroupReplicate { get { return ResourceManager.GetString("RibbonGroupReplicate"); } }
		internal static string RibbonButtonReplicate { get { return ResourceManager.GetString("RibbonButtonReplicate"); } }
		internal static string RibbonButtonReplicateScreenTip { get { return ResourceManager.GetString("RibbonButtonReplicateScreenTip"); } }
		internal static string RibbonButtonReplicateSuperTip { get { return ResourceManager.GetString("RibbonButtonReplicateSuperTip"); } }
		internal static string FillDown { get { return ResourceManager.GetString("FillDown"); } }
		internal static string FillRight { get { return ResourceManager.GetString("FillRight"); } }
		internal static string OK { get { return ResourceManager.GetString("OK"); } }
		internal static string Cancel { get { return ResourceManager.GetString("Cancel"); } }
		internal static string NoBlankCells { get { return ResourceManager.GetString("NoBlankCells"); } }
	}
}
