using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	public static class CommonDialogExtensions
	{
		/// <summary>Shows a folder or file dialog over the active window.</summary>
		public static DialogResult ShowDialogEx(this CommonDialog dialog)
		{
			return dialog.ShowDialog(Form.ActiveForm);
		}
	}
}
