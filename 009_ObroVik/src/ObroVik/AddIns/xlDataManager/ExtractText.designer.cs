#pragma warning disable CS0108 // Name conflict with parent classes

namespace ObroVik.AddIns.xlDataManager
{
	using ObroVik.AddIns.AdxControls;

	public partial class ExtractText
	{
		private ObroVik.AddIns.AdxControls.Panel panelAllControls;
		private ObroVik.AddIns.AdxControls.Panel panelBottom;
		private ObroVik.AddIns.AdxControls.Panel panelDisplayedText;
		private ObroVik.AddIns.AdxControls.Panel panelInteger;
		private ObroVik.AddIns.AdxControls.Panel panelCountCharacters;
		private ObroVik.AddIns.AdxControls.Panel panelCaseSensitivity;
		private ObroVik.AddIns.AdxControls.Panel panelExtractString;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnValue;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnResult;
		private ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
		public ObroVik.AddIns.AdxControls.CheckBox checkBoxInsertAsFormula;
		private ObroVik.AddIns.AdxControls.RadioButton radioExtractAtPositionLabel;
		private ObroVik.AddIns.AdxControls.RadioButton radioExtractNumbers;
		private ObroVik.AddIns.AdxControls.RadioButton radioAfterText;
		private ObroVik.AddIns.AdxControls.RadioButton radioBeforeText;
		private ObroVik.AddIns.AdxControls.RadioButton radioLastCharactersStart;
		private ObroVik.AddIns.AdxControls.RadioButton radioFirstCharactersStart;
		private ObroVik.AddIns.AdxControls.RadioButton radioCountWords;
		private ObroVik.AddIns.AdxControls.RadioButton radioCountTheFollowingCharacters;
		private ObroVik.AddIns.AdxControls.RadioButton radioCountCharacters;
		private ObroVik.AddIns.AdxControls.Button buttonExtract;
		public ObroVik.AddIns.AdxControls.Spinner spinnerExtractAtPositionStarting;
		public ObroVik.AddIns.AdxControls.Spinner spinnerExtractAtPositionCount;
		public ObroVik.AddIns.AdxControls.Spinner spinnerLastCharactersCount;
		public ObroVik.AddIns.AdxControls.Spinner spinnerFirstCharactersCount;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxAfterText;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxBeforeText;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxFollowingCharacters;
		private ObroVik.AddIns.AdxControls.Label labelExtractAtPositionNumber;
		private ObroVik.AddIns.AdxControls.Label labelLastCharactersEnd;
		private ObroVik.AddIns.AdxControls.Label labelFirstCharactersEnd;
		private ObroVik.AddIns.AdxControls.Label labelExtractAtPositionStart;
		public ObroVik.AddIns.AdxControls.CheckBox chbСaseSensitive;
		private ObroVik.AddIns.AdxControls.RadioButton radioExtractText;
		private ObroVik.AddIns.AdxControls.CheckBox checkBoxIncludingDelimiters;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxLastDelimiter;
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxFirstDelimiter;
		private ObroVik.AddIns.AdxControls.Label labelLastDelimiter;
		private ObroVik.AddIns.AdxControls.Label labelFirstDelimiter;
		public ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
		private ObroVik.AddIns.AdxControls.Label labelProcessingMode;
		private ObroVik.AddIns.AdxControls.InfoTip infoTip;
		private ObroVik.AddIns.AdxControls.RadioButton radioCellValues;
		private ObroVik.AddIns.AdxControls.RadioButton radioDisplayedText;
		private ObroVik.AddIns.AdxControls.RadioButton radioCellValuesResultAsFormula;

		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractText));
			panelAllControls = new ObroVik.AddIns.AdxControls.Panel();
			panelBottom = new ObroVik.AddIns.AdxControls.Panel();
			checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
			checkBoxInsertAsFormula = new ObroVik.AddIns.AdxControls.CheckBox();
			buttonExtract = new ObroVik.AddIns.AdxControls.Button();
			panelCaseSensitivity = new ObroVik.AddIns.AdxControls.Panel();
			checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
			panelDisplayedText = new ObroVik.AddIns.AdxControls.Panel();
			labelProcessingMode = new ObroVik.AddIns.AdxControls.Label();
			radioCellValues = new ObroVik.AddIns.AdxControls.RadioButton();
			radioCellValuesResultAsFormula = new ObroVik.AddIns.AdxControls.RadioButton();
			radioDisplayedText = new ObroVik.AddIns.AdxControls.RadioButton();
			infoTip = new ObroVik.AddIns.AdxControls.InfoTip();
			panelCountCharacters = new ObroVik.AddIns.AdxControls.Panel();
			comboBoxFollowingCharacters = new ObroVik.AddIns.AdxControls.ComboBox();
			radioCountWords = new ObroVik.AddIns.AdxControls.RadioButton();
			radioCountTheFollowingCharacters = new ObroVik.AddIns.AdxControls.RadioButton();
			radioCountCharacters = new ObroVik.AddIns.AdxControls.RadioButton();
			chbСaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
			panelExtractString = new ObroVik.AddIns.AdxControls.Panel();
			labelExtractAtPositionStart = new ObroVik.AddIns.AdxControls.Label();
			spinnerExtractAtPositionStarting = new ObroVik.AddIns.AdxControls.Spinner();
			labelExtractAtPositionNumber = new ObroVik.AddIns.AdxControls.Label();
			spinnerExtractAtPositionCount = new ObroVik.AddIns.AdxControls.Spinner();
			radioExtractAtPositionLabel = new ObroVik.AddIns.AdxControls.RadioButton();
			radioExtractNumbers = new ObroVik.AddIns.AdxControls.RadioButton();
			comboBoxAfterText = new ObroVik.AddIns.AdxControls.ComboBox();
			radioAfterText = new ObroVik.AddIns.AdxControls.RadioButton();
			comboBoxBeforeText = new ObroVik.AddIns.AdxControls.ComboBox();
			radioBeforeText = new ObroVik.AddIns.AdxControls.RadioButton();
			labelLastCharactersEnd = new ObroVik.AddIns.AdxControls.Label();
			spinnerLastCharactersCount = new ObroVik.AddIns.AdxControls.Spinner();
			radioLastCharactersStart = new ObroVik.AddIns.AdxControls.RadioButton();
			labelFirstCharactersEnd = new ObroVik.AddIns.AdxControls.Label();
			spinnerFirstCharactersCount = new ObroVik.AddIns.AdxControls.Spinner();
			radioFirstCharactersStart = new ObroVik.AddIns.AdxControls.RadioButton();
			checkBoxIncludingDelimiters = new ObroVik.AddIns.AdxControls.CheckBox();
			comboBoxLastDelimiter = new ObroVik.AddIns.AdxControls.ComboBox();
			comboBoxFirstDelimiter = new ObroVik.AddIns.AdxControls.ComboBox();
			labelLastDelimiter = new ObroVik.AddIns.AdxControls.Label();
			labelFirstDelimiter = new ObroVik.AddIns.AdxControls.Label();
			radioExtractText = new ObroVik.AddIns.AdxControls.RadioButton();
			panelInteger = new ObroVik.AddIns.AdxControls.Panel();
			tableColumnValue = new ObroVik.AddIns.AdxControls.TableColumn();
			tableColumnResult = new ObroVik.AddIns.AdxControls.TableColumn();
			panelAllControls.SuspendLayout();
			panelBottom.SuspendLayout();
			panelCaseSensitivity.SuspendLayout();
			panelDisplayedText.SuspendLayout();
			panelCountCharacters.SuspendLayout();
			panelExtractString.SuspendLayout();
			SuspendLayout();
			// 
			// panelAllControls
			// 
			panelAllControls.BackColor = System.Drawing.Color.Transparent;
			panelAllControls.Controls.Add(panelBottom);
			panelAllControls.Controls.Add(panelCaseSensitivity);
			panelAllControls.Controls.Add(panelDisplayedText);
			panelAllControls.Controls.Add(panelCountCharacters);
			panelAllControls.Controls.Add(panelExtractString);
			panelAllControls.Dock = System.Windows.Forms.DockStyle.Fill;
			panelAllControls.Location = new System.Drawing.Point(0, 0);
			panelAllControls.Name = "panelAllControls";
			panelAllControls.PanelType = AdxControls.PanelType.TabPageClient;
			panelAllControls.Size = new System.Drawing.Size(350, 900);
			panelAllControls.TabIndex = 2;
			// 
			// panelBottom
			// 
			panelBottom.Controls.Add(checkBoxBackup);
			panelBottom.Controls.Add(checkBoxInsertAsFormula);
			panelBottom.Controls.Add(buttonExtract);
			panelBottom.Dock = System.Windows.Forms.DockStyle.Top;
			panelBottom.Location = new System.Drawing.Point(0, 668);
			panelBottom.Name = "panelBottom";
			panelBottom.PanelType = AdxControls.PanelType.TabPageClient;
			panelBottom.Size = new System.Drawing.Size(350, 78);
			panelBottom.TabIndex = 4;
			// 
			// checkBoxBackup
			// 
			checkBoxBackup.Action = AdxControls.AutoBackupActions.ActionSaveNew;
			checkBoxBackup.Checked = false;
			checkBoxBackup.EnableWorkbookAutoBackup = true;
			checkBoxBackup.Location = new System.Drawing.Point(12, 40);
			checkBoxBackup.Name = "checkBoxBackup";
			checkBoxBackup.Size = new System.Drawing.Size(167, 19);
			checkBoxBackup.TabIndex = 62;
			checkBoxBackup.TabStop = false;
			checkBoxBackup.Text = "Back up worksheet #";
			// 
			// checkBoxInsertAsFormula
			// 
			checkBoxInsertAsFormula.AutoSize = true;
			checkBoxInsertAsFormula.Location = new System.Drawing.Point(12, 10);
			checkBoxInsertAsFormula.Name = "checkBoxInsertAsFormula";
			checkBoxInsertAsFormula.Size = new System.Drawing.Size(119, 19);
			checkBoxInsertAsFormula.TabIndex = 61;
			checkBoxInsertAsFormula.TabStop = false;
			checkBoxInsertAsFormula.Text = "Insert as formula #";
			checkBoxInsertAsFormula.UseDefaultStyle = true;
			// 
			// buttonExtract
			// 
			buttonExtract.Badge = -1;
			buttonExtract.BadgeImage = null;
			buttonExtract.BadgePaddings = new System.Windows.Forms.Padding(0);
			buttonExtract.ButtonType = AdxControls.ButtonType.DefaultButton;
			buttonExtract.DisabledBadgeImage = null;
			buttonExtract.DisabledImage = null;
			buttonExtract.DisabledImageSprite = null;
			buttonExtract.DisableTableStyle = false;
			buttonExtract.Font = new System.Drawing.Font("Segoe UI", 9F);
			buttonExtract.Image = null;
			buttonExtract.ImageSprite = null;
			buttonExtract.Location = new System.Drawing.Point(224, 38);
			buttonExtract.Name = "buttonExtract";
			buttonExtract.Size = new System.Drawing.Size(112, 24);
			buttonExtract.TabIndex = 63;
			buttonExtract.Text = "Extract #";
			buttonExtract.WithArrow = false;
			buttonExtract.Click += this.onButtonExtract_Click;
			// 
			// panelCaseSensitivity
			// 
			panelCaseSensitivity.Controls.Add(checkBoxCaseSensitive);
			panelCaseSensitivity.Dock = System.Windows.Forms.DockStyle.Top;
			panelCaseSensitivity.Location = new System.Drawing.Point(0, 634);
			panelCaseSensitivity.Name = "panelCaseSensitivity";
			panelCaseSensitivity.PanelType = AdxControls.PanelType.TabPageClient;
			panelCaseSensitivity.Size = new System.Drawing.Size(350, 34);
			panelCaseSensitivity.TabIndex = 3;
			// 
			// checkBoxCaseSensitive
			// 
			checkBoxCaseSensitive.AutoSize = true;
			checkBoxCaseSensitive.Location = new System.Drawing.Point(12, 14);
			checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
			checkBoxCaseSensitive.Size = new System.Drawing.Size(106, 19);
			checkBoxCaseSensitive.TabIndex = 50;
			checkBoxCaseSensitive.Text = "Сase-sensitive #";
			checkBoxCaseSensitive.UseDefaultStyle = true;
			checkBoxCaseSensitive.CheckedChanged += this.checkBoxCaseSensitive_CheckedChanged;
			// 
			// panelDisplayedText
			// 
			panelDisplayedText.Controls.Add(labelProcessingMode);
			panelDisplayedText.Controls.Add(radioCellValues);
			panelDisplayedText.Controls.Add(radioCellValuesResultAsFormula);
			panelDisplayedText.Controls.Add(radioDisplayedText);
			panelDisplayedText.Controls.Add(infoTip);
			panelDisplayedText.Dock = System.Windows.Forms.DockStyle.Top;
			panelDisplayedText.Location = new System.Drawing.Point(0, 504);
			panelDisplayedText.Name = "panelDisplayedText";
			panelDisplayedText.PanelType = AdxControls.PanelType.TabPageClient;
			panelDisplayedText.Size = new System.Drawing.Size(350, 130);
			panelDisplayedText.TabIndex = 2;
			// 
			// labelProcessingMode
			// 
			labelProcessingMode.AutoSize = true;
			labelProcessingMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			labelProcessingMode.LabelType = AdxControls.LabelType.Custom;
			labelProcessingMode.Location = new System.Drawing.Point(12, 17);
			labelProcessingMode.Name = "labelProcessingMode";
			labelProcessingMode.Size = new System.Drawing.Size(43, 15);
			labelProcessingMode.TabIndex = 17;
			labelProcessingMode.Text = "Process:";
			// 
			// radioCellValues
			// 
			radioCellValues.AutoSize = true;
			radioCellValues.Location = new System.Drawing.Point(12, 41);
			radioCellValues.Name = "radioCellValues";
			radioCellValues.Size = new System.Drawing.Size(173, 19);
			radioCellValues.TabIndex = 40;
			radioCellValues.TabStop = true;
			radioCellValues.Text = "cell values and provide result";
			radioCellValues.UseDefaultStyle = true;
			// 
			// radioCellValuesResultAsFormula
			// 
			radioCellValuesResultAsFormula.AutoSize = true;
			radioCellValuesResultAsFormula.Location = new System.Drawing.Point(12, 71);
			radioCellValuesResultAsFormula.Name = "radioCellValuesResultAsFormula";
			radioCellValuesResultAsFormula.Size = new System.Drawing.Size(186, 19);
			radioCellValuesResultAsFormula.TabIndex = 41;
			radioCellValuesResultAsFormula.TabStop = true;
			radioCellValuesResultAsFormula.Text = "cell values and provide formula";
			radioCellValuesResultAsFormula.UseDefaultStyle = true;
			radioCellValuesResultAsFormula.CheckedChanged += this.radioCellValuesResultAsFormula_CheckedChanged;
			// 
			// radioDisplayedText
			// 
			radioDisplayedText.AutoSize = true;
			radioDisplayedText.Checked = true;
			radioDisplayedText.Location = new System.Drawing.Point(12, 101);
			radioDisplayedText.Name = "radioDisplayedText";
			radioDisplayedText.Size = new System.Drawing.Size(94, 19);
			radioDisplayedText.TabIndex = 42;
			radioDisplayedText.TabStop = true;
			radioDisplayedText.Text = "displayed text";
			radioDisplayedText.UseDefaultStyle = true;
			// 
			// infoTip
			// 
			infoTip.AutoSize = true;
			infoTip.BindControl = labelProcessingMode;
			infoTip.InfoTipType = AdxControls.InfoTipType.Information;
			infoTip.Location = new System.Drawing.Point(59, 17);
			infoTip.Name = "infoTip";
			infoTip.ShowTopLeft = false;
			infoTip.Size = new System.Drawing.Size(16, 16);
			infoTip.TabIndex = 18;
			infoTip.TabStop = false;
			// 
			// panelCountCharacters
			// 
			panelCountCharacters.Controls.Add(comboBoxFollowingCharacters);
			panelCountCharacters.Controls.Add(radioCountWords);
			panelCountCharacters.Controls.Add(radioCountTheFollowingCharacters);
			panelCountCharacters.Controls.Add(radioCountCharacters);
			panelCountCharacters.Controls.Add(chbСaseSensitive);
			panelCountCharacters.Dock = System.Windows.Forms.DockStyle.Top;
			panelCountCharacters.Location = new System.Drawing.Point(0, 338);
			panelCountCharacters.Name = "panelCountCharacters";
			panelCountCharacters.PanelType = AdxControls.PanelType.TabPageClient;
			panelCountCharacters.Size = new System.Drawing.Size(350, 166);
			panelCountCharacters.TabIndex = 1;
			// 
			// comboBoxFollowingCharacters
			// 
			comboBoxFollowingCharacters.AllowOnlyNumbers = false;
			comboBoxFollowingCharacters.AllowPopupWhenTextChanged = true;
			comboBoxFollowingCharacters.AutoResetErrorMode = true;
			comboBoxFollowingCharacters.DescriptionWidthPercent = 65;
			comboBoxFollowingCharacters.ErrorMode = AdxControls.TextBoxErrorMode.NoError;
			comboBoxFollowingCharacters.IsDropDown = false;
			comboBoxFollowingCharacters.IsSymbolsTyping = true;
			comboBoxFollowingCharacters.Items = (System.Collections.Generic.List<object>)resources.GetObject("comboBoxFollowingCharacters.Items");
			comboBoxFollowingCharacters.Location = new System.Drawing.Point(31, 63);
			comboBoxFollowingCharacters.MaxLength = 32767;
			comboBoxFollowingCharacters.MaxPopupItemsCount = 10;
			comboBoxFollowingCharacters.Name = "comboBoxFollowingCharacters";
			comboBoxFollowingCharacters.PasswordChar = '\0';
			comboBoxFollowingCharacters.Placeholder = null;
			comboBoxFollowingCharacters.SelectedIndex = -1;
			comboBoxFollowingCharacters.ShowDropButton = true;
			comboBoxFollowingCharacters.Size = new System.Drawing.Size(309, 24);
			comboBoxFollowingCharacters.TabIndex = 33;
			comboBoxFollowingCharacters.TabStop = false;
			comboBoxFollowingCharacters.UseDefaultStyle = true;
			comboBoxFollowingCharacters.Value = "";
			comboBoxFollowingCharacters.TextChanged += this.onComboBoxFollowingCharacters_TextChanged;
			// 
			// radioCountWords
			// 
			radioCountWords.AutoSize = true;
			radioCountWords.Location = new System.Drawing.Point(12, 131);
			radioCountWords.Name = "radioCountWords";
			radioCountWords.Size = new System.Drawing.Size(99, 19);
			radioCountWords.TabIndex = 35;
			radioCountWords.Text = "Count words #";
			radioCountWords.UseDefaultStyle = true;
			radioCountWords.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// radioCountTheFollowingCharacters
			// 
			radioCountTheFollowingCharacters.AutoSize = true;
			radioCountTheFollowingCharacters.Location = new System.Drawing.Point(12, 35);
			radioCountTheFollowingCharacters.Name = "radioCountTheFollowingCharacters";
			radioCountTheFollowingCharacters.Size = new System.Drawing.Size(194, 19);
			radioCountTheFollowingCharacters.TabIndex = 32;
			radioCountTheFollowingCharacters.Text = "Count the following characters #";
			radioCountTheFollowingCharacters.UseDefaultStyle = true;
			radioCountTheFollowingCharacters.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// radioCountCharacters
			// 
			radioCountCharacters.AutoSize = true;
			radioCountCharacters.Checked = true;
			radioCountCharacters.Location = new System.Drawing.Point(12, 5);
			radioCountCharacters.Name = "radioCountCharacters";
			radioCountCharacters.Size = new System.Drawing.Size(121, 19);
			radioCountCharacters.TabIndex = 31;
			radioCountCharacters.TabStop = true;
			radioCountCharacters.Text = "Count characters #";
			radioCountCharacters.UseDefaultStyle = true;
			radioCountCharacters.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// chbСaseSensitive
			// 
			chbСaseSensitive.AutoSize = true;
			chbСaseSensitive.Location = new System.Drawing.Point(31, 101);
			chbСaseSensitive.Name = "chbСaseSensitive";
			chbСaseSensitive.Size = new System.Drawing.Size(106, 19);
			chbСaseSensitive.TabIndex = 34;
			chbСaseSensitive.Text = "Сase-sensitive #";
			chbСaseSensitive.UseDefaultStyle = true;
			// 
			// panelExtractString
			// 
			panelExtractString.Controls.Add(labelExtractAtPositionStart);
			panelExtractString.Controls.Add(spinnerExtractAtPositionStarting);
			panelExtractString.Controls.Add(labelExtractAtPositionNumber);
			panelExtractString.Controls.Add(spinnerExtractAtPositionCount);
			panelExtractString.Controls.Add(radioExtractAtPositionLabel);
			panelExtractString.Controls.Add(radioExtractNumbers);
			panelExtractString.Controls.Add(comboBoxAfterText);
			panelExtractString.Controls.Add(radioAfterText);
			panelExtractString.Controls.Add(comboBoxBeforeText);
			panelExtractString.Controls.Add(radioBeforeText);
			panelExtractString.Controls.Add(labelLastCharactersEnd);
			panelExtractString.Controls.Add(spinnerLastCharactersCount);
			panelExtractString.Controls.Add(radioLastCharactersStart);
			panelExtractString.Controls.Add(labelFirstCharactersEnd);
			panelExtractString.Controls.Add(spinnerFirstCharactersCount);
			panelExtractString.Controls.Add(radioFirstCharactersStart);
			panelExtractString.Controls.Add(checkBoxIncludingDelimiters);
			panelExtractString.Controls.Add(comboBoxLastDelimiter);
			panelExtractString.Controls.Add(comboBoxFirstDelimiter);
			panelExtractString.Controls.Add(labelLastDelimiter);
			panelExtractString.Controls.Add(labelFirstDelimiter);
			panelExtractString.Controls.Add(radioExtractText);
			panelExtractString.Dock = System.Windows.Forms.DockStyle.Top;
			panelExtractString.Location = new System.Drawing.Point(0, 0);
			panelExtractString.Name = "panelExtractString";
			panelExtractString.PanelType = AdxControls.PanelType.TabPageClient;
			panelExtractString.Size = new System.Drawing.Size(350, 338);
			panelExtractString.TabIndex = 0;
			// 
			// labelExtractAtPositionStart
			// 
			labelExtractAtPositionStart.AutoSize = true;
			labelExtractAtPositionStart.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			labelExtractAtPositionStart.LabelType = AdxControls.LabelType.Custom;
			labelExtractAtPositionStart.Location = new System.Drawing.Point(30, 97);
			labelExtractAtPositionStart.Name = "labelExtractAtPositionStart";
			labelExtractAtPositionStart.Size = new System.Drawing.Size(210, 15);
			labelExtractAtPositionStart.TabIndex = 5;
			labelExtractAtPositionStart.Text = "Position number of the first character: #";
			// 
			// spinnerExtractAtPositionStarting
			// 
			spinnerExtractAtPositionStarting.AllowDecimalValues = false;
			spinnerExtractAtPositionStarting.DecimalPlaces = 0;
			spinnerExtractAtPositionStarting.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			spinnerExtractAtPositionStarting.Location = new System.Drawing.Point(270, 93);
			spinnerExtractAtPositionStarting.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
			spinnerExtractAtPositionStarting.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			spinnerExtractAtPositionStarting.Name = "spinnerExtractAtPositionStarting";
			spinnerExtractAtPositionStarting.SelectAllOnFocus = false;
			spinnerExtractAtPositionStarting.Size = new System.Drawing.Size(70, 24);
			spinnerExtractAtPositionStarting.TabIndex = 22;
			spinnerExtractAtPositionStarting.TabStop = false;
			spinnerExtractAtPositionStarting.Text = "10";
			spinnerExtractAtPositionStarting.ThousandsSeparator = false;
			spinnerExtractAtPositionStarting.UseDefaultStyle = true;
			spinnerExtractAtPositionStarting.Value = new decimal(new int[] { 10, 0, 0, 0 });
			spinnerExtractAtPositionStarting.ValueChanged += this.onSpinner_ValueChanged;
			// 
			// labelExtractAtPositionNumber
			// 
			labelExtractAtPositionNumber.AutoSize = true;
			labelExtractAtPositionNumber.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			labelExtractAtPositionNumber.LabelType = AdxControls.LabelType.Custom;
			labelExtractAtPositionNumber.Location = new System.Drawing.Point(30, 127);
			labelExtractAtPositionNumber.Name = "labelExtractAtPositionNumber";
			labelExtractAtPositionNumber.Size = new System.Drawing.Size(204, 15);
			labelExtractAtPositionNumber.TabIndex = 6;
			labelExtractAtPositionNumber.Text = "The number of characters to extract:  #";
			// 
			// spinnerExtractAtPositionCount
			// 
			spinnerExtractAtPositionCount.AllowDecimalValues = false;
			spinnerExtractAtPositionCount.DecimalPlaces = 0;
			spinnerExtractAtPositionCount.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			spinnerExtractAtPositionCount.Location = new System.Drawing.Point(270, 123);
			spinnerExtractAtPositionCount.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
			spinnerExtractAtPositionCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			spinnerExtractAtPositionCount.Name = "spinnerExtractAtPositionCount";
			spinnerExtractAtPositionCount.SelectAllOnFocus = false;
			spinnerExtractAtPositionCount.Size = new System.Drawing.Size(70, 24);
			spinnerExtractAtPositionCount.TabIndex = 23;
			spinnerExtractAtPositionCount.TabStop = false;
			spinnerExtractAtPositionCount.Text = "25";
			spinnerExtractAtPositionCount.ThousandsSeparator = false;
			spinnerExtractAtPositionCount.UseDefaultStyle = true;
			spinnerExtractAtPositionCount.Value = new decimal(new int[] { 25, 0, 0, 0 });
			spinnerExtractAtPositionCount.ValueChanged += this.onSpinner_ValueChanged;
			// 
			// radioExtractAtPositionLabel
			// 
			radioExtractAtPositionLabel.AutoSize = true;
			radioExtractAtPositionLabel.Location = new System.Drawing.Point(12, 65);
			radioExtractAtPositionLabel.Name = "radioExtractAtPositionLabel";
			radioExtractAtPositionLabel.Size = new System.Drawing.Size(145, 19);
			radioExtractAtPositionLabel.TabIndex = 12;
			radioExtractAtPositionLabel.Text = "Extract text by position:";
			radioExtractAtPositionLabel.UseDefaultStyle = true;
			radioExtractAtPositionLabel.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// radioExtractNumbers
			// 
			radioExtractNumbers.AutoSize = true;
			radioExtractNumbers.Location = new System.Drawing.Point(12, 310);
			radioExtractNumbers.Name = "radioExtractNumbers";
			radioExtractNumbers.Size = new System.Drawing.Size(114, 19);
			radioExtractNumbers.TabIndex = 16;
			radioExtractNumbers.Text = "#Extract numbers";
			radioExtractNumbers.UseDefaultStyle = true;
			radioExtractNumbers.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// comboBoxAfterText
			// 
			comboBoxAfterText.AllowOnlyNumbers = false;
			comboBoxAfterText.AllowPopupWhenTextChanged = true;
			comboBoxAfterText.AutoResetErrorMode = true;
			comboBoxAfterText.DescriptionWidthPercent = 65;
			comboBoxAfterText.ErrorMode = AdxControls.TextBoxErrorMode.NoError;
			comboBoxAfterText.IsDropDown = false;
			comboBoxAfterText.IsSymbolsTyping = false;
			comboBoxAfterText.Items = (System.Collections.Generic.List<object>)resources.GetObject("comboBoxAfterText.Items");
			comboBoxAfterText.Location = new System.Drawing.Point(116, 188);
			comboBoxAfterText.MaxLength = 32767;
			comboBoxAfterText.MaxPopupItemsCount = 10;
			comboBoxAfterText.Name = "comboBoxAfterText";
			comboBoxAfterText.PasswordChar = '\0';
			comboBoxAfterText.Placeholder = null;
			comboBoxAfterText.SelectedIndex = -1;
			comboBoxAfterText.ShowDropButton = true;
			comboBoxAfterText.Size = new System.Drawing.Size(224, 24);
			comboBoxAfterText.TabIndex = 25;
			comboBoxAfterText.TabStop = false;
			comboBoxAfterText.Text = "man";
			comboBoxAfterText.UseDefaultStyle = true;
			comboBoxAfterText.Value = "man";
			comboBoxAfterText.ValueChanged += this.onSpinner_ValueChanged;
			comboBoxAfterText.TextChanging += this.commonComboBox_TextChanging;
			comboBoxAfterText.TextChanged += this.onSpinner_ValueChanged;
			// 
			// radioAfterText
			// 
			radioAfterText.AutoSize = true;
			radioAfterText.Location = new System.Drawing.Point(12, 190);
			radioAfterText.Name = "radioAfterText";
			radioAfterText.Size = new System.Drawing.Size(95, 19);
			radioAfterText.TabIndex = 14;
			radioAfterText.Text = "All after text #";
			radioAfterText.UseDefaultStyle = true;
			radioAfterText.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// comboBoxBeforeText
			// 
			comboBoxBeforeText.AllowOnlyNumbers = false;
			comboBoxBeforeText.AllowPopupWhenTextChanged = true;
			comboBoxBeforeText.AutoResetErrorMode = true;
			comboBoxBeforeText.DescriptionWidthPercent = 65;
			comboBoxBeforeText.ErrorMode = AdxControls.TextBoxErrorMode.NoError;
			comboBoxBeforeText.IsDropDown = false;
			comboBoxBeforeText.IsSymbolsTyping = false;
			comboBoxBeforeText.Items = (System.Collections.Generic.List<object>)resources.GetObject("comboBoxBeforeText.Items");
			comboBoxBeforeText.Location = new System.Drawing.Point(116, 158);
			comboBoxBeforeText.MaxLength = 32767;
			comboBoxBeforeText.MaxPopupItemsCount = 10;
			comboBoxBeforeText.Name = "comboBoxBeforeText";
			comboBoxBeforeText.PasswordChar = '\0';
			comboBoxBeforeText.Placeholder = null;
			comboBoxBeforeText.SelectedIndex = -1;
			comboBoxBeforeText.ShowDropButton = true;
			comboBoxBeforeText.Size = new System.Drawing.Size(224, 24);
			comboBoxBeforeText.TabIndex = 24;
			comboBoxBeforeText.TabStop = false;
			comboBoxBeforeText.Text = "woomen";
			comboBoxBeforeText.UseDefaultStyle = true;
			comboBoxBeforeText.Value = "woomen";
			comboBoxBeforeText.ValueChanged += this.onSpinner_ValueChanged;
			comboBoxBeforeText.TextChanging += this.commonComboBox_TextChanging;
			comboBoxBeforeText.TextChanged += this.onSpinner_ValueChanged;
			// 
			// radioBeforeText
			// 
			radioBeforeText.AutoSize = true;
			radioBeforeText.Location = new System.Drawing.Point(12, 160);
			radioBeforeText.Name = "radioBeforeText";
			radioBeforeText.Size = new System.Drawing.Size(105, 19);
			radioBeforeText.TabIndex = 13;
			radioBeforeText.Text = "All before text #";
			radioBeforeText.UseDefaultStyle = true;
			radioBeforeText.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// labelLastCharactersEnd
			// 
			labelLastCharactersEnd.AutoSize = true;
			labelLastCharactersEnd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			labelLastCharactersEnd.LabelType = AdxControls.LabelType.Custom;
			labelLastCharactersEnd.Location = new System.Drawing.Point(158, 37);
			labelLastCharactersEnd.Name = "labelLastCharactersEnd";
			labelLastCharactersEnd.Size = new System.Drawing.Size(64, 15);
			labelLastCharactersEnd.TabIndex = 19;
			labelLastCharactersEnd.Text = "characters #";
			// 
			// spinnerLastCharactersCount
			// 
			spinnerLastCharactersCount.AllowDecimalValues = false;
			spinnerLastCharactersCount.DecimalPlaces = 0;
			spinnerLastCharactersCount.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			spinnerLastCharactersCount.Location = new System.Drawing.Point(85, 33);
			spinnerLastCharactersCount.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
			spinnerLastCharactersCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			spinnerLastCharactersCount.Name = "spinnerLastCharactersCount";
			spinnerLastCharactersCount.SelectAllOnFocus = false;
			spinnerLastCharactersCount.Size = new System.Drawing.Size(70, 24);
			spinnerLastCharactersCount.TabIndex = 21;
			spinnerLastCharactersCount.TabStop = false;
			spinnerLastCharactersCount.Text = "10";
			spinnerLastCharactersCount.ThousandsSeparator = false;
			spinnerLastCharactersCount.UseDefaultStyle = true;
			spinnerLastCharactersCount.Value = new decimal(new int[] { 10, 0, 0, 0 });
			spinnerLastCharactersCount.ValueChanged += this.onSpinner_ValueChanged;
			spinnerLastCharactersCount.ValueChanging += this.onSpinner_ValueChanging;
			// 
			// radioLastCharactersStart
			// 
			radioLastCharactersStart.AutoSize = true;
			radioLastCharactersStart.Location = new System.Drawing.Point(12, 35);
			radioLastCharactersStart.Name = "radioLastCharactersStart";
			radioLastCharactersStart.Size = new System.Drawing.Size(71, 19);
			radioLastCharactersStart.TabIndex = 11;
			radioLastCharactersStart.Text = "The last #";
			radioLastCharactersStart.UseDefaultStyle = true;
			radioLastCharactersStart.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// labelFirstCharactersEnd
			// 
			labelFirstCharactersEnd.AutoSize = true;
			labelFirstCharactersEnd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			labelFirstCharactersEnd.LabelType = AdxControls.LabelType.Custom;
			labelFirstCharactersEnd.Location = new System.Drawing.Point(158, 7);
			labelFirstCharactersEnd.Name = "labelFirstCharactersEnd";
			labelFirstCharactersEnd.Size = new System.Drawing.Size(64, 15);
			labelFirstCharactersEnd.TabIndex = 16;
			labelFirstCharactersEnd.Text = "characters #";
			// 
			// spinnerFirstCharactersCount
			// 
			spinnerFirstCharactersCount.AllowDecimalValues = false;
			spinnerFirstCharactersCount.DecimalPlaces = 0;
			spinnerFirstCharactersCount.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			spinnerFirstCharactersCount.Location = new System.Drawing.Point(85, 3);
			spinnerFirstCharactersCount.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
			spinnerFirstCharactersCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			spinnerFirstCharactersCount.Name = "spinnerFirstCharactersCount";
			spinnerFirstCharactersCount.SelectAllOnFocus = false;
			spinnerFirstCharactersCount.Size = new System.Drawing.Size(70, 24);
			spinnerFirstCharactersCount.TabIndex = 20;
			spinnerFirstCharactersCount.TabStop = false;
			spinnerFirstCharactersCount.Text = "10";
			spinnerFirstCharactersCount.ThousandsSeparator = false;
			spinnerFirstCharactersCount.UseDefaultStyle = true;
			spinnerFirstCharactersCount.Value = new decimal(new int[] { 10, 0, 0, 0 });
			spinnerFirstCharactersCount.ValueChanged += this.onSpinner_ValueChanged;
			spinnerFirstCharactersCount.ValueChanging += this.onSpinner_ValueChanging;
			// 
			// radioFirstCharactersStart
			// 
			radioFirstCharactersStart.AutoSize = true;
			radioFirstCharactersStart.Checked = true;
			radioFirstCharactersStart.Location = new System.Drawing.Point(12, 5);
			radioFirstCharactersStart.Name = "radioFirstCharactersStart";
			radioFirstCharactersStart.Size = new System.Drawing.Size(66, 19);
			radioFirstCharactersStart.TabIndex = 10;
			radioFirstCharactersStart.TabStop = true;
			radioFirstCharactersStart.Text = "The first ";
			radioFirstCharactersStart.UseDefaultStyle = true;
			radioFirstCharactersStart.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// checkBoxIncludingDelimiters
			// 
			checkBoxIncludingDelimiters.AutoSize = true;
			checkBoxIncludingDelimiters.BackColor = System.Drawing.Color.Transparent;
			checkBoxIncludingDelimiters.Checked = true;
			checkBoxIncludingDelimiters.CheckState = System.Windows.Forms.CheckState.Checked;
			checkBoxIncludingDelimiters.Location = new System.Drawing.Point(29, 280);
			checkBoxIncludingDelimiters.Name = "checkBoxIncludingDelimiters";
			checkBoxIncludingDelimiters.Size = new System.Drawing.Size(136, 19);
			checkBoxIncludingDelimiters.TabIndex = 9;
			checkBoxIncludingDelimiters.Text = "Including delimiters #";
			checkBoxIncludingDelimiters.UseDefaultStyle = true;
			checkBoxIncludingDelimiters.UseVisualStyleBackColor = false;
			// 
			// comboBoxLastDelimiter
			// 
			comboBoxLastDelimiter.AllowOnlyNumbers = false;
			comboBoxLastDelimiter.AllowPopupWhenTextChanged = true;
			comboBoxLastDelimiter.AutoResetErrorMode = true;
			comboBoxLastDelimiter.DescriptionWidthPercent = 65;
			comboBoxLastDelimiter.ErrorMode = AdxControls.TextBoxErrorMode.NoError;
			comboBoxLastDelimiter.IsDropDown = false;
			comboBoxLastDelimiter.IsSymbolsTyping = false;
			comboBoxLastDelimiter.Items = (System.Collections.Generic.List<object>)resources.GetObject("comboBoxLastDelimiter.Items");
			comboBoxLastDelimiter.Location = new System.Drawing.Point(229, 248);
			comboBoxLastDelimiter.MaxLength = 32767;
			comboBoxLastDelimiter.MaxPopupItemsCount = 10;
			comboBoxLastDelimiter.Name = "comboBoxLastDelimiter";
			comboBoxLastDelimiter.PasswordChar = '\0';
			comboBoxLastDelimiter.Placeholder = null;
			comboBoxLastDelimiter.SelectedIndex = -1;
			comboBoxLastDelimiter.ShowDropButton = true;
			comboBoxLastDelimiter.Size = new System.Drawing.Size(108, 24);
			comboBoxLastDelimiter.TabIndex = 27;
			comboBoxLastDelimiter.UseDefaultStyle = true;
			comboBoxLastDelimiter.Value = "";
			comboBoxLastDelimiter.ValueChanged += this.onSpinner_ValueChanged;
			comboBoxLastDelimiter.TextChanging += this.commonComboBox_TextChanging;
			comboBoxLastDelimiter.TextChanged += this.onSpinner_ValueChanged;
			// 
			// comboBoxFirstDelimiter
			// 
			comboBoxFirstDelimiter.AllowOnlyNumbers = false;
			comboBoxFirstDelimiter.AllowPopupWhenTextChanged = true;
			comboBoxFirstDelimiter.AutoResetErrorMode = true;
			comboBoxFirstDelimiter.DescriptionWidthPercent = 65;
			comboBoxFirstDelimiter.ErrorMode = AdxControls.TextBoxErrorMode.NoError;
			comboBoxFirstDelimiter.IsDropDown = false;
			comboBoxFirstDelimiter.IsSymbolsTyping = false;
			comboBoxFirstDelimiter.Items = (System.Collections.Generic.List<object>)resources.GetObject("comboBoxFirstDelimiter.Items");
			comboBoxFirstDelimiter.Location = new System.Drawing.Point(82, 248);
			comboBoxFirstDelimiter.MaxLength = 32767;
			comboBoxFirstDelimiter.MaxPopupItemsCount = 10;
			comboBoxFirstDelimiter.Name = "comboBoxFirstDelimiter";
			comboBoxFirstDelimiter.PasswordChar = '\0';
			comboBoxFirstDelimiter.Placeholder = null;
			comboBoxFirstDelimiter.SelectedIndex = -1;
			comboBoxFirstDelimiter.ShowDropButton = true;
			comboBoxFirstDelimiter.Size = new System.Drawing.Size(108, 24);
			comboBoxFirstDelimiter.TabIndex = 26;
			comboBoxFirstDelimiter.UseDefaultStyle = true;
			comboBoxFirstDelimiter.Value = "";
			comboBoxFirstDelimiter.ValueChanged += this.onSpinner_ValueChanged;
			comboBoxFirstDelimiter.TextChanging += this.commonComboBox_TextChanging;
			comboBoxFirstDelimiter.TextChanged += this.onSpinner_ValueChanged;
			// 
			// labelLastDelimiter
			// 
			labelLastDelimiter.AutoSize = true;
			labelLastDelimiter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			labelLastDelimiter.LabelType = AdxControls.LabelType.Custom;
			labelLastDelimiter.Location = new System.Drawing.Point(200, 252);
			labelLastDelimiter.Name = "labelLastDelimiter";
			labelLastDelimiter.Size = new System.Drawing.Size(20, 15);
			labelLastDelimiter.TabIndex = 183;
			labelLastDelimiter.Text = "and";
			// 
			// labelFirstDelimiter
			// 
			labelFirstDelimiter.AutoSize = true;
			labelFirstDelimiter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			labelFirstDelimiter.LabelType = AdxControls.LabelType.Custom;
			labelFirstDelimiter.Location = new System.Drawing.Point(29, 252);
			labelFirstDelimiter.Name = "labelFirstDelimiter";
			labelFirstDelimiter.Size = new System.Drawing.Size(45, 15);
			labelFirstDelimiter.TabIndex = 182;
			labelFirstDelimiter.Text = "between";
			// 
			// radioExtractText
			// 
			radioExtractText.AutoSize = true;
			radioExtractText.Location = new System.Drawing.Point(12, 220);
			radioExtractText.Name = "radioExtractText";
			radioExtractText.Size = new System.Drawing.Size(90, 19);
			radioExtractText.TabIndex = 15;
			radioExtractText.Text = "Extract text #";
			radioExtractText.UseDefaultStyle = true;
			radioExtractText.CheckedChanged += this.onRadio_CheckedChanged;
			// 
			// panelInteger
			// 
			panelInteger.Location = new System.Drawing.Point(0, 0);
			panelInteger.Name = "panelInteger";
			panelInteger.PanelType = AdxControls.PanelType.TabPageClient;
			panelInteger.Size = new System.Drawing.Size(200, 100);
			panelInteger.TabIndex = 0;
			// 
			// tableColumnValue
			// 
			tableColumnValue.AllowHighlightText = true;
			tableColumnValue.AllowSort = false;
			tableColumnValue.Caption = "Preview #";
			tableColumnValue.Checked = false;
			tableColumnValue.CheckState = System.Windows.Forms.CheckState.Unchecked;
			tableColumnValue.ColumnType = AdxControls.TableColumnType.Default;
			tableColumnValue.FieldName = "Preview";
			tableColumnValue.Fixed = false;
			tableColumnValue.FullSizeButtons = false;
			tableColumnValue.Image = null;
			tableColumnValue.ImageSprite = null;
			tableColumnValue.Items = (System.Collections.Generic.List<object>)resources.GetObject("tableColumnValue.Items");
			tableColumnValue.MaxPopupItemsCount = 10;
			tableColumnValue.MinimumWidth = 5;
			tableColumnValue.NullValue = "";
			tableColumnValue.ShowHeaderCheckBox = false;
			tableColumnValue.SortOrder = System.Windows.Forms.SortOrder.None;
			tableColumnValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tableColumnValue.Visible = true;
			tableColumnValue.Width = 100;
			// 
			// tableColumnResult
			// 
			tableColumnResult.AllowHighlightText = true;
			tableColumnResult.AllowSort = false;
			tableColumnResult.Caption = "Result #";
			tableColumnResult.Checked = false;
			tableColumnResult.CheckState = System.Windows.Forms.CheckState.Unchecked;
			tableColumnResult.ColumnType = AdxControls.TableColumnType.Default;
			tableColumnResult.FieldName = "previewResultColumn";
			tableColumnResult.Fixed = false;
			tableColumnResult.FullSizeButtons = false;
			tableColumnResult.Image = null;
			tableColumnResult.ImageSprite = null;
			tableColumnResult.Items = (System.Collections.Generic.List<object>)resources.GetObject("tableColumnResult.Items");
			tableColumnResult.MaxPopupItemsCount = 10;
			tableColumnResult.MinimumWidth = 5;
			tableColumnResult.NullValue = "";
			tableColumnResult.ShowHeaderCheckBox = false;
			tableColumnResult.SortOrder = System.Windows.Forms.SortOrder.None;
			tableColumnResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tableColumnResult.Visible = true;
			tableColumnResult.Width = 100;
			// 
			// ExtractText
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			BackColor = System.Drawing.Color.White;
			Controls.Add(panelAllControls);
			Name = "ExtractText";
			Size = new System.Drawing.Size(350, 900);
			SizeChanged += this.on_SizeChanged;
			panelAllControls.ResumeLayout(false);
			panelBottom.ResumeLayout(false);
			panelBottom.PerformLayout();
			panelCaseSensitivity.ResumeLayout(false);
			panelCaseSensitivity.PerformLayout();
			panelDisplayedText.ResumeLayout(false);
			panelDisplayedText.PerformLayout();
			panelCountCharacters.ResumeLayout(false);
			panelCountCharacters.PerformLayout();
			panelExtractString.ResumeLayout(false);
			panelExtractString.PerformLayout();
			ResumeLayout(false);
		}

	}
}
