using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.MSO;
using Microsoft.Office.Core;
using ObroVik.XL;

using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlQuickTools {
    public partial class AddinModule : ADXAddinModule {
        #region Designer generated code
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
			this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
			this.adxExcelEvents = new ObroVik.MSO.ADXExcelAppEvents(this.components);
			this.adxRibbonTab = new ObroVik.MSO.ADXRibbonTab(this.components);
			this.rgColumnAssistant = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbColumnAssistant = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.imageList32 = new System.Windows.Forms.ImageList(this.components);
			this.imgGroup16x16 = new System.Windows.Forms.ImageList(this.components);
			this.rgFilterBySelectedValues = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbAdd = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbClearAll = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rgDeleteBlank = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbDeleteBlankRows = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.imageList16 = new System.Windows.Forms.ImageList(this.components);
			this.rbDeleteBlankColumns = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbDeleteEmptySheets = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rgRangeOperations = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.adxRibbonBox2 = new ObroVik.MSO.ADXRibbonBox(this.components);
			this.rdOperation = new ObroVik.MSO.ADXRibbonDropDown(this.components);
			this.rbOperationItem1 = new ObroVik.MSO.ADXRibbonItem(this.components);
			this.rbOperationItem2 = new ObroVik.MSO.ADXRibbonItem(this.components);
			this.rbOperationItem3 = new ObroVik.MSO.ADXRibbonItem(this.components);
			this.rbOperationItem4 = new ObroVik.MSO.ADXRibbonItem(this.components);
			this.rbOperationItem5 = new ObroVik.MSO.ADXRibbonItem(this.components);
			this.rbOperationItem6 = new ObroVik.MSO.ADXRibbonItem(this.components);
			this.rbOperationItem7 = new ObroVik.MSO.ADXRibbonItem(this.components);
			this.reValue = new ObroVik.MSO.ADXRibbonEditBox(this.components);
			this.rbApply = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rmRecentlyUsed = new ObroVik.MSO.ADXRibbonMenu(this.components);
			this.rbRecentlyUsed1 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed2 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed3 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed4 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed5 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed6 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed7 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed8 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed9 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbRecentlyUsed10 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rgSelectionToClipboard = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rcbFullPath = new ObroVik.MSO.ADXRibbonCheckBox(this.components);
			this.rcbRelativeReference = new ObroVik.MSO.ADXRibbonCheckBox(this.components);
			this.adxRibbonBox3 = new ObroVik.MSO.ADXRibbonBox(this.components);
			this.rbCopy = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbPaste = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rgFormulaToValue = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbConvertToValue = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbAllToRelative = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbAllToAbsolute = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.adxRibbonSeparator1 = new ObroVik.MSO.ADXRibbonSeparator(this.components);
			this.rbUseTracker = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rgTheSameSelection = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbUseTheSameSelection = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rgSelectedBy = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbSelectBy = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rgPictureComments = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbAddComment = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.adxRibbonGallery1 = new ObroVik.MSO.ADXRibbonGallery(this.components);
			this.rgAbout = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbHelp = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbAbout = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbSupport = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbActivate = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.imgGroup24x24 = new System.Windows.Forms.ImageList(this.components);
			this.rgDeleteBlank1 = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.adxRibbonSeparator2 = new ObroVik.MSO.ADXRibbonSeparator(this.components);
			this.rbDeleteBlankRows1 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbDeleteBlankColumns1 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rbDeleteEmptySheets1 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.rgTheSameSelection1 = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.rbUseTheSameSelection1 = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.adxCommandBar = new ObroVik.MSO.ADXCommandBar(this.components);
			this.cbColumnAssistant = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.imageList16m = new System.Windows.Forms.ImageList(this.components);
			this.cbAdd = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbClearAll = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbDeleteBlankRows = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbDeleteBlankColumns = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbDeleteEmptySheets = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cdOperation = new ObroVik.MSO.ADXCommandBarDropDownList(this.components);
			this.ceValue = new ObroVik.MSO.ADXCommandBarEdit(this.components);
			this.cbApply = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cmRecentlyUsed = new ObroVik.MSO.ADXCommandBarPopup(this.components);
			this.cbRecentlyUsed1 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed2 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed3 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed4 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed5 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed6 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed7 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed8 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed9 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbRecentlyUsed10 = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbCopy = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbConvertToValue = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbAllToRelative = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbAllToAbsolute = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbUseTracker = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbUseTheSameSelection = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbAddPictureComment = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbHelp = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbAbout = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbSupport = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cbActivate = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.adxMainMenu = new ObroVik.MSO.ADXMainMenu(this.components);
			this.mbQuickTools = new ObroVik.MSO.ADXCommandBarPopup(this.components);
			this.mbColumnAssistant = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbAdd = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbClearAll = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbDeleteBlankRows = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbDeleteBlankColumns = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbDeleteEmptySheets = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbFullPath = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbRelativeReference = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbCopy = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbConvertToValue = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbAllToRelative = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbAllToAbsolute = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbUseTracker = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbUseTheSameSelection = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbAddPictureComment = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbHelp = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbAbout = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbSupport = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.mbActivate = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.adxRibbonTab1 = new ObroVik.MSO.ADXRibbonTab(this.components);
			this.adxRibbonTab2 = new ObroVik.MSO.ADXRibbonTab(this.components);
			this.imageList48 = new System.Windows.Forms.ImageList(this.components);
			this.imageList24 = new System.Windows.Forms.ImageList(this.components);
			// 
			// defaultLookAndFeel
			// 
			this.defaultLookAndFeel.LookAndFeel.SkinName = "Ixnenex_Blue1";
			// 
			// adxExcelEvents
			// 
			this.adxExcelEvents.NewWorkbook += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.OnExcelEventsNewWorkbook);
			this.adxExcelEvents.SheetSelectionChange += new ObroVik.MSO.ADXExcelSheet_EventHandler(this.OnExcelEventsSheetSelectionChange);
			this.adxExcelEvents.SheetActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.OnExcelEventsSheetActivate);
			this.adxExcelEvents.SheetDeactivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.OnExcelEventsSheetDeactivate);
			this.adxExcelEvents.SheetChange += new ObroVik.MSO.ADXExcelSheet_EventHandler(this.OnExcelEventsSheetChange);
			this.adxExcelEvents.WorkbookOpen += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.OnExcelEventsWorkbookOpen);
			this.adxExcelEvents.WorkbookActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.OnExcelEventsWorkbookActivate);
			this.adxExcelEvents.WorkbookDeactivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.OnExcelEventsSheetDeactivate);
			this.adxExcelEvents.WorkbookBeforeClose += new ObroVik.MSO.ADXHostBeforeAction_EventHandler(this.OnExcelEventsWorkbookBeforeClose);
			this.adxExcelEvents.WorkbookBeforeSave += new ObroVik.MSO.ADXHostBeforeSave_EventHandler(this.OnExcelEventsWorkbookBeforeSave);
			this.adxExcelEvents.WorkbookNewSheet += new ObroVik.MSO.ADXExcelWorkbook_EventHandler(this.OnExcelEventsWorkbookNewSheet);
			this.adxExcelEvents.WindowResize += new ObroVik.MSO.ADXHostWindow_EventHandler(this.OnExcelEventsWindowResize);
			this.adxExcelEvents.WindowActivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.OnExcelEventsWindowActivate);
			this.adxExcelEvents.WindowDeactivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.OnExcelEventsWindowDeactivate);
			this.adxExcelEvents.ProtectedViewWindowActivate += new ObroVik.MSO.ADXExcelProtectedViewWindowActivate_EventHandler(this.OnExcelEventsProtectedViewWindowActivate);
			this.adxExcelEvents.ProtectedViewWindowDeactivate += new ObroVik.MSO.ADXExcelProtectedViewWindowDeactivate_EventHandler(this.OnExcelEventsProtectedViewWindowDeactivate);
			this.adxExcelEvents.WorkbookAfterSave += new ObroVik.MSO.ADXExcelWorkbookAfterSave_EventHandler(this.OnExcelEventsWorkbookAfterSave);
			// 
			// adxRibbonTab
			// 
			this.adxRibbonTab.Caption = "Ixnenex Quick Tools";
			this.adxRibbonTab.Controls.Add(this.rgColumnAssistant);
			this.adxRibbonTab.Controls.Add(this.rgFilterBySelectedValues);
			this.adxRibbonTab.Controls.Add(this.rgDeleteBlank);
			this.adxRibbonTab.Controls.Add(this.rgRangeOperations);
			this.adxRibbonTab.Controls.Add(this.rgSelectionToClipboard);
			this.adxRibbonTab.Controls.Add(this.rgFormulaToValue);
			this.adxRibbonTab.Controls.Add(this.rgTheSameSelection);
			this.adxRibbonTab.Controls.Add(this.rgSelectedBy);
			this.adxRibbonTab.Controls.Add(this.rgPictureComments);
			this.adxRibbonTab.Controls.Add(this.rgAbout);
			this.adxRibbonTab.Id = "TabIxnenexQuickTools";
			this.adxRibbonTab.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonTab.Shared = true;
			this.adxRibbonTab.PropertyChanging += new ObroVik.MSO.ADXRibbonPropertyChanging_EventHandler(this.OnRibbonControlPropertyChanging);
			// 
			// rgColumnAssistant
			// 
			this.rgColumnAssistant.Caption = "Columns";
			this.rgColumnAssistant.Controls.Add(this.rbColumnAssistant);
			this.rgColumnAssistant.Id = "TabIxnenexQuickTools.GroupColumns";
			this.rgColumnAssistant.ImageList = this.imgGroup16x16;
			this.rgColumnAssistant.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgColumnAssistant.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbColumnAssistant
			// 
			this.rbColumnAssistant.Caption = "Column Manager";
			this.rbColumnAssistant.Id = "TabIxnenexQuickTools.GroupColumns.ButtonColumnManager";
			this.rbColumnAssistant.Image = 3;
			this.rbColumnAssistant.ImageList = this.imageList32;
			this.rbColumnAssistant.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbColumnAssistant.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbColumnAssistant.ScreenTip = "Column Manager";
			this.rbColumnAssistant.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbColumnAssistant.SuperTip = "Open the list of columns to navigate, auto fit or move them by drag-n-dropping.";
			this.rbColumnAssistant.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// imageList32
			// 
			this.imageList32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList32.ImageStream")));
			this.imageList32.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList32.Images.SetKeyName(0, "add_filter-32.png");
			this.imageList32.Images.SetKeyName(1, "cell_tracker-32.png");
			this.imageList32.Images.SetKeyName(2, "clear_filter-32.png");
			this.imageList32.Images.SetKeyName(3, "column_assistant-32.png");
			this.imageList32.Images.SetKeyName(4, "convert_to_value-32.png");
			this.imageList32.Images.SetKeyName(5, "key-32.png");
			this.imageList32.Images.SetKeyName(6, "lock_selection-32.png");
			this.imageList32.Images.SetKeyName(7, "picture_comment-32.png");
			this.imageList32.Images.SetKeyName(8, "to-absolute-32.png");
			this.imageList32.Images.SetKeyName(9, "to-relative-32.png");
			// 
			// imgGroup16x16
			// 
			this.imgGroup16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgGroup16x16.ImageStream")));
			this.imgGroup16x16.TransparentColor = System.Drawing.Color.Transparent;
			this.imgGroup16x16.Images.SetKeyName(0, "Clean 16x16.png");
			this.imgGroup16x16.Images.SetKeyName(1, "manage 16x16.png");
			this.imgGroup16x16.Images.SetKeyName(2, "filter 16x16.png");
			this.imgGroup16x16.Images.SetKeyName(3, "Calculate 16x16.png");
			this.imgGroup16x16.Images.SetKeyName(4, "Copy adress 16x16.png");
			this.imgGroup16x16.Images.SetKeyName(5, "Conver formulas 16x16.png");
			this.imgGroup16x16.Images.SetKeyName(6, "Comment 16x16.png");
			// 
			// rgFilterBySelectedValues
			// 
			this.rgFilterBySelectedValues.Caption = "Filter by";
			this.rgFilterBySelectedValues.Controls.Add(this.rbAdd);
			this.rgFilterBySelectedValues.Controls.Add(this.rbClearAll);
			this.rgFilterBySelectedValues.Id = "TabIxnenexQuickTools.GroupFilterby";
			this.rgFilterBySelectedValues.Image = 2;
			this.rgFilterBySelectedValues.ImageList = this.imgGroup16x16;
			this.rgFilterBySelectedValues.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgFilterBySelectedValues.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbAdd
			// 
			this.rbAdd.Caption = "Apply";
			this.rbAdd.Id = "TabIxnenexQuickTools.GroupFilterby.ButtonApply";
			this.rbAdd.Image = 0;
			this.rbAdd.ImageList = this.imageList32;
			this.rbAdd.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbAdd.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbAdd.ScreenTip = "Filter by Value";
			this.rbAdd.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbAdd.SuperTip = "Filter the table by the selected value";
			this.rbAdd.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbClearAll
			// 
			this.rbClearAll.Caption = "Clear";
			this.rbClearAll.Id = "TabIxnenexQuickTools.GroupFilterby.ButtonClear";
			this.rbClearAll.Image = 2;
			this.rbClearAll.ImageList = this.imageList32;
			this.rbClearAll.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbClearAll.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbClearAll.ScreenTip = "Clear";
			this.rbClearAll.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbClearAll.SuperTip = "Clear all filters.";
			this.rbClearAll.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rgDeleteBlank
			// 
			this.rgDeleteBlank.Caption = "Clean";
			this.rgDeleteBlank.Controls.Add(this.rbDeleteBlankRows);
			this.rgDeleteBlank.Controls.Add(this.rbDeleteBlankColumns);
			this.rgDeleteBlank.Controls.Add(this.rbDeleteEmptySheets);
			this.rgDeleteBlank.Id = "TabIxnenexQuickTools.GroupClean";
			this.rgDeleteBlank.Image = 0;
			this.rgDeleteBlank.ImageList = this.imgGroup16x16;
			this.rgDeleteBlank.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgDeleteBlank.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbDeleteBlankRows
			// 
			this.rbDeleteBlankRows.Caption = "Empty Rows";
			this.rbDeleteBlankRows.Id = "TabIxnenexQuickTools.GroupClean.ButtonEmptyRows";
			this.rbDeleteBlankRows.Image = 5;
			this.rbDeleteBlankRows.ImageList = this.imageList16;
			this.rbDeleteBlankRows.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbDeleteBlankRows.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbDeleteBlankRows.ScreenTip = "Delete Empty Rows";
			this.rbDeleteBlankRows.SuperTip = "Delete blank rows from the selection, table or worksheet.";
			this.rbDeleteBlankRows.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// imageList16
			// 
			this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
			this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList16.Images.SetKeyName(0, "about-16.png");
			this.imageList16.Images.SetKeyName(1, "apply-16.png");
			this.imageList16.Images.SetKeyName(2, "copy-16.png");
			this.imageList16.Images.SetKeyName(3, "delete_columns-16.png");
			this.imageList16.Images.SetKeyName(4, "delete_sheets-16.png");
			this.imageList16.Images.SetKeyName(5, "delete-rows-16.png");
			this.imageList16.Images.SetKeyName(6, "help-16.png");
			this.imageList16.Images.SetKeyName(7, "recently-16.png");
			this.imageList16.Images.SetKeyName(8, "support-16.png");
			// 
			// rbDeleteBlankColumns
			// 
			this.rbDeleteBlankColumns.Caption = "Empty Columns";
			this.rbDeleteBlankColumns.Id = "TabIxnenexQuickTools.GroupClean.ButtonEmptyColumns";
			this.rbDeleteBlankColumns.Image = 3;
			this.rbDeleteBlankColumns.ImageList = this.imageList16;
			this.rbDeleteBlankColumns.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbDeleteBlankColumns.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbDeleteBlankColumns.ScreenTip = "Delete Empty Columns";
			this.rbDeleteBlankColumns.SuperTip = "Delete blank columns from the selection, table or worksheet.";
			this.rbDeleteBlankColumns.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbDeleteEmptySheets
			// 
			this.rbDeleteEmptySheets.Caption = "Empty Sheets";
			this.rbDeleteEmptySheets.Id = "TabIxnenexQuickTools.GroupClean.ButtonEmptySheets";
			this.rbDeleteEmptySheets.Image = 4;
			this.rbDeleteEmptySheets.ImageList = this.imageList16;
			this.rbDeleteEmptySheets.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbDeleteEmptySheets.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbDeleteEmptySheets.ScreenTip = "Delete Empty Sheets";
			this.rbDeleteEmptySheets.SuperTip = "Delete empty worksheets from the current workbook.";
			this.rbDeleteEmptySheets.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rgRangeOperations
			// 
			this.rgRangeOperations.Caption = "Calculate";
			this.rgRangeOperations.CenterVertically = true;
			this.rgRangeOperations.Controls.Add(this.adxRibbonBox2);
			this.rgRangeOperations.Controls.Add(this.rbApply);
			this.rgRangeOperations.Controls.Add(this.rmRecentlyUsed);
			this.rgRangeOperations.Id = "TabIxnenexQuickTools.GroupCalculate";
			this.rgRangeOperations.Image = 3;
			this.rgRangeOperations.ImageList = this.imgGroup16x16;
			this.rgRangeOperations.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgRangeOperations.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// adxRibbonBox2
			// 
			this.adxRibbonBox2.Controls.Add(this.rdOperation);
			this.adxRibbonBox2.Controls.Add(this.reValue);
			this.adxRibbonBox2.Id = "TabIxnenexQuickTools.GroupCalculate.BoxOperation";
			this.adxRibbonBox2.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rdOperation
			// 
			this.rdOperation.Caption = "Operation";
			this.rdOperation.Id = "TabIxnenexQuickTools.GroupCalculate.DropDowOperation";
			this.rdOperation.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rdOperation.Items.Add(this.rbOperationItem1);
			this.rdOperation.Items.Add(this.rbOperationItem2);
			this.rdOperation.Items.Add(this.rbOperationItem3);
			this.rdOperation.Items.Add(this.rbOperationItem4);
			this.rdOperation.Items.Add(this.rbOperationItem5);
			this.rdOperation.Items.Add(this.rbOperationItem6);
			this.rdOperation.Items.Add(this.rbOperationItem7);
			this.rdOperation.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rdOperation.ScreenTip = "Operation";
			this.rdOperation.SelectedItemIndex = 0;
			this.rdOperation.ShowCaption = false;
			this.rdOperation.SizeString = "12";
			this.rdOperation.SuperTip = "Choose the operation.";
			this.rdOperation.OnAction += new ObroVik.MSO.ADXRibbonOnActionSelected_EventHandler(this.OnRibbonControlAction);
			this.rdOperation.PropertyChanging += new ObroVik.MSO.ADXRibbonPropertyChanging_EventHandler(this.OnRibbonControlPropertyChanging);
			// 
			// rbOperationItem1
			// 
			this.rbOperationItem1.Caption = "+";
			this.rbOperationItem1.Id = "adxRibbonItem_09d81329ef254e32bdca12f16f550c13";
			this.rbOperationItem1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbOperationItem1.ScreenTip = "Add";
			// 
			// rbOperationItem2
			// 
			this.rbOperationItem2.Caption = "-";
			this.rbOperationItem2.Id = "adxRibbonItem_306585ba20624d20a9598723b90ca0ad";
			this.rbOperationItem2.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbOperationItem2.ScreenTip = "Subtract";
			// 
			// rbOperationItem3
			// 
			this.rbOperationItem3.Caption = "*";
			this.rbOperationItem3.Id = "adxRibbonItem_bcb11e79a64647adb1f6f18feceefd92";
			this.rbOperationItem3.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbOperationItem3.ScreenTip = "Multiply";
			// 
			// rbOperationItem4
			// 
			this.rbOperationItem4.Caption = "/";
			this.rbOperationItem4.Id = "adxRibbonItem_511b359482b64908bdc78b1420b42d9e";
			this.rbOperationItem4.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbOperationItem4.ScreenTip = "Divide ";
			// 
			// rbOperationItem5
			// 
			this.rbOperationItem5.Caption = "%";
			this.rbOperationItem5.Id = "adxRibbonItem_0d765672b02c4c0ba314ce3a8bebd79a";
			this.rbOperationItem5.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbOperationItem5.ScreenTip = "Calculate percentage ";
			// 
			// rbOperationItem6
			// 
			this.rbOperationItem6.Caption = "+%";
			this.rbOperationItem6.Id = "adxRibbonItem_8ae6a175cbad480fa2994ef20996455d";
			this.rbOperationItem6.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbOperationItem6.ScreenTip = "Add percentage ";
			// 
			// rbOperationItem7
			// 
			this.rbOperationItem7.Caption = "-%";
			this.rbOperationItem7.Id = "adxRibbonItem_2297b043eed74b4aa4c4d2ea3e5b1016";
			this.rbOperationItem7.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbOperationItem7.ScreenTip = "Subtract percentage ";
			// 
			// reValue
			// 
			this.reValue.Caption = "Value";
			this.reValue.Id = "TabIxnenexQuickTools.GroupCalculate.EditBoxValue";
			this.reValue.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.reValue.MaxLength = 8;
			this.reValue.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.reValue.ScreenTip = "Value";
			this.reValue.ShowCaption = false;
			this.reValue.SizeString = "1234567890";
			this.reValue.SuperTip = "Enter a numeric value.";
			this.reValue.Text = "0";
			this.reValue.OnChange += new ObroVik.MSO.ADXRibbonOnActionChange_EventHandler(this.OnRibbonControlChange);
			this.reValue.PropertyChanging += new ObroVik.MSO.ADXRibbonPropertyChanging_EventHandler(this.OnRibbonControlPropertyChanging);
			// 
			// rbApply
			// 
			this.rbApply.Caption = "Calculate";
			this.rbApply.Id = "TabIxnenexQuickTools.GroupCalculate.ButtonApply";
			this.rbApply.Image = 1;
			this.rbApply.ImageList = this.imageList16;
			this.rbApply.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbApply.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbApply.ScreenTip = "Apply";
			this.rbApply.SuperTip = "Apply the operation to all numeric values in the selected range.";
			this.rbApply.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rmRecentlyUsed
			// 
			this.rmRecentlyUsed.Caption = "Apply Recent";
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed1);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed2);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed3);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed4);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed5);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed6);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed7);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed8);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed9);
			this.rmRecentlyUsed.Controls.Add(this.rbRecentlyUsed10);
			this.rmRecentlyUsed.Id = "TabIxnenexQuickTools.GroupCalculate.MenuApplyRecent";
			this.rmRecentlyUsed.Image = 7;
			this.rmRecentlyUsed.ImageList = this.imageList16;
			this.rmRecentlyUsed.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rmRecentlyUsed.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rmRecentlyUsed.ScreenTip = "Apply Recent";
			this.rmRecentlyUsed.SuperTip = "Choose a recent operation to apply it to the selected range.";
			this.rmRecentlyUsed.PropertyChanging += new ObroVik.MSO.ADXRibbonPropertyChanging_EventHandler(this.OnRibbonControlPropertyChanging);
			// 
			// rbRecentlyUsed1
			// 
			this.rbRecentlyUsed1.Caption = "2";
			this.rbRecentlyUsed1.Id = "adxRibbonButton_90ef06c620854f6bb26acf2808d2a162";
			this.rbRecentlyUsed1.Image = 1;
			this.rbRecentlyUsed1.ImageList = this.imageList16;
			this.rbRecentlyUsed1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed2
			// 
			this.rbRecentlyUsed2.Caption = "/23";
			this.rbRecentlyUsed2.Id = "adxRibbonButton_a3c3e10bb0a2410c8807299267e12f7e";
			this.rbRecentlyUsed2.Image = 1;
			this.rbRecentlyUsed2.ImageList = this.imageList16;
			this.rbRecentlyUsed2.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed2.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed2.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed3
			// 
			this.rbRecentlyUsed3.Caption = "%50";
			this.rbRecentlyUsed3.Id = "adxRibbonButton_155ecaa38d2a47278f2aba26436e39fa";
			this.rbRecentlyUsed3.Image = 1;
			this.rbRecentlyUsed3.ImageList = this.imageList16;
			this.rbRecentlyUsed3.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed3.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed3.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed4
			// 
			this.rbRecentlyUsed4.Caption = "%20";
			this.rbRecentlyUsed4.Id = "adxRibbonButton_ee7e148458684ae38127df44454bb107";
			this.rbRecentlyUsed4.Image = 1;
			this.rbRecentlyUsed4.ImageList = this.imageList16;
			this.rbRecentlyUsed4.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed4.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed4.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed5
			// 
			this.rbRecentlyUsed5.Caption = "-300";
			this.rbRecentlyUsed5.Id = "adxRibbonButton_54f35ea60123418c9bcfc3049f5215bd";
			this.rbRecentlyUsed5.Image = 1;
			this.rbRecentlyUsed5.ImageList = this.imageList16;
			this.rbRecentlyUsed5.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed5.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed5.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed6
			// 
			this.rbRecentlyUsed6.Caption = "+25";
			this.rbRecentlyUsed6.Id = "adxRibbonButton_b650a18929c8419fabc7f0acd0f0f3a3";
			this.rbRecentlyUsed6.Image = 1;
			this.rbRecentlyUsed6.ImageList = this.imageList16;
			this.rbRecentlyUsed6.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed6.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed6.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed7
			// 
			this.rbRecentlyUsed7.Caption = "-70";
			this.rbRecentlyUsed7.Id = "adxRibbonButton_b0b07c2f76e1408b8a4c3ef944a999cd";
			this.rbRecentlyUsed7.Image = 1;
			this.rbRecentlyUsed7.ImageList = this.imageList16;
			this.rbRecentlyUsed7.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed7.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed7.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed8
			// 
			this.rbRecentlyUsed8.Caption = "%15";
			this.rbRecentlyUsed8.Id = "adxRibbonButton_b3448f953f524d478578cb5e1ce9fdb6";
			this.rbRecentlyUsed8.Image = 1;
			this.rbRecentlyUsed8.ImageList = this.imageList16;
			this.rbRecentlyUsed8.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed8.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed8.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed9
			// 
			this.rbRecentlyUsed9.Caption = "+%5";
			this.rbRecentlyUsed9.Id = "adxRibbonButton_7539258c90b249d3b5d554575ff5f3f6";
			this.rbRecentlyUsed9.Image = 1;
			this.rbRecentlyUsed9.ImageList = this.imageList16;
			this.rbRecentlyUsed9.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed9.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed9.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbRecentlyUsed10
			// 
			this.rbRecentlyUsed10.Caption = "-%5";
			this.rbRecentlyUsed10.Id = "adxRibbonButton_f3d7a86d5c594250992eac66ecd515e4";
			this.rbRecentlyUsed10.Image = 1;
			this.rbRecentlyUsed10.ImageList = this.imageList16;
			this.rbRecentlyUsed10.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbRecentlyUsed10.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbRecentlyUsed10.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rgSelectionToClipboard
			// 
			this.rgSelectionToClipboard.Caption = "Copy Address";
			this.rgSelectionToClipboard.Controls.Add(this.rcbFullPath);
			this.rgSelectionToClipboard.Controls.Add(this.rcbRelativeReference);
			this.rgSelectionToClipboard.Controls.Add(this.adxRibbonBox3);
			this.rgSelectionToClipboard.Id = "TabIxnenexQuickTools.GroupCopyAddress";
			this.rgSelectionToClipboard.Image = 4;
			this.rgSelectionToClipboard.ImageList = this.imgGroup16x16;
			this.rgSelectionToClipboard.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgSelectionToClipboard.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rcbFullPath
			// 
			this.rcbFullPath.Caption = "External Reference";
			this.rcbFullPath.Id = "TabIxnenexQuickTools.GroupCopyAddress.CheckBoxExternalReference";
			this.rcbFullPath.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rcbFullPath.ScreenTip = "External reference";
			this.rcbFullPath.SuperTip = "Select this option to copy cell/range address with the workbook and worksheet na" +
				"mes.";
			this.rcbFullPath.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rcbRelativeReference
			// 
			this.rcbRelativeReference.Caption = "Absolute Reference";
			this.rcbRelativeReference.Id = "TabIxnenexQuickTools.GroupCopyAddress.CheckBoxAbsoluteReference";
			this.rcbRelativeReference.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rcbRelativeReference.ScreenTip = "Absolute Reference";
			this.rcbRelativeReference.SuperTip = "Select this option to copy cell/range address in absolute row and column style.";
			this.rcbRelativeReference.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// adxRibbonBox3
			// 
			this.adxRibbonBox3.Controls.Add(this.rbCopy);
			this.adxRibbonBox3.Controls.Add(this.rbPaste);
			this.adxRibbonBox3.Id = "TabIxnenexQuickTools.GroupCopyAddress.BoxAddresstoClipboard";
			this.adxRibbonBox3.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbCopy
			// 
			this.rbCopy.Caption = "Address to Clipboard";
			this.rbCopy.Description = "Copy the selection address and put it on the Clipboard";
			this.rbCopy.Id = "TabIxnenexQuickTools.GroupCopyAddress.ButtonAddresstoClipboard";
			this.rbCopy.Image = 2;
			this.rbCopy.ImageList = this.imageList16;
			this.rbCopy.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbCopy.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbCopy.ScreenTip = "Copy";
			this.rbCopy.SuperTip = "Copy the address of the selected cell(s) to the Clipboard.";
			this.rbCopy.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbPaste
			// 
			this.rbPaste.Caption = "Paste";
			this.rbPaste.Id = "adxRibbonButton_87bd1ed7794940268f43cedc866eb863";
			this.rbPaste.IdMso = "Paste";
			this.rbPaste.ImageMso = "Paste";
			this.rbPaste.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbPaste.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbPaste.Visible = false;
			// 
			// rgFormulaToValue
			// 
			this.rgFormulaToValue.Caption = "Convert Formulas";
			this.rgFormulaToValue.Controls.Add(this.rbConvertToValue);
			this.rgFormulaToValue.Controls.Add(this.rbAllToRelative);
			this.rgFormulaToValue.Controls.Add(this.rbAllToAbsolute);
			this.rgFormulaToValue.Controls.Add(this.adxRibbonSeparator1);
			this.rgFormulaToValue.Controls.Add(this.rbUseTracker);
			this.rgFormulaToValue.Id = "TabIxnenexQuickTools.GroupConvertFormulas";
			this.rgFormulaToValue.Image = 5;
			this.rgFormulaToValue.ImageList = this.imgGroup16x16;
			this.rgFormulaToValue.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgFormulaToValue.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbConvertToValue
			// 
			this.rbConvertToValue.Caption = "To Value";
			this.rbConvertToValue.Id = "TabIxnenexQuickTools.GroupConvertFormulas.ButtonToValue";
			this.rbConvertToValue.Image = 4;
			this.rbConvertToValue.ImageList = this.imageList32;
			this.rbConvertToValue.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbConvertToValue.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbConvertToValue.ScreenTip = "Convert to Value";
			this.rbConvertToValue.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbConvertToValue.SuperTip = "Convert formulas in the selected range to values.";
			this.rbConvertToValue.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbAllToRelative
			// 
			this.rbAllToRelative.Caption = "To Relative";
			this.rbAllToRelative.Id = "TabIxnenexQuickTools.GroupConvertFormulas.ButtonToRelative";
			this.rbAllToRelative.Image = 9;
			this.rbAllToRelative.ImageList = this.imageList32;
			this.rbAllToRelative.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbAllToRelative.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbAllToRelative.ScreenTip = "All to Relative";
			this.rbAllToRelative.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbAllToRelative.SuperTip = "Convert all formula references in the selected range to relative.";
			this.rbAllToRelative.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbAllToAbsolute
			// 
			this.rbAllToAbsolute.Caption = "To Absolute";
			this.rbAllToAbsolute.Id = "TabIxnenexQuickTools.GroupConvertFormulas.ButtonToAbsolute";
			this.rbAllToAbsolute.Image = 8;
			this.rbAllToAbsolute.ImageList = this.imageList32;
			this.rbAllToAbsolute.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbAllToAbsolute.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbAllToAbsolute.ScreenTip = "All to Absolute";
			this.rbAllToAbsolute.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbAllToAbsolute.SuperTip = "Convert all formula references in the selected range to absolute.";
			this.rbAllToAbsolute.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// adxRibbonSeparator1
			// 
			this.adxRibbonSeparator1.Id = "TabIxnenexQuickTools.GroupConvertFormulas.SeparatorConvertFormulas";
			this.adxRibbonSeparator1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonSeparator1.Visible = false;
			// 
			// rbUseTracker
			// 
			this.rbUseTracker.Caption = "Track Cells";
			this.rbUseTracker.Id = "TabIxnenexQuickTools.GroupConvertFormulas.ButtonTrackCells";
			this.rbUseTracker.Image = 1;
			this.rbUseTracker.ImageList = this.imageList32;
			this.rbUseTracker.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbUseTracker.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbUseTracker.ScreenTip = "Track Cells";
			this.rbUseTracker.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbUseTracker.SuperTip = "Turn on/off cell tracking. Hover your mouse cursor over cells and press SHIFT to " +
				"see their values and formulas.";
			this.rbUseTracker.ToggleButton = true;
			this.rbUseTracker.Visible = false;
			this.rbUseTracker.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			this.rbUseTracker.PropertyChanging += new ObroVik.MSO.ADXRibbonPropertyChanging_EventHandler(this.OnRibbonControlPropertyChanging);
			// 
			// rgTheSameSelection
			// 
			this.rgTheSameSelection.Caption = "Manage";
			this.rgTheSameSelection.Controls.Add(this.rbUseTheSameSelection);
			this.rgTheSameSelection.Id = "TabIxnenexQuickTools.GroupManage";
			this.rgTheSameSelection.Image = 1;
			this.rgTheSameSelection.ImageList = this.imgGroup16x16;
			this.rgTheSameSelection.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgTheSameSelection.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbUseTheSameSelection
			// 
			this.rbUseTheSameSelection.Caption = "Sync Selection";
			this.rbUseTheSameSelection.Id = "TabIxnenexQuickTools.GroupManage.ButtonSyncSelection";
			this.rbUseTheSameSelection.Image = 6;
			this.rbUseTheSameSelection.ImageList = this.imageList32;
			this.rbUseTheSameSelection.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbUseTheSameSelection.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbUseTheSameSelection.ScreenTip = "Sync Selection";
			this.rbUseTheSameSelection.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbUseTheSameSelection.SuperTip = "Keep the same selection when switching to other sheets";
			this.rbUseTheSameSelection.ToggleButton = true;
			this.rbUseTheSameSelection.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rgSelectedBy
			// 
			this.rgSelectedBy.Caption = "Select By";
			this.rgSelectedBy.Controls.Add(this.rbSelectBy);
			this.rgSelectedBy.Id = "TabIxnenexQuickTools.GroupSelectBy";
			this.rgSelectedBy.ImageList = this.imgGroup16x16;
			this.rgSelectedBy.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgSelectedBy.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rgSelectedBy.Visible = false;
			// 
			// rbSelectBy
			// 
			this.rbSelectBy.Caption = "Select By";
			this.rbSelectBy.Id = "TabIxnenexQuickTools.GroupSelectBy.ButtonSelectBy";
			this.rbSelectBy.Image = 6;
			this.rbSelectBy.ImageList = this.imageList32;
			this.rbSelectBy.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbSelectBy.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbSelectBy.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbSelectBy.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rgPictureComments
			// 
			this.rgPictureComments.Caption = "Comment";
			this.rgPictureComments.Controls.Add(this.rbAddComment);
			this.rgPictureComments.Controls.Add(this.adxRibbonGallery1);
			this.rgPictureComments.Id = "TabIxnenexQuickTools.GroupComment";
			this.rgPictureComments.Image = 6;
			this.rgPictureComments.ImageList = this.imgGroup16x16;
			this.rgPictureComments.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgPictureComments.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbAddComment
			// 
			this.rbAddComment.Caption = "Insert Picture";
			this.rbAddComment.Id = "TabIxnenexQuickTools.GroupComment.ButtonInsertPicture";
			this.rbAddComment.Image = 7;
			this.rbAddComment.ImageList = this.imageList32;
			this.rbAddComment.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbAddComment.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbAddComment.ScreenTip = "Insert Picture";
			this.rbAddComment.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbAddComment.SuperTip = "Insert a picture into the selected cell as a comment.";
			this.rbAddComment.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// adxRibbonGallery1
			// 
			this.adxRibbonGallery1.Caption = "Change Shape";
			this.adxRibbonGallery1.Id = "TabIxnenexQuickTools.GroupComment.GalleryChangeShape";
			this.adxRibbonGallery1.IdMso = "ShapeChangeShapeGallery";
			this.adxRibbonGallery1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonGallery1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonGallery1.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			// 
			// rgAbout
			// 
			this.rgAbout.Caption = "About";
			this.rgAbout.Controls.Add(this.rbHelp);
			this.rgAbout.Controls.Add(this.rbAbout);
			this.rgAbout.Controls.Add(this.rbSupport);
			this.rgAbout.Controls.Add(this.rbActivate);
			this.rgAbout.Id = "TabIxnenexQuickTools.GroupAbout";
			this.rgAbout.ImageList = this.imgGroup16x16;
			this.rgAbout.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgAbout.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbHelp
			// 
			this.rbHelp.Caption = "Help";
			this.rbHelp.Id = "TabIxnenexQuickTools.GroupAbout.ButtonHelp";
			this.rbHelp.Image = 6;
			this.rbHelp.ImageList = this.imageList16;
			this.rbHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbHelp.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbHelp.ScreenTip = "Help";
			this.rbHelp.SuperTip = "Open Ixnenex.com Quick Tools help file.";
			this.rbHelp.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbAbout
			// 
			this.rbAbout.Caption = "About";
			this.rbAbout.Id = "TabIxnenexQuickTools.GroupAbout.ButtonAbout";
			this.rbAbout.Image = 0;
			this.rbAbout.ImageList = this.imageList16;
			this.rbAbout.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbAbout.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbAbout.ScreenTip = "About";
			this.rbAbout.SuperTip = "See Ixnenex.com Quick Tools version details.";
			this.rbAbout.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbSupport
			// 
			this.rbSupport.Caption = "Support";
			this.rbSupport.Id = "TabIxnenexQuickTools.GroupAbout.ButtonSupport";
			this.rbSupport.Image = 8;
			this.rbSupport.ImageList = this.imageList16;
			this.rbSupport.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbSupport.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbSupport.ScreenTip = "Support";
			this.rbSupport.SuperTip = "Write an e-mail to support.";
			this.rbSupport.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbActivate
			// 
			this.rbActivate.Caption = "Activate";
			this.rbActivate.Id = "TabIxnenexQuickTools.GroupAbout.ButtonActivate";
			this.rbActivate.Image = 5;
			this.rbActivate.ImageList = this.imageList32;
			this.rbActivate.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbActivate.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbActivate.ScreenTip = "Activate";
			this.rbActivate.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbActivate.SuperTip = "Activate Ixnenex.com Quick Tools.";
			this.rbActivate.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// imgGroup24x24
			// 
			this.imgGroup24x24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgGroup24x24.ImageStream")));
			this.imgGroup24x24.TransparentColor = System.Drawing.Color.Transparent;
			this.imgGroup24x24.Images.SetKeyName(0, "Clean 24x24.png");
			this.imgGroup24x24.Images.SetKeyName(1, "manage 24x24.png");
			this.imgGroup24x24.Images.SetKeyName(2, "filter 24x24.png");
			this.imgGroup24x24.Images.SetKeyName(3, "CalculateGr 24x24.png");
			this.imgGroup24x24.Images.SetKeyName(4, "Copy adress 24x24.png");
			this.imgGroup24x24.Images.SetKeyName(5, "Conver formulas 24x24.png");
			this.imgGroup24x24.Images.SetKeyName(6, "Comment 24x24.png");
			// 
			// rgDeleteBlank1
			// 
			this.rgDeleteBlank1.Caption = "Clean";
			this.rgDeleteBlank1.Controls.Add(this.adxRibbonSeparator2);
			this.rgDeleteBlank1.Controls.Add(this.rbDeleteBlankRows1);
			this.rgDeleteBlank1.Controls.Add(this.rbDeleteBlankColumns1);
			this.rgDeleteBlank1.Controls.Add(this.rbDeleteEmptySheets1);
			this.rgDeleteBlank1.Id = "TabIxnenex.GroupClean";
			this.rgDeleteBlank1.Image = 0;
			this.rgDeleteBlank1.ImageList = this.imgGroup16x16;
			this.rgDeleteBlank1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgDeleteBlank1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// adxRibbonSeparator2
			// 
			this.adxRibbonSeparator2.Id = "TabIxnenex.GroupClean.SeparatorDeleteBlanks";
			this.adxRibbonSeparator2.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbDeleteBlankRows1
			// 
			this.rbDeleteBlankRows1.Caption = "Empty Rows";
			this.rbDeleteBlankRows1.Id = "TabIxnenex.GroupClean.ButtonEmptyRows";
			this.rbDeleteBlankRows1.Image = 5;
			this.rbDeleteBlankRows1.ImageList = this.imageList16;
			this.rbDeleteBlankRows1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbDeleteBlankRows1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbDeleteBlankRows1.ScreenTip = "Delete Empty Rows";
			this.rbDeleteBlankRows1.SuperTip = "Delete blank rows from the selection, table or worksheet.";
			this.rbDeleteBlankRows1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbDeleteBlankColumns1
			// 
			this.rbDeleteBlankColumns1.Caption = "Empty Columns";
			this.rbDeleteBlankColumns1.Id = "TabIxnenex.GroupClean.ButtonEmptyColumns";
			this.rbDeleteBlankColumns1.Image = 3;
			this.rbDeleteBlankColumns1.ImageList = this.imageList16;
			this.rbDeleteBlankColumns1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbDeleteBlankColumns1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbDeleteBlankColumns1.ScreenTip = "Delete Empty Columns";
			this.rbDeleteBlankColumns1.SuperTip = "Delete blank columns from the selection, table or worksheet.";
			this.rbDeleteBlankColumns1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rbDeleteEmptySheets1
			// 
			this.rbDeleteEmptySheets1.Caption = "Empty Sheets";
			this.rbDeleteEmptySheets1.Id = "TabIxnenex.GroupClean.ButtonEmptySheets";
			this.rbDeleteEmptySheets1.Image = 4;
			this.rbDeleteEmptySheets1.ImageList = this.imageList16;
			this.rbDeleteEmptySheets1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbDeleteEmptySheets1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbDeleteEmptySheets1.ScreenTip = "Delete Empty Sheets";
			this.rbDeleteEmptySheets1.SuperTip = "Delete empty worksheets from the current workbook.";
			this.rbDeleteEmptySheets1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// rgTheSameSelection1
			// 
			this.rgTheSameSelection1.Caption = "Manage";
			this.rgTheSameSelection1.Controls.Add(this.rbUseTheSameSelection1);
			this.rgTheSameSelection1.Id = "TabIxnenexToolbox.GroupManage";
			this.rgTheSameSelection1.Image = 1;
			this.rgTheSameSelection1.ImageList = this.imgGroup16x16;
			this.rgTheSameSelection1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rgTheSameSelection1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// rbUseTheSameSelection1
			// 
			this.rbUseTheSameSelection1.Caption = "Sync Selection";
			this.rbUseTheSameSelection1.Id = "TabIxnenexToolbox.GroupManage.ButtonSyncSelection";
			this.rbUseTheSameSelection1.Image = 6;
			this.rbUseTheSameSelection1.ImageList = this.imageList32;
			this.rbUseTheSameSelection1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.rbUseTheSameSelection1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.rbUseTheSameSelection1.ScreenTip = "Sync Selection";
			this.rbUseTheSameSelection1.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
			this.rbUseTheSameSelection1.SuperTip = "Keep the same selection when switching to other sheets";
			this.rbUseTheSameSelection1.ToggleButton = true;
			this.rbUseTheSameSelection1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
			// 
			// adxCommandBar
			// 
			this.adxCommandBar.CommandBarName = "IxneNex.com Quick Tools";
			this.adxCommandBar.CommandBarTag = "fc921293-35db-489c-8bca-cb30998b2e65";
			this.adxCommandBar.Controls.Add(this.cbColumnAssistant);
			this.adxCommandBar.Controls.Add(this.cbAdd);
			this.adxCommandBar.Controls.Add(this.cbClearAll);
			this.adxCommandBar.Controls.Add(this.cbDeleteBlankRows);
			this.adxCommandBar.Controls.Add(this.cbDeleteBlankColumns);
			this.adxCommandBar.Controls.Add(this.cbDeleteEmptySheets);
			this.adxCommandBar.Controls.Add(this.cdOperation);
			this.adxCommandBar.Controls.Add(this.ceValue);
			this.adxCommandBar.Controls.Add(this.cbApply);
			this.adxCommandBar.Controls.Add(this.cmRecentlyUsed);
			this.adxCommandBar.Controls.Add(this.cbCopy);
			this.adxCommandBar.Controls.Add(this.cbConvertToValue);
			this.adxCommandBar.Controls.Add(this.cbAllToRelative);
			this.adxCommandBar.Controls.Add(this.cbAllToAbsolute);
			this.adxCommandBar.Controls.Add(this.cbUseTracker);
			this.adxCommandBar.Controls.Add(this.cbUseTheSameSelection);
			this.adxCommandBar.Controls.Add(this.cbAddPictureComment);
			this.adxCommandBar.Controls.Add(this.cbHelp);
			this.adxCommandBar.Controls.Add(this.cbAbout);
			this.adxCommandBar.Controls.Add(this.cbSupport);
			this.adxCommandBar.Controls.Add(this.cbActivate);
			this.adxCommandBar.Description = "IxneNex.com Quick Tools for Microsoft Excel";
			this.adxCommandBar.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
			this.adxCommandBar.Temporary = true;
			this.adxCommandBar.UpdateCounter = 130;
			// 
			// cbColumnAssistant
			// 
			this.cbColumnAssistant.BeginGroup = true;
			this.cbColumnAssistant.Caption = "Column Manager";
			this.cbColumnAssistant.ControlTag = "351233ce-4601-408a-9bfb-1bc1ba70aec2";
			this.cbColumnAssistant.Image = 13;
			this.cbColumnAssistant.ImageList = this.imageList16m;
			this.cbColumnAssistant.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbColumnAssistant.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbColumnAssistant.Temporary = true;
			this.cbColumnAssistant.TooltipText = "Open the list of columns to navigate, auto fit or move them by drag-n-dropping.";
			this.cbColumnAssistant.UpdateCounter = 15;
			this.cbColumnAssistant.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// imageList16m
			// 
			this.imageList16m.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16m.ImageStream")));
			this.imageList16m.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList16m.Images.SetKeyName(0, "about-16.bmp");
			this.imageList16m.Images.SetKeyName(1, "apply-16.bmp");
			this.imageList16m.Images.SetKeyName(2, "copy-16.bmp");
			this.imageList16m.Images.SetKeyName(3, "delete_columns-16.bmp");
			this.imageList16m.Images.SetKeyName(4, "delete_sheets-16.bmp");
			this.imageList16m.Images.SetKeyName(5, "delete-rows-16.bmp");
			this.imageList16m.Images.SetKeyName(6, "help-16.bmp");
			this.imageList16m.Images.SetKeyName(7, "recently-16.bmp");
			this.imageList16m.Images.SetKeyName(8, "support-16.bmp");
			this.imageList16m.Images.SetKeyName(9, "convert_to_value-16.bmp");
			this.imageList16m.Images.SetKeyName(10, "key-16.bmp");
			this.imageList16m.Images.SetKeyName(11, "add_clear_filter-16.bmp");
			this.imageList16m.Images.SetKeyName(12, "clear_filter-16.bmp");
			this.imageList16m.Images.SetKeyName(13, "column_assistant-16.bmp");
			this.imageList16m.Images.SetKeyName(14, "lock_selection-16.bmp");
			this.imageList16m.Images.SetKeyName(15, "cell_tracker-16.bmp");
			this.imageList16m.Images.SetKeyName(16, "to-absolute-16.bmp");
			this.imageList16m.Images.SetKeyName(17, "to-relative-16.bmp");
			this.imageList16m.Images.SetKeyName(18, "picture_comment-16.bmp");
			// 
			// cbAdd
			// 
			this.cbAdd.BeginGroup = true;
			this.cbAdd.Caption = "Apply Filter";
			this.cbAdd.ControlTag = "0e64286a-ba9d-4c39-8681-b587a5162850";
			this.cbAdd.Image = 11;
			this.cbAdd.ImageList = this.imageList16m;
			this.cbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbAdd.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbAdd.Temporary = true;
			this.cbAdd.TooltipText = "Filter the table by the selected value and quickly extract the necessary records." +
				"";
			this.cbAdd.UpdateCounter = 14;
			this.cbAdd.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbClearAll
			// 
			this.cbClearAll.Caption = "Clear Filter";
			this.cbClearAll.ControlTag = "d30fdd31-884b-4f6d-a5bb-743a7a204034";
			this.cbClearAll.Image = 12;
			this.cbClearAll.ImageList = this.imageList16m;
			this.cbClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbClearAll.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbClearAll.Temporary = true;
			this.cbClearAll.TooltipText = "Clear all filters.";
			this.cbClearAll.UpdateCounter = 12;
			this.cbClearAll.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbDeleteBlankRows
			// 
			this.cbDeleteBlankRows.BeginGroup = true;
			this.cbDeleteBlankRows.Caption = "Delete Empty Rows";
			this.cbDeleteBlankRows.ControlTag = "e9e1f8fc-310c-4036-8008-232cf59d7e50";
			this.cbDeleteBlankRows.Image = 5;
			this.cbDeleteBlankRows.ImageList = this.imageList16m;
			this.cbDeleteBlankRows.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbDeleteBlankRows.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbDeleteBlankRows.Temporary = true;
			this.cbDeleteBlankRows.TooltipText = "Delete blank rows from the selection, table or worksheet.";
			this.cbDeleteBlankRows.UpdateCounter = 17;
			this.cbDeleteBlankRows.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbDeleteBlankColumns
			// 
			this.cbDeleteBlankColumns.Caption = "Delete Empty Columns";
			this.cbDeleteBlankColumns.ControlTag = "95c611a4-4e90-45a4-aa1b-18a4ce288c84";
			this.cbDeleteBlankColumns.Image = 3;
			this.cbDeleteBlankColumns.ImageList = this.imageList16m;
			this.cbDeleteBlankColumns.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbDeleteBlankColumns.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbDeleteBlankColumns.Temporary = true;
			this.cbDeleteBlankColumns.TooltipText = "Delete blank columns from the selection, table or worksheet.";
			this.cbDeleteBlankColumns.UpdateCounter = 16;
			this.cbDeleteBlankColumns.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbDeleteEmptySheets
			// 
			this.cbDeleteEmptySheets.Caption = "Delete Empty Sheets";
			this.cbDeleteEmptySheets.ControlTag = "898acc21-7417-4038-b538-852931cf22e4";
			this.cbDeleteEmptySheets.Image = 4;
			this.cbDeleteEmptySheets.ImageList = this.imageList16m;
			this.cbDeleteEmptySheets.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbDeleteEmptySheets.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbDeleteEmptySheets.Temporary = true;
			this.cbDeleteEmptySheets.TooltipText = "Delete empty worksheets from the current workbook.";
			this.cbDeleteEmptySheets.UpdateCounter = 15;
			this.cbDeleteEmptySheets.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cdOperation
			// 
			this.cdOperation.BeginGroup = true;
			this.cdOperation.Caption = "Operation";
			this.cdOperation.ControlTag = "ae1cd7ec-70f1-4cf0-8841-e983b4489c32";
			this.cdOperation.Items.AddRange(new string[] {
            "+",
            "-",
            "*",
            "/",
            "%",
            "+%",
            "-%"});
			this.cdOperation.Style = ObroVik.MSO.ADXMsoComboStyle.adxMsoComboLabel;
			this.cdOperation.Temporary = true;
			this.cdOperation.TooltipText = "Choose the operation.";
			this.cdOperation.UpdateCounter = 26;
			this.cdOperation.Width = 100;
			this.cdOperation.Change += new ObroVik.MSO.ADXChange_EventHandler(this.OnCommandBarControlChange);
			// 
			// ceValue
			// 
			this.ceValue.Caption = "Value";
			this.ceValue.ControlTag = "bb051ab7-6573-48dd-9ef0-14595f300d56";
			this.ceValue.Temporary = true;
			this.ceValue.Text = "0";
			this.ceValue.TooltipText = "Enter a numeric value and press Enter.";
			this.ceValue.UpdateCounter = 26;
			this.ceValue.Width = 70;
			this.ceValue.Change += new ObroVik.MSO.ADXChange_EventHandler(this.OnCommandBarControlChange);
			// 
			// cbApply
			// 
			this.cbApply.Caption = "Apply";
			this.cbApply.ControlTag = "5cc01ecb-8398-49a0-a675-0952e9f170e1";
			this.cbApply.Image = 1;
			this.cbApply.ImageList = this.imageList16m;
			this.cbApply.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbApply.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbApply.Temporary = true;
			this.cbApply.TooltipText = "Apply the operation to all numeric values in the selected range.";
			this.cbApply.UpdateCounter = 13;
			this.cbApply.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cmRecentlyUsed
			// 
			this.cmRecentlyUsed.Caption = "Apply Recent";
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed1);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed2);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed3);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed4);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed5);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed6);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed7);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed8);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed9);
			this.cmRecentlyUsed.Controls.Add(this.cbRecentlyUsed10);
			this.cmRecentlyUsed.ControlTag = "caab01fc-2ea1-4296-bfd1-465b143a62a2";
			this.cmRecentlyUsed.Temporary = true;
			this.cmRecentlyUsed.TooltipText = "Select a recent operation to apply it to the selected range.";
			this.cmRecentlyUsed.UpdateCounter = 7;
			// 
			// cbRecentlyUsed1
			// 
			this.cbRecentlyUsed1.Caption = "+ 10";
			this.cbRecentlyUsed1.ControlTag = "e04db458-aaac-426c-96e7-80a65ad48365";
			this.cbRecentlyUsed1.Image = 1;
			this.cbRecentlyUsed1.ImageList = this.imageList16m;
			this.cbRecentlyUsed1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed1.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed1.Temporary = true;
			this.cbRecentlyUsed1.UpdateCounter = 11;
			this.cbRecentlyUsed1.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed2
			// 
			this.cbRecentlyUsed2.Caption = "+ 20";
			this.cbRecentlyUsed2.ControlTag = "4fb070c5-01c2-4296-8458-776c1f501cdc";
			this.cbRecentlyUsed2.Image = 1;
			this.cbRecentlyUsed2.ImageList = this.imageList16m;
			this.cbRecentlyUsed2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed2.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed2.Temporary = true;
			this.cbRecentlyUsed2.UpdateCounter = 10;
			this.cbRecentlyUsed2.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed3
			// 
			this.cbRecentlyUsed3.Caption = "- 10";
			this.cbRecentlyUsed3.ControlTag = "645c2a31-dee8-4c6a-960a-da115e499325";
			this.cbRecentlyUsed3.Image = 1;
			this.cbRecentlyUsed3.ImageList = this.imageList16m;
			this.cbRecentlyUsed3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed3.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed3.Temporary = true;
			this.cbRecentlyUsed3.UpdateCounter = 10;
			this.cbRecentlyUsed3.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed4
			// 
			this.cbRecentlyUsed4.Caption = "* 5";
			this.cbRecentlyUsed4.ControlTag = "90b9f97c-0039-43ee-97f8-5d34d9fe0c89";
			this.cbRecentlyUsed4.Image = 1;
			this.cbRecentlyUsed4.ImageList = this.imageList16m;
			this.cbRecentlyUsed4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed4.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed4.Temporary = true;
			this.cbRecentlyUsed4.UpdateCounter = 11;
			this.cbRecentlyUsed4.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed5
			// 
			this.cbRecentlyUsed5.Caption = "/ 100";
			this.cbRecentlyUsed5.ControlTag = "9d07fc7b-4085-4124-bb0f-8d7cb829d91a";
			this.cbRecentlyUsed5.Image = 1;
			this.cbRecentlyUsed5.ImageList = this.imageList16m;
			this.cbRecentlyUsed5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed5.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed5.Temporary = true;
			this.cbRecentlyUsed5.UpdateCounter = 11;
			this.cbRecentlyUsed5.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed6
			// 
			this.cbRecentlyUsed6.Caption = "* 3";
			this.cbRecentlyUsed6.ControlTag = "cf0f437d-8458-4798-86c5-1dfd5dddd002";
			this.cbRecentlyUsed6.Image = 1;
			this.cbRecentlyUsed6.ImageList = this.imageList16m;
			this.cbRecentlyUsed6.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed6.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed6.Temporary = true;
			this.cbRecentlyUsed6.UpdateCounter = 10;
			this.cbRecentlyUsed6.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed7
			// 
			this.cbRecentlyUsed7.Caption = "% 5";
			this.cbRecentlyUsed7.ControlTag = "7a26039f-aa6c-4437-ab0c-7ffe2a61c172";
			this.cbRecentlyUsed7.Image = 1;
			this.cbRecentlyUsed7.ImageList = this.imageList16m;
			this.cbRecentlyUsed7.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed7.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed7.Temporary = true;
			this.cbRecentlyUsed7.UpdateCounter = 10;
			this.cbRecentlyUsed7.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed8
			// 
			this.cbRecentlyUsed8.Caption = "+% 55";
			this.cbRecentlyUsed8.ControlTag = "13b880a4-d545-4633-b525-00dbbc31d2dc";
			this.cbRecentlyUsed8.Image = 1;
			this.cbRecentlyUsed8.ImageList = this.imageList16m;
			this.cbRecentlyUsed8.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed8.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed8.Temporary = true;
			this.cbRecentlyUsed8.UpdateCounter = 10;
			this.cbRecentlyUsed8.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed9
			// 
			this.cbRecentlyUsed9.Caption = "-% 10";
			this.cbRecentlyUsed9.ControlTag = "52442e18-ee98-495b-9a15-8222ebb939a2";
			this.cbRecentlyUsed9.Image = 1;
			this.cbRecentlyUsed9.ImageList = this.imageList16m;
			this.cbRecentlyUsed9.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed9.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed9.Temporary = true;
			this.cbRecentlyUsed9.UpdateCounter = 10;
			this.cbRecentlyUsed9.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbRecentlyUsed10
			// 
			this.cbRecentlyUsed10.Caption = "+ 100500";
			this.cbRecentlyUsed10.ControlTag = "522665c8-1cff-4de3-87e1-a002c784a168";
			this.cbRecentlyUsed10.Image = 1;
			this.cbRecentlyUsed10.ImageList = this.imageList16m;
			this.cbRecentlyUsed10.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRecentlyUsed10.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.cbRecentlyUsed10.Temporary = true;
			this.cbRecentlyUsed10.UpdateCounter = 10;
			this.cbRecentlyUsed10.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbCopy
			// 
			this.cbCopy.BeginGroup = true;
			this.cbCopy.Caption = "Copy";
			this.cbCopy.ControlTag = "f0319443-a027-40a9-b6c9-0b26eef14a8f";
			this.cbCopy.DescriptionText = "Copy the selection address and put it on the Clipboard";
			this.cbCopy.Image = 2;
			this.cbCopy.ImageList = this.imageList16m;
			this.cbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbCopy.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbCopy.Temporary = true;
			this.cbCopy.TooltipText = "Copy the address of the selected cell(s) to the Clipboard.";
			this.cbCopy.UpdateCounter = 23;
			this.cbCopy.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbConvertToValue
			// 
			this.cbConvertToValue.BeginGroup = true;
			this.cbConvertToValue.Caption = "Convert to Value";
			this.cbConvertToValue.ControlTag = "ff36f838-3d66-4f1f-97df-a2c5fb178660";
			this.cbConvertToValue.Image = 9;
			this.cbConvertToValue.ImageList = this.imageList16m;
			this.cbConvertToValue.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbConvertToValue.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbConvertToValue.Temporary = true;
			this.cbConvertToValue.TooltipText = "Convert formulas in the selected range to values.";
			this.cbConvertToValue.UpdateCounter = 15;
			this.cbConvertToValue.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbAllToRelative
			// 
			this.cbAllToRelative.Caption = "All to Relative";
			this.cbAllToRelative.ControlTag = "894592f4-adf4-4add-bbc4-857035c67bc8";
			this.cbAllToRelative.Image = 17;
			this.cbAllToRelative.ImageList = this.imageList16m;
			this.cbAllToRelative.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbAllToRelative.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbAllToRelative.Temporary = true;
			this.cbAllToRelative.TooltipText = "Convert all formula references in the selected range to relative.";
			this.cbAllToRelative.UpdateCounter = 15;
			this.cbAllToRelative.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbAllToAbsolute
			// 
			this.cbAllToAbsolute.Caption = "All to Absolute";
			this.cbAllToAbsolute.ControlTag = "1feb7e57-e825-41ac-958b-89ab06c30679";
			this.cbAllToAbsolute.Image = 16;
			this.cbAllToAbsolute.ImageList = this.imageList16m;
			this.cbAllToAbsolute.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbAllToAbsolute.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbAllToAbsolute.Temporary = true;
			this.cbAllToAbsolute.TooltipText = "Convert all formula references in the selected range to absolute.";
			this.cbAllToAbsolute.UpdateCounter = 15;
			this.cbAllToAbsolute.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbUseTracker
			// 
			this.cbUseTracker.BeginGroup = true;
			this.cbUseTracker.Caption = "Track cells";
			this.cbUseTracker.ControlTag = "41489e6e-8b82-4c15-9beb-8bfc105429ad";
			this.cbUseTracker.Image = 15;
			this.cbUseTracker.ImageList = this.imageList16m;
			this.cbUseTracker.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbUseTracker.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbUseTracker.Temporary = true;
			this.cbUseTracker.TooltipText = "Turn on/off cell tracking. Hover your mouse cursor over cells and press SHIFT to " +
				"see their values and formulas.";
			this.cbUseTracker.UpdateCounter = 16;
			this.cbUseTracker.Visible = false;
			this.cbUseTracker.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbUseTheSameSelection
			// 
			this.cbUseTheSameSelection.BeginGroup = true;
			this.cbUseTheSameSelection.Caption = "Sync selection";
			this.cbUseTheSameSelection.ControlTag = "b761cce5-1e96-4450-b704-406b698c0a04";
			this.cbUseTheSameSelection.Image = 14;
			this.cbUseTheSameSelection.ImageList = this.imageList16m;
			this.cbUseTheSameSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbUseTheSameSelection.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbUseTheSameSelection.Temporary = true;
			this.cbUseTheSameSelection.TooltipText = "Turn on this tool to have the same selection on different worksheets.";
			this.cbUseTheSameSelection.UpdateCounter = 17;
			this.cbUseTheSameSelection.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbAddPictureComment
			// 
			this.cbAddPictureComment.BeginGroup = true;
			this.cbAddPictureComment.Caption = "Insert Picture";
			this.cbAddPictureComment.ControlTag = "c95d3257-d96c-4a70-a5c3-84288b52eb13";
			this.cbAddPictureComment.Image = 18;
			this.cbAddPictureComment.ImageList = this.imageList16m;
			this.cbAddPictureComment.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbAddPictureComment.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbAddPictureComment.Temporary = true;
			this.cbAddPictureComment.TooltipText = "Insert a picture into the selected cell as a comment.";
			this.cbAddPictureComment.UpdateCounter = 15;
			this.cbAddPictureComment.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbHelp
			// 
			this.cbHelp.BeginGroup = true;
			this.cbHelp.Caption = "Help";
			this.cbHelp.ControlTag = "c9087d5d-f4c7-4156-8b79-a270888f8b2b";
			this.cbHelp.Image = 6;
			this.cbHelp.ImageList = this.imageList16m;
			this.cbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbHelp.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbHelp.Temporary = true;
			this.cbHelp.TooltipText = "Open Ixnenex.com Quick Tools help file.";
			this.cbHelp.UpdateCounter = 16;
			this.cbHelp.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbAbout
			// 
			this.cbAbout.Caption = "About";
			this.cbAbout.ControlTag = "47a1f144-10c4-4d09-bf6f-041e78dfd0b9";
			this.cbAbout.Image = 0;
			this.cbAbout.ImageList = this.imageList16m;
			this.cbAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbAbout.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbAbout.Temporary = true;
			this.cbAbout.TooltipText = "See Ixnenex.com Quick Tools version details";
			this.cbAbout.UpdateCounter = 16;
			this.cbAbout.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbSupport
			// 
			this.cbSupport.Caption = "Support";
			this.cbSupport.ControlTag = "a3d45021-dddd-4c27-a35d-5321a957366d";
			this.cbSupport.Image = 8;
			this.cbSupport.ImageList = this.imageList16m;
			this.cbSupport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbSupport.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbSupport.Temporary = true;
			this.cbSupport.TooltipText = "Write an e-mail to support.";
			this.cbSupport.UpdateCounter = 13;
			this.cbSupport.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// cbActivate
			// 
			this.cbActivate.Caption = "Activate";
			this.cbActivate.ControlTag = "1610d22f-83a8-408d-80d9-9055228fac3e";
			this.cbActivate.Image = 10;
			this.cbActivate.ImageList = this.imageList16m;
			this.cbActivate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbActivate.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
			this.cbActivate.Temporary = true;
			this.cbActivate.TooltipText = "Activate Ixnenex.com Quick Tools.";
			this.cbActivate.UpdateCounter = 12;
			this.cbActivate.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// adxMainMenu
			// 
			this.adxMainMenu.CommandBarName = "Worksheet Menu Bar";
			this.adxMainMenu.CommandBarTag = "ccb86607-78f9-46cd-a02d-99aa87a4ea59";
			this.adxMainMenu.Controls.Add(this.mbQuickTools);
			this.adxMainMenu.SupportedApp = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
			this.adxMainMenu.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
			this.adxMainMenu.Temporary = true;
			this.adxMainMenu.UpdateCounter = 18;
			// 
			// mbQuickTools
			// 
			this.mbQuickTools.Caption = "IxneNex.com Quick Tools";
			this.mbQuickTools.Controls.Add(this.mbColumnAssistant);
			this.mbQuickTools.Controls.Add(this.mbAdd);
			this.mbQuickTools.Controls.Add(this.mbClearAll);
			this.mbQuickTools.Controls.Add(this.mbDeleteBlankRows);
			this.mbQuickTools.Controls.Add(this.mbDeleteBlankColumns);
			this.mbQuickTools.Controls.Add(this.mbDeleteEmptySheets);
			this.mbQuickTools.Controls.Add(this.mbFullPath);
			this.mbQuickTools.Controls.Add(this.mbRelativeReference);
			this.mbQuickTools.Controls.Add(this.mbCopy);
			this.mbQuickTools.Controls.Add(this.mbConvertToValue);
			this.mbQuickTools.Controls.Add(this.mbAllToRelative);
			this.mbQuickTools.Controls.Add(this.mbAllToAbsolute);
			this.mbQuickTools.Controls.Add(this.mbUseTracker);
			this.mbQuickTools.Controls.Add(this.mbUseTheSameSelection);
			this.mbQuickTools.Controls.Add(this.mbAddPictureComment);
			this.mbQuickTools.Controls.Add(this.mbHelp);
			this.mbQuickTools.Controls.Add(this.mbAbout);
			this.mbQuickTools.Controls.Add(this.mbSupport);
			this.mbQuickTools.Controls.Add(this.mbActivate);
			this.mbQuickTools.ControlTag = "8e4aab1e-325d-4171-be07-3a679c23b591";
			this.mbQuickTools.Temporary = true;
			this.mbQuickTools.UpdateCounter = 5;
			// 
			// mbColumnAssistant
			// 
			this.mbColumnAssistant.BeginGroup = true;
			this.mbColumnAssistant.Caption = "Column Manager";
			this.mbColumnAssistant.ControlTag = "2762d82d-c937-488e-96da-cf33a72d3692";
			this.mbColumnAssistant.Image = 13;
			this.mbColumnAssistant.ImageList = this.imageList16m;
			this.mbColumnAssistant.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbColumnAssistant.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbColumnAssistant.Temporary = true;
			this.mbColumnAssistant.TooltipText = "Open the list of columns to navigate, auto fit or move them by drag-n-dropping.";
			this.mbColumnAssistant.UpdateCounter = 15;
			this.mbColumnAssistant.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbAdd
			// 
			this.mbAdd.BeginGroup = true;
			this.mbAdd.Caption = "Filter by Value";
			this.mbAdd.ControlTag = "f2bbbe64-72eb-4386-b9dc-b5fdd112c9be";
			this.mbAdd.Image = 11;
			this.mbAdd.ImageList = this.imageList16m;
			this.mbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbAdd.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbAdd.Temporary = true;
			this.mbAdd.TooltipText = "Filter the table by the selected value and quickly extract the necessary records." +
				"";
			this.mbAdd.UpdateCounter = 14;
			this.mbAdd.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbClearAll
			// 
			this.mbClearAll.Caption = "Clear Filter";
			this.mbClearAll.ControlTag = "c72b5e05-39d4-4224-86e4-b995102fb51e";
			this.mbClearAll.Image = 12;
			this.mbClearAll.ImageList = this.imageList16m;
			this.mbClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbClearAll.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbClearAll.Temporary = true;
			this.mbClearAll.TooltipText = "Clear all filters.";
			this.mbClearAll.UpdateCounter = 12;
			this.mbClearAll.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbDeleteBlankRows
			// 
			this.mbDeleteBlankRows.BeginGroup = true;
			this.mbDeleteBlankRows.Caption = "Delete Empty Rows";
			this.mbDeleteBlankRows.ControlTag = "e3265e18-f808-471f-bf51-dddfe2cbce18";
			this.mbDeleteBlankRows.Image = 5;
			this.mbDeleteBlankRows.ImageList = this.imageList16m;
			this.mbDeleteBlankRows.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbDeleteBlankRows.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbDeleteBlankRows.Temporary = true;
			this.mbDeleteBlankRows.TooltipText = "Delete blank rows from the selection, table or worksheet.";
			this.mbDeleteBlankRows.UpdateCounter = 17;
			this.mbDeleteBlankRows.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbDeleteBlankColumns
			// 
			this.mbDeleteBlankColumns.Caption = "Delete Empty Columns";
			this.mbDeleteBlankColumns.ControlTag = "1fda7a76-7274-4d41-9cb4-0b661e21aa0e";
			this.mbDeleteBlankColumns.Image = 3;
			this.mbDeleteBlankColumns.ImageList = this.imageList16m;
			this.mbDeleteBlankColumns.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbDeleteBlankColumns.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbDeleteBlankColumns.Temporary = true;
			this.mbDeleteBlankColumns.TooltipText = "Delete blank columns from the selection, table or worksheet.";
			this.mbDeleteBlankColumns.UpdateCounter = 15;
			this.mbDeleteBlankColumns.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbDeleteEmptySheets
			// 
			this.mbDeleteEmptySheets.Caption = "Delete Empty Sheets";
			this.mbDeleteEmptySheets.ControlTag = "0414f316-b2e1-48b8-bfec-24061a143a3c";
			this.mbDeleteEmptySheets.Image = 4;
			this.mbDeleteEmptySheets.ImageList = this.imageList16m;
			this.mbDeleteEmptySheets.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbDeleteEmptySheets.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbDeleteEmptySheets.Temporary = true;
			this.mbDeleteEmptySheets.TooltipText = "Delete empty worksheets from the current workbook.";
			this.mbDeleteEmptySheets.UpdateCounter = 14;
			this.mbDeleteEmptySheets.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbFullPath
			// 
			this.mbFullPath.BeginGroup = true;
			this.mbFullPath.Caption = "External Reference";
			this.mbFullPath.ControlTag = "72e2fe34-a73f-4246-8a3a-38554b87ef97";
			this.mbFullPath.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.mbFullPath.State = ObroVik.MSO.ADXMsoButtonState.adxMsoButtonDown;
			this.mbFullPath.Temporary = true;
			this.mbFullPath.TooltipText = "Select this option to copy cell/range address with the workbook and worksheet na" +
				"mes.";
			this.mbFullPath.UpdateCounter = 15;
			this.mbFullPath.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbRelativeReference
			// 
			this.mbRelativeReference.Caption = "Absolute Reference";
			this.mbRelativeReference.ControlTag = "d3f15d7f-1f29-40c8-b5de-892a5c861689";
			this.mbRelativeReference.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.mbRelativeReference.State = ObroVik.MSO.ADXMsoButtonState.adxMsoButtonDown;
			this.mbRelativeReference.Temporary = true;
			this.mbRelativeReference.TooltipText = "Select this option to copy cell/range address in absolute row and column style.";
			this.mbRelativeReference.UpdateCounter = 11;
			this.mbRelativeReference.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbCopy
			// 
			this.mbCopy.Caption = "Copy Cell/Range Address";
			this.mbCopy.ControlTag = "29a84b6c-9029-48f6-857c-ba7a0c1aaf77";
			this.mbCopy.Image = 2;
			this.mbCopy.ImageList = this.imageList16m;
			this.mbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbCopy.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbCopy.Temporary = true;
			this.mbCopy.TooltipText = "Copy the address of the selected cell(s) to the Clipboard.";
			this.mbCopy.UpdateCounter = 22;
			this.mbCopy.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbConvertToValue
			// 
			this.mbConvertToValue.BeginGroup = true;
			this.mbConvertToValue.Caption = "Convert Formula to Value";
			this.mbConvertToValue.ControlTag = "8f6c0a32-7774-4043-9b79-568f3de0f259";
			this.mbConvertToValue.Image = 9;
			this.mbConvertToValue.ImageList = this.imageList16m;
			this.mbConvertToValue.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbConvertToValue.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbConvertToValue.Temporary = true;
			this.mbConvertToValue.TooltipText = "Convert formulas in the selected range to values.";
			this.mbConvertToValue.UpdateCounter = 15;
			this.mbConvertToValue.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbAllToRelative
			// 
			this.mbAllToRelative.Caption = "Formula References to Relative";
			this.mbAllToRelative.ControlTag = "cc475be1-1251-4dde-803d-9d9a2b9af0b9";
			this.mbAllToRelative.Image = 17;
			this.mbAllToRelative.ImageList = this.imageList16m;
			this.mbAllToRelative.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbAllToRelative.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbAllToRelative.Temporary = true;
			this.mbAllToRelative.TooltipText = "Convert all formula references in the selected range to relative.";
			this.mbAllToRelative.UpdateCounter = 14;
			this.mbAllToRelative.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbAllToAbsolute
			// 
			this.mbAllToAbsolute.Caption = "Formula References to Absolute";
			this.mbAllToAbsolute.ControlTag = "496b6c4d-f44f-4d7b-9db6-efbfcdaa5dbd";
			this.mbAllToAbsolute.Image = 16;
			this.mbAllToAbsolute.ImageList = this.imageList16m;
			this.mbAllToAbsolute.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbAllToAbsolute.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbAllToAbsolute.Temporary = true;
			this.mbAllToAbsolute.TooltipText = "Convert all formula references in the selected range to absolute.";
			this.mbAllToAbsolute.UpdateCounter = 12;
			this.mbAllToAbsolute.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbUseTracker
			// 
			this.mbUseTracker.Caption = "Track Cells";
			this.mbUseTracker.ControlTag = "637ce048-e5bc-446b-92b2-2773199b48a1";
			this.mbUseTracker.Image = 15;
			this.mbUseTracker.ImageList = this.imageList16m;
			this.mbUseTracker.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbUseTracker.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbUseTracker.Temporary = true;
			this.mbUseTracker.TooltipText = "Turn on/off cell tracking. Hover your mouse cursor over cells and press SHIFT to " +
				"see their values and formulas.";
			this.mbUseTracker.UpdateCounter = 17;
			this.mbUseTracker.Visible = false;
			this.mbUseTracker.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbUseTheSameSelection
			// 
			this.mbUseTheSameSelection.BeginGroup = true;
			this.mbUseTheSameSelection.Caption = "Sync selection";
			this.mbUseTheSameSelection.ControlTag = "138debbc-7008-4a35-bbf3-aefff6bc6ff2";
			this.mbUseTheSameSelection.Image = 14;
			this.mbUseTheSameSelection.ImageList = this.imageList16m;
			this.mbUseTheSameSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbUseTheSameSelection.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbUseTheSameSelection.Temporary = true;
			this.mbUseTheSameSelection.TooltipText = "Turn on this tool to have the same selection on different worksheets.";
			this.mbUseTheSameSelection.UpdateCounter = 13;
			this.mbUseTheSameSelection.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbAddPictureComment
			// 
			this.mbAddPictureComment.BeginGroup = true;
			this.mbAddPictureComment.Caption = "Insert Picture Comment";
			this.mbAddPictureComment.ControlTag = "eb506892-00b6-4bad-bbd7-d037e7920e90";
			this.mbAddPictureComment.Image = 18;
			this.mbAddPictureComment.ImageList = this.imageList16m;
			this.mbAddPictureComment.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbAddPictureComment.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbAddPictureComment.Temporary = true;
			this.mbAddPictureComment.TooltipText = "Insert a picture into the selected cell as a comment.";
			this.mbAddPictureComment.UpdateCounter = 16;
			this.mbAddPictureComment.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbHelp
			// 
			this.mbHelp.BeginGroup = true;
			this.mbHelp.Caption = "Help";
			this.mbHelp.ControlTag = "207a7ce2-a38e-4839-81f5-fa4c51d41e22";
			this.mbHelp.Image = 6;
			this.mbHelp.ImageList = this.imageList16m;
			this.mbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbHelp.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbHelp.Temporary = true;
			this.mbHelp.TooltipText = "Open Ixnenex.com Quick Tools help file.";
			this.mbHelp.UpdateCounter = 16;
			this.mbHelp.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbAbout
			// 
			this.mbAbout.Caption = "About";
			this.mbAbout.ControlTag = "fff1aa07-fbb5-4caa-9d18-42682622d37e";
			this.mbAbout.Image = 0;
			this.mbAbout.ImageList = this.imageList16m;
			this.mbAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbAbout.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbAbout.Temporary = true;
			this.mbAbout.TooltipText = "See Ixnenex.com Quick Tools version details.";
			this.mbAbout.UpdateCounter = 13;
			this.mbAbout.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbSupport
			// 
			this.mbSupport.Caption = "Support";
			this.mbSupport.ControlTag = "1e8ae7b2-5ad0-4077-ae5b-ceea6f9d4c0d";
			this.mbSupport.Image = 8;
			this.mbSupport.ImageList = this.imageList16m;
			this.mbSupport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbSupport.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbSupport.Temporary = true;
			this.mbSupport.TooltipText = "Write an e-mail to support.";
			this.mbSupport.UpdateCounter = 14;
			this.mbSupport.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// mbActivate
			// 
			this.mbActivate.Caption = "Activate";
			this.mbActivate.ControlTag = "822c38db-8dbe-4ba1-80da-5a78bdfd7c45";
			this.mbActivate.Image = 10;
			this.mbActivate.ImageList = this.imageList16m;
			this.mbActivate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mbActivate.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
			this.mbActivate.Temporary = true;
			this.mbActivate.TooltipText = "Activate Ixnenex.com Quick Tools.";
			this.mbActivate.UpdateCounter = 12;
			this.mbActivate.Click += new ObroVik.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
			// 
			// adxRibbonTab1
			// 
			this.adxRibbonTab1.Caption = "Ixnenex Data";
			this.adxRibbonTab1.Controls.Add(this.rgDeleteBlank1);
			this.adxRibbonTab1.Id = "TabIxnenex";
			this.adxRibbonTab1.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonTab1.PropertyChanging += new ObroVik.MSO.ADXRibbonPropertyChanging_EventHandler(this.OnRibbonControlPropertyChanging);
			// 
			// adxRibbonTab2
			// 
			this.adxRibbonTab2.Caption = "Ixnenex Utilities";
			this.adxRibbonTab2.Controls.Add(this.rgTheSameSelection1);
			this.adxRibbonTab2.Id = "TabIxnenexToolbox";
			this.adxRibbonTab2.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonTab2.PropertyChanging += new ObroVik.MSO.ADXRibbonPropertyChanging_EventHandler(this.OnRibbonControlPropertyChanging);
			// 
			// imageList48
			// 
			this.imageList48.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList48.ImageStream")));
			this.imageList48.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList48.Images.SetKeyName(0, "Apply 48x48.png");
			this.imageList48.Images.SetKeyName(1, "cell_tracker-32.png");
			this.imageList48.Images.SetKeyName(2, "Clear 48x48.png");
			this.imageList48.Images.SetKeyName(3, "column_assistant-32.png");
			this.imageList48.Images.SetKeyName(4, "To Value 48x48.png");
			this.imageList48.Images.SetKeyName(5, "key-32.png");
			this.imageList48.Images.SetKeyName(6, "Sync Selections 48x48.png");
			this.imageList48.Images.SetKeyName(7, "Isert Picture 48x48.png");
			this.imageList48.Images.SetKeyName(8, "To Absolute 48x48.png");
			this.imageList48.Images.SetKeyName(9, "To Relative 48x48.png");
			// 
			// imageList24
			// 
			this.imageList24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList24.ImageStream")));
			this.imageList24.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList24.Images.SetKeyName(0, "about-16.png");
			this.imageList24.Images.SetKeyName(1, "Calculate 24x24.png");
			this.imageList24.Images.SetKeyName(2, "Copy To Clipboard 24x24.png");
			this.imageList24.Images.SetKeyName(3, "Empty Colomns 24x24.png");
			this.imageList24.Images.SetKeyName(4, "Empty Sheets 24x24.png");
			this.imageList24.Images.SetKeyName(5, "Empty Rows 24x24.png");
			this.imageList24.Images.SetKeyName(6, "help-16.png");
			this.imageList24.Images.SetKeyName(7, "Apply Recent 24x24.png");
			this.imageList24.Images.SetKeyName(8, "support-16.png");
			// 
			// AddinModule
			// 
			this.AddinName = "IxneNex.com Quick Tools for Microsoft Excel";
			this.Description = "IxneNex.com Quick Tools for Microsoft Excel";
			this.HandleShortcuts = true;
			this.Namespace = "http://schemas.add-in-express.com/excel/customui";
			this.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
			this.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.OnAddinModuleAddinInitialize);
			this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.OnAddinModuleAddinStartupComplete);
			this.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.OnAddinModuleAddinFinalize);
			this.AddinBeginShutdown += new ObroVik.MSO.ADXEvents_EventHandler(this.OnAddinModuleAddinBeginShutdown);
			this.OnError += new ObroVik.MSO.ADXError_EventHandler(this.OnAddinModuleOnError);
			this.OnSendMessage += new ObroVik.MSO.ADXSendMessage_EventHandler(this.OnAddinModuleSendMessage);
			this.OnRibbonBeforeCreate += new ObroVik.MSO.ADXRibbonBeforeCreate_EventHandler(this.AddinModule_OnRibbonBeforeCreate);
			this.OnRibbonBeforeLoad += new ObroVik.MSO.ADXRibbonBeforeLoad_EventHandler(this.AddinModule_OnRibbonBeforeLoad);
			this.OfficeColorSchemeChanged += new ObroVik.MSO.OfficeColorSchemeChanged_EventHandler(this.OnAddinModuleOfficeColorSchemeChanged);

		}
        #endregion
    }
}
