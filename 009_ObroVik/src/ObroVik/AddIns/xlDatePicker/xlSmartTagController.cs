/*
 * Shows a small smart tag beside the active Excel cell when checkValue accepts the cell and the
 * cell has no comment, and hides it when Excel changes in ways that would leave it misplaced. Two
 * inputs drive it: Excel application events (selection, sheet change, sheet and workbook
 * activation) and a message hook whose callback reads each message as a CWPSTRUCT. Most triggers
 * call ProcessActiveCell, which hides the tag and asks a DeferredTimer to run the synchronous
 * pass; that pass measures the cell, and TryShowToolTip clips, positions and shows the tag.
 * Enabled, a tracked in-cell editor and the one-shot PreventShow flag can each suppress a show,
 * and clicking the tag raises SmartTagClicked.
 */
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace ObroVik.AddIns.xlDatePicker
{
	internal class xlSmartTagController
	{
		private ADXAddinModule addinModule;

		private ADXExcelAppEvents xlEvents;

		/// <summary>
		/// Predicate that decides whether a cell gets a tag. When it is null, the synchronous pass
		/// only hides.
		/// </summary>
		private Func<Range, bool> checkValue;

		private string excel7Class = "EXCEL7";

		private string excelDescClass = "XLDESK";

		private string excelMainClass = "XLMAIN";

		/// <summary>
		/// Offset at 96 DPI from the cell's top-right corner, scaled by GetDPISize. At 96 DPI the
		/// tag's left edge is 3 pixels right of the cell, and its top is the cell top minus the tag
		/// height plus 6.
		/// </summary>
		private Point tagOffset = new Point(3, 6);

		/// <summary>
		/// Inset, at 96 DPI, of the point tested against the clip rectangle: the cell's top-left
		/// corner moved 4 pixels right and 4 pixels down.
		/// </summary>
		private int mOffset = 4;

		private _Application xlApp;

		private SmartTag smartTag;

		private CustomHook wndProcHook;

		/// <summary>
		/// Non-zero while an in-cell editor window is tracked; CheckEditorActive clears it once
		/// that window is no longer visible.
		/// </summary>
		private IntPtr excelEditorHandle = IntPtr.Zero;

		private bool enabled = true;

		/// <summary>
		/// Last activation state seen, so repeated activation messages with the same value do
		/// nothing.
		/// </summary>
		private bool activateApp;

		private IntPtr activeWindow = IntPtr.Zero;

		private DeferredTimer deferredTimer;

		/// <summary>
		/// Turning it on re-evaluates the active cell; turning it off hides the tag.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				if (enabled != value)
				{
					enabled = value;
					if (enabled)
					{
						ProcessActiveCell();
					}
					else
					{
						HideSmartTag();
					}
				}
			}
		}

		/// <summary>
		/// Re-evaluates the active cell only when the new window's class is XLMAIN; any other
		/// window hides the tag.
		/// </summary>
		public IntPtr ActiveWindow
		{
			get
			{
				return activeWindow;
			}
			set
			{
				if (activeWindow != value)
				{
					activeWindow = value;
					if (WinAPI.GetWindowClassName(activeWindow) == excelMainClass)
					{
						ProcessActiveCell();
					}
					else
					{
						HideSmartTag();
					}
				}
			}
		}

		/// <summary>
		/// One-shot flag consumed by the next synchronous ProcessActiveCell, which then neither
		/// shows nor hides the tag.
		/// </summary>
		public bool PreventShow { get; internal set; }

		public bool IsDisposing { get; private set; }

		/// <summary>
		/// Creates the tag on demand; its Disposed handler clears the field, so the next call
		/// builds a fresh one.
		/// </summary>
		private SmartTag GetSmartTag()
		{
			if (smartTag == null)
			{
				smartTag = new SmartTag();
				smartTag.Click += OnSmartTagClick;
				smartTag.Disposed += delegate
				{
					smartTag = null;
				};
			}
			return smartTag;
		}

		/// <summary>
		/// Maps three editor window classes to 1, 2 and 3, and anything else to 0; callers only
		/// test for a value above 0.
		/// </summary>
		private int GetEditorType(string editorClass)
		{
			switch (editorClass)
			{
			case "EXCEL6":
				return 1;
			case "EXCEL<":
				return 2;
			case "EXCEL=":
				return 3;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Lazily drops the editor handle once its window is hidden, so editing counts as active
		/// only while that window is visible.
		/// </summary>
		public bool CheckEditorActive()
		{
			if (excelEditorHandle != IntPtr.Zero && !WinAPI.IsWindowVisible(excelEditorHandle))
			{
				excelEditorHandle = IntPtr.Zero;
			}
			return excelEditorHandle != IntPtr.Zero;
		}

		public event EventHandler SmartTagClicked;

		public xlSmartTagController(IMainModule module, Func<Range, bool> checkValue)
		{
			adxUtils.WriteLine("@@@ 22887 xlSmartTagController");
			this.checkValue = checkValue;
			addinModule = module.Instance;
			xlEvents = module.GetEvents();
			xlApp = addinModule.HostApplication as _Application;
			xlEvents.SheetSelectionChange += OnSheetSelectionChange;
			xlEvents.WorkbookActivate += OnWorkbookActivate;
			xlEvents.SheetChange += OnSheetChange;
			xlEvents.SheetActivate += OnSheetActivate;
			wndProcHook = new CustomHook(4);
			wndProcHook.OnCallback += OnWndProcHookCallback;
			// The synchronous pass runs only through this timer's action, with 200 as its first
			// argument.
			deferredTimer = new DeferredTimer(200, this);
			deferredTimer.OnAction = delegate
			{
				ProcessActiveCell(false);
			};
		}

		public void Dispose()
		{
			adxUtils.WriteLine("@@@ 22887 begin xlSmartTagController.Dispose");
			// Set before teardown, then events are unhooked before the timer, hook and tag are
			// disposed.
			IsDisposing = true;
			xlEvents.WorkbookActivate -= OnWorkbookActivate;
			xlEvents.SheetActivate -= OnSheetActivate;
			xlEvents.SheetChange -= OnSheetChange;
			xlEvents.SheetSelectionChange -= OnSheetSelectionChange;
			if (deferredTimer != null)
			{
				deferredTimer.Dispose();
			}
			deferredTimer = null;
			if (wndProcHook != null)
			{
				wndProcHook.Dispose();
			}
			wndProcHook = null;
			if (smartTag != null)
			{
				smartTag.Dispose();
			}
			smartTag = null;
			adxUtils.WriteLine("@@@ 22887 end xlSmartTagController.Dispose");
		}

		/// <summary>
		/// Ignored while Enabled is false. It always returns 0 and never sets handled, so every
		/// message continues unchanged.
		/// </summary>
		private int OnWndProcHookCallback(IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (Enabled)
			{
				WinAPI.CWPSTRUCT cWPSTRUCT = (WinAPI.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(WinAPI.CWPSTRUCT));
				int message = cWPSTRUCT.message;
				switch (message)
				{
				case 70:
					if (smartTag != null)
					{
						WinAPI.WINDOWPOS wINDOWPOS = (WinAPI.WINDOWPOS)Marshal.PtrToStructure(cWPSTRUCT.lParam, typeof(WinAPI.WINDOWPOS));
						// flag2 tests bit 0x40 of the WINDOWPOS flags and flag3 tests bit 0x80.
						bool flag2 = ((uint)wINDOWPOS.flags & 0x40u) > 0;
						bool flag3 = ((uint)wINDOWPOS.flags & 0x80u) > 0;
						if (flag3 || flag2)
						{
							// With 0x80 set and the tag visible, it hides only when the message
							// window is the tag's parent or that parent's parent. With 0x40 set
							// and the tag hidden, it re-evaluates only for an XLDESK window.
							if (flag3 && smartTag.IsVisible())
							{
								if (!(smartTag.ParentHandle == cWPSTRUCT.hWnd) && !(WinAPI.GetParent(smartTag.ParentHandle) == cWPSTRUCT.hWnd))
								{
									break;
								}
								HideSmartTag();
							}
							else if (flag2 && !smartTag.IsVisible() && WinAPI.GetWindowClassName(cWPSTRUCT.hWnd) == excelDescClass)
							{
								ProcessActiveCell();
								smartTag.UpdateAlpha(true);
							}
						}
					}
					break;
				case 28:
					// A non-zero wParam counts as activation; OnActivateApp ignores repeats.
					OnActivateApp(cWPSTRUCT.wParam != IntPtr.Zero);
					break;
				case 6:
					if (cWPSTRUCT.wParam != IntPtr.Zero)
					{
						// Only a non-zero wParam records the window, and the ActiveWindow setter
						// then shows or hides.
						ActiveWindow = cWPSTRUCT.hWnd;
					}
					break;
				case 233:
					// Re-evaluates only when both parameters are non-zero, the window is a child
					// of the tag's parent, and no mouse button is held.
					if (cWPSTRUCT.wParam != IntPtr.Zero && cWPSTRUCT.lParam != IntPtr.Zero && smartTag != null && WinAPI.GetParent(cWPSTRUCT.hWnd) == smartTag.ParentHandle && Control.MouseButtons == MouseButtons.None)
					{
						ProcessActiveCell();
					}
					break;
				case 10:
					// Hides when this message arrives for the tag's owner window with a zero
					// wParam.
					if (cWPSTRUCT.wParam == IntPtr.Zero && smartTag != null && smartTag.IsVisible() && smartTag.OwnerHandle == cWPSTRUCT.hWnd)
					{
						HideSmartTag();
					}
					break;
				case 736:
					if (smartTag != null && cWPSTRUCT.hWnd == smartTag.ParentHandle)
					{
						HideSmartTag();
					}
					break;
				case 562:
					if (smartTag != null)
					{
						ProcessActiveCell();
					}
					break;
				case 3:
					// Keeps a visible tag attached to its cell when the owner or parent window
					// sends this message.
					if (smartTag != null && smartTag.IsVisible() && (cWPSTRUCT.hWnd == smartTag.OwnerHandle || cWPSTRUCT.hWnd == smartTag.ParentHandle))
					{
						smartTag.UpdatePosition();
					}
					break;
				case 5:
					if (smartTag != null && (cWPSTRUCT.hWnd == smartTag.OwnerHandle || cWPSTRUCT.hWnd == smartTag.ParentHandle))
					{
						// Re-runs placement with the stored Context, so it reuses the last cell
						// rectangle without calling checkValue again.
						TryShowToolTip(smartTag.Context);
					}
					break;
				case 32:
					if (smartTag != null && smartTag.IsVisible())
					{
						smartTag.UpdateAlpha(false);
					}
					break;
				case 276:
				case 277:
					if (smartTag != null)
					{
						// The low 16 bits of wParam are compared with 8. A match re-evaluates when
						// the tag is hidden; any other value hides a visible tag for an EXCEL7
						// window.
						if ((cWPSTRUCT.wParam.ToInt64() & 0xFFFFL) == 8)
						{
							if (!smartTag.IsVisible())
							{
								ProcessActiveCell();
							}
						}
						else if (smartTag.IsVisible() && WinAPI.GetWindowClassName(cWPSTRUCT.hWnd) == excel7Class)
						{
							HideSmartTag();
						}
					}
					break;
				case 7:
					// Tracks an editor only when none is tracked, the window's class is one of the
					// three editor classes, and wParam names an EXCEL7 window. It then records the
					// EXCEL6 child of the parent, after which ProcessActiveCell returns early
					// until that window hides.
					if (excelEditorHandle == IntPtr.Zero)
					{
						string windowClassName = WinAPI.GetWindowClassName(cWPSTRUCT.hWnd);
						int editorType = GetEditorType(windowClassName);
						if (WinAPI.GetWindowClassName(cWPSTRUCT.wParam) == "EXCEL7" && editorType > 0)
						{
							excelEditorHandle = WinAPI.FindChildWindow(WinAPI.GetParent(cWPSTRUCT.hWnd), string.Empty, "EXCEL6", true);
							HideSmartTag();
						}
					}
					break;
				}
			}
			return 0;
		}

		private void OnActivateApp(bool value)
		{
			if (activateApp != value)
			{
				activateApp = value;
				if (!activateApp)
				{
					HideSmartTag();
				}
				else
				{
					ProcessActiveCell();
				}
			}
		}

		private void OnSheetSelectionChange(object sender, object sheet, object range)
		{
			ProcessActiveCell();
			if (smartTag != null)
			{
				smartTag.UpdateAlpha(true);
			}
		}

		private void OnSheetChange(object sender, object sheet, object range)
		{
			ProcessActiveCell();
		}

		private void OnSheetActivate(object sender, object hostObj)
		{
			ProcessActiveCell();
			if (smartTag != null)
			{
				smartTag.UpdateAlpha(true);
			}
		}

		private void OnWorkbookActivate(object sender, object hostObj)
		{
			ProcessActiveCell();
			if (smartTag != null)
			{
				smartTag.UpdateAlpha(true);
			}
		}

		private void OnSmartTagClick(object sender, EventArgs e)
		{
			if (this.SmartTagClicked != null)
			{
				this.SmartTagClicked(sender, null);
			}
		}

		/// <summary>
		/// With async true it hides at once and defers the real work to the timer. The timer calls
		/// it with false, which measures the active cell and either shows the tag or hides it.
		/// </summary>
		internal void ProcessActiveCell(bool async = true)
		{
			if (!Enabled || CheckEditorActive())
			{
				return;
			}
			if (async)
			{
				HideSmartTag();
				deferredTimer.DoAction();
				return;
			}
			bool isShow = false;
			if (PreventShow)
			{
				PreventShow = false;
			}
			else
			{
				if (checkValue != null)
				{
					// isShow is set once the cell passes the check, even if the geometry steps
					// below then decline to show, and in that case the tag is not hidden.
					ExcelHelper.GetActiveContext(xlApp, delegate(Window window, Pane pane, Range cell)
					{
						if (checkValue(cell) && !ExcelHelper.HasComment(cell))
						{
							isShow = true;
							ExcelHelper.GetRangeBoundsInPoints(cell, delegate(float left, float top, float width, float height)
							{
								IntPtr sheetWindowHandle = ExcelHelper.GetSheetWindowHandle(xlApp, window, addinModule.HostMajorVersion);
								if (sheetWindowHandle != IntPtr.Zero && WinAPI.IsWindowVisible(WinAPI.GetParent(sheetWindowHandle)))
								{
									IntPtr ancestor = WinAPI.GetAncestor(sheetWindowHandle, WinAPI.GetAncestorFlags.GetRoot);
									// Placement goes ahead only when the sheet's root window is
									// the active window.
									if (ancestor == WinAPI.GetActiveWindow())
									{
										DPIAwareAPI.SetThreadDPIContext(ancestor);
										Rectangle cellRect = Rectangle.Empty;
										// Zoom is a percentage, so for example 125 becomes 1.25.
										float num = Convert.ToSingle((double)window.Zoom / 100.0);
										int dpiForWindow = DPIAwareAPI.GetDpiForWindow(ancestor);
										// For major version 16 and above, when the window's DPI
										// differs from the system DPI, the rectangle comes from UI
										// Automation using the address without dollar signs
										// ("$B$3" becomes "B3"). Otherwise it is built from the
										// pane's screen offset and the zoomed point size converted
										// at the window's DPI.
										if (addinModule.HostMajorVersion >= 16 && dpiForWindow != DPIAwareAPI.GetDpiForSystem())
										{
											cellRect = Utils.GetAutomationCellRect(cell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Replace("$", string.Empty));
										}
										else
										{
											Point screenOffset = ExcelHelper.GetScreenOffset(pane, (int)Math.Round(left), (int)Math.Round(top));
											cellRect = Rectangle.Round(new RectangleF((float)screenOffset.X, (float)screenOffset.Y, (width * num).PointsToPixels(dpiForWindow), (height * num).PointsToPixels(dpiForWindow)));
										}
										SmartTagContext context = new SmartTagContext(sheetWindowHandle, cell.get_AddressLocal(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing), cellRect, num);
										TryShowToolTip(context);
									}
								}
							});
						}
					});
				}
				if (!isShow)
				{
					HideSmartTag();
				}
			}
		}

		/// <summary>
		/// The clip rectangle is the sheet's client area shrunk on each side by 20 times the zoom,
		/// DPI-scaled, then intersected with the host's client area. At zoom 1 and 144 DPI the
		/// inset is round(20 × 1.5) = 30 pixels.
		/// </summary>
		private void TryShowToolTip(SmartTagContext context)
		{
			WinAPI.WINDOWINFO pwi;
			WinAPI.GetWindowInfo(context.SheetWindow, out pwi);
			Rectangle rectangle = pwi.rcClient.ToRectangle();
			int dPISize = context.GetDPISize((int)Math.Round(20f * context.Zoom));
			rectangle.Inflate(-dPISize, -dPISize);
			WinAPI.GetWindowInfo(context.HostWindow, out pwi);
			rectangle.Intersect(pwi.rcClient.ToRectangle());
			GetSmartTag();
			if (smartTag != null)
			{
				int dPISize2 = context.GetDPISize(SmartTag.SideSize);
				smartTag.Size = new Size(dPISize2, dPISize2);
				Rectangle cellRect = context.CellRect;
				Point point = new Point(context.GetDPISize(tagOffset.X), context.GetDPISize(tagOffset.Y));
				Rectangle targetRect = new Rectangle(new Point(cellRect.Left + cellRect.Width + point.X, cellRect.Top - smartTag.Height + point.Y), smartTag.Size);
				int dPISize3 = context.GetDPISize(mOffset);
				// The tag is placed only when the inset top-left point of the cell lies inside the
				// clip rectangle; otherwise it is hidden.
				if (rectangle.Contains(new Point(cellRect.Left + dPISize3, cellRect.Top + dPISize3)))
				{
					smartTag.Init(context);
					smartTag.Location = AdjustLocation(rectangle, targetRect, cellRect, point).Location;
					// The tag is shown only if the window under its new location is the sheet
					// window; a tag that is already visible is just moved.
					if (WinAPI.GetWindowFromPoint(smartTag.Location.X, smartTag.Location.Y) == context.SheetWindow && !smartTag.Visible)
					{
						smartTag.Show(context);
					}
				}
				else
				{
					HideSmartTag();
				}
			}
		}

		/// <summary>
		/// Clamps the tag inside the clip's right and top edges, then flips it to the cell's left
		/// side if it would overlap the cell. For example, with Right 1000, width 16, offset 3 and
		/// X 990, the test 1009 ≥ 1000 gives X = 981.
		/// </summary>
		private Rectangle AdjustLocation(Rectangle clipRect, Rectangle targetRect, Rectangle cellRect, Point offset)
		{
			Point location = targetRect.Location;
			if (clipRect.Right <= location.X + smartTag.Width + offset.X)
			{
				location.X = clipRect.Right - (smartTag.Width + offset.X);
			}
			if (clipRect.Top >= location.Y - offset.Y)
			{
				location.Y = clipRect.Y + offset.Y;
			}
			Rectangle result = new Rectangle(location, targetRect.Size);
			if (result.IntersectsWith(cellRect))
			{
				result.Location = new Point(cellRect.Left - targetRect.Width - offset.X, result.Top);
			}
			return result;
		}

		internal void HideSmartTag()
		{
			if (smartTag != null && smartTag.Visible)
			{
				smartTag.Hide();
			}
		}
	}
	/// <summary>
	/// Snapshot of the cell the tag belongs to: the sheet window, its root window and that root's
	/// DPI, the address, the screen rectangle and the zoom factor.
	/// </summary>
	[ComVisible(false)]
	public class SmartTagContext
	{
		public IntPtr SheetWindow { get; private set; }

		public IntPtr HostWindow { get; private set; }

		public string CellAddress { get; private set; }

		public Rectangle CellRect { get; set; }

		public int DPI { get; private set; }

		public float Zoom { get; private set; }

		public SmartTagContext(IntPtr hSheet, string address, Rectangle cellRect, float zoom = 1f)
		{
			SheetWindow = hSheet;
			Zoom = zoom;
			HostWindow = WinAPI.GetAncestor(hSheet, WinAPI.GetAncestorFlags.GetRoot);
			DPI = DPIAwareAPI.GetDpiForWindow(HostWindow);
			CellAddress = address;
			CellRect = cellRect;
		}

		/// <summary>
		/// Scales a 96-DPI size to this context's DPI; at 120 DPI, 16 becomes round(16 × 1.25) =
		/// 20.
		/// </summary>
		public int GetDPISize(int source)
		{
			if (DPI == 96)
			{
				return source;
			}
			return (int)Math.Round((float)source * ((float)DPI / 96f));
		}
	}
}
