/*
 * An Excel task pane that lists the backup copies of the active workbook and lets the user open or
 * restore one. Before each show it checks a one-shot flag on the add-in manager, reads the active
 * workbook's backup id, loads that id's backups into the hosted controls panel and records the id
 * in a registration list. Opening and restoring both look up the selected table row's ID in the
 * panel's backup list. The restore path validates the workbook before overwriting it. Workbook COM
 * references taken here are released in finally blocks. Closing the pane clears the registered
 * ids.
 */
namespace _TalraRen.AutoBackupTool
{
    using ObroVik.AddIns.AdxControls;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.XL;
    using ObroVik.AddIns.Templates;
    using ObroVik.Extensions;
    using ObroVik.NativeMethods;
    using ObroVik.XL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;

    public partial class AutoBackupRestore : ADXExcelTaskPane, ICommonTaskPane
    {
        /// <summary>
        /// Container for designer components; Dispose disposes it when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Backup ids this pane is registered for. RegisterBackupID keeps it free of duplicates,
        /// and closing the pane empties it.
        /// </summary>
        private List<string> showForBackupIds = new List<string>();

        /// <summary>
        /// Hosted panel holding the backup table and backupList; the open and restore handlers
        /// match the selected row's ID against backupList.
        /// </summary>
        public AutoBackupRestorePanel controlsPanel = new AutoBackupRestorePanel();

        /// <summary>
        /// Message code the pane posts to itself; the post-message handler compares WParam with it
        /// to decide whether to refresh the container's forms.
        /// </summary>
        private IntPtr msg_set_menu_visible = (IntPtr)99;

        internal TaskPaneTemplate mainTemplate;

        /// <summary>
        /// Docks the controls panel inside the template's inner panel, then sizes the pane from the
        /// current DPI: default panel width, and 500 scaled to DPI for the height. It also wires
        /// the help link and the restore button.
        /// </summary>
        public AutoBackupRestore()
        {
            adxUtils.Fix9728ToShowToolTip(this);
            InitializeComponent();

            controlsPanel.Owner = this;
            mainTemplate.innerPanel.Controls.Add(controlsPanel);
            controlsPanel.Dock = DockStyle.Fill;

            resetDPI();
            applyLanguage();
            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

            DPIUtils.RelocateDPIManually(this, true);
            DPIUtils.DecreaseFontSize4XP(this);
            this.ClientSize = new Size(DPIUtils.GetDefaultPanelWidth(DPI), DPIUtils.GetDPISize(500, DPI));

            this.mainTemplate.BottomPanel.AdxHelpLinkNeeded += new HelpLinkNeededEventHandler(onPanelBottom_HelpLinkNeeded);

            controlsPanel.buttonRestore.Click += new EventHandler(buttonRestore_Click);
        }

        /// <summary>
        /// The template stays hidden while DPI changes; OnADXDPIChanged shows it again.
        /// </summary>
        protected override void OnADXBeforeDPIChanged()
        {
            base.OnADXBeforeDPIChanged();
            if (this.mainTemplate != null)
                this.mainTemplate.Visible = false;
        }

        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);
            // The finally block makes the template visible even if rebuilding the icon or resizing
            // throws.
            try
            {
                this.resetDPI();
                this.ResetDPI(dpi, dpiFactor, true, false);
                this.changeSizes();
            }
            finally
            {
                if (this.mainTemplate != null)
                    this.mainTemplate.Visible = true;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.mainTemplate != null)
                this.mainTemplate.Visible = true;
        }

        protected override Type GetContainerControlType()
        {
            return typeof(ExcelPaneContainer);
        }

        /// <summary>
        /// The icon is rebuilt at 16 pixels scaled to the current DPI, so it is called again after
        /// every DPI change.
        /// </summary>
        private void resetDPI()
        {
            this.Icon = new Icon(AddinImages.backups_all, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
        }

        private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            e.Link = _TalraRen.AutoBackupTool.Localization.strings.ProductHelpLink;
        }

        private void applyLanguage()
        {
            Text = Localization.ui.AutoBackupPanelCaption;
        }

        private void AutoBackupRestore_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            ClearReferencesWithBackupIds();
        }

        /// <summary>
        /// Shared by the close-button handler and ProcessUserClosesTaskPane.
        /// </summary>
        private void ClearReferencesWithBackupIds()
        {
            controlsPanel.ShowAllBackups = false;
            showForBackupIds.Clear();
        }

        private void AutoBackupRestore_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
        }

        public bool IsRegisteredForBackupId(string backupId)
        {
            // A match is a culture-sensitive string.Compare result of zero.
            if (showForBackupIds.Exists(e => string.Compare(e, backupId) == 0))
                return true;
            return false;
        }

        public void RegisterBackupID(string backupId)
        {
            // Adds the id only when no equal entry exists, so registering twice leaves one entry.
            if (!showForBackupIds.Exists(e => string.Compare(e, backupId) == 0))
                showForBackupIds.Add(backupId);
        }

        public void UnRegisterBackupID(string backupId)
        {
            if (showForBackupIds.Exists(e => string.Compare(e, backupId) == 0))
                showForBackupIds.Remove(backupId);
        }

        private void AutoBackupRestore_Load(object sender, EventArgs e)
        {
            
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {

        }

        public void buttonOpen_Click(object sender, EventArgs e)
        {
            OpenSelectedBackup();
        }

        /// <summary>
        /// If the selected ID has no matching copy in backupList, nothing is opened, but the alert
        /// step and the final show still run.
        /// </summary>
        private void OpenSelectedBackup()
        {
            // Nothing is opened when no row is selected.
            if (controlsPanel.table.SelectedNode == null)
                return;
            string ID = Convert.ToString(controlsPanel.table.SelectedNode.GetValue("ID"));
            BackupCopy foundBackupCopy = controlsPanel.backupList.FirstOrDefault(i => i.CheckButtonID(ID));
            if (foundBackupCopy != null)
            {
                // On Excel version 14 or lower this pane hides before the copy opens.
                if ((int)adxExcelUtils.Application.appVersion <= 14)
                    this.Hide();

                foundBackupCopy.Open();
            }

            if ((int)adxExcelUtils.Application.appVersion <= 14)
            {
                // On those versions the newly active workbook's backup id is passed to every alert
                // pane instance. The workbook is released as soon as its id is read.
                var book = adxExcelUtils.Application.ActiveWorkbook;
                if (book != null)
                {
                    string thisBackupId = AutoBackup.GetBackupId(book);
                    Marshal.ReleaseComObject(book);
                    foreach (AutoBackupAlert alert in AddinManager.instance.AutoBackupCopyAlertTaskPaneItem.TaskPaneInstances)
                        alert.UserWantToShow(thisBackupId);
                }
            }
            // Shows the backup-copy alert pane on every call, whatever was opened.
            XlTaskPanesManager.ShowTaskPane(AddinManager.instance.AutoBackupCopyAlertTaskPaneItem, true);
        }

        /// <summary>
        /// Checks run in order: the workbook is saved, a row is selected, the row's copy exists,
        /// the file is not an http address, and the user confirms. For example, a never-saved book
        /// has an empty Path, so the unsaved message shows and the method returns. The finally
        /// block still releases the workbook.
        /// </summary>
        public void buttonRestore_Click(object sender, EventArgs e)
        {
            var book = adxExcelUtils.Application.excelApp.ActiveWorkbook;
            
            if (book != null)
            {
                try
                {
                    if (book.Path.Length == 0)
                    {
                        AutoBackup.ShowYouCouldNotRestoreUnsavedWorkbookMessage();
                        return;
                    }

                    if (controlsPanel.table.SelectedNode == null)
                    {
                        AutoBackup.PleaseSelectBackupCopyThatYouWantRestore();
                        return;
                    }

                    string backupID = Convert.ToString(controlsPanel.table.SelectedNode.GetValue("ID"));
                    BackupCopy foundBackupCopy = controlsPanel.backupList.FirstOrDefault(i => i.CheckButtonID(backupID));

                    if (foundBackupCopy != null)
                    {
                        string fullPath = book.FullName;
                        if (adxUtils.IsHttpAddress(fullPath))
                        {
                            AutoBackup.ShowFileOpenedFromNetworkPleaseOpenFromHardDriveAlsoYouCanSaveAsMessage(fullPath);
                            return;
                        }

                        if (AutoBackup.ShowDoYouWantToRestoreQuestion())
                        {
                            BackupCopy newBackup;
                            // On success, the new backup returned through the out parameter drives
                            // the after-restore message and the ribbon's restore command.
                            if (AutoBackup.RestoreFromFile(book, foundBackupCopy.Path, out newBackup))
                            {
                                AutoBackup.ShowAfterRestoreMessage(newBackup);
                                AddinManager.instance.UpdateRibbonRestoreCommand(newBackup.ID);
                            }
                            else
                            {
                                AutoBackup.ShowIsNotRestoredMessage();
                            }
                        }
                    }
                    
                }
                finally
                {
                    Marshal.ReleaseComObject(book);
                }
            }
        }

        /// <summary>
        /// Visibility comes from the add-in flag, and the flag is reset to false at the end, so a
        /// later show stays hidden unless something sets the flag again.
        /// </summary>
        private void AutoBackupRestore_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            Visible = AddinManager.instance.AllowToShowAutoBackupRestoreTaskPane;

            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
            if (Visible)
            {
                // The id stays empty when there is no active workbook or the helper returns
                // nothing; in either case no backups are loaded and nothing is registered.
                string backupId = string.Empty;
                Workbook book = adxExcelUtils.Application.excelApp.ActiveWorkbook;
                if (book != null)
                {
                    try
                    {
                        backupId = AutoBackup.GetBackupIdIfBookIsNotBackup(book);

                        // Falls back to Name when FullName is empty. Only the file-name part is
                        // shown, so "C:\x\a.xlsx" displays as "a.xlsx".
                        string workbookName = book.FullName;
                        if (string.IsNullOrEmpty(workbookName))
                            workbookName = book.Name;
                        controlsPanel.WorkbookName = System.IO.Path.GetFileName(workbookName);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
                        book = null;
                    }
                }

                if (!string.IsNullOrEmpty(backupId))
                {
                    controlsPanel.LoadBackups(backupId);
                    RegisterBackupID(backupId);
                }

                AddinManager.instance.AllowToShowAutoBackupRestoreTaskPane = false;

                adxUtils.WriteLine("@@@ AutoBackupRestore_ADXBeforeTaskPaneShow Visible", null);
            }
        }

        /// <summary>
        /// Shows the current backup id and the original file name in a message box.
        /// </summary>
        private void buttonShowProperties_Click(object sender, EventArgs e)
        {
            string backupID = AutoBackup.GetBackupId();
            string fullName = AutoBackup.GetOriginalFileName();
            MessageBox.Show(backupID + Environment.NewLine + fullName);
        }

        private void AutoBackupRestore_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            AutoBackup.RestoreLastBackup();
        }

        private void mainTemplate_SizeChanged(object sender, EventArgs e)
        {
            this.changeSizes();
        }

        private void changeSizes()
        {
        }

        private void AutoBackupRestore_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {
            XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
        }

        /// <summary>
        /// The hide-pane message hides this pane. Every message, including that one, is then passed
        /// on to the base WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_HIDE_PANE = 0x0488;
            switch (m.Msg)
            {
                default:
                    if (m.Msg == WM_HIDE_PANE)
                    {
                        this.Hide();
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        private void AutoBackupRestore_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            // Refreshes only when the posted WParam is the menu-visibility code and the container
            // is an ExcelPaneContainer.
            if (e.WParam == msg_set_menu_visible)
                if (ContainerControl != null && ContainerControl is ExcelPaneContainer)
                    (ContainerControl as ExcelPaneContainer).UpdateForms(this.Handle);
        }

        private void returnFocusToHost()
        {
            if (this.HostHandle != System.IntPtr.Zero)
                WinAPI.SetFocus(this.HostHandle);
        }

        /// <summary>
        /// Focus goes back to the host window only in the advanced region state, and only when
        /// HostHandle is non-zero.
        /// </summary>
        private void AutoBackupRestore_VisibleChanged(object sender, EventArgs e)
        {
            if (RegionState == ADXRegionState.advanced)
            {
                this.returnFocusToHost();
            }
        }

        private void AutoBackupRestore_Shown(object sender, EventArgs e)
        {
            ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
        }

        private void AutoBackupRestore_Activated(object sender, EventArgs e)
        {
            this.SetWidth(true);
        }
        /// <summary>
        /// If the pane is already at the default width and resetWidth is true, it is widened by one
        /// pixel and set back; for example, a width of 300 becomes 301 and then 300. Otherwise the
        /// width is set once.
        /// </summary>
        public void SetWidth(bool resetWidth)
        {
            int width = DPIUtils.GetDefaultPanelWidth(DPI);
            if ((this.Width == width) && resetWidth)
            {
                // trick to change width and restore then (to refresh it properly)
                this.Width = width + 1;
                this.Width = width;
            }
            else
            {
                this.Width = width;
            }
        }

        /// <summary>
        /// The pane is disabled while Excel edits a cell; the after-edit handler enables it again.
        /// </summary>
        private void AutoBackupRestore_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {
            adxUtils.EnableControl(this, false);
        }

        private void AutoBackupRestore_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {
            adxUtils.EnableControl(this, true);
        }

        /// <summary>
        /// Public entry for a user close, clearing the registered ids just like the close button.
        /// </summary>
        public void ProcessUserClosesTaskPane()
        {
            ClearReferencesWithBackupIds();
        }

        /// <summary>
        /// Disposes designer components only on explicit disposal, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
