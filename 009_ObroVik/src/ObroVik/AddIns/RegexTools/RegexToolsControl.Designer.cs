using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.RegexTools
{
  #region control code
  public partial class RegexToolsControl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
        this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
        this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
        this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
        this.mainPanel.SuspendLayout();
        this.headerPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainPanel
        // 
        this.mainPanel.AutoScrollMinSize = new System.Drawing.Size(0, 45);
        this.mainPanel.Size = new System.Drawing.Size(367, 410);
        // 
        // innerPanel
        // 
        this.innerPanel.Location = new System.Drawing.Point(0, 57);
        this.innerPanel.Size = new System.Drawing.Size(367, 353);
        // 
        // headerPanel
        // 
        this.headerPanel.Controls.Add(this.textBoxRange);
        this.headerPanel.Size = new System.Drawing.Size(367, 57);
        // 
        // toolBarPanel
        // 
        this.toolBarPanel.Size = new System.Drawing.Size(367, 0);
        // 
        // textBoxRange
        // 
        this.textBoxRange.AllowOnlyNumbers = false;
        this.textBoxRange.AutoResetErrorMode = true;
        this.textBoxRange.AutoScroll = false;
        this.textBoxRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.ReplaceIncorrectWithDefault;
        this.textBoxRange.Location = new System.Drawing.Point(13, 12);
        this.textBoxRange.MaxLength = 32767;
        this.textBoxRange.Multiline = false;
        this.textBoxRange.Name = "textBoxRange";
        this.textBoxRange.NullValue = null;
        this.textBoxRange.PasswordChar = '\0';
        this.textBoxRange.Placeholder = null;
        this.textBoxRange.ReadOnly = false;
        this.textBoxRange.ShortcutsEnabled = true;
        this.textBoxRange.ShowButtonsOnlyFocused = false;
        this.textBoxRange.Size = new System.Drawing.Size(332, 24);
        this.textBoxRange.TabIndex = 0;
        this.textBoxRange.UseDefaultStyle = true;
        // 
        // selectRangeController
        // 
        this.selectRangeController.InitialDelay = 0;
        this.selectRangeController.IsSelectionManagerOnlyForFocused = true;
        this.selectRangeController.Items.Add(this.selectRangeControllerItem);
        this.selectRangeController.MessagesTitle = null;
        this.selectRangeController.ParentForm = null;
        // 
        // selectRangeControllerItem
        // 
        this.selectRangeControllerItem.AddressOptions.Absolute = false;
        this.selectRangeControllerItem.AddressOptions.External = false;
        this.selectRangeControllerItem.AddressOptions.ShowBookName = true;
        this.selectRangeControllerItem.ExternalAddressOptions.Absolute = false;
        this.selectRangeControllerItem.ExternalAddressOptions.External = false;
        this.selectRangeControllerItem.ExternalAddressOptions.ShowBookName = false;
        this.selectRangeControllerItem.ExternalSheetAddressOptions.Absolute = false;
        this.selectRangeControllerItem.ExternalSheetAddressOptions.External = false;
        this.selectRangeControllerItem.ExternalSheetAddressOptions.ShowBookName = false;
        this.selectRangeControllerItem.IsInitial = true;
        this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
        this.selectRangeControllerItem.SelectOptions.AllowMultiareas = true;
        this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = false;
        this.selectRangeControllerItem.SelectOptions.AutoExpand = true;
        this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
        this.selectRangeControllerItem.SelectOptions.CropAfterSelect = false;
        this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = false;
        this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = true;
        this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
        this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
        this.selectRangeControllerItem.SelectOptions.OneCell = false;
        this.selectRangeControllerItem.SelectOptions.OneColumn = false;
        this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
        this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = true;
        this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
        this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
        this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = true;
        this.selectRangeControllerItem.SelectRangeIfDialogCancelled = true;
        this.selectRangeControllerItem.SelectRangeOnFocus = false;
        this.selectRangeControllerItem.ShowButtonsOnlyFocused = false;
        this.selectRangeControllerItem.ShowExpandRangeButton = true;
        this.selectRangeControllerItem.ShowSelectRangeButton = false;
        this.selectRangeControllerItem.ValidateOnTextChanged = true;
        this.selectRangeControllerItem.ValidateOptions.AllowDates = false;
        this.selectRangeControllerItem.ValidateOptions.AllowedFunctions = new string[0];
        this.selectRangeControllerItem.ValidateOptions.AllowFunctions = false;
        this.selectRangeControllerItem.ValidateOptions.AllowIntegers = false;
        this.selectRangeControllerItem.ValidateOptions.Enabled = true;
        this.selectRangeControllerItem.ValidateOptions.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 0);
        this.selectRangeControllerItem.ValidateOptions.MinDate = new System.DateTime(1903, 12, 31, 0, 0, 0, 0);
        // 
        // RegexToolsControl
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.HeaderPanelHeight = 57;
        this.Name = "RegexToolsControl";
        this.ShowToolBarPanel = true;
        this.Size = new System.Drawing.Size(367, 454);
        this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
        this.mainPanel.ResumeLayout(false);
        this.headerPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    public ObroVik.AddIns.AdxControls.TextBox textBoxRange;
    internal SelectRangeController selectRangeController;
    internal SelectRangeControllerItem selectRangeControllerItem;
    #endregion
  }
  #endregion
}
