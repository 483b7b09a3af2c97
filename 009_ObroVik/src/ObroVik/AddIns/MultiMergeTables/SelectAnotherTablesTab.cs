/*
 * Shows the workbooks open in Excel, plus any files the user adds, as top-level tree nodes with
 * their visible worksheets beneath, and lets the user tick the extra sheets that join the merge.
 * Ticked sheets are written into the shared wizard scenario as lookup tables or master tables,
 * depending on the owner's scenario type. When the tab gets a parent, onParentChanged posts
 * doParentChanged, which fills the tree once and on later visits only resets the sheet nodes;
 * added files are read on a progress thread by addClosedWorkbooks. Ticking a sheet opens its
 * workbook and checks the required merge columns, and with the same-sheets option it also ticks
 * namesakes, with checkedChanging guarding against re-entry. Validate runs
 * checkAndSelectSheetNodes and then PrepareActionData, and many tree events are handed to
 * owner.PostCallback with a delay instead of running inline.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using ObroVik.XL;
using ObroVik.XL.WorkbookEvents;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.MultiMergeTables.Localization;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLMergeTables;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Templates;
using ExcelDataReader;
using ExcelDataReader.Core;
using System.IO;
using System.Linq;
using ObroVik.NativeMethods;
using ControlState = ObroVik.AddIns.Styles.ControlState;
using ExcelHelper = ObroVik.AddIns.Common.ExcelHelper;

namespace ObroVik.AddIns.MultiMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class SelectAnotherTablesTab : CustomTab
    {
        #region Fields

        /// <summary>
        /// Set by onTree_KeyDown when Return is pressed in the tree and consumed by onTree_KeyUp,
        /// so an Enter whose key-down happened elsewhere does not activate a node.
        /// </summary>
        private bool handleNextEnterUp;
        private const int workbookImageIndex = 0;
        private const int worksheetImageIndex = 1;

        /// <summary>
        /// Backing field for Initialized; while false, the next doParentChanged rebuilds the tree
        /// from the open workbooks instead of only refreshing existing nodes.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Last node activated through activateNode or whose check changed in
        /// onTree_NodeCheckedChanged.
        /// </summary>
        public TableNode activeNode;
        /// <summary>
        /// True while this code changes focus, expansion or loads nodes itself, so
        /// onTree_FocusedNodeChanged and onTree_NodeExpandedChanged return early; it starts true so
        /// events raised during construction are ignored until doParentChanged clears it.
        /// </summary>
        private bool treeUpdating = true;

        /// <summary>
        /// While true, onTree_NodeCheckedChanged ignores check changes, so programmatic ticking of
        /// namesakes or a header check-all does not start per-node activation and column checks.
        /// </summary>
        private bool checkedChanging;

        /// <summary>
        /// Absolute local address captured from the focused sheet when the same-range option is
        /// turned on; addSheetNode applies it to sheet nodes created later.
        /// </summary>
        private string prefferedAddress;

        private bool isExpandedAll;

        private bool useTheSameSheets;
        /// <summary>
        /// Sheet names ticked in every workbook while UseTheSameSheets is on, matched
        /// case-insensitively; filled by checkSheetsTheSameName and by sheets already in the
        /// settings at load, and cleared when the option is turned off.
        /// </summary>
        List<String> prefferedSheetNames = new List<string>();
        private bool useTheSameRange;

        /// <summary>
        /// True only while activateNode runs, so onButtonRemove_Click does nothing until activation
        /// has finished.
        /// </summary>
        bool processActivateNode = false;

        Scenario tempScenario = new Scenario();

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Two-level tree: workbook nodes tagged with WorkbookInfo at level 0 and sheet nodes
        /// tagged with SheetInfo at level 1.
        /// </summary>
        internal Table tree;
        private TableColumn tableColumnSheetsName;
        private AdxControls.Button buttonRemoveFile;
        private AdxControls.Button buttonAddFile;
        private System.Windows.Forms.OpenFileDialog addFileDialog;
        private AdxControls.Button buttonExpandAll;
        private AdxControls.Panel panelBottom;
        private AdxControls.Panel panelSecond;
        private AdxControls.Button buttonSelectRange;
        private AdxControls.Button buttonAutoExpand;
        private AdxControls.CheckBox cbUseTheSameSheets;
        private AdxControls.CheckBox cbUseTheSameRange;
        private InfoTip infoTipUseTheSameSheet;
        private TableColumn tableColumnTableType;

        #endregion

        /// <summary>
        /// Hooks the tab to the wizard, hides the bottom panel and picks the caption tooltip sprite
        /// for the two merge scenarios; any other scenario type keeps the image set by the
        /// designer.
        /// </summary>
        public SelectAnotherTablesTab(MtwWizard wizard) : base(wizard, WizardTabId.SelectOtherSheetsTab)
        {
            owner = wizard;
            stepsPainter.LineStep = Step;

            InitializeComponent();

            tree.Nodes.Clear();
            // Going through the Initialized setter with false also clears the node list, so the
            // first doParentChanged takes the full loading path.
            Initialized = false;
            tree.FocusedNodeChanged += onTree_FocusedNodeChanged;
            panelBottom.Visible = false;
            switch (owner.ScenarioType)
            {
                case ScenarioType.MergeMasterFromMultipleLookupTables:

                    wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MLs.Add_another_tables;
                    wizardStepControl.CaptionToolTipVisible = true;

                    break;
                case ScenarioType.MergeSeveralTablesFromSingleLookupTable:

                    wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MsL.Add_another_tables;
                    wizardStepControl.CaptionToolTipVisible = true;

                    break;

            }

            applyLanguage();
            // With the tree still empty, no node counts as collapsed, so IsExpandedAll becomes
            // true and the button starts with the collapse caption.
            updateExpandButton();
        }

        void applyLanguage()
        {
            wizardStepControl.CaptionText = StepCaptionText;
            buttonSelectRange.SetTooltip(Templates.Localization.ui.buttonSelectRangeTooltip);
        }

        /// <summary>
        /// Subscribing and then calling the handler directly also performs the first load when the
        /// tab already had its parent before the subscription.
        /// </summary>
        internal override void Initialize()
        {
            ParentChanged += onParentChanged;
            onParentChanged(null, null);
        }

        #region Properties

        /// <summary>
        /// Value handed to stepsPainter.LineStep in the constructor.
        /// </summary>
        public override int Step
        {
            get
            {
                return 6;
            }
        }

        public override string StepCaptionText
        {
            get
            {
                // Only MergeMasterFromMultipleLookupTables gets the lookup-table caption; every
                // other scenario type, None included, gets the master-table caption.
                if (owner.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                    return ui.txtSelectAnotherLookupTables;
                else
                    return ui.txtSelectAnotherMasterTables;
            }
        }



        internal bool Initialized
        {
            get { return _initialized; }
            // Setting false clears every node, so ResetInitialization forces a full reload;
            // setting true leaves the tree as it is.
            set
            {
                _initialized = value;
                if (!_initialized)
                {
                    tree.Nodes.Clear();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Walks only checked workbook nodes and counts their checked sheet nodes that carry
        /// SheetInfo, revalidating each sheet's range unless SkipValidateRange is set. The first
        /// workbook holding an invalid range gets that sheet focused and the method returns false
        /// without checking later workbooks. A checked sheet in an unchecked workbook is not
        /// counted. The final count must reach one for None and the two merge scenarios, and two
        /// for any other type: for example, a single ticked sheet fails in any other scenario.
        /// </summary>
        private bool checkAndSelectSheetNodes(bool SkipValidateRange = false)
        {
            int sheetCount = 0;
            foreach (TableNode workbookNode in tree.Nodes)
            {
                if (!workbookNode.Checked)
                    continue;

                TableNode invalidSheetsNode = null;

                foreach (TableNode sheetNode in workbookNode.Nodes)
                {
                    SheetInfo sheetInfo = sheetNode.Tag as SheetInfo;
                    if (!sheetNode.Checked || sheetInfo == null)
                        continue;
                    sheetCount += 1;

                    // The COM range is released after each sheet so no reference stays open across
                    // the loop; a sheet without a range is counted but not tested.
                    Excel.Range tableRange = sheetInfo.GetRange();

                    if (tableRange != null)
                    {
                        if (!SkipValidateRange)
                        {
                            sheetInfo.SetRangeAddressValid(tableRange, true, checkConditions, owner.getIcon());
                        }
                        // Only the first invalid sheet of each workbook is remembered, so that is
                        // the one that receives focus.
                        if (!sheetInfo.RangeIsValid && invalidSheetsNode == null)
                            invalidSheetsNode = sheetNode;

                        Marshal.ReleaseComObject(tableRange);
                    }
                }

                if (invalidSheetsNode != null)
                {
                    invalidSheetsNode.Focused = true;
                    return false;
                }
            }

            if (owner.ScenarioType == ScenarioType.None || owner.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables || owner.ScenarioType == ScenarioType.MergeSeveralTablesFromSingleLookupTable)
            {
                if (sheetCount < 1)
                    return false;
            }
            else if (sheetCount < 2)
                return false;
            return true;
        }
        /// <summary>
        /// The order matters: an empty tree is reported first, sheet validation may refuse without
        /// a message of its own, and only a passing selection is written into the scenario by
        /// PrepareActionData before the base class check runs.
        /// </summary>
        internal override bool Validate()
        {
            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Validate start");

            if (tree.Nodes.Count == 0)
            {
                ObroVik.AddIns.Common.Messages.ShowWarning(owner.getIcon(), messages.msgWarningNoWrokbooksInList, AddinManager.Instance.WizardCaption);
                return false;
            }

            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Validate (checkAndSelectSheetNodes)");
            if (!checkAndSelectSheetNodes())
                return false;
            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Validate (PrepareActionData)");
            PrepareActionData();

            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Validate (base.Validate)");
            return base.Validate();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Workbook-level ticks go to bookNodeChecked with activate false, which skips opening the
        /// workbook; sheet-level ticks go to sheetNodeChecked with activate true, passing the
        /// parent node that decides whether column warnings are shown.
        /// </summary>
        private void nodeChecked(TableNode node, TableNode parentNode)
        {
            if (node.Level == 0)
            {
                bookNodeChecked(node, false);
            }
            else
            {
                sheetNodeChecked(node, parentNode, true);
            }
        }

        /// <summary>
        /// While UseTheSameSheets is on, records the sheet's name when it is checked and then sets
        /// every other sheet node with the same name, in any workbook, to this node's check state.
        /// It also copies the source sheet's type text into a namesake's type column unless that
        /// namesake already holds the other role. Unchecking does not remove the name from
        /// prefferedSheetNames, so sheets added later with that name are still ticked. Example:
        /// ticking "Data" in one book ticks "DATA" in the others.
        /// </summary>
        private void checkSheetsTheSameName(TableNode node)
        {
            SheetInfo nodeNameSheetInfo = node.Tag as SheetInfo;
            if (nodeNameSheetInfo != null)
            {
                if (node.Checked && UseTheSameSheets &&
                    prefferedSheetNames.FindIndex(s => String.Compare(nodeNameSheetInfo.SheetName, s, true) == 0) < 0)
                {
                    prefferedSheetNames.Add(nodeNameSheetInfo.SheetName);
                }
                if (UseTheSameSheets)
                {
                    foreach (TableNode checkedBookNode in tree.Nodes)
                    {
                        // Raised per workbook and reset in finally, so an exception during
                        // propagation cannot leave check events suppressed.
                        checkedChanging = true;
                        try
                        {
                            foreach (TableNode checkedSheetNode in checkedBookNode.Nodes)
                            {
                                SheetInfo checkedSheetNameInfo = checkedSheetNode.Tag as SheetInfo;
                                if (checkedSheetNode != node && checkedSheetNameInfo != null && String.Compare(checkedSheetNameInfo.SheetName, nodeNameSheetInfo.SheetName, true) == 0)
                                {
                                    checkedSheetNode.Checked = node.Checked;
                                    if (owner.scenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                                    {
                                        if (!checkedSheetNameInfo.IsMasterTable)
                                        {
                                            if (checkedSheetNode.Checked)
                                            { nodeNameSheetInfo.IsLookupTable = true; }
                                            SetTableType(checkedSheetNode, nodeNameSheetInfo.TableTypeName);
                                        }

                                    }
                                    else
                                    {
                                        if (!checkedSheetNameInfo.IsLookupTable)
                                        {
                                            if (checkedSheetNode.Checked)
                                            { nodeNameSheetInfo.IsMasterTable = true; }
                                            SetTableType(checkedSheetNode, nodeNameSheetInfo.TableTypeName);
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            checkedChanging = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the role text into the second tree column.
        /// </summary>
        private void SetTableType(TableNode node, string TableTypeName)
        {
            node.SetValue(tableColumnTableType, TableTypeName);
        }

        /// <summary>
        /// Acts only on a checked level-0 node and only when activate is true: it expands the node,
        /// opens the workbook if it is closed (then sets CanClose to false) or activates it, and
        /// finds the node of the workbook's active sheet. For that sheet it passes InitData a
        /// callback that validates the table range and selects it in Excel.
        /// </summary>
        private void bookNodeChecked(TableNode node, bool activate)
        {
            TableNode activeSheetNode;
            bool wasOpened = false;
            if (node.Level == 0)
            {
                WorkbookInfo bookInfo = node.Tag as WorkbookInfo;
                if (bookInfo != null && node.Checked)
                {
                    if (activate)
                    {
                        node.ExpandAll();
                        if (!bookInfo.IsOpened)
                        {
                            wasOpened = true;
                            openWorkbook(bookInfo);
                            bookInfo.CanClose = false;
                        }
                        else
                        {
                            bookInfo.Activate();
                        }

                        activeSheetNode = null;
                        ExcelHelper.GetActiveSheet(bookInfo.Workbook, activeSheet =>
                         {
                             activeSheetNode = findSheetNode(node, activeSheet.Name);
                         });

                        if (activeSheetNode != null)
                        {

                            SheetInfo sheetInfo = activeSheetNode.Tag as SheetInfo;
                            sheetInfo.InitData((table, addressLocal) =>
                            {
                                updateNodeInfo(activeSheetNode, addressLocal);
                                sheetInfo.SetRangeAddressValid(table, false, checkConditions, owner.getIcon());
                                // set focus
                                adxRangeUtils.SelectRange(table, true);
                            }, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a newly checked sheet with activate set, opens or activates the workbook, then
        /// activates the worksheet and excludes the node if that fails. In
        /// MergeMasterFromMultipleLookupTables it reads the sheet as a lookup table, otherwise as a
        /// master table, and runs the required-column check, which may uncheck the node. The role
        /// flag and type text follow the result, and namesakes are updated afterwards. An unchecked
        /// node only loses its role flag and type text.
        /// </summary>
        private void sheetNodeChecked(TableNode node, TableNode parentNode, bool activate)
        {
            bool wasOpened = false;
            if (node.Level > 0)
            {
                if (node.Checked)
                {
                    if (activate)
                    {
                        SheetInfo sheetInfo = node.Tag as SheetInfo;
                        if (sheetInfo != null)
                        {
                            WorkbookInfo bookInfo = sheetInfo.BookInfo;
                            if (!bookInfo.IsOpened)
                            {
                                wasOpened = true;
                                openWorkbook(bookInfo);
                            }
                            else
                            {
                                bookInfo.Activate();
                            }

                            // sheetInfo can be removed on open book event
                            if (!sheetInfo.ActivateWorksheet())
                                excludeNode(node);
                            else
                            {
                                if (owner.scenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                                {
                                    LookupMergeTable sheetLookupInfo = new LookupMergeTable(sheetInfo);
                                    sheetLookupInfo.OpenWorksheet();
                                    // Column warnings appear only when the event carried no parent
                                    // node; the check itself runs either way.
                                    CheckLookupColumns(node, sheetInfo, sheetLookupInfo, parentNode == null);
                                    // Tested again because CheckLookupColumns may have unchecked
                                    // the node when a required column is missing.
                                    if (node.Checked)
                                    { sheetInfo.IsLookupTable = true; }



                                    SetTableType(node, sheetInfo.TableTypeName);



                                }
                                else
                                {
                                    MasterMergeTable sheetMasterInfo = new MasterMergeTable(sheetInfo);
                                    sheetMasterInfo.OpenWorksheet();
                                    // Same flow as the lookup branch, but the sheet is read as a
                                    // master table and tested against the master side of each
                                    // required column.
                                    CheckMasterColumns(node, sheetInfo, sheetMasterInfo, parentNode == null);
                                    if (node.Checked)
                                    { sheetInfo.IsMasterTable = true; }

                                    SetTableType(node, sheetInfo.TableTypeName);


                                }


                                // Namesakes are ticked only when this sheet survived the column
                                // check, so a sheet without the required columns is not spread to
                                // other workbooks.
                                if (node.Checked)
                                {
                                    checkSheetsTheSameName(node);
                                }


                            }

                            if (wasOpened)
                            {

                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Unchecking clears only the role that belongs to the current scenario, lookup
                    // or master, and refreshes the type column to match.
                    SheetInfo sheetInfo = node.Tag as SheetInfo;
                    if (sheetInfo != null)
                    {
                        if (owner.scenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                        {
                            sheetInfo.IsLookupTable = false;
                            SetTableType(node, sheetInfo.TableTypeName);
                        }
                        else
                        {
                            sheetInfo.IsMasterTable = false;
                            node.SetValue(tableColumnTableType, sheetInfo.TableTypeName);
                            SetTableType(node, sheetInfo.TableTypeName);
                        }



                    }
                }
            }

        }

        /// <summary>
        /// Checks, in order, that each required column's lookup name appears in the sheet's
        /// columns, ignoring case. The first failure unchecks the node, shows a warning when
        /// showMessage is set and the owner is not refreshing nodes, and stops. Null Columns gives
        /// a separate message, and an empty required list leaves the node checked. Example:
        /// required ID and Price with sheet columns id and Name matches ID but fails on Price,
        /// giving msgNoColumns.
        /// </summary>
        private void CheckLookupColumns(TableNode node, SheetInfo sheetInfo, LookupMergeTable lookupTable, bool showMessage)
        {
            //Поиск требуемых колонок
            foreach (MergeSettingsItem column in ActionProcess.Instance.MergeSettings.RequiredСolumns)
            {
                if (lookupTable.Columns == null)
                {
                    node.Checked = false;
                    if (showMessage && !owner.UpdateNodesOtherTables)
                    {
                        Messages.ShowWarning(owner, owner.getIcon(), messages.msgNoSpecifiedColumns, AddinManager.Instance.WizardCaption, MessageBoxButtons.OK);
                    }
                    return;
                }
                if (lookupTable.Columns.FindIndex(c => string.Compare(c.Name, column.Lookup.Name, true) == 0) < 0)
                {
                    node.Checked = false;
                    if (showMessage && !owner.UpdateNodesOtherTables)
                        Messages.ShowWarning(owner, owner.getIcon(), messages.msgNoColumns, AddinManager.Instance.WizardCaption, MessageBoxButtons.OK);
                    return;
                }
            }

        }

        /// <summary>
        /// Same rules as CheckLookupColumns, but each required column is matched by its Master name
        /// against the master table's columns.
        /// </summary>
        private void CheckMasterColumns(TableNode node, SheetInfo sheetInfo, MasterMergeTable masterTable, bool showMessage)
        {
            //Поиск требуемых колонок
            foreach (MergeSettingsItem column in ActionProcess.Instance.MergeSettings.RequiredСolumns)
            {
                if (masterTable.Columns == null)
                {
                    node.Checked = false;
                    if (showMessage && !owner.UpdateNodesOtherTables)
                    {
                        Messages.ShowWarning(owner, owner.getIcon(), messages.msgNoSpecifiedColumns, AddinManager.Instance.WizardCaption, MessageBoxButtons.OK);
                    }
                    return;
                }
                if (masterTable.Columns.FindIndex(c => string.Compare(c.Name, column.Master.Name, true) == 0) < 0)
                {
                    node.Checked = false;
                    if (showMessage && !owner.UpdateNodesOtherTables)
                        Messages.ShowWarning(owner, owner.getIcon(), messages.msgNoColumns, AddinManager.Instance.WizardCaption, MessageBoxButtons.OK);
                    return;
                }


            }


        }

        ////////////////////////////////////////////////////////////////////
        // work with workbooks
        ////////////////////////////////////////////////////////////////////

        private void openWorkbook(WorkbookInfo bookInfo)
        {
            // mute button processing of owner form
            owner.OwnerHandle = IntPtr.Zero;
            // The workbook is opened under a wait cursor with the wizard kept on top. The finally
            // block posts a callback with a delay argument of 200 that clears TopMost, disables
            // Excel's main windows through the selection manager and restores the cursor even if
            // Open throws.
            this.Cursor = Cursors.WaitCursor;
            owner.TopMost = true;

            try
            {
                bookInfo.Open();
                checkWorkbooksExists();
            }
            finally
            {
                owner.PostCallback(param => { owner.TopMost = false; }, null, 200);
                AdxHelper.SelectionManager.EnableXlMainWindows(false);
                this.Cursor = Cursors.Default;
            }
        }

        private void closeWorkbook(WorkbookInfo bookInfo)
        {
            // mute button processing of owner form
            owner.OwnerHandle = IntPtr.Zero;
            this.Cursor = Cursors.WaitCursor;
            owner.TopMost = true;

            try
            {
                bookInfo.Close(false);
            }
            finally
            {
                owner.PostCallback(param => { owner.TopMost = false; }, null, 200);
                this.Cursor = Cursors.Default;
            }
        }

        private void checkWorkbooksExists()
        {
        }

        ////////////////////////////////////////////////////////////////////
        // work with nodes
        ////////////////////////////////////////////////////////////////////

        internal bool UseTheSameSheets
        {
            // The setter only stores the flag; ticking namesakes when the option changes is done
            // in cbUseTheSameSheets_CheckStateChanged.
            get { return useTheSameSheets; }
            set
            {
                if (useTheSameSheets != value)
                {
                    useTheSameSheets = value;
                }
            }
        }

        /// <summary>
        /// Turning the option on captures the focused sheet's selected range as prefferedAddress,
        /// or null when that sheet has no selection; a non-sheet focus keeps the earlier value.
        /// That address is then pushed to every sheet. Turning it off pushes null. Example: a
        /// focused sheet with $A$1:$D$20 gives every listed sheet that preferred address.
        /// </summary>
        internal bool UseTheSameRange
        {
            get { return useTheSameRange; }
            set
            {
                if (useTheSameRange != value)
                {
                    string oldPrefferedAddress = null;
                    if (value)
                    {
                        SheetInfo focusedSheetInfo = tree.FocusedNode?.Tag as SheetInfo;
                        if (focusedSheetInfo != null)
                        {
                            RangeWrapper rng = focusedSheetInfo.SelectedRange;
                            prefferedAddress = rng?.LocalAddressAbsolute;
                        }
                        oldPrefferedAddress = prefferedAddress;
                    }
                    useTheSameRange = value;
                    updatePrefferedRange(oldPrefferedAddress);
                }
            }
        }

        /// <summary>
        /// A null argument means the focused node. For a sheet node it publishes the sheet as
        /// ActionProcess's ActiveSheet; for a workbook node it resolves the node of Excel's active
        /// sheet in that workbook. It then opens or activates the workbook, activates the sheet,
        /// reselects the stored range and excludes the node when the sheet is gone. The remove
        /// button stays disabled and remove clicks are ignored until the finally block runs.
        /// </summary>
        private void activateNode(TableNode node)
        {
            Common.adxUtils.WriteLine("@@@ activateNode");
            try
            {
                buttonRemoveFile.Enabled = false;
                processActivateNode = true;

                if (node == null)
                    node = tree.FocusedNode as TableNode;
                TableNode activeSheetNode = null;

                WorkbookInfo bookInfo = null;


                SheetInfo sheetInfo = null;
                if (node.Level > 0)
                {
                    activeSheetNode = node;
                    sheetInfo = node.Tag as SheetInfo;
                    ActionProcess.Instance.ActiveSheet = sheetInfo;
                    if (sheetInfo != null)
                        bookInfo = sheetInfo.BookInfo;
                }
                else
                    bookInfo = node.Tag as WorkbookInfo;

                if (bookInfo != null)
                {
                    if (!bookInfo.IsOpened)
                        openWorkbook(bookInfo);
                    else
                        bookInfo.Activate();

                    // A workbook node has no sheet of its own, so the sheet that is active in
                    // Excel for that workbook stands in for it.
                    if (activeSheetNode == null)
                    {
                        ExcelHelper.GetActiveSheet(bookInfo.Workbook, activeSheet =>
                         {
                             activeSheetNode = findSheetNode(node, activeSheet.Name);
                         });
                        if (activeSheetNode != null)
                            sheetInfo = activeSheetNode.Tag as SheetInfo;
                    }

                    if (sheetInfo != null)
                    {
                        bool sheetExists = sheetInfo.ActivateWorksheet();
                        if (sheetExists && sheetInfo.SelectedRange != null && sheetInfo.SelectedRange != null)
                        {
                            Excel.Range range = sheetInfo.GetRange();
                            if (range != null)
                            {
                                adxRangeUtils.SelectRange(range, true);
                                Marshal.ReleaseComObject(range);
                            }
                        }

                        // sheetInfo can be removed on activate book event
                        if (!sheetExists)
                            excludeNode(node);
                    }

                    tree.Focus();
                    // Removal is allowed only for a workbook node when more than one workbook is
                    // listed and its book may be deleted; for example, with three workbooks and a
                    // sheet node focused, the button stays disabled.
                    buttonRemoveFile.Enabled = node != null && tree.Nodes.Count > 1 && isWorkbookNode(node);
                    if (node != null)
                        buttonRemoveFile.Enabled = buttonRemoveFile.Enabled && CanDeleteNode(node);
                    // activeNode changes only when the node resolved to a workbook; otherwise the
                    // previous value stays.
                    activeNode = node;
                }
            }
            finally
            {
                processActivateNode = false;
            }
        }

        private void updateNodeInfo(TableNode sheetNode, string rangeAddress)
        {
        }

        private void activateNodeWorksheet(TableNode node)
        {
        }

        private void autoExpandRange(TableNode node)
        {
        }

        private void showSelectRangeDialog(TableNode node)
        {
        }

        private void excludeNode(TableNode node)
        {
        }

        /// <summary>
        /// The step string records how far removal got, so an exception message shows the stage
        /// that failed. Null or non-workbook nodes are ignored, and a workbook that
        /// ActionProcess.CanDelete rejects produces an information message instead of being
        /// removed. Otherwise the workbook is closed with false passed to Close, and its node is
        /// removed.
        /// </summary>
        private void removeWorkbookNode(TableNode workbookNode)
        {
            string step = "0";
            try
            {
                step = "1";
                if (workbookNode == null || !isWorkbookNode(workbookNode))
                    return;

                WorkbookInfo bookInfo = workbookNode.Tag as WorkbookInfo;
                if (!ActionProcess.Instance.CanDelete(bookInfo))
                {
                    Messages.ShowInformation(owner.getIcon(), "Cannot remove workboot that used for set settings", AddinManager.Instance.WizardCaption);
                    return;
                }
                step = "2";
                (workbookNode.Tag as WorkbookInfo).Close(false);
                step = "3";
                tree.Nodes.Remove(workbookNode);
                step = "4";

                step = "5";

            }
            catch (Exception e)
            {
                Messages.ShowError(owner.getIcon(), "Step " + step + ": " + e.Message, AddinManager.Instance.WizardCaption);
            }
        }

        /// <summary>
        /// First records the active workbook's full name and its active sheet's name, reading Name
        /// through reflection because ActiveSheet is returned as a plain object. Then, with screen
        /// updating off and the tree in load mode, it adds a node for each visible workbook and
        /// stores its active sheet as StartSheetName. Finally it expands, marks as first active and
        /// focuses the sheet that was active at the start.
        /// </summary>
        private void addOpenedWorkbooks(int headerRowsCount)
        {
            string activeBookFullName = string.Empty;
            string sheetName = string.Empty;
            ExcelHelper.GetActiveWorkbook(ActionProcess.Instance.ExcelApp, workbook =>
            {
                activeBookFullName = workbook.FullName;
                object activeSheet = workbook.ActiveSheet;
                if (activeSheet != null)
                {
                    sheetName = (string)activeSheet.GetType().InvokeMember("Name",
                   System.Reflection.BindingFlags.GetProperty,
                   null, activeSheet, null);
                    // The active sheet object is released here because it came straight from the
                    // workbook rather than through an ExcelHelper callback.
                    Marshal.ReleaseComObject(activeSheet);
                }
            });

            TableNode bookNode = null;
            try
            {
                treeUpdating = true;
                tree.BeginLoadNodes();
                ActionProcess.Instance.ExcelApp.ScreenUpdating = false;
                ExcelHelper.EnumWorkbooks(ActionProcess.Instance.ExcelApp, workbook =>
                {
                    if (ExcelHelper.IsWorkbookVisible(workbook))
                    {
                        bookNode = addWorkbookNode(workbook as Excel.Workbook, headerRowsCount, false);
                        WorkbookInfo bookInfo = bookNode.Tag as WorkbookInfo;
                        if (bookInfo != null)
                        {
                            ExcelHelper.GetActiveSheet(workbook, activeSheet =>
                            {
                                bookInfo.StartSheetName = activeSheet.Name;
                            });
                        }
                    }
                });

                // When the active workbook is not visible it has no node, so nothing is focused or
                // marked as first active.
                TableNode activeSheetNode = findSheetNode(activeBookFullName, sheetName);
                if (activeSheetNode != null)
                {
                    TableNode parentNode = activeSheetNode.ParentNode;
                    if (parentNode != null)
                    {
                        parentNode.ExpandAll();
                    }
                    SheetInfo sheetInfo = activeSheetNode.Tag as SheetInfo;
                    if (sheetInfo != null)
                    {
                        sheetInfo.IsFirstActive = true;
                    }
                    setFocusedNode(activeSheetNode);
                }





            }
            finally
            {
                // Restored in finally so that a failure while enumerating still leaves Excel
                // redrawing and the tree out of load mode.
                ActionProcess.Instance.ExcelApp.ScreenUpdating = true;
                tree.EndLoadNodes();
                treeUpdating = false;
            }
            // Removal needs at least two workbooks and a deletable book behind the focused node.
            buttonRemoveFile.Enabled = tree.Nodes.Count > 1;
            var focusedNode = tree.FocusedNode;
            if (focusedNode != null)
                buttonRemoveFile.Enabled = buttonRemoveFile.Enabled && CanDeleteNode(focusedNode);
        }

        /// <summary>
        /// Resolves the workbook from either a workbook node or a sheet node; it returns false only
        /// when ActionProcess refuses deletion of that book, and null nodes or other tags count as
        /// deletable.
        /// </summary>
        private bool CanDeleteNode(TableNode node)
        {
            if (node != null)
            {
                WorkbookInfo bookInfo = node.Tag as WorkbookInfo;
                if (bookInfo == null)
                {
                    SheetInfo sheetInfo = node.Tag as SheetInfo;
                    if (sheetInfo != null)
                        bookInfo = sheetInfo.BookInfo;
                }
                if (bookInfo != null && !ActionProcess.Instance.CanDelete(bookInfo))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs under ProgressForm.DialogExecuteThread and first waits on ProgressForm.ee; DataObj
        /// carries the selected paths. Each file whose name is already listed is skipped, though
        /// its node is remembered for focus. Other files have their visible sheet names read
        /// without Excel, with Excel's own workbooks used when that fails. Only files with at least
        /// one visible sheet get a collapsed node. Cancelling returns straight away, though the
        /// finally block still restores the tree.
        /// </summary>
        private void addClosedWorkbooks(ProgressValueArgs e)
        {
            ProgressForm.ee.WaitOne();
            List<string> fileNames = e.DataObj as List<string>;


            e.MaxValue = fileNames.Count;
            e.Text = ui.ProgBarCaptionAddingFiles;
            int openedByExcel = 0;
            int allOpened = 0;
            treeUpdating = true;
            tree.BeginLoadNodes();
            TableNode bookNode = null;
            try
            {
                List<string> sh_names;

                foreach (string fileName in fileNames)
                {
                    ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: Try open file: " + fileName);
                    if (e.Cancel)
                        return;

                    // process duplicates

                    if (!isDuplicateFileName(fileName, duplicateNode =>
                    {
                        bookNode = duplicateNode;
                    }))
                    {

                        ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: not isDuplicateFileNamee: " + fileName);

                        sh_names = new List<string>();


                        string log;

                        IWorkbook excelFile = null;
                        log = string.Empty;
                        try
                        {
                            // Reading failures are only logged; excelFile stays null and the Excel
                            // route below supplies the sheet names.
                            excelFile = ExcelWorkbook.Open(fileName, out log);
                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open.Log: " + log);
                        }
                        catch (Exception error)
                        {
                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open error: " + error.Message);
                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open.Log error: " + log);
                        }
                        bool isOk = false;
                        if (excelFile != null)
                        {
                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: (excelFile != null)");
                            allOpened += 1;
                            var workSheets = excelFile.Sheets;
                            if (workSheets != null && workSheets.Count > 0)
                            {
                                ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: (sheets != null)");
                                ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: sheets.Count: " + workSheets.Count);

                                foreach (IWorkSheet sheet in workSheets)
                                {
                                    ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: sheet.Name: ...");
                                    ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: sheets.Count: " + workSheets.Count);
                                    if (sheet.VisibleState == SheetVisibility.Visible)
                                    {
                                        sh_names.Add(sheet.Name);
                                        ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open sheet: ...");
                                    }
                                    else
                                    {
                                        ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open hidden sheet: ...");
                                    }
                                }
                                // A readable file counts as handled even when all its sheets are
                                // hidden: sh_names then stays empty, the Excel route is skipped
                                // and no node is added.
                                isOk = true;
                            }
                            else
                            {
                                ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: (sheets == null)");
                            }

                            excelFile.Dispose();

                        }
                        if (!isOk)
                        {
                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open (excelFile == null)");

                            // openedByExcel counts callbacks from this route; any use of it
                            // disables Excel's main windows once the loop ends.
                            ExcelHelper.GetWorkbooks(ActionProcess.Instance.ExcelApp, books =>
                            {
                                openedByExcel += 1;
                                allOpened += 1;
                                ExcelHelper.EnumWorksheets(books, fileName,
                                    sheet =>
                                    {
                                        if (sheet.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                                        {
                                            sh_names.Add(sheet.Name);
                                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open (excelFile == null) sheet: ...");
                                        }
                                        else
                                        {
                                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open (excelFile == null) hidden sheet: ...");
                                        }
                                    }
                                );
                            });
                        }
                        if (sh_names != null && sh_names.Count > 0)
                        {
                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open before addWorkbookNode: " + fileName);

                            bookNode = addWorkbookNode(fileName, sh_names, ActionProcess.Instance.AnotherTablesHeaderRowsCount);
                            ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: ExcelWorkbook.Open after addWorkbookNode: " + fileName);

                            if (bookNode != null)
                            {
                                bookNode.Expanded = false;
                            }
                        }

                        // Advances by one per non-duplicate file; the final
                        // UpdatePosition(MaxValue) fills the bar anyway. Example: three files with
                        // one duplicate reach 2, then jump to 3.
                        e.UpdatePosition(e.position + 1);
                    }
                    else
                    {

                        ObroVik.AddIns.Common.Logger.Instance.AddMessage("Ixnenex: isDuplicateFileName: " + fileName);


                    }
                }
                // Focus goes to the last node handled, whether it was newly added or an existing
                // duplicate.
                if (bookNode != null)
                {
                    bookNode.Focused = true;
                    setFocusedNode(bookNode);
                }
            }
            finally
            {
                tree.EndLoadNodes();
                treeUpdating = false;
                tree.Focus();
            }
            if (openedByExcel > 0)
            {
                AdxHelper.SelectionManager.EnableXlMainWindows(false);
            }
            e.UpdatePosition(e.MaxValue);
            buttonRemoveFile.Enabled = tree.Nodes.Count > 1;
        }

        /// <summary>
        /// Builds the WorkbookInfo from the path, adds every given sheet unchecked with the shared
        /// header row count and calls UpdateCheckState on the workbook node once all its sheet
        /// nodes exist.
        /// </summary>
        private TableNode addWorkbookNode(string workbookFileName, IEnumerable<string> sheetNames, int headerRowsCount)
        {
            WorkbookInfo bookInfo = WorkbookInfo.GetNew(workbookFileName);
            TableNode bookNode = addWorkbookNode(bookInfo, false);
            foreach (string sheetName in sheetNames)
            {
                SheetInfo sheetInfo = bookInfo.AppendSheet(sheetName, headerRowsCount);
                addSheetNode(bookNode, sheetInfo);
            }
            bookNode.UpdateCheckState();
            return bookNode;
        }

        /// <summary>
        /// Sheets that ActionProcess reports as already in the settings are added checked, and
        /// their names go into prefferedSheetNames, so with the same-sheets option their namesakes
        /// in workbooks added later are ticked too.
        /// </summary>
        private TableNode addWorkbookNode(Excel.Workbook workbook, int headerRowsCount, bool isChecked = false)
        {


            WorkbookInfo bookInfo = WorkbookInfo.GetNew(workbook);
            TableNode bookNode = addWorkbookNode(bookInfo, false);
            ExcelHelper.GetWorksheetNames(workbook, true).ForEach(
                sheetName =>
                {
                    SheetInfo sheetInfo = bookInfo.AppendSheet(sheetName, headerRowsCount);
                    bool alreadyInTheSettings = ActionProcess.Instance.AlreadyInTheSettings(sheetInfo);
                    if (alreadyInTheSettings) prefferedSheetNames.Add(sheetInfo.SheetName);
                    addSheetNode(bookNode, sheetInfo, alreadyInTheSettings);
                });
            bookNode.UpdateCheckState();
            return bookNode;
        }

        /// <summary>
        /// The first column gets the full path and tableColumnSheetsName shows the file name
        /// without extension, for example Reports\Sales.xlsx shows as Sales. Any exception is
        /// logged and null is returned.
        /// </summary>
        private TableNode addWorkbookNode(WorkbookInfo bookInfo, bool isChecked = false)
        {
            TableNode bookNode = null;
            try
            {
                bookNode = tree.Nodes.Add(new object[] { bookInfo.FullName });
                bookNode.Tag = bookInfo;


                bookNode.SetValue(tableColumnSheetsName, Path.GetFileNameWithoutExtension(bookInfo.FullName));
                bookNode.Checked = isChecked;
            }
            catch (Exception e)
            {
                ObroVik.AddIns.Common.Logger.Instance.AddMessage("addWorkbookNode.Error: " + e.Message);
            }

            return bookNode;
        }

        /// <summary>
        /// Resets a sheet node to unchecked with no role, then sets its state from CanChecked. For
        /// a disabled node the veto handler is detached while its check is set to whether it is
        /// already in the settings; otherwise tree_NodeCheckedChanging would restore the old value,
        /// because CanChecked rejects that sheet.
        /// </summary>
        private void UpdateSheetNode(TableNode sheetNode, SheetInfo sheetInfo)
        {
            sheetNode.Checked = false;
            sheetInfo.IsLookupTable = false;
            sheetInfo.IsMasterTable = false;
            sheetNode.State = ControlState.Normal;


            sheetNode.State = ActionProcess.Instance.CanChecked(sheetInfo)
                ? ControlState.Normal
                : ControlState.Disabled;
            if (sheetNode.State == ControlState.Disabled)
            {
                tree.NodeCheckedChanging -= tree_NodeCheckedChanging;
                sheetNode.Checked = ActionProcess.Instance.AlreadyInTheSettings(sheetInfo);
                tree.NodeCheckedChanging += tree_NodeCheckedChanging;
            }
            SetTableType(sheetNode, sheetInfo.TableTypeName);
        }

        private TableNode addSheetNode(TableNode workbookNode, SheetInfo sheetInfo, bool isChecked = false)
        {
            TableNode sheetNode = null;
            if (sheetInfo != null)
            {
                // The delegate reads the live field, so turning the same-range option on or off
                // later affects this sheet without re-adding it.
                sheetInfo.UsePrefferedRange = () => { return useTheSameRange; };
                if (UseTheSameRange)
                {
                    sheetInfo.SetPrefferedRange(prefferedAddress);
                }
                sheetNode = workbookNode.Nodes.Add(new object[] { sheetInfo.SheetName });
                // Sheets that ActionProcess does not allow to be checked are shown disabled;
                // tree_NodeCheckedChanging also blocks user ticks on them.
                sheetNode.State = ActionProcess.Instance.CanChecked(sheetInfo)
                    ? ControlState.Normal
                    : ControlState.Disabled;


                SetTableType(sheetNode, sheetInfo.TableTypeName);

                sheetNode.Tag = sheetInfo;
            }

            sheetNode.Checked = isChecked;

            // A new unchecked sheet whose name is in prefferedSheetNames is ticked under
            // checkedChanging, so its role is set here directly instead of going through the
            // activation in sheetNodeChecked.
            if (UseTheSameSheets && !sheetNode.Checked && sheetInfo != null)
            {
                checkedChanging = true;
                try
                {
                    if (prefferedSheetNames.Count > 0 && prefferedSheetNames.FindIndex(s => String.Compare(sheetInfo.SheetName, s, true) == 0) >= 0)
                    {
                        sheetNode.Checked = true;

                        if (owner.scenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                        {
                            if (sheetNode.Checked)
                            { sheetInfo.IsLookupTable = true; }
                            SetTableType(sheetNode, sheetInfo.TableTypeName);
                        }
                        else
                        {
                            if (sheetNode.Checked)
                            { sheetInfo.IsMasterTable = true; }
                            SetTableType(sheetNode, sheetInfo.TableTypeName);
                        }
                    }
                }
                finally
                {
                    checkedChanging = false;
                }
            }

            return sheetNode;
        }

        private bool isWorkbookNode(TableNode node)
        {
            return node != null && node.Tag is WorkbookInfo;
        }

        private bool isWorksheetNode(TableNode node)
        {
            return node != null && node.Tag is SheetInfo;
        }

        /// <summary>
        /// Compares only file names, ignoring folder and case, so A\Report.xlsx and B\report.XLSX
        /// match; the callback receives the first matching workbook node.
        /// </summary>
        private bool isDuplicateFileName(string filePath, Action<TableNode> getDuplicateNode = null)
        {
            foreach (TableNode node in tree.Nodes)
            {
                WorkbookInfo bookInfo = node.Tag as WorkbookInfo;
                if (bookInfo != null && string.Equals(Path.GetFileName(filePath), Path.GetFileName(bookInfo.FullName), StringComparison.InvariantCultureIgnoreCase))
                {
                    if (getDuplicateNode != null)
                        getDuplicateNode.Invoke(node);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the additional tables from the scenario and rebuilds ProcessSheets for each
        /// checked workbook from its checked sheets. Each of those sheets is registered as a lookup
        /// table in MergeMasterFromMultipleLookupTables or as a master table in
        /// MergeSeveralTablesFromSingleLookupTable; other scenario types only fill ProcessSheets.
        /// Unchecked workbooks keep their previous ProcessSheets.
        /// </summary>
        internal void PrepareActionData()
        {
            ObroVik.AddIns.Common.Logger.Instance.AddMessage("PrepareActionData start");
            ActionProcess actionProcess = ActionProcess.Instance;
            actionProcess.WizardScenario.RemoveAdditionalTables();
            foreach (TableNode workbookNode in tree.Nodes)
            {
                if (workbookNode.Checked)
                {
                    WorkbookInfo bookInfo = workbookNode.Tag as WorkbookInfo;
                    ObroVik.AddIns.Common.Logger.Instance.AddMessage("WorkbookInfo.Name: ...");
                    if (bookInfo != null)
                    {
                        bookInfo.ProcessSheets.Clear();
                        foreach (TableNode sheetNode in workbookNode.Nodes)
                        {
                            SheetInfo sheetInfo = sheetNode.Tag as SheetInfo;
                            if (sheetInfo != null)
                            {
                                ObroVik.AddIns.Common.Logger.Instance.AddMessage("sheetInfo.SheetName: ...");
                                if (sheetNode.Checked)
                                {
                                    bookInfo.ProcessSheets.Add(sheetInfo);
                                    if (owner.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                                    {
                                        actionProcess.WizardScenario.AddLookupTable(bookInfo.FullName, sheetInfo.SheetName, true);
                                    }
                                    if (owner.ScenarioType == ScenarioType.MergeSeveralTablesFromSingleLookupTable)
                                    {
                                        actionProcess.WizardScenario.AddMasterTable(bookInfo.FullName, sheetInfo.SheetName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// treeUpdating is raised around the assignment, so onTree_FocusedNodeChanged returns early
        /// for focus changes made by this code.
        /// </summary>
        private void setFocusedNode(TableNode node)
        {
            treeUpdating = true;
            tree.FocusedNode = node;
            treeUpdating = false;
        }

        private void setNewRange(Excel.Range range)
        {
        }

        /// <summary>
        /// Finds the workbook by full name, ignoring case, and returns its sheet node with the
        /// given name, or null when either is missing.
        /// </summary>
        private TableNode findSheetNode(string bookName, string sheetName)
        {
            TableNode sheetNode = null;
            foreach (TableNode bookNode in tree.Nodes)
            {
                WorkbookInfo bookInfo = bookNode.Tag as WorkbookInfo;
                if (bookInfo != null && string.Compare(bookInfo.FullName, bookName, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    sheetNode = findSheetNode(bookNode, sheetName);
                }
                if (sheetNode != null)
                    break;
            }
            return sheetNode;
        }
        /// <summary>
        /// Returns the first sheet node of this workbook whose name matches, ignoring case.
        /// </summary>
        private TableNode findSheetNode(TableNode bookNode, string sheetName)
        {
            foreach (TableNode sheetNode in bookNode.Nodes)
            {
                SheetInfo sheetInfo = sheetNode.Tag as SheetInfo;
                if (sheetInfo != null && string.Compare(sheetInfo.SheetName, sheetName, true) == 0)
                {
                    return sheetNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the type column 75 pixels and the name column the width minus 320, with at least
        /// 300 below a width of 620. Example: at 900 the name column gets 580, at 500 it gets 300.
        /// It does nothing when either column is missing.
        /// </summary>
        private void resizeTree(Table treeList)
        {
            //подобрать правильные размеры под области и закладки

            int indexSheets = treeList.Columns.IndexOf(tableColumnSheetsName);
            int indexTableType = treeList.Columns.IndexOf(tableColumnTableType);

            if (indexSheets < 0 || indexTableType < 0)
                return;

            if (treeList.Width < 620)
                treeList.Columns[indexSheets].Width = 300;
            else
                treeList.Columns[indexSheets].Width = treeList.Width - 320;
            treeList.Columns[indexTableType].Width = 75;
        }
        /// <summary>
        /// Posted with the address as its parameter and a delay argument of 10. Every sheet in
        /// every workbook gets the address as its preferred range, with null clearing it, and then
        /// its node is refreshed with its resulting selection.
        /// </summary>
        private void updatePrefferedRange(string localAddress)
        {

            owner.PostCallback(param =>
            {
                string address = (string)param;
                foreach (TableNode bookNode in tree.Nodes)
                {
                    foreach (TableNode sheetNode in bookNode.Nodes)
                    {
                        SheetInfo sheetInfo = sheetNode.Tag as SheetInfo;
                        if (sheetInfo != null)
                        {
                            sheetInfo.SetPrefferedRange(address);
                            RangeWrapper selRange = sheetInfo.SelectedRange;
                            updateNodeInfo(sheetNode, selRange == null ? null : selRange.LocalAddressAbsolute);
                        }
                    }
                }
            }, localAddress, 10);
        }
        /// <summary>
        /// Counts only collapsed workbook nodes. Example: three workbooks with one collapsed make
        /// IsExpandedAll false, so the button offers to expand all.
        /// </summary>
        private void updateExpandButton()
        {
            int collapsed = 0;
            foreach (TableNode node in tree.Nodes)
            {
                if (!node.Expanded)
                    collapsed++;
            }
            IsExpandedAll = collapsed <= 0;
        }
        internal bool IsExpandedAll
        {
            get { return isExpandedAll; }
            set
            {
                // The caption is rewritten only when the value actually changes.
                if (isExpandedAll != value)
                {
                    isExpandedAll = value;
                    buttonExpandAll.Text = isExpandedAll ? ui.btnCollapseAllText : ui.btnExpandAllText;
                }
            }
        }

        /// <summary>
        /// Refreshes every sheet node with the absolute local address of its selected range, or
        /// null when it has none.
        /// </summary>
        private void updateNodesRangeAddress()
        {
            TableNodesList nodes = tree.Nodes;
            if (nodes != null && nodes.Count > 0)
            {
                foreach (TableNode bookNode in nodes)
                {
                    foreach (TableNode sheetNode in bookNode.Nodes)
                    {
                        SheetInfo sheetInfo = sheetNode.Tag as SheetInfo;
                        if (sheetInfo != null)
                        {
                            updateNodeInfo(sheetNode, sheetInfo.SelectedRange == null ? null : sheetInfo.SelectedRange.LocalAddressAbsolute);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// When attached, it subscribes to range selection, refreshes the selection and prepares
        /// the required columns before any sheet is checked. The first time, it hides the tree and
        /// loads the open workbooks using the header row count of the first lookup or master table,
        /// so that list must not be empty. On later visits it resets sheet nodes only when the
        /// owner asks. Detaching unsubscribes.
        /// </summary>
        private void doParentChanged()
        {
            if (this.Parent != null)
            {
                treeUpdating = false;
                owner.RangeSelected += onSelectionChanged;

                ActionProcess.Instance.UpdateSelection(false, false);
                ActionProcess.Instance.MergeSettings.PrepareRequiredСolumns();

                if (!Initialized)
                {
                    try
                    {
                        tree.Visible = false;
                        if (owner.scenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                        {
                            addOpenedWorkbooks(ActionProcess.Instance.LookupTables[0].HeaderRowsCount);
                        }
                        else
                        {
                            addOpenedWorkbooks(ActionProcess.Instance.MasterTables[0].HeaderRowsCount);
                        }

                    }

                    finally
                    {
                        tree.Visible = true;
                    }
                    // Cleared after the first load so that later column-check warnings are no
                    // longer suppressed and check events are handled through a posted callback.
                    owner.UpdateNodesOtherTables = false;
                }
                else
                {
                    if (owner.UpdateNodesOtherTables)
                    {
                        UpdateTreeNodes(tree.Nodes);
                        owner.UpdateNodesOtherTables = false;
                    }
                }

                updateNodesRangeAddress();
                Initialized = true;
                tree.Select();

                activateNodeWorksheet(tree.FocusedNode as TableNode);
            }
            else
            {
                owner.RangeSelected -= onSelectionChanged;
            }
        }

        /// <summary>
        /// Recurses through the whole tree; workbook nodes carry WorkbookInfo and are skipped, so
        /// only sheet nodes reach UpdateSheetNode.
        /// </summary>
        private void UpdateTreeNodes(TableNodesList nodes)
        {
            if (nodes != null)
            {
                foreach (TableNode bookNode in nodes)
                {
                    SheetInfo sheetInfo = bookNode.Tag as SheetInfo;
                    if (sheetInfo != null)
                        UpdateSheetNode(bookNode, sheetInfo);
                    UpdateTreeNodes(bookNode.Nodes);
                }
            }
        }

        /// <summary>
        /// Unsubscribes and clears the tree; Initialize must run again before the tab reloads on a
        /// parent change.
        /// </summary>
        public void ResetInitialization()
        {
            ParentChanged -= onParentChanged;
            Initialized = false;
        }

        /// <summary>
        /// Prepares the wizard scenario from the temporary scenario right away and posts the rest
        /// with a delay argument of 103; it runs for both attaching and detaching.
        /// </summary>
        private void onParentChanged(object sender, EventArgs e)
        {
            ActionProcess.Instance.PrepareWizardScenario(ActionProcess.Instance.TempWizardScenario);
            owner.PostCallback(param => { doParentChanged(); }, null, 103);
        }

        private void onSelectionChanged(Excel.Range range)
        {
        }

        private void onResize(object sender, EventArgs e)
        {
            resizeTree(tree as Table);
            // Keeps the info tip two DPI-scaled pixels to the right of the same-sheets checkbox,
            // at its current vertical position.
            infoTipUseTheSameSheet.Location = new System.Drawing.Point(cbUseTheSameSheets.Left + cbUseTheSameSheets.Width + ObroVik.AddIns.Common.DPIUtils.GetDPISize(2, DPI), infoTipUseTheSameSheet.Location.Y);

        }

        private void onButtonTest_Click(object sender, EventArgs e)
        {
            Scenario.GetTestData();
        }


        /// <summary>
        /// The dialog is shown under the system-aware DPI context, and the selected paths are
        /// handed to addClosedWorkbooks on the progress form's thread; that method also opens its
        /// own load block on the tree.
        /// </summary>
        private void onButtonAddFile_Click(object sender, EventArgs e)
        {
            if (addFileDialog.ShowDialogEx(DPIAwareAPI.DPIAwarenessContext.DPI_AWARENESS_CONTEXT_SYSTEM_AWARE) == DialogResult.OK)
            {
                tree.BeginLoadNodes();
                try
                {
                    List<string> fileNames = new List<string>(addFileDialog.FileNames);

                    ProgressForm.Caption = AddinManager.Instance.WizardCaption;
                    ProgressForm.DialogExecuteThread(addClosedWorkbooks, true, fileNames);
                }
                finally
                {
                    tree.EndLoadNodes();
                }
            }
        }

        /// <summary>
        /// Ignored while activateNode runs; otherwise removes the focused node, and
        /// removeWorkbookNode skips anything that is not a workbook.
        /// </summary>
        private void onButtonRemove_Click(object sender, EventArgs e)
        {
            if (processActivateNode)
            {
                return;
            }
            owner.OwnerHandle = IntPtr.Zero;
            removeWorkbookNode(tree.FocusedNode as TableNode);
        }

        /// <summary>
        /// treeUpdating suppresses per-node expansion events during the bulk expand or collapse,
        /// and the button caption is recomputed once afterwards.
        /// </summary>
        private void onButtonExpandAll_Click(object sender, EventArgs e)
        {
            treeUpdating = true;
            if (!IsExpandedAll)
                tree.ExpandAll();
            else
            {
                tree.CollapseAll();
            }
            treeUpdating = false;
            updateExpandButton();
        }

        private void onCheckBoxSelectColumn_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void onCheckboxUseTheSameRange_CheckedChanged(object sender, EventArgs e)
        {
            UseTheSameRange = (sender as AdxControls.CheckBox).Checked;
        }

        private void onCheckboxUseTheSameSheets_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Programmatic changes under checkedChanging are skipped. While the owner is refreshing
        /// nodes the change is handled inline; otherwise it is posted with the event arguments as
        /// its parameter and a delay argument of 30.
        /// </summary>
        private void onTree_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            if (checkedChanging)
                return;
            activeNode = e.Node;
            if (owner.UpdateNodesOtherTables)
            {
                nodeChecked(e.Node, e.ParentNode);
            }
            else
            {

                owner.PostCallback(param => { nodeChecked((param as TableCheckedChangedEventArgs).Node, (param as TableCheckedChangedEventArgs).ParentNode); }, e, 30);
            }
        }

        private void onTree_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
            if (treeUpdating)
                return;
        }

        /// <summary>
        /// F4 without modifiers opens the range dialog for a sheet node. Left collapses the parent,
        /// or the node itself at top level, and Right expands the node. Return only arms
        /// handleNextEnterUp, so activation happens on key-up.
        /// </summary>
        private void onTree_KeyDown(object sender, KeyEventArgs e)
        {
            TableNode focused = tree.FocusedNode;
            if (focused != null)
            {
                if (e.KeyCode == Keys.F4 && e.Modifiers == 0)
                {
                    if (isWorksheetNode(focused))
                    {
                        showSelectRangeDialog(focused);
                        e.Handled = true;
                    }
                }
                else
                    if (e.KeyCode == Keys.Left)
                {
                    if (focused.ParentNode != null)
                        focused.ParentNode.Expanded = false;
                    else
                        focused.Expanded = false;

                }
                else
                    if (e.KeyCode == Keys.Right)
                {
                    focused.Expanded = true;
                }
                else
                    if (e.KeyCode == Keys.Return)
                {
                    handleNextEnterUp = true;
                    e.Handled = true;         // cancel beep
                }
            }
        }

        private void onTree_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter counts only when its key-down came through this tree; Space always counts.
            // Both post activateNode for the focused node with a delay argument of 55.
            if ((e.KeyCode == Keys.Return && handleNextEnterUp) ||
                e.KeyCode == Keys.Space)
            {
                owner.PostCallback(param => { activateNode(null); }, null, 55);
                handleNextEnterUp = false;
                if (e.KeyCode == Keys.Space)
                {
                    // if opened editor - do nothing
                    // A checked sheet is matched by sheetNodeChecked after its column check, so
                    // only an uncheck is spread to namesakes here.
                    if (!tree.IsEditorActive && tree.ShowCheckboxes && tree.CheckNodeOnSpaceKey && !tree.FocusedNode.Checked)
                    { checkSheetsTheSameName(tree.FocusedNode as TableNode); }

                }
            }
        }

        private void onTree_NodeCheckClick(object sender, MouseEventArgs e)
        {
        }

        private void onTree_NodeExpandedChanged(object sender, TableExpandedChangedEventArgs e)
        {
            if (this.treeUpdating)
                return;
            updateExpandButton();
        }

        private void onTree_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
        {
            if (e.Button == buttonAutoExpand)
            {
                autoExpandRange(tree.FocusedNode);
            }
            else
            {
                showSelectRangeDialog(tree.FocusedNode);
                tree.Select();
            }
        }

        private void onTree_NeedShowButtonsForNode(object sender, AdxControls.TableShowButtonsEventArgs e)
        {
            // Range buttons appear only on sheet rows at level 1, never on workbook rows.
            e.Show = e.Node.Level == 1;
        }

        private void onPanelSecond_Paint(object sender, PaintEventArgs e)
        {
            if (!DesignMode)
            {
                stepsPainter.OnPaint(e);
            }
        }

        /// <summary>
        /// checkedChanging stays raised from the start to the end of a header check-all, so bulk
        /// ticking does not activate each sheet or run its column check.
        /// </summary>
        private void onTree_HeaderCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
            checkedChanging = true;
        }


        private void onTree_HeaderCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            checkedChanging = false;
        }

        public override bool SelectionManagerEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// The clicked node is captured by the closure and activated in a posted callback with a
        /// delay argument of 55.
        /// </summary>
        private void onTree_NodeClick(object sender, TableNodeClickEventArgs e)
        {
            owner.PostCallback(param => { activateNode(e.Node); }, null, 55);
        }

        public override string CaptionBackButton { get { return ui.btnBackText; } }
        public override string CaptionNextButton { get { return ui.btnNextText; } }
        public override string CaptionCancelButton { get { return ui.btnCancelText; } }

        /// <summary>
        /// Back is shown only for None and the two merge scenarios.
        /// </summary>
        public override bool BackButtonVisible
        {
            get
            {
                var scenType = owner.ScenarioType;
                return scenType == ScenarioType.None || scenType == ScenarioType.MergeMasterFromMultipleLookupTables || scenType == ScenarioType.MergeSeveralTablesFromSingleLookupTable;
            }
        }

        public override bool NextButtonVisible
        {
            get { return true; }
        }
        public override bool CancelButtonVisible
        {
            get { return true; }
        }
        public override bool BarVisible
        {
            get { return true; }
        }








        private void tree_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Restores the old value for sheets that ActionProcess.CanChecked rejects; workbook nodes
        /// are not vetoed here.
        /// </summary>
        private void tree_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
            SheetInfo sheetInfo = e.Node.Tag as SheetInfo;
            if (sheetInfo != null && !ActionProcess.Instance.CanChecked(sheetInfo))
            {
                e.NewValue = e.OldValue;
            }
        }

        #endregion

        /// <summary>
        /// Turning the option on posts namesake propagation only for the focused sheet, and only
        /// when it is checked; other checked sheets are not spread until they are checked again.
        /// Turning it off clears the name list, so sheets added later are no longer auto-ticked.
        /// </summary>
        private void cbUseTheSameSheets_CheckStateChanged(object sender, EventArgs e)
        {
            UseTheSameSheets = cbUseTheSameSheets.Checked;
            if (this.UseTheSameSheets)
            {
                TableNode node = tree.FocusedNode as TableNode;
                if (node != null && node.Level > 0 && node.Checked)
                {
                    owner.PostCallback(p =>
                    {
                        checkSheetsTheSameName(tree.FocusedNode as TableNode);
                    }, null, 10);
                    return;
                }
            }
            else
                prefferedSheetNames.Clear();
        }

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            // Only the designer's container is disposed here; the rest is left to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the two tree columns, sheet name and table type, and the buttons and checkboxes
        /// on panelSecond. CheckNodeOnClick is off, so clicking a row activates it without toggling
        /// its check, and the file dialog allows selecting several files at once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAnotherTablesTab));
            this.tree = new Table();
            this.tableColumnSheetsName = new TableColumn();
            this.tableColumnTableType = new TableColumn();
            this.buttonSelectRange = new AdxControls.Button();
            this.buttonAutoExpand = new AdxControls.Button();
            this.buttonRemoveFile = new AdxControls.Button();
            this.buttonAddFile = new AdxControls.Button();
            this.addFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonExpandAll = new AdxControls.Button();
            this.panelBottom = new AdxControls.Panel();
            this.panelSecond = new AdxControls.Panel();
            this.cbUseTheSameSheets = new AdxControls.CheckBox();
            this.cbUseTheSameRange = new AdxControls.CheckBox();
            this.infoTipUseTheSameSheet = new InfoTip();
            this.panelSecond.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = (System.Drawing.Image)resources.GetObject("wizardStepControl.CaptionSuperToolTipImage");
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.StepText = " ";
            // 
            // tree
            // 
            this.tree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tree.AutoHeightMaxValue = 0;
            this.tree.CheckNodeOnClick = false;
            this.tree.ColumnHeadersVisible = true;
            this.tree.Columns.Add(this.tableColumnSheetsName);
            this.tree.Columns.Add(this.tableColumnTableType);
            this.tree.EditorBehavior = TableEditorBehavior.Default;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tree.HighlightCheckedNode = false;
            this.tree.HighlightedText = null;
            this.tree.Location = new System.Drawing.Point(18, 116);
            this.tree.MultiSelect = false;
            this.tree.Name = "tree";
            this.tree.ShowCheckboxes = true;
            this.tree.ShowTooltips = true;
            this.tree.Size = new System.Drawing.Size(568, 229);
            this.tree.TabIndex = 3;
            this.tree.UseDefaultStyle = true;
            this.tree.HeaderCheckedChanging += this.onTree_HeaderCheckedChanging;
            this.tree.HeaderCheckedChanged += this.onTree_HeaderCheckedChanged;
            this.tree.NodeExpandedChanged += this.onTree_NodeExpandedChanged;
            this.tree.NodeCheckedChanging += this.tree_NodeCheckedChanging;
            this.tree.NodeCheckedChanged += this.onTree_NodeCheckedChanged;
            this.tree.FocusedNodeChanged += this.onTree_FocusedNodeChanged;
            this.tree.NodeClick += this.onTree_NodeClick;
            this.tree.ColumnButtonClick += this.onTree_ColumnButtonClick;
            this.tree.NeedShowButtonsForNode += this.onTree_NeedShowButtonsForNode;
            this.tree.NodeCheckClick += this.onTree_NodeCheckClick;
            this.tree.Click += this.tree_Click;
            this.tree.KeyDown += this.onTree_KeyDown;
            this.tree.KeyUp += this.onTree_KeyUp;
            // 
            // tableColumnSheetsName
            // 
            this.tableColumnSheetsName.AllowHighlightText = true;
            this.tableColumnSheetsName.AllowSort = false;
            this.tableColumnSheetsName.Caption = "Worksheet";
            this.tableColumnSheetsName.Checked = false;
            this.tableColumnSheetsName.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnSheetsName.ColumnType = TableColumnType.Text;
            this.tableColumnSheetsName.FieldName = "fSheetsName";
            this.tableColumnSheetsName.Fixed = false;
            this.tableColumnSheetsName.FullSizeButtons = false;
            this.tableColumnSheetsName.Image = null;
            this.tableColumnSheetsName.ImageSprite = null;
            this.tableColumnSheetsName.Items = (List<object>)resources.GetObject("tableColumnSheetsName.Items");
            this.tableColumnSheetsName.MaxPopupItemsCount = 10;
            this.tableColumnSheetsName.MinimumWidth = 5;
            this.tableColumnSheetsName.NullValue = "";
            this.tableColumnSheetsName.ShowHeaderCheckBox = false;
            this.tableColumnSheetsName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnSheetsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnSheetsName.Visible = true;
            this.tableColumnSheetsName.Width = 316;
            // 
            // tableColumnTableType
            // 
            this.tableColumnTableType.AllowHighlightText = true;
            this.tableColumnTableType.AllowSort = false;
            this.tableColumnTableType.Caption = "";
            this.tableColumnTableType.Checked = false;
            this.tableColumnTableType.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnTableType.ColumnType = TableColumnType.Text;
            this.tableColumnTableType.FieldName = "";
            this.tableColumnTableType.Fixed = false;
            this.tableColumnTableType.FullSizeButtons = false;
            this.tableColumnTableType.Image = null;
            this.tableColumnTableType.ImageSprite = null;
            this.tableColumnTableType.Items = (List<object>)resources.GetObject("tableColumnTableType.Items");
            this.tableColumnTableType.MaxPopupItemsCount = 10;
            this.tableColumnTableType.MinimumWidth = 5;
            this.tableColumnTableType.NullValue = "";
            this.tableColumnTableType.ShowHeaderCheckBox = false;
            this.tableColumnTableType.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnTableType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tableColumnTableType.Visible = true;
            this.tableColumnTableType.Width = 75;
            // 
            // buttonSelectRange
            // 
            this.buttonSelectRange.Badge = -1;
            this.buttonSelectRange.BadgeImage = null;
            this.buttonSelectRange.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSelectRange.ButtonType = ButtonType.Standard;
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
            // buttonAutoExpand
            // 
            this.buttonAutoExpand.Badge = -1;
            this.buttonAutoExpand.BadgeImage = null;
            this.buttonAutoExpand.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonAutoExpand.ButtonType = ButtonType.Standard;
            this.buttonAutoExpand.DisabledBadgeImage = null;
            this.buttonAutoExpand.DisabledImage = null;
            this.buttonAutoExpand.DisabledImageSprite = null;
            this.buttonAutoExpand.DisableTableStyle = false;
            this.buttonAutoExpand.Image = null;
            this.buttonAutoExpand.ImageSprite = null;
            this.buttonAutoExpand.Location = new System.Drawing.Point(0, 0);
            this.buttonAutoExpand.Name = "buttonAutoExpand";
            this.buttonAutoExpand.Size = new System.Drawing.Size(24, 24);
            this.buttonAutoExpand.TabIndex = 0;
            this.buttonAutoExpand.Text = null;
            this.buttonAutoExpand.UseVisualStyleBackColor = true;
            this.buttonAutoExpand.WithArrow = false;
            // 
            // buttonRemoveFile
            // 
            this.buttonRemoveFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonRemoveFile.Badge = -1;
            this.buttonRemoveFile.BadgeImage = null;
            this.buttonRemoveFile.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonRemoveFile.ButtonType = ButtonType.Standard;
            this.buttonRemoveFile.DisabledBadgeImage = null;
            this.buttonRemoveFile.DisabledImage = null;
            this.buttonRemoveFile.DisabledImageSprite = null;
            this.buttonRemoveFile.DisableTableStyle = false;
            this.buttonRemoveFile.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRemoveFile.Image = null;
            this.buttonRemoveFile.ImageSprite = null;
            this.buttonRemoveFile.Location = new System.Drawing.Point(126, 359);
            this.buttonRemoveFile.Name = "buttonRemoveFile";
            this.buttonRemoveFile.Size = new System.Drawing.Size(84, 24);
            this.buttonRemoveFile.TabIndex = 5;
            this.buttonRemoveFile.Text = "Exclude";
            this.buttonRemoveFile.WithArrow = false;
            this.buttonRemoveFile.Click += this.onButtonRemove_Click;
            // 
            // buttonAddFile
            // 
            this.buttonAddFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonAddFile.Badge = -1;
            this.buttonAddFile.BadgeImage = null;
            this.buttonAddFile.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonAddFile.ButtonType = ButtonType.Standard;
            this.buttonAddFile.DisabledBadgeImage = null;
            this.buttonAddFile.DisabledImage = null;
            this.buttonAddFile.DisabledImageSprite = null;
            this.buttonAddFile.DisableTableStyle = false;
            this.buttonAddFile.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonAddFile.Image = null;
            this.buttonAddFile.ImageSprite = null;
            this.buttonAddFile.Location = new System.Drawing.Point(216, 359);
            this.buttonAddFile.Name = "buttonAddFile";
            this.buttonAddFile.Size = new System.Drawing.Size(96, 24);
            this.buttonAddFile.TabIndex = 6;
            this.buttonAddFile.Text = "Add &files...";
            this.buttonAddFile.WithArrow = false;
            this.buttonAddFile.Click += this.onButtonAddFile_Click;
            // 
            // addFileDialog
            // 
            this.addFileDialog.AutoUpgradeEnabled = false;
            this.addFileDialog.Filter = "Excel files|*.xlsx;*.xlsm;*.xlsb;*.xls;*.csv|Excel 2007-2016 Workbook (*.xlsx;*.xlsm;*.xlsb)|*.xlsx;*.xlsm;*.xlsb|Excel 97-2003 Workbook (*.xls)|*.xls";
            this.addFileDialog.Multiselect = true;
            this.addFileDialog.Title = "Select files";
            // 
            // buttonExpandAll
            // 
            this.buttonExpandAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonExpandAll.Badge = -1;
            this.buttonExpandAll.BadgeImage = null;
            this.buttonExpandAll.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonExpandAll.ButtonType = ButtonType.Standard;
            this.buttonExpandAll.DisabledBadgeImage = null;
            this.buttonExpandAll.DisabledImage = null;
            this.buttonExpandAll.DisabledImageSprite = null;
            this.buttonExpandAll.DisableTableStyle = false;
            this.buttonExpandAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonExpandAll.Image = null;
            this.buttonExpandAll.ImageSprite = null;
            this.buttonExpandAll.Location = new System.Drawing.Point(18, 359);
            this.buttonExpandAll.Name = "buttonExpandAll";
            this.buttonExpandAll.Size = new System.Drawing.Size(96, 24);
            this.buttonExpandAll.TabIndex = 4;
            this.buttonExpandAll.Text = "Expand all";
            this.buttonExpandAll.WithArrow = false;
            this.buttonExpandAll.Click += this.onButtonExpandAll_Click;
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 399);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.PanelType = PanelType.Content;
            this.panelBottom.Size = new System.Drawing.Size(604, 36);
            this.panelBottom.TabIndex = 1;
            // 
            // panelSecond
            // 
            this.panelSecond.Controls.Add(this.buttonExpandAll);
            this.panelSecond.Controls.Add(this.buttonRemoveFile);
            this.panelSecond.Controls.Add(this.buttonAddFile);
            this.panelSecond.Controls.Add(this.tree);
            this.panelSecond.Controls.Add(this.cbUseTheSameSheets);
            this.panelSecond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSecond.Location = new System.Drawing.Point(0, 0);
            this.panelSecond.Name = "panelSecond";
            this.panelSecond.PanelType = PanelType.Content;
            this.panelSecond.Size = new System.Drawing.Size(604, 399);
            this.panelSecond.TabIndex = 0;
            this.panelSecond.Paint += this.onPanelSecond_Paint;
            // 
            // cbUseTheSameSheets
            // 
            this.cbUseTheSameSheets.AutoSize = true;
            this.cbUseTheSameSheets.Location = new System.Drawing.Point(20, 78);
            this.cbUseTheSameSheets.Name = "cbUseTheSameSheets";
            this.cbUseTheSameSheets.Size = new System.Drawing.Size(287, 19);
            this.cbUseTheSameSheets.TabIndex = 3;
            this.cbUseTheSameSheets.Text = "Select sheets with the same name in all workbooks";
            this.cbUseTheSameSheets.UseDefaultStyle = true;
            this.cbUseTheSameSheets.CheckedChanged += this.onCheckboxUseTheSameSheets_CheckedChanged;
            this.cbUseTheSameSheets.CheckStateChanged += this.cbUseTheSameSheets_CheckStateChanged;
            // 
            // cbUseTheSameRange
            // 
            this.cbUseTheSameRange.AutoSize = true;
            this.cbUseTheSameRange.Location = new System.Drawing.Point(27, 117);
            this.cbUseTheSameRange.Margin = new System.Windows.Forms.Padding(4);
            this.cbUseTheSameRange.Name = "cbUseTheSameRange";
            this.cbUseTheSameRange.Size = new System.Drawing.Size(238, 19);
            this.cbUseTheSameRange.TabIndex = 4;
            this.cbUseTheSameRange.Text = "Use the same range on all selected sheets";
            this.cbUseTheSameRange.UseDefaultStyle = true;
            this.cbUseTheSameRange.CheckedChanged += this.onCheckboxUseTheSameRange_CheckedChanged;
            // 
            // infoTipUseTheSameSheet
            // 
            this.infoTipUseTheSameSheet.AutoSize = true;
            this.infoTipUseTheSameSheet.InfoTipType = InfoTipType.Info;
            this.infoTipUseTheSameSheet.Location = new System.Drawing.Point(825, 120);
            this.infoTipUseTheSameSheet.Margin = new System.Windows.Forms.Padding(4);
            this.infoTipUseTheSameSheet.Name = "infoTipUseTheSameSheet";
            this.infoTipUseTheSameSheet.ShowTopLeft = false;
            this.infoTipUseTheSameSheet.Size = new System.Drawing.Size(16, 16);
            this.infoTipUseTheSameSheet.SuperTipImage = AddinImages.mtw_7;
            this.infoTipUseTheSameSheet.TabIndex = 56;
            this.infoTipUseTheSameSheet.TabStop = false;
            // 
            // SelectAnotherTablesTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelSecond);
            this.Controls.Add(this.panelBottom);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SelectAnotherTablesTab";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.Resize += this.onResize;
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelSecond, 0);
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.panelSecond.ResumeLayout(false);
            this.panelSecond.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
