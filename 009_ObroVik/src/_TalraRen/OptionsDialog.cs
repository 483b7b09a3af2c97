using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace _TalraRen
{
    /// <summary>
    /// The suite's options: one check per ribbon control, group by group, for whether the tool is
    /// active (the saved choice, else whether the control shows); OK saves the choice (AddinsActivity).
    /// </summary>
    internal class OptionsDialog : Form
    {
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public OptionsDialog(Dictionary<string, bool> activity, Consts.ButtonInGroups buttons, adxRegistry settings)
        {
            Text = Localization.ui.buttonOptionsCaption;
            ClientSize = new Size(360, 420);
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            // With no saved map, or no entry for a button, its check starts as whether the control
            // shows.
            bool active;
            // Item i stands for buttons[i], because OK reads the checks back by the same index, so
            // items are added only here and in this order.
            for (int i = 0; i < buttons.Count; i++)
                list.Items.Add(buttons[i].GroupName + ": " + buttons[i].ButtonName,
                    activity != null && activity.TryGetValue(buttons[i].ButtonID, out active) ? active : buttons[i].Visible);
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // Saves only on OK; Cancel or closing the window leaves the stored choice as it was.
            ok.Click += (s, e) =>
            {
                var choice = new Dictionary<string, bool>();
                for (int i = 0; i < buttons.Count; i++)
                    choice[buttons[i].ButtonID] = list.GetItemChecked(i);
                settings.AddinsActivity = choice;
            };
            panel.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(list);
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
