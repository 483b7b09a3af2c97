/*
 * Helpers for the substring dialogs and operations. DoColumns trims an address being entered in a
 * range selector to a set number of columns, starting from its first column. The two string
 * extensions find text, optionally followed by a delimiter, in a cell value. They return Position
 * records holding start index, length and replacement for the operations to apply.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;

namespace ObroVik.SubstringOperations
{
     [System.Runtime.InteropServices.ComVisible(false)]
    internal static class Utils
    {
        /// <summary>
        /// Acts only when the address spans more than one column; with count 2, B2:E10 becomes
        /// B2:C10, since get_Resize keeps the row count and sets the column count.
        /// </summary>
        public static void DoColumns(ObroVik.AddIns.Controllers.AddressChangingEventArgs e, int count)
        {
            adxUtils.WriteLine(String.Format("@@@ ItemAddressChanging {0}", e.NewAddress), null);
            if (e.NewAddress != null && e.NewAddress.Length > 0)
            {
                Microsoft.Office.Interop.Excel.Range range = adxRangeUtils.GetRangeByAddressLocal(e.NewAddress);
                Microsoft.Office.Interop.Excel.Range rangeColumns = range.Columns;
                if (rangeColumns.Count > 1)
                {
                    Microsoft.Office.Interop.Excel.Range rangeColumn = rangeColumns[1] as Microsoft.Office.Interop.Excel.Range;
                    Microsoft.Office.Interop.Excel.Range rangeNew = rangeColumn.get_Resize(Type.Missing, count);
                    string newAddress = adxRangeUtils.GetLocalAddress(rangeNew, true);
                    e.NewAddress = newAddress;

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeNew);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeColumn);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeColumns);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            }
        }

         /// <summary>
         /// Whole-word mode matches through a regex built from find+delimiter. Both are escaped,
         /// so regex metacharacters in them match literally.
         /// Other modes use a plain IndexOf over find+delimiter. The recorded length is only
         /// find's, so the delimiter is not included.
         /// </summary>
         public static List<Position> AllIndexesOf(this string str, string find, string delimiter, bool caseSensitive, bool replaceWholeWordsOnly, string replace = "")
         {
             List<Position> indexes = new List<Position>();
             // With both parts empty the search string would be empty, IndexOf would match at
             // every position, and the loop below would never advance.
             if (string.IsNullOrEmpty(find + delimiter))
             {
                 return indexes;
             }
              if (replaceWholeWordsOnly)
              {
                  var curentVal = Regex.Escape(find);
                  string pattern;
                  if (replaceWholeWordsOnly)
                  {
                      // Word boundaries sit on each side of the find text, followed by the
                      // delimiter. With find "cat" and delimiter ",", "cat, bobcat," matches only
                      // at 0, because "bobcat" has no boundary before "cat". The recorded length
                      // there is 4 - 1 = 3.
                      pattern = string.Format(@"\b{0}\b{1}", curentVal, Regex.Escape(delimiter ?? string.Empty));
                  }
                  else
                  {
                      pattern = string.Format(@"{0}", curentVal + delimiter);
                  }  

                  // Without case sensitivity IgnoreCase is added; both modes match
                  // culture-invariantly.
                  var m = Regex.Matches(str, pattern, caseSensitive ? RegexOptions.CultureInvariant : RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                  if (m.Count > 0)
                  {
                      for (int mIdx = 0; mIdx < m.Count; mIdx++)
                      {
                          // Group 0 is the whole match; the escaped pattern makes no other groups.
                          foreach (var groupObj in m[mIdx].Groups)
                          {
                              var group = (Group)groupObj;
                              CaptureCollection cc = group.Captures;
                              for (int j = 0; j < cc.Count; j++)
                              {
                                  Capture c = cc[j];
                                  indexes.Add(new Position(curentVal, delimiter, c.Index, group == m[mIdx].Groups[0] ? c.Value.Length - (delimiter ?? "").Length : c.Value.Length, replace));
                              }
                          }
                      }
                  }
              }
              else
              {
                  // The Contains pre-check looks for find alone; a hit there can still give no
                  // results if find is never followed by the delimiter.
                  if (caseSensitive ? str.Contains(find) : str.ToLower().Contains(find.ToLower()))
                  {
                      int found = 0;
                      for (; ;)
                      {
                          // The search resumes after the whole find+delimiter match, so matches
                          // never overlap. For "a;a;a" with find "a" and delimiter ";", it finds 0
                          // and 2; the last "a" has no ";" after it.
                          found = str.IndexOf(find + delimiter, found, caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase);
                          if (found == -1)
                              return indexes;
                          indexes.Add(new Position(find, delimiter, found, find.Length, replace));
                          found += (find + delimiter).Length;
                      }
                  }
              }
             return indexes;
         }

         /// <summary>
         /// Returns null for an empty find or when find+delimiter does not occur; otherwise it
         /// returns the last occurrence with find's length. For "x-y-x" with find "x" and an empty
         /// delimiter, the index is 4.
         /// </summary>
         public static Position LastIndexOf(this string str, string find, string delimiter, bool caseSensitive,  string replace = "")
         {
             if (string.IsNullOrEmpty(find))
             {
                 return null;
             }
             int index = -1;
             if (caseSensitive ? str.Contains(find) : str.ToLower().Contains(find.ToLower()))
             {
                 index = str.LastIndexOf(find + delimiter, caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase);
             }
             if (index == -1)
             {
                 return null;
             }
             return new Position(find, delimiter, index, find.Length, replace);
         }
    }

}
