/*
 * Wires the merge-tables feature into the host add-in. The constructor hooks the main module's
 * lifecycle events and registers with EnableButtonsManager. The ribbon callbacks build one button,
 * either in a new group on a tab or in a menu inside an existing box, and a click runs the launch
 * checks before the wizard is shown. The static instance, options key, logger and feature flags
 * reach other code through static members. The ribbon controls stay in fields so that enableRibbon
 * can later show or enable them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.AddIns.Common;
using AddIns;
using AddIns.Templates.Statistic;
using ObroVik.AddIns.XL;

using ObroVik.MSO;

using ObroVik.AddIns.XLMergeTables.Localization;
using ObroVik.NativeMethods;
using _TalraRen;

using System.Reflection;

using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables
{
	[System.Runtime.InteropServices.ComVisible(false)]
	internal partial class AddinManager : IModule
	{
		/// <summary>
		/// Set by the constructor and returned by Getinstance, so it holds the most recently
		/// constructed manager.
		/// </summary>
		private static AddinManager instance;
		internal ADXAddinModule Module;
		private MtwWizard wizard;
		private ADXRibbonButton ribbonButton;
		private ADXRibbonGroup ribbonGroup;
		private ADXRibbonTab ribbonTab;
		/// <summary>
		/// Set by whichever of GetRibbonGroup or GetRibbonBox first builds the button; afterwards
		/// both return early, so only one button is ever created.
		/// </summary>
		private bool ribbonCreated;
		private ADXExcelAppEvents events;
		private static Logger logger;

		/// <summary>
		/// Reads and writes the menu through the module cast to AddinModule, so Module must be an
		/// AddinModule when this is used.
		/// </summary>
		internal ADXRibbonMenu RibbonMenu
		{
			get
			{
				return ((AddinModule)this.Module).MergeTablesRibbonMenu;
			}
			set
			{
				((AddinModule)this.Module).MergeTablesRibbonMenu = value;
			}
		}

		/// <summary>
		/// Resource cultures are set first so every localized string read later matches the add-in
		/// culture. The module's events are then subscribed, so the handlers below run from the
		/// host's lifecycle.
		/// </summary>
		internal AddinManager(IMainModule mainModule)
		{
			ObroVik.AddIns.XLMergeTables.Localization.strings.Culture = adxAddinUtils.AddinCulture;
			messages.Culture = adxAddinUtils.AddinCulture;
			ui.Culture = adxAddinUtils.AddinCulture;
			EnableButtonsManager.Add((IModule)this);
			// Any later construction replaces this static reference.
			AddinManager.instance = this;
			this.events = mainModule.GetEvents();
			this.Module = mainModule.Instance;
			this.Module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
			// AddinFinalize gets two handlers, attached here and two lines below, and both run.
			// With IsCollection true, only onModule_AddinFinalize disposes the forms manager.
			this.Module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinilize);
			this.Module.AddinStartupComplete += new ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
			this.Module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinalize);
		}

		/// <summary>
		/// Returns early when no Excel application was recorded, so static forms are disposed only
		/// after an Excel session exists.
		/// </summary>
		private void onModule_AddinFinalize(object sender, EventArgs e)
		{
            if (ObroVik.AddIns.XL.adxExcelUtils.Application == null)
                return;
            AdxHelper.FormsManager.DisposeStatic();
		}

		void IModule.EnableButtons(bool enable)
		{
			this.enableRibbon(enable);
		}

		/// <summary>
		/// Enabling also makes the tab, group and button visible. Disabling only clears Enabled and
		/// leaves visibility as it was. The null checks cover calls made before the ribbon is
		/// built.
		/// </summary>
		private void enableRibbon(bool enabled)
		{
			if (enabled)
			{
				if (this.ribbonTab != null)
					this.ribbonTab.Visible = true;
				if (this.ribbonGroup != null)
					this.ribbonGroup.Visible = true;
				if (this.ribbonButton != null)
					this.ribbonButton.Visible = true;
			}
			if (this.ribbonButton == null)
				return;
			this.ribbonButton.Enabled = enabled;
		}

		private void doFirstStart()
		{
			try
			{
				using (new AdxThreadInfo(Consts.GetThreadInfoProperties(), (RoamingProfile)null))
				{
				}
			}
			finally
			{
				Options.Instance.FirstStart = false;
			}
		}


		/// <summary>
		/// The order is: launch conditions, then clearing the backup owner, then the version check,
		/// then the thread-info check. The wizard opens only if every step passes.
		/// </summary>
		private void runWizard()
		{
			if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.merge_tables_all_16_64, ObroVik.AddIns.XLMergeTables.Localization.strings.ProductNameShort))
				return;
			AutoBackup.ClearBackupOwnerOperation();
			// An unknown Excel version gets a warning naming the minimum supported version instead
			// of the wizard.
			if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
			{
				string minSupportVersion = "2021.2.0";
                Messages.ShowWarning(AddinImages.merge_tables_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, (object)_TalraRen.AddinModule.ProductNameShort, (object)minSupportVersion), _TalraRen.AddinModule.ProductNameShort);
			}
			else
			{
				// Falls back to the Win32 active window when Excel gives no window handle, so the
				// wizard still has an owner window.
				IntPtr window = adxExcelUtils.GetActiveWindowHandle(this.Module.HostApplication as Excel._Application);
				if (window == IntPtr.Zero)
					window = WinAPI.GetActiveWindow();
				// The statistic is tagged as XLCollection or XLMergeTables by IsCollection, and
				// showWizard runs only when Execute returns true.
				if (new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance(IsCollection ? Addin.XLCollection : Addin.XLMergeTables, string.Empty, string.Empty, string.Empty)))
					showWizard(window);
			}
		}

		internal static AddinManager Getinstance()
		{
			return AddinManager.instance;
		}

		/// <summary>
		/// The registry key is built from the product name and the user-settings name.
		/// </summary>
		public static string OptionsKey
		{
            get { return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

		/// <summary>
		/// Fixed at true, which picks the collection branches in the handlers and the logger.
		/// </summary>
		internal static bool IsCollection
        {
            get { return true; }
        }

		internal static bool IsBusinessVersion
		{
			get
			{
				return false;
			}
		}

		internal static bool IsAutoBackupEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Created lazily on first access and reused; the version comes from the executing
		/// assembly.
		/// </summary>
		public static Logger Logger
		{
			get
			{
				if (AddinManager.logger == null)
					AddinManager.logger = new Logger(strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), AddinManager.IsCollection, true, false);
				return AddinManager.logger;
			}
		}

		/// <summary>
		/// The Excel utilities and culture are initialized here only when IsCollection is false.
		/// </summary>
		private void onModule_AddinInitialize(object sender, EventArgs e)
		{
			if (!(this.Module as IMainModule).GetUserControl())
				return;
			if (!IsCollection)
			{
				adxExcelUtils.Initialize(this.Module.HostApplication as Excel._Application, (object)this.Module, (Logger)null);
				ObroVik.AddIns.Common.ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

		private void onModule_AddinFinilize(object sender, EventArgs e)
		{
			if (ObroVik.AddIns.XL.adxExcelUtils.Application == null)
				return;
			if (!IsCollection)
			    AdxHelper.FormsManager.DisposeStatic();
		}

		private void onModule_AddinStartupComplete(object sender, EventArgs e)
		{
			(this.Module as IMainModule).GetUserControl();
		}

		private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
		{
			this.runWizard();
		}

		/// <summary>
		/// Stores the tab so enableRibbon can show it. Builds the merge group, then hands it to
		/// GetRibbonGroup, whose Id check matches the Id set here.
		/// </summary>
		public void GetRibbonTab(ADXRibbonTab tab)
		{
			this.ribbonTab = tab;
			// Uses the short tab caption when DPIUtils reports that short names are needed for the
			// module window.
			if (DPIUtils.IsShortRibbonTabNames(this.Module.NativeWindowHandle))
				tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
			this.ribbonGroup = new ADXRibbonGroup(((System.ComponentModel.Component)tab).Container);
            tab.Controls.Add((ADXRibbonCustomControl)this.ribbonGroup);
			this.ribbonGroup.Visible = true;
			this.ribbonGroup.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonGroupCaption;
			this.ribbonGroup.ScreenTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonGroupCaption;
			this.ribbonGroup.Shared = true;
			this.ribbonGroup.Id = "TabIxnenex_GroupMerge";
			this.ribbonGroup.Glyph = (object)AddinImages.merge_group;
			this.ribbonGroup.ImageTransparentColor = Color.Transparent;
			this.ribbonGroup.Ribbons = ADXRibbons.msoRibbonExcel;
			this.GetRibbonGroup(this.ribbonGroup);
		}

		public void GetRibbonGroup(ADXRibbonGroup group)
		{
			// Builds the button only for the group with this Id and only if no button exists yet.
			if (this.ribbonCreated || group == null || group.Id != "TabIxnenex_GroupMerge")
				return;
			this.ribbonButton = new ADXRibbonButton(this.Module.GetContainer());
            group.Controls.Add((ADXRibbonCustomControl)this.ribbonButton);
			this.ribbonButton.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonCaption;
			this.ribbonButton.Visible = true;
			this.ribbonButton.Id = "TabIxnenex_GroupMerge_MergeTwoTables";
			this.ribbonButton.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
			this.ribbonButton.ScreenTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonScreenTip;
			this.ribbonButton.SuperTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonSuperTip;
			this.ribbonButton.ImageTransparentColor = Color.Transparent;
			this.ribbonButton.KeyTip = "MTW";
			this.ribbonButton.Glyph = (object)AddinImages.merge_tables_all_16_64;
			this.ribbonButton.Ribbons = ADXRibbons.msoRibbonExcel;
			this.ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
			this.ribbonCreated = true;
		}

		/// <summary>
		/// The second way to place the button: it goes inside a new menu added to the box with this
		/// Id, not directly in the box.
		/// </summary>
		public void GetRibbonBox(ADXRibbonBox box)
		{
			if (this.ribbonCreated || box == null || box.Id != "TabIxnenexData_GroupMerge_Box1")
				return;
			this.ribbonButton = new ADXRibbonButton(this.Module.GetContainer());
			this.ribbonButton.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonCaption;
			this.ribbonButton.Visible = true;
			this.ribbonButton.Id = "TabIxnenexData_GroupMerge_MergeTables";
			this.ribbonButton.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
			this.ribbonButton.ScreenTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonScreenTip;
			this.ribbonButton.SuperTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonSuperTip;
			this.ribbonButton.KeyTip = "MTW";
			this.ribbonButton.ImageTransparentColor = Color.Transparent;
			this.ribbonButton.Glyph = (object)AddinImages.merge_tables_all_16_64;
			this.ribbonButton.Ribbons = ADXRibbons.msoRibbonExcel;
			this.ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
			this.RibbonMenu = new ADXRibbonMenu(this.Module.GetContainer());
			box.Controls.Add((ADXRibbonCustomControl)this.RibbonMenu);
			this.RibbonMenu.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.rbButtonMenuText;
			this.RibbonMenu.Controls.Add((ADXRibbonCustomControl)this.ribbonButton);
			this.RibbonMenu.Id = "IxnenexMergeTables_Tools";
			this.RibbonMenu.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
			this.RibbonMenu.ItemSize = ADXRibbonXItemSize.adxRibbonXItemSizeLarge;
			this.RibbonMenu.ScreenTip = ObroVik.AddIns.XLMergeTables.Localization.ui.rbButtonMenuScreenTip;
			this.RibbonMenu.SuperTip = ObroVik.AddIns.XLMergeTables.Localization.ui.rbButtonMenuSuperTip;
			this.RibbonMenu.ImageTransparentColor = Color.Transparent;
			this.RibbonMenu.Glyph = (object)AddinImages.merge_tables_all_16_64;
			this.RibbonMenu.KeyTip = "MTW";
			this.RibbonMenu.Ribbons = ADXRibbons.msoRibbonExcel;
			this.ribbonCreated = true;
		}

		/// <summary>
		/// Nothing is added to context menus, and Undo below does nothing.
		/// </summary>
		public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
		{
		}

		public void Undo(string operationId)
		{
		}
	}
}
