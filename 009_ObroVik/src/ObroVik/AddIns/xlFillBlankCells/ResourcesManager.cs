/*
 * Holds one static skin bitmap and maps each SkinParts value to a source rectangle inside it.
 * GetSkinPart returns strips 2 pixels wide and 26 high starting at row 1, placing the left, center
 * and right pieces of each state four pixels apart. Dispose frees the bitmap and clears the field,
 * so a later GetSkinBmp returns null.
 */
namespace ObroVik.AddIns.xlFillBlankCells
{
    using System.Drawing;
    using System.Runtime.CompilerServices;

    public static class ResourcesManager
    {
        /// <summary>
        /// A public static field, so it is shared across the process and can be assigned directly
        /// from outside this class.
        /// </summary>
        public static Bitmap SkinBmp;

        public static void Initialize()
        {
        }

        public static void Dispose()
        {
            if (SkinBmp != null)
            {
                SkinBmp.Dispose();
            }
            // Cleared even when it was already null, so calling Dispose twice is harmless.
            SkinBmp = null;
        }

        public static Bitmap GetSkinBmp()
        {
            return SkinBmp;
        }

        /// <summary>
        /// For example, FocusedNodeCenter yields x 18, y 1, width 2 and height 26.
        /// </summary>
        public static System.Drawing.Rectangle GetSkinPart(SkinParts Part)
        {
            switch (Part)
            {
                case SkinParts.NodeLeft:
                    return new System.Drawing.Rectangle(1, 1, 2, 26);

                case SkinParts.NodeCenter:
                    return new System.Drawing.Rectangle(5, 1, 2, 26);

                case SkinParts.NodeRight:
                    return new System.Drawing.Rectangle(9, 1, 2, 26);

                case SkinParts.FocusedNodeLeft:
                    return new System.Drawing.Rectangle(14, 1, 2, 26);

                case SkinParts.FocusedNodeCenter:
                    return new System.Drawing.Rectangle(18, 1, 2, 26);

                case SkinParts.FocusedNodeRight:
                    return new System.Drawing.Rectangle(22, 1, 2, 26);

                case SkinParts.CheckedNodeLeft:
                    return new System.Drawing.Rectangle(26, 1, 2, 26);

                case SkinParts.CheckedNodeCenter:
                    return new System.Drawing.Rectangle(30, 1, 2, 26);

                case SkinParts.CheckedNodeRight:
                    return new System.Drawing.Rectangle(34, 1, 2, 26);
            }
            // Any value not listed, including integers cast to SkinParts, falls through to a
            // zero-sized rectangle at the origin.
            return new System.Drawing.Rectangle(0, 0, 0, 0);
        }
    }
}
