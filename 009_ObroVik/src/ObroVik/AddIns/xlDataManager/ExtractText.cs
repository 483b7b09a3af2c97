/*
 * Drives an Excel panel that either extracts part of each cell's text or counts characters or
 * words, then writes the results into a new column to the right of the selection. SetFastForm
 * picks the mode by showing one of two option panels. updateControls keeps the editors, the window
 * title and the action button in step with the chosen radio. onButtonExtract_Click checks the
 * range and the backup, then runs processDataThread inside a progress dialog. The worker builds
 * the algorithm from the radios, passes every visible cell through it, and calls PasteResult for
 * each area. The shared resultColumnInserted flag makes sure the result column is inserted only
 * once per run. Control state goes to adxExtractTextRegistry in SaveSettings and comes back in
 * LoadSettings.
 */
namespace ObroVik.AddIns.xlDataManager
{
	using System;
	using System.Collections.Generic;
	using ObroVik.AddIns.AdxControls;
	using System.Drawing;
	using ObroVik.AddIns.XL;
	using ObroVik.AddIns.Common;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Office.Interop.Excel;
	using System.Linq;
  using System.Runtime.InteropServices;

	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class ExtractText : TabPanel
	{
		/// <summary>
		/// Set by PasteResult when the result column cannot be inserted. It is reset to null before
		/// each run and shown after the progress dialog closes.
		/// </summary>
		private string lastError;
		/// <summary>
		/// True only when the mode is ExtractText and the displayed-text radio is checked. The
		/// worker reassigns it from e.DataObj. It decides whether ProcessArrayValues reads
		/// displayed text and whether the output format is forced to text.
		/// </summary>
		private bool isHandleDisplayedText;

		/// <summary>
		/// Unscaled pixel offsets for the delimiter row. ChangeSizes scales them through
		/// DPIUtils.GetDPISize into locals that shadow these fields. At unit scale with a content
		/// width of 340, labelLastDelimiter lands at 170+30=200, comboBoxLastDelimiter at
		/// 170+58=228, and each delimiter combo is 170-70=100 wide.
		/// </summary>
		private int defaultSecondEditorLocation = 58;
		private int defaultSecondLabelLocation = 30;
		private int defaultEditorWidthDiff = 70;
		/// <summary>
		/// Cleared before each run. The worker sets it to the no-cells or cancelled text, and the
		/// click handler shows it after the dialog closes.
		/// </summary>
		private string resultMessage = string.Empty;

		/// <summary>
		/// Reports counting mode from the panel's visibility, the same test HelpTopic and the
		/// algorithm choice use.
		/// </summary>
		public bool CountCharactersActive
		{
			get
			{
				return panelCountCharacters.Visible;
			}
		}

		#region " set language "

		/// <summary>
		/// Original Top positions of the two bottom checkboxes, saved on the first SetFastForm
		/// call. Zero means they have not been saved yet.
		/// </summary>
		int checkBoxInsertAsFormulaTop;
		int checkBoxBackupTop;

		/// <summary>
		/// Loads every caption from the localization tables. The two end labels take the plural
		/// text only when their spinner exceeds 1; updateControls repeats that choice whenever a
		/// spinner changes.
		/// </summary>
		private void applyLanguage()
		{
			radioCountCharacters.Text = Localization.uiExtractText.checkCountCharactersText;
			radioCountTheFollowingCharacters.Text = Localization.uiExtractText.checkCountTheFollowingCharactersText;
			radioCountWords.Text = Localization.uiExtractText.checkCountWordsText;
			radioExtractNumbers.Text = Localization.uiExtractText.rbExtractNumbersText;
			chbСaseSensitive.Text = Localization.ui.chbCaseSensitive;
			radioFirstCharactersStart.Text = Localization.uiExtractText.checkFirstCharactersStartText;
			labelFirstCharactersEnd.Text = (Convert.ToInt32(spinnerFirstCharactersCount.Value) > 1) ? Localization.uiExtractText.labelFirstCharactersEndText_More : Localization.uiExtractText.labelFirstCharactersEndText_One;
			radioLastCharactersStart.Text = Localization.uiExtractText.checkLastCharactersStartText;
			labelLastCharactersEnd.Text = (Convert.ToInt32(spinnerLastCharactersCount.Value) > 1) ? Localization.uiExtractText.labelLastCharactersEndText_More : Localization.uiExtractText.labelLastCharactersEndText_One;
			radioExtractAtPositionLabel.Text = Localization.uiExtractText.checkExtractAtPositionLabelText;
			labelExtractAtPositionStart.Text = Localization.uiExtractText.labelExtractAtPositionStartText;
			labelExtractAtPositionNumber.Text = Localization.uiExtractText.labelExtractAtPositionNumberText;
			tableColumnValue.Caption = Localization.uiExtractText.previewValueColumnCaption;
			tableColumnResult.Caption = Localization.uiExtractText.previewResultColumnCaption;
			radioBeforeText.Text = Localization.uiExtractText.checkBeforeTextText;
			radioAfterText.Text = Localization.uiExtractText.checkAfterTextText;
			radioExtractText.Text = Localization.uiExtractText.radioExtractText;
			labelFirstDelimiter.Text = Localization.uiExtractText.labelFirstDelimiter;
			labelLastDelimiter.Text = Localization.uiExtractText.labelLastDelimiter;
			checkBoxIncludingDelimiters.Text = Localization.uiExtractText.chIncludingDelimiters;
			checkBoxCaseSensitive.Text = Localization.ui.chbCaseSensitive;
			checkBoxInsertAsFormula.Text = Localization.uiExtractText.checkInsertAsFormulaText;
			checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
			this.Text = Localization.uiExtractText.FormName;
			buttonExtract.Text = Localization.uiExtractText.btnText_Count_1;
			radioCellValues.Text = Localization.ui.rCellValues;
			radioDisplayedText.Text = Localization.ui.rDisplayedText;
			radioCellValuesResultAsFormula.Text = Localization.ui.rCellValuesResultAsFormula;
			AdxControls.Utils.SetTooltip(infoTip, Localization.ui.infoProcessDisplayText);
		}
		#endregion

		#region " select Form "

		/// <summary>
		/// Index 1 shows the extract panel, 2 shows counting of characters, and 3 shows counting of
		/// words. Index 0 changes no panel but still sets ProcessAction to ExtractText. In extract
		/// mode the insert-as-formula box is hidden and the backup box moves up into its slot; the
		/// counting modes put both boxes back at their saved positions.
		/// </summary>
		internal void SetFastForm(int index)
		{
			// The positions are read only once because case 1 moves checkBoxBackup. Reading them
			// after that would save the moved position and break the restore in cases 2 and 3.
			if (checkBoxBackupTop == 0)
			{
				checkBoxInsertAsFormulaTop = checkBoxInsertAsFormula.Top;
				checkBoxBackupTop = checkBoxBackup.Top;
			}

			this.ProcessAction = ProcessAction.ExtractText;

			switch (index)
			{
				case 0:
					break;
				case 1:
					this.ProcessAction = ProcessAction.ExtractText;
					panelCountCharacters.Visible = false;
					panelExtractString.Visible = true;

					panelCaseSensitivity.Visible = true;
					panelDisplayedText.Visible = true;

					checkBoxInsertAsFormula.Visible = false;
					checkBoxBackup.Top = checkBoxInsertAsFormula.Top;
					break;
				case 2:
					this.ProcessAction = ProcessAction.CountCharacters;
					panelExtractString.Visible = false;
					panelCountCharacters.Visible = true;

					panelCaseSensitivity.Visible = false;
					panelDisplayedText.Visible = false;
					// Reads the stored options. If the stored choice was word counting, it checks
					// count characters instead, so mode 2 does not open on the word radio.
					adxExtractTextRegistry regOptions = new adxExtractTextRegistry();
					if (regOptions.checkCountWordsChecked)
					{
						radioCountCharacters.Checked = true;
					}

					checkBoxInsertAsFormula.Visible = true;
					checkBoxInsertAsFormula.Top = checkBoxInsertAsFormulaTop;
					checkBoxBackup.Top = checkBoxBackupTop;
					break;
				case 3:
					this.ProcessAction = ProcessAction.CountWords;
					panelExtractString.Visible = false;
					panelCountCharacters.Visible = true;

					panelCaseSensitivity.Visible = false;
					panelDisplayedText.Visible = false;

					radioCountWords.Checked = true;

					checkBoxInsertAsFormula.Visible = true;
					checkBoxInsertAsFormula.Top = checkBoxInsertAsFormulaTop;
					checkBoxBackup.Top = checkBoxBackupTop;
					break;
			}
			// The panel visibility has just changed, so the owner's scroll area and this panel's
			// layout are refreshed. updateControls then sets the title, the icon and the button
			// for the new mode.
			owner.UpdateAutoScrollSize();
			on_SizeChanged(this, EventArgs.Empty);
			updateControls();
		}
		#endregion

		/// <summary>
		/// 338 by 900 pixels, scaled to the current DPI.
		/// </summary>
		internal override System.Drawing.Size DpiDefaultSize
		{
			get
			{
				return new System.Drawing.Size(DPIUtils.GetDPISize(DPI, 338), DPIUtils.GetDPISize(DPI, 900));
			}
		}

		public ExtractText()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Both option panels start hidden until SetFastForm picks one. Captions are set before
		/// updateControls computes the title. LoadSettings(null) reads the registry itself rather
		/// than using its argument.
		/// </summary>
		public ExtractText(DataManagerControl template)
			: base(template, ProcessAction.ExtractText)
		{
			InitializeComponent();
			// Automatic workbook backup is offered only when the add-in manager and the AutoBackup
			// settings both have it enabled.
			checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;

			panelCountCharacters.Visible = false;
			panelExtractString.Visible = false;

			applyLanguage();
			updateControls();

			DPIUtils.RelocateDPIManually(this, true);
			LoadSettings(null);
			AutoBackup.OnAutoBackupSettingsChanged += OnAutoBackupSettingsChanged;
		}

		/// <summary>
		/// Runs when the backup settings change. It re-reads the enable state and reloads the
		/// backup action from the stored options.
		/// </summary>
		private void OnAutoBackupSettingsChanged()
		{
			checkBoxBackup.EnableWorkbookAutoBackup = AutoBackup.Enabled;
			checkBoxBackup.Action = new adxExtractTextRegistry().ExtractTextBackupAction;
		}

		#region " TabPanel override "

		internal override string HelpTopic
		{
			get
			{
				// The help topic follows the visible panel, so both counting modes share one
				// topic.
				return panelCountCharacters.Visible ? Localization.strings.CountCharactersHelpTopic : Localization.strings.ExtractTextHelpTopic;
			}
		}

		internal override string TabName
		{
			get
			{
				// Any action other than ExtractText is a counting mode; the word radio then
				// chooses between the words and characters tab names.
				if (this.ProcessAction != ProcessAction.ExtractText)
				{
					return radioCountWords.Checked ? Localization.ui.CountWordsTabName : Localization.ui.CountCharactersTabName;
				}
				return Localization.ui.ExtractTextTabName;
			}
		}

		internal override System.Drawing.Icon TabIcon
		{
			get
			{
				// Creates a new 16-pixel icon, scaled to DPI, on every read. updateControls reads
				// it each time it runs.
				if (this.ProcessAction != ProcessAction.ExtractText)
				{
					return radioCountWords.Checked
						? new System.Drawing.Icon(AddinImages.count_words_all_16_64, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI))
						: new System.Drawing.Icon(AddinImages.count_characters_all_16_64, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
				}

				return new System.Drawing.Icon(AddinImages.extract_text_all_16_64, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
			}
		}

		/// <summary>
		/// Gives the extract button and the backup checkbox to the owner for layout. Focus goes to
		/// the button when it is enabled. Otherwise it goes to the before-text or after-text combo
		/// whose radio is checked, since an empty combo is one thing that disables the button.
		/// </summary>
		internal override void SetActionButton()
		{
			if (owner == null)
			{
				return;
			}

			ChangeSizes();

			owner.ActionButton = buttonExtract;
			owner.ActionButtonParent = panelBottom;
			owner.ControlBeforeActionButtonOnLeft = true;
			owner.ControlBeforeActionButton = checkBoxBackup;

			if (buttonExtract.Enabled)
			{
				buttonExtract.Focus();
			}
			else
			{
				if (radioBeforeText.Checked)
					comboBoxBeforeText.Focus();
				if (radioAfterText.Checked)
					comboBoxAfterText.Focus();
			}
		}

		#endregion


		#region "Save and restore settings"

		/// <summary>
		/// SaveSettings does nothing while this is true, so half-restored controls are not written
		/// back during LoadSettings.
		/// </summary>
		bool loadSettingsInProgress = false;

		/// <summary>
		/// Adds the current text of five combos to their histories, then copies all control state
		/// into a new adxExtractTextRegistry. The regOptions argument is not used.
		/// </summary>
		internal override void SaveSettings(adxRegistry regOptions)
		{
			if (loadSettingsInProgress)
			{
				return;
			}

			// Only non-empty text that is not already listed is added. The list is trimmed from
			// the end while Count exceeds MaxListItemsHistory, then the text goes in at the front.
			// If the limit were 10 and 12 items were stored, trimming would leave 10 and the
			// insert would make 11.
			if (!string.IsNullOrEmpty(comboBoxFollowingCharacters.Text) && !comboBoxFollowingCharacters.Items.Contains(comboBoxFollowingCharacters.Text))
			{
				while (comboBoxFollowingCharacters.Items.Count > ExtractTextConsts.MaxListItemsHistory)
				{
					comboBoxFollowingCharacters.Items.RemoveAt(comboBoxFollowingCharacters.Items.Count - 1);
				}

				comboBoxFollowingCharacters.Items.Insert(0, comboBoxFollowingCharacters.Text);
			}

			if (!string.IsNullOrEmpty(comboBoxBeforeText.Text) && !comboBoxBeforeText.Items.Contains(comboBoxBeforeText.Text))
			{
				while (comboBoxBeforeText.Items.Count > ExtractTextConsts.MaxListItemsHistory)
				{
					comboBoxBeforeText.Items.RemoveAt(comboBoxBeforeText.Items.Count - 1);
				}

				comboBoxBeforeText.Items.Insert(0, comboBoxBeforeText.Text);
			}

			if (!string.IsNullOrEmpty(comboBoxAfterText.Text) && !comboBoxAfterText.Items.Contains(comboBoxAfterText.Text))
			{
				while (comboBoxAfterText.Items.Count > ExtractTextConsts.MaxListItemsHistory)
				{
					comboBoxAfterText.Items.RemoveAt(comboBoxAfterText.Items.Count - 1);
				}

				comboBoxAfterText.Items.Insert(0, comboBoxAfterText.Text);
			}

			if (!string.IsNullOrEmpty(comboBoxFirstDelimiter.Text) && !comboBoxFirstDelimiter.Items.Contains(comboBoxFirstDelimiter.Text))
			{
				while (comboBoxFirstDelimiter.Items.Count > ExtractTextConsts.MaxListItemsHistory)
				{
					comboBoxFirstDelimiter.Items.RemoveAt(comboBoxFirstDelimiter.Items.Count - 1);
				}

				comboBoxFirstDelimiter.Items.Insert(0, comboBoxFirstDelimiter.Text);
			}

			if (!string.IsNullOrEmpty(comboBoxLastDelimiter.Text) && !comboBoxLastDelimiter.Items.Contains(comboBoxLastDelimiter.Text))
			{
				while (comboBoxLastDelimiter.Items.Count > ExtractTextConsts.MaxListItemsHistory)
				{
					comboBoxLastDelimiter.Items.RemoveAt(comboBoxLastDelimiter.Items.Count - 1);
				}

				comboBoxLastDelimiter.Items.Insert(0, comboBoxLastDelimiter.Text);
			}

			// The following-characters value is stored as its Symbols joined without a separator
			// and then formatted by ExtractTextUtils.
			adxExtractTextRegistry regOptions_new = new adxExtractTextRegistry
			{
				checkCountCharactersChecked = radioCountCharacters.Checked,
				cbFollowingCharactersText = ExtractTextUtils.GetFormattedDelimitersStr(string.Join(string.Empty, comboBoxFollowingCharacters.Symbols.ToArray())),
				cbFollowingCharactersItems = ExtractTextUtils.DelimeterComboboxItemsToArray(comboBoxFollowingCharacters),
				checkCountTheFollowingCharactersChecked = radioCountTheFollowingCharacters.Checked,
				CountCharactersCaseSensitive = chbСaseSensitive.Checked,
				checkCountWordsChecked = radioCountWords.Checked,
				checkFirstCharactersStartChecked = radioFirstCharactersStart.Checked,
				edFirstCharactersCount = Convert.ToInt32(spinnerFirstCharactersCount.Value),
				checkLastCharactersStartChecked = radioLastCharactersStart.Checked,
				edLastCharactersCount = Convert.ToInt32(spinnerLastCharactersCount.Value),
				checkExtractAtPositionStartChecked = radioExtractAtPositionLabel.Checked,
				edExtractAtPositionStarting = Convert.ToInt32(spinnerExtractAtPositionStarting.Value),
				edExtractAtPositionCount = Convert.ToInt32(spinnerExtractAtPositionCount.Value),
				cbBeforeTextText = comboBoxBeforeText.Text,
				checkBeforeTextChecked = radioBeforeText.Checked,
				cbBeforeTextItems = ExtractTextUtils.ComboboxItemsToArray(comboBoxBeforeText),
				cbAfterTextText = comboBoxAfterText.Text,
				checkAfterTextChecked = radioAfterText.Checked,
				cbAfterTextItems = ExtractTextUtils.ComboboxItemsToArray(comboBoxAfterText),
				checkExtractTextBetweenDelimitersChecked = radioExtractText.Checked,
				comboBoxFirstDelimiterText = comboBoxFirstDelimiter.Text,
				comboBoxFirstDelimiterItems = ExtractTextUtils.ComboboxItemsToArray(comboBoxFirstDelimiter),
				comboBoxLastDelimiterText = comboBoxLastDelimiter.Text,
				comboBoxLastDelimiterItems = ExtractTextUtils.ComboboxItemsToArray(comboBoxLastDelimiter),
				checkBoxIncludingDelimitersChecked = checkBoxIncludingDelimiters.Checked,
			};

			// A disabled case checkbox has been forced off by SetCheckboxCaseSensitive, so the
			// remembered state is saved in place of its shown state.
			regOptions_new.ExtractTextCaseSensitiveChecked = checkBoxCaseSensitive.Enabled ? checkBoxCaseSensitive.Checked : oldCheckBoxCaseSensitiveChecked;

			regOptions_new.checkExtractNumbersChecked = radioExtractNumbers.Checked;
			regOptions_new.checkInsertAsFormulaChecked = checkBoxInsertAsFormula.Checked;

			regOptions_new.ExtractTextBackupChecked = checkBoxBackup.Checked;
			regOptions_new.ExtractTextBackupAction = checkBoxBackup.Action;

			regOptions_new.HandleDisplayedTextExtract = radioDisplayedText.Checked;

			// Processing mode is stored as 0 for values, 1 for values with a formula result, and 2
			// for displayed text. If none is checked it falls back to 0, and LoadSettings reverses
			// this mapping.
			int extractTextProcessVal;
			if (radioCellValues.Checked)
			{
				extractTextProcessVal = 0;
			}
			else if (radioCellValuesResultAsFormula.Checked)
			{
				extractTextProcessVal = 1;
			}
			else if (radioDisplayedText.Checked)
			{
				extractTextProcessVal = 2;
			}
			else
			{
				extractTextProcessVal = 0;
			}

			regOptions_new.extractTextProcess = extractTextProcessVal;
		}

		/// <summary>
		/// Restores every control from a fresh adxExtractTextRegistry and ignores its argument. The
		/// try/finally makes sure loadSettingsInProgress is cleared even if a stored value throws.
		/// </summary>
		internal override void LoadSettings(adxRegistry regOptions)
		{
			loadSettingsInProgress = true;

			try
			{
				adxExtractTextRegistry regOptions_new = new adxExtractTextRegistry();

				radioCountCharacters.Checked = regOptions_new.checkCountCharactersChecked;
				radioCountTheFollowingCharacters.Checked = regOptions_new.checkCountTheFollowingCharactersChecked;
				string[] cbFollowingCharactersItems = null;
				// Empty entries are dropped. The list and its text are replaced only when
				// something is left, so an empty stored history keeps the items defined in the
				// designer.
				if (regOptions_new.cbFollowingCharactersItems != null)
				{
					cbFollowingCharactersItems = regOptions_new.cbFollowingCharactersItems.Where(x => !string.IsNullOrEmpty(x)).ToArray();
				}
				
				if (cbFollowingCharactersItems != null && cbFollowingCharactersItems.Length > 0)
				{
					comboBoxFollowingCharacters.Items.Clear();
					comboBoxFollowingCharacters.Items.AddRange(cbFollowingCharactersItems);
					if (comboBoxFollowingCharacters.Items.Count > 0)
					{
						comboBoxFollowingCharacters.Text = regOptions_new.cbFollowingCharactersText;
					}
				}

				chbСaseSensitive.Checked = regOptions_new.CountCharactersCaseSensitive;
				radioCountWords.Checked = regOptions_new.checkCountWordsChecked;
				radioFirstCharactersStart.Checked = regOptions_new.checkFirstCharactersStartChecked;
				spinnerFirstCharactersCount.Value = regOptions_new.edFirstCharactersCount;
				radioLastCharactersStart.Checked = regOptions_new.checkLastCharactersStartChecked;
				spinnerLastCharactersCount.Value = regOptions_new.edLastCharactersCount;
				radioExtractAtPositionLabel.Checked = regOptions_new.checkExtractAtPositionStartChecked;
				// These spinners are restored through Text, while the first and last count
				// spinners take Value directly.
				spinnerExtractAtPositionStarting.Text = regOptions_new.edExtractAtPositionStarting.ToString();
				spinnerExtractAtPositionCount.Text = regOptions_new.edExtractAtPositionCount.ToString();
				comboBoxBeforeText.Text = regOptions_new.cbBeforeTextText;
				radioBeforeText.Checked = regOptions_new.checkBeforeTextChecked;
				// Text is restored before the items, and the items are replaced only when a stored
				// array exists.
				if (regOptions_new.cbBeforeTextItems != null)
				{
					comboBoxBeforeText.Items.Clear();
					comboBoxBeforeText.Items.AddRange(regOptions_new.cbBeforeTextItems);
				}

				comboBoxAfterText.Text = regOptions_new.cbAfterTextText;
				radioAfterText.Checked = regOptions_new.checkAfterTextChecked;
				if (regOptions_new.cbAfterTextItems != null)
				{
					comboBoxAfterText.Items.Clear();
					comboBoxAfterText.Items.AddRange(regOptions_new.cbAfterTextItems);
				}

				radioExtractText.Checked = regOptions_new.checkExtractTextBetweenDelimitersChecked;
				comboBoxFirstDelimiter.Text = regOptions_new.comboBoxFirstDelimiterText;
				if (regOptions_new.comboBoxFirstDelimiterItems != null)
				{
					comboBoxFirstDelimiter.Items.Clear();
					comboBoxFirstDelimiter.Items.AddRange(regOptions_new.comboBoxFirstDelimiterItems);
				}

				comboBoxLastDelimiter.Text = regOptions_new.comboBoxLastDelimiterText;
				if (regOptions_new.comboBoxLastDelimiterItems != null)
				{
					comboBoxLastDelimiter.Items.Clear();
					comboBoxLastDelimiter.Items.AddRange(regOptions_new.comboBoxLastDelimiterItems);
				}

				checkBoxIncludingDelimiters.Checked = regOptions_new.checkBoxIncludingDelimitersChecked;
				radioExtractNumbers.Checked = regOptions_new.checkExtractNumbersChecked;
				// The remembered case state is loaded first. SetCheckboxCaseSensitive then either
				// shows it, in the before, after and between modes, or disables and clears the
				// checkbox.
				oldCheckBoxCaseSensitiveChecked = regOptions_new.ExtractTextCaseSensitiveChecked;
				SetCheckboxCaseSensitive();
				checkBoxInsertAsFormula.Checked = regOptions_new.checkInsertAsFormulaChecked;

				checkBoxBackup.Checked = regOptions_new.ExtractTextBackupChecked;
				checkBoxBackup.Action = regOptions_new.ExtractTextBackupAction;

				// A stored value of 2 checks only radioDisplayedText. A value outside 0 to 2 sets
				// all three radios to false.
				int extractTextProcessVal = regOptions_new.extractTextProcess;
				radioCellValues.Checked = extractTextProcessVal == 0;
				radioCellValuesResultAsFormula.Checked = extractTextProcessVal == 1;
				radioDisplayedText.Checked = extractTextProcessVal == 2;
			}
			finally
			{
				loadSettingsInProgress = false;
			}
		}

		#endregion


		#region " = other = "

		/// <summary>
		/// Focuses the action button only when it is enabled.
		/// </summary>
		internal override void ShownFocus()
		{
			if (buttonExtract.Enabled)
				buttonExtract.Focus();
		}

		/// <summary>
		/// Enables each editor only while its radio is checked and updates the owner window's title
		/// and icon. It also leaves the extract button disabled whenever the chosen mode needs text
		/// that is empty. If no radio in the visible panel is checked, it checks a default one.
		/// </summary>
		private void updateControls()
		{
			labelFirstCharactersEnd.Text = (spinnerFirstCharactersCount.Value > 1) ? Localization.uiExtractText.labelFirstCharactersEndText_More : Localization.uiExtractText.labelFirstCharactersEndText_One;
			labelLastCharactersEnd.Text = (spinnerLastCharactersCount.Value > 1) ? Localization.uiExtractText.labelLastCharactersEndText_More : Localization.uiExtractText.labelLastCharactersEndText_One;
			comboBoxFollowingCharacters.Enabled = radioCountTheFollowingCharacters.Checked;
			chbСaseSensitive.Enabled = radioCountTheFollowingCharacters.Checked;
			spinnerFirstCharactersCount.Enabled = radioFirstCharactersStart.Checked;
			spinnerLastCharactersCount.Enabled = radioLastCharactersStart.Checked;
			spinnerExtractAtPositionStarting.Enabled = radioExtractAtPositionLabel.Checked;
			spinnerExtractAtPositionCount.Enabled = radioExtractAtPositionLabel.Checked;
			comboBoxBeforeText.Enabled = radioBeforeText.Checked;
			comboBoxAfterText.Enabled = radioAfterText.Checked;
			comboBoxFirstDelimiter.Enabled = radioExtractText.Checked;
			comboBoxLastDelimiter.Enabled = radioExtractText.Checked;
			checkBoxIncludingDelimiters.Enabled = radioExtractText.Checked;


			// The button caption is the same single string for every mode.
			buttonExtract.Text = Localization.uiExtractText.btnText_Count_1;
			((ObroVik.Extensions.ADXForm)owner.owner).Text = this.TabName;
			((ObroVik.Extensions.ADXForm)owner.owner).Icon = new System.Drawing.Icon(TabIcon, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));

			bool enabled = true;

			if (panelCountCharacters.Visible)
			{
				if (radioCountTheFollowingCharacters.Checked)
				{
					if (string.IsNullOrEmpty(comboBoxFollowingCharacters.Text))
					{
						enabled = false;
					}
				}

				// Checking the default radio raises its CheckedChanged, which is wired to
				// onRadio_CheckedChanged and so calls this method again.
				if (!radioCountCharacters.Checked && !radioCountTheFollowingCharacters.Checked && !radioCountWords.Checked)
				{
					radioCountCharacters.Checked = true;
				}
			}

			if (panelExtractString.Visible)
			{
				if (radioBeforeText.Checked)
				{
					if (string.IsNullOrEmpty(comboBoxBeforeText.Text))
					{
						enabled = false;
					}
				}

				if (radioAfterText.Checked)
				{
					if (string.IsNullOrEmpty(comboBoxAfterText.Text))
					{
						enabled = false;
					}
				}

				if (radioExtractText.Checked)
				{
					if (string.IsNullOrEmpty(comboBoxFirstDelimiter.Text) || string.IsNullOrEmpty(comboBoxLastDelimiter.Text))
					{
						enabled = false;
					}
				}

				// Every extract radio is tested. If none is checked, the first-characters radio
				// becomes the default, as the designer also sets it.
				if (!radioFirstCharactersStart.Checked && !radioLastCharactersStart.Checked
					&& !radioExtractAtPositionLabel.Checked && !radioBeforeText.Checked
					&& !radioAfterText.Checked && !radioExtractText.Checked
					&& !radioExtractNumbers.Checked)
				{
					radioFirstCharactersStart.Checked = true;
				}
			}

			// The case checkbox is managed only while its panel is shown, which SetFastForm does
			// only in extract mode.
			if (panelCaseSensitivity.Visible)
			{
				SetCheckboxCaseSensitive();
			}

			// For example, with the between radio checked and only the first delimiter filled in,
			// the button stays disabled.
			buttonExtract.Enabled = enabled;
		}

		/// <summary>
		/// Enables the case checkbox only for the before-text, after-text and between-delimiters
		/// modes. On re-entry it restores the remembered state. On leaving those modes it saves the
		/// state and clears the box; the Enabled test means that step runs only on the first call,
		/// so later calls do not overwrite the saved value with false.
		/// </summary>
		private void SetCheckboxCaseSensitive()
		{
			if (radioBeforeText.Checked || radioAfterText.Checked || radioExtractText.Checked)
			{
				checkBoxCaseSensitive.Enabled = true;
				panelCaseSensitivity.TabStop = true;
				checkBoxCaseSensitive.Checked = oldCheckBoxCaseSensitiveChecked;
			}
			else
			{
				if (checkBoxCaseSensitive.Enabled)
				{
					checkBoxCaseSensitive.Enabled = false;
					panelCaseSensitivity.TabStop = false;
					oldCheckBoxCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
					checkBoxCaseSensitive.Checked = false;
				}
			}
		}

		#endregion
		/// <summary>
		/// Both character-counting radios map to CountCharacters. The click handler passes this
		/// action to the backup call.
		/// </summary>
		private ProcessAction GetCurrentProcessAction()
		{
			if (panelCountCharacters.Visible)
			{
				if (radioCountCharacters.Checked)
				{
					return ProcessAction.CountCharacters;
				}
				else if (radioCountTheFollowingCharacters.Checked)
				{
					return ProcessAction.CountCharacters;
				}
				else if (radioCountWords.Checked)
				{
					return ProcessAction.CountWords;
				}
			}

			return ProcessAction.ExtractText;
		}

		/// <summary>
		/// Builds the algorithm from the checked radio in the visible panel, with the counting
		/// panel tested first. It returns null when neither panel shows a checked radio, and
		/// processDataThread stops early on null.
		/// </summary>
		private AlgoritmBase GetCurrentSelectedAlgoritm()
		{
			if (panelCountCharacters.Visible)
			{
				if (radioCountCharacters.Checked)
				{
					return new CountCharactersAlgoritm();
				}
				else if (radioCountTheFollowingCharacters.Checked)
				{
					// The case flag here comes from chbСaseSensitive, the counting panel's own
					// checkbox, not from checkBoxCaseSensitive.
					return new CountFollowingCharacters(GetFollowingCharacters(), chbСaseSensitive.Checked);
				}
				else if (radioCountWords.Checked)
				{
					return new CountWordsAlgoritm();
				}
			}
			if (panelExtractString.Visible)
			{
				if (radioFirstCharactersStart.Checked)
				{
					return new ExtractFirstCharactersAlgoritm(GetFirstCharactersCount());
				}
				else if (radioLastCharactersStart.Checked)
				{
					return new ExtractLastCharactersAlgoritm(GetLastCharactersCount());
				}
				else if (radioBeforeText.Checked)
				{
					return new ExtractBeforeTextAlgoritm(GetBeforeText(), GetCaseSensitive());
				}
				else if (radioAfterText.Checked)
				{
					return new ExtractAfterTextAlgoritm(GetAfterText(), GetCaseSensitive());
				}
				else if (radioExtractNumbers.Checked)
				{
					return new ExtractNumbersAlgoritm();
				}
				else if (radioExtractAtPositionLabel.Checked)
				{
					return new ExtractTextAtPositionAlgoritm(GetExtractAtPositionStarting(), GetExtractAtPositionCount());
				}
				else if (radioExtractText.Checked)
				{
					return new ExtractTextBetweenDelimitersAlgoritm(GetBeginDelimiter(), 
						GetEndDelimiter(), GetIncludingDelimiters(), GetCaseSensitive());
				}
			}

			return null;
		}

		/// <summary>
		/// Joins the combo's Symbols without a separator; the symbols "a" and "b" give "ab".
		/// </summary>
		private string GetFollowingCharacters()
		{
			return string.Join(string.Empty, comboBoxFollowingCharacters.Symbols.ToArray());
		}

		/// <summary>
		/// The spinners allow no decimals and keep values between 1 and 32767, so the conversion to
		/// int is exact.
		/// </summary>
		private int GetFirstCharactersCount()
		{
			return Convert.ToInt32(spinnerFirstCharactersCount.Value);
		}

		private int GetLastCharactersCount()
		{
			return Convert.ToInt32(spinnerLastCharactersCount.Value);
		}


		private string GetBeforeText()
		{
			return comboBoxBeforeText.Text;
		}

		private string GetAfterText()
		{
			return comboBoxAfterText.Text;
		}

		private int GetExtractAtPositionCount()
		{
			return Convert.ToInt32(spinnerExtractAtPositionCount.Value);
		}

		private int GetExtractAtPositionStarting()
		{
			return Convert.ToInt32(spinnerExtractAtPositionStarting.Value);
		}

		private string GetBeginDelimiter()
		{
			return comboBoxFirstDelimiter.Text;
		}

		private string GetEndDelimiter()
		{
			return comboBoxLastDelimiter.Text;
		}

		private bool GetIncludingDelimiters()
		{
			return checkBoxIncludingDelimiters.Checked;
		}

		/// <summary>
		/// Reads false whenever the checkbox has been disabled, because SetCheckboxCaseSensitive
		/// clears it then.
		/// </summary>
		private bool GetCaseSensitive()
		{
			return checkBoxCaseSensitive.Checked;
		}

		/// <summary>
		/// Radio, spinner and combo events all send the user back to updateControls, so the button
		/// and editors follow every edit.
		/// </summary>
		private void onRadio_CheckedChanged(object sender, EventArgs e)
		{
			updateControls();
		}

		private void onSpinner_ValueChanged(object sender, EventArgs e)
		{
			updateControls();
		}

		private void commonComboBox_TextChanging(object sender, TextChangingEventArgs e)
		{
			updateControls();
		}

		private void onComboBoxFollowingCharacters_TextChanged(object sender, EventArgs e)
		{
			updateControls();
		}

		#region " btn "

		/// <summary>
		/// The inProgress guard ignores repeated clicks. The selection controller is disabled for
		/// the run and re-enabled in the finally block. The range is checked and released before
		/// the backup and the progress dialog run.
		/// </summary>
		private void onButtonExtract_Click(object sender, EventArgs e)
		{
			if (inProgress)
				return;

			Range range = null;
			bool hasMultipleCells = true;

			// Displayed-text processing applies only to extraction. In the counting modes it is
			// always off.
			if (this.ProcessAction == ProcessAction.ExtractText)
			{
				isHandleDisplayedText = radioDisplayedText.Checked;
			}
			else
			{
				isHandleDisplayedText = false;
			}

			try
			{
				inProgress = true;
				owner.selectRangeController.Enabled = false;

				try
				{
					try
					{
						// If reading the range throws, the user gets the invalid-range warning. A
						// null range gets the first-column warning instead.
						range = owner.selectRangeControllerItem.GetDataRange();
					}
					catch
					{
						ObroVik.AddIns.Common.Messages.ShowWarning(TabIcon, Templates.Localization.messages.WarningSelectValidRange, this.TabName);
						return;
					}

					if (range == null)
					{
						ObroVik.AddIns.Common.Messages.ShowWarning(TabIcon, Localization.messages.MakeSureThatFirstSelectedColumnContainsData, this.TabName);
						return;
					}

					// The UDF notice appears only when the chosen algorithm yields an add-in
					// formula, insert-as-formula is ticked and the registry flag is still set.
					// Ticking the do-not-show option clears the flag.
					if (GetCurrentSelectedAlgoritm().IsIxnenexUDF() && checkBoxInsertAsFormula.Checked && AddinManager.Getinstance().Reg.AlwaysAskAboutInsertUDFFormulasCountCharacters)
					{
						bool bln = false;
						Messages.ShowInformation(TabIcon, Localization.messages.msgResultIsCustomUDF1, this.TabName, System.Windows.Forms.MessageBoxButtons.OK, Templates.Localization.ui.DoNotShowThisMessageAgain, ref bln);
						AddinManager.Getinstance().Reg.AlwaysAskAboutInsertUDFFormulasCountCharacters = !bln;
					}

					// Despite its name, this is true only for more than 500 cells: 500 gives false
					// and 501 gives true. It is passed to DialogExecuteThread.
					hasMultipleCells = range.CellsCount() > 500;

					var firstColumnUsedRangeAddress = range.GetLocalAddress();

					bool checkConditions = true;
					// The precondition checks run with Excel events disabled. Displayed-text runs
					// also need PersistXmlRequirements to allow the selected range.
					adxExcelUtils.RunWithDisabledEvents(() =>
					{
						checkConditions = ExtractTextUtils.CheckConditionBeforeRun(firstColumnUsedRangeAddress, this.TabName, TabIcon);
						if (checkConditions && isHandleDisplayedText)
						{
							checkConditions = !PersistXmlRequirements.IsStartForbidden(owner.selectRangeControllerItem.SelectedRange.GetRange(), this.TabName, TabIcon);
						}
					});

					if (!checkConditions)
					{
						return;
					}
				}
				finally
				{
					// очень важно
					if (range != null)
					{
						// The COM range used for the checks is released on every exit, including
						// the early returns above. processDataThread fetches its own range again.
						Marshal.ReleaseComObject(range);
					}

					range = null;
				}

				adxUtils.WriteLine("@@@  after CheckConditionBeforeRun");

				// Messages from the previous run are cleared so they are not shown again.
				lastError = null;

				ProcessAction lastRunAction = GetCurrentProcessAction();
				// If the backup step returns false, the run stops before any sheet change.
				if (!owner.BackupWorksheetCall(lastRunAction, checkBoxBackup))
				{
					return;
				}

				CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.ExtractText);
				resultMessage = string.Empty;
				// Runs processDataThread in the progress dialog with the large-range flag, the
				// displayed-text flag and the tab title.
				Templates.ProgressForm.DialogExecuteThread(processDataThread, hasMultipleCells, this.isHandleDisplayedText, TabName);
				CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.ExtractText);
			}
			catch (Exception err)
			{
				AddinManager.Logger.AddException("onButtonExtract_Click", err);	
			}
			finally
			{
				owner.selectRangeController.Enabled = true;
				// Posts msgId to thisHandle after every run, including aborted and failed ones.
				NativeMethods.WinAPI.PostMessage(thisHandle, msgId, IntPtr.Zero, IntPtr.Zero);
			}

			// Reached only when the try block finishes or its exception is caught. The early
			// returns above skip these messages and the run statistic.
			if (!string.IsNullOrEmpty(resultMessage))
				Messages.ShowInformation(TabIcon, resultMessage, TabName);

			if (!string.IsNullOrEmpty(lastError))
				Messages.ShowInformation(TabIcon, lastError, TabName);

			global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.ExtractText, global::AddIns.Templates.Statistic.IncreaseType.Run);
		}
		#endregion


		#region Job ahead!
		/// <summary>
		/// Worker run by the progress dialog. It expects a bool in e.DataObj, narrows the selection
		/// to visible cells, and switches off screen updating, events and automatic calculation.
		/// Each area is then transformed cell by cell and pasted, and the Excel settings are
		/// restored in finally.
		/// </summary>
		void processDataThread(Templates.ProgressValueArgs e)
		{
			e.position = 0;
			e.MaxValue = 100;
			this.isHandleDisplayedText = (bool)e.DataObj;

			AlgoritmBase algoritm = GetCurrentSelectedAlgoritm();

			if (algoritm == null)
			{
				return;
			}

			Range range = null;
			Range firstColumnUsedRange = null;

			// The current Excel application state is saved here, so the finally block can restore
			// it even when processing throws.
			bool oldScreenUpdating = adxExcelUtils.Application.excelApp.ScreenUpdating;
			bool oldEventsSetted = adxExcelUtils.Application.excelApp.EnableEvents;
			XlCalculation originalCalc = adxExcelUtils.Application.excelApp.Calculation;

			try
			{
				range = owner.selectRangeControllerItem.GetDataRange();
				
				// A lone cell is used as is, because in Excel SpecialCells on a single cell
				// applies to the whole used range. Larger selections are reduced to their visible
				// cells.
				if (range.IsSingleCellRange())
				{
					firstColumnUsedRange = range.Offset[0];
				}
				else
				{
					firstColumnUsedRange = range.SpecialCells(XlCellType.xlCellTypeVisible,
						XlSpecialCellsValue.xlErrors | XlSpecialCellsValue.xlLogical | XlSpecialCellsValue.xlNumbers | XlSpecialCellsValue.xlTextValues);
				}

				adxExcelUtils.Application.excelApp.ScreenUpdating = false;
				adxExcelUtils.Application.excelApp.EnableEvents = false;
				adxExcelUtils.Application.excelApp.Calculation = XlCalculation.xlCalculationManual;

				// Reset once per run. PasteResult then inserts the result column for the first
				// area with data and reuses it for the later areas.
				resultColumnInserted = false;
				ExtractTextUtils.ProcessRangeAreas(firstColumnUsedRange,
					delegate (int areasCount, int areaNum, int rowsCount, int columnsCount,
					int row, int column, ref Range area, ref bool breakProcessRangeAreas)
				{
					// Cancelling stops the loop over areas. The rest of this delegate still runs
					// for the current area, and the cancel message is set below.
					if (e.Cancel)
						breakProcessRangeAreas = true;

					// With several areas, the progress text names the current area, for example
					// area 2 of 3.
					if (areasCount > 1) // нужно выводить сообщение о том, каую колонку обрабатываем
					{
						e.position = 0;
						e.MaxValue = 100;
						e.Text = string.Format(Localization.uiExtractText.progressTextAreaOfProcessing_2, areaNum, areasCount);
					}

					object arrayValues = ExtractTextUtils.ProcessArrayValues(area, isHandleDisplayedText,
						delegate
						{
							e.position = 0;
							e.MaxValue = 100;
							if (areasCount > 1)
							{
								e.Text = string.Format(Localization.uiExtractText.progressPrepareArea, areaNum, areasCount);
							}
							else
							{
								e.Text = Localization.uiExtractText.progressPrepareData;
							}
						},
						delegate (int prepareAreasCount, int prepareAreasNum, ref bool breakPrepareProcess)
						{
							// Shows preparation progress as a percentage: part 3 of 4 gives 75.
							// The bar only moves forward.
							int prepareProgress = 100 * prepareAreasNum / prepareAreasCount;
							if (prepareProgress > e.position)
							{
								e.UpdatePosition(prepareProgress);
							}
							if (e.Cancel)
							{
								breakPrepareProcess = true;
							}
						},
						delegate
						{
							if (areasCount > 1) // нужно выводить сообщение о том, каую колонку обрабатываем
							{
								e.Text = string.Format(Localization.uiExtractText.progressTextAreaOfProcessing_2, areaNum, areasCount);
							}
							else
							{
								e.Text = Localization.uiExtractText.progressTextProcessing;
							}
							e.Text = Localization.uiExtractText.progressTextProcessing;
							e.position = 0;
							e.MaxValue = 100;
						},
					delegate (int rowsCount2, int columnsCount2, int row2, int column2, bool visible,
						ref object cellValue, ref bool breakProcessArrayValues)
					{
						object psVal = null;
						// The integer scale stops at 98, leaving 99 and 100 for pasting. Row 50 of
						// 200 gives 98*50/200 = 24.
						int progress = 98 * row2 / rowsCount2;
						if (progress > e.position)
						{
							e.UpdatePosition(progress);
						}
						if (e.Cancel)
						{
							breakProcessArrayValues = true;
						}

						// Formula mode stores the algorithm's formula. Value mode turns an empty
						// result into null, so the cell stays blank and PasteResult does not count
						// it as data.
						if (checkBoxInsertAsFormula.Checked)
						{
							psVal = algoritm.ProcessToFormula(cellValue, visible);
						}
						else
						{
							psVal = algoritm.ProcessToValue(cellValue, visible);
							if (psVal != null && psVal.ToString() == string.Empty)
							{
								psVal = null;
							}
						}

						cellValue = psVal;
					});
					

					if (!e.Cancel)
					{
						e.UpdatePosition(99);
						string destinationNumberFormat = algoritm.GetDestinationNumberFormat(checkBoxInsertAsFormula.Checked);

						// Displayed-text extraction writes the results with the text format "@"
						// whatever the algorithm asks for.
						if (ProcessAction == ProcessAction.ExtractText && this.isHandleDisplayedText)
							destinationNumberFormat = "@";

						// Set whenever an area yields no non-empty results or the column insert
						// fails. A later successful area does not clear it.
						if (!PasteResult(area, arrayValues, destinationNumberFormat))
							resultMessage = Localization.messages.msgNoCellsProcessed;

						e.UpdatePosition(100);
					}
					else
					{ // cancel
						resultMessage = Localization.messages.msgCancelByUser;
					}
				});
			}
			catch (Exception err)
			{
				AddinManager.Logger.AddException("Extract Text", err);
			}
			finally
			{
				adxExcelUtils.Application.excelApp.ScreenUpdating = oldScreenUpdating;
				adxExcelUtils.Application.excelApp.EnableEvents = oldEventsSetted;
				adxExcelUtils.Application.excelApp.Calculation = originalCalc;

				if (range != null)
				{
					Marshal.ReleaseComObject(range);
					range = null;
				}

				if (firstColumnUsedRange != null)
				{
					Marshal.ReleaseComObject(firstColumnUsedRange);
					firstColumnUsedRange = null;
				}

				// Settings, including the updated combo histories, are saved after every worker
				// run, whether it completed, was cancelled or failed.
				SaveSettings(null);
			}

			adxUtils.WriteLine("@@@ end processDataThread");
		}

		#endregion

		/// <summary>
		/// True once this run has inserted the result column, so later areas write into that column
		/// without inserting another.
		/// </summary>
		bool resultColumnInserted;

		// Insert and fill result cells only if there data to insert
		bool PasteResult(Range firstSelectionColumn, object arrayValues, string numberFormat)
		{
			// Scans the result array row by row for its first value with non-empty text. The inner
			// break ends the row and the outer loop test ends the scan. A non-null value that is
			// not a 2-D array counts as data.
			bool resultNotify = false;
			if (arrayValues == null)
			{
				resultNotify = false;
			}
			else if (arrayValues is object[,])
			{
				object[,] ar = arrayValues as object[,];
				int lb0 = ar.GetUpperBound(0);
				int lb1 = ar.GetUpperBound(1);

				for (int row = ar.GetLowerBound(0); row <= lb0 && !resultNotify; row++)
				{
					for (int col = ar.GetLowerBound(1); col <= lb1; col++)
					{
						object obj = ar[row, col];
						if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
						{
							resultNotify = true;
							break;
						}
					}
				}
			}
			else if (arrayValues != null)
			{
				resultNotify = true;
			}

			if (!resultNotify)
			{
				return false;
			}

			//insert result column if needed

			Range dest = null;

			try
			{
				// The column is inserted at most once per run. A failure of either kind sets
				// lastError and returns false, and the worker then also sets the no-cells message.
				if (!this.resultColumnInserted)
				{
					try
					{
						firstSelectionColumn.InsertColumns(1);
						this.resultColumnInserted = true;
					}
					catch (COMException)
					{
						this.lastError = Localization.messages.msgWarningCannotAddNewColumns;

						return false;
					}
					catch (Exception)
					{
						this.lastError = Localization.messages.msgWarningCannotAddNewColumns;

						return false;
					}
				}

				// Results go into the column directly to the right of the area. The number format
				// is applied before Formula takes the whole array, so values and formulas arrive
				// already formatted.
				dest = firstSelectionColumn.Offset[0, 1];
				ExtractTextUtils.SetNumberFormat(dest, numberFormat);
				dest.Formula = arrayValues;
				return true;
			}
			finally
			{
				if (dest != null)
				{
					Marshal.ReleaseComObject(dest);
					dest = null;
				}
			}
		}

		#region "Localized controls sizes calculation"

		/// <summary>
		/// Every resize repeats the localized layout.
		/// </summary>
		private void on_SizeChanged(object sender, EventArgs e)
		{
			ChangeSizes();
		}

		/// <summary>
		/// Right-aligns the following-characters combo and the position spinners against the
		/// owner's content width. The before and after combos stretch to the same right indent. The
		/// delimiter row is split around the middle of the content width using the scaled offsets.
		/// </summary>
		internal override void ChangeSizes()
		{
			try
			{
				this.SuspendLayout();

				int left_indent = DPIUtils.GetDefaultPanelRightIndent(DPI);
				int text_indent = DPIUtils.GetDPISize(defaultEditorWidthDiff, DPI);
				int defaultSecondEditorLocation = DPIUtils.GetDPISize(this.defaultSecondEditorLocation, DPI);
				int defaultSecondLabelLocation = DPIUtils.GetDPISize(this.defaultSecondLabelLocation, DPI);

				comboBoxFollowingCharacters.Location = new System.Drawing.Point(owner.ContentWidth - left_indent - comboBoxFollowingCharacters.Width, comboBoxFollowingCharacters.Top);
				comboBoxBeforeText.Size = new System.Drawing.Size(owner.ContentWidth - comboBoxBeforeText.Location.X - left_indent, comboBoxBeforeText.Height);
				comboBoxAfterText.Size = new System.Drawing.Size(owner.ContentWidth - comboBoxAfterText.Location.X - left_indent, comboBoxAfterText.Height);
				spinnerExtractAtPositionStarting.Location = new System.Drawing.Point(owner.ContentWidth - left_indent - spinnerExtractAtPositionStarting.Width, spinnerExtractAtPositionStarting.Top);
				spinnerExtractAtPositionCount.Location = new System.Drawing.Point(owner.ContentWidth - left_indent - spinnerExtractAtPositionCount.Width, spinnerExtractAtPositionCount.Top);
				comboBoxFirstDelimiter.Size = new System.Drawing.Size(owner.ContentWidth / 2 - text_indent, comboBoxFirstDelimiter.Height);
				comboBoxLastDelimiter.Size = new System.Drawing.Size(owner.ContentWidth / 2 - text_indent, comboBoxLastDelimiter.Height);
				labelLastDelimiter.Location = new System.Drawing.Point(owner.ContentWidth / 2 + defaultSecondLabelLocation, labelLastDelimiter.Location.Y);
				comboBoxLastDelimiter.Location = new System.Drawing.Point(owner.ContentWidth / 2 + defaultSecondEditorLocation, comboBoxLastDelimiter.Location.Y);

				if (owner != null) { owner.UpdateAutoScrollSize(); }
			}
			finally
			{
				this.ResumeLayout();
			}
		}
		#endregion

		/// <summary>
		/// Wired to the first and last character-count spinners. It rejects any new value whose
		/// text has more than five characters, such as "123456", and also rejects "0".
		/// </summary>
		private void onSpinner_ValueChanging(object sender, ValueChangingEventArgs e)
		{
			// верхний предел в 5 символов
			if (e.NewValue.ToString().Length > 5)
			{
				e.Cancel = true;
			}

			if (e.NewValue.ToString() == "0")
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The case-sensitive state to restore when a text mode is chosen again. It is kept while
		/// the checkbox is disabled and forced off.
		/// </summary>
		private bool oldCheckBoxCaseSensitiveChecked;

		private void checkBoxCaseSensitive_CheckedChanged(object sender, EventArgs e)
		{
			// Records only user changes made while the checkbox is enabled, so clearing it during
			// disabling does not overwrite the remembered value.
			if (checkBoxCaseSensitive.Enabled)
			{
				oldCheckBoxCaseSensitiveChecked = checkBoxCaseSensitive.Checked;
			}
		}

		/// <summary>
		/// Choosing the formula processing mode ticks insert-as-formula, and leaving it unticks the
		/// box.
		/// </summary>
		private void radioCellValuesResultAsFormula_CheckedChanged(object sender, EventArgs e)
		{
			checkBoxInsertAsFormula.Checked = radioCellValuesResultAsFormula.Checked;
		}
	}
}
