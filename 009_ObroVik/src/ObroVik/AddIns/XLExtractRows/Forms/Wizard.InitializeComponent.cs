using System;

namespace ObroVik.AddIns.XLExtractRows.Forms
{
    partial class Wizard
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.imlWorksheetsTree16x16 = new System.Windows.Forms.ImageList(this.components);
            this.addinBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnSupport = new DevExpress.XtraBars.BarButtonItem();
            this.btnOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnReg = new DevExpress.XtraBars.BarButtonItem();
            this.footerBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.pnlCommand = new DevExpress.XtraEditors.PanelControl();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.btnBack = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.btnStop = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.btnCancel = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.btnNext = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.btnFinish = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.AddinNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.StepNamesPanel = new DevExpress.XtraEditors.PanelControl();
            this.FinishStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.ResultOptionsStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.OptionsStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.KeyColumnsStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.SelectFirstRangeStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.CurrentStepIndicatorImagePanel = new DevExpress.XtraEditors.PanelControl();
            this.CurrentStepIndicatorImage = new System.Windows.Forms.PictureBox();
            this.pnlMainLeft = new DevExpress.XtraEditors.PanelControl();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            this.tsFinish = new DevExpress.XtraTab.XtraTabPage();
            this.FinishMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.pnlActionProgress = new DevExpress.XtraEditors.PanelControl();
            this.lblRowsCount = new DevExpress.XtraEditors.LabelControl();
            this.lblRowsCountLabel = new DevExpress.XtraEditors.LabelControl();
            this.pbSearch = new DevExpress.XtraEditors.ProgressBarControl();
            this.gbCurrentSettings = new DevExpress.XtraEditors.GroupControl();
            this.lblSingleRangeKeyColumns = new DevExpress.XtraEditors.LabelControl();
            this.lblFinishMessage = new DevExpress.XtraEditors.LabelControl();
            this.lblFinishHeader = new DevExpress.XtraEditors.LabelControl();
            this.tsResultOptions = new DevExpress.XtraTab.XtraTabPage();
            this.ResultOptionsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.comboName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblOptionsNaming_1 = new DevExpress.XtraEditors.LabelControl();
            this.lblOptionsNaming = new DevExpress.XtraEditors.LabelControl();
            this.lblOptionsDestination = new DevExpress.XtraEditors.LabelControl();
            this.checkAutoFit = new DevExpress.XtraEditors.CheckEdit();
            this.lblOptionsFormatting = new DevExpress.XtraEditors.LabelControl();
            this.checkShowHeaders = new DevExpress.XtraEditors.CheckEdit();
            this.checkSkipEmpty = new DevExpress.XtraEditors.CheckEdit();
            this.chDestBookCurrent = new DevExpress.XtraEditors.CheckEdit();
            this.chDestBookNew = new DevExpress.XtraEditors.CheckEdit();
            this.ResultOptionsTitlePanel = new System.Windows.Forms.Panel();
            this.ResultOptionsTitleImage = new System.Windows.Forms.PictureBox();
            this.ResultOptionsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsDisplayColumns = new DevExpress.XtraTab.XtraTabPage();
            this.DisplayColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.checkHeaders = new DevExpress.XtraEditors.CheckEdit();
            this.DisplayColumnsTablePanel = new DevExpress.XtraEditors.PanelControl();
            this.tblDisplayColumns = new DevExpress.XtraTreeList.TreeList();
            this.CheckboxColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.NamesColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FirstRowDataColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.lblSelectedCount = new DevExpress.XtraEditors.LabelControl();
            this.lblColumnsCount = new DevExpress.XtraEditors.LabelControl();
            this.btnClearAll = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.btnSelectAll = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.DisplayColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.DisplayColumnsTitleImage = new System.Windows.Forms.PictureBox();
            this.DisplayColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsKeyColumns = new DevExpress.XtraTab.XtraTabPage();
            this.KeyColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.chLevel2_RowOne = new DevExpress.XtraEditors.CheckEdit();
            this.chLevel2_RowMulti = new DevExpress.XtraEditors.CheckEdit();
            this.chLevel2_GroupMulti = new DevExpress.XtraEditors.CheckEdit();
            this.chLevel2_GroupOne = new DevExpress.XtraEditors.CheckEdit();
            this.chLevel1_Row = new DevExpress.XtraEditors.CheckEdit();
            this.comboGroup = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chLevel1_Group = new DevExpress.XtraEditors.CheckEdit();
            this.KeyColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.KeyColumnsTitleImage = new System.Windows.Forms.PictureBox();
            this.KeyColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsSelectFirstRange = new DevExpress.XtraTab.XtraTabPage();
            this.SelectFirstRangeMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.AutoSelectTableTipPanel = new DevExpress.XtraEditors.PanelControl();
            this.AutoSelectTableTipLabel = new DevExpress.XtraEditors.LabelControl();
            this.AutoSelectTableTipImage = new System.Windows.Forms.PictureBox();
            this.edFirstRange = new DevExpress.XtraEditors.ButtonEdit();
            this.lblSelectDataRange = new DevExpress.XtraEditors.LabelControl();
            this.ProcessFilteredOnlyPanel = new DevExpress.XtraEditors.GroupControl();
            this.ProcessFilteredOnlyLabel = new DevExpress.XtraEditors.LabelControl();
            this.SelectFirstRangeTitlePanel = new System.Windows.Forms.Panel();
            this.SelectFirstRangeTitleImage = new System.Windows.Forms.PictureBox();
            this.SelectFirstRangeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsWelcome = new DevExpress.XtraTab.XtraTabPage();
            this.WelcomeMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeHomePageCaption = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeVersionCaption = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeSupportPageCaption = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeCopyrightLabel = new DevExpress.XtraEditors.LabelControl();
            this.lblSupportPage = new System.Windows.Forms.LinkLabel();
            this.lblHomePage = new System.Windows.Forms.LinkLabel();
            this.WelcomeAddinInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.pnlRegistrationInfo = new DevExpress.XtraEditors.PanelControl();
            this.lblRegInfo4 = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeLicenseNoCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblRegInfo2 = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeLicensedToCaption = new DevExpress.XtraEditors.LabelControl();
            this.pnlTrialInfo = new DevExpress.XtraEditors.PanelControl();
            this.WelcomeClickNextButtonLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeTrialInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeEnterCodeButton = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.WelcomeBuyNowButton = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.WelcomeTitlePanel = new System.Windows.Forms.Panel();
            this.WelcomeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeTitleImage = new System.Windows.Forms.PictureBox();
            this.pcMain = new DevExpress.XtraTab.XtraTabControl();
            this.toolTipController2 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).BeginInit();
            this.pnlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).BeginInit();
            this.StepNamesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).BeginInit();
            this.CurrentStepIndicatorImagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainLeft)).BeginInit();
            this.pnlMainLeft.SuspendLayout();
            this.pnlNavigation.SuspendLayout();
            this.tsFinish.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).BeginInit();
            this.FinishMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).BeginInit();
            this.pnlActionProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).BeginInit();
            this.gbCurrentSettings.SuspendLayout();
            this.tsResultOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultOptionsMainPanel)).BeginInit();
            this.ResultOptionsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAutoFit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShowHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSkipEmpty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chDestBookCurrent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chDestBookNew.Properties)).BeginInit();
            this.ResultOptionsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultOptionsTitleImage)).BeginInit();
            this.tsDisplayColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsMainPanel)).BeginInit();
            this.DisplayColumnsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTablePanel)).BeginInit();
            this.DisplayColumnsTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tblDisplayColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.DisplayColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTitleImage)).BeginInit();
            this.tsKeyColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).BeginInit();
            this.KeyColumnsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel2_RowOne.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel2_RowMulti.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel2_GroupMulti.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel2_GroupOne.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel1_Row.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel1_Group.Properties)).BeginInit();
            this.KeyColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).BeginInit();
            this.tsSelectFirstRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectFirstRangeMainPanel)).BeginInit();
            this.SelectFirstRangeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipPanel)).BeginInit();
            this.AutoSelectTableTipPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFirstRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProcessFilteredOnlyPanel)).BeginInit();
            this.ProcessFilteredOnlyPanel.SuspendLayout();
            this.SelectFirstRangeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectFirstRangeTitleImage)).BeginInit();
            this.tsWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).BeginInit();
            this.WelcomeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).BeginInit();
            this.pnlRegistrationInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).BeginInit();
            this.pnlTrialInfo.SuspendLayout();
            this.WelcomeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcMain)).BeginInit();
            this.pcMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlWorksheetsTree16x16
            // 
            this.imlWorksheetsTree16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlWorksheetsTree16x16.ImageStream")));
            this.imlWorksheetsTree16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imlWorksheetsTree16x16.Images.SetKeyName(0, "Icon1.ico");
            this.imlWorksheetsTree16x16.Images.SetKeyName(1, "Icon2.ico");
            // 
            // addinBarManager
            // 
            this.addinBarManager.AllowCustomization = false;
            this.addinBarManager.AllowMoveBarOnToolbar = false;
            this.addinBarManager.AllowQuickCustomization = false;
            this.addinBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.addinBarManager.DockControls.Add(this.barDockControlTop);
            this.addinBarManager.DockControls.Add(this.barDockControlBottom);
            this.addinBarManager.DockControls.Add(this.barDockControlLeft);
            this.addinBarManager.DockControls.Add(this.barDockControlRight);
            this.addinBarManager.DockControls.Add(this.footerBarDockControl);
            this.addinBarManager.Form = this.pnlCommand;
            this.addinBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnHelp,
            this.btnAbout,
            this.btnSupport,
            this.btnOptions,
            this.barButtonItem5,
            this.btnReg});
            this.addinBarManager.MaxItemId = 9;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(348, 348);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSupport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReg)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.footerBarDockControl;
            this.bar1.Text = "Tools";
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "About";
            this.btnAbout.Glyph = ((System.Drawing.Image)(resources.GetObject("btnAbout.Glyph")));
            this.btnAbout.Hint = "See the add-in version details";
            this.btnAbout.Id = 3;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAbout_ItemClick);
            // 
            // btnHelp
            // 
            this.btnHelp.Caption = "Help";
            this.btnHelp.Glyph = ((System.Drawing.Image)(resources.GetObject("btnHelp.Glyph")));
            this.btnHelp.Hint = "Open help file";
            this.btnHelp.Id = 2;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
            // 
            // btnSupport
            // 
            this.btnSupport.Caption = "Support";
            this.btnSupport.Glyph = ((System.Drawing.Image)(resources.GetObject("btnSupport.Glyph")));
            this.btnSupport.Hint = "Write an email to support";
            this.btnSupport.Id = 4;
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSupport_ItemClick);
            // 
            // btnOptions
            // 
            this.btnOptions.Caption = "Options";
            this.btnOptions.Glyph = ((System.Drawing.Image)(resources.GetObject("btnOptions.Glyph")));
            this.btnOptions.Hint = "Change the add-in's settings";
            this.btnOptions.Id = 5;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnReg
            // 
            this.btnReg.Caption = "Activation";
            this.btnReg.Glyph = ((System.Drawing.Image)(resources.GetObject("btnReg.Glyph")));
            this.btnReg.Hint = "Activate the add-in";
            this.btnReg.Id = 8;
            this.btnReg.Name = "btnReg";
            this.btnReg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReg_ItemClick);
            // 
            // footerBarDockControl
            // 
            this.footerBarDockControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.footerBarDockControl.Appearance.Options.UseBackColor = true;
            this.footerBarDockControl.CausesValidation = false;
            this.footerBarDockControl.Location = new System.Drawing.Point(12, 9);
            this.footerBarDockControl.MinimumSize = new System.Drawing.Size(133, 26);
            this.footerBarDockControl.Name = "footerBarDockControl";
            this.footerBarDockControl.Size = new System.Drawing.Size(133, 26);
            this.footerBarDockControl.Text = "standaloneBarDockControl1";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Appearance.Options.UseImage = true;
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(160, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 45);
            this.barDockControlBottom.Size = new System.Drawing.Size(160, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 45);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(160, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 45);
            // 
            // pnlCommand
            // 
            this.pnlCommand.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlCommand.Appearance.Options.UseBackColor = true;
            this.pnlCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCommand.Controls.Add(this.footerBarDockControl);
            this.pnlCommand.Controls.Add(this.barDockControlLeft);
            this.pnlCommand.Controls.Add(this.barDockControlRight);
            this.pnlCommand.Controls.Add(this.barDockControlBottom);
            this.pnlCommand.Controls.Add(this.barDockControlTop);
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCommand.Location = new System.Drawing.Point(0, 377);
            this.pnlCommand.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size(160, 45);
            this.pnlCommand.TabIndex = 1;
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 6;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Enabled = false;
            this.btnBack.Location = new System.Drawing.Point(191, 10);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 25);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Location = new System.Drawing.Point(354, 10);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 25);
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "Stop";
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(354, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(267, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 25);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFinish.Location = new System.Drawing.Point(267, 10);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 25);
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Finish";
            this.btnFinish.Visible = false;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // AddinNameLabel
            // 
            this.AddinNameLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.AddinNameLabel.Appearance.ForeColor = System.Drawing.Color.White;
            this.AddinNameLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.AddinNameLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.AddinNameLabel.Location = new System.Drawing.Point(15, 19);
            this.AddinNameLabel.Name = "AddinNameLabel";
            this.AddinNameLabel.Size = new System.Drawing.Size(139, 40);
            this.AddinNameLabel.TabIndex = 3;
            this.AddinNameLabel.Text = "Extract Data Wizard \r\nfor Microsoft Excel";
            // 
            // StepNamesPanel
            // 
            this.StepNamesPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.StepNamesPanel.Appearance.Options.UseBackColor = true;
            this.StepNamesPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.StepNamesPanel.Controls.Add(this.FinishStepLabel);
            this.StepNamesPanel.Controls.Add(this.ResultOptionsStepLabel);
            this.StepNamesPanel.Controls.Add(this.OptionsStepLabel);
            this.StepNamesPanel.Controls.Add(this.KeyColumnsStepLabel);
            this.StepNamesPanel.Controls.Add(this.SelectFirstRangeStepLabel);
            this.StepNamesPanel.Controls.Add(this.WelcomeStepLabel);
            this.StepNamesPanel.Controls.Add(this.CurrentStepIndicatorImagePanel);
            this.StepNamesPanel.Location = new System.Drawing.Point(15, 65);
            this.StepNamesPanel.Name = "StepNamesPanel";
            this.StepNamesPanel.Size = new System.Drawing.Size(143, 216);
            this.StepNamesPanel.TabIndex = 16;
            // 
            // FinishStepLabel
            // 
            this.FinishStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.FinishStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.FinishStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.FinishStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.FinishStepLabel.Location = new System.Drawing.Point(12, 150);
            this.FinishStepLabel.Name = "FinishStepLabel";
            this.FinishStepLabel.Size = new System.Drawing.Size(131, 30);
            this.FinishStepLabel.TabIndex = 12;
            this.FinishStepLabel.Text = "Processing";
            // 
            // ResultOptionsStepLabel
            // 
            this.ResultOptionsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.ResultOptionsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ResultOptionsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.ResultOptionsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ResultOptionsStepLabel.Location = new System.Drawing.Point(12, 120);
            this.ResultOptionsStepLabel.Name = "ResultOptionsStepLabel";
            this.ResultOptionsStepLabel.Size = new System.Drawing.Size(131, 30);
            this.ResultOptionsStepLabel.TabIndex = 11;
            this.ResultOptionsStepLabel.Text = "Additional options";
            // 
            // OptionsStepLabel
            // 
            this.OptionsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.OptionsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.OptionsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.OptionsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.OptionsStepLabel.Location = new System.Drawing.Point(12, 90);
            this.OptionsStepLabel.Name = "OptionsStepLabel";
            this.OptionsStepLabel.Size = new System.Drawing.Size(131, 30);
            this.OptionsStepLabel.TabIndex = 10;
            this.OptionsStepLabel.Text = "Choose action";
            // 
            // KeyColumnsStepLabel
            // 
            this.KeyColumnsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.KeyColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.KeyColumnsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.KeyColumnsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.KeyColumnsStepLabel.Location = new System.Drawing.Point(12, 60);
            this.KeyColumnsStepLabel.Name = "KeyColumnsStepLabel";
            this.KeyColumnsStepLabel.Size = new System.Drawing.Size(131, 30);
            this.KeyColumnsStepLabel.TabIndex = 9;
            this.KeyColumnsStepLabel.Text = "Select data to extract";
            // 
            // SelectFirstRangeStepLabel
            // 
            this.SelectFirstRangeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.SelectFirstRangeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.SelectFirstRangeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.SelectFirstRangeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectFirstRangeStepLabel.Location = new System.Drawing.Point(12, 30);
            this.SelectFirstRangeStepLabel.Name = "SelectFirstRangeStepLabel";
            this.SelectFirstRangeStepLabel.Size = new System.Drawing.Size(131, 30);
            this.SelectFirstRangeStepLabel.TabIndex = 8;
            this.SelectFirstRangeStepLabel.Text = "Select a table";
            // 
            // WelcomeStepLabel
            // 
            this.WelcomeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.WelcomeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.WelcomeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.WelcomeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WelcomeStepLabel.Location = new System.Drawing.Point(12, 0);
            this.WelcomeStepLabel.Name = "WelcomeStepLabel";
            this.WelcomeStepLabel.Size = new System.Drawing.Size(131, 30);
            this.WelcomeStepLabel.TabIndex = 7;
            this.WelcomeStepLabel.Text = "Welcome";
            // 
            // CurrentStepIndicatorImagePanel
            // 
            this.CurrentStepIndicatorImagePanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.CurrentStepIndicatorImagePanel.Appearance.Options.UseBackColor = true;
            this.CurrentStepIndicatorImagePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.CurrentStepIndicatorImagePanel.Controls.Add(this.CurrentStepIndicatorImage);
            this.CurrentStepIndicatorImagePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.CurrentStepIndicatorImagePanel.Location = new System.Drawing.Point(0, 0);
            this.CurrentStepIndicatorImagePanel.Name = "CurrentStepIndicatorImagePanel";
            this.CurrentStepIndicatorImagePanel.Size = new System.Drawing.Size(12, 216);
            this.CurrentStepIndicatorImagePanel.TabIndex = 0;
            // 
            // CurrentStepIndicatorImage
            // 
            this.CurrentStepIndicatorImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.CurrentStepIndicatorImage.Image = ((System.Drawing.Image)(resources.GetObject("CurrentStepIndicatorImage.Image")));
            this.CurrentStepIndicatorImage.Location = new System.Drawing.Point(0, 0);
            this.CurrentStepIndicatorImage.Margin = new System.Windows.Forms.Padding(0);
            this.CurrentStepIndicatorImage.Name = "CurrentStepIndicatorImage";
            this.CurrentStepIndicatorImage.Size = new System.Drawing.Size(10, 30);
            this.CurrentStepIndicatorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.CurrentStepIndicatorImage.TabIndex = 6;
            this.CurrentStepIndicatorImage.TabStop = false;
            // 
            // pnlMainLeft
            // 
            this.pnlMainLeft.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlMainLeft.Appearance.Options.UseBackColor = true;
            this.pnlMainLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMainLeft.Controls.Add(this.pnlCommand);
            this.pnlMainLeft.Controls.Add(this.AddinNameLabel);
            this.pnlMainLeft.Controls.Add(this.StepNamesPanel);
            this.pnlMainLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMainLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlMainLeft.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlMainLeft.Name = "pnlMainLeft";
            this.pnlMainLeft.Size = new System.Drawing.Size(160, 422);
            this.pnlMainLeft.TabIndex = 18;
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.BackColor = System.Drawing.Color.Transparent;
            this.pnlNavigation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlNavigation.Controls.Add(this.btnBack);
            this.pnlNavigation.Controls.Add(this.btnStop);
            this.pnlNavigation.Controls.Add(this.btnCancel);
            this.pnlNavigation.Controls.Add(this.btnNext);
            this.pnlNavigation.Controls.Add(this.btnFinish);
            this.pnlNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlNavigation.Location = new System.Drawing.Point(160, 377);
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.pnlNavigation.Size = new System.Drawing.Size(434, 45);
            this.pnlNavigation.TabIndex = 19;
            // 
            // tsFinish
            // 
            this.tsFinish.Controls.Add(this.FinishMainPanel);
            this.tsFinish.Name = "tsFinish";
            this.tsFinish.Size = new System.Drawing.Size(427, 367);
            this.tsFinish.Text = "Finish";
            // 
            // FinishMainPanel
            // 
            this.FinishMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.FinishMainPanel.Controls.Add(this.pnlActionProgress);
            this.FinishMainPanel.Controls.Add(this.gbCurrentSettings);
            this.FinishMainPanel.Controls.Add(this.lblFinishMessage);
            this.FinishMainPanel.Controls.Add(this.lblFinishHeader);
            this.FinishMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FinishMainPanel.Location = new System.Drawing.Point(0, 0);
            this.FinishMainPanel.Name = "FinishMainPanel";
            this.FinishMainPanel.Size = new System.Drawing.Size(427, 367);
            this.FinishMainPanel.TabIndex = 2;
            // 
            // pnlActionProgress
            // 
            this.pnlActionProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlActionProgress.Controls.Add(this.lblRowsCount);
            this.pnlActionProgress.Controls.Add(this.lblRowsCountLabel);
            this.pnlActionProgress.Controls.Add(this.pbSearch);
            this.pnlActionProgress.Location = new System.Drawing.Point(16, 59);
            this.pnlActionProgress.Name = "pnlActionProgress";
            this.pnlActionProgress.Size = new System.Drawing.Size(396, 65);
            this.pnlActionProgress.TabIndex = 4;
            // 
            // lblRowsCount
            // 
            this.lblRowsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRowsCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRowsCount.Location = new System.Drawing.Point(98, 36);
            this.lblRowsCount.Name = "lblRowsCount";
            this.lblRowsCount.Size = new System.Drawing.Size(53, 13);
            this.lblRowsCount.TabIndex = 16;
            this.lblRowsCount.Text = "0";
            // 
            // lblRowsCountLabel
            // 
            this.lblRowsCountLabel.Location = new System.Drawing.Point(10, 38);
            this.lblRowsCountLabel.Name = "lblRowsCountLabel";
            this.lblRowsCountLabel.Size = new System.Drawing.Size(82, 13);
            this.lblRowsCountLabel.TabIndex = 15;
            this.lblRowsCountLabel.Text = "Rows processed:";
            // 
            // pbSearch
            // 
            this.pbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbSearch.Location = new System.Drawing.Point(10, 12);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.pbSearch.Size = new System.Drawing.Size(376, 18);
            this.pbSearch.TabIndex = 14;
            // 
            // gbCurrentSettings
            // 
            this.gbCurrentSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCurrentSettings.Controls.Add(this.lblSingleRangeKeyColumns);
            this.gbCurrentSettings.Location = new System.Drawing.Point(16, 135);
            this.gbCurrentSettings.Margin = new System.Windows.Forms.Padding(0);
            this.gbCurrentSettings.Name = "gbCurrentSettings";
            this.gbCurrentSettings.Size = new System.Drawing.Size(396, 211);
            this.gbCurrentSettings.TabIndex = 3;
            this.gbCurrentSettings.Text = "Your current settings";
            // 
            // lblSingleRangeKeyColumns
            // 
            this.lblSingleRangeKeyColumns.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSingleRangeKeyColumns.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSingleRangeKeyColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSingleRangeKeyColumns.Location = new System.Drawing.Point(8, 24);
            this.lblSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
            this.lblSingleRangeKeyColumns.Size = new System.Drawing.Size(378, 183);
            this.lblSingleRangeKeyColumns.TabIndex = 1;
            this.lblSingleRangeKeyColumns.Text = "  Key column 1 \r\n  Key column 2 \r\n  Key column 3 \r\n  Key column 4 \r\n  Key column 5\r\n  Key column 6\r\n  Key column 7\r\n  Key column 8\r\n  Key column 9\r\n  Key column 10\r\n  .....\r\nTOTAL - 6 Columns";
            // 
            // lblFinishMessage
            // 
            this.lblFinishMessage.Location = new System.Drawing.Point(16, 42);
            this.lblFinishMessage.Name = "lblFinishMessage";
            this.lblFinishMessage.Size = new System.Drawing.Size(148, 13);
            this.lblFinishMessage.TabIndex = 1;
            this.lblFinishMessage.Text = "To stop searching, click \"Stop\".";
            // 
            // lblFinishHeader
            // 
            this.lblFinishHeader.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFinishHeader.Location = new System.Drawing.Point(16, 16);
            this.lblFinishHeader.Name = "lblFinishHeader";
            this.lblFinishHeader.Size = new System.Drawing.Size(102, 19);
            this.lblFinishHeader.TabIndex = 0;
            this.lblFinishHeader.Text = "Processing...";
            // 
            // tsResultOptions
            // 
            this.tsResultOptions.Controls.Add(this.ResultOptionsMainPanel);
            this.tsResultOptions.Controls.Add(this.ResultOptionsTitlePanel);
            this.tsResultOptions.Name = "tsResultOptions";
            this.tsResultOptions.Size = new System.Drawing.Size(427, 367);
            this.tsResultOptions.Text = "Step 4 of 4";
            // 
            // ResultOptionsMainPanel
            // 
            this.ResultOptionsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ResultOptionsMainPanel.Controls.Add(this.comboName);
            this.ResultOptionsMainPanel.Controls.Add(this.lblOptionsNaming_1);
            this.ResultOptionsMainPanel.Controls.Add(this.lblOptionsNaming);
            this.ResultOptionsMainPanel.Controls.Add(this.lblOptionsDestination);
            this.ResultOptionsMainPanel.Controls.Add(this.checkAutoFit);
            this.ResultOptionsMainPanel.Controls.Add(this.lblOptionsFormatting);
            this.ResultOptionsMainPanel.Controls.Add(this.checkShowHeaders);
            this.ResultOptionsMainPanel.Controls.Add(this.checkSkipEmpty);
            this.ResultOptionsMainPanel.Controls.Add(this.chDestBookCurrent);
            this.ResultOptionsMainPanel.Controls.Add(this.chDestBookNew);
            this.ResultOptionsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultOptionsMainPanel.Location = new System.Drawing.Point(0, 60);
            this.ResultOptionsMainPanel.Name = "ResultOptionsMainPanel";
            this.ResultOptionsMainPanel.Size = new System.Drawing.Size(427, 307);
            this.ResultOptionsMainPanel.TabIndex = 44;
            // 
            // comboName
            // 
            this.comboName.EditValue = "";
            this.comboName.Location = new System.Drawing.Point(274, 115);
            this.comboName.Name = "comboName";
            this.comboName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboName.Size = new System.Drawing.Size(136, 20);
            this.comboName.TabIndex = 22;
            // 
            // lblOptionsNaming_1
            // 
            this.lblOptionsNaming_1.Location = new System.Drawing.Point(44, 119);
            this.lblOptionsNaming_1.Name = "lblOptionsNaming_1";
            this.lblOptionsNaming_1.Size = new System.Drawing.Size(221, 13);
            this.lblOptionsNaming_1.TabIndex = 21;
            this.lblOptionsNaming_1.Text = "Name the resulting sheets by values in column";
            // 
            // lblOptionsNaming
            // 
            this.lblOptionsNaming.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblOptionsNaming.Location = new System.Drawing.Point(23, 82);
            this.lblOptionsNaming.Name = "lblOptionsNaming";
            this.lblOptionsNaming.Padding = new System.Windows.Forms.Padding(0, 17, 0, 0);
            this.lblOptionsNaming.Size = new System.Drawing.Size(101, 30);
            this.lblOptionsNaming.TabIndex = 20;
            this.lblOptionsNaming.Text = "Name worksheets";
            // 
            // lblOptionsDestination
            // 
            this.lblOptionsDestination.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblOptionsDestination.Location = new System.Drawing.Point(23, 2);
            this.lblOptionsDestination.Name = "lblOptionsDestination";
            this.lblOptionsDestination.Padding = new System.Windows.Forms.Padding(0, 17, 0, 0);
            this.lblOptionsDestination.Size = new System.Drawing.Size(231, 30);
            this.lblOptionsDestination.TabIndex = 19;
            this.lblOptionsDestination.Text = "Select destination for the extracted data";
            // 
            // checkAutoFit
            // 
            this.checkAutoFit.Location = new System.Drawing.Point(42, 198);
            this.checkAutoFit.Name = "checkAutoFit";
            this.checkAutoFit.Properties.AutoWidth = true;
            this.checkAutoFit.Properties.Caption = "Autofit column width";
            this.checkAutoFit.Size = new System.Drawing.Size(118, 18);
            this.checkAutoFit.TabIndex = 18;
            // 
            // lblOptionsFormatting
            // 
            this.lblOptionsFormatting.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblOptionsFormatting.Location = new System.Drawing.Point(23, 139);
            this.lblOptionsFormatting.Name = "lblOptionsFormatting";
            this.lblOptionsFormatting.Padding = new System.Windows.Forms.Padding(0, 17, 0, 0);
            this.lblOptionsFormatting.Size = new System.Drawing.Size(212, 30);
            this.lblOptionsFormatting.TabIndex = 17;
            this.lblOptionsFormatting.Text = "Choose header and formating options";
            // 
            // checkShowHeaders
            // 
            this.checkShowHeaders.Location = new System.Drawing.Point(42, 175);
            this.checkShowHeaders.Name = "checkShowHeaders";
            this.checkShowHeaders.Properties.AutoWidth = true;
            this.checkShowHeaders.Properties.Caption = "Add headers";
            this.checkShowHeaders.Size = new System.Drawing.Size(81, 18);
            this.checkShowHeaders.TabIndex = 5;
            // 
            // checkSkipEmpty
            // 
            this.checkSkipEmpty.Location = new System.Drawing.Point(42, 221);
            this.checkSkipEmpty.Name = "checkSkipEmpty";
            this.checkSkipEmpty.Properties.AutoWidth = true;
            this.checkSkipEmpty.Properties.Caption = "Don't extract empty cells";
            this.checkSkipEmpty.Size = new System.Drawing.Size(139, 18);
            this.checkSkipEmpty.TabIndex = 4;
            // 
            // chDestBookCurrent
            // 
            this.chDestBookCurrent.Location = new System.Drawing.Point(42, 61);
            this.chDestBookCurrent.Name = "chDestBookCurrent";
            this.chDestBookCurrent.Properties.AutoWidth = true;
            this.chDestBookCurrent.Properties.Caption = "Current workbook";
            this.chDestBookCurrent.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chDestBookCurrent.Properties.RadioGroupIndex = 0;
            this.chDestBookCurrent.Size = new System.Drawing.Size(106, 18);
            this.chDestBookCurrent.TabIndex = 2;
            this.chDestBookCurrent.TabStop = false;
            // 
            // chDestBookNew
            // 
            this.chDestBookNew.Location = new System.Drawing.Point(42, 38);
            this.chDestBookNew.Name = "chDestBookNew";
            this.chDestBookNew.Properties.AutoWidth = true;
            this.chDestBookNew.Properties.Caption = "New workbook";
            this.chDestBookNew.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chDestBookNew.Properties.RadioGroupIndex = 0;
            this.chDestBookNew.Size = new System.Drawing.Size(90, 18);
            this.chDestBookNew.TabIndex = 0;
            this.chDestBookNew.TabStop = false;
            // 
            // ResultOptionsTitlePanel
            // 
            this.ResultOptionsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ResultOptionsTitlePanel.BackgroundImage")));
            this.ResultOptionsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ResultOptionsTitlePanel.Controls.Add(this.ResultOptionsTitleImage);
            this.ResultOptionsTitlePanel.Controls.Add(this.ResultOptionsTitleLabel);
            this.ResultOptionsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ResultOptionsTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.ResultOptionsTitlePanel.Name = "ResultOptionsTitlePanel";
            this.ResultOptionsTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.ResultOptionsTitlePanel.TabIndex = 20;
            // 
            // ResultOptionsTitleImage
            // 
            this.ResultOptionsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.ResultOptionsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.ResultOptionsTitleImage.Location = new System.Drawing.Point(367, 0);
            this.ResultOptionsTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.ResultOptionsTitleImage.Name = "ResultOptionsTitleImage";
            this.ResultOptionsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.ResultOptionsTitleImage.Size = new System.Drawing.Size(60, 60);
            this.ResultOptionsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ResultOptionsTitleImage.TabIndex = 5;
            this.ResultOptionsTitleImage.TabStop = false;
            // 
            // ResultOptionsTitleLabel
            // 
            this.ResultOptionsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ResultOptionsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ResultOptionsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.ResultOptionsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.ResultOptionsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.ResultOptionsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.ResultOptionsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.ResultOptionsTitleLabel.Name = "ResultOptionsTitleLabel";
            this.ResultOptionsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.ResultOptionsTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.ResultOptionsTitleLabel.TabIndex = 1;
            this.ResultOptionsTitleLabel.Text = "Specify additional options";
            // 
            // tsDisplayColumns
            // 
            this.tsDisplayColumns.Controls.Add(this.DisplayColumnsMainPanel);
            this.tsDisplayColumns.Controls.Add(this.DisplayColumnsTitlePanel);
            this.tsDisplayColumns.Name = "tsDisplayColumns";
            this.tsDisplayColumns.Size = new System.Drawing.Size(427, 367);
            this.tsDisplayColumns.Text = "Step 2 of 4";
            // 
            // DisplayColumnsMainPanel
            // 
            this.DisplayColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.DisplayColumnsMainPanel.Controls.Add(this.checkHeaders);
            this.DisplayColumnsMainPanel.Controls.Add(this.DisplayColumnsTablePanel);
            this.DisplayColumnsMainPanel.Controls.Add(this.lblSelectedCount);
            this.DisplayColumnsMainPanel.Controls.Add(this.lblColumnsCount);
            this.DisplayColumnsMainPanel.Controls.Add(this.btnClearAll);
            this.DisplayColumnsMainPanel.Controls.Add(this.btnSelectAll);
            this.DisplayColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DisplayColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
            this.DisplayColumnsMainPanel.Name = "DisplayColumnsMainPanel";
            this.DisplayColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
            this.DisplayColumnsMainPanel.TabIndex = 43;
            // 
            // checkHeaders
            // 
            this.checkHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkHeaders.Location = new System.Drawing.Point(13, 15);
            this.checkHeaders.Name = "checkHeaders";
            this.checkHeaders.Properties.AutoWidth = true;
            this.checkHeaders.Properties.Caption = "&My table has headers";
            this.checkHeaders.Size = new System.Drawing.Size(123, 18);
            this.checkHeaders.TabIndex = 22;
            this.checkHeaders.CheckedChanged += new System.EventHandler(this.checkHeaders_Changed);
            // 
            // DisplayColumnsTablePanel
            // 
            this.DisplayColumnsTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DisplayColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
            this.DisplayColumnsTablePanel.Appearance.Options.UseBackColor = true;
            this.DisplayColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.DisplayColumnsTablePanel.Controls.Add(this.tblDisplayColumns);
            this.DisplayColumnsTablePanel.Location = new System.Drawing.Point(13, 45);
            this.DisplayColumnsTablePanel.Name = "DisplayColumnsTablePanel";
            this.DisplayColumnsTablePanel.Padding = new System.Windows.Forms.Padding(2);
            this.DisplayColumnsTablePanel.Size = new System.Drawing.Size(400, 222);
            this.DisplayColumnsTablePanel.TabIndex = 1;
            // 
            // tblDisplayColumns
            // 
            this.tblDisplayColumns.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblDisplayColumns.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.tblDisplayColumns.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tblDisplayColumns.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tblDisplayColumns.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblDisplayColumns.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.tblDisplayColumns.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tblDisplayColumns.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tblDisplayColumns.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblDisplayColumns.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tblDisplayColumns.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.tblDisplayColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.tblDisplayColumns.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tblDisplayColumns.Appearance.SelectedRow.Options.UseForeColor = true;
            this.tblDisplayColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tblDisplayColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CheckboxColumn,
            this.NamesColumn,
            this.FirstRowDataColumn});
            this.tblDisplayColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblDisplayColumns.Location = new System.Drawing.Point(2, 2);
            this.tblDisplayColumns.Name = "tblDisplayColumns";
            this.tblDisplayColumns.OptionsBehavior.PopulateServiceColumns = true;
            this.tblDisplayColumns.OptionsMenu.EnableColumnMenu = false;
            this.tblDisplayColumns.OptionsMenu.EnableFooterMenu = false;
            this.tblDisplayColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tblDisplayColumns.OptionsView.EnableAppearanceEvenRow = true;
            this.tblDisplayColumns.OptionsView.ShowButtons = false;
            this.tblDisplayColumns.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tblDisplayColumns.OptionsView.ShowIndentAsRowStyle = true;
            this.tblDisplayColumns.OptionsView.ShowIndicator = false;
            this.tblDisplayColumns.OptionsView.ShowRoot = false;
            this.tblDisplayColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.tblDisplayColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            this.tblDisplayColumns.Size = new System.Drawing.Size(396, 218);
            this.tblDisplayColumns.TabIndex = 4;
            this.tblDisplayColumns.ToolTipController = this.toolTipController1;
            this.tblDisplayColumns.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.tblDisplayColumns_CustomDrawColumnHeader);
            this.tblDisplayColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblDisplayColumns_CellValueChanging);
            this.tblDisplayColumns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblDisplayColumns_MouseClick);
            this.tblDisplayColumns.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tblDisplayColumns_MouseUp);
            // 
            // CheckboxColumn
            // 
            this.CheckboxColumn.AllowIncrementalSearch = false;
            this.CheckboxColumn.ColumnEdit = this.repositoryItemCheckEdit1;
            this.CheckboxColumn.Name = "CheckboxColumn";
            this.CheckboxColumn.OptionsColumn.AllowMove = false;
            this.CheckboxColumn.OptionsColumn.AllowSize = false;
            this.CheckboxColumn.OptionsColumn.AllowSort = false;
            this.CheckboxColumn.OptionsColumn.FixedWidth = true;
            this.CheckboxColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.CheckboxColumn.Visible = true;
            this.CheckboxColumn.VisibleIndex = 0;
            this.CheckboxColumn.Width = 20;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AppearanceFocused.BackColor = System.Drawing.SystemColors.Highlight;
            this.repositoryItemCheckEdit1.AppearanceFocused.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseForeColor = true;
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit1_EditValueChanged);
            // 
            // NamesColumn
            // 
            this.NamesColumn.Caption = "Columns";
            this.NamesColumn.FieldName = "Columns";
            this.NamesColumn.MinWidth = 160;
            this.NamesColumn.Name = "NamesColumn";
            this.NamesColumn.OptionsColumn.AllowFocus = false;
            this.NamesColumn.OptionsColumn.AllowMove = false;
            this.NamesColumn.OptionsColumn.AllowSort = false;
            this.NamesColumn.OptionsColumn.ReadOnly = true;
            this.NamesColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.NamesColumn.Visible = true;
            this.NamesColumn.VisibleIndex = 1;
            this.NamesColumn.Width = 160;
            // 
            // FirstRowDataColumn
            // 
            this.FirstRowDataColumn.Caption = "1st row content";
            this.FirstRowDataColumn.FieldName = "1st row content";
            this.FirstRowDataColumn.MinWidth = 90;
            this.FirstRowDataColumn.Name = "FirstRowDataColumn";
            this.FirstRowDataColumn.OptionsColumn.AllowFocus = false;
            this.FirstRowDataColumn.OptionsColumn.AllowMove = false;
            this.FirstRowDataColumn.OptionsColumn.AllowSort = false;
            this.FirstRowDataColumn.OptionsColumn.ReadOnly = true;
            this.FirstRowDataColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.FirstRowDataColumn.Visible = true;
            this.FirstRowDataColumn.VisibleIndex = 2;
            this.FirstRowDataColumn.Width = 290;
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // lblSelectedCount
            // 
            this.lblSelectedCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelectedCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSelectedCount.Location = new System.Drawing.Point(393, 279);
            this.lblSelectedCount.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblSelectedCount.Name = "lblSelectedCount";
            this.lblSelectedCount.Size = new System.Drawing.Size(19, 13);
            this.lblSelectedCount.TabIndex = 17;
            this.lblSelectedCount.Text = "0";
            // 
            // lblColumnsCount
            // 
            this.lblColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblColumnsCount.Location = new System.Drawing.Point(303, 279);
            this.lblColumnsCount.Name = "lblColumnsCount";
            this.lblColumnsCount.Size = new System.Drawing.Size(86, 13);
            this.lblColumnsCount.TabIndex = 16;
            this.lblColumnsCount.Text = "Selected columns:";
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearAll.Location = new System.Drawing.Point(98, 273);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(75, 25);
            this.btnClearAll.TabIndex = 3;
            this.btnClearAll.Text = "&Unselect All";
            this.btnClearAll.Visible = false;
            this.btnClearAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectAll.Location = new System.Drawing.Point(13, 273);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 25);
            this.btnSelectAll.TabIndex = 2;
            this.btnSelectAll.Text = "Select &All";
            this.btnSelectAll.Visible = false;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // DisplayColumnsTitlePanel
            // 
            this.DisplayColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DisplayColumnsTitlePanel.BackgroundImage")));
            this.DisplayColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DisplayColumnsTitlePanel.Controls.Add(this.DisplayColumnsTitleImage);
            this.DisplayColumnsTitlePanel.Controls.Add(this.DisplayColumnsTitleLabel);
            this.DisplayColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.DisplayColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.DisplayColumnsTitlePanel.Name = "DisplayColumnsTitlePanel";
            this.DisplayColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.DisplayColumnsTitlePanel.TabIndex = 40;
            // 
            // DisplayColumnsTitleImage
            // 
            this.DisplayColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.DisplayColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.DisplayColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
            this.DisplayColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.DisplayColumnsTitleImage.Name = "DisplayColumnsTitleImage";
            this.DisplayColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.DisplayColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
            this.DisplayColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.DisplayColumnsTitleImage.TabIndex = 5;
            this.DisplayColumnsTitleImage.TabStop = false;
            // 
            // DisplayColumnsTitleLabel
            // 
            this.DisplayColumnsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DisplayColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.DisplayColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.DisplayColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.DisplayColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.DisplayColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.DisplayColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.DisplayColumnsTitleLabel.Name = "DisplayColumnsTitleLabel";
            this.DisplayColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.DisplayColumnsTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.DisplayColumnsTitleLabel.TabIndex = 1;
            this.DisplayColumnsTitleLabel.Text = "Select columns with the data you want to extract";
            // 
            // tsKeyColumns
            // 
            this.tsKeyColumns.Controls.Add(this.KeyColumnsMainPanel);
            this.tsKeyColumns.Controls.Add(this.KeyColumnsTitlePanel);
            this.tsKeyColumns.Name = "tsKeyColumns";
            this.tsKeyColumns.Size = new System.Drawing.Size(427, 367);
            this.tsKeyColumns.Text = "Step 3 of 4";
            // 
            // KeyColumnsMainPanel
            // 
            this.KeyColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsMainPanel.Controls.Add(this.pictureEdit2);
            this.KeyColumnsMainPanel.Controls.Add(this.pictureEdit1);
            this.KeyColumnsMainPanel.Controls.Add(this.chLevel2_RowOne);
            this.KeyColumnsMainPanel.Controls.Add(this.chLevel2_RowMulti);
            this.KeyColumnsMainPanel.Controls.Add(this.chLevel2_GroupMulti);
            this.KeyColumnsMainPanel.Controls.Add(this.chLevel2_GroupOne);
            this.KeyColumnsMainPanel.Controls.Add(this.chLevel1_Row);
            this.KeyColumnsMainPanel.Controls.Add(this.comboGroup);
            this.KeyColumnsMainPanel.Controls.Add(this.chLevel1_Group);
            this.KeyColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeyColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
            this.KeyColumnsMainPanel.Name = "KeyColumnsMainPanel";
            this.KeyColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
            this.KeyColumnsMainPanel.TabIndex = 42;
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.Location = new System.Drawing.Point(224, 124);
            this.pictureEdit2.MenuManager = this.addinBarManager;
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.AllowFocused = false;
            this.pictureEdit2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Properties.ReadOnly = true;
            this.pictureEdit2.Properties.ShowMenu = false;
            this.pictureEdit2.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.pictureEdit2.Size = new System.Drawing.Size(13, 13);
            this.pictureEdit2.TabIndex = 21;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Location = new System.Drawing.Point(397, 26);
            this.pictureEdit1.MenuManager = this.addinBarManager;
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.AllowFocused = false;
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.pictureEdit1.Size = new System.Drawing.Size(13, 13);
            this.pictureEdit1.TabIndex = 20;
            // 
            // chLevel2_RowOne
            // 
            this.chLevel2_RowOne.Location = new System.Drawing.Point(65, 145);
            this.chLevel2_RowOne.Name = "chLevel2_RowOne";
            this.chLevel2_RowOne.Properties.Caption = "Place results to one worksheet";
            this.chLevel2_RowOne.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chLevel2_RowOne.Properties.RadioGroupIndex = 2;
            this.chLevel2_RowOne.Size = new System.Drawing.Size(256, 18);
            this.chLevel2_RowOne.TabIndex = 19;
            this.chLevel2_RowOne.TabStop = false;
            // 
            // chLevel2_RowMulti
            // 
            this.chLevel2_RowMulti.Location = new System.Drawing.Point(65, 168);
            this.chLevel2_RowMulti.Name = "chLevel2_RowMulti";
            this.chLevel2_RowMulti.Properties.Caption = "Place each row to a separate worksheet";
            this.chLevel2_RowMulti.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chLevel2_RowMulti.Properties.RadioGroupIndex = 2;
            this.chLevel2_RowMulti.Size = new System.Drawing.Size(284, 18);
            this.chLevel2_RowMulti.TabIndex = 18;
            this.chLevel2_RowMulti.TabStop = false;
            // 
            // chLevel2_GroupMulti
            // 
            this.chLevel2_GroupMulti.Location = new System.Drawing.Point(65, 73);
            this.chLevel2_GroupMulti.Name = "chLevel2_GroupMulti";
            this.chLevel2_GroupMulti.Properties.Caption = "Place each table to a separate worksheet";
            this.chLevel2_GroupMulti.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chLevel2_GroupMulti.Properties.RadioGroupIndex = 1;
            this.chLevel2_GroupMulti.Size = new System.Drawing.Size(284, 18);
            this.chLevel2_GroupMulti.TabIndex = 16;
            this.chLevel2_GroupMulti.TabStop = false;
            // 
            // chLevel2_GroupOne
            // 
            this.chLevel2_GroupOne.Location = new System.Drawing.Point(65, 49);
            this.chLevel2_GroupOne.Name = "chLevel2_GroupOne";
            this.chLevel2_GroupOne.Properties.Caption = "Place all tables to one worksheet";
            this.chLevel2_GroupOne.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chLevel2_GroupOne.Properties.RadioGroupIndex = 1;
            this.chLevel2_GroupOne.Size = new System.Drawing.Size(234, 18);
            this.chLevel2_GroupOne.TabIndex = 15;
            this.chLevel2_GroupOne.TabStop = false;
            // 
            // chLevel1_Row
            // 
            this.chLevel1_Row.Location = new System.Drawing.Point(23, 121);
            this.chLevel1_Row.MenuManager = this.addinBarManager;
            this.chLevel1_Row.Name = "chLevel1_Row";
            this.chLevel1_Row.Properties.Caption = "Transpose rows to a new worksheet";
            this.chLevel1_Row.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chLevel1_Row.Properties.RadioGroupIndex = 0;
            this.chLevel1_Row.Size = new System.Drawing.Size(284, 18);
            this.chLevel1_Row.TabIndex = 9;
            this.chLevel1_Row.TabStop = false;
            // 
            // comboGroup
            // 
            this.comboGroup.EditValue = "";
            this.comboGroup.Location = new System.Drawing.Point(249, 23);
            this.comboGroup.Name = "comboGroup";
            this.comboGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboGroup.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboGroup.Size = new System.Drawing.Size(141, 20);
            this.comboGroup.TabIndex = 6;
            this.comboGroup.ToolTip = "Group the extracted data by values in the selected column ";
            // 
            // chLevel1_Group
            // 
            this.chLevel1_Group.Location = new System.Drawing.Point(23, 24);
            this.chLevel1_Group.Name = "chLevel1_Group";
            this.chLevel1_Group.Properties.Caption = "Transpose and split to several tables by ";
            this.chLevel1_Group.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chLevel1_Group.Properties.RadioGroupIndex = 0;
            this.chLevel1_Group.Size = new System.Drawing.Size(223, 18);
            this.chLevel1_Group.TabIndex = 0;
            this.chLevel1_Group.TabStop = false;
            this.chLevel1_Group.CheckedChanged += new System.EventHandler(this.chLevel1_Group_CheckedChanged);
            // 
            // KeyColumnsTitlePanel
            // 
            this.KeyColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("KeyColumnsTitlePanel.BackgroundImage")));
            this.KeyColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleImage);
            this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleLabel);
            this.KeyColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.KeyColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.KeyColumnsTitlePanel.Name = "KeyColumnsTitlePanel";
            this.KeyColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.KeyColumnsTitlePanel.TabIndex = 41;
            // 
            // KeyColumnsTitleImage
            // 
            this.KeyColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.KeyColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.KeyColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
            this.KeyColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.KeyColumnsTitleImage.Name = "KeyColumnsTitleImage";
            this.KeyColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.KeyColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
            this.KeyColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.KeyColumnsTitleImage.TabIndex = 5;
            this.KeyColumnsTitleImage.TabStop = false;
            // 
            // KeyColumnsTitleLabel
            // 
            this.KeyColumnsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.KeyColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.KeyColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.KeyColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.KeyColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.KeyColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.KeyColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.KeyColumnsTitleLabel.Name = "KeyColumnsTitleLabel";
            this.KeyColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.KeyColumnsTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.KeyColumnsTitleLabel.TabIndex = 1;
            this.KeyColumnsTitleLabel.Text = "Choose how you want to extract rows to columns";
            // 
            // tsSelectFirstRange
            // 
            this.tsSelectFirstRange.Controls.Add(this.SelectFirstRangeMainPanel);
            this.tsSelectFirstRange.Controls.Add(this.SelectFirstRangeTitlePanel);
            this.tsSelectFirstRange.Name = "tsSelectFirstRange";
            this.tsSelectFirstRange.Size = new System.Drawing.Size(427, 367);
            this.tsSelectFirstRange.Text = "Step 1 of 4";
            // 
            // SelectFirstRangeMainPanel
            // 
            this.SelectFirstRangeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.SelectFirstRangeMainPanel.Controls.Add(this.AutoSelectTableTipPanel);
            this.SelectFirstRangeMainPanel.Controls.Add(this.edFirstRange);
            this.SelectFirstRangeMainPanel.Controls.Add(this.lblSelectDataRange);
            this.SelectFirstRangeMainPanel.Controls.Add(this.ProcessFilteredOnlyPanel);
            this.SelectFirstRangeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectFirstRangeMainPanel.Location = new System.Drawing.Point(0, 60);
            this.SelectFirstRangeMainPanel.Name = "SelectFirstRangeMainPanel";
            this.SelectFirstRangeMainPanel.Size = new System.Drawing.Size(427, 307);
            this.SelectFirstRangeMainPanel.TabIndex = 7;
            // 
            // AutoSelectTableTipPanel
            // 
            this.AutoSelectTableTipPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipPanel.Appearance.Options.UseBackColor = true;
            this.AutoSelectTableTipPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipLabel);
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipImage);
            this.AutoSelectTableTipPanel.Location = new System.Drawing.Point(78, 116);
            this.AutoSelectTableTipPanel.Name = "AutoSelectTableTipPanel";
            this.AutoSelectTableTipPanel.Size = new System.Drawing.Size(270, 52);
            this.AutoSelectTableTipPanel.TabIndex = 6;
            this.AutoSelectTableTipPanel.Visible = false;
            // 
            // AutoSelectTableTipLabel
            // 
            this.AutoSelectTableTipLabel.AllowHtmlString = true;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.AutoSelectTableTipLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.AutoSelectTableTipLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoSelectTableTipLabel.Location = new System.Drawing.Point(16, 0);
            this.AutoSelectTableTipLabel.Name = "AutoSelectTableTipLabel";
            this.AutoSelectTableTipLabel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.AutoSelectTableTipLabel.Size = new System.Drawing.Size(254, 52);
            this.AutoSelectTableTipLabel.TabIndex = 4;
            this.AutoSelectTableTipLabel.Text = "<b>TIP.</b> Before the next start of the Merge Tables Wizard, just select a cell within your main table,\r\nand the whole table will be selected automatically.";
            // 
            // AutoSelectTableTipImage
            // 
            this.AutoSelectTableTipImage.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.AutoSelectTableTipImage.Image = ((System.Drawing.Image)(resources.GetObject("AutoSelectTableTipImage.Image")));
            this.AutoSelectTableTipImage.Location = new System.Drawing.Point(0, 0);
            this.AutoSelectTableTipImage.Name = "AutoSelectTableTipImage";
            this.AutoSelectTableTipImage.Size = new System.Drawing.Size(16, 52);
            this.AutoSelectTableTipImage.TabIndex = 0;
            this.AutoSelectTableTipImage.TabStop = false;
            // 
            // edFirstRange
            // 
            this.edFirstRange.EditValue = "";
            this.edFirstRange.Location = new System.Drawing.Point(78, 68);
            this.edFirstRange.Name = "edFirstRange";
            this.edFirstRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edFirstRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject1, "Press F4 to display a simple dialog box that will help you select the range needed.", null, null, false)});
            this.edFirstRange.Size = new System.Drawing.Size(270, 22);
            this.edFirstRange.TabIndex = 2;
            this.edFirstRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RangeInputbox_ButtonClick);
            // 
            // lblSelectDataRange
            // 
            this.lblSelectDataRange.Location = new System.Drawing.Point(78, 48);
            this.lblSelectDataRange.Name = "lblSelectDataRange";
            this.lblSelectDataRange.Size = new System.Drawing.Size(85, 13);
            this.lblSelectDataRange.TabIndex = 2;
            this.lblSelectDataRange.Text = "Select your table:";
            // 
            // ProcessFilteredOnlyPanel
            // 
            this.ProcessFilteredOnlyPanel.Controls.Add(this.ProcessFilteredOnlyLabel);
            this.ProcessFilteredOnlyPanel.Location = new System.Drawing.Point(78, 116);
            this.ProcessFilteredOnlyPanel.Name = "ProcessFilteredOnlyPanel";
            this.ProcessFilteredOnlyPanel.Size = new System.Drawing.Size(270, 84);
            this.ProcessFilteredOnlyPanel.TabIndex = 4;
            this.ProcessFilteredOnlyPanel.Text = "Only filtered rows will be processed";
            this.ProcessFilteredOnlyPanel.Visible = false;
            // 
            // ProcessFilteredOnlyLabel
            // 
            this.ProcessFilteredOnlyLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.ProcessFilteredOnlyLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.ProcessFilteredOnlyLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.ProcessFilteredOnlyLabel.Location = new System.Drawing.Point(4, 23);
            this.ProcessFilteredOnlyLabel.Name = "ProcessFilteredOnlyLabel";
            this.ProcessFilteredOnlyLabel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.ProcessFilteredOnlyLabel.Size = new System.Drawing.Size(260, 55);
            this.ProcessFilteredOnlyLabel.TabIndex = 0;
            this.ProcessFilteredOnlyLabel.Text = "Only visible filtered rows of your Master Table will be processed. If you want to have all rows processed, please close this wizard, clear the filter in your table and try again.";
            // 
            // SelectFirstRangeTitlePanel
            // 
            this.SelectFirstRangeTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectFirstRangeTitlePanel.BackgroundImage")));
            this.SelectFirstRangeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SelectFirstRangeTitlePanel.Controls.Add(this.SelectFirstRangeTitleImage);
            this.SelectFirstRangeTitlePanel.Controls.Add(this.SelectFirstRangeTitleLabel);
            this.SelectFirstRangeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectFirstRangeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.SelectFirstRangeTitlePanel.Name = "SelectFirstRangeTitlePanel";
            this.SelectFirstRangeTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.SelectFirstRangeTitlePanel.TabIndex = 6;
            // 
            // SelectFirstRangeTitleImage
            // 
            this.SelectFirstRangeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.SelectFirstRangeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectFirstRangeTitleImage.Location = new System.Drawing.Point(367, 0);
            this.SelectFirstRangeTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.SelectFirstRangeTitleImage.Name = "SelectFirstRangeTitleImage";
            this.SelectFirstRangeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.SelectFirstRangeTitleImage.Size = new System.Drawing.Size(60, 60);
            this.SelectFirstRangeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SelectFirstRangeTitleImage.TabIndex = 4;
            this.SelectFirstRangeTitleImage.TabStop = false;
            // 
            // SelectFirstRangeTitleLabel
            // 
            this.SelectFirstRangeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectFirstRangeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.SelectFirstRangeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.SelectFirstRangeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.SelectFirstRangeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.SelectFirstRangeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.SelectFirstRangeTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.SelectFirstRangeTitleLabel.Name = "SelectFirstRangeTitleLabel";
            this.SelectFirstRangeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.SelectFirstRangeTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.SelectFirstRangeTitleLabel.TabIndex = 1;
            this.SelectFirstRangeTitleLabel.Text = "Select a table";
            // 
            // tsWelcome
            // 
            this.tsWelcome.Controls.Add(this.WelcomeMainPanel);
            this.tsWelcome.Controls.Add(this.WelcomeTitlePanel);
            this.tsWelcome.Name = "tsWelcome";
            this.tsWelcome.Size = new System.Drawing.Size(427, 367);
            this.tsWelcome.Text = "Welcome";
            // 
            // WelcomeMainPanel
            // 
            this.WelcomeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.WelcomeMainPanel.Controls.Add(this.lblVersion);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeHomePageCaption);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeVersionCaption);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeSupportPageCaption);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeCopyrightLabel);
            this.WelcomeMainPanel.Controls.Add(this.lblSupportPage);
            this.WelcomeMainPanel.Controls.Add(this.lblHomePage);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeAddinInfoLabel);
            this.WelcomeMainPanel.Controls.Add(this.pnlRegistrationInfo);
            this.WelcomeMainPanel.Controls.Add(this.pnlTrialInfo);
            this.WelcomeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WelcomeMainPanel.Location = new System.Drawing.Point(0, 60);
            this.WelcomeMainPanel.Name = "WelcomeMainPanel";
            this.WelcomeMainPanel.Size = new System.Drawing.Size(427, 307);
            this.WelcomeMainPanel.TabIndex = 1;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(80, 281);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(16, 13);
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "3.0";
            // 
            // WelcomeHomePageCaption
            // 
            this.WelcomeHomePageCaption.Location = new System.Drawing.Point(16, 246);
            this.WelcomeHomePageCaption.Name = "WelcomeHomePageCaption";
            this.WelcomeHomePageCaption.Size = new System.Drawing.Size(55, 13);
            this.WelcomeHomePageCaption.TabIndex = 7;
            this.WelcomeHomePageCaption.Text = "Homepage:";
            // 
            // WelcomeVersionCaption
            // 
            this.WelcomeVersionCaption.Location = new System.Drawing.Point(16, 281);
            this.WelcomeVersionCaption.Name = "WelcomeVersionCaption";
            this.WelcomeVersionCaption.Size = new System.Drawing.Size(39, 13);
            this.WelcomeVersionCaption.TabIndex = 6;
            this.WelcomeVersionCaption.Text = "Version:";
            // 
            // WelcomeSupportPageCaption
            // 
            this.WelcomeSupportPageCaption.Location = new System.Drawing.Point(16, 263);
            this.WelcomeSupportPageCaption.Name = "WelcomeSupportPageCaption";
            this.WelcomeSupportPageCaption.Size = new System.Drawing.Size(42, 13);
            this.WelcomeSupportPageCaption.TabIndex = 5;
            this.WelcomeSupportPageCaption.Text = "Support:";
            // 
            // WelcomeCopyrightLabel
            // 
            this.WelcomeCopyrightLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.WelcomeCopyrightLabel.Location = new System.Drawing.Point(16, 229);
            this.WelcomeCopyrightLabel.Name = "WelcomeCopyrightLabel";
            this.WelcomeCopyrightLabel.Size = new System.Drawing.Size(210, 13);
            this.WelcomeCopyrightLabel.TabIndex = 4;
            this.WelcomeCopyrightLabel.Text = "Copyright © 2002 - {0} Sample Tools Ltd.";
            // 
            // lblSupportPage
            // 
            this.lblSupportPage.AutoSize = true;
            this.lblSupportPage.BackColor = System.Drawing.Color.Transparent;
            this.lblSupportPage.Location = new System.Drawing.Point(77, 263);
            this.lblSupportPage.Name = "lblSupportPage";
            this.lblSupportPage.Size = new System.Drawing.Size(172, 13);
            this.lblSupportPage.TabIndex = 3;
            this.lblSupportPage.TabStop = true;
            this.lblSupportPage.Text = "http://www.vendor.example/support/";
            this.lblSupportPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
            // 
            // lblHomePage
            // 
            this.lblHomePage.AutoSize = true;
            this.lblHomePage.BackColor = System.Drawing.Color.Transparent;
            this.lblHomePage.Location = new System.Drawing.Point(77, 246);
            this.lblHomePage.Name = "lblHomePage";
            this.lblHomePage.Size = new System.Drawing.Size(127, 13);
            this.lblHomePage.TabIndex = 2;
            this.lblHomePage.TabStop = true;
            this.lblHomePage.Text = "http://www.vendor.example";
            this.lblHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
            // 
            // WelcomeAddinInfoLabel
            // 
            this.WelcomeAddinInfoLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.WelcomeAddinInfoLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.WelcomeAddinInfoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.WelcomeAddinInfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.WelcomeAddinInfoLabel.Location = new System.Drawing.Point(16, 9);
            this.WelcomeAddinInfoLabel.Name = "WelcomeAddinInfoLabel";
            this.WelcomeAddinInfoLabel.Size = new System.Drawing.Size(295, 94);
            this.WelcomeAddinInfoLabel.TabIndex = 1;
            this.WelcomeAddinInfoLabel.Text = resources.GetString("WelcomeAddinInfoLabel.Text");
            // 
            // pnlRegistrationInfo
            // 
            this.pnlRegistrationInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo4);
            this.pnlRegistrationInfo.Controls.Add(this.WelcomeLicenseNoCaption);
            this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo2);
            this.pnlRegistrationInfo.Controls.Add(this.WelcomeLicensedToCaption);
            this.pnlRegistrationInfo.Location = new System.Drawing.Point(0, 114);
            this.pnlRegistrationInfo.Name = "pnlRegistrationInfo";
            this.pnlRegistrationInfo.Size = new System.Drawing.Size(319, 90);
            this.pnlRegistrationInfo.TabIndex = 9;
            this.pnlRegistrationInfo.Visible = false;
            // 
            // lblRegInfo4
            // 
            this.lblRegInfo4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRegInfo4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRegInfo4.Location = new System.Drawing.Point(16, 66);
            this.lblRegInfo4.Name = "lblRegInfo4";
            this.lblRegInfo4.Size = new System.Drawing.Size(91, 13);
            this.lblRegInfo4.TabIndex = 3;
            this.lblRegInfo4.Text = "0000000000000";
            // 
            // WelcomeLicenseNoCaption
            // 
            this.WelcomeLicenseNoCaption.Location = new System.Drawing.Point(16, 50);
            this.WelcomeLicenseNoCaption.Name = "WelcomeLicenseNoCaption";
            this.WelcomeLicenseNoCaption.Size = new System.Drawing.Size(50, 13);
            this.WelcomeLicenseNoCaption.TabIndex = 2;
            this.WelcomeLicenseNoCaption.Text = "License #:";
            // 
            // lblRegInfo2
            // 
            this.lblRegInfo2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRegInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRegInfo2.Location = new System.Drawing.Point(16, 26);
            this.lblRegInfo2.Name = "lblRegInfo2";
            this.lblRegInfo2.Size = new System.Drawing.Size(84, 13);
            this.lblRegInfo2.TabIndex = 1;
            this.lblRegInfo2.Text = "UNREGISTERED";
            // 
            // WelcomeLicensedToCaption
            // 
            this.WelcomeLicensedToCaption.Location = new System.Drawing.Point(16, 10);
            this.WelcomeLicensedToCaption.Name = "WelcomeLicensedToCaption";
            this.WelcomeLicensedToCaption.Size = new System.Drawing.Size(127, 13);
            this.WelcomeLicensedToCaption.TabIndex = 0;
            this.WelcomeLicensedToCaption.Text = "This product is licensed to:";
            // 
            // pnlTrialInfo
            // 
            this.pnlTrialInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTrialInfo.Controls.Add(this.WelcomeClickNextButtonLabel);
            this.pnlTrialInfo.Controls.Add(this.WelcomeTrialInfoLabel);
            this.pnlTrialInfo.Controls.Add(this.WelcomeEnterCodeButton);
            this.pnlTrialInfo.Controls.Add(this.WelcomeBuyNowButton);
            this.pnlTrialInfo.Location = new System.Drawing.Point(0, 114);
            this.pnlTrialInfo.Name = "pnlTrialInfo";
            this.pnlTrialInfo.Size = new System.Drawing.Size(319, 90);
            this.pnlTrialInfo.TabIndex = 10;
            this.pnlTrialInfo.Visible = false;
            // 
            // WelcomeClickNextButtonLabel
            // 
            this.WelcomeClickNextButtonLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.WelcomeClickNextButtonLabel.Location = new System.Drawing.Point(16, 38);
            this.WelcomeClickNextButtonLabel.Name = "WelcomeClickNextButtonLabel";
            this.WelcomeClickNextButtonLabel.Size = new System.Drawing.Size(193, 13);
            this.WelcomeClickNextButtonLabel.TabIndex = 3;
            this.WelcomeClickNextButtonLabel.Text = "Click on the \"Next\" button to start";
            // 
            // WelcomeTrialInfoLabel
            // 
            this.WelcomeTrialInfoLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.WelcomeTrialInfoLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.WelcomeTrialInfoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.WelcomeTrialInfoLabel.Location = new System.Drawing.Point(16, 17);
            this.WelcomeTrialInfoLabel.Name = "WelcomeTrialInfoLabel";
            this.WelcomeTrialInfoLabel.Size = new System.Drawing.Size(228, 16);
            this.WelcomeTrialInfoLabel.TabIndex = 2;
            this.WelcomeTrialInfoLabel.Text = "Fully Functional trial version: X days left";
            // 
            // WelcomeEnterCodeButton
            // 
            this.WelcomeEnterCodeButton.Location = new System.Drawing.Point(165, 62);
            this.WelcomeEnterCodeButton.Name = "WelcomeEnterCodeButton";
            this.WelcomeEnterCodeButton.Size = new System.Drawing.Size(120, 25);
            this.WelcomeEnterCodeButton.TabIndex = 1;
            this.WelcomeEnterCodeButton.Text = "Acti&vate the add-in...";
            this.WelcomeEnterCodeButton.Click += new System.EventHandler(this.btnEnterCode_Click);
            // 
            // WelcomeBuyNowButton
            // 
            this.WelcomeBuyNowButton.Location = new System.Drawing.Point(16, 62);
            this.WelcomeBuyNowButton.Name = "WelcomeBuyNowButton";
            this.WelcomeBuyNowButton.Size = new System.Drawing.Size(120, 25);
            this.WelcomeBuyNowButton.TabIndex = 0;
            this.WelcomeBuyNowButton.Text = "&Buy now";
            this.WelcomeBuyNowButton.Click += new System.EventHandler(this.btnBuyNow_Click);
            // 
            // WelcomeTitlePanel
            // 
            this.WelcomeTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WelcomeTitlePanel.BackgroundImage")));
            this.WelcomeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleLabel);
            this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleImage);
            this.WelcomeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WelcomeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.WelcomeTitlePanel.Name = "WelcomeTitlePanel";
            this.WelcomeTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.WelcomeTitlePanel.TabIndex = 7;
            // 
            // WelcomeTitleLabel
            // 
            this.WelcomeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WelcomeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.WelcomeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.WelcomeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.WelcomeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.WelcomeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.WelcomeTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.WelcomeTitleLabel.Name = "WelcomeTitleLabel";
            this.WelcomeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.WelcomeTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.WelcomeTitleLabel.TabIndex = 1;
            this.WelcomeTitleLabel.Text = "Extract Data for Excel";
            // 
            // WelcomeTitleImage
            // 
            this.WelcomeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.WelcomeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.WelcomeTitleImage.Image = ((System.Drawing.Image)(resources.GetObject("WelcomeTitleImage.Image")));
            this.WelcomeTitleImage.Location = new System.Drawing.Point(367, 0);
            this.WelcomeTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.WelcomeTitleImage.Name = "WelcomeTitleImage";
            this.WelcomeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.WelcomeTitleImage.Size = new System.Drawing.Size(60, 60);
            this.WelcomeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.WelcomeTitleImage.TabIndex = 4;
            this.WelcomeTitleImage.TabStop = false;
            // 
            // pcMain
            // 
            this.pcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMain.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMain.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Vertical;
            this.pcMain.Location = new System.Drawing.Point(160, 9);
            this.pcMain.MultiLine = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Name = "pcMain";
            this.pcMain.SelectedTabPage = this.tsWelcome;
            this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Size = new System.Drawing.Size(427, 367);
            this.pcMain.TabIndex = 0;
            this.pcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tsWelcome,
            this.tsSelectFirstRange,
            this.tsDisplayColumns,
            this.tsKeyColumns,
            this.tsResultOptions,
            this.tsFinish});
            this.pcMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.pcMain_SelectedPageChanged);
            this.pcMain.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.pcMain_SelectedPageChanging);
            // 
            // toolTipController2
            // 
            this.toolTipController2.AutoPopDelay = 30000;
            this.toolTipController2.InitialDelay = 50;
            this.toolTipController2.ReshowDelay = 50;
            // 
            // Wizard
            // 
            this.AcceptButton = this.btnNext;
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayoutStore = System.Windows.Forms.ImageLayout.Stretch;
            this.BackgroundImageStore = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImageStore")));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(594, 422);
            this.Controls.Add(this.pnlNavigation);
            this.Controls.Add(this.pcMain);
            this.Controls.Add(this.pnlMainLeft);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(494, 379);
            this.Name = "Wizard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Extract Data Wizard";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Wizard_FormClosed);
            this.Shown += new System.EventHandler(this.Wizard_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).EndInit();
            this.pnlCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).EndInit();
            this.StepNamesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).EndInit();
            this.CurrentStepIndicatorImagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainLeft)).EndInit();
            this.pnlMainLeft.ResumeLayout(false);
            this.pnlNavigation.ResumeLayout(false);
            this.tsFinish.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).EndInit();
            this.FinishMainPanel.ResumeLayout(false);
            this.FinishMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).EndInit();
            this.pnlActionProgress.ResumeLayout(false);
            this.pnlActionProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).EndInit();
            this.gbCurrentSettings.ResumeLayout(false);
            this.tsResultOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ResultOptionsMainPanel)).EndInit();
            this.ResultOptionsMainPanel.ResumeLayout(false);
            this.ResultOptionsMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAutoFit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShowHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSkipEmpty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chDestBookCurrent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chDestBookNew.Properties)).EndInit();
            this.ResultOptionsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ResultOptionsTitleImage)).EndInit();
            this.tsDisplayColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsMainPanel)).EndInit();
            this.DisplayColumnsMainPanel.ResumeLayout(false);
            this.DisplayColumnsMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTablePanel)).EndInit();
            this.DisplayColumnsTablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tblDisplayColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.DisplayColumnsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTitleImage)).EndInit();
            this.tsKeyColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).EndInit();
            this.KeyColumnsMainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel2_RowOne.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel2_RowMulti.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel2_GroupMulti.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel2_GroupOne.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel1_Row.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLevel1_Group.Properties)).EndInit();
            this.KeyColumnsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).EndInit();
            this.tsSelectFirstRange.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectFirstRangeMainPanel)).EndInit();
            this.SelectFirstRangeMainPanel.ResumeLayout(false);
            this.SelectFirstRangeMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipPanel)).EndInit();
            this.AutoSelectTableTipPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFirstRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProcessFilteredOnlyPanel)).EndInit();
            this.ProcessFilteredOnlyPanel.ResumeLayout(false);
            this.SelectFirstRangeTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectFirstRangeTitleImage)).EndInit();
            this.tsWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).EndInit();
            this.WelcomeMainPanel.ResumeLayout(false);
            this.WelcomeMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).EndInit();
            this.pnlRegistrationInfo.ResumeLayout(false);
            this.pnlRegistrationInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).EndInit();
            this.pnlTrialInfo.ResumeLayout(false);
            this.pnlTrialInfo.PerformLayout();
            this.WelcomeTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcMain)).EndInit();
            this.pcMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
