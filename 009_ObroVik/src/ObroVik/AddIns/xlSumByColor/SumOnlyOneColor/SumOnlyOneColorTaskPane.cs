/*
 * Runs the Excel task pane that sums cells of one chosen colour. The constructor builds an
 * OnlyOneColorPanel inside the template's inner panel and loads an SbcModel from the registry.
 * When a shared sbcController exists, the panel becomes its view. ADX pane events drive the rest:
 * before-show decides visibility from the item tag, the controller's enableTaskPane flag and the
 * remembered host window, while after-hide and the close path clear the colour range and the
 * calculation result. Address changes from the select-range controller update the view, refresh
 * the colour and recalculate when auto calculation is on. After a ribbon click with no colour cell
 * set, a single start cell is taken as the colour sample.
 */
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSumByColor.Localization;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using AdxHelper;
using System.Reflection;

using ui = ObroVik.AddIns.xlSumByColor.Localization.ui;
using strings = ObroVik.AddIns.xlSumByColor.Localization.strings;
namespace ObroVik.AddIns.xlSumByColor.SumOnlyOneColor
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs() { }
    }

    /// <summary>
    /// Carries a ColorType to handlers in a public field set by the constructor.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ColorTypeEventArgs : EventArgs
    {
        public ColorType colorType;
        public ColorTypeEventArgs(ColorType value)
        {
            colorType = value;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class TotalTypeEventArgs : EventArgs
    {
        public TotalType totalType;
        public TotalTypeEventArgs(TotalType value)
        {
            totalType = value;
        }
    }

    /// <summary>
    /// Carries an Excel Range to handlers, visible only inside the assembly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class SelectionEventArgs : EventArgs
    {
        internal Range selection;
        internal SelectionEventArgs(Range value)
        {
            this.selection = value;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class SumOnlyOneColorTaskPane : ADXExcelTaskPane, ICommonTaskPane2, ICommonTaskPane
    {
        internal Control FocusedControl;
        /// <summary>
        /// Created and loaded from the registry in createModel. After the pane hides, auto
        /// calculation is turned off and both target colours are set to -1.
        /// </summary>
        internal SbcModel _sbcModel;
        /// <summary>
        /// Built by SetAllTotalsPage during construction and returned by the View property.
        /// </summary>
        internal OnlyOneColorPanel onlyOneColorPanel;
        /// <summary>
        /// Excel selection captured when the colour item's select-range dialog opens, so it can be
        /// selected again after the dialog closes.
        /// </summary>
        RangeWrapper selectionBeforeSelectRangeDialog;
        /// <summary>
        /// Set in the finally block of the first handled DPI change; it is only read for the log
        /// line of the ribbon-triggered calculation.
        /// </summary>
        private bool dpiInitialized = false;
        private System.ComponentModel.IContainer components;
        public ObroVik.AddIns.AdxControls.TextBox textBoxRange;
        internal TaskPaneTemplate mainTemplate;
        private SelectRangeController selectRangeController;
        internal SelectRangeControllerItem selectRangeControllerItemColor;
        internal SelectRangeControllerItem selectRangeControllerItem;
        /// <summary>
        /// Used to post the delayed ribbon-triggered calculation instead of running it inside the
        /// address-change handler.
        /// </summary>
        internal AsyncDispatcher AsyncDispatcher { get; private set; }
        /// <summary>
        /// Reads the shared current controller on every access, so it can be null; createModel
        /// checks for that before registering the view.
        /// </summary>
        private sbcController Controller
        {
            get { return sbcController.CurrentInstance; }
        }

        /// <summary>
        /// Host window handle the pane was last shown for. While it is non-zero, before-show keeps
        /// the pane visible even without a ribbon tag or enableTaskPane. The close path and
        /// RemoveShownForHostTag reset it to zero.
        /// </summary>
        IntPtr shownForHost = IntPtr.Zero;
        /// <summary>
        /// Private message id posted to this pane through ADXPostMessage; on_ADXPostMessageReceived
        /// answers it by updating the container's forms.
        /// </summary>
        IntPtr msg_set_menu_visible = (IntPtr)68;

        public SumOnlyOneColorTaskPane()
        {
            
            // Created first so the dispatcher exists before any handler wired by
            // InitializeComponent can run.
            AsyncDispatcher = new AsyncDispatcher();

            adxUtils.Fix9728ToShowToolTip(this);

            InitializeComponent();

            // Needs InitializeComponent to have created the colour select-range item.
            selectRangeControllerItemColor.SelectRangeImageSprite = DPISprites.Eyedropper;

            resetDPI();

            applyLanguage();

            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

            DPIUtils.RelocateDPIManually(this, true);
            DPIUtils.DecreaseFontSize4XP(this);

            // Must run before createModel, which calls InitControlsState on the panel created
            // here.
            SetAllTotalsPage();

            // Width is the default panel width for the current DPI, and height is 500 scaled by
            // DPIUtils for that DPI.
            ClientSize = new Size(DPIUtils.GetDefaultPanelWidth(DPI), DPIUtils.GetDPISize(500, DPI));

            createModel();

            mainTemplate.BottomPanel.AdxHelpLinkNeeded += new HelpLinkNeededEventHandler(onPanelBottom_HelpLinkNeeded);

            // The template stays hidden until OnShown or the finally block of OnADXDPIChanged
            // makes it visible.
            mainTemplate.Visible = false;

            mainTemplate.AutoScrollUpdated += OnMainTemplate_AutoScrollUpdated;
        }

        /// <summary>
        /// Keeps the range text box width and the panel's scroll layout matched to template scroll
        /// changes.
        /// </summary>
        void OnMainTemplate_AutoScrollUpdated(object sender, EventArgs e)
        {
            changeSizes();
            onlyOneColorPanel.DoAutoScrollUpdated();
        }

        /// <summary>
        /// Hides the template while Excel rescales for a new DPI; OnADXDPIChanged shows it again.
        /// </summary>
        override protected void OnADXBeforeDPIChanged()
        {
            base.OnADXBeforeDPIChanged();
            if (mainTemplate != null)
            {
                mainTemplate.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the icon, rescales controls with ResetDPI and resizes the text box. The finally
        /// block shows the template and marks DPI as initialized even if a step throws.
        /// </summary>
        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);

            try
            {
                resetDPI();

                this.ResetDPI(dpi, dpiFactor, true, false);

                changeSizes();
            }
            finally
            {
                if (mainTemplate != null)
                {
                    mainTemplate.Visible = true;
                }

                dpiInitialized = true;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (mainTemplate != null)
            {
                mainTemplate.Visible = true;
            }
        }

        /// <summary>
        /// Reloads the pane icon at 16 pixels scaled to the current DPI, so it must run again after
        /// each DPI change.
        /// </summary>
        private void resetDPI()
        {
            Icon = new Icon(AddinImages.sum_one_color_all_16_64, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
        }

        private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            e.Link = strings.ProductHelpLinkOneColor;
        }

        /// <summary>
        /// Sets the caption, the placeholder and the tooltips from localized resources. Fix8231 is
        /// given the new ToolTip together with the text box it describes.
        /// </summary>
        private void applyLanguage()
        {
            Text = ui.SumOneColorTaskPaneCaption;
            textBoxRange.Placeholder = ObroVik.AddIns.Templates.Localization.ui.SelectRangePlaceholder;
            selectRangeControllerItemColor.SelectRangeTooltip = ui.SelectCellColorToolTip;

            ToolTip t = new ToolTip();
            t.SetToolTip(this.textBoxRange, ObroVik.AddIns.Templates.Localization.ui.buttonSelectRangeTooltip);
            t.Active = true;
            adxUtils.Fix8231(t, textBoxRange);
        }

        /// <summary>
        /// Message 1160 hides the pane before default processing. After default processing, the
        /// task panes manager's notify message with WParam 4 enables the window when LParam is
        /// non-zero and disables it when LParam is zero. That step is skipped if no handle exists
        /// yet.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 1160)
            {
                Hide();
            }
            
            base.WndProc(ref m);

            if (m.Msg == XlTaskPanesManager.NotifyMessage)
            {
                if (m.WParam.ToInt32() == 4)
                {
                    if (this.IsHandleCreated)
                    {
                        WinAPI.EnableWindow(this.Handle, m.LParam != IntPtr.Zero);
                    }
                }
            }
        }

        /// <summary>
        /// Stretches the range text box to the template content width less its left offset and the
        /// default right indent. For example, content width 300, left 10 and indent 8 give a width
        /// of 282.
        /// </summary>
        public void changeSizes()
        {
            textBoxRange.Size = new Size(mainTemplate.ContentWidth - (textBoxRange.Left) - DPIUtils.GetDefaultPanelRightIndent(DPI), textBoxRange.Height);
        }

        private void onMainTemplate_SizeChanged(object sender, EventArgs e)
        {
            changeSizes();
        }

        #region Pages
        /// <summary>
        /// Makes the panel's colour text box the editor of the colour select-range item,
        /// initializes the panel with this pane, then docks it to fill the template's inner panel.
        /// </summary>
        internal OnlyOneColorPanel SetAllTotalsPage()
        {
            adxUtils.WriteLine("!!! OnlyOneColorPanel.");
            onlyOneColorPanel = new OnlyOneColorPanel();
            adxUtils.WriteLine("!!! Setting RangeEditor");
            selectRangeControllerItemColor.RangeEditor = onlyOneColorPanel.textBoxCellColor;
            adxUtils.WriteLine("!!! OnlyOneColorPanel. Initializing");
            onlyOneColorPanel.Initialize(this);
            adxUtils.WriteLine("!!! OnlyOneColorPanel. Positioning");
            this.mainTemplate.InnerPanel.Controls.Add(onlyOneColorPanel);
            onlyOneColorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            adxUtils.WriteLine("!!! OnlyOneColorPanel. Done");
            return onlyOneColorPanel;
        }
        #endregion

        public ADXAddinModule AddIn
        {
            get { return ADXAddinModule.CurrentInstance; }
        }

        internal OnlyOneColorPanel View
        {
            get
            {
                return onlyOneColorPanel;
            }
        }

        private void on_Load(object sender, EventArgs e)
        {
            adxUtils.WriteLine("@@@ SumAllColorsTaskPane_Load ");
        }

        /// <summary>
        /// Loads saved settings and sets the panel's initial control state. It registers the panel
        /// as the controller's view only when a controller instance already exists.
        /// </summary>
        private void createModel()
        {
            _sbcModel = new SbcModel();
            _sbcModel.RegistryLoad();

            onlyOneColorPanel.InitControlsState();

            if (Controller != null)
            {
                SetCurrentIsbcView();
            }
        }

        /// <summary>
        /// Moves keyboard focus back to the Excel host window; nothing happens when no host handle
        /// is known.
        /// </summary>
        private void returnFocusToHost()
        {
            if (HostHandle != IntPtr.Zero)
            {
                WinAPI.SetFocus(HostHandle);
            }
        }

        private void on_VisibleChanged(object sender, EventArgs e)
        {
            adxUtils.WriteLine("@@@ on_VisibleChanged");
            // workaround to avoid incorrect window state on non-first Shwon after ADXBeforeInWindowDeactivate
            if (RegionState == ADXRegionState.InWindowDeactivate)
            {
                returnFocusToHost();
            }
        }

        // ADXAfterTaskPaneHide:

        private void on_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
        {
            // The save handler is attached only while the pane is visible, so saves made while it
            // is hidden are ignored.
            AddinManager.Getinstance().events.WorkbookAfterSave -= on_WorkbookAfterSave;
            adxUtils.WriteLine("@@@ on_ADXAfterTaskPaneHide");

            // workaround to avoid incorrect window state
            returnFocusToHost();

            // Turns off auto calculation and clears the colour range and both target colours, so
            // the next show starts with no colour chosen.
            _sbcModel.AutoCalculation = false;

            selectRangeControllerItemColor.SetRange(null, true);
            _sbcModel.TargetBackgroundExcelColor = -1;
            _sbcModel.TargetFontExcelColor = -1;

            Controller.ClearCalcResult();

            // Persists the controller state; after-show saves with true and this path saves with
            // false.
            sbcController.CurrentInstance.RegistrySave(false);
        }

        // ADXBeforeTaskPaneShow:

        private void on_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            adxUtils.WriteLine("@@@ on_ADXBeforeTaskPaneShow");

            // The close path hides the inner panel, so it is made visible again on every show.
            mainTemplate.InnerPanel.Visible = true;
            onlyOneColorPanel.Visible = true;

            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);

            try
            {
                // A RemoveShownForHostTag forgets the remembered host, so only a ribbon tag or
                // enableTaskPane can make the pane visible this time.
                if (this.Item.Tag == XlTaskPanesManager.RemoveShownForHostTag)
                {
                    shownForHost = IntPtr.Zero;
                }

                // The pane is visible when the ribbon opened it, when the controller asked for it,
                // or when it was already shown for a host window.
                bool visibility = this.Item.Tag == XlTaskPanesManager.ShownFromRibbonTag
                    || Controller.enableTaskPane || (shownForHost != IntPtr.Zero);
                this.Visible = visibility;

                if (visibility)
                {
                    Text = ui.SumAllColorsTaskPaneCaption;

                    // init
                    if (onlyOneColorPanel != null)
                    {
                        onlyOneColorPanel.InitControlsState();
                    }
                }
            }
            finally
            {
                // Consumes the one-time request flags whatever happened above, so a later show
                // needs a fresh request. The first visible show records the current host handle.
                Controller.enableTaskPane = false;
                this.Item.Tag = null;
                if ((shownForHost == IntPtr.Zero) && Visible)
                {
                    shownForHost = HostHandle;
                }
            }

            // Only a visible pane checks its user size, refreshes the bottom panel and listens for
            // workbook saves.
            if (Visible)
            {
                XlTaskPanesManager.CheckTaskPaneUserSize(this, 0);

                mainTemplate?.BottomPanel?.UpdateState();

                AddinManager.Getinstance().events.WorkbookAfterSave += on_WorkbookAfterSave;
            }
        }

        /// <summary>
        /// Handles saves only when this pane's host is Excel's active window. It resets the
        /// selected range with AutoExpand turned off for the reset, then restores the caller's
        /// AutoExpand value.
        /// </summary>
        private void on_WorkbookAfterSave(object sender, object workbook, bool success)
        {
            IntPtr activeWindowHandle = adxExcelUtils.GetActiveWindowHandle(adxExcelUtils.Application.excelApp);
            if (HostHandle == activeWindowHandle)
            {
                var ctrlItem = selectRangeControllerItem;
                if (ctrlItem.SelectedRange != null)
                {
                    bool AutoExpand = ctrlItem.SelectOptions.AutoExpand;
                    ctrlItem.SelectOptions.AutoExpand = false;
                    ctrlItem.SelectedRange.Reset(ctrlItem.SelectOptions);
                    ctrlItem.SelectOptions.AutoExpand = AutoExpand;
                }
            }
        }

        /// <summary>
        /// Waits 100 ms on a separate STA thread before setting focus, so the pane can finish
        /// showing; setActiveControl then marshals the call to the UI thread.
        /// </summary>
        private void setActiveControlAsync()
        {
            Thread workerThread = new Thread(() =>
            {
                System.Threading.Thread.Sleep(100);
                setActiveControl();
            });
            workerThread.SetApartmentState(ApartmentState.STA);
            workerThread.Start();
        }

        /// <summary>
        /// When called from the worker thread, it calls itself again through Invoke so the focus
        /// change runs on the control's thread.
        /// </summary>
        private void setActiveControl()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(setActiveControl));
                return;
            }
            if (onlyOneColorPanel != null)
            {
                onlyOneColorPanel.SetShownFocus();
            }
        }

        /// <summary>
        /// Stores the pane position in the controller and saves it before focus is set
        /// asynchronously.
        /// </summary>
        private void on_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            adxUtils.WriteLine("@@@ on_ADXAfterTaskPaneShow");
            Controller.TaskPanePosition = this.Item.Position;
            sbcController.CurrentInstance.RegistrySave(true);
            Text = ui.SumOneColorTaskPaneCaption;

            setActiveControlAsync();
        }

        private void on_Shown(object sender, EventArgs e)
        {
            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
        }

        /// <summary>
        /// Only the private menu-visible message is handled, and only when the container is an
        /// ExcelPaneContainer.
        /// </summary>
        private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            if (e.WParam == msg_set_menu_visible)
            {
                if (ContainerControl != null && ContainerControl is ExcelPaneContainer)
                {
                    (ContainerControl as ExcelPaneContainer).UpdateForms(this.Handle);
                }
                return;
            }
        }

        /// <summary>
        /// Makes the ADX host place this pane in an ExcelPaneContainer, which the post-message
        /// handler relies on.
        /// </summary>
        protected override Type GetContainerControlType()
        {
            return typeof(ExcelPaneContainer);
        }

        private void SetCurrentIsbcView()
        {
            if (onlyOneColorPanel != null)
            {
                sbcController.CurrentInstance.View = onlyOneColorPanel;
            }
        }

        private void on_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {
            XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
        }

        private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            DoProcessUserClosesTaskPane();
        }

        void ICommonTaskPane.ProcessUserClosesTaskPane()
        {
            DoProcessUserClosesTaskPane();
        }

        /// <summary>
        /// Shared by the close button and ICommonTaskPane. It forgets the host so before-show will
        /// not reopen the pane by itself, clears and shows an empty result, empties both ranges,
        /// and detaches the controller's view. It then hides the inner panel.
        /// </summary>
        void DoProcessUserClosesTaskPane()
        {
            adxUtils.WriteLine("@@@ on_ADXCloseButtonClick");

            shownForHost = IntPtr.Zero;
            Controller.enableTaskPane = false;
            Controller.ClearCalcResult();
            Controller.ShowCalcResult();
            selectRangeControllerItem.SetRange(null, true);
            selectRangeControllerItemColor.SetRange(null, true);
            Controller.View = null;

            mainTemplate.InnerPanel.Visible = false;
            this.Refresh();
        }

        /// <summary>
        /// Each activation redisplays the controller's current calculation result.
        /// </summary>
        private void on_Activated(object sender, EventArgs e)
        {
            adxUtils.WriteLine("@@@ on_Activated");
            Controller.ShowCalcResult();
        }

        private void on_Deactivate(object sender, EventArgs e)
        {
            adxUtils.WriteLine("@@@ on_Deactivate");
            Controller.FocusExcelSheet();
        }

        /// <summary>
        /// Refreshes the controller's view when it has an item, and stops if no view is attached,
        /// as after a close. A colour item change updates the panel colour. A main range change
        /// recalculates when auto calculation is on and the range is valid.
        /// </summary>
        private void selectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            if (Controller.HasItem)
            {
                Controller.UpdateIsbcView();
            }

            if (Controller.View == null)
            {
                return;
            }

            if (e.Item == selectRangeControllerItemColor)
            {
                onlyOneColorPanel.DoColorChange();
            }

            if (e.Item == selectRangeControllerItem)
            {
                if ((Controller.Model.AutoCalculation) && (e.Item.Valid))
                {
                    Controller.CalculateCurrentSelection(e.Item);
                }                

                // After a ribbon click with no colour chosen yet, a start range of exactly one
                // cell becomes the colour sample.
                if (Controller.RibbonClicked)
                {
                    try
                    {
                        var rr1 = selectRangeControllerItemColor.GetRange();
                        // A non-null range means a colour cell is already set; it is only
                        // released.
                        if (rr1 == null)
                        {
                            var rr = selectRangeControllerItem.ParentController.GetStartRange();
                            if (rr != null)
                            {
                                if (rr.CellsCount() == 1)
                                {
                                    // Excel's automatic colour index. A font with any other index
                                    // means the cell has an explicit font colour.
                                    int xlColorIndexAutomatic = -4105;
                                    int currFontCI = xlColorIndexAutomatic;
                                    BindingFlags getFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;

                                    // Excel 2007-
                                    if ((int)adxExcelUtils.Application.appVersion <= 12)
                                    {
                                        // For application version 12 or lower, Interior and Font
                                        // are late-bound on the range itself through InvokeMember.
                                        var rrI = (Interior)rr.GetType().InvokeMember("Interior", getFlags, null, rr, new object[0]);
                                        var rrF = (Microsoft.Office.Interop.Excel.Font)rr.GetType().InvokeMember("Font", getFlags, null, rr, new object[0]);
                                        try
                                        {
                                            currFontCI = Convert.ToInt32(rrF.ColorIndex);
                                            int currInteriorCI = Convert.ToInt32(rrI.ColorIndex);
                                        }
                                        finally
                                        {
                                            if (rrI != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rrI);
                                            }
                                            if (rrF != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rrF);
                                            }
                                        }
                                    }
                                    else // Excel 2010+
                                    {
                                        // Newer versions read through DisplayFormat, which gives
                                        // the formatting as displayed, including conditional
                                        // formats.
                                        object cDispFmt = rr.GetType().InvokeMember("DisplayFormat", getFlags, null, rr, new object[0]);
                                        var ccI = (Interior)cDispFmt.GetType().InvokeMember("Interior", getFlags, null, cDispFmt, new object[0]);
                                        var ccF = (Microsoft.Office.Interop.Excel.Font)cDispFmt.GetType().InvokeMember("Font", getFlags, null, cDispFmt, new object[0]);
                                        try
                                        {
                                            currFontCI = Convert.ToInt32(ccF.ColorIndex);
                                            int currInteriorCI = Convert.ToInt32(ccI.ColorIndex);
                                        }
                                        finally
                                        {
                                            // Each COM object obtained above is released here
                                            // whether or not reading the colour index throws.
                                            if (cDispFmt != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(cDispFmt);
                                            }
                                            if (ccI != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(ccI);
                                            }
                                            if (ccF != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(ccF);
                                            }
                                        }
                                    }

                                    // Sets the sample cell as the colour range, then updates the
                                    // panel's colour from it.
                                    selectRangeControllerItemColor.SetRange(rr, true);
                                    onlyOneColorPanel.DoColorChange();

                                    // For example, a font index of 3 selects the Font tab and sets
                                    // ColorType.Font, while -4105 falls through to Background.
                                    if (currFontCI != xlColorIndexAutomatic)
                                    {
                                        Controller.Model.CurrentColorType = ColorType.Font;
                                        onlyOneColorPanel.tabControl.ActiveTab = onlyOneColorPanel.tabFont;
                                    }
                                    else
                                    {
                                        Controller.Model.CurrentColorType = ColorType.Background;
                                        onlyOneColorPanel.tabControl.ActiveTab = onlyOneColorPanel.tabBackground;
                                    }
                                    // Calculation is posted through the dispatcher with a delay
                                    // argument of 1000 instead of running inline.
                                    AsyncDispatcher.PostCallback("CalculateCurrentSelection RibbonClicked", delegate(object param)
                                    {
                                        adxUtils.WriteLine("@@@ Controller.CalculateCurrentSelection(e.Item) RibbonClicked 10 000 dpiInitialized=" + dpiInitialized.ToString());
                                        Controller.CalculateCurrentSelection(e.Item);
                                    }, null, 1000);
                                }

                                // The start range is released whether or not it was a single cell.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rr);
                            }
                        }
                        else
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rr1);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the ribbon sampling is logged and not rethrown.
                        AddinManager.Logger.AddException("selectRangeController_ItemAddressChanged", ex);
                    }
                }
            }
        }

        /// <summary>
        /// For the colour item, the current Excel selection is saved and selection-change events on
        /// the main item are turned off, so picking a colour does not change the summed range. The
        /// pane is disabled for any select-range dialog.
        /// </summary>
        private void selectRangeController_BeforeShowSelectRangeDialog(object sender, ShowSelectRangeDialogEventArgs e)
        {
            if (e.Item == selectRangeControllerItemColor)
            {
                Range _selection = null;
                try
                {
                    _selection = adxExcelUtils.Application.excelApp.Selection as Range;
                    selectionBeforeSelectRangeDialog = new RangeWrapper(_selection, false);
                }
                catch
                {
                }
                finally
                {
                    if (_selection != null)
                    {
                        // The wrapper is built with the selection before this COM reference is
                        // released.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_selection);
                    }
                }
                selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = false;
            }
            adxUtils.EnableControl(this, false);
        }

        /// <summary>
        /// Reverses the before-dialog steps: re-enables selection events, restores the saved
        /// selection and enables the pane.
        /// </summary>
        private void selectRangeController_AfterShowSelectRangeDialog(object sender, ShowSelectRangeDialogEventArgs e)
        {
            if (e.Item == selectRangeControllerItemColor)
            {
                selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = true;
                selectionBeforeSelectRangeDialog.Select(false);
            }
            adxUtils.EnableControl(this, true);
        }

        /// <summary>
        /// The pane stays disabled while a cell is being edited and is enabled again by
        /// ADXAfterCellEdit.
        /// </summary>
        private void SumOnlyOneColorTaskPane_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {
            adxUtils.EnableControl(this, false);
        }

        private void SumOnlyOneColorTaskPane_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {
            adxUtils.EnableControl(this, true);
        }

        #region ICommonTaskPane2 Members

        /// <summary>
        /// Hides the panel while the pane is dragged; the show path sets it visible again.
        /// </summary>
        protected override void OnADXBeforeDrag()
        {
            onlyOneColorPanel.Visible = false;
            this.Refresh();
        }

        /// <summary>
        /// Invokes the non-public disconnect method of the select-range controller through
        /// reflection, when the controller exists.
        /// </summary>
        public void CloseConnections()
        {
            if (selectRangeController != null)
            {
                selectRangeController.GetType().InvokeMember("disconnect",
                    BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic,
                    null, selectRangeController, new Object[] { });

            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container only when called with disposing set to true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
