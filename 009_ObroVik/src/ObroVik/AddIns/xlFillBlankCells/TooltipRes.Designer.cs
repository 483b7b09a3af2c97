using System.Drawing;
using System.Resources;

namespace ObroVik.AddIns.xlFillBlankCells
{
	/// <summary>The pictures of the dialog's two ways to fill, at 100%, 150% and 200% (TooltipRes.resx).</summary>
	internal class TooltipRes
	{
		static ResourceManager resourceMan;
		internal static ResourceManager ResourceManager { get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.ToolBox.Fill_Blank_Cells.TooltipRes", typeof(TooltipRes).Assembly)); } }
		static Bitmap Get(string name) { return (Bitmap)ResourceManager.GetObject(name); }
		internal static Bitmap fill_blank_cells_1 { get { return Get("fill_blank_cells_1"); } }
		internal static Bitmap fill_blank_cells_1_x1_5 { get { return Get("fill_blank_cells_1_x1_5"); } }
		internal static Bitmap fill_blank_cells_1_x2 { get { return Get("fill_blank_cells_1_x2"); } }
		internal static Bitmap fill_blank_cells_2 { get { return Get("fill_blank_cells_2"); } }
		internal static Bitmap fill_blank_cells_2_x1_5 { get { return Get("fill_blank_cells_2_x1_5"); } }
		internal static Bitmap fill_blank_cells_2_x2 { get { return Get("fill_blank_cells_2_x2"); } }
	}
}
