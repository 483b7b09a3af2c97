/*
 * Builds a new property object on each call and fills it through one Init call, so no two callers
 * share an instance.
 */
using System.Reflection;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Consts
    {
        /// <summary>The licence properties of the tool: its texts with the collection's, the suite image.</summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties prop = new AdxThreadInfoProperties();
            // GetExecutingAssembly gives the assembly this class is compiled into, whichever
            // assembly calls the method.
            prop.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager,
                Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.Excel);
            return prop;
        }
    }
}
