/*
 * Implements an Excel task pane that tells the user the active workbook is an automatic backup
 * copy and offers to restore it, save it under a new name or open the original. Before each show,
 * the pane hides itself and asks AutoBackup whether the active workbook is a backup. It becomes
 * visible only if it is, and only if that backup id is not in the session list of ids the user
 * dismissed. The shown backup's id, original path and file id sit in public fields that the button
 * handlers read and that are cleared after the pane hides. On a DPI change the inner template is
 * hidden, then shown again once the icon and sizes are recomputed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.XL;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using Excel = Microsoft.Office.Interop.Excel;
namespace _TalraRen.AutoBackupTool
{
	public class AutoBackupAlert : ADXExcelTaskPane, ICommonTaskPane
	{
		public enum BackupWorkbookDisplayMode
		{
			Unknown,
			ThereIsNoOpenOriginalBook,
			TheÎriginalBookIsOpen
		}

		/// <summary>
		/// Holds Unknown whenever no backup id is current; UpdateDisplayMode is the only method
		/// here that recomputes it.
		/// </summary>
		private BackupWorkbookDisplayMode displayMode = BackupWorkbookDisplayMode.Unknown;

		public BackupWorkbookDisplayMode DisplayMode
		{
			get
			{
				return displayMode;
			}
			set
			{
				displayMode = value;
			}
		}

		/// <summary>
		/// Backup ids the user closed the pane for; the before-show handler keeps the pane hidden
		/// for any workbook whose id is listed here.
		/// </summary>
		private List<string> userDontWantShowBackupIds = new List<string>();

		public string CurrentBackupId = string.Empty;

		public string OriginalWorkbookPath = string.Empty;

		public string CurrentFileId = string.Empty;

		private IContainer components;

		internal ObroVik.AddIns.Templates.TaskPaneTemplate mainTemplate;

		/// <summary>
		/// Used both as the posted message parameter and as the filter in the post-message handler,
		/// so the two must stay equal.
		/// </summary>
		private IntPtr msg_set_menu_visible = new IntPtr(98);

		public AutoBackupAlertPanel controlsPanel = new AutoBackupAlertPanel();

		/// <summary>
		/// Lets a dismissed backup be shown again on the next before-show check; does nothing if
		/// the id is not listed.
		/// </summary>
		public void UserWantToShow(string backupId)
		{
			if (userDontWantShowBackupIds.Exists((string id) => string.Compare(id, backupId, StringComparison.InvariantCulture) == 0))
			{
				userDontWantShowBackupIds.Remove(backupId);
			}
		}

		/// <summary>
		/// The controls panel is docked into the template's inner panel before any DPI scaling, so
		/// scaling applies to it too. The height starts at 500 scaled for DPI, for example 750 at a
		/// factor of 1.5. The template stays hidden until OnShown.
		/// </summary>
		public AutoBackupAlert()
		{
			adxUtils.Fix9728ToShowToolTip(this);
			InitializeComponent();
			mainTemplate.innerPanel.Controls.Add(controlsPanel);
			controlsPanel.Dock = DockStyle.Fill;
			controlsPanel.Owner = this;
			resetDPI();
			applyLanguage();
			mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
			DPIUtils.RelocateDPIManually(this, true);
			DPIUtils.DecreaseFontSize4XP(this);
			base.ClientSize = new Size(DPIUtils.GetDefaultPanelWidth(base.DPI), DPIUtils.GetDPISize(500, base.DPI));
			mainTemplate.BottomPanel.AdxHelpLinkNeeded += onPanelBottom_HelpLinkNeeded;
			controlsPanel.buttonRestore.Click += buttonRestore_Click;
			controlsPanel.buttonSaveAs.Click += buttonSaveAs_Click;
			controlsPanel.buttonOpenOriginal.Click += buttonOpenOriginalWorkbook_Click;
			mainTemplate.Visible = false;
		}

		protected override void OnADXBeforeDPIChanged()
		{
			base.OnADXBeforeDPIChanged();
			if (mainTemplate != null)
			{
				mainTemplate.Visible = false;
			}
		}

		/// <summary>
		/// The finally block re-shows the template hidden in OnADXBeforeDPIChanged even if
		/// rescaling throws.
		/// </summary>
		protected override void OnADXDPIChanged(int dpi, float dpiFactor)
		{
			base.OnADXDPIChanged(dpi, dpiFactor);
			try
			{
				resetDPI();
				this.ResetDPI(dpi, dpiFactor, true, false);
				changeSizes();
			}
			finally
			{
				if (mainTemplate != null)
				{
					mainTemplate.Visible = true;
				}
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (mainTemplate != null)
			{
				mainTemplate.Visible = true;
			}
		}

		protected override Type GetContainerControlType()
		{
			return typeof(ExcelPaneContainer);
		}

		private void resetDPI()
		{
			base.Icon = new Icon((Icon)AddinImages.backups_all, DPIUtils.GetDPISize(16, base.DPI), DPIUtils.GetDPISize(16, base.DPI));
		}

		private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
		{
			e.Link = Localization.strings.ProductHelpLink;
		}

		private void applyLanguage()
		{
			base.Text = Localization.ui.AutoBackupPanelCaption;
		}

		public void UpdateDisplayMode()
		{
			UpdateDisplayMode(CurrentBackupId);
		}

		/// <summary>
		/// An empty id gives Unknown without querying AutoBackup; backupId must not be null, since
		/// Length is read first.
		/// </summary>
		public void UpdateDisplayMode(string backupId)
		{
			if (backupId.Length == 0)
			{
				displayMode = BackupWorkbookDisplayMode.Unknown;
				return;
			}
			if (AutoBackup.IsOriginalWorkBookOpen(backupId))
			{
				displayMode = BackupWorkbookDisplayMode.TheÎriginalBookIsOpen;
			}
			else
			{
				displayMode = BackupWorkbookDisplayMode.ThereIsNoOpenOriginalBook;
			}
		}

		/// <summary>
		/// Decides on every show whether the active workbook warrants the alert, and loads its
		/// backup details into the fields.
		/// </summary>
		private void AutoBackupCopyAlert_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
		{
			// Hidden by default, so every early return or swallowed exception below leaves the
			// pane hidden.
			base.Visible = false;
			// While a restore is running, the pane stays hidden and the current fields are left
			// untouched.
			if (AutoBackup.RestoreTransaction)
			{
				return;
			}
			base.ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
			// Cleared first so a previous workbook's id cannot survive when the active one is not
			// a backup.
			CurrentBackupId = string.Empty;
			try
			{
				Excel._Workbook workbook = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveWorkbook;
				if (workbook == null)
				{
					return;
				}
				try
				{
					if (workbook != null)
					{
						string backupId;
						FileInfo fileInfo = new FileInfo(workbook.FullName);
						string originalFilePath;
						if (AutoBackup.IsBackupWorkbook(workbook, out backupId, out originalFilePath))
						{
							controlsPanel.OriginalWorkbookPath = originalFilePath;
							// The caption uses the backup file's creation time and is set even
							// when the id is dismissed.
							controlsPanel.labelCaption.Text = string.Format(Localization.ui.AlertPaneDescriptionCaption, AutoBackup.GetCreationTimeCaption(AutoBackup.GetCreationTime(fileInfo)));
							if (!userDontWantShowBackupIds.Exists((string id) => string.Compare(id, backupId, StringComparison.InvariantCulture) == 0))
							{
								CurrentBackupId = backupId;
								OriginalWorkbookPath = originalFilePath;
								CurrentFileId = AutoBackup.GetFileId(workbook);
								UpdateDisplayMode();
								base.Visible = true;
							}
						}
					}
				}
				finally
				{
					// The COM reference from ActiveWorkbook is released whether or not the pane is
					// shown.
					Marshal.ReleaseComObject(workbook);
					workbook = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Closing the pane marks the active workbook's backup as dismissed, so it stays hidden for
		/// that backup until UserWantToShow is called.
		/// </summary>
		private void AutoBackupCopyAlert_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
		{
			RemoveBackupIdReference();
			Hide();
		}

		/// <summary>
		/// Takes the id from the active workbook through AutoBackup, not from CurrentBackupId,
		/// which may already be cleared.
		/// </summary>
		private void RemoveBackupIdReference()
		{
			Excel.Workbook excelWorkBook = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveWorkbook;
			if (excelWorkBook != null)
			{
				string backupId = AutoBackup.GetBackupId(excelWorkBook);
				userDontWantShowBackupIds.Add(backupId);
			}
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Saves the backup under a user-chosen name and then deletes the backup file it was opened
		/// from.
		/// </summary>
		private void buttonSaveAs_Click(object sender, EventArgs e)
		{
			try
			{
				Excel.Workbook excelWorkBook = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveWorkbook;
				if (excelWorkBook != null)
				{
					string fileName = excelWorkBook.FullName;
					string fileNameNoExt = Path.GetFileNameWithoutExtension(fileName);
					string fileExt = Path.GetExtension(fileName);
					// The dialog is prefilled with the current name and limited to the current
					// extension; Excel returns the boolean false when the user cancels.
					object saveAsResult = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.GetSaveAsFilename(fileNameNoExt, string.Format("Excel Files (*{0}), *{0}", fileExt));
					if (saveAsResult is bool && !(bool)saveAsResult)
					{
						return;
					}
					// An existing target is refused with a message rather than overwritten.
					if (File.Exists(Convert.ToString(saveAsResult)))
					{
						AutoBackup.ShowThereIsFileWithSameNameMessage(Path.GetFileName(Convert.ToString(saveAsResult)));
						return;
					}
					excelWorkBook.SaveAs(saveAsResult);
					// SaveAs has already moved the workbook to the new path, so the old backup
					// file is no longer the open file.
					File.Delete(fileName);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Unsaved edits restore into the opened original from this workbook's file; a saved backup
		/// goes through AutoBackup.RestoreWorkbook.
		/// </summary>
		private void buttonRestore_Click(object sender, EventArgs e)
		{
			Excel.Workbook excelWorkBook = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveWorkbook;
			try
			{
				if (excelWorkBook == null)
				{
					return;
				}
				// Asks a different confirmation depending on whether the backup has unsaved
				// changes; a "no" ends the handler.
				if ((!excelWorkBook.Saved && AutoBackup.ShowDoYouWantToRestoreModifiedQuestion()) || (excelWorkBook.Saved && AutoBackup.ShowDoYouWantToRestoreQuestion()))
				{
					// Copied before Hide, because the after-hide handler clears CurrentBackupId,
					// yet the ribbon update needs it.
					string currentBackupId = CurrentBackupId;
					if (!excelWorkBook.Saved)
					{
						Excel.Workbook openedOriginalBook = AutoBackup.GetOpenedOriginalWorkbook(currentBackupId);
						string currentWorkBookPath = excelWorkBook.FullName;
						if (openedOriginalBook != null)
						{
							BackupCopy restoredCopy;
							string openedOriginalPath = openedOriginalBook.FullName;
							// An original opened from an http address is not restored; the user is
							// told to open it from disk or save it first.
							if (adxUtils.IsHttpAddress(openedOriginalPath))
							{
								AutoBackup.ShowFileOpenedFromNetworkPleaseOpenFromHardDriveOrSaveAsMessage(openedOriginalPath);
							}
							else if (AutoBackup.RestoreFromFile(openedOriginalBook, currentWorkBookPath, out restoredCopy))
							{
								Hide();
								AutoBackup.ShowAfterRestoreMessage(restoredCopy);
								AddinManager.instance.UpdateRibbonRestoreCommand(currentBackupId);
							}
							else
							{
								AutoBackup.ShowIsNotRestoredMessage();
							}
						}
						else
						{
							AutoBackup.ShowYouShouldOpenOriginalWorkbookToRestoreItMessage();
						}
					}
					else
					{
						BackupCopy restoreCopy;
						DialogResult restoreResult = AutoBackup.RestoreWorkbook(excelWorkBook, out restoreCopy);
						// Cancel is silent; any result other than OK or Cancel reports that
						// nothing was restored.
						if (restoreResult == DialogResult.OK)
						{
							Hide();
							AutoBackup.ShowAfterRestoreMessage(restoreCopy);
							AddinManager.instance.UpdateRibbonRestoreCommand(currentBackupId);
						}
						else if (restoreResult != DialogResult.Cancel)
						{
							AutoBackup.ShowIsNotRestoredMessage();
						}
					}
				}
			}
			finally
			{
				if (excelWorkBook != null)
				{
					Marshal.ReleaseComObject(excelWorkBook);
				}
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			AutoBackup.DeleteBackupIdProperty();
			AutoBackup.DeleteOriginalFileNameProperty();
		}

		/// <summary>
		/// Resets the state filled by the before-show handler, so the fields describe only a backup
		/// that is currently on screen.
		/// </summary>
		private void AutoBackupCopyAlert_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
		{
			CurrentBackupId = string.Empty;
			OriginalWorkbookPath = string.Empty;
			CurrentFileId = string.Empty;
		}

		/// <summary>
		/// Id and path are read before the active workbook closes, since closing can hide the pane
		/// and clear the fields.
		/// </summary>
		private void buttonOpenOriginalWorkbook_Click(object sender, EventArgs e)
		{
			Excel.Workbook CurrentWorkBook = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.ActiveWorkbook;
			string currentBackupId = CurrentBackupId;
			string originalFilePath = OriginalWorkbookPath;
			if (CurrentWorkBook != null)
			{
				CurrentWorkBook.Close();
				Marshal.ReleaseComObject(CurrentWorkBook);
				// Lets Excel process the close before the original is activated or opened.
				Application.DoEvents();
			}
			// An already open original is activated; otherwise it is opened from the stored path.
			if (!AutoBackup.TryActivateOriginalWorkbook(currentBackupId))
			{
				AutoBackup.OpenWorkbook(originalFilePath, false);
			}
		}

		private void buttonShowProperties_Click(object sender, EventArgs e)
		{
			string backupId = AutoBackup.GetBackupId();
			string originalFileName = AutoBackup.GetOriginalFileName();
			MessageBox.Show(backupId + Environment.NewLine + originalFileName);
		}

		private void AutoBackupAlert_SizeChanged(object sender, EventArgs e)
		{
		}

		private void mainTemplate_SizeChanged(object sender, EventArgs e)
		{
			changeSizes();
		}

		/// <summary>
		/// Stretches the controls panel over the inner panel; it runs when the template resizes and
		/// after a DPI change.
		/// </summary>
		public void changeSizes()
		{
			controlsPanel.Location = new Point(0, 0);
			controlsPanel.Size = new Size(mainTemplate.innerPanel.Width, mainTemplate.innerPanel.Height);
		}

		private void AutoBackupAlert_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
		{
			XlTaskPanesManager.Common_on_ADXSplitterMove(this, e);
		}

		private void AutoBackupAlert_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
		{
			// Reacts only to the pane's own message, and only when hosted in an
			// ExcelPaneContainer, so the container updates its forms for this pane's handle.
			if (e.WParam == msg_set_menu_visible && base.ContainerControl != null && (object)(base.ContainerControl as ExcelPaneContainer) != null)
			{
				(base.ContainerControl as ExcelPaneContainer).UpdateForms(base.Handle);
			}
		}

		private void AutoBackupAlert_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
		{
			base.ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
		}

		private void AutoBackupAlert_Shown(object sender, EventArgs e)
		{
			base.ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
		}

		/// <summary>
		/// The pane is disabled while a cell is being edited and re-enabled in the after-edit
		/// handler.
		/// </summary>
		private void AutoBackupAlert_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
		{
			adxUtils.EnableControl(this, false);
		}

		private void AutoBackupAlert_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
		{
			adxUtils.EnableControl(this, true);
		}

		/// <summary>
		/// Does what the close button does except hiding, for callers that close the pane
		/// themselves.
		/// </summary>
		public void ProcessUserClosesTaskPane()
		{
			RemoveBackupIdReference();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mainTemplate = new ObroVik.AddIns.Templates.TaskPaneTemplate();
			this.SuspendLayout();
			this.mainTemplate.BackColor = System.Drawing.Color.White;
			this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.mainTemplate.BottomPanel.AdditionalLeftIndent = -5;
			this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
			this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.BottomPanel.Name = "bottomPanel";
			this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
			this.mainTemplate.BottomPanel.ShowAboutButton = true;
			this.mainTemplate.BottomPanel.ShowActivateButton = true;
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
			this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.mainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mainTemplate.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.HeaderPanel.Margin = new System.Windows.Forms.Padding(5);
			this.mainTemplate.HeaderPanel.Name = "Header";
			this.mainTemplate.HeaderPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.None;
			this.mainTemplate.HeaderPanel.Size = new System.Drawing.Size(303, 0);
			this.mainTemplate.HeaderPanel.TabIndex = 0;
			this.mainTemplate.HeaderPanel.Visible = false;
			this.mainTemplate.HeaderPanelHeight = 0;
			this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
			this.mainTemplate.InnerPanel.Name = "Panel";
			this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Simple;
			this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(300, 550);
			this.mainTemplate.InnerPanel.TabIndex = 11;
			this.mainTemplate.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.Margin = new System.Windows.Forms.Padding(4);
			this.mainTemplate.Name = "mainTemplate";
			this.mainTemplate.ShowAboutButton = true;
			this.mainTemplate.ShowActivateButton = true;
			this.mainTemplate.ShowBarMenu = true;
			this.mainTemplate.ShowHeaderPanel = false;
			this.mainTemplate.ShowHelpButton = true;
			this.mainTemplate.ShowLogoButton = true;
			this.mainTemplate.ShowNoticeButton = false;
			this.mainTemplate.ShowOptionsButton = false;
			this.mainTemplate.ShowSupportButton = true;
			this.mainTemplate.ShowToolBarPanel = false;
			this.mainTemplate.Size = new System.Drawing.Size(300, 550);
			this.mainTemplate.TabIndex = 1;
			this.mainTemplate.ThreadInfoProperties = null;
			this.mainTemplate.ToolBarPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.ToolBarPanel.Name = "toolBarPanel";
			this.mainTemplate.ToolBarPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Simple;
			this.mainTemplate.ToolBarPanel.Size = new System.Drawing.Size(150, 0);
			this.mainTemplate.ToolBarPanel.TabIndex = 0;
			this.mainTemplate.ToolBarPanel.Visible = false;
			this.mainTemplate.ToolBarPanelHeight = 0;
			this.mainTemplate.UseAutoScroll = true;
			this.mainTemplate.SizeChanged += new System.EventHandler(this.mainTemplate_SizeChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			AutoScroll = false;
			base.ClientSize = new System.Drawing.Size(300, 550);
			base.Controls.Add(this.mainTemplate);
			base.Location = new System.Drawing.Point(0, 0);
			base.Name = "AutoBackupAlert";
			base.Text = "AutoBackupCopyAlert";
			base.ADXBeforeTaskPaneShow += AutoBackupCopyAlert_ADXBeforeTaskPaneShow;
			base.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(AutoBackupAlert_ADXAfterTaskPaneShow);
			base.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(AutoBackupCopyAlert_ADXAfterTaskPaneHide);
			base.ADXBeforeCellEdit += new ObroVik.XL.ADXBeforeCellEditEventHandler(AutoBackupAlert_ADXBeforeCellEdit);
			base.ADXAfterCellEdit += new ObroVik.XL.ADXAfterCellEditEventHandler(AutoBackupAlert_ADXAfterCellEdit);
			base.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(AutoBackupAlert_ADXPostMessageReceived);
			base.ADXCloseButtonClick += AutoBackupCopyAlert_ADXCloseButtonClick;
			base.ADXSplitterMove += AutoBackupAlert_ADXSplitterMove;
			base.Shown += AutoBackupAlert_Shown;
			base.SizeChanged += new System.EventHandler(this.AutoBackupAlert_SizeChanged);
			this.ResumeLayout(false);
		}
	}
}
