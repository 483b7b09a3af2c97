/*
 * Runs the wizard step where the user picks source workbooks, their worksheets and a range on each
 * sheet. The tree has workbook nodes at level 0, tagged WorkbookInfo, with sheet nodes at level 1,
 * tagged SheetInfo. The tree is filled from open visible workbooks the first time the tab gets a
 * parent, and later from files the user adds, which are read on a progress-dialog thread. Clicks,
 * keys, the Range column buttons and Excel selection changes lead to activateNode,
 * showSelectRangeDialog, autoExpandRange and setNewRange, which open or activate workbooks and
 * write range addresses back into the tree. The flags treeUpdating and checkedChanging mute
 * handlers while code changes the tree, and Validate checks the choices before PrepareActionData
 * copies them into ActionProcess.Instance.ActionData.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ObroVik.XL;
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.NativeMethods;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using ExcelDataReader;
using System.Drawing;
using NodeValueWrapper = ObroVik.AddIns.MultiMergeTables.NodeValueWrapper;

namespace ObroVik.AddIns.XLConsolidate
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class SelectSheetsTab : CustomTab
  {
    /// <summary>
    /// Set by an Enter KeyDown in the tree, so that onTree_KeyUp acts only on an Enter whose key
    /// press also reached the tree.
    /// </summary>
    private bool handleNextEnterUp = false;
    private const int workbookImageIndex = 0;
    private const int worksheetImageIndex = 1;
    /// <summary>
    /// False until doParentChanged first fills the tree from open workbooks; later parent changes
    /// only refresh the range texts.
    /// </summary>
    private bool initialized = false;
    /// <summary>
    /// Starts true, so expand events raised before the tab is attached do not touch the expand
    /// button; doParentChanged clears it. While it is true, onTree_NodeExpandedChanged skips
    /// updateExpandButton.
    /// </summary>
    private bool treeUpdating = true;
    /// <summary>
    /// The node last activated by activateNode or last reported by onTree_NodeCheckedChanged.
    /// </summary>
    public TableNode activeNode;
    /// <summary>
    /// True while code or the header check box sets Checked on many nodes, so
    /// onTree_NodeCheckedChanged does not post a nodeChecked call for each one.
    /// </summary>
    private bool checkedChanging = false;
    /// <summary>
    /// Absolute local address that is pushed to every sheet while UseTheSameRange is on;
    /// setNewRange and the UseTheSameRange setter update it.
    /// </summary>
    private string prefferedAddress;
    /// <summary>
    /// Name of the sheet last checked through checkSheetsTheSameName; addSheetNode uses it to
    /// pre-check sheets with the same name in workbooks added later.
    /// </summary>
    private string prefferedSheetName;

    public SelectSheetsTab(CwwWizard wizard)
      : base(wizard, WizardTabId.SelectSheetsTab)
    {
      this.Parent = wizard;
      Id = WizardTabId.SelectSheetsTab;
      InitializeComponent();

      // The tree starts empty here; nodes are added only in doParentChanged and by the add-files
      // flow.
      this.tree.Nodes.Clear();
      initialized = false;

      tree.FocusedNodeChanged += this.onTree_FocusedNodeChanged;

      // The bottom panel holds the "select columns" check box and is hidden unless the switch
      // below shows it for Combine.
      this.panelBottom.Visible = false;

      this.checkBoxSelectColumn.Checked = AppOptions.Instance.EnableSelectColumns;
      infoTipUseTheSameSheet.SuperTipImageSprite = AddinDPISprites.Use_the_same_sheet_name;

      // Layout by wizard type, scaled by DPI: the tree is 224 high when the help label is hidden
      // and 203 for Combine, where the label takes the space under the tree.
      switch (owner.WizardType)
      {
        case WizardType.Consolidate:
          this.lableTabDescription.Visible = false;
          this.tree.Size = new Size(DPIUtils.GetDPISize(570, DPI), DPIUtils.GetDPISize(224, DPI));
          this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Consolidate_1st_step;
          this.wizardStepControl.CaptionToolTipVisible = true;
          break;

        case WizardType.Combine:
          this.panelBottom.Visible = true;
          this.lableTabDescription.Visible = true;
          this.tree.Size = new Size(DPIUtils.GetDPISize(570, DPI), DPIUtils.GetDPISize(203, DPI));
          this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Combine_Worksheets_Step_1;
          this.wizardStepControl.CaptionToolTipVisible = true;
          break;

        case WizardType.CopySeveral:
        case WizardType.Copy1Several:
        case WizardType.Copy2Several:
        case WizardType.Copy3Several:
        case WizardType.Copy4Several:
          this.lableTabDescription.Visible = false;
          this.wizardStepControl.CaptionToolTipVisible = false;
          this.tree.Size = new Size(DPIUtils.GetDPISize(570, DPI), DPIUtils.GetDPISize(224, DPI));
          break;

        default:
          this.lableTabDescription.Visible = false;
          break;
      }

      // Must run after InitializeComponent, because it overwrites the designer's texts, images and
      // tooltips.
      applyLanguage();
      // With the empty tree no node is collapsed, so the count is 0, IsExpandedAll becomes true
      // and the button starts with the collapse caption.
      updateExpandButton();
    }

    /// <summary>
    /// Buttons[0] and Buttons[1] are buttonSelectRange and buttonAutoExpand, in the order the
    /// designer adds them to the Range column; changing that order would swap their icons and
    /// tooltips.
    /// </summary>
    private void applyLanguage()
    {
      this.tableColumnSheetsName.Caption = Localization.ui.colSheetsName;
      this.tableColumnSheetsRange.Caption = Localization.ui.colSheetsRange;

      this.tableColumnSheetsRange.Buttons[0].ImageSprite = Common.DPISprites.SelectRange;
      this.tableColumnSheetsRange.Buttons[0].SetTooltip(strings.ButtonSelectRangeTooltip);
      this.tableColumnSheetsRange.Buttons[1].ImageSprite = Common.DPISprites.ExpandRange;
      this.tableColumnSheetsRange.Buttons[1].SetTooltip(Localization.ui.ButtonEntireSheetExpandRangeTooltip);

      this.cbUseTheSameRange.Text = Localization.ui.cbUseTheSameRange;
      this.cbUseTheSameSheets.Text = Localization.ui.cbUseTheSameSheets;
      this.buttonRemoveFile.Text = Localization.ui.btnRemoveFile;
      this.buttonAddFile.Text = Localization.ui.btnAddFile;
      this.addFileDialog.Title = Localization.ui.addFileDialogTitle;
      this.addFileDialog.Filter = Localization.ui.addFileDialogFilter;
      this.buttonExpandAll.Text = Localization.ui.btnExpandAll;
      // The label gets the same text for every wizard type; only Combine makes it visible.
      this.lableTabDescription.Text = Localization.ui.laTabDescriptionCopySeveralType;
      this.wizardStepControl.CaptionText = owner.CaptionText(Id);
      this.buttonSelectRange.SetTooltip(Templates.Localization.ui.buttonSelectRangeTooltip);
    }

    /// <summary>
    /// Subscribes to ParentChanged and then calls the handler once directly, so a tab that already
    /// has a parent is filled at once.
    /// </summary>
    internal override void Initialize()
    {
      this.ParentChanged += new EventHandler(this.onParentChanged);
      this.onParentChanged(null, null);
    }

    /// <summary>
    /// Walks checked workbook nodes and their checked sheet nodes, counts the sheets and validates
    /// each range. It stops at the first workbook that has an invalid range, focuses that sheet
    /// node and returns false. Sheets under unchecked workbook nodes are not counted. With
    /// SkipValidateRange set, ranges are not revalidated and no warnings appear, but the focus
    /// still moves and the result is the same.
    /// </summary>
    private bool checkAndSelectSheetNodes(bool SkipValidateRange = false)
    {
      var sheetsCount = 0;
      foreach (var bookNodeLocal in tree.Nodes)
      {
        if (bookNodeLocal.Checked)
        {
          TableNode firstWrongNode = null;
          foreach (var sheetNode in bookNodeLocal.Nodes)
          {
            var wrapperLocal = sheetNode.Tag as SheetInfo;
            if (sheetNode.Checked && (wrapperLocal != null))
            {
              sheetsCount = sheetsCount + 1;
              // GetRange gives a COM Range that is released below. A sheet whose range is null is
              // counted but never marked as wrong.
              var localRange = wrapperLocal.GetRange();
              if ((localRange != null))
              {
                if (!SkipValidateRange)
                {
                  // Revalidates before RangeIsValid is read below, so the flag reflects the
                  // current range.
                  wrapperLocal.SetRangeAddressValid(localRange, true, checkConditions, owner.getIcon());
                }
                if (!wrapperLocal.RangeIsValid && firstWrongNode == null)
                {
                  firstWrongNode = sheetNode;
                }
                Marshal.ReleaseComObject(localRange);
              }
            }
          }
          if (firstWrongNode != null)
          {
            if (!SkipValidateRange)
            {
              Messages.ShowWarning(owner.getIcon(), Localization.messages.msgWarningRangesError, AddinManager.CurrentMessageCaption);
            }
            firstWrongNode.Focused = true;
            return false;
          }
        }
      }

      // Consolidate, CopySeveral and Copy3Several need at least one sheet; every other type needs
      // at least two. Example: Combine with one checked sheet gives 1 <= 1, so it fails, and
      // because 1 is not < 1 the "no sheets" (plural) message is used.
      if ((owner.WizardType == WizardType.Consolidate || owner.WizardType == WizardType.CopySeveral || owner.WizardType == WizardType.Copy3Several) ? sheetsCount < 1 : sheetsCount <= 1)
      {
        if (!SkipValidateRange)
        {
          string message = sheetsCount < 1 ? Localization.messages.msgWarningNoSheetSelected : Localization.messages.msgWarningNoSheetsSelected;
          Messages.ShowWarning(owner.getIcon(), message, AddinManager.CurrentMessageCaption);
        }
        return false;
      }

      return true;
    }

    /// <summary>
    /// Order matters: an empty tree is rejected first, then the sheet and range checks run, and
    /// only then does PrepareActionData rebuild ActionData before base.Validate sees it.
    /// </summary>
    internal override bool Validate()
    {
      AddinManager.Logger.AddMessage("Validate start");
      if (tree.Nodes.Count == 0)
      {
        Messages.ShowWarning(owner.getIcon(), Localization.messages.msgWarningNoWrokbooksInList, AddinManager.CurrentMessageCaption);
        return false;
      }

      AddinManager.Logger.AddMessage("Validate (checkAndSelectSheetNodes)");
      if (!checkAndSelectSheetNodes())
      {
        return false;
      }

      AddinManager.Logger.AddMessage("Validate (PrepareActionData)");
      PrepareActionData();

      AddinManager.Logger.AddMessage("Validate (base.Validate)");
      return base.Validate();
    }

    /// <summary>
    /// Posted after a check change; any change in the chosen sheets makes the stored column list
    /// stale, so it is reset.
    /// </summary>
    private void nodeChecked(TableNode node)
    {
      ActionProcess.Instance.ActionData.ResetColumns();
    }

    /// <summary>
    /// Remembers the checked sheet's name. When UseTheSameSheets is on, it copies this node's check
    /// state to every other sheet node with the same name, compared case-insensitively, in all
    /// workbooks. Example: checking "Jan" in one book also checks "jan" in every other book.
    /// Unchecking clears those nodes but leaves prefferedSheetName as it was. Workbook nodes are
    /// never matched, because their Tag is not a SheetInfo.
    /// </summary>
    private void checkSheetsTheSameName(TableNode node)
    {
      var sheetInfo = node.Tag as SheetInfo;
      if (sheetInfo != null)
      {
        if (node.Checked)
        {
          prefferedSheetName = sheetInfo.SheetName;
        }

        if (UseTheSameSheets)
        {
          foreach (TableNode bookNode in tree.Nodes)
          {
            // Set around the loop so that the Checked changes it makes do not each post
            // nodeChecked.
            checkedChanging = true;
            try
            {
              foreach (TableNode sheetNode in bookNode.Nodes)
              {
                var localSheetInfo = sheetNode.Tag as SheetInfo;
                if (sheetNode != node
                  && localSheetInfo != null
                  && String.Compare(localSheetInfo.SheetName, sheetInfo.SheetName, true) == 0)
                {
                  sheetNode.Checked = node.Checked;
                }
              }
            }
            finally
            {
              checkedChanging = false;
            }
          }
        }
      }
    }

    /// <summary>
    /// Acts only on checked level-0 nodes, and only when activate is true; addOpenedWorkbooks
    /// passes false, so there the call has no effect. With activate, it expands the node, opens or
    /// activates the workbook and finds the node of Excel's active sheet. SheetInfo.InitData then
    /// supplies a range that is written to the Range column, validated and selected in Excel.
    /// </summary>
    private void bookNodeChecked(TableNode node, bool activate)
    {
      if (node.Level == 0)
      {
        var bookInfo = node.Tag as WorkbookInfo;
        if (bookInfo != null)
        {
          if (node.Checked)
          {
            if (activate)
            {
              node.ExpandAll();
              if (!bookInfo.IsOpened)
              {
                openWorkbook(bookInfo);
                bookInfo.CanClose = false;
              }
              else
              {
                bookInfo.Activate();
              }
              TableNode activeSheetNode = null;
              ExcelHelper.GetActiveSheet(bookInfo.Book, sheet =>
                {
                  activeSheetNode = findSheetNode(node, sheet.Name);
                });
              if (activeSheetNode != null)
              {
                var sheetInfo = activeSheetNode.Tag as SheetInfo;
                sheetInfo.InitData((table, addressLocal) =>
                {
                  updateNodeInfo(activeSheetNode, addressLocal);
                  sheetInfo.SetRangeAddressValid(table, false, checkConditions, owner.getIcon());
                  owner.SelectRange(table);
                }, false);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// For a checked sheet node with activate set, it opens or activates the owning workbook and
    /// then its sheet. If the sheet cannot be activated, excludeNode removes the whole workbook
    /// node, not just the sheet.
    /// </summary>
    private void sheetNodeChecked(TableNode node, bool activate)
    {
      if (node.Level > 0)
      {
        if (node.Checked)
        {
          if (activate)
          {
            var sheetInfo = node.Tag as SheetInfo;
            if (sheetInfo != null)
            {
              var wrapper = sheetInfo.BookInfo;
              if (!wrapper.IsOpened)
              {
                this.openWorkbook(wrapper);
              }
              else
              {
                wrapper.Activate();
              }

              if (!sheetInfo.ActivateWorksheet())
              {
                excludeNode(node);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Clears OwnerHandle and keeps the wizard TopMost and shows a wait cursor while the workbook
    /// opens. Afterwards checkWorkbooksExists drops nodes whose workbooks are gone.
    /// </summary>
    private void openWorkbook(WorkbookInfo bookInfo)
    {
      owner.OwnerHandle = IntPtr.Zero;
      Cursor = Cursors.WaitCursor;
      owner.TopMost = true;
      try
      {
        bookInfo.Open();
        checkWorkbooksExists();
      }
      finally
      {
        // TopMost is reset in a posted callback with delay argument 200 rather than at once.
        // Excel's main windows are disabled again even when Open throws.
        owner.PostCallback(p =>
        {
          owner.TopMost = false;
        }, null, 200);
        AdxHelper.SelectionManager.EnableXlMainWindows(false);
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Removes workbook nodes whose file is not on disk and whose FullName matches no workbook open
    /// in Excel; a new, unsaved book is kept as long as Excel still has it. The Workbooks
    /// collection is fetched only when a file is missing, and each Workbook item is released in the
    /// loop.
    /// </summary>
    private void checkWorkbooksExists()
    {
      if (tree.Nodes == null)
        return;
      if (tree.Nodes.Count == 0)
        return;
      Workbooks workbooks = null;
      try
      {
        var nodeRemoveList = new List<TableNode>();
        foreach (var bookNode in tree.Nodes)
        {
          var bookInfo = bookNode.Tag as WorkbookInfo;
          if (bookInfo != null)
          {
            if (!File.Exists(bookInfo.FullName))
            {
              if (workbooks == null) workbooks = adxExcelUtils.Application.excelApp.Workbooks;
              var workbookExists = false;
              for (var i = 1; i <= workbooks.Count; i++)
              {
                Workbook wb = null;
                try
                {
                  wb = workbooks[i];
                  if (wb == null)
                    continue;
                  if (wb.FullName == bookInfo.FullName)
                  {
                    workbookExists = true;
                    break;
                  }
                }
                finally
                {
                  if (wb != null) Marshal.ReleaseComObject(wb);
                  wb = null;
                }
              }
              if (!workbookExists)
              {
                // Unchecked before removal; if the process's active sheet belongs to this book, it
                // is cleared so no removed sheet stays referenced.
                bookNode.Checked = false;
                nodeRemoveList.Add(bookNode);
                if (ActionProcess.Instance.ActiveSheet != null && bookInfo.Sheets.Contains(ActionProcess.Instance.ActiveSheet))
                {
                  ActionProcess.Instance.ActiveSheet = null;
                }
              }
            }
          }
        }
        if (nodeRemoveList.Count == 0)
        {
          return;
        }

        tree.BeginLoadNodes();

        // Reading Worksheet from the saved range throws once the range is no longer usable; only
        // in that case is the saved range released and cleared.
        if (owner.localOptions.savedSelectedRange != null)
        {
          var deleted = true;
          Worksheet sheet = null;
          try
          {
            sheet = owner.localOptions.savedSelectedRange.Worksheet;
          }
          catch (Exception)
          {
            deleted = false;
          }
          finally
          {
            if (sheet != null) Marshal.ReleaseComObject(sheet);
            sheet = null;
          }
          if (!deleted)
          {
            Marshal.ReleaseComObject(owner.localOptions.savedSelectedRange);
            owner.localOptions.savedSelectedRange = null;
          }
        }

        foreach (var node in nodeRemoveList)
        {
          tree.Nodes.Remove(node);
        }
      }
      finally
      {
        if (workbooks != null) Marshal.ReleaseComObject(workbooks);
        workbooks = null;
        tree.EndLoadNodes();
      }
    }

    /// <summary>
    /// The setter changes the button only when the value changes; true shows "collapse all", false
    /// shows "expand all".
    /// </summary>
    internal bool IsExpandedAll
    {
      set
      {
        if (isExpandedAll != value)
        {
          isExpandedAll = value;
          buttonExpandAll.Text = isExpandedAll ? Localization.ui.btnCollapseAll : Localization.ui.btnExpandAll;
        }
      }
      get
      {
        return isExpandedAll;
      }
    }
    private bool isExpandedAll = false;

    private bool useTheSameSheets = false;
    /// <summary>
    /// Plain flag, read by checkSheetsTheSameName and addSheetNode to apply same-name checking.
    /// </summary>
    internal bool UseTheSameSheets
    {
      set
      {
        if (useTheSameSheets != value)
        {
          useTheSameSheets = value;
        }
      }
      get
      {
        return useTheSameSheets;
      }
    }

    private bool useTheSameRange = false;
    /// <summary>
    /// Turning it on takes the focused sheet's absolute local address as prefferedAddress; if the
    /// focused node is not a sheet, the earlier prefferedAddress is kept. Turning it off passes
    /// null, so updatePrefferedRange shows each sheet's own range again. The field is set before
    /// updatePrefferedRange runs, because each sheet's UsePrefferedRange delegate reads it.
    /// </summary>
    internal bool UseTheSameRange
    {
      set
      {
        if (useTheSameRange != value)
        {
          string localAddress = null;
          if (value)
          {
            var sheetInfo = tree.FocusedNode?.Tag as SheetInfo;
            if (sheetInfo != null)
            {
              prefferedAddress = sheetInfo.SelectedRange?.LocalAddressAbsolute;
            }
            localAddress = prefferedAddress;
          }
          useTheSameRange = value;
          updatePrefferedRange(localAddress);
        }
      }
      get
      {
        return useTheSameRange;
      }
    }

    /// <summary>
    /// True while activateNode runs; onButtonRemove_Click ignores clicks during that time.
    /// </summary>
    private bool processActivateNode = false;

    /// <summary>
    /// Activates a node, using the focused node when null is passed. A sheet node becomes the
    /// process's active sheet. For a workbook node, the node of Excel's active sheet is looked up.
    /// The workbook is opened or activated, the sheet activated and its stored range selected. If
    /// activation fails, the workbook node is excluded. The Exclude button is disabled at the start
    /// and re-enabled only for a workbook node when more than one book is listed.
    /// </summary>
    private void activateNode(TableNode node)
    {
      try
      {
        buttonRemoveFile.Enabled = false;
        processActivateNode = true;
        if (node == null)
        {
          node = tree.FocusedNode;
        }

        TableNode activeSheetNode = null;
        WorkbookInfo wrapperLocal = null;
        SheetInfo sheetInfo = null;
        if (node.Level > 0)
        {
          activeSheetNode = node;
          sheetInfo = node.Tag as SheetInfo;
          ActionProcess.Instance.ActiveSheet = sheetInfo;
          if (sheetInfo != null)
          {
            wrapperLocal = sheetInfo.BookInfo;
          }
        }
        else
        {
          wrapperLocal = node.Tag as WorkbookInfo;
        }
        if (wrapperLocal != null)
        {
          if (!wrapperLocal.IsOpened)
          {
            openWorkbook(wrapperLocal);
          }
          else
          {
            wrapperLocal.Activate();
          }
          if (activeSheetNode == null)
          {
            ExcelHelper.GetActiveSheet(wrapperLocal.Book, sheet =>
              {
                activeSheetNode = findSheetNode(node, sheet.Name);
              });
            if (activeSheetNode != null)
            {
              sheetInfo = activeSheetNode.Tag as SheetInfo;
            }
          }
          if (sheetInfo != null)
          {
            var result = sheetInfo.ActivateWorksheet();
            if (result && sheetInfo.SelectedRange != null && sheetInfo.SelectedRange != null)
            {
              var localRange = sheetInfo.GetRange();
              if (localRange != null)
              {
                owner.SelectRange(localRange);
                Marshal.ReleaseComObject(localRange);
              }
            }
            if (!result)
            {
              excludeNode(node);
            }
          }
          tree.Focus();
          // The button stays disabled when no WorkbookInfo is found, because this line is reached
          // only in that branch.
          buttonRemoveFile.Enabled = node != null && tree.Nodes.Count > 1 && isWorkbookNode(node);
          activeNode = node;
        }
      }
      finally
      {
        processActivateNode = false;
      }
    }

    /// <summary>
    /// The Range cell holds the address paired with the "default range is used" text, not a bare
    /// string.
    /// </summary>
    private void updateNodeInfo(TableNode sheetNode, string rangeAddress)
    {
      sheetNode.SetValue(tableColumnSheetsRange, new NodeValueWrapper(rangeAddress, Localization.ui.txtDefaultRangeIsUsed));
    }

    /// <summary>
    /// Unlike activateNode, it never opens a closed workbook; it acts only when the book is already
    /// open. A sheet with a stored range has that range selected; a sheet without one is just
    /// activated, and its workbook is excluded if that fails. Only checked sheets become the
    /// process's active sheet.
    /// </summary>
    private void activateNodeWorksheet(TableNode node)
    {
      if (isWorksheetNode(node))
      {
        var sheetInfo = (SheetInfo)node.Tag;
        var wrapper = sheetInfo.BookInfo;
        if (node.Checked)
        {
          ActionProcess.Instance.ActiveSheet = sheetInfo;
        }
        if (wrapper.IsOpened)
        {
          wrapper.Activate();
          if (sheetInfo.SelectedRange != null)
          {
            var range = sheetInfo.GetRange();
            owner.SelectRange(range);
            range.ReleaseComObject();
          }
          else
          {
            var result = sheetInfo.ActivateWorksheet();
            if (!result)
            {
              excludeNode(node);
            }
          }
        }
      }
      else if (isWorkbookNode(node))
      {
        var wrapper = (WorkbookInfo)node.Tag;
        if (wrapper.IsOpened)
        {
          wrapper.Activate();
        }
      }
    }

    /// <summary>
    /// Opens the book, activates the sheet, makes sure the range wrapper exists, expands it with
    /// the wizard's range options, and then lets setNewRange write the result to the tree. The COM
    /// range is released in finally.
    /// </summary>
    private void autoExpandRange(TableNode node)
    {
      var sheetInfo = node.Tag as SheetInfo;
      if (sheetInfo == null) return;
      sheetInfo.BookInfo.Open();

      if (!sheetInfo.ActivateWorksheet())
      {
        excludeNode(node);
        return;
      }
      sheetInfo.CreateWrapper();
      sheetInfo.SelectedRange.Expand(owner.SelectRangeOptions, true);

      Range rangeNew = null;
      try
      {
        rangeNew = sheetInfo.SelectedRange.GetRange();
        setNewRange(rangeNew);
      }
      finally
      {
        if (rangeNew != null) Marshal.ReleaseComObject(rangeNew);
        rangeNew = null;
      }
      this.Focus();
    }

    /// <summary>
    /// Opens the range-selection dialog for a sheet node and keeps the old full address. If the
    /// dialog is accepted, the new range goes through LaunchConditions.Check. A result of None
    /// restores the old address; any other result applies the range through setNewRange.
    /// </summary>
    private void showSelectRangeDialog(TableNode node)
    {
      var sheetInfo = node.Tag as SheetInfo;
      if (sheetInfo == null) return;
      sheetInfo.BookInfo.Open();

      if (!sheetInfo.ActivateWorksheet())
      {
        excludeNode(node);
        return;
      }
      sheetInfo.CreateWrapper();
      var oldAddress = sheetInfo.SelectedRange.FullAddress;

      // The selection manager is turned off during the dialog and restored to its earlier state in
      // finally, even when the dialog throws.
      var isEnabled = owner.SelectionManager.Enabled;
      try
      {
        owner.SelectionManager.Enabled = false;
        owner.SelectRangeOptions.RangeDialogTitle = AddinManager.CurrentMessageCaption;

        if (sheetInfo.SelectedRange.ShowSelectRangeDialog(owner.SelectRangeOptions))
        {
          Range rangeNew = null;
          try
          {
            rangeNew = sheetInfo.SelectedRange.GetRange();
            var result = LaunchConditions.Check(owner.getIcon(), AddinManager.CurrentMessageCaption, checkConditions, rangeNew);
            if (result != LaunchConditions.CheckResult.None)
            {
              setNewRange(rangeNew);
            }
            else
            {
              sheetInfo.SelectedRange.Set(oldAddress, false);
            }
          }
          finally
          {
            if (rangeNew != null) Marshal.ReleaseComObject(rangeNew);
            rangeNew = null;
          }
        }
      }
      finally
      {
        owner.SelectionManager.Enabled = isEnabled;
      }
    }

    /// <summary>
    /// Works for a workbook node or a sheet node; for a sheet it goes up to the parent, so the
    /// whole workbook node is removed. The book is closed with false, dropped from
    /// ActionProcess.WorkBooks, and the column list is reset.
    /// </summary>
    private void excludeNode(TableNode node)
    {
      var wrapperLocal = node.Tag as WorkbookInfo;
      var nodeLocal = node;
      if (wrapperLocal == null)
      {
        nodeLocal = node.ParentNode;
        wrapperLocal = nodeLocal?.Tag as WorkbookInfo;
      }

      if (nodeLocal != null)
      {
        tree.Nodes.Remove(nodeLocal);
      }
      if (wrapperLocal != null)
      {
        wrapperLocal.Close(false);
        ActionProcess.Instance.WorkBooks.Remove(wrapperLocal);
      }

      ActionProcess.Instance.ActionData.ResetColumns();
    }

    /// <summary>
    /// Ignores null and non-workbook nodes. The step string records progress, so an error names the
    /// stage. Example: if Close throws, the message begins "Step 2: ".
    /// </summary>
    private void removeWorkbookNode(TableNode workbookNode)
    {
      var step = "0";
      try
      {
        step = "1";
        if (workbookNode == null || !isWorkbookNode(workbookNode)) return;
        step = "2";
        var wrapperLocal = workbookNode.Tag as WorkbookInfo;
        wrapperLocal.Close(false);
        step = "3";
        tree.Nodes.Remove(workbookNode);
        step = "4";
        ActionProcess.Instance.ActionData.ResetColumns();
        step = "5";
      }
      catch (Exception e)
      {
        Messages.ShowError(owner.getIcon(), "Step " + step + ": " + e.Message, AddinManager.CurrentMessageCaption);
      }
    }

    /// <summary>
    /// Adds a node for each visible open workbook, checks the active workbook's node, and focuses
    /// the active sheet's node, expanding its book. The active sheet name is read through
    /// reflection because ActiveSheet is typed as object. Screen updating is off while nodes load
    /// and is restored in finally.
    /// </summary>
    private void addOpenedWorkbooks()
    {
      var actionProcess = ActionProcess.Instance;

      var activeBookFullName = string.Empty;
      var sheetName = String.Empty;

      ExcelHelper.GetActiveWorkbook(AddinManager.Getinstance().ExcelApp, (workbook) =>
      {
        activeBookFullName = workbook.FullName;
        object activeSheet = workbook.ActiveSheet;
        if (activeSheet != null)
        {
          sheetName = (string)activeSheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, activeSheet, null);
          Marshal.ReleaseComObject(activeSheet);
        }
      });

      TableNode bookNode = null;
      try
      {
        treeUpdating = true;
        tree.BeginLoadNodes();
        AddinManager.Getinstance().ExcelApp.ScreenUpdating = false;

        ExcelHelper.EnumWorkbooks(AddinManager.Getinstance().ExcelApp, (workbook) =>
        {
          if (ExcelHelper.IsWorkbookVisible(workbook))
          {
            bookNode = addWorkbookNode(workbook as Workbook);
            var bookInfo = bookNode.Tag as WorkbookInfo;
            if (bookInfo != null)
            {
              ExcelHelper.GetActiveSheet(workbook, (activeSheet) =>
              {
                // Records each book's active sheet name when it is added.
                bookInfo.StartSheetName = activeSheet.Name;
              });
            }
          }
          if (String.Compare(workbook.FullName, activeBookFullName, true) == 0)
          {
            bookNode.Checked = true;
            bookNodeChecked(bookNode, false);
          }
        });

        var sheetNode = findSheetNode(activeBookFullName, sheetName);
        if (sheetNode != null)
        {
          var bookNodeLocal = sheetNode.ParentNode;
          if (bookNodeLocal != null)
          {
            bookNodeLocal.ExpandAll();
          }

          var sheetInfo = sheetNode.Tag as SheetInfo;
          if (sheetInfo != null)
          {
            // Marks the sheet that was active when the wizard opened.
            sheetInfo.IsFirstActive = true;
          }
          setFocusedNode(sheetNode);
        }
      }
      finally
      {
        AddinManager.Getinstance().ExcelApp.ScreenUpdating = true;
        tree.EndLoadNodes();
        treeUpdating = false;
      }
      // Exclude is enabled only when at least two workbooks are listed.
      buttonRemoveFile.Enabled = tree.Nodes.Count > 1;
    }

    /// <summary>
    /// Runs through ProgressForm.DialogExecuteThread and first waits on ProgressForm.ee. Each new
    /// file's visible sheet names are read by MultiMergeTables.ExcelWorkbook, and Excel itself is
    /// used only when that yields no workbook or no sheets. A file gets a collapsed node only if it
    /// has at least one visible sheet. Cancel returns at the next file; finally still ends node
    /// loading, but the final progress update and the button update are then skipped.
    /// </summary>
    private void addClosedWorkbooks(ProgressValueArgs e)
    {
      ProgressForm.ee.WaitOne();
      var filesToOpen = e.DataObj as List<string>;
      e.MaxValue = filesToOpen.Count;
      e.Text = Localization.ui.ProgBarCaptionAddingFiles;
      int openedByExcel = 0;
      int allOpened = 0;

      treeUpdating = true;
      tree.BeginLoadNodes();
      TableNode bookNode = null;
      try
      {
        foreach (var fileName in filesToOpen)
        {
          AddinManager.Logger.AddMessage("Ixnenex: Try open file: " + fileName);
          if (e.Cancel) return;

          // Duplicates are matched by file name alone, ignoring folder and case, so two files
          // named Book.xlsx in different folders count as one. The duplicate's existing node is
          // kept in bookNode so it can be focused at the end.
          if (!isDuplicateFileName(fileName, (duplicateNode) => bookNode = duplicateNode))
          {
            AddinManager.Logger.AddMessage("Ixnenex: not isDuplicateFileNamee: " + fileName);
            List<string> sh_names = new List<string>();
            MultiMergeTables.IWorkbook excelFile = null;
            string log = string.Empty;
            try
            {
              excelFile = MultiMergeTables.ExcelWorkbook.Open(fileName, out log);
              AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open.Log: " + log);
            }
            catch (Exception exc)
            {
              AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open error: " + exc.Message);
              AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open.Log error: " + log);
            }
            bool openingFileSucceeded = false;
            if (excelFile != null)
            {
              AddinManager.Logger.AddMessage("Ixnenex: (excelFile != null)");
              allOpened++;

              var sheets = excelFile.Sheets;
              if (sheets != null && sheets.Count > 0)
              {
                AddinManager.Logger.AddMessage("Ixnenex: (sheets != null)");
                AddinManager.Logger.AddMessage("Ixnenex: sheets.Count: " + sheets.Count.ToString());
                foreach (var sheet in sheets)
                {
                  AddinManager.Logger.AddMessage("Ixnenex: sheet.Name: ...");
                  AddinManager.Logger.AddMessage("Ixnenex: sheets.Count: " + sheets.Count.ToString());
                  if (sheet.VisibleState == MultiMergeTables.SheetVisibility.Visible)
                  {
                    sh_names.Add(sheet.Name);
                    AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open sheet: ...");
                  }
                  else
                  {
                    AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open hidden sheet: ...");
                  }
                }
                // Counts as success once the reader finds any sheets, even if all are hidden. In
                // that case sh_names stays empty, Excel is not tried and no node is added.
                openingFileSucceeded = true;
              }
              else
              {
                AddinManager.Logger.AddMessage("Ixnenex: (sheets == null)");
              }

              excelFile.Dispose();
            }
            if (!openingFileSucceeded)
            {
              AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open (excelFile == null)");
              ExcelHelper.GetWorkbooks(AddinManager.Getinstance().ExcelApp, books =>
                      {
                        openedByExcel++;
                        allOpened++;
                        ExcelHelper.EnumWorksheets(books, fileName, sheet =>
                        {
                          if (sheet.Visible == XlSheetVisibility.xlSheetVisible)
                          {
                            sh_names.Add(sheet.Name);
                            AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open (excelFile == null) sheet: ...");
                          }
                          else
                          {
                            AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open (excelFile == null) hidden sheet: ...");
                          }
                        });
                      });
            }
            if (sh_names != null && sh_names.Count > 0)
            {
              AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open before addWorkbookNode: " + fileName);
              bookNode = addWorkbookNode(fileName, sh_names);
              AddinManager.Logger.AddMessage("Ixnenex: ExcelWorkbook.Open after addWorkbookNode: " + fileName);

              if (bookNode != null)
              {
                bookNode.Expanded = false;
              }
            }

            e.UpdatePosition(e.position + 1);
          }
          else
          {
            AddinManager.Logger.AddMessage("Ixnenex: isDuplicateFileName: " + fileName);
          }
          // Once any file has been read, the stored combine columns are cleared because the set of
          // sources changed.
          if (allOpened > 0)
            ActionProcess.Instance.ActionData.CombineColumns.Clear();
        }
        if (bookNode != null)
        {
          bookNode.Focused = true;
          setFocusedNode(bookNode);
        }
      }
      finally
      {
        tree.EndLoadNodes();
        treeUpdating = false;
        tree.Focus();
      }

      // Excel's main windows are disabled again only if Excel itself was used to read a file.
      if (openedByExcel > 0)
      {
        AdxHelper.SelectionManager.EnableXlMainWindows(false);
      }

      e.UpdatePosition(e.MaxValue);
      buttonRemoveFile.Enabled = tree.Nodes.Count > 1;
    }

    /// <summary>
    /// Builds a node for a closed file from a new WorkbookInfo and one unchecked sheet node per
    /// name; UpdateCheckState then sets the parent's state from its children.
    /// </summary>
    private TableNode addWorkbookNode(string workbookFileName, IEnumerable<string> sheetNames)
    {
      var wrapperNew = WorkbookInfo.GetNew(workbookFileName);
      var result = addWorkbookNode(wrapperNew);
      foreach (var sheetName in sheetNames)
      {
        addSheetNode(result, wrapperNew.AppendSheet(sheetName));
      }
      result.UpdateCheckState();
      return result;
    }

    /// <summary>
    /// Same as above, but the sheet names come from the open Workbook.
    /// </summary>
    private TableNode addWorkbookNode(Workbook workbook, bool isChecked = false)
    {
      var wrapperNew = WorkbookInfo.GetNew(workbook);
      var result = addWorkbookNode(wrapperNew);
      ExcelHelper.GetWorksheetNames(workbook, true).ForEach(sheetName =>
      {
        addSheetNode(result, wrapperNew.AppendSheet(sheetName), isChecked);
      });
      result.UpdateCheckState();
      return result;
    }

    /// <summary>
    /// The node is keyed by the full path but shows only the file name without extension; for
    /// example, a path ending in Book.xlsx shows "Book".
    /// </summary>
    private TableNode addWorkbookNode(WorkbookInfo wrapper, bool isChecked = false)
    {
      var result = tree.Nodes.Add(wrapper.FullName);
      result.Tag = wrapper;
      result.SetValue(tableColumnSheetsName, Path.GetFileNameWithoutExtension(wrapper.FullName));
      result.Checked = isChecked;

      return result;
    }

    /// <summary>
    /// Links the sheet to the shared UsePrefferedRange flag through a delegate that reads the field
    /// each time, so later toggles reach sheets that already exist. A new sheet starts with the
    /// preferred address when UseTheSameRange is on, and it is pre-checked if its name matches
    /// prefferedSheetName while UseTheSameSheets is on.
    /// </summary>
    private TableNode addSheetNode(TableNode workbookNode, SheetInfo sheetInfo, bool isChecked = false)
    {
      TableNode result = null;
      if (sheetInfo != null)
      {
        sheetInfo.UsePrefferedRange = () => useTheSameRange;
        if (UseTheSameRange)
        {
          sheetInfo.SetPrefferedRange(prefferedAddress);
        }
        result = workbookNode.Nodes.Add(sheetInfo.SheetName, new NodeValueWrapper(UseTheSameRange ? prefferedAddress : null, Localization.ui.txtDefaultRangeIsUsed));
        result.Tag = sheetInfo;
      }
      result.Checked = isChecked;
      if (UseTheSameSheets && !result.Checked && sheetInfo != null)
      {
        checkedChanging = true;
        try
        {
          if (!string.IsNullOrEmpty(prefferedSheetName) && String.Compare(sheetInfo.SheetName, prefferedSheetName, true) == 0)
          {
            result.Checked = true;
          }
        }
        finally
        {
          checkedChanging = false;
        }
      }
      return result;
    }

    private bool isWorkbookNode(TableNode node)
    {
      return node != null && node.Tag is WorkbookInfo;
    }

    private bool isWorksheetNode(TableNode node)
    {
      return node != null && node.Tag is SheetInfo;
    }

    /// <summary>
    /// Returns true at the first workbook node with the same file name, ignoring case, and passes
    /// that node to the optional callback.
    /// </summary>
    private bool isDuplicateFileName(string filePath, Action<TableNode> getDuplicateNode = null)
    {
      foreach (var bookNode in tree.Nodes)
      {
        var wrapperLocal = bookNode.Tag as WorkbookInfo;
        if (wrapperLocal != null)
        {
          if (string.Equals(Path.GetFileName(filePath), Path.GetFileName(wrapperLocal.FullName), StringComparison.InvariantCultureIgnoreCase))
          {
            if (getDuplicateNode != null)
              getDuplicateNode(bookNode);
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Clears ActionData, adds each checked workbook to SourceBooks, and rebuilds its ProcessSheets
    /// from its checked sheet nodes in tree order.
    /// </summary>
    internal void PrepareActionData()
    {
      AddinManager.Logger.AddMessage("PrepareActionData start");
      var actionProcess = ActionProcess.Instance;
      actionProcess.ActionData.Clear();

      foreach (var bookNode in tree.Nodes)
      {
        if (bookNode.Checked)
        {
          var book = bookNode.Tag as WorkbookInfo;
          AddinManager.Logger.AddMessage("WorkbookInfo.Name: ...");
          if (book != null)
          {
            book.ProcessSheets.Clear();
            actionProcess.ActionData.SourceBooks.Add(book);
            foreach (var sheetNode in bookNode.Nodes)
            {
              var sheetInfo = sheetNode.Tag as SheetInfo;
              if (sheetInfo != null)
              {
                AddinManager.Logger.AddMessage("sheetInfo.SheetName: ...");
                if (sheetNode.Checked)
                {
                  book.ProcessSheets.Add(sheetInfo);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Wraps the focus change in treeUpdating, so expand events raised by focusing are ignored.
    /// </summary>
    private void setFocusedNode(TableNode node)
    {
      treeUpdating = true;
      tree.FocusedNode = node;
      treeUpdating = false;
    }

    /// <summary>
    /// Writes a chosen range back to the tree. It finds the sheet node by book FullName and sheet
    /// name, checks it when the address has a cell part, updates and validates the SheetInfo,
    /// stores the address as prefferedAddress, pushes it to all sheets if UseTheSameRange is on,
    /// and focuses the node.
    /// </summary>
    private void setNewRange(Range range)
    {
      var localAddress = ExcelHelper.GetAddressLocal(AddinManager.Getinstance().ExcelApp, range, false);
      var lastFocusedNode = tree.FocusedNode;
      TableNode sheetNode = null;
      ExcelHelper.GetWorkbook(range, (book, sheet) =>
      {
        sheetNode = findSheetNode(book.FullName, sheet.Name);
      });
      if (sheetNode != null)
      {
        var width = tableColumnSheetsRange.Width;
        try
        {
          // Example: "Sheet1!$A$1:$C$10" gives "$A$1:$C$10", which is not empty, so the node is
          // checked and the columns reset. An address without "!" is used whole.
          var prefixPos = localAddress.IndexOf('!');
          if (!string.IsNullOrEmpty((prefixPos > 0 ? localAddress.Substring(prefixPos + 1) : localAddress)))
          {
            sheetNode.Checked = true;
            ActionProcess.Instance.ActionData.ResetColumns();
          }

          if (range != null)
          {
            string address = null;
            var sheetInfo = sheetNode.Tag as SheetInfo;
            if (sheetInfo != null)
            {
              sheetInfo.UpdateData(range);
              sheetInfo.SetRangeAddressValid(range, false, checkConditions, owner.getIcon());
              var wrapper = sheetInfo.SelectedRange;
              if (wrapper != null)
              {
                address = wrapper.LocalAddressAbsolute;
              }
              prefferedAddress = address;
              if (UseTheSameRange)
              {
                updatePrefferedRange(prefferedAddress);
              }
            }
            updateNodeInfo(sheetNode, address);
          }
          setFocusedNode(sheetNode);
        }
        finally
        {
          // The Range column width is saved before the cell update and restored here, even on an
          // exception.
          tableColumnSheetsRange.Width = width;
        }
        // When the range belongs to a sheet other than the one focused before, that sheet is
        // activated in a posted callback and the focus goes back to the tree.
        if (lastFocusedNode != sheetNode)
        {
          owner.PostCallback(param => { activateNodeWorksheet(param as TableNode); tree.Focus(); }, sheetNode, 10);
        }
      }
    }

    /// <summary>
    /// Finds the workbook node by FullName, ignoring case, and returns the first sheet match in it,
    /// or null.
    /// </summary>
    private TableNode findSheetNode(string bookName, string sheetName)
    {
      TableNode result = null;
      foreach (var bookNode in tree.Nodes)
      {
        var wrapperLocal = bookNode.Tag as WorkbookInfo;
        if (wrapperLocal != null && String.Compare(wrapperLocal.FullName, bookName, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
          result = findSheetNode(bookNode, sheetName);
        }
        if (result != null) break;
      }
      return result;
    }
    /// <summary>
    /// Sheet names are compared case-insensitively; the first match wins.
    /// </summary>
    private TableNode findSheetNode(TableNode bookNode, string sheetName)
    {
      foreach (var sheetNode in bookNode.Nodes)
      {
        var sheetInfo = sheetNode.Tag as SheetInfo;
        if (sheetInfo != null && String.Compare(sheetInfo.SheetName, sheetName, true) == 0)
        {
          return sheetNode;
        }
      }
      return null;
    }

    private void resizeTree(Table treeList)
    {
    }

    /// <summary>
    /// Posted, so it runs after the current event ends. Every sheet gets the address, or null when
    /// the option is turned off, and each cell then shows the sheet's SelectedRange address.
    /// </summary>
    private void updatePrefferedRange(string localAddress)
    {
      owner.PostCallback(p =>
      {
        var address = p as string;
        foreach (var bookNode in tree.Nodes)
        {
          foreach (var sheetNode in bookNode.Nodes)
          {
            var sheet = sheetNode.Tag as SheetInfo;
            if (sheet != null)
            {
              sheet.SetPrefferedRange(address);
              var wrapperR = sheet.SelectedRange;

              updateNodeInfo(sheetNode, wrapperR?.LocalAddressAbsolute);
            }
          }
        }
      }, localAddress, 10);
    }

    /// <summary>
    /// Counts only top-level nodes; a single collapsed workbook makes IsExpandedAll false and the
    /// button reads "expand all".
    /// </summary>
    private void updateExpandButton()
    {
      var collapsedNodesCount = 0;
      foreach (var node in tree.Nodes)
      {
        if (!node.Expanded)
        {
          collapsedNodesCount++;
        }
      }
      IsExpandedAll = collapsedNodesCount <= 0;
    }

    /// <summary>
    /// Refreshes every sheet's Range cell from its SelectedRange; an empty tree returns at once.
    /// </summary>
    private void updateNodesRangeAddress()
    {
      var nodesCollection = tree.Nodes;
      if (nodesCollection == null || nodesCollection.Count <= 0) return;
      foreach (var node in nodesCollection)
      {
        foreach (var subNode in node.Nodes)
        {
          var sheet = subNode.Tag as SheetInfo;
          if (sheet != null)
          {
            updateNodeInfo(subNode, sheet.SelectedRange?.LocalAddressAbsolute);
          }
        }
      }
    }

    /// <summary>
    /// When attached, it subscribes to RangeSelected and fills the tree the first time, hiding it
    /// while filling. It then refreshes the addresses, activates the focused node's sheet and
    /// enables the selection manager. When detached, it unsubscribes, so alternating attach and
    /// detach keeps one subscription.
    /// </summary>
    private void doParentChanged()
    {
      if (this.Parent != null)
      {
        treeUpdating = false;
        owner.RangeSelected += onSelectionChanged;
        ActionProcess.Instance.UpdateSelection(false, false);
        if (!initialized)
        {
          try
          {
            tree.Visible = false;
            addOpenedWorkbooks();
          }
          finally
          {
            tree.Visible = true;
          }
        }
        updateNodesRangeAddress();
        initialized = true;
        tree.Select();
        activateNodeWorksheet(tree.FocusedNode);
        owner.EnabledSelectionManager(true);
      }
      else
      {
        owner.RangeSelected -= onSelectionChanged;
      }
    }

    private void onParentChanged(object sender, EventArgs e)
    {
      // For CopySeveralWizard the work is deferred with a posted callback, delay argument 103.
      if (owner is CopySeveralWizard)
      {
        owner.PostCallback(param => { doParentChanged(); }, null, 103);
      }
      else
      {
        doParentChanged();
      }

    }

    /// <summary>
    /// Handles a range picked in Excel. It is ignored if nothing is focused or the range's sheet
    /// has no node. Otherwise the sheet's wrapper is reset to the new address, written back through
    /// setNewRange and reselected.
    /// </summary>
    private void onSelectionChanged(Range range)
    {
      if (tree.FocusedNode == null)
        return;
      TableNode sheetNode = null;
      ExcelHelper.GetWorkbook(range, (book, sheet) =>
      {
        sheetNode = findSheetNode(book.FullName, sheet.Name);
      });
      if (sheetNode == null)
        return;
      var wrapper = sheetNode.Tag as SheetInfo;
      wrapper.CreateWrapper();
      wrapper.SelectedRange.Reset(owner.SelectRangeOptions, Controllers.RangeWrapper.GetRangeAddress(range));
      Range rangeNew = null;
      try
      {
        rangeNew = wrapper.SelectedRange.GetRange();
        setNewRange(rangeNew);
        wrapper.SelectedRange.Select(false);
      }
      finally
      {
        if (rangeNew != null) Marshal.ReleaseComObject(rangeNew);
        rangeNew = null;
      }
    }

    private void onResize(object sender, EventArgs e)
    {
      resizeTree(tree);
      // Places the info tip 2 DPI-scaled pixels to the right of the auto-sized check box, whose
      // width depends on the localized text.
      this.infoTipUseTheSameSheet.Location = new System.Drawing.Point(this.cbUseTheSameSheets.Left + this.cbUseTheSameSheets.Width + DPIUtils.GetDPISize(2, DPI), this.infoTipUseTheSameSheet.Location.Y);
    }

    /// <summary>
    /// Nodes are loaded on the progress-dialog thread by addClosedWorkbooks, inside BeginLoadNodes
    /// and EndLoadNodes.
    /// </summary>
    private void onButtonAddFile_Click(object sender, EventArgs e)
    {
      if (this.addFileDialog.ShowDialogEx() == DialogResult.OK)
      {
        tree.BeginLoadNodes();
        try
        {
          List<string> filesToOpen = new List<string>(addFileDialog.FileNames);
          ProgressForm.Caption = AddinManager.CurrentMessageCaption;
          ProgressForm.DialogExecuteThread(addClosedWorkbooks, true, filesToOpen);
        }
        finally
        {
          tree.EndLoadNodes();
        }
      }
    }

    /// <summary>
    /// Ignored while activateNode runs; otherwise it removes the focused node only if it is a
    /// workbook node.
    /// </summary>
    private void onButtonRemove_Click(object sender, EventArgs e)
    {
      if (processActivateNode) return;
      owner.OwnerHandle = IntPtr.Zero;
      removeWorkbookNode(tree.FocusedNode);
    }

    /// <summary>
    /// Expands or collapses every node with treeUpdating set, so per-node events are skipped, then
    /// updates the button once.
    /// </summary>
    private void onButtonExpandAll_Click(object sender, EventArgs e)
    {
      treeUpdating = true;
      if (!IsExpandedAll)
      {
        tree.ExpandAll();
      }
      else
      {
        tree.CollapseAll();
      }
      treeUpdating = false;
      updateExpandButton();
    }

    private void onCheckBoxSelectColumn_CheckedChanged(object sender, EventArgs e)
    {
      AppOptions.Instance.EnableSelectColumns = ((sender as AdxControls.CheckBox).Checked);
    }

    private void onCheckboxUseTheSameRange_CheckedChanged(object sender, EventArgs e)
    {
      UseTheSameRange = (sender as AdxControls.CheckBox).Checked;
    }

    /// <summary>
    /// The new state is applied to the focused sheet in a posted callback, only when that sheet is
    /// checked.
    /// </summary>
    private void onCheckboxUseTheSameSheets_CheckedChanged(object sender, EventArgs e)
    {
      UseTheSameSheets = (sender as AdxControls.CheckBox).Checked;
      var node = tree.FocusedNode;
      if (node != null && node.Level > 0 && node.Checked)
      {
        owner.PostCallback(p =>
        {
          checkSheetsTheSameName(tree.FocusedNode);
        }, null, 10);
      }
    }

    /// <summary>
    /// Skipped during bulk changes; otherwise it records the node and posts nodeChecked.
    /// </summary>
    private void onTree_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
    {
      if (checkedChanging) return;
      activeNode = e.Node;
      owner.PostCallback(p => nodeChecked(p as TableNode), e.Node, 30);
    }

    private void onTree_FocusedNodeChanged(object sender, TableFocusedNodeChangedEventArgs e)
    {
    }

    /// <summary>
    /// F4 opens the range dialog on a sheet node. Left collapses the parent of a sheet node, or the
    /// node itself. Right expands. Return is marked for handling on KeyUp.
    /// </summary>
    private void onTree_KeyDown(object sender, KeyEventArgs e)
    {
      var node = tree.FocusedNode;
      if (node != null)
      {
        if (e.KeyCode == Keys.F4 && e.Modifiers == Keys.None)
        {
          if (isWorksheetNode(node))
          {
            showSelectRangeDialog(node);
            e.Handled = true;
          }
        }
        else if (e.KeyCode == Keys.Left)
        {
          if (node.ParentNode != null)
            node.ParentNode.Expanded = false;
          else
            node.Expanded = false;
        }
        else if (e.KeyCode == Keys.Right)
        {
          node.Expanded = true;
        }
        else if (e.KeyCode == Keys.Return)
        {
          handleNextEnterUp = true;
          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// Enter (after a matching KeyDown) or Space posts activateNode for the focused node. Space
    /// also applies same-name checking when it toggles check boxes in the tree.
    /// </summary>
    private void onTree_KeyUp(object sender, KeyEventArgs e)
    {
      if ((e.KeyCode == Keys.Return && handleNextEnterUp) || (e.KeyCode == Keys.Space))
      {
        owner.PostCallback(p => activateNode(null), null, 55);
        handleNextEnterUp = false;
        if (e.KeyCode == Keys.Space && (!tree.IsEditorActive) && tree.ShowCheckboxes && tree.CheckNodeOnSpaceKey)
          checkSheetsTheSameName(tree.FocusedNode);
      }
    }

    /// <summary>
    /// Applies same-name checking to the node passed as sender after a click on a check box.
    /// </summary>
    private void onTree_NodeCheckClick(object sender, MouseEventArgs e)
    {
      checkSheetsTheSameName(sender as TableNode);
    }

    private void onTree_NodeExpandedChanged(object sender, TableExpandedChangedEventArgs e)
    {
      if (!treeUpdating)
      {
        updateExpandButton();
      }
    }

    /// <summary>
    /// The auto-expand button expands the range; any other column button opens the range dialog for
    /// the focused node.
    /// </summary>
    private void onTree_ColumnButtonClick(object sender, TableNodeButtonClickEventArgs e)
    {
      if (e.Button == this.buttonAutoExpand)
      {
        autoExpandRange(tree.FocusedNode);
      }
      else
      {
        showSelectRangeDialog(tree.FocusedNode);
        this.tree.Select();
      }
    }

    private void onTree_NeedShowButtonsForNode(object sender, TableShowButtonsEventArgs e)
    {
      // Range column buttons are shown only on sheet rows, which are level 1.
      e.Show = e.Node.Level == 1;
    }

    private void onPanelSecond_Paint(object sender, PaintEventArgs e)
    {
      if (!DesignMode)
        StepsPainter.OnPaint(e);
    }

    public override bool SelectionManagerEnabled
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Together with the next handler, this keeps checkedChanging set while the header check box
    /// toggles all nodes.
    /// </summary>
    private void onTree_HeaderCheckedChanging(object sender, TableCheckedChangingEventArgs e)
    {
      checkedChanging = true;
    }

    private void onTree_HeaderCheckedChanged(object sender, TableCheckedChangedEventArgs e)
    {
      checkedChanging = false;
    }

    /// <summary>
    /// The clicked node is activated in a posted callback, after the click finishes.
    /// </summary>
    private void onTree_NodeClick(object sender, TableNodeClickEventArgs e)
    {
      owner.PostCallback(p => activateNode(e.Node), null, 55);
    }

    public override string CaptionBackButton
    {
      get
      {
        return Localization.ui.btnBack;
      }
    }

    public override string CaptionNextButton
    {
      get
      {
        return Localization.ui.btnNext;
      }
    }

    public override string CaptionCancelButton
    {
      get
      {
        return Localization.ui.btnCancel;
      }
    }

    /// <summary>
    /// The Back button is shown only for the copy wizard types.
    /// </summary>
    public override bool BackButtonVisible
    {
      get
      {
        switch (owner.WizardType)
        {
          case WizardType.Consolidate:
            return false;
          case WizardType.Combine:
            return false;
          case WizardType.CopySeveral:
          case WizardType.Copy1Several:
          case WizardType.Copy2Several:
          case WizardType.Copy3Several:
          case WizardType.Copy4Several:
            return true;
          default:
            return false;
        }
      }
    }

    public override bool NextButtonVisible
    {
      get
      {
        return true;
      }
    }

    public override bool CancelButtonVisible
    {
      get
      {
        return true;
      }
    }

    public override bool BarVisible
    {
      get
      {
        return true;
      }
    }
  }
}
