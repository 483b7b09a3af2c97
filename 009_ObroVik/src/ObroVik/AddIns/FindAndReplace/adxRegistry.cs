/*
 * Persists the find-and-replace options as named values under AddinManager.OptionsKey, one value
 * per property. Every read and write except PanelVisible goes to the adxRegSettings method for its
 * type: bool, int, string or string array. Nothing is cached here, so each get and set calls
 * adxRegSettings again, and repeated reads in a loop repeat the lookup. Each getter passes the
 * reader a fallback value. The quoted value name, not the property name, is what ties a property
 * to stored data.
 */
using ObroVik.AddIns.Common;
using Microsoft.Win32;

namespace ObroVik.AddIns.FindAndReplace
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class adxRegistry
    {
        /// <summary>
        /// Separate from FirstStart further down because the two use different value names, so
        /// setting one leaves the other unchanged; both fall back to true.
        /// </summary>
        public bool chFirstStart
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value); }
        }

        /// <summary>
        /// Both expPanel values fall back to true, while the message and slowdown flags that follow
        /// fall back to false.
        /// </summary>
        public bool expPanelOptionsState
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "expPanelOptionsState", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "expPanelOptionsState", value); }
        }

        public bool expPanelReplaceState
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "expPanelReplaceState", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "expPanelReplaceState", value); }
        }

        public bool ShowUndoInformationMessage
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowUndoInformationMessage", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowUndoInformationMessage", value); }
        }

        public bool expandResults
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "expandResults", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "expandResults", value); }
        }

        /// <summary>
        /// The value name is spelled "causesSlowdown", unlike the property's casing. Renaming the
        /// property changes nothing stored, but editing the string would stop it reading values
        /// already saved.
        /// </summary>
        public bool CausesSlowdown
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "causesSlowdown", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "causesSlowdown", value); }
        }

        public bool dontShowFinalWorkbookMessage
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "dontShowFinalWorkbookMessage", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "dontShowFinalWorkbookMessage", value); }
        }

        /// <summary>
        /// Of rbFormula, rbValue, rbError, rbComment and rbHyperlink, only rbValue falls back to
        /// true. Each is written on its own, so setting one true does not clear the others, and
        /// callers must write all of them to keep just one set.
        /// </summary>
        public bool rbFormula
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbFormula", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbFormula", value); }
        }

        public bool rbValue
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbValue", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbValue", value); }
        }

        public bool rbError
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbError", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbError", value); }
        }

        public bool rbComment
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbComment", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbComment", value); }
        }

        public bool rbHyperlink
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbHyperlink", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbHyperlink", value); }
        }

        /// <summary>
        /// Same pattern for this pair: rbRows falls back to true and rbColumns to false, and each
        /// is stored independently.
        /// </summary>
        public bool rbRows
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbRows", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbRows", value); }
        }

        public bool rbColumns
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbColumns", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbColumns", value); }
        }

        public bool chMatchCase
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chMatchCase", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chMatchCase", value); }
        }

        public bool chEntireCell
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chEntireCell", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chEntireCell", value); }
        }

        public bool chUseWildcards
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chUseWildcards", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chUseWildcards", value); }
        }

        /// <summary>
        /// rbSelectAll falls back to true, while rbSelectActive and rbSelection fall back to false;
        /// all three are stored separately.
        /// </summary>
        public bool rbSelectAll
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbSelectAll", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbSelectAll", value); }
        }

        public bool rbSelectActive
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbSelectActive", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbSelectActive", value); }
        }

        public bool rbSelection
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbSelection", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbSelection", value); }
        }

        /// <summary>
        /// Falls back to null rather than an empty array, so callers must check for null before
        /// iterating; ListReplace below does the same.
        /// </summary>
        public string[] ListFind
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "ListFind", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "ListFind", value); }
        }

        public string[] ListReplace
        {
            get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "ListReplace", null); }
            set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "ListReplace", value); }
        }

        /// <summary>
        /// The single-string values fall back to string.Empty, unlike the lists' null.
        /// </summary>
        public string edFindText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "edFindText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "edFindText", value); }
        }

        public string edReplaceText
        {
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "edReplaceText", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "edReplaceText", value); }
        }

        /// <summary>
        /// Not backed by storage: the getter always returns false and the setter drops its value,
        /// so this setting never persists between sessions.
        /// </summary>
        public bool PanelVisible
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Falls back to Consts.SimpleModeLimit, which is 100, meaning 100 million cells. A stored
        /// value in the same millions-of-cells unit overrides it.
        /// </summary>
        public int intSimpleModeLimitInMillionsOfCells
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "intSimpleModeLimitInMillionsOfCells", Consts.SimpleModeLimit); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "intSimpleModeLimitInMillionsOfCells", value); }
        }

        /// <summary>
        /// Read and written as an int, unlike the other ch-prefixed values, with 2 as the fallback.
        /// </summary>
        public int chUseShortCut
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "chUseShortCut", 2); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "chUseShortCut", value); }
        }

        public bool FirstStart
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); }
        }

        /// <summary>
        /// Window size falls back to 340 by 500. Width and height are separate values, so a caller
        /// writing a new size must set both.
        /// </summary>
        public int frmWidth
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmWidth", 340); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmWidth", value); }
        }

        public int frmHeight
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmHeight", 500); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmHeight", value); }
        }

        /// <summary>
        /// Both coordinates fall back to -1 and are stored separately, so writing one leaves the
        /// other as it was.
        /// </summary>
        public int frmPointX
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmPointX", -1); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmPointX", value); }
        }

        public int frmPointY
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmPointY", -1); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmPointY", value); }
        }

        /// <summary>
        /// Fallback is 1. The int is passed through without range checks, so any value a caller
        /// writes is stored as is.
        /// </summary>
        public int frmDock
        {
            get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmDock", 1); }
            set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmDock", value); }
        }

        /// <summary>
        /// Falls back to true, as do CheckForUpdatesAtStartup and CheckOnlyRelease below. Among
        /// these last four, only UpdateWhenOkClicked falls back to false.
        /// </summary>
        public bool NotIgnoringDecimals
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "NotIgnoringDecimals", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "NotIgnoringDecimals", value); }
        }

        public bool CheckForUpdatesAtStartup
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value); }
        }

        public bool UpdateWhenOkClicked
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value); }
        }

        public bool CheckOnlyRelease
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value); }
        }
    }
}
