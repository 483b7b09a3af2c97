/*
 * Hosts an Excel task pane that lists watermark panels and lets the user add a text or picture
 * watermark, delete the current one, or clear the watermark from Excel. The constructor creates
 * the designer controls and hands them to a ViewManager, which loads the saved watermarks. It then
 * applies DPI sizing and localized text. Visibility is decided in the before-show handler from the
 * item tag, the module's enableTaskPane flag and shownForHost. Closing the pane clears that state,
 * and hiding it saves the current watermark and records its ID as the focused one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.XL;

using ObroVik.NativeMethods;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.xlWatermark.Localization;

using ImageKeys;
using AdxHelper;
using ObroVik.LV;
using ObroVik.MSO;

namespace ObroVik.AddIns.xlWatermark {

  public class TaskPaneWatermark2 : ObroVik.XL.ADXExcelTaskPane, ICommonTaskPane {

    /// <summary>
    /// Created lazily by setShownFocusAsync and released in Dispose.
    /// </summary>
    AdxHelper.AsyncDispatcher asyncDispatcher;
    /// <summary>
    /// Resolves the AddinManager singleton on every access rather than caching it.
    /// </summary>
    internal AddinManager module { get { return AddinManager.Getinstance(); } }
    private ViewManager viewManager;

    /// <summary>
    /// Set by the constructor and never reset in this class.
    /// </summary>
    public static bool WasCreated = false;

    /// <summary>
    /// Host window the pane is bound to; zero means unbound. It is cleared by closing and by the
    /// RemoveShownForHostTag tag, and set in the before-show handler.
    /// </summary>
    private IntPtr shownForHost = IntPtr.Zero;
    /// <summary>
    /// Message value the pane posts to itself; on_ADXPostMessageReceived answers it by refreshing
    /// the ExcelPaneContainer forms.
    /// </summary>
    private IntPtr msg_set_menu_visible = (IntPtr)72;

    public TaskPaneWatermark2() {
      WasCreated = true;
      InitializeComponent();

      // Must follow InitializeComponent, because ViewManager receives the designer-created
      // template, panel and delete button.
      viewManager = new ViewManager(this, mainTemplate, panWatermarks, btnDelete);

      btnNew.ImageSprite = DPISprites.NewWatermark;
      btnDelete.ImageSprite = DPISprites.Delete;

      newTextWatermark.ImageSprite = DPISprites.Text;
      newPictureWatermark.ImageSprite = DPISprites.Image;

      // The flag is on only while the stored watermarks load, and the finally clears it even if
      // loading throws.
      viewManager.InitializationProcess = true;
      try
      {
        viewManager.LoadWatermarks(string.Empty);
      }
      finally
      {
        viewManager.InitializationProcess = false;
      }

      DPIUtils.RelocateDPIManually(this, true);

      adxUtils.Fix9728ToShowToolTip(this);
      this.resetDPI();
      this.ClientSize = new Size(DPIUtils.GetDefaultPanelWidth(this.DPI), 597);
      this.applyLanguage();

      this.mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

      // Moves the clear button out of panWatermarks, where the designer put it, into the
      // template's bottom panel.
      this.mainTemplate.BottomPanel.Controls.Add(buttonClearExcelWatermark);

      // Setting the horizontal limits while AutoScroll is off and then switching it back on keeps
      // the list scrolling vertically only.
      this.panWatermarks.HorizontalScroll.Maximum = 0;
      this.panWatermarks.AutoScroll = false;
      this.panWatermarks.VerticalScroll.Visible = false;
      this.panWatermarks.AutoScroll = true;

      ChangeSizes();
    }

    protected override void OnADXBeforeDPIChanged() {
      base.OnADXBeforeDPIChanged();
      // Hidden for the duration of the DPI change; OnADXDPIChanged shows it again in its finally
      // block.
      if (this.mainTemplate != null)
        this.mainTemplate.Visible = false;
    }

    protected override void OnADXDPIChanged(int dpi, float dpiFactor) {
      base.OnADXDPIChanged(dpi, dpiFactor);
      try {
        // Rebuilds the icon for the new DPI before layout is recomputed by ChangeSizes.
        this.resetDPI();
        this.ResetDPI(dpi, dpiFactor, true, false);
        ChangeSizes();

        adxUtils.WriteLine("@@@ WATERMARK this.mainTemplate.HeaderPanelHeight =" + this.mainTemplate.HeaderPanelHeight.ToString());
      } finally {
        if (this.mainTemplate != null)
          this.mainTemplate.Visible = true;
      }
    }

    protected override void OnShown(EventArgs e) {
      base.OnShown(e);

      if (this.mainTemplate != null)
        this.mainTemplate.Visible = true;
    }

    private void resetDPI() {

      // The icon is 16 logical pixels on each side, scaled by DPIUtils.GetDPISize for the current
      // DPI.
      this.Icon = new Icon(AddinImages.watermark_all_16_64, DPIUtils.GetDPISize(16, this.DPI), DPIUtils.GetDPISize(16, this.DPI));
    }

    private void applyLanguage() {
      this.Text = strings.ProductNameShort;

      newTextWatermark.Text = ui.btnNewTextWatermarkMenuCaption;

      newPictureWatermark.Text = ui.btnNewPictureWatermarkMenuCaption;

      btnNew.SetTooltip(ui.btnNewTooltipTitle, ui.btnNewTooltip);

      btnDelete.SetTooltip(ui.btnDeleteTooltipTitle, ui.btnDeleteTooltip);

      buttonClearExcelWatermark.Text = ui.buttonClearExcelWatermarkText;
      buttonClearExcelWatermark.SetTooltip(ui.buttonClearExcelWatermarkTooltipCaption, ui.buttonClearExcelWatermarkTooltipText);
    }

    protected override void WndProc(ref Message m) {
      // This message hides the pane before the base class processes it.
      if (m.Msg == 1160) {
        this.Hide();
      }
      base.WndProc(ref m);
      // After base handling, a NotifyMessage with WParam 4 enables the window when LParam is
      // non-zero and disables it when zero. The handle check avoids forcing handle creation.
      if (m.Msg == XlTaskPanesManager.NotifyMessage) {
        if (m.WParam.ToInt32() == 4) {
          if (this.IsHandleCreated) {
            WinAPI.EnableWindow(this.Handle, m.LParam != IntPtr.Zero);
          }
        }
      }
    }

    private void onMainTemplate_Load(object sender, EventArgs e) {
      ChangeSizes();

      // Guarantees at least one panel: when nothing was loaded, an empty text watermark panel is
      // added.
      if (viewManager.panels.Count == 0)
        viewManager.AddTextExpPanel(new WatermarkText());
    }

    // the task pane is disabled while a cell is being edited
    // and enabled again when editing ends.

    private void on_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e) {
      adxUtils.EnableControl(this, true);
    }

    private void on_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e) {
      adxUtils.EnableControl(this, false);
    }

    private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e) {
      // The cast only runs when a container exists and is an ExcelPaneContainer.
      if (e.WParam == this.msg_set_menu_visible && this.ContainerControl != null && this.ContainerControl is ExcelPaneContainer)
        (this.ContainerControl as ExcelPaneContainer).UpdateForms(this.Handle);

      if (e.WParam == ViewManager.msg_UpdateAutoScrollSize) {
        this.mainTemplate.UpdateAutoScrollSize();
      }
    }

    protected override Type GetContainerControlType() {
      return typeof(ExcelPaneContainer);
    }

    private void on_ADXSplitterMove(object sender, ADXSplitterMoveEventArgs e) {
      XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
    }

    private void onMainPanel_SizeChanged(object sender, System.EventArgs e) {
      this.ChangeSizes();
    }

    private void onADX_AfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e) {
      // Saves the watermark being edited and stores its ID in Reg.FocusedWatermark.
      if (this.viewManager != null && this.viewManager.CurrentPanel != null) {
        this.viewManager.CurrentPanel.watermark.Save();
        AddinManager.Getinstance().Reg.FocusedWatermark = this.viewManager.CurrentPanel.watermark.ID;
      }
    }

    private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e) {
      this.DoProcessUserClosesTaskPane();
    }

    void ICommonTaskPane.ProcessUserClosesTaskPane() {
      this.DoProcessUserClosesTaskPane();
    }

    /// <summary>
    /// With enableTaskPane false and shownForHost zero, the next before-show keeps the pane hidden
    /// unless it is shown from the ribbon.
    /// </summary>
    private void DoProcessUserClosesTaskPane() {
      this.module.enableTaskPane = false;
      this.shownForHost = IntPtr.Zero;
      this.mainTemplate.InnerPanel.Visible = false;
      this.Refresh();
    }

    private void on_Shown(object sender, EventArgs e) {
      this.ADXPostMessage(this.msg_set_menu_visible, IntPtr.Zero);     
    }

    private void on_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e) {
      this.mainTemplate.InnerPanel.Visible = true;
      this.ADXPostMessage(this.msg_set_menu_visible, IntPtr.Zero);

      // This tag drops the host binding, so only the ribbon tag or enableTaskPane can make the
      // pane visible this time.
      if (this.Item.Tag == XlTaskPanesManager.RemoveShownForHostTag)
        this.shownForHost = IntPtr.Zero;

      // Visible if shown from the ribbon, else if enableTaskPane is set, else if already bound to
      // a host.
      this.Visible = (this.Item.Tag == XlTaskPanesManager.ShownFromRibbonTag) 
        || this.module.enableTaskPane 
        || this.shownForHost != IntPtr.Zero;
      
      // Both the flag and the tag are consumed here, so each show request applies once.
      this.module.enableTaskPane = false;
      this.Item.Tag = null;

      // The first visible show binds the pane to the current HostHandle.
      if (this.shownForHost == IntPtr.Zero && this.Visible)
        this.shownForHost = this.HostHandle;

      if (this.Visible) {
        XlTaskPanesManager.CheckTaskPaneUserSize(this, 0);
        this.mainTemplate?.BottomPanel?.UpdateState();
      }
    }

    private void ChangeSizes() {
      // Without the template there is nothing to lay out.
      if (this.mainTemplate == null)
        return;

      try {
        this.SuspendLayout();

        mainTemplate.HeaderPanelHeight = DPIUtils.GetDPISize(48, this.DPI);
        int downPanelSize = DPIUtils.GetDPISize(14, this.DPI);

        mainTemplate.HeaderPanelHeight = DPIUtils.GetDPISize(48, this.DPI);

        int buttonsNewRightGap = DPIUtils.GetDPISize(4, this.DPI);

        var buttonSize = btnNew.GetPreferredSize(Size.Empty);
        adxUtils.WriteLine("@@@ WATERMARKS buttonSize.Height " + buttonSize.Height);
        // Width is content width minus the toolbar's current left minus the gap. For example, with
        // ContentWidth 315, Left 11 and a gap of 4, the width is 300. Left is reassigned only
        // afterwards, so the width uses the previous position.
        buttonsToolbar.Size = new Size((mainTemplate.ContentWidth - buttonsToolbar.Left) - buttonsNewRightGap, buttonSize.Height);

        this.buttonsToolbar.Location = new Point(
          this.mainTemplate.Left + DPIUtils.GetDefaultPanelLeftIndent(this.DPI),
          DPIUtils.GetDPISize(12, this.DPI));


        int buttonDeleteRightIndent = DPIUtils.GetDefaultPanelRightIndent(this.DPI);

        if (this.viewManager != null) {
          this.viewManager.UpdateAutoScrollSize();
        }

        // Right-aligns the button inside the bottom panel and centres it vertically, shifted by
        // the top-minus-bottom padding. For example, height 40, button 24, padding 4 and 0 give
        // (16/2)+4 = 12.
        this.buttonClearExcelWatermark.Location =
            new Point((this.mainTemplate.BottomPanel.Width
              - this.buttonClearExcelWatermark.Width
              - DPIUtils.GetDefaultPanelRightIndent(this.DPI)),
            Convert.ToInt32((this.mainTemplate.BottomPanel.Height - this.buttonClearExcelWatermark.Height) / 2)
                + (mainTemplate.BottomPanel.Padding.Top - mainTemplate.BottomPanel.Padding.Bottom));
      } finally {
        // Runs even if a step throws, so SuspendLayout is always balanced.
        this.ResumeLayout();
      }
    }

    private void showContextMenu(ObroVik.AddIns.AdxControls.Button button) {
      // Anchors the menu at the button's bottom-left corner in screen coordinates.
      Point point = button.PointToScreen(new Point(0, button.Height));

      if (button == btnNew) {
        contextMenuNew.DPI = this.DPI;
        contextMenuNew.Show(point);
        contextMenuNew.Focus();
      }
    }

    private void btnNew_Click(object sender, EventArgs e) {
      showContextMenu(btnNew);
    }

    private void newTextWatermark_Click(object sender, EventArgs e) {
      // New watermarks start with IsSavedInFile false.
      viewManager.AddTextExpPanel(new WatermarkText() { IsSavedInFile = false });
    }

    private void newImageWatermark_Click(object sender, EventArgs e) {
      viewManager.AddPictureExpPanel(new WatermarkPictureFile() { IsSavedInFile = false });
    }

    private void btnDelete_Click(object sender, EventArgs e) {
      viewManager.DeleteCurrentPanel();
    }

    private void buttonClear_Click(object sender, EventArgs e) {
      WatermarkManager.ClearWatermark();
    }

    private void setShownFocus() {
      // With no current panel, focus falls back to the New button.
      if (viewManager.CurrentPanel == null) {
        btnNew.Focus();
        return;
      }

      viewManager.CurrentPanel.Focus();
    }

    private void setShownFocusAsync() {
      if (asyncDispatcher == null)
        asyncDispatcher = new AsyncDispatcher();

      // Posted through the dispatcher with a delay argument of 50, so focus is set after the
      // after-show handler has returned.
      asyncDispatcher.PostCallback(delegate (object param) {
        this.setShownFocus();
      }, null, 50);
    }

    private void on_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e) {
      setShownFocusAsync();
    }

    #region Designer Generated Code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        // The dispatcher is disposed and nulled before the designer components.
        if (asyncDispatcher != null)
          asyncDispatcher.Dispose();
        asyncDispatcher = null;

        if (components != null) {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }


    private ObroVik.AddIns.Templates.TaskPaneTemplate mainTemplate;
    private System.ComponentModel.IContainer components;
    private ObroVik.AddIns.AdxControls.Panel panWatermarks;
    private ObroVik.AddIns.AdxControls.ContextMenu contextMenuNew;
    private ObroVik.AddIns.AdxControls.ContextMenuItem newTextWatermark;
    private ObroVik.AddIns.AdxControls.ContextMenuItem newPictureWatermark;
    private ObroVik.AddIns.AdxControls.Button buttonClearExcelWatermark;
    private System.Windows.Forms.Panel buttonsToolbar;
    private ObroVik.AddIns.AdxControls.Button btnDelete;
    private ObroVik.AddIns.AdxControls.LineSeparator lineSeparator1;
    private ObroVik.AddIns.AdxControls.Button btnNew;

    /// <summary>
    /// The toolbar's left-docked children are added as Delete, separator, New. WinForms docks the
    /// last-added child first, so New sits leftmost at 0, the separator at 24 and Delete at 31.
    /// </summary>
    private void InitializeComponent() {

      this.mainTemplate = new ObroVik.AddIns.Templates.TaskPaneTemplate();
      this.buttonsToolbar = new System.Windows.Forms.Panel();
      this.btnDelete = new ObroVik.AddIns.AdxControls.Button();
      this.lineSeparator1 = new ObroVik.AddIns.AdxControls.LineSeparator();
      this.btnNew = new ObroVik.AddIns.AdxControls.Button();
      this.panWatermarks = new ObroVik.AddIns.AdxControls.Panel();
      this.buttonClearExcelWatermark = new ObroVik.AddIns.AdxControls.Button();
      this.contextMenuNew = new ObroVik.AddIns.AdxControls.ContextMenu();
      this.newTextWatermark = new ObroVik.AddIns.AdxControls.ContextMenuItem();
      this.newPictureWatermark = new ObroVik.AddIns.AdxControls.ContextMenuItem();
      this.mainTemplate.HeaderPanel.SuspendLayout();
      this.mainTemplate.InnerPanel.SuspendLayout();
      this.buttonsToolbar.SuspendLayout();
      this.panWatermarks.SuspendLayout();
      this.contextMenuNew.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainTemplate
      // 
      this.mainTemplate.BackColor = System.Drawing.Color.White;
      this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      // 
      // mainTemplate.BottomPanel
      // 
      this.mainTemplate.BottomPanel.AdditionalLeftIndent = -5;
      this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
      this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 0);
      this.mainTemplate.BottomPanel.Name = "bottomPanel";
      this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
      this.mainTemplate.BottomPanel.ShowAboutButton = true;
      this.mainTemplate.BottomPanel.ShowActivateButton = true;
      this.mainTemplate.BottomPanel.ShowBarMenu = true;
      this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
      this.mainTemplate.BottomPanel.ShowHelpButton = true;
      this.mainTemplate.BottomPanel.ShowHomeButton = false;
      this.mainTemplate.BottomPanel.ShowLogoButton = true;
      this.mainTemplate.BottomPanel.ShowNoticeButton = false;
      this.mainTemplate.BottomPanel.ShowOptionsButton = false;
      this.mainTemplate.BottomPanel.ShowSupportButton = true;
      this.mainTemplate.BottomPanel.TabIndex = 20;
      this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
      this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      // 
      // mainTemplate.HeaderPanel
      // 
      this.mainTemplate.HeaderPanel.Controls.Add(this.buttonsToolbar);
      this.mainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.mainTemplate.HeaderPanel.Location = new System.Drawing.Point(0, 0);
      this.mainTemplate.HeaderPanel.Margin = new System.Windows.Forms.Padding(4);
      this.mainTemplate.HeaderPanel.Name = "Header";
      this.mainTemplate.HeaderPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Secondary;
      this.mainTemplate.HeaderPanel.Size = new System.Drawing.Size(315, 48);
      this.mainTemplate.HeaderPanel.TabIndex = 0;
      this.mainTemplate.HeaderPanel.Text = null;
      this.mainTemplate.HeaderPanelHeight = 48;
      // 
      // mainTemplate.InnerPanel
      // 
      this.mainTemplate.InnerPanel.Controls.Add(this.panWatermarks);
      this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 48);
      this.mainTemplate.InnerPanel.Name = "mainPanel";
      this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Primary;
      this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(315, 278);
      this.mainTemplate.InnerPanel.TabIndex = 11;
      this.mainTemplate.InnerPanel.Text = null;
      this.mainTemplate.Location = new System.Drawing.Point(0, 0);
      this.mainTemplate.Margin = new System.Windows.Forms.Padding(4);
      this.mainTemplate.Name = "mainTemplate";
      this.mainTemplate.ShowAboutButton = true;
      this.mainTemplate.ShowActivateButton = true;
      this.mainTemplate.ShowBarMenu = true;
      this.mainTemplate.ShowHeaderPanel = true;
      this.mainTemplate.ShowHelpButton = true;
      this.mainTemplate.ShowLogoButton = true;
      this.mainTemplate.ShowNoticeButton = false;
      this.mainTemplate.ShowOptionsButton = false;
      this.mainTemplate.ShowSupportButton = true;
      this.mainTemplate.Size = new System.Drawing.Size(315, 326);
      this.mainTemplate.TabIndex = 1;
      this.mainTemplate.ThreadInfoProperties = null;
      this.mainTemplate.UseAutoScroll = false;
      this.mainTemplate.Load += new System.EventHandler(this.onMainTemplate_Load);
      // 
      // buttonsToolbar
      // 
      this.buttonsToolbar.BackColor = System.Drawing.Color.White;
      this.buttonsToolbar.Controls.Add(this.btnDelete);
      this.buttonsToolbar.Controls.Add(this.lineSeparator1);
      this.buttonsToolbar.Controls.Add(this.btnNew);
      this.buttonsToolbar.Location = new System.Drawing.Point(11, 12);
      this.buttonsToolbar.Name = "buttonsToolbar";
      this.buttonsToolbar.Size = new System.Drawing.Size(267, 25);
      this.buttonsToolbar.TabIndex = 9;
      this.buttonsToolbar.Text = "Comments Toolbar";
      // 
      // btnDelete
      // 
      this.btnDelete.Badge = -1;
      this.btnDelete.BadgeImage = null;
      this.btnDelete.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.btnDelete.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Without_Arrow;
      this.btnDelete.DisabledBadgeImage = null;
      this.btnDelete.DisabledImage = null;
      this.btnDelete.DisableTableStyle = false;
      this.btnDelete.Dock = System.Windows.Forms.DockStyle.Left;
      this.btnDelete.Image = null;
      this.btnDelete.ImageSprite = null;
      this.btnDelete.ImageIndex = 14;
      this.btnDelete.Location = new System.Drawing.Point(31, 0);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(24, 25);
      this.btnDelete.TabIndex = 8;
      this.btnDelete.Text = null;
      this.btnDelete.WithArrow = false;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // lineSeparator1
      // 
      this.lineSeparator1.Dock = System.Windows.Forms.DockStyle.Left;
      this.lineSeparator1.Location = new System.Drawing.Point(24, 0);
      this.lineSeparator1.Name = "lineSeparator1";
      this.lineSeparator1.Size = new System.Drawing.Size(7, 25);
      this.lineSeparator1.TabIndex = 6;
      this.lineSeparator1.TabStop = false;
      this.lineSeparator1.UseDefaultStyle = true;
      // 
      // btnNew
      // 
      this.btnNew.AutoSize = true;
      this.btnNew.Badge = -1;
      this.btnNew.BadgeImage = null;
      this.btnNew.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.btnNew.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Without_Arrow;
      this.btnNew.DisabledBadgeImage = null;
      this.btnNew.DisabledImage = null;
      this.btnNew.DisableTableStyle = false;
      this.btnNew.Dock = System.Windows.Forms.DockStyle.Left;
      this.btnNew.Image = null;
      this.btnNew.ImageSprite = null;
      this.btnNew.ImageIndex = 3;
      this.btnNew.Location = new System.Drawing.Point(0, 0);
      this.btnNew.Name = "btnNew";
      this.btnNew.Size = new System.Drawing.Size(24, 24);
      this.btnNew.TabIndex = 2;
      this.btnNew.Text = null;
      this.btnNew.WithArrow = true;
      this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
      // 
      // panWatermarks
      // 
      this.panWatermarks.AutoScroll = true;
      this.panWatermarks.Controls.Add(this.buttonClearExcelWatermark);
      this.panWatermarks.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panWatermarks.Location = new System.Drawing.Point(0, 0);
      this.panWatermarks.Name = "panWatermarks";
      this.panWatermarks.PanelType = ObroVik.AddIns.AdxControls.PanelType.Primary;
      this.panWatermarks.Size = new System.Drawing.Size(315, 278);
      this.panWatermarks.TabIndex = 2;
      this.panWatermarks.Text = null;
      // 
      // buttonClearExcelWatermark
      // 
      this.buttonClearExcelWatermark.Badge = -1;
      this.buttonClearExcelWatermark.BadgeImage = null;
      this.buttonClearExcelWatermark.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonClearExcelWatermark.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Standard;
      this.buttonClearExcelWatermark.DisabledBadgeImage = null;
      this.buttonClearExcelWatermark.DisabledImage = null;
      this.buttonClearExcelWatermark.DisableTableStyle = false;
      this.buttonClearExcelWatermark.Image = null;
      this.buttonClearExcelWatermark.ImageSprite = null;
      this.buttonClearExcelWatermark.Location = new System.Drawing.Point(177, 234);
      this.buttonClearExcelWatermark.Name = "buttonClearExcelWatermark";
      this.buttonClearExcelWatermark.Size = new System.Drawing.Size(126, 24);
      this.buttonClearExcelWatermark.TabIndex = 3;
      this.buttonClearExcelWatermark.Text = "#Remove Watermark";
      this.buttonClearExcelWatermark.WithArrow = false;
      this.buttonClearExcelWatermark.Click += new System.EventHandler(this.buttonClear_Click);
      // 
      // contextMenuNew
      // 
      this.contextMenuNew.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTextWatermark,
            this.newPictureWatermark});
      this.contextMenuNew.Name = "contextMenuInsert";
      this.contextMenuNew.ShowItemToolTips = false;
      this.contextMenuNew.Size = new System.Drawing.Size(198, 64);
      this.contextMenuNew.UseDefaultStyle = true;
      // 
      // newTextWatermark
      // 
      this.newTextWatermark.ImageSprite = null;
      this.newTextWatermark.Name = "newTextWatermark";
      this.newTextWatermark.Padding = new System.Windows.Forms.Padding(0);
      this.newTextWatermark.Size = new System.Drawing.Size(197, 30);
      this.newTextWatermark.Text = "New text watermark";
      this.newTextWatermark.UseDefaultStyle = true;
      this.newTextWatermark.Click += new System.EventHandler(this.newTextWatermark_Click);
      // 
      // newPictureWatermark
      // 
      this.newPictureWatermark.ImageSprite = null;
      this.newPictureWatermark.Name = "newPictureWatermark";
      this.newPictureWatermark.Padding = new System.Windows.Forms.Padding(0);
      this.newPictureWatermark.Size = new System.Drawing.Size(197, 30);
      this.newPictureWatermark.Text = "New picture watermark";
      this.newPictureWatermark.UseDefaultStyle = true;
      this.newPictureWatermark.Click += new System.EventHandler(this.newImageWatermark_Click);
      // 
      // TaskPaneWatermark2
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScroll = false;
      this.ClientSize = new System.Drawing.Size(315, 326);
      this.Controls.Add(this.mainTemplate);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "TaskPaneWatermark2";
      this.Text = "TaskPaneWatermark2";
      this.ADXBeforeTaskPaneShow += new ObroVik.XL.ADXBeforeTaskPaneShowEventHandler(this.on_ADXBeforeTaskPaneShow);
      this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.on_ADXAfterTaskPaneShow);
      this.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(this.onADX_AfterTaskPaneHide);
      this.ADXBeforeCellEdit += new ObroVik.XL.ADXBeforeCellEditEventHandler(this.on_ADXBeforeCellEdit);
      this.ADXAfterCellEdit += new ObroVik.XL.ADXAfterCellEditEventHandler(this.on_ADXAfterCellEdit);
      this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.on_ADXPostMessageReceived);
      this.ADXCloseButtonClick += new ObroVik.XL.ADXCloseButtonClickEventHandler(this.on_ADXCloseButtonClick);
      this.ADXSplitterMove += new ObroVik.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.on_ADXSplitterMove);
      this.Shown += new System.EventHandler(this.on_Shown);
      this.SizeChanged += new System.EventHandler(this.onMainPanel_SizeChanged);
      this.mainTemplate.HeaderPanel.ResumeLayout(false);
      this.mainTemplate.InnerPanel.ResumeLayout(false);
      this.buttonsToolbar.ResumeLayout(false);
      this.buttonsToolbar.PerformLayout();
      this.panWatermarks.ResumeLayout(false);
      this.contextMenuNew.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
