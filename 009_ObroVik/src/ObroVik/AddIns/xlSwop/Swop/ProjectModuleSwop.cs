using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;

using global::AddIns.Templates.Statistic;
using ObroVik.AddIns.xlSwop.Localization;

namespace ObroVik.AddIns.xlSwop.Swop
{
	/// <summary>
	/// Represents the Swop module that is responsible for handling add-in lifecycle events.
	/// </summary>
	internal class AddinManager : IModule
	{
		private static AddinManager instance;
		private ADXAddinModule module;
		private ADXExcelAppEvents events;
		private ADXRibbonButton swopRibbonButton;
		private bool ribbonSplitCreated;
		private SwopForm frm;
        private static Logger logger;

        public Backup bk;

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
                // The logger is created on first use and then reused.
                if (logger == null)
                    logger = new Logger(stringsSwap.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                return logger;
            }
        }

		internal ADXAddinModule Module => this.module;

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Gets the registry key of the user options.
        /// </summary>
        public static string OptionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(stringsSwap.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

		internal AddinManager(IMainModule mainModule)
		{
			EnableButtonsManager.Add(this);

			instance = this;
			events = mainModule.GetEvents();
			module = mainModule.Instance;

			//module events
			module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
			module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinalize);
			module.AddinStartupComplete += new ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
		}

		/// <summary>
		/// Shows the Swop form for the selected ranges.
		/// </summary>
		private void startSwopForm()
		{
			// Unlike Flip, this tool runs the general launch check before the version check.
			if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.swap_all_16_64, stringsSwap.ProductNameShort))
				return;

			if (adxExcelUtils.Application.appVersion == ExcelVersion.ecelVersionNot)
			{
				// The pressed state is cleared so the button does not stay shown as pressed after
				// the warning.
				swopRibbonButton.Pressed = false;
				string requiredExcelVersion = "2021.2.0";
				Messages.ShowWarning(AddinImages.swap_all_16_64, 
					string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, requiredExcelVersion, _TalraRen.AddinModule.ProductNameShort));
				return;
			}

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
			string sRange2 = string.Empty;
			Range rngInput = null;
			Areas Areas = null;
			Range r1 = null;
			
			try
			{
				if (adxExcelUtils.Application.excelApp != null)
				{
					if (LaunchConditions.Check(AddinImages.swap_all_16_64,
							stringsSwap.ProductNameShort,
							LaunchConditions.lcKind.Workbook) == (LaunchConditions.CheckResult.ethNotError | LaunchConditions.CheckResult.ethOperationSuccessful) == false)
						return;

					rngInput = adxExcelUtils.Application.excelApp.Selection as Range;
					// This guard also covers a null Selection, because the as cast gives null when
					// the selection is not a range.
					if (SwopForm.RangeIsNotValid(rngInput))
						return;

					if (rngInput != null)
					{
						// A protected or final range stops the launch. The true argument passes
						// the product name and image along with the check.
						if (adxRangeUtils.IsProtected(rngInput, true, stringsSwap.ProductNameShort, AddinImages.swap_all_16_64))
							return;
						if (adxRangeUtils.IsFinal(rngInput, true, stringsSwap.ProductNameShort, AddinImages.swap_all_16_64))
							return;

						Areas = rngInput.Areas;
						// Only the first two areas are read. For a selection like "A1:A3,C1:C3"
						// the form gets both addresses. If there is only one area, sRange2 stays
						// empty.
						for (int i = 1; i <= Areas.Count; i++)
						{
							r1 = Areas[i];
							if (i == 1)
							{
								sRange = adxRangeUtils.GetLocalAddress(r1);
							}
							if (i == 2)
							{
								sRange2 = adxRangeUtils.GetLocalAddress(r1);
							}
							if (i > 2)
							{
								// Breaking here leaves r1 holding the third area. The finally
								// block releases it.
								break;
							}
							adxUtils.ReleaseComObject(r1);
						}

						if (rngInput != null)
						{
							adxUtils.ReleaseComObject(rngInput);
						}

						// The form opens inside the try, so the finally block runs after the
						// dialog closes, disposes the form and frees the COM references.
						using (AdxThreadInfo thrInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
						{
							frm = new SwopForm(sRange, sRange2, thrInfo);
							var resultFrm = frm.ShowDialogEx(NativeMethods.WinAPI.GetActiveWindow());
							Statistic.Increase(Addin.Swap, resultFrm == DialogResult.OK ? IncreaseType.Success : IncreaseType.Other);
							// Return stays inside the using block, so thrInfo is disposed before
							// the finally block runs.
							return;
						}
					}
				}
			}
			finally
			{
				// r1 may already have been released inside the loop, so release is called on it a
				// second time here.
				adxUtils.ReleaseComObject(r1);
				adxUtils.ReleaseComObject(Areas);
				adxUtils.ReleaseComObject(rngInput);
                if (frm != null)
                {
                    frm.Dispose();
                    frm = null;
                }
                adxExcelUtils.ReleaseMemory();
			}
		}

		/// <summary>
		/// Enables or disables module buttons.
		/// </summary>
		/// <param name="enabled">True to enable, false to disable.</param>
		public void EnableButtons(bool enabled)
		{
			if (swopRibbonButton != null)
				swopRibbonButton.Enabled = enabled;
		}        
        
		/// <summary>
		/// Fires after the Module creation. Creates the user control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event data.</param>
		private void onModule_AddinInitialize(object sender, EventArgs e)
		{ 
			IMainModule mainModule = (Module as IMainModule);
			var control = mainModule.GetUserControl();
		}

		/// <summary>
		/// Fires after startup completion. Creates the user control.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event data.</param>
		private void onModule_AddinStartupComplete(object sender, EventArgs e)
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
		}

		/// <summary>
		/// Fires after finalizing the add-in module.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event data.</param>
		private void onModule_AddinFinalize(object sender, EventArgs e)
		{
			var appl = adxExcelUtils.Application;
		}

		/// <summary>
		/// Button click handler.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="control">A reference to the control that has been clicked.</param>
		/// <param name="pressed">Defines whether the control is pressed or not.</param>
		private void onRibbonButtonSwop_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
		{
			startSwopForm();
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
			// The Swop button is added only once, to the same box as the Flip menu. Which one
			// appears first depends on which module handles the box first.
			if (ribbonSplitCreated == false && box != null && box.Id == "TabIxnenexTools_GroupTransform_Box2")
			{
				this.swopRibbonButton = new ADXRibbonButton(this.module.GetContainer());
				box.Controls.Add((ADXRibbonCustomControl)this.swopRibbonButton);
				this.swopRibbonButton.Caption = ui.RibbonButtonCaption;
				this.swopRibbonButton.Id = "TabIxnenexTools_GroupTransform_ButtonSwop";
				this.swopRibbonButton.ScreenTip = stringsSwap.ProductNameShort;
				this.swopRibbonButton.SuperTip = ui.swopRibbonButtonSuperTip;
				this.swopRibbonButton.KeyTip = "SWP";
				this.swopRibbonButton.ImageTransparentColor = Color.Transparent;
				this.swopRibbonButton.Glyph = AddinImages.swap_all_16_64;
				this.swopRibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
				this.swopRibbonButton.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButtonSwop_Click);
				ribbonSplitCreated = true;
			}
		}

		/// <summary>
		/// Called when a context menu is about to be displayed. Use this procedure to add or remove context menus and context menu items, or to modify context menu item properties.
		/// </summary>
		public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
		{
		}

        public void Undo(string operationId)
        {
            // Only the "Swap" operation is undone. The backup is restored into Excel and then
            // dropped, so a second undo would fail on the null bk.
            if (operationId == "Swap")
            {
                bk.Restore(adxExcelUtils.Application.excelApp);
                bk = null;
            }
        }
    }

	/// <summary>
	/// Represents a helper class with constants needed by the add-in.
	/// </summary>
	[ComVisible(false)]
	public static class Consts
	{
		public const string CollectionKey = "Ultimate Suite for Microsoft Excel";

		public const string ADXRegistryKey = @"Software\Ixnenex\Ultimate Suite for Microsoft Excel\Swap Ranges for Excel";
		public const string OptionsKey = @"Software\Ixnenex\Ultimate Suite for Microsoft Excel\Swap Ranges for Excel\Options";

		public static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			AdxThreadInfoProperties result = new AdxThreadInfoProperties();
			// The thread info is built from this class type and the Swap resources. Flip also uses
			// this method.
			var personalThreadClassType = typeof (AdxProColThread.ProColPersonalThread25Class);
			result.Init(personalThreadClassType,
				stringsSwap.ResourceManager,
				_TalraRen.Localization.strings.ResourceManager,
				System.Reflection.Assembly.GetExecutingAssembly(),
				_TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.CollectionForExcelPro);
			return result;
		}
	}
}
