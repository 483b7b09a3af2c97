/*
 * Handles several ribbon commands of the Excel add-in module and keeps its persisted settings
 * under a per-user registry key. The AddinModule part reacts to ribbon clicks. It flips
 * load-on-demand and the xlam helper add-in by reading the current state from adxReg, writing the
 * new state back and re-syncing the checkbox, and it can replay a split-button click through
 * onActionCommon_Callback. adxRegistry maps each setting to a named value under HKEY_CURRENT_USER,
 * storing flags as DWORD 0/1 and text as strings. Consts supplies thread-info setup and a small
 * button list type, RibbonControl is a hand-built control handle, and MeashureTime times a using
 * block.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

using ObroVik.XL;
using ObroVik.MSO;
using ObroVik.AddIns;
using ObroVik.AddIns.DataProcessingControls;
using ObroVik.AddIns.XL;

using System.Diagnostics;
using System.Resources;
using System.IO;

using ObroVik.AddIns.Common;

namespace _TalraRen
{
    public partial class AddinModule : ADXAddinModule, IMainModule, IModule
    {
        /// <summary>
        /// Static, so these flags and cached objects are shared by every AddinModule instance in
        /// the process rather than held per instance.
        /// </summary>
        internal static bool MeashureTime = false;
        internal static bool FastShutdown = false;
        internal static CultureInfo startupCulture = null;
        private static bool isFormulaEditorInstalled = false;
        private static bool isFormulaEditorInstalledChecked = false;
        private static Logger logger = null;
        private static Logger crashLogger = null;
        private static bool useVBA = false;
        private static string _version = String.Empty;

        /// <summary>
        /// Replays a click on a split button whose caption matches exactly, as if the user had
        /// pressed it. Any other control type, or a caption that differs even in case, does
        /// nothing.
        /// </summary>
        private void TryDoClick(ADXRibbonCustomControl control, string caption)
        {
            if (control is ADXRibbonSplitButton)
            {
                adxUtils.WriteLine("@@@ TryDoClick control.Caption = " + (control as ADXRibbonSplitButton).Caption + ", compare with: " + caption);
                if ((control as ADXRibbonSplitButton).Caption == caption)
                {
                    adxUtils.WriteLine("@@@ found control");
                    // Builds a stand-alone control handle carrying the button's Id and Tag with a
                    // null context, so the common action callback can route it by those two
                    // values.
                    RibbonControl ctrl = new RibbonControl((control as ADXRibbonSplitButton).Id, ((control as ADXRibbonSplitButton) as ADXRibbonCustomControl).Tag.ToString(), null);
                    
                    adxUtils.WriteLine("@@@ before onActionCommon_Callback");
                    onActionCommon_Callback(ctrl);
                    adxUtils.WriteLine("@@@ after onActionCommon_Callback");
                }
                    
            }
        }

        /// <summary>
        /// Only visible buttons are touched, so hidden backup buttons keep whatever enabled state
        /// they had. Null checks allow the call before the ribbon controls exist.
        /// </summary>
        void ObroVik.AddIns.Common.IModule.EnableButtons(bool enable)
        {
            if (buttonCreateBackup != null && buttonCreateBackup.Visible) buttonCreateBackup.Enabled = enable;
            if (buttonDeleteBackupSheets != null && buttonDeleteBackupSheets.Visible) buttonDeleteBackupSheets.Enabled = enable;
        }
        private void AddinModule_OnRibbonLoaded(object sender, IRibbonUI ribbon)
        {
            Logger.AddMessage("* AddinModule_OnRibbonLoaded");
        }

        /// <summary>
        /// Opens Explorer on the Ixnenex subfolder of the user's temp path. The folder is not
        /// created here, so Explorer is handed the path as is.
        /// </summary>
        private void buttonOpenLogsFolder_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            string dirPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Ixnenex");
            System.Diagnostics.Process.Start("explorer.exe", dirPath);
        }

        /// <summary>
        /// The branch is chosen from the stored LoadOnDemand flag, not from the pressed argument,
        /// so the registry is the source of truth and the checkbox is re-synced to it.
        /// </summary>
        private void checkboxLoadOnDemand_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // While the current load behavior is 16, the click is undone by restoring the checkbox
            // to its previous state, a warning is shown, and nothing is written to the registry.
            if (GetLoadBehavior() == 16)
            {
                Messages.ShowWarning(AddinImages.xl_suite, _TalraRen.Localization.ui.msgLoadOnDemandChangingOnNextExcelSession, ProductNameShort);
                this.checkboxLoadOnDemand.Pressed = !pressed;

                return;
            }

            if (adxReg.LoadOnDemand)
            {
                adxUtils.WriteLine("@@@ Ixnenex: Disable LoadOnDemand");
                // Records 3 as the load behavior to apply next. The enable branch records 16
                // instead.
                adxReg.LoadBehaviourNextValue = 3;
                adxReg.LoadOnDemand = false;
                this.checkboxLoadOnDemand.Pressed = false;
                Messages.ShowInformation(AddinImages.xl_suite, _TalraRen.Localization.ui.msgLoadOnDemandDisable, ProductNameShort);
            }
            else
            {
                adxUtils.WriteLine("@@@ Ixnenex: Enable LoadOnDemand");
                adxReg.LoadBehaviourNextValue = 16;
                adxReg.LoadOnDemand = true;
                this.checkboxLoadOnDemand.Pressed = true;
                Messages.ShowInformation(AddinImages.xl_suite, _TalraRen.Localization.ui.msgLoadOnDemandDisable, ProductNameShort);
            }

            // Marks that the user made the choice, whichever direction was taken.
            adxReg.LoadOnDemand_UserChanged = true;
        }

		/// <summary>
		/// Toggles the xlam helper add-in based on the stored EnableXlamAddin flag. Turning it off
		/// removes the add-in if its macro is present. Turning it on installs it when missing, and
		/// each successful path ends by asking the user to restart Excel.
		/// </summary>
		private void onClickCheckboxLoadXlam(object sender, IRibbonControl control, bool pressed)
		{
            if (adxReg.EnableXlamAddin)
            {
                adxUtils.WriteLine("@@@ Ixnenex: Disable XlamAddin");
                UseVBA = false;
                adxReg.EnableXlamAddin = false;
                this.checkboxLoadXlam.Pressed = false;
                adxUtils.WriteLine("@@@ Ixnenex: NOT UseVBA");
                // Removal only happens when the macro is reachable for this add-in's timestamped
                // ProgID. A soft turn-off is tried first, and only if it fails is the add-in
                // unregistered and its file and folder deleted.
                if (XlamAddinUtils.IxneNexMacroAvailable(GetProgIDWithTimeStamp()))
                {
                    adxUtils.WriteLine("@@@ Ixnenex: Unregister XlamAddin");
                    if (!XlamAddinUtils.XlamAddinTurnItOff())
                    {
                        XlamAddinUtils.UnregisterXlamAddin();
                        XlamAddinUtils.XlamAddinDeleteFileAndFolder();
                    }
                    Logger.AddMessage("onClickCheckboxLoadXlam UseVBA=" + UseVBA.ToString());
                }
                Messages.ShowInformation(AddinImages.xl_suite, _TalraRen.Localization.ui.msgRestartExcel, ProductNameShort);
            }
            else
            {
                adxUtils.WriteLine("@@@ Ixnenex: Enable XlamAddin");
                // The state is cleared before the editing checks, so an early return while a cell
                // or sheet name is being edited leaves the add-in recorded as off with the
                // checkbox unpressed.
                UseVBA = false;
                adxReg.EnableXlamAddin = false;
                this.checkboxLoadXlam.Pressed = false;
                if (adxRangeUtils.IsEditingCell) { Messages.ShowWarning(AddinImages.xl_suite, _TalraRen.Localization.ui.msgEditingCell, ProductNameShort); return; }
                if (adxRangeUtils.IsEditingSheetName) { Messages.ShowWarning(AddinImages.xl_suite, _TalraRen.Localization.ui.msgEditingSheetName, ProductNameShort); return; }

                UseVBA = true;
                adxReg.EnableXlamAddin = true;
                this.checkboxLoadXlam.Pressed = true;
                adxUtils.WriteLine("@@@ Ixnenex: UseVBA");
                Logger.AddMessage("onClickCheckboxLoadXlam try UseVBA");
                // Only when the macro is not already available is any stale registration removed
                // and a fresh install done. The install's result becomes the new UseVBA value.
                if (!XlamAddinUtils.IxneNexMacroAvailable(GetProgIDWithTimeStamp()))
                {
                    adxUtils.WriteLine("@@@ Ixnenex: Register XlamAddin");
                    XlamAddinUtils.UnregisterXlamAddin();
                    UseVBA = XlamAddinUtils.InstallXlamAddin(AddinImages.xl_suite, ProductNameShort, GetProgIDWithTimeStamp());
                    adxUtils.WriteLine("@@@ Ixnenex: Register UDF");
                    Logger.AddMessage("onClickCheckboxLoadXlam UseVBA=" + UseVBA.ToString());
                }
                // A failed install rolls the registry flag and checkbox back to off and skips the
                // restart message.
                if (!UseVBA)
                {
                    adxReg.EnableXlamAddin = false;
                    this.checkboxLoadXlam.Pressed = false;
                    return;
                }
                Messages.ShowInformation(AddinImages.xl_suite, _TalraRen.Localization.ui.msgRestartExcel, ProductNameShort);
            }
		}

        // Regex functions check
        public static bool _regexFunctionsSupported = false;
        /// <summary>
        /// Evaluates the check lazily on first read, then returns the cached static result. Because
        /// both fields are static and public, the check runs once per process unless
        /// _regexFunctionsCheckPerformed is reset externally.
        /// </summary>
        public bool BuiltinRegexFunctionsSupported
        {
            get
            {
                if (!_regexFunctionsCheckPerformed)
                {
                    CheckRegexFunctionSupport();
                    _regexFunctionsCheckPerformed = true;
                }
                return _regexFunctionsSupported; 
            }
        }
        public static bool _regexFunctionsCheckPerformed = false;
        /// <summary>
        /// Asks the running Excel to evaluate a REGEXTEST call. Support counts only when the result
        /// text is TRUE, compared case-insensitively. An unsupported function yields an error value
        /// whose text is not TRUE, and any exception during evaluation also gives false.
        /// </summary>
        private static void CheckRegexFunctionSupport()
        {
            try
            {
                _regexFunctionsSupported = adxExcelUtils.Application.excelApp.Evaluate("REGEXTEST(\"a$\",\".*\\$+.*\",FALSE)").ToString().ToUpper() == "TRUE";
            }
            catch
            {
                _regexFunctionsSupported = false;
            }
        }
    }

    /// <summary>
    /// Wraps one registry key for the add-in's settings. Each property reads or writes a single
    /// named value. Boolean settings are written as DWORD through Convert.ToInt16, so true becomes
    /// 1 and false becomes 0. On read, any non-zero number is true, and a missing value falls back
    /// to the default passed to GetValue.
    /// </summary>
    public class adxRegistry
    {
        private Microsoft.Win32.RegistryKey RegKey;

        /// <summary>
        /// CreateSubKey opens the key if it exists or creates it under HKEY_CURRENT_USER, so every
        /// later GetValue and SetValue call has a live key.
        /// </summary>
        public adxRegistry(string ARegistryPath)
        {
            if (RegKey == null)
                RegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ARegistryPath);
        }

        public void DeleteAddinsActivity()
        {
            // Passing false means a missing value is ignored instead of throwing.
            RegKey.DeleteValue("AddinsActivity", false);
        }

        public void DeleteAddinGroupsActivity()
        {
            RegKey.DeleteValue("AddinGroupsActivity", false);
        }

        /// <summary>
        /// Serialises the dictionary as key:value pairs joined by commas, with the trailing comma
        /// trimmed. For example, {A=true, B=false} becomes "A:True,B:False", and an empty
        /// dictionary becomes an empty string.
        /// </summary>
        private string GetString(Dictionary<string, bool> d)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (var pair in d)
                s.Append(pair.Key).Append(":").Append(pair.Value).Append(',');
            return s.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Parses the GetString format back into a dictionary. A null or empty string returns null
        /// rather than an empty dictionary.
        /// </summary>
        private Dictionary<string, bool> GetDict(string f)
        {
            Dictionary<string, bool> d = null;
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (!String.IsNullOrEmpty(f))
                {
                    d = new Dictionary<string, bool>();
                    // Splitting on both separators yields a flat list that alternates key, value.
                    // "A:True,B:False" gives [A, True, B, False], read two at a time. Empty pieces
                    // are dropped, so doubled commas do not shift the pairing.
                    string[] ss = f.Split(new char[] { ':', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ss.Length; i += 2)
                    {
                        string key = ss[i];
                        string vs = ss[i + 1];
                        bool v = true;
                        try
                        {
                            // bool.Parse ignores case. Any unparsable text falls back to true, so
                            // "B:x" yields B=true.
                            v = bool.Parse(vs);
                        }
                        catch
                        {
                            v = true;
                        }

                        // A repeated key keeps the last value seen in the string.
                        if (d.ContainsKey(key))
                            d[key] = v;
                        else
                            d.Add(key, v);
                    }

                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return d;
        }

        public Dictionary<string, bool> AddinsActivity
        {
            get
            {
                // GetValue returns null when the value is absent, which GetDict turns into a null
                // dictionary.
                return GetDict((string)RegKey.GetValue("AddinsActivity"));
            }
            set
            {
                RegKey.SetValue("AddinsActivity", GetString(value), Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public int frmWidth
        {
            get
            {
                // The defaults are strings, and Convert.ToInt32 turns them into 351 and 478 when
                // no width or height has been stored yet.
                return Convert.ToInt32(RegKey.GetValue("frmWidth", "351"));
            }
            set
            {
                RegKey.SetValue("frmWidth", value, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public int frmHeight
        {
            get
            {
                return Convert.ToInt32(RegKey.GetValue("frmHeight", "478"));
            }
            set
            {
                RegKey.SetValue("frmHeight", value, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public bool checkForUpdatesAtStartup
        {
            get
            {
                // Defaults to on when the value has never been written: Convert.ToInt16(true) is
                // 1, which converts back to true.
                return Convert.ToBoolean( RegKey.GetValue("checkForUpdatesAtStartup", Convert.ToInt16(true)));

            }
            set
            {
                RegKey.SetValue("checkForUpdatesAtStartup", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public int crtCount
        {
            get
            {
                return Convert.ToInt32(RegKey.GetValue("crtCount", 0));

            }
            set
            {
                RegKey.SetValue("crtCount", value, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public bool crt
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("crt", Convert.ToInt16(false)));

            }
            set
            {
                RegKey.SetValue("crt", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// The caller supplies the fallback, so an absent UnmanagedHooks value returns defaultValue
        /// unchanged.
        /// </summary>
        public bool GetUnmanagedHooks(bool defaultValue)
        {
            return Convert.ToBoolean(RegKey.GetValue("UnmanagedHooks", Convert.ToInt16(defaultValue)));

        }


        public bool DontShowExcelInteropsStartupProblem
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("DontShowExcelInteropsStartupProblem", Convert.ToInt16(false)));

            }
            set
            {
                RegKey.SetValue("DontShowExcelInteropsStartupProblem", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        
        public bool runUpdateAsAdministrator
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("runUpdateAsAdministrator", Convert.ToInt16(false)));

            }
            set
            {
                RegKey.SetValue("runUpdateAsAdministrator", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }
        public string ProductUpdatesUrl
        {
            get
            {
                // An absent value yields an empty string rather than null.
                return Convert.ToString(RegKey.GetValue("ProductUpdatesUrl", ""));

            }
            set
            {
                RegKey.SetValue("ProductUpdatesUrl", value, Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public string ProductUpdatesTempPath
        {
            get
            {
                return Convert.ToString(RegKey.GetValue("ProductUpdatesTempPath", ""));

            }
            set
            {
                RegKey.SetValue("ProductUpdatesTempPath", value, Microsoft.Win32.RegistryValueKind.String);
            }
        }
        public bool EnableStatistic
        {
            get
            {
                // The registry value name is lower-camel enableStatistic, which differs from the
                // property name. Renaming it would orphan existing stored settings.
                return Convert.ToBoolean(RegKey.GetValue("enableStatistic", Convert.ToInt16(true)));

            }
            set
            {
                RegKey.SetValue("enableStatistic", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public bool LoadOnDemand
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("LoadOnDemand", Convert.ToInt16(false)));

            }
            set
            {
                RegKey.SetValue("LoadOnDemand", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public bool LoadOnDemand_UserChanged
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("LoadOnDemand_UserChanged", Convert.ToInt16(false)));

            }
            set
            {
                RegKey.SetValue("LoadOnDemand_UserChanged", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

		public bool EnableXlamAddin
		{
			get
			{
				// Stored under enableXlamAddin, so the name lookup is case-insensitive on Windows
				// but existing data is keyed by this spelling.
				return Convert.ToBoolean(RegKey.GetValue("enableXlamAddin", Convert.ToInt16(false)));

			}
			set
			{
				RegKey.SetValue("enableXlamAddin", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
			}
		}

        public bool UseVBA
        {
            get
            {
                // Defaults to true when absent, unlike most flags here.
                return Convert.ToBoolean(RegKey.GetValue("UseVBA", Convert.ToInt16(true)));

            }
            set
            {
                RegKey.SetValue("UseVBA", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }
        public bool MeasureTime
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("MeasureTime", Convert.ToInt16(false)));

            }
            set
            {
                RegKey.SetValue("MeasureTime", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }
		public bool FastShutdown
		{
			get
			{
				return Convert.ToBoolean(RegKey.GetValue("FastShutdown", Convert.ToInt16(false)));

			}
			set
			{
				RegKey.SetValue("FastShutdown", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
			}
		}

        public bool startDownloaderToShowNewVersionAtStartup
        {
            get
            {
                string valueName = "startDownloaderToShowNewVersionAtStartup";


                // Seeds a missing value with false so that it exists in the registry after the
                // first read. The read that follows then returns false.
                if  (RegKey.GetValue(valueName) == null)
                {
                    RegKey.SetValue(valueName, false, Microsoft.Win32.RegistryValueKind.DWord);
                }

                return Convert.ToBoolean(RegKey.GetValue(valueName, Convert.ToInt16(false)));

            }
            set
            {
                RegKey.SetValue("startDownloaderToShowNewVersionAtStartup", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public bool clickTwice
        {
            get
            {
                string valueName = "clickTwice";

                
                // Same seeding pattern as above: the first read of a missing clickTwice value
                // writes false before returning it.
                if (RegKey.GetValue(valueName) == null)
                {
                    RegKey.SetValue(valueName, false, Microsoft.Win32.RegistryValueKind.DWord);
                }

                return Convert.ToBoolean(RegKey.GetValue(valueName, Convert.ToInt16(false)));
            }
            set
            {
                RegKey.SetValue("clickTwice", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

		public bool updateWhenOkClicked
		{
			get
			{
                return Convert.ToBoolean(RegKey.GetValue("updateWhenOkClicked", Convert.ToInt16(false)));
            }
			set
			{
				RegKey.SetValue("updateWhenOkClicked", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
			}
		}


		public bool CheckOnlyRelease
		{
			get
			{
                return Convert.ToBoolean(RegKey.GetValue("CheckOnlyRelease", Convert.ToInt16(true)));
            }
			set
			{
				RegKey.SetValue("CheckOnlyRelease", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
			}
		}

        public bool chShowMessageFirstStart
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("chShowMessageFirstStart", Convert.ToInt16(true)));
            }
            set
            {
                RegKey.SetValue("chShowMessageFirstStart", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public bool chFirstStart
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("chFirstStart", Convert.ToInt16(true)));
            }
            set
            {
                RegKey.SetValue("chFirstStart", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public bool isAddInInstalled
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("IsAddInInstalled", Convert.ToInt16(false)));
            }
            set
            {
                RegKey.SetValue("IsAddInInstalled", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Returns 0 until a ribbon toggle stores 3 or 16.
        /// </summary>
        public int LoadBehaviourNextValue
        {
            get
            {
                return Convert.ToInt32(RegKey.GetValue("LoadBehaviourNextValue", 0));
            }
            set
            {
                RegKey.SetValue("LoadBehaviourNextValue", value, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }


        public string CultureName
        {
            get
            {
                // Both a missing value and an empty stored string resolve to en-US, so callers
                // always receive a non-empty culture name.
                string cultureId = Convert.ToString(RegKey.GetValue("CultureName", "en-US"));
                if (cultureId.Length == 0) 
                {
                    adxUtils.WriteLine("@@@ Collection.CultureName is empty");
                    cultureId = "en-US";
                }
                adxUtils.WriteLine("@@@ Get Collection.CultureName" + cultureId);
                return cultureId;
            }
            set
            {
                // Convert.ToString turns a null value into an empty string, which the getter then
                // reads back as en-US.
                RegKey.SetValue("CultureName", Convert.ToString(value), Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public bool WelcomeTourShown
		{
			get
			{
				return Convert.ToBoolean(RegKey.GetValue("WelcomeTourShown", Convert.ToInt16(false)));
			}
			set
			{
				RegKey.SetValue("WelcomeTourShown", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
			}
		}

        public bool UseRoamingProfile
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("UseRoamingProfile", Convert.ToInt16(false)));
            }
            set
            {
                RegKey.SetValue("UseRoamingProfile", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public string RoamingProfilePath
        {
            get
            {
                return Convert.ToString(RegKey.GetValue("RoamingProfilePath", string.Empty));
            }
            set
            {
                RegKey.SetValue("RoamingProfilePath", value, Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public bool WasDisabledXlamAddin
        {
            get
            {
                return Convert.ToBoolean(RegKey.GetValue("WasDisabledXlamAddin", Convert.ToInt16(false)));
            }
            set
            {
                RegKey.SetValue("WasDisabledXlamAddin", Convert.ToInt16(value), Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Kept as free-form strings under the short value names Startup1 and Startup2.
        /// </summary>
        public string StartupPerformanceIndicator1
        {
            get
            {
                return Convert.ToString(RegKey.GetValue("Startup1", string.Empty));
            }
            set
            {
                RegKey.SetValue("Startup1", value, Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public string StartupPerformanceIndicator2
        {
            get
            {
                return Convert.ToString(RegKey.GetValue("Startup2", string.Empty));
            }
            set
            {
                RegKey.SetValue("Startup2", value, Microsoft.Win32.RegistryValueKind.String);
            }
        }


    }

    // Thread consts for Pro Collection
    public static class Consts
    {
        /// <summary>
        /// A compile-time constant, so referencing code has true baked in at build time.
        /// </summary>
        public const bool ProductCollection_State = true;

        /// <summary>
        /// Builds a new properties object on each call. The same strings ResourceManager is passed
        /// for both resource arguments, together with the executing assembly and the suite image.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties pr = new AdxThreadInfoProperties();

            Type product = typeof(AdxProColThread.ProColPersonalThread25Class);

            pr.Init(
                product,
                _TalraRen.Localization.strings.ResourceManager,
                _TalraRen.Localization.strings.ResourceManager,
                System.Reflection.Assembly.GetExecutingAssembly(),
                AddinImages.xl_suite,
                IxnenexAddinBuyNowUrlCode.None
                );

            return pr;
        }

        /// <summary>
        /// Resolves to the folder holding the assembly that defines Consts, not to the temp-path
        /// logs folder opened from the ribbon.
        /// </summary>
        public static string LoggingDirectory
        {
            get { return adxUtils.GetAssemblyDirectory(typeof(Consts).Assembly); }
        }

        /// <summary>
        /// Plain data holder describing one ribbon entry and its group, with its visibility and a
        /// flag telling buttons apart from other entries.
        /// </summary>
        public class ButtonInGroup
        {
            public string AddinName;
            public string ButtonName;
            public string ButtonID;
            public string GroupName;
            public bool Visible;
            public bool IsButton;

            public ButtonInGroup(string addinName, string buttonName, string buttonId, string groupName, bool visible, bool isbutton)
            {
                this.AddinName = addinName;
                this.ButtonName = buttonName;
                this.ButtonID = buttonId;
                this.GroupName = groupName;
                this.Visible = visible;
                this.IsButton = isbutton;
            }
        }

        /// <summary>
        /// Untyped ArrayList with a typed indexer on top. Only ButtonInGroup items should be added,
        /// because the indexer's cast throws InvalidCastException on reading anything else.
        /// </summary>
        public class ButtonInGroups : System.Collections.ArrayList
        {
            public new ButtonInGroup this[int index]
            {
                get
                {
                    return (ButtonInGroup)base[index];
                }
                set
                {
                    base[index] = (Object)value;
                }

            }

            public void AddResult(ButtonInGroup value)
            {
                this.Add(value);
            }
        }
    }


#region Ribbon

    /// <summary>
    /// Minimal IRibbonControl built in code, letting ribbon callbacks be invoked without a real
    /// control. Members are implemented explicitly, so the values can only be read through the
    /// interface.
    /// </summary>
    public class RibbonControl : IRibbonControl
    {
        string id;
        string tag;
        object context;

        public RibbonControl(string id, string tag, object context)
        {
            this.id = id;
            this.tag = tag;
            this.context = context;
        }

        #region IRibbonControl Members

        object IRibbonControl.Context
        {
            get { return this.context; }
        }

        string IRibbonControl.Id
        {
            get { return this.id; }
        }

        string IRibbonControl.Tag
        {
            get { return this.tag; }
        }

        #endregion
    }

#endregion


#region MeashureTime

    /// <summary>
    /// Times the span between construction and Dispose, for use in a using block. The caption is
    /// always written at construction, but the elapsed time is logged only when measureTime is
    /// true.
    /// </summary>
    public class MeashureTime : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so timing starts the moment the
        /// object is created.
        /// </summary>
        private DateTime start = DateTime.UtcNow;
		private Logger logger;
		private string caption;
		private bool measureTime;
		public MeashureTime(bool measureTime, Logger logger, string caption)
        {
			this.logger = logger;
			this.caption = caption;
			this.measureTime = measureTime;

			adxUtils.WriteLine("@@@" + string.Format("Ixnenex: {0}", caption));
        }
		public void Dispose()
		{
			if (measureTime)
			{
				// The c format gives the constant TimeSpan form. For example, 1.25 seconds prints
				// as 00:00:01.2500000.
				TimeSpan total = DateTime.UtcNow - start;
				adxUtils.WriteLine("@@@" + string.Format("Ixnenex: Time of {0} {1:c}", caption, total));
				logger.AddMessage(string.Format("Ixnenex: Time of {0} {1:c}", caption, total));
			}
		}
    }

#endregion

}
