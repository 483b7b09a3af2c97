/*
 * Shows the saved merge scenarios for the wizard's scenario type as the first wizard step and
 * passes the chosen one to the shared ActionProcess. updateControls rebuilds the list from the
 * JSON store each time the tab is initialized or re-parented, with a leading "none" row whose Tag
 * is null. Focus changes, the workbook radio buttons and Validate all write
 * ActionProcess.Instance.WizardScenario, so whichever runs last decides what the next steps see.
 * Deleting a scenario removes it from storage and from the list after the user confirms.
 */
namespace ObroVik.AddIns.MultiMergeTables
{
    using ObroVik.AddIns.AdxControls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Templates;
    using ObroVik.AddIns.Templates.CustomControls;

    [ComVisible(false)]
    public class SavedSettingsTab : CustomTab
    {
        /// <summary>
        /// Scenarios loaded by the most recent updateControls call. It is replaced on every reload
        /// and is not updated when a scenario is deleted.
        /// </summary>
        private MultiMergeSavedSettings settings;

        private IContainer components;
        private ObroVik.AddIns.AdxControls.Label labelSelectScenario;
        internal ObroVik.AddIns.AdxControls.Table tree;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnName;
        private ObroVik.AddIns.AdxControls.Button buttonDeleteScenario;
        private ObroVik.AddIns.AdxControls.PictureBox pictureBoxScenario;
        private ObroVik.AddIns.AdxControls.Label labelWhatBookUse;
        private ObroVik.AddIns.AdxControls.RadioButton radioUseSavedWorkbook;
        private ObroVik.AddIns.AdxControls.RadioButton radioUseCurrentWorkbook;

        /// <summary>
        /// When false, tree_FocusedNodeChanged returns at once, so the focused node can be changed
        /// without touching WizardScenario or the radio buttons.
        /// </summary>
        private bool raiseFocusedNodeChanged = true;

        public SavedSettingsTab(MtwWizard wizard)
          : base(wizard, WizardTabId.SavedSettingsTab)
        {
            this.owner = wizard;
            this.InitializeComponent();
            // Must follow InitializeComponent, because it reads the overridden Step of the fully
            // built tab.
            this.stepsPainter.LineStep = this.Step;
            Initialize();
            this.buttonDeleteScenario.ImageSprite = DPISprites.Close;
            this.buttonDeleteScenario.SetTooltip(Localization.ui.buttonDeleteScenarioToolTip);
            switch (this.owner.ScenarioType)
            {
                case ScenarioType.MergeMasterFromMultipleLookupTables:
                    // The help icon is created hidden in InitializeComponent, so setting its
                    // sprite here does not show it by itself.
                    this.pictureBoxScenario.ImageSprite = AddinDPISprites_MLs.I_blue;
                    break;
                case ScenarioType.MergeSeveralTablesFromSingleLookupTable:
                    this.pictureBoxScenario.ImageSprite = AddinDPISprites_MsL.I_blue;
                    break;
            }
            this.applyLanguage();
        }

        private void InternalOnResize()
        {
            if (this.labelWhatBookUse != null && this.tree != null)
            {
                // Stretches the list down to 12 DPI-scaled pixels above the bottom-anchored
                // workbook label. The null check lets this run safely before InitializeComponent
                // has created the controls.
                this.tree.Height = this.labelWhatBookUse.Top - this.tree.Top - DPIUtils.GetDPISize(12, this.DPI); ;
            }
        }

        private void applyLanguage()
        {
            wizardStepControl.CaptionText = StepCaptionText;
            wizardStepControl.StepText = string.Empty;
            this.labelSelectScenario.Text = Localization.ui.labelSelectScenario;
        }
        
        internal override void Initialize()
        {
            base.Initialize();
            this.updateControls();
        }

        public override int Step
        {
            // Zero places this tab first in the wizard's step painter.
            get { return 0; ; }
        }

        public override string StepCaptionText
        {
            get { return Localization.ui.txtScenariosTab; }
        }

        internal override string ButttonNextText()
        {
            // A focused row with a Tag is a saved scenario, which can run directly, so the button
            // reads Start. The "none" row, or no focus at all, leads into the normal steps with
            // Next.
            if ((this.tree.FocusedNode != null && this.tree.FocusedNode.Tag != null))
            {
                return Localization.ui.btnStartText;
            }
            else
                return Localization.ui.btnNextText;
            
        }

        /// <summary>
        /// Returns false to keep the wizard on this tab. Every failure is reported to the user
        /// first, either by a message box here or by the catch block.
        /// </summary>
        internal override bool Validate()
        {
            bool result = true;
            try
            {
                if (this.tree.FocusedNode != null && this.tree.FocusedNode.Tag != null)
                {
                    if (this.tree.FocusedNode == null || !(tree.FocusedNode.Tag is Scenario))
                    {
                        Messages.ShowInformation(AddinManager.Instance.Icon, Localization.messages.msgPleaseSelectSavedSettings, AddinManager.Instance.WizardCaption, MessageBoxButtons.OK, "");
                        return false;
                    }
                    Scenario scenario = this.tree.FocusedNode.Tag as Scenario;
                    // An empty string means every workbook and sheet that the scenario names could
                    // be found. Any other text is the message shown to the user.
                    string error = scenario.CheckFilesAndSheets();
                    if (error.Length > 0)
                    {
                        Messages.ShowError(AddinManager.Instance.Icon, error, AddinManager.Instance.WizardCaption);
                        return false;
                    }

                    ActionProcess.Instance.WizardScenario = scenario;

                }
                else
                {
                    // The "none" path starts a blank scenario of the wizard's type and rebuilds
                    // the master table from the range the user picked. Writing to MasterTables[0]
                    // relies on InitializeMasterTable leaving at least one entry.
                    ActionProcess.Instance.WizardScenario = new Scenario { ScenarioType = this.owner.ScenarioType };
                    ActionProcess.Instance.ClearMasterLookupTables();
                    ActionProcess.Instance.InitializeMasterTable(this.owner.selectRangeControllerItemMaster);

                    Microsoft.Office.Interop.Excel.Range rangeMaster = this.owner.selectRangeControllerItemMaster.GetRange();
                    ActionProcess.Instance.MasterTables[0].Selection = rangeMaster;

                    this.owner.updateHeaderParams(this.owner.selectRangeControllerItemMaster, false, false);

                }
            }
            catch (Exception ex)
            {
                Messages.ShowError(AddinManager.Instance.Icon, ex.Message, AddinManager.Instance.WizardCaption);
                return false;
            }
            return result;
        }
        
        #region Методы

        private void updateControls()
        {
            this.tree.Focus();
            // Reloads from disk on every call, so scenarios saved or deleted elsewhere appear the
            // next time the tab is initialized or re-parented.
            settings = MultiMergeSavedSettings.LoadFromJsonFiles(owner.ScenarioType);
            // With no saved scenarios the tree is not cleared, so any rows it already holds
            // remain.
            if (settings.Scenarios.Count > 0)
            {
                this.tree.BeginLoadNodes();
                this.tree.Nodes.Clear();
                // Row 0 always stands for "no scenario". Its null Tag is what ButttonNextText,
                // Validate, the focus handler and the delete logic test for.
                TableNode noneNode = this.tree.Nodes.Add();
                noneNode.Tag = null;
                noneNode.SetValue(0, Localization.ui.noneScenario);
                foreach (Scenario scenario in settings.Scenarios)
                {
                    TableNode node = this.tree.Nodes.Add();
                    node.Tag = scenario;
                    node.SetValue(0, scenario.Name);
                }
                this.tree.EndLoadNodes();
                // Always starts on the "none" row, so a fresh load means no saved scenario is
                // chosen.
                this.tree.FocusedNode = this.tree.FirstNode;

            }
        }

        private void setAsyncFocus(System.Windows.Forms.Control control)
        {
            // Posts the Focus call through the owner's dispatcher with a delay of 30 instead of
            // calling it directly, so focus is set after the current handler has finished.
            owner.AsyncDispatcher.PostCallback("SetAsyncFocus", (object param) => { (param as System.Windows.Forms.Control).Focus(); }, control, 30);
        }

        #endregion

        #region Обработчики событий

        private void on_ParentChanged(object sender, EventArgs e)
        {
            this.updateControls();
        }
        
        private void tree_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
        {
            if (!raiseFocusedNodeChanged)
                return;
            this.setAsyncFocus(tree);
            this.owner.UpdateNextText();
            // The "none" row, or no row, gives a blank scenario and hides the workbook choice,
            // because there is no saved workbook to choose.
            if (this.tree.FocusedNode == null || this.tree.FocusedNode.Tag == null)
            {
                ActionProcess.Instance.WizardScenario = new Scenario { ScenarioType = this.owner.ScenarioType };
                this.radioUseSavedWorkbook.Visible = false;
                this.radioUseCurrentWorkbook.Visible = false;
                this.labelWhatBookUse.Visible = false;
            }
            else
            {
                Scenario scenario = this.tree.FocusedNode.Tag as Scenario;
                // Stores the same Scenario object held by the tree node, so
                // radioUseCurrentWorkbook_CheckedChanged writes straight into the saved entry.
                ActionProcess.Instance.WizardScenario = scenario;

                if (ActionProcess.Instance.WizardScenario.ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
                {
                    this.labelWhatBookUse.Text = String.Format(Templates.Localization.messages.msgScenarioWhatWorksheetToUseFor, "main table");
                    // The radio texts change only when the scenario lists a master book, and they
                    // use its first book and first sheet. With no books, the texts from the
                    // previously focused row stay.
                    if (ActionProcess.Instance.WizardScenario.MasterBooks.Count > 0)
                    {
                        this.radioUseSavedWorkbook.Text = String.Format(Templates.Localization.messages.msgScenarioUseWorksheetSavedInScenario, ActionProcess.Instance.WizardScenario.MasterBooks[0].Sheets[0].Name, ActionProcess.Instance.WizardScenario.MasterBooks[0].Name);
                        this.radioUseSavedWorkbook.SetTooltip(ActionProcess.Instance.WizardScenario.MasterBooks[0].FilePath);
                        this.radioUseCurrentWorkbook.Text = Templates.Localization.messages.msgScenarioUseCurrentWorksheet;
                    }
                }
                else
                {
                    this.labelWhatBookUse.Text = String.Format(Templates.Localization.messages.msgScenarioWhatWorksheetToUseFor, "lookup table");
                    // For the single-lookup type the first lookup book is offered instead, named
                    // by workbook only, with no sheet.
                    if (ActionProcess.Instance.WizardScenario.LookupBooks.Count > 0)
                    {
                        this.radioUseSavedWorkbook.Text = Templates.Localization.messages.msgScenarioUseSavedWorkbook + " " + ActionProcess.Instance.WizardScenario.LookupBooks[0].Name;
                        this.radioUseSavedWorkbook.SetTooltip(ActionProcess.Instance.WizardScenario.LookupBooks[0].FilePath);
                        this.radioUseCurrentWorkbook.Text = Templates.Localization.messages.msgScenarioUseCurrentWorksheet;
                    }
                }

                this.radioUseSavedWorkbook.Visible = true;
                this.radioUseCurrentWorkbook.Visible = true;
                this.labelWhatBookUse.Visible = true;

                // Setting Checked raises radioUseCurrentWorkbook_CheckedChanged, which writes the
                // same value back into the scenario, so the round trip leaves it unchanged.
                this.radioUseCurrentWorkbook.Checked = ActionProcess.Instance.WizardScenario.UseCurrentWorkbook;
                this.radioUseSavedWorkbook.Checked = !ActionProcess.Instance.WizardScenario.UseCurrentWorkbook;

            }
            
        }
        
        private void button1_Click(object sender, EventArgs e)
        {
            raiseFocusedNodeChanged = false;
            TableNode node = this.tree.FocusedNode;
            this.tree.FocusedNode = null;
            this.tree.FocusedNode = node;
            this.tree.FocusedNode.Selected = true;
            this.setAsyncFocus(tree);
            raiseFocusedNodeChanged = true;
        }

        private void buttonDeleteScenario_Click(object sender, EventArgs e)
        {
            
        }

        private void tree_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
        {
            // Clicks on the delete button arrive here through the column rather than through
            // buttonDeleteScenario.Click.
            this.DoDeleteClick(e.Node);
        }

        /// <summary>
        /// Rows without a Scenario tag, such as the "none" row, and a No answer leave everything
        /// unchanged. After a deletion, focus returns to the first row, which is the "none" row.
        /// </summary>
        private void DoDeleteClick(TableNode node)
        {
            if (node != null)
            {
                Scenario scenario = node.Tag as Scenario;
                if (scenario != null)
                {
                    if (Messages.ShowQuestion(AddinManager.Instance.Icon, String.Format(Localization.messages.msgDoYouWantToDeleteTheScenario, scenario.Name), AddinManager.Instance.WizardCaption, MessageBoxButtons.YesNo, "") == DialogResult.Yes)
                    {
                        scenario.Delete();
                        this.tree.Nodes.Remove(node);
                        this.tree.FocusedNode = this.tree.FirstNode;
                    }
                }
            }
        }

        private void tree_NeedShowButtonsForNode(object sender, TableShowButtonsEventArgs e)
        {
            // Hides the delete button on the "none" row, since there is nothing there to delete.
            if (!(e.Node.Tag is Scenario))
                e.Show = false;
        }

        private void pictureBoxScenario_Click(object sender, EventArgs e)
        {
            // Opens the help page that matches the wizard's scenario type. Any other type opens
            // nothing.
            switch (this.owner.ScenarioType)
            {
                case ScenarioType.MergeMasterFromMultipleLookupTables:
                    adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.MultiMergeTables.Localization.strings.ProductHelpLinkMLs, string.Empty);
                    break;
                case ScenarioType.MergeSeveralTablesFromSingleLookupTable:
                    adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.MultiMergeTables.Localization.strings.ProductHelpLinkMsL, string.Empty);
                    break;
            }
        }

        private void radioUseCurrentWorkbook_CheckedChanged(object sender, EventArgs e)
        {
            // Only this radio button is wired up. Because the two buttons form a pair, its Checked
            // value alone records which workbook the scenario should use.
            ActionProcess.Instance.WizardScenario.UseCurrentWorkbook = this.radioUseCurrentWorkbook.Checked;
        }

        #endregion


        #region Windows Form Designer code

        private void SavedSettingsTab_Resize(object sender, EventArgs e)
        {
            this.InternalOnResize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout at 96 DPI and lets AutoScaleMode.Dpi rescale it. The tree is anchored
        /// on all four sides, while the workbook label and radio buttons are anchored to the
        /// bottom, and InternalOnResize keeps the gap between them. Each SetChildIndex(…, 0) call
        /// moves that control to the front, so the z-order ends up as the reverse of the order of
        /// the calls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavedSettingsTab));
            this.labelSelectScenario = new ObroVik.AddIns.AdxControls.Label();
            this.tree = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonDeleteScenario = new ObroVik.AddIns.AdxControls.Button();
            this.pictureBoxScenario = new ObroVik.AddIns.AdxControls.PictureBox();
            this.labelWhatBookUse = new ObroVik.AddIns.AdxControls.Label();
            this.radioUseSavedWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioUseCurrentWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScenario)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            
            this.wizardStepControl.StepText = " ";
            this.wizardStepControl.TabIndex = 45;
            // 
            // labelSelectScenario
            // 
            this.labelSelectScenario.AutoSize = true;
            this.labelSelectScenario.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectScenario.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelSelectScenario.Location = new System.Drawing.Point(62, 87);
            this.labelSelectScenario.Name = "labelSelectScenario";
            this.labelSelectScenario.Size = new System.Drawing.Size(141, 15);
            this.labelSelectScenario.TabIndex = 21;
            this.labelSelectScenario.Text = "Select your saved scenario:";
            // 
            // tree
            // 
            this.tree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.tree.AutoHeightMaxValue = 0;
            this.tree.CheckNodeOnClick = false;
            this.tree.ColumnHeadersVisible = false;
            this.tree.Columns.Add(this.tableColumnName);
            this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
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
            this.tableColumnName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Default;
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
            this.buttonDeleteScenario.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Regular;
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
            this.labelWhatBookUse.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelWhatBookUse.Location = new System.Drawing.Point(62, 365);
            this.labelWhatBookUse.Name = "labelWhatBookUse";
            this.labelWhatBookUse.Size = new System.Drawing.Size(149, 15);
            this.labelWhatBookUse.TabIndex = 5;
            this.labelWhatBookUse.Text = "Choose what workbook use:";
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
            // SavedSettingsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pictureBoxScenario);
            this.Controls.Add(this.tree);
            this.Controls.Add(this.labelSelectScenario);
            this.Controls.Add(this.labelWhatBookUse);
            this.Controls.Add(this.radioUseSavedWorkbook);
            this.Controls.Add(this.radioUseCurrentWorkbook);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "SavedSettingsTab";
            this.Size = new System.Drawing.Size(604, 469);
            this.Resize += new System.EventHandler(this.SavedSettingsTab_Resize);
            this.ParentChanged += new System.EventHandler(this.on_ParentChanged);
            this.Controls.SetChildIndex(this.radioUseCurrentWorkbook, 0);
            this.Controls.SetChildIndex(this.radioUseSavedWorkbook, 0);
            this.Controls.SetChildIndex(this.labelWhatBookUse, 0);
            this.Controls.SetChildIndex(this.labelSelectScenario, 0);
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.Controls.SetChildIndex(this.tree, 0);
            this.Controls.SetChildIndex(this.pictureBoxScenario, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScenario)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

    /// <summary>
    /// A wizard step header whose caption tooltip uses the Step info-tip style.
    /// </summary>
    public class SavedSettingsWizardStepControl : WizardStepControl
    {
        public SavedSettingsWizardStepControl()
        {
            this.advControlCaptionToolTip.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Step;
        }
    }

}
