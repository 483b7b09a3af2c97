using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System;

namespace ObroVik.AddIns.XLDupRemover
{
  partial class SaveScenarioDialog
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveScenarioDialog));
      this.mainTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
      this.panelControls = new ObroVik.AddIns.AdxControls.Panel();
      this.comboScenarioName = new ObroVik.AddIns.AdxControls.ComboBox();
      this.labelScenario = new ObroVik.AddIns.AdxControls.Label();
      this.mainTemplate.InnerPanel.SuspendLayout();
      this.panelControls.SuspendLayout();
      this.SuspendLayout();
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
      this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 98);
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
      this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(356, 51);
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
      this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(356, 98);
      this.mainTemplate.InnerPanel.TabIndex = 4;
      this.mainTemplate.Location = new System.Drawing.Point(0, 0);
      this.mainTemplate.Name = "mainTemplate";
      this.mainTemplate.ShowAboutButton = true;
      this.mainTemplate.ShowActivateButton = true;
      this.mainTemplate.ShowBarMenu = false;
      this.mainTemplate.ShowCancelButton = true;
      this.mainTemplate.ShowHelpButton = true;
      this.mainTemplate.ShowLogoButton = false;
      this.mainTemplate.ShowNoticeButton = false;
      this.mainTemplate.ShowOptionsButton = false;
      this.mainTemplate.ShowSupportButton = true;
      this.mainTemplate.Size = new System.Drawing.Size(356, 149);
      this.mainTemplate.TabIndex = 0;
      this.mainTemplate.TextOkButton = "OK";
      this.mainTemplate.ThreadInfoProperties = null;
      this.mainTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler( this.onButtonOk_Click );
      this.mainTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler( this.onButtonCancel_Click );

      // 
      // panelControls
      // 
      this.panelControls.Controls.Add( this.comboScenarioName );
      this.panelControls.Controls.Add( this.labelScenario );
      this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControls.Location = new System.Drawing.Point(0, 0);
      this.panelControls.Name = "panelControls";
      this.panelControls.Padding = new System.Windows.Forms.Padding( 18, 0, 17, 27 );
      this.panelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Standard;
      this.panelControls.Size = new System.Drawing.Size(356, 98);
      this.panelControls.TabIndex = 1;
      // 
      // comboScenarioName
      // 
      this.comboScenarioName.AllowOnlyNumbers = false;
      this.comboScenarioName.AllowPopupWhenTextChanged = true;
      this.comboScenarioName.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                  | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.comboScenarioName.AutoResetErrorMode = true;
      this.comboScenarioName.DescriptionWidthPercent = 65;
      this.comboScenarioName.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
      this.comboScenarioName.IsDropDown = false;
      this.comboScenarioName.IsSymbolsTyping = false;
      this.comboScenarioName.Items = ( (System.Collections.Generic.List<object>)( resources.GetObject("comboScenarioName.Items") ) );
      this.comboScenarioName.Location = new System.Drawing.Point(18, 45);
      this.comboScenarioName.Margin = new System.Windows.Forms.Padding(2);
      this.comboScenarioName.MaxLength = 32767;
      this.comboScenarioName.MaxPopupItemsCount = 10;
      this.comboScenarioName.Name = "comboScenarioName";
      this.comboScenarioName.PasswordChar = '\0';
      this.comboScenarioName.Placeholder = null;
      this.comboScenarioName.SelectedIndex = -1;
      this.comboScenarioName.ShowDropButton = true;
      this.comboScenarioName.Size = new System.Drawing.Size(321, 24);
      this.comboScenarioName.TabIndex = 23;
      this.comboScenarioName.UseDefaultStyle = true;
      this.comboScenarioName.Value = "";
      // 
      // labelScenario
      // 
      this.labelScenario.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                  | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.labelScenario.AutoSize = true;
      this.labelScenario.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelScenario.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
      this.labelScenario.Location = new System.Drawing.Point(18, 20);
      this.labelScenario.Name = "labelScenario";
      this.labelScenario.Size = new System.Drawing.Size(160, 15);
      this.labelScenario.TabIndex = 63;
      this.labelScenario.Text = "#Save scenario with the name:";
      // 
      // SaveScenarioDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(356, 149);
      this.Controls.Add( this.mainTemplate );
      this.MinimumSize = new System.Drawing.Size(372, 188);
      this.Name = "SaveScenarioDialog";
      this.ShowIcon = false;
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
    private ObroVik.AddIns.AdxControls.Label labelScenario;
    private ObroVik.AddIns.AdxControls.ComboBox comboScenarioName;

  }
}
