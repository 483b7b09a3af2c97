/*
 * Defines a generic string-keyed index. FastSearch owns a root IndexItem created with level 0 and
 * '\0', and forwards adding, sorting, first-match and all-match lookups and reporting to it.
 * IndexElement pairs a key with a value and an index. IndexElementComparer orders elements by
 * String.Compare of their keys, then by ascending Index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.MultiMergeTables
{
    [ComVisible(false)]
    class IndexElement<T>
    {
        internal T Value { get; private set; }
        internal string Key { get; private set; }
        internal int Index { get; private set; }
        internal IndexElement(string key, T value, int index = 0)
        {
            Key = key;
            Value = value;
            Index = index;
        }
        public override string ToString()
        {
            return Key;
        }
    }
    [ComVisible(false)]
    class IndexElementComparer<T> : IComparer<IndexElement<T>>
    {
        /// <summary>
        /// Equal keys fall back to Index, so elements with key "a" and indexes 2 and 1 sort as 1,
        /// then 2.
        /// </summary>
        public int Compare(IndexElement<T> x, IndexElement<T> y)
        {
            var f = String.Compare(x.Key, y.Key);
            if(f == 0)
                return x.Index - y.Index;
            return f;
        }
    }

    [ComVisible(false)]
    class FastSearch<T>
    {
        internal const int MaxLevel = 5;
        IndexItem<T> startItem;
                
        internal FastSearch()
        {
            startItem = new IndexItem<T>(0, '\0');
        }
        /// <summary>
        /// Null or empty keys are ignored and never reach the root item.
        /// </summary>
        internal void Add(string key, T value)
        {
            if(!String.IsNullOrEmpty(key))
                startItem.Add(key, value);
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
