using ObroVik.AddIns.XL;
using ObroVik.MSO;

namespace ObroVik.AddIns.Common
{
	public static partial class adxOfficeUtils
	{
		/// <summary>False, after telling the user, when the host's Excel version is one the tools don't know.</summary>
		public static bool CheckSupportedOfficeVersion(ADXAddinModule module, string caption, string message, object icon)
		{
			if (adxExcelUtils.Application != null && adxExcelUtils.Application.appVersion != ObroVik.AddIns.XL.ExcelVersion.Unknown)
				return true;
			Messages.ShowMessage(icon, message, caption);
			return false;
		}
	}
}
