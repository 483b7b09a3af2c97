using System;
using System.Drawing;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Classes;
using ObroVik.AddIns.XLDupRemover.Localization;
using ObroVik.MSO;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.XLDupRemover
{
	/// <summary>
	/// Duplicate Remover's part of the suite: it creates the Remove Duplicates menu of the Dedupe group (the other dedupe tools add their
	/// buttons to it) with the wizard, the quick dedupe, the fast steps, and the Compare Two Tables button, and starts the wizard of each.
	/// </summary>
	internal partial class AddinManager : IModule
	{
		internal ADXAddinModule Module;
		private ADXRibbonMenu ribbonMenu;
		private ADXRibbonButton ribbonButtonCompare;
		private bool ribbonCreated;
		private DrwWizard wizard;
		private FinalDialog finalDialog;
		private static AddinManager instance;
		private static Logger logger;

		internal static bool IsAutoBackupEnabled { get { return true; } }
		internal static string CaptionProductNameShort = strings.ProductNameShort;
		public static string OptionsKey { get { return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); } }
		internal static AddinManager Instance { get { return instance; } }
		public static Logger Logger { get { return logger ?? (logger = new Logger(strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), true, true, false)); } }
		/// <summary>The dialog that lists the issues of a run, over the open wizard.</summary>
		internal FinalDialog FinalDialog { get { return finalDialog ?? (finalDialog = new FinalDialog(wizard)); } }

		/// <summary>
		/// The menu is kept on the main module so that the dedupe tools loading after this one can
		/// add their buttons to it.
		/// </summary>
		internal ADXRibbonMenu RemoveDuplicatesRibbonMenu
		{
			get { return (Module as _TalraRen.AddinModule).RemoveDuplicatesRibbonMenu; }
			set { (Module as _TalraRen.AddinModule).RemoveDuplicatesRibbonMenu = value; }
		}

		internal AddinManager(IMainModule mainModule)
		{
			// Set before anything else, so Instance works as soon as the constructor starts.
			instance = this;
			strings.Culture = messages.Culture = ui.Culture = adxAddinUtils.AddinCulture;
			// Registered so the suite can enable or disable this tool's ribbon controls together
			// with the others.
			EnableButtonsManager.Add(this);
			Module = mainModule.Instance;
		}

		void IModule.EnableButtons(bool enable)
		{
			// Both stay null until the Dedupe box has been built.
			if (ribbonMenu != null) ribbonMenu.Enabled = enable;
			if (ribbonButtonCompare != null) ribbonButtonCompare.Enabled = enable;
		}

		public void GetRibbonTab(ADXRibbonTab tab) { }
		public void GetRibbonGroup(ADXRibbonGroup group) { }

		private ADXRibbonButton addButton(ADXRibbonControlCollection controls, string id, string caption, string superTip, object glyph, xdrWizardType type)
		{
			var button = new ADXRibbonButton(Module.GetContainer());
			controls.Add(button);
			button.Id = id;
			button.Caption = caption;
			button.ScreenTip = caption;
			button.SuperTip = superTip;
			button.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
			button.ImageTransparentColor = Color.Transparent;
			button.Glyph = glyph;
			button.Ribbons = ADXRibbons.msrExcelWorkbook;
			// Each lambda captures its own type, so each button opens the wizard of its own kind.
			button.OnClick += (sender, control, pressed) => runWizard(type);
			return button;
		}

		/// <summary>The menu goes first into the Dedupe box, so the dedupe tools after this one find it.</summary>
		public void GetRibbonBox(ADXRibbonBox box)
		{
			// The menu is built only once, and only for the Dedupe box; any other box, a null box
			// or a later call is ignored.
			if (ribbonCreated || box == null || box.Id != "TabIxnenexData_GroupDedupe_Box1")
				return;
			ribbonMenu = new ADXRibbonMenu(Module.GetContainer());
			box.Controls.Add(ribbonMenu);
			ribbonMenu.Id = "TabIxnenexData_GroupDedupe_MenuDuplicate";
			ribbonMenu.Caption = ui.ribbonButton1Caption;
			ribbonMenu.ScreenTip = ui.ribbonButton1ScreenTipR2017;
			ribbonMenu.SuperTip = ui.ribbonButton1SuperTip;
			ribbonMenu.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
			ribbonMenu.ItemSize = ADXRibbonXItemSize.RibbonControlSizeLarge;
			ribbonMenu.Glyph = AddinImages.duplicate_remover_all_16_64;
			ribbonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
			RemoveDuplicatesRibbonMenu = ribbonMenu;
			addButton(ribbonMenu.Controls, "TabIxnenexData_GroupDedupe_MenuDuplicate_DuplicateRemover", ui.ribbonButton1Caption, ui.ribbonButton1SuperTip, AddinImages.duplicate_remover_all_16_64, xdrWizardType.DuplicateRemover);
			addButton(ribbonMenu.Controls, "TabIxnenexData_GroupDedupe_MenuDuplicate_QuickDedupe", ui.ribbonButton2CaptionR2017, ui.ribbonButton2SuperTip, AddinImages.quick_dedupe_all_16_64, xdrWizardType.QuickDedupeTable);
			// These three arrays run in parallel and must keep the same length and order; i + 1
			// also numbers the button ids, FastStep1 to FastStep5.
			xdrWizardType[] fastSteps = { xdrWizardType.FastStepSearchForDuplicates, xdrWizardType.FastStepDuplicatesAnd1stOccurences, xdrWizardType.FastStepSearchForUniques, xdrWizardType.FastStepUniquesAnd1stOccurences, xdrWizardType.FastStep1stOccurencesOfDuplicates };
			string[] captions = { ui.ribbonButtonDuplicate1Caption, ui.ribbonButtonDuplicate2Caption, ui.ribbonButtonDuplicate3Caption, ui.ribbonButtonDuplicate4Caption, ui.ribbonButtonDuplicate5Caption };
			string[] tips = { ui.ribbonButtonDuplicateDescription1, ui.ribbonButtonDuplicateDescription2, ui.ribbonButtonDuplicateDescription3, ui.ribbonButtonDuplicateDescription4, ui.ribbonButtonDuplicateDescription5 };
			for (int i = 0; i < fastSteps.Length; i++)
				addButton(ribbonMenu.Controls, "TabIxnenexData_GroupDedupe_MenuDuplicate_FastStep" + (i + 1), captions[i], tips[i], AddinImages.duplicates_and_first_occurences_all_16_64, fastSteps[i]);
			// Compare Two Tables goes in the box beside the menu, not inside it, and its button is
			// kept for EnableButtons.
			ribbonButtonCompare = addButton(box.Controls, "TabIxnenexData_GroupDedupe_CompareTwoTables", ui.ribbonButton3CaptionR2017, ui.ribbonButton3SuperTip, AddinImages.compare_tables_all_16_64, xdrWizardType.CompareTwoTables);
			ribbonCreated = true;
		}

		public void PopulateRibbonContextMenus(ADXAddinModule addinModule) { }
		public void Undo(string operationId) { }

		/// <summary>The button's start: the launch conditions, then the wizard of that kind over Excel's window (its Execute checks the sheet, the version and the licence).</summary>
		private void runWizard(xdrWizardType type)
		{
			if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.duplicate_remover_all_16_64, strings.ProductNameShort))
				return;
			// When Excel gives no handle, the active window becomes the owner.
			IntPtr hostHwnd = adxExcelUtils.GetActiveWindowHandle(Module.HostApplication as Microsoft.Office.Interop.Excel._Application);
			if (hostHwnd == IntPtr.Zero)
				hostHwnd = WinAPI.GetActiveWindow();
			// The using block disposes the wizard when Execute returns or throws.
			using (wizard = new DrwWizard(this, type != xdrWizardType.CompareTwoTables, type == xdrWizardType.QuickDedupeTable, type))
				wizard.Execute(Module, hostHwnd);
			// Cleared so that the next run gets a new wizard, and a new final dialog built over
			// that wizard rather than over the disposed one.
			wizard = null;
			if (finalDialog != null) finalDialog.Dispose();
			finalDialog = null;
		}
	}
}
