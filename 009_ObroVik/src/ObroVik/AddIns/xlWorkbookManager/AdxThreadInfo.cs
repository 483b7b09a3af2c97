/*
 * Wraps one COM object created at construction and exposes three of its values as flags and a day
 * count; these fall back to false or 0 when creation threw. The same object is passed, along with
 * a support mailto link and fixed product links, into the about and trial dialogs. Each dialog is
 * shown modally and disposed before its result is returned. Dispose calls the object's Method3 and
 * then releases the COM reference, so it must come after the last dialog or property use.
 */
using System;

namespace ObroVik.AddIns.xlWorkbookManager
{
    internal class AdxThreadInfo : IDisposable
	{
        #region Declarations

        /// <summary>
        /// Null when creating the COM object threw; later members check for null or pass the null
        /// on, and none of them retries creation.
        /// </summary>
        private AdxProColThread.ProColThreadClass appObject = null;

        #endregion

        #region Properties

		/// <summary>
		/// Gives out the raw object, which may be null, so callers must check it before calling
		/// into it.
		/// </summary>
		internal AdxProColThread.ProColThreadClass AppObject {
			get
			{
				return appObject;
			}
		}

        internal bool ActivatedVersion
		{
			get
			{
				// False both when the object is missing and when its Property4 is false, so a
				// failed creation never reads as activated.
				return appObject != null && appObject.Property4;
			}
		}

        internal bool RegisteredVersion
		{
			get
			{
				// Same null fallback as ActivatedVersion, but reads Property3.
				return appObject != null && appObject.Property3;
			}
		}

        internal int TrialDays
		{
			get
			{
				// A missing object yields 0, which callers cannot tell apart from a real count of
				// 0.
				if (appObject != null) {
					return appObject.Property7;
				} else {
					return 0;
                }
			}
		}

        #endregion

        #region Constructors

        internal AdxThreadInfo()
        {
            // Any exception during COM creation is swallowed after an error box is shown, and the
            // instance stays usable with a null object.
            try {
                appObject = new AdxProColThread.ProColThreadClass();
            } catch {
                System.Windows.Forms.MessageBox.Show(Consts.msgAdxThreadError, "Workbook  Manager for Microsoft  Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                appObject = null;
            }

            if (appObject != null)
            {
                // Runs only after creation succeeded, passing two fixed strings to Method1 before
                // any property is read.
                appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
            }
        }

        #endregion

        #region System.IDisposable interface implementation

        /// <summary>
        /// This is an explicit interface implementation, so callers must cast to IDisposable or use
        /// a using block. Method3 is called before ReleaseComObject because a released COM wrapper
        /// can no longer be called.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (appObject != null) {
                appObject.Method3();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(appObject);
            }
        }

        #endregion

        #region Methods

        internal string GenerateSupportMail()
        {
            // The subject is the short name alone, or "ShortName (AboutBoxProductName)" when the
            // about-box name is non-empty. ProductShortInfo is created twice to read that one
            // value.
            string subject = ((new ProductShortInfo()).AboutBoxProductName.Length > 0 ? Consts.xlShortWorkbookManagerName + " (" + (new ProductShortInfo()).AboutBoxProductName + ")" : Consts.xlShortWorkbookManagerName);
            string res = string.Empty;
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string buildVersion = executingAssembly.GetName().Version.ToString();
            bool activated = (ActivatedVersion);

            // Subject and body are escaped separately with Uri.EscapeUriString, so spaces and
            // newlines become percent escapes. The body holds the product name, a 64-bit marker,
            // version, service pack, "MUI Pack " when the UI language differs from the install
            // language, the Excel culture, the OS version and the user default locale name.
            res = string.Format("mailto:{0}?subject={1}&body={2}",
                Consts.SupportEmail,
                Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
                    subject,
                    buildVersion + Consts.RegSuffixes[activated ? 1 : 0] + "C",
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                    subject,
                    buildVersion + Consts.RegSuffixes[activated ? 1 : 0] + "C",
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductName,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductServicePack,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI)
                        != ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall)
                        ? "MUI Pack " : string.Empty,
                    ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelCulture.EnglishName,
                    Environment.OSVersion.VersionString,
                    new System.Globalization.CultureInfo(ObroVik.AddIns.Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName)));

            // Only the link string is built and returned; nothing is opened here.
            return res;
        }

        /// <summary>
        /// The about box receives this assembly's version, whereas ShowTrialForm passes
        /// Consts.ProductUninstallCode in that same argument slot.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowAboutForm()
        {
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string buildVersion = executingAssembly.GetName().Version.ToString();

            // appObject is passed even when it is null, and the final null argument is the same in
            // every dialog method.
            ObroVik.AddIns.Templates.RegistratorInfo res = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), "http://www.ixnenex.com/excel-suite/index.php", "http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about"
                , buildVersion, Consts.HelpFilename, appObject, null);
            ObroVik.AddIns.Templates.aboutForm fm = new ObroVik.AddIns.Templates.aboutForm(res);
            // ShowDialog blocks until the form closes. The form is disposed right afterwards
            // because WinForms does not dispose a modal form when it closes.
            System.Windows.Forms.DialogResult fres = fm.ShowDialog();
            if (fm != null) {
                fm.Dispose();
                fm = null;
            }
            return fres;
        }

        /// <summary>
        /// Same as the parameterless overload, except that the control is also handed to the
        /// aboutForm constructor.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowAboutForm(System.Windows.Forms.Control centerInControl)
        {
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string buildVersion = executingAssembly.GetName().Version.ToString();

            ObroVik.AddIns.Templates.RegistratorInfo res = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), "http://www.ixnenex.com/excel-suite/index.php", "http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about"
                , buildVersion, Consts.HelpFilename, appObject, null);
            ObroVik.AddIns.Templates.aboutForm fm = new ObroVik.AddIns.Templates.aboutForm(res, centerInControl);
            System.Windows.Forms.DialogResult fres = fm.ShowDialog();
            if (fm != null) {
                fm.Dispose();
                fm = null;
            }
            return fres;
        }

        /// <summary>
        /// Differs from the parameterless overload only in passing the rectangle to the aboutForm
        /// constructor.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowAboutForm(System.Drawing.Rectangle centerInExcelWindow)
        {
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string buildVersion = executingAssembly.GetName().Version.ToString();

            ObroVik.AddIns.Templates.RegistratorInfo res = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), "http://www.ixnenex.com/excel-suite/index.php", "http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about"
                , buildVersion, Consts.HelpFilename, appObject, null);
            ObroVik.AddIns.Templates.aboutForm fm = new ObroVik.AddIns.Templates.aboutForm(res, centerInExcelWindow);
            System.Windows.Forms.DialogResult fres = fm.ShowDialog();
            if (fm != null) {
                fm.Dispose();
                fm = null;
            }
            return fres;
        }

        /// <summary>
        /// Differs from the parameterless overload only in passing the flag to the aboutForm
        /// constructor.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowAboutForm(bool office2013)
        {
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string buildVersion = executingAssembly.GetName().Version.ToString();

            ObroVik.AddIns.Templates.RegistratorInfo res = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), "http://www.ixnenex.com/excel-suite/index.php", "http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about"
                , buildVersion, Consts.HelpFilename, appObject, null);

            ObroVik.AddIns.Templates.aboutForm fm = new ObroVik.AddIns.Templates.aboutForm(res, office2013);
            System.Windows.Forms.DialogResult fres = fm.ShowDialog();
            if (fm != null) {
                fm.Dispose();
                fm = null;
            }
            return fres;
        }

        internal System.Windows.Forms.DialogResult ShowTrialForm()
        {
            // Builds the same links and object as the about dialogs, but the fifth argument is
            // Consts.ProductUninstallCode instead of the build version.
            ObroVik.AddIns.Templates.RegistratorInfo res = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), "http://www.ixnenex.com/excel-suite/index.php", "http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about"
                , Consts.ProductUninstallCode, Consts.HelpFilename, appObject, null);
            ObroVik.AddIns.Templates.trialForm fm = new ObroVik.AddIns.Templates.trialForm(res);

            // The result is returned unchanged, so callers decide what each DialogResult means.
            System.Windows.Forms.DialogResult fres = fm.ShowDialog();
            if (fm != null)
            {
                fm.Dispose();
                fm = null;
            }
            return fres;
        }

        #endregion
    }
}
