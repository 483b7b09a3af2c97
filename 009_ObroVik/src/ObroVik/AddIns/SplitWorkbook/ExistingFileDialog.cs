/*
 * Shows a modal prompt when a target workbook file already exists and offers three choices. Each
 * button closes the form with its own DialogResult: Retry for auto-rename, OK for overwrite and
 * Ignore for skip. The checkbox writes its state straight into the shared
 * ActionProcess.Instance.ActionData, not into the form. StepsPainter draws a step header on the
 * content panel whenever the form paints.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.SplitWorkbook.Localization;
using ObroVik.AddIns.Templates;
using ObroVik.NativeMethods;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.SplitWorkbook
{
    public class ExistingFileDialog : CommonFormExcel
    {
        internal StepsPainter StepsPainter;

        private IntPtr thisHandle = IntPtr.Zero;
        public ExistingFileDialog()
        {
            InitializeComponent();
            // This constructor never sets FileName, so applyLanguage puts null text into label2.
            this.applyLanguage();

            // Shows step 1 of 2 on panelTabs, with skipping turned off.
            this.StepsPainter = new StepsPainter(this.panelTabs, currentStep: 1, quantityStep: 2, skippable: false);

            // ResizeRedraw makes a resize repaint the whole form, so OnPaint redraws the step
            // header too.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.thisHandle = this.Handle;

            DPIAwareAPI.GetDpiForWindow(this.thisHandle);
        }
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                // The try/finally makes sure layout resumes even if ResetDPI throws.
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, false);
            }
            finally { this.ResumeLayout(); }
        }

        protected override void DestroyHandle()
        {
            base.DestroyHandle();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Skipped in the designer, where the painter may not be set up.
            if (!this.DesignMode)
            {
                this.StepsPainter.OnPaint(e);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                adxHtmlHelp.ShowHelpWithHostVersion(strings.ProductHelpLink, string.Empty);
                // Returning true consumes F1 so the base class does not handle it as well.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }



        public string FileName { get; internal set; }

        public ExistingFileDialog(string fileName, bool onlyOne)
        {
            InitializeComponent();
            // FileName must be set before applyLanguage, because that method copies it into
            // label2.
            FileName = fileName;

            this.applyLanguage();
            // With onlyOne true the checkbox is hidden, so this dialog cannot change
            // ConfirmAction.
            if(onlyOne) this.checkBoxConfirm.Visible = false;

            this.StepsPainter = new StepsPainter(panelTabs, currentStep: 1, quantityStep: 2, skippable: false);

            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }


        private void applyLanguage()
        {
            this.Text = ui.WizardName;
            this.pbWarning.ImageSprite = AddinDPISprites.MB_warning;
            // Button names don't match roles: buttonBack is auto-rename (Retry), buttonCancel is
            // skip (Ignore) and buttonNext is overwrite (OK).
            this.buttonBack.Text = ui.DialogButtonAutorename;
            this.buttonCancel.Text = ui.DialogButtonSkip;
            this.buttonNext.Text = ui.DialogButtonOverwrite;
            this.checkBoxConfirm.Text = ui.DialogConfirmCheckboxText;
            this.label1.Text = ui.DialogFileExistsLabelText;
            this.label2.Text = this.FileName;
            this.label3.Text = ui.DialogWhatToDoLabelText;
        }

        private void checkBoxConfirm_CheckedChanged(object sender, EventArgs e)
        {
            // Every toggle overwrites the shared flag, so the last state wins.
            ActionProcess.Instance.ActionData.ConfirmAction = this.checkBoxConfirm.Checked;
        }

        private void ConfirmOverwriteDialog_Load(object sender, EventArgs e)
        {
            // A preferred width wider than the fixed 457-pixel label means the name was cut with
            // an ellipsis, so the full name goes into a tooltip.
            if (this.label2.PreferredWidth > this.label2.Width)
            {
                this.label2.SetTooltip(this.FileName);
            }
        }

        private void panelTabs_Click(object sender, EventArgs e)
        {
            // Invalidate repaints the form, which redraws the step header.
            this.Invalidate();
        }

        private IContainer components;
        internal BottomPanel panelBottom;
        internal AdxControls.Button buttonCancel;
        internal AdxControls.Button buttonNext;
        internal AdxControls.Button buttonBack;
        private AdxControls.PictureBox pbWarning;
        private AdxControls.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private AdxControls.Label label2;
        private AdxControls.Label label3;
        internal AdxControls.CheckBox checkBoxConfirm;
        internal AdxControls.Panel panelTabs;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns toolTip1, so disposing it frees the tooltip.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bottom panel is docked at 49 pixels high, and panelTabs fills the other 126 of the
        /// 175-pixel client height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExistingFileDialog));
            this.panelBottom = new BottomPanel();
            this.buttonCancel = new AdxControls.Button();
            this.buttonNext = new AdxControls.Button();
            this.buttonBack = new AdxControls.Button();
            this.checkBoxConfirm = new AdxControls.CheckBox();
            this.pbWarning = new AdxControls.PictureBox();
            this.label1 = new AdxControls.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new AdxControls.Label();
            this.label3 = new AdxControls.Label();
            this.panelTabs = new AdxControls.Panel();
            this.panelBottom.SuspendLayout();
            ((ISupportInitialize)this.pbWarning).BeginInit();
            this.panelTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.AdditionalLeftIndent = 0;
            this.panelBottom.AutoCheckThreatInfo = true;
            this.panelBottom.BackColor = Color.FromArgb(250, 250, 250);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonNext);
            this.panelBottom.Controls.Add(this.buttonBack);
            this.panelBottom.Controls.Add(this.checkBoxConfirm);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 126);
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
            this.panelBottom.Size = new Size(541, 49);
            this.panelBottom.TabIndex = 2;
            this.panelBottom.ThreadInfoProperties = null;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new Padding(0);
            this.buttonCancel.ButtonType = ButtonType.Standard;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new Point(448, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(77, 24);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Skip";
            this.buttonCancel.WithArrow = false;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new Padding(0);
            this.buttonNext.ButtonType = ButtonType.Standard;
            this.buttonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new Point(365, 12);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(77, 24);
            this.buttonNext.TabIndex = 11;
            this.buttonNext.Text = "Owerwrite";
            this.buttonNext.WithArrow = false;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new Padding(0);
            this.buttonBack.ButtonType = ButtonType.Back;
            this.buttonBack.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new Point(263, 12);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(96, 24);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.Text = "Auto-rename";
            this.buttonBack.WithArrow = false;
            // 
            // checkBoxConfirm
            // 
            this.checkBoxConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBoxConfirm.AutoSize = true;
            this.checkBoxConfirm.Location = new Point(18, 15);
            this.checkBoxConfirm.Name = "checkBoxConfirm";
            this.checkBoxConfirm.Size = new Size(205, 19);
            this.checkBoxConfirm.TabIndex = 13;
            this.checkBoxConfirm.Text = "Do the same with other workbooks";
            this.checkBoxConfirm.UseDefaultStyle = true;
            this.checkBoxConfirm.CheckedChanged += new EventHandler(this.checkBoxConfirm_CheckedChanged);
            // 
            // pbWarning
            // 
            this.pbWarning.Image = _TalraRen.AddinImages.mb_warning_96;
            this.pbWarning.Location = new Point(18, 23);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new Size(32, 32);
            this.pbWarning.TabIndex = 3;
            this.pbWarning.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.AutoSizeMode = AutoSizeMode.GrowOnly;
            this.label1.LabelType = LabelType.Normal;
            this.label1.Location = new Point(68, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(457, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "The destination folder already has the file";
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.AutoSizeMode = AutoSizeMode.GrowOnly;
            this.label2.LabelType = LabelType.Normal;
            this.label2.Location = new Point(68, 49);
            this.label2.Name = "label2";
            this.label2.Size = new Size(457, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Filename";
            // 
            // label3
            // 
            this.label3.AutoEllipsis = true;
            this.label3.AutoSizeMode = AutoSizeMode.GrowOnly;
            this.label3.LabelType = LabelType.Normal;
            this.label3.Location = new Point(68, 73);
            this.label3.Name = "label3";
            this.label3.Size = new Size(457, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Choose how to proceed";
            // 
            // panelTabs
            // 
            this.panelTabs.BackColor = Color.Transparent;
            this.panelTabs.Controls.Add(this.label3);
            this.panelTabs.Controls.Add(this.label2);
            this.panelTabs.Controls.Add(this.label1);
            this.panelTabs.Controls.Add(this.pbWarning);
            this.panelTabs.Dock = DockStyle.Fill;
            this.panelTabs.Location = new Point(0, 0);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.Padding = new Padding(0, 0, 0, 2);
            this.panelTabs.PanelType = PanelType.Content;
            this.panelTabs.Size = new Size(541, 126);
            this.panelTabs.TabIndex = 7;
            this.panelTabs.Click += new EventHandler(this.panelTabs_Click);
            // 
            // ExistingFileDialog
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.ClientSize = new Size(541, 175);
            this.Controls.Add(this.panelTabs);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "ExistingFileDialog";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "ConfirmOverwriteDialog";
            this.Load += new EventHandler(this.ConfirmOverwriteDialog_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            ((ISupportInitialize)this.pbWarning).EndInit();
            this.panelTabs.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
