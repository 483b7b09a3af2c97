/*
 * Handles the Excel add-in's ribbon buttons, menus and module events: licensing and purchase
 * buttons, help links, options, auto-backup controls, usage statistics setup, checks on workbook
 * activation and open, and shutdown cleanup. Several handlers first run LaunchConditions.Check and
 * stop on Cancel. They then build a short-lived AdxThreadInfo from
 * Consts.GetThreadInfoProperties() to get license state and URLs, and dispose it when done. Work
 * that must run later on the module goes through SendMessage and comes back in
 * AddinModule_OnSendMessage; the welcome tour, hiding all panes and the delayed split-button click
 * run this way. Fields such as trialDaysUpdated, isBuyNowShouldBeShown and captionClickSplitButton
 * carry state from one handler to the next.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Admin;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.Extensions;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.XL;
using ExcelDmPro.Templates.Original;
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Schema;
using Microsoft.Office.Interop.Excel;

namespace _TalraRen
{
  using ObroVik.AddIns.AdxControls;
  using ObroVik.AddIns.Admin;
  using ObroVik.AddIns.Common;
  using ObroVik.AddIns.FindAndReplace;
  using ObroVik.AddIns.RemoveDuplicates.RemoveDuplicatesExcel;
  using ObroVik.AddIns.XL;
  using ObroVik.AddIns.xlWorkbookManager;
  using ObroVik.Extensions;
  using ObroVik.MSO;
  using ObroVik.NativeMethods;
  using ObroVik.XL;
  using Ixnenex.NativeAPI.win32;
  using ExcelDmPro.Templates.Original;
  using Microsoft.Win32;
  using System;
  using System.IO;
  using System.Reflection;
  using System.Runtime.InteropServices;
  using System.Security.Principal;
  using System.Threading;
  using System.Windows.Forms;
  using System.Xml.Schema;
  using ObroVik.AddIns.Templates;
  using ObroVik.AddIns.Templates.ActivationWizard;
  using ObroVik.AddIns.Templates.Dialogs;
  using Microsoft.Office.Interop.Excel;
  using AddIns.Templates.Statistic;
  using static ObroVik.AddIns.Common.adxReg;

  ///  <summary>
  ///    Add-in Express Add-in Module
  ///  </summary>
  ///<remarks>
  /// This AddinModule implements:
  /// ObroVik.AddIns.Common.IMainModule
  ///</remarks>
  public partial class AddinModule : ADXAddinModule, IMainModule, IModule {
    /// <summary>
    /// Refreshes the bottom panels of open add-in windows after the license state changes, for
    /// example from onButtonActivate_Click. The whole body sits in one try block, so an exception
    /// in any step silently skips every step after it.
    /// </summary>
    private void tryUpdateTaskPanes(){
      try {
        foreach (ADXExcelTaskPanesCollectionItem item in XlTaskPanesManager.GetInstance().FormsManager.Items)
          foreach (ADXExcelTaskPane taskPaneInst in item.TaskPaneInstances)
            // Check if TaskPane is Visibile.
            if (taskPaneInst.Visible || taskPaneInst is AutoBackupTool.AutoBackupAlert || taskPaneInst is AutoBackupTool.AutoBackupRestore) {
              BottomPanel bottomPanel = getBottomPanel(taskPaneInst);
              if (bottomPanel != null)
                bottomPanel.UpdateState();
            }
        // The Find and Replace and Workbook Manager tools each hold a single form, and that form
        // is refreshed only when both the manager instance and its form exist.
        if ((ObroVik.AddIns.FindAndReplace.AddinManager.Getinstance() != null)
            && (ObroVik.AddIns.FindAndReplace.AddinManager.Getinstance().singleForm != null)) {
          BottomPanel bottomPanel = getBottomPanel(ObroVik.AddIns.FindAndReplace.AddinManager.Getinstance().singleForm);
          if(bottomPanel != null)
            bottomPanel.UpdateState();
        }
        if ((ObroVik.AddIns.xlWorkbookManager.AddinManager.Getinstance() != null)
            && (ObroVik.AddIns.xlWorkbookManager.AddinManager.Getinstance().singleForm != null)) {
          BottomPanel bottomPanel = getBottomPanel(ObroVik.AddIns.xlWorkbookManager.AddinManager.Getinstance().singleForm);
          if(bottomPanel != null)
            bottomPanel.UpdateState();
        }
        // Passing null asks the compare engine to hide its trial buttons; the engine itself
        // decides what null means.
        if (CompareWorksheets.AddinManager.GetInstance() != null) {
          CompareWorksheets.AddinManager.GetInstance().Engine.HideTrialButtons(null);
        }
      } catch (Exception) {
        // ignore exceptions
      }
    }

    /// <summary>
    /// Creates an AdxThreadInfo and disposes it at once with an empty body, so any effect comes
    /// only from its constructor and Dispose.
    /// </summary>
    private void createThreadInfo() {
      using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null)) {
      }
    }

    /// <summary>
    /// Sets up usage statistics only when the registry setting EnableStatistic is on; otherwise it
    /// just logs that statistics are off.
    /// </summary>
    private void initStatistic() {
      adxUtils.WriteLine("@@@ Ixnenex InitStatistic");
      Logger.AddMessage("@@@ initStatistic");

      Statistic.Enable = adxReg.EnableStatistic; // default

      if (Statistic.Enable) {
        try {
          // The suffix is "biz" for business licenses and "ts" for business terminal licenses, and
          // stays "pers" otherwise; business is tested first, so it wins if both flags are set.
          string post = "pers";
          if (AdxThreadInfoProperties.IsBusiness)
            post = "biz";
          else if (AdxThreadInfoProperties.IsBusinessTerminal)
            post = "ts";
          // Builds the version key as "us." plus the main assembly version text plus the suffix,
          // so a personal license gives "us.<version>pers".
          string versionMajor = String.Format("{0}.{1}", "us",
            adxUtils.GetVersionOfMainAssembly().ToString()) + post;

          // First fetches the instance with an empty version. Excel version "16.0" with build 1234
          // becomes "e16-0-1234". The OS text "Microsoft Windows NT 10.0.19045.0" turns into
          // "w10-0-19045-0": dots become dashes, "NT" and "Microsoft" are removed, "Windows"
          // becomes "w", and spaces are stripped.
          Statistic statistic = Statistic.GetInstance(Addin.Suite, string.Empty, "e" + adxExcelUtils.Application.Version.Replace('.', '-') + "-" + adxExcelUtils.Application.Build.ToString(), System.Environment.OSVersion.VersionString.Replace('.', '-').Replace("NT", "").Replace("Microsoft", "").Replace("Windows", "w").Replace(" ", ""), false);
          // When the stored version differs from the current key, the instance is fetched again
          // with the new key and a true last argument. A null instance skips this step.
          if (statistic != null && statistic.Version != versionMajor) {
            adxUtils.WriteLine("@@@ Ixnenex statistic.Version = " + statistic.Version);
            adxUtils.WriteLine("@@@ Ixnenex new version = " + versionMajor);
            statistic = Statistic.GetInstance(Addin.Suite, versionMajor, "e" + adxExcelUtils.Application.Version.Replace('.', '-') + "-" + adxExcelUtils.Application.Build.ToString(), System.Environment.OSVersion.VersionString.Replace('.', '-').Replace("NT", "").Replace("Microsoft", "").Replace("Windows", "w").Replace(" ", ""), true);
          }
        }
        catch (Exception x) {
          Logger.AddException("initStatistic", x);
          adxUtils.WriteLine("@@@ Ixnenex Create Statistic Error: " + x.Message);
        }
      } else {
        adxUtils.WriteLine("@@@ Ixnenex Statistic.Disable");
        Logger.AddMessage("@@@ Statistic.Disable");
      }
    }

    private void optionsButtonClick() {
      // The wait cursor is reset in finally, so it returns to normal even if building or showing
      // the dialog throws.
      Cursor.Current = Cursors.WaitCursor;
      try {
        using (OptionsDialog dlg = new OptionsDialog(adxReg.AddinsActivity, ListButtonInGroup, adxReg)) {
          dlg.ShowDialog();
        }
      } finally {
        Cursor.Current = Cursors.Default;
      }
    }


    private void onButtonUpdate_OnClick(object sender, IRibbonControl control, bool pressed) {
      // Does not check directly; it sends WM_CHECK_NEW_VERSION_FROM_RIBBON to the module so the
      // check runs through the message pipeline.
      SendMessage(WM_CHECK_NEW_VERSION_FROM_RIBBON);
    }

    /// <summary>
    /// Only logs when the ribbon XML has no "TabIxnenexData"; the XML is left unchanged either way.
    /// </summary>
    private void AddinModule_OnRibbonBeforeLoad(object sender, ADXRibbonBeforeLoadEventArgs e) {
      Logger.AddMessage("* AddinModule_OnRibbonBeforeLoad");

      if (e.Xml.IndexOf("TabIxnenexData") < 0) {
        Logger.AddMessage("* AddinModule_OnRibbonBeforeLoad NO TabIxnenexData");
      }
    }

    /// <summary>
    /// Releases the tour manager, the static forms manager and the task pane manager, then Excel
    /// interop memory, all inside one timing scope. tourManager is set to null so nothing uses it
    /// after disposal.
    /// </summary>
    private void AddinModule_AddinFinalize(object sender, EventArgs e) {
      adxUtils.WriteLine("@@@Ixnenex: AddinModule_AddinFinalize");
      using (new MeashureTime(MeashureTime, Logger, "AddinModule_AddinFinalize")) {
        if (tourManager != null) tourManager.Dispose();
        tourManager = null;

        AdxHelper.FormsManager.DisposeStatic();
        XlTaskPanesManager.Dispose();

        ObroVik.AddIns.XL.adxExcelUtils.ReleaseMemory();
      }
    }

    /// <summary>
    /// Each shutdown step is timed on its own. FastShutdown skips the registry sort, the Explorer
    /// preview check and SetLoadBehavior, but hooks and UDF functions are still released.
    /// </summary>
    private void AddinModule_AddinBeginShutdown(object sender, EventArgs e) {
      using (new MeashureTime(MeashureTime, Logger, "AddinModule_AddinBeginShutdown")) {
        adxUtils.WriteLine("@@@Ixnenex: AddinModule_AddinBeginShutdown");
        DateTime executionStart = DateTime.UtcNow;
        if (FastShutdown) adxUtils.WriteLine("@@@Ixnenex: FastShutdown");

        if (!FastShutdown) using (new MeashureTime(MeashureTime, Logger, "SortIxnenexExcelUDFAddinsInRegistry")) {
          ObroVik.AddIns.XlamAddinUtils.SortIxnenexExcelUDFAddinsInRegistry();
        }

        using (new MeashureTime(MeashureTime, Logger, "Cancel UnmanagedHooks")) {
          // WorkbookClose is unsubscribed before the hook is disposed, so no close event reaches a
          // disposed hook. The field is then set to null so the block runs only once.
          this.UnmanagedHooks = false;
          if (messageHook != null) {
            messageHook.WorkbookClose -= onApplication_WorkbookClose;
            adxUtils.WriteLine("@@@Ixnenex: messageHook.Dispose");
            messageHook.Dispose();
            messageHook = null;
          }
        }

        // A failure in RemoveFunctions is logged and swallowed, so the remaining shutdown steps
        // still run.
        if (udfModule != null)
          using (new MeashureTime(MeashureTime, Logger, "udfModule.RemoveFunctions"))
            try {
              udfModule.RemoveFunctions();
            } catch (Exception x) {
              Logger.AddException("RemoveFunctions", x);
              adxUtils.WriteLine("@@@ RemoveFunctions Error: " + x.Message);
            }

        if (!FastShutdown) {
          using (new MeashureTime(MeashureTime, Logger, "CheckExplorerPreview")) {
            if (CheckExplorerPreview()) {
              adxUtils.WriteLine("@@@!!! _AddinBeginShutdown ExplorerPreview enabled");
            }
          }

          using (new MeashureTime(MeashureTime, Logger, "SetLoadBehavior")) {
            SetLoadBehavior();
          }
        }
      }
    }

    /// <summary>
    /// Gives other modules the shared Excel application events component.
    /// </summary>
    public ADXExcelAppEvents GetEvents() {
      return colExcelEvents;
    }

    public ADXAddinModule Instance {
      get {
        return this;
      }
    }

    /// <summary>
    /// WM_START_TOUR and WM_HIDEALLFORMS exclude each other. WM_CLICK_SPLIT_BUTTON is tested
    /// separately and uses the caption stored earlier by ClickSplitButton.
    /// </summary>
    private void AddinModule_OnSendMessage(object sender, ADXSendMessageEventArgs e) {
      if (e.Message == WM_START_TOUR) {
        ShowWelcomeTour();
      } else if (e.Message == WM_HIDEALLFORMS) {
        XlTaskPanesManager.HideAllPanes();
      }

      if (e.Message == WM_CLICK_SPLIT_BUTTON) {
        DoClickSplitButton(captionClickSplitButton);
      }
    }

    /// <summary>
    /// Opens the purchase URL that AdxThreadInfo builds for the "ribbon_buy_now" tag, using the
    /// shell's default handler.
    /// </summary>
    private void onButtonBuyNow_Click(object sender, IRibbonControl control, bool pressed) {
      using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null)) {
        System.Diagnostics.Process.Start(threadInfo.GetUrl2025("ribbon_buy_now"));
      }
    }

    private void onButtonSpecialOffer_Click(object sender, IRibbonControl control, bool pressed) {
      using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null)) {
        System.Diagnostics.Process.Start(threadInfo.GetUrl2025("ribbon_get_offer"));
      }
    }

    /// <summary>
    /// Does nothing when the launch check returns Cancel. A license that is already activated and
    /// registered only updates the ribbon. Otherwise the activation wizard opens, provided
    /// AdxThreadInfo.IsAppObject is true. In both cases the task panes are refreshed at the end.
    /// </summary>
    private void onButtonActivate_Click(object sender, IRibbonControl control, bool pressed) {
      if (ObroVik.AddIns.XL.LaunchConditions.Check(AddinImages.xl_suite, ProductNameShort, LaunchConditions.lcKind.EditMode) == LaunchConditions.CheckResult.Cancel)
        return;

      AdxThreadInfoProperties.IsRibbonWasClicked = true;
      using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null)) {
        if (threadInfo.ActivatedVersion && threadInfo.RegisteredVersion) {
          // Hides the buy-now menu and its separator once licensed. The reset-license button is
          // shown only for non-business versions.
          this.ribbonMenuBuyNow.Visible = false;
          this.ribbonSeparatorUltimateSuite.Visible = false;
          this.buttonResetLicenseKey.Visible = !IsBusinessVersion;
        } else if (AdxThreadInfo.IsAppObject) {
          ActivWizard dlg = new ActivWizard(threadInfo);
          if (dlg.ShowDialogEx(null, null) == DialogResult.OK) {
            this.ribbonMenuBuyNow.Visible = false;
            this.ribbonSeparatorUltimateSuite.Visible = false;
            this.buttonResetLicenseKey.Visible = !IsBusinessVersion;
          } else {
            // A cancelled or failed wizard hides the reset-license button and leaves the buy-now
            // menu as it was.
            this.buttonResetLicenseKey.Visible = false;
          }
        }
      }
      tryUpdateTaskPanes();
    }

    private void onButtonOnlineHelpClick(object sender, IRibbonControl control, bool pressed) {
      LaunchConditions.CheckExplorerPreview(AddinImages.xl_suite, ProductNameShort);
      adxHtmlHelp.ShowHelpWithHostVersion(_TalraRen.Localization.strings.ProductHelpLink, string.Empty);
    }

    private void onButtonForums_Click(object sender, IRibbonControl control, bool pressed) {
      LaunchConditions.CheckExplorerPreview(AddinImages.xl_suite, ProductNameShort);
      System.Diagnostics.Process.Start(_TalraRen.Localization.strings.ProductForumsLink);
    }

    /// <summary>
    /// Tries to open a support mail link built by AdxThreadInfo. If that throws, it opens the
    /// support page instead, and a failure there is ignored.
    /// </summary>
    private void onButtonHelpEMail_Click(object sender, IRibbonControl control, bool pressed) {
      LaunchConditions.CheckExplorerPreview(AddinImages.xl_suite, ProductNameShort);
      using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null)) {
        try {
          System.Diagnostics.Process.Start(threadInfo.GenerateSupportMail(null));
        } catch (Exception) {
          try {
            System.Diagnostics.Process.Start(ObroVik.AddIns.Templates.Localization.strings.SupportPageUrl);
          } catch (Exception) {}
        }
      }
    }

    /// <summary>
    /// The About form opens only if the launch check is not cancelled. The thread info is disposed
    /// once the call returns.
    /// </summary>
    private void onButtonAbout_Click(object sender, IRibbonControl control, bool pressed) {
      if (ObroVik.AddIns.XL.LaunchConditions.Check(AddinImages.xl_suite, ProductNameShort, LaunchConditions.lcKind.EditMode) == LaunchConditions.CheckResult.Cancel)
        return;

      // Show the About dialog
      using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null)) {
        threadInfo.ShowAboutForm(false, true, null);
      }
    }

    private void onButtonOptions_Click(object sender, IRibbonControl control, bool pressed) {
      optionsButtonClick();
    }

    /// <summary>
    /// Stores the check box's new pressed state directly as the startup update-check setting.
    /// </summary>
    private void onCheckBoxCheckForUpdates_Click(object sender, IRibbonControl control, bool pressed) {
      adxReg.checkForUpdatesAtStartup = pressed;
    }

    /// <summary>
    /// Opens the activation wizard in the mode chosen by the second argument true. The dialog
    /// result is ignored, and the ribbon is not changed here.
    /// </summary>
    private void onButtonResetLicenseKey_Click(object sender, IRibbonControl control, bool pressed) {
      if (ObroVik.AddIns.XL.LaunchConditions.Check(AddinImages.xl_suite, ProductNameShort, LaunchConditions.lcKind.EditMode) == LaunchConditions.CheckResult.Cancel)
        return;

      AdxThreadInfoProperties.IsRibbonWasClicked = true;
      using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null)) {
        if (AdxThreadInfo.IsAppObject) {
          ActivWizard dlg = new ActivWizard(threadInfo, true);
          dlg.ShowDialogEx(null, null);
        }
      }
    }

    /// <summary>
    /// Starts the tour through its async variant so the ribbon callback returns at once.
    /// </summary>
    private void onButtonShowTour_Click(object sender, IRibbonControl control, bool pressed) {
      if (ObroVik.AddIns.XL.LaunchConditions.Check(AddinImages.xl_suite, ProductNameShort, LaunchConditions.lcKind.EditMode) == LaunchConditions.CheckResult.Cancel)
        return;

      ShowWelcomeTourAsync();
    }

    private void AddinModule_OnUpdaterInstallationCancelled(object sender, ADXUpdateInstallationCancelledEventArgs e) {
      adxUtils.WriteLine("@@@ OnUpdaterInstallationCancelled " + e.Reason.ToString());

      // User cancellations are written only to the debug output; other reasons also go to the log.
      if (e.Reason != ADXClickTwiceUpdateCancelledReasons.UserClicked)
        Logger.AddMessage("OnUpdaterInstallationCancelled " + e.Reason.ToString());
    }

    private void onWorkbookActivate(object sender, object hostObj) {
      adxUtils.WriteLine("@@@ Ixnenex: onWorkbookActivate");
      if (adxExcelUtils.Application.excelApp.UserControl) // ако е режим на потребителя
      {
        // The buy-now prompt is shown at most once. If the welcome tour ran in this session, the
        // flag stays set and the prompt is tried again on a later activation.
        if (isBuyNowShouldBeShown && !isWelcomeTourShownInThisSession) {
          isBuyNowShouldBeShown = false;
          AdxThreadInfoCheck aic = new AdxThreadInfoCheck(true);
          aic.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.AutoMode, DisplayModeParameters.Instance, true);
        }

        if (adxReg.EnableXlamAddin) {
          adxUtils.WriteLine("@@@ Ixnenex: UseVBA");
          Logger.AddMessage("onWorkbookActivate try UseVBA");

          // When the add-in macro workbook is not available under the time-stamped ProgID, the old
          // registration is removed before reinstalling. UseVBA records whether the install
          // succeeded.
          if (!ObroVik.AddIns.XlamAddinUtils.IxneNexMacroAvailable(GetProgIDWithTimeStamp())) {
            adxUtils.WriteLine("@@@ Ixnenex: there is no Xlam");
            ObroVik.AddIns.XlamAddinUtils.UnregisterXlamAddin();
            UseVBA = ObroVik.AddIns.XlamAddinUtils.InstallXlamAddin(AddinImages.xl_suite, ProductNameShort, GetProgIDWithTimeStamp(), false);
            adxUtils.WriteLine("@@@ Ixnenex: Register UDF");
            Logger.AddMessage("onWorkbookActivate UseVBA=" + UseVBA.ToString());
          }
        } else {
          adxUtils.WriteLine("@@@ Ixnenex: NOT UseVBA");
        }

        // Trial info is read only on the first user-mode activation. updateTrialButtons returning
        // -1 means there is no trial count, and the tooltips are left as they are.
        if (!trialDaysUpdated) {
          trialDaysUpdated = true;
          int trialDays = -1;
          trialDays = updateTrialButtons(true);
          ribbonMenuBuyNow.Glyph = changeImageButtonBuyNow();

          if (trialDays != -1) {
            // Example: 0 shows the trial-over tip, 1 the one-day tip, 5 the formatted tip and the
            // special offer button, and 10 the formatted tip without the offer, because only
            // counts of 7 or less reveal it.
            if (trialDays == 0) {
              ribbonMenuBuyNow.ScreenTip = ObroVik.AddIns.Templates.Localization.ui.barBtnRegTitleTrialOver;
            } else if (trialDays == 1) {
              ribbonMenuBuyNow.ScreenTip = ObroVik.AddIns.Templates.Localization.ui.barBtnRegTitle1DayLeft;
            } else {
              ribbonMenuBuyNow.ScreenTip = String.Format(ObroVik.AddIns.Templates.Localization.ui.barBtnRegTitleFormat, trialDays);
            }
            ribbonMenuBuyNow.SuperTip = ObroVik.AddIns.Templates.Localization.ui.barBtnRegHint;
            if (trialDays <= 7) {
              buttonSpecialOffer.Visible = true;
            }
          }
        }

        // The Solver add-in is disabled once per module instance; the flag stops repeat calls on
        // later activations.
        if (!WasDisabledXlamAddin) {
          ObroVik.AddIns.UDFAddinUtils.DisableSolverAddin(ExcelApp);
          WasDisabledXlamAddin = true;
        }
      }
    }


    private void ribbonMenuBackupList_OnCreate(object sender, ADXRibbonCreateMenuEventArgs e) {
      // Built again at each opening from the active workbook's copies, after "Restore From Backup ...".
      while (ribbonMenuBackupList.Controls.Count > 1) {
        ribbonMenuBackupList.Controls[1].Dispose();
        ribbonMenuBackupList.Controls.RemoveAt(1);
      }
      // Offers restore and open-folder items only when the active workbook has backup copies;
      // otherwise it adds a single informational item.
      if (AutoBackup.ExistsBackupCopies(AutoBackup.GetBackupIdIfBookIsNotBackup())) {
        addBackupListButton(AutoBackup.RestoreLastBackupButtonID, "Restore last backup");
        addBackupListButton(AutoBackup.OpenBackupFolderButtonID, "Open backup folder");
      } else
        addBackupListButton(AutoBackup.ThereIsNoBackupsButtonID, "There are no backups");
    }

    /// <summary>
    /// Every dynamic item shares one click handler, which tells the items apart by the Id given
    /// here.
    /// </summary>
    private void addBackupListButton(string id, string caption) {
      var button = new ADXRibbonButton(components) { Id = id, Caption = caption, Ribbons = ADXRibbons.msrExcelWorkbook };
      button.OnClick += onButtonOpenBackupCopy_OnClick;
      ribbonMenuBackupList.Controls.Add(button);
    }

    private void onButtonOpenBackupCopy_OnClick(object sender, IRibbonControl control, bool pressed) {
      // The "no backups" item is informational, so clicking it does nothing.
      if (control.Id == AutoBackup.ThereIsNoBackupsButtonID) {
        return;
      }
      if (control.Id == AutoBackup.RestoreLastBackupButtonID) {
        AutoBackup.RestoreLastBackup();
        return;
      }
      if (control.Id == AutoBackup.OpenBackupFolderButtonID) {
        string path = AutoBackup.GetBackupFolder();
        // An empty backup folder path shows a message instead of starting a process with an empty
        // path.
        if (path.Length > 0)
          System.Diagnostics.Process.Start(path);
        else
          Messages.ShowInformation(AddinImages.xl_suite, ObroVik.AddIns.Templates.Localization.messages.AutoBackupThereIsNoBackupsForThisWorkbook, ProductNameShort, "");
        return;
      }
    }

    private void onButtonAutoBackupSettings_Click(object sender, IRibbonControl control, bool pressed) {
      AutoBackup.ShowSettings(AddinImages.xl_suite, ProductNameShort);
    }

    private void onCheckBoxAutoBackup_Click(object sender, IRibbonControl control, bool pressed) {
      // Turning backup on needs no confirmation. Turning it off shows a notice first: Yes keeps it
      // on, and any other answer turns it off.
      if (!AutoBackup.Settings.Enabled) {
        AutoBackup.Settings.Enabled = true;
      } else {
        DialogResult result = AutoBackup.ShowNotice(Consts.GetThreadInfoProperties());
        if (result == DialogResult.Yes) {
          AutoBackup.Settings.Enabled = true;
        } else {
          AutoBackup.Settings.Enabled = false;
        }
      }

      // The settings are saved before the ribbon is updated, so the check box's Pressed state
      // follows the setting as stored.
      AutoBackup.SaveSettings();

      if (AutoBackup.Settings.Enabled) {
        checkBoxAutoBackup.Caption = Localization.ui.buttonAutoBackupForEntireWorkbooks;
        checkBoxAutoBackup.ScreenTip = Localization.ui.buttonAutoBackupForEntireWorkbooks;
        checkBoxAutoBackup.Pressed = true;
      } else {
        checkBoxAutoBackup.Caption = Localization.ui.buttonAutoBackupForEntireWorkbooks;
        checkBoxAutoBackup.ScreenTip = Localization.ui.buttonAutoBackupForEntireWorkbooks;
        checkBoxAutoBackup.Pressed = false;
      }
    }

    private void onButtonDeleteBackupSheets_Click(object sender, IRibbonControl control, bool pressed) {
      adxExcelUtils.RemoveBackupWorksheets(AddinImages.xl_suite, ProductNameShort);
    }


    /// <summary>
    /// On each workbook open, checks the COM registration of the loader class. If the registration
    /// is missing or does not match, it disables the Excel events and hides both ribbon tabs.
    /// Exceptions are only logged.
    /// </summary>
    private void colExcelEvents_WorkbookOpen(object sender, object hostObj){
      try{
        Type type = typeof(AdxProColThread.ProColPersonalThread25);
        // The ProgID key has the thread interface's full type name. Its CLSID default value must
        // equal the class GUID in braces and uppercase; both sides are uppercased, so case does
        // not matter.
        RegistryKey progIDRoot = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(type.FullName);
        if (progIDRoot != null) {
          RegistryKey clsIDReg = progIDRoot.OpenSubKey("CLSID");
          if (clsIDReg != null) {
            string clsidValue = Convert.ToString(clsIDReg.GetValue(string.Empty));
            Type type1 = typeof(AdxProColThread.ProColPersonalThread25Class);
            // A mismatch here disables the add-in but does not return, so the load path check
            // below still runs.
            if (clsidValue.ToUpper() != string.Format("{{{0}}}", type1.GUID.ToString().ToUpper())) {
              Logger.AddMessage("IxnenexLoader.exe Error: Incorrect clsguid. " + clsidValue.ToUpper());
              colExcelEvents.Enabled = false;
              this.colRibbonTab1.Visible = false;
              this.colRibbonTab2.Visible = false;
            }
          }else{
            Logger.AddMessage("IxnenexLoader.exe Error: CLSID not found. ");
            colExcelEvents.Enabled = false;
            this.colRibbonTab1.Visible = false;
            this.colRibbonTab2.Visible = false;
          }
        }else{
          Logger.AddMessage("IxnenexLoader.exe Error: ProgId not found. ");
          colExcelEvents.Enabled = false;
          this.colRibbonTab1.Visible = false;
          this.colRibbonTab2.Visible = false;
        }

        // Check load path.
        Type classType = typeof(AdxProColThread.ProColPersonalThread25Class);
        // The second check reads HKCR\CLSID\{GUID}\LocalServer32. A matching path sets the events
        // enabled and the tabs visible again, so it takes effect over the outcome of the ProgID
        // check above.
        RegistryKey classRegKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID").OpenSubKey(string.Format("{{{0}}}", classType.GUID.ToString().ToUpper()));
        if (classRegKey != null) {
          RegistryKey localServer32RegKey = classRegKey.OpenSubKey("LocalServer32");
          if (localServer32RegKey != null) {
            string localServer32PathValue = Convert.ToString(localServer32RegKey.GetValue(string.Empty));
            if (localServer32PathValue != string.Empty) {
              string localServerPath = Path.Combine(AssemblyUtils.GetAddinDirectory(), @"IxnenexLoader.exe");
              // An exact, case-sensitive string comparison, so the registered path must match the
              // add-in directory joined with IxnenexLoader.exe character for character.
              if (localServer32PathValue != localServerPath) {
                Logger.AddMessage("IxnenexLoader.exe Error: Incorrect path (WorkbookOpen). " + localServer32PathValue);
                colExcelEvents.Enabled = false;
                this.colRibbonTab1.Visible = false;
                this.colRibbonTab2.Visible = false;

                Messages.ShowWarningHTML(AddinImages.xl_suite, ObroVik.AddIns.Templates.Localization.messages.ThreadErrorIxnenexloaderMovedHtml, ProductNameShort);
                // The help link opens only once, as long as the static flag on AdxThreadInfo stays
                // set, even if several workbooks open with a moved loader.
                if (!AdxThreadInfo.OpenedThreadErrorIxnenexloaderMovedHtmlLink) {
                  string url = Uri.EscapeUriString(ObroVik.AddIns.Templates.Localization.messages.ThreadErrorIxnenexloaderMovedHtmlLink);
                  AdxThreadInfo.OpenedThreadErrorIxnenexloaderMovedHtmlLink = true;
                  System.Diagnostics.Process.Start(url);
                }

                return;
              } else {
                colExcelEvents.Enabled = true;
                this.colRibbonTab1.Visible = true;
                this.colRibbonTab2.Visible = true;
              }
            } else {
              Logger.AddMessage("IxnenexLoader.exe Error: Path is empty (WorkbookOpen).");
              colExcelEvents.Enabled = false;
              this.colRibbonTab1.Visible = false;
              this.colRibbonTab2.Visible = false;
              return;
            }
          } else {
            Logger.AddMessage("IxnenexLoader.exe Error: RegistryKey not found (WorkbookOpen).");
            colExcelEvents.Enabled = false;
            this.colRibbonTab1.Visible = false;
            this.colRibbonTab2.Visible = false;
            return;
          }
        } else {
          Logger.AddMessage("IxnenexLoader.exe Error: CLSID not found (WorkbookOpen).");
          colExcelEvents.Enabled = false;
          this.colRibbonTab1.Visible = false;
          this.colRibbonTab2.Visible = false;
          return;
        }

        if (!colExcelEvents.Enabled) {
          Logger.AddMessage("IxnenexLoader.exe Error: The load path incorrect. (WorkbookOpen)");
          Messages.ShowWarning(AddinImages.xl_suite, ObroVik.AddIns.Templates.Localization.messages.ThreadError3, _TalraRen.Localization.strings.ProductNameShort);
        }
      }
      catch(Exception exc){
        Logger.AddMessage("colExcelEvents_WorkbookOpen Error: " + exc.Message);
      }
    }
    /// <summary>
    /// These IModule members have empty bodies, so calls to them have no effect in this module.
    /// </summary>
    public void GetRibbonTab(ADXRibbonTab tab) {}

    public void GetRibbonGroup(ADXRibbonGroup group) {}

    public void GetRibbonBox(ADXRibbonBox box) {}

    public void PopulateRibbonContextMenus(ADXAddinModule addinModule) {}

    public void Undo(string operationId) { }

    /// <summary>
    /// Stores the caption and then runs the click later through a message, so the caller's ribbon
    /// callback finishes first.
    /// </summary>
    public void ClickSplitButton(string caption) {
      captionClickSplitButton = caption;
      DoClickSplitButtonAsync();
    }
    void DoClickSplitButtonAsync() {
      // The worker thread waits 100 ms and then sends WM_CLICK_SPLIT_BUTTON.
      // AddinModule_OnSendMessage handles it and reads captionClickSplitButton, so a second call
      // within that window replaces the caption before the first click runs.
      Thread thread = new Thread(delegate() {
        Thread.Sleep(100);
        SendMessage(WM_CLICK_SPLIT_BUTTON);
      });
      thread.Start();
    }

    /// <summary>
    /// Searches both ribbon tabs. Every control found is handed to TryDoClick with the caption, and
    /// TryDoClick decides whether it matches.
    /// </summary>
    void DoClickSplitButton(string caption) {
      captionClickSplitButton = caption;
      ScanControls(colRibbonTab1.Controls, caption);
      ScanControls(colRibbonTab2.Controls, caption);
    }

    /// <summary>
    /// Walks the controls depth-first. Each control gets TryDoClick before its children are
    /// searched.
    /// </summary>
    void ScanControls(ADXRibbonControlCollection controls, string caption) {
      foreach (ADXRibbonCustomControl control in controls) {
        TryDoClick(control, caption);
        
        ADXRibbonControlCollection subcontrols = null;
        try {
          // Reads a public Controls property by reflection, so any control type that has one is
          // searched, such as groups, boxes or menus. Controls without it throw, and are treated
          // as having no children.
          subcontrols = (ADXRibbonControlCollection) control.GetType().InvokeMember("Controls", BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, null, control, null);
        }
        catch (Exception) {
          subcontrols = null;
        }
        if (subcontrols != null)
          ScanControls(subcontrols, caption);
      }
    }
  }
}
