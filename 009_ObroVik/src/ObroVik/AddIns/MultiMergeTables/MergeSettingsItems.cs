/*
 * A list of merge settings items that builds a linked chain of MergeExpression nodes when first
 * asked. There is one node per checked item, in list order, each pairing that item's master and
 * lookup columns.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.MultiMergeTables
{
  [ComVisible(false)]
  public class MergeSettingsItems : List<MergeSettingsItem>
  {
    private MergeExpression expression;

    internal MergeExpression Expression {
      get {
        if (expression == null) {
          UpdateExpression();
        }
        return expression;
      }
    }

    /// <summary>
    /// Rebuilds from scratch. Changing the list does not reset the cached chain, so this must be
    /// called after edits. With no checked items the chain stays null, and Expression rebuilds on
    /// every read.
    /// </summary>
    internal void UpdateExpression() {
      expression = null;
      MergeExpression next = null;
      foreach (MergeSettingsItem item in this) {
        if (item.Checked) {
          if (expression == null) {
            expression = next = new MergeExpression(item.Master, item.Lookup);
          }
          else {
            // next tracks the tail, so each new node is appended after the previous one.
            next = next.Next = new MergeExpression(item.Master, item.Lookup);
          }
        }
      }
    }
  }
}
