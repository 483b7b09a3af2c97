// Stand-in for the add-in framework's module (ObroVik.MSO.ADXAddinModule): the component that ties
// an add-in to its Office host. The host calls ConnectToHost / Disconnect; the module raises its
// start-up and shut-down events, relays the host application's events to its Excel events components
// while it is connected, and passes SendMessage / PostMessage on to OnSendMessage.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.MSO
{
	public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
	public delegate void ADXError_EventHandler(ADXErrorEventArgs e);
	public delegate void ADXSendMessage_EventHandler(object sender, ADXSendMessageEventArgs e);
	public delegate void ADXRibbonBeforeLoad_EventHandler(object sender, ADXRibbonBeforeLoadEventArgs e);
	public delegate void ADXRibbonBeforeCreate_EventHandler(object sender, string ribbonId);
	public delegate void ADXRibbonLoaded_EventHandler(object sender, IRibbonUI ribbon);
	public delegate void ADXKeyDown_EventHandler(object sender, ADXKeyDownEventArgs e);
	public delegate void ADXUpdaterInstallationCancelled_EventHandler(object sender, ADXUpdateInstallationCancelledEventArgs e);
	public delegate void OfficeColorSchemeChanged_EventHandler(object sender, OfficeColorScheme theme);

	public class ADXAddinModule : Component, IRibbonUI
	{
		/// <summary>The module the host created last.</summary>
		public static ADXAddinModule CurrentInstance { get; private set; }

		Control messageWindow; // created on the UI thread at ConnectToHost
		/// <summary>The Excel events components of the module and of its panes (those made while it is the current module).</summary>
		internal readonly List<ADXExcelAppEvents> ExcelEvents = new List<ADXExcelAppEvents>();
		Action disconnectExcelEvents;

		public ADXAddinModule() { if (!(this is ADXExcelAddinModule)) CurrentInstance = this; }

		public object HostApplication { get; private set; }
		/// <summary>
		/// Stays 16 unless the host exposes a Version string; for "15.0" the part before the first
		/// dot sets it to 15.
		/// </summary>
		public int HostMajorVersion { get; set; } = 16;
		public IntPtr NativeWindowHandle { get; set; }
		public string AddinName { get; set; }
		public string Description { get; set; }
		public bool DisplayAlerts { get; set; }
		public bool HandleShortcuts { get; set; }
		public string Namespace { get; set; }
		public ADXOfficeHostApp SupportedApps { get; set; }
		public bool UnmanagedHooks { get; set; }
		public bool RegisterForAllUsers { get; set; }
		public string RegistryKey { get; set; }
		public ADXStartMode StartMode { get; set; }
		public OfficeColorScheme OfficeColorScheme { get; private set; }

		public event ADXEvents_EventHandler AddinInitialize, AddinStartupComplete, AddinBeginShutdown, AddinFinalize;
		public event ADXError_EventHandler OnError;
		public event ADXSendMessage_EventHandler OnSendMessage;
		public event ADXRibbonBeforeLoad_EventHandler OnRibbonBeforeLoad;
		public event ADXRibbonBeforeCreate_EventHandler OnRibbonBeforeCreate;
		public event ADXRibbonLoaded_EventHandler OnRibbonLoaded;
		public event ADXKeyDown_EventHandler OnKeyDown;
		public event ADXUpdaterInstallationCancelled_EventHandler OnUpdaterInstallationCancelled;
		public event OfficeColorSchemeChanged_EventHandler OfficeColorSchemeChanged;

		/// <summary>The container of the module's components (the designer's "components" field).</summary>
		public virtual IContainer GetContainer()
		{
			FieldInfo f = null;
			for (Type t = GetType(); f == null && t != null; t = t.BaseType)
				f = t.GetField("components", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (f == null) return null;
			if (f.GetValue(this) == null) f.SetValue(this, new Container());
			return (IContainer)f.GetValue(this);
		}

		/// <summary>The ribbon tabs of the module, for the host to walk.</summary>
		public IEnumerable<ADXRibbonTab> RibbonTabs
		{
			get
			{
				IContainer c = GetContainer();
				if (c == null) yield break;
				foreach (IComponent item in c.Components)
					if (item is ADXRibbonTab tab) yield return tab;
			}
		}

		/// <summary>The host loads the add-in: start-up events in the order Office raises them.</summary>
		public void ConnectToHost(object hostApplication)
		{
			HostApplication = hostApplication;
			int major;
			string version = HostProperty("Version") as string;
			if (version != null && int.TryParse(version.Split('.')[0], out major)) HostMajorVersion = major;
			object hwnd = HostProperty("Hwnd");
			if (hwnd != null) NativeWindowHandle = new IntPtr(Convert.ToInt64(hwnd));
			try { messageWindow = new Control(); IntPtr h = messageWindow.Handle; }
			catch (Exception) { messageWindow = null; } // no window system: messages are delivered at once
			try
			{
				AddinInitialize?.Invoke(this, EventArgs.Empty);
				OnRibbonBeforeCreate?.Invoke(this, "Microsoft.Excel.Workbook");
				OnRibbonBeforeLoad?.Invoke(this, new ADXRibbonBeforeLoadEventArgs(string.Empty));
				OnRibbonLoaded?.Invoke(this, this);
				AddinStartupComplete?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception ex) { if (!RaiseError(ex)) throw; }
			ConnectExcelEvents(hostApplication as Excel.AppEvents_Event);
		}

		/// <summary>Relays the host application's events to the Excel events components until the module disconnects.</summary>
		void ConnectExcelEvents(Excel.AppEvents_Event app)
		{
			if (app == null) return;
			On<Excel.AppEvents_NewWorkbookEventHandler>(h => app.NewWorkbook += h, h => app.NewWorkbook -= h, wb => Relay("NewWorkbook", wb));
			On<Excel.AppEvents_WorkbookOpenEventHandler>(h => app.WorkbookOpen += h, h => app.WorkbookOpen -= h, wb => Relay("WorkbookOpen", wb));
			On<Excel.AppEvents_WorkbookActivateEventHandler>(h => app.WorkbookActivate += h, h => app.WorkbookActivate -= h, wb => Relay("WorkbookActivate", wb));
			On<Excel.AppEvents_WorkbookDeactivateEventHandler>(h => app.WorkbookDeactivate += h, h => app.WorkbookDeactivate -= h, wb => Relay("WorkbookDeactivate", wb));
			On<Excel.AppEvents_WorkbookBeforeCloseEventHandler>(h => app.WorkbookBeforeClose += h, h => app.WorkbookBeforeClose -= h,
				(Excel.Workbook wb, ref bool cancel) => { var e = new ADXHostBeforeActionEventArgs(wb); Relay("WorkbookBeforeClose", e); cancel |= e.Cancel; });
			On<Excel.AppEvents_WorkbookBeforeSaveEventHandler>(h => app.WorkbookBeforeSave += h, h => app.WorkbookBeforeSave -= h,
				(Excel.Workbook wb, bool saveAsUI, ref bool cancel) => { var e = new ADXHostBeforeSaveEventArgs(wb); Relay("WorkbookBeforeSave", e); cancel |= e.Cancel; });
			On<Excel.AppEvents_WorkbookNewSheetEventHandler>(h => app.WorkbookNewSheet += h, h => app.WorkbookNewSheet -= h, (wb, sh) => Relay("WorkbookNewSheet", wb, sh));
			On<Excel.AppEvents_SheetActivateEventHandler>(h => app.SheetActivate += h, h => app.SheetActivate -= h, sh => Relay("SheetActivate", sh));
			On<Excel.AppEvents_SheetDeactivateEventHandler>(h => app.SheetDeactivate += h, h => app.SheetDeactivate -= h, sh => Relay("SheetDeactivate", sh));
			On<Excel.AppEvents_SheetSelectionChangeEventHandler>(h => app.SheetSelectionChange += h, h => app.SheetSelectionChange -= h, (sh, target) => Relay("SheetSelectionChange", sh, target));
			On<Excel.AppEvents_SheetChangeEventHandler>(h => app.SheetChange += h, h => app.SheetChange -= h, (sh, target) => Relay("SheetChange", sh, target));
			On<Excel.AppEvents_WindowActivateEventHandler>(h => app.WindowActivate += h, h => app.WindowActivate -= h, (wb, wn) => Relay("WindowActivate", wb, wn));
			On<Excel.AppEvents_WindowDeactivateEventHandler>(h => app.WindowDeactivate += h, h => app.WindowDeactivate -= h, (wb, wn) => Relay("WindowDeactivate", wb, wn));
		}

		void On<T>(Action<T> add, Action<T> remove, T handler) { add(handler); disconnectExcelEvents += () => remove(handler); }

		/// <summary>Raises the event on each Excel events component; an exception of a handler goes to OnError.</summary>
		void Relay(string eventName, params object[] args)
		{
			foreach (ADXExcelAppEvents events in ExcelEvents.ToArray())
				try { events.Raise(eventName, args); }
				catch (Exception ex) { if (!RaiseError(ex)) throw; }
		}

		object HostProperty(string name)
		{
			try { return HostApplication?.GetType().GetProperty(name)?.GetValue(HostApplication, null); }
			catch (Exception) { return null; }
		}

		/// <summary>The host unloads the add-in.</summary>
		public void Disconnect()
		{
			disconnectExcelEvents?.Invoke();
			disconnectExcelEvents = null;
			try
			{
				AddinBeginShutdown?.Invoke(this, EventArgs.Empty);
				AddinFinalize?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception ex) { if (!RaiseError(ex)) throw; }
			HostApplication = null;
		}

		/// <summary>Raises OnError; true when a handler took the error.</summary>
		public bool RaiseError(Exception ex)
		{
			if (OnError == null) return false;
			var e = new ADXErrorEventArgs(ex);
			OnError(e);
			return e.Handled;
		}

		public void RaiseKeyDown(ADXKeyDownEventArgs e) { OnKeyDown?.Invoke(this, e); }
		public void RaiseOfficeColorSchemeChanged(OfficeColorScheme theme) { OfficeColorScheme = theme; OfficeColorSchemeChanged?.Invoke(this, theme); }
		public void RaiseUpdaterInstallationCancelled(ADXUpdateInstallationCancelledEventArgs e) { OnUpdaterInstallationCancelled?.Invoke(this, e); }

		/// <summary>Delivers a message to OnSendMessage, on the add-in's UI thread when called from another thread.</summary>
		public void SendMessage(int message, IntPtr wParam, IntPtr lParam) { Deliver(message, wParam, lParam, false); }

		void Deliver(int message, IntPtr wParam, IntPtr lParam, bool post)
		{
			Action deliver = () => OnSendMessage?.Invoke(this, new ADXSendMessageEventArgs(message, wParam, lParam));
			// From another thread, SendMessage returns through BeginInvoke before the handler
			// runs, unlike Win32 SendMessage, which waits until the message is handled.
			if (messageWindow != null && messageWindow.IsHandleCreated && (post || messageWindow.InvokeRequired)) messageWindow.BeginInvoke(deliver);
			else deliver();
		}

		public void SendMessage(int message) { SendMessage(message, IntPtr.Zero, IntPtr.Zero); }

		/// <summary>Queues a message for OnSendMessage; it arrives when the UI thread pumps messages.</summary>
		public void PostMessage(int message, IntPtr wParam, IntPtr lParam) { Deliver(message, wParam, lParam, true); }

		public void PostMessage(int message) { PostMessage(message, IntPtr.Zero, IntPtr.Zero); }

		/// <summary>
		/// This does nothing in this stub, whereas Office's IRibbonUI.Invalidate makes the ribbon
		/// call the control callbacks again.
		/// </summary>
		void IRibbonUI.Invalidate() { }
		/// <summary>
		/// This does nothing in this stub, whereas Office's InvalidateControl makes the ribbon call
		/// that control's callbacks again.
		/// </summary>
		void IRibbonUI.InvalidateControl(string controlId) { }

		/// <summary>Additional modules of the add-in; the stand-in host loads none.</summary>
		public System.Collections.IList Modules { get; } = new System.Collections.ArrayList();

		/// <summary>The ribbon control with the given Id among the module's components.</summary>
		public ADXRibbonCustomControl FindRibbonControl(string id)
		{
			IContainer c = GetContainer();
			if (c != null)
				foreach (IComponent item in c.Components)
					if (item is ADXRibbonCustomControl control && control.Id == id) return control;
			return null;
		}

		// The update service: the stand-in install is not network-deployed and finds no update.
		public bool IsMSINetworkDeployed() { return false; }
		public bool IsMSIUpdatable() { return false; }
		public string CheckForMSIUpdates() { return string.Empty; }
		public string CheckForMSIUpdates(string url, string currentVersion, string minVersion, out ADXClickTwiceVersionInfo newVersionInfo) { newVersionInfo = null; return string.Empty; }
		public void SendDataToUpdater(System.Collections.Hashtable data, out object result) { result = null; }
		public void LaunchMSIUpdates(string url) { throw new InvalidOperationException("No update service: " + url); }
		public void LaunchMSIUpdates(string url, string tempPath, System.Net.IWebProxy proxy, bool silent, ADXMsiInstallerUILevels uiLevel, bool runAsAdministrator) { LaunchMSIUpdates(url); }
		public void LaunchAutomaticUpdate(string url, ADXClickTwiceVersionInfo versionInfo) { LaunchMSIUpdates(url); }
		public void DisableAutomaticUpdates() { }
		public void CreateProcess(string commandLine) { System.Diagnostics.Process.Start(commandLine); }

		public virtual void UninstallControls() { }
		public static void ADXRegister(Type t) { }
		public static void ADXUnregister(Type t) { }

		protected override void Dispose(bool disposing) { if (disposing) messageWindow?.Dispose(); base.Dispose(disposing); }
	}

	public class ADXClickTwiceVersionInfo { public string InstallationUrl { get; set; } public string Version { get; set; } }

	public class ADXErrorEventArgs : EventArgs
	{
		public ADXErrorEventArgs(Exception exception) { ADXError = exception; }
		public Exception ADXError { get; }
		public bool Handled { get; set; }
	}

	public class ADXSendMessageEventArgs : EventArgs
	{
		public ADXSendMessageEventArgs(int message, IntPtr wParam, IntPtr lParam) { Message = message; WParam = wParam; LParam = lParam; }
		public int Message { get; }
		public IntPtr WParam { get; }
		public IntPtr LParam { get; }
	}

	public class ADXRibbonBeforeLoadEventArgs : EventArgs
	{
		public ADXRibbonBeforeLoadEventArgs(string xml) { Xml = xml; }
		public string Xml { get; set; }
	}

	public class ADXKeyDownEventArgs : EventArgs
	{
		public ADXKeyDownEventArgs(int virtualKey, bool shift, bool ctrl, bool alt) { VirtualKey = virtualKey; Shift = shift; Ctrl = ctrl; Alt = alt; }
		public int VirtualKey { get; }
		public bool Shift { get; }
		public bool Ctrl { get; }
		public bool Alt { get; }
		public bool Handled { get; set; }
	}

	public class ADXUpdateInstallationCancelledEventArgs : EventArgs
	{
		public ADXUpdateInstallationCancelledEventArgs(ADXClickTwiceUpdateCancelledReasons reason) { Reason = reason; }
		public ADXClickTwiceUpdateCancelledReasons Reason { get; }
	}
}
