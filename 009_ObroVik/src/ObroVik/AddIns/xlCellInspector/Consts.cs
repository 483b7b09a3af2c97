using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlCellInspector
{
    [ComVisible(false)]
    public static partial class Consts
    {
        /// <summary>
        /// A new properties object on every call, read by the licence check of the tools.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
            properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
            return properties;
        }
    }
}
