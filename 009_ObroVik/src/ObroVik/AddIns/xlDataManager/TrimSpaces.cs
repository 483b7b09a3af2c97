using System.Collections.Generic;
using ObroVik.AddIns.xlDataManager.Localization;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>The Trim Spaces page: leading/trailing spaces, extra spaces between words, non-breaking spaces.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TrimSpaces : OperationPanel
    {
        internal readonly CheckBox checkLeading, checkBetween, checkNbsp;

        /// <summary>
        /// Options added here keep this order and sit above the backup box and the run button.
        /// </summary>
        public TrimSpaces(DataManagerControl template) : base(template, ProcessAction.TrimSpaces, ui.btnRunTrim)
        {
            checkLeading = Add(new CheckBox(), ui.chTrimTrailingLeadingSpaces);
            checkBetween = Add(new CheckBox(), ui.chTrimSpacesBetween);
            checkNbsp = Add(new CheckBox(), ui.chRemoveNbsp);
        }

        /// <summary>
        /// The backup box is read here, not in LoadSettings, although SaveSettings writes both.
        /// </summary>
        internal void LoadBackupState()
        {
            checkBoxBackup.Checked = owner.RegOptions.TrimSpacesBackupChecked;
            checkBoxBackup.Action = owner.RegOptions.TrimSpacesBackupAction;
        }

        internal override void LoadSettings(adxRegistry regOptions)
        {
            checkLeading.Checked = regOptions.chTrimTrailingLeadingSpaces;
            checkBetween.Checked = regOptions.chTrimSpacesBetween;
            checkNbsp.Checked = regOptions.chRemoveNbsp;
        }

        internal override void SaveSettings(adxRegistry regOptions)
        {
            regOptions.chTrimTrailingLeadingSpaces = checkLeading.Checked;
            regOptions.chTrimSpacesBetween = checkBetween.Checked;
            regOptions.chRemoveNbsp = checkNbsp.Checked;
            regOptions.TrimSpacesBackupChecked = checkBoxBackup.Checked;
            regOptions.TrimSpacesBackupAction = checkBoxBackup.Action;
        }

        /// <summary>
        /// Non-breaking spaces become spaces first, so the trim finds them; the trim's flags are those of the
        /// ribbon's Leading and Between commands, both set when both options are.
        /// </summary>
        internal override List<DataManagerOperation> GetOperations()
        {
            var operations = new List<DataManagerOperation>();
            if (checkNbsp.Checked)
                operations.Add(new RemoveNbsp(dataManager));
            // The trim is added only when one of its two options is set. LB follows the Leading
            // option, and ExtraLB is always off.
            if (checkLeading.Checked || checkBetween.Checked)
                operations.Add(new TrimSpacesOperation(dataManager) { LeadSpaces = checkLeading.Checked, LB = checkLeading.Checked, ExtraLB = false, ExtraSpaces = checkBetween.Checked });
            // With no option checked the list is empty, and Run still does its checks, backup and
            // count.
            return operations;
        }
    }
}
