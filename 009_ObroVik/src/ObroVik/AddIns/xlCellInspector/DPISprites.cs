using System.Collections.Generic;
using System.Drawing;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.xlCellInspector
{
    /// <summary>
    /// The pane's button pictures, one set a DPI scale (16 pixels at 100 percent up to 56 at 350), built once on first use.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class DPISprites
    {
        static readonly Dictionary<string, SpriteSet> sets = new Dictionary<string, SpriteSet>();

        static SpriteSet Get(string name)
        {
            if (!sets.TryGetValue(name, out SpriteSet set))
            {
                // The resource key is the name, an underscore and the pixel size, e.g. "undo_16".
                // A missing key leaves that slot null.
                Bitmap size(int pixels) => (Bitmap)AddinImages.ResourceManager.GetObject(name + "_" + pixels, AddinImages.Culture);
                // The size is 16 pixels times the scale: 125 percent gives 20, 350 percent gives
                // 56.
                sets[name] = set = new SpriteSet { Sprite100 = size(16), Sprite125 = size(20), Sprite150 = size(24), Sprite175 = size(28), Sprite200 = size(32), Sprite250 = size(40), Sprite300 = size(48), Sprite350 = size(56) };
            }
            return set;
        }

        public static SpriteSet Undo => Get("undo");
        public static SpriteSet Undo_all => Get("undo_double_check");
        public static SpriteSet Back => Get("back");
        /// <summary>
        /// Keys need not match the property names: Forward reads "redo" and Sum_of_formulas has a
        /// double underscore.
        /// </summary>
        public static SpriteSet Forward => Get("redo");
        public static SpriteSet Insert_in_line => Get("insert_in_line");
        public static SpriteSet Insert_in_column => Get("insert_in_column");
        public static SpriteSet Sum_of_formulas => Get("sum_of__formulas");
        public static SpriteSet Sum_of_values => Get("sum_of_values");
        public static SpriteSet Agregate_to_cell => Get("insert_sum_in_cell");
        public static SpriteSet Agregate_to_column => Get("insert_sum_in_column");
        public static SpriteSet Agregate_to_row => Get("insert_sum_in_line");
        public static SpriteSet Paste => Get("paste");
        public static SpriteSet Paste_values => Get("paste_values");
        public static SpriteSet Paste_formulas => Get("paste_formulas");
        public static SpriteSet Paste_link => Get("paste_link");
        public static SpriteSet Paste_no_borders => Get("paste_no_borders");
    }
}
