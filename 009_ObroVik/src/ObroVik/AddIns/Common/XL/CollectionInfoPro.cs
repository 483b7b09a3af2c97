using System.Reflection;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common.XL
{
	/// <summary>The collection's product data that the tools' licence wrappers hand to the trial and uninstall pages.</summary>
	[ComVisible(false)]
	public static class CollectionInfoPro
	{
		/// <summary>The code the uninstall page knows the installed collection by: its version.</summary>
		public static string ProductUninstallCode { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }
	}
}
