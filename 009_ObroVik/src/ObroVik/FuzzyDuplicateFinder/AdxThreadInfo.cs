/*
 * Holds a COM object of type AdxProColThread.ProColThreadClass for the lifetime of the wrapper:
 * the constructor creates it and calls Method1, and Dispose calls Method3 and then releases it.
 * The registration, activation and trial-day queries read Property3, Property4 and Property7, and
 * return false or 0 when creation failed. GenerateSupportMail combines the activation flag with
 * the assembly version, Excel's details and the Windows user locale into a support request URI.
 * The About and trial dialogs receive that URI inside a RegistratorInfo, together with the COM
 * object itself.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Templates;
using Microsoft.Office.Core;
using System.Globalization;
using _TalraRen;

namespace ObroVik.FuzzyDuplicateFinder
{
    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Null after a failed creation; the properties and Dispose check for null, while the
        /// dialogs receive it as it is.
        /// </summary>
        private AdxProColThread.ProColThreadClass appObject;

        /// <summary>
        /// Direct kernel32 import; the locale identifier it returns builds the CultureInfo whose
        /// English name ends the support-mail body.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetUserDefaultLCID", ExactSpelling = true)]
        public static extern int GetUserDefaultLCID();

        internal AdxProColThread.ProColThreadClass AppObject
        {
            get { return appObject; }
        }

        internal bool RegisteredVersion
        {
            // Counts as registered only when both Property3 and Property4 are true; a missing
            // object gives false.
            get { return (appObject != null && (appObject.Property3 && appObject.Property4)); }
        }

        internal int TrialDays
        {
            get { return (appObject != null ? appObject.Property7 : 0); }
        }

        internal AdxThreadInfo()
        {
            try
            {
                appObject = new AdxProColThread.ProColThreadClass();
            }
            catch
            {
                // The failure is reported and then swallowed, leaving a usable wrapper around a
                // null object.
                MessageBox.Show(Consts.msgAdxThreadError, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                appObject = null;
            }
            if (appObject != null)
            {
                appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
            }
        }

        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                // Method3 has to run before ReleaseComObject, because the wrapper cannot be used
                // once it is released.
                appObject.Method3();
                Marshal.ReleaseComObject(appObject);
            }
        }

        internal DialogResult ShowAboutForm(AddinModule module, bool firstStartCl)
        {
            Assembly ThisAssembly = Assembly.GetExecutingAssembly();
            string versionString = ThisAssembly.GetName().Version.ToString();

            // The dialog gets Consts.HelpFilename as its help reference and the live COM object,
            // which may be null.
            RegistratorInfo registratorInfo = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                versionString, Consts.HelpFilename, appObject, null);
            aboutForm AboutForm = new aboutForm(registratorInfo);
            DialogResult result = AboutForm.ShowDialog();

            if (AboutForm != null) { AboutForm.Dispose(); AboutForm = null; }

            return result;
        }

        internal DialogResult ShowTrialForm(AddinModule module)
        {
            // Delegates to the parameterless overload, so both overloads show the same trial
            // dialog.
            return ShowTrialForm();
        }

        internal DialogResult ShowTrialForm()
        {
            // Consts.ProductUninstallCode sits where the About form passes the version string; the
            // rest matches the About arguments.
            RegistratorInfo registratorInfo = new RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(),
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                Consts.ProductUninstallCode,
                Consts.HelpFilename,
                appObject,
                null);

            trialForm TrialForm = new trialForm(registratorInfo);
            // Modal call; the form is disposed as soon as it closes, and only its DialogResult is
            // kept.
            DialogResult result = TrialForm.ShowDialog();

            if (TrialForm != null)
            {
                TrialForm.Dispose();
                TrialForm = null;
            }

            return result;
        }

        internal bool ActivatedVersion
        {
            get { return (appObject != null && appObject.Property4); }
        }

        /// <summary>
        /// suiteName is a non-empty literal, so productName is always Consts.ProductName plus "
        /// (IxneNex.com Ultimate Suite)".
        /// </summary>
        internal string GenerateSupportMail()
        {
            string suiteName = "IxneNex.com Ultimate Suite for Microsoft Excel";
            string productName = suiteName.Length > 0 ?
                                    Consts.ProductName + " (IxneNex.com Ultimate Suite)" :
                                    "IxneNex.com " + Consts.ProductName;
            string supportMail = string.Empty;

            Assembly ThisAssembly = Assembly.GetExecutingAssembly();
            string versionString = ThisAssembly.GetName().Version.ToString();
            bool regVersion = ActivatedVersion;
            string fullVersion = versionString + Consts.RegSuffixes[regVersion] + "C";

            // Consts.SupporEmailRequestURI receives three arguments: the support address, the
            // escaped subject and the escaped body. "MUI Pack " appears only when Excel's install
            // and UI language IDs differ. Escaping turns spaces and newlines into percent codes so
            // the whole text stays inside one URI.
            supportMail = string.Format(
                Consts.SupporEmailRequestURI,
                    Consts.SupportMailAddress,
                    Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
                        productName,
                        fullVersion,
                        adxExcelUtils.Application.ProductVersion)),

                    Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                        productName,
                        fullVersion,
                        adxExcelUtils.Application.ProductName,
                        adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                        adxExcelUtils.Application.ProductVersion,
                        adxExcelUtils.Application.ProductServicePack,
                        adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDInstall) !=
                            adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
                        adxExcelUtils.Application.excelCulture.EnglishName,
                        Environment.OSVersion.VersionString,
                        new CultureInfo(GetUserDefaultLCID()).EnglishName)));

            return supportMail;
        }
    }
}
