using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
	// The tools that import this namespace reach the suite's Excel helpers (ObroVik.AddIns.XL) by these names.

	/// <summary>
	/// ObroVik.AddIns.XL.ExcelVersion for the tools that import this namespace.
	/// </summary>
	public enum ExcelVersion
	{
		/// <summary>
		/// Aliases share values, so versions compare by number, and ToString of a shared value may
		/// give any of its names.
		/// </summary>
		Unknown = 0, Unsupported = 0, NotSupported = 0, ExcelUnknown = 0, UnknownExcelVersion = 0, ev_UNKNOWN = 0,
		adxExcelUndefined = 0, Auto = 0, ecelVersionNot = 0, OLD_OFFICE = 0, Office_NULL = 0, None = 0, Earlier = 0,
		Excel_2003_and_earlier = 0,
		Excel2000 = 9, Ver90 = 9, ExcelXP = 10, Excel2003 = 11, v11 = 11, Excel2007 = 12, adxExcel2007 = 12,
		Excel2010 = 14, adxExcel2010 = 14, ev_EXCEL2010 = 14, Excel2013 = 15, Office_2013 = 15, Excel2016 = 16
	}

	[ComVisible(false)]
	public class ExcelApplication : ObroVik.AddIns.XL.ExcelApplication
	{
		public new readonly ExcelVersion appVersion;
		/// <summary>
		/// Converted by number, so the base enum must use the same numbers.
		/// </summary>
		internal ExcelApplication(Excel._Application app) : base(app) { appVersion = (ExcelVersion)(int)base.appVersion; }
	}

	[ComVisible(false)]
	public class adxExcelUtils : ObroVik.AddIns.XL.adxExcelUtils
	{
		static ExcelApplication application;

		/// <summary>
		/// The application that ObroVik.AddIns.XL.adxExcelUtils.Initialize set.
		/// </summary>
		public static new ExcelApplication Application
		{
			get
			{
				ObroVik.AddIns.XL.ExcelApplication app = ObroVik.AddIns.XL.adxExcelUtils.Application;
				if (app == null) return null;
				// Rebuilt only when the underlying Excel application changes; otherwise the same
				// wrapper is returned. Null while none is set.
				if (application == null || application.excelApp != app.excelApp) application = new ExcelApplication(app.excelApp);
				return application;
			}
		}
	}

	[ComVisible(false)] public class adxRangeUtils : ObroVik.AddIns.XL.adxRangeUtils { }
	[ComVisible(false)] public class adxWorksheetUtils : ObroVik.AddIns.XL.adxWorksheetUtils { }
	[ComVisible(false)] public class LaunchConditions : ObroVik.AddIns.XL.LaunchConditions { }
}
