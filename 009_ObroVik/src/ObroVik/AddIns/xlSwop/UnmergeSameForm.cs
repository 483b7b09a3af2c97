using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ObroVik.AddIns.Templates;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSwop
{
	/// <summary>
	/// Merge Same's unmerge dialog: the range (the selection it starts with) and Unmerge. Every merged block in the
	/// range is split and each of its cells gets the block's value (UnMergeSameProcessor), run as the merge dialog runs
	/// its merge; a whole row or column is cut to the sheet's used range. The licence snapshot (info) goes to the merge
	/// dialog's command bar; this plain dialog has none.
	/// </summary>
	public class UnmergeSameForm : XtraForm
	{
		const string Caption = "Unmerge cells with same values for Microsoft Excel";
		private readonly OptionsTemplate dialogTemplate1 = new OptionsTemplate { Dock = DockStyle.Fill, TextOkButton = "Unmerge" };
		private readonly ComboBoxEdit cbRange = new ComboBoxEdit { Dock = DockStyle.Top };

		internal UnmergeSameForm(string selectionAddress, ThreadInfo info)
		{
			Text = MergeSame.Consts.UnmergeSameFormCaption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(294, 110);
			cbRange.Text = selectionAddress;
			dialogTemplate1.InnerPanel.Padding = new Padding(8);
			dialogTemplate1.InnerPanel.Controls.Add(cbRange);
			dialogTemplate1.InnerPanel.Controls.Add(new LabelControl { Text = "Select range:", Dock = DockStyle.Top });
			Controls.Add(dialogTemplate1);
			CancelButton = dialogTemplate1.btnCancel;
			AcceptButton = dialogTemplate1.btnOk;
			// As in the merge dialog, OK closes the dialog only when the unmerge ran.
			dialogTemplate1.btnOk.DialogResult = DialogResult.None;
			dialogTemplate1.AdxOkClick += dialogTemplate1_AdxOkClick;
		}

		private void dialogTemplate1_AdxOkClick(object sender, EventArgs e)
		{
			try
			{
				Excel.Range r = GetRange();
				if (r == null)
					return;
				DoUnmerge(r);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(ex.Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>The range of the address, or null after the message of the mistake (none, invalid, protected sheet).</summary>
		private Excel.Range GetRange()
		{
			if (cbRange.Text.Trim().Length == 0)
			{
				XtraMessageBox.Show(MergeSame.Consts.msgPleaseSelectRange, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
			Excel.Range r = MergeSameForm.GetRangeByAddress(null, cbRange.Text, null);
			if (r == null)
			{
				XtraMessageBox.Show(MergeSame.Consts.msgInvalidRange, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
			try { swpExcelUtils.FlipCheckWorksheetIsProtected(r); }
			catch (Exception ex)
			{
				XtraMessageBox.Show(ex.Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			return r;
		}

		private void DoUnmerge(Excel.Range r)
		{
			Excel._Application xlApp = r.Application;
			using (MergeSameParams param = new MergeSameParams(r, false))
			{
				try
				{
					xlApp.ScreenUpdating = false;
					ProgressForm.DialogExecuteThread(new ActionProcess(xlApp).UnmergeSameExecute, param.ProgressCount > 1, param, Text);
				}
				finally
				{
					xlApp.ScreenUpdating = true;
				}
			}
		}
	}
}
