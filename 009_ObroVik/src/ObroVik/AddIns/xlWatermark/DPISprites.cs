/*
 * Supplies six icon sets for the watermark add-in, each holding the same picture at eight display
 * scales. Every property follows one pattern: on the first read it creates a SpriteSet, fills its
 * slots from the AddinImages resources, stores it in its static field and returns it. Later reads
 * return that stored instance. Each slot named by a percentage gets the resource whose suffix is
 * 16 times that factor, so Sprite100 takes the _16 image and Sprite350 the _56 image. Callers such
 * as PictureExpPanel assign these sets to a control's ImageSprite.
 */
using System.Drawing;

namespace ObroVik.AddIns.xlWatermark
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class DPISprites
    {
        /// <summary>
        /// Backing caches for the properties below; each stays null until its property is first
        /// read, then holds the built set from then on.
        /// </summary>
        static ObroVik.AddIns.Styles.SpriteSet delete;
        static ObroVik.AddIns.Styles.SpriteSet image;
        static ObroVik.AddIns.Styles.SpriteSet imageGray;
        static ObroVik.AddIns.Styles.SpriteSet text;
        static ObroVik.AddIns.Styles.SpriteSet textGray;
        static ObroVik.AddIns.Styles.SpriteSet newWatermark;

        public static ObroVik.AddIns.Styles.SpriteSet Delete
        {
            get
            {
                // The set is built only on first access; every later read skips this block and
                // returns the cached set.
                if (delete == null)
                {
                    delete = new ObroVik.AddIns.Styles.SpriteSet();
                    delete.Sprite100 = AddinImages.delete_16;
                    delete.Sprite125 = AddinImages.delete_20;
                    // Sprite150 takes the _24 image because 16 × 1.5 = 24.
                    delete.Sprite150 = AddinImages.delete_24;
                    delete.Sprite175 = AddinImages.delete_28;
                    delete.Sprite200 = AddinImages.delete_32;
                    delete.Sprite250 = AddinImages.delete_40;
                    delete.Sprite300 = AddinImages.delete_48;
                    delete.Sprite350 = AddinImages.delete_56;
                }
                return delete;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet Image
        {
            get {
                if (image == null)
                {
                    image = new ObroVik.AddIns.Styles.SpriteSet();
                    // Same eight-slot fill as Delete, using the img resources.
                    image.Sprite100 = AddinImages.img_16;
                    image.Sprite125 = AddinImages.img_20;
                    image.Sprite150 = AddinImages.img_24;
                    image.Sprite175 = AddinImages.img_28;
                    image.Sprite200 = AddinImages.img_32;
                    image.Sprite250 = AddinImages.img_40;
                    image.Sprite300 = AddinImages.img_48;
                    image.Sprite350 = AddinImages.img_56;
                }
                return image;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet ImageGray
        {
            get
            {
                if (imageGray == null)
                {
                    imageGray = new ObroVik.AddIns.Styles.SpriteSet();
                    // Gray variant filled from the img_shape resources; PictureExpPanel uses this
                    // set as its header icon.
                    imageGray.Sprite100 = AddinImages.img_shape_16;
                    imageGray.Sprite125 = AddinImages.img_shape_20;
                    imageGray.Sprite150 = AddinImages.img_shape_24;
                    imageGray.Sprite175 = AddinImages.img_shape_28;
                    imageGray.Sprite200 = AddinImages.img_shape_32;
                    imageGray.Sprite250 = AddinImages.img_shape_40;
                    imageGray.Sprite300 = AddinImages.img_shape_48;
                    imageGray.Sprite350 = AddinImages.img_shape_56;
                }
                return imageGray;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet Text
        {
            get
            {
                if (text == null)
                {
                    text = new ObroVik.AddIns.Styles.SpriteSet();
                    // Filled from the text resources, with the same scale-to-size mapping as the
                    // other sets.
                    text.Sprite100 = AddinImages.text_16;
                    text.Sprite125 = AddinImages.text_20;
                    text.Sprite150 = AddinImages.text_24;
                    text.Sprite175 = AddinImages.text_28;
                    text.Sprite200 = AddinImages.text_32;
                    text.Sprite250 = AddinImages.text_40;
                    text.Sprite300 = AddinImages.text_48;
                    text.Sprite350 = AddinImages.text_56;
                }
                return text;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet TextGray
        {
            get
            {
                if (textGray == null)
                {
                    textGray = new ObroVik.AddIns.Styles.SpriteSet();
                    // Gray variant of Text, filled from the text_bw resources.
                    textGray.Sprite100 = AddinImages.text_bw_16;
                    textGray.Sprite125 = AddinImages.text_bw_20;
                    textGray.Sprite150 = AddinImages.text_bw_24;
                    textGray.Sprite175 = AddinImages.text_bw_28;
                    textGray.Sprite200 = AddinImages.text_bw_32;
                    textGray.Sprite250 = AddinImages.text_bw_40;
                    textGray.Sprite300 = AddinImages.text_bw_48;
                    textGray.Sprite350 = AddinImages.text_bw_56;
                }
                return textGray;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet NewWatermark
        {
            get
            {
                if (newWatermark == null)
                {
                    newWatermark = new ObroVik.AddIns.Styles.SpriteSet();
                    // Last set, filled from the wmk_new_watermark resources; Sprite350 ends at the
                    // _56 image because 16 × 3.5 = 56.
                    newWatermark.Sprite100 = AddinImages.wmk_new_watermark_16;
                    newWatermark.Sprite125 = AddinImages.wmk_new_watermark_20;
                    newWatermark.Sprite150 = AddinImages.wmk_new_watermark_24;
                    newWatermark.Sprite175 = AddinImages.wmk_new_watermark_28;
                    newWatermark.Sprite200 = AddinImages.wmk_new_watermark_32;
                    newWatermark.Sprite250 = AddinImages.wmk_new_watermark_40;
                    newWatermark.Sprite300 = AddinImages.wmk_new_watermark_48;
                    newWatermark.Sprite350 = AddinImages.wmk_new_watermark_56;
                }
                return newWatermark;
            }
        }
    }
}
