/*
 * Wraps one COM object created in the constructor and shared by every other member, reading
 * registration flags from it and falling back to false or zero when creation failed. The object,
 * together with a support mail link built from the assembly version, Excel details and locale
 * settings, goes into a RegistratorInfo that each dialog method passes to a modal about or trial
 * form. Disposing calls Method3 on the object and then releases its COM reference.
 */
namespace ObroVik.AddIns.xlRandomSortNet {
  using System;
  using System.Reflection;
  using System.Windows.Forms;
  using System.Globalization;
  using System.Runtime.InteropServices;
  using AdxProColThread;
  using ObroVik.AddIns.Common.XL;
  using ObroVik.AddIns.Common.Windows;
  using ObroVik.AddIns.Templates;

  // Add-in Express thread-level extension
  internal class AdxThreadInfo : IDisposable {
    private const string SuiteName = "IxneNex.com Ultimate Suite for Microsoft Excel";
    private const string SupportEmail = "support@suite-vendor.example";
    private const string ProductPageUrl = "http://www.suite-vendor.example/excel-suite/index.php";
    private const string ProductPurchaseUrl = "http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about";

    /// <summary>
    /// Stays null when construction throws, so every member checks for null before touching it.
    /// </summary>
    private ProColThreadClass appObject = null;

    internal ProColThreadClass AppObject {
      get { return appObject; }
    }

    /// <summary>
    /// These three return false or 0 instead of throwing when no object was created.
    /// </summary>
    internal bool ActivatedVersion { get { return this.appObject != null && this.appObject.Property4; } }
    internal bool RegisteredVersion { get { return this.appObject != null && this.appObject.Property3; } }
    internal int TrialDays { get { return this.appObject == null ? 0 : this.appObject.Property7; } }

    internal AdxThreadInfo() {
      // Any exception during creation shows an error box and leaves the field null, which also
      // skips the Method1 call below.
      try { this.appObject = new ProColThreadClass(); }
      catch { MessageBox.Show(Consts.msgAdxThreadError, 
                              "Random Sorter for Microsoft Excel", 
                              MessageBoxButtons.OK, 
                              MessageBoxIcon.Error); 
              this.appObject = null; }
      if (this.appObject != null)
        this.appObject.Method1(@"Add-in Express\Ultimate Suite for Microsoft Excel", "EULTM");
    }

    #region IDisposable Members

    /// <summary>
    /// Explicit implementation, so callers must cast to IDisposable or use a using block. Method3
    /// runs before the COM reference is released, and both are skipped when creation failed.
    /// </summary>
    void IDisposable.Dispose() {
      if (this.appObject != null) {
        this.appObject.Method3();
        Marshal.ReleaseComObject(appObject);
      }
    }

    #endregion

    /// <summary>
    /// Each call builds a fresh RegistratorInfo with the running assembly version and a newly
    /// generated mail link, passing the wrapped object even if it is null. The using block disposes
    /// the form once ShowDialog returns.
    /// </summary>
    internal DialogResult ShowAboutForm(bool firstStartCl) {
      Assembly exec = Assembly.GetExecutingAssembly();
      string execVersion = exec.GetName().Version.ToString();

      var ri = new RegistratorInfo(SuiteName, GenerateSupportMail(),
                                   ProductPageUrl, ProductPurchaseUrl,
                                   execVersion, Consts.HelpFilename,
                                   this.appObject, (INetworkUpdate)null);
      using (ObroVik.AddIns.Templates.aboutForm form = new ObroVik.AddIns.Templates.aboutForm(ri)) {
        return form.ShowDialog();
      }
    }

    /// <summary>
    /// Builds the same RegistratorInfo and form as the other overload.
    /// </summary>
    internal DialogResult ShowAboutForm(Control centerInControl) {
      Assembly exec = Assembly.GetExecutingAssembly();
      string execVersion = exec.GetName().Version.ToString();

      var ri = new RegistratorInfo(SuiteName, GenerateSupportMail(),
                                   ProductPageUrl, ProductPurchaseUrl,
                                   execVersion, Consts.HelpFilename,
                                   this.appObject, (INetworkUpdate)null);
      using (ObroVik.AddIns.Templates.aboutForm form = new ObroVik.AddIns.Templates.aboutForm(ri)) {
        return form.ShowDialog();
      }
    }

    internal string GenerateSupportMail() {
      #region calculated data
      // SuiteName is a non-empty constant, so withSuite is always true and the first product name
      // is used.
      bool withSuite = SuiteName.Length > 0;
      string productName = withSuite
        ? "Random Sorter for Microsoft Excel (IxneNex.com Ultimate Suite)"
        : "IxneNex.com Random Sorter for Microsoft Excel";

      string mailAddress = String.Empty;

      Assembly exec = Assembly.GetExecutingAssembly();
      string execVersion = exec.GetName().Version.ToString();
      bool activatedVersion = this.ActivatedVersion;
      #endregion

      // The subject reads "{product} version {assembly version}{suffix}C/{Excel version}", with
      // the suffix looked up in Consts.RegSuffixes by the activation flag. Subject and body are
      // escaped separately, and the body lines are split by \n. "MUI Pack " appears only when the
      // install and UI language IDs differ. The user locale comes from GetUserDefaultLCID, turned
      // into a CultureInfo English name.
      mailAddress = String.Format("mailto:{0}?subject={1}&body={2}",
        SupportEmail,
        // subject
        Uri.EscapeUriString(String.Format("{0} version {1}/{2}",
          productName,
          execVersion + Consts.RegSuffixes[activatedVersion] + "C",
          adxExcelUtils.Application.ProductVersion
        )),
        Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
          productName,
          execVersion + Consts.RegSuffixes[activatedVersion] + "C",
          adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty,
          adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack,
          adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) !=
          adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI)
            ? "MUI Pack " : String.Empty,
          adxExcelUtils.Application.excelCulture.EnglishName,
          Environment.OSVersion.VersionString,
          new CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName  // current user locale
        )));
      return mailAddress;
    }

    /// <summary>
    /// Unlike the about form, this puts Consts.ProductUninstallCode where the assembly version
    /// would go.
    /// </summary>
    internal DialogResult ShowTrialForm() {
      RegistratorInfo ri = new RegistratorInfo(SuiteName, GenerateSupportMail(),
                                               ProductPageUrl, ProductPurchaseUrl,
                                               Consts.ProductUninstallCode, Consts.HelpFilename,
                                               this.appObject, (INetworkUpdate)null);
      using (trialForm form = new trialForm(ri)) {
        return form.ShowDialog();
      }
    }
  }
}
