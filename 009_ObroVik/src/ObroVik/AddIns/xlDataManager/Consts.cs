using System;
using System.Reflection;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlDataManager.Localization;

namespace ObroVik.AddIns.xlDataManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class Consts
    {
        /// <summary>
        /// Fresh licence and thread-info properties on every call.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties prop = new AdxThreadInfoProperties();
            // Both the tool's own strings and the shared suite strings are passed in, along with
            // this assembly and the suite icon.
            prop.Init(typeof(AdxProColThread.ProColPersonalThread25Class), strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.Excel);
            return prop;
        }
    }
}
