/*
 * Small shared helpers for forcing garbage collection, comparing text regardless of case, and
 * wrapping long lines.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLMergeTables {
	[ComVisible(false)]
	internal class Utils {
		internal static void ReleaseMemory() {
			GC.WaitForPendingFinalizers();
			// The requested generation is capped at GC.MaxGeneration.
			var gen = 3;
			if (GC.MaxGeneration < gen) {
				gen = GC.MaxGeneration;
			}
			GC.Collect(gen, GCCollectionMode.Forced);
		}
		internal static bool CompareInsensitive(string text1, string text2) {
		   return (text1 ?? "1").ToLower() == (text2 ?? "2").ToLower();
		}
		/// <summary>
		/// Breaks at the first space at or after maxLen, so lines can be longer than maxLen.
		/// Example with maxLen 3: "aaaa bbbb cc" becomes "aaaa", "bbbb", "cc", joined by
		/// Environment.NewLine.
		/// </summary>
		internal static string LineToText(string line, int maxLen) {
			var result = string.Empty;
			var remains = line;
			var newLine = string.Empty;
			if (remains.Length > maxLen) {
				while (maxLen < remains.Length) {
					var indx = remains.IndexOf(" ", maxLen);
					// With no space left past maxLen, the remainder becomes the last line unsplit.
					if (indx <= 0)
						break;
					newLine = remains.Substring(0, indx);
					remains = remains.Remove(0, indx).Trim();
					if (string.IsNullOrEmpty(result))
						result = newLine;
					else
						result = string.Format("{0}{1}{2}", result, Environment.NewLine, newLine);
				}
				if (remains.Length > 0) {
					if (string.IsNullOrEmpty(result))
						result = remains;
					else
						result = string.Format("{0}{1}{2}", result, Environment.NewLine, remains);
				}
			} else
				result = line;
			return result;
		}
	}
}
