/*
 * Owns one ProColThreadClass COM object carrying the registration state of the Merge Tables Wizard
 * add-in. The object's flags feed a support mailto link and the About and trial dialogs.
 * Construction creates the object and calls Method1, and on any exception it shows an error box
 * and keeps a null reference. ActivatedVersion, RegisteredVersion and TrialDays then yield false,
 * false and 0. Disposal calls Method3 before releasing the COM reference.
 */
namespace ObroVik.AddIns.XLMergeTables
{
    using ObroVik.AddIns.Common.XL;
    using ObroVik.AddIns.Templates;
    using AdxProColThread;
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Null after a failed construction; ActivatedVersion, RegisteredVersion and TrialDays
        /// guard against that, while InfRec and DataPtr use it directly.
        /// </summary>
        private ProColThreadClass appObject;

        internal AdxThreadInfo()
        {
            // One try covers both creation and Method1, so an exception from either ends with the
            // field reset to null by the catch block.
            try
            {
                this.appObject = new ProColThreadClass();
                if (this.appObject != null)
                {
                    this.appObject.Method1(@"Add-in Express\Ultimate Suite for Microsoft Excel", "EULTM");
                }
            }
            catch
            {
                // No rethrow: the instance is still constructed, and code that reads its status
                // gets the null-object defaults.
                MessageBox.Show(Consts.msgAdxThreadError, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.appObject = null;
            }
        }

        /// <summary>
        /// Reachable only through an IDisposable reference or a using block, because the interface
        /// is implemented explicitly.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.appObject != null)
            {
                // Runs before ReleaseComObject, while the runtime callable wrapper still holds the
                // COM reference.
                this.appObject.Method3();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.appObject);
            }
        }

        /// <summary>
        /// The subject is "&lt;title&gt; version &lt;ProductVersion&gt;&lt;suffix&gt;C/&lt;Excel
        /// version&gt;". The suffix is RegSuffixes[1] when ActivatedVersion is true and
        /// RegSuffixes[0] otherwise. Subject and body are escaped separately with
        /// Uri.EscapeUriString.
        /// </summary>
        internal string GenerateSupportMail()
        {
            string str = "IxneNex.com Ultimate Suite for Microsoft Excel".Length > 0 ? "Merge Tables Wizard for Microsoft Excel (IxneNex.com Ultimate Suite)" : "IxneNex.com Merge Tables Wizard for Microsoft Excel";
            string str2 = string.Empty;
            // Captured once so both format calls pick the same RegSuffixes entry.
            bool flag = this.ActivatedVersion;
            // The "MUI Pack " marker appears only when get_LanguageID returns different IDs for
            // the UI and install languages. The last field is the English name of a CultureInfo
            // built from the user's default LCID.
            str2 = string.Format("mailto:{0}?subject={1}&body={2}",
                "support@vendor.example",
                Uri.EscapeUriString(string.Format("{0} version {1}/{2}", str, Consts.ProductVersion.ToString() + Consts.RegSuffixes[flag ? 1 : 0] + "C", adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                                                  new object[] { str, Consts.ProductVersion.ToString() + Consts.RegSuffixes[flag ? 1 : 0] + "C", adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty, adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack, (int) adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) != (int) adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) ? "MUI Pack " : string.Empty, adxExcelUtils.Application.excelCulture.EnglishName, Environment.OSVersion.VersionString, new  CultureInfo(ObroVik.AddIns.Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName })));
            return str2;

        }

        /// <summary>
        /// Passes null as the centering control, which makes the other overload use the
        /// single-argument aboutForm constructor.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCollection)
        {
            return this.ShowAboutForm(firstStartCollection, null);
        }

        internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl)
        {
            // The fifth argument carries the product version string, and the COM object is handed
            // over as is, including when it is null.
            RegistratorInfo registratorInfo = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
                                                                  this.GenerateSupportMail(),
                                                                  "http://www.vendor.example/excel-suite/index.php",
                                                                  "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                                                                  Consts.ProductVersion.ToString(),
                                                                  Consts.ProductHelpFilePath,
                                                                  this.appObject,     
                                                                  null);

            aboutForm form = null;
            if (centerInControl != null)
                form = new aboutForm(registratorInfo, centerInControl);
            else
                form = new aboutForm(registratorInfo);
            // Blocks until the dialog closes and returns its result.
            DialogResult result = form.ShowDialog();
            form = null;
            return result;
        }

        /// <summary>
        /// Builds a RegistratorInfo that differs from the About dialog's only in passing
        /// Consts.ProductUninstallCode as the fifth argument, then shows trialForm modally.
        /// </summary>
        internal DialogResult ShowTrialForm()
        {
            RegistratorInfo registratorInfo = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
                                                                  this.GenerateSupportMail(),
                                                                  "http://www.vendor.example/excel-suite/index.php",
                                                                  "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                                                                  Consts.ProductUninstallCode,
                                                                  Consts.ProductHelpFilePath,
                                                                  this.appObject,
                                                                  null);

            trialForm form = new trialForm(registratorInfo);
            DialogResult result = form.ShowDialog();
            form = null;
            return result;
        }

        /// <summary>
        /// Hands out the wrapper's own COM reference, possibly null; releasing it stays with
        /// Dispose.
        /// </summary>
        internal ProColThreadClass AppObject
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
                // Reads Property5 by late binding via InvokeMember and casts the result to string.
                return (string) this.appObject.GetType().InvokeMember("Property5", System.Reflection.BindingFlags.GetProperty, null, this.appObject, null);
            }
        }

        internal string DataPtr
        {
            get
            {
                // Same late-bound pattern, reading Property6.
                return (string) this.appObject.GetType().InvokeMember("Property6", System.Reflection.BindingFlags.GetProperty, null, this.appObject, null);
            }
        }

        internal bool ActivatedVersion
        {
            get
            {
                // False when no COM object exists; otherwise Property4, which also picks the
                // suffix in GenerateSupportMail.
                return this.appObject != null && this.appObject.Property4;
            }
        }

        internal bool RegisteredVersion
        {
            get
            {
                // False when no COM object exists; otherwise Property3.
                return this.appObject != null && this.appObject.Property3;
            }
        }

        internal int TrialDays
        {
            get
            {
                // 0 when no COM object exists; otherwise Property7.
                return this.appObject != null ? this.appObject.Property7 : 0;
            }
        }
    }
}
