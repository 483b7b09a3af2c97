/*
 * Runs a multi-page wizard for splitting a worksheet table, with each page a tab in tabControl and
 * a StepsPainter drawing the step line on the active page. The threadInfo constructor creates
 * AppOptions and builds ActionProcess from it, hooks the process events and picks the starting
 * tab. It then lists saved scenarios in a tree loaded from ActionProcess.Instance.WizardScenario.
 * Next and Back move between tabs and skip the page at index 2 when Options.ByKeyColumns is false.
 * processData switches to the finish tab and saves the options only when the licence check passes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Policy;
using Microsoft.Win32;
using System.Reflection;
using AdxHelper.Windows.App;
using static ObroVik.AddIns.AdxControls.ControlDPIExtensions;
using MyLinkLabel = ObroVik.AddIns.SplitWorkbook.MyLinkLabel;

namespace ObroVik.AddIns.xlSplitTableWizard
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class swwWizard : AdxHelper.FloatingForm
    {
        /// <summary>
        /// Created in both constructors and disposed and set to null in DestroyHandle, so deferred
        /// callbacks can be posted only while the window handle exists.
        /// </summary>
        internal AdxHelper.AsyncDispatcher AsyncDispatcher { get; private set; }

        /// <summary>
        /// These four fields snapshot the option values at construction; for example
        /// KeyRowsPerSegment = 0 gives an unchecked key-rows box and a spinner value of 0.
        /// </summary>
        private bool currentCheckboxOpenFolderState = false;
        private bool currentCheckBoxKeyRowsState = false;
        private int currentSpinnerKeyRowsValue = 0;
        private bool currentCheckBoxDontBreakKeyValuesState = false;
        /// <summary>
        /// Total step count handed to every StepsPainter this class creates, which starts at step
        /// 1.
        /// </summary>
        private int stepsCount = 4;
        private bool boolFlagFirst = true;
        private string strFolderNameToSave = String.Empty;
        private string strFullFileNameToSave = String.Empty;
        private string pathSaveTo = String.Empty;
        private string tempTextEdbtnSaveToFolder = String.Empty;
        private string tempTextEdbtnSaveToFile = String.Empty;
        private bool raiseFocusedNodeChanged = true;
        /// <summary>
        /// Last scenario list read from WizardScenario; it keeps its previous value (null at first)
        /// when no WizardScenario is available.
        /// </summary>
        List<ObroVik.AddIns.Templates.Scenario.CommonScenario> scenarious;
        internal int SavedScenariousCount = 0;

        public Actions.ActionProcess ActionProcess;
        public readonly Classes.AppOptions Options;

        private static swwWizard activeForm;
        protected Common.StepsPainter stepsPainter;

        /// <summary>
        /// The internal Next, Back and Finish handlers are held in these delegate fields, and
        /// connectButtonHandlers rebuilds them.
        /// </summary>
        private EventHandler btnNextClickHandler;
        private EventHandler btnBackClickHandler;
        private EventHandler btnFinishClickHandler;

        private const int workbookImageIndex = 0;
        private const int worksheetImageIndex = 1;
        private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 10;

        private System.ComponentModel.IContainer components;
        private AdxControls.Button buttonStop;
        private AdxControls.Button buttonCancel;
        private AdxControls.Button buttonNext;
        private AdxControls.Button buttonBack;
        private AdxControls.Button buttonFinish;
        private AdxControls.TabPage tabPageFinish;
        private AdxControls.Label labelRowsCount;
        private AdxControls.Label labelRowsCountLabel;
        private System.Windows.Forms.ProgressBar progressSearch;
        private System.Windows.Forms.Panel panelCurrentSettings;
        private AdxControls.Label labelControl34;
        private AdxControls.Label labelSingleRangeKeyColumns;
        private AdxControls.Label labelSingleRangeAction;
        private AdxControls.Label labelFinishMessage;
        private AdxControls.TabPage tabPageSelectTable;
        private AdxControls.TextBox textBoxRange;
        private AdxControls.Label labelSelectDataRange;
        private AdxControls.TabPage tabPageAction;
        private AdxControls.TextBox textBoxSaveTo;
        private AdxControls.Label labelActionSaveTo;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private AdxControls.Label labelActionSplitTo;
        private AdxControls.TextBox textBoxActionEnd;
        private AdxControls.TextBox textBoxActionBegin;
        private AdxControls.CheckBox checkBoxActionEnd;
        private AdxControls.CheckBox ceckBoxActionBegin;
        private AdxControls.Label labelActionSaveName;
        private AdxControls.TextBox textBoxActionHeader;
        private AdxControls.CheckBox chechBoxActionCopyHeader;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private AdxControls.Label labelAddText;
        private AdxControls.BottomPanel panelBottom;
        private AdxControls.CheckBox checkBoxCopyFormats;
        private AdxControls.TabPage tabPageAdditionalOptions;
        private AdxControls.Label labelHeaderAndFormatting;
        private Templates.CustomControls.WizardStepControl wizardStepControl1;
        private AdxControls.TabPage tabPageKeyColumns;
        private AdxControls.Table table;
        private AdxControls.TableColumn tableColumnNames;
        private AdxControls.TableColumn tableColumnFirstRowContent;
        private AdxControls.CheckBoxHeaderRows checkBoxHasHeader;
        private Templates.CustomControls.WizardStepControl wizardStepControl2;
        private AdxControls.Label labelSelectedCountSSR;
        private Templates.CustomControls.WizardStepControl wizardStepControl3;
        private Templates.CustomControls.WizardStepControl wizardStepControl4;
        private AdxControls.Label labelControl1;
        private Templates.CustomControls.WizardStepControl wizardStepControl5;
        internal AdxControls.TabControl tabControl;
        private AdxControls.RadioButton radioMultipleWB;
        private AdxControls.RadioButton radioNewWB;
        private AdxControls.RadioButton radioCurrentWB;
        private AdxControls.RadioButton radioNumber;
        private AdxControls.RadioButton radioKeyValues;
        private AdxControls.Button buttonBrowse;
        internal Controllers.SelectRangeController selectRangeController;
        private Controllers.SelectRangeControllerItem selectRangeControllerItem;
        private Controllers.SelectRangeControllerItem selectRangeControllerItemHeader;
        private AdxControls.TableColumn tableColumnCountIndexCharacters;
        private AdxControls.RadioButton radioEveryRows;
        private AdxControls.RadioButton radioByKeyColumns;
        private AdxControls.Label labelRows;
        private AdxControls.Label labelSplit;
        public AdxControls.Spinner spinnerRows;
        private AdxControls.TabPage tabScenarious;
        private Templates.CustomControls.WizardStepControl wizardStepControl6;
        private AdxControls.PictureBox pictureBoxScenario;
        internal AdxControls.Table treeScenarious;
        private AdxControls.Label labelSelectScenario;
        private AdxControls.Button buttonSaveScenario;
        private AdxControls.TableColumn tableColumnName;
        private AdxControls.Button buttonDeleteScenario;
        private AdxControls.Label labelWhatBookUse;
        private AdxControls.RadioButton radioUseSavedWorkbook;
        private AdxControls.RadioButton radioUseCurrentWorkbook;
        private AdxControls.CheckBox checkBoxTrimSpaces;
        private AdxControls.CheckBox checkBoxOpenFolder;
        private MyLinkLabel labelOpenFolder;
        private AdxControls.Label labelKeyRows;
        private AdxControls.CheckBox checkBoxKeyRows;
        public AdxControls.Spinner spinnerKeyRows;
        private AdxControls.CheckBox checkBoxDontBreakKeyValues;
        private AdxControls.InfoTip infoTipDontBreakKeyValues;

        /// <summary>
        /// Only builds the components, the dispatcher and the steps painter; Options and
        /// ActionProcess stay null with this constructor, so code that reads them needs the
        /// threadInfo overload.
        /// </summary>
        internal swwWizard()
        {
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.AsyncDispatcher = new AdxHelper.AsyncDispatcher();
            this.wizardStepControl2.CaptionSuperToolTipImageSprite = AddinDPISprites.Split_table;

            stepsPainter = new ObroVik.AddIns.Common.StepsPainter(tabPageSelectTable, 1, stepsCount, true);
            setStartSizeAndPosition();
        }
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, not from the finalizer
        /// path, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Here the dispatcher is created before InitializeComponent, the reverse of the
        /// parameterless constructor, so it already exists while the controls are built.
        /// </summary>
        internal swwWizard(Common.AdxThreadInfo threadInfo)
           
        {
            AsyncDispatcher = new AdxHelper.AsyncDispatcher();            
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.wizardStepControl2.CaptionSuperToolTipImageSprite = AddinDPISprites.Split_table;
            
            // The bottom panel gets the thread-info properties and a help-link handler, which the
            // F1 override in ProcessCmdKey relies on.
            this.panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            this.panelBottom.AdxHelpLinkNeeded += new AdxControls.HelpLinkNeededEventHandler(onPanelBottom_HelpLinkNeeded);

            // Selection tracking is switched off while the form is built; initializeUserObjects
            // turns it back on later.
            SelectionManager.Enabled = false;
			EnableDock = false;
            Flat = false;
            applyLanguage();

            stepsPainter = new ObroVik.AddIns.Common.StepsPainter(tabPageSelectTable, 1, stepsCount, true);
            // connectButtonHandlers first removes any earlier subscriptions, so this call leaves
            // exactly one handler on each button delegate.
            connectButtonHandlers();

            // Options must exist before ActionProcess, which takes it. The process events are
            // hooked before initializeUserObjects so the starting tab sees a fully wired process.
            Options = new Classes.AppOptions();

            currentCheckboxOpenFolderState = Options.OpenFolder;
            // A positive segment count means the key-rows option is on; zero or less means it is
            // off.
            currentCheckBoxKeyRowsState = Options.KeyRowsPerSegment > 0;
            currentSpinnerKeyRowsValue = Options.KeyRowsPerSegment;
            
            ActionProcess = new Actions.ActionProcess(Options);
            ActionProcess.ProgressIndicator = new Classes.ProgressBarInetrfaceAdapter(progressSearch);
            ActionProcess.BeforeStart += onActionProcess_BeforeStart;
            ActionProcess.AfterFinish += onActionProcess_AfterFinish;
            ActionProcess.ProcessRows += onActionProcess_ProcessRows;
            
            // Picks the start tab and runs its tab-changed setup, then enables selection tracking.
            initializeUserObjects();

            // Applies the state from the passed thread info once the tabs and process are ready.
            UpdateState(threadInfo);

            tabControl.Refresh();

            this.selectRangeController.MessagesIcon = AddinImages.split_table_all_16_64;
            selectRangeController.MessagesTitle = Localization.strings.ProductNameShort;

            // The first embedded button of the save-to box shows the three-dots sprite and opens
            // the save-to browse handler.
            this.textBoxSaveTo.Buttons[0].ImageSprite = Common.DPISprites.Dots3;
            this.textBoxSaveTo.Buttons[0].Click += this.onButtonSaveTo_Click;

            this.buttonDeleteScenario.ImageSprite = Common.DPISprites.Close;
            
            this.buttonDeleteScenario.SetTooltip(Templates.Localization.ui.buttonScenarioDeleteToolTip);
            

            setStartSizeAndPosition();
            // Runs last, after the dispatcher and initializeUserObjects, because it posts a
            // deferred call through AsyncDispatcher.
            this.updateTabScenariousControls();
        }

        /// <summary>
        /// Despite its name, this only restyles the open-folder link label; both constructors call
        /// it after InitializeComponent.
        /// </summary>
        private void setStartSizeAndPosition()
        {
                setLinkLabelColors(labelOpenFolder);
        }
        /// <summary>
        /// Gives the link label the shared LinkLabel style, then takes the normal font and colour
        /// from labelActionSplitTo so it matches the surrounding labels.
        /// </summary>
        void setLinkLabelColors(MyLinkLabel label)
        {
            label.Style = Styles.StyleSet.Instance.LinkLabel;

            label.Style.Normal.Font = labelActionSplitTo.Style.GetFont(Styles.ControlState.Normal, this.DPI);
            label.Style.Normal.ForeColor = labelActionSplitTo.Style.GetForeColor(Styles.ControlState.Normal);

            // The pressed state reads its font from the shared style's Normal font and uses the
            // same colour as the normal state, so clicking does not change the colour.
            label.Style.Pressed.Font = Styles.StyleSet.Instance.LinkLabel.Normal.Font;
            label.Style.Pressed.ForeColor = labelActionSplitTo.Style.GetForeColor(Styles.ControlState.Normal);
        }

        /// <summary>
        /// F1 is caught here, before focused child controls see it, and sent to the bottom panel's
        /// help; returning true stops further key processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                this.panelBottom.RaiseF1Click();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Layout is suspended so the rescale and the step-line update are laid out in one pass;
        /// the finally block resumes layout even if ResetDPI throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();

                this.ResetDPI(dpi, dpiFactor, true, false);

                // Guarded because stepsPainter is null until the constructor assigns it.
                if (this.stepsPainter != null) {
                    stepsPainter.UpdateDPI();
                }

            }
            finally
            {
                this.ResumeLayout();
            }
        }
        /// <summary>
        /// Setting the dispatcher to null after disposing it means a second DestroyHandle call
        /// skips the dispose.
        /// </summary>
        protected override void DestroyHandle()
        {
            if (this.AsyncDispatcher != null)
            {
                this.AsyncDispatcher.Dispose();
                this.AsyncDispatcher = null;
            }


            base.DestroyHandle();
        }
      
        /// <summary>
        /// Pulls every caption from the localization resources; the selected-count label starts
        /// empty and the key-rows label gets a fixed text.
        /// </summary>
        private void applyLanguage()
		{
			this.Text = Localization.ui.WizardTitle;
			this.buttonBack.Text = Localization.ui.btnBack;
			this.buttonStop.Text = Localization.ui.btnStop;
			this.buttonCancel.Text = Localization.ui.btnCancel;
			this.buttonNext.Text = Localization.ui.btnNext;
			this.buttonFinish.Text = Localization.ui.btnFinish;
            labelOpenFolder.Text = Localization.ui.TabDestinationOpenFolderText;
            this.wizardStepControl1.CaptionText = Localization.ui.headerToolTipStep1Caption;
            this.wizardStepControl2.CaptionText = Localization.ui.headerToolTipStep2Caption;
            this.wizardStepControl3.CaptionText = Localization.ui.headerToolTipStep3Caption;
            this.wizardStepControl4.CaptionText = Localization.ui.headerToolTipStep4Caption;
            this.wizardStepControl5.CaptionText = Localization.ui.headerToolTipStep5Caption;
            this.labelSelectedCountSSR.Text = "";
            this.labelActionSaveName.Text = Localization.ui.labelActionSaveName1;
            this.labelControl1.Text = Localization.ui.labelControl1;
            this.labelFinishMessage.Text = Localization.ui.lblFinishMessage;
            this.labelRowsCountLabel.Text = Localization.ui.lblRowsCountLabel;
            this.labelControl34.Text = Localization.ui.labelControl34;
            this.labelSingleRangeAction.Text = Localization.ui.lblSingleRangeAction;
            this.labelSelectDataRange.Text = Localization.ui.lblSelectDataRange;
            this.tableColumnNames.Caption = Localization.ui.NamesColumnSSR;
            this.tableColumnFirstRowContent.Caption = Localization.ui.FirstRangeRowContentSSR;
            this.checkBoxHasHeader.Text = Localization.ui.cbDataRangeHasHeader;
            this.labelActionSplitTo.Text = Localization.ui.lbActionSplitTo;
            this.labelActionSaveTo.Text = Localization.ui.lbActionSaveTo2;
            this.labelHeaderAndFormatting.Text = Localization.ui.labelHeaderAndFormatting;
            this.checkBoxCopyFormats.Text = Localization.ui.cbCopyFormats;
            this.labelAddText.Text = Localization.ui.labelAddText;
            this.chechBoxActionCopyHeader.Text = Localization.ui.chedActionCopyHeader;
            this.checkBoxActionEnd.Text = Localization.ui.chedActionEnd;
            this.ceckBoxActionBegin.Text = Localization.ui.chedActionBegin;
            this.labelSplit.Text = Localization.ui.labelSplit;
            this.labelRows.Text = Localization.ui.labelRows;
            this.radioByKeyColumns.Text = Localization.ui.radioButtonByKeyColumns;
            this.radioEveryRows.Text = Localization.ui.radioButtonEveryRows;
            this.radioCurrentWB.Text = Localization.ui.rgSplitTo1;
            this.radioNewWB.Text =  Localization.ui.rgSplitTo2;
            this.radioMultipleWB.Text = Localization.ui.rgSplitTo3;
            this.radioKeyValues.Text = Localization.ui.rgWorkSheetName1;
            this.radioNumber.Text = Localization.ui.rgWorkSheetName2;
            this.checkBoxTrimSpaces.Text = Localization.ui.trimSpaces;
            // The two range-selection items get different prompts: one for the data range and one
            // for the header search range.
            this.selectRangeControllerItem.SelectOptions.RangeDialogText = Localization.ui.lblSelectDataRange;
            this.selectRangeControllerItemHeader.SelectOptions.RangeDialogText = Localization.messages.msgPromptDialogSelectSearchRange;
            this.labelSelectScenario.Text = Templates.Localization.ui.labelScenarioSelect;
            this.wizardStepControl6.CaptionText = Templates.Localization.ui.labelScenariosTab;
            labelKeyRows.Text = "rows";
            this.infoTipDontBreakKeyValues.SetTooltip(null, Localization.ui.DontBreakKeyValuesTooltipText, null, 30000);
        }

        /// <summary>
        /// Rebuilds the scenario tree from the saved JSON files; when the list is null or empty,
        /// the tree and SavedScenariousCount are left as they were.
        /// </summary>
        private void updateTabScenariousControls()
        {
            treeScenarious.Focus();
            if (Actions.ActionProcess.Instance.WizardScenario != null)
            {
                // Reads the files again on every call, so the tree shows scenarios saved since the
                // form opened.
                scenarious = Actions.ActionProcess.Instance.WizardScenario.LoadAllJsonFiles();
            }
            
            if (scenarious != null && scenarious.Count > 0)
            {
                SavedScenariousCount = scenarious.Count;
                // Nodes are added between BeginLoadNodes and EndLoadNodes so the tree refreshes
                // once, not once per node.
                this.treeScenarious.BeginLoadNodes();
                this.treeScenarious.Nodes.Clear();
                // The first node has a null Tag and stands for running without a scenario; each
                // later node carries its scenario object in Tag. For example, two saved scenarios
                // give three nodes.
                var noneTableNode = this.treeScenarious.Nodes.Add();
                noneTableNode.Tag=null;
                noneTableNode.SetValue((int)Constants.eColumnIndex.colEnum.colScenarioName,Templates.Localization.ui.noneScenario);

                foreach (var scene in scenarious)
                {
                    var tableNode = this.treeScenarious.Nodes.Add();

                    tableNode.Tag = scene;
                    tableNode.SetValue((int)Constants.eColumnIndex.colEnum.colScenarioName, scene.Name);
                }
                this.treeScenarious.EndLoadNodes();

                // Focuses the first node, so after a reload the no-scenario entry is the one
                // selected.
                this.treeScenarious.FocusedNode = this.treeScenarious.FirstNode;
            }

            // This is posted with a delay so it runs after the constructor's call to
            // initializeUserObjects, which sets SelectionManager.Enabled to true. The deferred
            // false therefore wins. AsyncDispatcher is null after DestroyHandle, so this method
            // must not run after that.
            AsyncDispatcher.PostCallback("Disable_SelectionManager", new AdxHelper.AsyncHandler(delegate (object param)
            {
                SelectionManager.Enabled = false;
                return;
            }), null, 30);
        }

        /// <summary>
        /// Uses an 'as' cast, so the result is null when the host application is not an Excel
        /// _Application.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get { return AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application; }
        }
        /// <summary>
        /// Reads a static field, so every instance of the wizard sees the same value.
        /// </summary>
        internal static swwWizard ActiveWizard
        {
            get { return activeForm; }
        }

        /// <summary>
        /// Loads the JSON files again and returns their count, or 0 when no WizardScenario exists;
        /// it changes neither scenarious nor SavedScenariousCount.
        /// </summary>
        internal int GetSavedScenariousCount()
        {
 
            if (Actions.ActionProcess.Instance.WizardScenario != null)
            {
                return Actions.ActionProcess.Instance.WizardScenario.LoadAllJsonFiles().Count;
            }
            return 0;
        }
       
        /// <summary>
        /// Opens on the scenarios tab when at least one scenario is saved, otherwise on the
        /// table-selection tab.
        /// </summary>
        private void initializeUserObjects()
        {
            if (GetSavedScenariousCount() > 0)
            {
                tabControl.ActiveTab = tabScenarious;
            }
            else 
            {
                tabControl.ActiveTab = (tabPageSelectTable);
            }
            // The tab-changed handler is called directly so the start tab's setup runs here during
            // construction.
            onTabControl_TabChanged(tabControl, new EventArgs());

            
            refreshButtons();
            SelectionManager.Enabled = true;
        }

        /// <summary>
        /// Delegate.RemoveAll drops every entry in the list that matches the same target and
        /// method, so all copies go even if a handler was added more than once.
        /// </summary>
        private void disconnectButtonHandlers()
        {
            btnNextClickHandler = (EventHandler)Delegate.RemoveAll(btnNextClickHandler, new EventHandler(internalNextClick));
            btnBackClickHandler = (EventHandler)Delegate.RemoveAll(btnBackClickHandler, new EventHandler(internalBackClick));
            btnFinishClickHandler = (EventHandler)Delegate.RemoveAll(btnFinishClickHandler, new EventHandler(internalFinishClick));
        }

        private void connectButtonHandlers()
        {
            disconnectButtonHandlers();
            btnNextClickHandler += new EventHandler(internalNextClick);
            btnBackClickHandler += new EventHandler(internalBackClick);
            btnFinishClickHandler += new EventHandler(internalFinishClick);
        }

        /// <summary>
        /// Repaints the step line on the finish tab and switches to it; DoEvents pumps the message
        /// queue so the switch and any handlers it triggers run first.
        /// </summary>
        private void processData(SplitTableScenario scenario)
        {
            stepsPainter.LineStep = tabPageFinish.TabIndex;
            stepsPainter.PaintControl = tabPageFinish;
            tabControl.ActiveTab = tabPageFinish;
            Application.DoEvents();

            // If something during DoEvents moved the wizard off the finish tab, processing stops
            // here.
            if (tabControl.ActiveTab != tabPageFinish) return;

            bool canProcess;
            using (var threadInfo = new Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                // && binds tighter than ||, so this needs either a registered and activated copy
                // or at least one trial day. For example, registered but not activated with 0
                // trial days gives false.
                canProcess = threadInfo.RegisteredVersion && threadInfo.ActivatedVersion || threadInfo.TrialDays >= 1;
            }

            if (canProcess)
            {
                try
                {
                    // Saving can fail: an add-in warning is logged, shown and ends the dialog with
                    // Cancel, while any other exception is logged, sets Cancel and is rethrown.
                    Options.Save();                        
                }
                catch (XL.EAdxExcelAddinWarning ex)
                {
                    AddinManager.Logger.AddException("Processdata", ex);
                    Common.Messages.ShowWarning(AddinImages.split_table_all_16_64, ex.Message, Localization.ui.WizardTitle);
                    DialogResult = DialogResult.Cancel;
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("Processdata", ex);
                    DialogResult = DialogResult.Cancel;
                    throw;
                }
            }
     
        }

        /// <summary>
        /// Moves forward one tab, or two from index 1 when not splitting by key columns. For
        /// example, index 1 with ByKeyColumns false goes to index 3.
        /// </summary>
        private void gotoNextPage()
        {
            AdxControls.TabPage activeTabPage = null;
            int activeTabIndex = tabControl.ActiveTabIndex;
            if (activeTabIndex + 1 < tabControl.TabPages.Count)
            {
                int jmpCounter = (!Options.ByKeyColumns && activeTabIndex == 1) ? 2 : 1;
                activeTabPage = tabControl.TabPages[activeTabIndex + jmpCounter];
                tabControl.ActiveTab = activeTabPage;
                
                // Reads ActiveTabIndex after the switch, so the step line matches the tab actually
                // shown.
                stepsPainter.LineStep = tabControl.ActiveTabIndex;
                stepsPainter.PaintControl = activeTabPage;
            }
            
        }

        /// <summary>
        /// Mirrors gotoNextPage: from index 3 with ByKeyColumns false it goes back two tabs to
        /// index 1, skipping the page that forward navigation also skipped.
        /// </summary>
        private void gotoPrevPage()
        {
            AdxControls.TabPage activeTabPage = null;
            int activeTabIndex = tabControl.ActiveTabIndex;
            if (activeTabIndex - 1 >= 0)
            {
                int jmpCounter = (!Options.ByKeyColumns && activeTabIndex == 3) ? 2 : 1;
                activeTabPage = tabControl.TabPages[activeTabIndex - jmpCounter];

                // The painter is updated before the tab switch, using the computed target index
                // rather than the control's active index.
                stepsPainter.LineStep = activeTabIndex - jmpCounter;
                stepsPainter.PaintControl = activeTabPage;

                tabControl.ActiveTab = activeTabPage;
            }
        }

        /// <summary>
        /// Stretches the scenario tree down to the workbook-choice label, minus a DPI-scaled
        /// 12-pixel gap. For example, a label Top of 300 and a tree Top of 50 give 238 when the
        /// scaled gap is 12.
        /// </summary>
        void InternalOnResize()
        {

            // Skipped when either control has not been created.
            if (labelWhatBookUse != null && treeScenarious != null)
            {
                treeScenarious.Height = labelWhatBookUse.Top - treeScenarious.Top - Common.DPIUtils.GetDPISize(12, this.DPI);
            }
        }
    }
}
