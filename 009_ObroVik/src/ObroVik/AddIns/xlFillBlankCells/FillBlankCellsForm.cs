using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlFillBlankCells.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlFillBlankCells
{
	/// <summary>
	/// The Fill Blank Cells dialog: the user picks how the empty cells of the selection are filled,
	/// with the value above (down the columns) or on the left (along the rows); DoReplicate fills them.
	/// </summary>
	[ComVisible(false)]
	internal class FillBlankCellsForm : AdxHelper.FloatingForm
	{
		internal readonly RadioButton FillDown, FillRight;

		public FillBlankCellsForm()
		{
			Text = strings.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, 200);
			FillDown = Option(ui.FillDown, AddinDPISprites.Fill_blank_cells_1.Sprite100, 12, true);
			FillRight = Option(ui.FillRight, AddinDPISprites.Fill_blank_cells_2.Sprite100, 84, false);
			var ok = new Button { Text = ui.OK, DialogResult = DialogResult.OK, Location = new Point(172, 164) };
			var cancel = new Button { Text = ui.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(256, 164) };
			Controls.AddRange(new Control[] { ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		RadioButton Option(string text, Image picture, int top, bool check)
		{
			var option = new RadioButton { Text = text, Checked = check, Location = new Point(84, top + 20), AutoSize = true };
			Controls.Add(new PictureBox { Image = picture, Location = new Point(12, top), Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom });
			Controls.Add(option);
			return option;
		}

		/// <summary>
		/// Fills each empty cell of the selection with the value of its neighbour above (or on the left),
		/// when that neighbour lies in the selection; cells are taken in order, so a run of empty cells
		/// repeats the value before it. Returns the number of cells filled.
		/// </summary>
		internal int DoReplicate()
		{
			Excel.Range selection = adxExcelUtils.Application.Selection as Excel.Range;
			if (selection == null) return 0;
			Excel.Range blanks = null;
			try { blanks = selection.SpecialCells(Excel.XlCellType.xlCellTypeBlanks, Type.Missing); }
			catch (COMException) { }
			if (blanks == null)
			{
				Messages.ShowInformation(AddinImages.fill_blank_cells_all_16_64, ui.NoBlankCells, strings.ProductNameShort);
				return 0;
			}
			bool down = FillDown.Checked;
			var cells = new List<Excel.Range>();
			foreach (Excel.Range area in blanks.Areas)
				foreach (Excel.Range cell in area.Cells) cells.Add(cell);
			Excel._Worksheet sheet = (Excel._Worksheet)selection.Worksheet;
			int filled = 0;
			foreach (Excel.Range cell in down ? cells.OrderBy(c => c.Column).ThenBy(c => c.Row) : cells.OrderBy(c => c.Row).ThenBy(c => c.Column))
			{
				int row = cell.Row - (down ? 1 : 0), column = cell.Column - (down ? 0 : 1);
				if (row < 1 || column < 1) continue;
				Excel.Range source = (Excel.Range)sheet.Cells[row, column];
				if (adxExcelUtils.Application.excelApp.Intersect(selection, source) == null || source.Value2 == null) continue;
				cell.Value2 = source.Value2;
				filled++;
			}
			return filled;
		}
	}
}
