/*
 * Wraps a COM licensing object that is created in the constructor and exposes its activated,
 * registered and trial-day state to the add-in. When the object cannot be created, those values
 * fall back to false or zero. The same object is handed to the about and trial dialogs, together
 * with a support mailto link built from the assembly version and details of the Excel and Windows
 * environment. Dispose calls the object's Method3 and then releases the COM reference, so it
 * should come only after the dialogs that share that reference have closed.
 */
using System;
using ObroVik.AddIns.Templates;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using ObroVik.AddIns.Common.XL;
using Microsoft.Office.Core;
using ObroVik.AddIns.Common.Windows;
using System.Globalization;

namespace ObroVik.AddIns.xlSelectSpecialCells
{
    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Null when creation failed. The three state properties and Dispose check for null before
        /// use, while AppObject and the dialog methods pass the value on as it is, possibly null.
        /// </summary>
        private AdxProColThread.ProColThreadClass appObject;

        internal AdxProColThread.ProColThreadClass AppObject
        {
            get
            {
                return appObject;
            }
        }

        internal string HelpString
        {
            get
            {
                return Consts.ProductHelpFilePath;
            }
        }

        internal bool ActivatedVersion
        {
            get
            {
                // Property4 is read as the activated flag, Property3 as the registered flag and
                // Property7 as the trial-day count.
                return (appObject != null) ? appObject.Property4 : false;
            }
        }

        internal bool RegisteredVersion
        {
            get
            {
                return (appObject != null) ? appObject.Property3 : false;
            }
        }

        internal int TrialDays
        {
            get
            {
                return (appObject != null) ? appObject.Property7 : 0;
            }
        }

        internal AdxThreadInfo()
        {
            // A creation failure of any kind is caught and shown to the user in a message box
            // instead of propagating, so the add-in keeps running with appObject set to null.
            try
            {
                appObject = new AdxProColThread.ProColThreadClass();
            }
            catch 
            { 
                System.Windows.Forms.MessageBox.Show(Consts.msgAdxThreadError, "Select Special Cells for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                appObject = null;
            }
            // Method1 is called only on a successfully created object, with two fixed strings.
            if (appObject != null)
                appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
        }

        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                // Method3 must run before ReleaseComObject, because the runtime wrapper cannot be
                // used once it has been released.
                appObject.Method3();
                Marshal.ReleaseComObject(appObject);
            }
        }

        internal string GenerateSupportMail()
        {
            string productName = "IxneNex.com Ultimate Suite for Microsoft Excel".Length > 0
                ? "Select Special Cells for Microsoft Excel (IxneNex.com Ultimate Suite for Microsoft Excel)"
                : "IxneNex.com Select Special Cells for Microsoft Excel";
            string supportMail = string.Empty;
            Assembly assembly = Assembly.GetExecutingAssembly();
            string version = assembly.GetName().Version.ToString();
            bool activated = ActivatedVersion;

            // The subject holds the product name, the suffixed version and the Excel version. The
            // body adds the Excel name, its bitness, version and service pack, a language-pack
            // marker, the Excel culture, the OS version and the Windows user locale. Subject and
            // body are each escaped with Uri.EscapeUriString.
            supportMail = string.Format("mailto:{0}?subject={1}&body={2}",
                            "support@vendor.example",
                            Uri.EscapeUriString(
                            string.Format("{0} version {1}/{2}",
                            productName,
                            version + Consts.RegSuffixes[Convert.ToInt32(activated)] + "TB",
                            adxExcelUtils.Application.ProductVersion)),
                            Uri.EscapeUriString(
                            string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                                productName,
                                version + Consts.RegSuffixes[Convert.ToInt32(activated)] + "TB",
                                adxExcelUtils.Application.ProductName,
                                adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                                adxExcelUtils.Application.ProductVersion,
                                adxExcelUtils.Application.ProductServicePack,
                                adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI) != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDHelp) ? "MUI Pack " : string.Empty,
                                adxExcelUtils.Application.excelCulture.EnglishName,
                                Environment.OSVersion.VersionString,
                                new CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)));

            return supportMail;
        }

        internal DialogResult ShowAboutForm()
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string version = assembly.GetName().Version.ToString();
            // The about dialog gets the support link, the help path, the assembly version and the
            // shared licensing object.
            RegistratorInfo regInfo = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), "http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", version, HelpString, appObject, null);
            aboutForm frm = new aboutForm(regInfo);
            // ShowDialog blocks until the form closes, and the form is disposed before its result
            // is returned.
            DialogResult dlgResult = frm.ShowDialog();

            if (frm != null)
            {
                frm.Dispose();
                frm = null;
            }

            return dlgResult;
        }

        internal DialogResult ShowAboutForm(Control centerInControl)
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string version = assembly.GetName().Version.ToString();
            RegistratorInfo regInfo = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), "http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", version, HelpString, appObject, null);
            aboutForm frm = new aboutForm(regInfo);
            DialogResult dlgResult = frm.ShowDialog();

            if (frm != null)
            {
                frm.Dispose();
                frm = null;
            }

            return dlgResult;
        }

        internal DialogResult ShowTrialForm()
        {
            // In the position where the about dialogs pass the assembly version, the trial dialog
            // gets Consts.ProductUninstallCode instead.
            RegistratorInfo regInfo = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), "http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", Consts.ProductUninstallCode, HelpString, appObject, null);
            trialForm frm = new trialForm(regInfo);
            DialogResult dlgResult = frm.ShowDialog();

            if (frm != null)
            {
                frm.Dispose();
                frm = null;
            }

            return dlgResult;
        }

        internal void Activate()
        {
        }
    }
}
