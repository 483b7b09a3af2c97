/*
 * Wraps one externally created object that reports registration state, activation state and
 * remaining trial days, and falls back to false and 0 when that object could not be created. The
 * constructor creates it and calls Method1, and Dispose calls Method3 before releasing it, so it
 * lives for as long as this instance does. The same state feeds a mailto support link and the
 * modal about and trial dialogs. The ThreadInfo struct copies the three values into plain fields.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.Win32;


namespace ObroVik.AddIns.xlSumByColor
{
	internal class AdxThreadInfo : IDisposable
	{
		/// <summary>
		/// Stays null if construction threw, which is why every accessor below checks for null
		/// before touching it.
		/// </summary>
		AdxProColThread.ProColThreadClass appObject;

		internal AdxProColThread.ProColThreadClass AppObject
		{
			get {return appObject;}
		}

		internal string HelpString
		{
			get {return Consts.ProductHelpFilePath;}
		}
		internal bool ActivatedVersion 
		{
			get {return (appObject != null && appObject.Property4);}
		}
		internal bool RegisteredVersion 
		{
			get {return (appObject != null && appObject.Property3);}
		}
		internal int TrialDays 
		{
			get {return (appObject != null)? appObject.Property7 : 0;}
		}

		/// <summary>
		/// If creating the object throws, the user sees an error box and the instance carries on
		/// with a null object; Method1 runs only when creation succeeded.
		/// </summary>
		internal AdxThreadInfo()
		{
			try
			{
				appObject = new AdxProColThread.ProColThreadClass();
			}
			catch
			{
				MessageBox.Show(Consts.msgAdxThreadError, "Sum and Count by Color for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
				appObject = null;
			}
			if (appObject != null)
				appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
		}
		/// <summary>
		/// Method3 has to run before ReleaseComObject, because the wrapper must not be used once it
		/// is released. As an explicit interface implementation, it is reached only through an
		/// IDisposable reference or a using block.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (appObject != null)
			{
				appObject.Method3();
				System.Runtime.InteropServices.Marshal.ReleaseComObject(appObject);
			}
		}

		internal string GenerateSupportMail()
		{
			string productFullName = ("IxneNex.com Ultimate Suite for Microsoft Excel".Length > 0) ? "Sum and Count by Color for Microsoft Excel (IxneNex.com Ultimate Suite for Microsoft Excel)" : "IxneNex.com Sum and Count by Color for Microsoft Excel";
			string supportLink = String.Empty;

			Assembly myAssembly = Assembly.GetExecutingAssembly();                     
			string assemblyVersion = myAssembly.GetName().Version.ToString();
			// This flag selects the Consts.RegSuffixes entry that follows the assembly version, so
			// the version text is the version, then that suffix, then "C".
			bool suffix = this.ActivatedVersion;

			// The subject and body are escaped separately with Uri.EscapeUriString. The body lists
			// the Excel product name, " 64-bit" when applicable, the version and service pack,
			// "MUI Pack " when the UI language ID differs from the help language ID, Excel's
			// culture, the OS version and the user's default locale name.
			supportLink = String.Format("mailto:{0}?subject={1}&body={2}", 
				"support@suite-vendor.example",
				Uri.EscapeUriString(String.Format("{0} version {1}/{2}", productFullName, assemblyVersion + Consts.RegSuffixes[suffix] + "C",
				   (ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion))),
				(Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}", 
				   productFullName, assemblyVersion + Consts.RegSuffixes[suffix] + "C",
				   ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductName,
		           (ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Is64bit) ? " 64-bit" : String.Empty,
				   ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion,
				   ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductServicePack,
                   (ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) !=
                   ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDHelp)) ? "MUI Pack " : String.Empty,
                   ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelCulture.EnglishName,
                   System.Environment.OSVersion.VersionString,
                   new CultureInfo(ObroVik.AddIns.Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName))));

			return supportLink;
		}
		/// <summary>
		/// Builds the registrator info with a freshly generated support link, shows the about form
		/// modally, disposes it, and returns the dialog result.
		/// </summary>
		internal DialogResult ShowAboutForm()
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();                     
			string assemblyVersion = myAssembly.GetName().Version.ToString();

			ObroVik.AddIns.Templates.RegistratorInfo info = new ObroVik.AddIns.Templates.RegistratorInfo(
				"IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), 
				"http://www.suite-vendor.example/excel-suite/index.php", 
				"http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", 
				assemblyVersion, HelpString, appObject, null);
			ObroVik.AddIns.Templates.aboutForm fAbout = new ObroVik.AddIns.Templates.aboutForm(info);
			DialogResult result = fAbout.ShowDialog();
			if (fAbout != null)
			{
				fAbout.Dispose();
				fAbout = null;
			}
			return result;
		}
		internal DialogResult ShowAboutForm(Control centerInControl)
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();                     
			string assemblyVersion = myAssembly.GetName().Version.ToString();

			ObroVik.AddIns.Templates.RegistratorInfo info = new ObroVik.AddIns.Templates.RegistratorInfo(
				"IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), 
				"http://www.suite-vendor.example/excel-suite/index.php", 
				"http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", 
				assemblyVersion, HelpString, appObject, null);
			ObroVik.AddIns.Templates.aboutForm fAbout = new ObroVik.AddIns.Templates.aboutForm(info);
			DialogResult result = fAbout.ShowDialog();
			if (fAbout != null)
			{
				fAbout.Dispose();
				fAbout = null;
			}
			return result;
		}
		/// <summary>
		/// Same flow as the about form, except that the product uninstall code is passed where the
		/// about form passes the assembly version.
		/// </summary>
		internal DialogResult ShowTrialForm()
		{
			ObroVik.AddIns.Templates.RegistratorInfo info = new ObroVik.AddIns.Templates.RegistratorInfo(
				"IxneNex.com Ultimate Suite for Microsoft Excel", GenerateSupportMail(), 
				"http://www.suite-vendor.example/excel-suite/index.php", 
				"http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", 
				Consts.ProductUninstallCode, HelpString, appObject, null);
			ObroVik.AddIns.Templates.trialForm fTrial = new ObroVik.AddIns.Templates.trialForm(info);
			DialogResult result = fTrial.ShowDialog();
			if (fTrial != null)
			{
				fTrial.Dispose();
				fTrial = null;
			}
			return result;
		}
		internal void Activate()
		{
		}
	}

	/// <summary>
	/// A value snapshot of the wrapper's state; with a null wrapper every field keeps its default,
	/// and InfRec and DataPtr are always empty from this constructor.
	/// </summary>
	internal struct ThreadInfo
	{
		internal bool RegisteredVersion;
		internal bool ActivatedVersion;
		internal int TrialDays;
		internal string InfRec;
		internal string DataPtr;
		internal ThreadInfo(AdxThreadInfo info)
		{
			RegisteredVersion = false;
			ActivatedVersion = false;
			TrialDays = 0;
			InfRec = String.Empty;
			DataPtr =  String.Empty;
			if (info != null)
			{
				RegisteredVersion = info.RegisteredVersion;
				ActivatedVersion = info.ActivatedVersion;
				TrialDays = info.TrialDays;
			}
		}
	}

}
