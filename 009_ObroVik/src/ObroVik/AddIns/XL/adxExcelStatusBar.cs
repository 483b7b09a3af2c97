using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Keeps Excel's status bar text from its creation; Restore puts it back after an operation wrote its own.
	/// </summary>
	[ComVisible(false)]
	public class adxExcelStatusBar
	{
		private readonly object saved = adxExcelUtils.Application.StatusBar;

		public void Restore()
		{
			adxExcelUtils.Application.StatusBar = saved;
		}
	}
}
