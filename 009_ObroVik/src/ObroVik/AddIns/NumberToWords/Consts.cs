/*
 * Holds the add-in's shared constants: Excel error codes and their display strings, a preview
 * placeholder text, and cell-count limits. It also provides the factory that
 * AddinManager.checkActivate uses to build the thread-info properties passed to
 * AdxThreadInfoCheck.
 */
using System;
using System.Drawing;
using ObroVik.AddIns.Common;
using _TalraRen;
using AdxProColThread;
using Resources = _TalraRen.Localization.strings;

namespace ObroVik.AddIns.NumberToWords
{
    /// <summary>
    /// Definition of consts
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Consts
    {
        /// <summary>
        /// Each member pairs an Excel cell error with an int code. The codes are written as
        /// unchecked hex because values with the high bit set would not otherwise fit in int.
        /// </summary>
        public enum XlErrors
        {
            ErrDiv0 = unchecked((int)0x800A07D7),
            ErrNA = unchecked((int)0x800A07FA),
            ErrName = unchecked((int)0x800A07ED),
            ErrNull = unchecked((int)0x800A07D0),
            ErrNum = unchecked((int)0x800A07F4),
            ErrRef = unchecked((int)0x800A07E7),
            ErrValue = unchecked((int)0x800A07DF)
        }
                
        /// <summary>
        /// #VALUE!
        /// </summary>
        public const string UI_ERR_VALUE = "#VALUE!";
        /// <summary>
        /// #NUM!
        /// </summary>
        public const string UI_ERR_DATA_DIFF = "#NUM!";
        

        /// <summary>
        /// Color of text
        /// </summary>
        public static Color TextColor { get; internal set; } 

        public const string NO_PREVIEW = "too long formula for preview";
        /// <summary>
        /// 16777216 is 65536 rows × 256 columns, and 17179869184 is 1048576 rows × 16384 columns.
        /// The second value is larger than the int range, so both constants are long.
        /// </summary>
        public const long EXCEL_MAX_CELLS_COUNT_2003 = 16777216;
        public const long EXCEL_MAX_CELLS_COUNT = 17179869184;

        /// <summary>
        /// Creates a new properties object on every call. It is initialised with the thread object
        /// type, this add-in's resource manager, the shared resource manager, the executing
        /// assembly, an image and a buy-now code.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties retValue = new AdxThreadInfoProperties();
            Type ThreadObjectType = typeof(ProColPersonalThread25Class);
            retValue.Init(ThreadObjectType, NumberToWords.Localization.strings.ResourceManager, Resources.ResourceManager, System.Reflection.Assembly.GetExecutingAssembly(),
                _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.ProductCollectionUserSettingsCustomFunctions);
            return retValue;
        }
    }
}
