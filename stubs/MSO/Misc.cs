// Stand-in for the rest of the add-in framework that the files name: the worksheet-function
// module (ADXExcelAddinModule), the message hook, the Office colour scheme and small event args.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObroVik.MSO
{
	public enum OfficeColorScheme { Colorful, DarkGray, White, Black }

	public class ADXCancelEventArgs : EventArgs { public bool Cancel { get; set; } }

	/// <summary>Module of worksheet functions (an Excel automation add-in).</summary>
	public class ADXExcelAddinModule : Component
	{
		public ADXExcelAddinModule() { }
		public object HostApplication { get; set; }
		public static void ADXExcelAddinRegister(Type t) { }
		public static void ADXExcelAddinUnregister(Type t) { }
	}

	/// <summary>Watches the host's mouse: raises AdxMouseHover, and AdxHintVisibleChanging with a boxed bool as sender.</summary>
	public class ADXMessageHook : Component
	{
		public event EventHandler AdxMouseHover, AdxHintVisibleChanging;
		public void RaiseMouseHover() { AdxMouseHover?.Invoke(this, EventArgs.Empty); }
		public void RaiseHintVisibleChanging(bool visible) { AdxHintVisibleChanging?.Invoke(visible, EventArgs.Empty); }
	}
}

namespace ObroVik.MSO.XL
{
	/// <summary>Excel host version numbers of the framework.</summary>
	public static class ExcelVersions { public const int Excel2013 = 15, Excel2016 = 16; }
}

namespace ObroVik.XL
{
	public class ADXBeforeTaskPaneInstanceCreateEventArgs : EventArgs
	{
		public ADXBeforeTaskPaneInstanceCreateEventArgs(ADXExcelTaskPanesCollectionItem item) { Item = item; }
		public ADXExcelTaskPanesCollectionItem Item { get; }
		public bool Cancel { get; set; }
	}

	public class ADXLeaveEventArgs : EventArgs { }

	/// <summary>The container that holds a task pane inside the host window.</summary>
	public class ADXContainerControlXL : UserControl
	{
		public Form Owner { get; set; }
		void BeginUpdate() { SuspendLayout(); }
		void CanvasChanged() { PerformLayout(); }
		void EndUpdate() { ResumeLayout(); }
	}
}
