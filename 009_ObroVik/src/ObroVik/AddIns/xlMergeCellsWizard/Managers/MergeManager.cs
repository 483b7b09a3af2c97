using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.xlMergeCellsWizard.Classes;
using ObroVik.AddIns.xlMergeCellsWizard.Utils;

namespace ObroVik.AddIns.xlMergeCellsWizard.Managers
{
    /// <summary>The options the merge form hands on to the merge.</summary>
    internal class MergeOptions
    {
        /// <summary>
        /// These defaults are used only when the form is not involved; the form sets every field
        /// from its controls.
        /// </summary>
        public mcwFormType What = mcwFormType.ColumnsIntoOne;
        public string Separator = " ";
        public bool ClearContents = true;
        public bool MergeAreas;
        public bool SkipEmpty = true;
        public bool WrapText;
    }

    /// <summary>
    /// Joins the values of each row (columns into one), each column (rows into one) or each area
    /// (cells into one) of the selection into its first cell; hidden rows and columns are left out.
    /// </summary>
    internal static class MergeManager
    {
        /// <summary>Returns the number of groups merged.</summary>
        public static int Merge(Range selection, MergeOptions options)
        {
            // Counted inside the delegates, so the total covers every group of every area.
            int groups = 0;
            ExcelHelper.EnumAreas(selection, delegate (Range area)
            {
                // Mask and values are read once per area, before any group writes. Joining
                // therefore always sees the area's original values, even after earlier groups were
                // cleared or overwritten.
                RangeMask mask = new RangeMask(area);
                object[,] values = ExcelHelper.GetValues(area);
                System.Func<Range, RangeBounds, bool> mergePart = delegate (Range part, RangeBounds bounds)
                {
                    mergeGroup(part, bounds, mask, values, options);
                    groups++;
                    return true;
                };
                // Rows into one makes each column a group. Cells into one makes the whole area one
                // group. Anything else, ColumnsIntoOne included, makes each row a group.
                if (options.What == mcwFormType.RowsIntoOne)
                    ExcelHelper.SplitByColumns(area, 1, mergePart);
                else if (options.What == mcwFormType.CellsIntoOne)
                    mergePart(area, mask.Bounds);
                else
                    ExcelHelper.SplitByRows(area, 1, mergePart);
            });
            return groups;
        }

        /// <summary>The visible values of the part, in rows then columns, joined with the separator.</summary>
        internal static string JoinValues(object[,] values, RangeBounds area, RangeBounds part, RangeMask mask, MergeOptions options)
        {
            List<string> texts = new List<string>();
            for (int row = part.Row; row < part.GetBottom(); row++)
                for (int column = part.Column; column < part.GetRight(); column++)
                {
                    if (!mask.IsRowVisible(row) || !mask.IsColumnVisible(column))
                        continue;
                    // Turns a sheet position into an array index. For an area starting at row 5
                    // and a 1-based array, row 7 reads index 3.
                    object value = values[row - area.Row + values.GetLowerBound(0), column - area.Column + values.GetLowerBound(1)];
                    string text = value == null ? string.Empty : value.ToString();
                    // With SkipEmpty off, empty cells keep their place, so two separators can
                    // follow each other.
                    if (text.Length > 0 || !options.SkipEmpty)
                        texts.Add(text);
                }
            return string.Join(options.Separator, texts);
        }

        private static void mergeGroup(Range part, RangeBounds bounds, RangeMask mask, object[,] values, MergeOptions options)
        {
            string text = JoinValues(values, mask.Bounds, bounds, mask, options);
            if (options.ClearContents)
                for (int row = 0; row < bounds.RowCount; row++)
                    for (int column = 0; column < bounds.ColumnCount; column++)
                        if ((row > 0 || column > 0) && mask.IsRowVisible(bounds.Row + row) && mask.IsColumnVisible(bounds.Column + column))
                        {
                            Range cell = part.Cells[row + 1, column + 1] as Range;
                            cell.ClearContents();
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
                        }
            // Written even when the joined text is empty, which leaves the first cell empty.
            Range first = part.Cells[1, 1] as Range;
            first.Value = text;
            if (options.MergeAreas)
                ExcelHelper.MergeCells(part, false);
            if (options.WrapText)
                first.WrapText = true;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(first);
        }
    }
}
