/*
 * Connects the compare-worksheets feature to the Excel add-in host. The constructor hooks the
 * module's initialize, startup-complete and finalize events, the ribbon callbacks build three
 * buttons, and each button click runs a chain of launch checks before showing a wizard dialog. A
 * wizard closed with OK hands its selection to one of three engines (two sheets, batch, same-name
 * workbooks), which is then run if it reports itself active. Options and engines are created
 * lazily on first property access, so finalize can save only the options that were created and
 * stop a running engine. A static instance lets other classes reach the current manager through
 * GetInstance.
 */
namespace CompareWorksheets {
  using _TalraRen;
  using AddIns.Templates;
  using AdxHelper;
  using ObroVik.AddIns.Common;
  using ObroVik.AddIns.XL;
  using ObroVik.MSO;
  using Excel = Microsoft.Office.Interop.Excel;
  using System;
  using System.Drawing;
  using System.Reflection;
  using System.Runtime.InteropServices;
  using System.Threading;
  using System.Windows.Forms;
  
  [ComVisible(false)]
  partial class AddinManager : IModule {
    /// <summary>
    /// Option and engine fields stay null until their lazy properties below first create them. Code
    /// that must not create them, such as finalize and the wizard resets, tests these fields
    /// directly instead of the properties.
    /// </summary>
    Options _options;
    OptionsBatch _optionsBatch;
    OptionsSameName _optionsSameName;
    Engine _engine;
    EngineBatch _engineBatch;
    EngineSameName _engineSameName;

    /// <summary>
    /// Set by the constructor, so GetInstance returns the most recently constructed manager.
    /// </summary>
    static AddinManager _instance;
    ObroVik.MSO.ADXAddinModule _module;
    ObroVik.MSO.ADXExcelAppEvents _events;
    /// <summary>
    /// Guards GetRibbonGroup so the group buttons are built at most once, even if the callback
    /// repeats.
    /// </summary>
    bool _ribbonCreated;
    ObroVik.MSO.ADXRibbonGroup _ribbonGroup;
    ObroVik.MSO.ADXRibbonButton _ribbonButton;
    ObroVik.MSO.ADXRibbonButton _ribbonButtonBatch;
    ObroVik.MSO.ADXRibbonButton _ribbonButtonWorkbooks;
	static ObroVik.AddIns.Common.Logger _logger;

    /// <summary>
    /// Forwards to the menu held on the host module, so the cast of _module to
    /// _TalraRen.AddinModule must succeed for both get and set.
    /// </summary>
    internal ObroVik.MSO.ADXRibbonMenu CompareRibbonMenu {
      get { return ((_TalraRen.AddinModule)_module).CompareRibbonMenu; }
      set { ((_TalraRen.AddinModule)_module).CompareRibbonMenu = value; }
    }
    /// <summary>
    /// Registers with EnableButtonsManager so the shared enable/disable pass reaches EnableButtons,
    /// then subscribes to the module lifecycle events whose handlers are further down.
    /// </summary>
    internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule) {
      ObroVik.AddIns.Common.EnableButtonsManager.Add(this);
      _instance = this;
      _module = mainModule.Instance;
      _events = mainModule.GetEvents();
      _module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinInitialize);
      _module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinStartupComplete);
      _module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinFinalize);
    }
    
    /// <summary>
    /// Fixed to true; branches marked !=CA run only when it is false, and statistics calls pass the
    /// default Addin value while it is true.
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
    internal static AddinManager GetInstance() {
      return _instance;
    }
    /// <summary>
    /// Created on first read; onModule_AddinFinalize saves it only if this getter has run.
    /// </summary>
    internal Options Options {
      get {
        if (_options == null)
          _options = new Options();
        return _options;
      }
    }
    internal OptionsBatch OptionsBatch {
      get {
        if (_optionsBatch == null)
          _optionsBatch = new OptionsBatch();
        return _optionsBatch;
      }
    }
    internal OptionsSameName OptionsSameName {
      get {
        if (_optionsSameName == null)
          _optionsSameName = new OptionsSameName();
        return _optionsSameName;
      }
    }
    /// <summary>
    /// Each engine receives this manager at construction. The getter creates one on demand, so even
    /// reading Engine.IsActive can create an engine.
    /// </summary>
    internal Engine Engine {
        get {
        if (_engine == null)
          _engine = new Engine(this);
        return _engine;
      }
    }
    internal EngineBatch EngineBatch {
      get {
        if (_engineBatch == null)
          _engineBatch = new EngineBatch(this);
        return _engineBatch;
      }
    }
    internal EngineSameName EngineSameName {
      get {
        if (_engineSameName == null)
          _engineSameName = new EngineSameName(this);
        return _engineSameName;
      }
    }
    internal Excel._Application ExcelApp {
      get { return _module.HostApplication as Excel._Application; }
    }
    internal int ExcelMajorVersion {
      get {
        return _module.HostMajorVersion;
      }
    }
    internal ObroVik.MSO.ADXExcelAppEvents ExcelEvents {
      get { return _events; }
    }
    /// <summary>
    /// Computed on every read from the product name and the user settings name; nothing is cached.
    /// </summary>
    internal static string OptionsKey { get { return ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); } }
    /// <summary>
    /// Static and created on first use, with the executing assembly's version and IsCollection
    /// passed to the logger.
    /// </summary>
    internal static ObroVik.AddIns.Common.Logger Logger {
      get {
        if (_logger == null) {
          _logger = new ObroVik.AddIns.Common.Logger(Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), AddinManager.IsCollection, true, false);
          }
        return _logger;
      }
    }
    
    #region Ribbon specific
    /// <summary>
    /// Builds the shared group only for Excel major version 15 and above and gives it the Id that
    /// GetRibbonGroup checks. It then calls GetRibbonGroup directly to fill the group.
    /// </summary>
    public void GetRibbonTab(ADXRibbonTab tab) {
      if (this.ExcelMajorVersion < 15)
        return;
      _ribbonGroup = new ADXRibbonGroup(tab.Container);
      tab.Controls.Add(_ribbonGroup);
      _ribbonGroup.Shared = true;
      _ribbonGroup.ImageTransparentColor = Color.Transparent;
      _ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
      _ribbonGroup.Caption = CompareWorksheets.Localization.ui.excelRibbonGroupCaption;
      _ribbonGroup.ScreenTip = CompareWorksheets.Localization.ui.excelRibbonGroupCaption;
      _ribbonGroup.Id = "TabIxnenex.GroupMerge";
      // short ribbon tab names:
      if (ObroVik.AddIns.Common.DPIUtils.IsShortRibbonTabNames(_module.NativeWindowHandle))
        tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
      _ribbonGroup.Glyph = AddinImages.compare_group;
      GetRibbonGroup(_ribbonGroup);
    }
    /// <summary>
    /// Fills only the group whose Id matches the one set in GetRibbonTab. A null group, any other
    /// group, or a second call after _ribbonCreated is set leaves the ribbon unchanged.
    /// </summary>
    public void GetRibbonGroup(ADXRibbonGroup group) {
      if (this.ExcelMajorVersion < 15)
        return;
      if ((!_ribbonCreated) && (group != null) && (group.Id == "TabIxnenex.GroupMerge")) {
        // Compare worksheets
        _ribbonButton = new ADXRibbonButton(group.Container);
        group.Controls.Add(_ribbonButton);
        _ribbonButton.Caption = CompareWorksheets.Localization.ui.excelRibbonButtonCaption;
        _ribbonButton.Id = "TabIxnenex.GroupMerge.CompareWorksheets";
        _ribbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        _ribbonButton.ScreenTip = CompareWorksheets.Localization.ui.excelRibbonButtonScreenTip;
        _ribbonButton.SuperTip = CompareWorksheets.Localization.ui.excelRibbonButtonSuperTip;
        _ribbonButton.ImageTransparentColor = Color.Transparent;
        _ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
        // The handlers are the same ones GetRibbonBox attaches, so a click behaves the same
        // whichever placement built the button.
        _ribbonButton.OnClick += onRibbonButton_Click;
        _ribbonButton.Glyph = AddinImages.compare_worksheets_all_16_64;
        _ribbonButton.KeyTip = "KMT";

        // Compare Worksheets batch
        _ribbonButtonBatch = new ADXRibbonButton(group.Container);
        group.Controls.Add(_ribbonButtonBatch);
        _ribbonButtonBatch.Caption = CompareWorksheets.Localization.ui.excelRibbonButtonBatchCaption;
        _ribbonButtonBatch.Id = "TabIxnenex.GroupMerge.CompareWorksheets.Batch";
        _ribbonButtonBatch.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        _ribbonButtonBatch.ScreenTip = CompareWorksheets.Localization.ui.excelRibbonButtonBatchScreenTip;
        _ribbonButtonBatch.SuperTip = CompareWorksheets.Localization.ui.excelRibbonButtonBatchSuperTip;
        _ribbonButtonBatch.ImageTransparentColor = Color.Transparent;
        _ribbonButtonBatch.Ribbons = ADXRibbons.msrExcelWorkbook;
        _ribbonButtonBatch.OnClick += onRibbonButtonBatch_Click;
        _ribbonButtonBatch.Glyph = AddinImages.compare_worksheets_batch_all_16_64;
        _ribbonButtonBatch.KeyTip = "VMG";

        // Compare Worksheets workbooks
        _ribbonButtonWorkbooks = new ADXRibbonButton(group.Container);
        group.Controls.Add(_ribbonButtonWorkbooks);
        _ribbonButtonWorkbooks.Caption = CompareWorksheets.Localization.ui.excelRibbonButtonWorkbooksCaption;
        _ribbonButtonWorkbooks.Id = "TabIxnenexData_GroupMerge_CompareWorksheetsBatchSAMENAME";
        _ribbonButtonWorkbooks.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        _ribbonButtonWorkbooks.ScreenTip = CompareWorksheets.Localization.ui.excelRibbonButtonWorkbooksScreenTip;
        _ribbonButtonWorkbooks.SuperTip = CompareWorksheets.Localization.ui.excelRibbonButtonWorkbooksSuperTip;
        _ribbonButtonWorkbooks.ImageTransparentColor = Color.Transparent;
        _ribbonButtonWorkbooks.Ribbons = ADXRibbons.msrExcelWorkbook;
        _ribbonButtonWorkbooks.OnClick += onRibbonButtonWorkbooks_Click;
        _ribbonButtonWorkbooks.Glyph = AddinImages.compare_workbooks_all_16_64;
        _ribbonButtonWorkbooks.KeyTip = "CBW";
        // Set last, after all three buttons exist.
        _ribbonCreated = true;
      }
    }
    /// <summary>
    /// Alternative placement inside two boxes: Box1 receives the compare and batch buttons, and
    /// Box2 the workbooks button. Each block runs only while its button field is still null, so
    /// buttons already built by GetRibbonGroup are not built again. Unlike GetRibbonGroup, this
    /// method does not check the Excel version.
    /// </summary>
    public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box) {
      if ((_ribbonButton == null) && (box != null) && (box.Id == "TabIxnenexData_GroupCompare_Box1")) {
        // Compare worksheets
        _ribbonButton = new ADXRibbonButton(box.Container);
        box.Controls.Add(_ribbonButton);
        _ribbonButton.Caption = CompareWorksheets.Localization.ui.excelRibbonButtonCaption;
        _ribbonButton.Id = "TabIxnenexData_GroupMerge_CompareWorksheets";
        _ribbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        _ribbonButton.ScreenTip = CompareWorksheets.Localization.ui.excelRibbonButtonScreenTip;
        _ribbonButton.SuperTip = CompareWorksheets.Localization.ui.excelRibbonButtonSuperTip;
        _ribbonButton.ImageTransparentColor = Color.Transparent;
        _ribbonButton.Glyph = AddinImages.compare_worksheets_all_16_64;
        _ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
        _ribbonButton.OnClick += onRibbonButton_Click;
        _ribbonButton.KeyTip = "KMT";

        // Compare Worksheets batch
        _ribbonButtonBatch = new ADXRibbonButton(box.Container);
        box.Controls.Add(_ribbonButtonBatch);
        _ribbonButtonBatch.Caption = CompareWorksheets.Localization.ui.excelRibbonButtonBatchCaption;
        _ribbonButtonBatch.Id = "TabIxnenexData_GroupMerge_CompareWorksheetsBatch";
        _ribbonButtonBatch.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        _ribbonButtonBatch.ScreenTip = CompareWorksheets.Localization.ui.excelRibbonButtonBatchScreenTip;
        _ribbonButtonBatch.SuperTip = CompareWorksheets.Localization.ui.excelRibbonButtonBatchSuperTip;
        _ribbonButtonBatch.ImageTransparentColor = Color.Transparent;
        _ribbonButtonBatch.Ribbons = ADXRibbons.msrExcelWorkbook;
        _ribbonButtonBatch.OnClick += onRibbonButtonBatch_Click;
        _ribbonButtonBatch.Glyph = AddinImages.compare_worksheets_batch_all_16_64;
        _ribbonButtonBatch.KeyTip = "VMG";
      }
      if ((_ribbonButtonWorkbooks == null) && (box != null) && (box.Id == "TabIxnenexData_GroupCompare_Box2")) {
        // Compare Worksheets workbooks
        _ribbonButtonWorkbooks = new ADXRibbonButton(box.Container);
        box.Controls.Add(_ribbonButtonWorkbooks);
        _ribbonButtonWorkbooks.Caption = CompareWorksheets.Localization.ui.excelRibbonButtonWorkbooksCaption;
        _ribbonButtonWorkbooks.Id = "TabIxnenexData_GroupMerge_CompareWorksheetsBatchSAMENAME";
        _ribbonButtonWorkbooks.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        _ribbonButtonWorkbooks.ScreenTip = CompareWorksheets.Localization.ui.excelRibbonButtonWorkbooksScreenTip;
        _ribbonButtonWorkbooks.SuperTip = CompareWorksheets.Localization.ui.excelRibbonButtonWorkbooksSuperTip;
        _ribbonButtonWorkbooks.ImageTransparentColor = Color.Transparent;
        _ribbonButtonWorkbooks.Ribbons = ADXRibbons.msrExcelWorkbook;
        _ribbonButtonWorkbooks.OnClick += onRibbonButtonWorkbooks_Click;
        _ribbonButtonWorkbooks.Glyph = AddinImages.compare_workbooks_all_16_64;
        _ribbonButtonWorkbooks.KeyTip = "CBW";
      }
    }
    public void PopulateRibbonContextMenus(ADXAddinModule addinModule) {
    }
    public void Undo(string operationId) {
    }
    /// <summary>
    /// Does nothing until both main buttons exist. A request to enable becomes a disable while the
    /// two-sheet engine is active: enable=true with _engine.IsActive true sets every built button
    /// to Enabled=false. The workbooks button is updated only if it was built.
    /// </summary>
    public void EnableButtons(bool enable) {
      if ((_ribbonButton != null) && (_ribbonButtonBatch != null)) {
        if (enable && (_engine != null) && (_engine.IsActive))
          enable = false;
        _ribbonButton.Enabled = enable;
        _ribbonButtonBatch.Enabled = enable;
        if (_ribbonButtonWorkbooks != null)
          _ribbonButtonWorkbooks.Enabled = enable;
      }
    }
    #endregion
    
    #region Private methods
    const int MESSAGE_CLOSE_WB = 1351;
    /// <summary>
    /// Sends two host-module messages in a fixed order before each wizard opens; the values are
    /// passed as they stand.
    /// </summary>
    private void closeWorkbookManager() {
      _module.SendMessage(MESSAGE_CLOSE_WB, new IntPtr(122), IntPtr.Zero);
      _module.SendMessage(1597, IntPtr.Zero, IntPtr.Zero);
    }
    #endregion
    
    #region Private events
    /// <summary>
    /// Stops at once when the main module reports GetUserControl false.
    /// </summary>
    private void onModule_AddinInitialize(object sender, EventArgs e) {
      if (!((_module as ObroVik.AddIns.Common.IMainModule).GetUserControl()))
        return;

      if (!AddinManager.IsCollection) { // !=CA
        // Sets the property through reflection only if this type has a non-public instance
        // property of that name; a missing property is ignored.
        PropertyInfo propDomainUnloading = this.GetType().GetProperty("AllowDomainUnloading", BindingFlags.NonPublic | BindingFlags.Instance);
        if (propDomainUnloading != null)
          propDomainUnloading.SetValue(this, true, null);

        adxExcelUtils.Initialize(_module.HostApplication as Excel._Application, _module, null);
        ExcelHelper.SetCurrentCultureToExcelCulture();
      }

      // Buttons can exist on older versions because GetRibbonBox does not check the version. Each
      // button that was built is hidden here, along with the compare menu.
      if (this.ExcelMajorVersion < 15) {
        if (_ribbonButton != null)
          _ribbonButton.Visible = false;
        if (_ribbonButtonBatch != null)
          _ribbonButtonBatch.Visible = false;
        if (_ribbonButtonWorkbooks != null)
          _ribbonButtonWorkbooks.Visible = false;
        if (CompareRibbonMenu != null)
          CompareRibbonMenu.Visible = false;
      }
    }
    private void onModule_AddinStartupComplete(object sender, EventArgs e) {
      if (!((_module as ObroVik.AddIns.Common.IMainModule).GetUserControl()))
        return;
	  // Runs only when IsCollection is false. The unsupported-version warning appears only when
	  // Excel is under user control and its version is not recognised.
	  if (!AddinManager.IsCollection) { // !=CA
        AutoBackup.Init(ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, string.Empty));
        if (((_module.HostApplication as Excel._Application)?.UserControl ?? false) && (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown))
          Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, CompareWorksheets.Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString()), CompareWorksheets.Localization.strings.ProductNameShort);
      }
    }
    /// <summary>
    /// Returns without stopping anything or saving options when adxExcelUtils has no Application.
    /// </summary>
    private void onModule_AddinFinalize(object sender, EventArgs e) {
      if (adxExcelUtils.Application == null)
        return;
      if ((_engine != null) && (_engine.IsActive))
        try {
          // With a progress window open, the engine is flagged as closing, a command is posted to
          // the window and this thread waits for the progress thread to end. If a handle is still
          // set afterwards, a second command is posted. Any exception is swallowed so finalize
          // continues.
          if (FormProgress.CurrentHandle != IntPtr.Zero) {
            _engine._isExcelClosed = true;
            FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(3), IntPtr.Zero);
            FormProgress.CurrentThread.Join();
            if (FormProgress.CurrentHandle != IntPtr.Zero)
              FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(2), IntPtr.Zero);
          }
        } catch {
        }
      // Checked again because the engine can still be active after the progress window has closed.
      if ((_engine != null) && (_engine.IsActive))
        _engine.Reset();
      if (!AddinManager.IsCollection) { // !=CA
        FormsManager.DisposeStatic();
        XlTaskPanesManager.Dispose();
      }
      // Saves only the option sets that were created during this session.
      if (_options != null)
        _options.Save();
      if (_optionsBatch != null)
        _optionsBatch.Save();
      if (_optionsSameName != null)
        _optionsSameName.Save();
    }
    /// <summary>
    /// When two or more workbooks are open, FormsManager is notified before the wizard starts. The
    /// Workbooks COM object is released either way, since it is fetched only to count.
    /// </summary>
    private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed) {
      // free workbooks being compared:
      Excel.Workbooks wbs = adxExcelUtils.Application.Workbooks;
      if (wbs != null) {
        if (wbs.Count >= 2)
          FormsManager.Notify(new IntPtr(3), IntPtr.Zero);
        Marshal.ReleaseComObject(wbs);
      }
      // the child-process can take some time while loading the workbook:
      IntPtr activeWindow = ObroVik.NativeMethods.WinAPI.GetActiveWindow();
      // The active window is taken before the checks and passed to the wizard as its owner.
      // DoCommonCheck runs only if the thread-info check passes. If the companion app cannot be
      // launched, a warning is shown and the escaped link is started with Process.Start.
      if (new AdxThreadInfoCheck(AddinManager.IsCollection).Execute(Consts.GetThreadInfoProperties(), AddIns.Templates.Statistic.Statistic.GetInstance(AddinManager.IsCollection ? default(AddIns.Templates.Statistic.Addin) : AddIns.Templates.Statistic.Addin.CompareWorksheets, string.Empty, string.Empty, string.Empty))
         && DoCommonCheck(AddinImages.compare_worksheets_all_16_64, Localization.strings.ProductNameShort)) {
        Logger.AddMessage(Localization.strings.ProductNameShort);
        closeWorkbookManager();
        if (MakeDiffsApp.CheckLaunch()) {
          showWizardCompare(activeWindow);
        } else {
          Logger.AddMessage(Localization.messages.msgCannotStartIxnenexMakediffs);
          Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64, Localization.messages.msgCannotStartIxnenexMakediffs, Localization.strings.ProductNameShort);
          System.Diagnostics.Process.Start(System.Uri.EscapeUriString(Localization.ui.linkUnableStartIxnenexMakediffs));
          }
        }
    }
    /// <summary>
    /// Same chain as the two-sheet button, using the batch thread-info properties. A failed launch
    /// only shows the warning and does not start the link.
    /// </summary>
    private void onRibbonButtonBatch_Click(object sender, IRibbonControl control, bool pressed) {
      if (new AdxThreadInfoCheck(AddinManager.IsCollection).Execute(Consts.GetThreadInfoPropertiesBatch(), AddIns.Templates.Statistic.Statistic.GetInstance(AddinManager.IsCollection ? default(AddIns.Templates.Statistic.Addin) : AddIns.Templates.Statistic.Addin.CompareWorksheets, string.Empty, string.Empty, string.Empty))
         && DoCommonCheck(AddinImages.compare_worksheets_batch_all_16_64, Localization.strings.ProductNameShortBatch)) {
        Logger.AddMessage(Localization.strings.ProductNameShortBatch);
        closeWorkbookManager();
        if (MakeDiffsApp.CheckLaunch())
          showWizardBatch();
        else {
          Logger.AddMessage(Localization.messages.msgCannotStartIxnenexMakediffs);
          Messages.ShowWarning(AddinImages.compare_worksheets_batch_all_16_64, Localization.messages.msgCannotStartIxnenexMakediffs, Localization.strings.ProductNameShortBatch);
          }
        }
    }
    /// <summary>
    /// Same chain for two workbooks; a failed launch shows the warning and also starts the link.
    /// </summary>
    private void onRibbonButtonWorkbooks_Click(object sender, IRibbonControl control, bool pressed) {
      // the child-process can take some time while loading the workbook:
      if (new AdxThreadInfoCheck(AddinManager.IsCollection).Execute(Consts.GetThreadInfoPropertiesTwoWorkbooks(), AddIns.Templates.Statistic.Statistic.GetInstance(AddinManager.IsCollection ? default(AddIns.Templates.Statistic.Addin) : AddIns.Templates.Statistic.Addin.CompareWorksheets, string.Empty, string.Empty, string.Empty))
         && DoCommonCheck(AddinImages.compare_workbooks_all_16_64, Localization.strings.ProductNameShortWorkbooks)) {
        Logger.AddMessage(Localization.strings.ProductNameShortWorkbooks);
        closeWorkbookManager();
        if (MakeDiffsApp.CheckLaunch())
          showWizardWorkbooks();
        else {
          Logger.AddMessage(Localization.messages.msgCannotStartIxnenexMakediffs);
          Messages.ShowWarning(AddinImages.compare_workbooks_all_16_64, Localization.messages.msgCannotStartIxnenexMakediffs, Localization.strings.ProductNameShortWorkbooks);
          System.Diagnostics.Process.Start(System.Uri.EscapeUriString(Localization.ui.linkUnableStartIxnenexMakediffs));
          }
        }
    }
    /// <summary>
    /// Resets an existing engine through the field, so no engine is created just to be reset. The
    /// engine is initialized only on OK. Statistics count every opening as a Start and only OK as a
    /// Finish, and a failure while saving them is logged without stopping the comparison.
    /// </summary>
    private void showWizardCompare(IntPtr activeWindow) {
      if (_engine != null)
        _engine.Reset();
	  using (var cwiz = new CompareTwoSheets()) {
        Logger.AddMessage("showWizardCompare");
        DialogResult r = cwiz.ShowDialogEx(activeWindow, true);
        if (r == DialogResult.OK)
          Engine.Initialize(cwiz.Workbook1Info, cwiz.Workbook2Info);

        try { // Statistic
          AddIns.Templates.Statistic.Addin addin = AddIns.Templates.Statistic.Addin.CompareWorksheets;
          AddIns.Templates.Statistic.Statistic s = AddIns.Templates.Statistic.Statistic.GetInstance();
          if (s != null) {
            s[addin].Start++;
            if (r == DialogResult.OK)
              s[addin].Finish++;
            s.Save();
            }
        } catch (Exception ex) {
          Logger.AddException("Statistic", ex);
        }
      } // compareWss
      // Runs after the dialog is disposed, and task panes are initialized before Run. Reading
      // Engine here creates an engine if none existed, for example after a first Cancel.
      if (Engine.IsActive) {
        XlTaskPanesManager.Initialize();
        Engine.Run();
        }
    }
    /// <summary>
    /// Same flow as showWizardCompare. The crash marker is cleared as soon as the dialog closes,
    /// whatever its result, and no task panes are initialized before Run.
    /// </summary>
    private void showWizardBatch() {
      if (_engineBatch != null)
        _engineBatch.Reset();
	  using (var cwiz = new CompareMultipleSheets()) {
        Logger.AddMessage("showWizardBatch");
        DialogResult r = cwiz.ShowDialogEx(ObroVik.NativeMethods.WinAPI.GetActiveWindow(), true);
        CrashControl.ClearAddinMarker(AddIns.Templates.Statistic.Addin.CompareWorksheets);
        if (r == DialogResult.OK)
          EngineBatch.Initialize(cwiz.WorkbookInfoMaster, cwiz.WorkbookInfos);

        try { // Statistic
          AddIns.Templates.Statistic.Addin addin = AddIns.Templates.Statistic.Addin.CompareWorksheets;
          AddIns.Templates.Statistic.Statistic s = AddIns.Templates.Statistic.Statistic.GetInstance();
          if (s != null) {
            s[addin].Start++;
            if (r == DialogResult.OK)
              s[addin].Finish++;
            s.Save();
            }
        } catch (Exception ex) {
          Logger.AddException("Statistic", ex);
        }
      } // compareWss
      if (EngineBatch.IsActive)
        EngineBatch.Run();
    }
    /// <summary>
    /// Same flow for two workbooks. On OK, the engine receives the prepared sheet lists of both
    /// workbooks and the chosen range options.
    /// </summary>
    private void showWizardWorkbooks() {
      if (_engineSameName != null)
        _engineSameName.Reset();
	  using (var cwsnwiz = new CompareTwoWorkbooks()) {
        Logger.AddMessage("showWizardWorkbooks");
        DialogResult r = cwsnwiz.ShowDialogEx(ObroVik.NativeMethods.WinAPI.GetActiveWindow(), true);
        CrashControl.ClearAddinMarker(AddIns.Templates.Statistic.Addin.CompareWorksheets);
        if (r == DialogResult.OK)
          EngineSameName.Initialize(cwsnwiz.EnumWorkbookInfoMain.SheetsInfoPrepared, cwsnwiz.EnumWorkbookInfoLookup.SheetsInfoPrepared, cwsnwiz.SelectRangeOptions);

        try { // Statistic
          AddIns.Templates.Statistic.Addin addin = AddIns.Templates.Statistic.Addin.CompareWorksheets;
          AddIns.Templates.Statistic.Statistic s = AddIns.Templates.Statistic.Statistic.GetInstance();
          if (s != null) {
            s[addin].Start++;
            if (r == DialogResult.OK)
              s[addin].Finish++;
            s.Save();
            }
        } catch (Exception ex) {
          Logger.AddException("Statistic", ex);
        }
      } // compareWss
      if (EngineSameName.IsActive)
        EngineSameName.Run();
    }
    /// <summary>
    /// Returns true only when every check passes, tried in this order: general start conditions,
    /// user control at the ribbon click, a recognised Excel version, then release and version
    /// conditions. The first failing check ends the call. An unrecognised Excel version shows a
    /// warning that names a fixed supported version.
    /// </summary>
    private bool DoCommonCheck(Icon icon, string productNameShort) {
      new System.Threading.Thread(delegate() {
        ObroVik.AddIns.AdxControls.Panel p = new ObroVik.AddIns.AdxControls.Panel();
      }).Start();
      if (!LaunchConditions.CheckBeforeStartAnyAddin(icon, productNameShort))
        return false;
      if (!LaunchConditions.IsUserControlWhenRibbonClick(productNameShort))
        return false;
      if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown) {
        string addinSupportVersion = "2021.2.0";
        Messages.ShowWarning(icon, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, addinSupportVersion), _TalraRen.AddinModule.ProductNameShort);
        return false;
        }
      // A crNothing result counts as failure; any other result lets the command continue.
      if (LaunchConditions.Check(icon, productNameShort, LaunchConditions.lcKind.lcRelease, LaunchConditions.lcKind.lcVersion) == LaunchConditions.CheckResult.crNothing)
        return false;
      return true;
    }
    #endregion
  }
}
