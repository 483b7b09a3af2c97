using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using Logger = ObroVik.AddIns.Common.Logger;
using strings = ObroVik.AddIns.xlSplitTableWizard.Localization.strings;
using Messages = ObroVik.AddIns.Common.Messages;

namespace ObroVik.AddIns.xlSplitTableWizard {
	internal class AddinManager : IModule {

		#region Add-in variables

		// Add-in Express add-in module
		internal MSO.ADXAddinModule module;
		private MSO.ADXExcelAppEvents events;
		private adxRegistry _reg;
		private static AddinManager instance;

		private MSO.ADXRibbonButton ribbonButton1;
		private MSO.ADXRibbonGroup ribbonGroup;
		private bool ribbonCreated = false;
		internal string workbookNameToActivate;

		#endregion

		static ObroVik.AddIns.Common.Logger logger;

		public adxRegistry Reg {
			get {
				_reg ??= new adxRegistry();

				return _reg;
			}
		}

		private string xlStartAddress = string.Empty;
		internal uint uiUserMsg = ObroVik.NativeMethods.WinAPI.RegisterWindowMessage("WM_ADDIN_SPLITTOWORKSHEETS");
		internal uint uiUserMsgActivateWorkbook = ObroVik.NativeMethods.WinAPI.RegisterWindowMessage("WM_ADDIN_SPLITTOWORKSHEETS_ACTIVATE");
		internal string stResultMessage = string.Empty;
		internal string stFolderPath = string.Empty;

		internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule) {
			EnableButtonsManager.Add(this);
			instance = this;

			this.events = mainModule.GetEvents();
			this.module = mainModule.Instance;

			this.module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinInitialize);
			this.module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
			this.module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinFinalize);
			this.module.OnSendMessage += new ObroVik.MSO.ADXSendMessage_EventHandler(this.onModule_SendMessage);
		}

		internal static AddinManager Getinstance() {
			return instance;
		}

		public static string OptionsKey => adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);

		internal ObroVik.MSO.ADXAddinModule Module => module;

		#region OnAddinInitialize event

		private void onModule_AddinInitialize(object sender, System.EventArgs e) {	
			if (!((IMainModule)module).GetUserControl()) {
				return;
			}
			
			if(!IsCollection) {
				adxExcelUtils.Initialize(module.HostApplication as Microsoft.Office.Interop.Excel._Application, this.module, null);
				ObroVik.AddIns.Common.ExcelHelper.SetCurrentCultureToExcelCulture();
			}
		}
		#endregion
		
		internal static bool IsCollection {
			get {
#if COLLECTION
				return true;
#else
				return false;
#endif
			}
		}

		internal static bool IsBusinessVersion {
			get {
#if BUSINESS || COMMERCIAL || COMMERCIALPLUS || LAWYERS
				return true;
#else
				return false;
#endif
			}
		}

		internal static bool IsAutoBackupEnabled {
			get {
#if AUTOBACKUP
				return true;
#else
				return false;
#endif
			}
		}

		public static Logger Logger {
			get {
				if (logger is null) {
					logger = new(strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
				}

				return logger;
			}
		}

		#region OnAddinStartupComplete event
		private void onModule_AddinStartupComplete(object sender, System.EventArgs e) {
			if (!((IMainModule)module).GetUserControl()) {
				return;
			}
			Microsoft.Office.Interop.Excel._Application app = this.module.HostApplication as Microsoft.Office.Interop.Excel._Application;
			if (app != null && app.UserControl == true) {
				if (!IsCollection) {
					if (adxExcelUtils.Application.appVersion == ObroVik.AddIns.XL.ExcelVersion.Unknown) {
						string required = Assembly.GetExecutingAssembly().GetName().Version.ToString();

						Messages.ShowWarning(AddinImages.split_table_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat,
							strings.ProductName, required), strings.ProductNameShort);
						return;
					}
				}
			}
		}
		#endregion

		#region OnAddinFinalize event

		private void onModule_AddinFinalize(object sender, System.EventArgs e) {
			if (adxExcelUtils.Application is null) {
				return;
			}

			if (!IsCollection) {
				AdxHelper.FormsManager.DisposeStatic();
			}
		}
		#endregion

		#region OnSendMessage event 

		private void onModule_SendMessage(object sender, ObroVik.MSO.ADXSendMessageEventArgs e) {
			if (e.Message == (long)uiUserMsg) {
				if (this.stResultMessage != string.Empty) {
					System.Windows.Forms.DialogResult res = Messages.ShowInformation(AddinImages.split_table_all_16_64, this.stResultMessage,
						ObroVik.AddIns.xlSplitTableWizard.Localization.ui.WizardTitle, string.Empty);
					if (res == System.Windows.Forms.DialogResult.OK && this.stFolderPath != string.Empty && System.IO.Directory.Exists(this.stFolderPath)) {
						Process.Start(this.stFolderPath);
					}
					AdxThreadInfoCheck check = new AdxThreadInfoCheck(true);
					check.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Information, DisplayModeParameters.Instance, true);
				}
			} else if (e.Message == (long)uiUserMsgActivateWorkbook) {
				// Activate the selected workbook
				if (string.IsNullOrEmpty(workbookNameToActivate)) {
					return;
				}

				Workbook wb = null;
				Microsoft.Office.Interop.Excel.Workbooks wbs = null;

				try {
					wbs = adxExcelUtils.Application.Workbooks;
					if (wbs != null) {
						wb = wbs[workbookNameToActivate];
						if (wb != null) {
							wb.Activate();
						}
					}
				} catch (Exception) {
				} finally {
					if (wbs != null) {
						Marshal.ReleaseComObject(wbs);
					}
					wbs = null;
					if (wb != null) {
						Marshal.ReleaseComObject(wb);
					}
					wb = null;
				}
			}
		}
		#endregion	
             
		private void onRibbonButton_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
			runWizard();
		}

		void IModule.EnableButtons(bool enable) {
			enableButtons(enable);
		}

		private void enableButtons(bool enabled) {
			if (ribbonButton1 is not null)
				ribbonButton1.Enabled = enabled;
		}

		private void runWizard() {
			if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.split_table_all_16_64, strings.ProductNameShort)) {
				return;
			}

			if (!LaunchConditions.IsUserControlWhenRibbonClick(ObroVik.AddIns.xlSplitTableWizard.Localization.ui.WizardTitle)) {
				return;
			}
			
			if (adxExcelUtils.Application.appVersion == ObroVik.AddIns.XL.ExcelVersion.Unknown) {
				string required = "2021.2.0";
				ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat,
					_TalraRen.AddinModule.ProductNameShort, required),
					_TalraRen.AddinModule.ProductNameShort);
				return;
			}

			if (LaunchConditions.Check(AddinImages.split_table_all_16_64, ObroVik.AddIns.xlSplitTableWizard.Localization.ui.WizardTitle,
				LaunchConditions.lcKind.lcAllCollection, LaunchConditions.lcKind.lcOnlyExcel) == LaunchConditions.CheckResult.No) {
				return;
			}

			IntPtr hWnd = adxExcelUtils.GetActiveWindowHandle(this.Module.HostApplication as Microsoft.Office.Interop.Excel._Application);
			if (hWnd == IntPtr.Zero) {
				hWnd = ObroVik.NativeMethods.WinAPI.GetActiveWindow();

			}
			try {
				swwWizard.Execute(hWnd);
			} finally {
				adxExcelUtils.ReleaseMemory();
			}
		}

		#region RibbonTab
		public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab) {
			this.ribbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);
			tab.Controls.Add(this.ribbonGroup);
			this.ribbonGroup.Shared = true;

			this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.ribbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.adxrbExcelWorkbook;
			this.ribbonGroup.Caption = ObroVik.AddIns.xlSplitTableWizard.Localization.ui.swwRibbonGroup;

			this.ribbonGroup.ScreenTip = ObroVik.AddIns.xlSplitTableWizard.Localization.ui.swwRibbonGroup;
			this.ribbonGroup.Id = "TabIxnenex_GroupSplit";

			if (ObroVik.AddIns.Common.DPIUtils.IsShortRibbonTabNames(this.module.NativeWindowHandle)) {
				tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
			}
			this.ribbonGroup.Glyph = AddinImages.transform_group;

			GetRibbonGroup(this.ribbonGroup);
		}

		public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group) {

			if (!ribbonCreated && group != null && group.Id== "TabIxnenex_GroupSplit") {
				ribbonButton1 = new MSO.ADXRibbonButton(module.GetContainer());
				group.Controls.Add(ribbonButton1);
				ribbonButton1.Caption = ObroVik.AddIns.xlSplitTableWizard.Localization.ui.swwRibbonWizardButton;
				ribbonButton1.Id = "TabIxnenex_GroupSplit_ButtonSplitTable";
				ribbonButton1.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
				ribbonButton1.ScreenTip = ObroVik.AddIns.xlSplitTableWizard.Localization.ui.swwRibbonWizardButtonScreenTip;
				ribbonButton1.SuperTip = ObroVik.AddIns.xlSplitTableWizard.Localization.ui.swwRibbonWizardButtonSuperTip;
				ribbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
				ribbonButton1.Ribbons = ObroVik.MSO.ADXRibbons.adxrbExcelWorkbook;
				ribbonButton1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
				ribbonButton1.Glyph = AddinImages.split_table_all_16_64;
				ribbonButton1.KeyTip = "SPT";
				ribbonCreated = true;
			}
		}

		public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box) {
			if (!ribbonCreated && box != null && box.Id== "TabIxnenexTools_GroupTransform_Box1") {
				ribbonButton1 = new MSO.ADXRibbonButton(module.GetContainer());
				box.Controls.Add(ribbonButton1);
				ribbonButton1.Caption = ObroVik.AddIns.xlSplitTableWizard.Localization.ui.swwRibbonWizardButton;
				ribbonButton1.Id = "TabIxnenexTools_GroupTransform_ButtonSplitTable";
				ribbonButton1.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
				ribbonButton1.ScreenTip = ObroVik.AddIns.xlSplitTableWizard.Localization.ui.swwRibbonWizardButtonScreenTip;
				ribbonButton1.SuperTip = ObroVik.AddIns.xlSplitTableWizard.Localization.ui.swwRibbonWizardButtonSuperTip;
				ribbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
				ribbonButton1.Ribbons = ObroVik.MSO.ADXRibbons.adxrbExcelWorkbook;
				ribbonButton1.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
				ribbonButton1.Glyph = AddinImages.split_table_all_16_64;
				ribbonButton1.KeyTip = "SPT";
				ribbonCreated = true;
			}
		}
		#endregion
		public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule) {
		}

		public void Undo(string operationId) {
		}
	}
}
