/*
 * Finds duplicate or unique cells in an Excel range and then clears, highlights or selects them.
 * Init splits the range's areas into bounded parts, and Run walks each part with an enumerator
 * chosen from the options. Run inserts every visible, non-empty cell into a binary tree so that
 * later equal cells are linked to the first one. getRequiredCells turns those links into
 * single-cell bounds for the chosen search mode, and a RangeMap of them is handed to applyAction,
 * which runs with screen updating off and calculation set to manual. Init must run before Run or
 * IsProgressVisible, and Dispose releases the COM range and sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.XLFindDuplicates
{
    /// <summary>
    /// Alighn duplicates and unique cells
    /// </summary>
    internal class ExecuteContext
    {
        /// <summary>
        /// Built in initConditionParts from the data range and its sheet; afterwards only their
        /// bounds are used, through conditionParts.
        /// </summary>
        private FormatConditions conditions;
        private Tables tables;

        /// <summary>
        /// processAreas holds one bounds per area of the data range and processParts the chunks
        /// those areas are split into, both filled by Init. conditionParts collects
        /// conditional-format bounds plus table overlaps, and when it is non-empty Run hooks in
        /// updateAppearance.
        /// </summary>
        private List<RangeBounds> processParts, processAreas,
            conditionParts;

        /// <summary>
        /// Built in Run from processAreas; null means every cell counts as visible.
        /// </summary>
        private RangeMask visibleMask;
        private SearchItemComparer comparer;

        private bool checkValue,
                     checkFormula,
                     checkColor,
                     checkFontColor,
                     skipEmpty,
                     caseSensitive,
                     trimSpaces;

        /// <summary>
        /// Decides in Run which of the four selections getRequiredCells returns.
        /// </summary>
        private SearchMode searchMode;

        protected Excel._Application xlApp;
        public Excel._Application ExcelApp { get { return xlApp; } }

        protected Excel.Range dataRange;
        protected Excel.Worksheet dataSheet;

        /// <summary>
        /// Get answer
        /// </summary>
        public int FoundCells { get; private set; }


        /// <summary>
        /// Get answer
        /// </summary>
        public SearchResult ResultCode { get; private set; }

        /// <summary>
        /// Working range
        /// </summary>
        public Excel.Range DataRange { get { return dataRange; } }

        /// <summary>
        /// Data needed by range
        /// </summary>
        public Excel.Worksheet DataSheet
        {
            get
            {
                // Fetched once from the range and cached; Dispose releases it.
                if (dataSheet == null)
                {
                    dataSheet = dataRange.Worksheet;
                }
                return dataSheet;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="range">Work range</param>
        public ExecuteContext(Excel.Range range)
        {
            // Option values are copied once here and the rest of the class uses these copies, so
            // option changes after construction don't affect this context.
            checkColor = Options.Instance.SameColor;
            checkFontColor = Options.Instance.SameFontColor;
            skipEmpty = Options.Instance.SkipEmptyCells;
            checkValue = Options.Instance.SameValues;
            checkFormula = Options.Instance.SameFormulas;
            searchMode = Options.Instance.SearchMode;
            caseSensitive = Options.Instance.CaseSensitive;
            trimSpaces = Options.Instance.IgnoreExtraSpaces;

            xlApp = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp;
            dataRange = range;
            // The last argument is the inverse of CaseSensitive, so case is ignored when
            // CaseSensitive is off.
            comparer = new SearchItemComparer(
                Options.Instance.SameValues, 
                Options.Instance.SameFormulas, 
                Options.Instance.SameColor, 
                Options.Instance.SameFontColor, 
                !caseSensitive
            );
            // SearchItem.Compare is a static member, so this comparer applies to every SearchItem
            // until another context assigns its own.
            SearchItem.Compare = comparer.Compare;
        }

        /// <summary>
        /// Releases the COM range and the cached sheet and nulls both, so a second call does
        /// nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (dataRange != null)
            {
                Marshal.ReleaseComObject(dataRange);
                dataRange = null;
            }

            if (dataSheet != null)
            {
                Marshal.ReleaseComObject(dataSheet);
                dataSheet = null;
            }
        }

        /// <summary>
        /// Execute process
        /// </summary>
        /// <param name="e">Callback for repots</param>
        internal void Run(ProgressValueArgs e)
        {
            // Progress is split into two child events below: peSearch for the scan and one passed
            // to applyAction.
            ProgressEvent pe = new ProgressEvent(e);
            pe.UpdateCount = 2;
            FoundCells = 0;
            // Starts as CancelByUser, so any return on e.Cancel before the success points reports
            // a cancellation.
            ResultCode = SearchResult.CancelByUser;

            try
            {
                // Reads processAreas filled by Init, so Init has to be called before Run.
                initConditionParts();
                if((conditionParts != null) && (conditionParts.Count > 0))
                {
                    ItemAppearance.Update = updateAppearance;
                }
                List<RangeBounds> parts = processParts;
                visibleMask = null;

                ExcelHelper.GetWorksheet(dataRange, sheet =>
                    visibleMask = new RangeMask(sheet, processAreas)
                );

                // The tree keeps one entry per distinct key under SearchItem.Compare; items
                // collects those first occurrences in scan order.
                BinaryTree<SearchItem> tree = new BinaryTree<SearchItem>();
                ISearchItemEnumerator enumerator = getItemEnumerator();
                List<SearchItem> items = new List<SearchItem>();

                ProgressEvent peSearch = pe.GetChild();
                // One tick per part plus a final tick after the loop.
                peSearch.UpdateCount = parts.Count + 1;
                foreach (RangeBounds part in parts)
                {
                    if (e.Cancel) break;
                    ExcelHelper.GetRange(
                        dataRange, 
                        part.Row, part.Column, 
                        part.RowCount, part.ColumnCount, 
                        range =>
                        {
                            if(e.Cancel) return;

                            peSearch.UpdateValue();
                            // The same enumerator is re-initialised for each part and disposed
                            // after that part.
                            enumerator.Init(range);
                            enumerator.Enumerate(item =>
                                {
                                    // Returning false ends the enumeration as soon as the user
                                    // cancels.
                                    if(e.Cancel) return false;

                                    if (!skipEmptyCell(item))
                                    {
                                        // Only needed for color comparisons; it flags items inside
                                        // conditional-format or table bounds.
                                        if (checkColor || checkFontColor)
                                        {
                                            checkFormatConditions(item);
                                        }
                                        // Cells in hidden rows or columns are ignored entirely, so
                                        // they are neither counted nor changed.
                                        if (isCellVisible(item.Row, item.Column))
                                        {
                                            // A non-null result is the earlier equal item, which
                                            // gets this cell as a link; null means this cell is a
                                            // first occurrence. Example: A in row 1, B in row 2, A
                                            // in row 3 gives items [A1, B2], with row 3 linked to
                                            // A1.
                                            SearchItem added = tree.Add(item);
                                            if (added != null)
                                            {
                                                added.AddLink(item);
                                            }
                                            else
                                            {
                                                items.Add(item);
                                            }
                                        }
                                    }
                                    return true;
                                });
                            enumerator.Dispose();
                        });
                }
                if (e.Cancel) return;

                peSearch.UpdateValue();

                // With that example, Duplicates returns row 3, DuplicatesAndOneOccurence rows 1
                // and 3, Uniques row 2, and UniquesAndOneOccurence rows 1 and 2.
                List<RangeBounds> findedRanges = getRequiredCells(
                    items, 
                    searchMode == SearchMode.Duplicates
                        || 
                    searchMode == SearchMode.DuplicatesAndOneOccurence
                        ? 
                    true : false,
                    searchMode == SearchMode.DuplicatesAndOneOccurence
                        ||
                    searchMode == SearchMode.UniquesAndOneOccurence
                        ? 
                    true : false
                );

                // Finding nothing still counts as a success and skips the action.
                if (findedRanges == null || findedRanges.Count <= 0)
                {
                    ResultCode = SearchResult.Success;
                    return;
                }

                // Counts single-cell bounds, so this is a number of cells, not rectangles.
                FoundCells = findedRanges.Count;

                // build memory map for founded cells
                RangeMap map = new RangeMap(findedRanges);
                // Drops the tree and lists before the action, so only the compact map stays in
                // memory.
                tree = null;
                items?.Clear();
                items = null;
                findedRanges?.Clear();
                findedRanges = null;
                Utils.ReleaseMemory();

                if (e.Cancel) return;

                ResultCode = SearchResult.Success;

                // Runs the action with screen updating off and manual calculation.
                quiteModeAction(
                    delegate() {
                        applyAction(map, pe.GetChild());
                        // After clearing or highlighting, selecting the top-left cell of the data
                        // range replaces the current selection; in selection mode the new
                        // selection is kept.
                        if (Options.Instance.ResultAction != ResultAction.SelectCells)
                        {
                            ExcelHelper.GetWorksheet(DataRange, sheet =>
                                ExcelHelper.GetCell(sheet, dataRange.Row, dataRange.Column, cell =>
                                    cell.Select()
                                )
                            );
                        }
                    }
                );

                map.Dispose(); map = null;
                Utils.ReleaseMemory();

            }
            catch (Exception x)
            {
                // Failures are mapped to codes: OutOfMemory by exception type, IssueInExcel by
                // matching the message applyCellsContent throws when formulas can't be read, and
                // SomethingWentWrong otherwise.
                ResultCode = SearchResult.SomethingWentWrong;
                if (x is OutOfMemoryException) ResultCode = SearchResult.OutOfMemory;
                if (x.Message == Localization.messages.msgCanGetFormulas)
                {
                    ResultCode = SearchResult.IssueInExcel;
                }
                AddinManager.Logger.AddException($"Run", x);
            }
        }

        /// <summary>
        /// Turns off screen updating and switches calculation to manual while action runs. The
        /// finally restores the previous calculation mode and turns screen updating back on, even
        /// if action throws.
        /// </summary>
        private void quiteModeAction(Action action)
        {
            ExcelApp.ScreenUpdating = false;
            Excel.XlCalculation xlc = ExcelApp.Calculation;
            ExcelApp.Calculation = Excel.XlCalculation.xlCalculationManual;
            try
            {
                if(action == null) { return; }
                action();
            }
            finally
            {
                ExcelApp.Calculation = xlc;
                ExcelApp.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Maps ResultAction either to applyCellsContent flags or to applySelection; any other
        /// value does nothing.
        /// </summary>
        private void applyAction(
            RangeMap map,
            ProgressEvent pe
        )
        {
            switch (Options.Instance.ResultAction)
            {
                case ResultAction.ClearAll:
                    applyCellsContent(map, pe, true, true);
                    break;

                case ResultAction.ClearContents:
                    applyCellsContent(map, pe, true, false);
                    break;

                case ResultAction.ClearFormat:
                    applyCellsContent(map, pe, false, true);
                    break;

                case ResultAction.HiglightCells:
                    applyCellsContent(
                        map, 
                        pe, 
                        false, 
                        false, 
                        () => Options.Instance.HighlightColor
                    );
                    break;

                case ResultAction.SelectCells:
                    applySelection(map, pe);
                    break;
            }
        }

        /// <summary>
        /// Works on the map in chunks of at most 10000 cells. For each chunk it reads the formulas
        /// and, when clearing content, nulls the found cells in that array. When clearing formats
        /// or highlighting, it temporarily writes '_' into the found cells only, so that
        /// SpecialCells(constants) yields exactly those cells. Writing the formulas back at the end
        /// restores every other cell and leaves the found cells empty if content was cleared.
        /// </summary>
        private void applyCellsContent(
            RangeMap map,
            ProgressEvent pe,
            bool clearContent,
            bool clearFormats,
            Func<Color> getCellColor = null
        )
        {
            // Chunks are trimmed only by whole mapped rows and columns, so a chunk can still hold
            // cells that were not found.
            List<RangeBounds> areas = map.SplitByAreas(10000);

            if(areas != null && areas.Count > 0)
            {
                pe.UpdateCount = areas.Count;

                // Color.Empty means no highlighting.
                Color cellColor = getCellColor != null ? getCellColor() : Color.Empty;

                ExcelHelper.GetWorksheet(DataRange, sheet =>
                    {
                        foreach (RangeBounds area in areas)
                        {
                            pe.UpdateValue();
                            ExcelHelper.GetRange(
                                sheet,
                                area.Row, area.Column, area.RowCount, area.ColumnCount,
                                range =>
                                {
                                    object[,] formulas = null;
                                    try
                                    {
                                        // Any failure reading formulas is rethrown with a fixed
                                        // message, which Run recognises and reports as
                                        // IssueInExcel.
                                        formulas = ExcelHelper.GetFormulas(range);
                                    }
                                    catch(Exception)
                                    {
                                        throw new Exception(Localization.messages.msgCanGetFormulas);
                                    }

                                    if (clearContent && formulas != null)
                                    {
                                        // Replaces found cells with null in the formulas array, so
                                        // the final write empties them.
                                        map.SetValues(area, formulas, null);
                                    }

                                    if (clearFormats || (cellColor != Color.Empty))
                                    {
                                        // GetValues gives '_' for found cells and null elsewhere.
                                        object[,] backFormatedRange = map.GetValues(area);
                                        // Clearing first makes the markers the only constants in
                                        // the chunk.
                                        range.ClearContents();
                                        range.set_Value(Type.Missing, backFormatedRange);
                                        // A single cell is handled directly because SpecialCells
                                        // on a one-cell range searches the sheet's used range
                                        // instead.
                                        if((area.RowCount == 1) && (area.ColumnCount == 1))
                                        {
                                            if(clearFormats)
                                            {
                                                range.ClearFormats();
                                                if(clearContent)
                                                {
                                                    range.ClearComments();
                                                }
                                            }
                                            if(cellColor != Color.Empty)
                                            {
                                                ExcelHelper.FillBackground(range, cellColor);
                                            }
                                        }
                                        else
                                        {
                                            // diffRange covers only the cells holding the '_'
                                            // markers, which are the found cells.
                                            ExcelHelper.GetSpecialCells(range, Excel.XlCellType.xlCellTypeConstants, diffRange =>
                                            {
                                                if (clearFormats)
                                                {
                                                    diffRange.ClearFormats();
                                                    if (clearContent)
                                                    {
                                                        diffRange.ClearComments();
                                                    }
                                                }
                                                if (cellColor != Color.Empty)
                                                {
                                                    ExcelHelper.FillBackground(diffRange, cellColor);
                                                }
                                            });
                                        }
                                    }
                                    if(formulas != null)
                                    {
                                        // Writes the original formulas back over the markers;
                                        // found cells stay empty only where clearContent nulled
                                        // them.
                                        range.Formula = formulas;
                                    }
                                }
                            );

                            // Cancel is checked after each chunk, so a chunk that has started is
                            // always completed and its formulas restored.
                            if (pe.Cancel) break;
                        }
                    }
                );
            }
            else
            {
                // An empty map still advances progress once.
                pe.UpdateCount = 1;
                pe.UpdateValue();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Merges the found cells into rectangles and selects their union. Example: bounds at row
        /// 2, column 3, four rows by two columns become the letter of column 3 with 2, a colon,
        /// then the letter of column 4 with 5; a 1x1 bounds becomes a single-cell address.
        /// </summary>
        private void applySelection(
            RangeMap map,
            ProgressEvent pe
        )
        {
            const int MAX_COUNT = 5000;     // max define to select
            const int STEP_COUNT = 35;      // 35 ValueUpdate for step in progress

            List<RangeBounds> areas = map.GetMergedAreas();
            List<string> addrList = null;
            int _count;

            // combine multiple areas to huge address string and select it
            if (areas != null && areas.Count > 0)
            {
                addrList = areas.Select(a =>
                    (a.RowCount <= 1 && a.ColumnCount <= 1) ?
                    $"{ColumnIndex.ToLetter(a.Column)}{a.Row}" :
                    $"{ColumnIndex.ToLetter(a.Column)}{a.Row}:{ColumnIndex.ToLetter(a.Column + a.ColumnCount - 1)}{a.Row + a.RowCount - 1}"
                ).ToList();
                areas.Clear();
                areas = null;
            }

            if (addrList != null && addrList.Count>0)
            {

                int cnt = addrList.Count;
                // One progress update per 35 addresses, capped at 5000 addresses; for example,
                // 7000 addresses give 5000 / 35 = 142 updates by integer division.
                pe.UpdateCount = (cnt > MAX_COUNT ? MAX_COUNT : cnt)
                    / STEP_COUNT;
                _count = 0;

                // List separator of the system startup culture, passed on for joining the
                // addresses.
                string listSeparator =
                    ObroVik.AddIns.XL.adxExcelUtils.
                    Application.SystemStartupCulture.TextInfo.
                    ListSeparator;

                ExcelHelper.GetWorksheet(DataRange, (Excel.Worksheet sheet) =>
                    {
                        Excel.Range union = ExcelHelper.GetUnionRange(
                            sheet,
                            addrList,
                            listSeparator,
                            count =>
                            {
                                // Returning true stops the union, either on cancel or once count
                                // passes MAX_COUNT; _count keeps the last count seen.
                                _count = count;
                                pe.UpdateValue();
                                return (pe.Cancel || count > MAX_COUNT);
                            }
                        );
                        if (union != null)
                        {
                            union.Select();
                            Marshal.ReleaseComObject(union);
                        }
                    }
                );

                // Fewer addresses processed than built means the union was cut short, so the
                // Success set in Run is replaced by SelectionLimit.
                if (_count < addrList.Count)
                {
                    ResultCode = SearchResult.SelectionLimit;
                }

                addrList.Clear();
                addrList = null;
            }
        }

        /// <summary>
        /// Returns one 1x1 bounds per cell to report, or null when items is empty. With duplicates,
        /// only items with links count: their links are added, and the first cell too when
        /// firstOccurence is set. Otherwise firstOccurence adds every item's first cell, and
        /// without it only items that have no links are added.
        /// </summary>
        private List<RangeBounds> getRequiredCells(
            List<SearchItem> items,
            bool duplicates,
            bool firstOccurence
        )
        {
            SearchItem item = null, link;
            List<RangeBounds> res = null;

            if (items != null && items.Count > 0)
            {
                res = new List<RangeBounds>(100);
                for (int i = 0; i < items.Count; i++)
                {
                    item = items[i];
                    // Drops items with no colors to compare when only color options are active.
                    if (item == null || skipEmptyColor(item)) continue;

                    if (duplicates)
                    {
                        if (item.Links != null && item.Links.Count > 0)
                        {
                            if (firstOccurence)
                            {
                                res.Add(new RangeBounds(item.Row, item.Column, 1, 1));
                            }
                            for (int j = 0; j < item.Links.Count; j++)
                            {
                                link = item.Links[j];
                                if (link == null) continue;
                                res.Add(new RangeBounds(link.Row, link.Column, 1, 1));
                            }
                        }
                    }
                    else
                    {
                        if (firstOccurence && item.Links != null && item.Links.Count > 0)
                        {
                            res.Add(new RangeBounds(item.Row, item.Column, 1, 1));
                        }
                        else if (item.Links == null || item.Links.Count <= 0)
                        {
                            res.Add(new RangeBounds(item.Row, item.Column, 1, 1));
                        }
                    }
                }
            }

            return res;
        }

        private void initConditionParts()
        {
            // Conditional-format bounds come first; table overlaps are appended below.
            conditions = new FormatConditions(dataRange);
            conditionParts = conditions.GetItemsBounds();

            ExcelHelper.GetWorksheet(dataRange, sheet =>
                {
                    tables = new Tables(sheet);
                    List<RangeBounds> tableParts = tables.Items;
                    if ((tableParts != null) && (tableParts.Count > 0)
                        && (processAreas != null) && (processAreas.Count > 0))
                    {
                        foreach (RangeBounds processArea in processAreas)
                        {
                            // Every table crossing each area is taken, and only its
                            // overlap with that area is added.
                            foreach (RangeBounds tableArea in tableParts.FindAll(ta => ta.IntersectsWith(processArea)))
                            {
                                if (conditionParts == null)
                                {
                                    conditionParts = new List<RangeBounds>();
                                }
                                conditionParts.Add(tableArea.Intersect(processArea));
                            }
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Updates item appearance if it contains by all conditions
        /// </summary>
        /// <param name="item">Current item</param>
        private void checkFormatConditions(SearchItem item)
        {
            // Linear search: the first bounds that contains the cell decides, and items outside
            // all of them keep their appearance as read.
            RangeBounds part = conditionParts?.Find(cp => cp.Contains(item.Row, item.Column));
            if (part != null)
            {
                if (item.Appearance != null)
                {
                    // Flags the appearance as not updated; updateAppearance, hooked in Run, is
                    // what builds appearances with Updated = true from the cell's DisplayFormat.
                    item.Appearance.Updated = false;
                }
                else
                {
                    item.Appearance = new ItemAppearance() { Updated = false };
                }
            }
        }

        /// <summary>
        /// With SkipEmptyCells on, emptiness is judged from the fields being compared: value alone
        /// checks Content, formula alone checks Formula, and both or neither require both to be
        /// empty. With it off, nothing is skipped.
        /// </summary>
        private bool skipEmptyCell(SearchItem item)
        {
            if (skipEmpty)
            {
                if (checkValue)
                {
                    if (!checkFormula)
                    {
                        return string.IsNullOrEmpty(item.Content);
                    }
                    else
                    {
                        return string.IsNullOrEmpty(item.Content) && string.IsNullOrEmpty(item.Formula);
                    }
                }
                else
                {
                    if (checkFormula)
                    {
                        return string.IsNullOrEmpty(item.Formula);
                    }
                    else
                    {
                        return string.IsNullOrEmpty(item.Content) && string.IsNullOrEmpty(item.Formula);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Applies only when neither values nor formulas are compared. Items without an appearance
        /// are dropped, as are items whose compared colors equal 16777215 for the cell and 0 for
        /// the font; with both color options set, both must match for the item to be dropped.
        /// </summary>
        private bool skipEmptyColor(SearchItem item)
        {
            if (checkValue || checkFormula)
            {
                return false;
            }
            if (item.Appearance == null)
            {
                return true;
            }
            if (checkColor)
            {
                if (!checkFontColor)
                {
                    return item.Appearance.CellColor == 16777215;
                }
                return item.Appearance.CellColor == 16777215 && item.Appearance.FontColor == 0;
            }
            if (checkFontColor)
            {
                return item.Appearance.FontColor == 0;
            }
            return false;
        }

        /// <summary>
        /// Sums the cell counts of the parts built by Init; for example, 200 rows by 200 columns is
        /// 40000 cells, which is above 30000, so progress is shown.
        /// </summary>
        internal bool IsProgressVisible()
        {
            int area = 0;
            List<RangeBounds> parts = processParts;
            if ((parts != null) && (parts.Count > 0))
            {
                foreach (RangeBounds part in parts)
                {
                    area += (part.RowCount * part.ColumnCount);
                }
            }
            return area > 30000;
        }

        /// <summary>
        /// Reads the displayed interior and font colors of one cell, converted with Utils.ToRGB;
        /// returns null when the sheet or DisplayFormat is missing.
        /// </summary>
        private ItemAppearance updateAppearance(int row, int column)
        {
            Excel.Worksheet sheet = DataSheet;
            if (sheet != null)
            {
                ItemAppearance appearance = null;
                ExcelHelper.GetCell(sheet, row, column, cell =>
                {
                    Excel.DisplayFormat df = cell.DisplayFormat;
                    if (df != null)
                    {
                        appearance = new ItemAppearance()
                        {
                            CellColor = Utils.ToRGB(Convert.ToInt32(df.Interior.Color)),
                            FontColor = Utils.ToRGB(Convert.ToInt32(df.Font.Color)),
                            Updated = true
                        };
                        Marshal.ReleaseComObject(df);
                    }
                });
                return appearance;
            }
            return null;
        }

        /// <summary>
        /// Both the row and the column must be visible.
        /// </summary>
        private bool isCellVisible(int row, int column)
        {
            return (visibleMask == null) || (visibleMask.IsColumnVisible(column) && visibleMask.IsRowVisible(row));
        }

        /// <summary>
        /// Color options take precedence and use XmlSpreadSheetEnumerator; value or formula options
        /// use RangeArrayEnumerator; with none set, null is returned.
        /// </summary>
        private ISearchItemEnumerator getItemEnumerator()
        {
            if (checkColor || checkFontColor)
            {
                // combinations with color
                return new XmlSpreadSheetEnumerator(trimSpaces, checkFormula);
            }
            else if (checkValue || checkFormula)
            {
                // combinations for value
                return new RangeArrayEnumerator(checkValue, checkFormula, trimSpaces);
            }
            return null;
        }

        /// <summary>
        /// Initialize service data
        /// </summary>
        internal void Init()
        {
            // Each area of a multi-area range is recorded whole in processAreas and split into
            // parts of at most 10000 cells for processParts, with 20 passed as the second
            // SplitByParts argument.
            processParts = new List<RangeBounds>();
            processAreas = new List<RangeBounds>();
            ExcelHelper.EnumAreas(dataRange, area =>
                {
                    RangeBounds areaBounds = ExcelHelper.GetMetric(area);
                    processAreas.Add(areaBounds);
                    List<RangeBounds> parts = areaBounds.SplitByParts(10000, 20);
                    if (parts != null && parts.Count > 0)
                    {
                        processParts.AddRange(parts);
                    }
                }
            );
        }
    }
}
