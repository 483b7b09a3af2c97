/*
 * Handles the wizard's save-destination box, the name-affix boxes, the option controls, the
 * key-column table editing and the saved-scenario list. When focus enters the save box, its
 * current text is stored as a fallback. When focus leaves, the text is checked with
 * isValidPathName or getPath. A valid value is written to the path fields, and for a new workbook
 * also to ActionProcess.SourceSSR; an invalid one is replaced by the fallback and a warning is
 * shown. Option controls write straight into Options, and FillWizardScenario later copies Options
 * and SourceSSR into ActionProcess.WizardScenario before the save-scenario dialog opens. Focusing
 * a node in the scenario tree replaces ActionProcess.Instance.WizardScenario and updates the
 * workbook radios and the Next caption.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates.Scenario;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSplitTableWizard.Actions;
using ObroVik.AddIns.xlSplitTableWizard.Localization;
using ObroVik.NativeMethods;
using AdxHelper;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using strings = ObroVik.AddIns.xlSplitTableWizard.Localization.strings;

namespace ObroVik.AddIns.xlSplitTableWizard
{
  public partial class swwWizard : FloatingForm
  {

    /// <summary>
    /// Keeps the active workbook's FullName up to and including the last backslash, so
    /// "C:\Data\Book1.xlsx" gives "C:\Data\". When there is no backslash, LastIndexOf returns -1,
    /// the length becomes 0 and the result is empty. The finally block releases the COM workbook
    /// even if FullName throws, and the exception still reaches the caller.
    /// </summary>
    private string getCurrentWorkbookFolderName()
    {
      string fullName = string.Empty;

      Workbook workbook = null;
      try
      {
        workbook = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveWorkbook;
        fullName = workbook.FullName;
        fullName = fullName.Substring(0, fullName.LastIndexOf("\\") + 1);
      }
      finally
      {
        if(workbook != null)
        {
          adxUtils.ReleaseComObject(workbook);
        }
        workbook = null;
      }
      return fullName;
    }

    /// <summary>
    /// Does the same slicing on a given path instead of the active workbook, so "D:\Out\a.xlsx"
    /// gives "D:\Out\" and a name without a backslash gives an empty string.
    /// </summary>
    private string getCurrentWorkbookFolderName(string textPath)
    {
      string folder = string.Empty;
      folder = textPath;
      folder = folder.Substring(0, folder.LastIndexOf("\\") + 1);
      return folder;
    }
    /// <summary>
    /// Any check toggle changes the checked key-column count, so the count label and the
    /// don't-break checkbox are refreshed together.
    /// </summary>
    private void onTable_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
    {
      refreshItemsCountLabelsSSR();
      setDontBreakKeyValuesCheckbox();
    }

    /// <summary>
    /// The node's Tag must be a ColumnData. A positive count shows a prefix of FirstCellValue2, and
    /// Math.Min caps it at the text length: a count of 3 on "ABCDEF" gives "ABC", a count of 10
    /// gives "ABCDEF". A zero or negative count shows FirstCellContent in full.
    /// </summary>
    private void SetFirstRowContent(TableNode node, ColumnData columnData, int tableColumnCountIndexCharacters)
    {
      if (tableColumnCountIndexCharacters > 0)
      {
        var cellValue2 = columnData.FirstCellValue2;
        node.SetValue(tableColumnFirstRowContent, cellValue2.Substring(0, Math.Min(tableColumnCountIndexCharacters, cellValue2.Length)));
        return;
      }

      var cellValue = columnData.FirstCellContent;
      node.SetValue(tableColumnFirstRowContent, cellValue);
    }

    /// <summary>
    /// Only the index-characters column gets extra handling. The local variable here has the same
    /// name as the column field, so the field is reached through FieldName only.
    /// </summary>
    private void onTable_NodeValueChanging(object sender, TableValueChangingEventArgs e)
    {
      if (e.Column.FieldName == tableColumnCountIndexCharacters.FieldName)
      {
        int tableColumnCountIndexCharacters = 0;
        try
        {
          // Text that doesn't convert, such as "abc", is logged and treated as 0, so it doesn't
          // block the edit.
          tableColumnCountIndexCharacters = Convert.ToInt32(e.NewValue);
        }
        catch (Exception ex)
        {
          AddinManager.Logger.AddException("onTable_NodeValueChanging", ex);
          adxUtils.WriteLine("@@@ onTable_NodeValueChanging: " + ex.Message);
        }
        // A count of 0 clears the cell by setting the value to null. A negative value such as -2
        // is kept, and SetFirstRowContent falls back to the full first-cell content for it.
        if (tableColumnCountIndexCharacters == 0)
          e.NewValue = null;
        SetFirstRowContent(e.Node, e.Node.Tag as ColumnData, tableColumnCountIndexCharacters);

        // The edit is always let through for this column, even after a failed conversion.
        e.Cancel = false;
      }

      // A cleared value skips the count refresh. This includes the 0 case above.
      if (e.NewValue == null)
        return;
      refreshItemsCountLabelsSSR();
    }

    /// <summary>
    /// Does nothing when the current-workbook option is checked; it neither disables nor clears the
    /// controls then. With a new workbook the box holds a full file path, and with multiple
    /// workbooks it holds a folder. boolFlagFirst decides whether the stored value is copied into
    /// the box, while the label caption is switched either way.
    /// </summary>
    private void setSaveTo()
    {
      if(!radioCurrentWB.Checked)
      {
        labelActionSaveTo.Enabled = true;
        textBoxSaveTo.Enabled = true;
        if(radioNewWB.Checked)
        {
          if(boolFlagFirst)
          {
            textBoxSaveTo.Text = strFullFileNameToSave;
            textBoxSaveTo.SetTooltip(strFullFileNameToSave);
          }
          labelActionSaveTo.Text = ui.lbActionSaveTo1;
          return;
        }
        if(radioMultipleWB.Checked)
        {
          if(boolFlagFirst)
          {
            textBoxSaveTo.Text = strFolderNameToSave;
            textBoxSaveTo.SetTooltip(strFolderNameToSave);
          }
          labelActionSaveTo.Text = ui.lbActionSaveTo2;
        }
      }
    }

    /// <summary>
    /// Stores the values that onTextBoxSaveTo_Leave restores if the edited text turns out to be
    /// invalid.
    /// </summary>
    private void onTextBoxSaveTo_Enter(object sender, EventArgs e)
    {
      if(radioNewWB.Checked)
      {
        string finalPath = string.Empty;
        tempTextEdbtnSaveToFile = textBoxSaveTo.Text.Trim();
        // If the text is valid, the normalized path (full folder plus extension) is stored;
        // otherwise the raw trimmed text is kept as the fallback.
        if(isValidPathName(tempTextEdbtnSaveToFile, out finalPath))
        {
          tempTextEdbtnSaveToFile = finalPath;
        }
      }

      if(radioMultipleWB.Checked)
      {
        // The folder fallback always ends in a backslash. It becomes the user's Documents folder
        // when the typed folder doesn't exist.
        tempTextEdbtnSaveToFolder = getPath(textBoxSaveTo.Text);
        if(!System.IO.Directory.Exists(tempTextEdbtnSaveToFolder))
          tempTextEdbtnSaveToFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      }
    }

    /// <summary>
    /// Splits the text at the last backslash into a folder and a file name. It returns true only
    /// when the folder passes its checks and exists, and the file name is non-empty and free of
    /// invalid characters. finalPath is always filled, with the Documents folder and
    /// ui.DefaultFileName plus the workbook type used as fallbacks. For example, "C:\Out\report"
    /// with C:\Out existing returns true with "C:\Out\report" followed by
    /// getCurrentWorkbookFileType().
    /// </summary>
    private bool isValidPathName(string textPath, out string finalPath)
    {
      bool result = true;
      string text = textPath.Trim();
      string folder = string.Empty;
      string fileName = string.Empty;
      if(text.LastIndexOf("\\") != -1)
      {
        int position = text.LastIndexOf("\\") + 1;
        folder = text.Substring(0, position);
        fileName = text.Substring(position, text.Length - position);
      }
      else
      {
        fileName = text;
      }


      // A bare file name such as "report.xlsx" has no folder part. It is placed in the Documents
      // folder and still counts as valid, because result isn't cleared on this path.
      if(!string.IsNullOrEmpty(folder))
      {
        char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();

        for(int i = 0; i < invalidPathChars.Length; i++)
        {
          if(folder.Contains(invalidPathChars[i].ToString()))
          {
            result = false;
            break;
          }
        }

        // Wildcards are rejected here explicitly, in addition to the platform's invalid path
        // characters.
        if(folder.Contains("?") || folder.Contains("*"))
        {
          result = false;
        }

        if(result)
        {
          // DirectoryInfo resolves a relative folder such as "..\" against the process's current
          // directory before the existence check.
          string pathFolder = new DirectoryInfo(folder).FullName;

          // A well-formed folder that doesn't exist makes the path invalid, and its fallback
          // becomes the Documents folder.
          if(!System.IO.Directory.Exists(pathFolder))
          {
            result = false;
            folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
          }
          else
          {
            folder = pathFolder;
          }
        }
        else
        {
          folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
      }
      else
      {
        folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      }
      //! ---------------------------------------------------------------------------------------
      //! From here we check file name
      //! ---------------------------------------------------------------------------------------

      bool isValidFileName = true;
      if(!string.IsNullOrEmpty(fileName))
      {
        char[] invalidFileChars = System.IO.Path.GetInvalidFileNameChars();
        for(int i = 0; i < invalidFileChars.Length; i++)
        {
          if(fileName.Contains(invalidFileChars[i].ToString()))
          {
            isValidFileName = false;
            result = false;
            break;
          }
        }

        if(isValidFileName)
        {
          // Without an extension, the active workbook's file type is added: "report" becomes
          // "report" plus that type, while "report.csv" is kept as typed.
          FileInfo fileInfo = new FileInfo(fileName);
          string namePart = fileInfo.Name;
          if(string.IsNullOrEmpty(fileInfo.Extension))
          {
            fileName = namePart + this.getCurrentWorkbookFileType();
          }
          else
          {
            fileName = namePart;
          }
        }
        else
        {
          // An invalid file name is replaced by the default name with the workbook type, and the
          // path is reported as invalid.
          fileName = ui.DefaultFileName + this.getCurrentWorkbookFileType();
          result = false;
        }
      }
      else
      {
        fileName = ui.DefaultFileName + this.getCurrentWorkbookFileType();
        result = false;
      }

      // Path.Combine adds the separator between the folder and the file name when the folder
      // doesn't already end in one.
      finalPath = System.IO.Path.Combine(folder, fileName);
      return result;
    }

    /// <summary>
    /// For a new workbook, a valid path is written back in its normalized form and stored both in
    /// strFullFileNameToSave and in SourceSSR.FolderToSave, which therefore holds a full file path.
    /// An invalid path throws away the computed fallback, restores the value stored on Enter,
    /// warns, and puts focus back in the box.
    /// </summary>
    private void onTextBoxSaveTo_Leave(object sender, EventArgs e)
    {
      if(radioNewWB.Checked)
      {
        string finalPath = string.Empty;
        if(isValidPathName(textBoxSaveTo.Text.Trim(), out finalPath))
        {
          textBoxSaveTo.Text = finalPath;
          textBoxSaveTo.SetTooltip(finalPath);
          strFullFileNameToSave = finalPath;
          ActionProcess.SourceSSR.FolderToSave = strFullFileNameToSave;
        }
        else
        {
          textBoxSaveTo.Text = tempTextEdbtnSaveToFile;
          textBoxSaveTo.SetTooltip(tempTextEdbtnSaveToFile);
          Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, messages.FolderPathError, ui.WizardTitle);
          textBoxSaveTo.Focus();
        }
      }
      if(radioMultipleWB.Checked)
      {
        // The multiple-workbook folder is checked with its trailing backslash and stored with it.
        // Only strFolderNameToSave is updated here, not SourceSSR.
        string finalPath = getPath(textBoxSaveTo.Text);
        if(!System.IO.Directory.Exists(finalPath))
        {
          textBoxSaveTo.Text = tempTextEdbtnSaveToFolder;
          textBoxSaveTo.SetTooltip(tempTextEdbtnSaveToFolder);
          Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, messages.FolderPathError, ui.WizardTitle);
          textBoxSaveTo.Focus();
        }
        else
        {
          textBoxSaveTo.Text = finalPath;
          textBoxSaveTo.SetTooltip(finalPath);
          strFolderNameToSave = finalPath;
        }
      }

    }

    /// <summary>
    /// Trims the text and makes sure it ends in a backslash: "C:\Out" gives "C:\Out\". An empty
    /// string gives "\".
    /// </summary>
    private string getPath(string path)
    {
      path = path.Trim();
      if(!path.EndsWith("\\"))
        path += "\\";
      return path;
    }

    /// <summary>
    /// Cancels the keystroke or paste if the new text contains a forbidden character, so the box
    /// keeps its old text. Worksheet-name characters are checked unless multiple-workbook mode is
    /// on, in which case workbook-name characters are checked. The loop stops at the first hit, so
    /// one edit raises at most one warning.
    /// </summary>
    private void onTextBoxActionEnd_TextChanging(object sender, TextChangingEventArgs e)
    {
      if(!this.radioMultipleWB.Checked)
      {
        // Characters Excel doesn't allow in worksheet names.
        string forbiddenSheetChars = "?/\\*:[]'";
        for(int i = 0; i < forbiddenSheetChars.Length; i++)
        {
          if(e.NewText.IndexOf(forbiddenSheetChars[i]) > -1)
          {
            e.Cancel = true;
            Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, messages.msgNoCorrectCharacterWS, ui.WizardTitle);
            break;
          }
        }
      }
      else
      {
        // The workbook-name set also includes the dot, so a name affix can't add something that
        // looks like an extension.
        string forbiddenBookChars = "<>[]:|*?\"'\\/.";
        for(int i = 0; i < forbiddenBookChars.Length; i++)
        {
          if(e.NewText.IndexOf(forbiddenBookChars[i]) > -1)
          {
            e.Cancel = true;
            Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, messages.msgNoCorrectCharacterWB, ui.WizardTitle);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Removes the workbook-name forbidden characters from both the begin and end affixes, so
    /// "Q1.Report" becomes "Q1Report". It uses the same character set as the TextChanging check
    /// above.
    /// </summary>
    private void clearForbiddenWorkBookSymbols()
    {
      string beginName = textBoxActionBegin.Text;
      string endName = textBoxActionEnd.Text;
      string forbiddenBookChars = "<>[]:|*?\"'\\/.";
      for(int i = 0; i < forbiddenBookChars.Length; i++)
      {
        beginName = deleteCharFromString(beginName, forbiddenBookChars[i]);
        endName = deleteCharFromString(endName, forbiddenBookChars[i]);
      }
      textBoxActionBegin.Text = beginName;
      textBoxActionEnd.Text = endName;
    }

    /// <summary>
    /// Returns s with every occurrence of ch removed. An empty string gives an empty string, and a
    /// string that doesn't contain ch comes back with equal content.
    /// </summary>
    private static string deleteCharFromString(string s, char ch)
    {
      var newString = string.Empty;
      for(int i = 0; i < s.Length; ++i)
      {
        if(s[i] != ch)
        {
          newString += s[i].ToString();
        }
      }
      return newString;
    }

    private void onCheckBoxCopyFormats_CheckedChanged(object sender, EventArgs e)
    {
      Options.CopyFormats = checkBoxCopyFormats.Checked;
    }

    private void checkBoxTrimSpaces_CheckedChanged(object sender, EventArgs e)
    {
      // While the checkbox is disabled, changes to its Checked state don't overwrite the stored
      // option. When enabled, the current and the stored trim settings are both updated.
      if(checkBoxTrimSpaces.Enabled)
      {
        Options.TrimSpacesCurrent = Options.TrimSpaces = checkBoxTrimSpaces.Checked;
      }
    }

    /// <summary>
    /// Options is checked for null because this can fire during initialization. The rows spinner
    /// follows the every-N-rows radio, so it is enabled only in that mode.
    /// </summary>
    private void onRadioByKeyColumns_CheckedChanged(object sender, EventArgs e)
    {
      if(Options != null)
      {
        Options.ByKeyColumns = radioByKeyColumns.Checked;
      }
      spinnerRows.Enabled = radioEveryRows.Checked;
    }

    private void spinnerRows_ValueChanged(object sender, EventArgs e)
    {
      // Convert.ToInt32 rounds the decimal spinner value to the nearest integer, with halves going
      // to the even number.
      Options.RowsPerSegment = Convert.ToInt32(spinnerRows.Value);
    }

    /// <summary>
    /// Gives Next the initial focus, then runs the thread-info check without a dialog.
    /// </summary>
    private void on_Shown(object sender, EventArgs e)
    {
      buttonNext.Focus();
      new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.NoDialogue, DisplayModeParameters.Instance, true);
    }

    /// <summary>
    /// Errors are swallowed so that closing the form can't throw from here. Only a cancelled wizard
    /// restores the range that was selected at the start.
    /// </summary>
    private void on_FormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        adxExcelUtils.ResetFormOwner(this);
        if (this.DialogResult == DialogResult.Cancel)
        {
          selectRangeController.RestoreStartRange();
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// The label shows the checked key-column count against the total number of table nodes. Its X
    /// position is worked out after the text is set, so the label stays right-aligned to the
    /// table's right edge when its width changes.
    /// </summary>
    private void refreshItemsCountLabelsSSR()
    {
      int num = getKeyColumns_CheckedCount();
      labelSelectedCountSSR.Text = String.Format(ObroVik.AddIns.Templates.Localization.ui.SelectedColumnsFormat, num, this.table.Nodes.Count);
      labelSelectedCountSSR.Location = new Point(table.Right - labelSelectedCountSSR.Width, labelSelectedCountSSR.Location.Y);
    }

    /// <summary>
    /// Back is always hidden. Next and Back are disabled only when the version is not both
    /// registered and activated and fewer than 1 trial day remains; otherwise both buttons are left
    /// unchanged.
    /// </summary>
    internal void UpdateState(AdxThreadInfo info)
    {
      this.buttonBack.Visible = false;
      if (!info.RegisteredVersion || !info.ActivatedVersion)
      {
        if (info.TrialDays < 1)
        {
          this.buttonNext.Enabled = false;
          this.buttonBack.Enabled = false;
        }
      }
    }

    private void onButtonCancel_Click(object sender, EventArgs e)
    {
      // DialogResult is set before Close so that on_FormClosed sees Cancel and restores the start
      // range.
      this.DialogResult = DialogResult.Cancel;
      Close();
    }
    /// <summary>
    /// Each tab page's Paint handler passes painting to the shared stepsPainter. It is skipped in
    /// the designer and while the painter has not been created.
    /// </summary>
    private void onTabPageSelectTable_Paint(object sender, PaintEventArgs e)
    {
      if(!this.DesignMode && (stepsPainter != null))
        stepsPainter.OnPaint(e);
    }

    private void onTabPageKeyColumns_Paint(object sender, PaintEventArgs e)
    {
      if(!this.DesignMode && (stepsPainter != null))
        stepsPainter.OnPaint(e);
    }

    private void onTabPageFinish_Paint(object sender, PaintEventArgs e)
    {
      if(!this.DesignMode && (stepsPainter != null))
        stepsPainter.OnPaint(e);
    }

    private void onTabPageAdditionalOptions_Paint(object sender, PaintEventArgs e)
    {
      if(!this.DesignMode && (stepsPainter != null))
        stepsPainter.OnPaint(e);
    }

    private void onTabPageAction_Paint(object sender, PaintEventArgs e)
    {
      if(!this.DesignMode && (stepsPainter != null))
        stepsPainter.OnPaint(e);
    }
    private void onTextBoxSaveTo_TextChanging(object sender, TextChangingEventArgs e)
    {
      // The tooltip shows the typed text with a backslash added, in either save mode.
      string tempFileName = getPath(e.NewText);
      textBoxSaveTo.SetTooltip(tempFileName);
    }

    /// <summary>
    /// Caps the table's auto-height at the space left below its top edge, minus a bottom offset
    /// scaled for the current DPI.
    /// </summary>
    private void resizeTree(Table treeList)
    {
      treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset64, DPI);
    }

    private void onTabPageKeyColumns_Resize(object sender, EventArgs e)
    {
      resizeTree(table);
    }

    private void onPanelBottom_Paint(object sender, PaintEventArgs e)
    {
      // Draws the DPI-matched grip image in the bottom-right corner of the panel, 1 pixel in from
      // each edge.
      Image grip = DPISprites.Grip.GetImage(DPI);
      Point p = new Point(panelBottom.Width - grip.Width - 1, panelBottom.Height - grip.Height - 1);
      e.Graphics.DrawImage(grip, p);
    }
    /// <summary>
    /// A change on the main range item updates the source item and refills the column list. A
    /// change on any other item is stored as the header range.
    /// </summary>
    private void onSelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
    {
      if(e.Item == selectRangeControllerItem)
      {
        ActionProcess.SourceSSR.Item = e.Item;
        fillColumns(false);
      }
      else
        ActionProcess.SourceSSR.HeaderRangeItem = e.Item;
    }

    /// <summary>
    /// Header-row changes reported by the header item itself are ignored. For other items, the
    /// columns are refilled and the header item is stored. A count of 0 unticks copy-header and
    /// clears the header address; any other count ticks it and takes the header address from the
    /// selected range.
    /// </summary>
    private void onSelectRangeController_ItemHeaderRowsCountChanged(object sender, HeaderRowsCountChangedEventArgs e)
    {
      if(e.Item == selectRangeControllerItemHeader)
        return;
      fillColumns(true);
      ActionProcess.SourceSSR.HeaderRangeItem = selectRangeControllerItemHeader;

      if(e.Count == 0)
      {
        chechBoxActionCopyHeader.Checked = false;
        selectRangeControllerItemHeader.SetAddress(null, false, true, false);
      }
      else
      {
        chechBoxActionCopyHeader.Checked = true;
        selectRangeControllerItemHeader.SetAddress(selectRangeControllerItem.SelectedRange.GetHeaderRangeFullAddress(), false, true, false);
      }
    }

    /// <summary>
    /// Reacts while the user types in the index-characters editor. Text that doesn't convert is
    /// logged and treated as 0. A positive count checks the node automatically, and the first-row
    /// preview is updated on every keystroke.
    /// </summary>
    private void table_NodeEditorTextChanged(object sender, NodeEditorTextChangedEventArgs e)
    {
      if(e.Column.FieldName == tableColumnCountIndexCharacters.FieldName)
      {
        int tableColumnCountIndexCharacters = 0;
        try
        {
          tableColumnCountIndexCharacters = Convert.ToInt32(e.NewValue);
        }
        catch(Exception ex)
        {
          AddinManager.Logger.AddException("table_NodeEditorTextChanged", ex);
          adxUtils.WriteLine("@@@ table_NodeEditorTextChanged: " + ex.Message);
        }
        if(tableColumnCountIndexCharacters > 0)
          e.Node.Checked = true;
        SetFirstRowContent(e.Node, e.Node.Tag as ColumnData, tableColumnCountIndexCharacters);
      }
    }

    /// <summary>
    /// The new keyword hides the base GetIcon, so calls made through this class use the add-in
    /// icon.
    /// </summary>
    private new Icon GetIcon()
    {
      return AddinImages.split_table_all_16_64;
    }

    private new string GetCaption()
    {
      return Localization.ui.WizardTitle;
    }

    /// <summary>
    /// Copies SourceSSR and Options into the wizard scenario before it is saved. The RangeWrapper
    /// callback builds a SettingsBook and a SettingsSheet from the selected range, links each to
    /// the other, and takes the header row count from the range.
    /// </summary>
    private void FillWizardScenario()
    {
      ActionProcess.WizardScenario.Options.DestinationResult = ActionProcess.SourceSSR.SplitTo;
      ActionProcess.WizardScenario.Options.DestinationFolder = ActionProcess.SourceSSR.FolderToSave;

      new RangeWrapper(selectRangeControllerItem.GetRange(), false).GetWorkbookSheetRange((Workbook wb, Worksheet wsh, Range wholeRange, Range dataRange, Range headerRange, int HeaderRowsCount) =>
      {
        SettingsBook settingsBook = new SettingsBook(wb);
        SettingsSheet settingsSheet = new SettingsSheet(settingsBook, wsh, wholeRange);
        settingsBook.Sheet = settingsSheet;

        settingsSheet.HeaderRowsCount = HeaderRowsCount;
        ActionProcess.WizardScenario.Table = settingsBook;
      });

      // When the header is copied, the row count of the separate header range replaces the count
      // taken from the callback. The header range COM object is released right after it is
      // counted.
      if(ActionProcess.Instance.SourceSSR.HeaderCopy)
      {
        var hRange = selectRangeControllerItemHeader.GetRange();
        ActionProcess.WizardScenario.Table.Sheet.HeaderRowsCount = adxRangeUtils.RowsCount(hRange);
        System.Runtime.InteropServices.Marshal.ReleaseComObject(hRange);
        ActionProcess.WizardScenario.Options.CopyHeader = true;
      }
      else
      {
        ActionProcess.WizardScenario.Options.CopyHeader = false;
      }

      // Exactly one naming mode is set: key values for that option, and a number for every other
      // option.
      if(Actions.ActionProcess.Instance.SourceSSR.NameNewWorksheet == NameNewWorksheetWith.NameWorkbooksWithKeyValues)
      {
        ActionProcess.WizardScenario.Options.NewNameWithKeyValues = true;
        ActionProcess.WizardScenario.Options.NewNameWithNumber = false;
      }
      else
      {
        ActionProcess.WizardScenario.Options.NewNameWithKeyValues = false;
        ActionProcess.WizardScenario.Options.NewNameWithNumber = true;
      }

      if(ActionProcess.SourceSSR.AddBeginName)
      {
        ActionProcess.WizardScenario.Options.BeforeName = ActionProcess.SourceSSR.StringBeginName;
      }
      else
      {
        ActionProcess.WizardScenario.Options.BeforeName = string.Empty;
      }

      if(ActionProcess.SourceSSR.AddEndName)
      {
        ActionProcess.WizardScenario.Options.AfterName = ActionProcess.SourceSSR.StringEndName;
      }
      else
      {
        ActionProcess.WizardScenario.Options.AfterName = string.Empty;
      }

      // This sets CopyHeader to the same value that the branch above already wrote.
      ActionProcess.WizardScenario.Options.CopyHeader = ActionProcess.SourceSSR.HeaderCopy;
      ActionProcess.WizardScenario.Options.UseTheFirstRowToPreserveFormatting = Options.CopyFormats;
      // The split mode flag is always written. The row count is written only when splitting every
      // N rows, otherwise it keeps whatever value the scenario already held.
      ActionProcess.WizardScenario.Options.SplitByKeyColumns = Options.ByKeyColumns;
      if(!Options.ByKeyColumns)
      {
        ActionProcess.WizardScenario.Options.SplitEveryRows = Options.RowsPerSegment;
      }

      ActionProcess.WizardScenario.Options.TrimSpaces = Options.TrimSpaces;
      ActionProcess.WizardScenario.Options.SplitEveryKeyRows = Options.KeyRowsPerSegment;
      ActionProcess.WizardScenario.Options.DoNotBreakKeyValues = Options.DoNotBreakKeyValues;
      ActionProcess.WizardScenario.Options.OpenFolder = Options.OpenFolder;
      // Scenarios written here are marked with version 2.
      ActionProcess.WizardScenario.Options.ScenarioVersion = 2;
    }

    /// <summary>
    /// Applies the options page first so that Options is current, then fills the scenario and opens
    /// the save dialog. The dialog is owned by Excel's active window, or by the Win32 active window
    /// when Excel reports none.
    /// </summary>
    private void buttonSaveScenario_Click(object sender, EventArgs e)
    {
      ApplyTabPageAdditionalOptions();
      FillWizardScenario();

      try
      {
        SaveScenarioSettingsFunction saveScenarioSettingsFunction = ActionProcess.SaveWizardScenarioSettings;
        SaveScenarioDialog saveScenarioDialog = new SaveScenarioDialog(ActionProcess.Instance.WizardScenario, this.GetIcon(), this.GetCaption(), strings.ProductHelpLink, Consts.GetThreadInfoProperties(), saveScenarioSettingsFunction);
        IntPtr ActiveWindowHandle = adxExcelUtils.GetActiveWindowHandle(adxExcelUtils.Application.excelApp);
        if (ActiveWindowHandle == IntPtr.Zero)
          ActiveWindowHandle = WinAPI.GetActiveWindow();
        saveScenarioDialog.ShowDialogEx(ActiveWindowHandle, false);
      }
      catch (XL.EAdxExcelAddinException EAdxExcelAddinException1)
      {
        // Abort exceptions are only logged. Warnings are shown to the user. A utils exception with
        // error code 3 shows the select-valid-range warning, and everything else is rethrown
        // unchanged.
        AddinManager.Logger.AddException("onButtonNext_Click() EAdxExcelAddinException", (Exception)EAdxExcelAddinException1);
        if (!(EAdxExcelAddinException1 is XL.EAdxExcelAddinAbortException))
        {
          if (EAdxExcelAddinException1 is XL.EAdxExcelAddinWarning)
          {
            Common.Messages.ShowWarning(this.GetIcon(), EAdxExcelAddinException1.Message, this.GetCaption());
          }
          else
          {
            XL.EAdxExcelUtilsException EAdxExcelUtilsException1 = EAdxExcelAddinException1 as XL.EAdxExcelUtilsException;
            if (EAdxExcelUtilsException1 != null && EAdxExcelUtilsException1.ErrorCode == 3)
            {
              Common.Messages.ShowWarning(this.GetIcon(), Templates.Localization.messages.WarningSelectValidRange, this.GetCaption());
            }
            else
              throw;
          }
        }
      }
      catch
      {
        throw;
      }
    }

    private void scenariousTree_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
    {
      DoDeleteClick(e.Node);
    }


    /// <summary>
    /// A null node, or a node whose Tag is not a scenario, is ignored. After a Yes answer the
    /// scenario is deleted, its node is removed, and focus moves to the tree's first node.
    /// </summary>
    private void DoDeleteClick(TableNode node)
    {
      if (node != null)
      {
        CommonScenario scenario = node.Tag as CommonScenario;
        if (scenario != null)
          if (Common.Messages.ShowQuestion(this.GetIcon(), string.Format(Templates.Localization.messages.msgScenarioDoYouWantToDelete, scenario.Name), this.GetCaption(), MessageBoxButtons.YesNo, "") == DialogResult.Yes)
          {
            scenario.Delete();
            treeScenarious.Nodes.Remove(node);
            treeScenarious.FocusedNode = treeScenarious.FirstNode;
          }
      }
    }

    private void setAsyncFocus(Control control)
    {
      // Focus is posted through AsyncDispatcher instead of being set directly inside the event
      // handler.
      AsyncDispatcher.PostCallback("SetAsyncFocus", (param) =>
      {
        (param as Control).Focus();
      }, control, 30);
    }

    private void scenariousTree_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
    {
      // raiseFocusedNodeChanged lets other code change the focused node without running this
      // handler.
      if (!raiseFocusedNodeChanged)
        return;
      setAsyncFocus(treeScenarious);
      // No node, or a node without a Tag, switches to an empty scenario and hides the
      // workbook-choice radios.
      if (treeScenarious.FocusedNode == null || (treeScenarious.FocusedNode.Tag == null))
      {
        ActionProcess.Instance.WizardScenario = ActionProcess.GetEmptyScenario();

        radioUseSavedWorkbook.Visible = false;
        radioUseCurrentWorkbook.Visible = false;
        labelWhatBookUse.Visible = false;
      }
      else
      {
        CommonScenario commonScenario = treeScenarious.FocusedNode.Tag as CommonScenario;
        ActionProcess.Instance.WizardScenario = commonScenario as SplitTableScenario;

        labelWhatBookUse.Text = Templates.Localization.messages.msgScenarioWhatTableToUse;

        radioUseSavedWorkbook.Text = string.Format(Templates.Localization.messages.msgScenarioUseWorksheetSavedInScenario, ActionProcess.Instance.WizardScenario.Table.Sheet.Name, ActionProcess.Instance.WizardScenario.Table.Name);
        radioUseSavedWorkbook.SetTooltip(ActionProcess.Instance.WizardScenario.Table.FilePath);

        radioUseCurrentWorkbook.Text = Templates.Localization.messages.msgScenarioUseCurrentWorksheet;
        radioUseSavedWorkbook.Visible = true;
        radioUseCurrentWorkbook.Visible = true;
        labelWhatBookUse.Visible = true;

        // The two radios are set from the scenario's UseCurrentWorkbook flag, so exactly one of
        // them is checked.
        radioUseCurrentWorkbook.Checked = ActionProcess.Instance.WizardScenario.UseCurrentWorkbook;
        radioUseSavedWorkbook.Checked = !ActionProcess.Instance.WizardScenario.UseCurrentWorkbook;
      }
      UpdateTabScenarioNextText();
    }

    /// <summary>
    /// Changes the caption only while the scenarios tab is active. It shows Start when the selected
    /// scenario can run directly and Next otherwise.
    /// </summary>
    private void UpdateTabScenarioNextText()
    {
      if (tabControl.ActiveTab == tabScenarious)
      {
        if (ActionProcess.Instance.WizardScenario.IsReadyForRunning)
        {
          buttonNext.Text = Templates.Localization.ui.btnScenarioStartText;
        }
        else
        {
          buttonNext.Text = Templates.Localization.ui.btnScenarioNextText;
        }
      }
    }

    private void treeScenarious_NeedShowButtonsForNode(object sender, TableShowButtonsEventArgs e)
    {
      // The row delete button is shown only for scenario nodes.
      if (!(e.Node.Tag is CommonScenario))
        e.Show = false;
    }
    /// <summary>
    /// Stores the radio choice in the current scenario. Checking the saved-workbook radio clears
    /// this one, which stores false.
    /// </summary>
    private void radioUseCurrentWorkbook_CheckedChanged(object sender, EventArgs e)
    {
      adxUtils.WriteLine("@@@ Contoso radioUseCurrentWorkbook.Checked " + (radioUseCurrentWorkbook.Checked).ToString());
      ActionProcess.Instance.WizardScenario.UseCurrentWorkbook = radioUseCurrentWorkbook.Checked;
    }
    private void tabScenarious_Resize(object sender, EventArgs e)
    {
      // Resizing the scenarios tab re-runs the form's shared layout code.
      InternalOnResize();
    }

  }
}
