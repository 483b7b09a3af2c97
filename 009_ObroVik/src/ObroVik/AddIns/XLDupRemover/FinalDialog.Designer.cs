using System.Windows.Forms;
using System.Drawing;
using System;
namespace ObroVik.AddIns.XLDupRemover
{
  partial class FinalDialog
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.textBoxIssues = new ObroVik.AddIns.AdxControls.TextBox();
      this.buttonCopyToClipboard = new ObroVik.AddIns.AdxControls.Button();
      this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
      this.panelControls = new ObroVik.AddIns.AdxControls.Panel();
      this.labelIssues = new ObroVik.AddIns.AdxControls.Label();
      this.mainTemplate.InnerPanel.SuspendLayout();
      this.panelControls.SuspendLayout();
      this.SuspendLayout();
      // 
      // textBoxIssues
      // 
      this.textBoxIssues.AllowOnlyNumbers = false;
      this.textBoxIssues.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                  | System.Windows.Forms.AnchorStyles.Left )
                  | System.Windows.Forms.AnchorStyles.Right ) );
      this.textBoxIssues.AutoResetErrorMode = true;
      this.textBoxIssues.AutoScroll = false;
      this.textBoxIssues.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
      this.textBoxIssues.Location = new System.Drawing.Point(18, 55);
      this.textBoxIssues.MaxLength = 32767;
      this.textBoxIssues.Multiline = true;
      this.textBoxIssues.Name = "textBoxIssues";
      this.textBoxIssues.NullValue = null;
      this.textBoxIssues.PasswordChar = '\0';
      this.textBoxIssues.Placeholder = null;
      this.textBoxIssues.ReadOnly = false;
      this.textBoxIssues.ShortcutsEnabled = true;
      this.textBoxIssues.ShowButtonsOnlyFocused = false;
      this.textBoxIssues.Size = new System.Drawing.Size(639, 339);
      this.textBoxIssues.TabIndex = 3;
      this.textBoxIssues.UseDefaultStyle = true;
      // 
      // buttonCopyToClipboard
      // 
      this.buttonCopyToClipboard.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
      this.buttonCopyToClipboard.Badge = -1;
      this.buttonCopyToClipboard.BadgeImage = null;
      this.buttonCopyToClipboard.BadgePaddings = new System.Windows.Forms.Padding( 0 );
      this.buttonCopyToClipboard.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Default;
      this.buttonCopyToClipboard.DisabledBadgeImage = null;
      this.buttonCopyToClipboard.DisabledImage = null;
      this.buttonCopyToClipboard.DisabledImageSprite = null;
      this.buttonCopyToClipboard.DisableTableStyle = false;
      this.buttonCopyToClipboard.Image = null;
      this.buttonCopyToClipboard.ImageSprite = null;
      this.buttonCopyToClipboard.Location = new System.Drawing.Point(18, 415);
      this.buttonCopyToClipboard.Margin = new System.Windows.Forms.Padding(2);
      this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
      this.buttonCopyToClipboard.Size = new System.Drawing.Size(123, 24);
      this.buttonCopyToClipboard.TabIndex = 2;
      this.buttonCopyToClipboard.Text = "Copy to clipboard";
      this.buttonCopyToClipboard.UseVisualStyleBackColor = true;
      this.buttonCopyToClipboard.WithArrow = false;
      this.buttonCopyToClipboard.Click += new System.EventHandler( this.buttonCopyToClipboard_Click );
      // 
      // mainTemplate
      // 
      this.mainTemplate.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 250 ) ) ) ), ( (int)( ( (byte)( 250 ) ) ) ), ( (int)( ( (byte)( 250 ) ) ) ) );
      // 
      // mainTemplate.BottomPanel
      // 
      this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
      this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
      this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 461);
      this.mainTemplate.BottomPanel.Name = "panelControl";
      this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
      this.mainTemplate.BottomPanel.ShowAboutButton = true;
      this.mainTemplate.BottomPanel.ShowActivateButton = true;
      this.mainTemplate.BottomPanel.ShowBarMenu = false;
      this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
      this.mainTemplate.BottomPanel.ShowF1Button = true;
      this.mainTemplate.BottomPanel.ShowHelpButton = true;
      this.mainTemplate.BottomPanel.ShowHomeButton = false;
      this.mainTemplate.BottomPanel.ShowLogoButton = false;
      this.mainTemplate.BottomPanel.ShowNoticeButton = false;
      this.mainTemplate.BottomPanel.ShowOptionsButton = false;
      this.mainTemplate.BottomPanel.ShowSupportButton = true;
      this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(673, 51);
      this.mainTemplate.BottomPanel.TabIndex = 5;
      this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
      this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainTemplate.EnableOkButton = true;
      this.mainTemplate.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
      // 
      // mainTemplate.InnerPanel
      // 
      this.mainTemplate.InnerPanel.Controls.Add( this.panelControls );
      this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
      this.mainTemplate.InnerPanel.Name = "Panel";
      this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.StandardLight;
      this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(673, 461);
      this.mainTemplate.InnerPanel.TabIndex = 4;
      this.mainTemplate.Location = new System.Drawing.Point(0, 0);
      this.mainTemplate.Name = "mainTemplate";
      this.mainTemplate.ShowAboutButton = true;
      this.mainTemplate.ShowActivateButton = true;
      this.mainTemplate.ShowBarMenu = false;
      this.mainTemplate.ShowCancelButton = false;
      this.mainTemplate.ShowHelpButton = true;
      this.mainTemplate.ShowLogoButton = false;
      this.mainTemplate.ShowNoticeButton = false;
      this.mainTemplate.ShowOptionsButton = false;
      this.mainTemplate.ShowSupportButton = true;
      this.mainTemplate.Size = new System.Drawing.Size(673, 512);
      this.mainTemplate.TabIndex = 0;
      this.mainTemplate.TextOkButton = "OK";
      this.mainTemplate.ThreadInfoProperties = null;
      this.mainTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler( this.onButtonOk_Click );
      this.mainTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler( this.onButtonCancel_Click );
      // 
      // panelControls
      // 
      this.panelControls.Controls.Add( this.labelIssues );
      this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControls.Location = new System.Drawing.Point(0, 0);
      this.panelControls.Name = "panelControls";
      this.panelControls.Padding = new System.Windows.Forms.Padding( 18, 0, 17, 27 );
      this.panelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Standard;
      this.panelControls.Size = new System.Drawing.Size(673, 461);
      this.panelControls.TabIndex = 1;
      // 
      // labelIssues
      // 
      this.labelIssues.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                  | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.labelIssues.AutoSize = true;
      this.labelIssues.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelIssues.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
      this.labelIssues.Location = new System.Drawing.Point(18, 20);
      this.labelIssues.Name = "labelIssues";
      this.labelIssues.Size = new System.Drawing.Size(201, 15);
      this.labelIssues.TabIndex = 63;
      this.labelIssues.Text = "#The following issues has been found:";
      // 
      // FinalDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(673, 512);
      this.Controls.Add(this.textBoxIssues);
      this.Controls.Add( this.buttonCopyToClipboard );
      this.Controls.Add( this.mainTemplate );
      this.MinimumSize = new System.Drawing.Size(689, 551);
      this.Name = "FinalDialog";
      this.ShowInTaskbar = true;
      this.Text = "Ixnenex.com Ultimate Suite Options";
      this.Load += new System.EventHandler( this.onLoad );
      this.Shown += new System.EventHandler( this.onShown );
      this.mainTemplate.InnerPanel.ResumeLayout( false );
      this.panelControls.ResumeLayout( false );
      this.panelControls.PerformLayout();
      this.ResumeLayout( false );
    }

    #endregion

    private ObroVik.AddIns.Templates.OptionsTemplate mainTemplate;
    private ObroVik.AddIns.AdxControls.Panel panelControls;
    private ObroVik.AddIns.AdxControls.Label labelIssues;
    private ObroVik.AddIns.AdxControls.Button buttonCopyToClipboard;
    private ObroVik.AddIns.AdxControls.TextBox textBoxIssues;
  }
}
