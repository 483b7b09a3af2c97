using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.RegexTools
{
	/// <summary>
	/// A page of the Regex Tools pane. The pane's control (its template) shows one page at a time; the page runs
	/// one ProcessAction and keeps its settings in the tool's registry options. Pages override what they show.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class TabPanel : UserControl
	{
		internal RegexToolsControl owner;

		public TabPanel(RegexToolsControl template, ProcessAction processAction)
		{
			owner = template;
			ProcessAction = processAction;
		}

		internal ProcessAction ProcessAction { get; private set; }
		/// <summary>The tool the page runs (the manager's, through the pane's control).</summary>
		internal RegexTools regexTools { get { return owner.RegexTools; } }
		internal int DPI { get { return owner != null ? owner.DPI : 96; } }
		internal virtual string TabName { get { return Common.GetMessageTitle(ProcessAction); } }
		internal virtual string HelpTopic { get { return string.Empty; } }
		internal virtual Icon TabIcon { get { return null; } }
		internal virtual Size DpiDefaultSize { get { return Size; } }

		internal virtual void ChangeSizes() { }
		internal virtual void ShownFocus() { }
		internal virtual void ValidatePane(AdxThreadInfo thr) { }
		internal virtual void UpdateControls(int value) { }
		internal virtual void SetActionButton() { }
		internal virtual void SaveSettings(adxRegistry regOptions) { }
		internal virtual void LoadSettings(adxRegistry regOptions) { }
		internal virtual void OnPostMessage(IntPtr wParam, IntPtr lParam) { }
	}

	/// <summary>The title the tool's messages and backups show for an action; the tool has one.</summary>
	internal static class Common
	{
		internal static string GetMessageTitle(ProcessAction processAction)
		{
			return Localization.ui.RegexToolsTabName;
		}

		/// <summary>Puts a new value at the top of the box's list (at most about ten kept); false when the list has it.</summary>
		internal static bool AddValueToComboboxItems(AdxControls.ComboBox comboBox, string value)
		{
			var items = comboBox.Items;
			if (items.IndexOf(value) != -1)
				return false;
			if (items.Count > 10)
				items.RemoveAt(items.Count - 1);
			items.Insert(0, value);
			return true;
		}

		/// <summary>The box's list as texts, to store in the settings.</summary>
		internal static string[] ComboboxItemsToArray(AdxControls.ComboBox comboBox)
		{
			string[] result = new string[comboBox.Items.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = comboBox.Items[i].ToString();
			return result;
		}
	}
}
