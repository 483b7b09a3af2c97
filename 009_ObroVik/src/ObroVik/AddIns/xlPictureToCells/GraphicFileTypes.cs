using System.Linq;

namespace ObroVik.AddIns.xlPictureToCells
{
    /// <summary>The picture files Excel inserts, as an open-file dialog's filter.</summary>
    internal static class GraphicFileTypes
    {
        static readonly string[][] types =
        {
            new[] { "BMP", "*.bmp;*.dib;*.rle" }, new[] { "JPEG", "*.jpg;*.jpeg;*.jpe;*.jfif" }, new[] { "GIF", "*.gif" },
            new[] { "PNG", "*.png" }, new[] { "TIFF", "*.tif;*.tiff" }, new[] { "EMF", "*.emf" }, new[] { "WMF", "*.wmf" }, new[] { "Icon", "*.ico" },
        };

        /// <summary>
        /// "All files" first when withAllFiles, then all pictures together; with detail above 0 also one entry a type. Every entry ends with '|'.
        /// </summary>
        public static string ToString(bool withAllFiles, int detail)
        {
            string all = string.Join(";", types.Select(t => t[1]));
            string result = (withAllFiles ? "All files (*.*)|*.*|" : "") + "All pictures (" + all + ")|" + all + "|";
            if (detail > 0)
                result += string.Concat(types.Select(t => t[0] + " (" + t[1] + ")|" + t[1] + "|"));
            return result;
        }
    }
}
