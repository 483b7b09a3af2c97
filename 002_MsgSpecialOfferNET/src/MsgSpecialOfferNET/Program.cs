/*
 * Runs as a command-line helper around the install and uninstall of an Excel add-in. Main rejoins
 * marker-quoted arguments and reads the operation, add-in, edition, target folder and UI level
 * from them. It then formats a URL from a localized template with query text from GetParams or
 * GetParams2, and opens it through the shell unless the UI level is "2". Uninstall paths also
 * reset the statistic file when it exists. After that, for every operation, Main deletes the
 * suite's XLAM entries (and, except on install, its UDF entries) from Excel's per-user registry,
 * renumbers the remaining OPEN values when any were removed, and clears the XLAM flag in the
 * suite's options key.
 */
using ObroVik.AddIns.Common;
using AddIns.Templates.Statistic;
using SyteRen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace MsgSpecialOfferNET
{
    class Program
    {
        /// <summary>
        /// Names the per-user settings branch used in three places: adxUtils.Initialize, the HKCU
        /// Performance\Options path read on uninstall, and the options key whose XLAM flag Main
        /// clears at the end.
        /// </summary>
        internal static string UserSettingsRegistryName = "Ixnenex Ultimate Suite for Microsoft Excel";

        /// <summary>
        /// This and IxnenexUDF are substrings looked for in Excel's OPEN value data and Add-in
        /// Manager value names; a match marks that entry for deletion.
        /// </summary>
        private static string IxnenexSuiteForExcelxlam = "IxnenexSuiteForExcel.xlam";
        private static string IxnenexUDF = "IxnenexUDF";

        /// <summary>
        /// Only the 2-, 3- and 5-argument forms of Main set this; when it stays null, both
        /// uninstall paths fall back to the link without statistics.
        /// </summary>
        internal static string TARGETDIR = null;
        /// <summary>
        /// Only the 5-argument form sets this; while it is null it differs from "2", so URLs are
        /// opened.
        /// </summary>
        internal static string UiLevel = null;

        private static ObroVik.AddIns.Common.Logger logger = null;

        /// <summary>
        /// Builds the logger on first access so that every method shares one instance, tagged with
        /// the localized product name and this assembly's version.
        /// </summary>
        public static ObroVik.AddIns.Common.Logger Logger
        {
            get
            {
                if (logger == null)
                    logger = new ObroVik.AddIns.Common.Logger(Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), true, true);
                return logger;
            }
        }


        static void Main(string[] args)
        {
            // Treats a registry string as true when its last character is an odd digit: "1047"
            // ends in '7' and gives true, "10" ends in '0' and gives false. An empty string makes
            // the index -1 throw, and the catch leaves lastChar at '0', so the result is false;
            // letters give false too.
            bool getBoolean(string value)
            {
                char lastChar = '0';
                try
                {
                    lastChar = value[value.Length - 1];
                }
                catch (Exception ex)
                {
                    adxUtils.WriteLine("@@@Ixnenex: GetActivationInfoFromRegistry. Exception: " + ex.Message);
                    Logger.AddException("getBoolean", ex);
                }
                switch (lastChar)
                {
                    case '1':
                    case '3':
                    case '5':
                    case '7':
                    case '9':
                        return true;
                    default:
                        return false;
                }
            }

            // Reads the Debug flag first, so adxUtils.WriteLine output is switched on or off
            // before anything below writes to it.
            adxUtils.Initialize(UserSettingsRegistryName);

            // Rejoins pieces the shell split apart. A piece starting with "L:L" opens a group and
            // the piece ending with "L:L" closes it; the pieces are joined with single spaces and
            // the markers are dropped. So "L:LC:\Program" and "FilesL:L" become one argument
            // "C:\Program Files". Nothing is added while a group is open, so a group that never
            // closes is lost. "L:LabcL:L" becomes "abc".
            var argsList = new List<string>();
            {
                bool not_finish = false;
                bool last = false;
                string param = "";
                foreach (string st in args)
                {
                    string st2 = st;
                    if (st.StartsWith("L:L"))
                    {
                        not_finish = true;
                        last = false;
                        param = "";
                        st2 = st.Substring(3, st.Length - 3);
                    }
                    if (not_finish)
                    {
                        if (st2.EndsWith("L:L"))
                        {
                            not_finish = false;
                            st2 = st2.Substring(0, st2.Length - 3);
                            last = true;
                        }
                        // The trailing space is left off only for the closing piece; st2 then
                        // holds the whole joined text, which is added once not_finish is false.
                        param += st2 + (last ? "" : " ");
                        st2 = param;
                    }
                    if (!not_finish)
                        argsList.Add(st2);
                }
            }
            var args2 = argsList.ToArray();

            foreach (var arg in args2)
                Logger.AddMessage("Input args: " + arg);

            // These defaults stand unless an argument overrides them; with no arguments the
            // default add-in is uninstalled with no target folder, which uses the link without
            // statistics.
            Operation operation = Operation.uninstall;
            try
            {
                Addin addin = Addin.UlitmateSuite;
                Edition edition = Edition.personal;

                // Argument forms by count: 1 is the add-in; 2 is the add-in plus a braced folder,
                // or an operation plus the add-in; 3 is operation, add-in and folder; 5 adds
                // edition and UI level. Any other count keeps all defaults.
                if (args2.Length != 0)
                {
                    if (args2.Length == 1)
                        addin = Fabric.GetAddin(args2[0]);

                    if (args2.Length == 2)
                    {
                        if (args2[1].StartsWith("{")) // old uninstall format
                        {
                            addin = Fabric.GetAddin(args2[0]);
                            // Drops the first and last characters, so "{C:\Dir}" gives "C:\Dir".
                            TARGETDIR = args2[1].Substring(1, args2[1].Length - 2);
                        }
                        else // install format
                        {
                            // When parsing fails, Enum.TryParse sets the out value to the enum's
                            // zero value rather than keeping the earlier default; the same holds
                            // for the later operation and edition parses.
                            Enum.TryParse(args2[0], out operation);
                            addin = Fabric.GetAddin(args2[1]);
                        }
                    }

                    if (args2.Length == 3)
                    {
                        Enum.TryParse(args2[0], out operation);
                        addin = Fabric.GetAddin(args2[1]);
                        TARGETDIR = args2[2];
                    }

                    if (args2.Length == 5)
                    {
                        Enum.TryParse(args2[0], out operation);
                        addin = Fabric.GetAddin(args2[1]);
                        Enum.TryParse(args2[2], out edition);
                        TARGETDIR = args2[3];
                        UiLevel = args2[4];
                    }
                }

                Logger.AddMessage("input op: " + operation.ToString());
                Logger.AddMessage("input dir: " + ((TARGETDIR == null) ? "null" : TARGETDIR));

                if (operation == Operation.install)
                {
                    string url = "";
                    url = string.Format(Localization.strings.xlsuiteInstallLink2025, GetParams(edition, TARGETDIR));
                    // UiLevel "2" skips the launch; any other value, including null, opens the
                    // URL.
                    if (UiLevel != "2")
                    {
                        // The template has one slot; GetParams
                        // returns the whole query text for it.
                        url = Uri.EscapeUriString(url);
                        Process process = new Process();
                        try
                        {
                            // Configure the process using the StartInfo properties.
                            process.StartInfo.UseShellExecute = true;
                            process.StartInfo.FileName = url;
                            // With shell execution on, a URL given as FileName is opened by its
                            // registered handler. A launch failure is logged here and does not
                            // stop the registry cleanup at the end of Main.
                            process.Start();
                        }
                        catch (Exception ex)
                        {
                            adxUtils.WriteLine("@@@ " + ex.Message);
                            Logger.AddException("Main", ex);
                        }
                    }
                }
                else if (operation == Operation.uninstall)
                {
                    // Loaded up front so the reset below can test ExistsStatisticFile; this path
                    // passes true to GetJSON, and the no-statistic path passes false.
                    Statistic statistic = Statistic.GetFromFileWhenDeinstall(addin);
                    statistic.GetJSON(true);

                    string url = null;
                    // With no target folder, the generic link is used. With one, the link carries
                    // activation and certificate fields taken from the Startup1 and Startup2
                    // values, read only when UiLevel is not "2"; otherwise url stays null and
                    // nothing is opened.
                    if (TARGETDIR == null)
                    {
                        url = string.Format(Localization.strings.UninstallLinkWithoutStatistic, Localization.strings.xlsuiteLinkProduct);
                    }
                    else
                    {
                        if (UiLevel != "2")
                        {
                            Logger.AddMessage("Working");
                            RegistryKey key = null;
                            try
                            {
                                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Ixnenex\UserSettings\" + UserSettingsRegistryName + @"\Performance\Options", false);
                            }
                            catch
                            {
                                key = null;
                            }
                            // A missing value sets null1 or null2, so GetParams2 reports "unknown"
                            // or "u" instead of a guessed state; a present value goes through
                            // getBoolean. For example, Startup1 "23" and no Startup2 give
                            // activated and crt:u.
                            if (key != null)
                            {
                                bool null1 = false;
                                bool null2 = false;
                                String fc1 = String.Empty;
                                if (key.GetValue("Startup1") != null)
                                    fc1 = System.Convert.ToString(key.GetValue("Startup1"));
                                else
                                {
                                    fc1 = "n";
                                    null1 = true;
                                }
                                String fc2 = String.Empty;
                                if (key.GetValue("Startup2") != null)
                                    fc2 = System.Convert.ToString(key.GetValue("Startup2"));
                                else
                                {
                                    fc2 = "n";
                                    null2 = true;
                                }

                                bool b1 = false;
                                if (!null1)
                                    b1 = getBoolean(fc1);
                                bool b2 = false;
                                if (!null2)
                                    b2 = getBoolean(fc2);
                                url = string.Format(Localization.strings.xlSuiteUninstall2025_Statistics, GetParams2(edition, TARGETDIR, b1, b2, null1, null2));
                            }
                            else
                            {
                                Logger.AddMessage("no regKey");
                                // Passing true for both missing flags makes the query report
                                // activation "unknown" and crt "u".
                                url = string.Format(Localization.strings.xlSuiteUninstall2025_Statistics, GetParams2(edition, TARGETDIR, true, true, true, true));
                            }
                        }
                    }

                    if (url != null)
                    {
                        // Escaping turns spaces and similar characters in the formatted text into
                        // percent escapes before the shell opens it.
                        url = Uri.EscapeUriString(url);
                        Process.Start(url);
                    }

                    // Resets the statistic file by clearing its add-in list, restarting Start at
                    // the current time and saving. On this path it runs even when UiLevel is "2".
                    if (statistic.ExistsStatisticFile)
                    {
                        Logger.AddMessage("Statistic");
                        statistic.Addins.Clear();
                        statistic.Start = DateTime.Now;
                        statistic.Save();
                    }
                }
                else if (operation == Operation.uninstall_without_statistic)
                {
                    // Follows the uninstall flow with the NoStatistics template, with two
                    // differences: the registry is read whatever UiLevel is, and opening the URL
                    // and resetting the statistic file both happen only when UiLevel is not "2".
                    Statistic statistic = Statistic.GetFromFileWhenDeinstall(addin);
                    statistic.GetJSON(false);

                    string url = null;
                    if (TARGETDIR == null)
                        url = string.Format(Localization.strings.UninstallLinkWithoutStatistic, Localization.strings.xlsuiteLinkProduct);
                    else
                    {
                        Logger.AddMessage("3");
                        RegistryKey key = null;
                        try
                        {
                            key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Ixnenex\UserSettings\" + UserSettingsRegistryName + @"\Performance\Options", false);
                        }
                        catch
                        {
                            key = null;
                        }
                        if (key != null)
                        {
                            bool null1 = false;
                            bool null2 = false;
                            String fc1 = String.Empty;
                            if (key.GetValue("Startup1") != null)
                                fc1 = System.Convert.ToString(key.GetValue("Startup1"));
                            else
                            {
                                fc1 = "n";
                                null1 = true;
                            }
                            String fc2 = String.Empty;
                            if (key.GetValue("Startup2") != null)
                                fc2 = System.Convert.ToString(key.GetValue("Startup2"));
                            else
                            {
                                fc2 = "n";
                                null2 = true;
                            }

                            bool b1 = false;
                            if (!null1)
                                b1 = getBoolean(fc1);
                            bool b2 = false;
                            if (!null2)
                                b2 = getBoolean(fc2);
                            url = string.Format(Localization.strings.xlSuiteUninstall2025_NoStatistics, GetParams2(edition, TARGETDIR, b1, b2, null1, null2));
                        }
                        else
                        {
                            Logger.AddMessage("no regKey");
                            url = string.Format(Localization.strings.xlSuiteUninstall2025_NoStatistics, GetParams2(edition, TARGETDIR, true, true, true, true));
                        }
                    }

                    if (UiLevel != "2")
                    {
                        Logger.AddMessage("Working");
                        url = Uri.EscapeUriString(url);
                        Process.Start(url);

                        if (statistic.ExistsStatisticFile)
                        {
                            Logger.AddMessage("Statistic");
                            statistic.Addins.Clear();
                            statistic.Start = DateTime.Now;
                            statistic.Save();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                adxUtils.WriteLine("@@@ Main: " + ex.Message);
                Logger.AddException("Main", ex);
            }

            // Kept in its own try so this cleanup still runs when the URL or statistic steps above
            // throw; it runs for install as well.
            try
            {
                UnregisterExcelXLAMAddin(operation);

                // Writes the enableXlamAddin DWORD as 0 only when it currently reads true; a
                // missing key reads false, so nothing is written.
                adxRegistry regAbl = new adxRegistry(ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(UserSettingsRegistryName));
                if (regAbl.EnableXlamAddin)
                {
                    Logger.AddMessage("Turn XLAM add-in off");
                    regAbl.EnableXlamAddin = false;
                }
            }
            catch (Exception ex)
            {
                adxUtils.WriteLine("@@@ Main: " + ex.Message);
                Logger.AddException("Main", ex);
            }
        }

        /// <summary>
        /// Renumbers the OPEN values only when at least one was deleted, so an untouched list keeps
        /// its order; errors are logged and not rethrown.
        /// </summary>
        static void UnregisterExcelXLAMAddin(Operation operation)
        {
            try
            {
                if (DoUnregisterExcelXLAMandUDFAddin(operation))
                    SortExcelAddins();
            }
            catch (System.Exception ex)
            {
                adxUtils.WriteLine("!!! UngeristerExcelXLAMAddin error: " + ex.Message);
                Logger.AddException("UnregisterExcelXLAMAddin", ex);
            }
        }

        /// <summary>
        /// Finds Excel's major version, opens that version's per-user Options and Add-in Manager
        /// keys for writing and deletes the suite's entries. It returns true only when an OPEN
        /// value in Options was removed; Add-in Manager deletions are not counted.
        /// </summary>
        public static bool DoUnregisterExcelXLAMandUDFAddin(Operation operation)
        {
            int counter = 0;
            string excelVersion = "16";
            RegistryKey excelVersionKey = null;

            string openValue = string.Empty;

            try
            {
                // When a key in this chain is missing, OpenSubKey returns null and the next call
                // on it throws. The catch turns that into a null key, so the default "16" is used.
                excelVersionKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Classes").OpenSubKey("Excel.Application").OpenSubKey("CurVer");
            }
            catch (System.Exception ex)
            {
                adxUtils.WriteLine("!!! DoUnregisterExcelXLAMandUDFAddin excelVersionKey error: " + ex.Message);
                Logger.AddException("DoUnregisterExcelXLAMandUDFAddin 1", ex);
                excelVersionKey = null;
            }
            if (excelVersionKey != null)
            {
                // Takes the first run of digits in the CurVer default value, so
                // "Excel.Application.16" gives "16" and then "16.0" below.
                String str = Convert.ToString(excelVersionKey.GetValue(String.Empty));
                Regex regex = new Regex(@"(\d{1,})");
                Match match = regex.Match(str);
                if (match.Success)
                    excelVersion = match.Value;
            }
            if (excelVersion.Length > 0)
                excelVersion += ".0";

            RegistryKey excelOptionsKey = null;
            try
            {
                // The key is opened writable because matching values are deleted; if any level is
                // missing, the key stays null and the Options scan is skipped.
                excelOptionsKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Microsoft").OpenSubKey("Office").OpenSubKey(excelVersion).OpenSubKey("Excel").OpenSubKey("Options", true);
            }
            catch (System.Exception ex)
            {
                adxUtils.WriteLine("!!! DoUnregisterExcelXLAMandUDFAddin excelOptionsKey error: " + ex.Message);
                Logger.AddException("DoUnregisterExcelXLAMandUDFAddin 2", ex);
                excelOptionsKey = null;
            }
            if (excelOptionsKey != null)
            {
                foreach (string name in excelOptionsKey.GetValueNames())
                {
                    // Only names starting with OPEN are checked, and the match is made on the
                    // value data, not on the name.
                    if (name.StartsWith("OPEN"))
                    {
                        String value = Convert.ToString(excelOptionsKey.GetValue(name));
                        if (value.Contains(IxnenexSuiteForExcelxlam))
                        {
                            Logger.AddMessage("Entry found: " + name);
                            excelOptionsKey.DeleteValue(name);
                            Logger.AddMessage("Entry deleted: " + name);
                            counter++;
                        }

                        // On install only the XLAM entry is removed from Options and the UDF entry
                        // is kept; the other operations remove both.
                        if (operation != Operation.install)
                            if (value.Contains(IxnenexUDF))
                            {
                                Logger.AddMessage("Entry found: " + name);
                                excelOptionsKey.DeleteValue(name);
                                Logger.AddMessage("Entry deleted: " + name);
                                counter++;
                            }
                    }
                }

                excelOptionsKey.Close();
            }

            RegistryKey excelOptionsKeyManager = null;
            try
            {
                // Failures here are not logged. Add-in Manager entries are matched on value names,
                // and both the XLAM and UDF names are removed for every operation.
                excelOptionsKeyManager = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Microsoft").OpenSubKey("Office").OpenSubKey(excelVersion).OpenSubKey("Excel").OpenSubKey("Add-in Manager", true);
            }
            catch
            {
                excelOptionsKeyManager = null;
            }
            if (excelOptionsKeyManager != null)
            {
                foreach (string name in excelOptionsKeyManager.GetValueNames())
                {
                    if (name.Contains(IxnenexSuiteForExcelxlam))
                    {
                        Logger.AddMessage("Add-in Manager XLAM entry found: " + name);
                        excelOptionsKeyManager.DeleteValue(name);
                        Logger.AddMessage("Add-in Manager XLAM entry deleted: " + name);
                    }

                    if (name.Contains(IxnenexUDF))
                    {
                        Logger.AddMessage("Add-in Manager UDF entry found: " + name);
                        excelOptionsKeyManager.DeleteValue(name);
                        Logger.AddMessage("Add-in Manager UDF entry deleted: " + name);
                    }
                }
            }

            return counter > 0;
        }

        /// <summary>
        /// Rewrites every OPEN value in Options as a gap-free run OPEN, OPEN1, OPEN2… in the order
        /// GetValueNames returned them, so survivors named OPEN2 and OPEN5 become OPEN and OPEN1.
        /// The version lookup matches DoUnregisterExcelXLAMandUDFAddin.
        /// </summary>
        public static void SortExcelAddins()
        {
            string excelVersion = "16";
            RegistryKey excelVersionKey = null;

            try
            {
                excelVersionKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Classes").OpenSubKey("Excel.Application").OpenSubKey("CurVer");
            }
            catch
            {
                excelVersionKey = null;
            }

            string openValue = string.Empty;

            if (excelVersionKey != null)
            {
                String str = Convert.ToString(excelVersionKey.GetValue(String.Empty));
                Regex regex = new Regex(@"(\d{1,})");
                Match match = regex.Match(str);
                if (match.Success)
                    excelVersion = match.Value;
            }
            if (excelVersion.Length > 0)
                excelVersion += ".0";

            RegistryKey excelOptionsKey = null;
            try
            {
                Logger.AddMessage("SortExcelAddins. excelVersion=" + excelVersion);
                excelOptionsKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Microsoft").OpenSubKey("Office").OpenSubKey(excelVersion).OpenSubKey("Excel").OpenSubKey("Options", true);
            }
            catch
            {
                excelOptionsKey = null;
            }
            if (excelOptionsKey != null)
            {
                int counter = 0;
                List<string> openValueList = new List<string>();

                // All OPEN values are read and deleted first, so the rewrite cannot collide with
                // an old name that is still present.
                foreach (string name in excelOptionsKey.GetValueNames())
                {
                    if (name.StartsWith("OPEN"))
                    {
                        String value = Convert.ToString(excelOptionsKey.GetValue(name));
                        counter++;
                        openValueList.Add(value);
                        excelOptionsKey.DeleteValue(name);
                    }
                }

                // counter equals the number of collected values, so each is written once, and
                // index 0 gets the bare name OPEN.
                for (int i = 0; i < counter; i++)
                {
                    if (openValueList.Count > 0)
                    {
                        excelOptionsKey.SetValue("OPEN" + ((i == 0) ? string.Empty : Convert.ToString(i)), openValueList[0]);
                        openValueList.RemoveAt(0);
                    }
                }

                excelOptionsKey.Close();
            }
        }

        /// <summary>
        /// Builds the install query text from three parts: the edition with its activation state,
        /// the assembly version as Major.Minor.Build, and crt:y or crt:n from the loader
        /// signatures. An example is
        /// "edition=personal:activated&amp;version=1.2.3&amp;event_details=crt:y". It logs and
        /// returns null if any step throws.
        /// </summary>
        private static string GetParams(Edition edition, string TARGETDIR)
        {
            Logger.AddMessage("GetParams. edition=" + edition.ToString());

            try
            {
                var addin = AddinCommandName.UltimateSuite;
                // The personal edition maps to UltimateSuite and any other edition to
                // UltimateSuiteBusiness.
                if (edition == Edition.personal)
                    addin = AddinCommandName.UltimateSuite;
                else
                    addin = AddinCommandName.UltimateSuiteBusiness;

                ProcessOperation proc = new ProcessOperation(null);
                AddinProtInfo path = proc.GetAddinProtInfo(addin, TARGETDIR);
                Logger.AddMessage("GetParams. addinProtInfo=" + path.FullAddinName);
                Logger.AddMessage("GetParams. addin=" + addin.ToString());

                string crt = GetAdxLoaderCertificate(TARGETDIR);
                Logger.AddMessage("GetParams. crt=" + crt);

                string activated = "unknown";

                RegistryKey key = null;
                try
                {
                    key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\" + path.ProductProtKey, false);
                }
                catch
                {
                    key = null;
                }
                // The result is "activated" only when ProductKey and Key are both present and
                // non-empty, "non-activated" when the key exists but either one is missing or
                // empty, and "unknown" when the key cannot be opened.
                if (key != null)
                {
                    string productKey = string.Empty;
                    if (key.GetValue("ProductKey") != null)
                        productKey = Convert.ToString(key.GetValue("ProductKey"));
                    string licenseKey = string.Empty;
                    if (key.GetValue("Key") != null)
                        licenseKey = Convert.ToString(key.GetValue("Key"));
                    if (String.IsNullOrEmpty(productKey) || String.IsNullOrEmpty(licenseKey))
                        activated = "non-activated";
                    else
                        activated = "activated";
                }
                else
                    Logger.AddMessage("@@@ Ixnenex: GetParams No regKey");

                Logger.AddMessage("GetParams. activated=" + activated);

                Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                string stringVersion = ver.Major.ToString() + "." + ver.Minor.ToString() + "." + ver.Build.ToString();
                Logger.AddMessage("GetParams. stringVersion=" + stringVersion.ToString());

                string parms = string.Format("edition={0}:{1}&version={2}&event_details={3}", edition, activated, stringVersion, "crt:" + crt, GetVersion());
                Logger.AddMessage("params=" + parms);
                return parms;
            }
            catch (System.Exception ex)
            {
                adxUtils.WriteLine("!!! GetParams. Err=" + ex.ToString());
                Logger.AddException("GetParams", ex);
            }
            return null;
        }

        /// <summary>
        /// Builds the same query shape as GetParams from uninstall flags. b3 marks the activation
        /// value missing ("unknown"); otherwise b1 picks activated or non-activated. b4 marks the
        /// certificate value missing ("u"); otherwise b2 picks y or n. With b1 true, b2 false, b3
        /// false and b4 false, the text ends "…:activated&amp;…&amp;event_details=crt:n".
        /// </summary>
        private static string GetParams2(Edition edition, string TARGETDIR, bool b1, bool b2, bool b3, bool b4)
        {
            Logger.AddMessage("GetParams2. edition=" + edition.ToString());

            try
            {
                string activated = "unknown";

                if (!b3)
                {
                    if (!b1)
                        activated = "non-activated";
                    else
                        activated = "activated";
                }
                Logger.AddMessage("GetParams2. activated=" + activated);
                string crt = "u";
                if (!b4)
                    if (b2)
                        crt = "y";
                    else
                        crt = "n";

                Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                string stringVersion = ver.Major.ToString() + "." + ver.Minor.ToString() + "." + ver.Build.ToString();
                Logger.AddMessage("GetParams2. stringVersion=" + stringVersion.ToString());

                string parms = string.Format("edition={0}:{1}&version={2}&event_details={3}", edition, activated, stringVersion, "crt:" + crt, GetVersion());
                Logger.AddMessage("params=" + parms);
                return parms;
            }
            catch (System.Exception ex)
            {
                adxUtils.WriteLine("!!! GetParams2. Err=" + ex.ToString());
                Logger.AddException("GetParams2", ex);
            }
            return null;
        }

        private static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
        }

        /// <summary>
        /// Gives "y" only when adxloader.dll and adxloader64.dll in the target folder both carry a
        /// signature whose certificate verifies. The second file is not checked once the first
        /// fails.
        /// </summary>
        private static string GetAdxLoaderCertificate(string targetdir)
        {
            {
                string dir = targetdir;
                string path1 = string.Empty;
                string path2 = string.Empty;
                path1 = System.IO.Path.Combine(dir, "adxloader.dll");
                path2 = System.IO.Path.Combine(dir, "adxloader64.dll");

                if (CheckCertificates(path1) && CheckCertificates(path2))
                    return "y";
                else
                    return "n";
            }
        }

        private static bool CheckCertificates(string path)
        {
            if (GetCertificate(path) == null)
                return false;
            return true;
        }

        /// <summary>
        /// Returns null in three cases: the file is absent; it has no embedded signature, so
        /// CreateFromSignedFile throws and the catch logs it; or Verify rejects the certificate
        /// chain.
        /// </summary>
        private static X509Certificate2 GetCertificate(string path)
        {
            X509Certificate x509 = null;
            X509Certificate2 x5092 = null;

            if (File.Exists(path))
            {
                try
                {
                    x509 = X509Certificate.CreateFromSignedFile(path);
                    if (x509 == null)
                        return null;
                    x5092 = new X509Certificate2(x509);
                    if (x5092.Verify())
                        return x5092;
                    else
                        return null;
                }
                catch
                {
                    Logger.AddMessage(String.Format("No result for {0}", path));
                    x509 = null;
                }
            }
            else
                Logger.AddMessage(String.Format("File does not exist  {0}", path));

            return x5092;
        }
    }
}
