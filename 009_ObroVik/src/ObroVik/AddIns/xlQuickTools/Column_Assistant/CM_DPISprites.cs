/*
 * Supplies the column tools' button images as SpriteSet objects, one for each of seven actions:
 * auto-fit, delete, insert, move up, move down, move to top and move to bottom. Each public static
 * property builds its set the first time it is read, stores it in a matching private static field
 * and returns that same object on later reads. A set is filled from AddinImages into its four
 * slots: Sprite100, Sprite125, Sprite150 and Sprite200. The properties share no state with each
 * other, so they can be read in any order.
 */
namespace ObroVik.AddIns.xlQuickTools.Column_Assistant
{
    /// <summary>
    /// Hides this static class from COM clients if the assembly's types are exposed to COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class CM_DPISprites
    {
        /// <summary>
        /// These are the caches behind the properties below. Each stays null until its property is
        /// first read, and null is the only sign that the set still has to be built.
        /// </summary>
        private static ObroVik.AddIns.Styles.SpriteSet cm_AutoFit;
        private static ObroVik.AddIns.Styles.SpriteSet cm_DeleteColumn;
        private static ObroVik.AddIns.Styles.SpriteSet cm_InsertColumn;
        private static ObroVik.AddIns.Styles.SpriteSet cm_MoveDown;
        private static ObroVik.AddIns.Styles.SpriteSet cm_MoveUp;
        private static ObroVik.AddIns.Styles.SpriteSet cm_MoveBottom;
        private static ObroVik.AddIns.Styles.SpriteSet cm_MoveTop;

        public static ObroVik.AddIns.Styles.SpriteSet CM_AutoFit
        {
            get
            {
                // The null check makes building lazy, so AddinImages is only read for this set on
                // the first call.
                if (cm_AutoFit == null)
                {
                    cm_AutoFit = new ObroVik.AddIns.Styles.SpriteSet();
                    // The 100 slot takes the image whose name ends in 16, 125 takes 20, 150 takes
                    // 24 and 200 takes 32. That is 16 scaled by 1.0, 1.25, 1.5 and 2.0, and every
                    // property below follows the same pairing.
                    cm_AutoFit.Sprite100 = AddinImages.Column_manager_auto_fit_16;
                    cm_AutoFit.Sprite125 = AddinImages.Column_manager_auto_fit_20;
                    cm_AutoFit.Sprite150 = AddinImages.Column_manager_auto_fit_24;
                    cm_AutoFit.Sprite200 = AddinImages.Column_manager_auto_fit_32;
                }
                // Every caller gets this one shared object, so changing a Sprite slot on it
                // changes what all later readers see.
                return cm_AutoFit;
            }
        }

        /// <summary>
        /// This uses the same build-once pattern as CM_AutoFit, filled with the delete-column
        /// images.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet CM_DeleteColumn
        {
            get
            {
                if (cm_DeleteColumn == null)
                {
                    cm_DeleteColumn = new ObroVik.AddIns.Styles.SpriteSet();
                    cm_DeleteColumn.Sprite100 = AddinImages.Column_manager_delete_column_16;
                    cm_DeleteColumn.Sprite125 = AddinImages.Column_manager_delete_column_20;
                    cm_DeleteColumn.Sprite150 = AddinImages.Column_manager_delete_column_24;
                    cm_DeleteColumn.Sprite200 = AddinImages.Column_manager_delete_column_32;
                }
                return cm_DeleteColumn;
            }
        }

        /// <summary>
        /// This uses the same build-once pattern, filled with the insert-column images.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet CM_InsertColumn
        {
            get
            {
                if (cm_InsertColumn == null)
                {
                    cm_InsertColumn = new ObroVik.AddIns.Styles.SpriteSet();
                    cm_InsertColumn.Sprite100 = AddinImages.Column_manager_insert_column_16;
                    cm_InsertColumn.Sprite125 = AddinImages.Column_manager_insert_column_20;
                    cm_InsertColumn.Sprite150 = AddinImages.Column_manager_insert_column_24;
                    cm_InsertColumn.Sprite200 = AddinImages.Column_manager_insert_column_32;
                }
                return cm_InsertColumn;
            }
        }

        /// <summary>
        /// This pairs with CM_MoveUp below, and each caches its own set in its own field.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet CM_MoveDown
        {
            get
            {
                if (cm_MoveDown == null)
                {
                    cm_MoveDown = new ObroVik.AddIns.Styles.SpriteSet();
                    cm_MoveDown.Sprite100 = AddinImages.Column_manager_move_down_16;
                    cm_MoveDown.Sprite125 = AddinImages.Column_manager_move_down_20;
                    cm_MoveDown.Sprite150 = AddinImages.Column_manager_move_down_24;
                    cm_MoveDown.Sprite200 = AddinImages.Column_manager_move_down_32;
                }
                return cm_MoveDown;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet CM_MoveUp
        {
            get
            {
                if (cm_MoveUp == null)
                {
                    cm_MoveUp = new ObroVik.AddIns.Styles.SpriteSet();
                    cm_MoveUp.Sprite100 = AddinImages.Column_manager_move_up_16;
                    cm_MoveUp.Sprite125 = AddinImages.Column_manager_move_up_20;
                    cm_MoveUp.Sprite150 = AddinImages.Column_manager_move_up_24;
                    cm_MoveUp.Sprite200 = AddinImages.Column_manager_move_up_32;
                }
                return cm_MoveUp;
            }
        }

        /// <summary>
        /// CM_MoveBottom and CM_MoveTop draw on the move_to_bottom and move_to_top images, which
        /// are separate from the one-step move_down and move_up images.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet CM_MoveBottom
        {
            get
            {
                if (cm_MoveBottom == null)
                {
                    cm_MoveBottom = new ObroVik.AddIns.Styles.SpriteSet();
                    cm_MoveBottom.Sprite100 = AddinImages.Column_manager_move_to_bottom_16;
                    cm_MoveBottom.Sprite125 = AddinImages.Column_manager_move_to_bottom_20;
                    cm_MoveBottom.Sprite150 = AddinImages.Column_manager_move_to_bottom_24;
                    cm_MoveBottom.Sprite200 = AddinImages.Column_manager_move_to_bottom_32;
                }
                return cm_MoveBottom;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet CM_MoveTop
        {
            get
            {
                if (cm_MoveTop == null)
                {
                    cm_MoveTop = new ObroVik.AddIns.Styles.SpriteSet();
                    cm_MoveTop.Sprite100 = AddinImages.Column_manager_move_to_top_16;
                    cm_MoveTop.Sprite125 = AddinImages.Column_manager_move_to_top_20;
                    cm_MoveTop.Sprite150 = AddinImages.Column_manager_move_to_top_24;
                    cm_MoveTop.Sprite200 = AddinImages.Column_manager_move_to_top_32;
                }
                // Nothing in this class resets cm_MoveTop, so once built the set is kept for as
                // long as the static class lives.
                return cm_MoveTop;
            }
        }
    }
}
