/*
 * Holds two mutable static integers, both 10, for preview-row and history-item limits.
 */
namespace ObroVik.AddIns.xlDataManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ExtractTextConsts
    {
        public static int MaxPreviewRowsCount = 10;
        public static int MaxListItemsHistory = 10;
    }
}
