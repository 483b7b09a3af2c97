/*
 * Indexes values by string key in a character tree, so lookups avoid scanning a whole collection.
 * A node at level n branches on the key's character at position n, down to level 5. A key is
 * stored in the items list of the node where it runs out of characters or passes level 5. For
 * example, "abc" sits in the node reached by 'a', 'b', 'c' at level 3. "abcdefgh" sits in the
 * level-6 node under "abcdef", next to every key that starts with those six characters. Lookups
 * walk the same path, then compare full keys.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>
	/// The class builds indexes to make searching in a big collection faster
	/// </summary>
	[ComVisible(false)]
	internal class IndexItem<T> {
		private int                  level;
		private List<IndexItem<T>>   links;
		private List<IndexElement<T>> items;
		internal char IndexChar { get; private set; }
		private int index = 1;
		private IndexItem<T> preLink;

		internal IndexItem(int indexLevel, char keyChar = '\x0') {
			level     = indexLevel;
			IndexChar = keyChar;
			links     = new List<IndexItem<T>>();
			items     = new List<IndexElement<T>>();
		}
		internal void Add(string key, T value) {
			// The same test appears in FindFirst and FindEquals; all three must stay in step or
			// lookups take a different path from inserts.
			if (key.Length > level && level <= 5) {
				IndexItem<T> indexLink = null;
				char keyChar = key[level];
				// Remembers the last child used, so a run of keys sharing a character skips the
				// list search.
				if (preLink != null && preLink.IndexChar == keyChar)
					indexLink = preLink;
				else
					indexLink = links.Find((c) => c.IndexChar == keyChar);
				if (indexLink == null) {
					indexLink = new IndexItem<T>(level + 1, keyChar);
					links.Add(indexLink);
				}
				indexLink.Add(key, value);
				preLink = indexLink;
			} else {
				// The sequence number counts per node from 1 and records insertion order within
				// that node.
				items.Add(new IndexElement<T>(key, value, index++));
			}
		}
		public override string ToString() {
			return IndexChar.ToString();
		}
		internal T FindFirst(string key) {
			T result = default(T);
			if (key.Length > level && level <= 5) {
				char   keyChar   = key[level];
				IndexItem<T> indexLink = links.Find((c) => c.IndexChar == keyChar);
				if (indexLink != null) {
					result = indexLink.FindFirst(key);
				}
			} else {
				IndexElement<T> element = null;
				// Scans backward, so among equal keys the one at the highest position is returned.
				// Before Sort, that is the most recently added.
				for (var i = items.Count-1; i >= 0; i--) {
					IndexElement<T> currentElement = items[i];
					if (currentElement.Key == key) {
						element = currentElement;
						break;
					}
				}
				result = element != null ? element.Value : default(T);
			}
			return result;
		}

		internal void FindEquals(string key, System.Func<T, bool> foundAction) {
			if (key.Length > level && level <= 5) {
				char   keyChar   = key[level];
				IndexItem<T> indexLink = links.Find((c) => c.IndexChar == keyChar);
				if (indexLink != null) {
					indexLink.FindEquals(key, foundAction);
				}
			} else {
				bool found = false; 
				// Visits only the first unbroken run of matching keys. It stops at the first
				// non-match after a hit, or when foundAction returns true.
				for (var i = 0; i < items.Count; i++) {
					IndexElement<T> currentElement = items[i];
					if (currentElement.Key == key) {
						found = true;
						if (foundAction(currentElement.Value))
							break;
					} else if (found) {
						break;
					}
				}
			}
		}

		internal void Sort() {
			// Сортируем индекс что бы порядок был тем же как в коллекции.
			if (items != null && items.Count > 2)
				items.Sort(new IndexElementComparer<T>());
			// Сортируем вложенные индексы.
			if (links != null)
				links.ForEach(link => { link.Sort();});
		}

		/// <summary>
		/// Writes one line per node, recursively, indented four spaces per level.
		/// </summary>
		internal void Report() {
			string tabs = "";
			if (level > 0) {
				for (int i = 0; i < level; i++)
					tabs = "    " + tabs;
			}
			Common.adxUtils.WriteLine(string.Format("!!! {0}Level = {1} Items = {2}", tabs, this.IndexChar, items.Count));
			for (int i = 0; i < links.Count; i++) {
				IndexItem<T> link = links[i];
				if (link != null)
				   link.Report();
			}
		}
	}
}
