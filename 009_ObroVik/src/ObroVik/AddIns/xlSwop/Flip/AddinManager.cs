using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Templates;

using global::AddIns.Templates.Statistic;
using ObroVik.AddIns.xlSwop.Localization;
using ProgressForm = ObroVik.AddIns.Templates.ProgressForm;

namespace ObroVik.AddIns.xlSwop.Flip
{
	/// <summary>
	/// Represents the Flip module that is responsible for handling add-in lifecycle events.
	/// </summary>
	internal class AddinManager : IModule
	{
		private static AddinManager instance = null;

		/// <summary>
		/// Ribbon clicks post these codes through the module's SendMessage, and
		/// module_OnSendMessage maps each one back to an action. The three values must stay
		/// distinct.
		/// </summary>
		internal static int WM_USERCOMMAND_FLIPVERTICAL = 0x1111; // #1111 = 4369
		internal static int WM_USERCOMMAND_FLIPHORISONTAL = 0x1112; // #1112 = 4370
		/// <summary>
		/// Handling of this code reads Instance.Param, so Param has to be set before the message
		/// arrives.
		/// </summary>
		internal static int WM_USERCOMMAND_DOFLIP = 0x1113;        // #1113 = 4371
		private static Logger logger = null;

		private FlipForm frm;
		private ADXAddinModule module;
		private ADXExcelAppEvents events;
		private ADXRibbonMenu flipSplitRibbonMenu;
		private ADXRibbonButton flipHRibbonButton;
		private ADXRibbonButton flipVRibbonButton;
		private bool ribbonSplitCreated;
		
		internal FlipParams Param;

		/// <summary>
		/// Gets the Module instance.
		/// </summary>
		public static AddinManager Instance => instance;

		/// <summary>
		/// Gets the ADX add-in module.
		/// </summary>
		internal ADXAddinModule Module => module;

		internal static AddinManager Getinstance()
		{
			return instance;
		}

		internal static bool IsCollection => true;

		internal static bool IsBusinessVersion
		{
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// True to enable auto backup for this addin.
		/// </summary>
		internal static bool IsAutoBackupEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the logger.
		/// </summary>
		public static Logger Logger
		{
			get
			{
				// The logger is created lazily on first access and then shared by every caller.
				if (logger == null)
					logger = new Logger(stringsFlip.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
				return logger;
			}
		}

		/// <summary>
		/// Creates a new instance of the AddinManager class.
		/// </summary>
		/// <param name="mainModule">The main module that contains this add-in module.</param>
		internal AddinManager(IMainModule mainModule)
		{
			EnableButtonsManager.Add(this);

			instance = this;
			events = mainModule.GetEvents();
			module = mainModule.Instance;

			//module events
			module.OnSendMessage += new ADXSendMessage_EventHandler(module_OnSendMessage);
			module.AddinInitialize += new ADXEvents_EventHandler(module_AddinInitialize);
			module.AddinFinalize += new ADXEvents_EventHandler(module_AddinFinalize);
			module.AddinStartupComplete += new ADXEvents_EventHandler(module_AddinStartupComplete);
		}

		/// <summary>
		/// Starts flip code.
		/// </summary>
		private void startFlipForm(FlipFormType flipFormType)
		{
			adxUtils.WriteLine("@@@!!! StartFlipForm StartForm");
			System.Drawing.Icon companyLogo = (flipFormType == FlipFormType.Horizontal) ? AddinImages.flip_horizontal_all_16_64 : AddinImages.flip_vertical_all_16_64;
			string caption = stringsFlip.ProductNameShort;

			// On an unsupported Excel version the pressed state of the clicked button is cleared
			// before the warning. Otherwise the button would stay shown as pressed.
			if (adxExcelUtils.Application.appVersion == ExcelVersion.ecelVersionNot)
			{
				switch (flipFormType)
				{
					case FlipFormType.Vertical:
						flipVRibbonButton.Pressed = false;
						break;
					case FlipFormType.Horizontal:
						flipHRibbonButton.Pressed = false;
						break;
				}
				string requiredExcelVersion = "2021.2.0";
				Messages.ShowWarning(companyLogo, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, requiredExcelVersion, _TalraRen.AddinModule.ProductNameShort));
				return;
			}

			if (!LaunchConditions.CheckBeforeStartAnyAddin(companyLogo, caption))
				return;
			// The call result is compared to the combined success flags. Any other combination,
			// including a partial success, stops the launch.
			if (LaunchConditions.Check(companyLogo, caption, LaunchConditions.lcKind.Protection, LaunchConditions.lcKind.Workbook) == (LaunchConditions.CheckResult.ethNotError | LaunchConditions.CheckResult.ethOperationSuccessful) == false)
				return;

			// The dialog opens only if the thread info check passes. The result starts as Cancel,
			// so a failed check returns without opening it.
			DialogResult drt = DialogResult.Cancel;			
			AdxThreadInfoCheck threadInfoCheck = new AdxThreadInfoCheck(IsCollection);
			using (AdxThreadInfo thrInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
			{
				if (threadInfoCheck.Execute(thrInfo))
					drt = DialogResult.OK;
			}
			if (drt != DialogResult.OK)
				return;

			string sRange = string.Empty;
			
			Range rngInput = null;
			Areas areas = null;
			try
			{	
				Range r1;

				// If there is no Excel application, sRange stays empty and the form opens with no
				// address.
				if (adxExcelUtils.Application.excelApp != null)
				{
					if (LaunchConditions.Check(flipFormType == FlipFormType.Horizontal ? AddinImages.flip_horizontal_all_16_64 : AddinImages.flip_vertical_all_16_64,
							stringsFlip.ProductNameShort,
							LaunchConditions.lcKind.Workbook) == (LaunchConditions.CheckResult.ethNotError | LaunchConditions.CheckResult.ethOperationSuccessful) == false)
						return;
										
					rngInput = adxExcelUtils.Application.excelApp.Selection as Range;
					// This guard also covers a null Selection, for example when the selection is a
					// shape, because the as cast then gives null.
					if (FlipForm.RangeIsNotValid(rngInput))
						return;

					areas = rngInput.Areas;
					// Only the address of the first area is used. For a selection like "A1:B2,D4"
					// the form gets "A1:B2", and the loop breaks as soon as it reaches a second
					// area.
					for (int i = 1; i <= areas.Count; i++)
					{
						r1 = areas[i];
						if(i == 1)
						{
							sRange = adxRangeUtils.GetLocalAddress(r1);
						}
						if (i > 1)
						{
							// Breaking here skips the release below, so the second area's object
							// is not released inside the loop.
							break;
						}
						Marshal.ReleaseComObject(r1);
						r1 = null;
					}
				}
			}
			finally
			{
				// The areas and selection objects are released on every path, including the early
				// returns, so no COM references are held once the dialog opens.
				adxUtils.ReleaseComObject(areas);
				adxUtils.ReleaseComObject(rngInput);
				rngInput = null;
			}

			using (AdxThreadInfo thrInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
			{
				frm = new FlipForm(sRange, flipFormType, thrInfo);
				var resultFrm = frm.ShowDialogEx(NativeMethods.WinAPI.GetActiveWindow());
				// Any dialog result other than OK is counted as Other in the usage statistics.
				Statistic.Increase(Addin.Flip, resultFrm == DialogResult.OK ? IncreaseType.Success : IncreaseType.Other);
			}
		}

		/// <summary>
		/// Enables or disables module buttons.
		/// </summary>
		/// <param name="enable">True to enable, false to disable.</param>
		void IModule.EnableButtons(bool enable)
		{
			this.EnableButtons(enable);
		}

		/// <summary>
		/// Enables or disables module buttons.
		/// </summary>
		/// <param name="enabled">True to enable, false to disable.</param>
		private void EnableButtons(bool enabled)
		{
			if (flipSplitRibbonMenu != null)
				flipSplitRibbonMenu.Enabled = enabled;
			if (flipVRibbonButton != null)
				flipVRibbonButton.Enabled = enabled;
			if (flipHRibbonButton != null)
				flipHRibbonButton.Enabled = enabled;
		}

		/// <summary>
		/// Fires after the Module creation. Creates the user control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event data.</param>
		private void module_AddinInitialize(object sender, EventArgs e)
		{
			IMainModule mainModule = (Module as IMainModule);
			var control = mainModule.GetUserControl();
		}

		/// <summary>
		/// Fires after startup completion. Creates the user control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event data.</param>
		private void module_AddinStartupComplete(object sender, EventArgs e)
		{
			IMainModule mainModule = (Module as IMainModule);
			var control = mainModule.GetUserControl();
		}	

		/// <summary>
		/// Handles messages sent to add-in.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event data.</param>
		private void module_OnSendMessage(object sender, ADXSendMessageEventArgs e)
		{
			if(e.Message == WM_USERCOMMAND_FLIPHORISONTAL)
			{	
				// Pending window messages are pumped before the dialog opens, so the ribbon
				// finishes its click handling first.
				System.Windows.Forms.Application.DoEvents();
				startFlipForm(FlipFormType.Horizontal);
			}
			if (e.Message == WM_USERCOMMAND_FLIPVERTICAL)
			{
				System.Windows.Forms.Application.DoEvents();
				startFlipForm(FlipFormType.Vertical);
			}
			if (e.Message == WM_USERCOMMAND_DOFLIP) // do flip
			{
				System.Windows.Forms.Application.DoEvents();				
				// Screen updating, events, alerts and calculation are switched off for the whole
				// flip. The previous calculation mode is read before it is changed, so the finally
				// block can restore it.
				adxExcelUtils.Application.ScreenUpdating = false;
				XlCalculation prevCalculation = adxExcelUtils.Application.Calculation;
				adxExcelUtils.Application.EnableEvents = false;
				adxExcelUtils.Application.DisplayAlerts = false;
				adxExcelUtils.Application.Calculation = XlCalculation.xlCalculationManual;

				try
				{
					// If Param is null at this point, this line throws, and the Param.Dispose call
					// in the finally block throws too.
					if(Instance.Param.range != null)
					{
						var ap = new ActionProcess();
						// The crash marker is set before the work and cleared only after a
						// successful run. A cancelled or failed run returns early and leaves the
						// marker in place.
						CrashControl.MarkAddin(Addin.Flip);

						// The progress display is requested only when ProgressCount is above 1.
						if (ProgressForm.DialogExecuteThread(
							ap.FlipExecute, Instance.Param.ProgressCount > 1, Instance.Param, stringsFlip.ProductNameShort)
							!= DialogResult.OK)
						{							
							Messages.ShowInformation(AddinImages.flip_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningAddInStopped, stringsFlip.ProductNameShort);
							return;
						}
						
						CrashControl.ClearAddinMarker(Addin.Flip);
						
						// Open forms are notified only after a completed flip.
						AdxHelper.FormsManager.Notify(new IntPtr(1), IntPtr.Zero);
					}
				}
				finally
				{
					// Param is disposed and cleared on every path, so each DOFLIP message needs
					// freshly set parameters.
					Instance.Param.Dispose();
					Instance.Param = null;
					adxExcelUtils.ReleaseMemory();					
					// These settings are restored even when the flip fails or is cancelled, so
					// Excel does not stay with updating, events, alerts or automatic calculation
					// turned off.
					adxExcelUtils.Application.ScreenUpdating = true;
					adxExcelUtils.Application.EnableEvents = true;
					adxExcelUtils.Application.DisplayAlerts = true;
					adxExcelUtils.Application.Calculation = prevCalculation;
				}
			}
		}

		/// <summary>
		/// Fires after finalizing the add-in module.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event data.</param>
		private void module_AddinFinalize(object sender, EventArgs e)
		{
			var appl = adxExcelUtils.Application;
		}
		
		/// <summary>
		/// Vertical button click handler.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="control">A reference to the control that has been clicked.</param>
		/// <param name="pressed">Defines whether the control is pressed or not.</param>
		private void FlipVertical_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			// The click only posts a message. The real work runs later in module_OnSendMessage.
			instance.module.SendMessage(WM_USERCOMMAND_FLIPVERTICAL);
		}

		/// <summary>
		/// Horizontal button click handler.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="control">A reference to the control that has been clicked.</param>
		/// <param name="pressed">Defines whether the control is pressed or not.</param>
		private void FlipHorizontal_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			instance.module.SendMessage(WM_USERCOMMAND_FLIPHORISONTAL);
		}

		/// <summary>
		/// Called for each ADXRibbonTab control created in the Excel UI. Use this procedure to modify properties and event handlers of a specific ADXRibbonTab control before it is inserted into the Ribbon UI.
		/// </summary>
		/// <param name="tab">The ADXRibbonTab control being inserted.</param>
		public void GetRibbonTab(ADXRibbonTab tab)
		{
		}

		/// <summary>
		/// Called for each ADXRibbonGroup control created in the Excel UI. Use this procedure to modify properties and event handlers of a specific ADXRibbonTab control before it is inserted into the Ribbon UI.
		/// </summary>
		/// <param name="group">The ADXRibbonGroup control being inserted.</param>
		public void GetRibbonGroup(ADXRibbonGroup group)
		{
		}


		/// <summary>
		/// Called for each ADXRibbonBox that is created. Use this to modify properties and event handlers of a specific ADXRibbonBox control before the control is inserted into the Ribbon UI.
		/// </summary>
		/// <param name="box">Reference to a ADXRibbonBox control.</param>
		public void GetRibbonBox(ADXRibbonBox box)
		{
			#region BUTTON FLIP
			// The menu is built only once, the first time the box with this Id arrives. Later
			// calls for the same box are ignored.
			if (ribbonSplitCreated == false && box != null && box.Id == "TabIxnenexTools_GroupTransform_Box2")
			{
				this.flipSplitRibbonMenu = new ADXRibbonMenu(this.module.GetContainer());
				// The menu is added to the box before its properties are set. Each button is
				// likewise added to the menu before it is configured.
				box.Controls.Add((ADXRibbonCustomControl)this.flipSplitRibbonMenu);
				this.flipSplitRibbonMenu.Id = "TabIxnenexTools_GroupTransform_MenuFlip";
				this.flipSplitRibbonMenu.ItemSize = ADXRibbonXItemSize.Normal;
				this.flipSplitRibbonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
				this.flipSplitRibbonMenu.Glyph = AddinImages.flip_all_16_64;
				this.flipSplitRibbonMenu.Caption = ui.flipSplitRibbonMenuCaption;
				this.flipSplitRibbonMenu.ScreenTip = ui.flipSplitRibbonMenuScreenTip;
				this.flipSplitRibbonMenu.SuperTip = ui.flipSplitRibbonMenuSuperTip;
				this.flipSplitRibbonMenu.KeyTip = "FLP";

				this.flipVRibbonButton = new ADXRibbonButton(this.module.GetContainer());
				this.flipSplitRibbonMenu.Controls.Add((ADXRibbonCustomControl)this.flipVRibbonButton);
				this.flipVRibbonButton.Caption = ui.VerticalRibbonButtonCaption;
				this.flipVRibbonButton.Id = "TabIxnenexTools_GroupTransform_ButtonVerticalFlip";
				this.flipVRibbonButton.Size = ADXRibbonXControlSize.Regular;
				this.flipVRibbonButton.ScreenTip = stringsFlip.ProductNameShort;
				this.flipVRibbonButton.SuperTip = ui.flipVRibbonButtonSuperTip;
				this.flipVRibbonButton.KeyTip = "V";
				this.flipVRibbonButton.ImageTransparentColor = Color.Transparent;
				this.flipVRibbonButton.Glyph = AddinImages.flip_vertical_all_16_64;
				this.flipVRibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
				this.flipVRibbonButton.OnClick += new ADXRibbonOnAction_EventHandler(this.FlipVertical_OnClick);

				this.flipHRibbonButton = new ADXRibbonButton(this.module.GetContainer());
				this.flipSplitRibbonMenu.Controls.Add((ADXRibbonCustomControl)this.flipHRibbonButton);
				this.flipHRibbonButton.Caption = ui.HorizontalRibbonButtonCaption;
				this.flipHRibbonButton.Id = "TabIxnenexTools_GroupTransform_ButtonHorizontalFlip";
				this.flipHRibbonButton.Size = ADXRibbonXControlSize.Regular;
				this.flipHRibbonButton.ScreenTip = stringsFlip.ProductNameShort;
				this.flipHRibbonButton.SuperTip = ui.flipHRibbonButtonSuperTip;
				this.flipHRibbonButton.KeyTip = "H";
				this.flipHRibbonButton.ImageTransparentColor = Color.Transparent;
				this.flipHRibbonButton.Glyph = AddinImages.flip_horizontal_all_16_64;
				this.flipHRibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
				this.flipHRibbonButton.OnClick += new ADXRibbonOnAction_EventHandler(this.FlipHorizontal_OnClick);
				ribbonSplitCreated = true;
			}
			#endregion
		}


		/// <summary>
		/// Called when a context menu is about to be displayed. Use this procedure to add or remove context menus and context menu items, or to modify context menu item properties.
		/// </summary>
		public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
		{
		}
      
        public void Undo(string operationId)
        {}
	}
}
