using System;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
  internal partial class AddinManager
  {
    /// <summary>The button's start: the launch conditions, then the wizard over Excel's window (its Execute checks the version and the data; its steps check the licence).</summary>
    private void runWizard(bool searchSingletable, bool quickForm)
    {
      if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.transpose_by_key_columns_all_16_64, Localization.strings.ProductNameShort))
        return;
      IntPtr hostHwnd = adxExcelUtils.GetActiveWindowHandle(Module.HostApplication as Microsoft.Office.Interop.Excel._Application);
      if (hostHwnd == IntPtr.Zero)
        hostHwnd = WinAPI.GetActiveWindow();
      using (wizard = new trnsWizard(this))
        wizard.Execute(Module, hostHwnd);
      wizard = null;
    }
  }
}
