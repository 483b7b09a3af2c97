/*
 * Holds one shared skin bitmap and the rectangles of its parts. Initialize must run before
 * GetSkinBmp returns anything but null. It loads an embedded PNG, picking the metro variant when
 * the application version is Excel2013 and the plain one otherwise. GetSkinPart maps each skin
 * part to a 2 by 26 pixel slice at y = 1: normal node left, center and right at x 1, 5 and 9, and
 * the focused ones at 14, 18 and 22. Dispose frees the bitmap and resets it to null.
 */
namespace ObroVik.AddIns.xlQuickTools
{
    public static class ColumnAssistantResourcesManager
    {
        public static System.Drawing.Bitmap SkinBmp = null;



        public static void Initialize()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream stream = null;
            if (AddIns.Common.XL.adxExcelUtils.Application.appVersion == AddIns.Common.XL.ExcelVersion.Excel2013)
                stream = assembly.GetManifestResourceStream("_TalraRen.Quick_Tools.Column_Assistant.skin_metro.png");
            else
                stream = assembly.GetManifestResourceStream("_TalraRen.Quick_Tools.Column_Assistant.skin.png");
            SkinBmp = new System.Drawing.Bitmap(stream);
            if (stream != null)
                stream.Dispose();
            stream = null;
            assembly = null;
        }

        public static void Dispose()
        {
            if (SkinBmp != null)
                SkinBmp.Dispose();
            SkinBmp = null;
        }

        public static System.Drawing.Bitmap GetSkinBmp()
        {
            return SkinBmp;
        }

        public static System.Drawing.Rectangle GetSkinPart(ColumnAssistantSkinParts Part)
        {
            switch (Part)
            {
                case ColumnAssistantSkinParts.NodeLeft:
                    return new System.Drawing.Rectangle(1, 1, 2, 26);
                case ColumnAssistantSkinParts.NodeCenter:
                    return new System.Drawing.Rectangle(5, 1, 2, 26);
                case ColumnAssistantSkinParts.NodeRight:
                    return new System.Drawing.Rectangle(9, 1, 2, 26);
                case ColumnAssistantSkinParts.FocusedNodeLeft:
                    return new System.Drawing.Rectangle(14, 1, 2, 26);
                case ColumnAssistantSkinParts.FocusedNodeCenter:
                    return new System.Drawing.Rectangle(18, 1, 2, 26);
                case ColumnAssistantSkinParts.FocusedNodeRight:
                    return new System.Drawing.Rectangle(22, 1, 2, 26);
                // Any part not listed gets an empty rectangle, so drawing it copies nothing.
                default:
                    return new System.Drawing.Rectangle(0, 0, 0, 0);
            }
        }
    }
}
