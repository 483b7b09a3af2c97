/*
 * Wraps a COM object that reports registration state, activation state, trial days and two string
 * values, and exposes these to the add-in along with the dialogs and support mail link that use
 * them. Building an AdxThreadInfo tries to create the COM object, initialises it through Method1
 * and writes a ThreadInfo snapshot into a static field. Dispose calls Method3 and then releases
 * the object. The static Store property hands out that snapshot and rebuilds it through a
 * short-lived instance once it is more than 30000 ticks old. The about and trial methods pack the
 * mail link, a help path and the COM object into a RegistratorInfo and show a modal form.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using ObroVik.AddIns.xlCardView;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.Windows;

namespace ObroVik.AddIns.xlCardView {
  internal class AdxThreadInfo : IDisposable {
    private AdxProColThread.ProColThreadClass appObject;
    /// <summary>
    /// Shared snapshot read through Store. Until an instance is built it holds default values with
    /// UpdateTime 0, so the first Store read rebuilds it once the counter has passed 30000.
    /// </summary>
    private static ThreadInfo store;

    internal AdxProColThread.ProColThreadClass AppObject {
      get { return this.appObject; }
    }

    internal static ThreadInfo Store {
      get {
        // The snapshot is rebuilt when it is older than 30000 ticks, or when the current reading
        // is below the stored one. For example, with UpdateTime 100000 a reading of 125000 gives
        // an age of 25000 and the cached copy is returned. A reading of 131000 gives 31000, so a
        // new snapshot is built.
        uint tickCount = WinAPI.GetTickCount();
        // The temporary instance's constructor already assigns store, and this line replaces it
        // with a snapshot of the same object. The using block then disposes the COM object once
        // the values have been copied.
        if (tickCount < store.UpdateTime || tickCount - store.UpdateTime > 30000u)
          using (AdxThreadInfo repo = new AdxThreadInfo())
            store = new ThreadInfo(repo);
        return store;
      }
    }

    internal string InfRec {
      // Read through reflection by late binding and cast to string. With no COM object the result
      // is empty, just as the properties below fall back to false or 0.
      get { return this.appObject != null ? (string)this.appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, this.appObject, null) : string.Empty; }
    }

    internal string DataPtr {
      get { return this.appObject != null ? (string)this.appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, this.appObject, null) : string.Empty; }
    }

    internal bool ActivatedVersion {
      get { return (this.appObject != null) && this.appObject.Property4; }
    }

    internal bool RegisteredVersion {
      get { return (this.appObject != null) && this.appObject.Property3; }
    }
    
    internal int TrialDays {
      get { return (this.appObject != null) ? this.appObject.Property7 : 0; }
    }

    public static string ProductDirectory {
      get { return adxUtils.GetAssemblyDirectory(typeof(Consts).Assembly); }
    }

    public static string HelpFilename {
      // GetFileName leaves a bare file name unchanged, so the result is the help file inside the
      // directory of the assembly that holds Consts.
      get { return System.IO.Path.Combine(ProductDirectory, System.IO.Path.GetFileName("help_cl.chm")); }
    }

    /// <summary>
    /// If creating the COM object throws, an error box is shown and appObject stays null, so the
    /// status properties return their defaults. Method1 runs only on a created object, but the
    /// static snapshot is refreshed from this instance either way.
    /// </summary>
    internal AdxThreadInfo() {
      try {
        this.appObject = new AdxProColThread.ProColThreadClass();
      } catch (Exception) {
        MessageBox.Show("   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@suite-vendor.example", "Create Cards for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.appObject = null;
      }
      if (this.appObject != null)
        this.appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
      
      store = new ThreadInfo(this);
    }

    void IDisposable.Dispose() {
      if (this.appObject != null) {
        // Method3 is called before ReleaseComObject, because the runtime wrapper cannot be used
        // after it is released.
        this.appObject.Method3();
        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.appObject);
      }
    }

    internal string LoadStr(string i) {
      object aa = appObject.Method5(i);
      return aa.ToString();
    }

    private string GetSuffix(bool registered) {
      return registered ? "R" : "T";
    }

    internal string GenerateSupportMail() {
      string solutionName = "Create Cards for Microsoft Excel (IxneNex.com Ultimate Suite)";

      string link = string.Empty;

      string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      bool activated = ActivatedVersion;

      // The subject holds the add-in name, the suffixed version and the Excel version. The body
      // adds the Excel name, " 64-bit" when applicable, the service pack, and "MUI Pack " when the
      // install and UI language IDs differ, followed by the Excel locale, the OS version and the
      // user locale. EscapeUriString percent-encodes the spaces and the newlines.
      link = string.Format("mailto:{0}?subject={1}&body={2}",
        "support@suite-vendor.example",
        Uri.EscapeUriString(string.Format("{0} version {1}/{2}", solutionName, version + GetSuffix(activated) + "C", adxExcelUtils.Application.ProductVersion)),
        Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}"
       , solutionName
       , version + GetSuffix(activated) + "C"
       , adxExcelUtils.Application.ProductName
       , adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty
       , adxExcelUtils.Application.ProductVersion
       , adxExcelUtils.Application.ProductServicePack
       , adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) !=
       adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) ?
       "MUI Pack " : string.Empty
       , adxExcelUtils.Application.excelCulture.EnglishName
       , Environment.OSVersion.VersionString
       , new System.Globalization.CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)));

      return link;
    }

    /// <summary>
    /// Passes the product name, the support link, two web pages, the assembly version, the help
    /// path and the COM object to the about form and shows it modally. The using block disposes the
    /// form after it closes, and its result is returned.
    /// </summary>
    internal DialogResult ShowAboutForm(bool firstStartCl) {
      string ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();

      RegistratorInfo info = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
        GenerateSupportMail(), "http://www.suite-vendor.example/excel-suite/index.php",
        "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", ver, AdxThreadInfo.HelpFilename, this.appObject, null);
      
      using (aboutForm form = new aboutForm(info)) {
        return form.ShowDialog();
      }
    }
    
    /// <summary>
    /// Builds the same RegistratorInfo and about form as the bool overload.
    /// </summary>
    internal DialogResult ShowAboutForm(Control centerInControl) {
      string ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      string helpPath = Path.Combine(AdxThreadInfo.ProductDirectory, Path.GetFileName("help_cl.chm"));

      RegistratorInfo info = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
        GenerateSupportMail(), "http://www.suite-vendor.example/excel-suite/index.php",
        "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", ver, AdxThreadInfo.HelpFilename, this.appObject, null);
      
      using (aboutForm form = new aboutForm(info)) {
        return form.ShowDialog();
      }
    }

    /// <summary>
    /// Passes Consts.ProductUninstallCode where the about forms pass the version, then shows the
    /// trial form modally and returns its result.
    /// </summary>
    internal DialogResult ShowTrialForm() {
      RegistratorInfo info = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
      GenerateSupportMail(), "http://www.suite-vendor.example/excel-suite/index.php",
      "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", Consts.ProductUninstallCode, AdxThreadInfo.HelpFilename, this.appObject, null);
      using (trialForm form = new trialForm(info)) {
        return form.ShowDialog();
      }
    }
  }

  /// <summary>
  /// Holds a plain copy of the status values taken at one moment. UpdateTime records the counter
  /// reading that Store uses to judge the snapshot's age.
  /// </summary>
  internal struct ThreadInfo {
    internal bool RegisteredVersion;
    internal bool ActivatedVersion;
    internal int TrialDays;
    internal string InfRec;
    internal string DataPtr;
    internal uint UpdateTime;

    /// <summary>
    /// Every field starts at its default, so a null instance gives an unregistered, unactivated
    /// snapshot with 0 trial days and empty strings, stamped with the current counter.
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
}
