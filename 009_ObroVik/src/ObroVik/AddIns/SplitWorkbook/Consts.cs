/*
 * Shared settings for the split-workbook add-in. GetThreadInfo builds an AdxThreadInfo from the
 * properties that GetThreadInfoProperties assembles. Those properties come from the package type,
 * both resource managers, the executing assembly and two product values. The callback receives the
 * AdxThreadInfo, which is disposed as soon as the callback returns. The class also holds a
 * trial-days threshold, a replacement character and a history length as static values.
 */
using System;
using ObroVik.AddIns.Common;
using System.Reflection;
using AdxProColThread;
using ObroVik.AddIns.SplitWorkbook.Localization;
using _TalraRen.Localization;

namespace ObroVik.AddIns.SplitWorkbook {
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Consts {
        public static void GetThreadInfo(Action<AdxThreadInfo> threadAction) { 
            // With a null callback nothing is built.
            if (threadAction != null) {
                // The using block disposes the info when threadAction returns or throws, so a
                // callback must not keep the reference for later use.
                using (AdxThreadInfo threadInfo = new AdxThreadInfo(GetThreadInfoProperties(), null))
					threadAction(threadInfo);
            }    
        }

        public static AdxThreadInfoProperties GetThreadInfoProperties() { 
            AdxThreadInfoProperties info = new AdxThreadInfoProperties();
            Type packageType = typeof(ProColPersonalThread25Class);
            // Both the add-in's own string resources and the shared _TalraRen resources are
            // passed, so lookups can use either set.
            info.Init(packageType, Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.xl_suite_ultimate_win);
            return info;
        }

        internal const int TRIAL_MIN_DAYS_LEFT = 1;

        public static char replacementChar = '?';
        public static int HistoryLength = 30;
    }
}
