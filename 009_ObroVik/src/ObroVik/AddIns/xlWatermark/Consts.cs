/*
 * Builds the thread-info properties that the launch and pane checks pass to AdxThreadInfoCheck,
 * set up from a fixed thread class, both resource managers, this assembly and a suite image.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlWatermark
{
    [ComVisible(false)]
    public static class Consts
    {
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
            Type classType = typeof(AdxProColThread.ProColPersonalThread25Class);
            properties.Init(classType, Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
            return properties; 
        }
    }
}
