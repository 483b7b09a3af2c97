using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.MultiMergeTables.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.MultiMergeTables
{
    /// <summary>
    /// The wizard of the multiple merge: its steps (saved settings, the main table, its lookup table, key columns, columns
    /// to update and to add, the other tables, options), Back and Next between them, and the two range items the table
    /// steps share. Next on the options step closes it with OK; the merge then runs.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MtwWizard : AdxHelper.FloatingForm
    {
        internal ScenarioType scenarioType;
        internal AdxControls.Button buttonNext;
        private readonly AdxControls.Button buttonBack, buttonCancel;
        private readonly Panel tabPanel;
        internal SelectRangeController selectRangeController;
        internal SelectRangeControllerItem selectRangeControllerItemMaster;
        internal SelectRangeControllerItem selectRangeControllerItemLookup;
        private readonly List<CustomTab> steps = new List<CustomTab>();
        private readonly List<Func<CustomTab>> newSteps = new List<Func<CustomTab>>();
        private CustomTab activeTab;
        private static MtwWizard instance;

        internal static MtwWizard Instance { get { return instance; } }

        internal AsyncDispatcher AsyncDispatcher { get; private set; }
        internal ScenarioType ScenarioType { get { return scenarioType; } }
        /// <summary>Set when the lookup or main tables of the other sheets must be refreshed on their step.</summary>
        internal bool UpdateNodesOtherTables { get; set; }
        /// <summary>Raised with the range the user selects in Excel while the wizard is open.</summary>
        internal event Action<Excel.Range> RangeSelected;

        internal MtwWizard(ScenarioType scenario)
        {
            scenarioType = scenario;
            instance = this;
            AsyncDispatcher = new AsyncDispatcher();
            Text = AddinManager.Instance != null ? AddinManager.Instance.WizardCaption : ui.txtWizardCaptionMLs;
            ClientSize = new Size(620, 500);
            FormBorderStyle = FormBorderStyle.Sizable;
            tabPanel = new Panel { Dock = DockStyle.Fill };
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            buttonCancel = new AdxControls.Button { Text = ui.btnCancelText, Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(528, 10) };
            buttonNext = new AdxControls.Button { Text = ui.btnNextText, Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(440, 10) };
            buttonBack = new AdxControls.Button { Text = ui.btnBackText, Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(352, 10) };
            buttonCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            buttonNext.Click += (s, e) => Next();
            buttonBack.Click += (s, e) => { if (activeTab != null && activeTab.PrevTab != null) ActiveTab = activeTab.PrevTab; };
            bottom.Controls.AddRange(new Control[] { buttonBack, buttonNext, buttonCancel });
            Controls.Add(tabPanel);
            Controls.Add(bottom);
            AcceptButton = buttonNext;
            CancelButton = buttonCancel;
            // The main table's item takes Excel's selection as the wizard opens (the saved-settings step starts from it).
            selectRangeController = new SelectRangeController { ParentForm = this };
            selectRangeControllerItemMaster = new SelectRangeControllerItem { IsInitial = true, HeaderEditor = new CheckBox { Checked = Options.Instance.MasterTableHasHeader } };
            selectRangeControllerItemLookup = new SelectRangeControllerItem { HeaderEditor = new CheckBox { Checked = Options.Instance.LookupTableHasHeader } };
            selectRangeController.Items.Add(selectRangeControllerItemMaster);
            selectRangeController.Items.Add(selectRangeControllerItemLookup);
            // A single cell stands for the table around it (a lookup sheet's table is taken from its selected cell).
            selectRangeControllerItemMaster.SelectOptions.AutoExpand = selectRangeControllerItemLookup.SelectOptions.AutoExpand = true;
            // A table's range box changed: the table takes the range and its columns are read again.
            selectRangeController.ItemAddressChanged += (s, e) =>
            {
                List<MergeTable> tables = e.Item == selectRangeControllerItemMaster ? ActionProcess.Instance.MasterTables : ActionProcess.Instance.LookupTables;
                if (tables.Count > 0 && !e.Item.IsEmptyRange())
                {
                    tables[0].Selection = e.Item.GetRange();
                    updateHeaderParams(e.Item, false, false);
                }
            };

            var first = new SelectFirstRangeTab(this);
            selectRangeControllerItemMaster.RangeEditor = first.textBoxRange;
            // The other steps are built when the wizard first reaches them, as their set-up reads the tables of the
            // steps before.
            Func<CustomTab> second = () => { var tab = new SelectSecondRangeTab(this); selectRangeControllerItemLookup.RangeEditor = tab.textBoxRange; return tab; };
            newSteps.Add(() => new SavedSettingsTab(this));
            // In the order of the steps' numbers: the main table, its lookup table, the key columns, the columns to update
            // and to add, then the other tables (more lookup tables, or more main tables from a single lookup) and the options.
            newSteps.AddRange(new[] { () => first, second, () => new KeyColumnsTab(this), () => new UpdateColumnsTab(this), () => new AddColumnsTab(this), () => new SelectAnotherTablesTab(this), () => new OptionsTab(this) });
            steps.AddRange(new CustomTab[newSteps.Count]);
            ActiveTab = step(0);
        }

        /// <summary>The step at the index, built on the first call.</summary>
        private CustomTab step(int index)
        {
            if (steps[index] == null)
            {
                steps[index] = newSteps[index]();
                steps[index].Dock = DockStyle.Fill;
            }
            return steps[index];
        }

        internal CustomTab ActiveTab
        {
            get { return activeTab; }
            set
            {
                if (activeTab == value)
                    return;
                SuspendLayout();
                if (activeTab != null)
                    tabPanel.Controls.Remove(activeTab);
                activeTab = value;
                tabPanel.Controls.Add(activeTab);
                UpdateNextText();
                ResumeLayout();
                AsyncDispatcher.PostCallback("MtwWizard.Initialize", param => activeTab.Initialize(), null, 50);
            }
        }

        internal Icon getIcon()
        {
            return AddinManager.Instance != null ? AddinManager.Instance.Icon : null;
        }

        /// <summary>The buttons follow what the step asks: captions, visibility, the caption of the last step's Next.</summary>
        internal void UpdateNextText()
        {
            bool last = steps.IndexOf(activeTab) == steps.Count - 1;
            buttonNext.Text = last ? ui.btnNextToFinishText : activeTab.ButttonNextText();
            buttonBack.Visible = activeTab.PrevTab != null && activeTab.BackButtonVisible;
            buttonNext.Visible = activeTab.NextButtonVisible;
            buttonCancel.Visible = activeTab.CancelButtonVisible;
        }

        /// <summary>Goes on to the next step that is not skipped, once the current one is valid; the last one closes with OK.</summary>
        internal void Next()
        {
            if (!activeTab.Validate())
                return;
            int index = steps.IndexOf(activeTab) + 1;
            while (index < steps.Count && step(index).Skip())
                index++;
            if (index >= steps.Count)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            CustomTab prev = activeTab;
            ActiveTab = step(index);
            activeTab.PrevTab = prev;
            UpdateNextText();
        }

        /// <summary>A table's range or header rows changed: its columns are read again and the match items follow.</summary>
        internal void updateHeaderParams(SelectRangeControllerItem item, bool onlyRefreshText, bool fill)
        {
            List<MergeTable> tables = item == selectRangeControllerItemMaster ? ActionProcess.Instance.MasterTables : ActionProcess.Instance.LookupTables;
            if (tables.Count == 0)
                return;
            tables[0].UpdateHeaderParams(item);
            tables[0].HeaderData = item.GetColumnsData();
            tables[0].FillColumns(onlyRefreshText);
            ActionProcess.Instance.MergeSettings.UpdateMatchItems();
        }

        internal void DoRangeSelected(Excel.Range range)
        {
            if (RangeSelected != null)
                RangeSelected(range);
        }

        /// <summary>Shows the wizard modally over the window; on OK the merge runs.</summary>
        internal DialogResult Execute(IntPtr activeWindow)
        {
            DialogResult result = ShowDialogEx(activeWindow, true);
            if (result == DialogResult.OK)
            {
                // The merge takes the scenario's first table from the active sheet: the main table, or the single lookup
                // table of several main tables.
                (scenarioType == ScenarioType.MergeMasterFromMultipleLookupTables ? selectRangeControllerItemMaster : selectRangeControllerItemLookup).SelectedRange.Select(false);
                ActionProcess.Instance.Run();
                ActionProcess.Instance.RunCompleted();
            }
            AsyncDispatcher.Dispose();
            instance = null;
            return result;
        }
    }
}
