/*
 * Defines TableOperation subclasses whose Execute acts on one TableNode at a time. Level-1 nodes
 * hold a CellWrapper in Tag and show the cell text in column 1. The update, revert and commit
 * operations touch only checked nodes, and write nothing for protected cells. UpdateValuesIterator
 * rebuilds each level-1 node's wrapper from the workbook and collects distinct texts and formulas,
 * and UpdateSizeIterator resizes each node's wrapped range.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlCellInspector
{
    #region Update Selected Cells

    [System.Runtime.InteropServices.ComVisible(false)]
    public class UpdateCheckedNodesIterator : TableOperation
    {
        private string aText = string.Empty;
        public UpdateCheckedNodesIterator(string newText)
            : base()
        {
            this.aText = newText;
        }

        public override void Execute(TableNode node)
        {
            //Update only those cells which are:
            //1. First level rows
            //2. Checked
            //3. Not protected
            if (
                node.Checked &&
                node.Level == 1 &&
                (!(node.Tag as CellWrapper ).Protected)
               )
            {
                // This changes only the displayed column 1; the CellWrapper is left as it is,
                // unlike the commit operation.
                node.SetValue(1, this.aText);
            }
        }
    }

    #endregion

    #region Revert Selected Cells

    [System.Runtime.InteropServices.ComVisible(false)]
    public class RevertCheckedNodesIterator : TableOperation
    {
        public RevertCheckedNodesIterator() : base() { }

        public override void Execute(TableNode node)
        {
            //Revert only those cells which are:
            //1. First level rows
            //2. Checked
            if (
                node.Checked &&
                node.Level == 1
               )
            {
                // Reverting copies the wrapper's TextFirstCell back into column 1.
                CellWrapper wr = node.Tag as CellWrapper;
                //Do not assign to protected cells!
                if (!wr.Protected) { node.SetValue(1, wr.TextFirstCell); }
            }
        }
    }

    #endregion

    #region Commit Selected Cells

    [System.Runtime.InteropServices.ComVisible(false)]
    public class CommitCheckedNodesIterator : TableOperation
    {
        private string aText = string.Empty;
        public CommitCheckedNodesIterator(string newText)
            : base()
        {
            this.aText = newText;
        }

        public override void Execute(TableNode node)
        {
            //Apply changes to only those cells which are:
            //1. First level rows
            //2. Checked
            if (
                node.Checked &&
                node.Level == 1
              )
            {
                CellWrapper wr = node.Tag as CellWrapper;
                //Do not assign to protected cells!
                if (!wr.Protected)
                {
                    // Committing writes the same text to both the displayed column and the
                    // wrapper's ValueFirstCell.
                    node.SetValue(1, this.aText);
                    wr.ValueFirstCell = aText;
                }
            }
        }
    }

    #endregion

    #region Update Values

    [System.Runtime.InteropServices.ComVisible(false)]
    public class UpdateValuesIterator: TableOperation 
    {
        /// <summary>
        /// This list builds up over every node visited by one instance, so a fresh instance is
        /// needed for each pass.
        /// </summary>
        public System.Collections.Generic.List<string> Values = new System.Collections.Generic.List<string>();
        private string ACellAddress = string.Empty;
        private bool firstCellOnly = true;

        internal UpdateValuesIterator(CellWrapper activeCell, bool onlyFirstCell = true) : base()
        {
            // A null active cell gives a null address, and then Execute returns at once for every
            // node.
            this.ACellAddress = (activeCell == null) ? null : activeCell.LocalAddress;
            this.firstCellOnly = onlyFirstCell;
            
        }

        public override void Execute(TableNode node)
        {
            if (string.IsNullOrEmpty(ACellAddress))
                return;

            //If Node belongs to the 1-st level we need to update it
            if (node.Level == 1)
            {
                // The parent's column 0 fills the bracketed workbook part and the node's own
                // column 0 the sheet part; for example, Book1.xlsx, Sheet2 and B3 give
                // '[Book1.xlsx]Sheet2'!B3.
                string address = string.Format("'[{0}]{1}'!{2}", node.ParentNode.GetValue(0), node.GetValue(0), ACellAddress);

                Microsoft.Office.Interop.Excel.Range sheetRange = null;

                try
                {
                    
                    sheetRange = ObroVik.AddIns.Controllers.RangeWrapper.GetRangeByAddress(address);
                    // The new wrapper replaces Tag, so later operations read fresh Protected and
                    // text values.
                    CellWrapper cw = new CellWrapper(sheetRange, firstCellOnly);
                    node.Tag = cw;
                    node.SetValue(1, cw.TextFirstCell);
                    // The text is added before the formula, and Contains checks the whole list, so
                    // a formula equal to a text already listed is not added twice.
                    if (cw.TextFirstCell != null && !Values.Contains(cw.TextFirstCell))
                        Values.Add(cw.TextFirstCell);
                    if (cw.FormulaFirstCell != null && !Values.Contains(cw.FormulaFirstCell))
                        Values.Add(cw.FormulaFirstCell);
                }

                finally
                {
                    // The range is released in the finally block whether or not wrapping
                    // succeeded.
                    if (sheetRange != null)
                        Marshal.ReleaseComObject(sheetRange);
                }
            }
        }

    }

    #endregion

    #region Update Size

    [System.Runtime.InteropServices.ComVisible(false)]
    public class UpdateSizeIterator : TableOperation
    {
        /// <summary>
        /// This 1x1 default is always overwritten by the constructor.
        /// </summary>
        private System.Drawing.Size newSize = new System.Drawing.Size(1, 1);
        public UpdateSizeIterator(System.Drawing.Size size) : base()
        {
            this.newSize = size;
        }

        public override void Execute(TableNode node)
        {
            if (node.Level == 1)
            {
                CellWrapper cw = node.Tag as CellWrapper;
                // Level-1 nodes without a CellWrapper are skipped.
                if (cw != null)
                {
                    // The height is passed before the width, and Wrapper goes by ref so Resize can
                    // replace the wrapped range.
                    cw.Resize(ref cw.Wrapper, newSize.Height, newSize.Width);
                }
            }
        }
    }
    #endregion
}
