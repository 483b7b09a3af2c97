// Stand-in for Aspose.Cells (Workbook, Worksheet, Cells, Cell, Style, CellsHelper): the members MakeDiffs calls,
// reading and writing the workbook file through ClosedXML. Row and column indexes are 0-based as in Aspose.Cells.
using System;
using System.Drawing;
using System.IO;
using ClosedXML.Excel;

namespace Aspose.Cells
{
	public enum BackgroundType { None, Solid, Gray50, Gray75, Gray25, HorizontalStripe, VerticalStripe, ReverseDiagonalStripe, DiagonalStripe, DiagonalCrosshatch, ThickDiagonalCrosshatch, ThinHorizontalStripe, ThinVerticalStripe, ThinReverseDiagonalStripe, ThinDiagonalStripe, ThinHorizontalCrosshatch, ThinDiagonalCrosshatch, Gray12, Gray6 }

	public enum CellBorderType { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair, MediumDashed, DashDot, MediumDashDot, DashDotDot, MediumDashDotDot, SlantedDashDot }

	public class Workbook
	{
		readonly XLWorkbook book;
		readonly string path;

		public Workbook(string file)
		{
			path = Path.GetFullPath(file);
			book = new XLWorkbook(path);
			Worksheets = new WorksheetCollection(book);
		}

		public WorksheetCollection Worksheets { get; }

		public void Save(string file)
		{
			if (Path.GetFullPath(file) == path)
				book.Save();
			else
				book.SaveAs(file);
		}
	}

	public class WorksheetCollection
	{
		readonly XLWorkbook book;

		internal WorksheetCollection(XLWorkbook book) { this.book = book; }

		public int Count => book.Worksheets.Count;

		public Worksheet this[int index] => new Worksheet(book.Worksheet(index + 1));

		public Worksheet this[string name] => book.Worksheets.TryGetWorksheet(name, out IXLWorksheet ws) ? new Worksheet(ws) : null;
	}

	public class Worksheet
	{
		internal Worksheet(IXLWorksheet ws) { Cells = new Cells(ws); }

		public Cells Cells { get; }
	}

	public class Cells
	{
		readonly IXLWorksheet ws;

		internal Cells(IXLWorksheet ws) { this.ws = ws; }

		public Cell this[int row, int column] => new Cell(ws.Cell(row + 1, column + 1));

		public int MaxDataRow => (ws.LastRowUsed(XLCellsUsedOptions.Contents)?.RowNumber() ?? 0) - 1;

		public int MaxDataColumn => (ws.LastColumnUsed(XLCellsUsedOptions.Contents)?.ColumnNumber() ?? 0) - 1;

		public void InsertRows(int rowIndex, int totalRows) => ws.Row(rowIndex + 1).InsertRowsAbove(totalRows);
	}

	public class Cell
	{
		readonly IXLCell cell;

		internal Cell(IXLCell cell) { this.cell = cell; }

		public string StringValue => cell.GetFormattedString();

		public string Formula => cell.HasFormula ? "=" + cell.FormulaA1 : null;

		public Style GetStyle()
		{
			IXLStyle s = cell.Style;
			return new Style
			{
				Pattern = (BackgroundType)Array.IndexOf(Fills, s.Fill.PatternType),
				ForegroundColor = ToColor(s.Fill.BackgroundColor),
				Font = new Font { Color = ToColor(s.Font.FontColor) },
				BottomBorder = new Border { LineStyle = (CellBorderType)Array.IndexOf(Borders, s.Border.BottomBorder), Color = ToColor(s.Border.BottomBorderColor) }
			};
		}

		public void SetStyle(Style style)
		{
			IXLStyle s = cell.Style;
			s.Fill.PatternType = Fills[(int)style.Pattern];
			if (style.Pattern != BackgroundType.None)
				s.Fill.BackgroundColor = XLColor.FromColor(style.ForegroundColor);
			if (!style.Font.Color.IsEmpty)
				s.Font.FontColor = XLColor.FromColor(style.Font.Color);
			s.Border.BottomBorder = Borders[(int)style.BottomBorder.LineStyle];
			if (!style.BottomBorder.Color.IsEmpty)
				s.Border.BottomBorderColor = XLColor.FromColor(style.BottomBorder.Color);
		}

		// ClosedXML's values in the order of BackgroundType and CellBorderType.
		static readonly XLFillPatternValues[] Fills = { XLFillPatternValues.None, XLFillPatternValues.Solid, XLFillPatternValues.MediumGray, XLFillPatternValues.DarkGray, XLFillPatternValues.LightGray,
			XLFillPatternValues.DarkHorizontal, XLFillPatternValues.DarkVertical, XLFillPatternValues.DarkDown, XLFillPatternValues.DarkUp, XLFillPatternValues.DarkGrid, XLFillPatternValues.DarkTrellis,
			XLFillPatternValues.LightHorizontal, XLFillPatternValues.LightVertical, XLFillPatternValues.LightDown, XLFillPatternValues.LightUp, XLFillPatternValues.LightGrid, XLFillPatternValues.LightTrellis,
			XLFillPatternValues.Gray125, XLFillPatternValues.Gray0625 };
		static readonly XLBorderStyleValues[] Borders = { XLBorderStyleValues.None, XLBorderStyleValues.Thin, XLBorderStyleValues.Medium, XLBorderStyleValues.Dashed, XLBorderStyleValues.Dotted,
			XLBorderStyleValues.Thick, XLBorderStyleValues.Double, XLBorderStyleValues.Hair, XLBorderStyleValues.MediumDashed, XLBorderStyleValues.DashDot, XLBorderStyleValues.MediumDashDot,
			XLBorderStyleValues.DashDotDot, XLBorderStyleValues.MediumDashDotDot, XLBorderStyleValues.SlantDashDot };

		// Theme and indexed colours are not resolved: they read as Color.Empty, the way an unset colour reads.
		static Color ToColor(XLColor c) => c != null && c.HasValue && c.ColorType == XLColorType.Color ? c.Color : Color.Empty;
	}

	public class Style
	{
		public BackgroundType Pattern { get; set; }
		public Color ForegroundColor { get; set; }
		public Font Font { get; set; }
		public Border BottomBorder { get; set; }
	}

	public class Font
	{
		public Color Color { get; set; }
	}

	public class Border
	{
		public CellBorderType LineStyle { get; set; }
		public Color Color { get; set; }
	}

	public static class CellsHelper
	{
		public static void CellNameToIndex(string cellName, out int row, out int column)
		{
			string name = cellName.Replace("$", "").ToUpperInvariant();
			int i = 0;
			column = 0;
			while (i < name.Length && char.IsLetter(name[i]))
				column = column * 26 + name[i++] - 'A' + 1;
			row = int.Parse(name.Substring(i)) - 1;
			column--;
		}
	}
}
