/*
 * Dialog that lets the user set one size in pixels: the height when Options.PasteBy is Vertically,
 * otherwise the width, and its labels, title and icon follow that choice. Each value change or key
 * release revalidates the spinner against a limit converted from points to pixels, shows a warning
 * and disables OK while the value is too large. Closing with OK while the value is invalid is
 * cancelled. OK writes the value into the shared Options, which persist it only when their Save
 * runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;


namespace ObroVik.AddIns.xlPictureToCells
{
    public class OptionsDialog : Templates.CommonFormExcel
    {
        private IContainer components = null;
        private Templates.OptionsTemplate optionsTemplate;

        private AdxControls.Label labelSpecify;
        private AdxControls.Label labelPoints;
        private AdxControls.Label labelInfo;

        private SpinnerEx upDownSpecify;

        /// <summary>
        /// Upper limits given in points and converted to pixels by PointsToPixels; ValueChanging
        /// compares the spinner value with them.
        /// </summary>
        private int maxHeight = (int)Math.Round(409.5f.PointsToPixels());
        private int maxWidth = (int)Math.Round(1345.1f.PointsToPixels());

        IntPtr thisHandle = IntPtr.Zero;


        public OptionsDialog()
        {
            this.InitializeComponent();

            this.optionsTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            this.optionsTemplate.TextOkButton = Localization.ui.txtNext;

            bool forVertically = Options.Instance.PasteBy == PasteType.Vertically;
            this.labelSpecify.Text = $"{Localization.ui.txtSpecify} {(forVertically ? Localization.ui.txtHeight : Localization.ui.txtWidth).ToLower()}:";
            this.Text = $"{Localization.ui.txtSpecify} {(forVertically ? Localization.ui.txtHeight : Localization.ui.txtWidth)}";
            this.labelPoints.Text = Localization.ui.txtPixels.ToLower();

            // Replaces the designer maximum of 9999; a stored option above it is clamped, so 40000
            // shows as 32767.
            this.upDownSpecify.Maximum = 32767;
            var specify = forVertically ? Options.Instance.SpecifyHeight : Options.Instance.SpecifyWidth;
            this.upDownSpecify.Value = (specify <= this.upDownSpecify.Maximum) ? specify : this.upDownSpecify.Maximum;
            this.upDownSpecify.IsValid = true;
            // Validation also runs on key release in the inner spinner, not only when ValueChanged
            // fires.
            this.upDownSpecify.InnerSpinner.KeyUp += OnUpDownSpecifyKeyUp;

            this.Icon = forVertically ? AddinImages.specify_height_all_16_64 : AddinImages.specify_widht_all_16_64;

            this.AcceptButton = this.optionsTemplate.ButtonOK;
            this.CancelButton = this.optionsTemplate.ButtonCancel;

            this.optionsTemplate.BottomPanel.AdxHelpClick += onButtonHelp_Click;
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                // Layout is suspended while ResetDPI rescales the controls so it is recomputed
                // once, after all of them change.
                SuspendLayout();
                this.ResetDPI(DPI, DPIFactor, true, false);
            }
            finally
            {
                ResumeLayout();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.thisHandle = this.Handle;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            this.upDownSpecify.Focus();
            // Starts the selection after the existing digits so typing appends to the value.
            this.upDownSpecify.Select(this.upDownSpecify.Text.Length, 1);
        }

        /// <summary>
        /// F1 is routed to the bottom panel's help action and consumed; every other key takes the
        /// normal path.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                this.optionsTemplate.BottomPanel.RaiseF1Click();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// OK needs both a value within the limit and non-empty text, so an emptied field counts as
        /// invalid.
        /// </summary>
        bool IsValid()
        {
            return this.upDownSpecify.IsValid && !string.IsNullOrEmpty(this.upDownSpecify.Text);
        }

        /// <summary>
        /// Picks maxHeight or maxWidth by PasteBy, compares the truncated spinner value with it,
        /// and fills the warning with the matching limit; the warning is visible only while
        /// invalid.
        /// </summary>
        void ValueChanging()
        {
            if (Options.Instance.PasteBy == PasteType.Vertically)
            {
                this.upDownSpecify.IsValid = ((int)this.upDownSpecify.Value <= this.maxHeight);
                this.labelInfo.Text = string.Format(Localization.messages.msgSizeLimitation, Localization.ui.txtHeight.ToLower(), this.maxHeight);
            }
            else
            {
                this.upDownSpecify.IsValid = ((int)this.upDownSpecify.Value <= this.maxWidth);
                this.labelInfo.Text = string.Format(Localization.messages.msgSizeLimitation, Localization.ui.txtWidth.ToLower(), this.maxWidth);
            }

            this.labelInfo.Visible = !this.upDownSpecify.IsValid;
            this.optionsTemplate.ButtonOK.Enabled = this.IsValid();
        }

        /// <summary>
        /// The Options setter marks them changed only if the value differs; for a PasteBy other
        /// than Vertically or Horizontally nothing is stored.
        /// </summary>
        void DoChangeOptions()
        {
            if (Options.Instance.PasteBy == PasteType.Vertically)
                Options.Instance.SpecifyHeight = (int)this.upDownSpecify.Value;
            else if (Options.Instance.PasteBy == PasteType.Horizontally)
                Options.Instance.SpecifyWidth = (int)this.upDownSpecify.Value;
        }

        private void OnButtonOkClick(object sender, EventArgs e)
        {
            this.DoChangeOptions();
        }

        private void OnUpDownSpecifyValueChanged(object sender, EventArgs e)
        {
            this.ValueChanging();
        }

        /// <summary>
        /// Keeps the dialog open when it would close with OK while IsValid fails.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if ((e.CloseReason == CloseReason.UserClosing) && (this.DialogResult == DialogResult.OK) && !this.IsValid())
                e.Cancel = true;
        }

        private void OnUpDownSpecifyKeyUp(object sender, KeyEventArgs e)
        {
            this.ValueChanging();
        }

        private void onButtonHelp_Click(object sender, EventArgs e)
        {
            adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, XL.adxExcelUtils.Application.HelpUrlOfficeVersion);
        }

        /// <summary>
        /// Runs the thread-info check each time the dialog is shown, in the mode that shows a
        /// warning form.
        /// </summary>
        private void on_Shown(object sender, EventArgs e)
        {
            new Common.AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), Common.AdxThreadInfoCheck.DialogueMode.ShowWarningForm, Common.DisplayModeParameters.Instance, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Several values set here, such as the 9999 maximum, the spinner value and the label and
        /// title texts, are overwritten by the constructor or by ValueChanging.
        /// </summary>
        private void InitializeComponent()
        {
            this.optionsTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.labelSpecify = new ObroVik.AddIns.AdxControls.Label();
            this.labelPoints = new ObroVik.AddIns.AdxControls.Label();
            this.labelInfo = new ObroVik.AddIns.AdxControls.Label();
            this.upDownSpecify = new SpinnerEx();
            this.SuspendLayout();
            // 
            // optionsTemplate
            // 
            this.optionsTemplate.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.optionsTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.optionsTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.optionsTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.optionsTemplate.BottomPanel.Location = new System.Drawing.Point(0, 82);
            this.optionsTemplate.BottomPanel.Name = "panelControl";
            this.optionsTemplate.BottomPanel.NeverShowActivateButton = false;
            this.optionsTemplate.BottomPanel.ShowAboutButton = true;
            this.optionsTemplate.BottomPanel.ShowActivateButton = false;
            this.optionsTemplate.BottomPanel.ShowBarMenu = true;
            this.optionsTemplate.BottomPanel.ShowCollectionHelp = false;
            this.optionsTemplate.BottomPanel.ShowF1Button = true;
            this.optionsTemplate.BottomPanel.ShowHelpButton = true;
            this.optionsTemplate.BottomPanel.ShowHomeButton = false;
            this.optionsTemplate.BottomPanel.ShowLogoButton = false;
            this.optionsTemplate.BottomPanel.ShowNoticeButton = false;
            this.optionsTemplate.BottomPanel.ShowOptionsButton = false;
            this.optionsTemplate.BottomPanel.ShowSupportButton = true;
            this.optionsTemplate.BottomPanel.Size = new System.Drawing.Size(380, 51);
            this.optionsTemplate.BottomPanel.TabIndex = 5;
            this.optionsTemplate.BottomPanel.ThreadInfoProperties = null;
            this.optionsTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsTemplate.EnableOkButton = true;
            this.optionsTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.optionsTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.optionsTemplate.InnerPanel.Name = "innerPanel";
            this.optionsTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Inner;
            this.optionsTemplate.InnerPanel.Size = new System.Drawing.Size(380, 82);
            this.optionsTemplate.InnerPanel.TabIndex = 4;
            this.optionsTemplate.InnerPanel.Text = null;
            this.optionsTemplate.Location = new System.Drawing.Point(0, 0);
            this.optionsTemplate.Name = "optionsTemplate";
            this.optionsTemplate.ShowAboutButton = true;
            this.optionsTemplate.ShowActivateButton = false;
            this.optionsTemplate.ShowBarMenu = true;
            this.optionsTemplate.ShowCancelButton = true;
            this.optionsTemplate.ShowHelpButton = true;
            this.optionsTemplate.ShowLogoButton = false;
            this.optionsTemplate.ShowNoticeButton = false;
            this.optionsTemplate.ShowOptionsButton = false;
            this.optionsTemplate.ShowSupportButton = true;
            this.optionsTemplate.Size = new System.Drawing.Size(380, 133);
            this.optionsTemplate.TabIndex = 0;
            this.optionsTemplate.TextOkButton = "Next";
            this.optionsTemplate.ThreadInfoProperties = null;
            this.optionsTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.OnButtonOkClick);
            // 
            // labelSpecify
            // 
            this.labelSpecify.AutoSize = true;
            this.labelSpecify.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSpecify.BackColor = System.Drawing.Color.Transparent;
            this.labelSpecify.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSpecify.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelSpecify.Location = new System.Drawing.Point(16, 23);
            this.labelSpecify.Name = "labelSpecify";
            this.labelSpecify.Size = new System.Drawing.Size(78, 15);
            this.labelSpecify.TabIndex = 1;
            this.labelSpecify.Text = "Specify height:";
            // 
            // labelPoints
            // 
            this.labelPoints.AutoSize = true;
            this.labelPoints.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelPoints.BackColor = System.Drawing.Color.Transparent;
            this.labelPoints.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPoints.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelPoints.Location = new System.Drawing.Point(172, 23);
            this.labelPoints.Name = "labelPoints";
            this.labelPoints.Size = new System.Drawing.Size(29, 15);
            this.labelPoints.TabIndex = 3;
            this.labelPoints.Text = "pixels";
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelInfo.Location = new System.Drawing.Point(16, 55);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(296, 15);
            this.labelInfo.TabIndex = 4;
            this.labelInfo.Text = "The picture width in Excel should not exceed 1793 pixels.";
            this.labelInfo.Visible = false;
            // 
            // upDownSpecify
            // 
            this.upDownSpecify.AllowDecimalValues = false;
            this.upDownSpecify.DecimalPlaces = 0;
            this.upDownSpecify.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownSpecify.IsValid = true;
            this.upDownSpecify.Location = new System.Drawing.Point(101, 20);
            this.upDownSpecify.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.upDownSpecify.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownSpecify.Name = "upDownSpecify";
            this.upDownSpecify.SelectAllOnFocus = false;
            this.upDownSpecify.Size = new System.Drawing.Size(68, 24);
            this.upDownSpecify.TabIndex = 5;
            this.upDownSpecify.Text = "4444";
            this.upDownSpecify.ThousandsSeparator = false;
            this.upDownSpecify.UseDefaultStyle = true;
            this.upDownSpecify.Value = new decimal(new int[] {
            4444,
            0,
            0,
            0});
            this.upDownSpecify.ValueChanged += new System.EventHandler(this.OnUpDownSpecifyValueChanged);
            // 
            // OptionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.ClientSize = new System.Drawing.Size(380, 133);
            this.Controls.Add(this.upDownSpecify);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelPoints);
            this.Controls.Add(this.labelSpecify);
            this.Controls.Add(this.optionsTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
