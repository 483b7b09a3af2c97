namespace _TalraRen.Sum_By_Color {
    partial class CalculateItem {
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
            this.lineBottomBorder2 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.buttonPaste = new ObroVik.AddIns.AdxControls.Button();
            this.lineBottomBorder = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.labelValue = new ObroVik.AddIns.AdxControls.Label();
            this.labelItem = new ObroVik.AddIns.AdxControls.Label();
            this.itemPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemPanel
            // 
            this.itemPanel.Controls.Add(this.lineBottomBorder2);
            this.itemPanel.Controls.Add(this.buttonPaste);
            this.itemPanel.Controls.Add(this.lineBottomBorder);
            this.itemPanel.Controls.Add(this.labelValue);
            this.itemPanel.Controls.Add(this.labelItem);
            this.itemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemPanel.Location = new System.Drawing.Point(0, 0);
            this.itemPanel.Margin = new System.Windows.Forms.Padding(0);
            this.itemPanel.Name = "itemPanel";
            this.itemPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
            this.itemPanel.Size = new System.Drawing.Size(297, 29);
            this.itemPanel.TabIndex = 0;
            this.itemPanel.Text = null;
            this.itemPanel.SizeChanged += new System.EventHandler(this.onItemPanel_SizeChanged);
            this.itemPanel.MouseEnter += new System.EventHandler(this.onItemPanel_MouseEnter);
            this.itemPanel.MouseLeave += new System.EventHandler(this.onItemPanel_MouseLeave);
            this.itemPanel.MouseHover += new System.EventHandler(this.onItemPanel_MouseHover);
            // 
            // lineBottomBorder2
            // 
            this.lineBottomBorder2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lineBottomBorder2.Location = new System.Drawing.Point(230, 28);
            this.lineBottomBorder2.Name = "lineBottomBorder2";
            this.lineBottomBorder2.Size = new System.Drawing.Size(50, 1);
            this.lineBottomBorder2.TabIndex = 182;
            this.lineBottomBorder2.TabStop = false;
            this.lineBottomBorder2.UseDefaultStyle = true;
            // 
            // buttonPaste
            // 
            this.buttonPaste.Badge = -1;
            this.buttonPaste.BadgeImage = null;
            this.buttonPaste.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPaste.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
            this.buttonPaste.DisabledBadgeImage = null;
            this.buttonPaste.DisabledImage = null;
            this.buttonPaste.DisableTableStyle = false;
            this.buttonPaste.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonPaste.Image = null;
            this.buttonPaste.ImageSprite = null;
            this.buttonPaste.Location = new System.Drawing.Point(212, 2);
            this.buttonPaste.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new System.Drawing.Size(72, 24);
            this.buttonPaste.TabIndex = 181;
            this.buttonPaste.Tag = "30";
            this.buttonPaste.Text = "Paste";
            this.buttonPaste.Visible = false;
            this.buttonPaste.WithArrow = false;
            this.buttonPaste.Click += new System.EventHandler(this.onButtonPaste_Click);
            this.buttonPaste.MouseLeave += new System.EventHandler(this.onItemPanel_MouseLeave);
            // 
            // lineBottomBorder
            // 
            this.lineBottomBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lineBottomBorder.Location = new System.Drawing.Point(0, 28);
            this.lineBottomBorder.Name = "lineBottomBorder";
            this.lineBottomBorder.Size = new System.Drawing.Size(180, 1);
            this.lineBottomBorder.TabIndex = 180;
            this.lineBottomBorder.TabStop = false;
            this.lineBottomBorder.UseDefaultStyle = true;
            // 
            // labelValue
            // 
            this.labelValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelValue.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelValue.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelValue.Location = new System.Drawing.Point(46, 2);
            this.labelValue.Margin = new System.Windows.Forms.Padding(0);
            this.labelValue.MinimumSize = new System.Drawing.Size(65, 23);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(117, 23);
            this.labelValue.TabIndex = 179;
            this.labelValue.Text = "0";
            this.labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelValue.MouseEnter += new System.EventHandler(this.onItemPanel_MouseEnter);
            this.labelValue.MouseLeave += new System.EventHandler(this.onItemPanel_MouseLeave);
            this.labelValue.MouseHover += new System.EventHandler(this.onItemPanel_MouseHover);
            // 
            // labelItem
            // 
            this.labelItem.AutoSize = true;
            this.labelItem.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelItem.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelItem.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelItem.Location = new System.Drawing.Point(3, 6);
            this.labelItem.Margin = new System.Windows.Forms.Padding(0);
            this.labelItem.Name = "labelItem";
            this.labelItem.Size = new System.Drawing.Size(24, 15);
            this.labelItem.TabIndex = 177;
            this.labelItem.Text = "Sum";
            this.labelItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelItem.MouseEnter += new System.EventHandler(this.onItemPanel_MouseEnter);
            this.labelItem.MouseLeave += new System.EventHandler(this.onItemPanel_MouseLeave);
            this.labelItem.MouseHover += new System.EventHandler(this.onItemPanel_MouseHover);
            // 
            // CalculateItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.itemPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalculateItem";
            this.Size = new System.Drawing.Size(297, 29);
            this.itemPanel.ResumeLayout(false);
            this.itemPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ObroVik.AddIns.AdxControls.Panel itemPanel;
        private ObroVik.AddIns.AdxControls.LineSeparator lineBottomBorder;
        public ObroVik.AddIns.AdxControls.Label labelValue;
        public ObroVik.AddIns.AdxControls.Label labelItem;
        private ObroVik.AddIns.AdxControls.Button buttonPaste;
        private ObroVik.AddIns.AdxControls.LineSeparator lineBottomBorder2;
    }
}
