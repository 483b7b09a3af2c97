/*
 * Wraps a registration object of type TLoader, configured by a per-product IxnenexConsts, and
 * turns its state into plain properties. It also uses the object to build a support mailto link
 * and to show the about and trial dialogs. The constructor creates the object by reflection and
 * calls Method1 with the protection key and key prefix. If creation throws, an error box appears
 * and the object stays null, so the state properties fall back to false or 0. Each dialog method
 * first builds the mail link through GenerateSupportMail, packs it with the product strings and
 * the object into a RegistratorInfo, then shows the form modally and disposes it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Win32;
using System.Reflection;
using System.Security.Cryptography;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Per-product settings read by IxnenexLoaderInfo; the setters are protected, so only a derived
	/// class can fill them in.
	/// </summary>
	internal class IxnenexConsts
	{
		public string msgAdxThreadError { get; protected set; }
		public string ProductName { get; protected set; }
		/// <summary>
		/// Appended after Registered to the assembly version, in both the subject and the body of
		/// the support mail.
		/// </summary>
		public string ProductCollection_StateSuffixName { get; protected set; }
		public string ProductHomePage { get; protected set; }
		public string ProductBuyPage { get; protected set; }
		public string ProductUnInstall { get; protected set; }
		public string ProductDirectory { get; protected set; }

		/// <summary>
		/// ProtKey and ProductKeyPrefix are passed, in that order, to Method1 right after the
		/// registration object is created.
		/// </summary>
		public string ProtKey { get; protected set; }
		public string ProductKeyPrefix { get; protected set; }
		/// <summary>
		/// Used as a format string: {0} receives SupportMailAddress, {1} the escaped subject and
		/// {2} the escaped body.
		/// </summary>
		public string SupporEmailRequestURI { get; protected set; }
		public string SupportMailAddress { get; protected set; }
		public string Registered { get; protected set; }
		public string UnRegistered { get; protected set; }
		public string HelpFileName { get; protected set; }
	}

	/// <summary>
	/// Concrete base for TLoader; its public parameterless constructor is what lets
	/// Activator.CreateInstance build it.
	/// </summary>
	internal class IxnenexLoaderClass : AdxProColThread.ProColThreadClass
	{
		public IxnenexLoaderClass() : base() { }
	}

	/// <summary>
	/// TLoader must derive from IxnenexLoaderClass and be constructible without arguments, because
	/// the constructor instantiates it by reflection rather than through a new() constraint.
	/// </summary>
	internal class IxnenexLoaderInfo<TLoader> : IDisposable where TLoader : IxnenexLoaderClass
	{
		private TLoader appObject;
		private IxnenexConsts consts;
		internal TLoader AppObject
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
					// A null object reports not activated instead of throwing, so callers can read
					// this even after a failed construction.
					return ((bool)(appObject.Property4));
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
					return ((bool)(appObject.Property3));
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
				// Zero when the registration object could not be created.
				return appObject == null ? 0 : (int)(appObject.Property7);
			}
		}

		internal IxnenexLoaderInfo(IxnenexConsts thisConsts)
		{
			appObject = default(TLoader);
			consts = thisConsts;
			try
			{
				// Any exception from the constructor lands in the catch below, which shows
				// consts.msgAdxThreadError under the product name.
				appObject = (TLoader)Activator.CreateInstance(typeof(TLoader));
			}
			catch (Exception)
			{
				MessageBox.Show(
					consts.msgAdxThreadError,
					consts.ProductName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				appObject = null;
			}
			if (appObject != null)
			{
				// Only a successfully created object is initialised with the product's protection
				// key and key prefix.
				appObject.Method1(consts.ProtKey, consts.ProductKeyPrefix);
			}
		}

		void IDisposable.Dispose()
		{
			if (appObject != null)
			{
				// Method3 runs first, while the COM object is still referenced; after the release,
				// AppObject must not be used.
				appObject.Method3();
				System.Runtime.InteropServices.Marshal.ReleaseComObject(appObject);
			}
		}

		internal string GenerateSupportMail(string ProductFullName)
		{
			string supportMailBody = string.Empty;

			// Assembly Version
			System.Reflection.Assembly ci = System.Reflection.Assembly.GetExecutingAssembly();
			string strCurVer = ci.GetName().Version.ToString();
			bool activated = ActivatedVersion;

			supportMailBody = string.Format(consts.SupporEmailRequestURI,
			            consts.SupportMailAddress,
			            Uri.EscapeUriString(
			            string.Format("{0} version {1}/{2}",
			            ProductFullName,
			            strCurVer + consts.Registered + consts.ProductCollection_StateSuffixName,
			            ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion)),
			            Uri.EscapeUriString(
			            string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
			            ProductFullName,
			            strCurVer + consts.Registered + consts.ProductCollection_StateSuffixName,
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

		internal DialogResult ShowAboutForm(bool showHelp)
		{
			string strALab = consts.ProductName;

			// Assembly Version
			System.Reflection.Assembly ci = System.Reflection.Assembly.GetExecutingAssembly();
			string strCurVer = ci.GetName().Version.ToString();
			ObroVik.AddIns.Templates.RegistratorInfo registratorInfo =
				new ObroVik.AddIns.Templates.RegistratorInfo(
					strALab,
					GenerateSupportMail(strALab),
					consts.ProductHomePage,
					consts.ProductBuyPage,
					strCurVer,
					consts.HelpFileName,
					appObject,
					null);
			ObroVik.AddIns.Templates.aboutForm aboutForm =
				new ObroVik.AddIns.Templates.aboutForm(registratorInfo);
			DialogResult dialogResult;
			// When showHelp is true, the help button is visible only while this modal call runs
			// and is set back to Never when it returns.
			if (showHelp)
			{
				aboutForm.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
				dialogResult = aboutForm.ShowDialog();
				aboutForm.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			}
			else
			{
				dialogResult = aboutForm.ShowDialog();
			}

			aboutForm.Dispose();
			aboutForm = null;
			return dialogResult;
		}

		/// <summary>
		/// This overload always shows the help button while the dialog is open.
		/// </summary>
		internal DialogResult ShowAboutForm(Control centerInControl)
		{
			System.IO.Path.Combine(consts.ProductDirectory, System.IO.Path.GetFileName(consts.HelpFileName));

			string strALab = consts.ProductName;

			// Assembly Version
			System.Reflection.Assembly ci = System.Reflection.Assembly.GetExecutingAssembly();
			string strCurVer = ci.GetName().Version.ToString();
			ObroVik.AddIns.Templates.RegistratorInfo registratorInfo =
				new ObroVik.AddIns.Templates.RegistratorInfo(
					strALab,
					GenerateSupportMail(strALab), consts.ProductHomePage,
					consts.ProductBuyPage,
					strCurVer,
					consts.HelpFileName,
					appObject,
					null);

			ObroVik.AddIns.Templates.aboutForm aboutForm =
				new ObroVik.AddIns.Templates.aboutForm(registratorInfo);

			aboutForm.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

			DialogResult dialogResult = aboutForm.ShowDialog();
			aboutForm.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

			aboutForm.Dispose();
			aboutForm = null;
			return dialogResult;
		}

		internal DialogResult ShowTrialForm()
		{
			string strALab = consts.ProductName;

			// The trial form receives ProductUnInstall in the argument position where the about
			// form gets the version string.
			ObroVik.AddIns.Templates.RegistratorInfo registratorInfo =
				new ObroVik.AddIns.Templates.RegistratorInfo(
					strALab,
					GenerateSupportMail(strALab), consts.ProductHomePage,
					consts.ProductBuyPage,
					consts.ProductUnInstall,
					consts.HelpFileName,
					appObject,
					null);

			ObroVik.AddIns.Templates.trialForm aboutForm =
			  new ObroVik.AddIns.Templates.trialForm(registratorInfo);

			DialogResult dialogResult = aboutForm.ShowDialog();
			aboutForm.Dispose();
			aboutForm = null;
			return dialogResult;
		}
	}
}
