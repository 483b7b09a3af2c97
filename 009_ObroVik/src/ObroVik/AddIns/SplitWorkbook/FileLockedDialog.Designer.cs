using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.AdxControls;


namespace ObroVik.AddIns.SplitWorkbook {
  /// <summary>
  ///   User interface of add-in UI  class;
  /// </summary>
  public class FileLockedDialog : Templates.CommonFormExcel {
    internal ObroVik.AddIns.Common.StepsPainter StepsPainter;
    private IContainer components;
    internal ObroVik.AddIns.AdxControls.BottomPanel panelBottom;
    internal ObroVik.AddIns.AdxControls.Button buttonCancel;
    internal ObroVik.AddIns.AdxControls.Button buttonNext;
    internal ObroVik.AddIns.AdxControls.Button buttonBack;
    private ObroVik.AddIns.AdxControls.PictureBox pbWarning;
    private ObroVik.AddIns.AdxControls.Label label1;
    private System.Windows.Forms.ToolTip toolTip1;
    private ObroVik.AddIns.AdxControls.Label label2;
    private ObroVik.AddIns.AdxControls.Label label3;
    internal ObroVik.AddIns.AdxControls.Panel panelTabs;

    private IntPtr thisHandle = IntPtr.Zero;


    /// <summary>
    ///   Used only for design time support.
    /// </summary>
    internal FileLockedDialog() {
      InitializeComponent();
    }


    protected override void OnHandleCreated(EventArgs e) {
      base.OnHandleCreated(e);
      thisHandle = this.Handle;            
      ObroVik.NativeMethods.DPIAwareAPI.GetDpiForWindow(thisHandle);
    }

    protected override void OnDPIChanged(int dpi, float dpiFactor) {
      base.OnDPIChanged(dpi, dpiFactor);
      try {
        this.SuspendLayout();
        this.ResetDPI(dpi, dpiFactor, true, false);
      }
      finally {
        this.ResumeLayout();
      }
    }



    protected override void DestroyHandle() {
      base.DestroyHandle();
    }


    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      if (!DesignMode)
        StepsPainter.OnPaint(e);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
      if (keyData == Keys.F1) {
        ObroVik.AddIns.Common.adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink);
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    public string FileName { get; internal set; }

    internal FileLockedDialog(string fileName, FilelockedMode filelockedMode) {
      InitializeComponent();
      this.FileName = fileName;
      applyLanguage(filelockedMode);
      this.StepsPainter = new ObroVik.AddIns.Common.StepsPainter(this.panelTabs, 1, 2, false);
      this.SetStyle(ControlStyles.ResizeRedraw, true);
    }

    internal enum FilelockedMode {
      General, OneDrive
    };


    private void applyLanguage(FilelockedMode filelockedMode) {
      this.Text = Localization.ui.WizardName;
      this.pbWarning.ImageSprite = AddinDPISprites.MB_warning;      
      this.buttonBack.Text = Localization.ui.DialogFileBlocked_Retry;
      this.buttonCancel.Text = Localization.ui.DialogFileBlocked_Cancel;            
      this.buttonNext.Text = Localization.ui.DialogFileBlocked_Skip;      
      label2.Text = FileName;
      if (filelockedMode == FilelockedMode.General) {
        label1.Text = Localization.ui.DialogFileBlocked;
        label3.Text = Localization.ui.DialogFileBlockedWhatToDo;
      }
      else {
        label1.Text = Localization.ui.DialogFileSynching;
        label3.Text = Localization.ui.DialogFileSynchingWhatToDo;
      }
    }

    private void ConfirmOverwriteDialog_Load(object sender, EventArgs e) {
      if (this.label2.PreferredWidth > this.label2.Width) {
        this.label2.SetTooltip(FileName);
      }
    }

    private void panelTabs_Click(object sender, EventArgs e) {
      this.Invalidate();
    }

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null))
        components.Dispose();
      
      base.Dispose(disposing);
    }



    #region Windows Form Designer generated code
    /// <summary>
    ///   Required method for Designer support.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileLockedDialog));
      this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
      this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
      this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
      this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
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
      this.panelBottom.Controls.Add(this.buttonNext);
      this.panelBottom.Controls.Add(this.buttonBack);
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
      this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.standard;
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.WithArrow = false;
      // 
      // buttonNext
      // 
      this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonNext.Badge = -1;
      this.buttonNext.BadgeImage = null;
      this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.standard;
      this.buttonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonNext.DisabledBadgeImage = null;
      this.buttonNext.DisabledImage = null;
      this.buttonNext.DisabledImageSprite = null;
      this.buttonNext.DisableTableStyle = false;
      this.buttonNext.Image = null;
      this.buttonNext.ImageSprite = null;
      this.buttonNext.Location = new System.Drawing.Point(365, 12);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.Size = new System.Drawing.Size(77, 24);
      this.buttonNext.TabIndex = 11;
      this.buttonNext.Text = "Skip";
      this.buttonNext.WithArrow = false;
      // 
      // buttonBack
      // 
      this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonBack.Badge = -1;
      this.buttonBack.BadgeImage = null;
      this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ok;
      this.buttonBack.DialogResult = System.Windows.Forms.DialogResult.Retry;
      this.buttonBack.DisabledBadgeImage = null;
      this.buttonBack.DisabledImage = null;
      this.buttonBack.DisabledImageSprite = null;
      this.buttonBack.DisableTableStyle = false;
      this.buttonBack.Image = null;
      this.buttonBack.ImageSprite = null;
      this.buttonBack.Location = new System.Drawing.Point(263, 12);
      this.buttonBack.Name = "buttonBack";
      this.buttonBack.Size = new System.Drawing.Size(96, 24);
      this.buttonBack.TabIndex = 10;
      this.buttonBack.Text = "Retry";
      this.buttonBack.WithArrow = false;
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
      this.label1.LabelType = ObroVik.AddIns.AdxControls.LabelType.standard;
      this.label1.Location = new System.Drawing.Point(68, 25);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(457, 16);
      this.label1.TabIndex = 4;
      this.label1.Text = "The following file cannot be saved because it is open in another application:";
      // 
      // label2
      // 
      this.label2.AutoEllipsis = true;
      this.label2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
      this.label2.LabelType = ObroVik.AddIns.AdxControls.LabelType.standard;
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
      this.label3.LabelType = ObroVik.AddIns.AdxControls.LabelType.standard;
      this.label3.Location = new System.Drawing.Point(68, 73);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(457, 16);
      this.label3.TabIndex = 6;
      this.label3.Text = "Close all applications accessing the file and try again.";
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
      this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.transparent;
      this.panelTabs.Size = new System.Drawing.Size(541, 126);
      this.panelTabs.TabIndex = 7;
      this.panelTabs.Click += new System.EventHandler(this.panelTabs_Click);
      // 
      // FileLockedDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
      this.ClientSize = new System.Drawing.Size(541, 175);
      this.Controls.Add(this.panelTabs);
      this.Controls.Add(this.panelBottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FileLockedDialog";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "FileLockedDialog";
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
