/*
 * Keeps the same selection when the user moves between sheets or windows while the toggle button
 * is active. Every selection change stores the local address of the selected range in
 * restoredRangeAddress. Every sheet or window activation selects that address again in the newly
 * active context. The toggle's state is persisted in Reg.TheSameSelection and applied when the
 * ribbon tab becomes visible. Hiding the tab unpresses the toggle without changing the stored
 * value.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlQuickTools
{
    [ComVisible(false)]
    public class TheSameSelectionModule : IxneNexModule
    {
        /// <summary>
        /// This is the only state shared between saveSelection and restoreSelection. An empty
        /// string means no range address has been captured yet, and restoring is then skipped.
        /// </summary>
        private string restoredRangeAddress = string.Empty;

        public ADXRibbonButton rbUseTheSameSelection
        {
            get { return IxneNexModule.ModuleInstance.rbUseTheSameSelection; }
        }

        public ADXRibbonTab adxRibbonTab
        {
            get { return IxneNexModule.ModuleInstance.Module.FindRibbonControl("TabIxnenexTools") as ADXRibbonTab; }
        }

        /// <summary>
        /// Both Pressed and Enabled must be true, so a pressed but disabled button counts as
        /// inactive. The setter touches only Pressed.
        /// </summary>
        internal bool Active
        {
            get { return rbUseTheSameSelection.Pressed && rbUseTheSameSelection.Enabled; }
            set { rbUseTheSameSelection.Pressed = value; }
        }

        public TheSameSelectionModule()
        {
        }

        /// <summary>
        /// Startup always begins inactive. The stored choice is applied only later, when the tab's
        /// Visible property changes to true.
        /// </summary>
        public override void OnAddinModuleAddinStartupComplete(object sender, EventArgs e)
        {
            Active = false;
            base.OnAddinModuleAddinStartupComplete(sender, e);
        }

        /// <summary>
        /// Activation events restore, and selection changes save. Both return at once while the
        /// feature is inactive.
        /// </summary>
        public override void OnExcelEventsSheetActivate(object sender, object hostObj)
        {
            restoreSelection();
        }

        public override void OnExcelEventsWindowActivate(object sender, object hostObj, object window)
        {
            restoreSelection();
        }

        public override void OnExcelEventsSheetSelectionChange(object sender, object sheet, object range)
        {
            saveSelection();
        }

        /// <summary>
        /// The information dialog appears only when the toggle is switched on and the "do not show
        /// again" flag is still false. The user's checkbox answer is written back to Reg. When the
        /// button is now active, the current selection is saved at once, so the next sheet
        /// activation already has an address to restore.
        /// </summary>
        public override void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            if (sender == rbUseTheSameSelection)
            {
                Reg.TheSameSelection = pressed;
                bool doNotShowAgain = Reg.TheSameSelectionInformationMessage;
                if (pressed && !doNotShowAgain)
                {
                    ObroVik.AddIns.Common.Messages.ShowInformation(AddinImages.sync_selection_all_16_64, Localization.messages.TheSameSelectionNotification, Localization.ui.rbUseTheSameSelection, MessageBoxButtons.OK, ObroVik.AddIns.Templates.Localization.ui.DoNotShowThisMessageAgain, ref doNotShowAgain, "");
                    Reg.TheSameSelectionInformationMessage = doNotShowAgain;
                    new ObroVik.AddIns.Common.AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), ObroVik.AddIns.Common.AdxThreadInfoCheck.DialogueMode.Normal, ObroVik.AddIns.Common.DisplayModeParameters.Instance, true);
                }
                if (Active)
                {
                    saveSelection();
                }
                global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.SyncSelection, global::AddIns.Templates.Statistic.IncreaseType.Use);
            }
            base.OnRibbonButtonClick(sender, control, pressed);
        }

        /// <summary>
        /// Hiding the tab unpresses the button but leaves Reg.TheSameSelection alone. Showing the
        /// tab again therefore brings back the stored choice, provided Reg exists.
        /// </summary>
        public override void OnRibbonControlPropertyChanging(object sender, ADXRibbonPropertyChangingEventArgs e)
        {
            if (sender == adxRibbonTab && e.PropertyType == ADXRibbonControlPropertyType.Visible)
            {
                if (!(bool)e.Value)
                {
                    rbUseTheSameSelection.Pressed = false;
                }
                else if (Reg != null)
                {
                    Active = Reg.TheSameSelection;
                }
            }
            base.OnRibbonControlPropertyChanging(sender, e);
        }

        private void saveSelection()
        {
            if (!Active)
            {
                return;
            }
            AddinManager.Logger.AddMessage(" #### TheSameSelectionModule.SaveSelection");
            object selection = null;
            try
            {
                selection = ExcelApp.Selection;
                Excel.Range selectedRange = selection as Excel.Range;
                if (selectedRange != null)
                {
                    // Only a Range selection updates the address. Any other kind of selection,
                    // such as a shape, leaves the previously saved address in place.
                    restoredRangeAddress = adxRangeUtils.GetLocalAddress(selectedRange);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException(" #### TheSameSelectionModule.SaveSelection", ex);
            }
            finally
            {
                if (selection != null)
                {
                    Marshal.ReleaseComObject(selection);
                }
                selection = null;
            }
        }

        private void restoreSelection()
        {
            if (!Active)
            {
                return;
            }
            AddinManager.Logger.AddMessage(" #### TheSameSelectionModule.RestoreSelection");
            // Nothing is restored until saveSelection has stored at least one address.
            if (restoredRangeAddress == string.Empty)
            {
                return;
            }
            Excel.Range range = null;
            try
            {
                range = adxRangeUtils.GetRangeByAddressLocal(restoredRangeAddress);
                // If the stored address cannot be resolved to a range, nothing is selected.
                // Whatever range was obtained is released in the finally block.
                if (range != null)
                {
                    adxRangeUtils.SelectRange(range);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException(" #### TheSameSelectionModule.RestoreSelection", ex);
            }
            finally
            {
                if (range != null)
                {
                    Marshal.ReleaseComObject(range);
                }
                range = null;
            }
        }
    }
}
