using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
	/// <summary>What the tools tell about the host's Office version.</summary>
	[ComVisible(false)]
	public static partial class adxOfficeUtils
	{
		/// <summary>The message that this version of the product does not work with the host's Excel.</summary>
		public static string GetNotSupportedVersionCollectionMessage(string productName, string version)
		{
			return string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, productName, version);
		}
	}
}
