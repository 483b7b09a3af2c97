using System.Drawing;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The suite's shared sprites: exCheckbox holds the check box states side by side for each DPI size (blank placeholder).
	/// </summary>
	internal static partial class DPIImages
	{
		internal static readonly Image exCheckbox = new Bitmap(128, 28);
	}
}
