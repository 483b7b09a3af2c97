/*
 * Runs a multi-step Excel wizard for removing duplicates in one table, comparing two tables, or a
 * one-form quick dedupe, chosen by the wizard type passed to the constructor. Each step is a tab
 * control that is created on first request and swapped into panelTabs through the ActiveTab
 * setter, which also refreshes captions and buttons. Next and Back move between steps, and Next
 * validates the current tab first. Range-controller events copy the picked ranges into the
 * ActionProcess sources and refill the column lists. Execute checks the active sheet, shows the
 * form modally, records start and finish counts, and on OK runs either processData or
 * ProcessdataQuickDuplicatesForm.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using ObroVik.MSO;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Actions;
using ObroVik.NativeMethods;
using ObroVik.AddIns.XLDupRemover.Classes;
using ObroVik.AddIns.XLDupRemover.Localization;
using AddIns.Templates.Statistic;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;

#pragma warning disable 1591
namespace ObroVik.AddIns.XLDupRemover
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class DrwWizard : AdxHelper.FloatingForm
	{
		/// <summary>
		/// Step tabs, each null until its Get... method creates it. Comparisons such as ActiveTab
		/// == searchModeTab are therefore false for tabs that were never built.
		/// </summary>
		private QuickDuplicatesFormTab quickDuplicatesFormTab;
		private SearchModeTab searchModeTab;
		private SelectDuplicateModeDRTab selectDuplicateModeDRTab;
		private SelectRangesCTTTab selectRangesCTTTab;
		private SelectDuplicateModeCTTTab selectDuplicateModeCTTTab;
		private KeyColumnsCTTTab keyColumnsCTTTab;
		private KeyColumnsDRTab keyColumnsDRTab;
		private ActionsTab actionsTab;
		private SavedSettingsTab savedSettingsTab;
		/// <summary>
		/// Read by UpdateButtons: Back is shown on the search-mode step only when this is above
		/// zero, because Back from that step leads to the saved-settings tab.
		/// </summary>
		internal int SavedScenariousCount = 0;
		
		/// <summary>
		/// Backing field for ActiveTab. Assign through the property so the old tab is detached from
		/// panelTabs and the buttons are refreshed.
		/// </summary>
		internal CustomTab activeTab;
		private bool boSearchSingletable;
		private bool boQuickForm;
		
		/// <summary>
		/// Set in the constructor and replaced in onButtonNext_Click when a ready saved scenario is
		/// run, so later statistics and markers use the scenario's type.
		/// </summary>
		private XLDupRemover.Classes.xdrWizardType wizardType;
		internal XLDupRemover.Classes.xdrWizardType  WizardType
		{
		  get {return wizardType;}
		}
		
		/// <summary>
		/// The same options object is handed to ActionProcess, so edits made here or by the tabs
		/// are seen by the run.
		/// </summary>
		internal AppOptions Options;
		internal ActionProcess ActionProcess;
		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.AdxControls.BottomPanel panelBottom;
		private ObroVik.AddIns.AdxControls.Panel panelTabs;
		private ObroVik.AddIns.AdxControls.Button buttonCancel;
		private ObroVik.AddIns.AdxControls.Button buttonBack;
		/// <summary>
		/// Coordinates the three range items below. ItemAddressChanged and
		/// ItemHeaderRowsCountChanged feed selectRangeController_ItemAddressChanged and
		/// fillColumns.
		/// </summary>
		internal ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
		/// <summary>
		/// Main range: the single table, or the first table when comparing. Its RangeEditor and
		/// HeaderEditor are bound in the constructor, depending on the wizard type.
		/// </summary>
		internal ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemMaster;
		/// <summary>
		/// Second table for the compare mode. Its editors are bound in GetSelectRangesCTTTab when
		/// that tab is first created.
		/// </summary>
		internal ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemLookup;
		/// <summary>
		/// Target range typed on the actions tab. Its editor is bound in GetActionsTab.
		/// </summary>
		internal ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItemAction;
		internal ObroVik.AddIns.AdxControls.Button buttonNext;
		private ObroVik.AddIns.AdxControls.Button buttonSaveScenario;
		/// <summary>
		/// Column names shared by both compared tables, rebuilt by UpdateSameColumns.
		/// </summary>
		internal SameNameColumns sameNameColumns;
		
		/// <summary>
		/// Runs deferred callbacks such as the one posted by Initialize. It is disposed in Dispose.
		/// </summary>
		internal AdxHelper.AsyncDispatcher AsyncDispatcher { get; private set; }

		/// <summary>
		/// Order matters here. InitializeComponent must run before the panel and button settings.
		/// steps must be set before any GetSearchModeTab or GetActionsTab call, because those
		/// constructors take it. ActionProcess must exist before the switch, because the error
		/// paths use it for icons. For example, searchSingletable true gives 4 steps, so captions
		/// read as step n of 4.
		/// </summary>
		internal DrwWizard(AddinManager manager, bool searchSingletable, bool quickForm, XLDupRemover.Classes.xdrWizardType wizardType) : base()
		{
			this.wizardType = wizardType;
			AsyncDispatcher = new AdxHelper.AsyncDispatcher();

			InitializeComponent();
			this.FormBorderStyle = FormBorderStyle.Sizable;
			panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();
			this.AcceptButton = this.buttonNext;
			this.CancelButton = this.buttonCancel;
			this.HasShadow = false;
			this.Flat = false;
			this.EnableDock = false;
			this.SelectionManager.Enabled = false;

			this.boQuickForm = quickForm;
			this.boSearchSingletable = searchSingletable;

			// quickForm is checked before searchSingletable, so a quick form always gets the
			// quick-dedupe icon.
			InitializeIcon(searchSingletable, quickForm);

			// Only posts a callback, so ActiveTab.Initialize runs later, after the switch below
			// has assigned ActiveTab.
			Initialize();

			this.steps = searchSingletable ? 4 : 5;

			applyLanguage();
			Options = new AppOptions();
			Options.SearchSingleRange = this.boSearchSingletable;
			Options.QuickForm = this.boQuickForm;
			sameNameColumns = new SameNameColumns();

			// Built with this form and the shared Options. The selection controller's message icon
			// and title are taken from it right after.
			ActionProcess = new ActionProcess(this, Options);
			this.selectRangeController.MessagesIcon = ActionProcess.Instance.GetIcon();
			this.selectRangeController.MessagesTitle = AddinManager.CaptionProductNameShort;
			this.selectRangeController.IsSelectionManagerOnlyForFocused = false;

			// Lets the bottom panel ask for a help link that depends on the wizard type and the
			// current step.
			this.panelBottom.AdxHelpLinkNeeded += new HelpLinkNeededEventHandler(onPanelBottom_HelpLinkNeeded);

			// Picks the first tab and binds the master range item's editors according to the
			// wizard type.
			switch (wizardType)
			{
				case xdrWizardType.DuplicateRemover:
				case xdrWizardType.CompareTwoTables:
					// For both full wizards, the master range is typed on the search-mode tab even
					// when GetFirstTab returns the saved-settings tab.
					this.selectRangeControllerItemMaster.RangeEditor = GetSearchModeTab().textBoxRange;
					this.ActiveTab = this.GetFirstTab();
					// The header check box lives on the key-columns tab of the matching mode, so
					// that tab is created here even before it is shown.
					if (wizardType == xdrWizardType.DuplicateRemover)
						this.selectRangeControllerItemMaster.HeaderEditor = this.GetKeyColumnsDRTab().checkBoxDataRangeHasHeader;
					else
						this.selectRangeControllerItemMaster.HeaderEditor = this.GetKeyColumnsCTTTab().checkBoxFirstHeader;
					break;
				// The quick form shows one tab. The master range is reset and cropped right away,
				// and ValidateRangeExpandedToWholeTable may raise a warning asking to grow the
				// selection to the whole table.
				case xdrWizardType.QuickDedupeTable:
					try
					{
						this.ActiveTab = GetQuickDuplicatesFormTab();
						// With this set, selection changes reach only the focused range item
						// instead of every item.
						this.selectRangeController.IsSelectionManagerOnlyForFocused = true;
						this.selectRangeControllerItemMaster.HeaderEditor = GetQuickDuplicatesFormTab().checkBoxDataRangeHasHeader;
						this.selectRangeControllerItemMaster.Reset();
						this.selectRangeControllerItemMaster.Crop();
						GetQuickDuplicatesFormTab().ValidateRangeExpandedToWholeTable();
					}
					catch (EAdxExcelAddinException ex)
					{
						// Abort exceptions are dropped silently. A warning whose text equals
						// msgRangeWillBeExpandedToWholeTable becomes a Yes/No question, and other
						// warnings are only shown.
						if (!(ex is EAdxExcelAddinAbortException))
						{
							if (ex is EAdxExcelAddinWarning)
							{
								if (ex.Message == messages.msgRangeWillBeExpandedToWholeTable)
								{
									if (DialogResult.Yes == ObroVik.AddIns.Common.Messages.ShowQuestion(ActionProcess.Instance.GetIcon(), ex.Message, AddinManager.CaptionProductNameShort, MessageBoxButtons.YesNo, ""))
									{
										// On Yes, the range is expanded with the master item's
										// select options, then reset and cropped again, and the
										// tab reloads its controls for the larger range.
										selectRangeControllerItemMaster.SelectedRange.Expand(this.selectRangeControllerItemMaster.SelectOptions, true);
										selectRangeControllerItemMaster.Reset();
										selectRangeControllerItemMaster.Crop();
										GetQuickDuplicatesFormTab().RefreshInitializeUserObjetcs();
									}
									else
									{
										// On No, the crash marker is set as in a normal finish,
										// and the form closes with OK while still in its
										// constructor.
										ObroVik.AddIns.Common.CrashControl.MarkAddin(GetStatisticAddin(), wizardType.ToString());
										this.DialogResult = DialogResult.OK;
										this.Close();
									}
								}
								else
								{
									ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
								}
							}
							else
								if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
							{
								// An EAdxExcelUtilsException with ErrorCode 3 is turned into the
								// generic select-a-valid-range warning. Any other non-abort
								// exception is rethrown out of the constructor.
								ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, AddinManager.CaptionProductNameShort);
							}
							else
							{
								throw;
							}
						}
					}
					break;
				// Fast-step types open the single-table wizard with the search kind preset, so the
				// duplicate-mode step is skipped.
				case xdrWizardType.FastStepSearchForDuplicates:
				case xdrWizardType.FastStepDuplicatesAnd1stOccurences:
				case xdrWizardType.FastStepSearchForUniques:
				case xdrWizardType.FastStepUniquesAnd1stOccurences:
				case xdrWizardType.FastStep1stOccurencesOfDuplicates:
					try
					{
						this.selectRangeControllerItemMaster.RangeEditor = GetSearchModeTab().textBoxRange;
						this.selectRangeControllerItemMaster.HeaderEditor = this.GetKeyColumnsDRTab().checkBoxDataRangeHasHeader;
						
						// Nested conditional mapping. For example, FastStepSearchForUniques gives
						// fdsUniques, and the only remaining type in this case group,
						// FastStep1stOccurencesOfDuplicates, falls through to
						// fds1stOneOfDuplicates.
						this.Options.FindDataTypeSSR = wizardType == xdrWizardType.FastStepSearchForDuplicates ? FindDataTypeSSR.fdsDuplicates
							:
							(wizardType == xdrWizardType.FastStepDuplicatesAnd1stOccurences ? FindDataTypeSSR.fdsDuplicatesAnd1stOne
								:
								(wizardType == xdrWizardType.FastStepSearchForUniques ? FindDataTypeSSR.fdsUniques
									:
									(wizardType == xdrWizardType.FastStepUniquesAnd1stOccurences ? FindDataTypeSSR.fdsUniquesAnd1stOne
										: 
										FindDataTypeSSR.fds1stOneOfDuplicates)
								)
						);

						// OnSelectedChange runs before Validate so the search tab checks the
						// current range. If the range is valid, the wizard jumps straight to key
						// columns; otherwise the user stays on search mode to fix it.
						this.GetSearchModeTab().OnSelectedChange();
						if (this.GetSearchModeTab().Validate())
						{
							this.ActiveTab = this.GetKeyColumnsDRTab();
							this.GetKeyColumnsDRTab().InitializeFastStep();
						}
						else
						{
							this.ActiveTab = this.GetSearchModeTab();
						}
					}
					catch (EAdxExcelAddinException ex)
					{
						// The search-mode tab is made active before any message, so the form still
						// has a tab after a failed fast start.
						this.ActiveTab = this.GetSearchModeTab();
						if (!(ex is EAdxExcelAddinAbortException))
						{
							if (ex is EAdxExcelAddinWarning)
							{
								ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
							}
							else
								if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
							{
								ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, AddinManager.CaptionProductNameShort);
							}
							else
							{
								throw;
							}
						}
					}
					break;
			}

			// Applies the thread-info state once after the first tab is chosen. The info object is
			// disposed by the using block.
			using (AdxThreadInfo info = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null))
			{
				this.UpdateState(info);
			}
		}
		/// <summary>
		/// The active tab stays hidden from here until OnDPIChanged has rescaled it.
		/// </summary>
		protected override void OnBeforeDPIChanged()
		{
			base.OnBeforeDPIChanged();
			if (this.ActiveTab != null)
				this.ActiveTab.Visible = false;
		}
		/// <summary>
		/// The finally block shows the tab again even if ResetDPI throws, and layout is resumed in
		/// the same place.
		/// </summary>
		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
			base.OnDPIChanged(dpi, dpiFactor);
			try
			{
				this.SuspendLayout();
				this.ResetDPI(dpi, dpiFactor, true, false);
			}
			finally
			{
				this.ResumeLayout();
				if (this.ActiveTab != null)
					if (!this.ActiveTab.Visible)
						this.ActiveTab.Visible = true;

			}
		}

		/// <summary>
		/// Maps the active compare-mode step to its help page. No active tab, or a tab not listed
		/// such as saved settings, gets the general compare-tables page.
		/// </summary>
		private string getCTTHelpLink()
		{
			if (this.ActiveTab == null)
				return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTwoTables;
			else if (this.ActiveTab == this.searchModeTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTablesStep1;
			else if (this.ActiveTab == this.selectRangesCTTTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTablesStep2;
			else if (this.ActiveTab == this.selectDuplicateModeCTTTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTablesStep3;
			else if (this.ActiveTab == this.keyColumnsCTTTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTablesStep4;
			else if (this.ActiveTab == this.actionsTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTablesStep5;
			return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTwoTables;
		}

		/// <summary>
		/// The same mapping for the duplicate-remover steps, with the general page as the fallback.
		/// </summary>
		private string getDRHelpLink()
		{
			if (this.ActiveTab == null)
				return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkDuplicateRemover;
			else if (this.ActiveTab == this.searchModeTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkDuplicateRemoverStep1;
			else if (this.ActiveTab == this.selectDuplicateModeDRTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkDuplicateRemoverStep2;
			else if (this.ActiveTab == this.keyColumnsDRTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkDuplicateRemoverStep3;
			else if (this.ActiveTab == this.actionsTab) return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkDuplicateRemoverStep4;
			return ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkDuplicateRemover;
		}

		/// <summary>
		/// A request whose source is the bottom panel gets the product-level page, while other
		/// sources get the step page. Wizard types not listed, such as
		/// FastStep1stOccurencesOfDuplicates, keep the generic ProductHelpLink.
		/// </summary>
		private string getHelpLink(HelpActionSource source)
		{
			string link = ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLink;
			switch (this.wizardType)
			{
				case xdrWizardType.DuplicateRemover:
				case xdrWizardType.FastStepSearchForDuplicates:
				case xdrWizardType.FastStepDuplicatesAnd1stOccurences:
				case xdrWizardType.FastStepSearchForUniques:
				case xdrWizardType.FastStepUniquesAnd1stOccurences:
					// Also falls back to the general page when ActionProcess is not set yet.
					if (source == HelpActionSource.Panel || ActionProcess == null)
						link = ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkDuplicateRemover;
					else
						link = getDRHelpLink();
					break;
				case xdrWizardType.QuickDedupeTable:
					link = ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkDedupeTable;
					break;
				case xdrWizardType.CompareTwoTables:
					link = ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTwoTables;
					if (source == HelpActionSource.Panel)
						link = ObroVik.AddIns.XLDupRemover.Localization.strings.ProductHelpLinkCompareTwoTables;
					else
						link = getCTTHelpLink();
					break;
			}
			return link;
		}

		/// <summary>
		/// Ribbon caption passed to AutoBackup.CreateBackup as the operation name. QuickForm is
		/// checked first, so it wins even when SearchSingleRange is also true.
		/// </summary>
		private string getBackupOperation()
		{
			if (this.Options.QuickForm)
				return ObroVik.AddIns.XLDupRemover.Localization.ui.ribbonButton2CaptionR2017;
			if (this.Options.SearchSingleRange)
				return ObroVik.AddIns.XLDupRemover.Localization.ui.ribbonButton1Caption;
			return ObroVik.AddIns.XLDupRemover.Localization.ui.ribbonButton3CaptionR2017;
		}

		private void applyLanguage()
		{
			this.buttonCancel.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.CancelButtonText;
			this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.NextButtonText;
			this.buttonBack.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.BackButtonText;
		}

		/// <summary>
		/// Priority is quick form, then single table, then compare tables.
		/// </summary>
		private void InitializeIcon(bool searchSingletable, bool quickForm)
		{
			if (quickForm)
			{
				this.Icon = AddinImages.quick_dedupe_all_16_64;
				return;
			}
			if (searchSingletable)
			{
				this.Icon = AddinImages.duplicate_remover_all_16_64;
				return;
			}
			this.Icon = AddinImages.compare_tables_all_16_64;
		}

		/// <summary>
		/// Deferred through AsyncDispatcher under the name DrwWizard.Initialize with an argument of
		/// 100. It is also called again when the saved-settings step moves on to search mode.
		/// </summary>
		private void Initialize()
		{
			AsyncDispatcher.PostCallback("DrwWizard.Initialize", (object param) =>
			{
				ActiveTab.Initialize();
			}, null, 100);
		}

		/// <summary>
		/// Total step count shown in the captions. The constructor sets it to 4 or 5 before any tab
		/// that reads it is created.
		/// </summary>
		private int steps = 1;

		/// <summary>
		/// Sets the caption and the button visibility and text for the active tab kind. The log
		/// line runs first and reads activeTab, so this expects a tab to be active.
		/// </summary>
		internal void UpdateButtons()
		{
			adxUtils.WriteLine(
				  "@@@" 
				+ string.Format(
					  "UpdateButtons activeTab.ID={0} Name={1} HeaderLineStep={2} Steps={3}"
					, activeTab.TabKindID, activeTab.Name, activeTab.HeaderLineStep, activeTab.Steps
				)
			);
			// Caption format: CaptionStep is filled with the tab's HeaderLineStep and steps, after
			// the wizard name.
			switch(activeTab.TabKindID)
			{
				case TabKind.SavedSettingsTab:
					this.Text = boSearchSingletable ? ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard1
									   : ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard3;
					this.buttonBack.Visible = false;
					this.buttonSaveScenario.Visible = false;
					break;
				// On the quick form, Next becomes Run. Cancel text is reset here, and the abort
				// and warning handlers in ProcessdataQuickDuplicatesForm restore the same texts.
				case TabKind.QuickDuplicatesFormTab:
					this.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard2;
					this.buttonSaveScenario.Visible = false;
					this.buttonBack.Visible = false;
					this.buttonNext.Enabled = true;
					this.buttonNext.Visible = true;
					this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.RunButtonText;
					this.buttonCancel.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.CancelButtonText;
					this.panelBottom.ShowBarMenu = true;
					break;
				case TabKind.SearchModeTab:
					this.Text = boSearchSingletable ? ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard1 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep, steps)
									   : ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard3 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep, steps);
					this.buttonSaveScenario.Visible = false;
					// Back from search mode opens the saved-settings tab, so it is offered only
					// when saved scenarios were counted.
					this.buttonBack.Visible = SavedScenariousCount > 0;
					this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.NextButtonText;
					this.panelBottom.ShowBarMenu = true;
					break;
				case TabKind.SelectRangesCTTTab:
					this.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard3 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep, steps);
					this.buttonSaveScenario.Visible = false;
					this.buttonBack.Visible = true;
					this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.NextButtonText;
					this.panelBottom.ShowBarMenu = true;
					break;
				case TabKind.SelectDuplicateModeDRTab:
				case TabKind.SelectDuplicateModeCTTTab:
					// In compare mode the step number is HeaderLineStep + 1. For example, a
					// HeaderLineStep of 2 is shown as step 3 of 5, while single-table mode shows 2
					// of 4.
					this.Text = boSearchSingletable ? ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard1 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep, steps)
									   : ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard3 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep + 1, steps);
					this.buttonSaveScenario.Visible = false;
					this.buttonBack.Visible = true;
					this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.NextButtonText;
					this.panelBottom.ShowBarMenu = true;
					break;
				case TabKind.KeyColumnsDRTab:
				case TabKind.KeyColumnsCTTTab:
					this.Text = boSearchSingletable ? ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard1 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep, steps)
						: ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard3 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep + 1, steps);
					this.buttonSaveScenario.Visible = false;
					this.buttonBack.Visible = true;
					this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.NextButtonText;
					this.panelBottom.ShowBarMenu = true;
					break;
				// The last step turns Next into Finish. Save scenario is offered for the full
				// duplicate-remover, fast-step and compare wizards, but not for the quick form.
				case TabKind.ActionsTab:
					this.Text = boSearchSingletable ? ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard1 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep, steps)
						: ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionWizard3 + " - " + string.Format(ObroVik.AddIns.XLDupRemover.Localization.ui.CaptionStep, activeTab.HeaderLineStep, steps);
					switch (wizardType)
					{
						case xdrWizardType.DuplicateRemover:
						case xdrWizardType.FastStepSearchForDuplicates:
						case xdrWizardType.FastStepDuplicatesAnd1stOccurences:
						case xdrWizardType.FastStepSearchForUniques:
						case xdrWizardType.FastStepUniquesAnd1stOccurences:
						case xdrWizardType.FastStep1stOccurencesOfDuplicates:
							this.buttonSaveScenario.Visible = true;
							break;
						case xdrWizardType.CompareTwoTables:
							this.buttonSaveScenario.Visible = true;
							break;
						case xdrWizardType.QuickDedupeTable:
							this.buttonSaveScenario.Visible = false;
							break;
						default:
							this.buttonSaveScenario.Visible = false;
							break;
					}
					this.buttonBack.Visible = true;
					this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.FinishButtonText;
					this.panelBottom.ShowBarMenu = true;
					break;
			}
		}

		/// <summary>
		/// Asks the active tab for its own Next caption, with a default text when no tab is active.
		/// </summary>
		internal void UpdateNextText()
		{
			if (activeTab != null)
				this.buttonNext.Text = activeTab.ButttonNextText();
			else this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.btnNextText;
		}


		/// <summary>
		/// Statistics key for the current wizard type, used for crash markers and for the Start and
		/// Finish counters in Execute. Unlisted types get XDedupeAddin.
		/// </summary>
		public global::AddIns.Templates.Statistic.Addin GetStatisticAddin()
		{
			global::AddIns.Templates.Statistic.Addin addin = global::AddIns.Templates.Statistic.Addin.XDedupeAddin;
			switch (wizardType)
			{
				case xdrWizardType.DuplicateRemover:
				case xdrWizardType.FastStepSearchForDuplicates:
				case xdrWizardType.FastStepDuplicatesAnd1stOccurences:
				case xdrWizardType.FastStepSearchForUniques:
				case xdrWizardType.FastStepUniquesAnd1stOccurences:
					addin = global::AddIns.Templates.Statistic.Addin.XDedupeAddin;
					break;
				case xdrWizardType.QuickDedupeTable:
					addin = global::AddIns.Templates.Statistic.Addin.XDedupe1Click;
					break;
				case xdrWizardType.CompareTwoTables:
					addin = global::AddIns.Templates.Statistic.Addin.XDedupeCompareTables;
					break;
				default:
					addin = global::AddIns.Templates.Statistic.Addin.XDedupeAddin;
					break;
			}

			return addin;
		}

		/// <summary>
		/// Entry point. It checks the Office version and the active sheet, shows the wizard modally
		/// over activeWindow, counts the run, then processes data on OK. ScreenUpdating and
		/// Interactive are restored in the outer finally whatever happens.
		/// </summary>
		internal void Execute(ADXAddinModule module, IntPtr activeWindow)
		{
			// Stays Cancel if the method leaves before the dialog is shown.
			DialogResult result = DialogResult.Cancel;
			try
			{
				// Unsupported Office version returns silently, and the outer finally still runs.
				if (!adxOfficeUtils.CheckSupportedOfficeVersion(module, AddinManager.CaptionProductNameShort, Consts.msgNotSupportedVersion, ActionProcess.Instance.GetIcon()))
				{
					return;
				}

				object activeSheetObj = null;
				Microsoft.Office.Interop.Excel.Window activeWindowObj = null;
				Microsoft.Office.Interop.Excel.Sheets selectedSheetsObj = null;
				Microsoft.Office.Interop.Excel.Workbook excelWorkbookObj = null;

				try
				{
					// A chart sheet or any other non-worksheet ends the call without a message.
					activeSheetObj = adxExcelUtils.Application.ActiveSheet;
					if (!adxWorksheetUtils.IsWorksheet(activeSheetObj))
					{
						return;
					}

					// A workbook marked final, more than one selected sheet, or a shared workbook
					// each stops the call with a warning that the outer catch shows.
					if (adxWorksheetUtils.IsFinal(activeSheetObj as Microsoft.Office.Interop.Excel.Worksheet))
					{
						throw new EAdxExcelAddinWarning(Templates.Localization.messages.MarkedAsFinal);
					}

					activeWindowObj = adxExcelUtils.Application.ActiveWindow;
					selectedSheetsObj = activeWindowObj.SelectedSheets;

					excelWorkbookObj = adxExcelUtils.Application.ActiveWorkbook;

					if (activeWindowObj != null && selectedSheetsObj.Count > 1)
					{
						throw new EAdxExcelAddinWarning(string.Format(XLDupRemover.Localization.messages.msgWarningMultipleSheetsSelected, excelWorkbookObj.Name));
					}

					ActionProcess.CheckSharedWorkbook(excelWorkbookObj);
				}
				finally
				{
                    // Each COM reference taken above is released and nulled here, including on the
                    // early return and the throws.
                    if (activeSheetObj != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(activeSheetObj);
                    }

                    activeSheetObj = null;

                    if (selectedSheetsObj != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedSheetsObj);
                    }

                    selectedSheetsObj = null;

					if (excelWorkbookObj != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(excelWorkbookObj);
					}

					excelWorkbookObj = null;

					if (activeWindowObj != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(activeWindowObj);
					}

                    activeWindowObj = null;
				}

				// Throws a warning for a protected sheet or a selection that is not a usable
				// range, before the dialog opens.
				checkInputData();

				try
				{
					// The quick form validates the auto-expanded selection up front, so an invalid
					// range is reported without opening the form.
					if (this.boQuickForm) ValidateRangeQickForm();

					// Blocks until the form closes. The handlers set DialogResult to OK on finish,
					// Cancel on Escape or Cancel, and Abort when a search was stopped.
					result = this.ShowDialogEx(activeWindow, true);

					// Clears the marker that the Next handler or the constructor set just before
					// closing with OK.
					ObroVik.AddIns.Common.CrashControl.ClearAddinMarker(GetStatisticAddin());

					// Start counts every shown dialog and Finish counts only OK. A statistics
					// failure is logged and does not stop processing.
					try
					{
						global::AddIns.Templates.Statistic.Addin addin = GetStatisticAddin();
						Statistic statistic = Statistic.GetInstance();
						if (statistic != null)
						{
							statistic[addin].Start++;
							if (result == DialogResult.OK)
								statistic[addin].Finish++;
							statistic.Save();
						}
					}
					catch (Exception ex)
					{
						AddinManager.Logger.AddException("Statistic", ex);
					}

					if (result == DialogResult.OK)
					{
						if (!this.boQuickForm)
						{
							// A saved scenario is passed only when it is ready to run. Otherwise
							// null tells the run to use the settings entered in the wizard steps.
							this.processData(ActionProcess.WizardScenario.IsReadyForRunning ? ActionProcess.WizardScenario : null);
						}
						else
						{
							this.ProcessdataQuickDuplicatesForm(null);
						}
					}
					// Abort comes from on_FormClosing when ActionProcess reports a stopped search.
					if (result == DialogResult.Abort)
					{
						ObroVik.AddIns.Common.Messages.ShowInformation((IWin32Window) adxExcelUtils.Application.MainWindowWrapper, ActionProcess.Instance.GetIcon(), Templates.Localization.messages.WarningAddInStopped, AddinManager.CaptionProductNameShort, "");
					}
				}
				finally
				{
					// Find options on the active sheet are reset even when processing throws.
					adxWorksheetUtils.ResetFindOptions(adxExcelUtils.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet);
				}
			}
			catch (EAdxExcelAddinAbortException ex)
			{
				// Abort exceptions are logged without a message, and warnings are logged and
				// shown. Other exception types leave this method after the finally.
				AddinManager.Logger.AddException("Execute() EAdxExcelAddinAbortException", ex);
			}
			catch (EAdxExcelAddinWarning ex)
			{
				AddinManager.Logger.AddException("Execute() EAdxExcelAddinWarning", ex);
				ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
			}
			finally
			{
				// Turns screen updating back on and re-enables user input if a run left it off.
				adxExcelUtils.Application.ScreenUpdating = true;

				if (!adxExcelUtils.Application.Interactive)
				{
					adxExcelUtils.Application.Interactive = true;
				}
			}
		}

		/// <summary>
		/// Static pre-check used only by Execute. It reads the active sheet and the current
		/// selection and releases all three COM objects whatever happens.
		/// </summary>
		private static void checkInputData()
		{
			Microsoft.Office.Interop.Excel.Range selectedRange = null;
			Microsoft.Office.Interop.Excel.Range currentRegion = null;
			Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
			try
			{
				worksheet = (Microsoft.Office.Interop.Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;
				if (worksheet.ProtectContents)
				{
					// The message depends on the Excel version: 12 or later gets ProtectedSheet,
					// and older versions get the other text.
					throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12 ? Templates.Localization.messages.ProtectedSheet : Templates.Localization.messages.ProtectedSheetExcel2000);
				}

				try
				{
					// A selection that is not a Range fails the cast, and a failing CurrentRegion
					// also lands in the catch, which reports a wrong selection.
					selectedRange = (Microsoft.Office.Interop.Excel.Range)adxExcelUtils.Application.Selection;
					currentRegion = selectedRange.CurrentRegion;
				}
				catch
				{
					throw new EAdxExcelAddinWarning(string.Format(XLDupRemover.Localization.messages.msgErrorWrongSelection, AddinManager.CaptionProductNameShort));
				}
			}
			finally
			{
				adxUtils.ReleaseComObject(worksheet);
				adxUtils.ReleaseComObject(selectedRange);
				adxUtils.ReleaseComObject(currentRegion);
			}
		}


		/// <summary>
		/// Quick-form pre-check. It rejects a final or protected sheet, grows the selection with
		/// AutoExpandRange_DR, and lets ActionProcess.ValidateSourceRange judge the grown range.
		/// </summary>
		private void ValidateRangeQickForm()
		{
			Microsoft.Office.Interop.Excel.Range rangeAutoExpanded = null;
			Microsoft.Office.Interop.Excel.Worksheet worksheet = null;

			try
			{
				worksheet = (Microsoft.Office.Interop.Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;

				if (adxWorksheetUtils.IsFinal(worksheet))
				{
					throw new EAdxExcelAddinWarning(ObroVik.AddIns.Templates.Localization.messages.MarkedAsFinal);
				}

				WorksheetHelper.CheckWorksheetIsProtected(worksheet);

				rangeAutoExpanded = adxRangeUtils.AutoExpandRange_DR((Microsoft.Office.Interop.Excel.Range)adxExcelUtils.Application.Selection);

				ActionProcess.ValidateSourceRange(rangeAutoExpanded);
			}
			finally
			{
				adxUtils.ReleaseComObject(worksheet);
				adxUtils.ReleaseComObject(rangeAutoExpanded);
			}
		}

        /// <summary>
        /// Swaps the visible step. Assigning the tab that is already active skips the swap and
        /// UpdateButtons, but still writes the log line.
        /// </summary>
        internal CustomTab ActiveTab
		{
			get
			{
				return this.activeTab;
			}
			set
			{
				if (this.activeTab != value)
				{
					// detach
					if (this.activeTab != null)
					{
						// The old tab is hidden and removed from panelTabs, so only one tab is
						// ever a child of the panel.
						this.activeTab.Visible = false;
						this.panelTabs.Controls.Remove(this.activeTab);
					}

					// attach
					this.activeTab = value;

					if (this.activeTab != null)
					{
						this.activeTab.Visible = true;
						this.panelTabs.Controls.Add(this.activeTab);

						// A tab added after a DPI change is rescaled to the form's current DPI.
						this.activeTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
					}
					// update selection manager

					if (this.activeTab == this.selectRangesCTTTab ||
						this.activeTab == this.searchModeTab ||
						this.activeTab == this.actionsTab)
						if (this.activeTab == this.actionsTab)
							this.SelectionManager.Enabled = this.actionsTab.textBoxRange.Enabled 
								&& this.actionsTab.panelCopyEntries.Visible;
						else
							this.SelectionManager.Enabled = true;
					else
						this.SelectionManager.Enabled = false;
                    // The selection manager runs only on tabs that pick ranges. On the actions tab
                    // it also needs the range box to be enabled and the copy panel to be visible.
                    UpdateButtons();
                }
				adxUtils.WriteLine("@@@" +
					string.Format("Set ActiveTab activeTab.ID={0} Name={1} HeaderLineStep={2} Steps={3}",
					activeTab.TabKindID, activeTab.Name, activeTab.HeaderLineStep, activeTab.Steps));
			}
		}
		/// <summary>
		/// Each getter creates its tab once, docks it to fill the panel and scales it to the
		/// current DPI. Later calls return the same instance, so its state survives Back and Next.
		/// </summary>
		internal QuickDuplicatesFormTab GetQuickDuplicatesFormTab()
		{
			if (this.quickDuplicatesFormTab == null)
			{
				this.quickDuplicatesFormTab = new QuickDuplicatesFormTab(this);
				this.quickDuplicatesFormTab.Dock = DockStyle.Fill;
				this.quickDuplicatesFormTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
			}
			return this.quickDuplicatesFormTab;
		}

		internal SearchModeTab GetSearchModeTab()
		{
			if (this.searchModeTab == null)
			{
				// Receives steps, so this must not run before the constructor sets steps.
				this.searchModeTab = new SearchModeTab(this, this.steps);
				this.searchModeTab.Dock = DockStyle.Fill;
				this.searchModeTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
			}
			return this.searchModeTab;
		}

		internal SavedSettingsTab GetSavedSettingsTab()
		{
			if (this.savedSettingsTab == null)
			{
				this.savedSettingsTab = new SavedSettingsTab(this);
				this.savedSettingsTab.Dock = DockStyle.Fill;
				this.savedSettingsTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
			}
			return this.savedSettingsTab;
		}

        /// <summary>
        /// Counts saved scenario files of the kind whose wizard scenario is set, checking duplicate
        /// remover before compare tables. It loads all the JSON files on each call.
        /// </summary>
        internal int GetSavedScenariousCount()
        {
            if (ActionProcess.Instance.DublicateRemoverWizardScenario != null)
            {
                return DuplicateRemoverScenarioSettings.LoadAllJsonFiles().Count;
            }
            if (ActionProcess.Instance.CompareTablesWizardScenario != null)
                return CompareTablesScenarioSettings.LoadAllJsonFiles().Count;
            return 0;
        }
        /// <summary>
        /// The full duplicate-remover and compare wizards open on saved settings when at least one
        /// saved scenario exists. All other cases open on search mode.
        /// </summary>
        internal CustomTab GetFirstTab()
		{
            if ((wizardType == xdrWizardType.DuplicateRemover) && (GetSavedScenariousCount() > 0))
                return this.GetSavedSettingsTab();
            if ((wizardType == xdrWizardType.CompareTwoTables) && (GetSavedScenariousCount() > 0))
                return this.GetSavedSettingsTab();
            return this.GetSearchModeTab();
        }

		internal SelectDuplicateModeDRTab GetSelectDuplicateModeDRTab()
		{
			if (this.selectDuplicateModeDRTab == null)
			{
				this.selectDuplicateModeDRTab = new SelectDuplicateModeDRTab(this);
				this.selectDuplicateModeDRTab.Dock = DockStyle.Fill;
				this.selectDuplicateModeDRTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
			}
			return selectDuplicateModeDRTab;
		}

		internal SelectRangesCTTTab GetSelectRangesCTTTab()
		{
			if (this.selectRangesCTTTab == null)
			{
				this.selectRangesCTTTab = new SelectRangesCTTTab(this);
				this.selectRangesCTTTab.Dock = DockStyle.Fill;
				this.selectRangesCTTTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
				// Creating this tab also binds the lookup item to its range box and to the
				// second-header check box. That builds the compare key-columns tab as well.
				this.selectRangeControllerItemLookup.SelectOptions.AutoDetectHeader = true;
				this.selectRangeControllerItemLookup.RangeEditor = this.selectRangesCTTTab.textBoxRange;
				this.selectRangeControllerItemLookup.HeaderEditor = GetKeyColumnsCTTTab().checkBoxSecondHeader;
			}
			return selectRangesCTTTab;
		}

		internal SelectDuplicateModeCTTTab GetSelectDuplicateModeCTTTab()
		{
			if (this.selectDuplicateModeCTTTab == null)
			{
				this.selectDuplicateModeCTTTab = new SelectDuplicateModeCTTTab(this);
				this.selectDuplicateModeCTTTab.Dock = DockStyle.Fill;
				this.selectDuplicateModeCTTTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
			}
			return selectDuplicateModeCTTTab;
		}

		internal KeyColumnsCTTTab GetKeyColumnsCTTTab()
		{
			if (this.keyColumnsCTTTab == null)
			{
				this.keyColumnsCTTTab = new KeyColumnsCTTTab(this);
				this.keyColumnsCTTTab.Dock = DockStyle.Fill;
				this.keyColumnsCTTTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
			}
			return keyColumnsCTTTab;
		}

		internal KeyColumnsDRTab GetKeyColumnsDRTab()
		{
			if (this.keyColumnsDRTab == null)
			{
				this.keyColumnsDRTab = new KeyColumnsDRTab(this);
				this.keyColumnsDRTab.Dock = DockStyle.Fill;
				this.keyColumnsDRTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
			}
			return keyColumnsDRTab;
		}

		internal ActionsTab GetActionsTab()
		{
			if (this.actionsTab == null)
			{
				this.actionsTab = new ActionsTab(this, this.steps);
				this.actionsTab.Dock = DockStyle.Fill;
				this.actionsTab.ResetDPI(this.DPI, this.DPIFactor, true, false);
				// Binds the action range item to this tab's range box the first time the tab is
				// created.
				this.selectRangeControllerItemAction.RangeEditor = this.actionsTab.textBoxRange;
			}
			return actionsTab;
		}

		/// <summary>
		/// When the version is not both registered and activated and TrialDays is below 1, Next is
		/// disabled and Back is hidden. For example, TrialDays 0 on an unactivated copy blocks the
		/// wizard.
		/// </summary>
		internal void UpdateState(AdxThreadInfo info)
		{
			if (!info.RegisteredVersion || !info.ActivatedVersion)
			{
				if (info.TrialDays < 1)
				{
					buttonNext.Enabled = false;
					buttonBack.Visible = false;
				}
			}
		}

		#region handlers

		/// <summary>
		/// KeyPreview is on, so the form sees keys before the controls do.
		/// </summary>
		private void on_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// While a drop-down on the tab is open, Escape is left to the drop-down and does not
			// cancel the form.
			bool ddPopupActive = this.ActiveTab != null ? this.ActiveTab.IsPopupActive() : false;
			if (e.KeyCode == System.Windows.Forms.Keys.Escape && !ddPopupActive)
				this.DialogResult = DialogResult.Cancel;
			// Enter moves focus to Next, which is also the form's AcceptButton.
			if (e.KeyCode == Keys.Return)
				this.buttonNext.Focus();
		}

		/// <summary>
		/// Mirrors the Next order. SearchSingleRange chooses between the single-table tabs and the
		/// compare tabs.
		/// </summary>
		private void onButtonBack_Click(object sender, EventArgs e)
		{
			switch (activeTab.TabKindID)
			{
				case TabKind.SearchModeTab:
					this.ActiveTab = GetSavedSettingsTab();
                    break;
				case TabKind.SelectRangesCTTTab:
					this.ActiveTab = GetSearchModeTab();
					// Going back to the first table re-selects its range in Excel when one is set.
					if (!ActionProcess.FirstSourceCTR.Item.IsEmpty())
					{
						ActionProcess.FirstSourceCTR.Item.Select(false);
					}
					break;
				case TabKind.SelectDuplicateModeDRTab:
				case TabKind.SelectDuplicateModeCTTTab:
					if (this.Options.SearchSingleRange)
					{
						this.ActiveTab = GetSearchModeTab();
					}
					else
					{
						this.ActiveTab = GetSelectRangesCTTTab();
					}
					break;
				case TabKind.KeyColumnsDRTab:
				case TabKind.KeyColumnsCTTTab:
					if (this.Options.SearchSingleRange)
					{
						this.ActiveTab = GetSelectDuplicateModeDRTab();
					}
					else
					{
						this.ActiveTab = GetSelectDuplicateModeCTTTab();
					}
					break;
				case TabKind.ActionsTab:
					if (this.Options.SearchSingleRange)
					{
						this.ActiveTab = GetKeyColumnsDRTab();
					}
					else
					{
						this.ActiveTab = GetKeyColumnsCTTTab();
					}
					break;
			}
		}

		/// <summary>
		/// Each step validates the active tab and stays on it when Validate is false. Add-in
		/// exceptions are reported by the catches, and the quick form's progress bar is hidden on
		/// failure.
		/// </summary>
		private void onButtonNext_Click(object sender, EventArgs e)
		{
			try
			{
				adxUtils.WriteLine("@@@onButtonNext_Click: " + activeTab.TabKindID.ToString());
				switch (activeTab.TabKindID)
				{
					case TabKind.SavedSettingsTab:
						//action can be select (Go to create scenario) or run
						if (!ActionProcess.Instance.WizardScenario.IsReadyForRunning)
						{
							// No scenario is ready to run, so the wizard starts a new one at
							// search mode. The source item is synced with the master range, and
							// the address-changed handler is called directly to refill the
							// columns.
							this.ActiveTab = GetSearchModeTab();
							Initialize();
							ActionProcess.SourceSSR.Item = selectRangeControllerItemMaster.SelectedRange;
							selectRangeController_ItemAddressChanged(null,
								new AddressChangedEventArgs() { Item = selectRangeControllerItemMaster });
						}
						else
						{
							// A ready scenario closes the wizard at once with OK. Execute then
							// passes the scenario to processData.
							this.wizardType = ActionProcess.Instance.WizardScenario.ScenarioType;
							ObroVik.AddIns.Common.CrashControl.MarkAddin(this.GetStatisticAddin(), wizardType.ToString());
							this.DialogResult = DialogResult.OK;
							this.Close();
						}
						break;
					case TabKind.QuickDuplicatesFormTab:
						{
							if (!activeTab.Validate()) return;
							ObroVik.AddIns.Common.CrashControl.MarkAddin(this.GetStatisticAddin(), wizardType.ToString());
							this.DialogResult = DialogResult.OK;
							this.Close();
						}
						break;
					case TabKind.SearchModeTab:
						{
							if (!activeTab.Validate()) return;
							if (this.Options.SearchSingleRange)
							{
								this.ActiveTab = GetSelectDuplicateModeDRTab();
							}
							else
							{
								this.ActiveTab = GetSelectRangesCTTTab();
							}
						}
						break;
					case TabKind.SelectRangesCTTTab:
						{
							if (!activeTab.Validate()) return;
							// Unreachable for the single-table flow, because that flow never shows
							// this tab.
							if (this.Options.SearchSingleRange)
							{
								return;
							}
							this.ActiveTab = GetSelectDuplicateModeCTTTab();
						}
						break;
					case TabKind.SelectDuplicateModeDRTab:
					case TabKind.SelectDuplicateModeCTTTab:
						{
							if (!activeTab.Validate()) return;
							if (this.Options.SearchSingleRange)
							{
								this.ActiveTab = GetKeyColumnsDRTab();
							}
							else
							{
								this.ActiveTab = GetKeyColumnsCTTTab();
							}
						}
						break;
					case TabKind.KeyColumnsDRTab:
					case TabKind.KeyColumnsCTTTab:
						{
							if (!activeTab.Validate()) return;
							if (this.Options.SearchSingleRange)
							{
								// In single-table mode the master range is validated again before
								// the actions step, and a failure arrives as an add-in exception.
								ActionProcess.ValidateSourceRange(this.selectRangeControllerItemMaster);
							}

							this.ActiveTab = this.GetActionsTab();
						}
						break;
					case TabKind.ActionsTab:
						{
							// Pushes the current action settings into the process state before
							// validating them.
							this.GetActionsTab().OnSelectedChanging();
							if (!activeTab.Validate()) return;

							ObroVik.AddIns.Common.CrashControl.MarkAddin(this.GetStatisticAddin(), wizardType.ToString());
							this.DialogResult = DialogResult.OK;
							this.Close();
						}
						break;
				}
			}
			catch (EAdxExcelAddinException ex)
			{
				// On the quick form, DialogResult is set to OK and the progress bar is hidden
				// before any message.
				AddinManager.Logger.AddException("onButtonNext_Click() EAdxExcelAddinException", ex);
				if (this.Options.QuickForm)
				{
					this.DialogResult = DialogResult.OK;
					this.GetQuickDuplicatesFormTab().ShowProgressBar(false);
				}
				// Same filter as in the constructor: abort is silent, warnings are shown,
				// ErrorCode 3 gets the generic range warning, and anything else is rethrown.
				if (!(ex is EAdxExcelAddinAbortException))
				{
					if (ex is EAdxExcelAddinWarning)
					{
						ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), (ex.Message), AddinManager.CaptionProductNameShort);
					}
					else
						if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
					{
						ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, AddinManager.CaptionProductNameShort);
					}
					else
					{
						throw;
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions from outside the add-in hierarchy are logged, cleaned up for the
				// quick form and rethrown.
				AddinManager.Logger.AddException("onButtonNext_Click()", ex);
				if (this.Options.QuickForm)
				{
					this.DialogResult = DialogResult.OK;
					this.GetQuickDuplicatesFormTab().ShowProgressBar(false);
				}
				throw;
			}
		}

		/// <summary>
		/// Cancel always closes the form. The button's DialogResult is Cancel, which on_FormClosed
		/// uses to restore the starting range.
		/// </summary>
		private void onButtonCancel_Click(object sender, EventArgs e)
		{
			// The getter builds the quick tab if none exists, so the comparison is false in the
			// other wizards. The text check limits the interrupt to a running search, when Cancel
			// reads Stop.
			if (this.ActiveTab == this.GetQuickDuplicatesFormTab() &&
				this.buttonCancel.Text == ObroVik.AddIns.XLDupRemover.Localization.ui.StopButtonText)
			{
				ActionProcess.InterruptSearch();
			}
			this.Close();
		}

		/// <summary>
		/// Runs the quick-form removal after the dialog returned OK. The license gate returns
		/// silently, screen updating is turned off for the run and restored in finally, and an
		/// optional backup is made before any change.
		/// </summary>
		protected void ProcessdataQuickDuplicatesForm(DuplicateRemoverScenario scenario)
		{
			using (AdxThreadInfo info = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null))
			{
				if (!info.RegisteredVersion || !info.ActivatedVersion)
				{
					if (info.TrialDays < 1)
					{
						return;
					}
				}
			}

			// Holds the ScreenUpdating value found on entry, so finally restores the user's
			// setting.
			bool isActiveRangeSaved = true;
			try
			{
				isActiveRangeSaved = adxExcelUtils.Application.ScreenUpdating;
				adxExcelUtils.Application.ScreenUpdating = false;
				string backupName = string.Empty;
				// Reads the quick form's controls into Options before the QuickRemove_ fields are
				// used.
				this.GetQuickDuplicatesFormTab().ProcessOptions();
				this.Options.ProcessAction = this.Options.QuickRemove_ProcessAction;
				// Copy and Select leave the source untouched, so a backup is made only for the
				// other actions and only when requested.
				if (this.Options.QuickRemove_ProcessAction != ProcessAction.daCopy &&
					this.Options.QuickRemove_ProcessAction != ProcessAction.daSelect &&
					this.Options.QuickRemove_BackupChecked)
				{
					Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
					try
					{
						worksheet = ActionProcess.SourceSSR.Item.GetWorksheet();
						// A backup failure cancels the whole run, closes the form and returns
						// before ActionProcess.Run.
						if (this.Options.QuickRemove_BackupAction == AutoBackupActions.CreateNewFile)
						{
							if (!AutoBackup.CreateBackup(null, getBackupOperation(), worksheet, ActionProcess.Instance.GetIcon(), AddinManager.CaptionProductNameShort))
							{
								this.DialogResult = DialogResult.Cancel;
								this.Close();
								return;
							}
						}
						else
						{
							// backupName receives the name of the copied sheet, so it can be
							// deleted if nothing changes.
							if (!adxExcelUtils.BackupWorksheet(worksheet, AddinManager.CaptionProductNameShort, ActionProcess.Instance.GetIcon(),
								true, out backupName))
							{
								this.DialogResult = DialogResult.Cancel;
								this.Close();
								return;
							}
						}
					}
					finally
					{
                        if (worksheet != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                        }

                        worksheet = null;
					}
				}

				// Copy and Move always write to a new worksheet in the quick form.
				if (this.Options.QuickRemove_ProcessAction == ProcessAction.daCopy ||
					this.Options.QuickRemove_ProcessAction == ProcessAction.daMove)
				{
					this.Options.CopyOption = CopyOption.coNewWorksheet;
				}
				this.Options.Save_QuickRemove_Options();
				ActionProcess.Run(scenario);
				// A backup sheet is removed when the run left the data unchanged.
				if (!String.IsNullOrEmpty(backupName) && !ActionProcess.DataChanged)
				{
					adxWorksheetUtils.Delete(backupName);
				}
				this.DialogResult = DialogResult.OK;

				this.Close();
			}
			catch (EAdxExcelAddinAbortException ex)
			{
				AddinManager.Logger.AddException("ProcessdataQuickDuplicatesForm()", ex);
				// After an abort, the Run and Cancel texts are restored and the progress bar is
				// hidden, so the user can start again.
				if (this.activeTab.TabKindID == TabKind.QuickDuplicatesFormTab)
				{
					this.buttonNext.Enabled = true;
					this.buttonNext.Visible = true;
					this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.RunButtonText;
					this.buttonCancel.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.CancelButtonText;
					this.GetQuickDuplicatesFormTab().ShowProgressBar(false);
				}
			}
			catch (EAdxExcelAddinWarning ex)
			{
				AddinManager.Logger.AddException("ProcessdataQuickDuplicatesForm()", ex);
				if (this.activeTab.TabKindID == TabKind.QuickDuplicatesFormTab)
				{
					this.buttonNext.Enabled = true;
					this.buttonNext.Visible = true;
					this.buttonNext.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.RunButtonText;
					this.buttonCancel.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.CancelButtonText;
					this.GetQuickDuplicatesFormTab().ShowProgressBar(false);
				}

				// Too-many-key-columns warnings get their own caption. Setting DialogResult to
				// None keeps the form open for another attempt.
				if (ex is EDRETooManyKeyColumnsWarning)
				{
					ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ex.Message, ObroVik.AddIns.XLDupRemover.Localization.messages.msgTooManykeyColumnsCaption);
					this.DialogResult = DialogResult.None;
					this.GetQuickDuplicatesFormTab().ShowProgressBar(false);
				}
				else
				{
					ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
					this.DialogResult = DialogResult.None;
					this.GetQuickDuplicatesFormTab().ShowProgressBar(false);
				}

			}
			finally
			{
				adxExcelUtils.Application.ScreenUpdating = isActiveRangeSaved;
			}
		}
		
		
		/// <summary>
		/// Rebuilds a saved scenario against live workbooks. It opens the stored or current
		/// workbook and sheet, expands the range with the master item's options, stores it in the
		/// ActionProcess source and maps each saved column name to its current index. The first
		/// failure shows a warning and returns false, and any exception gives the generic not-found
		/// warning.
		/// </summary>
		private bool CheckScenarioAndUpdateActionProcessSource(CommonScenario scenario, Icon icon, string caption)
		{
			if (scenario is DuplicateRemoverScenario)
			{
				DuplicateRemoverScenario DRScenario = scenario as DuplicateRemoverScenario;
				if (DRScenario != null)
				{
					try
					{
						// A scenario without a table entry cannot be resolved.
						if (DRScenario.Table == null)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								XLDupRemover.Localization.messages.scenarioScenarioWorkbookNotFoundOrNotBeOpened, AddinManager.CaptionProductNameShort);
							return false;
						}

						// UseCurrentWorkbook ignores the saved path and uses the active workbook.
						WorkbookInfo dataWorkbook = null;
						if (DRScenario.UseCurrentWorkbook)
						{
							dataWorkbook = new WorkbookInfo(adxExcelUtils.Application.excelApp.ActiveWorkbook);
						}
						else
						{
							dataWorkbook = new WorkbookInfo(DRScenario.Table.FilePath);
						}

						dataWorkbook.Open();
						if (!dataWorkbook.IsOpened)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								string.Format(
									XLDupRemover.Localization.messages.scenarioWorkbookNotFoundOrNotBeOpened,
									DRScenario.Table.FilePath), AddinManager.CaptionProductNameShort);
							return false;
						}

						SheetInfo dataSheet = null;

						// Only the first saved sheet entry is used. With UseCurrentWorksheet, the
						// active sheet replaces the saved sheet name.
						if (DRScenario.UseCurrentWorksheet)
						{
							Microsoft.Office.Interop.Excel.Worksheet worksheet =
								adxExcelUtils.Application.excelApp.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
							dataSheet = new SheetInfo(dataWorkbook, worksheet, DRScenario.Table.Sheets[0].RangeAddress, DRScenario.Table.Sheets[0].HeaderRowsCount);
						}
						else
						{
							dataSheet = new SheetInfo(dataWorkbook, DRScenario.Table.Sheets[0].Name, DRScenario.Table.Sheets[0].RangeAddress, DRScenario.Table.Sheets[0].HeaderRowsCount);
							dataSheet.OpenWorksheet();
						}

						if (!dataSheet.IsOpened)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								string.Format(
									XLDupRemover.Localization.messages.scenarioWorksheetNotFound,
									DRScenario.Table.FilePath), AddinManager.CaptionProductNameShort);
							return false;
						}

						// A scenario with no duplicate columns is rejected before the range is
						// touched.
						if (DRScenario.DuplicateColumns == null || DRScenario.DuplicateColumns.Count == 0)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								string.Format(
									XLDupRemover.Localization.messages.scenarioNoColumns,
									DRScenario.Table.FilePath), AddinManager.CaptionProductNameShort);
							return false;
						}
						else
						{
							RangeWrapper currentRange = dataSheet.SelectedRange;
							currentRange.Expand(this.selectRangeControllerItemMaster.SelectOptions);
							// The saved header row count overrides whatever header the expansion
							// detected, so column names come from the same rows as when the
							// scenario was saved.
							currentRange.HeaderRowsCount = DRScenario.Table.Sheets[0].HeaderRowsCount;
							ActionProcess.SourceSSR.Item = currentRange;
							List<ColumnData> currentRangeColumns = currentRange.GetColumnsData();
							List<string> notFoundColumns = new List<string>();
							foreach (SettingsColumn scenarioColumn in DRScenario.DuplicateColumns)
							{
								// Names are compared with ==, so a column renamed only in letter
								// case is not found.
								ColumnData columnDataFound = currentRangeColumns.Find(
									delegate(ColumnData c) { return c.Name == scenarioColumn.Name; });
								if (columnDataFound == null)
								{
									notFoundColumns.Add(scenarioColumn.Name);
									Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
										string.Format(
											XLDupRemover.Localization.messages.scenarioNotFoundColumnWithTheName,
											scenarioColumn.Name, dataSheet.SheetName)
										, AddinManager.CaptionProductNameShort);
									return false;
								}
								else
								{
									// The column's current position is written back into the
									// scenario for the run. For example, a saved column now in the
									// third position gets that index.
									scenarioColumn.NumberInOrder = columnDataFound.Index;
								}
							}
						}

					}
					catch (System.Exception)
					{
						Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
							XLDupRemover.Localization.messages.scenarioScenarioWorkbookNotFoundOrNotBeOpened,
							AddinManager.CaptionProductNameShort);
						return false;
					}
				}
			}

			// Compare-tables scenarios resolve both tables the same way and also require them to
			// be on different sheets.
			if (scenario is CompareTablesScenario)
			{
				CompareTablesScenario CTTScenario = scenario as CompareTablesScenario;
				if (CTTScenario != null)
				{
					try
					{
						if (CTTScenario.Table1 == null)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								XLDupRemover.Localization.messages.scenarioScenarioWorkbookNotFoundOrNotBeOpened,
								AddinManager.CaptionProductNameShort);
							return false;
						}

						WorkbookInfo dataWorkbook = null;
						if (CTTScenario.UseCurrentWorkbook)
						{
							dataWorkbook = new WorkbookInfo(adxExcelUtils.Application.excelApp.ActiveWorkbook);
						}
						else
						{
							dataWorkbook = new WorkbookInfo(CTTScenario.Table1.FilePath);
						}

						dataWorkbook.Open();
						if (!dataWorkbook.IsOpened)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								string.Format(
									XLDupRemover.Localization.messages.scenarioWorkbookNotFoundOrNotBeOpened,
									CTTScenario.Table1.FilePath), AddinManager.CaptionProductNameShort);
							return false;
						}

						SheetInfo dataSheet = null;

						if (CTTScenario.UseCurrentWorksheet)
						{
							Microsoft.Office.Interop.Excel.Worksheet worksheet =
								adxExcelUtils.Application.excelApp.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
							dataSheet = new SheetInfo(dataWorkbook, worksheet, CTTScenario.Table1.Sheets[0].RangeAddress, CTTScenario.Table1.Sheets[0].HeaderRowsCount);
						}
						else
						{
							dataSheet = new SheetInfo(dataWorkbook, CTTScenario.Table1.Sheets[0].Name, CTTScenario.Table1.Sheets[0].RangeAddress, CTTScenario.Table1.Sheets[0].HeaderRowsCount);
							dataSheet.OpenWorksheet();
						}

						if (!dataSheet.IsOpened)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								string.Format(
									XLDupRemover.Localization.messages.scenarioWorksheetNotFound,
									CTTScenario.Table1.Sheets[0].Name,
									CTTScenario.Table1.FilePath), AddinManager.CaptionProductNameShort);
							return false;
						}
						// Table 1 is stored in FirstSourceCTR before table 2 is checked.
						RangeWrapper currentRange = dataSheet.SelectedRange;
						currentRange.Expand(this.selectRangeControllerItemMaster.SelectOptions);
						ActionProcess.FirstSourceCTR.Item = currentRange;
						List<ColumnData> currentRangeColumns = currentRange.GetColumnsData();

						List<string> notFoundColumns = new List<string>();

						if (CTTScenario.Table2 == null)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								XLDupRemover.Localization.messages.scenarioScenarioWorkbookNotFoundOrNotBeOpened,
								AddinManager.CaptionProductNameShort);
							return false;
						}

						WorkbookInfo dataWorkbook2 = null;
						// The active workbook is reused for table 2 only when UseCurrentWorkbook
						// is set and both saved paths match, ignoring case. Otherwise table 2 is
						// opened from its own path.
						if (CTTScenario.UseCurrentWorkbook && string.Compare( CTTScenario.Table1.FilePath, CTTScenario.Table2.FilePath, true ) == 0)
						{
							dataWorkbook2 = new WorkbookInfo(adxExcelUtils.Application.excelApp.ActiveWorkbook);
						}
						else
						{
							dataWorkbook2 = new WorkbookInfo(CTTScenario.Table2.FilePath);
						}

						dataWorkbook2.Open();
						if (!dataWorkbook2.IsOpened)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								string.Format(
									XLDupRemover.Localization.messages.scenarioWorkbookNotFoundOrNotBeOpened,
									CTTScenario.Table2.FilePath ), AddinManager.CaptionProductNameShort );
							return false;
						}

						// Table 2's sheet is always opened by its saved name, even when table 1
						// uses the current sheet.
						SheetInfo dataSheet2 = new SheetInfo(dataWorkbook2, CTTScenario.Table2.Sheets[0].Name, CTTScenario.Table2.Sheets[0].RangeAddress, CTTScenario.Table2.Sheets[0].HeaderRowsCount);
						dataSheet2.OpenWorksheet();
						if (!dataSheet2.IsOpened)
						{
							Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
								string.Format(
									XLDupRemover.Localization.messages.scenarioWorksheetNotFound,
									CTTScenario.Table2.Sheets[0].Name,
									dataWorkbook2.FullName), AddinManager.CaptionProductNameShort);
							return false;
						}
						else
						{

							RangeWrapper currentRange2 = dataSheet2.SelectedRange;
							currentRange2.Expand(this.selectRangeControllerItemMaster.SelectOptions);
							ActionProcess.SecondSourceCTR.Item = currentRange2;
							// Book and sheet names are compared ignoring case, so two ranges on
							// the same sheet are rejected.
							if (string.Compare(dataSheet.SelectedRange.BookAndSheetName,
									dataSheet2.SelectedRange.BookAndSheetName, true) == 0)
							{
								Messages.ShowWarning(ActionProcess.Instance.GetIcon(), 
									ObroVik.AddIns.XLDupRemover.Localization.messages.msgWarningRangesMustBeInDifferentSheets, AddinManager.CaptionProductNameShort);
								return false;
							}

							List<ColumnData> currentRangeColumns2 = currentRange2.GetColumnsData();

							List<string> notFoundColumns2 = new List<string>();
							// Each comparison column must exist in both tables. Table 1 is matched
							// first, then table 2, and both indexes are refreshed.
							foreach (СomparisonColumn comparisonColumn in CTTScenario.СomparisonColumns)
							{
								ColumnData columnDataFound = currentRangeColumns.Find(
									delegate(ColumnData c) { return c.Name == comparisonColumn.Table1Column.Name; });

								if (columnDataFound == null)
								{
									notFoundColumns.Add(comparisonColumn.Table1Column.Name);
									Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
										string.Format(
											XLDupRemover.Localization.messages.scenarioNotFoundColumnWithTheName,
											comparisonColumn.Table1Column.Name,
											dataSheet.SheetName)
										, AddinManager.CaptionProductNameShort);
									return false;
								}
								else
								{
									comparisonColumn.Table1Column.NumberInOrder = columnDataFound.Index;

									ColumnData columnDataFound2 = currentRangeColumns2.Find(
										delegate(ColumnData c)
										{ return c.Name == comparisonColumn.Table2Column.Name; });

									if (columnDataFound2 == null)
									{
										notFoundColumns2.Add(comparisonColumn.Table2Column.Name);
										Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
											string.Format(
												XLDupRemover.Localization.messages.
													scenarioNotFoundColumnWithTheName,
												comparisonColumn.Table2Column.Name,
												dataSheet2.SheetName)
											, AddinManager.CaptionProductNameShort);
										return false;
									}
									else
									{
										comparisonColumn.Table2Column.NumberInOrder = columnDataFound2.Index;
									}
								}
							}
						}

					}
					catch (System.Exception)
					{
						Messages.ShowWarning(ActionProcess.Instance.GetIcon(),
							XLDupRemover.Localization.messages.scenarioScenarioWorkbookNotFoundOrNotBeOpened,
							AddinManager.CaptionProductNameShort);
						return false;
					}
				}
			}

			// Also reached for any other scenario type, which passes without checks.
			return true;
		}

		/// <summary>
		/// Runs the full wizard after OK. It passes the license gate, re-resolves a saved scenario
		/// when given, saves the options, makes an optional backup of the source sheet, runs
		/// ActionProcess and deletes an unneeded backup. Execute discards the result.
		/// </summary>
		private bool processData(CommonScenario scenario)
		{
			using (AdxThreadInfo info = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null))
			{
				if (!info.RegisteredVersion || !info.ActivatedVersion)
				{
					if (info.TrialDays < 1)
					{
						return true;
					}
				}
			}

			bool isActiveRangeSaved = true;

			try
			{
				// With a scenario, the sources are rebuilt from its workbook. A failed check stops
				// before any Excel state is changed.
				if (scenario != null && !CheckScenarioAndUpdateActionProcessSource(scenario,
					ActionProcess.Instance.GetIcon(), AddinManager.CaptionProductNameShort))
					return false;

				isActiveRangeSaved = adxExcelUtils.Application.ScreenUpdating;
				adxExcelUtils.Application.ScreenUpdating = false;
				// Options are saved before the run, so a crash still keeps the latest choices.
				Options.Save();
				string backupName = string.Empty;
				if (ActionProcess.Options.ProcessAction != ProcessAction.daCopy &&
					ActionProcess.Options.ProcessAction != ProcessAction.daSelect &&
					this.Options.BackupChecked)
				{
					Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
					try
					{
						// The backup covers the sheet of the single table, or of the first table
						// in compare mode.
						worksheet = this.Options.SearchSingleRange ? ActionProcess.SourceSSR.Item.GetWorksheet() : ActionProcess.FirstSourceCTR.Item.GetWorksheet();
						if (this.Options.BackupAction == AutoBackupActions.CreateNewFile)
						{
							if (!AutoBackup.CreateBackup(null, getBackupOperation(), worksheet, ActionProcess.Instance.GetIcon(), AddinManager.CaptionProductNameShort))
							{
								return false;
							}
						}
						else
						{
							if (!adxExcelUtils.BackupWorksheet(worksheet, AddinManager.CaptionProductNameShort, ActionProcess.Instance.GetIcon(),
								true, out backupName))
							{
								return false;
							}
						}
					}
					finally
					{
                        if (worksheet != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                        }
						worksheet = null;
					}
				}
				// Reset before Run, so the check after it reflects only this run. Unchanged data
				// means the backup sheet is deleted.
				ActionProcess.DataChanged = false;
				ActionProcess.Run(scenario);
				if (!String.IsNullOrEmpty(backupName) && !ActionProcess.DataChanged)
				{
					adxWorksheetUtils.Delete(backupName);
				}

				return false;
			}
			catch (EAdxExcelAddinAbortException ex)
			{
				// An abort is logged only. Warnings are shown and mark the form as cancelled, and
				// other exceptions are rethrown after the screen state is restored.
				AddinManager.Logger.AddException("Processdata()", ex);
				return false;
			}
			catch (EAdxExcelAddinWarning ex)
			{
				AddinManager.Logger.AddException("Processdata()", ex);
				ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ex.Message, AddinManager.CaptionProductNameShort);
				this.DialogResult = DialogResult.Cancel;
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("Processdata()", ex);
				this.DialogResult = DialogResult.Cancel;
				throw;
			}
			finally
			{
				adxExcelUtils.Application.ScreenUpdating = isActiveRangeSaved;
			}
			return false;
		}
		/// <summary>
		/// Focuses Next when the form appears and runs the thread-info check in application
		/// dialogue mode.
		/// </summary>
		private void on_Shown(object sender, EventArgs e)
		{
			this.ActiveControl = this.buttonNext;
			AdxThreadInfoCheck check = new AdxThreadInfoCheck(true);
			check.Execute(Consts.GetThreadInfoProperties(),
				AdxThreadInfoCheck.DialogueMode.Application, DisplayModeParameters.Instance, true);

		}

		/// <summary>
		/// Called with a picked range to decide whether it may be used on the current step.
		/// Range-picking steps block multiple selected worksheets and chart sheets, and only an
		/// lcBad status fails. Other steps accept any range.
		/// </summary>
		internal bool CheckRangeForActiveTab(Microsoft.Office.Interop.Excel.Range range, Icon messageIcon)
		{
			bool result = true;
            if (this.activeTab == this.selectRangesCTTTab)
				result = ObroVik.AddIns.XL.LaunchConditions.Check(messageIcon,
					XLDupRemover.Localization.strings.ProductNameShort,
					new ObroVik.AddIns.XL.LaunchConditions.lcKind[]{
                        ObroVik.AddIns.XL.LaunchConditions.lcKind.lcMultipleWorksheetsBlock,
                        ObroVik.AddIns.XL.LaunchConditions.lcKind.lcChartsheetsBlock},
					range) != ObroVik.AddIns.XL.LaunchConditions.lcStatus.lcBad;
			else if (this.activeTab == this.searchModeTab) 
				result = ObroVik.AddIns.XL.LaunchConditions.Check(messageIcon,
					XLDupRemover.Localization.strings.ProductNameShort,
					new ObroVik.AddIns.XL.LaunchConditions.lcKind[]{
                        ObroVik.AddIns.XL.LaunchConditions.lcKind.lcMultipleWorksheetsBlock,
						ObroVik.AddIns.XL.LaunchConditions.lcKind.lcChartsheetsBlock},
					range) != ObroVik.AddIns.XL.LaunchConditions.lcStatus.lcBad;
			else if (this.activeTab == this.actionsTab)
			{
				result = ObroVik.AddIns.XL.LaunchConditions.Check(messageIcon,
					XLDupRemover.Localization.strings.ProductNameShort,
					new ObroVik.AddIns.XL.LaunchConditions.lcKind[]{
                        ObroVik.AddIns.XL.LaunchConditions.lcKind.lcMultipleWorksheetsBlock,
						ObroVik.AddIns.XL.LaunchConditions.lcKind.lcChartsheetsBlock},
					range) != ObroVik.AddIns.XL.LaunchConditions.lcStatus.lcBad;
				// On the actions step a range that passes is also checked by
				// CheckIfRangeOnAnotherSheet for this wizard type.
				if (result && ActionProcess.Instance != null)
				{
					return ActionProcess.Instance.CheckIfRangeOnAnotherSheet(range, messageIcon, this.wizardType, false);
				}
			}
			return result;
		}

		/// <summary>
		/// A search stopped by the user turns the close into Abort, which Execute reports with an
		/// information message.
		/// </summary>
		private void on_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (ActionProcess.searchStopped)
			{
				this.DialogResult = DialogResult.Abort;
			}
		}

		/// <summary>
		/// Cancelling puts Excel's selection back to the range that was selected when the wizard
		/// opened.
		/// </summary>
		private void on_FormClosed(object sender, FormClosedEventArgs e)
		{
            if (this.DialogResult == DialogResult.Cancel)
            {
                this.selectRangeController.RestoreStartRange();
            }
		}

		/// <summary>
		/// Draws the resize grip in the bottom-right corner with a 1-pixel margin. For example, a
		/// 620×49 panel and a 16×16 image place it at (603, 32).
		/// </summary>
		private void onPanelBottom_Paint(object sender, PaintEventArgs e)
		{
			Image img = DPISprites.Grip.GetImage(this.DPI);
			Point ptOffset = new Point(this.panelBottom.Width - img.Width - 1,
					this.panelBottom.Height - img.Height - 1);
			e.Graphics.DrawImage(img, ptOffset);
		}

		/// <summary>
		/// F1 is handled before the controls see it, and returning true consumes the key.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// F1 Key?
			if (keyData == Keys.F1)
			{
				this.panelBottom.RaiseF1Click();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}


		/// <summary>
		/// Fills the link the bottom panel asks for, based on the request source.
		/// </summary>
		private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
		{
			e.Link = getHelpLink(e.Source);
		}
		#endregion

		/// <summary>
		/// Same-name columns need both compare ranges set and both with headers. Otherwise the map
		/// is emptied. The key-columns tab refreshes its auto-detect button only if it already
		/// exists.
		/// </summary>
		internal void UpdateSameColumns()
		{
			if (this.ActionProcess.FirstSourceCTR.Item != null &&
				this.ActionProcess.SecondSourceCTR.Item != null &&
				this.ActionProcess.FirstSourceCTR.Item.HasHeader && 
				this.ActionProcess.SecondSourceCTR.Item.HasHeader)
				this.sameNameColumns.UpdateNames(this.ActionProcess.FirstSourceCTR.RangeColumns,
					this.ActionProcess.SecondSourceCTR.RangeColumns);
			else 
				this.sameNameColumns.Columns.Clear();

			if (this.keyColumnsCTTTab != null)
				this.keyColumnsCTTTab.RefreshAutoDetectButtonState();
		}

		/// <summary>
		/// Re-reads the column list of whichever source the current step and the event's item
		/// belong to, then has the matching tab redraw. onlyRefreshText is true when only the
		/// header row count changed.
		/// </summary>
		private void fillColumns(bool onlyRefreshText, SelectRangeControllerItem item)
		{
			if (this.ActiveTab == null)
				return;

			// The master range feeds search mode and the single-table key columns. On the compare
			// key-columns tab it does so only when the event came from the master item.
			if ((this.ActiveTab == this.searchModeTab && this.searchModeTab != null)
				||
				(this.ActiveTab == this.keyColumnsDRTab && this.keyColumnsDRTab != null)
				||
				(this.ActiveTab == this.keyColumnsCTTTab && this.keyColumnsCTTTab != null
					&& item == this.selectRangeControllerItemMaster
				)
			)
			{
				if (this.Options.SearchSingleRange)
				{
					this.ActionProcess.SourceSSR.RangeColumns =
						 this.ActionProcess.SourceSSR.Item.GetColumnsData();
					this.GetKeyColumnsDRTab().FillColumns(onlyRefreshText);
				}
				else
				{
					this.ActionProcess.FirstSourceCTR.RangeColumns =
						 this.ActionProcess.FirstSourceCTR.Item.GetColumnsData();
					this.GetKeyColumnsCTTTab().FillColumns(onlyRefreshText);
					this.UpdateSameColumns();
				}
			}

			// The lookup range feeds the second-table column box, whether it changes on its own
			// step or on the compare key-columns tab.
			if ((this.ActiveTab == this.selectRangesCTTTab && this.selectRangesCTTTab != null)
				||
				(this.ActiveTab == this.keyColumnsCTTTab && this.keyColumnsCTTTab != null
					&& item == this.selectRangeControllerItemLookup
				)
			)
			{
				this.ActionProcess.SecondSourceCTR.RangeColumns =
					this.ActionProcess.SecondSourceCTR.Item.GetColumnsData();
				this.GetKeyColumnsCTTTab().FillSecondRangeColumnCombobox(onlyRefreshText);
				this.UpdateSameColumns();
			}

			if (this.ActiveTab == quickDuplicatesFormTab)
			{
				this.ActionProcess.SourceSSR.RangeColumns =
					 this.ActionProcess.SourceSSR.Item.GetColumnsData();
				this.GetQuickDuplicatesFormTab().FillColumns(onlyRefreshText);
			}
		}

        /// <summary>
        /// Copies the newly picked range into the ActionProcess source of the current step before
        /// fillColumns reads it. The Next handler also calls this directly with a null sender.
        /// </summary>
        private void selectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            if (this.ActiveTab == this.searchModeTab && this.searchModeTab != null)
            {
                if (this.Options.SearchSingleRange)
                {
                    this.ActionProcess.SourceSSR.Item = this.selectRangeControllerItemMaster.SelectedRange;
                }
                else
                {
                    this.ActionProcess.FirstSourceCTR.Item = this.selectRangeControllerItemMaster.SelectedRange;
                }
                // Search mode updates its hint for the new range.
                this.searchModeTab.UpdateTipState();
            }

            if (this.ActiveTab == this.selectRangesCTTTab && this.selectRangesCTTTab != null)
            {
                this.ActionProcess.SecondSourceCTR.Item = this.selectRangeControllerItemLookup.SelectedRange;
                this.selectRangesCTTTab.TrySetFocusedNode();
            }

            if (this.ActiveTab == quickDuplicatesFormTab)
            {
                this.ActionProcess.SourceSSR.Item = this.selectRangeControllerItemMaster.SelectedRange;
            }

            // Runs after the sources are updated, because fillColumns takes its columns from those
            // sources.
            this.fillColumns(false, e.Item);
        }

		/// <summary>
		/// Header row changes keep the same columns and only refresh their captions.
		/// </summary>
		private void selectRangeController_ItemHeaderRowsCountChanged(object sender, HeaderRowsCountChangedEventArgs e)
		{
			this.fillColumns(true, e.Item);
		}

		/// <summary>
		/// A scenario is saved only if it can be replayed. The workbook must have a path, the
		/// tables must have header rows, no key column may have an empty name, and compared tables
		/// must be on different sheets. Each failed rule shows a message and returns.
		/// </summary>
		private void buttonSaveScenario_Click(object sender, EventArgs e)
		{
			if (ActionProcess.Instance.DublicateRemoverWizardScenario != null)
			{
                // An empty Path means the workbook has never been saved to a file.
                if (String.IsNullOrEmpty(ActionProcess.Instance.DublicateRemoverWizardScenario.Table.Path))
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedForNewWorkbook, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}
				if (ActionProcess.Instance.DublicateRemoverWizardScenario.Table.Sheets[0].HeaderRowsCount == 0)
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedWithoutHeader, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}
				// Unnamed key columns could not be matched by name later in
				// CheckScenarioAndUpdateActionProcessSource.
				if (ActionProcess.Instance.SourceSSR.KeyColumns.Where(clm => clm.isEmptyColumnName).ToArray().Length > 0)
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedWithoutColumnsNames, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}
			}

			if (ActionProcess.Instance.CompareTablesWizardScenario != null)
			{
				if (String.IsNullOrEmpty(ActionProcess.Instance.CompareTablesWizardScenario.Table1.Path))
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedForNewWorkbook, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}
				if (String.IsNullOrEmpty(ActionProcess.Instance.CompareTablesWizardScenario.Table2.Path))
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(),
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedForNewWorkbook, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}
				if (ActionProcess.Instance.CompareTablesWizardScenario.Table1.Sheets[0].HeaderRowsCount == 0)
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedWithoutHeader, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}
				if (ActionProcess.Instance.CompareTablesWizardScenario.Table2.Sheets[0].HeaderRowsCount == 0)
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedWithoutHeader, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}
				if (ActionProcess.Instance.FirstSourceCTR.KeyColumns.Where(clm => clm.isEmptyColumnName).ToArray().Length != 0)
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedWithoutColumnsNames, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}
				if (ActionProcess.Instance.SecondSourceCTR.KeyColumns.Where(clm => clm.isEmptyColumnName).ToArray().Length != 0)
				{
					Messages.ShowInformation(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgScenarioCannotBeSavedWithoutColumnsNames, 
						ActionProcess.Instance.GetCaption(), MessageBoxButtons.OK, "");
					return;
				}

				// Same rule as when a compare scenario is loaded: two tables on one sheet are
				// refused, ignoring case.
				if (string.Compare(ActionProcess.Instance.FirstSourceCTR.Item.BookAndSheetName,
					ActionProcess.Instance.SecondSourceCTR.Item.BookAndSheetName, true) == 0)
				{
					Messages.ShowWarning(ActionProcess.Instance.GetIcon(), 
						ObroVik.AddIns.XLDupRemover.Localization.messages.msgWarningRangesMustBeInDifferentSheets, 
						AddinManager.CaptionProductNameShort);
					return;
				}
			}

			try
			{
				// Current action settings are pushed in and validated before the save dialog
				// opens.
				this.GetActionsTab().OnSelectedChanging();
				if (activeTab.Validate())
				{
					SaveScenarioDialog saveDlg = new SaveScenarioDialog(this);
					// The dialog is owned by Excel's active window, or by the process's active
					// window when Excel returns no handle.
					IntPtr activeWindow = adxExcelUtils.GetActiveWindowHandle(adxExcelUtils.Application.excelApp);
					if (activeWindow == IntPtr.Zero)
					{
						activeWindow = WinAPI.GetActiveWindow();
					}
					saveDlg.ShowDialogEx(activeWindow, false);
				}
			}
			catch (EAdxExcelAddinException ex)
			{
				// Same exception filter as the Next handler: abort is silent, warnings and
				// ErrorCode 3 are shown, and other exceptions are rethrown.
				AddinManager.Logger.AddException("onButtonNext_Click() EAdxExcelAddinException", ex);
				if (!(ex is EAdxExcelAddinAbortException))
				{
					if (ex is EAdxExcelAddinWarning)
					{
						ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), (ex.Message), AddinManager.CaptionProductNameShort);
					}
					else
						if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
					{
						ObroVik.AddIns.Common.Messages.ShowWarning(ActionProcess.Instance.GetIcon(), ObroVik.AddIns.Templates.Localization.messages.WarningSelectValidRange, AddinManager.CaptionProductNameShort);
					}
					else
					{
						throw;
					}
				}
			}
			catch
			{
				throw;
			}
		}
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The dispatcher is disposed on both the disposing and the finalizer paths, while the
			// designer components only when disposing.
			if (this.AsyncDispatcher != null)
				this.AsyncDispatcher.Dispose();
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Maps each first-table column name to the second-table column with the same name. It
		/// drives the compare auto-detect button and tags matching first-table columns.
		/// </summary>
		internal class SameNameColumns
		{
			/// <summary>
			/// Keys use a case-insensitive comparer, so NameExists("ID") also finds "id".
			/// </summary>
			public readonly Dictionary<string, ColumnData> Columns;
			public bool IsEmpty
			{
				get { return (this.Columns.Count == 0); }
			}

			public SameNameColumns()
			{
				this.Columns = new Dictionary<string, ColumnData>(StringComparer.OrdinalIgnoreCase);
			}

			public bool NameExists(string columnName)
			{
				return this.Columns.ContainsKey(columnName);
			}

			/// <summary>
			/// Rebuilds the map from scratch. For example, master columns [ID, Name, Qty] and
			/// lookup columns [Qty, ID] give ID and Qty, each pointing to its lookup column.
			/// </summary>
			public void UpdateNames(List<ColumnData> masterColumns, List<ColumnData> lookupColumNames)
			{
				this.Columns.Clear();


				foreach (ColumnData columnData in masterColumns)
				{
					string columnName = columnData.Name;
					ColumnData lookupColumn = null;
					// Matching uses ==, which is case-sensitive. If the lookup list repeats a
					// name, the last match wins.
					foreach (var lookupColData in lookupColumNames)
					{
						if(lookupColData.Name == columnName)
						{
							lookupColumn = lookupColData;
						}
					}
					
					if (lookupColumn != null)
						this.Columns.Add(columnName, lookupColumn);
				}

				// Second pass: each master column found in the map gets its Tag set to
				// HasSameColumn. Columns without a match keep their current Tag.
				for (Int32 i = 0; i < masterColumns.Count; i++)
				{
					ColumnData headerColumn = masterColumns[i];
					ColumnData lookupColumn = null;
					this.Columns.TryGetValue(headerColumn.Name, out lookupColumn);
					if (lookupColumn != null)
						headerColumn.Tag = "HasSameColumn";
				}

			}
		}
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XLDupRemover.DrwWizard));
			this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
			this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
			this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
			this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
			this.buttonSaveScenario = new ObroVik.AddIns.AdxControls.Button();
			this.panelTabs = new ObroVik.AddIns.AdxControls.Panel();
			this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController();
			this.selectRangeControllerItemMaster = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
			this.selectRangeControllerItemLookup = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
			this.selectRangeControllerItemAction = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBottom
			// 
			this.panelBottom.AdditionalLeftIndent = 0;
			this.panelBottom.AutoCheckThreatInfo = true;
			this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.panelBottom.Controls.Add(this.buttonNext);
			this.panelBottom.Controls.Add(this.buttonBack);
			this.panelBottom.Controls.Add(this.buttonSaveScenario);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 465);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.NeverShowActivateButton = false;
			this.panelBottom.ShowAboutButton = true;
			this.panelBottom.ShowActivateButton = false;
			this.panelBottom.ShowBarMenu = true;
            this.panelBottom.ShowCollectionHelp = false;
			this.panelBottom.ShowF1Button = true;
			this.panelBottom.ShowHelpButton = true;
			this.panelBottom.ShowHomeButton = false;
			this.panelBottom.ShowLogoButton = false;
			this.panelBottom.ShowNoticeButton = false;
			this.panelBottom.ShowOptionsButton = false;
			this.panelBottom.ShowSupportButton = true;
			this.panelBottom.Size = new System.Drawing.Size(620, 49);
			this.panelBottom.TabIndex = 1;
			this.panelBottom.ThreadInfoProperties = null;
			this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.onPanelBottom_Paint);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Badge = -1;
			this.buttonCancel.BadgeImage = null;
			this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.DisabledBadgeImage = null;
			this.buttonCancel.DisabledImage = null;
			this.buttonCancel.DisabledImageSprite = null;
			this.buttonCancel.DisableTableStyle = false;
			this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonCancel.Image = null;
			this.buttonCancel.ImageSprite = null;
			this.buttonCancel.Location = new System.Drawing.Point(524, 14);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(78, 24);
			this.buttonCancel.TabIndex = 12;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.WithArrow = false;
			this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNext.Badge = -1;
			this.buttonNext.BadgeImage = null;
			this.buttonNext.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
			this.buttonNext.DisabledBadgeImage = null;
			this.buttonNext.DisabledImage = null;
			this.buttonNext.DisabledImageSprite = null;
			this.buttonNext.DisableTableStyle = false;
			this.buttonNext.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonNext.Image = null;
			this.buttonNext.ImageSprite = null;
			this.buttonNext.Location = new System.Drawing.Point(440, 14);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(78, 24);
			this.buttonNext.TabIndex = 11;
			this.buttonNext.Text = "Next >";
			this.buttonNext.WithArrow = false;
			this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonBack.Badge = -1;
			this.buttonBack.BadgeImage = null;
			this.buttonBack.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
			this.buttonBack.DisabledBadgeImage = null;
			this.buttonBack.DisabledImage = null;
			this.buttonBack.DisabledImageSprite = null;
			this.buttonBack.DisableTableStyle = false;
			this.buttonBack.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonBack.Image = null;
			this.buttonBack.ImageSprite = null;
			this.buttonBack.Location = new System.Drawing.Point(356, 14);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(78, 24);
			this.buttonBack.TabIndex = 10;
			this.buttonBack.Text = "< Back";
			this.buttonBack.WithArrow = false;
			this.buttonBack.Click += new System.EventHandler(this.onButtonBack_Click);
			// 
			// buttonSaveScenario
			// 
			this.buttonSaveScenario.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSaveScenario.Badge = -1;
			this.buttonSaveScenario.BadgeImage = null;
			this.buttonSaveScenario.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonSaveScenario.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
			this.buttonSaveScenario.DisabledBadgeImage = null;
			this.buttonSaveScenario.DisabledImage = null;
			this.buttonSaveScenario.DisabledImageSprite = null;
			this.buttonSaveScenario.DisableTableStyle = false;
			this.buttonSaveScenario.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.buttonSaveScenario.Image = null;
			this.buttonSaveScenario.ImageSprite = null;
			this.buttonSaveScenario.Location = new System.Drawing.Point(240, 14);
			this.buttonSaveScenario.Name = "buttonSaveScenario";
			this.buttonSaveScenario.Size = new System.Drawing.Size(110, 24);
			this.buttonSaveScenario.TabIndex = 11;
			this.buttonSaveScenario.Text = "Save scenario ...";
			this.buttonSaveScenario.WithArrow = false;
			this.buttonSaveScenario.Click += new System.EventHandler(this.buttonSaveScenario_Click);
			// 
			// panelTabs
			// 
			this.panelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTabs.Location = new System.Drawing.Point(0, 0);
			this.panelTabs.Name = "panelTabs";
			this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.TableStyle;
			this.panelTabs.Size = new System.Drawing.Size(620, 465);
			this.panelTabs.TabIndex = 2;
			// 
			// selectRangeController
			// 
			this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
			this.selectRangeController.Items.Add(this.selectRangeControllerItemMaster);
			this.selectRangeController.Items.Add(this.selectRangeControllerItemLookup);
			this.selectRangeController.Items.Add(this.selectRangeControllerItemAction);
			this.selectRangeController.MessagesTitle = null;
			this.selectRangeController.ParentForm = this;
			this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.selectRangeController_ItemAddressChanged);
			this.selectRangeController.ItemHeaderRowsCountChanged += new ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventHandler(this.selectRangeController_ItemHeaderRowsCountChanged);
			// 
			// selectRangeControllerItemMaster
			// 
			this.selectRangeControllerItemMaster.AddressOptions.Absolute = false;
			this.selectRangeControllerItemMaster.AddressOptions.External = false;
			this.selectRangeControllerItemMaster.AddressOptions.ShowBookName = true;
			this.selectRangeControllerItemMaster.ExternalAddressOptions.Absolute = false;
			this.selectRangeControllerItemMaster.ExternalAddressOptions.External = false;
			this.selectRangeControllerItemMaster.ExternalAddressOptions.ShowBookName = true;
			this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.Absolute = false;
			this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.External = false;
			this.selectRangeControllerItemMaster.ExternalSheetAddressOptions.ShowBookName = false;
			this.selectRangeControllerItemMaster.IsInitial = true;
			this.selectRangeControllerItemMaster.SelectOptions.AllowMultiareas = false;
			this.selectRangeControllerItemMaster.SelectOptions.AutoDetectHeader = true;
			this.selectRangeControllerItemMaster.SelectOptions.AutoExpand = true;
			this.selectRangeControllerItemMaster.SelectOptions.AutoSelect = true;
			this.selectRangeControllerItemMaster.SelectOptions.CropAfterSelect = true;
			this.selectRangeControllerItemMaster.SelectOptions.CropOnlyEntireRowOrColumn = false;
			this.selectRangeControllerItemMaster.SelectOptions.CropUsedDataRange = false;
			this.selectRangeControllerItemMaster.SelectOptions.ExpandIntoSheetUsedRange = false;
			this.selectRangeControllerItemMaster.SelectOptions.NullNotIntersectedUsedRange = false;
			this.selectRangeControllerItemMaster.SelectOptions.OneCell = false;
			this.selectRangeControllerItemMaster.SelectOptions.OneColumn = false;
			this.selectRangeControllerItemMaster.SelectOptions.OnlyCurrentSheet = false;
			this.selectRangeControllerItemMaster.SelectOptions.OnlyCurrentWorkbook = false;
			this.selectRangeControllerItemMaster.SelectOptions.RangeDialogText = null;
			this.selectRangeControllerItemMaster.SelectOptions.RangeDialogTitle = null;
			this.selectRangeControllerItemMaster.SelectOptions.SelectionChangeEventEnabled = false;
			this.selectRangeControllerItemMaster.SelectRangeIfDialogCancelled = true;
			this.selectRangeControllerItemMaster.SelectRangeOnFocus = true;
			this.selectRangeControllerItemMaster.ShowButtonsOnlyFocused = false;
			this.selectRangeControllerItemMaster.ShowExpandRangeButton = true;
			this.selectRangeControllerItemMaster.ShowSelectRangeButton = true;
			this.selectRangeControllerItemMaster.ValidateOnTextChanged = true;
			this.selectRangeControllerItemMaster.ValidateOptions.AllowDates = false;
			this.selectRangeControllerItemMaster.ValidateOptions.AllowedFunctions = new string[0];
			this.selectRangeControllerItemMaster.ValidateOptions.AllowFunctions = false;
			this.selectRangeControllerItemMaster.ValidateOptions.AllowIntegers = false;
			this.selectRangeControllerItemMaster.ValidateOptions.Enabled = true;
			this.selectRangeControllerItemMaster.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
			this.selectRangeControllerItemMaster.ValidateOptions.MaxIntegerValue = 2147483647;
			this.selectRangeControllerItemMaster.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
			// 
			// selectRangeControllerItemLookup
			// 
			this.selectRangeControllerItemLookup.AddressOptions.Absolute = false;
			this.selectRangeControllerItemLookup.AddressOptions.External = false;
			this.selectRangeControllerItemLookup.AddressOptions.ShowBookName = true;
			this.selectRangeControllerItemLookup.ExternalAddressOptions.Absolute = false;
			this.selectRangeControllerItemLookup.ExternalAddressOptions.External = false;
			this.selectRangeControllerItemLookup.ExternalAddressOptions.ShowBookName = true;
			this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.Absolute = false;
			this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.External = false;
			this.selectRangeControllerItemLookup.ExternalSheetAddressOptions.ShowBookName = false;
			this.selectRangeControllerItemLookup.IsInitial = false;
			this.selectRangeControllerItemLookup.SelectOptions.AllowMultiareas = false;
			this.selectRangeControllerItemLookup.SelectOptions.AutoDetectHeader = true;
			this.selectRangeControllerItemLookup.SelectOptions.AutoExpand = true;
			this.selectRangeControllerItemLookup.SelectOptions.AutoSelect = true;
			this.selectRangeControllerItemLookup.SelectOptions.CropAfterSelect = true;
			this.selectRangeControllerItemLookup.SelectOptions.CropOnlyEntireRowOrColumn = false;
			this.selectRangeControllerItemLookup.SelectOptions.CropUsedDataRange = false;
			this.selectRangeControllerItemLookup.SelectOptions.ExpandIntoSheetUsedRange = false;
			this.selectRangeControllerItemLookup.SelectOptions.NullNotIntersectedUsedRange = false;
			this.selectRangeControllerItemLookup.SelectOptions.OneCell = false;
			this.selectRangeControllerItemLookup.SelectOptions.OneColumn = false;
			this.selectRangeControllerItemLookup.SelectOptions.OnlyCurrentSheet = false;
			this.selectRangeControllerItemLookup.SelectOptions.OnlyCurrentWorkbook = false;
			this.selectRangeControllerItemLookup.SelectOptions.RangeDialogText = null;
			this.selectRangeControllerItemLookup.SelectOptions.RangeDialogTitle = null;
			this.selectRangeControllerItemLookup.SelectOptions.SelectionChangeEventEnabled = true;
			this.selectRangeControllerItemLookup.SelectRangeIfDialogCancelled = true;
			this.selectRangeControllerItemLookup.SelectRangeOnFocus = true;
			this.selectRangeControllerItemLookup.ShowButtonsOnlyFocused = false;
			this.selectRangeControllerItemLookup.ShowExpandRangeButton = true;
			this.selectRangeControllerItemLookup.ShowSelectRangeButton = true;
			this.selectRangeControllerItemLookup.ValidateOnTextChanged = true;
			this.selectRangeControllerItemLookup.ValidateOptions.AllowDates = false;
			this.selectRangeControllerItemLookup.ValidateOptions.AllowedFunctions = new string[0];
			this.selectRangeControllerItemLookup.ValidateOptions.AllowFunctions = false;
			this.selectRangeControllerItemLookup.ValidateOptions.AllowIntegers = false;
			this.selectRangeControllerItemLookup.ValidateOptions.Enabled = true;
			this.selectRangeControllerItemLookup.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
			this.selectRangeControllerItemLookup.ValidateOptions.MaxIntegerValue = 2147483647;
			this.selectRangeControllerItemLookup.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
			// 
			// selectRangeControllerItemAction
			// 
			this.selectRangeControllerItemAction.AddressOptions.Absolute = false;
			this.selectRangeControllerItemAction.AddressOptions.External = false;
			this.selectRangeControllerItemAction.AddressOptions.ShowBookName = true;
			this.selectRangeControllerItemAction.ExternalAddressOptions.Absolute = false;
			this.selectRangeControllerItemAction.ExternalAddressOptions.External = true;
			this.selectRangeControllerItemAction.ExternalAddressOptions.ShowBookName = true;
			this.selectRangeControllerItemAction.ExternalSheetAddressOptions.Absolute = false;
			this.selectRangeControllerItemAction.ExternalSheetAddressOptions.External = true;
			this.selectRangeControllerItemAction.ExternalSheetAddressOptions.ShowBookName = false;
			this.selectRangeControllerItemAction.IsInitial = false;
			this.selectRangeControllerItemAction.SelectOptions.AllowMultiareas = false;
			this.selectRangeControllerItemAction.SelectOptions.AutoDetectHeader = false;
			this.selectRangeControllerItemAction.SelectOptions.AutoExpand = false;
			this.selectRangeControllerItemAction.SelectOptions.AutoSelect = true;
			this.selectRangeControllerItemAction.SelectOptions.CropAfterSelect = false;
			this.selectRangeControllerItemAction.SelectOptions.CropOnlyEntireRowOrColumn = false;
			this.selectRangeControllerItemAction.SelectOptions.CropUsedDataRange = true;
			this.selectRangeControllerItemAction.SelectOptions.ExpandIntoSheetUsedRange = false;
			this.selectRangeControllerItemAction.SelectOptions.NullNotIntersectedUsedRange = false;
			this.selectRangeControllerItemAction.SelectOptions.OneCell = false;
			this.selectRangeControllerItemAction.SelectOptions.OneColumn = false;
			this.selectRangeControllerItemAction.SelectOptions.OnlyCurrentSheet = false;
			this.selectRangeControllerItemAction.SelectOptions.OnlyCurrentWorkbook = false;
			this.selectRangeControllerItemAction.SelectOptions.RangeDialogText = null;
			this.selectRangeControllerItemAction.SelectOptions.RangeDialogTitle = null;
			this.selectRangeControllerItemAction.SelectOptions.SelectionChangeEventEnabled = false;
			this.selectRangeControllerItemAction.SelectRangeIfDialogCancelled = true;
			this.selectRangeControllerItemAction.SelectRangeOnFocus = true;
			this.selectRangeControllerItemAction.ShowButtonsOnlyFocused = false;
			this.selectRangeControllerItemAction.ShowExpandRangeButton = false;
			this.selectRangeControllerItemAction.ShowSelectRangeButton = true;
			this.selectRangeControllerItemAction.ValidateOnTextChanged = true;
			this.selectRangeControllerItemAction.ValidateOptions.AllowDates = false;
			this.selectRangeControllerItemAction.ValidateOptions.AllowedFunctions = new string[0];
			this.selectRangeControllerItemAction.ValidateOptions.AllowFunctions = false;
			this.selectRangeControllerItemAction.ValidateOptions.AllowIntegers = false;
			this.selectRangeControllerItemAction.ValidateOptions.Enabled = true;
			this.selectRangeControllerItemAction.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
			this.selectRangeControllerItemAction.ValidateOptions.MaxIntegerValue = 2147483647;
			this.selectRangeControllerItemAction.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
			// 
			// DrwWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.ClientSize = new System.Drawing.Size(620, 514);
			this.Controls.Add(this.panelTabs);
			this.Controls.Add(this.panelBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(620, 514);
			this.Name = "DrwWizard";
			this.ShowInTaskbar = true;
			this.Text = "Wizard";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
			this.Shown += new System.EventHandler(this.on_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
			this.panelBottom.ResumeLayout(false);
			this.panelBottom.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
#pragma warning restore 1591
