/*
 * Indexes rows by a key string built from their key cells, then groups equal keys. AddKey joins
 * each row's values into Content. InitDuplicates sorts by content and marks every later equal key
 * as a Duplicate linked to the first item of its run. InitUnique sorts by state and then by row,
 * and numbers the items. SplitByUnique cuts the list into chunks that begin only at Unique items.
 * The sort order is stateful: setting SortState re-sorts the shared Items list in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ObroVik.AddIns.TransposeByKeyColumns.Actions
{
    /// <summary>
    /// One keyed row. Only the first item of a run of equal keys holds Links, and these point to
    /// its duplicates.
    /// </summary>
    internal class SearchItem: IComparable<SearchItem>
    {
        public string Content;
        public int Row = 1;
        public int SortIndex;
        public int UniIndex;
        public SearchItemState State = SearchItemState.Unique;
        public List<SearchItem> Links;

        /// <summary>
        /// A static hook shared by all instances; while it is set, it replaces the default
        /// case-insensitive comparison of Content everywhere, including in InitDuplicates.
        /// </summary>
        public static Func<SearchItem, SearchItem, int> Compare;

        public int CompareTo(SearchItem other)
        {
            if (Compare != null)
                return Compare.Invoke(this, other);
            else
            {
                // Without the hook, a non-null item sorts after null, and Content is compared
                // ignoring case, so "A" and "a" count as equal keys.
                if (other == null)
                    return 1;
                else
                    return string.Compare(Content, other.Content, true);
            }
        }

        public void AddLink(SearchItem other)
        {
            if (Links == null)
                Links = new List<SearchItem>();
            Links.Add(other);
        }

        /// <summary>
        /// Visits this item unless childrenOnly is set, and then its direct Links only. That covers
        /// a whole duplicate run, because duplicates are linked only to the run's first item.
        /// </summary>
        public void EnumItems(Action<SearchItem> action, bool childrenOnly = false)
        {
            if (!childrenOnly)
                action(this);
            if (Links != null && Links.Count > 0)
            {
                foreach (SearchItem item in Links)
                    action(item);
            }
        }
    }

    internal class SearchIndex
    {
        private bool trimSpaces;
        private bool skipEmpty;
        private string keySeparator;
        private SearchIndexSort sortState;

        /// <summary>
        /// Re-sorts only when the value changes. Assigning the current state again after more keys
        /// were added does not re-sort the list.
        /// </summary>
        internal SearchIndexSort SortState
        {
            get { return sortState; }
            set
            {
                if (sortState != value)
                {
                    sortState = value;
                    sort();
                }
            }
        }

        public List<SearchItem> Items { get; private set; }

        public SearchIndex(string keySeparator, bool trimSpaces, bool skipEmpty)
        {
            this.trimSpaces = trimSpaces;
            this.skipEmpty = skipEmpty;
            this.keySeparator = keySeparator;
            Items = new List<SearchItem>();
        }
        /// <summary>
        /// Each value is converted with Convert.ToString (null gives an empty string), trimmed when
        /// trimSpaces is set, and dropped when skipEmpty is set and it is empty. For example, {" a
        /// ", null, "b"} with separator "|" gives "a|b" with both flags set, or " a ||b" with
        /// neither flag.
        /// </summary>
        public SearchItem AddKey(int rowIndex, object[] keyData)
        {
            IEnumerable<string> keys = keyData.Select(value => trimSpaces ? value != null ? Convert.ToString(value).Trim() : Convert.ToString(value) : Convert.ToString(value)).Where(s => skipEmpty ? !string.IsNullOrEmpty(s) : true);
            if (keys != null)
            {
                string key = string.Join(keySeparator, keys);
                SearchItem item = new SearchItem() { Row = rowIndex, Content = key };
                Items.Add(item);
                return item;
            }
            return null;
        }

        private bool isEmpty(IEnumerable<string> keyData)
        {
            foreach (string s in keyData)
            {
                if (!string.IsNullOrEmpty(s))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Example with startRow 10: contents "b", "A" and "a" on rows 3, 1 and 2 sort to "A"(1),
        /// "a"(2), "b"(3) and get SortIndex 10, 11 and 12. "a" is linked under "A" and marked
        /// Duplicate. Every item is reset to Unique first, so a repeated call starts over.
        /// </summary>
        public void InitDuplicates(int startRow)
        {
            SortState = SearchIndexSort.Content;
            SearchItem prev = null;
            foreach (SearchItem item in Items)
            {
                item.SortIndex = startRow++;
                item.State = SearchItemState.Unique;
                if (prev == null)
                    prev = item;
                else
                {
                    // prev stays on the first item of a run, so all equal keys link to that item.
                    // An empty key that skipEmpty ignores starts a new run, so empty keys all stay
                    // Unique.
                    if (!ignoreItem(item) && prev.CompareTo(item) == 0)
                    {
                        prev.AddLink(item);
                        item.State = SearchItemState.Duplicate;
                    }
                    else
                        prev = item;
                }
            }
        }

        private bool ignoreItem(SearchItem item)
        {
            return skipEmpty && string.IsNullOrEmpty(item.Content);
        }

        /// <summary>
        /// Orders the items by State and then by Row, and gives them consecutive UniIndex values
        /// starting at startRow.
        /// </summary>
        public void InitUnique(int startRow)
        {
            SortState = SearchIndexSort.TopUnique;
            int uniIndex = startRow;
            foreach (SearchItem item in Items)
            {
                if (item != null)
                    item.UniIndex = uniIndex++;
            }
        }

        /// <summary>
        /// Builds a 1-based, Items.Count by 1 array, the shape Excel interop uses for a
        /// single-column block of range values, filled in the current sort order.
        /// </summary>
        public object[,] GetColumnValues(Func<SearchItem, object> getValue)
        {
            object[,] values = (object[,])Array.CreateInstance(typeof(object), new int[] { Items.Count, 1 }, new int[] { 1, 1 });
            for (int n = 0; n < Items.Count; n++)
                values[n + 1, 1] = getValue(Items[n]);
            return values;
        }

        /// <summary>
        /// Starts a new chunk only at a Unique item, and only after counter has run out. The first
        /// item of a new chunk does not lower counter. For example, maxCount 2 with states U, D, U,
        /// U, D gives [U, D] and [U, U, D].
        /// </summary>
        public List<List<SearchItem>> SplitByUnique(int maxCount)
        {
            List<List<SearchItem>> list = new List<List<SearchItem>>();
            int counter = maxCount;
            List<SearchItem> currentList = new List<SearchItem>();
            for (int n = 0; n < Items.Count; n++)
            {
                SearchItem item = Items[n];
                if (counter <= 0 && item.State == SearchItemState.Unique)
                {
                    list.Add(currentList);
                    counter = maxCount;
                    currentList = new List<SearchItem>() { item };
                }
                else
                {
                    counter--;
                    currentList.Add(item);
                }
            }
            if (currentList != null && currentList.Count > 0)
                list.Add(currentList);
            return list;
        }

        /// <summary>
        /// Frees the key strings; call this only once no more comparing or sorting by Content is
        /// needed.
        /// </summary>
        public void ReleaseMemory()
        {
            for (int n = 0; n < Items.Count; n++)
                Items[n].Content = null;
        }

        /// <summary>
        /// The Content and TopUnique orders break ties by Row, so that equal keys keep their
        /// original row order even though List.Sort does not preserve order.
        /// </summary>
        private void sort()
        {
            switch (SortState)
            {
                case SearchIndexSort.InitialRow:
                    Items.Sort((d1, d2) => d1.Row.CompareTo(d2.Row));
                    break;
                case SearchIndexSort.SortedIndex:
                    Items.Sort((d1, d2) => d1.SortIndex.CompareTo(d2.SortIndex));
                    break;
                case SearchIndexSort.Content:
                    Items.Sort((d1, d2) =>
                    {
                        if (d1 == null || d2 == null)
                            return 1;
                        int compareResult = d1.CompareTo(d2);
                        if (compareResult == 0)
                            compareResult = d1.Row.CompareTo(d2.Row);
                        return compareResult;
                    });
                    break;
                case SearchIndexSort.TopUnique:
                    Items.Sort((d1, d2) =>
                    {
                        if (d1 == null || d2 == null)
                            return 1;
                        int compareResult = d1.State.CompareTo(d2.State);
                        if (compareResult == 0)
                            compareResult = d1.Row.CompareTo(d2.Row);
                        return compareResult;
                    });
                    break;
            }
        }

    }
}
