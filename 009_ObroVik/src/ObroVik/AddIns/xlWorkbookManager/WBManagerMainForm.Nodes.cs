using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AdxHelper;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlWorkbookManager
{
	/// <summary>
	/// The pane's state and the helpers that map tree nodes to Excel's workbooks and sheets. A workbook node shows the
	/// workbook's name, followed by its status ("[ReadOnly]"...) when it has one; a sheet node shows the sheet's name,
	/// followed by " [Hidden]" or " [VeryHidden]" while the sheet is hidden.
	/// </summary>
	partial class WBManagerMainForm
	{
		// Node tags, compared by reference: a hidden sheet, a very hidden sheet, a workbook whose window is hidden.
		private static readonly object hidden = new object(), hiddenVery = new object(), wbHidden = new object();
		private static readonly string[] statuses = { "[Marked as Final]", "[ReadOnly]", "[Protected]" };
		private static readonly string[] hiddenSuffixes = { " [Hidden]", " [VeryHidden]" };

		private System.ComponentModel.IContainer components;
		internal ObroVik.AddIns.Templates.TaskPaneTemplate mainTemplate;
		private _Application excelApp;
		private adxRegistry reg = new adxRegistry();
		private AsyncDispatcher asyncDispatcher;
		private List<TableNode> searchNodes = new List<TableNode>();
		private ExportResults exportResults;
		private TableNode editNode;
		private ObroVik.AddIns.Styles.SpriteSet nodeImage;
		private Form parentForm;
		private Keys shortcutKeys;
		private string shortcutString;
		private string nameDeleteWorkbook;
		private bool dosort, sorting, maintenanceItemVisible, raiseFocusedChanged = true;
		internal bool closeExcelEvent;
		/// <summary>The floating form's way to post a call to the UI thread; without it the pane posts through its own dispatcher.</summary>
		internal Action<AsyncHandler, object, int> PostCallBack;

		internal WBManagerMainForm(_Application app)
		{
			excelApp = app;
			InitializeComponent();
			mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
			if (reg.edFind != null)
				comboBoxFind.Items.AddRange(reg.edFind);
			shortcutKeys = contextWorksheet.ShortcutKeys;
			shortcutString = new KeysConverter().ConvertToString(shortcutKeys);
		}

		internal _Application ExcelApp => excelApp;
		internal int DPI => DPIUtils.DPI;
		internal float DPIFactor => DPI / 96f;

		/// <summary>Rebuilds the tree (or adds the given workbook) once the current message is done.</summary>
		internal void GetAppContentsAsync(_Workbook wb = null)
		{
			AsyncHandler load = param => GetAppContents(param as _Workbook, false);
			if (PostCallBack != null)
				PostCallBack(load, wb, 0);
			else
				(asyncDispatcher ?? (asyncDispatcher = new AsyncDispatcher())).PostCallback(load, wb);
		}

		internal void TryUpdateContent()
		{
			if (isContentChanged())
				GetAppContentsAsync();
		}

		/// <summary>Follows Excel's workbook and sheet events while the pane is shown.</summary>
		internal void MainFormShow()
		{
			var app = excelApp as Microsoft.Office.Interop.Excel.Application;
			if (app != null)
			{
				MainFormHide();
				app.SheetActivate += onApplication_SheetActivate;
				app.WorkbookNewSheet += onApplication_WorkbookNewSheet;
				app.WorkbookDeactivate += onApplication_WorkbookDeactivate;
				app.WorkbookBeforeClose += onApplication_WorkbookBeforeClose;
				app.WorkbookActivate += onApplication_WorkbookActivate;
				app.WorkbookOpen += onApplication_WorkbookOpen;
			}
			var manager = AddinManager.Getinstance();
			if (manager != null)
			{
				manager.events.NewWorkbook += onApplication_NewWorkbook;
				manager.events.WorkbookAfterSave += onApplication_WorkbookAfterSave;
				manager.events.ProtectedViewWindowActivate += onApplication_ProtectedViewWindowActivate;
				manager.WorkbookClose += onApplication_WorkbookClose;
				manager.WorkbookRefresh += onApplication_WorkbookRefresh;
			}
		}

		internal void MainFormHide()
		{
			var app = excelApp as Microsoft.Office.Interop.Excel.Application;
			if (app != null)
			{
				app.SheetActivate -= onApplication_SheetActivate;
				app.WorkbookNewSheet -= onApplication_WorkbookNewSheet;
				app.WorkbookDeactivate -= onApplication_WorkbookDeactivate;
				app.WorkbookBeforeClose -= onApplication_WorkbookBeforeClose;
				app.WorkbookActivate -= onApplication_WorkbookActivate;
				app.WorkbookOpen -= onApplication_WorkbookOpen;
			}
			var manager = AddinManager.Getinstance();
			if (manager != null)
			{
				manager.events.NewWorkbook -= onApplication_NewWorkbook;
				manager.events.WorkbookAfterSave -= onApplication_WorkbookAfterSave;
				manager.events.ProtectedViewWindowActivate -= onApplication_ProtectedViewWindowActivate;
				manager.WorkbookClose -= onApplication_WorkbookClose;
				manager.WorkbookRefresh -= onApplication_WorkbookRefresh;
			}
		}

		/// <summary>Keeps the search history for the next session.</summary>
		internal void RegistrySave()
		{
			reg.edFind = comboBoxFind.Items.Select(i => i.ToString()).ToArray();
		}

		internal void ShownFocus()
		{
			tree.Focus();
		}

		private static string cutSuffix(string text, string[] suffixes, bool statusOnly)
		{
			text = text ?? string.Empty;
			foreach (string s in suffixes)
				if (text.EndsWith(statusOnly ? " " + s : s))
					return statusOnly ? s : text.Substring(0, text.Length - s.Length);
			return statusOnly ? null : text;
		}

		private string getSheetNameFromName(string caption) { return cutSuffix(caption, hiddenSuffixes, false); }

		private string getSheetNameFromNode(TableNode node) { return getSheetNameFromName(node.GetValue(0) as string); }

		private string getWorkbookNameFromNodeTitle(string title)
		{
			string status = cutSuffix(title, statuses, true);
			return status == null ? title : title.Substring(0, title.Length - status.Length - 1);
		}

		private string getWorkbookNameFromNode(TableNode node) { return getWorkbookNameFromNodeTitle(node.GetValue(0) as string); }

		private string getWorkbookStatusFromNode(TableNode node) { return cutSuffix(node.GetValue(0) as string, statuses, true); }

		/// <summary>Why the workbook's sheets can't be changed, or null when they can.</summary>
		private string getWorkbookStatusFromWorkbook(_Workbook wb)
		{
			if (wb == null)
				return null;
			if (wb.Final)
				return statuses[0];
			if (wb.ReadOnly)
				return statuses[1];
			return wb.ProtectStructure || wb.ProtectWindows ? statuses[2] : null;
		}

		private string getNodeTitleFromWorkbook(_Workbook wb)
		{
			string status = getWorkbookStatusFromWorkbook(wb);
			return status == null ? wb.Name : wb.Name + " " + status;
		}

		/// <summary>A workbook with a status, or one shown in protected view (Tag 1), is read-only here.</summary>
		private bool isReadonlyWorkbookNode(TableNode node)
		{
			return node != null && (node.Tag is int || getWorkbookStatusFromNode(node) != null);
		}

		/// <summary>The open workbook of a workbook node, or null when it is no longer open.</summary>
		private Workbook getWorkbookFromNode(TableNode node)
		{
			Workbooks workbooks = excelApp.Workbooks;
			try
			{
				return workbooks[getWorkbookNameFromNode(node)];
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				Marshal.ReleaseComObject(workbooks);
			}
		}

		/// <summary>Brings the workbook that a sheet went to forward and selects its node.</summary>
		private void wbSet(Workbook wb)
		{
			if (wb == null)
				return;
			try
			{
				ActivateWorkbook(wb);
				selectActiveWorkbookNode();
			}
			finally
			{
				Marshal.ReleaseComObject(wb);
			}
		}

		private void selectActiveWorkbookNode()
		{
			ExcelHelper.GetActiveContext(excelApp, (wb, sheet) =>
			{
				TableNode node = tree.FindNode(tableColumnContent, getNodeTitleFromWorkbook(wb));
				if (node == null)
					return;
				raiseFocusedChanged = false;
				try
				{
					tree.SelectedNodes = null;
					node.Selected = true;
					node.Focused = true;
				}
				finally
				{
					raiseFocusedChanged = true;
				}
			});
		}

		/// <summary>Drops the nodes of workbooks that are no longer open.</summary>
		private void checkOpenedWorkbooks()
		{
			for (int i = tree.Nodes.Count - 1; i >= 0; i--)
			{
				bool open = false;
				ExcelHelper.GetWorkbook(excelApp, getWorkbookNameFromNode(tree.Nodes[i]), wb => open = true);
				if (!open)
					tree.Nodes.Remove(tree.Nodes[i]);
			}
		}

		/// <summary>
		/// True when the tree no longer shows Excel's workbooks (those with a window) and their sheets, by name and in
		/// order.
		/// </summary>
		private bool isContentChanged()
		{
			int count = 0;
			Workbooks workbooks = excelApp.Workbooks;
			try
			{
				foreach (Workbook wb in workbooks)
				{
					if (wb.Windows.Count == 0)
						continue;
					TableNode node = tree.FindNode(tableColumnContent, getNodeTitleFromWorkbook(wb));
					Sheets sheets = wb.Sheets;
					if (node == null || node.Nodes.Count != sheets.Count)
						return true;
					for (int j = 1; j <= sheets.Count; j++)
					{
						object sheet = sheets[j];
						if ((string)sheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, sheet, null) != getSheetNameFromNode(node.Nodes[j - 1]))
							return true;
					}
					count++;
				}
			}
			finally
			{
				Marshal.ReleaseComObject(workbooks);
			}
			return count != tree.Nodes.Count;
		}
	}
}
