/*
 * Presents the result of a run as a resizable dialog whose multiline text box holds an issues
 * report, with a button that copies that report to the clipboard. The constructor picks the
 * heading text from the shared ActionProcess statistics. Callers supply the report through
 * SetIssues or ShowDialog(string). When the monitor DPI changes, the form rescales its layout and
 * refreshes the text box scrolling. F1 opens the product help, and showing the form restores
 * Excel's default mouse pointer.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.MultiMergeTables;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AdxHelper;

namespace ObroVik.AddIns.MultiMergeTables
{
    [ComVisible(false)]
    public class FinalDialog : FloatingForm
    {
        /// <summary>
        /// Builds the controls and wires their events. Layout is suspended on the inner panel, the
        /// controls panel and the form before the properties are set, and resumed at the end, so
        /// the settings are applied in one layout pass. The label text set here is replaced in the
        /// constructor.
        /// </summary>
        private void InitializeComponent() {
            textBoxIssues = new AdxControls.TextBox();
            buttonCopyToClipboard = new AdxControls.Button();
            mainTemplate = new OptionsTemplate();
            panelControls = new AdxControls.Panel();
            labelIssues = new AdxControls.Label();
            this.mainTemplate.InnerPanel.SuspendLayout();
            panelControls.SuspendLayout();
            SuspendLayout();
            // 
            // textBoxIssues
            // 
            textBoxIssues.AllowOnlyNumbers = false;
            textBoxIssues.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxIssues.AutoResetErrorMode = true;
            textBoxIssues.AutoScroll = false;
            textBoxIssues.ErrorMode = TextBoxErrorMode.None;
            textBoxIssues.Location = new System.Drawing.Point(18, 55);
            textBoxIssues.MaxLength = 32767;
            textBoxIssues.Multiline = true;
            textBoxIssues.Name = "textBoxIssues";
            textBoxIssues.NullValue = null;
            textBoxIssues.PasswordChar = '\0';
            textBoxIssues.Placeholder = null;
            textBoxIssues.ReadOnly = false;
            textBoxIssues.ShortcutsEnabled = true;
            textBoxIssues.ShowButtonsOnlyFocused = false;
            textBoxIssues.Size = new System.Drawing.Size(639, 339);
            textBoxIssues.TabIndex = 3;
            textBoxIssues.UseDefaultStyle = true;
            // 
            // buttonCopyToClipboard
            // 
            buttonCopyToClipboard.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCopyToClipboard.Badge = -1;
            buttonCopyToClipboard.BadgeImage = null;
            buttonCopyToClipboard.BadgePaddings = new Padding(0);
            buttonCopyToClipboard.ButtonType = ButtonType.Standard;
            buttonCopyToClipboard.DisabledBadgeImage = null;
            buttonCopyToClipboard.DisabledImage = null;
            buttonCopyToClipboard.DisabledImageSprite = null;
            buttonCopyToClipboard.DisableTableStyle = false;
            buttonCopyToClipboard.Image = null;
            buttonCopyToClipboard.ImageSprite = null;
            buttonCopyToClipboard.Location = new System.Drawing.Point(18, 415);
            buttonCopyToClipboard.Margin = new Padding(2);
            buttonCopyToClipboard.Name = "buttonCopyToClipboard";
            buttonCopyToClipboard.Size = new System.Drawing.Size(123, 24);
            buttonCopyToClipboard.TabIndex = 2;
            buttonCopyToClipboard.Text = "Copy to clipboard";
            buttonCopyToClipboard.UseVisualStyleBackColor = true;
            buttonCopyToClipboard.WithArrow = false;
            buttonCopyToClipboard.Click += buttonCopyToClipboard_Click;
            //
            // mainTemplate
            //
            mainTemplate.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            //
            // mainTemplate.BottomPanel
            //
            mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            mainTemplate.BottomPanel.Dock = DockStyle.Bottom;
            mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 461);
            mainTemplate.BottomPanel.Name = "panelControl";
            mainTemplate.BottomPanel.NeverShowActivateButton = false;
            mainTemplate.BottomPanel.ShowAboutButton = true;
            mainTemplate.BottomPanel.ShowActivateButton = true;
            mainTemplate.BottomPanel.ShowBarMenu = false;
            mainTemplate.BottomPanel.ShowCollectionHelp = false;
            mainTemplate.BottomPanel.ShowF1Button = true;
            mainTemplate.BottomPanel.ShowHelpButton = true;
            mainTemplate.BottomPanel.ShowHomeButton = false;
            mainTemplate.BottomPanel.ShowLogoButton = false;
            mainTemplate.BottomPanel.ShowNoticeButton = false;
            mainTemplate.BottomPanel.ShowOptionsButton = false;
            mainTemplate.BottomPanel.ShowSupportButton = true;
            mainTemplate.BottomPanel.Size = new System.Drawing.Size(673, 51);
            mainTemplate.BottomPanel.TabIndex = 5;
            mainTemplate.BottomPanel.ThreadInfoProperties = null;
            mainTemplate.Dock = DockStyle.Fill;
            mainTemplate.EnableOkButton = true;
            mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            //
            // mainTemplate.InnerPanel 
            //
            this.mainTemplate.InnerPanel.Controls.Add(panelControls);
            this.mainTemplate.InnerPanel.Dock = DockStyle.Fill;
            this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.InnerPanel.Name = "Panel";
            this.mainTemplate.InnerPanel.PanelType = PanelType.Group;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(673, 461);
            this.mainTemplate.InnerPanel.TabIndex = 4;
            //
            // mainTemplate
            //
            mainTemplate.Location = new System.Drawing.Point(0, 0);
            mainTemplate.Name = "mainTemplate";
            mainTemplate.ShowAboutButton = true;
            mainTemplate.ShowActivateButton = true;
            mainTemplate.ShowBarMenu = false;
            mainTemplate.ShowCancelButton = false;
            mainTemplate.ShowHelpButton = true;
            mainTemplate.ShowLogoButton = false;
            mainTemplate.ShowNoticeButton = false;
            mainTemplate.ShowOptionsButton = false;
            mainTemplate.ShowSupportButton = true;
            mainTemplate.Size = new System.Drawing.Size(673, 512);
            mainTemplate.TabIndex = 0;
            mainTemplate.TextOkButton = "OK";
            mainTemplate.ThreadInfoProperties = null;
            mainTemplate.AdxOkClick += new OptionsTemplate.ClickEventHandler(onButtonOk_Click);
            mainTemplate.AdxCancelClick += new OptionsTemplate.ClickEventHandler(onButtonCancel_Click);
            // 
            // panelControls
            // 
            panelControls.Controls.Add(labelIssues);
            panelControls.Dock = DockStyle.Fill;
            panelControls.Location = new System.Drawing.Point(0, 0);
            panelControls.Name = "panelControls";
            panelControls.Padding = new Padding(18, 0, 17, 27);
            panelControls.PanelType = PanelType.Transparent;
            panelControls.Size = new System.Drawing.Size(673, 461);
            panelControls.TabIndex = 1;
            // 
            // labelIssues
            // 
            labelIssues.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelIssues.AutoSize = true;
            labelIssues.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            labelIssues.LabelType = LabelType.HelperText;
            labelIssues.Location = new System.Drawing.Point(18, 20);
            labelIssues.Name = "labelIssues";
            labelIssues.Size = new System.Drawing.Size(201, 15);
            labelIssues.TabIndex = 63;
            labelIssues.Text = "#The following issues has been found:";
            // 
            // FinalDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(673, 512);
            Controls.Add(textBoxIssues);
            Controls.Add(buttonCopyToClipboard);
            Controls.Add(mainTemplate);
            MinimumSize = new System.Drawing.Size(689, 551);
            Name = "FinalDialog";
            ShowInTaskbar = true;
            Text = "Ixnenex.com Ultimate Suite Options";
            Load += onLoad;
            Shown += onShown;
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            panelControls.ResumeLayout(false);
            panelControls.PerformLayout();
            ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private OptionsTemplate mainTemplate;
        private AdxControls.Panel panelControls;
        private AdxControls.Label labelIssues;
        private AdxControls.Button buttonCopyToClipboard;
        private AdxControls.TextBox textBoxIssues;
        /// <summary>
        /// Window handle stored once the handle exists, then used to ask Windows for the window's
        /// DPI.
        /// </summary>
        private System.IntPtr thisHandle = System.IntPtr.Zero;

        protected override void DestroyHandle()
        {
            base.DestroyHandle();
        }
        public FinalDialog()
        {
            this.InitializeComponent();

            // Turning off word wrap and showing both scroll bars keeps each report line on one
            // row, so long lines scroll sideways instead of breaking.
            this.textBoxIssues.InnerTextBox.WordWrap = false;
            this.textBoxIssues.InnerTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxIssues.AutoScroll = true;

            this.mainTemplate.TextOkButton = ObroVik.AddIns.Templates.Localization.ui.buttonOK;
            this.mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            base.CancelButton = this.mainTemplate.ButtonCancel;
            base.Icon = AddinManager.Instance.Icon;

            this.Text = AddinManager.Instance.WizardCaption + Localization.ui.txtFinalDialogCaption;

            // Either list being non-empty selects the issues heading. For example, zero issues and
            // one error still shows it, and only zero of both shows the no-issues heading.
            if (ActionProcess.Instance.Statistic.AllIssues.Count > 0 || ActionProcess.Instance.Statistic.Errors.Count > 0)
            {
                this.labelIssues.Text = Localization.ui.lablelIssuesFinalDialog;
            }
            else
            {
                this.labelIssues.Text = Localization.ui.lablelNoIssuesFinalDialog;
            }

            LoadSetings();

            DPIUtils.DecreaseFontSize4XP(this);
        }

        public void SetIssues(string issues)
        {
            this.textBoxIssues.Text = issues;
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            this.thisHandle = this.Handle;
            int dpi = NativeMethods.DPIAwareAPI.GetDpiForWindow(this.thisHandle);
            adxUtils.WriteLine("@@@" + string.Format("Ixnenex.FinalDialog.OnHandleCreated dpi={0}", dpi), null);
        }

        /// <summary>
        /// Sets the report text, then shows the form modally and returns how it was closed.
        /// </summary>
        public DialogResult ShowDialog(string issues)
        {
            this.textBoxIssues.Text = issues;
            return base.ShowDialog();
        }
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            adxUtils.WriteLine("@@@" + string.Format("Ixnenex.FinalDialog.OnDPIChanged dpi={0}, dpiFactor={1}", dpi, dpiFactor), null);

            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                base.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, false);
            }
            finally
            {
                base.ResumeLayout();

                // This runs in finally, so layout resumes even if rescaling throws. AutoScroll is
                // then switched off and on to make the text box recompute its scrolling for the
                // new size.
                this.textBoxIssues.AutoScroll = false;
                this.textBoxIssues.AutoScroll = true;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks F1 as handled, so it is not passed on to the focused control.
            if (keyData == Keys.F1)
            {
                adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, string.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal void SaveSetings()
        {
        }

        private void LoadSetings()
        {
        }

        private void onButtonOk_Click(object sender, System.EventArgs e)
        {
        }

        private void onShown(object sender, System.EventArgs e)
        {
            // Excel may not be available, so the pointer is reset only when an Application object
            // exists.
            if (adxExcelUtils.Application != null)
            {
                adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
            }
        }

        private void onLoad(object sender, System.EventArgs e)
        {
        }

        private void onButtonCancel_Click(object sender, System.EventArgs e)
        {
        }

        private void buttonCopyToClipboard_Click(object sender, System.EventArgs e)
        {
            // Clipboard.SetText rejects null or empty text, so an empty report is not copied.
            if (!string.IsNullOrEmpty(this.textBoxIssues.Text))
            {
                System.Windows.Forms.Clipboard.SetText(this.textBoxIssues.Text);
            }
            Messages.ShowInformation(AddinManager.Instance.Icon, Localization.messages.msgIssuesIsCopiedToClipboard,
                AddinManager.Instance.WizardCaption, "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
