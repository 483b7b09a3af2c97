using System.Collections.Generic;
using System.Drawing;

namespace ObroVik.AddIns.xlAutoReplace
{
    /// <summary>Fonts scaled to a screen's DPI, made once for each font, size and DPI.</summary>
    internal static class CachedFonts
    {
        private static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        /// <summary>The font at dpiFactor times its size (the size it has at 96 DPI).</summary>
        public static Font GetFontWithScale(Font font, float dpiFactor, int dpi)
        {
            string key = string.Join("|", font.FontFamily.Name, font.Size, font.Style, dpi);
            Font scaled;
            if (!fonts.TryGetValue(key, out scaled))
                fonts[key] = scaled = new Font(font.FontFamily, font.Size * (dpiFactor > 0 ? dpiFactor : 1f), font.Style, font.Unit);
            return scaled;
        }
    }
}
