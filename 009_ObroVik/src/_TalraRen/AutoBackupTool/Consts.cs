/*
 * Builds a thread-info properties object from a thread class type, two localization resource
 * managers, the running assembly, an add-in image and a default buy-now URL code.
 */
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using System;
using System.Runtime.InteropServices;

namespace _TalraRen.AutoBackupTool
{
    [ComVisible(false)]
    static class Consts
    {
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            var p = new AdxThreadInfoProperties();
            Type t = typeof(AdxProColThread.ProColPersonalThread25Class);
            // Init fills p in place, and each call to this method creates and returns a new
            // instance.
            p.Init(t,
                Localization.strings.ResourceManager,
                _TalraRen.Localization.strings.ResourceManager,
                System.Reflection.Assembly.GetExecutingAssembly(),
                AddinImages.xl_suite,
                default(IxnenexAddinBuyNowUrlCode));

            return p;
        }
    }
}
