using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLFindDuplicates.Localization;
using Excel = Microsoft.Office.Interop.Excel;
using strings = ObroVik.AddIns.XLFindDuplicates.Localization.strings;

namespace ObroVik.AddIns.XLFindDuplicates
{
    /// <summary>
    /// The Find Duplicates wizard: range, search mode, options and action steps; Next on the last
    /// step saves the options and runs the search on the range.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FDCWizard : AdxHelper.FloatingForm
    {
        internal readonly SelectRangeController selectRangeController = new SelectRangeController();
        internal readonly SelectRangeControllerItem selectRangeControllerItem = new SelectRangeControllerItem { IsInitial = true };
        private readonly CustomTab[] tabs;
        /// <summary>
        /// The host shows one tab at a time; showTab swaps it.
        /// </summary>
        private readonly Panel host = new Panel { Dock = DockStyle.Top, Height = 360 };
        private readonly Button buttonBack = new Button { Location = new Point(330, 372), Size = new Size(80, 26) };
        private readonly Button buttonNext = new Button { Location = new Point(416, 372), Size = new Size(80, 26) };
        private readonly Button buttonCancel = new Button { Location = new Point(506, 372), Size = new Size(80, 26), DialogResult = DialogResult.Cancel };
        private int index;

        internal FDCWizard()
        {
            Text = strings.ProductNameShort;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(600, 410);
            SelectRangeTab rangeTab = new SelectRangeTab(this);
            tabs = new CustomTab[] { rangeTab, new SearchModeTab(this), new ResultOptionsTab(this), new SelectActionTab(this) };
            selectRangeController.Items.Add(selectRangeControllerItem);
            selectRangeController.ParentForm = this;
            selectRangeControllerItem.RangeEditor = rangeTab.textBoxRange;
            SelectionManager.Enabled = true;
            SelectionManager.ShowSelection += (address, cancel) => selectRangeControllerItem.SetAddress(address, false, true, false);
            buttonBack.Text = ui.btnBackText;
            buttonCancel.Text = ui.btnCancelText;
            // Back is disabled on the first tab, so the index never goes below zero.
            buttonBack.Click += (s, e) => showTab(index - 1);
            buttonNext.Click += onNextClick;
            Controls.AddRange(new Control[] { host, buttonBack, buttonNext, buttonCancel });
            CancelButton = buttonCancel;
            showTab(0);
        }

        /// <summary>
        /// The value must lie within the tabs. Back is off on the first step, and Next reads as
        /// finish on the last.
        /// </summary>
        private void showTab(int value)
        {
            index = value;
            host.Controls.Clear();
            tabs[index].Dock = DockStyle.Fill;
            host.Controls.Add(tabs[index]);
            buttonBack.Enabled = index > 0;
            buttonNext.Text = index == tabs.Length - 1 ? ui.btnNextToFinishText : ui.btnNextText;
        }

        private void onNextClick(object sender, EventArgs e)
        {
            // A step whose check fails keeps the wizard where it is.
            if (!tabs[index].Validate())
                return;
            if (index < tabs.Length - 1)
            {
                showTab(index + 1);
                return;
            }
            // The options are saved even when the search later fails or is cancelled.
            Options.Instance.Save();
            // The wizard stays hidden while the search, its progress window and the result message
            // run.
            Hide();
            Execute();
            // Set after Execute whatever its result, so the form closes even after a failure or
            // cancel.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs the search on the chosen range with the saved options: an optional backup sheet first,
        /// then the search with its progress window, then a message with the result. The backup is
        /// removed again when nothing was found or the user cancelled.
        /// </summary>
        internal SearchResult Execute()
        {
            Excel.Range range = selectRangeControllerItem.GetRange();
            // Without a valid range no backup is made and nothing runs.
            if (range == null)
            {
                Messages.ShowWarning(Images.remove_duplicate_cells, messages.msgSelectValidRange, strings.ProductNameShort);
                return SearchResult.SomethingWentWrong;
            }
            BackupContext backup = Options.Instance.BackupSheet ? new BackupContext() : null;
            // A backup that cannot be made counts as a cancel, and the search never starts.
            if (backup != null && !backup.CreateBackup(range.Worksheet))
                return SearchResult.CancelByUser;
            ExecuteContext context = new ExecuteContext(range);
            try
            {
                context.Init();
                // A stop by the user leaves the result code at CancelByUser.
                ProgressForm.DialogExecuteThread(context.Run, context.IsProgressVisible(), context, strings.ProductNameShort);
                // The backup is kept only after a successful search that found at least one cell.
                if (backup != null && (context.ResultCode != SearchResult.Success || context.FoundCells == 0))
                    backup.RemoveBackup();
                string text;
                switch (context.ResultCode)
                {
                    // A success that found nothing gets its own message.
                    case SearchResult.Success: text = context.FoundCells > 0 ? string.Format(messages.msgCellsHaveBeenFound, context.FoundCells) : messages.msgNoCellsHaveBeenFound; break;
                    case SearchResult.CancelByUser: text = messages.msgCancelByUser; break;
                    case SearchResult.OutOfMemory: text = messages.msgOutOfMemory; break;
                    case SearchResult.SelectionLimit: text = messages.msgTooManyCellsFound; break;
                    default: text = messages.msgSomethingWentWrong; break;
                }
                Messages.ShowInformation(Images.remove_duplicate_cells, text, strings.ProductNameShort);
                return context.ResultCode;
            }
            finally
            {
                // Both contexts are disposed even when Init or the search throws.
                if (backup != null)
                    backup.Dispose();
                context.Dispose();
            }
        }
    }
}
