// Stand-in for the licence service namespaces that the suite's module imports
// (ObroVik.Licensing.Common, ObroVik.Licensing.XL). The service grants nothing.
namespace ObroVik.Licensing.Common
{
	/// <summary>The licence service: no product is activated or registered, no key is accepted.</summary>
	public static class LicenceService
	{
		public static bool IsActivated(string product) { return false; }
		public static bool AcceptKey(string product, string key) { return false; }
	}
}

namespace ObroVik.Licensing.XL
{
	/// <summary>The Excel side of the licence service: no trial days are left.</summary>
	public static class ExcelLicence
	{
		public static int TrialDaysLeft(string product) { return 0; }
	}
}
