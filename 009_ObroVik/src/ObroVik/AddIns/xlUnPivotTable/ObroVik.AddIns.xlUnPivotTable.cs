/*
 * Wraps the COM licensing object for the Unpivot Table add-in, in the same pattern as the Quick
 * Tools wrapper but with a few differences. Method1 runs inside the same try as the creation, so
 * an exception from either shows the stop message and leaves the field null. InfRec and DataPtr
 * read Property5 and Property6 through late-bound reflection. Version text comes from
 * Consts.ProductVersion rather than from the assembly. The About dialog can be centred on a given
 * control.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using ObroVik.XL;
using AdxHelper.XL;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.Windows;

namespace ObroVik.AddIns.xlUnPivotTable
{
	internal class AdxThreadInfo : IDisposable
	{
		#region Variables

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
		/// Needs a created object: unlike the flag properties it has no null test, so GetType on a
		/// null field throws NullReferenceException.
		/// </summary>
		internal string InfRec
		{
			get
			{
				// Read by name through InvokeMember with BindingFlags.GetProperty and cast to
				// string.
				return (string)this.m_appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, this.m_appObject, null);
			}
		}

		internal string DataPtr
		{
			get
			{
				// Same late-bound read as InfRec, but of Property6.
				return (string)this.m_appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, this.m_appObject, null);
			}
		}

		internal bool ActivatedVersion
		{
			get
			{
				// False without an object, otherwise the value of Property4.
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
				// Falls back to 0 days when construction failed.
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
                // Because this sits inside the try, a failure in Method1 also nulls the field,
                // which hides the object from every later member.
                if (m_appObject != null)
                {
                    m_appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
                }
			}
			catch
			{
				MessageBox.Show(Consts.msgAdxThreadError,
					"Unpivot Table for Microsoft Excel",
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
				this.m_appObject = null;
			}
		}

		#region IDisposable Members

		void IDisposable.Dispose()
		{
			if(this.m_appObject != null)
			{
				// Method3 runs before ReleaseComObject, since it needs the live reference.
				this.m_appObject.Method3();
				Marshal.ReleaseComObject(this.m_appObject);
			}
		}

		#endregion

		internal string GenerateSupportMail()
		{
			string productType = Consts.PRODUCT_NAME_FOR_SUPPORT;
			// A non-empty PRODUCT_NAME_FOR_SUPPORT selects the package-edition name; an empty one
			// selects the standalone name.
			if (Consts.PRODUCT_NAME_FOR_SUPPORT.Length > 0)
			{   // Package edition
				productType = "Unpivot Table for Microsoft Excel (IxneNex.com Ultimate Suite)";
			}
			else
			{   // Standalone edition
				productType = "IxneNex.com Unpivot Table for Microsoft Excel";
			}

			string strResult = String.Empty;
			bool bActivated = this.ActivatedVersion;

			// Same mailto layout as the other add-in. The version is Consts.ProductVersion plus
			// RegSuffixes[1] if activated or RegSuffixes[0] if not, then "C".
			strResult =
				String.Format(
					"mailto:{0}?subject={1}&body={2}",
					"support@vendor.example",
					Uri.EscapeUriString(String.Format(
						"{0} version {1}/{2}",
							productType,
							Consts.ProductVersion.ToString() + Consts.RegSuffixes[bActivated ? 1 : 0] + "C",
							adxExcelUtils.Application.ProductVersion
						)),
						Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
								productType,
								Consts.ProductVersion.ToString() + Consts.RegSuffixes[bActivated ? 1 : 0] + "C",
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

		internal DialogResult ShowAboutForm(bool firstStartCollection)
		{
			// Passing null makes the overload below use the aboutForm constructor without a
			// centring control.
			return ShowAboutForm(firstStartCollection, null);
		}

		internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl) {
            ObroVik.AddIns.Templates.RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo(Consts.PRODUCT_NAME_FOR_SUPPORT, this.GenerateSupportMail(), "http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                Consts.ProductVersion.ToString(), Consts.HelpFilename, this.m_appObject, null);
            ObroVik.AddIns.Templates.aboutForm form;
            // With a control, the form gets it through its two-argument constructor; without one,
            // the one-argument form is used.
            if (centerInControl != null) {
                form = new ObroVik.AddIns.Templates.aboutForm(ri, centerInControl);
            }
            else {
                form = new ObroVik.AddIns.Templates.aboutForm(ri);
            }
			DialogResult result = form.ShowDialog();
			form = null;
			return result;
		}

		internal DialogResult ShowTrialForm()
		{
            // As in the About dialog, help comes from Consts.HelpFilename, but the version slot
            // carries Consts.ProductUninstallCode.
            ObroVik.AddIns.Templates.RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo(Consts.PRODUCT_NAME_FOR_SUPPORT, this.GenerateSupportMail(), "http://www.vendor.example/excel-suite/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
                Consts.ProductUninstallCode, Consts.HelpFilename, this.m_appObject, null);
			ObroVik.AddIns.Templates.trialForm form = new ObroVik.AddIns.Templates.trialForm(ri);
			DialogResult result = form.ShowDialog();
			form = null;
			return result;
		}
	}
}
