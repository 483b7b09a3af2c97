/*
 * Detects whether the running Excel exposes a PlacePictureOverCells method, by asking the COM
 * dispatch interface of the current selection, or of the first worksheet's cells, whether it knows
 * that name. The probe needs a live workbook, so until it gets a definite answer it is retried
 * from add-in initialization, window and sheet activation, selection changes and ribbon checkbox
 * property changes. The first definite result is cached and announced once through
 * FeatureAvailable, and the next hooked event then removes every handler. A null from HasFeature
 * means nothing could be probed yet, so the caller should ask again later.
 */
using System;

using ObroVik.AddIns.Common;
using ObroVik.MSO;

namespace ObroVik.AddIns.xlPictureToCells
{
    internal class InCellPictureFeatureChecker
    {
        /// <summary>
        /// Keeps ConnectRibbonControl from subscribing to a checkbox more than once.
        /// </summary>
        bool isControlConnected = false;
        bool isDisconnected = false;
        /// <summary>
        /// Cache of the probe: once isFeatureChecked is true, isFeatureAvailable is returned
        /// without probing again.
        /// </summary>
        private bool isFeatureChecked = false;
        private bool isFeatureAvailable = false;

        /// <summary>
        /// Kept only so DisconnectEvents can unsubscribe from the same sources the constructor
        /// subscribed to.
        /// </summary>
        private ADXAddinModule addinModule;
        private ADXExcelAppEvents excelEvents;
        private ADXRibbonCheckBox ribbonCheckBox;

        /// <summary>
        /// Raised at most once, on the first non-null probe; a probe that succeeds inside the
        /// constructor raises it before anyone can subscribe.
        /// </summary>
        public event EventHandler<FeatureAvailableEventArgs> FeatureAvailable;

        public InCellPictureFeatureChecker(ADXAddinModule addinModule, ADXExcelAppEvents excelEvents)
        {
            // If the probe already succeeds here, events are never connected and the fields stay
            // unset: the checker counts as disconnected, so no later DisconnectEvents runs.
            if (HasFeature("ctor") is not null)
            {
                isDisconnected = true;
                return;
            }

            this.addinModule = addinModule;
            this.excelEvents = excelEvents;
            this.ribbonCheckBox = null;

            this.ConnectEvents(addinModule, excelEvents);
        }

        /// <summary>
        /// Once the answer is known the checkbox is left untouched; otherwise it starts unpressed
        /// and disabled, and its property changes become one more trigger for probing.
        /// </summary>
        public void ConnectRibbonControl(ADXRibbonCheckBox checkBox)
        {
            if (isDisconnected)
                return;

            if (isControlConnected)
                return;

            this.ribbonCheckBox = checkBox;
            this.ribbonCheckBox.Pressed = false;
            this.ribbonCheckBox.Enabled = false;
            this.ribbonCheckBox.PropertyChanging += this.ADXRibbonCheckBox_PropertyChanging;
            adxUtils.WriteLine("!!! ribbonCheckBox is connected");

            isControlConnected = true;
        }

        /// <summary>
        /// Nothing is cached on a null result, so the next call probes again; source only tags the
        /// log line.
        /// </summary>
        public bool? HasFeature(string source)
        {
            if (isFeatureChecked)
                return isFeatureAvailable;

            adxUtils.WriteLine($"!!! HasFeature source={source}");

            var obj = getSourceObject();
            if (obj is null)
                return null;

            // A probe that throws yields false, and that false is cached like a real answer.
            isFeatureAvailable = HasMethod(obj, "PlacePictureOverCells");
            isFeatureChecked = true;

            adxUtils.WriteLine("!!! HasFeature raise event !!!");
            FeatureAvailable?.Invoke(this, new FeatureAvailableEventArgs(isFeatureAvailable));

            return isFeatureAvailable;
        }


        /// <summary>
        /// Returns the object to probe: the selection if it is a Range, otherwise a worksheet's
        /// Cells, or null when neither is available.
        /// </summary>
        private static object getSourceObject()
        { 
            object selection = null;

            // Any exception while reading Selection is swallowed and treated as no selection.
            try
            {
                selection = XL.adxExcelUtils.Application.Selection;
            }
            catch (Exception) { }

            if (selection is null)
                return null;

            // For any non-Range selection, fall back to the Cells of the first worksheet in the
            // first workbook that has at least one.
            if (selection is not Microsoft.Office.Interop.Excel.Range)
            {
                Microsoft.Office.Interop.Excel.Workbooks workbooks = null;
                Microsoft.Office.Interop.Excel.Workbook workbook = null;
                Microsoft.Office.Interop.Excel.Sheets sheets = null;
                Microsoft.Office.Interop.Excel.Worksheet worksheet = null;

                try
                {
                    workbooks = XL.adxExcelUtils.Application.Workbooks;
                    // COM collections are 1-based here. Each intermediate object is released
                    // before its variable is reused, so only the latest ones are left for the
                    // finally block.
                    for (int i = 1; i <= workbooks.Count; i++)
                    {
                        adxUtils.ReleaseComObject(workbook);
                        workbook = null;
                        workbook = workbooks[i];
                        adxUtils.ReleaseComObject(sheets);
                        sheets = null;
                        sheets = workbook.Worksheets;
                        if (sheets.Count > 0)
                        {
                            adxUtils.ReleaseComObject(worksheet);
                            worksheet = null;
                            worksheet = sheets[1] as Microsoft.Office.Interop.Excel.Worksheet;
                            // The Cells range goes back to the caller unreleased; the finally
                            // block still releases the workbooks, workbook, sheets and worksheet
                            // wrappers.
                            return worksheet.Cells;
                        }
                    }

                    return null;
                }
                finally
                {
                    adxUtils.ReleaseComObject(workbooks);
                    adxUtils.ReleaseComObject(workbook);
                    adxUtils.ReleaseComObject(sheets);
                    adxUtils.ReleaseComObject(worksheet);
                }
            }
            else
            {
                return selection;
            }
        }


        /// <summary>
        /// Asks the object's IDispatch whether it can map methodName to a dispatch id; an HRESULT
        /// of 0 (S_OK) means the name is known. If the cast or call throws, the error is logged and
        /// result stays -1, so the answer is false.
        /// </summary>
        private bool HasMethod(object source, string methodName)
        {
            int Locale = 0x800;
            int[] DispId = new int[1];
            Guid PopFullSerial = new Guid("{00000000-0000-0000-0000-000000000000}");
            int result = -1;
            try
            {
                result = ((IDispatch)source).GetIDsOfNames(ref PopFullSerial, new string[] { methodName }, 1, Locale, DispId);
            }
            catch (Exception ex)
            {
                adxUtils.WriteLine($"!!! HasMethod produced exception: {ex.ToString()}");
            }
            return (result == 0);
        }






        /// <summary>
        /// Subscribes four retry triggers; the ribbon checkbox is added separately by
        /// ConnectRibbonControl.
        /// </summary>
        private void ConnectEvents(ADXAddinModule addinModule, ADXExcelAppEvents excelEvents)
        {
            if (isDisconnected)
                return;

            addinModule.AddinInitialize += this.AddinModule_AddinInitialize1;
            excelEvents.WindowActivate += this.ExcelEvents_WindowActivate;
            excelEvents.SheetActivate += this.ExcelEvents_SheetActivate;
            excelEvents.SheetSelectionChange += this.ExcelEvents_SheetSelectionChange;
            adxUtils.WriteLine("!!! events are connected");
        }

        /// <summary>
        /// This handler, like the others below, probes again and unsubscribes everything once the
        /// answer is no longer null.
        /// </summary>
        private void ExcelEvents_SheetActivate(object sender, object hostObj)
        {
            if (HasFeature("SheetActivate").HasValue)
                this.DisconnectEvents();
        }

        private void ExcelEvents_SheetSelectionChange(object sender, object sheet, object range)
        {
            if (HasFeature("SheetSelectionChange").HasValue)
                this.DisconnectEvents();
        }

        /// <summary>
        /// The isDisconnected guard makes this run once even though every handler calls it, and
        /// skips it after the constructor's early return, when addinModule and excelEvents were
        /// never set.
        /// </summary>
        private void DisconnectEvents()
        {
            if (isDisconnected)
                return;

            this.addinModule.AddinInitialize -= this.AddinModule_AddinInitialize1;
            this.excelEvents.WindowActivate -= this.ExcelEvents_WindowActivate;
            this.excelEvents.SheetActivate -= this.ExcelEvents_SheetActivate;
            this.excelEvents.SheetSelectionChange -= this.ExcelEvents_SheetSelectionChange;
            // The checkbox is only present if ConnectRibbonControl ran.
            if (this.ribbonCheckBox is not null)
                this.ribbonCheckBox.PropertyChanging -= this.ADXRibbonCheckBox_PropertyChanging;

            isDisconnected = true;
            adxUtils.WriteLine("!!! events are disconnected");
        }

        private void ADXRibbonCheckBox_PropertyChanging(object sender, ADXRibbonPropertyChangingEventArgs e)
        {
            if (HasFeature("PropertyChanging").HasValue)
                this.DisconnectEvents();
        }

        private void ExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            if (HasFeature("WindowActivate").HasValue)
                this.DisconnectEvents();
        }

        private void AddinModule_AddinInitialize1(object sender, EventArgs e)
        {
            if (HasFeature("AddinInitialize1").HasValue)
                this.DisconnectEvents();
        }
    }

    /// <summary>
    /// Carries the probe result to FeatureAvailable subscribers; the value is fixed at
    /// construction.
    /// </summary>
    public class FeatureAvailableEventArgs : EventArgs
    {
        public FeatureAvailableEventArgs(bool isAvailable)
        {
            FeatureAvailable = isAvailable;
        }

        public bool FeatureAvailable { get; private set; }
    }
}
