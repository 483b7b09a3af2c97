/*
 * Hosts a measurement-units converter inside Excel, exposing it through a ribbon group, a classic
 * main-menu popup and two legacy toolbars. The constructor applies localized captions and the
 * skin, and startup completion creates the Reg settings object that later steps read and write, so
 * Reg must exist before any activation click. A click on the Units Converter ribbon or menu button
 * passes launch, version and trial checks, builds RootCollection and fills the unit combos on
 * first success, then shows the converter task pane. Excel workbook, sheet and window events
 * switch the controls between enabled and disabled. RecalculateValue performs a single conversion
 * through RootCollection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using ObroVik.MSO;
using ObroVik.XL;

using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.Common.Glyphs;
using DevExpress.XtraTreeList.Nodes;
using ObroVik.AddIns.ValuesConverter._Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.DPICompatibility;
using ui = ObroVik.AddIns.ValuesConverter.Localization.ui;

namespace ObroVik.AddIns.ValuesConverter
{
    [
        Guid("060C7B2D-79E4-4FF0-A92E-7AE73EF6D473"),
        ProgId("xlValuesConverter.Collection.AddinModule")
    ]
    [ComVisible(false)]
    public partial class AddinModule : ADXAddinModule
    {
        private long countCellsText;
        private ObroVik.MSO.ADXCommandBar adxCommandBar1;
        private ObroVik.MSO.ADXCommandBarButton adxCommandBarButton1;
        private ObroVik.MSO.ADXRibbonTab adxRibbonTab;
        private ObroVik.MSO.ADXRibbonGroup adxRibbonGroup1;
        private ObroVik.MSO.ADXRibbonButton adxRibbonButton1;
        private ObroVik.MSO.ADXExcelAppEvents adxExcelEvents;
        private ObroVik.MSO.ADXMainMenu adxMainMenu1;
        private ObroVik.MSO.ADXCommandBarButton adxCommandBarButton2;
        private System.Windows.Forms.ImageList imageList32;
        private System.Windows.Forms.ImageList imageList16;
        private ObroVik.MSO.ADXRibbonComboBox adxRibbonComboBoxMeasurement;
        private ObroVik.MSO.ADXRibbonComboBox adxRibbonComboBoxFrom;
        private ObroVik.MSO.ADXRibbonComboBox adxRibbonComboBoxTo;
        private ObroVik.MSO.ADXRibbonButton adxRibbonButtonConvert;
        private ObroVik.MSO.ADXCommandBarPopup adxCommandBarPopup1;
        private ObroVik.MSO.ADXCommandBar adxCmBarConverter;
        private ObroVik.MSO.ADXCommandBarComboBox adxCommandBarComboBoxMeashurement;
        private ObroVik.MSO.ADXCommandBarComboBox adxCommandBarComboBoxFrom;
        private ObroVik.MSO.ADXCommandBarComboBox adxCommandBarComboBoxTo;
        private ObroVik.MSO.ADXCommandBarButton adxCommandBarButtonConvert;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private ObroVik.MSO.ADXRibbonSeparator adxRibbonSeparator1;
        private System.Windows.Forms.ImageList imageList48;
        private System.Windows.Forms.ImageList imgGroup24x24;
        private System.Windows.Forms.ImageList imgGroup16x16;

        /// <summary>
        /// Created in AddinModule_AddinStartupComplete from the module's RegistryKey;
        /// BuildRibbonConverter reads ActiveMeasurement from it, CommonMeasurementChange writes it,
        /// and CheckStarted clears FirstStart, so each of these needs startup to have completed
        /// first.
        /// </summary>
        public adxRegistry Reg;

        /// <summary>
        /// Assigned in the constructor, so the most recently constructed module is the one
        /// reachable through this static field.
        /// </summary>
        public static AddinModule CurrentInstance;

        /// <summary>
        /// Stays null until the first click that passes the trial gate, which creates it once;
        /// BuildRibbonConverter, BuildTree and RecalculateValue dereference it without a null
        /// check.
        /// </summary>
        internal DimensionClasses RootCollection;

        public AddinModule()
        {
            CurrentInstance = this;

            InitializeComponent();

            // Must run after InitializeComponent, because it writes captions onto controls the
            // designer code creates; before that the fields are null.
            applyLanguage();
            defaultLookAndFeel1.LookAndFeel.SkinName = DPIImages.SkinName;
            RegisterForAllUsers = false;

            // Runs after applyLanguage so this shorter caption replaces the localized tab caption
            // rather than being overwritten by it.
            if (DPIUtils.IsShortRibbonTabNames(NativeWindowHandle))
            {
                adxRibbonTab.Caption = "AB Utilities";
            }

            // The designer marks the group as shared; this turns that off for the running add-in
            // while the tab stays shared.
            adxRibbonGroup1.Shared = false;
        }

        /// <summary>
        /// Replaces the designer's English captions, screen tips and super tips with localized
        /// resources; the first toolbar's name comes from strings, every other text from ui.
        /// </summary>
        private void applyLanguage()
        {
            adxCommandBar1.CommandBarName = strings.CompanyName;
	        adxCommandBarButton1.Caption = ui.adxCommandBarButton1Caption;
	        adxRibbonTab.Caption = ui.adxRibbonTabCaption;
	        adxRibbonGroup1.Caption = ui.adxRibbonGroup1Caption;
	        adxRibbonButton1.Caption = ui.adxRibbonButton1Caption;
	        adxRibbonButton1.ScreenTip = ui.adxRibbonButton1ScreenTip;
	        adxRibbonButton1.SuperTip = ui.adxRibbonButton1SuperTip;
	        adxRibbonComboBoxMeasurement.Caption = ui.adxRibbonComboBoxMeasurementCaption;
	        adxRibbonComboBoxMeasurement.ScreenTip = ui.adxRibbonComboBoxMeasurementScreenTip;
	        adxRibbonComboBoxMeasurement.SuperTip = ui.adxRibbonComboBoxMeasurementSuperTip;
	        adxRibbonComboBoxFrom.Caption = ui.adxRibbonComboBoxFromCaption;
	        adxRibbonComboBoxFrom.ScreenTip = ui.adxRibbonComboBoxFromScreenTip;
	        adxRibbonComboBoxFrom.SuperTip = ui.adxRibbonComboBoxFromSuperTip;
	        adxRibbonComboBoxTo.Caption = ui.adxRibbonComboBoxToCaption;
	        adxRibbonComboBoxTo.ScreenTip = ui.adxRibbonComboBoxToScreenTip;
	        adxRibbonComboBoxTo.SuperTip = ui.adxRibbonComboBoxToSuperTip;
	        adxRibbonButtonConvert.Caption = ui.adxRibbonButtonConvertCaption;
	        adxRibbonButtonConvert.ScreenTip = ui.adxRibbonButtonConvertScreenTip;
	        adxRibbonButtonConvert.SuperTip = ui.adxRibbonButtonConvertSuperTip;
	        adxCommandBarButton2.Caption = ui.adxCommandBarButton2Caption;
	        adxCmBarConverter.CommandBarName = ui.adxCmBarConverterCommandBarName;
	        adxCommandBarComboBoxMeashurement.Caption = ui.adxCommandBarComboBoxMeashurementCaption;
	        adxCommandBarComboBoxFrom.Caption = ui.adxCommandBarComboBoxFromCaption;
	        adxCommandBarComboBoxTo.Caption = ui.adxCommandBarComboBoxToCaption;
	        adxCommandBarButtonConvert.Caption = ui.adxCommandBarButtonConvertCaption;
            this.AddinName = ui.AddinName;
        }

        private void InitCommandBar()
        {
            adxCommandBar1.CommandBarName = ui.adxCommandBar1CommandBarName;
            adxCommandBarButton1.ControlTag = "{BB91AB7C-79CF-479E-969D-EA732E1A5B0B}";
            adxCommandBarPopup1.Caption = ui.adxCommandBarPopup1Caption;
            adxCommandBarPopup1.ControlTag = "IXNENEX.SINGLE.ADDINS.TOOLBAR";
            adxCommandBarButton2.ControlTag = "{152C002F-F8D5-4978-8739-DF5D6843234F}";
        }
        /// <summary>
        /// Required by Designer
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required by Designer
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.adxCommandBar1 = new ObroVik.MSO.ADXCommandBar(this.components);
            this.adxCommandBarButton1 = new ObroVik.MSO.ADXCommandBarButton(this.components);
            this.imageList16 = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonTab = new ObroVik.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new ObroVik.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButton1 = new ObroVik.MSO.ADXRibbonButton(this.components);
            this.imageList32 = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonSeparator1 = new ObroVik.MSO.ADXRibbonSeparator(this.components);
            this.adxRibbonComboBoxMeasurement = new ObroVik.MSO.ADXRibbonComboBox(this.components);
            this.adxRibbonComboBoxFrom = new ObroVik.MSO.ADXRibbonComboBox(this.components);
            this.adxRibbonComboBoxTo = new ObroVik.MSO.ADXRibbonComboBox(this.components);
            this.adxRibbonButtonConvert = new ObroVik.MSO.ADXRibbonButton(this.components);
            this.imgGroup16x16 = new System.Windows.Forms.ImageList(this.components);
            this.imgGroup24x24 = new System.Windows.Forms.ImageList(this.components);
            this.adxExcelEvents = new ObroVik.MSO.ADXExcelAppEvents(this.components);
            this.adxMainMenu1 = new ObroVik.MSO.ADXMainMenu(this.components);
            this.adxCommandBarPopup1 = new ObroVik.MSO.ADXCommandBarPopup(this.components);
            this.adxCommandBarButton2 = new ObroVik.MSO.ADXCommandBarButton(this.components);
            this.adxCmBarConverter = new ObroVik.MSO.ADXCommandBar(this.components);
            this.adxCommandBarComboBoxMeashurement = new ObroVik.MSO.ADXCommandBarComboBox(this.components);
            this.adxCommandBarComboBoxFrom = new ObroVik.MSO.ADXCommandBarComboBox(this.components);
            this.adxCommandBarComboBoxTo = new ObroVik.MSO.ADXCommandBarComboBox(this.components);
            this.adxCommandBarButtonConvert = new ObroVik.MSO.ADXCommandBarButton(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.imageList48 = new System.Windows.Forms.ImageList(this.components);
            // adxCommandBar1
            this.adxCommandBar1.CommandBarName = "IxneNex.com";
            this.adxCommandBar1.CommandBarTag = "0143ccc8-4319-477c-98bf-a4c2439aa6fc";
            this.adxCommandBar1.Controls.Add(this.adxCommandBarButton1);
            this.adxCommandBar1.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxCommandBar1.UpdateCounter = 13;
            // adxCommandBarButton1
            this.adxCommandBarButton1.Caption = "Measurement Units Converter for Microsoft Excel";
            this.adxCommandBarButton1.ControlTag = "13c362ff-6371-4993-a7bf-aa506b105db8";
            this.adxCommandBarButton1.Image = 0;
            this.adxCommandBarButton1.ImageList = this.imageList16;
            this.adxCommandBarButton1.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxCommandBarButton1.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.adxCommandBarButton1.UpdateCounter = 10;
            this.adxCommandBarButton1.Visible = false;
            this.adxCommandBarButton1.Click += new ObroVik.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // imageList16
            this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));

            this.imageList16.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "Converter-16.bmp");
            this.imageList16.Images.SetKeyName(1, "Converter-2-16.bmp");
            // adxRibbonTab
            this.adxRibbonTab.Caption = "Ixnenex Utilities";
            this.adxRibbonTab.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbonTab.Id = "TabIxnenexToolbox";
            this.adxRibbonTab.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonXL;
            this.adxRibbonTab.Shared = true;
            // adxRibbonGroup1
            this.adxRibbonGroup1.Caption = "Convert";
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton1);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonSeparator1);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonComboBoxMeasurement);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonComboBoxFrom);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonComboBoxTo);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButtonConvert);
            this.adxRibbonGroup1.Id = "TabIxnenexToolbox.GroupConvert";
            this.adxRibbonGroup1.Image = 0;
            this.adxRibbonGroup1.ImageList = this.imgGroup16x16;
            this.adxRibbonGroup1.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonXL;
            this.adxRibbonGroup1.Shared = true;
            // adxRibbonButton1
            this.adxRibbonButton1.Caption = "Units Converter";
            this.adxRibbonButton1.Id = "TabIxnenexToolbox.GroupConvert.ButtonUnitsConverter";
            this.adxRibbonButton1.Image = 0;
            this.adxRibbonButton1.ImageList = this.imageList32;
            this.adxRibbonButton1.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxRibbonButton1.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonXL;
            this.adxRibbonButton1.ScreenTip = "Measurement Units Converter";
            this.adxRibbonButton1.Size = ObroVik.MSO.ADXRibbonXControlSize.adxRibbonXControlLarge;
            this.adxRibbonButton1.SuperTip = "Perform conversions between measurement units";
            this.adxRibbonButton1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
            //imageList32
            this.imageList32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList32.ImageStream")));

            this.imageList32.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imageList32.Images.SetKeyName(0, "15.Units-Converter.ico");
            this.imageList32.Images.SetKeyName(1, "Convert-Selection.ico");
            this.imageList32.Images.SetKeyName(2, "Converter-32.png");
            this.imageList32.Images.SetKeyName(3, "Converter-2-32.png");
            this.imageList32.Images.SetKeyName(4, "Units-Converter.ico");
            // adxRibbonSeparator1
            this.adxRibbonSeparator1.Id = "TabIxnenexToolbox.GroupConvert.SeparatorUnitsConverter";
            this.adxRibbonSeparator1.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonXL;
            this.adxRibbonSeparator1.Visible = false;
            // adxRibbonComboBoxMeasurement
            this.adxRibbonComboBoxMeasurement.Caption = "Unit:  ";
            this.adxRibbonComboBoxMeasurement.Id = "TabIxnenexToolbox.GroupConvert.ComboBoxUnit";
            this.adxRibbonComboBoxMeasurement.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxRibbonComboBoxMeasurement.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonXL;
            this.adxRibbonComboBoxMeasurement.ScreenTip = "Unit";
            this.adxRibbonComboBoxMeasurement.SizeString = "wwwwwwwwwwwww";
            this.adxRibbonComboBoxMeasurement.SuperTip = "Choose the measurement unit from the drop-down list. ";
            this.adxRibbonComboBoxMeasurement.Visible = false;
            this.adxRibbonComboBoxMeasurement.OnChange += new ObroVik.MSO.ADXRibbonOnActionChange_EventHandler(this.adxRibbonComboBoxMeasurement_OnChange);
            // adxRibbonComboBoxFrom
            this.adxRibbonComboBoxFrom.Caption = "From:";
            this.adxRibbonComboBoxFrom.Id = "TabIxnenexToolbox.GroupConvert.ComboBoxFrom";
            this.adxRibbonComboBoxFrom.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxRibbonComboBoxFrom.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonXL;
            this.adxRibbonComboBoxFrom.ScreenTip = "From";
            this.adxRibbonComboBoxFrom.SizeString = "wwwwwwwwwwwww";
            this.adxRibbonComboBoxFrom.SuperTip = "Select the unit to convert from in the drop-down list.";
            this.adxRibbonComboBoxFrom.Visible = false;
            this.adxRibbonComboBoxFrom.OnChange += new ObroVik.MSO.ADXRibbonOnActionChange_EventHandler(this.adxRibbonComboBoxFrom_OnChange);
            // adxRibbonComboBoxTo
            this.adxRibbonComboBoxTo.Caption = "To:     ";
            this.adxRibbonComboBoxTo.Id = "TabIxnenexToolbox.GroupConvert.ComboBoxTo";
            this.adxRibbonComboBoxTo.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxRibbonComboBoxTo.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonXL;
            this.adxRibbonComboBoxTo.ScreenTip = "To";
            this.adxRibbonComboBoxTo.SizeString = "wwwwwwwwwwwww";
            this.adxRibbonComboBoxTo.SuperTip = "Choose the unit to convert values into.";
            this.adxRibbonComboBoxTo.Visible = false;
            this.adxRibbonComboBoxTo.OnChange += new ObroVik.MSO.ADXRibbonOnActionChange_EventHandler(this.adxRibbonComboBoxTo_OnChange);
            // adxRibbonButtonConvert
            this.adxRibbonButtonConvert.Caption = "Convert Selection";
            this.adxRibbonButtonConvert.Id = "TabIxnenexToolbox.GroupConvert.ButtonConvertSelection";
            this.adxRibbonButtonConvert.Image = 1;
            this.adxRibbonButtonConvert.ImageList = this.imageList32;
            this.adxRibbonButtonConvert.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxRibbonButtonConvert.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonXL;
            this.adxRibbonButtonConvert.ScreenTip = "Measurement Units Converter: Convert Selection";
            this.adxRibbonButtonConvert.Size = ObroVik.MSO.ADXRibbonXControlSize.adxRibbonXControlLarge;
            this.adxRibbonButtonConvert.SuperTip = "Click on the Convert Selection button to replace the selected values with the con" +
    "verted ones.";
            this.adxRibbonButtonConvert.Visible = false;
            this.adxRibbonButtonConvert.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonConvert_OnClick);
            // imgGroup16x16
            this.imgGroup16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgGroup16x16.ImageStream")));
            this.imgGroup16x16.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imgGroup16x16.Images.SetKeyName(0, "Convert 16x16.png");
            // imgGroup24x24
            this.imgGroup24x24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgGroup24x24.ImageStream")));
            this.imgGroup24x24.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imgGroup24x24.Images.SetKeyName(0, "Convert 24x24.png");
            // adxExcelEvents
            this.adxExcelEvents.NewWorkbook += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_NewWorkbook);
            this.adxExcelEvents.SheetActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
            this.adxExcelEvents.SheetDeactivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetDeactivate);
            this.adxExcelEvents.WorkbookOpen += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookOpen);
            this.adxExcelEvents.WindowDeactivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowDeactivate);
            // adxMainMenu1
            this.adxMainMenu1.CommandBarName = "Worksheet Menu Bar";
            this.adxMainMenu1.CommandBarTag = "f045cf53-898c-457a-967c-986dfd53f5ae";
            this.adxMainMenu1.Controls.Add(this.adxCommandBarPopup1);
            this.adxMainMenu1.SupportedApp = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxMainMenu1.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxMainMenu1.UpdateCounter = 13;
            // adxCommandBarPopup1
            this.adxCommandBarPopup1.Caption = "IxneNex.com";
            this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButton2);
            this.adxCommandBarPopup1.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            this.adxCommandBarPopup1.UpdateCounter = 2;
            // adxCommandBarButton2
            this.adxCommandBarButton2.Caption = "Values Converter for Microsoft Excel";
            this.adxCommandBarButton2.ControlTag = "e309e950-3d2b-40bb-8dc3-a16466654b38";
            this.adxCommandBarButton2.Image = 0;
            this.adxCommandBarButton2.ImageList = this.imageList16;
            this.adxCommandBarButton2.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxCommandBarButton2.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButton2.UpdateCounter = 13;
            this.adxCommandBarButton2.Click += new ObroVik.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // adxCmBarConverter
            this.adxCmBarConverter.CommandBarName = "Quick Converter";
            this.adxCmBarConverter.CommandBarTag = "b8a091fb-a4a7-4625-9015-d55534fb0e97";
            this.adxCmBarConverter.Controls.Add(this.adxCommandBarComboBoxMeashurement);
            this.adxCmBarConverter.Controls.Add(this.adxCommandBarComboBoxFrom);
            this.adxCmBarConverter.Controls.Add(this.adxCommandBarComboBoxTo);
            this.adxCmBarConverter.Controls.Add(this.adxCommandBarButtonConvert);
            this.adxCmBarConverter.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxCmBarConverter.UpdateCounter = 18;
            this.adxCmBarConverter.Visible = false;
            // adxCommandBarComboBoxMeashurement
            this.adxCommandBarComboBoxMeashurement.Caption = "Unit:";
            this.adxCommandBarComboBoxMeashurement.ControlTag = "85da1a68-92fd-4a8c-b0cc-46872cb49242";
            this.adxCommandBarComboBoxMeashurement.Style = ObroVik.MSO.ADXMsoComboStyle.adxMsoComboLabel;
            this.adxCommandBarComboBoxMeashurement.UpdateCounter = 8;
            this.adxCommandBarComboBoxMeashurement.Width = 150;
            this.adxCommandBarComboBoxMeashurement.Change += new ObroVik.MSO.ADXChange_EventHandler(this.adxCommandBarComboBoxMeashurement_Change);
            // adxCommandBarComboBoxFrom
            this.adxCommandBarComboBoxFrom.Caption = "From:";
            this.adxCommandBarComboBoxFrom.ControlTag = "3347285d-04cf-4524-867e-68fd2c2fa40e";
            this.adxCommandBarComboBoxFrom.Style = ObroVik.MSO.ADXMsoComboStyle.adxMsoComboLabel;
            this.adxCommandBarComboBoxFrom.UpdateCounter = 12;
            this.adxCommandBarComboBoxFrom.Width = 150;
            this.adxCommandBarComboBoxFrom.Change += new ObroVik.MSO.ADXChange_EventHandler(this.adxCommandBarComboBoxFrom_Change);
            // adxCommandBarComboBoxTo
            this.adxCommandBarComboBoxTo.Caption = "To:";
            this.adxCommandBarComboBoxTo.ControlTag = "7c2dd7a7-8fc4-4777-b46f-0b282d83f323";
            this.adxCommandBarComboBoxTo.Style = ObroVik.MSO.ADXMsoComboStyle.adxMsoComboLabel;
            this.adxCommandBarComboBoxTo.UpdateCounter = 12;
            this.adxCommandBarComboBoxTo.Width = 150;
            this.adxCommandBarComboBoxTo.Change += new ObroVik.MSO.ADXChange_EventHandler(this.adxCommandBarComboBoxTo_Change);
            // adxCommandBarButtonConvert
            this.adxCommandBarButtonConvert.Caption = "Convert Range";
            this.adxCommandBarButtonConvert.ControlTag = "23e576b3-5748-46db-bc68-580043076767";
            this.adxCommandBarButtonConvert.Image = 1;
            this.adxCommandBarButtonConvert.ImageList = this.imageList16;
            this.adxCommandBarButtonConvert.ImageTransparentColor = global::System.Drawing.Color.Transparent;
            this.adxCommandBarButtonConvert.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButtonConvert.UpdateCounter = 11;
            this.adxCommandBarButtonConvert.Click += new ObroVik.MSO.ADXClick_EventHandler(this.adxCommandBarButtonConvert_Click);
            // defaultLookAndFeel1
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Blue_buttons";
            // imageList48
            this.imageList48.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList48.ImageStream")));
            this.imageList48.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imageList48.Images.SetKeyName(0, "15.Units-Converter.ico");
            this.imageList48.Images.SetKeyName(1, "15.Units-Converter.ico");
            this.imageList48.Images.SetKeyName(2, "15.Units-Converter.ico");
            this.imageList48.Images.SetKeyName(3, "15.Units-Converter.ico");
            this.imageList48.Images.SetKeyName(4, "15.Units-Converter.ico");
            // AddinModule
            this.AddinName = "Ixnenex.com Measurement Units Converter for Microsoft Excel";
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.OnRibbonBeforeCreate += new ObroVik.MSO.ADXRibbonBeforeCreate_EventHandler(this.AddinModule_OnRibbonBeforeCreate);
            this.OnRibbonBeforeLoad += new ObroVik.MSO.ADXRibbonBeforeLoad_EventHandler(this.AddinModule_OnRibbonBeforeLoad);
        }

        /// <summary>
        /// Creates the component container on demand, so callers get a non-null container even
        /// before InitializeComponent has run.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer() 
        {
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            return components;
        }

        /// <summary>
        /// COM registration hook; registration and unregistration are both delegated to the static
        /// helpers of the base module.
        /// </summary>
        [ComRegisterFunction]
        public static void AddinRegister(Type t) {
          ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunction]
        public static void AddinUnregister(Type t) {
          ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
          base.UninstallControls();
        }

        /// <summary>
        /// The as-cast yields null when the host is not an Excel application, which is why every
        /// Excel event handler tests ExcelApp for null first.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get
            {
              return HostApplication as Microsoft.Office.Interop.Excel._Application;
            }
        }

        /// <summary>
        /// Each read asks the shared task-pane manager for the item bound to ValuesConverterCombo;
        /// the lambda configures it to dock at the bottom, drag only between top and bottom, never
        /// hide, restore from minimized, show a close button and use a 6-pixel splitter.
        /// </summary>
        private ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return ObroVik.AddIns.Common.XlTaskPanesManager.GetItem(typeof(ValuesConverterCombo), item =>
                {
                    item.AllowedDropPositions = ADXExcelAllowedDropPositions.adoTop | ADXExcelAllowedDropPositions.adoBottom;
                    item.IsDragDropAllowed = true;
                    item.IsHiddenStateAllowed = false;
                    item.Position = ADXExcelTaskPanePosition.adExcelTaskPanePositionBottom;
                    item.RegionBorder = ADXRegionBorderStyle.adRegionBorderNone;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                    item.SplitterSize = 6;
                });
            }
        }

        /// <summary>
        /// Set to true by both activation click handlers just before the task pane is shown.
        /// </summary>
        internal bool enableTaskPane;
        /// <summary>
        /// Decides whether the converter may be activated: false when Activate is false, true for
        /// an activated copy or when TrialDays exceeds 30, and otherwise the answer of
        /// ShowTrialOrSpecialOffer.
        /// </summary>
        private bool ActivateTaskPane(bool Activate)
        {
            if (Activate)
            {
                using (AdxThreadInfo adxFreeTrial = new AdxThreadInfo())
                {
                    if (adxFreeTrial != null)
                    {
                        if (!adxFreeTrial.ActivatedVersion && adxFreeTrial.TrialDays <= 30 && true)
                        {
                            Microsoft.Win32.RegistryKey key = null;
                            try
                            {
                                // CreateSubKey opens the key or creates it; any registry error is
                                // swallowed and leaves key null, which makes
                                // ShowTrialOrSpecialOffer fall back to the trial form.
                                key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                                           @"Software\Add-in Express\Ultimate Suite for Microsoft Excel");
                            }
                            catch
                            {
                                key = null;
                            }
                            return ShowTrialOrSpecialOffer(adxFreeTrial, key);
                        }
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns whether activation should go ahead; with a null key or TrialDays of 0 or less
        /// the trial form alone decides (OK means true). Otherwise: 1 to 3 days shows the special
        /// offer and returns true; 4 or 5 lets the trial form decide; 6 to 10 counts starts and
        /// returns true; 11 or more shows the trial form at most once per calendar day.
        /// </summary>
        private static bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, Microsoft.Win32.RegistryKey key)
        {
            if (key != null && thr.TrialDays > 0)
            {
                if (thr.TrialDays <= 10)
                {
                    if (thr.TrialDays <= 3)
                    {
                        specialOffer.Execute();
                    }
                    else if (thr.TrialDays > 5)
                    {
                        // A missing value reads as 0. Trace: stored 2 becomes 3 with no offer;
                        // stored 4 shows the offer and resets to 0, so the offer appears on every
                        // fifth start in this range.
                        int startsCount = Convert.ToInt32(key.GetValue("StartsCount", 0));
                        if (startsCount >= 4)
                        {
                            specialOffer.Execute();
                            startsCount = 0;
                        }
                        else
                        {
                            startsCount++;
                        }
                        key.SetValue("StartsCount", startsCount, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                    else
                    {
                        if (thr.ShowTrialForm() == DialogResult.OK)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // The date is written and parsed with invariant-culture formatting so the
                    // comparison does not depend on the user's regional settings. When the stored
                    // date is today the form is skipped and true is returned; a cancelled form
                    // writes no date, so the next click asks again.
                    if (key.GetValue("StartedDate") == null ||
                        Convert.ToDateTime(
                            key.GetValue("StartedDate", DateTime.Today),
                            System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat) != DateTime.Today)
                    {
                        if (thr.ShowTrialForm() == DialogResult.OK)
                        {
                            key.SetValue("StartedDate", DateTime.Today.ToString(
                                System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat),
                                Microsoft.Win32.RegistryValueKind.String);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else
            {
                if (thr.ShowTrialForm() == DialogResult.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Keeps the pressed look of the ribbon button and both menu buttons in step: true shows
        /// all three as down, false as up.
        /// </summary>
        internal void ChangeButtonsState(bool APressed)
        {
            if (APressed)
            {
                adxRibbonButton1.Pressed = true;
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonDown;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonDown;
            }
            else
            {
                adxRibbonButton1.Pressed = false;
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
            }
        }

        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaves every managed control enabled as the add-in shuts down.
        /// </summary>
        private void AddinModule_AddinFinalize(object sender, EventArgs e)
        {
            EnableButtons(true);
        }

        /// <summary>
        /// Checks run in order: user-control state, Excel version, then workbook launch conditions;
        /// any failure returns before the trial gate is reached.
        /// </summary>
        private void adxRibbonButton1_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!LaunchConditions.IsUserControlWhenRibbonClick(Localization.strings.ProductNameShort))
            {
                return;
            }

            string version;

            if (adxExcelUtils.Application.appVersion == ExcelVersion.Unsupported)
            {
                // On an unsupported Excel, both ribbon buttons are released and a warning is shown
                // built from a fixed version string, not the assembly version.
                adxRibbonButton1.Pressed = false;
                adxRibbonButtonConvert.Pressed = false;
                version = "2013.2.0";
                
                Messages.ShowWarning(
                    string.Format(messages.NotSupportVersionFormat, version),
                    _TalraRen.Localization.strings.ProductNameShort);

                return;
            }
            if (LaunchConditions.Check(Localization.strings.ProductNameShort,
                    LaunchConditions.lcKind.lcExcel, LaunchConditions.lcKind.lcExcelWorkbook) == LaunchConditions.CheckResult.crFailed)
            {
                return;
            }

            // The trial result both gates the one-time build of RootCollection and the combo
            // contents and is passed to ShowTaskPane; later successful clicks reuse the collection
            // already built.
            bool activateCommand = ActivateTaskPane(true);
            if (activateCommand && RootCollection == null)
            {
                RootCollection = new DimensionClasses();
                BuildRibbonConverter();
            }

            enableTaskPane = true;
            ObroVik.AddIns.Common.XlTaskPanesManager.ShowTaskPane(TaskPaneItem, activateCommand);
        }

        private void ShowHelpAbout()
        {
        }

        /// <summary>
        /// Enables the controls and creates Reg; on an unsupported Excel it releases every button
        /// and, through CheckStarted, shows the warning with the running assembly's version only on
        /// the first start recorded in the registry.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            EnableButtons(true);

            Reg = new adxRegistry(RegistryKey);

            if (adxExcelUtils.Application.appVersion == ExcelVersion.Unsupported)
            {
                adxRibbonButton1.Pressed = false;
                adxRibbonButtonConvert.Pressed = false;
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                string version = assembly.GetName().Version.ToString();
                CheckStarted(obj => 
                    { ObroVik.AddIns.Common.Messages.ShowWarning( 
                        string.Format(messages.NotSupportVersionFormat, version), 
                            _TalraRen.Localization.strings.ProductNameShort); } );
            }
        }
        /// <summary>
        /// Opens the key for writing; when Started is missing or 0 it runs the action (passing
        /// null) and then stores 1, so the action fires once per user. A missing key or a registry
        /// error leaves Reg.FirstStart untouched and skips the action.
        /// </summary>
        private void CheckStarted(Action<object> action)
        {
            Microsoft.Win32.RegistryKey thisKey = null;
            try
            {
                thisKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                        @"Software\Add-in Express\Ultimate Suite for Microsoft Excel", true);
            }
            catch
            {
                thisKey = null;
            }
            if (thisKey != null)
            {
                if (thisKey.GetValue("Started") == null ||
                    Convert.ToInt32(thisKey.GetValue("Started")) == 0)
                {
                    if (action != null)
                        action(null);
                    thisKey.SetValue("Started", 1, Microsoft.Win32.RegistryValueKind.DWord);
                }
                // Cleared whenever the key could be opened, whether or not the action ran on this
                // start.
                Reg.FirstStart = false;
            }
        }

        private void xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Bound to both menu command bar buttons; it follows the same sequence as the ribbon
        /// handler, except that on an unsupported Excel it releases the command bar buttons instead
        /// of the ribbon buttons.
        /// </summary>
        private void adxCommandBarButton1_Click(object sender)
        {
            if (!LaunchConditions.IsUserControlWhenRibbonClick(Localization.strings.ProductNameShort))
            {
                return;
            }

            string version;

            if (adxExcelUtils.Application.appVersion == ExcelVersion.Unsupported)
            {
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
                version = "2013.2.0";
                Messages.ShowWarning(
                    string.Format(messages.NotSupportVersionFormat, version),
                        _TalraRen.Localization.strings.ProductNameShort);

                return;
            }

            if (LaunchConditions.Check(Localization.strings.ProductNameShort,
                    LaunchConditions.lcKind.lcExcel, LaunchConditions.lcKind.lcExcelWorkbook) == LaunchConditions.CheckResult.crFailed)
            {
                return;
            }

            bool activateCommand = false;
            activateCommand = ActivateTaskPane(true);
            if (activateCommand && RootCollection == null)
            {
                RootCollection = new DimensionClasses();
                BuildRibbonConverter();
            }
            enableTaskPane = true;
            ObroVik.AddIns.Common.XlTaskPanesManager.ShowTaskPane(TaskPaneItem, activateCommand);
        }

        /// <summary>
        /// Switches the main ribbon button, the convert button, the three ribbon combos and both
        /// menu buttons; the Quick Converter toolbar controls keep their state.
        /// </summary>
        private void EnableButtons(bool AEnabled)
        {
            adxRibbonButton1.Enabled = AEnabled;
            adxRibbonButtonConvert.Enabled = AEnabled;
            adxRibbonComboBoxMeasurement.Enabled = AEnabled;
            adxRibbonComboBoxFrom.Enabled = AEnabled;
            adxRibbonComboBoxTo.Enabled = AEnabled;

            adxCommandBarButton1.Enabled = AEnabled;
            adxCommandBarButton2.Enabled = AEnabled;
        }
        
        /// <summary>
        /// Skipped when Excel is not under user control, for example when it is being driven by
        /// automation.
        /// </summary>
        private void adxExcelEvents_NewWorkbook(object sender, object hostObj)
        {
            if (ExcelApp == null || !ExcelApp.UserControl)
            {
                return;
            }
            EnableButtons(true);
        }

        private void adxExcelEvents_WorkbookOpen(object sender, object hostObj)
        {
            if (ExcelApp == null || !ExcelApp.UserControl)
            {
                return;
            }

            EnableButtons(true);
        }

        /// <summary>
        /// A non-null activated sheet that is not a worksheet, such as a chart sheet, disables the
        /// controls; a null sheet enables them.
        /// </summary>
        private void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            if (ExcelApp == null || !ExcelApp.UserControl)
            {
                return;
            }

            if (hostObj != null)
            {
                EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
            }
            else
            {
                EnableButtons(true);
            }

        }

        /// <summary>
        /// Tests the sheet that is active after the switch, not the deactivated one, and releases
        /// that COM reference in finally even if the check throws.
        /// </summary>
        private void adxExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            if (ExcelApp == null || !ExcelApp.UserControl)
            {
                return;
            }
            object vObj = ExcelApp.ActiveSheet;
            if (vObj != null)
            {
                try
                {
                    EnableButtons(adxWorksheetUtils.IsWorksheet(vObj));
                }
                finally
                {
                    adxUtils.ReleaseComObject(vObj);
                }
            }
            else
            {
                EnableButtons(true);
            }
        }

        /// <summary>
        /// Disables the controls when Workbooks.Count is 1 or 0 at the moment a window deactivates;
        /// the Workbooks COM object is released in finally.
        /// </summary>
        private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            if (ExcelApp == null || !ExcelApp.UserControl)
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Workbooks wbs = ExcelApp.Workbooks;
            if (wbs != null)
            {
                try
                {
                    if (wbs.Count <= 1)
                    {
                        EnableButtons(false);
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(wbs);
                }
            }
        }

        /// <summary>
        /// Gathers the _Type of every visible unit inside every visible dimension, sorts them with
        /// the default string comparer and loads both measurement combos; duplicate type names are
        /// kept. Trace: types Length and Area sort to Area, Length, and with no saved measurement
        /// Area is selected, its units are loaded and the choice is saved to Reg.
        /// </summary>
        internal void BuildRibbonConverter()
        {
            List<string> tempList = new List<string>();
            for (int i = 0; i < RootCollection.Count; i++)
            {
                if (RootCollection[i].DimXml.Visible)
                {
                    for (int ii = 0; ii < RootCollection[i].DimXml.Collection.Count; ii++)
                    {
                        if (RootCollection[i].DimXml.Collection[ii].Visible)
                        {
                            tempList.Add(RootCollection[i].DimXml.Collection[ii]._Type);
                        }
                    }
                }
            }
            tempList.Sort();
            adxRibbonComboBoxMeasurement.Items.Clear();
			adxCommandBarComboBoxMeashurement.Items.Clear();
            for (int i = 0; i < tempList.Count; i++)
            {
                ObroVik.MSO.ADXRibbonItem vRI = new ADXRibbonItem();
                vRI.Caption = tempList[i];
                adxRibbonComboBoxMeasurement.Items.Add(vRI);
				adxCommandBarComboBoxMeashurement.Items.Add(tempList[i]);
            }
            string vMeasurement = Reg.ActiveMeasurement;
            // Falls back to the first sorted type only when the saved measurement is empty and at
            // least one type exists.
            if (vMeasurement == "" && tempList.Count > 0)
                vMeasurement = tempList[0];
            adxRibbonComboBoxMeasurement.Text = vMeasurement;
            adxCommandBarComboBoxMeashurement.Text = vMeasurement;
            CommonMeasurementChange(vMeasurement);
            // Runs BuildTree again with the ribbon combo's current text, after
            // CommonMeasurementChange has already built the unit lists for the same name.
            BuildTree(adxRibbonComboBoxMeasurement.Text);
        }

        /// <summary>
        /// Returns without touching the combos when the dimension name is unknown. Both loops walk
        /// the units from last to first, so the last unit in the collection is listed first.
        /// </summary>
        private void BuildTree(string ADimensionName)
        {
            DimensionUnits vUnits = RootCollection.GetUnitsByName(ADimensionName);
            ObroVik.MSO.ADXRibbonItem vItem = null;
            if (vUnits == null) return;
            adxRibbonComboBoxFrom.Items.Clear();
			adxCommandBarComboBoxFrom.Items.Clear();
            for (int i = (vUnits.Count - 1); i >= 0; i--)
            {
                vItem = new ADXRibbonItem();
                if (vUnits[i]._System != "")
                {
                    // A unit with a system gets the system appended between the Consts delimiters,
                    // so a unit named Meter in system SI is listed as Meter, the start delimiter,
                    // SI, the end delimiter.
                    vItem.Caption = vUnits[i]._Name + Consts.classDelimiterStart + vUnits[i]._System + Consts.classDelimiterEnd;
                }
                else
                {
                    vItem.Caption = vUnits[i]._Name;
                }
                adxRibbonComboBoxFrom.Items.Add(vItem);
				adxCommandBarComboBoxFrom.Items.Add(vItem.Caption);
            }

            adxRibbonComboBoxTo.Items.Clear();
			adxCommandBarComboBoxTo.Items.Clear();
            for (int i = (vUnits.Count - 1); i >= 0; i--)
            {
                vItem = new ADXRibbonItem();
                if (vUnits[i]._System != "")
                {
                    vItem.Caption = vUnits[i]._Name + Consts.classDelimiterStart + vUnits[i]._System + Consts.classDelimiterEnd;
                }
                else
                {
                    vItem.Caption = vUnits[i]._Name;
                }
                adxRibbonComboBoxTo.Items.Add(vItem);
				adxCommandBarComboBoxTo.Items.Add(vItem.Caption);
            }

            // Preselects the saved From unit by its bare name without the system suffix; when it
            // is not found only the ribbon combo is cleared and the toolbar combo keeps its
            // previous text. The To unit below follows the same rule.
            DimensionUnit unit = vUnits.GetUnitByName(vUnits._ConvertFromUnit);
            if (unit != null)
            {
                adxRibbonComboBoxFrom.Text = unit._Name;
                adxCommandBarComboBoxFrom.Text = unit._Name;
            }
                
            else
                adxRibbonComboBoxFrom.Text = "";
            DimensionUnit unit2 = vUnits.GetUnitByName(vUnits._ConvertToUnit);
            if (unit2 != null)
            {
                adxRibbonComboBoxTo.Text = unit2._Name;
                adxCommandBarComboBoxTo.Text = unit2._Name;
            }
                
            else
                adxRibbonComboBoxTo.Text = "";
        }

        /// <summary>
        /// Rebuilds the From and To lists for the chosen measurement, then records it in Reg so
        /// BuildRibbonConverter restores it next time.
        /// </summary>
        private void CommonMeasurementChange(string MeasurementText)
        {
            BuildTree(MeasurementText);
            Reg.ActiveMeasurement = MeasurementText;
        }

        private void adxRibbonComboBoxMeasurement_OnChange(object sender, IRibbonControl Control, string text)
        {
        }

		private void adxCommandBarComboBoxMeashurement_Change(object sender)
		{
			
		}

        private void ComboBoxFromChange(string MeasurementText, string text)
        {
            DimensionUnits vUnits = RootCollection.GetUnitsByName(MeasurementText);
            if (vUnits != null)
            {
                vUnits._ConvertFromUnit = text;
                vUnits._XmlOwner.SaveCollection();
            }
        }

		private void adxCommandBarComboBoxFrom_Change(object sender)
		{
			
		}

        private void adxRibbonComboBoxFrom_OnChange(object sender, IRibbonControl Control, string text)
        {

        }

        private void ComboBoxToChange(string MeasurementText, string text)
        {
            DimensionUnits vUnits = RootCollection.GetUnitsByName(MeasurementText);
            if (vUnits != null)
            {
                vUnits._ConvertToUnit = text;
                vUnits._XmlOwner.SaveCollection();
            }
        }

		private void adxCommandBarComboBoxTo_Change(object sender)
		{
			
		}

        private void adxRibbonComboBoxTo_OnChange(object sender, IRibbonControl Control, string text)
        {

        }

        /// <summary>
        /// Returns the input unchanged when either unit name is empty, the measurement is unknown
        /// or the target unit is not found; otherwise the target unit converts the value from the
        /// unit named by FromText.
        /// </summary>
        public object RecalculateValue(object ANewValue, string MeasurementText, string FromText, string ToText)
        {
            if (FromText == "" || ToText == "")
            {
                return ANewValue;
            }
            DimensionUnits vUnits = RootCollection.GetUnitsByName(MeasurementText);
            if (vUnits != null)
            {
                DimensionUnit vToUnit = vUnits.GetUnitByName(ToText);
                if (vToUnit != null)
                {
                    return vToUnit.ConvertFrom(ANewValue, FromText);
                }
            }
            return ANewValue;
        }

        /// <summary>
        /// Removes the hidden separator from the group before the ribbon is created, so it never
        /// appears in the ribbon's controls.
        /// </summary>
        private void AddinModule_OnRibbonBeforeCreate(object sender, string ribbonId)
        {
            adxRibbonGroup1.Controls.Remove(adxRibbonSeparator1);
        }

        /// <summary>
        /// At 144 DPI or more, which is 150% of the standard 96, the main button switches to the
        /// 48-pixel list and the group to the 24-pixel list; the image indexes set by the designer
        /// stay the same.
        /// </summary>
        private void AddinModule_OnRibbonBeforeLoad(object sender, ADXRibbonBeforeLoadEventArgs e)
        {
            if (DPIUtils.DPI >= 144.0F)
            {
                adxRibbonButton1.ImageList = imageList48;
                adxRibbonGroup1.ImageList = imgGroup24x24;
            }
        }
    }
}
