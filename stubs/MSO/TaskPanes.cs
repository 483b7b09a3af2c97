// Stand-in for the add-in framework's Excel task panes (ObroVik.XL.ADXExcelTaskPane, its manager,
// collection items and events). A task pane is a Windows Forms form; its collection item creates
// one instance per host window and raises the pane's show/hide events when the host shows it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.XL
{
	public delegate void ADXBeforeTaskPaneShowEventHandler(object sender, ADXBeforeTaskPaneShowEventArgs e);
	public delegate void ADXAfterTaskPaneShowEventHandler(object sender, ADXAfterTaskPaneShowEventArgs e);
	public delegate void ADXAfterTaskPaneHideEventHandler(object sender, ADXAfterTaskPaneHideEventArgs e);
	public delegate void ADXBeforeCellEditEventHandler(object sender, ADXBeforeCellEditEventArgs e);
	public delegate void ADXAfterCellEditEventHandler(object sender, ADXAfterCellEditEventArgs e);
	public delegate void ADXPostMessageReceivedEventHandler(object sender, ADXPostMessageReceivedEventArgs e);
	public delegate void ADXCloseButtonClickEventHandler(object sender, ADXCloseButtonClickEventArgs e);
	public delegate void ADXKeyFilterEventHandler(object sender, ADXKeyFilterEventArgs e);

	public class ADXExcelTaskPane : Form
	{
		public delegate void ADXSplitterMoveEventHandler(object sender, ADXSplitterMoveEventArgs e);

		public class ADXSplitterMoveEventArgs : EventArgs
		{
			public ADXSplitterMoveEventArgs(int newRegionSize) { NewRegionSize = newRegionSize; }
			public int NewRegionSize { get; }
		}

		public ADXExcelTaskPane() { TopLevel = true; ShowInTaskbar = false; FormBorderStyle = FormBorderStyle.SizableToolWindow; }

		public ADXExcelTaskPanesCollectionItem Item { get; internal set; }
		public object ExcelAppObj { get; internal set; }
		public object WindowObj { get; internal set; }
		public ADXRegionState RegionState { get; set; } = ADXRegionState.Hidden;
		public ADXExcelTaskPanePosition Position { get { return Item?.Position ?? ADXExcelTaskPanePosition.Right; } }

		public event ADXBeforeTaskPaneShowEventHandler ADXBeforeTaskPaneShow;
		public event ADXAfterTaskPaneShowEventHandler ADXAfterTaskPaneShow;
		public event ADXAfterTaskPaneHideEventHandler ADXAfterTaskPaneHide;
		public event ADXBeforeCellEditEventHandler ADXBeforeCellEdit;
		public event ADXAfterCellEditEventHandler ADXAfterCellEdit;
		public event ADXPostMessageReceivedEventHandler ADXPostMessageReceived;
		public event ADXCloseButtonClickEventHandler ADXCloseButtonClick;
		public event ADXKeyFilterEventHandler ADXKeyFilter;
		public event ADXSplitterMoveEventHandler ADXSplitterMove;

		/// <summary>Queues a message to this pane's ADXPostMessageReceived.</summary>
		public void ADXPostMessage(IntPtr wParam, IntPtr lParam)
		{
			var e = new ADXPostMessageReceivedEventArgs(wParam, lParam);
			if (IsHandleCreated) BeginInvoke(new Action(() => ADXPostMessageReceived?.Invoke(this, e)));
			else ADXPostMessageReceived?.Invoke(this, e);
		}

		/// <summary>Shows the pane: BeforeShow may keep it hidden.</summary>
		public void ShowPane()
		{
			var before = new ADXBeforeTaskPaneShowEventArgs();
			ADXBeforeTaskPaneShow?.Invoke(this, before);
			if (!before.Visible) return;
			Show();
			RegionState = ADXRegionState.Visible;
			ADXAfterTaskPaneShow?.Invoke(this, new ADXAfterTaskPaneShowEventArgs());
		}

		public void HidePane()
		{
			Hide();
			RegionState = ADXRegionState.Hidden;
			ADXAfterTaskPaneHide?.Invoke(this, new ADXAfterTaskPaneHideEventArgs());
		}

		/// <summary>The host's pane close button.</summary>
		public void ClickCloseButton()
		{
			var e = new ADXCloseButtonClickEventArgs();
			ADXCloseButtonClick?.Invoke(this, e);
			if (e.CloseForm) HidePane();
		}

		public void RaiseCellEdit(bool before) { if (before) ADXBeforeCellEdit?.Invoke(this, new ADXBeforeCellEditEventArgs()); else ADXAfterCellEdit?.Invoke(this, new ADXAfterCellEditEventArgs()); }
		public void RaiseKeyFilter(ADXKeyFilterEventArgs e) { ADXKeyFilter?.Invoke(this, e); }
		public void RaiseSplitterMove(int newRegionSize) { ADXSplitterMove?.Invoke(this, new ADXSplitterMoveEventArgs(newRegionSize)); }
	}

	/// <summary>One task pane class of the add-in, and its instances (one per host window).</summary>
	public class ADXExcelTaskPanesCollectionItem : Component
	{
		readonly List<ADXExcelTaskPane> instances = new List<ADXExcelTaskPane>();

		public ADXExcelTaskPanesCollectionItem() { }
		public ADXExcelTaskPanesCollectionItem(IContainer container) { container?.Add(this); }

		public string TaskPaneClassName { get; set; }
		public Type TaskPaneType { get; set; }
		public ADXExcelTaskPanePosition Position { get; set; }
		public ADXExcelAllowedDropPositions AllowedDropPositions { get; set; }
		public ADXRegionBorderStyle RegionBorder { get; set; }
		public bool AlwaysInFront { get; set; }
		public bool CloseButton { get; set; }
		public bool Enabled { get; set; } = true;
		public bool IsDragDropAllowed { get; set; }
		public bool IsHiddenStateAllowed { get; set; }
		public bool RestoreFromMinimizedState { get; set; }
		public bool UseOfficeThemeForBackground { get; set; }
		public int SplitterSize { get; set; }
		public object Tag { get; set; }

		/// <summary>The instance of the active host window (the stand-in host has one window).</summary>
		public ADXExcelTaskPane TaskPaneInstance { get { return instances.Count > 0 ? instances[instances.Count - 1] : null; } }
		public IList<ADXExcelTaskPane> TaskPaneInstances { get { return instances.AsReadOnly(); } }

		/// <summary>Creates the pane for a host window.</summary>
		public ADXExcelTaskPane CreateTaskPaneInstance(object excelApp = null, object window = null)
		{
			Type t = TaskPaneType ?? Type.GetType(TaskPaneClassName, false);
			if (t == null)
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
					if ((t = a.GetType(TaskPaneClassName, false)) != null) break;
			var pane = (ADXExcelTaskPane)Activator.CreateInstance(t, true);
			pane.Item = this; pane.ExcelAppObj = excelApp; pane.WindowObj = window;
			instances.Add(pane);
			return pane;
		}

		/// <summary>Shows (creating it first) or hides the pane of the active window.</summary>
		public void ShowTaskPane(bool show = true)
		{
			if (show) { if (Enabled) (TaskPaneInstance ?? CreateTaskPaneInstance()).ShowPane(); }
			else TaskPaneInstance?.HidePane();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) { foreach (var p in instances) p.Dispose(); instances.Clear(); }
			base.Dispose(disposing);
		}
	}

	/// <summary>The task pane classes of an add-in module.</summary>
	public class ADXExcelTaskPanesManager : Component
	{
		public ADXExcelTaskPanesManager() { }
		public ADXExcelTaskPanesManager(IContainer container) { container?.Add(this); }
		public List<ADXExcelTaskPanesCollectionItem> Items { get; } = new List<ADXExcelTaskPanesCollectionItem>();
		public object AddinModule { get; set; }
		protected override void Dispose(bool disposing) { if (disposing) foreach (var i in Items) i.Dispose(); base.Dispose(disposing); }
	}

	public class ADXBeforeTaskPaneShowEventArgs : EventArgs { public bool Visible { get; set; } = true; }
	public class ADXAfterTaskPaneShowEventArgs : EventArgs { }
	public class ADXAfterTaskPaneHideEventArgs : EventArgs { }
	public class ADXBeforeCellEditEventArgs : EventArgs { public bool Cancel { get; set; } }
	public class ADXAfterCellEditEventArgs : EventArgs { }
	public class ADXCloseButtonClickEventArgs : EventArgs { public bool CloseForm { get; set; } = true; }

	public class ADXPostMessageReceivedEventArgs : EventArgs
	{
		public ADXPostMessageReceivedEventArgs(IntPtr wParam, IntPtr lParam) { WParam = wParam; LParam = lParam; }
		public IntPtr WParam { get; }
		public IntPtr LParam { get; }
	}

	public class ADXKeyFilterEventArgs : EventArgs
	{
		public ADXKeyFilterEventArgs(Keys keyCode) { KeyCode = keyCode; }
		public Keys KeyCode { get; }
		public bool Alt { get { return (Control.ModifierKeys & Keys.Alt) != 0; } }
		public ADXKeyFilterAction Action { get; set; }
	}
}
