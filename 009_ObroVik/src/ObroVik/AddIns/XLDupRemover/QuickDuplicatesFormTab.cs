/*
 * Builds the wizard tab for a quick duplicate search. The user checks key columns of the source
 * range in a table, picks what to do with duplicate rows, and sets the matching and backup
 * options. Once the tab has a parent, a deferred callback loads the control state from the
 * wizard's shared Options and hooks the action process's start event. Before a run, ProcessOptions
 * checks the key-column count and the data range. It then copies the ColumnData tags of the
 * checked nodes into SourceSSR.KeyColumns, so FillColumns must have built the nodes first.
 * Positions of the action row and the option checkbox row are recomputed by hand whenever sizes,
 * DPI or the chosen action change.
 */
namespace ObroVik.AddIns.XLDupRemover
{
    using ObroVik.AddIns.CopyMoveRows;
    using ObroVik.AddIns.Forms.TreeList;
    using ObroVik.AddIns.XL;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using ObroVik.AddIns.AdxControls;
    using ObroVik.AddIns.Templates;
    using ObroVik.AddIns.Controllers;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.XLDupRemover.Actions;
    using ObroVik.AddIns.XLDupRemover.Classes;
    using ObroVik.AddIns.XLDupRemover.Localization;
    using Point = System.Drawing.Point;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class QuickDuplicatesFormTab : CustomTab
    {
        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.AdxControls.Label labelAction;
        private ObroVik.AddIns.AdxControls.ComboBox comboBoxAction;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxIgnoreEmptyValues;
        /// <summary>
        /// Internal rather than private, so other code in the assembly can reach the header-rows
        /// checkbox directly.
        /// </summary>
        internal ObroVik.AddIns.AdxControls.CheckBoxHeaderRows checkBoxDataRangeHasHeader;
        private ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
        /// <summary>
        /// One node per column of the source range; each node built by FillColumns carries that
        /// column's ColumnData in Tag.
        /// </summary>
        private ObroVik.AddIns.AdxControls.Table table;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnNames;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnFirstRowData;
        private ObroVik.AddIns.AdxControls.Button buttonUnselectAll;
        private ObroVik.AddIns.AdxControls.Button buttonAutoSelect;
        private ObroVik.AddIns.AdxControls.Label labelSelectedCount;
        /// <summary>
        /// Shown only while the second action item is selected; its color is stored in
        /// Options.QuickColor.
        /// </summary>
        private ObroVik.AddIns.AdxControls.ColorPicker colorPicker;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxIgnoreExtraSpaces;

        /// <summary>
        /// Order matters here: the controls exist only after InitializeComponent, and the localized
        /// texts must be set before relocateManually adjusts positions.
        /// </summary>
        public QuickDuplicatesFormTab(DrwWizard wizard) : base(false, 1, 1)
        {
            this.owner = wizard;
            this.TabKindID = TabKind.QuickDuplicatesFormTab;
            InitializeComponent();
            // Workbook auto-backup is offered only when both the add-in manager and the
            // auto-backup settings allow it.
            this.checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;
            this.SuspendLayout();
            this.Resize += new EventHandler(this.on_Resize);
            this.applyLanguage();
            this.ResumeLayout();
            this.relocateManually();
        }

        /// <summary>
        /// The six action items must stay in this order, because processActionToComboBoxItemIndex
        /// and comboBoxItemIndexToProcessAction translate between actions and positions in this
        /// list. isColorPickerVisible also compares the selected value against the second item's
        /// text.
        /// </summary>
        private void applyLanguage()
        {
            this.labelAction.Text = ui.lblAction;
            comboBoxAction.Items.Clear();
            comboBoxAction.Items.AddRange(new object[] {
                ui.cmbActionItems1, 
                ui.cmbActionItems2, 
                ui.cmbActionItems3,
                ui.cmbActionItems4,
                ui.cmbActionItems5,
                ui.cmbActionItems6
            });
            this.comboBoxAction.Text = ui.cmbActionItems1;

            this.checkBoxIgnoreEmptyValues.Text = ui.cbIgnoreEmptyValues;
            this.checkBoxIgnoreExtraSpaces.Text = ui.cbIgnoreExtraSpaces;
            this.checkBoxDataRangeHasHeader.Text = ui.cbDataRangeHasHeader;

            this.tableColumnNames.Caption = ui.NamesColumn;
            this.tableColumnFirstRowData.Caption = ui.FirstRowDataColumn;

            this.buttonAutoSelect.Text = ui.btnAutoSelect;
            this.buttonUnselectAll.Text = ui.btnUnselectAll;

            this.checkBoxBackup.Text = ui.cbQuickRemove_CreateBackupWorksheet;
            this.checkBoxCaseSensitive.Text = ui.cbCaseSensitive;
        }

        /// <summary>
        /// Lays the option checkboxes out as a chain to the right of the header checkbox, all on
        /// the Y of the empty-values checkbox. Each box starts at the previous box's Right plus a
        /// DPI-scaled gap. A gap of 0 or less falls back to 16, so the default call and
        /// RefreshCheckBoxeLocations(16) give the same layout.
        /// </summary>
        private void RefreshCheckBoxeLocations(int indent=0) 
        {
            int dynamicIndent = 16;
            if (indent > 0) dynamicIndent = indent;
            this.checkBoxIgnoreEmptyValues.Location = new Point(this.checkBoxDataRangeHasHeader.Right + DPIUtils.GetDPISize(dynamicIndent, base.DPI), this.checkBoxIgnoreEmptyValues.Location.Y);
            this.checkBoxIgnoreExtraSpaces.Location = new Point(this.checkBoxIgnoreEmptyValues.Right + DPIUtils.GetDPISize(dynamicIndent, base.DPI), this.checkBoxIgnoreEmptyValues.Location.Y);
            this.checkBoxCaseSensitive.Location = new Point(this.checkBoxIgnoreExtraSpaces.Right + DPIUtils.GetDPISize(dynamicIndent, base.DPI), this.checkBoxIgnoreEmptyValues.Location.Y);
        }

        /// <summary>
        /// The tree height is fixed at once. Moving the action row and the checkbox chain is posted
        /// to the dispatcher, so it runs later with the control sizes that apply after the DPI
        /// change.
        /// </summary>
        protected override void OnDPIChanged()
        {
            base.OnDPIChanged();
            resizeTree(this.table);

            this.owner.AsyncDispatcher.PostCallback("QuickDuplicatesFormTab.updateColorPicker", (param) =>
            {
                updateColorPicker();
                RefreshCheckBoxeLocations();
            }, null, 20);
        }

        /// <summary>
        /// Copies the backup checkbox's state and its chosen backup action into the shared Options,
        /// where later steps read them.
        /// </summary>
        private void setBackupSettings()
        {
            this.owner.Options.QuickRemove_BackupChecked = this.checkBoxBackup.Checked;
            this.owner.Options.QuickRemove_BackupAction = this.checkBoxBackup.Action;
        }

        private void updateCount()
        {
            // Shows checked and total node counts; FillColumns, node check changes and nothing
            // else here refresh it.
            this.labelSelectedCount.Text = string.Format(ObroVik.AddIns.Templates.Localization.ui.SelectedColumnsFormat, this.table.CheckedNodesCount.ToString(), this.table.Nodes.Count);
        }

        /// <summary>
        /// Compares the displayed value with the localized text of the second action item, so it
        /// depends on applyLanguage having filled the list.
        /// </summary>
        private bool isColorPickerVisible()
        {
            return this.comboBoxAction.Value.ToString() == ui.cmbActionItems2;
        }

        /// <summary>
        /// The action row is right-aligned against the color picker. When the picker shows, the
        /// combo box ends a scaled gap of 6 left of it. When hidden, the combo box takes its place
        /// and ends at the picker's right edge. For example, at a scale where the gap stays 6, the
        /// picker Right of 586 and a combo width of 186 put the hidden-case combo at Left 400. The
        /// label of width 90 then goes to 400 - 90 - 6 = 304.
        /// </summary>
        private void updateColorPicker()
        {
            this.SuspendLayout();
            try
            {
                this.colorPicker.Visible = isColorPickerVisible();
                if (this.colorPicker.Visible)
                    this.comboBoxAction.Location = new Point(this.colorPicker.Left - this.comboBoxAction.Width - DPIUtils.GetDPISize(6, base.DPI), this.comboBoxAction.Location.Y);
                else
                    this.comboBoxAction.Location = new Point(this.colorPicker.Right - this.comboBoxAction.Width, this.comboBoxAction.Location.Y);

                this.labelAction.Location = new Point(this.comboBoxAction.Left - this.labelAction.Width -  DPIUtils.GetDPISize(6, base.DPI) , this.labelAction.Location.Y);

            }
            finally
            {
                this.ResumeLayout();
            }
        }
        
        private void relocateManually()
        {
            // Only at exactly 144 DPI are the header checkbox moved 1 pixel left and the action
            // label 1 pixel up; other DPI values keep their positions.
            if (this.DPI == 144.0f)
            {  
                this.checkBoxDataRangeHasHeader.Location = new Point(this.checkBoxDataRangeHasHeader.Location.X - 1, this.checkBoxDataRangeHasHeader.Location.Y);
                this.labelAction.Location = new Point(this.labelAction.Location.X, this.labelAction.Location.Y - 1);
            }
        }

        /// <summary>
        /// Calls the handler once directly, so a tab that already has a parent is loaded without
        /// waiting for ParentChanged.
        /// </summary>
        internal override void Initialize()
        {
            this.ParentChanged += new EventHandler(this.on_ParentChanged);
            on_ParentChanged(null, null);    
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Backup settings are pushed to Options before the base validation runs.
        /// </summary>
        internal override bool Validate()
        {
            setBackupSettings();
            return base.Validate();
        }

        private void on_Resize(object sender, EventArgs e)
        {
            resizeTree(this.table);
        }

        private void on_ParentChanged(object sender, EventArgs e)
        {
            // A tab removed from its parent is not loaded.
            if (this.Parent == null)
                return;
            
            // Deferred work: hooks the action process events, loads controls from Options and then
            // sets the action index again. Every call adds the event handlers anew, including
            // calls made through RefreshInitializeUserObjetcs.
            this.owner.AsyncDispatcher.PostCallback("QuickDuplicatesFormTab.OnParentChanged", (param) => 
            {
                this.owner.ActionProcess.BeforeStart += new ActionProcess.ActionProcessEvent(this.onActionProcess_BeforeStart);
                this.owner.ActionProcess.ProcessRows += new ActionProcess.ActionProcessEvent(this.onActionProcess_ProcessRows);
                initializeUserObjects();
                this.comboBoxAction.SelectedIndex = processActionToComboBoxItemIndex(this.owner.Options.QuickRemove_ProcessAction);
                this.table.Focus();
            }, null, 20);
        }

        /// <summary>
        /// Reads the active sheet only for the protection check; a protected sheet is handled there
        /// before any control is loaded. The sheet's COM reference is released in finally even when
        /// that check or a later step throws.
        /// </summary>
        private void initializeUserObjects()
        {
         	Worksheet worksheet = null;
            try
            {
                worksheet = (Worksheet)adxExcelUtils.Application.ActiveSheet;
                ObroVik.AddIns.XLDupRemover.Classes.WorksheetHelper.CheckWorksheetIsProtected(worksheet);

                this.comboBoxAction.SelectedIndex = processActionToComboBoxItemIndex(this.owner.Options.QuickRemove_ProcessAction);
                this.colorPicker.Color = this.owner.Options.QuickColor;
                // Must follow the index and color assignments, since the visibility and layout of
                // the action row depend on the selected action.
                updateColorPicker();

                this.checkBoxIgnoreEmptyValues.Checked = owner.Options.SkipEmptyCells;
                this.checkBoxIgnoreExtraSpaces.Checked = owner.Options.IgnoreExtraSpaces;
                this.checkBoxCaseSensitive.Checked = owner.Options.CaseSensitiveMatch;

                this.checkBoxBackup.Checked = this.owner.Options.QuickRemove_BackupChecked;
                this.checkBoxBackup.Action = this.owner.Options.QuickRemove_BackupAction;

                // Any existing column nodes start all checked. The first node is focused when none
                // is.
                if (this.table.Nodes.Count > 0)
                {
                    this.table.CheckAllNodes();
                    if (this.table.FocusedNode == null)
                        this.table.FocusedNode = this.table.FirstNode;
                }
            }
            finally
            {
                if (worksheet != null)
                    Marshal.ReleaseComObject(worksheet);
                worksheet = null;
            }
        }

        private void resizeTree(Table treeList)
        {
            // Limits how tall the auto-sizing table may grow. Its bottom stays a DPI-scaled offset
            // above the parent's bottom edge, leaving room for the action and backup rows.
            treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89 + 12, DPI);
        }

        private void onActionProcess_ProcessRows(ActionProcess Sender)
        {
        }

        internal void RefreshInitializeUserObjetcs()
        {
            on_ParentChanged(null, null);
        }

        /// <summary>
        /// Raises a warning, not an error, in two cases. The first is when the source selection is
        /// invalid or yields no range. The second is when the range lies in an Excel table whose
        /// full A1 local address differs from the selected range, meaning the whole table will be
        /// used. Every COM object taken here is released on all paths.
        /// </summary>
        internal void ValidateRangeExpandedToWholeTable()
        {
            Microsoft.Office.Interop.Excel.Range range = null, r = null;
            try
            {
                range = this.owner.ActionProcess.SourceSSR.Item.GetRange();
                if (owner.selectRangeControllerItemMaster.Valid == false || range == null)
                    throw new EAdxExcelAddinWarning(adxUtils.GetWarningMessage(ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange));
                ListObject listObject = range.ListObject;
                if (listObject != null)
                {
                    String tableRangeAddr = null;
                    r = listObject.Range;
                    if (r != null)
                    {
                        tableRangeAddr = r.get_AddressLocal(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                        // Released and nulled at once, so the finally block does not release it a
                        // second time.
                        Marshal.ReleaseComObject(r);
                        r = null;
                    }
                    Marshal.ReleaseComObject(listObject);
    
                    if (tableRangeAddr != null && tableRangeAddr != range.get_AddressLocal(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing))
                        throw new EAdxExcelAddinWarning(ObroVik.AddIns.XLDupRemover.Localization.messages.msgRangeWillBeExpandedToWholeTable);
                }
            }
            finally
            {
                if (range != null)
                    Marshal.ReleaseComObject(range);
                range = null;

                if (r != null)
                    Marshal.ReleaseComObject(r);
                r = null;
            }
        }

        /// <summary>
        /// With onlyRefreshText and existing nodes, only the two text cells are rewritten by index.
        /// Node order and check state stay as they are, and the table must hold at least as many
        /// nodes as RangeColumns. Otherwise all nodes are rebuilt, each tagged with its ColumnData
        /// for ProcessOptions. The selected-count label is updated in either case.
        /// </summary>
        internal void FillColumns(bool onlyRefreshText)
        {
            this.table.BeginLoadNodes();
            try
            {
                if (onlyRefreshText && this.table.Nodes.Count > 0)
                {
                    for (int i = 0; i < this.owner.ActionProcess.SourceSSR.RangeColumns.Count; i++)
                    {
                        TableNode node = this.table.Nodes[i];
                        node.SetValue(this.tableColumnNames, this.owner.ActionProcess.SourceSSR.RangeColumns[i].Name);
                        node.SetValue(this.tableColumnFirstRowData, this.owner.ActionProcess.SourceSSR.RangeColumns[i].FirstCellContent);
                    }
                }
                else
                {
                    this.table.Nodes.Clear();
                    for (int j = 0; j < this.owner.ActionProcess.SourceSSR.RangeColumns.Count; j++)
                    {
                        TableNode item = this.table.Nodes.Add(false, new object[] { string.Empty, string.Empty });
                        item.SetValue(this.tableColumnNames, this.owner.ActionProcess.SourceSSR.RangeColumns[j].Name);
                        item.SetValue(this.tableColumnFirstRowData, this.owner.ActionProcess.SourceSSR.RangeColumns[j].FirstCellContent);
                        item.Tag = this.owner.ActionProcess.SourceSSR.RangeColumns[j];
                    }
                }
            }
            finally
            {
                this.table.EndLoadNodes();
                this.updateCount();
            }
        }

        private void onActionProcess_BeforeStart(ActionProcess Sender)
        {
            ShowProgressBar(true);
        }

        /// <summary>
        /// Locks the tab during a run: key preview on the owner is turned off, and the editable
        /// controls are disabled or hidden. The color picker comes back after the run only if the
        /// color action is still selected.
        /// </summary>
        internal void ShowProgressBar(bool show)
        {
            this.owner.KeyPreview = !show;

            this.checkBoxDataRangeHasHeader.Enabled = !show;
            this.comboBoxAction.Enabled = !show;
            this.colorPicker.Enabled = !show;
            this.table.Enabled = !show;
            this.buttonAutoSelect.Enabled = !show;
            this.buttonUnselectAll.Enabled = !show;

            this.labelAction.Visible = !show;
            this.comboBoxAction.Visible = !show;
            this.colorPicker.Visible = !show && isColorPickerVisible();
            this.checkBoxIgnoreEmptyValues.Visible = !show;
            this.buttonAutoSelect.Visible = !show;
            this.buttonUnselectAll.Visible = !show;
        }

        /// <summary>
        /// The checks run in a set order. The key-column count comes first, then the data range
        /// must be a single area with at least 2 rows; each check throws a warning and stops the
        /// method. Only after that are KeyColumns rebuilt from the checked nodes in table order and
        /// the options written. IgnoreExtraSpaces is not written here, because its checkbox handler
        /// keeps it current.
        /// </summary>
        internal void ProcessOptions()
        {
            this.checkKeyColumnsSelectedCount();

            Microsoft.Office.Interop.Excel.Range range = null;
            try
            {
                range = this.owner.ActionProcess.SourceSSR.Item.GetDataRange();
                if (adxRangeUtils.RangeAreasCount(range) > 1)
                    throw new EAdxExcelAddinWarning(messages.msgWarningRangeIsNotValid);
                if (adxRangeUtils.RowsCount(range) < 2)
                    throw new EAdxExcelAddinWarning(messages.msgWarningRangeWithDataLeast2RowsWithoutHeader);
            }
            finally
            {
                if (range != null)
                    Marshal.ReleaseComObject(range);
                range = null;
            }

            this.owner.ActionProcess.SourceSSR.KeyColumns.Clear();
            foreach (TableNode node in this.table.Nodes)
            {
                ColumnData tag = (ColumnData)node.Tag;
                if (node.Checked)
                {
                    this.owner.ActionProcess.SourceSSR.KeyColumns.Add(tag);
                }
            }

            owner.Options.SkipEmptyCells = checkBoxIgnoreEmptyValues.Checked;
            owner.Options.CaseSensitiveMatch = checkBoxCaseSensitive.Checked;
            owner.Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
            owner.Options.SearchSingleRange = true;
            this.owner.Options.QuickColor = this.colorPicker.Color;
            this.owner.Options.QuickRemove_ProcessAction = comboBoxItemIndexToProcessAction(this.comboBoxAction.SelectedIndex);
            this.owner.Options.QuickRemove_BackupChecked = this.checkBoxBackup.Checked;
        }

        /// <summary>
        /// Inverse of comboBoxItemIndexToProcessAction; for example daColor maps to 1 and back.
        /// Actions outside the six listed raise an add-in error carrying the numeric value.
        /// </summary>
        private static int processActionToComboBoxItemIndex(ProcessAction AProcessAction)
        {
            switch (AProcessAction)
            {
                case ProcessAction.daDelete: return 0;
                case ProcessAction.daColor: return 1;
                case ProcessAction.daSelect: return 2;
                case ProcessAction.daAddStatusColumn: return 3;
                case ProcessAction.daCopy: return 4;
                case ProcessAction.daMove: return 5;
                default: throw new EAdxExcelAddinError(string.Format(messages.msgErrorIncorrectActionType, (int)AProcessAction));
            }
        }

        /// <summary>
        /// Any index outside 0 to 5, such as -1 when nothing is selected, raises an add-in error
        /// carrying that index.
        /// </summary>
        private static ProcessAction comboBoxItemIndexToProcessAction(int AItemIndex)
        {
            switch (AItemIndex)
            {
                case 0: return ProcessAction.daDelete;
                case 1: return ProcessAction.daColor;
                case 2: return ProcessAction.daSelect;
                case 3: return ProcessAction.daAddStatusColumn;
                case 4: return ProcessAction.daCopy;
                case 5: return ProcessAction.daMove;
                default: throw new EAdxExcelAddinError(string.Format(messages.msgErrorIncorrectItemIndexForActionType, AItemIndex));
            }
        }

        /// <summary>
        /// At least one key column must be checked. The upper limit depends on the Excel version
        /// and on Options.IgnoreExtraSpaces. With appVersion 12 or above the limit is 400, or 200
        /// when extra spaces are ignored; below 12 it is 80 or 40. For example, 250 checked columns
        /// with extra spaces ignored on version 12 exceed 200 by 50. Those numbers fill the
        /// warning.
        /// </summary>
        private void checkKeyColumnsSelectedCount()
        {
            int checkedNodesCount = this.table.CheckedNodesCount;
            if (checkedNodesCount < 1)
                throw new EAdxExcelAddinWarning(messages.msgWarningNoKeyColumnsSelect);

            int excel07KeyColumnsMinimum, excelOldKeyColumnsMinimum;
            if ((int)adxExcelUtils.Application.appVersion >= 12)
            {
                excel07KeyColumnsMinimum = 400;
                excelOldKeyColumnsMinimum = 200;
            }
            else
            {
                excel07KeyColumnsMinimum = 80;
                excelOldKeyColumnsMinimum = 40;
            }

            int keyColumnsMaximum;
            if (this.owner.Options.IgnoreExtraSpaces)
                keyColumnsMaximum = excelOldKeyColumnsMinimum;
            else
                keyColumnsMaximum = excel07KeyColumnsMinimum;

            if (checkedNodesCount > keyColumnsMaximum)
                throw new EDRETooManyKeyColumnsWarning(string.Format(messages.msgTooManykeyColumnsWarning, new object[] { checkedNodesCount, AddinManager.CaptionProductNameShort, keyColumnsMaximum, checkedNodesCount - keyColumnsMaximum }));

        }
        /// <summary>
        /// Checks every node; the per-node check events keep the count label current.
        /// </summary>
        private void onButtonAutoSelect_Click(object sender, EventArgs e)
        {
            this.table.CheckAllNodes();
        }

        private void onButtonUnselectAll_Click(object sender, EventArgs e)
        {
            this.table.UncheckAllNodes();
        }

        private void onCheckBoxBackup_SettingsChanged(object sender, EventArgs e)
        {
            setBackupSettings();
        }

        private void onTable_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            this.updateCount();
        }

        private void onComboBoxAction_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            updateColorPicker();
        }
        private void checkBoxCaseSensitive_CheckedChanged(object sender, EventArgs e)
        {
            this.owner.Options.CaseSensitiveMatch = this.checkBoxCaseSensitive.Checked;
        }

        /// <summary>
        /// Keeps Options.IgnoreExtraSpaces current on each click, which is what
        /// checkKeyColumnsSelectedCount reads to pick its limit.
        /// </summary>
        private void checkBoxIgnoreExtraSpaces_CheckedChanged(object sender, EventArgs e)
        {
            this.owner.Options.IgnoreExtraSpaces = this.checkBoxIgnoreExtraSpaces.Checked;
        }

        /// <summary>
        /// Re-chains the option checkboxes whenever the header checkbox changes width. While that
        /// checkbox is in edit mode the gap shrinks from 16 to 5.
        /// </summary>
        private void checkBoxDataRangeHasHeader_SizeChanged(object sender, EventArgs e)
        {
            if (this.checkBoxDataRangeHasHeader.IsEditMode)
                RefreshCheckBoxeLocations(5);
            else
                RefreshCheckBoxeLocations();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout expressed at 96 DPI and scaled by DPI mode. The action items loaded from
        /// resources here are replaced by the localized list in applyLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickDuplicatesFormTab));
            this.labelAction = new ObroVik.AddIns.AdxControls.Label();
            this.comboBoxAction = new ObroVik.AddIns.AdxControls.ComboBox();
            this.checkBoxIgnoreEmptyValues = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxDataRangeHasHeader = new ObroVik.AddIns.AdxControls.CheckBoxHeaderRows();
            this.table = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnNames = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnFirstRowData = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonUnselectAll = new ObroVik.AddIns.AdxControls.Button();
            this.buttonAutoSelect = new ObroVik.AddIns.AdxControls.Button();
            this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
            this.labelSelectedCount = new ObroVik.AddIns.AdxControls.Label();
            this.colorPicker = new ObroVik.AddIns.AdxControls.ColorPicker();
            this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxIgnoreExtraSpaces = new ObroVik.AddIns.AdxControls.CheckBox();
            this.SuspendLayout();
            // 
            // labelAction
            // 
            this.labelAction.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelAction.AutoSize = true;
            this.labelAction.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelAction.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelAction.Location = new Point(251, 373);
            this.labelAction.Name = "labelAction";
            this.labelAction.Size = new System.Drawing.Size(90, 15);
            this.labelAction.TabIndex = 25;
            this.labelAction.Text = "Select the action:";
            // 
            // comboBoxAction
            // 
            this.comboBoxAction.AllowOnlyNumbers = false;
            this.comboBoxAction.AllowPopupWhenTextChanged = true;
            this.comboBoxAction.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.comboBoxAction.AutoResetErrorMode = true;
            this.comboBoxAction.DescriptionWidthPercent = 65;
            this.comboBoxAction.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.comboBoxAction.IsDropDown = true;
            this.comboBoxAction.IsSymbolsTyping = false;
            this.comboBoxAction.Items = (System.Collections.Generic.List<object>)resources.GetObject("comboBoxAction.Items");
            this.comboBoxAction.Location = new Point(347, 369);
            this.comboBoxAction.MaxLength = 32767;
            this.comboBoxAction.MaxPopupItemsCount = 10;
            this.comboBoxAction.Name = "comboBoxAction";
            this.comboBoxAction.PasswordChar = '\0';
            this.comboBoxAction.Placeholder = null;
            this.comboBoxAction.SelectedIndex = 0;
            this.comboBoxAction.ShowDropButton = true;
            this.comboBoxAction.Size = new System.Drawing.Size(186, 24);
            this.comboBoxAction.TabIndex = 42;
            this.comboBoxAction.Text = "Delete duplicates";
            this.comboBoxAction.UseDefaultStyle = true;
            this.comboBoxAction.Value = "Delete duplicates";
            this.comboBoxAction.SelectedIndexChanged += new EventHandler(this.onComboBoxAction_SelectedIndexChanged);
            // 
            // checkBoxIgnoreEmptyValues
            // 
            this.checkBoxIgnoreEmptyValues.AutoSize = true;
            this.checkBoxIgnoreEmptyValues.Location = new Point(241, 24);
            this.checkBoxIgnoreEmptyValues.Name = "checkBoxIgnoreEmptyValues";
            this.checkBoxIgnoreEmptyValues.Size = new System.Drawing.Size(106, 19);
            this.checkBoxIgnoreEmptyValues.TabIndex = 21;
            this.checkBoxIgnoreEmptyValues.Text = "Skip empty cells";
            this.checkBoxIgnoreEmptyValues.UseDefaultStyle = true;
            // 
            // checkBoxDataRangeHasHeader
            // 
            this.checkBoxDataRangeHasHeader.CustomText = false;
            this.checkBoxDataRangeHasHeader.Location = new Point(17, 22);
            this.checkBoxDataRangeHasHeader.Margin = new Padding(0);
            this.checkBoxDataRangeHasHeader.MaxRowsCount = int.MaxValue;
            this.checkBoxDataRangeHasHeader.Name = "checkBoxDataRangeHasHeader";
            this.checkBoxDataRangeHasHeader.RowsCount = 0;
            this.checkBoxDataRangeHasHeader.Size = new System.Drawing.Size(163, 24);
            this.checkBoxDataRangeHasHeader.TabIndex = 20;
            this.checkBoxDataRangeHasHeader.TableName = null;
            this.checkBoxDataRangeHasHeader.Text = "&My table has headers";
            this.checkBoxDataRangeHasHeader.SizeChanged += new EventHandler(this.checkBoxDataRangeHasHeader_SizeChanged);
            // 
            // table
            // 
            this.table.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.table.AutoHeight = true;
            this.table.AutoHeightMaxValue = 0;
            this.table.ColumnHeadersVisible = true;
            this.table.Columns.Add(this.tableColumnNames);
            this.table.Columns.Add(this.tableColumnFirstRowData);
            this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
            this.table.HeaderCheckState = CheckState.Unchecked;
            this.table.HighlightCheckedNode = false;
            this.table.HighlightedText = null;
            this.table.Location = new Point(18, 66);
            this.table.MultiSelect = false;
            this.table.Name = "table";
            this.table.ShowCheckboxes = true;
            this.table.Size = new System.Drawing.Size(568, 26);
            this.table.TabIndex = 30;
            this.table.UseDefaultStyle = true;
            this.table.NodeCheckedChanged += new TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
            // 
            // tableColumnNames
            // 
            this.tableColumnNames.AllowHighlightText = true;
            this.tableColumnNames.AllowSort = false;
            this.tableColumnNames.Caption = "Columns";
            this.tableColumnNames.Checked = false;
            this.tableColumnNames.CheckState = CheckState.Unchecked;
            this.tableColumnNames.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnNames.FieldName = "Columns";
            this.tableColumnNames.Fixed = false;
            this.tableColumnNames.FullSizeButtons = false;
            this.tableColumnNames.Image = null;
            this.tableColumnNames.ImageSprite = null;
            this.tableColumnNames.Items = (System.Collections.Generic.List<object>)resources.GetObject("tableColumnNames.Items");
            this.tableColumnNames.MaxPopupItemsCount = 10;
            this.tableColumnNames.MinimumWidth = 5;
            this.tableColumnNames.NullValue = "";
            this.tableColumnNames.ShowHeaderCheckBox = false;
            this.tableColumnNames.SortOrder = SortOrder.None;
            this.tableColumnNames.TextAlign = ContentAlignment.MiddleLeft;
            this.tableColumnNames.Visible = true;
            this.tableColumnNames.Width = 307;
            // 
            // tableColumnFirstRowData
            // 
            this.tableColumnFirstRowData.AllowHighlightText = true;
            this.tableColumnFirstRowData.AllowSort = false;
            this.tableColumnFirstRowData.Caption = "1st row content";
            this.tableColumnFirstRowData.Checked = false;
            this.tableColumnFirstRowData.CheckState = CheckState.Unchecked;
            this.tableColumnFirstRowData.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnFirstRowData.FieldName = "1st row content";
            this.tableColumnFirstRowData.Fixed = false;
            this.tableColumnFirstRowData.FullSizeButtons = false;
            this.tableColumnFirstRowData.Image = null;
            this.tableColumnFirstRowData.ImageSprite = null;
            this.tableColumnFirstRowData.Items = (System.Collections.Generic.List<object>)resources.GetObject("tableColumnFirstRowData.Items");
            this.tableColumnFirstRowData.MaxPopupItemsCount = 10;
            this.tableColumnFirstRowData.MinimumWidth = 5;
            this.tableColumnFirstRowData.NullValue = "";
            this.tableColumnFirstRowData.ShowHeaderCheckBox = false;
            this.tableColumnFirstRowData.SortOrder = SortOrder.None;
            this.tableColumnFirstRowData.TextAlign = ContentAlignment.MiddleLeft;
            this.tableColumnFirstRowData.Visible = true;
            this.tableColumnFirstRowData.Width = 183;
            // 
            // buttonUnselectAll
            // 
            this.buttonUnselectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonUnselectAll.Badge = -1;
            this.buttonUnselectAll.BadgeImage = null;
            this.buttonUnselectAll.BadgePaddings = new Padding(0);
            this.buttonUnselectAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
            this.buttonUnselectAll.DisabledBadgeImage = null;
            this.buttonUnselectAll.DisabledImage = null;
            this.buttonUnselectAll.DisabledImageSprite = null;
            this.buttonUnselectAll.DisableTableStyle = false;
            this.buttonUnselectAll.Image = null;
            this.buttonUnselectAll.ImageSprite = null;
            this.buttonUnselectAll.Location = new Point(124, 369);
            this.buttonUnselectAll.Name = "buttonUnselectAll";
            this.buttonUnselectAll.Size = new System.Drawing.Size(100, 24);
            this.buttonUnselectAll.TabIndex = 41;
            this.buttonUnselectAll.Text = "Unselect All";
            this.buttonUnselectAll.WithArrow = false;
            this.buttonUnselectAll.Click += new EventHandler(this.onButtonUnselectAll_Click);
            // 
            // buttonAutoSelect
            // 
            this.buttonAutoSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonAutoSelect.Badge = -1;
            this.buttonAutoSelect.BadgeImage = null;
            this.buttonAutoSelect.BadgePaddings = new Padding(0);
            this.buttonAutoSelect.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
            this.buttonAutoSelect.DisabledBadgeImage = null;
            this.buttonAutoSelect.DisabledImage = null;
            this.buttonAutoSelect.DisabledImageSprite = null;
            this.buttonAutoSelect.DisableTableStyle = false;
            this.buttonAutoSelect.Image = null;
            this.buttonAutoSelect.ImageSprite = null;
            this.buttonAutoSelect.Location = new Point(18, 369);
            this.buttonAutoSelect.Name = "buttonAutoSelect";
            this.buttonAutoSelect.Size = new System.Drawing.Size(100, 24);
            this.buttonAutoSelect.TabIndex = 40;
            this.buttonAutoSelect.Text = "Auto Select";
            this.buttonAutoSelect.WithArrow = false;
            this.buttonAutoSelect.Click += new EventHandler(this.onButtonAutoSelect_Click);
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.Worksheet;
            this.checkBoxBackup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBoxBackup.Checked = false;
            this.checkBoxBackup.EnableWorkbookAutoBackup = true;
            this.checkBoxBackup.Location = new Point(19, 403);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
            this.checkBoxBackup.TabIndex = 50;
            this.checkBoxBackup.Text = "Backup";
            this.checkBoxBackup.SettingsChanged += new EventHandler(this.onCheckBoxBackup_SettingsChanged);
            // 
            // labelSelectedCount
            // 
            this.labelSelectedCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelSelectedCount.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelSelectedCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelSelectedCount.Location = new Point(415, 404);
            this.labelSelectedCount.MinimumSize = new System.Drawing.Size(22, 0);
            this.labelSelectedCount.Name = "labelSelectedCount";
            this.labelSelectedCount.Size = new System.Drawing.Size(171, 19);
            this.labelSelectedCount.TabIndex = 30;
            this.labelSelectedCount.Text = "Selected columns: 0";
            this.labelSelectedCount.TextAlign = ContentAlignment.TopRight;
            // 
            // colorPicker
            // 
            this.colorPicker.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.colorPicker.Color = System.Drawing.Color.Empty;
            this.colorPicker.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.colorPicker.Location = new Point(535, 369);
            this.colorPicker.Name = "colorPicker";
            this.colorPicker.RGBString = "";
            this.colorPicker.Size = new System.Drawing.Size(51, 24);
            this.colorPicker.TabIndex = 43;
            this.colorPicker.UseDefaultStyle = true;
            // 
            // checkBoxCaseSensitive
            // 
            this.checkBoxCaseSensitive.AutoSize = true;
            this.checkBoxCaseSensitive.Location = new Point(392, 24);
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(133, 19);
            this.checkBoxCaseSensitive.TabIndex = 23;
            this.checkBoxCaseSensitive.Text = "Case-sensitive match";
            this.checkBoxCaseSensitive.UseDefaultStyle = true;
            // 
            // checkBoxIgnoreExtraSpaces
            // 
            this.checkBoxIgnoreExtraSpaces.AutoSize = true;
            this.checkBoxIgnoreExtraSpaces.Location = new Point(362, 41);
            this.checkBoxIgnoreExtraSpaces.Name = "checkBoxIgnoreExtraSpaces";
            this.checkBoxIgnoreExtraSpaces.Size = new System.Drawing.Size(123, 19);
            this.checkBoxIgnoreExtraSpaces.TabIndex = 22;
            this.checkBoxIgnoreExtraSpaces.Text = "Ignore Extra Spaces";
            this.checkBoxIgnoreExtraSpaces.UseDefaultStyle = true;
            this.checkBoxIgnoreExtraSpaces.CheckedChanged += new EventHandler(this.checkBoxIgnoreExtraSpaces_CheckedChanged);
            // 
            // QuickDuplicatesFormTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.checkBoxIgnoreExtraSpaces);
            this.Controls.Add(this.colorPicker);
            this.Controls.Add(this.labelSelectedCount);
            this.Controls.Add(this.checkBoxBackup);
            this.Controls.Add(this.buttonUnselectAll);
            this.Controls.Add(this.buttonAutoSelect);
            this.Controls.Add(this.labelAction);
            this.Controls.Add(this.comboBoxAction);
            this.Controls.Add(this.checkBoxIgnoreEmptyValues);
            this.Controls.Add(this.checkBoxDataRangeHasHeader);
            this.Controls.Add(this.checkBoxCaseSensitive);
            this.Controls.Add(this.table);
            this.Name = "QuickDuplicatesFormTab";
            this.Resize += new EventHandler(this.on_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
