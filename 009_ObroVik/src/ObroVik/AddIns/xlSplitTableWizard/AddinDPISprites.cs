/*
 * Builds one SpriteSet from three image resources, one for each display scale, the first time
 * Split_table is read.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Styles;
using TooltipRes = _TalraRen.ToolBox.Split_Table.TooltipRes;

namespace ObroVik.AddIns.xlSplitTableWizard {
	[ComVisible(false)]
	static class AddinDPISprites {
		static SpriteSet split_table;
		public static SpriteSet Split_table {
			get {
				// Later reads return the cached instance, so every caller shares one set.
				if (split_table is null) {
					split_table = new SpriteSet {
						Sprite100 = TooltipRes.split_table,
						Sprite125 = TooltipRes.Split_Table_x1_5,
						Sprite175 = TooltipRes.Split_Table_x2
					};
				}
				return split_table;
			}
		}
	}
}
