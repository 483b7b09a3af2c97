/*
 * Creates a COM object of type AdxProColThread.ProColThreadClass, calls its Method1 with two
 * strings, and exposes its Property3, Property4 and Property7 as registered, activated and
 * trial-day values, which fall back to false or 0 when creation failed. GenerateSupportMail
 * combines the activation flag with the assembly version and the running Excel's version, language
 * and locale to build a mailto link. The About and trial dialogs receive that link inside a
 * RegistratorInfo, together with the same COM object. Dispose calls Method3 and then releases the
 * COM reference, so it has to come after every call that uses AppObject.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Templates;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System.Globalization;

namespace ObroVik.AddIns.xlCommentsManager
{
    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Null when creation failed in the constructor; the properties, Dispose and Activate test
        /// for null, while the form methods pass it on as it is.
        /// </summary>
        private AdxProColThread.ProColThreadClass appObject;

        internal AdxProColThread.ProColThreadClass AppObject
        {
            get { return appObject; }
        }

        internal string HelpString
        {
            get { return Consts.ProductHelpFilePath; }
        }

        internal bool ActivatedVersion
        {
            get { return (appObject != null && appObject.Property4); }
        }

        internal bool RegisteredVersion
        {
            get { return (appObject != null && appObject.Property3); }
        }

        internal int TrialDays
        {
            // Yields 0 instead of throwing when the COM object is missing, so a failed creation
            // reads as zero trial days.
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
                // Any creation failure is swallowed after this error box, so the wrapper still
                // exists with a null appObject rather than failing construction.
                MessageBox.Show(Consts.msgAdxThreadError, "Comments Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                // Method3 runs before ReleaseComObject because the runtime wrapper can no longer
                // be used once its reference is released.
                appObject.Method3();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(appObject);
            }
        }
        
        internal string GenerateSupportMail()
        {
            // The tested literal is non-empty, so productName always takes the first, longer name.
            string productName = "IxneNex.com Ultimate Suite for Microsoft Excel".Length > 0 ?
                                    "Comments Manager for Microsoft Excel (IxneNex.com Ultimate Suite for Microsoft Excel)" :
                                    "IxneNex.com Comments Manager for Microsoft Excel";
            string supportMail = string.Empty;

            Assembly ThisAssembly = Assembly.GetExecutingAssembly();
            string versionString = ThisAssembly.GetName().Version.ToString();
            // Only the activation flag (Property4) selects the version suffix; RegisteredVersion
            // plays no part in the mail.
            bool regVersion = ActivatedVersion;

            supportMail = string.Format(
                @"mailto:{0}?subject={1}&body={2}",
                    "support@suite-vendor.example",
                    System.Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
                        productName,
                        versionString + Consts.RegSuffixes[regVersion] + "TB",
                        adxExcelUtils.Application.ProductVersion)),

                    System.Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                        productName,
                        versionString + Consts.RegSuffixes[regVersion] + "TB",
                        adxExcelUtils.Application.ProductName,
                        adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                        adxExcelUtils.Application.ProductVersion,
                        adxExcelUtils.Application.ProductServicePack,
                        adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDInstall) !=
                            adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
                        adxExcelUtils.Application.excelCulture.EnglishName,
                        System.Environment.OSVersion.VersionString,
                        new CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)));

            return supportMail;
        }

        internal DialogResult ShowAboutForm()
        {
            Assembly ThisAssembly = Assembly.GetExecutingAssembly();
            string versionString = ThisAssembly.GetName().Version.ToString();

            // The support link is rebuilt on every call, so it reflects the activation state at
            // the moment the dialog opens; the COM object may be null here.
            RegistratorInfo registratorInfo = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                versionString, HelpString, appObject, null);
            aboutForm AboutForm = new aboutForm(registratorInfo);
            // ShowDialog blocks until the modal form closes; the form is then disposed, and only
            // its result leaves the method.
            DialogResult result = AboutForm.ShowDialog();

            if (AboutForm != null) { AboutForm.Dispose(); AboutForm = null; }

            return result;
        }

        internal DialogResult ShowAboutForm(Control centerInControl) {
            Assembly ThisAssembly = Assembly.GetExecutingAssembly();
            string versionString = ThisAssembly.GetName().Version.ToString();

            // Builds the same RegistratorInfo as the parameterless overload and shows the dialog
            // in the same way.
            RegistratorInfo registratorInfo = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
            
            versionString, HelpString, appObject, null);
            aboutForm AboutForm = new aboutForm(registratorInfo);
            DialogResult result = AboutForm.ShowDialog();

            if (AboutForm != null) { AboutForm.Dispose(); AboutForm = null; }

            return result;
        }

        internal DialogResult ShowTrialForm() {
            // Same argument shape as the About form, except that Consts.ProductUninstallCode fills
            // the slot where the About form passes the version string.
            RegistratorInfo registratorInfo = new RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel", 
                GenerateSupportMail(),
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                Consts.ProductUninstallCode, 
                HelpString, 
                appObject, 
                null);

            trialForm TrialForm = new trialForm(registratorInfo);
            DialogResult result = TrialForm.ShowDialog();

            if (TrialForm != null)
            {
                TrialForm.Dispose();
                TrialForm = null;
            }

            return result;
        }

        internal void Activate()
        {
            if (appObject != null)
            {
                // Method2 is invoked by late-bound reflection with the suite name, the help path
                // and "Excel", and only on an object that was created successfully.
                appObject.GetType().InvokeMember("Method2", System.Reflection.BindingFlags.InvokeMethod, null,  appObject, new object[] { "IxneNex.com Ultimate Suite for Microsoft Excel", Consts.ProductHelpFilePath, "Excel" });
            }
        }
    }
}
