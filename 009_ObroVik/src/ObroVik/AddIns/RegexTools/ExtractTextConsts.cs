/*
 * Unlike the const limits in Consts, both are writable static fields set to 10, so any code can
 * change them at run time.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.RegexTools
{
    [ComVisible(false)]
    public static class ExtractTextConsts
    {
        public static int MaxPreviewRowsCount = 10;
        public static int MaxListItemsHistory = 10;
    }
}
