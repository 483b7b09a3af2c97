/*
 * Wraps one ProColThreadClass COM object that holds the registration state for the Duplicate
 * Remover add-in, and builds the support e-mail link and dialogs around it. The constructor
 * creates the object and calls Method1 on it. If either step throws, a message box is shown and
 * the field is left null, so the boolean and day-count properties fall back to false and 0.
 * GenerateSupportMail reads ActivatedVersion and details of the running Excel instance. Both form
 * methods put that link and the same COM object into a RegistratorInfo before showing a modal
 * dialog. Dispose calls Method3 and then releases the COM reference.
 */
namespace ObroVik.AddIns.XLDupRemover
{
    using ObroVik.AddIns.Common.XL;
    using ObroVik.AddIns.Templates;
    using AdxProColThread;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// The single COM instance this wrapper owns and releases in Dispose; null when
        /// construction failed, which ActivatedVersion, RegisteredVersion and TrialDays check for.
        /// </summary>
        private ProColThreadClass appObject;

        internal AdxThreadInfo()
        {
            // Creation and the Method1 call share one try, so a failure in either step ends with
            // appObject set back to null rather than holding an object whose Method1 call failed.
            try
            {
                this.appObject = new ProColThreadClass();
                if (this.appObject != null)
                {
                    // Method1 runs right after creation and before any other member of the object
                    // is used by this class.
                    this.appObject.Method1(@"Add-in Express\Ultimate Suite for Microsoft Excel", "EULTM");
                }
            }
            catch
            {
                // The exception is swallowed after the message, so the caller still gets an
                // instance; its boolean properties then report false and TrialDays reports 0.
                MessageBox.Show(Consts.msgAdxThreadError, "Duplicate Remover for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.appObject = null;
            }
        }

        /// <summary>
        /// Explicit interface implementation, so callers reach it only through an IDisposable
        /// reference or a using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.appObject != null)
            {
                // Method3 is called while the reference is still live, before ReleaseComObject
                // decrements the runtime callable wrapper's reference count.
                this.appObject.Method3();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.appObject);
            }
        }

        /// <summary>
        /// Builds a mailto link whose subject and body are each escaped with Uri.EscapeUriString.
        /// The version text is ProductVersion, then RegSuffixes[1] when activated or RegSuffixes[0]
        /// otherwise, then a literal "C". With an activated copy, the subject reads "&lt;title&gt;
        /// version &lt;ProductVersion&gt;&lt;RegSuffixes[1]&gt;C/&lt;Excel version&gt;".
        /// </summary>
        internal string GenerateSupportMail()
        {
            // The suite literal is never empty, so the "(IxneNex.com Ultimate Suite)" title is the
            // one always used.
            string str = "IxneNex.com Ultimate Suite for Microsoft Excel".Length > 0 ? "Duplicate Remover for Microsoft Excel (IxneNex.com Ultimate Suite)" : "IxneNex.com Duplicate Remover for Microsoft Excel";
            string str2 = string.Empty;
            // Read once so that the subject and the body use the same suffix; it is false when
            // appObject is null, so index 0 is used then.
            bool flag = this.ActivatedVersion;
            // The body adds Excel's product name, " 64-bit" on 64-bit Excel, the version and
            // service pack, and "MUI Pack " when the UI language ID differs from the install
            // language ID. It then adds the Excel culture, the OS version string and the English
            // name of the user's default locale. The "\n" separators are escaped to %0A.
            str2 = 
                string.Format("mailto:{0}?subject={1}&body={2}",
                  "support@vendor.example",
                  Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
                                                    str,
                                                    Consts.ProductVersion.ToString() + Consts.RegSuffixes[flag ? 1 : 0] + "C",
                                                    adxExcelUtils.Application.ProductVersion)),
                  Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                                                    new object[]
                            { str, 
                              Consts.ProductVersion.ToString() + Consts.RegSuffixes[flag ? 1 : 0] + "C", 
                              adxExcelUtils.Application.ProductName, 
                              adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                              adxExcelUtils.Application.ProductVersion, 
                              adxExcelUtils.Application.ProductServicePack,
                              (int) adxExcelUtils.Application.excelApp.LanguageSettings.LanguageID[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI] != (int) adxExcelUtils.Application.excelApp.LanguageSettings.LanguageID[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall] ? "MUI Pack " : string.Empty, 
                              adxExcelUtils.Application.excelCulture.EnglishName, 
                              Environment.OSVersion.VersionString,
                              new System.Globalization.CultureInfo(ObroVik.AddIns.Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName})));
            return str2;
        }

        /// <summary>
        /// Convenience overload that passes a null centering control, which selects the
        /// single-argument aboutForm constructor.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCollection)
        {
            return this.ShowAboutForm(firstStartCollection, null);
        }

        internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl)
        {
            // The fifth argument is the product version string here, whereas the trial form gets
            // the uninstall code in that position. The COM object is passed by reference, so the
            // form reads the same registration state as this wrapper.
            RegistratorInfo registratorInfo = new RegistratorInfo( "IxneNex.com Ultimate Suite for Microsoft Excel",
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

            // ShowDialog blocks until the form closes, and WinForms does not dispose a modally
            // shown form on close, so it is disposed here after the result is taken.
            DialogResult result = form.ShowDialog();
            if (form != null)
            {
                form.Dispose();
                form = null;
            }
            return result;
        }

        internal DialogResult ShowTrialForm()
        {
            // Same arguments as the About form except the fifth, which is
            // Consts.ProductUninstallCode instead of the version string.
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
            if (form != null)
            {
                form.Dispose();
                form = null;
            }
            return result;
        }

        /// <summary>
        /// Returns the shared COM object, which may be null; Dispose on this wrapper releases it,
        /// so callers must not release it themselves.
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
                // Late-bound read of Property5 through InvokeMember, with the result cast to
                // string; unlike the boolean properties, it needs appObject to be non-null.
                return (string) this.appObject.GetType().InvokeMember("Property5", System.Reflection.BindingFlags.GetProperty, null, this.appObject, null);
            }
        }

        internal string DataPtr
        {
            get
            {
                // Same late-bound pattern as InfRec, reading Property6.
                return (string) this.appObject.GetType().InvokeMember("Property6", System.Reflection.BindingFlags.GetProperty, null, this.appObject, null);
            }
        }

        internal bool ActivatedVersion
        {
            get
            {
                // Short-circuits to false without a COM object; otherwise it returns Property4,
                // which also chooses the RegSuffixes entry in GenerateSupportMail.
                return this.appObject != null && this.appObject.Property4;
            }
        }

        internal bool RegisteredVersion
        {
            get
            {
                // Short-circuits to false without a COM object; otherwise it returns Property3.
                return this.appObject != null && this.appObject.Property3;
            }
        }

        internal int TrialDays
        {
            get
            {
                // Returns 0 without a COM object; otherwise it returns Property7.
                return this.appObject != null ? this.appObject.Property7 : 0;
            }
        }
    }
}
