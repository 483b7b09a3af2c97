/*
 * Wraps a COM licensing object that is created and initialised in the constructor, and exposes its
 * registration, activation and trial-day state plus two string values read by late binding. The
 * same object is passed into the about and trial dialogs, and its support mailto link is built
 * from host Excel and OS details. If creation fails, the user sees an error box and the object
 * stays null. The bool and int properties then fall back to false and 0, but InfRec and DataPtr
 * need a live object. Dispose calls Method3 and then releases the COM reference, so it belongs
 * after any dialog using the object has closed.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using MSExcel=Microsoft.Office.Interop.Excel;

using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.AddIns.Common.XL;

using AdxProColThread;

namespace ObroVik.AddIns.xlSplitTableWizard
{
    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Owned by this instance and released only in Dispose; null when construction or Method1
        /// threw.
        /// </summary>
        private AdxProColThread.ProColThreadClass appObject;
        internal AdxProColThread.ProColThreadClass AppObject
        {
            get
            {
                return this.appObject;
            }
        }

        internal string InfRec
        {
            get
            {
                // Read by name through reflection with BindingFlags.GetProperty instead of a typed
                // member; calling GetType on a null appObject throws NullReferenceException.
                return (string)this.appObject.GetType().InvokeMember("Property5",
                    System.Reflection.BindingFlags.GetProperty, null, this.appObject, null);
            }
        }

        internal string DataPtr
        {
            get
            {
                return (string)this.appObject.GetType().InvokeMember("Property6",
                    System.Reflection.BindingFlags.GetProperty, null, this.appObject, null);
            }
        }

        internal bool ActivatedVersion
        {
            // Null-guarded, so a failed construction reads as not activated.
            get { return this.appObject != null && this.appObject.Property4; }
        }

        internal bool RegisteredVersion
        {
            get { return this.appObject != null && this.appObject.Property3; }
        }

        internal int TrialDays
        {
            // Yields 0 when no COM object exists.
            get { return this.appObject == null ? 0 : this.appObject.Property7; }
        }

        internal AdxThreadInfo()
        {
            try
            {
                appObject = new AdxProColThread.ProColThreadClass();
                if (appObject != null)
                {
                    // Runs straight after creation, before any property is read, and sits inside
                    // the same try as the constructor.
                    appObject.Method1(@"Add-in Express\Ultimate Suite for Microsoft Excel", "EULTM");
                }
            }
            catch
            {
                // One catch covers both object creation and Method1, so either failure leaves a
                // usable instance with a null object.
                MessageBox.Show(Consts.msgAdxThreadError, "Split Table Wizard for Microsoft Excel", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                appObject = null;
            }
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IDisposable
        /// reference or a using block. Method3 must run before ReleaseComObject, because the
        /// wrapper cannot be used once released.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.appObject != null)
            {
                this.appObject.Method3();
                Marshal.ReleaseComObject(this.appObject);
            }
        }

        internal string GenerateSupportMail()
        {
            string product = ("IxneNex.com Ultimate Suite for Microsoft Excel".Length > 0)
                ? "Split Table Wizard for Microsoft Excel (IxneNex.com Ultimate Suite for Microsoft Excel)"
                : "IxneNex.com Split Table Wizard for Microsoft Excel";
            // The activated flag indexes Consts.RegSuffixes, choosing the version suffix for both
            // subject and body.
            string result = String.Empty; bool activated = this.ActivatedVersion;
            // The subject carries the product, version plus suffix plus "CM", and the Excel
            // version. The body adds the Excel name, a 64-bit marker, the service pack, "MUI Pack
            // " when the install and UI language IDs differ, Excel and user-locale culture names,
            // and the OS version. EscapeUriString percent-encodes spaces and the newlines, such as
            // " " to %20 and "\n" to %0A.
            result = String.Format("mailto:{0}?subject={1}&body={2}",
                "support@ixnenex.example",
                   Uri.EscapeUriString(String.Format("{0} version {1}/{2}", product, Consts.ProductVersion.ToString() + Consts.RegSuffixes[activated] + "CM",
                                                        adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}", 
                    product, Consts.ProductVersion.ToString() + Consts.RegSuffixes[activated] + "CM",
                    adxExcelUtils.Application.ProductName,
                    adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty, adxExcelUtils.Application.ProductVersion,
                    adxExcelUtils.Application.ProductServicePack,
                    (adxExcelUtils.Application.excelApp.LanguageSettings.LanguageID[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall] !=
                     adxExcelUtils.Application.excelApp.LanguageSettings.LanguageID[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI]) ?
                        "MUI Pack " : String.Empty,
                    adxExcelUtils.Application.excelCulture.EnglishName,
                    Environment.OSVersion.VersionString,
                    new CultureInfo(Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName))
                   );
            return result;
        }
        
        /// <summary>
        /// Passing null makes the other overload use the form constructor without a centering
        /// control.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCollection)
        {
            return ShowAboutForm(firstStartCollection, null);
        }

        /// <summary>
        /// Builds the registration info with a fresh support link and the shared COM object, shows
        /// the form modally, disposes it after ShowDialog returns and hands back the dialog result.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl)
        {
            Templates.RegistratorInfo info = new Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(), "http://www.ixnenex.example/excel-suite/index.php",
                "http://www.ixnenex.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", Consts.ProductVersion.ToString(),
                Consts.ProductHelpFilePath, appObject, null);
            Templates.aboutForm form = null;
            if (centerInControl != null)
            {
                form = new Templates.aboutForm(info, centerInControl);
            }
            else
            {
                form = new Templates.aboutForm(info);
            }
            DialogResult dlgResult = form.ShowDialog();
            if (form != null)
            {
                form.Dispose(); form = null;
            }
            return dlgResult;
        }

        internal DialogResult ShowTrialForm()
        {
            // Same info as the about form, except Consts.ProductUninstallCode goes where that form
            // passes the product version.
            Templates.RegistratorInfo info = new Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(), "http://www.ixnenex.example/excel-suite/index.php",
                "http://www.ixnenex.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", Consts.ProductUninstallCode,
                Consts.ProductHelpFilePath, appObject, null);
            Templates.trialForm form = new Templates.trialForm(info);
            DialogResult dlgResult = form.ShowDialog();
            if (form != null)
            {
                form.Dispose(); form = null;
            }
            return dlgResult;
        }
    }
}
