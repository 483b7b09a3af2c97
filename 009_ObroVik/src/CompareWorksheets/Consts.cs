/*
 * Holds fixed values shared across the worksheet comparison code: highlight and pane colors,
 * wizard step IDs, size limits for warnings and progress, help page anchors, and reserved titles
 * for editable ranges and backup sheets. Three factory methods each build a fresh thread-info
 * properties object from the same thread type, resource managers, running assembly and suite
 * image. Apart from the const members, the fields are static and not readonly, so any code in the
 * assembly can reassign them and every reader then sees the new value.
 */
using System;
using System.Drawing;

namespace CompareWorksheets
{
    /// <summary>
    /// Excludes this static helper from COM exposure.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]

    static class Consts
    {
        /// <summary>
        /// Text forms of the three highlight colors; each string carries the same red, green and
        /// blue bytes as the matching Color field below, so changing one without the other makes
        /// them disagree.
        /// </summary>
        internal const string ColorExists1Str = "0x7F9DFF";
        internal const string ColorExists2Str = "0xF37A62";
        internal const string ColorExistsBothStr = "0x8DC63F";
        /// <summary>
        /// Creates a new properties object on every call from the thread type, both resource
        /// managers, the running assembly and the suite image; nothing is cached, so each caller
        /// gets its own instance.
        /// </summary>
        public static ObroVik.AddIns.Common.AdxThreadInfoProperties GetThreadInfoProperties()
        {
            ObroVik.AddIns.Common.AdxThreadInfoProperties properties = new ObroVik.AddIns.Common.AdxThreadInfoProperties();
            Type tColThread = typeof(AdxProColThread.ProColPersonalThread25Class);

            properties.Init(tColThread,
                            Localization.strings.ResourceManager,
                            _TalraRen.Localization.strings.ResourceManager,
                            System.Reflection.Assembly.GetExecutingAssembly(),
                            _TalraRen.AddinImages.xl_suite,
                            ObroVik.AddIns.Common.IxnenexAddinBuyNowUrlCode.NotSet);
            return properties;
        }
        /// <summary>
        /// Passes exactly the same arguments as GetThreadInfoProperties, so batch callers receive
        /// an equivalent but separate object.
        /// </summary>
        public static ObroVik.AddIns.Common.AdxThreadInfoProperties GetThreadInfoPropertiesBatch()
        {
            ObroVik.AddIns.Common.AdxThreadInfoProperties properties = new ObroVik.AddIns.Common.AdxThreadInfoProperties();
            Type tColThread = typeof(AdxProColThread.ProColPersonalThread25Class);

            properties.Init(tColThread,
                            Localization.strings.ResourceManager,
                            _TalraRen.Localization.strings.ResourceManager,
                            System.Reflection.Assembly.GetExecutingAssembly(),
                            _TalraRen.AddinImages.xl_suite,
                            ObroVik.AddIns.Common.IxnenexAddinBuyNowUrlCode.NotSet);
            return properties;
        }
        /// <summary>
        /// Also identical in its arguments to the two methods above; a change meant only for the
        /// two-workbook path has to be made here alone.
        /// </summary>
        public static ObroVik.AddIns.Common.AdxThreadInfoProperties GetThreadInfoPropertiesTwoWorkbooks()
        {
            ObroVik.AddIns.Common.AdxThreadInfoProperties properties = new ObroVik.AddIns.Common.AdxThreadInfoProperties();
            Type tColThread = typeof(AdxProColThread.ProColPersonalThread25Class);

            properties.Init(tColThread,
                            Localization.strings.ResourceManager,
                            _TalraRen.Localization.strings.ResourceManager,
                            System.Reflection.Assembly.GetExecutingAssembly(),
                            _TalraRen.AddinImages.xl_suite,
                            ObroVik.AddIns.Common.IxnenexAddinBuyNowUrlCode.NotSet);
            return properties;
        }
        internal static string PasswordForWorkbooks = "PLACEHOLDER_WORKBOOK_PASSWORD";
        /// <summary>Step IDs of the multiple-sheet wizard.</summary>
        internal const int STEP_LIMITATION = 1, STEP_SHEETS = 2, STEP_OPTIONS = 3;

        /// <summary>
        /// Fixed titles and sheet names held in static fields rather than consts; other code should
        /// read them from here instead of copying the text, or a reassignment would leave the
        /// copies out of step.
        /// </summary>
        internal static string EditableRange1Title = "cww273BE530BD5E4DF18EFCC435F637C239";
        internal static string EditableRange2Title = "cww89DFFCF335074CD48B2DBC96603F8758";
        internal static string BackupWorksheetName1 = "Backup1F69967701B54463";
        internal static string BackupWorksheetName2 = "Backup217E10C3F0D44255";

        /// <summary>
        /// Four-argument FromArgb takes alpha first, so 0xFF makes these fully opaque; ColorExists1
        /// is red 0x7F, green 0x9D, blue 0xFF, the same bytes as ColorExists1Str.
        /// </summary>
        internal static Color ColorExists1 = Color.FromArgb(0xFF, 0x7F, 0x9D, 0xFF);
        internal static Color ColorExists2 = Color.FromArgb(0xFF, 0xF3, 0x7A, 0x62);
        internal static Color ColorExistsBoth = Color.FromArgb(0xFF, 0x8D, 0xC6, 0x3F);
        /// <summary>
        /// The three-argument FromArgb sets alpha to 255, so this and the pane splitter colors are
        /// as opaque as the four-argument ones.
        /// </summary>
        internal static Color ColorSplitter = Color.FromArgb(0xd5, 0xd5, 0xd5);

        internal static Color PaneColorSplitterActive = Color.FromArgb(0x66, 0x66, 0x66);
        internal static Color PaneColorSplitterInactive = Color.FromArgb(0xC4, 0xC4, 0xC4);

        internal static Color PaneColorActive = Color.FromArgb(0xFF, 0x47, 0x47, 0x47);
        internal static Color PaneColorInactive = Color.FromArgb(0xFF, 0xB3, 0xB3, 0xB3);

        internal static Color ButtonColorHover = Color.FromArgb(0xFF, 0x5A, 0x5A, 0x5A);
        internal static Color ButtonColorHoverPressed = Color.FromArgb(0xFF, 0x6C, 0x6C, 0x6C);

        /// <summary>
        /// Stored as long, unlike the int limits below, so it can be compared with cell totals
        /// above int.MaxValue, such as a row count times a column count.
        /// </summary>
        internal static long CellCountForLargeOperationWarning = 10000;
        internal static int RowCountForProgressForm = 10;

        /// <summary>
        /// 16384 columns times 1048576 rows is 17179869184 cells, far beyond int range, so
        /// MaxCellsCount is a separate, much smaller cap rather than their product.
        /// </summary>
        internal static int MaxColumnsCount = 16384;
        internal static int MaxRowsCount = 1048576;
        internal static int MaxCellsCount = 25000000;

        internal static int paneDefaultWidth = 30;
        /// <summary>
        /// Fragment identifiers starting with '#'; HelpAnchorMultiplePage2 repeats the value of
        /// HelpAnchorPage2, while the multiple-sheet page 3 has its own anchor.
        /// </summary>
        internal static string HelpAnchorPage2 = "#select-worksheets";
        internal static string HelpAnchorPage3 = "#specify-comparing-mode";
        internal static string HelpAnchorPage4 = "#select-key-columns";
        internal static string HelpAnchorPage5 = "#choose-comparison-options";
        internal static string HelpAnchorReviewMode = "#work-review-differences-mode";

        internal static string HelpAnchorMultiplePage2 = "#select-worksheets";
        internal static string HelpAnchorMultiplePage3 = "#specify-comparison";
    }
}
