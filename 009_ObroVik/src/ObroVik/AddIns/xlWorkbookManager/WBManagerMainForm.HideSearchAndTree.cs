/*
 * Lets the user hide and unhide sheets from a two-level tree of open workbooks and their sheets,
 * search that tree, and run toolbar and context-menu commands. Hide and unhide mark sheet nodes
 * through their Tag (hidden, hiddenVery), and the custom draw handler greys nodes by those tags
 * and by wbHidden. doSearchTreeList fills the shared searchNodes list, which the next/previous
 * navigation, the search buttons and GetSearchNodesIndexes all read. Each Excel action runs
 * between beforeAction and afterAction, and every COM object it takes is released in a finally
 * block. On load, the recent-file and template menus are built once, and their items open files by
 * the path kept in each item's Tag.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using static ObroVik.AddIns.XL.adxExcelUtils;
using ObroVik.AddIns.xlWorkbookManager.Localization;
using ObroVik.XL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace ObroVik.AddIns.xlWorkbookManager
{
	[ComVisible(false)]
	internal partial class WBManagerMainForm : UserControl
	{

		/// <summary>
		/// Hides every selected sheet node, or every sheet of a selected workbook node (Level 0).
		/// Each sheet is found by name in the workbook's Sheets. Visible is set through a
		/// late-bound InvokeMember call on the returned object, so no cast to a particular sheet
		/// interface is needed.
		/// </summary>
		private void hide()
		{
			// With nothing selected, it returns before beforeAction, so afterAction is not called
			// either.
			if (((tree.SelectedNodes == null) || (tree.SelectedNodes.Count == 0)))
			{
				return;
			}
			Microsoft.Office.Interop.Excel.Workbooks workbooks = null;
			try
			{
				// beforeAction sits inside the try, so the outer finally pairs it with afterAction
				// even when a later step throws.
				beforeAction();
				workbooks = excelApp.Workbooks;
				foreach (TableNode node in tree.SelectedNodes)
				{
					Microsoft.Office.Interop.Excel.Workbook workbook = null;
					Microsoft.Office.Interop.Excel.Sheets sheets = null;
					try
					{
						// Level 0 nodes are workbooks. Any other node is treated as a sheet whose
						// ParentNode is its workbook.
						if (node.Level == 0)
						{
							workbook = getWorkbookFromNode(node);
							sheets = workbook.Sheets;
							// continue inside the try still runs the finally below, so the
							// workbook reference is released.
							if (sheets == null)
								continue;
							foreach (TableNode sheetNode in node.Nodes)
							{
								// Sheets already marked hidden or very hidden are skipped, so a
								// very hidden tag is never turned into a plain hidden one.
								if (sheetNode.Tag != hidden && sheetNode.Tag != hiddenVery)
								{
									object sheetObject = null;
									try
									{
										// The tag and the " [Hidden]" suffix are set after the
										// Excel call, so a sheet Excel refuses to hide keeps them
										// as they were. The draw handler greys the node by this tag.
										string sheetName = getSheetNameFromNode(sheetNode);
										sheetObject = sheets.Item[sheetName];
										sheetObject.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sheetObject, new object[] { false });
										sheetNode.Tag = hidden;
										sheetNode.SetValue(0, sheetName + " [Hidden]");
									}
									catch (Exception)
									{
										{
											// The catch reports the failure and goes on to the
											// next sheet node.
											Messages.ShowInformation(getMessageOwner(), AddinImages.workbook_manager_all_16_64, messages.msgLastSheet, strings.ProductNameShort, "");
										}

									}
									finally
									{
										// Releasing in this finally frees each sheet's COM
										// reference whether or not the Visible call succeeded.
										if (sheetObject != null)
											Marshal.ReleaseComObject(sheetObject);
										sheetObject = null;
									}
								}
							}
						}
						else
						{
							// Sheet branch: the same steps as the per-sheet loop above, for one
							// selected sheet node.
							if ((((node.Tag != hidden) & (node.Tag != hiddenVery))))
							{
								workbook = getWorkbookFromNode(node.ParentNode);
								object sheetObject = null;
								try
								{
									sheets = workbook.Sheets;
									if (sheets == null)
										continue;
									string sheetName = getSheetNameFromNode(node);
									sheetObject = sheets.Item[sheetName];
									sheetObject.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sheetObject, new object[] { false });
									node.Tag = hidden;
									node.SetValue(0, sheetName + " [Hidden]");
								}
								catch (Exception)
								{
									{
										// The same information message is shown for any exception
										// from the lookup or from the Visible call.
										Messages.ShowInformation(getMessageOwner(), AddinImages.workbook_manager_all_16_64, messages.msgLastSheet, strings.ProductNameShort, "");
									}

								}
								finally
								{
									if (sheetObject != null)
										Marshal.ReleaseComObject(sheetObject);
									sheetObject = null;
								}
							}
						}
					}
					finally
					{
						// workbook and sheets are released once for each selected node, on every
						// exit path including continue.
						if (workbook != null)
							Marshal.ReleaseComObject(workbook);
						workbook = null;
						if (sheets != null)
							Marshal.ReleaseComObject(sheets);
						sheets = null;
					}
				}
			}
			finally
			{
				if (workbooks != null)
					Marshal.ReleaseComObject(workbooks);
				workbooks = null;
				afterAction();
			}
		}
		/// <summary>
		/// Shows again the selected hidden sheets, or all hidden sheets of a selected workbook. It
		/// clears the node tag and resets the node text from Excel's Name, which drops the "
		/// [Hidden]" suffix that hide appends. There is no catch here, so an exception leaves
		/// through the finally blocks, which still release the COM objects and call afterAction.
		/// </summary>
		private void unhide()
		{
			if (((tree.SelectedNodes == null) || (tree.SelectedNodes.Count == 0)))
			{
				return;
			}
			Microsoft.Office.Interop.Excel.Workbooks workbooks = null;
			try
			{
				beforeAction();
				workbooks = excelApp.Workbooks;
				foreach (TableNode node in tree.SelectedNodes)
				{
					Microsoft.Office.Interop.Excel.Workbook workbook = null;
					Microsoft.Office.Interop.Excel.Sheets sheets = null;
					try
					{
						if (node.Level == 0)
						{
							workbook = getWorkbookFromNode(node);
							// The child count is read once, before the loop starts.
							int scount = node.Nodes.Count;
							sheets = workbook.Sheets;
							if (sheets == null)
								continue;
							for (int i = 0; i < scount; i++)
							{
								TableNode snode = node.Nodes[i];
								if (snode.Tag == hidden | snode.Tag == hiddenVery)
								{
									object sheetObject = null;
									try
									{
										snode.Tag = null;
										sheetObject = sheets.Item[getSheetNameFromNode(snode)];
										// The text comes from the sheet itself rather than from
										// the node, so the node shows the sheet's current name
										// with no suffix.
										snode.SetValue(0, ((string)(sheetObject.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, sheetObject, null))));
										sheetObject.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sheetObject, new object[] { true });
									}
									finally
									{
										if (sheetObject != null)
											Marshal.ReleaseComObject(sheetObject);
										sheetObject = null;
									}
								}
							}

						}
						else
						{
							if ((((node.Tag == hidden) | (node.Tag == hiddenVery))))
							{
								// If the sheet's workbook node is selected too, that node's Level
								// 0 pass already shows all its hidden sheets, so the sheet is not
								// handled twice.
								if (!node.ParentNode.Selected)
								{
									workbook = getWorkbookFromNode(node.ParentNode);
									object sheetObject = null;
									try
									{
										sheets = workbook.Sheets;
										if (sheets == null)
											continue;
										sheetObject = sheets.Item[getSheetNameFromNode(node)];
										node.Tag = null;
										node.SetValue(0, ((string)(sheetObject.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, sheetObject, null))));
										sheetObject.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, sheetObject, new object[] { true });
									}
									finally
									{
										if (sheetObject != null)
											Marshal.ReleaseComObject(sheetObject);
										sheetObject = null;
									}
								}
							}
						}
					}
					finally
					{
						if (workbook != null)
							Marshal.ReleaseComObject(workbook);
						workbook = null;
						if (sheets != null)
							Marshal.ReleaseComObject(sheets);
						sheets = null;
					}
				}

			}
			finally
			{
				if (workbooks != null)
					Marshal.ReleaseComObject(workbooks);
				workbooks = null;
				afterAction();
			}
		}

		#region Tree functions

		/// <summary>
		/// Returns the tree row index of each search match, in match order. It returns an empty
		/// array when searchNodes is null.
		/// </summary>
		internal int[] GetSearchNodesIndexes()
		{
			List<int> indexes = new List<int>();
			if (searchNodes == null)
				return indexes.ToArray();
			foreach (TableNode node in searchNodes)
				indexes.Add(tree.GetRowIndex(node));
			return indexes.ToArray();
		}

		/// <summary>
		/// Empties the search text and the match list, then moves focus back to the tree.
		/// </summary>
		private void closeSearch()
		{
			comboBoxFind.Text = string.Empty;
			searchNodes.Clear();
			if (!tree.Focused)
				tree.Focus();
		}
		
		/// <summary>
		/// Position in searchNodes of the selected match, or -1 when no match is selected. If
		/// several matches are selected, the last one wins. For example, with matches [A, B, C] and
		/// both A and C selected, the result is 2.
		/// </summary>
		private int indexSearch
		{
			get
			{
				int index = -1;
				for (int i = 0; i < searchNodes.Count; i++)
				{
					if ((searchNodes[i] as TableNode).Selected)
						index = i;
				}
				return index;
			}
		}

		/// <summary>
		/// Moves the selection to the match after the selected one and wraps at the end. For
		/// example, with 3 matches and index 2 selected, it goes to index 0. With no selected match
		/// it goes to the first match, and with no matches it does nothing.
		/// </summary>
		private void nextSearchResult()
		{
			int idx = indexSearch;
			if (idx > -1)
			{
				TableNode node;
				if (idx != searchNodes.Count - 1)
				{
					node = searchNodes[idx + 1] as TableNode;
				}
				else
				{
					node = searchNodes[0] as TableNode;
				}
				tree.ClearSelection();
				tree.SelectedNodes.Add(node);
				node.Focused = true;
				// The focus handling is run directly after the new selection is made, then focus
				// returns to the search box so the user can keep stepping through matches.
				doFocusedNodeChanged();
				comboBoxFind.Focus();
			}
			else
			{
				if (searchNodes.Count > 0)
				{
					TableNode node = searchNodes[0] as TableNode;
					tree.ClearSelection();
					tree.SelectedNodes.Add(node);
					node.Focused = true;
					doFocusedNodeChanged();
					comboBoxFind.Focus();
				}
			}
		}

		/// <summary>
		/// Moves backwards and wraps from index 0 to the last match. With no selected match it
		/// still goes to the first match, not the last.
		/// </summary>
		private void previousSearchResult()
		{
			int idx = indexSearch;
			if (idx > -1)
			{
				TableNode node;
				if (idx != 0)
				{
					node = searchNodes[idx - 1] as TableNode;
				}
				else
				{
					node = searchNodes[searchNodes.Count - 1] as TableNode;
				}
				tree.ClearSelection();
				tree.SelectedNodes.Add(node);
				node.Focused = true;
				doFocusedNodeChanged();
				comboBoxFind.Focus();
			}
			else
			{
				if (searchNodes.Count > 0)
				{
					TableNode node = searchNodes[0] as TableNode;
					tree.ClearSelection();
					tree.SelectedNodes.Add(node);
					node.Focused = true;
					doFocusedNodeChanged();
					comboBoxFind.Focus();
				}
			}
		}

		/// <summary>
		/// Case-insensitive substring search over column 0 of the workbook nodes and their direct
		/// sheet children, in tree order (each workbook, then its sheets). Every hit goes into
		/// searchNodes. When changeSelection is true, only the first hit is selected and focused.
		/// For example, "da" matches both "Data" and "Q1 Data", and the first of these in tree
		/// order is selected. If nothing was selected this way, the previously focused node is
		/// selected again, or else the first row.
		/// </summary>
		private void doSearchTreeList(string searchValue, bool changeSelection)
		{
			// The inner text box is checked as well, because focus may sit in either part of the
			// combo box.
			bool hasFocus = comboBoxFind.Focused || comboBoxFind.InnerTextBox.Focused;
			if (hasFocus)
				comboBoxFind.DontChangeOldTextToRestore = true;

			TableNode oldFocusedNode = tree.FocusedNode;
			tree.HighlightedText = searchValue;
			bool all = true;
			searchNodes.Clear();
			// An empty search value, or an empty tree, leaves searchNodes empty and falls through
			// to restoring the old selection.
			if (((!string.IsNullOrEmpty(searchValue)) & (tree.Nodes.Count > 0)))
			{
				for (int i = 0; i <= tree.Nodes.Count - 1; i++)
				{
					TableNode wbNode = tree.Nodes[i];
					// Column 0 holds the displayed text, so hidden sheets carry " [Hidden]" and a
					// search for "hidden" matches them.
					if (wbNode.GetValue(0).ToString().ToLower().IndexOf(searchValue.ToLower()) > -1)
					{
						if ((all & changeSelection))
						{
							all = false;
							tree.ClearSelection();
							tree.SelectedNodes.Add(wbNode);
							wbNode.Focused = true;	
						}
						searchNodes.Add(wbNode);

					}
					// Only two levels are searched: workbooks and their immediate children.
					for (int j = 0; j <= wbNode.Nodes.Count - 1; j++)
					{
						TableNode node = wbNode.Nodes[j];
						if (node.GetValue(0).ToString().ToLower().IndexOf(searchValue.ToLower()) > -1)
						{
							if ((all & changeSelection))
							{
								all = false;
								tree.ClearSelection();
								tree.SelectedNodes.Add(node);
								node.Focused = true;
							}
							searchNodes.Add(node);
						}
					}
				}
			}

			// all is still true when there was no hit, and also whenever changeSelection was
			// false.
			if (all)
			{
				tree.ClearSelection();
				if (tree.Nodes.Count != 0)
				{
					if (oldFocusedNode != null)
					{
						tree.SelectedNodes.Add(oldFocusedNode);
						oldFocusedNode.Focused = true;
					}
					else
					{
						tree.SelectedNodes.Add(tree.Nodes[0]);
						tree.Nodes[0].Focused = true;
					}
				}
			}

			if (hasFocus)
			{
				comboBoxFind.DontChangeOldTextToRestore = true;
				comboBoxFind.Focus();
			}
		}

		/// <summary>
		/// Keeps at most five history entries, newest first. Text that is already in the list is
		/// neither added nor moved. For example, with five entries, the last one is removed,
		/// leaving four, and then the new text is inserted at position 0, giving five again.
		/// </summary>
		private void saveSearchHistory()
		{
			if ((!string.IsNullOrEmpty(comboBoxFind.Text) & comboBoxFind.Items.IndexOf(comboBoxFind.Text) == -1))
			{
				while (comboBoxFind.Items.Count >= 5)
				{
					comboBoxFind.Items.Remove(comboBoxFind.Items[comboBoxFind.Items.Count - 1]);
				}
				comboBoxFind.Items.Insert(0, comboBoxFind.Text);
			}
		}

		#endregion

		#region other


		/// <summary>
		/// Rescales the toolbar padding for the current DPI and stretches the search box to the
		/// right edge of panelFind. The close button is placed 12 scaled pixels from the bottom
		/// panel's right edge. Vertically, it is centred using buttonClose's height and shifted by
		/// the panel's top padding minus its bottom padding. For example, with a panel height of 40
		/// and a button height of 24, the top is 8 plus that padding difference.
		/// </summary>
		private void changeSizes()
		{
			panelToolbar.Padding = new Padding(DPIUtils.GetDPISize(3, DPI), DPIUtils.GetDPISize(14, DPI), DPIUtils.GetDPISize(3, DPI), DPIUtils.GetDPISize(10, DPI));
			comboBoxFind.Size = new Size(panelFind.ClientRectangle.Width - comboBoxFind.Left, comboBoxFind.Height);
			buttonClosePane.Location = new Point(mainTemplate.BottomPanel.Width - buttonClosePane.Width - DPIUtils.GetDPISize(12, DPI), Convert.ToInt32((mainTemplate.BottomPanel.Height - buttonClose.Height) / 2) + mainTemplate.BottomPanel.Padding.Top - mainTemplate.BottomPanel.Padding.Bottom);
		}

		/// <summary>
		/// Rebuilds the Open menu from Excel's recent files. Each item stores the file path in its
		/// Tag, which onOpenButtonClick opens.
		/// </summary>
		private void updateRecentFiles()
		{
			if (contextMenuOpen != null)
			{
				contextMenuOpen.Items.Clear();
				getRecentFiles(new Action<Microsoft.Office.Interop.Excel.RecentFile>(recentFile =>
				{
					ContextMenuItem contextMenuItem = new ContextMenuItem();
					contextMenuItem.DPI = this.DPI;
					contextMenuItem.DPIFactor = this.DPIFactor;
					contextMenuItem.Text = recentFile.Name;
					contextMenuItem.Tag = recentFile.Path;
					contextMenuItem.ToolTipText = recentFile.Path;
					contextMenuItem.Click += new EventHandler(onOpenButtonClick);
					contextMenuOpen.Items.Add(contextMenuItem);
				}));
			}
		}

		/// <summary>
		/// The up and down buttons appear only when there is search text and at least one match.
		/// The close button needs only the text.
		/// </summary>
		private void updateSearchButtons()
		{
			bool v = !string.IsNullOrEmpty(comboBoxFind.Text);
			buttonCloseSearch.Visible = v;
			buttonUpSearch.Visible = (v && searchNodes != null && searchNodes.Count > 0);
			buttonDownSearch.Visible = (v && searchNodes != null && searchNodes.Count > 0);
		}

		/// <summary>
		/// Walks Excel's 1-based RecentFiles collection and passes each entry to action. The entry
		/// is released right after the call, so action must copy what it needs (as
		/// updateRecentFiles copies Name and Path) and not keep the COM object.
		/// </summary>
		private void getRecentFiles(Action<Microsoft.Office.Interop.Excel.RecentFile> action)
		{
			var recentFiles = excelApp.RecentFiles;
			if (recentFiles != null)
			{
				for (int i = 1; i <= recentFiles.Count; i++)
				{
					var recentFile = recentFiles[i];
					if (recentFile != null)
					{
						if (action != null)
							action(recentFile);
						Marshal.ReleaseComObject(recentFile);
					}
				}
				Marshal.ReleaseComObject(recentFiles);
			}
		}

		#endregion

		#region Base Events

		private void onButtonClosePane_Click(object sender, EventArgs e)
		{
			if (ParentForm != null)
				ParentForm.Close();
		}

		private void onMainTemplate_SizeChanged(object sender, EventArgs e)
		{
			changeSizes();
		}

		/// <summary>
		/// Fills the New menu with .xlt templates, first from a language folder next to the Excel
		/// folder, then from Excel's user templates path. The template folder is built from the
		/// parent of Excel's path plus Templates and the numeric UI language ID, giving
		/// ...\Templates\&lt;ID&gt;\. bAdd is shared by both loops, so a single separator is added
		/// before the first template found in either folder.
		/// </summary>
		private void onLoad(object sender, EventArgs e)
		{
			updateSearchButtons();
			updateRecentFiles();
			string sep = excelApp.PathSeparator;
			
			// get templates from the localized Templates folder next to the Excel folder
			DirectoryInfo di = new DirectoryInfo(excelApp.Path);
			di = di.Parent;
			string templatePath = di.FullName + sep + "Templates" + sep + excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) + sep; // localized
			bool bAdd = false;
			if (Directory.Exists(templatePath))
			{
				DirectoryInfo dinfo = new DirectoryInfo(templatePath);
				FileInfo[] files = dinfo.GetFiles("*.xlt");
				foreach (FileInfo f in files)
				{
					if (!bAdd)
					{
						ContextMenuSeparator cms = new ContextMenuSeparator();
						contextMenuNew.Items.Add(cms);
						bAdd = true;
					}
					ContextMenuItem cmi = new ContextMenuItem();
					cmi.Text = f.Name;
					cmi.Tag = f.FullName;
					cmi.ToolTipText = f.FullName;
					cmi.ImageSprite = DPISprites.Xtemplate;
					cmi.Click += new EventHandler(onOpenButtonClick);
					contextMenuNew.Items.Add(cmi);
				}
			}

			// get templates from user Template folder
			if (Directory.Exists(excelApp.TemplatesPath))
			{
				DirectoryInfo dinfo = new DirectoryInfo(excelApp.TemplatesPath);
				FileInfo[] files = dinfo.GetFiles("*.xlt");
				foreach (FileInfo f in files)
				{
					if (!bAdd)
					{
						ContextMenuSeparator cms = new ContextMenuSeparator();
						contextMenuNew.Items.Add(cms);
						bAdd = true;
					}
					ContextMenuItem cmi = new ContextMenuItem();
					cmi.Text = f.Name;
					cmi.Tag = f.FullName;
					cmi.ToolTipText = f.FullName;
					cmi.ImageSprite = DPISprites.Xtemplate;
					cmi.Click += new EventHandler(onOpenButtonClick);
					contextMenuNew.Items.Add(cmi);
				}
			}
		}

		#endregion

		#region Buttons Events

		/// <summary>
		/// One click handler serves the toolbar buttons and the context-menu items, matching the
		/// sender by reference. A sender that matches nothing is ignored. The menu buttons open
		/// their menus at the button's lower-left corner, converted to screen coordinates.
		/// </summary>
		private void onToolbarButton_Click(object sender, EventArgs e)
		{
			if (((sender == buttonNew) || (sender == contextWorkbook)))
			{
				createNewWorkbook();
			}
			else
			{
				if (sender == buttonNewMenu)
				{
					showNewMenu((sender as Control).PointToScreen(new Point(0, (sender as Control).Height)));
				}
				else
				{
					if (sender == buttonOpen)
					{
						openWorkbook();
					}
					else
					{
						if (sender == buttonOpenMenu)
						{
							showOpenMenu((sender as Control).PointToScreen(new Point(0, (sender as Control).Height)));
						}
						else
						{
							if (sender == buttonSave)
							{
								save();
							}
							else
							{
								if (sender == buttonSaveMenu)
								{
									showSaveMenu((sender as Control).PointToScreen(new Point(0, (sender as Control).Height)));
								}
								else
								{
									if (((sender == buttonRename) || (sender == contextRename)))
									{
										// handle mass rename
										if (sender == contextRename)
										{
											// A non-null Tag on the rename control switches to
											// massRename with that Tag. A null Tag renames a
											// single item.
											if (contextRename.Tag == null)
												rename();
											else
												massRename(contextRename.Tag);
										}
										else
										{
											if (buttonRename.Tag == null)
												rename();
											else
												massRename(buttonRename.Tag);
										}
									}
									else
									{
										if (((sender == buttonClose) || (sender == contextClose)))
										{
											closeWorkbooks();
										}
										else
										{
											if (((sender == buttonRemoveSheet) || (sender == contextRemoveSheet)))
											{
												deleteWorksheets();
											}
											else
											{
												if (((sender == buttonSortAZ) || (sender == contextSortAZ)))
												{
													sortAZ();
												}
												else
												{
													if (((sender == buttonSortZA) || (sender == contextSortZA)))
													{
														sortZA();
													}
													else
													{
														if (sender == contextWorksheet)
														{
															createNewDocument(Operation.NewWorksheet);
														}
														else
														{
															if (sender == contextChart)
															{
																createNewDocument(Operation.NewChart);
															}
															else
															{
																if (sender == contextMacros)
																{
																	createNewDocument(Operation.NewMacros);
																}
																else
																{
																	if (sender == contextMacrosSheet)
																	{
																		createNewDocument(Operation.NewMacrosSheet);
																	}
																	else
																	{
																		if (sender == contextDialogBox)
																		{
																			createNewDocument(Operation.NewDialogBox);
																		}
																		else
																		{
																			if (sender == contextSaveAs)
																			{
																				saveAs();
																			}
																			else
																			{
																				if (sender == contextPageSetup)
																				{
																					pageSetup();
																				}
																				else
																				{
																					if (sender == contextPrint)
																					{
																						print();
																					}
																					else
																					{
																						if (sender == contextCollapse)
																						{
																							collapse();
																						}
																						else
																						{
																							if (sender == contextExpand)
																							{
																								expand();
																							}
																							else
																							{
																								if (sender == contextUnhide)
																								{
																									unhide();
																								}
																								else
																								{
																									if (sender == contextHide)
																									{
																										hide();
																									}
																									else
																									{
																										if (sender == contextVeryHidden)
																										{
																											veryHidden();
																										}
																										else
																										{
																											if (sender == contextExport)
																											{
																												export();
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}



		/// <summary>
		/// Shared by the recent-file and template menu items, whose Tag holds the full file path.
		/// </summary>
		private void onOpenButtonClick(object sender, EventArgs e)
		{
			openWorkbook((sender as ContextMenuItem).Tag.ToString());
		}


		/// <summary>
		/// Three separate checks, each of which calls the action that matches the clicked button.
		/// </summary>
		private void onButtonSearch_Click(object sender, EventArgs e)
		{
			if (sender == buttonDownSearch)
				nextSearchResult();
			if (sender == buttonUpSearch)
				previousSearchResult();
			if (sender == buttonCloseSearch)
				closeSearch();
		}

		/// <summary>
		/// The search runs on every keystroke with the incoming text, and the search buttons are
		/// then updated to match.
		/// </summary>
		private void onComboBoxFind_TextChanging(object sender, TextChangingEventArgs e)
		{
			doSearchTreeList(e.NewText, true);
			updateSearchButtons();
		}

		private void onComboBoxFind_Leave(object sender, EventArgs e)
		{
			saveSearchHistory();
		}

		/// <summary>
		/// Pressing Enter saves the search history, in the same way as leaving the box does.
		/// </summary>
		private void onComboBoxFind_KeyPress(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar == '\n') | (e.KeyChar == '\r'))
				saveSearchHistory();
		}

		/// <summary>
		/// raiseFocusedChanged lets other code change the focused node without running the focus
		/// handling.
		/// </summary>
		private void onTree_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
		{
			if (raiseFocusedChanged == false)
				return;
			doFocusedNodeChanged();
		}

		/// <summary>
		/// Greys nodes that are tagged hidden or very hidden, a workbook tagged wbHidden, and its
		/// sheets. Focused nodes use LightGray when appVersion is 14 or lower. Selected and
		/// unselected nodes get the same colours. When the tree does not have focus, the focused
		/// row gets an explicit background. The grey is then applied again, because setting that
		/// background also replaces the text colour.
		/// </summary>
		private void onTree_CustomDrawNodeCell(object sender, TableDrawNodeEventArgs e)
		{
			if ((((e.Node.Tag == hidden) | (e.Node.Tag == hiddenVery)) | (e.Node.Tag == wbHidden)) | ((e.Node.ParentNode != null) && (e.Node.ParentNode.Tag == wbHidden)))
			{
				if (e.Node.Selected)
				{
					if (e.Node.Focused)
					{
						if ((int)ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion <= 14)
						{
							e.Style.ChangeForeColor(Color.LightGray);
						}
						else
						{
							e.Style.ChangeForeColor(Color.Gray);
						}
					}
					else
					{
						e.Style.ChangeForeColor(Color.Gray);
					}
				}
				else
				{
					if (e.Node.Focused)
					{
						if ((int)ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion <= 14)
						{
							e.Style.ChangeForeColor(Color.LightGray);
						}
						else
						{
							e.Style.ChangeForeColor(Color.Gray);
						}
					}
					else
					{
						e.Style.ChangeForeColor(Color.Gray);
					}
				}
			}


			// changing color because otherwise color will be hard to distinguish since we see grey'ish color for hidden items
			if (!tree.Focused)
			{
				if (e.Node.Focused)
				{
					if ((int)ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion > 14)
					{
						e.Style.ChangeBackColor(Color.FromArgb(235, 235, 235));
						e.Style.ChangeForeColor(Color.Empty);
					}
					else
					{
						e.Style.ChangeBackColor(Color.FromArgb(157, 195, 234));
						e.Style.ChangeForeColor(Color.Black);
					}
					if (e.Node.Tag == hidden | e.Node.Tag == hiddenVery | (e.Node.Tag == wbHidden | ((e.Node.ParentNode != null) && (e.Node.ParentNode.Tag == wbHidden))))
						e.Style.ChangeForeColor(Color.Gray);
				}
			}
		}

		/// <summary>
		/// Blocks in-place editing for nodes that belong to a read-only workbook. Otherwise it
		/// disables the toolbar and limits the length to 31 characters for sheet names (Level 1)
		/// and 255 for workbook names. It also turns off the parent form's KeyPreview so the form
		/// does not see keys before the editor. The node's icon is saved in nodeImage and replaced
		/// with the rename icon.
		/// </summary>
		private void onTree_BeforeEditorShown(object sender, TableEditorEventArgs e)
		{
			editNode = e.Node;
			if (editNode == null)
				return;
			bool block = true;
			// checking either it is readonly WB
			if (e.Node.Level == 0)
				block = isReadonlyWorkbookNode(e.Node);
			else
				block = isReadonlyWorkbookNode(e.Node.ParentNode);
			// Setting e.Cancel to true stops the editor from opening for read-only workbooks.
			e.Cancel = block;

			if (block)
				return;
			// for fix T1657 - we are not able to detect when renaming cell is open first time -
			// DB_BeforeEditorShown only occur on second time
			EnableToolbarPanel(false);

			nodeImage = editNode.ImageSprite;
			if (e.EditControl is ObroVik.AddIns.AdxControls.TextBox)
				(e.EditControl as ObroVik.AddIns.AdxControls.TextBox).MaxLength = ((editNode.Level == 1) ? 31 : 255);

			if (this.Parent is WBManagerForm)
				((this.Parent as WBManagerForm)).KeyPreview = false;

			editNode.ImageSprite = AddinDPISprites.Rename;

		}

		/// <summary>
		/// Undoes what the editor setup changed: it enables the toolbar again, turns KeyPreview
		/// back on, and restores the node icon kept in nodeImage.
		/// </summary>
		private void onTree_AfterEditorHide(object sender, EventArgs e)
		{
			// for fix T1657 - we are not able to detect when renaming cell is open first time -
			// DB_BeforeEditorShown only occur on second time
			EnableToolbarPanel(true);
			if (this.Parent is WBManagerForm)
				((this.Parent as WBManagerForm)).KeyPreview = true;

			// perform check here in case renaming did not happened.
			if (editNode == null)
				return;

			editNode.ImageSprite = nodeImage;
		}

		#endregion


		/// <summary>
		/// Builds a full path for newFileName in the folder of CurrentFullName. A local folder is
		/// simply combined with the name. For a path starting with "http", the part after
		/// "\Documents" is placed under the folder given by OneDriveCommercial, OneDriveConsumer or
		/// OneDrive, taken in that order. For example, "...\Documents\Reports" with "a.xlsx"
		/// becomes "&lt;folder&gt;\Reports\a.xlsx". It returns an empty string if there is no
		/// folder, no "\Documents" part, or none of those variables is set.
		/// </summary>
		private string GetNewFileName(string CurrentFullName, string newFileName)
		{
			// This code try to retrieve path from the original file, because most likely result file (if its saved) will be in the same path
			// in case of cloud file - to different place.
			string path = Path.GetDirectoryName(CurrentFullName);
			string newFullName = string.Empty;
			if (!string.IsNullOrEmpty(path)) // new file name might be in this file path
			{
				if (path.StartsWith("http"))
				{
					int posOneDrive = path.IndexOf("\\Documents");
					if (posOneDrive > 0)
					{
						string part2 = path.Remove(0, posOneDrive + "\\Documents".Length);
						if (part2.StartsWith("\\"))
							part2 = part2.Remove(0, 1);

						// get OneDrive
						var sPath = Environment.GetEnvironmentVariable("OneDriveCommercial");
						if (string.IsNullOrEmpty(sPath))
							sPath = Environment.GetEnvironmentVariable("OneDriveConsumer");
						if (string.IsNullOrEmpty(sPath))
							sPath = Environment.GetEnvironmentVariable("OneDrive");

						if (!string.IsNullOrEmpty(sPath))
						{
							newFullName = Path.Combine(sPath, (part2.Length > 0 ? part2 + "\\" + newFileName : newFileName));
						}

					}
				}
				else
					newFullName = Path.Combine(path, newFileName);


			}
			return newFullName;
		}
	}
}
