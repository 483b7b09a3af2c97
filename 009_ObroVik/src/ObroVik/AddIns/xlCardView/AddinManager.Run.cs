using System;
using System.Reflection;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlCardView
{
    internal partial class AddinManager
    {
        /// <summary>The button: the licence check, then the wizard over the host's window.</summary>
        private void runWizard()
        {
            AdxThreadInfoProperties aci = new AdxThreadInfoProperties();
            aci.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager,
                Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.CollectionForExcelPro);
            // A failed licence check ends here without the wizard.
            if (!new AdxThreadInfoCheck(IsCollection).Execute(aci, global::AddIns.Templates.Statistic.Statistic.GetInstance()))
                return;
            // The wizard is placed over Excel's active window.
            showWizard(ObroVik.AddIns.XL.adxExcelUtils.GetActiveWindowHandle(ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp));
        }
    }
}
