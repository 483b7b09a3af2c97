/*
 * Connects the substring tools to the host add-in module. The constructor stores itself as the
 * static instance, takes the module and Excel events from the main module, and subscribes to the
 * module's lifecycle events. When the host asks for ribbon content, GetRibbonBox builds, once and
 * only inside one named box, a menu holding five operation buttons. A click on any of those
 * buttons first runs the activation check, then passes the matching OperationType to
 * SubstringOperationsModule.doIt. Static state shared across the class is the instance, a lazily
 * built logger, and the registry key under which adxRegistry stores settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;

using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.SubstringOperations
{
    /// <summary>
    /// Each constructed object registers itself with EnableButtonsManager and replaces the static
    /// instance, so shared code can reach it through IModule or Getinstance.
    /// </summary>
    internal class AddinManager : ObroVik.AddIns.Common.IModule
	{
        /// <summary>
        /// Host add-in module taken from the main module in the constructor; its container owns
        /// every ribbon control created in GetRibbonBox.
        /// </summary>
        MSO.ADXAddinModule module = null;
        /// <summary>
        /// Excel application events obtained from the main module in the constructor.
        /// </summary>
        public MSO.ADXExcelAppEvents events = null;

        /// <summary>
        /// Set by the constructor; null until the first AddinManager is built, and the most
        /// recently built one replaces any earlier one.
        /// </summary>
        private static AddinManager instance = null;
        /// <summary>
        /// Backing field for addinSettings, created on first read.
        /// </summary>
        private adxRegistry _addinSettings = null;
        /// <summary>
        /// Created in GetRibbonBox and null until then, so enableButtons has nothing to change
        /// before the ribbon is built.
        /// </summary>
        ADXRibbonMenu ribbonMenu = null;

        /// <summary>
        /// OnRibbonButtonClick compares the sender with these fields by reference to pick the
        /// operation, so each must hold the exact object added to the menu.
        /// </summary>
        ADXRibbonButton rbRemoveSubstrings = null;
        ADXRibbonButton rbRemoveRowsBySubstrings = null;
        ADXRibbonButton rbExtractSubstrings = null;
        ADXRibbonButton rbReplaceSubstrings = null;
        ADXRibbonButton rbAddSubstrings = null;
        /// <summary>
        /// Guards GetRibbonBox so the menu and its buttons are created only once, even if the host
        /// asks for the box again.
        /// </summary>
        private bool ribbonCreated = false;

		/// <summary>
		/// Icon shown in the launch-check and warning dialogs raised from doClick.
		/// </summary>
		private System.Drawing.Icon getCurrentIcon()
		{
			return AddinImages.substring_tools_all_16_64;
		}
		private string getCurrentTitle()
		{
			return Localization.strings.ProductNameShortExtractSubstrings;
		}

		private static Logger logger = null;

		/// <summary>
		/// Fixed to false, which makes EnableWorkbookAutoBackup false whatever the shared
		/// auto-backup setting holds.
		/// </summary>
		internal static bool IsAutoBackupEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// True only when both this module's switch and AutoBackup.Settings.Enabled are on; the
		/// &amp;&amp; skips reading the shared setting when the first is false.
		/// </summary>
		internal static bool EnableWorkbookAutoBackup
		{
			get
			{
				return IsAutoBackupEnabled && AutoBackup.Settings.Enabled;
			}
		}

		/// <summary>
		/// Created on first access with the product name and this assembly's version string, then
		/// reused for every later message.
		/// </summary>
		public static Logger Logger
		{
			get
			{
				if (logger == null)
				{
					logger = new Logger(Localization.strings.ProductNameExtractSubstrings, Assembly.GetExecutingAssembly().GetName().Version.ToString(), true, true, false);
				}
				return logger;
			}
		}

		/// <summary>
		/// Returns the object stored by the most recent constructor call, or null if none has run
		/// yet.
		/// </summary>
		internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Created on first read and kept, so this property never returns null; it is a separate
        /// object from the one behind Reg.
        /// </summary>
        public adxRegistry addinSettings
        {
            get
            {
                if (this._addinSettings == null)
                {
                    this._addinSettings = new adxRegistry();
                }
                return this._addinSettings;
            }
        }



		/// <summary>
		/// Computed anew on every read from the product name and the user-settings name; every
		/// adxRegistry property reads and writes under this key.
		/// </summary>
		public static string OptionsKey
		{
			get
			{
				return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductNameExtractSubstrings, _TalraRen.Localization.strings.UserSettingsRegistryName);
			}
		}

		internal ADXAddinModule Module
		{
			get
			{
				return this.module;
			}
		}

		/// <summary>
		/// Cultures are set first so every localized string read later, such as ribbon captions,
		/// tips and messages, comes from the add-in's culture.
		/// </summary>
		internal AddinManager(IMainModule mainModule)
		{
			Localization.strings.Culture = adxAddinUtils.AddinCulture;
			Localization.messages.Culture = adxAddinUtils.AddinCulture;
			Localization.ui.Culture = adxAddinUtils.AddinCulture;

			// Registration lets the shared manager reach this object through
			// IModule.EnableButtons.
			EnableButtonsManager.Add(this);

			instance = this;
			this.events = mainModule.GetEvents();
			this.module = mainModule.Instance;

			// Lifecycle handlers are wired here; startup completion is where the settings object
			// behind Reg gets created.
			this.module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
			this.module.AddinFinalize += new ADXEvents_EventHandler(this.module_AddinFinalize);

			this.module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinStartupComplete);

			this.module.AddinBeginShutdown += new ObroVik.MSO.ADXEvents_EventHandler(this.onModule_AddinBeginShutdown);
		}

		private void onModule_AddinBeginShutdown(object sender, EventArgs e)
		{
			Excel.Application app = adxExcelUtils.Application.excelApp as Excel.Application;
		}

		private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            bool creatingUserControl = (this.module as IMainModule).GetUserControl();
        }
        private void module_AddinFinalize(object sender, EventArgs e)
        {
        }

        private adxRegistry reg;

		/// <summary>
		/// When GetUserControl returns false the method leaves reg unset, so Reg keeps returning
		/// null.
		/// </summary>
		private void onModule_AddinStartupComplete(object sender, EventArgs e)
		{
			bool creatingUserControl = (this.module as IMainModule).GetUserControl();
			if (!creatingUserControl)
			{
				return;
			}

            reg = new adxRegistry();
        }

        /// <summary>
        /// Same signature as OnRibbonButtonClick, but goes through the full launch sequence in
        /// doClick rather than dispatching an operation.
        /// </summary>
        void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            doClick();
        }

		/// <summary>
		/// Null until onModule_AddinStartupComplete has run with GetUserControl returning true.
		/// </summary>
		public adxRegistry Reg
		{
			get
			{
				return this.reg;
			}
		}

		/// <summary>
		/// Runs a fixed chain of checks, any of which can end the click: general launch conditions,
		/// the activation dialogue, the user-control check, the Excel version and sheet protection;
		/// startForm is reached only when all pass. The WriteLine calls trace each step.
		/// </summary>
		private void doClick()
		{
			Logger.AddMessage("Ixnenex: doClick");

			adxUtils.WriteLine("@@@ CheckBeforeStartAnyAddin", (string)null);
			// A false result means the launch conditions refused the start, so no later check
			// runs.
			if (!LaunchConditions.CheckBeforeStartAnyAddin(
					getCurrentIcon(),
					Localization.strings.ProductNameShortExtractSubstrings))
			{
				return;
			}
			adxUtils.WriteLine("@@@ new AdxThreadInfoCheck(true)", (string)null);
			// The result of Execute is not read here; the flow goes on to the user-control check
			// either way.
			AdxThreadInfoCheck thrInfCheck = new AdxThreadInfoCheck(true);
			adxUtils.WriteLine("@@@ thrInfCheck.Execute", (string)null);
			thrInfCheck.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.WindowModal, DisplayModeParameters.Instance, true);

			adxUtils.WriteLine("@@@ IsUserControlWhenRibbonClick", (string)null);
			if (!LaunchConditions.IsUserControlWhenRibbonClick(
					Localization.strings.ProductNameShortExtractSubstrings))
			{
				return;
			}

			// An unsupported Excel build gets a warning naming the product and the required build,
			// and nothing further runs.
			if (adxExcelUtils.Application.appVersion == ExcelVersion.Unsupported)
			{
				string requiredBuild = "2021.2.0";
				Messages.ShowWarning(
									this.getCurrentIcon(), 
									string.Format(AddIns.Templates.Localization.messages.NotSupportVersionFormat, this.getCurrentTitle(), requiredBuild),
									this.getCurrentTitle());
				return;
			}

		    // Declared outside the try so the finally block can release it.
		    Excel.Worksheet activeWorkSheet = null;
			try
			{
				adxUtils.WriteLine("@@@ xlApp.ActiveSheet as Excel.Worksheet", (string)null);
				// The as cast yields null when the active sheet is not a worksheet, for example a
				// chart sheet, and the protection check is then skipped.
				activeWorkSheet = (adxExcelUtils.Application.ActiveSheet as Excel.Worksheet);
				if (activeWorkSheet != null)
				{
					adxUtils.WriteLine("@@@ adxWorksheetUtils.IsProtected", (string)null);
					// A true result ends the click; the finally block still runs before the method
					// returns.
					if (adxWorksheetUtils.IsProtected(activeWorkSheet, true, this.getCurrentTitle(), this.getCurrentIcon()))
					{
					  return;
					}
				}
			}
			finally
			{
				// Releases the COM wrapper for the sheet on every path, including the early
				// return, so no reference to it is left held.
				if (activeWorkSheet != null)
				{
					Marshal.ReleaseComObject(activeWorkSheet);
				}
				activeWorkSheet = null;
			}

		    adxUtils.WriteLine("@@@ startForm", (string)null);
			startForm();
		}

		/// <summary>
		/// Changes only the menu's state; the five buttons are reached through that menu.
		/// </summary>
		private void enableButtons(bool enabled)
		{
			if (this.ribbonMenu != null)
			{
				ribbonMenu.Enabled = enabled;
			}
		}
		private void startForm()
		{
		}
  
		/// <summary>
		/// Returns the outcome of a fresh AdxThreadInfoCheck run with the shared thread-info
		/// properties and the statistic instance; false stops OnRibbonButtonClick before any
		/// operation starts.
		/// </summary>
		private bool checkActivate()
		{
			adxUtils.WriteLine("@@@ checkActivate", (string)null);
			if (!new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
				return false;
			return true;
		}

        #region IModule Members(1)
        /// <summary>
        /// Explicit interface implementation: callers holding an IModule reach enableButtons
        /// through here.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableButtons(enable);
        }
        #endregion
        public void GetRibbonTab(ADXRibbonTab tab)
        {
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
        }

        /// <summary>
        /// Acts only for a non-null box whose Id is TabIxnenexData_GroupText_Box3, and only on the
        /// first such call; any other box is left unchanged.
        /// </summary>
        public void GetRibbonBox(ADXRibbonBox box)
        {
            if (ribbonCreated == false && box != null && box.Id == "TabIxnenexData_GroupText_Box3")
            {
                #region ADXRibbonButton onAction="RibbonAction"
                // Each button is created in the module's container with a large size, a key tip, a
                // glyph from AddinImages and OnRibbonButtonClick as its click handler.
                rbRemoveSubstrings = new ADXRibbonButton(this.module.GetContainer());
                rbRemoveSubstrings.Caption = Localization.ui.rbButtonRemoveSubstringsText;
                rbRemoveSubstrings.Id = "IxnenexSubstringTools_RemoveSubstrings";
                rbRemoveSubstrings.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
                rbRemoveSubstrings.ScreenTip = Localization.strings.ProductNameShortRemoveSubstrings;
                rbRemoveSubstrings.SuperTip = Localization.ui.rbButtonRemoveSubstringsSuperTip;
                rbRemoveSubstrings.KeyTip = "TS1";
                rbRemoveSubstrings.ImageTransparentColor = Color.Transparent;
                rbRemoveSubstrings.Glyph = AddinImages.remove_substrings_all_16_64;
                rbRemoveSubstrings.Ribbons = ADXRibbons.adxrbExcel;
                rbRemoveSubstrings.OnClick += new ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
                #endregion
                #region ADXRibbonButton onAction="RibbonAction"
                rbRemoveRowsBySubstrings = new ADXRibbonButton(this.module.GetContainer());
                rbRemoveRowsBySubstrings.Caption = Localization.ui.rbButtonRemoveRowsBySubstringsText;
                rbRemoveRowsBySubstrings.Id = "IxnenexSubstringTools_RemoveRowsBySubstrings";
                rbRemoveRowsBySubstrings.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
                rbRemoveRowsBySubstrings.ScreenTip = Localization.strings.ProductNameShortRemoveRowsBySubstrings;
                rbRemoveRowsBySubstrings.SuperTip = Localization.ui.rbButtonRemoveRowsBySubstringsSuperTip;
                rbRemoveRowsBySubstrings.KeyTip = "TS2";
                rbRemoveRowsBySubstrings.ImageTransparentColor = Color.Transparent;
                rbRemoveRowsBySubstrings.Glyph = AddinImages.remove_rows_by_substrings_all_16_64;
                rbRemoveRowsBySubstrings.Ribbons = ADXRibbons.adxrbExcel;
                rbRemoveRowsBySubstrings.OnClick += new ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
                #endregion
                #region ADXRibbonButton onAction="RibbonAction"
                rbExtractSubstrings = new ADXRibbonButton(this.module.GetContainer());
                rbExtractSubstrings.Caption = Localization.ui.rbButtonExtractSubstringsText;
                rbExtractSubstrings.Id = "IxnenexSubstringTools_ExtractSubstrings";
                rbExtractSubstrings.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
                rbExtractSubstrings.ScreenTip = Localization.strings.ProductNameShortExtractSubstrings;
                rbExtractSubstrings.SuperTip = Localization.ui.rbButtonExtractSubstringsSuperTip;
                rbExtractSubstrings.KeyTip = "TS3";
                rbExtractSubstrings.ImageTransparentColor = Color.Transparent;
                rbExtractSubstrings.Glyph = AddinImages.extract_substrings_all_16_64;
                rbExtractSubstrings.Ribbons = ADXRibbons.adxrbExcel;
                rbExtractSubstrings.OnClick += new ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
                #endregion
                #region ADXRibbonButton onAction="RibbonAction"
                rbReplaceSubstrings = new ADXRibbonButton(this.module.GetContainer());
                rbReplaceSubstrings.Caption = Localization.ui.rbButtonReplaceSubstringsText;
                rbReplaceSubstrings.Id = "IxnenexSubstringTools_ReplaceSubstrings";
                rbReplaceSubstrings.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
                rbReplaceSubstrings.ScreenTip = Localization.strings.ProductNameShortReplaceSubstrings;
                rbReplaceSubstrings.SuperTip = Localization.ui.rbButtonReplaceSubstringsSuperTip;
                rbReplaceSubstrings.KeyTip = "TS4";
                rbReplaceSubstrings.ImageTransparentColor = Color.Transparent;
                rbReplaceSubstrings.Glyph = AddinImages.replace_substrings_all_16_64;
                rbReplaceSubstrings.Ribbons = ADXRibbons.adxrbExcel;
                rbReplaceSubstrings.OnClick += new ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
				#endregion
				#region ADXRibbonButton onAction="RibbonAction"
				rbAddSubstrings = new ADXRibbonButton(this.module.GetContainer());
				rbAddSubstrings.Caption = Localization.ui.rbButtonAddSubstringsText;
				rbAddSubstrings.Id = "IxnenexSubstringTools_AddSubstrings";
				rbAddSubstrings.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
				rbAddSubstrings.ScreenTip = Localization.strings.ProductNameShortAddSubstrings;
				rbAddSubstrings.SuperTip = Localization.ui.rbButtonAddSubstringsSuperTip;
				rbAddSubstrings.KeyTip = "TS4";
				rbAddSubstrings.ImageTransparentColor = Color.Transparent;
				rbAddSubstrings.Glyph = AddinImages.add_substrings_all_16_64;
				rbAddSubstrings.Ribbons = ADXRibbons.adxrbExcel;
				rbAddSubstrings.OnClick += new ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
				#endregion

				#region ADXRibbonMenu
				// The menu goes into the box before it gets its children; the order of the
				// Controls.Add calls below sets the order of the items in the menu.
				ribbonMenu = new ADXRibbonMenu(this.module.GetContainer());
				box.Controls.Add(ribbonMenu);
				ribbonMenu.Caption = Localization.ui.rbButtonText;
				ribbonMenu.Controls.Add(rbRemoveSubstrings);
				ribbonMenu.Controls.Add(rbRemoveRowsBySubstrings);
				ribbonMenu.Controls.Add(rbExtractSubstrings);
				ribbonMenu.Controls.Add(rbReplaceSubstrings);
				ribbonMenu.Controls.Add(rbAddSubstrings);
                ribbonMenu.Id = "IxnenexSubstringTools_SubstringsTools";
                ribbonMenu.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
                ribbonMenu.ItemSize = ADXRibbonXItemSize.RibbonControlSizeLarge;
                ribbonMenu.ScreenTip = Localization.strings.ProductNameShort;
                ribbonMenu.SuperTip = Localization.ui.rbButtonTextSuperTip;
                ribbonMenu.ImageTransparentColor = Color.Transparent;
				ribbonMenu.Glyph = AddinImages.substring_tools_all_16_64;
				ribbonMenu.KeyTip = "ASZ";
				ribbonMenu.Ribbons = ADXRibbons.adxrbExcel;
                #endregion

                // Set last, after all controls exist, so a later call for the same box does not
                // add a second menu.
                ribbonCreated = true;
            }
        }
        #region IModule members (population of the context menus)
        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }
        #endregion
        #region ADXRibbonButton OnAction members for the above buttons
        /// <summary>
        /// Runs the activation check first; on success the sender is matched by reference against
        /// the five button fields and the matching OperationType goes to
        /// SubstringOperationsModule.doIt, while a sender matching none does nothing.
        /// </summary>
        public void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!checkActivate())
                return;
            if (sender == rbRemoveSubstrings)
            {
                SubstringOperationsModule.doIt(OperationType.RemoveSubstrings);
            }
            if (sender == rbRemoveRowsBySubstrings)
            {
                SubstringOperationsModule.doIt(OperationType.RemoveRowsBySubstrings);
            }
            if (sender == rbExtractSubstrings)
            {
                SubstringOperationsModule.doIt(OperationType.ExtractSubstrings);
            }
            if (sender == rbReplaceSubstrings)
            {
                SubstringOperationsModule.doIt(OperationType.ReplaceSubstrings);
            }
			if (sender == rbAddSubstrings)
			{
				SubstringOperationsModule.doIt(OperationType.AddSubstrings);
			}
		}
		#endregion
		public void Undo(string operationId)
        {
        }

    }
}
