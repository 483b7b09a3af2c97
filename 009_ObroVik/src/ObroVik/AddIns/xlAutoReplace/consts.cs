/*
 * Holds constants and shared display resources for the add-in, plus a factory for the thread-info
 * settings that AddinManager.startForm passes to AdxThreadInfoCheck.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlAutoReplace {
    [ComVisible(false)]
    public static class Consts {

        /// <summary>
        /// Formatting it with the argument 3 gives "Column 3".
        /// </summary>
        public const string COLUMN_NAME_FORMAT_IF_NO_HEADER = "Column {0}";
        public const string COLUMN_VALUE_NOT_FOUND = "#N/A";
        public const int MAX_BLOCK_ROWS_COUNT = 10000;
        public const int MAX_BLOCK_ROWS_COUNT_FORMULA = 50000;
        
        public static Color SelectedColor {
            get { return Color.FromArgb(253, 251, 172); }
        }
        public static Color DefaultFontColor {
            get { return Color.FromArgb(109, 109, 109); }
        }
        public static Color BoldFontColor {
            get { return Color.FromArgb(33, 33, 33); ; }
        }


        /// <summary>
        /// Created once when the class is first used and shared by all callers.
        /// </summary>
        public static Font DefaultFont = new Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular);
        public static Font BoldFont = new Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);

        /// <summary>
        /// Builds a new AdxThreadInfoProperties on each call, initialised with the thread type,
        /// this add-in's and the shared string resource managers, the executing assembly, the suite
        /// icon and a buy-now code.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties() {
            Type type = typeof(global::AdxProColThread.ProColPersonalThread25Class);

            AdxThreadInfoProperties threadInfo = new AdxThreadInfoProperties();
            threadInfo.Init(
                            type,                                                           // AdxProductThread
                            ObroVik.AddIns.xlAutoReplace.Localization.strings.ResourceManager,         // ResourceManagerBase
                            _TalraRen.Localization.strings.ResourceManager,           // PopupResourceManagerBase
                            System.Reflection.Assembly.GetExecutingAssembly(),              // ResourceAssembly
                            _TalraRen.AddinImages.xl_suite, // AddinIcon
                            IxnenexAddinBuyNowUrlCode.Tone 
                            );
            return threadInfo;
            }

    }
}
