/*
 * Runs a regular expression over an Excel range: the user types a pattern, picks Match, Extract,
 * Remove or Replace, and picks whether cell values or displayed text are processed. The
 * constructor builds the layout and restores saved options through LoadSettings. While it runs,
 * the loadSettingsInProgress flag stops SaveSettings from writing. Typing compiles the pattern
 * through the getRegex cache, and UpdateControls turns the Run button on or off. Run calls
 * processData, which saves history and options, pauses Excel updating, optionally backs up the
 * sheet, and runs doProcess on a progress thread. doProcess passes one RegexOperation from
 * getOperation to regexTools.DoRun; afterwards processData restores Excel and reports the
 * processed-cell count.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.RegexTools
{
	[ComVisible(false)]
	public class RegexToolsTab : TabPanel
	{
		private const int maxProcessingRowsCount = 10000;
		/// <summary>
		/// While true, SaveSettings returns at once, so options are not written back while
		/// LoadSettings is still setting controls from them.
		/// </summary>
		private bool loadSettingsInProgress;

		private System.ComponentModel.IContainer components = null;
		private AdxControls.Button buttonRun;
		private AdxControls.Label lableText;
		private AdxControls.RadioButton radioMatch;
		private AdxControls.RadioButton radioExtract;
		private AdxControls.RadioButton radioRemove;
		private AdxControls.RadioButton radioReplaceWith;
		private AdxControls.CheckBoxBackup checkBoxBackup;
		private AdxControls.CheckBox checkBoxInsertAsFormula;
		private AdxControls.ComboBox comboBoxText;
		private AdxControls.ComboBox comboBoxReplaceWith;
		private AdxControls.TableColumn tableColumnPreview;
		private AdxControls.Panel panelDisplayedText;
		private AdxControls.Label labelProcessingMode;
		private AdxControls.RadioButton radioCellValues;
		private AdxControls.RadioButton radioCellValuesResultAsFormula;
		private AdxControls.RadioButton radioDisplayedText;
		private AdxControls.InfoTip infoTip;
		private AdxControls.CheckBox checkBoxCaseSensitive;

		internal override string HelpTopic
		{
			get{return Localization.strings.ProductHelpLink;}
		}

		internal override System.Drawing.Icon TabIcon
		{
			get{return new System.Drawing.Icon(AddinImages.regex_tools, DPIUtils.GetDPISize(16, this.DPI), DPIUtils.GetDPISize(16, this.DPI));}
		}

		#region Constructor & Dispose

		/// <summary>
		/// Compiled patterns keyed by the pattern text followed by the ignore-case flag as text;
		/// for example "a+" with ignoreCase true is stored under "a+True". Invalid patterns are
		/// never added, because the Regex constructor throws before Add.
		/// </summary>
		Dictionary<string, Regex> regexCache = new Dictionary<string, Regex>();

		public RegexToolsTab(RegexToolsControl template): base(template, ProcessAction.RegexTools)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Overrides the designer layout: the processing-mode panel moves up to y=192, the
			// insert-as-formula box is hidden, and Backup and Run move to y=336.
			SuspendLayout();
			panelDisplayedText.Location = new System.Drawing.Point(0, 192);
			panelDisplayedText.Visible = true;
			checkBoxInsertAsFormula.Visible = false;
			checkBoxBackup.Top = 336;
			buttonRun.Top = 336;
			ResumeLayout();

			// The case-sensitive box takes the y=336 slot, and Backup and Run move down 30 to
			// y=366. DPI relocation runs later, so these are unscaled pixel values.
			checkBoxCaseSensitive.Top = checkBoxBackup.Top;
			checkBoxBackup.Top += 30;
			buttonRun.Top += 30;

			// Workbook auto-backup is offered only when both the add-in flag and the AutoBackup
			// settings flag are on.
			checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && AutoBackup.Settings.Enabled;

			this.applyLanguage();
			DPIUtils.RelocateDPIManually(this, true);
			// Settings load after the language and DPI setup, so restored values and the button
			// caption from UpdateControls are applied to fully prepared controls.
			this.LoadSettings(this.owner.RegOptions);
			AutoBackup.OnAutoBackupSettingsChanged = AutoBackup.OnAutoBackupSettingsChanged +
				new AutoBackupSettingsChanged(this.OnAutoBackupSettingsChanged);
		}

		/// <summary>
		/// Keeps the backup checkbox in step with global auto-backup changes, reloading the backup
		/// action stored in the registry options.
		/// </summary>
		void OnAutoBackupSettingsChanged()
		{
			this.checkBoxBackup.EnableWorkbookAutoBackup = AutoBackup.Enabled;
			this.checkBoxBackup.Action = this.owner.RegOptions.RegexToolsBackupAction;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegexToolsTab));
			this.checkBoxBackup = new AdxControls.CheckBoxBackup();
			this.buttonRun = new AdxControls.Button();
			this.lableText = new AdxControls.Label();
			this.radioMatch = new AdxControls.RadioButton();
			this.radioExtract = new AdxControls.RadioButton();
			this.radioRemove = new AdxControls.RadioButton();
			this.radioReplaceWith = new AdxControls.RadioButton();
			this.comboBoxText = new AdxControls.ComboBox();
			this.comboBoxReplaceWith = new AdxControls.ComboBox();
			this.checkBoxInsertAsFormula = new AdxControls.CheckBox();
			this.tableColumnPreview = new AdxControls.TableColumn();
			this.panelDisplayedText = new AdxControls.Panel();
			this.labelProcessingMode = new AdxControls.Label();
			this.radioCellValues = new AdxControls.RadioButton();
			this.radioCellValuesResultAsFormula = new AdxControls.RadioButton();
			this.radioDisplayedText = new AdxControls.RadioButton();
			this.infoTip = new AdxControls.InfoTip();
			this.checkBoxCaseSensitive = new AdxControls.CheckBox();
			this.panelDisplayedText.SuspendLayout();
			this.SuspendLayout();
			//
			// checkBoxBackup
			//
			this.checkBoxBackup.Action = AdxControls.AutoBackupActions.Backup;
			this.checkBoxBackup.Checked = false;
			this.checkBoxBackup.EnableWorkbookAutoBackup = true;
			this.checkBoxBackup.Location = new System.Drawing.Point(12, 248);
			this.checkBoxBackup.Name = "checkBoxBackup";
			this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
			this.checkBoxBackup.TabIndex = 171;
			this.checkBoxBackup.Text = "Back up worksheet";
			this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			//
			// buttonRun
			//
			this.buttonRun.Badge = -1;
			this.buttonRun.BadgeImage = null;
			this.buttonRun.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonRun.ButtonType = AdxControls.ButtonType.Action;
			this.buttonRun.DisabledBadgeImage = null;
			this.buttonRun.DisabledImage = null;
			this.buttonRun.DisabledImageSprite = null;
			this.buttonRun.DisableTableStyle = false;
			this.buttonRun.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonRun.Image = null;
			this.buttonRun.ImageSprite = null;
			this.buttonRun.Location = new System.Drawing.Point(245, 248);
			this.buttonRun.Name = "buttonRun";
			this.buttonRun.Size = new System.Drawing.Size(78, 24);
			this.buttonRun.TabIndex = 172;
			this.buttonRun.Tag = "1";
			this.buttonRun.Text = "Run#";
			this.buttonRun.WithArrow = false;
			this.buttonRun.Click += new System.EventHandler(this.onButtonRun_Click);
			//
			// lableText
			//
			this.lableText.AutoSize = true;
			this.lableText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.lableText.LabelType = AdxControls.LabelType.Caption;
			this.lableText.Location = new System.Drawing.Point(12, 2);
			this.lableText.Name = "lableText";
			this.lableText.Size = new System.Drawing.Size(39, 15);
			this.lableText.TabIndex = 153;
			this.lableText.Text = "Regex#";
			//
			// radioMatch
			//
			this.radioMatch.AutoSize = true;
			this.radioMatch.Checked = true;
			this.radioMatch.Location = new System.Drawing.Point(12, 67);
			this.radioMatch.Name = "radioMatch";
			this.radioMatch.Size = new System.Drawing.Size(62, 19);
			this.radioMatch.TabIndex = 11;
			this.radioMatch.TabStop = true;
			this.radioMatch.Text = "Match#";
			this.radioMatch.UseDefaultStyle = true;
			this.radioMatch.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			//
			// radioExtract
			//
			this.radioExtract.AutoSize = true;
			this.radioExtract.Location = new System.Drawing.Point(12, 91);
			this.radioExtract.Name = "radioExtract";
			this.radioExtract.Size = new System.Drawing.Size(64, 19);
			this.radioExtract.TabIndex = 12;
			this.radioExtract.Text = "Extract#";
			this.radioExtract.UseDefaultStyle = true;
			this.radioExtract.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			//
			// radioRemove
			//
			this.radioRemove.AutoSize = true;
			this.radioRemove.Location = new System.Drawing.Point(12, 115);
			this.radioRemove.Name = "radioRemove";
			this.radioRemove.Size = new System.Drawing.Size(71, 19);
			this.radioRemove.TabIndex = 13;
			this.radioRemove.Text = "Remove#";
			this.radioRemove.UseDefaultStyle = true;
			this.radioRemove.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			//
			// radioReplaceWith
			//
			this.radioReplaceWith.AutoSize = true;
			this.radioReplaceWith.Location = new System.Drawing.Point(12, 139);
			this.radioReplaceWith.Name = "radioReplaceWith";
			this.radioReplaceWith.Size = new System.Drawing.Size(95, 19);
			this.radioReplaceWith.TabIndex = 14;
			this.radioReplaceWith.Text = "Replace with#";
			this.radioReplaceWith.UseDefaultStyle = true;
			this.radioReplaceWith.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			//
			// comboBoxText
			//
			this.comboBoxText.AllowOnlyNumbers = false;
			this.comboBoxText.AllowPopupWhenTextChanged = true;
			this.comboBoxText.AutoResetErrorMode = true;
			this.comboBoxText.DescriptionWidthPercent = 65;
			this.comboBoxText.ErrorMode = TextBoxErrorMode.None;
			this.comboBoxText.IsDropDown = false;
			this.comboBoxText.IsSymbolsTyping = false;
			this.comboBoxText.Items = ((List<object>)(resources.GetObject("comboBoxText.Items")));
			this.comboBoxText.Location = new System.Drawing.Point(12, 23);
			this.comboBoxText.MaxLength = 16000;
			this.comboBoxText.MaxPopupItemsCount = 10;
			this.comboBoxText.Name = "comboBoxText";
			this.comboBoxText.PasswordChar = '\0';
			this.comboBoxText.Placeholder = null;
			this.comboBoxText.SelectedIndex = -1;
			this.comboBoxText.ShowDropButton = true;
			this.comboBoxText.Size = new System.Drawing.Size(311, 24);
			this.comboBoxText.TabIndex = 10;
			this.comboBoxText.UseDefaultStyle = true;
			this.comboBoxText.Value = "";
			this.comboBoxText.TextChanging += new AdxControls.TextChangingEventHandler(this.comboBoxText_TextChanging);
			this.comboBoxText.TextChanged += new System.EventHandler(this.onComboBox_TextChanged);
			//
			// comboBoxReplaceWith
			//
			this.comboBoxReplaceWith.AllowOnlyNumbers = false;
			this.comboBoxReplaceWith.AllowPopupWhenTextChanged = true;
			this.comboBoxReplaceWith.AutoResetErrorMode = true;
			this.comboBoxReplaceWith.DescriptionWidthPercent = 65;
			this.comboBoxReplaceWith.ErrorMode = TextBoxErrorMode.None;
			this.comboBoxReplaceWith.IsDropDown = false;
			this.comboBoxReplaceWith.IsSymbolsTyping = false;
			this.comboBoxReplaceWith.Items = ((List<object>)(resources.GetObject("comboBoxReplaceWith.Items")));
			this.comboBoxReplaceWith.Location = new System.Drawing.Point(29, 162);
			this.comboBoxReplaceWith.MaxLength = 255;
			this.comboBoxReplaceWith.MaxPopupItemsCount = 10;
			this.comboBoxReplaceWith.Name = "comboBoxReplaceWith";
			this.comboBoxReplaceWith.PasswordChar = '\0';
			this.comboBoxReplaceWith.Placeholder = null;
			this.comboBoxReplaceWith.SelectedIndex = -1;
			this.comboBoxReplaceWith.ShowDropButton = true;
			this.comboBoxReplaceWith.Size = new System.Drawing.Size(294, 24);
			this.comboBoxReplaceWith.TabIndex = 15;
			this.comboBoxReplaceWith.UseDefaultStyle = true;
			this.comboBoxReplaceWith.Value = "";
			this.comboBoxReplaceWith.TextChanged += new System.EventHandler(this.onComboBox_TextChanged);
			//
			// checkBoxInsertAsFormula
			//
			this.checkBoxInsertAsFormula.AutoSize = true;
			this.checkBoxInsertAsFormula.Location = new System.Drawing.Point(12, 206);
			this.checkBoxInsertAsFormula.Name = "checkBoxInsertAsFormula";
			this.checkBoxInsertAsFormula.Size = new System.Drawing.Size(125, 19);
			this.checkBoxInsertAsFormula.TabIndex = 16;
			this.checkBoxInsertAsFormula.Text = "Insert as a formula#";
			this.checkBoxInsertAsFormula.UseDefaultStyle = true;
			this.checkBoxInsertAsFormula.CheckedChanged += new System.EventHandler(this.onCheckBox_CheckedChanged);
			//
			// tableColumnPreview
			//
			this.tableColumnPreview.AllowHighlightText = true;
			this.tableColumnPreview.AllowSort = false;
			this.tableColumnPreview.Caption = "Preview";
			this.tableColumnPreview.Checked = false;
			this.tableColumnPreview.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnPreview.ColumnType = AdxControls.TableColumnType.Text;
			this.tableColumnPreview.FieldName = "Preview";
			this.tableColumnPreview.Fixed = false;
			this.tableColumnPreview.FullSizeButtons = false;
			this.tableColumnPreview.Image = null;
			this.tableColumnPreview.ImageSprite = null;
			this.tableColumnPreview.Items = ((List<object>)(resources.GetObject("tableColumnPreview.Items")));
			this.tableColumnPreview.MaxPopupItemsCount = 10;
			this.tableColumnPreview.MinimumWidth = 5;
			this.tableColumnPreview.NullValue = "";
			this.tableColumnPreview.ShowHeaderCheckBox = false;
			this.tableColumnPreview.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnPreview.Visible = true;
			this.tableColumnPreview.Width = 75;
			//
			// panelDisplayedText
			//
			this.panelDisplayedText.Controls.Add(this.labelProcessingMode);
			this.panelDisplayedText.Controls.Add(this.radioCellValues);
			this.panelDisplayedText.Controls.Add(this.radioCellValuesResultAsFormula);
			this.panelDisplayedText.Controls.Add(this.radioDisplayedText);
			this.panelDisplayedText.Controls.Add(this.infoTip);
			this.panelDisplayedText.Location = new System.Drawing.Point(0, 278);
			this.panelDisplayedText.Name = "panelDisplayedText";
			this.panelDisplayedText.PanelType = AdxControls.PanelType.Group;
			this.panelDisplayedText.Size = new System.Drawing.Size(350, 129);
			this.panelDisplayedText.TabIndex = 154;
			//
			// labelProcessingMode
			//
			this.labelProcessingMode.AutoSize = true;
			this.labelProcessingMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelProcessingMode.LabelType = AdxControls.LabelType.Caption;
			this.labelProcessingMode.Location = new System.Drawing.Point(12, 17);
			this.labelProcessingMode.Name = "labelProcessingMode";
			this.labelProcessingMode.Size = new System.Drawing.Size(43, 15);
			this.labelProcessingMode.TabIndex = 17;
			this.labelProcessingMode.Text = "Process:";
			//
			// radioCellValues
			//
			this.radioCellValues.AutoSize = true;
			this.radioCellValues.Location = new System.Drawing.Point(12, 41);
			this.radioCellValues.Name = "radioCellValues";
			this.radioCellValues.Size = new System.Drawing.Size(173, 19);
			this.radioCellValues.TabIndex = 0;
			this.radioCellValues.TabStop = true;
			this.radioCellValues.Text = "cell values and provide result";
			this.radioCellValues.UseDefaultStyle = true;
			//
			// radioCellValuesResultAsFormula
			//
			this.radioCellValuesResultAsFormula.AutoSize = true;
			this.radioCellValuesResultAsFormula.Location = new System.Drawing.Point(12, 71);
			this.radioCellValuesResultAsFormula.Name = "radioCellValuesResultAsFormula";
			this.radioCellValuesResultAsFormula.Size = new System.Drawing.Size(186, 19);
			this.radioCellValuesResultAsFormula.TabIndex = 1;
			this.radioCellValuesResultAsFormula.TabStop = true;
			this.radioCellValuesResultAsFormula.Text = "cell values and provide formula";
			this.radioCellValuesResultAsFormula.UseDefaultStyle = true;
			//
			// radioDisplayedText
			//
			this.radioDisplayedText.AutoSize = true;
			this.radioDisplayedText.Checked = true;
			this.radioDisplayedText.Location = new System.Drawing.Point(12, 101);
			this.radioDisplayedText.Name = "radioDisplayedText";
			this.radioDisplayedText.Size = new System.Drawing.Size(94, 19);
			this.radioDisplayedText.TabIndex = 2;
			this.radioDisplayedText.TabStop = true;
			this.radioDisplayedText.Text = "displayed text";
			this.radioDisplayedText.UseDefaultStyle = true;
			//
			// infoTip
			//
			this.infoTip.AutoSize = true;
			this.infoTip.BindControl = this.labelProcessingMode;
			this.infoTip.InfoTipType = AdxControls.InfoTipType.Info;
			this.infoTip.Location = new System.Drawing.Point(59, 17);
			this.infoTip.Name = "infoTip";
			this.infoTip.ShowTopLeft = false;
			this.infoTip.Size = new System.Drawing.Size(16, 16);
			this.infoTip.TabIndex = 18;
			this.infoTip.TabStop = false;
			//
			// checkBoxCaseSensitive
			//
			this.checkBoxCaseSensitive.AutoSize = true;
			this.checkBoxCaseSensitive.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxCaseSensitive.Checked = true;
			this.checkBoxCaseSensitive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxCaseSensitive.Location = new System.Drawing.Point(12, 413);
			this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
			this.checkBoxCaseSensitive.Size = new System.Drawing.Size(96, 19);
			this.checkBoxCaseSensitive.TabIndex = 170;
			this.checkBoxCaseSensitive.Text = "Case-sensitive";
			this.checkBoxCaseSensitive.UseDefaultStyle = true;
			this.checkBoxCaseSensitive.UseVisualStyleBackColor = false;
			//
			// RegexToolsTab
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.checkBoxCaseSensitive);
			this.Controls.Add(this.panelDisplayedText);
			this.Controls.Add(this.checkBoxInsertAsFormula);
			this.Controls.Add(this.comboBoxReplaceWith);
			this.Controls.Add(this.comboBoxText);
			this.Controls.Add(this.radioReplaceWith);
			this.Controls.Add(this.radioRemove);
			this.Controls.Add(this.radioExtract);
			this.Controls.Add(this.radioMatch);
			this.Controls.Add(this.lableText);
			this.Controls.Add(this.checkBoxBackup);
			this.Controls.Add(this.buttonRun);
			this.Name = "RegexToolsTab";
			this.Size = new System.Drawing.Size(384, 492);
			this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
			this.panelDisplayedText.ResumeLayout(false);
			this.panelDisplayedText.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		internal override System.Drawing.Size DpiDefaultSize
		{
			get{return new System.Drawing.Size(DPIUtils.GetDPISize(this.DPI, 338), DPIUtils.GetDPISize(this.DPI, 407));}
		}

		//Language
		private void applyLanguage()
		{
			this.checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
			this.lableText.Text = Localization.ui.lText;
			this.radioMatch.Text = Localization.ui.rMatch;
			this.radioExtract.Text = Localization.ui.rExtract;
			this.radioRemove.Text = Localization.ui.rRemove;
			this.radioReplaceWith.Text = Localization.ui.rReplaceWith;
			this.checkBoxInsertAsFormula.Text = Localization.ui.cbInsertAsFormula;
			this.tableColumnPreview.Caption = Localization.ui.panelPreviewCaption;
			this.radioCellValues.Text = Localization.ui.rCellValues;
			this.radioDisplayedText.Text = Localization.ui.rDisplayedText;
			this.radioCellValuesResultAsFormula.Text = Localization.ui.rCellValuesResultAsFormula;
			Utils.SetTooltip(this.infoTip, Localization.ui.infoProcessDisplayText);
		}

		internal override void ChangeSizes()
		{
			try
			{
				this.SuspendLayout();

				int defaultIndent = DPIUtils.GetDefaultPanelRightIndent(DPI);
				int controlsIndent = DPIUtils.GetPanelControlsIndent(DPI);

				// Each combo box stretches from its left edge to the owner's content width minus
				// the right indent; for example, width 350, X 12 and indent 16 give 322.
				comboBoxText.Size = new System.Drawing.Size(this.owner.ContentWidth - comboBoxText.Location.X - defaultIndent, comboBoxText.Height);
				comboBoxReplaceWith.Size = new System.Drawing.Size(this.owner.ContentWidth - comboBoxReplaceWith.Location.X - defaultIndent, comboBoxReplaceWith.Height);
				
				if(this.owner != null)
				{
					this.owner.UpdateAutoScrollSize();
				}
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Focuses Run when it can be used; otherwise focuses the pattern box so the user can type
		/// a valid expression.
		/// </summary>
		internal override void ShownFocus()
		{
			if(buttonRun.Enabled)
			{
				this.buttonRun.Focus();
				return;
			}
			comboBoxText.Focus();
		}

		internal override void ValidatePane(AdxThreadInfo thr)
		{
			// With neither an activated version nor remaining trial days, Run is disabled and
			// UpdateControls is skipped, so nothing re-enables it here.
			if( !thr.ActivatedVersion && thr.TrialDays <= 0 )
			{
				this.buttonRun.Enabled = false;
			}
			else
			{
				this.UpdateControls(1);
			}
		}

		internal override void UpdateControls(int value)
		{
			// The replacement box is usable only in Replace mode.
			comboBoxReplaceWith.Enabled = this.radioReplaceWith.Checked;

			// Run needs a non-empty pattern that is not flagged invalid; in Replace mode it also
			// needs non-empty replacement text.
			if( string.IsNullOrEmpty(comboBoxText.Text) || comboBoxText.ErrorMode ==  TextBoxErrorMode.ErrorIcon)
				this.buttonRun.Enabled = false;
			else if( this.radioReplaceWith.Checked && string.IsNullOrEmpty(this.comboBoxReplaceWith.Text))
				this.buttonRun.Enabled = false;
			else
				this.buttonRun.Enabled = true;

			// The caption follows the chosen mode. If none of the first three radios is checked,
			// the caption falls back to Replace.
			if( this.radioMatch.Checked)
			{
				this.buttonRun.Text = Localization.ui.bMatch;
			}
			else if( this.radioExtract.Checked)
			{
				this.buttonRun.Text = Localization.ui.bExtract;
			}
			else if( this.radioRemove.Checked)
			{
				this.buttonRun.Text = Localization.ui.bRemove;
			}
			else 
			{
				this.buttonRun.Text = Localization.ui.bReplace;
			}
		}

		internal override void SetActionButton()
		{
			if(this.owner == null)
				return;

			// Recomputes sizes before handing the Run button and the backup checkbox to the owner,
			// which places them as the action-button pair.
			this.on_SizeChanged(this, EventArgs.Empty);

			this.owner.ActionButton = this.buttonRun;
			this.owner.ActionButtonParent = this;
			this.owner.ControlBeforeActionButtonOnLeft = true;
			this.owner.ControlBeforeActionButton = this.checkBoxBackup;
			this.buttonRun.Focus();
		}

		private bool CheckRangeHasFormulaCells(SelectRangeControllerItem item, string messageTitle, System.Drawing.Icon messageIcon)
		{
			// The prompt appears only when a data range exists and the user has not turned the
			// formula question off. Ticking "don't ask" stores the inverse flag, and true comes
			// back only for an IncorectData result.
			if((this.regexTools.dataRange != null) && AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasRegexTools)
			{
				bool dontask = false;

				LaunchConditions.CheckResult result = LaunchConditions.Check(messageIcon, messageTitle,
					new LaunchConditions.lcKind[1]{LaunchConditions.lcKind.RangeContainsFormulas}, regexTools.dataRange,
							LaunchConditions.MessageType.WarningMayContinue, ref dontask);

				AddinManager.Getinstance().Reg.AlwaysAskAboutFormulasRegexTools = !dontask;

				if(result == LaunchConditions.CheckResult.IncorectData)
				{
					return true;
				}
			}
			return false;
		}

		//Run Utility action
		private void processData()
		{
			// Without a regexTools object the run stops with a warning and nothing is saved.
			if(regexTools == null)
			{
				Messages.ShowWarning(AddinImages.regex_tools, Templates.Localization.messages.IsRunAutomation, Localization.ui.RegexToolsTabName);
				return;
			}

			//Save
			if(!string.IsNullOrEmpty(this.comboBoxText.Text))
			{
				// Adding to the history before SaveSettings means the stored item list already
				// holds the pattern just used.
				Common.AddValueToComboboxItems(this.comboBoxText, this.comboBoxText.Text);
			}
			if(this.radioReplaceWith.Checked && !string.IsNullOrEmpty(this.comboBoxReplaceWith.Text))
			{
				Common.AddValueToComboboxItems(this.comboBoxReplaceWith, this.comboBoxReplaceWith.Text);
			}
			this.SaveSettings(this.owner.RegOptions);

			regexTools.isHandleDisplayedText = this.radioDisplayedText.Checked;

			try
			{
				// Range selection is locked during the run; the outer finally unlocks it on every
				// path, including failed conditions.
				this.owner.selectRangeController.Enabled = false;

				if(regexTools.CheckConditionBeforeRun(owner.selectRangeControllerItem, Localization.ui.RegexToolsTabName, AddinImages.regex_tools, true, true, false, false))
				{
					bool screenUpdating;
					bool enableEvents;
					XlCalculation calculation;
					
					// Excel's current settings are captured so the finally below restores them
					// even if the backup fails or processing throws.
					screenUpdating = this.owner.ExcelApp.ScreenUpdating;
					enableEvents = this.owner.ExcelApp.EnableEvents;
					calculation = this.owner.ExcelApp.Calculation;
					try
					{
						this.owner.ExcelApp.ScreenUpdating   = false;
						this.owner.ExcelApp.EnableEvents     = false;
						this.owner.ExcelApp.Calculation      = XlCalculation.xlCalculationManual;

						// If the backup step fails, the run returns early; both finally blocks
						// still restore Excel and release regexTools.
						if(!this.owner.BackupWorksheetCall(ProcessAction.RegexTools, checkBoxBackup))
						{
							return;
						}

						// Match mode always sets the formula flag, whatever processing mode is
						// chosen.
						regexTools.isFormula = this.radioCellValuesResultAsFormula.Checked || this.radioMatch.Checked;
						
						ProgressForm.DialogExecuteThread(new ProgressMethod(this.doProcess),
							regexTools.ProgressVisible(), null, Localization.ui.RegexToolsTabName);

						//delete backup
						if(regexTools.ProcessedCellsCount == 0)
						{//nothing changed
							// No cells changed, so the backup just made is removed.
							regexTools.TryDeleteBackup();
						}
					}
					finally
					{
						this.owner.ExcelApp.ScreenUpdating  = screenUpdating;
						this.owner.ExcelApp.EnableEvents    = enableEvents;
						this.owner.ExcelApp.Calculation     = calculation;
					}

					// An error message takes priority over the count summary; any warning text is
					// only shown with the count summary.
					if(regexTools.Error != string.Empty)
					{
						Messages.ShowError(AddinImages.regex_tools, regexTools.Error, Localization.ui.RegexToolsTabName);
					}
					else
					{
						// A warning is appended after a blank line; otherwise nothing is appended.
						string msgSeparator = regexTools.Warning != string.Empty ? "\n\n" + regexTools.Warning : string.Empty;
						if (regexTools.ProcessedCellsCount > 0)
						{
							// The format receives the count, a plural suffix and a verb: 1 gives
							// an empty suffix with ProcessedHas, while 3 gives ProcessS with
							// ProcessedHave.
							Messages.ShowInformation(AddinImages.regex_tools,
								string.Format(Localization.messages.CellsWereProcessedFormat,
													 regexTools.ProcessedCellsCount,
													 regexTools.ProcessedCellsCount == 1 ? "" : Localization.messages.ProcessS,
													 regexTools.ProcessedCellsCount == 1 ? Localization.messages.ProcessedHas : Localization.messages.ProcessedHave)
												 + msgSeparator,
								Localization.ui.RegexToolsTabName, "");
						}
						else
						{
							// A zero count uses the literal "No" with the plural forms.
							Messages.ShowInformation(AddinImages.regex_tools,
								string.Format(Localization.messages.CellsWereProcessedFormat,
													"No",
													Localization.messages.ProcessS,
													Localization.messages.ProcessedHave)
													+ msgSeparator,
												Localization.ui.RegexToolsTabName, "");
						}
					}

					(new AdxThreadInfoCheck(true)).Execute(Consts.GetThreadInfoProperties(),
						AdxThreadInfoCheck.DialogueMode.ShowDialogOnFinished, DisplayModeParameters.Instance, true);
				}
			}
			catch(System.Exception exc)
			{
				// Exceptions are only logged; the user sees no message for them.
				AddinManager.Logger.AddException("Regex Tools", exc);
			}
			finally
			{
				// Always runs, even when condition checks fail, so regexTools is released and its
				// backup sheet name cleared before the next run.
				this.regexTools.Release();
				this.regexTools.BackupSheetName = string.Empty;
				this.owner.selectRangeController.Enabled = true;
			}
		}

		//Progress bar
		private void doProcess(ProgressValueArgs e)
		{
			// DoRun takes a list of operations; this tab always supplies exactly one.
			var operations = new List<RegexToolsOperation>();
			RegexOperation operation = this.getOperation();
			operations.Add(operation);

			this.regexTools.DoRun(operations, e);
		}

		private RegexOperation getOperation()
		{
			var operation = new RegexOperation(regexTools);
			operation.Pattern = comboBoxText.Text;
			// The ignore-case flag is the inverse of the case-sensitive box, and the compiled
			// Regex comes from the shared cache.
			operation.IgnoreCase = !checkBoxCaseSensitive.Checked;
			operation.RegexInstance = this.getRegex(comboBoxText.Text, operation.IgnoreCase);
			// The mode is picked by separate checks; if no radio is checked, Method keeps the
			// default set by RegexOperation.
			if (this.radioMatch.Checked) operation.Method = RegexOperation.RegexMethod.Match;
			if (this.radioExtract.Checked) operation.Method = RegexOperation.RegexMethod.Extract;
			if (this.radioRemove.Checked) operation.Method = RegexOperation.RegexMethod.Remove;
			if (this.radioReplaceWith.Checked)
			{
				operation.Method = RegexOperation.RegexMethod.Replace;
				operation.Replacement = this.comboBoxReplaceWith.Text;
			}
			// The formula flag follows the processing-mode radio, not the hidden insert-as-formula
			// checkbox.
			operation.InsertAsFormula = this.radioCellValuesResultAsFormula.Checked;
			return operation;
		}

		//Save Settings
		internal override void SaveSettings(adxRegistry regOptions)
		{
			if(this.loadSettingsInProgress)
				return;

			regOptions.cbRegularExpression = this.comboBoxText.Text;
			regOptions.cbRegularExpressionItems = Common.ComboboxItemsToArray(comboBoxText);

			// Mode codes 0 to 3 match the order LoadSettings uses to check the radios.
			int addRegexMethod = 0;
			if(this.radioMatch.Checked)
			{
				addRegexMethod = 0;
			}
			else if(this.radioExtract.Checked)
			{
				addRegexMethod = 1;
			}
			else if(this.radioRemove.Checked)
			{
				addRegexMethod = 2;
			}
			else if(this.radioReplaceWith.Checked)
			{
				addRegexMethod = 3;
			}
			regOptions.addRegexMethod = addRegexMethod;

			regOptions.cbReplaceWith = this.comboBoxReplaceWith.Text;
			regOptions.cbReplaceWithItems = Common.ComboboxItemsToArray(comboBoxReplaceWith);
			regOptions.cbInsertAsFormula = this.checkBoxInsertAsFormula.Checked;
			regOptions.cbCaseSensitive = this.checkBoxCaseSensitive.Checked;
			regOptions.RegexToolsBackupChecked	= this.checkBoxBackup.Checked;
			regOptions.RegexToolsBackupAction   = this.checkBoxBackup.Action;
            regOptions.RegexToolsHandleDisplayed = this.radioDisplayedText.Checked;
            // Processing mode is stored as 0 for cell values, 1 for a formula result, 2 for
            // displayed text, and 0 when none is checked.
            int process = 0;
            if (this.radioCellValues.Checked)
            {
                process = 0;
            }
            else if (this.radioCellValuesResultAsFormula.Checked)
            {
                process = 1;
            }
            else if (this.radioDisplayedText.Checked)
            {
                process = 2;
            }
            else
            {
                process = 0;
            }
            regOptions.RegexToolsProcess = process;
		}

		/// <summary>
		/// Do load settings.
		/// </summary>
		internal override void LoadSettings(adxRegistry regOptions)
		{
			loadSettingsInProgress = true; //lock saveSettings

			this.comboBoxText.Text = regOptions.cbRegularExpression;
			if (regOptions.cbRegularExpressionItems != null)
			{
				comboBoxText.Items.Clear();
				comboBoxText.Items.AddRange(regOptions.cbRegularExpressionItems);
			}

			// An out-of-range code such as 5 leaves all four radios unchecked; UpdateControls then
			// shows the Replace caption, and SaveSettings would later store 0.
			int addRegexMethod = regOptions.addRegexMethod;
			this.radioMatch.Checked = (addRegexMethod == 0);
			this.radioExtract.Checked = (addRegexMethod == 1);
			this.radioRemove.Checked = (addRegexMethod == 2);
			this.radioReplaceWith.Checked = (addRegexMethod == 3);
			
			this.comboBoxReplaceWith.Text = regOptions.cbReplaceWith;
			if (regOptions.cbReplaceWithItems != null)
			{
				comboBoxReplaceWith.Items.Clear();
				comboBoxReplaceWith.Items.AddRange(regOptions.cbReplaceWithItems);
			}

			this.checkBoxInsertAsFormula.Checked = regOptions.cbInsertAsFormula;
			this.checkBoxCaseSensitive.Checked = regOptions.cbCaseSensitive;
            // As with the mode code, a value outside 0 to 2 leaves every processing radio
            // unchecked.
            int process = regOptions.RegexToolsProcess;
            this.radioCellValues.Checked = (process == 0);
            this.radioCellValuesResultAsFormula.Checked = (process == 1);
            this.radioDisplayedText.Checked = (process == 2);
			checkBoxBackup.Checked = regOptions.RegexToolsBackupChecked;
			checkBoxBackup.Action = regOptions.RegexToolsBackupAction;
			// Recomputes the enabled state and caption once every restored value is in place.
			this.UpdateControls(0);

			loadSettingsInProgress = false;
		}

		#region Event handlers
		private void onComboBox_TextChanged(object sender, System.EventArgs e)
		{
            // A null result means the pattern failed to compile; the error icon then keeps Run
            // disabled through UpdateControls. Edits to the replacement box also trigger this
            // check.
            if (getRegex(comboBoxText.Text, checkBoxCaseSensitive.Checked) == null)
            {
                comboBoxText.ErrorMode = TextBoxErrorMode.ErrorIcon;
            }
            else
            {
                comboBoxText.ErrorMode = TextBoxErrorMode.None;
            }
            UpdateControls(1);
		}
        private Regex getRegex(string regex, bool ignoreCase)
        {
            try
            {
                Regex regexObj = null;
                // On a cache miss the pattern is compiled and stored; on a hit the stored instance
                // is returned without recompiling.
                if (this.regexCache != null && !regexCache.TryGetValue(regex + ignoreCase.ToString(), out regexObj))
                {
                    regexObj = (ignoreCase) ? new Regex(regex, RegexOptions.IgnoreCase) : new Regex (regex);
                    regexCache.Add(regex + ignoreCase.ToString(), regexObj);
                }
                return regexObj;
            }
            catch (Exception) 
            {
                // Any exception from the Regex constructor, such as a malformed or null pattern,
                // yields null instead of propagating.
                return null;
            }
        }

		private void comboBoxText_TextChanging(object sender, AdxControls.TextChangingEventArgs e)
		{
			// Refreshes control state as the user types, passing the length of the new text.
			this.UpdateControls(e.NewText.Length);
		}

		private void on_SizeChanged(object sender, EventArgs e)
		{
			this.ChangeSizes();
		}

		private void onCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Shared by the mode radios, the insert-as-formula box and the backup checkbox's
			// settings changes, so any of them refreshes the button state and caption.
			this.UpdateControls(0);
		}

		private void onButtonRun_Click(object sender, System.EventArgs e)
		{
			this.processData();
		}
		#endregion
	}
}
