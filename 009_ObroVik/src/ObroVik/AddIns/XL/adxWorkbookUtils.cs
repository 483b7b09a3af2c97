using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Workbook helpers: which book is which, and its state (shared, final, AutoSave).
	/// </summary>
	[ComVisible(false)]
	public class adxWorkbookUtils
	{
		protected adxWorkbookUtils() { }

		static Excel._Application App { get { return adxExcelUtils.Application.excelApp; } }

		public static bool SameWorkbook(Excel._Workbook a, Excel._Workbook b)
		{
			return a != null && b != null && string.Equals(a.FullName, b.FullName, StringComparison.OrdinalIgnoreCase);
		}

		public static void ActivateIfNotActive(Excel._Workbook book)
		{
			if (!SameWorkbook(App.ActiveWorkbook, book)) book.Activate();
		}

		/// <summary>
		/// Activates the book, bringing its window back when it was minimized.
		/// </summary>
		public static void OpenMinimizedWindow(Excel._Workbook book)
		{
			ActivateIfNotActive(book);
			Excel.Window w = book.Windows[1];
			if (w.WindowState == Excel.XlWindowState.xlMinimized) w.WindowState = Excel.XlWindowState.xlNormal;
		}

		/// <summary>
		/// Hands the active workbook to action; nothing happens when no book is open.
		/// </summary>
		public static void ProcessActiveWorkbook(Action<Excel.Workbook> action)
		{
			Excel.Workbook book = App.ActiveWorkbook;
			if (book != null) action(book);
		}

		public static bool IsShared(Excel._Workbook book) { return book != null && book.MultiUserEditing; }
		public static bool IsFinal(Excel._Workbook book) { return book != null && book.Final; }
		public static bool GetAutoSaveOn(Excel._Workbook book) { return book != null && book.AutoSaveOn; }
		public static void SetAutoSaveOn(Excel._Workbook book, bool on) { if (book != null && book.AutoSaveOn != on) book.AutoSaveOn = on; }
	}
}
