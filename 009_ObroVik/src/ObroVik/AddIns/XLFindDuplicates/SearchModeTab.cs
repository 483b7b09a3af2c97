/*
 * Keeps the shared Options.Instance.SearchMode in step with four radio buttons. The constructor
 * builds the controls, maps each mode to its button and checks the button for the stored mode;
 * each button's CheckedChanged then writes its mode back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObroVik.AddIns.XLFindDuplicates.Localization;

namespace ObroVik.AddIns.XLFindDuplicates
{
    public partial class SearchModeTab : CustomTab
    {
        private Dictionary<SearchMode, AdxControls.RadioButton> searchModeChecks;
        public readonly FDCWizard Owner;

        internal SearchModeTab(FDCWizard wizard)
        {
            Owner = wizard;
            InitializeComponent();

            ID = 2;
            stepsPainter.LineStep = ID;

            // The map must exist before any button is checked here, because checking one raises
            // rbSearchModeCheckedChanged, which looks up this map.
            searchModeChecks = new Dictionary<SearchMode, AdxControls.RadioButton>();
            searchModeChecks.Add(SearchMode.Duplicates, rbDuplicates1);
            searchModeChecks.Add(SearchMode.DuplicatesAndOneOccurence, rbDuplicates2);
            searchModeChecks.Add(SearchMode.Uniques, rbUniques1);
            searchModeChecks.Add(SearchMode.UniquesAndOneOccurence, rbUniques2);

            AdxControls.RadioButton selectedMode;
            // A stored mode not in the map leaves the designer default, rbDuplicates1, checked.
            if (searchModeChecks.TryGetValue(Options.Instance.SearchMode, out selectedMode))
            {
                selectedMode.Checked = true;
            }

            applyLanguage();
        }

        private void applyLanguage()
        {
            wizardStepControl.CaptionText = ObroVik.AddIns.XLFindDuplicates.Localization.ui.txtChooseTypeOfData;
            wizardStepControl.StepText = string.Empty;
        }

        private void rbSearchModeCheckedChanged(object sender, EventArgs e)
        {
            AdxControls.RadioButton rb = sender as AdxControls.RadioButton;
            // Switching buttons raises the event for both the old and the new button, so only the
            // newly checked one writes a mode.
            if (rb.Checked)
            {
                Options.Instance.SearchMode = searchModeChecks.FirstOrDefault(c => c.Value == rb).Key;
            }
        }
    }
}
