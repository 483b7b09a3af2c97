/*
 * Hosts a set of text-processing option panels in an Excel task pane and shows one at a time under
 * a range-selection text box. Each panel is created on first request and cached in its field, so
 * returning to an action reuses the same instance and its state. SetActiveTab maps a ProcessAction
 * to a panel and swaps it into InnerPanel through the ActiveTab setter. For split, extract and
 * count actions it limits selection to one column, then has the owning pane revalidate and updates
 * the pane's title and icon. DPI changes, size changes and auto-scroll updates all lead to
 * changeSizes, which stretches the range box to the content width.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlDataManager.Localization;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// ComVisible(false) keeps this public control from being exposed to COM clients.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DataManagerControl : TaskPaneTemplate
    {
        //controls
        private TrimSpaces pnlTrimSpaces;
        /// <summary>
        /// Each panel field stays null until its Get method first creates it. The null checks in
        /// resetDPI and SaveSettings therefore skip panels that were never opened.
        /// </summary>
        private RemoveCharacters pnlRemoveCharacters;
        private RemoveCharactersAndSubstrings pnlRemoveCharactersAndSubstrings;
        private RemoveCharactersByPosition pnlRemoveCharactersByPosition;
        private ChangeCasePanel pnlChangeCase;
        private ConvertTextPanel pnlConvertText;
        private ClearFormatting pnlClearFormatting;
        private AddText pnlAddText;
        private SplitText pnlSplitText;
        private SplitByCharacter pnlSplitByCharacters;
        private SplitByMask pnlSplitByMask;
        private SplitByStrings pnlSplitByStrings;
        private ExtractText pnlExtractText;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Serves as the RangeEditor of selectRangeControllerItem, so the address typed or picked
        /// here drives the selected range.
        /// </summary>
        public ObroVik.AddIns.AdxControls.TextBox textBoxRange;
        /// <summary>
        /// Its ParentForm is only set in the constructor, after InitializeComponent has created it.
        /// </summary>
        internal SelectRangeController selectRangeController;
        internal SelectRangeControllerItem selectRangeControllerItem;

        /// <summary>
        /// Fetched from the AddinManager singleton on first use and cached. If the parent has no
        /// DataManager yet, the field stays null and the next access asks again.
        /// BackupWorksheetCall treats null as "no backup".
        /// </summary>
        internal DataManager DataManager
        {
            get
            {
                if (dataManager == null)
                {
                    var parent = AddinManager.Getinstance();
                    dataManager = parent.DataManager;
                }
                return dataManager;
            }
        }

        /// <summary>
        /// Uses an "as" cast, so this is null when the host application is not an Excel
        /// _Application.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp => AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application;

        private DataManager dataManager;
        /// <summary>
        /// The pane that owns this control. It supplies the registry options, receives the title
        /// and icon, and performs validation.
        /// </summary>
        internal DataManagerPane owner;

        /// <summary>
        /// Read through owner on every access, so it always reflects the owner's current
        /// regOptions.
        /// </summary>
        internal adxRegistry RegOptions => owner.regOptions;

        private bool isLoadSettings;
        private TabPanel activeTab;

        /// <summary>
        /// Only one panel is parented at a time. Panels that are switched away are detached but
        /// stay cached for reuse.
        /// </summary>
        internal TabPanel ActiveTab
        {
            get => activeTab;
            set
            {
                // Setting the current tab again does nothing, so its settings are not reloaded
                // over what the user has entered.
                if (value == activeTab) return;
                if (activeTab != null)
                    activeTab.Parent = null;

                activeTab = value;

                if (activeTab != null)
                {
                    // Settings load before the panel is shown, so it appears with its saved
                    // values.
                    activeTab.LoadSettings(RegOptions);

                    // Starts from the DPI default size so that scaling is applied to a known size
                    // and not to a previously scaled one.
                    activeTab.Size = activeTab.DpiDefaultSize;
                    // we need to resize with the new size because the dpi relocator won't be called until the <activeTab> is set as a <Parent> below
                    activeTab.ResetDPI(DPI, DPIFactor);
                    
                    // Attaching the panel comes last, after its settings and size are final.
                    activeTab.Parent = InnerPanel;
                }
            }
        }

        /// <summary>
        /// owner is assigned before InitializeComponent, because RegOptions and later calls read
        /// through it. Passing doApplyLanguage as false leaves the range placeholder null.
        /// </summary>
        public DataManagerControl(DataManagerPane taskPane, bool doApplyLanguage = true)
        {
            owner = taskPane;
            InitializeComponent();
            selectRangeController.ParentForm = taskPane;

            if (doApplyLanguage)
            {
                applyLanguage();
            }

            ThreadInfoProperties = Consts.GetThreadInfoProperties();
            BottomPanel.AdxHelpLinkNeeded += onBottomPanel_HelpLinkNeeded;
            AutoScrollUpdated += on_AutoScrollUpdated;

            initialize();

            // Applies the initial DPI layout to the whole control tree once every handler and
            // setting is in place.
            DPIUtils.RelocateDPIManually(this, true);
        }

        private void on_AutoScrollUpdated(object sender, EventArgs e)
        {
            changeSizes();
        }

        /// <summary>
        /// Layout is suspended so that the text box resize and the panel rescales are laid out
        /// once. The finally block resumes layout even if a rescale throws.
        /// </summary>
        public override void OnDPIChanged()
        {
            base.OnDPIChanged();
            try
            {
                SuspendLayout();
                changeSizes();
                resetDPI();
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Decides whether range selection is limited to a single column. Eight actions return
        /// true: the four extract/count actions and the four split actions. For example, ChangeCase
        /// returns false and keeps multi-column selection.
        /// </summary>
        private bool expandOnlyFirstColumn(ProcessAction action)
        {
            switch (action)
            {
                case ProcessAction.ExtractText:
                    return true;
                case ProcessAction.ExtractTextUs:
                    return true;
                case ProcessAction.CountCharacters:
                    return true;
                case ProcessAction.CountWords:
                    return true;
                case ProcessAction.SplitText:
                    return true;
                case ProcessAction.SplitByCharacters:
                    return true;
                case ProcessAction.SplitByMask:
                    return true; 
                case ProcessAction.SplitByStrings: 
                    return true; 
                default:
                    return false;
            }
        }

        /// <summary>
        /// Makes the control fill the task pane's client area.
        /// </summary>
        private void initialize()
        {
            SuspendLayout();
            Dock = DockStyle.Fill;
            ResumeLayout();
        }

        private void applyLanguage()
        {
            // The placeholder text comes from the shared Templates localization, not from this
            // add-in's own strings.
            textBoxRange.Placeholder = ObroVik.AddIns.Templates.Localization.ui.SelectRangePlaceholder;
        }

        /// <summary>
        /// Rescales only the panels created so far. The active panel is also rescaled by the
        /// ActiveTab setter when it is attached.
        /// </summary>
        private void resetDPI()
        {
            if (pnlTrimSpaces != null)
                pnlTrimSpaces.ResetDPI(DPI, DPIFactor);
            if (pnlRemoveCharacters != null)
                pnlRemoveCharacters.ResetDPI(DPI, DPIFactor);
            if (pnlChangeCase != null)
                pnlChangeCase.ResetDPI(DPI, DPIFactor);
            if (pnlConvertText != null)
                pnlConvertText.ResetDPI(DPI, DPIFactor);
            if (pnlClearFormatting != null)
                pnlClearFormatting.ResetDPI(DPI, DPIFactor);
            if (pnlAddText != null)
                pnlAddText.ResetDPI(DPI, DPIFactor);
            if (pnlSplitText != null)
                pnlSplitText.ResetDPI(DPI, DPIFactor);
            if (pnlExtractText != null)
                pnlExtractText.ResetDPI(DPI, DPIFactor);
            if (pnlRemoveCharactersAndSubstrings != null)
                pnlRemoveCharactersAndSubstrings.ResetDPI(DPI, DPIFactor);
            if (pnlSplitByCharacters != null)
                pnlSplitByCharacters.ResetDPI(DPI, DPIFactor);
            if (pnlSplitByMask != null)
                pnlSplitByMask.ResetDPI(DPI, DPIFactor);
            if (pnlSplitByStrings != null)
                pnlSplitByStrings.ResetDPI(DPI, DPIFactor);
        }

        /// <summary>
        /// Calls from other threads are marshalled synchronously to the UI thread before any
        /// control is touched.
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
                SuspendLayout();

                // The width fills from the box's left edge to the DPI right indent. For example,
                // with ContentWidth 367, Left 13 and an indent of 22, the width is 367 - 13 - 22 =
                // 332.
                textBoxRange.Size = new Size(ContentWidth - textBoxRange.Left - DPIUtils.GetDefaultPanelRightIndent(DPI), textBoxRange.Height);
            }
            finally
            {
                ResumeLayout();
            }
        }

        private void on_SizeChanged(object sender, EventArgs e)
        {
            changeSizes();
        }

        /// <summary>
        /// Lets the active panel set its own focus, then refits the range box to the current width.
        /// </summary>
        public void ShownFocus()
        {
            if (ActiveTab != null)
                ActiveTab.ShownFocus();
            changeSizes();
        }

        /// <summary>
        /// Does nothing when no range is selected.
        /// </summary>
        internal void ResetSelection(bool doNotAllowAutoExpand)
        {
            var selection = selectRangeControllerItem;
            if (selection.SelectedRange != null)
            {
                if (doNotAllowAutoExpand)
                {
                    // turn off AutoExpending selection for this reset
                    var prevVal = selection.SelectOptions.AutoExpand;
                    selection.SelectOptions.AutoExpand = false;

                    selection.SelectedRange.Reset(selection.SelectOptions);

                    selection.SelectOptions.AutoExpand = prevVal;
                }
                else
                    selection.SelectedRange.Reset(selection.SelectOptions);
            }
        }

        /// <summary>
        /// Passes a local copy of the checkbox state, so any change the DataManager makes through
        /// ref neither reaches the caller nor updates the checkbox. Returns false when there is no
        /// DataManager.
        /// </summary>
        internal bool BackupWorksheetCall(ProcessAction processAction, CheckBoxBackup checkBox)
        {
            var result = checkBox.Checked;
            return DataManager == null ? false : DataManager.BackupWorksheetCall(processAction, checkBox.Action, ref result, getTitle(), getIcon());
        }

        /// <summary>
        /// Unlike the overload above, the caller's flag is passed by ref, so updates from the
        /// DataManager reach the caller.
        /// </summary>
        internal bool BackupWorksheetCall(ProcessAction processAction, CheckBoxBackup checkBox, ref bool optionChecked)
        {
            return DataManager == null ? false : DataManager.BackupWorksheetCall(processAction, checkBox.Action, ref optionChecked, getTitle(), getIcon());
        }

        /// <summary>
        /// Each Get method creates its panel once, with this control as host, and returns the
        /// cached instance afterward.
        /// </summary>
        internal TrimSpaces GetTrimSpaces()
        {
            return pnlTrimSpaces ?? (pnlTrimSpaces = new TrimSpaces(this));
        }

        internal RemoveCharacters GetRemoveCharacters()
        {
            return pnlRemoveCharacters ?? (pnlRemoveCharacters = new RemoveCharacters(this));
        }

        internal RemoveCharactersAndSubstrings GetRemoveCharactersAndSubstrings()
        {
            return pnlRemoveCharactersAndSubstrings ?? (pnlRemoveCharactersAndSubstrings = new RemoveCharactersAndSubstrings(this));
        }
        internal RemoveCharactersByPosition GetRemoveCharactersByPosition()
        {
            return pnlRemoveCharactersByPosition ?? (pnlRemoveCharactersByPosition = new RemoveCharactersByPosition(this));
        }

        internal ChangeCasePanel GetChangeCase()
        {
            return pnlChangeCase ?? (pnlChangeCase = new ChangeCasePanel(this));
        }

        internal ConvertTextPanel GetConvertText()
        {
            return pnlConvertText ?? (pnlConvertText = new ConvertTextPanel(this));
        }

        internal ClearFormatting GetClearFormatting()
        {
            return pnlClearFormatting ?? ( pnlClearFormatting  = new ClearFormatting(this));
        }

        internal AddText GetAddText()
        {
            return pnlAddText ?? (pnlAddText = new AddText(this));
        }

        internal SplitText GetSplitText()
        {
            return pnlSplitText ?? (pnlSplitText = new SplitText(this));
        }

        internal SplitByCharacter GetSplitByCharacters()
        {
            return pnlSplitByCharacters ?? (pnlSplitByCharacters = new SplitByCharacter(this));
        }

        internal SplitByMask GetSplitByMask()
        {
            return pnlSplitByMask ?? (pnlSplitByMask = new SplitByMask(this));
        }

        internal SplitByStrings GetSplitByStrings()
        {
            return pnlSplitByStrings ?? (pnlSplitByStrings = new SplitByStrings(this));
        }

        internal ExtractText GetExtractText()
        {
            return pnlExtractText ?? (pnlExtractText = new ExtractText(this));
        }

        /// <summary>
        /// Falls back to the product help link when no panel is active.
        /// </summary>
        internal string GetHelpLink()
        {
            string link = Localization.strings.ProductHelpLink;
            if (ActiveTab != null)
                link = ActiveTab.HelpTopic;
            return link;
        }

        /// <summary>
        /// An action not listed in the switch leaves the previous panel active, and the steps after
        /// the switch still run for it.
        /// </summary>
        internal void SetActiveTab(ProcessAction buttonNum)
        {
            switch (buttonNum)
            {
                case ProcessAction.TrimSpaces:
                    ActiveTab = GetTrimSpaces();
                    (ActiveTab as TrimSpaces).LoadBackupState();
                    break;
                case ProcessAction.RemoveUnwantedCharacters:
                    ActiveTab = GetRemoveCharacters();
                    break;
                case ProcessAction.RemoveCharactersAndSubstrings:
                    ActiveTab = GetRemoveCharactersAndSubstrings();
                    break;
                case ProcessAction.RemoveCharactersByPositions:
                    ActiveTab = GetRemoveCharactersByPosition();
                    break;
                case ProcessAction.ChangeCase:
                    ActiveTab = GetChangeCase();
                    (ActiveTab as ChangeCasePanel).LoadBackupState();
                    break;
                case ProcessAction.ConvertText:
                    ActiveTab = GetConvertText();
                    break;
                case ProcessAction.ClearFormatting:
                    ActiveTab = GetClearFormatting();
                    // A missing range or an empty address skips the push, so the panel keeps
                    // whatever range it had before.
                    if (selectRangeControllerItem.SelectedRange != null && !string.IsNullOrEmpty(selectRangeControllerItem.SelectedRange.FullAddress))
                    {
                        // The current range is pushed to the formatting panel right after it is
                        // activated, because it does not receive earlier range changes.
                        pnlClearFormatting.SelectedRangeChanged(selectRangeControllerItem.SelectedRange.FullAddress);
                    }
                    break;
                case ProcessAction.AddText:
                    ActiveTab = GetAddText();
                    break;
                case ProcessAction.SplitText:
                    ActiveTab = GetSplitText();
                    break;
                case ProcessAction.SplitByCharacters:
                    ActiveTab = GetSplitByCharacters();
                    break;
                case ProcessAction.SplitByMask:
                    ActiveTab = GetSplitByMask();
                    break;
                case ProcessAction.SplitByStrings:
                    ActiveTab = GetSplitByStrings();
                    break;
                case ProcessAction.ExtractText:
                    ActiveTab = GetExtractText();
                    // The extract panel is fetched again, but the cached instance is returned, so
                    // this sets the mode of the panel just activated.
                    GetExtractText().SetFastForm(1);
                    break;
                case ProcessAction.ExtractTextUs:
                    ActiveTab = GetExtractText();
                    // The same ExtractText panel serves four actions. SetFastForm picks its mode
                    // after it becomes active: 1 for ExtractText and ExtractTextUs, 2 for
                    // CountCharacters, 3 for CountWords.
                    GetExtractText().SetFastForm(1);
                    break;
                case ProcessAction.CountCharacters:
                    ActiveTab = GetExtractText();
                    GetExtractText().SetFastForm(2);
                    break;
                case ProcessAction.CountWords:
                    ActiveTab = GetExtractText();
                    GetExtractText().SetFastForm(3);
                    break;            
            }

            // Lets the newly active panel update its run button for its current mode.
            if (ActiveTab != null)
                ActiveTab.SetActionButton();
            
            // DM-402: if the tab action is not running the panel is not valid, even when selection is valid
            if (activeTab != null && owner != null)
            {
                // The column rule is set before validation and before the selection reset, so the
                // reset range uses the rule of the new action.
                selectRangeControllerItem.SelectOptions.OneColumn = expandOnlyFirstColumn(buttonNum);
                owner.ValidatePane(true);
                // DM-396: reset the selectrangecontroller panel to match the enabled column settings
                selectRangeControllerItem.Reset();
                // Copies the new panel's name and icon onto the owning pane.
                ResetTitle();
                // Runs last so the range box fits any header width change caused by the new panel.
                changeSizes(); // update sizes to accommodate the new width if new text has been displayed
            }
        }

        /// <summary>
        /// Applies the same one-column rule as SetActiveTab without switching panels. It is skipped
        /// if the selection item does not exist yet.
        /// </summary>
        internal void SetSelectOptions(ProcessAction buttonNum)
        {
            if (selectRangeControllerItem == null)
                return;           
            selectRangeControllerItem.SelectOptions.OneColumn = expandOnlyFirstColumn(buttonNum);
        }

        /// <summary>
        /// Needs both an active panel and an owner; otherwise the pane keeps its current title and
        /// icon.
        /// </summary>
        internal void ResetTitle()
        {
            if (activeTab == null || owner == null)
                return;
            owner.Text = activeTab.TabName;
            owner.Icon = activeTab.TabIcon;
        }

        /// <summary>
        /// Forwards validation with the caller's thread info. With no active panel, nothing is
        /// validated.
        /// </summary>
        internal void ValidatePane(AdxThreadInfo thr)
        {
            if (activeTab != null)
                activeTab.ValidatePane(thr);
        }

        /// <summary>
        /// Writes the settings of created panels into the registry options, unless isLoadSettings
        /// is set.
        /// </summary>
        internal void SaveSettings(string source)
        {
            if (!isLoadSettings)
            {
                if (pnlTrimSpaces != null)
                    pnlTrimSpaces.SaveSettings(RegOptions);
                if (pnlRemoveCharacters != null)
                    pnlRemoveCharacters.SaveSettings(RegOptions);
                if (pnlChangeCase != null)
                    pnlChangeCase.SaveSettings(RegOptions);
                if (pnlConvertText != null)
                    pnlConvertText.SaveSettings(RegOptions);
                if (pnlClearFormatting != null)
                    pnlClearFormatting.SaveSettings(RegOptions);
                if (pnlAddText != null)
                    pnlAddText.SaveSettings(RegOptions);
                if (pnlSplitText != null)
                    pnlSplitText.SaveSettings(RegOptions);
                if (pnlExtractText != null)
                    pnlExtractText.SaveSettings(null);
            }
        }

        /// <summary>
        /// Maps the active panel to a localized operation label. The shared extract panel reports
        /// the count-characters label when that mode is active. Panels not listed give an empty
        /// string.
        /// </summary>
        private string getOperation()
        {
            if (ActiveTab == pnlChangeCase)
                return ui.btnRunChangeCase;
            if (ActiveTab == pnlConvertText)
                return ui.btnRunConvert;
            if (ActiveTab == pnlTrimSpaces)
                return ui.rbTrimSpaces;
            if (ActiveTab == pnlRemoveCharacters)
                return ui.rbRemoveCharactersAndSubstrings;
            if (ActiveTab == pnlClearFormatting)
                return ui.rbClearFormatting;
            if (ActiveTab == pnlAddText)
                return ui.rbAddText;
            if (ActiveTab == pnlSplitText)
                return ui.rbSplitText;
            if (ActiveTab == pnlExtractText)
                return pnlExtractText.CountCharactersActive ? ui.ribbonButtonCountCharacters : ui.rbExtractText;
            return string.Empty;
        }

        /// <summary>
        /// Requires an active panel; the message title is looked up from that panel's
        /// ProcessAction.
        /// </summary>
        private string getTitle()
        {
            return Common.GetMessageTitle(ActiveTab.ProcessAction);
        }

        /// <summary>
        /// Returns null when no panel is active, so the backup call gets no icon.
        /// </summary>
        private Icon getIcon()
        {
            return ActiveTab != null ? ActiveTab.TabIcon : null;
        }

        /// <summary>
        /// Forwards posted window messages only to the active panel. Inactive cached panels do not
        /// see them.
        /// </summary>
        internal void OnPostMessage(IntPtr wParam, IntPtr lParam)
        {
            if (activeTab != null)
                activeTab.OnPostMessage(wParam, lParam);
        }
        
        /// <summary>
        /// Without an active panel, e.Link is left as the caller set it.
        /// </summary>
        private void onBottomPanel_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
        {
            if (ActiveTab != null)
                e.Link = ActiveTab.HelpTopic;
        }

        private string stBackupSheetName = string.Empty;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the range box in the header and binds the selection item to it as its range
        /// editor. Auto-expand, cropping to used data and multi-area ranges within the current
        /// workbook are enabled. OneColumn starts false until SetActiveTab picks an action.
        /// AutoScaleMode is None because DPI is applied manually through DPIUtils. The control
        /// starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
            selectRangeController = new SelectRangeController();
            selectRangeControllerItem = new SelectRangeControllerItem();
            mainPanel.SuspendLayout();
            headerPanel.SuspendLayout();
            SuspendLayout();
            // 
            // mainPanel
            // 
            mainPanel.AutoScrollMinSize = new Size(0, 45);
            mainPanel.Size = new Size(367, 608);
            // 
            // innerPanel
            // 
            innerPanel.Location = new System.Drawing.Point(0, 57);
            innerPanel.Size = new Size(367, 551);
            // 
            // headerPanel
            // 
            headerPanel.Controls.Add(textBoxRange);
            headerPanel.Size = new Size(367, 57);
            // 
            // textBoxRange
            // 
            textBoxRange.AllowOnlyNumbers = false;
            textBoxRange.AutoResetErrorMode = true;
            textBoxRange.ErrorMode = TextBoxErrorMode.None;
            textBoxRange.Location = new System.Drawing.Point(13, 12);
            textBoxRange.MaxLength = 32767;
            textBoxRange.Multiline = false;
            textBoxRange.Name = "textBoxRange";
            textBoxRange.NullValue = null;
            textBoxRange.PasswordChar = '\0';
            textBoxRange.Placeholder = null;
            textBoxRange.ReadOnly = false;
            textBoxRange.ShowButtonsOnlyFocused = false;
            textBoxRange.Size = new Size(332, 24);
            textBoxRange.TabIndex = 0;
            textBoxRange.UseDefaultStyle = true;
            // 
            // selectRangeController
            // 
            selectRangeController.InitialDelay = 0;
            selectRangeController.IsSelectionManagerOnlyForFocused = true;
            selectRangeController.Items.Add(selectRangeControllerItem);
            selectRangeController.MessagesTitle = null;
            selectRangeController.ParentForm = null;
            // 
            // selectRangeControllerItem
            // 
            selectRangeControllerItem.AddressOptions.Absolute = false;
            selectRangeControllerItem.AddressOptions.External = false;
            selectRangeControllerItem.AddressOptions.ShowBookName = true;
            selectRangeControllerItem.ExternalAddressOptions.Absolute = false;
            selectRangeControllerItem.ExternalAddressOptions.External = false;
            selectRangeControllerItem.ExternalAddressOptions.ShowBookName = false;
            selectRangeControllerItem.ExternalSheetAddressOptions.Absolute = false;
            selectRangeControllerItem.ExternalSheetAddressOptions.External = false;
            selectRangeControllerItem.ExternalSheetAddressOptions.ShowBookName = false;
            selectRangeControllerItem.IsInitial = true;
            selectRangeControllerItem.RangeEditor = textBoxRange;
            selectRangeControllerItem.SelectOptions.AllowMultiareas = true;
            selectRangeControllerItem.SelectOptions.AutoDetectHeader = false;
            selectRangeControllerItem.SelectOptions.AutoExpand = true;
            selectRangeControllerItem.SelectOptions.AutoSelect = true;
            selectRangeControllerItem.SelectOptions.CropUsedDataRange = true;
            selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
            selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
            selectRangeControllerItem.SelectOptions.OneCell = false;
            selectRangeControllerItem.SelectOptions.OneColumn = false;
            selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
            selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = true;
            selectRangeControllerItem.SelectOptions.RangeDialogText = null;
            selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
            selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = true;
            selectRangeControllerItem.SelectRangeOnFocus = false;
            selectRangeControllerItem.ShowButtonsOnlyFocused = false;
            selectRangeControllerItem.ShowExpandRangeButton = true;
            selectRangeControllerItem.ShowSelectRangeButton = false;
            selectRangeControllerItem.ValidateOptions.AllowDates = false;
            selectRangeControllerItem.ValidateOptions.AllowedFunctions = new string[0];
            selectRangeControllerItem.ValidateOptions.AllowFunctions = false;
            selectRangeControllerItem.ValidateOptions.AllowIntegers = false;
            selectRangeControllerItem.ValidateOptions.Enabled = true;
            selectRangeControllerItem.ValidateOptions.MaxDate = new DateTime(9999, 12, 31, 23, 59, 59, 0);
            selectRangeControllerItem.ValidateOptions.MinDate = new DateTime(1903, 12, 31, 0, 0, 0, 0);
            // 
            // DataManagerControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            HeaderPanelHeight = 57;
            Name = "DataManagerControl";
            Size = new Size(367, 652);
            SizeChanged += on_SizeChanged;
            mainPanel.ResumeLayout(false);
            headerPanel.ResumeLayout(false);
            Visible = false;
            ResumeLayout(false);
        }
    }
}
