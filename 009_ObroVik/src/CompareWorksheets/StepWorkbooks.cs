/*
 * Drives the wizard step where the user picks two open workbooks to compare. Each workbook is a
 * top-level row of tableWorkbooks and its visible worksheets are child rows. Node Tag values carry
 * the state: a workbook row holds its full path as a string when usable and a negative int when it
 * cannot be used, and a sheet row holds null when usable and a negative int code once a problem is
 * found. Checking the first usable workbook scans its sheets into owner.EnumWorkbookInfoMain, and
 * checking a second scans into owner.EnumWorkbookInfoLookup; FillSheetNames then fills each side
 * from the other and doCheckedNode redraws which sheet rows are checked, unpaired or blocked.
 * Unchecking a workbook clears or shifts those collections so the book still checked moves into
 * Main, BuildFooterString mirrors the pair in the Book1/Book2 labels, and range edits come back
 * through RangeWrapper.AddressChanged.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using OneDriveAPI = ObroVik.AddIns.SplitWorkbook.OneDriveAPI;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CompareWorksheets
{
    public partial class StepWorkbooks : StepBase
    {
        /// <summary>
        /// Wizard that owns this step; holds the Main and Lookup collections, the current
        /// WorkbookInfo objects, the selection manager and the async dispatcher that this step
        /// posts its deferred callbacks to.
        /// </summary>
        CompareTwoWorkbooks owner;
        /// <summary>
        /// Set after the first deferred load, so attaching the step to a parent again does not
        /// enumerate the workbooks a second time.
        /// </summary>
        bool initialized;
        /// <summary>
        /// Re-entrancy guard for tableWorkbooks_FocusedNodeChanged: activating a worksheet and
        /// refocusing the table from inside that handler must not start another pass of it.
        /// </summary>
        bool raiseFocusedNodeChanged = true;
        /// <summary>
        /// When true, RangeWrapper_AddressChanged returns at once and address changes are not
        /// copied into the table or the model.
        /// </summary>
        bool _disableRangeWrapperEvents;
        /// <summary>
        /// True while doCheckedNode sets sheet Checked states itself, so
        /// tableWorkbooks_NodeCheckedChanged skips those programmatic changes instead of adding or
        /// removing prepared entries again.
        /// </summary>
        bool flagDoCheckedNode = false;
        /// <summary>
        /// Address format for every range shown in the Range column and stored in
        /// WorkbookInfo.Range: absolute references, no external reference and no workbook name.
        /// </summary>
        private ObroVik.AddIns.Controllers.SelectRangeAddressOptions _selectRangeOptions = new ObroVik.AddIns.Controllers.SelectRangeAddressOptions() { Absolute = true, External = false, ShowBookName = false };
        /// <summary>
        /// Sprite sets built on first use by GetWorkbookIcon and GetSwapSheetsIcon and then shared
        /// by every row and by the swap button.
        /// </summary>
        private SpriteSet workbookoldSprite = null;
        private SpriteSet workbookSprite = null;
        private SpriteSet swapSprite = null;
        private SpriteSet swapSpriteDisabled = null;

        /// <summary>
        /// Builds the designer controls only; owner stays null and no texts or sprites are applied.
        /// </summary>
        public StepWorkbooks()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the step to its wizard, builds the controls, hides the red icon and applies
        /// localized texts and sprites; initialized starts false so the first deferred callback in
        /// on_ParentChanged fills the table.
        /// </summary>
        public StepWorkbooks(CompareTwoWorkbooks wizard, bool isPreviousStepSkipped) : base(true, 1, 2)
        {
            this.owner = wizard;
            this.ID = 2;
            InitializeComponent();
            this.SetRedIconVisible(false);
            applyLanguage();
            this.initialized = false;
        }

        /// <summary>
        /// The second argument to Utils.PickRange is true only when the clicked button is
        /// tcRange.Buttons[1], which is buttonExpandRange in the designer order. CurrentWrapper is
        /// null when the focused row is not checked, and that null is passed through as is.
        /// </summary>
        private void tableWorkbooks_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
        {
            // The first button picks the range of the focused sheet, the second expands it.
            Utils.PickRange(CurrentWrapper, e.Button == tcRange.Buttons[1]);
        }

        /// <summary>
        /// Resolves the RangeWrapper of the focused, checked sheet row. It looks the sheet name up
        /// in Main and stores that entry in owner.WorkbookInfoMain; if its workbook path and sheet
        /// match the row it returns Main's wrapper, otherwise it looks the name up in Lookup,
        /// stores it in owner.WorkbookInfoLookup and returns that wrapper. Both lookups go by sheet
        /// name only, so the path comparison is what separates two books sharing a sheet name.
        /// Reading this property therefore reassigns the owner's current WorkbookInfo fields.
        /// </summary>
        internal ObroVik.AddIns.Controllers.RangeWrapper CurrentWrapper
        {
            get
            {
                // The focused row is read as a sheet row: its ParentNode.Tag supplies the workbook
                // path and its Worksheet column the sheet name.
                if (tableWorkbooks.FocusedNode != null && tableWorkbooks.FocusedNode.Checked)
                {
                    string fileName = tableWorkbooks.FocusedNode.ParentNode.Tag.ToString();
                    string sheetName = tableWorkbooks.FocusedNode.GetText(tcWorksheet);
                    owner.WorkbookInfoMain = owner.EnumWorkbookInfoMain.GetWorkbookInfo(sheetName);
                    // Example: with Main on Book1.xlsx and Lookup on Book2.xlsx, a focused Sheet1
                    // row under Book2 finds Main's Sheet1 entry, fails the path test against
                    // Book1.xlsx and falls through to Lookup's Sheet1 entry.
                    if (fileName == owner.WorkbookInfoMain.WorkbookFullName && sheetName == owner.WorkbookInfoMain.Sheet)
                    {
                        return owner.WorkbookInfoMain.RangeWrapper;
                    }
                    else
                    {
                        owner.WorkbookInfoLookup = owner.EnumWorkbookInfoLookup.GetWorkbookInfo(sheetName);
                        return owner.WorkbookInfoLookup.RangeWrapper;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Turns the owner's selection manager off before the step's dialog is shown.
        /// </summary>
        protected override void BeforeShowDialog()
        {
            owner.SelectionManager.Enabled = false;
        }

        /// <summary>
        /// Sets the owner's selection manager to disabled again once the dialog has returned.
        /// </summary>
        protected override void AfterShowDialog()
        {
            owner.SelectionManager.Enabled = false;
        }

        /// <summary>
        /// Recomputes the fixed pixel sizes of the sheet panel from the designer's 96-DPI values:
        /// 12 for the indent column, 32 for the swap button column, and 14 and 16 for the button's
        /// top and bottom margins. Each value is scaled from its constant base rather than from the
        /// current size, so repeated DPI changes do not compound.
        /// </summary>
        protected override void OnDPIChanged()
        {
            base.OnDPIChanged();
            this.panelSheets.ColumnStyles[0].Width = DPIUtils.GetDPISize(12, this.DPI);
            this.panelSheets.ColumnStyles[3].Width = DPIUtils.GetDPISize(32, this.DPI);
            this.buttonSwapSheets.Margin = new Padding(0, DPIUtils.GetDPISize(14, this.DPI), 0, DPIUtils.GetDPISize(16, this.DPI));
        }

        /// <summary>
        /// Sets the localized header, button and label texts and attaches DPI-aware sprites.
        /// tcRange.Buttons[0] and Buttons[1] are buttonSelectRange and buttonExpandRange in the
        /// order the designer adds them, so the sprite and tooltip indices here must follow that
        /// order.
        /// </summary>
        private void applyLanguage()
        {
            this.HeaderText = Localization.ui.stepWorkbooksHeader;
            this.tcRange.Buttons[0].ImageSprite = ObroVik.AddIns.Common.DPISprites.SelectRange;
            this.tcRange.Buttons[0].SetTooltip(ObroVik.AddIns.Controllers.strings.ButtonSelectRangeTooltip);
            this.tcRange.Buttons[1].ImageSprite = ObroVik.AddIns.Common.DPISprites.ExpandRange;
            this.tcRange.Buttons[1].SetTooltip(ObroVik.AddIns.Controllers.strings.ButtonExpandRangeTooltip);
            this.buttonOpenWorkbook.Text = Localization.ui.stepSheetsOpenWorkbook;
            this.buttonOpenWorkbook.ImageSprite = DPISprites.Open_workbook;
            this.labelSheet1Name.Text = Localization.ui.labelWorkbook1Name;
            this.labelSheet2Name.Text = Localization.ui.labelWorkbook2Name;
            // The swap button gets separate sprite sets for its enabled and disabled look, because
            // BuildFooterString toggles its Enabled state as the Main and Lookup sides fill and
            // empty.
            this.buttonSwapSheets.ImageSprite = GetSwapSheetsIcon(false);
            this.buttonSwapSheets.DisabledImageSprite = GetSwapSheetsIcon(true);
            this.buttonSwapSheets.SetTooltip(Localization.ui.stepSheetsButtonSwapSheetsTooltip);
        }

        /// <summary>
        /// Subscribes to ParentChanged and then calls the handler once directly, so a step that
        /// already has a parent loads now and one that is attached later loads on attachment.
        /// </summary>
        internal override void InitializeControls()
        {
            ParentChanged += on_ParentChanged;
            on_ParentChanged(null, null);
        }

        /// <summary>
        /// A null Parent means the step is detached and nothing is loaded. Otherwise the load is
        /// posted through the owner's dispatcher, with a delay argument of 20, instead of running
        /// inside the event; the initialized flag lets OnSelectedChange and BuildFooterString run
        /// for the first callback only, and later parent changes just set the flag again.
        /// </summary>
        private void on_ParentChanged(object sender, EventArgs e)
        {
            if (Parent == null)
                return;

            this.owner.AsyncDispatcher.PostCallback("StepWorkbooks.OnParentChanged", (param) =>
            {
                if (!initialized)
                {
                    OnSelectedChange();
                    BuildFooterString();
                }
                initialized = true;
            }, null, 20);
        }

        /// <summary>
        /// Gives keyboard focus to the workbook table.
        /// </summary>
        internal override void ActivateProperControl()
        {
            tableWorkbooks.Focus();
        }

        /// <summary>
        /// Greys rows that cannot be acted on, assigning the same grey style to the normal, hover,
        /// pressed and unfocused-selected states so the row does not light up under the mouse.
        /// Workbook rows are greyed when disabled (int Tag) or when two workbooks are already
        /// checked and this one is not. Sheet rows are greyed when disabled, or, once both Main and
        /// Lookup hold sheets, when their workbook is unchecked or their name is missing from
        /// Main's SameSheetNames.
        /// </summary>
        private void tableWorkbooks_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            if (e.Node == null)
                return;

            if(e.Node.Level == 0)
            {
                if (e.Node.Tag is int)
                {
                    e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                    e.Style.Hover = e.Style.Normal;
                    e.Style.Pressed = e.Style.Normal;
                    e.Style.SelectedUnfocused = e.Style.Normal;
                }
                else if (e.Node.ParentTable.Nodes.FindAll(d => d.Checked).Count == 2 && !e.Node.Checked)
                {
                    e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                    e.Style.Hover = e.Style.Normal;
                    e.Style.Pressed = e.Style.Normal;
                    e.Style.SelectedUnfocused = e.Style.Normal;
                }
            }

            if (e.Node.Level == 1)
            {
                if (e.Node.Tag is int)
                {
                    e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                    e.Style.Hover = e.Style.Normal;
                    e.Style.Pressed = e.Style.Normal;
                    e.Style.SelectedUnfocused = e.Style.Normal;
                }
                else if(owner.EnumWorkbookInfoMain.SheetsInfoRaw.Count > 0 && owner.EnumWorkbookInfoLookup.SheetsInfoRaw.Count > 0)
                {
                    // Sheet rows under an unchecked workbook are grey even when the sheet itself
                    // is usable, because only the two checked books take part in the comparison.
                    if (!e.Node.ParentNode.Checked)
                    {
                        e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                        e.Style.Hover = e.Style.Normal;
                        e.Style.Pressed = e.Style.Normal;
                        e.Style.SelectedUnfocused = e.Style.Normal;
                    }
                    else if (!owner.EnumWorkbookInfoMain.SameSheetNames.Exists(x => x.ToLower() == e.Node.GetText(tcWorksheet).ToLower()))
                    {
                        // The name test lowercases both sides, so a sheet named Data matches an
                        // entry DATA in SameSheetNames.
                        e.Style.Normal.ForeColor = Color.FromArgb(109, 109, 109);
                        e.Style.Hover = e.Style.Normal;
                        e.Style.Pressed = e.Style.Normal;
                        e.Style.SelectedUnfocused = e.Style.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps disabled rows collapsed: both the node and the event argument are forced to false,
        /// so a disabled workbook never shows its placeholder child row.
        /// </summary>
        private void tableWorkbooks_NodeExpandedChanged(object sender, TableExpandedChangedEventArgs e)
        {
            if (e.Node != null && e.Node.Tag is int)
            {
                e.Node.Expanded = false;
                e.Expanded = false;
            }
        }

        /// <summary>
        /// Hides the Range column buttons for every row; the range picker stays reachable through
        /// Alt+Up in tableWorkbooks_KeyDown, which calls tableWorkbooks_ColumnButtonClick directly.
        /// </summary>
        private void tableWorkbooks_NeedShowButtonsForNode(object sender, TableShowButtonsEventArgs e)
        {
            if (e.Node != null)
            {
                e.Show = false;
            }
        }

        /// <summary>
        /// Sheet checkboxes appear only under a checked workbook and only while exactly two
        /// workbooks are checked, so with a single book chosen its sheets show no boxes. Workbook
        /// rows are not touched here and keep the table's ShowCheckboxes setting from the designer.
        /// </summary>
        private void tableWorkbooks_NeedShowCheckBoxForNode(object sender, TableShowButtonsEventArgs e)
        {
            if(e.Node != null && e.Node.Level == 1)
            {
                if (e.Node.ParentNode.Checked)
                {
                    e.Show = e.Node.ParentTable.Nodes.FindAll(d => d.Checked).Count == 2;
                }
                else
                {
                    e.Show = false;
                }
            }
        }

        /// <summary>
        /// Vetoes check changes before they are applied. Disabled rows (int Tag) at either level
        /// never change state. A sheet row cannot be unchecked when it is the only prepared entry
        /// in Main, so the last prepared pair cannot be dropped. A workbook row cannot be checked
        /// while two workbooks are already checked, which caps the choice at Main and Lookup;
        /// unchecking a usable workbook is not vetoed here.
        /// </summary>
        private void tableWorkbooks_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
            if (e.Node == null)
                return;

            if (e.Node.Level == 1)
            {
                if (e.Node.Tag is int)
                {                    
                    e.Cancel = true;
                }
                else
                {
                    // e.Node.Checked still holds the old state, so true means the user is
                    // unchecking. Example: Main has only Sheet1 prepared; unchecking a Sheet1 row,
                    // in any letter case, is cancelled, while unchecking any other sheet row is
                    // not blocked here.
                    e.Cancel = owner.EnumWorkbookInfoMain.SheetsInfoPrepared.Count == 1 && e.Node.Checked &&
                    e.Node.GetText(tcWorksheet).ToLower() == owner.EnumWorkbookInfoMain.SheetsInfoPrepared[0].Sheet.ToLower();
                }
            }
            else
            {
                if (e.Node.Tag is int)
                {
                    e.Cancel = true;
                }
                else
                {
                    if (e.NewValue)
                    {
                        e.Cancel = e.Node.ParentTable.Nodes.FindAll(d => d.Checked).Count == 2;
                    }
                }
            }            
        }

        /// <summary>
        /// Applies a check change to the Main and Lookup model. Changes made by doCheckedNode
        /// itself are ignored through flagDoCheckedNode. Every branch that is not returned early
        /// ends by rebuilding the footer and repainting the table, so the greying in
        /// tableWorkbooks_BeforeDrawNode follows the new state.
        /// </summary>
        private void tableWorkbooks_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            if (e.Node == null || flagDoCheckedNode)
                return;

            if (e.Checked)
            {
                // Checking a sheet row, once Main holds sheets, adds that sheet name's entries
                // from Main and Lookup to their prepared lists when Main reports the name through
                // IsDuplicate, and then redraws all sheet rows through doCheckedNode.
                if (e.Node.Level == 1)
                {
                    if (owner.EnumWorkbookInfoMain.SheetsInfoRaw.Count != 0)
                    {
                        string sheetName = e.Node.GetText(tcWorksheet);
                        if (owner.EnumWorkbookInfoMain.IsDuplicate(sheetName))
                        {
                            owner.EnumWorkbookInfoMain.AddInfoPrepared(owner.EnumWorkbookInfoMain.GetWorkbookInfo(sheetName));
                            owner.EnumWorkbookInfoLookup.AddInfoPrepared(owner.EnumWorkbookInfoLookup.GetWorkbookInfo(sheetName));
                        }
                        doCheckedNode();
                    }
                }
                else
                {
                    // The workbook just checked is the only checked one, so it becomes Main. Each
                    // still usable sheet row is activated in Excel and its used data range is
                    // validated; a failure sets a negative code on the row (-1 protected, -2
                    // empty, -3 several areas, -5 too many columns) plus matching tooltips. A
                    // sheet that passes gets a RangeWrapper and its WorkbookInfo is added to Main.
                    if (e.Node.ParentTable.Nodes.FindAll(d => d.Checked).Count == 1)
                    {
                        string fileName = e.Node.Tag.ToString();
                        string workbookName = e.Node.GetText(tcWorksheet);
                        // Rows already tagged with an int are skipped, so sheets found protected
                        // when the workbook was listed are not scanned again.
                        for (int i = 0; i < e.Node.Nodes.Count; i++)
                        {
                            if (!(e.Node.Nodes[i].Tag is int))
                            {
                                // A fresh WorkbookInfo is created for each scanned sheet and
                                // stored in owner.WorkbookInfoMain, so after the loop that field
                                // points at the last sheet scanned, whether it passed or not.
                                owner.WorkbookInfoMain = new WorkbookInfo();
                                owner.WorkbookInfoMain.WorkbookFullName = fileName;
                                owner.WorkbookInfoMain.WorkbookName = workbookName;
                                owner.WorkbookInfoMain.Sheet = e.Node.Nodes[i].GetText(tcWorksheet);

                                // GetWorksheet looks the sheet up by workbook path and sheet name;
                                // a sheet it returns null for is skipped without a code or
                                // tooltip.
                                Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp,
                                    owner.WorkbookInfoMain.WorkbookFullName,
                                    owner.WorkbookInfoMain.Sheet);

                                if (worksheet != null)
                                {
                                    try
                                    {
                                        // The sheet is activated and selected before its range
                                        // wrapper selects the used range, since Excel can only
                                        // select cells on the active sheet.
                                        worksheet.Activate();
                                        worksheet.Select(Type.Missing);

                                        // add to all sheet names
                                        owner.EnumWorkbookInfoMain.AllSheetNames.Add(owner.WorkbookInfoMain.Sheet);

                                        // AllSheetNames receives every scanned sheet, valid or
                                        // not, while AddInfo further down only receives sheets
                                        // that pass all the checks.
                                        Microsoft.Office.Interop.Excel.Range range = worksheet.Cells;
                                        if (range != null)
                                        {
                                            try
                                            {
                                                Microsoft.Office.Interop.Excel.Range usedRange = adxRangeUtils.GetUsedDataRange(range);
                                                if (usedRange != null)
                                                {
                                                    try
                                                    {
                                                        // The -1 and -2 cases end the iteration by falling
                                                        // through, while -3 and -5 use continue; either way
                                                        // the enclosing finally blocks still release
                                                        // usedRange, range and worksheet.
                                                        if (adxWorksheetUtils.IsProtected(worksheet as Worksheet))
                                                        {
                                                            e.Node.Nodes[i].Tag = -1;
                                                            e.Node.Nodes[i].SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorksheetProtected);
                                                            e.Node.Nodes[i].SetTooltip(tcRange.FieldName, Localization.messages.msgWorksheetProtected);
                                                        }
                                                        else
                                                        {
                                                            if (adxRangeUtils.IsEmptyValuesRange(usedRange))
                                                            {
                                                                e.Node.Nodes[i].Tag = -2;
                                                                e.Node.Nodes[i].SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorksheetIsEmpty);
                                                                e.Node.Nodes[i].SetTooltip(tcRange.FieldName, Localization.messages.msgWorksheetIsEmpty);
                                                            }
                                                            else
                                                            {
                                                                if (adxRangeUtils.RangeAreasCount(usedRange) > 1)
                                                                {
                                                                    e.Node.Nodes[i].Tag = -3;
                                                                    e.Node.Nodes[i].SetTooltip(tcWorksheet.FieldName, Localization.messages.msgMoreAreasSelected);
                                                                    e.Node.Nodes[i].SetTooltip(tcRange.FieldName, Localization.messages.msgMoreAreasSelected);
                                                                    // continue leaves the loop body through the finally
                                                                    // blocks, so the COM objects of this sheet are still
                                                                    // released before the next one.
                                                                    continue;
                                                                }

                                                                if (CheckMaxColumnsFailed(usedRange))
                                                                {
                                                                    e.Node.Nodes[i].Tag = -5;
                                                                    e.Node.Nodes[i].SetTooltip(tcWorksheet.FieldName, Localization.messages.msgNumberOfColumnsExceedsLimit);
                                                                    e.Node.Nodes[i].SetTooltip(tcRange.FieldName, Localization.messages.msgNumberOfColumnsExceedsLimit);
                                                                    continue;
                                                                }

                                                                // The wrapper subscribes RangeWrapper_AddressChanged
                                                                // so later edits of this range reach the row and the
                                                                // stored addresses; after Select(false) is called on
                                                                // it, its formatted address, Aspose-style address
                                                                // and position are cached on the entry.
                                                                owner.WorkbookInfoMain.RangeWrapper = new ObroVik.AddIns.Controllers.RangeWrapper(usedRange, true);
                                                                owner.WorkbookInfoMain.RangeWrapper.AddressChanged += RangeWrapper_AddressChanged;
                                                                owner.WorkbookInfoMain.RangeWrapper.Select(false);
                                                                owner.WorkbookInfoMain.Range = owner.WorkbookInfoMain.RangeWrapper.GetAddress(_selectRangeOptions);
                                                                owner.WorkbookInfoMain.RangeAspose = RangeUtils.ConvertToAsposeStyle(usedRange);
                                                                owner.WorkbookInfoMain.RangePos = adxRangeUtils.GetRangePos(usedRange);
                                                                owner.EnumWorkbookInfoMain.AddInfo(owner.WorkbookInfoMain);
                                                            }
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
                                                    }
                                                }
                                            }
                                            finally
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                                    }
                                }
                            }
                        }
                        // Restores Excel's mouse pointer after the sheet activations.
                        // doCheckedNode is not called in this branch because sheet checkboxes only
                        // show once two books are checked.
                        AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;

                        tableWorkbooks.Focus();
                    }
                    else if (e.Node.ParentTable.Nodes.FindAll(d => d.Checked).Count == 2)
                    {
                        // The second checked workbook becomes Lookup and is scanned exactly as
                        // Main above, into owner.WorkbookInfoLookup and
                        // owner.EnumWorkbookInfoLookup, with the same codes and the same release
                        // order.
                        string fileName = e.Node.Tag.ToString();
                        string workbookName = e.Node.GetText(tcWorksheet);
                        for (int i = 0; i < e.Node.Nodes.Count; i++)
                        {
                            if (!(e.Node.Nodes[i].Tag is int))
                            {
                                owner.WorkbookInfoLookup = new WorkbookInfo();
                                owner.WorkbookInfoLookup.WorkbookFullName = fileName;
                                owner.WorkbookInfoLookup.WorkbookName = workbookName;
                                owner.WorkbookInfoLookup.Sheet = e.Node.Nodes[i].GetText(tcWorksheet);

                                Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp,
                                    owner.WorkbookInfoLookup.WorkbookFullName,
                                    owner.WorkbookInfoLookup.Sheet);

                                if (worksheet != null)
                                {
                                    try
                                    {
                                        worksheet.Activate();
                                        worksheet.Select(Type.Missing);

                                        // add to all sheet names
                                        owner.EnumWorkbookInfoLookup.AllSheetNames.Add(owner.WorkbookInfoLookup.Sheet);

                                        Microsoft.Office.Interop.Excel.Range range = worksheet.Cells;
                                        if (range != null)
                                        {
                                            try
                                            {
                                                Microsoft.Office.Interop.Excel.Range usedRange = adxRangeUtils.GetUsedDataRange(range);
                                                if (usedRange != null)
                                                {
                                                    try
                                                    {
                                                        if (adxWorksheetUtils.IsProtected(worksheet as Worksheet))
                                                        {
                                                            e.Node.Nodes[i].Tag = -1;
                                                            e.Node.Nodes[i].SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorksheetProtected);
                                                            e.Node.Nodes[i].SetTooltip(tcRange.FieldName, Localization.messages.msgWorksheetProtected);
                                                        }
                                                        else
                                                        {
                                                            if (adxRangeUtils.IsEmptyValuesRange(usedRange))
                                                            {
                                                                e.Node.Nodes[i].Tag = -2;
                                                                e.Node.Nodes[i].SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorksheetIsEmpty);
                                                                e.Node.Nodes[i].SetTooltip(tcRange.FieldName, Localization.messages.msgWorksheetIsEmpty);
                                                            }
                                                            else
                                                            {
                                                                if (adxRangeUtils.RangeAreasCount(usedRange) > 1)
                                                                {
                                                                    e.Node.Nodes[i].Tag = -3;
                                                                    e.Node.Nodes[i].SetTooltip(tcWorksheet.FieldName, Localization.messages.msgMoreAreasSelected);
                                                                    e.Node.Nodes[i].SetTooltip(tcRange.FieldName, Localization.messages.msgMoreAreasSelected);
                                                                    continue;
                                                                }

                                                                if (CheckMaxColumnsFailed(usedRange))
                                                                {
                                                                    e.Node.Nodes[i].Tag = -5;
                                                                    e.Node.Nodes[i].SetTooltip(tcWorksheet.FieldName, Localization.messages.msgNumberOfColumnsExceedsLimit);
                                                                    e.Node.Nodes[i].SetTooltip(tcRange.FieldName, Localization.messages.msgNumberOfColumnsExceedsLimit);
                                                                    continue;
                                                                }

                                                                owner.WorkbookInfoLookup.RangeWrapper = new ObroVik.AddIns.Controllers.RangeWrapper(usedRange, true);
                                                                owner.WorkbookInfoLookup.RangeWrapper.AddressChanged += RangeWrapper_AddressChanged;
                                                                owner.WorkbookInfoLookup.RangeWrapper.Select(false);
                                                                owner.WorkbookInfoLookup.Range = owner.WorkbookInfoLookup.RangeWrapper.GetAddress(_selectRangeOptions);
                                                                owner.WorkbookInfoLookup.RangeAspose = RangeUtils.ConvertToAsposeStyle(usedRange);
                                                                owner.WorkbookInfoLookup.RangePos = adxRangeUtils.GetRangePos(usedRange);
                                                                owner.EnumWorkbookInfoLookup.AddInfo(owner.WorkbookInfoLookup);
                                                            }
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
                                                    }
                                                }
                                            }
                                            finally
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                                    }
                                }
                            }
                        }
                        // FillSheetNames is called in both directions, Main from Lookup first, so
                        // each side is filled from the other before doCheckedNode checks the
                        // prepared pairs and flags the remaining rows.
                        owner.EnumWorkbookInfoMain.FillSheetNames(owner.EnumWorkbookInfoLookup);
                        owner.EnumWorkbookInfoLookup.FillSheetNames(owner.EnumWorkbookInfoMain);
                        doCheckedNode();
                        AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;

                        tableWorkbooks.Focus();
                    }
                }
            }
            else
            {
                // Unchecking a sheet row removes its Main and Lookup entries from the prepared
                // lists, but only while more than one prepared entry remains in Main, matching the
                // veto in tableWorkbooks_NodeCheckedChanging.
                if (e.Node.Level == 1)
                {
                    if (owner.EnumWorkbookInfoMain.SheetsInfoRaw.Count != 0 && owner.EnumWorkbookInfoMain.SheetsInfoPrepared.Count > 1)
                    {
                        string sheetName = e.Node.GetText(tcWorksheet);
                        if (owner.EnumWorkbookInfoMain.IsDuplicate(sheetName))
                        {
                            owner.EnumWorkbookInfoMain.RemoveInfoPrepared(owner.EnumWorkbookInfoMain.GetWorkbookInfo(sheetName));
                            owner.EnumWorkbookInfoLookup.RemoveInfoPrepared(owner.EnumWorkbookInfoLookup.GetWorkbookInfo(sheetName));
                        }
                        doCheckedNode();
                    }
                }
                else
                {
                        // Unchecking a workbook first clears every -10 unpaired mark and every
                        // Range cell in all workbooks, because the pairing is rebuilt from the
                        // collections. Other negative codes stay, as they describe the sheet
                        // itself rather than its pairing.
                        tableWorkbooks.Nodes.ForEach(d => 
                        {
                            d.Nodes.ForEach(n => 
                            {
                                if(n.Tag is int && Convert.ToInt32(n.Tag) == -10)
                                {
                                    n.SetTooltip(tcWorksheet.FieldName, string.Empty);
                                    n.SetTooltip(tcRange.FieldName, string.Empty);
                                    n.Tag = null;
                                }
                                n.SetValue(tcRange.FieldName, string.Empty);
                            });
                        });
                        string fileName = e.Node.Tag.ToString();
                        // The unchecked book decides what is reset. If it is Lookup's book, Lookup
                        // is emptied and Main keeps its sheets but loses its prepared pairs. If it
                        // is Main's book and no Lookup exists, Main is emptied; otherwise Lookup's
                        // data moves into Main and Lookup is emptied. Example: A is Main and B is
                        // Lookup; unchecking A leaves B as Main with an empty Lookup, and checking
                        // C then makes C the Lookup.
                        if(owner.EnumWorkbookInfoLookup.SheetsInfoRaw.Count > 0 && fileName == owner.EnumWorkbookInfoLookup.SheetsInfoRaw[0].WorkbookFullName)
                        {
                            owner.EnumWorkbookInfoLookup.Reset();
                            owner.EnumWorkbookInfoMain.ResetPrepared();
                        }
                        else if(owner.EnumWorkbookInfoMain.SheetsInfoRaw.Count > 0 && fileName == owner.EnumWorkbookInfoMain.SheetsInfoRaw[0].WorkbookFullName)
                        {
                            if(owner.EnumWorkbookInfoLookup.SheetsInfoRaw.Count == 0)
                            {
                                owner.EnumWorkbookInfoMain.Reset();
                            }
                            else
                            {
                                owner.EnumWorkbookInfoMain.Assign(owner.EnumWorkbookInfoLookup);
                                owner.EnumWorkbookInfoMain.ResetPrepared();
                                owner.EnumWorkbookInfoLookup.Reset();
                            }
                        }
                }
            }

            // Runs after every handled change, so the footer labels and the swap button track Main
            // and Lookup; Refresh repaints the rows so greying reflects the new check state.
            BuildFooterString();

            e.Node.ParentTable.Refresh();
        }

        /// <summary>
        /// Rebuilds the sheet rows of every checked workbook from the prepared lists. Each row is
        /// unchecked and cleared; a usable row is then checked and shows its address when Main or
        /// Lookup has a prepared entry for that workbook path and sheet name. A usable row without
        /// an entry is tagged -10 and labelled unpaired unless Main reports its name through
        /// IsDuplicate, in which case it just stays unchecked; any int-tagged row shows the
        /// cannot-be-selected text.
        /// </summary>
        private void doCheckedNode()
        {
            flagDoCheckedNode = true;
            tableWorkbooks.Nodes.ForEach(d => 
            {
                if (d.Checked)
                {
                    d.Nodes.ForEach(n =>
                    {
                        n.Checked = false;
                        n.SetValue(tcRange.FieldName, string.Empty);

                        if (!(n.Tag is int))
                        {
                            // Main is searched first and Lookup only when Main has no entry; the
                            // key includes the workbook's full path from d.Tag, so identically
                            // named sheets in the two books resolve to their own entries.
                            WorkbookInfo workbookInfo = new WorkbookInfo();
                            workbookInfo = owner.EnumWorkbookInfoMain.GetWorkbookInfoPrepared(d.Tag.ToString(), n.GetValue("fWorksheet").ToString());
                            if (workbookInfo == null)
                                workbookInfo = owner.EnumWorkbookInfoLookup.GetWorkbookInfoPrepared(d.Tag.ToString(), n.GetValue("fWorksheet").ToString());

                            if (workbookInfo != null)
                            {
                                n.SetValue(tcRange.FieldName, workbookInfo.RangeWrapper.GetAddress(_selectRangeOptions));
                                n.Checked = true;
                            }
                            else
                            {
                                string sheetName = n.GetValue("fWorksheet").ToString();
                                if (!owner.EnumWorkbookInfoMain.IsDuplicate(sheetName))
                                {
                                    // The -10 tag makes the row count as disabled everywhere else,
                                    // for drawing, for the checkbox veto and in later passes here,
                                    // until a workbook uncheck clears it again.
                                    n.Tag = -10;
                                    n.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgUnpairedWorksheet);
                                    n.SetTooltip(tcRange.FieldName, Localization.messages.msgUnpairedWorksheet);
                                    n.SetValue(tcRange.FieldName, Localization.messages.msgWorksheetCannotBeSelected);
                                }
                            }
                        }
                        else
                        {
                            n.SetValue(tcRange.FieldName, Localization.messages.msgWorksheetCannotBeSelected);
                        }
                    });
                }
            });
            flagDoCheckedNode = false;
        }

        /// <summary>
        /// Shows in Excel what the user focuses: a checked workbook row activates the sheet of its
        /// first child row, and a sheet row under a checked workbook activates that sheet. Rows of
        /// unchecked workbooks do nothing. raiseFocusedNodeChanged is lowered for the handler's
        /// duration so the activation and refocus inside cannot re-enter it.
        /// </summary>
        private void tableWorkbooks_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
            if (!raiseFocusedNodeChanged)
            {
                return;
            }
            raiseFocusedNodeChanged = false;

            if (e.Node != null)
            {
                if(e.Node.Level == 0 && e.Node.Checked)
                {
                    string fileName = e.Node.Tag.ToString();
                    // FirstNode is the first listed visible sheet; it is activated even when its
                    // row carries a negative code.
                    string sheetName = e.Node.FirstNode.GetText(tcWorksheet);
                    Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp,
                        fileName,
                        sheetName);
                    if (worksheet != null)
                    {
                        try
                        {
                            worksheet.Activate();
                            worksheet.Select(Type.Missing);
                            // Restores Excel's mouse pointer and returns keyboard focus to the
                            // table after Excel has activated the sheet.
                            AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;

                            tableWorkbooks.Focus();
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                        }
                    }
                }

                if (e.Node.Level != 0 && e.Node.ParentNode.Checked)
                {
                    string fileName = e.Node.ParentNode.Tag.ToString();
                    string sheetName = e.Node.GetText(tcWorksheet);
                    Microsoft.Office.Interop.Excel._Worksheet worksheet = WorksheetUtils.GetWorksheet(AddinManager.GetInstance().ExcelApp,
                        fileName,
                        sheetName);
                    if (worksheet != null)
                    {
                        try
                        {
                            worksheet.Activate();
                            worksheet.Select(Type.Missing);
                            AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;

                            tableWorkbooks.Focus();
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                        }
                    }
                }
            }
            raiseFocusedNodeChanged = true;
        }

        /// <summary>
        /// A click anywhere on a workbook row toggles its check, so the whole row acts like the
        /// checkbox; the change still passes through tableWorkbooks_NodeCheckedChanging, so
        /// disabled books and a third book are refused.
        /// </summary>
        private void tableWorkbooks_NodeClick(object sender, TableNodeClickEventArgs e)
        {
            if (e.Node == null)
                return;

            if (e.Node.Level == 0)
            {
                e.Node.Checked = !e.Node.Checked;
            }
        }

        /// <summary>
        /// Alt+Up on a checked row opens the range picker as if the first Range button, select
        /// rather than expand, had been clicked. The key is marked handled and the call is posted
        /// through the dispatcher with a delay argument of 50 instead of running inside the key
        /// event; owner and its dispatcher are null-checked before posting.
        /// </summary>
        private void tableWorkbooks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.Up)
            {
                e.Handled = true;
                if (tableWorkbooks.FocusedNode != null && tableWorkbooks.FocusedNode.Checked)
                {
                    owner?.AsyncDispatcher?.PostCallback("StepWorkbooks.KeyDown", (Object x) =>
                    {
                        tableWorkbooks_ColumnButtonClick(sender, new TableNodeButtonClickEventArgs(tableWorkbooks.FocusedNode, tcRange, tcRange.Buttons[0]));
                    }, null, 50);
                }
            }
        }

        /// <summary>
        /// Lets the user open more workbooks through Excel's Open dialog and lists each new one
        /// with HandleWorkbook. NodeClick and FocusedNodeChanged are detached while rows are added,
        /// because HandleWorkbook selects and focuses rows and those handlers would toggle checks
        /// or activate sheets. They are reattached from the finally block through a callback posted
        /// with delay argument 100, so they come back even when the dialog or opening fails.
        /// </summary>
        private void buttonOpenWorkbook_Click(object sender, EventArgs e)
        {
            tableWorkbooks.NodeClick -= tableWorkbooks_NodeClick;
            tableWorkbooks.FocusedNodeChanged -= tableWorkbooks_FocusedNodeChanged;

            try
            {
                Microsoft.Office.Core.FileDialog fd = AddinManager.GetInstance().ExcelApp.get_FileDialog(MsoFileDialogType.msoFileDialogOpen);
                if (fd != null)
                {
                    try
                    {
                        // FilterIndex picks the second entry of the dialog's filter list; Show
                        // blocks until the user closes the dialog, and SelectedItems then holds
                        // the chosen paths.
                        fd.FilterIndex = 2;
                        fd.Show();
                        FileDialogSelectedItems selectedItems = fd.SelectedItems;
                        if (selectedItems != null)
                        {
                            try
                            {
                                if (selectedItems.Count > 0)
                                {
                                    // BeginLoadNodes and EndLoadNodes bracket the batch of added
                                    // rows, and Excel's main windows are enabled only while the
                                    // files are opened; the finally block undoes both.
                                    tableWorkbooks.BeginLoadNodes();
                                    AdxHelper.SelectionManager.EnableXlMainWindows(true);
                                    try
                                    {
                                        // Office collections are 1-based, so the loop runs from 1
                                        // to Count inclusive.
                                        for (int i = 1; i <= selectedItems.Count; i++)
                                        {
                                            _Workbook newWorkbook = null;
                                            try
                                            {
                                                // A workbook already open in Excel is reused,
                                                // otherwise the file is opened. Any exception is
                                                // swallowed, so a file that fails to open is skipped
                                                // without stopping the remaining ones.
                                                newWorkbook = WorkbookUtils.CheckOpenedWorkbooks(AddinManager.GetInstance().ExcelApp, selectedItems.Item(i));
                                                if (newWorkbook == null)
                                                    newWorkbook = WorkbookUtils.OpenWorkbook(AddinManager.GetInstance().ExcelApp, selectedItems.Item(i));
                                            }
                                            catch { }

                                            if (newWorkbook != null)
                                            {
                                                try
                                                {
                                                    // Rows are matched by full path, case-insensitively,
                                                    // so a file already listed is not added twice. Null
                                                    // active book and sheet mean a newly opened workbook
                                                    // is never made Main automatically; the user has to
                                                    // check it.
                                                    if (tableWorkbooks.Nodes.Find(x => x.Tag is string && ((string)x.Tag).ToLower() == newWorkbook.FullName.ToLower()) == null)
                                                        HandleWorkbook(newWorkbook, null, null);
                                                }
                                                finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(newWorkbook); }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        tableWorkbooks.EndLoadNodes();
                                        AdxHelper.SelectionManager.EnableXlMainWindows(false);
                                    }
                                }
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedItems);
                            }
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(fd);
                    }
                }
                // Restores Excel's mouse pointer and the table focus whether or not a file was
                // chosen.
                AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;

                tableWorkbooks.Focus();
            }
            finally
            {
                owner.AsyncDispatcher?.PostCallback("RestoreEvent", (param) =>
                {
                    tableWorkbooks.NodeClick += tableWorkbooks_NodeClick;
                    tableWorkbooks.FocusedNodeChanged += tableWorkbooks_FocusedNodeChanged;
                }, null, 100);
            }
        }

        /// <summary>
        /// Carries a range edit from a RangeWrapper back into the table and the model. It writes to
        /// the focused row, not a row found from the sender, so the change lands on whichever sheet
        /// row has focus. The owner's current Main and Lookup entries are looked up by that row's
        /// sheet name, and the new address goes into the Range column and then into Range and
        /// RangeAspose of the entry whose path and sheet match, otherwise into Lookup's.
        /// </summary>
        private void RangeWrapper_AddressChanged(object sender, EventArgs e)
        {
            if (_disableRangeWrapperEvents)
                return;

            TableNode node = tableWorkbooks.FocusedNode;
            // Rows of unchecked workbooks are ignored. The Range column text is the source for
            // WorkbookInfo.Range, so the row and the stored entry hold the same string.
            if (node != null && node.ParentNode.Checked)
            {
                string fileName = node.ParentNode.Tag.ToString();
                string sheetName = node.GetText(tcWorksheet);
                owner.WorkbookInfoMain = owner.EnumWorkbookInfoMain.GetWorkbookInfo(sheetName);
                owner.WorkbookInfoLookup = owner.EnumWorkbookInfoLookup.GetWorkbookInfo(sheetName);

                Microsoft.Office.Interop.Excel.Range range = (sender as ObroVik.AddIns.Controllers.RangeWrapper).GetRange();
                if (range != null)
                {
                    try
                    {
                        node.SetValue(tcRange.FieldName, (sender as ObroVik.AddIns.Controllers.RangeWrapper).GetAddress(_selectRangeOptions));
                        if (fileName == owner.WorkbookInfoMain.WorkbookFullName && sheetName == owner.WorkbookInfoMain.Sheet)
                        {
                            owner.WorkbookInfoMain.Range = node.GetText(tcRange);
                            owner.WorkbookInfoMain.RangeAspose = RangeUtils.ConvertToAsposeStyle(range);
                        }
                        else
                        {
                            owner.WorkbookInfoLookup.Range = node.GetText(tcRange);
                            owner.WorkbookInfoLookup.RangeAspose = RangeUtils.ConvertToAsposeStyle(range);
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    }
                }

                // Only Main is refilled from Lookup after an edit; the check path in
                // tableWorkbooks_NodeCheckedChanged calls FillSheetNames in both directions.
                owner.EnumWorkbookInfoMain.FillSheetNames(owner.EnumWorkbookInfoLookup);
            }
        }

        /// <summary>
        /// Exchanges the contents of Main and Lookup through a temporary EnumWorkbookInfo, so Book1
        /// and Book2 trade places in the footer labels. Only the collections move: the table rows,
        /// their checks and the owner's current WorkbookInfo fields stay as they were.
        /// BuildFooterString enables this button only when both sides hold sheets.
        /// </summary>
        private void buttonSwapSheets_Click(object sender, EventArgs e)
        {
            EnumWorkbookInfo tempSheets = new EnumWorkbookInfo();
            tempSheets.Assign(owner.EnumWorkbookInfoMain);

            owner.EnumWorkbookInfoMain.Assign(owner.EnumWorkbookInfoLookup);
            owner.EnumWorkbookInfoLookup.Assign(tempSheets);
            
            BuildFooterString();
        }

        /// <summary>
        /// Builds the initial table. It resets the table geometry to the designer values scaled for
        /// the current DPI, then lists every open workbook through HandleWorkbook, passing the
        /// active workbook and sheet so HandleWorkbook makes that workbook Main and checks it. If
        /// Excel has no active workbook or no active sheet object, no workbook is listed.
        /// </summary>
        private void OnSelectedChange()
        {
            this.tableWorkbooks.Width = this.tableWorkbooks.Width - 1;
            // The designer position 6,108 and size 576x256 are scaled with DPIUtils, so the table
            // keeps the same place and size at any DPI.
            this.tableWorkbooks.Location = new System.Drawing.Point(DPIUtils.GetDPISize(6, this.DPI), DPIUtils.GetDPISize(108, this.DPI));
            this.tableWorkbooks.Size = new System.Drawing.Size(DPIUtils.GetDPISize(576, this.DPI), DPIUtils.GetDPISize(256, this.DPI));

                Workbook activeWorkbook = AddinManager.GetInstance().ExcelApp.ActiveWorkbook;
                if (activeWorkbook != null)
                {
                    try
                    {
                        object activeObject = AddinManager.GetInstance().ExcelApp.ActiveSheet;
                        if (activeObject != null)
                        {
                            try
                            {
                                tableWorkbooks.BeginLoadNodes();
                                // When the active sheet is a chart sheet the cast gives null, and
                                // HandleWorkbook then skips the Main setup for the active
                                // workbook.
                                _Worksheet activeSheet = activeObject as _Worksheet;

                                WorkbookUtils.EnumWorkbooks(AddinManager.GetInstance().ExcelApp,
                                delegate (Microsoft.Office.Interop.Excel._Workbook workbook)
                                {
                                    HandleWorkbook(workbook, activeWorkbook, activeSheet);
                                });

                                // With more than one workbook listed and something checked, the
                                // first usable workbook that has a checked child row is moved to
                                // index 0 by removing and reinserting it.
                                if (tableWorkbooks.Nodes.Count > 1 && tableWorkbooks.CheckedNodesCount > 0)
                                {
                                    TableNode tableNode = null;
                                    foreach (TableNode node in tableWorkbooks.Nodes)
                                        if (!(node.Tag is int) && node.Nodes.Find(x => x.Checked) != null)
                                        {
                                            tableNode = node;
                                            break;
                                        }

                                    if (tableNode != null && tableNode.Index > 0)
                                    {
                                        tableNode.ParentTable.Nodes.Remove(tableNode);
                                        tableNode.ParentTable.Nodes.Insert(0, tableNode);
                                    }
                                }
                            }
                            finally
                            {
                                tableWorkbooks.EndLoadNodes();
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(activeObject);
                            }
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(activeWorkbook);
                    }
                }
            AddinManager.GetInstance().ExcelApp.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
        }

        /// <summary>
        /// Adds one workbook row with its sheet rows, or focuses the existing row. A workbook is
        /// matched first by full path, then by name among top-level rows, both case-insensitively;
        /// a match selects and focuses that row and returns. A new row's Tag is its full path until
        /// a check below replaces it with a negative code, and the first failing check wins, so a
        /// read-only .xls file is reported as wrong format rather than read-only.
        /// </summary>
        private void HandleWorkbook(Microsoft.Office.Interop.Excel._Workbook workbook, Microsoft.Office.Interop.Excel.Workbook activeBook, Microsoft.Office.Interop.Excel._Worksheet activeSheet)
        {
            TableNode workbookNode = null;
            workbookNode = tableWorkbooks.Nodes.Find(x => x.Tag is string && ((string)x.Tag).ToLower() == workbook.FullName.ToLower());
            if (workbookNode == null && !string.IsNullOrEmpty(workbook.Name))
                workbookNode = tableWorkbooks.Nodes.Find(x => x.Level == 0 && x.GetValue("fWorksheet") != null &&
                    x.GetValue("fWorksheet").ToString().ToLower() == workbook.Name.ToLower());

            if (workbookNode != null)
            {
                tableWorkbooks.SelectNode(workbookNode);
                tableWorkbooks.FocusedNode = workbookNode;
                return;
            }

            workbookNode = tableWorkbooks.Nodes.Add(workbook.Name);
            workbookNode.Tag = workbook.FullName;
            
            int localFilesCount = 0;
            // A web address or a workbook that can be checked out is usable only when a local
            // OneDrive file name is found; otherwise the row is disabled with -1. The count of
            // local candidates picks the message: 0 means opened from the network, more than 1
            // means the local copy is not unique.
            if ((adxUtils.IsHttpAddress(workbook.FullName) ||
                WorkbookUtils.CanCheckOutWorkbook(AddinManager.GetInstance().ExcelApp, workbook.Name, workbook.FullName)) &&
                OneDriveAPI.getOneDriveLocalFileName(workbook.FullName, out localFilesCount) == string.Empty)
            {
                workbookNode.ImageSprite = GetWorkbookIcon(true);
                workbookNode.Tag = -1;
                if (localFilesCount == 0)
                {
                    workbookNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorkbookOpenedFromNetwork);
                    workbookNode.SetTooltip(tcRange.FieldName, Localization.messages.msgWorkbookOpenedFromNetwork);
                    workbookNode.SetValue("fRange", Localization.messages.msgWorkbookOpenedFromNetworkColumnText);
                }

                if (localFilesCount > 1)
                {
                    workbookNode.SetTooltip(tcWorksheet.FieldName, string.Format(Localization.messages.msgWorkbookNotUnique, Localization.ui.excelRibbonButtonCaption));
                    workbookNode.SetTooltip(tcRange.FieldName, string.Format(Localization.messages.msgWorkbookNotUnique, Localization.ui.excelRibbonButtonCaption));
                    workbookNode.SetValue("fRange", Localization.messages.msgWorkbookNotUniqueColumnText);
                }
            }
            else
            {
                // A local path that does not exist on disk means the workbook was never saved, so
                // the row gets -1.
                if (!adxUtils.IsHttpAddress(workbook.FullName) && !File.Exists(workbook.FullName))
                {
                    workbookNode.ImageSprite = GetWorkbookIcon(true);
                    workbookNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorkbookNotSaved);
                    workbookNode.SetTooltip(tcRange.FieldName, Localization.messages.msgWorkbookNotSaved);
                    workbookNode.Tag = -1;
                    workbookNode.SetValue("fRange", Localization.messages.msgWorkbookNotSavedColumnText);
                }
                else
                {
                    // Only the xlOpenXMLWorkbook and xlOpenXMLWorkbookMacroEnabled formats are
                    // accepted; any other format gets -2, while structure protection, read-only
                    // and Final all share -3 with different messages.
                    if (workbook.FileFormat != XlFileFormat.xlOpenXMLWorkbook && workbook.FileFormat != XlFileFormat.xlOpenXMLWorkbookMacroEnabled)
                    {
                        workbookNode.ImageSprite = GetWorkbookIcon(true);
                        workbookNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorkbookWrongFormat);
                        workbookNode.SetTooltip(tcRange.FieldName, Localization.messages.msgWorkbookWrongFormat);
                        workbookNode.Tag = -2;
                        workbookNode.SetValue("fRange", Localization.messages.msgWorkbookWrongFormatColumnText);
                    }
                    else if (workbook.ProtectStructure)
                    {
                        workbookNode.ImageSprite = GetWorkbookIcon(true);
                        workbookNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorkbookProtected);
                        workbookNode.SetTooltip(tcRange.FieldName, Localization.messages.msgWorkbookProtected);
                        workbookNode.Tag = -3;
                        workbookNode.SetValue("fRange", Localization.messages.msgWorkbookProtectedColumnText);
                    }
                    else if (workbook.ReadOnly)
                    {
                        workbookNode.ImageSprite = GetWorkbookIcon(true);
                        workbookNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorkbookReadonly);
                        workbookNode.SetTooltip(tcRange.FieldName, Localization.messages.msgWorkbookReadonly);
                        workbookNode.Tag = -3;
                        workbookNode.SetValue("fRange", Localization.messages.msgWorkbookReadonlyColumnText);
                    }
                    else if (workbook.Final)
                    {
                        workbookNode.ImageSprite = GetWorkbookIcon(true);
                        workbookNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorkbookFinal);
                        workbookNode.SetTooltip(tcRange.FieldName, Localization.messages.msgWorkbookFinal);
                        workbookNode.Tag = -3;
                        workbookNode.SetValue("fRange", Localization.messages.msgWorkbookFinalColumnText);
                    }
                    else
                    {
                        workbookNode.ImageSprite = GetWorkbookIcon(false);
                    }
                }

            }

            // Disabled workbooks get one placeholder child row and no sheet scan;
            // tableWorkbooks_NodeExpandedChanged keeps them collapsed.
            if (workbookNode.Tag is int)
            {
                workbookNode.Nodes.Add("Dummy worksheet");
            }
            else
            {
                // Only sheets with visibility xlSheetVisible are listed, so hidden and very hidden
                // sheets never appear. Protection is tested for every listed sheet; the used-range
                // checks run here only for the active workbook, and for other books they wait
                // until the book is checked in tableWorkbooks_NodeCheckedChanged.
                WorksheetUtils.EnumWorksheets(workbook,
                delegate (Microsoft.Office.Interop.Excel._Worksheet worksheet)
                {
                    if (workbookNode != null && worksheet.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        TableNode worksheetNode = workbookNode.Nodes.Add(worksheet.Name);
                        if (adxWorksheetUtils.IsProtected(worksheet as Worksheet))
                        {
                            worksheetNode.Tag = -1;
                            worksheetNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorksheetProtected);
                            worksheetNode.SetTooltip(tcRange.FieldName, Localization.messages.msgWorksheetProtected);
                        }
                        else
                        {
                            // Sheets of the active workbook, matched by a case-sensitive full path
                            // comparison, are scanned into Main straight away with the same codes
                            // as the check handler. Example: the active book has Sheet1 with data
                            // and an empty Sheet2; Sheet1 gets a wrapper and a Main entry, Sheet2
                            // gets -2, and the book row ends checked.
                            if (!(workbookNode.Tag is int) && activeBook != null && activeSheet != null && workbook.FullName == activeBook.FullName )
                            {
                                owner.WorkbookInfoMain = new WorkbookInfo();
                                owner.WorkbookInfoMain.WorkbookFullName = workbook.FullName;
                                owner.WorkbookInfoMain.WorkbookName = workbook.Name;
                                owner.WorkbookInfoMain.Sheet = worksheet.Name;

                                // add to all sheet names
                                owner.EnumWorkbookInfoMain.AllSheetNames.Add(worksheet.Name);

                                Microsoft.Office.Interop.Excel.Range range = worksheet.Cells;
                                if (range != null)
                                {
                                    try
                                    {
                                        Microsoft.Office.Interop.Excel.Range usedRange = adxRangeUtils.GetUsedDataRange(range);
                                        if (usedRange != null)
                                        {
                                            try
                                            {
                                                if (adxRangeUtils.IsEmptyValuesRange(usedRange))
                                                {
                                                    worksheetNode.Tag = -2;
                                                    worksheetNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgWorksheetIsEmpty);
                                                    worksheetNode.SetTooltip(tcRange.FieldName, Localization.messages.msgWorksheetIsEmpty);
                                                }
                                                else if (adxRangeUtils.RangeAreasCount(usedRange) > 1)
                                                {
                                                    worksheetNode.Tag = -3;
                                                    worksheetNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgMoreAreasSelected);
                                                    worksheetNode.SetTooltip(tcRange.FieldName, Localization.messages.msgMoreAreasSelected);
                                                }
                                                else
                                                {
                                                    if (CheckMaxColumnsFailed(usedRange))
                                                    {
                                                        worksheetNode.Tag = -5;
                                                        worksheetNode.SetTooltip(tcWorksheet.FieldName, Localization.messages.msgNumberOfColumnsExceedsLimit);
                                                        worksheetNode.SetTooltip(tcRange.FieldName, Localization.messages.msgNumberOfColumnsExceedsLimit);
                                                    }
                                                    else
                                                    {
                                                        owner.WorkbookInfoMain.RangeWrapper = new ObroVik.AddIns.Controllers.RangeWrapper(usedRange, true);
                                                        owner.WorkbookInfoMain.RangeWrapper.AddressChanged += RangeWrapper_AddressChanged;
                                                        owner.WorkbookInfoMain.RangeWrapper.Select(false);
                                                        owner.WorkbookInfoMain.Range = owner.WorkbookInfoMain.RangeWrapper.GetAddress(_selectRangeOptions);
                                                        owner.WorkbookInfoMain.RangeAspose = RangeUtils.ConvertToAsposeStyle(usedRange); ;
                                                        owner.WorkbookInfoMain.RangePos = adxRangeUtils.GetRangePos(usedRange);
                                                        owner.EnumWorkbookInfoMain.AddInfo(owner.WorkbookInfoMain);
                                                    }
                                                }
                                                // The workbook row is checked for any sheet whose
                                                // used range exists, valid or not, and the row of
                                                // the sheet that was active in Excel is selected.
                                                workbookNode.Checked = true;
                                                if (worksheet.Name == activeSheet.Name)
                                                {
                                                    worksheetNode.Selected = true;
                                                }
                                            }
                                            finally
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                                    }
                                }
                            }
                        }
                    }
                });
            }

            // Usable books open expanded with their sheet rows shown; disabled ones stay collapsed
            // on their placeholder row.
            if (workbookNode != null)
            {
                if (workbookNode.Tag is int)
                {
                    workbookNode.CollapseAll();
                }
                else
                {
                    workbookNode.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Returns the sprite set for workbook rows, built on first use at five scales from 100 to
        /// 200 percent; the disabled variant uses the workbook_old images. Caching means every row
        /// of the same kind shares one SpriteSet instance.
        /// </summary>
        private SpriteSet GetWorkbookIcon(bool disabled)
        {
            if (disabled)
            {
                if (workbookoldSprite == null)
                {
                    workbookoldSprite = new SpriteSet();
                    workbookoldSprite.Sprite100 = AddinImages.workbook_old_16;
                    workbookoldSprite.Sprite125 = AddinImages.workbook_old_20;
                    workbookoldSprite.Sprite150 = AddinImages.workbook_old_24;
                    workbookoldSprite.Sprite175 = AddinImages.workbook_old_28;
                    workbookoldSprite.Sprite200 = AddinImages.workbook_old_32;
                }
                return workbookoldSprite;
            }

            if (workbookSprite == null)
            {
                workbookSprite = new SpriteSet();
                workbookSprite.Sprite100 = AddinImages.workbook_16;
                workbookSprite.Sprite125 = AddinImages.workbook_20;
                workbookSprite.Sprite150 = AddinImages.workbook_24;
                workbookSprite.Sprite175 = AddinImages.workbook_28;
                workbookSprite.Sprite200 = AddinImages.workbook_32;
            }
            return workbookSprite;
        }

        /// <summary>
        /// Same caching for the swap button, here with eight scales from 100 up to 350 percent, one
        /// set for the enabled look and one for the disabled look.
        /// </summary>
        private SpriteSet GetSwapSheetsIcon(bool disabled)
        {
            if (disabled)
            {
                if (swapSpriteDisabled == null)
                {
                    swapSpriteDisabled = new SpriteSet();
                    swapSpriteDisabled.Sprite100 = AddinImages.cs_swap_disable_16;
                    swapSpriteDisabled.Sprite125 = AddinImages.cs_swap_disable_20;
                    swapSpriteDisabled.Sprite150 = AddinImages.cs_swap_disable_24;
                    swapSpriteDisabled.Sprite175 = AddinImages.cs_swap_disable_28;
                    swapSpriteDisabled.Sprite200 = AddinImages.cs_swap_disable_32;
                    swapSpriteDisabled.Sprite250 = AddinImages.cs_swap_disable_40;
                    swapSpriteDisabled.Sprite300 = AddinImages.cs_swap_disable_48;
                    swapSpriteDisabled.Sprite350 = AddinImages.cs_swap_disable_56;
                }
                return swapSpriteDisabled;
            }

            if (swapSprite == null)
            {
                swapSprite = new SpriteSet();
                swapSprite.Sprite100 = AddinImages.cs_swap_enable_16;
                swapSprite.Sprite125 = AddinImages.cs_swap_enable_20;
                swapSprite.Sprite150 = AddinImages.cs_swap_enable_24;
                swapSprite.Sprite175 = AddinImages.cs_swap_enable_28;
                swapSprite.Sprite200 = AddinImages.cs_swap_enable_32;
                swapSprite.Sprite250 = AddinImages.cs_swap_enable_40;
                swapSprite.Sprite300 = AddinImages.cs_swap_enable_48;
                swapSprite.Sprite350 = AddinImages.cs_swap_enable_56;
            }
            return swapSprite;
        }

        /// <summary>
        /// Shows the workbook names of Main and Lookup in the Book1 and Book2 labels, taken from
        /// the first raw sheet of each, with ? for an empty side. Main is tested first: if it is
        /// empty, both labels show ? and the swap button is disabled whatever Lookup holds.
        /// </summary>
        private void BuildFooterString()
        {
            if (owner.EnumWorkbookInfoMain.SheetsInfoRaw.Count == 0)
            {
                this.labelSheet1Text.Text = "?";
                this.labelSheet2Text.Text = "?";
                this.buttonSwapSheets.Enabled = false;
                return;
            }
            else
                this.labelSheet1Text.Text = owner.EnumWorkbookInfoMain.SheetsInfoRaw[0].WorkbookName;

            // Reaching this point means Main holds sheets, so the swap button is enabled only when
            // Lookup holds at least one sheet as well.
            if (owner.EnumWorkbookInfoLookup.SheetsInfoRaw.Count == 0)
            {
                this.labelSheet2Text.Text = "?";
                this.buttonSwapSheets.Enabled = false;
                return;
            }
            else
                this.labelSheet2Text.Text = owner.EnumWorkbookInfoLookup.SheetsInfoRaw[0].WorkbookName;

            this.buttonSwapSheets.Enabled = true;
        }

        /// <summary>
        /// Reports whether the used range reaches too far right: its first column index plus its
        /// column count plus 3 must not exceed Consts.MaxColumnsCount. Example: a range starting in
        /// column 5 with 20 columns gives 5 + 20 + 3 = 28, which fails only when the limit is below
        /// 28. A null range passes.
        /// </summary>
        private bool CheckMaxColumnsFailed(Microsoft.Office.Interop.Excel.Range usedRange)
        {
            if (usedRange != null )
            {
                if (usedRange.Column + adxRangeUtils.ColumnsCount(usedRange) + 3 > Consts.MaxColumnsCount)
                    return true;
            }
            return false;
        }
    }
}
