using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.AddIns.XLExtractRows;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.XLExtractRows.Forms {
    // Wizard main Form
    internal partial class Wizard : DevExpress.XtraEditors.XtraForm {
        /// <summary>
        /// The constant from WinUser.h, WM_ACTIVATEAPP
        /// </summary>
        private const int WM_ACTIVATEAPP = 28;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlCommand;

        private ObroVik.AddIns.Templates.CustomControls.CustomButton btnStop;

        private ObroVik.AddIns.Templates.CustomControls.CustomButton btnCancel;
        private ObroVik.AddIns.Templates.CustomControls.CustomButton btnNext;
        private ObroVik.AddIns.Templates.CustomControls.CustomButton btnBack;
        private ObroVik.AddIns.Templates.CustomControls.CustomButton btnFinish;

        private System.Windows.Forms.ImageList imlWorksheetsTree16x16;
        private DevExpress.XtraBars.StandaloneBarDockControl footerBarDockControl;

        #region Windows Form Designer generated code
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        public DevExpress.XtraBars.BarManager addinBarManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btnAbout;
        private DevExpress.XtraBars.BarButtonItem btnHelp;
        private DevExpress.XtraBars.BarButtonItem btnSupport;
        private DevExpress.XtraBars.BarButtonItem btnOptions;
        private DevExpress.XtraBars.BarButtonItem btnReg;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;

        private DevExpress.XtraEditors.LabelControl AddinNameLabel;
        private DevExpress.XtraEditors.PanelControl StepNamesPanel;
        private DevExpress.XtraEditors.LabelControl FinishStepLabel;
        private DevExpress.XtraEditors.LabelControl ResultOptionsStepLabel;
        private DevExpress.XtraEditors.LabelControl OptionsStepLabel;
        private DevExpress.XtraEditors.LabelControl KeyColumnsStepLabel;
        private DevExpress.XtraEditors.LabelControl SelectFirstRangeStepLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeStepLabel;

        private DevExpress.XtraEditors.PanelControl CurrentStepIndicatorImagePanel;
        private System.Windows.Forms.PictureBox CurrentStepIndicatorImage;
        private DevExpress.XtraEditors.PanelControl pnlMainLeft;

        private System.Windows.Forms.Panel pnlNavigation;

        private DevExpress.XtraTab.XtraTabPage tsFinish;
        #region Finish tab page

        private DevExpress.XtraEditors.PanelControl FinishMainPanel;
        private DevExpress.XtraEditors.PanelControl pnlActionProgress;
        private DevExpress.XtraEditors.LabelControl lblRowsCount;
        private DevExpress.XtraEditors.LabelControl lblRowsCountLabel;
        private DevExpress.XtraEditors.ProgressBarControl pbSearch;
        private DevExpress.XtraEditors.GroupControl gbCurrentSettings;
        private DevExpress.XtraEditors.LabelControl lblSingleRangeKeyColumns;
        private DevExpress.XtraEditors.LabelControl lblFinishMessage;
        private DevExpress.XtraEditors.LabelControl lblFinishHeader;

        #endregion

        private DevExpress.XtraTab.XtraTabPage tsResultOptions;
        #region ResultOptions tab page

        private DevExpress.XtraEditors.PanelControl ResultOptionsMainPanel;
        private DevExpress.XtraEditors.CheckEdit checkAutoFit;
        private DevExpress.XtraEditors.LabelControl lblOptionsFormatting;
        private DevExpress.XtraEditors.CheckEdit checkShowHeaders;
        private DevExpress.XtraEditors.CheckEdit checkSkipEmpty;
        private DevExpress.XtraEditors.CheckEdit chDestBookCurrent;
        private DevExpress.XtraEditors.CheckEdit chDestBookNew;
        private System.Windows.Forms.Panel ResultOptionsTitlePanel;
        private System.Windows.Forms.PictureBox ResultOptionsTitleImage;
        private DevExpress.XtraEditors.LabelControl ResultOptionsTitleLabel;

        #endregion

        private DevExpress.XtraTab.XtraTabPage tsDisplayColumns;
        #region DisplayColumns tab page

        private DevExpress.XtraEditors.PanelControl DisplayColumnsMainPanel;
        private DevExpress.XtraEditors.CheckEdit checkHeaders;
        private DevExpress.XtraEditors.PanelControl DisplayColumnsTablePanel;
        private DevExpress.XtraTreeList.TreeList tblDisplayColumns;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CheckboxColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

        private DevExpress.XtraTreeList.Columns.TreeListColumn NamesColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FirstRowDataColumn;
        private DevExpress.XtraEditors.LabelControl lblSelectedCount;
        private DevExpress.XtraEditors.LabelControl lblColumnsCount;
        private ObroVik.AddIns.Templates.CustomControls.CustomButton btnClearAll;
        private ObroVik.AddIns.Templates.CustomControls.CustomButton btnSelectAll;
        private System.Windows.Forms.Panel DisplayColumnsTitlePanel;
        private System.Windows.Forms.PictureBox DisplayColumnsTitleImage;
        private DevExpress.XtraEditors.LabelControl DisplayColumnsTitleLabel;

        #endregion

        private DevExpress.XtraTab.XtraTabPage tsKeyColumns;
        #region KeyColumns tab page

        private DevExpress.XtraEditors.PanelControl KeyColumnsMainPanel;
        private DevExpress.XtraEditors.CheckEdit chLevel1_Row;
        private DevExpress.XtraEditors.ComboBoxEdit comboGroup;
        private DevExpress.XtraEditors.CheckEdit chLevel1_Group;
        private System.Windows.Forms.Panel KeyColumnsTitlePanel;
        private System.Windows.Forms.PictureBox KeyColumnsTitleImage;
        private DevExpress.XtraEditors.LabelControl KeyColumnsTitleLabel;

        #endregion

        private DevExpress.XtraTab.XtraTabPage tsSelectFirstRange;
        #region SelectFirstRange tab page

        private DevExpress.XtraEditors.PanelControl SelectFirstRangeMainPanel;
        private DevExpress.XtraEditors.PanelControl AutoSelectTableTipPanel;
        private DevExpress.XtraEditors.LabelControl AutoSelectTableTipLabel;
        private System.Windows.Forms.PictureBox AutoSelectTableTipImage;
        private DevExpress.XtraEditors.ButtonEdit edFirstRange;
        private DevExpress.XtraEditors.LabelControl lblSelectDataRange;
        private DevExpress.XtraEditors.GroupControl ProcessFilteredOnlyPanel;
        private DevExpress.XtraEditors.LabelControl ProcessFilteredOnlyLabel;
        private System.Windows.Forms.Panel SelectFirstRangeTitlePanel;
        private System.Windows.Forms.PictureBox SelectFirstRangeTitleImage;
        private DevExpress.XtraEditors.LabelControl SelectFirstRangeTitleLabel;

        #endregion

        private DevExpress.XtraTab.XtraTabPage tsWelcome;
        #region Welcome tab page

        private DevExpress.XtraEditors.PanelControl WelcomeMainPanel;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraEditors.LabelControl WelcomeHomePageCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeVersionCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeSupportPageCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeCopyrightLabel;
        private System.Windows.Forms.LinkLabel lblSupportPage;
        private System.Windows.Forms.LinkLabel lblHomePage;

        private DevExpress.XtraEditors.LabelControl WelcomeAddinInfoLabel;
        private DevExpress.XtraEditors.PanelControl pnlRegistrationInfo;
        private DevExpress.XtraEditors.LabelControl lblRegInfo4;

        private DevExpress.XtraEditors.LabelControl WelcomeLicenseNoCaption;
        private DevExpress.XtraEditors.LabelControl lblRegInfo2;
        private DevExpress.XtraEditors.LabelControl WelcomeLicensedToCaption;
        private DevExpress.XtraEditors.PanelControl pnlTrialInfo;
        private DevExpress.XtraEditors.LabelControl WelcomeClickNextButtonLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeTrialInfoLabel;
        private ObroVik.AddIns.Templates.CustomControls.CustomButton WelcomeEnterCodeButton;
        private ObroVik.AddIns.Templates.CustomControls.CustomButton WelcomeBuyNowButton;
        private System.Windows.Forms.Panel WelcomeTitlePanel;
        private DevExpress.XtraEditors.LabelControl WelcomeTitleLabel;
        private System.Windows.Forms.PictureBox WelcomeTitleImage;

        #endregion

        #endregion
        private DevExpress.XtraTab.XtraTabControl pcMain;
        private DevExpress.XtraEditors.CheckEdit chLevel2_RowOne;
        private DevExpress.XtraEditors.CheckEdit chLevel2_RowMulti;
        private DevExpress.XtraEditors.CheckEdit chLevel2_GroupMulti;
        private DevExpress.XtraEditors.CheckEdit chLevel2_GroupOne;

        private DevExpress.XtraEditors.LabelControl lblOptionsDestination;
        private DevExpress.XtraEditors.LabelControl lblOptionsNaming_1;
        private DevExpress.XtraEditors.LabelControl lblOptionsNaming;
        private DevExpress.XtraEditors.ComboBoxEdit comboName;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        public DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.Utils.ToolTipController toolTipController2;


        private readonly System.Collections.Generic.Dictionary<DevExpress.XtraTab.XtraTabPage, System.Windows.Forms.Control> arrTabPageLabels;

        #region Private fields

        private string BaseRangeAddress = "";
        private string BaseRangeAddress_old = "";
        private bool boInitControlsDone = false;
        private bool boHasTableHeader = false;
        private bool MergeCellsExists = false;
        private bool boResultToSameWorkbook = false;
        private AddinModule AdxAddin;
        private DoList2Cards l2c;

        // for correct checkboxes & labels placement
        private int in_lblOptionsFormatting_Y, in_checkShowHeaders_Y, in_checkAutoFit_Y, in_checkSkipEmpty_Y;

        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit headerCheckEdit = null;
        private System.Drawing.Point headerCheckEditLocationOffset = System.Drawing.Point.Empty;

        // A skin of the form
        private DevExpress.Skins.Skin currentSkin = null;

        private System.EventHandler btnNextClickHandler;
        private System.EventHandler btnBackClickHandler;
        private System.EventHandler btnFinishClickHandler;

        private static Wizard activeForm = null;

        #endregion

        #region Construction & Destruction

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
