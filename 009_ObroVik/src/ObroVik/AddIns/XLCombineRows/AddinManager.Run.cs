using System;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;
using ObroVik.AddIns.XLCombineRows.Localization;

namespace ObroVik.AddIns.XLCombineRows
{
    internal partial class AddinManager
    {
        /// <summary>The button's start: the launch conditions, then the wizard over Excel's window (its Execute checks the sheet, the version and the licence).</summary>
        private void runWizard(bool searchSingletable, bool quickForm)
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.combine_rows_all_16_64, strings.ProductNameShort))
                return;
            IntPtr hostHwnd = adxExcelUtils.GetActiveWindowHandle(Module.HostApplication as Microsoft.Office.Interop.Excel._Application);
            if (hostHwnd == IntPtr.Zero)
                hostHwnd = WinAPI.GetActiveWindow();
            using (wizard = new crwWizard(this))
                wizard.Execute(Module, hostHwnd);
            wizard = null;
        }
    }
}
