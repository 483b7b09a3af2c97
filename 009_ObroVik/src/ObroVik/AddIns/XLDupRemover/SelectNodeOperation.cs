/*
 * A tree-list operation that finds and reveals a given sheet under a given workbook. Callers set
 * bookName and sheetName and then run it over the nodes, and each matching node is expanded into
 * view, selected and focused.
 */
using System;
using System.IO;
using ObroVik.XL;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace ObroVik.AddIns.XLDupRemover
{
    public class SelectNodeOperation : TreeListOperation
    {
        public string bookName = String.Empty;
        public string sheetName = String.Empty;

        public SelectNodeOperation()
            : base()
        {
        }

        public override void Execute(TreeListNode node)
        {
            // Only second-level nodes qualify. The parent's value is cut down to its file name, so
            // a parent holding C:\Data\Sales.xlsx matches the bookName Sales.xlsx.
            if(node.Level == 1 && node.GetValue(0).ToString() == sheetName &&
               Path.GetFileName(node.ParentNode.GetValue(0).ToString()) == bookName)
            {
                node.ParentNode.ExpandAll();
                node.Selected = true;
                // If several nodes match, focus ends on the last one visited.
                node.TreeList.FocusedNode = node;
                node.TreeList.MakeNodeVisible(node);
            }
        }
    }
}
