using System;
using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.FindAndReplace
{
	/// <summary>
	/// The find and replace panel: the books and sheets to search (Search in), the options, and
	/// the results with the replace box. The floating FindForm and the FindTaskPane hold it.
	/// </summary>
	public partial class FindPanel : UserControl
	{
		private IContainer components;
		private AdxHelper.AsyncDispatcher asyncDispatcher;
		internal Logic FindLogic = new Logic();
		private TableNode bookNode;
		private TableNode sheetNode;
		private string book = string.Empty;
		private string sheet = string.Empty;
		private bool isSelectionChangeProcess;
		private bool selectRangeButtonClicked;
		private bool searchInTreeEvent;
		private bool valueIsChecked = true;
		private bool formulaIsChecked;
		private bool commentIsChecked;
		private bool hyperlinkIsChecked;

		internal int DPI { get; set; } = 96;
		internal float DPIFactor { get { return DPI / 96f; } }

		public FindPanel()
		{
			InitializeComponent();
			FindLogic.OnInvalidSelect += onFindLogic_OnInvalidSelect;
			FindLogic.OnResultsChanged += onFindLogic_OnResultsChanged;
			Excel.AppEvents_Event app = adxExcelUtils.Application == null ? null : adxExcelUtils.Application.excelApp as Excel.AppEvents_Event;
			if (app == null)
				return;
			app.WindowActivate += onExcel_WindowActivate;
			app.WindowDeactivate += onExcel_WindowDeactivate;
			app.SheetActivate += onExcel_SheetActivate;
			app.SheetSelectionChange += onExcel_SheetSelectionChange;
			app.WorkbookOpen += onExcel_WorkbookOpen;
			app.WorkbookActivate += onExcel_WorkbookActivate;
			app.WorkbookNewSheet += onExcel_WorkbookNewSheet;
			Disposed += (s, e) =>
			{
				app.WindowActivate -= onExcel_WindowActivate;
				app.WindowDeactivate -= onExcel_WindowDeactivate;
				app.SheetActivate -= onExcel_SheetActivate;
				app.SheetSelectionChange -= onExcel_SheetSelectionChange;
				app.WorkbookOpen -= onExcel_WorkbookOpen;
				app.WorkbookActivate -= onExcel_WorkbookActivate;
				app.WorkbookNewSheet -= onExcel_WorkbookNewSheet;
			};
		}

		/// <summary>Turns the panel's controls on or off (off while a search runs or a cell is edited).</summary>
		internal void EnableControl(Control control, bool enable)
		{
			control.Enabled = enable;
		}

		/// <summary>A sheet switch drops a pending click of the range button.</summary>
		private void SetSelectExpandRange(bool value)
		{
			selectRangeButtonClicked = value;
		}

		/// <summary>Focuses the book's entry (or its sheet's) in the search-in tree without moving Excel's selection.</summary>
		internal void SyncronizeSearchTreeSelection(string bookName, string sheetName)
		{
			TableNode node = null;
			if (string.IsNullOrEmpty(sheetName))
			{
				foreach (TableNode bookNode in treeSearchIn.Nodes)
					if (bookName.Equals(bookNode.GetValue(0)))
						node = bookNode;
			}
			else
			{
				FindSheetNodeOperation operation = new FindSheetNodeOperation(bookName, sheetName);
				treeSearchIn.NodesIterator.DoOperation(operation);
				node = operation.Node;
			}
			if (node == null)
				return;
			treeSearchIn.FocusedNodeChanged -= onTreeSearchIn_FocusedNodeChanged;
			try {
				node.Focused = true;
			} finally {
				treeSearchIn.FocusedNodeChanged += onTreeSearchIn_FocusedNodeChanged;
			}
		}
	}
}
