/*
 * Task-pane control that lists each visible workbook and its visible worksheets in a checkable
 * tree and shows values for the current Excel selection per sheet. From it the user can edit that
 * value across checked sheets, undo edits, move back and forward through visited ranges, and paste
 * aggregate formulas, values or copied blocks from checked sheets into a chosen destination. Excel
 * events call UpdateCellAddress; a changed ActiveRange restarts timerUpdateContent, whose tick
 * posts UpdateContentTree to rebuild nodes and refill values. Flag fields raised around the
 * control's own edits, selections and pastes stop those changes from scheduling further refreshes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using AdxHelper;
using ObroVik.NativeMethods;
using Point = System.Drawing.Point;

namespace ObroVik.AddIns.xlCellInspector
{

    public partial class ContentView : UserControl
    {
        /// <summary>
        /// Chooses the axis along which per-sheet results are laid out: Horizontal moves each next
        /// block to the right, Vertical moves it down. Both doPasteAgregateFunctionByRange and
        /// doPasteSpecial read it.
        /// </summary>
        public enum PasteDirection
        {
            Horizontal,
            Vertical
        }
        /// <summary>
        /// Created lazily by whichever posting helper runs first and disposed in Dispose; delayed
        /// UI work such as label text, tree refresh and focus goes through it.
        /// </summary>
        private AsyncDispatcher asyncDispatcher = null;
		/// <summary>
		/// Raised while the control itself writes node values or rebuilds the tree, so
		/// onTreeContent_NodeValueChanged ignores those writes instead of committing them to every
		/// checked sheet.
		/// </summary>
		private bool internalUpdateContent = false;
		/// <summary>
		/// Raised while the control itself selects cells in Excel (tree navigation, pastes). While
		/// it is set, the ActiveRange setter skips UpdateContent, and the paste handlers schedule a
		/// single refresh themselves afterwards.
		/// </summary>
		private bool internalSelect = false;
		/// <summary>
		/// Set by the back and forward handlers so the next UpdateContentTree does not push the
		/// address reached by navigation back onto the history; UpdateContentTree clears it on
		/// every run.
		/// </summary>
		private bool historyAction = false;
		/// <summary>
		/// True from the moment the value editor opens until a value is committed; if it is still
		/// true when the editor hides, the previewed text on checked sheets is reverted. While it
		/// is true, row undo buttons are hidden.
		/// </summary>
		private bool cancelEdit = false;
        /// <summary>
        /// Cleared by syncTreeSelection while it moves the tree focus to match Excel, so that
        /// programmatic focus change does not start timerSelectionChange and select a range back in
        /// Excel.
        /// </summary>
        private bool raiseFocusedChanged = true;
        /// <summary>
        /// Cleared while the control writes cells (commit, undo, pastes) so onExcel_SheetChange and
        /// onExcel_SheetActivate do not schedule a refresh for changes the control made itself;
        /// each writer sets it back in a finally block.
        /// </summary>
        private bool raiseSheetChange = true;
		/// <summary>
		/// Layout direction for by-range aggregate pastes, set when the user opens the vertical or
		/// horizontal results submenu.
		/// </summary>
		private PasteDirection direction = PasteDirection.Horizontal;
		/// <summary>
		/// Visited-range history; its PositionChanged and ItemsChanged events keep the back and
		/// forward buttons enabled in step with it.
		/// </summary>
		private HistoryManager history = new HistoryManager();
		/// <summary>
		/// Full absolute address of the last selection taken by UpdateCellAddress;
		/// UpdateContentTree pushes it onto the history unless the refresh came from navigation.
		/// </summary>
		private string activeCellAddressFull;
        /// <summary>
        /// Set for the duration of a paste so UpdateCellAddress returns false at once and the
        /// selection changes made by the paste do not replace ActiveRange mid-operation.
        /// </summary>
        private bool disableUpdateRange = false;
        NativeMethods.CustomHook callWndProcHook = null;

        /// <summary>
        /// The open paste-special drop-down, if any; openDropDown closes it before creating
        /// another, and the menu click handler closes it before pasting.
        /// </summary>
        ToolStripDropDown dropPopup = null;
        private CellWrapper activeRange = null;
        /// <summary>
        /// CellWrapper for the current Excel selection. Assigning a different wrapper schedules a
        /// debounced tree refresh (unless internalSelect is set), closes any open editor so it does
        /// not write into the new range, and posts the label text as the quoted LocalAddress, or
        /// empty text for null. Assigning the same reference does nothing.
        /// </summary>
        internal CellWrapper ActiveRange
        {
            get {return this.activeRange;}
            set {
                if (value != this.activeRange)
                {
                    if (!internalSelect)
                        this.UpdateContent();
                    this.treeContent.HideEditor(true, false);
                    this.activeRange = value;
                    this.setLabelTextAsync(this.activeRange != null ? string.Format("\"{0}\"", this.activeRange.LocalAddress) : "");
                }
            }
        }
        #region DPI implementation
        /// <summary>
        /// Mode flag from the constructor. When true, only the first cell of a selection is
        /// tracked, values are editable and aggregates go to one cell; when false, tooltips, help
        /// link and menus switch to their range variants and the value editor is refused.
        /// </summary>
        private bool firstCellOnly = true;
        /// <summary>
        /// Chosen in the range-mode aggregate menu: true routes a function click to
        /// doPasteAgregateFunction, false to doPasteAgregateFunctionByRange. showContextMenu resets
        /// it to true every time the menu opens.
        /// </summary>
        private bool pasteAgregateToOneCell = true;
        /// <summary>
        /// -1 means no explicit DPI has been set, so the DPI property falls back to DPIUtils.DPI.
        /// </summary>
        private int dpi = -1;
        private float dpiFactor = 1;
        #endregion DPI implementation

        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnNames;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnValues;
        private System.Windows.Forms.Timer timerUpdateContent;
        private System.Windows.Forms.Timer timerSelectionChange;
        private ObroVik.AddIns.AdxControls.Panel panelTop;
        private ObroVik.AddIns.AdxControls.Panel panelToolbar;
        internal ObroVik.AddIns.AdxControls.Button buttonPasteFormula;
        internal ObroVik.AddIns.AdxControls.Button buttonPasteValue;
        private ObroVik.AddIns.AdxControls.Label labelCellAddress;
        private ObroVik.AddIns.AdxControls.ContextMenu contextMenuPasteFormula;
        internal ObroVik.AddIns.AdxControls.Button buttonPasteHorisontal;
        internal ObroVik.AddIns.AdxControls.Button buttonPasteVertical;
        private ObroVik.AddIns.AdxControls.LineSeparator separatorMiddle;
        internal ObroVik.AddIns.Templates.TaskPaneTemplate mainTemplate;
        internal ObroVik.AddIns.AdxControls.Table treeContent;
        private ObroVik.AddIns.AdxControls.ContextMenu contextMenuHistory;
        internal ObroVik.AddIns.AdxControls.Button buttonForwardPopup;
        internal ObroVik.AddIns.AdxControls.Button buttonForward;
        internal ObroVik.AddIns.AdxControls.Button buttonBackPopup;
        internal ObroVik.AddIns.AdxControls.Button buttonBack;
        private ObroVik.AddIns.AdxControls.LineSeparator lineSeparatorLeft;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnUndo;
        private ObroVik.AddIns.AdxControls.Button buttonUndo;
        private ObroVik.AddIns.AdxControls.ContextMenu contextMenuPasteFormulaRange;
        private ObroVik.AddIns.AdxControls.ContextMenuGroup contextMenuGroupOneCell;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemToOneCell;
        private ObroVik.AddIns.AdxControls.ContextMenuGroup contextMenuGroupByRange;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemResultsVertical;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemResultsHorizontal;
        
        /// <summary>
        /// Order matters here: InitializeComponent creates the controls that the mode, images,
        /// tooltips and DPI sizes are applied to, and the history events are hooked before
        /// UpdateHistoryButtons sets the initial enabled state of back and forward.
        /// </summary>
        public ContentView(bool _firstCellOnly = true)
        {
            this.InitializeComponent();
            firstCellOnly = _firstCellOnly;
            this.mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            this.mainTemplate.BottomPanel.AdxHelpLinkNeeded += new HelpLinkNeededEventHandler(this.onBottomPanel_HelpLinkNeeded);
            initImages();
            applyLanguage();
            resetDPI();
            this.labelCellAddress.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelCellAddress.Style.Normal.Font = new System.Drawing.Font("Segoe UI", 15F, FontStyle.Regular);
            this.labelCellAddress.Style.Normal.ForeColor = Color.FromArgb(0x33, 0x66, 0x99);
            this.labelCellAddress.Text = string.Empty;
            this.history.PositionChanged +=
                new EventHandler<HistoryEventArgs>(this.onHistory_PositionChanged);
            this.history.ItemsChanged += this.onHistory_ItemsChanged;
            // A per-row undo button is attached to the values column;
            // onTreeContent_NeedShowButtonsForNode decides on which rows it appears and
            // onTreeContent_ColumnButtonClick handles it. The toolbar undo-all button starts
            // hidden until EnableUndoButton finds saved values.
            var btn = new ObroVik.AddIns.AdxControls.Button();
            btn.ImageSprite = DPISprites.Undo;
            this.tableColumnValues.Buttons.Add(btn);
            btn.SetTooltip(Localization.ui.buttonUndo);
            this.buttonUndo.Visible = false;
            UpdateHistoryButtons();
        }


        /// <summary>
        /// Places the undo-all button at the right edge of the toolbar, level with and sized like
        /// the back button; with a 284-pixel toolbar and a 24-pixel button it lands at x = 260.
        /// Undocking it first is what lets the explicit location take effect.
        /// </summary>
        void resetButtonUndoLocation()
        {
            this.buttonUndo.Dock = DockStyle.None;
            this.buttonUndo.Size = buttonBack.Size;
            this.buttonUndo.Location = new Point(this.panelToolbar.Width - this.buttonUndo.Width, this.buttonBack.Top);
        }



        /// <summary>
        /// Assigns the DPI-aware sprites to toolbar buttons and range-menu items; called once from
        /// the constructor.
        /// </summary>
        private void initImages()
        {
            this.buttonPasteHorisontal.ImageSprite = DPISprites.Insert_in_line;
            this.buttonPasteVertical.ImageSprite = DPISprites.Insert_in_column;
            this.buttonPasteFormula.ImageSprite = DPISprites.Sum_of_formulas;
            this.buttonPasteValue.ImageSprite = DPISprites.Sum_of_values;
            this.buttonBack.ImageSprite = DPISprites.Back;
            this.buttonForward.ImageSprite = DPISprites.Forward;
            this.buttonUndo.ImageSprite = DPISprites.Undo_all;
            this.contextMenuItemToOneCell.ImageSprite = DPISprites.Agregate_to_cell;
            this.contextMenuItemResultsVertical.ImageSprite = DPISprites.Agregate_to_column;
            this.contextMenuItemResultsHorizontal.ImageSprite = DPISprites.Agregate_to_row;
        }
        /// <summary>
        /// Sets tooltips for the chosen mode. The range-menu captions are set only in range mode,
        /// because only that mode ever shows contextMenuPasteFormulaRange.
        /// </summary>
        private void applyLanguage()
        {
            if (firstCellOnly)
            {
                this.buttonPasteFormula.SetTooltip(Localization.ui.buttonPasteAgrFormulasHint);
                this.buttonPasteValue.SetTooltip(Localization.ui.buttonPasteAgrValuesHint);
                this.buttonBack.SetTooltip(Localization.ui.buttonBack);
                this.buttonForward.SetTooltip(Localization.ui.buttonForward);
                this.buttonPasteHorisontal.SetTooltip(Localization.ui.buttonPasteHorizontalHint);
                this.buttonPasteVertical.SetTooltip(Localization.ui.buttonPasteVerticalHint);
            }
            else
            {
                this.buttonPasteFormula.SetTooltip(Localization.ui.buttonPasteAgrFormulasHintRange);
                this.buttonPasteValue.SetTooltip(Localization.ui.buttonPasteAgrValuesHintRange);
                contextMenuGroupOneCell.Text = Localization.ui.groupLabelOneCell;
                contextMenuGroupByRange.Text = Localization.ui.groupLabelByRange;
                contextMenuItemToOneCell.Text = Localization.ui.menuItemOneCell;
                contextMenuItemResultsHorizontal.Text = Localization.ui.menuItemEachRangeHoriz;
                contextMenuItemResultsVertical.Text = Localization.ui.menuItemEachRangeVert;

                this.buttonBack.SetTooltip(Localization.ui.buttonBackRange);
                this.buttonForward.SetTooltip(Localization.ui.buttonForwardRange);
                this.buttonPasteHorisontal.SetTooltip(Localization.ui.buttonPasteHorizontalHintRange);
                this.buttonPasteVertical.SetTooltip(Localization.ui.buttonPasteVerticalHintRange);
            }
            this.buttonUndo.SetTooltip(Localization.ui.buttonUndoAll);
        }

        /// <summary>
        /// Focuses the tree after delay milliseconds through the shared dispatcher rather than
        /// immediately, creating the dispatcher on first use.
        /// </summary>
        internal void AsyncSetFocusToTree(int delay)
        {
            if (this.asyncDispatcher == null)
            {
                this.asyncDispatcher = new AdxHelper.AsyncDispatcher();
            }
            this.asyncDispatcher.PostCallback(new AdxHelper.AsyncHandler((object param) =>
            {
                this.treeContent.Focus();
            }), null, delay);
        }
        /// <summary>
        /// Defers the label update by 50 ms so it runs after the current event handler has
        /// returned; the dispatcher is created on first use.
        /// </summary>
        private void setLabelTextAsync(string text)
        {
            if (this.asyncDispatcher == null)
            {
                this.asyncDispatcher = new AdxHelper.AsyncDispatcher();
            }
            this.asyncDispatcher.PostCallback(new AdxHelper.AsyncHandler((object param) =>
            {
                this.setLabelText(text);
            }), null, 50);
        }

        /// <summary>
        /// Turns off auto-size and fills the space above the toolbar: width is the parent width
        /// minus the left margin on both sides, height is panelTop minus panelToolbar. At the
        /// design sizes 88 − 42 gives 46 pixels. Without a parent only the text changes.
        /// </summary>
        private void setLabelText(string text)
        {
            this.labelCellAddress.Text = text;
            this.labelCellAddress.AutoSize = false;
            if (this.labelCellAddress.Parent != null)
                this.labelCellAddress.Size = new Size(
                    this.labelCellAddress.Parent.Width - this.labelCellAddress.Left * 2,
                    this.panelTop.Height - this.panelToolbar.Height);
        }

        #region DPI implementation
        /// <summary>
        /// Returns the explicit DPI when one was set, otherwise the system value from DPIUtils;
        /// setting a new value re-applies every scaled size through resetDPI, and setting the same
        /// value is ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
            set
            {
                if (this.dpi == value)
                    return;
                this.dpi = value;
                resetDPI();
            }
        }

        /// <summary>
        /// Only stored; it is handed to menus and menu items when they are built or reset, so a
        /// change affects the next menu shown rather than the current layout.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get { return dpiFactor; }
            set
            {
                if (this.dpiFactor == value)
                    return;
                this.dpiFactor = value;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x02000000; // To eliminate flickering of the buttons
                return createParams;
            }
        }

        /// <summary>
        /// Rescales the fixed layout sizes for the current DPI through DPIUtils.GetDPISize. The
        /// tree's minimum height is three default rows, so three rows stay visible however small
        /// the pane gets.
        /// </summary>
        private void resetDPI()
        {
            this.mainTemplate.ToolBarPanelHeight = DPIUtils.GetDPISize(88, DPI);
            this.mainTemplate.BottomPanel.Height = DPIUtils.GetDPISize(44, DPI);
            this.panelTop.Height = DPIUtils.GetDPISize(88, DPI);
            this.panelToolbar.Height = DPIUtils.GetDPISize(42, DPI);
            this.treeContent.MinimumSize = new Size(0, DPIUtils.GetDPISize(this.treeContent.StyleRow.DefaultHeight, DPI) * 3);
            this.tableColumnNames.MinimumWidth = DPIUtils.GetDPISize(30, DPI);
            this.tableColumnNames.Width = DPIUtils.GetDPISize(65, DPI);
        }
        #endregion DPI implementation
        /// <summary>
        /// Picks the owner window for warning boxes: for an appVersion of 14 or lower the Excel
        /// main window, otherwise this control's parent.
        /// </summary>
        private WindowWrapper getMessageOwner()
        {
            if ((int)adxExcelUtils.Application.appVersion <= 14)
                return new WindowWrapper(adxExcelUtils.Application.MainWindowHandle);
            else
                return new WindowWrapper(this.Parent.Handle);
        }

        /// <summary>
        /// Builds a change fingerprint by concatenating the first-column text of every node
        /// depth-first; a workbook Book1 with sheets Sheet1 and Sheet2 gives "Book1Sheet1Sheet2".
        /// UpdateContentTree compares the old and new strings to decide whether the shown tree must
        /// be replaced. Null values add nothing.
        /// </summary>
        private string getNodesHashMap(TableNodesList nodes)
        {
            string res = "";
            foreach (TableNode node in nodes)
            {
                res += node.GetValue(0)?.ToString();
                if (node.HasChilds)
                    res += getNodesHashMap(node.Nodes);
            }
            return res;
        }

        /// <summary>
        /// Returns the current selection as a Range, or only its top-left cell when singleCell is
        /// true, in which case the full selection object is released here. A selection that is not
        /// a range is released and null is returned. The caller owns the returned range and must
        /// release it.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range getSelection(bool singleCell)
        {
            object dyn = adxExcelUtils.Application.excelApp.Selection;
            if (dyn != null)
            {
                Microsoft.Office.Interop.Excel.Range dynRange = dyn as Microsoft.Office.Interop.Excel.Range;
                if (dynRange != null)
                {
                    if (singleCell)
                    {
                        var res = adxRangeUtils.GetCells(dynRange, 1, 1);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(dynRange);
                        return res;
                    }
                    else
                        return dynRange;
                }
                else
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(dyn);
            }
            return null;
        }

        /// <summary>
        /// Callers pass whether any sheet is checked; the editor is also closed so it does not stay
        /// open over rows whose state just changed.
        /// </summary>
        internal void EnableToolbarPanel(bool enable)
        {
            this.panelToolbar.Enabled = enable;
            this.treeContent.HideEditor(true, false);
        }

        /// <summary>
        /// Same lazy dispatcher creation as the other posting helpers; used by the tree refresh and
        /// the window hook callback.
        /// </summary>
        private void PostCallback(AsyncHandler handler, object param, int delay)
        {
            if (asyncDispatcher == null)
            {
                asyncDispatcher = new AsyncDispatcher();
            }
            asyncDispatcher.PostCallback(handler, param, delay);
        }
        /// <summary>
        /// Back and forward are enabled only while the history has entries in that direction.
        /// </summary>
        private void UpdateHistoryButtons()
        {
            this.buttonBack.Enabled = this.history.HasBackItems;
            this.buttonForward.Enabled = this.history.HasForwardItems;
        }
        /// <summary>
        /// Reads the Excel selection and makes it the ActiveRange. Returns false when a paste has
        /// disabled updates or when the selection has the same LocalAddress as the current wrapper,
        /// which lets selection handlers fall back to syncTreeSelection. Returns true otherwise,
        /// including when the selection is not a range (ActiveRange becomes null) or the host is
        /// not Excel. The COM range is released in every path.
        /// </summary>
        internal bool UpdateCellAddress()
        {
            if (this.disableUpdateRange)
                return false;
            bool res = true;
            _Application xlApp = AddinManager.Getinstance().Module.HostApplication as _Application;
            if (xlApp != null)
            {
                Microsoft.Office.Interop.Excel.Range dynRange = null;
                try
                {
                    dynRange = xlApp.Selection as Microsoft.Office.Interop.Excel.Range;
                    if (dynRange != null)
                    {
                        CellWrapper ActiveRange_ = new CellWrapper(dynRange, firstCellOnly);
                        // Same address means nothing new to show; returning early keeps the
                        // existing wrapper and does not restart the refresh timer.
                        if (ActiveRange != null && ActiveRange.LocalAddress == ActiveRange_.LocalAddress)
                            return false;
                        ActiveRange = ActiveRange_;
                        // Kept so the next UpdateContentTree can push this address onto the
                        // history.
                        activeCellAddressFull = ActiveRange.FullAddressAbsolute;
                    }
                    else
                        ActiveRange = null;
                }
                finally
                {
                    if (dynRange != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(dynRange);
                }
            }
            return res;
        }
        /// <summary>
        /// Posts the rebuild with a 50 ms delay so it runs after the current Excel or timer event
        /// has returned.
        /// </summary>
        private void UpdateContentTreeAsync()
        {
            this.PostCallback(
                new AsyncHandler((object param) =>
                {
                    this.UpdateContentTree();
                }
                ), null, 50);
        }
#region Init UI

        /// <summary>
        /// Rebuilds the workbook and sheet tree and refills values. A fresh detached node list is
        /// built from Excel and swapped in only when the name fingerprint changed; then
        /// UpdateValuesIterator runs over whatever nodes are shown, the combo items are replaced,
        /// the toolbar is enabled from the checked count, the undo button is re-evaluated and the
        /// focused row is synced with the active sheet.
        /// </summary>
        private void UpdateContentTree()
        {
            Workbooks workbooks = null;
            Windows windows = null;
            Sheets sheets = null;
            object worksheet = null;
            object Wb = null;
            Workbook wbActive = null;
            // Taken before anything changes, so it describes the tree the user currently sees.
            string hashmap_Old = getNodesHashMap(this.treeContent.Nodes);
            SetUndoCheckedNodesIterator iteratorUndo = new SetUndoCheckedNodesIterator(true);
            this.treeContent.NodesIterator.DoOperation(iteratorUndo);
            ArrayList loadNamesList = new ArrayList();
            // ScanCheckOperation gathers keys made of workbook name plus sheet name from the
            // current tree; they decide below which rebuilt sheet rows start unchecked.
            ScanCheckOperation iteratorLoadNames = new ScanCheckOperation(false);
            this.treeContent.NodesIterator.DoOperation(iteratorLoadNames);
            loadNamesList = iteratorLoadNames.chList;
            TableNodesList nodes = new TableNodesList(this.treeContent, null);



            internalUpdateContent = true;
            treeContent.BeginLoadNodes();
            // Excel events are switched off for the rebuild and the previous setting is restored
            // in finally, even when a COM call throws.
            bool prevEnableEvents = adxExcelUtils.Application.excelApp.EnableEvents;
            if (prevEnableEvents)
                adxExcelUtils.Application.excelApp.EnableEvents = false;
            // Navigation-triggered refreshes skip this so Back and Forward do not add entries; the
            // flag is consumed here whatever its value.
            if (!historyAction && !string.IsNullOrEmpty(this.activeCellAddressFull))
                this.history.Put(new RangeWrapper(this.activeCellAddressFull));
            historyAction = false;
            string activeBook = null;
            try
            {
                workbooks = adxExcelUtils.Application.excelApp.Workbooks;
                wbActive = adxExcelUtils.Application.excelApp.ActiveWorkbook;
                activeBook = wbActive?.Name;

                // Detached so building and swapping nodes does not start the selection timer; it
                // is re-attached in the outer finally.
                treeContent.FocusedNodeChanged -= new TableFocusedNodeChangedEventHandler(this.onTreeContent_FocusedNodeChanged);
                for (int i = 1; i <= workbooks.Count; i++)
                {
                    Workbook workbook = null;
                    try
                    {
                        workbook = workbooks[i];
                        if (workbook != null)
                        {
                            try
                            {
                                bool visible = false;
                                windows = workbook.Windows;
                                // A workbook is listed only if its first window is visible, so
                                // workbooks with hidden windows are left out; the window object is
                                // released right after the check.
                                if (windows != null && windows.Count > 0)
                                {
                                    Window window;
                                    if ((window = windows[1]) != null && window.Visible)
                                    {
                                        visible = true;
                                    }
                                    if (window != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
                                        window = null;
                                    }
                                }
                                if (visible)
                                {
                                    TableNode nodeWb = nodes.Add(workbook.Name);
                                    TableNode nodeWs = null;
                                    sheets = workbook.Sheets;
                                    for (int w = 1; w <= sheets.Count; w++)
                                    {
                                        try
                                        {
                                            worksheet = sheets[w];
                                            // Only worksheets (not chart sheets) whose visibility
                                            // is xlSheetVisible get a node; hidden and very hidden
                                            // sheets are skipped.
                                            if (worksheet != null && worksheet is Worksheet && (worksheet as _Worksheet).Visible == XlSheetVisibility.xlSheetVisible)
                                            {
                                                nodeWs = nodeWb.Nodes.Add();
                                                // The sheet name is read by late binding on the
                                                // generic sheet object returned by the Sheets
                                                // collection.
                                                var wsName = (string)worksheet.GetType().InvokeMember("Name",
                                                System.Reflection.BindingFlags.GetProperty,
                                                Type.DefaultBinder, worksheet, null);
                                                nodeWs.SetValue(this.tableColumnNames, wsName);
                                                // A sheet whose workbook+sheet key was in the
                                                // scanned list is left unchecked; every other sheet,
                                                // including one seen for the first time, starts
                                                // checked. Book1 with Sheet1 listed as "Book1Sheet1"
                                                // keeps Sheet1 unchecked while a new Sheet3 comes in
                                                // checked.
                                                if ((worksheet is _Worksheet) && (loadNamesList.IndexOf(workbook.Name + wsName) < 0)) nodeWs.Checked = true;
                                            }
                                        }
                                        finally
                                        {
                                            if (worksheet != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                                                worksheet = null;
                                            }
                                        }
                                    }
                                    // Only the active workbook is expanded; the others keep the
                                    // default state of a new node.
                                    if (workbook.Name == activeBook) nodeWb.Expanded = true;
                                }
                                // continue still runs the finally blocks below, so the
                                // per-workbook COM objects are released before the next index.
                                continue;
                            }
                            finally
                            {
                                if (worksheet != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                                    worksheet = null;
                                }
                                if (windows != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(windows);
                                    windows = null;
                                }
                                if (sheets != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(sheets);
                                    sheets = null;
                                }
                                if (Wb != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(Wb);
                                    Wb = null;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (workbook != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                        }
                        workbook = null;
                    }
                }
                // The new list replaces the shown nodes only when the names differ; otherwise it
                // is dropped and the existing nodes keep their check, selection and undo state.
                // The history is given the names of the top-level nodes, which are the workbooks.
                if (hashmap_Old != getNodesHashMap(nodes))
                {
                    this.treeContent.Nodes.Clear();
                    this.treeContent.Nodes.Add(nodes);
                    this.history.Invalidate(nodes.Select(node => node.GetText(this.tableColumnNames)).ToList());
                }

                // Values are read into whatever nodes are now shown, for the current ActiveRange,
                // and the value column's drop-down items are replaced with the values the iterator
                // gathered.
                UpdateValuesIterator iteratorUpdateValues = new UpdateValuesIterator(this.ActiveRange, firstCellOnly);
                this.treeContent.NodesIterator.DoOperation(iteratorUpdateValues);
                this.tableColumnValues.Items.Clear();
                this.tableColumnValues.Items.AddRange(iteratorUpdateValues.Values);

                // Counts checked nodes with the same iterator the paste methods use; the toolbar
                // is enabled only when that count is above zero.
                var iteratorChecked = new CheckedNodesIterator(1);
                this.treeContent.NodesIterator.DoOperation(iteratorChecked);
                this.EnableToolbarPanel(iteratorChecked.CheckedNodes.Count > 0);
            }
            finally
            {
                if (workbooks != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(workbooks);
                    workbooks = null;
                }
                if (wbActive != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wbActive);
                }
                wbActive = null;
                treeContent.FocusedNodeChanged += new TableFocusedNodeChangedEventHandler(this.onTreeContent_FocusedNodeChanged);
                treeContent.EndLoadNodes();
                internalUpdateContent = false;
                adxExcelUtils.Application.excelApp.EnableEvents = prevEnableEvents;
                EnableUndoButton();
            }
            // Runs after the finally so the tree and its FocusedNodeChanged handler are fully
            // restored before the focused row is moved to the active sheet.
            syncTreeSelection();
        }

		/// <summary>
		/// Debounces refresh requests: each call restarts timerUpdateContent, so a burst of events
		/// leads to one rebuild once the timer interval (the WinForms default of 100 ms, since the
		/// designer sets none) passes without another call.
		/// </summary>
		internal void UpdateContent()
        {
            if (this.timerUpdateContent.Enabled)
                this.timerUpdateContent.Stop();
			this.timerUpdateContent.Start();
		}
        private void updateRangeLimits(System.Collections.Generic.List<TableNode> nodes)
        {
        }

#endregion Init UI


#region TreeContent events

        /// <summary>
        /// Workbook rows (level 0) are drawn green; sheet rows whose CellWrapper reports Protected
        /// are drawn grey, matching the editor and undo code that leave protected sheets alone.
        /// </summary>
        private void onTreeContent_BeforeDrawNode(object sender, ObroVik.AddIns.AdxControls.TableDrawNodeEventArgs e)
        {
            if (e.Node == null)
                return;

            if (e.Node.Level == 0)
            {
                e.Style.ChangeForeColor(Color.FromArgb(0x21, 0x76, 0x47));
            }
            else if (e.Node.Level == 1 && e.Node.Tag != null && (e.Node.Tag as CellWrapper).Protected)
            {
                e.Style.ChangeForeColor(Color.FromArgb(0x6d, 0x6d, 0x6d));
            }
        }

        /// <summary>
        /// Debounces tree navigation through the 50 ms timerSelectionChange, so only the last
        /// focused row is selected in Excel when the user moves quickly through rows; ignored while
        /// syncTreeSelection moves the focus itself.
        /// </summary>
        private void onTreeContent_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
			if (!this.raiseFocusedChanged)
				return;

            if (this.timerSelectionChange.Enabled)
                this.timerSelectionChange.Stop();
            this.timerSelectionChange.Start();
        }

        /// <summary>
        /// When the toggled row is part of a multi-row selection, the same check state is applied
        /// to every selected sheet row and those rows are kept selected. The toolbar is then
        /// enabled or disabled from the new checked count.
        /// </summary>
        private void onTreeContent_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            if ((this.treeContent.SelectedNodes != null) && (this.treeContent.SelectedNodes.Count > 1) && this.treeContent.SelectedNodes.Contains(e.Node))
            {
                this.treeContent.SelectedNodes.ForEach((item) => { if (item.Level == 1) { item.Checked = e.Checked; item.Selected = true; } });
            }
            var iteratorChecked = new CheckedNodesIterator(1);
            this.treeContent.NodesIterator.DoOperation(iteratorChecked);
            this.EnableToolbarPanel(iteratorChecked.CheckedNodes.Count > 0);
        }
        /// <summary>
        /// The editor is refused in range mode, while a focus change is still waiting on its timer,
        /// on workbook rows and on protected sheets. When allowed, cancelEdit is raised so an
        /// editor closed without a commit reverts the preview, and typing is hooked to preview the
        /// text on every checked sheet.
        /// </summary>
        private void onTreeContent_BeforeEditorShown(object sender, TableEditorEventArgs e)
        {
            if (!firstCellOnly)
            {
                e.Cancel = true;
                return;
            }
            if (this.timerSelectionChange.Enabled)
            {
                e.Cancel = true;
                return;
            }
            if (e.Node.Level == 0)
            {
                e.Cancel = true;
                return;
            }
            if (e.Node.Tag != null && (e.Node.Tag as CellWrapper).Protected)
            {
                e.Cancel = true;
                return;
            }
            this.cancelEdit = true;
            SetUndoCheckedNodesIterator iteratorUndo = new SetUndoCheckedNodesIterator(false);
            this.treeContent.NodesIterator.DoOperation(iteratorUndo);
            // The handler is attached to the edit control of each editor shown; its text changes
            // drive updateCheckedNodes.
            e.EditControl.TextChanged += new EventHandler(onEditControl_TextChanged);
        }

        /// <summary>
        /// Only the combo-box editor is previewed, which matches the combo-box type of the values
        /// column.
        /// </summary>
        private void onEditControl_TextChanged(object sender, EventArgs e)
        {
            if (sender is AdxControls.ComboBox)
                this.updateCheckedNodes((sender as AdxControls.ComboBox).Text);
        }

        /// <summary>
        /// Commits a user edit in the values column: the edited row is checked so it is included,
        /// the text is written to all checked sheets, and cancelEdit is cleared so the following
        /// AfterEditorHide keeps the result. Null values and the control's own writes are ignored.
        /// </summary>
        private void onTreeContent_NodeValueChanged(object sender, TableValueChangedEventArgs e)
        {
            if (e.Column == tableColumnValues)
            {
                if (this.internalUpdateContent)
                    return;
                if (e.NewValue != null)
                {
                    e.Node.Checked = true;
                    this.commitCheckedNodes(e.NewValue.ToString());
                    this.cancelEdit = false;
                }
            }
        }

        /// <summary>
        /// Still true only when no value was committed before the editor closed; the previewed
        /// values are then rolled back.
        /// </summary>
        private void onTreeContent_AfterEditorHide(object sender, EventArgs e)
        {
            if (this.cancelEdit)
                this.revertCheckedNodes();
        }

        /// <summary>
        /// Shows the per-row undo button on sheet rows that hold a saved previous value in the
        /// hidden undo column, and hides it on every row while an edit is in progress.
        /// </summary>
        private void onTreeContent_NeedShowButtonsForNode(object sender, TableShowButtonsEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                e.Show = false;
                return;                
            }
            if (e.Node.GetValue(this.tableColumnUndo) != null && !this.cancelEdit)
            {
                e.Show = true;
                return;
            }
            e.Show = false;            
        }

        /// <summary>
        /// Restores one sheet's previous value: the saved text in column 2, the hidden undo column,
        /// goes back into column 1 and into the sheet's first cell, then column 2 is cleared so the
        /// button disappears. Protected sheets are skipped. raiseSheetChange and
        /// internalUpdateContent keep this write from triggering a refresh or a commit.
        /// </summary>
        private void onTreeContent_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
        {
            if (e.Node.Level == 1)
            {
                var wrapper = e.Node.Tag as CellWrapper;
                if (!wrapper.Protected)
                {
                    try
                    {
                        this.raiseSheetChange = false;
                        var undoVal = e.Node.GetValue(2).ToString();
                        this.internalUpdateContent = true;
                        e.Node.SetValue(1, undoVal);
                        wrapper.ValueFirstCell = undoVal;
                        e.Node.SetValue(2, null);
                        this.internalUpdateContent = false;
                        this.EnableUndoButton();
                    }
                    finally
                    {
                        this.raiseSheetChange = true;
                    }
                }
            }
        }

#endregion TreeContent events

#region Common events

        /// <summary>
        /// Stopping the timer makes each burst of requests produce a single rebuild.
        /// </summary>
        private void onTimerUpdateContent_Tick(object sender, EventArgs e)
        {
            this.timerUpdateContent.Stop();
            this.UpdateContentTreeAsync();
        }
        /// <summary>
        /// Selects in Excel the range behind the focused row: a sheet row uses its own wrapper, a
        /// workbook row uses its first sheet, and a workbook with no sheets does nothing.
        /// internalSelect is raised around Select so a resulting ActiveRange change does not
        /// restart the refresh timer, and the range is recorded in history. Focus returns to the
        /// tree if it was lost.
        /// </summary>
        private void onTimerSelectionChange_Tick(object sender, EventArgs e)
        {
            this.timerSelectionChange.Stop();
            if (this.treeContent.FocusedNode == null)
                return;
            TableNode node = null;
            if (this.treeContent.FocusedNode.Level == 1)
                node = this.treeContent.FocusedNode;
            else if ((this.treeContent.FocusedNode.Level == 0) && (this.treeContent.FocusedNode.HasChilds))
                node = this.treeContent.FocusedNode.FirstNode;
            if (node != null)
            {
                var activeRange_ = node.Tag as CellWrapper;
                if (activeRange_ != null)
                {
                    internalSelect = true;
                    activeRange_.Select();
                    this.history.Put(activeRange_.Wrapper);
                    internalSelect = false;
                }
            }
            if (!this.treeContent.Focused)
                this.treeContent.Focus();
        }
        
        /// <summary>
        /// historyAction is set before selecting so the refresh that follows does not record this
        /// step as a new history entry.
        /// </summary>
        private void onButtonBack_Click(object sender, System.EventArgs e)
		{
			historyAction = true;
			var range = this.history.Back(1);
			if (range != null)
				range.Select(false);
		}

		/// <summary>
		/// Same as the back handler, one step forward.
		/// </summary>
		private void onButtonForward_Click(object sender, EventArgs e)
		{
			historyAction = true;
			var range = this.history.Forward(1);
			if (range != null)
				range.Select(false);
		}

		/// <summary>
		/// The item Tag holds the step count built by showHistoryMenu: positive for back, negative
		/// for forward, so a Tag of −2 becomes Forward(2) and 3 becomes Back(3).
		/// </summary>
		private void onHistoryItem_Click(object sender, System.EventArgs e)
		{
			if (sender is ObroVik.AddIns.AdxControls.ContextMenuItem)
			{
				var item = sender as ObroVik.AddIns.AdxControls.ContextMenuItem;
				this.historyAction = true;
                RangeWrapper range = null;
				if ((int)item.Tag < 0)
					range = this.history.Forward(-(int)item.Tag);
				else
					range = this.history.Back((int)item.Tag);
				if (range != null)
					range.Select(false);
			}
		}
        /// <summary>
        /// The three range-mode items share contextMenuPasteFormula as their drop-down, so each
        /// opening records which mode the following function click uses; this one sends the result
        /// to a single cell.
        /// </summary>
        private void onContextMenuItemToOneCell_DropDownOpened(object sender, EventArgs e)
        {
            this.contextMenuPasteFormula.ResetDPI(DPI, DPIFactor, true);
            pasteAgregateToOneCell = true;
        }
        /// <summary>
        /// Per-sheet results, laid out down a column.
        /// </summary>
        private void onContextMenuItemResultsVertical_DropDownOpened(object sender, EventArgs e)
        {
            this.contextMenuPasteFormula.ResetDPI(DPI, DPIFactor, true);
            pasteAgregateToOneCell = false;
            direction = PasteDirection.Vertical;
        }
        /// <summary>
        /// Per-sheet results, laid out along a row.
        /// </summary>
        private void onContextMenuItemResultsHorizontal_DropDownOpened(object sender, EventArgs e)
        {
            this.contextMenuPasteFormula.ResetDPI(DPI, DPIFactor, true);
            pasteAgregateToOneCell = false;
            direction = PasteDirection.Horizontal;
        }
        
        /// <summary>
        /// Pastes the chosen aggregate as a value. In single-cell mode the one-cell path is always
        /// taken; in range mode the submenu last opened decides. internalSelect is held during the
        /// paste so its selection changes do not schedule refreshes, and one refresh is scheduled
        /// afterwards only if the paste reports a change.
        /// </summary>
        private void onMenuValueItem_Click(object sender, System.EventArgs e)
        {
            bool haveChanges = false;
            if (sender is ObroVik.AddIns.AdxControls.ContextMenuItem)
            {
                try
                {
                    internalSelect = true;
                    AgregateFunction function = (sender as ObroVik.AddIns.AdxControls.ContextMenuItem).Tag as AgregateFunction;
                    if (pasteAgregateToOneCell || firstCellOnly)
                        haveChanges = this.doPasteAgregateFunction(function, true);
                    else
                        haveChanges = this.doPasteAgregateFunctionByRange(function, this.direction, true);
                }
                finally
                {
                    internalSelect = false;
                    if (haveChanges)
                        this.UpdateContent();
                }
            }
        }

        /// <summary>
        /// Same flow as the value handler, but the aggregate stays in the destination as a formula.
        /// </summary>
        private void onMenuFormulaItem_Click(object sender, System.EventArgs e)
        {
            bool haveChanges = false;
            if (sender is ObroVik.AddIns.AdxControls.ContextMenuItem)
            {
                try
                {
                    internalSelect = true;
                    AgregateFunction function = (sender as ObroVik.AddIns.AdxControls.ContextMenuItem).Tag as AgregateFunction;
                    if (pasteAgregateToOneCell || firstCellOnly)
                        haveChanges = this.doPasteAgregateFunction(function, false);
                    else
                        haveChanges = this.doPasteAgregateFunctionByRange(function, this.direction, false);                    
                }
                finally
                {
                    internalSelect = false;
                    if(haveChanges)
                        this.UpdateContent();
                }
            }
        }

        /// <summary>
        /// Shared by the formula and value buttons; showContextMenu wires each item's click
        /// according to which button was pressed.
        /// </summary>
        private void onCommonToolbarPopupButton_Click(object sender, System.EventArgs e)
        {
            showContextMenu(sender as ObroVik.AddIns.AdxControls.Button);
        }

        private void onButtonHistoryPopup_Click(object sender, System.EventArgs e)
        {
            showHistoryMenu(sender as ObroVik.AddIns.AdxControls.Button);
        }

        /// <summary>
        /// Opens the paste-special drop-down for a vertical layout under the button.
        /// </summary>
        private void onButtonPasteVerticalPopup_Click(object sender, System.EventArgs e)
        {
            openDropDown(sender as Control, PasteDirection.Vertical);
        }
        /// <summary>
        /// Opens the paste-special drop-down for a horizontal layout under the button.
        /// </summary>
        private void onButtonPasteHorisontalPopup_Click(object sender, System.EventArgs e)
        {
            openDropDown(sender as Control, PasteDirection.Horizontal);
        }

        /// <summary>
        /// The drop-down is closed before pasting so it does not stay over Excel during the range
        /// dialog; direction and paste type come from the menu that raised the event.
        /// </summary>
        private void onMenuOfficePaste_MenuButtonClick(object sender, MenuEventArgs e)
        {
            bool haveChanges = false;
            try
            {
                internalSelect = true;
                dropPopup.Close();
                haveChanges = this.doPasteSpecial(e.Direction, e.PasteType);
            }
            finally
            {
                internalSelect = false;
                if (haveChanges)
                    this.UpdateContent();
            }
        }
        /// <summary>
        /// Undo-all: for each checked, unprotected sheet row that holds a saved value, the saved
        /// text is written back to the row and the sheet's first cell and then cleared. The undo
        /// button is re-evaluated and raiseSheetChange restored in finally.
        /// </summary>
        private void onButtonUndo_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.raiseSheetChange = false;
                var iteratorUndo = new CheckedNodesIterator(1);
                this.treeContent.NodesIterator.DoOperation(iteratorUndo);
                iteratorUndo.CheckedNodes.ForEach(node =>
                {
                    if (node.Level == 1)
                    {
                        var wrapper = node.Tag as CellWrapper;
                        if (!wrapper.Protected && node.GetValue(2) != null)
                        {
                            var undoVal = node.GetValue(2).ToString();
                            this.internalUpdateContent = true;
                            node.SetValue(1, undoVal);
                            wrapper.ValueFirstCell = undoVal;
                            node.SetValue(2, null);
                            this.internalUpdateContent = false;
                        }
                    }
                });
            }
            finally
            {
                this.EnableUndoButton();
                this.raiseSheetChange = true;
            }
        }

#endregion Common Event

#region History

        /// <summary>
        /// The help link follows the mode, so range mode opens its own help page.
        /// </summary>
        private void onBottomPanel_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            if (firstCellOnly)
                e.Link = Localization.strings.ProductHelpLink;
            else
                e.Link = Localization.strings.ProductHelpLinkRange;
        }

        /// <summary>
        /// Both history events only refresh the back and forward buttons.
        /// </summary>
        private void onHistory_PositionChanged(object sender, HistoryEventArgs e)
        {
            this.UpdateHistoryButtons();
        }

        private void onHistory_ItemsChanged(object sender, EventArgs e)
        {
            this.UpdateHistoryButtons();
        }

#endregion History

        /// <summary>
        /// The undo-all button is visible only while one or more rows hold an undo value, as found
        /// by GetUndoNodesIterator.
        /// </summary>
        private void EnableUndoButton()
        {
            var iteratorUndo = new GetUndoNodesIterator();
            this.treeContent.NodesIterator.DoOperation(iteratorUndo);
            this.buttonUndo.Visible = iteratorUndo.UndoNodes.Count > 0;
        }

        /// <summary>
        /// Moves the tree's selection and focus to the row of the active workbook and sheet. Names
        /// are read first and the COM objects released before the tree is touched. If that row
        /// already belongs to a multi-row selection, the selection is left alone so a group of
        /// selected sheets survives switching between them. raiseFocusedChanged is lowered
        /// meanwhile so the focus change does not select a range back in Excel.
        /// </summary>
        private void syncTreeSelection()
        {
            string activeBook = null;
            string activeSheet = null;
            Workbook activeWorkbook = null;
            object activeWorksheet = null;
            try
            {
                activeWorkbook = adxExcelUtils.Application.excelApp.ActiveWorkbook;
                activeBook = activeWorkbook?.Name;
                activeWorksheet = adxExcelUtils.Application.excelApp.ActiveSheet;
                if (activeWorksheet != null)
                    activeSheet = (string)activeWorksheet.GetType().InvokeMember("Name",
                        System.Reflection.BindingFlags.GetProperty,
                        Type.DefaultBinder, activeWorksheet, null);
            }
            finally
            {
                if (activeWorkbook != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(activeWorkbook);
                }
                activeWorkbook = null;
                if (activeWorksheet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(activeWorksheet);
                }
                activeWorksheet = null;
            }
            // Nothing changes when there is no active workbook or the active sheet's name could
            // not be read.
            if (!string.IsNullOrEmpty(activeBook) && !string.IsNullOrEmpty(activeSheet))
            {
                this.raiseFocusedChanged = false;
                try
                {
                    for (int i = 0; i < this.treeContent.Nodes.Count; i++)
                    {
                        TableNode bookNode = this.treeContent.Nodes[i];
                        if (bookNode.GetValue(0).ToString() == activeBook)
                        {
                            foreach (TableNode sheetNode in bookNode.Nodes)
                            {
                                if (sheetNode.GetValue(0).ToString() == activeSheet)
                                {
                                    if ((this.treeContent.SelectedNodes != null) && (this.treeContent.SelectedNodes.Count > 1) && this.treeContent.SelectedNodes.Contains(sheetNode))
                                    {
                                        break;
                                    }
                                    else {
                                        this.treeContent.SelectedNodes = null;
                                        sheetNode.Selected = true;
                                        sheetNode.Focused = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    this.raiseFocusedChanged = true;
                }
            }
        }

        /// <summary>
        /// Previews typed text on the checked rows. NodeValueChanged is detached so these writes
        /// are not treated as commits, and re-attached in finally.
        /// </summary>
        private void updateCheckedNodes(string text)
        {
            this.treeContent.NodeValueChanged -= new TableValueChangedEventHandler(this.onTreeContent_NodeValueChanged);
            try
            {
                UpdateCheckedNodesIterator iteratorUpdate = new UpdateCheckedNodesIterator(text);
                this.treeContent.NodesIterator.DoOperation(iteratorUpdate);
            }
            finally
            {
                this.treeContent.NodeValueChanged += new TableValueChangedEventHandler(this.onTreeContent_NodeValueChanged);
            }
        }

        /// <summary>
        /// Writes the committed text through CommitCheckedNodesIterator, adds it to the drop-down
        /// list if it is new so it can be picked again, and updates the undo button;
        /// NodeValueChanged and raiseSheetChange are both suppressed meanwhile.
        /// </summary>
        private void commitCheckedNodes(string text)
        {
            this.treeContent.NodeValueChanged -= new TableValueChangedEventHandler(this.onTreeContent_NodeValueChanged);
            this.raiseSheetChange = false;
            try
            {
                CommitCheckedNodesIterator iteratorCommit = new CommitCheckedNodesIterator(text);
                this.treeContent.NodesIterator.DoOperation(iteratorCommit);
                if (!tableColumnValues.Items.Contains(text))
                    tableColumnValues.Items.Add(text);
                this.EnableUndoButton();
            }
            finally
            {
                this.treeContent.NodeValueChanged += new TableValueChangedEventHandler(this.onTreeContent_NodeValueChanged);
                this.raiseSheetChange = true;
            }
        }

        /// <summary>
        /// Rolls the preview back with RevertCheckedNodesIterator, then runs
        /// SetUndoCheckedNodesIterator(true), the same call UpdateContentTree makes before
        /// rescanning.
        /// </summary>
        private void revertCheckedNodes()
        {
            this.treeContent.NodeValueChanged -= new TableValueChangedEventHandler(this.onTreeContent_NodeValueChanged);
            try
            {
                RevertCheckedNodesIterator iteratorRevert = new RevertCheckedNodesIterator();
                this.treeContent.NodesIterator.DoOperation(iteratorRevert);
                SetUndoCheckedNodesIterator iteratorUndo = new SetUndoCheckedNodesIterator(true);
                this.treeContent.NodesIterator.DoOperation(iteratorUndo);
                this.EnableUndoButton();
            }
            finally
            {
                this.treeContent.NodeValueChanged += new TableValueChangedEventHandler(this.onTreeContent_NodeValueChanged);
            }
        }

        private void doSwapCells(TableNode node1, TableNode node2)
        {
            var cell1 = node1.Tag as CellWrapper;
            var cell2 = node2.Tag as CellWrapper;
            if (cell1 != null && cell2 != null)
            {
                internalUpdateContent = true;
                try
                {
                    var tmp = cell1.FormulaFirstCell;
                    cell1.FormulaFirstCell = cell2.FormulaFirstCell;
                    node1.SetValue(1, cell2.FormulaFirstCell);
                    cell2.FormulaFirstCell = tmp;
                    node2.SetValue(1,tmp);
                }
                finally
                {
                    internalUpdateContent = false;
                }
            }
        }

        #region Internal methods

        /// <summary>
        /// Calls action for each window of wb, 1-based as in the Excel collection, until it returns
        /// false. Each window is released right after its callback, so action must not keep the
        /// reference; the collection is released at the end.
        /// </summary>
        private void EnumWorkbookWindows(_Workbook wb, Func<Window, bool> action)
        {
            Windows wndwCol = wb.Windows;
            if (wndwCol != null)
            {
                for (int wi = 1; wi <= wndwCol.Count; wi++)
                {
                    Window wnd = wndwCol[wi];
                    if (wnd != null)
                    {
                        bool proceed = action(wnd);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wnd);
                        if (!proceed)
                            break;
                    }
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(wndwCol);
            }
        }

        /// <summary>
        /// Calls action for each open workbook until it returns false; each workbook is released
        /// right after its callback and the collection at the end, so action must not keep the
        /// reference.
        /// </summary>
        private void EnumWorkbooks(_Application xlApp, Func<_Workbook, bool> action)
        {
            Workbooks wbCol = xlApp.Workbooks;
            if (wbCol != null)
            {
                for (int i = 1; i <= wbCol.Count; i++)
                {
                    Workbook wb = wbCol[i];
                    if (wb != null)
                    {
                        bool proceed = action(wb);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
                        if (!proceed)
                            break;
                    }
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(wbCol);
            }
        }
        /// <summary>
        /// True when every window of wb is minimized, and also when it has no windows. The scan
        /// stops at the first window that is not minimized: windows [minimized, normal] end at the
        /// second with false.
        /// </summary>
        private bool IsWorkbookMinimized(_Workbook wb)
        {
            bool? minimized = null;
            EnumWorkbookWindows(wb, window =>
            {
                minimized = window.WindowState == XlWindowState.xlMinimized;
                if (minimized.HasValue && !minimized.Value)
                    return false;
                return true;
            });
            if (!minimized.HasValue)
                return true;
            return minimized.Value;
        }
        /// <summary>
        /// Minimizing is applied to every window; any other state is applied to the first window
        /// only, because the callback then returns false.
        /// </summary>
        private void SetWorkbookState(_Workbook wb, XlWindowState state)
        {
            EnumWorkbookWindows(wb, window =>
            {
                window.WindowState = state;
                return state == XlWindowState.xlMinimized;
            });
        }
        /// <summary>
        /// Climbs from node to its level-0 ancestor, whose first column holds the workbook name,
        /// and runs action on the first open workbook with that name. A null node or null name does
        /// nothing.
        /// </summary>
        private void getWorkbookByNode(TableNode node, Action<_Workbook> action)
        {
            for (; node != null && node.Level > 0; node = node.ParentNode)
                ;
            if (node != null)
            {
                var bookName = node.GetValue(0)?.ToString();
                if (bookName != null)
                {
                    EnumWorkbooks(adxExcelUtils.Application.excelApp, wb =>
                    {
                        if (wb.Name == bookName)
                        {
                            action?.Invoke(wb);
                            return false;
                        }
                        return true;
                    });
                }
            }
        }
        /// <summary>
        /// Writes one aggregate formula over the current cell of every checked sheet into a
        /// destination cell the user picks, optionally turning it into a value. Returns false when
        /// nothing was done (no checked rows, no range selection, dialog closed, out of memory) and
        /// true otherwise, which tells the caller to refresh.
        /// </summary>
        private bool doPasteAgregateFunction(AgregateFunction function, bool pasteAsValue)
        {
            // If every window of the focused row's workbook is minimized, its first window is
            // restored so the dialog and selection have a visible window to work with.
            this.getWorkbookByNode(this.treeContent.FocusedNode, wb =>
            {
                if (this.IsWorkbookMinimized(wb))
                    this.SetWorkbookState(wb, XlWindowState.xlNormal);
            });
                        
            var iteratorChecked = new CheckedNodesIterator(1);
            this.treeContent.NodesIterator.DoOperation(iteratorChecked);
            List<string> values = new List<string>();
            if (iteratorChecked.CheckedNodes.Count == 0)
                return false;
            // Each checked row contributes its FullAddressAbsolute_forSum; GetFormula combines
            // them into a single formula.
            iteratorChecked.CheckedNodes.ForEach(node =>
            {
                var wrapper = node.Tag as CellWrapper;
                if (wrapper != null)
                    values.Add(wrapper.FullAddressAbsolute_forSum);
            });
            string result = function.GetFormula(values);
            Microsoft.Office.Interop.Excel.Range rangeDialogResult = null,
                resultFirstCell = null,
                rangeCol = null,
                rangeFull = null,
                selectedRange = null;

            var prevScreenUpdating = adxExcelUtils.Application.excelApp.ScreenUpdating;
            this.raiseSheetChange = false;
            this.disableUpdateRange = true;
            try
            {

                // In single-cell mode only the top-left cell is taken and reselected, matching
                // what the tree shows.
                selectedRange = getSelection(firstCellOnly);
                if (selectedRange == null)
                    return false;
                if(firstCellOnly)
                    adxRangeUtils.SelectRange(selectedRange);
                // The starting selection is recorded so the user can step back to it after the
                // paste moves the selection.
                this.history.Put(new RangeWrapper(selectedRange, false));
                try
                {
                    // The suggested destination is one row below the cell GetCells returns for the
                    // selection's last row; if that throws, the selection's first cell is offered
                    // instead.
                    rangeCol = adxRangeUtils.GetCells(selectedRange, adxRangeUtils.RowsCount(selectedRange), 1);
                    rangeFull = rangeCol.get_Offset(1, 0);
                }
                catch
                {
                    rangeCol = adxRangeUtils.GetCells(selectedRange, 1, 1);
                    rangeFull = rangeCol;
                }
                RangeWrapper destinationRangeWrapper = new RangeWrapper(rangeFull, false);

                var options = new SelectRangeOptions();
                options.AllowMultiareas = false;
                options.RangeDialogTitle = Utilites.GetProductNameShort(firstCellOnly);
                options.RangeDialogText = Localization.ui.selectRangeCaption;
                options.AutoExpand = false;
                options.AutoSelect = false;
                // The dialog was closed without a range, so nothing changed.
                if (!destinationRangeWrapper.ShowSelectRangeDialog(options))
                    return false;
                
                // Screen updating is turned off only after the dialog, so the sheet stays visible
                // while the user picks a cell.
                adxExcelUtils.Application.excelApp.ScreenUpdating = false;
                rangeDialogResult = destinationRangeWrapper.GetRange();
                // Only the top-left cell of the chosen range receives the formula.
                resultFirstCell = rangeDialogResult[1, 1] as Microsoft.Office.Interop.Excel.Range;
                // An invalid destination produces a warning; returning true still lets the caller
                // refresh.
                if (Utilites.RangeIsNotValid(resultFirstCell, firstCellOnly))
                {
                    Messages.ShowWarning(getMessageOwner(), Utilites.GetIcon(firstCellOnly), Templates.Localization.messages.ProtectedSheetToInsert, Utilites.GetProductNameShort(firstCellOnly));
                    return true;
                }

                DialogResult dialogRes = DialogResult.OK;
                // An occupied destination needs confirmation: OK writes the formula, Cancel reruns
                // this whole method so the user can pick another cell.
                if (adxRangeUtils.RangeHasData(resultFirstCell))
                    dialogRes = Messages.ShowWarning(getMessageOwner(), Utilites.GetIcon(firstCellOnly), Templates.Localization.messages.WarningDestinationRangeHasData, Utilites.GetProductNameShort(firstCellOnly), MessageBoxButtons.OKCancel);
                if (dialogRes == DialogResult.OK)
                {
                    // A mismatch between the two separators is only logged; the replacement below
                    // runs in every case.
                    if (adxExcelUtils.RegionalSettingsListSeparator != adxExcelUtils.ExcelCultureListSeparartor)
                    {
                        AddinManager.Logger.AddMessage("doPasteAgregateFunction. RegionalSettingsListSeparator " + adxExcelUtils.RegionalSettingsListSeparator);
                        AddinManager.Logger.AddMessage("doPasteAgregateFunction. ExcelCultureListSeparartor " + adxExcelUtils.ExcelCultureListSeparartor);
                    }
                    // Range.Formula takes English-syntax formulas with a comma between arguments,
                    // so the regional separator in the generated text is replaced; with ";" as the
                    // regional separator, SUM(A1;B1) becomes SUM(A1,B1).
                    result = result.Replace(adxExcelUtils.RegionalSettingsListSeparator, ",");
                    // Out of memory is logged, reported to the user and ends the method with
                    // false; any other error is logged together with the formula and both
                    // separators and rethrown.
                    try
                    {
                        resultFirstCell.Formula = result;
                    }
                    catch (OutOfMemoryException ex)
                    {
                        AddinManager.Logger.AddException("doPasteAgregateFunction", ex);
                        AddinManager.Logger.AddMessage("doPasteAgregateFunction. agregateFormula: " + result);
                        Messages.ShowWarning(getMessageOwner(), Utilites.GetIcon(firstCellOnly), Templates.Localization.messages.msgOutOfmemory, Utilites.GetProductNameShort(firstCellOnly));
                        return false;
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("doPasteAgregateFunction", ex);
                        AddinManager.Logger.AddMessage("doPasteAgregateFunction. agregateFormula: " + result);
                        AddinManager.Logger.AddMessage("doPasteAgregateFunction. RegionalSettingsListSeparator: " + adxExcelUtils.RegionalSettingsListSeparator);
                        AddinManager.Logger.AddMessage("doPasteAgregateFunction. ExcelCultureListSeparartor: " + adxExcelUtils.ExcelCultureListSeparartor);
                        throw;
                    }

                    // Turning the formula into a value copies the cell onto itself with
                    // paste-values, then clears CutCopyMode so Excel leaves copy mode.
                    if (pasteAsValue)
                    {
                        resultFirstCell.Copy(Type.Missing);
                        resultFirstCell.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                        adxExcelUtils.Application.excelApp.CutCopyMode = (XlCutCopyMode)0;
                    }
                }
                else if (dialogRes == DialogResult.Cancel)
                    doPasteAgregateFunction(function, pasteAsValue);
                // The written cell becomes the ActiveRange and the Excel selection; the caller
                // holds internalSelect, so the setter does not schedule a refresh from here.
                if (resultFirstCell != null)
                {
                    this.ActiveRange = new CellWrapper(resultFirstCell, firstCellOnly);
                    adxRangeUtils.SelectRange(resultFirstCell);
                }
            }
            finally
            {
                // Every COM range taken above is released, ScreenUpdating is restored only if it
                // differs from the saved value, and both suppression flags are cleared whatever
                // path was taken.
                this.disableUpdateRange = false;
                if (rangeDialogResult != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeDialogResult);
                }
                rangeDialogResult = null;
                if (resultFirstCell != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(resultFirstCell);
                }
                resultFirstCell = null;
                if (rangeCol != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeCol);
                }
                rangeCol = null;
                if (rangeFull != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeFull);
                }
                rangeFull = null;
                if (selectedRange != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedRange);
                }
                selectedRange = null;
                if (adxExcelUtils.Application.excelApp.ScreenUpdating != prevScreenUpdating)
                    adxExcelUtils.Application.excelApp.ScreenUpdating = prevScreenUpdating;
                this.raiseSheetChange = true;
            }
            return true;
        }
        /// <summary>
        /// Range-mode variant: rather than one combined formula, each cell wrapper of each checked
        /// row gets its own aggregate formula. Checked rows advance along direction, one column or
        /// row per sheet, while a sheet's wrappers run along the other axis. The target area is
        /// checked for data first, and all written cells are joined with Union to become the new
        /// selection.
        /// </summary>
        private bool doPasteAgregateFunctionByRange(AgregateFunction function, PasteDirection direction, bool pasteAsValue)
        {
            this.getWorkbookByNode(this.treeContent.FocusedNode, wb =>
             {
                 if (this.IsWorkbookMinimized(wb))
                     this.SetWorkbookState(wb, XlWindowState.xlNormal);
             });
            
            _Worksheet worksheetCheckData = null;
            Microsoft.Office.Interop.Excel.Range rangeDialogResult = null;
            Microsoft.Office.Interop.Excel.Range firstCell = null,
                cells1 = null,
                cells2 = null,
                rangeCol = null,
                rangeFull = null,
                rangeData = null,
                rangeResult = null,
                resultFirstCell = null,
                selectedRange = null;
            var prevScreenUpdating = adxExcelUtils.Application.excelApp.ScreenUpdating;
            this.raiseSheetChange = false;
            try
            {
                this.disableUpdateRange = true;
               
                selectedRange = getSelection(firstCellOnly);
                if (selectedRange == null)
                    return false;
                if(firstCellOnly)
                    adxRangeUtils.SelectRange(selectedRange);
                this.history.Put(new RangeWrapper(selectedRange, false));
                try
                {
                    rangeCol = adxRangeUtils.GetCells(selectedRange, adxRangeUtils.RowsCount(selectedRange), 1);
                    rangeFull = rangeCol.get_Offset(1, 0);
                }
                catch
                {
                    rangeCol = adxRangeUtils.GetCells(selectedRange, 1, 1);
                    rangeFull = rangeCol;
                }
                RangeWrapper destinationRangeWrapper = new RangeWrapper(rangeFull, false);
                var options = new SelectRangeOptions();
                options.AllowMultiareas = false;
                options.RangeDialogTitle = Utilites.GetProductNameShort(firstCellOnly);
                options.RangeDialogText = Localization.ui.selectRangeCaption;
                options.AutoExpand = false;
                options.AutoSelect = false;
                if (!destinationRangeWrapper.ShowSelectRangeDialog(options))
                    return false;
                // As in the single-cell path, screen updating goes off only after the user has
                // chosen the destination.
                adxExcelUtils.Application.excelApp.ScreenUpdating = false;
                var iteratorChecked = new CheckedNodesIterator(1);
                this.treeContent.NodesIterator.DoOperation(iteratorChecked);
                if (iteratorChecked.CheckedNodes.Count == 0)
                    return false;
                rangeDialogResult = destinationRangeWrapper.GetRange();
                firstCell = rangeDialogResult[1, 1] as Microsoft.Office.Interop.Excel.Range;
                if (Utilites.RangeIsNotValid(firstCell, firstCellOnly))
                {
                    Messages.ShowWarning(getMessageOwner(), Utilites.GetIcon(firstCellOnly), Templates.Localization.messages.ProtectedSheetToInsert, Utilites.GetProductNameShort(firstCellOnly));
                    return true;
                }

                DialogResult dialogRes = DialogResult.OK;
                try
                {
                    // The occupancy check covers one cell per checked row along direction,
                    // starting at the chosen cell, and is cut at the limit: column 16380 with 10
                    // checked rows gives 16390 ≥ 16384, so 10 − (10 + 16380 − 16384) = 4 cells are
                    // checked.
                    worksheetCheckData = rangeDialogResult.Worksheet;
                    int checkedCellsCount = iteratorChecked.CheckedNodes.Count;
                    if (direction == PasteDirection.Horizontal)
                    {
                        if (rangeDialogResult.Column + iteratorChecked.CheckedNodes.Count >= 16384)
                            checkedCellsCount = iteratorChecked.CheckedNodes.Count - (iteratorChecked.CheckedNodes.Count + rangeDialogResult.Column- 16384);
                        cells1 = rangeDialogResult[1, 1] as Microsoft.Office.Interop.Excel.Range;
                        cells2 = rangeDialogResult[1, checkedCellsCount] as Microsoft.Office.Interop.Excel.Range;
                        rangeData = worksheetCheckData.get_Range(cells1, cells2);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(cells1);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(cells2);
                    }
                    else
                    {
                        // Same cut for rows: row 1048570 with 10 checked rows gives 10 − (10 +
                        // 1048570 − 1048576) = 6 cells.
                        if (rangeDialogResult.Row + iteratorChecked.CheckedNodes.Count >= 1048576)
                            checkedCellsCount = iteratorChecked.CheckedNodes.Count - (iteratorChecked.CheckedNodes.Count + rangeDialogResult.Row - 1048576);
                        cells1 = rangeDialogResult[1, 1] as Microsoft.Office.Interop.Excel.Range;
                        cells2 = rangeDialogResult[checkedCellsCount, 1] as Microsoft.Office.Interop.Excel.Range;
                        rangeData = worksheetCheckData.get_Range(cells1, cells2);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(cells1);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(cells2);
                    }
                    // Only an area that already holds data triggers the OK/Cancel warning; Cancel
                    // reruns the whole method with the same arguments.
                    if (rangeData != null && adxRangeUtils.RangeHasData(rangeData))
                        dialogRes = Messages.ShowWarning(getMessageOwner(), Utilites.GetIcon(firstCellOnly), Templates.Localization.messages.WarningDestinationRangeHasData, Utilites.GetProductNameShort(firstCellOnly), MessageBoxButtons.OKCancel);
                }
                finally
                {
                    if (rangeData != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeData);
                    rangeData = null;
                    if (worksheetCheckData != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheetCheckData);
                    rangeData = null;
                }

                if (dialogRes == DialogResult.OK)
                {
                    int offset = 0;
                    this.updateRangeLimits(iteratorChecked.CheckedNodes);
                    // offset numbers the checked rows and is advanced at the end of each row's
                    // callback.
                    iteratorChecked.CheckedNodes.ForEach(node =>
                    {
                        Microsoft.Office.Interop.Excel.Range rangeAgr = null;
                        try
                        {
                            var wrappers = (node.Tag as CellWrapper).GetCellWrappers();
                            // wrapperIndex counts all of the row's wrappers, null ones included,
                            // so positions stay aligned with the wrapper list.
                            int wrapperIndex = 0;
                            foreach (var cellWrapper in wrappers)
                            {
                                if (cellWrapper != null)
                                {
                                    string result = function.GetFormula(cellWrapper.FullAddressAbsolute_forSum);
                                    // Horizontal puts checked row number offset in column 1 +
                                    // offset and its wrapper number wrapperIndex in row 1 +
                                    // wrapperIndex; vertical swaps the axes. From column 16383,
                                    // offsets 0 and 1 write to columns 16383 and 16384, and offset
                                    // 2 stops.
                                    if (direction == PasteDirection.Horizontal)
                                    {
                                        // return leaves only this row's callback and skips
                                        // offset++, so every later row meets the same check and
                                        // returns too.
                                        if (rangeDialogResult.Column + offset - 1 >= 16384)
                                            return;
                                        resultFirstCell = rangeDialogResult[1 + wrapperIndex, 1 + offset] as Microsoft.Office.Interop.Excel.Range;
                                    }
                                    else
                                    {
                                        if (rangeDialogResult.Row + offset - 1 >= 1048576)
                                            return;
                                        resultFirstCell = rangeDialogResult[1 + offset, 1 + wrapperIndex] as Microsoft.Office.Interop.Excel.Range;
                                    }
                                    // Same separator replacement as in the single-cell path.
                                    result = result.Replace(adxExcelUtils.RegionalSettingsListSeparator, ",");
                                    try
                                    {
                                        resultFirstCell.Formula = result;
                                    }
                                    catch (OutOfMemoryException ex)
                                    {
                                        AddinManager.Logger.AddException("doPasteAgregateFunctionByRange", ex);
                                        AddinManager.Logger.AddMessage("doPasteAgregateFunctionByRange. agregateFormula: " + result);
                                        Messages.ShowWarning(getMessageOwner(), Utilites.GetIcon(firstCellOnly), Templates.Localization.messages.msgOutOfmemory, Utilites.GetProductNameShort(firstCellOnly));
                                        return;
                                    }
                                    catch (Exception ex)
                                    {
                                        AddinManager.Logger.AddException("doPasteAgregateFunctionByRange", ex);
                                        AddinManager.Logger.AddMessage("doPasteAgregateFunctionByRange. agregateFormula: " + result);
                                        AddinManager.Logger.AddMessage("doPasteAgregateFunctionByRange. RegionalSettingsListSeparator: " + adxExcelUtils.RegionalSettingsListSeparator);
                                        AddinManager.Logger.AddMessage("doPasteAgregateFunctionByRange. ExcelCultureListSeparartor: " + adxExcelUtils.ExcelCultureListSeparartor);
                                        throw;
                                    }

                                    if (pasteAsValue)
                                    {
                                        resultFirstCell.Copy(Type.Missing);
                                        resultFirstCell.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                                        adxExcelUtils.Application.excelApp.CutCopyMode = (XlCutCopyMode)0;
                                    }
                                    // The first written cell starts rangeResult; later cells are
                                    // joined with Union, and the previous union object is released
                                    // in the finally below.
                                    if (rangeResult == null)
                                    {
                                        rangeResult = resultFirstCell.Cells;
                                    }
                                    else
                                    {
                                        rangeAgr = rangeResult;
                                        if (rangeAgr != null)
                                        {
                                            rangeResult = adxExcelUtils.Application.Union(rangeAgr, resultFirstCell);
                                        }
                                    }
                                }
                                wrapperIndex++;
                            }
                        }
                        finally
                        {
                            if (resultFirstCell != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(resultFirstCell);
                            }
                            resultFirstCell = null;
                            if (rangeAgr != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeAgr);
                            }
                            rangeAgr = null;
                        }
                        offset++;
                    });
                }
                else if (dialogRes == DialogResult.Cancel)
                    doPasteAgregateFunctionByRange(function, direction, pasteAsValue);

                // All written cells become the ActiveRange and the Excel selection.
                if (rangeResult != null)
                {
                    this.ActiveRange = new CellWrapper(rangeResult, firstCellOnly);
                    adxRangeUtils.SelectRange(rangeResult);
                }
            }
            finally
            {
                // All COM ranges held by the method are released, ScreenUpdating is restored if it
                // changed, and the suppression flags are cleared on every path.
                this.disableUpdateRange = false;
                if (rangeResult != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeResult);
                }
                rangeResult = null;
                if (rangeDialogResult != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeDialogResult);
                }
                rangeDialogResult = null;
                if (firstCell != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(firstCell);
                }
                firstCell = null;
                if (rangeCol != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeCol);
                }
                rangeCol = null;
                if (rangeFull != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeFull);
                }
                rangeFull = null;
                if (selectedRange != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedRange);
                }
                selectedRange = null;

                if (adxExcelUtils.Application.excelApp.ScreenUpdating != prevScreenUpdating)
                    adxExcelUtils.Application.excelApp.ScreenUpdating = prevScreenUpdating;
                this.raiseSheetChange = true;
            }
            return true;
        }

        /// <summary>
        /// Copies the current range of each checked sheet through the clipboard and pastes it into
        /// consecutive blocks from a destination the user picks, using the chosen Excel paste type,
        /// or for type 1024 writes formulas built from the source addresses. Returns false when
        /// nothing was pasted or an error stopped the loop, after showing the error and restoring
        /// the starting selection; true otherwise.
        /// </summary>
        private bool doPasteSpecial(PasteDirection direction, int pasteType)
        {
            this.getWorkbookByNode(this.treeContent.FocusedNode, wb =>
            {
                if (this.IsWorkbookMinimized(wb))
                    this.SetWorkbookState(wb, XlWindowState.xlNormal);
            });
           
            var iteratorChecked = new CheckedNodesIterator(1);
            this.treeContent.NodesIterator.DoOperation(iteratorChecked);
            if (iteratorChecked.CheckedNodes.Count == 0)
                return false;
            Microsoft.Office.Interop.Excel.Range rangeDialogResult = null,
                resultFirstCell = null,
                cells1 = null,
                cells2 = null,
                rangeCol = null,
                rangeFull = null,
                rangeData = null,
                selectedRange = null;
            _Worksheet worksheetCheckData = null;
            Microsoft.Office.Interop.Excel.Range rangeResult = null;
            this.raiseSheetChange = false;
            string errMessage = null;
            try
            {
                this.disableUpdateRange = true;
                selectedRange = getSelection(firstCellOnly);
                if (selectedRange == null)
                    return false;
                if (firstCellOnly)
                    adxRangeUtils.SelectRange(selectedRange);
                this.history.Put(new RangeWrapper(selectedRange, false));
                try
                {
                    // The dialog is seeded with the cell GetCells gives for row count + 1 and
                    // column 1; if that throws, the selection's first cell is offered.
                    rangeCol = adxRangeUtils.GetCells(selectedRange, adxRangeUtils.RowsCount(selectedRange) + 1, 1);
                    rangeFull = rangeCol.get_Offset(1, 0);
                }
                catch
                {
                    rangeCol = adxRangeUtils.GetCells(selectedRange, 1, 1);
                    rangeFull = rangeCol;
                }
                RangeWrapper destinationRangeWrapper = new RangeWrapper(rangeCol, false);
                var options = new SelectRangeOptions();
                options.AllowMultiareas = false;
                options.RangeDialogTitle = Utilites.GetProductNameShort(firstCellOnly);
                options.RangeDialogText = Localization.ui.selectRangeCaption;
                options.AutoExpand = false;
                if (!destinationRangeWrapper.ShowSelectRangeDialog(options))
                    return false;

                rangeDialogResult = destinationRangeWrapper.GetRange();
                resultFirstCell = rangeDialogResult[1, 1] as Microsoft.Office.Interop.Excel.Range;
                var offset = 0;
                if (Utilites.RangeIsNotValid(resultFirstCell, firstCellOnly))
                {
                    Messages.ShowWarning(getMessageOwner(), Utilites.GetIcon(firstCellOnly), Templates.Localization.messages.ProtectedSheetToInsert, Utilites.GetProductNameShort(firstCellOnly));
                    return true;
                }
                DialogResult dialogRes = DialogResult.OK;
                try
                {
                    // The occupancy check is built as in doPasteAgregateFunctionByRange: one cell
                    // per checked row along direction, cut at the same limits.
                    worksheetCheckData = rangeDialogResult.Worksheet;
                    int checkedCellsCount = iteratorChecked.CheckedNodes.Count;
                    if (direction == PasteDirection.Horizontal)
                    {
                        if (rangeDialogResult.Column + iteratorChecked.CheckedNodes.Count >= 16384)
                            checkedCellsCount = iteratorChecked.CheckedNodes.Count - (iteratorChecked.CheckedNodes.Count + rangeDialogResult.Column - 16384);
                        cells1 = rangeDialogResult[1, 1] as Microsoft.Office.Interop.Excel.Range;
                        cells2 = rangeDialogResult[1, checkedCellsCount] as Microsoft.Office.Interop.Excel.Range;
                        rangeData = worksheetCheckData.get_Range(cells1, cells2);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(cells1);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(cells2);
                    }
                    else
                    {
                        if (rangeDialogResult.Row + iteratorChecked.CheckedNodes.Count >= 1048576)
                            checkedCellsCount = iteratorChecked.CheckedNodes.Count - (iteratorChecked.CheckedNodes.Count + rangeDialogResult.Row - 1048576);
                        cells1 = rangeDialogResult[1, 1] as Microsoft.Office.Interop.Excel.Range;
                        cells2 = rangeDialogResult[checkedCellsCount, 1] as Microsoft.Office.Interop.Excel.Range;
                        rangeData = worksheetCheckData.get_Range(cells1, cells2);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(cells1);
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(cells2);
                    }
                    if (rangeData != null && adxRangeUtils.RangeHasData(rangeData))
                        dialogRes = Messages.ShowWarning(getMessageOwner(), Utilites.GetIcon(firstCellOnly), Templates.Localization.messages.WarningDestinationRangeHasData, Utilites.GetProductNameShort(firstCellOnly), MessageBoxButtons.OKCancel);
                    // For a values paste, after confirmation the checked area is selected and
                    // unmerged so merged cells there do not get in the way of the pasted blocks.
                    if (dialogRes == DialogResult.OK && pasteType == (int)(XlPasteType.xlPasteValues) && rangeData != null)
                    {
                        adxRangeUtils.SelectRange(rangeData, true);
                        rangeData.UnMerge();
                    }
                }
                finally
                {
                    if (rangeData != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeData);
                    rangeData = null;
                    if (worksheetCheckData != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheetCheckData);
                    rangeData = null;
                }

                if (dialogRes == DialogResult.OK)
                {
                    adxExcelUtils.Application.excelApp.ScreenUpdating = false;
                    Microsoft.Office.Interop.Excel.Range rangeResultOld = null;
                    Microsoft.Office.Interop.Excel.Range resultFullRange = null;
                    try
                    {

                        updateRangeLimits(iteratorChecked.CheckedNodes);
                        // Each checked row may yield several wrappers, and each wrapper becomes
                        // its own block.
                        iteratorChecked.CheckedNodes.ForEach(node =>
                        {
                            foreach (var wrapper in (node.Tag as CellWrapper).GetCellWrappers())
                            {
                                try
                                {
                                    // The source goes onto the clipboard first, and the
                                    // destination cell is selected before PasteSpecial runs.
                                    wrapper.CopyToClipboard();
                                    if (direction == PasteDirection.Horizontal)
                                    {
                                        // Stops this row's callback once the next block would
                                        // start past the limit.
                                        if (rangeDialogResult.Column + offset - 1 >= 16384)
                                            return;
                                        resultFirstCell = rangeDialogResult[1, 1 + offset] as Microsoft.Office.Interop.Excel.Range;
                                    }
                                    else
                                    {
                                        if (rangeDialogResult.Row + offset -1 >= 1048576)
                                            return;
                                        resultFirstCell = rangeDialogResult[1 + offset, 1] as Microsoft.Office.Interop.Excel.Range;
                                    }

                                    if (resultFirstCell != null)
                                        adxRangeUtils.SelectRange(resultFirstCell, true);
                                    switch (pasteType)
                                    {
                                        case (int)(XlPasteType.xlPasteAll):
                                            resultFirstCell.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                                            break;
                                        case (int)(XlPasteType.xlPasteValues):
                                            resultFirstCell.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                                            break;
                                        // Type 1024 does not paste the clipboard: it fills a block
                                        // the size of the source with formulas from
                                        // GetArrayOfAddresses, in the application's current
                                        // reference style, asking for workbook-qualified addresses
                                        // when the source and destination workbooks differ.
                                        case 1024:
                                            {
                                                Microsoft.Office.Interop.Excel.Range rangeFullValues = null;
                                                Workbook wbc = null;
                                                Workbook wbw = null;
                                                try
                                                {
                                                    worksheetCheckData = rangeDialogResult.Worksheet;
                                                    wbc = (worksheetCheckData as _Worksheet).Parent as Workbook;
                                                    wbw = wrapper.Wrapper.GetWorkbook();
                                                    rangeFullValues = worksheetCheckData.get_Range(
                                                        resultFirstCell,
                                                        resultFirstCell[wrapper.RangeSize.Height, wrapper.RangeSize.Width]);
                                                    rangeFullValues.Formula = wrapper.GetArrayOfAddresses(
                                                        (int)adxExcelUtils.Application.excelApp.ReferenceStyle,
                                                        !adxWorkbookUtils.SameWorkbook(wbc, wbw));

                                                }
                                                finally
                                                {
                                                    if (rangeFullValues != null)
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeFullValues);
                                                    rangeFullValues = null;
                                                    if (worksheetCheckData != null)
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheetCheckData);
                                                    worksheetCheckData = null;
                                                    if (wbc != null)
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wbc);
                                                    wbc = null;
                                                    if (wbw != null)
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wbw);
                                                    wbw = null;
                                                }
                                                break;
                                            }
                                        case (int)(XlPasteType.xlPasteAllExceptBorders):
                                            resultFirstCell.PasteSpecial(XlPasteType.xlPasteAllExceptBorders, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                                            break;
                                        case (int)(XlPasteType.xlPasteFormulas):
                                            resultFirstCell.PasteSpecial(XlPasteType.xlPasteFormulas, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
                                            break;
                                        default:
                                            break;
                                    }
                                    // Blocks are placed one after another: with widths 2 and 3 in
                                    // horizontal mode the first starts at column +0, the second at
                                    // +2 and the next at +5; vertical uses heights the same way.
                                    offset += (direction == PasteDirection.Horizontal) ? wrapper.RangeSize.Width : wrapper.RangeSize.Height;
                                    // The whole pasted block, not only its first cell, is added to
                                    // rangeResult.
                                    resultFullRange = resultFirstCell.get_Resize(wrapper.RangeSize.Height, wrapper.RangeSize.Width);
                                    if (rangeResult == null)
                                    {
                                        rangeResult = resultFullRange.Cells;
                                    }
                                    else
                                    {
                                        rangeResultOld = rangeResult;
                                        if (rangeResultOld != null)
                                        {
                                            rangeResult = adxExcelUtils.Application.Union(rangeResultOld, resultFullRange);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Errors are not thrown out of the loop: the message is kept
                                    // and this row's callback ends, and the message is shown after
                                    // the loop, which makes the method return false.
                                    errMessage = ex.Message;
                                    return;
                                }
                                finally
                                {
                                    if (resultFirstCell != null)
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(resultFirstCell);
                                    if (resultFullRange != null)
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(resultFullRange);
                                }
                            }
                        });
                        // Copy mode is cleared once after all pastes.
                        adxExcelUtils.Application.excelApp.CutCopyMode = (XlCutCopyMode)0;
                    }
                    finally
                    {
                        if (rangeResultOld != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeResultOld);
                        }
                        rangeResultOld = null;
                        // Screen updating is set back to true here rather than to the value it had
                        // before.
                        adxExcelUtils.Application.excelApp.ScreenUpdating = true;
                    }

                }
                else if (dialogRes == DialogResult.Cancel)
                    doPasteSpecial(direction, pasteType);

                if (rangeResult != null)
                {
                    this.ActiveRange = new CellWrapper(rangeResult, firstCellOnly);
                    adxRangeUtils.SelectRange(rangeResult);
                }
                // On error, the warning is shown and the selection returns to where it was before
                // the paste.
                if (!string.IsNullOrEmpty(errMessage))
                {
                    Messages.ShowWarning(Utilites.GetIcon(true), errMessage, Localization.strings.ProductNameShort);
                    adxRangeUtils.SelectRange(selectedRange, true);
                    return false;
                }
            }
            finally
            {
                this.disableUpdateRange = false;
                if (rangeResult != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeResult);
                }
                rangeResult = null;
                if (rangeDialogResult != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeDialogResult);
                }
                rangeDialogResult = null;
                if (rangeCol != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeCol);
                }
                rangeCol = null;
                if (rangeFull != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeFull);
                }
                rangeFull = null;
                if (selectedRange != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedRange);
                }
                selectedRange = null;
                this.raiseSheetChange = true;
            }
            return true;
        }

        #endregion Internal methods


        #region UI

        /// <summary>
        /// Rebuilds the aggregate-function list every time it opens, keeping only functions whose
        /// SupportVersion is no higher than appVersion. Each item carries its AgregateFunction in
        /// Tag and a formula or value click handler chosen by the pressed button. In single-cell
        /// mode the list opens under the button; in range mode the grouped range menu opens and the
        /// list appears as its items' submenu.
        /// </summary>
        private void showContextMenu(AdxControls.Button button)
        {          
            var pnt = button.PointToScreen(new Point(0, button.Height));
            if (this.contextMenuPasteFormula.Items.Count > 0)
                this.contextMenuPasteFormula.Items.Clear();
            // One cell is the default until a range-mode submenu says otherwise.
            pasteAgregateToOneCell = true;
            foreach (var function in Consts.AgregateFunctions)
            {
                if ((int)adxExcelUtils.Application.appVersion >= function.SupportVersion)
                {
                    var menuItem = new AdxControls.ContextMenuItem();
                    menuItem.DPI = DPI;
                    menuItem.DPIFactor = DPIFactor;
                    menuItem.Text = function.Description;
                    menuItem.Tag = function;
                    menuItem.ToolTipText = function.ToolTipText;
                    if (button == buttonPasteFormula)
                        menuItem.Click += new EventHandler(this.onMenuFormulaItem_Click);
                    if (button == buttonPasteValue)
                        menuItem.Click += new EventHandler(this.onMenuValueItem_Click);
                    this.contextMenuPasteFormula.Items.Add(menuItem);
                }
            }
            if (firstCellOnly)
            {
                this.contextMenuPasteFormula.ResetDPI(DPI, DPIFactor, true);
                this.contextMenuPasteFormula.Show(pnt);
                this.contextMenuPasteFormula.Focus();
            }
            else
            {                
                this.contextMenuPasteFormulaRange.ResetDPI(DPI, DPIFactor, true);
                this.contextMenuPasteFormulaRange.Show(pnt);
                this.contextMenuPasteFormulaRange.Focus();
            }
        }

        /// <summary>
        /// Lists history entries under the clicked arrow button. Back items get positive Tags and
        /// forward items negated ones, which onHistoryItem_Click turns into a direction. The menu
        /// opens only if it has items.
        /// </summary>
        private void showHistoryMenu(AdxControls.Button button)
        {
            var pnt = button.PointToScreen(new Point(0, button.Height));
            this.contextMenuHistory.Items.Clear();
            if (button == this.buttonBackPopup)
            {
                // itemPosition advances for every entry, including ones skipped for an empty
                // address, so each Tag equals the number of steps to move.
                int itemPosition = 1;
                this.history.GetBackItems().ForEach(address =>
                {
                    if (!string.IsNullOrEmpty(address.FullAddressAbsolute))
                    {
                        var item = new AdxControls.ContextMenuItem();
                        item.Text = address.FullAddressAbsolute2;
                        item.Tag = itemPosition;
                        item.Click += this.onHistoryItem_Click;
                        this.contextMenuHistory.Items.Add(item);
                    }
                    itemPosition++;
                });
            }
            if (button == this.buttonForwardPopup)
            {
                int itemPosition = 1;
                this.history.GetForwardItems().ForEach(address =>
                {
                    if (!string.IsNullOrEmpty(address.FullAddressAbsolute2))
                    {
                        var item = new AdxControls.ContextMenuItem();
                        item.Text = address.FullAddressAbsolute;
                        item.Tag = -itemPosition;
                        item.Click += this.onHistoryItem_Click;
                        this.contextMenuHistory.Items.Add(item);
                    }
                    itemPosition++;
                });
            }
            if (this.contextMenuHistory.Items.Count > 0)
            {
                this.contextMenuHistory.ResetDPI(DPI, DPIFactor, true);
                this.contextMenuHistory.Show(pnt);
                this.contextMenuHistory.Focus();
            }
        }
        
        /// <summary>
        /// Hosts a MenuOffice for the given direction inside a ToolStripDropDown with no margin or
        /// padding, shown just below the owner. A previously open drop-down is closed first, so
        /// only one exists at a time; AutoClose lets it close when the user clicks elsewhere.
        /// </summary>
        private void openDropDown( Control owner, PasteDirection direction)
        {
            MenuOffice menu = new MenuOffice(direction);
            menu.MenuButtonClick += new MenuOffice.MenuEventHandler(onMenuOfficePaste_MenuButtonClick);
            menu.DPI = DPI;
            menu.DPIFactor = DPIFactor;
            if (dropPopup != null)
            {
                dropPopup.Close();                
                dropPopup = null;
            }

            dropPopup = new ToolStripDropDown();
            dropPopup.Margin = Padding.Empty;
            dropPopup.Padding = Padding.Empty;
            dropPopup.DropShadowEnabled = true;
            ToolStripControlHost host = new ToolStripControlHost(menu);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            host.Size = menu.Size;
            dropPopup.Items.Add(host);
            dropPopup.AutoClose = true;
            dropPopup.Show(owner, new Point(0, owner.Height));
        }

        #endregion UI

#region Excel events
        /// <summary>
        /// Excel events are connected once the window handle exists and disconnected when it is
        /// destroyed, tying the subscriptions to the control's window lifetime.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            connectExcelEvents();
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            disconnectExcelEvents();
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// Keeps the undo-all button at the right edge after each resize.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            resetButtonUndoLocation();
        }
        /// <summary>
        /// Reads each intercepted message from the CWPSTRUCT at lParam. When a window of class
        /// XLMAIN is restored, it posts a callback that activates the first visible, non-minimized
        /// XLMAIN window; when a window of class EXCEL= is destroyed, the tree is rebuilt. It
        /// returns 0 and leaves handled unchanged.
        /// </summary>
        int onCallWndProcHookCallback(IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            NativeMethods.WinAPI.CWPSTRUCT msgInfo = (NativeMethods.WinAPI.CWPSTRUCT)Marshal.PtrToStructure((IntPtr)lParam, typeof(NativeMethods.WinAPI.CWPSTRUCT));
            if (msgInfo.message == 0x0005 /*WM_SIZE*/)
            {
                if (msgInfo.wParam.ToInt32() == 1 /*SIZE_RESTORED*/
                    && WinAPI.GetWindowClassName(msgInfo.hWnd) == "XLMAIN")
                {
                    this.PostCallback(new AsyncHandler((object param) =>
                    {
                        NativeMethods.WinAPI.EnumlWindows(NativeMethods.WinAPI.GetDesktopWindow(), "XLMAIN",
                            new Func<IntPtr, bool>(wnd =>
                            {
                                if (WinAPI.GetWindowState(wnd) != WinAPI.ShowWindowFlags.ShowMinimized &&
                                WinAPI.IsWindowVisible(wnd))
                                {
                                    WinAPI.SetActiveWindow(wnd);
                                    return false;
                                }
                                return true;
                            }));
                    }), null, 0);
                }
            }
            else if (msgInfo.message == 0x0002 /*WM_DESTROY*/)
            {
                if (WinAPI.GetWindowClassName(msgInfo.hWnd) == "EXCEL=")
                {
                    UpdateContentTreeAsync();
                }
            }
            return 0;
        }

        /// <summary>
        /// Thin wrapper used by the Excel event handlers; its result is that of UpdateCellAddress.
        /// </summary>
        private bool updateContent(bool invalidateHistory = false)
        {
            return UpdateCellAddress();
        }

        /// <summary>
        /// Refreshing a workbook only re-reads the selection.
        /// </summary>
        private void onApplication_WorkbookRefresh(object sender)
        {
            this.updateContent(true);
        }

        /// <summary>
        /// When the last workbook has closed and the control sits on a Form, that form is closed.
        /// Otherwise the selection is re-read 50 ms later through the dispatcher rather than during
        /// the close event. The Workbooks collection is released either way.
        /// </summary>
        private void onApplication_WorkbookClose(object sender)
        {
            _Application xlApp = AddinManager.Getinstance().Module.HostApplication as _Application;
            if (xlApp != null)
            {
                Workbooks wbCol = xlApp.Workbooks;
                if (wbCol != null)
                {
                    if ((wbCol.Count == 0) && (this.Parent is Form))
                        (this.Parent as Form).Close();
                    else {
                        if (asyncDispatcher == null)
                        {
                            asyncDispatcher = new AsyncDispatcher();
                        }
                        asyncDispatcher.PostCallback(new AsyncHandler((object param) =>
                        {
                            this.updateContent(true);
                        }), null, 50);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wbCol);
                }
            }
        }

        /// <summary>
        /// The field, not the property, is cleared so the next UpdateCellAddress has no address to
        /// match and takes the new selection, without the setter's editor and label side effects.
        /// </summary>
        private void onExcel_WorkbookNewSheet(Workbook Wb, object Sh)
        {
            activeRange = null;
            this.updateContent(true);
        }

        /// <summary>
        /// Same reset as for a new sheet, so the opened workbook's selection is taken.
        /// </summary>
        private void onExcel_WorkbookOpen(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            activeRange = null;
            this.updateContent();
        }

        /// <summary>
        /// Same reset, so switching workbooks always takes the new selection even when its address
        /// text matches the previous one.
        /// </summary>
        private void onExcel_WorkbookActivate(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            activeRange = null;
            this.updateContent();
        }

        /// <summary>
        /// Window switches only re-read the selection; a changed address schedules a refresh
        /// through the ActiveRange setter.
        /// </summary>
        private void onExcel_WindowDeactivate(Microsoft.Office.Interop.Excel.Workbook Wb, Microsoft.Office.Interop.Excel.Window Wn)
        {
            this.updateContent();
        }

        private void onExcel_WindowActivate(Microsoft.Office.Interop.Excel.Workbook Wb, Microsoft.Office.Interop.Excel.Window Wn)
        {
            this.updateContent();
        }

        /// <summary>
        /// When the address is unchanged, only the tree's focused row is synced with the active
        /// sheet.
        /// </summary>
        private void onExcel_SheetSelectionChange(object Sh, Microsoft.Office.Interop.Excel.Range Target)
        {
            if(!this.updateContent())
                syncTreeSelection();
        }

        /// <summary>
        /// Activating a sheet syncs the tree row as for a selection change, then schedules a full
        /// refresh unless the control is itself writing cells.
        /// </summary>
        private void onExcel_SheetActivate(object Sh)
        {
            if (!this.updateContent())
                syncTreeSelection();
            if (!this.raiseSheetChange)
                return;
            this.UpdateContent();
        }

        /// <summary>
        /// Cell edits in Excel schedule a debounced refresh so the shown values follow, except for
        /// changes made by this control.
        /// </summary>
        private void onExcel_SheetChange(object Sh, Microsoft.Office.Interop.Excel.Range Target)
        {
            if (!this.raiseSheetChange)
                return;
            this.UpdateContent();
        }
#endregion Excel event

        /// <summary>
        /// On an explicit dispose with designer components present, the dispatcher is disposed
        /// before the components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                if (asyncDispatcher != null)
                {
                    this.asyncDispatcher.Dispose();

                }
                asyncDispatcher = null;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// Designer-built layout. The tree's columns are added as names, values, undo, which is why
        /// other code uses indices 0, 1 and 2; the undo column is hidden and only stores previous
        /// values. timerSelectionChange runs at 50 ms and timerUpdateContent keeps the default
        /// interval. Editing starts on double-click, multi-select and checkboxes are on, and the
        /// three range-mode menu items all open contextMenuPasteFormula.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentView));
            this.timerUpdateContent = new System.Windows.Forms.Timer(this.components);
            this.timerSelectionChange = new System.Windows.Forms.Timer(this.components);
            this.tableColumnNames = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnValues = new ObroVik.AddIns.AdxControls.TableColumn();
            this.mainTemplate = new ObroVik.AddIns.Templates.TaskPaneTemplate();
            this.treeContent = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnUndo = new ObroVik.AddIns.AdxControls.TableColumn();
            this.panelTop = new ObroVik.AddIns.AdxControls.Panel();
            this.panelToolbar = new ObroVik.AddIns.AdxControls.Panel();
            this.buttonUndo = new ObroVik.AddIns.AdxControls.Button();
            this.buttonPasteFormula = new ObroVik.AddIns.AdxControls.Button();
            this.buttonPasteValue = new ObroVik.AddIns.AdxControls.Button();
            this.separatorMiddle = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.buttonPasteHorisontal = new ObroVik.AddIns.AdxControls.Button();
            this.buttonPasteVertical = new ObroVik.AddIns.AdxControls.Button();
            this.lineSeparatorLeft = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.buttonForwardPopup = new ObroVik.AddIns.AdxControls.Button();
            this.buttonForward = new ObroVik.AddIns.AdxControls.Button();
            this.buttonBackPopup = new ObroVik.AddIns.AdxControls.Button();
            this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
            this.labelCellAddress = new ObroVik.AddIns.AdxControls.Label();
            this.contextMenuPasteFormula = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextMenuItemResultsVertical = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuItemResultsHorizontal = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuItemToOneCell = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuHistory = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextMenuPasteFormulaRange = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextMenuGroupOneCell = new ObroVik.AddIns.AdxControls.ContextMenuGroup();
            this.contextMenuGroupByRange = new ObroVik.AddIns.AdxControls.ContextMenuGroup();
            this.mainTemplate.InnerPanel.SuspendLayout();
            this.mainTemplate.ToolBarPanel.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelToolbar.SuspendLayout();
            this.contextMenuPasteFormulaRange.SuspendLayout();
            this.SuspendLayout();
            // timerUpdateContent
            this.timerUpdateContent.Tick += new System.EventHandler(this.onTimerUpdateContent_Tick);
            // timerSelectionChange
            this.timerSelectionChange.Interval = 50;
            this.timerSelectionChange.Tick += new System.EventHandler(this.onTimerSelectionChange_Tick);
            // tableColumnNames
            this.tableColumnNames.AllowHighlightText = true;
            this.tableColumnNames.AllowSort = false;
            this.tableColumnNames.Caption = "Workbooks";
            this.tableColumnNames.Checked = false;
            this.tableColumnNames.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnNames.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnNames.FieldName = "";
            this.tableColumnNames.Fixed = false;
            this.tableColumnNames.FullSizeButtons = false;
            this.tableColumnNames.Image = null;
            this.tableColumnNames.ImageSprite = null;
            this.tableColumnNames.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnNames.Items")));
            this.tableColumnNames.MaxPopupItemsCount = 10;
            this.tableColumnNames.MinimumWidth = 75;
            this.tableColumnNames.NullValue = "";
            this.tableColumnNames.ShowHeaderCheckBox = false;
            this.tableColumnNames.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnNames.Visible = true;
            this.tableColumnNames.Width = 75;
            // tableColumnValues
            this.tableColumnValues.AllowHighlightText = true;
            this.tableColumnValues.AllowSort = false;
            this.tableColumnValues.Caption = "Value";
            this.tableColumnValues.Checked = false;
            this.tableColumnValues.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnValues.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.ComboBox;
            this.tableColumnValues.FieldName = "tableColumnValues";
            this.tableColumnValues.Fixed = false;
            this.tableColumnValues.FullSizeButtons = false;
            this.tableColumnValues.Image = null;
            this.tableColumnValues.ImageSprite = null;
            this.tableColumnValues.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnValues.Items")));
            this.tableColumnValues.MaxPopupItemsCount = 10;
            this.tableColumnValues.MinimumWidth = 5;
            this.tableColumnValues.NullValue = "";
            this.tableColumnValues.ShowHeaderCheckBox = false;
            this.tableColumnValues.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnValues.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnValues.Visible = true;
            this.tableColumnValues.Width = 75;
            // mainTemplate
            this.mainTemplate.BackColor = System.Drawing.Color.White;
            this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            // mainTemplate.BottomPanel
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = -5;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.BackColor = System.Drawing.Color.White;
            this.mainTemplate.BottomPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mainTemplate.BottomPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 492);
            this.mainTemplate.BottomPanel.Name = "bottomPanel";
            this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
            this.mainTemplate.BottomPanel.Padding = new System.Windows.Forms.Padding(0, 6, 3, 3);
            this.mainTemplate.BottomPanel.ShowAboutButton = true;
            this.mainTemplate.BottomPanel.ShowActivateButton = false;
            this.mainTemplate.BottomPanel.ShowBarMenu = true;
            this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
            this.mainTemplate.BottomPanel.ShowF1Button = true;
            this.mainTemplate.BottomPanel.ShowHelpButton = true;
            this.mainTemplate.BottomPanel.ShowHomeButton = false;
            this.mainTemplate.BottomPanel.ShowLogoButton = true;
            this.mainTemplate.BottomPanel.ShowNoticeButton = false;
            this.mainTemplate.BottomPanel.ShowOptionsButton = false;
            this.mainTemplate.BottomPanel.ShowSupportButton = true;
            this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(284, 44);
            this.mainTemplate.BottomPanel.TabIndex = 3;
            this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mainTemplate.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.mainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainTemplate.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.HeaderPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainTemplate.HeaderPanel.Name = "headerPanel";
            this.mainTemplate.HeaderPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.DefaultTableStyle;
            this.mainTemplate.HeaderPanel.Size = new System.Drawing.Size(303, 71);
            this.mainTemplate.HeaderPanel.TabIndex = 1;
            this.mainTemplate.HeaderPanel.Visible = false;
            this.mainTemplate.HeaderPanelHeight = 71;
            // mainTemplate.InnerPanel
            this.mainTemplate.InnerPanel.BackColor = System.Drawing.Color.White;
            this.mainTemplate.InnerPanel.Controls.Add(this.treeContent);
            this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainTemplate.InnerPanel.Name = "innerPanel";
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.DefaultTableStyle;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(267, 428);
            this.mainTemplate.InnerPanel.TabIndex = 2;
            this.mainTemplate.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.Name = "mainTemplate";
            this.mainTemplate.ShowAboutButton = true;
            this.mainTemplate.ShowActivateButton = false;
            this.mainTemplate.ShowBarMenu = true;
            this.mainTemplate.ShowHeaderPanel = false;
            this.mainTemplate.ShowHelpButton = true;
            this.mainTemplate.ShowLogoButton = true;
            this.mainTemplate.ShowNoticeButton = false;
            this.mainTemplate.ShowOptionsButton = false;
            this.mainTemplate.ShowSupportButton = true;
            this.mainTemplate.ShowToolBarPanel = true;
            this.mainTemplate.Size = new System.Drawing.Size(284, 536);
            this.mainTemplate.TabIndex = 4;
            this.mainTemplate.ThreadInfoProperties = null;
            // mainTemplate.ToolBarPanel
            this.mainTemplate.ToolBarPanel.BackColor = System.Drawing.Color.White;
            this.mainTemplate.ToolBarPanel.Controls.Add(this.panelTop);
            this.mainTemplate.ToolBarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainTemplate.ToolBarPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.ToolBarPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainTemplate.ToolBarPanel.Name = "toolBarPanel";
            this.mainTemplate.ToolBarPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.DefaultTableStyle;
            this.mainTemplate.ToolBarPanel.Size = new System.Drawing.Size(284, 88);
            this.mainTemplate.ToolBarPanel.TabIndex = 0;
            this.mainTemplate.ToolBarPanelHeight = 88;
            this.mainTemplate.UseAutoScroll = true;
            // treeContent
            this.treeContent.AutoHeightMaxValue = 0;
            this.treeContent.CheckNodeOnClick = false;
            this.treeContent.ColumnHeadersVisible = true;
            this.treeContent.Columns.Add(this.tableColumnNames);
            this.treeContent.Columns.Add(this.tableColumnValues);
            this.treeContent.Columns.Add(this.tableColumnUndo);
            this.treeContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeContent.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.OnDblClick;
            this.treeContent.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.treeContent.HighlightCheckedNode = false;
            this.treeContent.HighlightedText = null;
            this.treeContent.Location = new System.Drawing.Point(0, 0);
            this.treeContent.Margin = new System.Windows.Forms.Padding(4);
            this.treeContent.MultiSelect = true;
            this.treeContent.Name = "treeContent";
            this.treeContent.SelectNodeOnCheck = false;
            this.treeContent.ShowBorder = false;
            this.treeContent.ShowCheckboxes = true;
            this.treeContent.ShowRowBorders = false;
            this.treeContent.ShowTooltips = true;
            this.treeContent.Size = new System.Drawing.Size(267, 428);
            this.treeContent.TabIndex = 1;
            this.treeContent.UseDefaultStyle = true;
            this.treeContent.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTreeContent_NodeCheckedChanged);
            this.treeContent.NodeValueChanged += new ObroVik.AddIns.AdxControls.TableValueChangedEventHandler(this.onTreeContent_NodeValueChanged);
            this.treeContent.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTreeContent_FocusedNodeChanged);
            this.treeContent.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.onTreeContent_BeforeDrawNode);
            this.treeContent.BeforeEditorShown += new ObroVik.AddIns.AdxControls.TableEditorEventHandler(this.onTreeContent_BeforeEditorShown);
            this.treeContent.AfterEditorHide += new System.EventHandler(this.onTreeContent_AfterEditorHide);
            this.treeContent.ColumnButtonClick += new ObroVik.AddIns.AdxControls.TableNodeButtonClickEventHandler(this.onTreeContent_ColumnButtonClick);
            this.treeContent.NeedShowButtonsForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.onTreeContent_NeedShowButtonsForNode);
            // tableColumnUndo
            this.tableColumnUndo.AllowHighlightText = true;
            this.tableColumnUndo.AllowSort = false;
            this.tableColumnUndo.Caption = "";
            this.tableColumnUndo.Checked = false;
            this.tableColumnUndo.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnUndo.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnUndo.FieldName = "tableColumnUndo";
            this.tableColumnUndo.Fixed = false;
            this.tableColumnUndo.FullSizeButtons = false;
            this.tableColumnUndo.Image = null;
            this.tableColumnUndo.ImageSprite = null;
            this.tableColumnUndo.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnUndo.Items")));
            this.tableColumnUndo.MaxPopupItemsCount = 10;
            this.tableColumnUndo.MinimumWidth = 5;
            this.tableColumnUndo.NullValue = "";
            this.tableColumnUndo.ShowHeaderCheckBox = false;
            this.tableColumnUndo.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnUndo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnUndo.Visible = false;
            this.tableColumnUndo.Width = 75;
            // panelTop
            this.panelTop.Controls.Add(this.panelToolbar);
            this.panelTop.Controls.Add(this.labelCellAddress);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.PanelType = ObroVik.AddIns.AdxControls.PanelType.DefaultTableStyle;
            this.panelTop.Size = new System.Drawing.Size(284, 88);
            this.panelTop.TabIndex = 0;
            // panelToolbar
            this.panelToolbar.BackColor = System.Drawing.Color.Transparent;
            this.panelToolbar.Controls.Add(this.buttonUndo);
            this.panelToolbar.Controls.Add(this.buttonPasteFormula);
            this.panelToolbar.Controls.Add(this.buttonPasteValue);
            this.panelToolbar.Controls.Add(this.separatorMiddle);
            this.panelToolbar.Controls.Add(this.buttonPasteHorisontal);
            this.panelToolbar.Controls.Add(this.buttonPasteVertical);
            this.panelToolbar.Controls.Add(this.lineSeparatorLeft);
            this.panelToolbar.Controls.Add(this.buttonForwardPopup);
            this.panelToolbar.Controls.Add(this.buttonForward);
            this.panelToolbar.Controls.Add(this.buttonBackPopup);
            this.panelToolbar.Controls.Add(this.buttonBack);
            this.panelToolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelToolbar.Location = new System.Drawing.Point(0, 46);
            this.panelToolbar.Name = "panelToolbar";
            this.panelToolbar.Padding = new System.Windows.Forms.Padding(0, 5, 3, 13);
            this.panelToolbar.PanelType = ObroVik.AddIns.AdxControls.PanelType.PanelStyle;
            this.panelToolbar.Size = new System.Drawing.Size(284, 42);
            this.panelToolbar.TabIndex = 2;
            // buttonUndo
            this.buttonUndo.Badge = -1;
            this.buttonUndo.BadgeImage = null;
            this.buttonUndo.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonUndo.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonUndo.DisabledBadgeImage = null;
            this.buttonUndo.DisabledImage = null;
            this.buttonUndo.DisabledImageSprite = null;
            this.buttonUndo.DisableTableStyle = false;
            this.buttonUndo.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonUndo.Image = null;
            this.buttonUndo.ImageSprite = null;
            this.buttonUndo.Location = new System.Drawing.Point(257, 5);
            this.buttonUndo.Name = "buttonUndo";
            this.buttonUndo.Size = new System.Drawing.Size(24, 24);
            this.buttonUndo.TabIndex = 5;
            this.buttonUndo.Text = null;
            this.buttonUndo.UseVisualStyleBackColor = true;
            this.buttonUndo.WithArrow = false;
            this.buttonUndo.Click += new System.EventHandler(this.onButtonUndo_Click);
            // buttonPasteFormula
            this.buttonPasteFormula.AutoSize = true;
            this.buttonPasteFormula.Badge = -1;
            this.buttonPasteFormula.BadgeImage = null;
            this.buttonPasteFormula.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPasteFormula.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonPasteFormula.DisabledBadgeImage = null;
            this.buttonPasteFormula.DisabledImage = null;
            this.buttonPasteFormula.DisabledImageSprite = null;
            this.buttonPasteFormula.DisableTableStyle = false;
            this.buttonPasteFormula.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPasteFormula.Image = null;
            this.buttonPasteFormula.ImageSprite = null;
            this.buttonPasteFormula.Location = new System.Drawing.Point(182, 5);
            this.buttonPasteFormula.Name = "buttonPasteFormula";
            this.buttonPasteFormula.Size = new System.Drawing.Size(24, 24);
            this.buttonPasteFormula.TabIndex = 9;
            this.buttonPasteFormula.Text = null;
            this.buttonPasteFormula.WithArrow = true;
            this.buttonPasteFormula.Click += new System.EventHandler(this.onCommonToolbarPopupButton_Click);
            // buttonPasteValue
            this.buttonPasteValue.AutoSize = true;
            this.buttonPasteValue.Badge = -1;
            this.buttonPasteValue.BadgeImage = null;
            this.buttonPasteValue.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPasteValue.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonPasteValue.DisabledBadgeImage = null;
            this.buttonPasteValue.DisabledImage = null;
            this.buttonPasteValue.DisabledImageSprite = null;
            this.buttonPasteValue.DisableTableStyle = false;
            this.buttonPasteValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPasteValue.Image = null;
            this.buttonPasteValue.ImageSprite = null;
            this.buttonPasteValue.Location = new System.Drawing.Point(158, 5);
            this.buttonPasteValue.Name = "buttonPasteValue";
            this.buttonPasteValue.Size = new System.Drawing.Size(24, 24);
            this.buttonPasteValue.TabIndex = 8;
            this.buttonPasteValue.Text = null;
            this.buttonPasteValue.WithArrow = true;
            this.buttonPasteValue.Click += new System.EventHandler(this.onCommonToolbarPopupButton_Click);
            // separatorMiddle
            this.separatorMiddle.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorMiddle.Location = new System.Drawing.Point(151, 5);
            this.separatorMiddle.Name = "separatorMiddle";
            this.separatorMiddle.Size = new System.Drawing.Size(7, 24);
            this.separatorMiddle.Style = null;
            this.separatorMiddle.TabIndex = 15;
            this.separatorMiddle.TabStop = false;
            this.separatorMiddle.UseDefaultStyle = true;
            // buttonPasteHorisontal
            this.buttonPasteHorisontal.AutoSize = true;
            this.buttonPasteHorisontal.Badge = -1;
            this.buttonPasteHorisontal.BadgeImage = null;
            this.buttonPasteHorisontal.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPasteHorisontal.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonPasteHorisontal.DisabledBadgeImage = null;
            this.buttonPasteHorisontal.DisabledImage = null;
            this.buttonPasteHorisontal.DisabledImageSprite = null;
            this.buttonPasteHorisontal.DisableTableStyle = false;
            this.buttonPasteHorisontal.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPasteHorisontal.Image = null;
            this.buttonPasteHorisontal.ImageSprite = null;
            this.buttonPasteHorisontal.Location = new System.Drawing.Point(127, 5);
            this.buttonPasteHorisontal.Name = "buttonPasteHorisontal";
            this.buttonPasteHorisontal.Size = new System.Drawing.Size(24, 24);
            this.buttonPasteHorisontal.TabIndex = 6;
            this.buttonPasteHorisontal.Text = null;
            this.buttonPasteHorisontal.WithArrow = true;
            this.buttonPasteHorisontal.Click += new System.EventHandler(this.onButtonPasteHorisontalPopup_Click);
            // buttonPasteVertical
            this.buttonPasteVertical.AutoSize = true;
            this.buttonPasteVertical.Badge = -1;
            this.buttonPasteVertical.BadgeImage = null;
            this.buttonPasteVertical.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPasteVertical.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonPasteVertical.DisabledBadgeImage = null;
            this.buttonPasteVertical.DisabledImage = null;
            this.buttonPasteVertical.DisabledImageSprite = null;
            this.buttonPasteVertical.DisableTableStyle = false;
            this.buttonPasteVertical.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPasteVertical.Image = null;
            this.buttonPasteVertical.ImageSprite = null;
            this.buttonPasteVertical.Location = new System.Drawing.Point(103, 5);
            this.buttonPasteVertical.Name = "buttonPasteVertical";
            this.buttonPasteVertical.Size = new System.Drawing.Size(24, 24);
            this.buttonPasteVertical.TabIndex = 4;
            this.buttonPasteVertical.Text = null;
            this.buttonPasteVertical.WithArrow = true;
            this.buttonPasteVertical.Click += new System.EventHandler(this.onButtonPasteVerticalPopup_Click);
            // lineSeparatorLeft
            this.lineSeparatorLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.lineSeparatorLeft.Location = new System.Drawing.Point(96, 5);
            this.lineSeparatorLeft.Name = "lineSeparatorLeft";
            this.lineSeparatorLeft.Size = new System.Drawing.Size(7, 24);
            this.lineSeparatorLeft.Style = null;
            this.lineSeparatorLeft.TabIndex = 15;
            this.lineSeparatorLeft.TabStop = false;
            this.lineSeparatorLeft.UseDefaultStyle = true;
            // buttonForwardPopup
            this.buttonForwardPopup.AutoSize = true;
            this.buttonForwardPopup.Badge = -1;
            this.buttonForwardPopup.BadgeImage = null;
            this.buttonForwardPopup.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonForwardPopup.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonForwardPopup.DisabledBadgeImage = null;
            this.buttonForwardPopup.DisabledImage = null;
            this.buttonForwardPopup.DisabledImageSprite = null;
            this.buttonForwardPopup.DisableTableStyle = false;
            this.buttonForwardPopup.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonForwardPopup.Image = null;
            this.buttonForwardPopup.ImageSprite = null;
            this.buttonForwardPopup.Location = new System.Drawing.Point(72, 5);
            this.buttonForwardPopup.Name = "buttonForwardPopup";
            this.buttonForwardPopup.Size = new System.Drawing.Size(24, 24);
            this.buttonForwardPopup.TabIndex = 3;
            this.buttonForwardPopup.Text = null;
            this.buttonForwardPopup.Visible = false;
            this.buttonForwardPopup.WithArrow = true;
            this.buttonForwardPopup.Click += new System.EventHandler(this.onButtonHistoryPopup_Click);
            // buttonForward
            this.buttonForward.AutoSize = true;
            this.buttonForward.Badge = -1;
            this.buttonForward.BadgeImage = null;
            this.buttonForward.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonForward.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonForward.DisabledBadgeImage = null;
            this.buttonForward.DisabledImage = null;
            this.buttonForward.DisabledImageSprite = null;
            this.buttonForward.DisableTableStyle = false;
            this.buttonForward.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonForward.Image = null;
            this.buttonForward.ImageSprite = null;
            this.buttonForward.Location = new System.Drawing.Point(48, 5);
            this.buttonForward.Name = "buttonForward";
            this.buttonForward.Size = new System.Drawing.Size(24, 24);
            this.buttonForward.TabIndex = 2;
            this.buttonForward.Text = null;
            this.buttonForward.WithArrow = false;
            this.buttonForward.Click += new System.EventHandler(this.onButtonForward_Click);
            // buttonBackPopup
            this.buttonBackPopup.AutoSize = true;
            this.buttonBackPopup.Badge = -1;
            this.buttonBackPopup.BadgeImage = null;
            this.buttonBackPopup.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBackPopup.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonBackPopup.DisabledBadgeImage = null;
            this.buttonBackPopup.DisabledImage = null;
            this.buttonBackPopup.DisabledImageSprite = null;
            this.buttonBackPopup.DisableTableStyle = false;
            this.buttonBackPopup.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonBackPopup.Image = null;
            this.buttonBackPopup.ImageSprite = null;
            this.buttonBackPopup.Location = new System.Drawing.Point(24, 5);
            this.buttonBackPopup.Name = "buttonBackPopup";
            this.buttonBackPopup.Size = new System.Drawing.Size(24, 24);
            this.buttonBackPopup.TabIndex = 1;
            this.buttonBackPopup.Text = null;
            this.buttonBackPopup.Visible = false;
            this.buttonBackPopup.WithArrow = true;
            this.buttonBackPopup.Click += new System.EventHandler(this.onButtonHistoryPopup_Click);
            // buttonBack
            this.buttonBack.AutoSize = true;
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ButtonStyle;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(0, 5);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(24, 24);
            this.buttonBack.TabIndex = 0;
            this.buttonBack.Text = null;
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
            // labelCellAddress
            this.labelCellAddress.AutoSize = true;
            this.labelCellAddress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelCellAddress.BackColor = System.Drawing.Color.Transparent;
            this.labelCellAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCellAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(107)))), ((int)(((byte)(156)))));
            this.labelCellAddress.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelCellAddress.Location = new System.Drawing.Point(0, 9);
            this.labelCellAddress.Name = "labelCellAddress";
            this.labelCellAddress.Size = new System.Drawing.Size(45, 21);
            this.labelCellAddress.TabIndex = 1;
            this.labelCellAddress.Text = "(none)";
            // contextMenuPasteFormula
            this.contextMenuPasteFormula.Name = "contextMenuPasteFormula";
            this.contextMenuPasteFormula.ShowItemToolTips = false;
            this.contextMenuPasteFormula.Size = new System.Drawing.Size(61, 4);
            this.contextMenuPasteFormula.UseDefaultStyle = true;
            // contextMenuItemResultsVertical
            this.contextMenuItemResultsVertical.DropDown = this.contextMenuPasteFormula;
            this.contextMenuItemResultsVertical.ImageSprite = null;
            this.contextMenuItemResultsVertical.Name = "contextMenuItemResultsVertical";
            this.contextMenuItemResultsVertical.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemResultsVertical.Size = new System.Drawing.Size(200, 30);
            this.contextMenuItemResultsVertical.Text = "Paste Results Vertical";
            this.contextMenuItemResultsVertical.UseDefaultStyle = true;
            this.contextMenuItemResultsVertical.DropDownOpened += new System.EventHandler(this.onContextMenuItemResultsVertical_DropDownOpened);
            // contextMenuItemResultsHorizontal
            this.contextMenuItemResultsHorizontal.DropDown = this.contextMenuPasteFormula;
            this.contextMenuItemResultsHorizontal.ImageSprite = null;
            this.contextMenuItemResultsHorizontal.Name = "contextMenuItemResultsHorizontal";
            this.contextMenuItemResultsHorizontal.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemResultsHorizontal.Size = new System.Drawing.Size(200, 30);
            this.contextMenuItemResultsHorizontal.Text = "Paste Results Horizontal";
            this.contextMenuItemResultsHorizontal.UseDefaultStyle = true;
            this.contextMenuItemResultsHorizontal.DropDownOpened += new System.EventHandler(this.onContextMenuItemResultsHorizontal_DropDownOpened);
            // contextMenuItemToOneCell
            this.contextMenuItemToOneCell.DropDown = this.contextMenuPasteFormula;
            this.contextMenuItemToOneCell.ImageSprite = null;
            this.contextMenuItemToOneCell.Name = "contextMenuItemToOneCell";
            this.contextMenuItemToOneCell.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemToOneCell.Size = new System.Drawing.Size(200, 30);
            this.contextMenuItemToOneCell.Text = "To One Cell";
            this.contextMenuItemToOneCell.UseDefaultStyle = true;
            this.contextMenuItemToOneCell.DropDownOpened += new System.EventHandler(this.onContextMenuItemToOneCell_DropDownOpened);
            // contextMenuHistory
            this.contextMenuHistory.Name = "contextMenuHistory";
            this.contextMenuHistory.ShowItemToolTips = false;
            this.contextMenuHistory.Size = new System.Drawing.Size(153, 26);
            this.contextMenuHistory.UseDefaultStyle = true;
            // contextMenuPasteFormulaRange
            this.contextMenuPasteFormulaRange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuGroupOneCell,
            this.contextMenuItemToOneCell,
            this.contextMenuGroupByRange,
            this.contextMenuItemResultsVertical,
            this.contextMenuItemResultsHorizontal});
            this.contextMenuPasteFormulaRange.Name = "contextMenu1";
            this.contextMenuPasteFormulaRange.ShowItemToolTips = false;
            this.contextMenuPasteFormulaRange.Size = new System.Drawing.Size(201, 142);
            this.contextMenuPasteFormulaRange.UseDefaultStyle = true;
            // contextMenuGroupOneCell
            this.contextMenuGroupOneCell.Name = "contextMenuGroupOneCell";
            this.contextMenuGroupOneCell.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuGroupOneCell.Size = new System.Drawing.Size(200, 24);
            this.contextMenuGroupOneCell.Text = "contextMenuGroup1";
            this.contextMenuGroupOneCell.UseDefaultStyle = true;
            // contextMenuGroupByRange
            this.contextMenuGroupByRange.Name = "contextMenuGroupByRange";
            this.contextMenuGroupByRange.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuGroupByRange.Size = new System.Drawing.Size(200, 24);
            this.contextMenuGroupByRange.Text = "contextMenuGroup2";
            this.contextMenuGroupByRange.UseDefaultStyle = true;
            // ContentView
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.mainTemplate);
            this.Name = "ContentView";
            this.Size = new System.Drawing.Size(284, 536);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.mainTemplate.ToolBarPanel.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelToolbar.ResumeLayout(false);
            this.panelToolbar.PerformLayout();
            this.contextMenuPasteFormulaRange.ResumeLayout(false);
            this.ResumeLayout(false);
        }
#endregion InitializeComponent
    }
}
