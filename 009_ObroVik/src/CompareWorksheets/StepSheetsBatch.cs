/*
 * Sets up one wizard step of a batch worksheet comparison. The user picks a main (master) range in
 * the active workbook, then checks worksheets from any open workbook to compare against it. The
 * owning wizard holds the shared state: WorkbookInfoMaster for the main sheet and the
 * WorkbookInfos list with one entry per checked sheet. This step keeps those entries, the master
 * text box and the table's range column in step with Excel. Setup is deferred until the step has a
 * parent, and the master range is built before the workbook table so the table can mark the master
 * sheet. Every RangeWrapper created here reports moves back through RangeWrapper_AddressChanged,
 * which _disableRangeWrapperEvents mutes while the code moves a range itself.
 */
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using OneDriveAPI = ObroVik.AddIns.SplitWorkbook.OneDriveAPI;
using CompareWorksheets.Localization;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CompareWorksheets
{
    public partial class StepSheetsBatch : StepBase
    {
        /// <summary>
        /// The wizard that owns the shared master entry, the list of checked-sheet entries, the
        /// options, the async dispatcher and the selection manager; nearly every handler reads or
        /// writes state through it.
        /// </summary>
        private CompareMultipleSheets owner;
        /// <summary>
        /// Becomes true after the first deferred setup, so later ParentChanged callbacks do not
        /// reset the radio choice or rebuild the master range and the workbook table again.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Last answer to the question about copying the master range to the other checked sheets.
        /// It starts as Abort, so nothing is copied until the user has answered Yes, and it is
        /// reused once the question is suppressed.
        /// </summary>
        private System.Windows.Forms.DialogResult _otherWorksheetsAnswer = System.Windows.Forms.DialogResult.Abort;
        /// <summary>
        /// Bound to the dialog's "don't show next time" checkbox through a ref argument; once true,
        /// DoCheckOtherWorksheets skips the dialog and acts on the stored _otherWorksheetsAnswer.
        /// </summary>
        private bool _otherWorksheetsDontShowQuestion;
        /// <summary>
        /// Raised while this code moves or expands the master range itself, so
        /// RangeWrapper_AddressChanged ignores the notifications that result. It is cleared in
        /// finally blocks so an Excel error cannot leave it stuck on.
        /// </summary>
        private bool _disableRangeWrapperEvents;
        /// <summary>
        /// Address format for every Range string stored in a WorkbookInfo or shown in the range
        /// column: absolute references, not in external form, and without the book name.
        /// </summary>
        private SelectRangeAddressOptions _selectRangeOptions = new SelectRangeAddressOptions()
        {
            Absolute = true,
            External = false,
            ShowBookName = false,
        };

        /// <summary>
        /// Icon sets for unusable and usable workbook rows; both are created on first use by
        /// GetWorkbookIcon and then reused.
        /// </summary>
        private SpriteSet workbookoldSprite;
        private SpriteSet workbookSprite;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Two-level tree. Level-0 rows are workbooks, tagged with the full name, or with an int
        /// when the workbook cannot be used. Level-1 rows are worksheets, and checking one adds
        /// that sheet to the comparison.
        /// </summary>
        private ObroVik.AddIns.AdxControls.Table tableWorkbooks;
        private ObroVik.AddIns.AdxControls.TableColumn tcWorksheet;
        private ObroVik.AddIns.AdxControls.TableColumn tcRange;
        private ObroVik.AddIns.AdxControls.Button buttonSelectRange;
        private ObroVik.AddIns.AdxControls.Button buttonExpandRange;
        private ObroVik.AddIns.AdxControls.RadioButton rbEntireSheet;
        private ObroVik.AddIns.AdxControls.RadioButton rbSelectedRange;
        private ObroVik.AddIns.AdxControls.RadioButton rbCurrentTable;
        /// <summary>
        /// Shows the master range's full absolute address. Typing is filtered out in KeyDown, so
        /// the text changes only through the buttons, Excel selection changes or code.
        /// </summary>
        private ObroVik.AddIns.AdxControls.TextBox textBoxMasterRange;
        private ObroVik.AddIns.AdxControls.Button buttonExpandRangeMaster;
        private ObroVik.AddIns.AdxControls.Button buttonSelectRangeMaster;
        private ObroVik.AddIns.AdxControls.Label labelOtherWorksheets;
        private ObroVik.AddIns.AdxControls.Label labelMainSheet;

        /// <summary>
        /// Builds only the controls; no owner is set here, so every handler that reaches through
        /// owner needs the wizard constructor below.
        /// </summary>
        public StepSheetsBatch()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Registers the step as ID 2 and applies the localized captions. Loading of workbooks and
        /// ranges is left to InitializeControls, which is why initialized starts false.
        /// </summary>
        public StepSheetsBatch(CompareMultipleSheets wizard)
            : base(true, 1, 2)
        {
            this.owner = wizard;
            this.ID = 2;
            this.InitializeComponent();
            this.SetRedIconVisible(false);
            this.applyLanguage();
            this.initialized = false;
        }

        /// <summary>
        /// True while the master text box or its inner text box holds focus.
        /// RangeWrapper_AddressChanged uses this to decide whether a new address belongs to the
        /// master or to the focused table row.
        /// </summary>
        internal bool IsMasterUsed
        {
            get
            {
                return this.ActiveControl == this.textBoxMasterRange || this.ActiveControl == this.textBoxMasterRange.InnerTextBox;
            }
        }

        internal WorkbookInfo MasterWorkbookInfo
        {
            get { return this.owner.WorkbookInfoMaster; }
        }

        internal RangeWrapper MasterWrapper
        {
            get { return this.owner.WorkbookInfoMaster.RangeWrapper; }
        }

        /// <summary>
        /// Also reached from tableWorkbooks_KeyDown with the first button for Alt+Up.
        /// CurrentWrapper is null when the focused row is unchecked or has no stored entry.
        /// </summary>
        private void tableWorkbooks_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
        {
            // The first button picks the range of the focused sheet, the second expands it.
            Utils.PickRange(CurrentWrapper, e.Button == this.tcRange.Buttons[1]);
        }

        /// <summary>
        /// The null-conditional passes null to the picker when no master entry exists yet, for
        /// example when no worksheet was active during setup.
        /// </summary>
        private void buttonSelectRangeMaster_Click(object sender, EventArgs e)
        {
            Utils.PickRange(this.owner.WorkbookInfoMaster?.RangeWrapper, false);
        }

        /// <summary>
        /// Finds the focused sheet row's entry by its parent's Tag (the workbook full name) and the
        /// sheet text. It returns null when nothing is focused, the row is unchecked, or no entry
        /// matches; unlike the lookups in NodeCheckedChanged, it does not compare WorkbookName.
        /// </summary>
        internal RangeWrapper CurrentWrapper
        {
            get
            {
                if ((this.tableWorkbooks.FocusedNode != null) && (this.tableWorkbooks.FocusedNode.Checked))
                {
                    string selectedWorkbook = this.tableWorkbooks.FocusedNode.ParentNode.Tag.ToString();
                    string selectedSheet = this.tableWorkbooks.FocusedNode.GetText(this.tcWorksheet);

                    return this.owner.WorkbookInfos.Find(x => x.WorkbookFullName == selectedWorkbook && x.Sheet == selectedSheet)?.RangeWrapper;
                }
                return null;
            }
        }

        /// <summary>
        /// Same lookup as CurrentWrapper but returns the whole entry, so
        /// RangeWrapper_AddressChanged can store the new address strings on it.
        /// </summary>
        internal WorkbookInfo CurrentWorkbookInfo
        {
            get
            {
                if ((this.tableWorkbooks.FocusedNode != null) && (this.tableWorkbooks.FocusedNode.Checked))
                {
                    string selectedWorkbook = this.tableWorkbooks.FocusedNode.ParentNode.Tag.ToString();
                    string selectedSheet = this.tableWorkbooks.FocusedNode.GetText(this.tcWorksheet);

                    return this.owner.WorkbookInfos.Find(x => x.WorkbookFullName == selectedWorkbook && x.Sheet == selectedSheet);
                }
                return null;
            }
        }

        /// <summary>
        /// Fills captions and tooltips from the localized resources. Buttons[0] of tcRange gets the
        /// select-range image and Buttons[1] the expand image, an order that ColumnButtonClick and
        /// the Alt+Up handler depend on.
        /// </summary>
        private void applyLanguage()
        {
            this.HeaderText = ui.stepSheetsHeaderBatch;

            this.tcRange.Buttons[0].ImageSprite = ObroVik.AddIns.Common.DPISprites.SelectRange;
            this.tcRange.Buttons[0].SetTooltip(ObroVik.AddIns.Controllers.strings.ButtonSelectRangeTooltip);

            this.tcRange.Buttons[1].ImageSprite = ObroVik.AddIns.Common.DPISprites.ExpandRange;
            this.tcRange.Buttons[1].SetTooltip(ObroVik.AddIns.Controllers.strings.ButtonExpandRangeTooltip);

            this.rbEntireSheet.Text = ui.stepSheetsBatchEntireSheet;
            this.rbSelectedRange.Text = ui.stepSheetsBatchSelectedRange;
            this.rbCurrentTable.Text = ui.stepSheetsBatchCurrentTable;

            this.labelMainSheet.Text = ui.stepSheetsBatchMainSheet;
            this.labelOtherWorksheets.Text = ui.stepSheetsBatchOtherWorksheets;

            this.buttonExpandRangeMaster.ImageSprite = ObroVik.AddIns.Common.DPISprites.ExpandRange;
            this.buttonExpandRangeMaster.SetTooltip(ObroVik.AddIns.Controllers.strings.ButtonExpandRangeTooltip);

            this.buttonSelectRangeMaster.ImageSprite = ObroVik.AddIns.Common.DPISprites.SelectRange;
            this.buttonSelectRangeMaster.SetTooltip(ObroVik.AddIns.Controllers.strings.ButtonSelectRangeTooltip);
        }

        /// <summary>
        /// Subscribes first and then calls the handler directly, so a step that already has a
        /// parent starts setup now, and one without a parent starts once it is given one.
        /// </summary>
        internal override void InitializeControls()
        {
            this.ParentChanged += this.on_ParentChanged;
            this.on_ParentChanged(null, null);
        }

        /// <summary>
        /// Does nothing while the step is detached. Otherwise it hands setup to the owner's
        /// dispatcher instead of running it inline, and the initialized flag makes the setup body
        /// run only once per instance.
        /// </summary>
        private void on_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
                return;

            this.owner.AsyncDispatcher.PostCallback("StepSheetsBatch.OnParentChanged", param => {
                if (!this.initialized)
                {
                    // An empty context menu plus disabled shortcuts keep cut, paste and similar
                    // commands out of the master box; together with the KeyDown filter, the
                    // address cannot be edited as text.
                    if (this.textBoxMasterRange.InnerTextBox != null)
                        this.textBoxMasterRange.InnerTextBox.ContextMenu = new System.Windows.Forms.ContextMenu();

                    this.textBoxMasterRange.ShortcutsEnabled = false;

                    // Saved mode 0 selects the entire sheet, 1 the selected range, and any other
                    // value the current table. These match the radio Tags "0", "1" and "2" that
                    // RadioButtonDataSource_CheckedChanged writes back.
                    if (this.owner.Options.AutoSelectMasterSheetMode == 0)
                        this.rbEntireSheet.Checked = true;
                    else if (this.owner.Options.AutoSelectMasterSheetMode == 1)
                        this.rbSelectedRange.Checked = true;
                    else
                        this.rbCurrentTable.Checked = true;

                    // The radio handlers are attached only after the saved choice is set, so
                    // setting Checked above does not trigger a second master rebuild.
                    this.EnableEvents();

                    // The master is built before the table so HandleWorkbook can give the master
                    // sheet's row its tooltip, and so later check handlers can refuse that row.
                    this.DoBuildMasterWorksheet();
                    this.DoBuildWorksheets();
                }
                this.initialized = true;
            }, null, 20);
        }

        internal override void ActivateProperControl()
        {
            this.tableWorkbooks.Focus();
        }

        /// <summary>
        /// CheckedChanged fires for the button being cleared as well as the one being set; only the
        /// newly checked button continues. Its Tag ("0", "1" or "2") is parsed and saved into the
        /// options, then the master range is derived again for that mode.
        /// </summary>
        private void RadioButtonDataSource_CheckedChanged(object sender, EventArgs e)
        {
            ObroVik.AddIns.AdxControls.RadioButton rb = sender as ObroVik.AddIns.AdxControls.RadioButton;

            if ((rb == null) || (!rb.Checked))
                return;

            this.owner.Options.AutoSelectMasterSheetMode = Convert.ToInt32(rb.Tag);
            this.DoBuildMasterWorksheet();

            AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
        }

        /// <summary>
        /// Alt+Up opens the master range picker through a posted callback, but only when a master
        /// wrapper exists. Letter, digit, Delete and Backspace keys are swallowed so the box cannot
        /// be typed into; casting KeyCode works because, for example, Keys.A is 65, which is 'A'.
        /// </summary>
        private void textBoxMasterRange_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                if ((this.owner.WorkbookInfoMaster != null) && (this.owner.WorkbookInfoMaster.RangeWrapper != null))
                {
                    e.Handled = true;

                    this.owner?.AsyncDispatcher?.PostCallback("StepSheetsBatch.KeyDownMasterSheet", x => {
                        this.buttonSelectRangeMaster_Click(this.buttonSelectRangeMaster, EventArgs.Empty);
                    }, null, 50);
                }
            }
            else if (char.IsLetterOrDigit((char)e.KeyCode) || char.IsNumber((char)e.KeyCode) || (e.KeyCode == System.Windows.Forms.Keys.Delete) || (e.KeyCode == System.Windows.Forms.Keys.Back))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// When the box gains focus, the master workbook and sheet are brought forward and the
        /// range is selected in Excel; errors from that are ignored. The owner's SelectionManager
        /// is switched on while the box is focused, and Leave switches it off.
        /// </summary>
        private void textBoxMasterRange_Enter(object sender, EventArgs e)
        {
            if ((this.owner.WorkbookInfoMaster != null) && (this.owner.WorkbookInfoMaster.RangeWrapper != null))
            {
                try
                {
                    this.owner.WorkbookInfoMaster.RangeWrapper.ActivateWorkbookAndSheet();
                    this.owner.WorkbookInfoMaster.RangeWrapper.Select(false);
                }
                catch
                {
                }

                this.owner.SelectionManager.Enabled = true;
            }
        }

        private void textBoxMasterRange_Leave(object sender, EventArgs e)
        {
            this.owner.SelectionManager.Enabled = false;
        }

        /// <summary>
        /// Expands the master range with the wizard's SelectMasterRangeOptions and returns focus to
        /// the wizard window. Wrapper events are muted and the selection manager is off during the
        /// expansion; both are restored in the finally block even when Expand throws.
        /// </summary>
        private void buttonExpandRangeMaster_Click(object sender, EventArgs e)
        {
            if ((this.owner.WorkbookInfoMaster != null) && (this.owner.WorkbookInfoMaster.RangeWrapper != null))
            {
                this.owner.WorkbookInfoMaster.RangeWrapper.ActivateWorkbookAndSheet();

                this.owner.Activate();

                this._disableRangeWrapperEvents = true;
                this.owner.SelectionManager.Enabled = false;
                try
                {
                    this.owner.WorkbookInfoMaster.RangeWrapper.Expand(this.owner.SelectMasterRangeOptions);
                    this.owner.WorkbookInfoMaster.RangeWrapper.Select(false);

                    Microsoft.Office.Interop.Excel.Range r = this.owner.WorkbookInfoMaster.RangeWrapper.GetRange();
                    if (r != null)
                    {
                        try
                        {
                            // Switches the radio to current table with its handler detached, so
                            // the master is not rebuilt from the saved mode; the saved mode in
                            // Options is left unchanged.
                            this.DisableEvents();
                            this.rbCurrentTable.Checked = true;
                            this.EnableEvents();

                            this.owner.WorkbookInfoMaster.Range = this.owner.WorkbookInfoMaster.RangeWrapper.GetAddress(this._selectRangeOptions);
                            this.owner.WorkbookInfoMaster.RangeAspose = RangeUtils.ConvertToAsposeStyle(r);
                            this.owner.WorkbookInfoMaster.RangePos = adxRangeUtils.GetRangePos(r);

                            // The text box and the other sheets are updated only when the address
                            // really changed, so expanding an already expanded range does not ask
                            // the propagation question again.
                            if (this.textBoxMasterRange.Text != this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute)
                            {
                                this.textBoxMasterRange.Text = this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute;
                                this.DoCheckOtherWorksheets();
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(r);
                        }
                    }

                    AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
                }
                finally
                {
                    this._disableRangeWrapperEvents = false;
                    this.owner.SelectionManager.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Draws rows that cannot be chosen in gray (RGB 109,109,109) in every state: int-tagged
        /// workbook rows, int-tagged (protected) sheet rows, and the master sheet's own row while
        /// it is unchecked.
        /// </summary>
        private void tableWorkbooks_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            if (e.Node == null)
                return;

            // workbook
            if ((e.Node.Level == 0) && (e.Node.Tag is int))
            {
                e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                e.Style.Hover = e.Style.Normal;
                e.Style.Pressed = e.Style.Normal;
                e.Style.SelectedUnfocused = e.Style.Normal;
            }

            // sheet
            if (e.Node.Level == 1)
            {
                if (e.Node.Tag is int) 
                {
                    e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                    e.Style.Hover = e.Style.Normal;
                    e.Style.Pressed = e.Style.Normal;
                    e.Style.SelectedUnfocused = e.Style.Normal;
                } 
                else if (!e.Node.Checked && (this.owner.WorkbookInfoMaster != null) && (this.owner.WorkbookInfoMaster.RangeWrapper != null) && (e.Node.ParentNode.Tag.ToString() == this.owner.WorkbookInfoMaster.WorkbookFullName) && (e.Node.GetText(this.tcWorksheet) == this.owner.WorkbookInfoMaster.Sheet))
                {
                    e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                    e.Style.Hover = e.Style.Normal;
                    e.Style.Pressed = e.Style.Normal;
                    e.Style.SelectedUnfocused = e.Style.Normal;
                }
            }
        }

        /// <summary>
        /// Workbooks tagged with an int are forced to stay collapsed, which keeps their placeholder
        /// child row hidden.
        /// </summary>
        private void tableWorkbooks_NodeExpandedChanged(object sender, TableExpandedChangedEventArgs e)
        {
            if ((e.Node != null) && (e.Node.Tag is int))
            {
                e.Node.Expanded = false;
                e.Expanded = false;
            }
        }

        /// <summary>
        /// Range buttons appear only on checked sheet rows and never on workbook rows.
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
        /// Hides the checkbox on workbook rows; for sheet rows e.Show is left as the table set it.
        /// </summary>
        private void tableWorkbooks_NeedShowCheckBoxForNode(object sender, TableShowButtonsEventArgs e)
        {
            if ((e.Node != null) && (e.Node.Level == 0))
            {
                e.Show = false;
                return;
            }
        }

        /// <summary>
        /// Vetoes a check change on workbook rows and int-tagged sheet rows. For other sheet rows
        /// it vetoes only checking the master sheet itself, matched by workbook full name and sheet
        /// name; unchecking such rows is never blocked.
        /// </summary>
        private void tableWorkbooks_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
            if (e.Node == null)
                return;

            // workbook
            if (e.Node.Level == 0)
            {
                e.Cancel = true;
                return;
            }

            // worksheet
            if (e.Node.Tag is int)
            {
                e.Cancel = true;
                return;
            }

            if (e.NewValue)
            {
                if ((this.owner.WorkbookInfoMaster != null) && (this.owner.WorkbookInfoMaster.RangeWrapper != null))
                {
                    e.Cancel = (e.Node.ParentNode.Tag.ToString() == this.owner.WorkbookInfoMaster.WorkbookFullName) && (e.Node.GetText(this.tcWorksheet) == this.owner.WorkbookInfoMaster.Sheet);
                }
            }
        }

        /// <summary>
        /// Keeps owner.WorkbookInfos in line with the checkboxes. Checking builds an entry whose
        /// range comes from the radio mode, may grow the master and all checked ranges to a common
        /// size, then wraps and selects the new range. Unchecking removes the matching entry.
        /// </summary>
        private void tableWorkbooks_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            if ((e.Node == null) || (e.Node.Level == 0))
                return;

            string workbookFullName = e.Node.ParentNode.Tag.ToString();
            string workbookName = e.Node.ParentNode.GetText(this.tcWorksheet);
            string sheetName = e.Node.GetText(this.tcWorksheet);

            if (e.Checked)
            {
                WorkbookInfo newinfo = null;

                // In selected-range mode the master's address strings and position are copied as
                // they are, so the other sheet compares the same cells.
                if (this.rbSelectedRange.Checked)
                {
                    int errCode;
                    string localWorkbookName = OneDriveAPI.getOneDriveLocalFileName(workbookFullName, out errCode);

                    newinfo = new WorkbookInfo()
                    {
                        WorkbookFullName = workbookFullName,
                        WorkbookName = workbookName,
                        Sheet = sheetName,
                        Range = this.owner.WorkbookInfoMaster.Range,
                        RangeAspose = this.owner.WorkbookInfoMaster.RangeAspose,
                        RangePos = this.owner.WorkbookInfoMaster.RangePos,
                    };
                }
                else
                {
                    // Gets the sheet's used range (entire-sheet mode) or the current table grown
                    // from the master's start address. A null result leaves newinfo null, which
                    // undoes the check further down.
                    Microsoft.Office.Interop.Excel.Range r = this.GetRange(AddinManager.GetInstance().ExcelApp, workbookFullName, sheetName, this.rbEntireSheet.Checked, this.rbCurrentTable.Checked, this.owner.WorkbookInfoMaster.RangeAspose, this.owner.SelectRangeOptions);
                    if (r != null)
                    {
                        try
                        {
                            // Width and height here are last index minus first index, one less
                            // than the cell counts. For example, a master of A1:D10 gives width 3
                            // and height 9, and a new range of A1:F8 gives width 5 and height 7.
                            adxRangeUtils.TExcelRangePos newPos = adxRangeUtils.GetRangePos(r);
                            int currentWidth = newPos.BottomRight.Column - newPos.TopLeft.Column;
                            int currentHeight = newPos.BottomRight.Row - newPos.TopLeft.Row;

                            int defaultWidth = this.owner.WorkbookInfoMaster.RangePos.BottomRight.Column - this.owner.WorkbookInfoMaster.RangePos.TopLeft.Column;
                            int defaultHeight = this.owner.WorkbookInfoMaster.RangePos.BottomRight.Row - this.owner.WorkbookInfoMaster.RangePos.TopLeft.Row;

                            // When the new range is wider or taller than the master, the master is
                            // resized from its top-left cell to the larger size in each direction.
                            // In the example above, the height becomes 9+1=10 and the width
                            // becomes 5+1=6, so A1:D10 becomes A1:F10.
                            if (defaultWidth < currentWidth || defaultHeight < currentHeight)
                            {
                                Microsoft.Office.Interop.Excel.Range defaultRange = this.owner.WorkbookInfoMaster.RangeWrapper.GetRange();

                                int defaultResizeSize = defaultHeight + 1;
                                if (defaultHeight < currentHeight)
                                    defaultResizeSize = currentHeight + 1;

                                int defaultResizeWidth = defaultWidth + 1;
                                if (defaultWidth < currentWidth)
                                    defaultResizeWidth = currentWidth + 1;

                                // Both the column count and the row count are capped by
                                // Consts.MaxRowsCount before Resize is called.
                                if (defaultResizeWidth > Consts.MaxRowsCount)
                                    defaultResizeWidth = Consts.MaxRowsCount;

                                if (defaultResizeSize > Consts.MaxRowsCount)
                                    defaultResizeSize = Consts.MaxRowsCount;

                                Microsoft.Office.Interop.Excel.Range resizedRange = defaultRange.Resize[defaultResizeSize, defaultResizeWidth];

                                // The master gets a new wrapper, address strings and position for
                                // the resized range, and its text box shows the new address.
                                this.CreateRangeWrapper(this.owner.WorkbookInfoMaster, resizedRange, this._selectRangeOptions, this.RangeWrapper_AddressChanged);
                                this.textBoxMasterRange.Text = this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute;

                                Marshal.ReleaseComObject(defaultRange);
                                Marshal.ReleaseComObject(resizedRange);

                                // Every sheet that is already checked is resized to the same
                                // dimensions from its own top-left cell, so all compared ranges
                                // keep the size of the master. The lookup matches on full name,
                                // workbook name and sheet.
                                foreach (TableNode node in this.tableWorkbooks.Nodes)
                                {
                                    foreach (TableNode childNode in node.Nodes)
                                    {
                                        if (childNode.Checked)
                                        {
                                            string dt_workbookFullName = childNode.ParentNode.Tag.ToString();
                                            string dt_workbookName = childNode.ParentNode.GetText(this.tcWorksheet);
                                            string dt_sheetName = childNode.GetText(this.tcWorksheet);

                                            WorkbookInfo wbInfo = this.owner.WorkbookInfos.Find(x => x.WorkbookFullName == dt_workbookFullName && x.WorkbookName == dt_workbookName && x.Sheet == dt_sheetName);
                                            if (wbInfo != null)
                                            {
                                                Microsoft.Office.Interop.Excel.Range maxRange = wbInfo.RangeWrapper.GetRange();

                                                resizedRange = maxRange.Resize[defaultResizeSize, defaultResizeWidth];
                                                this.CreateRangeWrapper(wbInfo, resizedRange, this._selectRangeOptions, this.RangeWrapper_AddressChanged);
                                                childNode.SetValue(this.tcRange.FieldName, wbInfo.Range);

                                                Marshal.ReleaseComObject(maxRange);
                                                Marshal.ReleaseComObject(resizedRange);
                                            }
                                        }
                                    }
                                }
                            }

                            // The new sheet's entry is built from its own range r, not from the
                            // resized size.
                            RangeWrapper rr = new RangeWrapper(r, false);
                            newinfo = new WorkbookInfo()
                            {
                                WorkbookFullName = workbookFullName,
                                WorkbookName = workbookName,
                                Sheet = sheetName,
                                Range = rr.GetAddress(this._selectRangeOptions),
                                RangeAspose = RangeUtils.ConvertToAsposeStyle(r),
                                RangePos = newPos,
                            };
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(r);
                        }
                    }
                }

                // The worksheet is looked up only when an entry was built. The sheet is activated,
                // its range is fetched from RangeAspose, wrapped and subscribed, then selected.
                Microsoft.Office.Interop.Excel._Worksheet worksheet = newinfo != null ? WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp, workbookFullName, sheetName) : null;
                if (worksheet != null)
                {
                    try
                    {
                        worksheet.Activate();

                        Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(newinfo.RangeAspose);
                        this.CreateRangeWrapper(newinfo, range, this._selectRangeOptions, this.RangeWrapper_AddressChanged);
                        newinfo.RangeWrapper.Select(false);

                        Marshal.ReleaseComObject(range);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(worksheet);
                    }
                }

                // If no wrapper could be made, the check is undone, so no checked row is left
                // without an entry in owner.WorkbookInfos.
                if (newinfo?.RangeWrapper == null)
                {
                    e.Node.Checked = false;
                    return;
                }

                this.owner.WorkbookInfos.Add(newinfo);
                // The range column shows the address in the shared absolute format without the
                // book name.
                e.Node.SetValue(this.tcRange.FieldName, newinfo.RangeWrapper.GetAddress(this._selectRangeOptions));

                AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
                this.tableWorkbooks.Focus();

                this.owner.SelectionManager.Enabled = true;
            }
            else
            {
                // Finds the entry by full name, workbook name and sheet, then clears the row's
                // range text. Its wrapper is unsubscribed before removal so later moves of that
                // range no longer reach RangeWrapper_AddressChanged.
                WorkbookInfo info = this.owner.WorkbookInfos.Find(x => x.WorkbookFullName == workbookFullName && x.WorkbookName == workbookName && x.Sheet == sheetName);
                if (info != null)
                {
                    e.Node.SetValue(this.tcRange.FieldName, string.Empty);

                    info.RangeWrapper.AddressChanged -= this.RangeWrapper_AddressChanged;
                    this.owner.WorkbookInfos.Remove(info);
                }

                this.owner.SelectionManager.Enabled = false;
            }

            // Redraws the table, because row colors and button visibility depend on the checked
            // state.
            e.Node.ParentTable.Refresh();
        }

        /// <summary>
        /// The selection manager follows the focused row's checked state. For a checked row, its
        /// workbook and sheet are activated, and the range is selected again only when the entry's
        /// RangeChanged flag is set; the flag is cleared afterwards and focus is handed back to the
        /// table.
        /// </summary>
        private void tableWorkbooks_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
                return;

            if (this.owner != null && this.owner.SelectionManager != null)
                this.owner.SelectionManager.Enabled = e.Node.Checked;

            if (e.Node.Checked)
            {
                WorkbookInfo wi = this.owner.WorkbookInfos.Find(x => x.WorkbookFullName == e.Node.ParentNode.Tag.ToString() && x.Sheet == e.Node.GetText(this.tcWorksheet));
                if (wi != null)
                {
                    wi.RangeWrapper?.ActivateWorkbookAndSheet();
                    if (wi.RangeChanged)
                    {
                        wi.RangeWrapper?.Select(false);
                        wi.RangeChanged = false;
                    }
                    this.tableWorkbooks.Focus();
                }
            }
            else
            {
                AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
            }
        }

        /// <summary>
        /// The table's own click-to-check is off, so clicking the worksheet-name column toggles the
        /// check here; clicks on the range column do not toggle it.
        /// </summary>
        private void tableWorkbooks_NodeClick(object sender, TableNodeClickEventArgs e)
        {
            if (e.Node == null)
                return;
            if (e.Column == this.tcWorksheet)
                e.Node.Checked = !e.Node.Checked;
        }

        /// <summary>
        /// Alt+Up on a checked row posts the same action as the first range button, which picks the
        /// range for that row.
        /// </summary>
        private void tableWorkbooks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                if (this.tableWorkbooks.FocusedNode != null && this.tableWorkbooks.FocusedNode.Checked)
                {
                    e.Handled = true;

                    owner?.AsyncDispatcher?.PostCallback("StepSheetsBatch.KeyDownTable", x => {
                        this.tableWorkbooks_ColumnButtonClick(this.tableWorkbooks, new TableNodeButtonClickEventArgs(this.tableWorkbooks.FocusedNode, this.tcRange, this.tcRange.Buttons[0]));
                    }, null, 50);
                }
            }
        }

        /// <summary>
        /// Shows a non-empty limitation message from a range check as an information box under the
        /// batch product name.
        /// </summary>
        private void RangeMaster_AfterCheckLimitations(object sender, CheckLimitationsEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.ResultMessage))
                Messages.ShowInformation(AddinImages.compare_worksheets_batch_all_16_64, e.ResultMessage, Localization.strings.ProductNameShortBatch);
        }

        /// <summary>
        /// Handles a wrapper's address change unless this code is moving ranges itself. While the
        /// master box has focus, it updates the master's text, address strings and position,
        /// silently switches the radio to selected range, and offers to copy the range to the other
        /// sheets. Otherwise it updates the focused checked row. Focus alone decides the target,
        /// not which wrapper raised the event.
        /// </summary>
        private void RangeWrapper_AddressChanged(object sender, EventArgs e)
        {
            if (!this._disableRangeWrapperEvents)
            {
                Microsoft.Office.Interop.Excel.Range r = ((RangeWrapper)sender).GetRange();
                if (r != null)
                {
                    try
                    {
                        if (this.IsMasterUsed)
                        {
                            string s = ((RangeWrapper)sender).FullAddressAbsolute;

                            if (this.textBoxMasterRange.Text != s)
                            {
                                this.textBoxMasterRange.Text = ((RangeWrapper)sender).FullAddressAbsolute;
                                this.MasterWorkbookInfo.Range = ((RangeWrapper)sender).GetAddress(this._selectRangeOptions);
                                this.MasterWorkbookInfo.RangeAspose = RangeUtils.ConvertToAsposeStyle(r);
                                this.MasterWorkbookInfo.RangePos = adxRangeUtils.GetRangePos(r);

                                this.DisableEvents();
                                this.rbSelectedRange.Checked = true;
                                this.EnableEvents();

                                this.DoCheckOtherWorksheets();
                            }
                        }
                        else
                        {
                            TableNode focusedNode = this.tableWorkbooks.FocusedNode;

                            if ((focusedNode != null) && (focusedNode.Checked))
                            {
                                focusedNode.SetValue(this.tcRange.FieldName, ((RangeWrapper)sender).GetAddress(this._selectRangeOptions));
                                // The entry's Range is read back from the cell just written, so
                                // the entry and the column show the same string.
                                this.CurrentWorkbookInfo.Range = focusedNode.GetText(this.tcRange);
                                this.CurrentWorkbookInfo.RangeAspose = RangeUtils.ConvertToAsposeStyle(r);
                            }
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(r);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when at least one sheet is checked and selected-range mode is on, posted to
        /// the dispatcher. Unless suppressed, the user is asked; on Yes, each checked sheet gets
        /// the master's address strings, a new subscribed wrapper at that address, and the new text
        /// in its range cell.
        /// </summary>
        private void DoCheckOtherWorksheets()
        {
            if ((this.tableWorkbooks.CheckedNodesCount > 0) && (this.rbSelectedRange.Checked))
            {
                this.owner.AsyncDispatcher.PostCallback("StepSheetsBatch.DoCheckOtherWorksheets", param => {
                    if (!this._otherWorksheetsDontShowQuestion)
                    {
                        this._otherWorksheetsAnswer = Messages.ShowQuestion(AddinImages.compare_worksheets_batch_all_16_64,
                            Localization.messages.msgUpdateOtherWorksheets, Localization.strings.ProductNameShortBatch,
                            MessageBoxButtons.YesNo,
                            ui.cbDontShowNextTime, ref this._otherWorksheetsDontShowQuestion);
                    }

                    if (this._otherWorksheetsAnswer == System.Windows.Forms.DialogResult.Yes)
                    {
                        foreach (TableNode rootNode in this.tableWorkbooks.Nodes)
                        {
                            foreach (TableNode node in rootNode.Nodes)
                            {
                                if (node.Checked)
                                {
                                    WorkbookInfo wbInfo = this.owner.WorkbookInfos.Find(x => x.WorkbookFullName == rootNode.Tag.ToString() && x.Sheet == node.GetText(this.tcWorksheet));
                                    if (wbInfo != null)
                                    {
                                        wbInfo.Range = this.owner.WorkbookInfoMaster.Range;
                                        wbInfo.RangeAspose = this.owner.WorkbookInfoMaster.RangeAspose;

                                        Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp, wbInfo.WorkbookFullName, wbInfo.Sheet);
                                        if (worksheet != null)
                                        {
                                            try
                                            {
                                                Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(wbInfo.RangeAspose);
                                                wbInfo.RangeWrapper = new RangeWrapper(range, false);
                                                wbInfo.RangeWrapper.AddressChanged += this.RangeWrapper_AddressChanged;
                                                Marshal.ReleaseComObject(range);
                                            }
                                            finally
                                            {
                                                Marshal.ReleaseComObject(worksheet);
                                            }
                                        }

                                        node.SetValue(this.tcRange.FieldName, wbInfo.Range);
                                    }
                                }
                            }
                        }
                    }
                }, null, 50);
            }
        }

        /// <summary>
        /// Builds the master in two phases. The first runs only when no master exists: it takes the
        /// active workbook, sheet and selection, derives a range by mode, and returns. The second
        /// runs for an existing master and re-derives its range for the current mode, with wrapper
        /// events muted.
        /// </summary>
        private void DoBuildMasterWorksheet()
        {
            if (this.owner.WorkbookInfoMaster == null)
            {
                // Any failure while reading Excel's active objects is swallowed, leaving
                // WorkbookInfoMaster null so the disabled state below applies.
                try
                {
                    Microsoft.Office.Interop.Excel.Workbook wb = AddinManager.GetInstance().ExcelApp.ActiveWorkbook;
                    if (wb != null)
                    {
                        try
                        {
                            object ao = AddinManager.GetInstance().ExcelApp.ActiveSheet;
                            if (ao != null)
                            {
                                try
                                {
                                    Microsoft.Office.Interop.Excel._Worksheet worksheet = ao as Microsoft.Office.Interop.Excel._Worksheet;

                                    if (worksheet != null)
                                    {
                                        // The as-cast yields null when Excel's selection is not a
                                        // cell range.
                                        Microsoft.Office.Interop.Excel.Range range = AddinManager.GetInstance().ExcelApp.Selection as Microsoft.Office.Interop.Excel.Range;

                                        string initialSelectionAddress = string.Empty;
                                        // For a multi-area selection only the first area is
                                        // remembered; for example, a selection of "A1:B2,D4" has 2
                                        // areas and records the address of A1:B2. Mode 1 restores
                                        // this address later.
                                        if (adxRangeUtils.RangeAreasCount(range) > 1)
                                        {
                                            Microsoft.Office.Interop.Excel.Range firstArea = adxRangeUtils.GetFirstArea(range);
                                            initialSelectionAddress = RangeWrapper.GetRangeAddress(firstArea);
                                            Marshal.ReleaseComObject(firstArea);
                                        }
                                        else
                                        {
                                            initialSelectionAddress = RangeWrapper.GetRangeAddress(range);
                                        }

                                        // In entire-sheet mode the selection is released and
                                        // replaced by the used data range of the sheet's cells.
                                        if (this.owner.Options.AutoSelectMasterSheetMode == 0)
                                        {
                                            Microsoft.Office.Interop.Excel.Range cr = worksheet.Cells;
                                            if (cr != null)
                                            {
                                                try
                                                {
                                                    Marshal.ReleaseComObject(range);
                                                    range = adxRangeUtils.GetUsedDataRange(cr);
                                                }
                                                finally
                                                {
                                                    Marshal.ReleaseComObject(cr);
                                                }
                                            }
                                        }

                                        this.owner.WorkbookInfoMaster = new WorkbookInfo()
                                        {
                                            WorkbookFullName = wb.FullName,
                                            WorkbookName = wb.Name,
                                            Sheet = worksheet.Name,
                                            RangeWrapper = new RangeWrapper(range, false),
                                            InitialSelectionAddress = initialSelectionAddress,
                                        };

                                        // In current-table mode the selection is grown with the
                                        // wizard's options, and the expanded range replaces the
                                        // local one so the stored strings and position describe
                                        // it.
                                        if (this.owner.Options.AutoSelectMasterSheetMode == 2)
                                        {
                                            this.owner.WorkbookInfoMaster.RangeWrapper.Expand(this.owner.SelectMasterRangeOptions);

                                            Marshal.ReleaseComObject(range);
                                            range = this.owner.WorkbookInfoMaster.RangeWrapper.GetRange();
                                        }

                                        this.owner.WorkbookInfoMaster.RangeWrapper.Select(false);

                                        this.owner.WorkbookInfoMaster.Range = this.owner.WorkbookInfoMaster.RangeWrapper.GetAddress(this._selectRangeOptions);
                                        this.owner.WorkbookInfoMaster.RangeAspose = RangeUtils.ConvertToAsposeStyle(range);
                                        this.owner.WorkbookInfoMaster.RangePos = adxRangeUtils.GetRangePos(range);

                                        // The master wrapper is subscribed only after its fields
                                        // are filled, so the first AddressChanged already finds a
                                        // complete entry.
                                        this.owner.WorkbookInfoMaster.RangeWrapper.AddressChanged += this.RangeWrapper_AddressChanged;

                                        this.textBoxMasterRange.Text = this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute;

                                        if (range != null)
                                            Marshal.ReleaseComObject(range);

                                        // Returning here skips the mode-based pass below on the
                                        // first build; the finally blocks still release the sheet
                                        // and workbook objects.
                                        return;
                                    }
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(ao);
                                }
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(wb);
                        }
                    }
                }
                catch
                {
                }
            }

            // Without a master (no active workbook, no active worksheet, or an error above), the
            // box is put in an error state and the mode radios and the table are disabled.
            if (this.owner.WorkbookInfoMaster == null)
            {
                this.textBoxMasterRange.ErrorMode = TextBoxErrorMode.Validating;

                this.rbEntireSheet.Enabled = this.rbSelectedRange.Enabled = this.rbCurrentTable.Enabled = this.tableWorkbooks.Enabled = false;
            }
            else
            {
                // Reached for an existing master, for example after a radio change; events are
                // muted so moving the wrapper here is not treated as a user selection.
                this._disableRangeWrapperEvents = true;
                try
                {
                    this.owner.WorkbookInfoMaster.RangeWrapper.ActivateWorkbookAndSheet();

                    Microsoft.Office.Interop.Excel.Range r = null;

                    switch (this.owner.Options.AutoSelectMasterSheetMode)
                    {
                        case 0:
                            // Entire sheet: the wrapper is expanded into the sheet's used range,
                            // then the strings and position are refreshed from the result.
                            this.owner.WorkbookInfoMaster.RangeWrapper.Expand(new SelectRangeOptions() { ExpandIntoSheetUsedRange = true }, true);
                            r = this.owner.WorkbookInfoMaster.RangeWrapper.GetRange();
                            this.owner.WorkbookInfoMaster.Range = this.owner.WorkbookInfoMaster.RangeWrapper.GetAddress(this._selectRangeOptions);
                            this.owner.WorkbookInfoMaster.RangeAspose = RangeUtils.ConvertToAsposeStyle(r);
                            this.owner.WorkbookInfoMaster.RangePos = adxRangeUtils.GetRangePos(r);
                            if (this.textBoxMasterRange.Text != this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute)
                            {
                                this.textBoxMasterRange.Text = this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute;
                                this.DoCheckOtherWorksheets();
                            }
                            Marshal.ReleaseComObject(r);
                            break;

                        case 1:
                            // Selected range: the wrapper is reset to the address recorded at
                            // first build and selected in Excel, so switching back restores the
                            // user's original selection.
                            this.owner.WorkbookInfoMaster.RangeWrapper.Set(this.owner.WorkbookInfoMaster.InitialSelectionAddress, false);
                            r = this.owner.WorkbookInfoMaster.RangeWrapper.GetRange();
                            r.Select();
                            this.owner.WorkbookInfoMaster.Range = this.owner.WorkbookInfoMaster.RangeWrapper.GetAddress(this._selectRangeOptions);
                            this.owner.WorkbookInfoMaster.RangeAspose = RangeUtils.ConvertToAsposeStyle(r);
                            this.owner.WorkbookInfoMaster.RangePos = adxRangeUtils.GetRangePos(r);
                            if (this.textBoxMasterRange.Text != this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute)
                            {
                                this.textBoxMasterRange.Text = this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute;
                                this.DoCheckOtherWorksheets();
                            }
                            Marshal.ReleaseComObject(r);
                            break;

                        case 2:
                            // Current table: the wrapper is expanded with the wizard's master
                            // options.
                            this.owner.WorkbookInfoMaster.RangeWrapper.Expand(this.owner.SelectMasterRangeOptions, true);
                            r = this.owner.WorkbookInfoMaster.RangeWrapper.GetRange();
                            this.owner.WorkbookInfoMaster.Range = this.owner.WorkbookInfoMaster.RangeWrapper.GetAddress(this._selectRangeOptions);
                            this.owner.WorkbookInfoMaster.RangeAspose = RangeUtils.ConvertToAsposeStyle(r);
                            this.owner.WorkbookInfoMaster.RangePos = adxRangeUtils.GetRangePos(r);
                            if (this.textBoxMasterRange.Text != this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute)
                            {
                                this.textBoxMasterRange.Text = this.owner.WorkbookInfoMaster.RangeWrapper.FullAddressAbsolute;
                                this.DoCheckOtherWorksheets();
                            }
                            Marshal.ReleaseComObject(r);
                            break;
                    }
                }
                finally
                {
                    this._disableRangeWrapperEvents = false;
                }
            }
        }

        /// <summary>
        /// Lists every open workbook in the table, sized and placed from its 96-DPI layout values
        /// (6,199 and 576×240) scaled for the current DPI.
        /// </summary>
        private void DoBuildWorksheets()
        {
            this.tableWorkbooks.Width = this.tableWorkbooks.Width - 1;
            this.tableWorkbooks.Location = new System.Drawing.Point(DPIUtils.GetDPISize(6, this.DPI), DPIUtils.GetDPISize(199, this.DPI));
            this.tableWorkbooks.Size = new System.Drawing.Size(DPIUtils.GetDPISize(576, this.DPI), DPIUtils.GetDPISize(240, this.DPI));

            // Node loading is bracketed, with EndLoadNodes in finally so the table leaves load
            // mode even if a workbook throws during enumeration.
            this.tableWorkbooks.BeginLoadNodes();
            try
            {
                WorkbookUtils.EnumWorkbooks(
                    AddinManager.GetInstance().ExcelApp,
                    new Action<Microsoft.Office.Interop.Excel._Workbook>(delegate(Microsoft.Office.Interop.Excel._Workbook workbook)
                    {
                        this.HandleWorkbook(workbook);
                    })
                );
            }
            finally
            {
                this.tableWorkbooks.EndLoadNodes();
            }

            AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
        }

        /// <summary>
        /// Adds one workbook row, or just selects and focuses the existing row whose string Tag
        /// matches the full name case-insensitively, so repeated calls do not duplicate rows. New
        /// rows are tagged with the full name, and unusable workbooks are then retagged with an
        /// int, given the disabled icon, tooltips and a reason in the range column.
        /// </summary>
        private void HandleWorkbook(Microsoft.Office.Interop.Excel._Workbook workbook)
        {
            TableNode workbookNode = null;
            workbookNode = this.tableWorkbooks.Nodes.Find(x => (x.Tag is string) && ((string)x.Tag).ToLower() == workbook.FullName.ToLower());
            if (workbookNode != null)
            {
                this.tableWorkbooks.SelectNode(workbookNode);
                this.tableWorkbooks.FocusedNode = workbookNode;

                return;
            }            

            workbookNode = this.tableWorkbooks.Nodes.Add(new object[1] { workbook.Name });
            workbookNode.Tag = workbook.FullName;


            int errCode = 0;
            bool checkWorkbook = true;
            // Web addresses and workbooks that can be checked out need a local file name; an empty
            // result marks the workbook unusable. Error code 0 gives the network message and codes
            // above 1 give the not-unique message; code 1 sets neither message but still marks the
            // row.
            if (adxUtils.IsHttpAddress(workbook.FullName) || WorkbookUtils.CanCheckOutWorkbook(AddinManager.GetInstance().ExcelApp, workbook.Name, workbook.FullName))
            {
                string localWorkbookName = OneDriveAPI.getOneDriveLocalFileName(workbook.FullName, out errCode);

                if (localWorkbookName == string.Empty)
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.Tag = -1;

                    if (errCode == 0)
                    {
                        workbookNode.SetTooltip(this.tcWorksheet.FieldName, Localization.messages.msgWorkbookOpenedFromNetwork);
                        workbookNode.SetTooltip(this.tcRange.FieldName, Localization.messages.msgWorkbookOpenedFromNetwork);
                        workbookNode.SetValue("fRange", Localization.messages.msgWorkbookOpenedFromNetworkColumnText);
                    }

                    if (errCode > 1)
                    {
                        workbookNode.SetTooltip(this.tcWorksheet.FieldName, string.Format(Localization.messages.msgWorkbookNotUnique, ui.excelRibbonButtonBatchCaption));
                        workbookNode.SetTooltip(this.tcRange.FieldName, string.Format(Localization.messages.msgWorkbookNotUnique, ui.excelRibbonButtonBatchCaption));
                        workbookNode.SetValue("fRange", Localization.messages.msgWorkbookNotUniqueColumnText);
                    }

                    checkWorkbook = false;
                }
            }

            if (checkWorkbook)
            {
                // Checked in order, first match wins: a local file must exist on disk, the format
                // must be xlsx or xlsm, and the workbook must not have a protected structure, be
                // read-only or be marked final.
                if (!adxUtils.IsHttpAddress(workbook.FullName) && !System.IO.File.Exists(workbook.FullName))
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(this.tcWorksheet.FieldName, Localization.messages.msgWorkbookNotSaved);
                    workbookNode.SetTooltip(this.tcRange.FieldName, Localization.messages.msgWorkbookNotSaved);
                    workbookNode.Tag = -1;

                    workbookNode.SetValue("fRange", Localization.messages.msgWorkbookNotSavedColumnText);
                }
                else if (workbook.FileFormat != Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook && workbook.FileFormat != Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled)
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(this.tcWorksheet.FieldName, Localization.messages.msgWorkbookWrongFormat);
                    workbookNode.SetTooltip(this.tcRange.FieldName, Localization.messages.msgWorkbookWrongFormat);
                    workbookNode.Tag = -2;

                    workbookNode.SetValue("fRange", Localization.messages.msgWorkbookWrongFormatColumnText);
                }
                else if (workbook.ProtectStructure)
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(this.tcWorksheet.FieldName, Localization.messages.msgWorkbookProtected);
                    workbookNode.SetTooltip(this.tcRange.FieldName, Localization.messages.msgWorkbookProtected);
                    workbookNode.Tag = -3;

                    workbookNode.SetValue("fRange", Localization.messages.msgWorkbookProtectedColumnText);
                }
                else if (workbook.ReadOnly)
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(this.tcWorksheet.FieldName, Localization.messages.msgWorkbookReadonly);
                    workbookNode.SetTooltip(this.tcRange.FieldName, Localization.messages.msgWorkbookReadonly);
                    workbookNode.Tag = -3;

                    workbookNode.SetValue("fRange", Localization.messages.msgWorkbookReadonlyColumnText);
                }
                else if (workbook.Final)
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(this.tcWorksheet.FieldName, Localization.messages.msgWorkbookFinal);
                    workbookNode.SetTooltip(this.tcRange.FieldName, Localization.messages.msgWorkbookFinal);
                    workbookNode.Tag = -3;

                    workbookNode.SetValue("fRange", Localization.messages.msgWorkbookFinalColumnText);
                }
                else            
                    workbookNode.ImageSprite = GetWorkbookIcon(false);
            }

            // Unusable workbooks get a single placeholder child instead of their sheets; it stays
            // hidden because such rows are kept collapsed.
            if (workbookNode.Tag is int)
            {
                workbookNode.Nodes.Add(new object[1] { "Dummy worksheet" });
            }
            else
            {
                WorksheetUtils.EnumWorksheets(workbook,
                    new Action<Microsoft.Office.Interop.Excel._Worksheet>(delegate (Microsoft.Office.Interop.Excel._Worksheet worksheet)
                    {
                        if (workbookNode != null)
                        {
                            // Only visible sheets of the worksheet type are listed, so hidden
                            // sheets and chart sheets are skipped. Protected sheets are tagged -1,
                            // which blocks checking them and grays them out, and the master sheet
                            // gets an explanatory tooltip.
                            if ((worksheet.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible) && (worksheet.Type == Microsoft.Office.Interop.Excel.XlSheetType.xlWorksheet))
                            {
                                TableNode worksheetNode = workbookNode.Nodes.Add(new object[1] { worksheet.Name });
                                if (adxWorksheetUtils.IsProtected(worksheet as Microsoft.Office.Interop.Excel.Worksheet))
                                {
                                    worksheetNode.Tag = -1;
                                    worksheetNode.SetTooltip(this.tcWorksheet.FieldName, Localization.messages.msgWorksheetProtected);
                                    worksheetNode.SetTooltip(this.tcRange.FieldName, Localization.messages.msgWorksheetProtected);
                                }
                                else if ((this.owner.WorkbookInfoMaster != null) && (this.owner.WorkbookInfoMaster.RangeWrapper != null) && (worksheetNode.ParentNode.Tag.ToString() == this.owner.WorkbookInfoMaster.WorkbookFullName) && (worksheet.Name == this.owner.WorkbookInfoMaster.Sheet))
                                {
                                    worksheetNode.SetTooltip(this.tcWorksheet.FieldName, Localization.messages.msgMasterSheet);
                                    worksheetNode.SetTooltip(this.tcRange.FieldName, Localization.messages.msgMasterSheet);
                                }
                            }
                        }
                    })
                );
            }

            // Unusable workbooks are collapsed and usable ones are expanded so their sheets are
            // visible.
            if (workbookNode != null)
            {
                if (workbookNode.Tag is int)
                    workbookNode.CollapseAll();
                else
                    workbookNode.ExpandAll();
            }
        }

        /// <summary>
        /// Attaches the one handler to all three mode radios. Calls must alternate with
        /// DisableEvents, because a second subscription would make each change rebuild the master
        /// twice.
        /// </summary>
        private void EnableEvents()
        {
            this.rbEntireSheet.CheckedChanged += new System.EventHandler(this.RadioButtonDataSource_CheckedChanged);
            this.rbSelectedRange.CheckedChanged += new System.EventHandler(this.RadioButtonDataSource_CheckedChanged);
            this.rbCurrentTable.CheckedChanged += new System.EventHandler(this.RadioButtonDataSource_CheckedChanged);
        }

        /// <summary>
        /// Detaches the radio handlers so code can set a radio's Checked without rebuilding the
        /// master range.
        /// </summary>
        private void DisableEvents()
        {
            this.rbEntireSheet.CheckedChanged -= new System.EventHandler(this.RadioButtonDataSource_CheckedChanged);
            this.rbSelectedRange.CheckedChanged -= new System.EventHandler(this.RadioButtonDataSource_CheckedChanged);
            this.rbCurrentTable.CheckedChanged -= new System.EventHandler(this.RadioButtonDataSource_CheckedChanged);
        }

        /// <summary>
        /// Replaces the entry's wrapper with one over the given range and fills Range, RangeAspose
        /// and RangePos from that same range, so all four stay consistent. The callback is attached
        /// last.
        /// </summary>
        private void CreateRangeWrapper(WorkbookInfo info, Microsoft.Office.Interop.Excel.Range range, SelectRangeAddressOptions selectRangeAddressOptions, EventHandler addressChangedCallback)
        {
            info.RangeWrapper = new RangeWrapper(range, false);
            info.Range = info.RangeWrapper.GetAddress(selectRangeAddressOptions);
            info.RangeAspose = RangeUtils.ConvertToAsposeStyle(range);
            info.RangePos = adxRangeUtils.GetRangePos(range);
            info.RangeWrapper.AddressChanged += addressChangedCallback;
        }

        /// <summary>
        /// Returns the used range in entire-sheet mode, or the region grown with selectOptions from
        /// rangeAddress in current-table mode. The result is null when neither flag is set or the
        /// sheet is not found. The caller owns the returned range and must release it.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range GetRange(Microsoft.Office.Interop.Excel._Application excelApp, string workbookFullName, string sheetName, bool entireSheet, bool currentTable, string rangeAddress, SelectRangeOptions selectOptions)
        {
            Microsoft.Office.Interop.Excel.Range r = null;
            Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(excelApp, workbookFullName, sheetName);
            if (worksheet != null)
            {
                try
                {
                    if (entireSheet)
                    {
                        r = worksheet.UsedRange;
                    }
                    else if (currentTable)
                    {
                        Microsoft.Office.Interop.Excel.Range newrange = worksheet.get_Range(rangeAddress);
                        RangeWrapper newrangeWrapper = new RangeWrapper(newrange, false);
                        newrangeWrapper.Expand(selectOptions);
                        r = newrangeWrapper.GetRange();
                        Marshal.ReleaseComObject(newrange);
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(worksheet);
                }
            }
            return r;
        }

        /// <summary>
        /// Creates each icon set once, with five sizes for 100% to 200% scaling, and caches it in
        /// its field for later rows.
        /// </summary>
        private SpriteSet GetWorkbookIcon(bool disabled)
        {
            if (disabled)
            {
                if (this.workbookoldSprite == null)
                {
                    this.workbookoldSprite = new SpriteSet();
                    this.workbookoldSprite.Sprite100 = AddinImages.workbook_old_16;
                    this.workbookoldSprite.Sprite125 = AddinImages.workbook_old_20;
                    this.workbookoldSprite.Sprite150 = AddinImages.workbook_old_24;
                    this.workbookoldSprite.Sprite175 = AddinImages.workbook_old_28;
                    this.workbookoldSprite.Sprite200 = AddinImages.workbook_old_32;
                }
                return this.workbookoldSprite;
            }
            if (this.workbookSprite == null)
            {
                this.workbookSprite = new SpriteSet();
                this.workbookSprite.Sprite100 = AddinImages.workbook_16;
                this.workbookSprite.Sprite125 = AddinImages.workbook_20;
                this.workbookSprite.Sprite150 = AddinImages.workbook_24;
                this.workbookSprite.Sprite175 = AddinImages.workbook_28;
                this.workbookSprite.Sprite200 = AddinImages.workbook_32;
            }
            return this.workbookSprite;
        }

        /// <summary>
        /// Disposes the component container before the base step cleans up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls at 96-DPI positions and wires the table and master box events. The
        /// radio Tags "0", "1" and "2" are the mode values read back on change, and tcRange's
        /// button order (select, then expand) is the order ColumnButtonClick relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepSheetsBatch));
            this.tableWorkbooks = new ObroVik.AddIns.AdxControls.Table();
            this.tcWorksheet = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tcRange = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonSelectRange = new ObroVik.AddIns.AdxControls.Button();
            this.buttonExpandRange = new ObroVik.AddIns.AdxControls.Button();
            this.rbEntireSheet = new ObroVik.AddIns.AdxControls.RadioButton();
            this.rbSelectedRange = new ObroVik.AddIns.AdxControls.RadioButton();
            this.rbCurrentTable = new ObroVik.AddIns.AdxControls.RadioButton();
            this.textBoxMasterRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonExpandRangeMaster = new ObroVik.AddIns.AdxControls.Button();
            this.buttonSelectRangeMaster = new ObroVik.AddIns.AdxControls.Button();
            this.labelOtherWorksheets = new ObroVik.AddIns.AdxControls.Label();
            this.labelMainSheet = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxMasterRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableWorkbooks
            // 
            this.tableWorkbooks.AutoCheckChildNodes = false;
            this.tableWorkbooks.AutoHeightMaxValue = 0;
            this.tableWorkbooks.CheckNodeOnClick = false;
            this.tableWorkbooks.ColumnHeadersVisible = false;
            this.tableWorkbooks.Columns.Add(this.tcWorksheet);
            this.tableWorkbooks.Columns.Add(this.tcRange);
            this.tableWorkbooks.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Standard;
            this.tableWorkbooks.HighlightedText = null;
            this.tableWorkbooks.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableWorkbooks.Location = new System.Drawing.Point(6, 199);
            this.tableWorkbooks.MultiSelect = false;
            this.tableWorkbooks.Name = "tableWorkbooks";
            this.tableWorkbooks.ShowButtonsForAllStates = true;
            this.tableWorkbooks.ShowCheckboxes = true;
            this.tableWorkbooks.ShowHeaderCheckBox = false;
            this.tableWorkbooks.ShowRowBorders = false;
            this.tableWorkbooks.ShowTooltips = true;
            this.tableWorkbooks.Size = new System.Drawing.Size(576, 240);
            this.tableWorkbooks.TabIndex = 8;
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
            this.tcWorksheet.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Normal;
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
            this.tcRange.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Normal;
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
            this.buttonSelectRange.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Table;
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
            this.buttonExpandRange.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Table;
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
            // rbEntireSheet
            // 
            this.rbEntireSheet.AutoSize = true;
            this.rbEntireSheet.Checked = true;
            this.rbEntireSheet.Location = new System.Drawing.Point(18, 105);
            this.rbEntireSheet.Name = "rbEntireSheet";
            this.rbEntireSheet.Size = new System.Drawing.Size(82, 19);
            this.rbEntireSheet.TabIndex = 1;
            this.rbEntireSheet.TabStop = true;
            this.rbEntireSheet.Tag = "0";
            this.rbEntireSheet.Text = "Entire sheet";
            this.rbEntireSheet.UseDefaultStyle = true;
            this.rbEntireSheet.UseVisualStyleBackColor = true;
            // 
            // rbSelectedRange
            // 
            this.rbSelectedRange.AutoSize = true;
            this.rbSelectedRange.Location = new System.Drawing.Point(172, 105);
            this.rbSelectedRange.Name = "rbSelectedRange";
            this.rbSelectedRange.Size = new System.Drawing.Size(98, 19);
            this.rbSelectedRange.TabIndex = 2;
            this.rbSelectedRange.Tag = "1";
            this.rbSelectedRange.Text = "Selected range";
            this.rbSelectedRange.UseDefaultStyle = true;
            this.rbSelectedRange.UseVisualStyleBackColor = true;
            // 
            // rbCurrentTable
            // 
            this.rbCurrentTable.AutoSize = true;
            this.rbCurrentTable.Location = new System.Drawing.Point(337, 105);
            this.rbCurrentTable.Name = "rbCurrentTable";
            this.rbCurrentTable.Size = new System.Drawing.Size(90, 19);
            this.rbCurrentTable.TabIndex = 3;
            this.rbCurrentTable.Tag = "2";
            this.rbCurrentTable.Text = "Current table";
            this.rbCurrentTable.UseDefaultStyle = true;
            this.rbCurrentTable.UseVisualStyleBackColor = true;
            // 
            // textBoxMasterRange
            // 
            this.textBoxMasterRange.AllowOnlyNumbers = false;
            this.textBoxMasterRange.AutoResetErrorMode = true;
            this.textBoxMasterRange.AutoScroll = false;
            this.textBoxMasterRange.Buttons.Add(this.buttonExpandRangeMaster);
            this.textBoxMasterRange.Buttons.Add(this.buttonSelectRangeMaster);
            this.textBoxMasterRange.Controls.Add(this.buttonExpandRangeMaster);
            this.textBoxMasterRange.Controls.Add(this.buttonSelectRangeMaster);
            this.textBoxMasterRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxMasterRange.Location = new System.Drawing.Point(6, 133);
            this.textBoxMasterRange.MaxLength = 32767;
            this.textBoxMasterRange.Multiline = false;
            this.textBoxMasterRange.Name = "textBoxMasterRange";
            this.textBoxMasterRange.NullValue = null;
            this.textBoxMasterRange.PasswordChar = '\0';
            this.textBoxMasterRange.Placeholder = null;
            this.textBoxMasterRange.ReadOnly = false;
            this.textBoxMasterRange.ShortcutsEnabled = true;
            this.textBoxMasterRange.ShowButtonsOnlyFocused = false;
            this.textBoxMasterRange.Size = new System.Drawing.Size(576, 24);
            this.textBoxMasterRange.TabIndex = 4;
            this.textBoxMasterRange.UseDefaultStyle = true;
            this.textBoxMasterRange.Enter += new System.EventHandler(this.textBoxMasterRange_Enter);
            this.textBoxMasterRange.Leave += new System.EventHandler(this.textBoxMasterRange_Leave);
            this.textBoxMasterRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxMasterRange_KeyDown);
            // 
            // buttonExpandRangeMaster
            // 
            this.buttonExpandRangeMaster.Badge = -1;
            this.buttonExpandRangeMaster.BadgeImage = null;
            this.buttonExpandRangeMaster.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonExpandRangeMaster.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Text;
            this.buttonExpandRangeMaster.DisabledBadgeImage = null;
            this.buttonExpandRangeMaster.DisabledImage = null;
            this.buttonExpandRangeMaster.DisabledImageSprite = null;
            this.buttonExpandRangeMaster.DisableTableStyle = false;
            this.buttonExpandRangeMaster.Image = null;
            this.buttonExpandRangeMaster.ImageSprite = null;
            this.buttonExpandRangeMaster.Location = new System.Drawing.Point(532, 1);
            this.buttonExpandRangeMaster.MaximumSize = new System.Drawing.Size(22, 22);
            this.buttonExpandRangeMaster.MinimumSize = new System.Drawing.Size(22, 22);
            this.buttonExpandRangeMaster.Name = "buttonExpandRangeMaster";
            this.buttonExpandRangeMaster.Size = new System.Drawing.Size(22, 22);
            this.buttonExpandRangeMaster.TabIndex = 5;
            this.buttonExpandRangeMaster.Text = null;
            this.buttonExpandRangeMaster.UseVisualStyleBackColor = true;
            this.buttonExpandRangeMaster.WithArrow = false;
            this.buttonExpandRangeMaster.Click += new System.EventHandler(this.buttonExpandRangeMaster_Click);
            // 
            // buttonSelectRangeMaster
            // 
            this.buttonSelectRangeMaster.Badge = -1;
            this.buttonSelectRangeMaster.BadgeImage = null;
            this.buttonSelectRangeMaster.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSelectRangeMaster.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Text;
            this.buttonSelectRangeMaster.DisabledBadgeImage = null;
            this.buttonSelectRangeMaster.DisabledImage = null;
            this.buttonSelectRangeMaster.DisabledImageSprite = null;
            this.buttonSelectRangeMaster.DisableTableStyle = false;
            this.buttonSelectRangeMaster.Image = null;
            this.buttonSelectRangeMaster.ImageSprite = null;
            this.buttonSelectRangeMaster.Location = new System.Drawing.Point(553, 1);
            this.buttonSelectRangeMaster.MaximumSize = new System.Drawing.Size(22, 22);
            this.buttonSelectRangeMaster.MinimumSize = new System.Drawing.Size(22, 22);
            this.buttonSelectRangeMaster.Name = "buttonSelectRangeMaster";
            this.buttonSelectRangeMaster.Size = new System.Drawing.Size(22, 22);
            this.buttonSelectRangeMaster.TabIndex = 6;
            this.buttonSelectRangeMaster.Text = null;
            this.buttonSelectRangeMaster.UseVisualStyleBackColor = true;
            this.buttonSelectRangeMaster.WithArrow = false;
            this.buttonSelectRangeMaster.Click += new System.EventHandler(this.buttonSelectRangeMaster_Click);
            // 
            // labelOtherWorksheets
            // 
            this.labelOtherWorksheets.AutoSize = true;
            this.labelOtherWorksheets.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelOtherWorksheets.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            this.labelOtherWorksheets.Location = new System.Drawing.Point(18, 173);
            this.labelOtherWorksheets.Name = "labelOtherWorksheets";
            this.labelOtherWorksheets.Size = new System.Drawing.Size(128, 15);
            this.labelOtherWorksheets.TabIndex = 7;
            this.labelOtherWorksheets.Text = "Worksheets to compare:";
            // 
            // labelMainSheet
            // 
            this.labelMainSheet.AutoSize = true;
            this.labelMainSheet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelMainSheet.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
            this.labelMainSheet.Location = new System.Drawing.Point(18, 78);
            this.labelMainSheet.Name = "labelMainSheet";
            this.labelMainSheet.Size = new System.Drawing.Size(87, 15);
            this.labelMainSheet.TabIndex = 0;
            this.labelMainSheet.Text = "Main worksheet:";
            // 
            // StepSheetsBatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelMainSheet);
            this.Controls.Add(this.labelOtherWorksheets);
            this.Controls.Add(this.textBoxMasterRange);
            this.Controls.Add(this.rbCurrentTable);
            this.Controls.Add(this.rbSelectedRange);
            this.Controls.Add(this.rbEntireSheet);
            this.Controls.Add(this.tableWorkbooks);
            this.Name = "StepSheetsBatch";
            this.Controls.SetChildIndex(this.tableWorkbooks, 0);
            this.Controls.SetChildIndex(this.rbEntireSheet, 0);
            this.Controls.SetChildIndex(this.rbSelectedRange, 0);
            this.Controls.SetChildIndex(this.rbCurrentTable, 0);
            this.Controls.SetChildIndex(this.textBoxMasterRange, 0);
            this.Controls.SetChildIndex(this.labelOtherWorksheets, 0);
            this.Controls.SetChildIndex(this.labelMainSheet, 0);
            this.textBoxMasterRange.ResumeLayout(false);
            this.textBoxMasterRange.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
