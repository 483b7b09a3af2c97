/*
 * Holds fixed web page addresses for the product as string values.
 */
namespace ObroVik.AddIns.xlSwop.Swop
{
    public static class SwopInfoPro
    {
        public const string ProductHomePage = "http://www.vendor.example/excel-swap-cells/index.php";
        public static string IxneNexHomePage = "http://www.vendor.example/";
    }
}
