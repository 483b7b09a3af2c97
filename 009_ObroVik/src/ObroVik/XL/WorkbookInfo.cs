using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;

namespace ObroVik.XL
{
	/// <summary>
	/// A worksheet (and the range on it) that a tool works on: its workbook's full name and name, the sheet's name,
	/// the range as the user's address, in the spreadsheet library's style and as a position, the key columns, and
	/// for a workbook kept on OneDrive, the local copy's full name.
	/// </summary>
	[ComVisible(false)]
	public partial class WorkbookInfo
	{
		public string WorkbookFullName { get; set; }
		public string WorkbookName { get; set; }
		public string Sheet { get; set; }
		public string Range { get; set; }
		public string RangeAspose { get; set; }
		public adxRangeUtils.TExcelRangePos RangePos { get; set; }
		public string RangeKeyColumnIndexes { get; set; }
		public RangeWrapper RangeWrapper { get; set; }
		/// <summary>The workbook is kept on OneDrive: its full name is a web address.</summary>
		public bool isOneDrive { get { return WorkbookFullName != null && (WorkbookFullName.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || WorkbookFullName.StartsWith("http://", StringComparison.OrdinalIgnoreCase)); } }
		public string localWorkbookFullName;
	}
}
