/*
 * Supplies four dialog hint images, each as a SpriteSet holding one bitmap per display scale (100,
 * 150 and 200 percent). Each public getter builds its set on first read from the AddinImages
 * resources, keeps it in the matching private static field, and returns that same instance on
 * every later read, so all callers share one object per hint.
 */
using ObroVik.AddIns.Styles;
using System.Runtime.InteropServices;
using _TalraRen;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    [ComVisible(false)]
    static class AddinDPISprites
    {
        /// <summary>
        /// Backing caches for the four getters below; each stays null until its getter is first
        /// read.
        /// </summary>
        private static SpriteSet choose_key_columns;
        private static SpriteSet columns_to_transpose;
        private static SpriteSet columns_to_merge;
        private static SpriteSet merged_rows_delete_duplicates;

        public static SpriteSet choose_key_columns_hint
        {
            get
            {
                // The null check is the only thing deciding whether to build, so the set and its
                // three scale slots are filled on the first read and reused after that.
                if (choose_key_columns == null)
                {
                    choose_key_columns = new SpriteSet();
                    choose_key_columns.Sprite100 = AddinImages.tkc_choose_key_columns;
                    choose_key_columns.Sprite150 = AddinImages.tkc_choose_key_columns_1_5x;
                    choose_key_columns.Sprite200 = AddinImages.tkc_choose_key_columns_2x;
                }

                return choose_key_columns;
            }

        }

        public static SpriteSet columns_to_transpose_hint
        {
            get
            {
                if (columns_to_transpose == null)
                {
                    columns_to_transpose = new SpriteSet();
                    columns_to_transpose.Sprite100 = AddinImages.tkc_columns_to_transpose;
                    columns_to_transpose.Sprite150 = AddinImages.tkc_columns_to_transpose_1_5x;
                    columns_to_transpose.Sprite200 = AddinImages.tkc_columns_to_transpose_2x;
                }

                return columns_to_transpose;
            }

        }

        public static SpriteSet columns_to_merge_hint
        {
            get
            {
                if (columns_to_merge == null)
                {
                    columns_to_merge = new SpriteSet();
                    columns_to_merge.Sprite100 = AddinImages.tkc_columns_to_merge;
                    columns_to_merge.Sprite150 = AddinImages.tkc_columns_to_merge_1_5x;
                    columns_to_merge.Sprite200 = AddinImages.tkc_columns_to_merge_2x;
                }

                return columns_to_merge;
            }

        }

        /// <summary>
        /// Unlike the other three, this set takes resources named
        /// transpose_by_key_columns_del_dupl_values, with x1_5 and x2 suffixes for the larger
        /// scales.
        /// </summary>
        public static SpriteSet merged_rows_delete_duplicates_hint
        {
            get
            {
                if (merged_rows_delete_duplicates == null)
                {
                    merged_rows_delete_duplicates = new SpriteSet();
                    merged_rows_delete_duplicates.Sprite100 = AddinImages.transpose_by_key_columns_del_dupl_values;
                    merged_rows_delete_duplicates.Sprite150 = AddinImages.transpose_by_key_columns_del_dupl_values_x1_5;
                    merged_rows_delete_duplicates.Sprite200 = AddinImages.transpose_by_key_columns_del_dupl_values_x2;
                }

                return merged_rows_delete_duplicates;
            }

        }

    }
}
