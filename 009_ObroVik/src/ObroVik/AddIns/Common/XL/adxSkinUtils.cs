using System.Runtime.InteropServices;
using DevExpress.LookAndFeel;
using ObroVik.MSO;

namespace ObroVik.AddIns.Common.XL
{
	/// <summary>The skin of the suite's windows after Office's colour scheme.</summary>
	[ComVisible(false)]
	public static class adxSkinUtils
	{
		/// <summary>Excel 2013 and later take the suite's Metro skin; older versions the Office skin of the scheme.</summary>
		public static void SetSkinStyle(OfficeColorScheme theme)
		{
			if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel2010)
				UserLookAndFeel.Default.SetSkinStyle("Ixnenex_MetroXL");
			else
				UserLookAndFeel.Default.SetSkinStyle(theme == OfficeColorScheme.Black ? "Office 2010 Black" : theme == OfficeColorScheme.DarkGray ? "Office 2010 Silver" : "Office 2010 Blue");
		}
	}
}
