/*
 * Copies the address of the current Excel selection to the clipboard as text. The ribbon controls
 * come from the shared module instance. The two checkbox states are restored from Reg at startup
 * and written back to Reg whenever they are toggled. A ribbon click is routed to doCopy with one
 * of four relative/full-path combinations, taken either from the checkboxes or fixed by the button
 * that was pressed. doCopy reads the selection and formats each of its areas, joins them with
 * commas and puts the result on the clipboard. It then releases every COM object it obtained and
 * counts one use in the statistics.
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
    public class SelectAddressToClipboardModule : IxneNexModule
    {
        /// <summary>
        /// These properties look the ribbon controls up on IxneNexModule.ModuleInstance on every
        /// access and keep no reference of their own.
        /// </summary>
        private string productNameQuickTools
        {
            get { return IxneNexModule.ModuleInstance.productNameQuickTools; }
        }

        public ADXRibbonButton rbCopy
        {
            get { return IxneNexModule.ModuleInstance.rbCopy; }
        }

        public ADXRibbonSplitButton rsbCopy
        {
            get { return IxneNexModule.ModuleInstance.rsbCopy; }
        }

        public ADXRibbonCheckBox rcbFullPath
        {
            get { return IxneNexModule.ModuleInstance.rcbFullPath; }
        }

        public ADXRibbonCheckBox rcbRelativeReference
        {
            get { return IxneNexModule.ModuleInstance.rcbRelativeReference; }
        }

        public ADXRibbonButton rbFullPath
        {
            get { return IxneNexModule.ModuleInstance.rbFullPath; }
        }

        public ADXRibbonButton rbRelativeReference
        {
            get { return IxneNexModule.ModuleInstance.rbRelativeReference; }
        }

        public ADXRibbonButton rbFullPathAndRelativeReference
        {
            get { return IxneNexModule.ModuleInstance.rbFullPathAndRelativeReference; }
        }

        /// <summary>
        /// Reads false while the checkbox control is null, and a value set while it is null is
        /// silently dropped. RelativeReference below works the same way.
        /// </summary>
        internal bool FullPath
        {
            get { return rcbFullPath != null && rcbFullPath.Pressed; }
            set
            {
                if (rcbFullPath != null)
                {
                    rcbFullPath.Pressed = value;
                }
            }
        }

        internal bool RelativeReference
        {
            get { return rcbRelativeReference != null && rcbRelativeReference.Pressed; }
            set
            {
                if (rcbRelativeReference != null)
                {
                    rcbRelativeReference.Pressed = value;
                }
            }
        }

        public SelectAddressToClipboardModule()
        {
        }

        /// <summary>
        /// Pushes the stored Reg values into the checkboxes before the base startup logic runs, so
        /// the ribbon opens showing the choices from the last session.
        /// </summary>
        public override void OnAddinModuleAddinStartupComplete(object sender, EventArgs e)
        {
            FullPath = Reg.SelectionClipboardFullPath;
            RelativeReference = Reg.SelectionClipboardRelative;
            base.OnAddinModuleAddinStartupComplete(sender, e);
        }

        /// <summary>
        /// rbCopy follows the current checkbox states. The split button's main part copies with
        /// both options off, and each menu button uses a fixed combination. The checkboxes copy
        /// nothing; they only persist their new state. Every sender, matched or not, is passed on
        /// to the base handler.
        /// </summary>
        public override void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            if (sender == rbCopy)
            {
                doCopy(RelativeReference, FullPath);
            }
            else if (sender == rcbFullPath)
            {
                Reg.SelectionClipboardFullPath = pressed;
            }
            else if (sender == rcbRelativeReference)
            {
                Reg.SelectionClipboardRelative = pressed;
            }
            else if (sender == rsbCopy)
            {
                doCopy(false, false);
            }
            else if (sender == rbFullPath)
            {
                doCopy(false, true);
            }
            else if (sender == rbRelativeReference)
            {
                doCopy(true, false);
            }
            else if (sender == rbFullPathAndRelativeReference)
            {
                doCopy(true, true);
            }
            base.OnRibbonButtonClick(sender, control, pressed);
        }

        /// <summary>
        /// Returns nothing and never throws to the caller. Any exception outside the per-area loop
        /// is logged, and the clipboard is then left unchanged.
        /// </summary>
        private void doCopy(bool relativeReference, bool fullPath)
        {
            AddinManager.Logger.AddMessage(" #### SelectAddressToClipboardModule.DoCopy");
            object selection = null;
            Excel.Areas areas = null;
            Excel.Range firstArea = null;
            try
            {
                selection = ExcelApp.Selection;
                Excel.Range selectedRange = selection as Excel.Range;
                // A selection that is not a Range is rejected with a warning. The return still
                // runs the finally block but skips the statistics call at the end of the method.
                if (selectedRange == null)
                {
                    ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.address_to_clipboard, ObroVik.AddIns.Templates.Localization.messages.WarningSelectionIsNotRange, productNameQuickTools);
                    return;
                }

                areas = selectedRange.Areas;
                // Areas is 1-based, so item 1 is the first block of the selection. Its address
                // seeds the result string.
                firstArea = areas.get_Item(1);
                // relativeReference fills both of the first two flag arguments, so they are always
                // set together. The reference style is taken from the running application.
                string address = adxRangeUtils.AddressLocal(firstArea, relativeReference, relativeReference, adxExcelUtils.Application.ReferenceStyle, fullPath, null);
                int areaCount = areas.Count;
                // The loop starts at 2 because area 1 is already formatted. With three areas, the
                // loop appends areas 2 and 3, giving "first,second,third". With a single area it
                // does not run at all.
                for (int index = 2; index <= areaCount; index++)
                {
                    Excel.Range area = null;
                    try
                    {
                        area = areas.get_Item(index);
                        if (area != null)
                        {
                            address = string.Concat(address, ",", adxRangeUtils.AddressLocal(area, relativeReference, relativeReference, adxExcelUtils.Application.ReferenceStyle, fullPath, null));
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException(" #### SelectAddressToClipboardModule.DoCopy", ex);
                    }
                    finally
                    {
                        // Each area is released inside its own iteration, so a selection with many
                        // areas does not hold all their COM references until the end.
                        if (area != null)
                        {
                            Marshal.ReleaseComObject(area);
                        }
                        area = null;
                    }
                }
                setClipboardText(address);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException(" #### SelectAddressToClipboardModule.DoCopy", ex);
            }
            finally
            {
                if (areas != null)
                {
                    Marshal.ReleaseComObject(areas);
                }
                areas = null;
                if (firstArea != null)
                {
                    Marshal.ReleaseComObject(firstArea);
                }
                firstArea = null;
                if (selection != null)
                {
                    Marshal.ReleaseComObject(selection);
                }
                selection = null;
            }
            // Reached after a successful copy and also after a logged exception, but not after the
            // non-range warning.
            global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.AddressToClipboard, global::AddIns.Templates.Statistic.IncreaseType.Use);
        }

        private void setClipboardText(string text)
        {
            Clipboard.SetText(text);
        }
    }
}
