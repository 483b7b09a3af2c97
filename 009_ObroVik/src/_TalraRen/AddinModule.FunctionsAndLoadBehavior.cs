/*
 * Provides this add-in's Excel worksheet functions and its startup and registry logic. The
 * number-spelling function and the four regex functions accept either an Excel Range or a plain
 * value. The regex functions route through processCell, which reduces the input to a single
 * string, fetches a cached Regex from getRegex, and then runs a lambda specific to each function.
 * The startup handler builds the UDF module, switches the thread culture, reconciles the XLAM
 * add-in with the registry setting, and stores the result of a certificate check. The LoadBehavior
 * methods read the add-in's registry key, falling back from the current-user hive to the
 * local-machine hive, and rewrite it to 3 (load at startup) or to 16 (load first time, then on
 * demand).
 */
namespace _TalraRen;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.MSO;
using ObroVik.XL;

public partial class AddinModule : ADXAddinModule, ObroVik.AddIns.Common.IMainModule, ObroVik.AddIns.Common.IModule
{
    public override System.ComponentModel.IContainer GetContainer()
    {
        // The container is created lazily on first request, and later calls return that same
        // instance.
        if (this.components == null)
        {
            this.components = new System.ComponentModel.Container();
        }

        return this.components;
    }

    /// <summary>
    /// .NET calls this when the assembly is registered for COM. It logs the call and hands the
    /// registration work to the base module.
    /// </summary>
    [System.Runtime.InteropServices.ComRegisterFunctionAttribute]
    public static void AddinRegister(System.Type t)
    {
        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex.AddinModule.AddinRegister");
        Logger.AddMessage("@@@ Ixnenex AddinModule.AddinRegister");
        ADXAddinModule.ADXRegister(t);
    }

    [System.Runtime.InteropServices.ComUnregisterFunctionAttribute]
    public static void AddinUnregister(System.Type t)
    {
        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex.AddinModule.AddinUnregister");
        Logger.AddMessage("@@@ Ixnenex AddinModule.AddinUnregister");
        ADXAddinModule.ADXUnregister(t);
    }

    public override void UninstallControls()
    {
        base.UninstallControls();
    }
    /// <summary>
    /// The "as" cast yields null when the host application is not an Excel application object.
    /// </summary>
    public Microsoft.Office.Interop.Excel._Application ExcelApp
    {
        get
        {
            return this.HostApplication as Microsoft.Office.Interop.Excel._Application;
        }
    }

    public void UndoData(string operationId)
    {
        // Each manager is given the same operation id, so every manager undoes its own part of
        // that operation.
        foreach (var manager in addinManagers)
            manager.Undo(operationId);
    }
    public void SaveData(string operationId)
    {
    }

    public object IxnenexSpellNumber(object number, string currency = "USD", int letter_case = 3,
                                        int decimal_format = 1, bool IncludeZerroCents = false)
    {
        // With no currency there are no cents to spell, so the zero-cents flag is forced off.
        if (currency == "NONE")
            IncludeZerroCents = false;

        object dnumber = null;
        // For a Range, the cell's raw Value2 is spelled rather than its displayed text.
        if (number is Microsoft.Office.Interop.Excel.Range)
        {
            dnumber = (number as Microsoft.Office.Interop.Excel.Range).Value2;
        }
        else
        {
            dnumber = number;
        }

        // Empty cells and empty strings produce an empty result instead of an error.
        if (dnumber == null || Convert.ToString(dnumber) == "")
            return String.Empty;

        if (letter_case < 0 || letter_case > 3)
            return "#VALUE! LetterCase must be one of: 'lower case' = 0; 'sentence case' = 1; 'upper case' = 2; 'title case' = 3";

        if (decimal_format < 0 || decimal_format > 5)
            return "#VALUE! DecimalFormat must be one of: 'None' = 0; 'and 10 cents' = 1; 'point 10 cents' = 2, '= 10 cents' = 3, 'and ten cents' = 4, 'point ten cents' = 5 ";

        double d;

        try
        {
            d = Convert.ToDouble(dnumber);
        }
        catch (Exception)
        {
            return ObroVik.AddIns.XL.CellValue.CVErr(ObroVik.AddIns.XL.ADXxlCVError.xlCVErrValue);
        }

        try
        {
            // The integer codes map directly onto the enums; the range checks above keep them at
            // 0–3 and 0–5. Errors raised by the speller become error text instead of propagating
            // into Excel.
            return ObroVik.AddIns.NumberToWords.Speller.spellCurrency(d, currency, (ObroVik.AddIns.NumberToWords.LetterCaseOption)letter_case, (ObroVik.AddIns.NumberToWords.DecimalOption)decimal_format, IncludeZerroCents, "en");
        }
        catch (Exception ex)
        {
            return "#VALUE! " + ex.Message;
        }
    }

    public object IxnenexRegexMatch(object reference, string regular_expression, int case_sensitivity = 0)
    {
        // The result is a boolean that reports whether the pattern matches anywhere in the string.
        // Note that case_sensitivity 0 makes the match case-sensitive, and any other value ignores
        // case.
        return processCell(reference, regular_expression, case_sensitivity == 0,
                           (value, regex) => regex.IsMatch(value));
    }

    public object IxnenexRegexRemove(object reference, string regular_expression, int case_sensitivity = 0)
    {
        // Removal is implemented as a replace with an empty string, so the group-only replacement
        // rules apply here as well.
        return IxnenexRegexReplace(reference, regular_expression, string.Empty, case_sensitivity);
    }

    public object IxnenexRegexExtract(object reference, string regular_expression, int case_sensitivity = 0)
    {
        return processCell(reference, regular_expression, case_sensitivity == 0,
                           (value, regex) =>
        {
            var match = regex.Match(value);
            if (match != null && match.Success)
            {
                var groups = match.Groups;
                // When the pattern has capture groups, the group texts are joined with spaces
                // instead of returning the whole match. For example, "(\d+)-(\d+)" on "10-20"
                // gives "10 20", and a group that did not participate contributes an empty string.
                if (groups != null && groups.Count > 1)
                {
                    var groupValues = new System.Collections.Generic.List<string>(groups.Count - 1);
                    for (int i = 1; i < groups.Count; ++i)
                    {
                        groupValues.Add(groups[i].Value);
                    }

                    if (groupValues.Count > 0)
                        return string.Join(" ", groupValues);
                }
                else
                {
                    return match.Value;
                }
            }

            // A failed match yields an empty string, not an error value.
            return string.Empty;
        });
    }

    public object IxnenexRegexReplace(object reference, string regular_expression, string replacement = null, int case_sensitivity = 0)
    {
        return processCell(reference, regular_expression, case_sensitivity == 0,
                           (value, regex) =>
        {
            // All matches are collected against the original string first, and each replacement is
            // then applied to the working copy s.
            var matches = regex.Matches(value);
            if (matches != null && matches.Count > 0)
            {
                string s = value;
                string rep = replacement ?? string.Empty;
                // The offset accumulates the length difference of every edit made so far, mapping
                // original indices onto s. For example, "b" replaced with "XX" in "abcb": the
                // first edit gives "aXXcb" and an offset of 1, and the second match at index 3 is
                // edited at index 4, giving "aXXcXX".
                int offset = 0;
                foreach (System.Text.RegularExpressions.Match m in matches)
                {
                    if (m.Success)
                    {
                        var groups = m.Groups;
                        if (groups != null && groups.Count > 1)
                        {
                            for (int i = 1; i < groups.Count; ++i)
                            {
                                // The captured text is replaced only at its own position in the
                                // match. With groups, only group text is replaced and the rest of
                                // the match stays. For example, pattern "a(b)" on "abb" with ""
                                // gives "ab".
                                if (!groups[i].Success)
                                    continue;
                                s = s.Remove(groups[i].Index + offset, groups[i].Length).Insert(groups[i].Index + offset, rep);
                                offset += rep.Length - groups[i].Length;
                            }
                        }
                        else
                        {
                            s = s.Remove(m.Index + offset, m.Length).Insert(m.Index + offset, rep);
                            offset += rep.Length - m.Length;
                        }
                    }
                }

                return s;
            }

            // When nothing matches, the input string is returned unchanged.
            return value;
        });
    }

    private object processCell(object range, string regular_expression, bool case_sensitive, Func<string, System.Text.RegularExpressions.Regex, object> action)
    {
        object value = null;
        if (range is Microsoft.Office.Interop.Excel.Range)
        {
            var xlRange = range as Microsoft.Office.Interop.Excel.Range;
            // Multi-cell and multi-area references are rejected with #REF!. A second check
            // follows, because a 2-D array in Value2 also means the reference covers several
            // cells.
            if (!checkIsSingleCell(xlRange.get_Address()))
                return ObroVik.AddIns.XL.CellValue.CVErr(ObroVik.AddIns.XL.ADXxlCVError.xlCVErrRef);

            value = xlRange.Value2;
            if (value is object[,])
                return ObroVik.AddIns.XL.CellValue.CVErr(ObroVik.AddIns.XL.ADXxlCVError.xlCVErrRef);
        }
        else
        {
            value = range;
        }

        if (value == null)
            return string.Empty;

        // Non-string values such as numbers are converted with ToString, so the pattern runs
        // against their formatted text.
        string input = (value is string) ? (string)value : value.ToString();
        // An empty string is passed back as it came in, without running the regex.
        if (string.IsNullOrEmpty(input))
            return value;

        var r = getRegex(regular_expression, case_sensitive);
        // A null Regex means the pattern could not be built, and this is reported as #REF!.
        if (r == null)
            return ObroVik.AddIns.XL.CellValue.CVErr(ObroVik.AddIns.XL.ADXxlCVError.xlCVErrRef);

        return action(input, r);
    }

    private System.Text.RegularExpressions.Regex getRegex(string regex, bool case_sensitive = false)
    {
        try
        {
            System.Text.RegularExpressions.Regex result = null;
            // The case flag is prefixed to the key so the same pattern compiled with and without
            // IgnoreCase is stored under separate entries, for example "1a+" and "0a+".
            string cacheKey = (case_sensitive ? "1" : "0") + regex;
            if ((regexCache != null) && !regexCache.TryGetValue(cacheKey, out result))
            {
                result = case_sensitive ? new System.Text.RegularExpressions.Regex(regex) :
                                          new System.Text.RegularExpressions.Regex(regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                regexCache.Add(cacheKey, result);
            }

            return result;
        }
        catch (Exception)
        {
            // An invalid pattern makes the Regex constructor throw. The exception is swallowed,
            // and the caller turns the resulting null into an error value.
            return null;
        }
    }

    private bool checkIsSingleCell(string address)
    {
        if (address == null)
            return false;

        // A single-cell address contains no range separator (':') and no union separators (',' or
        // ';'). For example, "$A$1" passes, while "$A$1:$B$2" fails.
        for (int i = 0; i < address.Length; ++i)
        {
            char c = address[i];
            if (c == ':' || c == ',' || c == ';')
                return false;
        }

        return true;
    }

    public void UpdateProgressPosition(int position)
    {
        if (currentProgress != null)
        {
            currentProgress.UpdatePosition(position);
            // The message queue is pumped so the progress display repaints, and a cancel click can
            // be processed while a long operation runs on this thread.
            Application.DoEvents();
        }
    }

    public bool GetProgressCancelStatus()
    {
        // When no progress object is set, the status reads as cancelled, so a loop that checks it
        // stops.
        return currentProgress == null || currentProgress.Cancel;
    }

    internal ObroVik.AddIns.Templates.ProgressValueArgs CurrentProgress
    {
        get => currentProgress;
        set
        {
            currentProgress = value;
            // Each newly assigned progress object is reset to position 0 with a maximum of 100.
            if (value != null)
            {
                currentProgress.MaxValue = 100;
                currentProgress.position = 0;
            }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public bool GetUserControl()
    {
        return true;
    }

    private void AddinModule_AddinInitialize(object sender, EventArgs e)
    {
        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: AddinInitialize");

        // The shutdown and timing flags are copied from the stored settings before any of the
        // timed startup work begins.
        FastShutdown = adxReg.FastShutdown;
        MeashureTime = adxReg.MeasureTime;

        Logger.AddMessage("ExcelCoolection.AddinModule_AddinInitialize start");

        // The UDF module needs the Excel application object, so it is created before its functions
        // are set up and before the Excel utilities are initialized.
        udfModule = new UDFModule(ExcelApp);

        Logger.AddMessage("ExcelCoolection.AddinModule_AddinInitialize UdfSetupFunctions");
        udfModule.SetupFunctions(Logger);

        Logger.AddMessage("ExcelCoolection.AddinModule_AddinInitialize adxExcelUtils.Initialize");
        ObroVik.AddIns.XL.adxExcelUtils.Initialize(ExcelApp, this, Logger);

        ObroVik.AddIns.UDF_CPP_AddinUtils.CheckAddin(ExcelApp);

        Localization.strings.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;

        // The thread culture is recorded before the next call switches it to Excel's culture.
        startupCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
        ObroVik.AddIns.Common.ExcelHelper.SetCurrentCultureToExcelCulture();
        Logger.AddMessage("Skip SetCurrentCultureToExcelCulture");

        ObroVik.AddIns.Common.adxUtils.WriteLine("!!! ExcelCoolection.AddinModule_AddinInitialize end");

        try
        {
            // The property is looked up through reflection as a non-public instance member. If it
            // does not exist, nothing is set, and any failure is only logged.
            var allowDomainUnloadingProperty = this.GetType().GetProperty("AllowDomainUnloading", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (allowDomainUnloadingProperty != null)
            {
                allowDomainUnloadingProperty.SetValue(this, true, null);
            }
        }
        catch (Exception ex)
        {
            Logger.AddException("AllowDomainUnloading = true", ex);
        }

        UseVBA = adxReg.EnableXlamAddin;
        if (UseVBA)
        {
            if (ObroVik.AddIns.XlamAddinUtils.IxneNexMacroAvailable(GetProgIDWithTimeStamp()))
            {
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: AddinModule_AddinInitialize XLAM is available");
                Logger.AddMessage("AddinModule_AddinInitialize XLAM is available");
            }
            else
            {
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: AddinModule_AddinInitialize XLAM is not available");
                Logger.AddMessage("AddinModule_AddinInitialize XLAM is not available");
            }
        }

        // When the XLAM add-in is enabled but its macro cannot be found, the old registration is
        // removed and the add-in is reinstalled. UseVBA then reflects whether that install
        // succeeded.
        if (adxReg.EnableXlamAddin == true)
        {

            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: UseVBA");

            Logger.AddMessage("AddinModule_AddinInitialize try UseVBA");
            if (!ObroVik.AddIns.XlamAddinUtils.IxneNexMacroAvailable(GetProgIDWithTimeStamp()))
            {
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: there is no Xlam");
                ObroVik.AddIns.XlamAddinUtils.UnregisterXlamAddin();
                UseVBA = ObroVik.AddIns.XlamAddinUtils.InstallXlamAddin(AddinImages.xl_suite, ProductNameShort, GetProgIDWithTimeStamp(), false);

                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: Register UDF");
                Logger.AddMessage("AddinModule_AddinInitialize UseVBA=" + UseVBA);
            }
        }
        else
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: NOT UseVBA");

            // When the XLAM add-in is disabled but its macro is still present, it is first turned
            // off. Only if that fails are the registration and its files removed.
            if (ObroVik.AddIns.XlamAddinUtils.IxneNexMacroAvailable(GetProgIDWithTimeStamp()))
            {
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: there is no Xlam");
                if (!ObroVik.AddIns.XlamAddinUtils.XlamAddinTurnItOff())
                {
                    ObroVik.AddIns.XlamAddinUtils.UnregisterXlamAddin();
                    ObroVik.AddIns.XlamAddinUtils.XlamAddinDeleteFileAndFolder();
                }
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: Register UDF");
                Logger.AddMessage("AddinModule_AddinInitialize UseVBA=" + UseVBA);
            }
        }

        // The result is true only when both loader DLLs in the assembly's folder carry a signing
        // certificate that verifies. It is written into the performance indicator under the
        // options registry key.
        bool activated = GetAdxLoaderCrtificate(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));

        adxRegistry stat = new adxRegistry(ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey("Performance", Localization.strings.UserSettingsRegistryName));
        stat.StartupPerformanceIndicator2 = this.getInicatorString(activated);
    }

    private static bool GetActivatedString()
    {
        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@Ixnenex: GetActivationInfoFromRegistry");
        Microsoft.Win32.RegistryKey key = null;

        try
        {
            key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Ixnenex\Ultimate Suite for Microsoft Excel", false);
        }
        catch
        {
            key = null;
        }

        if (key != null)
        {
            string name = string.Empty;
            if (key.GetValue("RegistrationName") != null)
            {
                name = Convert.ToString(key.GetValue("RegistrationName"));
            }

            string pKey = string.Empty;
            if (key.GetValue("ProductKey") != null)
                pKey = Convert.ToString(key.GetValue("ProductKey"));

            string regKey = string.Empty;
            if (key.GetValue("Key") != null)
                regKey = Convert.ToString(key.GetValue("Key"));

            // The result is true only when both ProductKey and Key hold non-empty values. A
            // missing key, or a failure to open it, gives false.
            if (string.IsNullOrEmpty(pKey) || string.IsNullOrEmpty(regKey))
                return false;

            return true;
        }

        return false;
    }

    private static bool GetAdxLoaderCrtificate(String targetdir)
    {
        String pathTargetdir = targetdir;
        string fileADXLoader = String.Empty;
        string fileADXLoader64 = String.Empty;

        fileADXLoader = System.IO.Path.Combine(pathTargetdir, "adxloader.dll");
        fileADXLoader64 = System.IO.Path.Combine(pathTargetdir, "adxloader64.dll");


        // Both the 32-bit and 64-bit loader files must pass the check; a single missing or
        // unsigned file makes the whole check false.
        if (CheckCrtificates(fileADXLoader) && CheckCrtificates(fileADXLoader64))
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("Crtificates: y");
            return true;
        }

        ObroVik.AddIns.Common.adxUtils.WriteLine("Crtificates: n");
        return false;
    }
    private static bool CheckCrtificates(String path)
    {
        if (GetCrtificate(path) == null)
            return false;

        return true;
    }

    private static System.Security.Cryptography.X509Certificates.X509Certificate2 GetCrtificate(String path)
    {
        System.Security.Cryptography.X509Certificates.X509Certificate cert = null;
        System.Security.Cryptography.X509Certificates.X509Certificate2 cert2 = null;
        if (System.IO.File.Exists(path))
        {
            try
            {
                // CreateFromSignedFile throws for a file without an Authenticode signature. The
                // catch below then leaves cert2 null, so the method returns null.
                cert = System.Security.Cryptography.X509Certificates.X509Certificate.CreateFromSignedFile(path);
                if (cert == null)
                    return null;

                cert2 = new System.Security.Cryptography.X509Certificates.X509Certificate2(cert);

                // Verify() validates the certificate chain; a certificate that fails validation is
                // treated the same as having none.
                if (cert2.Verify())
                    return cert2;

                return null;
            }
            catch
            {
                ObroVik.AddIns.Common.adxUtils.WriteLine(string.Format("Ixnenex: There is no Crtificate for {0}", path));
                cert = null;
            }
        }
        else
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine(string.Format("Ixnenex: File is not exist  {0}", path));
        }

        return cert2;
    }
    private int GetLoadBehavior()
    {
        // A value of 3 is returned when neither registry key exists or reading fails.
        int value = 3;
        try
        {
            // The current-user key is opened in the 32-bit registry view. The local-machine view
            // is chosen further down by process bitness, where IntPtr.Size 8 selects the 64-bit
            // view.
            var baseKeyCU = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry32);
            var keyCU = baseKeyCU.OpenSubKey(this.RegistryKey, true);
            if (keyCU != null)
            {
                // If the LoadBehavior value is missing, GetValue returns null and Convert.ToInt32
                // turns that into 0.
                value = Convert.ToInt32(keyCU.GetValue("LoadBehavior"));
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex GetLoadBehaviorCU is " + value);
                keyCU.Close();
            }
            else
            {
                // The local-machine key is consulted only when no current-user key exists.
                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex GetLoadBehavior from LocalMachine");
                var rv = IntPtr.Size == 8 ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32;
                var baseKeyLM = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, rv);
                var keyLM = baseKeyLM.OpenSubKey(this.RegistryKey, true);
                if (keyLM != null)
                {
                    value = Convert.ToInt32(keyLM.GetValue("LoadBehavior"));
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex GetLoadBehaviorLM is " + value);
                    keyLM.Close();
                }
            }
        }
        catch (Exception err)
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex GetLoadBehavior Error: " + err.Message);
        }

        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex GetLoadBehavior " + value);
        return value;
    }

    private void SetLoadBehaviorTo3()
    {
        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex SetLoadBehaviorTo3");
        int oldLoadBehavior = GetLoadBehavior();

        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex SetLoadBehaviorTo3 CU is " + oldLoadBehavior);
        // Nothing is written when the value already reads 3. Otherwise 3 is written to every
        // add-in key that exists, current-user first and then local-machine.
        if (oldLoadBehavior != 3)
        {
            try
            {
                var baseKeyCU = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry32);
                var keyCU = baseKeyCU.OpenSubKey(this.RegistryKey, true);
                if (keyCU != null)
                {
                    if (oldLoadBehavior != 3)
                    {
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex try to set LoadBehavior addinKey CU: " + keyCU);
                        keyCU.SetValue("LoadBehavior", (int)3, Microsoft.Win32.RegistryValueKind.DWord);
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex Return LoadBehavior3 CU");
                    }

                    keyCU.Close();
                }

                var rv = IntPtr.Size == 8 ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32;
                var baseKeyLM = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, rv);
                var keyLM = baseKeyLM.OpenSubKey(this.RegistryKey, true);
                if (keyLM != null)
                {
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex LoadBehavior LM is " + oldLoadBehavior);
                    if (oldLoadBehavior != 3)
                    {
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex try set LoadBehavior addinKey LM: " + keyLM);
                        keyLM.SetValue("LoadBehavior", (int)3, Microsoft.Win32.RegistryValueKind.DWord);
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex Return LoadBehavior3 LM");
                    }

                    keyLM.Close();
                }
            }
            catch (Exception err)
            {
                // An exception from either key is logged and ends the method, so a current-user
                // write that already succeeded is kept.
                ObroVik.AddIns.NumberToWords.AddinManager.Logger.AddException("SetLoadBehaviorTo3", err);

                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ SetLoadBehaviorTo3 error: " + err.Message);
            }
        }
    }

    private void SetLoadBehavior()
    {
        // The stored setting chooses between on-demand loading and always loading at startup.
        if (adxReg.LoadOnDemand == true)
        {
            SetLoadOnDemandBehavior();
        }
        else
        {
            SetLoadBehaviorTo3();
        }
    }

    private void SetLoadOnDemandBehavior()
    {
        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex: SetLoadOnDemandBehavior");
        int val = GetLoadBehavior();

        // Bits 1 and 8 together mean load on demand, and bit 16 means first time then on demand.
        // For example, 3 gives 3&9=1 and 3&16=0, so both flags are false and a write follows; 9 or
        // 16 skips it.
        bool bLoadBehaviorOnDemand = ((val & 9) == 9);

        bool bLoadBehaviorFirstTimeThenOnDemand = ((val & 16) == 16);

        int iLoadBehaviourNextValue = adxReg.LoadBehaviourNextValue;

        // A pending next value forces a write even when the current value is already an on-demand
        // one.
        if (iLoadBehaviourNextValue > 0 || (bLoadBehaviorOnDemand == false && bLoadBehaviorFirstTimeThenOnDemand == false))
        {
            try
            {

                var baseKeyCU = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry32);
                var keyCU = baseKeyCU.OpenSubKey(this.RegistryKey, true);

                if (keyCU == null)
                {
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex create addinKey " + this.RegistryKey);
                    // A missing current-user key is created with the usual add-in entries and
                    // LoadBehavior 3. Because val was read before this, the checks below can still
                    // overwrite that 3 within the same call.
                    keyCU = baseKeyCU.CreateSubKey(this.RegistryKey);
                    if (keyCU != null)
                    {
                        keyCU.SetValue("FriendlyName", this.AddinName);
                        keyCU.SetValue("Description", this.Description);
                        keyCU.SetValue("LoadBehavior", (int)3, Microsoft.Win32.RegistryValueKind.DWord);
                        keyCU.SetValue("CommandLineSafe", 0, Microsoft.Win32.RegistryValueKind.DWord);
                        keyCU.SetValue("ADXStartMode", "NORMAL");
                    }
                }

                if (keyCU != null)
                {
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex LoadBehavior CU is " + val);
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@" + string.Format("@@@ Ixnenex check LoadBehaviorOnDemand={0} LoadBehaviorFirstTimeThenOnDemand={1}", (object)bLoadBehaviorOnDemand, (object)bLoadBehaviorFirstTimeThenOnDemand));
                    if (iLoadBehaviourNextValue > 0)
                    {
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex set LoadBehavior = " + iLoadBehaviourNextValue);
                        keyCU.SetValue("LoadBehavior", iLoadBehaviourNextValue, Microsoft.Win32.RegistryValueKind.DWord);
                        // The pending value is reset to 0 so it is applied only once.
                        adxReg.LoadBehaviourNextValue = 0;
                    }
                    else if (bLoadBehaviorOnDemand == false && bLoadBehaviorFirstTimeThenOnDemand == false)
                    {
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex try to set LoadBehavior addinKey CU: " + keyCU);
                        // With no pending value and no on-demand bits set, 16 is written, so Excel
                        // loads the add-in once and then switches it to on demand.
                        keyCU.SetValue("LoadBehavior", (int)16, Microsoft.Win32.RegistryValueKind.DWord);
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex Set LoadBehavior to 16");
                    }

                    keyCU.Close();
                }
                else
                {
                    ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex no addinKey " + this.RegistryKey);
                }
            }
            catch (Exception err)
            {
                ObroVik.AddIns.NumberToWords.AddinManager.Logger.AddException("SetLoadOnDemandBehavior", err);

                ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ SetLoadOnDemandBehavior error: " + err.Message);
            }
        }
        else
        {
            ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ Ixnenex Skip SetLoadOnDemandBehavior");
        }
    }
}
