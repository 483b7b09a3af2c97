/*
 * Holds constant strings for the product's web pages and the file name of its compiled help, in
 * one static class for use elsewhere.
 */
using ObroVik.MSO;

namespace ObroVik.AddIns.xlSwop.MergeSame
{
  public static class FlipInfoPro
  {
    #region ClassCommon_,*,CmdLine,Config

    public const string IxneNexHomePage = "http://www.vendor.example/";
    public const string ProductHomePage = "http://www.vendor.example/merge-cells-same-value/index.php";
    public const string ProductHowToPage = "http://www.vendor.example/merge-cells-same-value/howto.php";
    public const string ProductHelpFile = "help_cl.chm";

    #endregion
  }
}
