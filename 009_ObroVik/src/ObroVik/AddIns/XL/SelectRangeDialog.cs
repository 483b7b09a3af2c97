using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Asks the user for a range with Excel's range input box; the forms hold one as a component with their settings for it.
	/// </summary>
	[ComVisible(false)]
	public class SelectRangeDialog : Component
	{
		[Flags]
		public enum Options { None = 0, A1ReferenceStyle = 1, LocalAddress = 2, OnlyVisibleCells = 4, AllowEmptySelection = 8 }

		public bool AutoExpandRange { get; set; }
		public bool ForceExpandRange { get; set; }
		public bool ExcludeBoundingBlankCells { get; set; }
		public bool ExcludeFilteredHeader { get; set; }
		public bool ExcludeHeaderRow { get; set; }
		public bool HideActiveForm { get; set; }
		public bool IncludeListObjectHeaderRow { get; set; }
		public string Prompt { get; set; }
		public string Title { get; set; }

		/// <summary>
		/// The range the user gives (initial is offered first, in A1 style or in Excel's, local or not as options say); null when cancelled.
		/// </summary>
		public static Excel.Range Show(Excel.Range initial, string prompt, string title, IntPtr owner, Options options)
		{
			Excel._Application app = adxExcelUtils.Application.excelApp;
			object address = Type.Missing;
			if (initial != null)
			{
				Excel.XlReferenceStyle style = (options & Options.A1ReferenceStyle) != 0 ? Excel.XlReferenceStyle.xlA1 : app.ReferenceStyle;
				address = (options & Options.LocalAddress) != 0 ? adxRangeUtils.GetLocalAddress(initial, style, true)
					: initial.get_Address(true, true, style, true, Type.Missing);
			}
			Excel.Range result = app.InputBox(prompt, title, address, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8) as Excel.Range;
			// OnlyVisibleCells: the hidden rows and columns of the answer are left out.
			return result != null && (options & Options.OnlyVisibleCells) != 0 ? result.SpecialCells(Excel.XlCellType.xlCellTypeVisible) : result;
		}
	}
}
