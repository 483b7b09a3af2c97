using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.XL;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The suite's one task pane manager: every tool gets its pane item here (by the pane's class), shows and hides
	/// it, and panes send each other notices (NotifyMessage, with a code in WParam).
	/// </summary>
	public class XlTaskPanesManager
	{
		/// <summary>Item tags a pane reads when it is about to show: asked from the ribbon, or to forget the host it was shown for.</summary>
		public static readonly object ShownFromRibbonTag = "ShownFromRibbon", RemoveShownForHostTag = "RemoveShownForHost";
		public const int NotifyMessage = 0x0400 + 0x0A01;

		static XlTaskPanesManager instance;
		/// <summary>Widths the user gave the panes with the splitter, by pane class.</summary>
		static readonly Dictionary<string, int> userWidths = new Dictionary<string, int>();
		public ADXExcelTaskPanesManager FormsManager { get; private set; }

		XlTaskPanesManager() { FormsManager = new ADXExcelTaskPanesManager(); FormsManager.AddinModule = MSO.ADXAddinModule.CurrentInstance; }

		public static XlTaskPanesManager GetInstance() { return instance ?? (instance = new XlTaskPanesManager()); }
		public static void Initialize() { GetInstance(); }

		/// <summary>The item of a pane class, made (and set up by init) on the first call.</summary>
		public static ADXExcelTaskPanesCollectionItem GetItem(Type paneType, Action<ADXExcelTaskPanesCollectionItem> init)
		{
			foreach (ADXExcelTaskPanesCollectionItem i in GetInstance().FormsManager.Items)
				if (i.TaskPaneClassName == paneType.FullName) return i;
			var item = GetInstance().FormsManager.Items.Add();
			item.TaskPaneClassName = paneType.FullName;
			if (init != null) init(item);
			return item;
		}

		/// <summary>Shows the pane (as asked from the ribbon) or hides it.</summary>
		public static void ShowTaskPane(ADXExcelTaskPanesCollectionItem item, bool show) { ShowTaskPane(item, show, null); }

		/// <summary>With panes: the panes shown together; the others of the manager are hidden.</summary>
		public static void ShowTaskPane(ADXExcelTaskPanesCollectionItem item, bool show, IList<ADXExcelTaskPanesCollectionItem> panes)
		{
			if (item == null) return;
			if (panes != null)
				foreach (ADXExcelTaskPanesCollectionItem other in GetInstance().FormsManager.Items)
					if (!panes.Contains(other)) other.ShowTaskPane(false);
			if (show) item.Tag = ShownFromRibbonTag;
			item.ShowTaskPane(show);
		}

		public static void HideAllPanes()
		{
			if (instance == null) return;
			foreach (ADXExcelTaskPanesCollectionItem item in instance.FormsManager.Items)
			{
				item.Tag = RemoveShownForHostTag;
				item.ShowTaskPane(false);
			}
		}

		/// <summary>Gives the pane the width the user last chose for its class (at least minWidth).</summary>
		public static void CheckTaskPaneUserSize(ADXExcelTaskPane pane, int minWidth)
		{
			int width;
			if (userWidths.TryGetValue(pane.GetType().FullName, out width)) pane.Width = Math.Max(width, minWidth);
			else if (pane.Width < minWidth) pane.Width = minWidth;
		}

		/// <summary>Remembers the width the user drags the pane to.</summary>
		public static void Common_on_ADXSplitterMove(ADXExcelTaskPane pane, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
		{
			if (!e.Cancel) userWidths[pane.GetType().FullName] = e.NewRegionSize.Width;
		}

		static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>Sends NotifyMessage to every other pane of the suite.</summary>
		public static void Notify(ADXExcelTaskPane sender, IntPtr wParam, IntPtr lParam)
		{
			if (instance == null) return;
			foreach (ADXExcelTaskPanesCollectionItem item in instance.FormsManager.Items)
				foreach (var pane in item.TaskPaneInstances)
					if (pane != sender && !pane.IsDisposed)
						wndProc.Invoke(pane, new object[] { Message.Create(pane.IsHandleCreated ? pane.Handle : IntPtr.Zero, NotifyMessage, wParam, lParam) });
		}

		public static void Dispose()
		{
			if (instance != null) instance.FormsManager.Dispose();
			instance = null;
		}
	}

	/// <summary>The container the suite's panes sit in; it lays out again the forms of a pane whose menu shows or hides.</summary>
	public class ExcelPaneContainer : ADXContainerControlXL
	{
		public void UpdateForms(IntPtr paneHandle)
		{
			foreach (Control c in Controls) c.PerformLayout();
			PerformLayout();
		}
	}
}
