/*
 * Wires a find-and-replace feature into Excel. It builds the ribbon controls and keyboard shortcut
 * that launch the feature, shows either a floating find form (Excel later than 2010) or a task
 * pane (Excel 2010 and earlier), and manages both across the add-in's startup and shutdown events.
 * Ribbon clicks and the shortcut store the chosen search scope in inRibbon and then go through
 * doClick, which runs launch checks before anything is shown. A native window-message hook,
 * created with the first find form, raises WorkbookClose and WorkbookRefresh when Excel windows
 * are destroyed. On newer Excel the same hook tracks in-cell editing to disable and re-enable the
 * form's controls.
 */
using System;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.XL;
using AddIns.Templates.Statistic;
using Microsoft.Win32;
using System.Drawing;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using _TalraRen;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.NativeMethods;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.FindAndReplace.Localization;

namespace ObroVik.AddIns.FindAndReplace {
  /// <summary>
  /// Implements IModule for the main add-in module; the constructor overwrites the static instance
  /// that Getinstance returns, so the last manager built is the one everyone reaches.
  /// </summary>
  internal class AddinManager: ObroVik.AddIns.Common.IModule {
    private ObroVik.MSO.ADXAddinModule module;
    internal ObroVik.MSO.ADXExcelAppEvents events;
    /// <summary>
    /// Created lazily by Reg; holds the stored settings, including the chUseShortCut state.
    /// </summary>
    private adxRegistry _reg;

    private static ObroVik.AddIns.Common.Logger logger;
    /// <summary>
    /// Set in the constructor and read by Getinstance, so it stays null until a manager has been
    /// constructed.
    /// </summary>
    private static AddinManager instance;
    private ObroVik.MSO.ADXRibbonButton ribbonButton1;
    private ObroVik.MSO.ADXRibbonButton ribbonButton2;
    private ObroVik.MSO.ADXRibbonButton ribbonButton3;
    private ObroVik.MSO.ADXRibbonGroup ribbonGroup;
    private ObroVik.MSO.ADXRibbonSplitButton ribbonButtonR2017;
    private ObroVik.MSO.ADXRibbonButton ribbonButtonFind1;
    private ObroVik.MSO.ADXRibbonButton ribbonButtonFind2;
    private ObroVik.MSO.ADXRibbonMenu ribbonMenu;
    internal ObroVik.MSO.ADXKeyboardShortcut adxKeyboardShortcut;
    /// <summary>
    /// Created together with the first find form and kept until shutdown; its OnMessage event feeds
    /// OnHookMessage.
    /// </summary>
    private ObroVik.NativeMethods.CallWndProcHook messageHook = null;
    /// <summary>
    /// The find form used on Excel later than 2010; when it exists but is hidden, a new instance
    /// replaces it.
    /// </summary>
    internal FindForm singleForm;
    /// <summary>
    /// Local address of the selection captured by ShowInputBox, used by SelectRange to restore the
    /// selection when a pick is cancelled.
    /// </summary>
    private string xlStartAddress = string.Empty;
    /// <summary>
    /// Set to true by doClick on Excel 2010 and earlier, just before the task pane is shown or
    /// hidden.
    /// </summary>
    internal bool enableTaskPane = false;
    /// <summary>
    /// Shared by GetRibbonGroup and GetRibbonBox, so only the first of the two ribbon layouts
    /// requested is built.
    /// </summary>
    private bool ribbonCreated;
    /// <summary>
    /// Search scope of the last launch: 1 for all sheets, 2 for the selection, 3 for the active
    /// sheet, 0 otherwise, and -1 until the first click or shortcut.
    /// </summary>
    internal int inRibbon = -1;
    /// <summary>
    /// True when Excel is later than 2010; only then does OnHookMessage track in-cell editing.
    /// </summary>
    private bool isOffice2013;
    /// <summary>
    /// True between the detected start and end of in-cell editing; it stops repeated focus messages
    /// from disabling the form again.
    /// </summary>
    private bool fEditMode;

    /// <summary>Gets an object containing all the application settings.</summary>
    public adxRegistry Reg {
      // Created on first access and reused afterwards, so every caller shares one settings object.
      get {
        if (this._reg == null)
          this._reg = new adxRegistry();
        return this._reg;
      }
    }

    /// <summary>
    /// Raised by OnHookMessage when a window of class "EXCEL=" is destroyed.
    /// </summary>
    internal event Action<object> WorkbookRefresh;

    /// <summary>
    /// Raised by OnHookMessage when a window of class EXCEL7 is destroyed; on Excel 2010 and
    /// earlier, onApplication_WorkbookClose subscribes to it.
    /// </summary>
    internal event Action<object> WorkbookClose;

    internal ObroVik.XL.ADXExcelTaskPanesCollectionItem TaskPaneItem {
      get {
        // The lambda configures the item for FindTaskPane: dragging and the hidden state are
        // turned off, and a close button and restore from minimized are turned on; the cast enum
        // values are passed through as given.
        return XlTaskPanesManager.GetItem(typeof(FindTaskPane), item => {
          item.AllowedDropPositions = (ObroVik.XL.ADXExcelAllowedDropPositions)12;
          item.IsDragDropAllowed = false;
          item.IsHiddenStateAllowed = false;
          item.Position = (ObroVik.XL.ADXExcelTaskPanePosition)6;
          item.RegionBorder = (ObroVik.XL.ADXRegionBorderStyle)0;
          item.RestoreFromMinimizedState = true;
          item.CloseButton = true;
          item.SplitterSize = 6;
        });
      }
    }

    /// <summary>
    /// Fixed at true, so the initialization branches guarded by !IsCollection do not run; the value
    /// is also passed to the Logger and to AdxThreadInfoCheck.
    /// </summary>
    internal static bool IsCollection {
      get {
        return true;
      }
    }

    internal static bool IsBusinessVersion {
      get {
        return false;
      }
    }

    internal static bool IsAutoBackupEnabled {
      get {
        return false;
      }
    }

    public static Logger Logger {
      get {
        // Built on first use with the product name and this assembly's version; later calls reuse
        // the same logger.
        return logger ?? (logger = new Logger(Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false));
      }
    }

    /// <summary>
    /// Registers with EnableButtonsManager so enable and disable requests reach EnableButtons,
    /// publishes this instance, and hooks the four add-in lifecycle events; the ribbon and the
    /// shortcut are created later, by the ribbon callbacks.
    /// </summary>
    internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule) {
      EnableButtonsManager.Add(this);
      AddinManager.instance = this;
      this.events = mainModule.GetEvents();
      this.module = mainModule.Instance;
      this.module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinInitialize);
      this.module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
      this.module.AddinBeginShutdown += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinBeginShutdown);
      this.module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinFinalize);
    }

    internal static AddinManager Getinstance() {
      return AddinManager.instance;
    }

    public static string OptionsKey {
      get {
        // Combines the product name with the shared user-settings name to form the options
        // registry key.
        return ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
      }
    }

    internal ObroVik.MSO.ADXAddinModule Module {
      get {
        return this.module;
      }
    }

    /// <summary>
    /// Explicit IModule entry point that forwards to enableButtons.
    /// </summary>
    void ObroVik.AddIns.Common.IModule.EnableButtons(bool enable) {
      this.enableButtons(enable);
    }

    /// <summary>
    /// Disabling hides the task pane on Excel 2010 and earlier and turns the shortcut off. Enabling
    /// does not force the shortcut on: it restores the stored chUseShortCut state, so a user who
    /// chose 0 keeps it off. In both cases every ribbon control that exists gets the same Enabled
    /// value.
    /// </summary>
    private void enableButtons(bool enabled) {
      if (!enabled) {
        if (adxExcelUtils.Application.appVersion <= ExcelVersion.Excel2010) {
          XlTaskPanesManager.ShowTaskPane(TaskPaneItem, false);
        }
        this.adxKeyboardShortcut.Enabled = enabled;
      }
      else {
        adxRegistry reg = AddinManager.Getinstance().Reg;
        if (reg != null) {
          short AState = 0;
          try {
            // A failing read or cast is ignored, and the shortcut keeps its current state.
            AState = (short)reg.chUseShortCut;
            ActivateShortCut(AState);
          }
          catch {
            //NOP
          }
        }
      }
      if (this.ribbonButton1 != null)
        this.ribbonButton1.Enabled = enabled;
      if (this.ribbonButton2 != null)
        this.ribbonButton2.Enabled = enabled;
      if (this.ribbonButton3 != null)
        this.ribbonButton3.Enabled = enabled;
      if (this.ribbonButtonR2017 != null)
        this.ribbonButtonR2017.Enabled = enabled;
      if (this.ribbonButtonFind1 != null)
        this.ribbonButtonFind1.Enabled = enabled;
      if (this.ribbonButtonFind2 != null)
        this.ribbonButtonFind2.Enabled = enabled;
      if (this.ribbonMenu != null)
        this.ribbonMenu.Enabled = enabled;
    }

    /// <summary>
    /// Shared launch path for ribbon buttons and the shortcut. It stops when Excel is not under
    /// user control, when the version is unknown, or when the workbook launch checks fail. On Excel
    /// later than 2010 it shows the find form if activateTaskPane allows it, and otherwise closes a
    /// visible one. On 2010 and earlier it shows or hides the task pane according to that same
    /// result.
    /// </summary>
    private void doClick() {
      if (!LaunchConditions.IsUserControlWhenRibbonClick(Localization.strings.ProductNameShort))
        return;

      if (adxExcelUtils.Application.appVersion == ExcelVersion.ExcelUnknown) {
        // Version text inserted into the unsupported-version warning.
        string version = "2021.2.0";
        Messages.ShowWarning(AddinImages.find_replace_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, AddinModule.ProductNameShort, version), AddinModule.ProductNameShort);
        return;
      }

      if (LaunchConditions.Check(AddinImages.find_replace_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.lcUserControl, LaunchConditions.lcKind.lcWorkbooks) == LaunchConditions.CheckResult.False)
        return;

      var showTaskPane = true;
      // True only when at least one workbook is open and the thread-info check passes; with no
      // workbooks open it is false, and the check does not run.
      bool activate = activateTaskPane(showTaskPane);

      if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel2010) {

        if (activate) {
          showFindForm();
          Statistic.Increase(Addin.FindReplace, IncreaseType.ByOne);
          return;
        }


        // When the launch is refused, a visible form is closed and dropped, so the next successful
        // click builds a fresh one.
        if (singleForm != null && singleForm.Visible) {
          singleForm.Close();
          singleForm.Dispose();
          singleForm = null;
        }
      }
      else {
        // On this path the use is counted even when activate is false and the pane ends up hidden.
        enableTaskPane = true;
        XlTaskPanesManager.ShowTaskPane(TaskPaneItem, activate);
        Statistic.Increase(Addin.FindReplace, IncreaseType.ByOne);
      }
    }

    /// <summary>
    /// Creates the message hook once, with the first form. A new FindForm is shown when none exists
    /// or the current one is hidden; a visible form is left as it is. Each new form's
    /// SelectionManager is wired to ShowInputBox and SelectRange.
    /// </summary>
    private void showFindForm() {
      if (singleForm == null) {
        if (messageHook == null) {
          messageHook = new NativeMethods.CallWndProcHook();
          messageHook.OnMessage += OnHookMessage;
        }

        singleForm = new FindForm();
        singleForm.SelectionManager.ShowRangeDialog += () => { ShowInputBox(); };
        singleForm.SelectionManager.ShowSelection += (address, cancel) => { SelectRange(address, cancel); };

        singleForm.Show();
      }
      else if (singleForm.Visible == false) {
        // A hidden form is replaced by a new one rather than shown again.
        singleForm = new FindForm();
        singleForm.SelectionManager.ShowRangeDialog += () => { ShowInputBox(); };
        singleForm.SelectionManager.ShowSelection += (address, cancel) => { SelectRange(address, cancel); };
        singleForm.Show();
      }
    }

    /// <summary>
    /// With cancel set, the address saved by ShowInputBox is used instead of the given one, which
    /// returns the selection to where it started. The sheet is activated before Select because
    /// Excel only selects ranges on the active sheet; focus then goes back to the find form. Any
    /// exception is logged and swallowed.
    /// </summary>
    internal void SelectRange(string address, bool cancel) {
      try {
        Microsoft.Office.Interop.Excel.Range range = null;
        if (cancel) {
          range = adxRangeUtils.GetRangeByAddressLocal(xlStartAddress);
        }
        else {
          range = adxRangeUtils.GetRangeByAddressLocal(address);
        }

        if (range != null) {
          // A range rejected by the sheet and range launch checks is not selected.
          if (RangeIsNotValid(range))
            return;

          Microsoft.Office.Interop.Excel._Worksheet sheet = range.Worksheet;

          if (sheet != null) {
            sheet.Activate();
            range.Select();
            Marshal.ReleaseComObject(sheet);
          }

          Marshal.ReleaseComObject(range);
          if (singleForm != null) {
            singleForm.Activate();
          }
        }
      }
      catch (Exception ex) {
        Logger.AddException("SelectRange()", ex);
      }
    }

    /// <summary>
    /// First saves the current selection's local address, so SelectRange can undo a cancelled pick,
    /// then opens Excel's InputBox with the prompt "Select range". Its returned value is not read
    /// here; it is only released when it is a COM object. Each step logs its own failure, so the
    /// InputBox still opens when saving the address fails.
    /// </summary>
    internal void ShowInputBox() {
      Microsoft.Office.Interop.Excel.Range xlStartRange = adxExcelUtils.Application.excelApp.Selection as Microsoft.Office.Interop.Excel.Range;

      try {
        if (xlStartRange != null) {
          xlStartAddress = adxRangeUtils.GetLocalAddress(xlStartRange);
        }
      }
      catch (Exception ex) {
        Logger.AddException("ShowInputBox() 1", ex);
      }
      finally {
        if (xlStartRange != null) {
          Marshal.ReleaseComObject(xlStartRange);
        }
      }

      try {
        object address = adxExcelUtils.Application.excelApp.InputBox("Select range", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        if ((address != null) && (address.GetType().IsCOMObject))
          Marshal.ReleaseComObject(address);
      }
      catch (Exception ex) {
        Logger.AddException("ShowInputBox() 2", ex);
      }
    }

    /// <summary>
    /// Returns true when the sheet-and-range launch check reports False for the given range.
    /// </summary>
    internal static bool RangeIsNotValid(Microsoft.Office.Interop.Excel.Range range) {
      return LaunchConditions.Check(AddinImages.find_replace_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.pSheet, LaunchConditions.lcKind.lcRange, range) == LaunchConditions.CheckResult.False;
    }

    /// <summary>
    /// Reads the workbook count and releases the Workbooks COM object in finally, whether Count
    /// succeeds or throws. The &amp;&amp; chain short-circuits, so the thread-info check runs only
    /// when activate is true and count is above zero.
    /// </summary>
    private bool activateTaskPane(bool activate) {
      int count = 0;
      Microsoft.Office.Interop.Excel.Workbooks workbooks = null;
      try {
        workbooks = adxExcelUtils.Application.excelApp.Workbooks;
        count = workbooks.Count;
      }
      finally {
        if (workbooks != null) {
          Marshal.ReleaseComObject(workbooks);
        }
        workbooks = null;
      }

      return activate && (count > 0) && new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance());
    }

    /// <summary>
    /// Applies a shortcut state: 0 disables the shortcut, 1 enables Ctrl+F and 2 enables
    /// Ctrl+Alt+F; any other value leaves the shortcut unchanged. The state is written back to Reg
    /// in every case, even when no shortcut has been created yet.
    /// </summary>
    internal void ActivateShortCut(short AState) {
      if (this.adxKeyboardShortcut != null) {
        switch (AState) {
          case 0:
            this.adxKeyboardShortcut.Enabled = false;
            break;
          case 1:
            this.adxKeyboardShortcut.Enabled = true;
            this.adxKeyboardShortcut.ShortcutText = "Ctrl+F";
            break;
          case 2:
            this.adxKeyboardShortcut.Enabled = true;
            this.adxKeyboardShortcut.ShortcutText = "Ctrl+Alt+F";
            break;
        }
      }

      Reg.chUseShortCut = AState;
    }

    /// <summary>
    /// Does nothing when the main module reports no user control; outside collection mode it sets
    /// up the Excel helpers and matches the thread culture to Excel's.
    /// </summary>
    private void onModule_AddinInitialize(object sender, EventArgs e) {
      if (!((module as IMainModule).GetUserControl())) {
        return;
      }

      if (!IsCollection) {
        adxExcelUtils.Initialize(module.HostApplication as Microsoft.Office.Interop.Excel._Application, module, null);

        ExcelHelper.SetCurrentCultureToExcelCulture();
      }
    }

    /// <summary>
    /// Outside collection mode it initializes task panes, and it stops with a warning on an unknown
    /// Excel version. It then picks the mode: later than 2010 turns on edit tracking in the hook,
    /// while 2010 and earlier subscribes to WorkbookClose so the task pane hides once the last
    /// workbook closes. Finally it applies the stored shortcut state and ignores failures.
    /// </summary>
    private void onModule_AddinStartupComplete(object sender, EventArgs e) {
      if (!((module as IMainModule).GetUserControl())) {
        return;
      }

      if (!IsCollection) {
        ObroVik.AddIns.Common.XlTaskPanesManager.Initialize();
      }

      Microsoft.Office.Interop.Excel._Application a = module.HostApplication as Microsoft.Office.Interop.Excel._Application;

      if (a != null && a.UserControl && !IsCollection) {
        if (adxExcelUtils.Application.appVersion == ExcelVersion.ExcelUnknown) {
          string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
          Messages.ShowWarning(AddinImages.find_replace_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, Localization.strings.ProductName, version), Localization.strings.ProductNameShort);
          return;
        }
      }

      if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel2010) {
        isOffice2013 = true;
      }
      else {
        connectExcelEvents();
      }

      try {
        ActivateShortCut((short)AddinManager.Getinstance().Reg.chUseShortCut);
      }
      catch {

      }
    }

    /// <summary>
    /// Counterpart of connectExcelEvents; called at shutdown on Excel 2010 and earlier.
    /// </summary>
    private void disconnectExcelEvents() {
      if (AddinManager.Getinstance().Module.HostApplication is Microsoft.Office.Interop.Excel._Application) {
        AddinManager.Getinstance().WorkbookClose -= onApplication_WorkbookClose;
      }
    }

    private void connectExcelEvents() {
      if (AddinManager.Getinstance().Module.HostApplication is Microsoft.Office.Interop.Excel._Application) {
        AddinManager.Getinstance().WorkbookClose += onApplication_WorkbookClose;
      }
    }

    /// <summary>
    /// Hides the task pane once no workbooks remain after a workbook window is destroyed; the
    /// Workbooks COM object is released, and every exception is ignored.
    /// </summary>
    private void onApplication_WorkbookClose(object sender) {
      try {
        Microsoft.Office.Interop.Excel._Application application = AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application;

        if (application != null) {
          Microsoft.Office.Interop.Excel.Workbooks wbs = application.Workbooks;
          if (wbs != null) {
            if (wbs.Count == 0 && TaskPaneItem?.TaskPaneInstance != null)
              TaskPaneItem?.TaskPaneInstance?.Hide();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(wbs);
          }
        }
      }
      catch {

      }
    }

    /// <summary>
    /// Skipped when adxExcelUtils has no application. The handler is removed from the hook before
    /// Dispose, so the hook no longer calls OnHookMessage during teardown. The form is then closed
    /// if visible and disposed, and errors are ignored.
    /// </summary>
    private void onModule_AddinBeginShutdown(object sender, EventArgs e) {
      if (adxExcelUtils.Application == null)
        return;

      if (adxExcelUtils.Application.appVersion <= ExcelVersion.Excel2010) {
        disconnectExcelEvents();
      }

      if (messageHook != null) {
        messageHook.OnMessage -= OnHookMessage;
        messageHook.Dispose();
        messageHook = null;
      }

      if (singleForm != null) {
        try {
          if (singleForm.Visible)
            singleForm.Close();
          singleForm.Dispose();
          singleForm = null;
        }
        catch (Exception) {
        }
      }
    }

    /// <summary>
    /// Disposes the shared forms manager only outside collection mode.
    /// </summary>
    private void onModule_AddinFinalize(object sender, EventArgs e) {
      if (adxExcelUtils.Application == null)
        return;
      if (!IsCollection) {
        AdxHelper.FormsManager.DisposeStatic();
      }
    }

    /// <summary>
    /// On Excel later than 2010 the shortcut launches with scope 3, the same value as the
    /// active-sheet button; on older versions it uses 0. Both then go through doClick.
    /// </summary>
    private void onKeyboardShortcut_Action(object sender) {
      if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel2010)
        inRibbon = 3;
      else
        inRibbon = 0;
      doClick();
    }

    /// <summary>
    /// Runs the start checks, then a thread-info check whose return value is discarded. The clicked
    /// control's Id selects the scope stored in inRibbon; the split button and the single large
    /// button fall to the default 0. The forms manager is initialized before doClick shows
    /// anything.
    /// </summary>
    private void onRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
      if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.find_replace_all_16_64, Localization.strings.ProductNameShort))
        return;

      AdxThreadInfoCheck check = new AdxThreadInfoCheck(AddinManager.IsCollection);
      check.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.UseTaskDialogMode0Only, ObroVik.AddIns.Common.DisplayModeParameters.Instance, true);

      switch (control.Id) {
        case "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindAllSheets":
          inRibbon = 1;
          break;
        case "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindSelection":
          inRibbon = 2;
          break;
        case "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindActiveSheet":
          inRibbon = 3;
          break;
        default:
          inRibbon = 0;
          break;
      }

      AdxHelper.FormsManager.Initialize(AdxHelper.OfficeHostVersion.Excel_2013, AdxHelper.OfficeTheme.ByOS);
      doClick();
    }
    /// <summary>
    /// Receives every message from the hook and always returns IntPtr.Zero. A destroyed window of
    /// class EXCEL7 raises WorkbookClose, and one of class "EXCEL=" raises WorkbookRefresh. Any
    /// exception is swallowed, so none leaves the hook callback.
    /// </summary>
    private IntPtr OnHookMessage(System.Windows.Forms.Message msg) {
      try {
        Microsoft.Office.Interop.Excel.Application app = this.module.HostApplication as Microsoft.Office.Interop.Excel.Application;
        if (app == null) {
          return IntPtr.Zero;
        }

        if (msg.Msg == WinAPI.WM_DESTROY) {
          if (NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL7") {
            if (WorkbookClose != null) {
              WorkbookClose(this);
            }
          }

          if (NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL=") {
            if (WorkbookRefresh != null) {
              WorkbookRefresh(this);
            }
          }
        }

        if (isOffice2013) {
          // Runs only for Excel later than 2010 (isOffice2013). A focus move from a workbook
          // window (class EXCEL7) to one of these edit-related windows marks the start of in-cell
          // editing. While editing, the find form's controls are disabled.
          if ((msg.Msg == WinAPI.WM_SETFOCUS) && !fEditMode && NativeMethods.WinAPI.GetWindowClassName(msg.WParam) == "EXCEL7") {
            if (NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL6" ||
                NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL<" ||
                NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL="
               ) {
              doBeforeCellEdit();
              fEditMode = true; // we'll handle WM_KILLFOCUS only when we're in fEditMode == true
            }
          }

          // WM_KILLFOCUS event
          if (msg.Msg == WinAPI.WM_KILLFOCUS && fEditMode) {
            // For WM_KILLFOCUS, WParam is the window that receives focus. This matches focus
            // moving from one of the edit windows or XLMAIN to a workbook window or XLDESK, which
            // ends edit mode and re-enables the form.
            if (NativeMethods.WinAPI.GetWindowClassName(msg.WParam) == "EXCEL7" ||
                NativeMethods.WinAPI.GetWindowClassName(msg.WParam) == "XLDESK") {
              if (NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL6" ||
                  NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL<" ||
                  NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL=" ||
                  NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "XLMAIN"
                 ) {
                doAfterCellEdit();
                fEditMode = false;
              }
            }
          }
        }
      }
      catch (Exception) {

      }

      return IntPtr.Zero;
    }

    /// <summary>
    /// Acts only when the form is visible and has a findAppForm; otherwise the caller still sets
    /// fEditMode, but nothing is disabled.
    /// </summary>
    private void doBeforeCellEdit() {
      if (singleForm != null && singleForm.Visible && singleForm.findAppForm != null) {
        singleForm.findAppForm.EnableControl(singleForm.findAppForm, false);
      }
    }

    /// <summary>
    /// Same guard as doBeforeCellEdit; re-enables the form's controls once editing ends.
    /// </summary>
    private void doAfterCellEdit() {
      if (singleForm != null && singleForm.Visible && singleForm.findAppForm != null) {
        singleForm.findAppForm.EnableControl(singleForm.findAppForm, true);
      }
    }

    /// <summary>
    /// Creates the search group on the given tab and passes it to GetRibbonGroup. The group Id set
    /// here is the one GetRibbonGroup matches, so this path builds the single large button. When
    /// DPIUtils.IsShortRibbonTabNames reports true for the host window, the shorter tab caption is
    /// used.
    /// </summary>
    public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab) {
      this.ribbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);
      tab.Controls.Add(this.ribbonGroup);
      this.ribbonGroup.Visible = true;
      this.ribbonGroup.Shared = false;
      this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.ribbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;

      this.ribbonGroup.Caption = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonGroup1Caption;
      this.ribbonGroup.ScreenTip = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonGroup1Caption;
      this.ribbonGroup.Id = "TabIxnenexToolbox_GroupSearch";

      if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
        tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;

      this.ribbonGroup.Glyph = AddinImages.search_group;

      GetRibbonGroup(ribbonGroup);
    }

    /// <summary>
    /// Builds one large find button plus the keyboard shortcut, but only for the group with Id
    /// TabIxnenexToolbox_GroupSearch and only if no layout exists yet. Setting ribbonCreated stops
    /// GetRibbonBox, or a repeated call, from adding a second set of controls.
    /// </summary>
    public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group) {
      if (!ribbonCreated && group != null && group.Id == "TabIxnenexToolbox_GroupSearch") {
        this.ribbonButton3 = new ObroVik.MSO.ADXRibbonButton(this.module.GetContainer());
        group.Controls.Add(this.ribbonButton3);
        this.ribbonButton3.Caption = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3Caption;
        this.ribbonButton3.Visible = true;
        this.ribbonButton3.Id = "TabIxnenexToolbox_GroupSearch_ButtonOnAllOpenWorkbooks";
        this.ribbonButton3.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        this.ribbonButton3.ScreenTip = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3ScreenTip;
        this.ribbonButton3.SuperTip = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3SuperTip;
        this.ribbonButton3.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.ribbonButton3.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
        this.ribbonButton3.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
        this.ribbonButton3.Glyph = AddinImages.find_replace_all_16_64;
        this.ribbonButton3.KeyTip = "FND";

        ribbonCreated = true;

        GetKeyboardShortcut();
      }
    }

    /// <summary>
    /// Alternative layout for the box with Id TabIxnenexTools_GroupSearch_Box1: a split button
    /// whose dropdown menu holds the all-sheets and selection buttons. All three share
    /// onRibbonButton_Click, which tells them apart by Id. It is skipped once either layout exists.
    /// </summary>
    public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box) {
      if (!ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupSearch_Box1") {
        this.ribbonButtonFind1 = new ObroVik.MSO.ADXRibbonButton(this.module.GetContainer());
        this.ribbonButtonFind1.Caption = ObroVik.AddIns.FindAndReplace.Localization.ui.ribbonButtonFind1Caption;
        this.ribbonButtonFind1.Id = "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindAllSheets";
        this.ribbonButtonFind1.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        this.ribbonButtonFind1.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.ribbonButtonFind1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
        this.ribbonButtonFind1.Glyph = AddinImages.search_within_all_sheets_all_16_64;
        this.ribbonButtonFind1.ScreenTip = ObroVik.AddIns.FindAndReplace.Localization.ui.ribbonButtonFind1ScreenTip;
        this.ribbonButtonFind1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);

        this.ribbonButtonFind2 = new ObroVik.MSO.ADXRibbonButton(this.module.GetContainer());
        this.ribbonButtonFind2.Caption = ObroVik.AddIns.FindAndReplace.Localization.ui.ribbonButtonFind2Caption;
        this.ribbonButtonFind2.Id = "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindSelection";
        this.ribbonButtonFind2.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        this.ribbonButtonFind2.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.ribbonButtonFind2.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
        this.ribbonButtonFind2.Glyph = AddinImages.search_within_selection_all_16_64;
        this.ribbonButtonFind2.ScreenTip = ObroVik.AddIns.FindAndReplace.Localization.ui.ribbonButtonFind2ScreenTip;
        this.ribbonButtonFind2.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);

        // The two find buttons go into the menu and the menu goes into the split button; only the
        // split button is added to the box itself.
        this.ribbonMenu = new ObroVik.MSO.ADXRibbonMenu(this.module.GetContainer());
        this.ribbonMenu.Controls.Add(this.ribbonButtonFind1);
        this.ribbonMenu.Controls.Add(this.ribbonButtonFind2);
        this.ribbonMenu.ItemSize = ObroVik.MSO.ADXRibbonXItemSize.Large;
        this.ribbonMenu.Id = "TabIxnenexTools_GroupSearch_MenuFind";
        this.ribbonMenu.Caption = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3ScreenTip;
        this.ribbonMenu.ScreenTip = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3ScreenTip;
        this.ribbonMenu.SuperTip = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3SuperTip;
        this.ribbonMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.ribbonMenu.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;

        this.ribbonButtonR2017 = new ObroVik.MSO.ADXRibbonSplitButton(this.module.GetContainer());
        box.Controls.Add(this.ribbonButtonR2017);
        this.ribbonButtonR2017.Caption = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3Caption;
        this.ribbonButtonR2017.Controls.Add(this.ribbonMenu);
        this.ribbonButtonR2017.Id = "TabIxnenexTools_GroupSearch_ButtonFindAndReplace";
        this.ribbonButtonR2017.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        this.ribbonButtonR2017.ScreenTip = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3ScreenTip;
        this.ribbonButtonR2017.SuperTip = ObroVik.AddIns.FindAndReplace.Localization.ui.adxRibbonButton3SuperTip;
        this.ribbonButtonR2017.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.ribbonButtonR2017.Glyph = AddinImages.find_replace_all_16_64;
        this.ribbonButtonR2017.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
        this.ribbonButtonR2017.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
        this.ribbonButtonR2017.KeyTip = "FND";

        GetKeyboardShortcut();

        ribbonCreated = true;
      }
    }

    /// <summary>
    /// No context menu entries are added for this module.
    /// </summary>
    public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule) {
    }

    /// <summary>
    /// This module keeps no undo action for the given operation.
    /// </summary>
    public void Undo(string operationId) {
    }

    /// <summary>
    /// Created disabled, with Ctrl+F as the default text; ActivateShortCut later enables it and may
    /// change the keys, based on the stored setting. Called once, by whichever ribbon layout is
    /// built.
    /// </summary>
    private void GetKeyboardShortcut() {
      // keyboard shortcut
      this.adxKeyboardShortcut = new ObroVik.MSO.ADXKeyboardShortcut(this.module.GetContainer());
      this.adxKeyboardShortcut.Enabled = false;
      this.adxKeyboardShortcut.ShortcutText = "Ctrl+F";
      this.adxKeyboardShortcut.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
      this.adxKeyboardShortcut.Action += new ObroVik.MSO.ADXAction_EventHandler(this.onKeyboardShortcut_Action);
    }
  }
}
