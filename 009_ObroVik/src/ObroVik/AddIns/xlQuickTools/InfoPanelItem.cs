/*
 * Shows one message row: a label reading "title. message" on a background chosen by message type,
 * plus, for information messages, an options strip with a "don't show again" check box and a Close
 * button. changeSizes fits the label width, places the strip and sets the row's own height
 * whenever the row becomes visible, is resized or gets a new DPI. Closing hides the row and raises
 * OnCloseClicked; toggling the check box raises OnCheckClicked with the new state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlQuickTools {
    [ComVisible(false)]
    public class InfoPanelItem : UserControl {

      private IContainer components;
      private ObroVik.AddIns.AdxControls.Panel panelOptions;
      private ObroVik.AddIns.AdxControls.Label labelInfo;
      private ObroVik.AddIns.AdxControls.CheckBox checkBoxDontShow;
      private ObroVik.AddIns.AdxControls.Button buttonClose;
      private ObroVik.AddIns.AdxControls.Label labelBefore;
      private ObroVik.AddIns.AdxControls.LineSeparator lineControlBottom;

      public InfoPanelItem() {
        InitializeComponent();
      }

      /// <summary>
      /// -1 means unset and falls back to DPIUtils.DPI; a new value also re-runs changeSizes,
      /// unlike DPIFactor, which only repaints.
      /// </summary>
      int dpi = -1;
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public int DPI {
        get {
          return (dpi == -1) ? Convert.ToInt32(DPIUtils.DPI) : dpi;
        }
        set {
          if (dpi == value)
            return;
          dpi = value;
          changeSizes();
          this.Invalidate();
        }
      }
      float dpiFactor = 1f;
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public float DPIFactor {
        get {
          return dpiFactor;
        }
        set {
          if (dpiFactor == value)
            return;
          dpiFactor = value;
          this.Invalidate();
        }
      }

      /// <summary>
      /// InfoPanel matches messages on these two fields.
      /// </summary>
      public string title;
      public string message;
      /// <summary>
      /// Cleared only while changeSizes sets this control's height, so that resize doesn't call
      /// changeSizes again.
      /// </summary>
      bool raiseOnSizeChanged = true;

      public event EventHandler<CheckEventArgs> OnCheckClicked;
      public event EventHandler<CloseEventArgs> OnCloseClicked;

      public InfoPanelItem(string title, string message, MessageType type = MessageType.Warning, bool visible = false) {
        InitializeComponent();
        this.title = title;
        this.message = message;
        // Defaults to hidden; changeSizes does nothing until the row is shown.
        this.Visible = visible;
        switch (type) {
          case MessageType.Informaton:
            this.BackColor = Color.FromArgb(243, 243, 243);            
            // Only information rows show the options strip and hide the bottom line; warning and
            // question rows keep the designer defaults.
            panelOptions.Visible = true;
            lineControlBottom.Visible = false;
            break;
          case MessageType.Warning:
            this.BackColor = Color.FromArgb(255, 236, 179);
            break;
          case MessageType.Question:
            this.BackColor = Color.FromArgb(255, 255, 255);
            break;
        }
        // For example title "Note" and message "Saved" give "Note. Saved".
        labelInfo.Text = String.Format("{0}. {1}", title, message);
        changeSizes();
      }

      protected override void OnSizeChanged(EventArgs e) {
        base.OnSizeChanged(e);
        if (!raiseOnSizeChanged)
          return;
        changeSizes();
      }

      protected override void OnVisibleChanged(EventArgs e) {
        base.OnVisibleChanged(e);
        if (this.Visible) {
          changeSizes();
        }
      }

      private void changeSizes() {
        // Hidden rows are not measured; OnVisibleChanged re-runs this when the row is shown.
        if (!this.Visible)
          return;
        labelInfo.Size = new Size(this.Width - labelInfo.Left - 24.GetDPISize(DPI),0);
        panelOptions.Size = new Size(this.Width - 8.GetDPISize(DPI), panelOptions.Height);
        panelOptions.Location = new Point(0, this.Height - panelOptions.Height);
        buttonClose.Location = new Point(panelOptions.Right - buttonClose.Width - 12.GetDPISize(DPI), buttonClose.Top);
        raiseOnSizeChanged = false;
        // Height is the strip height, or 1 when the strip is hidden, plus label height, label top
        // and a scaled margin; e.g. a hidden strip, label top 12, label height 15 and a margin of
        // 9 give 1 + 15 + 12 + 9 = 37.
        this.Size = new Size(this.Width, (panelOptions.Visible ? panelOptions.Height : 1) + labelInfo.Height + labelInfo.Top + 9.GetDPISize(DPI));
        raiseOnSizeChanged = true;
      }

      private void onButtonClose_Click(object sender, EventArgs e) {
        // Hiding first raises VisibleChanged, so InfoPanel's OnMsgUpdated fires before
        // OnCloseClicked.
        this.Visible = false;
        if (OnCloseClicked != null) {
          CloseEventArgs args = new CloseEventArgs();
          args.item = this;
          OnCloseClicked(this, args);
        }
      }

      private void onCheckBoxDontShow_CheckedChanged(object sender, EventArgs e) {
        if (OnCheckClicked != null) {
          CheckEventArgs args = new CheckEventArgs();
          args.Checked = (sender as ObroVik.AddIns.AdxControls.CheckBox).Checked;
          args.item = this;
          OnCheckClicked(this, args);
        }
      }

      protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
          components.Dispose();
        }
        base.Dispose(disposing);
      }

      private void InitializeComponent() {
        this.labelInfo = new ObroVik.AddIns.AdxControls.Label();
        this.panelOptions = new ObroVik.AddIns.AdxControls.Panel();
        this.buttonClose = new ObroVik.AddIns.AdxControls.Button();
        this.checkBoxDontShow = new ObroVik.AddIns.AdxControls.CheckBox();
        this.labelBefore = new ObroVik.AddIns.AdxControls.Label();
        this.lineControlBottom = new ObroVik.AddIns.AdxControls.LineSeparator();
        this.panelOptions.SuspendLayout();
        this.SuspendLayout();
        // 
        // labelInfo
        // 
        this.labelInfo.AutoSize = true;
        this.labelInfo.AutoSizeMode = AutoSizeMode.GrowOnly;
        this.labelInfo.LabelType = LabelType.Regular;
        this.labelInfo.Location = new Point(18, 12);
        this.labelInfo.Name = "labelInfo";
        this.labelInfo.Size = new Size(244, 15);
        this.labelInfo.TabIndex = 0;
        this.labelInfo.Text = "{0} {1}";
        // 
        // panelOptions
        // 
        this.panelOptions.Controls.Add(this.buttonClose);
        this.panelOptions.Controls.Add(this.checkBoxDontShow);
        this.panelOptions.Dock = DockStyle.Bottom;
        this.panelOptions.Location = new Point(0, 35);
        this.panelOptions.Name = "panelOptions";
        this.panelOptions.PanelType = PanelType.Transparent;
        this.panelOptions.Size = new Size(276, 35);
        this.panelOptions.TabIndex = 1;
        this.panelOptions.Text = null;
        this.panelOptions.Visible = false;
        // 
        // buttonClose
        // 
        this.buttonClose.Badge = -1;
        this.buttonClose.ButtonType = ButtonType.Regular;
        this.buttonClose.Image = null;
        this.buttonClose.Location = new Point(210, 1);
        this.buttonClose.Name = "buttonClose";
        this.buttonClose.Size = new Size(52, 23);
        this.buttonClose.TabIndex = 1;
        this.buttonClose.Text = "Close";
        this.buttonClose.WithArrow = false;
        this.buttonClose.Click += new EventHandler(this.onButtonClose_Click);
        // 
        // checkBoxDontShow
        // 
        this.checkBoxDontShow.AutoSize = true;
        this.checkBoxDontShow.Location = new Point(17, 3);
        this.checkBoxDontShow.Name = "checkBoxDontShow";
        this.checkBoxDontShow.Size = new Size(184, 19);
        this.checkBoxDontShow.TabIndex = 0;
        this.checkBoxDontShow.Text = "Don't show this message again";
        this.checkBoxDontShow.UseDefaultStyle = true;
        this.checkBoxDontShow.CheckedChanged += new EventHandler(this.onCheckBoxDontShow_CheckedChanged);
        // 
        // labelBefore
        // 
        this.labelBefore.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.labelBefore.LabelType = LabelType.Regular;
        this.labelBefore.Location = new Point(9, 13);
        this.labelBefore.Name = "labelBefore";
        this.labelBefore.Size = new Size(5, 13);
        this.labelBefore.TabIndex = 2;
        this.labelBefore.Text = "-";
        // 
        // lineControlBottom
        // 
        this.lineControlBottom.Dock = DockStyle.Bottom;
        this.lineControlBottom.Location = new Point(0, 70);
        this.lineControlBottom.Name = "lineControlBottom";
        this.lineControlBottom.Size = new Size(276, 1);
        this.lineControlBottom.TabIndex = 3;
        this.lineControlBottom.TabStop = false;
        this.lineControlBottom.UseDefaultStyle = true;
        // 
        // InfoPanelItem
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.labelBefore);
        this.Controls.Add(this.panelOptions);
        this.Controls.Add(this.labelInfo);
        this.Controls.Add(this.lineControlBottom);
        this.Name = "InfoPanelItem";
        this.Size = new Size(276, 71);
        this.panelOptions.ResumeLayout(false);
        this.panelOptions.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
      }
    }
}
