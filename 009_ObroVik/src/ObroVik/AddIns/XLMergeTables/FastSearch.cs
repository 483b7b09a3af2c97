/*
 * Builds a keyed index over generic values. FastSearch holds a root IndexItem (level 0, null
 * character) and forwards adding, sorting, lookup and reporting to it, skipping null or empty keys
 * on Add. IndexElement pairs a key with a value and an index. Its comparer orders elements by
 * culture-sensitive key comparison and breaks ties by index.
 */
namespace ObroVik.AddIns.XLMergeTables
{
    using ObroVik.AddIns.Common;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class IndexElement<T>
    {
        internal T Value { get; private set; }

        internal string Key { get; private set; }

        internal int Index { get; private set; }

        internal IndexElement(string key, T value, int index = 0)
        {
            this.Key = key;
            this.Value = value;
            this.Index = index;
        }

        public override string ToString()
        {
            return this.Key;
        }
    }

    [ComVisible(false)]
    internal class IndexElementComparer<T> : IComparer<IndexElement<T>>
    {
        public int Compare(IndexElement<T> x, IndexElement<T> y)
        {
            int result = string.Compare(x.Key, y.Key);
            if (result == 0)
            {
                // Equal keys sort by ascending Index, so an element with index 2 comes before one
                // with index 5.
                return x.Index - y.Index;
            }
            else
            {
                return result;
            }
        }
    }

    [ComVisible(false)]
    internal class FastSearch<T>
    {
        internal const int MaxLevel = 5;

        private IndexItem<T> startItem;

        internal FastSearch()
        {
            startItem = new IndexItem<T>(0, '\0');
        }

        internal void Add(string key, T value)
        {
            if (!string.IsNullOrEmpty(key))
            {
                startItem.Add(key, value);
            }
        }

        internal T FindFirst(string key)
        {
            return startItem.FindFirst(key);
        }

        internal void Sort()
        {
            startItem.Sort();
        }

        internal void FindEquals(string key, Func<T, bool> found)
        {
            startItem.FindEquals(key, found);
        }

        internal void Report()
        {
            startItem.Report();
        }
    }
}
