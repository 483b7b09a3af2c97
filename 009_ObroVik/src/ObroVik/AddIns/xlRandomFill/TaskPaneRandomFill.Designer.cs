namespace ObroVik.AddIns.xlRandomFill
{
    partial class TaskPaneRandomFill
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPaneRandomFill));
			mainTemplate = new ObroVik.AddIns.Templates.TaskPaneTemplate();
			textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
			panelAllControls = new ObroVik.AddIns.AdxControls.Panel();
			panelButton = new ObroVik.AddIns.AdxControls.Panel();
			buttonGenerate = new ObroVik.AddIns.AdxControls.Button();
			expandablePanelString = new ObroVik.AddIns.AdxControls.ExpandablePanel();
			panelString = new ObroVik.AddIns.AdxControls.Panel();
			comboBoxMask = new ObroVik.AddIns.AdxControls.ComboBox();
			radioMask = new ObroVik.AddIns.AdxControls.RadioButton();
			radioLength = new ObroVik.AddIns.AdxControls.RadioButton();
			spinnerLength = new ObroVik.AddIns.AdxControls.Spinner();
			comboBoxCustomCharSet = new ObroVik.AddIns.AdxControls.ComboBox();
			checkBoxAZ = new ObroVik.AddIns.AdxControls.CheckBox();
			checkBoxSymbol = new ObroVik.AddIns.AdxControls.CheckBox();
			checkBoxDigits = new ObroVik.AddIns.AdxControls.CheckBox();
			checkBoxSpace = new ObroVik.AddIns.AdxControls.CheckBox();
			checkBoxHexadecimal = new ObroVik.AddIns.AdxControls.CheckBox();
			checkBoxCustom = new ObroVik.AddIns.AdxControls.CheckBox();
			checkBoxAZShift = new ObroVik.AddIns.AdxControls.CheckBox();
			expandablePanelCustom = new ObroVik.AddIns.AdxControls.ExpandablePanel();
			panelCustom = new ObroVik.AddIns.AdxControls.Panel();
			panelCustom3 = new ObroVik.AddIns.AdxControls.Panel();
			treeCustomList = new ObroVik.AddIns.AdxControls.Table();
			tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
			tableColumnID = new ObroVik.AddIns.AdxControls.TableColumn();
			panelCustomList = new ObroVik.AddIns.AdxControls.Panel();
			checkBoxUniqueValuesCustomList = new ObroVik.AddIns.AdxControls.CheckBox();
			panelCustomList2 = new ObroVik.AddIns.AdxControls.Panel();
			buttonCreate = new ObroVik.AddIns.AdxControls.Button();
			buttonDelete = new ObroVik.AddIns.AdxControls.Button();
			buttonNew = new ObroVik.AddIns.AdxControls.Button();
			expandablePanelBoolean = new ObroVik.AddIns.AdxControls.ExpandablePanel();
			panelBoolean = new ObroVik.AddIns.AdxControls.Panel();
			checkBoxUniqueValuesBool = new ObroVik.AddIns.AdxControls.CheckBox();
			labelValue = new ObroVik.AddIns.AdxControls.Label();
			comboBoxBoolean = new ObroVik.AddIns.AdxControls.ComboBox();
			expandablePanelDate = new ObroVik.AddIns.AdxControls.ExpandablePanel();
			panelDate = new ObroVik.AddIns.AdxControls.Panel();
			panelReal2 = new ObroVik.AddIns.AdxControls.Panel();
			panelDate2 = new ObroVik.AddIns.AdxControls.Panel();
			dateTo = new ObroVik.AddIns.AdxControls.DateTimePicker();
			labelToDate = new ObroVik.AddIns.AdxControls.Label();
			dateFrom = new ObroVik.AddIns.AdxControls.DateTimePicker();
			labelFromDate = new ObroVik.AddIns.AdxControls.Label();
			checkBoxUniqueValuesDate = new ObroVik.AddIns.AdxControls.CheckBox();
			checkBoxWorkday = new ObroVik.AddIns.AdxControls.CheckBox();
			checkBoxWeekend = new ObroVik.AddIns.AdxControls.CheckBox();
			expandablePanelReal = new ObroVik.AddIns.AdxControls.ExpandablePanel();
			panelReal = new ObroVik.AddIns.AdxControls.Panel();
			panelReal3 = new ObroVik.AddIns.AdxControls.Panel();
			labelFromReal = new ObroVik.AddIns.AdxControls.Label();
			labelToReal = new ObroVik.AddIns.AdxControls.Label();
			spinnerFromReal = new ObroVik.AddIns.AdxControls.Spinner();
			checkBoxUniqueValuesReal = new ObroVik.AddIns.AdxControls.CheckBox();
			spinnerToReal = new ObroVik.AddIns.AdxControls.Spinner();
			expandablePanelnteger = new ObroVik.AddIns.AdxControls.ExpandablePanel();
			panelInteger = new ObroVik.AddIns.AdxControls.Panel();
			panelInteger2 = new ObroVik.AddIns.AdxControls.Panel();
			checkBoxUniqueValuesInt = new ObroVik.AddIns.AdxControls.CheckBox();
			labelTo = new ObroVik.AddIns.AdxControls.Label();
			spinnerToInt = new ObroVik.AddIns.AdxControls.Spinner();
			spinnerFromInt = new ObroVik.AddIns.AdxControls.Spinner();
			labelFrom = new ObroVik.AddIns.AdxControls.Label();
			contextMenu = new ObroVik.AddIns.AdxControls.ContextMenu();
			contextNew = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			contextDelete = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			contextCreate = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(components);
			selectRangeControllerItem1 = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(components);
			this.mainTemplate.HeaderPanel.SuspendLayout();
			this.mainTemplate.InnerPanel.SuspendLayout();
			this.panelAllControls.SuspendLayout();
			this.panelButton.SuspendLayout();
			this.expandablePanelString.PanelControls.SuspendLayout();
			this.panelString.SuspendLayout();
			this.expandablePanelCustom.PanelControls.SuspendLayout();
			this.panelCustom.SuspendLayout();
			this.panelCustom3.SuspendLayout();
			this.panelCustomList.SuspendLayout();
			this.panelCustomList2.SuspendLayout();
			this.expandablePanelBoolean.PanelControls.SuspendLayout();
			this.panelBoolean.SuspendLayout();
			this.expandablePanelDate.PanelControls.SuspendLayout();
			this.panelDate.SuspendLayout();
			this.panelDate2.SuspendLayout();
			this.expandablePanelReal.PanelControls.SuspendLayout();
			this.panelReal.SuspendLayout();
			this.panelReal3.SuspendLayout();
			this.expandablePanelnteger.PanelControls.SuspendLayout();
			this.panelInteger.SuspendLayout();
			this.panelInteger2.SuspendLayout();
			this.contextMenu.SuspendLayout();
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
			this.mainTemplate.BottomPanel.ShowF1Button = true;
			this.mainTemplate.BottomPanel.ShowHelpButton = true;
			this.mainTemplate.BottomPanel.ShowHomeButton = false;
			this.mainTemplate.BottomPanel.ShowLogoButton = true;
			this.mainTemplate.BottomPanel.ShowNoticeButton = false;
			this.mainTemplate.BottomPanel.ShowOptionsButton = false;
			this.mainTemplate.BottomPanel.ShowSupportButton = true;
			this.mainTemplate.BottomPanel.TabIndex = 2;
			this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
			this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			// 
			// mainTemplate.HeaderPanel
			// 
			this.mainTemplate.HeaderPanel.Controls.Add(this.textBoxRange);
			this.mainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mainTemplate.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.HeaderPanel.Margin = new System.Windows.Forms.Padding(4);
			this.mainTemplate.HeaderPanel.Name = "Header";
			this.mainTemplate.HeaderPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
			this.mainTemplate.HeaderPanel.Size = new System.Drawing.Size(350, 57);
			this.mainTemplate.HeaderPanel.TabIndex = 0;
			this.mainTemplate.HeaderPanelHeight = 57;
			// 
			// mainTemplate.InnerPanel
			// 
			this.mainTemplate.InnerPanel.Controls.Add(this.panelAllControls);
			this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 57);
			this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
			this.mainTemplate.InnerPanel.Name = "Panel";
			this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
			this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(350, 684);
			this.mainTemplate.InnerPanel.TabIndex = 11;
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
			this.mainTemplate.ShowToolBarPanel = false;
			this.mainTemplate.Size = new System.Drawing.Size(350, 741);
			this.mainTemplate.TabIndex = 0;
			this.mainTemplate.ThreadInfoProperties = null;
			// 
			// mainTemplate.ToolBarPanel
			// 
			this.mainTemplate.ToolBarPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.ToolBarPanel.Name = "toolBarPanel";
			this.mainTemplate.ToolBarPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
			this.mainTemplate.ToolBarPanel.Size = new System.Drawing.Size(200, 0);
			this.mainTemplate.ToolBarPanel.TabIndex = 0;
			this.mainTemplate.ToolBarPanel.Visible = false;
			this.mainTemplate.ToolBarPanelHeight = 0;
			this.mainTemplate.UseAutoScroll = true;
			this.mainTemplate.SizeChanged += new System.EventHandler(this.onMainPanel_SizeChanged);
			// 
			// textBoxRange
			// 
			this.textBoxRange.AllowOnlyNumbers = false;
			this.textBoxRange.AutoResetErrorMode = true;
			this.textBoxRange.AutoScroll = false;
			this.textBoxRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.SetAndPreserveText;
			this.textBoxRange.Location = new System.Drawing.Point(13, 12);
			this.textBoxRange.MaxLength = 32767;
			this.textBoxRange.Multiline = false;
			this.textBoxRange.Name = "textBoxRange";
			this.textBoxRange.NullValue = null;
			this.textBoxRange.PasswordChar = '\0';
			this.textBoxRange.Placeholder = null;
			this.textBoxRange.ReadOnly = false;
			this.textBoxRange.ShortcutsEnabled = true;
			this.textBoxRange.ShowButtonsOnlyFocused = false;
			this.textBoxRange.Size = new System.Drawing.Size(325, 24);
			this.textBoxRange.TabIndex = 0;
			this.textBoxRange.UseDefaultStyle = true;
			// 
			// panelAllControls
			// 
			this.panelAllControls.Controls.Add(this.panelButton);
			this.panelAllControls.Controls.Add(this.expandablePanelString);
			this.panelAllControls.Controls.Add(this.expandablePanelCustom);
			this.panelAllControls.Controls.Add(this.expandablePanelBoolean);
			this.panelAllControls.Controls.Add(this.expandablePanelDate);
			this.panelAllControls.Controls.Add(this.expandablePanelReal);
			this.panelAllControls.Controls.Add(this.expandablePanelnteger);
			this.panelAllControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelAllControls.Location = new System.Drawing.Point(0, 0);
			this.panelAllControls.Name = "panelAllControls";
			this.panelAllControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelAllControls.Size = new System.Drawing.Size(350, 684);
			this.panelAllControls.TabIndex = 1;
			// 
			// panelButton
			// 
			this.panelButton.Controls.Add(this.buttonGenerate);
			this.panelButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelButton.Location = new System.Drawing.Point(0, 502);
			this.panelButton.Name = "panelButton";
			this.panelButton.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
			this.panelButton.Size = new System.Drawing.Size(350, 50);
			this.panelButton.TabIndex = 8;
			// 
			// buttonGenerate
			// 
			this.buttonGenerate.Badge = -1;
			this.buttonGenerate.BadgeImage = null;
			this.buttonGenerate.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonGenerate.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Standard;
			this.buttonGenerate.DisabledBadgeImage = null;
			this.buttonGenerate.DisabledImage = null;
			this.buttonGenerate.DisabledImageSprite = null;
			this.buttonGenerate.DisableTableStyle = false;
			this.buttonGenerate.Image = null;
			this.buttonGenerate.ImageSprite = null;
			this.buttonGenerate.Location = new System.Drawing.Point(255, 14);
			this.buttonGenerate.Name = "buttonGenerate";
			this.buttonGenerate.Size = new System.Drawing.Size(84, 24);
			this.buttonGenerate.TabIndex = 8;
			this.buttonGenerate.Text = "Generate";
			this.buttonGenerate.WithArrow = false;
			this.buttonGenerate.Click += new System.EventHandler(this.onButtonGenerate_Click);
			// 
			// expandablePanelString
			// 
			this.expandablePanelString.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.expandablePanelString.BottomLineVisible = true;
			this.expandablePanelString.Caption = "String";
			this.expandablePanelString.DefaultHeight = 209;
			this.expandablePanelString.Description = "Specify the percentage or number of columns to be selected below.";
			this.expandablePanelString.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanelString.Expanded = true;
			this.expandablePanelString.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.expandablePanelString.HeaderLineVisible = true;
			this.expandablePanelString.Location = new System.Drawing.Point(0, 293);
			this.expandablePanelString.Name = "expandablePanelString";
			// 
			// expandablePanelString.PanelControls
			// 
			this.expandablePanelString.PanelControls.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.expandablePanelString.PanelControls.Controls.Add(this.panelString);
			this.expandablePanelString.PanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.expandablePanelString.PanelControls.Location = new System.Drawing.Point(0, 42);
			this.expandablePanelString.PanelControls.Name = "panelControls";
			this.expandablePanelString.PanelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
			this.expandablePanelString.PanelControls.Size = new System.Drawing.Size(350, 167);
			this.expandablePanelString.PanelControls.TabIndex = 2;
			this.expandablePanelString.ShowDescription = false;
			this.expandablePanelString.Size = new System.Drawing.Size(350, 209);
			this.expandablePanelString.TabIndex = 6;
			this.expandablePanelString.Tag = "106";
			this.expandablePanelString.UseDefaultStyle = true;
			this.expandablePanelString.ExpandedChanged += new System.EventHandler(this.onExpandablePanel_ExpandedChanged);
			// 
			// panelString
			// 
			this.panelString.Controls.Add(this.comboBoxMask);
			this.panelString.Controls.Add(this.radioMask);
			this.panelString.Controls.Add(this.radioLength);
			this.panelString.Controls.Add(this.spinnerLength);
			this.panelString.Controls.Add(this.comboBoxCustomCharSet);
			this.panelString.Controls.Add(this.checkBoxAZ);
			this.panelString.Controls.Add(this.checkBoxSymbol);
			this.panelString.Controls.Add(this.checkBoxDigits);
			this.panelString.Controls.Add(this.checkBoxSpace);
			this.panelString.Controls.Add(this.checkBoxHexadecimal);
			this.panelString.Controls.Add(this.checkBoxCustom);
			this.panelString.Controls.Add(this.checkBoxAZShift);
			this.panelString.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelString.Location = new System.Drawing.Point(0, 0);
			this.panelString.Name = "panelString";
			this.panelString.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelString.Size = new System.Drawing.Size(350, 167);
			this.panelString.TabIndex = 0;
			// 
			// comboBoxMask
			// 
			this.comboBoxMask.AllowOnlyNumbers = false;
			this.comboBoxMask.AllowPopupWhenTextChanged = true;
			this.comboBoxMask.AutoResetErrorMode = true;
			this.comboBoxMask.DescriptionWidthPercent = 65;
			this.comboBoxMask.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.SetAndPreserveText;
			this.comboBoxMask.IsDropDown = false;
			this.comboBoxMask.IsSymbolsTyping = false;
			this.comboBoxMask.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxMask.Items")));
			this.comboBoxMask.Location = new System.Drawing.Point(106, 122);
			this.comboBoxMask.MaxLength = 32767;
			this.comboBoxMask.MaxPopupItemsCount = 10;
			this.comboBoxMask.Name = "comboBoxMask";
			this.comboBoxMask.PasswordChar = '\0';
			this.comboBoxMask.Placeholder = null;
			this.comboBoxMask.SelectedIndex = -1;
			this.comboBoxMask.ShowDescription = false;
			this.comboBoxMask.ShowDropButton = true;
			this.comboBoxMask.Size = new System.Drawing.Size(233, 24);
			this.comboBoxMask.TabIndex = 12;
			this.comboBoxMask.UseDefaultStyle = true;
			this.comboBoxMask.Value = "";
			this.comboBoxMask.TextChanged += new System.EventHandler(this.onComboBoxMask_TextChanged);
			// 
			// radioMask
			// 
			this.radioMask.AutoSize = true;
			this.radioMask.Location = new System.Drawing.Point(12, 124);
			this.radioMask.Name = "radioMask";
			this.radioMask.Size = new System.Drawing.Size(68, 19);
			this.radioMask.TabIndex = 10;
			this.radioMask.Text = "By mask:";
			this.radioMask.UseDefaultStyle = true;
			this.radioMask.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// radioLength
			// 
			this.radioLength.AutoSize = true;
			this.radioLength.Checked = true;
			this.radioLength.Location = new System.Drawing.Point(12, 94);
			this.radioLength.Name = "radioLength";
			this.radioLength.Size = new System.Drawing.Size(92, 19);
			this.radioLength.TabIndex = 9;
			this.radioLength.TabStop = true;
			this.radioLength.Text = "String length:";
			this.radioLength.UseDefaultStyle = true;
			this.radioLength.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// spinnerLength
			// 
			this.spinnerLength.AllowDecimalValues = false;
			this.spinnerLength.DecimalPlaces = 0;
			this.spinnerLength.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerLength.Location = new System.Drawing.Point(106, 92);
			this.spinnerLength.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.spinnerLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerLength.Name = "spinnerLength";
			this.spinnerLength.SelectAllOnFocus = false;
			this.spinnerLength.Size = new System.Drawing.Size(78, 24);
			this.spinnerLength.TabIndex = 11;
			this.spinnerLength.Text = "5";
			this.spinnerLength.ThousandsSeparator = false;
			this.spinnerLength.UseDefaultStyle = true;
			this.spinnerLength.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// comboBoxCustomCharSet
			// 
			this.comboBoxCustomCharSet.AllowOnlyNumbers = false;
			this.comboBoxCustomCharSet.AllowPopupWhenTextChanged = true;
			this.comboBoxCustomCharSet.AutoResetErrorMode = true;
			this.comboBoxCustomCharSet.DescriptionWidthPercent = 65;
			this.comboBoxCustomCharSet.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.SetAndPreserveText;
			this.comboBoxCustomCharSet.IsDropDown = false;
			this.comboBoxCustomCharSet.IsSymbolsTyping = false;
			this.comboBoxCustomCharSet.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxCustomCharSet.Items")));
			this.comboBoxCustomCharSet.Location = new System.Drawing.Point(106, 62);
			this.comboBoxCustomCharSet.MaxLength = 32767;
			this.comboBoxCustomCharSet.MaxPopupItemsCount = 10;
			this.comboBoxCustomCharSet.Name = "comboBoxCustomCharSet";
			this.comboBoxCustomCharSet.PasswordChar = '\0';
			this.comboBoxCustomCharSet.Placeholder = null;
			this.comboBoxCustomCharSet.SelectedIndex = -1;
			this.comboBoxCustomCharSet.ShowDescription = false;
			this.comboBoxCustomCharSet.ShowDropButton = true;
			this.comboBoxCustomCharSet.Size = new System.Drawing.Size(233, 24);
			this.comboBoxCustomCharSet.TabIndex = 8;
			this.comboBoxCustomCharSet.UseDefaultStyle = true;
			this.comboBoxCustomCharSet.Value = "";
			this.comboBoxCustomCharSet.TextChanging += new ObroVik.AddIns.AdxControls.TextChangingEventHandler(this.onComboBoxCustomCharSet_TextChanging);
			this.comboBoxCustomCharSet.TextChanged += new System.EventHandler(this.onComboBoxCustomCharSet_TextChanged);
			// 
			// checkBoxAZ
			// 
			this.checkBoxAZ.AutoSize = true;
			this.checkBoxAZ.Checked = true;
			this.checkBoxAZ.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAZ.Location = new System.Drawing.Point(12, 34);
			this.checkBoxAZ.Name = "checkBoxAZ";
			this.checkBoxAZ.Size = new System.Drawing.Size(43, 19);
			this.checkBoxAZ.TabIndex = 4;
			this.checkBoxAZ.Text = "a - z";
			this.checkBoxAZ.UseDefaultStyle = true;
			this.checkBoxAZ.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// checkBoxSymbol
			// 
			this.checkBoxSymbol.AutoSize = true;
			this.checkBoxSymbol.Location = new System.Drawing.Point(198, 10);
			this.checkBoxSymbol.Name = "checkBoxSymbol";
			this.checkBoxSymbol.Size = new System.Drawing.Size(85, 19);
			this.checkBoxSymbol.TabIndex = 3;
			this.checkBoxSymbol.Text = "!@#$%^*_...";
			this.checkBoxSymbol.UseDefaultStyle = true;
			this.checkBoxSymbol.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// checkBoxDigits
			// 
			this.checkBoxDigits.AutoSize = true;
			this.checkBoxDigits.Location = new System.Drawing.Point(105, 10);
			this.checkBoxDigits.Name = "checkBoxDigits";
			this.checkBoxDigits.Size = new System.Drawing.Size(41, 19);
			this.checkBoxDigits.TabIndex = 2;
			this.checkBoxDigits.Text = "0 -9";
			this.checkBoxDigits.UseDefaultStyle = true;
			this.checkBoxDigits.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.AutoSize = true;
			this.checkBoxSpace.Location = new System.Drawing.Point(105, 34);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new System.Drawing.Size(52, 19);
			this.checkBoxSpace.TabIndex = 5;
			this.checkBoxSpace.Text = "Space";
			this.checkBoxSpace.UseDefaultStyle = true;
			this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// checkBoxHexadecimal
			// 
			this.checkBoxHexadecimal.AutoSize = true;
			this.checkBoxHexadecimal.Location = new System.Drawing.Point(198, 34);
			this.checkBoxHexadecimal.Name = "checkBoxHexadecimal";
			this.checkBoxHexadecimal.Size = new System.Drawing.Size(90, 19);
			this.checkBoxHexadecimal.TabIndex = 6;
			this.checkBoxHexadecimal.Text = "Hexadecimal";
			this.checkBoxHexadecimal.UseDefaultStyle = true;
			this.checkBoxHexadecimal.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// checkBoxCustom
			// 
			this.checkBoxCustom.AutoSize = true;
			this.checkBoxCustom.Location = new System.Drawing.Point(12, 64);
			this.checkBoxCustom.Name = "checkBoxCustom";
			this.checkBoxCustom.Size = new System.Drawing.Size(66, 19);
			this.checkBoxCustom.TabIndex = 7;
			this.checkBoxCustom.Text = "Custom:";
			this.checkBoxCustom.UseDefaultStyle = true;
			this.checkBoxCustom.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// checkBoxAZShift
			// 
			this.checkBoxAZShift.AutoSize = true;
			this.checkBoxAZShift.Checked = true;
			this.checkBoxAZShift.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAZShift.Location = new System.Drawing.Point(12, 10);
			this.checkBoxAZShift.Name = "checkBoxAZShift";
			this.checkBoxAZShift.Size = new System.Drawing.Size(47, 19);
			this.checkBoxAZShift.TabIndex = 1;
			this.checkBoxAZShift.Text = "A - Z";
			this.checkBoxAZShift.UseDefaultStyle = true;
			this.checkBoxAZShift.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// expandablePanelCustom
			// 
			this.expandablePanelCustom.BackColor = System.Drawing.Color.White;
			this.expandablePanelCustom.BottomLineVisible = false;
			this.expandablePanelCustom.Caption = "Custom list";
			this.expandablePanelCustom.DefaultHeight = 300;
			this.expandablePanelCustom.Description = "Specify the percentage or number of columns to be selected below.";
			this.expandablePanelCustom.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanelCustom.Expanded = false;
			this.expandablePanelCustom.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.expandablePanelCustom.HeaderLineVisible = true;
			this.expandablePanelCustom.Location = new System.Drawing.Point(0, 251);
			this.expandablePanelCustom.Name = "expandablePanelCustom";
			// 
			// expandablePanelCustom.PanelControls
			// 
			this.expandablePanelCustom.PanelControls.BackColor = System.Drawing.Color.White;
			this.expandablePanelCustom.PanelControls.Controls.Add(this.panelCustom);
			this.expandablePanelCustom.PanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.expandablePanelCustom.PanelControls.Location = new System.Drawing.Point(0, 42);
			this.expandablePanelCustom.PanelControls.Name = "panelControls";
			this.expandablePanelCustom.PanelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
			this.expandablePanelCustom.PanelControls.Size = new System.Drawing.Size(350, 0);
			this.expandablePanelCustom.PanelControls.TabIndex = 2;
			this.expandablePanelCustom.PanelControls.Visible = false;
			this.expandablePanelCustom.ShowDescription = false;
			this.expandablePanelCustom.Size = new System.Drawing.Size(350, 42);
			this.expandablePanelCustom.TabIndex = 5;
			this.expandablePanelCustom.Tag = "105";
			this.expandablePanelCustom.UseDefaultStyle = true;
			this.expandablePanelCustom.ExpandedChanged += new System.EventHandler(this.onExpandablePanel_ExpandedChanged);
			// 
			// panelCustom
			// 
			this.panelCustom.Controls.Add(this.panelCustom3);
			this.panelCustom.Controls.Add(this.panelCustomList);
			this.panelCustom.Controls.Add(this.panelCustomList2);
			this.panelCustom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCustom.Location = new System.Drawing.Point(0, 0);
			this.panelCustom.Name = "panelCustom";
			this.panelCustom.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelCustom.Size = new System.Drawing.Size(350, 0);
			this.panelCustom.TabIndex = 5;
			// 
			// panelCustom3
			// 
			this.panelCustom3.Controls.Add(this.treeCustomList);
			this.panelCustom3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCustom3.Location = new System.Drawing.Point(0, 43);
			this.panelCustom3.Name = "panelCustom3";
			this.panelCustom3.Padding = new System.Windows.Forms.Padding(13, 0, 11, 0);
			this.panelCustom3.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelCustom3.Size = new System.Drawing.Size(350, 0);
			this.panelCustom3.TabIndex = 1;
			// 
			// treeCustomList
			// 
			this.treeCustomList.AutoHeightMaxValue = 0;
			this.treeCustomList.ColumnHeadersVisible = false;
			this.treeCustomList.Columns.Add(this.tableColumnName);
			this.treeCustomList.Columns.Add(this.tableColumnID);
			this.treeCustomList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeCustomList.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.None;
			this.treeCustomList.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.treeCustomList.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.treeCustomList.HighlightedText = null;
			this.treeCustomList.Location = new System.Drawing.Point(13, 0);
			this.treeCustomList.MultiSelect = false;
			this.treeCustomList.Name = "treeCustomList";
			this.treeCustomList.Size = new System.Drawing.Size(326, 0);
			this.treeCustomList.TabIndex = 3;
			this.treeCustomList.UseDefaultStyle = true;
			this.treeCustomList.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTreeCustomList_FocusedNodeChanged);
			this.treeCustomList.NodeRightClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.onTreeCustomList_NodeRightClick);
			this.treeCustomList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onTreeCustomList_KeyDown);
			// 
			// tableColumnName
			// 
			this.tableColumnName.AllowHighlightText = true;
			this.tableColumnName.AllowSort = false;
			this.tableColumnName.Caption = "treeListColumnName";
			this.tableColumnName.Checked = false;
			this.tableColumnName.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnName.FieldName = "treeListColumnName";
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
			// tableColumnID
			// 
			this.tableColumnID.AllowHighlightText = true;
			this.tableColumnID.AllowSort = false;
			this.tableColumnID.Caption = "ID";
			this.tableColumnID.Checked = false;
			this.tableColumnID.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnID.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnID.FieldName = "treeListColumnID";
			this.tableColumnID.Fixed = false;
			this.tableColumnID.FullSizeButtons = false;
			this.tableColumnID.Image = null;
			this.tableColumnID.ImageSprite = null;
			this.tableColumnID.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnID.Items")));
			this.tableColumnID.MaxPopupItemsCount = 10;
			this.tableColumnID.MinimumWidth = 5;
			this.tableColumnID.NullValue = "";
			this.tableColumnID.ShowHeaderCheckBox = false;
			this.tableColumnID.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnID.Visible = false;
			this.tableColumnID.Width = 75;
			// 
			// panelCustomList
			// 
			this.panelCustomList.Controls.Add(this.checkBoxUniqueValuesCustomList);
			this.panelCustomList.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelCustomList.Location = new System.Drawing.Point(0, -54);
			this.panelCustomList.Name = "panelCustomList";
			this.panelCustomList.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelCustomList.Size = new System.Drawing.Size(350, 54);
			this.panelCustomList.TabIndex = 2;
			// 
			// checkBoxUniqueValuesCustomList
			// 
			this.checkBoxUniqueValuesCustomList.AutoSize = true;
			this.checkBoxUniqueValuesCustomList.Location = new System.Drawing.Point(12, 9);
			this.checkBoxUniqueValuesCustomList.Name = "checkBoxUniqueValuesCustomList";
			this.checkBoxUniqueValuesCustomList.Size = new System.Drawing.Size(95, 19);
			this.checkBoxUniqueValuesCustomList.TabIndex = 4;
			this.checkBoxUniqueValuesCustomList.Text = "Unique values";
			this.checkBoxUniqueValuesCustomList.UseDefaultStyle = true;
			// 
			// panelCustomList2
			// 
			this.panelCustomList2.Controls.Add(this.buttonCreate);
			this.panelCustomList2.Controls.Add(this.buttonDelete);
			this.panelCustomList2.Controls.Add(this.buttonNew);
			this.panelCustomList2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCustomList2.Location = new System.Drawing.Point(0, 0);
			this.panelCustomList2.Name = "panelCustomList2";
			this.panelCustomList2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelCustomList2.Size = new System.Drawing.Size(350, 43);
			this.panelCustomList2.TabIndex = 0;
			// 
			// buttonCreate
			// 
			this.buttonCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCreate.Badge = -1;
			this.buttonCreate.BadgeImage = null;
			this.buttonCreate.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonCreate.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
			this.buttonCreate.DisabledBadgeImage = null;
			this.buttonCreate.DisabledImage = null;
			this.buttonCreate.DisabledImageSprite = null;
			this.buttonCreate.DisableTableStyle = false;
			this.buttonCreate.Image = null;
			this.buttonCreate.ImageSprite = null;
			this.buttonCreate.Location = new System.Drawing.Point(220, 8);
			this.buttonCreate.Name = "buttonCreate";
			this.buttonCreate.Size = new System.Drawing.Size(119, 24);
			this.buttonCreate.TabIndex = 2;
			this.buttonCreate.Text = "Create worksheets";
			this.buttonCreate.Visible = false;
			this.buttonCreate.WithArrow = false;
			this.buttonCreate.Click += new System.EventHandler(this.onContextCreateClick);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Badge = -1;
			this.buttonDelete.BadgeImage = null;
			this.buttonDelete.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonDelete.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
			this.buttonDelete.DisabledBadgeImage = null;
			this.buttonDelete.DisabledImage = null;
			this.buttonDelete.DisabledImageSprite = null;
			this.buttonDelete.DisableTableStyle = false;
			this.buttonDelete.Image = null;
			this.buttonDelete.ImageSprite = null;
			this.buttonDelete.Location = new System.Drawing.Point(103, 8);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(84, 24);
			this.buttonDelete.TabIndex = 1;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.WithArrow = false;
			this.buttonDelete.Click += new System.EventHandler(this.onContextDelete_Click);
			// 
			// buttonNew
			// 
			this.buttonNew.Badge = -1;
			this.buttonNew.BadgeImage = null;
			this.buttonNew.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonNew.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
			this.buttonNew.DisabledBadgeImage = null;
			this.buttonNew.DisabledImage = null;
			this.buttonNew.DisabledImageSprite = null;
			this.buttonNew.DisableTableStyle = false;
			this.buttonNew.Image = null;
			this.buttonNew.ImageSprite = null;
			this.buttonNew.Location = new System.Drawing.Point(13, 8);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(84, 24);
			this.buttonNew.TabIndex = 0;
			this.buttonNew.Text = "New list";
			this.buttonNew.WithArrow = false;
			this.buttonNew.Click += new System.EventHandler(this.onContextNew_Click);
			// 
			// expandablePanelBoolean
			// 
			this.expandablePanelBoolean.BackColor = System.Drawing.Color.White;
			this.expandablePanelBoolean.BottomLineVisible = false;
			this.expandablePanelBoolean.Caption = "Boolean";
			this.expandablePanelBoolean.DefaultHeight = 91;
			this.expandablePanelBoolean.Description = "Specify the percentage or number of columns to be selected below.";
			this.expandablePanelBoolean.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanelBoolean.Expanded = false;
			this.expandablePanelBoolean.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.expandablePanelBoolean.HeaderLineVisible = true;
			this.expandablePanelBoolean.Location = new System.Drawing.Point(0, 209);
			this.expandablePanelBoolean.Name = "expandablePanelBoolean";
			// 
			// expandablePanelBoolean.PanelControls
			// 
			this.expandablePanelBoolean.PanelControls.BackColor = System.Drawing.Color.White;
			this.expandablePanelBoolean.PanelControls.Controls.Add(this.panelBoolean);
			this.expandablePanelBoolean.PanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.expandablePanelBoolean.PanelControls.Location = new System.Drawing.Point(0, 42);
			this.expandablePanelBoolean.PanelControls.Name = "panelControls";
			this.expandablePanelBoolean.PanelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
			this.expandablePanelBoolean.PanelControls.Size = new System.Drawing.Size(350, 0);
			this.expandablePanelBoolean.PanelControls.TabIndex = 2;
			this.expandablePanelBoolean.PanelControls.Visible = false;
			this.expandablePanelBoolean.ShowDescription = false;
			this.expandablePanelBoolean.Size = new System.Drawing.Size(350, 42);
			this.expandablePanelBoolean.TabIndex = 4;
			this.expandablePanelBoolean.Tag = "104";
			this.expandablePanelBoolean.UseDefaultStyle = true;
			this.expandablePanelBoolean.ExpandedChanged += new System.EventHandler(this.onExpandablePanel_ExpandedChanged);
			// 
			// panelBoolean
			// 
			this.panelBoolean.Controls.Add(this.checkBoxUniqueValuesBool);
			this.panelBoolean.Controls.Add(this.labelValue);
			this.panelBoolean.Controls.Add(this.comboBoxBoolean);
			this.panelBoolean.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBoolean.Location = new System.Drawing.Point(0, 0);
			this.panelBoolean.Name = "panelBoolean";
			this.panelBoolean.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelBoolean.Size = new System.Drawing.Size(350, 0);
			this.panelBoolean.TabIndex = 0;
			// 
			// checkBoxUniqueValuesBool
			// 
			this.checkBoxUniqueValuesBool.AutoSize = true;
			this.checkBoxUniqueValuesBool.Location = new System.Drawing.Point(10, 38);
			this.checkBoxUniqueValuesBool.Name = "checkBoxUniqueValuesBool";
			this.checkBoxUniqueValuesBool.Size = new System.Drawing.Size(95, 19);
			this.checkBoxUniqueValuesBool.TabIndex = 1;
			this.checkBoxUniqueValuesBool.Text = "Unique values";
			this.checkBoxUniqueValuesBool.UseDefaultStyle = true;
			this.checkBoxUniqueValuesBool.Visible = false;
			// 
			// labelValue
			// 
			this.labelValue.AutoSize = true;
			this.labelValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelValue.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelValue.Location = new System.Drawing.Point(13, 8);
			this.labelValue.Name = "labelValue";
			this.labelValue.Size = new System.Drawing.Size(31, 15);
			this.labelValue.TabIndex = 8;
			this.labelValue.Text = "Value:";
			// 
			// comboBoxBoolean
			// 
			this.comboBoxBoolean.AllowOnlyNumbers = false;
			this.comboBoxBoolean.AllowPopupWhenTextChanged = true;
			this.comboBoxBoolean.AutoResetErrorMode = true;
			this.comboBoxBoolean.DescriptionWidthPercent = 65;
			this.comboBoxBoolean.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.SetAndPreserveText;
			this.comboBoxBoolean.IsDropDown = true;
			this.comboBoxBoolean.IsSymbolsTyping = false;
			this.comboBoxBoolean.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxBoolean.Items")));
			this.comboBoxBoolean.Location = new System.Drawing.Point(48, 4);
			this.comboBoxBoolean.MaxLength = 32767;
			this.comboBoxBoolean.MaxPopupItemsCount = 10;
			this.comboBoxBoolean.Name = "comboBoxBoolean";
			this.comboBoxBoolean.PasswordChar = '\0';
			this.comboBoxBoolean.Placeholder = null;
			this.comboBoxBoolean.SelectedIndex = 0;
			this.comboBoxBoolean.ShowDescription = false;
			this.comboBoxBoolean.ShowDropButton = true;
			this.comboBoxBoolean.Size = new System.Drawing.Size(119, 24);
			this.comboBoxBoolean.TabIndex = 0;
			this.comboBoxBoolean.Text = "TRUE / FALSE";
			this.comboBoxBoolean.UseDefaultStyle = true;
			this.comboBoxBoolean.Value = "TRUE / FALSE";
			// 
			// expandablePanelDate
			// 
			this.expandablePanelDate.BackColor = System.Drawing.Color.White;
			this.expandablePanelDate.BottomLineVisible = false;
			this.expandablePanelDate.Caption = "Date";
			this.expandablePanelDate.DefaultHeight = 175;
			this.expandablePanelDate.Description = "Specify the percentage or number of columns to be selected below.";
			this.expandablePanelDate.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanelDate.Expanded = false;
			this.expandablePanelDate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.expandablePanelDate.HeaderLineVisible = true;
			this.expandablePanelDate.Location = new System.Drawing.Point(0, 167);
			this.expandablePanelDate.Name = "expandablePanelDate";
			// 
			// expandablePanelDate.PanelControls
			// 
			this.expandablePanelDate.PanelControls.BackColor = System.Drawing.Color.White;
			this.expandablePanelDate.PanelControls.Controls.Add(this.panelDate);
			this.expandablePanelDate.PanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.expandablePanelDate.PanelControls.Location = new System.Drawing.Point(0, 42);
			this.expandablePanelDate.PanelControls.Name = "panelControls";
			this.expandablePanelDate.PanelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
			this.expandablePanelDate.PanelControls.Size = new System.Drawing.Size(350, 0);
			this.expandablePanelDate.PanelControls.TabIndex = 2;
			this.expandablePanelDate.PanelControls.Visible = false;
			this.expandablePanelDate.ShowDescription = false;
			this.expandablePanelDate.Size = new System.Drawing.Size(350, 42);
			this.expandablePanelDate.TabIndex = 3;
			this.expandablePanelDate.Tag = "103";
			this.expandablePanelDate.UseDefaultStyle = true;
			this.expandablePanelDate.ExpandedChanged += new System.EventHandler(this.onExpandablePanel_ExpandedChanged);
			// 
			// panelDate
			// 
			this.panelDate.Controls.Add(this.panelReal2);
			this.panelDate.Controls.Add(this.panelDate2);
			this.panelDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDate.Location = new System.Drawing.Point(0, 0);
			this.panelDate.Name = "panelDate";
			this.panelDate.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelDate.Size = new System.Drawing.Size(350, 0);
			this.panelDate.TabIndex = 13;
			// 
			// panelReal2
			// 
			this.panelReal2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelReal2.Location = new System.Drawing.Point(0, 0);
			this.panelReal2.Name = "panelReal2";
			this.panelReal2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelReal2.Size = new System.Drawing.Size(350, 0);
			this.panelReal2.TabIndex = 2;
			// 
			// panelDate2
			// 
			this.panelDate2.Controls.Add(this.dateTo);
			this.panelDate2.Controls.Add(this.labelToDate);
			this.panelDate2.Controls.Add(this.dateFrom);
			this.panelDate2.Controls.Add(this.labelFromDate);
			this.panelDate2.Controls.Add(this.checkBoxUniqueValuesDate);
			this.panelDate2.Controls.Add(this.checkBoxWorkday);
			this.panelDate2.Controls.Add(this.checkBoxWeekend);
			this.panelDate2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDate2.Location = new System.Drawing.Point(0, 0);
			this.panelDate2.Name = "panelDate2";
			this.panelDate2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelDate2.Size = new System.Drawing.Size(350, 0);
			this.panelDate2.TabIndex = 0;
			// 
			// dateTo
			// 
			this.dateTo.AutoResetErrorMode = true;
			this.dateTo.CustomFormat = null;
			this.dateTo.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.SetAndPreserveText;
			this.dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTo.Location = new System.Drawing.Point(195, 4);
			this.dateTo.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
			this.dateTo.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateTo.Name = "dateTo";
			this.dateTo.Placeholder = null;
			this.dateTo.Size = new System.Drawing.Size(108, 24);
			this.dateTo.TabIndex = 1;
			this.dateTo.UseDefaultStyle = true;
			this.dateTo.Value = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
			this.dateTo.ValueChanging += new ObroVik.AddIns.AdxControls.ValueChangingEventHandler(this.onDateTo_ValueChanging);
			this.dateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onDateTo_KeyDown);
			// 
			// labelToDate
			// 
			this.labelToDate.AutoSize = true;
			this.labelToDate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelToDate.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelToDate.Location = new System.Drawing.Point(174, 8);
			this.labelToDate.Name = "labelToDate";
			this.labelToDate.Size = new System.Drawing.Size(15, 15);
			this.labelToDate.TabIndex = 3;
			this.labelToDate.Text = "To:";
			// 
			// dateFrom
			// 
			this.dateFrom.AutoResetErrorMode = true;
			this.dateFrom.CustomFormat = null;
			this.dateFrom.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.SetAndPreserveText;
			this.dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateFrom.Location = new System.Drawing.Point(48, 4);
			this.dateFrom.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
			this.dateFrom.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateFrom.Name = "dateFrom";
			this.dateFrom.Placeholder = null;
			this.dateFrom.Size = new System.Drawing.Size(108, 24);
			this.dateFrom.TabIndex = 0;
			this.dateFrom.UseDefaultStyle = true;
			this.dateFrom.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateFrom.ValueChanging += new ObroVik.AddIns.AdxControls.ValueChangingEventHandler(this.onDateFrom_ValueChanging);
			this.dateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onDateFrom_KeyDown);
			// 
			// labelFromDate
			// 
			this.labelFromDate.AutoSize = true;
			this.labelFromDate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelFromDate.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelFromDate.Location = new System.Drawing.Point(13, 8);
			this.labelFromDate.Name = "labelFromDate";
			this.labelFromDate.Size = new System.Drawing.Size(31, 15);
			this.labelFromDate.TabIndex = 2;
			this.labelFromDate.Text = "From:";
			// 
			// checkBoxUniqueValuesDate
			// 
			this.checkBoxUniqueValuesDate.AutoSize = true;
			this.checkBoxUniqueValuesDate.Location = new System.Drawing.Point(12, 88);
			this.checkBoxUniqueValuesDate.Name = "checkBoxUniqueValuesDate";
			this.checkBoxUniqueValuesDate.Size = new System.Drawing.Size(95, 19);
			this.checkBoxUniqueValuesDate.TabIndex = 4;
			this.checkBoxUniqueValuesDate.Text = "Unique values";
			this.checkBoxUniqueValuesDate.UseDefaultStyle = true;
			// 
			// checkBoxWorkday
			// 
			this.checkBoxWorkday.AutoSize = true;
			this.checkBoxWorkday.Checked = true;
			this.checkBoxWorkday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxWorkday.Location = new System.Drawing.Point(12, 62);
			this.checkBoxWorkday.Name = "checkBoxWorkday";
			this.checkBoxWorkday.Size = new System.Drawing.Size(68, 19);
			this.checkBoxWorkday.TabIndex = 3;
			this.checkBoxWorkday.Text = "Workday";
			this.checkBoxWorkday.UseDefaultStyle = true;
			this.checkBoxWorkday.CheckedChanged += new System.EventHandler(this.onCheckBoxWorkday_CheckedChanged);
			// 
			// checkBoxWeekend
			// 
			this.checkBoxWeekend.AutoSize = true;
			this.checkBoxWeekend.Checked = true;
			this.checkBoxWeekend.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxWeekend.Location = new System.Drawing.Point(12, 38);
			this.checkBoxWeekend.Name = "checkBoxWeekend";
			this.checkBoxWeekend.Size = new System.Drawing.Size(70, 19);
			this.checkBoxWeekend.TabIndex = 2;
			this.checkBoxWeekend.Text = "Weekend";
			this.checkBoxWeekend.UseDefaultStyle = true;
			this.checkBoxWeekend.CheckedChanged += new System.EventHandler(this.onCheckBoxWeekend_CheckedChanged);
			// 
			// expandablePanelReal
			// 
			this.expandablePanelReal.BackColor = System.Drawing.Color.White;
			this.expandablePanelReal.BottomLineVisible = false;
			this.expandablePanelReal.Caption = "Real";
			this.expandablePanelReal.DefaultHeight = 125;
			this.expandablePanelReal.Description = "Specify the percentage or number of columns to be selected below.";
			this.expandablePanelReal.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanelReal.Expanded = false;
			this.expandablePanelReal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.expandablePanelReal.HeaderLineVisible = true;
			this.expandablePanelReal.Location = new System.Drawing.Point(0, 125);
			this.expandablePanelReal.Name = "expandablePanelReal";
			// 
			// expandablePanelReal.PanelControls
			// 
			this.expandablePanelReal.PanelControls.BackColor = System.Drawing.Color.White;
			this.expandablePanelReal.PanelControls.Controls.Add(this.panelReal);
			this.expandablePanelReal.PanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.expandablePanelReal.PanelControls.Location = new System.Drawing.Point(0, 42);
			this.expandablePanelReal.PanelControls.Name = "panelControls";
			this.expandablePanelReal.PanelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
			this.expandablePanelReal.PanelControls.Size = new System.Drawing.Size(350, 0);
			this.expandablePanelReal.PanelControls.TabIndex = 2;
			this.expandablePanelReal.PanelControls.Visible = false;
			this.expandablePanelReal.ShowDescription = false;
			this.expandablePanelReal.Size = new System.Drawing.Size(350, 42);
			this.expandablePanelReal.TabIndex = 2;
			this.expandablePanelReal.Tag = "102";
			this.expandablePanelReal.UseDefaultStyle = true;
			this.expandablePanelReal.ExpandedChanged += new System.EventHandler(this.onExpandablePanel_ExpandedChanged);
			// 
			// panelReal
			// 
			this.panelReal.Controls.Add(this.panelReal3);
			this.panelReal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelReal.Location = new System.Drawing.Point(0, 0);
			this.panelReal.Name = "panelReal";
			this.panelReal.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelReal.Size = new System.Drawing.Size(350, 0);
			this.panelReal.TabIndex = 13;
			// 
			// panelReal3
			// 
			this.panelReal3.Controls.Add(this.labelFromReal);
			this.panelReal3.Controls.Add(this.labelToReal);
			this.panelReal3.Controls.Add(this.spinnerFromReal);
			this.panelReal3.Controls.Add(this.checkBoxUniqueValuesReal);
			this.panelReal3.Controls.Add(this.spinnerToReal);
			this.panelReal3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelReal3.Location = new System.Drawing.Point(0, 0);
			this.panelReal3.Name = "panelReal3";
			this.panelReal3.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelReal3.Size = new System.Drawing.Size(350, 0);
			this.panelReal3.TabIndex = 0;
			// 
			// labelFromReal
			// 
			this.labelFromReal.AutoSize = true;
			this.labelFromReal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelFromReal.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelFromReal.Location = new System.Drawing.Point(13, 8);
			this.labelFromReal.Name = "labelFromReal";
			this.labelFromReal.Size = new System.Drawing.Size(31, 15);
			this.labelFromReal.TabIndex = 2;
			this.labelFromReal.Text = "From:";
			// 
			// labelToReal
			// 
			this.labelToReal.AutoSize = true;
			this.labelToReal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelToReal.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelToReal.Location = new System.Drawing.Point(174, 8);
			this.labelToReal.Name = "labelToReal";
			this.labelToReal.Size = new System.Drawing.Size(15, 15);
			this.labelToReal.TabIndex = 3;
			this.labelToReal.Text = "To:";
			// 
			// spinnerFromReal
			// 
			this.spinnerFromReal.AllowDecimalValues = false;
			this.spinnerFromReal.DecimalPlaces = 2;
			this.spinnerFromReal.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerFromReal.Location = new System.Drawing.Point(48, 4);
			this.spinnerFromReal.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            65536});
			this.spinnerFromReal.Minimum = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.spinnerFromReal.Name = "spinnerFromReal";
			this.spinnerFromReal.SelectAllOnFocus = false;
			this.spinnerFromReal.Size = new System.Drawing.Size(108, 24);
			this.spinnerFromReal.TabIndex = 0;
			this.spinnerFromReal.Text = "0";
			this.spinnerFromReal.ThousandsSeparator = false;
			this.spinnerFromReal.UseDefaultStyle = true;
			this.spinnerFromReal.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinnerFromReal.ValueChanging += new ObroVik.AddIns.AdxControls.ValueChangingEventHandler(this.onSpinnerFromReal_ValueChanging);
			// 
			// checkBoxUniqueValuesReal
			// 
			this.checkBoxUniqueValuesReal.AutoSize = true;
			this.checkBoxUniqueValuesReal.Location = new System.Drawing.Point(12, 38);
			this.checkBoxUniqueValuesReal.Name = "checkBoxUniqueValuesReal";
			this.checkBoxUniqueValuesReal.Size = new System.Drawing.Size(95, 19);
			this.checkBoxUniqueValuesReal.TabIndex = 2;
			this.checkBoxUniqueValuesReal.Text = "Unique values";
			this.checkBoxUniqueValuesReal.UseDefaultStyle = true;
			// 
			// spinnerToReal
			// 
			this.spinnerToReal.AllowDecimalValues = false;
			this.spinnerToReal.DecimalPlaces = 2;
			this.spinnerToReal.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerToReal.Location = new System.Drawing.Point(195, 4);
			this.spinnerToReal.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
			this.spinnerToReal.Minimum = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.spinnerToReal.Name = "spinnerToReal";
			this.spinnerToReal.SelectAllOnFocus = false;
			this.spinnerToReal.Size = new System.Drawing.Size(108, 24);
			this.spinnerToReal.TabIndex = 1;
			this.spinnerToReal.Text = "999999998.00";
			this.spinnerToReal.ThousandsSeparator = false;
			this.spinnerToReal.UseDefaultStyle = true;
			this.spinnerToReal.Value = new decimal(new int[] {
            1215751992,
            23,
            0,
            131072});
			this.spinnerToReal.ValueChanging += new ObroVik.AddIns.AdxControls.ValueChangingEventHandler(this.onSpinnerFromReal_ValueChanging);
			// 
			// expandablePanelnteger
			// 
			this.expandablePanelnteger.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.expandablePanelnteger.BottomLineVisible = false;
			this.expandablePanelnteger.Caption = "Integer";
			this.expandablePanelnteger.DefaultHeight = 125;
			this.expandablePanelnteger.Description = "Specify the percentage or number of columns to be selected below.";
			this.expandablePanelnteger.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanelnteger.Expanded = true;
			this.expandablePanelnteger.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.expandablePanelnteger.HeaderLineVisible = true;
			this.expandablePanelnteger.Location = new System.Drawing.Point(0, 0);
			this.expandablePanelnteger.Name = "expandablePanelnteger";
			// 
			// expandablePanelnteger.PanelControls
			// 
			this.expandablePanelnteger.PanelControls.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.expandablePanelnteger.PanelControls.Controls.Add(this.panelInteger);
			this.expandablePanelnteger.PanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.expandablePanelnteger.PanelControls.Location = new System.Drawing.Point(0, 42);
			this.expandablePanelnteger.PanelControls.Name = "panelControls";
			this.expandablePanelnteger.PanelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
			this.expandablePanelnteger.PanelControls.Size = new System.Drawing.Size(350, 83);
			this.expandablePanelnteger.PanelControls.TabIndex = 2;
			this.expandablePanelnteger.ShowDescription = false;
			this.expandablePanelnteger.Size = new System.Drawing.Size(350, 125);
			this.expandablePanelnteger.TabIndex = 1;
			this.expandablePanelnteger.Tag = "101";
			this.expandablePanelnteger.UseDefaultStyle = true;
			this.expandablePanelnteger.ExpandedChanged += new System.EventHandler(this.onExpandablePanel_ExpandedChanged);
			// 
			// panelInteger
			// 
			this.panelInteger.Controls.Add(this.panelInteger2);
			this.panelInteger.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelInteger.Location = new System.Drawing.Point(0, 0);
			this.panelInteger.Name = "panelInteger";
			this.panelInteger.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelInteger.Size = new System.Drawing.Size(350, 83);
			this.panelInteger.TabIndex = 7;
			// 
			// panelInteger2
			// 
			this.panelInteger2.Controls.Add(this.checkBoxUniqueValuesInt);
			this.panelInteger2.Controls.Add(this.labelTo);
			this.panelInteger2.Controls.Add(this.spinnerToInt);
			this.panelInteger2.Controls.Add(this.spinnerFromInt);
			this.panelInteger2.Controls.Add(this.labelFrom);
			this.panelInteger2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelInteger2.Location = new System.Drawing.Point(0, 0);
			this.panelInteger2.Name = "panelInteger2";
			this.panelInteger2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Tainted;
			this.panelInteger2.Size = new System.Drawing.Size(350, 83);
			this.panelInteger2.TabIndex = 0;
			// 
			// checkBoxUniqueValuesInt
			// 
			this.checkBoxUniqueValuesInt.AutoSize = true;
			this.checkBoxUniqueValuesInt.Location = new System.Drawing.Point(12, 38);
			this.checkBoxUniqueValuesInt.Name = "checkBoxUniqueValuesInt";
			this.checkBoxUniqueValuesInt.Size = new System.Drawing.Size(95, 19);
			this.checkBoxUniqueValuesInt.TabIndex = 2;
			this.checkBoxUniqueValuesInt.Text = "Unique values";
			this.checkBoxUniqueValuesInt.UseDefaultStyle = true;
			// 
			// labelTo
			// 
			this.labelTo.AutoSize = true;
			this.labelTo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelTo.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelTo.Location = new System.Drawing.Point(174, 8);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(15, 15);
			this.labelTo.TabIndex = 3;
			this.labelTo.Text = "To:";
			// 
			// spinnerToInt
			// 
			this.spinnerToInt.AllowDecimalValues = false;
			this.spinnerToInt.DecimalPlaces = 0;
			this.spinnerToInt.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerToInt.Location = new System.Drawing.Point(195, 4);
			this.spinnerToInt.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.spinnerToInt.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
			this.spinnerToInt.Name = "spinnerToInt";
			this.spinnerToInt.SelectAllOnFocus = false;
			this.spinnerToInt.Size = new System.Drawing.Size(108, 24);
			this.spinnerToInt.TabIndex = 1;
			this.spinnerToInt.Text = "2147483646";
			this.spinnerToInt.ThousandsSeparator = false;
			this.spinnerToInt.UseDefaultStyle = true;
			this.spinnerToInt.Value = new decimal(new int[] {
            2147483646,
            0,
            0,
            0});
			this.spinnerToInt.ValueChanging += new ObroVik.AddIns.AdxControls.ValueChangingEventHandler(this.onSpinnerToInt_ValueChanging);
			this.spinnerToInt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onSpinnerToInt_KeyDown);
			// 
			// spinnerFromInt
			// 
			this.spinnerFromInt.AllowDecimalValues = false;
			this.spinnerFromInt.DecimalPlaces = 0;
			this.spinnerFromInt.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerFromInt.Location = new System.Drawing.Point(48, 4);
			this.spinnerFromInt.Maximum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            0});
			this.spinnerFromInt.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
			this.spinnerFromInt.Name = "spinnerFromInt";
			this.spinnerFromInt.SelectAllOnFocus = false;
			this.spinnerFromInt.Size = new System.Drawing.Size(108, 24);
			this.spinnerFromInt.TabIndex = 0;
			this.spinnerFromInt.Text = "-2147483647";
			this.spinnerFromInt.ThousandsSeparator = false;
			this.spinnerFromInt.UseDefaultStyle = true;
			this.spinnerFromInt.Value = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
			this.spinnerFromInt.ValueChanging += new ObroVik.AddIns.AdxControls.ValueChangingEventHandler(this.onSpinnerFromInt_ValueChanging);
			this.spinnerFromInt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onSpinnerFromInt_KeyDown);
			// 
			// labelFrom
			// 
			this.labelFrom.AutoSize = true;
			this.labelFrom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelFrom.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelFrom.Location = new System.Drawing.Point(13, 8);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(31, 15);
			this.labelFrom.TabIndex = 2;
			this.labelFrom.Text = "From:";
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextNew,
            this.contextDelete,
            this.contextCreate});
			this.contextMenu.Name = "contextMenuStrip1";
			this.contextMenu.ShowImageMargin = false;
			this.contextMenu.ShowItemToolTips = false;
			this.contextMenu.Size = new System.Drawing.Size(182, 94);
			this.contextMenu.UseDefaultStyle = true;
			this.contextMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.onContextMenu_Closed);
			// 
			// contextNew
			// 
			this.contextNew.ImageSprite = null;
			this.contextNew.Name = "contextNew";
			this.contextNew.Padding = new System.Windows.Forms.Padding(0);
			this.contextNew.Size = new System.Drawing.Size(155, 30);
			this.contextNew.Text = "New list";
			this.contextNew.UseDefaultStyle = true;
			this.contextNew.Click += new System.EventHandler(this.onContextNew_Click);
			// 
			// contextDelete
			// 
			this.contextDelete.ImageSprite = null;
			this.contextDelete.Name = "contextDelete";
			this.contextDelete.Padding = new System.Windows.Forms.Padding(0);
			this.contextDelete.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Shift)));
			this.contextDelete.Size = new System.Drawing.Size(155, 30);
			this.contextDelete.Text = "Delete";
			this.contextDelete.UseDefaultStyle = true;
			this.contextDelete.Click += new System.EventHandler(this.onContextDelete_Click);
			// 
			// contextCreate
			// 
			this.contextCreate.ImageSprite = null;
			this.contextCreate.Name = "contextCreate";
			this.contextCreate.Padding = new System.Windows.Forms.Padding(0);
			this.contextCreate.Size = new System.Drawing.Size(155, 30);
			this.contextCreate.Text = "Create Worksheet(s)";
			this.contextCreate.UseDefaultStyle = true;
			this.contextCreate.Visible = false;
			this.contextCreate.Click += new System.EventHandler(this.onContextCreateClick);
			// 
			// selectRangeController
			// 
			this.selectRangeController.InitialDelay = 0;
			this.selectRangeController.IsSelectionManagerOnlyForFocused = true;
			this.selectRangeController.Items.Add(this.selectRangeControllerItem1);
			this.selectRangeController.MessagesTitle = null;
			this.selectRangeController.ParentForm = this;
			// 
			// selectRangeControllerItem1
			// 
			this.selectRangeControllerItem1.AddressOptions.Absolute = false;
			this.selectRangeControllerItem1.AddressOptions.External = false;
			this.selectRangeControllerItem1.AddressOptions.ShowBookName = true;
			this.selectRangeControllerItem1.ExternalAddressOptions.Absolute = false;
			this.selectRangeControllerItem1.ExternalAddressOptions.External = false;
			this.selectRangeControllerItem1.ExternalAddressOptions.ShowBookName = false;
			this.selectRangeControllerItem1.ExternalSheetAddressOptions.Absolute = false;
			this.selectRangeControllerItem1.ExternalSheetAddressOptions.External = false;
			this.selectRangeControllerItem1.ExternalSheetAddressOptions.ShowBookName = false;
			this.selectRangeControllerItem1.IsInitial = true;
			this.selectRangeControllerItem1.RangeEditor = this.textBoxRange;
			this.selectRangeControllerItem1.SelectOptions.AllowMultiareas = true;
			this.selectRangeControllerItem1.SelectOptions.AutoDetectHeader = false;
			this.selectRangeControllerItem1.SelectOptions.AutoExpand = true;
			this.selectRangeControllerItem1.SelectOptions.AutoSelect = true;
			this.selectRangeControllerItem1.SelectOptions.CropAfterSelect = false;
			this.selectRangeControllerItem1.SelectOptions.CropOnlyEntireRowOrColumn = false;
			this.selectRangeControllerItem1.SelectOptions.CropUsedDataRange = false;
			this.selectRangeControllerItem1.SelectOptions.ExpandIntoSheetUsedRange = false;
			this.selectRangeControllerItem1.SelectOptions.NullNotIntersectedUsedRange = false;
			this.selectRangeControllerItem1.SelectOptions.OneCell = false;
			this.selectRangeControllerItem1.SelectOptions.OneColumn = false;
			this.selectRangeControllerItem1.SelectOptions.OnlyCurrentSheet = false;
			this.selectRangeControllerItem1.SelectOptions.OnlyCurrentWorkbook = true;
			this.selectRangeControllerItem1.SelectOptions.RangeDialogText = null;
			this.selectRangeControllerItem1.SelectOptions.RangeDialogTitle = null;
			this.selectRangeControllerItem1.SelectOptions.SelectionChangeEventEnabled = true;
			this.selectRangeControllerItem1.SelectRangeIfDialogCancelled = true;
			this.selectRangeControllerItem1.SelectRangeOnFocus = false;
			this.selectRangeControllerItem1.ShowButtonsOnlyFocused = false;
			this.selectRangeControllerItem1.ShowExpandRangeButton = true;
			this.selectRangeControllerItem1.ShowSelectRangeButton = false;
			this.selectRangeControllerItem1.ValidateOnTextChanged = true;
			this.selectRangeControllerItem1.ValidateOptions.AllowDates = false;
			this.selectRangeControllerItem1.ValidateOptions.AllowedFunctions = new string[0];
			this.selectRangeControllerItem1.ValidateOptions.AllowFunctions = false;
			this.selectRangeControllerItem1.ValidateOptions.AllowIntegers = false;
			this.selectRangeControllerItem1.ValidateOptions.Enabled = true;
			this.selectRangeControllerItem1.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
			this.selectRangeControllerItem1.ValidateOptions.MaxIntegerValue = int.MaxValue;
			this.selectRangeControllerItem1.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
			// 
			// TaskPaneRandomFill
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(350, 741);
			this.Controls.Add(this.mainTemplate);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "TaskPaneRandomFill";
			this.Text = "Random Generator";
			this.ADXBeforeTaskPaneShow += new ObroVik.XL.ADXBeforeTaskPaneShowEventHandler(this.on_ADXBeforeTaskPaneShow);
			this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.on_ADXAfterTaskPaneShow);
			this.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(this.on_ADXAfterTaskPaneHide);
			this.ADXBeforeCellEdit += new ObroVik.XL.ADXBeforeCellEditEventHandler(this.on_ADXBeforeCellEdit);
			this.ADXAfterCellEdit += new ObroVik.XL.ADXAfterCellEditEventHandler(this.on_ADXAfterCellEdit);
			this.ADXKeyFilter += new ObroVik.XL.ADXKeyFilterEventHandler(this.on_ADXKeyFilter);
			this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.on_ADXPostMessageReceived);
			this.ADXCloseButtonClick += new ObroVik.XL.ADXCloseButtonClickEventHandler(this.on_ADXCloseButtonClick);
			this.ADXSplitterMove += new ObroVik.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.on_ADXSplitterMove);
			this.Shown += new System.EventHandler(this.on_Shown);
			this.VisibleChanged += new System.EventHandler(this.on_VisibleChanged);
			this.mainTemplate.HeaderPanel.ResumeLayout(false);
			this.mainTemplate.InnerPanel.ResumeLayout(false);
			this.panelAllControls.ResumeLayout(false);
			this.panelButton.ResumeLayout(false);
			this.expandablePanelString.PanelControls.ResumeLayout(false);
			this.panelString.ResumeLayout(false);
			this.panelString.PerformLayout();
			this.expandablePanelCustom.PanelControls.ResumeLayout(false);
			this.panelCustom.ResumeLayout(false);
			this.panelCustom3.ResumeLayout(false);
			this.panelCustomList.ResumeLayout(false);
			this.panelCustomList.PerformLayout();
			this.panelCustomList2.ResumeLayout(false);
			this.expandablePanelBoolean.PanelControls.ResumeLayout(false);
			this.panelBoolean.ResumeLayout(false);
			this.panelBoolean.PerformLayout();
			this.expandablePanelDate.PanelControls.ResumeLayout(false);
			this.panelDate.ResumeLayout(false);
			this.panelDate2.ResumeLayout(false);
			this.panelDate2.PerformLayout();
			this.expandablePanelReal.PanelControls.ResumeLayout(false);
			this.panelReal.ResumeLayout(false);
			this.panelReal3.ResumeLayout(false);
			this.panelReal3.PerformLayout();
			this.expandablePanelnteger.PanelControls.ResumeLayout(false);
			this.panelInteger.ResumeLayout(false);
			this.panelInteger2.ResumeLayout(false);
			this.panelInteger2.PerformLayout();
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        // The pane's controls, as InitializeComponent creates them.
        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.Templates.TaskPaneTemplate mainTemplate;
        private ObroVik.AddIns.AdxControls.TextBox textBoxRange;
        private ObroVik.AddIns.AdxControls.Panel panelAllControls;
        private ObroVik.AddIns.AdxControls.Panel panelButton;
        private ObroVik.AddIns.AdxControls.Button buttonGenerate;
        private ObroVik.AddIns.AdxControls.ExpandablePanel expandablePanelString;
        private ObroVik.AddIns.AdxControls.Panel panelString;
        private ObroVik.AddIns.AdxControls.ComboBox comboBoxMask;
        private ObroVik.AddIns.AdxControls.RadioButton radioMask;
        private ObroVik.AddIns.AdxControls.RadioButton radioLength;
        private ObroVik.AddIns.AdxControls.Spinner spinnerLength;
        private ObroVik.AddIns.AdxControls.ComboBox comboBoxCustomCharSet;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxAZ;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSymbol;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxDigits;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSpace;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxHexadecimal;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxCustom;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxAZShift;
        private ObroVik.AddIns.AdxControls.ExpandablePanel expandablePanelCustom;
        private ObroVik.AddIns.AdxControls.Panel panelCustom;
        private ObroVik.AddIns.AdxControls.Panel panelCustom3;
        private ObroVik.AddIns.AdxControls.Table treeCustomList;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnName;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnID;
        private ObroVik.AddIns.AdxControls.Panel panelCustomList;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUniqueValuesCustomList;
        private ObroVik.AddIns.AdxControls.Panel panelCustomList2;
        private ObroVik.AddIns.AdxControls.Button buttonCreate;
        private ObroVik.AddIns.AdxControls.Button buttonDelete;
        private ObroVik.AddIns.AdxControls.Button buttonNew;
        private ObroVik.AddIns.AdxControls.ExpandablePanel expandablePanelBoolean;
        private ObroVik.AddIns.AdxControls.Panel panelBoolean;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUniqueValuesBool;
        private ObroVik.AddIns.AdxControls.Label labelValue;
        private ObroVik.AddIns.AdxControls.ComboBox comboBoxBoolean;
        private ObroVik.AddIns.AdxControls.ExpandablePanel expandablePanelDate;
        private ObroVik.AddIns.AdxControls.Panel panelDate;
        private ObroVik.AddIns.AdxControls.Panel panelReal2;
        private ObroVik.AddIns.AdxControls.Panel panelDate2;
        private ObroVik.AddIns.AdxControls.DateTimePicker dateTo;
        private ObroVik.AddIns.AdxControls.Label labelToDate;
        private ObroVik.AddIns.AdxControls.DateTimePicker dateFrom;
        private ObroVik.AddIns.AdxControls.Label labelFromDate;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUniqueValuesDate;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxWorkday;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxWeekend;
        private ObroVik.AddIns.AdxControls.ExpandablePanel expandablePanelReal;
        private ObroVik.AddIns.AdxControls.Panel panelReal;
        private ObroVik.AddIns.AdxControls.Panel panelReal3;
        private ObroVik.AddIns.AdxControls.Label labelFromReal;
        private ObroVik.AddIns.AdxControls.Label labelToReal;
        private ObroVik.AddIns.AdxControls.Spinner spinnerFromReal;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUniqueValuesReal;
        private ObroVik.AddIns.AdxControls.Spinner spinnerToReal;
        private ObroVik.AddIns.AdxControls.ExpandablePanel expandablePanelnteger;
        private ObroVik.AddIns.AdxControls.Panel panelInteger;
        private ObroVik.AddIns.AdxControls.Panel panelInteger2;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxUniqueValuesInt;
        private ObroVik.AddIns.AdxControls.Label labelTo;
        private ObroVik.AddIns.AdxControls.Spinner spinnerToInt;
        private ObroVik.AddIns.AdxControls.Spinner spinnerFromInt;
        private ObroVik.AddIns.AdxControls.Label labelFrom;
        private ObroVik.AddIns.AdxControls.ContextMenu contextMenu;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextNew;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextDelete;
        private ObroVik.AddIns.AdxControls.ContextMenuItem contextCreate;
        private ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
        private ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItem1;
    }
}
