/*
 * Adds a date-and-time calculator command to the Excel ribbon, runs it against the active cell,
 * and keeps the calculator's settings in the registry. The constructor hooks the host module's
 * initialize and finalize events. Initialize subscribes to the new-workbook and workbook-open
 * events, which seed a per-book dictionary, and finalize unsubscribes them. A ribbon click calls
 * showForm, which runs launch checks, captures the first selected cell's address, formula and
 * number format, and asks before reusing a cell that has content. It then shows the main form
 * under the en-US culture and restores the cell and selection if the form is cancelled or
 * declined. adxRegistry reads and writes each setting under the key from OptionsKey, with a fixed
 * default.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using _TalraRen;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using AddIns.Templates.Statistic;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
  /// <summary>
  /// Plugs the calculator into the host module: it registers with EnableButtonsManager, builds the
  /// ribbon button, reacts to workbook events and drives the main form.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "ribbonGroup")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "ribbonButton")]
  internal class AddinManager : IModule
  {
    /// <summary>
    /// Source of the workbook events; it is taken from the main module in the constructor and
    /// subscribed only in module_AddinInitialize.
    /// </summary>
    private ADXExcelAppEvents events;
    internal bool RaiseSheetActivate;

    /// <summary>
    /// Constant true, so the constructor skips DisplayModeParameters, api() returns at once,
    /// showForm builds the thread-info checker, and initialize skips adxExcelUtils.Initialize.
    /// </summary>
    internal static bool IsCollection { get { return true; } }
    internal static bool IsBusinessVersion { get { return false; } }
    internal static bool IsAutoBackupEnabled { get { return false; } }
    
    public static System.Drawing.Icon AddinIcon { get { return AddinImages.date_and_time_calculator_all_16_64; } }

    private static Logger logger;

    /// <summary>
    /// The logger is created on the first read and the same instance is returned afterwards.
    /// </summary>
    public static Logger Logger
    {
      get
      {
        if (logger == null)
        {
          logger = new Logger(Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
        }
        return logger;
      }
    }

    #region Constructor
    /// <summary>
    /// Each construction replaces the static instance, so Getinstance returns the most recently
    /// built manager.
    /// </summary>
    internal AddinManager(IMainModule mainModule)
    {
      if (!IsCollection)
      {
        DisplayModeParameters.Instance = new DisplayModeParameters(adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, string.Empty));
      }
      
      EnableButtonsManager.Add(this);
      instance = this;
      events = mainModule.GetEvents();
      module = mainModule.Instance;
      module.AddinInitialize += new ADXEvents_EventHandler(this.module_AddinInitialize);
      module.AddinFinalize += new ADXEvents_EventHandler(this.module_AddinFinalize);
      // The dictionary is created here so that it exists before any workbook event or api() call
      // uses it; workbook events are only subscribed later, during initialize.
      areLambdasUpdatedInBook = new Dictionary<string, bool>();
    }

    private ADXAddinModule module;
    
    private static AddinManager instance;
    
    internal static AddinManager Getinstance()
    {
      return instance;
    }

    /// <summary>
    /// Built again on every read; each adxRegistry property calls it once per get or set.
    /// </summary>
    public static string OptionsKey { get {
      return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); } }
    
    internal ADXAddinModule Module { get { return module; } }
    
    #endregion
    
    /// <summary>
    /// Runs only from the ribbon click. Any failed check returns early, and every exception ends in
    /// the catch below, so errors are shown as messages rather than thrown to the host.
    /// </summary>
    private void showForm()
    {
      if (!ObroVik.AddIns.XL.LaunchConditions.CheckBeforeStartAnyAddin(AddinIcon, Localization.strings.ProductNameShort))
        return;

      Microsoft.Office.Interop.Excel.Range oldSelection = null;
      Microsoft.Office.Interop.Excel.Range workingRange = null;
      string oldSelectionAddress = String.Empty;
      object currFormat = null;
      object currFormula = null;

      // The current culture is saved because it is switched to en-US while the form is open; the
      // finally block always puts it back.
      CultureInfo origCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
      try
      {
        // The active window is captured before any dialog opens so the main form can be shown over
        // it.
        IntPtr activeWindow = NativeMethods.WinAPI.GetActiveWindow();

        api();

        // When IsCollection is false, checker stays null; the && on the next test skips Execute,
        // so it is never dereferenced in that case.
        AdxThreadInfoCheck checker = IsCollection
            ? new AdxThreadInfoCheck(IsCollection)
            : null;
        if (IsCollection && !checker.Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance()))
          return;

        if (LaunchConditions.Check(AddinIcon, Localization.strings.ProductNameShort, LaunchConditions.lcKind.lcMinimumExcelVersion2003) == LaunchConditions.CheckResult.False)
          return;
        if (LaunchConditions.Check(AddinIcon, Localization.strings.ProductNameShort, LaunchConditions.lcKind.lcSingleCellSelection) == LaunchConditions.CheckResult.False)
          return;

        oldSelection = ((_Application)(module.HostApplication as Microsoft.Office.Interop.Excel.Application)).Selection as Microsoft.Office.Interop.Excel.Range;
        oldSelectionAddress = adxRangeUtils.GetLocalAddress(oldSelection, true);
        // Only the first cell of the selection is worked on. For example, with B2:D5 selected the
        // working cell is B2, and the next test selects B2 on its own.
        workingRange = adxRangeUtils.GetFirstCell(oldSelection);
        
        if (LaunchConditions.Check(AddinIcon, Localization.strings.ProductNameShort, LaunchConditions.lcKind.lcWorksheetSelection, workingRange) == LaunchConditions.CheckResult.False)
          return;

        if (!adxRangeUtils.IsSingleCellRange(oldSelection))
          workingRange.Select();

        if (ObroVik.AddIns.XL.adxRangeUtils.IsProtected(workingRange, true, Localization.strings.ProductNameShort, AddinIcon))
          return;

        if (ObroVik.AddIns.XL.adxRangeUtils.IsFinal(workingRange, true, Localization.strings.ProductNameShort, AddinIcon))
          return;

        ObroVik.AddIns.XL.adxRangeUtils.SelectRange(workingRange);

        // The cell's address is kept as text so the cell can be fetched again after its COM
        // reference is released before the dialog.
        Work_adress = ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(workingRange, true);
        // The number format and formula are captured here so the cancel path can write them back
        // unchanged.
        currFormat = workingRange.NumberFormat;
        object formula = CellValue.GetValue(workingRange);
        currFormula = workingRange.Formula;

        // ADDIN-1153
        string currentSheetName = string.Empty;
        string currentBookName = string.Empty;
        Worksheet sheet = null;
        Workbook workbook = null;
        // The sheet and book names go to the form. The try/finally releases both COM objects even
        // if a property read throws. The 1904 date-system flag is stored globally for the
        // calculations.
        try
        {
          sheet = workingRange.Worksheet;
          currentSheetName = sheet.Name;
          workbook = sheet.Parent as Workbook;
          currentBookName = workbook.Name;
          Consts.Is1904DateSystem = workbook.Date1904;
        }
        finally
        {
          if (sheet != null) { Marshal.ReleaseComObject(sheet); }
          sheet = null;
          if (workbook != null) { Marshal.ReleaseComObject(workbook); }
          workbook = null;
        }

        // HasFormula comes back as an object, so it is converted to bool below.
        object bIsAnyFormulaInRange = workingRange.HasFormula;
        bool bIsParsable = false;

        DialogResult startCellValueResult = DialogResult.Yes;
        DialogResult mainFormResult = DialogResult.Cancel;

        // There are four cases. A formula that Parse.Check accepts goes straight to the form with
        // bIsParsable true. A formula it rejects, or a constant value, triggers a Yes/No question.
        // An empty cell (value null) keeps the default Yes.
        if (Convert.ToBoolean(bIsAnyFormulaInRange))
        {
          Parse.InputFormula = currFormula.ToString();
          if (!Parse.Check())
          {
            startCellValueResult = Messages.ShowQuestion(AddinIcon, Localization.messages.msgStartCellHaveFormula, Localization.strings.ProductNameShort, MessageBoxButtons.YesNo, "");
          }
          else
          {
            bIsParsable = true;
          }
        }
        else if (formula != null)
        {
          startCellValueResult = Messages.ShowQuestion(AddinIcon, Localization.messages.msgStartCellHaveValue, Localization.strings.ProductNameShort, MessageBoxButtons.YesNo, "");
        }

        // Both COM references are released before the modal dialog, so none are held while the
        // form is open.
        if (workingRange != null) Marshal.ReleaseComObject(workingRange);
        workingRange = null;
        if (oldSelection != null) Marshal.ReleaseComObject(oldSelection);
        oldSelection = null;

        if (startCellValueResult == DialogResult.Yes)
        {
          // en-US is set only once the user has agreed, just before the form is built.
          System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
          frm = new xutMainForm(Work_adress, currFormula, currFormat, bIsParsable);
          frm.CurrentSheetName = currentSheetName;
          frm.CurrentBookName = currentBookName;

          mainFormResult = frm.ShowDialogEx(activeWindow, true);
          frm.Dispose();
          frm = null;

          // A run is counted as executed only when the form returns OK; every other result counts
          // as not executed.
          Statistic.Increase(Addin.DateTimeCalc, mainFormResult == DialogResult.OK ? IncreaseType.Execute : IncreaseType.NoExecute);
        }

        // This restore path runs when the form was cancelled or the user answered No. An answer of
        // No leaves mainFormResult at its initial Cancel.
        if (mainFormResult == DialogResult.Cancel || startCellValueResult == DialogResult.No)
        {
          workingRange = ObroVik.AddIns.XL.adxRangeUtils.GetRangeByAddressLocal(Work_adress);
          // The formula is written under the General format, then the saved format is put back and
          // the formula written again.
          workingRange.NumberFormat = "General";
          workingRange.Formula = currFormula;
          workingRange.NumberFormat = currFormat;
          workingRange.Formula = currFormula;
          // The original selection is looked up again by its saved address. It is reselected only
          // if it spanned several cells, because otherwise the working cell is already selected.
          oldSelection = ObroVik.AddIns.XL.adxRangeUtils.GetRangeByAddressLocal(oldSelectionAddress);
          if (!ObroVik.AddIns.XL.adxRangeUtils.IsSingleCellRange(oldSelection))
            oldSelection.Select();
        }
        else
        {
          // After the form succeeds, the working cell is reselected and its workbook activated.
          workingRange = adxRangeUtils.GetRangeByAddressLocal(Work_adress);

          if (workingRange != null)
          {
            adxRangeUtils.SelectRange(workingRange);
            adxRangeUtils.ActivateWorkbook(workingRange);
          }
        }
      }
      catch (Exception exc)
      {
        // Any failure, COM errors included, is reported only by the exception's message.
        Messages.ShowError(AddinImages.date_and_time_calculator_all_16_64, exc.Message, Localization.strings.ProductNameShort);
      }
      finally
      {
        System.Threading.Thread.CurrentThread.CurrentCulture = origCulture;

        // References are released here as well, covering paths that returned or threw after the
        // cells were fetched again.
        if (oldSelection != null) Marshal.ReleaseComObject(oldSelection);
        oldSelection = null;
        if (workingRange != null) Marshal.ReleaseComObject(workingRange);
        workingRange = null;
      }
      return;
    }
    

    /// <summary>
    /// Does nothing unless the main module reports user control. The same handler serves new and
    /// opened workbooks.
    /// </summary>
    private void module_AddinInitialize(object sender, EventArgs e)
    {
      IMainModule module = this.module as IMainModule;
      if (!module.GetUserControl())
        return;

      if (!IsCollection)
      {
        ObroVik.AddIns.XL.adxExcelUtils.Initialize(
          this.module.HostApplication as Microsoft.Office.Interop.Excel._Application, this.module, null);
        System.Threading.Thread.CurrentThread.CurrentCulture = ObroVik.AddIns.XL.adxExcelUtils.Application.SystemStartupCulture;
      }
      
      events.NewWorkbook += new ADXHostActiveObject_EventHandler(this.Events_WorkbookOpen);
      events.WorkbookOpen += new ADXHostActiveObject_EventHandler(this.Events_WorkbookOpen);
      
    }
    
    /// <summary>
    /// Mirrors initialize. It also returns early when the shared Excel helper has no application,
    /// and in that case the event handlers stay attached.
    /// </summary>
    private void module_AddinFinalize(object sender, EventArgs e)
    {
      IMainModule module = this.module as IMainModule;
      if (!module.GetUserControl())
        return;

      if (ObroVik.AddIns.XL.adxExcelUtils.Application == null)
        return;
      
      ExcelHelper.SetCurrentCultureToExcelCulture();
      if (!IsCollection)
      {
        AdxHelper.FormsManager.DisposeStatic();
      }

      events.NewWorkbook -= new ADXHostActiveObject_EventHandler(this.Events_WorkbookOpen);
      events.WorkbookOpen -= new ADXHostActiveObject_EventHandler(this.Events_WorkbookOpen);
    }

    /// <summary>
    /// Resets the entry for the book's full name to false. An existing key is removed first,
    /// because Dictionary.Add throws on a duplicate key. The key is FullName as returned by Excel.
    /// </summary>
    private void Events_WorkbookOpen(object Sender, object hostObj)
    {
      string bookName = (hostObj as Microsoft.Office.Interop.Excel._Workbook).FullName;
      if (areLambdasUpdatedInBook.ContainsKey(bookName))
        areLambdasUpdatedInBook.Remove(bookName);
      areLambdasUpdatedInBook.Add(bookName, false);
    }

    private void ribbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
    {
      showForm();
    }


    private ADXRibbonButton ribbonButton;
    private ADXRibbonGroup ribbonGroup;
    private bool ribbonCreated = false;

    /// <summary>
    /// Builds the group with the id that GetRibbonGroup checks for, so the closing call adds the
    /// button to this group.
    /// </summary>
    public void GetRibbonTab(ADXRibbonTab tab)
    {
      ribbonGroup = new ADXRibbonGroup(tab.Container);
      tab.Controls.Add(ribbonGroup);
      ribbonGroup.Visible = true;
      ribbonGroup.Shared = false;
      ribbonGroup.ImageTransparentColor = Color.Transparent;
      ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
      ribbonGroup.Caption = Localization.ui.ribbonGroupCaption;
      ribbonGroup.ScreenTip = Localization.ui.ribbonGroupCaption;
      ribbonGroup.Id = "TabIxnenexToolbox_Calculate";
      // The short tab caption is used when DPIUtils reports that short ribbon tab names are needed
      // for the module's window.
      if (ObroVik.AddIns.Common.DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
      {
        tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
      }

      ribbonGroup.Glyph = AddinIcon;

      GetRibbonGroup(ribbonGroup);
    }
    
    /// <summary>
    /// ribbonCreated makes sure the button is built once. Whichever of GetRibbonGroup or
    /// GetRibbonBox first receives a matching id creates it, and later calls do nothing.
    /// </summary>
    public void GetRibbonGroup(ADXRibbonGroup group)
    {
      if (!ribbonCreated)
      {
        if (group != null && group.Id == "TabIxnenexToolbox_Calculate")
        {
          ribbonButton = new ADXRibbonButton(module.GetContainer());
          group.Controls.Add(ribbonButton);
          ribbonButton.Caption = Localization.ui.adxRibbonButtonCaption;
          ribbonButton.Visible = true;
          ribbonButton.Id = "TabIxnenexToolbox_Calculate_DateTimeCalculate";
          ribbonButton.Size = ADXRibbonXControlSize.Large;
          ribbonButton.ScreenTip = Localization.ui.ribbonButtonScreenTip;
          ribbonButton.SuperTip = Localization.ui.ribbonButtonSuperTip;
          ribbonButton.ImageTransparentColor = Color.Transparent;
          ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
          ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(ribbonButton_OnClick);
          ribbonButton.Glyph = AddinIcon;
          ribbonButton.KeyTip = "DTW";

          ribbonCreated = true;
        }
      }
    }

    void IModule.EnableButtons(bool enable)
    {
      enableButtons(enable);
    }

    /// <summary>
    /// Before the button exists this does nothing, so the enabled state is not remembered for a
    /// button created later.
    /// </summary>
    private void enableButtons(bool enabled)
    {
      if (this.ribbonButton != null)
      {
        this.ribbonButton.Enabled = enabled;
      }
    }

    /// <summary>
    /// An alternative placement: the same button, with a different id, goes into a box whose id
    /// matches.
    /// </summary>
    public void GetRibbonBox(ADXRibbonBox box)
    {
      if (!ribbonCreated)
      {
        if (box != null && box.Id == "TabIxnenexTools_GroupDateTime_Box1")
        {
          ribbonButton = new ADXRibbonButton(module.GetContainer());
          box.Controls.Add(ribbonButton);
          ribbonButton.Caption = Localization.ui.adxRibbonButtonCaption;
          ribbonButton.Visible = true;
          ribbonButton.Id = "TabIxnenexTools_GroupDateTime_ButtonDateTimeCalculator";
          ribbonButton.Size = ADXRibbonXControlSize.Large;
          ribbonButton.ScreenTip = Localization.ui.ribbonButtonScreenTip;
          ribbonButton.SuperTip = Localization.ui.ribbonButtonSuperTip;
          ribbonButton.ImageTransparentColor = Color.Transparent;
          ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
          ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(ribbonButton_OnClick);
          ribbonButton.Glyph = AddinIcon;
          ribbonButton.KeyTip = "DTW";

          ribbonCreated = true;
        }
      }
    }

    public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
    {
      // Do not delete this empty method.
    }

    public void Undo(string operationId)
    {
    }

    /// <summary>
    /// While IsCollection is true this returns at once. Otherwise it records each open workbook's
    /// lowercased full name with false, unless that name is already present.
    /// </summary>
    private void api()
    {
      if (IsCollection)
        return;

      Microsoft.Office.Interop.Excel.Application excelApp = module.HostApplication as Microsoft.Office.Interop.Excel.Application;
      if (excelApp == null) { return; }
      Microsoft.Office.Interop.Excel.Workbooks books = excelApp.Workbooks;
      if (books == null) { return; }
      // Workbooks is a 1-based COM collection, so the loop runs from 1 to Count inclusive. Each
      // workbook is released right after its name is read.
      for (int i = 1; i <= books.Count; i++)
      {
        Microsoft.Office.Interop.Excel.Workbook b = books[i];
        string bookFullName = (b.FullName).ToLowerInvariant();
        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(b);
        if (areLambdasUpdatedInBook.ContainsKey(bookFullName)) continue;
        areLambdasUpdatedInBook.Add(bookFullName, false);
      }
      ObroVik.AddIns.Common.adxUtils.ReleaseComObject(books);
    }
    
    /// <summary>
    /// Holds the working cell's local address from capture until restore or reselection in
    /// showForm.
    /// </summary>
    internal string Work_adress = String.Empty;
    /// <summary>
    /// Refers to the form only while it is open; it is disposed and set to null as soon as
    /// ShowDialogEx returns.
    /// </summary>
    internal xutMainForm frm;
    internal Dictionary<string, bool> areLambdasUpdatedInBook;
  }

  /// <summary>
  /// Each property reads or writes one named value under AddinManager.OptionsKey; the get supplies
  /// the default shown when the value is absent.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
	public class adxRegistry
	{
	  public adxRegistry()
	  {
	  }

    public int activeTabIndex
    {
      get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "activeTabIndex", 0); }
      set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "activeTabIndex", value); }
    }
    public bool calcShowTimeFields
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "calcShowTimeFields", false); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "calcShowTimeFields", value); }
    }

    public bool diffShowZeroCheck
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "diffShowZeroCheck", false); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "diffShowZeroCheck", value); }
    }
    /// <summary>
    /// The stored value name is negativeResultCheck, which differs from the property name; code
    /// reading the registry directly must use the stored name.
    /// </summary>
    public bool diffNegativeResultCheck
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "negativeResultCheck", false); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "negativeResultCheck", value); }
    }
    public bool diffAddTextCheck
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "diffAddTextCheck", true); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "diffAddTextCheck", value); }
    }
    public bool diffCommonPluralLabels
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "diffCommonPluralLabels", true); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "diffCommonPluralLabels", value); }
    }
    public bool ageCommonPluralLabels
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ageCommonPluralLabels", true); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ageCommonPluralLabels", value); }
    }

    /// <summary>
    /// Both this radio setting and diffShortLabelRadio default to true, so when nothing is stored
    /// both read true.
    /// </summary>
    public bool diffLongLabelRadio
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "diffLongLabelRadio", true); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "diffLongLabelRadio", value); }
    }
    public bool diffShortLabelRadio
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "diffShortLabelRadio", true); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "diffShortLabelRadio", value); }
    }
    /// <summary>
    /// Saves the selected combo position as an integer, defaulting to 0 (the first item).
    /// </summary>
    public int diffDifferenceInComboIndex
    {
      get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "diffDifferenceInComboIndex", 0); }
      set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "diffDifferenceInComboIndex", value); }
    }

    public bool ageAddTextCheck
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ageAddTextCheck", true); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ageAddTextCheck", value); }
    }
    public bool ageShowZeroCheck
    {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ageShowZeroCheck", false); }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ageShowZeroCheck", value); }
    }
    /// <summary>
    /// Like diffDifferenceInComboIndex, an absent value reads as index 0.
    /// </summary>
    public int ageComboIndex
    {
      get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "ageComboIndex", 0); }
      set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "ageComboIndex", value); }
    }
	}
}
