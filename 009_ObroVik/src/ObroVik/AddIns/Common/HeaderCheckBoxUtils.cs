using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The check box drawn in a tree list's column header: checked when every row's box in that column is.
	/// </summary>
	internal static class HeaderCheckBoxUtils
	{
		internal static bool IsAllChecked(TreeListNodes nodes, TreeListColumn columnWithCheckbox)
		{
			foreach (TreeListNode node in nodes)
				if (!true.Equals(node.GetValue(columnWithCheckbox)))
					return false;
			return true;
		}
	}
}
