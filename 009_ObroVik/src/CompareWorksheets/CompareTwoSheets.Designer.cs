namespace CompareWorksheets
{
    using ObroVik.AddIns.Controllers;
    using System;

    public partial class CompareTwoSheets
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.panelSteps = new ObroVik.AddIns.AdxControls.Panel();
            this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
            this.linkHelp = new ObroVik.AddIns.AdxControls.LinkLabel();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
            this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            //
            // panelSteps
            //
            this.panelSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSteps.Location = new System.Drawing.Point(0, 1);
            this.panelSteps.Name = "panelSteps";
            this.panelSteps.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
            this.panelSteps.Size = new System.Drawing.Size(588, 446);
            this.panelSteps.TabIndex = 4;
            //
            // panelBottom
            //
            this.panelBottom.AdditionalLeftIndent = 4;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.linkHelp);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 447);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.NeverShowActivateButton = false;
            this.panelBottom.ShowAboutButton = true;
            this.panelBottom.ShowActivateButton = false;
            this.panelBottom.ShowBarMenu = true;
            this.panelBottom.ShowCollectionHelp = false;
            this.panelBottom.ShowF1Button = true;
            this.panelBottom.ShowHelpButton = true;
            this.panelBottom.ShowHomeButton = true;
            this.panelBottom.ShowLogoButton = true;
            this.panelBottom.ShowNoticeButton = false;
            this.panelBottom.ShowOptionsButton = false;
            this.panelBottom.ShowSupportButton = true;
            this.panelBottom.Size = new System.Drawing.Size(588, 54);
            this.panelBottom.TabIndex = 0;
            this.panelBottom.ThreadInfoProperties = null;
            this.panelBottom.AdxOptionsClick += new ObroVik.AddIns.AdxControls.BottomPanel.ClickEventHandler(this.panelBottom_AdxOptionsClick);
            //
            // linkHelp
            //
            this.linkHelp.AutoSize = true;
            this.linkHelp.DisabledLinkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.linkHelp.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.linkHelp.ForeColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.linkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkHelp.LinkColor = System.Drawing.Color.FromArgb(51, 102, 153);
            this.linkHelp.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.WizardFinal;
            this.linkHelp.Location = new System.Drawing.Point(116, 20);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new System.Drawing.Size(51, 15);
            this.linkHelp.TabIndex = 5;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "Get help";
            this.linkHelp.Visible = false;
            this.linkHelp.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 102, 153);
            this.linkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
             //
            // buttonCancel
            //
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.System;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(486, 461);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
            //
            // buttonNext
            //
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Next;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(396, 461);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(84, 24);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.WithArrow = false;
            this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
             //
            // buttonBack
            //
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.System;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(306, 461);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(84, 24);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.WithArrow = false;
            this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
            //
            // FormWizard
            //
            this.AcceptButton = this.buttonNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(588, 501);
            this.Controls.Add(this.panelSteps);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.panelBottom);
            this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "CompareTwoSheets";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "CompareTwoSheets";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWizard_FormClosing);
            this.Shown += new System.EventHandler(this.FormWizard_Shown);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Variables

        private ObroVik.AddIns.AdxControls.Panel panelSteps;
        private ObroVik.AddIns.AdxControls.Button buttonBack;
        private ObroVik.AddIns.AdxControls.Button buttonNext;
        private ObroVik.AddIns.AdxControls.Button buttonCancel;
        protected ObroVik.AddIns.AdxControls.BottomPanel panelBottom;
        private ObroVik.AddIns.AdxControls.LinkLabel linkHelp;
        #endregion
    }
}
