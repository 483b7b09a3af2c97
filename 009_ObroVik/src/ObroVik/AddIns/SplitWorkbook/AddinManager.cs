using System;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;
using AddIns.Templates.Statistic;
using LocalizationSplitWorkbook = ObroVik.AddIns.SplitWorkbook.Localization;

namespace ObroVik.AddIns.SplitWorkbook
{
    internal partial class AddinManager
    {
        /// <summary>
        /// The button: launch conditions, a workbook to split, the options, the licence check; then the
        /// wizard runs over the host's window and its message and result folder follow.
        /// </summary>
        private void runWizard()
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.split_workbook, LocalizationSplitWorkbook.strings.ProductNameShort))
                return;
            if (ExcelApp.ActiveWorkbook == null)
            {
                Messages.ShowWarning(AddinImages.split_workbook, LocalizationSplitWorkbook.messages.NoWorkbookOpen, LocalizationSplitWorkbook.strings.ProductNameShort);
                return;
            }
            AppOptions.Instance.Load(OptionsKey);
            IntPtr hWnd = adxExcelUtils.GetActiveWindowHandle(ExcelApp);
            if (hWnd == IntPtr.Zero)
                hWnd = WinAPI.GetActiveWindow();
            if (!new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance(Addin.SplitWorkbook, string.Empty, string.Empty, string.Empty)))
                return;
            this.wizard = new SwwWizard(this, ExcelApp.ActiveWorkbook);
            this.runWizardThreadImpl(this.wizard.Execute(Module, hWnd));
        }
    }
}
