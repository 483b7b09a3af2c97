/*
 * Shows a wizard tab that lists the saved merge-duplicate scenarios loaded from JSON files. The
 * user can pick one, or the leading "none" row, delete a scenario with a per-row button, and
 * choose whether to run it on its saved workbook or the current one. Each focus change in the
 * table writes the chosen scenario into ActionProcess.instance.WizardScenario, which Validate,
 * UpdateWhatBookUse and the radio handler then read or change. updateControls reloads the list
 * whenever the tab is attached to a parent and posts a deferred call that disables the owner's
 * selection manager. A small derived step control switches its caption tooltip to a super tooltip.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.UserControls;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.XLCombineRows.Classes;
using CompareWorksheets;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows {
  [ComVisible(false)]
	public class SavedSettingsTab : CustomTab
	{
    List<MergeDuplicateScenario> scenarious;
    private System.ComponentModel.IContainer components;
    private AdxControls.Label labelSelectScenario;
    internal AdxControls.Table tree;
    private AdxControls.TableColumn tableColumnName;
    private AdxControls.Button buttonDeleteScenario;
    private AdxControls.PictureBox pictureBoxScenario;
    private WizardStepControl wizardStepControl;
    private AdxControls.Label labelWhatBookUse;
    private AdxControls.RadioButton radioUseSavedWorkbook;
    private AdxControls.RadioButton radioUseCurrentWorkbook;

		/// <summary>
		/// InitializeComponent must run before Initialize, because Initialize reaches
		/// updateControls, which fills the table. The delete button's sprite is assigned afterwards
		/// because the designer code leaves ImageSprite null.
		/// </summary>
		public SavedSettingsTab(crwWizard wizard) : base(true, 0, 4) {
      TabKindID = TabKind.SavedSettingsTab;
      this.ID = 0;
      this.owner = wizard;
      InitializeComponent();
      this.stepsPainter.LineStep = 0;
      this.Initialize();
      this.buttonDeleteScenario.ImageSprite = Common.DPISprites.Close;
      this.buttonDeleteScenario.SetTooltip(Localization.ui.buttonDeleteScenarioToolTip);
      this.applyLanguage();
    }

    /// <summary>
    /// When false, tree_FocusedNodeChanged returns at once, so the focused row can be reassigned
    /// without touching the wizard scenario.
    /// </summary>
    private bool raiseFocusedNodeChanged = true;
    /// <summary>
    /// Stretches the table down to a DPI-scaled gap of 12 above labelWhatBookUse. For example, a
    /// label top of 365, a table top of 115 and a gap of 12 give a height of 238, the designer
    /// height.
    /// </summary>
    private void InternalOnResize() {
      if (this.labelWhatBookUse != null && this.tree != null) {
        this.tree.Height = this.labelWhatBookUse.Top - this.tree.Top - DPIUtils.GetDPISize(12, this.DPI);
      }
    }

    private void applyLanguage() {
      this.labelSelectScenario.Text = Localization.ui.labelSelectScenario;
      this.wizardStepControl.CaptionText = this.StepCaptionText;
    }

    internal override void Initialize() {
      base.Initialize();
      this.updateControls();
    }

    public override string StepCaptionText {
      get {
        return Localization.ui.txtScenariosTab;
      }
    }

    /// <summary>
    /// A focused row holding a scenario means the wizard can start at once, while the "none" row
    /// (Tag null) leads to the next step.
    /// </summary>
    internal override string ButttonNextText() {
      if (this.tree.FocusedNode != null && this.tree.FocusedNode.Tag != null) {
        return Localization.ui.btnStartText;
      }
      return Localization.ui.btnNextText;
    }

    /// <summary>
    /// A focused scenario row is accepted only if CheckFilesAndSheets returns an empty string; any
    /// other text is shown as an error and the tab stays. The "none" row installs a fresh empty
    /// scenario. Any exception is shown and returns false.
    /// </summary>
    internal override bool Validate() {
      bool result = true;

      try {
        if (this.tree.FocusedNode.Tag != null) {
          if (this.tree.FocusedNode == null  || !(this.tree.FocusedNode.Tag is MergeDuplicateScenario) && !(this.tree.FocusedNode.Tag is MergeDuplicateScenario)) {
            Messages.ShowInformation(
                ActionProcess.instance.GetIcon(),
                Localization.messages.msgPleaseSelectSavedSettings,
                AddinManager.CaptionProductNameShort);
            return false;
          } else {
            string checkFile = string.Empty;
            MergeDuplicateScenario selectedScenario = null;

            if (this.tree.FocusedNode.Tag is MergeDuplicateScenario) {
              selectedScenario = this.tree.FocusedNode.Tag as MergeDuplicateScenario;
              checkFile = selectedScenario.CheckFilesAndSheets();
            }

            if (checkFile.Length > 0) {
              Messages.ShowError(ActionProcess.instance.GetIcon(), checkFile, AddinManager.CaptionProductNameShort);
              return false;
            }

            ActionProcess.instance.WizardScenario = selectedScenario;
          }
        } else {
          ActionProcess.instance.WizardScenario = new MergeDuplicateScenario();
        }
      } catch(Exception exc) {
        Messages.ShowError(ActionProcess.instance.GetIcon(), exc.Message, ActionProcess.instance.GetCaption());
        return false;
      }

      return result;
    }

    /// <summary>
    /// The table is rebuilt only when at least one scenario loads: a "none" row with a null Tag
    /// comes first, then one row per scenario in load order. Focusing the first row makes "none"
    /// the default. With no saved scenarios, the existing rows and SavedScenariousCount are left as
    /// they are.
    /// </summary>
    private void updateControls() {
      this.tree.Focus();

      this.scenarious = mergeDuplicatesScenarioSettings.LoadAllJsonFiles();
      if (this.scenarious.Count > 0) {
        owner.SavedScenariousCount = this.scenarious.Count;
        this.tree.BeginLoadNodes();
        this.tree.Nodes.Clear();

        TableNode noneScenario = this.tree.Nodes.Add();
        noneScenario.Tag = null;
        noneScenario.SetValue(0, Localization.ui.noneScenario);

        foreach (var scen in this.scenarious) {
          TableNode scenario = this.tree.Nodes.Add();
          scenario.Tag = scen;
          scenario.SetValue(0, scen.Name);
        }
        this.tree.EndLoadNodes();
        this.tree.FocusedNode = this.tree.FirstNode;
      }

      // Disabling goes through the async dispatcher, so it runs later rather than inside this
      // call.
      this.owner.AsyncDispatcher.PostCallback("Disable_SelectionManager", new AdxHelper.AsyncHandler((obj) => {
        this.owner.SelectionManager.Enabled = false;
      }), null);
    }

    /// <summary>
    /// Focus is posted through the dispatcher with the control as the parameter, so it is applied
    /// after the current event finishes.
    /// </summary>
    private void setAsyncFocus(Control control) {
      this.owner.AsyncDispatcher.PostCallback("SetAsyncFocus", 
        new AdxHelper.AsyncHandler((param) => (param as Control).Focus()), control);
    }

    /// <summary>
    /// Each attach to a new parent reloads the scenario list; detaching, where Parent becomes null,
    /// does nothing.
    /// </summary>
    private void on_ParentChanged(object sender, EventArgs e) {
      if (this.Parent != null) {
        this.updateControls();
      }
    }

    /// <summary>
    /// The Next button text is refreshed first, then the wizard scenario is set. No row or the
    /// "none" row gives the owner's empty scenario; any other row gives its tagged scenario. The
    /// workbook choice is refreshed last.
    /// </summary>
    private void tree_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e) {
      if (!this.raiseFocusedNodeChanged) {
        return;
      }

      this.setAsyncFocus(this.tree);
      this.owner.UpdateNextText();

      if (this.tree.FocusedNode == null || this.tree.FocusedNode.Tag == null) {
        ActionProcess.instance.WizardScenario =  owner.ActionProcess.GetEmptyScenario();
      } else {
        var scenario = this.tree.FocusedNode.Tag as MergeDuplicateScenario;
        ActionProcess.instance.WizardScenario = scenario;
      }

      this.UpdateWhatBookUse();
    }

    /// <summary>
    /// The workbook choice appears only for a scenario that is ready to run. The saved option names
    /// the first sheet and the table name and shows the file path as its tooltip. The radio states
    /// mirror UseCurrentWorkbook.
    /// </summary>
    private void UpdateWhatBookUse() {
      if (ActionProcess.instance.WizardScenario.IsReadyForRunning) {
        labelWhatBookUse.Text = Templates.Localization.messages.msgScenarioWhatTableToUse;
        string fileName = string.Empty;
        string sheetName = string.Empty;
        string path = string.Empty;

        var scenario = ActionProcess.instance.WizardScenario;
        if (scenario != null) {
          fileName = scenario.Table.Name;
          sheetName = scenario.Table.Sheets[0].Name;
          path = scenario.Table.FilePath;
        }

        radioUseSavedWorkbook.Text = string.Format(Templates.Localization.messages.msgScenarioUseWorksheetSavedInScenario,
            sheetName,
            fileName);
        radioUseSavedWorkbook.SetTooltip(path);
        radioUseCurrentWorkbook.Text = Templates.Localization.messages.msgScenarioUseCurrentWorksheet;
        this.radioUseSavedWorkbook.Visible = true;
        this.radioUseCurrentWorkbook.Visible = true;
        this.labelWhatBookUse.Visible = true;
        this.radioUseCurrentWorkbook.Checked = ActionProcess.instance.WizardScenario.UseCurrentWorkbook;
        this.radioUseSavedWorkbook.Checked = !ActionProcess.instance.WizardScenario.UseCurrentWorkbook;
      } else {
        this.radioUseSavedWorkbook.Visible = false;
        this.radioUseCurrentWorkbook.Visible = false;
        this.labelWhatBookUse.Visible = false;
      }
    }

    private void button1_Click(object sender, EventArgs e) {
      this.raiseFocusedNodeChanged = false;

      var temp = this.tree.FocusedNode;
      this.tree.FocusedNode = null;
      this.tree.FocusedNode = temp;

      this.tree.FocusedNode.Selected = true;

      this.setAsyncFocus(this.tree);

      this.raiseFocusedNodeChanged = true;
    }

    private void buttonDeleteScenario_Click(object sender, EventArgs e) {
    }

    /// <summary>
    /// A click on a row's column button routes to the delete flow for that row.
    /// </summary>
    private void tree_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e) {
      this.DoDeleteClick(e.Node);
    }

    /// <summary>
    /// Only rows tagged with a scenario can be deleted. After a Yes answer, the scenario is deleted
    /// first, then its row is removed and focus returns to the first row. A No answer leaves
    /// everything unchanged.
    /// </summary>
    private void DoDeleteClick(TableNode node) {
      if (node != null) {
        var scenario = node.Tag as MergeDuplicateScenario;
        if (scenario != null){
          if (Messages.ShowQuestion(ActionProcess.instance.GetIcon(), 
            string.Format(Localization.messages.msgDoYouWantToDeleteTheScenario, scenario.Name),
            ActionProcess.instance.GetCaption(), MessageBoxButtons.YesNo, "") == DialogResult.Yes) {
            scenario.Delete();
            this.tree.Nodes.Remove(node);
            this.tree.FocusedNode = this.tree.FirstNode;
          }
        }
      }
    }

    /// <summary>
    /// Hides the delete button on any row whose Tag is not a scenario, which here means the "none"
    /// row.
    /// </summary>
    private void tree_NeedShowButtonsForNode(object sender, TableShowButtonsEventArgs e) {
      if (!(e.Node.Tag is MergeDuplicateScenario)) {
        e.Show = false;
      }
    }

    private void pictureBoxScenario_Click(object sender, EventArgs e) {

    }

    /// <summary>
    /// Only this radio's CheckedChanged is handled, so the saved-workbook choice is recorded as
    /// UseCurrentWorkbook being false.
    /// </summary>
    private void radioUseCurrentWorkbook_CheckedChanged(object sender, EventArgs e) {
      ActionProcess.instance.WizardScenario.UseCurrentWorkbook = this.radioUseCurrentWorkbook.Checked;
    }

    private void SavedSettingsTab_Resize(object sender, EventArgs e) {
      InternalOnResize();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The Resize and ParentChanged handlers are attached after the tab's size is set, near the end
    /// of layout setup.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavedSettingsTab));
      this.labelSelectScenario = new ObroVik.AddIns.AdxControls.Label();
      this.tree = new ObroVik.AddIns.AdxControls.Table();
      this.tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
      this.buttonDeleteScenario = new ObroVik.AddIns.AdxControls.Button();
      this.pictureBoxScenario = new ObroVik.AddIns.AdxControls.PictureBox();
      this.labelWhatBookUse = new ObroVik.AddIns.AdxControls.Label();
      this.radioUseSavedWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
      this.radioUseCurrentWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
      this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScenario)).BeginInit();
      this.SuspendLayout();
      // 
      // labelSelectScenario
      // 
      this.labelSelectScenario.AutoSize = true;
      this.labelSelectScenario.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelSelectScenario.LabelType = ObroVik.AddIns.AdxControls.LabelType.SansSerif;
      this.labelSelectScenario.Location = new System.Drawing.Point(62, 87);
      this.labelSelectScenario.Name = "labelSelectScenario";
      this.labelSelectScenario.Size = new System.Drawing.Size(141, 15);
      this.labelSelectScenario.TabIndex = 21;
      this.labelSelectScenario.Text = "Select your saved scenario:";
      // 
      // tree
      // 
      this.tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tree.AutoHeightMaxValue = 0;
      this.tree.CheckNodeOnClick = false;
      this.tree.ColumnHeadersVisible = false;
      this.tree.Columns.Add(this.tableColumnName);
      this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.None;
      this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
      this.tree.HighlightedText = null;
      this.tree.Location = new System.Drawing.Point(62, 115);
      this.tree.MultiSelect = false;
      this.tree.Name = "tree";
      this.tree.ShowHeaderCheckBox = false;
      this.tree.ShowTooltips = true;
      this.tree.Size = new System.Drawing.Size(480, 238);
      this.tree.TabIndex = 48;
      this.tree.UseDefaultStyle = true;
      this.tree.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.tree_FocusedNodeChanged);
      this.tree.ColumnButtonClick += new ObroVik.AddIns.AdxControls.TableNodeButtonClickEventHandler(this.tree_ColumnButtonClick);
      this.tree.NeedShowButtonsForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.tree_NeedShowButtonsForNode);
      // 
      // tableColumnName
      // 
      this.tableColumnName.AllowHighlightText = true;
      this.tableColumnName.AllowSort = false;
      this.tableColumnName.Buttons.Add(this.buttonDeleteScenario);
      this.tableColumnName.Caption = "Name";
      this.tableColumnName.Checked = false;
      this.tableColumnName.CheckState = System.Windows.Forms.CheckState.Unchecked;
      this.tableColumnName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
      this.tableColumnName.FieldName = "";
      this.tableColumnName.Fixed = false;
      this.tableColumnName.FullSizeButtons = false;
      this.tableColumnName.Image = null;
      this.tableColumnName.ImageSprite = null;
      this.tableColumnName.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnName.Items")));
      this.tableColumnName.MaxPopupItemsCount = 10;
      this.tableColumnName.MinimumWidth = 5;
      this.tableColumnName.NullValue = "";
      this.tableColumnName.ShowHeaderCheckBox = false;
      this.tableColumnName.SortOrder = System.Windows.Forms.SortOrder.None;
      this.tableColumnName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.tableColumnName.Visible = true;
      this.tableColumnName.Width = 75;
      // 
      // buttonDeleteScenario
      // 
      this.buttonDeleteScenario.Badge = -1;
      this.buttonDeleteScenario.BadgeImage = null;
      this.buttonDeleteScenario.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonDeleteScenario.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
      this.buttonDeleteScenario.DisabledBadgeImage = null;
      this.buttonDeleteScenario.DisabledImage = null;
      this.buttonDeleteScenario.DisabledImageSprite = null;
      this.buttonDeleteScenario.DisableTableStyle = false;
      this.buttonDeleteScenario.Image = null;
      this.buttonDeleteScenario.ImageSprite = null;
      this.buttonDeleteScenario.Location = new System.Drawing.Point(0, 0);
      this.buttonDeleteScenario.Name = "buttonDeleteScenario";
      this.buttonDeleteScenario.Size = new System.Drawing.Size(24, 24);
      this.buttonDeleteScenario.TabIndex = 0;
      this.buttonDeleteScenario.Text = null;
      this.buttonDeleteScenario.UseVisualStyleBackColor = true;
      this.buttonDeleteScenario.WithArrow = false;
      this.buttonDeleteScenario.Click += new System.EventHandler(this.buttonDeleteScenario_Click);
      // 
      // pictureBoxScenario
      // 
      this.pictureBoxScenario.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pictureBoxScenario.Image = global::CompareWorksheets.AddinImages.i_blue_16;
      this.pictureBoxScenario.Location = new System.Drawing.Point(205, 87);
      this.pictureBoxScenario.Name = "pictureBoxScenario";
      this.pictureBoxScenario.Size = new System.Drawing.Size(16, 16);
      this.pictureBoxScenario.TabIndex = 49;
      this.pictureBoxScenario.TabStop = false;
      this.pictureBoxScenario.Visible = false;
      this.pictureBoxScenario.Click += new System.EventHandler(this.pictureBoxScenario_Click);
      // 
      // labelWhatBookUse
      // 
      this.labelWhatBookUse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelWhatBookUse.AutoSize = true;
      this.labelWhatBookUse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelWhatBookUse.LabelType = ObroVik.AddIns.AdxControls.LabelType.SansSerif;
      this.labelWhatBookUse.Location = new System.Drawing.Point(62, 365);
      this.labelWhatBookUse.Name = "labelWhatBookUse";
      this.labelWhatBookUse.Size = new System.Drawing.Size(156, 15);
      this.labelWhatBookUse.TabIndex = 5;
      this.labelWhatBookUse.Text = "#Choose what workbook use:";
      // 
      // radioUseSavedWorkbook
      // 
      this.radioUseSavedWorkbook.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.radioUseSavedWorkbook.AutoSize = true;
      this.radioUseSavedWorkbook.Checked = true;
      this.radioUseSavedWorkbook.Location = new System.Drawing.Point(80, 389);
      this.radioUseSavedWorkbook.Name = "radioUseSavedWorkbook";
      this.radioUseSavedWorkbook.Size = new System.Drawing.Size(171, 19);
      this.radioUseSavedWorkbook.TabIndex = 4;
      this.radioUseSavedWorkbook.TabStop = true;
      this.radioUseSavedWorkbook.Text = "Saved in scenario workbook:";
      this.radioUseSavedWorkbook.UseDefaultStyle = true;
      // 
      // radioUseCurrentWorkbook
      // 
      this.radioUseCurrentWorkbook.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.radioUseCurrentWorkbook.AutoSize = true;
      this.radioUseCurrentWorkbook.Location = new System.Drawing.Point(80, 413);
      this.radioUseCurrentWorkbook.Name = "radioUseCurrentWorkbook";
      this.radioUseCurrentWorkbook.Size = new System.Drawing.Size(166, 19);
      this.radioUseCurrentWorkbook.TabIndex = 6;
      this.radioUseCurrentWorkbook.Text = "Current opened workbook: ";
      this.radioUseCurrentWorkbook.UseDefaultStyle = true;
      this.radioUseCurrentWorkbook.CheckedChanged += new System.EventHandler(this.radioUseCurrentWorkbook_CheckedChanged);
      // 
      // wizardStepControl
      // 
      this.wizardStepControl.CaptionText = "";
      this.wizardStepControl.CaptionToolTipVisible = false;
      this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
      this.wizardStepControl.Name = "wizardStepControl";
      this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Highlighted;
      this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
      this.wizardStepControl.StepText = "";
      this.wizardStepControl.TabIndex = 2;
      this.wizardStepControl.TabStop = false;
      // 
      // SavedSettingsTab
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.pictureBoxScenario);
      this.Controls.Add(this.tree);
      this.Controls.Add(this.labelSelectScenario);
      this.Controls.Add(this.wizardStepControl);
      this.Controls.Add(this.labelWhatBookUse);
      this.Controls.Add(this.radioUseSavedWorkbook);
      this.Controls.Add(this.radioUseCurrentWorkbook);
      this.Margin = new System.Windows.Forms.Padding(6);
      this.Name = "SavedSettingsTab";
      this.Size = new System.Drawing.Size(604, 469);
      this.Resize += new System.EventHandler(this.SavedSettingsTab_Resize);
      this.ParentChanged += new System.EventHandler(this.on_ParentChanged);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScenario)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }

  /// <summary>
  /// Step control whose caption tooltip uses the super tooltip style instead of the base setting.
  /// </summary>
  public class SavedSettingsWizardStepControl : WizardStepControl {
    public SavedSettingsWizardStepControl() {
      this.advControlCaptionToolTip.InfoTipType = AdxControls.InfoTipType.SuperTooltip;
    }
  }
}
