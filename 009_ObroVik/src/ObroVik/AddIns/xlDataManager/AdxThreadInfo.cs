/*
 * Wraps a late-bound licensing COM object and exposes its registration, activation and trial state
 * to the add-in. AdxThreadInfo creates the object, reads values through direct members or
 * reflection, and releases it on Dispose. ThreadInfo copies those values into a plain snapshot
 * stamped with a tick count. The static Store hands out that snapshot and rebuilds it through a
 * short-lived AdxThreadInfo once it is older than 30 seconds. The same instance also builds a
 * support mail link and shows the about and trial dialogs, passing them the COM object.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using Microsoft.Office.Core;

using ObroVik.MSO;
using ObroVik.XL;

using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Templates;


namespace ObroVik.AddIns.xlDataManager {
	/// <summary>
	/// Value snapshot of licensing state that stays readable after the COM object is released;
	/// UpdateTime records when it was taken.
	/// </summary>
	internal struct ThreadInfo {
		internal bool RegisteredVersion;
		internal bool ActivatedVersion;
		internal int TrialDays;
		internal string InfRec;
		internal string DataPtr;

		internal uint UpdateTime;

		/// <summary>
		/// A null info keeps the defaults (false flags, zero trial days, empty strings) but still
		/// gets a fresh UpdateTime, so a failed creation is cached like a real result.
		/// </summary>
		internal ThreadInfo(AdxThreadInfo info) {
			this.RegisteredVersion = false;
			this.ActivatedVersion = false;
			this.TrialDays = 0;
			this.InfRec = string.Empty;
			this.DataPtr = string.Empty;
			this.UpdateTime = WinAPI.GetTickCount();

			if (info != null) {
				this.RegisteredVersion = info.RegisteredVersion;
				this.ActivatedVersion = info.ActivatedVersion;
				this.TrialDays = info.TrialDays;
				this.InfRec = info.InfRec;
				this.DataPtr = info.DataPtr;
			}
		}
	}

	internal class AdxThreadInfo : IDisposable {
		private AdxProColThread.ProColThreadClass appObject;

		#region Properties
		internal AdxProColThread.ProColThreadClass AppObject {
			get { return appObject; }
		}

		internal string InfRec {
			get {
				if (appObject == null)
					return string.Empty;
				// Read by late binding on the runtime type; the cast throws if the property
				// returns a non-string value.
				return (string)appObject.GetType().InvokeMember(
					"Property5"
					, BindingFlags.GetProperty
					, null
					, appObject
					, null);
			}
		}
		internal string DataPtr {
			get {
				if (appObject == null)
					return string.Empty;
				return (string)appObject.GetType().InvokeMember(
					"Property6"
					, BindingFlags.GetProperty
					, null
					, appObject
					, null);
			}
		}
		internal bool ActivatedVersion {
			get {
				return appObject != null && appObject.Property4;
			}
		}
		internal bool RegisteredVersion {
			get {
				return appObject != null && appObject.Property3;
			}
		}
		internal int TrialDays {
			get {
				return appObject != null ? appObject.Property7 : 0;
			}
		}
		/// <summary>
		/// Holds the default struct, with null strings and UpdateTime 0, until the first refresh or
		/// constructor call assigns it.
		/// </summary>
		static ThreadInfo store;
		internal static ThreadInfo Store {
			get {
				uint ticks = WinAPI.GetTickCount();
				// Refreshes when more than 30000 ms have passed, e.g. stamped at 100000 and read
				// at 131000 gives 31000, or when the tick count has wrapped below the stamp. In
				// the first 30000 ms of uptime a never-filled default can be returned.
				if (ticks < store.UpdateTime || ticks - store.UpdateTime > 30000) {
					using (AdxThreadInfo rwObject = new AdxThreadInfo()) {
						// The snapshot is taken inside the using block because Dispose releases
						// the COM object that the properties read.
						store = new ThreadInfo(rwObject);
					}
				}
				return store;
			}
		}
		#endregion

		/// <summary>
		/// A creation failure is reported, the trial form is shown and the instance continues with
		/// a null object, so every property returns its default. Each construction also overwrites
		/// the cached store.
		/// </summary>
		internal AdxThreadInfo() {
			try {
				appObject = new AdxProColThread.ProColThreadClass();
			} catch (Exception) {
				MessageBox.Show(Consts.msgAdxThreadError, "Cell Cleaner for Microsoft Excel", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ShowTrialForm();

				appObject = null;
			}

			if (appObject != null)
				appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");

			store = new ThreadInfo(this);
		}

		/// <summary>
		/// Unlike the properties, this does not check appObject, so it needs a successfully created
		/// object.
		/// </summary>
		internal string LoadStr(string i) {
			return Convert.ToString(appObject.Method5(i));
		}

		#region IDisposable Members

		/// <summary>
		/// Method3 is called on the object before its COM reference is released.
		/// </summary>
		void IDisposable.Dispose() {
			if (appObject != null) {
				appObject.Method3();

				Marshal.ReleaseComObject(appObject);
			}
		}

		#endregion

		#region Referenced methods

		internal string GenerateSupportMail() {
			string mailSubject = "IxneNex.com Ultimate Suite for Microsoft Excel".Length > 0 ? 
				"Cell Cleaner for Microsoft Excel (IxneNex.com Ultimate Suite)" :
				"IxneNex.com Cell Cleaner for Microsoft Excel";

			string uri = string.Empty;
			// Subject and body are escaped separately. The version text joins the assembly
			// version, the suffix picked by ActivatedVersion and a trailing C. The body adds the
			// host name, a 64-bit mark, version, service pack, "MUI Pack " when install and UI
			// languages differ, host culture, OS version and the user default locale name.
			uri = string.Format("mailto:{0}?subject={1}&body={2}",
				"support@ixnenex.com",
				Uri.EscapeUriString(string.Format("{0} version {1}/{2}", 
					mailSubject, 
					Assembly.GetExecutingAssembly().GetName().Version.ToString() + Consts.RegSuffixes[ActivatedVersion] + "C", 
					adxExcelUtils.Application.ProductVersion)),
				Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
					mailSubject, 
					Assembly.GetExecutingAssembly().GetName().Version.ToString() + Consts.RegSuffixes[ActivatedVersion] + "C", 
					adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty, 
					adxExcelUtils.Application.ProductVersion, 
					adxExcelUtils.Application.ProductServicePack, 
					adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDInstall) != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty, 
					adxExcelUtils.Application.excelCulture.EnglishName,
					Environment.OSVersion.VersionString,
					new CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName))
					);
			return uri;
		}

		/// <summary>
		/// Builds dialog settings with the assembly version, shows the about form modally and
		/// disposes it before returning its result.
		/// </summary>
		internal DialogResult ShowAboutForm(bool firstStartCl) {
			RegistratorInfo set = new RegistratorInfo(
				"IxneNex.com Ultimate Suite for Microsoft Excel", 
				GenerateSupportMail(), 
				"http://www.ixnenex.com/excel-suite/index.php", 
				"http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", 
				Assembly.GetExecutingAssembly().GetName().Version.ToString(),
				Consts.HelpFilename, 
				appObject, 
				null);
			aboutForm form = new aboutForm(set);

			DialogResult res = form.ShowDialog();

			if (form != null) {
				form.Dispose();
				form = null;
			}

			return res;
		}

		internal DialogResult ShowAboutForm(Control centerInControl) {
			RegistratorInfo set = new RegistratorInfo(
				"IxneNex.com Ultimate Suite for Microsoft Excel",
				GenerateSupportMail(),
				"http://www.ixnenex.com/excel-suite/index.php",
				"http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
				Assembly.GetExecutingAssembly().GetName().Version.ToString(),
				Consts.HelpFilename,
				appObject,
				null);
			aboutForm form = new aboutForm(set);

			DialogResult res = form.ShowDialog();
			
			if (form != null) {
				form.Dispose();
				form = null;
			}

			return res; 
		}

		/// <summary>
		/// Passes Consts.ProductUninstallCode where the about dialog passes the version. The
		/// constructor also calls this when the COM object cannot be created, while appObject is
		/// still null.
		/// </summary>
		internal DialogResult ShowTrialForm() {
			RegistratorInfo set = new RegistratorInfo(
				"IxneNex.com Ultimate Suite for Microsoft Excel",
				GenerateSupportMail(),
				"http://www.ixnenex.com/excel-suite/index.php",
				"http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-suite&r3=about",
				Consts.ProductUninstallCode,
				Consts.HelpFilename,
				appObject,
				null);
			trialForm form = new trialForm(set);

			DialogResult result = form.ShowDialog();

			if (form != null) {
				form.Dispose();
				form = null;
			}

			return result;
		}
		#endregion
	}

}
