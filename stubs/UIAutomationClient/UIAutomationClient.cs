// Stand-in for Windows' UI Automation client (COM type library UIAutomationClient, UIAutomationCore.dll):
// the members the Date Picker calls. This machine has no UI Automation server, so no element has the
// automation focus: GetFocusedElement answers null, as UI Automation does when nothing is focused.
namespace UIAutomationClient
{
	public struct tagRECT { public int left, top, right, bottom; }

	public static class UIA_ControlTypeIds { public const int UIA_DataItemControlTypeId = 50029; }

	public interface IUIAutomationElement
	{
		string CurrentName { get; }
		int CurrentControlType { get; }
		string CurrentItemType { get; }
		tagRECT CurrentBoundingRectangle { get; }
	}

	public interface IUIAutomation { IUIAutomationElement GetFocusedElement(); }

	public class CUIAutomation : IUIAutomation
	{
		public IUIAutomationElement GetFocusedElement() { return null; }
	}
}
