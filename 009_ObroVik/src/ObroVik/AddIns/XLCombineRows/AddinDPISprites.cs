/*
 * Lazily builds and caches one SpriteSet per image: three combine-rows step images and one
 * duplicate-value deletion image. Each set holds three scaled variants of the same picture from
 * AddinImages. The first read of a property creates and fills its set. Every later read returns
 * that same cached object.
 */
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.XLCombineRows
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class AddinDPISprites
    {
        /// <summary>
        /// Backing fields for the properties below. Each stays null until its getter first runs,
        /// and the null check is what triggers the build.
        /// </summary>
        private static SpriteSet
          combine_rows_step_1 = null,
          combine_rows_step_2 = null,
          combine_rows_step_3 = null,
          combine_rows_del_dupl_values = null
        ;

        public static SpriteSet Combine_rows_step_1
        {
            get
            {
                // The set is filled only on first access, so the AddinImages resources for a given
                // sprite are read once per process.
                if (combine_rows_step_1 == null)
                {
                    combine_rows_step_1 = new SpriteSet();
                    // Sprite100 takes the base image, Sprite150 the x1_5 variant and Sprite200 the
                    // x2 variant; the other three properties follow the same mapping.
                    combine_rows_step_1.Sprite100 = AddinImages.combine_rows_step_1;
                    combine_rows_step_1.Sprite150 = AddinImages.combine_rows_step_1x1_5;
                    combine_rows_step_1.Sprite200 = AddinImages.combine_rows_step_1_x2;
                }
                return combine_rows_step_1;
            }
        }
        public static SpriteSet Combine_rows_step_2
        {
            get
            {
                if (combine_rows_step_2 == null)
                {
                    combine_rows_step_2 = new SpriteSet();
                    combine_rows_step_2.Sprite100 = AddinImages.combine_rows_step_2;
                    combine_rows_step_2.Sprite150 = AddinImages.combine_rows_step_2x1_5;
                    combine_rows_step_2.Sprite200 = AddinImages.combine_rows_step_2_x2;
                }
                return combine_rows_step_2;
            }
        }
        public static SpriteSet Combine_rows_step_3
        {
            get
            {
                if (combine_rows_step_3 == null)
                {
                    combine_rows_step_3 = new SpriteSet();
                    combine_rows_step_3.Sprite100 = AddinImages.combine_rows_step_3;
                    combine_rows_step_3.Sprite150 = AddinImages.combine_rows_step_3x1_5;
                    combine_rows_step_3.Sprite200 = AddinImages.combine_rows_step_3_x2;
                }
                return combine_rows_step_3;
            }
        }
        public static SpriteSet Combine_rows_del_dupl_values
        {
            get
            {
                // Same pattern as the step sprites, but for the duplicate-value deletion image.
                if (combine_rows_del_dupl_values == null)
                {
                    combine_rows_del_dupl_values = new SpriteSet();
                    combine_rows_del_dupl_values.Sprite100 = AddinImages.combine_rows_del_dupl_values;
                    combine_rows_del_dupl_values.Sprite150 = AddinImages.combine_rows_del_dupl_values_x1_5;
                    combine_rows_del_dupl_values.Sprite200 = AddinImages.combine_rows_del_dupl_values_x2;
                }
                return combine_rows_del_dupl_values;
            }
        }
    }
}
