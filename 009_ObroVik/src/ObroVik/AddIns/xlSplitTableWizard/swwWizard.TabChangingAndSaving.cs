/*
 * Checks and applies each page of the split-table wizard as the user moves forward through its
 * tabs, storing the choices in ActionProcess.SourceSSR and cancelling the tab change with a
 * warning when the input fails a check. For the new-workbook mode it builds an output path that
 * avoids the names of open workbooks, replaces forbidden characters, adds an extension derived
 * from the active workbook's file format, and asks before deleting a file already at that path.
 * Other handlers keep the save-to, header and open-folder controls in step with the radio buttons
 * and check boxes, and show progress and the result of the running action process. Every Excel COM
 * object fetched here is released in a finally block once its value has been read.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.Common;
using XlFileFormat = Microsoft.Office.Interop.Excel.XlFileFormat;

namespace ObroVik.AddIns.xlSplitTableWizard
{
  public partial class swwWizard : AdxHelper.FloatingForm
  {
    /// <summary>
    /// Handles the TabChanging event of the onTabControl control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="ObroVik.AddIns.AdxControls.TabChangingEventArgs" /> instance containing the event data.</param>
    private void onTabControl_TabChanging(object sender, ObroVik.AddIns.AdxControls.TabChangingEventArgs e)
    {
      // Only forward moves are checked; moving back to an earlier page runs none of these checks.
      if (e.NewIndex > e.OldIndex)
      {
        // ctrlSetFocus names the control the catch block should focus when a warning is thrown; it
        // stays null for pages that set no target.
        System.Windows.Forms.Control ctrlSetFocus = null;
        try
        {
          // The page being left, not the page being entered, decides which checks run.
          if (tabControl.TabPages[e.OldIndex] == this.tabPageSelectTable)
          {
            if (this.selectRangeControllerItem.SelectedRange.IsEmpty())
              throw new XL.EAdxExcelAddinWarning(Templates.Localization.messages.WarningSelectValidRange);
            this.selectRangeControllerItem.SelectedRange.ActivateWorkbookAndSheet();
            Microsoft.Office.Interop.Excel.Range rngSource = null;
            try
            {
              // A null range ends the handler without cancelling the change; the finally block
              // still releases nothing and resizeTree is skipped.
              rngSource = this.selectRangeControllerItem.GetRange();
              if (rngSource == null)
                return;
              ActionProcess.ValidateSourceRange(rngSource);
              if (XL.adxRangeUtils.HasQueryTable(rngSource))
              {
                // Query tables inside the range are rejected only on Excel version v11 with a
                // build number below 8000.
                if (XL.adxExcelUtils.Application.appVersion == XL.ExcelVersion.v11 && XL.adxExcelUtils.Application.Build < 8000)
                  throw new XL.EAdxExcelAddinWarning(xlSplitTableWizard.Localization.messages.msgWarningQueryTableInRange);
              }

              if (XL.adxRangeUtils.IsEmptyValuesRange(rngSource))
                throw new XL.EAdxExcelAddinWarning(Templates.Localization.messages.HasNoData);
              // The range needs at least two rows and a single area; a one-row range or a
              // selection made of two areas raises WarningRangeIsNotValid.
              if ((XL.adxRangeUtils.RowsCount(rngSource) <= 1) || (XL.adxRangeUtils.RangeAreasCount(rngSource) > 1))
                throw new XL.EAdxExcelAddinWarning(Templates.Localization.messages.WarningRangeIsNotValid);
            }
            finally
            {
              // Runs on success and on every warning, so the COM range is released before the
              // catch block shows a message.
              if (rngSource != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rngSource);
              rngSource = null;
            }
            // Reached only when every check above passed, because each failure leaves through the
            // catch block.
            this.resizeTree(this.table);
          }
          else if (tabControl.TabPages[e.OldIndex] == this.tabPageKeyColumns)
          {
            ctrlSetFocus = null;

            // ctrlSetFocus is still null here, so a failed source check leaves focus alone, while
            // a failure in checkKeyColumnsSelectedCount moves focus to the table.
            ActionProcess.ValidateSourceRange(this.selectRangeControllerItem);
            ctrlSetFocus = this.table;

            this.checkKeyColumnsSelectedCount();
          }
          else if (tabControl.TabPages[e.OldIndex] == this.tabPageAction)
          {
            // Each radio button maps to one ResultMode; with none checked the plain exception
            // below is logged, cancels the change and propagates from the general catch.
            if (this.radioCurrentWB.Checked)
              ActionProcess.SourceSSR.SplitTo = Actions.ResultMode.CurrentWorkbook;
            else if (this.radioNewWB.Checked)
            {
              List<string> wbNames = new List<string>();
              wbNames.Clear();
              // The new list from refreshWBNames replaces the one created above; it holds open
              // workbook names without their last extension.
              wbNames = refreshWBNames(this.ExcelApp);
              string newWorkbookName = this.getWorkbookNameFromFullName(this.textBoxSaveTo.Text);
              // Folder part keeps the trailing backslash, e.g. "C:\Out\Data.xlsx" gives "C:\Out\"
              // and the name "Data.xlsx"; with no backslash LastIndexOf gives -1 and the folder is
              // empty.
              string folderPathName = this.textBoxSaveTo.Text.Substring(0, this.textBoxSaveTo.Text.LastIndexOf(@"\") + 1);
              newWorkbookName = this.selectWorkbookName(newWorkbookName, folderPathName, wbNames);
              newWorkbookName = folderPathName + newWorkbookName;
              // With no active workbook the existence check is skipped and only SplitTo is set
              // below.
              Microsoft.Office.Interop.Excel.Workbook workbook = XL.adxExcelUtils.Application.ActiveWorkbook;
              if (workbook != null)
              {
                try
                {
                  var fileFormat = XlFileFormat.xlWorkbookDefault;
                  try
                  {
                    // If reading FileFormat throws, the workbook is still released and the
                    // exception leaves this block; the variable is nulled so the outer finally
                    // does not release it again.
                    fileFormat = workbook.FileFormat;
                  }
                  finally
                  {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                    workbook = null;
                  }

                  string outpath;
                  // When no file exists at the resolved path, the name built above, not outpath,
                  // is stored as FolderToSave.
                  if (!this.isExistFullFileName(fileFormat, newWorkbookName, out outpath))
                    ActionProcess.SourceSSR.FolderToSave = newWorkbookName;
                  else
                  {
                    // An existing file is replaced only after the user presses OK; the text box
                    // and FolderToSave then take the resolved path and the old file is deleted
                    // right away.
                    if (Common.Messages.ShowInformation(ActiveWizard, AddinImages.split_table_all_16_64,
                        string.Format(
                        Localization.messages.msgReplaceFileExistsFormat, outpath), Localization.ui.WizardTitle,
                        System.Windows.Forms.MessageBoxButtons.OKCancel, "") == System.Windows.Forms.DialogResult.OK)
                    {
                      this.textBoxSaveTo.Text = outpath;
                      ActionProcess.SourceSSR.FolderToSave = outpath;
                      try
                      {
                        System.IO.File.Delete(outpath);
                      }
                      catch (System.Exception ex)
                      {
                        // A failed delete is logged and reported, and cancels the change so the
                        // user stays on this page.
                        AddinManager.Logger.AddException(nameof(onTabControl_TabChanging), ex);
                        Common.Messages.ShowInformation(AddinImages.split_table_all_16_64, Localization.messages.msgNotSaveChanges, Localization.ui.WizardTitle);
                        e.Cancel = true;
                      }
                    }
                    else
                    {
                      // Choosing Cancel in the replace prompt keeps the wizard on this page.
                      e.Cancel = true;
                    }
                  }
                }
                finally
                {
                  if (workbook != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                  workbook = null;
                }
              }
              // SplitTo is set even when the tab change was cancelled above.
              ActionProcess.SourceSSR.SplitTo = Actions.ResultMode.NewWorkbook;
            }
            else if (this.radioMultipleWB.Checked)
              ActionProcess.SourceSSR.SplitTo = Actions.ResultMode.MultipleWorkbooks;
            else
              throw new System.Exception("Unknown ResultMode");
            if (this.radioMultipleWB.Checked)
            {
              // An empty path or a lone backslash cancels the change and returns focus to the path
              // box; FolderToSave takes the text in either case.
              if (string.IsNullOrEmpty(textBoxSaveTo.Text) || textBoxSaveTo.Text == @"\")
              {
                Common.Messages.ShowInformation(AddinImages.split_table_all_16_64, Localization.messages.FolderPathError, Localization.ui.WizardTitle);
                e.Cancel = true;
                textBoxSaveTo.Focus();
              }
              ActionProcess.SourceSSR.FolderToSave = this.textBoxSaveTo.Text;
            }
          }
          else if (tabControl.TabPages[e.OldIndex] == this.tabPageAdditionalOptions)
          {
            // Focus goes to the header box if a warning comes from applying the additional
            // options, such as a failed header range check.
            ctrlSetFocus = this.textBoxActionHeader;
            this.ApplyTabPageAdditionalOptions();
          }
          else if (tabControl.TabPages[e.OldIndex] == this.tabPageFinish)
          {
          }
        }
        catch (XL.EAdxExcelAddinException excWarn)
        {
          // Add-in exceptions are logged, focus is moved to the chosen control and the change is
          // cancelled; abort exceptions end here without a message.
          AddinManager.Logger.AddException(nameof(onTabControl_TabChanging), excWarn);
          if (ctrlSetFocus != null)
          {
            this.ActiveControl = ctrlSetFocus;
            if (ctrlSetFocus is ObroVik.AddIns.AdxControls.Button)
              (ctrlSetFocus as ObroVik.AddIns.AdxControls.Button).Select();
            else if (ctrlSetFocus is ObroVik.AddIns.AdxControls.Table)
            {
              // A table gets a focused node by focusing its first node when none is focused.
              ObroVik.AddIns.AdxControls.Table table = (ctrlSetFocus as ObroVik.AddIns.AdxControls.Table);
              if (table.FocusedNode == null)
                table.FirstNode.Focused = true;
            }
          }
          e.Cancel = true;
          if (!(excWarn is XL.EAdxExcelAddinAbortException))
          {
            if (excWarn is XL.EAdxExcelAddinWarning)
            {
              // Lets pending window messages be processed before the modal warning box opens.
              System.Windows.Forms.Application.DoEvents();
              // The too-many-key-columns warning uses its own caption; every other warning uses
              // the wizard title.
              if (excWarn is Classes.EDRETooManyKeyColumnsWarning)
                Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, excWarn.Message, Localization.messages.msgTooManykeyColumnsCaption);
              else
                Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, excWarn.Message, Localization.ui.WizardTitle);
            }
            else if (excWarn is XL.EAdxExcelUtilsException && (excWarn as XL.EAdxExcelUtilsException).ErrorCode == 3)
              Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, Templates.Localization.messages.WarningSelectValidRange, Localization.ui.WizardTitle);
            else
              throw;
          }
        }
        catch (System.Exception exc)
        {
          // Any other exception is logged, cancels the change and propagates to the caller.
          AddinManager.Logger.AddException(nameof(onTabControl_TabChanging), exc);
          e.Cancel = true;
          throw;
        }
      }
    }
    /// <summary>
    /// Applies the tab page additional options.
    /// </summary>
    private void ApplyTabPageAdditionalOptions()
    {
      // Copies the Additional options page into SourceSSR; the begin and end strings are assigned
      // only when their check boxes are on, so otherwise earlier values stay as they were.
      ActionProcess.SourceSSR.Item.SelectedRange.ActivateWorkbookAndSheet();

      // Add headers
      ActionProcess.SourceSSR.HeaderCopy = this.chechBoxActionCopyHeader.Checked;
      // The header range controller is checked only when header copying is on, so a bad header
      // range throws only in that case.
      if (this.chechBoxActionCopyHeader.Checked)
        ActionProcess.ValidateSourceRange(this.selectRangeControllerItemHeader);

      // Name new worksheet
      ActionProcess.SourceSSR.NameNewWorksheet = this.radioKeyValues.Checked ? Actions.NameNewWorksheetWith.KeyValues : Actions.NameNewWorksheetWith.Numbers;
      // Add a beginning
      ActionProcess.SourceSSR.AddBeginName = this.ceckBoxActionBegin.Checked;
      if (this.ceckBoxActionBegin.Checked)
        ActionProcess.SourceSSR.StringBeginName = this.textBoxActionBegin.Text;
      // Add ending
      ActionProcess.SourceSSR.AddEndName = this.checkBoxActionEnd.Checked;
      if (this.checkBoxActionEnd.Checked)
        ActionProcess.SourceSSR.StringEndName = this.textBoxActionEnd.Text;
    }
    /// <summary>
    /// Walks the Workbooks collection from index 1 to Count, as COM collections are 1-based, and
    /// collects names with the last extension removed: "Book1.xlsx" gives "Book1", and an unsaved
    /// "Book1" with no dot is added whole. Each workbook is released inside the loop.
    /// </summary>
    private List<string> refreshWBNames(Microsoft.Office.Interop.Excel._Application ExcelApp)
    {
      List<string> listWBNames = new List<string>();
      Microsoft.Office.Interop.Excel.Workbooks wbs = null;
      try
      {
        wbs = ExcelApp.Workbooks;
        for (int i = 1; i <= wbs.Count; i++)
        {
          Microsoft.Office.Interop.Excel.Workbook wb = null;
          try
          {
            wb = (Microsoft.Office.Interop.Excel.Workbook)wbs.get_Item(i);

            string wbName = wb.Name;
            int pos = wbName.LastIndexOf(".");
            if (pos >= 0)
              listWBNames.Add(wbName.Substring(0, pos));
            else
              listWBNames.Add(wbName);
          }
          finally
          {
            if (wb != null)
              Common.adxUtils.ReleaseComObject(wb);
            wb = null;
          }
        }
      }
      finally
      {
        if (wbs != null)
          System.Runtime.InteropServices.Marshal.ReleaseComObject(wbs);
        wbs = null;
      }
      return listWBNames;
    }
    /// <summary>
    /// Returns the text after the last backslash; with no backslash pos is -1 and the whole string
    /// is returned.
    /// </summary>
    private string getWorkbookNameFromFullName(string fullPathName)
    {
      int pos = fullPathName.LastIndexOf(@"\");
      var newWorkbookName = fullPathName.Substring(pos + 1);
      return newWorkbookName;
    }
    /// <summary>
    /// Splits off the extension at the last dot, cleans the base name, then adds a rising counter
    /// until the base matches no open workbook. Example: "Data.xlsx" with "Data" and "Data1" open
    /// tries "Data1", then "Data2", and returns "Data2.xlsx". The counter is always added to the
    /// cleaned base, not to the last try.
    /// </summary>
    private string selectWorkbookName
        (string newWorkbookName, string folderRathName, List<string> workbookNames)
    {
      bool isNotNameOrSelectWorkbook = false;
      int innerCount = 1;
      string shortNameWOExtittion = string.Empty;
      string extension = string.Empty;
      int pos = newWorkbookName.LastIndexOf(".");
      if (pos >= 0)
      {
        shortNameWOExtittion = newWorkbookName.Substring(0, pos);
        extension = newWorkbookName.Substring(pos);
      }
      else
        shortNameWOExtittion = newWorkbookName;
      shortNameWOExtittion = delChartFileName(shortNameWOExtittion);
      var newWorkbookNameWOExtittion = shortNameWOExtittion;
      while (!isNotNameOrSelectWorkbook)
      {
        if (workbookNames.Contains(shortNameWOExtittion))
        {
          string _innerCounter = innerCount.ToString();
          innerCount++;
          // Past the 213-character limit the cleaned base is cut so folder, base and counter total
          // 213: a 200-character folder with counter "1" keeps 12 characters of the base, then
          // adds "1".
          if ((folderRathName.Length + newWorkbookName.Length + _innerCounter.Length) > 213)
          {
            shortNameWOExtittion = newWorkbookNameWOExtittion.Substring(0, 213 - (folderRathName.Length + _innerCounter.Length)) + _innerCounter;
          }
          else
          {
            shortNameWOExtittion = newWorkbookNameWOExtittion + _innerCounter;
          }
        }
        else
          isNotNameOrSelectWorkbook = true;
      }
      return shortNameWOExtittion + extension;
    }
    /// <summary>
    /// Replaces every character in the list with a space; the list contains the dot, so the
    /// extension must be split off before calling this. A result that is blank after trimming
    /// becomes DefaultFileName, e.g. "a:b" gives "a b" and "???" gives the default name.
    /// </summary>
    private string delChartFileName(string s)
    {
      string invalidChars = @"<>[]:|*?""'\/.";
      for (int i = 0; i < invalidChars.Length; i++)
      {
        s = s.Replace(invalidChars[i], ' ');
      }

      if (s.Trim().Length == 0)
        s = Localization.ui.DefaultFileName;

      return s;
    }
    /// <summary>
    /// Builds the full save path and reports whether a file exists there. A directory that does not
    /// exist is replaced by Excel's DefaultFilePath, and a name with no extension gets one from
    /// fileFormat: "Report" with xlOpenXMLWorkbook has an empty directory part, so it becomes
    /// DefaultFilePath plus "Report.xlsx".
    /// </summary>
    private bool isExistFullFileName(Microsoft.Office.Interop.Excel.XlFileFormat fileFormat, string fullWorkbookName, out string saveFullPath)
    {

      var excelApp = XL.adxExcelUtils.Application.excelApp;
      if (excelApp != null)
      {
        var xlPath = System.IO.Path.GetDirectoryName(fullWorkbookName);
        if (!System.IO.Directory.Exists(xlPath))
        {
          xlPath = excelApp.DefaultFilePath;
        }
        var xlFileName = System.IO.Path.GetFileName(fullWorkbookName);
        if (!System.IO.Path.HasExtension(xlFileName))
        {
          var ext = string.Empty;

          // Each macro-enabled format shares one extension with its plain form here, and any
          // format not listed falls back to "xls".
          switch (fileFormat)
          {
            case XlFileFormat.xlCSV:
            case XlFileFormat.xlCSVMac:
            case XlFileFormat.xlCSVMSDOS:
              ext = "csv";
              break;
            case XlFileFormat.xlCurrentPlatformText:
            case XlFileFormat.xlTextMac:
            case XlFileFormat.xlTextMSDOS:
            case XlFileFormat.xlUnicodeText:
              ext = "txt";
              break;
            case XlFileFormat.xlSYLK:
              ext = "slk";
              break;
            case XlFileFormat.xlWebArchive:
              ext = "mhtml";
              break;
            case XlFileFormat.xlHtml:
              ext = "html";
              break;
            case XlFileFormat.xlOpenXMLTemplate:
            case XlFileFormat.xlOpenXMLTemplateMacroEnabled:
              ext = "xltx";
              break;
            case XlFileFormat.xlOpenXMLWorkbook:
            case XlFileFormat.xlOpenXMLWorkbookMacroEnabled:
              ext = "xlsx";
              break;
            case XlFileFormat.xlTemplate:
              ext = "xlt";
              break;
            case XlFileFormat.xlTextPrinter:
              ext = "prn";
              break;
            case XlFileFormat.xlDIF:
              ext = "dif";
              break;
            case XlFileFormat.xlExcel12:
              ext = "xlsb";
              break;
            default:
              ext = "xls";
              break;
          }

          // ChangeExtension adds the dot itself, so "Report" with "xlsx" gives "Report.xlsx".
          xlFileName = System.IO.Path.ChangeExtension(xlFileName, ext);
        }
        saveFullPath = System.IO.Path.Combine(xlPath, xlFileName);

        return System.IO.File.Exists(saveFullPath);
      }
      else
      {
        // Without the Excel application object the name is checked as given, with no folder or
        // extension added.
        saveFullPath = fullWorkbookName;
        return System.IO.File.Exists(fullWorkbookName);
      }
    }
    /// <summary>
    /// Handles the ProcessRows event of the onActionProcess control.
    /// </summary>
    /// <param name="Sender">The Sender.</param>
    private void onActionProcess_ProcessRows(Actions.ActionProcess Sender)
    {
      // Shows the running count of processed rows each time the process reports progress.
      this.labelRowsCount.Text = Sender.ProcessedRowsCount.ToString();
    }

    /// <summary>
    /// Handles the AfterFinish event of the onActionProcess control.
    /// </summary>
    /// <param name="Sender">The Sender.</param>
    /// <param name="Success">if set to <c>true</c> [success].</param>
    private void onActionProcess_AfterFinish(Actions.ActionProcess Sender, bool Success)
    {
      // On failure the stop button becomes a Close button that returns Cancel and is made the
      // form's cancel button.
      if (Success)
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
      else
      {
        this.buttonStop.Text = Localization.ui.btnClose;
        this.buttonStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelButton = this.buttonStop;
        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      }
    }

    /// <summary>
    /// Handles the BeforeStart event of the onActionProcess control.
    /// </summary>
    /// <param name="Sender">The Sender.</param>
    private void onActionProcess_BeforeStart(Actions.ActionProcess Sender)
    {
      // Turns off form-level key handling and hides the row count labels while the process runs,
      // and shows the interrupt caption.
      this.KeyPreview = false;
      this.labelFinishMessage.Text = Localization.ui.CaptionInterruptSearching;
      this.labelRowsCountLabel.Visible = false;
      this.labelRowsCount.Visible = false;
    }
    /// <summary>
    /// Reloads column data from the selected range into SourceSSR.RangeColumns. Nodes are rebuilt
    /// when aOnlyRefreshText is false or the table is empty; otherwise existing nodes are reused,
    /// so the table must hold at least as many nodes as there are columns.
    /// </summary>
    private void fillColumns(bool aOnlyRefreshText)
    {
      this.table.BeginLoadNodes();
      try
      {
        // fill column list data
        ActionProcess.SourceSSR.RangeColumns = this.selectRangeControllerItem.GetColumnsData();
        if ((!aOnlyRefreshText) || (this.table.Nodes.Count <= 0))
        {
          this.table.Nodes.Clear();
          for (int i = 0; i < ActionProcess.SourceSSR.RangeColumns.Count; i++)
            this.table.Nodes.Add(false, new object[] { System.String.Empty, System.String.Empty, null }).Tag = ActionProcess.SourceSSR.RangeColumns[i];
        }

        var colIndex = 0;
        while (colIndex < ActionProcess.SourceSSR.RangeColumns.Count)
        {
          var row = this.table.Nodes[colIndex];
          row.Tag = ActionProcess.SourceSSR.RangeColumns[colIndex];
          row.SetValue(this.tableColumnNames, ActionProcess.SourceSSR.RangeColumns[colIndex].Name);
          row.SetValue(this.tableColumnFirstRowContent, ActionProcess.SourceSSR.RangeColumns[colIndex].FirstCellContent);
          // The node's current character-count value is read back and passed on, so a refresh
          // keeps what the user entered for the column.
          var columnToProcess = Convert.ToInt32(row.GetValue(this.tableColumnCountIndexCharacters.FieldName));
          this.SetFirstRowContent(row, row.Tag as Controllers.ColumnData, columnToProcess);
          colIndex++;
        }
      }
      finally
      {
        // EndLoadNodes runs even if reading the columns throws, so the table is never left in
        // loading mode.
        this.table.EndLoadNodes();
      }
    }

    #region Save to panel
    /// <summary>
    /// Opens a folder dialog in multiple-workbooks mode or a save dialog in new-workbook mode, and
    /// does nothing in current-workbook mode. A folder that does not exist or an invalid path name
    /// resets the text box to its stored default and shows a warning instead of a dialog.
    /// </summary>
    private void onButtonSaveTo_Click(object sender, System.EventArgs e)
    {
      if (this.radioMultipleWB.Checked)
      {
        this.folderBrowserDialog.Description = Localization.ui.DescriptionSelectFolderDialog;

        pathSaveTo = this.getPath(this.textBoxSaveTo.Text);
        if (!System.IO.Directory.Exists(pathSaveTo))
        {
          this.textBoxSaveTo.Text = tempTextEdbtnSaveToFolder;
          this.textBoxSaveTo.SetTooltip(tempTextEdbtnSaveToFolder);
          Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, Localization.messages.FolderPathError, Localization.ui.WizardTitle);
          this.textBoxSaveTo.Focus();
        }
        else
        {
          Common.adxUtils.WriteLine("@@@Ixnenex Test Znd81584", (string)null);

          this.folderBrowserDialog.ShowNewFolderButton = true;
          this.folderBrowserDialog.SelectedPath = pathSaveTo;
          this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

          if (this.folderBrowserDialog.ShowDialogEx() == System.Windows.Forms.DialogResult.OK)
          {
            strFolderNameToSave = this.folderBrowserDialog.SelectedPath;
            // A trailing backslash is added so the stored folder always ends with a separator,
            // e.g. "C:\Out" becomes "C:\Out\".
            if (strFolderNameToSave.Substring(strFolderNameToSave.Length - 1) != @"\")
              strFolderNameToSave += @"\";
            this.textBoxSaveTo.Text = strFolderNameToSave;
            this.textBoxSaveTo.SetTooltip(strFolderNameToSave);
          }
        }
        boolFlagFirst = false;
      }
      else if (this.radioNewWB.Checked)
      {
        string nameWB = string.Empty;
        if (isValidPathName(this.textBoxSaveTo.Text.Trim(), out nameWB))
        {
          string fileType = this.getCurrentWorkbookFileType();
          // The filter uses the active workbook's extension, e.g. ".xlsx" gives "Excel files
          // (*.xlsx)|*.xlsx"; an empty extension gives "Excel files (*)|*".
          string filter = string.Format("Excel files (*{0})|*{0}", fileType);
          this.saveFileDialog.Filter = filter;
          this.saveFileDialog.FilterIndex = 1;
          this.saveFileDialog.RestoreDirectory = true;
          this.saveFileDialog.InitialDirectory = this.getCurrentWorkbookFolderName(nameWB);
          this.saveFileDialog.FileName = nameWB;

          if (this.saveFileDialog.ShowDialogEx() == System.Windows.Forms.DialogResult.OK)
          {
            this.textBoxSaveTo.Text = this.saveFileDialog.FileName;
            strFullFileNameToSave = this.saveFileDialog.FileName;
            this.textBoxSaveTo.SetTooltip(strFullFileNameToSave);
            // FolderToSave is stored as soon as a file is chosen, before the tab change stores it
            // again.
            ActionProcess.SourceSSR.FolderToSave = strFullFileNameToSave;
          }
        }
        else
        {
          this.textBoxSaveTo.Text = tempTextEdbtnSaveToFile;
          this.textBoxSaveTo.SetTooltip(tempTextEdbtnSaveToFile);
          Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, Localization.messages.FolderPathError, Localization.ui.WizardTitle);
          this.textBoxSaveTo.Focus();
        }

        boolFlagFirst = false;
      }
    }
    /// <summary>
    /// Same folder dialog as the click handler, started at pathSaveTo with no existence check and
    /// leaving boolFlagFirst unchanged.
    /// </summary>
    private void ShowFolderBrowserDialog()
    {
      this.folderBrowserDialog.ShowNewFolderButton = true;
      this.folderBrowserDialog.SelectedPath = pathSaveTo;
      this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

      if (this.folderBrowserDialog.ShowDialogEx() == System.Windows.Forms.DialogResult.OK)
      {
        strFolderNameToSave = this.folderBrowserDialog.SelectedPath;
        if (strFolderNameToSave.Substring(strFolderNameToSave.Length - 1) != @"\")
          strFolderNameToSave += @"\";
        this.textBoxSaveTo.Text = strFolderNameToSave;
        this.textBoxSaveTo.SetTooltip(strFolderNameToSave);
      }
    }
    #endregion Save to panel

    #region Additional options
    private void onCheckBoxActionBegin_CheckStateChanged(object sender, System.EventArgs e)
    {
      this.textBoxActionBegin.Enabled = this.ceckBoxActionBegin.Checked;
    }
    private void onCheckBoxActionEnd_CheckedChanged(object sender, System.EventArgs e)
    {
      this.textBoxActionEnd.Enabled = this.checkBoxActionEnd.Checked;
    }
    /// <summary>
    /// Turning header copying on takes the header address from the selected range, or falls back to
    /// the first row of the range with a row count of 1; the editor cast throws
    /// InvalidCastException if HeaderEditor is another type.
    /// </summary>
    private void onChekBoxActionCopyHeader_CheckedChanged(object sender, System.EventArgs e)
    {
      this.textBoxActionHeader.Enabled = this.chechBoxActionCopyHeader.Checked;
      if (this.chechBoxActionCopyHeader.Checked)
      {
        var headerRange = selectRangeControllerItem.SelectedRange.GetHeaderRangeFullAddress();

        int numHeader = ((ObroVik.AddIns.AdxControls.CheckBoxHeaderRows)this.selectRangeControllerItem.HeaderEditor).RowsCount;

        if (string.IsNullOrEmpty(headerRange))
        {
          Microsoft.Office.Interop.Excel.Range selRange = null, selRow = null, headRange = null;
          try
          {
            selRange = this.selectRangeControllerItem.GetRange();

            if (selRange != null)
            {
              selRow = selRange.Rows;
              // Index 1 is the first row of the Rows collection, which is 1-based.
              headRange = (Microsoft.Office.Interop.Excel.Range)selRow[1, Type.Missing];

              headerRange = Controllers.RangeWrapper.GetRangeAddress(headRange);
              numHeader = XL.adxRangeUtils.RowsCount(headRange);
            }
          }
          finally
          {
            // The range, its Rows collection and the first row are separate COM objects, so each
            // is released on its own.
            if (selRange != null)
              System.Runtime.InteropServices.Marshal.ReleaseComObject(selRange);
            selRange = null;
            if (selRow != null)
              System.Runtime.InteropServices.Marshal.ReleaseComObject(selRow);
            selRow = null;
            if (headRange != null)
              System.Runtime.InteropServices.Marshal.ReleaseComObject(headRange);
            headRange = null;
          }
        }

        // Nothing is stored when no header address could be found, e.g. when GetRange returned
        // null.
        if (!string.IsNullOrEmpty(headerRange))
        {
          ActionProcess.SourceSSR.HeaderRangeItem = this.selectRangeControllerItemHeader;
          this.selectRangeControllerItem.SelectedRange.HeaderRowsCount = numHeader;
          ((ObroVik.AddIns.AdxControls.CheckBoxHeaderRows)ActionProcess.SourceSSR.Item.HeaderEditor).RowsCount = numHeader;
          this.selectRangeControllerItemHeader.SetAddress(headerRange, false, true);
        }
      }
      else
      {
        // Turning header copying off sets both row counts to 0 but leaves HeaderRangeItem as it
        // was.
        this.selectRangeControllerItem.SelectedRange.HeaderRowsCount = 0;
        ((ObroVik.AddIns.AdxControls.CheckBoxHeaderRows)ActionProcess.SourceSSR.Item.HeaderEditor).RowsCount = 0;
      }
    }
    #endregion Additional options
    #region Action panel
    /// <summary>
    /// Handles the CheckedChanged event of the onRadio control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void onRadio_CheckedChanged(object sender, System.EventArgs e)
    {
      // Marks the save-to path as not yet browsed; the browse handler clears this flag.
      // Current-workbook mode disables the save-to controls, which setOpenFolderCheckbox then
      // reads to turn off the open-folder option.
      boolFlagFirst = true;
      if (!this.radioCurrentWB.Checked)
      {
        if (this.radioNewWB.Checked)
        {
          this.labelActionSaveName.Text = Localization.ui.labelActionSaveName1;
        }
        else if (this.radioMultipleWB.Checked)
        {
          this.labelActionSaveName.Text = Localization.ui.labelActionSaveName2;
          this.clearForbiddenWorkBookSymbols();
        }
        this.setSaveTo();
      }
      else
      {
        this.labelActionSaveName.Text = Localization.ui.labelActionSaveName1;
        this.labelActionSaveTo.Enabled = false;
        this.textBoxSaveTo.Enabled = false;
      }
      this.setOpenFolderCheckbox();
    }
    private void setOpenFolderCheckbox()
    {
      // The enabled state of the save-to label decides: when enabled the remembered check state is
      // restored, otherwise the box is unchecked, disabled and the option is off.
      if (labelActionSaveTo.Enabled)
      {
        checkBoxOpenFolder.Enabled = true;
        labelOpenFolder.Enabled = true;
        checkBoxOpenFolder.Checked = currentCheckboxOpenFolderState;
        Options.OpenFolder = currentCheckboxOpenFolderState;
      }
      else
      {
        checkBoxOpenFolder.Checked = false;
        checkBoxOpenFolder.Enabled = false;
        labelOpenFolder.Enabled = false;
        Options.OpenFolder = false;
      }
    }
    /// <summary>
    /// Same rule as setOpenFolderCheckbox, but updates only Options and leaves the controls
    /// unchanged.
    /// </summary>
    private void setOpenFolderOption()
    {
      if (labelActionSaveTo.Enabled)
      {
        Options.OpenFolder = currentCheckboxOpenFolderState;
      }
      else
      {
        Options.OpenFolder = false;
      }
    }
    /// <summary>
    /// Returns the active workbook's extension with its dot, e.g. "C:\a\Book.xlsx" gives ".xlsx". A
    /// name with no dot makes Substring throw, and a missing workbook throws on FullName; both are
    /// logged and return an empty string.
    /// </summary>
    private string getCurrentWorkbookFileType()
    {
      Microsoft.Office.Interop.Excel.Workbook activeWorkbook = null;
      try
      {
        activeWorkbook = XL.adxExcelUtils.Application.ActiveWorkbook;

        var fullName = activeWorkbook.FullName;

        return fullName.Substring(fullName.LastIndexOf("."));
      }
      catch (Exception e)
      {
        AddinManager.Logger.AddException(nameof(getCurrentWorkbookFileType), e);
        return "";
      }
      finally
      {
        if (activeWorkbook != null)
          Common.adxUtils.ReleaseComObject(activeWorkbook);
        activeWorkbook = null;
      }
    }
    #endregion
  }
}
