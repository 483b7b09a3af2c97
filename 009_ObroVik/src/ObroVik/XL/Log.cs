using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.XL
{
	/// <summary>
	/// The add-in's trace log (written through adxUtils.WriteLine).
	/// </summary>
	[ComVisible(false)]
	public static class Log
	{
		public static void AddMessage(string message) { adxUtils.WriteLine(message, null); }
		public static void AddException(string where, object error) { adxUtils.WriteLine(where + ": " + error, "Exception"); }
	}
}
