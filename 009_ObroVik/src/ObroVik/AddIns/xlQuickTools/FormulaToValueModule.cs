/*
 * Replaces the formulas in the selected cells with their current values. On a ribbon click, the
 * launch check and an optional auto backup must both succeed before doTransform runs. doTransform
 * confirms that the selection is a range with formulas, limits it to the used range, and picks the
 * formula cells with SpecialCells. It then passes their areas to transformAreas through
 * ProgressForm. Depending on the host version, transformAreas either copies each area and pastes
 * values through the ribbon command, or reads each area's values and writes them back.
 */
using System;
using ObroVik.MSO;
using ObroVik.AddIns.xlQuickTools;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlQuickTools {

  /// <summary>
  ///   ADX Module - Convert formula into value, the Excel worksheet 
  /// </summary>
  public class FormulaToValueModule : IxneNexModule {

    private string productNameQuickTools {
      get { return IxneNexModule.ModuleInstance.productNameQuickTools; }
    }

    public ObroVik.MSO.ADXRibbonButton rbConvertToValue {
      get { return IxneNexModule.ModuleInstance.rbConvertToValue; }
    }

    /// <summary>
    /// Returns true at once when auto backup is disabled, so the conversion proceeds. Otherwise the
    /// result of AutoBackup.CreateBackup decides, with false cancelling the click, and the backup
    /// owner operation is cleared either way.
    /// </summary>
    private bool CreateBackup() {
      if (!AddinManager.IsAutoBackupEnabled) return true;
      bool ret = AutoBackup.CreateBackup(null, Localization.ui.ConvertFormulaToValueBackupOperation, AddinImages.to_value_all_16_64, productNameQuickTools);
      AutoBackup.ClearBackupOwnerOperation();
      return ret;
    }

    /// <summary>
    ///   Click event handler
    /// </summary>
    /// <param name="sender">The sender object</param>
    /// <param name="control">The ribbon control instance</param>
    /// <param name="pressed">Button pressed state</param>
    public override void OnRibbonButtonClick(
      object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
      // The order is launch check, then backup, then conversion. A failed check or backup returns
      // before the base handler runs.
      if (sender == rbConvertToValue) {
        if (LaunchConditions.Check(IxneNexModule.ModuleInstance.getIcon(sender), productNameQuickTools, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.ToolButton }) == LaunchConditions.CheckResult.Failed) return;
        if(!CreateBackup())return;
        doTransform();
      }
      base.OnRibbonButtonClick(sender, control, pressed);
    }

    public override void OnSelectionHasFormulasChanged(bool value) {
      base.OnSelectionHasFormulasChanged(value);
    }

    /// <summary>
    /// Forces the button to disabled while the module is not activated, and writes Enabled only
    /// when it changes.
    /// </summary>
    public void setRibbonButtonsEnabled(bool enabled) {
      if (!this.IsActivated) enabled = this.IsActivated;
      if (rbConvertToValue.Enabled != enabled) rbConvertToValue.Enabled = enabled;
    }

    /// <summary>
    /// Runs as the progress worker, with DataObj expected to hold the Areas. Areas are 1-based, an
    /// exception in one area is logged and the loop continues, and e.Cancel is checked after each
    /// area, so a cancel takes effect between areas.
    /// </summary>
    private void transformAreas(ObroVik.AddIns.Templates.ProgressValueArgs e) {
      AddinManager.Logger.AddMessage(" #### FormulaToValueModule.TransformAreasWithProgress");
      Microsoft.Office.Interop.Excel.Areas areas = e.DataObj as Microsoft.Office.Interop.Excel.Areas;
      if (areas == null) return;
      try {
        System.Int32 areasCount = areas.Count;
        for (int i = 1; i <= areasCount; i++) {
          Microsoft.Office.Interop.Excel.Range range = null;
          try {
            range = areas.get_Item(i);
            if (adxRangeUtils.HasFormulaCells(range) && range != null) {
              // On host version 12 and later, any pending copy is cleared first. The area is
              // selected before copying because the paste-values command acts on the current
              // selection.
              if (IxneNexModule.ModuleInstance.Module.HostMajorVersion >= 12) {
                adxExcelUtils.Application.CutCopyMode = false;
                range.Select();
                range.Copy(Type.Missing);
                clickPasteButton();
              }
              else {
                // Reads the value array, clears the formulas, and writes the values back, so a
                // cell holding =1+1 ends up holding 2.
                object valuesData = range.get_Value(Type.Missing);
                range.Formula = null;
                range.set_Value(Type.Missing, valuesData);
              }
            }
          }
          catch (System.Exception exc) {
            AddinManager.Logger.AddException(" #### FormulaToValueModule.TransformAreas", exc);
          }
          finally {
            if (range != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            range = null;
          }
          if (e != null && e.Cancel) return;
        }
      }
      catch (System.Exception exc) {
        AddinManager.Logger.AddException(" #### FormulaToValueModule.TransformAreas", exc);
      }
    }

    private void doTransform() {
      AddinManager.Logger.AddMessage(" #### FormulaToValueModule.DoTransform");
      // Refreshes the shared selection state before SelectionIsNotRange is read.
      IxneNexModule.ModuleInstance.CheckSelection();
      if (IxneNexModule.ModuleInstance.SelectionIsNotRange) {
        Messages.ShowWarning(AddinImages.to_value_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectionIsNotRange, productNameQuickTools);
        return;
      }
      if (!this.SelectionHasFormulas) {
        Messages.ShowInformation(
          AddinImages.to_value_all_16_64, Localization.messages.msgNoFormulas, productNameQuickTools, "");
        return;
      }

      object selection = null;
      Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
      Microsoft.Office.Interop.Excel.Range usedRange = null;
      Microsoft.Office.Interop.Excel.Range intersectedRange = null;
      Microsoft.Office.Interop.Excel.Areas excelAreas = null;
      Microsoft.Office.Interop.Excel.Range specialCellsPrc = null;
      bool previousScreenUpdating = true;
      
      try {
        // Screen updating is restored in the finally to whatever it was before.
        previousScreenUpdating = ExcelApp.ScreenUpdating;
        ExcelApp.ScreenUpdating = false;
        selection = ExcelApp.Selection;
        if (selection != null && selection is Microsoft.Office.Interop.Excel.Range) {
          worksheet = (selection as Microsoft.Office.Interop.Excel.Range).Worksheet;
          usedRange = adxWorksheetUtils.UsedRange(worksheet);
          
          // Intersecting with the used range keeps SpecialCells from scanning entire rows or
          // columns of an over-wide selection.
          intersectedRange = ExcelApp.Intersect((selection as Microsoft.Office.Interop.Excel.Range), usedRange);
          specialCellsPrc = intersectedRange.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeFormulas);
          System.Runtime.InteropServices.Marshal.ReleaseComObject(intersectedRange);
          intersectedRange = null;
          if (specialCellsPrc != null) {
            excelAreas = specialCellsPrc.Areas;

            // More than 20 areas are passed to ProgressForm as true, along with the areas
            // themselves as its data object.
            int cnt = System.Int32.Parse(excelAreas.Count.ToString());
            ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(transformAreas), cnt > 20, excelAreas, productNameQuickTools);

            (selection as Microsoft.Office.Interop.Excel.Range).Select();
          }
        }
      }
      catch (System.Exception exc) {
        AddinManager.Logger.AddException(" #### FormulaToValueModule.DoTransform", exc);
      }
      finally {
        if (worksheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
        worksheet = null;
        if (usedRange != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
        usedRange = null;
        if (intersectedRange != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(intersectedRange);
        intersectedRange = null;
        if (excelAreas != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelAreas);
        excelAreas = null;
        if (selection != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(selection);
        selection = null;
        if (specialCellsPrc != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(specialCellsPrc);
        specialCellsPrc = null;
        // Clears the copy marquee left by the clipboard path, then restores screen updating.
        adxExcelUtils.Application.CutCopyMode = false;
        ExcelApp.ScreenUpdating = previousScreenUpdating;
      }
      // Counted whenever the early warnings were passed, including when the conversion logged an
      // exception.
      global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.FormulaToValue);
    }

    /// <summary>
    /// Triggers a paste of values at the current selection. On host version 12 and later it calls
    /// CommandBars.ExecuteMso with "PasteValues" through late-bound reflection; otherwise it finds
    /// a built-in button by its ID and executes it.
    /// </summary>
    private void clickPasteButton() {
      Microsoft.Office.Core.CommandBars commandBars = ExcelApp.CommandBars;
      if (commandBars != null) {
        try {
          if (IxneNexModule.ModuleInstance.Module.HostMajorVersion >= 12)
          {
            commandBars.GetType().InvokeMember("ExecuteMso", System.Reflection.BindingFlags.InvokeMethod, null, commandBars, new object[] { "PasteValues" });
            return;
          }
          else {
            Microsoft.Office.Core.CommandBarButton clickedButton = commandBars.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, 370, Type.Missing, true) as Microsoft.Office.Core.CommandBarButton;
            if (clickedButton != null) {
              try {
                clickedButton.Execute();
              }
              catch (System.Exception Exc) {
                AddinManager.Logger.AddException(" #### FormulaToValueModule.ClickPasteButton", Exc);
              }
              finally {
                if (clickedButton != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(clickedButton);
                clickedButton = null;
              }
            }
          }
        }
        catch (System.Exception exc) {
          AddinManager.Logger.AddException(" #### FormulaToValueModule.ClickPasteButton", exc);
        }
        finally {
          System.Runtime.InteropServices.Marshal.ReleaseComObject(commandBars);
        }
      }
    }

  }
}
