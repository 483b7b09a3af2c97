using System.Drawing;
using System.Windows.Forms;

namespace CompareWorksheets
{
    /// <summary>
    /// The comparing mode page (step 2 of 4): rows are matched by the first or the best similar row, or by
    /// key columns, which the next page picks. The choice goes to Options.DiffMode when the page is left.
    /// </summary>
    public class StepMode : StepBase
    {
        private readonly CompareTwoSheets owner;
        private readonly RadioButton[] radios = new RadioButton[3];
        private static readonly MakeDiffs.MatchModes[] modes = { MakeDiffs.MatchModes.FirstMatch, MakeDiffs.MatchModes.BestMatch, MakeDiffs.MatchModes.KeyColumns };

        public StepMode(CompareTwoSheets wizard, bool isPreviousStepSkipped)
          : base(true, 2, 4)
        {
            this.owner = wizard;
            this.ID = (int)FormStepCodes.Mode;
            this.HeaderText = Localization.ui.stepModeHeader;
            string[] texts = { Localization.ui.stepModeOption1, Localization.ui.stepModeOption2, Localization.ui.stepModeOption3 };
            for (int i = 0; i < radios.Length; i++)
            {
                radios[i] = new RadioButton { Text = texts[i], AutoSize = true, Location = new Point(24, 60 + i * 28) };
                this.Controls.Add(radios[i]);
            }
        }

        internal override void InitializeControls()
        {
            MakeDiffs.MatchModes mode = owner.Options.DiffMode;
            int index = (mode & MakeDiffs.MatchModes.KeyColumns) > 0 ? 2 : (mode & MakeDiffs.MatchModes.BestMatch) > 0 ? 1 : 0;
            radios[index].Checked = true;
        }

        internal override bool Validate()
        {
            for (int i = 0; i < radios.Length; i++)
                if (radios[i].Checked)
                    owner.Options.DiffMode = modes[i];
            return true;
        }
    }
}
