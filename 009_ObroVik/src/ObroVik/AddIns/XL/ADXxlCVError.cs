namespace ObroVik.AddIns.XL
{
	/// <summary>Excel's error values (#NULL!, #DIV/0!, #VALUE!, #REF!, #NAME?, #NUM!, #N/A) by their numbers.</summary>
	public enum ADXxlCVError { CvNull = 2000, CvDiv0 = 2007, CvValue = 2015, xlCVErrValue = 2015, CvRef = 2023, xlCVErrRef = 2023, CvName = 2029, CvNum = 2036, CvNA = 2042 }

	/// <summary>Excel's error values by the numbers Excel's XlCVError gives them.</summary>
	public enum CVErrorNum { xlErrNull = 2000, xlErrDiv0 = 2007, xlErrValue = 2015, xlErrRef = 2023, xlErrName = 2029, xlErrNum = 2036, xlErrNA = 2042 }

	/// <summary>Excel versions by the names the module compares with.</summary>
	public static class AppVersion
	{
		public const ExcelVersion xl2007 = ExcelVersion.Excel2007, xl2010 = ExcelVersion.Excel2010, xl2013 = ExcelVersion.Excel2013, xl2016 = ExcelVersion.Excel2016;
	}
}
