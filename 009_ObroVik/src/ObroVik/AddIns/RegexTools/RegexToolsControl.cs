/*
 * Hosts the regex tools tab inside a task-pane template and keeps a range text box in the header
 * tied to a range-selection controller, widening the box whenever the pane is resized or rescaled.
 * The owning RegexToolsPane creates the control; the shared RegexTools object comes lazily from
 * AddinManager, and registry options are read through the owner. SetActiveTab builds or reuses the
 * single RegexToolsTab and swaps it into the inner panel, loading its settings and applying DPI.
 * It then validates the pane, resets the range selection and copies the tab's name and icon to the
 * pane. Help links, validation, settings saving and posted messages go to the active tab only when
 * one is set.
 */
using ObroVik.AddIns;
using ObroVik.AddIns.RegexTools;
using Localization;
using ObroVik.XL;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using AdxHelper;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Controllers;
using static ObroVik.AddIns.Common.DPIUtils;
using static ObroVik.AddIns.RegexTools.Consts;
using ObroVik.AddIns.ExcelDataExtractor;
using static ObroVik.AddIns.Common.XlTaskPanesManager;
using static ObroVik.AddIns.XL.adxExcelUtils;

namespace ObroVik.AddIns.RegexTools
{
  #region RegexToolsControl
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class RegexToolsControl : ObroVik.AddIns.Templates.TaskPaneTemplate
  {
    #region  private fields

    /// <summary>
    /// Built once by GetRegexToolsTab and reused after that; until then it is null, so resetDPI and
    /// SaveSettings do nothing.
    /// </summary>
    private RegexToolsTab pnlRegexTools = null;

    private RegexTools regexTools = null;

    /// <summary>
    /// Set first in the constructor; RegOptions, SetActiveTab and ResetTitle all read through it.
    /// </summary>
    internal RegexToolsPane owner;

    /// <summary>
    /// While true, SaveSettings returns without writing anything.
    /// </summary>
    private bool isLoadSettings = false;

    #endregion
    #region properties

    internal RegexTools RegexTools
    {
      get
      {
        // If AddinManager yields null, the getter returns null and asks again on the next read,
        // which is why the backup calls check for null.
        if (regexTools == null)
        {
          AddinManager manager = AddinManager.Getinstance();
          regexTools = manager.RegexTools;
        }
        return regexTools;
      }
    }

    public Excel._Application ExcelApp
    {
      get { return AddinManager.Getinstance().Module.HostApplication as Excel._Application; }
    }

    internal adxRegistry RegOptions
    {
      get { return owner.regOptions; }
    }

    private string stBackupSheetName = string.Empty;
    #endregion
    #region control private fields
    private TabPanel activeTab;

    internal TabPanel ActiveTab
    {
      get { return activeTab; }
      // Assigning the tab that is already active does nothing, so its settings are not reloaded;
      // assigning null only detaches the current tab. A new tab loads settings, gets its default
      // size and rescales before it is parented to InnerPanel, so it appears already sized.
      set
      {
        if (value != activeTab)
        {
          if (activeTab != null)
            activeTab.Parent = null;
          activeTab = value;
          if (activeTab != null)
          {
            activeTab.LoadSettings(RegOptions);
            activeTab.Size = activeTab.DpiDefaultSize;
            activeTab.ResetDPI(DPI, DPIFactor, true);
            activeTab.Parent = InnerPanel;
          }
        }
      }
    }
    #endregion

    public RegexToolsControl(RegexToolsPane taskPane, bool doApplyLanguage = true)
    {
        owner = taskPane;
        
      InitializeComponent();
      // InitializeComponent leaves ParentForm null, so the pane is attached here afterwards.
      selectRangeController.ParentForm = taskPane;

      if (doApplyLanguage)
                applyLanguage();

      ThreadInfoProperties = Consts.GetThreadInfoProperties();
      this.BottomPanel.AdxHelpLinkNeeded += onBottomPanel_HelpLinkNeeded;
      AutoScrollUpdated += on_AutoScrollUpdated;

      initialize();
      DPIUtils.RelocateDPIManually(this, true);
    }

      
    #region Events

        void on_AutoScrollUpdated(object sender, EventArgs e)
        {
            changeSizes();
        }
    #endregion

    #region Other event handlers
    /// <summary>
    /// Layout stays suspended while the range box is widened and the tab rescaled, so both apply in
    /// one pass; finally resumes it even if either throws.
    /// </summary>
    public override void OnDPIChanged()
    {
      base.OnDPIChanged();
      try
      {
        this.SuspendLayout();

        changeSizes();
        resetDPI();
      }
      finally
      {
        this.ResumeLayout();
      }
    }
    #endregion

    #region Process buttons settings

    /// <summary>
    /// Only the RegexTools action limits the selection to one column; the result goes into
    /// SelectOptions.OneColumn.
    /// </summary>
    private bool expandOnlyFirstColumn(ProcessAction action)
    {
      if (action == ProcessAction.RegexTools) return true;
      return false;
    }

    #endregion
    #region Initialize

    private void initialize()
    {
      SuspendLayout();
      Dock = DockStyle.Fill;
      ResumeLayout();
    }

    private void applyLanguage()
    {
      textBoxRange.Placeholder = ObroVik.AddIns.Templates.Localization.ui.SelectRangePlaceholder;
    }
    #endregion
    #region ResetDPI/ChangeSizes

    private void resetDPI()
    {
      if (pnlRegexTools != null)
        pnlRegexTools.ResetDPI(DPI, DPIFactor, true);
    }



    /// <summary>
    /// Re-invokes itself on the UI thread when called from another thread. The range box spans the
    /// content width minus its left offset and the right indent: with ContentWidth 367, Left 13 and
    /// an indent of 22 the width is 332.
    /// </summary>
    private void changeSizes()
    {
      if (InvokeRequired)
      {
        Invoke(new Action(changeSizes));
        return;
      }

      try
      {
        this.SuspendLayout();
        this.textBoxRange.Size = new Size(this.ContentWidth - this.textBoxRange.Left - GetDefaultPanelRightIndent(DPI), this.textBoxRange.Height);
      }
      finally
      {
        this.ResumeLayout();
      }
    }

    private void on_SizeChanged(object sender, EventArgs e)
    {
      changeSizes();
    }


    #endregion
    #region ShownFocus region
    public void ShownFocus()
    {
      if (ActiveTab != null)
        ActiveTab.ShownFocus();

      changeSizes();
    }

    /// <summary>
    /// Re-resolves the selected range with the current options; with doNotAllowAutoExpand,
    /// AutoExpand is off only for this reset and then restored. Nothing happens when no range is
    /// selected.
    /// </summary>
    internal void ResetSelection(bool doNotAllowAutoExpand)
    {
      SelectRangeControllerItem item = selectRangeControllerItem;
      if (item.SelectedRange != null)
      {
        if (doNotAllowAutoExpand)
        {
          bool prevValue = item.SelectOptions.AutoExpand;
          item.SelectOptions.AutoExpand = false;
          item.SelectedRange.Reset(item.SelectOptions);
          item.SelectOptions.AutoExpand = prevValue;
        }
        else
          item.SelectedRange.Reset(item.SelectOptions);
      }
    }
    #endregion

    #region backup
    /// <summary>
    /// Passes a local copy of the checkbox state, so any change BackupWorksheetCall makes to the
    /// flag is dropped; the overload below writes it back to the caller. Both return false when
    /// RegexTools is null.
    /// </summary>
    internal bool BackupWorksheetCall(ProcessAction processAction, CheckBoxBackup checkBox)
    {
      bool optionChecked = checkBox.Checked;
      if (RegexTools == null)
        return false;
      return RegexTools.BackupWorksheetCall(processAction, checkBox.Action, ref optionChecked, getTitle(), getIcon());
    }

    internal bool BackupWorksheetCall(ProcessAction processAction, CheckBoxBackup checkBox, ref bool optionChecked)
    {
      if (RegexTools == null)
        return false;
      return RegexTools.BackupWorksheetCall(processAction, checkBox.Action, ref optionChecked, getTitle(), getIcon());
    }
    #endregion

    #region Tabs routines
    internal RegexToolsTab GetRegexToolsTab()
    {
      if (pnlRegexTools == null)
        pnlRegexTools = new RegexToolsTab(this);
      return pnlRegexTools;
    }

    internal string GetHelpLink()
    {
      string link = ObroVik.AddIns.RegexTools.Localization.strings.ProductHelpLink;
      if (ActiveTab != null)
        link = ActiveTab.HelpTopic;
      return link;
    }

    internal void SetActiveTab(ProcessAction buttonNum)
    {
        if (buttonNum == ProcessAction.RegexTools)
            this.ActiveTab = GetRegexToolsTab();
        else
            this.ActiveTab = GetRegexToolsTab();

        if (activeTab != null)
            this.activeTab.SetActionButton();

        // OneColumn is set before the selection Reset so the reset uses the new option; the
        // validation, reset, title and resizing run only with both a tab and an owner.
        if (this.activeTab != null && this.owner != null)
        {
            this.selectRangeControllerItem.SelectOptions.OneColumn = expandOnlyFirstColumn(buttonNum);

            this.owner.ValidatePane(true);

            this.selectRangeControllerItem.Reset();

            this.ResetTitle();

            this.changeSizes();
        }
    }

    /// <summary>
    /// Used by the pane's asynchronous tab switch to apply the column option before the posted
    /// message performs the switch.
    /// </summary>
    internal void SetSelectOptions(ProcessAction buttonNum)
    {
      if (this.selectRangeControllerItem == null)
        return;
      this.selectRangeControllerItem.SelectOptions.OneColumn = expandOnlyFirstColumn(buttonNum);
    }

    internal void ResetTitle()
    {
      if (activeTab == null || owner == null)
        return;
      owner.Text = activeTab.TabName;
      owner.Icon = activeTab.TabIcon;
    }
    #endregion
    #region internal

    internal void ValidatePane(AdxThreadInfo thr)
    {
      if (activeTab != null)
        activeTab.ValidatePane(thr);
    }

    internal void SaveSettings(string source)
    {
      // Only the regex tab's settings are written, and only if that tab has been built.
      if (isLoadSettings) return;

      if (pnlRegexTools != null)
        pnlRegexTools.SaveSettings(RegOptions);
    }

    #endregion       
    #region private
    private string getOperation()
    {
        if (this.ActiveTab == pnlRegexTools)
            return ObroVik.AddIns.RegexTools.Localization.ui.rbRegexTools; 
      return string.Empty;
    }

    /// <summary>
    /// Message title for backup prompts comes from the active tab's action.
    /// </summary>
    private string getTitle()
    {
        return Common.GetMessageTitle(ActiveTab.ProcessAction);
    }

    private Icon getIcon()
    {
      if (ActiveTab != null)
        return ActiveTab.TabIcon;
      return null;
    }
    #endregion
    #region OnPostMessage
    internal void OnPostMessage(IntPtr wParam, IntPtr lParam)
    {
      if (activeTab != null)
        activeTab.OnPostMessage(wParam, lParam);
    }
    #endregion   
    #region Control events handlers
    private void onBottomPanel_HelpLinkNeeded(object sender, ObroVik.AddIns.AdxControls.HelpLinkNeededEventArgs e)
    {
      // The bottom panel's help link is replaced only while a tab is active.
      if (ActiveTab != null)
        e.Link = ActiveTab.HelpTopic;
    }
    #endregion 
  }
  #endregion
}
