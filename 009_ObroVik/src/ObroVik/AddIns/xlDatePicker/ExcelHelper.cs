/*
 * Wraps Excel COM access for the date picker. The callback methods hand the active cell, window,
 * pane or workbook to a delegate and then release those objects with Marshal.ReleaseComObject, so
 * callers must not keep them after the callback returns. Other helpers convert range geometry to
 * pixels or screen points, find the pane that shows a range, and locate the sheet's child window
 * handle. CellWrapper snapshots a cell's value, formula and number formats and writes them back.
 * GetDateFrom and GetDateTo shift dates around 28 Feb 1900 when the 1900 date system is in use.
 */
using System;
using System.Drawing;
using ObroVik.NativeMethods;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlDatePicker
{
	[ComVisible(false)]
	internal static class ExcelHelper
	{
		/// <summary>
		/// Lower bounds that GetDateFrom clamps to in the 1904 and 1900 date systems.
		/// </summary>
		private static DateTime first1904 = new DateTime(1904, 1, 1);
		private static DateTime first1900 = new DateTime(1900, 1, 1);

		#region -----------  core methods  ------------

		/// <summary>
		/// Nothing happens when there is no active cell; the range is released after the callback,
		/// and also when the callback is null.
		/// </summary>
		public static void GetActiveCell(this Excel._Application xlApp, Action<Excel.Range> getCell)
		{
			Excel.Range xlActiveCell = xlApp.ActiveCell;

			if (xlActiveCell != null)
			{
				if (getCell != null)
				{
					getCell(xlActiveCell);
				}

				Marshal.ReleaseComObject(xlActiveCell);
			}
		}

		/// <summary>
		/// Same as GetRangeBoundsInPoints but converts each value with PointsToPixels; it is not an
		/// extension method.
		/// </summary>
		public static void GetRangeBoundsInPixels(Excel.Range range, Action<float, float, float, float> getBounds)
		{
			if (range != null && getBounds != null)
			{
				getBounds(
					Convert.ToSingle(range.Left).PointsToPixels(),
					Convert.ToSingle(range.Top).PointsToPixels(),
					Convert.ToSingle(range.Width).PointsToPixels(),
					Convert.ToSingle(range.Height).PointsToPixels());
			}
		}

		public static void GetRangeBoundsInPoints(this Excel.Range range, Action<float, float, float, float> getBounds)
		{
			if (range != null && getBounds != null)
			{
				getBounds(
					Convert.ToSingle(range.Left),
					Convert.ToSingle(range.Top),
					Convert.ToSingle(range.Width),
					Convert.ToSingle(range.Height));
			}
		}

        /// <summary>
        /// Returns the first pane, counted from 1, whose VisibleRange intersects the range. If no
        /// pane matches it returns null, and if Panes is null it also returns null. If the window
        /// reports no panes it falls back to ActivePane. The returned pane is not released here, so
        /// the caller owns it.
        /// </summary>
        public static Excel.Pane GetPane(Excel._Application xlApp, Excel.Window window, Excel.Range range)
        {
            Excel.Pane result = null;

            Excel.Panes panes = window.Panes;

            if(panes != null)
            {
                if(panes.Count > 0)
                {
                    for(int i = 1; i <= panes.Count; i++)
                    {
                        Excel.Pane pane = panes[i];

                        if(pane != null)
                        {
                            Excel.Range pr = pane.VisibleRange;

                            if(pr != null)
                            {
                                Excel.Range ir = null;

                                try
                                {
                                    // Intersect can throw for ranges it cannot combine; the
                                    // failure is swallowed and treated as no intersection.
                                    ir = xlApp.Intersect(pr, range);
                                }
                                catch(Exception) { }

                                if(ir != null)
                                {
                                    result = pane;
                                    Marshal.ReleaseComObject(ir);
                                }
                            }

                            // The break comes before the release below, so the matching pane stays
                            // alive for the caller.
                            if(result != null)
                            {
                                break;
                            }

                            Marshal.ReleaseComObject(pane);
                        }
                    }
                }
                else
                {
                    result = window.ActivePane;
                }

                Marshal.ReleaseComObject(panes);
            }

            return result;
        }

		/// <summary>
		/// Passes the active window, the pane that shows the active cell (which may be null) and
		/// the active cell to the callback, then releases all three. The callback is skipped when
		/// there is no active window or active cell.
		/// </summary>
		public static void GetActiveContext(this Excel._Application xlApp, Action<Excel.Window, Excel.Pane, Excel.Range> getWindow)
		{
			if (getWindow != null)
			{
				Excel.Window win = xlApp.ActiveWindow;

				if (win != null)
				{
                    Excel.Pane pan = null;
					Excel.Range ran = win.ActiveCell;

					if (ran != null)
					{
						pan = GetPane(xlApp, win, ran);

						getWindow(win, pan, ran);
						Marshal.ReleaseComObject(ran);
					}

					if (pan != null)
					{
						Marshal.ReleaseComObject(pan);
					}

					Marshal.ReleaseComObject(win);
				}
			}
		}

		/// <summary>
		/// Compares captions by exact, case-sensitive string equality. The callback runs only for
		/// the first match, and that window is released right after the callback.
		/// </summary>
		public static void GetWindow(Excel._Application xlApp, string caption, Action<Excel.Window> getWindow)
		{
			if (xlApp != null && getWindow != null)
			{
				Excel.Windows windows = xlApp.Windows;
				if (windows != null)
				{
					if (windows.Count > 0)
					{
						bool found = false;
						Excel.Window win = null;

						for (int i = 1; i <= windows.Count; i++)
						{
							win = windows[i] as Excel.Window;

							if (win != null)
							{
								object o = win.Caption;
								if (o != null && o.ToString() == caption)
								{
									getWindow(win);
									found = true;
								}
								Marshal.ReleaseComObject(win);
							}

							if (found)
							{
								break;
							}
						}
					}

					Marshal.ReleaseComObject(windows);
				}
			}
		}

		public static bool HasComment(Excel.Range cell)
		{
			bool result = false;

			Excel.Comment c = cell.Comment;
			if (c != null)
			{
				result = true;
				Marshal.ReleaseComObject(c);
			}

			return result;
		}

		/// <summary>
		/// Returns the screen pixel position of the window's point (0,0), or Point.Empty when the
		/// window is null.
		/// </summary>
		public static Point GetScreenOffset(Excel.Window window)
		{
			if (window != null)
			{
				return new Point(window.PointsToScreenPixelsX(0), window.PointsToScreenPixelsY(0));
			}
			return Point.Empty;
		}

		public static Point GetScreenOffset(Excel.Pane pane)
		{
			return GetScreenOffset(pane, 0, 0);
		}

		public static Point GetScreenOffset(this Excel.Pane pane, int x, int y)
		{
			if (pane != null)
			{
				return new Point(pane.PointsToScreenPixelsX(x), pane.PointsToScreenPixelsY(y));
			}
			return Point.Empty;
		}

		public static void GetActiveWorkbook(this Excel._Application xlApp, Action<Excel.Workbook> getWorkbook)
		{
			if (xlApp != null)
			{
				Excel.Workbook wb = xlApp.ActiveWorkbook;
				if (wb != null)
				{
					getWorkbook(wb);
					Marshal.ReleaseComObject(wb);
				}
			}
		}

		/// <summary>
		/// For host version 15 and later, reads the window's own Hwnd through late-bound
		/// reflection; older versions use the application's Hwnd. It then searches that window for
		/// an "EXCEL7" child titled with the caption. If none is found it retries with the caption
		/// minus its extension, so "Book1.xlsx" becomes "Book1". It returns IntPtr.Zero when there
		/// is no handle, no caption or no match.
		/// </summary>
		public static IntPtr GetSheetWindowHandle(this Excel._Application xlApp, Excel.Window window, int hostVersion)
		{
			IntPtr hwnd = IntPtr.Zero;

			if (hostVersion >= 15)
			{
				hwnd = (IntPtr)(int)window.GetType().InvokeMember("Hwnd",
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty, null, window, null);
			}
			else
			{
				hwnd = (IntPtr)(xlApp as Excel.Application).Hwnd;
			}

			if (hwnd != System.IntPtr.Zero)
			{
				string s = window.Caption != null ? window.Caption.ToString() : null;

				if (!string.IsNullOrEmpty(s))
				{
					IntPtr sheetHandle = WinAPI.FindChildWindow(hwnd, s, "EXCEL7", true);
					if (sheetHandle == System.IntPtr.Zero)
					{
						sheetHandle = WinAPI.FindChildWindow(
							hwnd, Path.GetFileNameWithoutExtension(s), "EXCEL7", true);
					}
					return sheetHandle;
				}
				else
				{
					return IntPtr.Zero;
				}
			}
			else
			{
				return IntPtr.Zero;
			}
		}

		/// <summary>
		/// Calls CommandBarControls.Add with Temporary set to true, so the control is not saved
		/// with the command bar. It returns null if the bar has no Controls collection.
		/// </summary>
		public static Office.CommandBarControl AddCommandBarControl(
			Office.CommandBar cmdBar, Office.MsoControlType cType, object beforeID)
		{
			Office.CommandBarControl cmdBarControl = null;
			Office.CommandBarControls cmdBarControls = cmdBar.Controls;
			if (cmdBarControls != null)
			{
				cmdBarControl = (Office.CommandBarControl)cmdBarControls.Add(cType, Type.Missing, Type.Missing, beforeID, true);
				Marshal.ReleaseComObject(cmdBarControls);
			}
			return cmdBarControl;
		}
		#endregion

		#region -----------  public methods  -----------

		/// <summary>
		/// The range constructor records the value through CellValue.GetValue, the formula only
		/// when HasFormula is true, and both number formats. The value constructor sets only
		/// CellValue and NumberFormat, so SetValue then writes just those two.
		/// </summary>
		public class CellWrapper
		{
            public object NumberFormat { get; private set; }
            public object NumberFormatLocal { get; private set; }
            public object CellValue { get; private set; }
            public object Formula { get; private set; }

            public CellWrapper(Excel.Range cell)
            {
                CellValue = ObroVik.AddIns.XL.CellValue.GetValue(cell);

                try
                {
                    // HasFormula comes back as an object, so it is null-checked before the cast.
                    // Any failure is swallowed and leaves Formula null.
                    object hf = cell.HasFormula;
                    if(hf != null && (bool)hf)
                    {
                        Formula = cell.Formula;
                    }
                }
                catch(Exception) { }

                NumberFormat = cell.NumberFormat;
                NumberFormatLocal = cell.NumberFormatLocal;
            }

            public CellWrapper(object cellValue, object numberFormat)
            {
                CellValue = cellValue;
                NumberFormat = numberFormat;
            }

            /// <summary>
            /// Writes only properties that differ from the cell's current state, and a stored
            /// formula takes precedence over the value. The current value is read through a new
            /// CellWrapper, so both sides are compared in the same form. An exception silently
            /// stops the remaining writes.
            /// </summary>
            public void SetValue(Excel.Range cell)
            {
                if(cell != null)
                {
                    try
                    {
                        if(Formula != null)
                        {
                            if(!Object.Equals(cell.Formula, Formula))
                            {
                                cell.Formula = Formula;
                            }
                        }
                        else if(!Object.Equals(new CellWrapper(cell).CellValue, CellValue))
                        {
                            // Type.Missing leaves the RangeValueDataType argument at its default.
                            cell.set_Value(Type.Missing, CellValue);
                        }

                        if(NumberFormat != null && !Object.Equals(cell.NumberFormat, NumberFormat))
                        {
                            cell.NumberFormat = NumberFormat;
                        }

                        if(NumberFormatLocal != null && !Object.Equals(cell.NumberFormatLocal, NumberFormatLocal))
                        {
                            cell.NumberFormatLocal = NumberFormatLocal;
                        }
                    }
                    catch(Exception) { }
                }
            }
        }

		/// <summary>
		/// In the 1904 system, dates earlier than 1 Jan 1904 are clamped to that day. In the 1900
		/// system, dates before 28 Feb 1900 move one day forward, so 15 Feb 1900 becomes 16 Feb,
		/// and 31 Dec 1899 clamps to 1 Jan 1900. Dates on or after 28 Feb are returned unchanged.
		/// </summary>
		public static DateTime GetDateFrom(DateTime date, bool date1904)
		{
            if(date1904)
            {
                return date >= first1904 ? date : first1904;
            }
            else
            {
                DateTime d = new DateTime(1900, 2, 28);
                if(date < d)
                {
                    return date >= first1900 ? date.AddDays(1) : first1900;
                }
                return date;
            }
		}

        /// <summary>
        /// In the 1900 system, dates up to and including 28 Feb 1900 move one day back, so 16 Feb
        /// becomes 15 Feb, while 1 Mar 1900 is unchanged. In the 1904 system dates pass through as
        /// they are.
        /// </summary>
        public static DateTime GetDateTo(DateTime date, bool date1904)
        {
            if(!date1904)
            {
                DateTime d = new DateTime(1900, 2, 28);
                if(date > d)
                {
                    return date;
                }
                return date.AddDays(-1);
            }

            return date;
        }
        #endregion
    }
}
