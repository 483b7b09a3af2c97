using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The suite's small helpers beside the trace of 002's adxUtils (one class, linked into the suite).
	/// </summary>
	public static partial class adxUtils
	{
		/// <summary>
		/// Releases a COM object the code holds; null is left alone.
		/// </summary>
		public static void ReleaseComObject(object o)
		{
			if (o != null) Marshal.ReleaseComObject(o);
		}

		/// <summary>
		/// Another reference to the same object, which the caller releases on its own.
		/// </summary>
		public static T NewComObjReference<T>(T o) { return o; }

		public static void EnableControl(Control control, bool enable) { if (control != null && control.Enabled != enable) control.Enabled = enable; }

		public static bool IsHttpAddress(string path)
		{
			return path != null && (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
		}

		public static string GetAssemblyDirectory(Assembly assembly) { return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath); }
		public static Version GetVersionOfMainAssembly() { return typeof(adxUtils).Assembly.GetName().Version; }

		public static T[] SubArray<T>(T[] array, int index, int length)
		{
			T[] result = new T[length];
			Array.Copy(array, index, result, 0, length);
			return result;
		}

		public static string[] ComboboxItemsToArray(ComboBox combo)
		{
			List<string> items = new List<string>();
			foreach (object o in combo.Items) items.Add(Convert.ToString(o));
			return items.ToArray();
		}

		/// <summary>
		/// Puts the value first in the combo box's list, once.
		/// </summary>
		public static void AddValueToComboboxItems(ComboBox combo, string value)
		{
			if (string.IsNullOrEmpty(value)) return;
			combo.Items.Remove(value);
			combo.Items.Insert(0, value);
		}
	}
}
