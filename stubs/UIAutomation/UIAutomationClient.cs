// Stand-in for Windows UI Automation's client library (the UIAutomationClient COM interop): the called members only.
// There is no window tree to walk here, so no window handle has an element.
using System;

namespace UIAutomationClient
{
	public enum TreeScope { TreeScope_Element = 1, TreeScope_Children = 2, TreeScope_Descendants = 4 }

	public static class UIA_PropertyIds
	{
		public const int UIA_LocalizedControlTypePropertyId = 30004, UIA_ClassNamePropertyId = 30012;
	}

	public struct tagRECT { public int left, top, right, bottom; }

	public interface IUIAutomationCondition { }

	public interface IUIAutomationElement
	{
		IUIAutomationElement FindFirst(TreeScope scope, IUIAutomationCondition condition);
		tagRECT CurrentBoundingRectangle { get; }
		string CurrentName { get; }
	}

	public interface IUIAutomationTreeWalker { IUIAutomationElement GetNextSiblingElement(IUIAutomationElement element); }

	public class CUIAutomation
	{
		class Condition : IUIAutomationCondition { }
		class Walker : IUIAutomationTreeWalker { public IUIAutomationElement GetNextSiblingElement(IUIAutomationElement element) => null; }

		public IUIAutomationCondition CreateTrueCondition() => new Condition();
		public IUIAutomationCondition CreatePropertyCondition(int propertyId, object value) => new Condition();
		public IUIAutomationTreeWalker CreateTreeWalker(IUIAutomationCondition condition) => new Walker();
		public IUIAutomationElement ElementFromHandle(IntPtr hwnd) => null;
	}
}
