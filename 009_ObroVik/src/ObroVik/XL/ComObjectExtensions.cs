using System.Runtime.InteropServices;

namespace ObroVik.XL
{
	/// <summary>
	/// Checks on the host's objects the tools hold.
	/// </summary>
	[ComVisible(false)]
	public static class ComObjectExtensions
	{
		public static bool IsNull(this object o) { return o == null; }
	}
}
