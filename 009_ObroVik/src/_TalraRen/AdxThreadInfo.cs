/*
 * Wraps a ProColThreadClass COM object that is created in the constructor and freed in Dispose.
 * The accessors read its licensing flags and trial days, and fall back to false or 0 when the
 * object could not be created. GenerateSupportMail builds a mailto string that reports the
 * product, Excel and system details, and it uses ActivatedVersion to choose a version suffix. The
 * dialog methods put that string, fixed product details and the COM object into a RegistratorInfo,
 * show a modal form, then dispose of the form and return its result.
 */
namespace _TalraRen
{
    #region System
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    #endregion

    #region Add-in Express ...
    using ObroVik.AddIns.Templates;
    using ObroVik.AddIns.Common.XL;

    using AdxProColThread;
    #endregion Add-in Express ...

    #region DevExpress...
    using DevExpress.XtraEditors;
    #endregion DevExpress ...

    internal class AdxThreadInfo : IDisposable
    {
        #region Member variables
        /// <summary>
        /// Null when construction failed, so every accessor and Dispose checks it before use.
        /// </summary>
        private ProColThreadClass appObject;
        #endregion Member variables

        #region  GetUserDefaultLCID()
        /// <summary>
        /// P/Invoke into kernel32 for the user's default locale identifier; GenerateSupportMail
        /// reports it separately from Excel's own culture.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int GetUserDefaultLCID();
        #endregion  GetUserDefaultLCID() 

        #region Accessors
        /// <summary>
        /// Returns the raw field, which may be null; callers have to check it themselves.
        /// </summary>
        internal ProColThreadClass AppObject
        {
            get { return this.appObject; }
        }
        /// <summary>
        /// Reads Property4. GenerateSupportMail passes this flag as the key into
        /// Consts.RegSuffixes.
        /// </summary>
        internal bool ActivatedVersion
        {
            get
            {
                if (this.appObject != null)
                    return this.appObject.Property4;
                else
                    return false;
            }
        }
        /// <summary>
        /// Reads Property3; false when no COM object exists.
        /// </summary>
        internal bool RegisteredVersion
        {
            get
            {
                if (this.appObject != null)
                    return this.appObject.Property3;
                else
                    return false;
            }
        }
        /// <summary>
        /// Reads Property7; 0 when no COM object exists.
        /// </summary>
        internal int TrialDays
        {
            get
            {
                if (this.appObject != null)
                    return this.appObject.Property7;
                else
                    return 0;
            }
        }
        #endregion Accessors

        #region Constructor
        /// <summary>
        /// A failed COM creation shows an error box and leaves the field null instead of throwing,
        /// so the instance still works with default values.
        /// </summary>
        internal AdxThreadInfo()
        {
            try
            {
                this.appObject = new ProColThreadClass();
            }
            catch
            {
                MessageBox.Show(_TalraRen.Consts.msgAdxThreadError,
                    "IxneNex.com Ultimate Suite for Microsoft Excel",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.appObject = null;
            }
            if (this.appObject != null)
            {
                // Runs only after a successful creation and passes two fixed strings.
                this.appObject.Method1(
                    "Add-in Express\\Ultimate Suite for Microsoft Excel",
                    "EULTM");
            }
        }
        #endregion Constructor

        #region Destructor
        /// <summary>
        /// Explicit interface implementation, so this can only be called through an IDisposable
        /// reference or a using block. It calls Method3 and then releases the runtime callable
        /// wrapper.
        /// </summary>
        void IDisposable.Dispose()        
        {
            if (this.appObject != null)
            {
                this.appObject.Method3();
                Marshal.ReleaseComObject(this.appObject);
            }
        }
        #endregion Destructor

        #region GenerateSupportMail()
        internal string GenerateSupportMail(string ProductFullName)
        {
            string mailTo = String.Empty;

            System.Reflection.Assembly productAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string ProductVersion = productAssembly.GetName().Version.ToString();
            bool activated = this.ActivatedVersion;
            // The body repeats the name and version, then gives Excel's name, " 64-bit" when
            // applicable, version, service pack, "MUI Pack " when the UI language differs from the
            // install language, Excel's culture, and then the OS version and user locale on a new
            // line.
            mailTo = String.Format("mailto:{0}?subject={1}&body={2}",
                "support@vendor.example",
                Uri.EscapeUriString(String.Format("{0} version {1}/{2}",
                ProductFullName, ProductVersion + Consts.RegSuffixes[activated] + "C", adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}", 
                ProductFullName,
                ProductVersion + Consts.RegSuffixes[activated] + "C",
                adxExcelUtils.Application.ProductName,
                adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty,
                adxExcelUtils.Application.ProductVersion,
                adxExcelUtils.Application.ProductServicePack, 
                adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) ? "MUI Pack " : String.Empty,
                adxExcelUtils.Application.excelCulture.EnglishName,
                Environment.OSVersion.VersionString,
                new System.Globalization.CultureInfo(GetUserDefaultLCID()).EnglishName)));
            
            return mailTo;
        }
        #endregion GenerateSupportMail()

        #region ShowAboutForm
        /// <summary>
        /// When showHelp is true, the help button is shown only while the dialog is open and is
        /// hidden again before the form is disposed.
        /// </summary>
        internal DialogResult ShowAboutForm(bool showHelp, INetworkUpdate networkUpdateObj)
        {
            string productFullName = "IxneNex.com Ultimate Suite for Microsoft Excel";
            System.Reflection.Assembly productAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string ProductVersion = productAssembly.GetName().Version.ToString();
            // Passes a web help address and the caller's network-update object through to the
            // form.
            RegistratorInfo info = new RegistratorInfo(productFullName,
                this.GenerateSupportMail(productFullName),
                "http://www.vendor.example/excel-suite/index.php",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                ProductVersion,
                "http://www.vendor.example/excel-suite/howto.php?r1=view-help&r2=xl-suite",
                this.appObject,
                networkUpdateObj);
            ObroVik.AddIns.Templates.aboutForm aboutForm =
                new ObroVik.AddIns.Templates.aboutForm(info);
            DialogResult dlgResult;
            if (showHelp)
            {
                aboutForm.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                dlgResult = aboutForm.ShowDialog();
                aboutForm.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else
            {
                dlgResult = aboutForm.ShowDialog();
            }
            aboutForm.Dispose();
            aboutForm = null;
            return dlgResult;
        }

        /// <summary>
        /// Always shows the help button, uses Consts.HelpFilename as the help target and passes no
        /// network-update object.
        /// </summary>
        internal DialogResult ShowAboutForm(Control centerInControl)
        {
            string helpPath = System.IO.Path.Combine(Consts.ProductDirectory, System.IO.Path.GetFileName(Consts.HelpFilename));

            string productFullName = "IxneNex.com Ultimate Suite for Microsoft Excel";
            System.Reflection.Assembly productAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string ProductVersion = productAssembly.GetName().Version.ToString();
            RegistratorInfo info = new RegistratorInfo(productFullName,
                this.GenerateSupportMail(productFullName),
                "http://www.vendor.example/excel-suite/index.php",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                ProductVersion,
                Consts.HelpFilename,
                this.appObject, null);
            ObroVik.AddIns.Templates.aboutForm aboutForm =
                new ObroVik.AddIns.Templates.aboutForm(info);
            aboutForm.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            DialogResult dlgResult = aboutForm.ShowDialog();
            aboutForm.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            aboutForm.Dispose();
            aboutForm = null;
            return dlgResult;
        }

        /// <summary>
        /// Builds the trial dialog from the same fixed product details as the about dialogs.
        /// </summary>
        internal DialogResult ShowTrialForm()
        {
            string productFullName = "IxneNex.com Ultimate Suite for Microsoft Excel";
            // Consts.ProductUnInstall goes in the slot where the about dialogs pass the assembly
            // version.
            RegistratorInfo info = new RegistratorInfo(productFullName,
                this.GenerateSupportMail(productFullName),
                "http://www.vendor.example/excel-suite/index.php",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                Consts.ProductUnInstall,
                Consts.HelpFilename,
                this.appObject, null);
            ObroVik.AddIns.Templates.trialForm trialForm =
                new ObroVik.AddIns.Templates.trialForm(info);
            // Modal call; its result is kept so it can be returned after the form is disposed.
            DialogResult dlgResult = trialForm.ShowDialog();
            trialForm.Dispose();
            trialForm = null;
            return dlgResult;
        }
        #endregion ShowAboutForm
    }
}
