/*
 * A cell found during the duplicate search carries its content, formula, sheet position and
 * optional colors, and can link to other items. Default ordering goes by content, formula, then
 * colors, unless the static Compare hook replaces it. SearchItemComparer compares only the
 * criteria chosen for it. It refreshes stale appearance data first through the static
 * ItemAppearance.Update delegate.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.XLFindDuplicates
{
    internal class SearchItem : IComparable<SearchItem>
    {
        public ItemAppearance Appearance { get; internal set; }

        /// <summary>
        /// Position defaults to row 1, column 1 until an enumerator sets the sheet coordinates.
        /// </summary>
        public int Row = 1, Column = 1;
        public string Content;
        public string Formula;

        /// <summary>
        /// Created on the first AddLink call; null means there are no links.
        /// </summary>
        public List<SearchItem> Links;

        public void UpdateAppearance()
        {
            // Refreshes only existing appearance data whose Updated flag is false, replacing the
            // object with Update(Row, Column); ItemAppearance.Update must be assigned before this
            // is reached.
            if (Appearance != null && !Appearance.Updated)
                Appearance = ItemAppearance.Update(Row, Column);
        }

        /// <summary>
        /// Shared by all items; when set, CompareTo uses it and skips the default ordering below.
        /// </summary>
        public static Func<SearchItem, SearchItem, int> Compare;
        public int CompareTo(SearchItem other)
        {
            if (Compare != null)
                return Compare(this, other);
            if (other == null)
                return 1;
            // Default order uses culture-sensitive string comparison, then formula, then
            // appearance: a null appearance sorts before a non-null one, then cell color, then
            // font color. For the same content with formulas null and "A1", the null formula sorts
            // first (-1).
            int temp = string.Compare(this.Content, other.Content);
            if (temp == 0)
                temp = string.Compare(this.Formula, other.Formula);
            if (temp == 0)
            {
                if (this.Appearance == null)
                    temp = other.Appearance == null ? 0 : -1;
                else if (other.Appearance == null)
                    temp = 1;
                else
                {
                    temp = this.Appearance.CellColor.CompareTo(other.Appearance.CellColor);
                    if (temp == 0)
                        temp = this.Appearance.FontColor.CompareTo(other.Appearance.FontColor);
                }
            }
            return temp;
        }

        public void AddLink(SearchItem other)
        {
            if (Links == null)
                Links = new List<SearchItem>();
            Links.Add(other);
        }
    }
    internal class ItemAppearance
    {
        public static Func<int, int, ItemAppearance> Update;
        /// <summary>
        /// The defaults are a white fill (0xFFFFFF) and font color 0, the same values the XML
        /// enumerator treats as plain.
        /// </summary>
        public bool Updated = true;
        public int CellColor = 0xFFFFFF;
        public int FontColor = 0;
    }
    internal class SearchItemComparer
    {
        private bool byContent, byFormula, byColor, byFontColor, ignoreCase;
        public bool CheckContent;
        public SearchItemComparer(bool byContent, bool byFormula, bool byColor, bool byFontColor, bool ignoreCase)
        {
            this.byContent   = byContent;  
            this.byFormula   = byFormula; 
            this.byColor     = byColor; 
            this.byFontColor = byFontColor; 
            this.ignoreCase  = ignoreCase;
        }
        /// <summary>
        /// Criteria that are switched off are skipped. The appearance step still runs when both
        /// color flags are off. Equal contents where only item1 has appearance data give 1 even
        /// with byColor false.
        /// </summary>
        public int Compare(SearchItem item1, SearchItem item2)
        {
            int compareResult = 0;
            if (byContent)
                compareResult = Utils.StringCompare(item1.Content, item2.Content, ignoreCase);
            if (byFormula && compareResult == 0)
                compareResult = Utils.StringCompare(item1.Formula, item2.Formula, ignoreCase);
            if (compareResult == 0)
            {
                if (item1.Appearance == null)
                    compareResult = item2.Appearance == null ? 0 : -1;
                else if (item2.Appearance == null)
                    compareResult = 1;
                else
                {
                    // Appearance is refreshed before colors are read, so stale entries are fetched
                    // just when needed.
                    item1.UpdateAppearance();
                    item2.UpdateAppearance();
                    if (byColor)
                        compareResult = item1.Appearance.CellColor.CompareTo(item2.Appearance.CellColor);
                    if (byFontColor && compareResult == 0)
                        compareResult = item1.Appearance.FontColor.CompareTo(item2.Appearance.FontColor);
                }
            }
            return compareResult;
        }
    }
}
