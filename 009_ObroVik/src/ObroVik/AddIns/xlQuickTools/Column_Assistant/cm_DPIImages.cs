/*
 * Picks, for each column-manager command, the image size that suits the current DPIUtils.DPI
 * value. Every property runs the same descending chain of thresholds, 192, 144 and 120, returning
 * the 32, 24 or 20 variant of its image, and falls back to the 16 variant below 120. The value is
 * read on each get, so a changed DPI gives a different image on the next access.
 */
using System.Drawing;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlQuickTools.Column_Assistant
{
    public static class cm_DPIImages
    {
        public static Image cm_AutoFit
        {
            get
            {

                // Thresholds are tested from highest to lowest so the first match is the largest
                // size allowed; in the other order a DPI of 200 would stop at the 120 test and get
                // the 20 image.
                if (DPIUtils.DPI >= 192f)
                    return AddinImages.Column_manager_auto_fit_32;
                if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.Column_manager_auto_fit_24;
                }
                if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.Column_manager_auto_fit_20;
                }
                // Any DPI below 120, such as 96, reaches this default 16 image.
                return AddinImages.Column_manager_auto_fit_16;
            }
        }

        public static Image cm_DeleteColumn
        {
            get
            {

                // A DPI of 150 fails the 192 test and passes the 144 test, giving the 24 delete
                // image.
                if (DPIUtils.DPI >= 192f)
                    return AddinImages.Column_manager_delete_column_32;
                if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.Column_manager_delete_column_24;
                }
                if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.Column_manager_delete_column_20;
                }
                return AddinImages.Column_manager_delete_column_16;
            }
        }

        public static Image cm_InsertColumn
        {
            get
            {

                // A DPI of exactly 144 matches the inclusive test here and returns the 24 insert
                // image, not the 20 one.
                if (DPIUtils.DPI >= 192f)
                    return AddinImages.Column_manager_insert_column_32;
                if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.Column_manager_insert_column_24;
                }
                if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.Column_manager_insert_column_20;
                }
                return AddinImages.Column_manager_insert_column_16;
            }
        }

        public static Image cm_MoveDown
        {
            get
            {

                // A DPI of 120 fails both higher tests and returns the 20 move-down image.
                if (DPIUtils.DPI >= 192f)
                    return AddinImages.Column_manager_move_down_32;
                if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.Column_manager_move_down_24;
                }
                if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.Column_manager_move_down_20;
                }
                return AddinImages.Column_manager_move_down_16;
            }
        }

        public static Image cm_MoveUp
        {
            get
            {

                // Each threshold is inclusive, so a DPI of 192 already yields the 32 move-up
                // image.
                if (DPIUtils.DPI >= 192f)
                    return AddinImages.Column_manager_move_up_32;
                if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.Column_manager_move_up_24;
                }
                if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.Column_manager_move_up_20;
                }
                return AddinImages.Column_manager_move_up_16;
            }
        }

        public static Image cm_MoveBottom
        {
            get
            {

                // To add a new size, insert its threshold at its descending position here and in
                // every sibling property.
                if (DPIUtils.DPI >= 192f)
                    return AddinImages.Column_manager_move_to_bottom_32;
                if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.Column_manager_move_to_bottom_24;
                }
                if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.Column_manager_move_to_bottom_20;
                }
                return AddinImages.Column_manager_move_to_bottom_16;
            }
        }

        public static Image cm_MoveTop
        {
            get
            {

                // Only the image names differ from the other properties; below 120 this falls back
                // to the 16 move-to-top image.
                if (DPIUtils.DPI >= 192f)
                    return AddinImages.Column_manager_move_to_top_32;
                if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.Column_manager_move_to_top_24;
                }
                if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.Column_manager_move_to_top_20;
                }
                return AddinImages.Column_manager_move_to_top_16;
            }
        }

    }
}
