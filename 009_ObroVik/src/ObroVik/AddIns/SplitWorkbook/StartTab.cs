/*
 * The first wizard step, where three radio buttons choose the split scenario. The choice is stored
 * in wizard.Options.CurrentSplitScenario. The constructor checks the button that matches the saved
 * scenario. CheckedChanged and SaveUserData both write the current choice back. PrepareActionData
 * resets the chunk size, so a scenario that skips the number step does not carry an old value.
 */
using System;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using AdxHelper = global::AdxHelper;

namespace ObroVik.AddIns.SplitWorkbook {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StartTab : CustomTab {
        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
        private ObroVik.AddIns.AdxControls.Label labelChooseWizard;
        private ObroVik.AddIns.AdxControls.RadioButton radioSelectedSheets;
        private ObroVik.AddIns.AdxControls.RadioButton radioByNumber;
        private ObroVik.AddIns.AdxControls.RadioButton radioByFilter;

        public StartTab(SwwWizard wizard)
            : base(wizard, WizardTabId.StartTab) {

            Id = WizardTabId.StartTab;
            InitializeComponent();


            this.applyLanguage();

            applyDefaultValues(); // could be defaultValues changed, therefore rg button is checked
        }

        private void applyDefaultValues() {
            // Each button is checked from the saved scenario, which overrides the designer default
            // that checks radioSelectedSheets.
            this.radioByFilter.Checked = wizard.Options.CurrentSplitScenario == SplitScenario.splitByFilter;
            this.radioSelectedSheets.Checked = wizard.Options.CurrentSplitScenario == SplitScenario.selectSheets;
            this.radioByNumber.Checked = wizard.Options.CurrentSplitScenario == SplitScenario.splitByNumber;
        }

        internal override void SaveUserData() {
            wizard.Options.CurrentSplitScenario = getScenarioChosen();
        }

        internal override void StartWorking() {
            base.StartWorking();
            // Attached here rather than in the constructor, so a user's change of selection
            // updates the stored scenario right away.
            this.radioSelectedSheets.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            this.radioByNumber.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            this.radioByFilter.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
                       
        }

        internal override void PrepareActionData()
        {
			AddinManager.Logger.AddMessage("PrepareActionData start");
            // Intiallize chunk ize (in case it's not used in user chosen scenario)
            ActionProcess.Instance.ActionData.ChunkSize = -1;
        }

        internal override void BeforeSwitchToNext() {
            // nothing there !!!
        }
        
        private void applyLanguage() {
            this.radioSelectedSheets.Text = Localization.ui.TabStartCopySelectedSheetsFunctionDescription;
            this.radioByFilter.Text = Localization.ui.TabStartSplitByFilterFunctionDescription;
            this.radioByNumber.Text = Localization.ui.TabStartSplitByNumberFunctionDescription;
            this.labelChooseWizard.Text = Localization.ui.TabStartChooseSplitFunction;
            this.wizardStepControl.CaptionText = wizard.WizardHeader(Id);
            wizard.Text = wizard.WizardFormCaption(Id);
        }


        ///////////  data transfer methods /////////////////
        //
        private SplitScenario getScenarioChosen() {
            // Selected sheets takes precedence, then by-number; any other state, including no
            // button checked, falls through to splitByFilter.
            if(this.radioSelectedSheets.Checked)
                return SplitScenario.selectSheets;
            else if(this.radioByNumber.Checked)
                return SplitScenario.splitByNumber;

            return SplitScenario.splitByFilter;

        }

        // Next is just for information. Proper "next dilog" set is updated in DataModel when Next is pressed
        private void radioButton_CheckedChanged(object sender, EventArgs e) {
            wizard.Options.CurrentSplitScenario = getScenarioChosen();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; texts are resource-key placeholders that applyLanguage replaces.
        /// </summary>
        private void InitializeComponent() {
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelChooseWizard = new ObroVik.AddIns.AdxControls.Label();
            this.radioSelectedSheets = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioByNumber = new ObroVik.AddIns.AdxControls.RadioButton();
            this.radioByFilter = new ObroVik.AddIns.AdxControls.RadioButton();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionText = "TabStartCaption";
            this.wizardStepControl.CaptionToolTipVisible = false;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
            this.wizardStepControl.Size = new System.Drawing.Size(538, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 0;
            this.wizardStepControl.TabStop = false;
            // 
            // labelChooseWizard
            // 
            this.labelChooseWizard.AutoSize = true;
            this.labelChooseWizard.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelChooseWizard.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
            this.labelChooseWizard.Location = new System.Drawing.Point(155, 151);
            this.labelChooseWizard.Name = "labelChooseWizard";
            this.labelChooseWizard.Size = new System.Drawing.Size(152, 15);
            this.labelChooseWizard.TabIndex = 0;
            this.labelChooseWizard.Text = "TabStartChooseSplitFunction";
            // 
            // radioSelectedSheets
            // 
            this.radioSelectedSheets.AutoSize = true;
            this.radioSelectedSheets.Checked = true;
            this.radioSelectedSheets.Location = new System.Drawing.Point(171, 179);
            this.radioSelectedSheets.Name = "radioSelectedSheets";
            this.radioSelectedSheets.Size = new System.Drawing.Size(276, 19);
            this.radioSelectedSheets.TabIndex = 2;
            this.radioSelectedSheets.TabStop = true;
            this.radioSelectedSheets.Text = "TabStartCopySelectedSheetsFunctionDescription";
            this.radioSelectedSheets.UseDefaultStyle = true;
            // 
            // radioByNumber
            // 
            this.radioByNumber.AutoSize = true;
            this.radioByNumber.Location = new System.Drawing.Point(171, 239);
            this.radioByNumber.Name = "radioByNumber";
            this.radioByNumber.Size = new System.Drawing.Size(250, 19);
            this.radioByNumber.TabIndex = 4;
            this.radioByNumber.Text = "TabStartSplitByNumberFunctionDescription";
            this.radioByNumber.UseDefaultStyle = true;
            this.radioByNumber.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioByFilter
            // 
            this.radioByFilter.AutoSize = true;
            this.radioByFilter.Location = new System.Drawing.Point(171, 209);
            this.radioByFilter.Name = "radioByFilter";
            this.radioByFilter.Size = new System.Drawing.Size(232, 19);
            this.radioByFilter.TabIndex = 3;
            this.radioByFilter.Text = "TabStartSplitByFilterFunctionDescription";
            this.radioByFilter.UseDefaultStyle = true;
            // 
            // StartTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.radioByFilter);
            this.Controls.Add(this.radioSelectedSheets);
            this.Controls.Add(this.radioByNumber);
            this.Controls.Add(this.labelChooseWizard);
            this.Controls.Add(this.wizardStepControl);
            this.Location = new System.Drawing.Point(18, 112);
            this.Name = "StartTab";
            this.Size = new System.Drawing.Size(590, 382);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
