// Stand-in for the licence service namespaces that the suite's module imports
// (ObroVik.Licensing.Common, ObroVik.Licensing.XL). The files call none of their members; the
// licence checks go through AdxProColThread.ProColThreadClass, which always refuses.
namespace ObroVik.Licensing.Common
{
	public static class LicenceService { }
}

namespace ObroVik.Licensing.XL
{
	public static class ExcelLicence { }
}
