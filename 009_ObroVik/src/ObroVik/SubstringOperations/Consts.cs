/*
 * Holds constants for the substring tools and builds the thread-info settings that AddinManager
 * hands to AdxThreadInfoCheck.
 */
namespace ObroVik.SubstringOperations
{
    using _TalraRen;
    using ObroVik.AddIns.Common;
    using AdxProColThread;
    using AddIns.Templates.Localization;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public static class Consts
    {
         internal const int MaxPreviewRowsCount = 10;

        /// <summary>
        /// Builds a new properties object on each call, initialised with the
        /// ProColPersonalThread25Class type, this module's and the shared string resources, this
        /// assembly and the suite icon.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
			Type clsType = typeof(ProColPersonalThread25Class);
			properties.Init(clsType, 
							ObroVik.SubstringOperations.Localization.strings.ResourceManager, 
							_TalraRen.Localization.strings.ResourceManager, 
							Assembly.GetExecutingAssembly(), 
							_TalraRen.AddinImages.xl_suite,
							default(IxnenexAddinBuyNowUrlCode));
            return properties;
        }
    }

}
