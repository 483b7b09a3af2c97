/*
 * Typed access to the add-in's stored regex tools options, all kept under AddinManager.OptionsKey.
 * Each getter reads the stored value again, falling back to the given default, and each setter
 * writes at once. Nothing is cached, so every read sees the latest stored value.
 */
using System.Linq;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.RegexTools
{
    [ComVisible(false)]
    public class adxRegistry
    {
        #region Options

        /// <summary>
        /// Defaults to true until something stores false.
        /// </summary>
        public bool FirstStart
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "FirstStart", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "FirstStart", value);
            }
        }

        /// <summary>
        /// Defaults to true when no value is stored.
        /// </summary>
        public bool Enable
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "Enable", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "Enable", value);
            }
        }

        /// <summary>
        /// Defaults to false when no value is stored.
        /// </summary>
        public bool TurnOffDisableActiveWindow
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "TurnOffDisableActiveWindow", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "TurnOffDisableActiveWindow", value);
            }
        }

        /// <summary>
        /// Defaults to false when no value is stored.
        /// </summary>
        public bool TurnOffScreenUpdating
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "TurnOffScreenUpdating", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "TurnOffScreenUpdating", value);
            }
        }

        #endregion

        #region Regex Tools

        /// <summary>
        /// The last pattern entered, or an empty string when none is stored.
        /// </summary>
        public string cbRegularExpression
        {
            get
            {
                return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey,
                    "cbRegularExpression", string.Empty);
            }
            set
            {
                adxRegSettings.RegSetStringValue(AddinManager.OptionsKey,
                    "cbRegularExpression", value);
            }
        }

        /// <summary>
        /// The pattern history list. The default is null rather than an empty array, so callers
        /// must handle null.
        /// </summary>
        public string[] cbRegularExpressionItems
        {
            get
            {
                return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey,
                    "cbRegularExpressionItems", null);
            }
            set
            {
                adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey,
                    "cbRegularExpressionItems", value);
            }
        }

        /// <summary>
        /// A stored integer with a default of 0. Its meaning depends on how the caller maps it.
        /// </summary>
        public int addRegexMethod
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey,
                    "addRegexMethod", 0);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey,
                    "addRegexMethod", value);
            }
        }

        /// <summary>
        /// The last replacement text, or an empty string when none is stored.
        /// </summary>
        public string cbReplaceWith
        {
            get
            {
                return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey,
                    "cbReplaceWith", string.Empty);
            }
            set
            {
                adxRegSettings.RegSetStringValue(AddinManager.OptionsKey,
                    "cbReplaceWith", value);
            }
        }

        /// <summary>
        /// The replacement history list. It returns null when nothing is stored.
        /// </summary>
        public string[] cbReplaceWithItems
        {
            get
            {
                return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey,
                    "cbReplaceWithItems", null);
            }
            set
            {
                adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey,
                    "cbReplaceWithItems", value);
            }
        }

        /// <summary>
        /// Defaults to true, matching the default of RegexOperation.InsertAsFormula.
        /// </summary>
        public bool cbInsertAsFormula
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "cbInsertAsFormula", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "cbInsertAsFormula", value);
            }
        }

        /// <summary>
        /// Defaults to false. The stored name and the case flag of RegexOperation (IgnoreCase) run
        /// in opposite directions, so the caller must invert between them.
        /// </summary>
        public bool cbCaseSensitive
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "cbCaseSensitive", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "cbCaseSensitive", value);
            }
        }

        /// <summary>
        /// The stored value name starts in lower case, unlike the property. Both the getter and the
        /// setter use the same name, so they stay consistent. Defaults to false.
        /// </summary>
        public bool RegexToolsHandleDisplayed
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "regexToolsHandleDisplayed", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "regexToolsHandleDisplayed", value);
            }
        }

        /// <summary>
        /// A stored integer with a default of 0, read and written without range checks.
        /// </summary>
        public int RegexToolsProcess
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey,
                    "regexToolsProcess", 0);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey,
                    "regexToolsProcess", value);
            }
        }

        #endregion

        #region Auto Backup

        /// <summary>
        /// Defaults to true. BackupWorksheetCall skips any backup when this option is false.
        /// </summary>
        public bool RegexToolsBackupChecked
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "RegexToolsBackupChecked", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "RegexToolsBackupChecked", value);
            }
        }

        public AutoBackupActions RegexToolsBackupAction
        {
            get
            {
                // Stored as an integer and cast back. Any stored number that is not a defined
                // AutoBackupActions member comes back as an undefined enum value, with no error.
                return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey,
                    "RegexToolsBackupAction", (int)AutoBackup.DefaultAutoBackupAction);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey,
                    "RegexToolsBackupAction", (int)value);
            }
        }

        #endregion

        #region Get Lookup Data

        /// <summary>
        /// Defaults to true when no value is stored.
        /// </summary>
        public bool AlwaysAskAboutFormulasRegexTools
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey,
                    "AlwaysAskAboutFormulasRegexTools", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey,
                    "AlwaysAskAboutFormulasRegexTools", value);
            }
        }

        #endregion
    }
}
