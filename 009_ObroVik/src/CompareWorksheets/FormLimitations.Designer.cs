using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace CompareWorksheets
{
    public partial class FormLimitations : ObroVik.AddIns.Templates.CommonFormExcel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private StepLimitation controlLimitations;
        private ObroVik.AddIns.AdxControls.Button buttonClose;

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
            this.buttonClose = new ObroVik.AddIns.AdxControls.Button();
            this.controlLimitations = new StepLimitation();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Badge = -1;
            this.buttonClose.BadgeImage = null;
            this.buttonClose.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonClose.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.BUTTON_NORMAL;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.DisabledBadgeImage = null;
            this.buttonClose.DisabledImage = null;
            this.buttonClose.DisabledImageSprite = null;
            this.buttonClose.DisableTableStyle = false;
            this.buttonClose.Image = null;
            this.buttonClose.ImageSprite = null;
            this.buttonClose.Location = new System.Drawing.Point(486, 443);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(84, 24);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.WithArrow = false;
            // 
            // controlLimitations
            // 
            this.controlLimitations.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlLimitations.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.controlLimitations.HeaderHeight = 59;
            this.controlLimitations.HeaderText = "Requirements and Limitations";
            this.controlLimitations.ID = 0;
            this.controlLimitations.Location = new System.Drawing.Point(0, 1);
            this.controlLimitations.Name = "controlLimitations";
            this.controlLimitations.Size = new System.Drawing.Size(588, 420);
            this.controlLimitations.TabIndex = 1;
            // 
            // FormLimitations
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(588, 483);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.controlLimitations);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLimitations";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        public FormLimitations()
        {
            InitializeComponent();
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();

                this.ResetDPI(base.DPI, base.DPIFactor, true, false);

            }
            finally
            {
                this.ResumeLayout();
            }
        }

        internal void applyLanguage()
        {
            this.Text = Localization.strings.ProductNameShort;
            this.Icon = AddinImages.compare_worksheets_all_16_64;

            this.controlLimitations.applyLanguage();
        }
    }
}
