/*
 * Holds the default simple-mode cell limit and builds a new AdxThreadInfoProperties on each call,
 * passing two localization resource managers and the executing assembly to its Init.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.FindAndReplace
{
    [ComVisible (false)]
	public static class Consts 
	{
        /// <summary>
        /// Fallback for adxRegistry's stored limit; 100 stands for 100,000,000 cells.
        /// </summary>
        public const int SimpleModeLimit = 100; // in millions of cells

        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties tip = new AdxThreadInfoProperties();
            tip.Init(typeof(AdxProColThread.ProColPersonalThread25Class), FindAndReplace.Localization.strings.ResourceManager,
                _TalraRen.Localization.strings.ResourceManager, System.Reflection.Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.Undefined);

            return tip;
        }
    }
}
