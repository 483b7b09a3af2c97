using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>A source workbook of the wizard: Split Table's workbook record (opened or read from a file) under the names this tool calls.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class WorkbookInfo : xlSplitTableWizard.WorkbookInfo
	{
		internal WorkbookInfo(bool canClose) : base(canClose) { }
		internal WorkbookInfo(_Workbook book) : base(book) { }
		internal WorkbookInfo(string fileName) : base(fileName) { }

		/// <summary>The sheet's record in this book (added when missing).</summary>
		internal SheetInfo AppendSheet(string sheetName)
		{
			var sheet = Sheets.FirstOrDefault(s => string.Compare(s.SheetName, sheetName, true) == 0) as SheetInfo;
			if (sheet == null) Sheets.Add(sheet = new SheetInfo(this, sheetName));
			return sheet;
		}

		public _Workbook Book { get { return Workbook; } protected set { Workbook = value; } }

		/// <summary>The record of this file (or book) in the process's list; a new one is added when missing.</summary>
		internal static WorkbookInfo GetNew(string fileName) { return Find(fileName) ?? Add(new WorkbookInfo(fileName)); }
		internal static WorkbookInfo GetNew(_Workbook book) { return Find(book.FullName) ?? Add(new WorkbookInfo(book)); }

		private static WorkbookInfo Find(string fullName)
		{
			return ActionProcess.Instance.WorkBooks.FirstOrDefault(b => string.Compare(fullName, b.FullName, true) == 0);
		}
		private static WorkbookInfo Add(WorkbookInfo book) { ActionProcess.Instance.WorkBooks.Add(book); return book; }
	}

	/// <summary>A sheet of a source workbook: Split Table's sheet record (range chosen, checks) in this tool's book.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class SheetInfo : xlSplitTableWizard.SheetInfo
	{
		internal SheetInfo(WorkbookInfo book, string sheetName) : base(book, sheetName) { }
		internal new WorkbookInfo BookInfo { get { return (WorkbookInfo)base.BookInfo; } }
	}
}
