using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Runtime.Versioning;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ObroVik;
using ObroVik.AddIns;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
  partial class xutMainForm
  {
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xutMainForm));
            this.panelDifference = new ObroVik.AddIns.AdxControls.Panel();
            this.checkBoxNegativeResult = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelArgumentsDiff = new ObroVik.AddIns.AdxControls.Label();
            this.diffLineSeparatorTopRight = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.diffLineSeparatorTopLeft = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.checkBoxAddTextLabels = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxCommonPluralLabels = new ObroVik.AddIns.AdxControls.CheckBox();
            this.infoTipCommonPluralLabels = new ObroVik.AddIns.AdxControls.InfoTip();
            this.checkBoxExcludeMonths = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxExcludeYears = new ObroVik.AddIns.AdxControls.CheckBox();
            this.comboBoxDifference = new ObroVik.AddIns.AdxControls.ComboBox();
            this.labelDifferenceIn = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxDate2 = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonDate2 = new ObroVik.AddIns.AdxControls.Button();
            this.labelDate2 = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxDate1 = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonDate1 = new ObroVik.AddIns.AdxControls.Button();
            this.checkBoxShowZeroDiff = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelDate1 = new ObroVik.AddIns.AdxControls.Label();
            this.checkBoxReturnAs = new ObroVik.AddIns.AdxControls.CheckBox();
            this.panelBottom = new ObroVik.AddIns.AdxControls.Panel();
            this.checkBoxUseLambdas = new ObroVik.AddIns.AdxControls.CheckBox();
            this.mainTabControl = new ObroVik.AddIns.AdxControls.TabControl();
            this.tabPage1 = new ObroVik.AddIns.AdxControls.TabPage();
            this.tabPage2 = new ObroVik.AddIns.AdxControls.TabPage();
            this.tabPage3 = new ObroVik.AddIns.AdxControls.TabPage();
            this.tabPage4 = new ObroVik.AddIns.AdxControls.TabPage();
            this.panelCalculate = new ObroVik.AddIns.AdxControls.Panel();
            this.leftArrowPictureBox = new ObroVik.AddIns.AdxControls.PictureBox();
            this.rightArrowPictureBox = new ObroVik.AddIns.AdxControls.PictureBox();
            this.hideTimeLinkLabel = new ObroVik.AddIns.AdxControls.LinkLabel();
            this.labelFormulaResult = new ObroVik.AddIns.AdxControls.Label();
            this.calcLineSeparatorBottomRight = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.showTimeLinkLabel = new ObroVik.AddIns.AdxControls.LinkLabel();
            this.labelArguments = new ObroVik.AddIns.AdxControls.Label();
            this.calcLineSeparatorTopRight = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.labelDescription = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxSeconds = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxMinutes = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxHours = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxResult = new ObroVik.AddIns.AdxControls.RichTextBox();
            this.calcLineSeparatorBottomLeft = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.calcLineSeparatorTopLeft = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.textBoxDays = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxSelectRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonDateTime = new ObroVik.AddIns.AdxControls.Button();
            this.textBoxWeeks = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxMonths = new ObroVik.AddIns.AdxControls.TextBox();
            this.textBoxYears = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelDate = new ObroVik.AddIns.AdxControls.Label();
            this.labelSeconds = new ObroVik.AddIns.AdxControls.Label();
            this.labelMinutes = new ObroVik.AddIns.AdxControls.Label();
            this.labelHours = new ObroVik.AddIns.AdxControls.Label();
            this.labelDays = new ObroVik.AddIns.AdxControls.Label();
            this.labelWeeks = new ObroVik.AddIns.AdxControls.Label();
            this.labelMounths = new ObroVik.AddIns.AdxControls.Label();
            this.labelYears = new ObroVik.AddIns.AdxControls.Label();
            this.dialogTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.selectRangeDialog = new ObroVik.AddIns.XL.SelectRangeDialog();
            this.backPanel = new ObroVik.AddIns.AdxControls.Panel();
            this.resultContextMenu = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.copyMenuItem = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.copyAllMenuItem = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.copyResultMenuItem = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.panelAge = new ObroVik.AddIns.AdxControls.Panel();
            this.checkBoxShowZeroAge = new ObroVik.AddIns.AdxControls.CheckBox();
            this.radioButtonSpecific = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioButtonToday = new ObroVik.AddIns.AdxControls.RadioButton();
            this.labelArgumentsAge = new ObroVik.AddIns.AdxControls.Label();
            this.ageLineSeparatorTopRight = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.ageLineSeparatorTopLeft = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.checkBoxAddTextAge = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxCommonPluralLabelsAge = new ObroVik.AddIns.AdxControls.CheckBox();
            this.infoTipCommonPluralLabelsAge = new ObroVik.AddIns.AdxControls.InfoTip();
            this.comboBoxAge = new ObroVik.AddIns.AdxControls.ComboBox();
            this.labelAge = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxSpecific = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonSpecificDate = new ObroVik.AddIns.AdxControls.Button();
            this.labelAgeOfDate = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxDateOfBirth = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonDateOfBirth = new ObroVik.AddIns.AdxControls.Button();
            this.labelDateOfBirth = new ObroVik.AddIns.AdxControls.Label();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
            this.srcItemRange = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemYears = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemMonths = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemWeeks = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemDays = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemHours = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemMinutes = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemSeconds = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemDate1 = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemDate2 = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemDateOfBirth = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.srcItemSpecificDate = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.infoTipReturnAs = new ObroVik.AddIns.AdxControls.InfoTip();
            this.panelDifference.SuspendLayout();
            this.textBoxDate2.SuspendLayout();
            this.textBoxDate1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.mainTabControl.SuspendLayout();
            this.panelCalculate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.leftArrowPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightArrowPictureBox)).BeginInit();
            this.textBoxSelectRange.SuspendLayout();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.backPanel.SuspendLayout();
            this.resultContextMenu.SuspendLayout();
            this.panelAge.SuspendLayout();
            this.textBoxSpecific.SuspendLayout();
            this.textBoxDateOfBirth.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDifference
            // 
            this.panelDifference.BackColor = System.Drawing.Color.Transparent;
            this.panelDifference.Controls.Add(this.checkBoxNegativeResult);
            this.panelDifference.Controls.Add(this.labelArgumentsDiff);
            this.panelDifference.Controls.Add(this.diffLineSeparatorTopRight);
            this.panelDifference.Controls.Add(this.diffLineSeparatorTopLeft);
            this.panelDifference.Controls.Add(this.checkBoxAddTextLabels);
            this.panelDifference.Controls.Add(this.checkBoxCommonPluralLabels);
            this.panelDifference.Controls.Add(this.infoTipCommonPluralLabels);
            this.panelDifference.Controls.Add(this.checkBoxExcludeMonths);
            this.panelDifference.Controls.Add(this.checkBoxExcludeYears);
            this.panelDifference.Controls.Add(this.comboBoxDifference);
            this.panelDifference.Controls.Add(this.labelDifferenceIn);
            this.panelDifference.Controls.Add(this.textBoxDate2);
            this.panelDifference.Controls.Add(this.labelDate2);
            this.panelDifference.Controls.Add(this.textBoxDate1);
            this.panelDifference.Controls.Add(this.checkBoxShowZeroDiff);
            this.panelDifference.Controls.Add(this.labelDate1);
            this.panelDifference.Location = new System.Drawing.Point(400, 43);
            this.panelDifference.Name = "panelDifference";
            this.panelDifference.PanelType = ObroVik.AddIns.AdxControls.PanelType.ElementColor1;
            this.panelDifference.Size = new System.Drawing.Size(398, 364);
            this.panelDifference.TabIndex = 3;
            // 
            // checkBoxNegativeResult
            // 
            this.checkBoxNegativeResult.AutoSize = true;
            this.checkBoxNegativeResult.Location = new System.Drawing.Point(171, 297);
            this.checkBoxNegativeResult.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxNegativeResult.Name = "checkBoxNegativeResult";
            this.checkBoxNegativeResult.Size = new System.Drawing.Size(187, 19);
            this.checkBoxNegativeResult.TabIndex = 13;
            this.checkBoxNegativeResult.Tag = "";
            this.checkBoxNegativeResult.Text = "Negative result if Date1 > Date2";
            this.checkBoxNegativeResult.UseDefaultStyle = true;
            // 
            // labelArgumentsDiff
            // 
            this.labelArgumentsDiff.AutoSize = true;
            this.labelArgumentsDiff.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelArgumentsDiff.LabelType = ObroVik.AddIns.AdxControls.LabelType.Highlited;
            this.labelArgumentsDiff.Location = new System.Drawing.Point(169, 11);
            this.labelArgumentsDiff.Name = "labelArgumentsDiff";
            this.labelArgumentsDiff.Size = new System.Drawing.Size(59, 15);
            this.labelArgumentsDiff.TabIndex = 1;
            this.labelArgumentsDiff.Text = "Arguments";
            // 
            // diffLineSeparatorTopRight
            // 
            this.diffLineSeparatorTopRight.Location = new System.Drawing.Point(232, 19);
            this.diffLineSeparatorTopRight.Name = "diffLineSeparatorTopRight";
            this.diffLineSeparatorTopRight.Size = new System.Drawing.Size(159, 1);
            this.diffLineSeparatorTopRight.TabIndex = 2;
            this.diffLineSeparatorTopRight.TabStop = false;
            this.diffLineSeparatorTopRight.UseDefaultStyle = true;
            // 
            // diffLineSeparatorTopLeft
            // 
            this.diffLineSeparatorTopLeft.Location = new System.Drawing.Point(6, 19);
            this.diffLineSeparatorTopLeft.Name = "diffLineSeparatorTopLeft";
            this.diffLineSeparatorTopLeft.Size = new System.Drawing.Size(159, 1);
            this.diffLineSeparatorTopLeft.TabIndex = 0;
            this.diffLineSeparatorTopLeft.TabStop = false;
            this.diffLineSeparatorTopLeft.UseDefaultStyle = true;
            // 
            // checkBoxAddTextLabels
            // 
            this.checkBoxAddTextLabels.AutoSize = true;
            this.checkBoxAddTextLabels.Checked = true;
            this.checkBoxAddTextLabels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddTextLabels.Location = new System.Drawing.Point(171, 249);
            this.checkBoxAddTextLabels.Name = "checkBoxAddTextLabels";
            this.checkBoxAddTextLabels.Size = new System.Drawing.Size(97, 19);
            this.checkBoxAddTextLabels.TabIndex = 11;
            this.checkBoxAddTextLabels.Text = "Add text label:";
            this.checkBoxAddTextLabels.UseDefaultStyle = true;
            this.checkBoxAddTextLabels.UseVisualStyleBackColor = true;
            // 
            // checkBoxCommonPluralLabels
            // 
            this.checkBoxCommonPluralLabels.AutoSize = true;
            this.checkBoxCommonPluralLabels.Checked = true;
            this.checkBoxCommonPluralLabels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCommonPluralLabels.Location = new System.Drawing.Point(171, 321);
            this.checkBoxCommonPluralLabels.Name = "checkBoxCommonPluralLabels";
            this.checkBoxCommonPluralLabels.Size = new System.Drawing.Size(144, 19);
            this.checkBoxCommonPluralLabels.TabIndex = 16;
            this.checkBoxCommonPluralLabels.Text = "More compact formula";
            this.checkBoxCommonPluralLabels.UseDefaultStyle = true;
            this.checkBoxCommonPluralLabels.UseVisualStyleBackColor = true;
            // 
            // infoTipCommonPluralLabels
            // 
            this.infoTipCommonPluralLabels.AutoSize = true;
            this.infoTipCommonPluralLabels.BindControl = this.checkBoxCommonPluralLabels;
            this.infoTipCommonPluralLabels.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Icon;
            this.infoTipCommonPluralLabels.Location = new System.Drawing.Point(315, 323);
            this.infoTipCommonPluralLabels.Name = "infoTipCommonPluralLabels";
            this.infoTipCommonPluralLabels.ShowTopLeft = false;
            this.infoTipCommonPluralLabels.Size = new System.Drawing.Size(16, 16);
            this.infoTipCommonPluralLabels.TabIndex = 156;
            this.infoTipCommonPluralLabels.TabStop = false;
            // 
            // checkBoxExcludeMonths
            // 
            this.checkBoxExcludeMonths.AutoSize = true;
            this.checkBoxExcludeMonths.Location = new System.Drawing.Point(18, 273);
            this.checkBoxExcludeMonths.Name = "checkBoxExcludeMonths";
            this.checkBoxExcludeMonths.Size = new System.Drawing.Size(106, 19);
            this.checkBoxExcludeMonths.TabIndex = 10;
            this.checkBoxExcludeMonths.Tag = "";
            this.checkBoxExcludeMonths.Text = "Exclude months";
            this.checkBoxExcludeMonths.UseDefaultStyle = true;
            this.checkBoxExcludeMonths.UseVisualStyleBackColor = true;
            // 
            // checkBoxExcludeYears
            // 
            this.checkBoxExcludeYears.AutoSize = true;
            this.checkBoxExcludeYears.Location = new System.Drawing.Point(18, 249);
            this.checkBoxExcludeYears.Name = "checkBoxExcludeYears";
            this.checkBoxExcludeYears.Size = new System.Drawing.Size(92, 19);
            this.checkBoxExcludeYears.TabIndex = 9;
            this.checkBoxExcludeYears.Tag = "";
            this.checkBoxExcludeYears.Text = "Exclude years";
            this.checkBoxExcludeYears.UseDefaultStyle = true;
            this.checkBoxExcludeYears.UseVisualStyleBackColor = true;
            // 
            // comboBoxDifference
            // 
            this.comboBoxDifference.AllowOnlyNumbers = false;
            this.comboBoxDifference.AllowPopupWhenTextChanged = true;
            this.comboBoxDifference.AutoResetErrorMode = true;
            this.comboBoxDifference.DescriptionWidthPercent = 65;
            this.comboBoxDifference.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.comboBoxDifference.IgnoreCaseBehaviour = false;
            this.comboBoxDifference.IsDropDown = true;
            this.comboBoxDifference.IsSymbolsTyping = false;
            this.comboBoxDifference.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxDifference.Items")));
            this.comboBoxDifference.Location = new System.Drawing.Point(18, 199);
            this.comboBoxDifference.MaxLength = 32767;
            this.comboBoxDifference.MaxPopupItemsCount = 10;
            this.comboBoxDifference.Name = "comboBoxDifference";
            this.comboBoxDifference.PasswordChar = '\0';
            this.comboBoxDifference.Placeholder = null;
            this.comboBoxDifference.SelectedIndex = -1;
            this.comboBoxDifference.ShowDescription = true;
            this.comboBoxDifference.ShowDropButton = true;
            this.comboBoxDifference.Size = new System.Drawing.Size(362, 24);
            this.comboBoxDifference.TabIndex = 8;
            this.comboBoxDifference.Tag = "";
            this.comboBoxDifference.UseDefaultStyle = true;
            this.comboBoxDifference.Value = "";
            // 
            // labelDifferenceIn
            // 
            this.labelDifferenceIn.AutoSize = true;
            this.labelDifferenceIn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelDifferenceIn.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelDifferenceIn.Location = new System.Drawing.Point(18, 179);
            this.labelDifferenceIn.Name = "labelDifferenceIn";
            this.labelDifferenceIn.Size = new System.Drawing.Size(70, 15);
            this.labelDifferenceIn.TabIndex = 7;
            this.labelDifferenceIn.Text = "Difference in:";
            // 
            // textBoxDate2
            // 
            this.textBoxDate2.AllowOnlyNumbers = false;
            this.textBoxDate2.AutoResetErrorMode = true;
            this.textBoxDate2.AutoScroll = false;
            this.textBoxDate2.Buttons.Add(this.buttonDate2);
            this.textBoxDate2.Controls.Add(this.buttonDate2);
            this.textBoxDate2.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxDate2.Location = new System.Drawing.Point(18, 133);
            this.textBoxDate2.MaxLength = 32767;
            this.textBoxDate2.Multiline = false;
            this.textBoxDate2.Name = "textBoxDate2";
            this.textBoxDate2.NullValue = null;
            this.textBoxDate2.PasswordChar = '\0';
            this.textBoxDate2.Placeholder = null;
            this.textBoxDate2.ReadOnly = false;
            this.textBoxDate2.ShortcutsEnabled = true;
            this.textBoxDate2.ShowButtonsOnlyFocused = false;
            this.textBoxDate2.Size = new System.Drawing.Size(362, 24);
            this.textBoxDate2.TabIndex = 6;
            this.textBoxDate2.Tag = "22";
            this.textBoxDate2.UseDefaultStyle = true;
            // 
            // buttonDate2
            // 
            this.buttonDate2.Badge = -1;
            this.buttonDate2.BadgeImage = null;
            this.buttonDate2.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonDate2.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonDate2.DisabledBadgeImage = null;
            this.buttonDate2.DisabledImage = null;
            this.buttonDate2.DisabledImageSprite = null;
            this.buttonDate2.DisableTableStyle = false;
            this.buttonDate2.Image = null;
            this.buttonDate2.ImageSprite = null;
            this.buttonDate2.Location = new System.Drawing.Point(339, 1);
            this.buttonDate2.MaximumSize = new System.Drawing.Size(22, 22);
            this.buttonDate2.MinimumSize = new System.Drawing.Size(22, 22);
            this.buttonDate2.Name = "buttonDate2";
            this.buttonDate2.Size = new System.Drawing.Size(22, 22);
            this.buttonDate2.TabIndex = 0;
            this.buttonDate2.Text = null;
            this.buttonDate2.UseVisualStyleBackColor = true;
            this.buttonDate2.WithArrow = false;
            // 
            // labelDate2
            // 
            this.labelDate2.AutoSize = true;
            this.labelDate2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelDate2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelDate2.Location = new System.Drawing.Point(18, 113);
            this.labelDate2.Name = "labelDate2";
            this.labelDate2.Size = new System.Drawing.Size(36, 15);
            this.labelDate2.TabIndex = 5;
            this.labelDate2.Text = "Date 2:";
            // 
            // textBoxDate1
            // 
            this.textBoxDate1.AllowOnlyNumbers = false;
            this.textBoxDate1.AutoResetErrorMode = true;
            this.textBoxDate1.AutoScroll = false;
            this.textBoxDate1.Buttons.Add(this.buttonDate1);
            this.textBoxDate1.Controls.Add(this.buttonDate1);
            this.textBoxDate1.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxDate1.Location = new System.Drawing.Point(18, 67);
            this.textBoxDate1.MaxLength = 32767;
            this.textBoxDate1.Multiline = false;
            this.textBoxDate1.Name = "textBoxDate1";
            this.textBoxDate1.NullValue = null;
            this.textBoxDate1.PasswordChar = '\0';
            this.textBoxDate1.Placeholder = null;
            this.textBoxDate1.ReadOnly = false;
            this.textBoxDate1.ShortcutsEnabled = true;
            this.textBoxDate1.ShowButtonsOnlyFocused = false;
            this.textBoxDate1.Size = new System.Drawing.Size(362, 24);
            this.textBoxDate1.TabIndex = 4;
            this.textBoxDate1.Tag = "21";
            this.textBoxDate1.UseDefaultStyle = true;
            // 
            // buttonDate1
            // 
            this.buttonDate1.Badge = -1;
            this.buttonDate1.BadgeImage = null;
            this.buttonDate1.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonDate1.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonDate1.DisabledBadgeImage = null;
            this.buttonDate1.DisabledImage = null;
            this.buttonDate1.DisabledImageSprite = null;
            this.buttonDate1.DisableTableStyle = false;
            this.buttonDate1.Image = null;
            this.buttonDate1.ImageSprite = null;
            this.buttonDate1.Location = new System.Drawing.Point(339, 1);
            this.buttonDate1.MaximumSize = new System.Drawing.Size(22, 22);
            this.buttonDate1.MinimumSize = new System.Drawing.Size(22, 22);
            this.buttonDate1.Name = "buttonDate1";
            this.buttonDate1.Size = new System.Drawing.Size(22, 22);
            this.buttonDate1.TabIndex = 0;
            this.buttonDate1.Text = null;
            this.buttonDate1.UseVisualStyleBackColor = true;
            this.buttonDate1.WithArrow = false;
            // 
            // checkBoxShowZeroDiff
            // 
            this.checkBoxShowZeroDiff.AutoSize = true;
            this.checkBoxShowZeroDiff.Location = new System.Drawing.Point(171, 273);
            this.checkBoxShowZeroDiff.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxShowZeroDiff.Name = "checkBoxShowZeroDiff";
            this.checkBoxShowZeroDiff.Size = new System.Drawing.Size(142, 19);
            this.checkBoxShowZeroDiff.TabIndex = 12;
            this.checkBoxShowZeroDiff.Tag = "";
            this.checkBoxShowZeroDiff.Text = "Do not show zero units";
            this.checkBoxShowZeroDiff.UseDefaultStyle = true;
            // 
            // labelDate1
            // 
            this.labelDate1.AutoSize = true;
            this.labelDate1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelDate1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelDate1.Location = new System.Drawing.Point(18, 47);
            this.labelDate1.Name = "labelDate1";
            this.labelDate1.Size = new System.Drawing.Size(36, 15);
            this.labelDate1.TabIndex = 3;
            this.labelDate1.Text = "Date 1:";
            // 
            // checkBoxReturnAs
            // 
            this.checkBoxReturnAs.AutoSize = true;
            this.checkBoxReturnAs.Location = new System.Drawing.Point(171, 5);
            this.checkBoxReturnAs.Name = "checkBoxReturnAs";
            this.checkBoxReturnAs.Size = new System.Drawing.Size(115, 19);
            this.checkBoxReturnAs.TabIndex = 10;
            this.checkBoxReturnAs.Tag = "";
            this.checkBoxReturnAs.Text = "Return as number";
            this.checkBoxReturnAs.UseDefaultStyle = true;
            this.checkBoxReturnAs.UseVisualStyleBackColor = true;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.checkBoxUseLambdas);
            this.panelBottom.Controls.Add(this.checkBoxReturnAs);
            this.panelBottom.Controls.Add(this.infoTipReturnAs);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 409);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.PanelType = ObroVik.AddIns.AdxControls.PanelType.ElementColor1;
            this.panelBottom.Size = new System.Drawing.Size(1204, 30);
            this.panelBottom.TabIndex = 26;
            // 
            // checkBoxUseLambdas
            // 
            this.checkBoxUseLambdas.AutoSize = true;
            this.checkBoxUseLambdas.Location = new System.Drawing.Point(18, 5);
            this.checkBoxUseLambdas.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxUseLambdas.Name = "checkBoxUseLambdas";
            this.checkBoxUseLambdas.Size = new System.Drawing.Size(96, 19);
            this.checkBoxUseLambdas.TabIndex = 26;
            this.checkBoxUseLambdas.Tag = "";
            this.checkBoxUseLambdas.Text = "Use LAMBDAs";
            this.checkBoxUseLambdas.UseDefaultStyle = true;
            // 
            // mainTabControl
            // 
            this.mainTabControl.ActiveTabIndex = 0;
            this.mainTabControl.BackColor = System.Drawing.Color.White;
            this.mainTabControl.Controls.Add(this.tabPage1);
            this.mainTabControl.Controls.Add(this.tabPage2);
            this.mainTabControl.Controls.Add(this.tabPage3);
            this.mainTabControl.Controls.Add(this.tabPage4);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.ForeColor = System.Drawing.Color.White;
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.ShowHeader = true;
            this.mainTabControl.Size = new System.Drawing.Size(1204, 36);
            this.mainTabControl.TabIndex = 1;
            this.mainTabControl.TabPages.Add(this.tabPage1);
            this.mainTabControl.TabPages.Add(this.tabPage2);
            this.mainTabControl.TabPages.Add(this.tabPage3);
            this.mainTabControl.TabPages.Add(this.tabPage4);
            this.mainTabControl.TabType = ObroVik.AddIns.AdxControls.TabType.Wizard;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(0, 36);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.PanelType = ObroVik.AddIns.AdxControls.PanelType.ElementColor1;
            this.tabPage1.Size = new System.Drawing.Size(1204, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.TabStop = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(0, 36);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.PanelType = ObroVik.AddIns.AdxControls.PanelType.ElementColor1;
            this.tabPage2.Size = new System.Drawing.Size(1204, 0);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.TabStop = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(0, 36);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.PanelType = ObroVik.AddIns.AdxControls.PanelType.ElementColor1;
            this.tabPage3.Size = new System.Drawing.Size(1204, 0);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.TabStop = false;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(0, 36);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.PanelType = ObroVik.AddIns.AdxControls.PanelType.ElementColor1;
            this.tabPage4.Size = new System.Drawing.Size(1204, 0);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.TabStop = false;
            // 
            // panelCalculate
            // 
            this.panelCalculate.BackColor = System.Drawing.Color.Transparent;
            this.panelCalculate.Controls.Add(this.leftArrowPictureBox);
            this.panelCalculate.Controls.Add(this.rightArrowPictureBox);
            this.panelCalculate.Controls.Add(this.hideTimeLinkLabel);
            this.panelCalculate.Controls.Add(this.labelFormulaResult);
            this.panelCalculate.Controls.Add(this.calcLineSeparatorBottomRight);
            this.panelCalculate.Controls.Add(this.showTimeLinkLabel);
            this.panelCalculate.Controls.Add(this.labelArguments);
            this.panelCalculate.Controls.Add(this.calcLineSeparatorTopRight);
            this.panelCalculate.Controls.Add(this.labelDescription);
            this.panelCalculate.Controls.Add(this.textBoxSeconds);
            this.panelCalculate.Controls.Add(this.textBoxMinutes);
            this.panelCalculate.Controls.Add(this.textBoxHours);
            this.panelCalculate.Controls.Add(this.textBoxResult);
            this.panelCalculate.Controls.Add(this.calcLineSeparatorBottomLeft);
            this.panelCalculate.Controls.Add(this.calcLineSeparatorTopLeft);
            this.panelCalculate.Controls.Add(this.textBoxDays);
            this.panelCalculate.Controls.Add(this.textBoxSelectRange);
            this.panelCalculate.Controls.Add(this.textBoxWeeks);
            this.panelCalculate.Controls.Add(this.textBoxMonths);
            this.panelCalculate.Controls.Add(this.textBoxYears);
            this.panelCalculate.Controls.Add(this.labelDate);
            this.panelCalculate.Controls.Add(this.labelSeconds);
            this.panelCalculate.Controls.Add(this.labelMinutes);
            this.panelCalculate.Controls.Add(this.labelHours);
            this.panelCalculate.Controls.Add(this.labelDays);
            this.panelCalculate.Controls.Add(this.labelWeeks);
            this.panelCalculate.Controls.Add(this.labelMounths);
            this.panelCalculate.Controls.Add(this.labelYears);
            this.panelCalculate.Location = new System.Drawing.Point(0, 43);
            this.panelCalculate.Name = "panelCalculate";
            this.panelCalculate.PanelType = ObroVik.AddIns.AdxControls.PanelType.ElementColor1;
            this.panelCalculate.Size = new System.Drawing.Size(398, 364);
            this.panelCalculate.TabIndex = 2;
            // 
            // leftArrowPictureBox
            // 
            this.leftArrowPictureBox.Location = new System.Drawing.Point(298, 221);
            this.leftArrowPictureBox.Name = "leftArrowPictureBox";
            this.leftArrowPictureBox.Size = new System.Drawing.Size(14, 14);
            this.leftArrowPictureBox.TabIndex = 53;
            this.leftArrowPictureBox.TabStop = false;
            // 
            // rightArrowPictureBox
            // 
            this.rightArrowPictureBox.Location = new System.Drawing.Point(109, 221);
            this.rightArrowPictureBox.Name = "rightArrowPictureBox";
            this.rightArrowPictureBox.Size = new System.Drawing.Size(14, 14);
            this.rightArrowPictureBox.TabIndex = 52;
            this.rightArrowPictureBox.TabStop = false;
            // 
            // hideTimeLinkLabel
            // 
            this.hideTimeLinkLabel.AutoSize = true;
            this.hideTimeLinkLabel.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.hideTimeLinkLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.hideTimeLinkLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.hideTimeLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.hideTimeLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.hideTimeLinkLabel.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.Default;
            this.hideTimeLinkLabel.Location = new System.Drawing.Point(317, 221);
            this.hideTimeLinkLabel.Name = "hideTimeLinkLabel";
            this.hideTimeLinkLabel.Size = new System.Drawing.Size(59, 15);
            this.hideTimeLinkLabel.TabIndex = 21;
            this.hideTimeLinkLabel.TabStop = true;
            this.hideTimeLinkLabel.Text = "Hide time";
            this.hideTimeLinkLabel.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelFormulaResult
            // 
            this.labelFormulaResult.AutoSize = true;
            this.labelFormulaResult.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFormulaResult.LabelType = ObroVik.AddIns.AdxControls.LabelType.Highlited;
            this.labelFormulaResult.Location = new System.Drawing.Point(160, 263);
            this.labelFormulaResult.Name = "labelFormulaResult";
            this.labelFormulaResult.Size = new System.Drawing.Size(76, 15);
            this.labelFormulaResult.TabIndex = 23;
            this.labelFormulaResult.Text = "Formula result";
            // 
            // calcLineSeparatorBottomRight
            // 
            this.calcLineSeparatorBottomRight.Location = new System.Drawing.Point(240, 271);
            this.calcLineSeparatorBottomRight.Name = "calcLineSeparatorBottomRight";
            this.calcLineSeparatorBottomRight.Size = new System.Drawing.Size(150, 1);
            this.calcLineSeparatorBottomRight.TabIndex = 24;
            this.calcLineSeparatorBottomRight.TabStop = false;
            this.calcLineSeparatorBottomRight.UseDefaultStyle = true;
            // 
            // showTimeLinkLabel
            // 
            this.showTimeLinkLabel.AutoSize = true;
            this.showTimeLinkLabel.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.showTimeLinkLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.showTimeLinkLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.showTimeLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.showTimeLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.showTimeLinkLabel.LinkLabelType = ObroVik.AddIns.AdxControls.LinkLabelType.Default;
            this.showTimeLinkLabel.Location = new System.Drawing.Point(18, 221);
            this.showTimeLinkLabel.Name = "showTimeLinkLabel";
            this.showTimeLinkLabel.Size = new System.Drawing.Size(94, 15);
            this.showTimeLinkLabel.TabIndex = 14;
            this.showTimeLinkLabel.TabStop = true;
            this.showTimeLinkLabel.Text = "Show time fields";
            this.showTimeLinkLabel.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelArguments
            // 
            this.labelArguments.AutoSize = true;
            this.labelArguments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelArguments.LabelType = ObroVik.AddIns.AdxControls.LabelType.Highlited;
            this.labelArguments.Location = new System.Drawing.Point(169, 11);
            this.labelArguments.Name = "labelArguments";
            this.labelArguments.Size = new System.Drawing.Size(59, 15);
            this.labelArguments.TabIndex = 1;
            this.labelArguments.Text = "Arguments";
            // 
            // calcLineSeparatorTopRight
            // 
            this.calcLineSeparatorTopRight.Location = new System.Drawing.Point(232, 19);
            this.calcLineSeparatorTopRight.Name = "calcLineSeparatorTopRight";
            this.calcLineSeparatorTopRight.Size = new System.Drawing.Size(159, 1);
            this.calcLineSeparatorTopRight.TabIndex = 2;
            this.calcLineSeparatorTopRight.TabStop = false;
            this.calcLineSeparatorTopRight.UseDefaultStyle = true;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelDescription.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelDescription.Location = new System.Drawing.Point(18, 113);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(161, 15);
            this.labelDescription.TabIndex = 5;
            this.labelDescription.Text = "Enter a number or select a cell:";
            // 
            // textBoxSeconds
            // 
            this.textBoxSeconds.AllowOnlyNumbers = false;
            this.textBoxSeconds.AutoResetErrorMode = true;
            this.textBoxSeconds.AutoScroll = false;
            this.textBoxSeconds.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxSeconds.Location = new System.Drawing.Point(204, 217);
            this.textBoxSeconds.MaxLength = 32767;
            this.textBoxSeconds.Multiline = false;
            this.textBoxSeconds.Name = "textBoxSeconds";
            this.textBoxSeconds.NullValue = "0";
            this.textBoxSeconds.PasswordChar = '\0';
            this.textBoxSeconds.Placeholder = null;
            this.textBoxSeconds.ReadOnly = false;
            this.textBoxSeconds.ShortcutsEnabled = true;
            this.textBoxSeconds.ShowButtonsOnlyFocused = true;
            this.textBoxSeconds.Size = new System.Drawing.Size(82, 24);
            this.textBoxSeconds.TabIndex = 20;
            this.textBoxSeconds.Tag = "8";
            this.textBoxSeconds.Text = "0";
            this.textBoxSeconds.UseDefaultStyle = true;
            // 
            // textBoxMinutes
            // 
            this.textBoxMinutes.AllowOnlyNumbers = false;
            this.textBoxMinutes.AutoResetErrorMode = true;
            this.textBoxMinutes.AutoScroll = false;
            this.textBoxMinutes.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxMinutes.Location = new System.Drawing.Point(111, 217);
            this.textBoxMinutes.MaxLength = 32767;
            this.textBoxMinutes.Multiline = false;
            this.textBoxMinutes.Name = "textBoxMinutes";
            this.textBoxMinutes.NullValue = "0";
            this.textBoxMinutes.PasswordChar = '\0';
            this.textBoxMinutes.Placeholder = null;
            this.textBoxMinutes.ReadOnly = false;
            this.textBoxMinutes.ShortcutsEnabled = true;
            this.textBoxMinutes.ShowButtonsOnlyFocused = true;
            this.textBoxMinutes.Size = new System.Drawing.Size(82, 24);
            this.textBoxMinutes.TabIndex = 18;
            this.textBoxMinutes.Tag = "7";
            this.textBoxMinutes.Text = "0";
            this.textBoxMinutes.UseDefaultStyle = true;
            // 
            // textBoxHours
            // 
            this.textBoxHours.AllowOnlyNumbers = false;
            this.textBoxHours.AutoResetErrorMode = true;
            this.textBoxHours.AutoScroll = false;
            this.textBoxHours.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxHours.Location = new System.Drawing.Point(18, 217);
            this.textBoxHours.MaxLength = 32767;
            this.textBoxHours.Multiline = false;
            this.textBoxHours.Name = "textBoxHours";
            this.textBoxHours.NullValue = "0";
            this.textBoxHours.PasswordChar = '\0';
            this.textBoxHours.Placeholder = null;
            this.textBoxHours.ReadOnly = false;
            this.textBoxHours.ShortcutsEnabled = true;
            this.textBoxHours.ShowButtonsOnlyFocused = true;
            this.textBoxHours.Size = new System.Drawing.Size(82, 24);
            this.textBoxHours.TabIndex = 16;
            this.textBoxHours.Tag = "6";
            this.textBoxHours.Text = "0";
            this.textBoxHours.UseDefaultStyle = true;
            // 
            // textBoxResult
            // 
            this.textBoxResult.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxResult.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxResult.Location = new System.Drawing.Point(17, 287);
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.Size = new System.Drawing.Size(363, 63);
            this.textBoxResult.TabIndex = 25;
            this.textBoxResult.Text = "";
            // 
            // calcLineSeparatorBottomLeft
            // 
            this.calcLineSeparatorBottomLeft.Location = new System.Drawing.Point(6, 271);
            this.calcLineSeparatorBottomLeft.Name = "calcLineSeparatorBottomLeft";
            this.calcLineSeparatorBottomLeft.Size = new System.Drawing.Size(152, 1);
            this.calcLineSeparatorBottomLeft.TabIndex = 22;
            this.calcLineSeparatorBottomLeft.TabStop = false;
            this.calcLineSeparatorBottomLeft.UseDefaultStyle = true;
            // 
            // calcLineSeparatorTopLeft
            // 
            this.calcLineSeparatorTopLeft.Location = new System.Drawing.Point(6, 19);
            this.calcLineSeparatorTopLeft.Name = "calcLineSeparatorTopLeft";
            this.calcLineSeparatorTopLeft.Size = new System.Drawing.Size(159, 1);
            this.calcLineSeparatorTopLeft.TabIndex = 0;
            this.calcLineSeparatorTopLeft.TabStop = false;
            this.calcLineSeparatorTopLeft.UseDefaultStyle = true;
            // 
            // textBoxDays
            // 
            this.textBoxDays.AllowOnlyNumbers = false;
            this.textBoxDays.AutoResetErrorMode = true;
            this.textBoxDays.AutoScroll = false;
            this.textBoxDays.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxDays.Location = new System.Drawing.Point(297, 163);
            this.textBoxDays.MaxLength = 32767;
            this.textBoxDays.Multiline = false;
            this.textBoxDays.Name = "textBoxDays";
            this.textBoxDays.NullValue = "0";
            this.textBoxDays.PasswordChar = '\0';
            this.textBoxDays.Placeholder = null;
            this.textBoxDays.ReadOnly = false;
            this.textBoxDays.ShortcutsEnabled = true;
            this.textBoxDays.ShowButtonsOnlyFocused = true;
            this.textBoxDays.Size = new System.Drawing.Size(82, 24);
            this.textBoxDays.TabIndex = 13;
            this.textBoxDays.Tag = "5";
            this.textBoxDays.Text = "0";
            this.textBoxDays.UseDefaultStyle = true;
            // 
            // textBoxSelectRange
            // 
            this.textBoxSelectRange.AllowOnlyNumbers = false;
            this.textBoxSelectRange.AutoResetErrorMode = true;
            this.textBoxSelectRange.AutoScroll = false;
            this.textBoxSelectRange.Buttons.Add(this.buttonDateTime);
            this.textBoxSelectRange.Controls.Add(this.buttonDateTime);
            this.textBoxSelectRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxSelectRange.Location = new System.Drawing.Point(18, 67);
            this.textBoxSelectRange.MaxLength = 32767;
            this.textBoxSelectRange.Multiline = false;
            this.textBoxSelectRange.Name = "textBoxSelectRange";
            this.textBoxSelectRange.NullValue = null;
            this.textBoxSelectRange.PasswordChar = '\0';
            this.textBoxSelectRange.Placeholder = null;
            this.textBoxSelectRange.ReadOnly = false;
            this.textBoxSelectRange.ShortcutsEnabled = true;
            this.textBoxSelectRange.ShowButtonsOnlyFocused = false;
            this.textBoxSelectRange.Size = new System.Drawing.Size(362, 24);
            this.textBoxSelectRange.TabIndex = 4;
            this.textBoxSelectRange.Tag = "1";
            this.textBoxSelectRange.UseDefaultStyle = true;
            // 
            // buttonDateTime
            // 
            this.buttonDateTime.Badge = -1;
            this.buttonDateTime.BadgeImage = null;
            this.buttonDateTime.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonDateTime.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonDateTime.DisabledBadgeImage = null;
            this.buttonDateTime.DisabledImage = null;
            this.buttonDateTime.DisabledImageSprite = null;
            this.buttonDateTime.DisableTableStyle = false;
            this.buttonDateTime.Image = null;
            this.buttonDateTime.ImageSprite = null;
            this.buttonDateTime.Location = new System.Drawing.Point(339, 1);
            this.buttonDateTime.MaximumSize = new System.Drawing.Size(22, 22);
            this.buttonDateTime.MinimumSize = new System.Drawing.Size(22, 22);
            this.buttonDateTime.Name = "buttonDateTime";
            this.buttonDateTime.Size = new System.Drawing.Size(22, 22);
            this.buttonDateTime.TabIndex = 0;
            this.buttonDateTime.Text = null;
            this.buttonDateTime.UseVisualStyleBackColor = true;
            this.buttonDateTime.WithArrow = false;
            // 
            // textBoxWeeks
            // 
            this.textBoxWeeks.AllowOnlyNumbers = false;
            this.textBoxWeeks.AutoResetErrorMode = true;
            this.textBoxWeeks.AutoScroll = false;
            this.textBoxWeeks.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxWeeks.Location = new System.Drawing.Point(204, 163);
            this.textBoxWeeks.MaxLength = 32767;
            this.textBoxWeeks.Multiline = false;
            this.textBoxWeeks.Name = "textBoxWeeks";
            this.textBoxWeeks.NullValue = "0";
            this.textBoxWeeks.PasswordChar = '\0';
            this.textBoxWeeks.Placeholder = null;
            this.textBoxWeeks.ReadOnly = false;
            this.textBoxWeeks.ShortcutsEnabled = true;
            this.textBoxWeeks.ShowButtonsOnlyFocused = true;
            this.textBoxWeeks.Size = new System.Drawing.Size(82, 24);
            this.textBoxWeeks.TabIndex = 11;
            this.textBoxWeeks.Tag = "4";
            this.textBoxWeeks.Text = "0";
            this.textBoxWeeks.UseDefaultStyle = true;
            // 
            // textBoxMonths
            // 
            this.textBoxMonths.AllowOnlyNumbers = false;
            this.textBoxMonths.AutoResetErrorMode = true;
            this.textBoxMonths.AutoScroll = false;
            this.textBoxMonths.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxMonths.Location = new System.Drawing.Point(111, 163);
            this.textBoxMonths.MaxLength = 32767;
            this.textBoxMonths.Multiline = false;
            this.textBoxMonths.Name = "textBoxMonths";
            this.textBoxMonths.NullValue = "0";
            this.textBoxMonths.PasswordChar = '\0';
            this.textBoxMonths.Placeholder = null;
            this.textBoxMonths.ReadOnly = false;
            this.textBoxMonths.ShortcutsEnabled = true;
            this.textBoxMonths.ShowButtonsOnlyFocused = true;
            this.textBoxMonths.Size = new System.Drawing.Size(82, 24);
            this.textBoxMonths.TabIndex = 9;
            this.textBoxMonths.Tag = "3";
            this.textBoxMonths.Text = "0";
            this.textBoxMonths.UseDefaultStyle = true;
            // 
            // textBoxYears
            // 
            this.textBoxYears.AllowOnlyNumbers = false;
            this.textBoxYears.AutoResetErrorMode = true;
            this.textBoxYears.AutoScroll = false;
            this.textBoxYears.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxYears.Location = new System.Drawing.Point(18, 163);
            this.textBoxYears.MaxLength = 32767;
            this.textBoxYears.Multiline = false;
            this.textBoxYears.Name = "textBoxYears";
            this.textBoxYears.NullValue = "0";
            this.textBoxYears.PasswordChar = '\0';
            this.textBoxYears.Placeholder = null;
            this.textBoxYears.ReadOnly = false;
            this.textBoxYears.ShortcutsEnabled = true;
            this.textBoxYears.ShowButtonsOnlyFocused = true;
            this.textBoxYears.Size = new System.Drawing.Size(82, 24);
            this.textBoxYears.TabIndex = 7;
            this.textBoxYears.Tag = "2";
            this.textBoxYears.Text = "0";
            this.textBoxYears.UseDefaultStyle = true;
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelDate.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelDate.Location = new System.Drawing.Point(18, 47);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(211, 15);
            this.labelDate.TabIndex = 3;
            this.labelDate.Text = "Enter a date as m/d/yyyy or select a cell:";
            // 
            // labelSeconds
            // 
            this.labelSeconds.AutoSize = true;
            this.labelSeconds.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSeconds.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelSeconds.Location = new System.Drawing.Point(204, 197);
            this.labelSeconds.Name = "labelSeconds";
            this.labelSeconds.Size = new System.Drawing.Size(47, 15);
            this.labelSeconds.TabIndex = 19;
            this.labelSeconds.Text = "Seconds:";
            // 
            // labelMinutes
            // 
            this.labelMinutes.AutoSize = true;
            this.labelMinutes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelMinutes.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelMinutes.Location = new System.Drawing.Point(111, 197);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size(46, 15);
            this.labelMinutes.TabIndex = 17;
            this.labelMinutes.Text = "Minutes:";
            // 
            // labelHours
            // 
            this.labelHours.AutoSize = true;
            this.labelHours.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelHours.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelHours.Location = new System.Drawing.Point(18, 197);
            this.labelHours.Name = "labelHours";
            this.labelHours.Size = new System.Drawing.Size(35, 15);
            this.labelHours.TabIndex = 15;
            this.labelHours.Text = "Hours:";
            // 
            // labelDays
            // 
            this.labelDays.AutoSize = true;
            this.labelDays.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelDays.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelDays.Location = new System.Drawing.Point(297, 143);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new System.Drawing.Size(28, 15);
            this.labelDays.TabIndex = 12;
            this.labelDays.Text = "Days:";
            // 
            // labelWeeks
            // 
            this.labelWeeks.AutoSize = true;
            this.labelWeeks.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelWeeks.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelWeeks.Location = new System.Drawing.Point(204, 143);
            this.labelWeeks.Name = "labelWeeks";
            this.labelWeeks.Size = new System.Drawing.Size(37, 15);
            this.labelWeeks.TabIndex = 10;
            this.labelWeeks.Text = "Weeks:";
            // 
            // labelMounths
            // 
            this.labelMounths.AutoSize = true;
            this.labelMounths.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelMounths.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelMounths.Location = new System.Drawing.Point(111, 143);
            this.labelMounths.Name = "labelMounths";
            this.labelMounths.Size = new System.Drawing.Size(44, 15);
            this.labelMounths.TabIndex = 8;
            this.labelMounths.Text = "Months:";
            // 
            // labelYears
            // 
            this.labelYears.AutoSize = true;
            this.labelYears.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelYears.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelYears.Location = new System.Drawing.Point(18, 143);
            this.labelYears.Name = "labelYears";
            this.labelYears.Size = new System.Drawing.Size(30, 15);
            this.labelYears.TabIndex = 6;
            this.labelYears.Text = "Years:";
            // 
            // dialogTemplate
            // 
            this.dialogTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.dialogTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.dialogTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.dialogTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.dialogTemplate.BottomPanel.BackColor = System.Drawing.Color.Transparent;
            this.dialogTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dialogTemplate.BottomPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dialogTemplate.BottomPanel.Location = new System.Drawing.Point(0, 439);
            this.dialogTemplate.BottomPanel.Name = "bottomPanel";
            this.dialogTemplate.BottomPanel.NeverShowActivateButton = false;
            this.dialogTemplate.BottomPanel.ShowAboutButton = true;
            this.dialogTemplate.BottomPanel.ShowActivateButton = true;
            this.dialogTemplate.BottomPanel.ShowBarMenu = true;
            this.dialogTemplate.BottomPanel.ShowCollectionHelp = false;
            this.dialogTemplate.BottomPanel.ShowF1Button = true;
            this.dialogTemplate.BottomPanel.ShowHelpButton = true;
            this.dialogTemplate.BottomPanel.ShowHomeButton = false;
            this.dialogTemplate.BottomPanel.ShowLogoButton = false;
            this.dialogTemplate.BottomPanel.ShowNoticeButton = false;
            this.dialogTemplate.BottomPanel.ShowOptionsButton = false;
            this.dialogTemplate.BottomPanel.ShowSupportButton = true;
            this.dialogTemplate.BottomPanel.Size = new System.Drawing.Size(1204, 56);
            this.dialogTemplate.BottomPanel.TabIndex = 5;
            this.dialogTemplate.BottomPanel.ThreadInfoProperties = null;
            this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.EnableOkButton = true;
            this.dialogTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dialogTemplate.InnerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.dialogTemplate.InnerPanel.Controls.Add(this.panelBottom);
            this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.InnerPanel.Name = "innerPanel";
            this.dialogTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Dialog;
            this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(1204, 439);
            this.dialogTemplate.InnerPanel.TabIndex = 4;
            this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.Name = "dialogTemplate";
            this.dialogTemplate.ShowAboutButton = true;
            this.dialogTemplate.ShowActivateButton = true;
            this.dialogTemplate.ShowBarMenu = true;
            this.dialogTemplate.ShowCancelButton = true;
            this.dialogTemplate.ShowHelpButton = true;
            this.dialogTemplate.ShowLogoButton = false;
            this.dialogTemplate.ShowNoticeButton = false;
            this.dialogTemplate.ShowOptionsButton = false;
            this.dialogTemplate.ShowSupportButton = true;
            this.dialogTemplate.Size = new System.Drawing.Size(1204, 495);
            this.dialogTemplate.TabIndex = 0;
            this.dialogTemplate.TextOkButton = "Insert formula";
            this.dialogTemplate.ThreadInfoProperties = null;
            this.dialogTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonInsert_Click);
            this.dialogTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonCancel_Click);
            // 
            // selectRangeDialog
            // 
            this.selectRangeDialog.ExcludeBoundingBlankCells = true;
            this.selectRangeDialog.ExcludeFilteredHeader = false;
            this.selectRangeDialog.ExcludeHeaderRow = true;
            this.selectRangeDialog.HideActiveForm = true;
            this.selectRangeDialog.IncludeListObjectHeaderRow = true;
            this.selectRangeDialog.Prompt = "Select the cell with data";
            this.selectRangeDialog.Title = null;
            // 
            // backPanel
            // 
            this.backPanel.Controls.Add(this.mainTabControl);
            this.backPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.backPanel.Location = new System.Drawing.Point(0, 0);
            this.backPanel.Name = "backPanel";
            this.backPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Element1;
            this.backPanel.Size = new System.Drawing.Size(1204, 36);
            this.backPanel.TabIndex = 1;
            // 
            // resultContextMenu
            // 
            this.resultContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyMenuItem,
            this.copyAllMenuItem,
            this.copyResultMenuItem});
            this.resultContextMenu.Name = "resultContextMenu";
            this.resultContextMenu.ShowItemToolTips = false;
            this.resultContextMenu.Size = new System.Drawing.Size(136, 94);
            this.resultContextMenu.UseDefaultStyle = true;
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.ImageSprite = null;
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this.copyMenuItem.Size = new System.Drawing.Size(134, 30);
            this.copyMenuItem.Text = "Copy";
            this.copyMenuItem.UseDefaultStyle = true;
            // 
            // copyAllMenuItem
            // 
            this.copyAllMenuItem.ImageSprite = null;
            this.copyAllMenuItem.Name = "copyAllMenuItem";
            this.copyAllMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this.copyAllMenuItem.Size = new System.Drawing.Size(134, 30);
            this.copyAllMenuItem.Text = "Copy all";
            this.copyAllMenuItem.UseDefaultStyle = true;
            // 
            // copyResultMenuItem
            // 
            this.copyResultMenuItem.ImageSprite = null;
            this.copyResultMenuItem.Name = "copyResultMenuItem";
            this.copyResultMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this.copyResultMenuItem.Size = new System.Drawing.Size(134, 30);
            this.copyResultMenuItem.Text = "Copy result";
            this.copyResultMenuItem.UseDefaultStyle = true;
            // 
            // panelAge
            // 
            this.panelAge.BackColor = System.Drawing.Color.Transparent;
            this.panelAge.Controls.Add(this.checkBoxShowZeroAge);
            this.panelAge.Controls.Add(this.radioButtonSpecific);
            this.panelAge.Controls.Add(this.radioButtonToday);
            this.panelAge.Controls.Add(this.labelArgumentsAge);
            this.panelAge.Controls.Add(this.ageLineSeparatorTopRight);
            this.panelAge.Controls.Add(this.ageLineSeparatorTopLeft);
            this.panelAge.Controls.Add(this.checkBoxAddTextAge);
            this.panelAge.Controls.Add(this.checkBoxCommonPluralLabelsAge);
            this.panelAge.Controls.Add(this.infoTipCommonPluralLabelsAge);
            this.panelAge.Controls.Add(this.comboBoxAge);
            this.panelAge.Controls.Add(this.labelAge);
            this.panelAge.Controls.Add(this.textBoxSpecific);
            this.panelAge.Controls.Add(this.labelAgeOfDate);
            this.panelAge.Controls.Add(this.textBoxDateOfBirth);
            this.panelAge.Controls.Add(this.labelDateOfBirth);
            this.panelAge.Location = new System.Drawing.Point(801, 43);
            this.panelAge.Name = "panelAge";
            this.panelAge.PanelType = ObroVik.AddIns.AdxControls.PanelType.ElementColor1;
            this.panelAge.Size = new System.Drawing.Size(398, 388);
            this.panelAge.TabIndex = 15;
            // 
            // checkBoxShowZeroAge
            // 
            this.checkBoxShowZeroAge.AutoSize = true;
            this.checkBoxShowZeroAge.Location = new System.Drawing.Point(18, 297);
            this.checkBoxShowZeroAge.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxShowZeroAge.Name = "checkBoxShowZeroAge";
            this.checkBoxShowZeroAge.Size = new System.Drawing.Size(142, 19);
            this.checkBoxShowZeroAge.TabIndex = 12;
            this.checkBoxShowZeroAge.Tag = "";
            this.checkBoxShowZeroAge.Text = "Do not show zero units";
            this.checkBoxShowZeroAge.UseDefaultStyle = true;
            // 
            // radioButtonSpecific
            // 
            this.radioButtonSpecific.AutoSize = true;
            this.radioButtonSpecific.Location = new System.Drawing.Point(35, 159);
            this.radioButtonSpecific.Name = "radioButtonSpecific";
            this.radioButtonSpecific.Size = new System.Drawing.Size(91, 19);
            this.radioButtonSpecific.TabIndex = 7;
            this.radioButtonSpecific.Text = "Specific date:";
            this.radioButtonSpecific.UseDefaultStyle = true;
            this.radioButtonSpecific.UseVisualStyleBackColor = true;
            // 
            // radioButtonToday
            // 
            this.radioButtonToday.AutoSize = true;
            this.radioButtonToday.Checked = true;
            this.radioButtonToday.Cursor = System.Windows.Forms.Cursors.Default;
            this.radioButtonToday.Location = new System.Drawing.Point(35, 135);
            this.radioButtonToday.Name = "radioButtonToday";
            this.radioButtonToday.Size = new System.Drawing.Size(86, 19);
            this.radioButtonToday.TabIndex = 6;
            this.radioButtonToday.TabStop = true;
            this.radioButtonToday.Text = "Today\'s date";
            this.radioButtonToday.UseDefaultStyle = true;
            this.radioButtonToday.UseVisualStyleBackColor = true;
            // 
            // labelArgumentsAge
            // 
            this.labelArgumentsAge.AutoSize = true;
            this.labelArgumentsAge.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelArgumentsAge.LabelType = ObroVik.AddIns.AdxControls.LabelType.Highlited;
            this.labelArgumentsAge.Location = new System.Drawing.Point(169, 11);
            this.labelArgumentsAge.Name = "labelArgumentsAge";
            this.labelArgumentsAge.Size = new System.Drawing.Size(59, 15);
            this.labelArgumentsAge.TabIndex = 1;
            this.labelArgumentsAge.Text = "Arguments";
            // 
            // ageLineSeparatorTopRight
            // 
            this.ageLineSeparatorTopRight.Location = new System.Drawing.Point(232, 19);
            this.ageLineSeparatorTopRight.Name = "ageLineSeparatorTopRight";
            this.ageLineSeparatorTopRight.Size = new System.Drawing.Size(159, 1);
            this.ageLineSeparatorTopRight.TabIndex = 2;
            this.ageLineSeparatorTopRight.TabStop = false;
            this.ageLineSeparatorTopRight.UseDefaultStyle = true;
            // 
            // ageLineSeparatorTopLeft
            // 
            this.ageLineSeparatorTopLeft.Location = new System.Drawing.Point(6, 19);
            this.ageLineSeparatorTopLeft.Name = "ageLineSeparatorTopLeft";
            this.ageLineSeparatorTopLeft.Size = new System.Drawing.Size(159, 1);
            this.ageLineSeparatorTopLeft.TabIndex = 0;
            this.ageLineSeparatorTopLeft.TabStop = false;
            this.ageLineSeparatorTopLeft.UseDefaultStyle = true;
            // 
            // checkBoxAddTextAge
            // 
            this.checkBoxAddTextAge.AutoSize = true;
            this.checkBoxAddTextAge.Checked = true;
            this.checkBoxAddTextAge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddTextAge.Location = new System.Drawing.Point(18, 273);
            this.checkBoxAddTextAge.Name = "checkBoxAddTextAge";
            this.checkBoxAddTextAge.Size = new System.Drawing.Size(99, 19);
            this.checkBoxAddTextAge.TabIndex = 11;
            this.checkBoxAddTextAge.Text = "Add text labels";
            this.checkBoxAddTextAge.UseDefaultStyle = true;
            this.checkBoxAddTextAge.UseVisualStyleBackColor = true;
            // 
            // checkBoxCommonPluralLabelsAge
            // 
            this.checkBoxCommonPluralLabelsAge.AutoSize = true;
            this.checkBoxCommonPluralLabelsAge.Checked = true;
            this.checkBoxCommonPluralLabelsAge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCommonPluralLabelsAge.Location = new System.Drawing.Point(18, 321);
            this.checkBoxCommonPluralLabelsAge.Name = "checkBoxCommonPluralLabelsAge";
            this.checkBoxCommonPluralLabelsAge.Size = new System.Drawing.Size(144, 19);
            this.checkBoxCommonPluralLabelsAge.TabIndex = 16;
            this.checkBoxCommonPluralLabelsAge.Text = "More compact formula";
            this.checkBoxCommonPluralLabelsAge.UseDefaultStyle = true;
            this.checkBoxCommonPluralLabelsAge.UseVisualStyleBackColor = true;
            // 
            // infoTipCommonPluralLabelsAge
            // 
            this.infoTipCommonPluralLabelsAge.AutoSize = true;
            this.infoTipCommonPluralLabelsAge.BindControl = this.checkBoxCommonPluralLabelsAge;
            this.infoTipCommonPluralLabelsAge.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Icon;
            this.infoTipCommonPluralLabelsAge.Location = new System.Drawing.Point(162, 323);
            this.infoTipCommonPluralLabelsAge.Name = "infoTipCommonPluralLabelsAge";
            this.infoTipCommonPluralLabelsAge.ShowTopLeft = false;
            this.infoTipCommonPluralLabelsAge.Size = new System.Drawing.Size(16, 16);
            this.infoTipCommonPluralLabelsAge.TabIndex = 157;
            this.infoTipCommonPluralLabelsAge.TabStop = false;
            // 
            // comboBoxAge
            // 
            this.comboBoxAge.AllowOnlyNumbers = false;
            this.comboBoxAge.AllowPopupWhenTextChanged = true;
            this.comboBoxAge.AutoResetErrorMode = true;
            this.comboBoxAge.DescriptionWidthPercent = 65;
            this.comboBoxAge.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.comboBoxAge.IsDropDown = true;
            this.comboBoxAge.IsSymbolsTyping = false;
            this.comboBoxAge.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxAge.Items")));
            this.comboBoxAge.Location = new System.Drawing.Point(18, 223);
            this.comboBoxAge.MaxLength = 32767;
            this.comboBoxAge.MaxPopupItemsCount = 10;
            this.comboBoxAge.Name = "comboBoxAge";
            this.comboBoxAge.PasswordChar = '\0';
            this.comboBoxAge.Placeholder = null;
            this.comboBoxAge.SelectedIndex = -1;
            this.comboBoxAge.ShowDescription = true;
            this.comboBoxAge.ShowDropButton = true;
            this.comboBoxAge.Size = new System.Drawing.Size(362, 24);
            this.comboBoxAge.TabIndex = 10;
            this.comboBoxAge.Tag = "";
            this.comboBoxAge.UseDefaultStyle = true;
            this.comboBoxAge.Value = "";
            // 
            // labelAge
            // 
            this.labelAge.AutoSize = true;
            this.labelAge.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelAge.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelAge.Location = new System.Drawing.Point(18, 203);
            this.labelAge.Name = "labelAge";
            this.labelAge.Size = new System.Drawing.Size(24, 15);
            this.labelAge.TabIndex = 9;
            this.labelAge.Text = "Age:";
            // 
            // textBoxSpecific
            // 
            this.textBoxSpecific.AllowOnlyNumbers = false;
            this.textBoxSpecific.AutoResetErrorMode = true;
            this.textBoxSpecific.AutoScroll = false;
            this.textBoxSpecific.Buttons.Add(this.buttonSpecificDate);
            this.textBoxSpecific.Controls.Add(this.buttonSpecificDate);
            this.textBoxSpecific.Enabled = false;
            this.textBoxSpecific.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxSpecific.Location = new System.Drawing.Point(128, 157);
            this.textBoxSpecific.MaxLength = 32767;
            this.textBoxSpecific.Multiline = false;
            this.textBoxSpecific.Name = "textBoxSpecific";
            this.textBoxSpecific.NullValue = null;
            this.textBoxSpecific.PasswordChar = '\0';
            this.textBoxSpecific.Placeholder = null;
            this.textBoxSpecific.ReadOnly = false;
            this.textBoxSpecific.ShortcutsEnabled = true;
            this.textBoxSpecific.ShowButtonsOnlyFocused = false;
            this.textBoxSpecific.Size = new System.Drawing.Size(252, 24);
            this.textBoxSpecific.TabIndex = 8;
            this.textBoxSpecific.Tag = "32";
            this.textBoxSpecific.UseDefaultStyle = true;
            // 
            // buttonSpecificDate
            // 
            this.buttonSpecificDate.Badge = -1;
            this.buttonSpecificDate.BadgeImage = null;
            this.buttonSpecificDate.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSpecificDate.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonSpecificDate.DisabledBadgeImage = null;
            this.buttonSpecificDate.DisabledImage = null;
            this.buttonSpecificDate.DisabledImageSprite = null;
            this.buttonSpecificDate.DisableTableStyle = false;
            this.buttonSpecificDate.Image = null;
            this.buttonSpecificDate.ImageSprite = null;
            this.buttonSpecificDate.Location = new System.Drawing.Point(229, 1);
            this.buttonSpecificDate.MaximumSize = new System.Drawing.Size(22, 22);
            this.buttonSpecificDate.MinimumSize = new System.Drawing.Size(22, 22);
            this.buttonSpecificDate.Name = "buttonSpecificDate";
            this.buttonSpecificDate.Size = new System.Drawing.Size(22, 22);
            this.buttonSpecificDate.TabIndex = 0;
            this.buttonSpecificDate.Text = null;
            this.buttonSpecificDate.UseVisualStyleBackColor = true;
            this.buttonSpecificDate.WithArrow = false;
            // 
            // labelAgeOfDate
            // 
            this.labelAgeOfDate.AutoSize = true;
            this.labelAgeOfDate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelAgeOfDate.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelAgeOfDate.Location = new System.Drawing.Point(18, 113);
            this.labelAgeOfDate.Name = "labelAgeOfDate";
            this.labelAgeOfDate.Size = new System.Drawing.Size(98, 15);
            this.labelAgeOfDate.TabIndex = 5;
            this.labelAgeOfDate.Text = "Age at the Date of:";
            // 
            // textBoxDateOfBirth
            // 
            this.textBoxDateOfBirth.AllowOnlyNumbers = false;
            this.textBoxDateOfBirth.AutoResetErrorMode = true;
            this.textBoxDateOfBirth.AutoScroll = false;
            this.textBoxDateOfBirth.Buttons.Add(this.buttonDateOfBirth);
            this.textBoxDateOfBirth.Controls.Add(this.buttonDateOfBirth);
            this.textBoxDateOfBirth.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Default;
            this.textBoxDateOfBirth.Location = new System.Drawing.Point(18, 67);
            this.textBoxDateOfBirth.MaxLength = 32767;
            this.textBoxDateOfBirth.Multiline = false;
            this.textBoxDateOfBirth.Name = "textBoxDateOfBirth";
            this.textBoxDateOfBirth.NullValue = null;
            this.textBoxDateOfBirth.PasswordChar = '\0';
            this.textBoxDateOfBirth.Placeholder = null;
            this.textBoxDateOfBirth.ReadOnly = false;
            this.textBoxDateOfBirth.ShortcutsEnabled = true;
            this.textBoxDateOfBirth.ShowButtonsOnlyFocused = false;
            this.textBoxDateOfBirth.Size = new System.Drawing.Size(362, 24);
            this.textBoxDateOfBirth.TabIndex = 4;
            this.textBoxDateOfBirth.Tag = "31";
            this.textBoxDateOfBirth.UseDefaultStyle = true;
            // 
            // buttonDateOfBirth
            // 
            this.buttonDateOfBirth.Badge = -1;
            this.buttonDateOfBirth.BadgeImage = null;
            this.buttonDateOfBirth.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonDateOfBirth.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonDateOfBirth.DisabledBadgeImage = null;
            this.buttonDateOfBirth.DisabledImage = null;
            this.buttonDateOfBirth.DisabledImageSprite = null;
            this.buttonDateOfBirth.DisableTableStyle = false;
            this.buttonDateOfBirth.Image = null;
            this.buttonDateOfBirth.ImageSprite = null;
            this.buttonDateOfBirth.Location = new System.Drawing.Point(339, 1);
            this.buttonDateOfBirth.MaximumSize = new System.Drawing.Size(22, 22);
            this.buttonDateOfBirth.MinimumSize = new System.Drawing.Size(22, 22);
            this.buttonDateOfBirth.Name = "buttonDateOfBirth";
            this.buttonDateOfBirth.Size = new System.Drawing.Size(22, 22);
            this.buttonDateOfBirth.TabIndex = 0;
            this.buttonDateOfBirth.Text = null;
            this.buttonDateOfBirth.UseVisualStyleBackColor = true;
            this.buttonDateOfBirth.WithArrow = false;
            // 
            // labelDateOfBirth
            // 
            this.labelDateOfBirth.AutoSize = true;
            this.labelDateOfBirth.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelDateOfBirth.LabelType = ObroVik.AddIns.AdxControls.LabelType.Default;
            this.labelDateOfBirth.Location = new System.Drawing.Point(18, 47);
            this.labelDateOfBirth.Name = "labelDateOfBirth";
            this.labelDateOfBirth.Size = new System.Drawing.Size(69, 15);
            this.labelDateOfBirth.TabIndex = 3;
            this.labelDateOfBirth.Text = "Date of birth:";
            // 
            // selectRangeController
            // 
            this.selectRangeController.IsSelectionManagerOnlyForFocused = true;
            this.selectRangeController.Items.Add(this.srcItemRange);
            this.selectRangeController.Items.Add(this.srcItemYears);
            this.selectRangeController.Items.Add(this.srcItemMonths);
            this.selectRangeController.Items.Add(this.srcItemWeeks);
            this.selectRangeController.Items.Add(this.srcItemDays);
            this.selectRangeController.Items.Add(this.srcItemHours);
            this.selectRangeController.Items.Add(this.srcItemMinutes);
            this.selectRangeController.Items.Add(this.srcItemSeconds);
            this.selectRangeController.Items.Add(this.srcItemDate1);
            this.selectRangeController.Items.Add(this.srcItemDate2);
            this.selectRangeController.Items.Add(this.srcItemDateOfBirth);
            this.selectRangeController.Items.Add(this.srcItemSpecificDate);
            this.selectRangeController.MessagesTitle = null;
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.AfterValidate += new ObroVik.AddIns.Controllers.ValidateEventHandler(this.onSelectRangeController_AfterValidate);
            this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.onSelectRangeController_AddressChanged);
            // 
            // srcItemRange
            // 
            this.srcItemRange.AddressOptions.Absolute = false;
            this.srcItemRange.AddressOptions.External = false;
            this.srcItemRange.AddressOptions.ShowBookName = true;
            this.srcItemRange.ExternalAddressOptions.Absolute = false;
            this.srcItemRange.ExternalAddressOptions.External = true;
            this.srcItemRange.ExternalAddressOptions.ShowBookName = true;
            this.srcItemRange.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemRange.ExternalSheetAddressOptions.External = true;
            this.srcItemRange.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemRange.IsInitial = false;
            this.srcItemRange.RangeEditor = this.textBoxSelectRange;
            this.srcItemRange.SelectOptions.AllowMultiareas = false;
            this.srcItemRange.SelectOptions.AutoDetectHeader = false;
            this.srcItemRange.SelectOptions.AutoExpand = true;
            this.srcItemRange.SelectOptions.AutoSelect = false;
            this.srcItemRange.SelectOptions.CropAfterSelect = false;
            this.srcItemRange.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemRange.SelectOptions.CropUsedDataRange = true;
            this.srcItemRange.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemRange.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemRange.SelectOptions.OneCell = true;
            this.srcItemRange.SelectOptions.OneColumn = false;
            this.srcItemRange.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemRange.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemRange.SelectOptions.RangeDialogText = null;
            this.srcItemRange.SelectOptions.RangeDialogTitle = null;
            this.srcItemRange.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemRange.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemRange.SelectRangeIfDialogCancelled = true;
            this.srcItemRange.SelectRangeOnFocus = false;
            this.srcItemRange.ShowButtonsOnlyFocused = false;
            this.srcItemRange.ShowExpandRangeButton = false;
            this.srcItemRange.ShowSelectRangeButton = true;
            this.srcItemRange.ValidateOnTextChanged = true;
            this.srcItemRange.ValidateOptions.AllowDates = true;
            this.srcItemRange.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemRange.ValidateOptions.AllowFunctions = true;
            this.srcItemRange.ValidateOptions.AllowIntegers = false;
            this.srcItemRange.ValidateOptions.Delay = 100;
            this.srcItemRange.ValidateOptions.Enabled = true;
            this.srcItemRange.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemRange.ValidateOptions.MaxIntegerValue = 2147483647;
            this.srcItemRange.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemYears
            // 
            this.srcItemYears.AddressOptions.Absolute = false;
            this.srcItemYears.AddressOptions.External = false;
            this.srcItemYears.AddressOptions.ShowBookName = true;
            this.srcItemYears.ExternalAddressOptions.Absolute = false;
            this.srcItemYears.ExternalAddressOptions.External = true;
            this.srcItemYears.ExternalAddressOptions.ShowBookName = true;
            this.srcItemYears.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemYears.ExternalSheetAddressOptions.External = true;
            this.srcItemYears.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemYears.IsInitial = false;
            this.srcItemYears.RangeEditor = this.textBoxYears;
            this.srcItemYears.SelectOptions.AllowMultiareas = false;
            this.srcItemYears.SelectOptions.AutoDetectHeader = false;
            this.srcItemYears.SelectOptions.AutoExpand = true;
            this.srcItemYears.SelectOptions.AutoSelect = false;
            this.srcItemYears.SelectOptions.CropAfterSelect = false;
            this.srcItemYears.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemYears.SelectOptions.CropUsedDataRange = true;
            this.srcItemYears.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemYears.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemYears.SelectOptions.OneCell = true;
            this.srcItemYears.SelectOptions.OneColumn = false;
            this.srcItemYears.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemYears.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemYears.SelectOptions.RangeDialogText = null;
            this.srcItemYears.SelectOptions.RangeDialogTitle = null;
            this.srcItemYears.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemYears.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemYears.SelectRangeIfDialogCancelled = true;
            this.srcItemYears.SelectRangeOnFocus = false;
            this.srcItemYears.ShowButtonsOnlyFocused = true;
            this.srcItemYears.ShowExpandRangeButton = false;
            this.srcItemYears.ShowSelectRangeButton = true;
            this.srcItemYears.ValidateOnTextChanged = true;
            this.srcItemYears.ValidateOptions.AllowDates = false;
            this.srcItemYears.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemYears.ValidateOptions.AllowFunctions = true;
            this.srcItemYears.ValidateOptions.AllowIntegers = true;
            this.srcItemYears.ValidateOptions.Delay = 100;
            this.srcItemYears.ValidateOptions.Enabled = true;
            this.srcItemYears.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemYears.ValidateOptions.MaxIntegerValue = 10000;
            this.srcItemYears.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemMonths
            // 
            this.srcItemMonths.AddressOptions.Absolute = false;
            this.srcItemMonths.AddressOptions.External = false;
            this.srcItemMonths.AddressOptions.ShowBookName = true;
            this.srcItemMonths.ExternalAddressOptions.Absolute = false;
            this.srcItemMonths.ExternalAddressOptions.External = true;
            this.srcItemMonths.ExternalAddressOptions.ShowBookName = true;
            this.srcItemMonths.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemMonths.ExternalSheetAddressOptions.External = true;
            this.srcItemMonths.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemMonths.IsInitial = false;
            this.srcItemMonths.RangeEditor = this.textBoxMonths;
            this.srcItemMonths.SelectOptions.AllowMultiareas = false;
            this.srcItemMonths.SelectOptions.AutoDetectHeader = false;
            this.srcItemMonths.SelectOptions.AutoExpand = true;
            this.srcItemMonths.SelectOptions.AutoSelect = false;
            this.srcItemMonths.SelectOptions.CropAfterSelect = false;
            this.srcItemMonths.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemMonths.SelectOptions.CropUsedDataRange = true;
            this.srcItemMonths.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemMonths.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemMonths.SelectOptions.OneCell = true;
            this.srcItemMonths.SelectOptions.OneColumn = false;
            this.srcItemMonths.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemMonths.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemMonths.SelectOptions.RangeDialogText = null;
            this.srcItemMonths.SelectOptions.RangeDialogTitle = null;
            this.srcItemMonths.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemMonths.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemMonths.SelectRangeIfDialogCancelled = true;
            this.srcItemMonths.SelectRangeOnFocus = false;
            this.srcItemMonths.ShowButtonsOnlyFocused = true;
            this.srcItemMonths.ShowExpandRangeButton = false;
            this.srcItemMonths.ShowSelectRangeButton = true;
            this.srcItemMonths.ValidateOnTextChanged = true;
            this.srcItemMonths.ValidateOptions.AllowDates = false;
            this.srcItemMonths.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemMonths.ValidateOptions.AllowFunctions = true;
            this.srcItemMonths.ValidateOptions.AllowIntegers = true;
            this.srcItemMonths.ValidateOptions.Delay = 100;
            this.srcItemMonths.ValidateOptions.Enabled = true;
            this.srcItemMonths.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemMonths.ValidateOptions.MaxIntegerValue = 32765;
            this.srcItemMonths.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemWeeks
            // 
            this.srcItemWeeks.AddressOptions.Absolute = false;
            this.srcItemWeeks.AddressOptions.External = false;
            this.srcItemWeeks.AddressOptions.ShowBookName = true;
            this.srcItemWeeks.ExternalAddressOptions.Absolute = false;
            this.srcItemWeeks.ExternalAddressOptions.External = true;
            this.srcItemWeeks.ExternalAddressOptions.ShowBookName = true;
            this.srcItemWeeks.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemWeeks.ExternalSheetAddressOptions.External = true;
            this.srcItemWeeks.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemWeeks.IsInitial = false;
            this.srcItemWeeks.RangeEditor = this.textBoxWeeks;
            this.srcItemWeeks.SelectOptions.AllowMultiareas = false;
            this.srcItemWeeks.SelectOptions.AutoDetectHeader = false;
            this.srcItemWeeks.SelectOptions.AutoExpand = true;
            this.srcItemWeeks.SelectOptions.AutoSelect = false;
            this.srcItemWeeks.SelectOptions.CropAfterSelect = false;
            this.srcItemWeeks.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemWeeks.SelectOptions.CropUsedDataRange = true;
            this.srcItemWeeks.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemWeeks.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemWeeks.SelectOptions.OneCell = true;
            this.srcItemWeeks.SelectOptions.OneColumn = false;
            this.srcItemWeeks.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemWeeks.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemWeeks.SelectOptions.RangeDialogText = null;
            this.srcItemWeeks.SelectOptions.RangeDialogTitle = null;
            this.srcItemWeeks.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemWeeks.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemWeeks.SelectRangeIfDialogCancelled = true;
            this.srcItemWeeks.SelectRangeOnFocus = false;
            this.srcItemWeeks.ShowButtonsOnlyFocused = true;
            this.srcItemWeeks.ShowExpandRangeButton = false;
            this.srcItemWeeks.ShowSelectRangeButton = true;
            this.srcItemWeeks.ValidateOnTextChanged = true;
            this.srcItemWeeks.ValidateOptions.AllowDates = false;
            this.srcItemWeeks.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemWeeks.ValidateOptions.AllowFunctions = true;
            this.srcItemWeeks.ValidateOptions.AllowIntegers = true;
            this.srcItemWeeks.ValidateOptions.Delay = 100;
            this.srcItemWeeks.ValidateOptions.Enabled = true;
            this.srcItemWeeks.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemWeeks.ValidateOptions.MaxIntegerValue = 100000;
            this.srcItemWeeks.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemDays
            // 
            this.srcItemDays.AddressOptions.Absolute = false;
            this.srcItemDays.AddressOptions.External = false;
            this.srcItemDays.AddressOptions.ShowBookName = true;
            this.srcItemDays.ExternalAddressOptions.Absolute = false;
            this.srcItemDays.ExternalAddressOptions.External = true;
            this.srcItemDays.ExternalAddressOptions.ShowBookName = true;
            this.srcItemDays.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemDays.ExternalSheetAddressOptions.External = true;
            this.srcItemDays.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemDays.IsInitial = false;
            this.srcItemDays.RangeEditor = this.textBoxDays;
            this.srcItemDays.SelectOptions.AllowMultiareas = false;
            this.srcItemDays.SelectOptions.AutoDetectHeader = false;
            this.srcItemDays.SelectOptions.AutoExpand = true;
            this.srcItemDays.SelectOptions.AutoSelect = false;
            this.srcItemDays.SelectOptions.CropAfterSelect = false;
            this.srcItemDays.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemDays.SelectOptions.CropUsedDataRange = true;
            this.srcItemDays.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemDays.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemDays.SelectOptions.OneCell = true;
            this.srcItemDays.SelectOptions.OneColumn = false;
            this.srcItemDays.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemDays.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemDays.SelectOptions.RangeDialogText = null;
            this.srcItemDays.SelectOptions.RangeDialogTitle = null;
            this.srcItemDays.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemDays.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemDays.SelectRangeIfDialogCancelled = true;
            this.srcItemDays.SelectRangeOnFocus = false;
            this.srcItemDays.ShowButtonsOnlyFocused = true;
            this.srcItemDays.ShowExpandRangeButton = false;
            this.srcItemDays.ShowSelectRangeButton = true;
            this.srcItemDays.ValidateOnTextChanged = true;
            this.srcItemDays.ValidateOptions.AllowDates = false;
            this.srcItemDays.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemDays.ValidateOptions.AllowFunctions = true;
            this.srcItemDays.ValidateOptions.AllowIntegers = true;
            this.srcItemDays.ValidateOptions.Delay = 100;
            this.srcItemDays.ValidateOptions.Enabled = true;
            this.srcItemDays.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemDays.ValidateOptions.MaxIntegerValue = 1000000;
            this.srcItemDays.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemHours
            // 
            this.srcItemHours.AddressOptions.Absolute = false;
            this.srcItemHours.AddressOptions.External = false;
            this.srcItemHours.AddressOptions.ShowBookName = true;
            this.srcItemHours.ExternalAddressOptions.Absolute = false;
            this.srcItemHours.ExternalAddressOptions.External = true;
            this.srcItemHours.ExternalAddressOptions.ShowBookName = true;
            this.srcItemHours.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemHours.ExternalSheetAddressOptions.External = true;
            this.srcItemHours.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemHours.IsInitial = false;
            this.srcItemHours.RangeEditor = this.textBoxHours;
            this.srcItemHours.SelectOptions.AllowMultiareas = false;
            this.srcItemHours.SelectOptions.AutoDetectHeader = false;
            this.srcItemHours.SelectOptions.AutoExpand = true;
            this.srcItemHours.SelectOptions.AutoSelect = false;
            this.srcItemHours.SelectOptions.CropAfterSelect = false;
            this.srcItemHours.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemHours.SelectOptions.CropUsedDataRange = true;
            this.srcItemHours.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemHours.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemHours.SelectOptions.OneCell = true;
            this.srcItemHours.SelectOptions.OneColumn = false;
            this.srcItemHours.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemHours.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemHours.SelectOptions.RangeDialogText = null;
            this.srcItemHours.SelectOptions.RangeDialogTitle = null;
            this.srcItemHours.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemHours.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemHours.SelectRangeIfDialogCancelled = true;
            this.srcItemHours.SelectRangeOnFocus = false;
            this.srcItemHours.ShowButtonsOnlyFocused = true;
            this.srcItemHours.ShowExpandRangeButton = false;
            this.srcItemHours.ShowSelectRangeButton = true;
            this.srcItemHours.ValidateOnTextChanged = true;
            this.srcItemHours.ValidateOptions.AllowDates = false;
            this.srcItemHours.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemHours.ValidateOptions.AllowFunctions = true;
            this.srcItemHours.ValidateOptions.AllowIntegers = true;
            this.srcItemHours.ValidateOptions.Delay = 100;
            this.srcItemHours.ValidateOptions.Enabled = true;
            this.srcItemHours.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemHours.ValidateOptions.MaxIntegerValue = 1000000;
            this.srcItemHours.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemMinutes
            // 
            this.srcItemMinutes.AddressOptions.Absolute = false;
            this.srcItemMinutes.AddressOptions.External = false;
            this.srcItemMinutes.AddressOptions.ShowBookName = true;
            this.srcItemMinutes.ExternalAddressOptions.Absolute = false;
            this.srcItemMinutes.ExternalAddressOptions.External = true;
            this.srcItemMinutes.ExternalAddressOptions.ShowBookName = true;
            this.srcItemMinutes.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemMinutes.ExternalSheetAddressOptions.External = true;
            this.srcItemMinutes.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemMinutes.IsInitial = false;
            this.srcItemMinutes.RangeEditor = this.textBoxMinutes;
            this.srcItemMinutes.SelectOptions.AllowMultiareas = false;
            this.srcItemMinutes.SelectOptions.AutoDetectHeader = false;
            this.srcItemMinutes.SelectOptions.AutoExpand = true;
            this.srcItemMinutes.SelectOptions.AutoSelect = false;
            this.srcItemMinutes.SelectOptions.CropAfterSelect = false;
            this.srcItemMinutes.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemMinutes.SelectOptions.CropUsedDataRange = true;
            this.srcItemMinutes.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemMinutes.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemMinutes.SelectOptions.OneCell = true;
            this.srcItemMinutes.SelectOptions.OneColumn = false;
            this.srcItemMinutes.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemMinutes.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemMinutes.SelectOptions.RangeDialogText = null;
            this.srcItemMinutes.SelectOptions.RangeDialogTitle = null;
            this.srcItemMinutes.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemMinutes.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemMinutes.SelectRangeIfDialogCancelled = true;
            this.srcItemMinutes.SelectRangeOnFocus = false;
            this.srcItemMinutes.ShowButtonsOnlyFocused = true;
            this.srcItemMinutes.ShowExpandRangeButton = false;
            this.srcItemMinutes.ShowSelectRangeButton = true;
            this.srcItemMinutes.ValidateOnTextChanged = true;
            this.srcItemMinutes.ValidateOptions.AllowDates = false;
            this.srcItemMinutes.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemMinutes.ValidateOptions.AllowFunctions = true;
            this.srcItemMinutes.ValidateOptions.AllowIntegers = true;
            this.srcItemMinutes.ValidateOptions.Delay = 100;
            this.srcItemMinutes.ValidateOptions.Enabled = true;
            this.srcItemMinutes.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemMinutes.ValidateOptions.MaxIntegerValue = 10000000;
            this.srcItemMinutes.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemSeconds
            // 
            this.srcItemSeconds.AddressOptions.Absolute = false;
            this.srcItemSeconds.AddressOptions.External = false;
            this.srcItemSeconds.AddressOptions.ShowBookName = true;
            this.srcItemSeconds.ExternalAddressOptions.Absolute = false;
            this.srcItemSeconds.ExternalAddressOptions.External = true;
            this.srcItemSeconds.ExternalAddressOptions.ShowBookName = true;
            this.srcItemSeconds.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemSeconds.ExternalSheetAddressOptions.External = true;
            this.srcItemSeconds.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemSeconds.IsInitial = false;
            this.srcItemSeconds.RangeEditor = this.textBoxSeconds;
            this.srcItemSeconds.SelectOptions.AllowMultiareas = false;
            this.srcItemSeconds.SelectOptions.AutoDetectHeader = false;
            this.srcItemSeconds.SelectOptions.AutoExpand = true;
            this.srcItemSeconds.SelectOptions.AutoSelect = false;
            this.srcItemSeconds.SelectOptions.CropAfterSelect = false;
            this.srcItemSeconds.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemSeconds.SelectOptions.CropUsedDataRange = true;
            this.srcItemSeconds.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemSeconds.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemSeconds.SelectOptions.OneCell = true;
            this.srcItemSeconds.SelectOptions.OneColumn = false;
            this.srcItemSeconds.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemSeconds.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemSeconds.SelectOptions.RangeDialogText = null;
            this.srcItemSeconds.SelectOptions.RangeDialogTitle = null;
            this.srcItemSeconds.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemSeconds.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemSeconds.SelectRangeIfDialogCancelled = true;
            this.srcItemSeconds.SelectRangeOnFocus = false;
            this.srcItemSeconds.ShowButtonsOnlyFocused = true;
            this.srcItemSeconds.ShowExpandRangeButton = false;
            this.srcItemSeconds.ShowSelectRangeButton = true;
            this.srcItemSeconds.ValidateOnTextChanged = true;
            this.srcItemSeconds.ValidateOptions.AllowDates = false;
            this.srcItemSeconds.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemSeconds.ValidateOptions.AllowFunctions = true;
            this.srcItemSeconds.ValidateOptions.AllowIntegers = true;
            this.srcItemSeconds.ValidateOptions.Delay = 100;
            this.srcItemSeconds.ValidateOptions.Enabled = true;
            this.srcItemSeconds.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemSeconds.ValidateOptions.MaxIntegerValue = 10000000;
            this.srcItemSeconds.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemDate1
            // 
            this.srcItemDate1.AddressOptions.Absolute = false;
            this.srcItemDate1.AddressOptions.External = false;
            this.srcItemDate1.AddressOptions.ShowBookName = true;
            this.srcItemDate1.ExternalAddressOptions.Absolute = false;
            this.srcItemDate1.ExternalAddressOptions.External = true;
            this.srcItemDate1.ExternalAddressOptions.ShowBookName = true;
            this.srcItemDate1.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemDate1.ExternalSheetAddressOptions.External = true;
            this.srcItemDate1.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemDate1.IsInitial = false;
            this.srcItemDate1.RangeEditor = this.textBoxDate1;
            this.srcItemDate1.SelectOptions.AllowMultiareas = false;
            this.srcItemDate1.SelectOptions.AutoDetectHeader = false;
            this.srcItemDate1.SelectOptions.AutoExpand = true;
            this.srcItemDate1.SelectOptions.AutoSelect = false;
            this.srcItemDate1.SelectOptions.CropAfterSelect = false;
            this.srcItemDate1.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemDate1.SelectOptions.CropUsedDataRange = true;
            this.srcItemDate1.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemDate1.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemDate1.SelectOptions.OneCell = true;
            this.srcItemDate1.SelectOptions.OneColumn = false;
            this.srcItemDate1.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemDate1.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemDate1.SelectOptions.RangeDialogText = null;
            this.srcItemDate1.SelectOptions.RangeDialogTitle = null;
            this.srcItemDate1.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemDate1.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemDate1.SelectRangeIfDialogCancelled = true;
            this.srcItemDate1.SelectRangeOnFocus = false;
            this.srcItemDate1.ShowButtonsOnlyFocused = false;
            this.srcItemDate1.ShowExpandRangeButton = false;
            this.srcItemDate1.ShowSelectRangeButton = true;
            this.srcItemDate1.ValidateOnTextChanged = true;
            this.srcItemDate1.ValidateOptions.AllowDates = true;
            this.srcItemDate1.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemDate1.ValidateOptions.AllowFunctions = true;
            this.srcItemDate1.ValidateOptions.AllowIntegers = false;
            this.srcItemDate1.ValidateOptions.Delay = 100;
            this.srcItemDate1.ValidateOptions.Enabled = true;
            this.srcItemDate1.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemDate1.ValidateOptions.MaxIntegerValue = 2147483647;
            this.srcItemDate1.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemDate2
            // 
            this.srcItemDate2.AddressOptions.Absolute = false;
            this.srcItemDate2.AddressOptions.External = false;
            this.srcItemDate2.AddressOptions.ShowBookName = true;
            this.srcItemDate2.ExternalAddressOptions.Absolute = false;
            this.srcItemDate2.ExternalAddressOptions.External = true;
            this.srcItemDate2.ExternalAddressOptions.ShowBookName = true;
            this.srcItemDate2.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemDate2.ExternalSheetAddressOptions.External = true;
            this.srcItemDate2.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemDate2.IsInitial = false;
            this.srcItemDate2.RangeEditor = this.textBoxDate2;
            this.srcItemDate2.SelectOptions.AllowMultiareas = false;
            this.srcItemDate2.SelectOptions.AutoDetectHeader = false;
            this.srcItemDate2.SelectOptions.AutoExpand = true;
            this.srcItemDate2.SelectOptions.AutoSelect = false;
            this.srcItemDate2.SelectOptions.CropAfterSelect = false;
            this.srcItemDate2.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemDate2.SelectOptions.CropUsedDataRange = true;
            this.srcItemDate2.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemDate2.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemDate2.SelectOptions.OneCell = true;
            this.srcItemDate2.SelectOptions.OneColumn = false;
            this.srcItemDate2.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemDate2.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemDate2.SelectOptions.RangeDialogText = null;
            this.srcItemDate2.SelectOptions.RangeDialogTitle = null;
            this.srcItemDate2.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemDate2.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemDate2.SelectRangeIfDialogCancelled = true;
            this.srcItemDate2.SelectRangeOnFocus = false;
            this.srcItemDate2.ShowButtonsOnlyFocused = false;
            this.srcItemDate2.ShowExpandRangeButton = false;
            this.srcItemDate2.ShowSelectRangeButton = true;
            this.srcItemDate2.ValidateOnTextChanged = true;
            this.srcItemDate2.ValidateOptions.AllowDates = true;
            this.srcItemDate2.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemDate2.ValidateOptions.AllowFunctions = true;
            this.srcItemDate2.ValidateOptions.AllowIntegers = false;
            this.srcItemDate2.ValidateOptions.Delay = 100;
            this.srcItemDate2.ValidateOptions.Enabled = true;
            this.srcItemDate2.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemDate2.ValidateOptions.MaxIntegerValue = 2147483647;
            this.srcItemDate2.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemDateOfBirth
            // 
            this.srcItemDateOfBirth.AddressOptions.Absolute = false;
            this.srcItemDateOfBirth.AddressOptions.External = false;
            this.srcItemDateOfBirth.AddressOptions.ShowBookName = true;
            this.srcItemDateOfBirth.ExternalAddressOptions.Absolute = false;
            this.srcItemDateOfBirth.ExternalAddressOptions.External = true;
            this.srcItemDateOfBirth.ExternalAddressOptions.ShowBookName = true;
            this.srcItemDateOfBirth.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemDateOfBirth.ExternalSheetAddressOptions.External = true;
            this.srcItemDateOfBirth.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemDateOfBirth.IsInitial = false;
            this.srcItemDateOfBirth.RangeEditor = this.textBoxDateOfBirth;
            this.srcItemDateOfBirth.SelectOptions.AllowMultiareas = false;
            this.srcItemDateOfBirth.SelectOptions.AutoDetectHeader = false;
            this.srcItemDateOfBirth.SelectOptions.AutoExpand = true;
            this.srcItemDateOfBirth.SelectOptions.AutoSelect = false;
            this.srcItemDateOfBirth.SelectOptions.CropAfterSelect = false;
            this.srcItemDateOfBirth.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemDateOfBirth.SelectOptions.CropUsedDataRange = true;
            this.srcItemDateOfBirth.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemDateOfBirth.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemDateOfBirth.SelectOptions.OneCell = true;
            this.srcItemDateOfBirth.SelectOptions.OneColumn = false;
            this.srcItemDateOfBirth.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemDateOfBirth.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemDateOfBirth.SelectOptions.RangeDialogText = null;
            this.srcItemDateOfBirth.SelectOptions.RangeDialogTitle = null;
            this.srcItemDateOfBirth.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemDateOfBirth.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemDateOfBirth.SelectRangeIfDialogCancelled = true;
            this.srcItemDateOfBirth.SelectRangeOnFocus = false;
            this.srcItemDateOfBirth.ShowButtonsOnlyFocused = false;
            this.srcItemDateOfBirth.ShowExpandRangeButton = false;
            this.srcItemDateOfBirth.ShowSelectRangeButton = true;
            this.srcItemDateOfBirth.ValidateOnTextChanged = true;
            this.srcItemDateOfBirth.ValidateOptions.AllowDates = true;
            this.srcItemDateOfBirth.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemDateOfBirth.ValidateOptions.AllowFunctions = true;
            this.srcItemDateOfBirth.ValidateOptions.AllowIntegers = false;
            this.srcItemDateOfBirth.ValidateOptions.Delay = 100;
            this.srcItemDateOfBirth.ValidateOptions.Enabled = true;
            this.srcItemDateOfBirth.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemDateOfBirth.ValidateOptions.MaxIntegerValue = 2147483647;
            this.srcItemDateOfBirth.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // srcItemSpecificDate
            // 
            this.srcItemSpecificDate.AddressOptions.Absolute = false;
            this.srcItemSpecificDate.AddressOptions.External = false;
            this.srcItemSpecificDate.AddressOptions.ShowBookName = true;
            this.srcItemSpecificDate.ExternalAddressOptions.Absolute = false;
            this.srcItemSpecificDate.ExternalAddressOptions.External = true;
            this.srcItemSpecificDate.ExternalAddressOptions.ShowBookName = true;
            this.srcItemSpecificDate.ExternalSheetAddressOptions.Absolute = false;
            this.srcItemSpecificDate.ExternalSheetAddressOptions.External = true;
            this.srcItemSpecificDate.ExternalSheetAddressOptions.ShowBookName = false;
            this.srcItemSpecificDate.IsInitial = false;
            this.srcItemSpecificDate.RangeEditor = this.textBoxSpecific;
            this.srcItemSpecificDate.SelectOptions.AllowMultiareas = false;
            this.srcItemSpecificDate.SelectOptions.AutoDetectHeader = false;
            this.srcItemSpecificDate.SelectOptions.AutoExpand = true;
            this.srcItemSpecificDate.SelectOptions.AutoSelect = false;
            this.srcItemSpecificDate.SelectOptions.CropAfterSelect = false;
            this.srcItemSpecificDate.SelectOptions.CropOnlyEntireRowOrColumn = false;
            this.srcItemSpecificDate.SelectOptions.CropUsedDataRange = true;
            this.srcItemSpecificDate.SelectOptions.ExpandIntoSheetUsedRange = false;
            this.srcItemSpecificDate.SelectOptions.NullNotIntersectedUsedRange = false;
            this.srcItemSpecificDate.SelectOptions.OneCell = true;
            this.srcItemSpecificDate.SelectOptions.OneColumn = false;
            this.srcItemSpecificDate.SelectOptions.OnlyCurrentSheet = false;
            this.srcItemSpecificDate.SelectOptions.OnlyCurrentWorkbook = false;
            this.srcItemSpecificDate.SelectOptions.RangeDialogText = null;
            this.srcItemSpecificDate.SelectOptions.RangeDialogTitle = null;
            this.srcItemSpecificDate.SelectOptions.ResetFromSelectionIdDataRangeIsNull = false;
            this.srcItemSpecificDate.SelectOptions.SelectionChangeEventEnabled = false;
            this.srcItemSpecificDate.SelectRangeIfDialogCancelled = true;
            this.srcItemSpecificDate.SelectRangeOnFocus = false;
            this.srcItemSpecificDate.ShowButtonsOnlyFocused = false;
            this.srcItemSpecificDate.ShowExpandRangeButton = false;
            this.srcItemSpecificDate.ShowSelectRangeButton = true;
            this.srcItemSpecificDate.ValidateOnTextChanged = true;
            this.srcItemSpecificDate.ValidateOptions.AllowDates = true;
            this.srcItemSpecificDate.ValidateOptions.AllowedFunctions = new string[0];
            this.srcItemSpecificDate.ValidateOptions.AllowFunctions = true;
            this.srcItemSpecificDate.ValidateOptions.AllowIntegers = false;
            this.srcItemSpecificDate.ValidateOptions.Delay = 100;
            this.srcItemSpecificDate.ValidateOptions.Enabled = true;
            this.srcItemSpecificDate.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
            this.srcItemSpecificDate.ValidateOptions.MaxIntegerValue = 2147483647;
            this.srcItemSpecificDate.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // infoTipReturnAs
            // 
            this.infoTipReturnAs.AutoSize = true;
            this.infoTipReturnAs.BindControl = this.checkBoxReturnAs;
            this.infoTipReturnAs.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.Icon;
            this.infoTipReturnAs.Location = new System.Drawing.Point(286, 7);
            this.infoTipReturnAs.Name = "infoTipReturnAs";
            this.infoTipReturnAs.ShowTopLeft = false;
            this.infoTipReturnAs.Size = new System.Drawing.Size(16, 16);
            this.infoTipReturnAs.TabIndex = 157;
            this.infoTipReturnAs.TabStop = false;
            // 
            // xutMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(1204, 495);
            this.Controls.Add(this.panelAge);
            this.Controls.Add(this.backPanel);
            this.Controls.Add(this.panelDifference);
            this.Controls.Add(this.panelCalculate);
            this.Controls.Add(this.dialogTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "xutMainForm";
            this.ShowInTaskbar = true;
            this.Text = "Date & Time Formula wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
            this.Load += new System.EventHandler(this.xutMainForm_Load);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.panelDifference.ResumeLayout(false);
            this.panelDifference.PerformLayout();
            this.textBoxDate2.ResumeLayout(false);
            this.textBoxDate2.PerformLayout();
            this.textBoxDate1.ResumeLayout(false);
            this.textBoxDate1.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.mainTabControl.ResumeLayout(false);
            this.panelCalculate.ResumeLayout(false);
            this.panelCalculate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.leftArrowPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightArrowPictureBox)).EndInit();
            this.textBoxSelectRange.ResumeLayout(false);
            this.textBoxSelectRange.PerformLayout();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.backPanel.ResumeLayout(false);
            this.resultContextMenu.ResumeLayout(false);
            this.panelAge.ResumeLayout(false);
            this.panelAge.PerformLayout();
            this.textBoxSpecific.ResumeLayout(false);
            this.textBoxSpecific.PerformLayout();
            this.textBoxDateOfBirth.ResumeLayout(false);
            this.textBoxDateOfBirth.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
    #endregion

    private System.ComponentModel.IContainer components = null;
    private ObroVik.AddIns.AdxControls.Panel panelDifference;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxNegativeResult;
    private ObroVik.AddIns.AdxControls.Label labelArgumentsDiff;
    private ObroVik.AddIns.AdxControls.LineSeparator diffLineSeparatorTopRight;
    private ObroVik.AddIns.AdxControls.LineSeparator diffLineSeparatorTopLeft;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxAddTextLabels;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxCommonPluralLabels;
    private ObroVik.AddIns.AdxControls.InfoTip infoTipCommonPluralLabels;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxExcludeMonths;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxExcludeYears;
    private ObroVik.AddIns.AdxControls.ComboBox comboBoxDifference;
    private ObroVik.AddIns.AdxControls.Label labelDifferenceIn;
    private ObroVik.AddIns.AdxControls.TextBox textBoxDate2;
    private ObroVik.AddIns.AdxControls.Button buttonDate2;
    private ObroVik.AddIns.AdxControls.Label labelDate2;
    private ObroVik.AddIns.AdxControls.TextBox textBoxDate1;
    private ObroVik.AddIns.AdxControls.Button buttonDate1;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxShowZeroDiff;
    private ObroVik.AddIns.AdxControls.Label labelDate1;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxReturnAs;
    private ObroVik.AddIns.AdxControls.Panel panelBottom;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxUseLambdas;
    private ObroVik.AddIns.AdxControls.TabControl mainTabControl;
    private ObroVik.AddIns.AdxControls.TabPage tabPage1;
    private ObroVik.AddIns.AdxControls.TabPage tabPage2;
    private ObroVik.AddIns.AdxControls.TabPage tabPage3;
    private ObroVik.AddIns.AdxControls.TabPage tabPage4;
    private ObroVik.AddIns.AdxControls.Panel panelCalculate;
    private ObroVik.AddIns.AdxControls.PictureBox leftArrowPictureBox;
    private ObroVik.AddIns.AdxControls.PictureBox rightArrowPictureBox;
    private ObroVik.AddIns.AdxControls.LinkLabel hideTimeLinkLabel;
    private ObroVik.AddIns.AdxControls.Label labelFormulaResult;
    private ObroVik.AddIns.AdxControls.LineSeparator calcLineSeparatorBottomRight;
    private ObroVik.AddIns.AdxControls.LinkLabel showTimeLinkLabel;
    private ObroVik.AddIns.AdxControls.Label labelArguments;
    private ObroVik.AddIns.AdxControls.LineSeparator calcLineSeparatorTopRight;
    private ObroVik.AddIns.AdxControls.Label labelDescription;
    private ObroVik.AddIns.AdxControls.TextBox textBoxSeconds;
    private ObroVik.AddIns.AdxControls.TextBox textBoxMinutes;
    private ObroVik.AddIns.AdxControls.TextBox textBoxHours;
    private ObroVik.AddIns.AdxControls.RichTextBox textBoxResult;
    private ObroVik.AddIns.AdxControls.LineSeparator calcLineSeparatorBottomLeft;
    private ObroVik.AddIns.AdxControls.LineSeparator calcLineSeparatorTopLeft;
    private ObroVik.AddIns.AdxControls.TextBox textBoxDays;
    private ObroVik.AddIns.AdxControls.TextBox textBoxSelectRange;
    private ObroVik.AddIns.AdxControls.Button buttonDateTime;
    private ObroVik.AddIns.AdxControls.TextBox textBoxWeeks;
    private ObroVik.AddIns.AdxControls.TextBox textBoxMonths;
    private ObroVik.AddIns.AdxControls.TextBox textBoxYears;
    private ObroVik.AddIns.AdxControls.Label labelDate;
    private ObroVik.AddIns.AdxControls.Label labelSeconds;
    private ObroVik.AddIns.AdxControls.Label labelMinutes;
    private ObroVik.AddIns.AdxControls.Label labelHours;
    private ObroVik.AddIns.AdxControls.Label labelDays;
    private ObroVik.AddIns.AdxControls.Label labelWeeks;
    private ObroVik.AddIns.AdxControls.Label labelMounths;
    private ObroVik.AddIns.AdxControls.Label labelYears;
    private ObroVik.AddIns.Templates.OptionsTemplate dialogTemplate;
    private ObroVik.AddIns.XL.SelectRangeDialog selectRangeDialog;
    private ObroVik.AddIns.AdxControls.Panel backPanel;
    private ObroVik.AddIns.AdxControls.ContextMenu resultContextMenu;
    private ObroVik.AddIns.AdxControls.ContextMenuItem copyMenuItem;
    private ObroVik.AddIns.AdxControls.ContextMenuItem copyAllMenuItem;
    private ObroVik.AddIns.AdxControls.ContextMenuItem copyResultMenuItem;
    private ObroVik.AddIns.AdxControls.Panel panelAge;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxShowZeroAge;
    private ObroVik.AddIns.AdxControls.RadioButton radioButtonSpecific;
    private ObroVik.AddIns.AdxControls.RadioButton radioButtonToday;
    private ObroVik.AddIns.AdxControls.Label labelArgumentsAge;
    private ObroVik.AddIns.AdxControls.LineSeparator ageLineSeparatorTopRight;
    private ObroVik.AddIns.AdxControls.LineSeparator ageLineSeparatorTopLeft;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxAddTextAge;
    private ObroVik.AddIns.AdxControls.CheckBox checkBoxCommonPluralLabelsAge;
    private ObroVik.AddIns.AdxControls.InfoTip infoTipCommonPluralLabelsAge;
    private ObroVik.AddIns.AdxControls.ComboBox comboBoxAge;
    private ObroVik.AddIns.AdxControls.Label labelAge;
    private ObroVik.AddIns.AdxControls.TextBox textBoxSpecific;
    private ObroVik.AddIns.AdxControls.Button buttonSpecificDate;
    private ObroVik.AddIns.AdxControls.Label labelAgeOfDate;
    private ObroVik.AddIns.AdxControls.TextBox textBoxDateOfBirth;
    private ObroVik.AddIns.AdxControls.Button buttonDateOfBirth;
    private ObroVik.AddIns.AdxControls.Label labelDateOfBirth;
    private ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemRange;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemYears;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemMonths;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemWeeks;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemDays;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemHours;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemMinutes;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemSeconds;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemDate1;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemDate2;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemDateOfBirth;
    private ObroVik.AddIns.Controllers.SelectRangeControllerItem srcItemSpecificDate;
    private ObroVik.AddIns.AdxControls.InfoTip infoTipReturnAs;
	}
}
