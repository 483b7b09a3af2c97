// Stand-in for the add-in framework's Excel task panes (ObroVik.XL.ADXExcelTaskPane, its manager,
// collection items and events). A task pane is a Windows Forms form; its collection item creates
// one instance per host window and raises the pane's show/hide events when the host shows it.
// ADXForm is the framework's form base that the panes are cast to.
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

	public class ADXExcelTaskPane : ObroVik.Extensions.ADXForm
	{
		public delegate void ADXSplitterMoveEventHandler(object sender, ADXSplitterMoveEventArgs e);

		public class ADXSplitterMoveEventArgs : EventArgs
		{
			public ADXSplitterMoveEventArgs(Size newRegionSize) { NewRegionSize = newRegionSize; }
			public Size NewRegionSize { get; }
			public bool Cancel { get; set; }
		}

		public ADXExcelTaskPane() { TopLevel = true; ShowInTaskbar = false; FormBorderStyle = FormBorderStyle.SizableToolWindow; }

		public ADXExcelTaskPanesCollectionItem Item { get; internal set; }
		public object ExcelAppObj { get; internal set; }
		/// <summary>The host window the pane belongs to.</summary>
		protected internal IntPtr HostHandle { get; internal set; }
		public ADXRegionState RegionState { get; set; } = ADXRegionState.Hidden;
		/// <summary>The control that holds the pane in the host window (of GetContainerControlType()).</summary>
		public ADXContainerControlXL ContainerControl { get; private set; }
		public int DPI { get { return ScreenDpi; } }
		public float DPIFactor { get { return DPI / 96f; } }
		/// <summary>Whether the pane is the active window.</summary>
		public bool Active { get { return Form.ActiveForm == this; } }

		static int screenDpi;
		static int ScreenDpi
		{
			get
			{
				if (screenDpi == 0)
					try { using (var g = Graphics.FromHwnd(IntPtr.Zero)) screenDpi = (int)Math.Round(g.DpiX); }
					catch (Exception) { screenDpi = 96; }
				return screenDpi;
			}
		}

		protected virtual Type GetContainerControlType() { return typeof(ADXContainerControlXL); }
		protected virtual void OnADXBeforeDPIChanged() { }
		protected virtual void OnADXDPIChanged(int dpi, float dpiFactor) { }
		protected virtual void OnADXBeforeDrag() { }

		/// <summary>The host's DPI change.</summary>
		public void ChangeDPI(int dpi) { OnADXBeforeDPIChanged(); screenDpi = dpi; OnADXDPIChanged(dpi, DPIFactor); }
		/// <summary>The host starts dragging the pane.</summary>
		public void BeginDrag() { OnADXBeforeDrag(); }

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

		/// <summary>Shows the pane; an ADXBeforeTaskPaneShow handler that sets Visible to false keeps it hidden.</summary>
		public void ShowPane()
		{
			if (ContainerControl == null)
			{
				ContainerControl = (ADXContainerControlXL)Activator.CreateInstance(GetContainerControlType(), true);
				ContainerControl.Owner = this;
			}
			Show();
			ADXBeforeTaskPaneShow?.Invoke(this, new ADXBeforeTaskPaneShowEventArgs());
			if (!Visible) return;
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
		/// <summary>The host's splitter drag; true when the pane took the new size.</summary>
		public bool MoveSplitter(Size newRegionSize)
		{
			var e = new ADXSplitterMoveEventArgs(newRegionSize);
			ADXSplitterMove?.Invoke(this, e);
			if (!e.Cancel) Size = newRegionSize;
			return !e.Cancel;
		}
	}

	/// <summary>One task pane class of the add-in, and its instances (one per host window).</summary>
	public class ADXExcelTaskPanesCollectionItem : Component
	{
		readonly List<ADXExcelTaskPane> instances = new List<ADXExcelTaskPane>();

		public ADXExcelTaskPanesCollectionItem() { }
		public ADXExcelTaskPanesCollectionItem(IContainer container) { container?.Add(this); }

		public string TaskPaneClassName { get; set; }
		public ADXExcelTaskPanePosition Position { get; set; }
		public ADXExcelAllowedDropPositions AllowedDropPositions { get; set; }
		public ADXRegionBorderStyle RegionBorder { get; set; }
		public bool CloseButton { get; set; }
		public bool Enabled { get; set; } = true;
		public bool IsDragDropAllowed { get; set; }
		public bool IsHiddenStateAllowed { get; set; }
		public bool RestoreFromMinimizedState { get; set; }
		public bool UseOfficeThemeForBackground { get; set; }
		public int SplitterSize { get; set; }
		public ADXExcelSplitter Splitter { get; set; }
		public bool IsMinimizedStateAllowed { get; set; } = true;
		public object Tag { get; set; }

		/// <summary>The instance of the active host window (the stand-in host has one window).</summary>
		public ADXExcelTaskPane TaskPaneInstance { get { return instances.Count > 0 ? instances[instances.Count - 1] : null; } }
		public IList<ADXExcelTaskPane> TaskPaneInstances { get { return instances.AsReadOnly(); } }

		/// <summary>Creates the pane for a host window.</summary>
		public ADXExcelTaskPanesManager Manager { get; internal set; }

		/// <summary>Creates the pane for a host window, unless the manager's BeforeTaskPaneInstanceCreate cancels it.</summary>
		public ADXExcelTaskPane CreateTaskPaneInstance(object excelApp = null, IntPtr hostHandle = default(IntPtr))
		{
			var before = new ADXBeforeTaskPaneInstanceCreateEventArgs(this);
			Manager?.RaiseBeforeTaskPaneInstanceCreate(before);
			if (before.Cancel) return null;
			Type t = Type.GetType(TaskPaneClassName, false);
			if (t == null)
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
					if ((t = a.GetType(TaskPaneClassName, false)) != null) break;
			var pane = (ADXExcelTaskPane)Activator.CreateInstance(t, true);
			// The pane's host is the application and window of the connected module unless given.
			ObroVik.MSO.ADXAddinModule module = ObroVik.MSO.ADXAddinModule.CurrentInstance;
			pane.Item = this; pane.ExcelAppObj = excelApp ?? module?.HostApplication; pane.HostHandle = hostHandle != IntPtr.Zero ? hostHandle : module?.NativeWindowHandle ?? IntPtr.Zero;
			instances.Add(pane);
			return pane;
		}

		/// <summary>Shows (creating it first) or hides the pane of the active window.</summary>
		public void ShowTaskPane(bool show = true)
		{
			if (show) { if (Enabled) (TaskPaneInstance ?? CreateTaskPaneInstance())?.ShowPane(); }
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
		public ADXExcelTaskPanesManager() { Items = new ADXExcelTaskPanesCollection(this); }
		public ADXExcelTaskPanesManager(IContainer container) : this() { container?.Add(this); }
		public ADXExcelTaskPanesCollection Items { get; }
		public object AddinModule { get; set; }
		public event EventHandler<ADXBeforeTaskPaneInstanceCreateEventArgs> ADXBeforeTaskPaneInstanceCreate;
		internal void RaiseBeforeTaskPaneInstanceCreate(ADXBeforeTaskPaneInstanceCreateEventArgs e) { ADXBeforeTaskPaneInstanceCreate?.Invoke(this, e); }
		protected override void Dispose(bool disposing) { if (disposing) foreach (var i in Items) i.Dispose(); base.Dispose(disposing); }
	}

	public class ADXExcelTaskPanesCollection : System.Collections.ObjectModel.Collection<ADXExcelTaskPanesCollectionItem>
	{
		readonly ADXExcelTaskPanesManager owner;
		public ADXExcelTaskPanesCollection(ADXExcelTaskPanesManager owner) { this.owner = owner; }
		public ADXExcelTaskPanesCollectionItem Add() { var i = new ADXExcelTaskPanesCollectionItem(); Add(i); return i; }
		protected override void InsertItem(int index, ADXExcelTaskPanesCollectionItem item) { item.Manager = owner; base.InsertItem(index, item); }
	}

	public class ADXBeforeTaskPaneShowEventArgs : EventArgs { }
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
		public ADXKeyFilterEventArgs(Keys keyData) { KeyCode = keyData & Keys.KeyCode; Alt = (keyData & Keys.Alt) != 0; Control = (keyData & Keys.Control) != 0; Shift = (keyData & Keys.Shift) != 0; }
		public Keys KeyCode { get; }
		public bool Alt { get; }
		public bool Control { get; }
		public bool Shift { get; }
		public ADXKeyFilterAction Action { get; set; }
	}
}

namespace ObroVik.Extensions
{
	/// <summary>The framework's form that its task panes are.</summary>
	public class ADXForm : Form { }
}
