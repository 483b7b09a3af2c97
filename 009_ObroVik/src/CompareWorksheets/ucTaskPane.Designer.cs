namespace CompareWorksheets
{
    partial class ucTaskPane
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.separator1 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.separator2 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.separator3 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.separator4 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.separator5 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.contextMenuSaveCloseRestore = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextMenuItemSaveAndRemove = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuItemRestoreFromBackup = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuOptions = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextMenuItemOptions2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuSeparator1 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.contextMenuItemAutoSelect = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuSeparator2 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.menuItemAll2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.menuItemFormulas2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.menuItemFormulasAndNumberFormats2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.menuItemFormulasKeepSource2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.menuItemValues2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.menuItemValuesAndNumberFormats2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.menuItemValuesKeepSource2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.menuItemFormat2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuSeparator4 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.contextMenuItemHelp2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuItemAbout2 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.pictureBoxBeta = new System.Windows.Forms.PictureBox();
            this.buttonExit = new ObroVik.AddIns.AdxControls.Button();
            this.buttonOptions = new ObroVik.AddIns.AdxControls.Button();
            this.buttonTrial = new ObroVik.AddIns.AdxControls.Button();
            this.buttonRedo = new ObroVik.AddIns.AdxControls.Button();
            this.buttonUndo = new ObroVik.AddIns.AdxControls.Button();
            this.buttonIgnore = new ObroVik.AddIns.AdxControls.Button();
            this.buttonDelete = new ObroVik.AddIns.AdxControls.Button();
            this.buttonReplace = new ObroVik.AddIns.AdxControls.Button();
            this.buttonInsert = new ObroVik.AddIns.AdxControls.Button();
            this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
            this.buttonPrevious = new ObroVik.AddIns.AdxControls.Button();
            this.tooltipBeta = new ObroVik.AddIns.AdxControls.Tooltip();
            this.contextMenuItemSaveAndKeep = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuSaveCloseRestore.SuspendLayout();
            this.contextMenuOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBeta)).BeginInit();
            this.SuspendLayout();
            // 
            // separator1
            // 
            this.separator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.separator1.Location = new System.Drawing.Point(0, 60);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(30, 7);
            this.separator1.TabIndex = 2;
            this.separator1.TabStop = false;
            this.separator1.UseDefaultStyle = false;
            // 
            // separator2
            // 
            this.separator2.Dock = System.Windows.Forms.DockStyle.Top;
            this.separator2.Location = new System.Drawing.Point(0, 187);
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(30, 7);
            this.separator2.TabIndex = 8;
            this.separator2.TabStop = false;
            this.separator2.UseDefaultStyle = false;
            // 
            // separator3
            // 
            this.separator3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.separator3.Location = new System.Drawing.Point(0, 533);
            this.separator3.Name = "separator3";
            this.separator3.Size = new System.Drawing.Size(30, 7);
            this.separator3.TabIndex = 10;
            this.separator3.TabStop = false;
            this.separator3.UseDefaultStyle = false;
            this.separator3.Visible = false;
            // 
            // separator4
            // 
            this.separator4.Dock = System.Windows.Forms.DockStyle.Top;
            this.separator4.Location = new System.Drawing.Point(0, 254);
            this.separator4.Name = "separator4";
            this.separator4.Size = new System.Drawing.Size(30, 7);
            this.separator4.TabIndex = 13;
            this.separator4.TabStop = false;
            this.separator4.UseDefaultStyle = false;
            // 
            // separator5
            // 
            this.separator5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.separator5.Location = new System.Drawing.Point(0, 540);
            this.separator5.Name = "separator5";
            this.separator5.Size = new System.Drawing.Size(30, 7);
            this.separator5.TabIndex = 16;
            this.separator5.TabStop = false;
            this.separator5.UseDefaultStyle = false;
            // 
            // contextMenuSaveCloseRestore
            // 
            this.contextMenuSaveCloseRestore.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItemSaveAndKeep,
            this.contextMenuItemSaveAndRemove,
            this.contextMenuItemRestoreFromBackup});
            this.contextMenuSaveCloseRestore.Name = "contextMenuPasteOptions";
            this.contextMenuSaveCloseRestore.ShowItemToolTips = false;
            this.contextMenuSaveCloseRestore.Size = new System.Drawing.Size(318, 86);
            this.contextMenuSaveCloseRestore.UseDefaultStyle = true;
            // 
            // contextMenuItemSaveAndRemove
            // 
            this.contextMenuItemSaveAndRemove.ImageSprite = null;
            this.contextMenuItemSaveAndRemove.Name = "contextMenuItemSaveAndRemove";
            this.contextMenuItemSaveAndRemove.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemSaveAndRemove.Size = new System.Drawing.Size(318, 30);
            this.contextMenuItemSaveAndRemove.Tag = "10";
            this.contextMenuItemSaveAndRemove.Text = "Save workbooks and remove difference marks";
            this.contextMenuItemSaveAndRemove.ToolTipText = "Save all the changes you have made to the workbooks and remove the difference marks.";
            this.contextMenuItemSaveAndRemove.UseDefaultStyle = true;
            this.contextMenuItemSaveAndRemove.Click += new System.EventHandler(this.contextMenuItemSaveAndRemove_Click);
            // 
            // contextMenuItemRestoreFromBackup
            // 
            this.contextMenuItemRestoreFromBackup.ImageSprite = null;
            this.contextMenuItemRestoreFromBackup.Name = "contextMenuItemRestoreFromBackup";
            this.contextMenuItemRestoreFromBackup.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemRestoreFromBackup.Size = new System.Drawing.Size(318, 30);
            this.contextMenuItemRestoreFromBackup.Tag = "20";
            this.contextMenuItemRestoreFromBackup.Text = "Restore workbooks from backup copies";
            this.contextMenuItemRestoreFromBackup.ToolTipText = "Restore the workbooks from backup copies without saving any changes.";
            this.contextMenuItemRestoreFromBackup.UseDefaultStyle = true;
            this.contextMenuItemRestoreFromBackup.Click += new System.EventHandler(this.contextMenuItemRestoreFromBackup_Click);
            // 
            // contextMenuOptions
            // 
            this.contextMenuOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItemOptions2,
            this.contextMenuSeparator1,
            this.contextMenuItemAutoSelect,
            this.contextMenuSeparator2,
            this.menuItemAll2,
            this.menuItemFormulas2,
            this.menuItemFormulasAndNumberFormats2,
            this.menuItemFormulasKeepSource2,
            this.menuItemValues2,
            this.menuItemValuesAndNumberFormats2,
            this.menuItemValuesKeepSource2,
            this.menuItemFormat2,
            this.contextMenuSeparator4,
            this.contextMenuItemHelp2,
            this.contextMenuItemAbout2});
            this.contextMenuOptions.Name = "contextMenuPasteOptions";
            this.contextMenuOptions.ShowItemToolTips = false;
            this.contextMenuOptions.Size = new System.Drawing.Size(268, 373);
            this.contextMenuOptions.UseDefaultStyle = true;
            this.contextMenuOptions.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuOptions_Closed);
            this.contextMenuOptions.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuOptions_Opening);
            this.contextMenuOptions.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuOptions_ItemClicked);
            // 
            // contextMenuItemOptions2
            // 
            this.contextMenuItemOptions2.ImageSprite = null;
            this.contextMenuItemOptions2.Name = "contextMenuItemOptions2";
            this.contextMenuItemOptions2.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemOptions2.Size = new System.Drawing.Size(268, 30);
            this.contextMenuItemOptions2.Tag = "0";
            this.contextMenuItemOptions2.Text = "Options";
            this.contextMenuItemOptions2.UseDefaultStyle = true;
            this.contextMenuItemOptions2.Visible = false;
            // 
            // contextMenuSeparator1
            // 
            this.contextMenuSeparator1.Name = "contextMenuSeparator1";
            this.contextMenuSeparator1.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuSeparator1.Size = new System.Drawing.Size(268, 3);
            this.contextMenuSeparator1.UseDefaultStyle = true;
            this.contextMenuSeparator1.Visible = false;
            // 
            // contextMenuItemAutoSelect
            // 
            this.contextMenuItemAutoSelect.ImageSprite = null;
            this.contextMenuItemAutoSelect.Name = "contextMenuItemAutoSelect";
            this.contextMenuItemAutoSelect.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemAutoSelect.Size = new System.Drawing.Size(268, 30);
            this.contextMenuItemAutoSelect.Tag = "70";
            this.contextMenuItemAutoSelect.Text = "Auto select differences";
            this.contextMenuItemAutoSelect.UseDefaultStyle = true;
            // 
            // contextMenuSeparator2
            // 
            this.contextMenuSeparator2.Name = "contextMenuSeparator2";
            this.contextMenuSeparator2.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuSeparator2.Size = new System.Drawing.Size(268, 3);
            this.contextMenuSeparator2.UseDefaultStyle = true;
            // 
            // menuItemAll2
            // 
            this.menuItemAll2.Checked = true;
            this.menuItemAll2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemAll2.ImageSprite = null;
            this.menuItemAll2.Name = "menuItemAll2";
            this.menuItemAll2.Padding = new System.Windows.Forms.Padding(0);
            this.menuItemAll2.Size = new System.Drawing.Size(268, 30);
            this.menuItemAll2.Tag = "10";
            this.menuItemAll2.Text = "Paste all";
            this.menuItemAll2.ToolTipText = "Everything will be pasted.";
            this.menuItemAll2.UseDefaultStyle = true;
            // 
            // menuItemFormulas2
            // 
            this.menuItemFormulas2.ImageSprite = null;
            this.menuItemFormulas2.Name = "menuItemFormulas2";
            this.menuItemFormulas2.Padding = new System.Windows.Forms.Padding(0);
            this.menuItemFormulas2.Size = new System.Drawing.Size(268, 30);
            this.menuItemFormulas2.Tag = "20";
            this.menuItemFormulas2.Text = "Paste formulas";
            this.menuItemFormulas2.ToolTipText = "Formulas will be pasted.";
            this.menuItemFormulas2.UseDefaultStyle = true;
            // 
            // menuItemFormulasAndNumberFormats2
            // 
            this.menuItemFormulasAndNumberFormats2.ImageSprite = null;
            this.menuItemFormulasAndNumberFormats2.Name = "menuItemFormulasAndNumberFormats2";
            this.menuItemFormulasAndNumberFormats2.Padding = new System.Windows.Forms.Padding(0);
            this.menuItemFormulasAndNumberFormats2.Size = new System.Drawing.Size(268, 30);
            this.menuItemFormulasAndNumberFormats2.Tag = "21";
            this.menuItemFormulasAndNumberFormats2.Text = "Paste formulas && number formating";
            this.menuItemFormulasAndNumberFormats2.ToolTipText = "Formulas and number formats will be pasted.";
            this.menuItemFormulasAndNumberFormats2.UseDefaultStyle = true;
            // 
            // menuItemFormulasKeepSource2
            // 
            this.menuItemFormulasKeepSource2.ImageSprite = null;
            this.menuItemFormulasKeepSource2.Name = "menuItemFormulasKeepSource2";
            this.menuItemFormulasKeepSource2.Padding = new System.Windows.Forms.Padding(0);
            this.menuItemFormulasKeepSource2.Size = new System.Drawing.Size(268, 30);
            this.menuItemFormulasKeepSource2.Tag = "22";
            this.menuItemFormulasKeepSource2.Text = "Paste all keep source formatting";
            this.menuItemFormulasKeepSource2.ToolTipText = "Everything will be pasted using the source theme.";
            this.menuItemFormulasKeepSource2.UseDefaultStyle = true;
            this.menuItemFormulasKeepSource2.Visible = false;
            // 
            // menuItemValues2
            // 
            this.menuItemValues2.ImageSprite = null;
            this.menuItemValues2.Name = "menuItemValues2";
            this.menuItemValues2.Padding = new System.Windows.Forms.Padding(0);
            this.menuItemValues2.Size = new System.Drawing.Size(268, 30);
            this.menuItemValues2.Tag = "30";
            this.menuItemValues2.Text = "Paste values";
            this.menuItemValues2.ToolTipText = "Only the values will be pasted.";
            this.menuItemValues2.UseDefaultStyle = true;
            // 
            // menuItemValuesAndNumberFormats2
            // 
            this.menuItemValuesAndNumberFormats2.ImageSprite = null;
            this.menuItemValuesAndNumberFormats2.Name = "menuItemValuesAndNumberFormats2";
            this.menuItemValuesAndNumberFormats2.Padding = new System.Windows.Forms.Padding(0);
            this.menuItemValuesAndNumberFormats2.Size = new System.Drawing.Size(268, 30);
            this.menuItemValuesAndNumberFormats2.Tag = "31";
            this.menuItemValuesAndNumberFormats2.Text = "Paste values && number formatting";
            this.menuItemValuesAndNumberFormats2.ToolTipText = "Values and number formats will be pasted.";
            this.menuItemValuesAndNumberFormats2.UseDefaultStyle = true;
            // 
            // menuItemValuesKeepSource2
            // 
            this.menuItemValuesKeepSource2.ImageSprite = null;
            this.menuItemValuesKeepSource2.Name = "menuItemValuesKeepSource2";
            this.menuItemValuesKeepSource2.Padding = new System.Windows.Forms.Padding(0);
            this.menuItemValuesKeepSource2.Size = new System.Drawing.Size(268, 30);
            this.menuItemValuesKeepSource2.Tag = "32";
            this.menuItemValuesKeepSource2.Text = "Paste values && source formatting";
            this.menuItemValuesKeepSource2.ToolTipText = "Values will be pasted using the source theme.";
            this.menuItemValuesKeepSource2.UseDefaultStyle = true;
            this.menuItemValuesKeepSource2.Visible = false;
            // 
            // menuItemFormat2
            // 
            this.menuItemFormat2.ImageSprite = null;
            this.menuItemFormat2.Name = "menuItemFormat2";
            this.menuItemFormat2.Padding = new System.Windows.Forms.Padding(0);
            this.menuItemFormat2.Size = new System.Drawing.Size(268, 30);
            this.menuItemFormat2.Tag = "40";
            this.menuItemFormat2.Text = "Paste formatting";
            this.menuItemFormat2.ToolTipText = "Formatting will be pasted.";
            this.menuItemFormat2.UseDefaultStyle = true;
            // 
            // contextMenuSeparator4
            // 
            this.contextMenuSeparator4.Name = "contextMenuSeparator4";
            this.contextMenuSeparator4.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuSeparator4.Size = new System.Drawing.Size(268, 3);
            this.contextMenuSeparator4.UseDefaultStyle = true;
            // 
            // contextMenuItemHelp2
            // 
            this.contextMenuItemHelp2.ImageSprite = null;
            this.contextMenuItemHelp2.Name = "contextMenuItemHelp2";
            this.contextMenuItemHelp2.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemHelp2.Size = new System.Drawing.Size(268, 30);
            this.contextMenuItemHelp2.Tag = "90";
            this.contextMenuItemHelp2.Text = "Help";
            this.contextMenuItemHelp2.UseDefaultStyle = true;
            // 
            // contextMenuItemAbout2
            // 
            this.contextMenuItemAbout2.ImageSprite = null;
            this.contextMenuItemAbout2.Name = "contextMenuItemAbout2";
            this.contextMenuItemAbout2.Padding = new System.Windows.Forms.Padding(0);
            this.contextMenuItemAbout2.Size = new System.Drawing.Size(268, 30);
            this.contextMenuItemAbout2.Tag = "91";
            this.contextMenuItemAbout2.Text = "About";
            this.contextMenuItemAbout2.UseDefaultStyle = true;
            // 
            // pictureBoxBeta
            // 
            this.pictureBoxBeta.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureBoxBeta.Image = AddinImages.beta_18;
            this.pictureBoxBeta.Location = new System.Drawing.Point(0, 473);
            this.pictureBoxBeta.Name = "pictureBoxBeta";
            this.pictureBoxBeta.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxBeta.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxBeta.TabIndex = 20;
            this.pictureBoxBeta.TabStop = false;
            this.tooltipBeta.SetToolTip(this.pictureBoxBeta, "Please note, it is the first public beta version of Compare Sheets. If you have \r\nrun into any issue, please contact us and we will fix it ASAP.");
            this.pictureBoxBeta.Visible = false;
            // 
            // buttonExit
            // 
            this.buttonExit.Badge = -1;
            this.buttonExit.BadgeImage = null;
            this.buttonExit.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonExit.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonExit.DisabledBadgeImage = null;
            this.buttonExit.DisabledImage = AddinImages.exit_disabled_18;
            this.buttonExit.DisabledImageSprite = null;
            this.buttonExit.DisableTableStyle = false;
            this.buttonExit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonExit.Image = AddinImages.exit_18;
            this.buttonExit.ImageSprite = null;
            this.buttonExit.Location = new System.Drawing.Point(0, 503);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(30, 30);
            this.buttonExit.TabIndex = 19;
            this.buttonExit.Text = null;
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.WithArrow = false;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonOptions
            // 
            this.buttonOptions.Badge = -1;
            this.buttonOptions.BadgeImage = null;
            this.buttonOptions.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonOptions.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonOptions.DisabledBadgeImage = null;
            this.buttonOptions.DisabledImage = AddinImages.options_disabled_18;
            this.buttonOptions.DisabledImageSprite = null;
            this.buttonOptions.DisableTableStyle = false;
            this.buttonOptions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonOptions.Image = AddinImages.options_18;
            this.buttonOptions.ImageSprite = null;
            this.buttonOptions.Location = new System.Drawing.Point(0, 547);
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.Size = new System.Drawing.Size(30, 30);
            this.buttonOptions.TabIndex = 18;
            this.buttonOptions.Text = null;
            this.buttonOptions.UseVisualStyleBackColor = true;
            this.buttonOptions.WithArrow = false;
            this.buttonOptions.Click += new System.EventHandler(this.buttonOptions_Click);
            // 
            // buttonTrial
            // 
            this.buttonTrial.Badge = 15;
            this.buttonTrial.BadgeImage = AddinImages.badge_13;
            this.buttonTrial.BadgePaddings = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.buttonTrial.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonTrial.DisabledBadgeImage = AddinImages.badge_disabled_13;
            this.buttonTrial.DisabledImage = AddinImages.activation_disabled_18;
            this.buttonTrial.DisabledImageSprite = null;
            this.buttonTrial.DisableTableStyle = false;
            this.buttonTrial.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonTrial.Image = AddinImages.activation_18;
            this.buttonTrial.ImageSprite = null;
            this.buttonTrial.Location = new System.Drawing.Point(0, 261);
            this.buttonTrial.Name = "buttonTrial";
            this.buttonTrial.Size = new System.Drawing.Size(30, 30);
            this.buttonTrial.TabIndex = 17;
            this.buttonTrial.Text = null;
            this.buttonTrial.UseVisualStyleBackColor = true;
            this.buttonTrial.WithArrow = false;
            this.buttonTrial.Click += new System.EventHandler(this.buttonTrial_Click);
            // 
            // buttonRedo
            // 
            this.buttonRedo.Badge = -1;
            this.buttonRedo.BadgeImage = null;
            this.buttonRedo.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonRedo.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonRedo.DisabledBadgeImage = null;
            this.buttonRedo.DisabledImage = AddinImages.redo_disabled_18;
            this.buttonRedo.DisabledImageSprite = null;
            this.buttonRedo.DisableTableStyle = false;
            this.buttonRedo.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonRedo.Image = AddinImages.redo_18;
            this.buttonRedo.ImageSprite = null;
            this.buttonRedo.Location = new System.Drawing.Point(0, 224);
            this.buttonRedo.Name = "buttonRedo";
            this.buttonRedo.Size = new System.Drawing.Size(30, 30);
            this.buttonRedo.TabIndex = 12;
            this.buttonRedo.Text = null;
            this.buttonRedo.UseVisualStyleBackColor = true;
            this.buttonRedo.WithArrow = false;
            this.buttonRedo.Click += new System.EventHandler(this.buttonRedo_Click);
            // 
            // buttonUndo
            // 
            this.buttonUndo.Badge = -1;
            this.buttonUndo.BadgeImage = null;
            this.buttonUndo.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonUndo.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonUndo.DisabledBadgeImage = null;
            this.buttonUndo.DisabledImage = AddinImages.undo_disabled_18;
            this.buttonUndo.DisabledImageSprite = null;
            this.buttonUndo.DisableTableStyle = false;
            this.buttonUndo.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonUndo.Image = AddinImages.undo_18;
            this.buttonUndo.ImageSprite = null;
            this.buttonUndo.Location = new System.Drawing.Point(0, 194);
            this.buttonUndo.Name = "buttonUndo";
            this.buttonUndo.Size = new System.Drawing.Size(30, 30);
            this.buttonUndo.TabIndex = 11;
            this.buttonUndo.Text = null;
            this.buttonUndo.UseVisualStyleBackColor = true;
            this.buttonUndo.WithArrow = false;
            this.buttonUndo.Click += new System.EventHandler(this.buttonUndo_Click);
            // 
            // buttonIgnore
            // 
            this.buttonIgnore.Badge = -1;
            this.buttonIgnore.BadgeImage = null;
            this.buttonIgnore.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonIgnore.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonIgnore.DisabledBadgeImage = null;
            this.buttonIgnore.DisabledImage = AddinImages.ignore_difference_sh1_disabled_18;
            this.buttonIgnore.DisabledImageSprite = null;
            this.buttonIgnore.DisableTableStyle = false;
            this.buttonIgnore.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonIgnore.Image = AddinImages.ignore_difference_sh1_18;
            this.buttonIgnore.ImageSprite = null;
            this.buttonIgnore.Location = new System.Drawing.Point(0, 157);
            this.buttonIgnore.Name = "buttonIgnore";
            this.buttonIgnore.Size = new System.Drawing.Size(30, 30);
            this.buttonIgnore.TabIndex = 7;
            this.buttonIgnore.Text = null;
            this.buttonIgnore.UseVisualStyleBackColor = true;
            this.buttonIgnore.WithArrow = false;
            this.buttonIgnore.Click += new System.EventHandler(this.buttonIgnore_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Badge = -1;
            this.buttonDelete.BadgeImage = null;
            this.buttonDelete.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonDelete.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonDelete.DisabledBadgeImage = null;
            this.buttonDelete.DisabledImage = AddinImages.delete_from_sh1_disabled_18;
            this.buttonDelete.DisabledImageSprite = null;
            this.buttonDelete.DisableTableStyle = false;
            this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonDelete.Image = AddinImages.delete_from_sh1_18;
            this.buttonDelete.ImageSprite = null;
            this.buttonDelete.Location = new System.Drawing.Point(0, 127);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(30, 30);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = null;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.WithArrow = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonReplace
            // 
            this.buttonReplace.Badge = -1;
            this.buttonReplace.BadgeImage = null;
            this.buttonReplace.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonReplace.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonReplace.DisabledBadgeImage = null;
            this.buttonReplace.DisabledImage = AddinImages.replace_from_left_disabled_18;
            this.buttonReplace.DisabledImageSprite = null;
            this.buttonReplace.DisableTableStyle = false;
            this.buttonReplace.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonReplace.Image = AddinImages.replace_from_left_18;
            this.buttonReplace.ImageSprite = null;
            this.buttonReplace.Location = new System.Drawing.Point(0, 97);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new System.Drawing.Size(30, 30);
            this.buttonReplace.TabIndex = 4;
            this.buttonReplace.Text = null;
            this.buttonReplace.UseVisualStyleBackColor = true;
            this.buttonReplace.WithArrow = false;
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // buttonInsert
            // 
            this.buttonInsert.Badge = -1;
            this.buttonInsert.BadgeImage = null;
            this.buttonInsert.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonInsert.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonInsert.DisabledBadgeImage = null;
            this.buttonInsert.DisabledImage = AddinImages.insert_from_sh1_right_disabled_18;
            this.buttonInsert.DisabledImageSprite = null;
            this.buttonInsert.DisableTableStyle = false;
            this.buttonInsert.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonInsert.Image = AddinImages.insert_from_sh1_right_18;
            this.buttonInsert.ImageSprite = null;
            this.buttonInsert.Location = new System.Drawing.Point(0, 67);
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.Size = new System.Drawing.Size(30, 30);
            this.buttonInsert.TabIndex = 3;
            this.buttonInsert.Text = null;
            this.buttonInsert.UseVisualStyleBackColor = true;
            this.buttonInsert.WithArrow = false;
            this.buttonInsert.Click += new System.EventHandler(this.buttonInsert_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNext.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = AddinImages.next_difference_disabled_18;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonNext.Image = AddinImages.next_difference_18;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(0, 30);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(30, 30);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = null;
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.WithArrow = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Badge = -1;
            this.buttonPrevious.BadgeImage = null;
            this.buttonPrevious.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPrevious.ButtonType = default(ObroVik.AddIns.AdxControls.ButtonType);
            this.buttonPrevious.DisabledBadgeImage = null;
            this.buttonPrevious.DisabledImage = AddinImages.previous_difference_disabled_18;
            this.buttonPrevious.DisabledImageSprite = null;
            this.buttonPrevious.DisableTableStyle = false;
            this.buttonPrevious.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonPrevious.Image = AddinImages.previous_difference_18;
            this.buttonPrevious.ImageSprite = null;
            this.buttonPrevious.Location = new System.Drawing.Point(0, 0);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(30, 30);
            this.buttonPrevious.TabIndex = 0;
            this.buttonPrevious.Text = null;
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.WithArrow = false;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // tooltipBeta
            // 
            this.tooltipBeta.Image = null;
            this.tooltipBeta.OwnerDraw = true;
            this.tooltipBeta.ShowAlways = true;
            this.tooltipBeta.ShowTopLeft = false;
            this.tooltipBeta.ToolTipTitle = "Compare Two Sheets";
            this.tooltipBeta.UseAnimation = false;
            this.tooltipBeta.UseDefaultStyle = true;
            // 
            // contextMenuItemSaveAndKeep
            // 
            this.contextMenuItemSaveAndKeep.Name = "contextMenuItemSaveAndKeep";
            this.contextMenuItemSaveAndKeep.Size = new System.Drawing.Size(316, 22);
            this.contextMenuItemSaveAndKeep.Text = "Save workbooks and keep difference marks";
            this.contextMenuItemSaveAndKeep.ToolTipText = "Save all the changes you have made to the workbooks and keep the difference marks.";
            this.contextMenuItemSaveAndKeep.Click += new System.EventHandler(this.contextMenuItemSaveAndKeep_Click);
            // 
            // ucTaskPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(71)))), ((int)(((byte)(71)))));
            this.Controls.Add(this.pictureBoxBeta);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.separator3);
            this.Controls.Add(this.separator5);
            this.Controls.Add(this.buttonOptions);
            this.Controls.Add(this.buttonTrial);
            this.Controls.Add(this.separator4);
            this.Controls.Add(this.buttonRedo);
            this.Controls.Add(this.buttonUndo);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.buttonIgnore);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonReplace);
            this.Controls.Add(this.buttonInsert);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrevious);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "ucTaskPane";
            this.Size = new System.Drawing.Size(30, 577);
            this.contextMenuSaveCloseRestore.ResumeLayout(false);
            this.contextMenuOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBeta)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ObroVik.AddIns.AdxControls.Button buttonPrevious;
        private ObroVik.AddIns.AdxControls.LineSeparator separator1;
        private ObroVik.AddIns.AdxControls.Button buttonInsert;
        private ObroVik.AddIns.AdxControls.Button buttonReplace;
        private ObroVik.AddIns.AdxControls.Button buttonDelete;
        private ObroVik.AddIns.AdxControls.Button buttonIgnore;
        private ObroVik.AddIns.AdxControls.LineSeparator separator2;
        private ObroVik.AddIns.AdxControls.LineSeparator separator3;
        private ObroVik.AddIns.AdxControls.Button buttonUndo;
        private ObroVik.AddIns.AdxControls.Button buttonRedo;
        private ObroVik.AddIns.AdxControls.LineSeparator separator4;
        private ObroVik.AddIns.AdxControls.Button buttonNext;
        private ObroVik.AddIns.AdxControls.LineSeparator separator5;
        private ObroVik.AddIns.AdxControls.Button buttonTrial;
        private ObroVik.AddIns.AdxControls.Button buttonOptions;
        private ObroVik.AddIns.AdxControls.ContextMenu contextMenuSaveCloseRestore;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemSaveAndRemove;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemRestoreFromBackup;
        private ObroVik.AddIns.AdxControls.ContextMenu contextMenuOptions;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemOptions2;
        private ObroVik.AddIns.AdxControls.ContextMenuSeparator contextMenuSeparator1;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuItemAll2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuItemFormulas2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuItemFormulasAndNumberFormats2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuItemFormulasKeepSource2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuItemValues2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuItemValuesAndNumberFormats2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuItemValuesKeepSource2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuItemFormat2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemAutoSelect;
        private ObroVik.AddIns.AdxControls.ContextMenuSeparator contextMenuSeparator2;
        private ObroVik.AddIns.AdxControls.ContextMenuSeparator contextMenuSeparator4;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemHelp2;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemAbout2;
        private ObroVik.AddIns.AdxControls.Button buttonExit;
        private System.Windows.Forms.PictureBox pictureBoxBeta;
        private ObroVik.AddIns.AdxControls.Tooltip tooltipBeta;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextMenuItemSaveAndKeep;
    }
}
