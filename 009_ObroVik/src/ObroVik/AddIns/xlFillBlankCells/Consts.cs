/*
 * Supplies the static values for the thread-info check that startForm runs. These are the assembly
 * folder, an uninstall code taken from CollectionInfoPro, a bool-to-suffix map, and a factory that
 * builds AdxThreadInfoProperties for each call.
 */
using System;
using System.Reflection;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlFillBlankCells.Localization;

namespace ObroVik.AddIns.xlFillBlankCells
{
    [System.Runtime.InteropServices.ComVisible(false)]    
    public static class Consts {
        // The licensing wrapper's constants (AdxThreadInfo): the suite's folder, uninstall code, licence-state suffixes.
        internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in.";
        /// <summary>
        /// Recomputed on every read from the executing assembly's location through adxUtils.
        /// </summary>
        public static string ProductDirectory { get { return adxUtils.GetAssemblyDirectory(Assembly.GetExecutingAssembly()); } }
        public static string ProductUninstallCode = ObroVik.AddIns.Common.XL.CollectionInfoPro.ProductUninstallCode;
        /// <summary>
        /// false maps to T and true to R, so a lookup with either bool always finds an entry.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<bool, string> RegSuffixes = new System.Collections.Generic.Dictionary<bool, string>() { { false, "T" }, { true, "R" } };
        /// <summary>
        /// Returns a new object on each call, set up from the ProColPersonalThread25Class type,
        /// both localized string resource managers, this assembly, the suite image and the Excel
        /// buy-now code.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties() {
            AdxThreadInfoProperties prop = new AdxThreadInfoProperties();
            Type addinType = typeof(AdxProColThread.ProColPersonalThread25Class);

            prop.Init(addinType, strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.Excel );
            return prop;
        }
    }
}
