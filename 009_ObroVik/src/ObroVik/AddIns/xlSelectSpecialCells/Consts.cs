/*
 * Supplies constants for the add-in's shared licensing wrapper. These are a help file path, an
 * uninstall code, two registry suffixes and a factory that builds an AdxThreadInfoProperties from
 * this add-in's thread type, resource managers, assembly and image.
 */
namespace ObroVik.AddIns.xlSelectSpecialCells
{
  /// <summary>
  ///   xlSelectSpecialCells constants
  /// </summary>
  /// 
  [System.Runtime.InteropServices.ComVisible(false)]
  public static class Consts
  {
    // The licensing wrapper's constants (AdxThreadInfo): the suite's help file, uninstall code, licence-state suffixes.
    internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in.";
    /// <summary>
    /// Recomputed on every read, so it points into the directory of whichever assembly is currently
    /// executing.
    /// </summary>
    public static string ProductHelpFilePath { get { return System.IO.Path.Combine(ObroVik.AddIns.Common.adxUtils.GetAssemblyDirectory(System.Reflection.Assembly.GetExecutingAssembly()), "help_cl.chm"); } }
    /// <summary>
    /// Read once, when Consts is first initialised, and not kept in step afterwards.
    /// </summary>
    public static string ProductUninstallCode = ObroVik.AddIns.Common.XL.CollectionInfoPro.ProductUninstallCode;
    /// <summary>
    /// Readonly fixes only the array reference; its elements can still be overwritten.
    /// </summary>
    public static readonly string[] RegSuffixes = { "T", "R" };
    /// <summary>
    /// Returns a new, separately initialised object on each call.
    /// </summary>
    public static ObroVik.AddIns.Common.AdxThreadInfoProperties GetThreadInfoProperties()
    {
      // init the info object
      var ret = new ObroVik.AddIns.Common.AdxThreadInfoProperties();
      var t = typeof(AdxProColThread.ProColPersonalThread25Class);
      ret.Init(t, ObroVik.AddIns.xlSelectSpecialCells.Localization.strings.ResourceManager,
        _TalraRen.Localization.strings.ResourceManager, System.Reflection.Assembly.GetExecutingAssembly(),
        _TalraRen.AddinImages.xl_suite, ObroVik.AddIns.Common.IxnenexAddinBuyNowUrlCode.None);
      return ret;
    }
  }
}
