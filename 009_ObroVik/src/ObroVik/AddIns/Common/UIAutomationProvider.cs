using System;
using System.Drawing;

namespace ObroVik.AddIns.Common
{
	/// <summary>UI Automation control type ids (UIAutomationClient's values) of the suite's drawn elements.</summary>
	public enum UIAControlTypeIds
	{
		UIA_ButtonControlTypeId = 50000, UIA_ImageControlTypeId = 50006, UIA_TextControlTypeId = 50020,
		CalendarViewRow = 50026, Grid = 50028, UIA_PaneControlTypeId = 50033
	}

	public enum UIANavigateDirection
	{
		UIA_NavigateDirection_Parent, UIA_NavigateDirection_NextSibling, UIA_NavigateDirection_PreviousSibling,
		UIA_NavigateDirection_FirstChild, UIA_NavigateDirection_LastChild
	}

	/// <summary>UI Automation property ids an element answers.</summary>
	public static class TextPatternConsts
	{
		public const int UIA_RuntimeIdPropertyId = 30000, UIA_ControlTypePropertyId = 30003, UIA_NamePropertyId = 30005,
			UIA_AutomationIdPropertyId = 30011, UIA_IsControlElementPropertyId = 30016, UIA_IsContentElementPropertyId = 30017,
			UIA_NativeWindowHandlePropertyId = 30020;
	}

	/// <summary>What a drawn control tells UI Automation about itself.</summary>
	public interface IUIAutomationControl
	{
		object GetPropertyValue(int propId);
		UIAutomationProvider GetPatternProvider(int patternId);
		UIAutomationProvider Navigate(UIANavigateDirection direction);
		Rectangle GetScreenRect();
		UIAutomationProvider GetFocus();
		void SetFocus();
		UIAutomationProvider GetParent();
		IntPtr GetControlHandle();
		UIAutomationProvider GetElementFromPoint(int x, int y);
		int GetRuntimeId();
	}

	/// <summary>
	/// The UI Automation element of a drawn control: it answers for its control. The window hands it out on
	/// WM_GETOBJECT; without a UI Automation core (not on this platform) there is no provider to hand out.
	/// </summary>
	public class UIAutomationProvider
	{
		public IUIAutomationControl Control { get; private set; }

		public UIAutomationProvider(IUIAutomationControl control)
		{
			Control = control;
		}

		public IntPtr ReturnRawElementProvider(IntPtr wParam, IntPtr lParam)
		{
			return IntPtr.Zero;
		}
	}
}
