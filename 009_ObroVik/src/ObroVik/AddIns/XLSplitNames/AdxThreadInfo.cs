/*
 * Holds the registration object for the split-names add-in and exposes its state as properties. It
 * also uses the object to build a support mailto link and to show the about and trial dialogs. The
 * constructor creates the object and initialises it through Method1 with a fixed product path and
 * code. Any failure shows an error box and leaves the object null; after that, the state
 * properties return false or 0 and GenerateSupportMail returns an empty string. Both dialog
 * methods bundle the mail link with fixed product text, home and purchase pages and the object
 * itself into a RegistratorInfo. Dispose calls Method3, then releases the COM reference.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace ObroVik.AddIns.XLSplitNames
{
	internal class AdxThreadInfo : IDisposable
	{
		private AdxProColThread.ProColThreadClass appObject;
		internal AdxProColThread.ProColThreadClass AppObject
		{
			get
			{
				return appObject;
			}
		}

		internal bool ActivatedVersion
		{
			get
			{
				if (appObject != null)
				{
					// A null object reports not activated, so this is readable even after a failed
					// construction.
					return appObject.Property4;
				}
				else
				{
					return false;
				}
			}
		}

		internal bool RegisteredVersion
		{
			get
			{
				if (appObject != null)
				{
					return appObject.Property3;
				}
				else
				{
					return false;
				}
			}
		}

		internal int TrialDays
		{
			get
			{
				if (appObject != null)
				{
					return appObject.Property7;
				}
				else
				{
					// new int() is 0, the trial day count reported when no object exists.
					return new int();
				}
			}
		}

		internal AdxThreadInfo()
		{
			try
			{
				appObject = new AdxProColThread.ProColThreadClass();
				if (appObject != null)
				{
					// The catch below covers both the creation and this call, so if Method1
					// throws, the object is dropped and treated as unavailable.
					appObject.Method1(@"Add-in Express\Ultimate Suite for Microsoft Excel", "EULTM");
				}
			}
			catch
			{
				MessageBox.Show(Consts.msgAdxThreadError,
					"Split Names for Microsoft Excel",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);

				appObject = null;
			}
		}

		void IDisposable.Dispose()
		{
			if (appObject != null)
			{
				appObject.Method3();
				// Method3 runs before the COM reference is released; AppObject must not be used
				// afterwards.
				System.Runtime.InteropServices.Marshal.ReleaseComObject(appObject);
			}
		}

		internal string GenerateSupportMail()
		{
			// check app instance  before access appObject's methods 
			if (appObject == null)
			{
				return string.Empty;
			}

			string supportMailBody = string.Empty;

			string strSubject = "Split Names for Microsoft Excel (IxneNex.com Ultimate Suite)";

			// Subject and body share one version text: the product version, then the RegSuffixes
			// entry chosen by the bool Property4, then the char 'C'. So version 1.0 with suffix X
			// gives '1.0XC'. The subject appends a slash and Excel's version. The body adds
			// Excel's name and bitness, its version and service pack, 'MUI Pack ' when the install
			// and UI language IDs differ, the Excel culture, the OS version and the user default
			// locale.
			supportMailBody = string.Format(@"mailto:{0}?subject={1}&body={2}",
					"support@suite-vendor.example",
					Uri.EscapeUriString(
					string.Format("{0} version {1}/{2}",
					strSubject,
					Consts.ProductVersion.ToString() + Consts.RegSuffixes[appObject.Property4] + 'C',
					ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion)),
					Uri.EscapeUriString(
					string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
					strSubject,
					Consts.ProductVersion.ToString() + Consts.RegSuffixes[appObject.Property4] + 'C',
					ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductName,
					ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
					ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion,
					ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductServicePack,
					ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDInstall) != ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
					ObroVik.AddIns.Common.XL.adxExcelUtils.Application.excelCulture.EnglishName,
					Environment.OSVersion.VersionString,
					new System.Globalization.CultureInfo(ObroVik.AddIns.Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName)));
			return supportMailBody;
		}

		internal DialogResult ShowAboutForm(bool firstStartCollection)
		{
			// Passes null, so the form is built without a control to centre in.
			return ShowAboutForm(firstStartCollection, null);
		}

		internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl)
		{
			ObroVik.AddIns.Templates.RegistratorInfo registratorInfo =
				new ObroVik.AddIns.Templates.RegistratorInfo(
					"IxneNex.com Ultimate Suite for Microsoft Excel",
					GenerateSupportMail(), "http://www.suite-vendor.example/excel-suite/index.php",
					"http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
					Consts.ProductVersion.ToString(),
					Consts.ProductHelpFilePath,
					appObject,
					null);
			ObroVik.AddIns.Templates.aboutForm aboutForm = null;
			// Uses the aboutForm constructor that takes a control only when one is given.
			if (centerInControl != null)
			{
				aboutForm =
				  new ObroVik.AddIns.Templates.aboutForm(registratorInfo, centerInControl);
			}
			else
			{
				aboutForm =
				  new ObroVik.AddIns.Templates.aboutForm(registratorInfo);
			}

			// The form is topmost only when Excel's version enum value, compared as an integer, is
			// at least the 2013 value.
			aboutForm.TopMost = (int)ObroVik.AddIns.Common.XL.adxExcelUtils.Application.appVersion >= (int)ObroVik.MSO.ADXOfficeVersion.OV_2013;
			DialogResult dialogResult = aboutForm.ShowDialog();
			aboutForm = null;
			return dialogResult;
		}

		internal DialogResult ShowTrialForm()
		{
			// The trial form gets the uninstall code in the argument position where the about form
			// receives the version.
			ObroVik.AddIns.Templates.RegistratorInfo registratorInfo =
				new ObroVik.AddIns.Templates.RegistratorInfo(
					"IxneNex.com Ultimate Suite for Microsoft Excel",
					GenerateSupportMail(), "http://www.suite-vendor.example/excel-suite/index.php",
					"http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
					Consts.ProductUninstallCode,
					Consts.ProductHelpFilePath,
					appObject,
					null);

			ObroVik.AddIns.Templates.trialForm aboutForm =
				  new ObroVik.AddIns.Templates.trialForm(registratorInfo);

			DialogResult dialogResult = aboutForm.ShowDialog();
			aboutForm = null;
			return dialogResult;
		}
	}
}
