namespace _TalraRen.AutoBackupTool
{
    partial class AutoBackupRestore
    {
        private void InitializeComponent()
        {
            this.mainTemplate = new ObroVik.AddIns.Templates.TaskPaneTemplate();
            this.SuspendLayout();
            this.mainTemplate.BackColor = System.Drawing.Color.White;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.ShowAboutButton = true;
            this.mainTemplate.BottomPanel.ShowHelpButton = true;
            this.mainTemplate.BottomPanel.ShowSupportButton = true;
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.HeaderPanel.Visible = false;
            this.mainTemplate.HeaderPanelHeight = 0;
            this.mainTemplate.Name = "mainTemplate";
            this.mainTemplate.ShowHeaderPanel = false;
            this.mainTemplate.ShowToolBarPanel = false;
            this.mainTemplate.Size = new System.Drawing.Size(300, 550);
            this.mainTemplate.ToolBarPanelHeight = 0;
            this.mainTemplate.UseAutoScroll = true;
            this.mainTemplate.SizeChanged += new System.EventHandler(this.mainTemplate_SizeChanged);
            this.ClientSize = new System.Drawing.Size(300, 550);
            this.Controls.Add(this.mainTemplate);
            this.Name = "AutoBackupRestore";
            this.Text = "AutoBackupRestore";
            this.ADXBeforeTaskPaneShow += this.AutoBackupRestore_ADXBeforeTaskPaneShow;
            this.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(this.AutoBackupRestore_ADXAfterTaskPaneHide);
            this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.AutoBackupRestore_ADXPostMessageReceived);
            this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.AutoBackupRestore_ADXAfterTaskPaneShow);
            this.ADXCloseButtonClick += this.AutoBackupRestore_ADXCloseButtonClick;
            this.Load += new System.EventHandler(this.AutoBackupRestore_Load);
            this.ResumeLayout(false);
        }
    }
}
