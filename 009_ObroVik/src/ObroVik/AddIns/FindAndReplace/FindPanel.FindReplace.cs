/*
 * Drives find and replace over Excel workbooks from this panel, with most long steps run through
 * ProgressForm.DialogExecuteThread and reporting through a ProgressValueArgs. The find entry
 * points set the progress text and call doFind, which clears FindLogic's results, walks
 * treeSearchIn with a ScanTreeOperation and then switches to the results tab. Replacing goes one
 * of two ways: doReplace walks treeResults with a ReplaceResultsOperation built on a copy of
 * FindLogic's settings, while replaceAll loops over FindLogic.Results and writes values, formulas,
 * comments and hyperlinks straight to the cells through COM. The export and select buttons route
 * through doActionWithValidation, which may rerun the whole search before the action runs.
 * FindLogic, treeResults and the two combo boxes, whose history is capped at ten entries, are
 * shared by all of these paths.
 */
namespace ObroVik.AddIns.FindAndReplace
{
    public partial class FindPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Full search entry point: it sets the "search all" text, but radioSelection still decides
        /// whether doFind limits the scan to the selection. Exceptions are logged and not rethrown,
        /// so the caller's progress thread carries on normally.
        /// </summary>
        private void doFindAll(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            try
            {
                // WaitOne comes before the write to e.Text, the same order used in
                // doFindSelection, doResultsOperation and doReplace.
                ObroVik.AddIns.Templates.ProgressForm.WaitOne();
                e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgSearchAll;
                if (radioSelection.Checked)
                {
                    doFind(true, e);
                }
                else
                {
                    doFind(false, e);
                }
            }
            catch (System.Exception ex)
            {
                AddinManager.Logger.AddException("doFindAll()", ex);
            }
        }

        /// <summary>
        /// Selection-only search: it always passes true to doFind, whatever radioSelection says.
        /// </summary>
        private void doFindSelection(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            try
            {
                ObroVik.AddIns.Templates.ProgressForm.WaitOne();
                e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgSearchInSelection;
                // Uses the same MaxValue of -1 as doResultsOperationSelected.
                e.MaxValue = -1;
                doFind(true, e);
            }
            catch (System.Exception ex)
            {
                AddinManager.Logger.AddException("doFindSelection()", ex);
            }
        }

        /// <summary>
        /// Narrows the current results without touching the workbooks: nodes that no longer match
        /// FindLogic are collected first and then removed from treeResults one by one, with
        /// progress advancing once per collected node.
        /// </summary>
        private void doFindInResults(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            try
            {
                // Detaching the focus handler stops removals from firing
                // onTreeResults_FocusedNodeChanged for each focus shift; the inner finally
                // re-attaches it even if the removal throws.
                treeResults.FocusedNodeChanged -= new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(onTreeResults_FocusedNodeChanged);
                try
                {
                    FindInResultsOperation operation = new FindInResultsOperation(FindLogic);
                    // The iterator applies the operation across the results tree, and the
                    // operation gathers into NodesToDelete the nodes that the loop below removes.
                    treeResults.NodesIterator.DoOperation(operation);
                    // Progress is sized to the removals, so for 7 nodes to delete UpdatePosition
                    // runs 7 times unless the loop is cancelled.
                    e.MaxValue = operation.NodesToDelete.Count;
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgSearchInResults;
                    // Paired with EndLoadNodes in the finally, so the tree leaves load mode even
                    // on an exception or a cancel.
                    treeResults.BeginLoadNodes();
                    for (int i = 0; i < operation.NodesToDelete.Count; i++)
                    {
                        // A cancel leaves the remaining collected nodes in the tree; the finally
                        // still restores the tree and the handler.
                        if (e.Cancel)
                        {
                            break;
                        }
                        // Entries that are not TableNode are skipped but still advance the
                        // progress.
                        ObroVik.AddIns.AdxControls.TableNode node = operation.NodesToDelete[i] as ObroVik.AddIns.AdxControls.TableNode;
                        if (node != null)
                        {
                            treeResults.Nodes.Remove(node);
                        }
                        e.UpdatePosition();
                    }
                    // Search history: a new term goes to the top, and a term already listed keeps
                    // its position rather than moving up.
                    if (comboBoxFind.Items.IndexOf(FindLogic.WhatToFind) == -1)
                    {
                        comboBoxFind.Items.Insert(0, FindLogic.WhatToFind);
                    }
                    // Trims from the end, so with 10 items and a new term inserted at index 0, the
                    // 11th (oldest) entry is dropped.
                    while (comboBoxFind.Items.Count > 10)
                    {
                        comboBoxFind.Items.RemoveAt(comboBoxFind.Items.Count - 1);
                    }
                }
                finally
                {
                    treeResults.EndLoadNodes();
                    treeResults.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(onTreeResults_FocusedNodeChanged);
                }
            }
            catch (System.Exception ex)
            {
                AddinManager.Logger.AddException("doFindInResults()", ex);
            }
        }

        /// <summary>
        /// Core search: screen updating is turned off for the scan, FindLogic is configured and
        /// treeSearchIn is walked, then the results tab, the replace panel and the history are
        /// updated.
        /// </summary>
        private void doFind(bool SelectionOnly, ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            try
            {
                ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ScreenUpdating = false;
                try
                {
                    // Results are cleared before the empty-text check, so an empty search also
                    // wipes the previous results.
                    FindLogic.ClearResults();
                    // An empty search string is allowed only when the Error location flag is set.
                    // This return skips the panel and history updates but still passes through the
                    // outer finally, which turns screen updating back on.
                    if (FindLogic.WhatToFind == string.Empty && (FindLogic.FindLoc & FindLocation.Error) != FindLocation.Error)
                    {
                        return;
                    }
                    ObroVik.AddIns.XL.adxRangeUtils.UpdateParam(ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp);
                    // ScanTreeOperation reads these two settings from the shared FindLogic, so
                    // they must be set before the tree walk.
                    FindLogic.SearchInSelection = SelectionOnly;
                    FindLogic.progressArgs = e;
                    try
                    {
                        ScanTreeOperation operation = new ScanTreeOperation(FindLogic);
                        // The operation receives FindLogic, whose Results are checked right after
                        // the walk.
                        treeSearchIn.NodesIterator.DoOperation(operation);
                    }
                    finally
                    {
                        // Runs even if the scan throws. The replace panel is shown by default and
                        // hidden only when results exist and Error was among the searched
                        // locations; changeSizes then re-lays out the panel.
                        expandablePanelReplace.Visible = true;
                        if (FindLogic.Results.Count > 0)
                        {
                            tabControl.ActiveTab = tabPageResults;
                            if ((FindLogic.FindLoc & FindLocation.Error) == FindLocation.Error)
                            {
                                expandablePanelReplace.Visible = false;
                                changeSizes();
                            }
                        }
                        // History is updated whether or not anything was found.
                        if (comboBoxFind.Items.IndexOf(FindLogic.WhatToFind) == -1)
                        {
                            comboBoxFind.Items.Insert(0, FindLogic.WhatToFind);
                        }
                        while (comboBoxFind.Items.Count > 10)
                        {
                            comboBoxFind.Items.RemoveAt(comboBoxFind.Items.Count - 1);
                        }
                    }
                }
                finally
                {
                    // Restored in the finally so that an exception or the early return cannot
                    // leave Excel with screen updating off.
                    ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ScreenUpdating = true;
                    ObroVik.AddIns.XL.adxExcelUtils.ReleaseMemory();
                }
            }
            catch (System.Exception ex)
            {
                AddinManager.Logger.AddException("doFind()", ex);
            }
        }

        /// <summary>
        /// ActionReplace passes false as DataObj, so on that path this always replaces only the
        /// selected results.
        /// </summary>
        private void doReplaceOperation(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            doReplace((bool)e.DataObj, e);
        }

        /// <summary>
        /// Stores e on FindLogic so the operation can report progress, then applies the action to
        /// every result when toAll is true and to the selected ones when it is false.
        /// </summary>
        private void doResultsListAction(ResultsListAction action, bool toAll, ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            FindLogic.progressArgs = e;
            ResultsListOperation operation = new ResultsListOperation(FindLogic, action, toAll);
            treeResults.NodesIterator.DoOperation(operation);
        }

        /// <summary>
        /// Runs a results-list action over all results. ExportRows and ExportColumns have no case
        /// here, so for them e.Text keeps whatever it held before.
        /// </summary>
        private void doResultsOperation(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            ResultsListAction action = (ResultsListAction)e.DataObj;
            ObroVik.AddIns.Templates.ProgressForm.WaitOne();
            switch (action)
            {
                case ResultsListAction.Export:
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgResultsExportAll;
                    break;
                case ResultsListAction.Select:
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgResultsSelectAll;
                    break;
                case ResultsListAction.SelectRows:
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgResultsSelectRowsAll;
                    break;
                case ResultsListAction.SelectColumns:
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgResultsSelectColumnsAll;
                    break;
            }
            doResultsListAction(action, true, e);
        }

        /// <summary>
        /// Same as doResultsOperation but limited to selected results, with MaxValue set to -1.
        /// ExportRows and ExportColumns again leave e.Text unchanged.
        /// </summary>
        private void doResultsOperationSelected(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            ResultsListAction action = (ResultsListAction)e.DataObj;
            ObroVik.AddIns.Templates.ProgressForm.WaitOne();
            switch (action)
            {
                case ResultsListAction.Export:
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgResultsExportSelected;
                    break;
                case ResultsListAction.Select:
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgResultsSelectSelected;
                    break;
                case ResultsListAction.SelectRows:
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgResultsSelectRowsSelected;
                    break;
                case ResultsListAction.SelectColumns:
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgResultsSelectColumnsSelected;
                    break;
            }
            e.MaxValue = -1;
            doResultsListAction(action, false, e);
        }

        /// <summary>
        /// Runs the action only once the results tree can be trusted. If isResultsTreeValid fails
        /// and the user chooses Yes, the search is rerun and the action is not executed in that
        /// call; if the user chooses No, the results are synced and the action runs.
        /// </summary>
        private void doActionWithValidation(FindPanel.ActionProcess action)
        {
            if (isResultsTreeValid())
            {
                if (action != null)
                {
                    action();
                }
                return;
            }

            // The Yes branch discards the stale tree and rebuilds it from a fresh full search.
            if (ObroVik.AddIns.Common.Messages.ShowQuestion(getMessageOwner(), AddinImages.find_replace_all_16_64, ObroVik.AddIns.FindAndReplace.Localization.messages.msgRefreshContent, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort, System.Windows.Forms.MessageBoxButtons.YesNo, "") == System.Windows.Forms.DialogResult.Yes)
            {
                treeResults.Nodes.Clear();
                tabPageResults.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.lblTabResults;
                // The crash marker brackets the long-running search thread and is cleared after
                // DialogExecuteThread returns.
                ObroVik.AddIns.Common.CrashControl.MarkAddin(global::AddIns.Templates.Statistic.Addin.FindAndReplace);
                // The worker runs a full search, hands the results to buildResultsTree through
                // DataObj, and skips the rebuild after a cancel so no partial tree is built.
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod((ObroVik.AddIns.Templates.ProgressValueArgs pe) =>
                {
                    doFindAll(pe);
                    pe.DataObj = FindLogic.Results;
                    if (!pe.Cancel)
                    {
                        buildResultsTree(pe);
                    }
                }), true, null, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
                ObroVik.AddIns.Common.CrashControl.ClearAddinMarker(global::AddIns.Templates.Statistic.Addin.FindAndReplace);
                return;
            }

            // On No, the existing results are synced with the workbooks and the tab caption is
            // recomputed; for 42 results it reads lblTabResults + ": 42".
            syncResults();
            if (resultsCount() == 0)
            {
                tabPageResults.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.lblTabResults;
            }
            else
            {
                tabPageResults.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.lblTabResults + ": " + resultsCount().ToString();
            }
            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// Replaces through the results tree. The workbooks involved must pass the final-workbook
        /// check and be backed up before any cell is written.
        /// </summary>
        private void doReplace(bool replaceAll, ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            try
            {
                System.Collections.Generic.List<string> workbooks = getWorkbookList(replaceAll);
                // Workbooks flagged as final stop the replace with a warning before anything is
                // backed up or changed.
                if (searchResultHasFinalWorkbooks(workbooks))
                {
                    showFinalWorkbooksWarning(e);
                    return;
                }
                // A separate Logic is built from FindLogic's fields so that setting progressArgs
                // on it below leaves FindLogic.progressArgs untouched.
                Logic replaceLogic = new Logic()
                {
                    StopProcess = FindLogic.StopProcess,
                    SearchInSelection = FindLogic.SearchInSelection,
                    doFocusedNodeChanged = FindLogic.doFocusedNodeChanged,
                    doEventFocusedNodeChanged = FindLogic.doEventFocusedNodeChanged,
                    WhatToFind = FindLogic.WhatToFind,
                    FindLoc = FindLogic.FindLoc,
                    fItems = FindLogic.fItems,
                    Results = FindLogic.Results,
                    Order = FindLogic.Order,
                    MatchCase = FindLogic.MatchCase,
                    UseWildcards = FindLogic.UseWildcards,
                    EntireCell = FindLogic.EntireCell,
                    LookAt = FindLogic.LookAt
                };
                ObroVik.AddIns.Templates.ProgressForm.WaitOne();
                // A failed or declined backup ends the replace with no changes made.
                if (!backupWorkbooks(e.ProgressFormWindow, workbooks))
                {
                    return;
                }
                if (replaceAll)
                {
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgReplaceAll;
                }
                else
                {
                    e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgReplaceSelected;
                }
                replaceLogic.progressArgs = e;
                // The replacement text and the match-case and entire-cell options are read from
                // the controls at this moment, while the search term comes from FindLogic.
                ReplaceResultsOperation operation = new ReplaceResultsOperation(replaceLogic, FindLogic.WhatToFind, comboBoxReplace.Text, checkBoxMatchCase.Checked, checkBoxEntireCell.Checked, replaceAll);
                treeResults.NodesIterator.DoOperation(operation);
                // When exactly one level-2 node is selected, focus moves to its next sibling after
                // replacing, so repeated Replace clicks step through the results one by one.
                if (treeResults.SelectedNodes != null && treeResults.SelectedNodes.Count == 1 && treeResults.SelectedNode.Level == 2)
                {
                    ObroVik.AddIns.AdxControls.TableNode nextNode = treeResults.SelectedNode.NextNode;
                    if (nextNode != null)
                    {
                        treeResults.ClearSelection();
                        nextNode.Focused = true;
                    }
                }
                // Replace history works the same way as the find history: a new text goes first
                // and the list is trimmed to 10.
                if (comboBoxReplace.Items.IndexOf(comboBoxReplace.Text) == -1)
                {
                    comboBoxReplace.Items.Insert(0, comboBoxReplace.Text);
                }
                while (comboBoxReplace.Items.Count > 10)
                {
                    comboBoxReplace.Items.RemoveAt(comboBoxReplace.Items.Count - 1);
                }
            }
            catch (System.Exception ex)
            {
                // Every exception, whatever its cause, is reported with the protected-cell
                // message; the finally releases memory in all cases.
                AddinManager.Logger.AddException("doReplace()", ex);
                ObroVik.AddIns.Common.Messages.ShowWarning(e.ProgressFormWindow, AddinImages.find_replace_all_16_64, ObroVik.AddIns.FindAndReplace.Localization.messages.msgProtectedCell, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }
            finally
            {
                ObroVik.AddIns.XL.adxExcelUtils.ReleaseMemory();
            }
        }

        /// <summary>
        /// Disables the whole panel before starting. The progress display is suppressed only for a
        /// single selected level-2 node, so a one-cell replace runs without it.
        /// </summary>
        private void ActionReplace()
        {
            EnableControl(this, false);
            bool showProgress = treeResults.SelectedNodes == null || treeResults.SelectedNodes.Count != 1 || treeResults.SelectedNode.Level != 2;
            ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doReplaceOperation), showProgress, false, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
        }

        /// <summary>
        /// Shows progress only when there are more than 3000 results; replaceAll runs as the
        /// worker.
        /// </summary>
        private void ActionReplaceAll()
        {
            EnableControl(this, false);
            ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(replaceAll), FindLogic.Results.Count > 3000, null, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
        }

        /// <summary>
        /// Case-insensitive replace of every non-overlapping occurrence: matches are found in
        /// upper-cased copies, while the characters copied out come from the original and the
        /// replacement. The pattern must be non-empty because its length is used as a divisor.
        /// </summary>
        private string replaceEx(string original, string pattern, string replacement)
        {
            int matchIndex;
            int start = 0;
            int length = 0;
            string upperOriginal = original.ToUpper();
            string upperPattern = pattern.ToUpper();
            // Worst-case growth is the most matches possible times the per-match size change; for
            // "aXbxc", "x" and "yy" it is 5/1*1 = 5, giving a buffer of 10.
            int growth = original.Length / pattern.Length * (replacement.Length - pattern.Length);
            char[] buffer = new char[original.Length + System.Math.Max(0, growth)];
            // Tracing "aXbxc": a match at 1 copies "a" plus "yy" and sets start to 2; a match at 3
            // copies "b" plus "yy" and sets start to 4; no further match is found.
            while ((matchIndex = upperOriginal.IndexOf(upperPattern, start)) != -1)
            {
                for (int i = start; i < matchIndex; i++)
                {
                    buffer[length++] = original[i];
                }
                for (int i = 0; i < replacement.Length; i++)
                {
                    buffer[length++] = replacement[i];
                }
                start = matchIndex + pattern.Length;
            }
            // start stays 0 only when nothing matched, since any match moves it to at least
            // pattern.Length, so the original string is returned unchanged.
            if (start == 0)
            {
                return original;
            }
            // Copies the tail after the last match, giving "ayybyyc" (7 chars) in the example.
            for (int i = start; i < original.Length; i++)
            {
                buffer[length++] = original[i];
            }
            return new string(buffer, 0, length);
        }

        /// <summary>
        /// Replaces in every result by writing straight to the cells, then rebuilds the results
        /// tree from the updated list. Calculation is switched to manual for the loop and restored
        /// in the finally.
        /// </summary>
        private void replaceAll(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            System.Collections.Generic.List<string> workbooks = getWorkbookList(true);
            if (searchResultHasFinalWorkbooks(workbooks))
            {
                showFinalWorkbooksWarning(e);
                return;
            }
            // The final-workbook check and the backup both happen before the calculation mode is
            // saved, so these early returns leave it untouched.
            if (!backupWorkbooks(e.ProgressFormWindow, workbooks))
            {
                return;
            }
            Microsoft.Office.Interop.Excel.XlCalculation calculation = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Calculation;
            ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
            string whatToFind = FindLogic.WhatToFind;
            try
            {
                e.Text = ObroVik.AddIns.FindAndReplace.Localization.ui.msgReplaceAll;
                // Above 5000 results MaxValue is Count - 2 (6000 results give 5998); otherwise it
                // is 0.
                if (FindLogic.Results.Count > 5000)
                {
                    e.MaxValue = FindLogic.Results.Count - 2;
                }
                else
                {
                    e.MaxValue = 0;
                }
                int failedCount = 0;
                // A cancel breaks out early, but the warning and the tree rebuild below still run
                // on the partly updated list.
                for (int i = 0; i < FindLogic.Results.Count; i++)
                {
                    SearchResult result = FindLogic.Results[i];
                    // Progress advances before the cancel check, so the result that sees the
                    // cancel is still counted.
                    e.UpdatePosition();
                    if (e.Cancel)
                    {
                        break;
                    }
                    // Each result's cell is looked up by book, sheet and address; the finally
                    // releases that COM range after every iteration.
                    Microsoft.Office.Interop.Excel.Range range = ObroVik.AddIns.XL.adxRangeUtils.GetRangeByAddressLocal(result.BookName, result.SheetName, result.Address);
                    try
                    {
                        // The choice order, repeated for formulas, comments and hyperlinks, is:
                        // entire cell replaces the whole text, then a wildcard search uses the
                        // regex, then match case uses ordinal String.Replace, and otherwise
                        // replaceEx matches case-insensitively.
                        if (result.Located == FindLocation.Value)
                        {
                            if (checkBoxEntireCell.Checked)
                            {
                                result.Value = comboBoxReplace.Text;
                            }
                            else if (FindLogic.isWildCardSearch())
                            {
                                result.Value = FindLogic.RegexReplace(result.Value.ToString(), comboBoxReplace.Text);
                            }
                            else if (checkBoxMatchCase.Checked)
                            {
                                result.Value = result.Value.ToString().Replace(whatToFind, comboBoxReplace.Text);
                            }
                            else
                            {
                                result.Value = replaceEx(result.Value.ToString(), whatToFind, comboBoxReplace.Text);
                            }
                            // If Excel rejects the value, the retry prefixes an apostrophe so
                            // Excel stores it as text. Failures here are not counted, and if the
                            // retry also throws, the outer catch ends the whole loop.
                            try
                            {
                                range.Value2 = result.Value;
                            }
                            catch
                            {
                                range.Value2 = "'" + result.Value?.ToString();
                            }
                        }
                        // A failed formula write is counted, but result.Formula keeps the new text
                        // even though the cell did not change.
                        if (result.Located == FindLocation.Formula)
                        {
                            if (checkBoxEntireCell.Checked)
                            {
                                result.Formula = comboBoxReplace.Text;
                            }
                            else if (FindLogic.isWildCardSearch())
                            {
                                result.Formula = FindLogic.RegexReplace(result.Formula.ToString(), comboBoxReplace.Text);
                            }
                            else if (checkBoxMatchCase.Checked)
                            {
                                result.Formula = result.Formula.ToString().Replace(whatToFind, comboBoxReplace.Text);
                            }
                            else
                            {
                                result.Formula = replaceEx(result.Formula.ToString(), whatToFind, comboBoxReplace.Text);
                            }
                            try
                            {
                                range.Formula = result.Formula;
                            }
                            catch
                            {
                                failedCount++;
                            }
                        }
                        // Comment text is held in result.Value.
                        if (result.Located == FindLocation.Comment)
                        {
                            if (checkBoxEntireCell.Checked)
                            {
                                result.Value = comboBoxReplace.Text;
                            }
                            else if (FindLogic.isWildCardSearch())
                            {
                                result.Value = FindLogic.RegexReplace(result.Value.ToString(), comboBoxReplace.Text);
                            }
                            else if (checkBoxMatchCase.Checked)
                            {
                                result.Value = result.Value.ToString().Replace(whatToFind, comboBoxReplace.Text);
                            }
                            else
                            {
                                result.Value = replaceEx(result.Value.ToString(), whatToFind, comboBoxReplace.Text);
                            }
                            try
                            {
                                // A cell without a comment yields null here; the Text call then
                                // throws and the outer catch counts it as a failure.
                                Microsoft.Office.Interop.Excel.Comment comment = range.Comment;
                                try
                                {
                                    comment.Text(result.Value, System.Type.Missing, System.Type.Missing);
                                }
                                finally
                                {
                                    if (comment != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(comment);
                                    }
                                    comment = null;
                                }
                            }
                            catch
                            {
                                failedCount++;
                            }
                        }
                        // Hyperlinks are reached through late-bound InvokeMember. The count is
                        // read once, then each link is fetched by its 1-based index and released
                        // in its own finally.
                        if (result.Located == FindLocation.Hyperlink)
                        {
                            object hyperlinks = range.GetType().InvokeMember("Hyperlinks", System.Reflection.BindingFlags.GetProperty, null, range, new object[0]);
                            int count = (int)hyperlinks.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, hyperlinks, new object[0]);
                            for (int index = 1; index <= count; index++)
                            {
                                object hyperlink = range.GetType().InvokeMember("Hyperlinks", System.Reflection.BindingFlags.GetProperty, null, range, new object[] { index });
                                if (hyperlink == null)
                                {
                                    continue;
                                }
                                try
                                {
                                    string address = string.Empty;
                                    string propertyName = "Address";
                                    // Address is preferred; when it is null, SubAddress is read
                                    // instead, and propertyName keeps track of which one so the
                                    // write goes back to the same property.
                                    object addressValue = hyperlink.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.GetProperty, null, hyperlink, new object[0]);
                                    if (addressValue != null)
                                    {
                                        address = (string)addressValue;
                                    }
                                    else
                                    {
                                        propertyName = "SubAddress";
                                        address = (string)hyperlink.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.GetProperty, null, hyperlink, new object[0]);
                                    }
                                    // Each replacement variant has its own try block, so a failure
                                    // is counted per hyperlink and the remaining links are still
                                    // processed.
                                    if (checkBoxEntireCell.Checked)
                                    {
                                        try
                                        {
                                            hyperlink.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, hyperlink, new object[] { comboBoxReplace.Text });
                                        }
                                        catch
                                        {
                                            failedCount++;
                                        }
                                    }
                                    else if (FindLogic.isWildCardSearch())
                                    {
                                        try
                                        {
                                            string newAddress = FindLogic.RegexReplace(address, comboBoxReplace.Text);
                                            hyperlink.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, hyperlink, new object[] { newAddress });
                                        }
                                        catch
                                        {
                                            failedCount++;
                                        }
                                    }
                                    else if (checkBoxMatchCase.Checked)
                                    {
                                        try
                                        {
                                            hyperlink.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, hyperlink, new object[] { address.Replace(whatToFind, comboBoxReplace.Text) });
                                        }
                                        catch
                                        {
                                            failedCount++;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            hyperlink.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, hyperlink, new object[] { replaceEx(address, whatToFind, comboBoxReplace.Text) });
                                        }
                                        catch
                                        {
                                            failedCount++;
                                        }
                                    }
                                    // The value is read back after the write, so result.Value
                                    // holds what Excel actually kept, whether or not the set
                                    // succeeded.
                                    result.Value = (string)hyperlink.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.GetProperty, null, hyperlink, null);
                                }
                                finally
                                {
                                    if (hyperlink != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(hyperlink);
                                    }
                                    hyperlink = null;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (range != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                        }
                        range = null;
                    }
                    // Writes the result back at index i so the rebuilt tree shows the new values,
                    // including when SearchResult is a value type.
                    FindLogic.Results[i] = result;
                }
                // Only formula, comment and hyperlink failures reach this count; exactly one
                // failure gets its own message, and more use the count-formatted message.
                if (failedCount != 0)
                {
                    if (failedCount == 1)
                    {
                        ObroVik.AddIns.Common.Messages.ShowWarning(e.ProgressFormWindow, AddinImages.find_replace_all_16_64, ObroVik.AddIns.FindAndReplace.Localization.messages.msgNotValueChanged1, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
                    }
                    else
                    {
                        ObroVik.AddIns.Common.Messages.ShowWarning(e.ProgressFormWindow, AddinImages.find_replace_all_16_64, string.Format(ObroVik.AddIns.FindAndReplace.Localization.messages.msgNotValueChangedFormat, failedCount), ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
                    }
                }
                // The tree is cleared and rebuilt from the updated list passed through DataObj.
                e.DataObj = FindLogic.Results;
                treeResults.Nodes.Clear();
                buildResultsTree(e);
                if (comboBoxReplace.Items.IndexOf(comboBoxReplace.Text) == -1)
                {
                    comboBoxReplace.Items.Insert(0, comboBoxReplace.Text);
                }
                while (comboBoxReplace.Items.Count > 10)
                {
                    comboBoxReplace.Items.RemoveAt(comboBoxReplace.Items.Count - 1);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception that escapes ends the remaining replacements and shows the
                // protected-cells warning.
                AddinManager.Logger.AddException("replaceAll()", ex);
                ObroVik.AddIns.Common.Messages.ShowWarning(e.ProgressFormWindow, AddinImages.find_replace_all_16_64, ObroVik.AddIns.FindAndReplace.Localization.messages.msgProtectedCells, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }
            finally
            {
                // Restores the calculation mode saved before the loop, even after an exception.
                ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Calculation = calculation;
            }
        }

        /// <summary>
        /// Each button handler below follows the same pattern: it validates through
        /// doActionWithValidation, then runs one action with the progress display shown only above
        /// 100 results.
        /// </summary>
        private void onButtonExport_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperation), FindLogic.Results.Count > 100, ResultsListAction.Export, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        private void onButtonSelect_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperation), FindLogic.Results.Count > 100, ResultsListAction.Select, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        private void onContextExportSelected_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperationSelected), FindLogic.Results.Count > 100, ResultsListAction.Export, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        private void onButtonSelectSelected_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperationSelected), FindLogic.Results.Count > 100, ResultsListAction.Select, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        private void onButtonSelectAllRows_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperation), FindLogic.Results.Count > 100, ResultsListAction.SelectRows, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        private void onButtonSelectSelectedRows_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperationSelected), FindLogic.Results.Count > 100, ResultsListAction.SelectRows, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        private void onButtonSelectAllColumns_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperation), FindLogic.Results.Count > 100, ResultsListAction.SelectColumns, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        private void onButtonSelectSelectedColumns_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperationSelected), FindLogic.Results.Count > 100, ResultsListAction.SelectColumns, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        private void onButtonExportRows_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperation), FindLogic.Results.Count > 100, ResultsListAction.ExportRows, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        /// <summary>
        /// Despite the context-menu name, this runs ExportColumns over all results through
        /// doResultsOperation.
        /// </summary>
        private void onContextExportColumns_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperation), FindLogic.Results.Count > 100, ResultsListAction.ExportColumns, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        /// <summary>
        /// Runs ExportColumns on the selected results only, through doResultsOperationSelected.
        /// </summary>
        private void onButtonExportHLColumns_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperationSelected), FindLogic.Results.Count > 100, ResultsListAction.ExportColumns, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        /// <summary>
        /// Runs ExportRows on the selected results only.
        /// </summary>
        private void onContextExportHLRows_Click(object sender, System.EventArgs e)
        {
            doActionWithValidation(new FindPanel.ActionProcess(() =>
            {
                ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(new ObroVik.AddIns.Templates.ProgressMethod(doResultsOperationSelected), FindLogic.Results.Count > 100, ResultsListAction.ExportRows, ObroVik.AddIns.FindAndReplace.Localization.strings.ProductNameShort);
            }));
        }

        /// <summary>
        /// Rebuilds the search-in tree when an Excel window is deactivated, but only while
        /// FindLogic.doFocusedNodeChanged is set.
        /// </summary>
        private void onExcel_WindowDeactivate(Microsoft.Office.Interop.Excel.Workbook Wb, Microsoft.Office.Interop.Excel.Window Wn)
        {
            if (FindLogic.doFocusedNodeChanged)
            {
                BuildSearchInTree();
            }
        }
    }
}
