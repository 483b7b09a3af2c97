using System;
using System.Windows.Forms;
using AdxProColThread;
using System.Reflection;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Common.Network;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common;
#if XLSWOP_OLD_ADXTHREADINFO
using ObroVik.Swop.Properties;
#endif

namespace ObroVik.AddIns.xlSwop
{
    // Only ThreadInfo (below) is built, over the library's AdxThreadInfo: this class is an older repeat of it.
#if XLSWOP_OLD_ADXTHREADINFO
    /// <summary>
    /// Wraps the licensing COM object and exposes its trial, registration and activation state. A
    /// null appObject means creation failed, and the bool and int properties then report an
    /// unlicensed, zero-day state.
    /// </summary>
    class AdxThreadInfo : IDisposable
    {
        private ProColThreadClass appObject = null;

        internal ProColThreadClass AppObject
        {
            get { return appObject; }
        }

        internal string InfRec
        {
            get
            {

                // This is read by name through late binding rather than through a typed member. It
                // needs a live appObject, because there is no null check here.
                return (string)(appObject.GetType().InvokeMember("Property5",
                                                                  BindingFlags.GetProperty,
                                                                  null,
                                                                  appObject,
                                                                  null));
            }
        }
        internal string DataPtr
        {
            get
            {

                // This is read by name through late binding, like InfRec. It likewise needs a live
                // appObject.
                return (string)(appObject.GetType().InvokeMember("Property6",
                                                                  BindingFlags.GetProperty,
                                                                  null,
                                                                  appObject,
                                                                  null));
            }
        }
        internal string HelpString
        {
            get
            {
                return ObroVik.AddIns.xlSwop.Swop.Consts.ProductHelpFilePath;
            }
        }
        internal bool ActivatedVersion
        {
            get
            {
                // When the COM object could not be created, this reports not activated instead of
                // throwing.
                return appObject == null ? false : appObject.Property4;
            }
        }

        internal bool RegisteredVersion
        {
            get
            {
                return appObject == null ? false : appObject.Property3;
            }
        }
        internal int TrialDays
        {
            get
            {
                // When the COM object could not be created, this reports 0 days.
                return appObject == null ? 0 : appObject.Property7;
            }
        }

        internal AdxThreadInfo()
        {
            // A failed creation is reported to the user once. Construction then continues with
            // appObject left null instead of propagating the exception.
            try
            {
                appObject = new ProColThreadClass();
            }
            catch
            {
                MessageBox.Show(ObroVik.AddIns.xlSwop.Swop.Consts.msgAdxThreadError, "Swap Ranges for Microsoft Excel", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                appObject = null;
            }

            if (appObject != null)
            {
                // The product is identified to the licensing component only when creation
                // succeeded.
                appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel",
                                  "EULTM");
            }
        }

        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                // Method3 is called while the reference is still live. After ReleaseComObject the
                // wrapper can no longer be used.
                appObject.Method3();
                Marshal.ReleaseComObject(appObject);
            }
        }
        /// <summary>
        /// Builds a mailto link with the product, add-in version, host and OS details filled in.
        /// </summary>
        internal string GenerateSupportMail(string ProductFullName)
        {
            string mailTo = string.Empty;
			
            Assembly asm = Assembly.GetExecutingAssembly();
            string assemblyVersion = asm.GetName().Version.ToString();

            // Read once so that the subject and body carry the same suffix. Index 2 of RegSuffixes
            // marks an activated copy and index 3 any other state.
            bool bActivated = ActivatedVersion;

            mailTo = string.Format("mailto:{0}?subject={1}&body={2}",
                Consts.SupportEditionEmail,
                Uri.EscapeUriString(String.Format(Resources.TrySendMailSubject, 
                    ProductFullName, 
                    assemblyVersion + ObroVik.AddIns.xlSwop.Swop.Consts.RegSuffixes[bActivated ? 2 : 3] + Consts.DotNetVersionPostfix,
                    adxExcelUtils.Application.ProductVersion)),   
                Uri.EscapeUriString(String.Format(Resources.TrySendMailBody, 
                    ProductFullName, 
                    assemblyVersion + ObroVik.AddIns.xlSwop.Swop.Consts.RegSuffixes[bActivated ? 2 : 3] + Consts.DotNetVersionPostfix,
                    adxExcelUtils.Application.ProductName, 
                    adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                    adxExcelUtils.Application.ProductVersion, 
                    adxExcelUtils.Application.ProductServicePack,
                    adxExcelUtils.Application.IsMUIPack ? "MUI Pack " : string.Empty,
                    adxExcelUtils.Application.excelCulture.EnglishName,
                    Environment.OSVersion.VersionString)
                    + string.Format(", User locale - {0}", new System.Globalization.CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName))
                    );

            return mailTo;
        }

        internal DialogResult ShowAboutForm(bool firstStartCollection, string ProductFullName)
        {
            return ShowAboutForm(firstStartCollection, null, ProductFullName);
        }

        /// <summary>
        /// This overload alone reports Consts.ProductVersion and HelpFilename, and alone can centre
        /// the dialog in a control. The other about overloads pass the assembly version and
        /// HelpString.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl, string ProductFullName)
        {
            // The support link is rebuilt on every call, so it reflects the activation state at
            // that moment.
            RegistratorInfo ri = new RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(ProductFullName),
                "http://www.vendor.example/excel-suite/index.php",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                ObroVik.AddIns.xlSwop.Swop.Consts.ProductVersion.ToString(),
                ObroVik.AddIns.xlSwop.Swop.Consts.HelpFilename,
                appObject, null);

            aboutForm f = null;
            if (centerInControl != null)
            {
                f = new ObroVik.AddIns.Templates.aboutForm(ri, centerInControl);
            }
            else
            {
                f = new ObroVik.AddIns.Templates.aboutForm(ri);
            }
            DialogResult result = f.ShowDialog();
            f = null;
            return result;
        }

        /// <summary>
        /// Reports the executing assembly version and shows the dialog without a centring control.
        /// The form is disposed after it closes.
        /// </summary>
        internal DialogResult ShowAboutForm(string ProductFullName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string assemblyVersion = asm.GetName().Version.ToString();

            RegistratorInfo ri = new RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(ProductFullName),
                "http://www.vendor.example/excel-suite/index.php",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                assemblyVersion,
                HelpString,
                appObject, null);

            ObroVik.AddIns.Templates.aboutForm f = new ObroVik.AddIns.Templates.aboutForm(ri);
            DialogResult result = f.ShowDialog();
            if (f != null)
            {
                f.Dispose();
                f = null;
            }
            return result;
        }

        /// <summary>
        /// centerInControl is accepted but not passed to the form.
        /// </summary>
        internal DialogResult ShowAboutForm(Control centerInControl, string ProductFullName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string assemblyVersion = asm.GetName().Version.ToString();

            RegistratorInfo ri = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(ProductFullName),
                "http://www.vendor.example/excel-suite/index.php",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                assemblyVersion,
                HelpString,
                appObject, null);

            ObroVik.AddIns.Templates.aboutForm f = new ObroVik.AddIns.Templates.aboutForm(ri);
            DialogResult result = f.ShowDialog();
            if (f != null)
            {
                f.Dispose();
                f = null;
            }
            return result;
        }

        internal DialogResult ShowTrialForm(string ProductFullName)
        {
            // Unlike the about dialogs, this passes ProductUninstallCode in the slot that the
            // about dialogs fill with a version string.
            RegistratorInfo ri = new RegistratorInfo(
                "IxneNex.com Ultimate Suite for Microsoft Excel",
                GenerateSupportMail(ProductFullName),
                "http://www.vendor.example/excel-suite/index.php",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                ObroVik.AddIns.xlSwop.Swop.Consts.ProductUninstallCode,
                HelpString,
                appObject, null);

            trialForm f = new trialForm(ri);
            DialogResult result = f.ShowDialog();
            if (f != null)
            {
                f.Dispose();
                f = null;
            }
            return result;
        }
        
        internal void Activate()
        {

        }

    }
#endif

    /// <summary>
    /// A plain value snapshot of the licensing state. It does not keep a reference to the COM
    /// wrapper.
    /// </summary>
    struct ThreadInfo
    {
        internal bool RegisteredVersion;
        internal bool ActivatedVersion;
        internal int TrialDays;
        internal string InfRec;
        internal string DataPtr;

        /// <summary>
        /// A null info yields false, false, 0 and empty strings. InfRec and DataPtr are left empty
        /// even when info is given.
        /// </summary>
        internal ThreadInfo(AdxThreadInfo info)
        {
            this.RegisteredVersion = false;
            this.ActivatedVersion = false;
            this.TrialDays = 0;
            this.InfRec = string.Empty;
            this.DataPtr = string.Empty;
            if (info != null)
            {
                this.RegisteredVersion = info.RegisteredVersion;
                this.ActivatedVersion = info.ActivatedVersion;
                this.TrialDays = info.TrialDays;
            }
        }
    }
}
