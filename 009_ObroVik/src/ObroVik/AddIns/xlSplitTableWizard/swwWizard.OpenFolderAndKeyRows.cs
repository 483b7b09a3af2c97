/*
 * Event handlers for the split-table wizard form keep the current* fields in step with their
 * controls, so those fields always hold the latest choices. A label stands in for its checkbox:
 * hovering it highlights the box, and clicking it or pressing Space toggles the box. The key-rows
 * count is stored as a signed number whose sign records whether the row limit is on. The
 * trim-spaces option is only available while key-value splitting is selected.
 */
using System;
using AdxHelper;
using System.Windows.Forms;
using System.Reflection;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlSplitTableWizard.Classes;

namespace ObroVik.AddIns.xlSplitTableWizard
{
	public partial class swwWizard : AdxHelper.FloatingForm
	{
        private void tabScenarious_Paint(object sender, PaintEventArgs e)
        {
            // Painting is skipped in the designer, and stepsPainter may still be null before the
            // form has set it up.
            if (!this.DesignMode)
            {
                if (this.stepsPainter != null)
                {
                    this.stepsPainter.OnPaint(e);
                }
            }
        }
        private void labelOpenFolder_MouseEnter(object sender, EventArgs e)
        {
            // The checkbox's runtime type has a non-public instance property named highlited, set
            // here by reflection so that hovering the label highlights the box. Invalidate then
            // forces a repaint.
            this.checkBoxOpenFolder.GetType().InvokeMember("highlited", BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.NonPublic, null, this.checkBoxOpenFolder, new object[] { true });
            this.checkBoxOpenFolder.Invalidate();
        }
        private void labelOpenFolder_MouseLeave(object sender, EventArgs e)
        {
            this.checkBoxOpenFolder.GetType().InvokeMember("highlited", BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.NonPublic, null, this.checkBoxOpenFolder, new object[] { false });
            this.checkBoxOpenFolder.Invalidate();
        }
        private void labelOpenFolder_Click(object sender, EventArgs e)
        {
            this.checkBoxOpenFolder.Checked = !this.checkBoxOpenFolder.Checked;
            this.currentCheckboxOpenFolderState = this.checkBoxOpenFolder.Checked;
        }
        private void labelOpenFolder_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Space toggles the box the same way a click does.
            if (e.KeyCode == Keys.Space)
            {
                this.checkBoxOpenFolder.Checked = !this.checkBoxOpenFolder.Checked;
                this.currentCheckboxOpenFolderState = this.checkBoxOpenFolder.Checked;
            }
        }

        private void checkBoxOpenFolder_CheckedChanged(object sender, EventArgs e)
        {
            this.currentCheckboxOpenFolderState = this.checkBoxOpenFolder.Checked;
        }

        private void checkBoxDontBreakKeyValues_CheckedChanged(object sender, EventArgs e)
        {
            this.currentCheckBoxDontBreakKeyValuesState = this.checkBoxDontBreakKeyValues.Checked;
        }

        private void checkBoxKeyRows_CheckedChanged(object sender, EventArgs e)
        {
            this.currentCheckBoxKeyRowsState = this.checkBoxKeyRows.Checked;
            this.spinnerKeyRows.Enabled = this.checkBoxKeyRows.Checked;
            // Math.Abs restores the magnitude saved while the row limit was off, so -50 shows as
            // 50; the spinner's ValueChanged handler then re-applies the sign from the new checkbox state.
            this.spinnerKeyRows.Value = Math.Abs(this.currentSpinnerKeyRowsValue);
            // The explicit call recomputes the signed field even if the assignment above left
            // Value unchanged and so raised no change event.
            spinnerKeyRows_ValueChanged(this.spinnerKeyRows, EventArgs.Empty);
            // This runs after both fields are updated, so it sees the new key-rows state.
            setDontBreakKeyValuesCheckbox();
        }

        private void spinnerKeyRows_ValueChanged(object sender, EventArgs e)
        {
            this.currentSpinnerKeyRowsValue = Convert.ToInt32(this.spinnerKeyRows.Value);
            
            if (!this.checkBoxKeyRows.Checked)
            {
                // With a spinner value of 50 and the limit off, the field becomes -50, which keeps
                // the count while marking the limit as disabled.
                currentSpinnerKeyRowsValue =  -1 * (currentSpinnerKeyRowsValue);
            }
        }

        private void radioKeyValues_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBoxTrimSpaces.Enabled = this.radioKeyValues.Checked;

            if (this.checkBoxTrimSpaces.Enabled)
            {
                // Re-enabling the box restores the saved option. While it is disabled the box is
                // forced unchecked.
                this.checkBoxTrimSpaces.Checked = this.Options.TrimSpaces;
            }
            else
            {
                this.checkBoxTrimSpaces.Checked = false;
            }
        }
    }
}
