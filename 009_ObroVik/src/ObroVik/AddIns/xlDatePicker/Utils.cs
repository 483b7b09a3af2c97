/*
 * Static helpers for the date picker: DPI scaling from a lazily cached system DPI, and a lazily
 * created UI Automation client that reads the focused Excel cell's screen rectangle. There is also
 * a settable culture that is applied to the thread around an action, plus distance, hit-testing,
 * key state, font metrics and an exception-to-default wrapper. The cached DPI, automation client
 * and culture are static and shared by all callers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

using ObroVik.NativeMethods;
using UIAutomationClient;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>
	/// Date Picker utils.
	/// </summary>
	internal static class Utils
	{
		#region  dpi

		/// <summary>
		/// Zero means the DPI has not been read yet; the first DPI access fetches it once.
		/// </summary>
		private static int dpi = 0;
		internal static int DPI
		{
			get
			{
				if (dpi == 0)
				{
					dpi = WinAPI.GetSystemDpi();
				}
				return dpi;
			}
		}
		/// <summary>
		/// Scales a 96-DPI size, so 24 becomes 36 at 144 DPI and 30 at 120 DPI. The overload below
		/// uses a caller-supplied DPI instead.
		/// </summary>
		internal static int GetDPISize(int source)
		{
			if (DPI == 96)
			{
				return source;
			}
			else
			{
				return (int)Math.Round(source * (DPI / 96.0f));
			}
		}
		internal static int GetDPISize(int source, int dpi)
		{
			if(dpi == 96)
			{
				return source;
			}
			else
			{
				return (int)Math.Round(source * (dpi / 96.0f));
			}
		}
		#endregion

		private static IUIAutomation uiAutomation = null;

		public static IUIAutomation UIAutomation
		{
			get
			{
				if (uiAutomation == null)
				{
					uiAutomation = new CUIAutomation();
				}
				return uiAutomation;
			}
			// Releases the previous COM object before replacing it. Assigning null makes the next
			// get create a fresh client.
			set
			{
				if (uiAutomation != null)
				{
					Marshal.ReleaseComObject(uiAutomation);
				}
				uiAutomation = value;
			}
		}
		/// <summary>
		/// Returns true only when an element was focused and the callback ran; the element is
		/// released afterwards.
		/// </summary>
		public static bool GetAutomationFocused(Action<IUIAutomationElement> getFocused)
		{
			bool result = false;

			if (UIAutomation != null)
			{
				IUIAutomationElement feed = UIAutomation.GetFocusedElement();
				if (feed != null)
				{
					if (getFocused != null)
					{
						getFocused(feed);
						result = true;
					}
					Marshal.ReleaseComObject(feed);
				}
			}

			return result;
		}

		/// <summary>
		/// Removes quotes and spaces from the focused element's name, so "A 1" becomes A1, and
		/// compares it case-insensitively with cellName. It returns Rectangle.Empty unless the
		/// element is a data item of item type "Cell" with a matching name.
		/// </summary>
		public static Rectangle GetAutomationCellRect(string cellName)
		{
			Rectangle result = Rectangle.Empty;

			GetAutomationFocused(f =>
			{
				string an = f.CurrentName.Replace("\"", String.Empty).Replace(" ", String.Empty);
				if (f.CurrentControlType == UIA_ControlTypeIds.UIA_DataItemControlTypeId
					&& f.CurrentItemType == "Cell" && String.Compare(an, cellName, true) == 0)
				{
					tagRECT br = f.CurrentBoundingRectangle;
					result = Rectangle.FromLTRB(br.left, br.top, br.right, br.bottom);
				}
			});

			return result;
		}

		#region culture
		/// <summary>
		/// Captured from whichever thread first initializes the class, unless it is later replaced
		/// through the setter.
		/// </summary>
		private static System.Globalization.CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
		public static CultureInfo CurrentCulture
		{
			get
			{
				return currentCulture;
			}
			set
			{
				currentCulture = value;
			}
		}
		#endregion

		public static double GetDistance(Point p1, Point p2)
		{
			return Math.Sqrt(
				(p2.X - p1.X) * (p2.X - p1.X) +
				(p2.Y - p1.Y) * (p2.Y - p1.Y));
		}

		/// <summary>
		/// Searches depth-first for the deepest visible child whose client area contains the screen
		/// point. It returns the parent when no child matches and null when the point is outside.
		/// The parent's own visibility is not checked.
		/// </summary>
		public static Control ControlFromPoint(Control parent, Point pt)
		{
			if (parent.ClientRectangle.Contains(parent.PointToClient(pt)))
			{
				if (parent.Controls.Count > 0)
				{
					foreach (Control c in parent.Controls)
					{
						if (c.Visible)
						{
							Control o = ControlFromPoint(c, pt);
							if (o != null)
							{
								return o;
							}
						}
					}
				}
				return parent;
			}
			return null;
		}

		public static bool IsKeyPressed(Keys key)
		{
			return (WinAPI.GetKeyState((int)key) & 128) > 0;
		}

		/// <summary>
		/// Upper-cases only the first character using the current culture and leaves the rest as
		/// is, so "monday" becomes "Monday" and "mAY" becomes "MAY".
		/// </summary>
		public static string ToTitleCase(string s)
		{
			if (!String.IsNullOrEmpty(s))
			{
				return (Char.ToUpper(s[0])).ToString() + s.Substring(1);
			}
			else
			{
				return s;
			}
		}


		/// <summary>
		/// Runs the action with the stored culture as the thread culture, then puts the previous
		/// culture back.
		/// </summary>
		public static void RunCurrentCultureAction(Action<CultureInfo> action)
		{
			CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CurrentCulture;
			action(CurrentCulture);
			Thread.CurrentThread.CurrentCulture = savedCulture;
		}

		#region font
		/// <summary>
		/// Converts the family's design-unit descent to pixels. For example, a 12 pt font at 96 DPI
		/// is 16 px per em, so a descent of 434 out of 2048 em units gives about 3.39 px.
		/// </summary>
		public static float GetDescent(Font font, float dpi)
		{
			FontFamily fontFamily = font.FontFamily;
			return fontFamily.GetCellDescent(font.Style)
				* (font.SizeInPoints * dpi / 72) / fontFamily.GetEmHeight(font.Style);
		}

		public static float GetAscent(Font font, float dpi)
		{
			FontFamily fontFamily = font.FontFamily;
			return fontFamily.GetCellAscent(font.Style)
				* (font.SizeInPoints * dpi / 72) / fontFamily.GetEmHeight(font.Style);
		}

		/// <summary>
		/// The factor is floored at 0.1, so a size of 10 with factor 0.05 becomes 1.
		/// </summary>
		public static float GetFontSize(float size, float dpiFactor)
		{
			return size * ((dpiFactor >= 0.1f) ? dpiFactor : 0.1f);
		}

		/// <summary>
		/// Keeps the prototype's family, style and unit and only scales the size.
		/// </summary>
		public static Font GetNewFont(Font prototype, float scaleFactor)
		{
			return new Font(
				prototype.FontFamily,
				GetFontSize(prototype.Size, scaleFactor), prototype.Style, prototype.Unit);
		}
		#endregion

		/// <summary>
		/// Returns the action's result, or resultOnError if the action throws any exception.
		/// </summary>
		public static TResult SafeAction<TResult, TValue>(
			TValue value, Func<TValue, TResult> action, TResult resultOnError)
		{
			TResult result = default(TResult);
			try
			{
				result = action(value);
			}
			catch(Exception) 
			{
				result = resultOnError;
			}
			return result;
		}
	}
}
