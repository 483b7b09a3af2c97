/*
 * Builds and caches two SpriteSet objects for the Fill Blank Cells images. Each property fills the
 * Sprite100, Sprite125 and Sprite175 slots from TooltipRes resources the first time it is read.
 * The static fields then keep the set, so every later read returns the same instance.
 */
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.xlFillBlankCells {
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class AddinDPISprites {

        #region Fill Blank Cells
        private static SpriteSet fill_blank_cells_1, fill_blank_cells_2;
        public static SpriteSet Fill_blank_cells_1 {
            get {
                // A null field means the set is not built yet; the _x1_5 resource goes into the
                // 125 slot and the _x2 resource into the 175 slot.
                if (fill_blank_cells_1 == null) {
                    fill_blank_cells_1 = new SpriteSet();
                    fill_blank_cells_1.Sprite100 = TooltipRes.fill_blank_cells_1;
                    fill_blank_cells_1.Sprite125 = TooltipRes.fill_blank_cells_1_x1_5;
                    fill_blank_cells_1.Sprite175 = TooltipRes.fill_blank_cells_1_x2;
                }
                return fill_blank_cells_1;
            }
        }
        public static SpriteSet Fill_blank_cells_2 {
            get {
                if (fill_blank_cells_2 == null) {
                    fill_blank_cells_2 = new SpriteSet();
                    fill_blank_cells_2.Sprite100 = TooltipRes.fill_blank_cells_2;
                    fill_blank_cells_2.Sprite125 = TooltipRes.fill_blank_cells_2_x1_5;
                    fill_blank_cells_2.Sprite175 = TooltipRes.fill_blank_cells_2_x2;
                }
                return fill_blank_cells_2;
            }
        }
        #endregion
    }
}
