/*
 * Scans the workbook shown with this Excel task pane for external links, lists them in a two-level
 * tree, and lets the user filter them, jump to them, open their sources and point selected ones at
 * another folder, workbook or sheet. A Find click runs doClick, which has ProgressForm execute
 * showAllLinks. That method fills linkSources from Excel's list of linked workbooks, has
 * fillHyperlinks and showLinks add LinkItem objects to references, and has fillTreeListFindLinks
 * build one root per sheet with one child per link. Each child node's Tag is its link's index in
 * references, so lookups, drawing and edits all depend on the list and the tree being rebuilt
 * together. Context-menu edits run a change method that marks nodes through updateLinkItems, and
 * updateSelectedNodes then applies the changes to the workbook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Main;
using ObroVik.AddIns.Styles;
using ObroVik.NativeMethods;
using ObroVik.XL;
using AdxHelper;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.xlFindBrokenLinks;
using ObroVik.AddIns.Templates;
using AddIns.Templates.Statistic;
using ui = ObroVik.AddIns.xlFindBrokenLinks.Localization.ui;
using msg = ObroVik.AddIns.xlFindBrokenLinks.Localization.messages;
using t = ObroVik.AddIns.xlFindBrokenLinks.Localization.strings;

namespace ObroVik.AddIns.xlFindBrokenLinks {
    [ComVisible(false)]
    internal class ADXExcelTaskPane1 : ADXExcelTaskPane, ICommonTaskPane {
        /// <summary>
        /// Created on first use by setActiveControlAsync and then reused to post the delayed focus
        /// callback.
        /// </summary>
        private AsyncDispatcher asyncDispatcher;
        /// <summary>
        /// Scaled once to the pane's DPI in the constructor.
        /// </summary>
        private int treeIndent = 24;
        /// <summary>
        /// Unscaled gap in pixels between the Find button and the right edge of the top panel;
        /// changeSizes scales it to the current DPI.
        /// </summary>
        private int rightIndent = 13;
        private CustomHook wndProcHook;
        /// <summary>
        /// Splitting a formula on this token and subtracting one counts its quoted external sheet
        /// references. For example, ='C:\[a.xlsx]S'!A1+'C:\[b.xlsx]T'!B2 splits into three pieces,
        /// giving 2, so each LinkItem from that formula is flagged as one of several.
        /// </summary>
        string[] separatingChars = new string[] { "'!" };
        /// <summary>
        /// Scratch result of findCellAddress. The parse methods read Address and PositionEnd right
        /// after each call, before the next call overwrites them.
        /// </summary>
        private CellAddress cellAddress;
        /// <summary>
        /// Rebuilt by each scan, with one entry per non-empty linked workbook name that Excel
        /// reports. LinkFind records whether any formula matched the entry.
        /// </summary>
        private LinkSources linkSources;
        /// <summary>
        /// Host window handle the pane was last shown for. Zero means none;
        /// on_ADXBeforeTaskPaneShow keeps the pane visible while it is set.
        /// </summary>
        private IntPtr shownForHost = IntPtr.Zero;
        /// <summary>
        /// Tick counts taken at the start and end of showAllLinks.
        /// </summary>
        private uint tickStop;
        private int tickStart;
        /// <summary>
        /// Read when the context menu closes. Open Source clears it so that the tree does not take
        /// focus back.
        /// </summary>
        private bool returnFocusToTree = true;
        /// <summary>
        /// Starts as the identity matrix. DrawNode sets Matrix33, the alpha scale, to 0.33, so
        /// icons of NotSupported links are drawn at a third of their opacity.
        /// </summary>
        private ColorMatrix clMatrix = new ColorMatrix();
        /// <summary>
        /// Raw array returned by Workbook.LinkSources for the current scan. fillLinkSources reads
        /// it at indices 1 through Length.
        /// </summary>
        private Array linkSourcesObj;
        /// <summary>
        /// All links found by the last scan. Each tree child carries its index here in Tag, and
        /// every handler indexes this list with that Tag, so the list must not be reordered or
        /// cleared while the tree still holds nodes. showAllLinks clears both together.
        /// </summary>
        private List<LinkItem> references = new List<LinkItem>(100);

        /// <summary>
        /// Host application from the add-in manager. The "as" cast gives null if the host object is
        /// not an _Application.
        /// </summary>
        internal _Application ExcelApp {
            get {
                return AddinManager.Getinstance().Module.HostApplication as _Application;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because applyLanguage, resetDPI and registryLoad all
        /// touch the controls it creates. The template stays hidden until OnShown, and the
        /// link-type combo is filled with four entries, with index 0 (all types) preselected. The
        /// finally block restores the cursor even if setup throws.
        /// </summary>
        public ADXExcelTaskPane1() {
            Cursor.Current = Cursors.WaitCursor;
            try {
                InitializeComponent();
                applyLanguage();
                resetDPI();
                this.treeButton = new ObroVik.AddIns.AdxControls.Button();
                this.treeButton.ImageSprite = DPISprites.Dots3;
                tree.Nodes.Clear();
                registryLoad();
                mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

                DPIUtils.RelocateDPIManually(this, true);
                treeIndent = DPIUtils.GetDPISize(treeIndent, this.DPI);
                this.mainTemplate.Visible = false;
                comboBoxLinksType.Items.Clear();
                comboBoxLinksType.Items.Add(new LinkTypeItem(LinkType.xlAll));
                comboBoxLinksType.Items.Add(new LinkTypeItem(LinkType.xlReference));
                comboBoxLinksType.Items.Add(new LinkTypeItem(LinkType.xlLinkToFile));
                comboBoxLinksType.Items.Add(new LinkTypeItem(LinkType.xlLinkToCell));
                comboBoxLinksType.SelectedIndex = 0;
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Paired with OnADXDPIChanged: the template is hidden here and shown again in that
        /// method's finally block, so it stays hidden only while controls are rescaled.
        /// </summary>
        protected override void OnADXBeforeDPIChanged() {
            base.OnADXBeforeDPIChanged();
            if(this.mainTemplate != null) {
                this.mainTemplate.Visible = false;
            }
        }

        /// <summary>
        /// Recomputes the icon and the tree's minimum height, rescales all child controls, moves
        /// the Find button back to the right edge and repaints a visible tree.
        /// </summary>
        protected override void OnADXDPIChanged(int dpi, float dpiFactor) {
            base.OnADXDPIChanged(dpi, dpiFactor);
            try {
                resetDPI();
                ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, true);
                changeSizes();
                if(this.tree != null && this.tree.Visible) {
                    this.tree.Invalidate();
                }
            }
            finally {
                if(this.mainTemplate != null) {
                    this.mainTemplate.Visible = true;
                }
            }
        }

        /// <summary>
        /// Sets the thread's DPI context from the host window before the base class creates the
        /// handle, so the handle is created under that context.
        /// </summary>
        protected override void CreateHandle() {
            DPIAwareAPI.SetThreadDPIContext(this.HostHandle);
            base.CreateHandle();
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            if(this.mainTemplate != null) {
                this.mainTemplate.Visible = true;
            }
        }

        /// <summary>
        /// Message 1160 hides the pane and is still passed to base processing. The mouse-wheel
        /// message is answered with zero and never reaches the base handler. msgId is the message
        /// doClick posts when it finishes. DoEvents runs the input that queued up during the scan
        /// while inProgress is still true, so a Find click made during the scan is ignored by
        /// doClick's guard before the flag is cleared.
        /// </summary>
        protected override void WndProc(ref Message m) {
            if(m.Msg == 1160) {
                Hide();
            }
            else if(m.Msg == 522) { //WM_MOUSEWHEEL
                m.Result = IntPtr.Zero;
                return;
            }
            else if(m.Msg == msgId) {
                System.Windows.Forms.Application.DoEvents();
                inProgress = false;
            }
            base.WndProc(ref m);

            // The manager's notification is checked after base processing. With wParam 4, the
            // window is enabled when lParam is non-zero and disabled when it is zero.
            if(m.Msg == XlTaskPanesManager.NotifyMessage) {
                if(m.WParam.ToInt32() == 4 && IsHandleCreated) { //Addin_Enabled
                    WinAPI.EnableWindow(this.Handle, m.LParam != IntPtr.Zero);
                }
            }
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            // Cached so that doClick's finally block can post msgId to this window.
            thisHandle = this.Handle;
        }

        /// <summary>
        /// Makes the base class host the pane in ExcelPaneContainer. on_ADXPostMessageReceived
        /// casts ContainerControl to that type.
        /// </summary>
        protected override Type GetContainerControlType() {
            return typeof(ObroVik.AddIns.Common.ExcelPaneContainer);
        }

        /// <summary>
        /// Returns "type|state|text" for a child row, built from the enum values cast to int and
        /// GetFullString. It returns null for a missing row, a group row (level 0), a Tag outside
        /// references, or a null link.
        /// </summary>
        public string GetLinkInfo(int rowIndex) {
            TableNode node = this.tree.GetNodeAtIndex(rowIndex);
            if(node != null && node.Level == 1) {
                int index = (int)node.Tag;
                if(index >= 0 && index < references.Count) {
                    LinkItem link = this.references[index];
                    if(link != null) {
                        return string.Format("{0}|{1}|{2}", (int)link.LinkType, (int)link.State, link.GetFullString());
                    }
                }
            }
            return null;
        }

        void ICommonTaskPane.ProcessUserClosesTaskPane() {
            closeTaskPane();
        }

        /// <summary>
        /// Inverse of the stored DisableHook setting; registryLoad sets it.
        /// </summary>
        private bool enableHook = true;
        private void setHook() {
            if (enableHook) {
                adxUtils.WriteLine("@@@!!! xlFindBrokenLinks.setHook");
                this.wndProcHook = new CustomHook((int)HookType.WH_CALLWNDPROC);
                this.wndProcHook.OnCallback += new CustomHookHandler(onWndProcHookCallback);
            }
        }
        
        private void unsetHook() {
            if (this.wndProcHook != null) {
                adxUtils.WriteLine("@@@!!! xlFindBrokenLinks.unsetHook");
                this.wndProcHook.OnCallback -= new CustomHookHandler(onWndProcHookCallback);
                this.wndProcHook.Dispose();
            }
        }
        
        private int onWndProcHookCallback(IntPtr wParam, IntPtr lParam, ref bool handled) {
            WinAPI.CWPSTRUCT cwps = (WinAPI.CWPSTRUCT) Marshal.PtrToStructure(lParam, typeof (WinAPI.CWPSTRUCT));
            if ((cwps.message == 1) && (WinAPI.GetWindowClassName(cwps.hWnd) == "bosa_sdm_XL9")) {
                WinAPI.SendMessage(cwps.hWnd, WinAPI.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
            return 0;
        }

        /// <summary>
        /// Falls back to xlAll when nothing is selected or when the selected entry is not a
        /// LinkTypeItem.
        /// </summary>
        private LinkType getSelectedLinkType() {
            int idx = comboBoxLinksType.SelectedIndex;
            List<object> items = comboBoxLinksType.Items;
            if(idx >= 0 && idx < items.Count) {
                LinkTypeItem item = items[idx] as LinkTypeItem;
                return item != null ? item.ID : LinkType.xlAll;
            }
            return LinkType.xlAll;
        }

        /// <summary>
        /// Collects the LinkItem of each child node whose Action flag is false and skips group
        /// nodes and null entries. The change methods clear all flags first, so in practice this
        /// returns every selected link.
        /// </summary>
        private List<LinkItem> getLinkItems(List<TableNode> nodes) {
            List<LinkItem> items = new List<LinkItem>(20);
            foreach(TableNode node in nodes) {
                if(node.Level != 0 && !Convert.ToBoolean(node.GetValue(this.tableColumnAction))) {
                    int index = (int)node.Tag;
                    LinkItem item = this.references[index];
                    if(item != null) {
                        items.Add(item);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// One linked workbook as Excel reports it. The constructor splits the name at the last
        /// backslash or slash: "C:\Data\Book.xlsx" gives LinkPath "C:\Data\" and LinkName
        /// "Book.xlsx". With no separator, LinkPath is empty and LinkName is the whole name. A
        /// separator at index 0 also leaves LinkPath empty.
        /// </summary>
        public class LinkSource {
            public string LinkFullName { get; private set; }
            public string LinkPath { get; private set; }
            public string LinkName { get; private set; }

            /// <summary>
            /// Set to true by parseReferenceAll or parseReference when a formula matches this
            /// source. isRepeat reads it to decide on a second pass.
            /// </summary>
            public bool LinkFind;
            /// <summary>
            /// int.MaxValue means the status has not been asked for yet. LinkStatus calls
            /// getLinkInfo only on first read and caches the result, so the workbook is queried
            /// only for sources the parsers actually need.
            /// </summary>
            int linkStatus = int.MaxValue;
            Func<string, int> getLinkInfo;
            public int LinkStatus {
                get {
                    if(linkStatus == int.MaxValue && getLinkInfo != null) {
                        linkStatus = getLinkInfo(LinkFullName);
                    }
                    return linkStatus;
                }
            }

            public LinkSource(string linkFullName, bool LinkFind, Func<string, int> getLinkInfo) {
                LinkFullName = linkFullName;
                this.getLinkInfo = getLinkInfo;
                int spos = LinkFullName.LastIndexOfAny(new char[] { '\\', '/' });
                LinkPath = spos > 0 ? LinkFullName.Substring(0, spos + 1) : String.Empty;
                LinkName = spos >= 0 ? LinkFullName.Substring(spos + 1) : LinkFullName;
                this.LinkFind = LinkFind;
            }
        }
        /// <summary>
        /// ArrayList with an indexer that casts each element to LinkSource. AddResult appends.
        /// </summary>
        public class LinkSources : ArrayList {
            public LinkSource this[int index] {
                get { return (LinkSource)base[index]; }
                set { base[index] = value; }
            }
            public void AddResult(LinkSource value) {
                base.Add(value);
            }
        };


        /// <summary>
        /// Lets the user pick a new sheet for the selected links. The first cell or reference link
        /// chooses the branch. A reference link reads sheet names from a workbook file, asking for
        /// the file when no single existing file can be preselected. A link to a cell reads the
        /// active book's sheets. Returns true only when a sheet was chosen and updateLinkItems
        /// changed at least one item.
        /// </summary>
        private bool changeSheetName(List<TableNode> nodes, bool changeAll) {
            if(nodes == null) {
                return false;
            }
            bool changed = false, requireSave = false;
            clearActionFlags(nodes);
            List<LinkItem> items = getLinkItems(nodes);
            if(items.Count <= 0) {
                return false;
            }
            LinkItem firstLink = items.FirstOrDefault((LinkItem link) => link.LinkType == LinkType.xlLinkToCell || link.LinkType == LinkType.xlReference);
            if(firstLink != null) {
                LinkType linkType = firstLink.LinkType;
                string selectedFileName = firstLink.GetDirWithFileName();

                List<string> namesList = null;
                if(linkType == LinkType.xlReference) {
                    // Counts the selected links whose folder and workbook match the first link's,
                    // ignoring case. If not all match there is no single file to preselect, so the
                    // user must confirm before picking one.
                    if(items.Count > 1 && items.Count(l => string.Compare(l.ReferenseDir, firstLink.ReferenseDir, true) == 0 && string.Compare(l.ReferenseWorkBook, firstLink.ReferenseWorkBook, true) == 0) != items.Count) {
                        selectedFileName = null;
                        if (Messages.ShowQuestion(AddinImages.find_broken_links_all_16_64, msg.msgTheSamePathWorkbookAndSheetName, t.ProductNameShort, MessageBoxButtons.OKCancel) != DialogResult.OK) {
                            return false;
                        }
                    }
                    // The file dialog appears only when there is no preset file or the preset file
                    // does not exist. Its callback stores the FileInfo's full name, or the typed
                    // path when there is no FileInfo.
                    if(selectedFileName == null || (selectedFileName != null && !File.Exists(selectedFileName))) {
                        if(DialogSelectFile.ShowFiles(selectedFileName, DialogHelper.GetExcelFilesFilter(), true, (path, fi) => selectedFileName = fi != null ? fi.FullName : path)) {
                            namesList = ExcelHelper.GetSheetNames(ExcelAppObj as _Application, selectedFileName);
                        }
                    }
                    else {
                        namesList = ExcelHelper.GetSheetNames(ExcelAppObj as _Application, selectedFileName);
                    }
                }
                else if(linkType == LinkType.xlLinkToCell) {
                    namesList = ExcelHelper.GetActiveBookSheetNames(ExcelApp);
                }
                string sheetName = null;
                // The sheet dialog is shown only when at least one sheet name was found.
                // Cancelling it leaves requireSave false, so nothing is changed.
                if(namesList != null && namesList.Count > 0 && DialogHelper.CallDialogSelectSheet(selectedFileName, namesList, ref sheetName)) {
                    requireSave = true;
                }
                if(requireSave) {
                    // GetFileParts splits the chosen path into folder and file name. Together with
                    // the sheet, these are written to every selected node, so folder and book
                    // change as well when they differ.
                    Utils.GetFileParts(selectedFileName, (dir, fname) => {
                        if(updateLinkItems(nodes, dir, fname, sheetName)) {
                            changed = true;
                        }
                    });
                }
            }
            return requireSave && changed;
        }

        /// <summary>
        /// Lets the user pick a new workbook for the selected reference links; other link types are
        /// ignored. Unlike changeSheetName, the file dialog always appears, with the file preset
        /// only when all selected links share one folder and workbook. The sheet argument is null,
        /// so the sheet is kept unless updateLinkItems finds the new book has one sheet.
        /// </summary>
        private bool changeBookName(List<TableNode> nodes, bool changeAll) {
            if(nodes == null) {
                return false;
            }
            bool changed = false, requireSave = false;
            clearActionFlags(nodes);
            List<LinkItem> items = getLinkItems(nodes);
            if(items.Count <= 0) {
                return false;
            }
            LinkItem firstLink = items.FirstOrDefault(link => link.LinkType == LinkType.xlReference);
            if(firstLink != null) {
                LinkType linkType = firstLink.LinkType;
                string selectedFileName = firstLink.GetDirWithFileName();

                if(linkType == LinkType.xlReference) {
                    if(items.Count > 1 && items.Count(link => string.Compare(link.ReferenseDir, firstLink.ReferenseDir, true) == 0 && string.Compare(link.ReferenseWorkBook, firstLink.ReferenseWorkBook, true) == 0) != items.Count) {
                        selectedFileName = null;
                        if (Messages.ShowQuestion(AddinImages.find_broken_links_all_16_64, msg.msgTheSamePathAndWorkbookName, t.ProductNameShort, MessageBoxButtons.OKCancel) != DialogResult.OK) {
                            return false;
                        }
                    }
                    if(DialogSelectFile.ShowFiles(selectedFileName, DialogHelper.GetExcelFilesFilter(), true, (path, fi) => selectedFileName = fi != null ? fi.FullName : path)) {
                        requireSave = true;
                    }
                }
                if(requireSave) {
                    Utils.GetFileParts(selectedFileName, (dir, fname) => {
                        if(updateLinkItems(nodes, dir, fname, null)) {
                            changed = true;
                        }
                    });
                }
            }
            return requireSave && changed;
        }

        /// <summary>
        /// Lets the user pick a new folder for the selected reference or file links. The folder is
        /// preset only when all selected links share it (ignoring case). Only ReferenseDir is
        /// changed.
        /// </summary>
        private bool changeDirectory(List<TableNode> nodes, bool changeAll) {
            if(nodes == null) {
                return false;
            }
            bool result = false, requireSave = false;
            clearActionFlags(nodes);
            List<LinkItem> items = getLinkItems(nodes);
            if(items.Count <= 0) {
                return false;
            }
            LinkItem firstLink = items.FirstOrDefault(link => link.LinkType == LinkType.xlReference || link.LinkType == LinkType.xlLinkToFile);
            if(firstLink != null) {
                string selectedDir = firstLink.ReferenseDir;

                if(items.Count > 1 && items.Count(link => string.Compare(link.ReferenseDir, firstLink.ReferenseDir, true) == 0) != items.Count) {
                    selectedDir = null;
                }
                if(DialogSelectFile.ShowFolders(selectedDir, true, path => selectedDir = path)) {
                    requireSave = true;
                }
                if(requireSave && updateLinkItems(nodes, selectedDir, null, null)) {
                    result = true;
                }
            }
            return requireSave && result;
        }

        /// <summary>
        /// For each selected child node, ApplyChanges writes the pending change into the pane's
        /// workbook. On success the path text, both tooltips and the state icon are refreshed.
        /// Nodes whose apply returns false keep their old display.
        /// </summary>
        private void updateSelectedNodes(List<TableNode> nodes) {
            if(nodes == null) {
                return;
            }
            getCurrentWorkBook(workBook => {
                foreach(TableNode node in nodes) {
                    if(node.Level != 0) {
                        int index = (int)node.Tag;
                        LinkItem item = this.references[index];
                        if(item.ApplyChanges(workBook)) {
                            string text = item.GetFullString();
                            node.SetValue(this.tableColumnPath, text);
                            node.SetTooltip(this.tableColumnPath, text);
                            node.SetTooltip(this.tableColumnLink, text);
                            node.ImageSprite = item.GetStateImage();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// The hidden Action column holds a per-node "changed" flag. It is reset before each edit
        /// so that getLinkItems sees every selected node.
        /// </summary>
        private void clearActionFlags(List<TableNode> nodes) {
            if(nodes == null) {
                return;
            }
            foreach(TableNode node in nodes) {
                node.SetValue(this.tableColumnAction, false);
            }
        }

        /// <summary>
        /// A null argument means "keep that part". With all three null it returns false at once.
        /// Comparisons are case-sensitive, unlike the grouping checks in the change methods. When a
        /// reference link moves to a workbook whose cached sheet list has exactly one name, that
        /// sheet is taken automatically, so retargeting to a one-sheet book with sheet "Data" sets
        /// "Data" even without a sheet argument.
        /// </summary>
        private bool updateLinkItems(List<TableNode> nodes, string refDir, string refBook, string refSheet) {
            if(nodes == null) {
                return false;
            }
            if(refDir == null && refBook == null && refSheet == null) {
                return false;
            }
            bool changed = false;
            foreach(TableNode node in nodes) {
                if(node.Level != 0) {
                    int index = (int)node.Tag;
                    LinkItem item = this.references[index];
                    if(refDir != null && item.ReferenseDir != refDir) {
                        item.ReferenseDir = refDir;
                        changed = true;
                    }
                    if(refBook != null && item.ReferenseWorkBook != refBook) {
                        item.ReferenseWorkBook = refBook;
                        if(item.LinkType == LinkType.xlReference) {
                            List<string> names = ExcelCache.GetWorkbook(item.GetDirWithFileName(), false).SheetNames;
                            if(names != null && names.Count == 1) {
                                item.ReferenseSheet = names[0];
                            }
                        }
                        changed = true;
                    }
                    if(refSheet != null && item.ReferenseSheet != refSheet) {
                        item.ReferenseSheet = refSheet;
                        changed = true;
                    }
                    if(changed) {
                        node.SetValue(this.tableColumnAction, true);
                    }
                }
            }
            return changed;
        }

        private void revertSelectedNodes(List<TableNode> nodes) {
            if(nodes == null) {
                return;
            }
            foreach(TableNode node in nodes) {
                if(node.Level != 0) {
                    int index = (int)node.Tag;
                    this.references[index].RevertChanges();
                }
            }
        }
        
        /// <summary>
        /// Finds the workbook this pane belongs to and passes it to the callback. Hosts of major
        /// version 14 or lower use ActiveWorkbook. Later versions enumerate windows and pick the
        /// parent workbook of the window whose Hwnd, read through late binding, equals this pane's
        /// host handle; if several match, the last one wins. The callback runs only when a book is
        /// found, and the book is released right after it, so the callback must not keep it.
        /// </summary>
        private void getCurrentWorkBook(Action<_Workbook> getBook) {
            _Workbook book = null;
            if(AddinManager.Getinstance().Module.HostMajorVersion <= 14) {
                book = ExcelApp.ActiveWorkbook;
            }
            else {
                ExcelHelper.EnumWindows(ExcelApp, (Window w) => {
                    if(System.Convert.ToInt64(w.GetType().InvokeMember("Hwnd", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, w, null)) == this.HostHandle.ToInt64()) {
                        book = w.Parent as _Workbook;
                    }
                });
            }
            if(book != null) {
                if(getBook != null) {
                    getBook(book);
                }
                Marshal.ReleaseComObject(book);
            }
        }

        /// <summary>
        /// Copies the broken-only checkbox state into the registry wrapper's property; registryLoad
        /// reads it back.
        /// </summary>
        private void registrySave() {
            adxRegistry registry = new adxRegistry();
            registry.chEdit1 = this.checkBoxEditBrokenOnly.Checked;
        }

        /// <summary>
        /// Called by the constructor before the combo is filled. It sets enableHook and restores
        /// the broken-only checkbox.
        /// </summary>
        private void registryLoad() {
            adxRegistry registry = new adxRegistry();
            enableHook = !registry.DisableHook;
            this.checkBoxEditBrokenOnly.Checked = registry.chEdit1;
        }

        /// <summary>
        /// Sets the localized captions for the columns, checkbox, button and pane title.
        /// </summary>
        private void applyLanguage() {
            this.tableColumnAction.Caption = ui.treeListColumn2Caption;
            this.tableColumnLink.Caption = ui.treeListColumnAddressCaption;
            this.tableColumnPath.Caption = ui.treeListColumnPathCaption;

            this.checkBoxEditBrokenOnly.Text = ui.chEditBrokenOnlyCaption;
            this.butonFindLinks.Text = ui.btnFindLinksText;
            this.Text = ui.FormName;
        }

        private void resetDPI() {
            // The icon is rebuilt at 16 pixels scaled to the current DPI. The tree's minimum
            // height is three scaled default row heights.
            this.Icon = new System.Drawing.Icon(AddinImages.find_broken_links_all_16_64, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
            this.tree.MinimumSize = new Size(0, DPIUtils.GetDPISize(this.tree.StyleRow.DefaultHeight, DPI) * 3);
        }

        /// <summary>
        /// Guards doClick against re-entry. It is set on entry and cleared only when WndProc
        /// receives msgId.
        /// </summary>
        protected bool inProgress;
        protected IntPtr thisHandle = IntPtr.Zero;
        /// <summary>
        /// Private message id that doClick posts to this window when it finishes.
        /// </summary>
        protected int msgId = 1075;
        /// <summary>
        /// Runs one scan. It stops early if the launch check reports an error. The crash marker is
        /// set before the scan and cleared only when the progress dialog returns OK, so a cancelled
        /// or failed scan leaves it set. After a successful scan the user is told if nothing, or no
        /// broken link, was found, and the launch is counted. The finally block posts msgId, which
        /// resets inProgress through WndProc, even after an early return.
        /// </summary>
        private void doClick() {
            if(inProgress) {
                return;
            }
            try {
                inProgress = true;
                if(LaunchConditions.Check(AddinImages.find_broken_links_all_16_64, t.ProductNameShort, LaunchConditions.lcKind.ExcelWorkbook) == LaunchConditions.CheckResult.Error) {
                    return;
                }
                CrashControl.MarkAddin(Addin.FindBrokenLinksXl);
                if(ProgressForm.DialogExecuteThread(showAllLinks, true, null, t.ProductNameShort) != DialogResult.OK) {
                    Messages.ShowInformation(AddinImages.find_broken_links_all_16_64, msg.msgAddinStopped, t.ProductNameShort);
                    return;
                }
                CrashControl.ClearAddinMarker(Addin.FindBrokenLinksXl);
                if(references.Count <= 0) {
                    Messages.ShowInformation(AddinImages.find_broken_links_all_16_64, msg.msgNotFound, t.ProductNameShort);
                }
                else if(checkBoxEditBrokenOnly.Checked && !hasBrokenLinks()) {
                    Messages.ShowInformation(AddinImages.find_broken_links_all_16_64, msg.msgNotFoundBrokenLinks, t.ProductNameShort);
                }
                Statistic.Increase(Addin.FindBrokenLinksXl, IncreaseType.LaunchCommand);
            }
            finally {
                WinAPI.PostMessage(thisHandle, msgId, IntPtr.Zero, IntPtr.Zero);
                butonFindLinks.Focus();
            }
        }

        /// <summary>
        /// Runs inside ProgressForm and rebuilds all scan state. Screen updating and alerts are
        /// turned off during the work and set back to true in the finally block, even on cancel.
        /// The first pass matches bracketed references to every source. A second pass, limited to
        /// sources still unmatched, runs only when isRepeat finds one. Then the tree is built,
        /// filtered by the current settings and expanded. Each stage checks e.Cancel before the
        /// next.
        /// </summary>
        void showAllLinks(ProgressValueArgs e) {
            tickStart = (int)WinAPI.GetTickCount();
            references.Clear();
            tree.Nodes.Clear();
            cellAddress = new CellAddress();
            linkSources = new LinkSources();
            getCurrentWorkBook(workBook => {
                // The cache is initialised before LinkSources is read because the parsers and
                // updateLinkItems look up workbooks through it.
                ExcelCache.Init(ExcelAppObj as _Application);
                linkSourcesObj = workBook.LinkSources(XlLink.xlExcelLinks) as System.Array;
                if(linkSources != null || ExcelHelper.HasHyperlinks(workBook)) {
                    try {
                        ExcelApp.ScreenUpdating = false;
                        ExcelApp.DisplayAlerts = false;
                        // Blocks until ProgressForm's ee handle is signalled, before the progress
                        // text and range are first set.
                        ProgressForm.ee.WaitOne();
                        e.Text = ui.ProgBarCaptionFill;
                        e.MaxValue = -1;
                        fillLinkSources(linkSourcesObj, workBook);
                        fillHyperlinks(workBook);
                        showLinks(workBook, true, e);
                        if(e.Cancel) {
                            return;
                        }
                        if(isRepeat()) {
                            showLinks(workBook, false, e);
                        }
                        if(e.Cancel) {
                            return;
                        }

                        e.Text = ui.ProgBarCaptionFillTree;
                        fillTreeListFindLinks(e);
                        if(e.Cancel) {
                            return;
                        }
                        filterLinks(checkBoxEditBrokenOnly.Checked);
                        tree.ExpandAll();
                    }
                    finally {
                        ExcelApp.DisplayAlerts = true;
                        ExcelApp.ScreenUpdating = true;
                        workBook = null;
                        tickStop = WinAPI.GetTickCount();
                    }
                }
            });
        }

        /// <summary>
        /// True when at least one source matched no formula in the first pass. With no sources it
        /// is false, and parseReference is skipped.
        /// </summary>
        private bool isRepeat() {
            bool result = false;
            for(int si = 0; si < linkSources.Count; si++) {
                if(!linkSources[si].LinkFind) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Tags are assigned in list order before grouping, so nodes keep pointing at the right
        /// links although GroupBy gathers each sheet's links together. Each group becomes a root
        /// with the sheet name and one child per link. The progress position moves every twelfth
        /// group: the counter is tested before its increment, so only an old value of 11 passes.
        /// The link column gets the widest measured address (at least 30) plus the child indent and
        /// 50, each DPI-scaled.
        /// </summary>
        private void fillTreeListFindLinks(ProgressValueArgs e) {
            TableNode node = null;
            int updCounter = 0, treeCaptionWidth = 30;
            tree.BeginLoadNodes();
            for(int i = 0; i < references.Count; i++) {
                references[i].Tag = i;
            }
            foreach(var group in references.GroupBy(li => li.SheetName)) {
                node = tree.Nodes.Add(
                    new object[] {
                        group.Key,
                        null,
                        null
                    }                    
                );
                TableNodesList children = new ObroVik.AddIns.AdxControls.TableNodesList(tree, node);
                foreach(var refer in group) {
                    int currentTextWidth = AdxControls.Utils.MeasureText(refer.CellAddress, this.tree.Font).Width;
                    treeCaptionWidth = currentTextWidth > treeCaptionWidth ? currentTextWidth : treeCaptionWidth;
                    TableNode childNode = children.Add(
                        new object[] {
                            refer.CellAddress,
                            null,
                            null
                        }                        
                    );
                    childNode.ImageSprite = refer.GetStateImage();
                    string text = refer.GetFullString();
                    childNode.SetValue(this.tableColumnPath, text);
                    childNode.SetTooltip(this.tableColumnPath, text);
                    childNode.SetTooltip(this.tableColumnLink, text);
                    childNode.Tag = refer.Tag;
                }
                node.Nodes.Add(children);
                if(updCounter++ > 10) {
                    updCounter = 0;
                    e.UpdatePosition();
                }
            }
            this.tableColumnLink.Width = DPIUtils.GetDPISize(treeCaptionWidth, this.DPI) + DPIUtils.GetDPISize(StyleSet.Instance.TableRow.ChildNodeIndent, DPI) + DPIUtils.GetDPISize(50, DPI);
            tree.EndLoadNodes();
            tree.Focus();
            if(tree.Nodes.Count > 0) {
                // Focus moves to the first child only after a delay. Every root has at least one
                // child because each group holds at least one link.
                setActiveControlAsync();
            }
        }

        private void setActiveControlAsync() {
            if(this.asyncDispatcher == null) {
                this.asyncDispatcher = new AsyncDispatcher();
            }
            // Posts setActiveControl through the dispatcher with a delay argument of 100; the
            // callback ignores its parameter.
            this.asyncDispatcher.PostCallback(param => setActiveControl(), null, 100);
        }

        /// <summary>
        /// When called off the UI thread, it re-invokes itself on the control's thread through
        /// Invoke and then focuses the first child of the first root.
        /// </summary>
        private void setActiveControl() {
            if(this.InvokeRequired) {
                Invoke(new Action(setActiveControl));
            }
            else {
                tree.Nodes[0].FirstNode.Focused = true;
            }
        }

        /// <summary>
        /// Removes each pair of double quotes with everything between them, left to right, so text
        /// inside string literals cannot match a link. For example, =A1&amp;"[x.xlsx]S!B2"&amp;C1
        /// becomes =A1&amp;&amp;C1. For ="a""b", the pairs "a" and then "b" go, leaving =. An
        /// unpaired trailing quote is kept.
        /// </summary>
        private string removeTextFromFormula(string formula) {
            string result = formula;
            while(result.IndexOf("\"") > -1 && result.IndexOf("\"", result.IndexOf("\"") + 1) > -1) {
                int startPos = result.IndexOf("\"");
                int removeLength = result.IndexOf("\"", startPos + 1) - startPos + 1;
                result = result.Remove(startPos, removeLength);
            }
            return result;
        }

        /// <summary>
        /// First pass: finds every "[Name]" occurrence of each source in one cell's formula and
        /// adds a LinkItem for it. A backslash, quote or slash just before '[' marks a quoted
        /// reference that ends at "'!", otherwise the reference ends at '!'. A path written in the
        /// formula must equal the source's LinkPath exactly, or that occurrence is skipped. Without
        /// a written path, an open workbook supplies the path. For an unopened book, the source's
        /// status picks the folder text.
        /// </summary>
        private void parseReferenceAll(string FormulaString, string SheetName, Range xlArea, int Row, int Column, object xlSheet, _Workbook workbook) {
            bool isCountErr = false;
            string formulaCurrentCell = string.Empty;
            string fileAdressReference = string.Empty;
            string FolderName = string.Empty;
            object pathFolder = null;
            Range cellRange = null;
            try {
                for(int si = 0; si < linkSources.Count; si++) {
                    string LinkName = linkSources[si].LinkName;
                    string LinkPath = linkSources[si].LinkPath;
                    string str = FormulaString;
                    // Counted on the whole formula, so every link from a formula with two or more
                    // quoted external references is flagged as one of several.
                    int TotalreferenceToFile = FormulaString.Split(separatingChars, StringSplitOptions.None).Length - 1;
                    int numberOfTransitions = 1;
                    while(str.IndexOf("[" + LinkName + "]") > -1) {
                        int startPosImg = str.IndexOf("[" + LinkName + "]");
                        int posEnd = startPosImg + LinkName.Length + 2;
                        int posFile = 0;
                        bool inApostrophe = false;
                        // Searches back two characters from '[', which covers '[' itself and the
                        // character before it.
                        if(str.LastIndexOfAny(new char[] { '\\', '\'', '/' }, startPosImg, 2) > -1) {
                            posFile = str.IndexOf("'!", posEnd + 1) + 1;
                            inApostrophe = true;
                        }
                        else {
                            posFile = str.IndexOf("!", posEnd + 1);
                        }
                        string Path = string.Empty;
                        // Worked case: for ='C:\D\[B.xlsx]S1'!A1 with LinkName B.xlsx and LinkPath
                        // C:\D\, '[' is at 7 and preceded by '\'. posEnd is 15 and posFile is 18.
                        // The path runs from the quote at 1 plus one to '[', giving "C:\D\" as
                        // required. The sheet text is "S1", and findCellAddress from 19 reads A1.
                        if(str.IndexOf("'", posFile - 1) > -1 && (str.LastIndexOfAny(new char[] { '\\', '/' }, startPosImg, 2) > -1)) {
                            int posFilePath = str.LastIndexOf("'", startPosImg - 1) + 1;
                            Path = str.Substring(posFilePath, startPosImg - posFilePath);
                            if(Path == LinkPath) {
                                FolderName = Path;
                                formulaCurrentCell = str.Substring(posEnd, str.IndexOf("'", posFile - 1) - posEnd);
                            }
                            else {
                                // Occurrences with a different path are cut off up to the end of
                                // their sheet part, and the loop searches the rest.
                                str = str.Remove(0, posFile);
                                continue;
                            }
                        }
                        else {
                            if(ExcelCache.IsWorkbookOpen(ref Path, LinkName)) {
                                if(Path == LinkPath) {
                                    if(string.IsNullOrEmpty(Path)) {
                                        FolderName = string.Empty;
                                    }
                                    else {
                                        FolderName = Path;
                                    }
                                }
                                else {
                                    str = str.Remove(0, posFile);
                                    continue;
                                }
                            }
                            else {
                                if(linkSources[si].LinkStatus == 1) {
                                    FolderName = string.Empty;
                                }
                                else {
                                    FolderName = msg.DirectoryFolder;
                                }
                            }
                        }
                        if(inApostrophe) {
                            formulaCurrentCell = str.Substring(posEnd, str.IndexOf("'", posFile - 1) - posEnd);
                        }
                        else {
                            formulaCurrentCell = str.Substring(posEnd, posFile - posEnd);
                        }
                        // The formula cell's own address is computed once per call and shared by
                        // all links found in this formula. A row or column of 0 comes from the
                        // zero-based single-cell array that showLinks builds, so it is mapped to 1
                        // for GetCells.
                        if(!isCountErr) {
                            pathFolder = adxRangeUtils.GetCells(xlArea, (Row == 0 ? 1 : Row), (Column == 0 ? 1 : Column));
                            cellRange = (xlSheet as Worksheet).Range[pathFolder, pathFolder];
                            fileAdressReference = cellRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                            isCountErr = true;
                        }
                        findCellAddress(str, posFile + 1);
                        if(!linkSources[si].LinkFind) {
                            linkSources[si].LinkFind = true;
                        }
                        var link = new LinkItem(FolderName, LinkName, formulaCurrentCell, cellAddress.Address, fileAdressReference, SheetName, numberOfTransitions, TotalreferenceToFile > 1, workbook, LinkType.xlReference);
                        references.Add(link);
                        numberOfTransitions++;
                        // PositionEnd is relative to the current str, so cutting there moves the
                        // search past the reference just recorded.
                        str = str.Remove(0, cellAddress.PositionEnd);
                    }
                }
            }
            finally {
                if(pathFolder != null) {
                    Marshal.ReleaseComObject(pathFolder);
                }
                if(cellRange != null) {
                    Marshal.ReleaseComObject(cellRange);
                }
            }
        }
        /// <summary>
        /// Second pass, only for sources the first pass left unmatched. It matches the bare forms
        /// Name! and 'Name'!, without brackets. An occurrence counts only when
        /// isNonexistentWorksheet finds an operator, punctuation or space just before it. Such
        /// links get msg.DiskNameNoLocation as folder and one of two sheet texts chosen by the
        /// source's status. The second loop rescans the whole formula for the quoted form.
        /// </summary>
        private void parseReference(string formulaString, string sheetName, Range xlArea, int row, int column, object xlSheet, _Workbook workbook) {
            bool isCountErr = false;
            string formulaCurrentCell = string.Empty;
            string fileAdressReference = string.Empty;
            string FolderName = string.Empty;
            object pathFolder = null;
            Range cellRange = null;
            try {
                for(int si = 0; si < linkSources.Count; si++) {
                    if(!linkSources[si].LinkFind) {
                        string LinkName = linkSources[si].LinkName;
                        string str = formulaString;
                        int numberOfTransitions = 1;
                        int TotalreferenceToFile = formulaString.Split(separatingChars, StringSplitOptions.None).Length - 1;
                        while(str.IndexOf(LinkName + "!") > -1 || str.IndexOf("'" + LinkName + "'!") > -1) {
                            int posFile = str.IndexOf(LinkName + "!");
                            if(isNonexistentWorksheet(posFile, str)) {
                                if(linkSources[si].LinkStatus == 1) {
                                    FolderName = msg.DiskNameNoLocation;
                                    formulaCurrentCell = msg.SheetNameNoWorksheet;
                                }
                                else {
                                    FolderName = msg.DiskNameNoLocation;
                                    formulaCurrentCell = msg.SheetNameWorksheet;
                                }
                                if(!isCountErr) {
                                    pathFolder = adxRangeUtils.GetCells(xlArea, (row == 0 ? 1 : row), (column == 0 ? 1 : column));
                                    cellRange = (xlSheet as Worksheet).Range[pathFolder, pathFolder];
                                    fileAdressReference = cellRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                                    isCountErr = true;
                                }
                                findCellAddress(str, posFile + LinkName.Length + 1);
                                if(!linkSources[si].LinkFind) {
                                    linkSources[si].LinkFind = true;
                                }
                                var link = new LinkItem(FolderName, LinkName, formulaCurrentCell, cellAddress.Address, fileAdressReference, sheetName, numberOfTransitions, TotalreferenceToFile > 1, workbook, LinkType.xlReference);
                                references.Add(link);
                                numberOfTransitions++;
                                str = str.Remove(0, cellAddress.PositionEnd);
                            }
                            else {
                                str = str.Remove(0, posFile + LinkName.Length + 1);
                            }
                        }
                        str = formulaString;
                        numberOfTransitions = 1;
                        while(str.IndexOf("'" + LinkName + "'!") > -1) {
                            int posFile = str.IndexOf("'" + LinkName + "'!");
                            if(isNonexistentWorksheet(posFile, str)) {
                                if(linkSources[si].LinkStatus == 1) {
                                    FolderName = msg.DiskNameNoLocation;
                                    formulaCurrentCell = msg.SheetNameNoWorksheet;
                                }
                                else {
                                    FolderName = msg.DiskNameNoLocation;
                                    formulaCurrentCell = msg.SheetNameWorksheet;
                                }
                                if(!isCountErr) {
                                    pathFolder = adxRangeUtils.GetCells(xlArea, (row == 0 ? 1 : row), (column == 0 ? 1 : column));
                                    cellRange = (xlSheet as Worksheet).Range[pathFolder, pathFolder];
                                    fileAdressReference = cellRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                                    isCountErr = true;
                                }
                                // The offset skips the two quotes and '!' around the name. In
                                // ='Book.xlsx'!A1, posFile is 1 and the name has 9 characters, so
                                // reading starts at 13, where A1 begins.
                                findCellAddress(str, posFile + LinkName.Length + 3);
                                if(!linkSources[si].LinkFind) {
                                    linkSources[si].LinkFind = true;
                                }
                                var link = new LinkItem(FolderName, LinkName, formulaCurrentCell, cellAddress.Address, fileAdressReference, sheetName, numberOfTransitions, TotalreferenceToFile > 1, workbook, LinkType.xlReference);
                                references.Add(link);
                                numberOfTransitions++;
                                str = str.Remove(0, cellAddress.PositionEnd);
                            }
                            else {
                                str = str.Remove(0, posFile + LinkName.Length + 3);
                            }
                        }
                    }
                }
            }
            finally {
                if(pathFolder != null) {
                    Marshal.ReleaseComObject(pathFolder);
                }
                if(cellRange != null) {
                    Marshal.ReleaseComObject(cellRange);
                }
            }
        }

        /// <summary>
        /// Reads every visible sheet's UsedRange area by area as a 2-D array of formulas. A single
        /// cell is wrapped in a 1x1 zero-based array. When the read fails and HasFormula is not a
        /// single bool, it falls back to the formula cells found by SpecialCells. Each cell whose
        /// literal-free text starts with '=' and is longer than one character goes to
        /// parseReferenceAll or parseReference, depending on findAll. Every COM object taken here
        /// is released in a finally block at its own level.
        /// </summary>
        private void showLinks(_Workbook book, bool findAll, ProgressValueArgs e) {
            ExcelHelper.EnumSheets(book, sheet => {
                Range sheetUsedRange = null;
                Areas usedRangeAreas = null;
                Range usedRangeArea = null;
                Range formulaMulti = null;
                Areas formulaMultiAreas = null;
                Range formulaArea = null;
                try {
                    if(!e.Cancel && sheet.Visible == XlSheetVisibility.xlSheetVisible) {
                        sheetUsedRange = sheet.UsedRange;
                        usedRangeAreas = sheetUsedRange.Areas;
                        string sheetName = sheet.Name;
                        object[,] value = null;
                        for(int s = 1; s <= usedRangeAreas.Count; s++) {
                            try {
                                if(e.Cancel) {
                                    return;
                                }
                                usedRangeArea = usedRangeAreas[s];
                                try {
                                    if(e.Cancel) {
                                        return;
                                    }
                                    if(adxRangeUtils.CellsCount(usedRangeArea) == 1) {
                                        value = new object[,] { { usedRangeArea.Formula } };
                                    }
                                    else {
                                        value = (object[,])usedRangeArea.Formula;
                                    }
                                }
                                catch(Exception) { }
                                // The fallback runs only when the area read failed. A SpecialCells
                                // failure leaves formulaMulti null, and the area is skipped.
                                if(value == null && !(usedRangeArea.HasFormula is bool)) {
                                    try {
                                        formulaMulti = usedRangeArea.SpecialCells(XlCellType.xlCellTypeFormulas);
                                    }
                                    catch(Exception) { }
                                    if(formulaMulti == null) {
                                        continue;
                                    }
                                    formulaMultiAreas = formulaMulti.Areas;
                                    for(int f = 1; f <= formulaMultiAreas.Count; f++) {
                                        try {
                                            if(e.Cancel) {
                                                break;
                                            }
                                            formulaArea = formulaMultiAreas[f];
                                            try {
                                                value = (object[,])formulaArea.Formula;
                                            }
                                            catch {
                                                if(adxRangeUtils.CellsCount(formulaArea) == 1) {
                                                    value = new object[,] { { formulaArea.Formula } };
                                                }
                                                else {
                                                    continue;
                                                }
                                            }
                                            int rows1 = value.GetLowerBound(0);
                                            int rows2 = value.GetUpperBound(0);
                                            int cols1 = value.GetLowerBound(1);
                                            int cols2 = value.GetUpperBound(1);
                                            for(int si = cols1; si <= cols2; si++) {
                                                if(e.Cancel) {
                                                    break;
                                                }
                                                for(int se = rows1; se <= rows2; se++) {
                                                    if(e.Cancel) {
                                                        break;
                                                    }
                                                    string cellFormulaContent = removeTextFromFormula(value[se, si].ToString());
                                                    if((cellFormulaContent.Length > 1) && (cellFormulaContent.IndexOf("=", 0, 1) > -1)) {
                                                        if(findAll) {
                                                            parseReferenceAll(cellFormulaContent, sheetName, formulaArea, se, si, sheet, book);
                                                        }
                                                        else {
                                                            parseReference(cellFormulaContent, sheetName, formulaArea, se, si, sheet, book);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        finally {
                                            if(formulaArea != null) {
                                                Marshal.ReleaseComObject(formulaArea);
                                            }
                                        }
                                    }
                                    // Skips the UsedRange loop below, because this area was
                                    // already handled through its formula cells.
                                    continue;
                                }
                                //usedRange
                                if(value == null) {
                                    continue;
                                }
                                int srow1 = value.GetLowerBound(0);
                                int srow2 = value.GetUpperBound(0);
                                int scol1 = value.GetLowerBound(1);
                                int scol2 = value.GetUpperBound(1);
                                for(int si = scol1; si <= scol2; si++) {
                                    if(e.Cancel) {
                                        break;
                                    }
                                    for(int se = srow1; se <= srow2; se++) {
                                        if(e.Cancel) {
                                            break;
                                        }
                                        string cellFormulaContent = removeTextFromFormula(value[se, si].ToString());
                                        if((cellFormulaContent.Length > 1) && (cellFormulaContent.IndexOf("=", 0, 1) > -1)) {
                                            if(findAll) {
                                                parseReferenceAll(cellFormulaContent, sheetName, usedRangeArea, se, si, sheet, book);
                                            }
                                            else {
                                                parseReference(cellFormulaContent, sheetName, usedRangeArea, se, si, sheet, book);
                                            }
                                        }
                                    }
                                }
                            }
                            finally {
                                if(usedRangeArea != null) {
                                    Marshal.ReleaseComObject(usedRangeArea);
                                }
                                if(formulaMulti != null) {
                                    Marshal.ReleaseComObject(formulaMulti);
                                }
                                if(formulaMultiAreas != null) {
                                    Marshal.ReleaseComObject(formulaMultiAreas);
                                }
                            }
                        }
                    }
                }
                finally {
                    if(sheetUsedRange != null) {
                        Marshal.ReleaseComObject(sheetUsedRange);
                    }
                    if(usedRangeAreas != null) {
                        Marshal.ReleaseComObject(usedRangeAreas);
                    }
                }
            });
        }

        /// <summary>
        /// Adds one LinkItem for each hyperlink on each visible sheet that has an Address or
        /// SubAddress. The cell address is the local A1 form of its range. When there is no range
        /// address, the hyperlink's shape name is used and the item is marked as a shape, which
        /// selectLinkLocation later uses to select the shape by name.
        /// </summary>
        private void fillHyperlinks(_Workbook workbook) {
            ExcelHelper.EnumSheets(workbook, sh => {
                if(sh.Visible != XlSheetVisibility.xlSheetVisible) {
                    return;
                }
                ExcelHelper.EnumHyperlinks(sh, (hl, range) => {
                    bool adrExists = (hl.Address != null || hl.SubAddress != null);
                    string sAddress = (range != null) ? range.get_AddressLocal(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) : String.Empty;
                    bool isShape = false;
                    if(String.IsNullOrEmpty(sAddress)) {
                        var shape = hl.Shape;
                        if(shape != null) {
                            sAddress = shape.Name;
                            isShape = true;
                            Marshal.ReleaseComObject(shape);
                        }
                    }
                    if(adrExists) {
                        var link = new LinkItem(hl, sAddress, sh.Name, isShape, workbook);
                        references.Add(link);
                    }
                });
            });
        }

        /// <summary>
        /// True when the character just before pos is one of the listed operators, punctuation
        /// marks or a space. A pos of 0 or less gives false. For =Book.xlsx!A1 the name at 1
        /// follows '=' and counts, but in =XBook.xlsx!A1 the name at 2 follows 'X' and does not, so
        /// a name inside a longer word is skipped.
        /// </summary>
        private bool isNonexistentWorksheet(int pos, string formula) {
            bool result = false;
            string[] symbolsPatterns = { "=", "-", "+", "*", "/", "\\", "?", "~", "`", "'", "[", "]", "(", ")", ";", ":", "!", "\"", "@", "#", "$", "%", "^", ",", " ", "&" };
            if(pos >= 1) {
                string str = formula.Substring(pos - 1, 1);
                Predicate<string> pattern = (element) => { return element.Contains(str); };
                if(Array.Exists(symbolsPatterns, pattern)) {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Turns each non-empty name into a LinkSource with LinkFind false. The status delegate
        /// captures the book and runs only when LinkStatus is first read. On application versions
        /// of 11 or higher it calls Workbook.LinkInfo for xlLinkInfoStatus through late binding; on
        /// lower versions the status stays -1.
        /// </summary>
        private void fillLinkSources(Array LinkSourcesObj, _Workbook book) {
            if(LinkSourcesObj != null) {
                for(int index = 1; index <= LinkSourcesObj.Length; index++) {
                    string LinkFullName = (string)LinkSourcesObj.GetValue(index);
                    if(!string.IsNullOrEmpty(LinkFullName)) {
                        LinkSource linkSource = new LinkSource(LinkFullName, false, fn => {
                            int linkStatus = -1;
                            if((int)adxExcelUtils.Application.appVersion >= 11) {
                                linkStatus = (int)book.GetType().InvokeMember(
                                    "LinkInfo",
                                    BindingFlags.InvokeMethod,
                                    null,
                                    book,
                                    new object[] { fn, XlLinkInfo.xlLinkInfoStatus, Type.Missing, Type.Missing }
                                );
                            }
                            return linkStatus;
                        });
                        linkSources.AddResult(linkSource);
                    }
                }
            }
        }

        /// <summary>
        /// Closes an open context menu, then, for a child row, activates the link's sheet and
        /// selects its shape (by name) or its range (by address). Group rows do nothing. A missing
        /// or hidden sheet leaves the selection alone, because the lookup error is caught. COM
        /// objects are released in the finally block, and focus always returns to the tree.
        /// </summary>
        private void selectLinkLocation(TableNode node) {
            if(this.contextMenu != null && this.contextMenu.Visible) {
                this.contextMenu.Close();
            }
            if(node != null) {
                getCurrentWorkBook(book => {
                    Sheets sheets = null;
                    Worksheet sheet = null;
                    Range range = null;
                    try {
                        switch (node.Level) {
                            case 0:
                                break;
                            case 1:
                                int index = (int)node.Tag;
                                LinkItem link = this.references[index];
                                if(link != null) {
                                    sheets = book.Sheets;
                                    try {
                                        sheet = sheets.get_Item(link.SheetName) as Worksheet;
                                    }
                                    catch(Exception) {
                                        sheet = null;
                                    }
                                    if(sheet != null && sheet.Visible == XlSheetVisibility.xlSheetVisible) {
                                        ((_Worksheet)sheet).Activate();
                                        if(link.IsShape) {
                                            Shape shape = sheet.Shapes.Item(link.CellAddress);
                                            if(shape != null) {
                                                shape.Select(Type.Missing);
                                                Marshal.ReleaseComObject(shape);
                                            }
                                        }
                                        else {
                                            range = sheet.Range[link.CellAddress, Type.Missing] as Range;
                                            range.Select();
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    finally {
                        if(range != null) {
                            Marshal.ReleaseComObject(range);
                        }
                        if(sheet != null) {
                            Marshal.ReleaseComObject(sheet);
                        }
                        if(sheets != null) {
                            Marshal.ReleaseComObject(sheets);
                        }
                    }
                });
            }
            tree.Focus();
        }

        /// <summary>
        /// The context menu and its four items are created on the first right-click and then
        /// reused.
        /// </summary>
        private ObroVik.AddIns.AdxControls.Button treeButton;
        private ObroVik.AddIns.AdxControls.ContextMenu contextMenu;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuEditPath;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuEditWorkbook;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuEditWorksheet;
        private ObroVik.AddIns.AdxControls.ContextMenuItem menuOpenSource;
        /// <summary>
        /// Does nothing while a cell or sheet name is being edited in Excel. The clicked node
        /// becomes the sole selection unless it is already selected. With the type filter on "all",
        /// the selected links must share one type; for mixed types with more than one link a
        /// message is shown instead of the menu. A single link always has its own type.
        /// </summary>
        private void showContextMenu(System.Drawing.Point point, TableNode activeNode = null) {
            if(adxRangeUtils.IsEditingCell || adxRangeUtils.IsEditingSheetName) {
                return;
            }
            if(activeNode == null) {
                activateNodeByPoint(point);
            }
            else if(!activeNode.Selected) {
                tree.ClearSelection();
                activeNode.Focused = true;
            }
            if(this.contextMenu == null) {
                this.contextMenu = new ObroVik.AddIns.AdxControls.ContextMenu();
                this.contextMenu.Closed += on_ContextMenuClosed;

                menuEditPath = new ObroVik.AddIns.AdxControls.ContextMenuItem();
                menuEditPath.Text = ui.contextItemChangePath;
                menuEditPath.ToolTipText = ui.contextItemChangePath;
                menuEditPath.Click += on_MenuEditClick;
                this.contextMenu.Items.Add(menuEditPath);
                
                menuEditWorkbook = new ObroVik.AddIns.AdxControls.ContextMenuItem();
                menuEditWorkbook.Text = ui.contextItemChangeWorkbook;
                menuEditWorkbook.ToolTipText = ui.contextItemChangeWorkbook;
                menuEditWorkbook.Click += on_MenuEditClick;
                this.contextMenu.Items.Add(menuEditWorkbook);

                menuEditWorksheet = new ObroVik.AddIns.AdxControls.ContextMenuItem();
                menuEditWorksheet.Text = ui.contextItemChangeSheet;
                menuEditWorksheet.ToolTipText = ui.contextItemChangeSheet;
                menuEditWorksheet.Click += on_MenuEditClick;
                this.contextMenu.Items.Add(menuEditWorksheet);

                menuOpenSource = new ObroVik.AddIns.AdxControls.ContextMenuItem();
                menuOpenSource.Text = ui.contextItemOpenSource;
                menuOpenSource.ToolTipText = ui.contextItemOpenSource;
                menuOpenSource.Click += on_MenuOpenSourceClick;
                this.contextMenu.Items.Add(menuOpenSource);

            }
            if(this.tree.SelectedNodes != null) {
                LinkType selectedLinkType = getSelectedLinkType();
                List<LinkItem> links = new List<LinkItem>();
                foreach(ObroVik.AddIns.AdxControls.TableNode node in this.tree.SelectedNodes) {
                    if(node.Level == 1) {
                        int linkIndex = (int)node.Tag;
                        LinkItem link = this.references[linkIndex];
                        if(link != null) {
                            links.Add(link);
                        }
                    }
                }
                if(links.Count <= 0) {
                    return;
                }

                // The type of the first link is kept only if every selected link has it.
                if(selectedLinkType == LinkType.xlAll) {
                    selectedLinkType = links[0].LinkType;
                    if(links.Count(l => l.LinkType == selectedLinkType) != links.Count) {
                        selectedLinkType = LinkType.xlAll;
                    }
                }
                if(selectedLinkType == LinkType.xlAll) {
                    if(links.Count > 1) {
                        Messages.ShowInformation(AddinImages.find_broken_links_all_16_64, msg.msgSelectLinksTheSameType, t.ProductNameShort);
                        return;
                    }
                }
                menuEditPath.Visible = menuEditPath.Enabled = true;
                menuEditWorkbook.Visible = menuEditWorkbook.Enabled = true;
                menuEditWorksheet.Visible = menuEditWorksheet.Enabled = true;
                // Open Source is enabled only for exactly one link whose state is Ok or
                // NotSupported.
                menuOpenSource.Enabled = links.Count == 1 && (links[0].State == LinkState.Ok || links[0].State == LinkState.NotSupported);

                // File links show only the path item, and cell links only the sheet item.
                // Reference links keep all three edit items, and email links get no menu.
                switch (selectedLinkType) {
                    case LinkType.xlLinkToFile:
                        menuEditWorkbook.Visible = menuEditWorkbook.Enabled = false;
                        menuEditWorksheet.Visible = menuEditWorksheet.Enabled = false;
                        break;
                    case LinkType.xlLinkToCell:
                        menuEditPath.Visible = menuEditPath.Enabled = false;
                        menuEditWorkbook.Visible = menuEditWorkbook.Enabled = false;
                        break;
                    case LinkType.xlAll:
                    case LinkType.xlLinkToEmail:
                        return;
                }
                returnFocusToTree = true;
                // The menu is shown only if at least one item is enabled, with its DPI synced to
                // the pane first.
                if(menuEditPath.Enabled || menuEditWorkbook.Enabled || menuEditWorksheet.Enabled || menuOpenSource.Enabled) {
                    this.contextMenu.DPI = DPI;
                    this.contextMenu.Show(point);
                    this.contextMenu.Focus();
                }
            }
        }

        /// <summary>
        /// Clears returnFocusToTree so that the closing menu leaves focus where the opened source
        /// put it. A reference or cell link in state Ok reuses the open workbook of that file name
        /// or opens the file, activates it and selects the referenced cell on its sheet. Any other
        /// link is started through the shell as a URI if ReferenseDir is an absolute URI, otherwise
        /// as a file if one exists. COM errors are shown per node as warnings.
        /// </summary>
        private void on_MenuOpenSourceClick(object sender, EventArgs e) {
            returnFocusToTree = false;
            if(this.tree.SelectedNodes == null) {
                return;
            }
            String fileName;
            Workbook book = null;
            Range range = null;
            Workbooks excelWorkbooks = (ExcelAppObj as _Application).Workbooks;
            Workbook SelectWorkbook = (ExcelAppObj as _Application).ActiveWorkbook;
            try {
                if(excelWorkbooks != null) {
                    foreach(ObroVik.AddIns.AdxControls.TableNode node in this.tree.SelectedNodes) {
                        if(node.Level != 0) {
                            int linkIndex = (int)node.Tag;
                            try {
                                LinkItem link = this.references[linkIndex];
                                LinkType linkType = link.LinkType;
                                switch (linkType) {
                                    case LinkType.xlReference:
                                    case LinkType.xlLinkToCell:
                                        if(link.State == LinkState.Ok) {
                                            fileName = link.GetDirWithFileName();
                                            if(ExcelHelper.IsWorkbookOpen(ExcelAppObj as _Application, fileName)) {
                                                // An open book is looked up by file name only,
                                                // without its folder.
                                                book = excelWorkbooks[System.IO.Path.GetFileName(fileName)];
                                            }
                                            else {
                                                book = excelWorkbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing, Type.Missing);
                                            }
                                            if(book != null) {
                                                adxWorkbookUtils.ActivateIfNotActive(book);
                                                ExcelHelper.GetSheet(book, link.ReferenseSheet, sheet => {
                                                    // Activate is called through late binding on the
                                                    // sheet object passed to the callback.
                                                    sheet.GetType().InvokeMember("Activate", BindingFlags.InvokeMethod, null, sheet, null);
                                                    range = sheet.get_Range(link.ReferenseCell, Type.Missing);
                                                    if(range != null && sheet.Visible == XlSheetVisibility.xlSheetVisible) {
                                                        range.Select();
                                                    }
                                                });
                                            }
                                        }
                                        break;
                                    default:
                                        if(Uri.IsWellFormedUriString(link.ReferenseDir, UriKind.Absolute)) {
                                            Process.Start(link.ReferenseDir);
                                        }
                                        else {
                                            fileName = link.GetDirWithFileName();
                                            if(File.Exists(fileName)) {
                                                Process.Start(fileName);
                                            }
                                        }
                                        break;
                                }
                            }
                            catch(COMException exception) {
                                Messages.ShowWarning(AddinImages.find_broken_links_all_16_64, exception.Message, t.ProductNameShort);
                            }
                            finally {
                                if(book != null) {
                                    Marshal.ReleaseComObject(book);
                                }
                                if(range != null) {
                                    Marshal.ReleaseComObject(range);
                                }
                            }
                        }
                    }
                }
            }
            finally {
                if(excelWorkbooks != null) {
                    Marshal.ReleaseComObject(excelWorkbooks);
                }
                if(SelectWorkbook != null) {
                    Marshal.ReleaseComObject(SelectWorkbook);
                }
            }
        }

        /// <summary>
        /// Returns focus to the tree after the menu closes unless Open Source cleared the flag.
        /// </summary>
        private void on_ContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e) {
            if(returnFocusToTree) {
                tree.Focus();
            }
        }

        /// <summary>
        /// The point is in screen coordinates and is converted to the tree's client area before
        /// hit-testing. A node that is not yet selected becomes the sole selection.
        /// </summary>
        private void activateNodeByPoint(System.Drawing.Point point) {
            ObroVik.AddIns.AdxControls.CellParams hparams = this.tree.HitTest(this.tree.PointToClient(point));
            if(hparams != null && hparams.Node != null && !hparams.Node.Selected) {
                tree.ClearSelection();
                hparams.Node.Focused = true;
            }
        }

        /// <summary>
        /// Keeps the Find button right-aligned: x = panel width - button width - scaled indent.
        /// With a 346-pixel panel, a 90-pixel button and an indent that stays 13, x is 243. Layout
        /// is suspended for the move and resumed in the finally block.
        /// </summary>
        private void changeSizes() {
            try {
                SuspendLayout();
                this.butonFindLinks.Location = new System.Drawing.Point(this.panelTop.ClientRectangle.Width - this.butonFindLinks.Width - DPIUtils.GetDPISize(rightIndent, this.DPI), this.butonFindLinks.Location.Y);
                this.mainTemplate.UpdateAutoScrollSize();
            }
            finally {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Hands keyboard focus to the host window when its handle is known.
        /// </summary>
        private void returnFocusToHost() {
            if((this.HostHandle != IntPtr.Zero)) {
                WinAPI.SetFocus(HostHandle);
            }
        }

        /// <summary>
        /// Clearing both values makes the next on_ADXBeforeTaskPaneShow keep the pane hidden unless
        /// it is opened from the ribbon.
        /// </summary>
        private void closeTaskPane() {
            shownForHost = IntPtr.Zero;
            AddinManager.Getinstance().enableTaskPane = false;
        }

        /// <summary>
        /// True as soon as any child's link state is not Ok; NotSupported counts here.
        /// </summary>
        private bool hasBrokenLinks() {
            foreach (ObroVik.AddIns.AdxControls.TableNode node in this.tree.Nodes) {
                if(node.HasChilds) {
                    foreach(ObroVik.AddIns.AdxControls.TableNode childNode in node.Nodes) {
                        int linkIndex = (int)childNode.Tag;
                        if(this.references[linkIndex].State != LinkState.Ok) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Shows or hides rows without rescanning. With onlyBroken, Ok and NotSupported links are
        /// hidden. The other rows are shown when their type matches the combo entry or the entry is
        /// "all", and with no combo entry every row is hidden. A group is visible only if at least
        /// one child is. The focused node is cleared and loading ends in the finally block.
        /// </summary>
        private void filterLinks(bool onlyBroken) {
            this.tree.BeginLoadNodes();
            try {
                foreach(ObroVik.AddIns.AdxControls.TableNode node in this.tree.Nodes) {
                    if(node.HasChilds) {
                        bool visible = false;
                        foreach(ObroVik.AddIns.AdxControls.TableNode childNode in node.Nodes) {
                            int index = (int)childNode.Tag;
                            int i = comboBoxLinksType.SelectedIndex;
                            List<object> items = comboBoxLinksType.Items;
                            LinkTypeItem itemLinkType = i >= 0 && i < items.Count ? items[i] as LinkTypeItem : null;
                            var link = this.references[index];
                            var lstate = link.State;
                            if(onlyBroken) {
                                if(lstate == LinkState.Ok || lstate == LinkState.NotSupported) {
                                    childNode.Visible = false;
                                    continue;
                                }
                            }
                            if(itemLinkType != null) {
                                if(link.LinkType == itemLinkType.ID || itemLinkType.ID == LinkType.xlAll) {
                                    childNode.Visible = visible = true;
                                    continue;
                                }
                            }
                            childNode.Visible = false;
                        }
                        node.Visible = visible;
                    }
                }
            }
            finally {
                tree.FocusedNode = null;
                this.tree.EndLoadNodes();
            }
        }

        /// <summary>
        /// Reads an address starting at PositionStart while characters are letters, digits, $, [, ]
        /// or :. It stores the text and the index of the first other character, relative to the
        /// string it was given. From "$A$1:B2+C3" it gives "$A$1:B2" with PositionEnd at '+'. If
        /// the start character is not allowed, the address is empty. Running off the end sets
        /// PositionEnd to the length.
        /// </summary>
        private void findCellAddress(string SourceSearch, int PositionStart) {
            StringBuilder referenceValue = new StringBuilder();
            for(int i = PositionStart; i < SourceSearch.Length; i++) {
                char chr = SourceSearch[i];
                if(!(char.IsLetterOrDigit(chr) || (chr.ToString().IndexOf("$") > -1) || (chr.ToString().IndexOf("[") > -1) || (chr.ToString().IndexOf("]") > -1) || (chr.ToString().IndexOf(":") > -1))) {
                    cellAddress.Address = referenceValue.ToString();
                    cellAddress.PositionEnd = i;
                    return;
                }
                referenceValue.Append(chr);
            }
            cellAddress.Address = referenceValue.ToString();
            cellAddress.PositionEnd = SourceSearch.Length;
        }

        /// <summary>
        /// Pair written by findCellAddress: the address text and the index just past it.
        /// </summary>
        public struct CellAddress {
            public string Address;
            public int PositionEnd;
            public CellAddress(string Address, int PositionEnd) {
                this.Address = Address;
                this.PositionEnd = PositionEnd;
            }
        }

        #region Designer-ObroVik.XL.ADXExcelTaskPane

        /// <summary>
        /// Disposes designer components when disposing, then the base pane.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private AdxControls.Panel panelHeader;
        private TaskPaneTemplate mainTemplate;
        public Table tree;
        private TableColumn tableColumnLink;
        private TableColumn tableColumnAction;
        private TableColumn tableColumnPath;
        private AdxControls.Panel panelMain;
        private AdxControls.Panel panelTop;
        private AdxControls.Label labelTreeCaption;
        private AdxControls.Button butonFindLinks;
        private AdxControls.CheckBox checkBoxEditBrokenOnly;
        private AdxControls.ComboBox comboBoxLinksType;

        /// <summary>
        /// Builds the controls and wires the tree, combo, checkbox, button and pane events to the
        /// handlers below. The Action column is created hidden and serves only as the per-node flag
        /// store used by the edit methods.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADXExcelTaskPane1));
            this.panelHeader = new ObroVik.AddIns.AdxControls.Panel();
            this.mainTemplate = new ObroVik.AddIns.Templates.TaskPaneTemplate();
            this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.tree = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnLink = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnAction = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnPath = new ObroVik.AddIns.AdxControls.TableColumn();
            this.panelTop = new ObroVik.AddIns.AdxControls.Panel();
            this.butonFindLinks = new ObroVik.AddIns.AdxControls.Button();
            this.checkBoxEditBrokenOnly = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelTreeCaption = new ObroVik.AddIns.AdxControls.Label();
            this.comboBoxLinksType = new ObroVik.AddIns.AdxControls.ComboBox();
            this.mainTemplate.InnerPanel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.PanelType = ObroVik.AddIns.AdxControls.PanelType.Header;
            this.panelHeader.Size = new System.Drawing.Size(382, 40);
            this.panelHeader.TabIndex = 7;
            // 
            // mainTemplate
            // 
            this.mainTemplate.BackColor = System.Drawing.Color.White;
            this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = -5;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.BottomPanel.Name = "bottomPanel";
            this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
            this.mainTemplate.BottomPanel.ShowAboutButton = true;
            this.mainTemplate.BottomPanel.ShowActivateButton = false;
            this.mainTemplate.BottomPanel.ShowBarMenu = true;
            this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
            this.mainTemplate.BottomPanel.ShowF1Button = true;
            this.mainTemplate.BottomPanel.ShowHelpButton = true;
            this.mainTemplate.BottomPanel.ShowHomeButton = false;
            this.mainTemplate.BottomPanel.ShowLogoButton = true;
            this.mainTemplate.BottomPanel.ShowNoticeButton = false;
            this.mainTemplate.BottomPanel.ShowOptionsButton = false;
            this.mainTemplate.BottomPanel.ShowSupportButton = true;
            this.mainTemplate.BottomPanel.TabIndex = 2;
            this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainTemplate.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.HeaderPanel.Name = "Header";
            this.mainTemplate.HeaderPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.TinyHeader;
            this.mainTemplate.HeaderPanel.Size = new System.Drawing.Size(350, 3);
            this.mainTemplate.HeaderPanel.TabIndex = 0;
            this.mainTemplate.HeaderPanelHeight = 3;
            // 
            // mainTemplate.InnerPanel
            // 
            this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
            this.mainTemplate.InnerPanel.Controls.Add(this.panelTop);
            this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 3);
            this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainTemplate.InnerPanel.Name = "Panel";
            this.mainTemplate.InnerPanel.Padding = new System.Windows.Forms.Padding(2);
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.TinyHeader;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(350, 655);
            this.mainTemplate.InnerPanel.TabIndex = 1;
            this.mainTemplate.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.Name = "mainTemplate";
            this.mainTemplate.ShowAboutButton = true;
            this.mainTemplate.ShowActivateButton = false;
            this.mainTemplate.ShowBarMenu = true;
            this.mainTemplate.ShowHeaderPanel = true;
            this.mainTemplate.ShowHelpButton = true;
            this.mainTemplate.ShowLogoButton = true;
            this.mainTemplate.ShowNoticeButton = false;
            this.mainTemplate.ShowOptionsButton = false;
            this.mainTemplate.ShowSupportButton = true;
            this.mainTemplate.ShowToolBarPanel = false;
            this.mainTemplate.Size = new System.Drawing.Size(350, 658);
            this.mainTemplate.TabIndex = 2;
            this.mainTemplate.ThreadInfoProperties = null;
            this.mainTemplate.ToolBarPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.ToolBarPanel.Name = "toolBarPanel";
            this.mainTemplate.ToolBarPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.TinyHeader;
            this.mainTemplate.ToolBarPanel.Size = new System.Drawing.Size(150, 100);
            this.mainTemplate.ToolBarPanel.TabIndex = 0;
            this.mainTemplate.ToolBarPanel.Visible = false;
            this.mainTemplate.ToolBarPanelHeight = 100;
            this.mainTemplate.UseAutoScroll = false;
            this.mainTemplate.SizeChanged += new System.EventHandler(this.onMainTemplate_SizeChanged);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.tree);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(2, 126);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(8, 0, 8, 8);
            this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.Header;
            this.panelMain.Size = new System.Drawing.Size(346, 527);
            this.panelMain.TabIndex = 3;
            // 
            // tree
            // 
            this.tree.AutoHeightMaxValue = 0;
            this.tree.ColumnHeadersVisible = true;
            this.tree.Columns.Add(this.tableColumnLink);
            this.tree.Columns.Add(this.tableColumnAction);
            this.tree.Columns.Add(this.tableColumnPath);
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.None;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tree.HighlightedText = null;
            this.tree.Location = new System.Drawing.Point(8, 0);
            this.tree.MultiSelect = true;
            this.tree.Name = "tree";
            this.tree.ShowBorder = false;
            this.tree.Size = new System.Drawing.Size(330, 519);
            this.tree.TabIndex = 0;
            this.tree.UseDefaultStyle = true;
            this.tree.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTree_FocusedNodeChanged);
            this.tree.NodeClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.onTree_NodeClick);
            this.tree.NodeRightClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.onTree_NodeRightClick);
            this.tree.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.onTree_BeforeDrawNode);
            this.tree.DrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.onTree_DrawNode);
            this.tree.NeedShowButtonsForNode += new ObroVik.AddIns.AdxControls.TableShowButtonsEventHandler(this.onTree_NeedShowButtonsForNode);
            // 
            // tableColumnLink
            // 
            this.tableColumnLink.AllowHighlightText = true;
            this.tableColumnLink.AllowSort = false;
            this.tableColumnLink.Caption = "treeList";
            this.tableColumnLink.Checked = false;
            this.tableColumnLink.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnLink.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Hierarchy;
            this.tableColumnLink.FieldName = "treeListColumn1";
            this.tableColumnLink.Fixed = true;
            this.tableColumnLink.FullSizeButtons = false;
            this.tableColumnLink.Image = null;
            this.tableColumnLink.ImageSprite = null;
            this.tableColumnLink.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnLink.Items")));
            this.tableColumnLink.MaxPopupItemsCount = 10;
            this.tableColumnLink.MinimumWidth = 5;
            this.tableColumnLink.NullValue = "";
            this.tableColumnLink.ShowHeaderCheckBox = false;
            this.tableColumnLink.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnLink.Visible = true;
            this.tableColumnLink.Width = 110;
            // 
            // tableColumnAction
            // 
            this.tableColumnAction.AllowHighlightText = true;
            this.tableColumnAction.AllowSort = false;
            this.tableColumnAction.Caption = "Action";
            this.tableColumnAction.Checked = false;
            this.tableColumnAction.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnAction.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.String;
            this.tableColumnAction.FieldName = "Action";
            this.tableColumnAction.Fixed = false;
            this.tableColumnAction.FullSizeButtons = false;
            this.tableColumnAction.Image = null;
            this.tableColumnAction.ImageSprite = null;
            this.tableColumnAction.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnAction.Items")));
            this.tableColumnAction.MaxPopupItemsCount = 10;
            this.tableColumnAction.MinimumWidth = 5;
            this.tableColumnAction.NullValue = "";
            this.tableColumnAction.ShowHeaderCheckBox = false;
            this.tableColumnAction.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnAction.Visible = false;
            this.tableColumnAction.Width = 20;
            // 
            // tableColumnPath
            // 
            this.tableColumnPath.AllowHighlightText = true;
            this.tableColumnPath.AllowSort = true;
            this.tableColumnPath.Caption = "Path";
            this.tableColumnPath.Checked = false;
            this.tableColumnPath.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnPath.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.String;
            this.tableColumnPath.FieldName = "Path";
            this.tableColumnPath.Fixed = false;
            this.tableColumnPath.FullSizeButtons = false;
            this.tableColumnPath.Image = null;
            this.tableColumnPath.ImageSprite = null;
            this.tableColumnPath.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnPath.Items")));
            this.tableColumnPath.MaxPopupItemsCount = 10;
            this.tableColumnPath.MinimumWidth = 5;
            this.tableColumnPath.NullValue = "";
            this.tableColumnPath.ShowHeaderCheckBox = false;
            this.tableColumnPath.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.tableColumnPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnPath.Visible = true;
            this.tableColumnPath.Width = 80;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.butonFindLinks);
            this.panelTop.Controls.Add(this.comboBoxLinksType);
            this.panelTop.Controls.Add(this.checkBoxEditBrokenOnly);
            this.panelTop.Controls.Add(this.labelTreeCaption);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(2, 2);
            this.panelTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTop.Name = "panelTop";
            this.panelTop.PanelType = ObroVik.AddIns.AdxControls.PanelType.Header;
            this.panelTop.Size = new System.Drawing.Size(346, 124);
            this.panelTop.TabIndex = 0;
            // 
            // butonFindLinks
            // 
            this.butonFindLinks.Badge = -1;
            this.butonFindLinks.BadgeImage = null;
            this.butonFindLinks.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.butonFindLinks.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Outline;
            this.butonFindLinks.DisabledBadgeImage = null;
            this.butonFindLinks.DisabledImage = null;
            this.butonFindLinks.DisabledImageSprite = null;
            this.butonFindLinks.DisableTableStyle = false;
            this.butonFindLinks.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.butonFindLinks.Image = null;
            this.butonFindLinks.ImageSprite = null;
            this.butonFindLinks.Location = new System.Drawing.Point(240, 19);
            this.butonFindLinks.Name = "butonFindLinks";
            this.butonFindLinks.Size = new System.Drawing.Size(90, 24);
            this.butonFindLinks.TabIndex = 0;
            this.butonFindLinks.Text = "Find links";
            this.butonFindLinks.WithArrow = false;
            this.butonFindLinks.Click += new System.EventHandler(this.onButtonFindLinks_Click);
            // 
            // checkBoxEditBrokenOnly
            // 
            this.checkBoxEditBrokenOnly.AutoSize = true;
            this.checkBoxEditBrokenOnly.Location = new System.Drawing.Point(10, 55);
            this.checkBoxEditBrokenOnly.Name = "checkBoxEditBrokenOnly";
            this.checkBoxEditBrokenOnly.Size = new System.Drawing.Size(111, 19);
            this.checkBoxEditBrokenOnly.TabIndex = 1;
            this.checkBoxEditBrokenOnly.Text = "Broken links only";
            this.checkBoxEditBrokenOnly.UseDefaultStyle = true;
            this.checkBoxEditBrokenOnly.CheckedChanged += new System.EventHandler(this.on_checkBoxBrokenOnlyCheckedChanged);
            // 
            // labelTreeCaption
            // 
            this.labelTreeCaption.AutoSize = true;
            this.labelTreeCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelTreeCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelTreeCaption.Enabled = false;
            this.labelTreeCaption.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTreeCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109))))); 
            this.labelTreeCaption.LabelType = ObroVik.AddIns.AdxControls.LabelType.Large;
            this.labelTreeCaption.Location = new System.Drawing.Point(12, 96);
            this.labelTreeCaption.Name = "labelTreeCaption";
            this.labelTreeCaption.Size = new System.Drawing.Size(93, 21);
            this.labelTreeCaption.TabIndex = 2;
            this.labelTreeCaption.Text = "Search result:";
            // 
            // comboBoxLinksType
            // 
            this.comboBoxLinksType.AllowOnlyNumbers = false;
            this.comboBoxLinksType.AllowPopupWhenTextChanged = true;
            this.comboBoxLinksType.AutoResetErrorMode = true;
            this.comboBoxLinksType.DescriptionWidthPercent = 65;
            this.comboBoxLinksType.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Qucik;
            this.comboBoxLinksType.IsDropDown = true;
            this.comboBoxLinksType.IsSymbolsTyping = false;
            this.comboBoxLinksType.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxLinksType.Items")));
            this.comboBoxLinksType.Location = new System.Drawing.Point(10, 20);
            this.comboBoxLinksType.MaxLength = 32767;
            this.comboBoxLinksType.MaxPopupItemsCount = 10;
            this.comboBoxLinksType.Name = "comboBoxLinksType";
            this.comboBoxLinksType.PasswordChar = '\0';
            this.comboBoxLinksType.Placeholder = null;
            this.comboBoxLinksType.SelectedIndex = -1;
            this.comboBoxLinksType.ShowDropButton = true;
            this.comboBoxLinksType.ShowImages = true;
            this.comboBoxLinksType.Size = new System.Drawing.Size(179, 23);
            this.comboBoxLinksType.TabIndex = 0;
            this.comboBoxLinksType.UseDefaultStyle = true;
            this.comboBoxLinksType.Value = "";
            this.comboBoxLinksType.SelectedIndexChanged += new System.EventHandler(this.comboBoxLinksType_SelectedIndexChanged);
            this.comboBoxLinksType.GetImage += new ObroVik.AddIns.AdxControls.GetImageEventHandler(this.comboBoxLinksType_GetImage);
            // 
            // ADXExcelTaskPane1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(350, 658);
            this.Controls.Add(this.mainTemplate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ADXExcelTaskPane1";
            this.Text = "Find Broken Links";
            this.ADXBeforeTaskPaneShow += new ObroVik.XL.ADXBeforeTaskPaneShowEventHandler(this.on_ADXBeforeTaskPaneShow);
            this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.on_ADXAfterTaskPaneShow);
            this.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(this.on_ADXAfterTaskPaneHide);
            this.ADXBeforeCellEdit += new ObroVik.XL.ADXBeforeCellEditEventHandler(this.on_ADXBeforeCellEdit);
            this.ADXAfterCellEdit += new ObroVik.XL.ADXAfterCellEditEventHandler(this.on_ADXAfterCellEdit);
            this.ADXKeyFilter += new ObroVik.XL.ADXKeyFilterEventHandler(this.on_ADXKeyFilter);
            this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.on_ADXPostMessageReceived);
            this.ADXCloseButtonClick += new ObroVik.XL.ADXCloseButtonClickEventHandler(this.on_ADXCloseButtonClick);
            this.ADXSplitterMove += new ObroVik.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.on_ADXSplitterMove);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.VisibleChanged += new System.EventHandler(this.on_VisibleChanged);
            this.mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// While the region state is TaskPaneShown, a visibility change hands focus back to the
        /// host window.
        /// </summary>
        private void on_VisibleChanged(object sender, EventArgs e) {
            if (this.RegionState == ADXRegionState.TaskPaneShown) {
                this.returnFocusToHost();
            }
        }

        /// <summary>
        /// Returns focus to the host, saves the checkbox state and clears the tree. The references
        /// list is kept until the next scan. Errors are logged, not rethrown.
        /// </summary>
        private void on_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e) {
            try {
                this.returnFocusToHost();
                registrySave();
                tree.Nodes.Clear();
            }
            catch(Exception ex) {
                AddinManager.Logger.AddException("on_ADXAfterTaskPaneHide", ex);
            }
        }

        /// <summary>
        /// wParam value the pane posts to itself after it is shown; on_ADXPostMessageReceived
        /// answers it.
        /// </summary>
        IntPtr msg_set_menu_visible = new IntPtr(70);
        /// <summary>
        /// On that wParam, asks the ExcelPaneContainer to update its forms for this window handle.
        /// Other posted messages are ignored.
        /// </summary>
        private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e) {
            if(e.WParam == msg_set_menu_visible) {
                if(this.ContainerControl != null && this.ContainerControl is ObroVik.AddIns.Common.ExcelPaneContainer) {
                    (this.ContainerControl as ObroVik.AddIns.Common.ExcelPaneContainer).UpdateForms(this.Handle);
                }
                return;
            }
        }

        /// <summary>
        /// After the pane appears, posts the wParam handled above and focuses the Find button. If
        /// the pane was opened by a ribbon click, a one-shot 300 ms timer stops and disposes itself
        /// on its first tick and then starts a scan. Sizes are then adjusted.
        /// </summary>
        private void on_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e) {
            this.ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);

            this.butonFindLinks.Focus();
            if(AddinManager.Getinstance().RibbonClicked) {
                Timer timer = new Timer();
                timer.Interval = 300;
                timer.Tick += (obj, arg) => {
                    (obj as Timer).Stop();
                    (obj as Timer).Dispose();
                    this.doClick();
                };
                timer.Start();
            }
            changeSizes();
        }

        /// <summary>
        /// Splitter moves are handed to the shared pane manager.
        /// </summary>
        private void on_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e) {
            ObroVik.AddIns.Common.XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
        }

        private void on_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e) {
            closeTaskPane();
        }

        /// <summary>
        /// The pane is disabled while a cell is being edited in Excel and re-enabled in
        /// on_ADXAfterCellEdit.
        /// </summary>
        private void on_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e) {
            adxUtils.EnableControl(this, false);
        }

        private void on_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e) {
            adxUtils.EnableControl(this, true);
        }

        /// <summary>
        /// The pane becomes visible only when shown from the ribbon, when the manager's enable flag
        /// is set, or when it was already shown for a host. The remove tag clears that last case
        /// first. The flag and the tag are reset on every call, so each applies to one show. The
        /// first visible show records the current host handle.
        /// </summary>
        private void on_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e) {
            if (this.Item.Tag == ObroVik.AddIns.Common.XlTaskPanesManager.RemoveShownForHostTag) {
                this.shownForHost = IntPtr.Zero;
            }

            this.Visible = this.Item.Tag == ObroVik.AddIns.Common.XlTaskPanesManager.ShownFromRibbonTag || AddinManager.Getinstance().enableTaskPane || shownForHost != IntPtr.Zero;
            AddinManager.Getinstance().enableTaskPane = false;
            this.Item.Tag = null;
            if (shownForHost == IntPtr.Zero && this.Visible) {
                shownForHost = this.HostHandle;
            }
            if (this.Visible) {
                ObroVik.AddIns.Common.XlTaskPanesManager.CheckTaskPaneUserSize(this, 0);
                this.mainTemplate?.BottomPanel?.UpdateState();
            }
        }

        /// <summary>
        /// Ctrl+F and Ctrl+Alt+F get action value 3; every other key gets 48.
        /// </summary>
        private void on_ADXKeyFilter(object sender, ADXKeyFilterEventArgs e) {
            e.Action = (ADXKeyFilterAction)48;
            if((e.Control && e.KeyCode == Keys.F) || (e.Control && e.Alt && e.KeyCode == Keys.F)) {
                e.Action = (ADXKeyFilterAction)3;
            }
        }

        private void on_Shown(object sender, EventArgs e) {

        }

        /// <summary>
        /// Re-filters the existing rows; no new scan runs.
        /// </summary>
        private void on_checkBoxBrokenOnlyCheckedChanged(object sender, EventArgs e) {
            filterLinks(this.checkBoxEditBrokenOnly.Checked);
        }

        // Tree

        private void onTree_BeforeDrawNode(object sender, TableDrawNodeEventArgs e) {
            // For link rows, the default image is turned off because onTree_DrawNode paints it.
            // NotSupported links get grey text, and other non-Ok states a tinted background unless
            // the row is selected.
            if(e.Node.Level == 1) {
                e.DrawImage = false;
                int index = (int)e.Node.Tag;
                LinkState state = this.references[index].State;
                if(state != LinkState.Ok) {
                    if(state == LinkState.NotSupported) {
                        e.Style.ChangeForeColor(Color.FromArgb(0x88, 0x88, 0x88));
                    }
                    else if (!e.Node.Selected) { 
                        e.Style.ChangeBackColor(Color.FromArgb(0xFF, 0xE1, 0xD9));
                    }
                }
            }
        }

        /// <summary>
        /// Paints the state icon in the link column at the scaled left arrow padding, centred
        /// vertically. A 24-pixel cell with a 16-pixel icon puts it 4 pixels below the cell top.
        /// NotSupported icons are drawn through clMatrix at a third of their opacity, and the
        /// attributes are disposed right after.
        /// </summary>
        private void onTree_DrawNode(object sender, TableDrawNodeEventArgs e) {
            if(e.Node.Level == 1 && e.Column == tableColumnLink) {
                Image img = e.Node.ImageSprite.GetImage(this.DPI);
                if(img != null) {
                    Size imgSize = img.Size;
                    System.Drawing.Rectangle rect = e.PaintArgs.CellBounds;
                    System.Drawing.Point point = new System.Drawing.Point(
                        DPIUtils.GetDPISize(e.Style.ArrowPaddings.Left, this.DPI),
                        rect.Top + (rect.Height - imgSize.Height) / 2
                    );
                    int index = (int)e.Node.Tag;
                    LinkItem link = this.references[index];
                    if(link != null && link.State == LinkState.NotSupported) {
                        clMatrix.Matrix33 = 0.33F;
                        ImageAttributes imgAttributes = new ImageAttributes();
                        imgAttributes.SetColorMatrix(clMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                        e.PaintArgs.Graphics.DrawImage(img, new System.Drawing.Rectangle(point, imgSize), 0, 0, imgSize.Width, imgSize.Height, GraphicsUnit.Pixel, imgAttributes);
                        imgAttributes.Dispose();
                        return;
                    }
                    e.PaintArgs.Graphics.DrawImage(img, point);
                }
            }
        }

        /// <summary>
        /// e.Location is passed on as the menu's screen position.
        /// </summary>
        private void onTree_NodeRightClick(object sender, TableNodeClickEventArgs e) {
            showContextMenu(e.Location, e.Node);
        }

        /// <summary>
        /// Hides row buttons on group rows and on levels 4 and 5.
        /// </summary>
        private void onTree_NeedShowButtonsForNode(object sender, TableShowButtonsEventArgs e) {
            if(e.Node.Level == 0 || e.Node.Level == 4 || e.Node.Level == 5) {
                e.Show = false;
            }
        }

        /// <summary>
        /// Moving focus to a row navigates to that link in the workbook.
        /// </summary>
        private void onTree_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e) {
            selectLinkLocation(e.Node);
        }

        /// <summary>
        /// A click on the row that already has focus navigates again; focus changes are handled in
        /// onTree_FocusedNodeChanged.
        /// </summary>
        private void onTree_NodeClick(object sender, TableNodeClickEventArgs e) {
            if(e.Node == tree.FocusedNode) {
                selectLinkLocation(e.Node);
            }
        }

        private void onButtonFindLinks_Click(object sender, EventArgs e) {
            doClick();
        }

        private void onMainTemplate_SizeChanged(object sender, EventArgs e) {
            changeSizes();
        }

        /// <summary>
        /// Sends the action by menu item: path, workbook, or, for any other sender, sheet. The
        /// workbook is changed only when the chosen change method reports a change.
        /// </summary>
        private void on_MenuEditClick(object sender, EventArgs e) {
            bool result = false, changeAll = false;
            if(sender != null && sender == menuEditPath) {
                result = changeDirectory(this.tree.SelectedNodes, changeAll);
            }
            else if (sender != null && sender == menuEditWorkbook) {
                result = changeBookName(this.tree.SelectedNodes, changeAll);
            }
            else {
                result = changeSheetName(this.tree.SelectedNodes, changeAll);
            }
            if(result) {
                updateSelectedNodes(this.tree.SelectedNodes);
            }
        }

        /// <summary>
        /// A new type filter re-filters the rows with the current broken-only setting.
        /// </summary>
        private void comboBoxLinksType_SelectedIndexChanged(object sender, EventArgs e) {
            filterLinks(this.checkBoxEditBrokenOnly.Checked);
        }

        /// <summary>
        /// Picks the icon for each type entry. Entries with no matching type, and non-LinkTypeItem
        /// items, get the empty image.
        /// </summary>
        private void comboBoxLinksType_GetImage(object sender, GetImageEventArgs e) {
            LinkTypeItem item = e.Item as LinkTypeItem;
            if(item != null) {
                SpriteSet spr = null;
                switch (item.ID) {
                    case LinkType.xlReference:
                        spr = DPIImages.LinkTypeReference;
                        break;
                    case LinkType.xlLinkToFile:
                        spr = DPIImages.LinkTypeFile;
                        break;
                    case LinkType.xlLinkToCell:
                        spr = DPIImages.LinkTypeSheet;
                        break;
                    case LinkType.xlAll:
                        spr = DPIImages.LinkTypeAll;
                        break;
                }
                if(spr != null) {
                    e.Image = spr.GetImage(DPI);
                }
            }
            if(e.Image == null) {
                e.Image = DPIImages.Empty.GetImage(DPI);
            }
        }
    }
}
