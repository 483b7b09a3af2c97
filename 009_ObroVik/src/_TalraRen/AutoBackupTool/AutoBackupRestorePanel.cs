/*
 * Lists the automatic backup copies recorded for one backup id in a table, and lets the user
 * expand from one copy to all of them. AsyncLoadBackups stores the id and posts a call to
 * LoadBackups through the dispatcher. LoadBackups fetches the copies, fills the table, and hides
 * the owner when there are none. It then calls changeSizes, which places the workbook label, the
 * table and the "see all" link using offsets scaled to the current DPI. The ShowAllBackups flag is
 * shared by loading, layout and the owner's action-button wiring. Owner must be set before any
 * load or toggle, because those paths dereference it without checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;

namespace _TalraRen.AutoBackupTool
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AutoBackupRestorePanel : UserControl
    {
        /// <summary>
        /// Holds the full result of the last load whichever mode is shown, so its count reflects
        /// every copy rather than the visible rows; it stays null until the first load.
        /// </summary>
        public List<BackupCopy> backupList;
        /// <summary>
        /// Backing field read by loading, layout and button wiring; LoadBackups writes it directly,
        /// because going through the property setter would start another load.
        /// </summary>
        private bool showAllBackups;
        private System.ComponentModel.IContainer components;
        public ObroVik.AddIns.AdxControls.Panel controlsPanel;
        private TableColumn tableColumnTime;
        private TableColumn tableColumnOperation;
        public Table table;
        private TableColumn tableColumnId;
        public ObroVik.AddIns.AdxControls.Button buttonRestore;
        public ObroVik.AddIns.AdxControls.LinkLabel linkLabelSeeAllBackups;
        private ObroVik.AddIns.AdxControls.Button buttonOpenBackup;
        private ObroVik.AddIns.AdxControls.Label labelWorkbookName;

        /// <summary>
        /// -1 marks "not set", and the DPI getter then falls back to the system value from
        /// DPIUtils.
        /// </summary>
        private int dpi = -1;
        private string workbookName = string.Empty;
        private string backupId = string.Empty;
        /// <summary>
        /// Used by AsyncLoadBackups to run LoadBackups later instead of inside the caller's call.
        /// </summary>
        private AdxHelper.AsyncDispatcher dispatcher = new AdxHelper.AsyncDispatcher();

        public AutoBackupRestorePanel()
        {
            ObroVik.AddIns.Common.adxUtils.Fix9728ToShowToolTip(this);

            InitializeComponent();
            buttonOpenBackup.ImageSprite = DPISprites.Browse;
            applyLanguage();

            // Runs after InitializeComponent and applyLanguage, so the controls it repositions
            // already exist and carry their final texts.
            DPIUtils.RelocateDPIManually(this, true);
        }

        private void applyLanguage()
        {
            Text = Localization.ui.AutoBackupPanelCaption;
            buttonOpenBackup.SetTooltip(Localization.ui.OpenBackupButtonToolTip);
            buttonRestore.Text = Localization.ui.RestoreButtonCaption;
            tableColumnTime.Caption = Localization.ui.DateTimeColumnCaption;
            tableColumnOperation.Caption = Localization.ui.BeforeOperationColumnCaption;
            linkLabelSeeAllBackups.Text = Localization.ui.SeeAllBackupsText;
            linkLabelSeeAllBackups.SetTooltip(Localization.ui.SeeAllBackupsToolTip);
        }

        [System.ComponentModel.Browsable(false)]
        public int DPI
        {
            get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
            set
            {
                // Skipping an unchanged value avoids a full relayout through changeSizes.
                if (dpi == value)
                    return;

                dpi = value;

                changeSizes();
            }
        }

        public string WorkbookName
        {
            get { return workbookName; }
            set
            {
                workbookName = value;
                SetLabelWorkbookName();
            }
        }

        public void SetLabelWorkbookName()
        {
            BaseStyle blueTitleLabelStyle = StyleSet.Instance.BlueTitleLabel;
            var labelFont = blueTitleLabelStyle.GetFont(ControlState.Normal, this.DPI);

            // An empty name or a missing style font leaves the label's current text untouched.
            // Otherwise the quoted name is cut to the label width minus 5; for example, a 324-wide
            // label truncates "\"Book1.xlsx\"" to fit 319 at the current DPI.
            if (workbookName.Length > 0 && labelFont != null)
            {
                this.labelWorkbookName.Text = Utils.TruncateText(string.Format("\"{0}\"", workbookName), this.labelWorkbookName.Width - 5, labelFont, this.DPI);
            }
        }

        public string BackupId
        {
            get { return backupId; }
        }

        public void AsyncLoadBackups(string backupId)
        {
            this.backupId = backupId;
            // The id is stored at once, so BackupId already reports the request before the posted
            // load runs; the callback gets the id back as its state object and converts it to a
            // string.
            dispatcher.PostCallback(o => LoadBackups(Convert.ToString(o)), backupId, 50);
        }

        public void LoadBackups(string backupId)
        {
            this.backupId = backupId;
            LoadBackups();
        }

        public void LoadBackups()
        {
            // Layout is suspended while nodes are cleared and re-added, and the finally block
            // resumes it even if fetching the copies throws.
            SuspendLayout();
            try
            {
                table.Nodes.Clear();

                // The whole list is fetched even in collapsed mode, so the count checks below see
                // every copy and not only the one shown.
                backupList = AutoBackup.GetBackupCopies(this.backupId, true); //get the entire list

                // The null-conditional test is false for both a null and an empty list, so neither
                // adds any node.
                if (backupList?.Count > 0)
                {
                    if (ShowAllBackups)
                    {
                        //add all backups
                        foreach (var backup in this.backupList)
                            this.AddNode(backup);
                    }
                    else
                        //show only the last one
                    {
                        // In collapsed mode only the first copy of the list becomes a row.
                        var firstBackUp = backupList.FirstOrDefault();
                        if (firstBackUp != null)
                            this.AddNode(firstBackUp);
                    }
                }
            }
            finally
            {
                ResumeLayout();
            }

            // No copies: the id is unregistered and the owner hidden, and layout is skipped since
            // there is nothing to size.
            if (backupList.Count == 0)
            {
                owner.UnRegisterBackupID(this.BackupId); // Unregister to show "Nothing to restore"
                owner.Hide();
                return;
            }

            // With exactly one copy there is nothing to expand, so expanded mode is forced on the
            // field. changeSizes then hides the link, and the restore button is re-anchored to the
            // table.
            if (backupList.Count() == 1)
            {
                this.showAllBackups = true;
                UpdateMainTemplateActionButton();
            }

            changeSizes();

            // Runs after changeSizes so the owner's scroll area uses the final table height.
            Owner.mainTemplate.UpdateAutoScrollSize();
        }

        public void AddNode(ObroVik.AddIns.Common.BackupCopy backupCopy)
        {
            // The keys passed to SetValue must match the columns' FieldName values set in
            // InitializeComponent; "ID" feeds a hidden column.
            TableNode newRow = table.Nodes.Add();
            newRow.SetValue("OperationName", backupCopy.GetOperationCaption());
            newRow.SetValue("CreationTime", backupCopy.GetCreationTimeCaption());
            newRow.SetValue("ID", backupCopy.GetButtonID());
        }

        public bool ShowAllBackups
        {
            //false - show only the last backup 
            // true - obtain and show all backups 
            get { return showAllBackups; }
            // Every assignment reloads, even when the value is unchanged. The order is reload,
            // then button wiring, then sizes, so the layout sees the new rows.
            set
            {
                showAllBackups = value;
                LoadBackups(this.backupId);
                UpdateMainTemplateActionButton();
                changeSizes();
            }
        }

        /// <summary>
        /// Pixel offsets are passed through DPIUtils.GetDPISize for the current DPI. Positions flow
        /// top-down: label, then table below it, then the link below the table.
        /// </summary>
        private void changeSizes()
        {
            try
            {
                SuspendLayout();

                if (Owner != null)
                    Owner.mainTemplate.UpdateAutoScrollSize();

                // control sizes:            
                int Y_Offset_ToFileList = DPIUtils.GetDPISize(10, this.DPI);             // size between panel-top and fileName label
                int X_Offset_FileNameLable_FromPanelBorder = DPIUtils.GetDPISize(13, DPI); // size from panel border to fileName label          
                int X_Offset_TableFromPanelBorder = DPIUtils.GetDPISize(12, DPI);         // size from panel border to TABLE                
                
                int X_Area_Button_MoveRight = DPIUtils.GetDPISize(12, DPI);
                              
                int sizeBetweenButtons_on_VerticalPanel = DPIUtils.GetDPISize(19, DPI);   // size between buttons on panel
                int sizeBetweenButtons_lines_on_Panel_Empty = DPIUtils.GetDPISize(19, DPI); // size between buttons lines on panel if no buttons are added. Used if panel is empty   

                int sizeTop_on_VerticalPanel = DPIUtils.GetDPISize(24, DPI);             // size between panel-top and backupText
                int sizeTop_FileName = DPIUtils.GetDPISize(9, DPI);             // size between panel-top and backupText
                int sizeBottom_on_VerticalPanel = DPIUtils.GetDPISize(21, DPI);          // size between buttons on panel                
                int sizeUpDown_from_LastButton_to_PanelBottom = DPIUtils.GetDPISize(24, DPI);  // size between last button and panel-bottom                
                int sizeUpDown_from_LastButton_to_PanelBottom_OpenRestore = DPIUtils.GetDPISize(21, DPI); // size between last button and panel-bottom                            

                int bottomVerticalPanelArea = DPIUtils.GetDPISize(6, DPI); // gap between bottom Mouse icon and buttons on panel
                int dateAndOperationControlHeight = DPIUtils.GetDPISize(24, DPI);

                int rightButtonPanelArea = DPIUtils.GetDPISize(49, DPI);
                int gapBetween_SeeAllBackupsLabelandButtonsPanelBottom = DPIUtils.GetDPISize(6, DPI);

                adxUtils.WriteLine("@@@ changeSizes " + this.Width.ToString(), null);

                labelWorkbookName.Location = new Point(X_Offset_FileNameLable_FromPanelBorder, Y_Offset_ToFileList);
                // The label width leaves the same margin on both sides; for example, a width of
                // 350 with a 13 offset gives 350 - 26 = 324.
                labelWorkbookName.Size = new Size(Width - labelWorkbookName.Location.X * 2, labelWorkbookName.Height);

                this.table.Location = new Point(X_Offset_TableFromPanelBorder, labelWorkbookName.Location.Y + labelWorkbookName.Height + sizeBetweenButtons_on_VerticalPanel);

                int maxTableHeight = 0;

                // The expanded limit reserves the bottom gap twice. The collapsed limit also
                // reserves the link's height and the gap above it. For example, with Height 309,
                // table Y 64 and a gap of 24, the expanded limit is 309 - 64 - 48 = 197.
                if (ShowAllBackups)
                    maxTableHeight = Height - this.table.Location.Y - sizeUpDown_from_LastButton_to_PanelBottom - sizeUpDown_from_LastButton_to_PanelBottom;
                else
                    maxTableHeight = Height - this.table.Location.Y - sizeTop_FileName - this.linkLabelSeeAllBackups.Height - sizeUpDown_from_LastButton_to_PanelBottom - sizeUpDown_from_LastButton_to_PanelBottom;


                if (ShowAllBackups)
                {
                    int tableHeight = 0;
                    // Header height plus one row height per node plus 3; for example, 5 nodes with
                    // row height 24 give header + 120 + 3.
                    int neededTableHeight = this.table.ColumnHeadersHeight + dateAndOperationControlHeight * this.table.Nodes.Count + 3;
                    adxUtils.WriteLine("@@@" + $"@@@ neededTableHeight = {neededTableHeight} maxTableHeight = {maxTableHeight}", null);
                    tableHeight = Math.Min(neededTableHeight, maxTableHeight);

                    // The minimum is applied after the cap, so on a short panel the two-row (or
                    // one-row) floor wins over maxTableHeight.
                    if (this.table.Nodes.Count > 1)
                        tableHeight = Math.Max(tableHeight, this.table.ColumnHeadersHeight + dateAndOperationControlHeight * 2 + 3); // empty row must be visible if apears
                    else
                        tableHeight = Math.Max(tableHeight, this.table.ColumnHeadersHeight + dateAndOperationControlHeight + 3); //show at least 1 row 

                    this.table.Size = new Size(Width - this.table.Location.X - X_Area_Button_MoveRight, tableHeight);
                    this.table.AutoHeight = true;
                    this.table.AutoHeightMaxValue = tableHeight;
                    adxUtils.WriteLine("@@@" + $"@@@ AutoHeightMaxValue = {this.table.AutoHeightMaxValue} tableHeight = {tableHeight}", null);
                }
                else
                {
                    // Collapsed mode always gets a fixed height of two row heights, whatever the
                    // node count.
                    this.table.AutoHeight = true;
                    this.table.Size = new Size(Width - this.table.Location.X - X_Area_Button_MoveRight, dateAndOperationControlHeight * 2);

                    this.table.AutoHeightMaxValue = dateAndOperationControlHeight * 2;
                }

                // In expanded mode the link is hidden and parked at the origin. In collapsed mode
                // it sits just under the table, indented by bottomVerticalPanelArea.
                if (ShowAllBackups)
                {
                    this.linkLabelSeeAllBackups.Visible = false;
                    this.linkLabelSeeAllBackups.Location = new Point(0, 0);
                }
                else
                {
                    this.linkLabelSeeAllBackups.Location = new Point(this.table.Location.X + bottomVerticalPanelArea, this.table.Location.Y + this.table.Height + sizeTop_FileName);
                    this.linkLabelSeeAllBackups.Visible = true;
                }
                
                // The label is re-truncated because its width was just recomputed.
                SetLabelWorkbookName();
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Public handler doing the same relayout as the private SizeChanged handler wired in
        /// InitializeComponent.
        /// </summary>
        public void on_SizeChanged(object sender, EventArgs e)
        {
            this.changeSizes();
        }

        private AutoBackupRestore owner;

        internal AutoBackupRestore Owner
        {
            get { return owner; }
            // Assigning the owner immediately wires its action button, so the value must not be
            // null.
            set
            {
                owner = value;
                this.UpdateMainTemplateActionButton();
            }
        }

        public void UpdateMainTemplateActionButton()
        {
            // Both branches hand over the same button and parent; only the control placed before
            // the button differs, which is the table when expanded and the link when collapsed.
            if (ShowAllBackups)
            {
                owner.mainTemplate.ActionButton = this.buttonRestore; //show all backups                
                owner.mainTemplate.ActionButtonParent = this.controlsPanel;
                owner.mainTemplate.ControlBeforeActionButton = this.table;
            }
            else
            {
                owner.mainTemplate.ActionButton = this.buttonRestore; //show only last backup               
                owner.mainTemplate.ActionButtonParent = this.controlsPanel;
                owner.mainTemplate.ControlBeforeActionButton = this.linkLabelSeeAllBackups;
            }
        }

        private void table_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
        {
            // A click on the operation column's embedded button is forwarded to the owner's open
            // handler, with the owner as sender and no event args.
            if (e.Column == tableColumnOperation)
            {
                Owner.buttonOpen_Click(Owner, null);
            }
        }

        private void table_BeforeDrawNode(object sender, TableDrawNodeEventArgs e)
        {
            if (e.Column == tableColumnOperation)
            {
                var normalStyle = e.Style.GetFont(e.State, this.DPI);
                // Operation-column text is drawn at a smaller 7.5 font size.
                e.Style.ChangeFontSize(7.5f);
            }

            TableNode selectedNode = table.SelectedNode;
            if (e.Column == tableColumnTime)
            {
                // Rows whose index is below the selected row's index are drawn in grey; the
                // selected row and all rows after it use the darker colour.
                if (selectedNode != null && e.Node.Index < selectedNode.Index)
                {
                    e.Style.ChangeForeColor(Color.FromArgb(109, 109, 109));
                }
                else
                {
                    e.Style.ChangeForeColor(Color.FromArgb(33, 33, 33));
                }
            }

            if (e.Column == tableColumnOperation)
            {
                if (selectedNode != null && e.Node.Index < selectedNode.Index)
                {
                    e.Style.ChangeForeColor(Color.FromArgb(109, 109, 109));
                }
                else
                {
                    e.Style.ChangeForeColor(Color.FromArgb(60, 60, 60));
                }
            }
        }

        private void table_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
            // All nodes are repainted, because each row's colour depends on the selected row's
            // index, not just the row that gained or lost focus.
            foreach (var node in table.Nodes)
            {
                table.InvalidateNode(node);
            }
        }

        private void AutoBackupRestorePanel_SizeChanged(object sender, EventArgs e)
        {
            changeSizes();
        }

        private void linkLabelSeeAllBackups_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Toggling through the property rather than the field makes the reload, button wiring
            // and relayout run.
            this.ShowAllBackups = !this.ShowAllBackups;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. The column FieldNames here are the keys AddNode writes, and the
        /// ID column is created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoBackupRestorePanel));
            this.controlsPanel = new ObroVik.AddIns.AdxControls.Panel();
            this.linkLabelSeeAllBackups = new ObroVik.AddIns.AdxControls.LinkLabel();
            this.labelWorkbookName = new ObroVik.AddIns.AdxControls.Label();
            this.buttonRestore = new ObroVik.AddIns.AdxControls.Button();
            this.table = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnTime = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnOperation = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonOpenBackup = new ObroVik.AddIns.AdxControls.Button();
            this.tableColumnId = new ObroVik.AddIns.AdxControls.TableColumn();
            this.controlsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlsPanel
            // 
            this.controlsPanel.Controls.Add(this.linkLabelSeeAllBackups);
            this.controlsPanel.Controls.Add(this.labelWorkbookName);
            this.controlsPanel.Controls.Add(this.buttonRestore);
            this.controlsPanel.Controls.Add(this.table);
            this.controlsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlsPanel.Location = new System.Drawing.Point(0, 0);
            this.controlsPanel.Name = "controlsPanel";
            this.controlsPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Content;
            this.controlsPanel.Size = new System.Drawing.Size(350, 309);
            this.controlsPanel.TabIndex = 0;
            // 
            // linkLabelSeeAllBackups
            // 
            this.linkLabelSeeAllBackups.AutoSize = true;
            this.linkLabelSeeAllBackups.DisabledLinkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.linkLabelSeeAllBackups.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.linkLabelSeeAllBackups.ForeColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.linkLabelSeeAllBackups.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelSeeAllBackups.LinkColor = System.Drawing.Color.FromArgb(51, 102, 153);
            this.linkLabelSeeAllBackups.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.Link;
            this.linkLabelSeeAllBackups.Location = new System.Drawing.Point(26, 112);
            this.linkLabelSeeAllBackups.Name = "linkLabelSeeAllBackups";
            this.linkLabelSeeAllBackups.Size = new System.Drawing.Size(87, 15);
            this.linkLabelSeeAllBackups.TabIndex = 20;
            this.linkLabelSeeAllBackups.TabStop = true;
            this.linkLabelSeeAllBackups.Text = "See all backups";
            this.linkLabelSeeAllBackups.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 102, 153);
            this.linkLabelSeeAllBackups.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSeeAllBackups_LinkClicked);
            // 
            // labelWorkbookName
            // 
            this.labelWorkbookName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.labelWorkbookName.LabelType = ObroVik.AddIns.AdxControls.LabelType.BlueTitle;
            this.labelWorkbookName.Location = new System.Drawing.Point(26, 12);
            this.labelWorkbookName.Name = "labelWorkbookName";
            this.labelWorkbookName.Size = new System.Drawing.Size(31, 30);
            this.labelWorkbookName.TabIndex = 19;
            this.labelWorkbookName.Text = "label1";
            // 
            // buttonRestore
            // 
            this.buttonRestore.Badge = -1;
            this.buttonRestore.BadgeImage = null;
            this.buttonRestore.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonRestore.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Action;
            this.buttonRestore.DisabledBadgeImage = null;
            this.buttonRestore.DisabledImage = null;
            this.buttonRestore.DisabledImageSprite = null;
            this.buttonRestore.DisableTableStyle = false;
            this.buttonRestore.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRestore.Image = null;
            this.buttonRestore.ImageSprite = null;
            this.buttonRestore.Location = new System.Drawing.Point(196, 107);
            this.buttonRestore.Margin = new System.Windows.Forms.Padding(5);
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Size = new System.Drawing.Size(84, 24);
            this.buttonRestore.TabIndex = 17;
            this.buttonRestore.Tag = "30";
            this.buttonRestore.Text = "Restore";
            this.buttonRestore.WithArrow = false;
            // 
            // table
            // 
            this.table.AutoHeightMaxValue = 0;
            this.table.ColumnHeadersVisible = true;
            this.table.Columns.Add(this.tableColumnTime);
            this.table.Columns.Add(this.tableColumnOperation);
            this.table.Columns.Add(this.tableColumnId);
            this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
            this.table.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.table.HighlightedText = null;
            this.table.Location = new System.Drawing.Point(29, 64);
            this.table.MultiSelect = false;
            this.table.Name = "table";
            this.table.ShowBorder = false;
            this.table.ShowRowBorders = false;
            this.table.ShowTooltips = true;
            this.table.Size = new System.Drawing.Size(263, 35);
            this.table.TabIndex = 16;
            this.table.UseDefaultStyle = true;
            this.table.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.table_FocusedNodeChanged);
            this.table.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.table_BeforeDrawNode);
            this.table.ColumnButtonClick += new ObroVik.AddIns.AdxControls.TableNodeButtonClickEventHandler(this.table_ColumnButtonClick);
            // 
            // tableColumnTime
            // 
            this.tableColumnTime.AllowHighlightText = true;
            this.tableColumnTime.AllowSort = false;
            this.tableColumnTime.Caption = "Data/Time";
            this.tableColumnTime.Checked = false;
            this.tableColumnTime.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnTime.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnTime.FieldName = "CreationTime";
            this.tableColumnTime.Fixed = false;
            this.tableColumnTime.FullSizeButtons = false;
            this.tableColumnTime.Image = null;
            this.tableColumnTime.ImageSprite = null;
            this.tableColumnTime.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnTime.Items")));
            this.tableColumnTime.MaxPopupItemsCount = 10;
            this.tableColumnTime.MinimumWidth = 5;
            this.tableColumnTime.NullValue = "";
            this.tableColumnTime.ShowHeaderCheckBox = false;
            this.tableColumnTime.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnTime.Visible = true;
            this.tableColumnTime.Width = 75;
            // 
            // tableColumnOperation
            // 
            this.tableColumnOperation.AllowHighlightText = true;
            this.tableColumnOperation.AllowSort = false;
            this.tableColumnOperation.Buttons.Add(this.buttonOpenBackup);
            this.tableColumnOperation.Caption = "Before operation";
            this.tableColumnOperation.Checked = false;
            this.tableColumnOperation.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnOperation.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnOperation.FieldName = "OperationName";
            this.tableColumnOperation.Fixed = false;
            this.tableColumnOperation.FullSizeButtons = false;
            this.tableColumnOperation.Image = null;
            this.tableColumnOperation.ImageSprite = null;
            this.tableColumnOperation.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnOperation.Items")));
            this.tableColumnOperation.MaxPopupItemsCount = 10;
            this.tableColumnOperation.MinimumWidth = 5;
            this.tableColumnOperation.NullValue = "";
            this.tableColumnOperation.ShowHeaderCheckBox = false;
            this.tableColumnOperation.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnOperation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnOperation.Visible = true;
            this.tableColumnOperation.Width = 75;
            // 
            // buttonOpenBackup
            // 
            this.buttonOpenBackup.Badge = -1;
            this.buttonOpenBackup.BadgeImage = null;
            this.buttonOpenBackup.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonOpenBackup.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Icon;
            this.buttonOpenBackup.DisabledBadgeImage = null;
            this.buttonOpenBackup.DisabledImage = null;
            this.buttonOpenBackup.DisabledImageSprite = null;
            this.buttonOpenBackup.DisableTableStyle = false;
            this.buttonOpenBackup.Image = null;
            this.buttonOpenBackup.ImageSprite = null;
            this.buttonOpenBackup.Location = new System.Drawing.Point(0, 0);
            this.buttonOpenBackup.Name = "buttonOpenBackup";
            this.buttonOpenBackup.Size = new System.Drawing.Size(24, 24);
            this.buttonOpenBackup.TabIndex = 0;
            this.buttonOpenBackup.Text = null;
            this.buttonOpenBackup.UseVisualStyleBackColor = true;
            this.buttonOpenBackup.WithArrow = false;
            // 
            // tableColumnId
            // 
            this.tableColumnId.AllowHighlightText = true;
            this.tableColumnId.AllowSort = false;
            this.tableColumnId.Caption = "";
            this.tableColumnId.Checked = false;
            this.tableColumnId.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnId.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnId.FieldName = "ID";
            this.tableColumnId.Fixed = false;
            this.tableColumnId.FullSizeButtons = false;
            this.tableColumnId.Image = null;
            this.tableColumnId.ImageSprite = null;
            this.tableColumnId.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnId.Items")));
            this.tableColumnId.MaxPopupItemsCount = 10;
            this.tableColumnId.MinimumWidth = 5;
            this.tableColumnId.NullValue = "";
            this.tableColumnId.ShowHeaderCheckBox = false;
            this.tableColumnId.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnId.Visible = false;
            this.tableColumnId.Width = 75;
            // 
            // AutoBackupRestorePanel
            // 
            this.Controls.Add(this.controlsPanel);
            this.Name = "AutoBackupRestorePanel";
            this.Size = new System.Drawing.Size(350, 309);
            this.SizeChanged += new System.EventHandler(this.AutoBackupRestorePanel_SizeChanged);
            this.controlsPanel.ResumeLayout(false);
            this.controlsPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
