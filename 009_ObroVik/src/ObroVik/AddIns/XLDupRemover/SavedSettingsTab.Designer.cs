namespace ObroVik.AddIns.XLDupRemover
{
    partial class SavedSettingsTab
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavedSettingsTab));
            this.labelSelectScenario = new ObroVik.AddIns.AdxControls.Label();
            this.tree = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonDeleteScenario = new ObroVik.AddIns.AdxControls.Button();
            this.pictureBoxScenario = new ObroVik.AddIns.AdxControls.PictureBox();
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelWhatBookUse = new ObroVik.AddIns.AdxControls.Label();
            this.radioUseSavedWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioUseCurrentWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScenario)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSelectScenario
            // 
            this.labelSelectScenario.AutoSize = true;
            this.labelSelectScenario.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectScenario.LabelType = ObroVik.AddIns.AdxControls.LabelType.Paragraph;
            this.labelSelectScenario.Location = new System.Drawing.Point(62, 87);
            this.labelSelectScenario.Name = "labelSelectScenario";
            this.labelSelectScenario.Size = new System.Drawing.Size(141, 15);
            this.labelSelectScenario.TabIndex = 21;
            this.labelSelectScenario.Text = "Select your saved scenario:";
            // 
            // tree
            // 
            this.tree.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this.tree.AutoHeightMaxValue = 0;
            this.tree.CheckNodeOnClick = false;
            this.tree.ColumnHeadersVisible = false;
            this.tree.Columns.Add(this.tableColumnName);
            this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.None;
            this.tree.Font = new global::System.Drawing.Font("Segoe UI", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)204);
            this.tree.HeaderCheckState = global::System.Windows.Forms.CheckState.Unchecked;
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
            this.tableColumnName.CheckState = global::System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.TextBox;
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
            this.tableColumnName.SortOrder = global::System.Windows.Forms.SortOrder.None;
            this.tableColumnName.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnName.Visible = true;
            this.tableColumnName.Width = 75;
            // 
            // buttonDeleteScenario
            // 
            this.buttonDeleteScenario.Badge = -1;
            this.buttonDeleteScenario.BadgeImage = null;
            this.buttonDeleteScenario.BadgePaddings = new global::System.Windows.Forms.Padding(0);
            this.buttonDeleteScenario.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PushButton;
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
            this.pictureBoxScenario.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.pictureBoxScenario.Image = global::CompareWorksheets.AddinImages.i_blue_16;
            this.pictureBoxScenario.Location = new System.Drawing.Point(205, 87);
            this.pictureBoxScenario.Name = "pictureBoxScenario";
            this.pictureBoxScenario.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxScenario.TabIndex = 49;
            this.pictureBoxScenario.TabStop = false;
            this.pictureBoxScenario.Visible = false;
            this.pictureBoxScenario.Click += new System.EventHandler(this.pictureBoxScenario_Click);
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionText = "";
            this.wizardStepControl.CaptionToolTipVisible = false;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
            this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 2;
            this.wizardStepControl.TabStop = false;
            // 
            // labelWhatBookUse
            // 
            this.labelWhatBookUse.Anchor = global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Bottom;
            this.labelWhatBookUse.AutoSize = true;
            this.labelWhatBookUse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelWhatBookUse.LabelType = ObroVik.AddIns.AdxControls.LabelType.Paragraph;
            this.labelWhatBookUse.Location = new System.Drawing.Point(62, 365);
            this.labelWhatBookUse.Name = "labelWhatBookUse";
            this.labelWhatBookUse.Size = new System.Drawing.Size(149, 15);
            this.labelWhatBookUse.TabIndex = 5;
            this.labelWhatBookUse.Text = "Choose what workbook use:";
            // 
            // radioUseSavedWorkbook
            // 
            this.radioUseSavedWorkbook.Anchor = global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Bottom;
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
            this.radioUseCurrentWorkbook.Anchor = global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Bottom;
            this.radioUseCurrentWorkbook.AutoSize = true;
            this.radioUseCurrentWorkbook.Location = new System.Drawing.Point(80, 413);
            this.radioUseCurrentWorkbook.Name = "radioUseCurrentWorkbook";
            this.radioUseCurrentWorkbook.Size = new System.Drawing.Size(166, 19);
            this.radioUseCurrentWorkbook.TabIndex = 6;
            this.radioUseCurrentWorkbook.Text = "Current opened workbook: ";
            this.radioUseCurrentWorkbook.UseDefaultStyle = true;
            this.radioUseCurrentWorkbook.CheckedChanged += new global::System.EventHandler(this.radioUseCurrentWorkbook_CheckedChanged);
            // 
            // SavedSettingsTab
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pictureBoxScenario);
            this.Controls.Add(this.tree);
            this.Controls.Add(this.labelSelectScenario);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.labelWhatBookUse);
            this.Controls.Add(this.radioUseSavedWorkbook);
            this.Controls.Add(this.radioUseCurrentWorkbook);
            this.Margin = new global::System.Windows.Forms.Padding(6);
            this.Name = "SavedSettingsTab";
            this.Size = new global::System.Drawing.Size(604, 469);
            this.ParentChanged += new global::System.EventHandler(this.on_ParentChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScenario)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private ObroVik.AddIns.AdxControls.Label labelSelectScenario;
		internal ObroVik.AddIns.AdxControls.Table tree;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnName;
		private ObroVik.AddIns.AdxControls.PictureBox pictureBoxScenario;
		private ObroVik.AddIns.AdxControls.Button buttonDeleteScenario;
		private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
		private ObroVik.AddIns.AdxControls.Label labelWhatBookUse;
		private ObroVik.AddIns.AdxControls.RadioButton radioUseSavedWorkbook;
		private ObroVik.AddIns.AdxControls.RadioButton radioUseCurrentWorkbook;
	}
}
