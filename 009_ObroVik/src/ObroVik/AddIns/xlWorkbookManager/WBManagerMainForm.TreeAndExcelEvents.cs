/*
 * Handles the workbook tree's edit, keyboard, mouse and drag events, and Excel's application
 * events, for the workbook manager control. Renaming a root node saves its workbook under the new
 * name in the same location, renaming a child node renames the sheet, and a drop copies or moves
 * sheets through doCopyMove. Most Excel handlers return early while closeExcelEvent is set or the
 * control is hidden. Otherwise they rebuild the tree with GetAppContentsAsync when
 * isContentChanged reports a difference, or just reselect the active workbook node. The dosort
 * flag, held during a drop, keeps the activation handlers from reloading the tree mid-operation.
 */
using ObroVik.AddIns.xlWorkbookManager.Localization;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XL.Controls;
using ObroVik.AddIns.Common;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlWorkbookManager {
    partial class WBManagerMainForm : UserControl {

        /// <summary>
        /// Validates an in-place edit and applies it to Excel: level 0 nodes are workbooks and
        /// level 1 nodes are sheets. Setting e.Cancel rejects the edit, so the node keeps its old
        /// text.
        /// </summary>
        private void onTree_NodeValueChanging( object sender, TableValueChangingEventArgs e ) {
            // These are declared outside the try so the finally block can release whichever COM
            // objects were actually obtained before a return or exception.
            excel.Workbooks excelAppWorkbooks = null;
            excel._Workbook connectedWorkbook = null;
            excel.Sheets sheets = null;
            object currentSheet = null;
            try {
                excelAppWorkbooks = this.excelApp.Workbooks;
                if ( excelAppWorkbooks == null ) {
                    e.Cancel = true;
                    return;
                }
                // Null values become empty strings so the comparisons and Trim calls below cannot
                // throw.
                var oldValue = e.OldValue == null ? string.Empty : e.OldValue.ToString();
                var newValue = e.NewValue == null ? string.Empty : e.NewValue.ToString();
                string tempFile = string.Empty;

                switch ( e.Node.Level ) {
                case 0:
                    string docName = getWorkbookNameFromNodeTitle( oldValue );
                    // The edit is accepted only when the name really changes and is not blank;
                    // anything else is cancelled in the else branch.
                    if ( docName != newValue && newValue != null && newValue.Trim() != string.Empty ) {
                        try {
                            connectedWorkbook = excelAppWorkbooks.get_Item( docName );
                            tempFile = connectedWorkbook.FullName;
                            
                            string path = string.Empty;
                            // A FullName starting with http is a web location, so the parent is
                            // found by cutting everything from the last slash onward rather than
                            // with Path.GetDirectoryName.
                            if ( tempFile.StartsWith( "http" ) ) {
                                path = tempFile.Remove( tempFile.LastIndexOf( "/" ), tempFile.Length - tempFile.LastIndexOf( "/" ) );
                            } else {
                                path = Path.GetDirectoryName( connectedWorkbook.FullName );
                            }

                            // Defaults to true and is only read on version 16 or later, so the
                            // value captured here can be put back after SaveAs.
                            bool lastAutoSaveOn = true;

                            if ( (int)adxExcelUtils.Application.appVersion >= 16 ) {
                                lastAutoSaveOn = adxWorkbookUtils.GetAutoSaveOn( connectedWorkbook as excel.Workbook );
                            }

                            if ( newValue == null || newValue.Trim() == string.Empty ) {
                                newValue = docName;
                            }
                            // The new name is placed beside the old file: web locations are joined
                            // with a slash, local ones with Path.Combine, so Report.xlsx in folder
                            // C:\Data becomes C:\Data\Report.xlsx.
                            if ( !string.IsNullOrEmpty( path ) ) {
                                if ( tempFile.StartsWith( "http" ) ) {
                                    newValue = path + "/" + newValue;
                                } else {
                                    newValue = Path.Combine( path, newValue );
                                }
                            }

                            // Saves under the new name with access mode unchanged, conflicts left
                            // to the user and AddToMru true; other arguments are passed as
                            // Missing.Value.
                            connectedWorkbook.SaveAs(
                                   newValue,
                                   Missing.Value,
                                   Missing.Value,
                                   Missing.Value,
                                   Missing.Value,
                                   Missing.Value,
                                   excel.XlSaveAsAccessMode.xlNoChange,
                                   excel.XlSaveConflictResolution.xlUserResolution,
                                   true,
                                   Missing.Value,
                                   Missing.Value,
                                   Missing.Value );

                            if ( (int)adxExcelUtils.Application.appVersion >= 16 ) {
                                adxWorkbookUtils.SetAutoSaveOn( connectedWorkbook as excel.Workbook, lastAutoSaveOn );
                            }

                            // Sends the bring-to-front message to the forms manager with this
                            // control's handle once the save has finished.
                            AdxHelper.FormsManager.Notify( new IntPtr( (Int32)adxMessages.adxMSG_BRING_TO_FRONT ), Handle );
                            // The old file is deleted only when both files exist on disk and the
                            // paths differ ignoring case, turning the save into a rename.
                            // File.Exists is false for web paths, so those are never deleted here.
                            if ( File.Exists( newValue ) && File.Exists( tempFile ) && !string.Equals( newValue, tempFile, StringComparison.OrdinalIgnoreCase ) ) {
                                File.Delete( tempFile );
                            }
                        } catch ( COMException exc ) {
                            // Only COMException is caught in this branch; the edit is cancelled
                            // and the node keeps its old title.
                            AddinManager.Logger.AddException( "onTree_NodeValueChanging()", exc );
                            e.Cancel = true;
                        }
                    } else {
                        e.Cancel = true;
                    }
                    break;
                case 1:
                    // The old node text is turned into a sheet name with getSheetNameFromName
                    // before comparing it with the new value and looking up the sheet.
                    string sheetName = getSheetNameFromName( oldValue );
                    if ( sheetName != newValue && newValue != null && newValue.Trim() != string.Empty ) {
                        try {
                            // The sheet belongs to the workbook of the parent root node.
                            connectedWorkbook = getWorkbookFromNode( e.Node.ParentNode );
                            // Names longer than 32 characters are cut to their first 31; a
                            // 40-character name loses 9 characters, while a name of exactly 32 is
                            // passed unchanged.
                            if ( newValue.Length > 32 ) {
                                newValue = newValue.Remove( 31, newValue.Length - 31 );
                            }
                            sheets = connectedWorkbook.Sheets;
                            // The item may be a worksheet or another sheet type, so the Name
                            // property is set and read through late binding instead of a typed
                            // interface.
                            currentSheet = sheets.get_Item( sheetName );

                            currentSheet.GetType().InvokeMember("Name",
                                BindingFlags.SetProperty, null, currentSheet, new object[] { newValue });

                            // Reads the name back so the node shows the name Excel actually
                            // stored.
                            newValue = (string)currentSheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, currentSheet, null);
                            // hidden and hiddenVery are compared by reference as tag markers, and
                            // the matching suffix is appended again so a hidden sheet keeps its
                            // label after a rename.
                            if ( e.Node.Tag == hidden || e.Node.Tag == hiddenVery ) {
                                if ( e.Node.Tag == hidden ) {
                                    e.NewValue = newValue + " [Hidden]";
                                } else {
                                    e.NewValue = newValue + " [VeryHidden]";
                                }
                            } else {
                                e.NewValue = newValue;
                            }

                            AdxHelper.FormsManager.Notify( new IntPtr( (Int32)adxMessages.adxMSG_BRING_TO_FRONT ), IntPtr.Zero );
                        } catch ( Exception exc ) {
                            AddinManager.Logger.AddException( "onTree_NodeValueChanging()", exc );
                            e.Cancel = true;
                        }
                    } else {
                        e.Cancel = true;
                    }
                    break;
                }
            } finally {
                // COM objects are released in the reverse order of acquisition, sheet first and
                // application collection last.
                if ( currentSheet != null ) {
                    Marshal.ReleaseComObject( currentSheet );
                }
                if ( sheets != null ) {
                    Marshal.ReleaseComObject( sheets );
                }
                if ( connectedWorkbook != null ) {
                    Marshal.ReleaseComObject( connectedWorkbook );
                }
                if ( excelAppWorkbooks != null ) {
                    Marshal.ReleaseComObject( excelAppWorkbooks );
                }
            }
        }

        /// <summary>
        /// Toolbar button states depend on the current selection, so they are recalculated on every
        /// selection change and mouse press.
        /// </summary>
        private void onTree_SelectionChanged( object sender, TableSelectionChangedEventArgs e ) {
            RefreshToolbarButtons();
        }

        private void onTree_MouseDown( object sender, MouseEventArgs e ) {
            RefreshToolbarButtons();
        }

        private void onTree_KeyDown( object sender, KeyEventArgs e ) {
            // Key code and modifiers are combined into one value comparable with ShortcutKeys; the
            // modifier flags are separate bits, so Ctrl+N gives Keys.N plus Keys.Control.
            int shortcut = (int)e.KeyCode;

            if ( e.Control ) {
                shortcut += (int)Keys.Control;
            }

            if ( e.Alt ) {
                shortcut += (int)Keys.Alt;
            }

            if ( e.Shift ) {
                shortcut += (int)Keys.Shift;
            }

            // The sheet-removal shortcut closes workbooks when the first selected node is a root
            // node and deletes sheets otherwise; this test must come before the next one or
            // workbooks would never be closed.
            if ( contextClose.Enabled && shortcut == (int)contextRemoveSheet.ShortcutKeys && tree.SelectedNodes != null && tree.SelectedNodes.Count > 0 && tree.SelectedNodes[ 0 ].Level == 0 ) {
                closeWorkbooks();
            } else if ( contextRemoveSheet.Enabled && shortcut == (int)contextRemoveSheet.ShortcutKeys ) {
                deleteWorksheets();
            } else if ( shortcut == (int)contextWorkbook.ShortcutKeys ) {
                createNewWorkbook();
            } else if ( shortcut == (int)contextWorksheet.ShortcutKeys ) {
                createNewDocument( Operation.NewWorksheet );
            } else if ( shortcut == (int)contextPrint.ShortcutKeys ) {
                print();
            } else if ( e.KeyCode == Keys.O && e.Control ) {
                openWorkbook();
            }

            // Focus is pulled back to the tree after any key except F2.
            if ( !this.tree.Focused && e.KeyCode != Keys.F2 ) {
                this.tree.Focus();
            }

            // Ctrl+F clears the previous search results and moves focus to the find box.
            int shortcutToFind = (int)Keys.Control;
            shortcutToFind += (int)Keys.F;

            if ( shortcut == shortcutToFind ) {
                searchNodes.Clear();
                this.comboBoxFind.Focus();
            }
        }

        private void onTree_KeyUp( object sender, KeyEventArgs e ) {
            // Navigation keys move the focused node, so the focus-change handling runs after the
            // key is released.
            switch ( e.KeyCode ) {
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                    doFocusedNodeChanged();
                    this.tree.Focus();
                    break;
            }

            // PageUp and PageDown count as navigation only without Ctrl.
            if ( !e.Control ) {
                if ( e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown ) {
                    doFocusedNodeChanged();
                    this.tree.Focus();
                }
            }
        }

        private void onTree_NodeRightClick( object sender, TableNodeClickEventArgs e ) {
            // The clicked node is focused first so the context menu commands act on it; the menu
            // gets the control's DPI values before it is shown.
            if ( !e.Node.Focused ) {
                e.Node.Focused = true;
            }

            this.contextMenuTree.DPI = this.DPI;
            this.contextMenuTree.DPIFactor = this.DPIFactor;
            this.contextMenuTree.Show( e.Location );

            this.contextMenuTree.Focus();
        }

        private void onTree_NodesDragDrop( object sender, TableNodesDragDropEventArgs e ) {
            // Moving every sheet of a workbook would leave it empty, so such a move is refused; a
            // copy is still allowed.
            if ( e.Nodes.Count == e.FirstNode.ParentNode.Nodes.Count && !e.Copy ) {
                e.Cancel = true;
                return;
            }

            // dosort stays true for the whole drop so the sheet and workbook activation events
            // raised by copying or moving do not reload the tree.
            dosort = true;

            TableNode currentSourceNode = null;
            TableNode currentTargetNode = e.TargetNode;
            excel.Workbooks excelAppWorkbooks = null;
            try {
                excelAppWorkbooks = this.excelApp.Workbooks;
                if ( excelAppWorkbooks == null ) {
                    return;
                }
                var sourceNodes = e.Nodes;
                for ( var i = 0; i < sourceNodes.Count; i++ ) {
                    currentSourceNode = sourceNodes[ i ];

                    try {
                        // A sheet is handled on its own only when its workbook node is not
                        // selected; a selected workbook node is handled below by processing all of
                        // its children, so no sheet is processed twice.
                        if ( currentSourceNode != null && currentSourceNode.Level == 1 && !currentSourceNode.ParentNode.Selected ) {
                            doCopyMove( e, currentSourceNode, currentTargetNode, excelAppWorkbooks );
                        }

                        if ( currentSourceNode != null && currentSourceNode.Level == 0 ) {
                            foreach ( TableNode childSourceNode in currentSourceNode.Nodes ) {
                                if ( childSourceNode != null ) {
                                    doCopyMove( e, childSourceNode, currentTargetNode, excelAppWorkbooks );
                                }
                            }
                        }
                    } catch ( Exception exc ) {
                        AddinManager.Logger.AddException( "onTree_NodesDragDrop()", exc );
                        Messages.ShowWarning( getMessageOwner(), AddinImages.workbook_manager_all_16_64, ( exc.InnerException ?? exc ).Message, strings.ProductNameShort );
                    }
                }
            } finally {
                // Runs even on early return: the tree is rebuilt, dosort is cleared and the
                // Workbooks collection is released.
                GetAppContentsAsync();

                this.dosort = false;
                if ( excelAppWorkbooks != null ) {
                    Marshal.ReleaseComObject( excelAppWorkbooks );
                    excelAppWorkbooks = null;
                }
            }
            this.tree.Focus();
        }

        private void onTree_NodesDragOver( object sender, TableNodesDragDropEventArgs e ) {
            // Sheets may be dropped only before or after another sheet, and workbooks only receive
            // drops inside them.
            if ( e.TargetNode.Level > 0 && e.Position == DragPosition.Inside ) {
                e.Cancel = true;
                return;
            }
            if( e.TargetNode.Level == 0 && e.Position != DragPosition.Inside) {
                e.Cancel = true;
                return;
            }
            // Same rule as in the drop handler: moving all sheets out of a workbook is refused.
            if ( e.Nodes.Count == e.FirstNode.ParentNode.Nodes.Count && !e.Copy ) {
                e.Cancel = true;
                return;
            }
        }

        private void onTree_NodesDragInto( object sender, TableNodesDragIntoEventArgs e ) {
        }

        private void onTree_NodesDragStart( object sender, TableNodesDragDropEventArgs e ) {
            // Workbook nodes cannot be dragged; only sheet nodes start a drag.
            if ( e.FirstNode.Level == 0 ) {
                e.Cancel = true;
                return;
            }

            if ( e.Nodes.Count == e.FirstNode.ParentNode.Nodes.Count && !e.Copy ) {
                e.Cancel = true;
                return;
            }
        }

        private void onApplication_NewWorkbook( object sender, object hostObj ) {            
            if ( this.closeExcelEvent )
                return;
            
            // The new workbook is passed so the rebuilt tree can take it into account.
            GetAppContentsAsync( hostObj as excel.Workbook );
        }

        private void onApplication_ProtectedViewWindowActivate( object sender, object protectedViewWindow ) {
            if ( closeExcelEvent ) {
                return;
            }
            excel.Workbooks workbooks = null;
            try {
                workbooks = this.ExcelApp.Workbooks;
                // The notice is shown only when workbooks are open and only on versions up to 14;
                // later versions return at once.
                if ( workbooks.Count != 0 ) {
                    if ( (int)adxExcelUtils.Application.appVersion > 14 ) {
                        return;
                    }

                    if ( !this.maintenanceItemVisible && this.Visible ) {
                        maintenanceItemVisible = true;
                    }

                    Messages.ShowInformation( getMessageOwner(), AddinImages.workbook_manager_all_16_64, messages.msgProtectViewModeCloseForm, strings.ProductNameShort, "" );
                }
            } finally {
                // Released in finally, including on the early return above.
                if ( workbooks != null ) {
                    Marshal.ReleaseComObject( workbooks );
                }
                workbooks = null;
            }
        }

        private void onApplication_SheetActivate( object sh ) {
            if ( closeExcelEvent ) {
                return;
            }
            // Ignored while sorting, during a drop, or while the control is hidden.
            if ( this.sorting ) {
                return;
            }
            if ( dosort || !this.Visible ) {
                return;
            }

            if ( isContentChanged() ) {
                GetAppContentsAsync();
            } else {
                selectActiveWorkbookNode();
            }
        }

        private void onApplication_WorkbookNewSheet( excel.Workbook workbook, object sheet ) {
            if ( closeExcelEvent ) {
                return;
            }

            // Only Excel 4 macro sheets are handled; after the refresh the new sheet's node is
            // searched for under its workbook and focused if found.
            if ( sheet is excel._Worksheet ) {
                if ( (sheet as excel._Worksheet).Type == excel.XlSheetType.xlExcel4IntlMacroSheet
                    || (sheet as excel._Worksheet).Type == excel.XlSheetType.xlExcel4MacroSheet ) {
                    if ( this.Visible == false ) {
                        return;
                    }
                    GetAppContentsAsync();

                    string newDocName;
                    string newSheetName;
                    TableNode rootNode;

                    if ( workbook != null ) {
                        newDocName = getNodeTitleFromWorkbook( workbook );
                        rootNode = tree.FindNode( tableColumnContent, newDocName );

                        if ( rootNode != null ) {
                            // The name is read through late binding, as in the rename handler.
                            newSheetName = (string)sheet.GetType().InvokeMember( "Name", BindingFlags.GetProperty, null, sheet, null );

                            TableNode node = null;
                            foreach ( TableNode n in rootNode.Nodes ) {
                                if ( getSheetNameFromNode( n ) == newSheetName ) {
                                    node = n;
                                    break;
                                }
                            }

                            if ( node != null ) {
                                tree.FocusedNode = node;
                            }
                        }
                    }
                }
            }
        }

        private void onApplication_WorkbookAfterSave( object sender, object workbook, Boolean success ) {
            if ( closeExcelEvent ) {
                return;
            }
            // The tree is rebuilt only after a successful save while visible, but the recent files
            // list is updated in every case.
            if ( workbook != null & success && this.Visible ) {
                GetAppContentsAsync();
            }
            updateRecentFiles();
        }

        private void onApplication_WorkbookDeactivate(excel.Workbook wb) {
            if ( closeExcelEvent ) {
                return;
            }
            // The workbook's name is stored in nameDeleteWorkbook before the visibility and dosort
            // checks, so it is recorded even when no refresh follows.
            this.nameDeleteWorkbook = wb.Name;

            if ( this.Visible == false || dosort ) {
                return;
            }

            GetAppContentsAsync( wb );
            RefreshToolbarButtons();
        }

        private void onApplication_WorkbookClose( object sender ) {
            if ( this.closeExcelEvent ) {
                return;
            }
            if ( this.ExcelApp == null ) {
                return;
            }
            excel.Workbooks workbooks = null;
            try {
                workbooks = this.ExcelApp.Workbooks;
                // On versions above 14 closing the last workbook closes a WBManagerForm host; on
                // older versions a WBManagerTaskPane host is hidden instead. A hidden control
                // returns from inside the try, skipping the update below.
                if ( (int)adxExcelUtils.Application.appVersion > 14 ) {
                    if ( !this.Visible ) {
                        return;
                    }
                    if ( workbooks.Count == 0 && this.Parent is WBManagerForm ) {
                        ( this.Parent as WBManagerForm ).Close();
                    }


                } else {
                    if ( !this.Visible ) {
                        return;
                    }
                    if ( workbooks.Count == 0 && this.Parent is WBManagerTaskPane ) {
                        this.Parent.Visible = false;
                    }
                }
            } finally {
                if ( workbooks != null ) {
                    Marshal.ReleaseComObject( workbooks );
                }
                workbooks = null;
            }
            // TryUpdateContent runs only when the tree exists, and the recent files list is
            // refreshed after it.
            if ( this.tree != null ) {
                TryUpdateContent();
            }
            updateRecentFiles();
        }

        private void onApplication_WorkbookRefresh( object sender ) {
            if ( this.closeExcelEvent ) {
                return;
            }
            if ( this.ExcelApp == null ) {
                return;
            }
            // Exceptions during the refresh are logged instead of being raised from the event
            // handler.
            try {
                if ( this.Visible == false ) {
                    return;
                }
                if ( tree != null ) {
                    if ( isContentChanged() ) {
                        GetAppContentsAsync();
                    } else {
                        selectActiveWorkbookNode();
                    }
                }
            } catch ( Exception e ) {
                AddinManager.Logger.AddException( "onApplication_WorkbookRefresh()", e );
            }
        }

        private void onApplication_WorkbookBeforeClose( excel.Workbook workbook, ref bool Cancel ) {
            if ( this.closeExcelEvent ) {
                return;
            }
            // Records the closing workbook's name, and on versions above 14 saves the host form's
            // settings before it closes.
            this.nameDeleteWorkbook = workbook.Name;
            if ( (int)adxExcelUtils.Application.appVersion > 14 && this.Parent is WBManagerForm ) {
                ( this.Parent as WBManagerForm ).SaveSetings();
            }
        }

        private void onApplication_WorkbookActivate(excel.Workbook workbook) {
            if ( this.closeExcelEvent ) {
                return;
            }
            // Skipped while hidden or during a drop, matching the deactivate handler.
            if ( this.Visible == false || dosort ) {
                return;
            }

            if ( isContentChanged() ) {
                GetAppContentsAsync( workbook );
            } else {
                selectActiveWorkbookNode();
            }
            RefreshToolbarButtons();
        }

        private void onApplication_WorkbookOpen( excel.Workbook workbook ) {
            if ( this.closeExcelEvent ) {
                return;
            }
            // Activates the parent form when one exists, then rebuilds the tree with the opened
            // workbook and updates the recent files list.
            if ( this.ParentForm != null ) {
                this.ParentForm.Activate();
            }
            GetAppContentsAsync( workbook );
            updateRecentFiles();
        }

        protected override void Dispose( bool disposing ) {
            // Disposes the designer components container only when called from Dispose, not from a
            // finalizer.
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
