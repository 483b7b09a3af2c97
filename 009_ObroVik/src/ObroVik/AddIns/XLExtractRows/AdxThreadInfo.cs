/*
 * Wraps a COM object that reports activation, registration and trial days, and builds the support
 * mail and the about and trial dialogs from it. The constructor creates the object and calls
 * Method1. If either step throws, it shows an error and leaves the object null, so
 * ActivatedVersion and RegisteredVersion then read false and TrialDays reads 0. Dispose calls
 * Method3 before releasing the COM reference. Both dialogs receive the same object inside a
 * RegistratorInfo.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Templates;
using AdxPC = AdxProColThread;

namespace ObroVik.AddIns.XLExtractRows
{
    class AdxThreadInfo : IDisposable
    {
        private const string SuiteName = "IxneNex.com Ultimate Suite for Microsoft Excel";
        private const string SupportAddress = "support@suite-vendor.example";
        private const string ProductPage = "http://www.suite-vendor.example/excel-suite/index.php";
        private const string PurchasePage = "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about";

        private AdxPC.ProColThreadClass appObject = null;

        internal AdxPC.ProColThreadClass AppObject { get { return this.appObject; } }
        /// <summary>
        /// Reads Property5 by name through late-bound reflection and casts the result to string;
        /// DataPtr does the same with Property6.
        /// </summary>
        internal string InfRec
        {
            get
            {
                return (string)this.appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, this.appObject, null);
            }
        }
        internal string DataPtr
        {
            get
            {
                return (string)this.appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, this.appObject, null);
            }
        }

        /// <summary>
        /// These three properties check for a null object first, so they still answer after a
        /// failed construction.
        /// </summary>
        internal bool ActivatedVersion
        {
            get { return this.appObject != null && this.appObject.Property4; }
        }
        internal bool RegisteredVersion
        {
            get { return this.appObject != null && this.appObject.Property3; }
        }
        internal int TrialDays
        {
            get { return this.appObject != null ? this.appObject.Property7 : 0; }
        }

        internal AdxThreadInfo()
        {
            try
            {
                this.appObject = new AdxPC.ProColThreadClass();
                if (this.appObject != null)
                    this.appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULS6");
            }
            catch
            {
                Common.Messages.ShowError(Consts.msgAdxThreadError, "Extract Data");
                this.appObject = null;
            }
        }

        /// <summary>
        /// Method3 runs while the reference is still live; after the RCW is released, the object
        /// should not be used again.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.appObject != null)
            {
                this.appObject.Method3();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.appObject);
            }
        }

        internal string GenerateSupportMail()
        {
            // Picks the name with the suite in parentheses whenever SuiteName is non-empty.
            string productFullName = SuiteName.Length > 0 ? "Extract Data for Microsoft Excel (" + SuiteName + ")" : "IxneNex.com Extract Data for Microsoft Excel";
            string mail = String.Empty;
            bool isActivated = this.ActivatedVersion;
            // The subject and body are escaped separately with Uri.EscapeUriString so that spaces
            // and line breaks survive inside the mailto link. The version text joins
            // ProductVersion, the suffix chosen by the activation flag, and "TB". The body lists
            // the product, the Excel name, bitness, version and service pack, a MUI note when the
            // install language differs from the UI language, the Excel culture, the OS version and
            // the user's default locale.
            mail = String.Format("mailto:{0}?subject={1}&body={2}",
                SupportAddress,
                Uri.EscapeUriString(
                    String.Format("Need help with {0} version {1}/{2}",
                        productFullName,
                        Consts.ProductVersion.ToString() + Consts.RegSuffixes[isActivated] + "TB",
                        Common.XL.adxExcelUtils.Application.ProductVersion
                    )
                ),
                Uri.EscapeUriString(
                    String.Format("Hello,\n\nPlease see my technical details below:\n" + "{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}", productFullName,
                        Consts.ProductVersion.ToString() + Consts.RegSuffixes[isActivated] + "TB",
                        Common.XL.adxExcelUtils.Application.ProductName,
                        Common.XL.adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty,
                        Common.XL.adxExcelUtils.Application.ProductVersion,
                        Common.XL.adxExcelUtils.Application.ProductServicePack,
                        Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) != Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : String.Empty,
                        Common.XL.adxExcelUtils.Application.excelCulture.EnglishName,
                        System.Environment.OSVersion.VersionString,
                        new System.Globalization.CultureInfo(Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName)
                )
            );
            return mail;
        }

        internal DialogResult ShowAboutForm()
        {
            // Passes no control, so the dialog is built without a control to center in.
            return this.ShowAboutForm(null);
        }

        internal DialogResult ShowAboutForm(System.Windows.Forms.Control centerInControl)
        {
            RegistratorInfo rInfo = new RegistratorInfo(SuiteName, SuiteName, this.GenerateSupportMail(), ProductPage, PurchasePage, Consts.ProductVersion.ToString(), Consts.ProductHelpFilePath, this.appObject, null, false, true);
            aboutForm f = null;
            if (centerInControl != null)
            {
                f = new aboutForm(rInfo, centerInControl);
            }
            else
            {
                f = new aboutForm(rInfo);
            }
#pragma warning disable 618
            // Warning 618, use of an obsolete member, is suppressed only around this call.
            System.Windows.Forms.DialogResult res = f.ShowDialog();
#pragma warning restore 618
            // The form is disposed right after the modal dialog closes, and the result captured
            // before disposal is returned.
            if (f != null)
            {
                f.Dispose();
                f = null;
            }
            return res;
        }


        internal DialogResult ShowTrialForm()
        {
            // Unlike ShowAboutForm, this passes Consts.ProductUninstallCode in the slot where the
            // about dialog receives the product version.
            RegistratorInfo rInfo = new RegistratorInfo(SuiteName, SuiteName, this.GenerateSupportMail(), ProductPage, PurchasePage, Consts.ProductUninstallCode, Consts.ProductHelpFilePath, this.appObject, null, false, true);
            trialForm f = new trialForm(rInfo);
#pragma warning disable 618
            System.Windows.Forms.DialogResult res = f.ShowDialog();
#pragma warning restore 618
            if (f != null)
            {
                f.Dispose();
                f = null;
            }
            return res;
        }
    }
}
