using System.Drawing;

namespace ObroVik.AddIns
{
	public static partial class XlamAddinUtils
	{
		/// <summary>The same with the tool's icon (Sum by Color passes its Icon).</summary>
		public static bool InstallXlamAddin(Icon icon, string productName, string progId, bool showMessages = true) { return InstallXlamAddin(icon.ToBitmap(), productName, progId, showMessages); }
	}
}
