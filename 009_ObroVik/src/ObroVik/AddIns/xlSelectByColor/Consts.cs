/*
 * Holds shared constants and helpers for the add-in. These are the key-column limits for each
 * Excel generation, the separator used to join key-column values, a factory for thread info
 * properties, and the message for a version that is not supported.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.AddIns.xlSelectByColor.Localization;
using ObroVik.AddIns;
using _TalraRen;
using ObroVik.AddIns.Common;


namespace ObroVik.AddIns.xlSelectByColor
{
    [ComVisible(false)]
    internal static class Consts
    {
        // DataReader limits
        public const Int32 DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        /// <summary>
        /// Each ignore-spaces limit is half the plain limit for the same generation: 40 against 80,
        /// and 200 against 400.
        /// </summary>
        public const Int32 DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
        public const Int32 DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        public const Int32 DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;

        public const String KEYCOLUMN_SEPARATOR = "\t";

        /// <summary>
        /// Returns a new object on every call, set up from the reader type, this add-in's and the
        /// shared resource managers, the executing assembly and its image.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
            Type tReader = typeof(AdxProColThread.ProColPersonalThread25Class);
            properties.Init(tReader, strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.Undefined);
            return properties;
        }

        public static string msgNotSupportedVersion
        {
            get
            {
                // Built on every read, so the message always shows the version of the assembly
                // that is running.
                string verStr = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                return adxOfficeUtils.GetNotSupportedVersionCollectionMessage(_TalraRen.Localization.strings.ProductName, verStr);
            }
        }
    }
}
