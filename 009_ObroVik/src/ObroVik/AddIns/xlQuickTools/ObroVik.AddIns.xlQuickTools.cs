/*
 * Wraps one COM licensing object, created in the constructor, for the Quick Tools add-in. Its
 * flags become activation, registration and trial-day properties, and it also feeds the About and
 * trial dialogs and the support mail link. If creating the object throws, the user sees a stop
 * message and the field stays null; then each property returns false or 0 and Activate does
 * nothing. The dialog methods call GenerateSupportMail to build their RegistratorInfo. Dispose
 * calls Method3 and releases the COM reference, so it must come after the last use.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using ObroVik.XL;
using AdxHelper.XL;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.xlQuickTools
{
	internal class AdxThreadInfo : IDisposable
	{
		#region Variables

		/// <summary>
		/// Null when creation failed in the constructor; every member except the dialogs checks for
		/// that before use.
		/// </summary>
		private AdxProColThread.ProColThreadClass m_appObject = null;

		#endregion

		#region Properties

		internal AdxProColThread.ProColThreadClass AppObject
		{
			get
			{
				return this.m_appObject;
			}
		}

		/// <summary>
		/// Path.GetFileName drops any directory part of the name, so the result always sits
		/// directly in Consts.ProductDirectory.
		/// </summary>
		internal string HelpString
		{
			get
			{
				return Path.Combine(Consts.ProductDirectory, Path.GetFileName("help_cl.chm"));
			}
		}

		internal bool ActivatedVersion
		{
			get
			{
				// The null test short-circuits, so Property4 is never read from a missing object.
				return (m_appObject != null) && m_appObject.Property4;
			}
		}

		internal bool RegisteredVersion
		{
			get
			{
				return (m_appObject != null) && m_appObject.Property3;
			}
		}

		internal int TrialDays
		{
			get
			{
				// With no object the trial count is 0 rather than an exception.
				if (m_appObject != null)
					return m_appObject.Property7;
				return 0;
			}
		}

		#endregion

		internal AdxThreadInfo()
		{
			try
			{
				this.m_appObject = new AdxProColThread.ProColThreadClass();
			}
			catch
			{
				MessageBox.Show(Consts.msgAdxThreadError,
					"Ixnenex.com Quick Tools for Microsoft Excel",
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
				this.m_appObject = null;
			}
			// Method1 runs only after a successful creation, outside the try, so an exception it
			// throws is not caught here.
			if(this.m_appObject != null)
			{
				m_appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
			}
		}

		#region IDisposable Members

		void IDisposable.Dispose()
		{
			if(this.m_appObject != null)
			{
				// Method3 is called while the reference is still valid, then ReleaseComObject
				// drops the runtime wrapper's reference.
				this.m_appObject.Method3();
				Marshal.ReleaseComObject(this.m_appObject);
			}
		}

		#endregion

		internal string GenerateSupportMail()
		{
			string productType = Consts.PRODUCT_NAME_FOR_SUPPORT;
			if (Consts.PRODUCT_NAME_FOR_SUPPORT.Length > 0)
			{   // Package edition
				productType = productType;
			}
			else
			{   // Standalone edition
				productType = "Ixnenex.com Quick Tools for Microsoft Excel";
			}

			string strResult = String.Empty;
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string fileVersion = executingAssembly.GetName().Version.ToString();
			bool bActivated = this.ActivatedVersion;

			// The body adds "MUI Pack " only when Excel's UI language ID differs from its install
			// language ID. It ends with the OS version string and the English name of the user's
			// default locale.
			strResult =
				String.Format(
					"mailto:{0}?subject={1}&body={2}",
					"support@vendor.example",
					Uri.EscapeUriString(String.Format(
						"{0} version {1}/{2}",
							productType,
							fileVersion + Consts.RegSuffixes[bActivated ? 1 : 0] + "C",
							adxExcelUtils.Application.ProductVersion
						)),
						Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
								productType,
								fileVersion + Consts.RegSuffixes[bActivated ? 1 : 0] + "C",
								adxExcelUtils.Application.ProductName,
								adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty,
								adxExcelUtils.Application.ProductVersion,
								adxExcelUtils.Application.ProductServicePack,
								adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI)
									!= adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDInstall) ? "MUI Pack " : String.Empty,
								adxExcelUtils.Application.excelCulture.EnglishName,
								System.Environment.OSVersion.VersionString,
								new System.Globalization.CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)
					)
				);

			return strResult;
		}

		/// <summary>
		/// Shows the About dialog modally, disposes it once ShowDialog returns, and passes back the
		/// user's result.
		/// </summary>
		internal DialogResult ShowAboutForm()
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string fileVersion = executingAssembly.GetName().Version.ToString();
			RegistratorInfo ri = new RegistratorInfo(Consts.PRODUCT_NAME_FOR_SUPPORT, this.GenerateSupportMail(), "http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
				fileVersion, this.HelpString, this.m_appObject, null);
			aboutForm form = new aboutForm(ri);
			DialogResult result = form.ShowDialog();
			if(form != null)
			{
				form.Dispose();
				form = null;
			}
			return result;
		}

		internal DialogResult ShowAboutForm(Control centerInControl)
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string fileVersion = executingAssembly.GetName().Version.ToString();
			RegistratorInfo ri = new RegistratorInfo(Consts.PRODUCT_NAME_FOR_SUPPORT, this.GenerateSupportMail(), "http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
				fileVersion, this.HelpString, this.m_appObject, null);
			aboutForm form = new aboutForm(ri);
			DialogResult result = form.ShowDialog();
			if(form != null)
			{
				form.Dispose();
				form = null;
			}
			return result;
		}

		internal DialogResult ShowTrialForm()
		{
			// The trial dialog gets Consts.ProductUninstallCode in the slot where the About dialog
			// gets the file version.
			RegistratorInfo ri = new RegistratorInfo(Consts.PRODUCT_NAME_FOR_SUPPORT, this.GenerateSupportMail(), "http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
				Consts.ProductUninstallCode, this.HelpString, this.m_appObject, null);
			trialForm form = new trialForm(ri);
			// The support button is hidden on the trial dialog only.
			form.ButtonSupport.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			DialogResult result = form.ShowDialog();
			if(form != null)
			{
				form.Dispose();
				form = null;
			}
			return result;
		}

		/// <summary>
		/// Calls Method2 late-bound through reflection with a product name, the help file path and
		/// "Excel"; it is skipped when no object exists.
		/// </summary>
		internal void Activate()
		{
			if(this.m_appObject != null)
			{
				string strBookFilename;
                strBookFilename = Path.Combine(Consts.ProductDirectory, Path.GetFileName("help_cl.chm"));
				m_appObject.GetType().InvokeMember("Method2",
					BindingFlags.InvokeMethod, null, m_appObject,
					new object[] { "IxneNex.com Ultimate Suite for Microsoft Excel",
					strBookFilename,
					"Excel"});
			}
		}
	}
}
