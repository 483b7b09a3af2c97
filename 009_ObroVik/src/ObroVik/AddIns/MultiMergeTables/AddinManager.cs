/*
 * Adds the merge-tables commands to the host add-in, builds their ribbon buttons and starts one of
 * two merge wizards when a button is clicked. The constructor sets resource cultures, hooks
 * lifecycle events and stores the object as the static Instance. Ribbon buttons come from
 * GetRibbonTab, GetRibbonGroup or GetRibbonBox, and the shared ribbonCreated flag lets only the
 * first successful path build them. Each click goes to runWizard, which records the ScenarioType
 * that WizardCaption and Icon read, runs launch and version checks, and opens the wizard only when
 * the thread-info check returns true.
 */
using System;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using ObroVik.MSO;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.MultiMergeTables.Localization;
using System.Reflection;
using global::AddIns.Templates.Statistic;

namespace ObroVik.AddIns.MultiMergeTables
{
	internal partial class AddinManager : IModule
	{
		internal ADXAddinModule Module;

		private ADXAddinModule module;
		/// <summary>
		/// Holds the most recently constructed manager. runWizard reads Icon and WizardCaption
		/// through it, so the caption follows the scenario only while it refers to this object.
		/// </summary>
		private static AddinManager instance;
		private MtwWizard wizard = null;

		private ADXRibbonButton ribbonButtonMLs;
		private ADXRibbonButton ribbonButtonMsL;
		private ADXRibbonGroup ribbonGroup;
		private ADXRibbonTab ribbonTab;
		/// <summary>
		/// Set once GetRibbonGroup or GetRibbonBox has built the two buttons. Both methods return
		/// early while it is set, so the buttons are created at most once.
		/// </summary>
		private bool ribbonCreated;
		private ADXExcelAppEvents events;
		private static Logger logger;

		/// <summary>
		/// Written by runWizard before any check so that WizardCaption and Icon describe the
		/// scenario being started.
		/// </summary>
		internal ScenarioType ScenarioType;

		internal ADXRibbonMenu RibbonMenu
		{
			// Requires Module to be the host AddinModule type; for any other type the as-cast
			// yields null.
			get { return (Module as global::_TalraRen.AddinModule).MergeTablesRibbonMenu; }
		}

		internal AddinManager(IMainModule mainModule)
		{
			// Set first so every resource string read later, such as captions and messages, uses
			// the add-in culture.
			strings.Culture = adxAddinUtils.AddinCulture;
			messages.Culture = adxAddinUtils.AddinCulture;
			ui.Culture = adxAddinUtils.AddinCulture;

			EnableButtonsManager.Add(this);

			module = mainModule.Instance;
			instance = this;
			events = mainModule.GetEvents();

			Module = mainModule.Instance;
			Module.AddinInitialize += new ADXEvents_EventHandler(onModule_AddinInitialize);
			// AddinFinalize gets two handlers. onModule_AddinFinilize does nothing past its null
			// check while IsCollection is true, so onModule_AddinFinalize is the one that disposes
			// the shared forms.
			Module.AddinFinalize += onModule_AddinFinilize;
			Module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);
			Module.AddinFinalize += new ADXEvents_EventHandler(onModule_AddinFinalize);
		}

		private FinalDialog _finalDialog;
		/// <summary>
		/// Disposes the cached dialog and clears the field, so the next FinalDialog read builds a
		/// new one. With no dialog it does nothing.
		/// </summary>
		public void DisposeDialogs()
		{
			if (_finalDialog != null)
			{
				_finalDialog.Dispose();
				_finalDialog = null;
			}
		}
		internal FinalDialog FinalDialog
		{
			get
			{
				// Built lazily on first read. Reading Handle creates the window handle, which is
				// logged in hexadecimal.
				if (_finalDialog == null)
				{
					_finalDialog = new FinalDialog();
					adxUtils.WriteLine("@@@" + string.Format("Ixnenex.FinalDialog.Handle {0:X}", (int)_finalDialog.Handle));
				}
				return _finalDialog;
			}
		}

		private void onModule_AddinFinalize(object sender, EventArgs e)
		{
			if (adxExcelUtils.Application == null)
				return;

			AdxHelper.FormsManager.DisposeStatic();
		}

		void IModule.EnableButtons(bool enable)
		{
			enableRibbon(enable);
		}

		/// <summary>
		/// Enabling also makes the tab, group and buttons visible, while disabling only clears
		/// Enabled and leaves visibility as it was. Each control is null-checked because it exists
		/// only after a ribbon-building method has run.
		/// </summary>
		private void enableRibbon(bool enabled)
		{
			if (enabled)
			{
				if (null != ribbonTab)
					ribbonTab.Visible = true;
				if (null != ribbonGroup)
					ribbonGroup.Visible = true;
				if (null != ribbonButtonMLs)
					ribbonButtonMLs.Visible = true;
				if (null != ribbonButtonMsL)
					ribbonButtonMsL.Visible = true;
			}

			if (null != ribbonButtonMLs)
				ribbonButtonMLs.Enabled = enabled;
			if (null != ribbonButtonMsL)
				ribbonButtonMsL.Enabled = enabled;
		}

		private void doFirstStart()
		{
			try
			{
				using (AdxThreadInfo runContext = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
				{
					return;
				}
			}
			finally
			{
				// Being in finally, it clears FirstStart however the try block exits.
				Options.Instance.FirstStart = false;
			}
		}

		#region Scenario

		internal String WizardCaption
        {
			get
            {
				// Any scenario other than MergeMasterFromMultipleLookupTables gets the MsL
				// caption, and Icon follows the same rule.
				if (ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
					return ui.txtWizardCaptionMLs;
				return ui.txtWizardCaptionMsL;
			}
		}

		internal Icon Icon
		{
			get
			{
				if (ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
					return AddinImages.multiple_merge_MLs_all_16_64;
				return AddinImages.multiple_merge_MsL_all_16_64;
			}
		}

		private void runWizard(ScenarioType scenarioType)
        {
			// Stored before LaunchConditions runs, because the icon and caption passed to it are
			// read through Instance from this value.
			ScenarioType = scenarioType;
			if (!LaunchConditions.CheckBeforeStartAnyAddin(Instance.Icon, Instance.WizardCaption))
				return;

			AutoBackup.ClearBackupOwnerOperation();

			IntPtr active;
			
            // An unknown Excel version shows a warning and stops the wizard.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.ExcelUnknown)
            {
				string unsupportedVersion = "2021.2.0";
				Messages.ShowWarning(Instance.Icon, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, unsupportedVersion), _TalraRen.AddinModule.ProductNameShort);
				return;
			}

			// Prefers Excel's active window handle and falls back to the Win32 active window when
			// that is zero. The handle is passed on to showWizard.
			active = adxExcelUtils.GetActiveWindowHandle(Module.HostApplication as _Application);
			if (active == IntPtr.Zero)
				active = WinAPI.GetActiveWindow();

			// The Statistic key follows the scenario: the MLs button maps to
			// MERGE_MASTER_WITH_MULTIPLE_LT and the MsL button to MERGE_TABLES_WITH_SINGLE_LT. The
			// check's result is cast to bool, and only true opens the wizard.
			if ((bool)new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(),
					Statistic.GetInstance(scenarioType == ScenarioType.MergeMasterFromMultipleLookupTables ? Addin.MERGE_MASTER_WITH_MULTIPLE_LT : Addin.MERGE_TABLES_WITH_SINGLE_LT, string.Empty, string.Empty, string.Empty)))
				showWizard(scenarioType, active);
		}
		#endregion

		#region (IMainModule) properties

		internal static AddinManager Instance
		{
			get { return instance; }
		}
		internal _Application ExcelApp
		{
			get
			{
				if (Module == null)
					return null;
				return Module.HostApplication as _Application;
			}
		}

		public static string OptionsKey
		{
			get
			{
				// Recomputed on each read from the product name and the shared user-settings
				// registry name.
				return adxRegSettings.GetOptionsRegistryKey(strings.ProductName,
					global::_TalraRen.Localization.strings.UserSettingsRegistryName
					);
			}
		}

		/// <summary>
		/// Fixed at true. The lifecycle handlers test it and skip the Excel initialization and form
		/// disposal meant for the false case.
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

		#endregion

		public static Logger Logger
		{
			get
			{
				// Created on first read with the product name and the executing assembly's
				// version. Later reads return the same object.
				if (logger == null)
					logger = new Logger(strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);


				return logger;
			}
		}

		#region Handle add-in events
		private void onModule_AddinInitialize(object sender, EventArgs e)
		{
			// Acts only when GetUserControl returns true and IsCollection is false. It then
			// initializes the Excel helpers and copies Excel's culture to the current thread.
			if ((Module as IMainModule).GetUserControl())
			{
				if (!IsCollection)
                {
					adxExcelUtils.Initialize(Module.HostApplication as _Application, Module, null);
					ExcelHelper.SetCurrentCultureToExcelCulture();
				}
			}
		}
        private void onModule_AddinFinilize(object sender, EventArgs e)
		{
			if (adxExcelUtils.Application == null)
				return;

			if (!IsCollection)
				AdxHelper.FormsManager.DisposeStatic();
		}
		private void onModule_AddinStartupComplete(object sender, EventArgs e)
		{

			if (!(Module as IMainModule).GetUserControl())
				return;

			_Application app = Module.HostApplication as _Application;
			if (app != null && app.UserControl)
			{
			}
		}
		#endregion
		private void onRibbonButton_MergeMasterFromMultipleLookupTables_Click(object sender, IRibbonControl control, bool pressed)
		{
			runWizard(ScenarioType.MergeMasterFromMultipleLookupTables);
		}
		
		private void onRibbonButton_MergeSeveralTableFromSingleLookupTable_Click(object sender, IRibbonControl control, bool pressed)
		{		
			runWizard(ScenarioType.MergeSeveralTablesFromSingleLookupTable);
		}

		#region Ribbons
		public void GetRibbonTab(ADXRibbonTab tab)
		{
			ribbonTab = tab;

			// When DPIUtils reports short tab names, the shared tab caption is replaced by the
			// shorter localized one.
			if (DPIUtils.IsShortRibbonTabNames(this.Module.NativeWindowHandle))
				tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;

			//add groups
			ribbonGroup = new ADXRibbonGroup(tab.Container);
			tab.Controls.Add(ribbonGroup);
			ribbonGroup.Visible = true;
			ribbonGroup.Caption = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonGroupCaption;
			ribbonGroup.ScreenTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonGroupCaption;
			ribbonGroup.Shared = true;
			// GetRibbonGroup adds buttons only to a group with exactly this Id, so the direct call
			// at the end of this method fills this group.
			ribbonGroup.Id = "TabIxnenex_GroupMerge";
			ribbonGroup.Glyph = AddinImages.merge_group;
			ribbonGroup.ImageTransparentColor = Color.Transparent;
			ribbonGroup.Ribbons = ADXRibbons.adxrbExcelWorkbook;
			GetRibbonGroup(ribbonGroup);
		}

		public void GetRibbonGroup(ADXRibbonGroup group)
		{
			// Returns when the buttons already exist or no group was given. A group with another
			// Id leaves ribbonCreated false, so a later call can still build them.
			if (ribbonCreated || group == null)
				return;

			if (group.Id == "TabIxnenex_GroupMerge")
			{
				ribbonButtonMLs = new ADXRibbonButton(Module.GetContainer());
				group.Controls.Add(ribbonButtonMLs);
				ribbonButtonMLs.Caption = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonCaptionMLs;
				ribbonButtonMLs.Visible = true;
				ribbonButtonMLs.Id = "TabIxnenex_GroupMerge_MergeTwoTablesMLs";
				ribbonButtonMLs.Size = ADXRibbonXControlSize.xcsLarge;
				ribbonButtonMLs.ScreenTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonScreenTipMLs;
				ribbonButtonMLs.SuperTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonSuperTipMLs;
				ribbonButtonMLs.ImageTransparentColor = Color.Transparent;
				ribbonButtonMLs.KeyTip = "MTM";
				ribbonButtonMLs.Glyph = AddinImages.multiple_merge_MLs_all_16_64;
				ribbonButtonMLs.Ribbons = ADXRibbons.adxrbExcelWorkbook;
				ribbonButtonMLs.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_MergeMasterFromMultipleLookupTables_Click);
				ribbonCreated = true;


				ribbonButtonMsL = new ADXRibbonButton(Module.GetContainer());
				group.Controls.Add(ribbonButtonMsL);
				ribbonButtonMsL.Caption = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonCaptionMsL;
				ribbonButtonMsL.Visible = true;
				ribbonButtonMsL.Id = "TabIxnenex_GroupMerge_MergeTwoTablesMsL";
				ribbonButtonMsL.Size = ADXRibbonXControlSize.xcsLarge;
				ribbonButtonMsL.ScreenTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonScreenTipMsL;
				ribbonButtonMsL.SuperTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonSuperTipMsL;
				ribbonButtonMsL.ImageTransparentColor = Color.Transparent;
				ribbonButtonMsL.KeyTip = "MTL";
				ribbonButtonMsL.Glyph = AddinImages.multiple_merge_MsL_all_16_64;
				ribbonButtonMsL.Ribbons = ADXRibbons.adxrbExcelWorkbook;
				ribbonButtonMsL.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_MergeSeveralTableFromSingleLookupTable_Click);
				ribbonCreated = true;
			}
		}
		public void GetRibbonBox(ADXRibbonBox box)
		{
			if (ribbonCreated || box == null)
				return;

			// Only this box Id builds the medium-size buttons. They are added to RibbonMenu rather
			// than to the box, which needs the cast in RibbonMenu to succeed.
			if (box.Id == "TabIxnenexData_GroupMerge_Box1")
			{
				ribbonButtonMLs = new ADXRibbonButton(Module.GetContainer());
				ribbonButtonMLs.Caption = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonCaptionMLs;
				ribbonButtonMLs.Visible = true;
				ribbonButtonMLs.Id = "TabIxnenexData_GroupMerge_MergeTablesMLs";
				ribbonButtonMLs.Size = ADXRibbonXControlSize.xcsMedium;
				ribbonButtonMLs.ScreenTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonScreenTipMLs;
				ribbonButtonMLs.SuperTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonSuperTipMLs;
				ribbonButtonMLs.KeyTip = "MTM";
				ribbonButtonMLs.ImageTransparentColor = Color.Transparent;
				ribbonButtonMLs.Glyph = AddinImages.multiple_merge_MLs_all_16_64;
				ribbonButtonMLs.Ribbons = ADXRibbons.adxrbExcelWorkbook;
				ribbonButtonMLs.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_MergeMasterFromMultipleLookupTables_Click);

				ribbonButtonMsL = new ADXRibbonButton(Module.GetContainer());
				ribbonButtonMsL.Caption = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonCaptionMsL;
				ribbonButtonMsL.Visible = true;
				ribbonButtonMsL.Id = "TabIxnenexData_GroupMerge_MergeTablesMsL";
				ribbonButtonMsL.Size = ADXRibbonXControlSize.xcsMedium;
				ribbonButtonMsL.ScreenTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonScreenTipMsL;
				ribbonButtonMsL.SuperTip = ObroVik.AddIns.MultiMergeTables.Localization.ui.ribbonButtonSuperTipMsL;
				ribbonButtonMsL.KeyTip = "MTL";
				ribbonButtonMsL.ImageTransparentColor = Color.Transparent;
				ribbonButtonMsL.Glyph = AddinImages.multiple_merge_MsL_all_16_64;
				ribbonButtonMsL.Ribbons = ADXRibbons.adxrbExcelWorkbook;
				ribbonButtonMsL.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_MergeSeveralTableFromSingleLookupTable_Click);

				RibbonMenu.Controls.Add(ribbonButtonMLs);
				RibbonMenu.Controls.Add(ribbonButtonMsL);
				ribbonCreated = true;

			}
		}
		public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
		{
		}

		#endregion

		#region IModule Members
		public void Undo(string operationId)
		{

		}
		#endregion
	}
}
