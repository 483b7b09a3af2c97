/*
 * Wraps one COM object that reports licensing state and drives the product's about and trial
 * dialogs. The constructor creates the object and calls Method1 on it only if creation succeeds.
 * If creation throws, an error is shown and the wrapper carries on with no object. The three state
 * properties fall back to false or zero when there is no object. GenerateSupportMail builds a
 * support-request URI from assembly, Excel and OS details, and each dialog method puts that text
 * and the COM object into a RegistratorInfo before showing a modal form; Dispose calls Method3 and
 * then releases the COM reference.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.ValuesConverter
{
    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Null when construction failed. The properties and Dispose check for that, while the
        /// dialog methods pass the field on unchanged, possibly null.
        /// </summary>
        AdxProColThread.ProColThreadClass appObject = null;

        /// <summary>
        /// Exposes the COM object as is, which may be null.
        /// </summary>
        internal AdxProColThread.ProColThreadClass AppObject
        {
            get
            {
                return appObject;
            }
        }

        internal bool ActivatedVersion
        {
            get
            {
                // Reads Property4 only when the COM object exists, so a failed construction reads
                // as not activated.
                return appObject != null && appObject.Property4; // ActivatedVersion
            }
        }

        internal bool RegisteredVersion
        {
            get
            {
                // Reads Property3 only when the COM object exists, so a failed construction reads
                // as not registered.
                return appObject != null && appObject.Property3; // RegisteredVersion
            }
        }

        internal int TrialDays
        {
            get
            {
                // Zero is returned both when there is no COM object and when the object itself
                // reports zero.
                return appObject == null ? 0 : appObject.Property7; // TrialDays
            }
        }

        /// <summary>
        /// A failure to create the COM object is not rethrown. The user sees a localized error
        /// naming the product, and the instance stays usable with a null object.
        /// </summary>
        internal AdxThreadInfo()
        {
            try
            {
                appObject = new AdxProColThread.ProColThreadClass();
            }
            catch
            {
                ObroVik.AddIns.Common.Messages.ShowError(ObroVik.AddIns.Templates.Localization.messages.ThreadError, ObroVik.AddIns.ValuesConverter.Localization.strings.ProductNameShort);
                appObject = null;
            }
            // Method1 runs once, right after a successful creation and before any property can be
            // read through the wrapper.
            if (appObject != null)
                appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULS6");

        }

        /// <summary>
        /// This is an explicit interface implementation, so callers reach it through a cast to
        /// IDisposable or a using block. Method3 must run before ReleaseComObject, because the
        /// object may not be callable once its reference is released.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                appObject.Method3();
                Marshal.ReleaseComObject(appObject);
            }
        }

        internal string GenerateSupportMail()
        {
            string productName = "IxneNex.com Ultimate Suite for Microsoft Excel".Length > 0
                ? Localization.strings.ProductName + " (IxneNex.com Ultimate Suite)"
                : ObroVik.AddIns.Templates.Localization.strings.CompanyName + " " + Localization.strings.ProductName;
            string strRet = String.Empty;
            Assembly thisExe = Assembly.GetExecutingAssembly();
            string strVersion = thisExe.GetName().Version.ToString();
            // The flag is read once so that the subject and the body show the same suffix.
            bool activated = ActivatedVersion;

            // The support address, the subject and the body fill the format's three slots. The
            // subject and body are URI-escaped so that spaces and line breaks survive in the link.
            // The body lists Excel's name, a 64-bit marker, version, service pack, a MUI Pack
            // marker shown only when Excel's install and UI language IDs differ, Excel's culture,
            // the OS version string and the user's default locale.
            strRet = string.Format(ObroVik.AddIns.Templates.Localization.strings.SupportEmailRequestURIFormat,
                                    ObroVik.AddIns.Templates.Localization.strings.SupportMailAddress,
                                    Uri.EscapeUriString(string.Format("Need help with {0} version {1}/{2}", 
                                    productName, strVersion + Consts.RegSuffixes[activated] + "C", ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion)),
                                    Uri.EscapeUriString(string.Format("Hello,\n\n" +
                                    "Please see my technical details below:\n" +
                                    "{0} ({1})\n" +
                                    "{2}{3} ({4}) {5}, {6}Locale - {7}\n" +
                                    "{8}, User locale - {9}",
                                    productName, strVersion + Consts.RegSuffixes[activated] + "C",
                                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductName, ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty, ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion, 
                                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductServicePack,
                                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) != ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
                                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelCulture.EnglishName,
                                    Environment.OSVersion.VersionString, 
                                    new CultureInfo(ObroVik.AddIns.Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName
                                    )));

            return strRet;
        }
        /// <summary>
        /// Builds registration info from the assembly version and the support text. It then shows
        /// the about form modally and disposes of it before returning the dialog result.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCl)
        {
            System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            string strVersion = thisExe.GetName().Version.ToString();
            ObroVik.AddIns.Templates.RegistratorInfo info = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", "IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
                                        "http://www.vendor.example/excel-suite/index.php",
                                        "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                                        strVersion, Consts.HelpFilename, appObject, null, false, true);
            ObroVik.AddIns.Templates.aboutForm aboutForm = new ObroVik.AddIns.Templates.aboutForm(info);
            DialogResult confirmDlgResult = aboutForm.ShowDialog();

            if (aboutForm != null)
            {
                aboutForm.Dispose();
                aboutForm = null;
            }
            return confirmDlgResult;
        }
        /// <summary>
        /// Takes the same steps as the other overload and passes the same RegistratorInfo values.
        /// </summary>
        internal DialogResult ShowAboutForm(System.Windows.Forms.Control centerInControl)
        {
            System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            string strVersion = thisExe.GetName().Version.ToString();
            string help_cl = System.IO.Path.Combine(Consts.ProductDirectory, System.IO.Path.GetFileName("help_cl.chm"));
            ObroVik.AddIns.Templates.RegistratorInfo info = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", "IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
                                                        "http://www.vendor.example/excel-suite/index.php",
                                                        "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                                                        strVersion,
                                                        Consts.HelpFilename, appObject, null, false, true);
            ObroVik.AddIns.Templates.aboutForm aboutForm = new ObroVik.AddIns.Templates.aboutForm(info);
            DialogResult confirmDlgResult = aboutForm.ShowDialog();

            if (aboutForm != null)
            {
                aboutForm.Dispose();
                aboutForm = null;
            }
            return confirmDlgResult;
        }

        /// <summary>
        /// Unlike the about dialogs, this passes Consts.ProductUninstallCode in the position where
        /// those pass the assembly version.
        /// </summary>
        internal DialogResult ShowTrialForm()
        {
            ObroVik.AddIns.Templates.RegistratorInfo info = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", "IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
                                                "http://www.vendor.example/excel-suite/index.php",
                                                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                                                Consts.ProductUninstallCode, Consts.HelpFilename, appObject, null, false, true);
            ObroVik.AddIns.Templates.trialForm trialForm = new ObroVik.AddIns.Templates.trialForm(info);
            // ShowDialog blocks until the form closes, and the form is disposed of before its
            // result is returned.
            DialogResult confirmDlgResult = trialForm.ShowDialog();

            if (trialForm != null)
            {
                trialForm.Dispose();
                trialForm = null;
            }
            return confirmDlgResult;
        }

    }
}
