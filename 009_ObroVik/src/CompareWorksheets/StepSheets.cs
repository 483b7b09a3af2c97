/*
 * Lets the user tick two worksheets from the open workbooks and stores them as slot one and slot
 * two in the owning CompareTwoSheets wizard. A two-level table lists workbooks, with their visible
 * sheets beneath them. HandleWorkbook builds each workbook row, gives rows that cannot be used an
 * int Tag, and preselects the active sheet. NodeCheckedChanging and NodeCheckedChanged write the
 * workbook path, sheet name, range text and range wrapper into Workbook1Info or Workbook2Info, and
 * the footer labels mirror those two slots. The list is built once, after the control first gets a
 * parent, through the wizard's async dispatcher, and each Excel COM object taken is released in a
 * finally block.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using OneDriveAPI = ObroVik.AddIns.SplitWorkbook.OneDriveAPI;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
namespace CompareWorksheets
{
	public partial class StepSheets : CompareWorksheets.StepBase
	{
        /// <summary>
        /// Rescales the layout values that are fixed in pixels in the designer: the first and last
        /// panel columns (12 and 32) and the swap button's top and bottom margins (14 and 16), all
        /// converted for the current DPI.
        /// </summary>
        protected override void OnDPIChanged() {
            base.OnDPIChanged();
            panelSheets.ColumnStyles[0].Width = DPIUtils.GetDPISize(12, DPI);
            panelSheets.ColumnStyles[3].Width = DPIUtils.GetDPISize(32, DPI);
            buttonSwapSheets.Margin = new Padding(0, DPIUtils.GetDPISize(14, DPI), 0, DPIUtils.GetDPISize(16, DPI));
        }

        /// <summary>
        /// Holds the selection manager's Enabled state from before a dialog opens, so
        /// AfterShowDialog can put it back.
        /// </summary>
        bool _prevSelectionManagerEnabled;
        /// <summary>
        /// While true, RangeWrapper_AddressChanged ignores address changes and leaves the table and
        /// both slots untouched.
        /// </summary>
        bool _disableRangeWrapperEvents;
        /// <summary>
        /// Cached sprite sets that GetWorkbookIcon and GetSwapSheetsIcon create on first use and
        /// then reuse.
        /// </summary>
        ObroVik.AddIns.Styles.SpriteSet workbookoldSprite;
        ObroVik.AddIns.Styles.SpriteSet workbookSprite;
        ObroVik.AddIns.Styles.SpriteSet swapSprite, swapSpriteDisabled;

        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.AdxControls.Button buttonOpenWorkbook;
        /// <summary>
        /// Tree of workbooks and sheets. Level 0 rows are workbooks: their Tag is the full path as
        /// a string when usable, or a negative int when not. Level 1 rows are worksheets, and
        /// protected sheets carry an int Tag. The "fWorksheet" column holds names and the "fRange"
        /// column holds range addresses or status text.
        /// </summary>
        private ObroVik.AddIns.AdxControls.Table tableWorkbooks;
        private ObroVik.AddIns.AdxControls.TableColumn tcWorksheet;
        private ObroVik.AddIns.AdxControls.TableColumn tcRange;
        private ObroVik.AddIns.AdxControls.Button buttonSelectRange;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelSheets;
        private ObroVik.AddIns.AdxControls.Label labelSheet2Text;
        private ObroVik.AddIns.AdxControls.Label labelSheet2Name;
        private ObroVik.AddIns.AdxControls.Label labelSheet1Name;
        private ObroVik.AddIns.AdxControls.Label labelSheet1Text;
        private ObroVik.AddIns.AdxControls.Button buttonExpandRange;
        private ObroVik.AddIns.AdxControls.Button buttonSwapSheets;

        /// <summary>
        /// Turns off the selection manager while a dialog is shown and remembers its previous state
        /// for AfterShowDialog.
        /// </summary>
        protected override void BeforeShowDialog() {
            _prevSelectionManagerEnabled = owner.SelectionManager.Enabled;
            owner.SelectionManager.Enabled = false;
        }
        protected override void AfterShowDialog() {
            owner.SelectionManager.Enabled = _prevSelectionManagerEnabled;
        }

        /// <summary>
        /// Formatting used for every address written into the range column and into the slots'
        /// Range text.
        /// </summary>
        SelectRangeAddressOptions _selectRangeOptions = new SelectRangeAddressOptions() {
            Absolute = true,
            External = false,
            ShowBookName = false
        };
        
        /// <summary>
        /// Finds the range wrapper for the focused row, or null when no row is focused or the
        /// focused row is unticked.
        /// </summary>
        internal RangeWrapper CurrentWrapper {
            get {
                if (tableWorkbooks.FocusedNode != null && tableWorkbooks.FocusedNode.Checked) {
                    // The parent workbook row's Tag is the full path. Rows with an int Tag cannot
                    // be ticked, so a ticked sheet always sits under a path.
                    string workbookName = tableWorkbooks.FocusedNode.ParentNode.Tag.ToString();
                    string worksheetName = tableWorkbooks.FocusedNode.GetText(this.tcWorksheet);

                    // Slot one matches only on both full path and sheet name. Any other ticked
                    // sheet is taken to be slot two.
                    if (workbookName == owner.Workbook1Info.WorkbookFullName && worksheetName == owner.Workbook1Info.Sheet)
                        return owner.Workbook1Info.RangeWrapper;
                    return owner.Workbook2Info.RangeWrapper;
                }
                return null;
            }
        }

        public StepSheets()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wizard constructor keeps the owner that holds both slots. It leaves initialized
        /// false so the table is filled the first time a parent is set.
        /// </summary>
        public StepSheets(CompareTwoSheets wizard, bool isPreviousStepSkipped): base(true, 1, 4)
        {
            this.owner = wizard;
            this.ID = 2;
            InitializeComponent();
            applyLanguage();
            this.initialized = false;
        }
		
        private CompareTwoSheets owner;
        private bool initialized;

        /// <summary>
        /// Sets the localized header and the images and tooltips for the two range-column buttons
        /// and the open and swap buttons. Button 0 selects a range and button 1 expands it.
        /// </summary>
        private void applyLanguage() {
            HeaderText = CompareWorksheets.Localization.ui.stepSheetsHeader;
            this.tcRange.Buttons[0].ImageSprite = ObroVik.AddIns.Common.DPISprites.SelectRange;
            this.tcRange.Buttons[0].SetTooltip(ObroVik.AddIns.Controllers.strings.ButtonSelectRangeTooltip);
            this.tcRange.Buttons[1].ImageSprite = ObroVik.AddIns.Common.DPISprites.ExpandRange;
            this.tcRange.Buttons[1].SetTooltip(ObroVik.AddIns.Controllers.strings.ButtonExpandRangeTooltip);
            this.buttonOpenWorkbook.Text = CompareWorksheets.Localization.ui.stepSheetsOpenWorkbook;
            this.buttonOpenWorkbook.ImageSprite = DPISprites.Open_workbook;
            this.buttonSwapSheets.ImageSprite = GetSwapSheetsIcon(false);
            this.buttonSwapSheets.DisabledImageSprite = GetSwapSheetsIcon(true);
            this.buttonSwapSheets.SetTooltip(CompareWorksheets.Localization.ui.stepSheetsButtonSwapSheetsTooltip);
        }

        /// <summary>
        /// Calls the handler straight away as well as subscribing to it, so a control that already
        /// has a parent still gets initialized.
        /// </summary>
        internal override void InitializeControls() {
            this.ParentChanged += new System.EventHandler(this.on_ParentChanged);
            on_ParentChanged(null, null);
        }

        /// <summary>
        /// Does nothing until a parent exists. The list is then built through a callback posted
        /// with delay 20, and the initialized flag keeps later parent changes from building it
        /// again.
        /// </summary>
        private void on_ParentChanged(Object sender, EventArgs e) {
            if (this.Parent != null) {
                owner.AsyncDispatcher.PostCallback("StepSheets.OnParentChanged", (param) => {
                    if (!this.initialized) {
                        OnSelectedChange();
                        BuildFooterString();
                    }
                    this.initialized = true;
                }, null, 20);
            }
        }

        /// <summary>
        /// Puts keyboard focus on the workbook table when this step becomes active.
        /// </summary>
        internal override void ActivateProperControl()
        {
			this.tableWorkbooks.Focus();
		}

        #region Events

        /// <summary>
        /// Sets grey text on rows that cannot be chosen. Workbook rows turn grey when marked
        /// unusable, or for all of them once both slots are filled. Sheet rows turn grey when
        /// protected, or when both slots are filled and the row itself is unticked. Hover, pressed
        /// and unfocused-selection styles take the normal style so the grey does not change with
        /// hover or press.
        /// </summary>
        private void tableWorkbooks_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            if (e.Node == null)
                return;

            if (e.Node.Level == 0) {
                if (e.Node.Tag is int) {
                    e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                    e.Style.Hover = e.Style.Normal;
                    e.Style.Pressed = e.Style.Normal;
                    e.Style.SelectedUnfocused = e.Style.Normal;
                } else {
                    if (!string.IsNullOrEmpty(owner.Workbook1Info.WorkbookFullName) && !string.IsNullOrEmpty(owner.Workbook2Info.WorkbookFullName)) {
                        e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                        e.Style.Hover = e.Style.Normal;
                        e.Style.Pressed = e.Style.Normal;
                        e.Style.SelectedUnfocused = e.Style.Normal;
                    }
                }
            }

            // Protected sheets (int Tag) stay grey whatever the slot state is, so the method
            // returns straight after styling them.
            if (e.Node.Level == 1)
            {
				if (e.Node.Tag is int)
				{
                    e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                    e.Style.Hover = e.Style.Normal;
                    e.Style.Pressed = e.Style.Normal;
                    e.Style.SelectedUnfocused = e.Style.Normal;
					return;
				}

                // With both slots full, only the two ticked rows keep their normal colour, which
                // shows that no third sheet can be added.
                if ((!string.IsNullOrEmpty(owner.Workbook1Info.WorkbookFullName) &&
					!string.IsNullOrEmpty(owner.Workbook2Info.WorkbookFullName) && 
					!e.Node.Checked))
				{
                    e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                    e.Style.Hover = e.Style.Normal;
                    e.Style.Pressed = e.Style.Normal;
                    e.Style.SelectedUnfocused = e.Style.Normal;
                }
			}
        }

        /// <summary>
        /// Unusable workbooks hold only a placeholder child, so any attempt to expand them is
        /// reversed on both the node and the event.
        /// </summary>
        private void tableWorkbooks_NodeExpandedChanged(object sender, TableExpandedChangedEventArgs e)
        {
            if (e.Node != null)
            {
				if (e.Node.Tag is int)
				{
					e.Node.Expanded = false;
					e.Expanded = false;
					return;
				}
			}
        }

        /// <summary>
        /// Range buttons appear only on ticked sheet rows, because CurrentWrapper and the range
        /// handlers need a slot that belongs to the row.
        /// </summary>
        private void tableWorkbooks_NeedShowButtonsForNode(object sender, TableShowButtonsEventArgs e)
        {
            if (e.Node != null)
            {
				if (e.Node.Level == 0)
				{
					e.Show = false;
					return;
				}
				e.Show = e.Node.Checked;
			}
        }

        /// <summary>
        /// Workbook rows get no checkbox. For sheet rows e.Show is left as the table set it.
        /// </summary>
        private void tableWorkbooks_NeedShowCheckBoxForNode(object sender, TableShowButtonsEventArgs e)
        {
            if (e.Node != null)
            {
				if (e.Node.Level == 0)
				{
					e.Show = false;
				}
			}
        }

        /// <summary>
        /// Blocks ticks that would break the two-slot model. Workbook rows, protected sheets and
        /// unusable rows are always refused. A new tick is refused once both slots are full, while
        /// unticking a sheet row is never blocked here.
        /// </summary>
        private void tableWorkbooks_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
			if (e.Node == null)
				return;
			
			if (e.Node.Level == 0)
			{
				e.Cancel = true;
				return;
			}

			if (e.Node.Tag is int)
			{
				e.Cancel = true;
				return;
			}

			// Example: slot one holds Book1/Sheet1 and slot two holds Book2/Data, so a tick on any
			// third sheet is cancelled until one of them is unticked.
			if (e.NewValue)
				e.Cancel = !string.IsNullOrEmpty(owner.Workbook1Info.WorkbookFullName) && !string.IsNullOrEmpty(owner.Workbook2Info.WorkbookFullName);
        }

        /// <summary>
        /// Turns a tick into slot data and an untick into slot removal. It then refreshes the
        /// footer and redraws the table so the grey styling follows the new slot state.
        /// </summary>
        private void tableWorkbooks_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
			if (e.Node == null || e.Node.Level == 0)
				return;
			
			if (e.Checked)
			{
                // The first free slot is filled, with slot one before slot two. Because unticking
                // shifts slot two into slot one, a new tick fills slot two only when slot one
                // already holds another sheet (the active sheet is ticked after it fills slot one).
                if (string.IsNullOrEmpty(owner.Workbook1Info.WorkbookFullName))
                {
                    // Stores the workbook's full path (from the parent Tag), its display name
                    // (from the parent's worksheet-column text) and the sheet name.
                    // CurrentWrapper, RangeWrapper_AddressChanged and unticking all match on these
                    // values.
                    owner.Workbook1Info.WorkbookFullName = e.Node.ParentNode.Tag.ToString(); ;
                    owner.Workbook1Info.WorkbookName = e.Node.ParentNode.GetText(this.tcWorksheet);
                    owner.Workbook1Info.Sheet = e.Node.GetText(this.tcWorksheet);
                    // The sheet is activated in Excel so the user sees it, and its used data range
                    // becomes the default compare range.
                    Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp, owner.Workbook1Info.WorkbookFullName, owner.Workbook1Info.Sheet);
                    if (worksheet != null) {
                        try {
                            worksheet.Activate();
                            Microsoft.Office.Interop.Excel.Range usedRange = worksheet.Cells;
                            if (usedRange != null) {
                                try {
                                    // Narrows the sheet's full cell range to the range that holds
                                    // data. When this returns null the slot keeps its names but
                                    // gets no wrapper or range.
                                    Microsoft.Office.Interop.Excel.Range selection = ObroVik.AddIns.XL.adxRangeUtils.GetUsedDataRange(usedRange, false);
                                    if (selection != null) {
                                        try {
                                            owner.Workbook1Info.RangeWrapper = new RangeWrapper(selection, true);
                                            // Connects the wrapper so later edits to the range
                                            // flow back into the table cell and the slot through
                                            // RangeWrapper_AddressChanged.
                                            owner.Workbook1Info.RangeWrapper.AddressChanged += new EventHandler(RangeWrapper_AddressChanged);
                                            owner.Workbook1Info.RangeWrapper.Select(false);
                                            // Shows the address in the row's range column, then
                                            // reads the cell text back so the slot's Range matches
                                            // what the table displays.
                                            e.Node.SetValue(this.tcRange.FieldName, owner.Workbook1Info.RangeWrapper.GetAddress(this._selectRangeOptions));
                                            owner.Workbook1Info.Range = e.Node.GetText(this.tcRange);
                                            // The range is also kept in the form
                                            // ConvertToAsposeStyle returns, next to the Excel
                                            // address text.
                                            owner.Workbook1Info.RangeAspose = RangeUtils.ConvertToAsposeStyle(selection);
                                        } finally {
                                            // The COM objects are released innermost first
                                            // (selection, then cell range, then worksheet), each
                                            // in its own finally, so an exception part way through
                                            // still releases what was taken.
                                            Marshal.ReleaseComObject(selection);
                                        }
                                    }
                                } finally {
                                    Marshal.ReleaseComObject(usedRange);
                                }
                            }
                            AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
                            tableWorkbooks.Focus();
                        } finally {
                            Marshal.ReleaseComObject(worksheet);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(owner.Workbook2Info.WorkbookFullName) && !(e.Node.ParentNode.Tag.ToString() == owner.Workbook1Info.WorkbookFullName && e.Node.GetText(this.tcWorksheet) == owner.Workbook1Info.Sheet))
                {
                    // Slot two is filled the same way as slot one, with the same wrapper wiring,
                    // range text and releases. It is reached only when slot one is taken by a
                    // different sheet.
                    owner.Workbook2Info.WorkbookFullName = e.Node.ParentNode.Tag.ToString(); ;
                    owner.Workbook2Info.WorkbookName = e.Node.ParentNode.GetText(this.tcWorksheet);
                    owner.Workbook2Info.Sheet = e.Node.GetText(this.tcWorksheet);
                    Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp, owner.Workbook2Info.WorkbookFullName, owner.Workbook2Info.Sheet);
                    if (worksheet != null) {
                        try {
                            worksheet.Activate();
                            Microsoft.Office.Interop.Excel.Range usedRange = worksheet.Cells;
                            if (usedRange != null) {
                                try {
                                    Microsoft.Office.Interop.Excel.Range selection = ObroVik.AddIns.XL.adxRangeUtils.GetUsedDataRange(usedRange, false);
                                    if (selection != null) {
                                        try {
                                            owner.Workbook2Info.RangeWrapper = new RangeWrapper(selection, true);
                                            owner.Workbook2Info.RangeWrapper.AddressChanged += new EventHandler(RangeWrapper_AddressChanged);
                                            owner.Workbook2Info.RangeWrapper.Select(false);
                                            e.Node.SetValue(this.tcRange.FieldName, owner.Workbook2Info.RangeWrapper.GetAddress(this._selectRangeOptions));
                                            owner.Workbook2Info.Range = e.Node.GetText(this.tcRange);
                                            owner.Workbook2Info.RangeAspose = RangeUtils.ConvertToAsposeStyle(selection);
                                        } finally {
                                            Marshal.ReleaseComObject(selection);
                                        }
                                    }
                                } finally {
                                    Marshal.ReleaseComObject(usedRange);
                                }
                            }
                            AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
                            tableWorkbooks.Focus();
                        } finally {
                            Marshal.ReleaseComObject(worksheet);
                        }
                    }
                }
                // Range picking is switched on after any tick, since the ticked sheet now has a
                // range that can be edited.
                owner.SelectionManager.Enabled = true;
			}
			else
			{
				// Clears the range cell first so an unticked row shows no address.
				e.Node.SetValue(this.tcRange.FieldName, string.Empty);
                string workbookName = e.Node.ParentNode.Tag.ToString();
                string worksheetName = e.Node.GetText(this.tcWorksheet);

                // Slot two is checked first. Freeing slot one moves slot two into it, so slot one
                // stays filled whenever slot two is. Example: with A in slot one and B in slot
                // two, unticking A leaves B in slot one and slot two empty.
                if (workbookName == owner.Workbook2Info.WorkbookFullName && worksheetName == owner.Workbook2Info.Sheet)
                    owner.Workbook2Info.Reset();
                else if (workbookName == owner.Workbook1Info.WorkbookFullName && worksheetName == owner.Workbook1Info.Sheet) {
                    if (string.IsNullOrEmpty(owner.Workbook2Info.WorkbookFullName)) {
                        owner.Workbook1Info.Reset();
                    } else {
                        owner.Workbook1Info.Assign(owner.Workbook2Info);
                        owner.Workbook2Info.Reset();
                    }
                }

                // Range picking is switched off because the row that was just unticked has no slot
                // any more.
                owner.SelectionManager.Enabled = false;
			}
            // The footer is refreshed after every tick or untick, including a tick that filled no
            // slot.
            this.BuildFooterString();
            e.Node.ParentTable.Refresh();
        }

        /// <summary>
        /// Range picking is on only while the focused row is a ticked sheet. Moving onto one also
        /// activates that sheet in Excel so the workbook window follows the table.
        /// </summary>
        private void tableWorkbooks_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
            if (owner != null && owner.SelectionManager != null)
            {
                owner.SelectionManager.Enabled = e.Node != null && e.Node.Checked;
            }

			if (e.Node != null && e.Node.Checked)
			{
                string workbookFullName = e.Node.ParentNode.Tag.ToString();
                string sheetName = e.Node.GetText(this.tcWorksheet);

                Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp, workbookFullName, sheetName);
                if (worksheet != null) {
                    try {
                        // The cursor is set back to the default and focus returned to the table
                        // after Excel activates the sheet.
                        worksheet.Activate();
                        AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
                        tableWorkbooks.Focus();
                    } finally {
                        Marshal.ReleaseComObject(worksheet);
                    }
                }
            }
        }

        /// <summary>
        /// CheckNodeOnClick is off in the designer, so this handler is what turns a click on the
        /// name cell into a tick toggle. Clicks in the range column do not toggle.
        /// </summary>
        private void tableWorkbooks_NodeClick(object sender, TableNodeClickEventArgs e)
        {
			if (e.Node == null)
				return;
			
			if (e.Column == this.tcWorksheet)
				e.Node.Checked = !e.Node.Checked;
        }

        private void buttonOpenWorkbook_Click(object sender, EventArgs e) {
            //Disable selection bahavior for not opened wizard
            tableWorkbooks.NodeClick -= tableWorkbooks_NodeClick;
            // Focus changes are unhooked as well, since opening or activating workbooks below can
            // move focus without the user choosing a row.
            tableWorkbooks.FocusedNodeChanged -= tableWorkbooks_FocusedNodeChanged;
            try {
                // Uses Excel's own file-picker dialog, so the selection is read from Office's
                // SelectedItems collection.
                Microsoft.Office.Core.FileDialog fileDialog = AddinManager.GetInstance().ExcelApp.get_FileDialog
                    (Microsoft.Office.Core.MsoFileDialogType.msoFileDialogFilePicker);
                if (fileDialog != null) {
                    try {
                        fileDialog.FilterIndex = 2;
                        fileDialog.Show();
                        Microsoft.Office.Core.FileDialogSelectedItems selectedItems = fileDialog.SelectedItems;
                        if (selectedItems != null) {
                            try {
                                // Nothing is loaded when the dialog closes with no file chosen.
                                // Node loading and Excel main-window enabling stay bracketed by
                                // the finally below.
                                if (selectedItems.Count > 0) {
                                    tableWorkbooks.BeginLoadNodes();
                                    AdxHelper.SelectionManager.EnableXlMainWindows(true);
                                    try {
                                        // Office collections are 1-based, so the loop runs from 1
                                        // to Count.
                                        for (int i = 1; i <= selectedItems.Count; i++) {
                                            Microsoft.Office.Interop.Excel._Workbook newWorkbook = null;
                                            try {
                                                // A workbook that is already open is reused,
                                                // otherwise it is opened. Any failure is swallowed,
                                                // so a file that cannot be opened is skipped and the
                                                // loop goes on to the next.
                                                newWorkbook = WorkbookUtils.CheckOpenedWorkbooks(AddinManager.GetInstance().ExcelApp, selectedItems.Item(i));
                                                if (newWorkbook == null)
                                                    newWorkbook = WorkbookUtils.OpenWorkbook(AddinManager.GetInstance().ExcelApp, selectedItems.Item(i));
                                            } catch {
                                            }
                                            if (newWorkbook != null) {
                                                try {
                                                    // Paths are compared without regard to case. A
                                                    // workbook already listed gets no second row, and
                                                    // HandleWorkbook receives null for the active book
                                                    // and sheet, so no sheet is preselected here.
                                                    if (this.tableWorkbooks.Nodes.Find(_x => _x.Tag is string && ((string)_x.Tag).ToLower() == newWorkbook.FullName.ToLower()) == null)
                                                        HandleWorkbook(newWorkbook, null, null);
                                                } finally {
                                                    Marshal.ReleaseComObject(newWorkbook);
                                                }
                                            }
                                        }
                                    } finally {
                                        // Ends the batch load and turns Excel's main windows off
                                        // again, even when loading throws.
                                        tableWorkbooks.EndLoadNodes();
                                        AdxHelper.SelectionManager.EnableXlMainWindows(false);
                                    }
                                }
                            } finally {
                                Marshal.ReleaseComObject(selectedItems);
                            }
                        }
                    } finally {
                        Marshal.ReleaseComObject(fileDialog);
                    }
                }
                // The Excel cursor is set to the northwest arrow after the dialog, whether or not
                // anything was chosen.
                AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlNorthwestArrow;
                tableWorkbooks.Focus();
            } finally {
                // The click and focus handlers are re-attached through a callback posted with
                // delay 100 instead of directly. If no dispatcher exists they are not re-attached.
                owner.AsyncDispatcher?.PostCallback("RestoreEvent", (param) => {
                    tableWorkbooks.NodeClick += tableWorkbooks_NodeClick;
                    tableWorkbooks.FocusedNodeChanged += tableWorkbooks_FocusedNodeChanged;
                }, null, 100);
            }
        }

        private void tableWorkbooks_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
        {
            // The first button picks the range of the focused sheet, the second expands it.
            Utils.PickRange(CurrentWrapper, e.Button == tcRange.Buttons[1]);
        }

        /// <summary>
        /// Alt+Up on a ticked sheet row acts like the first range button (select range). The key is
        /// marked handled, and the click is posted with delay 50 so it runs after this key event
        /// has finished.
        /// </summary>
        private void tableWorkbooks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.Alt && e.KeyCode == Keys.Up) {
                e.Handled = true;
                if (tableWorkbooks.FocusedNode != null && tableWorkbooks.FocusedNode.Checked) {
                    owner?.AsyncDispatcher?.PostCallback("StepSheets.KeyDown", (x) => {
                        tableWorkbooks_ColumnButtonClick(tableWorkbooks, new TableNodeButtonClickEventArgs(tableWorkbooks.FocusedNode, tcRange, tcRange.Buttons[0]));
                    }, null, 50);
                }
            }
        }

        /// <summary>
        /// Keeps the table and the slots in step when a range wrapper's address changes. The slot
        /// is picked from the focused row's workbook and sheet, not from which wrapper raised the
        /// event.
        /// </summary>
        private void RangeWrapper_AddressChanged(object sender, EventArgs e)
        {
            if (!this._disableRangeWrapperEvents)
			{
				TableNode node = tableWorkbooks.FocusedNode;
				if (node != null && node.Checked)
                {
                    string workbookName = node.ParentNode.Tag.ToString();
                    string worksheetName = node.GetText(this.tcWorksheet);

                    // The wrapper that raised the event gives its current range. Its address fills
                    // the focused row's range cell, and the cell text then becomes the slot's
                    // Range.
                    Microsoft.Office.Interop.Excel.Range selection = (sender as RangeWrapper).GetRange();
                    if (selection != null) {
                        try {
                            node.SetValue(this.tcRange.FieldName, (sender as RangeWrapper).GetAddress(this._selectRangeOptions));

                            // A focused sheet that does not match slot one is written into slot
                            // two, as in CurrentWrapper.
                            if (workbookName == owner.Workbook1Info.WorkbookFullName && worksheetName == owner.Workbook1Info.Sheet) {
                                owner.Workbook1Info.Range = node.GetText(this.tcRange);
                                owner.Workbook1Info.RangeAspose = RangeUtils.ConvertToAsposeStyle(selection);
                            } else {
                                owner.Workbook2Info.Range = node.GetText(this.tcRange);
                                owner.Workbook2Info.RangeAspose = RangeUtils.ConvertToAsposeStyle(selection);
                            }
                        } finally {
                            Marshal.ReleaseComObject(selection);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the two slots through a temporary WorkbookInfo and three Assign calls. Both rows
        /// stay ticked, so only the footer needs to be rebuilt.
        /// </summary>
        private void buttonSwapSheets_Click(object sender, EventArgs e) {
            WorkbookInfo tempInfo = new WorkbookInfo();
            tempInfo.Assign(owner.Workbook1Info);
            owner.Workbook1Info.Assign(owner.Workbook2Info);
            owner.Workbook2Info.Assign(tempInfo);

            BuildFooterString();
        }
        #endregion

		/// <summary>
		/// Builds the table once. The table is resized to its DPI-scaled designer placement, every
		/// open workbook gets a row, and the active sheet of the active workbook is preselected
		/// into slot one. The workbook holding a ticked sheet is then moved to the top.
		/// </summary>
		private void OnSelectedChange()
		{
			// The width is changed by one pixel before location and size are set back to the
			// designer values of 6,108 and 576×256 scaled for DPI.
			this.tableWorkbooks.Width -= 1;
			this.tableWorkbooks.Location = new Point(DPIUtils.GetDPISize(6, DPI),DPIUtils.GetDPISize(108, DPI));
			this.tableWorkbooks.Size = new Size(DPIUtils.GetDPISize(576, DPI), DPIUtils.GetDPISize(256, DPI));

            // Without an active workbook or sheet the table stays empty and only the cursor is
            // reset.
            Microsoft.Office.Interop.Excel.Workbook activeBook = AddinManager.GetInstance().ExcelApp.ActiveWorkbook;
            if (activeBook != null) {
                try {
                    object activeSheet = AddinManager.GetInstance().ExcelApp.ActiveSheet;
                    if (activeSheet != null) {
                        try {
                            tableWorkbooks.BeginLoadNodes();
                            Microsoft.Office.Interop.Excel._Worksheet sheet = activeSheet as Microsoft.Office.Interop.Excel._Worksheet;
                            // Each open workbook goes through HandleWorkbook with the active book
                            // and sheet, so only the matching sheet gets ticked.
                            WorkbookUtils.EnumWorkbooks(AddinManager.GetInstance().ExcelApp, (workbook) => {
                                HandleWorkbook(workbook, activeBook, sheet);
                            });

                            //Get first node with checked item
                            if (this.tableWorkbooks.Nodes.Count > 1 && this.tableWorkbooks.CheckedNodesCount > 0) {
                                // Picks the first usable workbook row that has a ticked sheet.
                                // Example: if the active workbook's row is at index 2, it is
                                // removed and inserted at index 0.
                                TableNode nodeToBringFront = null;
                                foreach (TableNode workbookNode in this.tableWorkbooks.Nodes) {
                                    if (!(workbookNode.Tag is int) && workbookNode.Nodes.Find(_x => _x.Checked) != null) {
                                        nodeToBringFront = workbookNode;
                                        break;
                                    }
                                }
                                if (nodeToBringFront != null && nodeToBringFront.Index > 0) {
                                    // Removing and reinserting the row keeps its child sheet rows
                                    // and tick state and changes only its position.
                                    nodeToBringFront.ParentTable.Nodes.Remove(nodeToBringFront);
                                    nodeToBringFront.ParentTable.Nodes.Insert(0, nodeToBringFront);
                                }
                            }
                        } finally {
                            tableWorkbooks.EndLoadNodes();
                            Marshal.ReleaseComObject(activeSheet);
                        }
                    }
                } finally {
                    Marshal.ReleaseComObject(activeBook);
                }
            }
            AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
        }

        /// <summary>
        /// Adds one workbook row with its sheet rows, or only selects the row if the workbook is
        /// already listed. The first test that matches sets the row's status: network or OneDrive
        /// copy, not saved, wrong format, protected structure, read-only, or final. Each of these
        /// gives a disabled icon, an int Tag, tooltips and status text in the range column. The
        /// active sheet is preselected only when activeBook and activeSheet are given.
        /// </summary>
        private void HandleWorkbook(Microsoft.Office.Interop.Excel._Workbook workbook, Microsoft.Office.Interop.Excel.Workbook activeBook, Microsoft.Office.Interop.Excel._Worksheet activeSheet) {
            TableNode workbookNode = null;
            //try to find workbook by filepath
            workbookNode = this.tableWorkbooks.Nodes.Find(_x => _x.Tag is string && ((string)_x.Tag).ToLower() == workbook.FullName.ToLower());
            // As a fallback, a workbook row whose displayed name matches the workbook name
            // (ignoring case) counts as already listed.
            if (workbookNode == null && !string.IsNullOrEmpty(workbook.Name)) {
                //try to find workbook by workbook name
                workbookNode = this.tableWorkbooks.Nodes.Find(_x => _x.Level == 0 && _x.GetValue("fWorksheet") != null && _x.GetValue("fWorksheet").ToString().ToLower() == workbook.Name.ToLower());
            }
            // For an existing row, selection and focus move to it and no sheets are added again.
            if (workbookNode != null) {
                //if workbook exists in list, just select it
                this.tableWorkbooks.SelectNode(workbookNode);
                this.tableWorkbooks.FocusedNode = workbookNode;
                return;
            }
            
            //else add as new workbook with sheets
			workbookNode = tableWorkbooks.Nodes.Add(new object[] { workbook.Name });
			// The Tag starts as the full path. The status checks below may replace it with a
			// negative int, which marks the workbook as unusable everywhere else in this class.
			workbookNode.Tag = workbook.FullName;
            int fileError = 0;
            bool isNetworkWorkbook = false;

			// Web addresses and workbooks that can be checked out count as network workbooks when
			// no local OneDrive file name comes back for them.
			if (adxUtils.IsHttpAddress(workbook.FullName) || WorkbookUtils.CanCheckOutWorkbook(AddinManager.GetInstance().ExcelApp, workbook.Name, workbook.FullName)) {
                    if (OneDriveAPI.getOneDriveLocalFileName(workbook.FullName, out fileError) == string.Empty) {
                    isNetworkWorkbook = true;
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.Tag = -1;
                    // A fileError of 0 gets the network message and a value above 1 gets the
                    // not-unique message. A value of exactly 1 marks the row unusable with no
                    // status text.
                    if (fileError == 0) {
                        workbookNode.SetTooltip(tcWorksheet.FieldName, CompareWorksheets.Localization.messages.msgWorkbookOpenedFromNetwork);
                        workbookNode.SetTooltip(tcRange.FieldName, CompareWorksheets.Localization.messages.msgWorkbookOpenedFromNetwork);
                        workbookNode.SetValue("fRange", CompareWorksheets.Localization.messages.msgWorkbookOpenedFromNetworkColumnText);
                    }
                    if (fileError > 1) {
                        workbookNode.SetTooltip(tcWorksheet.FieldName, string.Format(CompareWorksheets.Localization.messages.msgWorkbookNotUnique, CompareWorksheets.Localization.ui.excelRibbonButtonCaption));
                        workbookNode.SetTooltip(tcRange.FieldName, string.Format(CompareWorksheets.Localization.messages.msgWorkbookNotUnique, CompareWorksheets.Localization.ui.excelRibbonButtonCaption));
                        workbookNode.SetValue("fRange", CompareWorksheets.Localization.messages.msgWorkbookNotUniqueColumnText);
                    }
                }
            }
            
            // Local workbooks are checked in order and only the first matching problem is shown. A
            // file missing from disk counts as unsaved.
            if (!isNetworkWorkbook)
            {
			    if (!adxUtils.IsHttpAddress(workbook.FullName) && !System.IO.File.Exists(workbook.FullName))
			    {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(tcWorksheet.FieldName, CompareWorksheets.Localization.messages.msgWorkbookNotSaved);
                    workbookNode.SetTooltip(tcRange.FieldName, CompareWorksheets.Localization.messages.msgWorkbookNotSaved);
                    workbookNode.Tag = -1;
                    workbookNode.SetValue("fRange", CompareWorksheets.Localization.messages.msgWorkbookNotSavedColumnText);
			    }
			    else if (workbook.FileFormat != XlFileFormat.xlOpenXMLWorkbook && 
					        workbook.FileFormat != XlFileFormat.xlOpenXMLWorkbookMacroEnabled)
			    {
                    // Only the xlOpenXMLWorkbook and xlOpenXMLWorkbookMacroEnabled formats pass
                    // this check.
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(tcWorksheet.FieldName, CompareWorksheets.Localization.messages.msgWorkbookWrongFormat);
                    workbookNode.SetTooltip(tcRange.FieldName, CompareWorksheets.Localization.messages.msgWorkbookWrongFormat);
                    workbookNode.Tag = -2;
                    workbookNode.SetValue("fRange", CompareWorksheets.Localization.messages.msgWorkbookWrongFormatColumnText);
			    }
                else if (workbook.ProtectStructure)
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(tcWorksheet.FieldName, CompareWorksheets.Localization.messages.msgWorkbookProtected);
                    workbookNode.SetTooltip(tcRange.FieldName, CompareWorksheets.Localization.messages.msgWorkbookProtected);
                    workbookNode.Tag = -3;
                    workbookNode.SetValue("fRange", CompareWorksheets.Localization.messages.msgWorkbookProtectedColumnText);
                }
                else if (workbook.ReadOnly)
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(tcWorksheet.FieldName, CompareWorksheets.Localization.messages.msgWorkbookReadonly);
                    workbookNode.SetTooltip(tcRange.FieldName, CompareWorksheets.Localization.messages.msgWorkbookReadonly);
                    workbookNode.Tag = -3;
                    workbookNode.SetValue("fRange", CompareWorksheets.Localization.messages.msgWorkbookReadonlyColumnText);
                }
                else if (workbook.Final)
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(tcWorksheet.FieldName, CompareWorksheets.Localization.messages.msgWorkbookFinal);
                    workbookNode.SetTooltip(tcRange.FieldName, CompareWorksheets.Localization.messages.msgWorkbookFinal);
                    workbookNode.Tag = -3;
                    workbookNode.SetValue("fRange", CompareWorksheets.Localization.messages.msgWorkbookFinalColumnText);
                }
                else
			    {
                    // A workbook that passes every check keeps its path Tag and the normal icon.
                    workbookNode.ImageSprite = GetWorkbookIcon(false);
			    }
            }
            
            // Unusable workbooks get a single placeholder child instead of their sheets, and
            // NodeExpandedChanged keeps them collapsed.
            if (workbookNode.Tag is int) {
                workbookNode.Nodes.Add(new object[] { "Dummy worksheet" });
            } else {
                WorksheetUtils.EnumWorksheets(workbook, (worksheet) => {
                    // Hidden and very hidden sheets are skipped, so only visible worksheets can be
                    // chosen.
                    if (workbookNode != null && worksheet.Visible == XlSheetVisibility.xlSheetVisible) {
                        TableNode node = workbookNode.Nodes.Add(new object[] { worksheet.Name });
                        // Protected sheets are listed but tagged with an int, which
                        // NodeCheckedChanging uses to refuse ticking them.
                        if (ObroVik.AddIns.XL.adxWorksheetUtils.IsProtected(worksheet as Microsoft.Office.Interop.Excel.Worksheet)) {
                            node.Tag = -1;
                            node.SetTooltip(this.tcWorksheet.FieldName, CompareWorksheets.Localization.messages.msgWorksheetProtected);
                            node.SetTooltip(this.tcRange.FieldName, CompareWorksheets.Localization.messages.msgWorksheetProtected);
                        } else {
                            //Preselect the active sheet of the active workbook
                            if (!(workbookNode.Tag is int) && activeSheet != null && activeBook != null && activeSheet != null &&
                                workbook.FullName == activeBook.FullName && worksheet.Name == activeSheet.Name) {
                                // Slot one is filled for the active sheet directly, the same way
                                // as in NodeCheckedChanged, so the step opens with that sheet
                                // already chosen.
                                owner.Workbook1Info.WorkbookFullName = workbook.FullName;
                                owner.Workbook1Info.WorkbookName = workbook.Name;
                                owner.Workbook1Info.Sheet = worksheet.Name;
                                Microsoft.Office.Interop.Excel.Range usedRange = worksheet.Cells;
                                if (usedRange != null) {
                                    try {
                                        Microsoft.Office.Interop.Excel.Range selection = ObroVik.AddIns.XL.adxRangeUtils.GetUsedDataRange(usedRange, false);
                                        if (selection != null) {
                                            try {
                                                // The wrapper is connected to
                                                // RangeWrapper_AddressChanged like wrappers created
                                                // on a tick. The address is taken from the wrapper
                                                // because the row's range cell is written only
                                                // afterwards.
                                                owner.Workbook1Info.RangeWrapper = new RangeWrapper(selection, true);
                                                owner.Workbook1Info.RangeWrapper.AddressChanged += new EventHandler(RangeWrapper_AddressChanged);
                                                owner.Workbook1Info.RangeWrapper.Select(false);
                                                owner.Workbook1Info.Range = owner.Workbook1Info.RangeWrapper.GetAddress(_selectRangeOptions);
                                                owner.Workbook1Info.RangeAspose = RangeUtils.ConvertToAsposeStyle(selection);
                                                // The row is ticked and selected after slot one is
                                                // already set, and the range cell then gets the same
                                                // address text.
                                                node.Checked = true;
                                                node.Selected = true;
                                                node.SetValue("fRange", owner.Workbook1Info.Range);
                                            } finally {
                                                Marshal.ReleaseComObject(selection);
                                            }
                                        }
                                    } finally {
                                        Marshal.ReleaseComObject(usedRange);
                                    }
                                }
                            }
                        }
                    }
                });
            }
            // Usable workbooks are expanded to show their sheets, and unusable ones stay collapsed
            // over their placeholder.
            if (null != workbookNode) {
                if (workbookNode.Tag is int) {
                    workbookNode.CollapseAll();
                } else {
                    workbookNode.ExpandAll();
                }
            }
        }
        /// <summary>
        /// Returns one cached sprite set per state, built on first request with images for 100 to
        /// 200 percent scaling. The disabled state uses the alternate workbook images.
        /// </summary>
        private ObroVik.AddIns.Styles.SpriteSet GetWorkbookIcon(bool disabled) {
            if (disabled) {
                if (null == this.workbookoldSprite) {
                    this.workbookoldSprite = new ObroVik.AddIns.Styles.SpriteSet();
                    this.workbookoldSprite.Sprite100 = global::CompareWorksheets.AddinImages.workbook_old_16;
                    this.workbookoldSprite.Sprite125 = global::CompareWorksheets.AddinImages.workbook_old_20;
                    this.workbookoldSprite.Sprite150 = global::CompareWorksheets.AddinImages.workbook_old_24;
                    this.workbookoldSprite.Sprite175 = global::CompareWorksheets.AddinImages.workbook_old_28;
                    this.workbookoldSprite.Sprite200 = global::CompareWorksheets.AddinImages.workbook_old_32;
                }
                return workbookoldSprite;
            } else {
                if (null == this.workbookSprite) {
                    this.workbookSprite = new ObroVik.AddIns.Styles.SpriteSet();
                    this.workbookSprite.Sprite100 = global::CompareWorksheets.AddinImages.workbook_16;
                    this.workbookSprite.Sprite125 = global::CompareWorksheets.AddinImages.workbook_20;
                    this.workbookSprite.Sprite150 = global::CompareWorksheets.AddinImages.workbook_24;
                    this.workbookSprite.Sprite175 = global::CompareWorksheets.AddinImages.workbook_28;
                    this.workbookSprite.Sprite200 = global::CompareWorksheets.AddinImages.workbook_32;
                }
                return workbookSprite;
            }
        }

        /// <summary>
        /// Same caching as GetWorkbookIcon, with swap images for scales from 100 up to 350 percent.
        /// </summary>
        private ObroVik.AddIns.Styles.SpriteSet GetSwapSheetsIcon(bool disabled) {
            if (disabled) {
                if (swapSpriteDisabled == null) {
                    swapSpriteDisabled = new ObroVik.AddIns.Styles.SpriteSet();
                    swapSpriteDisabled.Sprite100 = global::CompareWorksheets.AddinImages.cs_swap_disable_16;
                    swapSpriteDisabled.Sprite125 = global::CompareWorksheets.AddinImages.cs_swap_disable_20;
                    swapSpriteDisabled.Sprite150 = global::CompareWorksheets.AddinImages.cs_swap_disable_24;
                    swapSpriteDisabled.Sprite175 = global::CompareWorksheets.AddinImages.cs_swap_disable_28;
                    swapSpriteDisabled.Sprite200 = global::CompareWorksheets.AddinImages.cs_swap_disable_32;
                    swapSpriteDisabled.Sprite250 = global::CompareWorksheets.AddinImages.cs_swap_disable_40;
                    swapSpriteDisabled.Sprite300 = global::CompareWorksheets.AddinImages.cs_swap_disable_48;
                    swapSpriteDisabled.Sprite350 = global::CompareWorksheets.AddinImages.cs_swap_disable_56;
                }
                return swapSpriteDisabled;
            } else {
                if (swapSprite == null) {
                    swapSprite = new ObroVik.AddIns.Styles.SpriteSet();
                    swapSprite.Sprite100 = global::CompareWorksheets.AddinImages.cs_swap_enable_16;
                    swapSprite.Sprite125 = global::CompareWorksheets.AddinImages.cs_swap_enable_20;
                    swapSprite.Sprite150 = global::CompareWorksheets.AddinImages.cs_swap_enable_24;
                    swapSprite.Sprite175 = global::CompareWorksheets.AddinImages.cs_swap_enable_28;
                    swapSprite.Sprite200 = global::CompareWorksheets.AddinImages.cs_swap_enable_32;
                    swapSprite.Sprite250 = global::CompareWorksheets.AddinImages.cs_swap_enable_40;
                    swapSprite.Sprite300 = global::CompareWorksheets.AddinImages.cs_swap_enable_48;
                    swapSprite.Sprite350 = global::CompareWorksheets.AddinImages.cs_swap_enable_56;
                }
                return swapSprite;
            }
        }

        /// <summary>
        /// Shows each slot as "[WorkbookName]Sheet", or "?" when the slot is empty. Example:
        /// WorkbookName "Sales.xlsx" with Sheet "Q1" shows "[Sales.xlsx]Q1".
        /// </summary>
        private void BuildFooterString() {
            if (string.IsNullOrEmpty(owner.Workbook1Info.WorkbookFullName)) {
                labelSheet1Text.Text = "?";
                labelSheet2Text.Text = "?";
                // Swapping needs two sheets, so the swap button is enabled only when both slots
                // are filled.
                buttonSwapSheets.Enabled = false;
            } else {
                labelSheet1Text.Text = "[" + owner.Workbook1Info.WorkbookName + "]" + owner.Workbook1Info.Sheet;
                if (string.IsNullOrEmpty(owner.Workbook2Info.WorkbookFullName)) {
                    labelSheet2Text.Text = "?";
                    buttonSwapSheets.Enabled = false;
                } else {
                    labelSheet2Text.Text = "[" + owner.Workbook2Info.WorkbookName + "]" + owner.Workbook2Info.Sheet;
                    buttonSwapSheets.Enabled = true;
                }
            }
        }
        
		#region Component Designer generated code
        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }
        
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepSheets));
            this.buttonOpenWorkbook = new ObroVik.AddIns.AdxControls.Button();
            this.tableWorkbooks = new ObroVik.AddIns.AdxControls.Table();
            this.tcWorksheet = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tcRange = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonSelectRange = new ObroVik.AddIns.AdxControls.Button();
            this.buttonExpandRange = new ObroVik.AddIns.AdxControls.Button();
            this.panelSheets = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.buttonSwapSheets = new ObroVik.AddIns.AdxControls.Button();
            this.labelSheet2Text = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet2Name = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet1Name = new ObroVik.AddIns.AdxControls.Label();
            this.labelSheet1Text = new ObroVik.AddIns.AdxControls.Label();
            this.panelSheets.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOpenWorkbook
            // 
            this.buttonOpenWorkbook.Badge = -1;
            this.buttonOpenWorkbook.BadgeImage = null;
            this.buttonOpenWorkbook.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonOpenWorkbook.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.WithImage;
            this.buttonOpenWorkbook.DisabledBadgeImage = null;
            this.buttonOpenWorkbook.DisabledImage = null;
            this.buttonOpenWorkbook.DisabledImageSprite = null;
            this.buttonOpenWorkbook.DisableTableStyle = false;
            this.buttonOpenWorkbook.Image = global::CompareWorksheets.AddinImages.open_workbook_16;
            this.buttonOpenWorkbook.ImageSprite = null;
            this.buttonOpenWorkbook.Location = new System.Drawing.Point(12, 74);
            this.buttonOpenWorkbook.Name = "buttonOpenWorkbook";
            this.buttonOpenWorkbook.Size = new System.Drawing.Size(120, 24);
            this.buttonOpenWorkbook.TabIndex = 0;
            this.buttonOpenWorkbook.Text = "Open Workbook";
            this.buttonOpenWorkbook.UseVisualStyleBackColor = true;
            this.buttonOpenWorkbook.WithArrow = false;
            this.buttonOpenWorkbook.Click += new System.EventHandler(this.buttonOpenWorkbook_Click);
            // 
            // tableWorkbooks
            // 
            this.tableWorkbooks.AutoCheckChildNodes = false;
            this.tableWorkbooks.AutoHeightMaxValue = 0;
            this.tableWorkbooks.CheckNodeOnClick = false;
            this.tableWorkbooks.ColumnHeadersVisible = false;
            this.tableWorkbooks.Columns.Add(this.tcWorksheet);
            this.tableWorkbooks.Columns.Add(this.tcRange);
            this.tableWorkbooks.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.OneClick;
            this.tableWorkbooks.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableWorkbooks.HighlightedText = null;
            this.tableWorkbooks.Location = new System.Drawing.Point(6, 108);
            this.tableWorkbooks.MultiSelect = false;
            this.tableWorkbooks.Name = "tableWorkbooks";
            this.tableWorkbooks.ShowButtonsForAllStates = true;
            this.tableWorkbooks.ShowCheckboxes = true;
            this.tableWorkbooks.ShowHeaderCheckBox = false;
            this.tableWorkbooks.ShowRowBorders = false;
            this.tableWorkbooks.ShowTooltips = true;
            this.tableWorkbooks.Size = new System.Drawing.Size(576, 256);
            this.tableWorkbooks.TabIndex = 2;
            this.tableWorkbooks.UseDefaultStyle = true;
            this.tableWorkbooks.NodeExpandedChanged += new ObroVik.AddIns.AdxControls.TableExpandedChangedEventHandler(this.tableWorkbooks_NodeExpandedChanged);
            this.tableWorkbooks.NodeCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.tableWorkbooks_NodeCheckedChanging);
            this.tableWorkbooks.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.tableWorkbooks_NodeCheckedChanged);
            this.tableWorkbooks.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.tableWorkbooks_FocusedNodeChanged);
            this.tableWorkbooks.NodeClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.tableWorkbooks_NodeClick);
            this.tableWorkbooks.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.tableWorkbooks_BeforeDrawNode);
            this.tableWorkbooks.ColumnButtonClick += new ObroVik.AddIns.AdxControls.TableNodeButtonClickEventHandler(this.tableWorkbooks_ColumnButtonClick);
            this.tableWorkbooks.NeedShowButtonsForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.tableWorkbooks_NeedShowButtonsForNode);
            this.tableWorkbooks.NeedShowCheckBoxForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.tableWorkbooks_NeedShowCheckBoxForNode);
            this.tableWorkbooks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tableWorkbooks_KeyDown);
            // 
            // tcWorksheet
            // 
            this.tcWorksheet.AllowHighlightText = true;
            this.tcWorksheet.AllowSort = false;
            this.tcWorksheet.Caption = "Worksheet";
            this.tcWorksheet.Checked = false;
            this.tcWorksheet.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tcWorksheet.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Default;
            this.tcWorksheet.FieldName = "fWorksheet";
            this.tcWorksheet.Fixed = false;
            this.tcWorksheet.FullSizeButtons = false;
            this.tcWorksheet.Image = null;
            this.tcWorksheet.ImageSprite = null;
            this.tcWorksheet.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tcWorksheet.Items")));
            this.tcWorksheet.MaxPopupItemsCount = 10;
            this.tcWorksheet.MinimumWidth = 5;
            this.tcWorksheet.NullValue = "";
            this.tcWorksheet.ShowHeaderCheckBox = false;
            this.tcWorksheet.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcWorksheet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tcWorksheet.Visible = true;
            this.tcWorksheet.Width = 70;
            // 
            // tcRange
            // 
            this.tcRange.AllowHighlightText = true;
            this.tcRange.AllowSort = false;
            this.tcRange.Buttons.Add(this.buttonSelectRange);
            this.tcRange.Buttons.Add(this.buttonExpandRange);
            this.tcRange.Caption = "Range";
            this.tcRange.Checked = false;
            this.tcRange.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tcRange.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Default;
            this.tcRange.FieldName = "fRange";
            this.tcRange.Fixed = false;
            this.tcRange.FullSizeButtons = false;
            this.tcRange.Image = null;
            this.tcRange.ImageSprite = null;
            this.tcRange.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tcRange.Items")));
            this.tcRange.MaxPopupItemsCount = 10;
            this.tcRange.MinimumWidth = 5;
            this.tcRange.NullValue = "";
            this.tcRange.ShowHeaderCheckBox = false;
            this.tcRange.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tcRange.Visible = true;
            this.tcRange.Width = 30;
            // 
            // buttonSelectRange
            // 
            this.buttonSelectRange.Badge = -1;
            this.buttonSelectRange.BadgeImage = null;
            this.buttonSelectRange.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSelectRange.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.WithImage;
            this.buttonSelectRange.DisabledBadgeImage = null;
            this.buttonSelectRange.DisabledImage = null;
            this.buttonSelectRange.DisabledImageSprite = null;
            this.buttonSelectRange.DisableTableStyle = false;
            this.buttonSelectRange.Image = null;
            this.buttonSelectRange.ImageSprite = null;
            this.buttonSelectRange.Location = new System.Drawing.Point(0, 0);
            this.buttonSelectRange.Name = "buttonSelectRange";
            this.buttonSelectRange.Size = new System.Drawing.Size(24, 24);
            this.buttonSelectRange.TabIndex = 0;
            this.buttonSelectRange.Text = null;
            this.buttonSelectRange.UseVisualStyleBackColor = true;
            this.buttonSelectRange.WithArrow = false;
            // 
            // buttonExpandRange
            // 
            this.buttonExpandRange.Badge = -1;
            this.buttonExpandRange.BadgeImage = null;
            this.buttonExpandRange.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonExpandRange.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.WithImage;
            this.buttonExpandRange.DisabledBadgeImage = null;
            this.buttonExpandRange.DisabledImage = null;
            this.buttonExpandRange.DisabledImageSprite = null;
            this.buttonExpandRange.DisableTableStyle = false;
            this.buttonExpandRange.Image = null;
            this.buttonExpandRange.ImageSprite = null;
            this.buttonExpandRange.Location = new System.Drawing.Point(0, 0);
            this.buttonExpandRange.Name = "buttonExpandRange";
            this.buttonExpandRange.Size = new System.Drawing.Size(24, 24);
            this.buttonExpandRange.TabIndex = 0;
            this.buttonExpandRange.Text = null;
            this.buttonExpandRange.UseVisualStyleBackColor = true;
            this.buttonExpandRange.WithArrow = false;
            // 
            // panelSheets
            // 
            this.panelSheets.ColumnCount = 4;
            this.panelSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.panelSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelSheets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.panelSheets.Controls.Add(this.buttonSwapSheets, 3, 0);
            this.panelSheets.Controls.Add(this.labelSheet2Text, 2, 2);
            this.panelSheets.Controls.Add(this.labelSheet2Name, 1, 2);
            this.panelSheets.Controls.Add(this.labelSheet1Name, 1, 0);
            this.panelSheets.Controls.Add(this.labelSheet1Text, 2, 0);
            this.panelSheets.Location = new System.Drawing.Point(6, 375);
            this.panelSheets.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.panelSheets.Name = "panelSheets";
            this.panelSheets.RowCount = 3;
            this.panelSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.panelSheets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelSheets.Size = new System.Drawing.Size(576, 62);
            this.panelSheets.TabIndex = 16;
            // 
            // buttonSwapSheets
            // 
            this.buttonSwapSheets.Badge = -1;
            this.buttonSwapSheets.BadgeImage = null;
            this.buttonSwapSheets.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSwapSheets.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Image;
            this.buttonSwapSheets.DisabledBadgeImage = null;
            this.buttonSwapSheets.DisabledImage = global::CompareWorksheets.AddinImages.cs_swap_disable_16;
            this.buttonSwapSheets.DisabledImageSprite = null;
            this.buttonSwapSheets.DisableTableStyle = false;
            this.buttonSwapSheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSwapSheets.Enabled = false;
            this.buttonSwapSheets.Image = global::CompareWorksheets.AddinImages.cs_swap_enable_16;
            this.buttonSwapSheets.ImageSprite = null;
            this.buttonSwapSheets.Location = new System.Drawing.Point(544, 14);
            this.buttonSwapSheets.Margin = new System.Windows.Forms.Padding(0, 14, 0, 16);
            this.buttonSwapSheets.Name = "buttonSwapSheets";
            this.panelSheets.SetRowSpan(this.buttonSwapSheets, 3);
            this.buttonSwapSheets.Size = new System.Drawing.Size(32, 32);
            this.buttonSwapSheets.TabIndex = 4;
            this.buttonSwapSheets.Text = null;
            this.buttonSwapSheets.UseVisualStyleBackColor = true;
            this.buttonSwapSheets.WithArrow = false;
            this.buttonSwapSheets.Click += new System.EventHandler(this.buttonSwapSheets_Click);
            // 
            // labelSheet2Text
            // 
            this.labelSheet2Text.AutoEllipsis = true;
            this.labelSheet2Text.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet2Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSheet2Text.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelSheet2Text.Location = new System.Drawing.Point(53, 32);
            this.labelSheet2Text.Name = "labelSheet2Text";
            this.labelSheet2Text.Size = new System.Drawing.Size(488, 30);
            this.labelSheet2Text.TabIndex = 3;
            this.labelSheet2Text.Text = "?";
            // 
            // labelSheet2Name
            // 
            this.labelSheet2Name.AutoSize = true;
            this.labelSheet2Name.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet2Name.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelSheet2Name.Location = new System.Drawing.Point(12, 32);
            this.labelSheet2Name.Margin = new System.Windows.Forms.Padding(0);
            this.labelSheet2Name.Name = "labelSheet2Name";
            this.labelSheet2Name.Size = new System.Drawing.Size(38, 15);
            this.labelSheet2Name.TabIndex = 2;
            this.labelSheet2Name.Text = "Sheet2:";
            // 
            // labelSheet1Name
            // 
            this.labelSheet1Name.AutoSize = true;
            this.labelSheet1Name.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet1Name.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelSheet1Name.Location = new System.Drawing.Point(12, 0);
            this.labelSheet1Name.Margin = new System.Windows.Forms.Padding(0);
            this.labelSheet1Name.Name = "labelSheet1Name";
            this.labelSheet1Name.Size = new System.Drawing.Size(38, 15);
            this.labelSheet1Name.TabIndex = 0;
            this.labelSheet1Name.Text = "Sheet1:";
            // 
            // labelSheet1Text
            // 
            this.labelSheet1Text.AutoEllipsis = true;
            this.labelSheet1Text.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSheet1Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSheet1Text.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelSheet1Text.Location = new System.Drawing.Point(53, 0);
            this.labelSheet1Text.Name = "labelSheet1Text";
            this.labelSheet1Text.Size = new System.Drawing.Size(488, 30);
            this.labelSheet1Text.TabIndex = 1;
            this.labelSheet1Text.Text = "?";
            // 
            // StepSheets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelSheets);
            this.Controls.Add(this.tableWorkbooks);
            this.Controls.Add(this.buttonOpenWorkbook);
            this.Name = "StepSheets";
            this.Controls.SetChildIndex(this.buttonOpenWorkbook, 0);
            this.Controls.SetChildIndex(this.tableWorkbooks, 0);
            this.Controls.SetChildIndex(this.panelSheets, 0);
            this.panelSheets.ResumeLayout(false);
            this.panelSheets.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
