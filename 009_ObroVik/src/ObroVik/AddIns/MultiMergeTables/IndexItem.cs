/*
 * A character trie for string keys that stores values in lists at the node reached by a key's
 * leading characters, then finds them by exact key. Add walks down one level per character,
 * creating nodes as needed. Sort orders each node's list with IndexElementComparer. FindFirst and
 * FindEquals follow the same path and then scan that node's list.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.MultiMergeTables
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal class IndexItem<T>
    {
        internal char IndexChar { get; private set; }
        /// <summary>
        /// Per-node insertion counter stored with each element, starting at 1.
        /// </summary>
        private int index = 1;
        private int level;
        private List<IndexItem<T>> links;
        private List<IndexElement<T>> items;
        /// <summary>
        /// The last child used by Add, checked before links so that runs of keys sharing the next
        /// character skip the list search.
        /// </summary>
        private IndexItem<T> preLink;

        internal IndexItem(int indexLevel, char keyChar = '\0')
        {
            level = indexLevel;
            IndexChar = keyChar;

            links = new List<IndexItem<T>>();
            items = new List<IndexElement<T>>();
        }

        /// <summary>
        /// Descends while the key has a character at this level and the level is at most 5.
        /// Example: "ab" goes root, 'a' (level 1), 'b' (level 2) and is stored there. "abcdefgh"
        /// stops at level 6 and is stored with its full key.
        /// </summary>
        internal void Add(string key, T value)
        {
            if (key.Length > level && level <= 5)
            {
                IndexItem<T> nextItem = null;

                char nextKeyChar = key[level];
                if (preLink != null && preLink.IndexChar == nextKeyChar)
                {
                    nextItem = preLink;
                }
                else
                {
                    nextItem = links.Find(c => c.IndexChar == nextKeyChar);
                }

                if (nextItem == null)
                {
                    nextItem = new IndexItem<T>(level + 1, nextKeyChar);
                    links.Add(nextItem);
                }
                nextItem.Add(key, value);
                preLink = nextItem;
            }
            else
            {
                items.Add(new IndexElement<T>(key, value, index++));
            }
        }

        public override string ToString()
        {
            return IndexChar.ToString();
        }

        /// <summary>
        /// Returns default(T) if a child is missing or no key matches. The list is scanned from the
        /// end, so the match at the highest position wins.
        /// </summary>
        internal T FindFirst(string key)
        {
            T result = default(T);
            if (key.Length > level && level <= 5)
            {
                char nextKeyChar = key[level];
                IndexItem<T> nextItem = links.Find(c => c.IndexChar == nextKeyChar);
                if (nextItem != null)
                {
                    return nextItem.FindFirst(key);
                }
            }
            else
            {
                IndexElement<T> found = null;
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    IndexElement<T> ie = items[i];
                    if (ie.Key == key)
                    {
                        found = ie;
                        break;
                    }
                }
                return found == null ? default(T) : found.Value;
            }
            return result;
        }

        /// <summary>
        /// Calls foundAction for each matching key in list order until it returns true. It stops at
        /// the first mismatch after a match, so only matches sitting together are visited.
        /// </summary>
        internal void FindEquals(string key, Func<T, bool> foundAction)
        {
            if (key.Length > level && level <= 5)
            {
                char nextKeyChar = key[level];
                IndexItem<T> nextItem = links.Find(c => c.IndexChar == nextKeyChar);
                if (nextItem != null)
                {
                    nextItem.FindEquals(key, foundAction);
                }
            }
            else
            {
                bool firstFound = false;
                for (int i = 0; i < items.Count; i++)
                {
                    IndexElement<T> ie = items[i];
                    if (ie.Key == key)
                    {
                        firstFound = true;
                        if (foundAction(ie.Value)) break;
                    }
                    else if (firstFound)
                        break;
                }
            }
        }

        /// <summary>
        /// Sorts only lists with more than two elements, then recurses into every child.
        /// </summary>
        internal void Sort()
        {
            if (items != null && items.Count > 2)
            {
                items.Sort(new IndexElementComparer<T>());
            }
            if (links != null)
            {
                links.ForEach((link) =>
                {
                    link.Sort();
                });
            }
        }

        /// <summary>
        /// Writes each node's character and element count, depth first, indented four spaces per
        /// level.
        /// </summary>
        internal void Report()
        {
            string indent = "";
            if (level > 0)
            {
                for (int i = 0; i < level; i++) indent = "    " + indent;
            }
            adxUtils.WriteLine(string.Format("!!! {0}Level = {1} Items = {2}", indent, IndexChar, items.Count), null);
            for (int i = 0; i < links.Count; i++)
            {
                IndexItem<T> link = links[i];
                if (link != null)
                    link.Report();
            }
        }
    }
}
