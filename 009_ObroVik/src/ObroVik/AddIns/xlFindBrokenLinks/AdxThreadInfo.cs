/*
 * Wraps a COM licensing object and gives the add-in its registration state, trial day count,
 * string lookups and the modal about and trial dialogs. The constructor creates the object and
 * initializes it with Method1. If either step throws, the user sees an error box and the trial
 * form, and the field ends up null. The activation, registration and trial-day getters handle that
 * null, but InfRec, DataPtr and LoadStr do not. Every dialog gets a mailto link from
 * GenerateSupportMail together with the same COM object, and Dispose calls Method3 before
 * releasing the COM reference.
 */
using System;
using AdxProColThread;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    internal class AdxThreadInfo : IDisposable
    {
        #region Inner members
        /// <summary>
        /// Holds the COM object, which is null after a failed constructor; every dialog receives it
        /// in whatever state it is in.
        /// </summary>
        private ProColThreadClass appObject;
        #endregion

        #region Internal properties
        internal ProColThreadClass AppObject
        {
            get { return this.appObject; }
        }

        /// <summary>
        /// Read late-bound by member name through reflection rather than through the typed
        /// interface; appObject.GetType() throws NullReferenceException when the field is null, so
        /// this needs a successfully created object.
        /// </summary>
        internal String InfRec
        {
            get
            {
                return (String)appObject.GetType().
                    InvokeMember("Property5", BindingFlags.GetProperty, null, appObject, null);
            }
        }

        /// <summary>
        /// Same late-bound reflective read as InfRec, and it needs the same non-null object.
        /// </summary>
        internal String DataPtr
        {
            get
            {
                return (String)appObject.GetType().
                    InvokeMember("Property6", BindingFlags.GetProperty, null, appObject, null);
            }
        }

        /// <summary>
        /// Reports false when the COM object could not be created, so a failed startup looks like
        /// an unactivated copy.
        /// </summary>
        internal bool ActivatedVersion
        {
            get { return (appObject != null && appObject.Property4); }
        }

        internal bool RegisteredVersion
        {
            get { return (appObject != null && appObject.Property3); }
        }

        /// <summary>
        /// Returns 0 when no COM object exists, which cannot be told apart from a reported count of
        /// 0.
        /// </summary>
        internal int TrialDays
        {
            get
            {
                if (appObject != null) return appObject.Property7;
                return 0;
            }
        }
        #endregion
      
        #region Internal methods
        internal AdxThreadInfo()
        {
            try
            {
                appObject =
                    new AdxProColThread.ProColThreadClass();

                if (appObject != null)
                {
                    appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel",
                        "EULTM");
                }
            }
            catch
            {
                MessageBox.Show(
                                Consts.msgAdxThreadError, "Find Broken Links for Microsoft Excel",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The trial form is shown before the field is cleared, so if creation succeeded
                // and only Method1 threw, the form still receives the created object.
                ShowTrialForm();
                // Clearing the field makes the null-guarded properties report false and 0, and it
                // makes Dispose skip Method3 and the release.
                appObject = null;
            }
        }

        internal String LoadStr(String i)
        {
            // The string is boxed to object for the COM call, and Convert.ToString turns a null
            // result into an empty string.
            return Convert.ToString(appObject.Method5((object)i));
        }

        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                // Method3 has to run while the reference is still live, because after
                // ReleaseComObject there is nothing left to call it on.
                appObject.Method3();
                Marshal.ReleaseComObject(appObject);
            }
        }

        internal string GenerateSupportMail()
        {
            // When Excel reports a user-facing product name, it is added in parentheses after the
            // real product name; an empty name falls back to Consts.ProductName.
            string userAppProductName = (ObroVik.AddIns.Common.XL.adxExcelUtils.Application.UserAppProductName.Length > 0)
                ? Consts.ProductRealName + " (" + ObroVik.AddIns.Common.XL.adxExcelUtils.Application.UserAppProductName + ")"
                : Consts.ProductName;

            string digest = string.Empty;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string AVersion = executingAssembly.GetName().Version.ToString();
            // Read once so that the subject and the body use the same suffix.
            bool isActivatedVersion = ActivatedVersion;
            // After the product line, the body lists Excel's product name, an optional 64-bit
            // marker, version and service pack. It adds "MUI Pack " when Excel's install language
            // ID differs from its UI language ID, then gives Excel's culture, the OS version
            // string and the English name of the user's default LCID.
            digest = string.Format(
                "mailto:{0}?subject={1}&body={2}",
                Consts.SupportEMail,
                Uri.EscapeUriString(string.Format(
                    @"{0} version {1}/{2}",
                    userAppProductName,
                    AVersion + Consts.RegSuffixes[isActivatedVersion] + "TB",
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion
                )),
                Uri.EscapeUriString(string.Format(
                    "{0} ({1})\n{2}{3} ({4}) {5}, " +
                    "{6}Locale - {7}\n{8}, User locale - {9}",
                    userAppProductName,
                    AVersion + Consts.RegSuffixes[isActivatedVersion] + "TB",
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductName,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductServicePack,
                    (ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) !=
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI)) ? "MUI Pack " : string.Empty,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelCulture.EnglishName,
                    Environment.OSVersion.VersionString,
                    new System.Globalization.CultureInfo(ObroVik.AddIns.Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName)));
            return digest;
        }

        /// <summary>
        /// Builds registration info from the support link, the assembly version and the help file,
        /// shows the about form modally, and disposes it before returning the user's choice.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCl)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            String AVersion = executingAssembly.GetName().Version.ToString();

            String digest = string.Empty;
            digest = GenerateSupportMail();

            ObroVik.AddIns.Templates.RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo(
                    "IxneNex.com Ultimate Suite for Microsoft Excel", digest,
                    "http://www.suite-vendor.example/excel-suite/index.php",
                    "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                    AVersion, Consts.HelpFilename, appObject, null);
            ObroVik.AddIns.Templates.aboutForm frm =
                new ObroVik.AddIns.Templates.aboutForm(ri);
            DialogResult result = frm.ShowDialog();
            // A form shown with ShowDialog is only hidden when it closes, so it is disposed here
            // explicitly.
            frm.Dispose(); frm = null;
            return (result);
        }

        /// <summary>
        /// Opens the same about dialog as the other overload, built from the same arguments.
        /// </summary>
        internal DialogResult ShowAboutForm(System.Windows.Forms.Control centerInControl)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            String AVersion = executingAssembly.GetName().Version.ToString();
            var helpFilename = System.IO.Path.Combine(Consts.ProductDirectory, System.IO.Path.GetFileName("help_cl.chm"));
            
            String digest = string.Empty;
            digest = GenerateSupportMail();

            ObroVik.AddIns.Templates.RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo(
                    "IxneNex.com Ultimate Suite for Microsoft Excel", digest,
                    "http://www.suite-vendor.example/excel-suite/index.php",
                    "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                    AVersion, Consts.HelpFilename, appObject, null);
            ObroVik.AddIns.Templates.aboutForm frm =
                new ObroVik.AddIns.Templates.aboutForm(ri);
            DialogResult result = frm.ShowDialog();
            frm.Dispose(); frm = null;
            return (result);
        }

        /// <summary>
        /// Passes Consts.ProductUninstallCode where the about form passes the assembly version,
        /// then opens the trial form. The constructor also calls this when COM setup fails, at a
        /// point where the field may still hold the object.
        /// </summary>
        internal DialogResult ShowTrialForm()
        {
            String digest = string.Empty;
            digest = GenerateSupportMail();

            ObroVik.AddIns.Templates.RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel", digest,
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                Consts.ProductUninstallCode, Consts.HelpFilename, appObject, null);
            ObroVik.AddIns.Templates.trialForm frm =
                new ObroVik.AddIns.Templates.trialForm(ri);
            // Blocks until the user closes the trial form; the form is then disposed and its
            // result returned.
            DialogResult result = frm.ShowDialog();
            frm.Dispose(); frm = null;
            return (result);
        }
        #endregion
    }
}
