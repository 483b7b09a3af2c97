/*
 * Hooks one feature into a host add-in module and puts a ribbon button on Excel's workbook ribbon.
 * The constructor records the object as the static instance, sets the resource cultures and
 * registers with EnableButtonsManager. It then subscribes to the module's initialize,
 * startup-complete and finalize events. Because IsCollection is fixed at true, those handlers skip
 * their Excel initialization, version check and form disposal. GetRibbonBox creates the button
 * once inside one specific box, and a click calls runWizard(false, false).
 */
using Microsoft.Office.Interop.Excel;
using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
  internal partial class AddinManager : IModule
  {
    /// <summary>
    /// Each constructor call overwrites this field, so Getinstance returns the most recently built
    /// manager, or null before any is built.
    /// </summary>
    private static AddinManager instance; 
    internal ADXAddinModule Module;

    private ADXRibbonButton ribbonButton;
    private ADXRibbonGroup ribbonGroup;
    private ADXRibbonTab ribbonTab;
    /// <summary>
    /// Stays false until GetRibbonBox has added the button, so later calls for the same box do not
    /// add a second button.
    /// </summary>
    private bool ribbonCreated = false;

    private ADXExcelAppEvents events;
    private trnsWizard wizard;


    private static Logger logger;

    #region IsCollection
    /// <summary>
    /// Always true, so the initialize, startup-complete and finalize handlers below return without
    /// doing their standalone work.
    /// </summary>
    internal static bool IsCollection
    {
      get
      {
        return true;
      }
    }  // internal static bool IsCollection
    internal static bool IsAutoBackupEnabled
    {
      get
      {
        return false;
      }
    }
    /// <summary>
    /// Built on first access, using the product name and the executing assembly's version, then
    /// reused on every later read.
    /// </summary>
    public static Logger Logger
    {
      get
      {
        if (logger == null)
        {
          logger = new Logger(Localization.strings.ProductName, new System.Reflection.AssemblyName(System.Reflection.Assembly.GetExecutingAssembly().FullName).Version.ToString(), IsCollection, true, false);
        }

        return logger;
      }
    }

    #endregion IsCollection

    internal static AddinManager Getinstance()
    {
      return instance;
    }

    #region OptionsKey
    /// <summary>
    /// Worked out again on every read from the product name and the user-settings registry name.
    /// </summary>
    public static string OptionsKey
    {
      get
      {
        return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
      }
    }
    #endregion OptionsKey

    internal AddinManager(IMainModule mainModule)
    {
      instance = this;

      // The cultures are set before any localized string is read, including the ribbon captions in
      // GetRibbonBox.
      Localization.strings.Culture = adxAddinUtils.AddinCulture;
      Localization.messages.Culture = adxAddinUtils.AddinCulture;
      Localization.ui.Culture = adxAddinUtils.AddinCulture;

      EnableButtonsManager.Add(this);

      events = mainModule.GetEvents();

      Module = mainModule.Instance;
      Module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
      Module.AddinStartupComplete += new ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
      Module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinalize);
    }  // internal AddinManager(IMainModule mainModule)

    void IModule.EnableButtons(bool enable)
    {
      enableRibbon(enable);
    }  // void IModule.EnableButtons(bool enable)
    /// <summary>
    /// Enabling also shows a hidden tab, group or button. Disabling only clears Enabled and leaves
    /// visibility unchanged. The null checks cover calls made before GetRibbonBox has created the
    /// controls.
    /// </summary>
    private void enableRibbon(bool enabled)
    {
      if (enabled)
      {
        if (ribbonTab != null && !ribbonTab.Visible)
        {
          ribbonTab.Visible = true;
        }

        if (ribbonGroup != null && !ribbonGroup.Visible)
        {
          ribbonGroup.Visible = true;
        }

        if (ribbonButton != null && !ribbonButton.Visible)
        {
          ribbonButton.Visible = true;
        }
      }

      if (ribbonButton != null)
      {
        ribbonButton.Enabled = enabled;
      }
    }  // private void enableRibbon(bool enabled)
    #region onModule_AddinInitialize
    private void onModule_AddinInitialize(object sender, System.EventArgs e)
    {
      // Returns early when the main module reports no user control.
      if (!(Module as IMainModule).GetUserControl())
      {
        return;
      }

      if (!IsCollection)
      {
        adxExcelUtils.Initialize(Module.HostApplication as Microsoft.Office.Interop.Excel._Application, Module, null);
        ExcelHelper.SetCurrentCultureToExcelCulture();
      }
    }  // private void onModule_AddinInitialize(object sender, System.EventArgs e)
    #endregion onModule_AddinInitialize

    #region onModule_AddinStartupComplete
    private void onModule_AddinStartupComplete(object sender, System.EventArgs e)
    {
      if (IsCollection)
        return;

      // A host that is not an Excel _Application gives false, which skips the version check.
      bool UserControl = (Module.HostApplication as Microsoft.Office.Interop.Excel._Application)?.UserControl ?? false;
      if (UserControl)
      {
        if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
        {
          Messages.ShowMessage(AddinImages.transpose_by_key_columns_all_16_64, Consts.msgNotSupportedVersion, Localization.strings.ProductNameShort);
          return;
        }
      }
    }  // private void onModule_AddinStartupComplete(object sender, System.EventArgs e)
    #endregion onModule_AddinStartupComplete

    #region onModule_AddinFinalize
    private void onModule_AddinFinalize(object sender, System.EventArgs e)
    {
      // Returns early when adxExcelUtils has no Application.
      if (adxExcelUtils.Application == null)
      {
        return;
      }

      if (!IsCollection)
      {
        AdxHelper.FormsManager.DisposeStatic();
      }

    }  // private void onModule_AddinFinalize(object sender, System.EventArgs e)
    #endregion onModule_AddinFinalize

    #region Run Wizard
    /// <summary>
    /// The toggle state in pressed is ignored; every click starts the wizard with both flags false.
    /// </summary>
    private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
    {
      runWizard(false, false);
    }

    #endregion Run Wizard

    #region IRibbonExtensibility Members

    public void GetRibbonTab(ADXRibbonTab tab)
    {
    }

    public void GetRibbonGroup(ADXRibbonGroup group)
    {
    }

    public void GetRibbonBox(ADXRibbonBox box)
    {
      // The button is only added to the box whose Id matches this string; every other box passed
      // in is ignored.
      if (!ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupTransform_Box1")
      {
        ribbonButton = new ADXRibbonButton(this.Module.GetContainer());
        box.Controls.Add(ribbonButton);

        ribbonButton.Caption = Localization.ui.ribbonButtonCaptionR2017;
        ribbonButton.Id = "TabIxnenexData_GroupMerge_TransposeByKeyColumns";
        ribbonButton.Size = ADXRibbonXControlSize.ADXRibbonXControlSizeLarge;
        ribbonButton.ScreenTip = Localization.ui.ribbonButtonScreenTip;
        ribbonButton.SuperTip = Localization.ui.ribbonButtonSuperTip;
        ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        ribbonButton.Glyph = AddinImages.transpose_by_key_columns_all_16_64;
        // Limits the button to the Excel workbook ribbon.
        ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
        ribbonButton.OnClick += this.onRibbonButton_Click;
        // Sets the keyboard access sequence for the button.
        ribbonButton.KeyTip = "TRK";
        // Set last, after the button is added to the box and fully configured.
        ribbonCreated = true;
      }
    }
    public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
    {
    }
    public void Undo(string operationId)
    {
    }

    #endregion

  } // internal class AddinManager : IModule
}
