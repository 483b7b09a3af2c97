/*
 * Lazily builds and caches one SpriteSet per icon for the split-cells dialogs, taking images from
 * AddinImages. Each set fills the Sprite100, Sprite150 and Sprite200 slots from three separately
 * sized images of the same icon. Callers read a property and get the cached set, so later reads
 * reuse the same instance.
 */
using ObroVik.AddIns.Styles;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// ComVisible(false) hides this class from COM.
    /// </summary>
    [ComVisible(false)]
    internal static class AddinDPISprites
    {
        /// <summary>
        /// Backing fields stay null until the matching property is first read.
        /// </summary>
        private static SpriteSet choose_how_to_split_cells;
        private static SpriteSet split_by_mask;
        private static SpriteSet split_by_strings;


        public static SpriteSet Choose_how_to_split_cells
        {
            get
            {
                // The first read creates the set and fills all three slots. Later reads skip this
                // block and return the same instance.
                if (choose_how_to_split_cells == null)
                {
                    choose_how_to_split_cells = new SpriteSet();

                    choose_how_to_split_cells.Sprite100 = AddinImages.choose_how_to_split_cells;
                    choose_how_to_split_cells.Sprite150 = AddinImages.choose_how_to_split_cells_x1_5;
                    choose_how_to_split_cells.Sprite200 = AddinImages.choose_how_to_split_cells_x2;
                }
                return choose_how_to_split_cells;
            }
        }

        public static SpriteSet Split_by_mask
        {
            get
            {
                if (split_by_mask == null)
                {
                    split_by_mask = new SpriteSet();

                    split_by_mask.Sprite100 = AddinImages.split_by_mask;
                    split_by_mask.Sprite150 = AddinImages.split_by_mask_x1_5;
                    split_by_mask.Sprite200 = AddinImages.split_by_mask_x2;
                }
                return split_by_mask;
            }
        }

        public static SpriteSet Split_by_strings
        {
            get
            {
                if (split_by_strings == null)
                {
                    split_by_strings = new SpriteSet();

                    split_by_strings.Sprite100 = AddinImages.split_by_strings;
                    split_by_strings.Sprite150 = AddinImages.split_by_strings_x1_5;
                    split_by_strings.Sprite200 = AddinImages.split_by_strings_x2;
                }
                return split_by_strings;
            }
        }

    }
}
