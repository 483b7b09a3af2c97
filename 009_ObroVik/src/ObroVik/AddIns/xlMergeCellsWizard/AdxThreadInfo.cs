/*
 * Wraps a COM object that reports registration, activation and trial-day values for the
 * merge-cells add-in, and builds the support mail link and the about and trial dialogs from it.
 * The constructor tries to create the object and, if that succeeds, initialises it through
 * Method1. Dispose calls Method3 and then releases the object through adxUtils. No snapshot is
 * kept, so each property reads the COM object when it is called. Help paths are built from
 * Consts.ProductDirectory.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using ObroVik.AddIns.xlMergeCellsWizard;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.Windows;

namespace ObroVik.AddIns.xlMergeCellsWizard {
  internal class AdxThreadInfo : IDisposable {
    private AdxProColThread.ProColThreadClass appObject;

    internal AdxProColThread.ProColThreadClass AppObject {
      get { return this.appObject; }
    }
    
    internal string InfRec {
      // Reads the value by late binding through reflection and casts it to string.
      get { return (string)this.appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, this.appObject, null); }
    }

    internal string DataPtr {
      get { return (string)this.appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, this.appObject, null); }
    }

    internal bool ActivatedVersion {
      // When there is no COM object, this and the next two properties return false or 0.
      get { return (this.appObject != null) && this.appObject.Property4; }
    }

    internal bool RegisteredVersion {
      get { return (this.appObject != null) && this.appObject.Property3; }
    }
    
    internal int TrialDays {
      get { return (this.appObject != null) ? this.appObject.Property7 : 0; }
    }

    public string HelpString {
      // GetFileName leaves a bare name unchanged, so this is the help file inside the product
      // directory.
      get { return System.IO.Path.Combine(Consts.ProductDirectory, System.IO.Path.GetFileName("help_cl.chm")); }
    }

    /// <summary>
    /// If creating the COM object throws, the message from Consts is shown and appObject stays
    /// null. Method1 is then skipped.
    /// </summary>
    internal AdxThreadInfo() {
      try {
        this.appObject = new AdxProColThread.ProColThreadClass();
      } catch {
        MessageBox.Show(Consts.msgAdxThreadError, "Merge Cells for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.appObject = null;
      }
      if (this.appObject != null)
        this.appObject.Method1("Add-in Express\\Ultimate Suite for Microsoft Excel", "EULTM");
    }

    void IDisposable.Dispose() {
      if (this.appObject != null) {
        // Method3 runs before adxUtils releases the object, since the wrapper cannot be used after
        // release.
        this.appObject.Method3();
        adxUtils.ReleaseComObject(this.appObject);
      }
    }

    internal string GenerateSupportMail() {
      string solutionName = "Merge Cells for Microsoft Excel (IxneNex.com Ultimate Suite)";

      string link = string.Empty;

      Assembly asembly = System.Reflection.Assembly.GetExecutingAssembly();
      string ver = asembly.GetName().Version.ToString();
      bool activated = ActivatedVersion;

      // The version gets the entry of Consts.RegSuffixes picked by the activation flag, followed
      // by "C". The body lists the Excel name and bitness, version, service pack, "MUI Pack " when
      // the install and UI language IDs differ, the locale, the OS version and the user locale.
      // EscapeUriString percent-encodes spaces and newlines.
      link = string.Format("mailto:{0}?subject={1}&body={2}",
        "support@suite-vendor.example",
        Uri.EscapeUriString(string.Format("{0} version {1}/{2}", solutionName, ver + Consts.RegSuffixes[activated] + "C", adxExcelUtils.Application.ProductVersion)),
        Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}"
       , solutionName
       , ver + Consts.RegSuffixes[activated] + "C"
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
    /// Shows the about form modally with the assembly version and Consts.HelpFilename, and disposes
    /// the form once it closes.
    /// </summary>
    internal DialogResult ShowAboutForm(bool firstStartCl) {
      Assembly asembly = System.Reflection.Assembly.GetExecutingAssembly();
      string ver = asembly.GetName().Version.ToString();

      RegistratorInfo info = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
        GenerateSupportMail(), "http://www.suite-vendor.example/excel-suite/index.php",
        "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", ver, Consts.HelpFilename, this.appObject, null);

      using (aboutForm form = new aboutForm(info)) {
        return form.ShowDialog();
      }
    }

    internal DialogResult ShowAboutForm(Control centerInControl) {
      Assembly asembly = System.Reflection.Assembly.GetExecutingAssembly();
      string ver = asembly.GetName().Version.ToString();
      // Builds the same path as HelpString, and this overload passes it to the form as the help
      // file.
      string helpPath = Path.Combine(Consts.ProductDirectory, Path.GetFileName("help_cl.chm"));

      RegistratorInfo info = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
        GenerateSupportMail(), "http://www.suite-vendor.example/excel-suite/index.php",
        "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", ver, helpPath, this.appObject, null);

      using (aboutForm form = new aboutForm(info)) {
        return form.ShowDialog();
      }
    }

    internal DialogResult ShowTrialForm() {
      // Passes Consts.ProductUninstallCode where the about forms pass the version, and shows the
      // trial form modally.
      string helpPath = Path.Combine(Consts.ProductDirectory, Path.GetFileName("help_cl.chm"));

      RegistratorInfo info = new RegistratorInfo("IxneNex.com Ultimate Suite for Microsoft Excel",
      GenerateSupportMail(), "http://www.suite-vendor.example/excel-suite/index.php",
      "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about", Consts.ProductUninstallCode, helpPath, this.appObject, null);
      using (trialForm form = new trialForm(info)) {
        return form.ShowDialog();
      }
    }
  }
}
