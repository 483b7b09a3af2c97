using System.Drawing;
using System.Resources;

namespace ObroVik.AddIns.xlSwop
{
	/// <summary>The Swap and Flip icons (blank placeholders in AddinImages.resx).</summary>
	internal class AddinImages
	{
		private static ResourceManager resourceMan;
		internal static ResourceManager ResourceManager { get { return resourceMan ?? (resourceMan = new ResourceManager("_TalraRen.xlSwop.AddinImages", typeof(AddinImages).Assembly)); } }
		internal static Icon swap_all_16_64 { get { return (Icon)ResourceManager.GetObject("swap_all_16_64"); } }
		internal static Icon flip_all_16_64 { get { return (Icon)ResourceManager.GetObject("flip_all_16_64"); } }
		internal static Icon flip_horizontal_all_16_64 { get { return (Icon)ResourceManager.GetObject("flip_horizontal_all_16_64"); } }
		internal static Icon flip_vertical_all_16_64 { get { return (Icon)ResourceManager.GetObject("flip_vertical_all_16_64"); } }
	}
}
