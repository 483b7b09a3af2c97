/*
 * Finds the tree node for one sheet in one workbook through a TableOperation pass: Execute records
 * the first matching node, then CanContinueIteration returns false. Callers read Node afterwards,
 * which stays null without a match.
 */
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.FindAndReplace
{
    public partial class FindPanel : UserControl
    {
        private delegate void ActionProcess();
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class FindSheetNodeOperation : TableOperation
    {
        public TableNode Node;

        private string aWorkBookName = string.Empty;
        private string aSheetName = string.Empty;

        private bool FindNext = true;

        public FindSheetNodeOperation(string AWorkBookName, string ASheetName)
        {
            this.aWorkBookName = AWorkBookName;
            this.aSheetName = ASheetName;
        }

        public override bool CanContinueIteration(TableNode node)
        {
            return this.FindNext;
        }

        public override void Execute(TableNode node)
        {
            // A match needs a level-1 node whose first value equals the sheet name and whose
            // parent's first value equals the workbook name, compared exactly and
            // case-sensitively.
            if(1 == node.Level && node.GetValue(0).ToString() == this.aSheetName && node.ParentNode.GetValue(0).ToString() == this.aWorkBookName)
            {
                this.Node = node;
                // Once this is cleared, CanContinueIteration reports false, so the first match is
                // kept.
                FindNext = false;
            }
        }
    }

}
