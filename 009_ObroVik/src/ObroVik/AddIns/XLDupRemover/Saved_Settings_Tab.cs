/*
 * Shows the user's saved scenarios in a wizard tab and turns the chosen row into the wizard's
 * current scenario. Scenarios are loaded from JSON files into the `tree` table, with an extra
 * first row whose null `Tag` stands for "no scenario". Focusing a row writes
 * `ActionProcess.Instance.WizardScenario` (the loaded scenario, or an empty one for the none row)
 * and refreshes the workbook-choice controls. `Validate` later checks the files and sheets of the
 * chosen scenario, or creates a fresh scenario that matches the wizard type. Each saved row
 * carries a delete button, and the two radio buttons store whether the scenario runs on its saved
 * workbook or the current one.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XLDupRemover.Classes;
using ObroVik.XL;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace ObroVik.AddIns.XLDupRemover
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class SavedSettingsTab : CustomTab
	{
		/// <summary>
		/// Scenarios loaded by `updateControls`; the list is replaced on every reload.
		/// </summary>
		private System.Collections.Generic.List<CommonScenario> scenarious;
		/// <summary>
		/// When false, `tree_FocusedNodeChanged` returns at once, so focus can be moved in code
		/// without touching the wizard scenario.
		/// </summary>
		private bool raiseFocusedNodeChanged = true;
		public SavedSettingsTab(DrwWizard wizard)
			: base(true, 0, 4)
		{
			// `owner` has to be set before `Initialize`, because `updateControls` reads
			// `owner.ActionProcess`, `owner.AsyncDispatcher` and `owner.SelectionManager`.
			owner = wizard;
			InitializeComponent();
			TabKindID = TabKind.SavedSettingsTab;

			stepsPainter.LineStep = 0;

			Initialize();			
			buttonDeleteScenario.ImageSprite = ObroVik.AddIns.Common.DPISprites.Close;
			buttonDeleteScenario.SetTooltip(ObroVik.AddIns.XLDupRemover.Localization.ui.buttonDeleteScenarioToolTip);

           // Runs after `InitializeComponent`, so the localized texts replace the texts set by the
           // designer.
           applyLanguage();

        }

        void applyLanguage()
        {
            labelSelectScenario.Text = ObroVik.AddIns.XLDupRemover.Localization.ui.labelSelectScenario;
            wizardStepControl.CaptionText = StepCaptionText;
        }



		internal override void Initialize()
		{
			base.Initialize();
			

			updateControls();
		}
		public override string StepCaptionText
		{
			get
			{ 
				return ObroVik.AddIns.XLDupRemover.Localization.ui.txtScenariosTab;
			}
		}	
		/// <summary>
		/// The Next button reads "Start" when a saved scenario row is focused, and "Next" on the
		/// none row or when nothing is focused.
		/// </summary>
		internal override string ButttonNextText()
		{
			if (tree.FocusedNode != null && tree.FocusedNode.Tag != null)
				return ObroVik.AddIns.XLDupRemover.Localization.ui.btnStartText;

			return ObroVik.AddIns.XLDupRemover.Localization.ui.btnNextText;
		}

		/// <summary>
		/// Returns false, and blocks the step, after showing a message when the chosen scenario
		/// fails its checks or when any exception is thrown.
		/// </summary>
		internal override bool Validate()
		{
			bool result = true;
			try
			{
				if(tree.FocusedNode.Tag!= null)
				{ 
					if (tree.FocusedNode == null || !(tree.FocusedNode.Tag is DuplicateRemoverScenario || tree.FocusedNode.Tag is CompareTablesScenario))
					{
						ObroVik.AddIns.Common.Messages.ShowInformation(ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.GetIcon(), ObroVik.AddIns.XLDupRemover.Localization.messages.msgPleaseSelectSavedSettings, AddinManager.CaptionProductNameShort, MessageBoxButtons.OK, "");
						return false;
					}

					//We need to validate the saved scenario
					string errorTables = string.Empty;
					CommonDuplicateRemoverScenario scenario = null;
					if (tree.FocusedNode.Tag is DuplicateRemoverScenario)
					{						
						scenario = (tree.FocusedNode.Tag as DuplicateRemoverScenario);
						// `CheckFilesAndSheets` returns an empty string when everything is found;
						// any other text is shown to the user as the error.
						errorTables = scenario.CheckFilesAndSheets();
					}
					
					if (tree.FocusedNode.Tag is CompareTablesScenario)
					{
						scenario = (tree.FocusedNode.Tag as CompareTablesScenario);
						errorTables = scenario.CheckFilesAndSheets();
					}
					
					if (errorTables.Length > 0)
					{
						ObroVik.AddIns.Common.Messages.ShowError(ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.GetIcon(), errorTables, AddinManager.CaptionProductNameShort);
						return false;
					}					
					// The scenario becomes the wizard's scenario only after its files and sheets
					// pass the checks.
					ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario = scenario;
					
				}
				else
				{
					// With the none row chosen, a new blank scenario of the kind the wizard needs
					// replaces the current one. Wizard types not listed here leave
					// `WizardScenario` unchanged and the step still passes.
					switch (owner.WizardType)
					{
						case xdrWizardType.DuplicateRemover:
						case xdrWizardType.FastStepSearchForDuplicates:
						case xdrWizardType.FastStepDuplicatesAnd1stOccurences:
						case xdrWizardType.FastStepSearchForUniques:
						case xdrWizardType.FastStepUniquesAnd1stOccurences:
						case xdrWizardType.QuickDedupeTable:
						case xdrWizardType.FastStep1stOccurencesOfDuplicates:
							ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario = new DuplicateRemoverScenario();
							break;
						case xdrWizardType.CompareTwoTables:
							ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario = new CompareTablesScenario();					
							break;
					}					
				}
			}
			catch (System.Exception error)
			{
				ObroVik.AddIns.Common.Messages.ShowError(ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.GetIcon(), error.Message, ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.GetCaption());				
				return false;
			}
			return result;
		}

		private void updateControls()
		{
			tree.Focus();
			if (owner.ActionProcess.DublicateRemoverWizardScenario != null)
			{
				// When both wizard scenarios are set, the compare-tables list loaded below
				// replaces this one.
				this.scenarious = DuplicateRemoverScenarioSettings.LoadAllJsonFiles();
				
			}

			if (owner.ActionProcess.CompareTablesWizardScenario != null)
			{				
				this.scenarious = CompareTablesScenarioSettings.LoadAllJsonFiles();
			}

			if (scenarious.Count > 0)
			{
				owner.SavedScenariousCount = scenarious.Count;
				// The table is rebuilt from scratch: the none row first at index 0, then one row
				// per scenario in list order, with the scenario object in `Tag`.
				tree.BeginLoadNodes();
				tree.Nodes.Clear();

				//add none scenario
				TableNode noneScenarioNode = tree.Nodes.Add();
				noneScenarioNode.Tag = null;
				noneScenarioNode.SetValue(0, ObroVik.AddIns.XLDupRemover.Localization.ui.noneScenario);				
				
				foreach (var item in scenarious)
				{
					TableNode node = tree.Nodes.Add();
					node.Tag = item;					
					node.SetValue(0, item.Name);					
				}
				tree.EndLoadNodes();
				// Focusing the first row selects the none row, which raises
				// `tree_FocusedNodeChanged` and so resets the wizard scenario to an empty one.
				tree.FocusedNode = tree.FirstNode;
			}						

			// The selection manager is switched off in a posted callback, so the change runs after
			// the current call returns rather than inside it.
			owner.AsyncDispatcher.PostCallback("Disable_SelectionManager", (param) =>
			{
				owner.SelectionManager.Enabled = false;
			});
		}
		/// <summary>
		/// Focus is deferred through the dispatcher, and the control is handed in as the callback's
		/// parameter.
		/// </summary>
		private void setAsyncFocus(System.Windows.Forms.Control control)
		{
			owner.AsyncDispatcher.PostCallback("SetAsyncFocus", (param) =>
			{
				(param as System.Windows.Forms.Control).Focus();
			}, control);
		}
		
		
		/// <summary>
		/// Every time the tab is attached to a parent, the scenario list is reloaded, so it
		/// reflects scenarios saved or deleted since it was last shown.
		/// </summary>
		private void on_ParentChanged(object sender, System.EventArgs e)
		{
			if (this.Parent != null)
			{
				updateControls();
			}
		}

		/// <summary>
		/// Order matters here: `UpdateWhatBookUse` reads `WizardScenario`, so that value must be
		/// assigned first.
		/// </summary>
		private void tree_FocusedNodeChanged(object sender, ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventArgs e)
		{
			if (raiseFocusedNodeChanged == false) return;
			
			setAsyncFocus(tree);
			
			owner.UpdateNextText();

					
			if (tree.FocusedNode == null || tree.FocusedNode.Tag == null)
			{

				// A null `Tag` marks the none row, which maps to a fresh empty scenario rather
				// than null, so `UpdateWhatBookUse` always has an object to read.
				ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario = owner.ActionProcess.GetEmptyScenario();
			}
			else
			{
				CommonDuplicateRemoverScenario scenario=tree.FocusedNode.Tag as CommonDuplicateRemoverScenario;				
				ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario = scenario;
			}			

			UpdateWhatBookUse();
		}

		/// <summary>
		/// The radio buttons appear only when the scenario reports `IsReadyForRunning`. The texts
		/// name the first sheet and the table of the saved scenario, and for compare-tables
		/// scenarios only its first table.
		/// </summary>
		void UpdateWhatBookUse() 
		{    			
			if (ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario.IsReadyForRunning)
			{
				string tableName = string.Empty;
				string sheetName = string.Empty;
				string filePath = string.Empty;
	
				DuplicateRemoverScenario scenario_1 = ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario as DuplicateRemoverScenario;
				if (scenario_1 != null)
				{
					tableName = scenario_1.Table.Name;
					// `Sheets[0]` requires the saved table to hold at least one sheet.
					sheetName = scenario_1.Table.Sheets[0].Name;
					filePath = scenario_1.Table.FilePath;

					labelWhatBookUse.Text = ObroVik.AddIns.Templates.Localization.messages.msgScenarioWhatTableToUse;
					radioUseSavedWorkbook.Text = string.Format(ObroVik.AddIns.Templates.Localization.messages.msgScenarioUseWorksheetSavedInScenario, sheetName, tableName);					
					radioUseSavedWorkbook.SetTooltip(filePath);
					
					radioUseCurrentWorkbook.Text = ObroVik.AddIns.Templates.Localization.messages.msgScenarioUseCurrentWorksheet;
				}

				CompareTablesScenario scenario_2 = ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario as CompareTablesScenario;
				if (scenario_2 != null)
				{
					tableName = scenario_2.Table1.Name;
					sheetName = scenario_2.Table1.Sheets[0].Name;
					filePath = scenario_2.Table1.FilePath;

					labelWhatBookUse.Text = string.Format(ObroVik.AddIns.Templates.Localization.messages.msgScenarioWhatWorksheetToUseFor, ObroVik.AddIns.XLDupRemover.Localization.ui.firstTableName);
					
					radioUseSavedWorkbook.Text = string.Format( ObroVik.AddIns.Templates.Localization.messages.msgScenarioUseWorksheetSavedInScenario, sheetName, tableName);
					radioUseSavedWorkbook.SetTooltip(filePath);
					
					radioUseCurrentWorkbook.Text = ObroVik.AddIns.Templates.Localization.messages.msgScenarioUseCurrentWorksheet;
				}				

				radioUseSavedWorkbook.Visible = true;
				radioUseCurrentWorkbook.Visible = true;
				labelWhatBookUse.Visible = true;

				//update properties for use current workbook
				radioUseCurrentWorkbook.Checked = ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario.UseCurrentWorkbook;
				radioUseSavedWorkbook.Checked = !ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario.UseCurrentWorkbook;

			}
			else
			{
				//not scenario selected
				radioUseSavedWorkbook.Visible = false;
				radioUseCurrentWorkbook.Visible = false;
				labelWhatBookUse.Visible = false;

			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{			
			// Clearing and restoring `FocusedNode` while the flag is off re-selects the same row
			// without reassigning the scenario.
			raiseFocusedNodeChanged = false;
            var node = tree.FocusedNode;
            tree.FocusedNode = null;
			tree.FocusedNode = node;
			tree.FocusedNode.Selected = true;
			setAsyncFocus(tree);
			raiseFocusedNodeChanged = true;
		}
		private void buttonDeleteScenario_Click(object sender, System.EventArgs e)
		{
			
		}

		private void tree_ColumnButtonClick(object sender, ObroVik.AddIns.AdxControls.TableNodeButtonClickEventArgs e)
		{
			DoDeleteClick(e.Node);
		}

		/// <summary>
		/// After a confirmed delete, the scenario is removed from storage and from the table, and
		/// focus returns to the first row, the none row.
		/// </summary>
		void DoDeleteClick(ObroVik.AddIns.AdxControls.TableNode node)
		{
			if (node != null)
			{
				CommonScenario scenario=node.Tag as CommonScenario;
				if (scenario != null)
				{
					if (ObroVik.AddIns.Common.Messages.ShowQuestion(ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.GetIcon(), string.Format(ObroVik.AddIns.XLDupRemover.Localization.messages.msgDoYouWantToDeleteTheScenario, scenario.Name), ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.GetCaption(), MessageBoxButtons.YesNo, "") == DialogResult.Yes)
					{
						scenario.Delete();
						tree.Nodes.Remove(node);
						tree.FocusedNode = tree.FirstNode;
					}
				}
			}
		}

		private void tree_NeedShowButtonsForNode(object sender, ObroVik.AddIns.AdxControls.TableShowButtonsEventArgs e)
		{
			// Hides the delete button on any row whose `Tag` is not a `CommonScenario`, such as
			// the none row, so that row can never be deleted.
			if (!(e.Node.Tag is CommonScenario))
				e.Show = false;
		}

		private void pictureBoxScenario_Click(object sender, System.EventArgs e)
		{

		}

        private void radioUseCurrentWorkbook_CheckedChanged(object sender, System.EventArgs e)
        {
			// Only this radio button has a handler; the choice of the saved workbook is stored as
			// the opposite value of this flag.
			ObroVik.AddIns.XLDupRemover.Actions.ActionProcess.Instance.WizardScenario.UseCurrentWorkbook = radioUseCurrentWorkbook.Checked;
        }
    }
    /// <summary>
    /// A wizard step header whose caption tooltip wraps long text instead of keeping it on one
    /// line.
    /// </summary>
    public class SavedSettingsWizardStepControl : ObroVik.AddIns.Templates.CustomControls.WizardStepControl
    {
        public SavedSettingsWizardStepControl()
            : base()
        {
            base.advControlCaptionToolTip.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.WordWrap;
        }
    }
}
