/*
 * Supplies image sets for the add-in's dialogs at five display scales, from 100 to 200 percent in
 * 25 percent steps. Each property builds its SpriteSet from embedded images on first access,
 * stores it in a private static field and returns that same instance on every later call, so all
 * callers share one object per image. Nothing is created until a property is read, and no set is
 * rebuilt or released afterwards.
 */
using ObroVik.AddIns.Styles;
namespace CompareWorksheets
{
    /// <summary>
    /// Excludes this static helper from COM exposure.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]

    static class DPISprites
    {
        /// <summary>
        /// Backing fields stay null until their property is first read; the null check in each
        /// getter is what triggers construction.
        /// </summary>
        private static SpriteSet invoice;
        private static SpriteSet table;
        private static SpriteSet balance;

        private static SpriteSet help_match_options;

        private static SpriteSet beta_sticker;
        private static SpriteSet i_red;
        private static SpriteSet i_blue;

        private static SpriteSet open_workbook;
        private static SpriteSet mb_question;
        private static SpriteSet browseSprite;

        /// <summary>
        /// Invoice images are named by scale percent, so Sprite125 takes invoice_125 and so on up
        /// to Sprite200 with invoice_200.
        /// </summary>
        internal static SpriteSet Invoice
        {
            get
            {
                if (invoice == null)
                {
                    invoice = new SpriteSet();
                    invoice.Sprite100 = AddinImages.invoice_100;
                    invoice.Sprite125 = AddinImages.invoice_125;
                    invoice.Sprite150 = AddinImages.invoice_150;
                    invoice.Sprite175 = AddinImages.invoice_175;
                    invoice.Sprite200 = AddinImages.invoice_200;
                }
                return invoice;
            }
        }
        /// <summary>
        /// Same lazy pattern as Invoice: once table is set it is returned as is, so the set keeps
        /// the images read on first access.
        /// </summary>
        internal static SpriteSet Table
        {
            get
            {
                if (table == null)
                {
                    table = new SpriteSet();
                    table.Sprite100 = AddinImages.table_100;
                    table.Sprite125 = AddinImages.table_125;
                    table.Sprite150 = AddinImages.table_150;
                    table.Sprite175 = AddinImages.table_175;
                    table.Sprite200 = AddinImages.table_200;
                }
                return table;
            }
        }
        /// <summary>
        /// Balance follows the same percent-suffix naming and first-access construction.
        /// </summary>
        internal static SpriteSet Balance
        {
            get
            {
                if (balance == null)
                {
                    balance = new SpriteSet();
                    balance.Sprite100 = AddinImages.balance_100;
                    balance.Sprite125 = AddinImages.balance_125;
                    balance.Sprite150 = AddinImages.balance_150;
                    balance.Sprite175 = AddinImages.balance_175;
                    balance.Sprite200 = AddinImages.balance_200;
                }
                return balance;
            }
        }
        /// <summary>
        /// Only three scales are filled: the plain image for 100, the 1_5x image for 150 and the 2x
        /// image for 200; Sprite125 and Sprite175 keep whatever value a new SpriteSet starts with.
        /// </summary>
        internal static SpriteSet Help_match_options
        {
            get
            {
                if (help_match_options == null)
                {
                    help_match_options = new SpriteSet();
                    help_match_options.Sprite100 = AddinImages.help_match_options;
                    help_match_options.Sprite150 = AddinImages.help_match_options_1_5x;
                    help_match_options.Sprite200 = AddinImages.help_match_options_2x;
                }
                return help_match_options;
            }
        }
        /// <summary>
        /// Beta sticker images use percent suffixes, one per scale from 100 to 200.
        /// </summary>
        internal static SpriteSet Beta_sticker
        {
            get
            {
                if (beta_sticker == null)
                {
                    beta_sticker = new SpriteSet();
                    beta_sticker.Sprite100 = AddinImages.beta_sticker_100;
                    beta_sticker.Sprite125 = AddinImages.beta_sticker_125;
                    beta_sticker.Sprite150 = AddinImages.beta_sticker_150;
                    beta_sticker.Sprite175 = AddinImages.beta_sticker_175;
                    beta_sticker.Sprite200 = AddinImages.beta_sticker_200;
                }
                return beta_sticker;
            }
        }
        /// <summary>
        /// These suffixes grow with the scale from a base of 16: 16 × 1.25 = 20, × 1.5 = 24, × 1.75
        /// = 28, × 2 = 32.
        /// </summary>
        internal static SpriteSet I_red
        {
            get
            {
                if (i_red == null)
                {
                    i_red = new SpriteSet();
                    i_red.Sprite100 = AddinImages.i_red_16;
                    i_red.Sprite125 = AddinImages.i_red_20;
                    i_red.Sprite150 = AddinImages.i_red_24;
                    i_red.Sprite175 = AddinImages.i_red_28;
                    i_red.Sprite200 = AddinImages.i_red_32;
                }
                return i_red;
            }
        }
        /// <summary>
        /// Mirrors I_red with the same 16 to 32 suffix steps, one image per scale.
        /// </summary>
        internal static SpriteSet I_blue
        {
            get
            {
                if (i_blue == null)
                {
                    i_blue = new SpriteSet();
                    i_blue.Sprite100 = AddinImages.i_blue_16;
                    i_blue.Sprite125 = AddinImages.i_blue_20;
                    i_blue.Sprite150 = AddinImages.i_blue_24;
                    i_blue.Sprite175 = AddinImages.i_blue_28;
                    i_blue.Sprite200 = AddinImages.i_blue_32;
                }
                return i_blue;
            }
        }
        /// <summary>
        /// Uses the same 16-to-32 suffix steps as the information icons, so each scale gets a
        /// proportionally sized image.
        /// </summary>
        internal static SpriteSet Open_workbook
        {
            get
            {
                if (open_workbook == null)
                {
                    open_workbook = new SpriteSet();

                    open_workbook.Sprite100 = AddinImages.open_workbook_16;
                    open_workbook.Sprite125 = AddinImages.open_workbook_20;
                    open_workbook.Sprite150 = AddinImages.open_workbook_24;
                    open_workbook.Sprite175 = AddinImages.open_workbook_28;
                    open_workbook.Sprite200 = AddinImages.open_workbook_32;
                }
                return open_workbook;
            }
        }

        /// <summary>
        /// Here the base is 96: 96 × 1.25 = 120, × 1.5 = 144, × 1.75 = 168, × 2 = 192, one image
        /// per scale.
        /// </summary>
        internal static SpriteSet MB_question
        {
            get
            {
                if (mb_question == null)
                {
                    mb_question = new SpriteSet();
                    mb_question.Sprite100 = AddinImages.mb_question_96;
                    mb_question.Sprite125 = AddinImages.mb_question_120;
                    mb_question.Sprite150 = AddinImages.mb_question_144;
                    mb_question.Sprite175 = AddinImages.mb_question_168;
                    mb_question.Sprite200 = AddinImages.mb_question_192;
                }
                return mb_question;
            }
        }

        /// <summary>
        /// The backing field is named browseSprite rather than after the property, unlike the
        /// others, so that is the name to look for when editing this getter.
        /// </summary>
        internal static SpriteSet Browse
        {
            get
            {
                if (browseSprite == null)
                {
                    browseSprite = new SpriteSet();

                    browseSprite.Sprite100 = AddinImages.browse_16;
                    browseSprite.Sprite125 = AddinImages.browse_20;
                    browseSprite.Sprite150 = AddinImages.browse_24;
                    browseSprite.Sprite175 = AddinImages.browse_28;
                    browseSprite.Sprite200 = AddinImages.browse_32;
                }

                // Returns the cached set, built just above on the first call and reused
                // afterwards.
                return browseSprite;
            }
        }
    }
}
