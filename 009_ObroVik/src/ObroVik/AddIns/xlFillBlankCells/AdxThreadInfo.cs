/*
 * Wraps a COM object of type AdxProColThread.ProColThreadClass and builds the support link and
 * modal about and trial forms for the Fill Blank Cells add-in. The constructor tries to create the
 * object and calls Method1 on it only if that works. The three status properties read from the
 * object and return false or 0 when it is null. GenerateSupportMail tags the version with "TB",
 * and the forms get their help path from HelpString instead of a constant. Dispose calls Method3
 * before releasing the COM reference, so it should follow the last property or form call.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using ObroVik.XL;
using ObroVik.MSO;
using xlAddin = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.xlFillBlankCells;

namespace ObroVik.AddIns.xlFillBlankCells {
    /// <summary>
    ///  Thread information structure ADXThreadInfo (ActivatedVersion property)
    /// </summary>
    internal class AdxThreadInfo : IDisposable {
        /// <summary>
        /// Null when creation failed. The properties check for null, and the forms receive it
        /// unchanged.
        /// </summary>
        private AdxProColThread.ProColThreadClass appObject ;
        internal AdxProColThread.ProColThreadClass AppObject {
            get {
                return appObject ;
            }
        }

        /// <summary>
        /// Path.GetFileName returns a bare file name unchanged, so this is Consts.ProductDirectory
        /// joined with help_cl.chm. For example, C:\Prod gives C:\Prod\help_cl.chm. The path is
        /// rebuilt on every read.
        /// </summary>
        internal string HelpString {
            get {
                return System.IO.Path.Combine(Consts.ProductDirectory, System.IO.Path.GetFileName("help_cl.chm")) ;
            }
        }

        /// <summary>
        /// Returns Property4 of the COM object, or false without it. This flag picks the
        /// RegSuffixes entry in the support mail.
        /// </summary>
        internal Boolean ActivatedVersion {
            get {
                if (appObject != null)
                    return appObject.Property4 ;
                return false ;
            }
        }
        /// <summary>
        /// Uses the same null fallback as ActivatedVersion, but reads Property3.
        /// </summary>
        internal Boolean RegisteredVersion {
            get {
                if (appObject != null)
                    return appObject.Property3 ;
                return false ;
            }
        }
        /// <summary>
        /// Returns Property7 of the COM object, or 0 when the object is missing, which looks the
        /// same as a reported 0.
        /// </summary>
        internal int TrialDays {
            get {
                if (appObject != null)
                    return appObject.Property7 ;
                return 0 ;
            }
        }

        internal AdxThreadInfo() {
            // If creating the COM class throws, the catch shows an error box titled for Fill Blank
            // Cells and leaves the object null instead of letting the constructor fail.
            try {
                this.appObject = new AdxProColThread.ProColThreadClass() ;
            }
            catch {
                System.Windows.Forms.MessageBox.Show(Consts.msgAdxThreadError, "Fill Blank Cells for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error) ;
                this.appObject = null ;
            }
            // Method1 runs only on a created object, with the suite's key path and code string.
            if (appObject != null)
                appObject.Method1(@"Add-in Express\Ultimate Suite for Microsoft Excel", "EULTM") ;
        }
        #region IDisposable Members
        /// <summary>
        /// This is explicit, so it can only be called through IDisposable or a using block. Method3
        /// must run before ReleaseComObject, after which the wrapper can no longer be called.
        /// </summary>
        void System.IDisposable.Dispose() { ;
            if (appObject != null) {
                appObject.Method3() ;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(appObject) ;
            }
        }
        #endregion

        internal string GenerateSupportMail() {
            // The tested literal is non-empty, so the longer suite-branded title is always the one
            // chosen.
            string lngTitle = ("Ultimate Suite for Microsoft Excel".Length > 0) ? "Fill Blank Cells for Microsoft Excel (IxneNex.com Ultimate Suite for Microsoft Excel)" : "IxneNex.com Fill Blank Cells for Microsoft Excel" ;
            string sMailURL = string.Empty ;
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly() ;
            string sVersion = asm.GetName().Version.ToString() ;
            bool isActivated = this.ActivatedVersion ;
            sMailURL = string.Format("mailto:{0}?subject={1}&body={2}",
            "support@suite-vendor.example",
            Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
                                              lngTitle,
                                              sVersion + Consts.RegSuffixes[isActivated] + "TB",
                                              adxExcelUtils.Application.ProductVersion)),
            Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                                              lngTitle,
                                              sVersion + Consts.RegSuffixes[isActivated] + "TB",
                                              adxExcelUtils.Application.ProductName,
                                              adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                                              adxExcelUtils.Application.ProductVersion,
                                              adxExcelUtils.Application.ProductServicePack,
                                              (adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI)) ? "MUI Pack " : string.Empty,
                                              adxExcelUtils.Application.excelCulture.EnglishName,
                                              System.Environment.OSVersion.VersionString,
                                              new System.Globalization.CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName))) ;
            return sMailURL ;
        }
        /// <summary>
        /// Packs the support link, URLs, assembly version, HelpString and the COM object, which may
        /// be null, into a RegistratorInfo and shows the about form modally.
        /// </summary>
        internal DialogResult ShowAboutForm() {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly() ;
            string sVersion = asm.GetName().Version.ToString() ;
            ObroVik.AddIns.Templates.RegistratorInfo regi = new ObroVik.AddIns.Templates.RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(),
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                sVersion,
                this.HelpString,
                this.appObject,
                null) ;
            ObroVik.AddIns.Templates.aboutForm fAbout = new ObroVik.AddIns.Templates.aboutForm(regi) ;
            DialogResult dr = fAbout.ShowDialog() ;
            // ShowDialog leaves the form undisposed when it closes, so it is disposed here after
            // its result has been saved.
            fAbout.Dispose() ;
            fAbout = null ;
            return dr ;
        }
        /// <summary>
        /// Builds the same RegistratorInfo and shows the same about form as the parameterless
        /// overload.
        /// </summary>
        internal DialogResult ShowAboutForm(Control centerInControl) {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly() ;
            string sVersion = asm.GetName().Version.ToString() ;
            ObroVik.AddIns.Templates.RegistratorInfo regi = new ObroVik.AddIns.Templates.RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(),
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                sVersion,
                this.HelpString,
                this.appObject,
                null) ;
            ObroVik.AddIns.Templates.aboutForm fAbout = new ObroVik.AddIns.Templates.aboutForm(regi) ;
            DialogResult dr = fAbout.ShowDialog() ;
            fAbout.Dispose() ;
            fAbout = null ;
            return dr ;
        }
        /// <summary>
        /// Passes Consts.ProductUninstallCode where the about forms pass the version, and shows the
        /// trial form. That form is disposed after ShowDialog for the same reason.
        /// </summary>
        internal DialogResult ShowTrialForm() {
            ObroVik.AddIns.Templates.RegistratorInfo regi = new ObroVik.AddIns.Templates.RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(),
                "http://www.suite-vendor.example/excel-suite/index.php",
                "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                Consts.ProductUninstallCode,
                this.HelpString,
                this.appObject,
                null) ;
            ObroVik.AddIns.Templates.trialForm fTrial = new ObroVik.AddIns.Templates.trialForm(regi) ;
            DialogResult dr = fTrial.ShowDialog() ;
            fTrial.Dispose() ;
            fTrial = null ;
            return dr ;
        }

        internal void Activate() {
        }
    }
}
