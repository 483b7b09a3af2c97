/*
 * Helper members of an Excel add-in's find-and-replace panel. They rebuild the "search in" tree of
 * open workbooks and sheets from Excel COM objects, lay out the panel's controls for the current
 * DPI and width, and fill the results tree from a search. They also prune results that no longer
 * match the search tree, collect workbook names for a replace and back them up, and keep the
 * static FindLogic.FindLoc flags and the options summary in step with the checkboxes. Shared state
 * includes the two trees, the bookNode/sheetNode fields used as a cache while building results,
 * and isSelectionChangeProcess, which blocks tree rebuilds while the range dialog is open. COM
 * references taken from Excel are released with Marshal.ReleaseComObject after use.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Point = System.Drawing.Point;
using InteropXL = Microsoft.Office.Interop.Excel;

using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.NativeMethods;
using ObroVik.AddIns.XL;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;

using ObroVik.AddIns.FindAndReplace.Localization;
using strings = ObroVik.AddIns.FindAndReplace.Localization.strings;

namespace ObroVik.AddIns.FindAndReplace {
	public partial class FindPanel : System.Windows.Forms.UserControl {

		#region Common

		/// <summary>
		/// Rebuilds the search tree from the books open in Excel while keeping the user's check
		/// marks. The scan result is passed to buildWorkBook, which checks a book or worksheet only
		/// when its key (the book name, or the book name followed by the sheet name) is absent from
		/// that list.
		/// </summary>
		internal void BuildSearchInTree() {
			// updateSelectionAddress sets this flag while its range dialog is open, so a rebuild
			// requested during that time returns without touching the tree.
			if ( isSelectionChangeProcess) {
				return;
			}

			adxUtils.WriteLine("@@@ -->> BuildSearchInTree()");

			ScanCheckOperation scanOper = new ScanCheckOperation(false);
			this.treeSearchIn.NodesIterator.DoOperation(scanOper);
			ArrayList checkedNodes = new ArrayList();
			checkedNodes = scanOper.chList;

			// The signature of the current tree is taken before clearing it, so it can be compared
			// with the rebuilt tree below.
			string nodesHashMap = getNodesHashMap(this.treeSearchIn.Nodes);

			// The old node objects are kept so they can be put back untouched, with their check
			// states, expansion and range values, if nothing changed.
			ExtendedList<AdxControls.TableNode> oldNodes = new ExtendedList<AdxControls.TableNode>();
			oldNodes.AddRange(this.treeSearchIn.Nodes);
			this.treeSearchIn.Nodes.Clear();

			InteropXL.Workbooks workbooks = null;
			try {
				workbooks = adxExcelUtils.Application.excelApp.Workbooks;
				// Excel collections are 1-based, so j runs from 1 to Count inclusive.
				for (int j = 1; j <= workbooks.Count; j++) {
					InteropXL.Workbook wBook = null;
					try {
						wBook = workbooks[j];
						if (wBook != null) {
							buildWorkBook(wBook, checkedNodes);
						}
					} finally {
						if (wBook != null) Marshal.ReleaseComObject(wBook);
						wBook = null;
					}
				}
			} finally {
				if (workbooks != null) {
					Marshal.ReleaseComObject(workbooks);
					workbooks = null;
				}
			}

			// The signature concatenates names only. When it matches, the freshly built nodes are
			// thrown away, the old ones restored, and selection syncing is skipped.
			if (nodesHashMap == getNodesHashMap(this.treeSearchIn.Nodes))	{
				this.treeSearchIn.Nodes.Clear();
				this.treeSearchIn.Nodes.AddRange(oldNodes);
				return;
			}

			string strSheetName = String.Empty;
			object objActiveSheet = null;
			Workbook activeWB = null;
			try {
				objActiveSheet = adxExcelUtils.Application.excelApp.ActiveSheet;
				if (objActiveSheet != null) {
					// The Name property is read late-bound because ActiveSheet is returned as
					// object. This works for any sheet type.
					strSheetName = (string)objActiveSheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, objActiveSheet, null);
				}
				activeWB = adxExcelUtils.Application.excelApp.ActiveWorkbook;
				if (activeWB != null) {
					// This runs only when the tree actually changed and a workbook is active. An
					// empty sheet name is passed when there is no active sheet.
					SyncronizeSearchTreeSelection(activeWB.Name, strSheetName);
				}
			} finally {
				if (objActiveSheet != null) Marshal.ReleaseComObject(objActiveSheet);
				objActiveSheet = null;
				if (activeWB != null) Marshal.ReleaseComObject(activeWB);
				activeWB = null;
			}
		}

		/// <summary>
		/// Positions controls from the right edge of their containers. For example, with
		/// ContentWidth 400, indentTop 6 and a Find button 75 wide, the button's Left is 400 - 6 -
		/// 75 = 319. If the combo box's Left is 10, its width is 400 - 10 - 12 - 75 = 303.
		/// </summary>
		private void changeSizes() {
			// These early returns cover calls made before the template or the designer controls
			// exist.
			if(mainTemplate == null) {
				return;			
			}
			if (buttonFind == null) {
				return;
			}

			int iSelectAllSize = DPIUtils.GetDPISize(17, DPI);

			int indentTop = DPIUtils.GetDPISize(6, DPI);
			int indentRight = DPIUtils.GetDefaultPanelRightIndent(DPI);
			int selectAllIndentTop = DPIUtils.GetDPISize(100, DPI);
			int btnsBottomIndent = DPIUtils.GetDPISize(51, DPI);

			// find panel ====================================================
			buttonFind.Location = new Point((mainTemplate.ContentWidth - indentTop) - buttonFind.Width, buttonFind.Location.Y);
			comboBoxFind.Size = new Size(mainTemplate.ContentWidth - comboBoxFind.Left - indentTop * 2 - buttonFind.Width, comboBoxFind.Height);
			// When the replace panel shows, the results tree starts below it and loses its height.
			// Otherwise the tree fills the area above the bottom button row.
			if(expandablePanelReplace.Visible) {
				// replace panel =============================================
				expandablePanelReplace.Location = new Point(0, 0);
				expandablePanelReplace.Size = new Size(expandablePanelReplace.Parent.Width, expandablePanelReplace.Height);

				treeResults.Location = new Point(0, expandablePanelReplace.Height + indentTop * 2);
				treeResults.Size = new Size(treeResults.Parent.Width, treeResults.Parent.Height - expandablePanelReplace.Height - indentTop - btnsBottomIndent);

				buttonReplace.Location = new Point(buttonReplace.Parent.Width - indentRight - buttonReplace.Width, buttonReplace.Location.Y);
				// Replace All sits to the left of Replace, separated by an indentTop gap.
				buttonReplaceAll.Location = new Point(buttonReplaceAll.Parent.Width - indentRight - indentTop - buttonReplaceAll.Width - buttonReplace.Width, buttonReplaceAll.Location.Y);
				comboBoxReplace.Size = new Size(comboBoxReplace.Parent.Width - comboBoxReplace.Left - indentRight * 2 - buttonReplaceAll.Width - buttonReplace.Width - 1, comboBoxReplace.Height);
			} else {
				treeResults.Location = new Point(0, indentTop);
				treeResults.Size = new Size(treeResults.Parent.Width, treeResults.Parent.Height - indentTop - btnsBottomIndent);
			}

			// The bottom row, from right to left, is: select popup, select, export popup, export.
			// The +1 and +2 offsets make neighbouring buttons overlap by a pixel. All four share
			// the same Y, which is btnsBottomIndent above the bottom, moved down by
			// iSelectAllSize.
			buttonSelectPopup.Location = new Point(buttonSelectPopup.Parent.Width - indentRight - buttonSelectPopup.Width, buttonSelectPopup.Parent.Height - btnsBottomIndent + iSelectAllSize);
			buttonSelect.Location = new Point(buttonSelect.Parent.Width - indentRight - buttonSelect.Width - buttonSelectPopup.Width + 1, buttonSelect.Parent.Height - btnsBottomIndent + iSelectAllSize);
			buttonExportPopup.Location = new Point(buttonExportPopup.Parent.Width - indentRight - indentTop - buttonExportPopup.Width- buttonSelect.Width - buttonSelectPopup.Width + 1, buttonExportPopup.Parent.Height - btnsBottomIndent + iSelectAllSize);
			buttonExport.Location = new Point(buttonExport.Parent.Width - indentRight - indentTop - buttonExport.Width - buttonSelect.Width - buttonSelectPopup.Width - buttonExportPopup.Width + 2, buttonExport.Parent.Height - btnsBottomIndent + iSelectAllSize);
		}

		/// <summary>
		/// For Replace All, the list is every book found by iterating the results tree. Otherwise
		/// it holds the books owning the selected nodes, walking up one or two parents for sheet
		/// (level 1) and cell (level 2) nodes. Empty names and duplicates are skipped.
		/// </summary>
		private List<string> getWorkbookList(bool replaceAll) {

			List<string> workbooksList = new List<string>();
			if (replaceAll) {
				GetAllWorkbooksOperation oper = new GetAllWorkbooksOperation();
				this.treeResults.NodesIterator.DoOperation(oper);
				workbooksList = oper.WorkbooksList;
				return workbooksList;
			} else {
				this.treeResults.SelectedNodes.ForEach(node => {
					string bookName = string.Empty;
					if (node.Level == 0) {
						bookName = node.GetValue(0).ToString();
					} else if (node.Level == 1) {
						bookName = node.ParentNode.GetValue(0).ToString();
					} else {
						bookName = node.ParentNode.ParentNode.GetValue(0).ToString();
					}
					if (!string.IsNullOrEmpty(bookName) && !workbooksList.Contains(bookName)) {
						workbooksList.Add(bookName);
					}
				});
				return workbooksList;
			}
		}

		/// <summary>
		/// Returns true without doing anything when auto-backup is off. Books that GetWorkbook does
		/// not find are skipped. Processing stops and returns false at the first backup that fails,
		/// so later books get no backup.
		/// </summary>
		private bool backupWorkbooks(System.Windows.Forms.IWin32Window window, List<string> workbooksList) {
			if (!AddinManager.IsAutoBackupEnabled) {
				return true;
			}
			foreach (var item in workbooksList) {
				InteropXL._Workbook workbook = adxExcelUtils.GetWorkbook(item);
				if (workbook != null) {
					if (!AutoBackup.CreateBackup(window, ui.adxRibbonButton1Caption, workbook, AddinImages.find_replace_all_16_64, strings.ProductNameShort, false, false)) {
						return false;
					}
					AutoBackup.ClearBackupOwnerOperation();
					Marshal.ReleaseComObject(workbook);
				}
			}
			return true;
		}

		/// <summary>
		/// Counts only the level-2 (cell) nodes. For example, one book whose sheets hold 3 and 2
		/// cells gives 5; books and sheets themselves are not counted.
		/// </summary>
		private int resultsCount() {
			int itemsCount = 0;
			foreach (TableNode firstNode in this.treeResults.Nodes) {
				if (firstNode.HasChilds) {
					foreach (TableNode secondNode in firstNode.Nodes) {
						if (secondNode.HasChilds) {
							itemsCount += secondNode.Nodes.Count;
						}
					}
				}
			}
			return itemsCount;
		}

		/// <summary>
		/// Drops result books and sheets that no longer appear in the search tree. Both loops run
		/// backwards so that Remove does not shift indices still to be visited. Any exception is
		/// logged and leaves the tree partly pruned.
		/// </summary>
		private void syncResults() {
			try {
				for (int i = this.treeResults.Nodes.Count - 1; i >= 0; i--) {
					TableNode bookNode1 = this.treeResults.Nodes[i];
					TableNode bookNode2 = this.treeSearchIn.FindNode(0, bookNode1.GetValue(0));
					if (bookNode2 == null) {
						this.treeResults.Nodes.Remove(bookNode1);
					} else if (bookNode2.Level != bookNode1.Level) {
						this.treeResults.Nodes.Remove(bookNode1);
					}
					// A book removed above still has its children processed. Because bookNode2 is
					// null in that case, each of its sheets is removed as well.
					if (bookNode1.HasChilds) {
						for (int j = bookNode1.Nodes.Count - 1; j >= 0; j--) {
							TableNode sheetNode1 = bookNode1.Nodes[j];
							// This lookup is limited to the direct children of the matching book
							// node, so a sheet with the same name in another book is not found.
							TableNode sheetNode2 = bookNode2 == null ? null : bookNode2.FindNode(tableColumnNames, sheetNode1.GetValue(0), 1);
							// A sheet survives only if a level-1 node with the same name exists
							// under a search-tree book of the same name.
							if (sheetNode2 == null) {
								bookNode1.Nodes.Remove(sheetNode1);
							} else if (sheetNode2.Level != 1) {
								bookNode1.Nodes.Remove(sheetNode1);
							} else if (!sheetNode2.ParentNode.GetValue(0).Equals(bookNode1.GetValue(0))) {
								bookNode1.Nodes.Remove(sheetNode1);
							}
						}
						if (!bookNode1.HasChilds) {
							this.treeResults.Nodes.Remove(bookNode1);
						}
					}
				}
			} catch (Exception ex) {
				AddinManager.Logger.AddException("syncResults()", ex);
			}
		}

		/// <summary>
		/// Sets each FindLoc flag when its checkbox is checked. When the box is unchecked, the flag
		/// is XORed only if it is set, so the XOR always clears it and never toggles it on.
		/// </summary>
		private void updateLookInState() {
			if (this.checkBoxValue.Checked) {
				FindLogic.FindLoc |= FindLocation.Value;
			} else if (FindLogic.FindLoc.HasFlag(FindLocation.Value)) {
				FindLogic.FindLoc ^= FindLocation.Value;
			}
			if (this.checkBoxFormula.Checked) {
				FindLogic.FindLoc |= FindLocation.Formula;
			} else if (FindLogic.FindLoc.HasFlag(FindLocation.Formula)) {
				FindLogic.FindLoc ^= FindLocation.Formula;
			}
			if (this.checkBoxComment.Checked) {
				FindLogic.FindLoc |= FindLocation.Comment;
			} else if (FindLogic.FindLoc.HasFlag(FindLocation.Comment)) {
				FindLogic.FindLoc ^= FindLocation.Comment;
			}
			if (this.checkBoxHyperlink.Checked) {
				FindLogic.FindLoc |= FindLocation.Hyperlink;
			} else if (FindLogic.FindLoc.HasFlag(FindLocation.Hyperlink)) {
				FindLogic.FindLoc ^= FindLocation.Hyperlink;
			}
			if (this.checkBoxError.Checked) {
				FindLogic.FindLoc |= FindLocation.Error;
			} else if (FindLogic.FindLoc.HasFlag(FindLocation.Error)) {
				FindLogic.FindLoc ^= FindLocation.Error;
			}
			// With no location left, the Value checkbox is forced on so that one option stays
			// selected. This method does not set the Value flag itself after doing so.
			if (FindLogic.FindLoc == 0) {
				this.checkBoxValue.Checked = true;
			}
		}

		/// <summary>
		/// Builds the options summary from three parts: the look-in list, the scope and the
		/// matching list. Each list ends with ", " after every item, and the last two characters
		/// are cut off. For example, "Value, Formula, " becomes "Value, Formula". If both radio
		/// buttons were checked, the Selection text would win because it is assigned last.
		/// </summary>
		private void updateOptionsDescription() {
			string lookIn = "";
			if (this.checkBoxValue.Checked)
				lookIn = lookIn + this.checkBoxValue.Text + ", ";
			if (this.checkBoxFormula.Checked)
				lookIn = lookIn + this.checkBoxFormula.Text + ", ";
			if (this.checkBoxComment.Checked)
				lookIn = lookIn + this.checkBoxComment.Text + ", ";
			if (this.checkBoxHyperlink.Checked)
				lookIn = lookIn + this.checkBoxHyperlink.Text + ", ";
			if (this.checkBoxError.Checked)
				lookIn = lookIn + this.checkBoxError.Text + ", ";

			if (lookIn.Length > 0) {
				lookIn = lookIn.Remove(lookIn.Length - 2);
			}

			string within = "";
			if (this.radioSelectAll.Checked) {
				within = this.radioSelectAll.Text;
			}
			if (this.radioSelection.Checked) {
				within = this.radioSelection.Text;
			}

			string matching = "";
			if (this.checkBoxMatchCase.Checked) {
				matching = matching + this.checkBoxMatchCase.Text + ", ";
			}
			if (this.checkBoxUseWildcards.Checked) {
				matching = matching + this.checkBoxUseWildcards.Text + ", ";
			}
			if (this.checkBoxEntireCell.Checked) {
				matching = matching + this.checkBoxEntireCell.Text + ", ";
			}

			if (matching.Length > 0) {
				matching = matching.Remove(matching.Length - 2);
			}
			this.expandablePanelOptions.Description = string.Format(ui.optionsDescriptionTemplate, lookIn, within, matching);
		}

		/// <summary>
		/// Writes the current Excel selection's absolute local address into a sheet node's range
		/// column. Book nodes (level 0) are ignored, and nothing happens when the range column is
		/// hidden or the selection is not a Range.
		/// </summary>
		private void updateSelectionAddress(TableNode node, bool showSelectRangeDialog) {
			if (node == null) {
				return;
			}
			if (node.Level == 0) {
				return;
			}
			if (this.tableColumnSheetsRange.Visible) {
				object selection = null;
				Range rSelection = null;
				try {
					selection = adxExcelUtils.Application.excelApp.Selection;
					if (selection is Range) {
						rSelection = selection as Range;
						RangeWrapper hSheetRange = new RangeWrapper(rSelection, false);

						// selectRangeButtonClicked is a one-shot request that the finally block
						// clears together with the guard flag, even when the dialog is cancelled.
						// On cancel the method returns before writing the address.
						if (showSelectRangeDialog || this.selectRangeButtonClicked) {
							this.isSelectionChangeProcess = true;
							try {
								SelectRangeOptions selectRangeOptions = new SelectRangeOptions();
								selectRangeOptions.AllowMultiareas = true;
								selectRangeOptions.AutoDetectHeader = false;
								selectRangeOptions.OnlyCurrentSheet = true;
								selectRangeOptions.RangeDialogTitle = strings.ProductNameShort;
								selectRangeOptions.AutoExpand = false;
								if (!hSheetRange.ShowSelectRangeDialog(selectRangeOptions)) {
									return;
								}
							} finally {
								this.isSelectionChangeProcess = false;
								this.selectRangeButtonClicked = false;
							}
						}

						node.SetValue(this.tableColumnSheetsRange, hSheetRange.LocalAddressAbsolute);
					}
				} finally {
					if (selection != null) Marshal.ReleaseComObject(selection);
					selection = null;
					if (rSelection != null) Marshal.ReleaseComObject(rSelection);
					rSelection = null;
				}
			}
		}

		/// <summary>
		/// Checks that every book named in the results tree's address column, and each of its child
		/// sheets, is still open. Looking up a name that Excel does not have raises an exception,
		/// and the catch turns that into false, as it does for any other error.
		/// </summary>
		private bool isResultsTreeValid() {
			try {
				foreach (var node in this.treeResults.Nodes) {
					Workbooks wBook = adxExcelUtils.Application.excelApp.Workbooks;
					_Workbook workbook = wBook[node.GetValue(this.tableColumnAddress)];
					if (workbook == null) {
						return false;
					}
					if (node.HasChilds) {
						foreach (var childNode in node.Nodes) {
							var wSheet = workbook.Sheets[childNode.GetValue(this.tableColumnAddress)];
							if (wSheet == null) {
								return false;
							}
							Marshal.ReleaseComObject(wSheet);
						}
					}
					Marshal.ReleaseComObject(workbook);
					Marshal.ReleaseComObject(wBook);
				}
				return true;
			} catch {
				return false;
			}
		}

		/// <summary>
		/// For Office 2010 and earlier, message boxes are owned by Excel's main window. For later
		/// versions they are owned by the panel's parent control.
		/// </summary>
		private WindowWrapper getMessageOwner() {
			if (adxExcelUtils.Application.appVersion <= OfficeVersion.Office2010) {
				return new WindowWrapper(adxExcelUtils.Application.MainWindowHandle);
			} else {
				return new WindowWrapper(this.Parent.Handle);
			}
		}

		/// <summary>
		/// Returns the first checked sheet node in tree order, ignoring the check state of book
		/// nodes. Returns null when no sheet is checked.
		/// </summary>
		private TableNode getCheckedNode() {
			foreach (TableNode bookNode in this.treeSearchIn.Nodes) {
				if (bookNode.HasChilds) {
					foreach (TableNode sheetNode in bookNode.Nodes) {
						if (sheetNode.Checked) {
							return sheetNode;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Concatenates column-0 values depth-first, and null values add nothing. For example, book
		/// "A.xlsx" with sheets "S1" and "S2" gives "A.xlsxS1S2".
		/// </summary>
		private string getNodesHashMap(TableNodesList nodes) {
			string arg = "";
			foreach (TableNode node in nodes) {
				arg += node.GetValue(0)?.ToString();
				if (node.HasChilds) {
					arg += this.getNodesHashMap(node.Nodes);
				}
			}
			return arg;
		}

		/// <summary>
		/// Adds one book and its sheets to the search tree. The focus handler is detached during
		/// loading and reattached in the finally block, so adding nodes does not trigger it. A book
		/// is added only if its first window is visible.
		/// </summary>
		private void buildWorkBook(InteropXL.Workbook workbook, ArrayList checkedNodes) {
			this.treeSearchIn.FocusedNodeChanged -= onTreeSearchIn_FocusedNodeChanged;
			InteropXL.Windows existWindows = null;
			InteropXL.Sheets existSheets = null;
			object objSheet = null;
			object objActiveSheet = null;
			this.treeSearchIn.BeginLoadNodes();
			try {
				bool existVisibleWindows = false;
				existWindows = workbook.Windows;
				if (existWindows != null && existWindows.Count > 0) {
					var existWindow = existWindows[1];
					if (existWindow != null && existWindow.Visible) {
						existVisibleWindows = true;
					}
					if (existWindow != null) {
						Marshal.ReleaseComObject(existWindow);
						existWindow = null;
					}
				}
				if (existVisibleWindows) {
					TableNode bookNode = this.treeSearchIn.Nodes.Add(workbook.Name);
					TableNode sheetNode = null;
					if (checkedNodes.IndexOf(workbook.Name) < 0) {
						bookNode.Checked = true;
					}
					objActiveSheet = adxExcelUtils.Application.excelApp.ActiveSheet;
					string str2 = string.Empty;
					if (objActiveSheet != null) {
						str2 = (string)objActiveSheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, objActiveSheet, null);
					}
					existSheets = workbook.Sheets;
					for (int i = 1; i <= existSheets.Count; i++) {
						try {
							objSheet = existSheets[i];
							// A sheet node is added even when the sheet object is null, in which
							// case it is left blank.
							sheetNode = bookNode.Nodes.Add();
							if (objSheet != null) {
								string strSheetName = (string)objSheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, objSheet, null);
								sheetNode.SetValue(tableColumnNames, strSheetName);
								// "<Selection>" is the default range text until
								// updateSelectionAddress writes a real address.
								sheetNode.SetValue(tableColumnSheetsRange, "<Selection>");
								// Only worksheets can start checked; other sheet types are listed
								// but stay unchecked.
								if (objSheet is InteropXL._Worksheet && checkedNodes.IndexOf(workbook.Name + strSheetName) < 0) {
									sheetNode.Checked = true;
								}
							}
						} finally {
							if (objSheet != null) {
								Marshal.ReleaseComObject(objSheet);
								objSheet = null;
							}
						}
					}
					bookNode.Expanded = true;
				}
			} finally {
				// EndLoadNodes runs in the finally block so the BeginLoadNodes call above is
				// always balanced.
				this.treeSearchIn.EndLoadNodes();
				if (objSheet != null) {
					Marshal.ReleaseComObject(objSheet);
					objSheet = null;
				}
				if (existWindows != null) {
					Marshal.ReleaseComObject(existWindows);
					existWindows = null;
				}
				if (existSheets != null) {
					Marshal.ReleaseComObject(existSheets);
					existSheets = null;
				}
				if (objActiveSheet != null) {
					Marshal.ReleaseComObject(objActiveSheet);
					objActiveSheet = null;
				}
				this.treeSearchIn.FocusedNodeChanged += onTreeSearchIn_FocusedNodeChanged;
			}
		}

		/// <summary>
		/// Groups search results into book, sheet and cell nodes. The bookNode and sheetNode fields
		/// cache the last nodes used. On a name mismatch, the code falls back to a key lookup ("B"
		/// + book name, "S" + sheet name), so results arriving in any order still land under the
		/// right parent. Cancelling stops the loop and keeps the nodes built so far, while the tab
		/// caption still shows the full result count.
		/// </summary>
		private void buildResultsTree(ProgressValueArgs e) {
			try {
				if (e.DataObj is SearchResults) {
					SearchResults foundResults = e.DataObj as SearchResults;
					if (foundResults.Count == 0) {
						this.tabPageResults.Text = ui.lblTabResults;
					} else {
						e.Text = ui.msgBuildResultsTree;
						this.tabPageResults.Text = ui.lblTabResults + ": " + foundResults.Count.ToString();
						this.buttonReplace.Enabled = true;
						this.treeResults.BeginLoadNodes();
						this.treeResults.FocusedNodeChanged -= this.onTreeResults_FocusedNodeChanged;
						this.treeResults.NodeValueChanged -= this.onTreeResults_NodeValueChanged;
						TableNode nodeToFocus = null;
						try {
							if (FindLogic.FindLoc.HasFlag(FindLocation.Error)) {
								this.treeResults.Columns[1].Caption = ui.treeListColumn5Caption;
								this.treeResults.Columns[2].Caption = ui.treeListColumn6Caption;
							}
							this.bookNode = null;
							this.sheetNode = null;
							TableNode curNode = null;
							foreach (SearchResult sr in foundResults) {
								if (e.Cancel) {
									break;
								}
								if (this.bookNode == null || string.Compare(this.bookNode.Tag as string, sr.BookName) != 0) {
									this.bookNode = this.treeResults.FindNode(tableColumnKey, "B" + sr.BookName);
								}
								if (this.bookNode == null) {
									this.bookNode = this.treeResults.Nodes.Add();
									this.bookNode.SetValue(0, sr.BookName);
									this.bookNode.SetValue(tableColumnKey, "B" + sr.BookName);
									this.bookNode.Expanded = true;
									this.bookNode.Tag = sr.BookName;
									// A new book invalidates the cached sheet node, because that
									// node belongs to the previous book.
									this.sheetNode = null;
								}
								if (this.sheetNode == null || string.Compare(this.sheetNode.Tag as string, sr.SheetName) != 0) {
									this.sheetNode = this.bookNode.FindNode(tableColumnKey, "S" + sr.SheetName, 1);
								}
								if (this.sheetNode == null) {
									this.sheetNode = this.bookNode.Nodes.Add();
									this.sheetNode.SetValue(0, sr.SheetName);
									this.sheetNode.SetValue(tableColumnKey, "S" + sr.SheetName);
									this.sheetNode.Tag = sr.SheetName;
								}
								string objValue = null;
								if (sr.Value != null) {
									objValue = sr.Value.ToString();
									// Line breaks are replaced with spaces so multi-line cell text
									// stays on one tree row.
									objValue = objValue.Replace("\n", " ");
								}
								// In error mode the cell row holds the value and the formula,
								// matching the renamed column captions. Otherwise it holds where
								// the match was located and either the formula or the value,
								// depending on that location.
								if (FindLogic.FindLoc.HasFlag(FindLocation.Error)) {
									curNode = this.sheetNode.Nodes.Add(sr.Address, objValue, sr.Formula);
								} else {
									curNode = this.sheetNode.Nodes.Add(sr.Address, sr.Located, sr.Located == FindLocation.Formula ? sr.Formula : objValue);
								}
								curNode.Tag = sr;

								if (nodeToFocus == null) {
									nodeToFocus = curNode;
								}
							}

							if (AddinManager.Getinstance().Reg.expandResults) {
								this.treeResults.ExpandAll();
							}
						} finally {
							// Handlers are reattached only after loading, so the bulk insert fires
							// no value-change or focus events.
							this.treeResults.NodeValueChanged += this.onTreeResults_NodeValueChanged;
							this.treeResults.FocusedNodeChanged += this.onTreeResults_FocusedNodeChanged;
							this.treeResults.EndLoadNodes();
						}

						// The first cell added gets the focus, which gives the user a starting
						// point in the tree.
						if (nodeToFocus != null) {
							nodeToFocus.Focused = true;
							this.treeResults.Focus();
						}

						// The select and export buttons depend on the number of cell nodes, not on
						// the raw result count.
						if (this.resultsCount() == 0) {
							this.buttonSelectPopup.Enabled = false;
							this.buttonSelect.Enabled = false;
							this.buttonExportPopup.Enabled = false;
							this.buttonExport.Enabled = false;
						} else {
							this.buttonSelectPopup.Enabled = true;
							this.buttonSelect.Enabled = true;
							this.buttonExportPopup.Enabled = true;
							this.buttonExport.Enabled = true;
						}
					}
				}
			} catch (Exception ex) {
				AddinManager.Logger.AddException("buildResultsTree()", ex);
			}
		}
		#endregion
	}
}
