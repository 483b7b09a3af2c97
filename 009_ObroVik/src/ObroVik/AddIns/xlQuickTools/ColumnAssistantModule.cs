/*
 * Connects Excel events and the rbColumnAssistant ribbon button to the column assistant task pane
 * held in AddinManager's TaskPaneItem. Selection changes and sheet or workbook activation refresh
 * the pane through updateTaskPane, and workbook deactivation empties it through clearContent. Both
 * helpers act only when the pane is flagged visible, exists and reports Active. A button click
 * shows the pane only when Excel's selection is a range, then creates a backup if auto-backup is
 * on, and finally counts one use in Statistic.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlQuickTools.Column;
using ObroVik.AddIns.xlQuickTools.Localization;
using AddIns.Templates.Statistic;
using Ixnenex.Common;

namespace ObroVik.AddIns.xlQuickTools {
  ///<summary>
  ///  Add-in Express Add-in Module
  ///</summary>
  [ComVisible(false)]
  public class ColumnAssistantModule : IxneNexModule {
    /// <summary>
    /// Both properties forward to the shared IxneNexModule.ModuleInstance rather than holding their
    /// own values.
    /// </summary>
    public string productNameQuickTools {
      get { return IxneNexModule.ModuleInstance.productNameQuickTools;
      }
    }

    public ADXRibbonButton rbColumnAssistant {
        get { return IxneNexModule.ModuleInstance.rbColumnAssistant; }
    }

    public override void OnAddinModuleAddinStartupComplete(object sender, EventArgs e) {
      base.OnAddinModuleAddinStartupComplete(sender, e);
    }

    public override void DisposeAddinComponents() {
      base.DisposeAddinComponents();
    }

    public override void OnExcelEventsSheetSelectionChange(object sender, object sheet, object range) {
      updateTaskPane();
    }

    public override void OnExcelEventsSheetActivate(object sender, object hostObj) {
      updateTaskPane();
    }

    public override void OnExcelEventsWorkbookActivate(object sender, object hostObj) {
      updateTaskPane();
    }

    public override void OnExcelEventsWorkbookDeactivate(object sender, object hostObj) {
      clearContent();
    }

    /// <summary>
    /// Stops at the first failed check: pane not flagged visible, no pane instance, pane not
    /// active, or the pane's localSelection flag set; only then does the pane rebuild its content.
    /// </summary>
    private void updateTaskPane() {
      if (!AddinManager.Getinstance().taskColumnAssistantVisible) {
        return;
      }
      if (AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance == null) {
        return;
      }
      if (!(AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance as ColumnAssistantPane).Active) {
        return;
      }
      if ((AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance as ColumnAssistantPane).localSelection) {
        return;
      }
      (AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance as ColumnAssistantPane).UpdateColumnAssistant();
    }

    /// <summary>
    /// Same guards as updateTaskPane except localSelection, so deactivating a workbook clears the
    /// pane even while that flag is set.
    /// </summary>
    private void clearContent() {
      if (!AddinManager.Getinstance().taskColumnAssistantVisible) {
        return;
      }
      if (AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance == null) {
        return;
      }
      if (!(AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance as ColumnAssistantPane).Active) {
        return;
      }
      (AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance as ColumnAssistantPane).ClearContent();
    }

    public override void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed) {
      if (sender == rbColumnAssistant) {
        showColumnAssistantForm();
      }
      // Runs for every button, including after the column assistant handling above.
      base.OnRibbonButtonClick(sender, control, pressed);
    }

    public void SetRibbonButtonsEnabled(bool AEnabled) {
      // While the module is not activated the requested state is replaced by false, so the button
      // can only be enabled on an activated module; Enabled is written only when it changes.
      if (!IsActivated) {
        AEnabled = IsActivated;
      }
      if (rbColumnAssistant != null) {
        if (rbColumnAssistant.Enabled != AEnabled) {
            rbColumnAssistant.Enabled = AEnabled;
        }
      }      
    }

    private bool activateTaskPane(bool activate) {
      // Short-circuits to false when activate is false without running the thread-info check;
      // otherwise the check's result decides.
      return activate && new AdxThreadInfoCheck(AddinManager.IsCollection).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance());
    }

    private void showColumnAssistantForm() {
      // An already active pane is left as is and nothing is counted.
      if (AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance != null && (AddinManager.Getinstance().TaskPaneItem.TaskPaneInstance as ColumnAssistantPane).Active)
        return;

        object curSelection = null;
        try {
            curSelection = ExcelApp.Selection;
            if (curSelection != null && curSelection is Excel.Range) {
                bool res = activateTaskPane(true);
                // The same result both records whether the pane is enabled and is passed to
                // ShowTaskPane.
                AddinManager.Getinstance().enableTaskPane = res;
                XlTaskPanesManager.ShowTaskPane(AddinManager.Getinstance().TaskPaneItem, res);

                if (AddinManager.IsAutoBackupEnabled)
                {
                    // A failed backup returns before the use is counted, though the pane has
                    // already been shown by then.
                    if (!AutoBackup.CreateBackup(null, strings.ProductNameColumnManager, AddinImages.column_manager_all_16_64, strings.ProductNameColumnManager))
                        return;
                    AutoBackup.ClearBackupOwnerOperation();
                }

                 Statistic.Increase(Addin.ColumnManager, IncreaseType.Use);
                 return;
            }
            // Reached when the selection is null or not a Range.
            Messages.ShowWarning(AddinImages.column_manager_all_16_64, messages.msgErrorWrongSelection, ui.rbColumnAssistant);
        } catch (Exception X) {
        	AddinManager.Logger.AddException(" #### ColumnAssistantModule.ShowColumnAssinstantForm", X);
        } finally {
          // Runs on every exit, including the early returns, so the COM reference taken from
          // ExcelApp.Selection is released once.
          if (curSelection != null) {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(curSelection);
          }
          curSelection = null;
        }
    }
  }
}
