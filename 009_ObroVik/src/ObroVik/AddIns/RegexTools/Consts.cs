/*
 * Holds the regex tools' shared limits and builds a thread-info object. It initialises that object
 * from one thread class type, the regex tools' and the shared localization resource managers, the
 * executing assembly and an image, and returns a new instance on each call.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.RegexTools.Localization;
using AdxProColThread;
using _TalraRen.Localization;
using _TalraRen;

namespace ObroVik.AddIns.RegexTools
{
    [ComVisible(false)]
    public static class Consts
    {
        internal const int MaxPreviewRowsCount = 10;
        internal const int ProgressMaxValue = 100000;

        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties threadInfo = new AdxThreadInfoProperties();
            Type threadClass = typeof(AdxProColThread.ProColPersonalThread25Class);

            threadInfo.Init(threadClass, ObroVik.AddIns.RegexTools.Localization.strings.ResourceManager,
                _TalraRen.Localization.strings.ResourceManager,
                Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite);

            return threadInfo;
        }
    }
}
