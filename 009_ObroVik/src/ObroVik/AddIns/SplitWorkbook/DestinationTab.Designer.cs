using ObroVik.AddIns.SplitWorkbook.Localization;

namespace ObroVik.AddIns.SplitWorkbook
{
    partial class DestinationTab
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DestinationTab));
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.label = new ObroVik.AddIns.AdxControls.Label();
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.buttonBrowse2 = new ObroVik.AddIns.AdxControls.Button();
            this.comboSaveTo = new ObroVik.AddIns.AdxControls.ComboBox();

            this.labelAutoRename2 = new MyLinkLabel();
            this.checkBoxAutoRename2 = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxOpenFolder = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelOpenFolder = new MyLinkLabel();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.label.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header2;
            this.label.Location = new System.Drawing.Point(90, 150);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(106, 15);
            this.label.TabIndex = 1;
            this.label.Text = "TabDestinationLabel";
            // 
            // wizardStepControl
            //             
            this.wizardStepControl.CaptionText = "TabDestinationCaption";
            this.wizardStepControl.CaptionToolTipVisible = false;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Wizard;
            this.wizardStepControl.Size = new System.Drawing.Size(538, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 0;
            this.wizardStepControl.TabStop = false;
            // 
            // buttonBrowse2
            // 
            this.buttonBrowse2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse2.Badge = -1;
            this.buttonBrowse2.BadgeImage = null;
            this.buttonBrowse2.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBrowse2.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
            this.buttonBrowse2.DisabledBadgeImage = null;
            this.buttonBrowse2.DisabledImage = null;
            this.buttonBrowse2.DisabledImageSprite = null;
            this.buttonBrowse2.DisableTableStyle = false;
            this.buttonBrowse2.Image = null;
            this.buttonBrowse2.ImageSprite = null;
            this.buttonBrowse2.Location = new System.Drawing.Point(438, 177);
            this.buttonBrowse2.Name = "buttonBrowse2";
            this.buttonBrowse2.Size = new System.Drawing.Size(78, 24);
            this.buttonBrowse2.TabIndex = 3;
            this.buttonBrowse2.Text = "Browse";
            this.buttonBrowse2.UseVisualStyleBackColor = true;
            this.buttonBrowse2.WithArrow = false;
            // 
            // comboSaveTo
            // 
            this.comboSaveTo.AllowOnlyNumbers = false;
            this.comboSaveTo.AllowPopupWhenTextChanged = true;
            this.comboSaveTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSaveTo.AutoResetErrorMode = true;
            this.comboSaveTo.DescriptionWidthPercent = 65;
            this.comboSaveTo.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.comboSaveTo.IsDropDown = false;
            this.comboSaveTo.IsSymbolsTyping = false;
            this.comboSaveTo.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboSaveTo.Items")));
            this.comboSaveTo.Location = new System.Drawing.Point(90, 177);
            this.comboSaveTo.MaxLength = 32767;
            this.comboSaveTo.MaxPopupItemsCount = 10;
            this.comboSaveTo.Name = "comboSaveTo";
            this.comboSaveTo.PasswordChar = '\0';
            this.comboSaveTo.Placeholder = null;
            this.comboSaveTo.SelectedIndex = -1;
            this.comboSaveTo.ShowDropButton = true;
            this.comboSaveTo.Size = new System.Drawing.Size(342, 24);
            this.comboSaveTo.TabIndex = 2;
            this.comboSaveTo.Tag = "5";
            this.comboSaveTo.UseDefaultStyle = true;
            this.comboSaveTo.Value = "";
                                    

            //labelAutoRename2
            //

            this.labelAutoRename2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.labelAutoRename2.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.labelAutoRename2.ForeColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.labelAutoRename2.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.labelAutoRename2.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.Simple;
            this.labelAutoRename2.Location = new System.Drawing.Point(107, 216);
            this.labelAutoRename2.Name = "labelAutoRename2";
            this.labelAutoRename2.Size = new System.Drawing.Size(325, 56);
            this.labelAutoRename2.TabIndex = 24;
            this.labelAutoRename2.TabStop = true;
            this.labelAutoRename2.Text = "Add a timestamp to a new workbook's name if a workbook with the same name already exists in the destination folder or is currently open in Excel";
            this.labelAutoRename2.Click += labelAutoRename2_Click;
            this.labelAutoRename2.MouseEnter += labelAutoRename2_MouseEnter;
            this.labelAutoRename2.MouseLeave += labelAutoRename2_MouseLeave;
            this.labelAutoRename2.PreviewKeyDown += labelAutoRename2_PreviewKeyDown;

            // 
            // checkBoxAutoRename
            // 
            this.checkBoxAutoRename2.AutoSize = true;
            this.checkBoxAutoRename2.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxAutoRename2.Location = new System.Drawing.Point(90, 218);
            this.checkBoxAutoRename2.Name = "checkBoxAutoRename2";
            this.checkBoxAutoRename2.Size = new System.Drawing.Size(17, 15);
            this.checkBoxAutoRename2.TabIndex = 23;
            this.checkBoxAutoRename2.TabStop = false;
            this.checkBoxAutoRename2.Text = null;
            this.checkBoxAutoRename2.UseDefaultStyle = true;
            this.checkBoxAutoRename2.CheckedChanged += new System.EventHandler(this.checkBoxAutoRename_CheckedChanged);


            //labelOpenFolder
            //
            this.labelOpenFolder.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.labelOpenFolder.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.labelOpenFolder.ForeColor = System.Drawing.Color.FromArgb(33, 33, 33);
            this.labelOpenFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.labelOpenFolder.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.Simple;
            this.labelOpenFolder.Location = new System.Drawing.Point(107, 271);
            this.labelOpenFolder.Name = "labelOpenFolder";
            this.labelOpenFolder.Size = new System.Drawing.Size(325, 34);
            this.labelOpenFolder.TabIndex = 26;
            this.labelOpenFolder.TabStop = true;
            this.labelOpenFolder.Text = "Open the folder in File Explorer when the operation completes";
            this.labelOpenFolder.Click += labelOpenFolder_Click;
            this.labelOpenFolder.MouseEnter += labelOpenFolder_MouseEnter;
            this.labelOpenFolder.MouseLeave += labelOpenFolder_MouseLeave;
            this.labelOpenFolder.PreviewKeyDown += labelOpenFolder_PreviewKeyDown;

            // 
            // checkBoxOpenFolder
            // 
            this.checkBoxOpenFolder.AutoSize = true;
            this.checkBoxOpenFolder.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxOpenFolder.Location = new System.Drawing.Point(90, 273);
            this.checkBoxOpenFolder.Name = "checkBoxOpenFolder";
            this.checkBoxOpenFolder.Size = new System.Drawing.Size(17, 15);
            this.checkBoxOpenFolder.TabIndex = 25;
            this.checkBoxOpenFolder.TabStop = false;
            this.checkBoxOpenFolder.Text = null;
            this.checkBoxOpenFolder.UseDefaultStyle = true;
            this.checkBoxOpenFolder.CheckedChanged += new System.EventHandler(this.checkBoxAutoOpen_CheckedChanged);
            // 
            // DestinationTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.checkBoxOpenFolder);
            this.Controls.Add(this.labelOpenFolder);
            this.Controls.Add(this.checkBoxAutoRename2);
            this.Controls.Add(this.labelAutoRename2);
            this.Controls.Add(this.label);
            this.Controls.Add(this.buttonBrowse2);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.comboSaveTo);
            this.Name = "DestinationTab";
            this.Load += new System.EventHandler(this.DestinationTab_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
