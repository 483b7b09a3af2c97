using System;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlCellInspector
{
	/// <summary>
	///   Excel CellInspector Add-In
	/// </summary>
	internal class AddinManager:IModule
	{
		#region ObroVik automatic code
		#region Module variables
		private ObroVik.MSO.ADXAddinModule module;
		internal ObroVik.MSO.ADXExcelAppEvents events;
		private static AddinManager instance;
		private ObroVik.MSO.ADXRibbonButton ribbonButtonCrossSheetCell;
		private ObroVik.MSO.ADXRibbonButton ribbonButtonCrossSheetRange;
		private ObroVik.MSO.ADXRibbonGroup ribbonGroup;
		private ObroVik.MSO.ADXRibbonMenu ribbonMenuCrossSheet;
		private bool ribbonCreated;
		#endregion
		#endregion

		private const int WM_DESTROY = 0x0002;
		private const int WM_SETFOCUS = 0x0007;
		private const int WM_KILLFOCUS = 0x0008;

		private static Logger logger;

		internal event Action<object> WorkbookRefresh;
		internal event Action<object> WorkbookClose;

		internal static bool IsCollection { get { return true; } }
		internal static bool IsBusinessVersion { get { return false; } }
		internal static bool IsAutoBackupEnabled { get { return false; } }
		public static Logger Logger { get { return logger ?? (logger = new Logger(Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false));}}

		internal static AddinManager Getinstance()
		{
			return instance;
		}

		public static string OptionsKey
		{
			get
			{
				return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
			}
		}
		internal ObroVik.MSO.ADXAddinModule Module
		{
			get
			{
				return this.module;
			}
		}

		internal ObroVik.XL.ADXExcelTaskPanesCollectionItem TaskPaneItem
		{
			get
			{
				return XlTaskPanesManager.GetItem(typeof(InspectorPane), new Action<ADXExcelTaskPanesCollectionItem>(item => {
					item.AllowedDropPositions = ((ADXExcelAllowedDropPositions)(12));
					item.IsDragDropAllowed = false;
					item.IsHiddenStateAllowed = false;
					item.Position = ((ADXExcelTaskPanePosition)6);
					item.RegionBorder = ((ADXRegionBorderStyle)(0));
					item.RestoreFromMinimizedState = true;
					item.CloseButton = true;
					item.SplitterSize = 6;
				}));
			}
		}

		internal ObroVik.XL.ADXExcelTaskPanesCollectionItem TaskPaneItemRange
		{
			get
			{
				return XlTaskPanesManager.GetItem(typeof(InspectorPaneRange), new Action<ADXExcelTaskPanesCollectionItem>(item => {
					item.AllowedDropPositions = ((ADXExcelAllowedDropPositions)(12));
					item.IsDragDropAllowed = false;
					item.IsHiddenStateAllowed = false;
					item.Position = ((ADXExcelTaskPanePosition)6);
					item.RegionBorder = ((ADXRegionBorderStyle)(0));
					item.RestoreFromMinimizedState = true;
					item.CloseButton = true;
					item.SplitterSize = 6;
				}));
			}
		}
		
		internal AddinManager(IMainModule mainModule)
		{
			EnableButtonsManager.Add(this);
			
			instance = this;
			this.events = mainModule.GetEvents();
			this.module = mainModule.Instance;
			this.module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinInitialize);
			this.module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinStartupComplete);
			this.module.AddinBeginShutdown += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinBeginShutdown);
			this.module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinFinalize);
		}

		private void onExcel_ProtectedViewWindowActivate(object sender, object protectedViewWindow)
		{
			if (closeExcelEvent) return;
			this.ribbonButtonCrossSheetCell.Enabled = false;
		}
		private void onExcel_ProtectedViewWindowDeactivate(object sender, object protectedViewWindow)
		{
			if (closeExcelEvent) return;
			this.ribbonButtonCrossSheetCell.Enabled = true;
		}
		private void onExcel_ProtectedViewWindowBeforeClose(object sender, ObroVik.MSO.ADXExcelProtectedViewWindowBeforeCloseEventArgs e)
		{
			if (closeExcelEvent) return;
			this.ribbonButtonCrossSheetCell.Enabled = true;
		}

		internal InspectorForm singleForm;
		private bool fEditMode;
		private bool isOfficce2013AndOlder;
		private ObroVik.NativeMethods.CallWndProcHook messageHook;
		public bool closeExcelEvent = false;
		
		private IntPtr onHook_Message(System.Windows.Forms.Message msg)
		{
			try
			{
				if ((singleForm == null) || !singleForm.Visible) return IntPtr.Zero;
				if (!(this.module.HostApplication is Excel.Application)) return IntPtr.Zero;

				if (msg.Msg == WM_DESTROY)
				{
					if (ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL7" && WorkbookClose != null)
					{
						WorkbookClose(this);
					}
					if (ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL=" && WorkbookRefresh != null)
					{
						WorkbookRefresh(this);
					}
				}

				if (isOfficce2013AndOlder)
				{
					if ((msg.Msg == WM_SETFOCUS) && !fEditMode && (ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.WParam) == "EXCEL7"))
					{
						if (ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL6" || ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL<" ||
							ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL=")
						{
							doBeforeCellEdit();
							fEditMode = true;
						}
					}

					if ((msg.Msg == WM_KILLFOCUS) && fEditMode)
					{
						if (ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.WParam) == "EXCEL7" ||
							ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.WParam) == "XLDESK")
						{
							if (ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL6" || ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL<" ||
								ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL=" || ObroVik.NativeMethods.WinAPI.GetWindowClassName(msg.HWnd) == "XLMAIN")
							{
								doAfterCellEdit();
								fEditMode = false;
							}
						}
					}
				}
			}
			catch (Exception) { }
			return IntPtr.Zero;
		}

		void enalbeControls(bool enable)
		{
			if (singleForm == null) return;
			if (!singleForm.Visible) return;

			singleForm.Content_View?.EnableToolbarPanel(enable);
			adxUtils.EnableControl(singleForm.Content_View, enable);
			if (!enable)
				singleForm.Content_View.treeContent.HideEditor(false,false);
		}

		void doBeforeCellEdit()
		{
			enalbeControls(false);
		}

		void doAfterCellEdit()
		{
			enalbeControls(true);
		}
	
		private void onModule_AddinInitialize(object sender, System.EventArgs e)
		{
			Excel._Application app = this.module.HostApplication as Excel._Application;
			if (app != null && app.UserControl)
			{
				events.ProtectedViewWindowBeforeClose += new ObroVik.MSO.ADXExcelProtectedViewWindowBeforeClose_EventHandler(onExcel_ProtectedViewWindowBeforeClose);
				events.ProtectedViewWindowActivate += new ObroVik.MSO.ADXExcelProtectedViewWindowActivate_EventHandler(onExcel_ProtectedViewWindowActivate);
				events.ProtectedViewWindowDeactivate += new ObroVik.MSO.ADXExcelProtectedViewWindowDeactivate_EventHandler(onExcel_ProtectedViewWindowDeactivate);
			}
			if (!IsCollection)
			{
				adxExcelUtils.Initialize(this.module.HostApplication as Excel._Application, this.module, null);
				ExcelHelper.SetCurrentCultureToExcelCulture();
			}
		}

		internal bool enableTaskPane;
		private void onModule_AddinStartupComplete(object sender, System.EventArgs e)
		{
			Excel._Application app = module.HostApplication as Excel._Application;
			if(!IsCollection)
				XlTaskPanesManager.Initialize();

			if (app != null && app.UserControl)
			{
				if (!IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.ev_UNKNOWN)
				{
					string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
					Messages.ShowWarning(Utilites.GetIcon(true), String.Format(Templates.Localization.messages.NotSupportVersionFormat, Localization.strings.ProductName, version), Localization.strings.ProductNameShort);
					return;
				}
				if (adxExcelUtils.Application.appVersion > ExcelVersion.ev_EXCEL2010) 
				{
					isOfficce2013AndOlder = true;
				}
			}
		}

		private void onModule_AddinBeginShutdown(object sender, System.EventArgs e)
		{
			if(messageHook != null)
			{
				messageHook.OnMessage -= new ObroVik.NativeMethods.MessageHandler(onHook_Message);
				messageHook.Dispose();
				messageHook = null;
			}
			if(singleForm != null)
			{
				try
				{
					if(singleForm.Visible) singleForm.Close();
					singleForm.Dispose();
					singleForm = null;
				}
				catch(Exception){}
			}
		}

		private void onModule_AddinFinalize(object sender, System.EventArgs e)
		{
			if (!IsCollection)
			{
				AdxHelper.FormsManager.DisposeStatic();
			}
		}

		private void onRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
			doClick(true);
		}

		private void onRibbonButtonRange_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
			doClick(false);
		}

		void doClick(bool firstCellOnly)
		{
			if (!LaunchConditions.CheckBeforeStartAnyAddin(Utilites.GetIcon(firstCellOnly), Utilites.GetProductNameShort(firstCellOnly)))
			{
				return;
			}

			new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.WebClient, DisplayModeParameters.Instance, true);

			AdxHelper.FormsManager.Initialize(AdxHelper.OfficeHostVersion.Excel, AdxHelper.OfficeTheme.Colorful);

			if (!LaunchConditions.IsUserControlWhenRibbonClick(Utilites.GetProductNameShort(firstCellOnly))) return;

			if (adxExcelUtils.Application.appVersion == ExcelVersion.ev_UNKNOWN)
			{
				string version = "2021.2.0";
				Messages.ShowWarning(Utilites.GetIcon(firstCellOnly), String.Format(Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, version), _TalraRen.AddinModule.ProductNameShort);
				return;
			}

			if (LaunchConditions.Check(Utilites.GetIcon(firstCellOnly), Utilites.GetProductNameShort(firstCellOnly), LaunchConditions.lcKind.lcRange, LaunchConditions.lcKind.lcWorkbook) == LaunchConditions.CheckResult.irFailed) return;
			
			StartForm(firstCellOnly);

			global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.CrossSheetPro, global::AddIns.Templates.Statistic.IncreaseType.Run);
		}

		private void StartForm(bool firstCellOnly)
		{
			bool activation = true;
			bool activated = activateTaskPane(activation);

			if (adxExcelUtils.Application.appVersion > ExcelVersion.ev_EXCEL2010)
			{
				if (activated)
				{
					showInspectorForm(firstCellOnly);
				}
				else if ((this.singleForm != null) && this.singleForm.Visible)
				{
					this.singleForm.Close();
					this.singleForm.Dispose();
					this.singleForm = null;
				}
			}
			else
			{
				enableTaskPane = true;
				if (firstCellOnly)
					XlTaskPanesManager.ShowTaskPane(this.TaskPaneItem, activated);
				else
					XlTaskPanesManager.ShowTaskPane(this.TaskPaneItemRange, activated);
			}
		}

		private void showInspectorForm(bool firstCellOnly)
		{
			if (this.singleForm == null)
			{
				if (this.messageHook == null)
				{
					this.messageHook = new ObroVik.NativeMethods.CallWndProcHook();
					this.messageHook.OnMessage += new ObroVik.NativeMethods.MessageHandler(onHook_Message);
				}
				this.singleForm = new InspectorForm(firstCellOnly);
				this.singleForm.Show();
			}
			else
			{
				if (this.singleForm.firstCellOnly != firstCellOnly)
					this.singleForm.Close();
				if (!this.singleForm.Visible)
				{
					this.singleForm = new InspectorForm(firstCellOnly);
					this.singleForm.Show();
				}
			}
		}

		private bool activateTaskPane(bool activate)
		{
			return activate && new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance());
		}

		public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
		{
			this.ribbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);
			tab.Controls.Add(this.ribbonGroup);
			this.ribbonGroup.Shared = false;
			this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.ribbonGroup.Ribbons = (ObroVik.MSO.ADXRibbons)524288L;
			this.ribbonGroup.Caption = Localization.ui.GroupCaption;
			this.ribbonGroup.ScreenTip = Localization.ui.GroupCaption;
			this.ribbonGroup.Id = "TabIxnenexToolbox_Calculate";
			if(ObroVik.AddIns.Common.DPIUtils.IsShortRibbonTabNames(this.module.NativeWindowHandle))
				tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
			this.ribbonGroup.Glyph = AddinImages.manage_group;
			this.GetRibbonGroup(this.ribbonGroup);
		}
		// ---------------------
		// Ribbon Group
		// ---------------------

		public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
		{
			if (!ribbonCreated)
			{
				if((group != null) && (group.Id == "TabIxnenexToolbox_Calculate"))
				{
					#region Ribbon Button
					this.ribbonButtonCrossSheetCell = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
					group.Controls.Add(this.ribbonButtonCrossSheetCell);
					this.ribbonButtonCrossSheetCell.Caption = Localization.ui.ButtonCellCaption;
					this.ribbonButtonCrossSheetCell.Id = "TabIxnenexQuickTools_GroupCalculate_Cross_Sheet";
					this.ribbonButtonCrossSheetCell.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
					this.ribbonButtonCrossSheetCell.ScreenTip = Localization.ui.ScreenTip;
					this.ribbonButtonCrossSheetCell.SuperTip = Localization.ui.SuperTip;
					this.ribbonButtonCrossSheetCell.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.ribbonButtonCrossSheetCell.Ribbons = (ObroVik.MSO.ADXRibbons)524288L;
					this.ribbonButtonCrossSheetCell.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
					this.ribbonButtonCrossSheetCell.Glyph = AddinImages.cross_sheet_cell_icon_ribbon;
					this.ribbonButtonCrossSheetCell.KeyTip = "KRO";
					#endregion
					ribbonCreated = true;
				}
			}
		}
		// ---------------------
		// Ribbon Box
		// ---------------------

		public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box)
		{
			if (!ribbonCreated)
			{
				if((box != null) && (box.Id == "TabIxnenexTools_GroupCalculate_Box4"))
				{
					#region Ribbon Menu
					this.ribbonMenuCrossSheet = new ObroVik.MSO.ADXRibbonMenu(module.GetContainer());
					box.Controls.Add(this.ribbonMenuCrossSheet);
					this.ribbonMenuCrossSheet.Id = "TabIxnenexQuickTools_GroupCalculate_Cross_Sheet_Menu";
					this.ribbonMenuCrossSheet.ItemSize = ObroVik.MSO.ADXRibbonXItemSize.Large;
					this.ribbonMenuCrossSheet.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
					this.ribbonMenuCrossSheet.Ribbons = (ObroVik.MSO.ADXRibbons)524288L;
					this.ribbonMenuCrossSheet.Glyph = AddinImages.cross_sheet_cell_icon_ribbon;
					this.ribbonMenuCrossSheet.Caption = Localization.ui.menuCaption;
					this.ribbonMenuCrossSheet.ScreenTip = Localization.ui.ribbonMenuScreenTip;
					this.ribbonMenuCrossSheet.SuperTip = Localization.ui.ribbonMenuSuperTip;
					this.ribbonMenuCrossSheet.KeyTip = "KRU";

					this.ribbonButtonCrossSheetCell = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
					this.ribbonMenuCrossSheet.Controls.Add(this.ribbonButtonCrossSheetCell);
					this.ribbonButtonCrossSheetCell.Caption = Localization.ui.ButtonCellCaption;
					this.ribbonButtonCrossSheetCell.Id = "TabIxnenexQuickTools_GroupCalculate_Cross_Sheet_Cell";
					this.ribbonButtonCrossSheetCell.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
					this.ribbonButtonCrossSheetCell.ScreenTip = Localization.ui.ScreenTip;
					this.ribbonButtonCrossSheetCell.SuperTip = Localization.ui.SuperTip;
					this.ribbonButtonCrossSheetCell.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.ribbonButtonCrossSheetCell.Ribbons = (ObroVik.MSO.ADXRibbons)524288L;
					this.ribbonButtonCrossSheetCell.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
					this.ribbonButtonCrossSheetCell.Glyph = AddinImages.cross_sheet_cell_icon_ribbon;
					this.ribbonButtonCrossSheetCell.KeyTip = "KRO";

					this.ribbonButtonCrossSheetRange = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
					this.ribbonMenuCrossSheet.Controls.Add(this.ribbonButtonCrossSheetRange);
					this.ribbonButtonCrossSheetRange.Caption = Localization.ui.ButtonRangeCaption;
					this.ribbonButtonCrossSheetRange.Id = "TabIxnenexQuickTools_GroupCalculate_Cross_Sheet_Range";
					this.ribbonButtonCrossSheetRange.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
					this.ribbonButtonCrossSheetRange.ScreenTip = Localization.ui.ScreenTipRange;
					this.ribbonButtonCrossSheetRange.SuperTip = Localization.ui.SuperTipRange;
					this.ribbonButtonCrossSheetRange.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.ribbonButtonCrossSheetRange.Ribbons = (ObroVik.MSO.ADXRibbons)524288L;
					this.ribbonButtonCrossSheetRange.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(onRibbonButtonRange_Click);
					this.ribbonButtonCrossSheetRange.Glyph = AddinImages.cross_sheet_range_icon_ribbon;
					this.ribbonButtonCrossSheetRange.KeyTip = "KRI";
					#endregion
					ribbonCreated = true;
				}
			}
		}
		public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule)
		{
		}
		#region IModule Members

		public void Undo(string operationId)
		{
		}

		public void EnableButtons(bool enable)
		{
			if (this.ribbonMenuCrossSheet != null)
				this.ribbonMenuCrossSheet.Enabled = enable;
		}

		#endregion
	}
}
