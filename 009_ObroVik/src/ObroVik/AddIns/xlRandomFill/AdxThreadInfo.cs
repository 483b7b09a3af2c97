/*
 * Wraps a licensing COM object for the Excel add-in and uses it to drive the about and trial
 * dialogs. The constructor creates the object and calls its Method1, the properties read its
 * state, and Dispose calls Method3 and then releases it. GenerateSupportMail builds a mailto link
 * describing the add-in, Excel and the OS. Each dialog method packs that link and appObject into a
 * RegistratorInfo, shows a modal form and disposes it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.Windows;

using AdxProColThread;

namespace ObroVik.AddIns.xlRandomFill
{
	/// <summary>
	/// Represents a wrapper class for usual operations with the ProColThreadClass object
	/// </summary>
	internal class AdxThreadInfo: IDisposable
	{
		/// <summary>
		/// Stays null when creation fails, so every member checks it and falls back to false, 0 or
		/// no call.
		/// </summary>
		private ProColThreadClass appObject = null;

        internal ProColThreadClass AppObject
        {
            get { return this.appObject; }
        }

        internal bool ActivatedVersion
        {
            // False when the object is missing, so a failed creation never counts as activated.
            get { return this.appObject != null && this.appObject.Property4 == true; }
        }

        internal bool RegisteredVersion
        {
			get { return this.appObject != null && this.appObject.Property3 == true; }
        }

        internal int TrialDays
        {
            // Reports 0 rather than throwing when the object could not be created.
            get { return this.appObject == null ? 0 : this.appObject.Property7; }
        }

        internal AdxThreadInfo()
		{
			try
			{
				appObject = new AdxProColThread.ProColThreadClass();
			}
			catch
			{
                // Any creation failure is shown to the user and swallowed, so the constructor
                // itself does not throw.
                MessageBox.Show(Consts.msgAdxThreadError, "Random Generator for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                appObject = null;
			}

			// Method1 is only reached on a live object.
			if (appObject != null)
				appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
		}

		void IDisposable.Dispose()
		{
			if (appObject != null)
			{
				// Method3 must run before the release, since the wrapper may no longer be usable
				// once its reference count reaches zero.
				appObject.Method3();
				Marshal.ReleaseComObject(appObject);
			}
		}

		internal string GenerateSupportMail()
		{
			string productName = "Random Generator for Microsoft Excel (IxneNex.com Ultimate Suite)";
            
            string mailTo = string.Empty;

			Assembly assembly = Assembly.GetExecutingAssembly();
			string productVersion = assembly.GetName().Version.ToString();
			bool activated = this.ActivatedVersion;

			// Subject and body are escaped separately. The body adds "MUI Pack " only when Excel's
			// install language ID differs from its UI language ID, followed by Excel's culture,
			// the OS version and the user's default locale.
			mailTo = string.Format("mailto:{0}?subject={1}&body={2}",
                "support@vendor.example",
				Uri.EscapeUriString(string.Format("{0} version {1}/{2}", productName, productVersion + Consts.RegSuffixes[activated] + "C", adxExcelUtils.Application.ProductVersion)),
				Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
						productName, productVersion + Consts.RegSuffixes[activated] + "C", 
						adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
						adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack,
						adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) !=
						adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
						adxExcelUtils.Application.excelCulture.EnglishName,
						System.Environment.OSVersion.VersionString,
						new System.Globalization.CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)));
            return mailTo;
		}

		internal DialogResult ShowAboutForm(bool firstStartCl)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			string productVersionHyphened = assembly.GetName().Version.ToString();

			RegistratorInfo ri = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
				"http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", productVersionHyphened, Consts.HelpFilename, appObject, null);

			aboutForm frm = new aboutForm(ri);
			// Forms shown with ShowDialog are not disposed on close, hence the explicit Dispose
			// after it returns.
			DialogResult rslt = frm.ShowDialog();
			if (frm != null)
			{
				frm.Dispose();
				frm = null;
			}

			return rslt;
		}

		internal DialogResult ShowAboutForm(Control centerInControl)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			string productVersionHyphened = assembly.GetName().Version.ToString();
			
			// Builds a path from the product directory and a help file name.
			string cl_help = Path.Combine(Consts.ProductDirectory, Path.GetFileName("help_cl.chm"));
			RegistratorInfo ri = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
				"http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", productVersionHyphened, Consts.HelpFilename, appObject, null);

			aboutForm frm = new aboutForm(ri);
			DialogResult rslt = frm.ShowDialog();
			if (frm != null)
			{
				frm.Dispose();
				frm = null;
			}

			return rslt;
		}

		internal DialogResult ShowTrialForm()
		{
			// Passes Consts.ProductUninstallCode in the slot where the about dialogs pass the
			// assembly version.
			RegistratorInfo ri = new RegistratorInfo(
				"IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(),
				"http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", Consts.ProductUninstallCode, Consts.HelpFilename,
				appObject, null);

			trialForm frmt = new trialForm(ri);
			DialogResult dr = frmt.ShowDialog();
			if (frmt != null)
			{
				frmt.Dispose();
				frmt = null;
			}

			// Returns the trial dialog's result to the caller.
			return dr;
		}
    }
}
