using System.Collections.Generic;
using ObroVik.AddIns.xlDataManager.Localization;
using RadioButton = ObroVik.AddIns.AdxControls.RadioButton;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>The Change Case page: upper, lower, proper case or a capital at the start of each sentence.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ChangeCasePanel : OperationPanel
    {
        internal readonly RadioButton radioUpper, radioLower, radioProper, radioSentence;

        /// <summary>
        /// The base gets this page's action and the label of its Run button.
        /// </summary>
        public ChangeCasePanel(DataManagerControl template) : base(template, ProcessAction.ChangeCase, ui.btnRunChangeCase)
        {
            radioUpper = Add(new RadioButton(), ui.chChangeCaseUpper);
            radioLower = Add(new RadioButton(), ui.chChangeCaseLower);
            radioProper = Add(new RadioButton(), ui.chChangeCaseProper);
            radioSentence = Add(new RadioButton(), ui.chChCapitalizeEachCell);
        }

        /// <summary>
        /// LoadSettings leaves the backup box alone, so its state comes only from here, read from
        /// owner.RegOptions rather than from a passed-in settings object.
        /// </summary>
        internal void LoadBackupState()
        {
            checkBoxBackup.Checked = owner.RegOptions.ChangeCaseBackupChecked;
            checkBoxBackup.Action = owner.RegOptions.ChangeCaseBackupAction;
        }

        internal override void LoadSettings(adxRegistry regOptions)
        {
            radioUpper.Checked = regOptions.chChangeCaseUpper;
            radioLower.Checked = regOptions.chChangeCaseLower;
            radioProper.Checked = regOptions.chChangeCaseProper;
            radioSentence.Checked = regOptions.chChCapitalizeEachCell;
        }

        internal override void SaveSettings(adxRegistry regOptions)
        {
            regOptions.chChangeCaseUpper = radioUpper.Checked;
            regOptions.chChangeCaseLower = radioLower.Checked;
            regOptions.chChangeCaseProper = radioProper.Checked;
            regOptions.chChCapitalizeEachCell = radioSentence.Checked;
            // The backup box is saved together with the case choice but is loaded separately by
            // LoadBackupState.
            regOptions.ChangeCaseBackupChecked = checkBoxBackup.Checked;
            regOptions.ChangeCaseBackupAction = checkBoxBackup.Action;
        }

        /// <summary>
        /// Each checked button adds its own operation, in the order Upper, Lower, Proper, Sentence.
        /// If no button is checked, the list is empty.
        /// </summary>
        internal override List<DataManagerOperation> GetOperations()
        {
            var operations = new List<DataManagerOperation>();
            if (radioUpper.Checked) operations.Add(new ChangeCase(dataManager, ChangeCase.CaseType.Upper));
            if (radioLower.Checked) operations.Add(new ChangeCase(dataManager, ChangeCase.CaseType.Lower));
            if (radioProper.Checked) operations.Add(new ChangeCase(dataManager, ChangeCase.CaseType.WordCapital));
            if (radioSentence.Checked) operations.Add(new ChangeCase(dataManager, ChangeCase.CaseType.CellCapital));
            return operations;
        }
    }
}
