// Stand-in for Windows' UI Automation client (COM type library UIAutomationClient, UIAutomationCore.dll):
// the members the Date Picker and Cross Selection call. This machine has no UI Automation server and no native
// window tree: no element has the automation focus (GetFocusedElement answers null, as UI Automation does when
// nothing is focused) and no window handle has an element.
using System;

namespace UIAutomationClient
{
	public enum TreeScope { TreeScope_Element = 1, TreeScope_Children = 2, TreeScope_Descendants = 4 }

	public struct tagRECT { public int left, top, right, bottom; }

	public static class UIA_ControlTypeIds { public const int UIA_DataItemControlTypeId = 50029; }

	public static class UIA_PropertyIds { public const int UIA_LocalizedControlTypePropertyId = 30004, UIA_ClassNamePropertyId = 30012; }

	public interface IUIAutomationCondition { }

	public interface IUIAutomationElement
	{
		string CurrentName { get; }
		int CurrentControlType { get; }
		string CurrentItemType { get; }
		tagRECT CurrentBoundingRectangle { get; }
		IUIAutomationElement FindFirst(TreeScope scope, IUIAutomationCondition condition);
	}

	public interface IUIAutomationTreeWalker { IUIAutomationElement GetNextSiblingElement(IUIAutomationElement element); }

	public interface IUIAutomation { IUIAutomationElement GetFocusedElement(); }

	public class CUIAutomation : IUIAutomation
	{
		class Condition : IUIAutomationCondition { }
		class Walker : IUIAutomationTreeWalker { public IUIAutomationElement GetNextSiblingElement(IUIAutomationElement element) { return null; } }

		public IUIAutomationElement GetFocusedElement() { return null; }
		public IUIAutomationCondition CreateTrueCondition() { return new Condition(); }
		public IUIAutomationCondition CreatePropertyCondition(int propertyId, object value) { return new Condition(); }
		public IUIAutomationTreeWalker CreateTreeWalker(IUIAutomationCondition condition) { return new Walker(); }
		public IUIAutomationElement ElementFromHandle(IntPtr hwnd) { return null; }
	}
}
