using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlWorkbookManager
{
	/// <summary>The tree's icons for workbooks, kinds of sheets and templates; the art is missing, so blank placeholders.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal static class DPISprites
	{
		static SpriteSet blank;
		static SpriteSet Blank => blank ?? (blank = new SpriteSet { Sprite100 = new Bitmap(16, 16), Sprite125 = new Bitmap(20, 20), Sprite150 = new Bitmap(24, 24), Sprite175 = new Bitmap(28, 28), Sprite200 = new Bitmap(32, 32) });
		public static SpriteSet Workbook => Blank;
		public static SpriteSet Worksheet => Blank;
		public static SpriteSet Chart => Blank;
		public static SpriteSet Macros => Blank;
		public static SpriteSet Dialogbox => Blank;
		public static SpriteSet Xtemplate => Blank;
	}

	/// <summary>The toolbar's pictures at 100%: the tool's own where it has them, blank placeholders for the rest.</summary>
	internal static class DPIImages
	{
		internal static Image arrow_right => new Bitmap(16, 16);
		internal static Image wm_new => AddinImages.wm_new_16;
		internal static Image wm_open => AddinImages.wm_open_16;
		internal static Image wm_save => AddinImages.wm_save_16;
		internal static Image wm_saveas => AddinImages.wm_saveas_16;
		internal static Image wm_delete => AddinImages.wm_deletews_16;
		internal static Image wm_rename => AddinImages.wm_rename_16;
		internal static Image wm_sortza => AddinImages.wm_sortza_16;
		internal static Image wm_sortaz => AddinImages.wm_sortaz_16;
		internal static Image wm_search => AddinImages.next_result_16;
	}

	/// <summary>The notices the pane sends to the floating forms (AdxHelper.FormsManager.Notify): 1 makes every other
	/// manager window reload its tree and come forward (WBManagerForm.OnManagerNotify).</summary>
	internal enum adxMessages
	{
		adxMSG_BRING_TO_FRONT = 1
	}

	/// <summary>The pane in Excel 2010 and older: it holds the manager's tree.</summary>
	internal class WBManagerTaskPane : ADXExcelTaskPane
	{
		internal WBManagerMainForm WBManagerAppForm;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			WBManagerAppForm = new WBManagerMainForm(ExcelAppObj as Microsoft.Office.Interop.Excel._Application) { Dock = DockStyle.Fill };
			Controls.Add(WBManagerAppForm);
			WBManagerAppForm.MainFormShow();
			WBManagerAppForm.GetAppContentsAsync(null);
		}
	}

	internal static class ControlExtensions
	{
		/// <summary>Edits the focused node's name.</summary>
		internal static void StartEditor(this Table table) { table.StartEditor(table.FocusedNode); }

		internal static void DecreaseFontSize4XP(this Control control) { DPIUtils.DecreaseFontSize4XP(control); }

		/// <summary>The open workbooks of the workbook nodes of a rename of many sheets (the keys; their first column holds the workbook's name).</summary>
		internal static List<_Workbook> AllWorkbooks(this Dictionary<TableNode, TableNode> nodes)
		{
			var result = new List<_Workbook>();
			Workbooks workbooks = adxExcelUtils.Application.excelApp.Workbooks;
			foreach (TableNode node in nodes.Keys)
				try { result.Add(workbooks[node.GetValue(0).ToString()]); }
				catch (Exception) { }
			return result;
		}

		/// <summary>The names of the workbooks that already have a sheet of that name (Excel ignores case in sheet names).</summary>
		internal static List<string> CantBeUsedAsASheetName(this List<_Workbook> workbooks, string name)
		{
			return workbooks.Where(wb => wb.Sheets.Cast<object>().Any(s => string.Equals((string)s.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, s, null), name, StringComparison.OrdinalIgnoreCase)))
				.Select(wb => wb.Name).ToList();
		}
	}
}

// Named in a using line of WBManagerMainForm.HelpersAndInputDialog.cs; the files call no type of it.
namespace Helpers.Excel { }
