/*
 * Supplies one SpriteSet per toolbar icon, filling eight scale slots, Sprite100 through Sprite350,
 * with bitmaps whose pixel size grows with the slot. Each property builds its set on first read,
 * stores it in a private static field and returns that same instance on later reads. No property
 * depends on another, so they can be read in any order.
 */
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.xlCommentsManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class DPISprites
    {
        /// <summary>
        /// Cached set for Copy_comment. It stays null until the property is first read.
        /// </summary>
        private static SpriteSet copy_comment;
        public static SpriteSet Copy_comment
        {
            get
            {
                // Filled only once. Later reads return the cached object, so any change a caller
                // makes to it is seen by every other caller.
                if (copy_comment == null)
                {
                    copy_comment = new SpriteSet();
                    // Image size follows the slot: 16 pixels at 100, 16 × 1.25 = 20 at 125, up to
                    // 16 × 3.5 = 56 at 350.
                    copy_comment.Sprite100 = AddinImages.cm_insert_comment_16;
                    copy_comment.Sprite125 = AddinImages.cm_insert_comment_20;
                    copy_comment.Sprite150 = AddinImages.cm_insert_comment_24;
                    copy_comment.Sprite175 = AddinImages.cm_insert_comment_28;
                    copy_comment.Sprite200 = AddinImages.cm_insert_comment_32;
                    copy_comment.Sprite250 = AddinImages.cm_insert_comment_40;
                    copy_comment.Sprite300 = AddinImages.cm_insert_comment_48;
                    copy_comment.Sprite350 = AddinImages.cm_insert_comment_56;
                }
                return copy_comment;
            }
        }

        /// <summary>
        /// Backing field for Picture, built lazily like the other sets.
        /// </summary>
        private static SpriteSet picture;
        public static SpriteSet Picture
        {
            get
            {
                if (picture == null)
                {
                    // Uses the same ladder of sizes as Copy_comment, for example 16 × 1.75 = 28
                    // pixels in the Sprite175 slot.
                    picture = new SpriteSet();
                    picture.Sprite100 = AddinImages.cm_imgs_16;
                    picture.Sprite125 = AddinImages.cm_imgs_20;
                    picture.Sprite150 = AddinImages.cm_imgs_24;
                    picture.Sprite175 = AddinImages.cm_imgs_28;
                    picture.Sprite200 = AddinImages.cm_imgs_32;
                    picture.Sprite250 = AddinImages.cm_imgs_40;
                    picture.Sprite300 = AddinImages.cm_imgs_48;
                    picture.Sprite350 = AddinImages.cm_imgs_56;
                }
                return picture;
            }
        }

        /// <summary>
        /// Backing field for Add_info, null until the first read.
        /// </summary>
        private static SpriteSet add_info;
        public static SpriteSet Add_info
        {
            get
            {
                if (add_info == null)
                {
                    // The Sprite250 slot takes the 40-pixel image, that is 16 × 2.5.
                    add_info = new SpriteSet();
                    add_info.Sprite100 = AddinImages.cm_insert_info_16;
                    add_info.Sprite125 = AddinImages.cm_insert_info_20;
                    add_info.Sprite150 = AddinImages.cm_insert_info_24;
                    add_info.Sprite175 = AddinImages.cm_insert_info_28;
                    add_info.Sprite200 = AddinImages.cm_insert_info_32;
                    add_info.Sprite250 = AddinImages.cm_insert_info_40;
                    add_info.Sprite300 = AddinImages.cm_insert_info_48;
                    add_info.Sprite350 = AddinImages.cm_insert_info_56;
                }
                return add_info;
            }
        }

        /// <summary>
        /// Backing field for Add_content, created on first read and kept for the life of the
        /// process.
        /// </summary>
        private static SpriteSet add_content;
        public static SpriteSet Add_content
        {
            get
            {
                if (add_content == null)
                {
                    // The eight slots hold the add images from 16 to 56 pixels, in the same order
                    // as the other sets.
                    add_content = new SpriteSet();
                    add_content.Sprite100 = AddinImages.cm_add_16;
                    add_content.Sprite125 = AddinImages.cm_add_20;
                    add_content.Sprite150 = AddinImages.cm_add_24;
                    add_content.Sprite175 = AddinImages.cm_add_28;
                    add_content.Sprite200 = AddinImages.cm_add_32;
                    add_content.Sprite250 = AddinImages.cm_add_40;
                    add_content.Sprite300 = AddinImages.cm_add_48;
                    add_content.Sprite350 = AddinImages.cm_add_56;
                }
                return add_content;
            }
        }

        /// <summary>
        /// Backing field for Replace_content, filled once.
        /// </summary>
        private static SpriteSet replace_content;
        public static SpriteSet Replace_content
        {
            get
            {
                if (replace_content == null)
                {
                    // The Sprite300 slot gets the 48-pixel image, that is 16 × 3.
                    replace_content = new SpriteSet();
                    replace_content.Sprite100 = AddinImages.cm_replace_16;
                    replace_content.Sprite125 = AddinImages.cm_replace_20;
                    replace_content.Sprite150 = AddinImages.cm_replace_24;
                    replace_content.Sprite175 = AddinImages.cm_replace_28;
                    replace_content.Sprite200 = AddinImages.cm_replace_32;
                    replace_content.Sprite250 = AddinImages.cm_replace_40;
                    replace_content.Sprite300 = AddinImages.cm_replace_48;
                    replace_content.Sprite350 = AddinImages.cm_replace_56;
                }
                return replace_content;
            }
        }

        /// <summary>
        /// Backing field for Delete_comment. Like the others, it is never reset once built.
        /// </summary>
        private static SpriteSet delete_comment;
        public static SpriteSet Delete_comment
        {
            get
            {
                if (delete_comment == null)
                {
                    // The Sprite200 slot holds the 32-pixel image, twice the 16-pixel base.
                    delete_comment = new SpriteSet();
                    delete_comment.Sprite100 = AddinImages.cm_delete_comment_16;
                    delete_comment.Sprite125 = AddinImages.cm_delete_comment_20;
                    delete_comment.Sprite150 = AddinImages.cm_delete_comment_24;
                    delete_comment.Sprite175 = AddinImages.cm_delete_comment_28;
                    delete_comment.Sprite200 = AddinImages.cm_delete_comment_32;
                    delete_comment.Sprite250 = AddinImages.cm_delete_comment_40;
                    delete_comment.Sprite300 = AddinImages.cm_delete_comment_48;
                    delete_comment.Sprite350 = AddinImages.cm_delete_comment_56;
                }
                return delete_comment;
            }
        }

        /// <summary>
        /// Backing field for Refresh, built on the first read of the property.
        /// </summary>
        private static SpriteSet refresh;
        public static SpriteSet Refresh
        {
            get
            {
                if (refresh == null)
                {
                    // The same eight-slot pattern, from the 16-pixel image at Sprite100 to the
                    // 56-pixel image at Sprite350.
                    refresh = new SpriteSet();
                    refresh.Sprite100 = AddinImages.cm_refresh_16;
                    refresh.Sprite125 = AddinImages.cm_refresh_20;
                    refresh.Sprite150 = AddinImages.cm_refresh_24;
                    refresh.Sprite175 = AddinImages.cm_refresh_28;
                    refresh.Sprite200 = AddinImages.cm_refresh_32;
                    refresh.Sprite250 = AddinImages.cm_refresh_40;
                    refresh.Sprite300 = AddinImages.cm_refresh_48;
                    refresh.Sprite350 = AddinImages.cm_refresh_56;
                }
                return refresh;
            }
        }
    }
}
