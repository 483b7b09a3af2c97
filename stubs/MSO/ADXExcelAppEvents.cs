// Stand-in for the add-in framework's Excel application events component (ObroVik.MSO.ADXExcelAppEvents).
// It belongs to the module that is current when it is made; the module relays the host application's
// events to it (Raise(name, args)) while connected; nothing is raised while Enabled is false.
using System;
using System.ComponentModel;
using System.Reflection;

namespace ObroVik.MSO
{
	public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
	public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);
	public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);
	public delegate void ADXHostBeforeSave_EventHandler(object sender, ADXHostBeforeSaveEventArgs e);
	public delegate void ADXExcelSheet_EventHandler(object sender, object sheet, object range);
	public delegate void ADXExcelWorkbook_EventHandler(object sender, object workbook, object sheet);
	public delegate void ADXExcelWorkbookAfterSave_EventHandler(object sender, object workbook, bool success);
	public delegate void ADXExcelProtectedViewWindowActivate_EventHandler(object sender, object protectedViewWindow);
	public delegate void ADXExcelProtectedViewWindowDeactivate_EventHandler(object sender, object protectedViewWindow);
	public delegate void ADXExcelProtectedViewWindowBeforeClose_EventHandler(object sender, ADXExcelProtectedViewWindowBeforeCloseEventArgs e);

	/// <summary>The base of the framework's host events components: nothing is raised while Enabled is false.</summary>
	public class ADXBaseAppEvents : Component
	{
		public bool Enabled { get; set; } = true;
	}

	public class ADXExcelAppEvents : ADXBaseAppEvents
	{
		readonly ADXAddinModule module;

		public ADXExcelAppEvents() { (module = ADXAddinModule.CurrentInstance)?.ExcelEvents.Add(this); }
		public ADXExcelAppEvents(IContainer container) : this() { container?.Add(this); }

		public event ADXHostActiveObject_EventHandler NewWorkbook, WorkbookOpen, WorkbookActivate, WorkbookDeactivate, SheetActivate, SheetDeactivate;
		/// <summary>
		/// WindowResize, WorkbookAfterSave and the protected-view events are declared, but the
		/// module relays none of them, so their handlers run only when something calls Raise with
		/// that name.
		/// </summary>
		public event ADXHostWindow_EventHandler WindowActivate, WindowDeactivate, WindowResize;
		public event ADXHostBeforeAction_EventHandler WorkbookBeforeClose;
		public event ADXHostBeforeSave_EventHandler WorkbookBeforeSave;
		public event ADXExcelSheet_EventHandler SheetSelectionChange, SheetChange;
		public event ADXExcelWorkbook_EventHandler WorkbookNewSheet;
		public event ADXExcelWorkbookAfterSave_EventHandler WorkbookAfterSave;
		public event ADXExcelProtectedViewWindowActivate_EventHandler ProtectedViewWindowActivate;
		public event ADXExcelProtectedViewWindowDeactivate_EventHandler ProtectedViewWindowDeactivate;
		public event ADXExcelProtectedViewWindowBeforeClose_EventHandler ProtectedViewWindowBeforeClose;

		/// <summary>The host raises the named event with its arguments after the sender.</summary>
		public void Raise(string eventName, params object[] args)
		{
			if (!Enabled) return;
			var field = typeof(ADXExcelAppEvents).GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
			if (field == null) throw new ArgumentException("No such event: " + eventName, nameof(eventName));
			var handler = field.GetValue(this) as Delegate;
			if (handler == null) return;
			var all = new object[args.Length + 1];
			all[0] = this;
			args.CopyTo(all, 1);
			try { handler.DynamicInvoke(all); }
			catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
		}

		protected override void Dispose(bool disposing) { if (disposing) module?.ExcelEvents.Remove(this); base.Dispose(disposing); }
	}

	public class ADXHostBeforeActionEventArgs : EventArgs
	{
		public ADXHostBeforeActionEventArgs(object hostObject) { HostObject = hostObject; }
		public object HostObject { get; }
		public bool Cancel { get; set; }
	}

	public class ADXHostBeforeSaveEventArgs : ADXHostBeforeActionEventArgs
	{
		public ADXHostBeforeSaveEventArgs(object hostObject) : base(hostObject) { }
	}

	public class ADXExcelProtectedViewWindowBeforeCloseEventArgs : EventArgs
	{
		public ADXExcelProtectedViewWindowBeforeCloseEventArgs(object window, int reason) { ProtectedViewWindow = window; Reason = reason; }
		public object ProtectedViewWindow { get; }
		public int Reason { get; }
		public bool Cancel { get; set; }
	}
}
