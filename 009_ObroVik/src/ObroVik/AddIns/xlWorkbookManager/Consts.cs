/*
 * Holds the collection key and builds the thread-info properties that the workbook manager's
 * launch checks pass to AdxThreadInfoCheck.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.Localization;
using System.Reflection;
using System.Runtime.CompilerServices;
using _TalraRen;
using _TalraRen.Localization;
using AdxProColThread;

namespace ObroVik.AddIns.xlWorkbookManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Consts
    {
        public const string CollectionKey = "Ultimate Suite for Microsoft Excel";
        /// <summary>
        /// Returns a new AdxThreadInfoProperties on each call, initialized from the thread class
        /// type, both resource managers, this assembly, the suite image and the default buy-now
        /// code.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            var result = new AdxThreadInfoProperties();
            result.Init(typeof(ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager,
                Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.Default);
            return result;
        }
    }
}
