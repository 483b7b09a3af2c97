using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.Templates
{
	/// <summary>The suite's modal dialog: shown over the given owner (Excel's window) at the place the caller computes.</summary>
	public class CommonForm : Form
	{
		public DialogResult ShowDialogEx() { return ShowDialogEx(null, null); }
		public DialogResult ShowDialogEx(IWin32Window owner) { return ShowDialogEx(owner, null); }
		public DialogResult ShowDialogEx(IWin32Window owner, Func<CommonForm, Point> location)
		{
			if (location != null) { StartPosition = FormStartPosition.Manual; Location = location(this); }
			return owner == null ? ShowDialog() : ShowDialog(owner);
		}

		/// <summary>Scales the form's controls to the DPI.</summary>
		public void ResetDPI(int dpi, float dpiFactor, bool disposeImages = true, bool layout = false) { ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, true, layout); }
	}
}
