/*
 * Finds, opens and counts workbooks in a running Excel instance by walking app.Workbooks with
 * 1-based indexes. Each lookup releases the COM object of every non-matching workbook and returns
 * the match unreleased, so the caller owns it and must release it, as the engine does with
 * ComObjectDisposer. The Workbooks collection itself is released when each method returns.
 */
using System;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.MSO.XL;
using Microsoft.Office.Interop.Excel;
using CompareWorksheets.Localization;
using ObroVik.AddIns.Common;

using static ObroVik.AddIns.XL.adxMacroTasks;
using ObroVik.NativeMethods;

namespace CompareWorksheets
{
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class WorkbookUtils
	{
		#region Workbook utilities
		/// <summary>
		/// Calls callback for each non-null workbook and releases the book right afterwards, even
		/// if callback throws, so callback must not keep the reference.
		/// </summary>
		internal static void EnumWorkbooks(Microsoft.Office.Interop.Excel._Application app, Action<Microsoft.Office.Interop.Excel._Workbook> callback)
		{
			if (app == null)
			{
				return;
			}

			using (var _ = new ComObjectDisposer(app.Workbooks, out Workbooks workbooks))
			{
				if (workbooks != null)
				{
					if (workbooks.Count > 0)
					{
						for (int i = 1; i <= workbooks.Count; i++)
						{
							Microsoft.Office.Interop.Excel._Workbook book = workbooks[i];
							if (book != null)
							{
								try
								{
									callback(book);
								}
								finally
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Matches FullName with an exact, case-sensitive comparison. Returns null when app is null
		/// or nothing matches.
		/// </summary>
		internal static Microsoft.Office.Interop.Excel._Workbook GetWorkbook(Microsoft.Office.Interop.Excel._Application app, string bookFullName)
		{
			if (app == null)
			{
				return null;
			}

			using (var _ = new ComObjectDisposer(app.Workbooks, out Workbooks workbooks))
			if (workbooks != null)
			{
				if (workbooks.Count > 0)
				{
					for (int i = 1; i <= workbooks.Count; i++)
					{
						Microsoft.Office.Interop.Excel._Workbook book = workbooks[i];
						if (book != null)
						{
							if (book.FullName == bookFullName)
							{
								return book;
							}
							System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Matches on Name rather than FullName, ignoring case. An empty name, whether passed in or
		/// on a workbook, never matches.
		/// </summary>
		internal static Microsoft.Office.Interop.Excel._Workbook GetWorkbookByName(Microsoft.Office.Interop.Excel._Application app, string bookName)
		{
			if (app == null)
			{
				return null;
			}

			if (string.IsNullOrEmpty(bookName))
			{
				return null;
			}

			using (var _ = new ComObjectDisposer(app.Workbooks, out Workbooks workbooks))
			if (workbooks != null)
			{
				if (workbooks.Count > 0)
				{
					for (int i = 1; i <= workbooks.Count; i++)
					{
						Microsoft.Office.Interop.Excel._Workbook book = workbooks[i];
						if (book != null)
						{
							if (!string.IsNullOrEmpty(book.Name) && book.Name.ToLower() == bookName.ToLower())
							{
								return book;
							}
							System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns an already open workbook with the same FullName. Otherwise it opens the file,
		/// passing false as the UpdateLinks argument, and exceptions from Open reach the caller.
		/// </summary>
		internal static Microsoft.Office.Interop.Excel._Workbook OpenWorkbook(Microsoft.Office.Interop.Excel._Application app, string bookFullName)
		{
			if (app == null)
			{
				return null;
			}

			using (var _ = new ComObjectDisposer(app.Workbooks, out Workbooks workbooks))
			if (workbooks != null)
			{
				for (int i = 1; i <= workbooks.Count; i++)
				{
					Microsoft.Office.Interop.Excel._Workbook book = workbooks[i];
					if (book != null)
					{
						if (book.FullName == bookFullName)
						{
							return book;
						}
						System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
					}
				}

				Microsoft.Office.Interop.Excel._Workbook newWorkbook = workbooks.Open(bookFullName, false);

				return newWorkbook;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Like GetWorkbook, but ignores case and returns null for an empty name. It never opens a
		/// file.
		/// </summary>
		internal static Microsoft.Office.Interop.Excel._Workbook CheckOpenedWorkbooks(Microsoft.Office.Interop.Excel._Application app, string bookFullName)
		{
			if (app == null)
			{
				return null;
			}

			if (string.IsNullOrEmpty(bookFullName))
			{
				return null;
			}

			using (var _ = new ComObjectDisposer(app.Workbooks, out Workbooks workbooks))
			if (workbooks != null)
			{
				for (int i = 1; i <= workbooks.Count; i++)
				{
					Microsoft.Office.Interop.Excel._Workbook book = workbooks[i];
					if (book != null)
					{
						if (!string.IsNullOrEmpty(book.FullName) && book.FullName.ToLower() == bookFullName.ToLower())
						{
							return book;
						}
						System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns 0 when the Workbooks collection is null.
		/// </summary>
		internal static int GetWorkbooksCount(Microsoft.Office.Interop.Excel._Application app)
		{
			int result = 0;

			using (var _ = new ComObjectDisposer(app.Workbooks, out Workbooks workbooks))
			if (workbooks != null)
			{
				result = workbooks.Count;
			}
			return result;
		}

		/// <summary>
		/// Returns false when either name is empty or when the full name equals the name, ignoring
		/// case. Otherwise it asks Workbooks.CanCheckOut, and any exception from that call gives
		/// false.
		/// </summary>
		internal static bool CanCheckOutWorkbook(Microsoft.Office.Interop.Excel._Application app, string bookName, string bookFullName)
		{
			bool result = false;

			if (string.IsNullOrEmpty(bookFullName) || string.IsNullOrEmpty(bookName))
			{
				return result;
			}

			if (bookFullName.ToLower() == bookName.ToLower())
			{
				return result;
			}

			using (var _ = new ComObjectDisposer(app.Workbooks, out Workbooks workbooks))
			if (workbooks != null)
			{
				try
				{
					result = workbooks.CanCheckOut(bookFullName);
				}
				catch { }
			}
			return result;
		}
		#endregion
	}
}
