using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlDataManager.Localization;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// A page whose options become DataManager operations that run on the selected cells in place, in the
    /// order of the ribbon's own commands: range check, backup, the run in the progress dialog, the count.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class OperationPanel : TabPanel
    {
        /// <summary>
        /// Top-down without wrapping, so the options stack above the backup box and the run button
        /// in the order they are added.
        /// </summary>
        private readonly FlowLayoutPanel options = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Dock = DockStyle.Top };
        internal readonly CheckBoxBackup checkBoxBackup = new CheckBoxBackup { AutoSize = true, Tag = 100 };
        internal readonly AdxControls.Button buttonRun = new AdxControls.Button { AutoSize = true };

        protected OperationPanel(DataManagerControl template, ProcessAction processAction, string runText) : base(template, processAction)
        {
            SuspendLayout();
            checkBoxBackup.Text = Templates.Localization.ui.CheckBoxBackup;
            buttonRun.Text = runText;
            buttonRun.Click += (s, e) => Run();
            Controls.Add(options);
            options.Controls.Add(checkBoxBackup);
            options.Controls.Add(buttonRun);
            Size = new Size(330, 300);
            ResumeLayout();
        }

        protected T Add<T>(T control, string text) where T : Control
        {
            control.Text = text;
            control.AutoSize = true;
            options.Controls.Add(control);
            // The backup box and the run button stay the last two children. With the new control
            // counted, Count - 3 is the slot just before them: the first option goes to 0, the
            // second to 1, the third to 2.
            options.Controls.SetChildIndex(control, options.Controls.Count - 3);
            return control;
        }

        internal override void SetActionButton()
        {
            // A page not yet hosted has no owner to receive its action button.
            if (owner == null) return;
            owner.ActionButton = buttonRun;
            owner.ActionButtonParent = options;
            owner.ControlBeforeActionButton = checkBoxBackup;
        }

        /// <summary>The operations the options ask for, in the order they run.</summary>
        internal abstract List<DataManagerOperation> GetOperations();

        /// <summary>Runs the operations on the range; returns the number of changed cells.</summary>
        internal virtual long Execute(ProgressValueArgs e, List<DataManagerOperation> operations)
        {
            dataManager.DoRun(operations, e);
            return dataManager.ChangedCellsCount;
        }

        internal void Run()
        {
            if (dataManager == null)
            {
                Messages.ShowWarning(TabIcon, Templates.Localization.messages.IsRunAutomation, TabName);
                return;
            }
            // Saved before the checks, so the chosen options persist even when a check stops the
            // run.
            SaveSettings(owner.RegOptions);
            long changed = 0;
            try
            {
                if (!dataManager.CheckConditionBeforeRun(owner.selectRangeControllerItem, TabName, TabIcon))
                    return;
                if (!owner.BackupWorksheetCall(ProcessAction, checkBoxBackup))
                    return;
                var operations = GetOperations();
                // The callback writes changed; if it never runs, changed stays 0 and the backup is
                // deleted.
                ProgressForm.DialogExecuteThread(e => changed = Execute(e, operations), dataManager.ProgressVisible(), operations, TabName);
                // A run that changed nothing leaves no backup sheet behind.
                if (changed == 0)
                    dataManager.TryDeleteBackup();
                string warning = string.IsNullOrEmpty(dataManager.Warning) ? string.Empty : "\n\n" + dataManager.Warning;
                // Zero shows the word "No", and the plural text is used for every count but 1.
                Messages.ShowInformation(TabIcon, string.Format(messages.CellsWereProcessedFormat, changed == 0 ? (object)"No" : changed,
                    changed == 1 ? "" : messages.ProcessS, changed == 1 ? messages.ProcessedHas : messages.ProcessedHave) + warning, TabName, "");
            }
            finally
            {
                // Runs on the early returns too, so every path that got past the null check
                // releases the data manager.
                dataManager.Release();
                // Cleared so the next run does not reuse this run's backup sheet name.
                dataManager.BackupSheetName = string.Empty;
            }
        }
    }
}
