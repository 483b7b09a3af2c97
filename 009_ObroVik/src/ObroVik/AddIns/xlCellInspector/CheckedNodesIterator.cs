using System.Collections.Generic;
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;


namespace ObroVik.AddIns.xlCellInspector
{
    #region Checked Nodes Iterator

    /// <summary>
    /// Collects checked nodes, either all of them or only those at one level.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CheckedNodesIterator : TableOperation
    {
        public List<TableNode> CheckedNodes = new List<TableNode>();
        //Represents the node level to check
        //If -1 - all checked nodes are enumerated
        //else - enumerate checked nodes of requested level
        private int nodeLevel = -1;

        public CheckedNodesIterator(int level = -1) : base()
        {
            this.nodeLevel =  level;
        
        }

        public override void Execute(TableNode node)
        {
            if (node.Checked )
            {
                //Level = -1: enumerate all
                if (this.nodeLevel == -1)
                    this.CheckedNodes.Add(node);

                //Level !=-1: enumerate if matched
                else if (node.Level == this.nodeLevel)
                    this.CheckedNodes.Add(node);


            }

        }
    }

    #endregion

    #region Scan Checked Nodes Iterator

    /// <summary>
    /// Collects the keys of first-level nodes whose checked state equals the requested one, so the
    /// state can be matched again after the tree is rebuilt.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ScanCheckOperation : TableOperation
    {
        private bool CheckState;
        internal System.Collections.ArrayList chList;
        public ScanCheckOperation(bool AScanChecked) : base()
        {
            this.CheckState = AScanChecked;
            this.chList = new System.Collections.ArrayList();
        }

        public override void Execute(TableNode node)
        {
            if ((node.Checked == this.CheckState) && node.Level == 1)
            {
                // The key is the workbook name followed directly by the sheet name, with no
                // separator.
                this.chList.Add(node.ParentNode.GetValue(0).ToString() + node.GetValue(0).ToString());
            }

        }

    }
    #endregion

    #region Set UndoText Iterator

    /// <summary>
    /// Either clears the undo column of every unprotected first-level row, or copies the current
    /// value into it for rows that are checked or focused.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SetUndoCheckedNodesIterator : TableOperation
    {
        private bool clear;
        public SetUndoCheckedNodesIterator(bool clearUndo) : base()
        {
            this.clear = clearUndo;
        }

        public override void Execute(TableNode node)
        {
            if (this.clear)
            {
                //Clear undo for evrey first level node
                if (node.Level == 1 )
                {
                    //Do not add undo to protected cells!
                    if (!((node.Tag as CellWrapper)).Protected)
                        node.SetValue(2, null);
                }
            }
                else
            {
                //Save undo is checked or focused nodes
                if (node.Checked || node.Focused)
                {
                    // A focused row counts even when it is unchecked, so the row being edited
                    // keeps its undo text.
                    if (node.Level == 1)
                    {
                        //Do not add undo to protected cells!
                        if (!((node.Tag as CellWrapper)).Protected)
                        {
                            // An empty (null) value column is saved as an empty string.
                            string text = System.Convert.ToString(node.GetValue(1));
                            node.SetValue(2, text);
                        }
                    }
                }
            } //else
        }
    }

    #endregion

    #region Get Undo Nodes Iterator

    /// <summary>
    /// Returns the first-level rows whose undo column is not null; a cleared row holds null and is
    /// left out.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GetUndoNodesIterator : TableOperation
    {
        public List<TableNode> UndoNodes = new List<TableNode>();
        public GetUndoNodesIterator() : base()
        { }

        public override void Execute(TableNode node)
        {
            //Get nodes that have undo text assigned
            if ( node.Level == 1 &&
                       node.GetValue(2) != null
                    )
            {
                this.UndoNodes.Add(node);
            }

        }
    }
    #endregion
}
