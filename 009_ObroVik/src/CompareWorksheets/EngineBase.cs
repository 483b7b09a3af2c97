using System;
using System.Windows.Forms;
using AdxHelper;

namespace CompareWorksheets
{
	/// <summary>
	/// What the three compare engines share: the manager, the MakeDiffs run of the session, a dispatcher for
	/// deferred calls and a window that takes the engine's posted messages.
	/// </summary>
	internal abstract class EngineBase : NativeWindow, IDisposable
	{
		AsyncDispatcher _asyncDispatcher;

		protected EngineBase(AddinManager manager)
		{
			Manager = manager;
		}

		internal AddinManager Manager { get; }

		internal MakeDiffsApp DiffApp { get; set; }

		internal AsyncDispatcher AsyncDispatcher => _asyncDispatcher ?? (_asyncDispatcher = new AsyncDispatcher());

		/// <summary>Ends the session: the MakeDiffs results are dropped.</summary>
		internal virtual void Reset()
		{
			DiffApp = null;
		}

		protected virtual void Disposing()
		{
			_asyncDispatcher?.Dispose();
			_asyncDispatcher = null;
		}

		public void Dispose()
		{
			Disposing();
		}
	}

	/// <summary>The review pane beside each compared sheet (ID "1" left, "2" right).</summary>
	internal interface ITaskPaneBase
	{
		string ID { get; }
		bool Visible { get; set; }
		bool Enabled { get; set; }
		/// <summary>True for the pane of the window the host shows, even before it is made visible.</summary>
		bool ActualPane { get; }
		PaneState State { get; set; }
		bool SwapPosition { get; set; }
		IntPtr ExcelWindowHandle { get; }
		Microsoft.Office.Interop.Excel.Window ExcelWindow { get; }
		System.Drawing.Rectangle ExcelWindowPosition { get; }
		ucTaskPane InnerControl { get; }
		void UpdateContainerControl(bool force);
		/// <summary>True while the pane's options menu is open.</summary>
		bool ContextMenuShown { get; set; }
		System.Drawing.Color BackColor { get; set; }
		void Activate();
	}
}
