/*
 * Builds and caches one SpriteSet for each duplicate-remover and table-comparison image, each
 * holding the same picture at three scales. Every public getter checks its own private static
 * field. On the first read it creates a SpriteSet and fills Sprite100, Sprite150 and Sprite200
 * from the matching AddinImages resource and its _x1_5 and _x2 variants. Later reads return that
 * same cached instance. The getters share no state with each other, so they can be read in any
 * order.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.XLDupRemover
{
    /// <summary>
    /// ComVisible(false) keeps the class out of the COM type information exposed by the assembly,
    /// while managed code can still use it.
    /// </summary>
    [ComVisible(false)]
    static class AddinDPISprites
    {
        /// <summary>
        /// Cache behind Compare_two_tables_status_col. It stays null until the first read and
        /// nothing resets it afterwards. To add another image, copy a field-and-getter pair like
        /// this one and point its three slots at the new resource and its _x1_5 and _x2 variants.
        /// </summary>
        private static SpriteSet compare_two_tables_status_col;
        public static SpriteSet Compare_two_tables_status_col
        {
            get
            {
                if (compare_two_tables_status_col == null)
                {
                    compare_two_tables_status_col = new SpriteSet();
                    // Sprite100 takes the unscaled resource, Sprite150 the _x1_5 one and Sprite200
                    // the _x2 one, and every getter below keeps this mapping.
                    compare_two_tables_status_col.Sprite100 = AddinImages.compare_two_tables_status_col;
                    compare_two_tables_status_col.Sprite150 = AddinImages.compare_two_tables_status_col_x1_5;
                    compare_two_tables_status_col.Sprite200 = AddinImages.compare_two_tables_status_col_x2;
                }
                // The cached reference is returned itself, so every caller shares one SpriteSet
                // instance and a change to one of its slots is seen by all of them.
                return compare_two_tables_status_col;
            }
        }

        /// <summary>
        /// Cache behind Compare_two_tables_step_1, built on first read from the
        /// compare_two_tables_step_1 images.
        /// </summary>
        private static SpriteSet compare_two_tables_step_1;
        public static SpriteSet Compare_two_tables_step_1
        {
            get
            {
                if (compare_two_tables_step_1 == null)
                {
                    compare_two_tables_step_1 = new SpriteSet();
                    compare_two_tables_step_1.Sprite100 = AddinImages.compare_two_tables_step_1;
                    compare_two_tables_step_1.Sprite150 = AddinImages.compare_two_tables_step_1_x1_5;
                    compare_two_tables_step_1.Sprite200 = AddinImages.compare_two_tables_step_1_x2;
                }
                return compare_two_tables_step_1;
            }
        }

        /// <summary>
        /// Cache behind Compare_two_tables_step_2, following the same build-once rule with the
        /// step_2 images at all three scales.
        /// </summary>
        private static SpriteSet compare_two_tables_step_2;
        public static SpriteSet Compare_two_tables_step_2
        {
            get
            {
                if (compare_two_tables_step_2 == null)
                {
                    compare_two_tables_step_2 = new SpriteSet();
                    compare_two_tables_step_2.Sprite100 = AddinImages.compare_two_tables_step_2;
                    compare_two_tables_step_2.Sprite150 = AddinImages.compare_two_tables_step_2_x1_5;
                    compare_two_tables_step_2.Sprite200 = AddinImages.compare_two_tables_step_2_x2;
                }
                return compare_two_tables_step_2;
            }
        }

        /// <summary>
        /// Cache behind Compare_two_tables_step_4, filled from the compare_two_tables_step_4
        /// resource family.
        /// </summary>
        private static SpriteSet compare_two_tables_step_4;
        public static SpriteSet Compare_two_tables_step_4
        {
            get
            {
                if (compare_two_tables_step_4 == null)
                {
                    compare_two_tables_step_4 = new SpriteSet();
                    compare_two_tables_step_4.Sprite100 = AddinImages.compare_two_tables_step_4;
                    compare_two_tables_step_4.Sprite150 = AddinImages.compare_two_tables_step_4_x1_5;
                    compare_two_tables_step_4.Sprite200 = AddinImages.compare_two_tables_step_4_x2;
                }
                return compare_two_tables_step_4;
            }
        }

        /// <summary>
        /// Cache behind Duplicate_remover_dupl, the first of the duplicate_remover group, which
        /// follows the same null-check pattern as the compare_two_tables getters.
        /// </summary>
        private static SpriteSet duplicate_remover_dupl;
        public static SpriteSet Duplicate_remover_dupl
        {
            get
            {
                if (duplicate_remover_dupl == null)
                {
                    duplicate_remover_dupl = new SpriteSet();
                    duplicate_remover_dupl.Sprite100 = AddinImages.duplicate_remover_dupl;
                    duplicate_remover_dupl.Sprite150 = AddinImages.duplicate_remover_dupl_x1_5;
                    duplicate_remover_dupl.Sprite200 = AddinImages.duplicate_remover_dupl_x2;
                }
                return duplicate_remover_dupl;
            }
        }

        /// <summary>
        /// Cache behind Duplicate_remover_dupl_1st_occur, loaded from the
        /// duplicate_remover_dupl_1st_occur images.
        /// </summary>
        private static SpriteSet duplicate_remover_dupl_1st_occur;
        public static SpriteSet Duplicate_remover_dupl_1st_occur
        {
            get
            {
                if (duplicate_remover_dupl_1st_occur == null)
                {
                    duplicate_remover_dupl_1st_occur = new SpriteSet();
                    duplicate_remover_dupl_1st_occur.Sprite100 = AddinImages.duplicate_remover_dupl_1st_occur;
                    duplicate_remover_dupl_1st_occur.Sprite150 = AddinImages.duplicate_remover_dupl_1st_occur_x1_5;
                    duplicate_remover_dupl_1st_occur.Sprite200 = AddinImages.duplicate_remover_dupl_1st_occur_x2;
                }
                return duplicate_remover_dupl_1st_occur;
            }
        }

        /// <summary>
        /// Cache behind Duplicate_remover_status_col. It is separate from the compare_two_tables
        /// status-column set, so the two can point at different pictures.
        /// </summary>
        private static SpriteSet duplicate_remover_status_col;
        public static SpriteSet Duplicate_remover_status_col
        {
            get
            {
                if (duplicate_remover_status_col == null)
                {
                    duplicate_remover_status_col = new SpriteSet();
                    duplicate_remover_status_col.Sprite100 = AddinImages.duplicate_remover_status_col;
                    duplicate_remover_status_col.Sprite150 = AddinImages.duplicate_remover_status_col_x1_5;
                    duplicate_remover_status_col.Sprite200 = AddinImages.duplicate_remover_status_col_x2;
                }
                return duplicate_remover_status_col;
            }
        }

        /// <summary>
        /// Cache behind Duplicate_remover_step_1, loaded from the duplicate_remover_step_1 images.
        /// </summary>
        private static SpriteSet duplicate_remover_step_1;
        public static SpriteSet Duplicate_remover_step_1
        {
            get
            {
                if (duplicate_remover_step_1 == null)
                {
                    duplicate_remover_step_1 = new SpriteSet();
                    duplicate_remover_step_1.Sprite100 = AddinImages.duplicate_remover_step_1;
                    duplicate_remover_step_1.Sprite150 = AddinImages.duplicate_remover_step_1_x1_5;
                    duplicate_remover_step_1.Sprite200 = AddinImages.duplicate_remover_step_1_x2;
                }
                return duplicate_remover_step_1;
            }
        }

        /// <summary>
        /// Cache behind Duplicate_remover_step_3, loaded from the duplicate_remover_step_3 images.
        /// </summary>
        private static SpriteSet duplicate_remover_step_3;
        public static SpriteSet Duplicate_remover_step_3
        {
            get
            {
                if (duplicate_remover_step_3 == null)
                {
                    duplicate_remover_step_3 = new SpriteSet();
                    duplicate_remover_step_3.Sprite100 = AddinImages.duplicate_remover_step_3;
                    duplicate_remover_step_3.Sprite150 = AddinImages.duplicate_remover_step_3_x1_5;
                    duplicate_remover_step_3.Sprite200 = AddinImages.duplicate_remover_step_3_x2;
                }
                return duplicate_remover_step_3;
            }
        }

        /// <summary>
        /// Cache behind Duplicate_remover_uniques, loaded from the duplicate_remover_uniques
        /// images.
        /// </summary>
        private static SpriteSet duplicate_remover_uniques;
        public static SpriteSet Duplicate_remover_uniques
        {
            get
            {
                if (duplicate_remover_uniques == null)
                {
                    duplicate_remover_uniques = new SpriteSet();
                    duplicate_remover_uniques.Sprite100 = AddinImages.duplicate_remover_uniques;
                    duplicate_remover_uniques.Sprite150 = AddinImages.duplicate_remover_uniques_x1_5;
                    duplicate_remover_uniques.Sprite200 = AddinImages.duplicate_remover_uniques_x2;
                }
                return duplicate_remover_uniques;
            }
        }

        /// <summary>
        /// Cache behind Duplicate_remover_uniques_1st_occur, loaded from the
        /// duplicate_remover_uniques_1st_occur images.
        /// </summary>
        private static SpriteSet duplicate_remover_uniques_1st_occur;
        public static SpriteSet Duplicate_remover_uniques_1st_occur
        {
            get
            {
                if (duplicate_remover_uniques_1st_occur == null)
                {
                    duplicate_remover_uniques_1st_occur = new SpriteSet();
                    duplicate_remover_uniques_1st_occur.Sprite100 = AddinImages.duplicate_remover_uniques_1st_occur;
                    duplicate_remover_uniques_1st_occur.Sprite150 = AddinImages.duplicate_remover_uniques_1st_occur_x1_5;
                    duplicate_remover_uniques_1st_occur.Sprite200 = AddinImages.duplicate_remover_uniques_1st_occur_x2;
                }
                return duplicate_remover_uniques_1st_occur;
            }
        }

        private static SpriteSet duplicate_remover_1st_occur;
        public static SpriteSet Duplicate_remover_1st_occur
        {
            get
            {
                if (duplicate_remover_1st_occur == null)
                {
                    duplicate_remover_1st_occur = new SpriteSet();
                    // Unlike its neighbours, this set draws from the
                    // duplicate_remover_1st_occurrences resources rather than ones spelled like
                    // the property. Renaming either side means keeping the property name and these
                    // resource names matched by hand.
                    duplicate_remover_1st_occur.Sprite100 = AddinImages.duplicate_remover_1st_occurrences;
                    duplicate_remover_1st_occur.Sprite150 = AddinImages.duplicate_remover_1st_occurrences_x1_5;
                    duplicate_remover_1st_occur.Sprite200 = AddinImages.duplicate_remover_1st_occurrences_x2;
                }
                return duplicate_remover_1st_occur;
            }
        }
    }
}
