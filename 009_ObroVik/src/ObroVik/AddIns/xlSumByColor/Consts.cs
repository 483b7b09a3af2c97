using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlSumByColor
{
    [ComVisible(false)]
    internal static class Consts
    {
        /// <summary>Thread info of Sum by Color: the licence reader, its resources and the suite icon.</summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
            properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.Undefined);
            return properties;
        }
    }
}
