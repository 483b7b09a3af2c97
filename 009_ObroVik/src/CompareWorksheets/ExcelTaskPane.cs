using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
	/// <summary>
	/// The review pane beside a compared sheet: it holds the pane's controls (ucTaskPane) and tells
	/// the engine which Excel window it stands by. ExcelTaskPane1 is the left pane (ID "1"),
	/// ExcelTaskPane2 the right one (ID "2").
	/// </summary>
	public class ExcelTaskPaneBase : ADXExcelTaskPane, ITaskPaneBase
	{
		readonly ucTaskPane _inner;

		internal ExcelTaskPaneBase(string id)
		{
			ID = id;
			_inner = new ucTaskPane { Dock = DockStyle.Fill };
			Controls.Add(_inner);
		}

		public string ID { get; }
		public bool ActualPane => ExcelWindow != null && ExcelWindowHandle == HostHandle;
		PaneState ITaskPaneBase.State { get; set; }
		public bool SwapPosition { get; set; }
		public bool ContextMenuShown { get; set; }
		public IntPtr ExcelWindowHandle => ExcelWindow == null ? IntPtr.Zero : new IntPtr(ExcelWindow.Hwnd);
		public Excel.Window ExcelWindow => (ExcelAppObj as Excel._Application)?.ActiveWindow;
		/// <summary>Where the pane stands on the screen, beside its window.</summary>
		public Rectangle ExcelWindowPosition => Bounds;
		ucTaskPane ITaskPaneBase.InnerControl => _inner;

		public void UpdateContainerControl(bool force)
		{
			if (ContainerControl == null)
				return;
			if (force)
				ContainerControl.Refresh();
			else
				ContainerControl.Invalidate();
		}

		protected override Type GetContainerControlType() => typeof(MyContainerControlXL);
	}

	public class ExcelTaskPane1 : ExcelTaskPaneBase
	{
		public ExcelTaskPane1() : base("1") { }
	}

	public class ExcelTaskPane2 : ExcelTaskPaneBase
	{
		public ExcelTaskPane2() : base("2") { }
	}
}
