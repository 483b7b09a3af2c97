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
		/// <summary>The space (at 96 DPI) the wizards' pages leave under a tree list of 64, 89 or 112 pixels' footer.</summary>
		public const int TreeListBottomOffset64 = 64, TreeListBottomOffset89 = 89, TreeListBottomOffset112 = 112;

		/// <summary>A warning's text as the tools show it: the message without stray spaces.</summary>
		public static string GetWarningMessage(string message) { return (message ?? string.Empty).Trim(); }

		/// <summary>
		/// A new reference to a host object: the IUnknown pointer wrapped again as an object (a plain object, not a COM one, stays itself).
		/// </summary>
		public static object NewRefObj(object obj)
		{
			if (obj == null || !Marshal.IsComObject(obj)) return obj;
			IntPtr pUnk = Marshal.GetIUnknownForObject(obj);
			Marshal.Release(pUnk);
			return Marshal.GetObjectForIUnknown(pUnk);
		}

		/// <summary>
		/// A tooltip on a control of a task pane stops showing once the pane lost the focus: it is switched on again as the mouse enters the control.
		/// </summary>
		public static void Fix8231(ToolTip tip, Control control)
		{
			control.MouseEnter += delegate { tip.Active = false; tip.Active = true; };
		}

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
