/*
 * Builds image sets on demand and caches them for the wizard step pictures, the scheme pictures
 * and the two arrows. Each getter creates its SpriteSet on first read, fills it from AddinImages
 * and keeps it in a private static field. Later reads return that same instance, so any change a
 * caller makes to it is seen by every later caller. Wizard pictures fill the Sprite100, Sprite150
 * and Sprite200 slots, while scheme and arrow pictures fill Sprite100, Sprite125 and Sprite175.
 * Slots a getter does not assign keep whatever SpriteSet gives them.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.xlAutoReplace {
    [ComVisible(false)]
    public static class DPISprites {
        /// <summary>
        /// Backing caches stay null until the matching property is first read; nothing here clears
        /// them afterwards.
        /// </summary>
        private static SpriteSet select_your_table;
        private static SpriteSet select_lookup_table;
        private static SpriteSet select_lookup_column;
        private static SpriteSet select_replacement_column;
        private static SpriteSet paste_as_value;
        private static SpriteSet sheme_default;
        private static SpriteSet sheme_select_key_column;
        private static SpriteSet sheme_select_lookup_column;
        private static SpriteSet sheme_select_lookup_table;
        private static SpriteSet sheme_select_return_column;
        private static SpriteSet sheme_select_your_table;
        private static SpriteSet left_arrow;
        private static SpriteSet right_arrow;

        /// <summary>
        /// Fills the 100, 150 and 200 slots from the x1, x1_5 and x2 resources of the "select your
        /// table" step.
        /// </summary>
        public static SpriteSet Select_your_table {
            get {
                // The cast to object makes this a plain reference check, so any == operator that
                // SpriteSet might define is not called.
                if ((object) select_your_table == null) {
                    select_your_table = new SpriteSet();
                    select_your_table.Sprite100 = AddinImages.vlookup_wizard_select_your_table_x1;
                    select_your_table.Sprite150 = AddinImages.vlookup_wizard_select_your_table_x1_5;
                    select_your_table.Sprite200 = AddinImages.vlookup_wizard_select_your_table_x2;
                }

                return select_your_table;
            }
        }

        /// <summary>
        /// Same pattern for the lookup table step, taking its x1, x1_5 and x2 resources.
        /// </summary>
        public static SpriteSet Select_lookup_table {
            get {
                if ((object) select_lookup_table == null) {
                    select_lookup_table = new SpriteSet();
                    select_lookup_table.Sprite100 = AddinImages.vlookup_wizard_select_lookup_table_x1;
                    select_lookup_table.Sprite150 = AddinImages.vlookup_wizard_select_lookup_table_x1_5;
                    select_lookup_table.Sprite200 = AddinImages.vlookup_wizard_select_lookup_table_x2;
                }

                return select_lookup_table;
            }
        }

        /// <summary>
        /// Same pattern for the lookup column step.
        /// </summary>
        public static SpriteSet Select_lookup_column {
            get {
                if ((object) select_lookup_column == null) {
                    select_lookup_column = new SpriteSet();
                    select_lookup_column.Sprite100 = AddinImages.vlookup_wizard_select_lookup_column_x1;
                    select_lookup_column.Sprite150 = AddinImages.vlookup_wizard_select_lookup_column_x1_5;
                    select_lookup_column.Sprite200 = AddinImages.vlookup_wizard_select_lookup_column_x2;
                }

                return select_lookup_column;
            }
        }

        /// <summary>
        /// Exposed as a "replacement" column but filled from resources named with "replace_column".
        /// </summary>
        public static SpriteSet Select_replacement_column {
            get {
                if ((object) select_replacement_column == null) {
                    select_replacement_column = new SpriteSet();
                    select_replacement_column.Sprite100 = AddinImages.vlookup_wizard_select_replace_column_x1;
                    select_replacement_column.Sprite150 = AddinImages.vlookup_wizard_select_replace_column_x1_5;
                    select_replacement_column.Sprite200 = AddinImages.vlookup_wizard_select_replace_column_x2;
                }

                return select_replacement_column;
            }
        }

        /// <summary>
        /// Same three slots for the paste as value picture.
        /// </summary>
        public static SpriteSet Paste_as_value {
            get {
                if ((object) paste_as_value == null) {
                    paste_as_value = new SpriteSet();
                    paste_as_value.Sprite100 = AddinImages.vlookup_wizard_paste_as_value_x1;
                    paste_as_value.Sprite150 = AddinImages.vlookup_wizard_paste_as_value_x1_5;
                    paste_as_value.Sprite200 = AddinImages.vlookup_wizard_paste_as_value_x2;
                }

                return paste_as_value;
            }
        }

        /// <summary>
        /// From here on the scheme sets use the 100, 125 and 175 slots, leaving Sprite150 and
        /// Sprite200 unassigned.
        /// </summary>
        public static SpriteSet Sheme_default {
            get {
                if ((object) sheme_default == null) {
                    sheme_default = new SpriteSet();
                    // The slots take the resources suffixed 100, 150 and 200 in that order, so
                    // Sprite125 holds the _150 image and Sprite175 holds the _200 image.
                    sheme_default.Sprite100 = AddinImages.sheme_default_100;
                    sheme_default.Sprite125 = AddinImages.sheme_default_150;
                    sheme_default.Sprite175 = AddinImages.sheme_default_200;
                }

                return sheme_default;
            }
        }

        /// <summary>
        /// Same slot mapping as Sheme_default, for the key column scheme picture.
        /// </summary>
        public static SpriteSet Sheme_select_key_column {
            get {
                if ((object) sheme_select_key_column == null) {
                    sheme_select_key_column = new SpriteSet();
                    sheme_select_key_column.Sprite100 = AddinImages.sheme_select_key_column_100;
                    sheme_select_key_column.Sprite125 = AddinImages.sheme_select_key_column_150;
                    sheme_select_key_column.Sprite175 = AddinImages.sheme_select_key_column_200;
                }

                return sheme_select_key_column;
            }
        }

        /// <summary>
        /// Same slot mapping, for the lookup column scheme picture.
        /// </summary>
        public static SpriteSet Sheme_select_lookup_column {
            get {
                if ((object) sheme_select_lookup_column == null) {
                    sheme_select_lookup_column = new SpriteSet();
                    sheme_select_lookup_column.Sprite100 = AddinImages.sheme_select_lookup_column_100;
                    sheme_select_lookup_column.Sprite125 = AddinImages.sheme_select_lookup_column_150;
                    sheme_select_lookup_column.Sprite175 = AddinImages.sheme_select_lookup_column_200;
                }

                return sheme_select_lookup_column;
            }
        }

        /// <summary>
        /// Same slot mapping, for the lookup table scheme picture.
        /// </summary>
        public static SpriteSet Sheme_select_lookup_table {
            get {
                if ((object) sheme_select_lookup_table == null) {
                    sheme_select_lookup_table = new SpriteSet();
                    sheme_select_lookup_table.Sprite100 = AddinImages.sheme_select_lookup_table_100;
                    sheme_select_lookup_table.Sprite125 = AddinImages.sheme_select_lookup_table_150;
                    sheme_select_lookup_table.Sprite175 = AddinImages.sheme_select_lookup_table_200;
                }

                return sheme_select_lookup_table;
            }
        }

        /// <summary>
        /// Same slot mapping, for the return column scheme picture.
        /// </summary>
        public static SpriteSet Sheme_select_return_column {
            get {
                if ((object) sheme_select_return_column == null) {
                    sheme_select_return_column = new SpriteSet();
                    sheme_select_return_column.Sprite100 = AddinImages.sheme_select_return_column_100;
                    sheme_select_return_column.Sprite125 = AddinImages.sheme_select_return_column_150;
                    sheme_select_return_column.Sprite175 = AddinImages.sheme_select_return_column_200;
                }

                return sheme_select_return_column;
            }
        }

        /// <summary>
        /// Same slot mapping, for the "your table" scheme picture.
        /// </summary>
        public static SpriteSet Sheme_select_your_table {
            get {
                if ((object) sheme_select_your_table == null) {
                    sheme_select_your_table = new SpriteSet();
                    sheme_select_your_table.Sprite100 = AddinImages.sheme_select_your_table_100;
                    sheme_select_your_table.Sprite125 = AddinImages.sheme_select_your_table_150;
                    sheme_select_your_table.Sprite175 = AddinImages.sheme_select_your_table_200;
                }

                return sheme_select_your_table;
            }
        }

        /// <summary>
        /// The arrows use the scheme slot layout, but their resources are suffixed 16, 24 and 32
        /// rather than by percentage.
        /// </summary>
        public static SpriteSet Left_arrow {
            get {
                if ((object) left_arrow == null) {
                    left_arrow = new SpriteSet();
                    // The 16, 24 and 32 resources go into Sprite100, Sprite125 and Sprite175 in
                    // that order.
                    left_arrow.Sprite100 = AddinImages.double_arrow_left_16;
                    left_arrow.Sprite125 = AddinImages.double_arrow_left_24;
                    left_arrow.Sprite175 = AddinImages.double_arrow_left_32;
                }

                return left_arrow;
            }
        }

        /// <summary>
        /// Mirrors Left_arrow with the right-pointing resources in the same three slots.
        /// </summary>
        public static SpriteSet Right_arrow {
            get {
                if ((object) right_arrow == null) {
                    right_arrow = new SpriteSet();
                    right_arrow.Sprite100 = AddinImages.double_arrow_right_16;
                    right_arrow.Sprite125 = AddinImages.double_arrow_right_24;
                    right_arrow.Sprite175 = AddinImages.double_arrow_right_32;
                }

                return right_arrow;
            }
        }
    }
}
