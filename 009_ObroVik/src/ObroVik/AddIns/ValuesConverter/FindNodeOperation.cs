/*
 * Finds the first level-one node in a DevExpress tree list whose first-column text equals a unit
 * name and whose parent's first-column text equals a unit type, both parsed from one combined
 * name; the tree list calls Execute on each node until a match stores Node and stops the walk.
 */
using System;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace ObroVik.AddIns.ValuesConverter
{
    public class FindNodeOperation : TreeListOperation
    {
        private string aUnitType = string.Empty;
        private string aUnitName = string.Empty;
        private bool FindNext = true;
        public TreeListNode Node;

        public FindNodeOperation(string AFullUnitName)
        {
            // The name is the text before the start delimiter and the type is the text up to the
            // next end delimiter; if either delimiter is absent, IndexOf gives -1 and Substring
            // throws.
            int c = AFullUnitName.IndexOf(Consts.classDelimiterStart);
            aUnitName = AFullUnitName.Substring(0, c);
            int s = c + Consts.classDelimiterStart.ToString().Length;
            aUnitType = AFullUnitName.Substring(s, AFullUnitName.IndexOf(Consts.classDelimiterEnd, s) - s);
        }


        public override bool CanContinueIteration(TreeListNode node)
        {
            // Becomes false once a match is found, so later nodes are skipped.
            return FindNext;
        }

        public override void Execute(TreeListNode node)
        {
            if (node.Level == 1 && node.GetValue(0).ToString() == aUnitName
                && node.ParentNode.GetValue(0).ToString() == aUnitType)
            {
                // Stays null if no node matches.
                Node = node;
                FindNext = false;
            }
        }
    }
}
