/*
 * Wraps a COM licensing object that the constructor creates and initializes, and exposes its state
 * through properties, two of them read by late-bound reflection. The same object is handed to the
 * about and trial dialogs, whose registration info also carries a support mailto link built from
 * product, Excel and OS details. If construction fails, the field stays null and the flag and
 * day-count properties fall back to false and 0. Disposal calls Method3 on the object before
 * releasing the COM reference.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using AdxProColThread;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.XLCombineRows {
    class AdxThreadInfo: IDisposable {

        /// <summary>
        /// Null when the constructor's try block failed. Otherwise it is shared by every property,
        /// by Dispose, and by both dialogs through AppObject.
        /// </summary>
        private ProColThreadClass appObject = null;
        internal ProColThreadClass AppObject { 
            get { return appObject; }
        }

        internal string  InfRec { 
            get {
                // Property5 is fetched by name with InvokeMember, not through a typed member, and
                // the result is cast to string. It is read on each access, with no caching.
                return (string)appObject.GetType().InvokeMember(
                    "Property5", 
                    BindingFlags.GetProperty, 
                    null, 
                    appObject, 
                    null); 
            } 
        }
        internal string  DataPtr { 
            get {
                // Same late-bound read as InfRec, but for Property6.
                return (string)appObject.GetType().InvokeMember(
                    "Property6", 
                    BindingFlags.GetProperty, 
                    null, 
                    appObject, 
                    null); 
            } 
        }

        internal bool ActivatedVersion {
            // Typed COM read. A missing object reads as false, so a failed constructor leaves the
            // add-in reporting not activated.
            get { return appObject != null ? appObject.Property4 : false; }
        }
        internal bool RegisteredVersion { 
            get { return appObject != null ? appObject.Property3 : false;} 
        }
        internal int TrialDays { 
            get { return appObject != null ? appObject.Property7 : 0; } 
        }

        /// <summary>
        /// Any exception from creating or initializing the object shows an error box and resets
        /// appObject to null. The add-in therefore continues with no licensing object instead of
        /// throwing.
        /// </summary>
        internal AdxThreadInfo() {
            try {
                appObject = new ProColThreadClass();
                if (appObject != null)
                    appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
            }
            catch {
                MessageBox.Show(
                    Consts.msgAdxThreadError, 
                    "Combine Rows Wizard for Microsoft Excel", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                appObject = null;
            }
        }
        /// <summary>
        /// Implemented explicitly, so callers must go through IDisposable, for example with a using
        /// block. Method3 must run before ReleaseComObject, because after release the object can no
        /// longer be called.
        /// </summary>
        void IDisposable.Dispose() {
            if (appObject != null) {
                appObject.Method3();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(appObject);
            }
        }
        internal string GenerateSupportMail() {
            string productName = AdxExcelSettings.GetProductNameStatic();
            // If the settings name is "Pro", this gives ProductNameSimple + " (Pro)". An empty
            // name instead gives the fixed prefixed simple name.
            productName = productName.Length > 0 ? 
                              Consts.ProductNameSimple + " (" + productName + ")" : 
                              "IxneNex.com " + Consts.ProductNameSimple;
            string Result = String.Empty;
            bool activatedVersion = this.ActivatedVersion;
            // Subject and body are escaped separately with EscapeUriString. The version text is
            // ProductVersion, then the RegSuffixes entry chosen by the activation flag, then "C".
            // The body has two lines: the product line, then an Excel line followed by the OS and
            // user-locale line. "MUI Pack " is added only when Excel's install language ID differs
            // from its UI language ID.
            Result = String.Format(
                "mailto:{0}?subject={1}&body={2}",
                "support@vendor.example",
                Uri.EscapeUriString(String.Format(
                    "{0} version {1}/{2}",
                    productName,
                    Consts.ProductVersion.ToString() + Consts.RegSuffixes[activatedVersion] + "C",
                    adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(String.Format(
                    "{0} ({1})\n" +
                    "{2}{3} ({4}) {5}, {6}Locale - {7}\n" +
                    "{8}, User locale - {9}",
                    productName,
                    Consts.ProductVersion.ToString() + Consts.RegSuffixes[activatedVersion] + "C",
                    adxExcelUtils.Application.ProductName,
                    adxExcelUtils.Application.Is64bit ? " 64-bit": String.Empty,
                    adxExcelUtils.Application.ProductVersion,
                    adxExcelUtils.Application.ProductServicePack,
                    adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) !=
                    adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) ?
                        "MUI Pack " : String.Empty,
                    adxExcelUtils.Application.excelCulture.EnglishName,
                    Environment.OSVersion.VersionString,
                    new CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName
           )));
            return Result;
        }

        internal DialogResult ShowAboutForm(bool firstStartCollection) {
            // Passing null for the control selects the form constructor without centering.
            return ShowAboutForm(firstStartCollection, null);
        }
        internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl) {
            // The registration info passed to the dialog gets the current support link and the
            // live COM object. The version string goes in the slot where the trial form passes the
            // uninstall code.
            ObroVik.AddIns.Templates.RegistratorInfo info = 
                new ObroVik.AddIns.Templates.RegistratorInfo(
                    "IxneNex.com Ultimate Suite for Microsoft Excel",
                    GenerateSupportMail(),
                    "http://www.vendor.example/excel-suite/index.php",
                    "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                    Consts.ProductVersion.ToString(), 
                    Consts.ProductHelpFilePath,
                    this.AppObject,
                    null);
            ObroVik.AddIns.Templates.aboutForm dlg = null;
            if (centerInControl != null )
                dlg = new ObroVik.AddIns.Templates.aboutForm(info, centerInControl);
            else
                dlg = new ObroVik.AddIns.Templates.aboutForm(info);

            // Shown modally. The result is kept so the form can be disposed before returning it.
            DialogResult rslt = dlg.ShowDialog();
            if (dlg != null) {
                dlg.Dispose();
                dlg = null;
            }
            return rslt;
        }
        internal DialogResult ShowTrialForm()
        {
            string productName = Consts.ProductNameWithCollectionName;
            // Built like the about form's info, except Consts.ProductUninstallCode replaces the
            // version string.
            ObroVik.AddIns.Templates.RegistratorInfo info = 
                new ObroVik.AddIns.Templates.RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(),
                "http://www.vendor.example/excel-suite/index.php",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                Consts.ProductUninstallCode, 
                Consts.ProductHelpFilePath,
                this.AppObject, null);
            ObroVik.AddIns.Templates.trialForm dlg = 
                new ObroVik.AddIns.Templates.trialForm(info);

            // Modal, like the about form; the form is disposed once it closes.
            DialogResult rslt = dlg.ShowDialog();
            if (dlg != null) {
                dlg.Dispose();
                dlg = null;
            }
            return rslt;
        }
    }
}
