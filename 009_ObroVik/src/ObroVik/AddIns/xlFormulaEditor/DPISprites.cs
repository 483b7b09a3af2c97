/*
 * Supplies the editor's icons as SpriteSet objects, one for each scaling step from Sprite100 to
 * Sprite350. Each property builds its set from Images resources on first read, caches it in a
 * static field and returns that same instance afterwards. For the fe_ icons, the resource suffixed
 * 16 goes to Sprite100, and each 25% step adds 4 to the suffix, up to 56 at Sprite350. BetaSticker
 * is the exception: its suffixes match the percentage, and it fills only 100 through 200.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.xlFormulaEditor
{
    /// <summary>
    /// Keeps this class out of what the assembly exposes to COM.
    /// </summary>
    [ComVisible(false)]
    public static class DPISprites
    {
        private static SpriteSet target = null;
        /// <summary>
        /// Worked mapping: Sprite175 is three 25% steps above 100, so it gets 16 + 3 × 4 = 28,
        /// which is fe_target_28.
        /// </summary>
        public static SpriteSet Target
        {
            get
            {
                if (target == null)
                {
                    target = new SpriteSet();
                    target.Sprite100 = Images.fe_target_16;
                    target.Sprite125 = Images.fe_target_20;
                    target.Sprite150 = Images.fe_target_24;
                    target.Sprite175 = Images.fe_target_28;
                    target.Sprite200 = Images.fe_target_32;
                    target.Sprite250 = Images.fe_target_40;
                    target.Sprite300 = Images.fe_target_48;
                    target.Sprite350 = Images.fe_target_56;
                }
                return target;
            }
        }

        private static SpriteSet undo = null;
        /// <summary>
        /// Filled on first read with the same suffix steps as Target, from fe_undo_16 to
        /// fe_undo_56.
        /// </summary>
        public static SpriteSet Undo
        {
            get
            {
                if (undo == null)
                {
                    undo = new SpriteSet();
                    undo.Sprite100 = Images.fe_undo_16;
                    undo.Sprite125 = Images.fe_undo_20;
                    undo.Sprite150 = Images.fe_undo_24;
                    undo.Sprite175 = Images.fe_undo_28;
                    undo.Sprite200 = Images.fe_undo_32;
                    undo.Sprite250 = Images.fe_undo_40;
                    undo.Sprite300 = Images.fe_undo_48;
                    undo.Sprite350 = Images.fe_undo_56;
                }
                return undo;
            }
        }

        private static SpriteSet get_formula = null;
        /// <summary>
        /// Same lazy pattern and suffix steps, using the fe_get_formula resources.
        /// </summary>
        public static SpriteSet GetFormula
        {
            get
            {
                if (get_formula == null)
                {
                    get_formula = new SpriteSet();
                    get_formula.Sprite100 = Images.fe_get_formula_16;
                    get_formula.Sprite125 = Images.fe_get_formula_20;
                    get_formula.Sprite150 = Images.fe_get_formula_24;
                    get_formula.Sprite175 = Images.fe_get_formula_28;
                    get_formula.Sprite200 = Images.fe_get_formula_32;
                    get_formula.Sprite250 = Images.fe_get_formula_40;
                    get_formula.Sprite300 = Images.fe_get_formula_48;
                    get_formula.Sprite350 = Images.fe_get_formula_56;
                }
                return get_formula;
            }
        }

        private static SpriteSet beta_sticker = null;
        /// <summary>
        /// Only five steps are set, so Sprite250, Sprite300 and Sprite350 keep whatever a new
        /// SpriteSet holds. The resource suffix equals the step, for example beta_sticker_150 for
        /// Sprite150.
        /// </summary>
        public static SpriteSet BetaSticker
        {
            get
            {
                if (beta_sticker == null)
                {
                    beta_sticker = new SpriteSet();
                    beta_sticker.Sprite100 = Images.beta_sticker_100;
                    beta_sticker.Sprite125 = Images.beta_sticker_125;
                    beta_sticker.Sprite150 = Images.beta_sticker_150;
                    beta_sticker.Sprite175 = Images.beta_sticker_175;
                    beta_sticker.Sprite200 = Images.beta_sticker_200;
                }
                return beta_sticker;
            }
        }

        private static SpriteSet format = null;
        /// <summary>
        /// Same lazy pattern as Target, using the fe_format resources from 16 to 56.
        /// </summary>
        public static SpriteSet Format
        {
            get
            {
                if (format == null)
                {
                    format = new SpriteSet();
                    format.Sprite100 = Images.fe_format_16;
                    format.Sprite125 = Images.fe_format_20;
                    format.Sprite150 = Images.fe_format_24;
                    format.Sprite175 = Images.fe_format_28;
                    format.Sprite200 = Images.fe_format_32;
                    format.Sprite250 = Images.fe_format_40;
                    format.Sprite300 = Images.fe_format_48;
                    format.Sprite350 = Images.fe_format_56;
                }
                return format;
            }
        }

        private static SpriteSet copy = null;
        /// <summary>
        /// Built from the fe_copy_to_clipboard resources on first read; later reads return the
        /// cached set.
        /// </summary>
        public static SpriteSet Copy
        {
            get
            {
                if (copy == null)
                {
                    copy = new SpriteSet();
                    copy.Sprite100 = Images.fe_copy_to_clipboard_16;
                    copy.Sprite125 = Images.fe_copy_to_clipboard_20;
                    copy.Sprite150 = Images.fe_copy_to_clipboard_24;
                    copy.Sprite175 = Images.fe_copy_to_clipboard_28;
                    copy.Sprite200 = Images.fe_copy_to_clipboard_32;
                    copy.Sprite250 = Images.fe_copy_to_clipboard_40;
                    copy.Sprite300 = Images.fe_copy_to_clipboard_48;
                    copy.Sprite350 = Images.fe_copy_to_clipboard_56;
                }
                return copy;
            }
        }

        private static SpriteSet options = null;
        /// <summary>
        /// Same eight-step mapping, using the fe_options resources.
        /// </summary>
        public static SpriteSet Options
        {
            get
            {
                if (options == null)
                {
                    options = new SpriteSet();
                    options.Sprite100 = Images.fe_options_16;
                    options.Sprite125 = Images.fe_options_20;
                    options.Sprite150 = Images.fe_options_24;
                    options.Sprite175 = Images.fe_options_28;
                    options.Sprite200 = Images.fe_options_32;
                    options.Sprite250 = Images.fe_options_40;
                    options.Sprite300 = Images.fe_options_48;
                    options.Sprite350 = Images.fe_options_56;
                }
                return options;
            }
        }
    }
}
