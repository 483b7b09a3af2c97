namespace _TalraRen.Sum_By_Color {
    partial class ColorCellPreview {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.itemPanel = new ObroVik.AddIns.AdxControls.Panel();
            this.labelItem = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.itemPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemPanel
            // 
            this.itemPanel.BackColor = System.Drawing.Color.White;
            this.itemPanel.Controls.Add(this.labelItem);
            this.itemPanel.Location = new System.Drawing.Point(0, 0);
            this.itemPanel.Margin = new System.Windows.Forms.Padding(0);
            this.itemPanel.Name = "itemPanel";
            this.itemPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
            this.itemPanel.Size = new System.Drawing.Size(72, 60);
            this.itemPanel.TabIndex = 1;
            this.itemPanel.Text = null;
            this.itemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.onItemPanel_Paint);
            // 
            // labelItem
            // 
            this.labelItem.BackColor = System.Drawing.Color.Transparent;
            this.labelItem.Font = new System.Drawing.Font("Segoe UI", 24F);
            this.labelItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelItem.Location = new System.Drawing.Point(0, 0);
            this.labelItem.Margin = new System.Windows.Forms.Padding(0);
            this.labelItem.Name = "labelItem";
            this.labelItem.Padding = new System.Windows.Forms.Padding(7, 0, 0, 5);
            this.labelItem.Size = new System.Drawing.Size(72, 60);
            this.labelItem.TabIndex = 178;
            this.labelItem.Text = "Aa";
            this.labelItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ColorCellPreview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.itemPanel);
            this.Name = "ColorCellPreview";
            this.Size = new System.Drawing.Size(71, 59);
            this.SizeChanged += new System.EventHandler(this.ColorCellPreview_SizeChanged);
            this.itemPanel.ResumeLayout(false);
            this.itemPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ObroVik.AddIns.AdxControls.Panel itemPanel;
        public ObroVik.AddIns.AdxControls.SimpleLabel labelItem;
    }
}
