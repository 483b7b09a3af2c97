namespace ObroVik.AddIns.SplitWorkbook
{
    partial class OpenWorkbookDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        internal ObroVik.AddIns.AdxControls.BottomPanel panelBottom;
        internal ObroVik.AddIns.AdxControls.Button buttonCancel;
        internal ObroVik.AddIns.AdxControls.Button buttonBack;
        private ObroVik.AddIns.AdxControls.PictureBox pbWarning;
        private ObroVik.AddIns.AdxControls.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private ObroVik.AddIns.AdxControls.Label label2;
        private ObroVik.AddIns.AdxControls.Label label3;
        internal ObroVik.AddIns.AdxControls.CheckBox checkBoxConfirm;
        internal ObroVik.AddIns.AdxControls.Panel panelTabs;
        internal ObroVik.AddIns.Common.StepsPainter StepsPainter;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenWorkbookDialog));
            this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
            this.checkBoxConfirm = new ObroVik.AddIns.AdxControls.CheckBox();
            this.pbWarning = new ObroVik.AddIns.AdxControls.PictureBox();
            this.label1 = new ObroVik.AddIns.AdxControls.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new ObroVik.AddIns.AdxControls.Label();
            this.label3 = new ObroVik.AddIns.AdxControls.Label();
            this.panelTabs = new ObroVik.AddIns.AdxControls.Panel();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            this.panelTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 0;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonBack);
            this.panelBottom.Controls.Add(this.checkBoxConfirm);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 126);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.NeverShowActivateButton = false;
            this.panelBottom.ShowAboutButton = false;
            this.panelBottom.ShowActivateButton = false;
            this.panelBottom.ShowBarMenu = false;
            this.panelBottom.ShowCollectionHelp = false;
            this.panelBottom.ShowF1Button = false;
            this.panelBottom.ShowHelpButton = false;
            this.panelBottom.ShowHomeButton = false;
            this.panelBottom.ShowLogoButton = false;
            this.panelBottom.ShowNoticeButton = false;
            this.panelBottom.ShowOptionsButton = false;
            this.panelBottom.ShowSupportButton = false;
            this.panelBottom.Size = new System.Drawing.Size(541, 49);
            this.panelBottom.TabIndex = 2;
            this.panelBottom.ThreadInfoProperties = null;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.RoundedRectCustomSize;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(448, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(77, 24);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Skip";
            this.buttonCancel.WithArrow = false;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.RoundedRectSmall;
            this.buttonBack.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(340, 12);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(96, 24);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.Text = "Auto-rename";
            this.buttonBack.WithArrow = false;
            // 
            // checkBoxConfirm
            // 
            this.checkBoxConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxConfirm.AutoSize = true;
            this.checkBoxConfirm.Location = new System.Drawing.Point(18, 15);
            this.checkBoxConfirm.Name = "checkBoxConfirm";
            this.checkBoxConfirm.Size = new System.Drawing.Size(205, 19);
            this.checkBoxConfirm.TabIndex = 13;
            this.checkBoxConfirm.Text = "Do the same with other workbooks";
            this.checkBoxConfirm.UseDefaultStyle = true;
            this.checkBoxConfirm.CheckedChanged += new System.EventHandler(this.checkBoxConfirm_CheckedChanged);
            // 
            // pbWarning
            // 
            this.pbWarning.Image = global::_TalraRen.AddinImages.mb_warning_96;
            this.pbWarning.Location = new System.Drawing.Point(18, 23);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(32, 32);
            this.pbWarning.TabIndex = 3;
            this.pbWarning.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.label1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Page;
            this.label1.Location = new System.Drawing.Point(68, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(457, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "The following workbook is already open";
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.label2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Page;
            this.label2.Location = new System.Drawing.Point(68, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(457, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Filename";
            // 
            // label3
            // 
            this.label3.AutoEllipsis = true;
            this.label3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.label3.LabelType = ObroVik.AddIns.AdxControls.LabelType.Page;
            this.label3.Location = new System.Drawing.Point(68, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(457, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Choose how to proceed";
            // 
            // panelTabs
            // 
            this.panelTabs.BackColor = System.Drawing.Color.Transparent;
            this.panelTabs.Controls.Add(this.label3);
            this.panelTabs.Controls.Add(this.label2);
            this.panelTabs.Controls.Add(this.label1);
            this.panelTabs.Controls.Add(this.pbWarning);
            this.panelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTabs.Location = new System.Drawing.Point(0, 0);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.GradientCorners;
            this.panelTabs.Size = new System.Drawing.Size(541, 126);
            this.panelTabs.TabIndex = 7;
            this.panelTabs.Click += new System.EventHandler(this.panelTabs_Click);
            // 
            // OpenWorkbookDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(541, 175);
            this.Controls.Add(this.panelTabs);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OpenWorkbookDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ConfirmOverwriteDialog";
            this.Load += new System.EventHandler(this.ConfirmOverwriteDialog_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            this.panelTabs.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
