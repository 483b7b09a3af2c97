namespace ObroVik.AddIns.xlSelectSpecialCells
{
  /// <summary>
  ///   xlSelectSpecialCells constants
  /// </summary>
  /// 
  [System.Runtime.InteropServices.ComVisible(false)]
  public static class Consts
  {
    /// <summary>
    /// Builds a new info object on each call from this assembly's resources, the shared suite
    /// resources and the suite image.
    /// </summary>
    public static ObroVik.AddIns.Common.AdxThreadInfoProperties GetThreadInfoProperties()
    {
      // init the info object
      var ret = new ObroVik.AddIns.Common.AdxThreadInfoProperties();
      // The thread class type is passed to Init along with the two resource managers and the
      // executing assembly.
      var t = typeof(AdxProColThread.ProColPersonalThread25Class);
      ret.Init(t, ObroVik.AddIns.xlSelectSpecialCells.Localization.strings.ResourceManager,
        _TalraRen.Localization.strings.ResourceManager, System.Reflection.Assembly.GetExecutingAssembly(),
        _TalraRen.AddinImages.xl_suite, ObroVik.AddIns.Common.IxnenexAddinBuyNowUrlCode.None);
      return ret;
    }
  }
}
