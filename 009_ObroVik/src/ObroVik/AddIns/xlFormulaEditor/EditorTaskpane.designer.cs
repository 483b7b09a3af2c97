using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlFormulaEditor {
    public partial class EditorTaskpane : ObroVik.XL.ADXExcelTaskPane
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bottomPanel = new ObroVik.AddIns.AdxControls.BottomPanel();
            this.innerContainer = new ObroVik.AddIns.AdxControls.SimplePanel();
            this.containerEditor = new ObroVik.AddIns.xlFormulaEditor.EditorContainer();
            this.lbNotSupported = new ObroVik.AddIns.AdxControls.Label();
            this.lbCellAddress = new System.Windows.Forms.Label();
            this.containerBottom = new ObroVik.AddIns.AdxControls.SimplePanel();
            this.btnUndo = new ObroVik.AddIns.AdxControls.Button();
            this.btnUpdate = new ObroVik.AddIns.AdxControls.Button();
            this.cbAutoRefresh = new ObroVik.AddIns.AdxControls.CheckBox();
            this.containerTop = new ObroVik.AddIns.AdxControls.SimplePanel();
            this.panel1 = new ObroVik.AddIns.AdxControls.Panel();
            this.btnOptions = new ObroVik.AddIns.AdxControls.Button();
            this.btnCaptureMode = new ObroVik.AddIns.AdxControls.Button();
            this.separator2 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.btnClipboard = new ObroVik.AddIns.AdxControls.Button();
            this.btnFormat = new ObroVik.AddIns.AdxControls.Button();
            this.separator1 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.btnRead = new ObroVik.AddIns.AdxControls.Button();
            this.contextMenuOptions = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextItemStyle1 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemStyle2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.toolTip1 = new ObroVik.AddIns.AdxControls.Tooltip();
            this.innerContainer.SuspendLayout();
            this.containerEditor.SuspendLayout();
            this.containerBottom.SuspendLayout();
            this.containerTop.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenuOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.AdditionalLeftIndent = 0;
            this.bottomPanel.AutoCheckThreatInfo = true;
            this.bottomPanel.BackColor = System.Drawing.Color.Transparent;
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 856);
            this.bottomPanel.Margin = new System.Windows.Forms.Padding(4);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.NeverShowActivateButton = false;
            this.bottomPanel.ShowAboutButton = true;
            this.bottomPanel.ShowActivateButton = false;
            this.bottomPanel.ShowBarMenu = true;
            this.bottomPanel.ShowCollectionHelp = false;
            this.bottomPanel.ShowF1Button = true;
            this.bottomPanel.ShowHelpButton = true;
            this.bottomPanel.ShowHomeButton = false;
            this.bottomPanel.ShowLogoButton = false;
            this.bottomPanel.ShowNoticeButton = false;
            this.bottomPanel.ShowOptionsButton = false;
            this.bottomPanel.ShowSupportButton = true;
            this.bottomPanel.Size = new System.Drawing.Size(592, 86);
            this.bottomPanel.TabIndex = 1;
            this.bottomPanel.ThreadInfoProperties = null;
            // 
            // innerContainer
            // 
            this.innerContainer.Controls.Add(this.containerEditor);
            this.innerContainer.Controls.Add(this.containerBottom);
            this.innerContainer.Controls.Add(this.containerTop);
            this.innerContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerContainer.Location = new System.Drawing.Point(0, 0);
            this.innerContainer.Margin = new System.Windows.Forms.Padding(4);
            this.innerContainer.Name = "innerContainer";
            this.innerContainer.Padding = new System.Windows.Forms.Padding(20);
            this.innerContainer.Size = new System.Drawing.Size(592, 856);
            this.innerContainer.TabIndex = 0;
            this.innerContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.innerContainer_Paint);
            this.innerContainer.Resize += new System.EventHandler(this.innerContainer_Resize);
            // 
            // containerEditor
            // 
            this.containerEditor.Ants = false;
            this.containerEditor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.containerEditor.Controls.Add(this.lbNotSupported);
            this.containerEditor.Controls.Add(this.lbCellAddress);
            this.containerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerEditor.Location = new System.Drawing.Point(20, 108);
            this.containerEditor.Margin = new System.Windows.Forms.Padding(4);
            this.containerEditor.Name = "containerEditor";
            this.containerEditor.Padding = new System.Windows.Forms.Padding(4, 40, 4, 4);
            this.containerEditor.Size = new System.Drawing.Size(552, 636);
            this.containerEditor.TabIndex = 2;
            this.containerEditor.Resize += new System.EventHandler(this.containerEditor_Resize);
            // 
            // lbNotSupported
            // 
            this.lbNotSupported.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbNotSupported.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbNotSupported.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.lbNotSupported.Location = new System.Drawing.Point(24, 96);
            this.lbNotSupported.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbNotSupported.Name = "lbNotSupported";
            this.lbNotSupported.Size = new System.Drawing.Size(472, 178);
            this.lbNotSupported.TabIndex = 1;
            this.lbNotSupported.Text = "Sorry, the Formula Editor is supported starting from Excel 2019 build 11629 and Wi" +
    "ndows 10 1903 build 18362.";
            this.lbNotSupported.Visible = false;
            // 
            // lbCellAddress
            // 
            this.lbCellAddress.AutoSize = true;
            this.lbCellAddress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbCellAddress.ForeColor = System.Drawing.SystemColors.Control;
            this.lbCellAddress.Location = new System.Drawing.Point(232, 2);
            this.lbCellAddress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbCellAddress.Name = "lbCellAddress";
            this.lbCellAddress.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.lbCellAddress.Size = new System.Drawing.Size(82, 32);
            this.lbCellAddress.TabIndex = 0;
            this.lbCellAddress.Text = "D35";
            this.lbCellAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lbCellAddress, "_");
            this.lbCellAddress.Visible = false;
            // 
            // containerBottom
            // 
            this.containerBottom.Controls.Add(this.btnUndo);
            this.containerBottom.Controls.Add(this.btnUpdate);
            this.containerBottom.Controls.Add(this.cbAutoRefresh);
            this.containerBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.containerBottom.Location = new System.Drawing.Point(20, 744);
            this.containerBottom.Margin = new System.Windows.Forms.Padding(4);
            this.containerBottom.Name = "containerBottom";
            this.containerBottom.Size = new System.Drawing.Size(552, 92);
            this.containerBottom.TabIndex = 1;
            // 
            // btnUndo
            // 
            this.btnUndo.AutoSize = true;
            this.btnUndo.Badge = -1;
            this.btnUndo.BadgeImage = null;
            this.btnUndo.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnUndo.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
            this.btnUndo.DisabledBadgeImage = null;
            this.btnUndo.DisabledImage = null;
            this.btnUndo.DisabledImageSprite = null;
            this.btnUndo.DisableTableStyle = false;
            this.btnUndo.Enabled = false;
            this.btnUndo.Image = null;
            this.btnUndo.ImageSprite = null;
            this.btnUndo.Location = new System.Drawing.Point(318, 26);
            this.btnUndo.Margin = new System.Windows.Forms.Padding(4);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(48, 48);
            this.btnUndo.TabIndex = 51;
            this.btnUndo.Text = "U";
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.WithArrow = false;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Badge = -1;
            this.btnUpdate.BadgeImage = null;
            this.btnUpdate.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnUpdate.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Action;
            this.btnUpdate.DisabledBadgeImage = null;
            this.btnUpdate.DisabledImage = null;
            this.btnUpdate.DisabledImageSprite = null;
            this.btnUpdate.DisableTableStyle = false;
            this.btnUpdate.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnUpdate.Image = null;
            this.btnUpdate.ImageSprite = null;
            this.btnUpdate.Location = new System.Drawing.Point(379, 26);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(6);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(173, 48);
            this.btnUpdate.TabIndex = 0;
            this.btnUpdate.Text = "Update cell";
            this.btnUpdate.WithArrow = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // cbAutoRefresh
            // 
            this.cbAutoRefresh.AutoSize = true;
            this.cbAutoRefresh.Location = new System.Drawing.Point(4, 28);
            this.cbAutoRefresh.Margin = new System.Windows.Forms.Padding(4);
            this.cbAutoRefresh.Name = "cbAutoRefresh";
            this.cbAutoRefresh.Size = new System.Drawing.Size(473, 40);
            this.cbAutoRefresh.TabIndex = 0;
            this.cbAutoRefresh.Text = "Auto-refresh when selecting another cell";
            this.cbAutoRefresh.UseDefaultStyle = true;
            this.cbAutoRefresh.UseVisualStyleBackColor = true;
            this.cbAutoRefresh.CheckedChanged += new System.EventHandler(this.cbAutoRefresh_CheckedChanged);
            // 
            // containerTop
            // 
            this.containerTop.Controls.Add(this.panel1);
            this.containerTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.containerTop.Location = new System.Drawing.Point(20, 20);
            this.containerTop.Margin = new System.Windows.Forms.Padding(4);
            this.containerTop.Name = "containerTop";
            this.containerTop.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.containerTop.Size = new System.Drawing.Size(552, 88);
            this.containerTop.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOptions);
            this.panel1.Controls.Add(this.btnCaptureMode);
            this.panel1.Controls.Add(this.separator2);
            this.panel1.Controls.Add(this.btnClipboard);
            this.panel1.Controls.Add(this.btnFormat);
            this.panel1.Controls.Add(this.separator1);
            this.panel1.Controls.Add(this.btnRead);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 28);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
            this.panel1.Size = new System.Drawing.Size(552, 52);
            this.panel1.TabIndex = 49;
            // 
            // btnOptions
            // 
            this.btnOptions.AutoSize = true;
            this.btnOptions.Badge = -1;
            this.btnOptions.BadgeImage = null;
            this.btnOptions.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnOptions.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
            this.btnOptions.DisabledBadgeImage = null;
            this.btnOptions.DisabledImage = null;
            this.btnOptions.DisabledImageSprite = null;
            this.btnOptions.DisableTableStyle = false;
            this.btnOptions.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOptions.Image = null;
            this.btnOptions.ImageSprite = null;
            this.btnOptions.Location = new System.Drawing.Point(437, 0);
            this.btnOptions.Margin = new System.Windows.Forms.Padding(4);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(115, 48);
            this.btnOptions.TabIndex = 4;
            this.btnOptions.Text = "View";
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.WithArrow = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnCaptureMode
            // 
            this.btnCaptureMode.AutoSize = true;
            this.btnCaptureMode.Badge = -1;
            this.btnCaptureMode.BadgeImage = null;
            this.btnCaptureMode.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnCaptureMode.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
            this.btnCaptureMode.DisabledBadgeImage = null;
            this.btnCaptureMode.DisabledImage = null;
            this.btnCaptureMode.DisabledImageSprite = null;
            this.btnCaptureMode.DisableTableStyle = false;
            this.btnCaptureMode.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCaptureMode.Image = null;
            this.btnCaptureMode.ImageSprite = null;
            this.btnCaptureMode.Location = new System.Drawing.Point(311, 0);
            this.btnCaptureMode.Margin = new System.Windows.Forms.Padding(4);
            this.btnCaptureMode.Name = "btnCaptureMode";
            this.btnCaptureMode.Size = new System.Drawing.Size(48, 48);
            this.btnCaptureMode.TabIndex = 50;
            this.btnCaptureMode.Text = "T";
            this.btnCaptureMode.UseVisualStyleBackColor = true;
            this.btnCaptureMode.WithArrow = false;
            this.btnCaptureMode.Click += new System.EventHandler(this.btnTarget_Click);
            // 
            // separator2
            // 
            this.separator2.Dock = System.Windows.Forms.DockStyle.Left;
            this.separator2.Location = new System.Drawing.Point(275, 0);
            this.separator2.Margin = new System.Windows.Forms.Padding(4);
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(36, 52);
            this.separator2.TabIndex = 50;
            this.separator2.TabStop = false;
            this.separator2.Text = "lineSeparator1";
            this.separator2.UseDefaultStyle = true;
            // 
            // btnClipboard
            // 
            this.btnClipboard.AutoSize = true;
            this.btnClipboard.Badge = -1;
            this.btnClipboard.BadgeImage = null;
            this.btnClipboard.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnClipboard.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
            this.btnClipboard.DisabledBadgeImage = null;
            this.btnClipboard.DisabledImage = null;
            this.btnClipboard.DisabledImageSprite = null;
            this.btnClipboard.DisableTableStyle = false;
            this.btnClipboard.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnClipboard.Image = null;
            this.btnClipboard.ImageSprite = null;
            this.btnClipboard.Location = new System.Drawing.Point(196, 0);
            this.btnClipboard.Margin = new System.Windows.Forms.Padding(4);
            this.btnClipboard.Name = "btnClipboard";
            this.btnClipboard.Size = new System.Drawing.Size(79, 48);
            this.btnClipboard.TabIndex = 3;
            this.btnClipboard.Text = "Copy";
            this.btnClipboard.UseVisualStyleBackColor = true;
            this.btnClipboard.WithArrow = false;
            this.btnClipboard.Click += new System.EventHandler(this.btnClipboard_Click);
            // 
            // btnFormat
            // 
            this.btnFormat.AutoSize = true;
            this.btnFormat.Badge = -1;
            this.btnFormat.BadgeImage = null;
            this.btnFormat.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnFormat.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
            this.btnFormat.DisabledBadgeImage = null;
            this.btnFormat.DisabledImage = null;
            this.btnFormat.DisabledImageSprite = null;
            this.btnFormat.DisableTableStyle = false;
            this.btnFormat.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnFormat.Image = null;
            this.btnFormat.ImageSprite = null;
            this.btnFormat.Location = new System.Drawing.Point(97, 0);
            this.btnFormat.Margin = new System.Windows.Forms.Padding(4);
            this.btnFormat.Name = "btnFormat";
            this.btnFormat.Size = new System.Drawing.Size(99, 48);
            this.btnFormat.TabIndex = 2;
            this.btnFormat.Text = "Format";
            this.btnFormat.UseVisualStyleBackColor = true;
            this.btnFormat.WithArrow = false;
            this.btnFormat.Click += new System.EventHandler(this.btnFormat_Click);
            // 
            // separator1
            // 
            this.separator1.Dock = System.Windows.Forms.DockStyle.Left;
            this.separator1.Location = new System.Drawing.Point(61, 0);
            this.separator1.Margin = new System.Windows.Forms.Padding(4);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(36, 52);
            this.separator1.TabIndex = 1;
            this.separator1.TabStop = false;
            this.separator1.Text = "lineSeparator1";
            this.separator1.UseDefaultStyle = true;
            // 
            // btnRead
            // 
            this.btnRead.AutoSize = true;
            this.btnRead.Badge = -1;
            this.btnRead.BadgeImage = null;
            this.btnRead.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnRead.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
            this.btnRead.DisabledBadgeImage = null;
            this.btnRead.DisabledImage = null;
            this.btnRead.DisabledImageSprite = null;
            this.btnRead.DisableTableStyle = false;
            this.btnRead.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnRead.Image = null;
            this.btnRead.ImageSprite = null;
            this.btnRead.Location = new System.Drawing.Point(0, 0);
            this.btnRead.Margin = new System.Windows.Forms.Padding(4);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(61, 48);
            this.btnRead.TabIndex = 0;
            this.btnRead.Text = "Get";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.WithArrow = false;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // contextMenuOptions
            // 
            this.contextMenuOptions.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextItemStyle1,
            this.contextItemStyle2});
            this.contextMenuOptions.Name = "contextMenuInsert";
            this.contextMenuOptions.ShowItemToolTips = false;
            this.contextMenuOptions.Size = new System.Drawing.Size(303, 124);
            this.contextMenuOptions.UseDefaultStyle = true;
            // 
            // contextItemStyle1
            // 
            this.contextItemStyle1.ImageSprite = null;
            this.contextItemStyle1.Name = "contextItemStyle1";
            this.contextItemStyle1.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemStyle1.Size = new System.Drawing.Size(241, 60);
            this.contextItemStyle1.Text = "Cosy style";
            this.contextItemStyle1.UseDefaultStyle = true;
            this.contextItemStyle1.Click += new System.EventHandler(this.contextItemStyle_Click);
            // 
            // contextItemStyle2
            // 
            this.contextItemStyle2.ImageSprite = null;
            this.contextItemStyle2.Name = "contextItemStyle2";
            this.contextItemStyle2.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemStyle2.Size = new System.Drawing.Size(241, 60);
            this.contextItemStyle2.Text = "Compact style";
            this.contextItemStyle2.UseDefaultStyle = true;
            this.contextItemStyle2.Click += new System.EventHandler(this.contextItemStyle_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.Image = null;
            this.toolTip1.OwnerDraw = true;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.ShowTopLeft = false;
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseDefaultStyle = true;
            // 
            // EditorTaskpane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(592, 942);
            this.Controls.Add(this.innerContainer);
            this.Controls.Add(this.bottomPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "EditorTaskpane";
            this.Text = "Formula Editor";
            this.ADXBeforeTaskPaneShow += new ObroVik.XL.ADXBeforeTaskPaneShowEventHandler(this.OnBeforeTaskPaneShow);
            this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.OnAfterTaskPaneShow);
            this.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(this.OnAfterTaskPaneHide);
            this.ADXKeyFilter += new ObroVik.XL.ADXKeyFilterEventHandler(this.OnKeyFilter);
            this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.OnPostMessageReceived);
            this.ADXCloseButtonClick += new ObroVik.XL.ADXCloseButtonClickEventHandler(this.OnCloseButtonClick);
            this.ADXSplitterMove += new ObroVik.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.OnSplitterMove);
            this.Load += new System.EventHandler(this.OnLoad);
            this.innerContainer.ResumeLayout(false);
            this.containerEditor.ResumeLayout(false);
            this.containerEditor.PerformLayout();
            this.containerBottom.ResumeLayout(false);
            this.containerBottom.PerformLayout();
            this.containerTop.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ObroVik.AddIns.AdxControls.BottomPanel bottomPanel;
        private ObroVik.AddIns.AdxControls.SimplePanel innerContainer;
        private EditorContainer containerEditor;
        private ObroVik.AddIns.AdxControls.SimplePanel containerBottom;
        private ObroVik.AddIns.AdxControls.SimplePanel containerTop;
        internal ObroVik.AddIns.AdxControls.Button btnUpdate;
        private ObroVik.AddIns.AdxControls.Panel panel1;
        private ObroVik.AddIns.AdxControls.Button btnRead;
        private ObroVik.AddIns.AdxControls.Button btnOptions;
        private ObroVik.AddIns.AdxControls.Button btnClipboard;
        private ObroVik.AddIns.AdxControls.Button btnFormat;
        private LineSeparator separator1;
        private CheckBox cbAutoRefresh;
        private System.Windows.Forms.Label lbCellAddress;
        private ContextMenu contextMenuOptions;
        private ContextMenuItem contextItemStyle1;
        private ContextMenuItem contextItemStyle2;
        private Label lbNotSupported;
        private Tooltip toolTip1;
        private LineSeparator separator2;
        private Button btnCaptureMode;
        private Button btnUndo;
    }
}
