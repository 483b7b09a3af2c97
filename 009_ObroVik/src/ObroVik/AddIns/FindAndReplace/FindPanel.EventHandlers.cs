/*
 * Connects the find-and-replace panel to Excel application events and to its own trees, option
 * checkboxes, menus and buttons, passing search settings to FindLogic and showing its results.
 * When FindLogic.doFocusedNodeChanged is set, Excel workbook and sheet events rebuild the
 * search-in tree and sync its selection with the active book and sheet. Focus changes in the
 * search-in tree store book and sheet names and restart timerSelectionChange, whose tick selects
 * that range. Find and Replace All run their work in a progress dialog and rebuild the results
 * tree, whose levels are book, sheet and cell. While they run, FindLogic.doEventFocusedNodeChanged
 * is cleared so results-tree focus changes select nothing until the first result is selected at
 * the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.FindAndReplace.Localization;

using AddIns.Templates.Statistic;

namespace ObroVik.AddIns.FindAndReplace {
	public partial class FindPanel : UserControl {
		//events from excel
		private  void onExcel_WindowActivate(Excel.Workbook Wb, Excel.Window Wn) {
			// The tree is rebuilt first so that the node for the activated workbook exists before
			// selection is synced to it; an empty sheet name selects at book level.
			if (FindLogic.doFocusedNodeChanged) {
				BuildSearchInTree();
				if (null != Wb)
					SyncronizeSearchTreeSelection(Wb.Name, string.Empty);
			}
		}

		private  void onExcel_SheetActivate(object sheet) {
			// The select-expand-range state is reset on every sheet change, even when tree syncing
			// is off.
			SetSelectExpandRange(false);
			if (FindLogic.doFocusedNodeChanged) {
				BuildSearchInTree();
				// Sheet arrives as a plain object, so Name is read through late-bound reflection
				// rather than a cast to one sheet interface.
				var sheetName = (string) sheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, sheet, null);

				Excel.Workbook workBook = null;
				try {
					// ActiveWorkbook is a COM reference, so it is released in the finally block
					// even if syncing throws.
					workBook = adxExcelUtils.Application.excelApp.ActiveWorkbook;
					SyncronizeSearchTreeSelection(workBook.Name, sheetName);
				} finally {
					if (null != workBook) {
						System.Runtime.InteropServices.Marshal.ReleaseComObject(workBook);
					}
					workBook = null;
				}
			}
		}

		private  void onExcel_SheetSelectionChange(object Sh, Excel.Range Target) {
			SetSelectExpandRange(false);
		}

		private  void onExcel_WorkbookOpen(Excel.Workbook Wb) {
			if (FindLogic.doFocusedNodeChanged) {
				BuildSearchInTree();
				if (null != Wb)
					SyncronizeSearchTreeSelection(Wb.Name, string.Empty);
			}
		}

		private  void onExcel_WorkbookActivate(Excel.Workbook Wb) {
			if (FindLogic.doFocusedNodeChanged) {
				BuildSearchInTree();
				if (null != Wb)
					SyncronizeSearchTreeSelection(Wb.Name, string.Empty);
			}
		}

		private  void onExcel_WorkbookNewSheet(Excel.Workbook Wb, Object Sh) {
			if (FindLogic.doFocusedNodeChanged) {
				BuildSearchInTree();
			}
		}

		private void on_Load(object sender, EventArgs e) {
			FindLogic.ClearResults();
			comboBoxFind.Focus();
			onMainPanel_SizeChanged(null, null);
		}

		private void onMainPanel_SizeChanged(object sender, EventArgs e)
		{
			changeSizes();
		}

		private void onTabControl_TabChanged(object sender, EventArgs e) {
			if (tabControl.ActiveTab == tabPageSearchIn) {
				BuildSearchInTree();
			}
			else {
				onMainPanel_SizeChanged(null, null);
			}
		}

		private void onFindLogic_OnInvalidSelect(object sender, EventArgs e) {
			doActionWithValidation(null);
		}

		private void onFindLogic_OnResultsChanged(Object sender, EventArgs e) {
			if (sender is SearchResults){
				//update state of controls
				if (resultsCount() == 0) {
					buttonSelectPopup.Enabled = false;
					buttonSelect.Enabled = false;
					buttonExportPopup.Enabled = false;
					buttonExport.Enabled = false;
				}
				else {
					buttonSelectPopup.Enabled = true;
					buttonSelect.Enabled = true;
					buttonExportPopup.Enabled = true;
					buttonExport.Enabled = true;
				}
			}
		}

		#region Search in tree events

		private void onTreeSearchIn_MouseClick(object sender, MouseEventArgs e)
		{
			treeSearchIn.Focus();
		}

		private void onTreeSearchIn_NodeCheckedChanging(Object sender, TableCheckedChangingEventArgs e) {
		}

		/// <summary>
		/// Stopping and restarting the timer means quick focus moves lead to one range selection,
		/// for the last node, when the timer fires. A level-1 node is a sheet whose parent is its
		/// book. Any other node is taken as a book, and its first child supplies the sheet name. If
		/// the focused node is null, book and sheet stay empty and the timer is not restarted.
		/// </summary>
		private void onTreeSearchIn_FocusedNodeChanged(Object sender, TableFocusedNodeChangedEventArgs e) {
			if (timerSelectionChange.Enabled)
				timerSelectionChange.Stop();
			searchInTreeEvent = true;
			book = string.Empty;
			sheet = string.Empty;
			if (null != e.Node) {
				if (1 == e.Node.Level) {
					var nodeValue = e.Node.ParentNode.GetValue(0);// book
					if (null != nodeValue)
						book = nodeValue.ToString();

					nodeValue = e.Node.GetValue(0);// sheet
					if (null != nodeValue)
						sheet = nodeValue.ToString();
				} else {
					var nodeValue = e.Node.GetValue(0);// book
					if (null != nodeValue)
						book = nodeValue.ToString();

					nodeValue = e.Node.FirstNode.GetValue(0).ToString();// sheet
					if (null != nodeValue)
						sheet = nodeValue.ToString();
				}

				timerSelectionChange.Start();
			}
			searchInTreeEvent = false;
		}

		private void onTreeSearchIn_BeforeDrawNode(Object sender, TableDrawNodeEventArgs e) {
			// Only level-0 book nodes get the custom text colour, built from three hex components;
			// deeper nodes keep the default style.
			if (0 == e.Node.Level)
				e.Style.ChangeForeColor(Color.FromArgb(Convert.ToInt32("21", 16), Convert.ToInt32("76", 16), Convert.ToInt32("47", 16)));
		}

		private void onTreeSearchIn_NeedShowButtonsForNode(Object sender, TableShowButtonsEventArgs e) {
			// Range buttons appear only on sheet nodes (level 1) that are checked.
			e.Show = (1 == e.Node.Level && e.Node.Checked);
		}

		private void onTreeSearchIn_ColumnButtonClick(Object sender, TableNodeButtonClickEventArgs e) {
			// The flag is set even when the click is ignored below. Clicks are ignored while a
			// tick is running or pending, so they cannot compete with the timer's own SelectRange.
			selectRangeButtonClicked = true;
			if (isSelectionChangeProcess || timerSelectionChange.Enabled)
				return;
			updateSelectionAddress(treeSearchIn.FocusedNode, true);
		}

		private void onTimerSelectionChange_Tick(object sender, EventArgs e) {
			// The flag is set inside try/finally so it is cleared even if SelectRange throws;
			// otherwise ColumnButtonClick would ignore every later click.
			isSelectionChangeProcess = true;
			try {
				timerSelectionChange.Stop();
				FindLogic.SelectRange(treeSearchIn, book, sheet, string.Empty);
				if (treeSearchIn.FocusedNode != null && treeSearchIn.FocusedNode.Level == 1) {
					updateSelectionAddress(treeSearchIn.FocusedNode, false);
				}
			} finally {
				isSelectionChangeProcess = false;
			}
		}
		#endregion

		#region Results tree events
		private void onTreeResults_NodeRightClick(Object sender, TableNodeClickEventArgs e) {
			contextMenuResults.DPI = DPI;
			contextMenuResults.DPIFactor = DPIFactor;
			contextMenuResults.Show(e.Location);
			contextMenuResults.Focus();
		}

		private void onTreeResults_BeforeEditorShown(Object sender, TableEditorEventArgs e) {
			// Only level-2 cell nodes may be edited; the editor is hidden for book and sheet
			// nodes.
			if (treeResults.FocusedNode.Level != 2)
				e.EditControl.Hide();
		}

		/// <summary>
		/// Writes the edited text back to Excel. The parent node's column 0 names the sheet, looked
		/// up in the application's Worksheets collection. The node's column 0 is the cell address,
		/// and column 1 is a FindLocation name that decides whether Value2, Formula, comment text
		/// or the first hyperlink's address is set. Each COM object is released in its own finally
		/// block.
		/// </summary>
		private void onTreeResults_NodeValueChanged(Object sender, TableValueChangedEventArgs e) {
			string what = e.Node.GetText(tableColumnResults);
			Object obj = null;
			try {
				Excel.Sheets sheets = adxExcelUtils.Application.excelApp.Worksheets;
				obj = sheets[e.Node.ParentNode.GetValue(0).ToString()];
				// The Sheets collection is released as soon as the sheet has been fetched, because
				// it is not needed after that.
				System.Runtime.InteropServices.Marshal.ReleaseComObject(sheets);
				if (obj is Excel._Worksheet) {
					Excel.Range range = (obj as Excel._Worksheet).get_Range(e.Node.GetValue(0).ToString(), Type.Missing);
					try {
						if (e.Node.GetValue(1).ToString() == FindLocation.Value.ToString())
							range.Value2 = what;
						if (e.Node.GetValue(1).ToString() == FindLocation.Formula.ToString())
							range.Formula = what;
						if (e.Node.GetValue(1).ToString() == FindLocation.Comment.ToString()) {
							Excel.Comment comment = range.Comment;
							try {
								comment.Text(what, Type.Missing, Type.Missing);
							} finally {
								if (null != comment) {
									System.Runtime.InteropServices.Marshal.ReleaseComObject(comment);
								}
								comment = null;
							}
						}
						if (e.Node.GetValue(1).ToString() == FindLocation.Hyperlink.ToString()) {
							Excel.Hyperlink hyperlink = range.Hyperlinks[1];
							try {
								hyperlink.Address = what;
							} finally {
								if (null != hyperlink) {
									System.Runtime.InteropServices.Marshal.ReleaseComObject(hyperlink);
								}
								hyperlink = null;
							}
						}
					} finally {
						if (null != range) {
							System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
						}
						range = null;
					}
				}
			} finally {
				if (null != obj) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
				}
				obj = null;
			}
		}

		private void onTreeResults_FocusedNodeChanged(Object sender, TableFocusedNodeChangedEventArgs e) {
			// While a find or replace-all clears this flag, focus changes made while the tree is
			// rebuilt do not select ranges.
			if (!FindLogic.doEventFocusedNodeChanged)
				return;
			if (null != e.Node && 2 == e.Node.Level)
				FindLogic.SelectRange(treeResults, e.Node.ParentNode.ParentNode.GetValue(0).ToString(), e.Node.ParentNode.GetValue(0).ToString(), e.Node.GetValue(0).ToString());
		}

		private void treeResults_NodeClick(object sender, TableNodeClickEventArgs e)
		{
			if (treeResults.FocusedNode == null)
				return;

			// Clicking the node that already has focus does not change focus, so the cell is
			// selected again here.
			if (e.Node == treeResults.FocusedNode) {
				if (e.Node.Level == 2) {
					FindLogic.SelectRange(treeResults, e.Node.ParentNode.ParentNode.GetValue(0).ToString(), e.Node.ParentNode.GetValue(0).ToString(), e.Node.GetValue(0).ToString());
				}
			}
		}
		#endregion

		#region Options events

		/// <summary>
		/// When errors are checked, the four look-in states are saved before they are cleared and
		/// disabled; saving after clearing would store false. Unchecking re-enables the boxes and
		/// restores the saved states.
		/// </summary>
		private void updateCheckState(bool checkErrors) {
			if (checkErrors) {
				valueIsChecked = checkBoxValue.Checked;
				formulaIsChecked = checkBoxFormula.Checked;
				commentIsChecked = checkBoxComment.Checked;
				hyperlinkIsChecked = checkBoxHyperlink.Checked;

				checkBoxValue.Checked = false;
				checkBoxFormula.Checked = false;
				checkBoxComment.Checked = false;
				checkBoxHyperlink.Checked = false;

				checkBoxValue.Enabled = false;
				checkBoxFormula.Enabled = false;
				checkBoxComment.Enabled = false;
				checkBoxHyperlink.Enabled = false;
			}
			else {
				checkBoxValue.Enabled = true;
				checkBoxValue.Checked = valueIsChecked;

				checkBoxFormula.Enabled = true;
				checkBoxFormula.Checked = formulaIsChecked;

				checkBoxComment.Enabled = true;
				checkBoxComment.Checked = commentIsChecked;

				checkBoxHyperlink.Enabled = true;
				checkBoxHyperlink.Checked = hyperlinkIsChecked;
			}
		}
		
		/// <summary>
		/// updateCheckState runs first so the look-in state and the description see the checkboxes
		/// after they were changed.
		/// </summary>
		private void onCheckBoxError_CheckedChanged(Object sender, EventArgs e) {
			updateCheckState(checkBoxError.Checked);

			updateLookInState();
			updateOptionsDescription();
		}

		private void onCheckBoxValue_CheckedChanged(Object sender, EventArgs e) {
			updateLookInState();
			updateOptionsDescription();
		}

		private void onCheckBoxEntireCell_CheckedChanged(Object sender, EventArgs e) {
			// The checkbox maps to Excel's XlLookAt: checked gives xlWhole (match the whole cell),
			// unchecked gives xlPart.
			if (checkBoxEntireCell.Checked)
				FindLogic.LookAt = (int)Excel.XlLookAt.xlWhole;
			else
				FindLogic.LookAt = (int)Excel.XlLookAt.xlPart;
			FindLogic.EntireCell = checkBoxEntireCell.Checked;
			updateOptionsDescription();
		}

		private void onCheckBoxMatchCase_CheckedChanged(Object sender, EventArgs e) {
			FindLogic.MatchCase = checkBoxMatchCase.Checked;
			updateOptionsDescription();
		}
		#endregion

		#region Results context menu events

		private void onContextMenuFind_Opening(Object sender, System.ComponentModel.CancelEventArgs e) {
			// Find-in-results is offered only when the results tree has at least one node.
			contextFindInResults.Enabled = (treeResults.Nodes.Count > 0);
		}

		private void onContextFindInSelection_Click(object sender, EventArgs e) {
			// The delegate runs under the progress dialog. The results tree is cleared, then
			// rebuilt from FindLogic.Results, which is passed through pe.DataObj, only if the user
			// did not cancel.
			ProgressForm.DialogExecuteThread(
				 delegate(ProgressValueArgs pe) {
					 doFindSelection(pe);

					 tabPageResults.Text = ui.lblTabResults;
					 treeResults.Nodes.Clear();
					 pe.DataObj = FindLogic.Results;
					 if (!pe.Cancel)
						 buildResultsTree(pe);
				 }, true, null, Localization.strings.ProductNameShort);
		}

		private void onContextFindInResults_Click(object sender, EventArgs e) {
			ProgressForm.DialogExecuteThread(doFindInResults, true, null, Localization.strings.ProductNameShort);
		}
		#endregion

		#region Options contextmenu
		private void onContextMenuShortCut_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
			buttonOptions.Pressed = false;
		}

		private void contextMenuShortCut_ItemClicked(Object sender, ToolStripItemClickedEventArgs e) {
			// The three shortcut items act as a radio group: all are unchecked, then the clicked
			// one is checked. Its Tag becomes the short code passed to ActivateShortCut.
			noneToolStripMenuItem.Checked = false;
			ctrlFToolStripMenuItem.Checked = false;
			ctrlAltFToolStripMenuItem.Checked = false;
			(e.ClickedItem as ToolStripMenuItem).Checked = true;
			short shortCut = Convert.ToInt16(e.ClickedItem.Tag);
			AddinManager.Getinstance().ActivateShortCut(shortCut);
		}
		#endregion

		#region Question panel events
		private void onComboBoxFind_KeyDown(Object sender, KeyEventArgs e) {
			// Return is left to the combo box while its drop-down is open.
			if (comboBoxFind.IsPopupOpened) return;

			if (buttonFind.Enabled) // searching operation is not started
				if (Keys.Return == e.KeyCode) {
					ScanCheckOperation oper = new ScanCheckOperation(true);
					// ScanCheckOperation gathers checked nodes of the search-in tree; if there are
					// none, no search starts and a message is shown.
					treeSearchIn.NodesIterator.DoOperation(oper);
					if (0 == oper.chList.Count) 
						Messages.ShowMessage((IWin32Window)getMessageOwner(), AddinImages.find_replace_all_16_64,
							ui.msgNothingChecked, Localization.strings.ProductNameShort, "");
					else {
						FindLogic.WhatToFind = comboBoxFind.Text;

						treeResults.Nodes.Clear();
						tabPageResults.Text = ui.lblTabResults;
						treeResults.HighlightedText = comboBoxFind.Text;
						ProgressForm.DialogExecuteThread(delegate(ProgressValueArgs pe) {
							doFindAll(pe);

							pe.DataObj = FindLogic.Results;
							if (!pe.Cancel)
								buildResultsTree(pe);
						}, true, null, Localization.strings.ProductNameShort);

						// A search that returns zero results ends with a not-found notice after
						// the progress dialog closes.
						if (0 == FindLogic.Results.Count) {
							tabPageResults.Text = ui.lblTabResults;
							Messages.ShowInformation((IWin32Window)getMessageOwner(), AddinImages.find_replace_all_16_64, ui.msgNotFound, Localization.strings.ProductNameShort, "");
						}
					}
				}
		}

		private void onComboBoxReplace_KeyDown(Object sender, KeyEventArgs e) {
			if (Keys.Return == e.KeyCode) {
				// Shift+Return runs Replace All; Return on its own runs a single Replace.
				if (e.Shift) {
					onButtonReplaceAll_Click(buttonReplaceAll, new EventArgs());
				} else {
					onButtonReplace_Click(buttonReplace, new EventArgs());
				}
			}
		}
		#endregion

		//Actions
		private void onButtonFind_Click(Object sender, EventArgs e) {
			// The finally block always restores the focus flag and re-enables the panel. It does
			// so even when nothing was checked and the panel was never disabled.
			try {
				FindLogic.doEventFocusedNodeChanged = false;
				ScanCheckOperation oper = new ScanCheckOperation(true);
				treeSearchIn.NodesIterator.DoOperation(oper);
				if (0 == oper.chList.Count)
					Messages.ShowMessage((IWin32Window)getMessageOwner(), AddinImages.find_replace_all_16_64, ui.msgNothingChecked, Localization.strings.ProductNameShort, "");
				else {
					FindLogic.WhatToFind = comboBoxFind.Text;

					EnableControl(this, false);

					treeResults.Nodes.Clear();
					tabPageResults.Text = ui.lblTabResults;
					treeResults.HighlightedText = comboBoxFind.Text;

					// The crash marker is set for the search and cleared once the progress dialog
					// returns.
					CrashControl.MarkAddin((global::AddIns.Templates.Statistic.Addin)AddinStatistic.FindAndReplace);

					ProgressForm.DialogExecuteThread(
							delegate(ProgressValueArgs pe) {
								doFindAll(pe);

								pe.DataObj = FindLogic.Results;
								if (!pe.Cancel)
									buildResultsTree(pe);
							}, true, null, Localization.strings.ProductNameShort);

					CrashControl.ClearAddinMarker((global::AddIns.Templates.Statistic.Addin)AddinStatistic.FindAndReplace);

					if (null != FindLogic.Results && 0 == FindLogic.Results.Count) {
						tabPageResults.Text = ui.lblTabResults;
						Messages.ShowInformation((IWin32Window)getMessageOwner(), AddinImages.find_replace_all_16_64, ui.msgNotFound, Localization.strings.ProductNameShort, "");
					}

					Statistic.Increase((global::AddIns.Templates.Statistic.Addin)AddinStatistic.FindAndReplace, 
						(IncreaseType)AddinActionsStatistic.FindAndReplace);
				}
			}
			finally {
				FindLogic.doEventFocusedNodeChanged = true;
				EnableControl(this, true);
				// select first cell of first node
				if (treeResults.Nodes.Count > 0) {
					treeResults.Focus();
					if (null != treeResults.FocusedNode && 2 == treeResults.FocusedNode.Level) {
						TableNode node = treeResults.FocusedNode;
						FindLogic.SelectRange(treeResults, node.ParentNode.ParentNode.GetValue(0).ToString(), node.ParentNode.GetValue(0).ToString(), node.GetValue(0).ToString());
					}
				}
			}
		}

		private void onButtonExpandAll_Click(Object sender, EventArgs e) {
			treeResults.ExpandAll();
		}

		private void onButtonCollapseAll_Click(Object sender, EventArgs e) {
			treeResults.CollapseAll();
		}

		private void onButtonExportPopup_Click(Object sender, EventArgs e) {
			AdxControls.Button button = sender as AdxControls.Button;
			Point location = button.PointToScreen(new Point(0, button.Height));
			// One handler serves both popup buttons. The menu that opens depends on which button
			// raised the event, and it opens just below that button.
			if (button == buttonExportPopup)
			{
				contextMenuExport.DPI = DPI;
				contextMenuExport.DPIFactor = DPIFactor;
				contextMenuExport.Show(location);
				contextMenuExport.Focus();
			}
			if (button == buttonSelectPopup)
			{
				contextMenuSelect.DPI = DPI;
				contextMenuSelect.DPIFactor = DPIFactor;
				contextMenuSelect.Show(location);
				contextMenuSelect.Focus();
			}

		}

		private void onButtonReplace_Click(Object sender, EventArgs e) {
			// With no results there is nothing to replace, so a not-found message is shown and the
			// panel is left unchanged.
			if (0 == FindLogic.Results.Count) {
				Messages.ShowMessage((IWin32Window)getMessageOwner(), AddinImages.find_replace_all_16_64, ui.msgNotFound, Localization.strings.ProductNameShort, "");
				return;
			}

			try {
				doActionWithValidation(ActionReplace);
				Statistic.Increase((global::AddIns.Templates.Statistic.Addin)AddinStatistic.FindAndReplace, 
					(IncreaseType)AddinActionsStatistic.FindAndReplace);
			}
			finally {
				EnableControl(this, true);
			}
		}

		/// <summary>
		/// Returns true on the first workbook that is open and marked final, and stops there. Names
		/// that are not open are skipped. Each fetched workbook is released on both paths.
		/// Duplicate names are looked up again each time.
		/// </summary>
		private bool searchResultHasFinalWorkbooks(List<string> workbookNames)
		{
			bool flag = false;
			foreach (string workbookName in workbookNames)
			{
				Excel._Workbook workbook = null;
				workbook = adxExcelUtils.GetWorkbook(workbookName);
				if(workbook != null)
				{
					if (adxWorkbookUtils.IsFinal((Excel.Workbook)workbook))
					{
						flag = true;
						adxUtils.ReleaseComObject<Excel._Workbook>(workbook);
						break;
					}
					adxUtils.ReleaseComObject<Excel._Workbook>(workbook);
				}
			}
			return flag;
		}

		private void showFinalWorkbooksWarning(ProgressValueArgs e)
		{
			adxRegistry reg = AddinManager.Getinstance().Reg;
			// The warning is shown only when the registry flag is off. The registry is written
			// only if the user changed the "don't show" box; for example, ticking it turns false
			// into true and stores true.
			bool @checked = reg.dontShowFinalWorkbookMessage;
			if (!@checked)
			{
				bool flag = @checked;
				adxExcelWarnings.ShowWarning((IWin32Window)e.ProgressFormWindow, AddinImages.find_replace_all_16_64, Localization.strings.ProductNameShort, MessageBoxButtons.OK, Localization.messages.msgFinalWorkbooks, ref @checked);
				if (flag != @checked)
					reg.dontShowFinalWorkbookMessage = @checked;
			}
		}

		private List<string> GetListOfWorkbooks(SearchResults searchResults)
		{
			// Adds one entry per result, so duplicates are kept: three hits in one book give that
			// book name three times.
			List<string> list = new List<string>();
			for (int index = 0; index < searchResults.Count; ++index)
			{
				SearchResult searchResult = searchResults[index];
				list.Add(searchResult.BookName);
			}
			return list;
		}

		private void onButtonReplaceAll_Click(Object sender, EventArgs e) {
			if (FindLogic.Results.Count == 0)
			{
				Messages.ShowMessage((IWin32Window)getMessageOwner(), AddinImages.find_replace_all_16_64, ui.msgNotFound, Localization.strings.ProductNameShort, "");
			}
			else
			{
				try
				{
					// Focus-driven range selection is suppressed during the replace. In the
					// finally block the flag is restored and the focused cell, if any, is selected
					// once.
					FindLogic.doEventFocusedNodeChanged = false;
					doActionWithValidation(ActionReplaceAll);
					Statistic.Increase((global::AddIns.Templates.Statistic.Addin)AddinStatistic.FindAndReplace, 
						(IncreaseType)AddinActionsStatistic.FindAndReplace);
				}
				finally
				{
					FindLogic.doEventFocusedNodeChanged = true;
					EnableControl(this, true);
					// select first cell of first node
					if (treeResults.Nodes.Count > 0)
					{
						treeResults.Focus();
						if (null != treeResults.FocusedNode && 2 == treeResults.FocusedNode.Level)
						{
							TableNode node = treeResults.FocusedNode;
							FindLogic.SelectRange(treeResults, node.ParentNode.ParentNode.GetValue(0).ToString(), node.ParentNode.GetValue(0).ToString(), node.GetValue(0).ToString());
						}
					}
				}
			}
		}

		private void onButtonOptions_Click(Object sender, EventArgs e) {
			contextMenuShortCut.DPI = DPI;
			contextMenuShortCut.DPIFactor = DPIFactor;
			// Layout is forced first so Height is correct; the menu is then placed that many
			// pixels above the button so it opens upward. Pressed is cleared again in the menu's
			// Closed handler.
			contextMenuShortCut.PerformLayout();
			Point location = buttonOptions.PointToScreen(new Point(0, -contextMenuShortCut.Height));
			contextMenuShortCut.Show(location);
			contextMenuShortCut.Focus();
			buttonOptions.Pressed = true;
		}

		private void onPopupButton_ItemClick(object sender, EventArgs e) {
			if (sender is ContextMenuItem){
				// Tag 100 selects the select-all radio and checks every search-in node; tag 200
				// unchecks every node. Other tags do nothing.
				switch (Convert.ToInt32((sender as ContextMenuItem).Tag)){
					case 100:
						radioSelectAll.Checked = true;
						treeSearchIn.CheckAllNodes();
						break;
					case 200:
						treeSearchIn.UncheckAllNodes();
						break;
				}
			}
		}

		private void onRadioSelectAll_CheckedChanged(Object sender, EventArgs e) {
			updateOptionsDescription();
			// Choosing all sheets hides the sheets-range column of the search-in tree.
			tableColumnSheetsRange.Visible = false;
		}

		private void onRadioSelectActive_CheckedChanged(Object sender, EventArgs e) {
			updateOptionsDescription();
		}

		private void onCheckboxUseWildcards_CheckedChanged(Object sender, EventArgs e) {
			updateOptionsDescription();
			FindLogic.UseWildcards = checkBoxUseWildcards.Checked;
		}

		protected override void Dispose(bool disposing) {
			// asyncDispatcher is disposed only on the managed path and only when components
			// exists; base disposal runs in every case.
			if (disposing && components != null) {
				if (null != asyncDispatcher)
					asyncDispatcher.Dispose();
				asyncDispatcher = null;
				components.Dispose();
			}
			base.Dispose(disposing);
		}
    }
}
