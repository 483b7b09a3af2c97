/*
 * Builds the controls of the Split Table wizard form: six tab pages with hidden tab headers and a
 * bottom panel of navigation buttons, with control events wired to handlers of this partial class.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixnenex.Common.Diagnostics;
using Ixnenex.Common.WinAPI;
using Ixnenex.Common.ExcelUtilities;
using ObroVik.AddIns.AdxControls;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.SplitWorksheetWizard;
using ObroVik.AddIns.Templates.CustomControls;
using Ixnenex.Common.WinForms.Native;
using Ixnenex.Common.ExcelUtilities.Excel.ObroVik.TaskPane;
using ObroVik.AddIns.Templates.CustomControls.CollectionsListView;
using Ixnenex.Common.Model.Data;
using Ixnenex.Common.ExcelUtilities.Excel;
using Ixnenex.Common.Model.XML;
using Ixnenex.XL.Common.WinForms;
using Ixnenex.Common.External;
using Ablc = Ixnenex.Common.ExcelUtilities.Excel.ExcelAppController;
using Ixnenex.XL.Common.Utils;
using MyLinkLabel = ObroVik.AddIns.SplitWorkbook.MyLinkLabel;
using TooltipRes = _TalraRen.ToolBox.Split_Table.TooltipRes;

namespace ObroVik.AddIns.xlSplitTableWizard
{
    using IxneNex.Common;
    using Ixnenex.Common.WinForms.GdipHelpers;

    public partial class swwWizard : AdxHelper.FloatingForm
	{
		#region Init components

		/// <summary>
		/// Stop and Finish share the locations of Cancel and Next and start hidden, so each pair is
		/// swapped by visibility. The range controller binds textBoxRange and checkBoxHasHeader as
		/// the initial range item, and textBoxActionHeader as the header item.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObroVik.AddIns.xlSplitTableWizard.swwWizard));
            this.tabPageFinish = new ObroVik.AddIns.AdxControls.TabPage();
            this.wizardStepControl5 = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelControl1 = new ObroVik.AddIns.AdxControls.Label();
            this.labelRowsCount = new ObroVik.AddIns.AdxControls.Label();
            this.labelFinishMessage = new ObroVik.AddIns.AdxControls.Label();
            this.labelRowsCountLabel = new ObroVik.AddIns.AdxControls.Label();
            this.progressSearch = new System.Windows.Forms.ProgressBar();
            this.panelCurrentSettings = new System.Windows.Forms.Panel();
            this.labelControl34 = new ObroVik.AddIns.AdxControls.Label();
            this.labelSingleRangeKeyColumns = new ObroVik.AddIns.AdxControls.Label();
            this.labelSingleRangeAction = new ObroVik.AddIns.AdxControls.Label();
            this.tabPageSelectTable = new ObroVik.AddIns.AdxControls.TabPage();
            this.wizardStepControl1 = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelSelectDataRange = new ObroVik.AddIns.AdxControls.Label();
            this.labelSplit = new ObroVik.AddIns.AdxControls.Label();
            this.labelRows = new ObroVik.AddIns.AdxControls.Label();
            this.radioByKeyColumns = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioEveryRows = new ObroVik.AddIns.AdxControls.RadioButton();
            this.spinnerRows = new ObroVik.AddIns.AdxControls.Spinner();
            this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
            this.buttonStop = new ObroVik.AddIns.AdxControls.Button();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
            this.buttonFinish = new ObroVik.AddIns.AdxControls.Button();
            this.tabControl = new ObroVik.AddIns.AdxControls.TabControl();
            this.tabScenarious = new ObroVik.AddIns.AdxControls.TabPage();
            this.wizardStepControl6 = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.treeScenarious = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonDeleteScenario = new ObroVik.AddIns.AdxControls.Button();
            this.pictureBoxScenario = new ObroVik.AddIns.AdxControls.PictureBox();
            this.labelSelectScenario = new ObroVik.AddIns.AdxControls.Label();
            this.labelWhatBookUse = new ObroVik.AddIns.AdxControls.Label();
            this.radioUseSavedWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioUseCurrentWorkbook = new ObroVik.AddIns.AdxControls.RadioButton();
            this.tabPageKeyColumns = new ObroVik.AddIns.AdxControls.TabPage();
            this.labelSelectedCountSSR = new ObroVik.AddIns.AdxControls.Label();
            this.table = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnNames = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnFirstRowContent = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnCountIndexCharacters = new ObroVik.AddIns.AdxControls.TableColumn();
            this.checkBoxHasHeader = new ObroVik.AddIns.AdxControls.CheckBoxHeaderRows();
            this.spinnerKeyRows = new ObroVik.AddIns.AdxControls.Spinner();
            this.labelKeyRows = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxKeyRows = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxDontBreakKeyValues = new ObroVik.AddIns.AdxControls.CheckBox();
            this.infoTipDontBreakKeyValues = new ObroVik.AddIns.AdxControls.InfoTip();
            this.wizardStepControl2 = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.tabPageAction = new ObroVik.AddIns.AdxControls.TabPage();
            this.radioMultipleWB = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioNewWB = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioCurrentWB = new ObroVik.AddIns.AdxControls.RadioButton();
            this.wizardStepControl3 = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelActionSplitTo = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxSaveTo = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonBrowse = new ObroVik.AddIns.AdxControls.Button();
            this.labelActionSaveTo = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxOpenFolder = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelOpenFolder = new MyLinkLabel();
            this.tabPageAdditionalOptions = new ObroVik.AddIns.AdxControls.TabPage();
            this.checkBoxTrimSpaces = new ObroVik.AddIns.AdxControls.CheckBox();
            this.radioNumber = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioKeyValues = new ObroVik.AddIns.AdxControls.RadioButton();
            this.wizardStepControl4 = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelHeaderAndFormatting = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxCopyFormats = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelAddText = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxActionHeader = new ObroVik.AddIns.AdxControls.TextBox();
            this.chechBoxActionCopyHeader = new ObroVik.AddIns.AdxControls.CheckBox();
            this.textBoxActionEnd = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxActionBegin = new ObroVik.AddIns.AdxControls.TextBox();
            this.checkBoxActionEnd = new ObroVik.AddIns.AdxControls.CheckBox();
            this.ceckBoxActionBegin = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelActionSaveName = new ObroVik.AddIns.AdxControls.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
            this.buttonSaveScenario = new ObroVik.AddIns.AdxControls.Button();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
            this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.selectRangeControllerItemHeader = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.tabPageFinish.SuspendLayout();
            this.panelCurrentSettings.SuspendLayout();
            this.tabPageSelectTable.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabScenarious.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScenario)).BeginInit();
            this.tabPageKeyColumns.SuspendLayout();
            this.tabPageAction.SuspendLayout();
            this.textBoxSaveTo.SuspendLayout();
            this.tabPageAdditionalOptions.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            
            // Buttons actions
			this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Badge = -1;
            this.buttonBack.BadgeImage = null;
            this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Button;
            this.buttonBack.DisabledBadgeImage = null;
            this.buttonBack.DisabledImage = null;
            this.buttonBack.DisabledImageSprite = null;
            this.buttonBack.DisableTableStyle = false;
            this.buttonBack.Enabled = false;
            this.buttonBack.Image = null;
            this.buttonBack.ImageSprite = null;
            this.buttonBack.Location = new System.Drawing.Point(356, 15);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(78, 24);
            this.buttonBack.TabIndex = 0;
            this.buttonBack.Text = "< &Back";
			this.buttonBack.WithArrow = false;
			this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
			// 
			// buttonStop
			// 
			this.buttonStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStop.Badge = -1;
            this.buttonStop.BadgeImage = null;
            this.buttonStop.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonStop.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Button;
            this.buttonStop.DisabledBadgeImage = null;
            this.buttonStop.DisabledImage = null;
            this.buttonStop.DisabledImageSprite = null;
            this.buttonStop.DisableTableStyle = false;
            this.buttonStop.Image = null;
            this.buttonStop.ImageSprite = null;
            this.buttonStop.Location = new System.Drawing.Point(524, 15);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(78, 24);
			this.buttonStop.TabIndex = 2;
			this.buttonStop.Text = "Stop";
			this.buttonStop.Visible = false;
			this.buttonStop.WithArrow = false;
			this.buttonStop.Click += new System.EventHandler(this.onButtonStop_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Button;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(524, 15);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(78, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.WithArrow = false;
			this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Badge = -1;
            this.buttonNext.BadgeImage = null;
            this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
            this.buttonNext.DisabledBadgeImage = null;
            this.buttonNext.DisabledImage = null;
            this.buttonNext.DisabledImageSprite = null;
            this.buttonNext.DisableTableStyle = false;
            this.buttonNext.Enabled = false;
            this.buttonNext.Image = null;
            this.buttonNext.ImageSprite = null;
            this.buttonNext.Location = new System.Drawing.Point(440, 15);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(78, 24);
			this.buttonNext.TabIndex = 1;
			this.buttonNext.Text = "&Next >";
			this.buttonNext.WithArrow = false;
			this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
			// 
			// buttonFinish
			// 
			this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFinish.Badge = -1;
            this.buttonFinish.BadgeImage = null;
            this.buttonFinish.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonFinish.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
            this.buttonFinish.DisabledBadgeImage = null;
            this.buttonFinish.DisabledImage = null;
            this.buttonFinish.DisabledImageSprite = null;
            this.buttonFinish.DisableTableStyle = false;
            this.buttonFinish.Image = null;
            this.buttonFinish.ImageSprite = null;
            this.buttonFinish.Location = new System.Drawing.Point(440, 15);
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.Size = new System.Drawing.Size(78, 24);
			this.buttonFinish.TabIndex = 1;
			this.buttonFinish.Text = "Finish";
			this.buttonFinish.Visible = false;
			this.buttonFinish.WithArrow = false;
			this.buttonFinish.Click += new System.EventHandler(this.onButtonFinish_Click);
			// 
			// tabPageFinish
			// 
			this.tabPageFinish.Controls.Add(this.wizardStepControl5);
			this.tabPageFinish.Controls.Add(this.labelControl1);
			this.tabPageFinish.Controls.Add(this.labelRowsCount);
			this.tabPageFinish.Controls.Add(this.labelFinishMessage);
			this.tabPageFinish.Controls.Add(this.labelRowsCountLabel);
			this.tabPageFinish.Controls.Add(this.progressSearch);
			this.tabPageFinish.Controls.Add(this.panelCurrentSettings);
			this.tabPageFinish.Location = new System.Drawing.Point(0, -1);
			this.tabPageFinish.Name = "tabPageFinish";
			this.tabPageFinish.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.tabPageFinish.Size = new System.Drawing.Size(620, 477);
			this.tabPageFinish.TabIndex = 4;
			this.tabPageFinish.Paint += new System.Windows.Forms.PaintEventHandler(this.onTabPageFinish_Paint);
			// 
			// wizardStepControl5
			// 
			this.wizardStepControl5.CaptionText = "Processing...";
			this.wizardStepControl5.CaptionToolTipVisible = false;
			this.wizardStepControl5.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl5.Name = "wizardStepControl5";
			this.wizardStepControl5.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.wizardStepControl5.Size = new System.Drawing.Size(338, 28);
			this.wizardStepControl5.StepText = "";
			this.wizardStepControl5.TabIndex = 44;
			this.wizardStepControl5.TabStop = false;

            // 
            // labelControl1
            // 
            this.labelControl1.AutoSize = true;
            this.labelControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelControl1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelControl1.Location = new System.Drawing.Point(18, 149);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(112, 15);
			this.labelControl1.TabIndex = 32;
			this.labelControl1.Text = "Your current settings:";
            // 
            // labelRowsCount
            // 
            this.labelRowsCount.AutoSize = true;
            this.labelRowsCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelRowsCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelRowsCount.Location = new System.Drawing.Point(504, 83);
            this.labelRowsCount.Name = "labelRowsCount";
            this.labelRowsCount.Size = new System.Drawing.Size(6, 15);
            this.labelRowsCount.TabIndex = 16;
            this.labelRowsCount.Text = "0";
            this.labelRowsCount.Visible = false;
            // 
            // labelFinishMessage
            // 
            this.labelFinishMessage.AutoSize = true;
            this.labelFinishMessage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFinishMessage.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelFinishMessage.Location = new System.Drawing.Point(18, 82);
            this.labelFinishMessage.Name = "labelFinishMessage";
            this.labelFinishMessage.Size = new System.Drawing.Size(235, 15);
            this.labelFinishMessage.TabIndex = 1;
            this.labelFinishMessage.Text = "To start search and processing, click \"Finish\".";
            // 
            // labelRowsCountLabel
            // 
            this.labelRowsCountLabel.AutoSize = true;
            this.labelRowsCountLabel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelRowsCountLabel.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelRowsCountLabel.Location = new System.Drawing.Point(414, 82);
            this.labelRowsCountLabel.Name = "labelRowsCountLabel";
            this.labelRowsCountLabel.Size = new System.Drawing.Size(87, 15);
            this.labelRowsCountLabel.TabIndex = 15;
            this.labelRowsCountLabel.Text = "Rows processed:";
            this.labelRowsCountLabel.Visible = false;
            // 
            // progressSearch
            // 
            this.progressSearch.Location = new System.Drawing.Point(18, 112);
            this.progressSearch.Name = "progressSearch";
            this.progressSearch.Size = new System.Drawing.Size(538, 20);
            this.progressSearch.TabIndex = 14;
            // 
            // panelCurrentSettings
            // 
            this.panelCurrentSettings.AutoSize = true;
            this.panelCurrentSettings.Controls.Add(this.labelControl34);
            this.panelCurrentSettings.Controls.Add(this.labelSingleRangeKeyColumns);
            this.panelCurrentSettings.Controls.Add(this.labelSingleRangeAction);
            this.panelCurrentSettings.Location = new System.Drawing.Point(18, 169);
            this.panelCurrentSettings.Margin = new System.Windows.Forms.Padding(0);
            this.panelCurrentSettings.Name = "panelCurrentSettings";
            this.panelCurrentSettings.Size = new System.Drawing.Size(543, 222);
            this.panelCurrentSettings.TabIndex = 3;

            // 
            // labelControl34
            // 
            this.labelControl34.AutoSize = true;
            this.labelControl34.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelControl34.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelControl34.Location = new System.Drawing.Point(MAX_SHOWED_KEY_COLUMNS_COUNT, 66);
            this.labelControl34.Margin = new System.Windows.Forms.Padding(0);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(208, 15);
            this.labelControl34.TabIndex = 2;
            this.labelControl34.Text = "The values are splited in these columns:";
            this.labelControl34.Visible = false;
            // 
            // labelSingleRangeKeyColumns
            // 
            this.labelSingleRangeKeyColumns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSingleRangeKeyColumns.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelSingleRangeKeyColumns.Location = new System.Drawing.Point(8, 70);
            this.labelSingleRangeKeyColumns.Name = "labelSingleRangeKeyColumns";
            this.labelSingleRangeKeyColumns.Size = new System.Drawing.Size(0, 136);
            this.labelSingleRangeKeyColumns.TabIndex = 1;
            this.labelSingleRangeKeyColumns.Text = "  column 1 \r\n  column 2 \r\n  column 3 \r\n  column 4 \r\n  column 5\r\n  column 6\r\n  colu" +
    "mn 7\r\n  column 8\r\n  .....\r\nTOTAL - 8 Columns";
            // 
            // labelSingleRangeAction
            // 
            this.labelSingleRangeAction.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSingleRangeAction.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
            this.labelSingleRangeAction.Location = new System.Drawing.Point(8, 16);
            this.labelSingleRangeAction.Name = "labelSingleRangeAction";
            this.labelSingleRangeAction.Size = new System.Drawing.Size(378, 49);
            this.labelSingleRangeAction.TabIndex = 0;
            this.labelSingleRangeAction.Text = "The range being split is [{0}]\r\n ";
			// 
			// tabPageSelectTable
			// 
			this.tabPageSelectTable.Controls.Add(this.wizardStepControl1);
			this.tabPageSelectTable.Controls.Add(this.textBoxRange);
			this.tabPageSelectTable.Controls.Add(this.labelSelectDataRange);
			this.tabPageSelectTable.Controls.Add(this.labelSplit);
			this.tabPageSelectTable.Controls.Add(this.labelRows);
			this.tabPageSelectTable.Controls.Add(this.radioByKeyColumns);
			this.tabPageSelectTable.Controls.Add(this.radioEveryRows);
			this.tabPageSelectTable.Controls.Add(this.spinnerRows);
			this.tabPageSelectTable.Location = new System.Drawing.Point(0, -1);
			this.tabPageSelectTable.Name = "tabPageSelectTable";
			this.tabPageSelectTable.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.tabPageSelectTable.Size = new System.Drawing.Size(620, 477);
			this.tabPageSelectTable.TabIndex = 0;
			this.tabPageSelectTable.Visible = false;
			this.tabPageSelectTable.Paint += new System.Windows.Forms.PaintEventHandler(this.onTabPageSelectTable_Paint);
			// 
			// wizardStepControl1
			// 
			this.wizardStepControl1.CaptionText = "Select a table";
			this.wizardStepControl1.CaptionToolTipVisible = false;
			this.wizardStepControl1.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl1.Name = "wizardStepControl1";
			this.wizardStepControl1.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.wizardStepControl1.Size = new System.Drawing.Size(538, 28);
			this.wizardStepControl1.StepText = "";
			this.wizardStepControl1.TabIndex = MAX_SHOWED_KEY_COLUMNS_COUNT;
			this.wizardStepControl1.TabStop = false;
			// 
			// textBoxRange
			// 
			this.textBoxRange.AllowOnlyNumbers = false;
			this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxRange.AutoResetErrorMode = true;
			this.textBoxRange.AutoScroll = false;
			this.textBoxRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxRange.Location = new System.Drawing.Point(127, 185);
			this.textBoxRange.MaxLength = 32767;
			this.textBoxRange.Multiline = false;
			this.textBoxRange.Name = "textBoxRange";
			this.textBoxRange.NullValue = null;
			this.textBoxRange.PasswordChar = '\0';
			this.textBoxRange.Placeholder = null;
			this.textBoxRange.ReadOnly = false;
			this.textBoxRange.ShortcutsEnabled = true;
			this.textBoxRange.ShowButtonsOnlyFocused = false;
			this.textBoxRange.Size = new System.Drawing.Size(366, 24);
			this.textBoxRange.TabIndex = 0;
			this.textBoxRange.UseDefaultStyle = true;
			// 
			// labelSelectDataRange
			// 
			this.labelSelectDataRange.AutoSize = true;
			this.labelSelectDataRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectDataRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelSelectDataRange.Location = new System.Drawing.Point(127, 156);
			this.labelSelectDataRange.Name = "labelSelectDataRange";
			this.labelSelectDataRange.Size = new System.Drawing.Size(90, 15);
			this.labelSelectDataRange.TabIndex = 2;
			this.labelSelectDataRange.Text = "Select your table:";
			// 
			// labelSplit
			// 
			this.labelSplit.AutoSize = true;
			this.labelSplit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSplit.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelSplit.Location = new System.Drawing.Point(127, 239);
			this.labelSplit.Name = "labelSplit";
			this.labelSplit.Size = new System.Drawing.Size(33, 15);
			this.labelSplit.TabIndex = 3;
			this.labelSplit.Text = "Split#:";
			// 
			// labelRows
			// 
			this.labelRows.AutoSize = true;
			this.labelRows.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelRows.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelRows.Location = new System.Drawing.Point(295, 269);
			this.labelRows.Name = "labelRows";
			this.labelRows.Size = new System.Drawing.Size(32, 15);
			this.labelRows.TabIndex = 4;
			this.labelRows.Text = "rows#";
			// 
			// radioByKeyColumns
			// 
			this.radioByKeyColumns.AutoSize = true;
			this.radioByKeyColumns.Checked = true;
			this.radioByKeyColumns.Location = new System.Drawing.Point(161, 237);
			this.radioByKeyColumns.Name = "radioByKeyColumns";
			this.radioByKeyColumns.Size = new System.Drawing.Size(111, 19);
			this.radioByKeyColumns.TabIndex = 1;
			this.radioByKeyColumns.TabStop = true;
			this.radioByKeyColumns.Text = "By key columns#";
			this.radioByKeyColumns.UseDefaultStyle = true;
			this.radioByKeyColumns.UseVisualStyleBackColor = true;
			this.radioByKeyColumns.CheckedChanged += new System.EventHandler(this.onRadioByKeyColumns_CheckedChanged);
			// 
			// radioEveryRows
			// 
			this.radioEveryRows.AutoSize = true;
			this.radioEveryRows.Location = new System.Drawing.Point(161, 267);
			this.radioEveryRows.Name = "radioEveryRows";
			this.radioEveryRows.Size = new System.Drawing.Size(56, 19);
			this.radioEveryRows.TabIndex = 2;
			this.radioEveryRows.Text = "Every#";
			this.radioEveryRows.UseDefaultStyle = true;
			this.radioEveryRows.UseVisualStyleBackColor = true;
			this.radioEveryRows.CheckedChanged += new System.EventHandler(this.onRadioByKeyColumns_CheckedChanged);
			// 
			// spinnerRows
			// 
			this.spinnerRows.AllowDecimalValues = false;
			this.spinnerRows.DecimalPlaces = 0;
			this.spinnerRows.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerRows.Location = new System.Drawing.Point(214, 265);
			this.spinnerRows.Maximum = new decimal(new int[] {
            1048576,
            0,
            0,
            0});
			this.spinnerRows.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerRows.Name = "spinnerRows";
			this.spinnerRows.SelectAllOnFocus = false;
			this.spinnerRows.Size = new System.Drawing.Size(75, 24);
			this.spinnerRows.TabIndex = 3;
			this.spinnerRows.Text = "10000";
			this.spinnerRows.ThousandsSeparator = false;
			this.spinnerRows.UseDefaultStyle = true;
			this.spinnerRows.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.spinnerRows.ValueChanged += new System.EventHandler(this.spinnerRows_ValueChanged);
			// 
			// tabControl
			// 
			this.tabControl.ActiveTabIndex = 4;
			this.tabControl.Controls.Add(this.tabScenarious);
			this.tabControl.Controls.Add(this.tabPageSelectTable);
			this.tabControl.Controls.Add(this.tabPageKeyColumns);
			this.tabControl.Controls.Add(this.tabPageAction);
			this.tabControl.Controls.Add(this.tabPageAdditionalOptions);
			this.tabControl.Controls.Add(this.tabPageFinish);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.ShowHeader = false;
			this.tabControl.Size = new System.Drawing.Size(620, 476);
			this.tabControl.TabIndex = 0;
			this.tabControl.TabPages.Add(this.tabScenarious);
			this.tabControl.TabPages.Add(this.tabPageSelectTable);
			this.tabControl.TabPages.Add(this.tabPageKeyColumns);
			this.tabControl.TabPages.Add(this.tabPageAction);
			this.tabControl.TabPages.Add(this.tabPageAdditionalOptions);
			this.tabControl.TabPages.Add(this.tabPageFinish);
			this.tabControl.TabType = ObroVik.AddIns.AdxControls.TabType.Hidden;
			this.tabControl.TabChanged += new System.EventHandler(this.onTabControl_TabChanged);
			this.tabControl.TabChanging += new ObroVik.AddIns.AdxControls.TabChangingEventHandler(this.onTabControl_TabChanging);
			// 
			// tabScenarious
			// 
			this.tabScenarious.Controls.Add(this.wizardStepControl6);
			this.tabScenarious.Controls.Add(this.treeScenarious);
			this.tabScenarious.Controls.Add(this.pictureBoxScenario);
			this.tabScenarious.Controls.Add(this.labelSelectScenario);
			this.tabScenarious.Controls.Add(this.labelWhatBookUse);
			this.tabScenarious.Controls.Add(this.radioUseSavedWorkbook);
			this.tabScenarious.Controls.Add(this.radioUseCurrentWorkbook);
			this.tabScenarious.Location = new System.Drawing.Point(0, -1);
			this.tabScenarious.Name = "tabScenarious";
			this.tabScenarious.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.tabScenarious.Size = new System.Drawing.Size(620, 477);
			this.tabScenarious.TabIndex = 0;
			this.tabScenarious.Paint += new System.Windows.Forms.PaintEventHandler(this.tabScenarious_Paint);
			this.tabScenarious.Resize += new System.EventHandler(this.tabScenarious_Resize);
			// 
			// wizardStepControl6
			// 
			this.wizardStepControl6.CaptionSuperToolTipImage = TooltipRes.split_table;
			this.wizardStepControl6.CaptionText = "Scenarious";
			this.wizardStepControl6.CaptionToolTipVisible = false;
			this.wizardStepControl6.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl6.Name = "wizardStepControl6";
			this.wizardStepControl6.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.wizardStepControl6.Size = new System.Drawing.Size(338, 28);
			this.wizardStepControl6.StepText = "";
			this.wizardStepControl6.TabIndex = 44;
			this.wizardStepControl6.TabStop = false;
			// 
			// treeScenarious
			// 
			this.treeScenarious.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.treeScenarious.AutoHeightMaxValue = 0;
			this.treeScenarious.CheckNodeOnClick = false;
			this.treeScenarious.ColumnHeadersVisible = false;
			this.treeScenarious.Columns.Add(this.tableColumnName);
			this.treeScenarious.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.EditOnClick;
			this.treeScenarious.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.treeScenarious.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.treeScenarious.HighlightedText = null;
			this.treeScenarious.Location = new System.Drawing.Point(62, 115);
			this.treeScenarious.MultiSelect = false;
			this.treeScenarious.Name = "treeScenarious";
			this.treeScenarious.ShowHeaderCheckBox = false;
			this.treeScenarious.ShowTooltips = true;
			this.treeScenarious.Size = new System.Drawing.Size(496, 238);
			this.treeScenarious.TabIndex = 48;
			this.treeScenarious.UseDefaultStyle = true;
			this.treeScenarious.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.scenariousTree_FocusedNodeChanged);
			this.treeScenarious.ColumnButtonClick += new ObroVik.AddIns.AdxControls.TableNodeButtonClickEventHandler(this.scenariousTree_ColumnButtonClick);
			this.treeScenarious.NeedShowButtonsForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.treeScenarious_NeedShowButtonsForNode);
			// 
			// tableColumnName
			// 
			this.tableColumnName.AllowHighlightText = true;
			this.tableColumnName.AllowSort = false;
			this.tableColumnName.Buttons.Add(this.buttonDeleteScenario);
			this.tableColumnName.Caption = "";
			this.tableColumnName.Checked = false;
			this.tableColumnName.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.String;
			this.tableColumnName.FieldName = "";
			this.tableColumnName.Fixed = false;
			this.tableColumnName.FullSizeButtons = false;
			this.tableColumnName.Image = null;
			this.tableColumnName.ImageSprite = null;
			this.tableColumnName.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnName.Items")));
			this.tableColumnName.MaxPopupItemsCount = MAX_SHOWED_KEY_COLUMNS_COUNT;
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
			this.buttonDeleteScenario.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Button;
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
			// 
			// labelSelectScenario
			// 
			this.labelSelectScenario.AutoSize = true;
			this.labelSelectScenario.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectScenario.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelSelectScenario.Location = new System.Drawing.Point(62, 87);
			this.labelSelectScenario.Name = "labelSelectScenario";
			this.labelSelectScenario.Size = new System.Drawing.Size(141, 15);
			this.labelSelectScenario.TabIndex = 21;
			this.labelSelectScenario.Text = "Select your saved scenario:";
			// 
			// labelWhatBookUse
			// 
			this.labelWhatBookUse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelWhatBookUse.AutoSize = true;
			this.labelWhatBookUse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelWhatBookUse.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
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
			// tabPageKeyColumns
			// 
			this.tabPageKeyColumns.BackColor = System.Drawing.Color.Transparent;
			this.tabPageKeyColumns.Controls.Add(this.labelSelectedCountSSR);
			this.tabPageKeyColumns.Controls.Add(this.table);
			this.tabPageKeyColumns.Controls.Add(this.checkBoxHasHeader);
			this.tabPageKeyColumns.Controls.Add(this.spinnerKeyRows);
			this.tabPageKeyColumns.Controls.Add(this.labelKeyRows);
			this.tabPageKeyColumns.Controls.Add(this.checkBoxKeyRows);
			this.tabPageKeyColumns.Controls.Add(this.checkBoxDontBreakKeyValues);
			this.tabPageKeyColumns.Controls.Add(this.infoTipDontBreakKeyValues);
			this.tabPageKeyColumns.Controls.Add(this.wizardStepControl2);
			this.tabPageKeyColumns.Location = new System.Drawing.Point(0, -1);
			this.tabPageKeyColumns.Name = "tabPageKeyColumns";
			this.tabPageKeyColumns.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.tabPageKeyColumns.Size = new System.Drawing.Size(620, 477);
			this.tabPageKeyColumns.TabIndex = 1;
			this.tabPageKeyColumns.Paint += new System.Windows.Forms.PaintEventHandler(this.onTabPageKeyColumns_Paint);
			this.tabPageKeyColumns.Resize += new System.EventHandler(this.onTabPageKeyColumns_Resize);
			// 
			// labelSelectedCountSSR
			// 
			this.labelSelectedCountSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSelectedCountSSR.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectedCountSSR.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelSelectedCountSSR.Location = new System.Drawing.Point(598, 655);
			this.labelSelectedCountSSR.MinimumSize = new System.Drawing.Size(19, 0);
			this.labelSelectedCountSSR.Name = "labelSelectedCountSSR";
			this.labelSelectedCountSSR.Size = new System.Drawing.Size(304, 22);
			this.labelSelectedCountSSR.TabIndex = 21;
			this.labelSelectedCountSSR.Text = "10 columns selected";
			this.labelSelectedCountSSR.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// table
			// 
			this.table.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.table.AutoHeight = true;
			this.table.AutoHeightMaxValue = 0;
			this.table.CancellActiveEditorOnLeave = false;
			this.table.ColumnHeadersVisible = true;
			this.table.Columns.Add(this.tableColumnNames);
			this.table.Columns.Add(this.tableColumnFirstRowContent);
			this.table.Columns.Add(this.tableColumnCountIndexCharacters);
			this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.EditOnClick;
			this.table.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.table.HighlightCheckedNode = false;
			this.table.HighlightedText = null;
			this.table.Location = new System.Drawing.Point(19, 116);
			this.table.MultiSelect = false;
			this.table.Name = "table";
			this.table.ShowCheckboxes = true;
			this.table.Size = new System.Drawing.Size(586, 26);
			this.table.TabIndex = 1;
			this.table.UseDefaultStyle = true;
			this.table.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
			this.table.NodeValueChanging += new ObroVik.AddIns.AdxControls.TableValueChangingEventHandler(this.onTable_NodeValueChanging);
			this.table.NodeEditorTextChanged += new ObroVik.AddIns.AdxControls.NodeEditorTextChangedEventHandler(this.table_NodeEditorTextChanged);
			// 
			// tableColumnNames
			// 
			this.tableColumnNames.AllowHighlightText = true;
			this.tableColumnNames.AllowSort = false;
			this.tableColumnNames.Caption = "Columns";
			this.tableColumnNames.Checked = false;
			this.tableColumnNames.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnNames.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.String;
			this.tableColumnNames.FieldName = "Columns";
			this.tableColumnNames.Fixed = false;
			this.tableColumnNames.FullSizeButtons = false;
			this.tableColumnNames.Image = null;
			this.tableColumnNames.ImageSprite = null;
			this.tableColumnNames.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnNames.Items")));
			this.tableColumnNames.MaxPopupItemsCount = MAX_SHOWED_KEY_COLUMNS_COUNT;
			this.tableColumnNames.MinimumWidth = 5;
			this.tableColumnNames.NullValue = "";
			this.tableColumnNames.ShowHeaderCheckBox = false;
			this.tableColumnNames.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnNames.Visible = true;
			this.tableColumnNames.Width = 100;
			// 
			// tableColumnFirstRowContent
			// 
			this.tableColumnFirstRowContent.AllowHighlightText = true;
			this.tableColumnFirstRowContent.AllowSort = false;
			this.tableColumnFirstRowContent.Caption = "1st row content";
			this.tableColumnFirstRowContent.Checked = false;
			this.tableColumnFirstRowContent.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnFirstRowContent.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.String;
			this.tableColumnFirstRowContent.FieldName = "1st row content";
			this.tableColumnFirstRowContent.Fixed = false;
			this.tableColumnFirstRowContent.FullSizeButtons = false;
			this.tableColumnFirstRowContent.Image = null;
			this.tableColumnFirstRowContent.ImageSprite = null;
			this.tableColumnFirstRowContent.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnFirstRowContent.Items")));
			this.tableColumnFirstRowContent.MaxPopupItemsCount = MAX_SHOWED_KEY_COLUMNS_COUNT;
			this.tableColumnFirstRowContent.MinimumWidth = 5;
			this.tableColumnFirstRowContent.NullValue = "";
			this.tableColumnFirstRowContent.ShowHeaderCheckBox = false;
			this.tableColumnFirstRowContent.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnFirstRowContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnFirstRowContent.Visible = true;
			this.tableColumnFirstRowContent.Width = 100;
			// 
			// tableColumnCountIndexCharacters
			// 
			this.tableColumnCountIndexCharacters.AllowHighlightText = true;
			this.tableColumnCountIndexCharacters.AllowSort = false;
			this.tableColumnCountIndexCharacters.Caption = "Number of characters";
			this.tableColumnCountIndexCharacters.Checked = false;
			this.tableColumnCountIndexCharacters.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnCountIndexCharacters.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Spinner;
			this.tableColumnCountIndexCharacters.FieldName = "Count";
			this.tableColumnCountIndexCharacters.Fixed = false;
			this.tableColumnCountIndexCharacters.FullSizeButtons = false;
			this.tableColumnCountIndexCharacters.Image = null;
			this.tableColumnCountIndexCharacters.ImageSprite = null;
			this.tableColumnCountIndexCharacters.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnCountIndexCharacters.Items")));
			this.tableColumnCountIndexCharacters.MaxPopupItemsCount = MAX_SHOWED_KEY_COLUMNS_COUNT;
			this.tableColumnCountIndexCharacters.MinimumWidth = 5;
			this.tableColumnCountIndexCharacters.NullValue = "All";
			this.tableColumnCountIndexCharacters.ShowHeaderCheckBox = false;
			this.tableColumnCountIndexCharacters.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnCountIndexCharacters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnCountIndexCharacters.Visible = true;
			this.tableColumnCountIndexCharacters.Width = 75;
			// 
			// checkBoxHasHeader
			// 
			this.checkBoxHasHeader.CustomText = false;
			this.checkBoxHasHeader.Location = new System.Drawing.Point(18, 85);
			this.checkBoxHasHeader.MaxRowsCount = 2147483647;
			this.checkBoxHasHeader.Name = "checkBoxHasHeader";
			this.checkBoxHasHeader.RowsCount = 0;
			this.checkBoxHasHeader.Size = new System.Drawing.Size(163, 24);
			this.checkBoxHasHeader.TabIndex = 0;
			this.checkBoxHasHeader.TableName = null;
			this.checkBoxHasHeader.Text = " &My table has headers";
			// 
			// spinnerKeyRows
			// 
			this.spinnerKeyRows.AllowDecimalValues = false;
			this.spinnerKeyRows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.spinnerKeyRows.DecimalPlaces = 0;
			this.spinnerKeyRows.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerKeyRows.Location = new System.Drawing.Point(89, 435);
			this.spinnerKeyRows.Maximum = new decimal(new int[] {
            1048576,
            0,
            0,
            0});
			this.spinnerKeyRows.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinnerKeyRows.Name = "spinnerKeyRows";
			this.spinnerKeyRows.SelectAllOnFocus = false;
			this.spinnerKeyRows.Size = new System.Drawing.Size(75, 24);
			this.spinnerKeyRows.TabIndex = 6;
			this.spinnerKeyRows.Text = "10000";
			this.spinnerKeyRows.ThousandsSeparator = false;
			this.spinnerKeyRows.UseDefaultStyle = true;
			this.spinnerKeyRows.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.spinnerKeyRows.ValueChanged += new System.EventHandler(this.spinnerKeyRows_ValueChanged);
			// 
			// labelKeyRows
			// 
			this.labelKeyRows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelKeyRows.AutoSize = true;
			this.labelKeyRows.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelKeyRows.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelKeyRows.Location = new System.Drawing.Point(170, 439);
			this.labelKeyRows.Name = "labelKeyRows";
			this.labelKeyRows.Size = new System.Drawing.Size(32, 15);
			this.labelKeyRows.TabIndex = 7;
			this.labelKeyRows.Text = "rows#";
			// 
			// checkBoxKeyRows
			// 
			this.checkBoxKeyRows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxKeyRows.AutoSize = true;
			this.checkBoxKeyRows.Location = new System.Drawing.Point(18, 437);
			this.checkBoxKeyRows.Name = "checkBoxKeyRows";
			this.checkBoxKeyRows.Size = new System.Drawing.Size(68, 19);
			this.checkBoxKeyRows.TabIndex = 5;
			this.checkBoxKeyRows.Text = "Split into";
			this.checkBoxKeyRows.UseDefaultStyle = true;
			this.checkBoxKeyRows.UseVisualStyleBackColor = true;
			this.checkBoxKeyRows.CheckedChanged += new System.EventHandler(this.checkBoxKeyRows_CheckedChanged);
			// 
			// checkBoxDontBreakKeyValues
			// 
			this.checkBoxDontBreakKeyValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxDontBreakKeyValues.AutoSize = true;
			this.checkBoxDontBreakKeyValues.Location = new System.Drawing.Point(240, 437);
			this.checkBoxDontBreakKeyValues.Name = "checkBoxDontBreakKeyValues";
			this.checkBoxDontBreakKeyValues.Size = new System.Drawing.Size(146, 19);
			this.checkBoxDontBreakKeyValues.TabIndex = 6;
			this.checkBoxDontBreakKeyValues.Text = "Do not break key values";
			this.checkBoxDontBreakKeyValues.UseDefaultStyle = true;
			this.checkBoxDontBreakKeyValues.UseVisualStyleBackColor = true;
			this.checkBoxDontBreakKeyValues.CheckedChanged += new System.EventHandler(this.checkBoxDontBreakKeyValues_CheckedChanged);
			// 
			// infoTipDontBreakKeyValues
			// 
			this.infoTipDontBreakKeyValues.AutoSize = true;
			this.infoTipDontBreakKeyValues.BindControl = this.checkBoxDontBreakKeyValues;
			this.infoTipDontBreakKeyValues.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Information;
			this.infoTipDontBreakKeyValues.Location = new System.Drawing.Point(386, 439);
			this.infoTipDontBreakKeyValues.Name = "infoTipDontBreakKeyValues";
			this.infoTipDontBreakKeyValues.ShowTopLeft = false;
			this.infoTipDontBreakKeyValues.Size = new System.Drawing.Size(16, 16);
			this.infoTipDontBreakKeyValues.TabIndex = 158;
			this.infoTipDontBreakKeyValues.TabStop = false;
			// 
			// wizardStepControl2
			// 
			this.wizardStepControl2.CaptionSuperToolTipImage = TooltipRes.split_table;
			this.wizardStepControl2.CaptionText = "Split tables by values in the selected columns";
			this.wizardStepControl2.CaptionToolTipVisible = true;
			this.wizardStepControl2.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl2.Name = "wizardStepControl2";
			this.wizardStepControl2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.wizardStepControl2.Size = new System.Drawing.Size(539, 28);
			this.wizardStepControl2.StepText = "";
			this.wizardStepControl2.TabIndex = 14;
			this.wizardStepControl2.TabStop = false;
			// 
			// tabPageAction
			// 
			this.tabPageAction.Controls.Add(this.radioMultipleWB);
			this.tabPageAction.Controls.Add(this.radioNewWB);
			this.tabPageAction.Controls.Add(this.radioCurrentWB);
			this.tabPageAction.Controls.Add(this.wizardStepControl3);
			this.tabPageAction.Controls.Add(this.labelActionSplitTo);
			this.tabPageAction.Controls.Add(this.textBoxSaveTo);
			this.tabPageAction.Controls.Add(this.labelActionSaveTo);
			this.tabPageAction.Controls.Add(this.checkBoxOpenFolder);
			this.tabPageAction.Controls.Add(this.labelOpenFolder);
			this.tabPageAction.Location = new System.Drawing.Point(0, -1);
			this.tabPageAction.Name = "tabPageAction";
			this.tabPageAction.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.tabPageAction.Size = new System.Drawing.Size(620, 477);
			this.tabPageAction.TabIndex = 0;
			this.tabPageAction.Paint += new System.Windows.Forms.PaintEventHandler(this.onTabPageAction_Paint);
			// 
			// radioMultipleWB
			// 
			this.radioMultipleWB.AutoSize = true;
			this.radioMultipleWB.Location = new System.Drawing.Point(253, 159);
			this.radioMultipleWB.Name = "radioMultipleWB";
			this.radioMultipleWB.Size = new System.Drawing.Size(84, 19);
			this.radioMultipleWB.TabIndex = 2;
			this.radioMultipleWB.TabStop = true;
			this.radioMultipleWB.Text = "Multiple wb";
			this.radioMultipleWB.UseDefaultStyle = true;
			this.radioMultipleWB.UseVisualStyleBackColor = true;
			this.radioMultipleWB.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// radioNewWB
			// 
			this.radioNewWB.AutoSize = true;
			this.radioNewWB.Location = new System.Drawing.Point(253, 127);
			this.radioNewWB.Name = "radioNewWB";
			this.radioNewWB.Size = new System.Drawing.Size(64, 19);
			this.radioNewWB.TabIndex = 1;
			this.radioNewWB.TabStop = true;
			this.radioNewWB.Text = "New wb";
			this.radioNewWB.UseDefaultStyle = true;
			this.radioNewWB.UseVisualStyleBackColor = true;
			this.radioNewWB.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// radioCurrentWB
			// 
			this.radioCurrentWB.AutoSize = true;
			this.radioCurrentWB.Checked = true;
			this.radioCurrentWB.Location = new System.Drawing.Point(253, 95);
			this.radioCurrentWB.Name = "radioCurrentWB";
			this.radioCurrentWB.Size = new System.Drawing.Size(80, 19);
			this.radioCurrentWB.TabIndex = 0;
			this.radioCurrentWB.TabStop = true;
			this.radioCurrentWB.Text = "Current wb";
			this.radioCurrentWB.UseDefaultStyle = true;
			this.radioCurrentWB.UseVisualStyleBackColor = true;
			this.radioCurrentWB.CheckedChanged += new System.EventHandler(this.onRadio_CheckedChanged);
			// 
			// wizardStepControl3
			// 
			this.wizardStepControl3.CaptionText = "Select destination for the resulting tables";
			this.wizardStepControl3.CaptionToolTipVisible = false;
			this.wizardStepControl3.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl3.Name = "wizardStepControl3";
			this.wizardStepControl3.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.wizardStepControl3.Size = new System.Drawing.Size(538, 28);
			this.wizardStepControl3.StepText = "";
			this.wizardStepControl3.TabIndex = 33;
			this.wizardStepControl3.TabStop = false;
			// 
			// labelActionSplitTo
			// 
			this.labelActionSplitTo.AutoSize = true;
			this.labelActionSplitTo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelActionSplitTo.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelActionSplitTo.Location = new System.Drawing.Point(18, 97);
			this.labelActionSplitTo.Name = "labelActionSplitTo";
			this.labelActionSplitTo.Size = new System.Drawing.Size(223, 15);
			this.labelActionSplitTo.TabIndex = 31;
			this.labelActionSplitTo.Text = "Select destination for separate worksheets:";
			// 
			// textBoxSaveTo
			// 
			this.textBoxSaveTo.AllowOnlyNumbers = false;
			this.textBoxSaveTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxSaveTo.AutoResetErrorMode = true;
			this.textBoxSaveTo.AutoScroll = false;
			this.textBoxSaveTo.Buttons.Add(this.buttonBrowse);
			this.textBoxSaveTo.Controls.Add(this.buttonBrowse);
			this.textBoxSaveTo.Enabled = false;
			this.textBoxSaveTo.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxSaveTo.Location = new System.Drawing.Point(331, 188);
			this.textBoxSaveTo.MaxLength = 32767;
			this.textBoxSaveTo.Multiline = false;
			this.textBoxSaveTo.Name = "textBoxSaveTo";
			this.textBoxSaveTo.NullValue = null;
			this.textBoxSaveTo.PasswordChar = '\0';
			this.textBoxSaveTo.Placeholder = null;
			this.textBoxSaveTo.ReadOnly = false;
			this.textBoxSaveTo.ShortcutsEnabled = true;
			this.textBoxSaveTo.ShowButtonsOnlyFocused = false;
			this.textBoxSaveTo.Size = new System.Drawing.Size(227, 24);
			this.textBoxSaveTo.TabIndex = 3;
			this.textBoxSaveTo.UseDefaultStyle = true;
			this.textBoxSaveTo.TextChanging += new ObroVik.AddIns.AdxControls.TextChangingEventHandler(this.onTextBoxSaveTo_TextChanging);
			this.textBoxSaveTo.Enter += new System.EventHandler(this.onTextBoxSaveTo_Enter);
			this.textBoxSaveTo.Leave += new System.EventHandler(this.onTextBoxSaveTo_Leave);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Badge = -1;
			this.buttonBrowse.BadgeImage = null;
			this.buttonBrowse.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonBrowse.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Minimal;
			this.buttonBrowse.DisabledBadgeImage = null;
			this.buttonBrowse.DisabledImage = null;
			this.buttonBrowse.DisabledImageSprite = null;
			this.buttonBrowse.DisableTableStyle = false;
			this.buttonBrowse.Image = null;
			this.buttonBrowse.ImageSprite = null;
			this.buttonBrowse.Location = new System.Drawing.Point(204, 1);
			this.buttonBrowse.MaximumSize = new System.Drawing.Size(22, 22);
			this.buttonBrowse.MinimumSize = new System.Drawing.Size(22, 22);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(22, 22);
			this.buttonBrowse.TabIndex = 0;
			this.buttonBrowse.Text = null;
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.WithArrow = false;
			// 
			// labelActionSaveTo
			// 
			this.labelActionSaveTo.AutoSize = true;
			this.labelActionSaveTo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelActionSaveTo.Enabled = false;
			this.labelActionSaveTo.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelActionSaveTo.Location = new System.Drawing.Point(250, 192);
			this.labelActionSaveTo.Name = "labelActionSaveTo";
			this.labelActionSaveTo.Size = new System.Drawing.Size(75, 15);
			this.labelActionSaveTo.TabIndex = 25;
			this.labelActionSaveTo.Text = "Save to folder:";
			// 
			// checkBoxOpenFolder
			// 
			this.checkBoxOpenFolder.AutoSize = true;
			this.checkBoxOpenFolder.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.checkBoxOpenFolder.Location = new System.Drawing.Point(253, 232);
			this.checkBoxOpenFolder.Name = "checkBoxOpenFolder";
			this.checkBoxOpenFolder.Size = new System.Drawing.Size(17, 15);
			this.checkBoxOpenFolder.TabIndex = 27;
			this.checkBoxOpenFolder.TabStop = false;
			this.checkBoxOpenFolder.Text = null;
			this.checkBoxOpenFolder.UseDefaultStyle = true;
			this.checkBoxOpenFolder.CheckedChanged += new System.EventHandler(this.checkBoxOpenFolder_CheckedChanged);
			// 
			// labelOpenFolder
			// 
			this.labelOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.labelOpenFolder.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.labelOpenFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.labelOpenFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.labelOpenFolder.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.Primary;
			this.labelOpenFolder.Location = new System.Drawing.Point(269, 230);
			this.labelOpenFolder.Name = "labelOpenFolder";
			this.labelOpenFolder.Size = new System.Drawing.Size(325, 34);
			this.labelOpenFolder.TabIndex = 29;
			this.labelOpenFolder.TabStop = true;
			this.labelOpenFolder.Text = "Open the folder in File Explorer when the operation completes";
			this.labelOpenFolder.Click += new System.EventHandler(this.labelOpenFolder_Click);
			this.labelOpenFolder.MouseEnter += new System.EventHandler(this.labelOpenFolder_MouseEnter);
			this.labelOpenFolder.MouseLeave += new System.EventHandler(this.labelOpenFolder_MouseLeave);
			this.labelOpenFolder.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.labelOpenFolder_PreviewKeyDown);
			// 
			// tabPageAdditionalOptions
			// 
            this.tabPageAdditionalOptions.Controls.Add(this.checkBoxTrimSpaces);
            this.tabPageAdditionalOptions.Controls.Add(this.radioNumber);
			this.tabPageAdditionalOptions.Controls.Add(this.radioKeyValues);
			this.tabPageAdditionalOptions.Controls.Add(this.wizardStepControl4);
			this.tabPageAdditionalOptions.Controls.Add(this.labelHeaderAndFormatting);
			this.tabPageAdditionalOptions.Controls.Add(this.checkBoxCopyFormats);
			this.tabPageAdditionalOptions.Controls.Add(this.labelAddText);
			this.tabPageAdditionalOptions.Controls.Add(this.textBoxActionHeader);
			this.tabPageAdditionalOptions.Controls.Add(this.chechBoxActionCopyHeader);
			this.tabPageAdditionalOptions.Controls.Add(this.textBoxActionEnd);
			this.tabPageAdditionalOptions.Controls.Add(this.textBoxActionBegin);
			this.tabPageAdditionalOptions.Controls.Add(this.checkBoxActionEnd);
			this.tabPageAdditionalOptions.Controls.Add(this.ceckBoxActionBegin);
			this.tabPageAdditionalOptions.Controls.Add(this.labelActionSaveName);
			this.tabPageAdditionalOptions.Location = new System.Drawing.Point(0, -1);
			this.tabPageAdditionalOptions.Name = "tabPageAdditionalOptions";
			this.tabPageAdditionalOptions.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.tabPageAdditionalOptions.Size = new System.Drawing.Size(620, 477);
			this.tabPageAdditionalOptions.TabIndex = 3;
			this.tabPageAdditionalOptions.Paint += new System.Windows.Forms.PaintEventHandler(this.onTabPageAdditionalOptions_Paint);
            // 
            // checkBoxTrimSpaces
            // 
            this.checkBoxTrimSpaces.AutoSize = true;
            this.checkBoxTrimSpaces.Location = new System.Drawing.Point(167, 125);
            this.checkBoxTrimSpaces.Name = "checkBoxTrimSpaces";
            this.checkBoxTrimSpaces.Size = new System.Drawing.Size(187, 19);
            this.checkBoxTrimSpaces.TabIndex = 5;
            this.checkBoxTrimSpaces.Text = "Trim leading and trailing spaces";
            this.checkBoxTrimSpaces.UseDefaultStyle = true;
            this.checkBoxTrimSpaces.CheckedChanged += new System.EventHandler(this.checkBoxTrimSpaces_CheckedChanged);
			// 
			// radioNumber
			// 
			this.radioNumber.AutoSize = true;
			this.radioNumber.Location = new System.Drawing.Point(149, 165);
			this.radioNumber.Name = "radioNumber";
			this.radioNumber.Size = new System.Drawing.Size(70, 19);
			this.radioNumber.TabIndex = 40;
			this.radioNumber.TabStop = true;
			this.radioNumber.Text = "Number*";
			this.radioNumber.UseDefaultStyle = true;
			this.radioNumber.UseVisualStyleBackColor = true;
			// 
			// radioKeyValues
			// 
			this.radioKeyValues.AutoSize = true;
			this.radioKeyValues.Checked = true;
			this.radioKeyValues.Location = new System.Drawing.Point(149, 95);
			this.radioKeyValues.Name = "radioKeyValues";
			this.radioKeyValues.Size = new System.Drawing.Size(81, 19);
			this.radioKeyValues.TabIndex = 39;
			this.radioKeyValues.TabStop = true;
			this.radioKeyValues.Text = "Key values*";
			this.radioKeyValues.UseDefaultStyle = true;
			this.radioKeyValues.UseVisualStyleBackColor = true;
			this.radioKeyValues.CheckedChanged += new System.EventHandler(this.radioKeyValues_CheckedChanged);
			// 
			// wizardStepControl4
			// 
			this.wizardStepControl4.CaptionText = "Choose additional options";
			this.wizardStepControl4.CaptionToolTipVisible = false;
			this.wizardStepControl4.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl4.Name = "wizardStepControl4";
			this.wizardStepControl4.PanelType = ObroVik.AddIns.AdxControls.PanelType.Window;
			this.wizardStepControl4.Size = new System.Drawing.Size(538, 28);
			this.wizardStepControl4.StepText = "";
			this.wizardStepControl4.TabIndex = 38;
			this.wizardStepControl4.TabStop = false;
			// 
			// labelHeaderAndFormatting
			// 
			this.labelHeaderAndFormatting.AutoSize = true;
			this.labelHeaderAndFormatting.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelHeaderAndFormatting.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelHeaderAndFormatting.Location = new System.Drawing.Point(19, 306);
			this.labelHeaderAndFormatting.Name = "labelHeaderAndFormatting";
			this.labelHeaderAndFormatting.Size = new System.Drawing.Size(124, 15);
			this.labelHeaderAndFormatting.TabIndex = 36;
			this.labelHeaderAndFormatting.Text = "Header and formatting:";
			// 
			// checkBoxCopyFormats
			// 
			this.checkBoxCopyFormats.AutoSize = true;
			this.checkBoxCopyFormats.Location = new System.Drawing.Point(149, 334);
			this.checkBoxCopyFormats.Name = "checkBoxCopyFormats";
			this.checkBoxCopyFormats.Size = new System.Drawing.Size(131, 19);
			this.checkBoxCopyFormats.TabIndex = 7;
			this.checkBoxCopyFormats.Text = "Preserve formatting  ";
			this.checkBoxCopyFormats.UseDefaultStyle = true;
			this.checkBoxCopyFormats.CheckedChanged += new System.EventHandler(this.onCheckBoxCopyFormats_CheckedChanged);
			// 
			// labelAddText
			// 
			this.labelAddText.AutoSize = true;
			this.labelAddText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelAddText.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelAddText.Location = new System.Drawing.Point(19, 216);
			this.labelAddText.Name = "labelAddText";
			this.labelAddText.Size = new System.Drawing.Size(115, 15);
			this.labelAddText.TabIndex = 34;
			this.labelAddText.Text = "Add text to the name:";
			// 
			// textBoxActionHeader
			// 
			this.textBoxActionHeader.AllowOnlyNumbers = false;
			this.textBoxActionHeader.AutoResetErrorMode = true;
			this.textBoxActionHeader.AutoScroll = false;
			this.textBoxActionHeader.Enabled = false;
			this.textBoxActionHeader.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxActionHeader.Location = new System.Drawing.Point(242, 302);
			this.textBoxActionHeader.MaxLength = 32767;
			this.textBoxActionHeader.Multiline = false;
			this.textBoxActionHeader.Name = "textBoxActionHeader";
			this.textBoxActionHeader.NullValue = null;
			this.textBoxActionHeader.PasswordChar = '\0';
			this.textBoxActionHeader.Placeholder = null;
			this.textBoxActionHeader.ReadOnly = false;
			this.textBoxActionHeader.ShortcutsEnabled = true;
			this.textBoxActionHeader.ShowButtonsOnlyFocused = false;
			this.textBoxActionHeader.Size = new System.Drawing.Size(314, 24);
			this.textBoxActionHeader.TabIndex = 6;
			this.textBoxActionHeader.UseDefaultStyle = true;
			// 
			// chechBoxActionCopyHeader
			// 
			this.chechBoxActionCopyHeader.AutoSize = true;
			this.chechBoxActionCopyHeader.Location = new System.Drawing.Point(149, 304);
			this.chechBoxActionCopyHeader.Name = "chechBoxActionCopyHeader";
			this.chechBoxActionCopyHeader.Size = new System.Drawing.Size(91, 19);
			this.chechBoxActionCopyHeader.TabIndex = 5;
			this.chechBoxActionCopyHeader.Text = "Copy header:";
			this.chechBoxActionCopyHeader.UseDefaultStyle = true;
			this.chechBoxActionCopyHeader.CheckedChanged += new System.EventHandler(this.onChekBoxActionCopyHeader_CheckedChanged);
			// 
			// textBoxActionEnd
			// 
			this.textBoxActionEnd.AllowOnlyNumbers = false;
			this.textBoxActionEnd.AutoResetErrorMode = true;
			this.textBoxActionEnd.AutoScroll = false;
			this.textBoxActionEnd.Enabled = false;
			this.textBoxActionEnd.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxActionEnd.Location = new System.Drawing.Point(242, 248);
			this.textBoxActionEnd.MaxLength = 32767;
			this.textBoxActionEnd.Multiline = false;
			this.textBoxActionEnd.Name = "textBoxActionEnd";
			this.textBoxActionEnd.NullValue = null;
			this.textBoxActionEnd.PasswordChar = '\0';
			this.textBoxActionEnd.Placeholder = null;
			this.textBoxActionEnd.ReadOnly = false;
			this.textBoxActionEnd.ShortcutsEnabled = true;
			this.textBoxActionEnd.ShowButtonsOnlyFocused = false;
			this.textBoxActionEnd.Size = new System.Drawing.Size(314, 24);
			this.textBoxActionEnd.TabIndex = 4;
			this.textBoxActionEnd.UseDefaultStyle = true;
			this.textBoxActionEnd.TextChanging += new ObroVik.AddIns.AdxControls.TextChangingEventHandler(this.onTextBoxActionEnd_TextChanging);
			// 
			// textBoxActionBegin
			// 
			this.textBoxActionBegin.AllowOnlyNumbers = false;
			this.textBoxActionBegin.AutoResetErrorMode = true;
			this.textBoxActionBegin.AutoScroll = false;
			this.textBoxActionBegin.Enabled = false;
			this.textBoxActionBegin.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxActionBegin.Location = new System.Drawing.Point(242, 212);
			this.textBoxActionBegin.MaxLength = 32767;
			this.textBoxActionBegin.Multiline = false;
			this.textBoxActionBegin.Name = "textBoxActionBegin";
			this.textBoxActionBegin.NullValue = null;
			this.textBoxActionBegin.PasswordChar = '\0';
			this.textBoxActionBegin.Placeholder = null;
			this.textBoxActionBegin.ReadOnly = false;
			this.textBoxActionBegin.ShortcutsEnabled = true;
			this.textBoxActionBegin.ShowButtonsOnlyFocused = false;
			this.textBoxActionBegin.Size = new System.Drawing.Size(314, 24);
			this.textBoxActionBegin.TabIndex = 2;
			this.textBoxActionBegin.UseDefaultStyle = true;
			this.textBoxActionBegin.TextChanging += new ObroVik.AddIns.AdxControls.TextChangingEventHandler(this.onTextBoxActionEnd_TextChanging);
			// 
			// checkBoxActionEnd
			// 
			this.checkBoxActionEnd.AutoSize = true;
			this.checkBoxActionEnd.Location = new System.Drawing.Point(149, 250);
			this.checkBoxActionEnd.Name = "checkBoxActionEnd";
			this.checkBoxActionEnd.Size = new System.Drawing.Size(83, 19);
			this.checkBoxActionEnd.TabIndex = 3;
			this.checkBoxActionEnd.Text = "After name:";
			this.checkBoxActionEnd.UseDefaultStyle = true;
			this.checkBoxActionEnd.CheckedChanged += new System.EventHandler(this.onCheckBoxActionEnd_CheckedChanged);
			// 
			// ceckBoxActionBegin
			// 
			this.ceckBoxActionBegin.AutoSize = true;
			this.ceckBoxActionBegin.Location = new System.Drawing.Point(149, 214);
			this.ceckBoxActionBegin.Name = "ceckBoxActionBegin";
			this.ceckBoxActionBegin.Size = new System.Drawing.Size(91, 19);
			this.ceckBoxActionBegin.TabIndex = 1;
			this.ceckBoxActionBegin.Text = "Before name:";
			this.ceckBoxActionBegin.UseDefaultStyle = true;
			this.ceckBoxActionBegin.CheckStateChanged += new System.EventHandler(this.onCheckBoxActionBegin_CheckStateChanged);
			// 
			// labelActionSaveName
			// 
			this.labelActionSaveName.AutoSize = true;
			this.labelActionSaveName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelActionSaveName.LabelType = ObroVik.AddIns.AdxControls.LabelType.Label;
			this.labelActionSaveName.Location = new System.Drawing.Point(19, 97);
			this.labelActionSaveName.Name = "labelActionSaveName";
			this.labelActionSaveName.Size = new System.Drawing.Size(123, 15);
			this.labelActionSaveName.TabIndex = 33;
			this.labelActionSaveName.Text = "Name worksheets with:";
			// 
			// panelBottom
			// 
			this.panelBottom.AdditionalLeftIndent = 0;
			this.panelBottom.AutoCheckThreatInfo = true;
			this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.panelBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panelBottom.Controls.Add(this.buttonBack);
			this.panelBottom.Controls.Add(this.buttonStop);
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.panelBottom.Controls.Add(this.buttonNext);
			this.panelBottom.Controls.Add(this.buttonFinish);
			this.panelBottom.Controls.Add(this.buttonSaveScenario);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 476);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.NeverShowActivateButton = false;
			this.panelBottom.ShowAboutButton = true;
			this.panelBottom.ShowActivateButton = false;
			this.panelBottom.ShowBarMenu = true;
			this.panelBottom.ShowCollectionHelp = false;
			this.panelBottom.ShowF1Button = true;
			this.panelBottom.ShowHelpButton = true;
			this.panelBottom.ShowHomeButton = false;
			this.panelBottom.ShowLogoButton = false;
			this.panelBottom.ShowNoticeButton = false;
			this.panelBottom.ShowOptionsButton = false;
			this.panelBottom.ShowSupportButton = true;
			this.panelBottom.Size = new System.Drawing.Size(620, 50);
			this.panelBottom.TabIndex = 1;
			this.panelBottom.ThreadInfoProperties = null;
			this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.onPanelBottom_Paint);
			// 
			// buttonSaveScenario
			// 
			this.buttonSaveScenario.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSaveScenario.Badge = -1;
			this.buttonSaveScenario.BadgeImage = null;
			this.buttonSaveScenario.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonSaveScenario.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Button;
			this.buttonSaveScenario.DisabledBadgeImage = null;
			this.buttonSaveScenario.DisabledImage = null;
			this.buttonSaveScenario.DisabledImageSprite = null;
			this.buttonSaveScenario.DisableTableStyle = false;
			this.buttonSaveScenario.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.buttonSaveScenario.Image = null;
			this.buttonSaveScenario.ImageSprite = null;
			this.buttonSaveScenario.Location = new System.Drawing.Point(240, 15);
			this.buttonSaveScenario.Name = "buttonSaveScenario";
			this.buttonSaveScenario.Size = new System.Drawing.Size(110, 24);
			this.buttonSaveScenario.TabIndex = 11;
			this.buttonSaveScenario.Text = "Save scenario ...";
			this.buttonSaveScenario.WithArrow = false;
			this.buttonSaveScenario.Click += new System.EventHandler(this.buttonSaveScenario_Click);
			// 
			// selectRangeController
			// 
			this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
			this.selectRangeController.Items.Add(this.selectRangeControllerItem);
			this.selectRangeController.Items.Add(this.selectRangeControllerItemHeader);
			this.selectRangeController.MessagesTitle = null;
			this.selectRangeController.ParentForm = this;
			this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.onSelectRangeController_ItemAddressChanged);
			this.selectRangeController.ItemHeaderRowsCountChanged += new ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventHandler(this.onSelectRangeController_ItemHeaderRowsCountChanged);
			// 
			// selectRangeControllerItem
			// 
			this.selectRangeControllerItem.AddressOptions.Absolute = false;
			this.selectRangeControllerItem.AddressOptions.External = false;
			this.selectRangeControllerItem.AddressOptions.ShowBookName = true;
			this.selectRangeControllerItem.ExternalAddressOptions.Absolute = false;
			this.selectRangeControllerItem.ExternalAddressOptions.External = true;
			this.selectRangeControllerItem.ExternalAddressOptions.ShowBookName = true;
			this.selectRangeControllerItem.ExternalSheetAddressOptions.Absolute = false;
			this.selectRangeControllerItem.ExternalSheetAddressOptions.External = true;
			this.selectRangeControllerItem.ExternalSheetAddressOptions.ShowBookName = false;
			this.selectRangeControllerItem.HeaderEditor = this.checkBoxHasHeader;
			this.selectRangeControllerItem.IsInitial = true;
			this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
			this.selectRangeControllerItem.SelectOptions.AllowMultiareas = false;
			this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = true;
			this.selectRangeControllerItem.SelectOptions.AutoExpand = true;
			this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
			this.selectRangeControllerItem.SelectOptions.CropAfterSelect = true;
			this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = false;
			this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = false;
			this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
			this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
			this.selectRangeControllerItem.SelectOptions.OneCell = false;
			this.selectRangeControllerItem.SelectOptions.OneColumn = false;
			this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
			this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = false;
			this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
			this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
			this.selectRangeControllerItem.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
			this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = false;
			this.selectRangeControllerItem.SelectRangeIfDialogCancelled = true;
			this.selectRangeControllerItem.SelectRangeOnFocus = true;
			this.selectRangeControllerItem.ShowButtonsOnlyFocused = false;
			this.selectRangeControllerItem.ShowExpandRangeButton = true;
			this.selectRangeControllerItem.ShowSelectRangeButton = true;
			this.selectRangeControllerItem.ValidateOnTextChanged = true;
			this.selectRangeControllerItem.ValidateOptions.AllowDates = false;
			this.selectRangeControllerItem.ValidateOptions.AllowedFunctions = new string[0];
			this.selectRangeControllerItem.ValidateOptions.AllowFunctions = false;
			this.selectRangeControllerItem.ValidateOptions.AllowIntegers = false;
			this.selectRangeControllerItem.ValidateOptions.Enabled = true;
			this.selectRangeControllerItem.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
			this.selectRangeControllerItem.ValidateOptions.MaxIntegerValue = 2147483647;
			this.selectRangeControllerItem.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
			// 
			// selectRangeControllerItemHeader
			// 
			this.selectRangeControllerItemHeader.AddressOptions.Absolute = false;
			this.selectRangeControllerItemHeader.AddressOptions.External = false;
			this.selectRangeControllerItemHeader.AddressOptions.ShowBookName = true;
			this.selectRangeControllerItemHeader.ExternalAddressOptions.Absolute = false;
			this.selectRangeControllerItemHeader.ExternalAddressOptions.External = true;
			this.selectRangeControllerItemHeader.ExternalAddressOptions.ShowBookName = true;
			this.selectRangeControllerItemHeader.ExternalSheetAddressOptions.Absolute = false;
			this.selectRangeControllerItemHeader.ExternalSheetAddressOptions.External = true;
			this.selectRangeControllerItemHeader.ExternalSheetAddressOptions.ShowBookName = false;
			this.selectRangeControllerItemHeader.IsInitial = false;
			this.selectRangeControllerItemHeader.RangeEditor = this.textBoxActionHeader;
			this.selectRangeControllerItemHeader.SelectOptions.AllowMultiareas = false;
			this.selectRangeControllerItemHeader.SelectOptions.AutoDetectHeader = false;
			this.selectRangeControllerItemHeader.SelectOptions.AutoExpand = true;
			this.selectRangeControllerItemHeader.SelectOptions.AutoSelect = false;
			this.selectRangeControllerItemHeader.SelectOptions.CropAfterSelect = false;
			this.selectRangeControllerItemHeader.SelectOptions.CropOnlyEntireRowOrColumn = false;
			this.selectRangeControllerItemHeader.SelectOptions.CropUsedDataRange = true;
			this.selectRangeControllerItemHeader.SelectOptions.ExpandIntoSheetUsedRange = false;
			this.selectRangeControllerItemHeader.SelectOptions.NullNotIntersectedUsedRange = false;
			this.selectRangeControllerItemHeader.SelectOptions.OneCell = false;
			this.selectRangeControllerItemHeader.SelectOptions.OneColumn = false;
			this.selectRangeControllerItemHeader.SelectOptions.OnlyCurrentSheet = false;
			this.selectRangeControllerItemHeader.SelectOptions.OnlyCurrentWorkbook = false;
			this.selectRangeControllerItemHeader.SelectOptions.RangeDialogText = null;
			this.selectRangeControllerItemHeader.SelectOptions.RangeDialogTitle = null;
			this.selectRangeControllerItemHeader.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
			this.selectRangeControllerItemHeader.SelectOptions.SelectionChangeEventEnabled = false;
			this.selectRangeControllerItemHeader.SelectRangeIfDialogCancelled = true;
			this.selectRangeControllerItemHeader.SelectRangeOnFocus = false;
			this.selectRangeControllerItemHeader.ShowButtonsOnlyFocused = false;
			this.selectRangeControllerItemHeader.ShowExpandRangeButton = false;
			this.selectRangeControllerItemHeader.ShowSelectRangeButton = true;
			this.selectRangeControllerItemHeader.ValidateOnTextChanged = true;
			this.selectRangeControllerItemHeader.ValidateOptions.AllowDates = false;
			this.selectRangeControllerItemHeader.ValidateOptions.AllowedFunctions = new string[0];
			this.selectRangeControllerItemHeader.ValidateOptions.AllowFunctions = false;
			this.selectRangeControllerItemHeader.ValidateOptions.AllowIntegers = false;
			this.selectRangeControllerItemHeader.ValidateOptions.Enabled = true;
			this.selectRangeControllerItemHeader.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
			this.selectRangeControllerItemHeader.ValidateOptions.MaxIntegerValue = 2147483647;
			this.selectRangeControllerItemHeader.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
			// 
			// swwWizard
			// 
			this.AcceptButton = this.buttonNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(620, 526);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.panelBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(620, 526);
            this.Name = "swwWizard";
			this.ShowInTaskbar = true;
			this.Text = "Split Table";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
			this.Shown += new System.EventHandler(this.on_Shown);
			this.tabPageFinish.ResumeLayout(false);
			this.tabPageFinish.PerformLayout();
			this.panelCurrentSettings.ResumeLayout(false);
			this.panelCurrentSettings.PerformLayout();
			this.tabPageSelectTable.ResumeLayout(false);
			this.tabPageSelectTable.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tabScenarious.ResumeLayout(false);
			this.tabScenarious.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxScenario)).EndInit();
			this.tabPageKeyColumns.ResumeLayout(false);
			this.tabPageKeyColumns.PerformLayout();
			this.tabPageAction.ResumeLayout(false);
			this.tabPageAction.PerformLayout();
			this.textBoxSaveTo.ResumeLayout(false);
			this.textBoxSaveTo.PerformLayout();
			this.tabPageAdditionalOptions.ResumeLayout(false);
			this.tabPageAdditionalOptions.PerformLayout();
			this.panelBottom.ResumeLayout(false);
			this.panelBottom.PerformLayout();
			this.ResumeLayout(false);
		}
        #endregion
	}
}
